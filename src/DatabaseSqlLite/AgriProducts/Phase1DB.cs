using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;
namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    /// <summary>
    /// Handles the Phase1Model table on the shared App.connection: the constructor creates it when
    /// absent, and the methods list, look up by Id or CATNO, clear, and insert rows. Each call goes
    /// straight to SQLite.
    /// </summary>
    public class Phase1DB
    {
        public Phase1DB()
        {
            App.connection.CreateTable<Phase1Model>();
        }       

        public IEnumerable<Phase1Model> GetPhase1List()
        {
            // The whole table is read into memory at once.
            return (from t in App.connection.Table<Phase1Model>() select t).ToList();
        }

        public Phase1Model GetPhase1(int id)
        {
            return App.connection.Table<Phase1Model>().FirstOrDefault(t => t.Id == id);
        }

        public Phase1Model GetPhase1ByCATNO(string CATNumber)
        {
            // Null means no row has this CATNO. Among duplicates, the match returned is up to
            // SQLite.
            return App.connection.Table<Phase1Model>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeletePhase1Model()
        {
            // Every row goes, and the empty table stays in place.
            App.connection.DeleteAll<Phase1Model>();
        }
        public void AddPhase1Model(Phase1Model objPhase1Model)
        {
            App.connection.Insert(objPhase1Model);
        }
    }
}
