/*
 * Wraps a table of SDF rows on App.connection. The class has no access modifier, so it can be used
 * only inside its own assembly.
 */
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.PowergearDB
{
    class SDFDB
    {
        public SDFDB()
        {
            App.connection.CreateTable<CyleRa.Model.PowerGear.SDF>();
        }
        public IEnumerable<CyleRa.Model.PowerGear.SDF> GetSDFList()
        {
            // Returns a materialised list of every row, taken when the method is called.
            return (App.connection.Table<CyleRa.Model.PowerGear.SDF>().Select(t => t)).ToList();
        }
        public CyleRa.Model.PowerGear.SDF GetSDF(int id)
        {
            // No match yields the default value instead of throwing.
            return App.connection.Table<CyleRa.Model.PowerGear.SDF>().FirstOrDefault(t => t.Id == id);
        }
        public CyleRa.Model.PowerGear.SDF GetSDFByCatNo(string catlogNumber)
        {
            return App.connection.Table<CyleRa.Model.PowerGear.SDF>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteSDF()
        {
            // Clears all SDF rows while keeping the table.
            App.connection.DeleteAll<CyleRa.Model.PowerGear.SDF>();
        }
        public void AddSDF(CyleRa.Model.PowerGear.SDF objSDF)
        {
            App.connection.Insert(objSDF);
        }
    }
}
