/*
 * Data access for AppManagementModel over the shared App.connection. The constructor ensures the
 * table exists, and the methods read, update, insert or delete single rows or whole lists.
 */
using CyleRa.CommonUtlity;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite
{
    public class AppManagementModelDAL
    {
        public AppManagementModelDAL()
        {
            App.connection.CreateTable<AppManagementModel>();
        }

        public List<AppManagementModel> GetAll()
        {
            return App.connection.Table<AppManagementModel>().ToList();
        }

        public AppManagementModel GetItemByID(int id)
        {
            // Filters on MobileAppID and returns null when no row has that value; Delete below
            // goes by the model's primary key instead.
            return App.connection.Table<AppManagementModel>().Where(i => i.MobileAppID == id).FirstOrDefault();
        }

        public void Update(AppManagementModel objAppManagementModel)
        {
            // sqlite-net picks the row to overwrite by the object's primary key, so that value
            // must already be set.
            App.connection.Update(objAppManagementModel);
        }

        public void UpdateAll(List<AppManagementModel> lstAppManagementModel)
        {
            App.connection.UpdateAll(lstAppManagementModel);
        }

        public void Delete(int id)
        {
            App.connection.Delete<AppManagementModel>(id);
        }

        public void Add(AppManagementModel objAppManagementModel)
        {
            App.connection.Insert(objAppManagementModel);
        }

        public void InsertAll(List<AppManagementModel> lstAppManagementModel)
        {
            App.connection.InsertAll(lstAppManagementModel);
        }

        public void DeleteAll()
        {
            // Empties the whole table.
            App.connection.DeleteAll<AppManagementModel>();
        }
    }
}
