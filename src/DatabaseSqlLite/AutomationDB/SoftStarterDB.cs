using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;

namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    /// <summary>
    /// Wraps the Automation_SoftStarters table on the shared App.connection, which is distinct from
    /// the Automation_SoftStartersAcc table handled by SoftStarterAccDB. The constructor creates
    /// the table if needed. After that, the methods list rows, fetch one by Id or CATNO, empty the
    /// table, or insert a row.
    /// </summary>
    public class SoftStarterDB
    {
        public SoftStarterDB()
        {
            App.connection.CreateTable<Automation_SoftStarters>();

        }
        public IEnumerable<Automation_SoftStarters> GetAutomation_SoftStartList()
        {
            // Runs the query at once and returns a list. The list is empty when the table is.
            return (from t in App.connection.Table<Automation_SoftStarters>() select t).ToList();
        }

        public Automation_SoftStarters GetAutomation_SoftStart(int id)
        {
            return App.connection.Table<Automation_SoftStarters>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_SoftStarters GetAutomation_SoftStartListByCATNO(string catlogNumber)
        {
            // Null when no row matches. If several rows share the CATNO, SQLite decides which one
            // is returned.
            return App.connection.Table<Automation_SoftStarters>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAutomation_SoftStart()
        {
            App.connection.DeleteAll<Automation_SoftStarters>();
        }
        public void AddAutomation_SoftStart(Automation_SoftStarters objAutomation_SoftStarters)
        {
            // No duplicate check happens here.
            App.connection.Insert(objAutomation_SoftStarters);
        }
    }
}
