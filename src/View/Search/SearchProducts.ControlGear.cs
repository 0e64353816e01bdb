/*
 * Brings eight control-gear tables on the device up to date. For each table it compares the local
 * sync record in lstSyncDataFromDBModel with the server's record in lstSyncDataFromServer. The
 * tables go in a fixed order, each through the same block: look up both records by SyncTableName,
 * skip the table when it is current, otherwise download it. After a successful download with a
 * newer server date, the server record is written locally, so the next run sees equal dates. Both
 * lists must be filled before this method is called, and an offline check stops the whole pass
 * early.
 */
using System;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Model.ControlGear;
using CyleRa.Model.SyncDataModel;
using CyleRa.WebServiceCall;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
	{
        #region  GetControlGear
        /// <summary>
        /// Runs synchronously and returns nothing. Its only effects are the downloads, the
        /// rewritten sync records and the no-connection label. Tables handled before an early
        /// return keep whatever they already downloaded.
        /// </summary>
        public void GetControlGear()
        {
            // One service object serves all eight downloads below.
            ControlGearWebServiceCall objControlGearWebServiceCall = new ControlGearWebServiceCall();

            // Each record is the first entry whose SyncTableName matches. The null-conditional
            // yields null when its list is null, and FirstOrDefault yields null when nothing
            // matches.
            SyncDataFromDBModel dBDataPowerContactors = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_PowerContactors").FirstOrDefault()
                                   , serverDataPowerContactors = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_PowerContactors").FirstOrDefault();


            // When either list is null or empty, this table is passed over silently: no count
            // check, no download and no label.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // A table that appears in only one of the two lists is also skipped, so a table
                // with no local sync record is never fetched by this block.
                if (dBDataPowerContactors != null && serverDataPowerContactors != null)
                {

                    // The empty branch means the table is current. It needs a server date no later
                    // than the local one, a nonzero local row count, and that count equal to
                    // ItemCount. Example: equal dates, ItemCount 120 and 120 local rows skips. A
                    // newer server date, 0 local rows, or 119 local rows each fall into the else
                    // branch.
                    if (!(serverDataPowerContactors.UpdatedDate > dBDataPowerContactors.UpdatedDate) && (objPowerContactorsDB.GetPowerContactorsList().Count() != 0 && serverDataPowerContactors.ItemCount == objPowerContactorsDB.GetPowerContactorsList().Count()))
                    {

                    }
                    else
                    {

                        // Connectivity is checked again for every table that needs work, and the
                        // answer is kept in the shared IsInternetConnected field.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // The download is waited for and its result checked here; the sync
                            // record below is written only if it succeeded.
                            if (objControlGearWebServiceCall.GetAllPowerContactorList().Result && serverDataPowerContactors.UpdatedDate > dBDataPowerContactors.UpdatedDate)
                            {
                                // The sync record is written only after the download succeeds.
                                // If the device is offline, the local date stays old, so the next
                                // run compares the dates again.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataPowerContactors);
                            }
                        }
                        else
                        {
                            // When offline, the label is shown and the method returns, so this
                            // table and every later one stay untouched until the next call.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
        

            // Same lookup for the ControlGear_Acc table. Its records are found independently of
            // the previous table's.
            SyncDataFromDBModel dBDataControlGear_Acc = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_Acc").FirstOrDefault()
                                , serverDataControlGear_Acc = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_Acc").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_Acc != null && serverDataControlGear_Acc != null)
                {

                    // The local count comes from objControlGear_AccSql. A zero count forces a
                    // download even when both dates are equal.
                    if (!(serverDataControlGear_Acc.UpdatedDate > dBDataControlGear_Acc.UpdatedDate) && (objControlGear_AccSql.GetControlGear_AccList().Count() != 0 && serverDataControlGear_Acc.ItemCount == objControlGear_AccSql.GetControlGear_AccList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // Example: the dates are equal, but there are 50 local rows against an
                            // ItemCount of 60. The list is downloaded, yet the sync record is not
                            // rewritten because the server date is not later. The next run
                            // therefore decides again from the row count alone.
                            if (objControlGearWebServiceCall.GetAllControlGearAccList().Result && serverDataControlGear_Acc.UpdatedDate > dBDataControlGear_Acc.UpdatedDate)
                            {
                                // After this write the stored UpdatedDate equals the server's, so
                                // the date half of the skip test holds on the next call.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_Acc);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_MPCBAcc, the third table in the order.
            SyncDataFromDBModel dBDataControlGear_MPCBAcc = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_MPCBAcc").FirstOrDefault()
                                , serverDataControlGear_MPCBAcc = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_MPCBAcc").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_MPCBAcc != null && serverDataControlGear_MPCBAcc != null)
                {

                    // Same skip rule, with the local count taken from
                    // GetControlGear_MPCBAccModelList.
                    if (!(serverDataControlGear_MPCBAcc.UpdatedDate > dBDataControlGear_MPCBAcc.UpdatedDate) && (objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().Count() != 0 && serverDataControlGear_MPCBAcc.ItemCount == objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // .Result waits for the download task to finish. A false result leaves
                            // the local sync record unchanged, so the older local date makes the
                            // next call try again.
                            if (objControlGearWebServiceCall.GetAllControlGearMPCBAccList().Result && serverDataControlGear_MPCBAcc.UpdatedDate > dBDataControlGear_MPCBAcc.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_MPCBAcc);
                            }
                        }
                        else
                        {
                            // Returning here leaves the Spares, ControlContactors,
                            // MotorStarters_IS, MPCB and OLR_Relay tables unchecked for this pass.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_Spares.
            SyncDataFromDBModel dBDataControlGear_Spares = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_Spares").FirstOrDefault()
                                , serverDataControlGear_Spares = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_Spares").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_Spares != null && serverDataControlGear_Spares != null)
                {

                    // Same skip rule, with the local count taken from
                    // GetControlGear_SparesModelList on objControlGear_SparesSql.
                    if (!(serverDataControlGear_Spares.UpdatedDate > dBDataControlGear_Spares.UpdatedDate) && (objControlGear_SparesSql.GetControlGear_SparesModelList().Count() != 0 && serverDataControlGear_Spares.ItemCount == objControlGear_SparesSql.GetControlGear_SparesModelList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // The download runs first. Because && short-circuits, the date
                            // comparison and the record write happen only after the download
                            // returns true.
                            if (objControlGearWebServiceCall.GetAllControlGearSparesList().Result && serverDataControlGear_Spares.UpdatedDate > dBDataControlGear_Spares.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_Spares);
                            }
                        }
                        else
                        {
                            // The label stays visible after the return; this method never hides
                            // it.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_ControlContactors, the fifth table.
            SyncDataFromDBModel dBDataControlGear_ControlContactors = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_ControlContactors").FirstOrDefault()
                                , serverDataControlGear_ControlContactors = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_ControlContactors").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_ControlContactors != null && serverDataControlGear_ControlContactors != null)
                {

                    // Same skip rule, with the local count taken from objControlContactorsDB.
                    if (!(serverDataControlGear_ControlContactors.UpdatedDate > dBDataControlGear_ControlContactors.UpdatedDate) && (objControlContactorsDB.GetControlContactorsList().Count() != 0 && serverDataControlGear_ControlContactors.ItemCount == objControlContactorsDB.GetControlContactorsList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // A failed or false download leaves this table to be retried on the
                            // next call, while the following tables still run in this pass.
                            if (objControlGearWebServiceCall.GetAllControlContactorList().Result && serverDataControlGear_ControlContactors.UpdatedDate > dBDataControlGear_ControlContactors.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_ControlContactors);
                            }
                        }
                        else
                        {
                            // Offline at this point leaves the three remaining tables for a later
                            // call.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_MotorStarters_IS.
            SyncDataFromDBModel dBDataControlGear_MotorStarters_IS = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_MotorStarters_IS").FirstOrDefault()
                                , serverDataControlGear_MotorStarters_IS = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_MotorStarters_IS").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_MotorStarters_IS != null && serverDataControlGear_MotorStarters_IS != null)
                {

                    // Same skip rule, with the local count taken from objMS_ISDB.GetMS_ISList.
                    if (!(serverDataControlGear_MotorStarters_IS.UpdatedDate > dBDataControlGear_MotorStarters_IS.UpdatedDate) && (objMS_ISDB.GetMS_ISList().Count() != 0 && serverDataControlGear_MotorStarters_IS.ItemCount == objMS_ISDB.GetMS_ISList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // Only the server record for this table is passed on, so the other
                            // tables' sync records are not affected.
                            if (objControlGearWebServiceCall.GetALLMS_ISList().Result && serverDataControlGear_MotorStarters_IS.UpdatedDate > dBDataControlGear_MotorStarters_IS.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_MotorStarters_IS);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_MPCB. This is a separate sync record from ControlGear_MPCBAcc
            // above.
            SyncDataFromDBModel dBDataControlGear_MPCB = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_MPCB").FirstOrDefault()
                                , serverDataControlGear_MPCB = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_MPCB").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_MPCB != null && serverDataControlGear_MPCB != null)
                {

                    // Same skip rule, with the local count taken from objMPCBDB.GetMPCBList.
                    if (!(serverDataControlGear_MPCB.UpdatedDate > dBDataControlGear_MPCB.UpdatedDate) && (objMPCBDB.GetMPCBList().Count() != 0 && serverDataControlGear_MPCB.ItemCount == objMPCBDB.GetMPCBList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // The record is written only when the download succeeded and the
                            // server date is strictly later than the local one.
                            if (objControlGearWebServiceCall.GetALLMPCBList().Result && serverDataControlGear_MPCB.UpdatedDate > dBDataControlGear_MPCB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_MPCB);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Lookup for ControlGear_OLR_Relay, the last table in the pass.
            SyncDataFromDBModel dBDataControlGear_OLR_Relay = lstSyncDataFromDBModel?.Where(s => s.SyncTableName == "ControlGear_OLR_Relay").FirstOrDefault()
                                , serverDataControlGear_OLR_Relay = lstSyncDataFromServer?.Where(s => s.SyncTableName == "ControlGear_OLR_Relay").FirstOrDefault();

            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                if (dBDataControlGear_OLR_Relay != null && serverDataControlGear_OLR_Relay != null)
                {

                    // Same skip rule, with the local count taken from
                    // objOLR_RelayDB.GetOLR_RelayList.
                    if (!(serverDataControlGear_OLR_Relay.UpdatedDate > dBDataControlGear_OLR_Relay.UpdatedDate) && (objOLR_RelayDB.GetOLR_RelayList().Count() != 0 && serverDataControlGear_OLR_Relay.ItemCount == objOLR_RelayDB.GetOLR_RelayList().Count()))
                    {

                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // A true download with equal dates refreshes the rows but leaves the
                            // stored sync record as it was.
                            if (objControlGearWebServiceCall.GetALLOLR_RelayList().Result && serverDataControlGear_OLR_Relay.UpdatedDate > dBDataControlGear_OLR_Relay.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverDataControlGear_OLR_Relay);
                            }
                        }
                        else
                        {
                            // Being offline here affects only this final table, since all the
                            // others were already handled.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

        }
        #endregion
    }
}
