/*
 * Keeps PushButtonStationModel records in SQLite through the connection held on App. Constructing
 * the class creates the table when it is missing; the other members then list, find by Id or
 * CATNO, delete all rows, or add one row.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;

namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonStationsDB
{
    public class PushButtonStationSqlDB
    {
        public PushButtonStationSqlDB()
        {
            App.connection.CreateTable<PushButtonStationModel>();
        }

        public IEnumerable<PushButtonStationModel> GetPushButtonStationsList()
        {
            // Executes immediately and returns a list of every stored station, or an empty list.
            return (App.connection.Table<PushButtonStationModel>().Select(t => t)).ToList();
        }

        public PushButtonStationModel GetPushButtonStations(int id)
        {
            return App.connection.Table<PushButtonStationModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Yields the first row with an equal CATNO, or null; duplicate CATNO rows are not
        /// distinguished.
        /// </summary>
        public PushButtonStationModel GetPushButtonStationsListByCATNO(string CATNO)
        {
            return App.connection.Table<PushButtonStationModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }

        public void DeletePushButtonStations()
        {
            App.connection.DeleteAll<PushButtonStationModel>();
        }

        /// <summary>
        /// Adds a new row each call; it does not replace an existing record.
        /// </summary>
        public void AddPushButtonStations(PushButtonStationModel objPushButtonStation)
        {
            App.connection.Insert(objPushButtonStation);
        }
    }
}
