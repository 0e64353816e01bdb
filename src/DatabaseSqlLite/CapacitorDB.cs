/*
 * Data access for the Capacitors table through the shared App.connection, with list, CATNO lookup,
 * insert, update and clear operations.
 */
using CyleRa.Model;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using System;
namespace CyleRa.DatabaseSqlLite
{
    public class CapacitorDB
    {
        public CapacitorDB()
        {
            // Any exception from creating the table is caught and dropped, so the constructor
            // itself does not throw.
            try
            {
                App.connection.CreateTable<Capacitors>();
            }
            catch (Exception)
            {
            }
        }
        public IEnumerable<Capacitors> GetCapacitorlist()
        {
                return (from t in App.connection.Table<Capacitors>()
                        select t).ToList();
        }
        public Capacitors GetCapacitorbyCatNo(string CATNo)
        {
            return App.connection.Table<Capacitors>().FirstOrDefault(t => t.CATNO == CATNo);
        }

        /// <summary>
        /// Takes no catalog number and deletes every Capacitors row.
        /// </summary>
        public void DeleteFromCapacitorByCATNo()
        {
                App.connection.DeleteAll<Capacitors>();
        }
        public void UpdateFromCapacitor(Capacitors objUpDateCapacitors)
        {
                // The row to overwrite is chosen by the object's primary key.
                App.connection.Update(objUpDateCapacitors);
        }
        public void AddToCapacitors(Capacitors objCapacitors)
        {
                App.connection.Insert(objCapacitors);
        }
    }
}
