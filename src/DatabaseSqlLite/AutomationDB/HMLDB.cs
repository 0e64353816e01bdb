using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using CyleRa.Model.AutomationModel;

namespace CyleRa.DatabaseSqlLite.AutomationDB
{
    /// <summary>
    /// Stores Automation_HMI rows in the shared App.connection database. Creating an instance makes
    /// the table if it is missing. The methods then return all rows, one row by Id or CATNO, clear
    /// the table, or insert a row.
    /// </summary>
    public class HMLDB
    {

        public HMLDB()
        {
            App.connection.CreateTable<Automation_HMI>();

        }
        public IEnumerable<Automation_HMI> GetAutomation_HMIList()
        {
            // The list is built at once. An empty table gives an empty list, not null.
            return (from t in App.connection.Table<Automation_HMI>() select t).ToList();
        }

        public Automation_HMI GetAutomation_HMI(int id)
        {
            return App.connection.Table<Automation_HMI>().FirstOrDefault(t => t.Id == id);
        }

        public Automation_HMI GetAutomation_HMIListByCATNO(string catlogNumber)
        {
            // Null means no match. If several rows share the CATNO, which one comes back is not
            // fixed.
            return App.connection.Table<Automation_HMI>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteAutomation_HMI()
        {
            // Deletes all rows in one statement and keeps the table.
            App.connection.DeleteAll<Automation_HMI>();
        }
        public void AddAutomation_HMI(Automation_HMI objAutomation_HMI)
        {
            // Inserts without checking for an existing CATNO.
            App.connection.Insert(objAutomation_HMI);
        }
    }
}
