/*
 * Replaces the stored CATNo_URLMapping rows with the list from the CATNo_URLMappingAPI controller.
 * Rows are stored as received, and a null or empty reply keeps the existing rows.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.CATNO_MappingDB;
using CyleRa.Model.CATNo_URL;
using System;
using System.Collections.Generic;

namespace CyleRa.WebServiceCall
{
    public class CATNo_URLWebserviceCall
    {
        /// <summary>
        /// Declared async void, so callers get no task. They cannot await the refresh or learn
        /// whether rows were stored, and control returns to them at the first await.
        /// </summary>
        public async void GetALLCATNO_URLList()
        {
            List<CATNo_URLMapping> lstCATNo_URLMapping = new List<CATNo_URLMapping>();
            CATNO_URLSqlDb objCATNO_URLSqlDb = new CATNO_URLSqlDb();
            try
            {
                ConsumeRestAPIs<CATNo_URLMapping> RestAPI = new ConsumeRestAPIs<CATNo_URLMapping>();
                string ApiControllerName = string.Empty;
                ApiControllerName = "CATNo_URLMappingAPI";
                lstCATNo_URLMapping = await ConsumeRestAPIs<CATNo_URLMapping>.GetAsync(ApiControllerName);

                if (lstCATNo_URLMapping != null && lstCATNo_URLMapping.Count > 0)
                {
                    objCATNO_URLSqlDb.DeleteCATNo_URLMappingModel();
                    foreach (CATNo_URLMapping item in lstCATNo_URLMapping)
                    {
                        objCATNO_URLSqlDb.AddCATNo_URLMappingModel(item);

                    }
                }
            }
            catch (Exception exp)
            {

            }
        }
    }
}
