/*
 * Persists SMDBAccessories rows through App's shared SQLite connection. Its methods are named for
 * DBAccessories yet all act on the SMDBAccessories table, which the constructor creates before
 * use.
 */
using CyleRa.Model.FDP.SMBD;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB.SMBDDatabase
{
    public class SMDBAccessoriesDB
    {
        public SMDBAccessoriesDB()
        {
            App.connection.CreateTable<SMDBAccessories>();
        }
        public IEnumerable<SMDBAccessories> GetDBAccessoriesList()
        {
            // Snapshot of all rows, taken when called.
            return (from t in App.connection.Table<SMDBAccessories>() select t).ToList();
        }

        public SMDBAccessories GetDBAccessories(int id)
        {
            // Null when the id is unknown.
            return App.connection.Table<SMDBAccessories>().FirstOrDefault(t => t.Id == id);
        }

        public SMDBAccessories GetDBAccessoriesByCatNo(string catlogNumber)
        {
            // Exact catalogue-number match, first row or null.
            return App.connection.Table<SMDBAccessories>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteDBAccessories()
        {
            // Wipes the table's contents; inserts can follow to reload it.
            App.connection.DeleteAll<SMDBAccessories>();
        }

        public void AddDBAccessories(SMDBAccessories objSMDBAccessories)
        {
            App.connection.Insert(objSMDBAccessories);
        }
    }
}
