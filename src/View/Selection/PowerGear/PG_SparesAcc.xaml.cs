/*
 * Narrows a locally stored list of spares and accessories records through three cascading pickers
 * (product, then version, then current rating), and then either shows the single matching record
 * or lets the user explore or add the matches to the cart. Each picker handler refilters the full
 * list from scratch and writes the match count into lstCount. A property-change handler on that
 * label switches the action label between "Add to Cart" and "Explore", and the tap handler reads
 * it to choose between the shared explore page and the project/section popup. The popup offers
 * autocomplete from project and section names taken from the cart and price-list selection tables.
 * Confirming it validates the entries and the discount, writes cart rows, and refreshes the
 * toolbar badge with the count of cart rows whose status is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using System.Collections.ObjectModel;

using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.View.CartView;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.CommonUtlity;
using System.Threading;
using CyleRa.Interface;
using CyleRa.Services;
using System.Linq.Expressions;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;

namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PG_SparesAcc : ContentPage
    {
        /// <summary>
        /// Last parsed discount, written by xDiscount_TextChanged and checked by
        /// ValidateFieldsInput; it stays 0 while the field is empty, so an untouched field passes
        /// validation.
        /// </summary>
        public decimal discountValue = 0;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Distinct product names in natural order; when exactly one exists it is kept in
        /// SingleItem, and xProduct_SelectedIndexChanged hides the product frame.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        public string SingleItem { get; set; }

        /// <summary>
        /// Autocomplete sources for the popup entries; they stay null when the cart is empty at
        /// construction, which makes both text-changed handlers skip filtering entirely.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Current match set read by both Explore and add-to-cart; it starts as the same list
        /// instance as lstSparesAccModel and is replaced by a new list on each picker change.
        /// </summary>
        public List<SparesAccModel> filteredSparesAccModel = new List<SparesAccModel>();


        /// <summary>
        /// Loaded once in the constructor and never filtered in place, so every cascade step
        /// filters again from the full set.
        /// </summary>
        private List<SparesAccModel> lstSparesAccModel = new List<SparesAccModel>();

        SparesAccDb objSparesAccDb = new SparesAccDb();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Only used in the constructor to collect project and section ids for the autocomplete
        /// lists.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        public PG_SparesAcc()
        {
            InitializeComponent();
            // Control sizes are fractions of the screen, e.g. the popup frame takes 80% of the
            // width and 50% of the height.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = (App.Screen_Height) * 0.5;
            ProjectNameList.HeightRequest = (App.Screen_Height) * 0.5;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            StackSubmit.WidthRequest = App.Screen_Width;

            exploreCounts.WidthRequest = (App.Screen_Width) * 0.2;
            LabelText.WidthRequest = (App.Screen_Width) * 0.7;

            // Data is loaded synchronously here, before OnAppearing checks whether the list is
            // empty.
            lstSparesAccModel = objSparesAccDb.GetSparesAccModelList().ToList();


            // Sorting on PadNumbers gives natural order: "Type 2" and "Type 10" become "Type
            // 0000000002" and "Type 0000000010", so 2 comes before 10, whereas plain string order
            // would put 10 first.
            lststrProduct = lstSparesAccModel.Select(s => s.Product).Distinct().OrderBy(s => PadNumbers(s)).ToList();
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }
            // With no picker selected yet, the whole list is the match set, so the count shows the
            // total and a tap on Explore lists every record.
            filteredSparesAccModel = lstSparesAccModel;
            lstCount.Text = lstSparesAccModel.Count.ToString();

            // Project and section suggestions are built only when the cart already holds at least
            // one row.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.
                    Select(d => d.IdProjectName).
                    Distinct().
                    ToList();
                listSelection = objPriceListProduct_SelectionModel.
                    Select(d => d.IdSectionName).
                    Distinct().
                    ToList();
                // Cart names come first and price-list ids are appended, then Distinct keeps the
                // first occurrence; cart ["A","B"] plus ids ["B","C"] gives ["A","B","C"].
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Makes XAML bindings resolve against the page's own public properties.
            BindingContext = this;
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so that ordinal string order matches
        /// numeric order; "63A" becomes "0000000063A", and runs already ten digits or longer are
        /// left unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Filters on product alone, fills the version picker and hides the rating and detail
        /// frames so values from an earlier selection are not left on screen.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSparesAccModel = lstSparesAccModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSparesAccModel.Count().ToString();
                    lststrVersion = filteredSparesAccModel.Select(s => s.Version).Distinct().OrderBy(s => PadNumbers(s)).ToList();
                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        xVersion.ItemsSource = lststrVersion;
                        FrameVersion.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Selecting the only version in code raises xVersion_SelectedIndexChanged,
                        // so the cascade continues without a tap.
                        if (lststrVersion.Count == 1)
                        {
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through the app error view model and not rethrown, so a failed
                // step leaves the pickers and frames in whatever state they had reached.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Uses the product picker's current value rather than the previous filter
                    // result, so the set is recomputed from the full list.
                    filteredSparesAccModel = lstSparesAccModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSparesAccModel.Count().ToString();
                    lststrCurrentRating = filteredSparesAccModel.Select(s => s.CurrentRating).Distinct().OrderBy(s => PadNumbers(s)).ToList();
                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;


                        {
                            // A single rating is selected in code, which raises
                            // xCurrentRating_SelectedIndexChanged and shows the details when one
                            // record matches.
                            if (lststrCurrentRating.Count == 1)
                            {
                                xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three picker values must match; when product, version and rating
                    // identify one record the count becomes 1 and its details are shown.
                    filteredSparesAccModel = lstSparesAccModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesAccModel.Count().ToString();
                    // When several records share the same three values, the details stay hidden
                    // and the action label offers Explore instead.
                    if (filteredSparesAccModel.Count == 1)
                    {
                        var filteredSparesAccModelToDispaly = filteredSparesAccModel.FirstOrDefault();
                        xDescription.Text = filteredSparesAccModelToDispaly.Description;
                        xCATNO.Text = filteredSparesAccModelToDispaly.CATNO;
                       xFeatures.Text = filteredSparesAccModelToDispaly.Features;
                        xMRP.Text = filteredSparesAccModelToDispaly.MRP.ToString();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                            // Records the viewed catalogue number under the family and sub-family
                            // tags; this happens only for a single match.
                            UserBrowsingData.FillData(filteredSparesAccModelToDispaly.CATNO, "Powergear", "SparesAcc", null);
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
      
        /// <summary>
        /// LabelText is set by lstCount_PropertyChanged, so "Explore" means the match count is not
        /// 1; the Cart objects built here are only passed to the explore page and not saved.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> objCartModel = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredSparesAccModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "SparesAcc";
                        objCart.Family = "Powergear";
                        // Quantity comes from the label the stepper writes; text that is not a
                        // whole number makes Convert.ToInt32 throw, and the catch logs it without
                        // navigating.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCartModel.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(objCartModel, ""));
                }
                else
                {
                    // Shows the project/section popup and dims and disables the main stack until
                    // the popup is confirmed or cancelled.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Case-insensitive substring match against the entry text; the list is hidden when nothing
        /// matches.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // The validation error is hidden as soon as the user types again.
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstfilter = new List<string>();
                    lstfilter = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstfilter.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstfilter;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Contains("") is true for every name, so an emptied entry fills the list;
                    // this check runs last so the list is hidden anyway.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstfilter = new List<string>();
                    // Same filter as the project entry: "sec" matches "Section A" and "MAIN
                    // SECTION" alike.
                    lstfilter = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstfilter.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstfilter;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text raises SelectSectionEntry_TextChanged, which can show the list again,
            // so it is hidden after the assignment.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Same order as the section list: copy the tapped name first, then hide the
            // suggestions that the text change may have reopened.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label text is what Explore and add-to-cart convert into the quantity.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsMatch is anchored, so "5%" or "a5" does not count as a number, the error
                // label is shown and discountValue is set to -1 for ValidateFieldsInput to refuse.
                bool isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // The pattern allows an optional minus sign and an optional fraction, so "12.5"
                // parses to 12.5, while "-3" parses but fails the range check below.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumber)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Accepted range is 0 up to but not including 100, so "100" shows the
                        // error and makes ValidateFieldsInput refuse.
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
                    // An empty field means no discount, which passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                // Validation runs before the cart is read, so a missing project, section or bad
                // discount stops here with only that error shown.
                if (ValidateFieldsInput())
                {

                    Cart objCart = new Cart();
                    // Cart rows whose status is false are the ones checked for duplicates and
                    // counted for the badge.
                    var lstStatus = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredSparesAccModel.FirstOrDefault().CATNO;
                    // A duplicate is the same catalogue number under the same project and section;
                    // the same item under another section is added again.
                    if (lstStatus.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The popup opens only when LabelText reads "Add to Cart", which requires
                        // a count of 1, so this loop normally sees one record.
                        foreach (var item in filteredSparesAccModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "SparesAcc";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // The discount text has already passed ValidateFieldsInput, so
                                // this conversion receives a number in the 0 to 100 range.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is read again so the badge counts the row just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is only set when the page has at least one toolbar item, and
                        // it goes on the first one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().
                                SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs for every property change on the label, not only Text; the null check guards
            // calls made before the field is assigned.
            if (lstCount != null)
            {
                // A count of 1 offers "Add to Cart"; 0 or more than 1 offers "Explore".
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
        /// Checks project, then section, then discount, and returns at the first failure so only
        /// that error is visible; a discount of "150" sets discountValue to 150 and fails here.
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
            if (discountValue < 0 || discountValue >= 100)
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
        /// <summary>
        /// Runs each time the page appears, including on return from the cart, so the badge count
        /// is refreshed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no records the page shows a warning and pops itself, and returns before the
                // badge update.
                if (lstSparesAccModel == null || lstSparesAccModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in SpareAcc", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();

            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts cart rows whose status is false and writes that number onto the first toolbar
        /// item's badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().
                    SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
    }
}
