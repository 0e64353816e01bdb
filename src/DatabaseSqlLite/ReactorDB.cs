/*
 * Stores Reactor rows, a type from the GarsaNia.Model namespace, in the shared SQLite connection.
 * The constructor creates the table, and two GetReactor overloads find a row by Id or by CATNO.
 */
using System.Collections.Generic;
using System.Linq;
using GarsaNia.Model;

namespace CyleRa.DatabaseSqlLite
{
    public class ReactorDB
    {
        public ReactorDB()
        {
            App.connection.CreateTable<Reactor>();
        }
        public IEnumerable<Reactor> GetReactors()
        {
            return App.connection.Table<Reactor>().Select(t => t).ToList();
        }
        public Reactor GetReactor(int id)
        {
            return App.connection.Table<Reactor>().FirstOrDefault(t => t.Id == id);
        }
        /// <summary>
        /// Returns null when no CATNO matches.
        /// </summary>
        public Reactor GetReactor(string catlogNumber)
        {
            return App.connection.Table<Reactor>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteReactor()
        {
            // This is the only delete, and it clears all reactors.
            App.connection.DeleteAll<Reactor>();
        }
        public void AddReactor(Reactor objReactorDB)
        {
            App.connection.Insert(objReactorDB);
        }
    }
}
