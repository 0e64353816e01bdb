/*
 * Reads and writes RCBO rows through App's SQLite connection, with table creation done in the
 * constructor before any other call can run.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class RCBODB
    {
        public RCBODB()
        {
            App.connection.CreateTable<RCBO>();
        }
        public IEnumerable<RCBO> GetRCBOList()
        {
            // Eager read of all rows into a snapshot list.
            return (from t in App.connection.Table<RCBO>() select t).ToList();
        }

        public RCBO GetRCBO(int id)
        {
            return App.connection.Table<RCBO>().FirstOrDefault(t => t.Id == id);
        }

        public RCBO GetRCBOByCatNo(string catlogNumber)
        {
            // Returns the first CATNO match or null; duplicates are not detected.
            return App.connection.Table<RCBO>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteRCBO()
        {
            // Empties the table without dropping it.
            App.connection.DeleteAll<RCBO>();
        }

        public void AddRCBO(RCBO objRCBOrDB)
        {
            App.connection.Insert(objRCBOrDB);
        }
    }
}
