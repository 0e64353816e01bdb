/*
 * Stores CommunicationDeviceModel rows in the shared App.connection database. The constructor
 * creates the table if needed. After that, callers can read the whole table, find one row by Id or
 * CATNO, empty it, or insert new rows.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AgriProductsModel;
namespace CyleRa.DatabaseSqlLite.AgriProducts
{
    public class CommunicationDeviceDB
    {
        public CommunicationDeviceDB()
        {
            App.connection.CreateTable<CommunicationDeviceModel>();
        }    

        public IEnumerable<CommunicationDeviceModel> GetCommunicationDeviceList()
        {
            // The query runs here, not when the caller enumerates it. Later changes to the table
            // do not show up in a list that was already returned.
            return (from t in App.connection.Table<CommunicationDeviceModel>() select t).ToList();
        }

        public CommunicationDeviceModel GetCommunicationDevice(int id)
        {
            return App.connection.Table<CommunicationDeviceModel>().FirstOrDefault(t => t.Id == id);
        }

        public CommunicationDeviceModel GetCommunicationDeviceByCATNO(string CATNumber)
        {
            // If CATNumber matches no row, this returns null. If it matches several, SQLite
            // chooses which one comes back, because no order is set.
            return App.connection.Table<CommunicationDeviceModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        public void DeleteCommunicationDeviceModel()
        {
            // Clears all rows in one statement.
            App.connection.DeleteAll<CommunicationDeviceModel>();
        }
        public void AddCommunicationDeviceModel(CommunicationDeviceModel objCommunicationDeviceModel)
        {
            App.connection.Insert(objCommunicationDeviceModel);
        }
    }
}
