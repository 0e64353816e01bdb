/*
 * Guides the user through a chain of pickers that narrows a locally stored soft starter list down
 * to one product, then lets them explore the matches or add the single match to a cart under a
 * project and section. The constructor loads the full list once and seeds the first picker. Each
 * picker's SelectedIndexChanged handler refilters that full list by every choice made so far,
 * fills the next picker, and auto-selects that picker's value when only one option exists, so
 * single-option steps run on without a tap. The filtered list and the count label it sets are
 * shared state: the count text decides whether the action label reads Explore or Add to Cart, and
 * both actions read the filtered list. Project and section entries autocomplete against names
 * taken from the cart and price list tables, and the discount entry is checked on each keystroke
 * and again before the cart write.
 */
using System;
using System.Linq;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CyleRa.Interface;
using CyleRa.Services;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using MeldaNix;

namespace CyleRa.View.Selection.Automation.SoftstartersSecondView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoftStart : ContentPage
    {
        /// <summary>
        /// Option lists for the cascade pickers. Each one is rebuilt by the handler one step before
        /// its picker, from the current filtered rows, and sorted with PadNumbers.
        /// </summary>
        public List<String> lstInstallation { get; set; }
        public List<String> lstByPassContactor { get; set; }
        public List<String> lstModel { get; set; }
        public List<String> lstAM3Times { get; set; }
        public List<String> lstAM3point5Times { get; set; }
        public List<String> lstAM4Times { get; set; }
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged. It is 0 when the entry is empty and keeps
        /// its previous value when the text is not numeric, which is why ValidateFieldsInput also
        /// re-parses the entry text.
        /// </summary>
        public decimal discountValue;

        /// <summary>
        /// Autocomplete sources for the project and section entries. They stay null when the cart
        /// table is empty at construction, and in that case the TextChanged handlers only hide the
        /// error labels.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Price list selection rows whose project and section ids are merged into the autocomplete
        /// names.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// Snapshot of the cart table. It is reloaded after each add and on each appearance to
        /// count the open rows shown on the toolbar badge.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        /// <summary>
        /// Holds the installation value when the table has exactly one, and stays null otherwise.
        /// It is exposed to the XAML through BindingContext = this.
        /// </summary>
        public string FirstItem { get; set; }

        /// <summary>
        /// Current result of the cascade. It starts as the full list and is replaced by each picker
        /// handler, and the Explore and Add to Cart actions both act on it.
        /// </summary>
        public List<Automation_SoftStarters> filteredAutomation_SoftStarters = new List<Automation_SoftStarters>();

        /// <summary>
        /// Full table, loaded once in the constructor. Every picker handler filters from this list
        /// rather than from the previous result, so changing an earlier picker widens the set
        /// again.
        /// </summary>
        private List<Automation_SoftStarters> lstAutomation_SoftStarters = new List<Automation_SoftStarters>();
        private SoftStarterDB objSoftStarterDB = new SoftStarterDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private CartDB objCartDB = new CartDB();

        /// <summary>
        /// Sizes the layout to the screen, loads the product and cart data and binds the page to
        /// itself. Any exception is logged, which leaves the page only partly set up.
        /// </summary>
        public SoftStart()
        {
            InitializeComponent();
            try
            {

                // Sizes are fractions of the screen. For example, on a screen 1000 units high the
                // popup frame is 500 high and the submit strip is 70.
                this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                this.FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                this.btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                this.btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;




                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;

                // Materialised once here; the pickers never query the database again.
                lstAutomation_SoftStarters = objSoftStarterDB.GetAutomation_SoftStartList().ToList();

                // Sorting on PadNumbers makes digit runs compare by value, so "9 A" sorts before
                // "12 A". Distinct then drops repeated values.
                lstInstallation = lstAutomation_SoftStarters.Select(s => s.Installation).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                // With one installation there is nothing to choose, so FirstItem records it.
                if (lstInstallation.Count == 1)
                {
                    FirstItem = lstInstallation.FirstOrDefault();
                }

                /* Filter to show complete list from database */
                filteredAutomation_SoftStarters = lstAutomation_SoftStarters;
                // lstCount_PropertyChanged reads this text to pick the action label, so the
                // initial count also sets the initial Explore or Add to Cart state.
                lstCount.Text = lstAutomation_SoftStarters.Count.ToString();
                /* Filter to show complete list from database */

                ///*get the complete cart from database here for filling project name based on  CATNO*/
                lstcart = objCartDB.GetCartlist().ToList();

                // Project and section suggestions are built only when the cart has rows; otherwise
                // both name lists stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    {
                        // Names come from both the cart and the price list ids. Cart names go
                        // first, the ids are appended, and Distinct keeps one of each: cart names
                        // {"A","B"} plus ids {"B","C"} give A, B, C.
                        listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();

                        listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                        /*project name*/
                        lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();

                        /*Section name*/
                        lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                        /*Concat project name*/
                        lstStrProjectName.AddRange(listProject);

                        /*Remove duplicates from project name */
                        lstStrProjectName = lstStrProjectName.Distinct().ToList();

                        /*Concat section name*/
                        lstStrSectionName.AddRange(listSelection);

                        /*Remove duplicates from section name */
                        lstStrSectionName = lstStrSectionName.Distinct().ToList();
                        // These full lists are the initial suggestion sources. The TextChanged
                        // handlers later replace them with filtered subsets.
                        SectionNameList.ItemsSource = lstStrSectionName;
                        ProjectNameList.ItemsSource = lstStrProjectName;

                    }
                }


                // Binding the page to itself exposes its public lists and FirstItem to the XAML
                // bindings.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                // The error is logged and not rethrown, so the page stays open after a failure.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters with zeros, so plain string ordering
        /// matches numeric ordering. "AM 7" becomes "AM 0000000007" and "AM 15" becomes "AM
        /// 0000000015", which places 7 first. Runs longer than ten digits are left unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, System.EventArgs e)
        {
            // Opens the cart page on top of this one.
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// First cascade step: keeps the rows with the chosen installation, shows the bypass
        /// contactor picker and hides every later step and the result panel, so a new choice
        /// visually discards deeper selections.
        /// </summary>
        private void xInstallation_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                // SelectedItem is null when the picker has no selection, and nothing changes in
                // that case.
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    lstByPassContactor = filteredAutomation_SoftStarters.Select(s => s.ByPassContactor).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstByPassContactor != null && lstByPassContactor.Count > 0)
                    {
                        xByPassContactor.ItemsSource = lstByPassContactor;
                        FrameByPassContactor.IsVisible = true;
                        FrameModel.IsVisible = false;
                        FrameAM3Times.IsVisible = false;
                        FrameAM3point5Times.IsVisible = false;
                        FrameAM4Times.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one installation, the installation frame is hidden once it has
                        // been handled.
                        if (lstInstallation.Count == 1)
                        {
                            FrameInstallatrion.IsVisible = false;
                        }

                        // Setting SelectedItem on the next picker raises its SelectedIndexChanged
                        // when the selection changes, so the cascade continues without a tap and a
                        // run of single-option steps fills itself.
                        if (lstByPassContactor.Count == 1)
                        {
                            xByPassContactor.SelectedItem = lstByPassContactor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second step: filters on the installation picker's current value plus this choice, fills
        /// the model picker and hides the frames after it. Frames before it stay visible.
        /// </summary>
        private void xByPassContactor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(xInstallation.SelectedItem) && s.ByPassContactor.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    lstModel = filteredAutomation_SoftStarters.Select(s => s.Model).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstModel != null && lstModel.Count > 0)
                    {
                        xModel.ItemsSource = lstModel;
                        FrameModel.IsVisible = true;
                        FrameAM3Times.IsVisible = false;
                        FrameAM3point5Times.IsVisible = false;
                        FrameAM4Times.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lstModel.Count == 1)
                        {
                            xModel.SelectedItem = lstModel.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step, following the same pattern: it adds the model to the filter and offers the
        /// AM3Times values.
        /// </summary>
        private void xModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(xInstallation.SelectedItem) && s.ByPassContactor.Equals(xByPassContactor.SelectedItem) && s.Model.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    lstAM3Times = filteredAutomation_SoftStarters.Select(s => s.AM3Times).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstAM3Times != null && lstAM3Times.Count > 0)
                    {
                        xAM3Times.ItemsSource = lstAM3Times;
                        FrameAM3Times.IsVisible = true;
                        FrameAM3point5Times.IsVisible = false;
                        FrameAM4Times.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lstAM3Times.Count == 1)
                        {
                            xAM3Times.SelectedItem = lstAM3Times.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fourth step: adds the AM3Times value to the filter and offers the AM35_Times values.
        /// </summary>
        private void xAM3Times_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(xInstallation.SelectedItem) && s.ByPassContactor.Equals(xByPassContactor.SelectedItem) && s.Model.Equals(xModel.SelectedItem) && s.AM3Times.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    lstAM3point5Times = filteredAutomation_SoftStarters.Select(s => s.AM35_Times).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstAM3point5Times != null && lstAM3point5Times.Count > 0)
                    {
                        xAM3Point5Times.ItemsSource = lstAM3point5Times;
                        FrameAM3point5Times.IsVisible = true;
                        FrameAM4Times.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lstAM3point5Times.Count == 1)
                        {
                            xAM3Point5Times.SelectedItem = lstAM3point5Times.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fifth step: adds the AM35_Times value to the filter and offers the AM4_Times values.
        /// </summary>
        private void xAM3Point5Times_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(xInstallation.SelectedItem) && s.ByPassContactor.Equals(xByPassContactor.SelectedItem) && s.Model.Equals(xModel.SelectedItem) && s.AM3Times.Equals(xAM3Times.SelectedItem) && s.AM35_Times.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    lstAM4Times = filteredAutomation_SoftStarters.Select(s => s.AM4_Times).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstAM4Times != null && lstAM4Times.Count > 0)
                    {
                        xAM4Times.ItemsSource = lstAM4Times;
                        FrameAM4Times.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lstAM4Times.Count == 1)
                        {
                            xAM4Times.SelectedItem = lstAM4Times.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last step: filters on all six values. Only a single exact match shows its details and
        /// records the browse; any other count hides the result panel.
        /// </summary>
        private void xAM4Times_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    //Filter by selected installation
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Installation.Equals(xInstallation.SelectedItem) && s.ByPassContactor.Equals(xByPassContactor.SelectedItem) && s.Model.Equals(xModel.SelectedItem) && s.AM3Times.Equals(xAM3Times.SelectedItem) && s.AM35_Times.Equals(xAM3Point5Times.SelectedItem) && s.AM4_Times.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();

                    // Two rows sharing all six values leave the count above 1, so no details are
                    // shown and the action label stays Explore.
                    if (filteredAutomation_SoftStarters.Count == 1)
                    {
                        Automation_SoftStarters selectedItem = filteredAutomation_SoftStarters.FirstOrDefault();
                        xDescription.Text = selectedItem.Description;
                        xCATNO.Text = selectedItem.CATNO;
                        xFeatures.Text = selectedItem.Features;
                        // MRP is shown through its default ToString, with no currency formatting.
                        xMRP.Text = selectedItem.MRP.ToString();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number under the same family and sub-family
                        // strings used for cart rows.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(selectedItem.CATNO, "Automation", "Soft Starters", "Soft Starters");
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
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// What the action strip does depends on LabelText. Explore hands every filtered row to the
        /// shared explore page, and any other text opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstSharedCart = new List<Cart>();
                    Cart objcart = null;

                    // Each row becomes a new Cart carrying the current quantity; nothing is
                    // written to the cart table here.
                    foreach (Automation_SoftStarters item in filteredAutomation_SoftStarters)
                    {
                        objcart = new Cart();
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "Soft Starters";
                        objcart.Family = "Automation";
                        // QuantityLabel holds the stepper value as text, and Convert.ToInt32 needs
                        // it to be a whole number such as "3". Any FormatException is logged by
                        // the catch below.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        lstSharedCart.Add(objcart);
                    }

                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstSharedCart, "Soft Starters"));
                }
                else
                {
                    // The overlay shows the popup while the main stack is disabled and dimmed so
                    // that it can't be tapped behind it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Keeps the action label in step with the match count: a count of exactly "1" gives "Add
        /// to Cart", and any other count, including 0, gives "Explore". It runs on every
        /// PropertyChanged it receives, not only on Text changes.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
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

        /// <summary>
        /// Picking a suggestion fills the entry. The TextChanged that follows finds an exact match
        /// and leaves the hidden list alone.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Case-insensitive autocomplete for project names. An exact match changes nothing, a
        /// partial match shows the filtered suggestions, and no match hides both the list and the
        /// error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> filteredProjectName = new List<string>();
                int checkisExists = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                // Contains("") is true for every name, so empty text first lists all of them; the
                // check further down then hides the list again.
                filteredProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (checkisExists > 0)
                {

                }
                else if (filteredProjectName.Count() > 0)
                {

                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filteredProjectName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;

                }

                // Example: clearing the entry gives checkisExists 0 and text "", so the error
                // label shows whatever text it last held and the list is hidden.
                if (checkisExists == 0 && ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;


                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Works the same way as the project entry, but for section names, with the same empty-text
        /// handling at the end.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> filteredSectionName = new List<string>();
                int checkisExists = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                filteredSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (checkisExists > 0)
                {

                }
                else if (filteredSectionName.Count() > 0)
                {
                    SectionNameList.ItemsSource = filteredSectionName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;

                }
                // Empty text with no exact match shows the section error and hides the
                // suggestions, overriding the branch above.
                if (checkisExists == 0 && SelectSectionEntry.Text == "")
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
        /// Picking a section fills the entry; its TextChanged then sees an exact match and changes
        /// nothing.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Writes the popup's product to the cart after validation. A duplicate open row with the
        /// same catalogue number, project and section is refused with a toast instead.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {

                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();

                    // Only rows whose status is false count as open. Duplicates are checked
                    // against these rows alone, so the same product can be added again once its
                    // earlier row has a different status.
                    List<Cart> cartGroups = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses the catalogue number of the first filtered row
                    // only.
                    objCatNo = filteredAutomation_SoftStarters.FirstOrDefault().CATNO;

                    if (cartGroups.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Every filtered row is written through the same Cart instance, with one
                        // AddToCart call per row.
                        foreach (Automation_SoftStarters item in filteredAutomation_SoftStarters)
                        {
                            objcart.CATNO = item.CATNO;
                            objcart.Description = item.Description;
                            objcart.MRP = item.MRP;
                            objcart.Features = item.Features;
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.SubFamily = "Soft Starters";
                            objcart.Family = "Automation";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty entry skips this step and leaves DiscountPercentage unset.
                            // Any other text has already passed ValidateFieldsInput, so it parses
                            // as a number.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objcart);
                        }
                        // Hides the overlay and re-enables the main stack; opacity returns to 0.9
                        // here, against 1 after Cancel.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the open-row count. For example, 3 cart rows with one of
                        // them at status true gives "2".
                        var cartitemCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge goes on the first toolbar item, and only when the page has at
                        // least one.
                        if (ToolbarItems.Count > 0)
                        {

                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),string.Format("{0}", cartitemCount),
                            Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }


                }

            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks project, section and discount in that order and stops at the first failure,
        /// showing its label. It returns true only when all three pass, and then hides all three
        /// labels.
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
            else if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out decimal parsedDiscount)))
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
        /// Leaves the page when the soft starter table gave no rows; otherwise it refreshes the
        /// cart badge each time the page appears, including on return from the cart page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAutomation_SoftStarters == null || lstAutomation_SoftStarters.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Soft Starters Acc", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Reloads the cart and sets the badge to the number of rows with status false. The calling
        /// thread pauses 300 ms before the badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartitemCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {

                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartitemCount),
                Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without writing to the cart and restores full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Copies the stepper value to the label that Explore and Add to Cart read as the quantity.
        /// For example, NewValue 4 gives "4".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Checks the discount on each keystroke. A number in [0, 100) is stored and hides the
        /// error, an out-of-range number is stored but shows the error, non-numeric text shows the
        /// error and keeps the old value, and empty text resets the value to 0.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                // The pattern is anchored, so text such as "5x" fails it and shows the error
                // label; ValidateFieldsInput refuses such text.
                var isDiscountNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text fails this test and falls through to the reset branch, so clearing
                // the entry always removes the discount error.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isDiscountNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Example: "-5" matches the pattern, so discountValue becomes -5 and the
                        // error shows; "25" becomes 25 and hides it.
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
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }

}
