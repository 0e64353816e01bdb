/*
 * Provides access to the BuzzerModel table on the shared App.connection. The table is created on
 * construction if absent. Afterwards callers can read all rows as a list, find the first row with
 * a given CATNO (null if none), wipe the table, or add a single row.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Buzzer;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.BuzzerDB
{
    public class BuzzerSqlDb
    {
        public BuzzerSqlDb()
        {
            App.connection.CreateTable<BuzzerModel>();
        }

        public IEnumerable<BuzzerModel> GetBuzzerList()
        {
            return (App.connection.Table<BuzzerModel>().Select(t => t)).ToList();
        }

        public BuzzerModel GetBuzzerByCATNO(string CATNumber)
        {
            return App.connection.Table<BuzzerModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteBuzzerModel()
        {
            App.connection.DeleteAll<BuzzerModel>();
        }

        public void AddBuzzerModel(BuzzerModel objBuzzer)
        {
            App.connection.Insert(objBuzzer);
        }
    }
}
