/*
 * Builds a product picker page that narrows a locally stored list of MPCB accessory rows through
 * six chained pickers: sub family, MPCB type, type of accessory, mounting, slot and voltage. Each
 * picker handler filters the full list by its own value and by every earlier picker's current
 * value. It then fills the next picker with the sorted distinct values, shows that picker's frame,
 * hides the later frames, and selects the value itself when only one is left. The match count in
 * lstCount decides whether the action label reads Explore or Add to Cart. Explore sends the
 * matches to an explore page, while Add to Cart opens a popup that takes a project, section,
 * quantity and discount and writes a cart row.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.ControlGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlGear_MPCBAccView : ContentPage
    {
        /// <summary>
        /// Sub family options, built once in the constructor from the full list; every other
        /// picker's options are rebuilt by the handler of the picker before it.
        /// </summary>
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrMPCBType { get; set; }
        public List<string> lststrTypeOfAcc { get; set; }
        public List<string> lststrAccType { get; set; }
        /// <summary>
        /// Distinct project and section ids from the price list selection table, loaded only when
        /// the cart already holds rows; otherwise they stay null.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lststrTypeOfMonting { get; set; }
        public List<string> lststrSlot { get; set; }
        public List<string> lststrVoltage { get; set; }
        /// <summary>
        /// The rows matching the current picker choices. It starts as the full list, is replaced by
        /// each picker handler, and is the set that Explore and add-to-cart work on.
        /// </summary>
        public List<ControlGear_MPCBAccModel> filteredControlGear_MPCBAccModel = new List<ControlGear_MPCBAccModel>();
        /// <summary>
        /// The full list, loaded once. Handlers always filter from this list rather than from the
        /// current subset, so changing an earlier picker widens the result again before narrowing
        /// it.
        /// </summary>
        List<ControlGear_MPCBAccModel> lstControlGear_MPCBAccModel = new List<ControlGear_MPCBAccModel>();
        ControlGear_MPCBAccSql objControlGear_MPCBAccSql = new ControlGear_MPCBAccSql();
        /// <summary>
        /// Written by xDiscount_TextChanged and read by ValidateFieldsInput, which accepts only
        /// values from 0 up to but not including 100.
        /// </summary>
        public decimal discountValue = 0m;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows read from the cart store; the number of rows whose status is false becomes the
        /// toolbar badge.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Name suggestions for the popup's two search entries. They stay null when the cart was
        /// empty at construction, and both text-changed handlers then skip searching.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set only when there is exactly one sub family; otherwise it stays null.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Sizes the layout from the screen, loads the data, builds the first picker's options and
        /// the name suggestion lists, then binds the page to itself.
        /// </summary>
        public ControlGear_MPCBAccView()
        {
            InitializeComponent();

            // Sizes are fractions of the screen; for example, on a screen 800 units high the
            // submit bar gets 56 and the popup 400.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .5;

            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .2;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * .2;
            LabelText.WidthRequest = App.Screen_Width * .7;

            // Every later filter works in memory on this one load; the store is not queried again
            // on this page.
            lstControlGear_MPCBAccModel = objControlGear_MPCBAccSql.GetControlGear_MPCBAccModelList().ToList();
            // Sorting on the padded key orders embedded numbers by value, so "T2" comes before
            // "T10". A null SubFamily would make Regex.Replace throw here.
            lststrSubFamily = lstControlGear_MPCBAccModel.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // With only one sub family, there is nothing to choose, and the single value is kept
            // in SingleItem.
            if (lststrSubFamily.Count == 1)
            {
                SingleItem = lststrSubFamily.FirstOrDefault();
            }

            // This assigns the same list instance rather than a copy. Until a picker is chosen,
            // the count and Explore cover every row.
            filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel;

            // The count text drives the action label through lstCount_PropertyChanged, so a single
            // row at start already reads Add to Cart.
            lstCount.Text = lstControlGear_MPCBAccModel.Count.ToString();


            // The project and section suggestions are gathered only if the cart is not empty.
            lstcart = objCartDB.GetCartlist().ToList();

            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel
                    .Select(d => d.IdProjectName)
                    .Distinct()
                    .ToList();
                listSelection = objPriceListProduct_SelectionModel
                 .Select(d => d.IdSectionName)
                 .Distinct()
                 .ToList();

                // Cart names come first and price-list ids are appended, then Distinct removes
                // repeats; for example, cart {A, B} plus list {B, C} gives {A, B, C}.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();

                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();


                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                // At first the lists show every name; the text-changed handlers later swap in the
                // filtered subsets.
                this.SectionNameList.ItemsSource = lstStrSectionName;
                this.ProjectNameList.ItemsSource = lstStrProjectName;
            }

            // Binding to the page itself lets the XAML read the public list properties directly.
            this.BindingContext = this;
        }


        /// <summary>
        /// Builds a sort key by left-padding every run of digits to 10 characters, so "M2" becomes
        /// "M0000000002" and "M10" becomes "M0000000010", and M2 then sorts first. Runs longer than
        /// 10 digits are left as they are. Only the sort key changes; the displayed values keep
        /// their own text.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Cart toolbar icon opens the cart page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// SubFamily picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A selection that is null is ignored, which leaves the current filter and the
                // frames as they were.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering restarts from the full list, so choosing another sub family
                    // discards all deeper narrowing.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                     .Where(s => s.SubFamily.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();
                    // The next picker offers only the MPCB types that occur within the chosen sub
                    // family.
                    lststrMPCBType = filteredControlGear_MPCBAccModel.Select(s => s.MPCBAcc_Type)
                          .OrderBy(s => PadNumbers(s))
                          .Distinct()
                          .ToList();
                    if (lststrMPCBType != null && lststrMPCBType.Count > 0)
                    {
                        xMPCBType.ItemsSource = lststrMPCBType;
                        // Showing the next frame and hiding every later one keeps the visible
                        // pickers in step with the new subset. The detail panel is hidden until
                        // the voltage level picks a single row.
                        FrameMPCBType.IsVisible = true;
                        FrameTypeOfAcc.IsVisible = false;
                        FrameTypeOfMounting.IsVisible = false;
                        FrameSlot.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A sub family picker with a single option is hidden once the chain moves
                        // on, since it offers no choice.
                        if (lststrSubFamily.Count == 1)
                        {
                            FrameSubFamily.IsVisible = false;
                        }
                        // Setting SelectedItem raises the next picker's selection event, so a run
                        // of levels that each have one option fills in as one cascade.
                        if (lststrMPCBType.Count == 1)
                        {
                            xMPCBType.SelectedItem = lststrMPCBType.FirstOrDefault();
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so the page stays as it was before the
                // failing step.
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// MPCBAcc_Type picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void xMPCBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // The sub family is read live from its picker, so this handler depends on the
                    // earlier level being selected.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                      .Where(s => s.MPCBAcc_Type.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem)).ToList();

                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();

                    // The type of accessory options come only from rows that match both chosen
                    // levels.
                    lststrTypeOfAcc = filteredControlGear_MPCBAccModel.Select(s => s.TypeOfAcc)
                        .OrderBy(s => PadNumbers(s))
                        .Distinct()
                        .ToList();
                    if (lststrTypeOfAcc != null && lststrTypeOfAcc.Count > 0)
                    {
                        xTypeOfAcc.ItemsSource = lststrTypeOfAcc;
                        this.FrameTypeOfAcc.IsVisible = true;
                        FrameTypeOfMounting.IsVisible = false;
                        FrameSlot.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A sole option is auto-selected, which continues the cascade into the
                        // mounting level.
                        if (lststrTypeOfAcc.Count == 1)
                        {
                            xTypeOfAcc.SelectedItem = lststrTypeOfAcc.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// xTypeOfAcc picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void xTypeOfAcc_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Each level adds one condition to the ones before it; here three picker
                    // values must match.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                      .Where(s => s.TypeOfAcc.Equals(selectedOption) && s.MPCBAcc_Type.Equals(xMPCBType.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();

                    // The mounting options are taken from the three-level subset and sorted with
                    // the same padded key.
                    lststrTypeOfMonting = filteredControlGear_MPCBAccModel.Select(s => s.TypeOfMonting)
                        .OrderBy(s => PadNumbers(s))
                        .Distinct()
                        .ToList();
                    if (lststrTypeOfMonting != null && lststrTypeOfMonting.Count > 0)
                    {
                        xTypeOfMonting.ItemsSource = lststrTypeOfMonting;
                        FrameTypeOfMounting.IsVisible = true;
                        FrameSlot.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrTypeOfMonting.Count == 1)
                        {
                            xTypeOfMonting.SelectedItem = lststrTypeOfMonting.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// xTypeOfMonting picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void xTypeOfMonting_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Four conditions must match, all read from the pickers at the time of the
                    // call.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                      .Where(s => s.TypeOfMonting.Equals(selectedOption) && s.TypeOfAcc.Equals(xTypeOfAcc.SelectedItem) && s.MPCBAcc_Type.Equals(xMPCBType.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();

                    // The slot options come from the four-level subset and fill the fifth picker.
                    lststrSlot = filteredControlGear_MPCBAccModel.Select(s => s.Slot)
                        .OrderBy(s => PadNumbers(s))
                        .Distinct()
                        .ToList();
                    if (lststrSlot != null && lststrSlot.Count > 0)
                    {
                        xSlot.ItemsSource = lststrSlot;
                        FrameSlot.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrSlot.Count == 1)
                        {
                            xSlot.SelectedItem = lststrSlot.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// xSlot picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void xSlot_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Five picker values must match before the voltage options are gathered.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                      .Where(s => s.Slot.Equals(selectedOption) && s.TypeOfMonting.Equals(xTypeOfMonting.SelectedItem) && s.TypeOfAcc.Equals(xTypeOfAcc.SelectedItem) && s.MPCBAcc_Type.Equals(xMPCBType.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();

                    lststrVoltage = filteredControlGear_MPCBAccModel.Select(s => s.Voltage)
                        .OrderBy(s => PadNumbers(s))
                        .Distinct()
                        .ToList();
                    if (lststrVoltage != null && lststrVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lststrVoltage;
                        FrameVoltage.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// xVoltage picker selection index
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // This is the last level, so all six picker values must match for a row to
                    // stay.
                    filteredControlGear_MPCBAccModel = lstControlGear_MPCBAccModel
                      .Where(s => s.Voltage.Equals(selectedOption) && s.Slot.Equals(xSlot.SelectedItem) && s.TypeOfMonting.Equals(xTypeOfMonting.SelectedItem) && s.TypeOfAcc.Equals(xTypeOfAcc.SelectedItem) && s.MPCBAcc_Type.Equals(xMPCBType.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_MPCBAccModel.Count().ToString();

                    // The count text is exactly "1" only when one row matches; only then are that
                    // row's details shown.
                    if (lstCount.Text == "1")
                    {

                        // The detail fields are filled from the single matching row.
                        ControlGear_MPCBAccModel objControlGear_MPCBAccModel = filteredControlGear_MPCBAccModel.FirstOrDefault();
                        this.xCATNO.Text = objControlGear_MPCBAccModel.CATNO;
                        this.xDescription.Text = objControlGear_MPCBAccModel.Description;
                        var mrp = objControlGear_MPCBAccModel.MRP;
                        // Trailing whitespace is trimmed from Features before display; the value
                        // must not be null.
                        this.xFeatures.Text = objControlGear_MPCBAccModel.Features.TrimEnd();
                        this.xMRP.Text = mrp.ToString();
                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;
                        // Records that this catalogue number was viewed, under fixed family and
                        // sub family labels.
                        UserBrowsingData.FillData(objControlGear_MPCBAccModel.CATNO, "Controlgear", "MPCB Accessories");
                    }
                    else
                    {
                        // Zero or several rows remain even with all six choices, so the details
                        // stay hidden and the label reads Explore.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                    }
                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// OnStackGestureExploreTapped opens the explore list, or the add-to-cart popup when a single item is left.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The branch follows the action label, which lstCount_PropertyChanged sets from
                // the count; Explore means the count is anything other than "1".
                if (LabelText.Text == "Explore")
                {
                    // This local list shadows the lstcart field, so the field is not changed here.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    // Each matching row is copied into a Cart object with fixed family labels, so
                    // the explore page gets cart-shaped items.
                    foreach (ControlGear_MPCBAccModel item in filteredControlGear_MPCBAccModel)
                    {
                        objcart = new Cart();
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "MPCB Accessories";
                        objcart.Family = "Controlgear";
                        // The quantity is parsed from the label that StepperQty_ValueChanged keeps
                        // up to date.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // With one match left, the popup opens over a disabled, dimmed main stack;
                    // btnCancel_Clicked or a successful add undoes this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = .1;
                }
            }
            catch (Exception ex)
            {

                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        //Code for  Project  Name Search and Selection
        #region Code for  Project  Name Search and Selection

        /// <summary>
        /// ProjectNameList_ItemTapped method is used  return the Project  Name selected from list and return the on ProjectSelectEntry(Entry).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the entry text raises ProjectSelectEntry_TextChanged, which finds an exact
            // match and returns early, so the suggestion list stays hidden.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// ProjectSelectEntry_TextChanged method is used for Project_Name Search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">TextChangedEventArgs event arguments.</param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The lists are null when the cart was empty at construction, and then no search runs.
            if (lstStrProjectName != null)
            {
                List<string> projectNames = new List<string>();
                int count = 0;

                // Both tests ignore case. The exact-match count detects a chosen name, and the
                // contains test gathers the suggestions.
                count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                projectNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                // An exact match leaves the visibility untouched, which is the path taken after a
                // suggestion is tapped.
                if (count > 0)
                {
                    return;
                }
                else if (projectNames.Count() > 0)
                {
                    // For example, typing "ab" against {"Alpha", "Tab"} shows only ["Tab"].
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.ItemsSource = projectNames;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }


                // For empty text, every name contains "", so the branch above first shows the
                // whole list; this block then hides it and shows the error label.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;

                    return;
                }
            }
            else
                errorProjectSelectEntry.IsVisible = false;
        }
        #endregion

        //Code for  Section Name Search and Selection
        #region Code for  Section Name Search and Selection

        /// <summary>
        /// SelectSectionEntry_TextChanged method is used for Project_Section Search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">TextChangedEventArgs event arguments.</param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> sectionNames = new List<string>();
                int count = 0;

                // Section search follows the project search exactly: the exact-match count comes
                // first, then the case-insensitive contains filter.
                count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                sectionNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                // An exact match, including the text just set by SectionNameList_ItemTapped,
                // returns without changing the list.
                if (count > 0)
                {
                    return;
                }
                else if (sectionNames.Count() > 0)
                {

                    this.SectionNameList.ItemsSource = sectionNames;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }


                // For empty text, the full list that the branch above shows is hidden again, and
                // the section error label appears.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;

                    return;
                }
            }
            else
                errorSelectionSelectEntry.IsVisible = false;
        }
        /// <summary>
        /// SectionNameList_ItemTapped method is used  return the Section Name selected from list and return the on SelectSectionEntry(Entry).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            // The text assignment below raises SelectSectionEntry_TextChanged, which returns early
            // on the exact match.
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label mirrors the stepper, and both Explore and add-to-cart parse their quantity
            // from this text.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern accepts an optional minus sign, digits and an optional fraction;
                // "12.5" and "-3" pass, while "12." and ".5" do not.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric == true)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The range check matches ValidateFieldsInput: "0" and "99.9" are
                        // accepted, while "100" and "-3" show the error.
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
                        discountValue = -1m;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    discountValue = 0m;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// btnokayAddtoCart_Clicked method is  used for adding the selected item to the cart and setting the badge count.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written unless a project, a section and a discount in range are all
                // present.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows whose status is false are checked for duplicates, the same set the
                    // badge counts.
                    var lstbeforeAddtoCartlst = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is reached only when the label read Add to Cart, so the filtered
                    // list then holds the single chosen row.
                    string objCatNo = filteredControlGear_MPCBAccModel.FirstOrDefault().CATNO;

                    // A duplicate needs the same catalogue number, project and section; the same
                    // item under another project or section is allowed.
                    var foundItem = lstbeforeAddtoCartlst.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (ControlGear_MPCBAccModel item in filteredControlGear_MPCBAccModel)
                        {
                            // The row's product fields and fixed family labels are combined with
                            // the popup's project, section and quantity.
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "MPCB Accessories";
                            objCart.ItemAddedDate = DateTime.Now;

                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;

                            // New rows are written with status false, which is the state the
                            // duplicate check and the badge count look for.
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // The overlay is closed and the main stack re-enabled before the badge is
                        // refreshed.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = .9;
                        // The cart is reloaded so that the badge counts the row just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item and is set only when the page
                        // has one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string mthdName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, mthdName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel restores the main stack to full opacity and leaves the cart unchanged.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = 1;
        }

        /// <summary>
        /// lstCount_PropertyChanged method switches the action label between adding to cart and exploring, depending on the number of matching items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            // A count of "1" gives Add to Cart; "0" or any larger count gives Explore, which
            // OnStackGestureExploreTapped relies on.
            if (lstCount != null)
            {
                if (lstCount.Text == "1")
                {
                    LabelText.Text = "Add to Cart";
                }
                else
                {
                    LabelText.Text = "Explore";
                }
            }
        }

        /// <summary>
        /// The fields are checked in order, and only the first failing field's error is shown; for
        /// example, an empty project returns false before the section or discount is looked at.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }

            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }

            // The check uses the value set by xDiscount_TextChanged. An empty discount entry sets
            // it to 0, and text that is not a number sets it to -1.
            if (discountValue < 0 || discountValue >= 100)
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

            }
            return true;
        }
        #endregion
        /// <summary>
        /// OnAppearing method leaves the page when there is no data, otherwise refreshes the cart badge count.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no data loaded, an alert is shown and the page is popped without waiting
                // for the alert to close.
                if (lstControlGear_MPCBAccModel == null || lstControlGear_MPCBAccModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in MPCB Accessories", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                // Otherwise the badge is refreshed each time the page appears, for example after
                // returning from the cart page.
                UpdatSelectionView();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Rebuilds the badge from the number of cart rows whose status is false. The 300 ms sleep
        /// blocks the calling thread before the badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }

    }
}
