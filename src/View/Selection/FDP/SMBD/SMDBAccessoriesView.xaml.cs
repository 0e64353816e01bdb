/*
 * Xamarin.Forms page that narrows a locally stored list of SMDB accessories through four cascading
 * pickers (type, rating, number of 250A outgoings, number of 100A outgoings), then either opens an
 * explore list of the matches or adds the single match to the cart under a project and section
 * name. The constructor loads every accessory once, and each picker handler refilters that full
 * list by the current selection of every earlier picker plus its own. Each handler then fills the
 * next picker and hides the frames below it. filteredListSMDBAccessories holds the current result,
 * and the count label, explore and add-to-cart all read it. lstCount_PropertyChanged turns the
 * count into the bottom button's caption, which picks between exploring and the add-to-cart popup.
 * Project and section suggestions merge names from the cart and the price list selection table,
 * and the cart badge counts cart rows whose status is false.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.FDPDB.SMBDDatabase;
using CyleRa.Interface;
using CyleRa.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using CyleRa.Model.PriceList_ProductSelection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Model.FDP.SMBD;
using CyleRa.Services;

namespace CyleRa.View.Selection.FDP.SMBD
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SMDBAccessoriesView : ContentPage
    {
        #region Public Variable
        public List<string> lststrType { get; set; }
        public List<string> lststrSMDbRating_A { get; set; }
        public List<string> lststrNoOf250AOutgoing { get; set; }
        public List<string> lststrNoOf100AOutgoing { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set by xDiscount_TextChanged: 0 when the field is empty or never edited, -1 for text
        /// that is not a number, otherwise the parsed value. ValidateFieldsInput rejects anything
        /// outside 0 up to but not including 100.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Current filter result shared by the count label, the detail fields, explore and
        /// add-to-cart. Each picker handler replaces it with a new list.
        /// </summary>
        public List<SMDBAccessories> filteredListSMDBAccessories = new List<SMDBAccessories>();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Set to true when a suggestion is tapped in the matching list.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        #endregion

        #region private Variable
        /// <summary>
        /// Full unfiltered list, loaded once in the constructor. Every picker handler filters from
        /// this list rather than from the previous result, so changing an earlier picker does not
        /// compound with an older filter.
        /// </summary>
        private List<SMDBAccessories> lstSMDBAccessories = new List<SMDBAccessories>();
        private SMDBAccessoriesDB ObjSMDBAccessoriesDB = new SMDBAccessoriesDB();
        private PriceList_ProductSelectionDB ObjPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> ObjPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB ObjCartDB = new CartDB();
        private List<Cart> LstCart = new List<Cart>();
        #endregion

        #region public constructor
        public SMDBAccessoriesView()
        {
            InitializeComponent();
            #region ScreenSetting
            // Sizes are fractions of the screen, for example a submit bar 7% of the screen height
            // and a popup 80% of its width.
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
            #endregion

            #region For Type Data retrieve 
            lstSMDBAccessories = ObjSMDBAccessoriesDB.GetDBAccessoriesList().ToList();
            // Values are sorted by their PadNumbers key, so numeric parts compare by value.
            // Distinct then removes repeats from the sorted sequence.
            lststrType = lstSMDBAccessories.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // With exactly one type it is set as the selection.
            if (lststrType.Count == 1)
            {
                xType.SelectedItem = lststrType.FirstOrDefault();
            }
            if (lststrType != null && lststrType.Count > 0)
            {
                xType.ItemsSource = lststrType;
            }
            #endregion

            // Starts as the same list instance as the full list, so the count and Explore cover
            // every accessory before any picker is used.
            filteredListSMDBAccessories = lstSMDBAccessories;
            lstCount.Text = lstSMDBAccessories.Count.ToString();
            LstCart = ObjCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart has at least one row. Otherwise
            // lstStrProjectName and lstStrSectionName stay null, and the two text handlers skip
            // their search.
            if (LstCart.Count > 0)
            {
                ObjPriceListProduct_SelectionModel = ObjPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = ObjPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = ObjPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price list names are appended. Distinct then keeps one
                // copy of a name that appears in both, for example "Tower A" in the cart and in
                // the price list shows once.
                lstStrProjectName = ObjCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = ObjCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }
        #endregion

        /// <summary>
        /// Each run of digits is left-padded with zeros to 10 characters, so text order follows
        /// numeric order. "SMDB 4" becomes "SMDB 0000000004" and "SMDB 12" becomes "SMDB
        /// 0000000012", so 4 sorts before 12 instead of after it. Runs already 10 digits or longer
        /// are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// First step of the cascade. It filters by type alone, and it hides the 250A, 100A, detail
        /// and recommendation frames so that values from an earlier choice are not left on screen.
        /// Any exception is swallowed.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Equals compares each row's string to the picker's selected object and
                    // matches when the selected item is an equal string.
                    filteredListSMDBAccessories = lstSMDBAccessories.Where(s => s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMDBAccessories.Count().ToString();
                    lststrSMDbRating_A = filteredListSMDBAccessories.Select(s => s.SMDBRating_A).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrSMDbRating_A != null && lststrSMDbRating_A.Count > 0)
                    {
                        xSMBDRating_A.ItemsSource = lststrSMDbRating_A;
                        FrameSMBDRating_A.IsVisible = true;
                        FrameNoof250Aoutgoing.IsVisible = false;
                        FrameNoof100AOutgoing.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // A single rating is set as the selection so the user does not have to
                        // pick the only choice.
                        if (lststrSMDbRating_A.Count == 1)
                        {
                            xSMBDRating_A.SelectedItem = lststrSMDbRating_A.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Second step. It filters the full list by the selected type and rating, then offers the
        /// distinct 250A outgoing counts and hides the lower frames.
        /// </summary>
        private void xSMBDRating_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMDBAccessories = lstSMDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.SMDBRating_A.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMDBAccessories.Count().ToString();
                    lststrNoOf250AOutgoing = filteredListSMDBAccessories.Select(s => s.NoOf250AOutgoing).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                    if (lststrNoOf250AOutgoing != null && lststrNoOf250AOutgoing.Count > 0)
                    {
                        xNoof250Aoutgoing.ItemsSource = lststrNoOf250AOutgoing;
                        FrameNoof250Aoutgoing.IsVisible = true;
                        FrameNoof100AOutgoing.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrNoOf250AOutgoing.Count == 1)
                        {
                            xNoof250Aoutgoing.SelectedItem = lststrNoOf250AOutgoing.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Third step. It adds the 250A outgoing count to the type and rating filter, then offers
        /// the distinct 100A outgoing counts.
        /// </summary>
        private void xFrameNoof250Aoutgoing_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMDBAccessories = lstSMDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.SMDBRating_A.Equals(xSMBDRating_A.SelectedItem) && s.NoOf250AOutgoing.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMDBAccessories.Count().ToString();
                    lststrNoOf100AOutgoing = filteredListSMDBAccessories.Select(s => s.NoOf100AOutgoing).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrNoOf100AOutgoing != null && lststrNoOf100AOutgoing.Count > 0)
                    {
                        xNoof100AOutgoing.ItemsSource = lststrNoOf100AOutgoing;
                        FrameNoof100AOutgoing.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrNoOf100AOutgoing.Count == 1)
                        {
                            xNoof100AOutgoing.SelectedItem = lststrNoOf100AOutgoing.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Last step. It filters by all four picker values and shows the details of the first
        /// match. Unlike the earlier steps, exceptions here are rethrown.
        /// </summary>
        private void FrameNoof100AOutgoing_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMDBAccessories = lstSMDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.SMDBRating_A.Equals(xSMBDRating_A.SelectedItem) && s.NoOf250AOutgoing.Equals(xNoof250Aoutgoing.SelectedItem) && s.NoOf100AOutgoing.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMDBAccessories.Count().ToString();
                    if (filteredListSMDBAccessories != null && filteredListSMDBAccessories.Count > 0)
                    {
                        // When the four values match more than one row, the detail fields show
                        // only the first, while the count label shows the total.
                        var results = filteredListSMDBAccessories.FirstOrDefault();
                        xMRP.Text = results.MRP;
                        xCATNO.Text = results.CATNO;
                        xDescription.Text = results.Description;
                        xFeatures.Text = results.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number together with the fixed family and
                        // sub-family labels.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(results.CATNO, "FDP", "SMDB", "SMDB Accessories");

                    }
                    else
                    {
                        // No row matches all four values, so the details and recommendations stay
                        // hidden.
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The action depends on the button caption set by lstCount_PropertyChanged. "Explore"
        /// opens a list of every current match, and "Add to Cart" opens the add popup and dims the
        /// page behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> objCartlist = new List<Cart>();
                    Cart item = null;
                    // Builds one cart-shaped item per match, each with the quantity currently
                    // shown, for the explore page. These items are not stored in the cart here.
                    foreach (var ch in filteredListSMDBAccessories)
                    {
                        item = new Cart();
                        item.CATNO = ch.CATNO;
                        item.Description = ch.Description;
                        item.MRP = ch.MRP;
                        item.Features = ch.Features;
                        item.SubFamily = "SMDB";
                        item.Family = "FDP";
                        // QuantityLabel holds the stepper value written by
                        // StepperQty_ValueChanged, parsed here as a whole number.
                        item.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCartlist.Add(item);
                    }
                    Navigation.PushAsync(new View.SharedItemsExplore.SharedExploreItems(objCartlist, "SMDB Accessories"));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Setting the entry text raises ProjectSelectEntry_TextChanged. That handler finds an
        /// exact match and returns early, so the list hidden below stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Case-insensitive search over the merged project names. An exact match stops at once;
        /// otherwise names containing the text are listed. With names "Tower A" and "Tower B",
        /// typing "tow" lists both, and typing "tower a" returns before the list is shown.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                var ProjectList = new List<string>();
                var exactSearch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                ProjectList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();


                if (exactSearch > 0)
                {
                    return;
                }

                if (ProjectList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = ProjectList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }


                // Every name contains an empty string, so the substring step would list them all.
                // This check hides the list again and shows the error label instead.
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
        /// Same search as for project names, applied to section names and their entry, list and
        /// error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> SelectionList = new List<string>();
                var exactSearch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                SelectionList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (exactSearch > 0)
                {
                    return;
                }

                if (SelectionList.Count() > 0)
                {
                    SectionNameList.ItemsSource = SelectionList;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // As with project names, empty text shows the error and hides the full list that
                // the substring step would have shown.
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
        /// The assigned text is an exact match, so SelectSectionEntry_TextChanged returns early and
        /// the list stays hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper value is stored as text, and explore and add-to-cart parse it back as a
            // whole number.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only whole numbers or decimals pass; text such as
                // "5a" shows the label instead.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both comparisons test for the empty string, so this branch runs for any
                // non-empty text. Empty text resets the discount to 0.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The accepted range is 0 up to but not including 100, so 99.5 passes and
                        // 100 shows the error label.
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
                        // -1 is outside the accepted range, so ValidateFieldsInput rejects the
                        // entry even though the label check has already run.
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

                // Logs the page type name and the declaring type name with the exception message,
                // stack trace and inner exception.
                string objMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, objMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        /// <summary>
        /// Adds the current match to the cart after validation. A row counts as a duplicate when an
        /// unsaved cart row (status false) has the same catalogue number, project name and section
        /// name.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (ValidateFieldsInput())
                {

                    Cart objCart = new Cart();
                    List<Cart> objCarts = ObjCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses only the first match's catalogue number. The popup
                    // opens only when the count label reads "1", so there is one match.
                    var objCatNo = filteredListSMDBAccessories.FirstOrDefault().CATNO;
                    if (objCarts.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The same Cart object receives each match's values and is passed to
                        // AddToCart.
                        foreach (var ch in filteredListSMDBAccessories)
                        {
                            objCart.CATNO = ch.CATNO;
                            objCart.Description = ch.Description;
                            objCart.MRP = ch.MRP;
                            objCart.Features = ch.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "SMDB";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Empty discount text leaves DiscountPercentage at its default. Any
                            // other text has already passed ValidateFieldsInput through
                            // discountValue.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            ObjCartDB.AddToCart(objCart);
                        }
                        // Removes the overlay and re-enables the page, at 0.9 opacity here instead
                        // of the 1 used by Cancel.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The cart is reread so that the badge includes the row just added. Only
                        // rows with status false are counted.
                        LstCart = ObjCartDB.GetCartlist().ToList();
                        var countCart = LstCart.Where(s => s.status.Equals(false)).Count();

                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", countCart), Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }
            }
            catch (Exception)
            {

                throw;
            }

        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup and restores the page without changing the cart or the entered
            // fields.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }

        /// <summary>
        /// Runs on any property change of the count label. Exactly "1" shows "Add to Cart", and any
        /// other count, including "0", shows "Explore".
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
        /// Checks run in order and stop at the first failure, so only one error label is shown at a
        /// time. discountValue is set by xDiscount_TextChanged and is 0 when the field is empty or
        /// was never edited.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // A null entry text, as well as empty text, fails the check.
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
                // Earlier labels are cleared so that only the discount error is visible.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }

            else
            {
                // All checks passed, so every error label is cleared.
                errorDiscountLabel.IsVisible = false;
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                return true;

            }

        }
        /// <summary>
        /// With no accessories loaded the page shows a warning and pops itself. DisplayAlert is not
        /// awaited, so the pop starts without waiting for the user to dismiss the alert.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // Otherwise the cart badge is refreshed each time the page appears, including on
                // return from the cart or explore pages.
                if (lstSMDBAccessories == null || (lstSMDBAccessories.Count == 0))
                {
                    DisplayAlert("Warning", "No Data in Sub Family", "Ok");
                    Navigation.PopAsync();

                    return;
                }

                UpdatSelectionView();

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Counts cart rows whose status is false and shows that number as a badge on the first
        /// toolbar item, dark red with white text.
        /// </summary>
        public void UpdatSelectionView()
        {
            LstCart = ObjCartDB.GetCartlist().ToList();
            var CountCart = LstCart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge. When called from
                // OnAppearing, that thread is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", CountCart), Color.DarkRed, Color.White);
            }
        }
    }
}
