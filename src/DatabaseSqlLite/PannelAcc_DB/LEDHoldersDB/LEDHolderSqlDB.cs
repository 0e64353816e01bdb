/*
 * Manages the LEDHoldersModel table over App.connection. The constructor creates the table when it
 * is absent. The other methods list every row, fetch the first row with a matching CATNO (null if
 * none), empty the table, and insert a single row.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.LEDHoldersDB
{
    public class LEDHolderSqlDB
    {
        public LEDHolderSqlDB()
        {
            App.connection.CreateTable<LEDHoldersModel>();
        }

        public IEnumerable<LEDHoldersModel> GetLEDHoldersList()
        {
            return (App.connection.Table<LEDHoldersModel>().Select(t => t)).ToList();
        }

        public LEDHoldersModel GetLEDHoldersByCATNO(string CATNumber)
        {
            return App.connection.Table<LEDHoldersModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteLEDHoldersModel()
        {
            App.connection.DeleteAll<LEDHoldersModel>();
        }

        public void AddLEDHoldersModel(LEDHoldersModel objLEDHolders)
        {
            App.connection.Insert(objLEDHolders);
        }
    }
}
