/*
 * Shows enclosed ATS records from a local database and narrows them through four pickers in a
 * fixed order: product, version, current rating, then auxiliary voltage. Each picker handler
 * rebuilds filteredEnclosedATSModel from the full list, using every earlier picker's selection,
 * and fills the next picker. The handler also writes the match count into lstCount, and
 * lstCount_PropertyChanged turns that count into the bottom button's caption. Tapping the button
 * either opens an explore page with every match or shows a popup that collects project, section,
 * quantity and discount. When ValidateFieldsInput passes, the popup writes a cart row and
 * refreshes the toolbar badge, which OnAppearing also refreshes through UpdatSelectionView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnclosedATSView : ContentPage
    {
        #region Property Declaration

        /// <summary>
        /// Set by xDiscount_TextChanged and read by ValidateFieldsInput. Text that is not a number
        /// stores -1 here so the range check rejects it. Clearing the entry leaves the old value,
        /// but validation ignores it when the text is empty.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Distinct product names from the full list, ordered by PadNumbers so numeric parts sort
        /// by value.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        /// <summary>
        /// Set only when the data holds exactly one product, and exposed through BindingContext =
        /// this.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lststrAuxillary_Voltage { get; set; }
        /// <summary>
        /// Project names from cart rows followed by price-list selection names, without duplicates.
        /// It stays null when the cart is empty at construction, and the project search handler
        /// then does nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Current picker matches. Explore and add-to-cart read it. It starts as the same list
        /// object as lstEnclosedATSModel and is replaced by a new list on every picker change.
        /// </summary>
        public List<PowerGear_EnclosedATS> filteredEnclosedATSModel = new List<PowerGear_EnclosedATS>();
        /// <summary>
        /// Full record set, loaded once in the constructor; every picker filter starts again from
        /// this list.
        /// </summary>
        private List<PowerGear_EnclosedATS> lstEnclosedATSModel = new List<PowerGear_EnclosedATS>();
        EnclosedATSDb objEnclosedATSDb = new EnclosedATSDb();


        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Filled only when the cart has rows, to supply extra project and section names.
        /// </summary>
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        #endregion
        #region CartObject Declarations
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of all cart rows, reloaded after each add and in UpdatSelectionView to count
        /// active rows for the badge.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        #endregion

        public EnclosedATSView()
        {
            InitializeComponent();
            // Sizes here are fractions of the screen, e.g. the popup takes 80% of the width and
            // 50% of the height.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = (App.Screen_Height) * 0.50;
            ProjectNameList.HeightRequest = (App.Screen_Height) * 0.500;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.800;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.500;
            btnokayAddtoCart.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth()) * 0.2;
            btnCancel.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth()) * 0.2;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = (App.Screen_Width) * 0.2;
            LabelText.WidthRequest = (App.Screen_Width) * 0.7;
            // Load the full data first, because the product list, the count label and
            // OnAppearing's empty check all depend on it.
            lstEnclosedATSModel = objEnclosedATSDb.GetEnclosedATSModel().ToList();
            // OrderBy uses the padded key, so "10A" and "2A" compare as "0000000010A" and
            // "0000000002A", putting 2A first.
            lststrProduct = lstEnclosedATSModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }
            // Before any picker is used, the count and the explore list cover every record.
            filteredEnclosedATSModel = lstEnclosedATSModel;
            lstCount.Text = lstEnclosedATSModel.Count.ToString();
            // Project and section suggestions are built only when at least one cart row exists;
            // otherwise both name lists stay null.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                //To Updating Project and selection list
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price-list names are appended; the following Distinct
                // calls drop repeats, so each name appears once.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Set last, after every public list and SingleItem has its value.
            BindingContext = this;
        }

        #region For sorting alphabets upto 0-100 numbers
        /// <summary>
        /// Thsii method is to post 3 in list from 1,10,2,3,4
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string PadNumbers(string input)
        {
            // Every run of digits is left-padded with zeros to 10 characters, so an ordinal string
            // sort matches numeric order. For example "1", "10", "2" become "0000000001",
            // "0000000010", "0000000002", which gives the order 1, 2, 10. Runs longer than 10
            // digits are left unchanged.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #endregion

        #region Clicked Event for Cart
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited; the handler returns at once.
            Navigation.PushAsync(new CartWindow());
        }
        #endregion

        #region  Product Version/CurrentRatting/Aux Volage Selected Index Changed
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // A null selection is ignored, so clearing the picker leaves the filters and
                // frames as they were.
                if (selectedOption != null)
                {
                    // string.Equals(object) matches only when the selected item is a string with
                    // the same value.
                    filteredEnclosedATSModel = lstEnclosedATSModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredEnclosedATSModel.Count().ToString();
                    lststrVersion = filteredEnclosedATSModel.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        xVersion.ItemsSource = lststrVersion;
                        // Show the version picker and hide every later stage, so frames from an
                        // earlier path are not left on screen.
                        FrameVersion.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        FrameAuxiliary_Voltage.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        //Product is hidden only when there is one item in the list
                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // With one version, the handler selects it itself. Changing the selection
                        // raises xVersion_SelectedIndexChanged, so the cascade continues without a
                        // tap.
                        if (lststrVersion.Count == 1)
                        {
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the page's type name, the declaring type's name, the
                // message, the stack trace and the inner exception text. They are not rethrown, so
                // the page stays open.
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list again rather than the previous result, using the
                    // product picker's current selection plus this version.
                    filteredEnclosedATSModel = lstEnclosedATSModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredEnclosedATSModel.Count().ToString();
                    // Current ratings come only from records that match both product and version.
                    lststrCurrentRating = filteredEnclosedATSModel.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameAuxiliary_Voltage.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single rating is auto-selected, which moves the cascade on to the
                        // voltage stage.
                        if (lststrCurrentRating.Count == 1)
                        {
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three earlier selections are read from their pickers, so each must still
                    // hold a value that matches the records.
                    filteredEnclosedATSModel = lstEnclosedATSModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredEnclosedATSModel.Count().ToString();
                    lststrAuxillary_Voltage = filteredEnclosedATSModel.Select(s => s.AuxiliaryVoltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrAuxillary_Voltage != null && lststrAuxillary_Voltage.Count > 0)
                    {
                        xAuxiliary_Voltage.ItemsSource = lststrAuxillary_Voltage;
                        FrameAuxiliary_Voltage.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single voltage is auto-selected, which raises the final handler and
                        // can show product details at once.
                        if (lststrAuxillary_Voltage.Count == 1)
                        {
                            xAuxiliary_Voltage.SelectedItem = lststrAuxillary_Voltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xAuxiliary_Voltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Applies all four criteria. The count shown afterwards drives the Explore /
                    // Add to Cart caption through lstCount_PropertyChanged.
                    filteredEnclosedATSModel = lstEnclosedATSModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.AuxiliaryVoltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredEnclosedATSModel.Count().ToString();
                        // Details appear only when the four choices identify exactly one record.
                        // Zero or several matches hide the detail frame and the
                        // recommended-product view.
                        if (filteredEnclosedATSModel.Count == 1)
                        {
                            PowerGear_EnclosedATS objPowerGear_EnclosedATS = filteredEnclosedATSModel.FirstOrDefault();
                            xDescription.Text = objPowerGear_EnclosedATS.Description;
                            xCATNO.Text = objPowerGear_EnclosedATS.CATNO;
                            xFeatures.Text = objPowerGear_EnclosedATS.Features;
                            xMRP.Text = objPowerGear_EnclosedATS.MRP.ToString();
                            FrameMCD.IsVisible = true;
                            xRecommedProduct.IsVisible = true;

                            // Records the viewed catalogue number under the Powergear /
                            // EnclosedATS labels.
                            UserBrowsingData.FillData(objPowerGear_EnclosedATS.CATNO,"Powergear","EnclosedATS", null);
                        }
                        else
                        {
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                        }
                    }
                }           
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Stack and AbsoluteLay gesture Event [stack is tapped]
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The caption reads "Explore" whenever the count label is not "1", so this branch
                // covers every multi-match state, including the initial full list.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstcartModel = new List<Cart>();
                    Cart objCart = null;
                    // Each current match becomes a Cart object without project or section,
                    // carrying the quantity from the stepper label.
                    foreach (var obj in filteredEnclosedATSModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = obj.CATNO;
                        objCart.Description = obj.Description;
                        objCart.MRP = obj.MRP;
                        objCart.Features = obj.Features;
                        objCart.SubFamily = "EnclosedATS";
                        objCart.Family = "Powergear";
                        // Convert.ToInt32 throws on text that is not a whole number; the catch
                        // below logs it.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcartModel.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcartModel, ""));
                }
                else
                {
                    // Opens the add-to-cart popup. The main stack is disabled and dimmed to 0.1
                    // opacity so only the popup takes input.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Listing the ViewListAs per Search
        //Invoked after Entering if text present in the entry
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Does nothing when no suggestion list was built, i.e. when the cart was empty at
                // construction.
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredname = new List<string>();
                    // Case-insensitive substring match, e.g. "pump" matches "Main Pump Room".
                    filteredname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filteredname.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredname;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // Empty text would match every name, so the list is hidden explicitly in that
                    // case.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }

            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        //Invoked after Entering if text present in the entry
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Mirrors the project search: lowercase substring match against section names,
                // hiding the list when nothing matches or the entry is empty.
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredname = new List<string>();

                    filteredname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (filteredname.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredname;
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
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        // after Tapping the Listview item it will automatically filled the listview in searching textbox.

        private void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Setting Text raises SelectSectionEntry_TextChanged, which shows the list again
            // because the name matches itself. The next line must run after it to keep the list
            // closed.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Same order as for sections: the text change reopens the list, then it is hidden.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        #endregion

        #region Stepper counter
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double becomes the label text, which Explore and add-to-cart convert
            // to an integer quantity.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        #endregion

        #region DiscountValidation
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is all one number. Other
                // text shows the error and sets discountValue to -1 so validation refuses it.
                var isValidate = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text clears the error and leaves discountValue alone; ValidateFieldsInput
                // skips the discount check in that case.
                if (!string.IsNullOrEmpty(xDiscount.Text))
                {
                    if (isValidate)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Accepted range is 0 up to but not including 100, e.g. "99.5" passes
                        // while "100" and "-5" show the error. The value is stored either way so
                        // validation can reject it again.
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
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }
        #endregion

        #region External Popup Validations OnButton Click
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            try
            {
                // Nothing is written unless project, section and discount all pass;
                // ValidateFieldsInput shows the matching error.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Searching for Undeleted Values.
                    List<Cart> modelList = (objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList());
                    string objCatNo = filteredEnclosedATSModel.FirstOrDefault().CATNO;

                    // A duplicate is an active row with the same catalogue number, project and
                    // section, compared exactly and case-sensitively. Adding the same item under a
                    // different project or section creates a new row.
                    if (modelList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) == null)
                    {
                        // The popup opens only while the caption reads "Add to Cart", which is set
                        // when the count label is "1", so this loop normally sees a single match.
                        foreach (var objFilteredenclosedatsmodel in filteredEnclosedATSModel)
                        {
                            objCart.CATNO = objFilteredenclosedatsmodel.CATNO;
                            objCart.Description = objFilteredenclosedatsmodel.Description;
                            objCart.MRP = objFilteredenclosedatsmodel.MRP;
                            objCart.Features = objFilteredenclosedatsmodel.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "EnclosedATS";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            // New rows start as not synced and active (status false), so they
                            // count toward the badge and the duplicate check.
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is stored only when one was typed; ValidateFieldsInput
                            // has already checked its range.
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Closes the overlay and re-enables the page at 0.9 opacity.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of active rows, read back from the database
                        // after the insert.
                        int length = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item and is skipped when the page
                        // has none.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", length), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                    else
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }

                }

            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without saving and restores full opacity; the typed values remain
            // for the next opening.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        #endregion

        #region Property Change
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This runs for every property change on the label, not only Text, and re-reads Text
            // each time.
            if (lstCount != null)
            {
                // Exactly one match gives "Add to Cart"; any other count, including zero, gives
                // "Explore".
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

        #region ValidateFields Input
        // function to validate input fields 
        public bool ValidateFieldsInput()
        {
            // Checks run in order: project, then section, then discount. The first failure returns
            // false and shows its own error.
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
            // Uses the value set by xDiscount_TextChanged, e.g. "abc" stores -1 and "150" stores
            // 150, and both fail here.
            if (!string.IsNullOrEmpty(xDiscount.Text) && (discountValue < 0 || discountValue >= 100))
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
        #endregion

        //To check data at time of loading 
        #region overriden Methods                                                          
        protected override void OnAppearing()
        {
            try
            {
                // The data was loaded in the constructor. When it is empty, the alert and the pop
                // are both started without awaiting, so the page leaves without waiting for Ok.
                if (lstEnclosedATSModel == null || lstEnclosedATSModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in EnclosedATS", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Runs on every appearance, so the badge is current after returning from the
                    // cart or explore pages.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #endregion
        public void UpdatSelectionView()
        {
            // Reloads the cart so the badge counts rows added or removed on other pages.
            lstcart = objCartDB.GetCartlist().ToList();
            int length = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge; when called from
                // OnAppearing, that is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", length), Color.DarkRed, Color.White);
            }
        }
    }
}
