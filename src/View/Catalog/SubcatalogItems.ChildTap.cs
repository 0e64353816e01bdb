/*
 * Decides, on each catalog tap, whether a product table must be downloaded again before its
 * listing page opens. The work runs in a fixed order on the UI thread: read the local sync rows,
 * resolve the tapped tile to its stored row, show the loading dialog, ask the server for its sync
 * list, compare the two rows for the chosen table, fetch, record the new sync row, push the page,
 * and hide the dialog. State is shared through class fields: IsInternetConnected gates each fetch,
 * lstSyncDataFromServer carries the server rows, and one helper object per product table supplies
 * the local row count.
 */
using MeldaNix.ViewModels;
using CyleRa.Model;
using CyleRa.Model.SyncDataModel;
using CyleRa.View.Selection.ControlGear.Contactors;
using CyleRa.View.Selection.FDP.DistributionBoards;
using CyleRa.View.Selection.FDP.SMBD;
using CyleRa.View.Selection.PowerGear.MCCB;
using CyleRa.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Acr.UserDialogs;
using System.Threading.Tasks;
using CyleRa.View.Selection.Automation;
using CyleRa.View.Selection.Panel_Acc.PushButton;
using CyleRa.View.Selection.Panel_Acc.AccessoriesView;
using CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView;
using CyleRa.View.Selection.PowerGear.ACB;
using CyleRa.View.Selection.Panel_Acc.TimerFolder;
using CyleRa.View.Selection.Panel_Acc.RotratSwitchesView;
using CyleRa.View.Selection.Automation.SoftstartersSecondView;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// Tap handler for one product sub-category tile. It looks up the tapped item, checks
        /// whether the local table for that item is behind the server's copy, refreshes it if so,
        /// and then opens the item's listing page. Each branch below follows the same pattern,
        /// keyed by a sync table name, a local list getter, a web-service fetch call and a target
        /// view. Every branch opens its page whether or not a refresh happened or could happen.
        /// </summary>
        async void OnChildImageFrame_Tapped(object sender, EventArgs args)
        {
            // The grid is disabled first so a second tap cannot start another lookup, refresh and
            // push while this one is still running.
            Maingrid.IsEnabled = false;

            // Filled from the tap parameter further down. Its FamilyName, SubFamilyName and
            // SubItemName select the stored tile row.
            MySubCatalogView myobj = new MySubCatalogView();
            List<SyncDataFromDBModel> lstSyncDataFromDBModel = new List<SyncDataFromDBModel>();

            // The local sync rows are read once, before any branch runs. A branch that calls
            // UpdateSyncDataFromDBModel changes the stored row, but this in-memory list keeps the
            // values read here.
            lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();


            // The tap parameter must be a MySubCatalogView. Any other type throws an
            // InvalidCastException here, and because this line is above the try block below, the
            // catch there does not handle it.
            myobj = (MySubCatalogView)((TappedEventArgs)args).Parameter;


            // Receives the stored row for the tapped tile. Its SubFamilyChildName, and for some
            // children its SubFamilyName as well, chooses the branch below.
            SubFamilyChildTable objTempSubFamilyChildTable = new SubFamilyChildTable();

            // The lookup uses all three names: family, sub-family and sub-item. Some child names,
            // such as "Accessories and Spares", appear under more than one sub-family, so the
            // child name alone is not enough. This call is also above the try block, so the catch
            // below does not cover a failure here.
            objTempSubFamilyChildTable = objSubFamilyChildTableDB.GetSubFamilyChildTableBySubFamilyChildName(myobj.FamilyName, myobj.SubFamilyName, myobj.SubItemName);

            // Only the work inside this block is logged by the catch. A failure there skips the
            // remaining steps, including HideLoading and page navigation.
            try
            {
                // The dialog is disposed when the using block ends, including when an exception is
                // thrown, so it does not stay on screen after a failure.
                using (var progressDialog = Acr.UserDialogs.UserDialogs.Instance.Loading("Please Wait..", null, null, true, null))
                {
                    // Reading SubFamilyChildName here needs a non-null lookup result. If the
                    // lookup returned null, the exception goes to the catch, the user sees no page
                    // and the failure is only logged.
                    progressDialog.Title = $"{objTempSubFamilyChildTable.SubFamilyChildName}...";
                    // Awaiting the delay returns control to the UI loop so the loading dialog can
                    // draw. The sync checks and web calls that follow are not awaited, so they run
                    // on this thread afterwards.
                    await Task.Delay(500);

                    // Branches are chosen by exact, case-sensitive string match against the stored
                    // child name. A name that matches none of them opens no page, and only the
                    // loading dialog is hidden.
                    if (objTempSubFamilyChildTable.SubFamilyChildName == "Power Contactors")
                    {
                        // When offline, the sync check is skipped entirely and the page opens with
                        // whatever data is already stored locally.
                        if (IsInternetConnected == true)
                        {
                            // The server list is read right after this call returns, so this call
                            // must have filled it in by then.
                            await GetSyncUpdatedList();
                            // Power Contactors and Control Contactors test only for null here, not
                            // for an empty list. On an empty list, FirstOrDefault returns null and
                            // the code falls through to the same plain navigation, so the result
                            // is the same as the Count > 0 guards used in the other branches.
                            if (lstSyncDataFromServer != null)
                            {
                                // Here an empty local sync list passes, unlike the Count > 0
                                // guards used from SMDB onward. The lookup below then returns null
                                // and the page is pushed without a download.
                                if (lstSyncDataFromDBModel != null)
                                {
                                    // Sync rows are matched by table name.
                                    // "ControlGear_PowerContactors" must match the name the server
                                    // sends exactly, or no refresh ever runs for this page.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_PowerContactors");
                                    // When found, this server row supplies the date and count
                                    // being compared, and it is also the object that
                                    // UpdateSyncDataFromDBModel later stores locally.
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_PowerContactors");
                                    // If the local sync list has no row for this table, no refresh
                                    // is attempted. Then neither a date change nor a count
                                    // difference can trigger a fetch for it.
                                    if (tempobj != null)
                                    {
                                        // A comparison needs both rows. If only one is present,
                                        // the code goes straight to the push in the else below.
                                        if (tempobjserver != null)
                                        {
                                            // A refresh runs on any of three conditions: the
                                            // server's timestamp is newer, the local table is
                                            // empty, or the counts differ. For example, if the
                                            // server reports ItemCount 120 and the local list
                                            // holds 118 rows with equal dates, the count test
                                            // alone triggers a re-fetch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objPowerContactorsDB.GetPowerContactorsList().Count() == 0
                                                || tempobjserver.ItemCount != (objPowerContactorsDB.GetPowerContactorsList().Count()))
                                            {
                                                // The stored sync row is replaced only when the
                                                // server date is newer. A refresh triggered by an
                                                // empty table or a count mismatch leaves the stored
                                                // date as it is.

                                                // This repeats the connectivity test from the outer
                                                // branch against the same field, which has not been
                                                // reassigned in this branch.
                                                if (IsInternetConnected == true)
                                                {
                                                    // The fetch's result is waited for with .Result, so
                                                    // the page push below happens after the download
                                                    // has ended.
                                                    if (objControlGearWebServiceCall.GetAllPowerContactorList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        // The sync row is written only once the fetch
                                                        // stored the server's rows. If the fetch fails,
                                                        // the stored date stays older, so a later tap
                                                        // refreshes again.
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    // The offline label stays visible after this,
                                                    // because nothing in this handler hides it again.
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }

                                            // PushAsync is not awaited. HideLoading runs straight
                                            // after navigation starts, and any exception from the
                                            // push is not caught by the catch below.
                                            Navigation.PushAsync(new PowerContactorsView());
                                        }
                                        else
                                        {
                                            // The server has no row for this table, so the page
                                            // opens on local data without any refresh.
                                            Navigation.PushAsync(new PowerContactorsView());
                                        }
                                    }
                                    else
                                    {
                                        // Local sync row missing: the page opens with no staleness
                                        // check.
                                        Navigation.PushAsync(new PowerContactorsView());
                                    }
                                }
                                else
                                {
                                    // Local sync list is null: the page opens with stored data
                                    // only.
                                    Navigation.PushAsync(new PowerContactorsView());
                                }
                            }
                            else
                            {
                                // Server sync list is null, for example when GetSyncUpdatedList
                                // left it unset: the page opens with stored data only.
                                Navigation.PushAsync(new PowerContactorsView());
                            }
                        }
                        else
                        {
                            // Offline path: the page opens with stored data only.
                            Navigation.PushAsync(new PowerContactorsView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Control Contactors")
                    {
                        // Control Contactors repeats the Power Contactors steps with its own key
                        // (ControlGear_ControlContactors), its own table helper
                        // (objControlContactorsDB), the fetch GetAllControlContactorList and the
                        // page ControlContactorsView.
                        if (IsInternetConnected == true)
                        {
                            // The server sync list is requested only inside a matched branch, so a
                            // tile whose child name matches no branch makes no network request at
                            // all.
                            await GetSyncUpdatedList();
                            // As in Power Contactors, only null is rejected here. A server list
                            // with no rows reaches the lookups, finds nothing and ends in a plain
                            // push.
                            if (lstSyncDataFromServer != null)
                            {

                                if (lstSyncDataFromDBModel != null)
                                {
                                    // Both the local and the server rows are found with the same
                                    // literal, so both sides must store exactly this SyncTableName
                                    // for the staleness test to run.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_ControlContactors");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_ControlContactors");
                                    if (tempobj != null)
                                    {
                                        if (tempobjserver != null)
                                        {
                                            // The rule is the same as for Power Contactors: a
                                            // newer server date, an empty local table, or a row
                                            // count that differs from the server's ItemCount each
                                            // force a re-fetch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objControlContactorsDB.GetControlContactorsList().Count() == 0
                                                || tempobjserver.ItemCount != (objControlContactorsDB.GetControlContactorsList().Count()))
                                            {
                                                // The date is stored only when it moves forward, so
                                                // a count-only refresh keeps the older stamp.

                                                if (IsInternetConnected == true)
                                                {
                                                    // The fetch is the left operand of &&, so it runs
                                                    // every time this block is entered. The date test on
                                                    // the right only decides whether the sync row is
                                                    // written afterwards.
                                                    if (objControlGearWebServiceCall.GetAllControlContactorList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        // From the next tap on, the stored date equals the
                                                        // server's, so only an empty table or a count
                                                        // mismatch can trigger another download until the
                                                        // server date moves forward again.
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    // This line is reached only when IsInternetConnected
                                                    // is no longer true at this point, since the test at
                                                    // the start of this branch required it to be true.
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The page is pushed after a synchronous refresh
                                            // attempt, whether or not the fetch succeeded.
                                            Navigation.PushAsync(new ControlContactorsView());
                                        }
                                        else
                                        {
                                            // The server list has no ControlGear_ControlContactors
                                            // row, so the page is pushed with no staleness test.
                                            Navigation.PushAsync(new ControlContactorsView());
                                        }
                                    }
                                    else
                                    {
                                        // There is no local sync row for this table, so nothing is
                                        // compared, even if the server row exists and the local
                                        // product table is empty.
                                        Navigation.PushAsync(new ControlContactorsView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlContactorsView());
                                }
                            }
                            else
                            {
                                // lstSyncDataFromServer was null after GetSyncUpdatedList, so
                                // nothing is compared and the page is pushed.
                                Navigation.PushAsync(new ControlContactorsView());
                            }
                        }
                        else
                        {
                            // Offline at the start of the branch: no server call is made and the
                            // offline label is left as it was. That label is set only in the inner
                            // else above.
                            Navigation.PushAsync(new ControlContactorsView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "SMDB")
                    {
                        // From this branch on, both sync lists must be non-null and hold at least
                        // one row before any lookup happens.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            // Example: on a device whose local sync list has 0 rows, every check
                            // here is skipped and SMBDView is pushed, even when the SMDB table is
                            // empty too, so this tap downloads nothing.
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                // A non-empty local list paired with a null or empty server list
                                // also ends in a plain push of SMBDView.
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // "FDP_SMDB" is the sync key for the SMDB page. Its local list
                                    // comes from objSMBDClassDB and the fetch goes through
                                    // objFDPWebServicesCall.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SMDB");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SMDB");
                                    // The server row is checked first here. Power Contactors
                                    // checks the local row first, but both orders end in the same
                                    // plain navigation when either row is missing.
                                    if (tempobjserver != null)
                                    {
                                        // The local row is required as well. A server row on its
                                        // own leads to the push in the else below, with no
                                        // download.
                                        if (tempobj != null)
                                        {
                                            // Example: if the server date equals the local date
                                            // and ItemCount is 40 but the local SMDB list has 0
                                            // rows, the empty-table test triggers the fetch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objSMBDClassDB.GetSMBDClassList().Count() == 0
                                                || tempobjserver.ItemCount != (objSMBDClassDB.GetSMBDClassList().Count()))
                                            {
                                                // The stored date changes only on a strictly newer
                                                // server date. Equal dates leave the sync row as it
                                                // is.

                                                if (IsInternetConnected == true)
                                                {
                                                    // GetALLSMDBList belongs to objFDPWebServicesCall;
                                                    // the SMDB Accessories, Distribution Boards and DB
                                                    // Accessories fetches go through the same object.
                                                    if (objFDPWebServicesCall.GetALLSMDBList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    // The label becomes visible on this page and stays
                                                    // visible after SMBDView is pushed on top, so the
                                                    // user sees it on returning here.
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The SMDB view opens after the check, whether or not
                                            // data was refreshed.
                                            Navigation.PushAsync(new SMBDView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new SMBDView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has rows, but none named FDP_SMDB, so
                                        // the page is pushed without a comparison.
                                        Navigation.PushAsync(new SMBDView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new SMBDView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so the server list just
                                // requested goes unused and SMBDView is pushed.
                                Navigation.PushAsync(new SMBDView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new SMBDView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "SMDB Accessories")
                    {
                        if (IsInternetConnected == true)
                        {
                            // lstSyncDataFromServer is a field, so the lookups below read whatever
                            // GetSyncUpdatedList last left in it.
                            await GetSyncUpdatedList();

                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // FDP_SMDBAccessories keys this table; the local count below
                                    // comes from objSMDBAccessoriesDB.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SMDBAccessories");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SMDBAccessories");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Staleness is measured against the SMDB accessories
                                            // table only. DB Accessories below uses a separate
                                            // object and its own sync key.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objSMDBAccessoriesDB.GetDBAccessoriesList().Count() == 0
                                                || tempobjserver.ItemCount != (objSMDBAccessoriesDB.GetDBAccessoriesList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server ItemCount 15, local 15, server
                                                    // date newer: the date test opens the block,
                                                    // GetAllSMDBAccessoriesList runs, and if it returns
                                                    // true the server row replaces the stored one.
                                                    if (objFDPWebServicesCall.GetAllSMDBAccessoriesList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The SMDB accessories view opens after the check,
                                            // with refreshed or existing data.
                                            Navigation.PushAsync(new SMDBAccessoriesView());
                                        }
                                        else
                                        {
                                            // A server row without a matching local row:
                                            // SMDBAccessoriesView opens with no download.
                                            Navigation.PushAsync(new SMDBAccessoriesView());
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new SMDBAccessoriesView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new SMDBAccessoriesView());
                                }
                            }
                            else
                            {
                                // A null or empty local sync list also skips the comparison for
                                // this table.
                                Navigation.PushAsync(new SMDBAccessoriesView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new SMDBAccessoriesView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Distribution Boards")
                    {
                        // Distribution Boards uses the key FDP_DistributionBoards, the helper
                        // objDBDistributionBoards, the fetch GetAllDBDistributionBoardsList and
                        // the page DistributionBoardsView.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_DistributionBoards");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_DistributionBoards");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Any of the three conditions triggers a re-fetch.
                                            // With equal dates, a server ItemCount of 55 against
                                            // 55 local rows skips the refresh.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objDBDistributionBoards.GetDistributionBoardsList().Count() == 0
                                                || tempobjserver.ItemCount != (objDBDistributionBoards.GetDistributionBoardsList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: the fetch succeeds and the server date is
                                                    // newer, so the server row is stored. A second tap
                                                    // with an unchanged server and a matching row count
                                                    // then makes no download.
                                                    if (objFDPWebServicesCall.GetAllDBDistributionBoardsList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    // Reached only if the connectivity flag changed
                                                    // after this branch began; the push below still
                                                    // follows.
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The distribution boards view is pushed in every
                                            // outcome of this branch.
                                            Navigation.PushAsync(new DistributionBoardsView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new DistributionBoardsView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list exists but has no FDP_DistributionBoards
                                        // row, so no comparison is made.
                                        Navigation.PushAsync(new DistributionBoardsView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new DistributionBoardsView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so no comparison is made.
                                Navigation.PushAsync(new DistributionBoardsView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new DistributionBoardsView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "DB Accessories")
                    {
                        // DB Accessories has its own key, FDP_DB_DBAccessories, and its own
                        // helper, objDBAccessoriesDB, both separate from the SMDB Accessories
                        // branch.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_DB_DBAccessories");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_DB_DBAccessories");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The count here comes from objDBAccessoriesDB, not
                                            // objSMDBAccessoriesDB, so each accessories table is
                                            // compared with its own server ItemCount.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objDBAccessoriesDB.GetDBAccessoriesList().Count() == 0
                                                || tempobjserver.ItemCount != (objDBAccessoriesDB.GetDBAccessoriesList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetALLDBAccessoriesList is a different call from
                                                    // GetAllSMDBAccessoriesList in the SMDB Accessories
                                                    // branch; swapping them would refresh a table other
                                                    // than the one whose count was compared.
                                                    if (objFDPWebServicesCall.GetALLDBAccessoriesList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The DB accessories view opens after the check,
                                            // whether or not a refresh ran.
                                            Navigation.PushAsync(new DBAccessoriesView());
                                        }
                                        else
                                        {
                                            // There is no local FDP_DB_DBAccessories row, so the
                                            // page is pushed without a download.
                                            Navigation.PushAsync(new DBAccessoriesView());
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new DBAccessoriesView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new DBAccessoriesView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so DBAccessoriesView opens
                                // with no comparison.
                                Navigation.PushAsync(new DBAccessoriesView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new DBAccessoriesView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Drives Accessories")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key Automation_ACDrives differs from the Drives branch's
                                    // Automation_AC_Drives by one underscore. Each must match its
                                    // own server row exactly, and the two rows are tracked
                                    // separately.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_ACDrives");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_ACDrives");

                                    // This branch and "Drives" test the local row before the
                                    // server row. A missing row on either side still leads to
                                    // plain navigation.
                                    if (tempobj != null)
                                    {
                                        if (tempobjserver != null)
                                        {
                                            // Example: a server ItemCount of 12 against 10 local
                                            // rows triggers GetAllACdrivers even when the dates
                                            // are equal.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objAcDriversDB.GetAutomation_ACDriversList().Count() == 0
                                                || tempobjserver.ItemCount != (objAcDriversDB.GetAutomation_ACDriversList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetAllACdrivers on objAutomationWebServiceCall
                                                    // downloads this table; objAcDriversDB supplies the
                                                    // count it is compared against.
                                                    if (objAutomationWebServiceCall.GetAllACdrivers().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }

                                            // ACDriversView opens after the check, whether or not
                                            // a refresh ran.
                                            Navigation.PushAsync(new ACDriversView());
                                        }
                                        else
                                        {
                                            // A local row exists but no server row, so the page is
                                            // pushed without a download.
                                            Navigation.PushAsync(new ACDriversView());
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ACDriversView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ACDriversView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so ACDriversView is pushed
                                // with no comparison.
                                Navigation.PushAsync(new ACDriversView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new ACDriversView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Drives")
                    {
                        // Matching is exact, so only a child named exactly "Drives" reaches this
                        // branch; "Drives Accessories" is handled in the branch above.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_AC_Drives");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_AC_Drives");
                                    if (tempobj != null)
                                    {
                                        if (tempobjserver != null)
                                        {
                                            // The local count comes from
                                            // objAutomation_AC_DrivesSql, which is a different
                                            // store from the one Drives Accessories uses.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList().Count() == 0
                                                || tempobjserver.ItemCount != (objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server date newer and local count 0: the
                                                    // fetch runs and, if it returns true, the sync row
                                                    // is written. If it returns false, the page still
                                                    // opens, and the next tap tries again because both
                                                    // the date and the empty table still differ.
                                                    if (objAutomationWebServiceCall.GetAllAutomation_AC_DrivesList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // Automation_DrivesView opens after the check, whether
                                            // or not a refresh ran.
                                            Navigation.PushAsync(new Automation_DrivesView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new Automation_DrivesView());
                                        }
                                    }
                                    else
                                    {
                                        // There is no local Automation_AC_Drives row, so the page
                                        // is pushed without a download.
                                        Navigation.PushAsync(new Automation_DrivesView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Automation_DrivesView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so Automation_DrivesView
                                // opens with no comparison.
                                Navigation.PushAsync(new Automation_DrivesView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new Automation_DrivesView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyName == "ACB" && objTempSubFamilyChildTable.SubFamilyChildName == "Accessories and Spares")
                    {
                        // This branch and the MCCB branch below both accept "Accessories and
                        // Spares", and SubFamilyName tells them apart. That child name under any
                        // other sub-family matches no branch, so no page opens and only the
                        // loading dialog is hidden.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // "PG_ACB_DataACC" is the sync key for ACB accessories. It is
                                    // fetched through
                                    // objPowerGearWebServiceCall.GetAllPowergearACBDataAccList.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataACC");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataACC");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The refresh rule is the same three-way test: newer
                                            // server date, empty local table, or count mismatch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objACBDataAccDB.GetDataAccList().Count() == 0
                                                || tempobjserver.ItemCount != (objACBDataAccDB.GetDataAccList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server ItemCount 20, local 19, equal
                                                    // dates: the count test opens the block and the
                                                    // download runs, but the sync row is not rewritten
                                                    // because the dates are equal.
                                                    if (objPowerGearWebServiceCall.GetAllPowergearACBDataAccList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // DataAccView opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new DataAccView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new DataAccView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PG_ACB_DataACC row, so
                                        // DataAccView is pushed with no comparison.
                                        Navigation.PushAsync(new DataAccView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new DataAccView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so this ACB accessories
                                // tap downloads nothing.
                                Navigation.PushAsync(new DataAccView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new DataAccView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyName == "ACB" && objTempSubFamilyChildTable.SubFamilyChildName == "Breaker")
                    {
                        // "Breaker" is tested together with sub-family ACB, so a Breaker child
                        // stored under any other sub-family opens no page.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();


                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key is "PG_ACB_DataBreaker", the local list comes from
                                    // objACBDataBreakerDB, and the fetch is
                                    // GetAllPowergearACBDataBreakerList.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataBreaker");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_ACB_DataBreaker");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // A server ItemCount that differs from the local
                                            // breaker row count triggers a re-fetch even with
                                            // equal dates.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objACBDataBreakerDB.GetDataBreakerList().Count() == 0
                                                || tempobjserver.ItemCount != (objACBDataBreakerDB.GetDataBreakerList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // The count compared with ItemCount was read from
                                                    // objACBDataBreakerDB before this download; the new
                                                    // row count is not checked afterwards.
                                                    if (objPowerGearWebServiceCall.GetAllPowergearACBDataBreakerList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // DataBreakerView opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new DataBreakerView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new DataBreakerView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PG_ACB_DataBreaker row, so
                                        // DataBreakerView opens with no comparison.
                                        Navigation.PushAsync(new DataBreakerView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new DataBreakerView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so the breaker page is
                                // pushed straight away.
                                Navigation.PushAsync(new DataBreakerView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new DataBreakerView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyName == "MCCB" && objTempSubFamilyChildTable.SubFamilyChildName == "Accessories and Spares")
                    {
                        if (IsInternetConnected == true)
                        {

                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key is "PG_MCCB_ACC", the local list comes from
                                    // objMCCBAccDB, and the fetch is GetAllMCCBAccList.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_MCCB_ACC");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_MCCB_ACC");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Only this table's sync row and count are compared.
                                            // The ACB accessories data is not checked here.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objMCCBAccDB.GetMCCBAccList().Count() == 0
                                                || tempobjserver.ItemCount != (objMCCBAccDB.GetMCCBAccList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetAllMCCBAccList runs even when only the count
                                                    // differs. A true result leads to a write only if
                                                    // the server date is strictly later.
                                                    if (objPowerGearWebServiceCall.GetAllMCCBAccList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // MCCB_AccView opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new MCCB_AccView());
                                        }
                                        else
                                        {
                                            // There is no local PG_MCCB_ACC row, so MCCB_AccView
                                            // is pushed without a download.
                                            Navigation.PushAsync(new MCCB_AccView());
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new MCCB_AccView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new MCCB_AccView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so no comparison is made
                                // for MCCB accessories.
                                Navigation.PushAsync(new MCCB_AccView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new MCCB_AccView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyName == "MCCB" && objTempSubFamilyChildTable.SubFamilyChildName == "MCCB")
                    {
                        // Both names must be exactly "MCCB"; an MCCB child under a different
                        // sub-family matches none of the branches.
                        if (IsInternetConnected == true)
                        {

                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key is "PG_MCCB", the local list comes from objPGMCCBDB,
                                    // and the fetch is GetAllMCCBList.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PG_MCCB");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PG_MCCB");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The same three-way staleness test applies to the
                                            // MCCB table.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objPGMCCBDB.GetPGMCCBList().Count() == 0
                                                || tempobjserver.ItemCount != (objPGMCCBDB.GetPGMCCBList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: stored date later than the server's and
                                                    // both counts at 64: the condition is false, no
                                                    // download runs, and the stored row keeps its later
                                                    // date.
                                                    if (objPowerGearWebServiceCall.GetAllMCCBList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // PGMCCBView opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new PGMCCBView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new PGMCCBView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PG_MCCB row, so PGMCCBView opens
                                        // with no comparison.
                                        Navigation.PushAsync(new PGMCCBView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PGMCCBView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new PGMCCBView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new PGMCCBView());
                        }
                    }
                    /*PANEL ACC START*/
                    //Push Button Swtiches
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Actuators & Push Buttons")
                    {
                        // The panel accessory branches from here to the rotary switches download
                        // through objPanelAccWebServiceCall, except the two soft starter branches,
                        // which use objAutomationWebServiceCall.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child name is "Actuators & Push Buttons" and its sync
                                    // key is PanelAcc_AccuatorsAndPBs; both are matched exactly as
                                    // written.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_AccuatorsAndPBs");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_AccuatorsAndPBs");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The local count comes from objActuatorDB. A newer
                                            // date, an empty table or a count difference triggers
                                            // GetAllAcuatorsList.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objActuatorDB.GetActuatorsList().Count() == 0
                                                || tempobjserver.ItemCount != (objActuatorDB.GetActuatorsList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server ItemCount 8, local 9: != is also
                                                    // true when the local count is larger, so
                                                    // GetAllAcuatorsList runs.
                                                    if (objPanelAccWebServiceCall.GetAllAcuatorsList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The Actuators page opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new Actuators());
                                        }
                                        else
                                        {
                                            // There is no local PanelAcc_AccuatorsAndPBs row, so
                                            // Actuators is pushed without a comparison.
                                            Navigation.PushAsync(new Actuators());
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Actuators());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Actuators());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Actuators());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new Actuators());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Entegral")
                    {
                        // The child name tested is "Entegral", while the sync key is
                        // PanelAcc_Integral and the page is Integral; each string is compared
                        // exactly as written.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();

                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Integral");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Integral");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The local count comes from
                                            // objIngegralDB.GetIntegralList and is compared with
                                            // the server's ItemCount.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objIngegralDB.GetIntegralList().Count() == 0
                                                || tempobjserver.ItemCount != (objIngegralDB.GetIntegralList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server date later and both counts at 30:
                                                    // the date test alone enters the block,
                                                    // GetAllIntegralList runs, and if it returns true
                                                    // the stored row is replaced.
                                                    if (objPanelAccWebServiceCall.GetAllIntegralList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The Integral page opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new Integral());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new Integral());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Integral row, so
                                        // Integral is pushed without a download.
                                        Navigation.PushAsync(new Integral());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Integral());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Integral());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new Integral());
                        }
                    }
                    //Accesoories
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Lens Cap")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_Acc_LensCap keys the lens cap table; objLensCapDB
                                    // provides its row count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_LensCap");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_LensCap");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Example: a local lens cap table with 0 rows is
                                            // always re-fetched when online and both sync rows
                                            // exist, whatever the dates are.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objLensCapDB.GetLensCapList().Count() == 0
                                                || tempobjserver.ItemCount != (objLensCapDB.GetLensCapList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // If the server reports ItemCount 0 and the local
                                                    // table is empty, the empty-table test still holds,
                                                    // so GetAllLenscapList runs on every online tap for
                                                    // as long as both stay empty.
                                                    if (objPanelAccWebServiceCall.GetAllLenscapList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // LensCapView opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new LensCapView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new LensCapView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Acc_LensCap row, so
                                        // LensCapView is pushed with no comparison.
                                        Navigation.PushAsync(new LensCapView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new LensCapView());
                                }
                            }
                            else
                            {
                                // The local sync list is null or empty, so the lens cap page opens
                                // without a download.
                                Navigation.PushAsync(new LensCapView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new LensCapView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Metal Plate")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();

                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_Acc_MetalPlate keys this table; objMetalPlateDB
                                    // provides the local count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_MetalPlate");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_MetalPlate");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The same rule applies: a newer server date, no local
                                            // rows, or a count mismatch triggers a re-fetch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objMetalPlateDB.GetMetalPlateList().Count() == 0
                                                || tempobjserver.ItemCount != (objMetalPlateDB.GetMetalPlateList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // If GetAllMetalPlateList throws instead of
                                                    // returning false, .Result raises an
                                                    // AggregateException that goes to the catch, so no
                                                    // page is pushed for this tap.
                                                    if (objPanelAccWebServiceCall.GetAllMetalPlateList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // MetalPlateView opens after the check, whether or not
                                            // a refresh ran.
                                            Navigation.PushAsync(new MetalPlateView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new MetalPlateView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Acc_MetalPlate row, so
                                        // MetalPlateView opens without a download.
                                        Navigation.PushAsync(new MetalPlateView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new MetalPlateView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new MetalPlateView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new MetalPlateView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Miscellaneous")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_Acc_Miscellaneous keys this table;
                                    // objMiscellaneousDB provides the local count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_Miscellaneous");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_Miscellaneous");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The count comparison uses the miscellaneous table
                                            // only.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objMiscellaneousDB.GetMiscellaneousList().Count() == 0
                                                || tempobjserver.ItemCount != (objMiscellaneousDB.GetMiscellaneousList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // The table reads above run only when the date test
                                                    // is false. With a newer server date, || stops at
                                                    // its first operand and the miscellaneous table is
                                                    // not read at all before this fetch.
                                                    if (objPanelAccWebServiceCall.GetAllMicelionusList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // MiscellaneousView opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new MiscellaneousView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new MiscellaneousView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Acc_Miscellaneous row,
                                        // so MiscellaneousView is pushed with no comparison.
                                        Navigation.PushAsync(new MiscellaneousView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new MiscellaneousView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new MiscellaneousView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new MiscellaneousView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Shroud Boot")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child "Shroud Boot" maps to the key
                                    // PanelAcc_Acc_ShroundBootActuators and to the page
                                    // ShroudBootActuators.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_ShroundBootActuators");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Acc_ShroundBootActuators");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The local count comes from
                                            // objShroudBootActuatorsDB.GetShroudBootList.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objShroudBootActuatorsDB.GetShroudBootList().Count() == 0
                                                || tempobjserver.ItemCount != (objShroudBootActuatorsDB.GetShroudBootList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // When the first Count() in the condition is
                                                    // non-zero, GetShroudBootList runs a second time for
                                                    // the comparison, so the table is read twice before
                                                    // this fetch.
                                                    if (objPanelAccWebServiceCall.GetAllShroudBootList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // ShroudBootActuators opens after the check, whether
                                            // or not a refresh ran.
                                            Navigation.PushAsync(new ShroudBootActuators());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new ShroudBootActuators());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no shroud boot row, so
                                        // ShroudBootActuators opens without a download.
                                        Navigation.PushAsync(new ShroudBootActuators());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ShroudBootActuators());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ShroudBootActuators());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new ShroudBootActuators());
                        }
                    }
                    // Supply MOnitors Swtiches
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Current Monitoring Relay")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child "Current Monitoring Relay" maps to the key
                                    // PanelAcc_SM_CurrentMonitor; objCurrentMonitroingDB provides
                                    // the count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_CurrentMonitor");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_CurrentMonitor");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Example: if the server date is newer, a fetch runs
                                            // even when the counts already match, and the stored
                                            // date is advanced once it succeeds.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objCurrentMonitroingDB.GetCurrentMonitoringList().Count() == 0
                                                || tempobjserver.ItemCount != (objCurrentMonitroingDB.GetCurrentMonitoringList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // The server row written after a successful fetch is
                                                    // the one from this tap's server list, so the next
                                                    // tap compares against that row's date.
                                                    if (objPanelAccWebServiceCall.GetAllCurrentMonitoringList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // CurrentMonitoringView opens after the check, whether
                                            // or not a refresh ran.
                                            Navigation.PushAsync(new CurrentMonitoringView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new CurrentMonitoringView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_SM_CurrentMonitor row,
                                        // so CurrentMonitoringView is pushed with no comparison.
                                        Navigation.PushAsync(new CurrentMonitoringView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new CurrentMonitoringView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new CurrentMonitoringView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new CurrentMonitoringView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Soft Starters Acc")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key is "Automation_SoftStartersAcc", and the local list
                                    // is read through
                                    // objSoftStarterAccDB.GetAutomation_SoftStartersList.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStartersAcc");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStartersAcc");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // Note that the accessories getter is named
                                            // GetAutomation_SoftStartersList, while the main soft
                                            // starters branch uses GetAutomation_SoftStartList.
                                            // The two must not be swapped.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objSoftStarterAccDB.GetAutomation_SoftStartersList().Count() == 0
                                                || tempobjserver.ItemCount != (objSoftStarterAccDB.GetAutomation_SoftStartersList().Count()))
                                            {
                                                // Connectivity is checked again just before
                                                // fetching, because it can change after
                                                // GetSyncUpdatedList. The refreshed value stays in
                                                // IsInternetConnected after this handler ends.
                                                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                                                if (IsInternetConnected == true)
                                                {
                                                    // The fetch goes to GetSoftStartersAcc on the
                                                    // automation service.
                                                    if (objAutomationWebServiceCall.GetSoftStartersAcc().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    // Only here and in Soft Starters can this else
                                                    // follow directly from a connection loss detected by
                                                    // the re-check above. The label is set, and
                                                    // SoftStartersView is still pushed.
                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The accessories child opens SoftStartersView, while
                                            // "Soft Starters" opens SoftStart. The view names do
                                            // not follow the child names.
                                            Navigation.PushAsync(new SoftStartersView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new SoftStartersView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no Automation_SoftStartersAcc row,
                                        // so the page opens without a download.
                                        Navigation.PushAsync(new SoftStartersView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new SoftStartersView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new SoftStartersView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new SoftStartersView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Soft Starters")
                    {
                        // Exact matching keeps this branch separate from "Soft Starters Acc"
                        // above; each has its own sync key.
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStarters");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStarters");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The same three-way test is applied to the soft
                                            // starter table.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objSoftStarterDB.GetAutomation_SoftStartList().Count() == 0
                                                || tempobjserver.ItemCount != (objSoftStarterDB.GetAutomation_SoftStartList().Count()))
                                            {
                                                // As in the accessories branch, connectivity is read
                                                // again here, so a connection lost during the sync
                                                // check shows the offline label instead of
                                                // attempting the fetch.
                                                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetSoftStarters on objAutomationWebServiceCall
                                                    // downloads the main soft starter table;
                                                    // objSoftStarterDB supplied the count it is compared
                                                    // with.
                                                    if (objAutomationWebServiceCall.GetSoftStarters().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // SoftStart opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new SoftStart());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new SoftStart());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no Automation_SoftStarters row, so
                                        // SoftStart is pushed with no comparison.
                                        Navigation.PushAsync(new SoftStart());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new SoftStart());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new SoftStart());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new SoftStart());
                        }
                    }

                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "ELR/CBCT")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child "ELR/CBCT" maps to PanelAcc_SM_ELRCBCT; the slash
                                    // is part of the matched name.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_ELRCBCT");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_ELRCBCT");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The local count comes from objELRCBCT_DB. Any
                                            // mismatch with the server's ItemCount triggers
                                            // GetAllELRCBCTList.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objELRCBCT_DB.GetELRCBCTList().Count() == 0
                                                || tempobjserver.ItemCount != (objELRCBCT_DB.GetELRCBCTList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server date later, fetch returns true,
                                                    // but the table still holds fewer rows than
                                                    // ItemCount: the sync row is written, and on the
                                                    // next tap the count test triggers another download.
                                                    if (objPanelAccWebServiceCall.GetAllELRCBCTList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // ELRCBCTView opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new ELRCBCTView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new ELRCBCTView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_SM_ELRCBCT row, so
                                        // ELRCBCTView opens without a download.
                                        Navigation.PushAsync(new ELRCBCTView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ELRCBCTView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ELRCBCTView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new ELRCBCTView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Frequency & Temp")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child "Frequency & Temp" maps to the key
                                    // PanelAcc_SM_Frequency, including the ampersand in the
                                    // matched name.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_Frequency");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_Frequency");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The local count comes from
                                            // objFrequencyAndTempratureDB.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().Count() == 0
                                                || tempobjserver.ItemCount != (objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server date later and an empty local
                                                    // table: both the date test and the empty test hold,
                                                    // one download runs, and if it returns true the sync
                                                    // row is written.
                                                    if (objPanelAccWebServiceCall.GetAllFrequencyAndTempList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // FrequncyAndTempratureView opens after the check,
                                            // whether or not a refresh ran.
                                            Navigation.PushAsync(new FrequncyAndTempratureView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new FrequncyAndTempratureView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_SM_Frequency row, so
                                        // FrequncyAndTempratureView is pushed with no comparison.
                                        Navigation.PushAsync(new FrequncyAndTempratureView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FrequncyAndTempratureView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FrequncyAndTempratureView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new FrequncyAndTempratureView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Voltage")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The child "Voltage" maps to PanelAcc_SM_VoltageMonitor;
                                    // objVoltageMonitoringDB provides the count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_VoltageMonitor");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_SM_VoltageMonitor");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // With equal dates and equal counts, no fetch runs and
                                            // the page shows the stored rows.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objVoltageMonitoringDB.GetVoltageMonitoringDBList().Count() == 0
                                                || tempobjserver.ItemCount != (objVoltageMonitoringDB.GetVoltageMonitoringDBList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetAllVoltageMonitoringList on
                                                    // objPanelAccWebServiceCall downloads the voltage
                                                    // table.
                                                    if (objPanelAccWebServiceCall.GetAllVoltageMonitoringList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // VoltageMonitoringView opens after the check, whether
                                            // or not a refresh ran.
                                            Navigation.PushAsync(new VoltageMonitoringView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new VoltageMonitoringView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_SM_VoltageMonitor row,
                                        // so VoltageMonitoringView opens without a download.
                                        Navigation.PushAsync(new VoltageMonitoringView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new VoltageMonitoringView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new VoltageMonitoringView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new VoltageMonitoringView());
                        }
                    }
                    //timers
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "Timers")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();

                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_Timer_Timers keys the timer table;
                                    // objPannelAcc_TimersDB provides the local count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_Timers");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_Timers");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The timer table is compared on its own, and the
                                            // EM1000 timer data below has a separate sync row.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objPannelAcc_TimersDB.GetTimersList().Count() == 0
                                                || tempobjserver.ItemCount != (objPannelAcc_TimersDB.GetTimersList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server ItemCount 5, local 5, server date
                                                    // later by any amount: the date test alone triggers
                                                    // GetAllPanelTimerList.
                                                    if (objPanelAccWebServiceCall.GetAllPanelTimerList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // Timers_Timer opens after the check, whether or not a
                                            // refresh ran.
                                            Navigation.PushAsync(new Timers_Timer());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new Timers_Timer());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Timer_Timers row, so
                                        // Timers_Timer is pushed with no comparison.
                                        Navigation.PushAsync(new Timers_Timer());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Timers_Timer());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Timers_Timer());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new Timers_Timer());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "EM1000")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();

                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_Timer_EM1000 keys this table; objPannelAcc_EM1000DB
                                    // provides the local count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_EM1000");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Timer_EM1000");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // An empty EM1000 table or a count that differs from
                                            // the server's ItemCount triggers a re-fetch.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objPannelAcc_EM1000DB.GetEM1000List().Count() == 0
                                                || tempobjserver.ItemCount != (objPannelAcc_EM1000DB.GetEM1000List().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: equal dates, server ItemCount 10, local
                                                    // 0: the empty test triggers the download. If it
                                                    // returns true nothing is written, and the next tap
                                                    // compares 10 with the new local count.
                                                    if (objPanelAccWebServiceCall.GetAllPanelEM1000List().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // The EM1000 page opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new EM1000());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new EM1000());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_Timer_EM1000 row, so
                                        // EM1000 opens without a download.
                                        Navigation.PushAsync(new EM1000());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new EM1000());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new EM1000());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new EM1000());
                        }
                    }
                    // Rotary Switches
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "AC Rotary Switches")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_RS_ACRotary keys the AC rotary table;
                                    // objRS_ACRotrayDB provides its count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_ACRotary");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_ACRotary");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The AC and DC rotary tables each have their own sync
                                            // row, so refreshing one does not mark the other as
                                            // current.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objRS_ACRotrayDB.GetRS_ACRotaryList().Count() == 0
                                                || tempobjserver.ItemCount != (objRS_ACRotrayDB.GetRS_ACRotaryList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // GetAllACRotaryList downloads only the AC rotary
                                                    // table; the DC rotary table is refreshed from its
                                                    // own branch below.
                                                    if (objPanelAccWebServiceCall.GetAllACRotaryList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // RS_ACRotaryView opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new RS_ACRotaryView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new RS_ACRotaryView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_RS_ACRotary row, so
                                        // RS_ACRotaryView is pushed with no comparison.
                                        Navigation.PushAsync(new RS_ACRotaryView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new RS_ACRotaryView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new RS_ACRotaryView());
                            }
                        }
                        else
                        {
                            Navigation.PushAsync(new RS_ACRotaryView());
                        }
                    }
                    else if (objTempSubFamilyChildTable.SubFamilyChildName == "DC Rotary Switches")
                    {
                        if (IsInternetConnected == true)
                        {
                            await GetSyncUpdatedList();
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0)
                            {
                                if (lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // PanelAcc_RS_DCRotary keys the DC rotary table;
                                    // objRS_DCRotaryDB provides its count.
                                    var tempobj = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_DCRotary");
                                    var tempobjserver = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_RS_DCRotary");
                                    if (tempobjserver != null)
                                    {
                                        if (tempobj != null)
                                        {
                                            // The same three-way staleness test applies to the DC
                                            // rotary table.
                                            if (tempobjserver.UpdatedDate > tempobj.UpdatedDate || objRS_DCRotaryDB.GetRS_DCRotaryList().Count() == 0
                                                || tempobjserver.ItemCount != (objRS_DCRotaryDB.GetRS_DCRotaryList().Count()))
                                            {
                                                if (IsInternetConnected == true)
                                                {
                                                    // Example: server ItemCount 7, local 7, equal dates:
                                                    // the condition is false, so RS_DCRotaryView is
                                                    // pushed at once with no download.
                                                    if (objPanelAccWebServiceCall.GetAllDCRotaryList().Result && tempobjserver.UpdatedDate > tempobj.UpdatedDate)
                                                    {
                                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(tempobjserver);
                                                    }
                                                }
                                                else
                                                {

                                                    xNoInterConnectionlbl.IsVisible = true;
                                                }
                                            }
                                            // RS_DCRotaryView opens after the check, whether or
                                            // not a refresh ran.
                                            Navigation.PushAsync(new RS_DCRotaryView());
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new RS_DCRotaryView());
                                        }
                                    }
                                    else
                                    {
                                        // The server list has no PanelAcc_RS_DCRotary row, so the
                                        // page opens without a download.
                                        Navigation.PushAsync(new RS_DCRotaryView());
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new RS_DCRotaryView());
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new RS_DCRotaryView());
                            }
                        }
                        else
                        {
                            // Offline at the start of the last branch: the DC rotary page is
                            // pushed without a server call, and the loading dialog is hidden right
                            // after.
                            Navigation.PushAsync(new RS_DCRotaryView());
                        }
                    }
                    // This runs after every branch, including when no child name matched. The
                    // navigation started above is not awaited, so the dialog is hidden while the
                    // new page may still be loading.
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception exec)
            {
                // The declaring type is the name written to the log's method-name field. Inside an
                // async method, this is the compiler-generated state machine type.
                string methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Failures are only logged, and no message is shown to the user. The loading
                // dialog is closed by the using block when the exception leaves it, but the grid
                // disabled at the start of this handler is not re-enabled here.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name
                        , methodname
                        , exec.Message
                        , exec.StackTrace
                        , Convert.ToString(exec.InnerException)
                        );
            }



        }
    }
}
