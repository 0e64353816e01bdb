/*
 * Refreshes the local wire accessories table. It fetches WireAccessoriesData rows under
 * "WireAcc_WADataApi" and, for a non-empty list, calls DeleteWireAccessoriesData once and then
 * adds each row, first replacing MRP with the on-request text where IsMRPShown is false.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

using Plugin.Settings;
using Xamarin.Forms;

using Acr.UserDialogs;
using Newtonsoft.Json;
using Acr.UserDialogs;

using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.Model;
using CyleRa.Model.PowerGear;
using Xamarin.Essentials;
using CyleRa.DatabaseSqlLite.WireAccessoriesDB;
using CyleRa.Model.WireAccessories;

namespace CyleRa.WebServiceCall
{
    public class WireAccWebServiceCall
    {
        #region formaintain and update WireAccessoriesSqlDB
        /// <summary>
        /// To Get the List WireAccessories
        /// </summary>
        public async Task<bool> GetAllWireAccList()
        {
            try
            {
                List<WireAccessoriesData> WireAccessoriesDataData = new List<WireAccessoriesData>();
                // Created inside the try, so a failure here also ends in false.
                WireAccessoriesSqlDB objWireAccessoriesSqlDB = new WireAccessoriesSqlDB();

                WireAccessoriesDataData = await ConsumeRestAPIs<WireAccessoriesData>.GetAsync("WireAcc_WADataApi");

                if (WireAccessoriesDataData != null && WireAccessoriesDataData.Count > 0)
                {
                    objWireAccessoriesSqlDB.DeleteWireAccessoriesData();

                    foreach (WireAccessoriesData items in WireAccessoriesDataData)
                    {
                        // For example, a row with IsMRPShown false and MRP "300" is stored with
                        // the on-request text, while with the flag true it keeps "300".
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objWireAccessoriesSqlDB.AddWireAccessoriesData(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {

            }
            // Reached for a null or empty list, or after any exception.
            return false;
        }
        #endregion
    }
}
