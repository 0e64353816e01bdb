/*
 * Stores WaterLevelModel rows in SQLite through the shared App.connection. The constructor makes
 * sure the table exists, and the other methods list all rows, fetch one by Id or CATNO, add one,
 * or empty the table.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.AgriProductsModel;

namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class WaterLevelDB
    {
        public WaterLevelDB()
        {
            App.connection.CreateTable<WaterLevelModel>();
        }

        public IEnumerable<WaterLevelModel> GetWaterLevelList()
        {
            return (from t in App.connection.Table<WaterLevelModel>() select t).ToList();
        }

        public WaterLevelModel GetWaterLevel(int id)
        {
            // Null when no row has this Id.
            return App.connection.Table<WaterLevelModel>().FirstOrDefault(t => t.Id == id);
        }

        public WaterLevelModel GetWaterLevelByCATNO(string CATNumber)
        {
            return App.connection.Table<WaterLevelModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteWaterLevelModel()
        {
            App.connection.DeleteAll<WaterLevelModel>();
        }

        public void AddWaterLevelModel(WaterLevelModel objWaterLevelModel)
        {
            // No check is made for an existing row with the same CATNO before inserting.
            App.connection.Insert(objWaterLevelModel);
        }
    }
}
