/*
 * Keeps timer rows in their own table on App.connection, created when an instance is built. Reads,
 * deletes and inserts go straight to that connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB
{
    public class PannelAcc_TimersDB
    {
        public PannelAcc_TimersDB()
        {
            App.connection.CreateTable<CyleRa.Model.PannelAcc_Model.Timers.TimersModel>();
        }
        public IEnumerable<CyleRa.Model.PannelAcc_Model.Timers.TimersModel> GetTimersList()
        {
            // The identity Select adds nothing, and ToList loads every row into memory at once.
            return (App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.TimersModel>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PannelAcc_Model.Timers.TimersModel GetTimers(int id)
        {
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.TimersModel>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PannelAcc_Model.Timers.TimersModel GetTimersByCATNO(string CATNO)
        {
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.TimersModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }
        public void DeleteTimersModel()
        {
            // Removes every timer row but leaves the table itself, so later inserts still work
            // without building this object again.
            App.connection.DeleteAll<CyleRa.Model.PannelAcc_Model.Timers.TimersModel>();
        }
        public void AddTimersModel(CyleRa.Model.PannelAcc_Model.Timers.TimersModel objTimersModel)
        {
            App.connection.Insert(objTimersModel);
        }
    }
}
