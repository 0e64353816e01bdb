/*
 * Runs a step-by-step MCCB product picker. The whole catalog is read from the local database once.
 * A chain of pickers (current rating, poles, ICU, ICS, release) then narrows it, each filtering by
 * every choice made so far, revealing the next picker and hiding the ones below. Whenever a picker
 * ends up with a single option, it is selected in code, which raises that picker's change handler
 * and continues the cascade without user input. The match count written to lstCount sets the
 * bottom bar's caption, and tapping the bar either opens the explore page for all current matches
 * or shows an add-to-cart popup. The popup collects project, section, quantity and an optional
 * discount, validates them, writes a cart row and refreshes the toolbar cart badge, which
 * OnAppearing also refreshes.
 */
#region Using
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.Interface;
using CyleRa.Model.PowerGear.MCCBModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DatabaseMCCB = CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite;
#endregion

namespace CyleRa.View.Selection.PowerGear.MCCB
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PGMCCBView : ContentPage
    {
        #region Variable Declaration
        /// <summary>
        /// Complete catalog, read once in the constructor; every picker handler filters this list
        /// afresh rather than the previous result, so changing an upstream choice widens the set
        /// again.
        /// </summary>
        List<PGMCCB> lstPGMCCB = new List<PGMCCB>();
        /// <summary>
        /// Current match set; it starts as the same list object as lstPGMCCB and is replaced by a
        /// new list on each picker change, and both add-to-cart and explore read it.
        /// </summary>
        public List<PGMCCB> filteredPGMCCBList = new List<PGMCCB>();
        DatabaseMCCB.PGMCCBDB objPGMCCBDB = new DatabaseMCCB.PGMCCBDB();
        /// <summary>
        /// Option lists for the pickers, rebuilt from the current matches in numeric-aware order
        /// each time an upstream choice changes.
        /// </summary>
        public List<string> lststrCurrentRating { get; set; }
        public List<string> lststrPoles { get; set; }
        public List<string> lststrICU { get; set; }
        public List<string> lststrICS { get; set; }
        public List<string> lststrRelease { get; set; }
        public List<string> lststrConcate { get; set; }
        /// <summary>
        /// Suggestion sources for the project and section entries; they stay null when the cart is
        /// empty at construction, and the entry handlers check for that before filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Last parsed discount, written by xDiscount_TextChanged while typing and again by
        /// ValidateFieldsInput through decimal.TryParse.
        /// </summary>
        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// The cart accessor is queried again on each add and each appearance instead of relying on
        /// lstcart alone.
        /// </summary>
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of cart rows, reloaded after each add and on every appearance to compute the
        /// badge count.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        #endregion

        #region Constructor

        public PGMCCBView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen: the bottom bar gets 7% of the height and the
            // popup 80% of the width by half the height, so a screen 1000 units tall gives a
            // 70-unit bar.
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
            // ToList materialises the query so the database is read once; all later filtering
            // works on this in-memory copy.
            lstPGMCCB = objPGMCCBDB.GetPGMCCBList().ToList();
            // Sorting by PadNumbers before Distinct puts ratings in numeric order, and Distinct
            // keeps the first occurrence of each value, so duplicates drop out without disturbing
            // the sort.
            lststrCurrentRating = lstPGMCCB.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // Until a rating is picked, the match set is the whole catalog, so Explore at this
            // point would receive every product.
            filteredPGMCCBList = lstPGMCCB;
            // The count text is what lstCount_PropertyChanged reads to caption the bottom bar;
            // with more than one product it reads Explore.
            lstCount.Text = lstPGMCCB.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already holds rows; otherwise the name
            // lists stay null and typing in the popup entries shows no suggestions.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = (objPriceListProduct_SelectionModel.Select(d => d.IdProjectName)).Distinct().ToList();
                listSelection = (objPriceListProduct_SelectionModel.Select(d => d.IdSectionName)).Distinct().ToList();
                // Names come from both the cart and the price-list selection table; AddRange
                // followed by Distinct merges them so a name present in both appears once.
                lstStrProjectName = (objCartDB.GetCartlist().Select(s => s.ProjectName)).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Binding to the page itself exposes its public option lists as binding sources.
            BindingContext = this;
        }
        #endregion
      
        #region Events
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        #endregion

        #region UseDefined Function
        /// <summary>
        /// Left-pads every run of digits to ten characters so plain string ordering follows numeric
        /// value: "16A" becomes "0000000016A" and "100A" becomes "0000000100A", putting 16A first
        /// where unpadded comparison would place "100A" before "16A". Non-digit text is left
        /// untouched, and so are runs longer than ten digits.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #endregion

        # region Picker selected Change Event
        /// <summary>
        /// First step of the cascade: keeps products with the chosen rating and offers their pole
        /// values. It shows the poles frame and hides every later frame and the recommendation
        /// view, so choices from an earlier path are not left on screen. A single pole option is
        /// selected in code, which raises xPoles_SelectedIndexChanged.
        /// </summary>
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                // A null selection leaves the current filter, count and frames as they are.
                if (selectedOption != null)
                {
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    lststrPoles = filteredPGMCCBList.Select(s => s.Poles).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xPoles.ItemsSource = lststrPoles;
                        FramePoles.IsVisible = true;
                        FrameICU.IsVisible = false;
                        FrameICS.IsVisible = false;
                        FrameRelease.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrPoles.Count == 1)
                            xPoles.SelectedItem = lststrPoles.FirstOrDefault();

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the type name and exception details and are not
                // rethrown, so the page stays open.
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second step: filters on the rating still selected in xCurrentRating plus the chosen
        /// poles, then offers ICU values and reveals only the ICU frame below poles.
        /// </summary>
        private void xPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    // Each step re-applies all upstream conditions to the full catalog; for
                    // example, rating "100A" with poles "3P" keeps only rows that have both.
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    lststrICU = filteredPGMCCBList.Select(s => s.ICU).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrICU != null && lststrICU.Count > 0)
                    {
                        xICU.ItemsSource = lststrICU;
                        FrameICU.IsVisible = true;
                        FrameICS.IsVisible = false;
                        FrameRelease.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrICU.Count == 1)
                            xICU.SelectedItem = lststrICU.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step, same pattern: adds the ICU condition and offers ICS choices, keeping frames
        /// below ICS hidden until ICS is chosen.
        /// </summary>
        private void xICU_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Poles.Equals(xPoles.SelectedItem) && s.ICU.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    lststrICS = filteredPGMCCBList.Select(s => s.ICS).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrICS != null && lststrICS.Count > 0)
                    {
                        xICS.ItemsSource = lststrICS;
                        FrameICS.IsVisible = true;
                        FrameRelease.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrICS.Count == 1)
                            xICS.SelectedItem = lststrICS.FirstOrDefault();

                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
       
        /// <summary>
        /// Fourth step: adds the ICS condition and offers release types, again auto-selecting when
        /// only one release exists.
        /// </summary>
        private void xICS_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Poles.Equals(xPoles.SelectedItem) && s.ICU.Equals(xICU.SelectedItem) && s.ICS.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    lststrRelease = filteredPGMCCBList.Select(s => s.Release).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrRelease != null && lststrRelease.Count > 0)
                    {
                        xRelease.ItemsSource = lststrRelease;
                        FrameRelease.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrRelease.Count == 1)
                            xRelease.SelectedItem = lststrRelease.FirstOrDefault();

                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final step: with every choice applied, a single remaining product has its price,
        /// description, catalog number and features shown along with the recommendation view. If
        /// several rows match, or none, the details stay hidden and the count shows how many there
        /// are.
        /// </summary>
        private void xRelease_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Poles.Equals(xPoles.SelectedItem) && s.ICU.Equals(xICU.SelectedItem) && s.ICS.Equals(xICS.SelectedItem) && s.Release.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    // Exactly one match is needed before details appear; for example, two rows
                    // sharing every attribute give a count of 2, keep the details hidden and leave
                    // the bar on Explore.
                    if (filteredPGMCCBList.Count == 1)
                    {
                        var objPGMCCB = filteredPGMCCBList.FirstOrDefault();
                        xMRP.Text = objPGMCCB.MRP.ToString();
                        xDescription.Text = objPGMCCB.Description;
                        xCATNO.Text = objPGMCCB.CATNO;
                        xFeatures.Text = objPGMCCB.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // The catalog number is passed to UserBrowsingData.FillData with the
                        // family and sub-family labels only once a single product is pinned down.
                        CyleRa.CommonUtlity.BrowsingData.UserBrowsingData.FillData(objPGMCCB.CATNO, "PowerGear", "MCCB", "MCCB");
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
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same logic as the release step, with an extra Concate condition on top of the five
        /// selections; unlike the release step, it does not call UserBrowsingData.FillData.
        /// </summary>
        private void xConcate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;

                if (selectedOption != null)
                {
                    filteredPGMCCBList = lstPGMCCB.Where(s => s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Poles.Equals(xPoles.SelectedItem) && s.ICU.Equals(xICU.SelectedItem) && s.ICS.Equals(xICS.SelectedItem) && s.Release.Equals(xRelease.SelectedItem) && s.Concate.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPGMCCBList.Count().ToString();
                    if (filteredPGMCCBList.Count == 1)
                    {
                        var objPGMCCB = filteredPGMCCBList.FirstOrDefault();
                        xMRP.Text = objPGMCCB.MRP.ToString();
                        xDescription.Text = objPGMCCB.Description;
                        xCATNO.Text = objPGMCCB.CATNO;
                        xFeatures.Text = objPGMCCB.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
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
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }



        #endregion

        #region EntryTextChanges

        /// <summary>
        /// Suggests project names by a case-insensitive substring match of the entry text against
        /// lstStrProjectName, so typing "tow" lists "Tower A". Any edit hides the missing-project
        /// error.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstFiltrProjectList = new List<string>();
                    lstFiltrProjectList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstFiltrProjectList.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstFiltrProjectList;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Contains with an empty string matches every name, so without this check an
                    // empty entry would list all of them; this hides the list instead.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Same suggestion logic for section names, matched case-insensitively against
        /// lstStrSectionName, with the missing-section error hidden on each edit.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstFiltrSectionList = new List<string>();
                    lstFiltrSectionList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstFiltrSectionList.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstFiltrSectionList;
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
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        #endregion

        #region ItemTap And SelectedChanged MethodsC

        /// <summary>
        /// Assigning the text raises SelectSectionEntry_TextChanged, which can make the list
        /// visible again, so the list must be hidden after the assignment, not before.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Same order as the section list: set the text first, then hide, so the refilter triggered
        /// by the text change does not leave the list open.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;

        }

        /// <summary>
        /// QuantityLabel holds the quantity as text; add-to-cart and explore both read it back with
        /// Convert.ToInt32, so a stepper value of 3 becomes "3" and then 3 again.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        #endregion

        #region ValidationFields
        /// <summary>
        /// Shows the discount error while typing. ValidateFieldsInput parses the current entry text
        /// again into discountValue.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is all one number counts as a
                // match; other text shows the error.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Accepts 0 up to but not including 100: "12.5" hides the error, while
                        // "100" and "-3" show it.
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else { errorDiscountLabel.IsVisible = true; }
                }
                else { errorDiscountLabel.IsVisible = false; }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
      
        #endregion


        /// <summary>
        /// Adds the pinned-down product to the cart after validation. Unsaved cart rows (status
        /// false) are searched for the same catalog number, project and section, and a match stops
        /// with a toast so that combination is stored once. The popup opens from the bottom bar
        /// only when it does not read Explore, that is, when the count is 1, so the first filtered
        /// product is the one added.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    var objcart = new Cart();
                    // Only rows with status false are checked, so the same item, project and
                    // section can be added again once the earlier rows no longer have status
                    // false.
                    var lstcheck = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objPGMCCB = filteredPGMCCBList.FirstOrDefault();

                    var objCatNo = objPGMCCB.CATNO;

                    // Project and section are compared with exact, case-sensitive equality, so
                    // "Tower A" and "tower a" count as different entries.
                    var existing = lstcheck.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (existing != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }

                    else
                    {
                        foreach (var item in filteredPGMCCBList)
                        {

                            objcart.CATNO = item.CATNO;
                            objcart.Description = item.Description;
                            objcart.MRP = item.MRP;
                            objcart.Features = item.Features;
                            objcart.Family = "Powergear";
                            objcart.SubFamily = "MCCB";
                            // Rows start with IsSavedToServer and status both false; status false
                            // is what the duplicate check and the badge count look for.
                            objcart.ItemAddedDate = System.DateTime.Now;
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            // Quantity comes from the stepper's label text rather than from the
                            // stepper itself.
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            objCartDB.AddToCart(objcart);
                        }

                        // Closes the overlay and re-enables the main content; opacity returns to
                        // 0.9 here, while Cancel restores 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The badge shows the number of cart rows with status false, recounted
                        // from the database after the insert, and is set only when the page has a
                        // toolbar item, on the first one.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var count = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Dismisses the popup without saving: hides the overlay and popup and restores the main
        /// stack's input and full opacity, leaving the typed values in their fields.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }


        /// <summary>
        /// Keeps the bottom-bar caption in step with the match count: text "1" gives "Add to Cart",
        /// and anything else, including "0", gives "Explore". It runs on any property change of the
        /// label but only looks at Text.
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
        /// Checks the popup fields in the order project, section, discount and stops at the first
        /// failure, showing only that field's error. An empty or null discount is accepted.
        /// decimal.TryParse stores its result in discountValue as a side effect: "7.5" sets it to
        /// 7.5 and passes, while "abc" or "100" shows the discount error and returns false.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if ((ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null))
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if ((SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null))
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (!string.IsNullOrEmpty(xDiscount.Text) && (!decimal.TryParse(xDiscount.Text, out discountValue) || discountValue < 0 || discountValue >= 100))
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

            }

            return true;

        }

        /// <summary>
        /// With an empty catalog, the page shows a warning and pops itself; neither call is
        /// awaited, so the pop starts without waiting for the alert to close. Otherwise the cart
        /// badge is recounted from the database each time the page appears, which reflects changes
        /// made on other pages.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstPGMCCB == null || lstPGMCCB.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in MCCB", "Ok");
                    Navigation.PopAsync();
                    return;
                }                
                UpdatSelectionView();               
              
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Recounts cart rows with status false and writes that number onto the first toolbar
        /// item's badge through IToolbarItemBadgeService; nothing is set when the page has no
        /// toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Handles a tap on the bottom bar. When the caption is Explore, it wraps every current
        /// match in a Cart object carrying catalog data and the stepper quantity and opens
        /// SharedExploreItems with them, writing nothing to the cart database. Otherwise it shows
        /// the add-to-cart popup and dims and disables the main stack until OK or Cancel closes it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var lstCart = new List<Cart>();
                    Cart objCart = null;
                    // Before any picker choice, filteredPGMCCBList is the full catalog, so every
                    // product is passed on; with zero matches, an empty list is passed.
                    foreach (var objPGMCCB in filteredPGMCCBList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = objPGMCCB.CATNO;
                        objCart.Description = objPGMCCB.Description;
                        objCart.MRP = objPGMCCB.MRP;
                        objCart.Features = objPGMCCB.Features;
                        objCart.SubFamily = "MCCB";
                        objCart.Family = "Powergear";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, "MCCB"));

                }
                else
                {
                    // Opacity 0.1 and IsEnabled false keep the page behind the popup visible but
                    // unusable.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodname = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }


}
