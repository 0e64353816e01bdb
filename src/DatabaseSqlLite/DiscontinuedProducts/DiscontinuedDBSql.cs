/*
 * Holds DiscontinueModel rows on App.connection. The table is created on construction, and the
 * rows can be listed, all deleted, updated in place or inserted; there is no single-row lookup
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.CATNo_URL;
using CyleRa.Model.DiscontinueProductsModel;
using SQLite;
namespace CyleRa.DatabaseSqlLite.DiscontinuedProducts
{
    public class DiscontinuedDBSql
    {

        public DiscontinuedDBSql()
        {
            App.connection.CreateTable<DiscontinueModel>();
        }

        public IEnumerable<DiscontinueModel> GetDiscontinuedlist()
        {
            return (App.connection.Table<DiscontinueModel>().Select(t => t).ToList());
        }

        public void DeleteALlFromDiscontinued()
        {
            App.connection.DeleteAll<DiscontinueModel>();
        }

        public void UpdateFromDiscontinued(DiscontinueModel objUpDateDiscontinueModel)
        {
            // Update writes the object's columns to the row matching its primary key. The returned
            // count of changed rows is discarded, so callers cannot tell whether any row matched.
            App.connection.Update(objUpDateDiscontinueModel);
        }

        public void AddToDiscontinued(DiscontinueModel objDiscontinueModel)
        {
            App.connection.Insert(objDiscontinueModel);
        }
    }
}
