/*
 * Stores cart rows in the Cart table of the shared SQLite connection App.connection; the
 * constructor creates that table if it is missing, so an instance must exist before the other
 * methods run. Every read runs at once, and changing a returned object writes nothing until
 * UpdateFromCart is called.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.CommonUtlity;

namespace CyleRa.DatabaseSqlLite
{
    public class CartDB
    {
        public CartDB()
        {
            App.connection.CreateTable<Cart>();
        }

        public IEnumerable<Cart> GetCartlist()
        {
            return App.connection.Table<Cart>().Select(t => t).ToList();
        }

        /// <summary>
        /// Returns the first row whose CATNO equals the argument, or null when none matches.
        /// </summary>
        public Cart GetCartbyCatNo(string CATNo)
        {
            return App.connection.Table<Cart>().FirstOrDefault(t => t.CATNO == CATNo);
        }
        /// <summary>
        /// Delete takes the primary key value, so the int passed here must be the Cart key.
        /// </summary>
        public void DeleteFromCartById(int id)
        {
            App.connection.Delete<Cart>(id);
        }
        public void DeleteAllCartItems()
        {
            App.connection.DeleteAll<Cart>();
        }
        public void UpdateFromCart(Cart objUpDateCart)
        {
            // Update finds the row by the primary key of objUpDateCart; if no row has that key,
            // nothing changes.
            App.connection.Update(objUpDateCart);
            List<Cart> l = App.connection.Table<Cart>().Select(t => t).ToList();
        }

        public void AddToCart(Cart objCart)
        {
            App.connection.Insert(objCart);
        }
    }
}
