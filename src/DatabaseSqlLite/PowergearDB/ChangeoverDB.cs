/*
 * Gives access to the Changeover table in the shared SQLite connection: the constructor creates it
 * if missing, rows are found by Id or CATNO and inserted one at a time, and they can only be
 * deleted all together.
 */
using CyleRa.Model.PowerGear;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    public class ChangeoverDB
    {
        public ChangeoverDB()
        {
            App.connection.CreateTable<Changeover>();
        }
        public IEnumerable<Changeover> GetChangeoverList()
        {
            return App.connection.Table<Changeover>().Select(t => t).ToList();
        }
        public Changeover GetChangeover(int id)
        {
            return App.connection.Table<Changeover>().FirstOrDefault(t => t.Id == id);
        }
        public Changeover GetChangeoverByCatNo(string catlogNumber)
        {
            // Returns null when no Changeover has this CATNO.
            return App.connection.Table<Changeover>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteChangeover()
        {
            App.connection.DeleteAll<Changeover>();
        }
        public void AddChangeover(Changeover objChangeover)
        {
            App.connection.Insert(objChangeover);
        }
    }
}
