/*
 * Handles the popup that adds a search result to the local cart, routes catalogue tile taps to
 * selection pages, loads every product family behind a progress dialog, and builds a CATNO-keyed
 * search list. Adding runs in this order: ValidateFieldsInput checks the popup, then the cart
 * store objCartDB is searched for an open entry (status false) with the same CATNO, project and
 * section, and only then is a Cart row built from FilteredSearchModel and saved. After saving, the
 * popup is closed and the toolbar badge is recounted. GetAllData waits for the sync list first,
 * then calls the family loaders one after another in a fixed order, checking connectivity before
 * each one. The fields objCartDB, lstcart, FilteredSearchModel, objAllListItems and
 * objNotNullListItems are shared with the rest of the page.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CyleRa.DatabaseSqlLite;
using CyleRa.Services;
using CyleRa.CommonUtlity;
using Xamarin.Forms;
using CyleRa.Interface;
using Acr.UserDialogs;
using Plugin.DeviceInfo;
using SQLite;
using static SQLite.SQLite3;
using System.Diagnostics.CodeAnalysis;
using Renci.SshNet;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CyleRa.Model;
using System.Reflection;
using Plugin.Connectivity.Abstractions;
using Plugin.Connectivity;
using MeldaNix.ViewModels;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Saves one cart row for the item shown in the popup. Any exception, for example a
        /// FormatException from a non-numeric quantity, is caught and logged. In that case nothing
        /// is added and the popup stays open.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Validation runs first, and on failure it shows its own error label. The handler
                // then returns without touching the cart or the popup.
                if (ValidateFieldsInput())
                {


                    Cart cart = new Cart();

                    // The duplicate test compares the page's CATNO field with an exact,
                    // case-sensitive string Equals and looks only at rows whose status is false. A
                    // matching row that has status true does not block a new one, so the same item
                    // can be added again once its earlier row has changed status.
                    if (objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList().Find(s => s.CATNO.Equals(CATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The saved row takes its CATNO from FilteredSearchModel, while the
                        // duplicate test above reads the page's CATNO field.
                        cart.CATNO = FilteredSearchModel.CATNO;
                        cart.Description = FilteredSearchModel.Description;

                        cart.Family = FilteredSearchModel.Family;
                        cart.SubFamily = FilteredSearchModel.SubFamily;

                        cart.ItemAddedDate = DateTime.Now;

                        // Project and section come from the popup's entries, which
                        // ValidateFieldsInput has already checked for null and empty text.
                        cart.ProjectName = ProjectSelectEntry.Text;
                        cart.SectionName = SelectSectionEntry.Text;

                        cart.MRP = FilteredSearchModel.MRP;
                        // A new row starts with status false and IsSavedToServer false. That is
                        // the state the duplicate test and the badge count both select on.
                        cart.status = false;
                        cart.IsSavedToServer = false;
                        // Convert.ToInt32 turns null text into 0. Text that is not a whole number
                        // throws, which lands in the catch below.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        if(xDiscount.Text!="" && xDiscount.Text != string.Empty)
                        {
                            cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);

                        }

                        // The popup is closed and the main grid re-enabled only after the row is
                        // stored. A throw from AddToCart therefore leaves the popup up.
                        objCartDB.AddToCart(cart);
                        AbsoluteLayPopup.IsVisible = false;
                        MainGrid.IsEnabled = true;
                        MainGrid.Opacity = 1;
                        // The full list is re-read into the lstcart field, and the badge counts
                        // only rows with status false. For example, three rows with one at status
                        // true give a badge of "2".
                        lstcart =  objCartDB.GetCartlist().ToList();
                        int cartBadgeNumber = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and only when the page has
                        // one. With no toolbar items the count is computed but not shown.
                        if(this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartBadgeNumber), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                // GetCurrentMethod().DeclaringType.Name yields the name of the class that declares
                // this handler. That value is passed as the method-name argument.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The inner exception goes through Convert.ToString, so a null InnerException is
                // logged as an empty string rather than failing.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }


      /// <summary>
      /// Checks run in a fixed order, and the first failure returns false, so at most one new error
      /// label is turned on per call. On success all three error labels are hidden.
      /// </summary>
      public  bool ValidateFieldsInput()
        {

            //Validate all Fields input
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null )
            {
                // Only null and "" are refused; a project name made only of spaces passes. This
                // branch shows its label but leaves the section and discount labels as they were.
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            // Reached only once the project name is present, so the project error is hidden here.
            // Like the project check, this refuses only null or "" and lets whitespace through.
            // The discount label is left as it was.
            if ( SelectSectionEntry.Text == "" || SelectSectionEntry.Text==null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // discountValue is a field of the page. Text the discount entry already shows as an
            // error (not a number, or outside 0 up to but not including 100) is refused as well.
            if(discountValue<0 || discountValue > 100 || errorDiscountLabel.IsVisible)
            {
                // This check hides both earlier labels, since the project and section must already
                // be valid to get this far.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;

                return false;
            }
          
            // Text containing "-" or "," is refused even when discountValue is in range. For
            // example, "1,5" fails here and shows the discount label. Null text skips this check.
            if(xDiscount.Text!=null)
            {
                if(xDiscount.Text.Contains("-") || xDiscount.Text.Contains(","))
                {
                    errorDiscountLabel.IsVisible = true;

                    return false;
                }
            }

            // All labels are cleared only on full success, so a label turned on by an earlier
            // failed attempt stays visible until the input passes.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;

        }

        /// <summary>
        /// Hides both the overlay and the popup frame and re-enables the main grid. The add path
        /// hides only AbsoluteLayPopup.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLayPopup.IsVisible = false;
            FramePopupCart.IsVisible = false;
            MainGrid.IsEnabled = true;
            MainGrid.Opacity = 1;
        }

      /// <summary>
      /// Each tap pushes a new CartWindow instance. The push is not awaited.
      /// </summary>
      private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        #region Navigation On Tapped
        /// <summary>
        /// The first chain picks at most one page by FamilyName, then by ItemName or SubFamilyName
        /// depending on the family. All tests are exact, case-sensitive string comparisons. None of
        /// the PushAsync calls in this handler is awaited.
        /// </summary>
        public void OnPQImageTap_Tapped(object sender, EventArgs args)
        {
            var selectedCatalogue = new CatalogueView
            {

            };
            // The tapped gesture's parameter must be a CatalogueView. Any other type throws
            // InvalidCastException, and this handler does not catch it.
            selectedCatalogue = (CatalogueView)((TappedEventArgs)args).Parameter;


            #region PQS
            // Under PQS, an ItemName outside the six listed pushes nothing from this chain. The
            // later ItemName-only blocks may still match it.
            if (selectedCatalogue.FamilyName == "PQS")
            {
                if (selectedCatalogue.ItemName == "Reactor")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.ReactorView());
                }
                else if (selectedCatalogue.ItemName == "Capacitor")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.CapacitorView());
                }
                else if (selectedCatalogue.ItemName == "TSM")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.TSMView());
                }
                else if (selectedCatalogue.ItemName == "AHF")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.AHFView());
                }
                else if (selectedCatalogue.ItemName == "APFC Relay")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.APFC_RelayView());
                }
                else if (selectedCatalogue.ItemName == "Capacitor Duty Contactor")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PQS.CapacitorDutyContactorView());
                }



            }
            #endregion

            #region Powergear
            else if (selectedCatalogue.FamilyName == "Powergear")
            {
                if (selectedCatalogue.ItemName == "S-D-F")
                {
                    // This push passes animated true explicitly, while the other pushes use the
                    // default overload.
                    Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.SDFView(), true);
                }
                else if (selectedCatalogue.ItemName == "Fuses")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.FusesView());
                }
                else if (selectedCatalogue.ItemName == "Changeover Switch-Disconnector")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.ChangeoverView());
                }
            }
            #endregion

            #region Controlgear
            else if (selectedCatalogue.FamilyName == "Controlgear")
            {
                // Controlgear taps with any other ItemName, such as "Power Contactors", fall
                // through here and are picked up by the later Control gear-III block.
                if (selectedCatalogue.ItemName == "Motor Starters")
                {
                    Navigation.PushAsync(new View.Selection.ControlGear.MS_ISView());
                }
                else if (selectedCatalogue.ItemName == "MPCB")
                {
                    Navigation.PushAsync(new View.Selection.ControlGear.MPCBView());
                }
                else if (selectedCatalogue.ItemName == "OLR")
                {
                    Navigation.PushAsync(new View.Selection.ControlGear.OLR_RelayView());
                }
            }
            #endregion

            #region EMS
            else if (selectedCatalogue.FamilyName == "EMS")
            {
                // EMS routes on SubFamilyName, and only "DPM" leads anywhere.
                if (selectedCatalogue.SubFamilyName == "DPM")
                {
                    Navigation.PushAsync(new View.Selection.EMS.DPM.DPMPricingAppView());
                }
              
            }
            #endregion

            #region FDP
            else if (selectedCatalogue.FamilyName == "FDP")
            {
                // FDP routes on ItemName. "MCB" and "MCCB" here open FDP pages, while the
                // Powergear-III block below tests for "MCCB " with a trailing space.
                if (selectedCatalogue.ItemName == "MCB")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.MCBView());
                }
                else if (selectedCatalogue.ItemName == "Isolators")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.IsolatorsView());
                }
                else if (selectedCatalogue.ItemName == "RCCB")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.RCCBView());
                }
                else if (selectedCatalogue.ItemName == "RCBO")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.RCBOView());
                }
                else if (selectedCatalogue.ItemName == "Accessories")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.AccessoriesView());
                }
                else if (selectedCatalogue.ItemName == "Communication Solutions")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.CommSolutionsView());
                }
                else if (selectedCatalogue.ItemName == "SPDs")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.SPDsView());
                }
                else if (selectedCatalogue.ItemName == "ACCL")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.ACCLView());
                }
                else if (selectedCatalogue.ItemName == "Changeover Switches")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.COSwitchesView());
                }
                else if (selectedCatalogue.ItemName == "Modular Contactor")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.Modular_ContactorView());
                }
                else if (selectedCatalogue.ItemName == "Time Switches")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.TimeSwitchView());
                }
                else if (selectedCatalogue.ItemName == "Indicating Lights")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.IndicatingLampsView());
                }
                else if (selectedCatalogue.ItemName == "Loose Plug & Socket")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.LoosePnSView());
                }
                else if (selectedCatalogue.ItemName == "MCCB")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.FDP.MCCBsView());
                }



            }
            #endregion

            #region Relay
            else if (selectedCatalogue.FamilyName == "Protection Relays")
            {
                // This family is routed only when SubFamilyName equals the family name,
                // "Protection Relays".
                if (selectedCatalogue.SubFamilyName == "Protection Relays")
                {
                    Navigation.PushAsync(new View.Selection.Relays.ProtectionRelayView());
                }
            }
            #endregion

            #region Wire Accessories
            else if (selectedCatalogue.FamilyName == "WireAccessories")
            {
                // Every WireAccessories tap opens the same page, whatever its ItemName or
                // SubFamilyName.
                Navigation.PushAsync(new CyleRa.View.Selection.WireAccessoriesView.WireAcc_Data());
            }
            #endregion

            #region Automation
            else if (selectedCatalogue.FamilyName == "Automation")
            {
                // Automation routes on SubFamilyName, for example "AC drives" opens ACDriversView.
                if (selectedCatalogue.SubFamilyName == "AC drives")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Automation.ACDriversView());
                }
                else if (selectedCatalogue.SubFamilyName == "HMI")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Automation.HMIView());
                }
                else if (selectedCatalogue.SubFamilyName == "Soft Starters Acc")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Automation.SoftStartersView());
                }
                else if (selectedCatalogue.SubFamilyName == "PLC")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Automation.PLCView());
                }



            }
            #endregion

            #region Panel Acc
            else if (selectedCatalogue.FamilyName == "Panel Accessories")
            {

            // Empty branches, such as this one for "Controllers", push nothing from this chain. A
            // tap with that SubFamilyName can still open a page through the ItemName-only blocks
            // below.
            if (selectedCatalogue.SubFamilyName == "Controllers") { }
                else if (selectedCatalogue.SubFamilyName == "Protection Relays")
                {
                    // A "Protection Relays" subfamily under Panel Accessories opens the same relay
                    // page as the Protection Relays family above.
                    Navigation.PushAsync(new View.Selection.Relays.ProtectionRelayView());
                }
                else if (selectedCatalogue.SubFamilyName == "Motor Starters") { }
                else if (selectedCatalogue.SubFamilyName == "Protection Relays") { }
                else if (selectedCatalogue.SubFamilyName == "Push Buttons") { }
                else if (selectedCatalogue.SubFamilyName == "Buzzer")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.BuzzerView());
                }
                else if (selectedCatalogue.SubFamilyName == "Cable Ducts")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.CableDucts());
                }
                else if (selectedCatalogue.SubFamilyName == "Contact Block")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.ContactBlock());
                }
                else if (selectedCatalogue.SubFamilyName == "Hour Meter and Counters")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.HourMetersAndCounters());
                }
                else if (selectedCatalogue.SubFamilyName == "Push Button Station")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.PushButtonStation());
                }
                else if (selectedCatalogue.SubFamilyName == "Indicating Lamps")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.IndicatingLamps());
                }
                else if (selectedCatalogue.SubFamilyName == "Time Switches")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.TimeSwitches());
                }
                else if (selectedCatalogue.SubFamilyName == "Load Break Switches")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.LoadBreakSwitches());
                }
                else if (selectedCatalogue.SubFamilyName == "LED Holder")
                {
                    Navigation.PushAsync(new View.Selection.Panel_Acc.LEDHolder());
                }
            }
            #endregion

            #region Agri Products
            else if (selectedCatalogue.FamilyName == "Agri Products")
            {
                // Agri Products routes on SubFamilyName. The strings include the "/" and the
                // spacing exactly as written, for example "1 Phase Starters/Controllers".
                if (selectedCatalogue.SubFamilyName == "1 Phase Starters/Controllers")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.OnePhaseView());
                }
                else if (selectedCatalogue.SubFamilyName == "Submersible cables")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.SubmerisbleView());
                }
                else if (selectedCatalogue.SubFamilyName == "Capacitors")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.CapacitorsView());
                }
                else if (selectedCatalogue.SubFamilyName == "Communication Device")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.CommunicationDeviceView());
                }
                else if (selectedCatalogue.SubFamilyName == "Timers")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.TimersView());
                }
                else if (selectedCatalogue.SubFamilyName == "SCPD")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.SCPDView());
                }
                else if (selectedCatalogue.SubFamilyName == "Water Level Controller")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.WaterLevelView());
                }
                else if (selectedCatalogue.SubFamilyName == "SPPR")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.SPPRView());
                }
                else if (selectedCatalogue.SubFamilyName == "Spares")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.SparesView());
                }
                else if (selectedCatalogue.SubFamilyName == "3 Phase Starters/Controllers")
                {
                    Navigation.PushAsync(new CyleRa.View.Selection.Agri_Products.ThreePhaseView());
                }



            }
            #endregion

            #region Control gear-III
            // This block and the ones after it are checked on every tap, whatever the FamilyName
            // and whether or not a page was already pushed above. They match on ItemName alone,
            // except "Accessories and Spares", which ACB and MCCB share and SubFamilyName tells apart.
            if (selectedCatalogue.ItemName == "Power Contactors")
            {
                // Take a tap with FamilyName "Controlgear" and ItemName "Power Contactors". The
                // first chain finds no match, so this block supplies the page.
                Navigation.PushAsync(new CyleRa.View.Selection.ControlGear.Contactors.PowerContactorsView());
            }
            else if (selectedCatalogue.ItemName == "Control Contactors")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.ControlGear.Contactors.ControlContactorsView());
            }
            #endregion

            #region FDP-II
            // SMDB and distribution board items are matched here by ItemName for any family.
            if (selectedCatalogue.ItemName == "SMDB")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.FDP.SMBD.SMBDView());
            }
            else if (selectedCatalogue.ItemName == "SMDB Accessories")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.FDP.SMBD.SMDBAccessoriesView());
            }
            else if (selectedCatalogue.ItemName == "Distribution Boards")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.FDP.DistributionBoards.DistributionBoardsView());
            }
            else if (selectedCatalogue.ItemName == "DB Accessories")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.FDP.DistributionBoards.DBAccessoriesView());
            }
            #endregion

            #region Powergear-III
            // "Accessories and Spares" is told apart by SubFamilyName. With SubFamilyName "ACB" it
            // opens the ACB page, with "MCCB" the MCCB page, and any other subfamily opens nothing
            // here.
            if (selectedCatalogue.ItemName == "Accessories and Spares" && selectedCatalogue.SubFamilyName == "ACB")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.ACB.DataAccView());
            }
            else if (selectedCatalogue.ItemName == "Breaker")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.ACB.DataBreakerView());
            }
            else if (selectedCatalogue.ItemName == "Accessories and Spares" && selectedCatalogue.SubFamilyName == "MCCB")
            {
                Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.MCCB.MCCB_AccView());
            }
            else if (selectedCatalogue.ItemName == "MCCB ")
            {
                // The comparison string is "MCCB " with a trailing space, so an ItemName of "MCCB"
                // does not match here.
                Navigation.PushAsync(new CyleRa.View.Selection.PowerGear.MCCB.PGMCCBView());
            }
            #endregion

            #region Panel Acc
            // This chain is separate from the first one, so one tap can push two pages. For
            // example, FamilyName "Agri Products" with SubFamilyName "Timers" and ItemName
            // "Timers" pushes TimersView above and then Timers_Timer here.
            if (selectedCatalogue.ItemName == "Actuators & Push Buttons")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.PushButton.Actuators());
            }
            else if (selectedCatalogue.ItemName == "Entegral")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.PushButton.Integral());
            }
            else if (selectedCatalogue.ItemName == "Lens Cap")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.AccessoriesView.LensCapView());
            }
            else if (selectedCatalogue.ItemName == "Metal Plate")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.AccessoriesView.MetalPlateView());
            }
            else if (selectedCatalogue.ItemName == "Miscellaneous")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.AccessoriesView.MiscellaneousView());
            }
            else if (selectedCatalogue.ItemName == "Shroud Boot")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.AccessoriesView.ShroudBootActuators());
            }
            else if (selectedCatalogue.ItemName == "CurrentMonitoringRelay")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.SupplyMonitoringView.CurrentMonitoringView());
            }
            else if (selectedCatalogue.ItemName == "ELR/CBCT")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.SupplyMonitoringView.ELRCBCTView());
            }
            else if (selectedCatalogue.ItemName == "FrequencyAndTemp")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.SupplyMonitoringView.FrequncyAndTempratureView());
            }
            else if (selectedCatalogue.ItemName == "Voltage")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.SupplyMonitoringView.VoltageMonitoringView());
            }
            else if (selectedCatalogue.ItemName == "Timers")
            {
                // "Timers" here is an ItemName test and applies to any family.
                Navigation.PushAsync(new View.Selection.Panel_Acc.TimerFolder.Timers_Timer());
            }
            else if (selectedCatalogue.ItemName == "EM1000")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.TimerFolder.EM1000());
            }
            else if (selectedCatalogue.ItemName == "AC Rotary Switches")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.RotratSwitchesView.RS_ACRotaryView());
            }
            else if (selectedCatalogue.ItemName == "DC Rotary Switches")
            {
                Navigation.PushAsync(new View.Selection.Panel_Acc.RotratSwitchesView.RS_DCRotaryView());
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// The method is async void, so callers cannot await it or see its exceptions. When
        /// connected, the delay loops alone take 110 ticks of 60 ms, about 6.6 seconds, on top of
        /// the sync call. The dialog is created shown, with a black mask, and the using block
        /// disposes it on exit.
        /// </summary>
        public async void GetAllData()
        {

           

            using (var dialog = UserDialogs.Instance.Progress("Loading", null, null, true, MaskType.Black))
            {
                
                // Connectivity is re-read before every step, so losing the connection partway
                // skips only the steps after that point. Families already loaded stay loaded.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The sync list is fetched before any family data, and the walks below wait
                    // for it. If this first check finds no connection, the label is not shown
                    // here; the next step shows it.
                    await GetSyncUpdatedListAsync();
                    // The loaders are called without await. The percentage moves only inside these
                    // delay loops, and each loop's range ends where the next one starts.
                    for (int i = 1; i <= 5; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }

                }



                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading EMS";
                    GetEMS();
                    for (int i = 5; i <= 10; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    // The no-connection label is only ever turned on in this method, so once shown
                    // it stays visible through the remaining steps.
                    xNoInterConnectionlbl.IsVisible = true;
                }


                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Wire Accessories";
                    GetWireAccessories();
                    for (int i = 10; i <= 15; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }



                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Relay";
                    GetRelay();
                    for (int i = 15; i <= 20; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }



                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading PQS";
                    GetPQS();
                    for (int i = 20; i <= 26; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }



                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Control Gear";
                    GetControlGear();
                    for (int i = 26; i <= 32; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }


                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Agri Products";
                    GetAgriProducts();
                    for (int i = 32; i <= 45; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }




                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Automation";
                    GetAutomation();
                    for (int i = 45; i <= 53; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }


                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading FDP";
                    GetFDP();
                    for (int i = 53; i <= 67; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }


                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Panel Acc";
                    GetPanelAcc();
                    for (int i = 67; i <= 80; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }


                if (CrossConnectivity.Current.IsConnected)
                {
                    dialog.Title = "Loading Power Gear";
                    GetPowerGear();
                    // The last step runs 21 ticks, from 80 to 100 inclusive, which is about 1.26
                    // seconds before the dialog closes.
                    for (int i = 80; i <= 100; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }

                // Runs whether or not any step loaded data, so the dialog is dismissed even when
                // every step was skipped.
                UserDialogs.Instance.HideLoading();
            }

        }

        /// <summary>
        /// Rebuilds the CATNO-keyed list from scratch on each call, so repeated calls do not pile
        /// up entries.
        /// </summary>
        public void getSearchByCatNoList()
        {
            objAllListItems = new ObservableCollection<SearchModel>();
            objNotNullListItems = new ObservableCollection<SearchModel>();
            ObservableCollection<SearchModel> objNullListItems = new ObservableCollection<SearchModel>();

            // The items from GetAllItems replace the collection created just above.
            objAllListItems = GetAllItems();
            foreach (SearchModel items in objAllListItems)
            {

                // Items with a null CATNO are kept out of objNotNullListItems and gathered in a
                // local list instead.
                if (items.CATNO != null)
                {
                    // Each item scans the list kept so far with an exact, case-sensitive Equals,
                    // and only the first item per CATNO is kept, in source order. For example,
                    // CATNOs A, B, A, null give A and B in objNotNullListItems and the null item
                    // in the local list.
                    var chkExistslist = objNotNullListItems.Where(s => s.CATNO.Equals(items.CATNO)).ToList();
                    if (chkExistslist.Count == 0)
                    {
                        objNotNullListItems.Add(items);
                    }


                }
                else
                {
                    objNullListItems.Add(items);
                }
               

            }

        }
    }
  
}
