/*
 * Drives a cascading picker page for choosing one S-D-F record from the rows SDFDB returns.
 * Product, version, current rating, fuse type and pole count are picked in that order. Each
 * picker's handler refilters the full lstSDF by every choice so far, fills the next picker and
 * hides the frames below it. filteredSDFList holds the shared result and lstCount shows its size;
 * a count text of "1" switches the submit label to "Add to Cart", and any other count to
 * "Explore". Explore pushes the matches as Cart objects to SharedExploreItems, while Add to Cart
 * opens a popup whose project, section, quantity and discount are validated and written through
 * CartDB, with suggestions drawn from cart rows and saved price-list selections.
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
    public partial class SDFView : ContentPage
    {
        #region Avariables

        /// <summary>
        /// Rows matching the current picker choices. It starts as the same list object as lstSDF,
        /// and each picker handler replaces it with a new filtered list. The submit handlers, the
        /// detail labels and the add-to-cart step all read it.
        /// </summary>
        public List<SDF> filteredSDFList = new List<SDF>();
        /// <summary>
        /// Every row loaded in the constructor. All five picker handlers filter from this full
        /// list, never from filteredSDFList, so changing an upper picker does not inherit a
        /// narrower earlier result.
        /// </summary>
        private List<SDF> lstSDF = new List<SDF>();

        private SDFDB objSDFDB = new SDFDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Saved price-list selections, loaded only when the cart has rows, so that their project
        /// and section names can join the suggestions.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();


        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows as last read. It is refreshed after an add and in UpdatSelectionView, where
        /// the rows whose status is false are counted for the badge.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        #endregion
        /// <summary>
        /// Goes as constructor.
        /// </summary>
        public SDFView()
        {

            InitializeComponent();
            // Sizes are fractions of the screen: the submit strip is 7% of the height, the
            // suggestion lists half the height, the popup 80% of the width by 50% of the height,
            // and each popup button 20% of the width.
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

            // This is the only place that fills lstSDF; OnAppearing checks it and leaves the page
            // when it is empty.
            lstSDF = objSDFDB.GetSDFList().ToList();
            // Sorting by PadNumbers before Distinct keeps numeric order, because Distinct keeps
            // first occurrences in sequence; "125A" and "63A" come out as 63A, then 125A.
            lststrProduct = lstSDF.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // With a single product, SingleItem holds it for binding; otherwise it stays null. The
            // product handler also hides FrameProduct in this case.
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }

            // No choice has been made yet, so every row counts. The count text also sets the
            // submit label through lstCount_PropertyChanged.
            filteredSDFList = lstSDF;
            lstCount.Text = lstSDF.Count.ToString();

          
            lstcart = objCartDB.GetCartlist().ToList();

            //for fill project names and selectinon name for text
            if (lstcart.Count > 0)
            {
                // Suggestions are built only when the cart has rows. Otherwise lstStrProjectName
                // and lstStrSectionName stay null, and both TextChanged handlers do nothing.
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Cart names come first and price-list names after, then duplicates are dropped;
                // cart ["A","B"] plus price list ["B","C"] gives ["A","B","C"].
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            // XAML bindings resolve against this page, so the public list properties and
            // SingleItem serve as binding sources.
            BindingContext = this;
        }
        #region "Event"
        /// <summary>
        ///  Navigate user to Cart Screen
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The returned task is not awaited; the cart page is pushed onto this page's
            // navigation stack.
            Navigation.PushAsync(new CartWindow());
        }

        #endregion

        #region "CodeBehindMethods"

        /// <summary>
        /// Left-pads each run of digits to ten characters so that a string sort follows numeric
        /// value: "2P" becomes "0000000002P" and "10P" becomes "0000000010P", which puts 2P before
        /// 10P. Runs of ten or more digits are left as they are. It is used only as a sort key, so
        /// the displayed strings keep their original form.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match
                    => match.Value.PadLeft(10, '0')
            );
        }      
      
        #endregion
      
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null selection is skipped, so nothing is filtered or shown for it.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // string.Equals against the picker item matches only a string with identical
                    // characters, so the match is case-sensitive.
                    filteredSDFList = lstSDF.Where(
                        s => s.Product.Equals(selectedOption)).ToList(
                    );
                    lstCount.Text = filteredSDFList.Count().ToString();

                    lststrVersion = filteredSDFList.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        // Shows the version picker and hides every lower frame and the
                        // recommendation, so stale lower choices disappear when the product
                        // changes.
                        xVersion.ItemsSource = lststrVersion;
                        FrameVersion.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        frameTypeofUse.IsVisible = false;
                        FrameNoofPoles.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        if (lststrVersion.Count == 1)
                        {
                            // A single version is picked automatically. This raises
                            // xVersion_SelectedIndexChanged and carries the cascade down without a
                            // tap.
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Product and version must both match. The product is read from its picker,
                    // because this event carries only the version.
                    filteredSDFList = lstSDF.Where(
                        s => s.Product.Equals(xProduct.SelectedItem) &&
                            s.Version.Equals(selectedOption)
                    ).ToList(
                    );
                    lstCount.Text = filteredSDFList.Count().ToString();
                    lststrCurrentRating = filteredSDFList.Select(s => s.Current_Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        // Shows the rating picker and hides the fuse, pole and detail frames below
                        // it.
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        frameTypeofUse.IsVisible = false;
                        FrameNoofPoles.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lststrCurrentRating.Count == 1)
                        {
                            // A lone rating is selected automatically, which continues the cascade
                            // into xCurrentRating_SelectedIndexChanged.
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                    }
                }
                // This runs even when the selection is null, so the recommendation hides whenever
                // this picker changes.
                xRecommedProduct.IsVisible = false;

            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Three-way match: the rating comes from this event, and the version and
                    // product are read from their pickers.
                    filteredSDFList = lstSDF.Where(
                        s => s.Current_Rating.Equals(selectedOption) &&
                            s.Version.Equals(xVersion.SelectedItem) &&
                            s.Product.Equals(xProduct.SelectedItem)
                    ).ToList(
                    );
                    lstCount.Text = filteredSDFList.Count().ToString();
                    lststrTypeOfFuse = filteredSDFList.Select(s => s.Type_of_Fuse).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrTypeOfFuse != null && lststrTypeOfFuse.Count > 0)
                    {
                        xTypeofUse.ItemsSource = lststrTypeOfFuse;
                        frameTypeofUse.IsVisible = true;
                        FrameNoofPoles.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrTypeOfFuse.Count == 1)
                        {
                            // A single fuse type is selected automatically, which fires
                            // xTypeofUse_SelectedIndexChanged in turn.
                            xTypeofUse.SelectedItem = lststrTypeOfFuse.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xTypeofUse_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // All four choices made so far must match, each read from its picker except
                    // the fuse type from this event.
                    filteredSDFList = lstSDF.Where(
                        s => s.Product.Equals(xProduct.SelectedItem) &&
                            s.Version.Equals(xVersion.SelectedItem) &&
                            s.Current_Rating.Equals(xCurrentRating.SelectedItem) &&
                            s.Type_of_Fuse.Equals(selectedOption)
                    ).ToList(
                    );
                    lstCount.Text = filteredSDFList.Count().ToString();
                    lststrNoOfPoles = filteredSDFList.Select(s => s.No_of_Poles).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrNoOfPoles != null && lststrNoOfPoles.Count > 0)
                    {
                        xNoOfPoles.ItemsSource = lststrNoOfPoles;
                        FrameNoofPoles.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrNoOfPoles.Count == 1)
                        {
                            // A single pole count is selected automatically, which runs the final
                            // filter in xNoOfPoles_SelectedIndexChanged.
                            xNoOfPoles.SelectedItem = lststrNoOfPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xNoOfPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Final filter with all five choices. If more than one row still matches, the
                    // detail frame stays hidden.
                    filteredSDFList = lstSDF.Where(
                        s => s.Product.Equals(xProduct.SelectedItem) &&
                            s.Version.Equals(xVersion.SelectedItem) &&
                            s.Current_Rating.Equals(xCurrentRating.SelectedItem) &&
                            s.Type_of_Fuse.Equals(xTypeofUse.SelectedItem) &&
                            s.No_of_Poles.Equals(selectedOption)
                    ).ToList(
                    );
                    lstCount.Text = filteredSDFList.Count().ToString();

                    // Details appear only for a unique match. Two rows that differ only in CATNO
                    // leave the count at 2 and the submit label at Explore.
                    if (filteredSDFList.Count == 1)
                    {
                        var selectedOne = filteredSDFList.FirstOrDefault();
                        xCATNO.Text = selectedOne.CATNO;
                        xFeatures.Text = selectedOne.Features;
                        xMRP.Text = selectedOne.MRP.ToString();
                        xDescription.Text = selectedOne.Description;

                        FrameMCD.IsVisible = true; 
                        xRecommedProduct.IsVisible = true;
                    
                        // Records the viewed catalogue number under the same fixed family and
                        // subfamily strings this page writes to cart rows.
                        UserBrowsingData.FillData(selectedOne.CATNO, "Powergear", "S-D-F");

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
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Distinct, PadNumbers-sorted options for each picker, rebuilt by the handler one level
        /// above.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        public List<string> lststrTypeOfFuse { get; set; }

        /// <summary>
        /// Set only when the constructor finds exactly one product; null otherwise.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lststrNoOfPoles { get; set; }

        /// <summary>
        /// Merged suggestion lists from cart rows and price-list selections. Both are null when the
        /// cart was empty at construction.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Opens the matching items, or the add to cart popup when one item is left
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text picks the mode. lstCount_PropertyChanged sets "Explore" for any
                // count other than 1, including 0, in which case an empty list is pushed.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lst = new List<Cart>();
                    Cart cart = null;
                    foreach (var item in filteredSDFList)
                    {
                        cart = new Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "S-D-F";
                        cart.Family = "Powergear";
                        // The quantity comes from the label the stepper fills. Text that
                        // Convert.ToInt32 cannot read throws, the catch logs it, and navigation
                        // stops.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lst.Add(cart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lst, ""));
                }
                else
                {
                    // Add-to-cart mode shows the popup and disables and dims the main stack behind
                    // it, until OK or Cancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                // Null when the cart was empty at construction, so typing then shows no
                // suggestions.
                if (lstStrProjectName != null)
                {
                    // Typing clears the project error that ValidateFieldsInput may have shown.
                    errorProjectSelectEntry.IsVisible = false;

                    List<string> lst = new List<string>();

                    // Case-insensitive substring match made by lowering both sides; "ware" matches
                    // "Warehouse A".
                    lst = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (lst.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lst;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // Empty text matches every name and would show the full list above, so this
                    // check runs last to hide it.
                    if (ProjectSelectEntry.Text == "")
                        ProjectNameList.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            try
            {
                if (lstStrSectionName != null)
                {
                    // Typing clears the section error that ValidateFieldsInput may have shown.
                    errorSelectionSelectEntry.IsVisible = false;

                    List<string> lst = new List<string>();

                    // Same lowered substring match as for projects, applied to section names.
                    lst = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (lst.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lst;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }

                    // As with projects, an empty entry hides the list that the match-everything
                    // filter just showed.
                    if (SelectSectionEntry.Text == "")
                        SectionNameList.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text raises SelectSectionEntry_TextChanged, which can show the list again;
            // hiding it afterwards leaves the list closed.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The assignment re-runs ProjectSelectEntry_TextChanged, so the list is hidden only
            // after that handler finishes.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double value is stored as text and later read back with
            // Convert.ToInt32 as the quantity; a value of 3 becomes "3".
            QuantityLabel.Text = e.NewValue.ToString();
        }


        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Keeps the last value that parsed; text that fails the pattern leaves it unchanged and a
        /// cleared entry resets it to 0. Validation reads this field and refuses entry text that
        /// is not a number.
        /// </summary>
        public decimal discountValue;

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only the whole text as a number passes here and is
                // then parsed by Convert.ToDecimal.
                var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both comparisons test for the empty string. An empty entry resets the discount
                // to 0 and hides the error.
                if (xDiscount.Text != "" && xDiscount.Text != String.Empty)
                {
                    if (isNumeric == true)
                    {
                        // The accepted range is 0 up to, but not including, 100. "12.5" passes,
                        // while "100" and "-3" show the error but are still stored in
                        // discountValue, which ValidateFieldsInput then rejects.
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

                        // Non-numeric text such as "12." leaves discountValue at its previous
                        // value.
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            try
            {
                // Validation runs first; on failure it has already shown the matching error label.
                if (ValidateFieldsInput())
                {

                    Cart objCart = new Cart();

                    // Only rows whose status is false count as the open cart for the duplicate
                    // check.
                    List<Cart> cartlistitems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the count is 1, so the first row is the single
                    // match.
                    string objCatNo = filteredSDFList.FirstOrDefault().CATNO;

                    // A duplicate is the same catalogue number under the same project and section;
                    // the same item under another section is added as a new row.
                    var item = cartlistitems.Find(s => (s.CATNO.Equals(objCatNo)) && (s.ProjectName.Equals(ProjectSelectEntry.Text)) && (s.SectionName.Equals(SelectSectionEntry.Text)));

                    if (item != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        /// to add to cart
                        foreach (var v in filteredSDFList)
                        {
                            objCart.CATNO = v.CATNO;
                            objCart.Description = v.Description;
                            objCart.MRP = v.MRP;
                            objCart.Features = v.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "S-D-F";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            // A status of false puts the row among those counted as open by the
                            // duplicate check and by the badge.
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // DiscountPercentage is set only for non-empty text, which validation
                            // has already required to match the numeric pattern.
                            if (xDiscount.Text != "" && xDiscount.Text != String.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        // Closes the popup layer and re-enables the main stack.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge count uses the freshly read cart, so the new row is included.
                        var cartCounts = lstcart.Where(s => s.status.Equals(false)).Count();

                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCounts), Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                    }
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Undoes the popup state set by the submit tap and restores full opacity; nothing is
            // written to the cart.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        #region "Fill data methods"

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Runs on every property change of lstCount, so only its text is inspected. "1" means
            // one unique row and selects add-to-cart mode; any other count, including 0, selects
            // Explore.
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
        /// Method for validation all input validation type
        /// </summary>
        /// <returns></returns>
        public bool ValidateFieldsInput()
        {
            // check where project name is null

            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                // Checks run in the order project, section, discount and stop at the first
                // failure, so each tap reports one error.
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }

            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                // Hides the project error so that only the section error shows.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;

                return false;
            }



            // discountValue alone is not enough, because it keeps the last good parse. After "12"
            // then "12a" it is still 12, so the text is rechecked against the same pattern. An
            // empty text passes with discountValue 0.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$")))
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            else
            {
                // All checks passed, so every error label is hidden.
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;

            }



            return true;

        }
        #endregion

        /// Goes for Before screen opens
        protected override void OnAppearing()
        {
            try
            {
                // With no SDF rows there is nothing to pick, so the page warns and pops itself;
                // the return skips the badge update.
                if (lstSDF == null || lstSDF.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in SDF", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                //updat cart counu on selection screen's carts item
                UpdatSelectionView();

            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Goes for updating selection view title(Project cart, Carts count)
        /// </summary>
        public void UpdatSelectionView()
        {
            // Open items are the cart rows whose status is false, and their count goes on the
            // first toolbar item.
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCounts = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {

                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCounts), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Handle gesture on particular frame
        /// </summary>
        private void xStackSubmit_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Same two modes as OnStackGestureExploreTapped, chosen by the label text that
                // lstCount_PropertyChanged sets.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lst = new List<Cart>();
                    Cart cart = null;

                    foreach (var item in filteredSDFList)
                    {
                        cart = new Cart();
                        cart.CATNO = item.CATNO;
                        cart.MRP = item.MRP;
                        cart.SubFamily = "S-D-F";
                        cart.Description = item.Description;
                        cart.Family = "Powergear";
                        // Convert.ToInt32 reads the quantity text the stepper wrote; text it
                        // cannot read throws and is logged by the catch below.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lst.Add(cart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lst,""));
                }
                else
                {
                    // Opens the add-to-cart popup, which btnokayAddtoCart_Clicked or
                    // btnCancel_Clicked closes again.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

    }
}
