/*
 * Refreshes the locally stored meter pricing table from the DPMApi endpoint in a single method.
 * The fetched list replaces the table only when it is non-null and non-empty: the table is cleared
 * first, then each row is inserted, with MRP swapped for a fixed notice text wherever IsMRPShown
 * is false.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.EMSDB;
using CyleRa.Model.EMSModel;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace CyleRa.WebServiceCall
{
    public class EMSWebServiceCall
    {
        /// <summary>
        /// Errors are swallowed; an empty or null response leaves the meter price table unchanged.
        /// Returns true only once the server's rows were stored.
        /// </summary>
        public async Task<bool> GetALLDPMList()
        {
            List<DPMPricingApp> objDPMPricingApps = new List<DPMPricingApp>();
            DPMPricingAppDB objDPMPricingAppDB = new DPMPricingAppDB();
            try
            {
                ConsumeRestAPIs<DPMPricingApp> consumeRest = new ConsumeRestAPIs<DPMPricingApp>();
                objDPMPricingApps = await ConsumeRestAPIs<DPMPricingApp>.GetAsync("DPMApi");
                if (objDPMPricingApps != null && objDPMPricingApps.Count > 0)
                {
                    // Clearing before the loop keeps the table an exact copy of the latest
                    // response instead of old rows plus new ones.
                    objDPMPricingAppDB.DeleteDPMPricingApp();
                    foreach (var item in objDPMPricingApps)
                    {
                        // For example, a row sent with IsMRPShown false is stored showing the
                        // notice text in place of its price.
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objDPMPricingAppDB.AddDPMPricingApp(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {

            }

            // This is reached on a null or empty response and after any caught exception alike.
            return false;
        }
    }
}
