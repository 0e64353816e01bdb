/*
 * Lets the user narrow a fuse catalogue from the local database through four cascading pickers
 * (product, type of fuse, current rating, size), then either explore the matching fuses or add a
 * single match to the cart under a project and section name. The constructor loads every fuse once
 * into lstFuse, seeds the product choices and, when the cart already holds rows, builds project
 * and section suggestions from cart rows plus price-list selections. Each picker handler refilters
 * lstFuse against the current picker selections, stores the result in filteredFusesList, writes
 * its count to lstCount and reveals the next picker. lstCount_PropertyChanged turns that count
 * into the action label, which decides whether a tap explores the list or opens the add-to-cart
 * popup. The popup validates project, section and the discount value kept by xDiscount_TextChanged
 * before writing rows through CartDB.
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
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FusesView : ContentPage
    {
        /// <summary>
        /// Sizes the layout from the screen dimensions, loads the fuse data and cart-based
        /// suggestions, and sets the binding context last.
        /// </summary>
        public FusesView()
        {
            InitializeComponent();

            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;

            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            // Full catalogue, loaded once; every picker handler filters from this list rather than
            // from the previous result, so changing an earlier picker starts from the whole set.
            lstFuse = objFusesDB.GetFuseList().ToList();

            // Sorting by the padded key puts numbers in value order, so "6A" (key "0000000006A")
            // comes before "10A" (key "0000000010A"), where a plain string sort would put "10A"
            // first.
            lststrProduct = lstFuse.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // SingleItem is only assigned when there is exactly one product; otherwise it stays
            // null.
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }

            // Starts as the whole catalogue, so Explore before any picker choice lists every fuse,
            // and the count label starts at the full total.
            filteredFusesList = lstFuse;
            lstCount.Text = lstFuse.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();

            // Suggestions are built only when the cart has rows; with an empty cart
            // lstStrProjectName and lstStrSectionName stay null and both TextChanged handlers skip
            // their filtering.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Cart names come first and price-list names are appended, then Distinct removes
                // exact (case-sensitive) repeats, so cart "A","B" plus price list "B","C" gives
                // "A","B","C".
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            // These auto-properties raise no change notification, so bindings to them read their
            // values only when the context is set, which is why this stays after they are filled.
            BindingContext = this;
        }
        #region Class level variable

        private List<Fuses> lstFuse = new List<Fuses>();
        FUSESDB objFusesDB = new FUSESDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        #endregion

        #region Properties

        public List<string> lststrProduct { get; set; }
        public List<string> lststrTypeOfFuse { get; set; }
        public List<string> lststrCurrentRating { get; set; }

        public string SingleItem { get; set; }
        public List<string> lststrSize { get; set; }
        /// <summary>
        /// Current match set: rewritten by every picker handler and read by Explore and Add to
        /// Cart.
        /// </summary>
        public List<Fuses> filteredFusesList = new List<Fuses>();
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        #endregion

        #region Event Handlers

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Left-pads every run of digits to 10 characters so that string ordering follows numeric
        /// value; "2.5A" becomes "0000000002.0000000005A". Runs already 10 digits or longer are
        /// left unchanged, since PadLeft never truncates.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// First step of the cascade: filters by product alone and resets the later steps by hiding
        /// their frames and the recommended-product view.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // SelectedItem is an object, so this uses string.Equals(object), which is true
                    // only for a string with the same characters.
                    filteredFusesList = lstFuse.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFusesList.Count().ToString();

                    lststrTypeOfFuse = filteredFusesList.Select(s => s.Type_of_Fuse).OrderBy(s=>PadNumbers(s)).Distinct().ToList();

                    if (lststrTypeOfFuse != null)
                    {
                        if (lststrTypeOfFuse.Count > 0)
                        {
                            xTypeofUse.ItemsSource = lststrTypeOfFuse;
                            FrameTypeofUse.IsVisible = true;
                            FrameCurrentRating.IsVisible = false;
                            FrameSize.IsVisible = false;
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;

                            // With a single product there is nothing to choose, so the product
                            // frame is hidden once types are shown.
                            if (lststrProduct.Count == 1)
                            {
                                FrameProduct.IsVisible = false;
                            }
                          
                            // Setting SelectedItem changes the picker's selection and raises its
                            // SelectedIndexChanged, so a single option carries the cascade on to
                            // the next handler without user input.
                            if (lststrTypeOfFuse.Count == 1)
                            {
                                xTypeofUse.SelectedItem = lststrTypeOfFuse.FirstOrDefault();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Both names passed are the page's class name, not the method name; errors are
                // logged and not rethrown, so the view stays as it was when the exception
                // occurred.
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second step: matches both the product picker's current value and the chosen type, then
        /// shows the current-rating picker and hides size and details.
        /// </summary>
        private void xTypeOfUse_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredFusesList = lstFuse.Where(s =>s.Product.Equals(xProduct.SelectedItem) && s.Type_of_Fuse.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFusesList.Count().ToString();

                    lststrCurrentRating = filteredFusesList.Select(s => s.Current_Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCurrentRating != null)
                    {
                        if (lststrCurrentRating.Count > 0)
                        {
                            xCurrentRating.ItemsSource = lststrCurrentRating;
                            FrameCurrentRating.IsVisible = true;
                            FrameSize.IsVisible = false;
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;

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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step: adds the current rating to the filter and offers the distinct sizes of what
        /// remains.
        /// </summary>
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredFusesList = lstFuse.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Type_of_Fuse.Equals(xTypeofUse.SelectedItem) && s.Current_Rating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFusesList.Count().ToString();

                    lststrSize = filteredFusesList.Select(s => s.Size).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrSize != null)
                    {
                        if (lststrSize.Count > 0)
                        {
                            xSize.ItemsSource = lststrSize;
                            FrameSize.IsVisible = true;
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                            if (lststrSize.Count == 1)
                            {
                                xSize.SelectedItem = lststrSize.FirstOrDefault();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        /// <summary>
        /// Last step: all four picker values together; details are shown only when exactly one fuse
        /// matches, while zero or several matches hide them.
        /// </summary>
        private void xSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    filteredFusesList = lstFuse.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Type_of_Fuse.Equals(xTypeofUse.SelectedItem) && s.Current_Rating.Equals(xCurrentRating.SelectedItem) && s.Size.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFusesList.Count().ToString();

                    if(filteredFusesList.Count == 1)
                    {
                        var objFuse = filteredFusesList.FirstOrDefault();

                        xMRP.Text = objFuse.MRP.ToString();
                        xDescription.Text = objFuse.Description;
                        xCATNO.Text = objFuse.CATNO;
                        xFeatures.Text = objFuse.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Passes the single match's catalogue number with the fixed family and
                        // subfamily labels to UserBrowsingData.FillData.
                        UserBrowsingData.FillData(objFuse.CATNO, "Powergear", "Fuses", null);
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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Acts on the label text that lstCount_PropertyChanged sets: "Explore" opens a list of
        /// every current match, and any other text opens the add-to-cart popup over a dimmed,
        /// disabled main stack.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // These Cart objects are only passed to the explore page; nothing is written
                    // to the cart database here.
                    List<Cart> objCartList = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredFusesList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Fuses";
                        objCart.Family = "Powergear";
                        // Text such as "3" converts to 3; text that is not a whole number throws,
                        // and the catch logs it, so no explore page opens.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCartList.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(objCartList, ""));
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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Filters project suggestions by case-insensitive substring match, hiding the error label
        /// as soon as the user types.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredNames = new List<string>();

                    filteredNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filteredNames.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredNames;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // An empty entry matches every name because Contains("") is true, so this
                    // check runs after the filter to keep the list hidden when the text is
                    // cleared.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same substring filtering as the project entry, applied to section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredNames = new List<string>();

                    filteredNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (filteredNames.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredNames;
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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting Text raises SelectSectionEntry_TextChanged, which finds the tapped name and
        /// shows the list again, so hiding must come after the assignment.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Same order as the section list: the text change reopens the list, and the next line
        /// closes it.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// QuantityLabel is where the quantity is read from when Explore or Add to Cart builds Cart
        /// rows.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Class level variable
        /// </summary>
        public decimal discountValue;
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // discountValue keeps the last value parsed here (-1 for text that is not a number,
                // 0 when cleared), and ValidateFieldsInput checks that stored value rather than
                // re-reading the entry.
                bool isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                // The two comparisons test the same thing, so this branch runs for any non-empty
                // text.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    // The pattern accepts an optional minus sign and an optional decimal part:
                    // "12.5" gives 12.5 with no error, "-3" and "100" parse but show the error,
                    // and "abc" stores -1.
                    if (isNumber)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);

                        if (!(discountValue >= 0 && discountValue < 100))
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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs only when validation passes, then refuses a duplicate before writing. A duplicate
        /// is an open cart row (status false) with the same catalogue number, project and section,
        /// all compared case-sensitively.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();

                    var lstCartItems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // The popup opens only when the label is not "Explore", which
                    // lstCount_PropertyChanged sets when the count reads "1", so this takes the
                    // single match's number.
                    var objCatNo = filteredFusesList.FirstOrDefault().CATNO;

                    var exists = lstCartItems.Find((s) => { return (s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)); });

                    if (exists != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart instance is filled for each match; with the one match
                        // expected here, one row is added.
                        foreach (var item in filteredFusesList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "Fuses";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            // The discount is parsed again from the entry text rather than taken
                            // from discountValue; an empty entry leaves DiscountPercentage at its
                            // default.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objCart);
                        }

                        // Hides the overlay and re-enables the main stack so the page can be used
                        // again after a successful add.
                        AbsoluteLay.IsVisible = false;

                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // Reloads the cart so the badge counts open rows (status false), including
                        // the one just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is set on the first toolbar item, and only when the page has
                        // any toolbar items.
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
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Closes the popup without clearing the project, section, quantity or discount entries, so
        /// their values are still there when it opens again.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;

            FramePopup.IsVisible = false;

            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        #endregion

        #region Class Level Variable
        /// <summary>
        /// Shared by the constructor, Add to Cart and UpdatSelectionView; lstcart is replaced with
        /// a fresh read each time the cart count is needed.
        /// </summary>
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        #endregion
        /// <summary>
        /// Switches the button text between adding to cart and exploring when the item count changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(lstCount!=null)
            {
                // Only the exact text "1" gives Add to Cart; "0" and any larger count give
                // Explore, so with no matches Explore opens an empty list.
                if(lstCount.Text=="1")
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
        /// Validation For Input Fields
        /// </summary>
        /// <returns></returns>
        public bool ValidateFieldsInput()
        {
            // Checks run in order (project, section, then discount); the first failure shows its
            // own error, hides the ones before it and returns false.
            if (ProjectSelectEntry.Text == null || ProjectSelectEntry.Text == "")
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }

            if (SelectSectionEntry.Text == null || SelectSectionEntry.Text == "")
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }

            // This uses the stored discountValue. An empty discount entry resets it to 0, its
            // starting value.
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
            }

            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;

            return true;
        }

        /// <summary>
        /// Runs each time the page is shown, not just the first time, so the badge is refreshed
        /// after returning from the cart.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no fuse data the page warns and asks to go back; neither DisplayAlert nor
                // PopAsync is awaited, so the pop is requested without waiting for Ok.
                if (lstFuse == null || lstFuse.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Fuses", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string serviceName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, serviceName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
     
        /// <summary>
        /// Reads the cart and puts the count of open rows (status false) on the first toolbar
        /// item's badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set; from OnAppearing
                // that is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
    }
}
