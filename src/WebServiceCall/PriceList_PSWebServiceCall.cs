/*
 * Refreshes the local price list product selection table from the web service. It awaits
 * ConsumeRestAPIs<PriceListProduct_SelectionModel>.GetAsync with "PricelistProduct_SectionAPI"
 * and, when the list holds at least one row, calls DeleteAllProjectSelection and then adds each
 * row. It returns true after all rows are added, and false on a null or empty list or any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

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
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;

namespace CyleRa.WebServiceCall
{
    public class PriceList_PSWebServiceCall
    {
        #region formaintain and update PriceListProduct_Selection
        /// <summary>
        /// To Get the List PriceListProduct_Selection
        /// </summary>
        public async Task<bool> GetPriceList_PSList()
        {
            try
            {
                List<PriceListProduct_SelectionModel> PriceList_PSData = new List<PriceListProduct_SelectionModel>();
                // Created inside the try, so a failure while building the table helper is also
                // caught and gives false.
                PriceList_ProductSelectionDB ObjPriceList_ProductSelectionDBB = new PriceList_ProductSelectionDB();
                ConsumeRestAPIs<PriceListProduct_SelectionModel> objPriceList_PSData = new ConsumeRestAPIs<PriceListProduct_SelectionModel>();
                PriceList_PSData = await ConsumeRestAPIs<PriceListProduct_SelectionModel>.GetAsync("PricelistProduct_SectionAPI");

                if (PriceList_PSData != null && PriceList_PSData.Count > 0)
                {
                    ObjPriceList_ProductSelectionDBB.DeleteAllProjectSelection();

                    // Unlike the product tables in the other classes, rows are stored exactly as
                    // received, with no MRP substitution.
                    foreach (PriceListProduct_SelectionModel items in PriceList_PSData)
                    {                        
                        ObjPriceList_ProductSelectionDBB.AddToPriceList_ProductSelection(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }
        #endregion
    }
}
