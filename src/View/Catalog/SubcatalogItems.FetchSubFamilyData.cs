/*
 * Fills the app's local product tables for one catalog family, then rebuilds the sub-category page
 * from whatever those tables hold. The FamilyName string selects one of nine branches. Each branch
 * creates one web-service-call object and walks its tables in a fixed order. For every table that
 * reports zero rows, it re-checks connectivity and, when online, calls that table's fetch method;
 * when offline, it shows the no-connection label. The progress percentage is stepped by timed
 * loops, not by download completion. Every branch then refreshes icons through SubFamilyImageData
 * when the connectivity plugin reports a connection, calls InitializeSubCategoryPage, and hides
 * the loading indicator, using page fields such as IsInternetConnected, FamilyNameTemp and the
 * per-table database objects.
 */
using System;
using System.Linq;
using GarsaNia.Model;
using CyleRa.Model;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.ControlGear;
using CyleRa.Model.EMSModel;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.FDP.SMBD;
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
using CyleRa.Model.PowerGear;
using CyleRa.Model.PowerGear.ACBModel;
using CyleRa.Model.PowerGear.MCCBModel;
using CyleRa.Model.RelaysModel;
using CyleRa.ViewModel;
using CyleRa.WebServiceCall;
using Plugin.Connectivity;
using Acr.UserDialogs;
using System.Threading.Tasks;
using MeldaNix.ViewModels;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using System.Reflection;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// Entry point that fills the local tables for one product family and then rebuilds the
        /// page. It is async void, so callers cannot await it or see its exceptions; the catch
        /// below is the only place errors surface. FamilyName must match one of the family strings
        /// exactly, and the comparison is case-sensitive. Any other value skips every branch and
        /// only hides the loading indicator.
        /// </summary>
        public async void FetchSubFamilyData(string FamilyName)
        {
            // Everything from showing the loading indicator to the final hide sits inside this
            // try. An exception from a table count, a service call, the icon refresh or the page
            // rebuild jumps straight to the catch. It skips the remaining tables of that family
            // and the InitializeSubCategoryPage call, so the page keeps whatever it showed before
            // this call.
            try
            {
                // The loading indicator stays up across the whole method. Each matched branch
                // hides it, and the final HideLoading call covers the case where no branch
                // matched.
                UserDialogs.Instance.Loading("Loading...");

                // The family checks are separate ifs, not an else-if chain. Only one can match,
                // because FamilyName is compared by value against distinct literals.
                if (FamilyName == "Controlgear")
                {
                    // The using block disposes the progress dialog when the branch ends, including
                    // when an exception leaves it early.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching ControlGear...", maskType: MaskType.Black))
                    {

                        #region MotorProtection&ControlBreaker
                        // One service-call object is shared by every table in this family.
                        ControlGearWebServiceCall objControlGearWebServiceCall = new ControlGearWebServiceCall();
                        // A table is fetched only when it has no rows. A table that already has
                        // rows is never refreshed here, even if its contents are stale.
                        if (objMPCBDB.GetMPCBList().Count() == 0)
                        {
                            // Connectivity is checked again for each empty table, so a connection
                            // lost partway through affects only the tables that come after it.
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            // IsInternetConnected is an instance field, not a local. It is
                            // overwritten for each empty table and keeps the result of the last
                            // check after the method returns. If every table in the chosen family
                            // already has rows, no check runs and the field keeps the value it
                            // held before this call.
                            if (IsInternetConnected)
                            {
                                // The call is not awaited. The progress loop below is paced only
                                // by its own delays, not by the download.
                                objControlGearWebServiceCall.GetALLMPCBList();
                                // Eleven steps of 60 ms take about 0.66 s. The bar moves only for
                                // tables that were actually fetched, so a skipped table leaves the
                                // bar where it was.
                                for (int i = 1; i <= 10; i++)
                                {
                                    // PercentComplete is given the loop counter directly, so the
                                    // bar works on a 0 to 100 scale. Here the MPCB table moves it
                                    // from 1 to 10 in ten steps. When this table already has rows,
                                    // the bar is not set at all by this region, and the first
                                    // value it receives comes from a later fetched table or from
                                    // the icon stage.
                                    dialog.PercentComplete = i;
                                    // Each await yields for 60 ms, so the UI thread stays free to
                                    // repaint the dialog between percentages. The ten passes of
                                    // this loop add about 0.6 s to the visit, and that time is
                                    // spent whether or not the download has finished.
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region ControlGear_Acc

                        // The control gear accessory table is judged only by its own row count. It
                        // is fetched even when the MPCB table above was already filled, and it
                        // reuses the same objControlGearWebServiceCall instance.
                        if (objControlGear_AccSql.GetControlGear_AccList().Count() == 0)
                        {
                            // Connectivity is checked again here, not carried over from the MPCB
                            // region. That earlier check may not have run at all: when the MPCB
                            // table had rows, its branch was skipped and IsInternetConnected was
                            // left untouched.
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // No result from this call is read here. The only sign that the
                                // table was filled is that a later visit finds its count above
                                // zero and skips this branch.
                                objControlGearWebServiceCall.GetAllControlGearAccList();
                                // The bar ranges share their end points (10 here, 10 above), so a
                                // value can repeat but the bar does not move backwards within this
                                // family.
                                for (int i = 10; i <= 15; i++)
                                {
                                    // The range 10 to 15 is six passes because both ends are
                                    // included, so this table adds about 0.36 s.
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region MPCB_Acc
                        // MPCB accessory rows live in their own store, read through
                        // objControlGear_MPCBAccSql. That store is separate from the general
                        // control gear accessories checked just above, so one can be empty while
                        // the other is filled.
                        if (objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The MPCB accessory fetch uses the same service object as the two
                                // tables before it. Its bar slice, 15 to 20, is six steps, the
                                // same share as the accessory table.
                                objControlGearWebServiceCall.GetAllControlGearMPCBAccList();
                                for (int i = 15; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SparesMPCB
                        // Spares get a wider slice than the two accessory tables. The range 20 to
                        // 30 is eleven steps, about 0.66 s.
                        if (objControlGear_SparesSql.GetControlGear_SparesModelList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // When the spares fetch runs, the bar climbs from 20 to 30. If the
                                // accessory tables before it were skipped, the bar's first value
                                // is 20, with no earlier movement.
                                objControlGearWebServiceCall.GetAllControlGearSparesList();
                                for (int i = 20; i <= 30; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region MS&IS
                        // From the MS and IS table onward, each Controlgear table gets an
                        // eleven-step slice: 30 to 40, 40 to 50, and so on up to 70. With all
                        // eight tables empty and a connection, the fetch stage totals 77 passes,
                        // about 4.6 s, before the icon stage begins.
                        if (objMS_ISDB.GetMS_ISList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // GetALLMS_ISList is called on the shared Controlgear service
                                // object, like the fetches above it.
                                objControlGearWebServiceCall.GetALLMS_ISList();
                                for (int i = 30; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region OLR_Relay
                        // As with every table check in this method, the decision turns only on the
                        // row count. A table holding even one row counts as filled, and it is not
                        // fetched again.
                        if (objOLR_RelayDB.GetOLR_RelayList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The overload relay fetch runs, then the bar moves 40 to 50 over
                                // about 0.66 s.
                                objControlGearWebServiceCall.GetALLOLR_RelayList();
                                for (int i = 40; i <= 50; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region ControlContactor
                        // When offline, a table branch only sets xNoInterConnectionlbl visible.
                        // Nothing in this method sets it back to hidden, so once any empty table
                        // meets a failed check, the label stays visible for the rest of the run,
                        // even if a later check succeeds.
                        if (objControlContactorsDB.GetControlContactorsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The control contactor list is fetched through
                                // GetAllControlContactorList, the same call pattern as the tables
                                // above.
                                objControlGearWebServiceCall.GetAllControlContactorList();
                                for (int i = 50; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region PowerContactors
                        // The power contactor table is the last Controlgear table. Its slice ends
                        // at 70, which is exactly where the icon-stage loop below starts, so a
                        // fully fetched run reaches 70 twice in a row.
                        if (objPowerContactorsDB.GetPowerContactorsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The fetch happens before the 60 to 70 loop, so the bar cannot
                                // reach 70 until the call has returned control.
                                objControlGearWebServiceCall.GetAllPowerContactorList();
                                for (int i = 60; i <= 70; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        // The final stages (icons, then page rebuild) run whether or not any table
                        // was fetched.
                        dialog.Title = "Updating Icons";
                        // This loop runs on every visit, including one where no table was fetched.
                        // In that case the first value the bar receives is 70, and it climbs to 80
                        // over eleven steps, about 0.66 s.
                        for (int i = 70; i <= 80; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }

                        // The icon refresh uses the connectivity plugin directly, not the
                        // per-table check. Offline, this step is skipped and its share of the bar
                        // (80 to 90) is never shown.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // Passes the FamilyNameTemp field, not the FamilyName parameter.
                            SubFamilyImageData(FamilyNameTemp);

                            // The 80 to 90 loop starts only once SubFamilyImageData has returned
                            // control, so any time spent inside that call is added before these
                            // eleven steps.
                            for (int i = 80; i <= 90; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // The page is rebuilt even when offline, from whatever rows are already
                        // stored locally.
                        InitializeSubCategoryPage();
                        // The last eleven steps run after InitializeSubCategoryPage, so the dialog
                        // stays up for about 0.66 s over the rebuilt page. On a visit with every
                        // table filled and a connection, the Controlgear branch still spends about
                        // 2 s on its three closing loops.
                        for (int i = 90; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }

                        // Hides the loading indicator before the using block disposes the progress
                        // dialog.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // Power gear follows the same pattern with eleven tables. The bar reaches 97 by
                // the end of MCCB, which leaves only single steps for the final stages.
                if (FamilyName == "Powergear")
                {

                    // Power gear uses the same structure as Controlgear. The progress dialog lives
                    // for the whole branch and is disposed at the closing brace of this using
                    // block.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching Powergear...", maskType: MaskType.Black))
                    {

                        #region SparesAcc
                        // The service object is declared inside the first region but is used by
                        // all eleven tables below. Region markers do not create a scope.
                        PowerGearWebServiceCall objPowerGearWebServiceCall = new PowerGearWebServiceCall();
                        // Spare accessories come first and take 1 to 10, ten steps, about 0.6 s,
                        // when the table is empty and online.
                        if (objPGSpares.GetSparesAccModelList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllSparesAcc();
                                for (int i = 1; i <= 10; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region WSchDiscColist
                        // From this table through the ACB data table, each fetched table gets an
                        // eleven-step slice (10 to 20, 20 to 30, up to 80 to 90), about 0.66 s
                        // each.
                        if (objSwitchDisconnectDb.GetSwitchDisconnectModelList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllSwithDisconnectorsList();
                                for (int i = 10; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region EnclosedATS

                        // Zero rows in objEnclosedATSDb trigger GetEnclosedATCList on the shared
                        // power gear service object, and the bar then covers 20 to 30.
                        if (objEnclosedATSDb.GetEnclosedATSModel().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetEnclosedATCList();
                                for (int i = 20; i <= 30; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ATC
                        // The ATC table is read through GetPowerGear_ATC. Only its count decides
                        // whether GetAllATCList runs, independent of the enclosed ATS table just
                        // above.
                        if (objATCDb.GetPowerGear_ATC().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllATCList();
                                for (int i = 30; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region FUSE
                        // The fuse table gets 40 to 50 when fetched. Like the others, a connection
                        // lost at this point leaves the fuse table and every later empty table
                        // unfetched, while earlier ones keep any rows they received.
                        if (objFUSESDB.GetFuseList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllPowergearFuseList();
                                for (int i = 40; i <= 50; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SDF
                        // The SDF table is checked through objSDFDB and fetched through
                        // GetAllPowerGear_SDFList, covering 50 to 60.
                        if (objSDFDB.GetSDFList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllPowerGear_SDFList();
                                for (int i = 50; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Changeover
                        // The changeover table takes 60 to 70. The slices are fixed, so the bar
                        // position says which table was last fetched, not how much data has
                        // arrived.
                        if (objChangeoverDB.GetChangeoverList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllPowergear_ChangeoverList();
                                for (int i = 60; i <= 70; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ACBDataAcc
                        // ACB data accessories and ACB data breakers are separate stores with
                        // separate fetch calls. Each is fetched only when its own table is empty.
                        if (objACBDataAccDB.GetDataAccList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllPowergearACBDataAccList();
                                for (int i = 70; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ACBData
                        // The ACB data breaker table uses the last full eleven-step slice, 80 to
                        // 90, before the power gear ranges narrow.
                        if (objACBDataBreakerDB.GetDataBreakerList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllPowergearACBDataBreakerList();
                                for (int i = 80; i <= 90; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region MCCBAcc
                        // MCCB accessories get 90 to 95, six steps, about 0.36 s. After the
                        // earlier slices, only ten points remain for the two MCCB tables and the
                        // closing stages.
                        if (objMCCBAccDB.GetMCCBAccList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllMCCBAccList();
                                for (int i = 90; i <= 95; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region MCCB
                        // The MCCB table is read through objPGMCCBDB, a power gear store separate
                        // from the FDP MCCB table.
                        if (objPGMCCBDB.GetPGMCCBList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPowerGearWebServiceCall.GetAllMCCBList();
                                // Three steps of 60 ms take about 0.18 s.
                                for (int i = 95; i <= 97; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion


                        // If all eleven power gear tables were fetched, the fetch stage took 107
                        // steps, about 6.4 s, and the bar stands at 97 when the title changes.
                        dialog.Title = "Updating Icons";
                        // Two steps (97 and 98), about 0.12 s in total.
                        for (int i = 97; i <= 98; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }

                        // When this reports no connection, the icon refresh and its two steps are
                        // skipped, so the bar goes from 98 straight to 99 in the next loop.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // FamilyNameTemp is read at this point, after all the awaits above. If
                            // that field changes while this method is suspended, the icons
                            // refreshed here follow the newer value.
                            SubFamilyImageData(FamilyNameTemp);

                            // The range 98 to 99 gives two steps, about 0.12 s, after the icon
                            // refresh.
                            for (int i = 98; i <= 99; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // The page is rebuilt once per call, after all table checks and the icon
                        // step, from whatever rows the local tables hold at this moment.
                        InitializeSubCategoryPage();
                        for (int i = 99; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // Power gear hides the loading indicator while its progress dialog is
                        // still open, just before the using block ends.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // PQS splits the bar into roughly 17-point slices for its first five tables.
                if (FamilyName == "PQS")
                {
                    // The PQS branch splits the bar mostly into equal slices for its six tables,
                    // with a narrow sixth slice.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching PQS...", maskType: MaskType.Black))
                    {
                        #region Reactor
                        // One PQSWebServiceCall instance serves all six PQS tables below.
                        PQSWebServiceCall objPQSWebServiceCall = new PQSWebServiceCall();
                        // This check materialises the whole reactor list with ToList just to count
                        // its rows. The other tables use Count() directly.
                        if (objReactorDB.GetReactors().ToList().Count == 0)
                        {
                            // The reactor check reaches this point only when the materialised
                            // reactor list is empty. The connection is then checked, as with every
                            // other table.
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The reactor data fetch comes first, so the bar's 1 to 17 slice
                                // belongs to it.
                                objPQSWebServiceCall.GetAllReactorDataList();
                                // Seventeen steps of 60 ms take about 1 s.
                                for (int i = 1; i <= 17; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region APFCRelay
                        // APFC relays take 17 to 34, eighteen steps because both ends are
                        // included, about 1.08 s.
                        if (objAPFCRelayDB.GetAPFC_RelayList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPQSWebServiceCall.GetALLAPFCRelayList();
                                for (int i = 17; i <= 34; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region TSM
                        // The TSM table takes 34 to 51, eighteen steps, following the same rule of
                        // re-checking connectivity only when the table is empty.
                        if (objTSMDB.GetTSMList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPQSWebServiceCall.GetALLTSMList();
                                for (int i = 34; i <= 51; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Capacitor
                        // The PQS capacitor store, objCapacitorDB, is separate from the agri
                        // products capacitor store, so filling one does not affect the other's
                        // check.
                        if (objCapacitorDB.GetCapacitorlist().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPQSWebServiceCall.GetALLCapacitorList();
                                for (int i = 51; i <= 68; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);

                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region CapacitorDutyContactor
                        // The capacitor duty contactor table takes 68 to 85, eighteen steps. With
                        // the first five PQS tables all fetched, the bar has spent 89 steps, about
                        // 5.3 s.
                        if (objCapacitorDutyContactorDB.GetCapacitorDutyContactorlist().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPQSWebServiceCall.GetALLCapacitorDutyContactorList();
                                for (int i = 68; i <= 85; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region AHF
                        // AHF has the narrowest PQS slice, 85 to 90, six steps. A fully fetched
                        // PQS visit takes 95 steps, about 5.7 s, before the closing stages.
                        if (objAHFDB.GetAHFList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPQSWebServiceCall.GetALLAHFList();
                                for (int i = 85; i <= 90; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);

                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        dialog.Title = "Updating Icons";
                        // The title changes to "Updating Icons" at 90. The AHF loop above also
                        // ends at 90, so the bar does not jump here.
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // Offline, the 91 to 95 loop is skipped, and the bar goes from 91 to 95
                        // when the page-rebuild loop starts.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }

                        // The PQS page is rebuilt after the icon step, then the bar covers 95 to
                        // 100 in six steps, about 0.36 s.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // Agri products show a fixed half-second pause under a renamed title before any
                // table check.
                if (FamilyName == "Agri Products")
                {
                    // The agri products dialog starts with a fetching title, which is replaced
                    // almost at once by the loading title set just below.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching Agri Products...", maskType: MaskType.Black))
                    {
                        // The service object is created before the half-second pause, so it exists
                        // even on a visit that ends up fetching nothing.
                        AgriProductsWebServiceCall objAgriProductsWebServiceCall = new AgriProductsWebServiceCall();
                        // The bar is not set during the pause that follows, so the dialog shows
                        // only the new title for about 0.5 s.
                        dialog.Title = "Loading Agri Products...";
                        // This pause runs on every visit, even when every table is already filled.
                        await Task.Delay(500);

                        #region Phase1
                        // Single-phase and three-phase lists are separate stores. Phase 1 takes 1
                        // to 10, ten steps, when fetched.
                        if (objPhase1DB.GetPhase1List().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLPhase1List();
                                for (int i = 1; i <= 10; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Phase3
                        // Phase 3 takes 10 to 20, eleven steps, and is fetched regardless of
                        // whether phase 1 was.
                        if (objPhase3DB.GetPhase3List().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLPhase3List();
                                for (int i = 10; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region FlatCables
                        // Flat cables take 20 to 30. This is the same eleven-step pattern that
                        // runs through water level.
                        if (objFlatCableDB.GetFlatCableList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLFlatCablesList();
                                for (int i = 20; i <= 30; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region Capacitors
                        // The agri capacitor store is objCapacitorsDB, not the PQS objCapacitorDB.
                        // Each is checked by its own count.
                        if (objCapacitorsDB.GetCapacitorsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALlAgriCapacitorsList();
                                for (int i = 30; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region CommunicationDevices
                        // Communication devices take 40 to 50 when the table is empty and a
                        // connection is found.
                        if (objCommunicationDeviceDB.GetCommunicationDeviceList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALlCommunicationDeviceList();
                                for (int i = 40; i <= 50; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region AgriTimers
                        // The agri timers store, ObjagriTimersDB, is separate from the panel
                        // accessory timers store.
                        if (ObjagriTimersDB.GetAgriTimersList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetAllAgriTimersList();
                                for (int i = 50; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SCPD
                        // The SCPD table takes 60 to 70, eleven steps, about 0.66 s.
                        if (objSCPDDB.GetSCPDList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLSCPDDBList();
                                for (int i = 60; i <= 70; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region WaterLevel
                        // Water level takes 70 to 80, the last eleven-step agri slice.
                        if (objWaterLevelDB.GetWaterLevelList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLWaterLevelList();
                                for (int i = 70; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SPPR
                        // SPPR and spares split the remaining ten points into two six-step slices:
                        // 80 to 85, then 85 to 90.
                        if (objSPPRDB.GetSPPRList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLSPPRList();
                                for (int i = 80; i <= 85; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region Spares
                        // The agri spares store, objSparesDB, is distinct from the power gear and
                        // Controlgear spares stores.
                        if (objSparesDB.GetSparesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAgriProductsWebServiceCall.GetALLSparesList();
                                for (int i = 85; i <= 90; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        // A fully fetched agri visit has spent 99 steps, about 5.9 s, plus the 0.5
                        // s lead-in, by the time the title changes here.
                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // The icon refresh runs only on a live connection, and the 91 to 95 loop
                        // stays tied to it.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }

                        // After the rebuild, six steps take the bar from 95 to 100.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // The agri branch hides the loading indicator before its progress dialog
                        // is disposed.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // Panel accessories give each of the 23 tables 4 points, ending at 92 after
                // EM1000.
                if (FamilyName == "Panel Accessories")
                {

                    // Panel accessories have the most tables of any branch, so each slice is only
                    // a few points wide.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching Panel Acc...", maskType: MaskType.Black))
                    {
                        // A single PanelAccWebServiceCall instance handles all 23 panel accessory
                        // fetches.
                        PanelAccWebServiceCall objPanelAccWebServiceCall = new PanelAccWebServiceCall();


                        #region LensCap
                        // The lens cap slice is 1 to 4. The slices that follow are five steps each
                        // because their shared end points are included twice, for example 4 to 8.
                        if (objLensCapDB.GetLensCapList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllLenscapList();
                                // Four steps of 60 ms take about 0.24 s.
                                for (int i = 1; i <= 4; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region MetalPlates
                        // Metal plates take 4 to 8, five steps, about 0.3 s.
                        if (objMetalPlateDB.GetMetalPlateList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllMetalPlateList();
                                for (int i = 4; i <= 8; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region Miscellaneous
                        // Miscellaneous items are read through GetMiscellaneousList and fetched
                        // through GetAllMicelionusList, covering 8 to 12.
                        if (objMiscellaneousDB.GetMiscellaneousList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllMicelionusList();
                                for (int i = 8; i <= 12; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ShroudBoot
                        // The shroud and boot table takes 12 to 16 when fetched.
                        if (objShroudBootActuatorsDB.GetShroudBootList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllShroudBootList();
                                for (int i = 12; i <= 16; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Buzzer
                        // The buzzer table is checked through objBuzzerSqlDB and takes 16 to 20.
                        if (objBuzzerSqlDb.GetBuzzerList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllPanelBuzzerList();
                                for (int i = 16; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region CableDucts
                        // Cable ducts take 20 to 24.
                        if (objCableDuctsSqlDB.GetCableDuctsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllCableDuctslist();
                                for (int i = 20; i <= 24; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Contact Block
                        // The contact block table is read through OBJContactBlockSqlDB, and its
                        // slice is 24 to 28.
                        if (OBJContactBlockSqlDB.GetContactBlockList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllContactBlockList();
                                for (int i = 24; i <= 28; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Load Break Switches ACRotary
                        // The load break switch table is checked through
                        // GetPanelAcc_LoadSwitchList and fetched through
                        // GetAllLoadBreakSwitchesList, covering 28 to 32.
                        if (objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllLoadBreakSwitchesList();
                                for (int i = 28; i <= 32; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region HourMeter
                        // The hour meter table takes 32 to 36.
                        if (OBJHoursMeterSqlDB.GetHourMeterList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllHourMeterList();
                                for (int i = 32; i <= 36; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region LedIntegrator
                        // The LED integrator and LED holder tables are separate stores, fetched
                        // one after the other: 36 to 40, then 40 to 44.
                        if (OBJLEDIntegratorSqlDB.GetLEDIntegratorList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllLEDIntegratorList();
                                for (int i = 36; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region LEDHolder
                        // The LED holder table is checked on its own count, so it can be fetched
                        // while the integrator table is skipped.
                        if (OBJLEDHolderSqlDB.GetLEDHoldersList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllLEDHolderList();
                                for (int i = 40; i <= 44; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region PushButtonStationList
                        // Push button stations take 44 to 48.
                        if (objPushButtonStationSqlDB.GetPushButtonStationsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllPushButtonStationList();
                                for (int i = 44; i <= 48; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region PushButtonActuator
                        // The actuator table is fetched through GetAllAcuatorsList, covering 48 to
                        // 52.
                        if (objActuatorDB.GetActuatorsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllAcuatorsList();
                                for (int i = 48; i <= 52; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region IndicatinglampsIntegral
                        // The integral indicating lamp table is read through objIngegralDB and
                        // takes 52 to 56.
                        if (objIngegralDB.GetIntegralList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllIntegralList();
                                for (int i = 52; i <= 56; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ACRotary
                        // AC rotary and DC rotary switches are separate stores: 56 to 60 for AC,
                        // then 60 to 64 for DC.
                        if (objRS_ACRotrayDB.GetRS_ACRotaryList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllACRotaryList();
                                for (int i = 56; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region DC Rotary
                        // The DC rotary table is fetched only when empty, independent of the AC
                        // rotary table above.
                        if (objRS_DCRotaryDB.GetRS_DCRotaryList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllDCRotaryList();
                                for (int i = 60; i <= 64; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion
                        #region CurrentMonitoring
                        // The current monitoring table takes 64 to 68.
                        if (objCurrentMonitroingDB.GetCurrentMonitoringList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllCurrentMonitoringList();
                                for (int i = 64; i <= 68; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ELR_CBCT
                        // The ELR and CBCT table takes 68 to 72.
                        if (objELRCBCT_DB.GetELRCBCTList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllELRCBCTList();
                                for (int i = 68; i <= 72; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        #region FrequencyAndTemprature
                        // The frequency and temperature table takes 72 to 76, fetched through
                        // GetAllFrequencyAndTempList.
                        if (objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllFrequencyAndTempList();
                                for (int i = 72; i <= 76; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Voltage Monitoring
                        // The voltage monitoring table is read through GetVoltageMonitoringDBList
                        // and takes 76 to 80.
                        if (objVoltageMonitoringDB.GetVoltageMonitoringDBList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllVoltageMonitoringList();
                                for (int i = 76; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region TimeSwitches
                        // The panel accessory time switch store, objTimeSwitchesSqlDB, is separate
                        // from the FDP objTimeSwitchesDB. Each is filled only through its own
                        // family.
                        if (objTimeSwitchesSqlDB.GetTimeSwitchesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllTimeSwitchesList();
                                for (int i = 80; i <= 84; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Timers
                        // Panel timers take 84 to 88, using objPannelAcc_TimersDB.
                        if (objPannelAcc_TimersDB.GetTimersList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllPanelTimerList();
                                for (int i = 84; i <= 88; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region EM1000
                        // EM1000 is the last of the 23 panel accessory tables. A fully fetched
                        // panel visit takes 114 steps, about 6.8 s, before the closing stages.
                        if (objPannelAcc_EM1000DB.GetEM1000List().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objPanelAccWebServiceCall.GetAllPanelEM1000List();
                                // This range ends at 92, and the icon stage below starts again at
                                // 90, so the bar can step back by two points when EM1000 was
                                // fetched.
                                for (int i = 88; i <= 92; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        // The title switches to Updating Icons at the same moment for every
                        // family, whatever the bar's last value was.
                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // A panel accessory visit with every table filled and a connection spends
                        // 13 steps, about 0.78 s, on the three closing loops.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // The panel accessory page is rebuilt from the local tables, including any
                        // that stayed empty because a connectivity check failed.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    }
                }

                // Automation gives wider slices to AC drivers, soft starter accessories and PCL
                // (20 or 21 steps each).
                if (FamilyName == "Automation")
                {
                    // The automation branch has six tables, with slices of unequal width.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching Automation...", maskType: MaskType.Black))
                    {
                        // One AutomationWebServiceCall instance serves all six automation tables.
                        AutomationWebServiceCall objAutomationWebServiceCall = new AutomationWebServiceCall();
                        #region ACdrivers

                        // AC drivers take 1 to 20 when fetched.
                        if (objAcDriversDB.GetAutomation_ACDriversList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetAllACdrivers();
                                // Twenty steps of 60 ms take about 1.2 s.
                                for (int i = 1; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region AC_Drives
                        // The AC drives store is checked through GetobjAutomation_AC_DrivesList,
                        // separate from the AC drivers store above. It takes 20 to 30, eleven
                        // steps.
                        if (objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetAllAutomation_AC_DrivesList();
                                for (int i = 20; i <= 30; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SoftStartersAcc
                        // Soft starter accessories take 30 to 50, twenty-one steps, about 1.26 s.
                        if (objSoftStarterAccDB.GetAutomation_SoftStartersList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetSoftStartersAcc();
                                for (int i = 30; i <= 50; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SoftStarters
                        // Soft starters take 50 to 60. This table is checked through
                        // objSoftStarterDB, separate from the accessory store above.
                        if (objSoftStarterDB.GetAutomation_SoftStartList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetSoftStarters();
                                for (int i = 50; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region PCL
                        // The table is checked through GetAutomation_PLCList and fetched through
                        // GetPCL. The slice 60 to 80 is twenty-one steps.
                        if (objPLC.GetAutomation_PLCList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetPCL();
                                for (int i = 60; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region HML
                        // The table is checked through GetAutomation_HMIList and fetched through
                        // GetAllHML, covering 80 to 90. A fully fetched automation visit takes 95
                        // steps, about 5.7 s.
                        if (objHMLDB.GetAutomation_HMIList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                objAutomationWebServiceCall.GetAllHML();
                                for (int i = 80; i <= 90; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // When offline, the automation icons are not refreshed, and the page below
                        // is rebuilt with whatever icons it already has.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }

                        // After the rebuild, the bar covers 95 to 100 before the dialog closes.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }

                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // FDP gives each of 18 tables about 5 points. SPDs get 10 points (80 to 90).
                if (FamilyName == "FDP")
                {
                    // The FDP branch has eighteen tables, most of them in six-step slices.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching FDP...", maskType: MaskType.Black))
                    {
                        // Objfdpcall is the one service object for all eighteen FDP fetches.
                        FDPWebServicesCall Objfdpcall = new FDPWebServicesCall();
                        #region DBAccessories
                        // Distribution board accessories take 1 to 5, five steps, about 0.3 s.
                        if (objDBAccessoriesDB.GetDBAccessoriesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLDBAccessoriesList();
                                for (int i = 1; i <= 5; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region DBDistributionBoards
                        // Distribution boards take 5 to 10. From here through RCCB, each fetched
                        // table adds six steps, about 0.36 s.
                        if (objDBDistributionBoards.GetDistributionBoardsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetAllDBDistributionBoardsList();
                                for (int i = 5; i <= 10; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SMBDClass
                        // The SMBD class table is fetched through GetALLSMDBList and takes 10 to
                        // 15.
                        if (objSMBDClassDB.GetSMBDClassList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLSMDBList();
                                for (int i = 10; i <= 15; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SMDBAccessories
                        // GetDBAccessoriesList is called on objSMDBAccessoriesDB here, a different
                        // store from objDBAccessoriesDB above. The two tables are checked and
                        // fetched independently.
                        if (objSMDBAccessoriesDB.GetDBAccessoriesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetAllSMDBAccessoriesList();
                                for (int i = 15; i <= 20; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Accessories
                        // The general accessories table takes 20 to 25.
                        if (objAccessoriesDB.GetAccessoriesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLAccessoriesList();
                                for (int i = 20; i <= 25; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ACCL
                        // The ACCL table takes 25 to 30.
                        if (objACCLDB.GetACCLList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLACCLList();
                                for (int i = 25; i <= 30; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region CommSolutions
                        // Communication solutions take 30 to 35.
                        if (objCommSolutionsDB.GetCommSolutionsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLCommSolutionsList();
                                for (int i = 30; i <= 35; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region COSwitches
                        // Changeover switches take 35 to 40.
                        if (objCOSwitchesDB.GetCOSwitchesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLCOSwitchesList();
                                for (int i = 35; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region FDP_MCCB
                        // The FDP MCCB table, objFDP_MCCBDB, is separate from the power gear MCCB
                        // store. It takes 40 to 45.
                        if (objFDP_MCCBDB.GetFDP_MCCBList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLFDP_MCCBList();
                                for (int i = 40; i <= 45; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region IndicatingLamps
                        // FDP indicating lamps take 45 to 50. This table is separate from the
                        // panel accessory integral lamp store.
                        if (objIndicatingLampsDB.GetIndicatingLampsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLIndicatingLampsList();
                                for (int i = 45; i <= 50; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region Isolators
                        // Isolators take 50 to 55.
                        if (objIsolatorsDB.GetIsolatorsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLIsolatorsList();
                                for (int i = 50; i <= 55; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region LoosePnS
                        // The LoosePnS table takes 55 to 60.
                        if (objLoosePnSDB.GetLoosePnSList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLLoosePnSList();
                                for (int i = 55; i <= 60; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region MCB
                        // The MCB table takes 60 to 65.
                        if (objMCBDB.GetMCBList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLMCBList();
                                for (int i = 60; i <= 65; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region ModularContactor
                        // Modular contactors take 65 to 70.
                        if (objModularContactorDB.GetModularContactorList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetAllModularContactorList();
                                for (int i = 65; i <= 70; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region RCBO
                        // The RCBO table takes 70 to 75.
                        if (objRCBODB.GetRCBOList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLRCBOList();
                                for (int i = 70; i <= 75; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region RCCB
                        // The RCCB table takes 75 to 80. It is the last of the six-step FDP
                        // slices.
                        if (objRCCBDB.GetRCCBList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetAllRCCBList();
                                for (int i = 75; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region SPDs
                        // SPDs take 80 to 90, eleven steps, about 0.66 s.
                        if (objSPDDB.GetSPDsList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetALLSPDsList();
                                for (int i = 80; i <= 90; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        #region TimeSwitches
                        // FDP time switches are checked through objTimeSwitchesDB. A fully fetched
                        // FDP visit takes 112 steps, about 6.7 s, before the title changes.
                        if (objTimeSwitchesDB.GetTimeSwitchesList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                Objfdpcall.GetAllTimeSwitchesList();
                                // Time switches end at 95, and the icon stage then restarts at 90.
                                // If this table is fetched, the bar falls back by five points.
                                for (int i = 90; i <= 95; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion
                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // The FDP icon refresh uses the same FamilyNameTemp field as every other
                        // branch.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // InitializeSubCategoryPage is called on both the online and offline paths
                        // of the icon step.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }

                // EMS has a single table, which takes the whole 1 to 100 range.
                if (FamilyName == "EMS")
                {
                    // EMS has one table, so its dialog shows a single fetch stage and the three
                    // closing stages.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching EMS...", maskType: MaskType.Black))
                    {
                        // The EMS service object is created even when its one table is already
                        // filled and no fetch happens.
                        EMSWebServiceCall objEMSWebServiceCall = new EMSWebServiceCall();
                        #region DPM
                        // Only the DPM table is checked for EMS. When it has rows, the visit goes
                        // straight to the closing stages, taking about 0.78 s in all.
                        if (objDPMPricingAppDB.GetDPMPricingAppList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The DPM fetch is followed by a full 1 to 100 sweep rather than a
                                // partial slice.
                                objEMSWebServiceCall.GetALLDPMList();
                                // One hundred steps of 40 ms take about 4 s. Afterwards the icon
                                // stage resets the bar to 90.
                                for (int i = 1; i <= 100; i++)
                                {
                                    dialog.PercentComplete = i;
                                    // This loop waits 40 ms per step instead of 60, so its hundred
                                    // steps take about 4 s instead of 6.
                                    await Task.Delay(40);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }
                        #endregion

                        // After a DPM fetch, the title changes while the bar reads 100. The next
                        // loop sets it to 90.
                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // The icon step uses the shared FamilyNameTemp field, read after the DPM
                        // sweep has finished.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // The EMS page is rebuilt from the DPM table, whether or not it was just
                        // fetched.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // EMS hides the loading indicator inside its using block, like the other
                        // branches.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }
                // Protection relays add the same half-second lead-in as agri products before
                // checking their single table.
                if (FamilyName == "Protection Relays")
                {
                    // Protection relays have one table, handled like EMS apart from the
                    // half-second lead-in.
                    using (var dialog = UserDialogs.Instance.Progress("Fetching Relays...", maskType: MaskType.Black))
                    {
                        // The title replaces the dialog's opening text before the pause, so the
                        // bar is not set until the table check or the closing stages.
                        dialog.Title = "Loading Relays...";
                        // The 0.5 s pause runs before the service object is created and before the
                        // table is checked.
                        await Task.Delay(500);
                        // The relay service object is created after the pause, unlike the agri
                        // branch, which creates its object first.
                        RelaysWebServiceCall objRelaysWebServiceCall = new RelaysWebServiceCall();
                        #region Relays_PR
                        // The relay table is checked through objRelays_PRSqlDB. A filled table
                        // skips both the connectivity check and the sweep.
                        if (objRelays_PRSqlDB.GetRelays_PRList().Count() == 0)
                        {
                            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                            if (IsInternetConnected)
                            {
                                // The relay fetch is followed by a 1 to 100 sweep at 40 ms per
                                // step.
                                objRelaysWebServiceCall.GetAllRelays_PRList();
                                // One hundred steps of 40 ms take about 4 s, then the bar drops
                                // back to 90 for the icon stage.
                                for (int i = 1; i <= 100; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(40);
                                }
                            }
                            else { xNoInterConnectionlbl.IsVisible = true; }
                        }

                        #endregion

                        dialog.Title = "Updating Icons";
                        for (int i = 90; i <= 91; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // Offline, the relay icons are not refreshed, and the bar goes from 91 to
                        // 95 at the rebuild loop.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            SubFamilyImageData(FamilyNameTemp);
                            for (int i = 91; i <= 95; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(60);
                            }
                        }
                        // The relay page is rebuilt, then six steps take the bar to 100.
                        InitializeSubCategoryPage();
                        for (int i = 95; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(60);
                        }
                        // Relays hide the loading indicator before the progress dialog is
                        // disposed, as every branch does.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    }
                }
                // Runs after any matched branch has already hidden the indicator, and is the only
                // hide call when FamilyName matched nothing.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                // Records the name of the declaring type for this method alongside the page type
                // name.
                var CurrentClassName1 = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Errors are logged, not rethrown. The loading indicator is hidden on this
                // path, and the page is not rebuilt.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentClassName1, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                // When the exception came from inside a branch, the using block has already
                // disposed that branch's progress dialog before control reaches this catch. Only
                // the loading indicator is left to hide here.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }

    }
}
