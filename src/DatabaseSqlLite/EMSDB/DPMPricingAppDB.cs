/*
 * Handles DPMPricingApp rows on the shared App.connection. The table is created if missing when an
 * instance is constructed, and the methods then read all rows, fetch by Id or CATNO, clear the
 * table, or insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.EMSModel;
using SQLite;
namespace CyleRa.DatabaseSqlLite.EMSDB
{
    public class DPMPricingAppDB
    {

        public DPMPricingAppDB()
        {
            App.connection.CreateTable<DPMPricingApp>();
        }

        public IEnumerable<DPMPricingApp> GetDPMPricingAppList()
        {
            return (App.connection.Table<DPMPricingApp>().Select(t => t).ToList());
        }


        public DPMPricingApp GetDPMPricingApp(int id)
        {
            return App.connection.Table<DPMPricingApp>().FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Returns null when no row has this CATNO, and the first match when several do.
        /// </summary>
        public DPMPricingApp GetDPMPricingAppByCatNo(String catlogNumber)
        {
            return App.connection.Table<DPMPricingApp>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteDPMPricingApp()
        {
            App.connection.DeleteAll<DPMPricingApp>();
        }
        public void AddDPMPricingApp(DPMPricingApp objDPMPricingApp)
        {
            // Adds the object as a new row, so updating an existing record would need a separate
            // delete or update step.
            App.connection.Insert(objDPMPricingApp);
        }
    }
}
