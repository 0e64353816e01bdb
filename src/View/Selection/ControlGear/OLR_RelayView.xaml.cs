/*
 * Lets the user narrow a list of overload relay records from the local database through four
 * cascading pickers: group, sub-family, frame and ampere rating. Each picker handler filters the
 * full list again, using the current selections above it. It then fills the next picker, hides the
 * pickers below, and auto-selects when only one option is left, which chains into the next
 * handler. The text of lstCount decides whether the action label reads "Explore" (open every
 * match) or "Add to Cart" (open a popup for the single match). The popup checks the project,
 * section and discount, rejects duplicates among unsubmitted cart rows, saves to the cart database
 * and refreshes the toolbar badge.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OLR_RelayView : ContentPage
    {
        #region Properties
        /// <summary>
        /// Distinct trimmed group names of all records, sorted through PadNumbers; built once in
        /// the constructor and read later to decide whether the group picker can be hidden.
        /// </summary>
        public List<string> lststrGroups { get; set; }
        /// <summary>
        /// Rebuilt by xGroups_SelectedIndexChanged from the records of the chosen group.
        /// </summary>
        public List<string> lststrSubFamily { get; set; }
        /// <summary>
        /// Rebuilt by xFrames_SelectedIndexChanged from the records matching group, sub-family and
        /// frame.
        /// </summary>
        public List<string> lststrAmpere_Rating { get; set; }
        /// <summary>
        /// Rebuilt by xSubFamily_SelectedIndexChanged from the records matching group and
        /// sub-family.
        /// </summary>
        public List<string> lststrFrames { get; set; }
        /// <summary>
        /// Current result of the cascade, read by Explore and add-to-cart; each handler replaces it
        /// with a new list rather than changing it, and it starts as the very same list object as
        /// lstOLR_Relay.
        /// </summary>
        public List<OLR_Relay> filteredOLR_RelayList = new List<OLR_Relay>();
        /// <summary>
        /// Every relay record, loaded once in the constructor; all filters start again from this
        /// list, so earlier filters never compound.
        /// </summary>
        private List<OLR_Relay> lstOLR_Relay = new List<OLR_Relay>();
        private OLR_RelayDB objOLR_RelayDB = new OLR_RelayDB();

        /// <summary>
        /// Set by xDiscount_TextChanged: the parsed percent, -1 for non-numeric text, 0 for an
        /// empty entry; ValidateFieldsInput rejects anything below 0 or at least 100.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Distinct project names from the price-list selection table, merged into
        /// lstStrProjectName.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Suggestion source for the project entry; stays null when the cart was empty at
        /// construction, which turns off suggestions in ProjectSelectEntry_TextChanged.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// Suggestion source for the section entry; null under the same condition as
        /// lstStrProjectName.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Set to true when a project name is tapped in the suggestion list.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cached cart rows, reloaded after each add and in UpdatSelectionView.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Holds the only group name when exactly one group exists; left null otherwise.
        /// </summary>
        public string SingleItem { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Sizes the layout from the screen size, loads all relay records, and builds the project
        /// and section suggestion lists from the cart and price-list tables.
        /// </summary>
        public OLR_RelayView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen; for example, the popup frame is 80% of screen
            // width and 50% of screen height.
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
            // An empty result is handled in OnAppearing, which alerts and leaves the page.
            lstOLR_Relay = objOLR_RelayDB.GetOLR_RelayList().ToList();
            // Sorting happens before Distinct, and LINQ's Distinct keeps the first occurrence in
            // order, so the padded sort order survives; for example, "G10" and "G2" sort by keys
            // "G0000000010" and "G0000000002", so G2 comes first.
            lststrGroups = lstOLR_Relay.Select(s => s.Groups.Trim()).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrGroups.Count == 1)
            {
                SingleItem = lststrGroups.FirstOrDefault();

            }
            // Until a group is chosen, the filtered list is the whole list, so Explore shows every
            // record.
            filteredOLR_RelayList = lstOLR_Relay;
            // lstCount_PropertyChanged reacts to this text when choosing between "Explore" and
            // "Add to Cart".
            lstCount.Text = lstOLR_Relay.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already holds rows; with an empty cart both
            // name lists stay null.
            if (lstcart.Count > 0)
            {

                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Cart names come first; the price-list names are then appended and Distinct drops
                // repeats, keeping the first occurrence of each.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }


            // Binds the page to itself, so its public list properties are available to bindings.
            BindingContext = this;

        }
        #endregion

        #region Method
        /// <summary>
        /// Left-pads each run of digits to 10 characters so that text compares numerically; for
        /// example, "9A" becomes "0000000009A" and "12A" becomes "0000000012A", putting 9A first.
        /// Runs longer than 10 digits are left as they are, since PadLeft never shortens.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited; the handler returns at once.
            Navigation.PushAsync(new CartWindow());

        }
        /// <summary>
        /// First step of the cascade: filters by the chosen group and fills the sub-family picker.
        /// </summary>
        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // object-typed Equals on a string is true only when the selected item is a
                    // string with the same characters.
                    filteredOLR_RelayList = lstOLR_Relay.Where(s => s.Groups.Trim().Equals(selectedOption)).ToList();
                    lstCount.Text = filteredOLR_RelayList.Count().ToString();
                    // Unlike Groups, SubFamily values are not trimmed before sorting or comparing.
                    lststrSubFamily = filteredOLR_RelayList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameFrames.IsVisible = false;
                        FrameAmpereRating.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one group, the group picker is hidden once a group has been
                        // selected.
                        if (lststrGroups.Count == 1)
                            FrameGroups.IsVisible = false;
                        if (lststrSubFamily.Count == 1)
                        {
                            // Setting SelectedItem raises the sub-family picker's
                            // SelectedIndexChanged, so a lone option chains straight into
                            // xSubFamily_SelectedIndexChanged, and on down the cascade while each
                            // level has one option.
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors are logged with the page type name, the message, the stack trace and the
                // inner exception text, and are not rethrown.
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second step: filters by group and sub-family and fills the frame picker.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list with the group picker's current item, so a stale
                    // lower choice never narrows the result.
                    filteredOLR_RelayList = lstOLR_Relay.Where(s => s.Groups.Trim().Equals(xGroups.SelectedItem) && s.SubFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredOLR_RelayList.Count().ToString();
                    lststrFrames = filteredOLR_RelayList.Select(s => s.Frames).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFrames != null && lststrFrames.Count > 0)
                    {
                        xFrames.ItemsSource = lststrFrames;
                        FrameFrames.IsVisible = true;
                        FrameAmpereRating.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrFrames.Count == 1)
                        {
                            xFrames.SelectedItem = lststrFrames.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Third step: filters by group, sub-family and frame and fills the ampere-rating picker.
        /// </summary>
        private void xFrames_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three upper pickers must still hold matching values, or the result is
                    // empty and the rating picker keeps its old items.
                    filteredOLR_RelayList = lstOLR_Relay.Where(s => s.Groups.Trim().Equals(xGroups.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Frames.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredOLR_RelayList.Count().ToString();
                    lststrAmpere_Rating = filteredOLR_RelayList.Select(s => s.Ampere_Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrAmpere_Rating != null && lststrAmpere_Rating.Count > 0)
                    {
                        xAmpereRating.ItemsSource = lststrAmpere_Rating;
                        FrameAmpereRating.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrAmpere_Rating.Count == 1)
                        {
                            xAmpereRating.SelectedItem = lststrAmpere_Rating.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last step: with all four values chosen, shows the details when exactly one record
        /// matches.
        /// </summary>
        private void xAmpereRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredOLR_RelayList = lstOLR_Relay.Where(s => s.Groups.Trim().Equals(xGroups.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Frames.Equals(xFrames.SelectedItem) && s.Ampere_Rating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredOLR_RelayList.Count().ToString();
                    // Only a single match fills the catalog number, description, features and
                    // price and shows the detail frame; zero or several matches hide it.
                    if (filteredOLR_RelayList.Count == 1)
                    {
                        OLR_Relay objOLR_RelayModel = filteredOLR_RelayList.FirstOrDefault();
                        xCATNO.Text = objOLR_RelayModel.CATNO;
                        xDescription.Text = objOLR_RelayModel.Description;
                        xFeatures.Text = objOLR_RelayModel.Features;
                        xMRP.Text = objOLR_RelayModel.MRP.ToString();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalog number under the family "Controlgear" and
                        // sub-family "OLR".
                        UserBrowsingData.FillData(objOLR_RelayModel.CATNO, "Controlgear", "OLR");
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
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Acts on the label text: "Explore" opens every filtered record, and any other text opens
        /// the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {

            try
            {
                if (LabelText.Text == "Explore")
                {
                    // This local list hides the lstcart field; each filtered record is copied into
                    // a new Cart with the current quantity.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objCart = null;
                    foreach (var items in filteredOLR_RelayList)
                    {

                        objCart = new Cart();
                        objCart.CATNO = items.CATNO;
                        objCart.Description = items.Description;
                        objCart.MRP = items.MRP;
                        objCart.Features = items.Features;
                        objCart.SubFamily = "OLR";
                        objCart.Family = "Controlgear";
                        // Convert.ToInt32 throws if the label text is not an integer; the catch
                        // below logs it.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Shows the popup over the main layout, which is disabled and dimmed to 10%
                    // opacity until OK or Cancel.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Sets the entry text, which raises ProjectSelectEntry_TextChanged; that text matches
        /// exactly, so the handler returns early and the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Filters project suggestions case-insensitively as the user types.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                var autoList = new List<string>();
                var IfMatch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                autoList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                // An exact case-insensitive match leaves visibility unchanged and skips the
                // empty-text check below.
                if (IfMatch > 0) return;
                if (autoList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = autoList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;

                }
                // With empty text, Contains("") matches every name and the list was just shown;
                // this branch hides it again and shows the error label.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Same suggestion logic as ProjectSelectEntry_TextChanged, applied to section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                var autoList = new List<string>();
                var IfMatch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                autoList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (IfMatch > 0) return;
                if (autoList.Count() > 0)
                {
                    SectionNameList.ItemsSource = autoList;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;

                }
                // Empty text matched every section above; this hides the list and shows the error
                // label.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;

            }



        }
        /// <summary>
        /// Raises SelectSectionEntry_TextChanged with an exact match, which returns early.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double value becomes text, for example 3.0 becomes "3", which
            // Convert.ToInt32 later parses.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Parses the discount entry; for example, "12.5" gives 12.5 with no error, "100" or "-5"
        /// parse but show the error, and "abc" gives -1 with the error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both comparisons test for the empty string, so any non-empty text enters this
                // branch.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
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
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty entry means no discount, which passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;

                }

            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// After validation, rejects a duplicate, saves the filtered record to the cart, closes the
        /// popup and updates the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows whose status is false count toward duplicates and the badge.
                    var cartItemList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredOLR_RelayList.FirstOrDefault().CATNO;
                    // A duplicate means the same catalog number in the same project and section;
                    // the same item in another project or section is allowed.
                    if (cartItemList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }


                    // One Cart object is filled and saved for each record; the popup opens only
                    // when lstCount reads "1", so this normally runs once.
                    foreach (var items in filteredOLR_RelayList)
                    {

                        objCart.CATNO = items.CATNO;
                        objCart.Description = items.Description;
                        objCart.MRP = items.MRP;
                        objCart.Features = items.Features;
                        objCart.Family = "Controlgear";
                        objCart.SubFamily = "OLR";
                        objCart.ItemAddedDate = DateTime.Now;
                        objCart.ProjectName = ProjectSelectEntry.Text;
                        objCart.SectionName = SelectSectionEntry.Text;
                        objCart.IsSavedToServer = false;
                        objCart.status = false;
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                        {
                            // Stored as a double, read from the entry text rather than from
                            // discountValue.
                            objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(objCart);

                    }
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    lstcart = objCartDB.GetCartlist().ToList();
                    // The badge shows the number of rows whose status is false.
                    var quantity = lstcart.Where(s => s.status.Equals(false)).Count();
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", quantity), Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                }

            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }
        /// <summary>
        /// Switches the action label on every property change of lstCount, for example "1" gives
        /// "Add to Cart" and "0" or "5" give "Explore"; the null check skips this while lstCount is
        /// unassigned.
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
        /// Checks the project, then the section, then the discount; the first failure shows its
        /// error, hides the earlier errors and returns false.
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
        /// Leaves the page when no records were loaded; otherwise refreshes the cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {

                if (lstOLR_Relay == null || lstOLR_Relay.Count == 0)
                {
                    // DisplayAlert and PopAsync are not awaited, so the pop starts without waiting
                    // for the alert to be dismissed.
                    DisplayAlert("Warning", "No Data in OLR", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reloads the cart and sets the toolbar badge to the number of rows whose status is false.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var quantity = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", quantity), Color.DarkRed, Color.White);
            }
        }
        #endregion


    }
}
