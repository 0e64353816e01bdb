/*
 * Keeps the local "EMS_DPM", "WireAcc_WAData" and "ProtectionRelays" tables in step with the
 * server by comparing per-table sync records. Each Get method finds its record by name in both
 * lstSyncDataFromDBModel and lstSyncDataFromServer. It skips the download when the server is not
 * newer and the local row count matches; otherwise it downloads through the matching web-service
 * class and may advance the local sync record. GetSyncUpdatedListAsync fills
 * lstSyncDataFromServer, so it must finish before the Get methods run, and a null or empty list in
 * either field makes them do nothing.
 */
using Acr.UserDialogs;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.EMSDB;
using CyleRa.DatabaseSqlLite.RelaysDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.DatabaseSqlLite.WireAccessoriesDB;
using CyleRa.Model;
using CyleRa.Model.EMSModel;
using CyleRa.Model.RelaysModel;
using CyleRa.Model.SyncDataModel;
using CyleRa.Model.WireAccessories;
using CyleRa.WebServiceCall;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using static CyleRa.WebServiceCall.EMSWebServiceCall;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Syncs the "EMS_DPM" table. If either list lacks a record with that name, nothing happens
        /// and no label is shown.
        /// </summary>
        public void GetEMS()
        {
            EMSWebServiceCall objEMSWebServiceCall = new EMSWebServiceCall();
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "EMS_DPM");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "EMS_DPM");
                if (objSyncDataFromDBModel != null && objSyncDataFromServer != null)
                {
                    // Skips only when all three hold: the server date is not after the local date,
                    // the local table is non-empty, and the server ItemCount equals the local row
                    // count. With equal dates, 120 local rows and ItemCount 120, it skips; with
                    // 118 local rows, it downloads. The local list is fetched once for each count
                    // check.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDBModel.UpdatedDate) && ((objDPMPricingAppDB.GetDPMPricingAppList().Count() != 0) 
                        && (objSyncDataFromServer.ItemCount == objDPMPricingAppDB.GetDPMPricingAppList().Count())))
                    {
                    }
                    else
                    {
                        // The local sync record takes the server date only after the download
                        // succeeds, so an offline check below leaves the old date. The record is
                        // only touched when the server date is strictly newer; a count mismatch
                        // alone leaves it unchanged.
                        
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {                            
                            // The download runs first and is waited on with .Result. Because &&
                            // short-circuits, the date is checked only after a download that
                            // returned true, so a download caused only by a count mismatch still
                            // runs even though the record then stays unchanged.
                            if (objEMSWebServiceCall.GetALLDPMList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDBModel.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);                           
                            }                        
                        }
                        else
                        {
                            // Being offline is reported only by revealing this label; nothing is
                            // retried here.
                            xNoInterConnectionlbl.IsVisible = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as GetEMS for the "WireAcc_WAData" record, counting local rows through
        /// objWireAccessoriesSqlDB.
        /// </summary>
        public void GetWireAccessories()
        {
            WireAccWebServiceCall objWireAccWebServiceCall = new WireAccWebServiceCall();
            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDBModel =
              lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "WireAcc_WAData");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "WireAcc_WAData");
                if (objSyncDataFromServer != null && objSyncDataFromDBModel != null)
                {
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDBModel.UpdatedDate) && ((objWireAccessoriesSqlDB.GetWireAccessoriesDataList().Count() != 0) && (objSyncDataFromServer.ItemCount == objWireAccessoriesSqlDB.GetWireAccessoriesDataList().Count())))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {                            
                            // The sync record is written only after a download that returned true
                            // and only when the server date is strictly newer.
                            if (objWireAccWebServiceCall.GetAllWireAccList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDBModel.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }                     
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same flow for "ProtectionRelays", counted through objRelays_PRSqlDB. Here the
        /// web-service object is created only when both sync lists hold data.
        /// </summary>
        public void GetRelay()
        {
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
              RelaysWebServiceCall objWebServiceCall = new RelaysWebServiceCall();
                

                SyncDataFromDBModel objSyncDataFromDBModel =
              lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ProtectionRelays");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName ==  "ProtectionRelays");
                if (objSyncDataFromServer != null && objSyncDataFromDBModel != null)
                {
                    // An empty local table always leads to a download attempt, even when the dates
                    // are equal.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDBModel.UpdatedDate) && ((objRelays_PRSqlDB.GetRelays_PRList().Count() != 0) && (objSyncDataFromServer.ItemCount == objRelays_PRSqlDB.GetRelays_PRList().Count())))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {                            
                            if (objWebServiceCall.GetAllRelays_PRList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDBModel.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }                     
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Because this is async void, callers cannot await it, so lstSyncDataFromServer may still
        /// hold its previous value, or be null, when the Get methods run; GetAllData awaits
        /// GetSyncUpdatedListAsync instead.
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            await GetSyncUpdatedListAsync();
        }

        /// <summary>
        /// Fills lstSyncDataFromServer for the Get methods. When offline, it copies the local sync
        /// records, so each table's record is compared with itself. The dates are then equal, and
        /// only an empty table or a count mismatch reaches the download branch, which shows the
        /// offline label if the device is still offline.
        /// </summary>
        private async System.Threading.Tasks.Task GetSyncUpdatedListAsync()
        {
            try
            {              
                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                if (IsInternetConnected)
                {
                    // Any exception here is caught below and leaves lstSyncDataFromServer with its
                    // previous value.
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
                else
                {
                    lstSyncDataFromServer = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                }
            }
            catch (Exception ex)
            {
                // The error is logged through ApplicationError with the page's type name and then
                // swallowed, so callers see no failure.
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
