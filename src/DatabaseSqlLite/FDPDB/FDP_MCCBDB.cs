/*
 * Gives FDP_MCCB rows a SQLite home via App's connection. An instance ensures the table first,
 * then callers list, find, wipe or insert rows one call at a time.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class FDP_MCCBDB
    {
        public FDP_MCCBDB()
        {
            App.connection.CreateTable<FDP_MCCB>();
        }
        public IEnumerable<FDP_MCCB> GetFDP_MCCBList()
        {
            // ToList runs the query immediately, returning a snapshot.
            return (from t in App.connection.Table<FDP_MCCB>() select t).ToList();
        }
        public FDP_MCCB GetFDP_MCCB(int id)
        {
            return App.connection.Table<FDP_MCCB>().FirstOrDefault(t => t.Id == id);
        }
        public FDP_MCCB GetFDP_MCCBByCatNo(string catlogNumber)
        {
            // Returns null for an unknown catalogue number; duplicates give whichever matching row
            // SQLite returns first.
            return App.connection.Table<FDP_MCCB>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteFDP_MCCB()
        {
            App.connection.DeleteAll<FDP_MCCB>();
        }

        public void AddFDP_MCCB(FDP_MCCB objFDP_MCCBrDB)
        {
            App.connection.Insert(objFDP_MCCBrDB);
        }
    }
}
