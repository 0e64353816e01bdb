/*
 * Data access for APFC_Relay rows through the shared App.connection. The constructor must run
 * first so the table exists before any read, insert or clear.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;
using CyleRa;
namespace CyleRa.DatabaseSqlLite
{
    public class APFCRelayDB
    {
        public APFCRelayDB()
        {
            App.connection.CreateTable<APFC_Relay>();
        }

        public IEnumerable<APFC_Relay> GetAPFC_RelayList()
        {
                // ToList runs the query here, so the caller gets a filled list rather than a
                // deferred query on the connection.
                return (from t in App.connection.Table<APFC_Relay>()
                        select t).ToList();
        }

        public APFC_Relay GetAPFC_Relay(int id)
        {
                return App.connection.Table<APFC_Relay>().FirstOrDefault(t => t.Id == id);
        }
        public APFC_Relay GetAPFC_RelayByCatNo(string CATNumber)
        {
                // Returns the first row whose CATNO matches exactly, or null.
                return App.connection.Table<APFC_Relay>().FirstOrDefault(t => t.CATNO == CATNumber);
        }
        /// <summary>
        /// Clears all APFC_Relay rows.
        /// </summary>
        public void DeleteAPFC_Relay()
        {
                App.connection.DeleteAll<APFC_Relay>();
        }
        public void AddAPFC_Relay(APFC_Relay objAPFC_Relay)
        {
                App.connection.Insert(objAPFC_Relay);
        }
    }
}
