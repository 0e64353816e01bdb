/*
 * Handles RCCB rows through the shared connection on App: construction creates the table, then
 * rows are listed, fetched by id or catalogue number, cleared or inserted.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class RCCBDB
    {
        public RCCBDB()
        {
            App.connection.CreateTable<RCCB>();
        }
        public IEnumerable<RCCB> GetRCCBList()
        {
            return (from t in App.connection.Table<RCCB>() select t).ToList();
        }
        public RCCB GetRCCB(int id)
        {
            // Null when no row has this id.
            return App.connection.Table<RCCB>().FirstOrDefault(t => t.Id == id);
        }
        public RCCB GetRCCBByCatNo(string catlogNumber)
        {
            // First matching catalogue number only, null when absent.
            return App.connection.Table<RCCB>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteRCCB()
        {
            // Removes every row; the table remains for new inserts.
            App.connection.DeleteAll<RCCB>();
        }

        public void AddRCCB(RCCB objRCCBrDB)
        {
            App.connection.Insert(objRCCBrDB);
        }
    }
}
