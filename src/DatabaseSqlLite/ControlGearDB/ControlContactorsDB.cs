/*
 * Gives data access to the ControlContactors table over the shared App.connection. Constructing an
 * instance makes sure the table exists, and the methods then list, find, wipe or add rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class ControlContactorsDB
    {

        public ControlContactorsDB()
        {
            // CreateTable leaves an existing table and its rows in place, so each new instance
            // only re-checks the schema.
            App.connection.CreateTable<ControlContactors>();
        }

        public IEnumerable<ControlContactors> GetControlContactorsList()
        {
            // Select(t => t) changes nothing, and ToList loads every row into memory in one go.
            return (App.connection.Table<ControlContactors>().Select(t => t).ToList());
        }


        public ControlContactors GetControlContactors(int id)
        {
            return App.connection.Table<ControlContactors>().FirstOrDefault(t => t.Id == id);
        }



        public ControlContactors GetControlContactorsByCatNo(String catlogNumber)
        {
            return App.connection.Table<ControlContactors>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteControlContactors()
        {
            App.connection.DeleteAll<ControlContactors>();
        }
        public void AddControlContactors(ControlContactors objControlContactors)
        {
            App.connection.Insert(objControlContactors);
        }
    }
}
