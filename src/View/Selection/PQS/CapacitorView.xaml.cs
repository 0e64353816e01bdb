/*
 * Lets a user narrow a locally stored capacitor list with three cascading pickers (sub-family,
 * then voltage, then kVAr rating), and then either browse the matches or add a single match to the
 * cart under a project and section name. The constructor loads the capacitors and cart rows from
 * local databases and builds project and section suggestions. Each picker handler refilters the
 * full list from scratch, stores the result in filteredCapacitorList, writes its count to lstCount
 * and reveals the next step. The label derived from that count decides whether the action opens
 * the explore page or the add-to-cart popup. ValidateFieldsInput checks the popup's inputs before
 * any row is written.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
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
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CapacitorView : ContentPage
    {
        /// <summary>
        /// Subset left by the latest picker choice; the explore and add-to-cart handlers read it.
        /// It starts as the very same instance as lstCapacitor, and the filters later replace it
        /// with new lists, so the full list is never mutated.
        /// </summary>
        public List<Capacitors> filteredCapacitorList = new List<Capacitors>();
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged, reset to 0 when the box is emptied;
        /// ValidateFieldsInput range-checks it.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Full capacitor list, loaded once in the constructor; every picker filter starts again
        /// from this list rather than from the previous subset.
        /// </summary>
        private List<Capacitors> lstCapacitor = new List<Capacitors>();
        private CapacitorDB objCapacitorDB = new CapacitorDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Replaced with price-list selection rows only when the cart already holds rows.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Distinct sub-families in number-aware order, set once in the constructor and reachable
        /// through bindings because the page is its own BindingContext.
        /// </summary>
        public List<string> lststrSubFamily
        {
            get;
            set;
        }
        /// <summary>
        /// Voltages for the chosen sub-family, rebuilt on each sub-family choice and used as the
        /// voltage picker's items.
        /// </summary>
        public List<string> lststrVoltage
        {
            get;
            set;
        }
        public List<string> lststrPercentage
        {
            get;
            set;
        }
        /// <summary>
        /// Ratings for the chosen sub-family and voltage, sorted numerically; nullable, so a null
        /// rating would sort ahead of every number.
        /// </summary>
        public List<double?> lststrKVAr
        {
            get;
            set;
        }
        /// <summary>
        /// Project suggestions merged from cart rows and price-list selections; stays null when the
        /// cart is empty, and the text-changed handler then does nothing.
        /// </summary>
        public List<string> lstStrProjectName
        {
            get;
            set;
        }
        /// <summary>
        /// Section suggestions built the same way as the project list, and likewise null when the
        /// cart is empty.
        /// </summary>
        public List<string> lstStrSectionName
        {
            get;
            set;
        }
        /// <summary>
        /// Distinct project names from the price-list selection data, merged into
        /// lstStrProjectName.
        /// </summary>
        public List<string> listProject
        {
            get;
            set;
        }
        /// <summary>
        /// Distinct section names from the price-list selection data, merged into
        /// lstStrSectionName.
        /// </summary>
        public List<string> listSelection
        {
            get;
            set;
        }
        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of all cart rows, reread in UpdatePage and after each add so the badge count is
        /// current.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        public CapacitorView()
        {
            InitializeComponent();
            // Sizes scale with the screen; on a screen 800 units tall, StackSubmit gets 56 and the
            // popup 400.
            this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07 ;
            this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            this.FramePopup.HeightRequest =ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            this.btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.Gridmain.HeightRequest = App.Screen_Height;
            this.mainStack.HeightRequest = App.Screen_Height;
            this.SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            this.ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            this.StackSubmit.WidthRequest = App.Screen_Width;
            this.exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            this.LabelText.WidthRequest = App.Screen_Width * 0.7;

            // Read once; after this, every picker change filters in memory without touching the
            // database.
            lstCapacitor = objCapacitorDB.GetCapacitorlist().ToList();
            // Distinct first, then ordered by the padded key, so a sub-family containing "2" sorts
            // before one containing "10".
            lststrSubFamily = (
                    from s in lstCapacitor.Select(s => s.SubFamily).Distinct()
                    orderby PadNumbers(s)
                    select s
                ).ToList();
            filteredCapacitorList = lstCapacitor;
            // The initial count is the whole list, so the action starts in explore mode unless
            // exactly one capacitor exists.
            lstCount.Text = lstCapacitor.Count().ToString() ;
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart has at least one row; with an empty cart
            // both suggestion lists stay null.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Cart names come first, and AddRange plus Distinct removes names found in both
                // sources; cart {A, B} and price list {B, C} give {A, B, C}.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            // Bindings in the markup resolve against this page's public properties.
            BindingContext = this;
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters so that plain string ordering matches
        /// numeric ordering: "415V" becomes "0000000415V" and sorts before "1000V", which becomes
        /// "0000001000V". Runs already ten digits or longer are left unchanged, and a null input
        /// throws from Regex.Replace.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Refreshes the cart badge with the number of rows whose status is false, placing it on
        /// the first toolbar item only if the page has one; the call pauses 300 ms on the calling
        /// thread before setting the badge.
        /// </summary>
        public void UpdatePage()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}",cartCount), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// With no capacitors loaded, the page warns and leaves; neither DisplayAlert nor PopAsync
        /// is awaited, so the pop starts without waiting for the alert to be dismissed. Otherwise
        /// the badge is refreshed each time the page appears, which picks up changes made on the
        /// cart page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstCapacitor == null || lstCapacitor.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Capacitor", "Ok");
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
        /// Filters by the chosen sub-family and lists its voltages, then shows the voltage frame
        /// and hides the kVAr, detail and recommendation frames, so details from an earlier choice
        /// are not left on screen.
        /// </summary>
        private void xCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem as string;
                if (selectedOption != null)
                {
                    filteredCapacitorList = lstCapacitor.Where(s => s.SubFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCapacitorList.Count().ToString();
                    // Ordering happens before Distinct, and Distinct keeps the first occurrence of
                    // each value, so the padded order survives.
                    lststrVoltage = (
               from s in filteredCapacitorList.Select(s => s.Voltage)
               orderby PadNumbers(s)
               select s
           ).Distinct().ToList();
                    if (lststrVoltage != null && lststrVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lststrVoltage;
                        this.FrameVoltage.IsVisible = true;
                        this.FrameKVAr.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        // A single voltage is selected automatically; setting SelectedItem raises
                        // the voltage picker's change event, so the cascade continues without a
                        // tap.
                        if (lststrVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                        }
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
        /// Filters the full list by both the new voltage and the sub-family still selected in
        /// xCategory, then offers the matching ratings; a lone rating is auto-selected the same way
        /// a lone voltage is.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem as string;
                if (selectedOption != null)
                {
                    filteredCapacitorList = lstCapacitor.Where(s => s.Voltage.Equals(selectedOption) && s.SubFamily.Equals(xCategory.SelectedItem)).ToList();
                    lstCount.Text = filteredCapacitorList.Count().ToString();
                    lststrKVAr = (
               from s in filteredCapacitorList.Select(s => s.RatingKVAr)
               orderby s
               select s
           ).ToList().Distinct().ToList();
                    if (lststrKVAr != null && lststrKVAr.Count > 0)
                    {
                        xKVAr.ItemsSource = lststrKVAr;
                        this.FrameKVAr.IsVisible = true;
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        if (lststrKVAr.Count == 1)
                        {
                            xKVAr.SelectedItem = lststrKVAr.FirstOrDefault();
                        }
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
            var picker = sender as Picker;
            var selectedOption = picker.SelectedItem ;
            var selectedOtionConvert = Convert.ToDouble(selectedOption);
            if (selectedOption != null)
            {
                try
                {
                    filteredCapacitorList = lstCapacitor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == selectedOtionConvert).ToList();

                    lstCount.Text = filteredCapacitorList.Count().ToString();
                    // These four lookups repeat the same three-way match and read one field each
                    // from its first hit; with no hit, FirstOrDefault returns null, and the
                    // resulting NullReferenceException is caught and logged below.
                    var description  = lstCapacitor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).FirstOrDefault().Description;
                    var mrp = lstCapacitor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).FirstOrDefault().MRP;
                    var cat = lstCapacitor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).FirstOrDefault().CATNO;
                    var features  = lstCapacitor.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).FirstOrDefault().Features;
                    // The count text set just above serves as the test for a single match; two or
                    // more matches hide the details again.
                    if (lstCount.Text == "1")
                    {
                        this.xDescription.Text = description;
                        this.xMRP.Text = mrp.ToString();
                        this.xCATNO.Text = cat;
                        this.xFeatures.Text = features;
                        this.xRecommedProduct.IsVisible = true;
                        this.FrameMCD.IsVisible = true;
                        // Records the browsed catalogue number under the PQS family and Capacitor
                        // sub-family.
                        UserBrowsingData.FillData(cat, "PQS", "Capacitor", null);
                    }
                    else
                    {
                        this.xRecommedProduct.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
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
                this.FrameMCD.IsVisible = true;
            }
        }

        /// <summary>
        /// The action label decides the mode. For "Explore", every filtered capacitor becomes a new
        /// Cart object carrying the current quantity and fixed family names, and the list goes to
        /// the shared explore page. Any other label opens the add-to-cart popup and disables the
        /// main stack, dimming it to 0.1 opacity.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var exploreItems = new List<Cart>();
                    Cart objCart = null;

                    foreach (var item in filteredCapacitorList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Capacitor";
                        objCart.Family = "PQS";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreItems.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(exploreItems, "ReactorView"));
                }
                else
                {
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
       
        /// <summary>
        /// Derives the action label from the count text: exactly "1" means add to cart, and any
        /// other count, including "0", means explore.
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
        /// Matches project names as case-insensitive substrings. An empty entry still matches every
        /// name through Contains, so it is hidden explicitly after filtering. Any typing also
        /// clears the project error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> _projectList = new List<string>();
                    _projectList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (_projectList.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = _projectList;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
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
        /// Same suggestion filtering as for projects, applied to section names and the section
        /// error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> _sectionNameList = new List<string>();
                    _sectionNameList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (_sectionNameList.Count() > 0)
                    {
                        SectionNameList.ItemsSource = _sectionNameList;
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
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text raises TextChanged, which may show the list again, so the list is hidden
        /// only after the text is set.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// The stepper value is kept as label text; the explore and add handlers read it back with
        /// Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Closes the popup and restores the main stack to enabled and fully opaque.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = 1;
        }

        /// <summary>
        /// After validation, an item counts as a duplicate when a row whose status is false has the
        /// same catalogue number, project and section; the number checked is that of the first
        /// filtered capacitor. New rows start with status false and unsaved to the server, then the
        /// badge is recounted.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    var objCart = new Cart();
                    var lstitems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = filteredCapacitorList.FirstOrDefault().CATNO;
                    if (lstitems.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Every pass refills and adds the same Cart object; reached through the
                        // "Add to Cart" label, the list holds one capacitor.
                        foreach (var item in filteredCapacitorList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "PQS";
                            objCart.SubFamily = "Capacitor";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Both comparisons test for the same empty string, so the discount is
                            // parsed whenever the box is not empty; ValidateFieldsInput has
                            // already required a valid value in range.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        this.AbsoluteLay.IsVisible = false;
                        this.mainStack.IsEnabled = true;
                        this.mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        var cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        }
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
        /// The pattern accepts an optional minus sign, digits and an optional fraction: "12.5"
        /// passes, while "12." and "abc" fail. A numeric value outside 0 to just below 100 shows
        /// the error, so "100" fails and "99.99" passes. Invalid text keeps the previous
        /// discountValue but leaves the error label visible, and ValidateFieldsInput rejects on
        /// that label.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                bool isValidInput = Regex.IsMatch(xDiscount.Text, @"^-?[0-9]+(?:\.[0-9]+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isValidInput)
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
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Clearing the box means no discount, so the value drops to 0 and the error is
                    // hidden.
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

        /// <summary>
        /// Checks the project, then the section, then the discount, stopping at the first failure,
        /// showing that field's error and hiding the earlier ones. The discount check reads both
        /// the stored value and the error label left by xDiscount_TextChanged, so unparseable text
        /// blocks the add even though discountValue is still in range.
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
            else if (discountValue < 0 || discountValue >= 100 || errorDiscountLabel.IsVisible)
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
    }
}
