/*
 * Refreshes six locally stored PQS tables (reactor, APFC relay, TSM, capacitor, capacitor duty
 * contactor, AHF) by comparing each table's local sync record with the server's sync record and
 * downloading the table when the local copy is stale, empty or short. The tables are handled in a
 * fixed order, all through one web service client and the page fields lstSyncDataFromDBModel and
 * lstSyncDataFromServer, which have to be filled before the call or nothing is refreshed. Each
 * download blocks the caller by reading the task's Result. A lost connection at any download point
 * shows xNoInterConnectionlbl and ends the method, so later tables in the order are not attempted.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Runs synchronously and returns nothing, so callers learn about a missing connection only
        /// through the visible label. Tables that are already current are skipped without any
        /// network call.
        /// </summary>
        public void GetPQS()
        {
            // One client instance is reused for all six table downloads below.
            WebServiceCall.PQSWebServiceCall objPQSWebServiceCall = new WebServiceCall.PQSWebServiceCall();
            this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();


            // Each block repeats this guard, so a null or empty list on either side skips every
            // table, with no download and no message.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // A table is matched by its exact SyncTableName, and FirstOrDefault takes the
                // first match. If the name is missing from either list, the block does nothing and
                // the table is never downloaded.
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_Reactor");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_Reactor");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // The empty branch means the table is current: the server date is not later
                    // than the local one, the local table has rows, and its row count equals the
                    // server's ItemCount. Any failed test leads to a download. For example, with
                    // equal dates, ItemCount 40 and 38 local reactors, the counts differ and the
                    // table is fetched again. A server date earlier than the local date with
                    // matching counts also counts as current.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objReactorDB.GetReactors().Count() != 0 && objSyncDataFromServer.ItemCount == this.objReactorDB.GetReactors().Count())
                    {
                    }
                    else
                    {
                        // The local sync record is overwritten with the server record only when
                        // the server date is newer. A download caused only by an empty or short
                        // table leaves the local record as it is. This write happens only after
                        // the download below succeeds, so it is not stored when the download
                        // does not run or fails.
                        // Connectivity is checked again right before each download because the
                        // state may have changed since the check at the top of the method or
                        // during an earlier table's download.
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        // A false result here stops the method before any later table is checked.
                        if (this.IsInternetConnected)
                        {
                            // Reading Result blocks the calling thread until the download task
                            // completes. Because && short-circuits, the download always runs first
                            // and the date test is evaluated only when it returns true. For
                            // example, a download forced only by a row count mismatch (dates
                            // equal) returns true, the date test fails, and the local sync record
                            // keeps its old date.
                            if (objPQSWebServiceCall.GetAllReactorDataList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Tables handled before this point keep the data and sync records they
                            // already wrote. Only the tables after this one are left untouched.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Same check-and-download pattern as the reactor block, applied to the APFC relay
            // table.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_APFCRelay");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_APFCRelay");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // Row count comes from the local APFC relay list. That list is read twice,
                    // once for the non-empty test and once for the comparison with ItemCount.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objAPFCRelayDB.GetAPFC_RelayList().Count() != 0 && objSyncDataFromServer.ItemCount == this.objAPFCRelayDB.GetAPFC_RelayList().Count())
                    {
                    }
                    else
                    {
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        if (this.IsInternetConnected)
                        {
                            // The sync record is stored only when the download succeeds and the
                            // server date is later. A download forced by an empty or short table
                            // leaves the local date unchanged.
                            if (objPQSWebServiceCall.GetALLAPFCRelayList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here skips the TSM, capacitor, duty contactor and AHF
                            // tables.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // TSM table, checked only after the reactor and APFC relay blocks finish without
            // returning.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_TSM");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_TSM");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // Same currency test, using the local TSM list count against the server's
                    // ItemCount.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objTSMDB.GetTSMList().Count() != 0 && objSyncDataFromServer.ItemCount == this.objTSMDB.GetTSMList().Count())
                    {
                    }
                    else
                    {
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        if (this.IsInternetConnected)
                        {
                            // A failed download returns false and leaves the local sync record as
                            // it was, so the table is selected again on the next call.
                            if (objPQSWebServiceCall.GetALLTSMList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here skips the capacitor, duty contactor and AHF tables.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Capacitor table block, same pattern as the blocks before it.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_Capacitor");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_Capacitor");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // Current only if the server date is not later, the capacitor list has rows,
                    // and its count equals the server's ItemCount.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objCapacitorDB.GetCapacitorlist().Count() != 0 && objSyncDataFromServer.ItemCount == this.objCapacitorDB.GetCapacitorlist().Count())
                    {
                    }
                    else
                    {
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        if (this.IsInternetConnected)
                        {
                            // Blocks until the capacitor download completes. The sync record is
                            // written only for a successful download with a later server date.
                            if (objPQSWebServiceCall.GetALLCapacitorList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here skips the duty contactor and AHF tables.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // Capacitor duty contactor table, processed after the capacitor table.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_CapacitorDutyContactor");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_CapacitorDutyContactor");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // The local duty contactor list is read twice, for the non-empty test and for
                    // the comparison with ItemCount.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().Count() != 0 && objSyncDataFromServer.ItemCount == this.objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().Count())
                    {
                    }
                    else
                    {
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        if (this.IsInternetConnected)
                        {
                            // Same rule as the other blocks: success plus a later server date
                            // updates the local sync record. Success alone does not.
                            if (objPQSWebServiceCall.GetALLCapacitorDutyContactorList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here skips only the AHF table, which comes last.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }

            // AHF table, the last in the order. Reaching the end of this block ends the method
            // normally.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromDB = this.lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_AHF");
                Model.SyncDataModel.SyncDataFromDBModel objSyncDataFromServer = this.lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_AHF");
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // Current when the server date is not later and the local AHF count is
                    // non-zero and equal to ItemCount.
                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && this.objAHFDB.GetAHFList().Count() != 0 && objSyncDataFromServer.ItemCount == this.objAHFDB.GetAHFList().Count())
                    {
                    }
                    else
                    {
                        this.IsInternetConnected = this.objCheckInternetConnection.CheckInternetConnectivity();
                        if (this.IsInternetConnected)
                        {
                            // Blocks until the AHF download completes. A failed or count-only
                            // download leaves the stored sync date unchanged.
                            if (objPQSWebServiceCall.GetALLAHFList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                //update the Tablename in syncdb also
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // This is the last point where the method can stop early. All five
                            // earlier tables have already been processed.
                            this.xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
        }
    }
}
