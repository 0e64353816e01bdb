/*
 * Reads and writes the LensCapModel table through App.connection, so App must have opened the
 * connection before this class is constructed. The constructor creates the table if needed. The
 * list method copies every row into a new list, and the CATNO lookup returns null when no row
 * matches exactly.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Accessories;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB
{
    public class LensCapDB
    {
        public LensCapDB()
        {
            App.connection.CreateTable<LensCapModel>();
        }

        public IEnumerable<LensCapModel> GetLensCapList()
        {
            return (App.connection.Table<LensCapModel>().Select(t => t)).ToList();
        }

        public LensCapModel GetLensCapByCATNO(string CATNumber)
        {
            return App.connection.Table<LensCapModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteLensCapModel()
        {
            App.connection.DeleteAll<LensCapModel>();
        }

        public void AddLensCapModel(LensCapModel objLensCap)
        {
            App.connection.Insert(objLensCap);
        }
    }
}
