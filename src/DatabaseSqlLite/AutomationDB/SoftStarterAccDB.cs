using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;

namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    /// <summary>
    /// Keeps the Automation_SoftStartersAcc table on the shared App.connection. Its method names
    /// say SoftStarters, but every one of them works on Automation_SoftStartersAcc. The separate
    /// Automation_SoftStarters table belongs to SoftStarterDB. The constructor ensures the table
    /// exists before the read, clear and insert methods are used.
    /// </summary>
    public class SoftStarterAccDB
    {
        public SoftStarterAccDB()
        {
            App.connection.CreateTable<Automation_SoftStartersAcc>();

        }

        public IEnumerable<Automation_SoftStartersAcc> GetAutomation_SoftStartersList()
        {
            // Reads all Automation_SoftStartersAcc rows into memory.
            return (from t in App.connection.Table<Automation_SoftStartersAcc>() select t).ToList();
        }

        public Automation_SoftStartersAcc GetAutomation_SoftStarters(int id)
        {
            return App.connection.Table<Automation_SoftStartersAcc>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_SoftStartersAcc GetAutomation_SoftStartersListByCATNO(string catlogNumber)
        {
            // Null when no row has this CATNO. If there are duplicates, the row returned is not
            // fixed.
            return App.connection.Table<Automation_SoftStartersAcc>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAutomation_SoftStarters()
        {
            // Clears only the Automation_SoftStartersAcc rows.
            App.connection.DeleteAll<Automation_SoftStartersAcc>();
        }
        public void AddAutomation_SoftStarters(Automation_SoftStartersAcc objAutomation_SoftStarters)
        {
            App.connection.Insert(objAutomation_SoftStarters);
        }
    }
}
