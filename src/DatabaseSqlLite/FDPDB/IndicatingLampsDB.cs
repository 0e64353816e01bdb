/*
 * Handles IndicatingLamps records in SQLite using the shared connection on App. Creating the
 * object sets up the table; listing, lookup, clearing and inserting then act on that table
 * directly.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class IndicatingLampsDB
    {
        public IndicatingLampsDB()
        {
            App.connection.CreateTable<IndicatingLamps>();
        }
        public IEnumerable<IndicatingLamps> GetIndicatingLampsList()
        {
            return (from t in App.connection.Table<IndicatingLamps>() select t).ToList();
        }
        public IndicatingLamps GetIndicatingLamps(int id)
        {
            // Null signals no row with that id, so callers must check before use.
            return App.connection.Table<IndicatingLamps>().FirstOrDefault(t => t.Id == id);
        }
        public IndicatingLamps GetIndicatingLampsByCatNo(string catlogNumber)
        {
            // Compares CATNO exactly and returns the first hit or null.
            return App.connection.Table<IndicatingLamps>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteIndicatingLamps()
        {
            // Wipes all lamp rows, leaving the empty table in place.
            App.connection.DeleteAll<IndicatingLamps>();
        }

        public void AddIndicatingLamps(IndicatingLamps objIndicatingLampsrDB)
        {
            App.connection.Insert(objIndicatingLampsrDB);
        }
    }
}
