/*
 * Wraps the MiscellaneousModel table: the constructor creates it if missing, and the four methods
 * list, find, clear and insert rows through App.connection. The CATNO lookup is an equality test
 * in SQLite, so "ab12" does not find "AB12". When several rows share a CATNO, no ordering decides
 * which one is returned.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.Accessories;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB
{
    public class MiscellaneousDB
    {
        public MiscellaneousDB()
        {
            App.connection.CreateTable<MiscellaneousModel>();
        }

        public IEnumerable<MiscellaneousModel> GetMiscellaneousList()
        {
            return (App.connection.Table<MiscellaneousModel>().Select(t => t)).ToList();
        }

        public MiscellaneousModel GetMiscellaneousByCATNO(string CATNumber)
        {
            return App.connection.Table<MiscellaneousModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteMiscellaneousModel()
        {
            App.connection.DeleteAll<MiscellaneousModel>();
        }

        public void AddMiscellaneousModel(MiscellaneousModel objMiscellaneous)
        {
            App.connection.Insert(objMiscellaneous);
        }
    }
}
