/*
 * Holds MCCB accessory rows in a table on App.connection. Building an instance creates the table,
 * so construction must come before any read or write made through it.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB
{
    public class MCCBAccDB
    {
        public MCCBAccDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc> GetMCCBAccList()
        {
            return (App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.MCCBModel.MCCBAcc GetMCCBAcc(int id)
        {
            // Gives the default value, not an exception, when no row has this Id.
            return App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.MCCBModel.MCCBAcc GetMCCBAccByCatNo(string catlogNumber)
        {
            // Matches CATNO exactly and returns at most one row, even if several rows share the
            // value.
            return App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteMCCBAcc()
        {
            App.connection.DeleteAll<CyleRa.Model.PowerGear.MCCBModel.MCCBAcc>();
        }
        public void AddMCCBAcc(CyleRa.Model.PowerGear.MCCBModel.MCCBAcc objMCCBAcc)
        {
            App.connection.Insert(objMCCBAcc);
        }
    }
}
