/*
 * Keeps SyncDataFromDBModel rows in the shared SQLite connection, and the constructor creates the
 * table. Rows are read all together, by ID or by family name. They are inserted, updated by
 * primary key, or deleted one at a time or all at once.
 */
using CyleRa.Model.SyncDataModel;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.SyncData
{
    public class SyncDataFromLocalDB
    {
        public SyncDataFromLocalDB()
        {
            App.connection.CreateTable<SyncDataFromDBModel>();
        }

        public IEnumerable<SyncDataFromDBModel> GetSyncDataFromLocalDBList()
        {
            return App.connection.Table<SyncDataFromDBModel>().Select(t => t).ToList();
        }

        public SyncDataFromDBModel GetSyncDataFromLocal(int id)
        {
            return App.connection.Table<SyncDataFromDBModel>().FirstOrDefault(t => t.ID == id);
        }

        public SyncDataFromDBModel GetSyncDataFromLocalDBByUpdatedDate(string familyname)
        {
            // Filters on FamilyName, not on any date field, and returns the first match or null;
            // when several rows share one family, the query does not fix which one comes back.
            return App.connection.Table<SyncDataFromDBModel>().FirstOrDefault(t => t.FamilyName == familyname);
        }

        public void DeleteSyncDataFromDBModel(int id)
        {
            App.connection.Delete<SyncDataFromDBModel>(id);
        }

        public void DeleteAllSyncDataFromDBModel()
        {
            App.connection.DeleteAll<SyncDataFromDBModel>();
        }

        public void UpdateSyncDataFromDBModel(SyncDataFromDBModel objSyncDataFromDBModel)
        {
            App.connection.Update(objSyncDataFromDBModel);
        }

        public void AddSyncDataFromDBModel(SyncDataFromDBModel objSyncDataFromDBModel)
        {
            App.connection.Insert(objSyncDataFromDBModel);
        }
    }
}
