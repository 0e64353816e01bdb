/*
 * Manages ModularContactor rows in SQLite over the connection held on App. The constructor ensures
 * the table exists; every method then performs one direct query or command with nothing cached, so
 * a wipe followed by inserts is how contents get replaced.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class ModularContactorDB
    {
        public ModularContactorDB()
        {
            App.connection.CreateTable<ModularContactor>();
        }
        public IEnumerable<ModularContactor> GetModularContactorList()
        {
            return (from t in App.connection.Table<ModularContactor>() select t).ToList();
        }

        public ModularContactor GetModularContactor(int id)
        {
            // Gives null rather than an exception when the id is missing.
            return App.connection.Table<ModularContactor>().FirstOrDefault(t => t.Id == id);
        }

        public ModularContactor GetModularContactorByCatNo(string catlogNumber)
        {
            // Matches CATNO exactly; among duplicates the returned row is unspecified.
            return App.connection.Table<ModularContactor>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteModularContactor()
        {
            App.connection.DeleteAll<ModularContactor>();
        }

        public void AddModularContactor(ModularContactor objModularContactorrDB)
        {
            // Inserts exactly the object passed.
            App.connection.Insert(objModularContactorrDB);
        }
    }
}
