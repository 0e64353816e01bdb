/*
 * Stores SMBDClass rows in SQLite over App's connection. The table is ensured on construction;
 * listing, lookups, wiping and single inserts then work straight against it.
 */
using CyleRa.Model.FDP.SMBD;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB.SMBDDatabase
{
    public class SMBDClassDB
    {
        public SMBDClassDB()
        {
            App.connection.CreateTable<SMBDClass>();
        }
        public IEnumerable<SMBDClass> GetSMBDClassList()
        {
            // Materializes the whole table; empty table gives an empty list.
            return (from t in App.connection.Table<SMBDClass>() select t).ToList();
        }

        public SMBDClass GetSMBDClass(int id)
        {
            return App.connection.Table<SMBDClass>().FirstOrDefault(t => t.Id == id);
        }

        public SMBDClass GetSMBDClassByCatNo(string catlogNumber)
        {
            // Null for no match; with repeated catalogue numbers any one matching row may come
            // back.
            return App.connection.Table<SMBDClass>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteSMBDClass()
        {
            // Deletes every row but leaves the table.
            App.connection.DeleteAll<SMBDClass>();
        }

        public void AddSMBDClass(SMBDClass objSMBDClass)
        {
            App.connection.Insert(objSMBDClass);
        }
    }
}
