/*
 * Gives data access to SCPDModel rows over the shared App.connection SQLite connection. The
 * constructor makes sure the table exists; after that, rows can be listed, found by Id or CATNO,
 * added one at a time, or all deleted.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.AgriProductsModel;

namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class SCPDDB
    {
        public SCPDDB()
        {
            App.connection.CreateTable<SCPDModel>();
        }

        public IEnumerable<SCPDModel> GetSCPDList()
        {
            return (from t in App.connection.Table<SCPDModel>() select t).ToList();
        }

        public SCPDModel GetSCPD(int id)
        {
            // FirstOrDefault gives null when no row matches and the first match when several do.
            return App.connection.Table<SCPDModel>().FirstOrDefault(t => t.Id == id);
        }

        public SCPDModel GetSCPDByCATNO(string CATNumber)
        {
            return App.connection.Table<SCPDModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteSCPDModel()
        {
            App.connection.DeleteAll<SCPDModel>();
        }

        public void AddSCPDModel(SCPDModel objSCPDModel)
        {
            App.connection.Insert(objSCPDModel);
        }
    }
}
