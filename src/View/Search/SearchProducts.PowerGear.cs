/*
 * Brings the local PowerGear, PG_ACB and PG_MCCB product tables up to date, one table at a time in
 * a fixed order. For each table it finds the sync record with the same SyncTableName in the local
 * list and in the server list, and skips the table when the server date is no later than the local
 * one, the local table has rows, and its row count equals the server's ItemCount. Otherwise it
 * needs a connection, blocks on the matching PowerGearWebServiceCall download, and stores the
 * server record locally when the download reports success and the server date is strictly later.
 * With no connection it shows xNoInterConnectionlbl and stops before the remaining tables.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.ViewModel;
using CyleRa.WebServiceCall;
using Xamarin.Essentials;
using Xamarin.Forms;
using Model = CyleRa.Model;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Runs synchronously on the caller's thread, so the caller waits for every table that
        /// needs a refresh. It reads lstSyncDataFromDBModel and lstSyncDataFromServer, which must
        /// be filled before the call, and the per-table database objects. It writes
        /// IsInternetConnected and the label's visibility.
        /// </summary>
        public void GetPowerGear()
        {
            // One client instance serves every download in this pass.
            PowerGearWebServiceCall webServiceCall = new PowerGearWebServiceCall();
            // Every step sits inside one try. An exception in any step ends the pass with no
            // message, and tables handled before it keep their downloads and sync records.
            try
            {
                // This guard is repeated before every table. If either list is null or empty, no
                // table is checked and nothing is downloaded or shown.
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // FirstOrDefault takes the first record with exactly this name. A name missing
                    // from a list gives null.
                    var objLocalPowergearATC = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_ATC");
                    var objServerPowergearATC = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_ATC");

                    // The table is left alone unless both records exist, because the test below
                    // needs the local date and the server's date and ItemCount.
                    if (objServerPowergearATC != null && objLocalPowergearATC != null)
                    {

                        // The table counts as current only when all three terms hold. Example:
                        // equal dates, 120 local rows and a server ItemCount of 118 give a
                        // refresh, while 118 local rows skip it. An empty local table is refreshed
                        // whenever both records exist. A newer server date refreshes without
                        // running the count queries, because && stops at the first false term.
                        if (!(objServerPowergearATC.UpdatedDate <= objLocalPowergearATC.UpdatedDate && objATCDb.GetPowerGear_ATC().Count() != 0 && (objServerPowergearATC.ItemCount == objATCDb.GetPowerGear_ATC().Count())))
                        {
                            // The local sync record takes the server's date only when the server
                            // is strictly newer. A refresh caused only by a count mismatch or an
                            // empty table leaves the stored record as it was. The record is
                            // written only after the download succeeds, so a skipped or failed
                            // download leaves the old date and the next pass compares dates again.
                            // The ATC step sets IsInternetConnected fresh, and the enclosed ATS
                            // step after it relies on that value.
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // Result blocks until the download task completes. A faulted task
                                // throws here and ends the whole pass through the outer catch.
                                if (webServiceCall.GetAllATCList().Result && objServerPowergearATC.UpdatedDate > objLocalPowergearATC.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerPowergearATC);
                                }
                            }
                            else
                            {
                                // The label is shown and the method returns, so every table after
                                // this one waits for a later call.
                                xNoInterConnectionlbl.IsVisible = true;
                                // Returning here also skips the enclosed ATS and switch-disconnect
                                // steps, which read IsInternetConnected without checking it again.
                                return;
                            }

                        }
                    }
                }

                // Each table block is independent. A table that is skipped or already current lets
                // control fall through to the next block with the same guard.
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // The enclosed ATS records are looked up the same way, by exact name in both
                    // lists.
                    var objLocalEnclosedATS = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_EnclosedATS");
                    var objServerEnclosedATS = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_EnclosedATS");

                    if (objServerEnclosedATS != null && objLocalEnclosedATS != null)
                    {
                        // The skip test is the same as for ATC, with counts taken from
                        // GetEnclosedATSModel.
                        if (!(objServerEnclosedATS.UpdatedDate <= objLocalEnclosedATS.UpdatedDate && objEnclosedATSDb.GetEnclosedATSModel().Count() != 0 && (objServerEnclosedATS.ItemCount == objEnclosedATSDb.GetEnclosedATSModel().Count())))
                        {
                            // Connectivity is not checked again here. The value comes from the ATC
                            // step when that step ran, and otherwise from whatever
                            // IsInternetConnected already held before this call.
                            if (IsInternetConnected)
                            {
                                // GetEnclosedATCList is the download for this table. The sync
                                // record moves forward under the same rule as the ATC step.
                                if (webServiceCall.GetEnclosedATCList().Result && objServerEnclosedATS.UpdatedDate > objLocalEnclosedATS.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerEnclosedATS);
                                }
                            }
                            else
                            {
                                // Offline at this point means the switch-disconnect step and every
                                // later table are skipped for this pass.
                                xNoInterConnectionlbl.IsVisible = true;
                                return;
                            }

                        }
                    }
                }

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // The lookup uses the name exactly as spelled, PowerGear_SwitchDisconect, so
                    // it matches only records that carry that spelling.
                    var objLocalSwitchDisconnect = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SwitchDisconect");
                    var objServerSwitchDisconnect = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SwitchDisconect");

                    if (objServerSwitchDisconnect != null && objLocalSwitchDisconnect != null)
                    {
                        // Counts come from GetSwitchDisconnectModelList, queried only when the
                        // server date is not newer.
                        if (!(objServerSwitchDisconnect.UpdatedDate <= objLocalSwitchDisconnect.UpdatedDate && objSwitchDisconnectDb.GetSwitchDisconnectModelList().Count() != 0 && (objServerSwitchDisconnect.ItemCount == objSwitchDisconnectDb.GetSwitchDisconnectModelList().Count())))
                        {
                            // This step also reuses the stored IsInternetConnected value with no
                            // fresh check.
                            if (IsInternetConnected)
                            {
                                // The switch-disconnect download is awaited through Result like
                                // the others.
                                if (webServiceCall.GetAllSwithDisconnectorsList().Result && objServerSwitchDisconnect.UpdatedDate > objLocalSwitchDisconnect.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerSwitchDisconnect);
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

                // From this spares table onward, each step checks connectivity itself before
                // downloading.
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    var objLocalSparesacc = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SparesAcc");
                    var objServerSparesacc = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SparesAcc");

                    if (objServerSparesacc != null && objLocalSparesacc != null)
                    {
                        // Counts come from GetSparesAccModelList, compared against the server's
                        // ItemCount.
                        if (!(objServerSparesacc.UpdatedDate <= objLocalSparesacc.UpdatedDate && objPGSpares.GetSparesAccModelList().Count() != 0 && (objServerSparesacc.ItemCount == objPGSpares.GetSparesAccModelList().Count())))
                        {
                            // A fresh check here and in each later step notices a connection lost
                            // partway through the pass before the next download starts.
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                if (webServiceCall.GetAllSparesAcc().Result && objServerSparesacc.UpdatedDate > objLocalSparesacc.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerSparesacc);
                                }
                            }
                            else
                            {
                                // Losing the connection here leaves the spares table and all later
                                // tables unrefreshed until the next call.
                                xNoInterConnectionlbl.IsVisible = true;
                                return;
                            }

                        }
                    }
                }

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // SDF records are matched by the name PowerGear_SDF in both lists.
                    var objLocalsdf = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SDF");
                    var objServersdf = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SDF");

                    if (objServersdf != null && objLocalsdf != null)
                    {
                        // Counts come from GetSDFList. An empty SDF table always triggers a
                        // download when both records exist.
                        if (!(objServersdf.UpdatedDate <= objLocalsdf.UpdatedDate && objSDFDB.GetSDFList().Count() != 0 && (objServersdf.ItemCount == objSDFDB.GetSDFList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // GetAllPowerGear_SDFList must report true for the sync record to
                                // change.
                                if (webServiceCall.GetAllPowerGear_SDFList().Result && objServersdf.UpdatedDate > objLocalsdf.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServersdf);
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

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // Fuse records are matched by PowerGear_Fuses in both lists.
                    var objLocalFuse = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_Fuses");
                    var objServerFuse = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_Fuses");

                    if (objServerFuse != null && objLocalFuse != null)
                    {
                        // Counts come from GetFuseList, following the same three-term skip test.
                        if (!(objServerFuse.UpdatedDate <= objLocalFuse.UpdatedDate && objFUSESDB.GetFuseList().Count() != 0 && (objServerFuse.ItemCount == objFUSESDB.GetFuseList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // A false result leaves the stored fuse sync record as it was, so
                                // the next pass runs the same comparison again.
                                if (webServiceCall.GetAllPowergearFuseList().Result && objServerFuse.UpdatedDate > objLocalFuse.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerFuse);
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

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // Changeover records are matched by PowerGear_Changeover in both lists.
                    var objLocalchangeover = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_Changeover");
                    var objServerchangeover = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_Changeover");

                    if (objServerchangeover != null && objLocalchangeover != null)
                    {
                        // Counts come from GetChangeoverList.
                        if (!(objServerchangeover.UpdatedDate <= objLocalchangeover.UpdatedDate && objChangeoverDB.GetChangeoverList().Count() != 0 && (objServerchangeover.ItemCount == objChangeoverDB.GetChangeoverList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The changeover sync record advances only on success combined
                                // with a strictly later server date.
                                if (webServiceCall.GetAllPowergear_ChangeoverList().Result && objServerchangeover.UpdatedDate > objLocalchangeover.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerchangeover);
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

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // The ACB tables use names with a PG_ prefix instead of PowerGear_, but follow
                    // the same rule.
                    var objLocalacc = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataACC");
                    var objServeracc = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataACC");

                    if (objServeracc != null && objLocalacc != null)
                    {
                        // Counts come from GetDataAccList on the ACB data-acc database object.
                        if (!(objServeracc.UpdatedDate <= objLocalacc.UpdatedDate && objACBDataAccDB.GetDataAccList().Count() != 0 && (objServeracc.ItemCount == objACBDataAccDB.GetDataAccList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // GetAllPowergearACBDataAccList is the download for
                                // PG_ACB_DataACC.
                                if (webServiceCall.GetAllPowergearACBDataAccList().Result && objServeracc.UpdatedDate > objLocalacc.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServeracc);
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
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // ACB breaker records are matched by PG_ACB_DataBreaker in both lists.
                    var objLocaldatabreaker = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataBreaker");
                    var objServerdatabreaker = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataBreaker");

                    if (objServerdatabreaker != null && objLocaldatabreaker != null)
                    {
                        // Counts come from GetDataBreakerList.
                        if (!(objServerdatabreaker.UpdatedDate <= objLocaldatabreaker.UpdatedDate && objACBDataBreakerDB.GetDataBreakerList().Count() != 0 && (objServerdatabreaker.ItemCount == objACBDataBreakerDB.GetDataBreakerList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The breaker sync record moves forward only after this download
                                // reports true.
                                if (webServiceCall.GetAllPowergearACBDataBreakerList().Result && objServerdatabreaker.UpdatedDate > objLocaldatabreaker.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerdatabreaker);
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

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // PG_MCCB_ACC records are matched by exact name in both lists.
                    var objLocalMCCBAcc = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_MCCB_ACC");
                    var objServerMCCBAcc = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_MCCB_ACC");

                    if (objServerMCCBAcc != null && objLocalMCCBAcc != null)
                    {
                        // Counts come from GetMCCBAccList.
                        if (!(objServerMCCBAcc.UpdatedDate <= objLocalMCCBAcc.UpdatedDate && objMCCBAccDB.GetMCCBAccList().Count() != 0 && (objServerMCCBAcc.ItemCount == objMCCBAccDB.GetMCCBAccList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // GetAllMCCBAccList is the download for this table.
                                if (webServiceCall.GetAllMCCBAccList().Result && objServerMCCBAcc.UpdatedDate > objLocalMCCBAcc.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerMCCBAcc);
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

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // PG_MCCB is the last table checked, after PG_MCCB_ACC.
                    var objLocalMCCB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_MCCB");
                    var objServerMCCB = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_MCCB");

                    if (objServerMCCB != null && objLocalMCCB != null)
                    {
                        // Counts come from GetPGMCCBList, compared against the server's ItemCount.
                        if (!(objServerMCCB.UpdatedDate <= objLocalMCCB.UpdatedDate && objPGMCCBDB.GetPGMCCBList().Count() != 0 && (objServerMCCB.ItemCount == objPGMCCBDB.GetPGMCCBList().Count())))
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The PG_MCCB sync record advances under the same
                                // success-and-later-date rule as every other table.
                                if (webServiceCall.GetAllMCCBList().Result && objServerMCCB.UpdatedDate > objLocalMCCB.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objServerMCCB);
                                }
                            }
                            else
                            {
                                // This branch has no return, but because this is the last table
                                // the method ends the same way once the label is shown.
                                xNoInterConnectionlbl.IsVisible = true;
                            }

                        }
                    }
                }
            }

            catch (Exception)
            { }
        }


    }
}
