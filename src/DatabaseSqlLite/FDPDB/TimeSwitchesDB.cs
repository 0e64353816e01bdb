/*
 * Reads and writes TimeSwitches rows over App's shared SQLite connection. Construction ensures the
 * table; afterwards each call runs a single direct query or command against it.
 */
using CyleRa.Model.FDP;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace CyleRa.DatabaseSqlLite.FDPDB
{
    public class TimeSwitchesDB
    {
        public TimeSwitchesDB()
        {
            App.connection.CreateTable<TimeSwitches>();
        }
        public IEnumerable<TimeSwitches> GetTimeSwitchesList()
        {
            // Copies all rows into a list immediately, so later changes to the table don't reach
            // the caller.
            return (from t in App.connection.Table<TimeSwitches>() select t).ToList();
        }
        public TimeSwitches GetTimeSwitches(int id)
        {
            return App.connection.Table<TimeSwitches>().FirstOrDefault(t => t.Id == id);
        }
        public TimeSwitches GetTimeSwitchesByCatNo(string catlogNumber)
        {
            // Returns null for an unknown catalogue number, else the first match.
            return App.connection.Table<TimeSwitches>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteTimeSwitches()
        {
            // Deletes all rows without dropping the table.
            App.connection.DeleteAll<TimeSwitches>();
        }

        public void AddTimeSwitches(TimeSwitches objTimeSwitchesrDB)
        {
            App.connection.Insert(objTimeSwitchesrDB);
        }
    }
}
