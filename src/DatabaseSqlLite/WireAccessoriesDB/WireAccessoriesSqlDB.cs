/*
 * Holds WireAccessoriesData rows in the shared SQLite connection. The constructor creates the
 * table, lookups go by Id or CATNO, and rows are inserted singly and deleted only all together.
 */
using CyleRa.Model.WireAccessories;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.WireAccessoriesDB
{
    public class WireAccessoriesSqlDB
    {
        public WireAccessoriesSqlDB()
        {
            App.connection.CreateTable<WireAccessoriesData>();
        }

        public IEnumerable<WireAccessoriesData> GetWireAccessoriesDataList()
        {
            return App.connection.Table<WireAccessoriesData>().Select(t => t).ToList();
        }
        public WireAccessoriesData GetWireAccessoriesData(int id)
        {
            return App.connection.Table<WireAccessoriesData>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Returns one row, the first whose CATNO equals CATNumber, or null when none does.
        /// </summary>
        public WireAccessoriesData GetWireAccessoriesDataListByCATNO(string CATNumber)
        {
            return App.connection.Table<WireAccessoriesData>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteWireAccessoriesData()
        {
            // Empties the table; this class has no per-row delete.
            App.connection.DeleteAll<WireAccessoriesData>();
        }

        public void AddWireAccessoriesData(WireAccessoriesData objWireAccessoriesData)
        {
            App.connection.Insert(objWireAccessoriesData);
        }
    }
}
