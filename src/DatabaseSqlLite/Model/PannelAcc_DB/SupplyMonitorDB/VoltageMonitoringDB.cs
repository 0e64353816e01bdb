/*
 * Stores VoltageMonitoringModel rows through the SQLite connection on App. The constructor creates
 * the table first, which is why it must run before the list, lookup, delete or insert calls touch
 * the table.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB
{
    public class VoltageMonitoringDB
    {
        public VoltageMonitoringDB()
        {
            App.connection.CreateTable<VoltageMonitoringModel>();
        }

        /// <summary>
        /// Reads the whole table into a list, so callers can enumerate it more than once without
        /// querying again.
        /// </summary>
        public IEnumerable<VoltageMonitoringModel> GetVoltageMonitoringDBList()
        {
            return (App.connection.Table<VoltageMonitoringModel>().Select(t => t)).ToList();
        }

        public VoltageMonitoringModel GetVoltageMonitoringDB(int id)
        {
            return App.connection.Table<VoltageMonitoringModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Exact CATNO match; yields null when nothing matches and only one row when several share
        /// the number.
        /// </summary>
        public VoltageMonitoringModel GetVoltageMonitoringDBListByCATNO(string CATNO)
        {
            return App.connection.Table<VoltageMonitoringModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }

        /// <summary>
        /// Deletes all rows at once; there is no per-record delete in this class.
        /// </summary>
        public void DeleteVoltageMonitoring()
        {
            App.connection.DeleteAll<VoltageMonitoringModel>();
        }

        public void AddVoltageMonitoring(VoltageMonitoringModel obVoltageMonitoring)
        {
            App.connection.Insert(obVoltageMonitoring);
        }
    }
}
