/*
 * Drives a page that narrows a stored list of soft starter accessories through two pickers, shows
 * the matching item's details when exactly one remains, and then either opens an explore page or
 * adds that item to the cart. The constructor loads every accessory row and fills the first
 * picker. If the cart already has rows, it also merges project and section names from the cart and
 * the price-list selections into suggestion lists. Each picker change rebuilds
 * filteredAutomation_SoftStarters from the full list, and its count in lstCount decides whether
 * the action label reads Explore or Add to Cart. Adding to the cart first passes
 * ValidateFieldsInput, which reads the discountValue kept current by the discount entry handler,
 * and then refreshes the toolbar badge.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Automation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoftStartersView : ContentPage
    {
        /// <summary>
        /// Parsed discount percentage, set by xDiscount_TextChanged and checked by
        /// ValidateFieldsInput. It is 0 until the entry changes, so only values from 0 up to but
        /// not including 100 let an add go through.
        /// </summary>
        public decimal discountValue;
        SoftStarterAccDB objSoftStarterDB = new SoftStarterAccDB();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        public List<string> lstAccessoryOption { get; set; }
        public List<string> lstSuitableForSoftStarter { get; set; }
        /// <summary>
        /// Every accessory row, loaded once in the constructor; each filter starts again from this
        /// full list rather than from the current filter.
        /// </summary>
        List<Automation_SoftStartersAcc> lstAutomation_SoftStarters = new List<Automation_SoftStartersAcc>();
        /// <summary>
        /// Rows matching the current picker choices. It starts as the very same list object as the
        /// full list, is replaced on each picker change, and is what the explore and add-to-cart
        /// actions use.
        /// </summary>
        public List<Automation_SoftStartersAcc> filteredAutomation_SoftStarters = new List<Automation_SoftStartersAcc>();

        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Set to true when a name is tapped in a suggestion list; this page never sets them back
        /// to false.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows read from the database, refreshed after each add and on each appearance;
        /// OnStackGestureExploreTapped declares a local of the same name that hides this field.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        #region ConstructorInitialization       
        /// <summary>
        /// Holds the single accessory option when there is exactly one; it stays null otherwise.
        /// </summary>
        public string FirstItem { get; set; }
        public SoftStartersView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen: on a screen 800 units tall, StackSubmit gets
                // 800 * 0.07 = 56 units and FramePopup gets 400.
                StackSubmit.HeightRequest = (CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * (7.0 / 100));
                FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * (50.0 / 100);
                btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * (20.0 / 100);
                btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * (20.0 / 100);
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * (50.0 / 100);
                ProjectNameList.HeightRequest = App.Screen_Height * (50.0 / 100);
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * (20.0 / 100);
                LabelText.WidthRequest = App.Screen_Width * (70.0 / 100);
                // If this or anything before it throws, the catch leaves the list empty, and
                // OnAppearing then closes the page.
                lstAutomation_SoftStarters = objSoftStarterDB.GetAutomation_SoftStartersList().ToList();
                // PadNumbers makes digit runs sort by value, so "10A" sorts after "2A" once both
                // are padded. Distinct after OrderBy keeps that sorted order.
                lstAccessoryOption = lstAutomation_SoftStarters.Select(s => s.Accessory_OptionType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstAccessoryOption.Count == 1)
                {
                    FirstItem = lstAccessoryOption.FirstOrDefault();
                }
                filteredAutomation_SoftStarters = lstAutomation_SoftStarters;
                // lstCount_PropertyChanged reads this count to choose between Explore and Add to
                // Cart.
                lstCount.Text = lstAutomation_SoftStarters.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestions are built only when the cart already has rows; otherwise both name
                // lists stay null, and the entry text handlers skip their suggestion logic.
                if (lstcart.Count > 0)
                {
                    // Price-list selections add project and section names beyond those already
                    // used in the cart.
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first and price-list names after; Distinct then drops the
                    // repeats while keeping that order.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Lets XAML bindings reach this page's public properties, such as
                // lstAccessoryOption and FirstItem.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure leaves the page open with whatever
                // was set before the throw.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        #region UserDefinedFunction
        /// <summary>
        /// Left-pads every run of digits to ten characters so that string sorting follows numeric
        /// order, e.g. "AC 5" becomes "AC 0000000005". Runs already ten or more digits long stay
        /// unchanged, and a null input throws.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new CartView.CartWindow());
        }
        private void xAccessoryOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each row's option string is compared with the boxed selected item, so a null
                // selection matches no row and gives a count of 0.
                var selectedOption = (sender as Picker).SelectedItem;
                // This counts every row with the chosen option, not the distinct suitable starters
                // listed in the second picker.
                lstCount.Text = lstAutomation_SoftStarters.Where(s => s.Accessory_OptionType.Equals(selectedOption)).Select(s => s.SuitableForSoftStarter).ToList().Count().ToString();
                lstSuitableForSoftStarter = lstAutomation_SoftStarters.Where(s => s.Accessory_OptionType.Equals(selectedOption)).Select(s => s.SuitableForSoftStarter).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                filteredAutomation_SoftStarters = lstAutomation_SoftStarters.Where(s => s.Accessory_OptionType.Equals(selectedOption)).ToList();
                // When no row matches, the second picker and the detail frames keep their previous
                // state.
                if (lstSuitableForSoftStarter != null && lstSuitableForSoftStarter.Count > 0)
                {
                    xSuitableSoft.ItemsSource = lstSuitableForSoftStarter;

                    FrameSuitable.IsVisible = true;
                    FrameMCD.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    // A lone choice is selected automatically, which fires the picker's
                    // selection-changed event and can show the product at once.
                    if (lstSuitableForSoftStarter.Count == 1)
                    {
                        xSuitableSoft.SelectedItem = lstSuitableForSoftStarter.FirstOrDefault();
                    }
                }


            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xSuitableSoft_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            // A null selection skips filtering and only makes FrameMCD visible, leaving the
            // previous filter and count in place.
            if (selectedOption != null)
            {
                try
                {
                    // Filters on both pickers again from the full list, so the result does not
                    // depend on the order in which the choices were made.
                    filteredAutomation_SoftStarters = lstAutomation_SoftStarters
                .Where(s => s.Accessory_OptionType.Equals(xAccessoryOption.SelectedItem) && s.SuitableForSoftStarter == selectedOption.ToString()).ToList();

                    lstCount.Text = filteredAutomation_SoftStarters.Count().ToString();
                    // Only an exact single match fills the details and records a browsing entry.
                    // For example, 3 matches hide the details and leave lstCount at "3", so the
                    // label reads Explore.
                    if (filteredAutomation_SoftStarters.Count == 1)
                    {
                        var selectedItem = filteredAutomation_SoftStarters.FirstOrDefault();

                        xDescription.Text = selectedItem.Description;
                        xCATNO.Text = selectedItem.CATNO;
                        xMRP.Text = selectedItem.MRP;
                        FrameMCD.IsVisible = true;
                        xFeatures.Text = selectedItem.Features;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under fixed family, subfamily and
                        // page labels.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(selectedItem.CATNO, "Automation", "Soft Starters", "Soft Starters Acc");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                FrameMCD.IsVisible = true;
            }


        }
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label set in lstCount_PropertyChanged picks the branch: Explore for any
                // count other than 1, and otherwise the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    // These Cart objects are only passed to the explore page; nothing is written
                    // to the cart database here.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    foreach (var item in filteredAutomation_SoftStarters)
                    {
                        objcart = new Cart();
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "Soft Starters";
                        objcart.Family = "Automation";
                        // QuantityLabel holds the stepper value as text; text that Convert.ToInt32
                        // cannot read makes it throw, and the catch then skips the navigation.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, "Soft Starters Acc"));
                }
                else
                {
                    // Shows the popup and dims and disables the page behind it until a cancel or a
                    // successful add restores it.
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
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on every property change of the label, not only Text, so it simply re-reads the
            // current text each time.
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
        /// Copying the tapped name into the entry fires ProjectSelectEntry_TextChanged, which then
        /// finds an exact match and leaves the list hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lstPattern = new List<string>();
                // Both sides are lower-cased, so matching ignores letter case. An exact match
                // leaves the list and error label as they are; otherwise typing "pla" lists every
                // name containing it, such as "Plant A".
                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lstPattern = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (count > 0)
                {

                }
                else
                {
                    if (lstPattern.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.ItemsSource = lstPattern;
                    }
                    else
                    {
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text shows the error and hides the list. This overrides the branch
                    // above, because "" is contained in every name.
                    if (ProjectSelectEntry.Text == "")
                    {
                        errorProjectSelectEntry.IsVisible = true;
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            else
            {
                // With no suggestion list, as when the cart was empty at construction, only the
                // error label is hidden.
                errorProjectSelectEntry.IsVisible = false;
            }
        }


        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Follows the same exact-match, substring and empty-text rules as
            // ProjectSelectEntry_TextChanged, applied to section names.
            if (lstStrSectionName != null)
            {
                List<string> lstPattern = new List<string>();
                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstPattern = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {

                }
                else
                {
                    if (lstPattern.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstPattern;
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
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Copying the name into the entry fires SelectSectionEntry_TextChanged, which finds
            // the exact match and leaves the list hidden.
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        #endregion
        #region ButtonEvents
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {

                // Validation reads discountValue, not the entry text, so it relies on
                // xDiscount_TextChanged having run for the current text.
                if (ValidateFieldsInput())
                {
                    Cart objCartmodel = new Cart();
                    // Only rows with status false count as being in the cart, the same rule the
                    // badge count below uses.
                    List<Cart> lstCart_filter = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses only the first filtered row and needs an exact,
                    // case-sensitive match on catalogue number, project and section. With no
                    // filtered rows this line throws, and the catch ends the handler without
                    // adding anything.
                    var CatNo = filteredAutomation_SoftStarters.FirstOrDefault().CATNO;
                    var foundItem = lstCart_filter.Find(s => s.CATNO.Equals(CatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var item in filteredAutomation_SoftStarters)
                        {
                            objCartmodel.CATNO = item.CATNO;
                            objCartmodel.Description = item.Description;
                            objCartmodel.MRP = item.MRP;
                            objCartmodel.Features = item.Features;
                            objCartmodel.ItemAddedDate = DateTime.Now;
                            objCartmodel.SubFamily = "Soft Starters";
                            objCartmodel.Family = "Automation";
                            objCartmodel.ProjectName = ProjectSelectEntry.Text;
                            objCartmodel.SectionName = SelectSectionEntry.Text;
                            objCartmodel.IsSavedToServer = false;
                            objCartmodel.status = false;
                            objCartmodel.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCartmodel.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCartmodel);
                        }
                        // Closes the popup and re-enables the page; opacity returns to 0.9 here,
                        // while cancel sets it back to 1.0.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of status-false cart rows on the first
                        // toolbar item only, and is skipped when the page has no toolbar items.
                        var cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{cartcounts}", Color.DarkRed, Color.White);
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
        /// <summary>
        /// Checks the project name, then the section name, then the discount range from 0 up to but
        /// not including 100, and stops at the first failure, so only one error shows. For example,
        /// 99.5 passes, while 100 and the -1 set for non-numeric text fail.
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
                // An empty list, from an empty table or a failed constructor, shows a warning and
                // pops the page; neither call is awaited, so the pop starts while the alert is
                // still open.
                if (lstAutomation_SoftStarters == null || lstAutomation_SoftStarters.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Soft Starters", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Refreshes the badge each time the page appears, so cart changes made on
                    // other pages show here.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        //method to update cart count in toolbar
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{cartcounts}", Color.DarkRed, Color.White);
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the popup without saving anything and restores full opacity and input.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Whole stepper values print without a decimal part, e.g. 3.0 becomes "3", which
            // Convert.ToInt32 later reads back.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        #endregion
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is a single number. Other
                // text sets discountValue out of range, so validation refuses it.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // For example, "12.5" gives 12.5 and hides the error, while "100" or "-3"
                        // show it; this is the same range ValidateFieldsInput enforces.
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


    }
}
