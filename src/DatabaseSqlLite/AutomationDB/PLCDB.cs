using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;

namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    /// <summary>
    /// Handles the Automation_PLC table on the shared App.connection. The constructor creates the
    /// table when absent, and each method runs one statement against it: read all, read by Id or
    /// CATNO, delete all, or insert.
    /// </summary>
    public class PLCDB
    {
        public PLCDB()
        {
            App.connection.CreateTable<Automation_PLC>();
        }
        public IEnumerable<Automation_PLC> GetAutomation_PLCList()
        {
            // ToList runs the query here, so the caller receives a list rather than a live query.
            return (from t in App.connection.Table<Automation_PLC>() select t).ToList();
        }

        public Automation_PLC GetAutomation_PLC(int id)
        {
            return App.connection.Table<Automation_PLC>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_PLC GetAutomation_PLCListByCATNO(string catlogNumber)
        {
            // Returns null when nothing matches. Among duplicate CATNOs, SQLite picks the row.
            return App.connection.Table<Automation_PLC>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAutomation_PLC()
        {
            // Empties the table without dropping it.
            App.connection.DeleteAll<Automation_PLC>();
        }
        public void AddAutomation_PLC(Automation_PLC objAutomation_PLC)
        {
            // Adds a new row on each call.
            App.connection.Insert(objAutomation_PLC);
        }
    }
}
