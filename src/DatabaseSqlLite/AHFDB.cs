/*
 * Data access for the AHF table over the shared App.connection. Constructing an instance ensures
 * the table exists. Callers can then read all rows, look one up by Id or CATNO, insert a row, or
 * clear the table.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;
using CyleRa;
namespace CyleRa.DatabaseSqlLite
{
    public class AHFDB
    {
        public AHFDB()
        {
            App.connection.CreateTable<AHF>();
        }
        public IEnumerable<AHF> GetAHFList()
        {
            return (from t in App.connection.Table<AHF>()
                    select t).ToList();
        }

        public AHF GetAHF(int id)
        {
            return App.connection.Table<AHF>().FirstOrDefault(t => t.Id == id);
        }
        public AHF GetAHFByCatNo(string catlogNumber)
        {
            // Matches the exact string and returns the first matching row, or null when nothing
            // matches.
            return App.connection.Table<AHF>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }
        public void DeleteAHF()
        {
            App.connection.DeleteAll<AHF>();
        }
        public void AddAHF(AHF objAHF)
        {
            App.connection.Insert(objAHF);
        }
    }
}
