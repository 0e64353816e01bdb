/*
 * Manages the MS_IS table on the shared App.connection. Creating an instance ensures the table,
 * and the methods list, look up by Id or CATNO, delete all, or insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class MS_ISDB
    {

        public MS_ISDB()
        {
            App.connection.CreateTable<MS_IS>();
        }

        public IEnumerable<MS_IS> GetMS_ISList()
        {
            return (App.connection.Table<MS_IS>().Select(t => t).ToList());
        }


        public MS_IS GetMS_IS(int id)
        {
            return App.connection.Table<MS_IS>().FirstOrDefault(t => t.Id == id);
        }



        public MS_IS GetMS_ISByCatNo(String catlogNumber)
        {
            return App.connection.Table<MS_IS>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteMS_IS()
        {
            // Clears all MS_IS rows while leaving the table, so later reads return an empty list
            // until rows are added again.
            App.connection.DeleteAll<MS_IS>();
        }
        public void AddMS_IS(MS_IS objMS_IS)
        {
            App.connection.Insert(objMS_IS);
        }
    }
}
