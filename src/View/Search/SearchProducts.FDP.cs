/*
 * Brings the locally stored FDP product tables up to date one SyncTableName at a time, by
 * comparing each local entry in lstSyncDataFromDBModel with the matching entry in
 * lstSyncDataFromServer, which GetSyncUpdatedListAsync fills. Each block looks up both entries and
 * compares their dates and the local row count. It then usually checks connectivity, blocks on its
 * download through one shared FDPWebServicesCall, and records a newer server entry through
 * objSyncDataFromLocalDB. The blocks run in the order written and share the IsInternetConnected
 * field. Unlike GetEMS, GetWireAccessories and GetRelay, a category that needs data while offline
 * shows the label and then returns at once.
 */
using CyleRa.Model;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.FDP.SMBD;
using CyleRa.Model.SyncDataModel;
using CyleRa.ViewModel;
using CyleRa.WebServiceCall;
using SQLite;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        #region Get FDP 
        /// <summary>
        /// Walks each product category in a fixed order and downloads any whose local copy is older
        /// than the server's or has a different item count. The first category that needs a
        /// download while offline shows the no-connection label and ends the method, so every
        /// category after it is left unchecked until the next call.
        /// </summary>
        public void GetFDP()
        {
            // One web-service caller is shared by all categories below; each category calls only
            // its own download method on it.
            FDPWebServicesCall objFDPWebServicesCall = new FDPWebServicesCall();
            #region FDP_MCB
            // Both sync lists must be present and non-empty, or this category is not compared at
            // all and no download or notice happens for it.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // Reads the first entry whose SyncTableName matches, so a duplicate name in either
                // list is ignored after the first match.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_MCB");
                // FirstOrDefault gives null when no entry matches. String == here is an exact,
                // case-sensitive comparison, so a server entry named fdp_mcb would not match this
                // key.
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_MCB");

                // A category missing from either the local or the server sync list is skipped
                // silently, even if its local table is empty.
                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Nothing needs doing only when all three hold: the server date is not after
                    // the local one, the local table has rows, and its row count equals the
                    // server's ItemCount. For example, dates equal with server 120 and local 118
                    // still downloads, and an empty local table always downloads even when the
                    // dates match.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objMCBDB.GetMCBList().Count() != 0 && objSyncDataFromServer.ItemCount == objMCBDB.GetMCBList().Count()))
                    {
                    }
                    else
                    {
                        // Only a strictly newer server date is written to the local sync record. A
                        // count mismatch with equal dates downloads again but keeps the local date
                        // as it is.
                        // Connectivity is checked afresh for each category that needs data, so a
                        // connection lost partway through stops at the first category that needs
                        // it.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        // IsInternetConnected is a field shared with the other partial files. If
                        // no block in between checks again, the value stored here is what the
                        // FDP_SMDB and FDP_DistributionBoards blocks read later.
                        if (IsInternetConnected)
                        {
                            // The download is the left operand of &&, so it runs whenever this
                            // branch is reached; the date test only decides whether the date is
                            // recorded. .Result blocks until the MCB task ends, so categories
                            // never download in parallel. If the task faults, .Result throws an
                            // AggregateException that GetFDP does not catch, and every later
                            // category goes unchecked on this call.
                            if (objFDPWebServicesCall.GetALLMCBList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // The newer date is saved only after the download succeeds. If
                                // the device is offline and the method returns below, the local
                                // record keeps its old date, so the next call compares dates again.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here leaves every later category unchecked and not
                            // downloaded, and the label stays visible.
                            xNoInterConnectionlbl.IsVisible = true;
                            // This method only ever sets the label visible. No branch here hides
                            // it again, even when a later call downloads successfully.
                            return;
                        }
                    }
                }
            }
            #endregion FDP_MCB
            #region FDP_Isolators
            // Same rule as the first category, applied to the isolator table under the sync name
            // FDP_Isolators.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // Each block declares its own objSyncDataFromDB and objSyncDataFromServer inside
                // its if scope. The names can therefore repeat without clashing, and no value
                // carries over from the MCB block.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_Isolators");
                // This is the server side of the pair. When lstSyncDataFromServer came from the
                // web call, it reflects the server's sync table; otherwise it was read from the
                // local sync table.
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_Isolators");

                // When FDP_Isolators is missing from either list, this category is skipped and the
                // method falls through to the RCCB block rather than returning.
                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Downloads unless the server date is not after the local one and the local
                    // isolator count is non-zero and equal to the server's ItemCount.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objIsolatorsDB.GetIsolatorsList().Count() != 0 && objSyncDataFromServer.ItemCount == objIsolatorsDB.GetIsolatorsList().Count()))
                    {
                    }
                    else
                    {
                        // A newer server date is saved only after the download succeeds, so an
                        // offline return leaves the local date as it was.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        // Connectivity is checked again even if the MCB block has just checked it,
                        // so the answer reflects the moment this category needs data.
                        if (IsInternetConnected)
                        {
                            // Example: server ItemCount 150 and a server date one day after the
                            // local entry, with 150 local rows. The date test fails first, the
                            // download runs, and because the server date is later, the entry is
                            // recorded. If GetALLIsolatorsList returns false, nothing is recorded
                            // and the method moves on to RCCB without showing the label.
                            if (objFDPWebServicesCall.GetALLIsolatorsList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // Passes the server entry for FDP_Isolators to the local sync
                                // store. This is the only write to sync state in this block.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // By this point the MCB block may already have downloaded. An offline
                            // stop here can therefore leave earlier categories refreshed and later
                            // ones stale until the next call.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_Isolators
            #region RCCB
            // Same rule as above for the sync name FDP_RCCB.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // The lookup key carries the FDP_ prefix even though the region name does not. The
                // key, not the region name, must match the stored SyncTableName.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_RCCB");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_RCCB");

                // Example: when the server date is later than the local one, the first operand of
                // the condition below is false and && stops there. Neither GetRCCBList call runs
                // before the download starts.
                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // An empty local RCCB table always leads to a download, whatever the dates
                    // say.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objRCCBDB.GetRCCBList().Count() != 0 && objSyncDataFromServer.ItemCount == objRCCBDB.GetRCCBList().Count()))
                    {
                    }
                    else
                    {
                        // Each category that reaches its download branch costs one connectivity
                        // query. Categories that are up to date make none.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // With equal dates and a count mismatch, the download runs but nothing
                            // is recorded. If the downloaded rows still differ from ItemCount,
                            // every later call downloads RCCB again.
                            if (objFDPWebServicesCall.GetAllRCCBList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // This line is reached only when this category needs data. Up-to-date
                            // categories never show the label, even while offline.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion RCCB
            #region FDP_RCBO
            // Same rule as above for the sync name FDP_RCBO.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // Both lists are searched from the start for every category, so each block scans
                // them again rather than reusing results from earlier lookups.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_RCBO");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_RCBO");

                // A null entry on either side skips RCBO silently. An empty local RCBO table does
                // not force a download on its own when its sync entry is missing.
                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // The local count comes from GetRCBOList().Count() and is read up to twice.
                    // The first read rejects an empty table; the second runs only if the count is
                    // non-zero and compares it with ItemCount.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objRCBODB.GetRCBOList().Count() != 0 && objSyncDataFromServer.ItemCount == objRCBODB.GetRCBOList().Count()))
                    {
                    }
                    else
                    {
                        // This check runs only after any Isolator or RCCB download has finished
                        // blocking, so a long earlier download can change the answer here.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // Example: a later server date with ItemCount 40 and 40 local rows.
                            // The download still runs and the date is recorded, even though the
                            // counts already agree.
                            if (objFDPWebServicesCall.GetALLRCBOList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Stops before Accessories and every later block, so their sync
                            // entries are not examined on this call.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_RCBO
            #region FDP_Accessories
            // Same rule as above for the sync name FDP_Accessories.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_Accessories");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_Accessories");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: equal dates, server ItemCount 75 and 75 local rows. Every operand
                    // holds, the empty then-branch runs, and no connectivity check or download
                    // happens for Accessories.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objAccessoriesDB.GetAccessoriesList().Count() != 0 && objSyncDataFromServer.ItemCount == objAccessoriesDB.GetAccessoriesList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // GetALLAccessoriesList is called on the same FDPWebServicesCall
                            // instance as every other category. Its bool result, not the row count
                            // afterwards, decides whether the date is recorded.
                            if (objFDPWebServicesCall.GetALLAccessoriesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // The same early stop: CommSolutions through DistributionBoards are
                            // left for the next call.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_Accessories
            #region FDP_CommSolutions
            // Same rule as above for the sync name FDP_CommSolutions.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // The lookup is keyed on FDP_CommSolutions. Renaming the key here without renaming
                // it in the sync table and server response would make the block skip silently.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_CommSolutions");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_CommSolutions");

                // Both entries are required, so a category the server list no longer carries stops
                // being refreshed, with no notice.
                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: ItemCount 0 and no local rows. Count() != 0 fails, so the branch
                    // downloads even though both sides agree on zero rows.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objCommSolutionsDB.GetCommSolutionsList().Count() != 0 && objSyncDataFromServer.ItemCount == objCommSolutionsDB.GetCommSolutionsList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // A call that returns false is not retried within this call of GetFDP.
                            // The next call finds the same mismatch and tries again.
                            if (objFDPWebServicesCall.GetALLCommSolutionsList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_CommSolutions
            #region FDP_SPDs
            // Same rule as above for the sync name FDP_SPDs.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SPDs");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SPDs");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objSPDDB.GetSPDsList().Count() != 0 && objSyncDataFromServer.ItemCount == objSPDDB.GetSPDsList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // The .Result wait holds this thread for the SPD download, so the ACCL
                            // block cannot start until it returns.
                            if (objFDPWebServicesCall.GetALLSPDsList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // The offline decision rests on the value read just above, not on any
                            // state after it.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_SPDs
            #region FDP_ACCL
            // Same rule as above for the sync name FDP_ACCL.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // When offline, both entries come from the local sync table. For ACCL, the branch
                // is then reached only through an empty table or a count mismatch, and the method
                // ends there.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_ACCL");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_ACCL");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: equal dates, ItemCount 12 and 11 local rows. The count test fails,
                    // the download runs if online, and the local date stays as it was.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objACCLDB.GetACCLList().Count() != 0 && objSyncDataFromServer.ItemCount == objACCLDB.GetACCLList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // GetALLACCLList returning true does not record anything by itself.
                            // The server date must also be strictly later, compared with > on the
                            // two UpdatedDate values.
                            if (objFDPWebServicesCall.GetALLACCLList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_ACCL
            #region FDP_COSwitches
            // Same rule as above for the sync name FDP_COSwitches.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_COSwitches");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_COSwitches");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // The COSwitches count is compared with the server ItemCount for exact
                    // equality, so a local count higher than the server's also leads to a
                    // download.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objCOSwitchesDB.GetCOSwitchesList().Count() != 0 && objSyncDataFromServer.ItemCount == objCOSwitchesDB.GetCOSwitchesList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objFDPWebServicesCall.GetALLCOSwitchesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // The COSwitches server entry is handed over only after a
                                // successful download with a later date. An equal or earlier
                                // server date never overwrites the local one.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_COSwitches
            #region FDP_Modular_Contactor
            // Same rule as above for the sync name FDP_Modular_Contactor.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // The key FDP_Modular_Contactor must equal the stored SyncTableName character for
                // character, underscores included.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_Modular_Contactor");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_Modular_Contactor");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objModularContactorDB.GetModularContactorList().Count() != 0 && objSyncDataFromServer.ItemCount == objModularContactorDB.GetModularContactorList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // GetAllModularContactorList is the download for this table. A false
                            // result leaves the date untouched and lets the method continue to the
                            // time-switch block.
                            if (objFDPWebServicesCall.GetAllModularContactorList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_Modular_Contactor
            #region FDP_TimeSwitches
            // The sync name looked up here is FDP_TimeSwitch, in the singular; it must match the
            // SyncTableName stored in both lists, or this category is skipped.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_TimeSwitch");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_TimeSwitch");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: a local time-switch count of 0 with matching dates. The download
                    // branch runs, and when offline it ends the method before indicating lamps are
                    // checked.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objTimeSwitchesDB.GetTimeSwitchesList().Count() != 0 && objSyncDataFromServer.ItemCount == objTimeSwitchesDB.GetTimeSwitchesList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // The time-switch download result decides the date write. The row
                            // count is not read again after the download in this method.
                            if (objFDPWebServicesCall.GetAllTimeSwitchesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_TimeSwitches
            #region FDP_IndicatingLamps
            // Same rule as above for the sync name FDP_IndicatingLamps.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_IndicatingLamps");
                // This is the server entry for indicating lamps. Its ItemCount is the only row
                // count the local table is compared with.
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_IndicatingLamps");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: a server date earlier than the local one, 30 local rows and
                    // ItemCount 31. The date test passes but the counts differ, so the branch
                    // still downloads. Because the server date is not later, nothing is recorded.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objIndicatingLampsDB.GetIndicatingLampsList().Count() != 0 && objSyncDataFromServer.ItemCount == objIndicatingLampsDB.GetIndicatingLampsList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objFDPWebServicesCall.GetALLIndicatingLampsList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_IndicatingLamps
            #region FDP_LoosePnS
            // Same rule as above for the sync name FDP_LoosePnS.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_LoosePnS");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_LoosePnS");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Count() counts every row the list method returns, with no filtering here, so
                    // ItemCount must describe the same full set.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objLoosePnSDB.GetLoosePnSList().Count() != 0 && objSyncDataFromServer.ItemCount == objLoosePnSDB.GetLoosePnSList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objFDPWebServicesCall.GetALLLoosePnSList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Ends the method before the MCCB, SMDB, the two accessory tables and
                            // the distribution-board blocks.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_LoosePnS
        
            #region FDP_MCCBs
            // Same rule as above for the sync name FDP_MCCBs.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_MCCBs");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_MCCBs");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Short-circuit order matters here: the date test, then the zero check, then
                    // the count match. GetFDP_MCCBList therefore runs zero, one or two times.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objFDP_MCCBDB.GetFDP_MCCBList().Count() != 0 && objSyncDataFromServer.ItemCount == objFDP_MCCBDB.GetFDP_MCCBList().Count()))
                    {
                    }
                    else
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objFDPWebServicesCall.GetALLFDP_MCCBList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // Example: a later server date, ItemCount 200, and a download that
                                // returns true. The MCCB entry is recorded even if the table still
                                // holds fewer than 200 rows afterwards, so the next call downloads
                                // again because of the count.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_MCCBs
            #region FDP_SMBD
            // The sync name looked up here is FDP_SMDB, not SMBD as in the region and table object
            // names; only FDP_SMDB entries are matched.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SMDB");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SMDB");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Compares against the count from the SMBD class table, while the download
                    // below calls the SMDB list method.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objSMBDClassDB.GetSMBDClassList().Count() != 0 && objSyncDataFromServer.ItemCount == objSMBDClassDB.GetSMBDClassList().Count()))
                    {
                    }
                    else
                    {
                        // No connectivity check is made in this block; it uses whatever
                        // IsInternetConnected holds from an earlier block or from outside this
                        // method.
                        if (IsInternetConnected)
                        {
                            // Example: MCB needed data and its check found a connection, and every
                            // block after it up to here was up to date. That earlier true lets
                            // GetALLSMDBList run without a new check.
                            if (objFDPWebServicesCall.GetALLSMDBList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // The label and return here rest on the stored value, so an offline
                            // stop can come from a reading taken before earlier downloads ran.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            #endregion FDP_SMBD
            #region FDP_SMDBAccessories
            // Same rule as above for the sync name FDP_SMDBAccessories.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SMDBAccessories");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SMDBAccessories");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // This block and the FDP_DB_DBAccessories block both call
                    // GetDBAccessoriesList, each on its own table object, and compare against
                    // their own ItemCount.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objSMDBAccessoriesDB.GetDBAccessoriesList().Count() != 0 && objSyncDataFromServer.ItemCount == objSMDBAccessoriesDB.GetDBAccessoriesList().Count()))
                    {
                    }
                    else
                    {
                        // A check made here or in the next block is the value the
                        // distribution-board block reads.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // GetAllSMDBAccessoriesList and the next block's
                            // GetALLDBAccessoriesList are separate downloads, each gated by its
                            // own sync entry.
                            if (objFDPWebServicesCall.GetAllSMDBAccessoriesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_SMDBAccessories
            #region FDP_DBAccessories
            // The sync name looked up here is FDP_DB_DBAccessories, which differs from the region
            // name.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_DB_DBAccessories");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_DB_DBAccessories");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: the SMDB accessory counts match while the DB accessory count is 0.
                    // Only this block downloads, because each block compares its own table object.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objDBAccessoriesDB.GetDBAccessoriesList().Count() != 0 && objSyncDataFromServer.ItemCount == objDBAccessoriesDB.GetDBAccessoriesList().Count()))
                    {
                    }
                    else
                    {
                        // When this block reaches its branch, this is the last connectivity check
                        // GetFDP makes, and the distribution-board block reuses its value.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objFDPWebServicesCall.GetALLDBAccessoriesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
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
            #endregion FDP_DBAccessories
            #region FDP_DistributionBoards
            // Same rule as above for the sync name FDP_DistributionBoards.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // This is the final category. GetFDP returns nothing, so an offline stop shows
                // only through the label and the IsInternetConnected field.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_DistributionBoards");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_DistributionBoards");

                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                {
                    // Example: equal dates, ItemCount 9 and 9 local rows. Nothing happens, and the
                    // IsInternetConnected value below is never consulted.
                    if ((objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate) && (objDBDistributionBoards.GetDistributionBoardsList().Count() != 0 && objSyncDataFromServer.ItemCount == objDBDistributionBoards.GetDistributionBoardsList().Count()))
                    {
                    }
                    else
                    {
                        // Like the SMDB block, no connectivity check is made here; the last stored
                        // IsInternetConnected value decides between downloading and showing the
                        // notice.
                        if (IsInternetConnected)
                        {
                            // Example: if the last check, in the DB accessories block, found a
                            // connection, that true lets GetAllDBDistributionBoardsList run here.
                            if (objFDPWebServicesCall.GetAllDBDistributionBoardsList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // Writes the distribution-board server entry. This is the last
                                // sync-state write GetFDP can make.
                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            // Because this is the last block, the return only skips the end of the
                            // method; its effect is the label alone.
                            return;
                        }
                    }
                }
            }
            #endregion FDP_DistributionBoards
        }
        #endregion
    }
}
