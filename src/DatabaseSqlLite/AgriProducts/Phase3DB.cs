using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;
namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    /// <summary>
    /// Keeps the Phase3Model table on the shared App.connection. The constructor creates the table
    /// when it is missing. Its methods read all rows, find one by Id or CATNO, clear the table, or
    /// add a row.
    /// </summary>
    public class Phase3DB
    {
        public Phase3DB()
        {
            App.connection.CreateTable<Phase3Model>();
        }

        public IEnumerable<Phase3Model> GetPhase3List()
        {
            // Materialised at once, so an empty table gives an empty list.
            return (from t in App.connection.Table<Phase3Model>() select t).ToList();
        }

        public Phase3Model GetPhase3(int id)
        {
            return App.connection.Table<Phase3Model>().FirstOrDefault(t => t.Id == id);
        }

        public Phase3Model GetPhase3ByCATNO(string CATNumber)
        {
            // Returns null when nothing matches, and an unspecified row when several share the
            // CATNO.
            return App.connection.Table<Phase3Model>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeletePhase3Model()
        {
            App.connection.DeleteAll<Phase3Model>();
        }
        public void AddPhase3Model(Phase3Model objPhase3Model)
        {
            // Each call adds a row, and nothing checks for duplicates.
            App.connection.Insert(objPhase3Model);
        }
    }
}
