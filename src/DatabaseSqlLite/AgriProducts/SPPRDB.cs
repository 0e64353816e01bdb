/*
 * Wraps the SPPRModel table on the app-wide App.connection. Building an instance creates the table
 * if it is missing, so construct one before querying. The methods then read all rows, look one up
 * by Id or CATNO, insert one, or clear the table.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.AgriProductsModel;

namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class SPPRDB
    {
        public SPPRDB()
        {
            App.connection.CreateTable<SPPRModel>();
        }

        public IEnumerable<SPPRModel> GetSPPRList()
        {
            return (from t in App.connection.Table<SPPRModel>() select t).ToList();
        }

        public SPPRModel GetSPPR(int id)
        {
            return App.connection.Table<SPPRModel>().FirstOrDefault(t => t.Id == id);
        }

        public SPPRModel GetSPPRByCATNO(string CATNumber)
        {
            // Returns null if no row has this CATNO.
            return App.connection.Table<SPPRModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteSPPRModel()
        {
            App.connection.DeleteAll<SPPRModel>();
        }

        public void AddSPPRModel(SPPRModel objSPPRModel)
        {
            App.connection.Insert(objSPPRModel);
        }
    }
}
