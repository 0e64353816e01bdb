/*
 * Uses the same table pattern for EM1000 rows. Construction creates the table on App.connection,
 * which must already be set, and each method then queries or changes that table directly.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB
{
    public class PannelAcc_EM1000DB
    {
        public PannelAcc_EM1000DB()
        {
            App.connection.CreateTable<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model>();
        }
        public IEnumerable<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model> GetEM1000List()
        {
            return (App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PannelAcc_Model.Timers.EM1000Model GetEM1000(int id)
        {
            // Looks up by the Id property. A missing id gives the default value rather than an
            // exception.
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PannelAcc_Model.Timers.EM1000Model GetEM1000ByCATNO(string CATNO)
        {
            return App.connection.Table<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model>().FirstOrDefault(t => t.CATNO == CATNO);
        }
        public void DeleteEM1000Model()
        {
            App.connection.DeleteAll<CyleRa.Model.PannelAcc_Model.Timers.EM1000Model>();
        }
        public void AddEM1000Model(CyleRa.Model.PannelAcc_Model.Timers.EM1000Model objEM1000Model)
        {
            // Inserts without checking for an existing CATNO, so adding the same catalogue number
            // twice can leave two matching rows unless the table's own constraints stop it.
            App.connection.Insert(objEM1000Model);
        }
    }
}
