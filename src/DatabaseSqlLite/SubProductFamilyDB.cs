/*
 * Manages ProductSubFamily rows in the shared SQLite connection and creates the table on
 * construction. Rows are fetched all together or by sub-family and family name, and written by
 * insert, update, delete by primary key or delete-all.
 */
using CyleRa.CommonUtlity;
using CyleRa.Model;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite
{
    public class SubProductFamilyDB
    {
        public SubProductFamilyDB()
        {
            App.connection.CreateTable<ProductSubFamily>();
        }
        public IEnumerable<ProductSubFamily> GetProductSubFamilyList()
        {
            return App.connection.Table<ProductSubFamily>().Select(t => t).ToList();
        }

        /// <summary>
        /// Both names must match, and the argument order is sub-family first, then family, so
        /// swapping them finds nothing unless a row holds the names the other way round.
        /// </summary>
        public ProductSubFamily GetProductSubFamily(string SubFamilyName, string FamilyName)
        {
            return App.connection.Table<ProductSubFamily>().FirstOrDefault(t => (t.SubFamilyName == SubFamilyName && t.FamilyName == FamilyName));
        }

        public void DeleteProductSubFamily(int id)
        {
            App.connection.Delete<ProductSubFamily>(id);
        }

        public void DeleteAllProductSubFamily()
        {
            App.connection.DeleteAll<ProductSubFamily>();
        }

        public void AddProductSubFamily(ProductSubFamily objProductSubFamily)
        {
            App.connection.Insert(objProductSubFamily);
        }

        public void UpdateProductSubFamily(ProductSubFamily objProductSubFamily)
        {
            App.connection.Update(objProductSubFamily);
        }
    }
}
