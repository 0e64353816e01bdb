/*
 * Stores MCB rows in SQLite via App's connection, creating the table when constructed and then
 * listing, finding, clearing or inserting rows.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class MCBDB
    {
        public MCBDB()
        {
            App.connection.CreateTable<MCB>();
        }
        public IEnumerable<MCB> GetMCBList()
        {
            // Returns a fresh list per call, empty when the table has no rows.
            return (from t in App.connection.Table<MCB>() select t).ToList();
        }
        public MCB GetMCB(int id)
        {
            return App.connection.Table<MCB>().FirstOrDefault(t => t.Id == id);
        }
        public MCB GetMCBByCatNo(string catlogNumber)
        {
            // Null when no catalogue number matches; otherwise the first row SQLite yields.
            return App.connection.Table<MCB>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteMCB()
        {
            App.connection.DeleteAll<MCB>();
        }

        public void AddMCB(MCB objMCBrDB)
        {
            App.connection.Insert(objMCBrDB);
        }
    }
}
