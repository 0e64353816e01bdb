/*
 * Lets the user pick an LED holder from a locally stored list through four chained pickers
 * (product, then family, voltage and colour), and then either browse the matches or add one to the
 * cart. Each picker handler filters the full list again by its own choice plus the earlier
 * pickers' selected items, stores the result in filteredLEDHoldersModel, writes the match count
 * into lstCount and fills the next picker. A picker with a single option is selected
 * automatically, which triggers the next handler in turn. The count text switches the action label
 * between "Explore" and "Add to Cart". Tapping it either opens an explore page with every match or
 * shows a popup that asks for project, section, quantity and discount and then writes to the cart
 * database. The cart badge is refreshed when the page appears and after each add.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.LEDHoldersDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LEDHolder : ContentPage
    {
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged, reset to 0 when the box is cleared;
        /// ValidateFieldsInput rejects any value outside the range 0 (inclusive) to 100
        /// (exclusive).
        /// </summary>
        public decimal discountValue = 0;

        /// <summary>
        /// Set to true when a suggestion is tapped in ProjectNameList or SectionNameList
        /// respectively.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        /// <summary>
        /// Distinct product names ordered through PadNumbers; when it holds exactly one entry, the
        /// product frame is hidden once a product is chosen.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstColor { get; set; }

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public String SingleItem { get; set; }

        /// <summary>
        /// Project and section suggestions merged from cart and price-list data; they stay null
        /// when the cart is empty, and the text-changed handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Current match set shared by every picker handler, the explore tap and the add-to-cart
        /// handler; the popup path relies on it holding the single chosen row.
        /// </summary>
        public List<LEDHoldersModel> filteredLEDHoldersModel = new List<LEDHoldersModel>();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Full list loaded once in the constructor; every picker handler filters from this list,
        /// never from the previous filtered result.
        /// </summary>
        List<LEDHoldersModel> lstLEDHoldersModel = new List<LEDHoldersModel>();
        LEDHolderSqlDB objLEDHolderSqlDB = new LEDHolderSqlDB();

        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        public LEDHolder()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen, e.g. on an 800-unit-high screen the submit
                // bar gets 56 and each suggestion list 400.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = (App.Screen_Height);
                mainStack.HeightRequest = (App.Screen_Height);

                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

                FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;


                btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstLEDHoldersModel = objLEDHolderSqlDB.GetLEDHoldersList().ToList();
                // Sorting on padded strings makes embedded numbers compare by value, so an entry
                // with 9 sorts before one with 10.
                lstProduct =
                      (from x in lstLEDHoldersModel
                       select x.Product).Distinct().OrderBy(s => PadNumbers(s)).ToList();
                // SingleItem is set only when exactly one product exists; with several it stays
                // null.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }
                // Before any picker choice every row counts as a match, so the count label starts
                // at the full list size.
                filteredLEDHoldersModel = lstLEDHoldersModel;
                lstCount.Text = lstLEDHoldersModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are built only when the cart already has rows.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = (from d in objPriceListProduct_SelectionModel
                                   select d.IdProjectName).Distinct().ToList();
                    listSelection = (from d in objPriceListProduct_SelectionModel
                                     select d.IdSectionName).Distinct().ToList();

                    // Cart names come first, then price-list names are appended and Distinct keeps
                    // the first occurrence, e.g. cart {A, B} plus price list {B, C} gives A, B, C.
                    lstStrProjectName = (from s in objCartDB.GetCartlist()
                                         select s.ProjectName).Distinct().ToList();
                    lstStrSectionName = (from s in objCartDB.GetCartlist()
                                         select s.SectionName).Distinct().ToList();

                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Binds the page to itself, so XAML bindings can read the public list properties
                // such as lstProduct.
                BindingContext = this;


            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the page still opens with whatever state was
                // set before the exception.
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }


        /// <summary>
        /// Left-pads each run of digits to ten characters so ordinal string sorting matches numeric
        /// order, e.g. "Type 9" becomes "Type 0000000009" and sorts before "Type 0000000010".
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection, and nothing is refiltered
                // in that case.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering restarts from the full list, so changing the product discards any
                    // earlier family, voltage or colour narrowing.
                    filteredLEDHoldersModel = lstLEDHoldersModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredLEDHoldersModel.Count.ToString();


                    lstFamily =
                               (from x in filteredLEDHoldersModel
                                select x.Family).Distinct().OrderBy(s => PadNumbers(s)).ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        // Showing the family frame while hiding the later frames and the detail
                        // area keeps details from the previous product off screen.
                        FrameFamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        FrameVoltage.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one product there is nothing to choose, so its frame is
                        // hidden.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Setting SelectedItem raises xFamily_SelectedIndexChanged, so
                        // single-option levels cascade automatically down to colour.
                        if (lstFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The product condition is repeated because the same family name can occur
                    // under several products.
                    filteredLEDHoldersModel = lstLEDHoldersModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredLEDHoldersModel.Count.ToString();
                    lstVoltage =
                               (from x in filteredLEDHoldersModel
                                select x.Voltage).Distinct().OrderBy(s => PadNumbers(s)).ToList();

                    // Only the voltage frame becomes visible here; colour and details are hidden
                    // until a voltage is chosen.
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        FrameVoltage.IsVisible = true;
                        FrameColor.IsVisible = false;

                        xVoltage.ItemsSource = lstVoltage;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single voltage is selected automatically, which triggers the colour
                        // step.
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The match must agree with every earlier picker, so all four fields are
                    // checked against the full list.
                    filteredLEDHoldersModel = lstLEDHoldersModel.Where(s => s.Voltage.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredLEDHoldersModel.Count.ToString();
                    lstColor =
                                (from x in filteredLEDHoldersModel
                                 select x.Color).Distinct().OrderBy(s => PadNumbers(s)).ToList();



                    if (lstColor != null && lstColor.Count > 0)
                    {
                        FrameColor.IsVisible = true;
                        xColor.ItemsSource = lstColor;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // A single colour is selected automatically, which opens the details
                        // straight away when the combination is unique.
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The sender cast sits outside the try block, unlike the other picker handlers.
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // All four picker values must match, so this yields the rows for one full
                    // combination.
                    filteredLEDHoldersModel = lstLEDHoldersModel.Where(s => s.Color.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredLEDHoldersModel.Count().ToString();
                    // Details are shown only for exactly one match; zero or several matches hide
                    // the detail frame and the recommendation view.
                    if (filteredLEDHoldersModel.Count == 1)
                    {
                        var obj = filteredLEDHoldersModel.FirstOrDefault();
                        xDescription.Text = obj.Description;
                        xMRP.Text = obj.MRP.ToString();
                        xCATNO.Text = obj.CATNO;
                        xFeatures.Text = obj.Features.TrimEnd();

                        // The frames are shown after the labels are filled, so the user never sees
                        // empty fields.
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        //Usage Count
                        UserBrowsingData.FillData(obj.CATNO, "Panel Accessories", "LED Holder");

                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }

        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label reads "Explore" whenever the count is not exactly one, so this branch
                // handles both zero and several matches.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listCart = new List<Cart>();
                    Cart objCart = null;
                    // Each match becomes a cart-shaped item carrying the current quantity; an
                    // empty match set opens the explore page with an empty list.
                    foreach (var k in filteredLEDHoldersModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = k.CATNO;
                        objCart.Description = k.Description;
                        objCart.MRP = k.MRP;
                        objCart.Features = k.Features;
                        objCart.SubFamily = "LED Holder";
                        objCart.Family = "Panel Accessories";
                        // QuantityLabel holds the stepper value as text, e.g. a value of 3 gives
                        // "3", which converts back to 3.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listCart.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(listCart));
                }
                else
                {
                    // Shows the project/section popup and dims and disables the page behind it
                    // until Okay or Cancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Keeps the action label in step with the count: exactly "1" means a single product can be
        /// added, any other text means browse.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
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
        /// Case-insensitive substring match, e.g. typing "ab" matches a project named "Lab Block".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // Typing hides the earlier validation error for the project field.
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> obj = new List<string>();
                    obj = lstStrProjectName.Where(s => (s.ToLower().Contains(ProjectSelectEntry.Text.ToLower()))).ToList();

                    if (obj.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = obj;
                    }
                    else
                        ProjectNameList.IsVisible = false;

                    // An empty string matches every name, so an empty box hides the list
                    // explicitly.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting the entry text raises TextChanged, which shows the list again; hiding it
        /// afterwards keeps it closed.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // The tapped item is written back as the entry text, which is what validation and the
            // cart row read.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {

                // Works the same way as the project suggestion filter, but on section names.
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> obj = new List<string>();
                    obj = lstStrSectionName.Where(s => (s.ToLower().Contains(SelectSectionEntry.Text.ToLower()))).ToList();

                    if (obj.Count() > 0)
                    {
                        SectionNameList.ItemsSource = obj;
                        SectionNameList.IsVisible = true;
                    }
                    else
                        SectionNameList.IsVisible = false;

                    if (SelectSectionEntry.Text == "")
                    {
                        // An empty box would match every name, so the list is hidden here.
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The list is hidden after the text is set, for the same reason as with the project list.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written unless project, section and discount all pass validation.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();

                    // Rows with status false are the pending cart items, the same set counted for
                    // the badge.
                    var lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // The popup opens only when the count is 1, so the first row is the single
                    // chosen product.
                    string objCatNo = filteredLEDHoldersModel.FirstOrDefault().CATNO;

                    // An item counts as a duplicate only when catalogue number, project and
                    // section all match a pending row; the same product may be added under another
                    // project or section.
                    var recordIsPresentorNot = lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (recordIsPresentorNot != null)
                    {
                        var toastMessage = DependencyService.Get<ToastMessage>();
                        toastMessage.Show("This item is already added to cart.");
                    }
                    else
                    {
                        // With a single match the loop writes one cart row using the popup values.
                        foreach (var k in filteredLEDHoldersModel)
                        {
                            objCart.CATNO = k.CATNO;
                            objCart.Description = k.Description;
                            objCart.MRP = k.MRP;
                            objCart.Features = k.Features;
                            objCart.SubFamily = "LED Holder";
                            // Records when the item was added; it starts as pending and not yet
                            // saved to the server.
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Panel Accessories";

                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // The discount text is parsed as a double here, while the range
                                // check used the decimal parsed while typing.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Restores the page after a successful add; the page opacity becomes 0.9
                        // here rather than 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();

                        // The badge shows the pending-row count read back from the database after
                        // the insert.
                        var currentCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // A badge is set only when the page has a toolbar item, and it goes on the
                        // first one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().
                            SetBadge(this, ToolbarItems.First(),
                            string.Format("{0}", currentCount), Color.DarkRed, Color.White);
                        }

                        // Confirms the add to the user; the duplicate branch shows its own message
                        // instead.
                        var toastMessage = DependencyService.Get<ToastMessage>();
                        toastMessage.Show("Item is added to cart successfully");
                    }
                }

            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error label is shown at a
        /// time.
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
            else if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$")))
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            // When all checks pass, every error label is hidden before returning true.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Runs each time the page comes into view, so the badge also reflects changes made on the
        /// cart page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no rows in the list there is nothing to select, so the user is warned and
                // the page is popped.
                if (lstLEDHoldersModel == null || lstLEDHoldersModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in LED Holders", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Recounts pending cart rows from the database and shows that number on the first toolbar
        /// item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var currentCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                var toolbaritem = ToolbarItems.First();
                // Blocks the calling thread for 300 milliseconds before the badge service is
                // called.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().
                SetBadge(this, toolbaritem,
                string.Format("{0}", currentCount), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Undoes exactly what the Explore tap set when it opened the popup, restoring full
        /// opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// The stepper value goes into QuantityLabel, which both the explore and add-to-cart paths
        /// convert to an integer.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Parses the discount as the user types, keeps discountValue up to date and toggles the
        /// error label; validation reads the stored value.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {


                // The pattern is anchored, so the whole text must be a number.
                Boolean isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$"); ;



                // A cleared box resets the discount to 0 and hides the error label.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // Examples: "15" gives 15 and hides the error; "150" or "-5" show it;
                        // non-numeric text shows it and keeps the previous value.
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
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                string vstrMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, vstrMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
