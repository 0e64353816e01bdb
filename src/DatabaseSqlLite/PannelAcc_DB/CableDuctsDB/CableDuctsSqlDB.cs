/*
 * Keeps the CableDuctsModel table behind four methods that all use App.connection. The constructor
 * creates the table when needed. The list method materializes every row at call time, so later
 * inserts or deletes do not change a list already returned. A CATNO with no matching row gives
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.CableDucts;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.CableDuctsDB
{
    public class CableDuctsSqlDB
    {
        public CableDuctsSqlDB()
        {
            App.connection.CreateTable<CableDuctsModel>();
        }

        public IEnumerable<CableDuctsModel> GetCableDuctsList()
        {
            return (App.connection.Table<CableDuctsModel>().Select(t => t)).ToList();
        }

        public CableDuctsModel GetCableDuctsByCATNO(string CATNumber)
        {
            return App.connection.Table<CableDuctsModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteCableDuctsModel()
        {
            App.connection.DeleteAll<CableDuctsModel>();
        }

        public void AddCableDuctsModel(CableDuctsModel objCableDucts)
        {
            App.connection.Insert(objCableDucts);
        }
    }
}
