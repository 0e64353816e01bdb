/*
 * Persists fuse rows in a table on App.connection, created in the constructor. Each method is one
 * query or change on that table.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    public class FUSESDB
    {
        public FUSESDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.Fuses>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.Fuses> GetFuseList()
        {
            return (App.connection.Table<CyleRa.Model.PowerGear.Fuses>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.Fuses GetFuse(int id)
        {
            // This model's key property is spelled ID, unlike the Id used by the other models in
            // these classes.
            return App.connection.Table<CyleRa.Model.PowerGear.Fuses>().FirstOrDefault(t => t.ID == id);
        }
        public CyleRa.Model.PowerGear.Fuses GetFuseByCatNo(string catlogNumber)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.Fuses>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteFuse()
        {
            App.connection.DeleteAll<CyleRa.Model.PowerGear.Fuses>();
        }
        public void AddFuse(CyleRa.Model.PowerGear.Fuses objFuses)
        {
            // Adds a new row exactly as given, with no duplicate check.
            App.connection.Insert(objFuses);
        }
    }
}
