/*
 * Wraps the PowerContactors table on the shared App.connection. Construction ensures the table
 * exists, and the methods then return all rows or one by Id or CATNO, delete every row, or insert
 * a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class PowerContactorsDB
    {

        public PowerContactorsDB()
        {
            // Must run before the query methods, because each of them assumes the table exists.
            App.connection.CreateTable<PowerContactors>();
        }

        public IEnumerable<PowerContactors> GetPowerContactorsList()
        {
            return (App.connection.Table<PowerContactors>().Select(t => t).ToList());
        }


        public PowerContactors GetPowerContactors(int id)
        {
            return App.connection.Table<PowerContactors>().FirstOrDefault(t => t.Id == id);
        }



        public PowerContactors GetPowerContactorsByCatNo(String catlogNumber)
        {
            // No match gives null. If rows share a CATNO, the first found is returned, in no set
            // order.
            return App.connection.Table<PowerContactors>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeletePowerContactors()
        {
            App.connection.DeleteAll<PowerContactors>();
        }
        public void AddPowerContactors(PowerContactors objPowerContactors)
        {
            App.connection.Insert(objPowerContactors);
        }
    }
}
