/*
 * Narrows TSM product rows from the local database through cascading pickers (sub-family, then
 * voltage, then kVAr rating), then either opens an explore list or adds the single match to the
 * cart. lstTsm holds all rows loaded in the constructor, and each picker handler rewrites
 * filteredTsmList, which the explore and add-to-cart actions read. lstCount's text carries the
 * match count, and its change handler sets the action label to "Add to Cart" only when that count
 * is "1", which decides the tap branch. The cart popup checks project, section and discountValue
 * before saving and refreshing the cart badge.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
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
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TSMView : ContentPage
    {
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrVoltage { get; set; }
        /// <summary>
        /// Set by the constructor only when exactly one distinct sub-family exists; otherwise it
        /// stays null.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Holds the distinct kVAr ratings for the chosen sub-family and voltage.
        /// xVoltage_SelectedIndexChanged rebinds the last list here when its picker is cleared.
        /// </summary>
        public List<Nullable<double>> lststrKVAr { get; set; }
        /// <summary>
        /// Project and section name lists stay null when the cart is empty at construction, and the
        /// popup's text-filter handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject{ get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Written only by xDiscount_TextChanged and read by ValidateFieldsInput. It stays 0 until
        /// discount text is entered, so a blank discount passes validation.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// The rows matching the current picker choices. The constructor points it at the full
        /// list, and each picker handler replaces it with a narrower one.
        /// </summary>
        public List<TSM> filteredTsmList = new List<TSM>();
        /// <summary>
        /// Every TSM row, loaded once in the constructor. All filtering starts from this list, so
        /// it is never narrowed itself.
        /// </summary>
        List<TSM> lstTsm = new List<TSM>();
        TSMDB objTsmDB = new TSMDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public TSMView()
        {
            InitializeComponent();
            this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            this.Gridmain.HeightRequest = App.Screen_Height;
            this.mainStack.HeightRequest = App.Screen_Height;
            this.SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            this.ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            this.FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            this.FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            this.btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.StackSubmit.WidthRequest = App.Screen_Width;
            this.exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            this.LabelText.WidthRequest = App.Screen_Width * 0.7;
            // Sizes are set from screen dimensions before data loads. The row data is then read
            // once here, and an empty result is handled later in OnAppearing.
            lstTsm = objTsmDB.GetTSMList().ToList();
            // Padding digit runs makes the sort follow numeric order within the text, so "Type 2"
            // comes before "Type 12".
            lststrSubFamily = lstTsm.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrSubFamily.Count == 1)
            {
                SingleItem = lststrSubFamily.FirstOrDefault();
            }
            // Until a sub-family is picked, explore and add-to-cart work on all rows, and the
            // count shows the full total.
            filteredTsmList = lstTsm;
            lstCount.Text = lstTsm.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Name suggestions are built only when the cart already has rows. They merge names
            // used in the cart with the price-list selection names, and duplicates are removed
            // after each merge.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Select(s => s).Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Select(s => s).Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Makes the page itself the binding source for its public properties such as
            // lststrSubFamily and SingleItem.
            this.BindingContext = this;
        }
        /// <summary>
        /// Counts cart rows whose status is false and shows that number as a badge on the first
        /// toolbar item, after a 300 ms pause on the calling thread. Nothing is drawn when the page
        /// has no toolbar items.
        /// </summary>
        public void UpdatePage()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int counter = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", counter), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters, so ordinal-style sorting matches
        /// numeric order. For example "12 kV" becomes "0000000012 kV" and sorts after "0000000005
        /// kV". Runs of ten or more digits are left unchanged, and input must not be null, since
        /// Regex.Replace rejects null.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        protected override void OnAppearing()
        {
            try
            {
                // With no TSM rows there is nothing to pick, so the page warns and pops itself
                // instead of refreshing the badge.
                if (lstTsm == null || lstTsm.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in  TSM", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatePage();
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// First stage of the cascade. It filters by the chosen sub-family, fills the voltage
        /// picker and hides the later stages, since their earlier choices no longer apply.
        /// </summary>
        private void xCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // The count here is the number of rows in the sub-family, not the number of
                    // distinct voltages.
                    lstCount.Text = lstTsm.Where(s => s.SubFamily.Equals(selectedOption)).Select(s => s.Voltage).ToList().Count().ToString();
                    lststrVoltage = lstTsm.Where(s => s.SubFamily.Equals(selectedOption)).Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    filteredTsmList = lstTsm.Where(s => s.SubFamily.Equals(selectedOption)).ToList();
                    if (lststrVoltage.Count > 0 && lststrVoltage != null)
                    {
                        xVoltage.ItemsSource = lststrVoltage;
                        FrameVoltage.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameKVAr.IsVisible = false;
                        // With only one sub-family the category picker offers no choice, so its
                        // frame is hidden once that choice is made.
                        if (lststrSubFamily.Count == 1)
                        {
                            FrameCategory.IsVisible = false;
                        }
                        // Setting SelectedItem raises SelectedIndexChanged on the voltage picker,
                        // so a single voltage moves the cascade straight into
                        // xVoltage_SelectedIndexChanged.
                        if (lststrVoltage.Count == 1)
                        {

                            xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second stage. It narrows by sub-family and voltage, fills the kVAr picker and hides the
        /// product details until a rating is chosen.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The count, the kVAr choices and filteredTsmList use both category and voltage.
                    lstCount.Text = lstTsm.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(selectedOption)).Select(s => s.Voltage).ToList().Count().ToString();
                    // Ratings are nullable doubles. They are sorted numerically, so no PadNumbers
                    // step is needed.
                    lststrKVAr = lstTsm.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(selectedOption)).Select(s => s.RatingKVAr).OrderBy(s => s).Distinct().ToList();
                    filteredTsmList = lstTsm.Where(s => s.Voltage.Equals(selectedOption) && s.SubFamily.Equals(xCategory.SelectedItem)).ToList();
                    xKVAr.ItemsSource = lststrKVAr;
                    FrameKVAr.IsVisible = true;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single rating is chosen automatically, which fires
                    // xKVAr_SelectedIndexChanged and can show the product at once.
                    if (lststrKVAr.Count == 1)
                    {
                        xKVAr.SelectedItem = lststrKVAr.FirstOrDefault();
                    }
                }
                else
                {
                    // When the voltage picker is cleared, the kVAr picker keeps the list from the
                    // previous selection.
                    xKVAr.ItemsSource = lststrKVAr;
                    FrameKVAr.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Final stage. It filters on all three choices and shows the product details only when
        /// exactly one row matches.
        /// </summary>
        private void xKVAr_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = (sender as Picker).SelectedItem;
            // The boxed nullable rating is turned back into a double so it can be compared with
            // RatingKVAr. A row whose RatingKVAr is null never matches.
            double selectedOtionConvert = Convert.ToDouble(selectedOption);
            if (selectedOption != null)
            {
                try
                {
                    filteredTsmList = lstTsm.Where(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == (selectedOtionConvert)).ToList();
                    // This text change fires lstCount_PropertyChanged, which switches the action
                    // label between "Explore" and "Add to Cart".
                    lstCount.Text = filteredTsmList.Count().ToString();

                    var description = lstTsm.FirstOrDefault(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).Description;
                    var mrp = lstTsm.FirstOrDefault(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).MRP;
                    var cat = lstTsm.FirstOrDefault(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).CATNO;
                    string features = lstTsm.FirstOrDefault(s => s.SubFamily.Equals(xCategory.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.RatingKVAr == Convert.ToDouble(xKVAr.SelectedItem)).Features;
                    // Details and the browsing record are written only for a unique match. With
                    // two or more matching rows the detail frames stay hidden and the user
                    // explores instead.
                    if (lstCount.Text == "1")
                    {
                        xDescription.Text = description;
                        xMRP.Text = mrp.ToString();
                        xCATNO.Text = cat;
                        xFeatures.Text = features;
                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;
                        // Records a view of this catalogue number under the "PQS" family and "TSM"
                        // sub-family.
                        UserBrowsingData.FillData(cat, "PQS", "TSM", null);
                    }
                    else
                    {
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                FrameMCD.IsVisible = true;
            }
        }
        /// <summary>
        /// The label text chosen by lstCount_PropertyChanged picks the branch. "Explore" opens a
        /// list of all filtered rows, and any other text opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objCart = null;
                    // Each filtered row becomes a Cart entry with the current quantity. These
                    // entries are only handed to the explore page and are not saved to the cart
                    // database here.
                    foreach (TSM item in filteredTsmList.ToList())
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "TSM";
                        objCart.Family = "PQS";
                        // QuantityLabel holds the stepper value as text, for example "3", which
                        // parses to 3.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCart.SubFamily = "TSM";
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, "ReactorView"));

                }
                else
                {
                    // Opening the popup disables and dims the main stack so it cannot be used
                    // while the overlay is shown. btnCancel_Clicked reverses these four settings.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Runs on every property change of the label, not only on Text, but it only reads Text. An
        /// exact match with "1" is needed, so any other count, including "0", shows "Explore".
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
        #region AddToCart Popup Methods
        /// <summary>
        /// Filters suggestions by a case-insensitive substring match. For example "plant" matches
        /// "Main Plant B". It hides the list when nothing matches or the entry is empty, and clears
        /// the project error as the user types.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> ListProjectName = new List<string>();
                    ListProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList<string>();
                    if (ListProjectName.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = (ListProjectName);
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
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Works the same way as the project filter, using the section names and the section error
        /// label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> listSectionName = new List<string>();
                    listSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList<string>();
                    if (listSectionName.Count() > 0)
                    {
                        SectionNameList.ItemsSource = (listSectionName);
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
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text raises ProjectSelectEntry_TextChanged, which can show the list again. The
        /// list must therefore be hidden after the text is set.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = (e.Item).ToString();
            ProjectNameList.IsVisible = false;
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // As with projects, the list is hidden after the text change has run its filter
            // handler.
            SelectSectionEntry.Text = (e.Item).ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Keeps the stepper value as label text. Explore and add-to-cart later parse it with
        /// Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Saves the chosen product to the cart after validation, unless a pending cart row already
        /// has the same catalogue number, project and section.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> objCartAddData = new List<Cart>();
                    // Only rows whose status is false are checked, so an item whose row has a true
                    // status can be added again.
                    objCartAddData = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses the catalogue number of the first filtered row.
                    // Add-to-cart is reached when the count is "1", so that row is the matched
                    // product.
                    objCatNo = filteredTsmList.FirstOrDefault().CATNO;
                    if (objCartAddData.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Copies each filtered row's catalogue fields, plus the project, section,
                        // quantity, current time and discount, onto objCart and passes it to
                        // AddToCart. The row is marked unsaved to the server and pending.
                        foreach (TSM item in filteredTsmList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "PQS";
                            objCart.SubFamily = "TSM";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount leaves DiscountPercentage at its default.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is read again after saving so the badge counts the new pending
                        // row, in the same way as UpdatePage but without its pause.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int counter = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", counter), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Keeps discountValue in step with the entry. Empty text means 0, and a valid number is
        /// stored even when out of range so validation can refuse it.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsMatch is anchored, so "5a" fails this check, shows the label and sets
                // discountValue to -1 for ValidateFieldsInput to refuse.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The allowed range is 0 up to but not including 100. For example 99.5
                        // passes, while 100 or -3 shows the error label.
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            this.errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            this.errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        discountValue = -1;
                        this.errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    discountValue = 0;
                    this.errorDiscountLabel.IsVisible = false;

                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks the project, then the section, then the discount, and stops at the first failure.
        /// Only that failure's label is shown, and labels for earlier fields are hidden.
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
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        #endregion
    }
}
