/*
 * Manages SubFamilyChildTable rows in the shared SQLite connection, and the constructor creates
 * the table. Rows can be read by Id or by family, sub-family and child names together. They are
 * changed by insert, update, single delete by primary key or a full clear.
 */
using CyleRa.CommonUtlity;
using CyleRa.Model;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite
{
    public class SubFamilyChildTableDB
    {
        public SubFamilyChildTableDB()
        {
            App.connection.CreateTable<SubFamilyChildTable>();
        }

        public IEnumerable<SubFamilyChildTable> GetSubFamilyChildTableList()
        {
            return App.connection.Table<SubFamilyChildTable>().Select(t => t).ToList();
        }

        public SubFamilyChildTable GetSubFamilyChildTable(int id)
        {
            return App.connection.Table<SubFamilyChildTable>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// All three names must match exactly: a row with FamilyName A, SubFamilyName B and
        /// SubFamilyChildName C is found only by the arguments A, B and C, and null is returned
        /// otherwise.
        /// </summary>
        public SubFamilyChildTable GetSubFamilyChildTableBySubFamilyChildName(string FamilyName, string SubFamilyName, string SubFamilyChildName)
        {
            return App.connection.Table<SubFamilyChildTable>().FirstOrDefault(t => t.FamilyName == FamilyName && t.SubFamilyName == SubFamilyName && t.SubFamilyChildName == SubFamilyChildName);
        }

        public void DeleteSubFamilyChildTable(int id)
        {
            App.connection.Delete<SubFamilyChildTable>(id);
        }

        public void DeleteAllSubFamilyChildTable()
        {
            App.connection.DeleteAll<SubFamilyChildTable>();
        }

        public void AddSubFamilyChildTable(SubFamilyChildTable objSubFamilyChildTable)
        {
            App.connection.Insert(objSubFamilyChildTable);
        }

        public void UpdateSubFamilyChildTable(SubFamilyChildTable objSubFamilyChildTable)
        {
            App.connection.Update(objSubFamilyChildTable);
        }
    }
}
