/*
 * Stores ShroudBootModel rows through App.connection. The constructor makes sure the table exists.
 * The list method returns a full copy of the table, and the CATNO lookup yields null when nothing
 * matches. The delete method removes every row, and the add method inserts one row without first
 * looking for an existing CATNO.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Accessories;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB
{
    public class ShroudBootActuatorsDB
    {
        public ShroudBootActuatorsDB()
        {
            App.connection.CreateTable<ShroudBootModel>();
        }

        public IEnumerable<ShroudBootModel> GetShroudBootList()
        {
            return (App.connection.Table<ShroudBootModel>().Select(t => t)).ToList();
        }

        public ShroudBootModel GetShroudBootByCATNO(string CATNumber)
        {
            return App.connection.Table<ShroudBootModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteShroudBootModel()
        {
            App.connection.DeleteAll<ShroudBootModel>();
        }

        public void AddShroudBootModel(ShroudBootModel objShroudBoot)
        {
            App.connection.Insert(objShroudBoot);
        }
    }
}
