/*
 * Keeps SPDs rows in SQLite via the connection on App; the constructor sets up the table and the
 * methods list, look up, clear or add rows.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class SPDDB
    {
        public SPDDB()
        {
            App.connection.CreateTable<SPDs>();
        }
        public IEnumerable<SPDs> GetSPDsList()
        {
            // Runs the query now and returns the rows as a list.
            return (from t in App.connection.Table<SPDs>() select t).ToList();
        }
        public SPDs GetSPDs(int id)
        {
            return App.connection.Table<SPDs>().FirstOrDefault(t => t.Id == id);
        }
        public SPDs GetSPDsByCatNo(string catlogNumber)
        {
            // First row with the catalogue number, or null; duplicates are not rejected.
            return App.connection.Table<SPDs>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteSPDs()
        {
            // Clears every row, leaving the table.
            App.connection.DeleteAll<SPDs>();
        }

        public void AddSPDs(SPDs objSPDsDB)
        {
            App.connection.Insert(objSPDsDB);
        }
    }
}
