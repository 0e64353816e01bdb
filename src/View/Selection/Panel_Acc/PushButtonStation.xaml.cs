/*
 * Loads every push button station record from the local database and lets the user narrow it with
 * three cascading pickers: product family, then series, then stations/holes. Each picker handler
 * filters the full list again and stores the result in filteredPushButtonStationModel, which the
 * Explore and Add to Cart actions later read. The count label's text drives the action label, so
 * exactly one match offers "Add to Cart" and any other count offers "Explore". Adding to cart goes
 * through a popup that collects project, section, quantity and discount, writes cart rows, and
 * refreshes the toolbar badge with the number of cart rows whose status is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonStationsDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushButtonStation : ContentPage
    {
        /// <summary>
        /// Set only by xDiscount_TextChanged and read by ValidateFieldsInput; it is reset to 0 when
        /// the discount text is emptied, while non-numeric text leaves the previous value in place.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Suggestion list for the project entry, filled in the constructor only when the cart has
        /// at least one row; otherwise it stays null and the project text handler does nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Holds the only product family when the loaded records contain exactly one; otherwise it
        /// stays null.
        /// </summary>
        public string SingleItem { get; set; }

        /// <summary>
        /// Full record list loaded once in the constructor; every picker handler filters from this
        /// list rather than from the previous filtered result.
        /// </summary>
        public List<PushButtonStationModel> lstPushButtonStation = new List<PushButtonStationModel>();
        public List<string> lstProduct = new List<string>();
        public List<string> lstSeries = new List<string>();
        public List<string> lstStations_Holes = new List<string>();
        /// <summary>
        /// Current narrowed set; the constructor first points it at the same list object as
        /// lstPushButtonStation, and each picker handler later replaces it with a new list built by
        /// ToList.
        /// </summary>
        private List<PushButtonStationModel> filteredPushButtonStationModel = new List<PushButtonStationModel>();

        PushButtonStationSqlDB objPushButtonStationDB = new PushButtonStationSqlDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();

        public PushButtonStation()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen, for example a submit bar 7% of the screen
                // height and a popup 80% wide by 50% high.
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
                exploreCounts.WidthRequest = (App.Screen_Width) * 0.2;
                LabelText.WidthRequest = (App.Screen_Width) * 0.7;

                // Loaded before any picker source is built, because the product, series and
                // station lists are all projected from these records.
                lstPushButtonStation = objPushButtonStationDB.GetPushButtonStationsList().ToList();

                //sort products-----------
                lstProduct = lstPushButtonStation.Select(s => s.ProductFamily).
                    OrderBy(s => PadNumbers(s)).Distinct().ToList();

                // With a single product family, xProduct_SelectedIndexChanged later hides the
                // product frame.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }

                xProduct.ItemsSource = lstProduct;

                // Starting with all records makes lstCount show the total, so the action label
                // reads "Explore" unless the database holds exactly one record.
                filteredPushButtonStationModel = lstPushButtonStation;
                lstCount.Text = lstPushButtonStation.Count.ToString();

                // Project and section suggestions are built only when the cart is not empty; with
                // an empty cart both lists stay null.
                lstcart = objCartDB.GetCartlist().ToList();
                if (lstcart.Count > 0)
                {                
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // The names already used in the cart come first, and the price list
                    // identifiers are appended after them.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // The merge then keeps one copy of each name; for example, cart names
                    // ["A","B"] plus price list names ["B","C"] give ["A","B","C"].
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }               

                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged with the class and type names and the exception details; the
                // page keeps whatever state was set before the failure.
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so that string ordering matches numeric
        /// ordering; for example, "Series 2" becomes "Series 0000000002" and "Series 10" becomes
        /// "Series 0000000010", so 2 sorts before 10.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;

                // SelectedItem can be null when no option is picked, for example after the items
                // source is replaced; in that case nothing is filtered.
                if (selectedOption != null)
                {
                    // Filtering from the full list by product alone means that changing the
                    // product discards any earlier series and station choice.
                    filteredPushButtonStationModel = lstPushButtonStation.Where(s => s.ProductFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPushButtonStationModel.Count.ToString();


                    //sort series-----------
                    lstSeries = filteredPushButtonStationModel.Select(s => s.Series)
                     .OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstSeries != null && lstSeries.Count > 0)
                    {
                        // Showing the series frame while hiding the station, detail and recommend
                        // areas keeps details from an earlier selection off screen until the user
                        // picks again.
                        FrameSeries.IsVisible = true;
                        xSeries.ItemsSource = lstSeries;
                        FrameStationAndHoles.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Auto-selecting the only series changes the picker's index, which raises
                        // xSeries_SelectedIndexChanged and continues the cascade without a tap.
                        if (lstSeries.Count == 1)
                        {
                            xSeries.SelectedItem = lstSeries.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            { 
                var picker = sender as Picker;
                selectedOption = picker.SelectedItem;

                if (selectedOption != null)
                {
                    // Matches both the chosen series and the product picker's current item,
                    // because the same series name can occur under more than one product family.
                    filteredPushButtonStationModel = lstPushButtonStation.Where(s => s.Series.Equals(selectedOption) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredPushButtonStationModel.Count.ToString();

                    //sort station and holes-----------
                    lstStations_Holes = filteredPushButtonStationModel.Select(s => s.Stations_Holes)
                     .OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // The station frame opens and the detail area is hidden until a station choice
                    // narrows the set again.
                    if (lstStations_Holes.Count > 0 && lstStations_Holes != null)
                    {
                        FrameStationAndHoles.IsVisible = true;
                        xStationsAndHoles.ItemsSource = lstStations_Holes;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With one station/holes option it is selected automatically, which raises
                        // xStationsAndHoles_SelectedIndexChanged.
                        if (lstStations_Holes.Count == 1)
                        {
                            xStationsAndHoles.SelectedItem = lstStations_Holes.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xStationsAndHoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            var selectedOption = picker.SelectedItem;

            if (selectedOption != null)
            {
                try
                {
                    // All three picker values must match, so the result is the set of records that
                    // share product family, series and stations/holes.
                    filteredPushButtonStationModel = lstPushButtonStation.Where
                                                   (s => s.Stations_Holes.Equals(selectedOption) && s.Series.Equals(xSeries.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredPushButtonStationModel.Count().ToString();

                    // Only a single match is treated as a fully identified product: its details
                    // are shown and its catalogue number is recorded as browsing data under the
                    // panel accessories and push buttons categories.
                    if (filteredPushButtonStationModel.Count == 1)
                    {
                        var model = filteredPushButtonStationModel.FirstOrDefault();
                        xDescription.Text = model.Description;
                        xMRP.Text = model.MRP.ToString();
                        xCATNO.Text = model.CATNO;
                        // TrimEnd removes trailing whitespace from the features text before it is
                        // displayed.
                        xFeatures.Text = model.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        UserBrowsingData.FillData(model.CATNO, "Panel Accessories", "Push Buttons", null);
                    }
                    else
                    {
                        // Zero matches or several matches hide the detail and recommend areas, so
                        // no single item is presented.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The mode is read from LabelText, which lstCount_PropertyChanged sets from the
                // count: with several matches it opens the explore page, and with exactly one it
                // opens the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    // A new local list is built here, separate from the lstcart field, holding one
                    // cart entry per filtered record for the explore page.
                    List<Cart> lstcart = new List<Cart>();
                    Cart cart = null;

                    foreach (PushButtonStationModel pushbutton in filteredPushButtonStationModel)
                    {
                        cart = new Cart();

                        cart.CATNO = pushbutton.CATNO;
                        cart.Description = pushbutton.Description;
                        cart.MRP = pushbutton.MRP;
                        cart.Features = pushbutton.Features;
                        cart.SubFamily = "Push Button Station";
                        cart.Family = "Panel Accessories";
                        // Every entry gets the quantity currently shown in QuantityLabel; text
                        // that is not an integer makes Convert.ToInt32 throw, and the exception is
                        // logged by the catch below.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(cart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // The popup is shown over the page while the main stack is disabled and dimmed
                    // to 10% opacity, so only the popup takes input.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of the count label and re-reads its text each time; "1"
        /// selects "Add to Cart", and any other text, including "0", selects "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // Typing clears the project validation message shown by ValidateFieldsInput.
                    errorProjectSelectEntry.IsVisible = false;

                    List<string> filterList = new List<string>();
                    // Case-insensitive substring match; for example, typing "pl" matches "Plant A"
                    // and "Supply".
                    filterList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filterList.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filterList;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty entry matches every name, because Contains("") is true, so the list
                    // is hidden explicitly in that case.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting the text raises ProjectSelectEntry_TextChanged, which can show the filtered
            // list again; the next line hides it afterwards, so the order of these two lines
            // matters.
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

                    List<string> filterList = new List<string>();
                    // Same case-insensitive substring filter as the project entry, applied to the
                    // section names.
                    filterList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (filterList.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filterList;
                        SectionNameList.IsVisible = true;                       
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;                       
                    }

                    // Without this check an emptied entry would match and display every section
                    // name.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Assigning the text raises SelectSectionEntry_TextChanged before the list is hidden
            // on the next line.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {           
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only rows with status false are checked, which are the same rows the toolbar
                    // badge counts.
                    List<Cart> lstofCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the count is 1, so the first filtered record is
                    // the selected product.
                    objCatNo = filteredPushButtonStationModel.FirstOrDefault().CATNO;

                    // A duplicate is the same catalogue number already present with the same
                    // project and section names; in that case a toast is shown and nothing is
                    // written.
                    if (lstofCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Each filtered record is written as a cart row stamped with the current
                        // time, the entered project and section, status false and not yet saved to
                        // the server.
                        foreach (PushButtonStationModel pushbutton in filteredPushButtonStationModel)
                        {
                            cart.CATNO = pushbutton.CATNO;
                            cart.Description = pushbutton.Description;
                            cart.MRP = pushbutton.MRP;
                            cart.Features = pushbutton.Features;
                            cart.SubFamily = "Push Button Station";
                            cart.ItemAddedDate = System.DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is set only when the text is not empty; validation has
                            // already rejected non-numeric or out-of-range text through the
                            // visible discount error label.
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }

                        AbsoluteLay.IsVisible = false;

                        mainStack.IsEnabled = true;
                        // The popup overlay is hidden and the main stack is enabled again at 90%
                        // opacity.
                        mainStack.Opacity = 0.9;

                        // The cart is re-read so the badge reflects the rows just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is attached to the first toolbar item, and only when the page
                        // has at least one toolbar item.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
                       ToolbarItems.First(), $"{cartCount}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }            
        }

        /// <summary>
        /// Checks run in a fixed order: project, then section, then discount; the first failing
        /// check shows its own error label and returns false, and success hides all three labels.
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
            else if (discountValue < 0 || discountValue >= 100 || errorDiscountLabel.IsVisible)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        protected override void OnAppearing()
        {
            try
            {
                // With no records the warning is shown and the page is popped at once, because
                // DisplayAlert is not awaited.
                if (lstPushButtonStation == null || lstPushButtonStation.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Push Button Station", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Each appearance, including a return from the cart page, refreshes the badge
                    // count.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Re-reads the cart, counts the rows whose status is false, and writes that count to the
        /// first toolbar item's badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge; when called from
                // OnAppearing this is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
           ToolbarItems.First(), $"{cartCount}", Color.DarkRed, Color.White);
            }           
        }

        /// <summary>
        /// Closes the popup without writing anything and restores full opacity, while a successful
        /// add leaves the page at 0.9.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label text is what Explore and Add to Cart parse as the quantity, so the stepper
            // value reaches the cart only through this label.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number; text such as "5a"
                // shows the error label and keeps the previous discountValue.
                bool isnumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text resets the discount to 0 and hides the error, so leaving the field
                // blank is valid.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isnumeric == true)
                    {
                        // Accepted values lie in [0, 100): "99.5" passes, while "100" and "-5"
                        // both match the pattern but show the error label.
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
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

    }
}
