/*
 * Refreshes the local protection relays table. It fetches Relays_PRModel rows under
 * "ProtectionRelaysAPI" and, for a non-empty list, calls DeleteRelays_PR once and adds each row,
 * first setting MRP to the on-request text where IsMRPShown is false. It returns true only when
 * every row was added.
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
using CyleRa.Model.RelaysModel;
using CyleRa.DatabaseSqlLite.RelaysDB;

namespace CyleRa.WebServiceCall
{
    public class RelaysWebServiceCall
    {
        #region formaintain and update Relays_PR
        /// <summary>
        /// To Get the List Relays
        /// </summary>
        public async Task<bool> GetAllRelays_PRList()
        {
            try
            {
                List<Relays_PRModel> Relays_PRData = new List<Relays_PRModel>();
                // Built inside the try, so a constructor failure returns false instead of faulting
                // the task.
                Relays_PRSqlDB objRelays_PRSqlDB = new Relays_PRSqlDB();

                Relays_PRData = await ConsumeRestAPIs<Relays_PRModel>.GetAsync("ProtectionRelaysAPI");

                if (Relays_PRData != null && Relays_PRData.Count > 0)
                {
                    // Reached only with at least one row, so an empty response keeps the stored
                    // relays.
                    objRelays_PRSqlDB.DeleteRelays_PR();

                    foreach (Relays_PRModel items in Relays_PRData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objRelays_PRSqlDB.AddRelays_PR(items);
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
