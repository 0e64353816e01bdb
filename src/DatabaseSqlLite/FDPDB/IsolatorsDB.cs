/*
 * Persists Isolators rows through App's SQLite connection: the constructor makes the table, and
 * the other methods list, fetch, clear or add rows in it.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class IsolatorsDB
    {
        public IsolatorsDB()
        {
            App.connection.CreateTable<Isolators>();
        }
        public IEnumerable<Isolators> GetIsolatorsList()
        {
            // Materialized eagerly, so an empty table gives an empty list, not null.
            return (from t in App.connection.Table<Isolators>() select t).ToList();
        }
        public Isolators GetIsolators(int id)
        {
            return App.connection.Table<Isolators>().FirstOrDefault(t => t.Id == id);
        }
        public Isolators GetIsolatorsByCatNo(string catlogNumber)
        {
            // First row with that catalogue number, or null when none; no uniqueness is enforced
            // here.
            return App.connection.Table<Isolators>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteIsolators()
        {
            App.connection.DeleteAll<Isolators>();
        }

        public void AddIsolators(Isolators objIsolatorsrDB)
        {
            // Adds one row per call.
            App.connection.Insert(objIsolatorsrDB);
        }
    }
}
