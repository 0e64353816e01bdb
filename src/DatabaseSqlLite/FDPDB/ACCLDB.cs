/*
 * Wraps the shared SQLite connection held on App with create, list, lookup, clear and insert calls
 * for ACCL rows. Constructing an instance creates the table, so queries never run against a
 * missing one.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class ACCLDB
    {
        public ACCLDB()
        {
            App.connection.CreateTable<ACCL>();
        }
        public IEnumerable<ACCL> GetACCLList()
        {
            // Reads every row into a list at once, so later inserts or deletes don't change what
            // the caller holds.
            return (from t in App.connection.Table<ACCL>() select t).ToList();
        }
        public ACCL GetACCL(int id)
        {
            return App.connection.Table<ACCL>().FirstOrDefault(t => t.Id == id);
        }
        public ACCL GetACCLByCatNo(string catlogNumber)
        {
            // Yields null when no row matches, and with no ordering applied a repeated catalogue
            // number gives an unspecified one of its rows.
            return App.connection.Table<ACCL>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteACCL()
        {
            App.connection.DeleteAll<ACCL>();
        }

        public void AddACCL(ACCL objACCLrDB)
        {
            App.connection.Insert(objACCLrDB);
        }
    }
}
