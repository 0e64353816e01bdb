/*
 * Reads and writes PowerGear_ATC rows in the shared SQLite connection and creates the table on
 * construction; rows can be fetched by Id or by CATNO and can only be cleared as a whole.
 */
using CyleRa.Model.PowerGear;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    public class ATCDb
    {
        public ATCDb()
        {
            App.connection.CreateTable<PowerGear_ATC>();
        }
        public IEnumerable<PowerGear_ATC> GetPowerGear_ATC()
        {
            return App.connection.Table<PowerGear_ATC>().Select(t => t).ToList();
        }
        public PowerGear_ATC GetPowerGear_ATCById(int id)
        {
            return App.connection.Table<PowerGear_ATC>().FirstOrDefault(t => t.Id == id);
        }
        public PowerGear_ATC GetPowerGear_ATCByCatNo(string catlogNumber)
        {
            // Returns the first row whose CATNO equals catlogNumber, or null when none does.
            return App.connection.Table<PowerGear_ATC>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeletePowerGear_ATC()
        {
            // DeleteAll empties the whole table and keeps its schema.
            App.connection.DeleteAll<PowerGear_ATC>();
        }
        public void AddPowerGear_ATC(PowerGear_ATC objPowerGear_ATC)
        {
            App.connection.Insert(objPowerGear_ATC);
        }
    }
}
