/*
 * Gives access to the CapacitorsModel table through the shared App.connection. The constructor
 * ensures the table exists, so the methods on that instance can list all rows, fetch one by Id or
 * CATNO, clear the table or add a row.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;
namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class CapacitorsDB
    {
        public CapacitorsDB()
        {
            App.connection.CreateTable<CapacitorsModel>();
        }    

        public IEnumerable<CapacitorsModel> GetCapacitorsList()
        {
            return (from t in App.connection.Table<CapacitorsModel>() select t).ToList();
        }

        public CapacitorsModel GetCapacitors(int id)
        {
            // Returns null when no row has this Id.
            return App.connection.Table<CapacitorsModel>().FirstOrDefault(t => t.Id == id);
        }

        public CapacitorsModel GetCapacitorsByCAtNo(string CATNumber)
        {
            return App.connection.Table<CapacitorsModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeleteCapacitorsModel()
        {
            // Removes every row but keeps the table itself, so later inserts need no new
            // CreateTable.
            App.connection.DeleteAll<CapacitorsModel>();
        }
        public void AddCapacitorsModel(CapacitorsModel objCapacitorsModel)
        {
            // Nothing here checks for an existing CATNO, so adding the same item twice can store
            // two rows.
            App.connection.Insert(objCapacitorsModel);
        }
    }
}
