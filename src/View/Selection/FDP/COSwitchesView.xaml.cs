/*
 * Lets the user narrow a locally stored list of changeover switches with three cascading pickers
 * (rating, then poles, then family), and then either explore the remaining matches or add the
 * single match to the cart. filteredCOSwitchesList is the shared state: each picker handler
 * rebuilds it from the full lstCOSwitches and writes its size into lstCount. The count label's
 * property-changed handler sets LabelText, and LabelText decides whether the explore tap opens the
 * explore page or the add-to-cart popup. The popup collects a project name and a section name,
 * offering suggestions taken from cart rows and price-list selections, plus a quantity and a
 * discount; ValidateFieldsInput must pass before anything is written to the cart. OnAppearing
 * leaves the page when no switches were loaded, and otherwise refreshes the toolbar badge with the
 * number of cart rows whose status is false.
 */
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class COSwitchesView : ContentPage
    {
        /// <summary>
        /// Distinct ratings, in the order given by PadNumbers; these are the items of the first
        /// picker.
        /// </summary>
        public List<string> lststrChangeOverSwitchRating { get; set; }
        /// <summary>
        /// Distinct pole counts for the selected rating, sorted numerically because they are ints.
        /// </summary>
        public List<int> lststrPoles { get; set; }
        public List<string> lststrFamily { get; set; }
        /// <summary>
        /// The switches that match the current picker selections. After construction it is the same
        /// list object as lstCOSwitches, not a copy.
        /// </summary>
        public List<COSwitches> filteredCOSwitchesList = new List<COSwitches>();
        /// <summary>
        /// Every switch, loaded once in the constructor; each picker handler filters from this
        /// list, never from the previous filter result.
        /// </summary>
        List<COSwitches> lstCOSwitches = new List<COSwitches>();
        COSwitchesDB objCOSwitchesDB = new COSwitchesDB();

        /// <summary>
        /// Suggestion sources for the project and section entries. They stay null when the cart is
        /// empty at construction, and the TextChanged handlers check for that.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Set by xDiscount_TextChanged and checked again by ValidateFieldsInput before a cart
        /// write; 0 means no discount entered.
        /// </summary>
        public decimal discountValue = 0;
        /// <summary>
        /// Set to true when a name is picked from a suggestion list rather than typed.
        /// </summary>
        public  bool isSelectedfromProjectList = false;
        public  bool isSelectedfromSectionList = false;

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        public COSwitchesView()
        {
            InitializeComponent();

            // Popup, button and list sizes are fractions of the screen size so the layout scales
            // with the device, e.g. the popup is 80% of the screen width and 50% of its height.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

            this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            this.FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;

            SectionNameList.HeightRequest = App.Screen_Height * 0.50;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.50;

            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;

            LabelText.WidthRequest = App.Screen_Width * 0.7;
            lstCOSwitches = objCOSwitchesDB.GetCOSwitchesList().ToList<COSwitches>();
            // Sorting on PadNumbers puts ratings in numeric order. For example, "40A" and "100A"
            // become "0000000040A" and "0000000100A", so 40A sorts first, whereas plain string
            // order would put "100A" first.
            lststrChangeOverSwitchRating = lstCOSwitches.Select(s => s.ChangeOverSwitcheRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrChangeOverSwitchRating != null && lststrChangeOverSwitchRating.Count > 0)
            {
                xChangeOverSwitchRating.ItemsSource = lststrChangeOverSwitchRating;
            }

            // With a single rating the picker is preselected. Setting SelectedItem raises
            // SelectedIndexChanged, which fills the poles picker without any tap.
            if (lststrChangeOverSwitchRating.Count == 1)
            {
                xChangeOverSwitchRating.SelectedItem = lststrChangeOverSwitchRating.FirstOrDefault();
            }

            filteredCOSwitchesList = lstCOSwitches;
            // The count text is what lstCount_PropertyChanged reads to choose between "Add to
            // Cart" and "Explore".
            lstCount.Text = lstCOSwitches.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList<Cart>();

            // Suggestions are built only when the cart already has rows; otherwise both name lists
            // stay null.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Project and section names come from two sources: existing cart rows and the
                // price-list selection table.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Merging and then deduplicating joins the two sources. For example, cart projects
                // {A, B} and price-list projects {B, C} give {A, B, C}.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }

        /// <summary>
        /// Sorting the item source in the order number first , then aplhabetecial
        /// </summary>
        public static string PadNumbers(string input)
        {
            // Left-pads every run of digits to 10 characters, so digit runs compare by value under
            // ordinal string ordering; a run of more than 10 digits is left as it is. For example,
            // "2P 63A" becomes "0000000002P 0000000063A".
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page on top of this one.
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Change of Changeover Rating
        /// Load the poles
        /// </summary>
        private void xChangeOverSwitchRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list by the chosen rating alone, so changing the
                    // rating discards any earlier poles and family filter.
                    filteredCOSwitchesList = lstCOSwitches.Where(s => s.ChangeOverSwitcheRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCOSwitchesList.Count().ToString();
                    lststrPoles = filteredCOSwitchesList.Select(s => s.Poles).OrderBy(s => s).Distinct().ToList();

                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xPoles.ItemsSource = lststrPoles;
                        // Shows the poles stage and hides the family, detail and recommendation
                        // parts, so details from a previous selection path do not stay visible.
                        FramePole.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrPoles.Count == 1)
                        {
                            // A single pole option is selected automatically, which cascades into
                            // xPoles_SelectedIndexChanged.
                            xPoles.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the page stays open with whatever state it
                // reached before the exception.
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Loading the family for the corresponding poles
        /// </summary>
        private void xPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Poles are ints and the picker items are boxed ints, so int.Equals(object)
                    // compares the values. The rating is read back from its picker because the
                    // filter restarts from the full list.
                    filteredCOSwitchesList = lstCOSwitches.Where(s => s.ChangeOverSwitcheRating.Equals(xChangeOverSwitchRating.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCOSwitchesList.Count().ToString();

                    // Families are ordered with PadNumbers, the same way as the ratings.
                    lststrFamily = filteredCOSwitchesList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // A single family is selected automatically, which runs
                        // xFamily_SelectedIndexChanged and can show the product details directly.
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Loading the model for aspecific family and poles
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three picker selections must match, so the result is the switches for
                    // one rating, pole count and family.
                    filteredCOSwitchesList = lstCOSwitches.Where(s => s.ChangeOverSwitcheRating.Equals(xChangeOverSwitchRating.SelectedItem) && s.Poles.Equals(xPoles.SelectedItem) && s.Family.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredCOSwitchesList.Count().ToString();

                    // Details appear only when exactly one switch matches. With zero matches, or
                    // with several, the detail frame stays hidden and the count label leaves the
                    // page in Explore mode.
                    if (filteredCOSwitchesList.Count == 1)
                    {
                        COSwitches coswitchesObj = filteredCOSwitchesList.FirstOrDefault();
                        xMRP.Text = coswitchesObj.MRP;
                        xDescription.Text = coswitchesObj.Description;
                        xCATNO.Text = coswitchesObj.CATNO;
                        xFeatures.Text = coswitchesObj.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number under the FDP family and the
                        // Changeover Switches subfamily.
                        UserBrowsingData.FillData(coswitchesObj.CATNO, "FDP", "Changeover Switches", null);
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
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Explore is tapped when single item is left in the list
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // LabelText is "Explore" whenever the match count is not 1, so this branch
                // receives a list of zero, two or more switches.
                if (LabelText.Text == "Explore")
                {
                    // The cart objects built here are only passed to the explore page and are not
                    // written to the cart database.
                    List<Cart> lstCart = new List<Cart>();

                    Cart objCart = null;
                    foreach (var item in filteredCOSwitchesList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Changeover Switches";
                        objCart.Family = "FDP";
                        // Every explored item gets the quantity currently shown in QuantityLabel.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, ""));
                }
                else
                {
                    // Opens the add-to-cart popup and dims and disables the main stack behind it,
                    // so the pickers cannot change while the popup is open.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// project Name is tapped
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the entry text raises ProjectSelectEntry_TextChanged. That handler finds an
            // exact match and returns early, and the next line then hides the suggestion list.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// project Name is Entered
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lststrFilter = new List<string>();
                // count checks for an exact case-insensitive match; lststrFilter collects
                // case-insensitive substring matches to offer as suggestions.
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lststrFilter = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                // An exact match leaves the list and the error label as they are, so a completed
                // name does not reopen the suggestions.
                if (count > 0)
                {
                    return;
                }
                else if (lststrFilter.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lststrFilter;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text is checked last. Contains("") matches every name and would show the
                // whole list, so this block hides the list again and shows the error label
                // instead. The block is skipped when the early return above is taken, which can
                // only happen if a stored name is itself empty.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // Without suggestion data the entry accepts free text and shows no error while
                // typing; emptiness is caught later in ValidateFieldsInput.
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Same matching rules as the project entry, applied to section names and their own list
        /// and error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lststrFilter = new List<string>();
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lststrFilter = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (lststrFilter.Count() > 0)
                {
                    SectionNameList.ItemsSource = lststrFilter;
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
            {
                errorSelectionSelectEntry.IsVisible = false;
            }

        }

        /// <summary>
        /// Like the project tap: the text change finds an exact match and returns, then the list is
        /// hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Step for Quanity
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper value is shown as text. Explore and add-to-cart both read the quantity
            // back from this label with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// xDiscount Is entered
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so text like "5x" fails this check and shows the
                // error label.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // A value that matches the pattern must lie in [0, 100). For example,
                        // "12.5" is accepted, while "100" and "-3" both show the error label.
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
                    // Clearing the entry hides the error label and resets discountValue to 0.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                // If Text is null, Regex.IsMatch throws ArgumentNullException; in that case the
                // label is hidden because IsNullOrEmpty is true.
                errorDiscountLabel.IsVisible = !string.IsNullOrEmpty(xDiscount.Text);
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// btnokayAddtoCart is Clicked
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written unless project, section and discount all pass validation.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> lstcart1 = new List<Cart>();
                    // Only cart rows with status false take part in the duplicate check and in the
                    // badge count.
                    lstcart1 = objCartDB.GetCartlist()
                                                       .Where(s => s.status.Equals(false))
                                                       .ToList();
                    // The popup is reachable only when LabelText is "Add to Cart", meaning exactly
                    // one switch matches, so its CATNO identifies the item being added.
                    string strCatno = filteredCOSwitchesList.FirstOrDefault().CATNO;

                    //Checking for Duplicate Item Adding
                    if (lstcart1.Find(s => s.CATNO.Equals(strCatno) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // When the popup is reachable the list holds one switch, so this loop adds
                        // one cart row.
                        foreach (COSwitches item in filteredCOSwitchesList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Changeover Switches";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                // The discount text was already checked to be a number in [0,
                                // 100); when the entry is empty, DiscountPercentage is not set
                                // here.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        // Closes the overlay and re-enables the main stack after a successful add.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList<Cart>();
                        // The badge shows the number of cart rows whose status is false, counted
                        // again after the insert.
                        int selectionCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", selectionCount), Color.DarkRed,  Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var ErrorMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ErrorMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// btnCancel is Clicked
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without writing to the cart and restores full opacity.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Change the text of the word based on item count
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Change the text according to the number of items 
            if (lstCount != null)
            {
                // Only the text "1" switches to Add to Cart. Any other count, including "0", shows
                // Explore, and tapping it then opens the explore page with an empty list.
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

        public bool ValidateFieldsInput()
        {
            // Checks run in a fixed order: project, then section, then discount. The first failure
            // shows only its own error label and returns false.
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
                // A visible discount error label also fails here. This covers non-numeric text,
                // which leaves discountValue unchanged.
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

        protected override void OnAppearing()
        {
            try
            {
                // With no switches loaded, the page shows a warning and pops itself. DisplayAlert
                // is not awaited, so the pop does not wait for the alert to close.
                if (lstCOSwitches == null || lstCOSwitches.Count == 0)
                {
                     DisplayAlert("Warning", "No Data in Changeover Switches", "Ok");
                     Navigation.PopAsync();
                }
                else
                {
                    // Otherwise the toolbar badge is refreshed each time the page appears, for
                    // example after returning from the cart page.
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Update the Newly Created selection view
        /// </summary>
        public void UpdatSelectionView()
        {
            // Reloads the cart so the badge reflects rows added or removed elsewhere.
            lstcart = objCartDB.GetCartlist().ToList<Cart>();
            int selectionCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set on the first
                // toolbar item.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", selectionCount), Color.DarkRed,  Color.White);
            }
        }

    }
}
