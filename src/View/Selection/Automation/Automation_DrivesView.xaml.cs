/*
 * Runs a cascading AC drive picker. The constructor loads every drive from the local database.
 * Each picker handler (motor kW, drive type, keypad, series, input voltage, enclosure) refilters
 * that full list by every choice made so far, fills the next picker and hides the pickers after
 * it. The current matches live in filteredAutomation_AC_DrivesList, and their count switches the
 * bottom button between exploring all matches and adding the single match to the cart. Adding goes
 * through a popup that takes a project name, a section name, a quantity and an optional discount,
 * checks them, writes the cart row and refreshes the toolbar cart badge.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Automation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Automation_DrivesView : ContentPage
    {
        #region variable declaration
        /// <summary>
        /// Option lists for the pickers in the cascade. Each is rebuilt from the current matches by
        /// the previous picker's handler, sorted with PadNumbers and with duplicates removed.
        /// </summary>
        public List<string> lstMotokW { get; set; }
        public List<string> lstDriveType { get; set; }
        public List<string> lstKeypadSelection { get; set; }
        public List<string> lstSeries { get; set; }
        public List<string> lstInputVoltage { get; set; }
        public List<string> lstEnclosure { get; set; }
        /// <summary>
        /// Set only when the drive table holds exactly one motor kW value, otherwise it stays null.
        /// It is a public property because the page is its own binding context.
        /// </summary>
        public string FirstItem { get; set; }

        /// <summary>
        /// The drives that match every choice made so far. It starts as the same list object as
        /// lstAutomation_AC_Drives, so before any choice Explore lists every drive. The explore and
        /// add-to-cart paths read it.
        /// </summary>
        public List<Automation_AC_Drives> filteredAutomation_AC_DrivesList = new List<Automation_AC_Drives>();
        /// <summary>
        /// Every drive row, loaded once in the constructor. Each handler filters this full list
        /// afresh instead of narrowing the previous result, so changing an earlier picker widens
        /// the matches again.
        /// </summary>
        List<Automation_AC_Drives> lstAutomation_AC_Drives = new List<Automation_AC_Drives>();
        Automation_AC_DrivesSql objAutomation_AC_DrivesSql = new Automation_AC_DrivesSql();
       
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list selection rows. Their project and section names join the search lists only
        /// when the cart already holds rows at construction.
        /// </summary>
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        CartDB objCartDB = new CartDB();
        
        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Names offered by the project and section search popups. They stay null when the cart was
        /// empty at construction, and the search handlers then skip all filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged: 0 when the box is empty, -1 when its text
        /// is not a number. ValidateFieldsInput accepts only values from 0 up to but not including
        /// 100.
        /// </summary>
        public decimal discountValue = 0;
        /// <summary>
        /// Set to true when a name is picked by tapping a suggestion instead of being typed.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        #endregion

        #region constructor and screen function
        public Automation_DrivesView()
        {
            try
            {
                InitializeComponent();

                #region set values to element
                // Sizes are fractions of the screen. On a screen 1000 units tall the submit bar
                // requests 70 and the popup 500.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                #endregion

                // The whole drive table is read here. OnAppearing closes the page if this came
                // back empty.
                lstAutomation_AC_Drives = objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList().ToList();
                // Sorting by the padded key puts values like "7.5" before "11", and Distinct keeps
                // the first of each value in that sorted order.
                lstMotokW = lstAutomation_AC_Drives.Select(s => s.MotorKw).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstMotokW.Count == 1)
                {
                    FirstItem = lstMotokW.FirstOrDefault();
                }
                filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives;
                // Writing lstCount.Text is what flips the bottom button between Explore and Add to
                // Cart, through lstCount_PropertyChanged.
                lstCount.Text = lstAutomation_AC_Drives.Count.ToString();

                #region project and selection item on start

                lstcart = objCartDB.GetCartlist().ToList();
                // The project and section suggestion lists are filled only when the cart already
                // holds rows.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    //for project name filter
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    //for section slection name filter
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first, then price-list names are appended and duplicates
                    // dropped. For cart projects A, B and price-list projects B, C the list
                    // becomes A, B, C.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                #endregion

                // Binding to the page itself exposes the public list properties to the XAML.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                // DeclaringType.Name yields the class name, not the method's name. Errors are
                // logged and not rethrown, so the page stays open after a failure in any handler.
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Builds a sort key by left-padding every run of digits to ten characters, so plain string
        /// comparison follows number size. "7.5" becomes "0000000007.0000000005" and "11" becomes
        /// "0000000011", which puts 7.5 first, where raw text order would put "11" first. Digit
        /// runs of ten or more characters are left unchanged, and a null input makes Regex.Replace
        /// throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        #region cardicon click
        void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page without awaiting the navigation.
            Navigation.PushAsync(new CartWindow());
        }
        #endregion
        #endregion
        #region select motorkw function
        /// <summary>
        /// First step of the cascade. It matches drives by motor kW alone and offers their drive
        /// types. It then hides every later picker, the product details and the recommendation
        /// block, so no choice from a previous pass stays visible.
        /// </summary>
        void xMotorKW_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // A null selection, as when the picker is cleared, leaves the list and the pickers
                // unchanged.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // string.Equals(object) is true only for a string with the same value, so the
                    // boxed SelectedItem is compared by its text.
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.MotorKw.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // Populate the xDriveType dropdown
                    lstDriveType = filteredAutomation_AC_DrivesList.Select(s => s.DriveType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstDriveType != null && lstDriveType.Count > 0)
                    {
                        xDriveType.ItemsSource = lstDriveType;
                        FrameDriveType.IsVisible = true;
                        FrameKeypadSelection.IsVisible = false;
                        FrameSeries.IsVisible = false;
                        FrameInputVoltage.IsVisible = false;
                        FrameEnclosure.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With a single option the choice is made automatically. Setting
                        // SelectedItem changes the picker's selected index and so raises its
                        // SelectedIndexChanged event, which can carry the cascade on without a
                        // tap.
                        if (lstDriveType.Count == 1)
                        {
                            xDriveType.SelectedItem = lstDriveType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion



        #region select drive type function
        /// <summary>
        /// Second step. It filters the full list by the chosen drive type and the motor kW still
        /// selected, then fills the keypad picker and hides the pickers after it.
        /// </summary>
        void xDriveType_SelectedIndexChanged(object sender, EventArgs e)
        {

            Object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Both conditions are tested against the full list. If xMotorKW has no
                    // selection, its Equals test fails for every row and the matches are empty.
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.DriveType.Equals(selectedOption) && s.MotorKw.Equals(xMotorKW.SelectedItem)).ToList();
                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // Populate the xKeypadSelection dropdown
                    lstKeypadSelection = filteredAutomation_AC_DrivesList.Select(s => s.KeypadSelection).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // ToList never returns null, so this branch always runs, and the keypad frame
                    // shows with no options when nothing matches.
                    if (lstKeypadSelection != null)
                    {
                        xKeypadSelection.ItemsSource = lstKeypadSelection;
                        FrameKeypadSelection.IsVisible = true;
                        FrameSeries.IsVisible = false;
                        FrameInputVoltage.IsVisible = false;
                        FrameEnclosure.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lstKeypadSelection.Count == 1)
                        {
                            xKeypadSelection.SelectedItem = lstKeypadSelection.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }                                                                                                                                                                       
        #endregion   
        #region select keypad selection 
        /// <summary>
        /// Third step. It adds the keypad choice to the drive type and motor kW conditions and
        /// fills the series picker.
        /// </summary>
        void xKeypadSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            Object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                { 
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.KeypadSelection.Equals(selectedOption)
                    && s.DriveType.Equals(xDriveType.SelectedItem) && s.MotorKw.Equals(xMotorKW.SelectedItem)).ToList();
                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // Populate the xSeries dropdown
                    lstSeries = filteredAutomation_AC_DrivesList.Select(s => s.Series).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // The series frame is shown only when at least one series remains.
                    if (lstSeries != null && lstSeries.Count > 0)
                    {
                        xSeries.ItemsSource = lstSeries;
                        FrameSeries.IsVisible = true;
                        FrameInputVoltage.IsVisible = false;
                        FrameEnclosure.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lstSeries.Count == 1)
                        {
                            xSeries.SelectedItem = lstSeries.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        #region  Function to select Series
        /// <summary>
        /// Fourth step. Four conditions now apply, and the result feeds the input voltage picker.
        /// </summary>
        void xSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            Object selectedOption;

            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.Series.Equals(selectedOption)
                 && s.KeypadSelection.Equals(xKeypadSelection.SelectedItem)
                 && s.DriveType.Equals(xDriveType.SelectedItem) && s.MotorKw.Equals(xMotorKW.SelectedItem)).ToList();
                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // Populate the xInputVoltage dropdown
                    lstInputVoltage = filteredAutomation_AC_DrivesList.Select(s => s.InputVoltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // This check always passes, as in the keypad step, so the voltage frame shows
                    // even with no options.
                    if (lstInputVoltage != null)
                    {
                        xInputVoltage.ItemsSource = lstInputVoltage;
                        FrameInputVoltage.IsVisible = true;
                        FrameEnclosure.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lstInputVoltage.Count == 1)
                        {
                            xInputVoltage.SelectedItem = lstInputVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion
        #region Function to select input volatge
        /// <summary>
        /// Fifth step. It matches all five choices so far and fills the enclosure picker, the last
        /// picker in the chain.
        /// </summary>
        void xInputVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.InputVoltage.Equals(selectedOption)
                                    && s.Series.Equals(xSeries.SelectedItem) && s.KeypadSelection.Equals(xKeypadSelection.SelectedItem)
                                    && s.DriveType.Equals(xDriveType.SelectedItem) && s.MotorKw.Equals(xMotorKW.SelectedItem)).ToList();
                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // Populate the xEnclosure dropdown
                    lstEnclosure = filteredAutomation_AC_DrivesList.Select(s => s.Enclosure).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstEnclosure != null)
                    {
                        xEnclosure.ItemsSource = lstEnclosure;
                        FrameEnclosure.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single enclosure is chosen automatically, which leads straight to the
                        // product details when only one drive remains.
                        if (lstEnclosure.Count == 1)
                        {
                            xEnclosure.SelectedItem = lstEnclosure.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        #region Function to select Enclosure
        /// <summary>
        /// Last step. It matches all six choices, and the product details appear only when exactly
        /// one drive fits, since the detail labels show a single row.
        /// </summary>
        void xEnclosure_SelectedIndexChanged(object sender, EventArgs e)
        {
            Object selectedOption;

            try
            {
                selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    filteredAutomation_AC_DrivesList = lstAutomation_AC_Drives.Where(s => s.Enclosure.Equals(selectedOption)
                                    && s.InputVoltage.Equals(xInputVoltage.SelectedItem) && s.Series.Equals(xSeries.SelectedItem)
                                     && s.KeypadSelection.Equals(xKeypadSelection.SelectedItem) && s.DriveType.Equals(xDriveType.SelectedItem)
                                     && s.MotorKw.Equals(xMotorKW.SelectedItem)).ToList();

                    lstCount.Text = filteredAutomation_AC_DrivesList.Count().ToString();

                    // With zero or several matches the detail labels are not touched, and the
                    // bottom button stays on Explore.
                    if (filteredAutomation_AC_DrivesList.Count == 1)
                    {
                        var filteredItem = filteredAutomation_AC_DrivesList.FirstOrDefault();
                        xCATNO.Text = filteredItem.CATNO;
                        xDescription.Text = filteredItem.Description;
                        xFeatures.Text = filteredItem.Features;
                        xMRP.Text = filteredItem.MRP;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number together with fixed family,
                        // sub-family and category names.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(filteredItem.CATNO, "Automation", "AC Drives", "Drives"); 
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        #endregion



        #region to explore or add to cart  individualy
        /// <summary>
        /// The same tap either explores or adds. The choice comes from the button text, which
        /// lstCount_PropertyChanged keeps in step with the match count.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // Call the method to navigate to the explore page
                    List<Cart> exploreList = new List<Cart>();
                    // Each match becomes a new Cart row carrying the current quantity. These rows
                    // go only to the explore page and are not written to the cart database here.
                    Cart objCart = null;
                    foreach (Automation_AC_Drives item in filteredAutomation_AC_DrivesList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "AC Drives";
                        objCart.Family = "Automation";
                        // StepperQty_ValueChanged writes QuantityLabel.Text, and Convert.ToInt32
                        // parses it back to a whole number.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreList.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(exploreList, "Drives"));


                }
                else
                {

                    // Opens the add-to-cart popup and dims and disables the page behind it until
                    // OK succeeds or Cancel is pressed.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Reads lstCount.Text whatever property changed. "1" gives Add to Cart; any other count,
        /// "0" included, gives Explore.
        /// </summary>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            try
            {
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
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        #region popup project name search
        /// <summary>
        /// Copying the tapped name into the entry raises ProjectSelectEntry_TextChanged. That
        /// handler finds an exact match and returns early, so the list stays hidden.
        /// </summary>
        void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Suggests project names as the user types. An exact case-insensitive match stops the
        /// search; otherwise names containing the text fill the list. For empty text every name
        /// contains it, so the list is filled, and the check below then hides it and shows the
        /// error instead.
        /// </summary>
        void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {

                List<string> Search = new List<string>();
                var IsExists = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                if (IsExists > 0)
                {
                    return;
                }
                else
                {
                    Search = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (Search.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.ItemsSource = Search;
                    }
                    else
                    {
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.IsVisible = false;
                    }

                }
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // With no names loaded there is nothing to suggest, and free text is still
                // accepted.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        #endregion

        #region popup selection name search
        /// <summary>
        /// Same search as for project names, applied to section names and the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (lstStrSectionName != null)
            {

                List<string> Search = new List<string>();
                var IsExists = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                if (IsExists > 0)
                {
                    return;
                }
                else
                {
                    Search = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (Search.Count() > 0)
                    {
                        SectionNameList.ItemsSource = Search;
                        SectionNameList.IsVisible = true;
                        errorSelectionSelectEntry.IsVisible = false;
                    }
                    else
                    {
                        errorSelectionSelectEntry.IsVisible = false;
                        SectionNameList.IsVisible = false;
                    }
                }
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }


        }
        /// <summary>
        /// Mirrors the project tap: the copied text matches exactly, so the search handler leaves
        /// the list hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        #endregion

        #region PopUp Ok Button Click and cick button cancel
        /// <summary>
        /// Adds the current match to the cart under the typed project and section. It shows a toast
        /// and adds nothing when an open cart row (status false) already holds the same catalogue
        /// number for that project and section.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {

            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows with status false take part in the duplicate check.
                    List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only while the count reads 1, so the first match is the one
                    // being added. On an empty list FirstOrDefault gives null, and reading CATNO
                    // throws into the catch.
                    objCatNo = filteredAutomation_AC_DrivesList.FirstOrDefault().CATNO;
                    // These comparisons are case-sensitive, unlike the name suggestions, so "Plant
                    // A" and "plant a" count as different projects here.
                    var exists = lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text)
                    && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (exists != null)
                    {

                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }


                    else
                    {
                        // Each pass fills objCart from one match and passes it to AddToCart.
                        foreach (Automation_AC_Drives item in filteredAutomation_AC_DrivesList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "AC Drives";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Automation";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }



                            objCartDB.AddToCart(objCart);
                        }
                        // Closes the popup and re-enables the page. It then re-reads the cart so
                        // the badge on the first toolbar item shows the new count of open rows.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks project name, then section name, then discount, and stops at the first failure,
        /// hiding the error labels of earlier checks. A discount of 99.5 passes, while 100 or -1
        /// fails.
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
        /// An empty drive table leaves nothing to choose, so the page warns and closes itself.
        /// Neither call is awaited.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAutomation_AC_Drives == null || lstAutomation_AC_Drives.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Drives", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                // Runs on each appearance, so the badge is redrawn when the user comes back from
                // the cart page.
                UpdatSelectionView();
                    
            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Counts open cart rows (status false) and shows the number on the first toolbar item,
        /// after blocking the calling thread for 300 ms. With no toolbar items no badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
                           
        }
        /// <summary>
        /// Closes the popup without saving. The typed names, quantity and discount stay for the
        /// next time it opens.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        #endregion



        /// <summary>
        /// NewValue is a double, so a stepper at 3 writes "3", which the explore and add paths read
        /// back as an integer.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }


        /// <summary>
        /// Keeps discountValue in step with the discount box, so ValidateFieldsInput can judge it
        /// without parsing again. "12.5" gives 12.5 and hides the error, "150" or "-3" shows it,
        /// and "12." or ".5" fail the pattern.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern allows an optional minus sign, then digits, then an optional dot
                // followed by digits, with no spaces, commas or exponents.
                Boolean isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // Convert.ToDecimal uses the current culture. Text that is not a number
                        // sets discountValue to -1 below, which validation refuses.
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
                    // An empty box means no discount, which passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                string FunctionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, FunctionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }

}
