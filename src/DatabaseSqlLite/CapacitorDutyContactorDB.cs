/*
 * Data access for CapacitorDutyContactor rows over the shared App.connection. The constructor
 * ensures the table exists before the list, CATNO lookup, insert, update and clear methods use it.
 */
using CyleRa.Model;
using SQLite;
using System.Collections.Generic;
using System.Linq;
namespace CyleRa.DatabaseSqlLite
{
    public class CapacitorDutyContactorDB
    {
        public CapacitorDutyContactorDB()
        {
                App.connection.CreateTable<CapacitorDutyContactor>();
        }
        public IEnumerable<CapacitorDutyContactor> GetCapacitorDutyContactorlist()
        {
                return (from t in App.connection.Table<CapacitorDutyContactor>()
                        select t).ToList();
        }
        public CapacitorDutyContactor GetCapacitorDutyContactorbyCatNo(string CATNo)
        {
            // Returns the first exact CATNO match, or null when there is none.
            return App.connection.Table<CapacitorDutyContactor>().FirstOrDefault(t => t.CATNO == CATNo);
        }

        /// <summary>
        /// Despite its name, it takes no catalog number and removes all rows.
        /// </summary>
        public void DeleteFromCapacitorDutyContactorByCATNo()
        {
                App.connection.DeleteAll<CapacitorDutyContactor>();
        }
        public void UpdateFromCapacitorDutyContactor(CapacitorDutyContactor objUpDateCapacitorDutyContactor)
        {
                // The row to overwrite is found by the object's primary key.
                App.connection.Update(objUpDateCapacitorDutyContactor);
        }
        public void AddToCapacitorDutyContactorDB(CapacitorDutyContactor objCapacitorDutyContactor)
        {
                App.connection.Insert(objCapacitorDutyContactor);
        }
    }
}
