/*
 * Gives access to the LEDIntrigatorModel table through App.connection. Creating an instance
 * ensures the table exists. Rows can then be listed in full, looked up by an exact CATNO match
 * that returns null on a miss, all removed together, or inserted one at a time without a check for
 * an existing CATNO.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.IndicatingLampsDB
{
    public class LEDIntegratorSqlDB
    {
        public LEDIntegratorSqlDB()
        {
            App.connection.CreateTable<LEDIntrigatorModel>();
        }

        public IEnumerable<LEDIntrigatorModel> GetLEDIntegratorList()
        {
            return (App.connection.Table<LEDIntrigatorModel>().Select(t => t)).ToList();
        }

        public LEDIntrigatorModel GetLEDIntegratorByCATNO(string CATNumber)
        {
            return App.connection.Table<LEDIntrigatorModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteLEDIntegratorModel()
        {
            App.connection.DeleteAll<LEDIntrigatorModel>();
        }

        public void AddLEDIntegratorModel(LEDIntrigatorModel objLEDIntegrator)
        {
            App.connection.Insert(objLEDIntegrator);
        }
    }
}
