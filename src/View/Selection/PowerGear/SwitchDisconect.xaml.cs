/*
 * Narrows a catalog of switch disconnect records through four cascading pickers (product, version,
 * current rating, number of poles), then either lists the matches or adds the single match to the
 * cart. The constructor loads the whole catalog once. Each picker handler filters it again from
 * scratch, using the selections of the pickers above it, and stores the result in
 * filteredSwitchDisconnectModel. Each handler also writes the match count to lstCount, and
 * lstCount_PropertyChanged uses that count to switch the action label between "Explore" and "Add
 * to Cart". Adding to the cart opens a popup: project and section names are typed with suggestions
 * from existing cart rows and price-list selections, a quantity and optional discount are checked,
 * and the toolbar badge is refreshed with the count of cart rows whose status is false.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PowerGear;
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
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchDisconect : ContentPage
    {
        /// <summary>
        /// Distinct product names in padded-number order; the page sets BindingContext to itself,
        /// so public properties like this are what XAML bindings can reach.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        /// <summary>
        /// Holds the product name only when the catalog has exactly one product; otherwise it stays
        /// null.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lstNOOfPoles { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Project and section names taken from price-list selection rows; the constructor merges
        /// them into the suggestion lists below.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Parsed discount: 0 when the field is empty, the typed number when it is numeric, and -1
        /// when the text is not a number, so ValidateFieldsInput rejects it through the below-zero
        /// check.
        /// </summary>
        public decimal discountValue = 0;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Current subset of records chosen by the pickers. The Explore action and the add-to-cart
        /// button both read it.
        /// </summary>
        public List<SwitchDisconnectModel> filteredSwitchDisconnectModel = new List<SwitchDisconnectModel>();
        /// <summary>
        /// Full catalog, loaded once in the constructor; every picker filter starts again from this
        /// list.
        /// </summary>
        List<SwitchDisconnectModel> lstSwitchDisconnectModel = new List<SwitchDisconnectModel>();
        SwitchDisconnectDb objSwitchDisconnectDb = new SwitchDisconnectDb();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows reloaded whenever the badge count is recomputed.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();

        public SwitchDisconect()
        {
            InitializeComponent();
            // Sizes are taken as fractions of the screen, e.g. the popup frame is 80% of screen
            // width and 50% of screen height.
            StackSubmit.HeightRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            lstSwitchDisconnectModel = objSwitchDisconnectDb.GetSwitchDisconnectModelList().ToList();
            // OrderBy runs before Distinct; LINQ's Distinct keeps the first occurrence in sequence
            // order, so the sorted order survives deduplication.
            lststrProduct = lstSwitchDisconnectModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // With exactly one product there is nothing to choose, so it is kept in SingleItem.
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }
            // This is the same list object, not a copy. The handlers always assign new lists and
            // never change it in place, so the full catalog stays intact.
            filteredSwitchDisconnectModel = lstSwitchDisconnectModel;
            lstCount.Text = lstSwitchDisconnectModel.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestion lists are built only when the cart already has rows; otherwise
            // lstStrProjectName and lstStrSectionName stay null and the two TextChanged handlers
            // do nothing.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Cart names come first and price-list names are appended; Distinct then drops
                // repeats and keeps the first occurrence of each name.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            BindingContext = this;
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so that numbers compare by value inside
        /// a string sort. For example, "SD 63A" becomes "SD 0000000063A" and "SD 100A" becomes "SD
        /// 0000000100A", so 63 sorts before 100, whereas plain text order would put "100" first.
        /// Runs longer than ten digits are left unchanged because PadLeft never truncates.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// First level of the cascade. It filters by product alone, offers the matching versions,
        /// and hides every frame below the version picker so stale choices are not shown.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSwitchDisconnectModel = lstSwitchDisconnectModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSwitchDisconnectModel.Count().ToString();
                    lststrVersion = filteredSwitchDisconnectModel.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        xVersion.ItemsSource = lststrVersion;
                        FrameVersion.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        FrameNoOfPoles.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single product needs no visible picker, so its frame is hidden once
                        // the product is set.
                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Setting SelectedItem raises the picker's SelectedIndexChanged event, so
                        // a lone option carries the cascade forward one level without a tap.
                        if (lststrVersion.Count == 1)
                        {
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter starts again from the full catalog and uses the product picker's
                    // current selection, so picking a version without a product gives no matches.
                    // Equals on a string compares values, not references.
                    filteredSwitchDisconnectModel = lstSwitchDisconnectModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSwitchDisconnectModel.Count().ToString();
                    lststrCurrentRating = filteredSwitchDisconnectModel.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameNoOfPoles.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrCurrentRating.Count == 1)
                        {
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third level: narrows by product, version and rating, then offers the pole counts of what
        /// remains and hides the detail frame.
        /// </summary>
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSwitchDisconnectModel = lstSwitchDisconnectModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSwitchDisconnectModel.Count().ToString();
                    lstNOOfPoles = filteredSwitchDisconnectModel.Select(s => s.NoOfPoles).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstNOOfPoles != null && lstNOOfPoles.Count > 0)
                    {
                        xNoOf_Poles.ItemsSource = lstNOOfPoles;
                        FrameNoOfPoles.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lstNOOfPoles.Count == 1)
                        {
                            xNoOf_Poles.SelectedItem = lstNOOfPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last level. The details frame appears, and the browse is recorded through
        /// UserBrowsingData, only when exactly one record matches all four selections. Any other
        /// count hides the details and the recommendation section.
        /// </summary>
        private void xNoOfPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSwitchDisconnectModel = lstSwitchDisconnectModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.NoOfPoles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSwitchDisconnectModel.Count().ToString();
                    if (filteredSwitchDisconnectModel.Count == 1)
                    {
                        var selectedSwitchRecord = filteredSwitchDisconnectModel.FirstOrDefault();
                        xDescription.Text = selectedSwitchRecord.Description;
                        xCATNO.Text = selectedSwitchRecord.CATNO;
                        xFeatures.Text = selectedSwitchRecord.Features;
                        xMRP.Text = selectedSwitchRecord.MRP.ToString();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // The catalog number is recorded under the "Powergear" and
                        // "SwitchDisconect" labels.
                        UserBrowsingData.FillData(selectedSwitchRecord.CATNO, "Powergear", "SwitchDisconect");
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
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The label text picks the action. "Explore" turns every filtered record into an unsaved
        /// Cart object and opens SharedExploreItems with that list, which is empty when no record
        /// matches. Any other label opens the add-to-cart popup and dims and disables the page
        /// behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // This local list hides the lstcart field; these rows are never written to the
                    // cart database.
                    List<Cart> lstcart = new List<Cart>();
                    Cart cartitem = null;
                    foreach (var objSwitchDisconnect in filteredSwitchDisconnectModel)
                    {
                        cartitem = new Cart();
                        cartitem.CATNO = objSwitchDisconnect.CATNO;
                        cartitem.Description = objSwitchDisconnect.Description;
                        cartitem.MRP = objSwitchDisconnect.MRP;
                        cartitem.Features = objSwitchDisconnect.Features;
                        cartitem.SubFamily = "Switch Disconnectors";
                        cartitem.Family = "Powergear";
                        // Quantity comes from the stepper's label text; a whole double such as 3.0
                        // prints as "3" and converts. Text that does not convert throws and ends
                        // in the catch below.
                        cartitem.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(cartitem);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Case-insensitive substring search over the project suggestions. For example, "ab"
        /// matches "Lab Block". The list is shown only when something matches and the field is not
        /// empty.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> listProjectName = new List<string>();
                    listProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (listProjectName.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = listProjectName;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text matches every name in the search above, so the list is hidden
                    // explicitly here.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same suggestion search as the project field, run over the section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> listSection = new List<string>();
                    listSection = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (listSection.Count() > 0)
                    {
                        SectionNameList.ItemsSource = listSection;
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
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting Text raises TextChanged, which filters again and can show the list; hiding it
        /// after that keeps the picked value from reopening the suggestions.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = (e.Item).ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// The stepper value is copied to the label as text; the add-to-cart and explore code read
        /// the quantity back from that label.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the error label in step with the field on every keystroke.
        /// Examples: "12.5" gives 12.5 with no error, "100" or "-5" gives the number and shows the
        /// error, "abc" gives -1, and "" gives 0.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so a match means the whole text is a number. Other text
                // shows the error and sets discountValue to -1 so validation refuses it.
                bool isNumber = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if ((xDiscount.Text != "" && xDiscount.Text != String.Empty))
                {
                    if (isNumber)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The accepted range is 0 up to but not including 100.
                        if ((discountValue < 0) || (discountValue >= (decimal)100))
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
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs only after validation passes. It checks for a row with the same catalog number,
        /// project name and section name among cart rows whose status is false, and shows a toast
        /// instead of adding when one exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                string selectedCATNO;
                if (ValidateFieldsInput())
                {
                    Cart cartitem = new Cart();
                    // Only rows with status false take part in the duplicate check.
                    var cartlst = objCartDB.GetCartlist().Where(s => s.status==false).ToList();
                    selectedCATNO = filteredSwitchDisconnectModel.FirstOrDefault().CATNO;
                    if(cartlst.Find(s=>s.CATNO.Equals(selectedCATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text))!=null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {

                        // The popup is reached when the label does not read "Explore", which
                        // lstCount_PropertyChanged sets only for a match count of exactly 1, so
                        // this loop normally handles one record.
                        foreach (var objSwitchDisconnect in filteredSwitchDisconnectModel)
                        {
                            cartitem.CATNO = objSwitchDisconnect.CATNO;
                            cartitem.Description = objSwitchDisconnect.Description;
                            cartitem.MRP = objSwitchDisconnect.MRP;
                            cartitem.Features = objSwitchDisconnect.Features;
                            cartitem.Family = "Powergear";
                            cartitem.SubFamily = "Switch Disconnectors";
                            cartitem.ItemAddedDate = System.DateTime.Now;
                            cartitem.ProjectName = ProjectSelectEntry.Text;
                            cartitem.SectionName = SelectSectionEntry.Text;
                            cartitem.IsSavedToServer = false;
                            cartitem.status = false;
                            cartitem.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // DiscountPercentage is set only when a discount was typed; otherwise
                            // the Cart default is kept.
                            if (xDiscount.Text != "" && xDiscount.Text != String.Empty)
                            {
                                cartitem.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cartitem);
                        }
                        // Closes the popup overlay and re-enables the page.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of cart rows whose status is false, recounted
                        // after the insert.
                        int itemsinCartCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is set on the first toolbar item, and only when the page has
                        // toolbar items.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", itemsinCartCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }

            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Closes the popup without saving anything; the typed project, section, quantity and
        /// discount stay in their fields.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// A count text of exactly "1" means a single record is chosen and the button adds it to
        /// the cart; "0" or any larger count leaves the Explore action.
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

        /// <summary>
        /// Checks in a fixed order and stops at the first failure: project name, then section name,
        /// then discount. Each failing branch shows its own error and hides the errors checked
        /// before it. An empty discount passes because discountValue is 0 then, and double.TryParse
        /// is a second check on any typed text.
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
            else if ((discountValue < 0) || (discountValue >= (decimal)100) || (!string.IsNullOrEmpty(xDiscount.Text) && !double.TryParse(xDiscount.Text, out double parsedDiscount)))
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
        /// With an empty catalog the page warns and leaves. DisplayAlert is not awaited, so
        /// PopAsync runs straight after the alert is shown. Otherwise the cart badge is refreshed
        /// each time the page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstSwitchDisconnectModel == null || lstSwitchDisconnectModel.Count == 0)
                {
                   DisplayAlert("Warning", "No Data in Switch Disconnect", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string sMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, sMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Recounts the cart rows whose status is false and shows that count on the first toolbar
        /// item.
        /// </summary>
        public void UpdatSelectionView()
        {
            int itemsinCartCount = 0;
            lstcart = objCartDB.GetCartlist().ToList();
            itemsinCartCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set; when called from
                // OnAppearing that thread is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", itemsinCartCount), Color.DarkRed, Color.White);
            }
        }


    }
}
