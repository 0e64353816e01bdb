/*
 * Provides SQLite access to OLR_Relay rows over App.connection. The constructor creates the table
 * when needed, and the remaining methods read all rows, find one by Id or catalogue number, wipe
 * the table or add a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class OLR_RelayDB
    {

        public OLR_RelayDB()
        {
            App.connection.CreateTable<OLR_Relay>();
        }

        public IEnumerable<OLR_Relay> GetOLR_RelayList()
        {
            return (App.connection.Table<OLR_Relay>().Select(t => t).ToList());
        }


        public OLR_Relay GetOLR_Relay(int id)
        {
            // Returns null when the Id is absent, so callers should test the result before using
            // it.
            return App.connection.Table<OLR_Relay>().FirstOrDefault(t => t.Id == id);
        }



        public OLR_Relay GetOLR_RelayByCatNo(String catlogNumber)
        {
            return App.connection.Table<OLR_Relay>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteOLR_Relay()
        {
            App.connection.DeleteAll<OLR_Relay>();
        }
        public void AddOLR_Relay(OLR_Relay objOLR_Relay)
        {
            App.connection.Insert(objOLR_Relay);
        }
    }
}
