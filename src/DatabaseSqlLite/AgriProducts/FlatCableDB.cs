using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;
namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    /// <summary>
    /// Wraps the FlatCableModel table on the shared App.connection. Constructing the class makes
    /// sure the table exists. Its methods then load every row, look a row up by Id or by CATNO,
    /// delete all rows, or insert one row per call.
    /// </summary>
    public class FlatCableDB
    {
        public FlatCableDB()
        {
            App.connection.CreateTable<FlatCableModel>();
        }       

        public IEnumerable<FlatCableModel> GetFlatCableList()
        {
            // ToList fills the list at once, so an empty table gives an empty list rather than
            // null.
            return (from t in App.connection.Table<FlatCableModel>() select t).ToList();
        }

        public FlatCableModel GetFlatCable(int id)
        {
            return App.connection.Table<FlatCableModel>().FirstOrDefault(t => t.Id == id);
        }

        public FlatCableModel GetFlatCableByCATNO(string CATNumber)
        {
            // Returns null when no row has this CATNO. With duplicates, which row is returned
            // depends on SQLite.
            return App.connection.Table<FlatCableModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeleteFlatCableModel()
        {
            App.connection.DeleteAll<FlatCableModel>();
        }
        public void AddFlatCableModel(FlatCableModel objFlatCableModel)
        {
            // Inserts a new row even if one with the same CATNO already exists.
            App.connection.Insert(objFlatCableModel);
        }
    }
}
