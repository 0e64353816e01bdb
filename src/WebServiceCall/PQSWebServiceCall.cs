/*
 * Refreshes six local SQLite product tables (reactor, AHF, APFC relay, TSM, capacitor and
 * capacitor duty contactor) from the web service, one public method per table. Each method awaits
 * ConsumeRestAPIs<T>.GetAsync with its own name. Only when the returned list holds at least one
 * row does it call the table's delete method and then add every item, first replacing MRP with a
 * fixed text for items whose IsMRPShown is false. The methods share no state and can be called in
 * any order. Each returns true only after all its rows were added, and false on a null or empty
 * list or any exception.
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
using CyleRa.Model;
using CyleRa.Model.PowerGear;
using Xamarin.Essentials;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// Holds no fields; every method creates its own table helper and list, so an instance carries
    /// nothing from one call to the next.
    /// </summary>
    public class PQSWebServiceCall
    {
        #region formaintain and update ReactorModel
        /// <summary>
        /// To Get the List ReactorModel Data
        /// </summary>
        public async Task<bool> GetAllReactorDataList()
        {
            // Reactor is taken from the GarsaNia.Model namespace and not from the
            // CyleRa models.
            List<GarsaNia.Model.Reactor> ReactorData = new List<GarsaNia.Model.Reactor>();
            // The table helper is created before the try, so an exception from its constructor is
            // not turned into false and instead faults the returned task.
            DatabaseSqlLite.ReactorDB objReactorDB = new DatabaseSqlLite.ReactorDB();
            try
            {
                ConsumeRestAPIs<GarsaNia.Model.Reactor> objReactorConsumeRestAPIs = new ConsumeRestAPIs<GarsaNia.Model.Reactor>();
                // The awaited result replaces the empty list created above; if GetAsync returns
                // null, the check below sends the method straight to return false.
                ReactorData = await ConsumeRestAPIs<GarsaNia.Model.Reactor>.GetAsync("ReactorAPI");

                // Null or zero rows skip the delete entirely, so an empty download keeps the
                // previously stored reactors in place.
                if (ReactorData != null && ReactorData.Count > 0)
                {
                    objReactorDB.DeleteReactor();
                    foreach (GarsaNia.Model.Reactor items in ReactorData)
                    {
                        // Items are changed in place before the insert: a reactor with IsMRPShown
                        // false and MRP "2500" is stored with the on-request text, while one with
                        // IsMRPShown true keeps "2500".
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objReactorDB.AddReactor(items);
                    }
                    // Reached only after every item has been added without an exception.
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // Reached for a null or empty list, and after any exception swallowed by the catch
            // above.
            return false;
        }
        #endregion

        #region formaintain and update AH F
        /// <summary>
        /// To Get the List AHF Data
        /// </summary>
        public async Task<bool> GetALLAHFList()
        {
            DatabaseSqlLite.AHFDB objAHFDB = new DatabaseSqlLite.AHFDB();
            List<AHF> AHFData = new List<AHF>();

            try
            {
                ConsumeRestAPIs<AHF> objAHFConsumeRestAPIs = new ConsumeRestAPIs<AHF>();
                // Same refresh sequence as the reactor method, using the AHF table helper and the
                // name "AHFAPI".
                AHFData = await ConsumeRestAPIs<AHF>.GetAsync("AHFAPI");

                if (AHFData != null && AHFData.Count > 0)
                {
                    // Deletion waits until the download has produced rows, so an empty AHF
                    // response leaves the stored AHF rows untouched.
                    objAHFDB.DeleteAHF();

                    foreach (AHF items in AHFData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objAHFDB.AddAHF(items);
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

        #region formaintain and update APFCRelay
        /// <summary>
        /// To Get the List APFCRelay Data
        /// </summary>
        public async Task<bool> GetALLAPFCRelayList()
        {
            DatabaseSqlLite.APFCRelayDB objAPFCRelayDB = new DatabaseSqlLite.APFCRelayDB();
            List<APFC_Relay> APFC_RelayData = new List<APFC_Relay>();

            try
            {
                ConsumeRestAPIs<APFC_Relay> objAPFC_RelayConsumeRestAPIs = new ConsumeRestAPIs<APFC_Relay>();
                // APFC relay rows are fetched under "APFCRelayAPI"; a request that throws lands in
                // the catch and yields false.
                APFC_RelayData = await ConsumeRestAPIs<APFC_Relay>.GetAsync("APFCRelayAPI");

                if (APFC_RelayData != null && APFC_RelayData.Count > 0)
                {
                    objAPFCRelayDB.DeleteAPFC_Relay();
                    // Each downloaded relay gets the MRP substitution and is added one at a time,
                    // so 40 downloaded rows mean 40 AddAPFC_Relay calls after a single delete.
                    foreach (APFC_Relay items in APFC_RelayData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objAPFCRelayDB.AddAPFC_Relay(items);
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

        #region formaintain and update TSM
        /// <summary>
        /// To Get the List TSM Data
        /// </summary>
        public async Task<bool> GetALLTSMList()
        {
            List<TSM> TSMData = new List<TSM>();
            DatabaseSqlLite.TSMDB objTSMDB = new DatabaseSqlLite.TSMDB();
            try
            {
                ConsumeRestAPIs<TSM> objTSMConsumeRestAPIs = new ConsumeRestAPIs<TSM>();
                // TSM rows are fetched under "TSMAPI" and handled like the other tables.
                TSMData = await ConsumeRestAPIs<TSM>.GetAsync("TSMAPI");

                if (TSMData != null && TSMData.Count > 0)
                {
                    // A failure after this point leaves the TSM table partly filled, and the empty
                    // catch reports it only as false.
                    objTSMDB.DeleteTSM();
                    foreach (TSM items in TSMData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objTSMDB.AddTSM(items);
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

        #region formaintain and update Capacitor
        /// <summary>
        /// To Get the List Capacitor Data
        /// </summary>
        public async Task<bool> GetALLCapacitorList()
        {
            List<Capacitors> CapacitorsData = new List<Capacitors>();
            DatabaseSqlLite.CapacitorDB objCapacitorDB = new DatabaseSqlLite.CapacitorDB();
            try
            {
                ConsumeRestAPIs<Capacitors> objCapacitorsConsumeRestAPIs = new ConsumeRestAPIs<Capacitors>();
                // Capacitor rows come from "CapacitorsAPI".
                CapacitorsData = await ConsumeRestAPIs<Capacitors>.GetAsync("CapacitorsAPI");

                if (CapacitorsData != null && CapacitorsData.Count > 0)
                {
                    // DeleteFromCapacitorByCATNo is called once, with no argument, before any
                    // insert.
                    objCapacitorDB.DeleteFromCapacitorByCATNo();
                    foreach (Capacitors items in CapacitorsData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objCapacitorDB.AddToCapacitors(items);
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

        #region formaintain and update CapacitorDutyContactor
        /// <summary>
        /// To Get the List CapacitorDutyContactor Data
        /// </summary>
        public async Task<bool> GetALLCapacitorDutyContactorList()
        {
            List<CapacitorDutyContactor> CapacitorDutyContactorData = new List<CapacitorDutyContactor>();
            DatabaseSqlLite.CapacitorDutyContactorDB objCapacitorDutyContactorDB = new DatabaseSqlLite.CapacitorDutyContactorDB();
            try
            {
                ConsumeRestAPIs<CapacitorDutyContactor> objCapacitorDutyContactorConsumeRestAPIs = new ConsumeRestAPIs<CapacitorDutyContactor>();
                // Contactor rows are fetched under "CapacitorDutyAPIContactor" and follow the same
                // delete-then-add path, with AddToCapacitorDutyContactorDB called for each item.
                CapacitorDutyContactorData = await ConsumeRestAPIs<CapacitorDutyContactor>.GetAsync("CapacitorDutyAPIContactor");

                if (CapacitorDutyContactorData != null && CapacitorDutyContactorData.Count > 0)
                {
                    objCapacitorDutyContactorDB.DeleteFromCapacitorDutyContactorByCATNo();
                    foreach (CapacitorDutyContactor items in CapacitorDutyContactorData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objCapacitorDutyContactorDB.AddToCapacitorDutyContactorDB(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // A false result does not tell the caller which step failed: a null list, an empty
            // list and an exception all look alike.
            return false;
        }
        #endregion
    }
}
