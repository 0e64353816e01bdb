/*
 * Gives data access to UserModel rows in the shared SQLite connection: the constructor creates the
 * table and single rows are found by UserID. Writes go one row at a time or through the batch
 * InsertAll and UpdateAll calls.
 */
using CyleRa.Model;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CyleRa.DatabaseSqlLite
{
    public class UserModelDAL
    {
        public UserModelDAL()
        {
            var result = App.connection.CreateTable<UserModel>();
        }

        public IEnumerable<UserModel> GetAll()
        {
            return App.connection.Table<UserModel>().ToList();
        }

        public UserModel GetItemByID(int id)
        {
            // Returns null when no user has this UserID.
            return App.connection.Table<UserModel>().Where(i => i.UserID == id).FirstOrDefault();
        }

        public void Update(UserModel objUserModel)
        {
            App.connection.Update(objUserModel);
        }

        public void Delete(int id)
        {
            App.connection.Delete<UserModel>(id);
        }

        public void Add(UserModel objUserModel)
        {
            App.connection.Insert(objUserModel);
        }

        public void InsertAll(List<UserModel> lstUserModel)
        {
            // sqlite-net runs InsertAll in a transaction by default, so one failing row rolls back
            // the whole list.
            App.connection.InsertAll(lstUserModel);
        }

        public void UpdateAll(List<UserModel> lstUserModel)
        {
            App.connection.UpdateAll(lstUserModel);
        }
    }
}
