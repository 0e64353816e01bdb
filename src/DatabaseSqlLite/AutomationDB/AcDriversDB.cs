/*
 * Manages the Automation_ACDrives table on the shared App.connection. Unlike most sibling classes,
 * it can delete a single row by key as well as clear the whole table. It is a separate type and
 * table from the Automation_AC_Drives one handled by Automation_AC_DrivesSql.
 */
using CyleRa.DatabaseSqlLite.BrowsingDataBIDB;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;
namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    public class AcDriversDB
    {
        public AcDriversDB()
        {
            App.connection.CreateTable<Automation_ACDrives>();

        }

        public IEnumerable<Automation_ACDrives> GetAutomation_ACDriversList()
        {
            // ToList runs the query now and gives back an in-memory list, which is empty rather
            // than null for an empty table.
            return (from t in App.connection.Table<Automation_ACDrives>() select t).ToList();
        }

        public Automation_ACDrives GetAutomation_ACDrivers(int id)
        {
            return App.connection.Table<Automation_ACDrives>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_ACDrives GetAutomation_ACDriversListByCATNO(string catlogNumber)
        {
            // If no row matches, this returns null. If several match, SQLite decides which one is
            // returned.
            return App.connection.Table<Automation_ACDrives>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAutomation_ACDrivers(int id)
        {
            // sqlite-net finds the row by the type's primary key. If no row has this id, nothing
            // is removed and no error is raised.
            App.connection.Delete<Automation_ACDrives>(id);
        }
        public void DeleteAllAutomation_ACDrivers()
        {
            // Empties the table but keeps its definition.
            App.connection.DeleteAll<Automation_ACDrives>();
        }
        public void AddAutomation_ACDrivers(Automation_ACDrives objAutomation_ACDrivers)
        {
            App.connection.Insert(objAutomation_ACDrivers);
        }
    }
}
