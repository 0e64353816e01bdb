/*
 * Narrows a catalogue of MCCB accessory records through four cascading pickers (Int_Ext, then
 * Type, SuitableFor and Other), and then either explores the matches or adds a single match to the
 * cart. Each picker handler rebuilds filteredMCCBAccList from the full list lstMCCBAcc using the
 * current choice of every earlier picker, then fills the next picker. The match count written to
 * lstCount decides whether the bottom button reads "Add to Cart" or "Explore". "Add to Cart" opens
 * a popup that collects project, section, quantity and discount, validates them and writes a cart
 * row unless a matching pending row already exists. The toolbar badge shows how many cart rows
 * have status false.
 */
using MeldaNix.ViewModels;
using CyleRa.View.CartView;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PowerGear.MCCBModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CyleRa.View.Selection.PowerGear.MCCB
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MCCB_AccView : ContentPage
    {
        /// <summary>
        /// Option lists for the pickers. lststrINT_EXT is filled once in the constructor; the other
        /// three are rebuilt by the picker handlers whenever an earlier choice changes.
        /// </summary>
        public List<string> lststrINT_EXT { get; set; }
        public List<string> lststrType { get; set; }
        public List<string> lststrSuitableFor { get; set; }
        public List<string> lststrOther { get; set; }
        /// <summary>
        /// Distinct project and section names taken from the price-list selection records; they are
        /// merged into the suggestion lists below.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Suggestion sources for the project and section entries. They stay null when the cart was
        /// empty at construction, and the TextChanged handlers then skip suggestions entirely.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Current match set, read by both the Explore path and the Add to Cart path. It starts as
        /// the same list object as lstMCCBAcc and is replaced by a new list on each picker change.
        /// </summary>
        public List<MCCBAcc> filteredMCCBAccList = new List<MCCBAcc>();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        /// <summary>
        /// Full catalogue, loaded once. Every filter starts from this list rather than from the
        /// previous result, so changing an earlier picker never has to undo later filters.
        /// </summary>
        List<MCCBAcc> lstMCCBAcc = new List<MCCBAcc>();
        MCCBAccDB objMCCBAccDB = new MCCBAccDB();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Set by xDiscount_TextChanged and overwritten by ValidateFieldsInput when it parses the
        /// discount text.
        /// </summary>
        public decimal discountValue = 0;
        /// <summary>
        /// Cached cart rows, refreshed after each add and when the page appears, so the badge count
        /// can be taken from them.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        public MCCB_AccView()
        {
            this.InitializeComponent();
            // Sizes are fractions of the screen; for example, with a screen height of 800, the
            // submit bar requests 56 and the popup requests 400.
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
            lstMCCBAcc = objMCCBAccDB.GetMCCBAccList().ToList();
            // Options are sorted by their PadNumbers form so that embedded numbers compare by
            // value rather than character by character.
            lststrINT_EXT = lstMCCBAcc.Select(s => s.Int_Ext).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            filteredMCCBAccList = lstMCCBAcc;
            // lstCount.Text holds the match count that lstCount_PropertyChanged reads to choose
            // the button label; here it is the size of the whole catalogue.
            lstCount.Text = lstMCCBAcc.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section suggestions are built only when the cart already has rows.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first, then price-list names are appended and Distinct drops
                // repeats. For example, cart projects "A","B" and price-list projects "B","C" give
                // "A","B","C".
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Binding to the page itself lets the XAML reach the public list properties.
            BindingContext = this;
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Left-pads each run of digits to 10 characters, so "16" becomes "0000000016" and sorts
        /// before "0000000100". Runs already 10 or more digits long are left unchanged, and a null
        /// input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// First level of the cascade: filters the catalogue by Int_Ext alone and offers the
        /// distinct Types of what remains.
        /// </summary>
        private void xINTEXT_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The picker item is a string, so Equals compares values. A null selection
                    // leaves the filter and the count unchanged.
                    filteredMCCBAccList = lstMCCBAcc.Where(s => s.Int_Ext.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCCBAccList.Count().ToString();
                    lststrType = filteredMCCBAccList.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrType != null && lststrType.Count > 0)
                    {
                        xType.ItemsSource = lststrType;
                        // Showing the Type frame while hiding every lower frame and the detail
                        // panel keeps choices made on a previous path from being displayed.
                        FrameType.IsVisible = true;
                        FrameSuitableFor.IsVisible = false;
                        FrameOther.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one option it is chosen automatically. Setting SelectedItem
                        // raises xType_SelectedIndexChanged, so a chain of single options cascades
                        // down to the Other picker without any taps.
                        if (lststrType.Count == 1)
                        {
                            xType.SelectedItem = lststrType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failing step leaves the screen as it
                // was before the change.
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Re-applies the current Int_Ext choice read from its picker, together with
                    // the new Type, against the full list.
                    filteredMCCBAccList = lstMCCBAcc.Where(s => s.Int_Ext.Equals(xINTEXT.SelectedItem) && s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCCBAccList.Count().ToString();
                    // Same pattern one level down: the distinct SuitableFor values of the narrowed
                    // set become the next picker's options, and a single value is auto-selected.
                    lststrSuitableFor = filteredMCCBAccList.Select(s => s.SuitableFor).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSuitableFor != null && lststrSuitableFor.Count > 0)
                    {
                        xSuitableFor.ItemsSource = lststrSuitableFor;
                        FrameSuitableFor.IsVisible = true;
                        FrameOther.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrSuitableFor.Count == 1)
                        {
                            xSuitableFor.SelectedItem = lststrSuitableFor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xSuitableFor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Applies all three upper choices read from their pickers plus the new
                    // SuitableFor value.
                    filteredMCCBAccList = lstMCCBAcc.Where(s => s.Int_Ext.Equals(xINTEXT.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.SuitableFor.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCCBAccList.Count().ToString();
                    lststrOther = filteredMCCBAccList.Select(s => s.Other).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrOther != null && lststrOther.Count > 0)
                    {
                        xOther.ItemsSource = lststrOther;
                        FrameOther.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrOther.Count == 1)
                        {
                            xOther.SelectedItem = lststrOther.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xOther_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The last level filters on all four fields. Several records can still share
                    // the same four values.
                    filteredMCCBAccList = lstMCCBAcc.Where(s => s.Int_Ext.Equals(xINTEXT.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.SuitableFor.Equals(xSuitableFor.SelectedItem) && s.Other.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCCBAccList.Count().ToString();
                    // Details are shown only for exactly one match. With two or more, the panel is
                    // hidden and the count leaves the button on "Explore".
                    if (filteredMCCBAccList.Count == 1)
                    {
                        var MCCBItem = filteredMCCBAccList.FirstOrDefault();
                        xMRP.Text = MCCBItem.MRP.ToString();
                        xDescription.Text = MCCBItem.Description;
                        xCATNO.Text = MCCBItem.CATNO;
                        xFeatures.Text = MCCBItem.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records that this catalogue number was browsed, under fixed family,
                        // subfamily and category labels.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(MCCBItem.CATNO, "PowerGear", "MCCB", "Accessories and Spares");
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
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label is set by lstCount_PropertyChanged: "Explore" for any count other than
                // 1, otherwise "Add to Cart", which opens the popup below.
                if (LabelText.Text == "Explore")
                {
                    // A local list that hides the field of the same name, so exploring does not
                    // change the cached cart rows.
                    List<Cart> lstcart = new List<Cart>();
                    Cart cartTab = null;
                    foreach (var dto in filteredMCCBAccList)
                    {
                        cartTab = new Cart();
                        cartTab.CATNO = dto.CATNO;
                        cartTab.Description = dto.Description;
                        cartTab.MRP = dto.MRP;
                        cartTab.Features = dto.Features;
                        cartTab.SubFamily = "MCCB";
                        cartTab.Family = "Powergear";
                        // The quantity comes from QuantityLabel, which the stepper writes. Text
                        // that is not a whole number makes Convert.ToInt32 throw, and the catch
                        // block logs it.
                        cartTab.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(cartTab);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, "Accessories and Spares"));
                }
                else
                {
                    // Shows the popup and disables and dims the main stack to opacity 0.1 so that
                    // it cannot be used underneath.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Null when no cart rows existed at construction, in which case typing produces no
                // suggestions.
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstGetProjectName = new List<string>();
                    // Case-insensitive substring match done by lowering both sides; for example,
                    // "ab" matches "Lab Block".
                    lstGetProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstGetProjectName.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstGetProjectName;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text matches every name, so the list is hidden explicitly instead of
                    // showing every project.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstGetSectionName = new List<string>();
                    // Same case-insensitive substring filter, applied to section names.
                    lstGetSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstGetSectionName.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstGetSectionName;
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
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text raises SelectSectionEntry_TextChanged, which can show the list again.
            // The list is hidden afterwards so that it stays closed.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Same ordering as for sections: the text is set first, and the list is hidden after
            // the TextChanged handler has run.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label text is the quantity source for both the explore list and the cart row.
            // Whole-number stepper values format without a decimal point.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits and an optional fraction: "12.5" and "-3"
                // match, while ".5" and "12." do not.
                bool isValid = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // An empty field resets the discount to 0 and clears the error.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isValid)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Valid range is 0 up to but not including 100: 99.99 is accepted and 100
                        // is rejected. This handler only shows the label; blocking the add is left
                        // to ValidateFieldsInput.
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
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {

                    Cart cart = new Cart();
                    string objCatNo;
                    // Only pending rows (status false) count for the duplicate check.
                    var filteredCartByStatus = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredMCCBAccList.FirstOrDefault().CATNO;
                    // A duplicate means the same catalogue number, project name and section name.
                    // The same item under a different project or section is added as a new row.
                    if (filteredCartByStatus.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The button reads "Add to Cart" only for a single match, so in that case
                        // this loop writes one row.
                        foreach (var dto in filteredMCCBAccList)
                        {
                            cart.CATNO = dto.CATNO;
                            cart.Description = dto.Description;
                            cart.MRP = dto.MRP;
                            cart.Features = dto.Features;
                            cart.Family = "Powergear";
                            cart.SubFamily = "MCCB";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is set only when text is present; otherwise the row
                            // keeps the Cart object's default value.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }

                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart so that the badge shows the number of pending rows,
                        // now including the one just added.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set only when the page has at least one toolbar item; the
                        // first item receives it.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Maps the match count to the button label: "1" gives "Add to Cart", while "0" or "3" give
        /// "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Guards against change events raised before the lstCount field has been assigned.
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
        /// Checks the project, then the section, then the discount. The first failure shows its own
        /// error label, hides the earlier ones and returns false.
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
            else
            {
                // Validation parses the current discount text into discountValue; an empty field
                // keeps discountValue as last set by xDiscount_TextChanged.
                if ((!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out discountValue)) || discountValue < 0 || discountValue >= 100)
                {
                    // Example: "100" parses but fails the upper bound, and "abc" fails TryParse,
                    // which also resets discountValue to 0.
                    errorProjectSelectEntry.IsVisible = false;
                    errorSelectionSelectEntry.IsVisible = false;
                    errorDiscountLabel.IsVisible = true;
                    return false;
                }
                else
                {
                    errorDiscountLabel.IsVisible = false;
                }
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                // With an empty catalogue the page warns and pops itself. DisplayAlert is not
                // awaited, so the pop starts without waiting for the alert to be dismissed.
                if (lstMCCBAcc == null || lstMCCBAcc.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Accessories and Spares", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                // Refreshes the badge each time the page appears, which picks up cart changes made
                // on other pages.
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var methodNameLog = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodNameLog, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts pending cart rows (status false) and shows that count on the first toolbar item,
        /// if one exists.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
            }
        }
    }
}
