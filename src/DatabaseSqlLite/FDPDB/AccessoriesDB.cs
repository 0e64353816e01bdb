/*
 * Gives the Accessories table its own access methods over the shared App.connection. Constructing
 * an instance creates the table if it is absent. Callers can then list every row, fetch the first
 * row whose CATNO equals the given text, clear the table, or insert one row. A lookup with no
 * match returns null.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.FDP;
namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class AccessoriesDB
    {
        public AccessoriesDB()
        {
            App.connection.CreateTable<Accessories>();
        }

        public IEnumerable<Accessories> GetAccessoriesList()
        {
            return (from t in App.connection.Table<Accessories>() select t).ToList();
        }

        public Accessories GetAccessoriesByCatNo(string catlogNumber)
        {
            return App.connection.Table<Accessories>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAccessories()
        {
            App.connection.DeleteAll<Accessories>();
        }

        public void AddAccessories(Accessories objAccessories)
        {
            App.connection.Insert(objAccessories);
        }
    }
}
