/*
 * Reads and writes SparesModel rows through the shared App.connection, creating the table on
 * construction if it does not yet exist.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.AgriProductsModel;

namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class SparesDB
    {
        public SparesDB()
        {
            App.connection.CreateTable<SparesModel>();
        }

        public IEnumerable<SparesModel> GetSparesList()
        {
            // The query runs at once and its rows are copied into a list, so later inserts or
            // deletes don't change the result.
            return (from t in App.connection.Table<SparesModel>() select t).ToList();
        }

        public SparesModel GetSpares(int id)
        {
            return App.connection.Table<SparesModel>().FirstOrDefault(t => t.Id == id);
        }

        public SparesModel GetSparesByCATNO(string CATNumber)
        {
            return App.connection.Table<SparesModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteSparesModel()
        {
            // Removes every row in the table; the table itself remains.
            App.connection.DeleteAll<SparesModel>();
        }

        public void AddSparesModel(SparesModel objSparesModel)
        {
            App.connection.Insert(objSparesModel);
        }
    }
}
