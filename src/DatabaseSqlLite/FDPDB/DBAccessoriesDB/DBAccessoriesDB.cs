/*
 * Gives SQLite access to DBAccessories rows through App.connection. Constructing an instance
 * ensures the table, and callers can then list all rows, look one up by Id or CATNO, delete them
 * all, or insert a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using SQLite;

namespace CyleRa.DatabaseSqlLite.FDPDB.DBAccessoriesDB
{
    public class DBAccessoriesDB
    {
        public DBAccessoriesDB()
        {
            App.connection.CreateTable<DBAccessories>();
        }

        public IEnumerable<DBAccessories> GetDBAccessoriesList()
        {
            // Every row is copied into a List; an empty table gives an empty list.
            return (App.connection.Table<DBAccessories>().Select(t => t).ToList());
        }


        public DBAccessories GetDBAccessories(int id)
        {
            return App.connection.Table<DBAccessories>().FirstOrDefault(t => t.Id == id);
        }



        public DBAccessories GetDBAccessoriesByCatNo(String catlogNumber)
        {
            return App.connection.Table<DBAccessories>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        /// <summary>
        /// Empties the table without dropping it, so the schema set up by the constructor stays in
        /// place.
        /// </summary>
        public void DeleteDBAccessories()
        {
            App.connection.DeleteAll<DBAccessories>();
        }
        public void AddDBAccessories(DBAccessories objDBAccessoriesrDB)
        {
            App.connection.Insert(objDBAccessoriesrDB);
        }
    }
}
