/*
 * Handles IntegralModel rows in SQLite via App.connection. The constructor creates the table if
 * needed, which every later query and insert depends on.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CyleRa.Model.PannelAcc_Model.PushButtons; 
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB
{
    public class IngegralDB
    {
        public IngegralDB()
        {
            App.connection.CreateTable<IntegralModel>();
        }

        public IEnumerable<IntegralModel> GetIntegralList()
        {
            return (App.connection.Table<IntegralModel>().Select(t => t)).ToList();
        }

        /// <summary>
        /// Looks up by Id and returns null when no row has that Id.
        /// </summary>
        public IntegralModel GetIntegral(int id)
        {
            return App.connection.Table<IntegralModel>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Compares CATNumber with the CATNO column exactly and returns the first matching row, or
        /// null.
        /// </summary>
        public IntegralModel GetIntegralByCATNO(string CATNumber)
        {
            return App.connection.Table<IntegralModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        /// <summary>
        /// Empties the table of all rows; the table itself remains.
        /// </summary>
        public void DeleteIntegralModel()
        {
            App.connection.DeleteAll<IntegralModel>();
        }

        public void AddIntegralModel(IntegralModel objIntegralModel)
        {
            App.connection.Insert(objIntegralModel);
        }
    }
}
