/*
 * Handles a tap on a sub-family tile. It looks up the tapped ProductSubFamily row and shows a
 * loading dialog. Then it either opens one selection page or fills child items on this page. For
 * most sub-families that open a page, it first compares that table's local sync row with the
 * server's row. When the local table is older, empty, or short of rows, it fetches the table again
 * before pushing the page. The local sync rows and the connectivity state are each read once per
 * tap, and the server list is read only after each branch awaits GetSyncUpdatedList. State passes
 * between the steps through shared members such as IsInternetConnected, lstSyncDataFromServer,
 * xNoInterConnectionlbl and Maingrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using CyleRa.Model;
using CyleRa.Model.SyncDataModel;
using ControlGear = CyleRa.View.Selection.ControlGear;
using Agri_Products = CyleRa.View.Selection.Agri_Products;
using EMS = CyleRa.View.Selection.EMS;
using FDP = CyleRa.View.Selection.FDP;
using Panel_Acc = CyleRa.View.Selection.Panel_Acc;
using MeldaNix.ViewModels;
using CyleRa.Model.ControlGear;
using CyleRa.Model.EMSModel;
using CyleRa.Model.FDP;
using Automation = CyleRa.View.Selection.Automation;
using PQS = CyleRa.View.Selection.PQS;
using PowerGear = CyleRa.View.Selection.PowerGear;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// Tap handler for a sub-family tile. The tap parameter is the sub-family id. Together with
        /// FamilyNameTemp it picks one ProductSubFamily row. That row's FamilyName, then its
        /// ReferenceTableName or SubFamilyName, decides which selection page opens or which child
        /// items are filled.
        /// </summary>
        public async void OnSubFamImageTap(object sender, EventArgs args)
        {
            // The grid is disabled so a second tap cannot start another lookup and push while this
            // one runs. Nothing in this method sets it back to enabled.
            Maingrid.IsEnabled = false;
            // Each SyncDataFromDBModel row is matched to a product table by its SyncTableName and
            // compared by UpdatedDate. The branches below read ItemCount only from the server's
            // row. The local count is taken by querying the product table itself, so the local
            // sync row never has to hold a count of its own for the refresh decision to work.
            List<SyncDataFromDBModel> lstSyncDataFromDBModel = new List<SyncDataFromDBModel>();
            var mySubCatalogView = new MySubCatalogView();
            // The local sync metadata is read once, before any branch runs. Every branch compares
            // against this snapshot, even after UpdateSyncDataFromDBModel writes a newer row.
            lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
            // Convert.ToString gives an empty string for a null Parameter rather than throwing, so
            // the lookup below still runs.
            var subCatID = Convert.ToString(((TappedEventArgs)args).Parameter);
            // The connectivity result is taken once here and reused by every branch. Only the HMI
            // and PLC branches read it again before fetching.
            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
            ProductSubFamily objProductSubFamily =new ProductSubFamily();
            // These lines sit outside the try block. An exception here escapes the async void
            // handler instead of reaching the error log below.
            objProductSubFamily = objSubProductFamilyDB.GetProductSubFamily(subCatID, FamilyNameTemp);
            // The try covers the dialog, every branch and the HideLoading call. If a database
            // query, web call or .Result wait inside any branch throws, control jumps to the catch
            // at the bottom. That tap then skips both its push and the explicit HideLoading call,
            // and the dialog is closed only by the using block's disposal.
            try
            {
                // The dialog is shown inside a using block, so it is disposed on every exit:
                // normal completion, the early return in the Isolators branch, or an exception.
                using (var dialog = UserDialogs.Instance.Loading("Please Wait..", null, null, true))
                {
                    // A null sub-family fails here with a NullReferenceException. Because this
                    // line is inside the try, the exception is caught and logged, and no page
                    // opens.
                    dialog.Title = objProductSubFamily.SubFamilyName + "...";
                    // Awaiting the delay yields the UI thread, so the dialog and its title can
                    // draw before the synchronous database and service calls below hold the
                    // thread.
                    await Task.Delay(500);

                    //PQS
                    if (objProductSubFamily.FamilyName=="PQS")
                    {
                        // Branches are chosen by ReferenceTableName, and that string also serves
                        // as the SyncTableName key, so both must stay spelled the same.
                        if (objProductSubFamily.ReferenceTableName == "PQS_Reactor")
                        {
                            // IsInternetConnected was read before the 500 ms delay above, so a
                            // connection that drops while the dialog is showing is still treated
                            // as online here. In that case GetSyncUpdatedList and possibly a fetch
                            // run anyway. Anything they throw goes to the catch below rather than
                            // to the offline push further down.
                            if (IsInternetConnected)
                            {
                                // GetSyncUpdatedList is called before lstSyncDataFromServer is
                                // read, so that list reflects this tap and not a previous one.
                                await GetSyncUpdatedList();
                                // If either list is null or empty, the comparison is skipped and
                                // the page opens with whatever the local table already holds.
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // FirstOrDefault takes the first match, so if a table name
                                    // appears twice, only the first row counts. A missing row
                                    // gives null and skips the refresh.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_Reactor");
                                    // lstSyncDataFromServer is not declared in this method, so the
                                    // server row comes from a member list read after this branch's
                                    // await. The local row comes from the snapshot read before the
                                    // dialog appeared. The two rows are therefore taken at
                                    // different moments of the same tap.
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_Reactor");

                                    // Both rows must exist because the comparison below reads
                                    // UpdatedDate from each side. If the server lists this table
                                    // but the local snapshot has no row for it, or the reverse,
                                    // the else branch opens the page without fetching. This
                                    // happens even when the local product table is empty, so a
                                    // local sync row must exist before this branch can ever
                                    // refresh the table.
                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // The local table is queried twice, once for the non-empty
                                        // test and once for the count. For example, server date
                                        // equal to local date, server ItemCount 120 and a local
                                        // count of 118 fails this test and triggers a refetch. An
                                        // empty local table also always refetches, whatever the
                                        // dates say.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objReactorDB.GetReactors().Count() != 0) && ((syncDataFromServer.ItemCount == objReactorDB.GetReactors().Count())))
                                        {
                                        }
                                        else
                                        {
                                            // The local sync row is overwritten only when the
                                            // server date is newer. A refetch caused only by a
                                            // count mismatch or an empty table leaves the stored
                                            // date unchanged.
                                            // This test repeats the outer one. IsInternetConnected
                                            // is not reassigned between them in this branch, so
                                            // the label below shows only if the value changes
                                            // elsewhere.
                                            if (IsInternetConnected)
                                            {
                                                // The fetch's result is waited for with .Result, so
                                                // the page below sees the rows it stored.
                                                if (objPQSWebServiceCall.GetAllReactorDataList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    // The metadata is written only once the fetch
                                                    // stored the server's rows. If the fetch fails,
                                                    // the local date stays older, so a later tap
                                                    // retries.
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                // The label is made visible on this page and the
                                                // push below still runs. The user therefore lands on
                                                // ReactorView with whatever rows the local table
                                                // holds. No statement in this method sets the label
                                                // back to hidden.
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // PushAsync is not awaited, so the method moves on to
                                        // HideLoading without waiting for the page transition to
                                        // finish.
                                        Navigation.PushAsync(new PQS.ReactorView(), true);

                                    }
                                    else
                                    {
                                        // No matching sync row on one side means no refresh
                                        // decision can be made, so the page opens with the local
                                        // data.
                                        Navigation.PushAsync(new PQS.ReactorView(), true);
                                    }
                                }
                                else
                                {
                                    // Empty or missing sync lists lead to the same result: the
                                    // page opens with local data only.
                                    Navigation.PushAsync(new PQS.ReactorView(), true);
                                }
                            }
                            else
                            {
                                // When offline, no sync check runs, and the page shows whatever
                                // the local table holds.
                                Navigation.PushAsync(new PQS.ReactorView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "PQS_Capacitor")
                        {
                            // PQS_Capacitor follows the Reactor pattern with its own parts.
                            // objCapacitorDB.GetCapacitorlist() supplies the local count,
                            // objPQSWebServiceCall.GetALLCapacitorList() does the fetch, and
                            // PQS.CapacitorView is pushed on every exit of this branch, fetched or
                            // not.
                            if (IsInternetConnected)
                            {
                                // The same sync rule is applied with the key "PQS_Capacitor" and
                                // the capacitor table.
                                await GetSyncUpdatedList();
                                // The four tests run left to right and && stops at the first false
                                // one, so Count is never read on a null list. For example, a local
                                // snapshot of 30 rows with a server list of 0 rows fails the last
                                // test. That tap goes straight to the push in the outer else, with
                                // no lookup and no table query.
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The local row comes from the snapshot taken at the top of
                                    // this tap. A sync row written by an earlier tap is seen here
                                    // because the snapshot is read again on each tap. A row
                                    // written later in this same tap is not seen.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_Capacitor");
                                    // String == is an ordinal, case-sensitive comparison. A server
                                    // row named with different casing or a trailing space
                                    // therefore gives null here, and the branch opens
                                    // CapacitorView without any sync check or fetch.
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_Capacitor");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // For example, server ItemCount 40 with 40 local rows and
                                        // an older server date means no fetch. With 0 local rows
                                        // there is always a fetch.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCapacitorDB.GetCapacitorlist().Count() != 0) && ((syncDataFromServer.ItemCount == objCapacitorDB.GetCapacitorlist().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The left operand always runs once this line is
                                                // reached, so the fetch happens whether or not the
                                                // server date is newer. The date test only decides
                                                // whether the sync row is then replaced. Example:
                                                // equal dates, ItemCount 40 and a local count of 38.
                                                // The fetch runs and returns true, but the date test
                                                // is false, so the stored date stays as it was.
                                                if (objPQSWebServiceCall.GetALLCapacitorList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    // After this write, the local sync row for
                                                    // PQS_Capacitor holds the server's row. On the next
                                                    // tap, if the server row is unchanged, the dates are
                                                    // equal and only the empty-table test or the count
                                                    // test can start another fetch.
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // The push sits after the if/else, so CapacitorView opens
                                        // whether the table was current, was fetched, or the fetch
                                        // returned false. A false result only leaves the local
                                        // table and its sync row as they were before the tap.
                                        Navigation.PushAsync(new PQS.CapacitorView(), true);

                                    }
                                    else
                                    {
                                        // This exit is taken when both lists have rows but at
                                        // least one of them has no row named PQS_Capacitor. The
                                        // page opens on local data, and neither the product table
                                        // nor the sync row is touched.
                                        Navigation.PushAsync(new PQS.CapacitorView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PQS.CapacitorView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new PQS.CapacitorView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "PQS_TSM")
                        {
                            // For PQS_TSM, objTSMDB.GetTSMList() gives the local count,
                            // objPQSWebServiceCall.GetALLTSMList() does the fetch, and PQS.TSMView
                            // is the page pushed on all four exits of this branch.
                            if (IsInternetConnected)
                            {
                                // Same sync rule, keyed on "PQS_TSM".
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_TSM");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_TSM");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // The date test runs first. If the server date is newer,
                                        // the whole condition is false without touching the TSM
                                        // table, and the fetch path is taken. If the dates pass,
                                        // GetTSMList() runs once for the non-empty test and again
                                        // for the count test. For example, a local count of 15
                                        // against ItemCount 15 with an older server date skips the
                                        // fetch.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objTSMDB.GetTSMList().Count() != 0) && ((syncDataFromServer.ItemCount == objTSMDB.GetTSMList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // GetALLTSMList is waited on synchronously through
                                                // .Result while the loading dialog shows. If it
                                                // faults, the exception comes out of this line and
                                                // the catch at the bottom logs it, so TSMView is not
                                                // opened on that tap.
                                                if (objPQSWebServiceCall.GetALLTSMList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // The fetch above has finished by the time this line runs,
                                        // so any rows it stored are already in the table when the
                                        // push starts.
                                        Navigation.PushAsync(new PQS.TSMView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PQS.TSMView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PQS.TSMView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new PQS.TSMView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "PQS_AHF")
                        {
                            // For PQS_AHF, objAHFDB.GetAHFList() gives the local count,
                            // GetALLAHFList() is the fetch, and AHFView is the page opened on all
                            // four exits of this branch.
                            if (IsInternetConnected)
                            {
                                // Same sync rule, keyed on "PQS_AHF".
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_AHF");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_AHF");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example with both rows found: equal dates, server
                                        // ItemCount 0 and an empty local AHF table. The non-empty
                                        // test fails, so the fetch runs even though the server
                                        // itself reports no items. With equal dates the sync row
                                        // is not rewritten afterwards, so the next tap does the
                                        // same.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objAHFDB.GetAHFList().Count() != 0) && ((syncDataFromServer.ItemCount == objAHFDB.GetAHFList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // If GetALLAHFList returns false, && skips the date
                                                // test and the sync-row write. The next tap then
                                                // sees the same older local date and tries the fetch
                                                // again, until a fetch succeeds.
                                                if (objPQSWebServiceCall.GetALLAHFList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new PQS.AHFView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PQS.AHFView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PQS.AHFView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new PQS.AHFView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "PQS_APFCRelay")
                        {
                            // APFC relays follow the same pattern.
                            // objAPFCRelayDB.GetAPFC_RelayList() counts the local rows and
                            // objPQSWebServiceCall.GetALLAPFCRelayList() fetches them again.
                            if (IsInternetConnected)
                            {
                                // Same sync rule, keyed on "PQS_APFCRelay".
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_APFCRelay");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_APFCRelay");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older than the local one, ItemCount
                                        // 12, and GetAPFC_RelayList returns 12 rows. All three
                                        // tests pass, the empty block runs, and APFC_RelayView
                                        // opens without a fetch. With 11 local rows the count test
                                        // fails and the fetch runs.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objAPFCRelayDB.GetAPFC_RelayList().Count() != 0) && ((syncDataFromServer.ItemCount == objAPFCRelayDB.GetAPFC_RelayList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objPQSWebServiceCall.GetALLAPFCRelayList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // Every exit of this branch pushes APFC_RelayView. The
                                        // exits differ only in whether a fetch and a sync-row
                                        // write happened first.
                                        Navigation.PushAsync(new PQS.APFC_RelayView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PQS.APFC_RelayView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PQS.APFC_RelayView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new PQS.APFC_RelayView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "PQS_CapacitorDutyContactor")
                        {
                            // For PQS_CapacitorDutyContactor, objCapacitorDutyContactorDB counts
                            // the local rows, GetALLCapacitorDutyContactorList fetches them, and
                            // CapacitorDutyContactorView is the page.
                            if (IsInternetConnected)
                            {
                                // Same sync rule, keyed on "PQS_CapacitorDutyContactor".
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PQS_CapacitorDutyContactor");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PQS_CapacitorDutyContactor");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // A local date later than the server's still leads to a
                                        // fetch when the counts differ. Example: server ItemCount
                                        // 25 and a local count of 27 fail the equality test, so
                                        // the fetch runs. Because the server date is not newer,
                                        // the sync row is not replaced afterwards.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().Count() != 0) && ((syncDataFromServer.ItemCount == objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The fetch result controls the sync-row write. True
                                                // with a newer server date writes the row. True with
                                                // an equal or older date leaves the row. False
                                                // leaves the row whatever the dates are.
                                                if (objPQSWebServiceCall.GetALLCapacitorDutyContactorList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new PQS.CapacitorDutyContactorView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PQS.CapacitorDutyContactorView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new PQS.CapacitorDutyContactorView(), true);
                                }
                            }
                            else
                            {
                                // With no connection at the top of the method,
                                // CapacitorDutyContactorView opens at once, and neither
                                // GetSyncUpdatedList nor any table query runs.
                                Navigation.PushAsync(new PQS.CapacitorDutyContactorView(), true);
                            }
                        }
                        

                    }
                    // This is a separate if, not an else-if. A PQS sub-family is therefore also
                    // tested against this chain, and matches none of its names.
                    if (objProductSubFamily.FamilyName == "Powergear")
                    {
                       
                        // PowerGear branches pass the same sync rule through
                        // objPowerGearWebServiceCall. Each branch keys on its ReferenceTableName.
                        if (objProductSubFamily.ReferenceTableName == "PowerGear_SDF")
                        {

                                            // PowerGear_SDF uses the shared decision:
                                            // objSDFDB.GetSDFList() for the local count,
                                            // objPowerGearWebServiceCall.GetAllPowerGear_SDFList()
                                            // for the fetch, and PowerGear.SDFView as the page.
                                            // IsInternetConnected here is the value taken at the
                                            // top of the method, and no PowerGear branch reads it
                                            // again.
                                            if (IsInternetConnected)
                {
                await GetSyncUpdatedList();
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SDF");
                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SDF");

                    // If the server list has an SDF row but the local snapshot does not, this test
                    // fails. SDFView then opens without a fetch, even if objSDFDB holds no rows at
                    // all.
                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                    {
                        // A refresh happens when the server date is newer, when the local SDF
                        // table is empty, or when its count differs from the server's ItemCount.
                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSDFDB.GetSDFList().Count() != 0) && ((syncDataFromServer.ItemCount == objSDFDB.GetSDFList().Count())))
                        {
                        }
                        else
                        {
                            // Example: the local sync date is older than the server's, the SDF
                            // table has 300 rows, and ItemCount is 300. The date test fails, so
                            // this else runs. GetAllPowerGear_SDFList is waited on, and if it
                            // returns true the newer server row replaces the local sync row.
                            if (IsInternetConnected)
                            {
                                // This fetch runs only after the comparison above failed. An
                                // up-to-date table never reaches the network here.
                                if (objPowerGearWebServiceCall.GetAllPowerGear_SDFList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                }
                            }
                            else
                            {
                                xNoInterConnectionlbl.IsVisible = true;
                            }

                        }
                        // SDFView opens after the comparison and any fetch have finished, on every
                        // path through this inner block.
                        Navigation.PushAsync(new PowerGear.SDFView(), true);

                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.SDFView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.SDFView(), true);
                }
            }
            else
            {
                // Offline at the top of the method, the SDF page opens with the local table as it
                // is, and no server list is requested.
                Navigation.PushAsync(new PowerGear.SDFView(), true);
            }

                                    }
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_Fuses")
                                    {
                                        // Fuses use objFUSESDB.GetFuseList() for the local count
                                        // and objPowerGearWebServiceCall.GetAllPowergearFuseList()
                                        // for the fetch. The rest of the decision matches the SDF
                                        // branch, and PowerGear.FusesView is pushed on all exits.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PowerGear_Fuses".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_Fuses");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_Fuses");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: equal dates, a local fuse count of 0 and ItemCount 0. The
                            // non-empty test fails, so GetAllPowergearFuseList runs even though
                            // both counts agree. With equal dates the sync row stays as it was
                            // afterwards.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objFUSESDB.GetFuseList().Count() != 0) && ((syncDataFromServer.ItemCount == objFUSESDB.GetFuseList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    // This fetch runs only after the comparison failed and only
                                    // while the captured connectivity value is true. The date test
                                    // on the right is reached only when the fetch returns true.
                                    if (objPowerGearWebServiceCall.GetAllPowergearFuseList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // FusesView is pushed whether or not the fetch succeeded. A failed
                            // fetch leaves the local fuse rows and their sync row as they were.
                            Navigation.PushAsync(new PowerGear.FusesView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.FusesView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.FusesView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.FusesView(), true);
                }

                                    }

                                    //Changeover
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_Changeover")
                                    {
                                        // Changeover uses objChangeoverDB.GetChangeoverList() for
                                        // the count, GetAllPowergear_ChangeoverList() for the
                                        // fetch, and PowerGear.ChangeoverView as the page on all
                                        // exits.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PowerGear_Changeover".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_Changeover");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_Changeover");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: server date older than the local one by a week, ItemCount
                            // 60, and 59 local rows. The date and non-empty tests pass but the
                            // counts differ, so the fetch runs. Because the server date is not
                            // newer, UpdateSyncDataFromDBModel is skipped even when the fetch
                            // succeeds.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objChangeoverDB.GetChangeoverList().Count() != 0) && ((syncDataFromServer.ItemCount == objChangeoverDB.GetChangeoverList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    if (objPowerGearWebServiceCall.GetAllPowergear_ChangeoverList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // The push follows the comparison block, so the Changeover page opens
                            // once per tap on this path, whatever the fetch returned.
                            Navigation.PushAsync(new PowerGear.ChangeoverView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.ChangeoverView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.ChangeoverView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.ChangeoverView(), true);
                }

                                    }

                                    //ATC
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_ATC")
                                    {
                                        // ATC uses objATCDb.GetPowerGear_ATC() for the local
                                        // count, objPowerGearWebServiceCall.GetAllATCList() for
                                        // the fetch, and PowerGear.ATCView as the page.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PowerGear_ATC".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_ATC");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_ATC");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // objATCDb.GetPowerGear_ATC() is called up to twice on this line: once
                            // for the non-empty test and once for the count. Both calls happen
                            // only when the dates already pass, so a newer server date skips both.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objATCDb.GetPowerGear_ATC().Count() != 0) && ((syncDataFromServer.ItemCount == objATCDb.GetPowerGear_ATC().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    if (objPowerGearWebServiceCall.GetAllATCList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // ATCView opens after any fetch, so rows stored by a successful
                            // GetAllATCList call are already in place when the push starts.
                            Navigation.PushAsync(new PowerGear.ATCView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.ATCView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.ATCView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.ATCView(), true);
                }

                                    }

                                    //Enclosed ATS
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_EnclosedATS")
                                    {
                                        // Enclosed ATS uses objEnclosedATSDb.GetEnclosedATSModel()
                                        // for the local count and PowerGear.EnclosedATSView as the
                                        // page on every exit of this branch.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PowerGear_EnclosedATS". The fetch method
                        // called below is GetEnclosedATCList.
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_EnclosedATS");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_EnclosedATS");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: server date newer by one day and a local table of 0 rows.
                            // The first test fails, so the table is not even queried and the fetch
                            // runs. If it returns true, the newer server row is written, and the
                            // next tap compares equal dates and counts.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objEnclosedATSDb.GetEnclosedATSModel().Count() != 0) && ((syncDataFromServer.ItemCount == objEnclosedATSDb.GetEnclosedATSModel().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    // Whatever the fetch returns, EnclosedATSView is pushed next.
                                    // A false result only means the stored sync date stays older,
                                    // so the next tap with the same server row takes this fetch
                                    // path again.
                                    if (objPowerGearWebServiceCall.GetEnclosedATCList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            Navigation.PushAsync(new PowerGear.EnclosedATSView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.EnclosedATSView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.EnclosedATSView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.EnclosedATSView(), true);
                }

                                    }

                                    //Switch Disconnectors (Isolators)
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_SwitchDisconect")
                                    {
                                        // Switch disconnectors use
                                        // objSwitchDisconnectDb.GetSwitchDisconnectModelList() for
                                        // the count and
                                        // objPowerGearWebServiceCall.GetAllSwithDisconnectorsList()
                                        // for the fetch.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // The key string "PowerGear_SwitchDisconect" must match the server's sync
                        // table name exactly, including its spelling.
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SwitchDisconect");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SwitchDisconect");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: equal dates, 80 local rows and ItemCount 80. All three
                            // tests pass, no fetch runs, and the page opens at once. With
                            // ItemCount 81 the fetch runs, but the sync row is not rewritten
                            // because the dates are equal.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSwitchDisconnectDb.GetSwitchDisconnectModelList().Count() != 0) && ((syncDataFromServer.ItemCount == objSwitchDisconnectDb.GetSwitchDisconnectModelList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    if (objPowerGearWebServiceCall.GetAllSwithDisconnectorsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // The page class pushed here is PowerGear.SwitchDisconect, spelled the
                            // same way as the sync key above.
                            Navigation.PushAsync(new PowerGear.SwitchDisconect(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.SwitchDisconect(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.SwitchDisconect(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.SwitchDisconect(), true);
                }

                                    }
                                    else if (objProductSubFamily.ReferenceTableName == "PowerGear_SparesAcc")
                                    {

                                        // Spares and accessories use
                                        // objPGSpares.GetSparesAccModelList() for the count,
                                        // objPowerGearWebServiceCall.GetAllSparesAcc() for the
                                        // fetch, and PowerGear.PG_SparesAcc as the page.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PowerGear_SparesAcc".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PowerGear_SparesAcc");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PowerGear_SparesAcc");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: the server date equals the local one, ItemCount 140, and
                            // GetSparesAccModelList returns 140 rows. All three tests hold, so no
                            // fetch is made. An empty local table would fail the middle test and
                            // start a fetch.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objPGSpares.GetSparesAccModelList().Count() != 0) && ((syncDataFromServer.ItemCount == objPGSpares.GetSparesAccModelList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    if (objPowerGearWebServiceCall.GetAllSparesAcc().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // PG_SparesAcc is pushed on this path whatever happened in the
                            // comparison block above.
                            Navigation.PushAsync(new PowerGear.PG_SparesAcc(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new PowerGear.PG_SparesAcc(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new PowerGear.PG_SparesAcc(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new PowerGear.PG_SparesAcc(), true);
                }

                                    }
                                    else if (objProductSubFamily.SubFamilyName== "ACB")
                                    {
                                        // ACB and MCCB are matched by SubFamilyName and fill child
                                        // items on this page. No sync check or navigation happens
                                        // for them.
                                        FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill ACB Child Items
                                    }

                                    else if (objProductSubFamily.SubFamilyName=="MCCB")
                                    {
                                        // MCCB, like ACB, is checked only after every PowerGear
                                        // ReferenceTableName case. A row named MCCB whose
                                        // ReferenceTableName equals one of those keys therefore
                                        // opens that page instead of filling child items. A
                                        // Powergear row that matches none of the cases only closes
                                        // the dialog.
                                        FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill MCCB Child Items
                                    }
                                    }
                    else if (objProductSubFamily.FamilyName == "Controlgear")
                    {
                        //MS/IS
                        if (objProductSubFamily.ReferenceTableName == "ControlGear_MotorStarters_IS")
                        {
                            // Controlgear branches are keyed by ReferenceTableName and fetch
                            // through objControlGearWebServiceCall. For
                            // ControlGear_MotorStarters_IS, the local count comes from
                            // objMS_ISDB.GetMS_ISList() and the page is ControlGear.MS_ISView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_MotorStarters_IS".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_MotorStarters_IS");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_MotorStarters_IS");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older than local, ItemCount 220,
                                        // and 220 local MS/IS rows. No fetch runs. If the local
                                        // table held 0 rows, the middle test would fail and the
                                        // fetch would run whatever the dates say.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objMS_ISDB.GetMS_ISList().Count() != 0) && ((syncDataFromServer.ItemCount == objMS_ISDB.GetMS_ISList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // GetALLMS_ISList is waited on here, and the sync
                                                // row is replaced only when it returns true and the
                                                // server date is strictly later than the local
                                                // snapshot's date.
                                                if (objControlGearWebServiceCall.GetALLMS_ISList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new ControlGear.MS_ISView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.MS_ISView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.MS_ISView(), true);
                                }
                            }
                            else
                            {
                                // Offline at the top of the method, MS_ISView opens straight away
                                // and no Controlgear table is queried.
                                Navigation.PushAsync(new ControlGear.MS_ISView(), true);
                            }
                        }
                        //MPCB
                        else if (objProductSubFamily.ReferenceTableName == "ControlGear_MPCB")
                        {
                            // MPCB uses objMPCBDB.GetMPCBList() for the count,
                            // objControlGearWebServiceCall.GetALLMPCBList() for the fetch, and
                            // ControlGear.MPCBView as the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_MPCB".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_MPCB");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_MPCB");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer, 95 local rows and ItemCount
                                        // 95. The date test alone fails the condition, so the
                                        // fetch runs even though the counts agree. After a true
                                        // result the newer server row is stored.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objMPCBDB.GetMPCBList().Count() != 0) && ((syncDataFromServer.ItemCount == objMPCBDB.GetMPCBList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A false result from GetALLMPCBList leaves the sync
                                                // row on its older date, so the same comparison
                                                // fails again on the next online tap.
                                                if (objControlGearWebServiceCall.GetALLMPCBList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new ControlGear.MPCBView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.MPCBView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.MPCBView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ControlGear.MPCBView(), true);
                            }
                        }
                        //OLR/Relay
                        else if (objProductSubFamily.ReferenceTableName == "ControlGear_OLR_Relay")
                        {
                            // OLR and relays use objOLR_RelayDB.GetOLR_RelayList() for the count,
                            // GetALLOLR_RelayList() for the fetch, and ControlGear.OLR_RelayView
                            // as the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_OLR_Relay".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_OLR_Relay");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_OLR_Relay");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 48 and 50 local rows.
                                        // The count test fails, so the fetch runs. Whether the
                                        // local table then holds 48 rows depends on what
                                        // GetALLOLR_RelayList stores, which this method does not
                                        // check.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objOLR_RelayDB.GetOLR_RelayList().Count() != 0) && ((syncDataFromServer.ItemCount == objOLR_RelayDB.GetOLR_RelayList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objControlGearWebServiceCall.GetALLOLR_RelayList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // OLR_RelayView opens after the comparison block on this
                                        // path, with any fetched rows already stored.
                                        Navigation.PushAsync(new ControlGear.OLR_RelayView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.OLR_RelayView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.OLR_RelayView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ControlGear.OLR_RelayView(), true);
                            }

                        }
                        //Accessories
                        else if (objProductSubFamily.ReferenceTableName == "ControlGear_Acc")
                        {
                            // Controlgear accessories use
                            // objControlGear_AccSql.GetControlGear_AccList() for the count,
                            // GetAllControlGearAccList() for the fetch, and
                            // ControlGear.ControlGear_AccView as the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_Acc".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_Acc");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_Acc");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, 0 local rows and ItemCount
                                        // 0. The non-empty test fails, so the fetch runs on every
                                        // such tap, because the local count can reach a non-zero
                                        // value only if the fetch stores rows.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objControlGear_AccSql.GetControlGear_AccList().Count() != 0) && ((syncDataFromServer.ItemCount == objControlGear_AccSql.GetControlGear_AccList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objControlGearWebServiceCall.GetAllControlGearAccList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // The accessories page is pushed once on this path, after
                                        // the inner fetch decision has finished.
                                        Navigation.PushAsync(new ControlGear.ControlGear_AccView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.ControlGear_AccView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.ControlGear_AccView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ControlGear.ControlGear_AccView(), true);
                            }
                        }
                        //MPCB Accessories
                        else if (objProductSubFamily.ReferenceTableName == "ControlGear_MPCBAcc")
                        {
                            // MPCB accessories use
                            // objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList() for the
                            // count and GetAllControlGearMPCBAccList() for the fetch.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_MPCBAcc".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_MPCBAcc");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_MPCBAcc");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: local date newer than the server's, ItemCount
                                        // 33 and 33 local rows. The condition holds, so no fetch
                                        // runs and ControlGear_MPCBAccView opens at once with the
                                        // existing rows.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().Count() != 0) && ((syncDataFromServer.ItemCount == objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objControlGearWebServiceCall.GetAllControlGearMPCBAccList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // ControlGear_MPCBAccView is pushed here after any fetch
                                        // on this path has completed.
                                        Navigation.PushAsync(new ControlGear.ControlGear_MPCBAccView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.ControlGear_MPCBAccView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.ControlGear_MPCBAccView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ControlGear.ControlGear_MPCBAccView(), true);
                            }
                        }
                        //"CGPM Spares"
                        else if (objProductSubFamily.ReferenceTableName == "ControlGear_Spares")
                        {
                            // Controlgear spares use
                            // objControlGear_SparesSql.GetControlGear_SparesModelList() for the
                            // count, GetAllControlGearSparesList() for the fetch, and
                            // ControlGear.ControlGear_SparesView as the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "ControlGear_Spares".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ControlGear_Spares");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ControlGear_Spares");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer by an hour and 70 local rows.
                                        // The first test fails, so the table is not queried and
                                        // the fetch runs. The sync row is then written only if the
                                        // fetch returns true.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objControlGear_SparesSql.GetControlGear_SparesModelList().Count() != 0) && ((syncDataFromServer.ItemCount == objControlGear_SparesSql.GetControlGear_SparesModelList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objControlGearWebServiceCall.GetAllControlGearSparesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // The spares page is pushed after the comparison block
                                        // whatever the fetch returned.
                                        Navigation.PushAsync(new ControlGear.ControlGear_SparesView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new ControlGear.ControlGear_SparesView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new ControlGear.ControlGear_SparesView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new ControlGear.ControlGear_SparesView(), true);
                            }
                        }
                        //Contactors
                        else if (objProductSubFamily.SubFamilyName == "Contactors")
                        {
                            // Contactors are matched by SubFamilyName, so they are reached only
                            // when no ReferenceTableName above matched first.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName);// Filling Contactors child items
                        }
                    }
                    else if (objProductSubFamily.FamilyName=="EMS")
                    {
                        // This EMS branch is selected by SubFamilyName "DPM", while the sync key
                        // is the fixed string "EMS_DPM".
                        if (objProductSubFamily.SubFamilyName=="DPM")
                        {
                            // For the DPM sub-family, the local count is read from
                            // objDPMPricingAppDB.GetDPMPricingAppList(), the fetch is
                            // objEMSWebServiceCall.GetALLDPMList(), and the page is
                            // DPMPricingAppView in the EMS.DPM namespace.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key here is not taken from ReferenceTableName, so
                                    // renaming the table means changing this literal.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "EMS_DPM");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "EMS_DPM");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 18 and 18 local DPM
                                        // rows. No fetch runs. If the server's ItemCount rises to
                                        // 19 while the date stays the same, the count test fails
                                        // and the fetch runs on that tap.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objDPMPricingAppDB.GetDPMPricingAppList().Count() != 0) && ((syncDataFromServer.ItemCount == objDPMPricingAppDB.GetDPMPricingAppList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The DPM sync row is replaced only after
                                                // GetALLDPMList returns true and the server date is
                                                // strictly newer than the snapshot's date.
                                                if (objEMSWebServiceCall.GetALLDPMList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new EMS.DPM.DPMPricingAppView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new EMS.DPM.DPMPricingAppView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new EMS.DPM.DPMPricingAppView(), true);
                                }
                            }
                            else
                            {
                                // Offline at the top of the method, DPMPricingAppView opens with
                                // the local DPM table and no sync list is requested.
                                Navigation.PushAsync(new EMS.DPM.DPMPricingAppView(), true);
                            }

                        }
                        else if (objProductSubFamily.SubFamilyName =="EMS")
                        {
                        }
                    }
                    else if (objProductSubFamily.FamilyName=="FDP")
                    {
                        //MCB
                        if (objProductSubFamily.ReferenceTableName == "FDP_MCB")
                        {
                            // FDP branches are keyed by ReferenceTableName and fetch through
                            // objFDPWebServicesCall. FDP_MCB counts its rows with
                            // objMCBDB.GetMCBList() and opens FDP.MCBView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // This key is matched exactly, without trimming, unlike the
                                    // Isolators branch below. A stored name with a trailing space
                                    // would give null here and skip the refresh.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_MCB");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_MCB");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer, 500 local MCB rows and
                                        // ItemCount 510. The date test already fails the
                                        // condition, so the fetch runs. If it returns true, the
                                        // newer server row becomes the local sync row.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objMCBDB.GetMCBList().Count() != 0) && ((syncDataFromServer.ItemCount == objMCBDB.GetMCBList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // If GetALLMCBList returns true but the dates are
                                                // equal, the table may have been refreshed while its
                                                // sync row stays the same.
                                                if (objFDPWebServicesCall.GetALLMCBList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.MCBView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.MCBView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.MCBView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.MCBView(), true);
                            }
                        }
                        //Isolators
                        else if (objProductSubFamily.ReferenceTableName == "FDP_Isolators")
                        {
                            // FDP_Isolators counts local rows with
                            // objIsolatorsDB.GetIsolatorsList() and fetches with
                            // objFDPWebServicesCall.GetALLIsolatorsList(). It is the one branch in
                            // this method whose inner offline path returns without pushing a page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // SyncTableNameLocal holds the key once, so both lookups below
                                    // use the same string. Calling Trim() on this literal leaves
                                    // it unchanged, since it has no surrounding spaces.
                                    var SyncTableNameLocal = "FDP_Isolators";
                                    // Both sides are trimmed before comparing, so a table name
                                    // stored with surrounding spaces still matches. A null
                                    // SyncTableName in either list would throw here.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName.Trim().Equals(SyncTableNameLocal.Trim()));
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName.Trim().Equals(SyncTableNameLocal.Trim()));

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, 64 local isolator rows and
                                        // ItemCount 64. No fetch runs and IsolatorsView opens. If
                                        // the local table were empty, the fetch would run instead.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objIsolatorsDB.GetIsolatorsList().Count() != 0) && ((syncDataFromServer.ItemCount == objIsolatorsDB.GetIsolatorsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // Only this branch can reach the return statement
                                                // below, so only here can a stale-table tap end
                                                // without a push. The outcome depends on the value
                                                // of IsInternetConnected at this point.
                                                if (objFDPWebServicesCall.GetALLIsolatorsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                                // Offline at this point means the method returns
                                                // without opening the Isolators page and without
                                                // calling HideLoading. The dialog is still closed
                                                // when the using block disposes it.
                                                return;
                                            }

                                        }
                                        // IsolatorsView is pushed after a fetch, or when the table
                                        // is current, but not after the inner offline return
                                        // above.
                                        Navigation.PushAsync(new FDP.IsolatorsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.IsolatorsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.IsolatorsView(), true);
                                }
                            }
                            else
                            {
                                // Being offline at the top of the method is handled differently
                                // from the inner offline path: here IsolatorsView opens with local
                                // data, and HideLoading runs as usual.
                                Navigation.PushAsync(new FDP.IsolatorsView(), true);
                            }
                        }

                        //RCCB
                        else if (objProductSubFamily.ReferenceTableName == "FDP_RCCB")
                        {
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // FDP_RCCB counts local rows with objRCCBDB.GetRCCBList(),
                                    // fetches with objFDPWebServicesCall.GetAllRCCBList(), and
                                    // opens FDP.RCCBView on every exit.
                                    var SyncTableNameLocal = "FDP_RCCB";
                                    // The local name is compared untrimmed, while the server name
                                    // is trimmed. A local row stored with padding therefore does
                                    // not match, and the refresh is skipped.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName.Equals(SyncTableNameLocal));
                                    // The server-side test uses == against the trimmed name, while
                                    // the local side uses Equals on the untrimmed one. Both are
                                    // ordinal, case-sensitive string comparisons.
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName.Trim() == "FDP_RCCB");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer and 22 local rows. The fetch
                                        // runs without the table being counted. With an older
                                        // server date, 22 local rows and ItemCount 22, the page
                                        // opens with no fetch.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objRCCBDB.GetRCCBList().Count() != 0) && ((syncDataFromServer.ItemCount == objRCCBDB.GetRCCBList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objFDPWebServicesCall.GetAllRCCBList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // RCCBView opens once the comparison and any fetch have
                                        // finished on this path.
                                        Navigation.PushAsync(new FDP.RCCBView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.RCCBView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.RCCBView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.RCCBView(), true);
                            }
                        }

                        //RCBO
                        else if (objProductSubFamily.ReferenceTableName == "FDP_RCBO")
                        {
                            // FDP_RCBO counts rows with objRCBODB.GetRCBOList(), fetches with
                            // GetALLRCBOList(), and opens FDP.RCBOView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_RCBO".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_RCBO");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_RCBO");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 90 and 0 local rows. The
                                        // non-empty test fails, so GetALLRCBOList runs, but with
                                        // equal dates the sync row is not changed afterwards.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objRCBODB.GetRCBOList().Count() != 0) && ((syncDataFromServer.ItemCount == objRCBODB.GetRCBOList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A true result with a newer server date stores the
                                                // server row, so the next tap with an unchanged
                                                // server row compares equal dates.
                                                if (objFDPWebServicesCall.GetALLRCBOList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.RCBOView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.RCBOView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.RCBOView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.RCBOView(), true);
                            }
                        }


                        //Accessories
                        else if (objProductSubFamily.ReferenceTableName == "FDP_Accessories")
                        {
                            // FDP_Accessories counts rows with
                            // objAccessoriesDB.GetAccessoriesList(), fetches with
                            // GetALLAccessoriesList(), and opens FDP.AccessoriesView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_Accessories".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_Accessories");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_Accessories");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 75 and 74 local
                                        // rows. The count test fails, so the fetch runs, and
                                        // because the server date is not newer the sync row stays
                                        // as it was.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objAccessoriesDB.GetAccessoriesList().Count() != 0) && ((syncDataFromServer.ItemCount == objAccessoriesDB.GetAccessoriesList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // If the fetch faults, .Result throws, and the catch
                                                // at the bottom logs it; AccessoriesView is not
                                                // pushed on that tap.
                                                if (objFDPWebServicesCall.GetALLAccessoriesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.AccessoriesView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.AccessoriesView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.AccessoriesView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.AccessoriesView(), true);
                            }
                        }
                        //CommSol
                        else if (objProductSubFamily.ReferenceTableName == "FDP_CommSolutions")
                        {
                            // FDP_CommSolutions counts rows with
                            // objCommSolutionsDB.GetCommSolutionsList(), fetches with
                            // GetALLCommSolutionsList(), and opens FDP.CommSolutionsView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_CommSolutions".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_CommSolutions");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_CommSolutions");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, 9 local rows and ItemCount 9. No
                                        // fetch runs. A local table emptied by other code would
                                        // fail the middle test and start a fetch on the next
                                        // online tap.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCommSolutionsDB.GetCommSolutionsList().Count() != 0) && ((syncDataFromServer.ItemCount == objCommSolutionsDB.GetCommSolutionsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The CommSolutions sync row is written only when
                                                // this fetch returns true and the server date is
                                                // strictly later than the local one.
                                                if (objFDPWebServicesCall.GetALLCommSolutionsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.CommSolutionsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.CommSolutionsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.CommSolutionsView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.CommSolutionsView(), true);
                            }
                        }
                        //SPD
                        else if (objProductSubFamily.ReferenceTableName == "FDP_SPDs")
                        {
                            // FDP_SPDs counts rows with objSPDDB.GetSPDsList(), fetches with
                            // GetALLSPDsList(), and opens FDP.SPDsView on every exit.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_SPDs".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_SPDs");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_SPDs");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer by a day, 41 local rows and
                                        // ItemCount 41. The date test fails the condition on its
                                        // own, so the fetch runs even though the counts already
                                        // agree.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSPDDB.GetSPDsList().Count() != 0) && ((syncDataFromServer.ItemCount == objSPDDB.GetSPDsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // SPDsView is pushed right after this block, so a
                                                // slow fetch here keeps the dialog on screen until
                                                // the fetch finishes.
                                                if (objFDPWebServicesCall.GetALLSPDsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.SPDsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.SPDsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.SPDsView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.SPDsView(), true);
                            }
                        }
                        //ACCL
                        else if (objProductSubFamily.ReferenceTableName == "FDP_ACCL")
                        {
                            // FDP_ACCL counts rows with objACCLDB.GetACCLList(), fetches with
                            // GetALLACCLList(), and opens FDP.ACCLView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_ACCL".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_ACCL");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_ACCL");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 27 and 26 local rows.
                                        // The count test fails, so the fetch runs, and the sync
                                        // row stays on its current date.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objACCLDB.GetACCLList().Count() != 0) && ((syncDataFromServer.ItemCount == objACCLDB.GetACCLList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A true result with an older or equal server date
                                                // still refreshes the table but not the sync row.
                                                if (objFDPWebServicesCall.GetALLACCLList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.ACCLView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.ACCLView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.ACCLView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.ACCLView(), true);
                            }
                        }

                        //Co-ordination Switches
                        else if (objProductSubFamily.ReferenceTableName == "FDP_COSwitches")
                        {
                            // FDP_COSwitches counts rows with objCOSwitchesDB.GetCOSwitchesList(),
                            // fetches with GetALLCOSwitchesList(), and opens FDP.COSwitchesView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_COSwitches".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_COSwitches");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_COSwitches");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 14 and 14 local
                                        // rows. All tests pass and COSwitchesView opens without a
                                        // fetch.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCOSwitchesDB.GetCOSwitchesList().Count() != 0) && ((syncDataFromServer.ItemCount == objCOSwitchesDB.GetCOSwitchesList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // When this fetch returns false, the older local
                                                // date is kept, so the following tap repeats the
                                                // comparison and fetches again.
                                                if (objFDPWebServicesCall.GetALLCOSwitchesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.COSwitchesView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.COSwitchesView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.COSwitchesView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.COSwitchesView(), true);
                            }
                        }
                        //Modular Contactor
                        else if (objProductSubFamily.ReferenceTableName == "FDP_Modular_Contactor")
                        {
                            // FDP_Modular_Contactor counts rows with
                            // objModularContactorDB.GetModularContactorList(), fetches with
                            // GetAllModularContactorList(), and opens FDP.Modular_ContactorView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_Modular_Contactor".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_Modular_Contactor");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_Modular_Contactor");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer and an empty local table. The
                                        // first test fails, so neither count query runs. If the
                                        // fetch returns true, the newer server row is stored.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objModularContactorDB.GetModularContactorList().Count() != 0) && ((syncDataFromServer.ItemCount == objModularContactorDB.GetModularContactorList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The Modular_ContactorView push follows whatever
                                                // this fetch returns, so the page always opens on
                                                // this path.
                                                if (objFDPWebServicesCall.GetAllModularContactorList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.Modular_ContactorView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.Modular_ContactorView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.Modular_ContactorView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.Modular_ContactorView(), true);
                            }
                        }
                        //Time Switch
                        else if (objProductSubFamily.ReferenceTableName == "FDP_TimeSwitch")
                        {
                            // FDP_TimeSwitch is a separate table from the Panel Accessories "Time
                            // Switches" below. It uses objTimeSwitchesDB,
                            // objFDPWebServicesCall.GetAllTimeSwitchesList() and
                            // FDP.TimeSwitchView, while that branch uses objTimeSwitchesSqlDB and
                            // objPanelAccWebServiceCall.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_TimeSwitch".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_TimeSwitch");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_TimeSwitch");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 6 and 6 local rows. No
                                        // fetch runs. With ItemCount 7 and the same date, the
                                        // fetch runs and the sync row is left unchanged.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objTimeSwitchesDB.GetTimeSwitchesList().Count() != 0) && ((syncDataFromServer.ItemCount == objTimeSwitchesDB.GetTimeSwitchesList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // This fetch goes through the FDP service object, so
                                                // it refreshes the FDP time-switch data, not the
                                                // Panel Accessories table checked further down.
                                                if (objFDPWebServicesCall.GetAllTimeSwitchesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.TimeSwitchView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.TimeSwitchView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.TimeSwitchView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.TimeSwitchView(), true);
                            }
                        }
                        //Indicating Lamps
                        else if (objProductSubFamily.ReferenceTableName == "FDP_IndicatingLamps")
                        {
                            // FDP_IndicatingLamps is separate from the Panel Accessories
                            // "Indicating Lamps" sub-family below. That branch is keyed on
                            // PanelAcc_IL_LEDIntegrators and counts OBJLEDIntegratorSqlDB rows.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_IndicatingLamps". Its local
                                    // count comes from objIndicatingLampsDB.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_IndicatingLamps");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_IndicatingLamps");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer, 120 local rows and ItemCount
                                        // 118. The date test fails first, so the fetch runs
                                        // without either count query being made.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objIndicatingLampsDB.GetIndicatingLampsList().Count() != 0) && ((syncDataFromServer.ItemCount == objIndicatingLampsDB.GetIndicatingLampsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // If the fetch returns true with a newer server
                                                // date, the server row, including its ItemCount of
                                                // 118 in the example above, becomes the local sync
                                                // row.
                                                if (objFDPWebServicesCall.GetALLIndicatingLampsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.IndicatingLampsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.IndicatingLampsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.IndicatingLampsView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.IndicatingLampsView(), true);
                            }
                        }
                        //Loose PnS
                        else if (objProductSubFamily.ReferenceTableName == "FDP_LoosePnS")
                        {
                            // FDP_LoosePnS counts rows with objLoosePnSDB.GetLoosePnSList(),
                            // fetches with GetALLLoosePnSList(), and opens FDP.LoosePnSView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The local key is matched exactly, so this row must be stored
                                    // locally under the same spelling as the server's FDP_LoosePnS
                                    // row for the refresh to run at all.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_LoosePnS");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_LoosePnS");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, 0 local rows and ItemCount 0. The
                                        // non-empty test fails, so the fetch runs on every online
                                        // tap while the table stays empty.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objLoosePnSDB.GetLoosePnSList().Count() != 0) && ((syncDataFromServer.ItemCount == objLoosePnSDB.GetLoosePnSList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // This fetch is reached only when
                                                // IsInternetConnected is still true. A false value
                                                // leads to the label path below and then to the
                                                // push.
                                                if (objFDPWebServicesCall.GetALLLoosePnSList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new FDP.LoosePnSView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.LoosePnSView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.LoosePnSView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.LoosePnSView(), true);
                            }
                        }
                        else if (objProductSubFamily.ReferenceTableName == "FDP_MCCBs")
                        {
                            // FDP_MCCBs counts rows with objFDP_MCCBDB.GetFDP_MCCBList(), fetches
                            // with GetALLFDP_MCCBList(), and opens FDP.MCCBsView. It is separate
                            // from the Powergear MCCB sub-family, which fills child items instead.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "FDP_MCCBs".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "FDP_MCCBs");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "FDP_MCCBs");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 210 and 205 local
                                        // rows. The count test fails, so the fetch runs, and the
                                        // sync row keeps its date.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objFDP_MCCBDB.GetFDP_MCCBList().Count() != 0) && ((syncDataFromServer.ItemCount == objFDP_MCCBDB.GetFDP_MCCBList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                if (objFDPWebServicesCall.GetALLFDP_MCCBList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // MCCBsView opens after any fetch on this path has
                                        // completed, so rows it stored are already in the table.
                                        Navigation.PushAsync(new FDP.MCCBsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new FDP.MCCBsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new FDP.MCCBsView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new FDP.MCCBsView(), true);
                            }
                        }
                        else if (objProductSubFamily.SubFamilyName=="Distribution Boards")
                        {
                            // Distribution Boards and SMDB fill child items in place, without any
                            // sync check.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }

                        else if (objProductSubFamily.SubFamilyName=="SMDB")
                        {
                            // SMDB and Distribution Boards are matched by SubFamilyName only after
                            // every FDP ReferenceTableName key. A row whose table name equals one
                            // of those keys opens that page first.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }
                    }
                    else if (objProductSubFamily.FamilyName=="Automation")
                    {
                        // Automation branches are chosen by SubFamilyName, and their sync keys are
                        // fixed literals.
                        if (objProductSubFamily.SubFamilyName=="AC Drives")
                        {
                            // AC Drives fills child items on this page instead of navigating, and
                            // so does Soft Starters below. Neither reads IsInternetConnected or
                            // the sync lists.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName);
                        }

                        else if (objProductSubFamily.SubFamilyName=="HMI")
                        {

                                        // This outer test uses the connectivity value taken at the
                                        // top of the method. A device that came online during the
                                        // delay is treated as offline here and goes straight to
                                        // HMIView with local data.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // The key "Automation_HMI" is a literal, independent of
                        // ReferenceTableName.
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_HMI");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_HMI");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: server date newer, 35 local HMI rows and ItemCount 35. The
                            // first test fails, so connectivity is checked again and, if still
                            // online, the fetch runs.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objHMLDB.GetAutomation_HMIList().Count() != 0) && ((syncDataFromServer.ItemCount == objHMLDB.GetAutomation_HMIList().Count())))
                            {
                            }
                            else
                            {
                                // Connectivity is checked again just before fetching. A connection
                                // lost since the tap then shows the label instead of starting a
                                // fetch.
                                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                                // If this fresh check fails, the label shows and HMIView still
                                // opens with the existing local rows. The sync row is left as it
                                // was, so the next online tap repeats the comparison.
                                if (IsInternetConnected)
                                {
                                    // The HMI fetch method is named GetAllHML, and the local table
                                    // holder is objHMLDB.
                                    if (objAutomationWebServiceCall.GetAllHML().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // HMIView is pushed after the comparison block on this path, whatever
                            // the fetch returned.
                            Navigation.PushAsync(new Automation.HMIView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new Automation.HMIView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new Automation.HMIView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new Automation.HMIView(), true);
                }

                                    }
                        else if(objProductSubFamily.SubFamilyName=="Soft Starters")
                        {
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Filling Child Items
                        }
                        else if (objProductSubFamily.SubFamilyName=="PLC")
                        {

                                   // The local PLC count comes from
                                   // objPLCDB.GetAutomation_PLCList(), the fetch uses
                                   // objAutomationWebServiceCall, and every exit pushes
                                   // Automation.PLCView.
                                   if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // The key "Automation_PLC" is a literal. The fetch method below is named
                        // GetPCL.
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_PLC");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_PLC");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: equal dates, ItemCount 52 and 50 local rows. The count test
                            // fails, so connectivity is read again and, if online, the fetch runs.
                            // The sync row is not rewritten because the dates are equal.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objPLCDB.GetAutomation_PLCList().Count() != 0) && ((syncDataFromServer.ItemCount == objPLCDB.GetAutomation_PLCList().Count())))
                            {
                            }
                            else
                            {
                                // As in the HMI branch, connectivity is re-read before the fetch
                                // is started.
                                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                                if (IsInternetConnected)
                                {
                                    // The connectivity value used here was written just above, so
                                    // this fetch starts only if the device is online at this
                                    // moment, not just at the start of the tap.
                                    if (objAutomationWebServiceCall.GetPCL().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            // PLCView opens once the comparison and any fetch have finished.
                            Navigation.PushAsync(new Automation.PLCView(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new Automation.PLCView(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new Automation.PLCView(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new Automation.PLCView(), true);
                }

                                }

                            }
                    else if (objProductSubFamily.FamilyName == "Panel Accessories")
                    {
                        //Accessories
                        if (objProductSubFamily.SubFamilyName=="Accessories" && FamilyNameTemp =="Panel Accessories")
                        {
                            // Accessories fills child items only when FamilyNameTemp is also
                            // "Panel Accessories". Otherwise the test fails and the row is checked
                            // against the later names, none of which is "Accessories", so the tap
                            // only closes the dialog.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }
                        else if (objProductSubFamily.SubFamilyName=="Push Buttons")
                        {
                            // Push Buttons fills child items in place. "Push Button Station" is a
                            // separate, exact name handled further down with a sync check.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }
                        else if (objProductSubFamily.SubFamilyName=="Buzzer")
                        {
                            // Buzzer is keyed on the literal PanelAcc_Buzzer.
                            // objBuzzerSqlDb.GetBuzzerList() gives the count,
                            // objPanelAccWebServiceCall.GetAllPanelBuzzerList() does the fetch,
                            // and Panel_Acc.BuzzerView is the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Panel Accessories branches use the same sync rule through
                                    // objPanelAccWebServiceCall, with literal keys.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Buzzer");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_Buzzer");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 4 and 4 local
                                        // rows. No fetch runs. With 0 local rows, the middle test
                                        // fails and GetAllPanelBuzzerList runs.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objBuzzerSqlDb.GetBuzzerList().Count() != 0) && ((syncDataFromServer.ItemCount == objBuzzerSqlDb.GetBuzzerList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The buzzer sync row is written only when this
                                                // fetch returns true and the server date is strictly
                                                // newer.
                                                if (objPanelAccWebServiceCall.GetAllPanelBuzzerList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        // BuzzerView is pushed on this path after the comparison
                                        // and any fetch.
                                        Navigation.PushAsync(new Panel_Acc.BuzzerView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Panel_Acc.BuzzerView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Panel_Acc.BuzzerView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Panel_Acc.BuzzerView(), true);
                            }
                        }
                        //"Cable Ducts"
                        else if (objProductSubFamily.SubFamilyName=="Cable Ducts")
                        {
                            // Cable Ducts is keyed on PanelAcc_CableDucts.
                            // objCableDuctsSqlDB.GetCableDuctsList() gives the count,
                            // GetAllCableDuctslist() does the fetch, and Panel_Acc.CableDucts is
                            // the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "PanelAcc_CableDucts".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_CableDucts");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_CableDucts");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer, 66 local rows and ItemCount
                                        // 66. The date test fails the condition, so the fetch
                                        // runs, and a true result stores the newer server row.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCableDuctsSqlDB.GetCableDuctsList().Count() != 0) && ((syncDataFromServer.ItemCount == objCableDuctsSqlDB.GetCableDuctsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A false result here keeps the older date, so later
                                                // online taps keep fetching until one succeeds.
                                                if (objPanelAccWebServiceCall.GetAllCableDuctslist().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Panel_Acc.CableDucts(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Panel_Acc.CableDucts(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Panel_Acc.CableDucts(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Panel_Acc.CableDucts(), true);
                            }

}
//"Contact Block"
else if (objProductSubFamily.SubFamilyName=="Contact Block")
                        {
                                        // Contact Block is keyed on PanelAcc_ContactBlock.
                                        // OBJContactBlockSqlDB.GetContactBlockList() gives the
                                        // count, GetAllContactBlockList() does the fetch, and
                                        // Panel_Acc.ContactBlock is the page.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PanelAcc_ContactBlock".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_ContactBlock");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_ContactBlock");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: equal dates, ItemCount 30 and 31 local rows. The count test
                            // fails and the fetch runs. Because the dates are equal, the sync row
                            // is not rewritten afterwards.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && OBJContactBlockSqlDB.GetContactBlockList().Count() != 0) && ((syncDataFromServer.ItemCount == OBJContactBlockSqlDB.GetContactBlockList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    // This fetch goes through objPanelAccWebServiceCall, like
                                    // every Panel Accessories branch that syncs.
                                    if (objPanelAccWebServiceCall.GetAllContactBlockList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            Navigation.PushAsync(new Panel_Acc.ContactBlock(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new Panel_Acc.ContactBlock(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new Panel_Acc.ContactBlock(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new Panel_Acc.ContactBlock(), true);
                }

                                }
                        else if (objProductSubFamily.SubFamilyName=="Hour Meter and Counters")
                        {
                            // Hour Meter and Counters is keyed on PanelAcc_HourMeters, counts with
                            // OBJHoursMeterSqlDB.GetHourMeterList(), fetches with
                            // GetAllHourMeterList(), and opens Panel_Acc.HourMetersAndCounters.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "PanelAcc_HourMeters".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_HourMeters");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_HourMeters");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, 0 local rows and ItemCount
                                        // 12. The non-empty test fails, so the fetch runs without
                                        // the count test being reached.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && OBJHoursMeterSqlDB.GetHourMeterList().Count() != 0) && ((syncDataFromServer.ItemCount == OBJHoursMeterSqlDB.GetHourMeterList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A true result with an older server date refreshes
                                                // the table but leaves the sync row unchanged.
                                                if (objPanelAccWebServiceCall.GetAllHourMeterList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Panel_Acc.HourMetersAndCounters(), true);


                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Panel_Acc.HourMetersAndCounters(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Panel_Acc.HourMetersAndCounters(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Panel_Acc.HourMetersAndCounters(), true);
                            }

                        }
                        else if (objProductSubFamily.SubFamilyName=="Push Button Station")
                        {
   
                                        // Push Button Station is keyed on
                                        // PanelAcc_PushButtonStation.
                                        // objPushButtonStationSqlDB.GetPushButtonStationsList()
                                        // gives the count, GetAllPushButtonStationList() does the
                                        // fetch, and Panel_Acc.PushButtonStation is the page.
                                        if (IsInternetConnected)
                {
                    await GetSyncUpdatedList();
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                    {
                        // Same sync rule, keyed on "PanelAcc_PushButtonStation".
                        var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_PushButtonStation");
                        var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_PushButtonStation");

                        if (syncDataFromDBModel != null && syncDataFromServer != null)
                        {
                            // Example: equal dates, ItemCount 8 and 8 local rows. All tests pass,
                            // so the page opens at once without a fetch.
                            if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objPushButtonStationSqlDB.GetPushButtonStationsList().Count() != 0) && ((syncDataFromServer.ItemCount == objPushButtonStationSqlDB.GetPushButtonStationsList().Count())))
                            {
                            }
                            else
                            {
                                if (IsInternetConnected)
                                {
                                    // The sync row is replaced only after this fetch returns true
                                    // and the server date is strictly later than the local one.
                                    if (objPanelAccWebServiceCall.GetAllPushButtonStationList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                    {
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                }

                            }
                            Navigation.PushAsync(new Panel_Acc.PushButtonStation(), true);

                        }
                        else
                        {
                            Navigation.PushAsync(new Panel_Acc.PushButtonStation(), true);
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new Panel_Acc.PushButtonStation(), true);
                    }
                }
                else
                {
                    Navigation.PushAsync(new Panel_Acc.PushButtonStation(), true);
                }

                                }

                        else if (objProductSubFamily.SubFamilyName=="Indicating Lamps")
                        {
                            // Indicating Lamps here counts
                            // OBJLEDIntegratorSqlDB.GetLEDIntegratorList(), fetches with
                            // GetAllLEDIntegratorList(), and opens Panel_Acc.IndicatingLamps.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The sync key does not repeat the sub-family name but names
                                    // the LED integrator table. This literal and the server's
                                    // SyncTableName must stay in step for the refresh to run.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_IL_LEDIntegrators");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_IL_LEDIntegrators");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer and 45 local rows. The fetch
                                        // runs without counting. If the dates were equal with
                                        // ItemCount 45, no fetch would run.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && OBJLEDIntegratorSqlDB.GetLEDIntegratorList().Count() != 0) && ((syncDataFromServer.ItemCount == OBJLEDIntegratorSqlDB.GetLEDIntegratorList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A false result here leaves the integrator sync row
                                                // on its older date, and IndicatingLamps still opens
                                                // below.
                                                if (objPanelAccWebServiceCall.GetAllLEDIntegratorList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Panel_Acc.IndicatingLamps(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Panel_Acc.IndicatingLamps(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Panel_Acc.IndicatingLamps(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Panel_Acc.IndicatingLamps(), true);
                            }
                        }
                        //"Time Switches"
                

                        else if (objProductSubFamily.SubFamilyName=="Time Switches")
                        {
                            // Time Switches here is keyed on PanelAcc_TimeSwitches, counts with
                            // objTimeSwitchesSqlDB.GetTimeSwitchesList(), fetches with
                            // GetAllTimeSwitchesList(), and opens Panel_Acc.TimeSwitches.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "PanelAcc_TimeSwitches".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_TimeSwitches");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_TimeSwitches");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 20 and 19 local
                                        // rows. The count test fails and the fetch runs, while the
                                        // sync row stays as it was.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objTimeSwitchesSqlDB.GetTimeSwitchesList().Count() != 0) && ((syncDataFromServer.ItemCount == objTimeSwitchesSqlDB.GetTimeSwitchesList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The sync row for this table is written only when
                                                // the fetch returns true and the server date is
                                                // newer.
                                                if (objPanelAccWebServiceCall.GetAllTimeSwitchesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Panel_Acc.TimeSwitches(), true);


                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Panel_Acc.TimeSwitches(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Panel_Acc.TimeSwitches(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Panel_Acc.TimeSwitches(), true);
                            }
                        }

                        else if(FamilyNameTemp == "Panel Accessories" && objProductSubFamily.SubFamilyName =="Timers")
                        {
                            // Timers fill child items here only when FamilyNameTemp is "Panel
                            // Accessories". The Agri Products family has its own Timers branch
                            // that syncs and opens a page.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }

                        else if (objProductSubFamily.SubFamilyName=="Supply Monitors")
                        {
                            // Supply Monitors fills child items in place, with no connectivity
                            // test or sync work.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName);
                        }
                        else if (objProductSubFamily.SubFamilyName=="Rotary Switches")
                        {
                            // Rotary Switches also fills child items in place. Its call is the
                            // same as the Supply Monitors and Timers cases above.
                            FillSubFamilyChildItems(objProductSubFamily.SubFamilyName); // Fill Child Items
                        }
                        else if (objProductSubFamily.SubFamilyName=="Load Break Switches")
                        {
                            // Load Break Switches open directly, with no sync check even when
                            // online.
                            Navigation.PushAsync(new Panel_Acc.LoadBreakSwitches(), true);
                        }
                        else if (objProductSubFamily.SubFamilyName=="LED Holder")
                        {
                                        // LED Holder is keyed on PanelAcc_LEDHolders, counts with
                                        // OBJLEDHolderSqlDB.GetLEDHoldersList(), fetches with
                                        // GetAllLEDHolderList(), and opens Panel_Acc.LEDHolder.
                                        if (IsInternetConnected)
                                        {
                                            await GetSyncUpdatedList();
                                            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                            {
                                                // Same sync rule, keyed on "PanelAcc_LEDHolders".
                                                var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LEDHolders");
                                                var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PanelAcc_LEDHolders");

                                                if (syncDataFromDBModel != null && syncDataFromServer != null)
                                                {
                                                    // Example: equal dates, 0 local rows and ItemCount
                                                    // 0. The non-empty test fails, so the fetch runs
                                                    // even though the counts match.
                                                    if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && OBJLEDHolderSqlDB.GetLEDHoldersList().Count() != 0) && ((syncDataFromServer.ItemCount == OBJLEDHolderSqlDB.GetLEDHoldersList().Count())))
                                                    {
                                                    }
                                                    else
                                                    {
                                                        if (IsInternetConnected)
                                                        {
                                                            // If this fetch returns true with a newer server
                                                            // date, the LEDHolders sync row takes the server's
                                                            // row.
                                                            if (objPanelAccWebServiceCall.GetAllLEDHolderList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                            {
                                                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            xNoInterConnectionlbl.IsVisible = true;
                                                        }

                                                    }
                                                    // LEDHolder opens after the comparison block on this
                                                    // path, whatever the fetch returned.
                                                    Navigation.PushAsync(new Panel_Acc.LEDHolder(), true);

                                                }
                                                else
                                                {
                                                    Navigation.PushAsync(new Panel_Acc.LEDHolder(), true);
                                                }
                                            }
                                            else
                                            {
                                                Navigation.PushAsync(new Panel_Acc.LEDHolder(), true);
                                            }
                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new Panel_Acc.LEDHolder(), true);
                                        }
                           
                        }
                    }
                    else if (objProductSubFamily.FamilyName=="Agri Products")
                    {
                        // Agri Products branches are chosen by SubFamilyName. Each exact string,
                        // including the slash in "1 Phase Starters/Controllers", must match the
                        // stored name character for character.
                        if (objProductSubFamily.SubFamilyName == "1 Phase Starters/Controllers")
                        {
                            // For single-phase starters, objPhase1DB.GetPhase1List() gives the
                            // count, objAgriProductsWebServiceCall.GetALLPhase1List() does the
                            // fetch, and Agri_Products.OnePhaseView is the page.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Agri Products branches use the same sync rule through
                                    // objAgriProductsWebServiceCall, with literal keys.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_1PhaseStarter");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_1PhaseStarter");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer, 58 local rows and ItemCount
                                        // 58. The date test fails, so the fetch runs. A true
                                        // result then stores the newer row.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objPhase1DB.GetPhase1List().Count() != 0) && ((syncDataFromServer.ItemCount == objPhase1DB.GetPhase1List().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A false result here keeps the older local date for
                                                // AgriProduct_1PhaseStarter, so the next online tap
                                                // fetches again.
                                                if (objAgriProductsWebServiceCall.GetALLPhase1List().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.OnePhaseView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.OnePhaseView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.OnePhaseView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.OnePhaseView(), true);
                            }
                        }
                        //SubMersible
                        else if (objProductSubFamily.SubFamilyName=="Submersible cables")
                        {
                            // Submersible cables count objFlatCableDB.GetFlatCableList(), fetch
                            // with GetALLFlatCablesList(), and open Agri_Products.SubmerisbleView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The "Submersible cables" sub-family is checked only against
                                    // the flat-cable table "AgriProduct_SC_FlatCables".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SC_FlatCables");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SC_FlatCables");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 110 and 108 local
                                        // flat-cable rows. The count test fails and the fetch
                                        // runs. Because the dates are equal, the sync row keeps
                                        // its date.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objFlatCableDB.GetFlatCableList().Count() != 0) && ((syncDataFromServer.ItemCount == objFlatCableDB.GetFlatCableList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // This fetch is the only place in the Submersible
                                                // branch that can change the flat-cable table.
                                                if (objAgriProductsWebServiceCall.GetALLFlatCablesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.SubmerisbleView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.SubmerisbleView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.SubmerisbleView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.SubmerisbleView(), true);
                            }
                        }
                        //agri capacitors
                        else if (objProductSubFamily.SubFamilyName=="Capacitors")
                        {
                            // Agri capacitors use objCapacitorsDB.GetCapacitorsList() and
                            // GetALlAgriCapacitorsList(). These are separate from the PQS
                            // capacitor branch, which uses objCapacitorDB and
                            // objPQSWebServiceCall.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key is "AgriProducts_Capacitors", with a plural prefix,
                                    // unlike the other Agri keys.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProducts_Capacitors");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProducts_Capacitors");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 16 and 16 local
                                        // rows. No fetch runs and CapacitorsView opens at once.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCapacitorsDB.GetCapacitorsList().Count() != 0) && ((syncDataFromServer.ItemCount == objCapacitorsDB.GetCapacitorsList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The agri capacitor sync row is replaced only when
                                                // this fetch returns true and the server date is
                                                // newer.
                                                if (objAgriProductsWebServiceCall.GetALlAgriCapacitorsList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.CapacitorsView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.CapacitorsView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.CapacitorsView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.CapacitorsView(), true);
                            }
                        }
                        //Communication Device
                        else if (objProductSubFamily.SubFamilyName=="Communication Device")
                        {
                            // Communication Device counts
                            // objCommunicationDeviceDB.GetCommunicationDeviceList(), fetches with
                            // GetALlCommunicationDeviceList(), and opens
                            // Agri_Products.CommunicationDeviceView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_CommDevice".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_CommDevice");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_CommDevice");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, 0 local rows and ItemCount 3. The
                                        // non-empty test fails and the fetch runs. The sync row is
                                        // not rewritten, since the dates are equal.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objCommunicationDeviceDB.GetCommunicationDeviceList().Count() != 0) && ((syncDataFromServer.ItemCount == objCommunicationDeviceDB.GetCommunicationDeviceList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // CommunicationDeviceView is pushed right after this
                                                // block, so the fetch has finished before navigation
                                                // starts.
                                                if (objAgriProductsWebServiceCall.GetALlCommunicationDeviceList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.CommunicationDeviceView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.CommunicationDeviceView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.CommunicationDeviceView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.CommunicationDeviceView(), true);
                            }
                        }
                        //Timers
                        else if (FamilyNameTemp == "Agri Products" && objProductSubFamily.SubFamilyName == "Timers")
                        {
                            // Agri Timers require FamilyNameTemp to be "Agri Products" as well. If
                            // it differs, the tap falls through to the later Agri names, none of
                            // which is "Timers", and only the dialog closes.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // The key AgriProduct_Timers is matched exactly on the local
                                    // side. Without a local row under this name, TimersView opens
                                    // without any refresh.
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_Timers");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_Timers");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer and 24 local rows. The fetch
                                        // runs without the table being counted, and a true result
                                        // stores the server's row.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && ObjagriTimersDB.GetAgriTimersList().Count() != 0) && ((syncDataFromServer.ItemCount == ObjagriTimersDB.GetAgriTimersList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A false result from GetAllAgriTimersList leaves
                                                // the Timers table and its sync row as they were
                                                // before the tap.
                                                if (objAgriProductsWebServiceCall.GetAllAgriTimersList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.TimersView(), true);


                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.TimersView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.TimersView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.TimersView(), true);
                            }
                        }
                        //SCPD
                        else if (objProductSubFamily.SubFamilyName=="SCPD")
                        {
                            // SCPD counts objSCPDDB.GetSCPDList(), fetches with
                            // GetALLSCPDDBList(), and opens Agri_Products.SCPDView on every exit.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_SCPD".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SCPD");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SCPD");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 11 and 12 local
                                        // rows. The count test fails, so the fetch runs, and the
                                        // sync row keeps its date.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSCPDDB.GetSCPDList().Count() != 0) && ((syncDataFromServer.ItemCount == objSCPDDB.GetSCPDList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The SCPD sync row changes only when this fetch
                                                // returns true and the server date is strictly
                                                // newer.
                                                if (objAgriProductsWebServiceCall.GetALLSCPDDBList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.SCPDView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.SCPDView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.SCPDView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.SCPDView(), true);
                            }
                        }
                        //Water Level Controller
                        else if(objProductSubFamily.SubFamilyName=="Water Level Controller")
                        {
                            // Water Level Controller counts objWaterLevelDB.GetWaterLevelList(),
                            // fetches with GetALLWaterLevelList(), and opens
                            // Agri_Products.WaterLevelView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_WaterLevel".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_WaterLevel");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_WaterLevel");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, ItemCount 7 and 7 local rows. All
                                        // tests pass and WaterLevelView opens without a fetch.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objWaterLevelDB.GetWaterLevelList().Count() != 0) && ((syncDataFromServer.ItemCount == objWaterLevelDB.GetWaterLevelList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // If this fetch throws, the catch at the bottom logs
                                                // it and WaterLevelView is not pushed on that tap.
                                                if (objAgriProductsWebServiceCall.GetALLWaterLevelList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.WaterLevelView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.WaterLevelView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.WaterLevelView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.WaterLevelView(), true);
                            }
                        }
                        //SPPR
                        else if(objProductSubFamily.SubFamilyName=="SPPR")
                        {
                            // SPPR counts objSPPRDB.GetSPPRList(), fetches with GetALLSPPRList(),
                            // and opens Agri_Products.SPPRView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_SPPR".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SPPR");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_SPPR");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date newer and 0 local rows. The first
                                        // test alone fails the condition, so the fetch runs and a
                                        // true result stores the server row.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSPPRDB.GetSPPRList().Count() != 0) && ((syncDataFromServer.ItemCount == objSPPRDB.GetSPPRList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // A true result with an equal server date refreshes
                                                // the table but leaves the SPPR sync row as it was.
                                                if (objAgriProductsWebServiceCall.GetALLSPPRList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.SPPRView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.SPPRView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.SPPRView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.SPPRView(), true);
                            }
                        }
                        //Spares
                        else if (objProductSubFamily.SubFamilyName=="Spares")
                        {
                            // Agri spares count objSparesDB.GetSparesList(), fetch with
                            // GetALLSparesList(), and open Agri_Products.SparesView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_Spares".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_Spares");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_Spares");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: server date older, ItemCount 140 and 139 local
                                        // rows. The count test fails, so the fetch runs, and the
                                        // sync row keeps its older-or-equal date.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objSparesDB.GetSparesList().Count() != 0) && ((syncDataFromServer.ItemCount == objSparesDB.GetSparesList().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // This fetch is the only step in the Spares branch
                                                // that can change the spares table or its sync row.
                                                if (objAgriProductsWebServiceCall.GetALLSparesList().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.SparesView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.SparesView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.SparesView(), true);
                                }
                            }
                            else
                            {
                                Navigation.PushAsync(new Agri_Products.SparesView(), true);
                            }
                        }
                        //3 Phase Controller/Starter"
                        else if (objProductSubFamily.SubFamilyName=="3 Phase Starters/Controllers")
                        {
                            // Three-phase starters count objPhase3DB.GetPhase3List(), fetch with
                            // GetALLPhase3List(), and open Agri_Products.ThreePhaseView.
                            if (IsInternetConnected)
                            {
                                await GetSyncUpdatedList();
                                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                                {
                                    // Same sync rule, keyed on "AgriProduct_3PhaseStarter".
                                    var syncDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AgriProduct_3PhaseStarter");
                                    var syncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AgriProduct_3PhaseStarter");

                                    if (syncDataFromDBModel != null && syncDataFromServer != null)
                                    {
                                        // Example: equal dates, 44 local rows and ItemCount 44. No
                                        // fetch runs. With an empty local table, the middle test
                                        // would fail and the fetch would run.
                                        if (((syncDataFromServer.UpdatedDate <= syncDataFromDBModel.UpdatedDate) && objPhase3DB.GetPhase3List().Count() != 0) && ((syncDataFromServer.ItemCount == objPhase3DB.GetPhase3List().Count())))
                                        {
                                        }
                                        else
                                        {
                                            if (IsInternetConnected)
                                            {
                                                // The three-phase sync row is written only when this
                                                // fetch returns true and the server date is newer
                                                // than the local snapshot's.
                                                if (objAgriProductsWebServiceCall.GetALLPhase3List().Result && syncDataFromServer.UpdatedDate > syncDataFromDBModel.UpdatedDate)
                                                {
                                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(syncDataFromServer);
                                                }
                                            }
                                            else
                                            {
                                                xNoInterConnectionlbl.IsVisible = true;
                                            }

                                        }
                                        Navigation.PushAsync(new Agri_Products.ThreePhaseView(), true);

                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new Agri_Products.ThreePhaseView(), true);
                                    }
                                }
                                else
                                {
                                    Navigation.PushAsync(new Agri_Products.ThreePhaseView(), true);
                                }
                            }
                            else
                            {
                                // Offline at the top of the method, ThreePhaseView opens with the
                                // local rows, and then HideLoading closes the dialog.
                                Navigation.PushAsync(new Agri_Products.ThreePhaseView(), true);
                            }
                        }
                    }
                    // This runs after the branch is chosen, including when no branch matched.
                    // Because the pushes are not awaited, the dialog can close before the new page
                    // appears.
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception e)
            {
                // The declaring type is read through reflection. In an async method this can name
                // a generated state-machine type rather than this page.
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Errors are only logged; the user sees no message, and the grid disabled at the
                // start is enabled again, as no page opens.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, e.Message, e.StackTrace,Convert.ToString(e.InnerException));
                // This is the one statement in the method that sets IsEnabled back to true. On the
                // success path, the grid keeps the disabled state set at the start of the tap.
                Maingrid.IsEnabled = true;
            }
        }
    }
}
