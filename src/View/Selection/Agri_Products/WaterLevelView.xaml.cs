/*
 * Lets the user narrow a catalogue of water level controllers by application and then by voltage,
 * and either explore the matches or add a single match to the cart under a project and section.
 * The constructor loads every product once from WaterLevelDB. It also builds project and section
 * suggestions from the cart and the price list. The picker handlers replace
 * filteredWaterLevelModel and write its size into lstCount, whose text decides whether the bottom
 * bar reads "Explore" or "Add to Cart". Tapping the bar either opens SharedExploreItems with the
 * filtered products or shows the add-to-cart popup. There, discountValue, kept current while
 * typing, is checked by ValidateFieldsInput before rows are written through CartDB.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterLevelView : ContentPage
    {
        /// <summary>
        /// Discount last parsed from the discount entry. It starts at 0, and ValidateFieldsInput
        /// accepts it only from 0 up to, but not including, 100.
        /// </summary>
        public decimal discountValue;
        public List<string> lstApplication { get; set; }
        public List<string> lstVoltage { get; set; }
        /// <summary>
        /// Set only when the catalogue has exactly one application; otherwise it stays null.
        /// </summary>
        public string FirstItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set to true when a suggestion is tapped in the project or section list; nothing in this
        /// page resets them.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Full catalogue, loaded once in the constructor; every filter starts again from this list
        /// rather than from the previous result.
        /// </summary>
        public List<WaterLevelModel> lstWaterLevelModel = new List<WaterLevelModel>();
        /// <summary>
        /// Products matching the current picker choices, and the list that Explore and Add to Cart
        /// work on. It begins as the same list instance as lstWaterLevelModel, not a copy.
        /// </summary>
        public List<WaterLevelModel> filteredWaterLevelModel = new List<WaterLevelModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        public WaterLevelDB objWaterLevelDB = new WaterLevelDB();
        public CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows reloaded after each add and on appearing, so that the badge count reflects the
        /// database.
        /// </summary>
        public List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Sizes the layout, loads the catalogue and application choices, and, when the cart
        /// already has rows, prepares the project and section suggestions. Any exception is logged,
        /// and the page is left partly built.
        /// </summary>
        public WaterLevelView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen; for a screen 800 high and 400 wide,
                // StackSubmit is 56 high and the popup 320 by 400.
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
                lstWaterLevelModel = objWaterLevelDB.GetWaterLevelList().ToList();
                // Sorts by the padded form so numbers compare by value, then removes duplicates;
                // Distinct keeps first occurrences, so the sorted order survives.
                lstApplication = lstWaterLevelModel.Select(s => s.Application).OrderBy(s=>PadNumbers(s)).Distinct().ToList();
                if (lstApplication.Count == 1)
                {
                    FirstItem = lstApplication.FirstOrDefault();
                }
                filteredWaterLevelModel = lstWaterLevelModel;
                // lstCount_PropertyChanged reads this text to choose between Explore and Add to
                // Cart.
                lstCount.Text = lstWaterLevelModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestions are built only for a non-empty cart; otherwise lstStrProjectName and
                // lstStrSectionName stay null, which the entry handlers check.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Cart names come first and price-list names are appended, then duplicates are
                    // removed: cart {A, B} plus price list {B, C} gives {A, B, C}.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Lets the XAML bind to this page's public properties such as lstApplication.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Every handler in this page logs failures this way instead of letting them
                // escape.
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Left-pads each run of digits to ten characters so ordinal string order matches numeric
        /// order. For example, "12V" becomes "0000000012V" and "230V" becomes "0000000230V", so 12V
        /// sorts first, although plain text order would put "230V" before "12V".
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
        /// A new application resets the voltage step: it rebuilds the voltage choices and hides the
        /// product details until a voltage is picked.
        /// </summary>
        private void xApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // SelectedItem is an object, so string.Equals matches it only when it is a string
                // equal to the application.
                filteredWaterLevelModel = lstWaterLevelModel.Where(s => s.Application.Equals(selectedOption)).ToList();
                lstCount.Text = filteredWaterLevelModel.Count.ToString();
                lstVoltage = filteredWaterLevelModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                xVoltage.ItemsSource = lstVoltage;
                FrameVoltage.IsVisible = true;
                xRecommedProduct.IsVisible = false;
                FrameMCD.IsVisible = false;
                // With a single voltage it is chosen automatically, which raises
                // xVoltage_SelectedIndexChanged and can show the product at once.
                if (lstVoltage.Count == 1)
                {
                    xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters by both voltage and the current application. Product details are shown only when
        /// exactly one product remains.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            // The picker can report no selection, for example after its choices are replaced;
            // there is nothing to filter then.
            if (selectedOption != null)
            {
                try
                {
                    // Starts again from the full catalogue, so the application must be matched
                    // again alongside the voltage.
                    filteredWaterLevelModel = lstWaterLevelModel.Where(s => s.Voltage.Equals(selectedOption) && s.Application.Equals(xApplication.SelectedItem)).ToList();
                    lstCount.Text = filteredWaterLevelModel.Count.ToString();
                    // Exactly one match is treated as the chosen product; two or more matches hide
                    // the details and the recommendation.
                    if (filteredWaterLevelModel.Count == 1)
                    {
                        WaterLevelModel obj = filteredWaterLevelModel.FirstOrDefault();
                        xDescription.Text = obj.Description;
                        xMRP.Text = obj.MRP.ToString();
                        xCATNO.Text = obj.CATNO;
                        xFeatures.Text = obj.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number, with its family and subfamily
                        // labels, in the browsing data.
                        UserBrowsingData.FillData(obj.CATNO, "Agri Products", "Water Level Controller", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        /// <summary>
        /// Acts on the bottom bar's current label. "Explore" opens every filtered product in
        /// SharedExploreItems with the chosen quantity; any other label opens the add-to-cart
        /// popup.
        /// </summary>
        void OnStackGestureExploreTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstcartItem = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredWaterLevelModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Water Level Controller";
                        objCart.Family = "Agri Products";
                        // QuantityLabel holds the stepper value as text; text that is not an
                        // integer throws and is logged below.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcartItem.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcartItem, ""));
                }
                else
                {
                    // Shows the popup and dims and disables the main content behind it until
                    // Cancel or a successful add.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The label switches to "Add to Cart" only when the count text is exactly "1"; any other
        /// count, including "0", gives "Explore". The text alone decides, whichever property
        /// changed.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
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
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filling the entry raises ProjectSelectEntry_TextChanged, which finds an exact match and
        /// returns without reopening the list.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Suggests project names that contain the typed text, ignoring case. With names {Tower A,
        /// Tower B}, "tow" lists both, while "tower a" is an exact match and returns early, leaving
        /// the list as it was.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null when the cart was empty at construction, so no suggestions are offered.
            if (lstStrProjectName != null)
            {
                List<string> lstStrings = new List<string>();
                var exactMatch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                lstStrings = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (exactMatch > 0)
                {
                    return;
                }
                if (lstStrings.Distinct().Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstStrings;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so the list would open; this
                // check hides it again and shows the error instead.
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
        /// Mirrors ProjectSelectEntry_TextChanged for section names, using the same exact-match
        /// early return and empty-text error.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstStrings = new List<string>();
                var exactMatch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                lstStrings = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (exactMatch > 0)
                {
                    return;
                }
                if (lstStrings.Distinct().Count() > 0)
                {
                    SectionNameList.ItemsSource = lstStrings;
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
        /// As with projects, the filled text is an exact match, so the TextChanged handler leaves
        /// the list hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Validates the popup fields, refuses a duplicate, and otherwise writes the filtered
        /// products to the cart as unsubmitted rows, then closes the popup and refreshes the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Rows with status false are those not yet submitted; only these count as
                    // duplicates and toward the badge.
                    var notAdded = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = filteredWaterLevelModel.FirstOrDefault().CATNO;
                    // A duplicate is the same catalogue number under the same project and section
                    // text, compared case-sensitively. The same product under another section is
                    // added.
                    if (notAdded.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var item in filteredWaterLevelModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "Water Level Controller";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Agri Products";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            // New rows start unsubmitted and not saved to the server, which is
                            // what the duplicate check and badge count look for.
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != String.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        var count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and only when the page has
                        // one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks the project, then the section, then the discount. The first failure shows its own
        /// message and returns false. The discount must be from 0 up to, but not including, 100, so
        /// 99.5 passes, while 100 and the -1 stored for non-numeric text fail. An exception also
        /// returns false.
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
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }
        /// <summary>
        /// An empty catalogue shows a warning and leaves the page; DisplayAlert is not awaited, so
        /// the pop does not wait for the user to dismiss it. Otherwise the cart badge is refreshed,
        /// for example after returning from CartWindow.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstWaterLevelModel == null || lstWaterLevelModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Water Level Controller", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts unsubmitted cart rows and shows the number on the first toolbar item, waiting 300
        /// ms on the calling thread first. A page without toolbar items gets no badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Hides the popup and restores the main content to full opacity and input, without
        /// changing any entered values.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// The stepper value is mirrored as text; cart code reads it back with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the discount error label in step with each edit, so
        /// ValidateFieldsInput needs no parsing of its own.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits and an optional fraction: "12.5" and "-3"
                // match, while ".5", "12." and "" do not.
                bool isValid = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != String.Empty)
                {
                    if (isValid)
                    {
                        // The parsed value is kept in discountValue for ValidateFieldsInput. Text
                        // that is not a number sets it to -1 below, which validation refuses.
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
                string currentScreen = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentScreen, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
