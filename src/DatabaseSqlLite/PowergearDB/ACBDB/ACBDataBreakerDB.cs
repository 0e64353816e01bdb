/*
 * Reads and writes ACB breaker rows in a table on App.connection. The constructor creates that
 * table so that every later call through this instance finds it.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB.ACBDB
{
    public class ACBDataBreakerDB
    {
        public ACBDataBreakerDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.ACBModel.DataBreaker>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.ACBModel.DataBreaker> GetDataBreakerList()
        {
            // Returns a fully built list rather than a live query, so enumerating it again does
            // not hit the database.
            return (App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataBreaker>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.ACBModel.DataBreaker GetDataBreaker(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataBreaker>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.ACBModel.DataBreaker GetDataBreakerByCatNo(string catlogNumber)
        {
            // Only the first matching row is returned and no ordering is applied, so duplicates of
            // a catalogue number are not told apart.
            return App.connection.Table<CyleRa.Model.PowerGear.ACBModel.DataBreaker>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteDataBreaker()
        {
            App.connection.DeleteAll<CyleRa.Model.PowerGear.ACBModel.DataBreaker>();
        }
        public void AddDataBreaker(CyleRa.Model.PowerGear.ACBModel.DataBreaker objDataBreaker)
        {
            App.connection.Insert(objDataBreaker);
        }
    }
}
