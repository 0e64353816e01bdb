/*
 * Reads and writes ELRCBCTModel rows through App.connection. The constructor creates the table if
 * it is absent, so every other member relies on an instance having been built first.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
namespace CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB
{
    public class ELRCBCT_DB
    {
        public ELRCBCT_DB()
        {
            App.connection.CreateTable<ELRCBCTModel>();
        }

        public IEnumerable<ELRCBCTModel> GetELRCBCTList()
        {
            return (App.connection.Table<ELRCBCTModel>().Select(t => t)).ToList();
        }

        /// <summary>
        /// Looks up one row by Id and returns null when no row has that Id.
        /// </summary>
        public ELRCBCTModel GetELRCBCT(int id)
        {
            return App.connection.Table<ELRCBCTModel>().FirstOrDefault(t => t.Id == id);
        }

        public ELRCBCTModel GetELRCBCTListByCATNO(string CATNO)
        {
            return App.connection.Table<ELRCBCTModel>().FirstOrDefault(t => t.CATNO == CATNO);
        }

        public void DeleteELRCBCT()
        {
            App.connection.DeleteAll<ELRCBCTModel>();
        }

        /// <summary>
        /// Adds the object as a new row; nothing here checks for an existing record with the same
        /// CATNO.
        /// </summary>
        public void AddELRCBCT(ELRCBCTModel objELRCBCT)
        {
            App.connection.Insert(objELRCBCT);
        }
    }
}
