/*
 * Wraps the shared App.connection SQLite connection for the CATNo_URLMapping table. The
 * constructor makes sure the table exists, and the methods then read all rows, look one up by Id
 * or catalogue number, clear the table or insert rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.Model.CATNo_URL;
using SQLite;

namespace CyleRa.DatabaseSqlLite.CATNO_MappingDB
{
   public class CATNO_URLSqlDb
    {

        /// <summary>
        /// This must run before any query, and App.connection must already be open. CreateTable
        /// adds the table only if it is absent.
        /// </summary>
        public CATNO_URLSqlDb()
        {
            App.connection.CreateTable<CATNo_URLMapping>();
        }

        public IEnumerable<CATNo_URLMapping> GetCATNo_URLMappingList()
        {
            return (App.connection.Table<CATNo_URLMapping>().Select(t => t).ToList());
        }


        public CATNo_URLMapping GetCATNo_URLMapping(int id)
        {
            return App.connection.Table<CATNo_URLMapping>().FirstOrDefault(t => t.Id == id);
        }

        public CATNo_URLMapping GetACATNo_URLMappingByCATNO(String CATNumber)
        {
            // Returns null when no row has this CATNO. If several rows share it, the first match
            // is returned, and no ordering is given.
            return App.connection.Table<CATNo_URLMapping>().FirstOrDefault(t => t.CATNO == CATNumber);
        }

        public void DeleteCATNo_URLMappingModel()
        {
            App.connection.DeleteAll<CATNo_URLMapping>();
        }
        public void AddCATNo_URLMappingModel(CATNo_URLMapping objCATNo_URLMapping)
        {
            App.connection.Insert(objCATNo_URLMapping);
        }
    }
}
