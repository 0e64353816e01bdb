/*
 * Reads and writes PGMCCB rows in a table on App.connection. The table is created on construction,
 * and each request is passed straight through to the connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB
{
    public class PGMCCBDB
    {
        public PGMCCBDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.MCCBModel.PGMCCB>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.MCCBModel.PGMCCB> GetPGMCCBList()
        {
            // ToList takes a snapshot of every row at call time, so changes made afterwards do not
            // appear in the returned list.
            return (App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.PGMCCB>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.MCCBModel.PGMCCB GetPGMCCB(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.PGMCCB>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.MCCBModel.PGMCCB GetPGMCCBByCatNo(string catlogNumber)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.MCCBModel.PGMCCB>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteMCCB()
        {
            // DeleteMCCB and AddMCCB act on the PGMCCB table, the same one the lookups read.
            App.connection.DeleteAll<CyleRa.Model.PowerGear.MCCBModel.PGMCCB>();
        }
        public void AddMCCB(CyleRa.Model.PowerGear.MCCBModel.PGMCCB objMCCB)
        {
            App.connection.Insert(objMCCB);
        }
    }
}
