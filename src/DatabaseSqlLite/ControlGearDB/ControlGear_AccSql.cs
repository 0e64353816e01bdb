/*
 * Handles storage of ControlGear_AccModel rows through the shared App.connection. The constructor
 * ensures the table exists, and the methods then fetch all rows, fetch one by Id or CATNO, delete
 * everything or insert one object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class ControlGear_AccSql
    {

        public ControlGear_AccSql()
        {
            App.connection.CreateTable<ControlGear_AccModel>();
        }

        public IEnumerable<ControlGear_AccModel> GetControlGear_AccList()
        {
            return (App.connection.Table<ControlGear_AccModel>().Select(t => t).ToList());
        }


        public ControlGear_AccModel GetControlGear_AccModelById(int id)
        {
            // Gives null rather than throwing when no row has this Id, so callers must check the
            // result.
            return App.connection.Table<ControlGear_AccModel>().FirstOrDefault(t => t.Id == id);
        }



        public ControlGear_AccModel GetControlGear_AccByCatNo(String catlogNumber)
        {
            return App.connection.Table<ControlGear_AccModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        /// <summary>
        /// Removes every row but keeps the table, so a full reload can follow with
        /// AddControlGear_Acc calls.
        /// </summary>
        public void DeleteControlGear_Acc()
        {
            App.connection.DeleteAll<ControlGear_AccModel>();
        }
        public void AddControlGear_Acc(ControlGear_AccModel objControlGear_Acc)
        {
            App.connection.Insert(objControlGear_Acc);
        }
    }
}
