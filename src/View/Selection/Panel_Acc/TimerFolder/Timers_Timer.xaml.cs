/*
 * Drives a cascading product finder for timers: the constructor loads every timer row from the
 * local database, and five chained pickers (product family, function, deep family, timing range,
 * output) each refilter that full list by their own choice and every choice above it. Each picker
 * handler writes the match count into lstCount. Its change handler switches the action label
 * between "Explore" and "Add to Cart". Exploring passes the filtered rows to a shared list page.
 * Adding opens a popup that validates project, section and discount, checks the unsaved cart for a
 * duplicate, writes to the cart database and refreshes the toolbar badge.
 */
using CyleRa.CommonUtlity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaNix.ViewModels;
using System.Reflection;
using CyleRa.DatabaseSqlLite;
using Plugin.DeviceInfo;
using Plugin.LatestVersion;
using Plugin.Permissions.Abstractions;
using Plugin.Share;
using Plugin.Share.Abstractions;

using Renci.SshNet;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DLToolkit.Forms.Controls;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.PannelAcc_Model.Timers;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB;

namespace CyleRa.View.Selection.Panel_Acc.TimerFolder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Timers_Timer : ContentPage
    {
        /// <summary>
        /// Discount from the discount box, kept current by xDiscount_TextChanged and checked by
        /// ValidateFieldsInput; it stays 0 until the user types, and non-numeric text sets it to
        /// -1.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when a project suggestion is tapped rather than typed.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        /// <summary>
        /// Distinct product families, sorted with PadNumbers so embedded numbers compare by value.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFunction { get; set; }
        /// <summary>
        /// Holds the product family only when exactly one exists.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lstDeepFamily { get; set; }
        public List<string> lstTimingRange { get; set; }
        public List<string> lstOutput { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Project suggestions: the cart's project names merged with the price-list selection's
        /// project names, without repeats; left null when the cart is empty at construction.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// Section suggestions, built the same way as lstStrProjectName and likewise null when the
        /// cart starts empty.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }


        /// <summary>
        /// Rows matching the current picker choices; starts as the full list and is replaced by a
        /// new list on each picker change, so the loaded list itself is never filtered in place.
        /// </summary>
        public List<TimersModel> filteredTimersModel = new List<TimersModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Every timer row, loaded once in the constructor; each picker handler filters from this
        /// list, not from the previous result.
        /// </summary>
        List<TimersModel> lstTimersModel = new List<TimersModel>();
        private PannelAcc_TimersDB objPannelAcc_TimersDB = new PannelAcc_TimersDB();

        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Sizes the layout from screen dimensions, loads the timer rows and builds suggestion
        /// lists, then makes the page its own binding context; any failure is logged and the page
        /// still opens.
        /// </summary>
        public Timers_Timer()
        {
            InitializeComponent();

            try
            {
                // The submit bar takes 7% of the screen height; the popup takes 80% of the width
                // and 50% of the height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstTimersModel = objPannelAcc_TimersDB.GetTimersList().ToList();

                lstProduct = lstTimersModel.Select(s => s.ProductFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                // With one family there is nothing to choose, so it is kept in SingleItem.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }

                // Before any choice is made the count and Explore cover every row.
                filteredTimersModel = lstTimersModel;
                // Setting the text raises lstCount_PropertyChanged, which sets the action label
                // for this starting count.
                lstCount.Text = lstTimersModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();

                // Suggestion lists are built only when the cart already has rows; otherwise they
                // stay null and both search handlers return without showing suggestions.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first, then price-list names; Distinct drops any name
                    // present in both sources.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;

                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Makes the page's public properties available to bindings declared in the page's
                // XAML.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Logs the page type name, message, stack trace and inner exception text; the
                // exception is not rethrown.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters so string sorting follows numeric order,
        /// e.g. "T2" becomes "T0000000002" and "T10" becomes "T0000000010", so T2 sorts first. Runs
        /// already longer than ten digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page on top of this one; the push is not awaited.
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// First step of the cascade: filters by product family, fills the function picker, and
        /// hides every frame below it so stale choices from an earlier path are not shown.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Equals with the picker's object matches only when the selected item is a
                    // string equal to the family.
                    filteredTimersModel = (lstTimersModel.Where(s => s.ProductFamily.Equals(selectedOption))).ToList();
                    lstCount.Text = filteredTimersModel.Count.ToString();

                    // Sorted with PadNumbers, then duplicates removed, to give the function
                    // choices.
                    lstFunction = filteredTimersModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunction != null && lstFunction.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunction;

                        FrameDeepFamily.IsVisible = false;
                        FrameTimingRange.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // The product picker is hidden when it offers a single family, since it
                        // cannot be changed.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        // A single function is selected automatically; setting SelectedItem raises
                        // the function picker's SelectedIndexChanged, which continues the cascade
                        // without a tap.
                        if (lstFunction.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second step: matches the chosen function within the chosen product family, then offers
        /// deep families and hides the later frames.
        /// </summary>
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list again by both choices rather than narrowing the
                    // previous result, so re-picking an upper level always starts from all rows.
                    filteredTimersModel = (lstTimersModel.Where(s => s.Functions.Equals(selectedOption) && s.ProductFamily.Equals(xProduct.SelectedItem))).ToList();
                    lstCount.Text = filteredTimersModel.Count.ToString();

                    lstDeepFamily = filteredTimersModel.Select(s => s.DeepFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstDeepFamily != null && lstDeepFamily.Count > 0)
                    {
                        FrameDeepFamily.IsVisible = true;
                        xDeepFamily.ItemsSource = lstDeepFamily;

                        FrameTimingRange.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With one deep family, selecting it triggers the next step straight away.
                        if (lstDeepFamily.Count == 1)
                        {
                            xDeepFamily.SelectedItem = lstDeepFamily.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step: matches deep family, function and product family, then offers timing ranges.
        /// </summary>
        private void xDeepFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredTimersModel = (lstTimersModel.Where(s => s.DeepFamily.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem))).ToList();
                    lstCount.Text = filteredTimersModel.Count.ToString();

                    lstTimingRange = filteredTimersModel.Select(s => s.TimingRange).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstTimingRange != null && lstTimingRange.Count > 0)
                    {
                        FrameTimingRange.IsVisible = true;
                        xTimingRange.ItemsSource = lstTimingRange;

                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A lone timing range is selected at once, moving the cascade on to the
                        // output step.
                        if (lstTimingRange.Count == 1)
                        {
                            xTimingRange.SelectedItem = lstTimingRange.FirstOrDefault();
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fourth step: matches all four choices above and offers the output options.
        /// </summary>
        private void xTimingRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredTimersModel = (lstTimersModel.Where(s => s.TimingRange.Equals(selectedOption) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem))).ToList();
                    lstCount.Text = filteredTimersModel.Count.ToString();

                    lstOutput = filteredTimersModel.Select(s => s.Output).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstOutput != null && lstOutput.Count > 0)
                    {
                        FrameOutput.IsVisible = true;
                        xOutput.ItemsSource = lstOutput;

                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single output is chosen automatically, which runs
                        // xOutput_SelectedIndexChanged and can show the product details without
                        // further taps.
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last step: filters by all five choices. Details are shown only when exactly one row
        /// matches; otherwise the detail frame and recommendation are hidden.
        /// </summary>
        private void xOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem != null)
            {
                try
                {
                    // Reads every choice from the pickers themselves, so it relies on each upper
                    // picker still holding its selection.
                    filteredTimersModel = (lstTimersModel.Where(s => s.Output.Equals(xOutput.SelectedItem) && s.TimingRange.Equals(xTimingRange.SelectedItem) && s.DeepFamily.Equals(xDeepFamily.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem))).ToList();
                    lstCount.Text = filteredTimersModel.Count().ToString();

                    // Exactly one match identifies a single catalogue item, e.g. five choices
                    // leaving one row shows its description, price and catalogue number.
                    if (filteredTimersModel.Count == 1)
                    {
                        TimersModel model = filteredTimersModel.FirstOrDefault();
                        xDescription.Text = model.Description;
                        xMRP.Text = model.MRP.ToString();
                        xCATNO.Text = model.CATNO;
                        // TrimEnd drops trailing whitespace from the stored features text before
                        // display.
                        xFeatures.Text = model.Features.TrimEnd();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number under fixed family and subfamily
                        // labels.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(model.CATNO, "Panel Accessories", "Timers", "Timers");

                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        /// <summary>
        /// Acts on the label text: "Explore" opens a list of every filtered row, and any other text
        /// opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // Builds Cart objects only for the explore page, nothing is stored here; each
                    // carries the quantity from QuantityLabel, parsed with Convert.ToInt32.
                    List<Cart> lst = new List<Cart>();

                    Cart _model = null;

                    foreach (var model in filteredTimersModel)
                    {
                        _model = new Cart();
                        _model.CATNO = model.CATNO;
                        _model.Description = model.Description;
                        _model.MRP = model.MRP;
                        _model.Features = model.Features;
                        _model.SubFamily = "Timers";
                        _model.Family = "Panel Accessories";
                        _model.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lst.Add(_model);
                    }

                    // Hands the built list and the "Timers" title to the shared explore page; the
                    // push is not awaited.
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lst, "Timers"));
                }
                else
                {
                    // Shows the popup and disables and dims the main layout so it cannot be used
                    // behind it; btnCancel_Clicked and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of lstCount. A count of exactly "1" means one item is
        /// identified and can be added, and any other count, including "0", shows Explore.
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
        /// Filters project suggestions by a case-insensitive substring match on the typed text,
        /// e.g. "bui" matches "Building A". Does nothing while the suggestion list is null.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // Typing clears any earlier "enter the project name" error.
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> selectionSearchEntry = new List<string>();

                    selectionSearchEntry = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (selectionSearchEntry.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = selectionSearchEntry;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An empty box hides the list even though every name contains the empty string
                    // and would otherwise be shown.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }

                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting Text raises ProjectSelectEntry_TextChanged, which shows the list again because
        /// the tapped name matches itself; hiding the list must come after that assignment.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Same filtering as the project search, applied to section names against
        /// SelectSectionEntry.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> selectionSearchEntry = new List<string>();

                    selectionSearchEntry = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (selectionSearchEntry.Count() > 0)
                    {
                        SectionNameList.ItemsSource = selectionSearchEntry;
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
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// As with the project list, the text is set before the list is hidden, because the text
        /// change makes the list visible again.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Validates the popup, refuses an item already in the unsaved cart for the same project
        /// and section, otherwise writes the filtered rows to the cart, closes the popup and
        /// updates the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only unsaved cart rows (status false) count when checking for a duplicate.
                    var list = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // Uses the first filtered row's catalogue number.
                    string objCatNo = filteredTimersModel.FirstOrDefault().CATNO;

                    // A duplicate needs the same catalogue number, project name and section name;
                    // the same item under another project or section is added as a new row.
                    var cartitem = list.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (cartitem != null)
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");

                    }
                    else
                    {

                        // A single Cart instance is filled and passed to AddToCart on each pass;
                        // with one filtered row this writes one cart row.
                        foreach (var model in filteredTimersModel)
                        {
                            cart.CATNO = model.CATNO;
                            cart.Description = model.Description;
                            cart.MRP = model.MRP;
                            cart.Features = model.Features;
                            cart.SubFamily = "Timers";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            // Quantity comes from the label that StepperQty_ValueChanged keeps in
                            // step with the stepper.
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // With an empty discount box DiscountPercentage is left at its
                            // default.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }

                        // Hides the overlay and re-enables the main layout so the page can be used
                        // again.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of unsaved cart rows, e.g. three unsaved rows
                        // show "3".
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is placed on the first toolbar item, so it is skipped when the
                        // page has none.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", count), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
                        }

                        DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks in a fixed order (project, then section, then discount), showing only the first
        /// error found and hiding the ones before it. The discount must lie in [0, 100): 99.5
        /// passes, while 100 and the -1 set for non-numeric text fail.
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
            else if ((discountValue < 0) || (discountValue >= 100))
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
        /// Leaves the page at once when no timer rows were loaded; otherwise refreshes the cart
        /// badge each time the page appears, so rows added on other pages are counted.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstTimersModel == null || lstTimersModel.Count == 0)
                {
                    // Neither the alert nor the pop is awaited, so both calls are made in turn.
                    DisplayAlert("Warning", "No Data in Timers", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Recounts unsaved cart rows from the database and shows the count on the first toolbar
        /// item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 milliseconds before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", count), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without saving and restores the main layout's full opacity and input.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Copies the stepper value into QuantityLabel, which the explore and add-to-cart handlers
        /// parse with Convert.ToInt32; a value of 3 gives "3".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsMatch succeeds only if the whole text is a number. Any other text marks
                // discountValue as out of range, so validation refuses it.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                // Example: "12.5" gives 12.5 and hides the error; "150" or "-5" parse but fall
                // outside [0, 100) and show it; "abc" fails the pattern.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // Convert.ToDecimal runs only after the pattern check, so text that is not
                        // a number never reaches it here.
                        discountValue = Convert.ToDecimal(xDiscount.Text);

                        if ((discountValue < 0) || (discountValue >= 100))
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
                        // -1 is below the allowed range, so ValidateFieldsInput rejects the popup
                        // until the text is corrected.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty box hides the error and resets discountValue.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
