/*
 * Lets the user pick an HMI automation product by type, then size, and either browse the matching
 * rows or add the single match to a cart under a project and section name. The constructor loads
 * every HMI row once into lstAutomation_HMI and, when the cart already has rows, fills the project
 * and section suggestion lists. From then on the type and size pickers narrow
 * filteredAutomation_HMI and write its count to lstCount, and lstCount_PropertyChanged turns that
 * count into either an Explore or an Add to Cart action. Adding to the cart goes through a popup:
 * ValidateFieldsInput must pass, and discountValue, kept up to date by xDiscount_TextChanged, must
 * be in range before any row is written. After each add, and again each time the page appears, the
 * cart badge is set to the number of cart rows whose status is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Automation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HMIView : ContentPage
    {
        /// <summary>
        /// Parsed discount, written only by xDiscount_TextChanged. It is set to -1 for non-numeric
        /// text so that ValidateFieldsInput rejects it.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when a project suggestion is tapped.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        /// <summary>
        /// Set to true when a section suggestion is tapped.
        /// </summary>
        public bool isSelectedfromSectionList = false;
        #region Object Declaration
        /// <summary>
        /// Distinct HMI types in natural-number order; it feeds the type picker through the page
        /// binding.
        /// </summary>
        public List<string> lstType { get; set; }
        /// <summary>
        /// Distinct sizes for the selected type, rebuilt each time the type changes.
        /// </summary>
        public List<string> lstSize { get; set; }
        /// <summary>
        /// Set only when exactly one type exists, so the picker can start on it.
        /// </summary>
        public string FirstItem { get; set; }
        /// <summary>
        /// Project suggestions: names from the cart merged with names from the price-list selection
        /// table.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// Section suggestions, built the same way as the project list.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Rows matching the current type and size choice. It starts as the full list, and Explore
        /// and Add to Cart act on every row in it.
        /// </summary>
        public List<Automation_HMI> filteredAutomation_HMI = new List<Automation_HMI>();
        /// <summary>
        /// Full HMI table, loaded once in the constructor and never filtered in place.
        /// </summary>
        List<Automation_HMI> lstAutomation_HMI = new List<Automation_HMI>();
        HMLDB objHMLDB = new HMLDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        #endregion
        public HMIView()
        {
            InitializeComponent();
            try
            {
                // Popup and footer sizes are fractions of the screen size, for example 80% of the
                // width and 50% of the height for the popup frame.
                StackSubmit.HeightRequest = (ScreenheightWidth.Instance.GetScreenHeight()) * (0.07);
                FramePopup.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth()) * (0.8);
                FramePopup.HeightRequest = (ScreenheightWidth.Instance.GetScreenHeight()) * (0.50);
                btnokayAddtoCart.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth()) * (0.20);
                btnCancel.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth()) * (0.20);

                this.Gridmain.HeightRequest = App.Screen_Height;
                this.mainStack.HeightRequest = App.Screen_Height;
                this.SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                this.ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                this.StackSubmit.WidthRequest = App.Screen_Width;
                this.exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                this.LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstAutomation_HMI = objHMLDB.GetAutomation_HMIList().ToList();
                // Types are ordered by their padded form, so "7" sorts before "10" instead of
                // after it.
                lstType = lstAutomation_HMI.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With a single type there is nothing to choose, so it is exposed as FirstItem.
                if (lstType.Count == 1)
                {
                    this.FirstItem = lstType.FirstOrDefault();
                }
                // This is the same list object as lstAutomation_HMI, not a copy. That holds until
                // a picker handler assigns a new filtered list.
                filteredAutomation_HMI = lstAutomation_HMI;
                lstCount.Text = lstAutomation_HMI.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are built only when the cart holds at least one row; otherwise
                // they stay null and the text handlers skip their filtering.
                if (lstcart.Count > 0)
                {

                    #region On Page Load to populate Project Name and Selection Name
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Cart names come first, price-list names are appended, and Distinct then
                    // drops repeats, so each name is offered once.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                    #endregion
                }
                // The page binds to itself so XAML can read lstType, FirstItem and the other
                // public properties.
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so that text comparison follows numeric
        /// order. For example, "HMI 7" becomes "HMI 0000000007" and "HMI 10" becomes "HMI
        /// 0000000010", so the first sorts before the second.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// Runs when the type picker changes. It narrows the rows to that type, offers its sizes
        /// and hides the detail panels until a size is chosen.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem; // getting now the real value
                // Counts matching rows, not distinct sizes. For example, two rows of the same size
                // give "2" even though the size list has one entry.
                lstCount.Text = lstAutomation_HMI.Where(s => s.Type.Equals(selectedOption)).Select(s=>s.Size).ToList().Count.ToString();
               
                lstSize = lstAutomation_HMI.Where(s => s.Type.Equals(selectedOption)).Select(s => s.Size).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // Resets the filter to type only, which discards any earlier size choice.
                filteredAutomation_HMI = lstAutomation_HMI.Where(s => s.Type.Equals(selectedOption)).ToList();

                if (lstSize!=null && lstSize.Count>0)
                {
                    xSize.ItemsSource = lstSize;
                    FrameSize.IsVisible = true;
                    FrameMCD.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    // A type with one size gets that size selected automatically, so the user does
                    // not have to pick it.
                    if (lstSize.Count==1)
                    {
                        xSize.SelectedItem = lstSize.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {

                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

       

        /// <summary>
        /// Runs when the size picker changes. It filters by both the type and the size, and shows
        /// product details only when exactly one row matches.
        /// </summary>
        private void xSize_SelectedIndexChanged(object sender, EventArgs e)
        {

            var selectedOption = (sender as Picker).SelectedItem; // getting now the real value
            // A cleared size selection arrives as null, for example when the size list is
            // replaced. In that case the detail frame is only made visible.
            if (selectedOption != null)
            {
                try
                {
                    // Compares the type as an object against the type picker's current item and
                    // the size as a string. An unselected type therefore matches no rows.
                    filteredAutomation_HMI = lstAutomation_HMI.Where(s => s.Type.Equals(xType.SelectedItem) && s.Size == selectedOption.ToString()).ToList();
                    lstCount.Text = filteredAutomation_HMI.Count().ToString();
                    // Only a unique row has a single description, catalogue number, price and
                    // feature set to show. With any other count the detail frames are hidden.
                    if (filteredAutomation_HMI.Count == 1)
                    {
                        var firstElement = filteredAutomation_HMI.FirstOrDefault();
                        xDescription.Text = firstElement.Description;
                        xCATNO.Text = firstElement.CATNO;
                        xMRP.Text = firstElement.MRP;
                        FrameMCD.IsVisible = true;
                        xFeatures.Text = firstElement.Features;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under the "Automation" / "HMI"
                        // category.
                        UserBrowsingData.FillData(firstElement.CATNO, "Automation", "HMI", null);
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

                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

                }
            }
            else
            {
                FrameMCD.IsVisible = true;
            }
        }
        /// <summary>
        /// Handles taps on the footer. The footer label text, set by lstCount_PropertyChanged,
        /// decides between browsing all filtered rows and opening the add-to-cart popup.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore") // Explore
                {
                    List<Cart> lstItems = new List<Cart>();
                    Cart item = null;
                    // Builds one cart-shaped item per filtered row so the explore page can show
                    // them. Nothing is written to the cart database here.
                    foreach (var SingleData in filteredAutomation_HMI)
                    {
                        item = new Cart();
                        item.CATNO = SingleData.CATNO;
                        item.Description = SingleData.Description;
                        item.MRP = SingleData.MRP;
                        item.Features = SingleData.Features;
                        item.SubFamily = "HML";
                        item.Family = "Automation";
                        // Quantity comes from the label the stepper writes. Text that does not
                        // parse as an integer throws, and the catch below logs it.
                        item.Quantity = Convert.ToInt32(this.QuantityLabel.Text);
                        lstItems.Add(item);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstItems,""));
                }
                else // Add to Cart
                {
                    // Shows the popup and dims and disables the main stack, so the page behind
                    // cannot be used until OK or Cancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;                   
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {

                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }


        }

        /// <summary>
        /// Turns the row count into the footer action. Exactly "1" means a single product that can
        /// be added; any other text, including "0", means Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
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
            catch (Exception ex)
            {

                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Copies the tapped suggestion into the entry and hides the list. The entry's TextChanged
        /// handler then sees an exact match and returns early.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters project suggestions as the user types, ignoring case. For example, "ab" against
        /// ["Abc", "Lab", "Xy"] shows "Abc" and "Lab".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                var lstToPopulateProjectName = new List<string>();
                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lstToPopulateProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact match, ignoring case, returns at once and leaves the list and error
                // label as they were.
                if (count > 0)
                {
                    return;
                }
                else if (lstToPopulateProjectName.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstToPopulateProjectName;

                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains. This check then hides the list
                // and shows the error instead.
                if (string.Equals(ProjectSelectEntry.Text, ""))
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
        /// Does the same for section names what ProjectSelectEntry_TextChanged does for project
        /// names: an exact match returns early, partial matches fill the list, and empty text shows
        /// the error.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (lstStrSectionName != null)
            {
                var lstToPopulateSectionName = new List<string>();
                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstToPopulateSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (lstToPopulateSectionName.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstToPopulateSectionName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                if (string.Equals(SelectSectionEntry.Text, ""))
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

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Writes the chosen product to the cart after validation, unless an open cart row already
        /// has the same catalogue number, project and section.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart item = new Cart();
                    // Only cart rows whose status is false are checked for duplicates, so rows
                    // with status true do not block a new add.
                    var getAllCartItems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // Takes the catalogue number of the first filtered row. An empty filter throws
                    // here, and the catch below logs it.
                    objCatNo = filteredAutomation_HMI.FirstOrDefault().CATNO;
                    var Duplicate = getAllCartItems.Find(s=> s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (Duplicate != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart instance is filled and passed to AddToCart for each
                        // filtered row. When this runs, the footer action is Add to Cart, which
                        // needs a count of one.
                        foreach (var SingleData in filteredAutomation_HMI)
                        {
                            item.CATNO = SingleData.CATNO;
                            item.Description = SingleData.Description;
                            item.MRP = SingleData.MRP;
                            item.Features = SingleData.Features;
                            item.SubFamily = "HML";
                            item.ItemAddedDate = DateTime.Now;
                            item.Family = "Automation";
                            item.ProjectName = ProjectSelectEntry.Text;
                            item.SectionName = SelectSectionEntry.Text;
                            item.IsSavedToServer = false;
                            item.status = false;
                            item.Quantity = Convert.ToInt32(this.QuantityLabel.Text);

                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // An empty discount text fails the number conversion, and the
                                // catch below then skips the add.
                                item.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(item);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        // After a successful add the popup is hidden and the page is re-enabled at
                        // 0.9 opacity. The cart is then re-read so the badge shows the new count
                        // of open rows.
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }

            }
            catch (Exception ex)
            {

                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        /// <summary>
        /// Checks the project name first, then the section name, then the discount, and stops at
        /// the first failure with only that error label shown. For example, a discount of 100 fails
        /// and 99.5 passes.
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
                // Only the project and section error labels are cleared here. The discount error
                // label keeps whatever xDiscount_TextChanged last set.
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
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// With no HMI rows the page warns the user and pops itself off the navigation stack.
        /// Otherwise it refreshes the cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAutomation_HMI == null || lstAutomation_HMI.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in HMI", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {

                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }
        /// <summary>
        /// Counts cart rows whose status is false and sets that number as the badge on the first
        /// toolbar item. This step needs at least one toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without writing anything and restores the main stack at full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        /// <summary>
        /// QuantityLabel carries the stepper value as text. Explore and Add to Cart later parse it
        /// with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the discount entry: 0 when empty, the parsed number
        /// when numeric, and -1 when not numeric. The error label is shown for any value outside
        /// [0, 100).
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is a single number counts as a
                // match.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                // A numeric entry such as "12.5" is parsed and checked against the range. A value
                // such as "-3" parses but is out of range, and "abc" or "12." fail the pattern.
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
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
