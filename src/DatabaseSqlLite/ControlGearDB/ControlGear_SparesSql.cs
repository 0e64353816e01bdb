/*
 * Reads and writes ControlGear_SparesModel rows via the shared App.connection. The constructor
 * ensures the table exists, and the other methods return all rows, a single row by Id or CATNO,
 * clear the table, or insert a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class ControlGear_SparesSql
    {

        public ControlGear_SparesSql()
        {
            App.connection.CreateTable<ControlGear_SparesModel>();
        }

        public IEnumerable<ControlGear_SparesModel> GetControlGear_SparesModelList()
        {
            // The whole table is materialised as a List. With an empty table the result is an
            // empty list, not null.
            return (App.connection.Table<ControlGear_SparesModel>().Select(t => t).ToList());
        }


        public ControlGear_SparesModel GetControlGear_SparesModelById(int id)
        {
            // FirstOrDefault returns null when the Id is not found.
            return App.connection.Table<ControlGear_SparesModel>().FirstOrDefault(t => t.Id == id);
        }



        public ControlGear_SparesModel GetControlGear_SparesModelByCatNo(String catlogNumber)
        {
            return App.connection.Table<ControlGear_SparesModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteControlGear_SparesModel()
        {
            App.connection.DeleteAll<ControlGear_SparesModel>();
        }
        /// <summary>
        /// Insert writes the object as one new row and does not update an existing one.
        /// </summary>
        public void AddControlGear_SparesModel(ControlGear_SparesModel objControlGear_SparesModel)
        {
            App.connection.Insert(objControlGear_SparesModel);
        }
    }
}
