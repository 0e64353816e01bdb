/*
 * Brings the device's local copies of the panel-accessory product tables up to date with the
 * server so the search page can read them. GetPanelAcc walks 23 tables in a fixed order. For each
 * one it pairs the local sync record with the server's record of the same table name, both taken
 * from two lists the page fills beforehand, and decides from the date and the row count whether
 * the table needs data. A table that needs data is downloaded through one PanelAccWebServiceCall
 * object after a fresh connectivity check, and the server's sync record is saved locally once a
 * newer date has been brought in. With no connection the page shows its no-internet label and, for
 * all tables but one, stops the walk there.
 */
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.Model.SyncDataModel;
using CyleRa.WebServiceCall;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Search
{
    /// <summary>
    /// SearchProducts class
    /// </summary>
    public partial class SearchProducts : ContentPage
    {

        /// <summary>
        /// Needs lstSyncDataFromDBModel and lstSyncDataFromServer to be filled before it runs. If
        /// either list is null or empty, every lookup below yields null, every block is skipped,
        /// and the method returns without touching the network or the label. It returns nothing:
        /// callers learn the outcome only from the local tables, the stored sync records,
        /// IsInternetConnected and the label's visibility.
        /// </summary>
        public void GetPanelAcc()
        {
            // A single service object serves every download in this run. Each GetAll call on it is
            // awaited through .Result further down, so the tables are fetched one after another
            // and never in parallel.
            PanelAccWebServiceCall objPanelAccWebServiceCall = new PanelAccWebServiceCall();
            // Both lists must be non-null and non-empty before either lookup is tried. For
            // example, if the server list is empty, sync1 is null even when the local list has a
            // Buzzer record, and the Buzzer block is skipped.
            var sync1 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Buzzer") : null;
            // The server record is looked up by the same exact, case-sensitive table name as the
            // local record. FirstOrDefault takes the first match, so any later records with the
            // same name in the list are ignored.
            var sync2 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Buzzer") : null;
            // A table is handled only when both sides have a record for it. If the name is missing
            // from either list, nothing is downloaded for that table, even when its local table is
            // empty.
            if (sync2 != null && sync1 != null)
            {
                // There are three triggers, tested left to right with short-circuit evaluation: a
                // newer server date, an empty local table, or a server ItemCount that differs from
                // the local row count. With equal dates and 120 server rows against 118 local
                // rows, only the count test fires, so the download runs but the date is left
                // alone. The local list is read a second time only if the first two tests are
                // false.
                if (sync2.UpdatedDate > sync1.UpdatedDate || objBuzzerSqlDb.GetBuzzerList().Count() == 0 || (sync2.ItemCount != objBuzzerSqlDb.GetBuzzerList().Count()))
                {
                    // The stored sync record is rewritten only when the server is newer. A refresh
                    // caused only by the row count leaves the stored date as it was.
                    // Connectivity is checked again for each table that needs a refresh, not once
                    // for the whole walk. A connection lost partway through stops the walk at the
                    // next table that needs data.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    // The flag is a field of the page, so its last value stays set after this
                    // method returns and can be read elsewhere.
                    if (IsInternetConnected)
                    {
                        // The result decides only the sync record below. The method moves on to the
                        // next table whether or not this download filled the local table.
                        if (objPanelAccWebServiceCall.GetAllPanelBuzzerList().Result && sync2.UpdatedDate > sync1.UpdatedDate)
                        {
                            // This runs only once the download has stored the rows. An offline run
                            // keeps the old date, so on later runs the date test fires again for
                            // this table.
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync2);
                        }
                    }
                    else
                    {
                        // Only the label is made visible here. This method never hides it again,
                        // so it stays shown even if a later call finds a connection.
                        xNoInterConnectionlbl.IsVisible = true;
                        // Returning here skips every table after Buzzer, including ones that would
                        // need no download. Nothing done so far is rolled back.
                        return;
                    }
                }
            }
            // CableDucts follows the same pattern with its own pair of records. Both lookups
            // repeat the null and empty checks on the two lists instead of sharing one result.
            var sync3 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_CableDucts") : null;
            var sync4 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_CableDucts") : null;
            if (sync4 != null && sync3 != null)
            {
                // The local count comes from objCableDuctsSqlDB, and the server record's ItemCount
                // is the target it is compared against. A local table that is not empty but still
                // short of the server's count is downloaded again on every run until the counts
                // match.
                if (sync4.UpdatedDate > sync3.UpdatedDate || objCableDuctsSqlDB.GetCableDuctsList().Count() == 0 || (sync4.ItemCount != objCableDuctsSqlDB.GetCableDuctsList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download always runs first and the date comparison is checked
                        // afterwards, because && evaluates left to right. A call made only because
                        // of a count mismatch therefore still fetches the data.
                        if (objPanelAccWebServiceCall.GetAllCableDuctslist().Result && sync4.UpdatedDate > sync3.UpdatedDate)
                        {
                            // Stored only after the download succeeds, as for every table.
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync4);
                        }
                    }
                    else
                    {
                        // As with Buzzer, losing the connection at CableDucts leaves Buzzer's
                        // result in place and leaves every later table unexamined.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // ContactBlock is read through OBJContactBlockSqlDB, both for the empty test and for
            // the count test.
            var sync5 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_ContactBlock") : null;
            var sync6 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_ContactBlock") : null;
            if (sync6 != null && sync5 != null)
            {
                // If the server date is newer, the table is downloaded even when the local row
                // count already matches, because the date test is evaluated first and wins on its
                // own.
                if (sync6.UpdatedDate > sync5.UpdatedDate || OBJContactBlockSqlDB.GetContactBlockList().Count() == 0 || (sync6.ItemCount != OBJContactBlockSqlDB.GetContactBlockList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Waiting on .Result holds the calling thread until the ContactBlock
                        // download finishes. An exception thrown inside the task comes out here
                        // wrapped in an AggregateException, and this method does not catch it.
                        if (objPanelAccWebServiceCall.GetAllContactBlockList().Result && sync6.UpdatedDate > sync5.UpdatedDate)
                        {
                            // The stored record advances only when the download above succeeded.
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync6);
                        }
                    }
                    else
                    {
                        // This branch shows the label but does not return, so the walk goes on to
                        // HourMeters. Each later table that needs data checks connectivity again
                        // and stops the walk there if it is still offline.
                        xNoInterConnectionlbl.IsVisible = true;
                    }
                }
            }
            // HourMeters is the first table examined after the ContactBlock branch, which does not
            // end the walk when offline.
            var sync7 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_HourMeters") : null;
            var sync8 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_HourMeters") : null;
            if (sync8 != null && sync7 != null)
            {
                // Example: if the local table was emptied but the server and local dates are
                // equal, the zero-count test fires. The rows are downloaded, yet the stored sync
                // record keeps its old date.
                if (sync8.UpdatedDate > sync7.UpdatedDate || OBJHoursMeterSqlDB.GetHourMeterList().Count() == 0 || (sync8.ItemCount != OBJHoursMeterSqlDB.GetHourMeterList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Because both dates were read before the download, this date comparison
                        // gives the same answer it gave in the trigger test. Only the download's
                        // boolean result can change the outcome.
                        if (objPanelAccWebServiceCall.GetAllHourMeterList().Result && sync8.UpdatedDate > sync7.UpdatedDate)
                        {
                            // It is the server's record object that is passed in, so the local
                            // sync store is keyed to what the server reported for HourMeters.
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync8);
                        }
                    }
                    else
                    {
                        // Going offline here leaves Buzzer, CableDucts and ContactBlock as this
                        // run left them, and stops before PushButtonStation.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }

            // The variable names jump from sync8 to sync11. The pairing still holds: sync11 is the
            // local record and sync12 is the server record.
            var sync11 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_PushButtonStation") : null;
            var sync12 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_PushButtonStation") : null;
            if (sync12 != null && sync11 != null)
            {
                // GetPushButtonStationsList is called up to twice, once for the empty test and
                // once for the count test. Its results are not cached between the two calls.
                if (sync12.UpdatedDate > sync11.UpdatedDate || objPushButtonStationSqlDB.GetPushButtonStationsList().Count() == 0 || (sync12.ItemCount != objPushButtonStationSqlDB.GetPushButtonStationsList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // A false result from the download leaves the PushButtonStation sync
                        // record untouched, so the same trigger fires again on the next run.
                        if (objPanelAccWebServiceCall.GetAllPushButtonStationList().Result && sync12.UpdatedDate > sync11.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync12);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The table key here is "PanelAcc_IL_LEDIntegrators", and it must match the server's
            // SyncTableName exactly for this block to run.
            var sync13 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_IL_LEDIntegrators") : null;
            var sync14 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_IL_LEDIntegrators") : null;
            if (sync14 != null && sync13 != null)
            {
                // Local rows are counted through OBJLEDIntegratorSqlDB and compared with the
                // server record's ItemCount.
                if (sync14.UpdatedDate > sync13.UpdatedDate || OBJLEDIntegratorSqlDB.GetLEDIntegratorList().Count() == 0 || (sync14.ItemCount != OBJLEDIntegratorSqlDB.GetLEDIntegratorList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The date is saved only when both conditions hold: the download returned
                        // true and the server date is later than the local one.
                        if (objPanelAccWebServiceCall.GetAllLEDIntegratorList().Result && sync14.UpdatedDate > sync13.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync14);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The names sync501 and sync502 follow the same order as the other pairs: the first is
            // the local record and the second is the server record.
            var sync501 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_TimeSwitches") : null;
            var sync502 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_TimeSwitches") : null;
            if (sync502 != null && sync501 != null)
            {
                // The TimeSwitches rows are checked through objTimeSwitchesSqlDB. Any one of the
                // three tests is enough to start a download.
                if (sync502.UpdatedDate > sync501.UpdatedDate || objTimeSwitchesSqlDB.GetTimeSwitchesList().Count() == 0 || (sync502.ItemCount != objTimeSwitchesSqlDB.GetTimeSwitchesList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download call GetAllTimeSwitchesList blocks here until its task
                        // completes, and only then does the walk move on to LEDHolders.
                        if (objPanelAccWebServiceCall.GetAllTimeSwitchesList().Result && sync502.UpdatedDate > sync501.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync502);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }
            // The LEDHolders pair is named sync1501 and sync1502, with the local record first and
            // the server record second.
            var sync1501 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LEDHolders") : null;
            var sync1502 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LEDHolders") : null;
            if (sync1502 != null && sync1501 != null)
            {
                // With a newer server date and 0 local rows, the date test alone triggers the
                // download, and the date is stored once the download succeeds.
                if (sync1502.UpdatedDate > sync1501.UpdatedDate || OBJLEDHolderSqlDB.GetLEDHoldersList().Count() == 0 || (sync1502.ItemCount != OBJLEDHolderSqlDB.GetLEDHoldersList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The LEDHolders download goes through GetAllLEDHolderList, while the
                        // local reads use OBJLEDHolderSqlDB.GetLEDHoldersList.
                        if (objPanelAccWebServiceCall.GetAllLEDHolderList().Result && sync1502.UpdatedDate > sync1501.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(sync1502);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // In this pair, syncNew18 is the local record and syncNewServer18 is the server record
            // for "PanelAcc_Timer_Timers".
            var syncNew18 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_Timers") : null;
            var syncNewServer18 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_Timers") : null;
            if (syncNewServer18 != null && syncNew18 != null)
            {
                // The Timers table is read through objPannelAcc_TimersDB, and its row count must
                // equal the server's ItemCount for this table to be left alone.
                if (syncNewServer18.UpdatedDate > syncNew18.UpdatedDate || objPannelAcc_TimersDB.GetTimersList().Count() == 0 || (syncNewServer18.ItemCount != objPannelAcc_TimersDB.GetTimersList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The Timers rows are fetched with GetAllPanelTimerList. Its boolean
                        // result gates only the sync record update.
                        if (objPanelAccWebServiceCall.GetAllPanelTimerList().Result && syncNewServer18.UpdatedDate > syncNew18.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer18);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }
            // EM1000 has its own sync record, separate from Timers. The two are refreshed
            // independently even though both table names start with "PanelAcc_Timer_".
            var syncNew19 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_EM1000") : null;
            var syncNewServer19 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_EM1000") : null;
            if (syncNewServer19 != null && syncNew19 != null)
            {
                // Example: equal dates, server ItemCount 15 and 15 local rows means no test fires,
                // so no network check is made and nothing is downloaded.
                if (syncNewServer19.UpdatedDate > syncNew19.UpdatedDate || objPannelAcc_EM1000DB.GetEM1000List().Count() == 0 || (syncNewServer19.ItemCount != objPannelAcc_EM1000DB.GetEM1000List().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download goes through GetAllPanelEM1000List, and the sync record is
                        // written only for a newer date.
                        if (objPanelAccWebServiceCall.GetAllPanelEM1000List().Result && syncNewServer19.UpdatedDate > syncNew19.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer19);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }

            // This starts the run of "PanelAcc_SM_" tables: CurrentMonitor, ELRCBCT, Frequency and
            // VoltageMonitor, each with its own record pair.
            var syncNew20 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_CurrentMonitor") : null;
            var syncNewServer20 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_CurrentMonitor") : null;
            if (syncNewServer20 != null && syncNew20 != null)
            {
                // The local CurrentMonitor count is read through
                // objCurrentMonitroingDB.GetCurrentMonitoringList.
                if (syncNewServer20.UpdatedDate > syncNew20.UpdatedDate || objCurrentMonitroingDB.GetCurrentMonitoringList().Count() == 0 || (syncNewServer20.ItemCount != objCurrentMonitroingDB.GetCurrentMonitoringList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // GetAllCurrentMonitoringList must complete before the ELRCBCT records are
                        // even looked up.
                        if (objPanelAccWebServiceCall.GetAllCurrentMonitoringList().Result && syncNewServer20.UpdatedDate > syncNew20.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer20);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The "PanelAcc_SM_ELRCBCT" key is matched against both lists. If the name is absent
            // on either side, the table is skipped silently.
            var syncNew21 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_ELRCBCT") : null;
            var syncNewServer21 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_ELRCBCT") : null;
            if (syncNewServer21 != null && syncNew21 != null)
            {
                // The ELRCBCT rows are counted through objELRCBCT_DB and compared with the
                // server's ItemCount.
                if (syncNewServer21.UpdatedDate > syncNew21.UpdatedDate || objELRCBCT_DB.GetELRCBCTList().Count() == 0 || (syncNewServer21.ItemCount != objELRCBCT_DB.GetELRCBCTList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // This download is reached only if every earlier table either needed no
                        // data or found a connection when it checked.
                        if (objPanelAccWebServiceCall.GetAllELRCBCTList().Result && syncNewServer21.UpdatedDate > syncNew21.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer21);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The sync key is "PanelAcc_SM_Frequency", but the local rows are read through
            // objFrequencyAndTempratureDB, so this one sync record governs that combined list.
            var syncNew22 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_Frequency") : null;
            var syncNewServer22 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_Frequency") : null;
            if (syncNewServer22 != null && syncNew22 != null)
            {
                // A count mismatch here can come from any row in GetFrequencyAndTempratureList,
                // because the whole list is compared with the single ItemCount.
                if (syncNewServer22.UpdatedDate > syncNew22.UpdatedDate || objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().Count() == 0 || (syncNewServer22.ItemCount != objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The rows are fetched with GetAllFrequencyAndTempList. Its success
                        // together with a newer date advances the Frequency sync record.
                        if (objPanelAccWebServiceCall.GetAllFrequencyAndTempList().Result && syncNewServer22.UpdatedDate > syncNew22.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer22);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The suffix jumps to 56. As before, syncNew56 is the local record and syncNewServer56
            // is the server record.
            var syncNew56 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_VoltageMonitor") : null;
            var syncNewServer56 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_VoltageMonitor") : null;
            if (syncNewServer56 != null && syncNew56 != null)
            {
                // The VoltageMonitor rows are read through
                // objVoltageMonitoringDB.GetVoltageMonitoringDBList, up to twice in this test.
                if (syncNewServer56.UpdatedDate > syncNew56.UpdatedDate || objVoltageMonitoringDB.GetVoltageMonitoringDBList().Count() == 0 || (syncNewServer56.ItemCount != objVoltageMonitoringDB.GetVoltageMonitoringDBList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download and the date test are combined with && in the same way as
                        // for every earlier table.
                        if (objPanelAccWebServiceCall.GetAllVoltageMonitoringList().Result && syncNewServer56.UpdatedDate > syncNew56.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncNewServer56);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // "PanelAcc_RS_ACRotary" and the later "PanelAcc_LBS_ACRotary" are different keys,
            // each with its own sync record and local table.
            var sync70 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_ACRotary") : null;
            var syncServer70 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_ACRotary") : null;
            if (syncServer70 != null && sync70 != null)
            {
                // The local rows are counted through objRS_ACRotrayDB and compared with the server
                // record's ItemCount.
                if (syncServer70.UpdatedDate > sync70.UpdatedDate || objRS_ACRotrayDB.GetRS_ACRotaryList().Count() == 0 || (syncServer70.ItemCount != objRS_ACRotrayDB.GetRS_ACRotaryList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // GetAllACRotaryList fetches these rows, and the sync record follows only
                        // when the server date is newer.
                        if (objPanelAccWebServiceCall.GetAllACRotaryList().Result && syncServer70.UpdatedDate > sync70.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer70);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }
            // The DCRotary pair is handled after ACRotary, so going offline at ACRotary leaves
            // DCRotary unexamined.
            var sync71 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_DCRotary") : null;
            var syncServer71 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_DCRotary") : null;
            if (syncServer71 != null && sync71 != null)
            {
                // The DCRotary count comes from objRS_DCRotaryDB.GetRS_DCRotaryList.
                if (syncServer71.UpdatedDate > sync71.UpdatedDate || objRS_DCRotaryDB.GetRS_DCRotaryList().Count() == 0 || (syncServer71.ItemCount != objRS_DCRotaryDB.GetRS_DCRotaryList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The sync record is stored only if GetAllDCRotaryList returns true.
                        if (objPanelAccWebServiceCall.GetAllDCRotaryList().Result && syncServer71.UpdatedDate > sync71.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer71);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // The key is "PanelAcc_LBS_ACRotary". Its local reads and its download use the
            // load-switch names shown on the next lines.
            var sync73 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LBS_ACRotary") : null;
            var syncServer73 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LBS_ACRotary") : null;
            if (syncServer73 != null && sync73 != null)
            {
                // This table is counted with GetPanelAcc_LoadSwitchList on objLBS_ACRotarySqlDB,
                // and that count is what the server's ItemCount for "PanelAcc_LBS_ACRotary" is
                // compared against.
                if (syncServer73.UpdatedDate > sync73.UpdatedDate || objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().Count() == 0 || (syncServer73.ItemCount != objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The data comes from GetAllLoadBreakSwitchesList. A true result with a
                        // newer date saves syncServer73.
                        if (objPanelAccWebServiceCall.GetAllLoadBreakSwitchesList().Result && syncServer73.UpdatedDate > sync73.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer73);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }
            }
            // This starts the "PanelAcc_Acc_" tables: LensCap, MetalPlate, Miscellaneous and
            // ShroundBootActuators.
            var sync87 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_LensCap") : null;
            var syncServer87 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_LensCap") : null;
            if (syncServer87 != null && sync87 != null)
            {
                // The LensCap rows are read through objLensCapDB.GetLensCapList. Any one of the
                // three tests triggers a download.
                if (syncServer87.UpdatedDate > sync87.UpdatedDate ||objLensCapDB.GetLensCapList().Count() == 0 || (syncServer87.ItemCount != objLensCapDB.GetLensCapList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The LensCap rows are fetched with GetAllLenscapList and waited on
                        // synchronously.
                        if (objPanelAccWebServiceCall.GetAllLenscapList().Result && syncServer87.UpdatedDate > sync87.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer87);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }

            // The MetalPlate records are paired by the key "PanelAcc_Acc_MetalPlate".
            var sync89 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_MetalPlate") : null;
            var syncServer89 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_MetalPlate") : null;
            if (syncServer89 != null && sync89 != null)
            {
                // The local MetalPlate count comes from objMetalPlateDB and must equal the
                // server's ItemCount for the table to be skipped.
                if (syncServer89.UpdatedDate > sync89.UpdatedDate || objMetalPlateDB.GetMetalPlateList().Count() == 0 || (syncServer89.ItemCount != objMetalPlateDB.GetMetalPlateList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The sync record is written only after GetAllMetalPlateList returns true
                        // and the server date is newer.
                        if (objPanelAccWebServiceCall.GetAllMetalPlateList().Result && syncServer89.UpdatedDate > sync89.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer89);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }

            // The key "PanelAcc_Acc_Miscellaneous" must match exactly in both lists.
            var sync92 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_Miscellaneous") : null;
            var syncServer92 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_Miscellaneous") : null;
            if (syncServer92 != null && sync92 != null)
            {
                // The Miscellaneous rows are counted through
                // objMiscellaneousDB.GetMiscellaneousList.
                if (syncServer92.UpdatedDate > sync92.UpdatedDate || objMiscellaneousDB.GetMiscellaneousList().Count() == 0 || (syncServer92.ItemCount != objMiscellaneousDB.GetMiscellaneousList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download method is GetAllMicelionusList, and its result gates the
                        // sync update the same way as for every other table.
                        if (objPanelAccWebServiceCall.GetAllMicelionusList().Result && syncServer92.UpdatedDate > sync92.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer92);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }
            // The key is spelled "PanelAcc_Acc_ShroundBootActuators", and that exact string must
            // appear in both lists for this block to run.
            var sync94 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_ShroundBootActuators") : null;
            var syncServer94 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_ShroundBootActuators") : null;
            if (syncServer94 != null && sync94 != null)
            {
                // The local rows are read through objShroudBootActuatorsDB.GetShroudBootList,
                // whose name is spelled differently from the key.
                if (syncServer94.UpdatedDate > sync94.UpdatedDate || objShroudBootActuatorsDB.GetShroudBootList().Count() == 0 || (syncServer94.ItemCount != objShroudBootActuatorsDB.GetShroudBootList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The rows are fetched with GetAllShroudBootList, and syncServer94 is
                        // saved only when the server date is newer.
                        if (objPanelAccWebServiceCall.GetAllShroudBootList().Result && syncServer94.UpdatedDate > sync94.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer94);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }

            // The key "PanelAcc_AccuatorsAndPBs" has no "Acc_" group prefix, unlike the four
            // tables before it.
            var sync97 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_AccuatorsAndPBs") : null;
            var syncServer97 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_AccuatorsAndPBs") : null;
            if (syncServer97 != null && sync97 != null)
            {
                // The Actuators rows are counted through objActuatorDB.GetActuatorsList.
                if (syncServer97.UpdatedDate > sync97.UpdatedDate || objActuatorDB.GetActuatorsList().Count() == 0 || (syncServer97.ItemCount != objActuatorDB.GetActuatorsList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The download is GetAllAcuatorsList. A count-only trigger refreshes the
                        // rows without changing the stored date.
                        if (objPanelAccWebServiceCall.GetAllAcuatorsList().Result && syncServer97.UpdatedDate > sync97.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer97);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }

                }
            }
            // Integral is the last table in the walk, so its outcome decides how the method ends
            // when it needs data.
            var sync100 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Integral") : null;
            var syncServer100 = lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0 ? lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Integral") : null;
            if (syncServer100 != null && sync100 != null)
            {
                // The local rows are read through objIngegralDB.GetIntegralList, up to twice in
                // this test.
                if (syncServer100.UpdatedDate > sync100.UpdatedDate || objIngegralDB.GetIntegralList().Count() == 0 || (syncServer100.ItemCount != objIngegralDB.GetIntegralList().Count()))
                {
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Once this download returns, with or without a date update, the method
                        // ends.
                        if (objPanelAccWebServiceCall.GetAllIntegralList().Result && syncServer100.UpdatedDate > sync100.UpdatedDate)
                        {
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncServer100);
                        }
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        // No table follows this one, so returning here ends the method just as
                        // falling through would. The only visible difference is the label shown on
                        // the line above.
                        return;
                    }

                }
            }
        }
    }
}
