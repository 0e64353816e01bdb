/*
 * Shows a buzzer selection page that narrows a locally stored buzzer list through three cascading
 * pickers: product, then voltage, then shape. It then either opens the remaining matches for
 * browsing or adds the single match to the cart. The constructor loads all buzzer rows once into
 * lstBuzzerModel. Each picker handler rebuilds filteredBuzzerModel from that full list and writes
 * its count into lstCount, whose property-changed handler switches the action label between
 * "Explore" and "Add to Cart". Adding opens a popup where project and section names are typed with
 * suggestions from existing cart and price-list entries. Confirming validates those names and the
 * discount kept by xDiscount_TextChanged, stores the cart row and refreshes the toolbar badge with
 * the count of cart rows whose status is false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.BuzzerDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuzzerView : ContentPage
    {
        #region variables

        /// <summary>
        /// Parsed discount kept by xDiscount_TextChanged and checked by ValidateFieldsInput. It is
        /// 0 when the box is empty and -1 when the text is not a plain decimal number, so a
        /// non-numeric entry fails validation.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        #endregion

        #region Properties

        public List<string> lstProduct { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstSquarRound { get; set; }
        public string SingleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        #endregion


        /// <summary>
        /// Current matches for the pickers chosen so far. It starts as the whole list, is replaced
        /// by each picker handler, and is what Explore and Add to Cart read.
        /// </summary>
        public List<BuzzerModel> filteredBuzzerModel = new List<BuzzerModel>();
        /// <summary>
        /// Full buzzer list loaded once in the constructor. Every filter starts again from it
        /// rather than narrowing filteredBuzzerModel, so changing an earlier picker widens the
        /// result again.
        /// </summary>
        private List<BuzzerModel> lstBuzzerModel = new List<BuzzerModel>();

        private readonly BuzzerSqlDb objBuzzerSqlDb = new BuzzerSqlDb();

        //Models
        private readonly PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        //Database
        private readonly CartDB objCartDB = new CartDB();
        // list filter from Model
        private List<Cart> lstcart = new List<Cart>();

        public BuzzerView()
        {
            InitializeComponent();
            try
            {
                //Define Heights/Widths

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

                lstBuzzerModel = objBuzzerSqlDb.GetBuzzerList().ToList();
                // Sorts product names in natural order. For the sort key only, every run of digits
                // is left-padded with zeros to 10 characters, so "Buzzer 5" keys as "Buzzer
                // 0000000005" and comes before "Buzzer 12" ("Buzzer 0000000012"). Plain text order
                // would put "12" first. Distinct then removes repeated names.
                lstProduct = lstBuzzerModel.Select(s => s.Product).OrderBy(s => Regex.Replace(s, "[0-9]+", match => match.Value.PadLeft(10, '0')))
                    .Distinct().ToList();

                // SingleItem is set only when exactly one product exists;
                // xProduct_SelectedIndexChanged also hides the product frame in that case.
                if (lstProduct.Count == 1)
                    SingleItem = lstProduct.FirstOrDefault();

                // Both fields refer to the same list until the first picker handler assigns a new
                // filtered list.
                filteredBuzzerModel = lstBuzzerModel;

                // Setting lstCount.Text raises lstCount_PropertyChanged, which sets the action
                // label; with several rows it reads "Explore".
                lstCount.Text = lstBuzzerModel.Count.ToString();


                //for autocomplete Project and Section Name

                // Fetch CartList from Cart Database
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are built only when the cart already has rows. With an empty
                // cart, lstStrProjectName and lstStrSectionName stay null and the two TextChanged
                // handlers do nothing.
                if (lstcart.Count > 0)
                {
                    // Fetch PriceList_ProductSelectionList from PriceList_ProductSelectionDb
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    // Project and section names from price-list selections, merged below into the
                    // cart-derived names.
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    //Append the Project and Selection to Localitems
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // The merged list is deduplicated again after AddRange, so a name present in
                    // both the cart and the price list appears once among the suggestions.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    //Bind ProjectList and SectionList

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Binding to the page itself exposes lstProduct and the other list properties to
                // the XAML bindings.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                // Logs the declaring type's name, not the method's, along with the exception
                // details; the other handlers repeat this pattern.
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        #region Click Event

        /// <summary>
        /// Opens the cart page on top of this one.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());

        }

        /// <summary>
        /// First step of the cascade: filters by product only, fills the voltage picker, and hides
        /// the shape picker and details left from an earlier choice.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                // Equals compares each row's product string with the picker's selected object; a
                // null selection matches no row and the count becomes 0.
                filteredBuzzerModel = lstBuzzerModel.Where(s => s.Product.Equals(selectedOption)).ToList();

                lstCount.Text = filteredBuzzerModel.Count.ToString();

                // Uses the same digit-padding sort key as the product list: "5V" keys as
                // "0000000005V" and so sorts before "12V" ("0000000012V").
                lstVoltage = filteredBuzzerModel.Select(s => s.Voltage).OrderBy(s => Regex.Replace(s, "[0-9]+", match => match.Value.PadLeft(10, '0')))
                    .Distinct().ToList();

                if (lstVoltage.Count > 0 && lstVoltage!=null)
                {

                    FrameVoltage.IsVisible = true;
                    xVoltage.ItemsSource = lstVoltage;

                    FrameSquare.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // When only one product exists, the product frame is hidden once the voltage
                    // picker is shown.
                    if (lstProduct.Count == 1)
                        FrameProduct.IsVisible = false;

                    // Setting SelectedItem in code raises xVoltage's SelectedIndexChanged, so a
                    // single voltage carries the cascade straight on to the shape step.
                    if (lstVoltage.Count == 1)
                        xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                }
            }

            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Applies the same digit padding as the inline sort keys: "A7B12" becomes
        /// "A0000000007B0000000012".
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Second step: narrows to the chosen voltage within the chosen product and fills the shape
        /// picker. A null selection, as when ItemsSource is replaced, just shows the previous shape
        /// list again.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    filteredBuzzerModel = lstBuzzerModel.Where(s => s.Voltage.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    lstCount.Text = filteredBuzzerModel.Count.ToString();
                    lstSquarRound = filteredBuzzerModel.Select(s => s.Square_Round).OrderBy(s => Regex.Replace(s, "[0-9]+", match => match.Value.PadLeft(10, '0')))
                        .Distinct().ToList();

                    FrameSquare.IsVisible = true;
                    xSquare.ItemsSource = lstSquarRound;

                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single shape is selected in code, which raises
                    // xSquare_SelectedIndexChanged and completes the selection.
                    if (lstSquarRound.Count == 1)
                        xSquare.SelectedItem = lstSquarRound.FirstOrDefault();
                }

                else
                {
                    FrameSquare.IsVisible = true;
                    xSquare.ItemsSource = lstSquarRound;
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last step: filters by all three pickers. Only when exactly one row remains does it fill
        /// the detail labels, show the MCD frame and recommended product, and record the catalogue
        /// number for browsing analytics.
        /// </summary>
        private void xSquare_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;

            if (selectedOption != null)
            {
                try
                {
                    // Reads all three selections from the pickers directly, so each must be set
                    // for any row to match.
                    filteredBuzzerModel = lstBuzzerModel.Where(s => s.Square_Round.Equals(xSquare.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem)
                        && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    lstCount.Text = filteredBuzzerModel.Count().ToString();
                    if (filteredBuzzerModel.Count == 1)
                    {
                        BuzzerModel SelectedItem = filteredBuzzerModel.FirstOrDefault();
                        xDescription.Text = SelectedItem.Description;
                        xMRP.Text = SelectedItem.MRP.ToString();
                        xCATNO.Text = SelectedItem.CATNO;
                        xProductFamily.Text = SelectedItem.ProductFamily;
                        // TrimEnd removes trailing whitespace from Features before display; a null
                        // Features throws and is logged by the catch below.
                        xFeatures.Text = SelectedItem.Features.TrimEnd();

                        //Diaplay MCD and Recommended Product
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        //Collect datafor Analytics
                        UserBrowsingData.FillData(SelectedItem.CATNO, "Panel Accessories", "Buzzer");

                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }

        }
        /// <summary>
        /// Action button handler. Its branch depends on LabelText, which lstCount_PropertyChanged
        /// keeps in step with the match count.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // Explore branch: each current match becomes a new Cart with family "Panel
                // Accessories", subfamily "Buzzer" and the stepper quantity. The list goes to the
                // shared explore page, and nothing is saved here.
                if (LabelText.Text == "Explore")// Explore the Item | Navigate to carousel
                {
                    List<Cart> filteredCart = new List<Cart>();
                    Cart cart = null;
                    foreach (var item in filteredBuzzerModel)
                    {
                        cart = new Cart();

                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "Buzzer";
                        cart.Family = "Panel Accessories";
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        filteredCart.Add(cart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(filteredCart));
                }
                else  // Add To Cart
                {
                    // Add to Cart branch: shows the overlay popup and disables and dims the main
                    // stack, so only the popup takes input until OK or Cancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;

                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var strBuzzerView = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strBuzzerView, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Update Changes

        /// <summary>
        /// Runs on every property change of lstCount, not only Text. The label reads "Add to Cart"
        /// only when the count text is exactly "1", which is when filteredBuzzerModel holds one
        /// row.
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

        #endregion


        /// <summary>
        /// Filters project suggestions by case-insensitive substring, so "tow" matches "North
        /// Tower". Typing also hides the project error label. An empty entry hides the list, even
        /// though every name contains "".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                errorProjectSelectEntry.IsVisible = false;

                List<string> filteredProjectNameList = new List<string>();
                filteredProjectNameList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                if (filteredProjectNameList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    ProjectNameList.ItemsSource = filteredProjectNameList;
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
        /// <summary>
        /// Picking a suggestion copies it into the entry, which raises TextChanged again; hiding
        /// the list afterwards overrides any list that handler showed.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Applies the same suggestion filtering as for projects to section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                errorSelectionSelectEntry.IsVisible = false;

                List<string> filteredSectionNameList = new List<string>();
                filteredSectionNameList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (filteredSectionNameList.Count() > 0)
                {
                    SectionNameList.ItemsSource = filteredSectionNameList;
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
        /// <summary>
        /// Copies the tapped section into the entry and hides the list, as the project handler
        /// does.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Confirms the popup. After validation, it rejects a duplicate: an open cart row (status
        /// false) with the same catalogue number, project and section. Otherwise it saves the
        /// current match with a timestamp, IsSavedToServer false and the optional discount, then
        /// closes the overlay and refreshes the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    //Check CatNo Already Exist
                    var objCatNo = filteredBuzzerModel.FirstOrDefault().CATNO;
                    // Project and section text is matched exactly and case-sensitively, so "Tower"
                    // and "tower" count as different entries. Rows with status true are not
                    // considered.
                    var checkExistcartNo = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList().Find(s => s.CATNO.Equals(objCatNo)
                    && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    //Validation for CatalogNumber)
                    if (checkExistcartNo != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }

                    else
                    {
                        // Add to Cart is reached only when the count label shows "1", so this loop
                        // normally runs once for the single match.
                        foreach (var item in filteredBuzzerModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "Buzzer";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Panel Accessories";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Both tests compare against the same empty string, so an empty
                            // discount leaves DiscountPercentage at its default.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(objCart);
                        }

                        AbsoluteLay.IsVisible = false;

                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // Re-reads the cart so the badge counts the row just added.
                        lstcart = objCartDB.GetCartlist().ToList();

                        int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is set only when the page has a toolbar item, and only on the
                        // first one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
                                $"{cartCount}", Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #region Validation

        /// <summary>
        /// Checks, in order, the project name, the section name and then discountValue, showing the
        /// error for the first failure and hiding the labels before it. A discount of 100, or "abc"
        /// (stored as -1), fails the last check. Returns true only when all three pass.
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

        /// <summary>
        /// Each time the page appears, it shows a warning and pops itself if no buzzer rows were
        /// loaded. Otherwise it refreshes the cart badge, so counts changed on other pages are
        /// shown.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstBuzzerModel == null || lstBuzzerModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Buzzers", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts only cart rows whose status is false, the same rule the OK handler uses. After
        /// pausing the calling thread for 300 ms, it writes that count onto the first toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            // Fetch CartList from Cartdatabase
            lstcart = objCartDB.GetCartlist().ToList();
            // Get All the items with status false
            int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Show Number of items in Badage
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
                    $"{cartCount}", Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Closes the popup and restores full input and opacity on the main stack; the entered
        /// names and discount stay in their fields.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Stores the stepper value as text, so 3 becomes "3"; Explore and Add to Cart read it back
        /// with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the discount box and shows the range error as the user
        /// types; this value is what ValidateFieldsInput checks.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a decimal number. Text such
                // as "5%" is rejected and marks discountValue as out of range.
                var isDiscountValid = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$"); // regex for checking decimal value
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isDiscountValid == true)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The allowed range is 0 up to but not including 100: "12.5" is accepted,
                        // while "100" and "-3" show the error.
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
                    // An empty box means no discount, so validation passes and the cart row keeps
                    // its default DiscountPercentage.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }

            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
