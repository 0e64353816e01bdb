/*
 * Shows a page for picking an MCCB by narrowing all stored MCCB records through three pickers in
 * turn (type, then current rating, then poles), and then either exploring the matches or adding
 * one match to the cart. Each picker handler rebuilds filteredFDP_MCCBList from the full
 * lstFDP_MCCB using the selections above it, writes the match count into lstCount, and reveals the
 * next picker. The action bar reads LabelText, which lstCount_PropertyChanged sets from that
 * count: with one match it opens a popup that collects project, section, quantity and discount,
 * and btnokayAddtoCart_Clicked checks these through ValidateFieldsInput before saving to the cart
 * database. filteredFDP_MCCBList and discountValue are the state these handlers share, and the
 * cart badge is recounted after an add and each time the page appears.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.Model;
using CyleRa.Model.FDP;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MCCBsView : ContentPage
    {
        #region Constructor
        /// <summary>
        /// initializes a new instance of the MCCBsView class
        /// </summary>
        public MCCBsView()
        {
            InitializeComponent();
            // Sizes are set as fractions of the screen so the layout scales with the device; for
            // example, on a 1000-unit-high screen the submit bar gets 70 and the popup gets 500.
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
            // Loads every MCCB record once; all later filtering works on this in-memory list, and
            // OnAppearing leaves the page when it is empty.
            lstFDP_MCCB = objFDP_MCCBDB.GetFDP_MCCBList().ToList();
            #region MCCB
            // Ordering goes through PadNumbers so types that contain numbers sort numerically
            // rather than character by character.
            lststrMCCBType = lstFDP_MCCB.Select(s => s.MCCBType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrMCCBType != null && lststrMCCBType.Count > 0)
            {
                xMCCBType.ItemsSource = lststrMCCBType;
            }
            // A single type is preselected, which raises xMCCBType_SelectedIndexChanged and starts
            // the cascade without user input.
            if (lststrMCCBType.Count == 1)
            {
                xMCCBType.SelectedItem = lststrMCCBType.FirstOrDefault();
            }

            #endregion

            // Before any picker is used, every record counts as a match, so the count shows the
            // full catalogue size.
            filteredFDP_MCCBList = lstFDP_MCCB;
            lstCount.Text = lstFDP_MCCB.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();

            // The project and section suggestion lists are built only when the cart already holds
            // entries; otherwise lstStrProjectName and lstStrSectionName stay null and the entry
            // TextChanged handlers take their else branches.
            if (lstcart.Count > 0)
            {
                #region CreateProject
                //For Project
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                // Names come from two sources, the price-list selections and the local cart, and
                // are merged below.
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                //For Selection
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                //For Local cart Project
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                //Add all project
                lstStrProjectName.AddRange(listProject);
                // Distinct is applied after the merge so a name found in both the cart and the
                // price list appears once in the suggestions.
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                //Add all selection
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                //List add in Listview
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
                #endregion
            }
        }

        /// <summary>
        /// Makes strings sort numerically under ordinary string ordering by left-padding every run
        /// of digits to ten characters with zeros. For example, "63A" becomes "0000000063A" and
        /// "125A" becomes "0000000125A", so 63A now sorts before 125A, whereas the raw strings
        /// would put "125A" first because '1' is less than '6'. Runs of ten or more digits are left
        /// unchanged by PadLeft.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Distinct MCCB types offered by the first picker.
        /// </summary>
        public List<string> lststrMCCBType { get; set; }
        /// <summary>
        /// Distinct current ratings for the chosen type, rebuilt each time the type changes.
        /// </summary>
        public List<string> lststrCurrentRating { get; set; }
        /// <summary>
        /// Distinct pole counts for the chosen type and rating; these are integers, unlike the
        /// other option lists.
        /// </summary>
        public List<int> lststrPoles { get; set; }
        public List<string> lststrSuitable { get; set; }
        /// <summary>
        /// The records that match the current picker selections; the count label, the explore list
        /// and the cart add all read from it.
        /// </summary>
        public List<FDP_MCCB> filteredFDP_MCCBList = new List<FDP_MCCB>();
        /// <summary>
        /// The full MCCB list loaded in the constructor, which every filter starts from.
        /// </summary>
        private List<FDP_MCCB> lstFDP_MCCB = new List<FDP_MCCB>();
        FDP_MCCBDB objFDP_MCCBDB = new FDP_MCCBDB();
        #endregion

        /// <summary>
        /// Set to true when a suggestion is tapped in the project list.
        /// </summary>
        public bool isSelectedfromProjectList;
        /// <summary>
        /// Set to true when a suggestion is tapped in the section list.
        /// </summary>
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Project name suggestions; null unless the cart had entries when the page was built.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Price-list selections whose project and section names feed the suggestion lists.
        /// </summary>
        ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        CyleRa.DatabaseSqlLite.CartDB objCartDB = new DatabaseSqlLite.CartDB();
        /// <summary>
        /// Cart entries as last read from the database, refreshed after an add and when the page
        /// appears.
        /// </summary>
        List<CyleRa.CommonUtlity.Cart> lstcart = new List<CyleRa.CommonUtlity.Cart>();
        #region Event's
        /// <summary>
        /// Opens the cart page when CartIcon is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            //Open cart page
            Navigation.PushAsync(new CartView.CartWindow());


        }

        /// <summary>
        /// Sets the properties of the xCurrentRating when SelectedIndexChanged is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xMCCBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Handles the first step of the cascade: it filters by type only and resets the later
            // steps by hiding the poles frame and the product details.
            try
            {


                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list rather than from the previous result, so changing
                    // the type starts a new narrowing.
                    this.filteredFDP_MCCBList = lstFDP_MCCB.Where(s => s.MCCBType.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFDP_MCCBList.Count().ToString();
                    this.lststrCurrentRating = this.filteredFDP_MCCBList.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        // Shows the rating picker and hides the poles picker and the product
                        // details, since those relate to an earlier choice.
                        FrameCurrentRating.IsVisible = true;
                        FramePoles.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        // With exactly one rating available it is selected automatically, which
                        // raises the rating handler and continues the cascade.
                        if (lststrCurrentRating.Count == 1)
                        {
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sets the properties of the xPoles when SelectedIndexChanged is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Handles the second step of the cascade, filtering on the chosen type plus this
                // rating.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Reads the type from xMCCBType itself, so the result depends on the first
                    // picker still holding its selection.
                    this.filteredFDP_MCCBList = lstFDP_MCCB.Where(s => s.MCCBType.Equals(xMCCBType.SelectedItem)
                                                            && s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFDP_MCCBList.Count().ToString();
                    // Pole counts are integers, so plain OrderBy gives numeric order without
                    // PadNumbers.
                    this.lststrPoles = this.filteredFDP_MCCBList.Select(s => s.Poles).OrderBy(s => s).Distinct().ToList();

                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xPoles.ItemsSource = lststrPoles;
                        FramePoles.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single pole option is selected automatically, which raises
                        // xPoles_SelectedIndexChanged and can show the product at once.
                        if (lststrPoles.Count == 1)
                        {
                            xPoles.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sets the properties of the xMRP, xCATNO, xFeatures when SelectedIndexChanged is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Handles the last step of the cascade: the product details appear only when the
                // three selections narrow the list to one record.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The poles comparison works because the selected item is the boxed int taken
                    // from lststrPoles, and int.Equals(object) matches a boxed int of the same
                    // value.
                    this.filteredFDP_MCCBList = lstFDP_MCCB.Where(s => s.MCCBType.Equals(xMCCBType.SelectedItem)
                                                        && s.CurrentRating.Equals(xCurrentRating.SelectedItem)
                                                        && s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredFDP_MCCBList.Count().ToString();
                    // More than one match leaves the product undetermined, so the details stay
                    // hidden and the action bar offers Explore.
                    if (filteredFDP_MCCBList.Count == 1)
                    {
                        FDP_MCCB objFDP_MCCB = filteredFDP_MCCBList.FirstOrDefault();
                        xMRP.Text = objFDP_MCCB.MRP;
                        xDescription.Text = objFDP_MCCB.Description;
                        xCATNO.Text = objFDP_MCCB.CATNO;
                        // Trailing whitespace is trimmed from the features text before it is
                        // shown.
                        xFeatures.Text = objFDP_MCCB.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        //Recommanded Product
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(objFDP_MCCB.CATNO, "FDP", "MCCB", null);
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
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Shows the explore items(if more than one item is selected)/ Popup page(on adding items) when OnStackGestureExploreTapped is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text decides the action: "Explore" means the filter did not narrow to
                // a single record, and anything else opens the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    // Every current match is turned into a Cart object with the chosen quantity
                    // and passed to the shared explore page; nothing is written to the cart
                    // database here.
                    List<Cart> cart = new List<Cart>();
                    Cart cart1 = null;
                    foreach (FDP_MCCB mCCB in filteredFDP_MCCBList)
                    {
                        cart1 = new Cart();
                        cart1.CATNO = mCCB.CATNO;
                        cart1.Description = mCCB.Description;
                        cart1.MRP = mCCB.MRP;
                        cart1.Features = mCCB.Features;
                        cart1.SubFamily = "MCCB";
                        cart1.Family = "FDP";
                        cart1.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        cart.Add(cart1);
                    }
                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(cart, ""));
                }
                else
                {
                    // Shows the popup and dims and disables the page behind it until OK or Cancel
                    // restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sets the properties of the ProjectSelectEntry when ItemTapped is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Marks the project as chosen from the list, writes the tapped name into the entry and
            // closes the list.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = (e.Item).ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Sets the properties of the ProjectSelectEntry when TextChanged is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters project suggestions as the user types, matching without regard to case.
            if (lstStrProjectName != null)
            {
                List<string> filteredNames = new List<string>();
                // An exact match ends the handler and leaves the list as it is; this is the case
                // right after a tapped suggestion is written into the entry.
                if (lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count() > 0)
                {
                    return;
                }
                // Keeps each name that contains the typed text; for example, "pl" matches "Plant
                // A" and "Supply".
                filteredNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (filteredNames.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filteredNames;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // An empty entry shows the project error label and hides the suggestions, whatever
                // the filter found.
                if (ProjectSelectEntry.Text == "")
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
        /// Sets the properties of the SelectSectionEntry when TextChanged is employed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Works the same way as the project handler, but for section names.
            if (lstStrSectionName != null)
            {
                List<string> filteredNames = new List<string>();

                // An exact, case-insensitive match stops filtering, so a tapped suggestion does
                // not reopen the list.
                if (lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count() > 0)
                {
                    return;
                }
                else
                {
                    filteredNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (filteredNames.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredNames;
                        SectionNameList.IsVisible = true;
                        errorSelectionSelectEntry.IsVisible = false;
                    }
                    else
                    {
                        errorSelectionSelectEntry.IsVisible = false;
                        SectionNameList.IsVisible = false;
                    }
                    // An empty entry shows the section error label and hides the suggestions.
                    if (SelectSectionEntry.Text == "")
                    {
                        errorSelectionSelectEntry.IsVisible = true;
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Sets the properties of the SelectSectionEntry when ItemTapped is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Marks the section as chosen from the list, writes the tapped name into the entry and
            // closes the list.
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = (e.Item).ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Changes the new value of the QuantityLabel when ValueChanged is enabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper value becomes the label text, which the explore and cart code later
            // convert back to an int.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Takes the discount values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public decimal discountValue = new decimal();
        /// <summary>
        /// Keeps discountValue in step with the discount entry so ValidateFieldsInput can check it
        /// later; a valid discount is at least 0 and below 100.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is wholly a number.
                // Text that does not match marks discountValue as out of range.
                var isMatch = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // An empty entry means no discount: the value is reset to 0, which passes
                // validation, and the error is hidden.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isMatch)
                    {
                        // For example, "12.5" gives 12.5 and is accepted, while "100" or "-5"
                        // match the pattern but fall outside the range and show the error.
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
                        // Text that is not a number, such as "abc" or "5%", sets the value to -1
                        // so that ValidateFieldsInput rejects it too.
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
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Adds the selected item to the cart when the popup's Ok button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            // The popup is opened only when LabelText is not "Explore", that is, when the filter
            // has narrowed to one record, so the list here normally holds one item.
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only entries whose status is false are checked for duplicates, and the same
                    // test gives the badge count below.
                    List<Cart> lstcart1 = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    //If above lstcart has a particular catalogue number then error message be displayed that the items is already in cart 
                    string objCatNo = filteredFDP_MCCBList.FirstOrDefault().CATNO;
                    // An item counts as a duplicate only when its catalogue number, project name
                    // and section name all match; the same product may sit in the cart under
                    // another project or section.
                    if (lstcart1.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    //If the below lstcart does not have a particular catalogue number then it gets entered in the cart 
                    else
                    {
                        // One Cart object is filled and saved for each match, so the fields are
                        // reset on every pass.
                        foreach (FDP_MCCB MCCBitem in filteredFDP_MCCBList)
                        {
                            cart.CATNO = MCCBitem.CATNO;
                            cart.Description = MCCBitem.Description;
                            cart.MRP = MCCBitem.MRP;
                            cart.Features = MCCBitem.Features;
                            cart.Family = "FDP";
                            cart.SubFamily = "MCCB";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // A discount is stored only when one was entered, so an empty entry
                            // leaves DiscountPercentage at its default.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }

                        #region Reset layout visibility
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        #endregion
                        #region Below code is used to set the count on the cart icon
                        lstcart = objCartDB.GetCartlist().ToList();

                        // The badge shows the number of cart entries whose status is false, read
                        // from the database after the add.
                        int itemCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set on the first toolbar item only if the page has any
                        // toolbar items.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(
                            this,
                            this.ToolbarItems.First(),
                            string.Format("{0}", itemCount),
                            Xamarin.Forms.Color.DarkRed,
                            Color.White);
                        }
                        #endregion

                        DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup and returns to the mccb selection page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            //Reset layout visibility
            AbsoluteLay.IsVisible = false;
            // Cancel hides the popup, re-enables the page and restores full opacity without saving
            // anything.
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Sets the LabelText's property when PropertyChanged is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps the action label in step with the match count: exactly one match reads "Add to
            // Cart" and any other count, including zero, reads "Explore".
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
        #endregion

        #region Methods
        /// <summary>
        /// Checks the properties of the FramePopup exists or not
        /// </summary>
        /// <returns>Returns true if properties exists, false otherwise</returns>
        public bool ValidateFieldsInput()
        {
            // Checks the fields in order and stops at the first failure, so at most one of the
            // three error labels is shown. The project must be non-empty, then the section, then
            // discountValue must lie in the range 0 to below 100, which rejects the -1 set for
            // non-numeric text.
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
        /// An empty MCCB list shows a warning and leaves the page; otherwise the cart badge is
        /// refreshed, which also updates it after returning from the cart page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstFDP_MCCB == null || lstFDP_MCCB.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in MCCB", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Recounts cart entries whose status is false and writes that number to the badge on the
        /// first toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int itemCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Waits 300 milliseconds before the badge is set.
                Thread.Sleep(300);

                DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(
                this,
                this.ToolbarItems.First(),
                string.Format("{0}", itemCount),
                Color.DarkRed,
                Color.White);
            }
        }
        #endregion
    }
}
