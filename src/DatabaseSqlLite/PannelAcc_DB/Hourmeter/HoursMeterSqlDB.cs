/*
 * Wraps the HourMeterModel table on the shared connection. The constructor creates the table if it
 * does not yet exist. The list method returns every row as a new list, the CATNO lookup returns
 * null when nothing matches, and delete clears all rows at once rather than one by one.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.HourMeter;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.Hourmeter
{
    public class HoursMeterSqlDB
    {
        public HoursMeterSqlDB()
        {
            App.connection.CreateTable<HourMeterModel>();
        }

        public IEnumerable<HourMeterModel> GetHourMeterList()
        {
            return (App.connection.Table<HourMeterModel>().Select(t => t)).ToList();
        }

        public HourMeterModel GetHourMeterByCATNO(string CATNumber)
        {
            return App.connection.Table<HourMeterModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteHourMeterModel()
        {
            App.connection.DeleteAll<HourMeterModel>();
        }

        public void AddHourMeterModel(HourMeterModel objHourMeter)
        {
            App.connection.Insert(objHourMeter);
        }
    }
}
