/*
 * Lets the user pick one ELR/CBCT row through a chain of pickers (Product, Functions, Voltage,
 * Output, Dimension), then either explore the matching rows or add the single match to the cart.
 * The constructor loads every row once into lstELRCBCTModel. Each picker handler re-filters that
 * full list against its own choice plus the earlier pickers' selected items, stores the result in
 * filteredELRCBCTModel and fills the next picker. When a picker has one option it is selected
 * automatically, so the chain runs on by itself. The count label's text decides whether the action
 * label reads "Add to Cart" or "Explore". The add path goes through a popup where the project
 * name, section name and discount are entered and checked before rows are written to the cart
 * database.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ELRCBCTView : ContentPage
    {
        /// <summary>
        /// Distinct, naturally sorted option lists for each picker level; each is rebuilt from the
        /// current filter result whenever the picker above changes.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFunctions { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstOutput { get; set; }
        public List<string> lstDimension { get; set; }
        /// <summary>
        /// Holds the product when the data has exactly one distinct product; stays null otherwise.
        /// </summary>
        public string SingleValue { get; set; }
        /// <summary>
        /// Distinct project names from the price-list selection table, merged into
        /// lstStrProjectName in the constructor.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Suggestion sources for the project and section entries: names already used in the cart
        /// plus names from the price-list table, with duplicates removed. They stay null when the
        /// cart is empty, and the text-changed handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Every ELR/CBCT row, loaded once in the constructor; each filter step starts again from
        /// this list rather than from the previous result.
        /// </summary>
        List<ELRCBCTModel> lstELRCBCTModel = new List<ELRCBCTModel>();
        /// <summary>
        /// Rows matching the current picker choices; it is read by the explore and add-to-cart
        /// paths and its size is shown in the count label.
        /// </summary>
        public List<ELRCBCTModel> filteredELRCBCTModel = new List<ELRCBCTModel>();
        ELRCBCT_DB objELRCBCT_DB = new ELRCBCT_DB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Last cart snapshot; it is re-read after each add and on each appearance to count rows
        /// whose status is false for the toolbar badge.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Written only by xDiscount_TextChanged and read by ValidateFieldsInput; it starts at 0,
        /// which passes validation when no discount is typed.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when a name is tapped in the matching suggestion list.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        public ELRCBCTView()
        {

            InitializeComponent();

            try
            {
                #region Regions

                // Sizes the submit bar, popup and list views as fractions of the screen, e.g. a
                // popup 80% wide and 50% high, with suggestion lists half the screen height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;

                #endregion

                //Functions to bind the Product
                lstELRCBCTModel = objELRCBCT_DB.GetELRCBCTList().ToList();
                // Sorts by the zero-padded key and then removes duplicates, so a value such as
                // "2A" comes before "10A" instead of after it as a plain string sort would put it.
                this.lstProduct = lstELRCBCTModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                // With one product the value is kept in SingleValue; the product frame itself is
                // hidden later, in xProduct_SelectedIndexChanged.
                if (lstProduct.Count == 1)
                {
                    this.SingleValue = lstProduct.FirstOrDefault();
                }
                //Functions to use filter for more accurate Results
                filteredELRCBCTModel = lstELRCBCTModel;
                // Starts the count at the full row count, so the action label begins as "Explore"
                // unless the table has exactly one row.
                lstCount.Text = lstELRCBCTModel.Count.ToString();

                //Get the cart Count
                lstcart = objCartDB.GetCartlist().ToList();
                // The project and section suggestion lists are only built when the cart already
                // holds at least one row.
                if (lstcart.Count > 0)
                {
                    //Get the Project and Selection List
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // Cart names come first and price-list names are appended, then Distinct keeps
                    // one of each; e.g. cart {"A","B"} plus price list {"B","C"} gives
                    // {"A","B","C"}.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    // Each suggestion list starts with every merged name; the text-changed
                    // handlers later swap in filtered lists.
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Set after all lists are filled, so bindings to this page's properties read the
                // loaded values.
                this.BindingContext = this;
            }
            catch (Exception ex)//Error Log
            {
                // Logs the declaring type's name, the message, the stack trace and the inner
                // exception as text; Convert.ToString turns a null inner exception into an empty
                // string. Every handler in this page uses the same pattern.
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #region To show the Cart Page

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page without awaiting the navigation.
            Navigation.PushAsync(new CartWindow());
        }

        #endregion
        //function to add zero to get the proper number output
        public static string PadNumbers(string input)
        {
            // Left-pads every run of digits to 10 characters so string order follows numeric
            // order; e.g. "24V" becomes "0000000024V" and "110V" becomes "0000000110V", so 24V
            // sorts first. Runs longer than 10 digits are left as they are.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #region To show the Content Properly
        /// <summary>
        /// Description:Adding the Features of the panel and its MRP details based On the Data
        /// in the database with some queries to filter out those Datas as a Result.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption;
                Picker picker = sender as Picker;
                selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list by product alone, so changing the product discards
                    // every narrower choice made below it.
                    filteredELRCBCTModel = lstELRCBCTModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredELRCBCTModel.Count.ToString();
                    // To fill the Functions based On the Condition
                    lstFunctions = filteredELRCBCTModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // Showing the Functions picker hides every frame below it, so details or
                    // pickers from an earlier product choice are not left on screen.
                    if (lstFunctions.Count > 0 && lstFunctions != null)
                    {
                        xFunction.ItemsSource = lstFunctions;
                        FrameFunction.IsVisible = true;
                        FrameDimension.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one product there is nothing to choose, so its picker frame is
                        // hidden once it has been used.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        if (lstFunctions.Count == 1)
                        {
                            // Setting SelectedItem raises this picker's SelectedIndexChanged, so a
                            // single function is picked automatically and the Voltage step runs at
                            // once.
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        #endregion

        #region To show the Content Properly
        /// <summary>
        /// Description:Adding the Voltage of the panel and its MRP details based On the Data
        /// in the database with some queries to filter out those Datas as a Result.
        /// </summary>
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption;
                Picker picker = sender as Picker;
                selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Matches on the new function and on the product picker's current item;
                    // string.Equals(object) is false against a null item, so no row matches if no
                    // product is selected.
                    filteredELRCBCTModel = lstELRCBCTModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredELRCBCTModel.Count.ToString();
                    lstVoltage = filteredELRCBCTModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // Revealing Voltage hides the Dimension, Output and details frames, which may
                    // still show values from an earlier function.
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameDimension.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstVoltage.Count == 1)
                        {
                            // An automatic pick here chains into xVoltage_SelectedIndexChanged in
                            // the same way.
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion

        #region To show the Content Properly

        /// <summary>
        /// Description:Adding the Output of the panel and its MRP details based On the Data
        /// in the database with some queries to filter out those Datas as a Result.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                object selectedOption;
                Picker picker = sender as Picker;
                selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Each level repeats every earlier picker's selected item in the filter,
                    // because it restarts from the full list rather than from
                    // filteredELRCBCTModel.
                    filteredELRCBCTModel = lstELRCBCTModel.Where(s => s.Voltage.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredELRCBCTModel.Count.ToString();
                    lstOutput = filteredELRCBCTModel.Select(s => s.Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // Shows the Output picker and hides the frames beneath it.
                    if (lstOutput != null && lstProduct.Count > 0)
                    {
                        xOutput.ItemsSource = lstOutput;
                        FrameOutput.IsVisible = true;
                        FrameDimension.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // One output value is selected automatically, which runs the Dimension
                        // step.
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        #endregion
        #region To show the Content Properly

        /// <summary>
        /// Description:Adding the Dimension of the panel and its MRP details based On the Data
        /// in the database with some queries to filter out those Datas as a Result.
        /// </summary>
        private void xOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption;
                Picker picker = sender as Picker;
                selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Filters on four criteria: the chosen output plus the voltage, function and
                    // product pickers' current items.
                    filteredELRCBCTModel = lstELRCBCTModel.Where(s => s.Output.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredELRCBCTModel.Count.ToString();
                    lstDimension = filteredELRCBCTModel.Select(s => s.Dimension).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstDimension != null && lstDimension.Count > 0)
                    {
                        xDimension.ItemsSource = lstDimension;
                        FrameDimension.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // One dimension is selected automatically, which runs the final step and
                        // can show details without any tap.
                        if (lstDimension.Count == 1)
                        {
                            xDimension.SelectedItem = lstDimension.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion
        #region To show the Content Properly

        /// <summary>
        /// Description:Adding the Features of the  panel and its MRP details based On the Data
        /// in the database with some queries to filter out those Datas as a Result.
        /// </summary>
        private void xDimension_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption;
                Picker picker = sender as Picker;
                selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Applies all five criteria. The details frame only appears when exactly one
                    // row is left; with several rows the count label shows how many, and Explore
                    // lists them.
                    filteredELRCBCTModel = lstELRCBCTModel.Where(s => s.Dimension.Equals(selectedOption) && s.Output.Equals(xOutput.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredELRCBCTModel.Count().ToString();
                    if (filteredELRCBCTModel.Count == 1)
                    {
                        var eLRCBCTModel = filteredELRCBCTModel.FirstOrDefault();
                        // Copies the single row's catalogue number, description, features and
                        // price into the detail labels.
                        xCATNO.Text = eLRCBCTModel.CATNO;
                        xDescription.Text = eLRCBCTModel.Description;
                        // TrimEnd drops trailing whitespace from the stored features text before
                        // it is shown.
                        xFeatures.Text = eLRCBCTModel.Features.TrimEnd();
                        xMRP.Text = eLRCBCTModel.MRP;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        //Fill the User Data
                        UserBrowsingData.FillData(eLRCBCTModel.CATNO, "Panel Accessories", "Supply Monitors", "ELR/CBCT");

                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion
        #region To Explore the Multiple item Selected By User

        /// <summary>
        /// Description:For Adding the item to cart when the lstcount is 1 and multiple for
        /// more than 1 Exploring is Done here.
        /// </summary>

        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // Branches on the label text that lstCount_PropertyChanged sets from the count:
                // "Explore" for any count other than 1, including 0.
                if (LabelText.Text == "Explore")
                {
                    var cart = new List<Cart>();
                    Cart objcart = null;
                    // Builds one cart entry per filtered row, all sharing the quantity from
                    // QuantityLabel. They are passed to the explore page and are not written to
                    // the cart database here.
                    foreach (ELRCBCTModel elrcbct in filteredELRCBCTModel)
                    {
                        objcart = new Cart();
                        objcart.CATNO = elrcbct.CATNO;
                        objcart.Description = elrcbct.Description;
                        objcart.MRP = elrcbct.MRP;
                        objcart.Features = elrcbct.Features;
                        objcart.SubFamily = "Supply Monitors";
                        objcart.Family = "Panel Accessories";
                        // Reads the quantity from the label that StepperQty_ValueChanged writes.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        cart.Add(objcart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(cart, "ELR/CBCT"));
                }
                else
                {
                    // Shows the project/section popup and disables and dims the page behind it;
                    // btnCancel_Clicked and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // Compares text, not a number: only the exact string "1" gives "Add to Cart",
                    // so the add popup is reachable only when one row matches.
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
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        #endregion
        #region for Adding Project and Selection

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredProjectNamesSearch = new List<string>();
                    // Case-insensitive substring match; e.g. typing "pro" keeps "Project A" and
                    // "My Project".
                    filteredProjectNamesSearch = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filteredProjectNamesSearch.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredProjectNamesSearch;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty entry matches every name, because Contains("") is true, so the list
                    // is hidden here instead of showing everything.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex) //Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises TextChanged, which can show the list again; hiding it on the
            // next line afterwards keeps it closed.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredSectionNamesSearch = new List<string>();
                    // Same case-insensitive substring filtering as for project names, applied to
                    // section names.
                    filteredSectionNamesSearch = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (filteredSectionNamesSearch.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredSectionNamesSearch;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }

                    // Hides the list for empty text, since an empty string would otherwise match
                    // every section name.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // The list is hidden after the text is set, because setting Text fires the
            // text-changed filter first.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        #endregion

        #region Function to Add the Item to the cart

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string strCatNo;
            try
            {
                // Nothing is written unless the project name, section name and discount range all
                // pass, in that order.
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only rows with status false count as pending; the duplicate check and the
                    // badge both use this rule.
                    var lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // Uses the first filtered row's catalogue number; the popup is only opened
                    // when exactly one row matches.
                    strCatNo = filteredELRCBCTModel.FirstOrDefault().CATNO;
                    // A row counts as a duplicate only when the catalogue number, project name and
                    // section name all match a pending cart row, so the same item may be added
                    // under a different project or section.
                    if (lstPendingCart.Find(s => s.CATNO.Equals(strCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)//This condition Says that if the item is already added to the cart.
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else//Item is not available in the cart.
                    {
                        foreach (var item in filteredELRCBCTModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            // Stamps the local time at which the item was added.
                            cart.ItemAddedDate = DateTime.Now;
                            cart.SubFamily = "Supply Monitors";
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            // New rows are marked as not yet saved to the server and as pending
                            // (status false).
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // The text is converted again here; ValidateFieldsInput has
                                // already required discountValue, parsed from the same text, to
                                // lie from 0 up to but not including 100.
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }
                        // Closes the popup overlay and re-enables the page.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart so the badge shows the new count of pending rows.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int CartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and only when the page has
                        // toolbar items.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", CartCount), Color.DarkRed, Color.White);//To Get the Cart Count
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)//Error Log
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion
        #region To Validate the User Input while Exploring the Item.
        /// <summary>
        /// Description:To Validate the User inputs.
        /// Input:User Data
        /// Output:True or False 
        /// </summary>
        /// <returns>retutn true /false</returns>
        public bool ValidateFieldsInput()
        {
            // Checks run in a fixed order and stop at the first failure, so at most one new error
            // is shown per attempt.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                this.errorProjectSelectEntry.Text = "Please enter the project name";
                this.errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                this.errorSelectionSelectEntry.Text = "Please enter the Selection name";
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue < 0 || discountValue >= 100)
            {
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = false;
                this.errorDiscountLabel.IsVisible = true;
                return false;
            }
            else
            {
                this.errorDiscountLabel.IsVisible = false;
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }

        #endregion

        #region To Assign a Project and Selection NO to the Item

        /// <summary>
        /// Before Adding the PopUp for Adding the Project and Selection
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no data the page warns and leaves; DisplayAlert is not awaited, so PopAsync
                // is called right after the alert is requested.
                if (lstELRCBCTModel == null || lstELRCBCTModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in ELR/CBCT", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                // Refreshes the cart badge each time the page appears, for example when returning
                // from the cart page.
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        public void UpdatSelectionView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().ToList();
                // The badge counts only pending rows, those with status false.
                int CartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                if (this.ToolbarItems.Count > 0)
                {
                    // Blocks the calling thread for 300 ms before setting the badge.
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", CartCount), Color.DarkRed, Color.White);//To Get the Cart Count
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #endregion

        #region To Cancel when the Project popup is shown to User
        /// <summary>
        /// To close the PopUp Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the popup and restores the page to full opacity without writing anything to
            // the cart.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        #endregion

        #region Function to increase the Quantity of the Item

        /// <summary>
        /// To increase the Count quantity of the Item to be explored in Selection window.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Shows the stepper's new value as text; e.g. a value of 3 becomes "3", which the
            // explore and add paths convert back to an integer.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        #endregion

        #region To Check the Discount Value is valid or not

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only when the whole text is a number;
                // other text marks discountValue as out of range, so validation refuses it.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric == true)
                    {
                        // Converts with the current culture; e.g. "12.5" gives 12.5 and clears the
                        // error, while "150" is stored but shows the error label.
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
                        // -1 is a marker value outside the allowed range, so validation keeps
                        // refusing until the text becomes a number; e.g. "abc" or "5%".
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // No discount text means zero discount, which passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        #endregion
    }
}
