/*
 * Runs a step-by-step product picker for capacitor duty contactors: the whole catalogue is read
 * once from the local database, and four pickers (family, sub-family, coil voltage, kVAr rating)
 * each re-filter that full list by every current selection and fill the next picker. The shared
 * filtered list and the count label tie the steps together: when exactly one product remains, its
 * details are shown and the bottom action switches from Explore to Add to Cart. Explore hands
 * every remaining product to a shared listing page. Add to Cart opens a popup that collects a
 * project name, section name, quantity and discount, validates them and writes cart rows. Project
 * and section suggestions merge names already in the cart with saved price-list selections, and
 * the toolbar badge shows how many cart rows have status false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MeldaNix.ViewModels;
using CyleRa.Services;
using CyleRa.CommonUtlity.BrowsingData;
using DatabaseSqlLite = CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using System.Threading;
using System.Collections.ObjectModel;
using CyleRa.Model.PriceList_ProductSelection;
using Newtonsoft.Json;
using Acr.UserDialogs;
using System.Reflection;
using CyleRa.View.SharedItemsExplore;
using CyleRa.CommonUtlity;
using CyleRa.Model;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CapacitorDutyContactorView : ContentPage
    {
        public List<String> lststrFamily { get; set; }
        public List<String> lststrSubFamily { get; set; }
        public List<String> lststrVoltage { get; set; }
        public List<string> lststrPercentage { get; set; }
        public String SingleItem { get; set; }
        public List<double?> lststrKVAr { get; set; }
        /// <summary>
        /// Holds the products that match the current picker selections. The cascade handlers
        /// replace it, and Explore and Add to Cart read it. It starts as the same list object as
        /// the full catalogue.
        /// </summary>
        public List<CapacitorDutyContactor> filteredCapacitorDutyContactorList = new List<CapacitorDutyContactor>();
        /// <summary>
        /// Full catalogue, loaded once in the constructor. Every filter step starts again from this
        /// list rather than narrowing the previous result.
        /// </summary>
        List<CapacitorDutyContactor> lstCapacitorDutyContactor = new List<CapacitorDutyContactor>();
        CapacitorDutyContactorDB objCapacitorDutyContactorListDB = new CapacitorDutyContactorDB();
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
		/// <summary>
		/// Last discount parsed by xDiscount_TextChanged: 0 when the entry is empty or untouched,
		/// and -1 when the text is not numeric, so ValidateFieldsInput can reject bad text by range
		/// alone.
		/// </summary>
		public decimal discountValue;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        public CapacitorDutyContactorView()
        {
            InitializeComponent();

            // Sizes are fractions of the screen: on a screen 800 units high the bottom bar
            // requests 56 and the popup frame 400.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.50;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.50;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
            StackSubmit.WidthRequest = App.Screen_Width;

            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            lstCapacitorDutyContactor = objCapacitorDutyContactorListDB.GetCapacitorDutyContactorlist().ToList();
            // Family names are sorted by their PadNumbers form so that embedded numbers compare
            // numerically, then duplicates are removed.
            lststrFamily = lstCapacitorDutyContactor.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // When only one family exists, SingleItem keeps its name, and
            // xFamily_SelectedIndexChanged later hides the family frame once that family is
            // chosen.
            if (lststrFamily.Count == 1)
            {
                SingleItem = lststrFamily.FirstOrDefault();
            }
            filteredCapacitorDutyContactorList = lstCapacitorDutyContactor;

            // The count text is what lstCount_PropertyChanged reads to choose between Explore and
            // Add to Cart, so it must track the filtered list.
            lstCount.Text = lstCapacitorDutyContactor.Count.ToString();
            //cart count 
            lstcart = objCartDB.GetCartlist().ToList();

            // Project and section suggestions are built only when the cart has rows. With an empty
            // cart both name lists stay null, and the text-changed handlers below then show no
            // suggestions.
            if (lstcart.Count > 0)
            {
                //get Project and Selection from database
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                //Projects
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                // Selections
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first, then saved price-list names are appended. Distinct then
                // drops repeats, so a name found in both sources appears once.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                //merging the list of items for Projects 
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                //merging the list of items for Selections
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }


            // Binding to the page itself makes its public properties available to bindings.
            BindingContext = this;
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so that plain string ordering follows
        /// numeric order. For example, "9A" becomes "0000000009A" and "12A" becomes "0000000012A",
        /// so 9A sorts before 12A, whereas the raw strings would put "12A" first. Runs of ten or
        /// more digits are unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        public void UpdatePage()
        {
            //Getting count from cart
            lstcart = objCartDB.GetCartlist().ToList();
            // Only rows whose status is false are counted, which are the same unchecked rows that
            // btnokayAddtoCart_Clicked checks for duplicates.
            int cartcount = (lstcart.Where(s => s.status.Equals(false))).Count();

            if (this.ToolbarItems.Count > 0)
            {

                // Blocks the calling thread for 300 ms before the badge is set. When called from
                // OnAppearing, this is the UI thread.
                Thread.Sleep(300);

                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(),
                    string.Format("{0}", cartcount), Color.DarkRed, Color.White);
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                // With an empty catalogue nothing can be picked, so the page warns and removes
                // itself. Neither the alert nor the pop is awaited, and the return skips the badge
                // update.
                if (lstCapacitorDutyContactor == null || lstCapacitorDutyContactor.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Capacitor Duty Contactor", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatePage();
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, and the other handlers follow the same
                // pattern. Any UI changes made before the exception stay in place.
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }

        }
        #region Tool bar
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }
        #endregion
        #region xFamily
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // At this first step only the family is compared. String Equals against the
                    // boxed picker item matches only an equal string.
                    filteredCapacitorDutyContactorList = lstCapacitorDutyContactor.Where(s => s.Family.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredCapacitorDutyContactorList.Count().ToString();

                    // Choosing a family reveals the sub-family picker and hides every later frame,
                    // so voltage, rating and product details from an earlier choice are not left
                    // visible.
                    lststrSubFamily = filteredCapacitorDutyContactorList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;

                        FrameCoilVoltage.IsVisible = false;
                        FrameKVAr.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrFamily.Count == 1)
                        {
                            FrameFamily.IsVisible = false;
                        }
                        // A lone option is selected automatically, which raises the next picker's
                        // handler and carries the cascade forward without a tap. The later steps
                        // do the same, so data with a single path reaches the product view
                        // directly.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }

        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter reads the earlier pickers' current selections rather than
                    // narrowing filteredCapacitorDutyContactorList, so re-choosing a picker
                    // restarts from the full catalogue.
                    filteredCapacitorDutyContactorList = lstCapacitorDutyContactor.Where(s => s.SubFamily.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredCapacitorDutyContactorList.Count().ToString();
                    lststrVoltage = filteredCapacitorDutyContactorList.Select(s => s.Coil_Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrVoltage != null && lststrVoltage.Count > 0)
                    {
                        xCoilVoltage.ItemsSource = lststrVoltage;
                        FrameCoilVoltage.IsVisible = true;
                        FrameKVAr.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrVoltage.Count == 1)
                        {
                            xCoilVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {

                    return;
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }
        #endregion
        #region xCoilVoltage
        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredCapacitorDutyContactorList = lstCapacitorDutyContactor.Where(s => s.Coil_Voltage.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredCapacitorDutyContactorList.Count().ToString();
                    // Ratings are nullable doubles sorted by value, and the default comparer
                    // places a null rating first. They need no padding because they are numbers,
                    // not strings.
                    lststrKVAr = filteredCapacitorDutyContactorList.Select(s => s.RatingKVAr).OrderBy(s => s).Distinct().ToList();
                    if (lststrKVAr != null && lststrKVAr.Count > 0)
                    {
                        xKVAr.ItemsSource = lststrKVAr;
                        FrameKVAr.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrKVAr.Count == 1)
                        {
                            xKVAr.SelectedItem = lststrKVAr.FirstOrDefault();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {

                    return;
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }
        #endregion
        #region xKVAr
        private void xKVAr_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All four selections must match. More than one row can still remain when the
                    // catalogue holds several products with identical attributes.
                    filteredCapacitorDutyContactorList = lstCapacitorDutyContactor.Where(s => s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.RatingKVAr.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCapacitorDutyContactorList.Count().ToString();
                    // Product details and the recommendation frame appear only when exactly one
                    // product remains. That catalogue number is also recorded as browsing data
                    // under PQS and Capacitor Duty Contactor.
                    if (filteredCapacitorDutyContactorList.Count == 1)
                    {
                        CapacitorDutyContactor objCapacitorDuty_Contactor = filteredCapacitorDutyContactorList.FirstOrDefault();
                        xMRP.Text = objCapacitorDuty_Contactor.MRP;
                        xDescription.Text = objCapacitorDuty_Contactor.Description;
                        xFeatures.Text = objCapacitorDuty_Contactor.Features;
                        xCATNO.Text = objCapacitorDuty_Contactor.CATNO ;
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;               
                        UserBrowsingData.FillData(objCapacitorDuty_Contactor.CATNO, "PQS", "Capacitor Duty Contactor", null);
                    }
                    else
                    {
                        // With zero or several matches the detail frames are hidden. The count
                        // label still shows the number, so the action stays in Explore mode.
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                    }
                }
                else
                {

                    return;
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }
        #endregion
        #region Explore

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text set by lstCount_PropertyChanged selects the action. Explore lists
                // all remaining products, and any other text opens the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listObjectCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredCapacitorDutyContactorList)
                    {
                        // Each remaining product becomes a Cart object carrying the current
                        // quantity. These objects go to the explore page and are not written to
                        // the cart database here.
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Capacitor Duty Contactor";
                        objCart.Family = "PQS";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listObjectCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(listObjectCart, "ReactorView"));
                }
                else
                {
                    // The popup overlays the page. Disabling and fading mainStack stops taps
                    // reaching the pickers until btnCancel_Clicked or a successful add re-enables
                    // it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }
        /// <summary>
        /// Runs on every property change of the count label. Text "1" gives Add to Cart, and any
        /// other count, including "0", gives Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                if (lstCount.Text == "1")
                {
                    LabelText.Text = "Add to Cart";
                    return;
                }
                else
                    LabelText.Text = "Explore";
                return;
            }
        }
        #endregion

        #region Project Selection Step

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredText = new List<string>();
                    // Matching is a case-insensitive substring test, so typing "pro" keeps
                    // "Project A" and "MY PROJ". An empty entry matches every name, which is why
                    // the empty-text check below hides the list afterwards.
                    filteredText = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (filteredText.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredText;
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
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredText = new List<string>();
                    // Same filtering as the project entry, applied to the section names.
                    filteredText = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (filteredText.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredText;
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
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list is hidden after the text is set, so a text-changed filter that re-shows the
            // matching name cannot leave it open.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;

        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double value is stored as text, so 3 becomes "3". Explore and
            // add-to-cart read it back with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Undoes the popup state set in OnStackGestureExploreTapped. The entered project,
            // section, quantity and discount are kept for the next opening.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    {
                        Cart objCart = new Cart();
                        //getting data from database, this condition makes the only unchecked items can save to cart
                        List<Cart> lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                        objCatNo = filteredCapacitorDutyContactorList.FirstOrDefault().CATNO;
                        // A duplicate has the same catalogue number, project and section. The same
                        // product under a different project or section is added as a new row.
                        if (lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                        {
                            DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("This item is already added to cart.");
                        }
                        else
                        {
                            // One Cart instance is filled and saved for each remaining product.
                            // The popup is opened from OnStackGestureExploreTapped in Add to Cart
                            // mode, when the count label reads 1.
                            foreach (var item in filteredCapacitorDutyContactorList)
                            {
                                objCart.CATNO = item.CATNO;
                                objCart.Description = item.Description;
                                objCart.MRP = item.MRP;
                                objCart.Features = item.Features;
                                objCart.Family = "PQS";
                                objCart.SubFamily = "Capacitor Duty Contactor";
                                objCart.ItemAddedDate = DateTime.Now;
                                objCart.ProjectName = ProjectSelectEntry.Text;
                                objCart.SectionName = SelectSectionEntry.Text;
                                objCart.IsSavedToServer = false;
                                objCart.status = false;
                                objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                                // The discount is copied when the entry is not empty. By this
                                // point ValidateFieldsInput has confirmed it parses and lies from
                                // 0 up to below 100.
                                if ((xDiscount.Text != "" || xDiscount.Text != string.Empty))
                                {
                                    objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                                }
                                objCartDB.AddToCart(objCart);
                            }
                            // Closes the overlay and re-enables the page after a successful add.
                            AbsoluteLay.IsVisible = false;
                            mainStack.IsEnabled = true;
                            mainStack.Opacity = 0.9;
                            //Getting count from cart
                            lstcart = objCartDB.GetCartlist().ToList();
                            // Refreshes the toolbar badge with the count of status-false rows, as
                            // UpdatePage does but without the 300 ms pause.
                            int cartcount = (lstcart.Where(s => s.status.Equals(false))).Count();

                            if (this.ToolbarItems.Count > 0)
                            {
                                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(),
                                string.Format("{0}", cartcount), Color.DarkRed, Color.White);
                            }
                            DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("Item is added to cart successfully");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits, and an optional fraction with at least
                // one digit. "12.5" and "-3" match, while ".5" and "12." do not.
                bool isnumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {

                    if (isnumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The valid range is 0 up to but not including 100. "99.9" hides the
                        // error, while "100" and "-3" show it and still keep the parsed value in
                        // discountValue.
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
                        // Non-numeric text stores -1 so that ValidateFieldsInput rejects it
                        // through its range check.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;

                    }
                }
                else
                {
                    // An empty entry means no discount: 0 passes validation, and no discount is
                    // written to the cart.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string currentPage = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentPage
                    , ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return;
            }
        }

        public bool ValidateFieldsInput()
        {
            // Checks run in the order project, section, discount, and only the first failure is
            // reported. Each later branch hides the earlier error labels so that one message shows
            // at a time.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;

                return false;
            }
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;

                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // Uses the value last parsed by xDiscount_TextChanged and refuses entry text that
            // does not parse.
            double parsedDiscount;
            // Fails for a stored value outside 0 up to below 100, which includes the -1 stored for
            // non-numeric text. It also fails when non-empty text does not parse as a double.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !double.TryParse(xDiscount.Text, out parsedDiscount)))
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
        #endregion
    }
}
