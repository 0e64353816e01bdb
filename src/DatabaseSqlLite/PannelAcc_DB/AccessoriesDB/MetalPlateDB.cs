/*
 * Manages the MetalPlateModel table on the shared connection. Creating an instance makes sure the
 * table exists. After that, rows can be listed in full, looked up by exact CATNO (null when
 * absent), inserted one at a time, or all deleted at once. The returned list is a snapshot taken
 * at the moment of the call.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Accessories;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB
{
    public class MetalPlateDB
    {
        public MetalPlateDB()
        {
            App.connection.CreateTable<MetalPlateModel>();
        }

        public IEnumerable<MetalPlateModel> GetMetalPlateList()
        {
            return (App.connection.Table<MetalPlateModel>().Select(t => t)).ToList();
        }

        public MetalPlateModel GetMetalPlateByCATNO(string CATNumber)
        {
            return App.connection.Table<MetalPlateModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteMetalPlateModel()
        {
            App.connection.DeleteAll<MetalPlateModel>();
        }

        public void AddMetalPlateModel(MetalPlateModel objMetalPlate)
        {
            App.connection.Insert(objMetalPlate);
        }
    }
}
