/*
 * Loads every reactor row once and narrows it through four linked pickers (category, voltage,
 * tuning percentage, KVAr). The current subset is kept in filteredReactorList and its size in
 * lstCount. Any change to the count label's properties sets the action label: a count of "1"
 * offers adding to cart, and any other count offers Explore, which hands the matching rows on as
 * cart-shaped items. Adding goes through a popup for project, section, quantity and discount.
 * ValidateFieldsInput gates the add, open cart rows with the same catalogue number, project and
 * section block it, and the toolbar badge is then recounted from open cart rows.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using GarsaNia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReactorView : ContentPage
    {
        /// <summary>
        /// Current subset of lstReactor. Every picker handler rebuilds it from the full list, and
        /// the Explore and add-to-cart actions read it.
        /// </summary>
        public List<Reactor> filteredReactorList = new List<Reactor>();
        /// <summary>
        /// Set only by xDiscount_TextChanged: 0 for empty text, the parsed number for numeric text,
        /// and -1 for anything else. ValidateFieldsInput then rejects anything outside 0 to below
        /// 100.
        /// </summary>
        public decimal discountValue;
        private List<Reactor> lstReactor = new List<Reactor>();
        private ReactorDB objReactorDB = new ReactorDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        public List<string> lststrSubFamily { get; set; }
        /// <summary>
        /// Left null when the cart is empty, and the two suggestion TextChanged handlers then do
        /// nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public ReactorView()
        {
            InitializeComponent();
            // Popup and bar sizes are fractions of the screen, e.g. a popup 0.8 of the width and
            // 0.5 of the height.
            this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            this.FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            this.btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.Gridmain.HeightRequest = App.Screen_Height;
            this.mainStack.HeightRequest = App.Screen_Height;
            this.SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            this.ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            this.StackSubmit.WidthRequest = App.Screen_Width;
            this.exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            this.LabelText.WidthRequest = App.Screen_Width * 0.7;

            // The only database read of reactors. Every filter starts from this list, not from the
            // previous subset.
            lstReactor = objReactorDB.GetReactors().ToList();
            // Distinct keeps first-seen order in LINQ to Objects, so the padded sort order
            // survives de-duplication.
            lststrSubFamily = lstReactor.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // Both fields point at the same list until the first picker choice replaces
            // filteredReactorList.
            filteredReactorList = lstReactor;
            // Setting the text raises lstCount_PropertyChanged, which sets the action label's text
            // from the count.
            lstCount.Text = lstReactor.Count().ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section suggestions: the cart's names and the saved selections, when the cart has rows.
            if (lstcart.Count > 0)
            {
                var selections = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                lstStrProjectName = lstcart.Select(s => s.ProjectName).Concat(selections.Select(d => d.IdProjectName)).Distinct().ToList();
                lstStrSectionName = lstcart.Select(s => s.SectionName).Concat(selections.Select(d => d.IdSectionName)).Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Set after the lists are filled, so bindings to this page see the loaded values.
            BindingContext = this;
        }

        /// <summary>
        /// Left-pads each run of digits to 10 characters so an ordinal string sort follows numeric
        /// order. For example "9A" becomes "0000000009A" and "10A" becomes "0000000010A", so 9A
        /// sorts first. Runs longer than 10 digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Re-reads the cart on each call and counts only rows whose status is false.
        /// </summary>
        public void UpdatePage()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            // The badge is attached to the first toolbar item, so a page with no toolbar items
            // skips it.
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                // With no reactor data the page alerts and pops itself. The return keeps the badge
                // refresh from running.
                if (lstReactor == null || lstReactor.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Reactor", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatePage();
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Category &gt; Voltage &gt; Tunning Percentage &gt; KVAr: each choice filters the full list by every
        /// picker up to it, fills and shows the next picker (a lone option is chosen by itself) and hides
        /// the later frames; the KVAr choice shows the product when one row matches.
        /// </summary>
        private void xCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Null selection, such as after ItemsSource is replaced, leaves the filter and
                // frames unchanged.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list, so changing category discards any voltage, percentage
                    // or KVAr chosen earlier.
                    filteredReactorList = lstReactor.Where(s => s.SubFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredReactorList.Count().ToString();
                    List<string> lststrVoltage = filteredReactorList.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xVoltage.ItemsSource = lststrVoltage;
                    this.FrameVoltage.IsVisible = true;
                    // Later frames are hidden so choices made under the old category stop showing.
                    this.FramePercentage.IsVisible = false;
                    this.FrameKVAr.IsVisible = false;
                    this.FrameMCD.IsVisible = false;
                    this.xRecommedProduct.IsVisible = false;
                    // Assigning SelectedItem raises xVoltage_SelectedIndexChanged, so a lone
                    // voltage continues the cascade with no tap.
                    if (lststrVoltage.Count == 1)
                    {
                        xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Reads the category from its picker rather than from filteredReactorList, so
                    // each step filters by every choice above it.
                    filteredReactorList = lstReactor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredReactorList.Count().ToString();
                    List<string> lststrPercentage = filteredReactorList.Select(s => s.TunningPercentage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    xPercentage.ItemsSource = lststrPercentage;
                    this.FramePercentage.IsVisible = true;
                    this.FrameKVAr.IsVisible = false;
                    this.FrameMCD.IsVisible = false;
                    this.xRecommedProduct.IsVisible = false;
                    if (lststrPercentage.Count == 1)
                    {
                        xPercentage.SelectedItem = lststrPercentage.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xPercentage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three earlier pickers plus this choice form the filter, e.g. category,
                    // 415 voltage and 7 percent together.
                    filteredReactorList = lstReactor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TunningPercentage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredReactorList.Count().ToString();
                    // Ratings are nullable doubles ordered numerically, so PadNumbers is not
                    // needed. Rows with no rating sort first.
                    List<double?> lststrKVAr = filteredReactorList.Select(s => s.RatingKVAr).OrderBy(s => s).Distinct().ToList();
                    xKVAr.ItemsSource = lststrKVAr;
                    this.FrameKVAr.IsVisible = true;
                    this.FrameMCD.IsVisible = false;
                    this.xRecommedProduct.IsVisible = false;
                    // A lone rating is chosen automatically, which raises
                    // xKVAr_SelectedIndexChanged.
                    if (lststrKVAr.Count == 1)
                    {
                        xKVAr.SelectedItem = lststrKVAr.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xKVAr_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The boxed double from the picker is converted and compared for exact
                    // equality with RatingKVAr.
                    filteredReactorList = lstReactor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.TunningPercentage.Equals(xPercentage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(selectedOption)).ToList();
                    lstCount.Text = filteredReactorList.Count().ToString();
                    // Product details show only for exactly one match. Two rows sharing all four
                    // values hide them.
                    if (filteredReactorList.Count == 1)
                    {
                        var item = filteredReactorList.First();
                        this.xCATNO.Text = item.CATNO;
                        this.xDescription.Text = item.Description;
                        this.xMRP.Text = item.MRP;
                        this.xFeatures.Text = item.Features;
                        this.xRecommedProduct.IsVisible = true;
                        this.FrameMCD.IsVisible = true;
                        // Records the viewed catalogue number under the PQS family and Reactor
                        // sub-family.
                        UserBrowsingData.FillData(item.CATNO, "PQS", "Reactor", null);
                    }
                    else
                    {
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text, set from the count, picks the branch. Any count other than 1
                // reads "Explore".
                if (LabelText.Text == "Explore")
                {
                    // Every matching row becomes a Cart item carrying the quantity currently shown
                    // in QuantityLabel.
                    var exploreItems = filteredReactorList.Select(item => new Cart { CATNO = item.CATNO, Description = item.Description, MRP = item.MRP, Features = item.Features, SubFamily = "Reactor", Family = "PQS", Quantity = Convert.ToInt32(QuantityLabel.Text) }).ToList();
                    Navigation.PushAsync(new SharedExploreItems(exploreItems, "ReactorView"));
                }
                else
                {
                    // The main stack is disabled and dimmed to 0.1 while the popup is open, and
                    // btnCancel_Clicked restores it.
                    this.AbsoluteLay.IsVisible = true;
                    this.FramePopup.IsVisible = true;
                    this.mainStack.IsEnabled = false;
                    this.mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // For example a count of "1" gives "Add to Cart", while "0" or "12" gives
                // "Explore".
                LabelText.Text = lstCount.Text == "1" ? "Add to Cart" : "Explore";
            }
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                errorProjectSelectEntry.IsVisible = false;
                // Case-insensitive substring match against the cart and saved-selection project
                // names.
                var projects = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                ProjectNameList.ItemsSource = projects;
                // The list shows only for non-empty text with at least one match.
                ProjectNameList.IsVisible = projects.Count > 0 && ProjectSelectEntry.Text != "";
            }
        }
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                errorSelectionSelectEntry.IsVisible = false;
                var sections = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                SectionNameList.ItemsSource = sections;
                SectionNameList.IsVisible = sections.Count > 0 && SelectSectionEntry.Text != "";
            }
        }
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the text raises ProjectSelectEntry_TextChanged, which may show the list
            // again. The next line hides it, so the order matters.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // As with projects, the TextChanged refilter runs first and this handler then hides
            // the list.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // QuantityLabel is the quantity source for Explore items and new cart rows.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = 1;
        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    // The popup opens only when the action label reads "Add to Cart", which is
                    // when exactly one row matched.
                    var item = filteredReactorList.FirstOrDefault();
                    // Re-read from the database so rows added since the page opened are counted as
                    // duplicates.
                    var lstitems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // A duplicate needs the same catalogue number, project and section. The same
                    // item under a different section is added as a new row.
                    if (lstitems.Find(s => s.CATNO.Equals(item.CATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    // New rows start with status false and are marked as not yet saved to the
                    // server.
                    var objCart = new Cart { CATNO = item.CATNO, Description = item.Description, MRP = item.MRP, Features = item.Features, Family = "PQS", SubFamily = "Reactor", ItemAddedDate = DateTime.Now, ProjectName = ProjectSelectEntry.Text, SectionName = SelectSectionEntry.Text, IsSavedToServer = false, status = false, Quantity = Convert.ToInt32(QuantityLabel.Text) };
                    // Empty discount text leaves DiscountPercentage unset. Otherwise validation
                    // has already required numeric text from 0 to below 100.
                    if (!string.IsNullOrEmpty(xDiscount.Text))
                    {
                        objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                    }
                    objCartDB.AddToCart(objCart);
                    this.AbsoluteLay.IsVisible = false;
                    this.mainStack.IsEnabled = true;
                    this.mainStack.Opacity = 0.9;
                    // Recounts open rows so the badge includes the item just added.
                    lstcart = objCartDB.GetCartlist().ToList();
                    var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty text means no discount and clears the error.
                if (string.IsNullOrEmpty(xDiscount.Text))
                {
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
                else if (Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$"))
                {
                    // For example "12.5" gives 12.5 and no error, while "100" or "-3" parse but
                    // show the error.
                    discountValue = Convert.ToDecimal(xDiscount.Text);
                    errorDiscountLabel.IsVisible = discountValue < 0 || discountValue >= 100;
                }
                else
                {
                    // Non-numeric text such as "5%" stores -1, so ValidateFieldsInput refuses it.
                    discountValue = -1;
                    errorDiscountLabel.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        public bool ValidateFieldsInput()
        {
            // All three errors are cleared first, so only the first failing check below shows its
            // message.
            errorProjectSelectEntry.IsVisible = errorSelectionSelectEntry.IsVisible = errorDiscountLabel.IsVisible = false;
            if (string.IsNullOrEmpty(ProjectSelectEntry.Text))
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (string.IsNullOrEmpty(SelectSectionEntry.Text))
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // Rejects the -1 marker and any value outside 0 to below 100, e.g. 99.9 passes and 100
            // fails.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            return true;
        }
    }
}
