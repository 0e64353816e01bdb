/*
 * Keeps the AgriTimersModel table on the shared App.connection SQLite connection: the constructor
 * creates the table, and the methods then read, look up, clear and insert rows on it. Each call
 * runs at once and returns its result straight away.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;

namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class AgriTimersDB
    {
        public AgriTimersDB()
        {
            // sqlite-net's CreateTable only creates the table when it is missing. Building a new
            // instance each time leaves existing rows alone.
            App.connection.CreateTable<AgriTimersModel>();
        }
       

        public IEnumerable<AgriTimersModel> GetAgriTimersList()
        {
            // ToList runs the query now and returns a list. An empty table gives an empty list,
            // not null.
            return (from t in App.connection.Table<AgriTimersModel>() select t).ToList();
        }

        public AgriTimersModel GetAgriTimers(int id)
        {
            return App.connection.Table<AgriTimersModel>().FirstOrDefault(t => t.Id == id);
        }

        public AgriTimersModel GetAgriTimersByCATNO(string CATNumber)
        {
            // There is no ORDER BY, so if several rows share a CATNO, SQLite picks which one comes
            // back. If none match, the result is null.
            return App.connection.Table<AgriTimersModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeleteAgriTimersModel()
        {
            App.connection.DeleteAll<AgriTimersModel>();
        }
        public void AddAgriTimersModel(AgriTimersModel objAgriTimersModel)
        {
            App.connection.Insert(objAgriTimersModel);
        }
    }
}
