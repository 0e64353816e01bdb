/*
 * Holds FrequencyAndTempratureModel rows in SQLite through the shared App.connection. Building an
 * instance creates the table when it is missing, and the lookups, the bulk delete and the insert
 * all query that same table.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB
{
    public class FrequencyAndTempratureDB
    {
        public FrequencyAndTempratureDB()
        {
            App.connection.CreateTable<FrequencyAndTempratureModel>();
        }

        public IEnumerable<FrequencyAndTempratureModel> GetFrequencyAndTempratureList()
        {
            // Materialises every row into a list; an empty table yields an empty list.
            return (App.connection.Table<FrequencyAndTempratureModel>().Select(t => t)).ToList();
        }

        public FrequencyAndTempratureModel GetFrequencyAndTemprature(int id)
        {
            return App.connection.Table<FrequencyAndTempratureModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Returns the first row whose CATNO equals the argument, or null; with duplicate CATNO
        /// values, which row comes back is not pinned by any ordering.
        /// </summary>
        public FrequencyAndTempratureModel GetFrequencyAndTempratureListByCATNO(string CATNO)
        {
            return App.connection.Table<FrequencyAndTempratureModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }

        /// <summary>
        /// Clears every row but keeps the table, so AddFrequencyAndTemprature can refill it
        /// straight away.
        /// </summary>
        public void DeleteFrequencyAndTemprature()
        {
            App.connection.DeleteAll<FrequencyAndTempratureModel>();
        }

        public void AddFrequencyAndTemprature(FrequencyAndTempratureModel obFrequencyAndTemprature)
        {
            App.connection.Insert(obFrequencyAndTemprature);
        }
    }
}
