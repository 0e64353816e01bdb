/*
 * Internal access class for spares accessory rows in a table on App.connection. The constructor
 * creates the table, and each method issues one call against it.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    class SparesAccDb
    {
        public SparesAccDb()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.SparesAccModel>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.SparesAccModel> GetSparesAccModelList()
        {
            // Builds the list immediately, so it reflects the table only as it was at this call.
            return (App.connection.Table<CyleRa.Model.PowerGear.SparesAccModel>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.SparesAccModel GetSparesAccModelbyid(int id)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.SparesAccModel>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.SparesAccModel GetSparesAccModelByCatNo(string catlogNumber)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.SparesAccModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteSparesAccModel()
        {
            App.connection.DeleteAll<CyleRa.Model.PowerGear.SparesAccModel>();
        }
        public void AddSparesAccModel(CyleRa.Model.PowerGear.SparesAccModel objSparesAccModel)
        {
            // Insert does not check for an existing catalogue number, so repeated adds can produce
            // duplicate CATNO rows.
            App.connection.Insert(objSparesAccModel);
        }
    }
}
