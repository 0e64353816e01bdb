/*
 * Accesses LoosePnS rows through App's shared SQLite connection, and is internal, so only its own
 * assembly can use it. Construction ensures the table exists before any query.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    class LoosePnSDB
    {
        public LoosePnSDB()
        {
            App.connection.CreateTable<LoosePnS>();
        }
        public IEnumerable<LoosePnS> GetLoosePnSList()
        {
            // Copies all rows into a list at call time.
            return (from t in App.connection.Table<LoosePnS>() select t).ToList();
        }
        public LoosePnS GetLoosePnS(int id)
        {
            return App.connection.Table<LoosePnS>().FirstOrDefault(t => t.Id == id);
        }
        public LoosePnS GetLoosePnSByCatNo(string catlogNumber)
        {
            // Finds by exact catalogue number; null if absent, and an arbitrary match when several
            // rows share it.
            return App.connection.Table<LoosePnS>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteLoosePnS()
        {
            // Deletes all rows, table stays.
            App.connection.DeleteAll<LoosePnS>();
        }

        public void AddLoosePnS(LoosePnS objLossePnSrDB)
        {
            App.connection.Insert(objLossePnSrDB);
        }
    }
}
