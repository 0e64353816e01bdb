/*
 * Keeps COSwitches rows in SQLite through App's shared connection, offering a full listing,
 * lookups by id or catalogue number, a full wipe and single inserts.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class COSwitchesDB
    {
        public COSwitchesDB()
        {
            // Runs on every construction; sqlite-net only creates the table when it is absent, so
            // repeated instances are harmless.
            App.connection.CreateTable<COSwitches>();
        }
        public IEnumerable<COSwitches> GetCOSwitchesList()
        {
            return (from t in App.connection.Table<COSwitches>() select t).ToList();
        }
        public COSwitches GetCOSwitches(int id)
        {
            return App.connection.Table<COSwitches>().FirstOrDefault(t => t.Id == id);
        }
        public COSwitches GetCOSwitchesByCatNo(string catlogNumber)
        {
            // The first row matching the catalogue number wins, and null comes back for none.
            return App.connection.Table<COSwitches>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteCOSwitches()
        {
            // Clears all rows but keeps the table.
            App.connection.DeleteAll<COSwitches>();
        }

        public void AddCOSwitches(COSwitches objCOSwitchesrDB)
        {
            App.connection.Insert(objCOSwitchesrDB);
        }
    }
}
