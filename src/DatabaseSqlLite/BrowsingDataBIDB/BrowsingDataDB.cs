using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.CommonUtlity.BrowsingData;

namespace CyleRa.DatabaseSqlLite.BrowsingDataBIDB
{
    /// <summary>
    /// Holds BrowsingModel rows on the shared App.connection. The class can remove one given row as
    /// well as clear the whole table, and it can look rows up by Id or CATNO. The constructor
    /// creates the table when missing, so these calls work on an existing table.
    /// </summary>
    public class BrowsingDatadb
    {
        public BrowsingDatadb()
        {
            App.connection.CreateTable<BrowsingModel>();
        }

        public IEnumerable<BrowsingModel> GetBrowsingModelList()
        {
            // The whole table is loaded into a list at once.
            return (from t in App.connection.Table<BrowsingModel>() select t).ToList();
        }

        public BrowsingModel GetBrowsingModel(int id)
        {
            return App.connection.Table<BrowsingModel>().FirstOrDefault(t => t.Id == id);
        }

        public BrowsingModel GetBrowsingModelByCatNo(string catlogNumber)
        {
            // Null when no row has this CATNO. The match returned among duplicates is up to
            // SQLite.
            return App.connection.Table<BrowsingModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAllBrowsingModel()
        {
            App.connection.DeleteAll<BrowsingModel>();
        }
        public void DeleteBrowsingModel(BrowsingModel objBrowsingModel)
        {
            // sqlite-net matches the row by the object's primary key, so only that key has to be
            // right. Its other fields are not compared.
            App.connection.Delete(objBrowsingModel);
        }
        public void AddBrowsingModel(BrowsingModel objBrowsingModel)
        {
            // Each call adds a row. Nothing here stops two rows from sharing a CATNO.
            App.connection.Insert(objBrowsingModel);
        }
    }
}
