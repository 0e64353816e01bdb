/*
 * Lets the user narrow a table of communication device records, first by product and then by
 * region. When exactly one record remains, the page shows its details and lets the user add it to
 * the cart with a project name, section name, quantity and discount; otherwise it opens an explore
 * page for all matching records. Every filter step rebuilds filteredCommunicationDeviceModel from
 * the full list and writes its count into lstCount. lstCount_PropertyChanged turns that count into
 * the action label, and the tap handler chooses explore or the cart popup from that label. The
 * badge on the first toolbar item counts cart rows whose status is false, and it is refreshed on
 * appearing and after each add.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.Selection.Agri_Products;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationDeviceView : ContentPage
    {
        public List<string> lstProduct { get; set; }
        public List<string> lstRegion { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public string FirstItem { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Every record loaded in the constructor; the filters read from it and never change it.
        /// </summary>
        public List<CommunicationDeviceModel> lstCommunicationDeviceModel = new List<CommunicationDeviceModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// The current filter result, read by both explore and add-to-cart; at first it is the same
        /// list instance as lstCommunicationDeviceModel, not a copy.
        /// </summary>
        public List<CommunicationDeviceModel> filteredCommunicationDeviceModel = new List<CommunicationDeviceModel>();
        public CommunicationDeviceDB objCommunicationDeviceDB = new CommunicationDeviceDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();

        public CommunicationDeviceView()
        {
            InitializeComponent();
            try
            {
                // Popup size is a fraction of the screen; on a 400-wide, 800-high screen the popup
                // asks for 320 by 400.
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.80;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;

                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstCommunicationDeviceModel = objCommunicationDeviceDB.GetCommunicationDeviceList().ToList();
                // Products are sorted by a padded key so digit runs compare as numbers: "Unit 9"
                // becomes "Unit 0000000009" and "Unit 10" becomes "Unit 0000000010", so 9 comes
                // before 10, where plain string order would put "Unit 10" first.
                lstProduct = lstCommunicationDeviceModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                // Stays null unless the data holds exactly one distinct product.
                if (lstProduct.Count == 1)
                {
                    FirstItem = lstProduct.FirstOrDefault();
                }
                filteredCommunicationDeviceModel = lstCommunicationDeviceModel;
                // The count text is what lstCount_PropertyChanged compares with "1" to pick the
                // action label.
                lstCount.Text = lstCommunicationDeviceModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are built only when the cart has rows; otherwise
                // lstStrProjectName and lstStrSectionName stay null, and the entry TextChanged
                // handlers then only hide their error labels.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Merges cart names with price-list names, then Distinct keeps one copy of
                    // each; the comparison is case-sensitive, so "Farm A" and "farm a" both stay.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Bindings in the page's XAML resolve against this page's public properties.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the page still opens with whatever
                // state was set before the failure.
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Left-pads each run of digits to 10 characters with zeros, for use only as a sort key;
        /// "A12B3" gives "A0000000012B0000000003", and runs already 10 or more digits long stay
        /// unchanged. Regex.Replace throws on null input, so a null product or region ends the sort
        /// inside the caller's try.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The string is compared with the picker's object item, so it matches only
                    // when the selected item is an equal string.
                    filteredCommunicationDeviceModel = lstCommunicationDeviceModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCommunicationDeviceModel.Count.ToString();

                    // Regions offered are only those of the chosen product, sorted the same
                    // numeric-aware way as products.
                    lstRegion = filteredCommunicationDeviceModel.Select(s => s.Region).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRegion != null && lstRegion.Count > 0)
                    {
                        FrameRegion.IsVisible = true;
                        xRegion.ItemsSource = lstRegion;
                    }
                    // Details are hidden because a new product invalidates any record shown for
                    // the previous choice; they reappear only once the region filter leaves
                    // exactly one record.
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // With one region there is nothing to choose, so it is selected for the user.
                    if (lstRegion.Count == 1)
                    {
                        xRegion.SelectedItem = lstRegion.FirstOrDefault();
                    }


                }
            }
            catch (Exception ex)
            {
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedRegionOption = (sender as Picker).SelectedItem;
            if (selectedRegionOption != null)
            {
                try
                {
                    // Filters the full list on both pickers' current values rather than narrowing
                    // the product result; if no product is selected, Equals(null) is false and the
                    // count becomes 0.
                    filteredCommunicationDeviceModel = lstCommunicationDeviceModel.Where(s => s.Region.Equals(xRegion.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCommunicationDeviceModel.Count().ToString();
                    // Only a single match has details to show; zero or several matches hide the
                    // detail frame and the recommendation.
                    if (filteredCommunicationDeviceModel.Count == 1)
                    {
                        CommunicationDeviceModel CommunicationDeviceModelSingle = filteredCommunicationDeviceModel.FirstOrDefault();
                        xDescription.Text = CommunicationDeviceModelSingle.Description;
                        xMRP.Text = CommunicationDeviceModelSingle.MRP.ToString();
                        xCATNO.Text = CommunicationDeviceModelSingle.CATNO;
                        xFeatures.Text = CommunicationDeviceModelSingle.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records that this catalogue number was viewed, under the same family and
                        // sub-family names used for cart rows.
                        UserBrowsingData.FillData(CommunicationDeviceModelSingle.CATNO, "Agri Products", "Communication Device", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label reads "Explore" whenever the count is not "1", including 0, which then
                // pushes an empty list.
                if (LabelText.Text == "Explore")
                {
                    // This local list shadows the lstcart field, so the cached cart contents are
                    // left unchanged.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    foreach (CommunicationDeviceModel objagri in filteredCommunicationDeviceModel)
                    {
                        objcart = new Cart();
                        objcart.CATNO = objagri.CATNO;
                        objcart.Description = objagri.Description;
                        objcart.MRP = objagri.MRP;
                        objcart.Features = objagri.Features;
                        objcart.SubFamily = "Communication Device";
                        objcart.Family = "Agri Products";
                        // Every row gets the same quantity, taken from the text the stepper
                        // writes.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));

                }
                else
                {
                    // Shows the add-to-cart popup, then disables and dims the main stack so only
                    // the popup takes input; btnCancel_Clicked and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {

                if (lstCount != null)
                {
                    // Exactly "1" means a single record is chosen, so the action becomes adding
                    // it; any other count leads to exploring.
                    if (lstCount.Text == "1")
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
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;

            // Setting the text raises ProjectSelectEntry_TextChanged, which finds an exact match
            // and returns early, so the next line's hide is what closes the list.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Case-insensitive autocomplete: with "North Farm" and "Farm B", typing "farm" lists both,
        /// while typing "farm b" is an exact match and returns before changing visibility. Empty
        /// text is contained in every name, so the list is first filled and then hidden again by
        /// the empty-text check, which shows the error.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> projectList = new List<string>();
                int CountOfexactMatch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                projectList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (CountOfexactMatch > 0)
                    return;
                if (projectList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = projectList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }

            }
            else
                errorProjectSelectEntry.IsVisible = false;
        }
        /// <summary>
        /// Same autocomplete rules as the project entry, applied to the section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {

                List<string> sectionNameList = new List<string>();
                int CountOfexactMatch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                sectionNameList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (CountOfexactMatch > 0)
                    return;
                if (sectionNameList.Count() > 0)
                {
                    SectionNameList.ItemsSource = sectionNameList;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                }
            }
            else
                errorSelectionSelectEntry.IsVisible = false;
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;

            // As with the project list, setting the text hits the exact-match early return in
            // SelectSectionEntry_TextChanged.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                   
                    Cart objcart = new Cart();
                    // Duplicates are looked for only among rows whose status is false, i.e. the
                    // rows the badge counts.
                    List<Cart> statusFalseList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the count label is "1", so the filter holds
                    // exactly the record being added.
                    string objCatNo = filteredCommunicationDeviceModel.FirstOrDefault().CATNO;
                    // A duplicate means the same catalogue number, project and section, compared
                    // case-sensitively; the same item under another section is added.
                    Cart itemInCatNoList = statusFalseList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (itemInCatNoList != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    // In the reachable case this loop runs once and adds a single row.
                    foreach (CommunicationDeviceModel objagri in filteredCommunicationDeviceModel)
                    {
                        objcart.CATNO = objagri.CATNO;
                        objcart.Description = objagri.Description;
                        objcart.MRP = objagri.MRP;
                        objcart.Features = objagri.Features;
                        objcart.SubFamily = "Communication Device";
                        objcart.ItemAddedDate = DateTime.Now;
                        objcart.Family = "Agri Products";
                        objcart.ProjectName = ProjectSelectEntry.Text;
                        objcart.SectionName = SelectSectionEntry.Text;
                        objcart.status = false;
                        objcart.IsSavedToServer = false;
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // An empty discount leaves DiscountPercentage at its default; non-empty
                        // text has already passed the range check in ValidateFieldsInput.
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        objCartDB.AddToCart(objcart);
                    }
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    // The cart is reloaded so the badge counts the row just added.
                    lstcart = objCartDB.GetCartlist().ToList();
                    var itemCountInCart = (lstcart.Where(s => s.status.Equals(false))).Count();
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", itemCountInCart), Color.DarkRed, Color.White);

                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                }
            }
            catch (Exception ex)
            {
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks project, then section, then discount, and stops at the first failure, showing
        /// only that error. discountValue comes from xDiscount_TextChanged, so 99.99 passes while
        /// 100, negative values and non-numeric text (stored as -1) fail.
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
        protected override void OnAppearing()
        {
            try
            {
                // With no records there is nothing to filter, so the page warns and closes;
                // DisplayAlert is not awaited, so the pop does not wait for Ok.
                if (lstCommunicationDeviceModel == null || lstCommunicationDeviceModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Communication Device", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts cart rows with status false and shows that number on the first toolbar item, if
        /// the page has one.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var itemCountInCart = (lstcart.Where(s => s.status.Equals(false))).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge; when called from
                // OnAppearing this is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", itemCountInCart), Color.DarkRed, Color.White);

            }
        }
        /// <summary>
        /// Undoes what the explore tap did when it opened the popup, restoring full opacity.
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
            // The label text is later read with Convert.ToInt32 by explore and add-to-cart.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Zero while the discount entry is empty, -1 after text that is not a number.
        /// </summary>
        public decimal discountValue;

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        //Code is used for discount
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is a single number counts as valid.
                // Other text sets discountValue out of range, so validation refuses it.
                bool isValid = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text means no discount, so the value resets to zero and the error is
                // cleared.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isValid)
                    {
                        // The pattern allows a leading minus, so "-5" parses and is then rejected
                        // by the range check; "12.5" gives 12.5 and hides the error, while "150"
                        // shows it.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                            return;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        // This is below zero, so ValidateFieldsInput rejects the cart add until
                        // the text becomes a valid number or is cleared.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                        return;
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
                string pagename = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, pagename, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


    }
}
