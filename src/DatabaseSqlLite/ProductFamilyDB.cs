/*
 * Wraps the ProductFamily table of the shared SQLite connection. The constructor creates the
 * table, and each other method issues one statement or query against App.connection.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;

namespace CyleRa.DatabaseSqlLite
{
    public class ProductFamilyDB
    {
        public ProductFamilyDB()
        {
            App.connection.CreateTable<ProductFamily>();
        }

        public IEnumerable<ProductFamily> GetProductFamilyList()
        {
            return App.connection.Table<ProductFamily>().Select(t => t).ToList();
        }

        public ProductFamily GetProductFamily(int id)
        {
            // Filters on the lowercase id property and returns null when no row matches.
            return App.connection.Table<ProductFamily>().FirstOrDefault(t => t.id == id);
        }

        public void DeleteProductFamily(int id)
        {
            App.connection.Delete<ProductFamily>(id);
        }

        public void DeleteAllProductFamily()
        {
            App.connection.DeleteAll<ProductFamily>();
        }

        public void UpdateAllProductFamily(ProductFamily objProductFamily)
        {
            // Updates the single row whose primary key matches objProductFamily.
            App.connection.Update(objProductFamily);
        }

        public void AddProductFamily(ProductFamily objProductFamily)
        {
            App.connection.Insert(objProductFamily);
        }
    }
}
