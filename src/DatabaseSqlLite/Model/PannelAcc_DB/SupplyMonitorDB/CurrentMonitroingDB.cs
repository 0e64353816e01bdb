/*
 * Keeps CurrentMonitoringModel records in SQLite through the connection shared on App. The
 * constructor creates the table if it is missing, so an instance must be built before any read or
 * insert, and App.connection must already be open by then.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;

namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB
{
    public class CurrentMonitroingDB
    {
        public CurrentMonitroingDB()
        {
            App.connection.CreateTable<CurrentMonitoringModel>();
        }

        /// <summary>
        /// Runs the query at once and copies every row into a list, so an empty table gives an
        /// empty list rather than null.
        /// </summary>
        public IEnumerable<CurrentMonitoringModel> GetCurrentMonitoringList()
        {
            return (App.connection.Table<CurrentMonitoringModel>().Select(t => t)).ToList();
        }

        public CurrentMonitoringModel GetCurrentMonitoring(int id)
        {
            return App.connection.Table<CurrentMonitoringModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Matches CATNO exactly and returns the first hit, or null if no row matches; if several
        /// rows share a CATNO, only one is returned.
        /// </summary>
        public CurrentMonitoringModel GetCurrentMonitoringListByCATNO(string CATNO)
        {
            return App.connection.Table<CurrentMonitoringModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }

        public void DeleteCurrentMonitoring()
        {
            App.connection.DeleteAll<CurrentMonitoringModel>();
        }

        public void AddCurrentMonitoring(CurrentMonitoringModel objCurrentMonitoring)
        {
            App.connection.Insert(objCurrentMonitoring);
        }
    }
}
