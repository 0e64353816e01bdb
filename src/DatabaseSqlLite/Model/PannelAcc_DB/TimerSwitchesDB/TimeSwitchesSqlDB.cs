/*
 * Stores time-switch rows in a table on the shared App.connection. The constructor makes the
 * table, and the methods read, clear or insert rows directly, with no caching.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB
{
    public class TimeSwitchesSqlDB
    {
        public TimeSwitchesSqlDB()
        {
            App.connection.CreateTable<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel>();
        }
        public IEnumerable<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel> GetTimeSwitchesList()
        {
            // ToList runs the query at once, so later inserts or deletes leave the returned list
            // unchanged.
            return (App.connection.Table<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel GetTimeSwitches(int id)
        {
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel GetTimeSwitchesByCATNO(string CATNO)
        {
            // When no row has this catalogue number, the result is the default value, which is
            // null for a class. When several rows share it, only one comes back.
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }
        public void DeleteTimeSwitchesModel()
        {
            App.connection.DeleteAll<CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel>();
        }
        public void AddTimeSwitchesModel(CyleRa.Model.PannelAcc_Model.TimeSwitches.TimeSwitchesModel objTimeSwitchesModel)
        {
            App.connection.Insert(objTimeSwitchesModel);
        }
    }
}
