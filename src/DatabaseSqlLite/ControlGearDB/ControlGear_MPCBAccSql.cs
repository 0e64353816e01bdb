/*
 * Keeps ControlGear_MPCBAccModel records in SQLite through the shared App.connection. Construction
 * creates the table when missing. After that, callers can read the full list, look a record up by
 * Id or CATNO, empty the table, or append new records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class ControlGear_MPCBAccSql
    {

        public ControlGear_MPCBAccSql()
        {
            // Any table access in this class assumes this constructor has already run against an
            // open App.connection.
            App.connection.CreateTable<ControlGear_MPCBAccModel>();
        }

        public IEnumerable<ControlGear_MPCBAccModel> GetControlGear_MPCBAccModelList()
        {
            return (App.connection.Table<ControlGear_MPCBAccModel>().Select(t => t).ToList());
        }


        public ControlGear_MPCBAccModel GetControlGear_MPCBAccModelById(int id)
        {
            return App.connection.Table<ControlGear_MPCBAccModel>().FirstOrDefault(t => t.Id == id);
        }



        public ControlGear_MPCBAccModel GetControlGear_MPCBAccModelByCatNo(String catlogNumber)
        {
            return App.connection.Table<ControlGear_MPCBAccModel>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteControlGear_MPCBAccModel()
        {
            App.connection.DeleteAll<ControlGear_MPCBAccModel>();
        }
        public void AddControlGear_MPCBAccModel(ControlGear_MPCBAccModel objControlGear_MPCBAccModel)
        {
            // Each call adds a new row, and nothing here first looks for a row with the same
            // CATNO. A repeated catalogue number leaves the CATNO lookup picking one match.
            App.connection.Insert(objControlGear_MPCBAccModel);
        }
    }
}
