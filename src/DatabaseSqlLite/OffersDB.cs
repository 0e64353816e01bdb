/*
 * Persists OffersImageModel rows through the shared App.connection; constructing an instance
 * creates the table if needed. Rows can then be listed, updated and inserted, and removed one at a
 * time or all at once.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;

namespace CyleRa.DatabaseSqlLite
{
    public class OffersDB
    {
        public OffersDB()
        {
            App.connection.CreateTable<OffersImageModel>();
        }

        public IEnumerable<OffersImageModel> GetOffersImageModellist()
        {
            // ToList runs the query now, so callers get a snapshot rather than a live query.
            return App.connection.Table<OffersImageModel>().Select(t => t).ToList();
        }
        /// <summary>
        /// The id is used as the primary key value, so it must match the key column of
        /// OffersImageModel.
        /// </summary>
        public void DeleteFromOffersImageModel(int id)
        {
            App.connection.Delete<OffersImageModel>(id);
        }
        public void DeleteAllOffersImageModel()
        {
            App.connection.DeleteAll<OffersImageModel>();
        }
        public void UpdateFromOffersImageModel(OffersImageModel objUpDateOffersImageModel)
        {
            // Rows are matched by primary key, so an object whose key is in no row changes
            // nothing.
            App.connection.Update(objUpDateOffersImageModel);
        }

        public void AddToOffersImageModel(OffersImageModel objOffersImageModel)
        {
            App.connection.Insert(objOffersImageModel);
        }
    }
}
