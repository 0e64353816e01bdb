/*
 * Stores MPCB rows in SQLite via App.connection. The table is created on construction if absent,
 * and then it can be listed, searched by Id or CATNO, emptied or added to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.ControlGear;
using SQLite;

namespace CyleRa.DatabaseSqlLite.ControlGearDB
{
    public class MPCBDB
    {

        public MPCBDB()
        {
            App.connection.CreateTable<MPCB>();
        }

        public IEnumerable<MPCB> GetMPCBList()
        {
            return (App.connection.Table<MPCB>().Select(t => t).ToList());
        }


        public MPCB GetMPCB(int id)
        {
            return App.connection.Table<MPCB>().FirstOrDefault(t => t.Id == id);
        }



        public MPCB GetMPCBByCatNo(String catlogNumber)
        {
            // A CATNO with no match yields null. With duplicate catalogue numbers, only the first
            // row found is returned.
            return App.connection.Table<MPCB>().FirstOrDefault(t => t.CATNO == catlogNumber);
        }

        public void DeleteMPCB()
        {
            App.connection.DeleteAll<MPCB>();
        }
        public void AddMPCB(MPCB objMPCBDB)
        {
            App.connection.Insert(objMPCBDB);
        }
    }
}
