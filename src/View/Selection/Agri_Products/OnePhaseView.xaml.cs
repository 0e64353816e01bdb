/*
 * Runs a step-by-step selector over the records loaded from Phase1DB. The user picks phase, HP,
 * type, family, relay, coil, start cap, run cap and meter in turn, and each choice narrows
 * filteredPhase1Model and reveals the next picker. Each picker handler refilters the full list
 * using its own value plus the current selection of every picker above it, hides every frame below
 * it, and auto-selects when only one option remains, so one choice can run down the whole chain.
 * The count label's text then decides whether the bottom bar opens an explore list or an
 * add-to-cart popup. That popup writes cart rows through CartDB and then refreshes the toolbar
 * badge.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnePhaseView : ContentPage
    {
        /// <summary>
        /// Full, unfiltered record list, loaded once in the constructor; every picker handler
        /// filters from this list rather than from the previous result.
        /// </summary>
        public List<Phase1Model> lstPhase1Model = new List<Phase1Model>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Records matching the current picker selections. Explore and add-to-cart read it, so it
        /// must reflect the latest pick before the bottom bar is tapped.
        /// </summary>
        public List<Phase1Model> filteredPhase1Model = new List<Phase1Model>();
        public Phase1DB objPhase1DB = new Phase1DB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Written only by xDiscount_TextChanged and read by ValidateFieldsInput; it is set to -1
        /// for non-numeric text so that validation rejects it.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Bound to xPhase.ItemsSource in InitializeComponent; the other option lists are assigned
        /// to their pickers directly.
        /// </summary>
        public List<string> lstPhase { get; set; }
        public List<string> lstHp { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstRelay { get; set; }
        public List<string> lstCoil { get; set; }
        public List<string> lstStartCap { get; set; }
        public List<string> lstRunCap { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstMeter { get; set; }
        /// <summary>
        /// Suggestion source for the project entry; it stays null when the cart was empty at
        /// construction, and the entry handler then shows no suggestions.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Bound to xPhase.SelectedItem and set only when exactly one phase exists, so that phase
        /// is preselected when the bindings are applied.
        /// </summary>
        public string SingleItem { get; set; }
        public OnePhaseView()
        {
            // Must run before anything else here, because it creates every control the following
            // lines size and fill.
            InitializeComponent();
            try
            {
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                // The try block covers the data loading too, so a database failure is logged and
                // leaves the page with empty pickers instead of crashing the constructor.
                lstPhase1Model = objPhase1DB.GetPhase1List().ToList();

                // Sorting by PadNumbers makes numeric parts compare by value: "2" becomes
                // "0000000002" and "10" becomes "0000000010", so "2" comes first, whereas plain
                // string order would put "10" first.
                lstPhase = lstPhase1Model.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With a single phase there is nothing to choose. SingleItem is bound to the
                // picker's selection, so the phase is selected automatically and the HP step opens
                // without user input.
                if (lstPhase.Count == 1)
                {
                    SingleItem = lstPhase.FirstOrDefault();
                }
                // Before any pick the filtered set is the whole list, so the count shows every
                // record and Explore lists them all.
                filteredPhase1Model = lstPhase1Model;
                // Assigning the text raises lstCount_PropertyChanged, which was attached in
                // InitializeComponent; if there is only one record, the bar immediately reads "Add
                // to Cart".
                lstCount.Text = lstPhase1Model.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Name suggestions are built only when the cart already has rows; otherwise
                // lstStrProjectName and lstStrSectionName stay null.
                if (lstcart.Count > 0)
                {

                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Reads the cart table again instead of reusing lstcart, taking the project
                    // and section names from existing cart rows.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();


                    // Cart names come first and price-list names after them, and Distinct removes
                    // repeats; for example, cart ["A","B"] plus price list ["B","C"] gives
                    // ["A","B","C"]. The comparison is case-sensitive, so "a" and "A" both stay.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Set last because these plain properties raise no change notice, so the xPhase
                // bindings read lstPhase and SingleItem only when the context is assigned.
                BindingContext = this;
            }
            catch (Exception ex)
            {


                // The declaring type of the current method is this page, so currentPageName holds
                // the class name, not the handler name. The same pattern logs every caught
                // exception in this file, and the page keeps whatever state was set before the
                // throw.
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));


            }

        }
        public static string PadNumbers(string input)
        {
            // Left-pads every run of digits to 10 characters, for example "HP 7.5" becomes "HP
            // 0000000007.0000000005"; runs already 10 or more digits long stay unchanged. A null
            // input makes Regex.Replace throw, which the calling handler's catch logs.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // A new cart page is pushed on each tap; when the user comes back, OnAppearing runs
            // again and refreshes the badge count.
            Navigation.PushAsync(new CartWindow());

        }

        /// <summary>
        /// First step of the cascade, fired by a user pick or by the SingleItem binding.
        /// </summary>
        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                // A null selection, such as a cleared picker, is ignored, so the filter and the
                // visible frames stay as they were.
                if (selectedOption != null)
                {

                    // Only the phase is checked here, because no picker sits above this one.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Phase.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstHp = filteredPhase1Model.Select(s => s.HP).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHp != null && lstHp.Count > 0)
                    {
                        FrameHP.IsVisible = true;
                        xHP.ItemsSource = lstHp;
                    }
                    // Every frame below HP is hidden, including the product details, because
                    // earlier choices further down no longer apply to the new phase. Their pickers
                    // keep old selections, but later handlers filter only on pickers above them.
                    FrameType.IsVisible = false;
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Selecting the only HP value raises xHP_SelectedIndexChanged at once, so a
                    // chain of single-option steps resolves itself down to the first real choice.
                    if (lstHp.Count == 1)
                    {
                        xHP.SelectedItem = lstHp.FirstOrDefault();
                    }
                    // The phase frame is hidden only when there was a single phase to begin with,
                    // since that step was decided automatically.
                    if (lstPhase.Count == 1)
                    {
                        FramePhase.IsVisible = false;
                    }


                }

            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));



            }
        }

       

        private void xHP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Each step checks its own value against every picker above it, here HP
                    // together with the phase already chosen.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.HP.Equals(selectedOption) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstType = filteredPhase1Model.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstType != null && lstType.Count > 0)
                    {
                        xType.ItemsSource = lstType;
                        FrameType.IsVisible = true;
                    }

                    // Hides everything below Type, for the same reason as in the phase handler.
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single type selects itself and moves on to the family step.
                    if (lstType.Count == 1)
                    {
                        xType.SelectedItem = lstType.FirstOrDefault();
                    }


                }
            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));



            }
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Type, HP and phase must all match, so changing an upper picker without going
                    // through this handler again would leave the count based on the older
                    // combination.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Type.Equals(selectedOption) && s.HP.Equals(xHP.SelectedItem)
                                                               && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstFamily = filteredPhase1Model.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lstFamily;
                        FrameFamily.IsVisible = true;
                    }

                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Auto-selects the family when only one exists, which triggers
                    // xFamily_SelectedIndexChanged.
                    if (lstFamily.Count == 1)
                    {
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));




            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The four upper selections plus the chosen family must all match.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Family.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstRelay = filteredPhase1Model.Select(s => s.Relay).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRelay != null && lstRelay.Count > 0)
                    {
                        xRelay.ItemsSource = lstRelay;
                        FrameRelay.IsVisible = true;
                    }
                    // Hides every stage from coil down, plus the result panel.
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A lone relay value is picked automatically, continuing the chain.
                    if (lstRelay.Count == 1)
                    {
                        xRelay.SelectedItem = lstRelay.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xRelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Relay, family, type, HP and phase must all match.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Relay.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstCoil = filteredPhase1Model.Select(s => s.Coil).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstCoil != null && lstCoil.Count > 0)
                    {
                        xCoil.ItemsSource = lstCoil;
                        FrameCoil.IsVisible = true;
                    }
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Auto-selects the only coil, which fires xCoil_SelectedIndexChanged.
                    if (lstCoil.Count == 1)
                    {
                        xCoil.SelectedItem = lstCoil.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xCoil_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Six fields must match: coil plus every picker above it.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Coil.Equals(selectedOption) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstStartCap = filteredPhase1Model.Select(s => s.Start_Cap).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstStartCap != null && lstStartCap.Count > 0)
                    {
                        xStartCap.ItemsSource = lstStartCap;
                        FrameStartCap.IsVisible = true;
                    }
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single start-cap value selects itself and opens the run-cap step.
                    if (lstStartCap.Count == 1)
                    {
                        xStartCap.SelectedItem = lstStartCap.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xStartCap_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Seven fields must match: start cap plus every picker above it.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Start_Cap.Equals(selectedOption) && s.Coil.Equals(xCoil.SelectedItem) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstRunCap = filteredPhase1Model.Select(s => s.Run_Cap).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRunCap != null && lstRunCap.Count > 0)
                    {
                        xRunCap.ItemsSource = lstRunCap;
                        FrameRunCap.IsVisible = true;
                    }
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Auto-selects the only run-cap value, which triggers the meter step.
                    if (lstRunCap.Count == 1)
                    {
                        xRunCap.SelectedItem = lstRunCap.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xRunCap_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Eight fields must match; the meter list produced next is the last option
                    // list in the chain.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Run_Cap.Equals(selectedOption) && s.Start_Cap.Equals(xStartCap.SelectedItem) && s.Coil.Equals(xCoil.SelectedItem) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstMeter = filteredPhase1Model.Select(s => s.Meter).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstMeter != null && lstMeter.Count > 0)
                    {
                        xMeter.ItemsSource = lstMeter;
                        FrameMeter.IsVisible = true;
                    }
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single meter value selects itself, which runs the final handler and may
                    // show the product details.
                    if (lstMeter.Count == 1)
                    {
                        xMeter.SelectedItem = lstMeter.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xMeter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Final step: all nine fields must match the current selections.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Meter.Equals(selectedOption) && s.Run_Cap.Equals(xRunCap.SelectedItem) && s.Start_Cap.Equals(xStartCap.SelectedItem) && s.Coil.Equals(xCoil.SelectedItem) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();
                    // Details are shown only when the nine selections identify exactly one record;
                    // if several records share all nine values, the result panel stays hidden
                    // while the count still shows how many match.
                    if (filteredPhase1Model.Count == 1)
                    {
                        Phase1Model obj = filteredPhase1Model.FirstOrDefault();
                        xDescription.Text = obj.Description;
                        xMRP.Text = obj.MRP;
                        xCATNO.Text = obj.CATNO;
                        xFeatures.Text = obj.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number together with the fixed family and
                        // sub-family strings used elsewhere on this page.
                        UserBrowsingData.FillData(obj.CATNO, "Agri Products", "1 Phase Starters/Controllers", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text set by lstCount_PropertyChanged decides the action: "Explore"
                // lists the current matches, and any other text opens the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> exploreList = new List<Cart>();
                    Cart objCart = null;
                    // Builds display-only Cart objects that are not saved here; each gets the
                    // quantity currently shown in QuantityLabel, which starts at "1".
                    foreach (Phase1Model obj in filteredPhase1Model)
                    {
                        objCart = new Cart();
                        objCart.CATNO = obj.CATNO;
                        objCart.Description = obj.Description;
                        objCart.MRP = obj.MRP;
                        objCart.Features = obj.Features;
                        objCart.SubFamily = "1 Phase Starters/Controllers";
                        objCart.Family = "Agri Products";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreList.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(exploreList, ""));
                }
                else
                {
                    // Opens the popup overlay, and disables and dims the main selector so it
                    // cannot be used while the popup is open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Runs for any property change on lstCount, not only Text, and re-derives the bar label
        /// from the current count text each time.
        /// </summary>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // For example, a count of "1" gives "Add to Cart", while "0" or "12" gives
                    // "Explore".
                    if (lstCount.Text=="1")
                    {
                        LabelText.Text = "Add to Cart";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                    else
                    {
                        LabelText.Text = "Explore";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting the entry text raises ProjectSelectEntry_TextChanged, which finds an exact match
        /// and returns early; hiding the list afterwards is what closes the suggestions.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters the suggestion list as the user types, comparing names case-insensitively.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName == null)
            {
                errorProjectSelectEntry.IsVisible = false;
            }
            else
            {
                List<string> nameListvar = new List<string>();
                // An exact match, ignoring case, means the name is already complete, so the
                // handler returns and leaves the list and the error label as they are.
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                // Substring matching: typing "pro" matches both "Project A" and "New Pro".
                nameListvar = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (nameListvar.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = nameListvar;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text matches every name by substring, so the list was just shown; this
                // check then hides it again and shows the error label instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Same matching rules as the project entry, applied to section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName == null)
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
            else
            {
                List<string> nameListvar = new List<string>();

                // An exact case-insensitive match returns early without changing the visibility of
                // the list.
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                nameListvar = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (nameListvar.Count() > 0)
                {
                    SectionNameList.ItemsSource = nameListvar;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // Empty text shows the error and hides the list that the substring match had just
                // opened.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                    return;
                }
            }
        }

        /// <summary>
        /// The text is assigned before the list is hidden; the resulting TextChanged sees an exact
        /// match and returns, so this line is what closes the list.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Reached only from the popup, which opens when the match count reads "1", so
        /// filteredPhase1Model holds the single selected product.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();

                    // Only rows with status false are searched for duplicates, and the same status
                    // filter is used for the badge count below.
                    List<Cart> cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredPhase1Model.FirstOrDefault().CATNO;
                    // A duplicate means the same catalogue number with the same project and
                    // section text; the comparison is exact and case-sensitive, so "Site" and
                    // "site" count as different entries.
                    var foundItem = cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart instance is filled and passed to AddToCart on each pass
                        // through this loop.
                        foreach (Phase1Model obj in filteredPhase1Model)
                        {
                            objcart.CATNO = obj.CATNO;
                            objcart.Description = obj.Description;
                            objcart.MRP = obj.MRP;
                            objcart.Features = obj.Features;
                            objcart.SubFamily = "1 Phase Starters/Controllers";
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.Family = "Agri Products";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            // QuantityLabel mirrors the stepper, so its text is a whole number
                            // from 1 to 199.
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objcart.DiscountPercentage = (double?)Convert.ToDouble(xDiscount.Text);
                            }

                            // Each saved row starts with IsSavedToServer and status set to false,
                            // which puts it in the count used for the badge.
                            objCartDB.AddToCart(objcart);
                        }
                        // Hiding AbsoluteLay hides the popup inside it and re-enables the selector
                        // behind it.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart so that the badge includes the row just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure shows only its own error: project name, then
        /// section name, then discount. When an earlier error clears, the later check hides it.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;

                return false;
            }
            else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;

                return false;
            }
            else if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;

                return false;
            }
            else
            {
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }

        /// <summary>
        /// Runs on first display and again each time the user returns to this page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no records there is nothing to select, so the user is warned and the page
                // is popped off the stack.
                if (lstPhase1Model == null || lstPhase1Model.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in 1 Phase Starters/Controllers", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception)
            {
                // Rethrows unchanged, so any failure here goes to the caller and is not logged
                // like the handler errors.
                throw;
            }
        }
        /// <summary>
        /// Counts cart rows with status false and shows that number on the first toolbar item,
        /// which is the cart icon added in InitializeComponent.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Closes the popup without saving; the entries keep their text for the next time the popup
        /// opens.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// The stepper's NewValue is a double, and a value such as 3.0 prints as "3", so
        /// Convert.ToInt32 on the label text works later.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the entry text on every keystroke, and shows the range
        /// error at once instead of waiting for Ok.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits, and an optional fraction with digits
                // after the point: "12", "12.5" and "-3" match, while ".5", "5." and "1e2" do not.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        // Non-numeric text sets -1 so that ValidateFieldsInput fails on the range
                        // check.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Empty text means no discount requested, recorded as 0, which passes
                    // validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // The layout and its name templates, from OnePhaseView.LeadsRepeat.cs (the rest of that piece is another app's page).
        private Grid Gridmain;
        private StackLayout mainStack;
        private Frame FramePhase;
        private Picker xPhase;
        private Frame FrameHP;
        private Picker xHP;
        private Frame FrameType;
        private Picker xType;
        private Frame FrameFamily;
        private Picker xFamily;
        private Frame FrameRelay;
        private Picker xRelay;
        private Frame FrameCoil;
        private Picker xCoil;
        private Frame FrameStartCap;
        private Picker xStartCap;
        private Frame FrameRunCap;
        private Picker xRunCap;
        private Frame FrameMeter;
        private Picker xMeter;
        /// <summary>
        /// Header shown above the details panel when a single product is identified.
        /// </summary>
        private Frame xRecommedProduct;
        /// <summary>
        /// Details panel holding the catalogue number, description, MRP and features of the single
        /// matching record.
        /// </summary>
        private Frame FrameMCD;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        private StackLayout StackSubmit;
        private Frame exploreCounts;
        /// <summary>
        /// Shows the number of current matches; its text also drives LabelText through
        /// lstCount_PropertyChanged.
        /// </summary>
        private Label lstCount;
        /// <summary>
        /// Its text, "Explore" or "Add to Cart", is what OnStackGestureExploreTapped checks to
        /// choose its action.
        /// </summary>
        private Label LabelText;
        /// <summary>
        /// Overlay holding the popup; showing or hiding it opens or closes the add-to-cart form.
        /// </summary>
        private AbsoluteLayout AbsoluteLay;
        private Frame FramePopup;
        private Entry ProjectSelectEntry;
        private Label errorProjectSelectEntry;
        private ListView ProjectNameList;
        private Entry SelectSectionEntry;
        private Label errorSelectionSelectEntry;
        private ListView SectionNameList;
        /// <summary>
        /// Starts at "1" and is updated only by the stepper, which keeps it within 1 to 199.
        /// </summary>
        private Label QuantityLabel;
        private Stepper StepperQty;
        private Entry xDiscount;
        private Label errorDiscountLabel;
        private Button btnokayAddtoCart;
        private Button btnCancel;

        #region Layout
        /// <summary>
        /// Builds the whole page in code. The cart icon is the first toolbar item, which the badge
        /// code relies on. Only the phase frame starts visible; the other stages come from
        /// SelectionFrame hidden. The overlay is the second child of Gridmain, so it draws above
        /// the selector. lstCount.PropertyChanged is attached after the label is styled, so those
        /// assignments do not run the handler.
        /// </summary>
        private void InitializeComponent()
        {
            Color darkBlue = Color.FromHex("#003F72");
            Color lightBlue = Color.FromHex("#0077BD");
            Color lightGray = Color.FromHex("#EEEEEE");
            double small = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double medium = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            Title = "1 Phase Starters/Controllers";

            ToolbarItem cartIcon = new ToolbarItem
            {
                Name = "CartIcon",
                Order = ToolbarItemOrder.Primary,
                Icon = "CartTab",
                Text = "Cart",
                Priority = 0
            };
            cartIcon.Clicked += CartIcon_Clicked;
            ToolbarItems.Add(cartIcon);

            xPhase = new Picker();
            xPhase.SetBinding(Picker.ItemsSourceProperty, "lstPhase");
            xPhase.SetBinding(Picker.SelectedItemProperty, "SingleItem");
            xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;
            xPhase.TextColor = Color.Black;
            xPhase.Title = "Select Phase";
            FramePhase = new Frame
            {
                IsVisible = true,
                Padding = new Thickness(10, 10, 10, 5),
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new Label { TextColor = Color.Black, Text = "Phase", FontAttributes = FontAttributes.Bold },
                        xPhase
                    }
                }
            };

            xHP = new Picker { TextColor = Color.Black, Title = "Select HP" };
            xHP.SelectedIndexChanged += xHP_SelectedIndexChanged;
            FrameHP = SelectionFrame("HP", xHP);

            xType = new Picker { TextColor = Color.Black, Title = "Select Type" };
            xType.SelectedIndexChanged += xType_SelectedIndexChanged;
            FrameType = SelectionFrame("Type", xType);

            xFamily = new Picker { TextColor = Color.Black, Title = "Select Family" };
            xFamily.SelectedIndexChanged += xFamily_SelectedIndexChanged;
            FrameFamily = SelectionFrame("Family", xFamily);

            xRelay = new Picker { TextColor = Color.Black, Title = "Select Relay" };
            xRelay.SelectedIndexChanged += xRelay_SelectedIndexChanged;
            FrameRelay = SelectionFrame("Relay", xRelay);

            xCoil = new Picker { TextColor = Color.Black, Title = "Select Coil" };
            xCoil.SelectedIndexChanged += xCoil_SelectedIndexChanged;
            FrameCoil = SelectionFrame("Coil", xCoil);

            xStartCap = new Picker { TextColor = Color.Black, Title = "Select Start Cap" };
            xStartCap.SelectedIndexChanged += xStartCap_SelectedIndexChanged;
            FrameStartCap = SelectionFrame("Start Cap", xStartCap);

            xRunCap = new Picker { TextColor = Color.Black, Title = "Select Run Cap" };
            xRunCap.SelectedIndexChanged += xRunCap_SelectedIndexChanged;
            FrameRunCap = SelectionFrame("Run Cap", xRunCap);

            xMeter = new Picker { TextColor = Color.Black, Title = "Select Meter" };
            xMeter.SelectedIndexChanged += xMeter_SelectedIndexChanged;
            FrameMeter = SelectionFrame("Meter", xMeter);

            xRecommedProduct = new Frame
            {
                BackgroundColor = darkBlue,
                CornerRadius = 5,
                IsVisible = false,
                OutlineColor = Color.White,
                Content = new Label
                {
                    Text = "Recommended Product",
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = medium,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };

            xCATNO = new Label { FontSize = small, TextColor = Color.Black };
            xDescription = new Label { TextColor = Color.Black, FontSize = small };
            xMRP = new Label { TextColor = Color.Black, FontSize = small };
            xFeatures = new Label { TextColor = Color.Black, FontSize = small };

            FrameMCD = new Frame
            {
                IsVisible = false,
                Padding = new Thickness(5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 20),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            Children =
                            {
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.Start,
                                    Children =
                                    {
                                        new Label { Text = "CATNO: ", TextColor = Color.Black, FontSize = small, FontAttributes = FontAttributes.Bold },
                                        xCATNO
                                    }
                                },
                                new StackLayout
                                {
                                    Children =
                                    {
                                        new Label { Text = "Description: ", TextColor = Color.Black, FontSize = small, FontAttributes = FontAttributes.Bold },
                                        xDescription
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    HorizontalOptions = LayoutOptions.Start,
                                    Children =
                                    {
                                        new Label { Text = "MRP: ", TextColor = Color.Black, FontSize = small, FontAttributes = FontAttributes.Bold },
                                        xMRP
                                    }
                                },
                                new StackLayout
                                {
                                    Children =
                                    {
                                        new Label { Text = "Features: ", TextColor = Color.Black, FontSize = small, FontAttributes = FontAttributes.Bold },
                                        xFeatures
                                    }
                                }
                            }
                        }
                    }
                }
            };

            mainStack = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 5),
                Children =
                {
                    new ScrollView
                    {
                        Content = new Frame
                        {
                            BackgroundColor = darkBlue,
                            CornerRadius = 15,
                            Padding = new Thickness(10),
                            Content = new StackLayout
                            {
                                Orientation = StackOrientation.Vertical,
                                Children =
                                {
                                    FramePhase,
                                    FrameHP,
                                    FrameType,
                                    FrameFamily,
                                    FrameRelay,
                                    FrameCoil,
                                    FrameStartCap,
                                    FrameRunCap,
                                    FrameMeter,
                                    xRecommedProduct,
                                    FrameMCD
                                }
                            }
                        }
                    }
                }
            };

            lstCount = new Label { TextColor = Color.Black, BackgroundColor = lightGray };
            lstCount.FontAttributes = FontAttributes.Bold;
            lstCount.FontSize = medium;
            lstCount.VerticalTextAlignment = TextAlignment.Center;
            lstCount.HorizontalTextAlignment = TextAlignment.Center;
            lstCount.VerticalOptions = LayoutOptions.CenterAndExpand;
            lstCount.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lstCount.FontFamily = "Regular";

            exploreCounts = new Frame
            {
                CornerRadius = 5,
                Padding = new Thickness(0),
                BackgroundColor = lightGray,
                Content = lstCount
            };

            LabelText = new Label
            {
                TextColor = Color.White,
                BackgroundColor = lightBlue,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Explore",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = "Regular"
            };

            StackSubmit = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = lightBlue,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            lstCount.PropertyChanged += lstCount_PropertyChanged;
            TapGestureRecognizer exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            exploreTap.Tapped += OnStackGestureExploreTapped;
            StackSubmit.GestureRecognizers.Add(exploreTap);
            StackSubmit.Children.Add(exploreCounts);
            StackSubmit.Children.Add(LabelText);
            StackSubmit.Children.Add(new Image
            {
                Source = "nextArrow.png",
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 80,
                BackgroundColor = lightGray
            });

            Grid contentGrid = new Grid();
            contentGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { mainStack, StackSubmit }
            });

            ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
            ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
            errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            ProjectNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5)
            };
            ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;
            ProjectNameList.ItemTemplate = xProjectList_DataList();

            SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
            SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
            errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
            SectionNameList = new ListView
            {
                IsVisible = false,
                HasUnevenRows = true,
                BackgroundColor = Color.Gray,
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.Default,
                Margin = new Thickness(5)
            };
            SectionNameList.ItemTapped += SectionNameList_ItemTapped;
            SectionNameList.ItemTemplate = SectionName_DataList();

            QuantityLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "1",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = medium
            };
            StepperQty = new Stepper
            {
                Value = 1,
                Minimum = 1,
                Maximum = 199,
                Increment = 1,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(StepperQty, 0);
            StepperQty.ValueChanged += StepperQty_ValueChanged;

            xDiscount = new Entry { Placeholder = "Enter Discount(%)", Keyboard = Keyboard.Numeric };
            xDiscount.TextChanged += xDiscount_TextChanged;
            errorDiscountLabel = new Label
            {
                Text = "Discount should be in between 0-100%",
                IsVisible = false,
                BackgroundColor = Color.Red,
                FontAttributes = FontAttributes.Bold
            };

            btnokayAddtoCart = new Button
            {
                Text = "Ok",
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
            btnCancel = new Button
            {
                Text = "Cancel",
                BackgroundColor = lightBlue,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            btnCancel.Clicked += btnCancel_Clicked;

            StackLayout popupStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new Label { TextColor = Color.Black, Text = "Project Name", FontAttributes = FontAttributes.Bold, FontSize = 15 },
                    ProjectSelectEntry,
                    errorProjectSelectEntry,
                    ProjectNameList,
                    new Label { TextColor = Color.Black, Text = "Section Name", FontAttributes = FontAttributes.Bold, FontSize = 15 },
                    SelectSectionEntry,
                    errorSelectionSelectEntry,
                    SectionNameList,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(10),
                        Padding = new Thickness(5),
                        Children =
                        {
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.Start,
                                Children =
                                {
                                    new Label { BackgroundColor = Color.Transparent, Text = "Qty: ", TextColor = Color.Black, FontAttributes = FontAttributes.Bold, FontSize = medium },
                                    QuantityLabel
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.EndAndExpand,
                                Children = { StepperQty }
                            }
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children =
                        {
                            new Label { Text = "Discount Requested :", FontAttributes = FontAttributes.Bold, TextColor = Color.Black, FontSize = 15 },
                            xDiscount,
                            errorDiscountLabel
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { btnokayAddtoCart, btnCancel }
                    }
                }
            };

            FramePopup = new Frame
            {
                Padding = new Thickness(6),
                OutlineColor = Color.Black,
                BackgroundColor = Color.White,
                Content = new ScrollView { Content = popupStack }
            };
            AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

            BoxView shade = new BoxView
            {
                Color = Color.Black,
                HeightRequest = 10,
                BackgroundColor = Color.Red
            };
            AbsoluteLayout.SetLayoutBounds(shade, new Rectangle(1, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(shade, AbsoluteLayoutFlags.All);

            AbsoluteLay = new AbsoluteLayout
            {
                IsVisible = false,
                Margin = new Thickness(20),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLay.Children.Add(shade);
            AbsoluteLay.Children.Add(FramePopup);

            Gridmain = new Grid();
            Gridmain.Children.Add(contentGrid);
            Gridmain.Children.Add(AbsoluteLay);

            Content = Gridmain;
        }

        /// <summary>
        /// Wraps a caption label and its picker in a frame that starts hidden; the picker handlers
        /// show the frame once its option list is filled.
        /// </summary>
        private Frame SelectionFrame(string caption, Picker picker)
        {
            return new Frame
            {
                IsVisible = false,
                Padding = new Thickness(10, 10, 10, 5),
                BackgroundColor = Color.White,
                CornerRadius = 10,
                Margin = new Thickness(0, 0, 0, 5),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new Label { Text = caption, TextColor = Color.Black, FontAttributes = FontAttributes.Bold },
                        picker
                    }
                }
            };
        }
        #endregion

        #region DataTemplate

        /// <summary>
        /// Row template for project suggestions: a single-column grid with a 50-unit row holding
        /// one label.
        /// </summary>
        private DataTemplate xProjectList_DataList()
        {
            return new DataTemplate(() =>
            {
                Grid grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) }
                },
                    RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = new GridLength (50, GridUnitType.Absolute) }
                }
                };

                Label projectNamelbl = new Label()
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,

                };
                // The path "." binds the label to the whole item, here the name string itself.
                projectNamelbl.SetBinding(Label.TextProperty, new Binding(".")); // this is a dot
                grid.Children.Add(projectNamelbl, 0, 0);

                Grid.SetRowSpan(grid, 1);
                grid.BackgroundColor = Color.FromRgb(225, 225, 225);
                return new ViewCell { View = grid };
            });
        }

        /// <summary>
        /// Row template for section suggestions, with the same layout as the project list rows.
        /// </summary>
        private DataTemplate SectionName_DataList()
        {
            return new DataTemplate(() =>
            {
                Grid grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) }
                },
                    RowDefinitions = new RowDefinitionCollection {
                    new RowDefinition { Height = new GridLength (50, GridUnitType.Absolute) }
                }
                };

                Label sectionNameLbl = new Label()
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,

                };
                // Binds to the item itself, which is a section-name string.
                sectionNameLbl.SetBinding(Label.TextProperty, new Binding(".")); // this is a dot
                grid.Children.Add(sectionNameLbl, 0, 0);

                Grid.SetRowSpan(grid, 1);
                grid.BackgroundColor = Color.FromRgb(225, 225, 225);
                return new ViewCell { View = grid };
            });
        }


        #endregion
    }
}
