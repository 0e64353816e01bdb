/*
 * Runs a three-step picker cascade (group, then product line color, then product type) over wire
 * accessory rows loaded once from the local database. Each step narrows
 * filteredWireAccessoriesData and writes its size to lstCount. A change to lstCount switches
 * LabelText between Explore and Add to Cart. The explore tap then either opens an explore page
 * with every filtered row or shows a popup for adding the match to the cart. The popup takes a
 * project and section name, suggested from cart rows and stored price list selections, plus a
 * stepper quantity and an optional discount that is validated as it is typed. Adding a row, and
 * every OnAppearing, refreshes the toolbar badge with the number of cart rows whose status is
 * false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.Model.WireAccessories;
using CyleRa.DatabaseSqlLite.WireAccessoriesDB;
using CyleRa.Interface;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using CyleRa.Services;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;

namespace CyleRa.View.Selection.WireAccessoriesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WireAcc_Data : ContentPage
    {
        /// <summary>
        /// Distinct group names used to build the first picker, ordered by PadNumbers so embedded
        /// numbers sort by value.
        /// </summary>
        public List<string> lstGroups { get; set; }
        public List<string> lstProductLineColor { get; set; }
        public List<string> lstProductType { get; set; }

        /// <summary>
        /// The subset matching the current picker selections, replaced (never edited in place) by
        /// each picker handler; it starts as the same list object as lstWireAccessoriesData, and
        /// both the explore page and the add-to-cart popup read it.
        /// </summary>
        public List<WireAccessoriesData> filteredWireAccessoriesData = new List<WireAccessoriesData>();
        /// <summary>
        /// Every wire accessory row, loaded once in the constructor; all filtering starts again
        /// from this list, so earlier picker choices never shrink it.
        /// </summary>
        private List<WireAccessoriesData> lstWireAccessoriesData = new List<WireAccessoriesData>();
        private WireAccessoriesSqlDB objWireAccessoriesSqlDBs = new WireAccessoriesSqlDB();
        public string SingleItem { get; set; }
        /// <summary>
        /// Kept in step with xDiscount by xDiscount_TextChanged: 0 for empty text, the parsed
        /// number for numeric text, and -1 for anything else, so that ValidateFieldsInput can check
        /// the range without parsing the text again.
        /// </summary>
        public decimal discountValue = 0;
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Set true when a project name is picked from the suggestion list rather than typed.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Stored price list selections, read only when the cart already has rows, to add their
        /// project and section names to the suggestions.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Suggestion sources for the project and section entries; they stay null when the cart was
        /// empty at construction, which makes both TextChanged handlers do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Snapshot of the cart table, read again after each add and in UpdatSelectionView so the
        /// badge count is current.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        public WireAcc_Data()
        {
            InitializeComponent();

            try
            {
                // Sizes are fractions of the screen height or width, so the layout and the popup
                // scale with the device.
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
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstWireAccessoriesData = objWireAccessoriesSqlDBs.GetWireAccessoriesDataList().ToList();
                // OrderBy runs before Distinct; LINQ's Distinct keeps first-seen order, so the
                // result stays sorted.
                lstGroups = lstWireAccessoriesData.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstGroups.Count == 1)
                {
                    SingleItem = lstGroups.SingleOrDefault();
                }

                // Until a group is picked, the filtered list is the full list, so the count and an
                // explore tap cover every row.
                filteredWireAccessoriesData = lstWireAccessoriesData;
                lstCount.Text = lstWireAccessoriesData.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();

                // Suggestions are built only when the cart has rows; the cart's names come first
                // and the price list names are appended, then Distinct drops repeats across both
                // sources.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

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
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                // Logs the page type name, the declaring type name, the message, the stack trace
                // and the inner exception text; the same pattern recurs in every catch block
                // below.
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Builds a sort key by left-padding each run of digits to ten characters: "Box 2" becomes
        /// "Box 0000000002" and "Box 10" becomes "Box 0000000010", so 2 sorts before 10. Runs
        /// longer than ten digits are left unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is one of the strings from the ItemsSource, so Equals compares
                // string values.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredWireAccessoriesData = lstWireAccessoriesData.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredWireAccessoriesData.Count.ToString();

                    // Colors offered are only those that occur in the chosen group, sorted with
                    // the same numeric-aware key.
                    lstProductLineColor = filteredWireAccessoriesData.Select(s => s.ProductLineColor).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstProductLineColor != null && lstProductLineColor.Count > 0)
                    {
                        xProductLineColor.ItemsSource = lstProductLineColor;
                        FrameProductLineColor.IsVisible = true;

                        // Choosing a new group hides the type picker and the product details,
                        // because a type or product chosen earlier may not exist in this group.
                        FrameProductType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With one group there is nothing to choose, so its frame is hidden once
                        // that group is in effect.
                        if (lstGroups.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }
                        // Setting SelectedItem raises the color picker's SelectedIndexChanged, so
                        // a single color selects itself and the cascade moves on to the types.
                        if (lstProductLineColor.Count == 1)
                        {
                            xProductLineColor.SelectedItem = lstProductLineColor.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xProductLineColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Filters again with the group as well as the color, because the same color
                    // name can appear under several groups.
                    filteredWireAccessoriesData = lstWireAccessoriesData.Where(s => s.ProductLineColor.Equals(selectedOption) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredWireAccessoriesData.Count.ToString();

                    lstProductType = filteredWireAccessoriesData.Select(s => s.ProductType).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstProductType != null && lstProductType.Count > 0)
                    {
                        xProductType.ItemsSource = lstProductType;
                        FrameProductType.IsVisible = true;

                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;


                        // A single type selects itself, which runs
                        // xProductType_SelectedIndexChanged and can show the product details
                        // without a tap.
                        if (lstProductType.Count == 1)
                        {
                            xProductType.SelectedItem = lstProductType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xProductType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // All three selections must match; the details are shown only when exactly one
                    // row is left.
                    filteredWireAccessoriesData = lstWireAccessoriesData.Where(s => s.ProductType.Equals(selectedOption) && s.ProductLineColor.Equals(xProductLineColor.SelectedItem) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredWireAccessoriesData.Count().ToString();

                    if (filteredWireAccessoriesData.Count == 1)
                    {
                        var objWireAccessoriesData = filteredWireAccessoriesData.FirstOrDefault();

                        xDescription.Text = objWireAccessoriesData.Description;
                        xMRP.Text = objWireAccessoriesData.MRP.ToString();
                        xCATNO.Text = objWireAccessoriesData.CATNO;
                        // TrimEnd with an empty character array removes trailing white space.
                        xFeatures.Text = objWireAccessoriesData.Features.TrimEnd(new Char[] { });

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under the Wire Accessories family.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(objWireAccessoriesData.CATNO, "Wire Accessories", null, null);
                    }
                    else
                    {
                        // When several rows share the same three selections, no single product can
                        // be shown, so the details and recommendations stay hidden.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                    MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // LabelText reads Explore unless lstCount_PropertyChanged saw a count of 1, so
                // this choice follows the number of filtered rows.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstSharedItemsExplore = new List<Cart>();
                    Cart explCart = null;
                    // Each filtered row becomes a Cart object with the stepper quantity and the
                    // Wire Accessories family; these objects go only to the explore page and are
                    // not written to the cart table.
                    foreach (var item in filteredWireAccessoriesData)
                    {
                        explCart = new Cart();
                        explCart.CATNO = item.CATNO;
                        explCart.Description = item.Description;
                        explCart.MRP = item.MRP;
                        explCart.Features = item.Features;
                        explCart.SubFamily = "";
                        explCart.Family = "Wire Accessories";
                        explCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        lstSharedItemsExplore.Add(explCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstSharedItemsExplore,string.Empty));
                }
                else
                {
                    // The popup overlay is shown and the main stack is disabled and dimmed to 0.1
                    // opacity, so that only the popup takes input until Add or Cancel restores the
                    // main stack.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of lstCount, not only on Text; a count of exactly "1"
        /// switches to Add to Cart and anything else, including "0", shows Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(lstCount!=null)
            {
                if (lstCount.Text=="1")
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
                    errorProjectSelectEntry.IsVisible = false;

                    List<string> lstProjectName = new List<string>();

                    // Matching is a case-insensitive substring test, so "ab" matches "Main Lab
                    // Block".
                    lstProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (lstProjectName.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstProjectName;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // Empty text hides the list even though every name contains the empty string.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises ProjectSelectEntry_TextChanged, which can show the list again
            // filtered to this name; the list is hidden on the next line so that it ends up
            // closed.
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

                    List<string> lstSectionNames = new List<string>();

                    // Uses the same case-insensitive substring rule as the project entry.
                    lstSectionNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (lstSectionNames.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstSectionNames;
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
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // As with the project list, the text is set before the list is hidden, because
            // TextChanged may show the list again.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCartResource = new Cart();

                    // Pending cart rows are those whose status is false; a row counts as a
                    // duplicate only when its catalogue number, project and section all match.
                    var lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when LabelText is not Explore, which follows a count of
                    // 1, so the first filtered row is the product being added.
                    var objCatNo = filteredWireAccessoriesData.FirstOrDefault().CATNO;
                    if (lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart instance is filled in and passed to AddToCart on each pass of
                        // the loop.
                        foreach (var objWireAccessoriesData in filteredWireAccessoriesData)
                        {
                            objCartResource.CATNO = objWireAccessoriesData.CATNO;
                            objCartResource.Description = objWireAccessoriesData.Description;
                            objCartResource.MRP = objWireAccessoriesData.MRP;
                            objCartResource.Features = objWireAccessoriesData.Features;
                            objCartResource.SubFamily = "";

                            objCartResource.ItemAddedDate = DateTime.Now;
                            objCartResource.Family = "Wire Accessories";
                            objCartResource.ProjectName = ProjectSelectEntry.Text;
                            objCartResource.SectionName = SelectSectionEntry.Text;
                            objCartResource.status = false;
                            objCartResource.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount field leaves DiscountPercentage unset; any other
                            // text has already passed ValidateFieldsInput, so it parses as a
                            // number from 0 up to but not including 100.
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                objCartResource.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objCartResource);
                        }

                        // Hides the overlay and re-enables the main stack at 0.9 opacity; Cancel
                        // restores 1 instead.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows only pending rows, which are those with status false.
                        var count = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge goes on the first toolbar item, so this step is skipped when
                        // the page has no toolbar items.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                                this,
                                ToolbarItems.First(),
                                string.Format("{0}", count),
                                Color.DarkRed,
                                Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks in a fixed order (project, then section, then discount) and stops at the first
        /// failure, showing that error and hiding the ones already passed; discountValue comes from
        /// xDiscount_TextChanged, so "99.5" passes while "100", "-5" or non-numeric text (stored as
        /// -1) fail.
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

        protected override void OnAppearing()
        {
            try
            {
                // An empty table cannot drive the pickers, so the page warns and leaves;
                // DisplayAlert is not awaited, so PopAsync starts without waiting for the alert to
                // close.
                if (lstWireAccessoriesData == null || lstWireAccessoriesData.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Wire Accessories", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Refreshes the badge every time the page shows, so changes made on the cart
                    // page appear on return.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge; when called from
                // OnAppearing that is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                   this,
                   ToolbarItems.First(),
                   string.Format("{0}", count),
                   Color.DarkRed,
                   Color.White);
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Reverses what OnStackGestureExploreTapped did when it opened the popup, restoring
            // full opacity.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double value becomes the label text, which the add-to-cart and explore
            // paths parse with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(xDiscount.Text))
                {
                    // The pattern is anchored, so only text that is wholly a number matches.
                    // Other text sets discountValue to -1, which ValidateFieldsInput rejects.
                    var isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                    // "12.5" parses to 12.5 and is in range, while "-3" matches the pattern but
                    // fails the range check; the error label is shown but discountValue keeps the
                    // parsed value.
                    if (isNumber == true)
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
                    // A blank discount counts as 0, so it passes validation and no
                    // DiscountPercentage is written.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                var CurrentClass = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentClass, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
