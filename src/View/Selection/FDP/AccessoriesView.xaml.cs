/*
 * Narrows a locally stored accessories list through four cascading pickers (type, then voltage,
 * then family, then suitable). Each choice rebuilds the next picker's choices from the rows still
 * matching, and selects that choice automatically when only one remains. The shared
 * filteredAccessoriesList and the count label carry the state between steps. When exactly one row
 * matches, its details are shown, and the action label changes from "Explore" to "Add to Cart".
 * Explore opens a page listing every remaining row as cart items. Add to Cart opens a popup for
 * project, section, quantity and discount, validates them, rejects a duplicate pending cart row,
 * stores the new row and refreshes the toolbar badge with the pending count.
 */
namespace CyleRa.View.Selection.FDP
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using MeldaNix.ViewModels;
    using CyleRa.CommonUtlity;
    using CyleRa.CommonUtlity.BrowsingData;
    using CyleRa.DatabaseSqlLite;
    using CyleRa.DatabaseSqlLite.FDPDB;
    using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
    using CyleRa.Interface;
    using CyleRa.Model.FDP;
    using CyleRa.Model.PriceList_ProductSelection;
    using CyleRa.Services;
    using CyleRa.View.CartView;
    using CyleRa.View.SharedItemsExplore;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Interaction logic for AccessoriesView.xaml.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessoriesView : ContentPage
    {
        /// <summary>
        /// The list of types.
        /// </summary>
        public List<string> lststrType { get; set; }

        /// <summary>
        /// The list of voltages.
        /// </summary>
        public List<string> lststrVoltage { get; set; }

        /// <summary>
        /// The list of families.
        /// </summary>
        public List<string> lststrFamily { get; set; }

        /// <summary>
        /// The list of suitables.
        /// </summary>
        public List<string> lststrSuitable { get; set; }

        /// <summary>
        /// The list for filtered Accessories.
        /// </summary>
        public List<Accessories> filteredAccessoriesList = new List<Accessories>();

        /// <summary>
        /// Do for PriceList_ProductSelection Data.
        /// </summary>
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        /// <summary>
        /// The objprice list product selection model.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// The list project.
        /// </summary>
        public List<string> listProject { get; set; }

        /// <summary>
        /// The list selection.
        /// </summary>
        public List<string> listSelection { get; set; }

        /// <summary>
        /// The list strproject name.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }

        /// <summary>
        /// The list strsection name.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// The discount value.
        /// </summary>
        public decimal discountValue;

        /// <summary>
        /// The isSelectedfromProjectList.
        /// </summary>
        public bool isSelectedfromProjectList;

        /// <summary>
        /// The isSelectedfromSectionList.
        /// </summary>
        public bool isSelectedfromSectionList;

        /// <summary>
        /// The list accessories.
        /// </summary>
        private List<Accessories> lstAccessories = new List<Accessories>();

        /// <summary>
        /// The object of objAccessoriesDB for Accessories DB.
        /// </summary>
        private AccessoriesDB objAccessoriesDB = new AccessoriesDB();

        /// <summary>
        /// The cart db.
        /// </summary>
        private CartDB objCartDB = new CartDB();

        /// <summary>
        /// The  cart list.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessoriesView"/> class.
        /// </summary>
        public AccessoriesView()
        {
            // The named XAML elements used below are only assigned by InitializeComponent, so it
            // must run before any sizing or ItemsSource assignment.
            this.InitializeComponent();
            // Errors are logged rather than rethrown, so a failure part-way leaves the page with
            // whatever lists and sizes were already assigned.
            try
            {
                // Sizes are fractions of the screen: on a screen 800 units tall the submit bar
                // gets 56 and the popup frame 400. Some sizes come from ScreenheightWidth and
                // others from App.Screen_Height and App.Screen_Width.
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
                // Every accessory row is read once here; all later filtering works on this
                // in-memory list, not on the database.
                this.lstAccessories = this.objAccessoriesDB.GetAccessoriesList().ToList();
                // Sorting by the padded key makes digit runs compare by value while the list keeps
                // the original strings. For example, "Type 10" pads to "Type 0000000010", so it
                // sorts after "Type 2" ("Type 0000000002"). Distinct then drops repeated values.
                this.lststrType = this.lstAccessories.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (this.lststrType != null && this.lststrType.Count > 0)
                {
                    // The picker is given choices only when at least one type exists.
                    this.xType.ItemsSource = this.lststrType;
                }

                // A single type is selected without a tap. Setting SelectedItem changes the
                // picker's selected index, and that index change is what the SelectedIndexChanged
                // handlers respond to, so the cascade can begin from here.
                if (this.lststrType.Count == 1)
                {
                    this.xType.SelectedItem = this.lststrType.FirstOrDefault();
                }

                // Until a type is chosen, the filtered list is the same instance as the full list,
                // so Explore at this point would offer every accessory.
                this.filteredAccessoriesList = this.lstAccessories;
                // The count text drives the action label through lstCount_PropertyChanged, which
                // shows "Add to Cart" only for "1".
                this.lstCount.Text = this.lstAccessories.Count.ToString();

                this.lstcart = this.objCartDB.GetCartlist().ToList();
                // Suggestions for project and section names are built only when the cart already
                // has rows. With an empty cart, lstStrProjectName and lstStrSectionName stay null,
                // and the TextChanged handlers offer no suggestions.
                if (this.lstcart.Count > 0)
                {
                    this.objPriceListProduct_SelectionModel = this.objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    // Project and section names from the price-list product selection table are
                    // collected separately, to be merged with the cart's names below.
                    this.listProject = this.objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    this.listSelection = this.objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // The cart is queried again for each name list rather than reading lstcart.
                    this.lstStrProjectName = this.objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    this.lstStrSectionName = this.objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first and price-list names follow. Distinct removes names
                    // found in both: cart ["A","B"] plus price list ["B","C"] gives ["A","B","C"].
                    this.lstStrProjectName.AddRange(this.listProject);
                    this.lstStrProjectName = this.lstStrProjectName.Distinct().ToList();
                    this.lstStrSectionName.AddRange(this.listSelection);
                    this.lstStrSectionName = this.lstStrSectionName.Distinct().ToList();
                    this.SectionNameList.ItemsSource = this.lstStrSectionName;
                    this.ProjectNameList.ItemsSource = this.lstStrProjectName;
                }
            }
            catch (Exception ex)
            {
                // currentMethodName here holds the declaring type's name, so the first two logged
                // values are both the class name.
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Padding characters.
        /// </summary>
        /// <param name="input">input parameter.</param>
        /// <returns>returns string value.</returns>
        public static string PadNumbers(string input)
        {
            // Each run of digits is left-padded with zeros to ten characters, so "12V" becomes
            // "0000000012V". Runs already ten digits or longer are left unchanged by PadLeft. A
            // null input makes Regex.Replace throw ArgumentNullException.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Carticon clicked event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // PushAsync is not awaited, so the handler returns before the navigation completes.
            this.Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Xtype selected index changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is an object; the filters below compare it with string Equals,
                // which matches on the text content when the item is a string.
                object selectedOption = (sender as Picker).SelectedItem;

                // With no chosen item the handler leaves the filter, the count and the frames
                // unchanged.
                if (selectedOption != null)
                {
                    // The filter starts again from the full list using the type alone, so picking
                    // a new type discards any voltage, family or suitable narrowing.
                    this.filteredAccessoriesList = this.lstAccessories.Where(s => s.Type.Equals(selectedOption)).ToList();
                    this.lstCount.Text = this.filteredAccessoriesList.Count().ToString();

                    // Voltage choices come only from rows of the chosen type, ordered by the same
                    // padded key as the types.
                    this.lststrVoltage = this.filteredAccessoriesList.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (this.lststrVoltage != null && this.lststrVoltage.Count > 0)
                    {
                        this.xVoltage.ItemsSource = this.lststrVoltage;
                        // Showing the voltage frame and hiding every deeper frame keeps the
                        // visible pickers in step with the filter depth. The hidden pickers keep
                        // their old choices until a later step repopulates them.
                        this.FrameVoltage.IsVisible = true;
                        this.FrameFamily.IsVisible = false;
                        this.FrameSuitable.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        // A single voltage is chosen automatically, which moves the cascade on to
                        // the family step.
                        if (this.lststrVoltage.Count == 1)
                        {
                            this.xVoltage.SelectedItem = this.lststrVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Voltage selected index changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Rows are filtered from the full list again, reading the type from xType. The
                    // result therefore matches both the type and the voltage pickers regardless of
                    // what filteredAccessoriesList held before.
                    this.filteredAccessoriesList = this.lstAccessories.Where(s => s.Type.Equals(this.xType.SelectedItem) && s.Voltage.Equals(selectedOption)).ToList();
                    this.lstCount.Text = this.filteredAccessoriesList.Count().ToString();
                    this.lststrFamily = this.filteredAccessoriesList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (this.lststrFamily != null && this.lststrFamily.Count > 0)
                    {
                        this.xFamily.ItemsSource = this.lststrFamily;
                        // The voltage frame is left as it is, since this step sits below it. Only
                        // the deeper frames are hidden.
                        this.FrameFamily.IsVisible = true;
                        this.FrameSuitable.IsVisible = false;
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        // A single family is chosen automatically, which moves the cascade on to
                        // the suitable step.
                        if (this.lststrFamily.Count == 1)
                        {
                            this.xFamily.SelectedItem = this.lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Xfamily selected index changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // All three upper picker values must match, so the family choices offered
                    // earlier always lead to at least one row here.
                    this.filteredAccessoriesList = this.lstAccessories.Where(s => s.Type.Equals(this.xType.SelectedItem) && s.Voltage.Equals(this.xVoltage.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    this.lstCount.Text = this.filteredAccessoriesList.Count().ToString();
                    // Suitable choices come only from the rows left after type, voltage and
                    // family.
                    this.lststrSuitable = this.filteredAccessoriesList.Select(s => s.Suitable).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (this.lststrSuitable != null && this.lststrSuitable.Count > 0)
                    {
                        this.xSuitable.ItemsSource = this.lststrSuitable;
                        this.FrameSuitable.IsVisible = true;
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                        // A single suitable value is chosen automatically, which runs the final
                        // step and can show the product details without a tap.
                        if (this.lststrSuitable.Count == 1)
                        {
                            this.xSuitable.SelectedItem = this.lststrSuitable.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Xsuitable selected index changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void xSuitable_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // This is the last step: a row must match all four picker values.
                    this.filteredAccessoriesList = this.lstAccessories.Where(s => s.Type.Equals(this.xType.SelectedItem) && s.Voltage.Equals(this.xVoltage.SelectedItem) && s.Family.Equals(this.xFamily.SelectedItem) && s.Suitable.Equals(selectedOption)).ToList();
                    this.lstCount.Text = this.filteredAccessoriesList.Count().ToString();
                    // Details show only when exactly one row matches. If several rows share all
                    // four values, the details stay hidden and the action remains Explore.
                    if (this.filteredAccessoriesList.Count == 1)
                    {
                        Accessories obj = this.filteredAccessoriesList.FirstOrDefault();
                        this.xMRP.Text = obj.MRP;
                        this.xDescription.Text = obj.Description;
                        this.xCATNO.Text = obj.CATNO;
                        // Trailing whitespace is trimmed from the features before they are
                        // displayed.
                        this.xFeatures.Text = obj.Features.TrimEnd();
                        this.FrameMCD.IsVisible = true;
                        this.xRecommedProduct.IsVisible = true;
                        // The catalogue number is recorded in the browsing data only when a single
                        // product is shown.
                        UserBrowsingData.FillData(obj.CATNO, "FDP", "Accessories", null);
                    }
                    else
                    {
                        // With zero or several matches, the details frame and the
                        // recommended-product area are hidden.
                        this.FrameMCD.IsVisible = false;
                        this.xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Explore stack tapped event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The branch depends on the action label set by lstCount_PropertyChanged. Any
                // count other than 1, including 0, shows "Explore", and 0 rows opens the explore
                // page with an empty list.
                if (this.LabelText.Text == "Explore")
                {
                    List<Cart> lstCartItems = new List<Cart>();
                    Cart cartItem = null;
                    // Each remaining row becomes a new Cart object with the fixed "FDP" family and
                    // "Accessories" subfamily labels.
                    foreach (Accessories obj in this.filteredAccessoriesList)
                    {
                        cartItem = new Cart();
                        cartItem.CATNO = obj.CATNO;
                        cartItem.Description = obj.Description;
                        cartItem.MRP = obj.MRP;
                        cartItem.Features = obj.Features;
                        cartItem.SubFamily = "Accessories";
                        cartItem.Family = "FDP";
                        // The quantity is the stepper's value as written to QuantityLabel.
                        // Convert.ToInt32 throws on text that is not an integer, and that is
                        // caught below.
                        cartItem.Quantity = Convert.ToInt32(this.QuantityLabel.Text);
                        lstCartItems.Add(cartItem);
                    }

                    this.Navigation.PushAsync(new SharedExploreItems(lstCartItems, string.Empty));
                }
                else
                {
                    // When exactly one row matches, the add-to-cart popup opens. The main content
                    // is disabled and dimmed to 0.1 opacity until OK or Cancel restores it.
                    this.AbsoluteLay.IsVisible = true;
                    this.FramePopup.IsVisible = true;
                    this.mainStack.IsEnabled = false;
                    this.mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Projects the name list item tapped.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e param.</param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text below raises ProjectSelectEntry_TextChanged. The tapped name is an
            // exact match, so that handler returns early, and the list stays hidden as set on the
            // next line.
            this.isSelectedfromProjectList = true;
            this.ProjectSelectEntry.Text = e.Item.ToString();
            this.ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Projects the select entry text changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The list is null when the cart was empty at construction. No suggestions or errors
            // are shown then.
            if (this.lstStrProjectName != null)
            {
                List<string> filtered = new List<string>();
                // Matching ignores case through ToLower. With names ["Alpha","Alps"], typing "al"
                // lists both. Typing "alpha" finds an exact match and returns, leaving the list as
                // it was.
                int count = this.lstStrProjectName.Where(s => s.ToLower().Equals(this.ProjectSelectEntry.Text.ToLower())).Count();
                filtered = this.lstStrProjectName.Where(s => s.ToLower().Contains(this.ProjectSelectEntry.Text.ToLower())).ToList();

                // An exact match returns before any visibility change, so a list shown for an
                // earlier partial entry stays visible.
                if (count > 0)
                {
                    return;
                }

                // Partial matches replace the list's ItemsSource, so only names containing the
                // typed text are offered.
                if (filtered.Count() > 0)
                {
                    this.ProjectNameList.IsVisible = true;
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.ItemsSource = filtered;
                }
                else
                {
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.IsVisible = false;
                }

                // Empty text matches every name by Contains, so the steps above first show the
                // full list. This check then hides it and shows the error instead.
                if (this.ProjectSelectEntry.Text == string.Empty)
                {
                    this.errorProjectSelectEntry.IsVisible = true;
                    this.ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                // Without suggestion lists the error label is kept hidden; ValidateFieldsInput
                // still reports an empty project name.
                this.errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        ///  Selections the section entry text changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This mirrors the project handler, using the section names and the section entry and
            // error label.
            if (this.lstStrSectionName != null)
            {
                List<string> filtered = new List<string>();
                // Comparison is case-insensitive. An exact match returns early and leaves the
                // list's visibility unchanged.
                int count = this.lstStrSectionName.Where(s => s.ToLower().Equals(this.SelectSectionEntry.Text.ToLower())).Count();
                filtered = this.lstStrSectionName.Where(s => s.ToLower().Contains(this.SelectSectionEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }

                if (filtered.Count() > 0)
                {
                    this.SectionNameList.ItemsSource = filtered;
                    this.SectionNameList.IsVisible = true;
                    this.errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    this.errorSelectionSelectEntry.IsVisible = false;
                    this.SectionNameList.IsVisible = false;
                }

                // An empty entry ends with every suggestion hidden and the section error shown, as
                // in the project handler.
                if (this.SelectSectionEntry.Text == string.Empty)
                {
                    this.errorSelectionSelectEntry.IsVisible = true;
                    this.SectionNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                this.errorSelectionSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Sections the name list item tapped.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text raises SelectSectionEntry_TextChanged, which returns early on the exact
            // match. The list is then hidden here.
            this.isSelectedfromSectionList = true;
            this.SelectSectionEntry.Text = e.Item.ToString();
            this.SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Steppers the qty value changed event.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper value is a double; a value of 3 is written as "3", which the cart code
            // later reads with Convert.ToInt32.
            this.QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Events to handle the x discount changed.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number counts as valid
                // here. Other text shows the error label and marks discountValue as out of range.
                bool isvalid = Regex.IsMatch(this.xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // An empty entry sets discountValue to 0 with no error, so an empty discount
                // passes validation.
                if (this.xDiscount.Text != string.Empty)
                {
                    // The pattern allows a leading minus sign, so negative numbers reach the range
                    // check rather than the not-a-number branch.
                    if (isvalid)
                    {
                        this.discountValue = Convert.ToDecimal(this.xDiscount.Text);
                        // Accepted discounts are from 0 up to but not including 100. "12.5"
                        // passes; "100" and "-5" show the error and keep their value, which
                        // ValidateFieldsInput then rejects.
                        if (this.discountValue < (decimal)0.0 || this.discountValue >= 100)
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
                        // Non-numeric text such as "abc" stores -1, which ValidateFieldsInput's
                        // range check rejects.
                        this.discountValue = -1;
                        this.errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    this.discountValue = 0;
                    this.errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Events to handle the btnokayAdd cart clicked.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is stored unless the project name, the section name and the discount all
                // pass validation.
                if (this.ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only cart rows with status false are checked for duplicates; these are the
                    // same rows counted for the badge.
                    List<Cart> lstCart = this.objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only after the count label read "1", so the first filtered
                    // row is the product being added.
                    var objCatNo = this.filteredAccessoriesList.FirstOrDefault().CATNO;
                    // A duplicate needs the same catalogue number, project name and section name.
                    // Equals is case-sensitive, so "Alpha" and "alpha" count as different
                    // projects.
                    var existing = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(this.ProjectSelectEntry.Text) && s.SectionName.Equals(this.SelectSectionEntry.Text));
                    if (existing != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    else
                    {
                        // One Cart object is filled from each filtered row and passed to
                        // AddToCart. On this path the list holds the single shown product.
                        foreach (Accessories obj in this.filteredAccessoriesList)
                        {
                            objCart.CATNO = obj.CATNO;
                            objCart.Description = obj.Description;
                            objCart.MRP = obj.MRP;
                            objCart.Features = obj.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Accessories";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = this.ProjectSelectEntry.Text;
                            objCart.SectionName = this.SelectSectionEntry.Text;
                            // New rows start with status false, so they count as pending both in
                            // the duplicate check and in the badge count.
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(this.QuantityLabel.Text);
                            // The discount is stored only when the entry has text. It is converted
                            // from the entry text, not from discountValue, and otherwise is left
                            // at the Cart default.
                            if (this.xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(this.xDiscount.Text);
                            }

                            this.objCartDB.AddToCart(objCart);
                        }

                        // After storing, the overlay is hidden and the main content re-enabled, so
                        // the page can be used again.
                        this.AbsoluteLay.IsVisible = false;
                        this.mainStack.IsEnabled = true;
                        this.mainStack.Opacity = 0.9;
                        // The cart is re-read so that the new row is included. With 2 pending rows
                        // before, the badge shows "3".
                        this.lstcart = this.objCartDB.GetCartlist().ToList();
                        int count = this.lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set only when the page has toolbar items, and always on the
                        // first one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                                            this,
                                            this.ToolbarItems.First(),
                                             $"{count}",
                            Color.DarkRed,
                            Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Events to handle the btnCancel clicked.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel stores nothing. The project, section, quantity and discount entries keep
            // their text for the next opening.
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            this.mainStack.Opacity = (float)1.0;
        }

        /// <summary>
        /// Events to handle the lstCount property changed.
        /// </summary>
        /// <param name="sender">sender parameter.</param>
        /// <param name="e">e parameter.</param>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The handler runs for any property change on lstCount and always recomputes the
            // action label from the current Text.
            if (this.lstCount != null)
            {
                // Only the exact text "1" gives "Add to Cart"; "0", "5" or any other text gives
                // "Explore".
                if (this.lstCount.Text == "1")
                {
                    this.LabelText.Text = "Add to Cart";
                }
                else
                {
                    this.LabelText.Text = "Explore";
                }
            }
        }

        /// <summary>
        /// Validates the fields input.
        /// </summary>
        /// <returns>returns boolean value.</returns>
        public bool ValidateFieldsInput()
        {
            // The checks run in order: project name, then section name, then discount. The first
            // failure shows only its own error label and returns false.
            if (this.ProjectSelectEntry.Text == string.Empty || this.ProjectSelectEntry.Text == null)
            {
                this.errorProjectSelectEntry.Text = "Please enter the project name";
                this.errorProjectSelectEntry.IsVisible = true;
                return false;
            }

            if (this.SelectSectionEntry.Text == string.Empty || this.SelectSectionEntry.Text == null)
            {
                this.errorSelectionSelectEntry.Text = "Please enter the Selection name";
                // The project error is hidden here, so only the section error is visible when this
                // check fails.
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = true;
                return false;
            }

            // discountValue follows the entry: 0 when it is empty, -1 when it is not a number.
            if (this.discountValue < (decimal)0.0 || this.discountValue >= 100)
            {
                // The name error labels are hidden so that only the discount error shows.
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = false;
                this.errorDiscountLabel.IsVisible = true;
                return false;
            }

            // On success all three error labels are cleared before returning true.
            this.errorDiscountLabel.IsVisible = false;
            this.errorProjectSelectEntry.IsVisible = false;
            this.errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        /// <summary>
        /// Events to handle the appearing event.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no accessories, a warning is shown and the page is popped. DisplayAlert is
                // not awaited, so PopAsync starts without waiting for Ok.
                if (this.lstAccessories == null || this.lstAccessories.Count == 0)
                {
                    this.DisplayAlert("Warning", "No Data in Accessories", "Ok");
                    this.Navigation.PopAsync();
                    return;
                }

                // The badge is refreshed each time the page appears, so returning from the cart
                // page shows the current pending count. Any exception here is ignored without
                // logging.
                this.UpdatSelectionView();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Updats the selection view.
        /// </summary>
        public void UpdatSelectionView()
        {
            // The badge counts only cart rows whose status is false.
            this.lstcart = this.objCartDB.GetCartlist().ToList();
            int count = this.lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // The sleep blocks the calling thread for 300 ms before the badge is set. When
                // called from OnAppearing, that is the thread running the page's lifecycle.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                                this,
                                this.ToolbarItems.First(),
                                 $"{count}",
                Color.DarkRed,
                Color.White);
            }
        }
    }
}
