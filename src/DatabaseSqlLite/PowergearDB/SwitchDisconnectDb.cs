/*
 * Internal access class for switch-disconnect rows in their own table on App.connection, created
 * on construction. Lookups return the default value, null for a class model, when nothing matches,
 * and writes go straight to the connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    class SwitchDisconnectDb
    {
        public SwitchDisconnectDb()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.SwitchDisconnectModel>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.SwitchDisconnectModel> GetSwitchDisconnectModelList()
        {
            return (App.connection.Table<CyleRa.Model.PowerGear.SwitchDisconnectModel>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.SwitchDisconnectModel GetSwitchDisconnectModelById(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.SwitchDisconnectModel>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.SwitchDisconnectModel GetSwitchDisconnectModelByCatNo(string catlogNumber)
        {
            // When several rows share a catalogue number, only one is returned, and no sort order
            // decides which.
            return App.connection.Table<CyleRa.Model.PowerGear.SwitchDisconnectModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteSwitchDisconnectModel()
        {
            // Removes every row of this table in one call, and the table stays in place for later
            // inserts.
            App.connection.DeleteAll<CyleRa.Model.PowerGear.SwitchDisconnectModel>();
        }
        public void AddSwitchDisconnectModel(CyleRa.Model.PowerGear.SwitchDisconnectModel objSwitchDisconnectModel)
        {
            App.connection.Insert(objSwitchDisconnectModel);
        }
    }
}
