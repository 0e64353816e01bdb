/*
 * Xamarin.Forms page that narrows the frequency-and-temperature supply monitor records from the
 * local database through a cascade of pickers: product, then functions, then voltage, then output.
 * It can then show the matching items or add a single match to the cart under a project and
 * section. Each picker handler filters the full list again, stores the result in
 * filteredFrequencyAndTempratureModel, writes its size to lstCount and fills the next picker. The
 * count text switches the action label between "Explore" and "Add to Cart", and the label text
 * decides whether a tap opens the explore page or the add-to-cart popup. Discount text is checked
 * on every change into discountValue, which ValidateFieldsInput checks again before
 * btnokayAddtoCart_Clicked writes cart rows.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FrequncyAndTempratureView : ContentPage
    {
        /// <summary>
        /// Distinct product names sorted by PadNumbers. When it holds exactly one name,
        /// xProduct_SelectedIndexChanged hides the product frame once a product is picked.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFunctions { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstOutput { get; set; }
        /// <summary>
        /// Stays null unless the constructor found cart rows, and ProjectSelectEntry_TextChanged
        /// then does nothing. The same holds for lstStrSectionName and
        /// SelectSectionEntry_TextChanged.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Written by xDiscount_TextChanged only when the text matches its number pattern, and
        /// reset to 0 when the entry is cleared. Text that does not match leaves the last accepted
        /// value in place.
        /// </summary>
        public decimal discountValue;
        public string SingleItem { get; set; }
        /// <summary>
        /// The current match set, read by the explore tap and by add-to-cart. It starts as the same
        /// list instance as the full list and is replaced by a new list on each picker change.
        /// </summary>
        public List<FrequencyAndTempratureModel> filteredFrequencyAndTempratureModel = new List<FrequencyAndTempratureModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Loaded once in the constructor. Every picker filter starts again from this list, so the
        /// result depends only on the pickers' current selections.
        /// </summary>
        List<FrequencyAndTempratureModel> lstFrequencyAndTempratureModel = new List<FrequencyAndTempratureModel>();
        FrequencyAndTempratureDB objFrequencyAndTempratureDB = new FrequencyAndTempratureDB();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Sizes views from the screen dimensions, loads all records, builds the product list and
        /// seeds the project and section suggestions. Any exception is logged and swallowed, so the
        /// page is still created with whatever fields were set before the failure.
        /// </summary>
        public FrequncyAndTempratureView()
        {
            InitializeComponent();
            try
            {

                // The submit bar takes 7% of the screen height, and each suggestion list takes
                // half of App.Screen_Height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                //================popup dimensions================
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                //=========popup dimensions=========
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                // The product list built from these records is ordered by PadNumbers before
                // Distinct, so names with numbers sort by numeric value. PadNumbers throws on a
                // null product, which sends control to the catch.
                lstFrequencyAndTempratureModel = objFrequencyAndTempratureDB.GetFrequencyAndTempratureList().ToList();
                //=========lstProduct by adding 0 in start for sorting=========

                lstProduct = lstFrequencyAndTempratureModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // SingleItem is filled only when exactly one distinct product exists.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }
                // Before any picker is used, the match set is the whole list, so the count and the
                // Explore action cover every record.
                filteredFrequencyAndTempratureModel = lstFrequencyAndTempratureModel;
                // lstCount_PropertyChanged turns this text into the action label, so a table with
                // exactly one record shows "Add to Cart" at once.
                lstCount.Text = lstFrequencyAndTempratureModel.Count.ToString();
                // The suggestion lists below are built only when the cart already has rows. With
                // an empty cart they stay null.
                lstcart = objCartDB.GetCartlist().ToList();
                //=========================
                if (lstcart.Count > 0)
                {
                    //========By Default All ProjectNAme and Section Display When Page is Loaded First Time------

                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    // Project and section names from the price-list selection rows are added to
                    // the names already used in the cart.
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    //=========bind data To Section List View and Project List View---------

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    //========for binding project name and section name when it is not open before project' binding--------

                    lstStrProjectName.AddRange(listProject);
                    // The cart names come first, and Distinct drops the repeats. Example: cart
                    // {"A","B"} plus price list {"B","C"} gives three names, "A", "B" and "C".
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    // The full name lists start as the suggestion sources. The TextChanged
                    // handlers later replace these with filtered lists.
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;

                    //===============================

                }

                //=========
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                // Logs the exception with the page type name, and the page carries on with its
                // current state.
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before the navigation finishes.
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so that a plain string sort orders
        /// numbers by value.
        /// </summary>
        public static string PadNumbers(string input)
        {
            // Example: "10A" becomes "0000000010A" and "2A" becomes "0000000002A", so "2A" sorts
            // first. A run longer than ten digits is left unchanged.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// First step of the cascade. It filters by product alone, fills the function picker and
        /// hides the voltage, output and detail frames, because any earlier choices below no longer
        /// apply.
        /// </summary>
        void xProduct_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // string.Equals(object) matches only a string item with the same characters. A
                    // record with a null Product throws here, and the catch logs it.
                    filteredFrequencyAndTempratureModel = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFrequencyAndTempratureModel.Count.ToString();
                    // Sorts by the padded form before Distinct removes repeats, so the picker
                    // lists each function once in numeric order.
                    lstFunctions = filteredFrequencyAndTempratureModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstFunctions != null && lstFunctions.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunctions;

                        FrameOutput.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone product needs no picker, so its frame is hidden after the first
                        // selection.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Choosing the only option sets the picker's selection, which raises
                        // xFunction's SelectedIndexChanged. With one option at every level, the
                        // cascade runs through to the output step by itself.
                        if (lstFunctions.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Filters the full list by function and by the product picker's current item, then fills
        /// the voltage picker and hides the output and detail frames.
        /// </summary>
        void xFunction_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Starts again from the full list instead of the previous match set, so each
                    // step repeats every earlier condition.
                    filteredFrequencyAndTempratureModel = lstFrequencyAndTempratureModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredFrequencyAndTempratureModel.Count.ToString();
                    lstVoltage = filteredFrequencyAndTempratureModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone voltage is selected at once, which raises
                        // xVoltage_SelectedIndexChanged.
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Third step. It matches voltage, function and product, then fills the output picker and
        /// hides the detail frame until an output is chosen.
        /// </summary>
        void xVoltage_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Reads the other pickers' current items. A null SelectedItem there matches no
                    // record, and the count shows 0.
                    filteredFrequencyAndTempratureModel = lstFrequencyAndTempratureModel.Where(s => s.Voltage.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredFrequencyAndTempratureModel.Count.ToString();
                    lstOutput = filteredFrequencyAndTempratureModel.Select(s => s.Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstOutput != null && lstOutput.Count > 0)
                    {
                        xOutput.ItemsSource = lstOutput;
                        FrameOutput.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone output is selected at once, which raises
                        // xOutput_SelectedIndexChanged and shows the details.
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last step. It filters on all four pickers, and when exactly one record matches, it fills
        /// the detail labels, shows the detail frame and records the browse.
        /// </summary>
        void xOutput_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Compares Output with == against the item's text. For string items this gives
                    // the same result as the Equals calls.
                    filteredFrequencyAndTempratureModel = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Output == selectedOption.ToString()).ToList();
                    lstCount.Text = filteredFrequencyAndTempratureModel.Count().ToString();

                    // With zero or several matches, only the count changes. The detail labels keep
                    // earlier values, and the Explore action lists the matches.
                    if (filteredFrequencyAndTempratureModel.Count == 1)
                    {
                        // Each field below runs the same filter again and takes its first row,
                        // which is the single match counted above.
                        string description = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().Description;
                        xDescription.Text = description;

                        var mrp = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().MRP;
                        xMRP.Text = mrp.ToString();

                        var catNo = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().CATNO;
                        xCATNO.Text = catNo;

                        string features = lstFrequencyAndTempratureModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Output == selectedOption.ToString()).FirstOrDefault().Features;
                        // A null Features value throws here, after the description, MRP and CATNO
                        // labels have already been written.
                        xFeatures.Text = features.TrimEnd();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the catalogue number with fixed family, subfamily and page
                        // labels.
                        UserBrowsingData.FillData(catNo, "Panel Accessories", "Supply Monitors", "Frequency & Temp");
                    }
                }
                else
                {
                    // A null output selection shows the detail frame and leaves the count as it
                    // was.
                    FrameMCD.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The action label picks the branch. "Explore" opens a list of every current match, and
        /// any other text ("Add to Cart") opens the project and section popup.
        /// </summary>
        void OnStackGestureExploreTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstExplore = new List<Cart>();
                    Cart objExplore = null;
                    foreach (var item in filteredFrequencyAndTempratureModel)
                    {
                        objExplore = new Cart();
                        objExplore.CATNO = item.CATNO;
                        objExplore.Description = item.Description;
                        objExplore.MRP = item.MRP;
                        objExplore.Features = item.Features;
                        objExplore.SubFamily = "Supply Monitors";
                        objExplore.Family = "Panel Accessories";
                        // Convert.ToInt32 throws FormatException on text that is not an integer.
                        // The catch then logs it, and no navigation happens.
                        objExplore.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstExplore.Add(objExplore);
                    }
                    // These Cart objects are built only for display and are not stored through
                    // CartDB.
                    Navigation.PushAsync(new SharedExploreItems(lstExplore, "FrequencyAndTemp"));
                }
                else
                {
                    // Shows the popup over a dimmed, disabled page. btnCancel_Clicked and a
                    // successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Maps the count label to the action label. Exactly "1" gives "Add to Cart", and every
        /// other value, including "0", gives "Explore". Exceptions here are swallowed without
        /// logging.
        /// </summary>
        void lstCount_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // The comparison is on the text, so a count such as "01" would still count as
                    // not one.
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
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Suggests known project names that contain the typed text, ignoring case, and clears the
        /// project error while the user types.
        /// </summary>
        void ProjectSelectEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> listprojectNameSuggest = new List<string>();
                    // A null entry text throws on ToLower, and the catch logs it.
                    listprojectNameSuggest = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (listprojectNameSuggest.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = listprojectNameSuggest;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty string is contained in every name, so the full list would show.
                    // This hides it instead.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Copies the tapped name into the entry and marks that it came from the list.
        /// </summary>
        void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            // Setting Text raises TextChanged, which can show the list again for the new text.
            // Hiding the list after that keeps it closed.
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Same suggestion logic as for project names, applied to section names and the section
        /// error label.
        /// </summary>
        void SelectSectionEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<String> listSectionNameSuggest = new List<string>();
                    // Matching ignores case and finds the text anywhere in the name. Example:
                    // "pan" matches "Main Panel".
                    listSectionNameSuggest = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (listSectionNameSuggest.Count() > 0)
                    {
                        SectionNameList.ItemsSource = listSectionNameSuggest;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }

                    // Empty text would match every section, so the list is hidden.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {


                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }

        /// <summary>
        /// As with projects, the list is hidden after setting Text so that the TextChanged refresh
        /// does not leave it open.
        /// </summary>
        void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }


        /// <summary>
        /// Validates the popup, rejects a catalogue number already in the unsaved cart under the
        /// same project and section, and otherwise writes the match set to the cart and refreshes
        /// the badge.
        /// </summary>
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {

                    Cart objCart = new Cart();
                    // Only rows with status false take part in the duplicate check and the badge
                    // count.
                    var all_carts = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only while the count label reads "1", so this is normally
                    // the single match. An empty match set gives null here, and the catch logs the
                    // exception.
                    objCatNo = filteredFrequencyAndTempratureModel.FirstOrDefault().CATNO;
                    // Duplicates need the same catalogue number, project name and section name.
                    // The comparisons are exact and case-sensitive.
                    var existFrequencyAndTemp = all_carts.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text)
                    && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (existFrequencyAndTemp != null)
                    {
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("This item is already added to cart.");
                    }
                    else
                    {

                        // The same Cart instance is filled again on each pass. With the popup
                        // limited to one match, the loop normally runs once.
                        foreach (var item in filteredFrequencyAndTempratureModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "Supply Monitors";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Panel Accessories";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Both conditions test for an empty string, so an empty entry leaves
                            // DiscountPercentage unset.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty) {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        // Hides the overlay and enables the page again after a successful add.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        //=======To Show Data Count
                        var totCountAdded = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is drawn on the first toolbar item and shows the number of
                        // unsaved cart rows.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", totCountAdded), Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks the project, then the section, then the discount, and stops at the first failure
        /// so only one error label shows.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // Only empty or null text fails, so a name of spaces passes.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            // Hides the project error so that only the section error stays visible.
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // This check reads discountValue, which xDiscount_TextChanged updates when the entry
            // holds a number and resets to 0 when it is cleared. Text that does not parse as a
            // number also fails this check.
            if ((!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out decimal parsedDiscount)) || discountValue < 0 || discountValue >= 100)
            {
                // Example: "150" parses but fails the range check, and "12.5" passes when
                // discountValue also holds 12.5.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            else
            {
                errorDiscountLabel.IsVisible = false;
            }
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Closes the popup and restores the page to full opacity without writing anything.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        /// <summary>
        /// Whole stepper values format as plain integers such as "3", which Convert.ToInt32 later
        /// accepts.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the discount error in step with the entry. "12.5" gives 12.5
        /// with no error, "100" and "-3" parse but show the error, and ".5" or "5." fail the
        /// pattern.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so text such as "5a" fails it and shows the discount
                // error.
                var isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Null text has already thrown in Regex.IsMatch above, so only empty and non-empty
                // text reach this check.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumber == true)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The valid range is 0 up to, but not including, 100.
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
                    // Clearing the entry resets the discount, so validation treats it as no
                    // discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Runs each time the page is shown. With no records it warns and leaves the page, and
        /// otherwise it refreshes the cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // The records are loaded only in the constructor, so this checks the list taken
                // when the page was created.
                if (lstFrequencyAndTempratureModel == null || lstFrequencyAndTempratureModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Frequency & Temp", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                   
                    // Refreshes the badge on every appearance, so it reflects cart changes made on
                    // other pages.
                    UpdatSelectionView();

                  
                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts unsaved cart rows and shows that number on the first toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set. When called from
                // OnAppearing, that is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
    }
}
