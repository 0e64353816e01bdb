/*
 * Lets a user narrow a catalogue of three-phase starters/controllers through eight chained
 * pickers, one attribute at a time, and then either browse the remaining items or add the single
 * match to a cart. The constructor loads the full list once and seeds the first picker. Each
 * picker handler filters that full list again using its own value plus every upstream picker's
 * current selection, fills the next picker, and hides all later stages. Setting lstCount.Text
 * drives the bottom bar between "Explore" and "Add to Cart" through its PropertyChanged handler.
 * The add-to-cart popup is validated against discountValue, which xDiscount_TextChanged keeps up
 * to date, and the project/section suggestion lists built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThreePhaseView : ContentPage
    {
        /// <summary>
        /// The full catalogue, loaded once in the constructor; every picker handler filters this
        /// list again rather than the previous filtered result.
        /// </summary>
        public List<Phase3Model> lstPhase3Model = new List<Phase3Model>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// The rows matching the current picker selections; its Count is shown in lstCount and it
        /// is what Explore lists and Add to Cart stores.
        /// </summary>
        public List<Phase3Model> filteredPhase3Model = new List<Phase3Model>();
        public Phase3DB objPhase3DB = new Phase3DB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged, or -1 for non-numeric text;
        /// ValidateFieldsInput accepts only values from 0 up to but not including 100.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Items source for xPhase through a binding; like SingleItem it raises no change
        /// notification, so it must be filled before BindingContext is set.
        /// </summary>
        public List<string> lstPhase { get; set; }
        public List<string> lstStartingMethod { get; set; }
        public List<string> lstHp { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstDuty { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstRelay { get; set; }
        public List<string> lstCoil { get; set; }
        /// <summary>
        /// Distinct project names from the price-list selections, merged into lstStrProjectName.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Suggestion sources for the popup entries; they stay null when the cart is empty, which
        /// the TextChanged handlers check.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Bound to xPhase.SelectedItem; set only when exactly one phase exists, so that phase is
        /// selected as soon as the bindings apply and the cascade starts by itself.
        /// </summary>
        public string SingleItem { get; set; }
        public ThreePhaseView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen: for an 800-unit-high screen the submit bar
                // asks for 56 and the popup for 400 high, with the popup at 80% of the width.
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
                // Any failure here, including in the data load, is logged by the catch below and
                // the page still opens with whatever was filled so far.
                lstPhase3Model = objPhase3DB.GetPhase3List().ToList();

                // Sorting on the padded form orders numbers by value, so "2" comes before "10"
                // instead of after it as plain string order would put it.
                lstPhase = lstPhase3Model.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstPhase.Count == 1)
                {
                    SingleItem = lstPhase.FirstOrDefault();
                }
                // Shares the same list object, so before any picker is used Explore works on the
                // whole catalogue.
                filteredPhase3Model = lstPhase3Model;
                // Setting this text fires lstCount_PropertyChanged, which picks the bottom bar's
                // caption.
                lstCount.Text = lstPhase3Model.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section suggestions are built only when the cart already holds
                // entries; otherwise both suggestion lists stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Names already used in cart entries come first, then price-list names are
                    // appended and duplicates removed, so each name appears once in the order
                    // first seen.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Assigned last so that lstPhase and SingleItem are already filled when the
                // bindings on xPhase read them.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged through the shared error log and swallowed.
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so numeric parts compare by value in
        /// string order; for example "7.5 HP" becomes "0000000007.0000000005 HP". A run longer than
        /// ten digits is left as it is.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// First stage of the cascade: a chosen phase fills the Starting Method picker, and this
        /// stage and every later one repeat the same pattern for the next attribute.
        /// </summary>
        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                // A null selection is ignored, so the filter, count and frames keep their last
                // state.
                if (selectedOption != null)
                {
                    // string.Equals(object) matches only a string with the same exact characters;
                    // a null Phase in the data throws and is logged by the catch.
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Phase.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstStartingMethod = filteredPhase3Model.Select(s => s.Starting_Method).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xStartingMethod.ItemsSource = lstStartingMethod;
                    FrameStartingMethod.IsVisible = true;

                    // All later stages are hidden because their selections were made for a
                    // different phase and no longer apply.
                    FrameHP.IsVisible = false;
                    FrameType.IsVisible = false;
                    FrameDuty.IsVisible = false;
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // With a single option the picker is selected in code, which raises
                    // xStartingMethod_SelectedIndexChanged and carries the cascade forward without
                    // a tap.
                    if (lstStartingMethod.Count == 1)
                    {
                        xStartingMethod.SelectedItem = lstStartingMethod.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second stage: matches both the chosen method and the phase still selected in xPhase,
        /// then offers the HP values left.
        /// </summary>
        private void xStartingMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Reads the upstream picker directly, so the filter holds even if an upstream
                    // picker's selection was changed.
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Starting_Method.Equals(selectedOption) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstHp = filteredPhase3Model.Select(s => s.HP).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xHP.ItemsSource = lstHp;
                    FrameHP.IsVisible = true;

                    // Type and every later stage are hidden so no stale downstream choice remains
                    // on screen.
                    FrameType.IsVisible = false;
                    FrameDuty.IsVisible = false;
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    if (lstHp.Count == 1)
                    {
                        xHP.SelectedItem = lstHp.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third stage: adds HP to the phase and method conditions and fills the Type picker.
        /// </summary>
        private void xHP_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each stage repeats all upstream conditions on the full list; with phase A,
                    // method B and HP C, only rows matching all three are kept.
                    filteredPhase3Model = lstPhase3Model.Where(s => s.HP.Equals(selectedOption) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstType = filteredPhase3Model.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xType.ItemsSource = lstType;
                    FrameType.IsVisible = true;

                    FrameDuty.IsVisible = false;
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // Auto-selecting a lone Type continues to xType_SelectedIndexChanged.
                    if (lstType.Count == 1)
                    {
                        xType.SelectedItem = lstType.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fourth stage: adds Type and fills the Duty picker from the rows still matching.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Type.Equals(selectedOption) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    // Duty values are ordered by their digit-padded form like the other stages'
                    // options.
                    lstDuty = filteredPhase3Model.Select(s => s.Duty).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xDuty.ItemsSource = lstDuty;
                    FrameDuty.IsVisible = true;

                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    if (lstDuty.Count == 1)
                    {
                        xDuty.SelectedItem = lstDuty.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fifth stage: adds Duty and fills the Family picker.
        /// </summary>
        private void xDuty_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Five conditions now apply; any of the four upstream pickers' selections is
                    // compared as an object against the row's string.
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Duty.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstFamily = filteredPhase3Model.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xFamily.ItemsSource = lstFamily;
                    FrameFamily.IsVisible = true;

                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    if (lstFamily.Count == 1)
                    {
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sixth stage: adds Family and fills the Relay picker.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Family.Equals(selectedOption) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    // Relay options come only from rows that match all six choices so far.
                    lstRelay = filteredPhase3Model.Select(s => s.Relay).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xRelay.ItemsSource = lstRelay;
                    FrameRelay.IsVisible = true;

                    FrameCoil.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    if (lstRelay.Count == 1)
                    {
                        xRelay.SelectedItem = lstRelay.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Seventh stage: adds Relay and fills the Coil picker, the last picker in the chain.
        /// </summary>
        private void xRelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = null;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Relay.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();

                    lstCoil = filteredPhase3Model.Select(s => s.Coil).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xCoil.ItemsSource = lstCoil;
                    FrameCoil.IsVisible = true;

                    // The recommendation and details frames are hidden until a coil choice narrows
                    // the list to one row.
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;


                    if (lstCoil.Count == 1)
                    {
                        xCoil.SelectedItem = lstCoil.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final stage: applies all eight conditions and, when exactly one row remains, shows its
        /// details as the recommended product.
        /// </summary>
        private void xCoil_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is read outside the try, so only exceptions from the filtering and
            // display below are logged.
            object selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    filteredPhase3Model = lstPhase3Model.Where(s => s.Coil.Equals(selectedOption) && s.Relay.Equals(xRelay.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Duty.Equals(xDuty.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.HP.Equals(xHP.SelectedItem) && s.Starting_Method.Equals(xStartingMethod.SelectedItem) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase3Model.Count.ToString();
                    // Only a single remaining row is treated as a recommendation; two or more
                    // matching rows leave the details hidden.
                    if (filteredPhase3Model.Count == 1)
                    {
                        Phase3Model obj = filteredPhase3Model.FirstOrDefault();
                        xDescription.Text = obj.Description;
                        // MRP is shown through ToString with the current culture's default format.
                        xMRP.Text = obj.MRP.ToString();
                        xCATNO.Text = obj.CATNO;
                        xFeatures.Text = obj.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed CATNO under fixed category labels in the browsing
                        // history.
                        UserBrowsingData.FillData(obj.CATNO, "Agri Products", "3 Phase Starters/Controllers", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        /// <summary>
        /// The bar's caption decides the action: "Explore" opens a list of all filtered rows, any
        /// other caption opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {

                if (LabelText.Text == "Explore")
                {
                    List<Cart> exploreList = new List<Cart>();
                    Cart objCart = null;
                    // Each filtered row becomes a Cart entry carrying the popup's current
                    // quantity, which is "1" until the stepper is changed.
                    foreach (Phase3Model obj in filteredPhase3Model)
                    {
                        objCart = new Cart();
                        objCart.CATNO = obj.CATNO;
                        objCart.Description = obj.Description;
                        objCart.MRP = obj.MRP;
                        objCart.Features = obj.Features;
                        // Fixed category labels, the same strings used when recording browsing
                        // data and adding to the cart.
                        objCart.SubFamily = "3 Phase Starters/Controllers";
                        objCart.Family = "Agri Products";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreList.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(exploreList, ""));
                }
                else
                {
                    // The popup is shown over a disabled and dimmed main area so the pickers
                    // cannot change while it is open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Runs on every property change of lstCount, not only Text; a count of exactly "1"
        /// switches the bar to "Add to Cart", anything else to "Explore".
        /// </summary>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Guards the handler, which is attached right after lstCount is created.
                if (lstCount != null)
                {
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
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filling the entry raises ProjectSelectEntry_TextChanged; the text now matches a name
        /// exactly, so that handler returns at once and the list is hidden here.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;

        }

        /// <summary>
        /// Suggests project names by case-insensitive substring; for names "Pump House" and "Farm",
        /// typing "pu" shows only "Pump House", while typing "farm" matches exactly and returns
        /// with the list unchanged.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Without suggestions, which is the case when the cart was empty at construction, only
            // the error label is hidden.
            if (lstStrProjectName == null)
            {
                errorProjectSelectEntry.IsVisible = false;

            }
            else
            {
                List<string> nameListvar = new List<string>();
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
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

                // Empty text matches every name as a substring, so this check runs last and hides
                // the list again while showing the error label.
                if (ProjectSelectEntry.Text == "")
                {
                  
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }

            }

        }

        /// <summary>
        /// Same suggestion logic as for the project entry, applied to section names.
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

                // An exact case-insensitive match returns before the list or error label is
                // touched.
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

                // Empty input shows the error label and hides the suggestions that the substring
                // test had just filled.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                    return;
                }
            }

        }

        /// <summary>
        /// Filling the entry raises SelectSectionEntry_TextChanged, which returns at once on the
        /// exact match before the list is hidden here.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;

        }

        /// <summary>
        /// Adds the single filtered row to the cart unless an entry with status false already holds
        /// the same CATNO under the same project and section names.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();

                    List<Cart> cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is reached only when the bar reads "Add to Cart", meaning lstCount
                    // showed "1", so the first row is the matched product.
                    objCatNo = filteredPhase3Model.FirstOrDefault().CATNO;
                    // Matching uses exact, case-sensitive equality on all three values, so "Farm"
                    // and "farm" count as different projects.
                    var foundItem = cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (foundItem != null)
                    {

                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {

                        foreach (Phase3Model obj in filteredPhase3Model)
                        {
                            objcart.CATNO = obj.CATNO;
                            objcart.Description = obj.Description;
                            objcart.MRP = obj.MRP;
                            objcart.Features = obj.Features;
                            objcart.SubFamily = "3 Phase Starters/Controllers";
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.Family = "Agri Products";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            // The quantity comes from QuantityLabel, which the stepper keeps
                            // between 1 and 199.
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // Text that cannot be converted throws here; the catch logs it and
                                // nothing further is saved or updated.
                                objcart.DiscountPercentage = (double?)Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objcart);

                        }
                        // After saving, the overlay is hidden and the main area re-enabled at 0.9
                        // opacity; Cancel restores it to 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows only cart entries whose status is false, the same rule
                        // used for the duplicate check.
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The first toolbar item is the cart icon added in InitializeComponent.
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
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks in order project, section, discount, reports only the first failure, and hides
        /// the error labels of the fields before it; for example a discount of 100 fails and 99.5
        /// passes.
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
        /// Leaves the page at once when the catalogue is empty; otherwise refreshes the cart badge
        /// each time the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstPhase3Model == null || lstPhase3Model.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in 3 Phase Starters/Controllers", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception)
            {

                // Unlike the other handlers, failures here are rethrown rather than logged.
                throw;
            }
        }
        /// <summary>
        /// Reloads the cart and sets the badge to the number of entries with status false; the call
        /// waits 300 ms before setting the badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Closes the popup and restores the main area to full opacity; entered project, section,
        /// quantity and discount are left as typed.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Mirrors the stepper into QuantityLabel, whose text is converted to an integer when rows
        /// are explored or added.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the error label in step with the entry: "12.5" gives 12.5 and no
        /// error, "-3" gives -3 with the error shown, while "12." or "abc" fail the pattern.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern allows an optional leading minus, digits, and an optional fractional
                // part that must have digits after the point.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // discountValue is parsed only when the text matches the number pattern;
                        // text that does not match sets it out of range.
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
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // This branch keeps an empty entry at a discount of 0.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                String ExcepMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ExcepMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // The layout, from ThreePhaseView.CartValuesRepeat.cs (the rest of that piece is another app's page), and the fields it assigns.
        private Picker xPhase;
        private Picker xStartingMethod;
        private Picker xHP;
        private Picker xType;
        private Picker xDuty;
        private Picker xFamily;
        private Picker xRelay;
        private Picker xCoil;
        /// <summary>
        /// The only stage frame built visible; every later frame starts hidden and is shown by the
        /// handler of the stage before it.
        /// </summary>
        private Frame FramePhase;
        private Frame FrameStartingMethod;
        private Frame FrameHP;
        private Frame FrameType;
        private Frame FrameDuty;
        private Frame FrameFamily;
        private Frame FrameRelay;
        private Frame FrameCoil;
        /// <summary>
        /// Shown together with FrameMCD only when the coil stage leaves exactly one row.
        /// </summary>
        private Frame xRecommedProduct;
        private Frame FrameMCD;
        private Frame exploreCounts;
        private Frame FramePopup;
        private Label xCATNO;
        private Label xDescription;
        private Label xMRP;
        private Label xFeatures;
        /// <summary>
        /// Its Text is set by every filtering step and drives the bottom bar's caption.
        /// </summary>
        private Label lstCount;
        /// <summary>
        /// Its text is what OnStackGestureExploreTapped checks to choose between exploring and
        /// opening the popup.
        /// </summary>
        private Label LabelText;
        /// <summary>
        /// Holds the quantity as text; starts at "1" to match the stepper's initial value.
        /// </summary>
        private Label QuantityLabel;
        private Label errorProjectSelectEntry;
        private Label errorSelectionSelectEntry;
        /// <summary>
        /// Its fixed message is shown by both xDiscount_TextChanged and ValidateFieldsInput.
        /// </summary>
        private Label errorDiscountLabel;
        private StackLayout mainStack;
        private StackLayout StackSubmit;
        private Entry ProjectSelectEntry;
        private Entry SelectSectionEntry;
        private Entry xDiscount;
        private ListView ProjectNameList;
        private ListView SectionNameList;
        private Stepper StepperQty;
        private Button btnokayAddtoCart;
        private Button btnCancel;
        /// <summary>
        /// The overlay holding the popup; hiding it hides the popup with it.
        /// </summary>
        private AbsoluteLayout AbsoluteLay;
        private Grid Gridmain;

		#region Layout
		/// <summary>
		/// Builds the page in code: the cart toolbar item first, so it is ToolbarItems.First(),
		/// then the phase picker bound to lstPhase and SingleItem, seven created pickers each wired
		/// to its stage handler inside hidden frames, the details area, the tappable bottom bar,
		/// and the hidden popup overlay layered above the main content in one grid.
		/// </summary>
		private void InitializeComponent()
		{
			Title = "3 Phase Starters/Controllers";

			var cartIcon = new ToolbarItem
			{
				Name = "CartIcon",
				Order = ToolbarItemOrder.Primary,
				IconImageSource = "CartTab",
				Text = "Cart",
				Priority = 0
			};
			cartIcon.Clicked += CartIcon_Clicked;
			ToolbarItems.Add(cartIcon);

			xPhase = new Picker { TextColor = Color.Black, Title = "Select Phase" };
			xPhase.SetBinding(Picker.ItemsSourceProperty, "lstPhase");
			xPhase.SetBinding(Picker.SelectedItemProperty, "SingleItem");
			xPhase.SelectedIndexChanged += xPhase_SelectedIndexChanged;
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

			xStartingMethod = CreatePicker("Select Starting Method");
			xStartingMethod.SelectedIndexChanged += xStartingMethod_SelectedIndexChanged;
			FrameStartingMethod = CreateSelectionFrame("Starting Method", xStartingMethod);

			xHP = CreatePicker("Select HP");
			xHP.SelectedIndexChanged += xHP_SelectedIndexChanged;
			FrameHP = CreateSelectionFrame("HP", xHP);

			xType = CreatePicker("Select Type");
			xType.SelectedIndexChanged += xType_SelectedIndexChanged;
			FrameType = CreateSelectionFrame("Type", xType);

			xDuty = CreatePicker("Select Duty");
			xDuty.SelectedIndexChanged += xDuty_SelectedIndexChanged;
			FrameDuty = CreateSelectionFrame("Duty", xDuty);

			xFamily = CreatePicker("Select Family");
			xFamily.SelectedIndexChanged += xFamily_SelectedIndexChanged;
			FrameFamily = CreateSelectionFrame("Family", xFamily);

			xRelay = CreatePicker("Select Relay");
			xRelay.SelectedIndexChanged += xRelay_SelectedIndexChanged;
			FrameRelay = CreateSelectionFrame("Relay", xRelay);

			xCoil = CreatePicker("Select Coil");
			xCoil.SelectedIndexChanged += xCoil_SelectedIndexChanged;
			FrameCoil = CreateSelectionFrame("Coil", xCoil);

			xRecommedProduct = new Frame
			{
				BackgroundColor = Color.FromHex("#003F72"),
				CornerRadius = 5,
				IsVisible = false,
				BorderColor = Color.White,
				Content = new Label
				{
					Text = "Recommended Product",
					TextColor = Color.White,
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center
				}
			};

			xCATNO = CreateDetailValue();
			xDescription = CreateDetailValue();
			xMRP = CreateDetailValue();
			xFeatures = CreateDetailValue();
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
									Children = { CreateDetailCaption("CATNO: "), xCATNO }
								},
								new StackLayout
								{
									Children = { CreateDetailCaption("Description: "), xDescription }
								},
								new StackLayout
								{
									Orientation = StackOrientation.Horizontal,
									HorizontalOptions = LayoutOptions.Start,
									Children = { CreateDetailCaption("MRP: "), xMRP }
								},
								new StackLayout
								{
									Children = { CreateDetailCaption("Features: "), xFeatures }
								}
							}
						}
					}
				}
			};

			mainStack = new StackLayout
			{
				Margin = new Thickness(10, 10, 10, 30),
				Children =
				{
					new ScrollView
					{
						Content = new Frame
						{
							BackgroundColor = Color.FromHex("#003F72"),
							CornerRadius = 15,
							Padding = new Thickness(10),
							Content = new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children =
								{
									FramePhase,
									FrameStartingMethod,
									FrameHP,
									FrameType,
									FrameDuty,
									FrameFamily,
									FrameRelay,
									FrameCoil,
									xRecommedProduct,
									FrameMCD
								}
							}
						}
					}
				}
			};

			lstCount = new Label
			{
				TextColor = Color.Black,
				BackgroundColor = Color.FromHex("#EEEEEE"),
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontFamily = "Regular"
			};
			exploreCounts = new Frame
			{
				CornerRadius = 5,
				Padding = new Thickness(0),
				BackgroundColor = Color.FromHex("#EEEEEE"),
				Content = lstCount
			};
			LabelText = new Label
			{
				TextColor = Color.White,
				BackgroundColor = Color.FromHex("#0077BD"),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = "Explore",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontFamily = "Regular"
			};
			lstCount.PropertyChanged += lstCount_PropertyChanged;
			var exploreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			exploreTap.Tapped += OnStackGestureExploreTapped;
			StackSubmit = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				VerticalOptions = LayoutOptions.EndAndExpand,
				BackgroundColor = Color.FromHex("#0077BD"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Children =
				{
					exploreCounts,
					LabelText,
					new Image
					{
						Source = "nextArrow.png",
						HorizontalOptions = LayoutOptions.End,
						WidthRequest = 80,
						BackgroundColor = Color.FromHex("#EEEEEE")
					}
				}
			};
			StackSubmit.GestureRecognizers.Add(exploreTap);

			ProjectSelectEntry = new Entry { Placeholder = "Select Project", HorizontalOptions = LayoutOptions.FillAndExpand };
			ProjectSelectEntry.TextChanged += ProjectSelectEntry_TextChanged;
			errorProjectSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			ProjectNameList = CreateSuggestionList("SinglePhase");
			ProjectNameList.ItemTemplate = ProjectNameItemTemplate;
			ProjectNameList.ItemTapped += ProjectNameList_ItemTapped;

			SelectSectionEntry = new Entry { Placeholder = "Select Section", HorizontalOptions = LayoutOptions.FillAndExpand };
			SelectSectionEntry.TextChanged += SelectSectionEntry_TextChanged;
			errorSelectionSelectEntry = new Label { TextColor = Color.Red, IsVisible = false, HorizontalOptions = LayoutOptions.StartAndExpand };
			SectionNameList = CreateSuggestionList("SingleSection");
			SectionNameList.ItemTemplate = SectionNameItemTemplate;
			SectionNameList.ItemTapped += SectionNameList_ItemTapped;

			QuantityLabel = new Label
			{
				BackgroundColor = Color.Transparent,
				Text = "1",
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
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
				BackgroundColor = Color.FromHex("#0077BD"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnokayAddtoCart.Clicked += btnokayAddtoCart_Clicked;
			btnCancel = new Button
			{
				Text = "Cancel",
				BackgroundColor = Color.FromHex("#0077BD"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			btnCancel.Clicked += btnCancel_Clicked;

			FramePopup = new Frame
			{
				Padding = new Thickness(6),
				BorderColor = Color.Black,
				BackgroundColor = Color.White,
				Content = new ScrollView
				{
					Content = new StackLayout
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
											new Label
											{
												BackgroundColor = Color.Transparent,
												Text = "Qty: ",
												TextColor = Color.Black,
												FontAttributes = FontAttributes.Bold,
												FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
											},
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
					}
				}
			};
			AbsoluteLayout.SetLayoutBounds(FramePopup, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			AbsoluteLayout.SetLayoutFlags(FramePopup, AbsoluteLayoutFlags.PositionProportional);

			var popupShade = new BoxView { Color = Color.Black, HeightRequest = 10, BackgroundColor = Color.Red };
			AbsoluteLayout.SetLayoutBounds(popupShade, new Rectangle(1, 1, 1, 1));
			AbsoluteLayout.SetLayoutFlags(popupShade, AbsoluteLayoutFlags.All);

			AbsoluteLay = new AbsoluteLayout
			{
				IsVisible = false,
				Margin = new Thickness(20),
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Children = { popupShade, FramePopup }
			};

			Gridmain = new Grid
			{
				Children =
				{
					new Grid
					{
						Children =
						{
							new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								Children = { mainStack, StackSubmit }
							}
						}
					},
					AbsoluteLay
				}
			};

			Content = Gridmain;
		}

		/// <summary>
		/// Pickers made here have no bindings; their items are set from code by the stage before
		/// them.
		/// </summary>
		private static Picker CreatePicker(string title)
		{
			return new Picker { TextColor = Color.Black, Title = title };
		}

		/// <summary>
		/// Wraps a caption and picker in a white frame that starts hidden, so a stage appears only
		/// once the stage before it has a selection.
		/// </summary>
		private static Frame CreateSelectionFrame(string caption, Picker picker)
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

		/// <summary>
		/// Bold small caption placed before each product detail value.
		/// </summary>
		private static Label CreateDetailCaption(string text)
		{
			return new Label
			{
				Text = text,
				TextColor = Color.Black,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				FontAttributes = FontAttributes.Bold
			};
		}

		/// <summary>
		/// Value label for a product detail; its text is filled by the coil stage.
		/// </summary>
		private static Label CreateDetailValue()
		{
			return new Label
			{
				TextColor = Color.Black,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
			};
		}

		/// <summary>
		/// Builds a hidden suggestion list whose TextCell shows the property named by displayPath;
		/// the caller may replace the template afterwards.
		/// </summary>
		private static ListView CreateSuggestionList(string displayPath)
		{
			var itemTemplate = new DataTemplate(typeof(TextCell));
			itemTemplate.SetBinding(TextCell.TextProperty, displayPath);
			return new ListView
			{
				IsVisible = false,
				HasUnevenRows = true,
				BackgroundColor = Color.Gray,
				SeparatorColor = Color.Black,
				SeparatorVisibility = SeparatorVisibility.Default,
				Margin = new Thickness(5),
				ItemTemplate = itemTemplate
			};
		}
		#endregion
    }
}
