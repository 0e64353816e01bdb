/*
 * Lets the user narrow a locally stored list of agricultural timer products, first by product and
 * then by on-delay time, and then either browse the matches or add a single match to the cart. The
 * constructor loads all timer records and the cart data once. The two picker handlers then replace
 * filteredAgriTimersModel, the subset every later action works on, and write its size into
 * lstCount. That count drives the bottom button: a count of one switches it to adding to cart
 * through a popup, and any other count opens the matches in an explore page. The popup checks the
 * project, section and discount fields before writing the item to the cart database and refreshing
 * the toolbar badge.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimersView : ContentPage
    {
        /// <summary>
        /// Last parsed discount, written by xDiscount_TextChanged and read by ValidateFieldsInput.
        /// It starts at 0, so an untouched discount field passes validation. Non-numeric text
        /// leaves it at -1, so validation fails.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Distinct product names, sorted with PadNumbers so that numbers inside names compare by
        /// value.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public string FirstItem { get; set; }
        /// <summary>
        /// Distinct on-delay times for the currently chosen product, rebuilt each time the product
        /// picker changes.
        /// </summary>
        public List<string> lstOnDelayTime { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Project names offered as suggestions: the cart's names merged with the price-list
        /// selection names. It stays null when the cart is empty, and the text-changed handler then
        /// skips suggestions.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        #region List/Bool/Object Initialization
        /// <summary>
        /// Every timer record, loaded once in the constructor. OnAppearing leaves the page when
        /// this is empty.
        /// </summary>
        public List<AgriTimersModel> lstAgriTimersModel = new List<AgriTimersModel>();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Current subset that the count label, explore and add-to-cart all use. It starts as the
        /// same list object as lstAgriTimersModel, and each picker change replaces it with a new
        /// list.
        /// </summary>
        public List<AgriTimersModel> filteredAgriTimersModel = new List<AgriTimersModel>();
        public AgriTimersDB objAgriTimersDB = new AgriTimersDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        #endregion
        public TimersView()
        {
            InitializeComponent();
            try
            {
                // Popup, button and list sizes are fractions of the screen size, for example a
                // 0.80 width share gives an 800-unit frame on a 1000-unit screen.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.80;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width; 
                exploreCounts.WidthRequest = App.Screen_Width * 0.20;
                LabelText.WidthRequest = App.Screen_Width * 0.70;
                lstAgriTimersModel = objAgriTimersDB.GetAgriTimersList().ToList();
                // OrderBy runs before Distinct, and LINQ's Distinct keeps the first occurrence in
                // order, so the result stays sorted. A null Product would make PadNumbers throw,
                // and the catch below would log it.
                lstProduct = lstAgriTimersModel.Select(s => s.Product).OrderBy(s=> PadNumbers(s)).Distinct().ToList();
                if (lstProduct.Count == 1)
                {
                    // FirstItem is set only when exactly one product exists, and stays null
                    // otherwise.
                    FirstItem = lstProduct.FirstOrDefault();
                }               
                filteredAgriTimersModel = lstAgriTimersModel;    
                // Writing the total count here shows the full record count before any filter is
                // applied.
                lstCount.Text = lstAgriTimersModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are built only when the cart already has rows. Otherwise both
                // name lists stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // The cart's names come first and the price-list names are appended. Distinct
                    // then removes repeats, keeping the first spelling seen, for example cart
                    // ["A"] plus list ["B","A"] gives ["A","B"].
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // BindingContext is set after the lists are filled, so bindings against this page
                // read populated values.
                BindingContext = this;
            }
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so that string ordering matches numeric
        /// ordering. For example, "Timer 2" becomes "Timer 0000000002" and "Timer 10" becomes
        /// "Timer 0000000010", so 2 sorts before 10. The padded value is used only as a sort key,
        /// and the displayed strings are unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Runs when a product is picked. It resets the filter to that product alone and rebuilds
        /// the delay-time picker from the matching rows.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // Filtering starts from the full list rather than the previous subset, so changing
                // the product discards any earlier delay-time filter.
                filteredAgriTimersModel = lstAgriTimersModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                lstCount.Text = filteredAgriTimersModel.Count.ToString();
                lstOnDelayTime = filteredAgriTimersModel.Select(s => s.On_Delay_Time).OrderBy(s=> PadNumbers(s)).Distinct().ToList();
                if (lstOnDelayTime.Count > 0 && lstOnDelayTime != null)
                {
                    xOnDelayTime.ItemsSource = lstOnDelayTime;
                    FrameOnDelayTime.IsVisible = true;
                    // The detail frame and the recommendation view are hidden until a delay time
                    // narrows the subset to one record.
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    if (lstOnDelayTime.Count == 1)
                    {
                        // With only one delay time available, it is selected automatically.
                        // Setting SelectedItem raises the delay-time picker's change handler,
                        // which then shows the single record if it is unique.
                        xOnDelayTime.SelectedItem = lstOnDelayTime.FirstOrDefault();
                    }
                }
            }
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Narrows the subset to rows that match both the chosen delay time and the product
        /// picker's current selection. It does nothing while no delay time is selected.
        /// </summary>
        private void xOnDelayTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    filteredAgriTimersModel = lstAgriTimersModel.Where(s => s.On_Delay_Time.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredAgriTimersModel.Count.ToString();
                    // Details are shown only for a unique match. For example, two catalog rows
                    // that share the same product and delay time keep the frame hidden, and the
                    // button stays on Explore.
                    if (filteredAgriTimersModel.Count == 1)
                    {
                        var filteredItem = filteredAgriTimersModel.FirstOrDefault();
                        xDescription.Text = filteredItem.Description;
                        xMRP.Text = filteredItem.MRP.ToString();
                        xCATNO.Text = filteredItem.CATNO;
                        xFeatures.Text = filteredItem.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalog number under the fixed family "Agri Products"
                        // and subfamily "Timers" each time a unique match is shown.
                        UserBrowsingData.FillData(filteredItem.CATNO, "Agri Products", "Timers");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception exception)
                {
                    string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
                }
            }
        }
        /// <summary>
        /// The bottom button does one of two things depending on LabelText, which
        /// lstCount_PropertyChanged keeps in step with the match count.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var exploreItems = new List<Cart>();
                    Cart objexplore = null;
                    // One Cart object is built for every record in the current subset. Each one
                    // carries the quantity shown at this moment, and Convert.ToInt32 throws, and
                    // the error is logged, if that label is not a whole number.
                    foreach (var item in filteredAgriTimersModel)
                    {
                        objexplore = new Cart();
                        objexplore.CATNO = item.CATNO;
                        objexplore.Description = item.Description;
                        objexplore.MRP = item.MRP;
                        objexplore.Features = item.Features;
                        objexplore.SubFamily = "Timers";
                        objexplore.Family = "Agri Products";
                        objexplore.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreItems.Add(objexplore);
                    }
                    Navigation.PushAsync(new SharedExploreItems(exploreItems));
                }
                else
                {
                    // The add-to-cart popup is shown as an overlay. The main stack is disabled and
                    // dimmed until btnokayAddtoCart or btnCancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.10;
                }
            }
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Keeps the button caption in step with the count. The exact text "1" means add to cart,
        /// and anything else, including "0", means explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // lstCount can be null if this runs while InitializeComponent is still loading the
                // XAML, before the field is set.
                if (lstCount != null)
                {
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
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Picking a suggestion copies it into the entry. That raises
        /// ProjectSelectEntry_TextChanged, which finds an exact match and returns, so the list
        /// stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Filters project suggestions as the user types, comparing without regard to case.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> projectNameList = new List<string>();
                // An exact match, ignoring case, ends the handler early and leaves the visibility
                // unchanged. For example, with names "Farm A" and "Farm B", typing "farm" lists
                // both, while "farm a" returns at once.
                int matchcount = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                projectNameList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (matchcount > 0)
                {
                    return;
                }
                if (projectNameList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = projectNameList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so this check runs last to hide
                // the list and show the error instead.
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
        /// Same suggestion logic as the project entry, applied to section names and their own list
        /// and error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> sectionList = new List<string>();
                int matchcount = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                sectionList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (matchcount > 0)
                {
                    return;
                }
                if (sectionList.Count() > 0)
                {
                    SectionNameList.ItemsSource = sectionList;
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
        /// Copies the tapped section into the entry, whose text-changed handler then returns on the
        /// exact match.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Adds the current match to the cart under the entered project and section. The popup
        /// opens only when the count reads 1, so the subset normally holds one record.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    var newitem = new Cart();
                    // Only pending cart rows, those with status false, count towards the duplicate
                    // check and the badge.
                    var lstData = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = filteredAgriTimersModel.FirstOrDefault().CATNO;
                    // A duplicate means the same catalog number under the same project and
                    // section, compared with case. The same item under another section is added as
                    // a new row.
                    var foundItem = lstData.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var item in filteredAgriTimersModel)
                        {
                            // The same Cart instance is refilled and passed to AddToCart on each
                            // pass, with every field set from the item and the popup inputs.
                            newitem.CATNO = item.CATNO;
                            newitem.Description = item.Description;
                            newitem.MRP = item.MRP;
                            newitem.Features = item.Features;
                            newitem.SubFamily = "Timers";
                            newitem.ItemAddedDate = DateTime.Now;
                            newitem.Family = "Agri Products";
                            newitem.ProjectName = ProjectSelectEntry.Text;
                            newitem.SectionName = SelectSectionEntry.Text;
                            newitem.IsSavedToServer = false;
                            newitem.status = false;
                            newitem.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount percentage is written only when the field holds text.
                            // An empty field leaves the Cart's default value.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                newitem.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(newitem);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of pending rows read back from the database
                        // after the insert.
                        int totalItemCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", totalItemCount),
                        Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                    }
                }
            }
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Checks the fields in a fixed order (project, section, then discount) and reports only
        /// the first failure, hiding the error labels for earlier fields. Any exception is logged
        /// and treated as invalid.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            try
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
                else if (discountValue < 0 || discountValue >= 100 )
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
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
            return false;
        }
        /// <summary>
        /// Leaves the page when no timer records were loaded. Otherwise it refreshes the cart badge
        /// each time the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAgriTimersModel == null || lstAgriTimersModel.Count == 0)
                {
                    // DisplayAlert is not awaited, so PopAsync runs straight after the alert is
                    // requested.
                    DisplayAlert("Warning", "No Data in Timers", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception)
            {
                // Unlike the other handlers, this one rethrows any exception instead of logging
                // it.
                throw;
            }
        }
        /// <summary>
        /// Recounts pending cart rows and writes the count onto the first toolbar item's badge, if
        /// the page has a toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int Cartcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // The calling thread is blocked for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", Cartcount),
                    Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Closes the popup without saving. Main-stack opacity returns to 1 here, while a
        /// successful add sets it to 0.9.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Mirrors the stepper value into QuantityLabel. Explore and add-to-cart later parse that
        /// label as an integer.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Parses the discount on every keystroke into discountValue, so validation does not need
        /// to parse the text again.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only a whole signed number passes. Other text
                // such as "5a" marks the discount invalid so validation refuses the add.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // For example, "12.5" gives 12.5 and hides the error, while "150" is
                        // parsed but shows the error because it is 100 or more.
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
                        // -1 stands for unparseable text because it falls below the lower bound
                        // that ValidateFieldsInput rejects.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field counts as no discount, which is valid.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception exception)
            {
                string method = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, method, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
    }
}
