/*
 * Reads and writes CommSolutions rows through the connection stored on App. The constructor
 * ensures the table exists, and each method issues one query straight against it with no caching,
 * so every call sees the current table contents.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class CommSolutionsDB
    {
        public CommSolutionsDB()
        {
            App.connection.CreateTable<CommSolutions>();
        }
        public IEnumerable<CommSolutions> GetCommSolutionsList()
        {
            return (from t in App.connection.Table<CommSolutions>() select t).ToList();
        }
        public CommSolutions GetCommSolutions(int id)
        {
            // Produces null for an unknown id instead of throwing.
            return App.connection.Table<CommSolutions>().FirstOrDefault(t => t.Id == id);
        }
        public CommSolutions GetCommSolutionsByCatNo(string catlogNumber)
        {
            return App.connection.Table<CommSolutions>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteCommSolutions()
        {
            // Removes every row; pair with AddCommSolutions calls to reload the table.
            App.connection.DeleteAll<CommSolutions>();
        }

        public void AddCommSolutions(CommSolutions objCommSolutionsrDB)
        {
            App.connection.Insert(objCommSolutionsrDB);
        }
    }
}
