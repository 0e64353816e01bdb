/*
 * Handles the ContactBlockModel table through App.connection, so the App constructor must have run
 * before this class is created. Construction ensures the table exists. The class can then list all
 * rows, return the first row whose CATNO equals the argument (or null), delete every row, or
 * insert one row.
 */
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
namespace CyleRa.DatabaseSqlLite.PannelAcc_DB.ContactBlockDB
{
    public class ContactBlockSqlDB
    {
        public ContactBlockSqlDB()
        {
            App.connection.CreateTable<ContactBlockModel>();
        }

        public IEnumerable<ContactBlockModel> GetContactBlockList()
        {
            return (App.connection.Table<ContactBlockModel>().Select(t => t)).ToList();
        }

        public ContactBlockModel GetContactBlockByCATNO(string CATNumber)
        {
            return App.connection.Table<ContactBlockModel>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteContactBlockModel()
        {
            App.connection.DeleteAll<ContactBlockModel>();
        }

        public void AddContactBlockModel(ContactBlockModel objContactBlock)
        {
            App.connection.Insert(objContactBlock);
        }
    }
}
