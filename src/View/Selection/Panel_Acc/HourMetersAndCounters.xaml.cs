/*
 * Walks the user through a cascade of four pickers (product family, function, bezel, voltage) over
 * hour-meter records that are read once from the local database into lstHourMeterModel. Each
 * picker handler filters that full list by its own choice plus the current choices of the pickers
 * above it, writes the match count to lstCount, fills the next picker with naturally sorted
 * distinct values, and hides the frames below it. When a level has only one value it is selected
 * automatically, which runs the next handler in turn. filteredHourMeterModel is the state they
 * share: the bottom button reads it either to open an explore page with every match or, when the
 * count label reads "1", to open a popup that writes the single match to the cart. The cart badge
 * always shows the number of cart entries whose status is false.
 */
using MeldaNix.ViewModels;

using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.Hourmeter;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;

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
    public partial class HourMetersAndCounters : ContentPage
    {
        /// <summary>
        /// Values offered by each picker. lstProductFamily is built once in the constructor; each
        /// of the others is rebuilt from filteredHourMeterModel when the picker above it changes,
        /// so it only holds values that exist under the earlier choices.
        /// </summary>
        public List<string> lstProductFamily { get; set; }
        public List<string> lstFunction { get; set; }
        public List<string> lstBezel { get; set; }
        public List<string> lstVoltage { get; set; }
        /// <summary>
        /// Records that match the current picker choices. The constructor points it at the same
        /// list instance as lstHourMeterModel, and each handler then replaces it with a new list.
        /// The explore tap and the add-to-cart write both read it, so it has to reflect the latest
        /// picker change before either one runs.
        /// </summary>
        public List<HourMeterModel> filteredHourMeterModel = new List<HourMeterModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Full set of hour-meter records, loaded once. Every filter starts from this list and not
        /// from the previous filtered one, so picking again at an earlier level widens the results
        /// again.
        /// </summary>
        List<HourMeterModel> lstHourMeterModel = new List<HourMeterModel>();
        HoursMeterSqlDB objHoursMeterSqlDB = new HoursMeterSqlDB();
        CartDB objCartDB = new CartDB();

        /// <summary>
        /// Snapshot of the cart table. It is re-read after each add and on appearing, and its
        /// entries with status false give the badge count.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Set in the constructor only when the table holds exactly one product family. The page is
        /// its own BindingContext, so this public property is visible to bindings.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Suggestion sources for the popup's project and section entries: names already in the
        /// cart, merged with names from the price-list selection table and de-duplicated. They stay
        /// null when the cart was empty at construction, and in that case the text-changed handlers
        /// show no suggestions.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged: 0 for empty text, -1 for non-numeric
        /// text, otherwise the number typed. ValidateFieldsInput rejects any value below 0 or at
        /// least 100.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when the user picks a name from the matching suggestion list instead of
        /// typing it.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;


        /// <summary>
        /// Sizes the layout from the screen dimensions, loads the records and the first picker's
        /// values, and builds the project and section suggestion lists only when the cart already
        /// holds entries. BindingContext is assigned as the last step of the try, so an exception
        /// earlier in the constructor is logged and leaves it unset.
        /// </summary>
        public HourMetersAndCounters()
        {
            InitializeComponent();
            try
            {
                // Sizes come from fractions of the screen. For example, a screen height of 800
                // gives a submit bar of 56 and suggestion lists of 400.
                StackSubmit.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * .5;
                ProjectNameList.HeightRequest = App.Screen_Height * .5;
                FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * .8;
                FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * .5;
                btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * .2;
                btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * .2;

                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * .2;
                LabelText.WidthRequest = App.Screen_Width * .7;
                lstHourMeterModel = objHoursMeterSqlDB.GetHourMeterList().ToList();

                // Ordering by PadNumbers gives a numeric order: "2 Digit" becomes "0000000002
                // Digit" and "10 Digit" becomes "0000000010 Digit", so 2 sorts before 10 instead
                // of after it.
                lstProductFamily = lstHourMeterModel.Select(s => s.ProductFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstProductFamily.Count == 1)
                {
                    SingleItem = lstProductFamily.FirstOrDefault();
                }
                // Starts with every record, so before any choice is made the count and the Explore
                // button cover the whole table.
                filteredHourMeterModel = lstHourMeterModel;
                // lstCount_PropertyChanged turns this text into the button caption: "1" gives "Add
                // to Cart", and any other count gives "Explore".
                lstCount.Text = lstHourMeterModel.Count().ToString();

                // CartIcon
                lstcart = objCartDB.GetCartlist().ToList();


                // Suggestions are built only when the cart has at least one entry; otherwise
                // lstStrProjectName and lstStrSectionName stay null.
                if (lstcart.Count > 0)
                {
                    // To fill the suggestion menu for Project name
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();

                    // To fill the suggestion menu for Selection / Section name
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // Cart names come first. AddRange then appends the price-list names and
                    // Distinct drops the repeats; for example, cart [A, B] plus list [B, C] gives
                    // [A, B, C].
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();


                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged with the page type name, the declaring type name, the message,
                // the stack trace and the inner exception text, and the page carries on with
                // whatever state it had reached.
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Distinct project and section ids from the price-list selection table. They are filled
        /// only inside the constructor's cart-not-empty branch.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Opens the cart page. When the user comes back, OnAppearing runs again and refreshes the
        /// badge.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters, so that string ordering matches numeric
        /// ordering. For example, "24V" becomes "0000000024V" and "110V" becomes "0000000110V".
        /// Runs longer than ten digits keep their length, because PadLeft never shortens. A null
        /// input makes Regex.Replace throw, and the calling handler's catch logs it.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        // When Product Family selection is changed
        private void xProductFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null SelectedItem, for example when nothing is chosen, leaves the view
                // unchanged.
                Picker picker = sender as Picker;
                object selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {

                    // Filters from the full list and not from the current filtered list, so
                    // choosing another family drops any earlier function, bezel and voltage
                    // narrowing. The later pickers keep their old items until they are refilled.
                    filteredHourMeterModel = lstHourMeterModel.Where(s => s.ProductFamily.Equals(selectedOption)).ToList();

                    // For searched Item count
                    lstCount.Text = filteredHourMeterModel.Count().ToString();

                    // For Distinct and also sorted as Natural Sort(to sort numbers instead of string)
                    lstFunction = filteredHourMeterModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // Shows the function picker and hides every frame below it, so bezel, voltage
                    // and product details left from an earlier path are not shown against the new
                    // family.
                    if (lstFunction != null && lstFunction.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunction;
                        FrameBezel.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // When the table has only one family, the family picker is hidden once
                        // that family is chosen.
                        if (lstProductFamily.Count == 1)
                        {
                            FrameProductFamily.IsVisible = false;
                        }

                        // Selecting the only function raises xFunction_SelectedIndexChanged, and
                        // the cascade can continue from there. If every level has a single value,
                        // choosing the family selects the function, bezel and voltage in turn and
                        // ends at the product details.
                        if (lstFunction.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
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

        // When functions selection is changed
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                object selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {

                    // Reads the family picker's current SelectedItem directly, so the result
                    // depends on that picker still holding its choice.
                    filteredHourMeterModel = lstHourMeterModel.Where(s => s.Functions.Equals(selectedOption) && s.ProductFamily.Equals(xProductFamily.SelectedItem)).ToList();

                    // For searched Item count
                    lstCount.Text = filteredHourMeterModel.Count().ToString();

                    // For Distinct and also sorted as Natural Sort(to sort numbers instead of string)
                    lstBezel = filteredHourMeterModel.Select(s => s.Bezel).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstBezel != null && lstBezel.Count > 0)
                    {
                        // Shows the bezel picker and hides the voltage picker, the recommendation
                        // and the detail frame, because those belonged to the previous function.
                        FrameBezel.IsVisible = true;
                        xBezel.ItemsSource = lstBezel;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstBezel.Count == 1)
                        {
                            xBezel.SelectedItem = lstBezel.FirstOrDefault();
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

        // When bezel selection is changed
        private void xBezel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;
                object selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {

                    // Matches on all three choices made so far. Each upper picker is read live, so
                    // the order in which the levels were chosen does not matter.
                    filteredHourMeterModel = lstHourMeterModel.Where(s => s.Bezel.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.ProductFamily.Equals(xProductFamily.SelectedItem)).ToList();

                    // For searched Item count
                    lstCount.Text = filteredHourMeterModel.Count().ToString();

                    // For Distinct and also sorted as Natural Sort(to sort numbers instead of string)
                    lstVoltage = filteredHourMeterModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        // Shows the voltage picker and hides the recommendation and detail frame
                        // until a voltage narrows the list again.
                        FrameVoltage.IsVisible = true;
                        xVoltage.ItemsSource = lstVoltage;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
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

        // When voltage selection is changed
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = sender as Picker;
            object selectedOption = picker.SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // All four choices must match. Details are shown only when exactly one record
                    // remains; two or more matches keep the detail frame hidden and the button on
                    // Explore.
                    filteredHourMeterModel = lstHourMeterModel.Where(s => s.Voltage.Equals(selectedOption) && s.Bezel.Equals(xBezel.SelectedItem) && s.Functions.Equals(xFunction.SelectedItem) && s.ProductFamily.Equals(xProductFamily.SelectedItem)).ToList();


                    // For searched Item count
                    lstCount.Text = filteredHourMeterModel.Count().ToString();

                    if (filteredHourMeterModel.Count() == 1)
                    {
                        HourMeterModel objfilteredHourMeterModel = filteredHourMeterModel.FirstOrDefault();

                        xDescription.Text = objfilteredHourMeterModel.Description;
                        // MRP is shown with the default ToString formatting of its type.
                        xMRP.Text = objfilteredHourMeterModel.MRP.ToString();
                        xCATNO.Text = objfilteredHourMeterModel.CATNO;
                        // TrimEnd removes trailing whitespace for display only; the cart entries
                        // copy the untrimmed Features value.
                        xFeatures.Text = objfilteredHourMeterModel.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // For Browsing History
                        UserBrowsingData.FillData(objfilteredHourMeterModel.CATNO, "Panel Accessories", "Hour Meter and Counters", null);
                    }

                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }

                }
                catch (Exception ex)
                {
                    string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        // Suggestion if 1 Item then open the MCD and add to cart Popup else Explore Page
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // For set cart window
                    List<Cart> lstSearchedResult = new List<Cart>();

                    Cart objCart = null;
                    foreach (HourMeterModel item in filteredHourMeterModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Hour Meter and Counters";
                        objCart.Family = "Panel Accessories";
                        // The quantity comes from the stepper's label. Convert.ToInt32 throws on
                        // text such as "1.5", and the catch then skips the navigation.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstSearchedResult.Add(objCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstSearchedResult,""));
                }
                else
                {
                    // Shows the popup layer and disables the main layout, dimmed to 0.1 opacity,
                    // behind it. btnCancel_Clicked and a successful add restore the main layout.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        /// <summary>
        /// Runs for any property change on the label, not only Text. It compares the text, so
        /// repeated calls set the same caption again.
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
        /// Case-insensitive substring match against the project names; for example, typing "ab"
        /// lists both "Lab Block" and "ABC". Contains("") would match every name, so the last check
        /// hides the list when the entry is empty. Typing also hides the project error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> listDisplayNameProjectSuggtion = new List<string>();

                    listDisplayNameProjectSuggtion = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (listDisplayNameProjectSuggtion.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = listDisplayNameProjectSuggtion;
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
        /// Setting Text raises ProjectSelectEntry_TextChanged, which reopens the list with the
        /// names that match. Hiding the list afterwards closes it again, so this order matters.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Works like ProjectSelectEntry_TextChanged for section names: a case-insensitive
        /// substring match, hidden on empty text, and it clears the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> listDisplayNameSectionSuggtion = new List<string>();

                    listDisplayNameSectionSuggtion = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (listDisplayNameSectionSuggtion.Count() > 0)
                    {
                        SectionNameList.ItemsSource = listDisplayNameSectionSuggtion;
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
        /// Setting Text reopens the list through SelectSectionEntry_TextChanged, so the list is
        /// hidden after the assignment.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        // Adding items to the cart
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();

                    List<Cart> lstcartFalse = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // The popup opens only when the count reads "1", so this takes the single
                    // filtered record. If the list is empty, reading CATNO throws and the catch
                    // logs it.
                    var objCatNo = filteredHourMeterModel.FirstOrDefault().CATNO;
                    var AlreadyAddedCartItem = lstcartFalse.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (AlreadyAddedCartItem != null)
                    {
                        Xamarin.Forms.DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }

                    // The one objCart instance is filled and written on each pass; with one
                    // filtered record, one row is added. The entry is marked not yet saved to the
                    // server, with status false, so it counts toward the badge.
                    foreach (HourMeterModel item in filteredHourMeterModel)
                    {
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Hour Meter and Counters";
                        objCart.ItemAddedDate = DateTime.Now;
                        objCart.Family = "Panel Accessories";
                        objCart.ProjectName = ProjectSelectEntry.Text;
                        objCart.SectionName = SelectSectionEntry.Text;
                        objCart.IsSavedToServer = false;
                        objCart.status = false;
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        // An empty discount leaves DiscountPercentage unset. Otherwise the text,
                        // whose range ValidateFieldsInput has already checked through
                        // discountValue, is converted to a double.
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                        {
                            objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(objCart);
                    }

                    // Hides the popup layer, re-enables the main layout and restores most of its
                    // opacity.
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    lstcart = objCartDB.GetCartlist().ToList();


                    // The badge shows only entries with status false. For example, three open
                    // entries and two with status true give "3".
                    int iTotalItem = lstcart.Where(s => s.status.Equals(false)).Count();

                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", iTotalItem), Color.DarkRed, Color.White);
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

        /// <summary>
        /// Checks the project, the section and then the discount, stopping at the first failure so
        /// that only one error label is shown at a time. The discount check uses discountValue, so
        /// the -1 set for non-numeric text fails here. Whitespace-only names pass, because only
        /// empty and null are rejected.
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

            else
            {
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }

        /// <summary>
        /// Runs each time the page shows, including after returning from the cart. With no records
        /// it warns the user and leaves the page; otherwise it refreshes the cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {

                if (lstHourMeterModel == null || lstHourMeterModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Hours Meter & Counters", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // Updating the Cart badge
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var iTotalItem = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", iTotalItem), Color.DarkRed, Color.White);
            }
        }

        // Close the Popup
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without writing to the cart. The project, section, quantity and
            // discount already entered stay in their fields for the next time it opens.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // A stepper value of 3.0 becomes "3", which Convert.ToInt32 later reads as the
            // quantity.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // This pattern is anchored, so only text that is wholly a number matches. Text
                // such as "5a" shows the error and marks discountValue as out of range.
                Boolean isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Examples: "12.5" gives 12.5 and no error; "100" shows the error, because the
                // upper bound is excluded; "-3" matches the pattern but fails the lower bound;
                // empty text resets the value to 0 and hides the error.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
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
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
