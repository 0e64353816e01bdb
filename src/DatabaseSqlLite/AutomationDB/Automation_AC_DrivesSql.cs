/*
 * Wraps the Automation_AC_Drives table on the shared App.connection. This is a different model and
 * table from Automation_ACDrives in AcDriversDB, even though its delete method uses the same name.
 * The constructor ensures the table exists, and the methods then list, look up, clear and insert
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;

namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    public class Automation_AC_DrivesSql
    {
        public Automation_AC_DrivesSql()
        {
            App.connection.CreateTable<Automation_AC_Drives>();

        }
        public IEnumerable<Automation_AC_Drives> GetobjAutomation_AC_DrivesList()
        {
            // Reads every row into a list at once.
            return (from t in App.connection.Table<Automation_AC_Drives>() select t).ToList();
        }

        public Automation_AC_Drives GetobjAutomation_AC_Drives(int id)
        {
            return App.connection.Table<Automation_AC_Drives>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_AC_Drives GetobjAutomation_AC_DrivesByCATNO(string catlogNumber)
        {
            // Null when no row has this CATNO. With duplicates, the row returned is whichever
            // SQLite yields first.
            return App.connection.Table<Automation_AC_Drives>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAllAutomation_ACDrivers()
        {
            // Clears Automation_AC_Drives only. The Automation_ACDrives table is left untouched.
            App.connection.DeleteAll<Automation_AC_Drives>();
        }

        public void AddobjAutomation_AC_Drives(Automation_AC_Drives objAutomation_AC_Drives)
        {
            App.connection.Insert(objAutomation_AC_Drives);
        }
    }
}
