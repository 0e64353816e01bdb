/*
 * Drives a page that narrows a list of RCCB records, loaded once from the local database, down to
 * one product through a chain of pickers: rating, poles, sensitivity, type, then family. Each
 * picker handler refilters the full list using every upstream selection, fills the next picker and
 * hides every later step. When only one option remains, the handler selects it, which fires the
 * next handler in turn. The record count label drives the action text: a count of one offers an
 * add-to-cart popup, and any other count opens an explore page for the matches. The popup takes
 * project, section, quantity and discount, validates them and writes a cart row, with name
 * suggestions drawn from existing cart and price-list selection data. The cart badge on the first
 * toolbar item is refreshed when the page appears and after each add.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RCCBView : ContentPage
    {
        /// <summary>
        /// Parsed discount, kept current by xDiscount_TextChanged and read by ValidateFieldsInput.
        /// It stays 0 until the discount box is edited and returns to 0 when the box is emptied.
        /// Non-numeric text sets it to -1, and validation rejects anything outside 0 up to but not
        /// including 100.
        /// </summary>
        public decimal discountValue;
        public List<string> lststrRCCB_Rating_A { get; set; }
        public List<int> lststrPoles { get; set; }
        public List<string> lststrSensitivity { get; set; }
        public List<string> lststrType { get; set; }
        public List<string> lststrFamily { get; set; }
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Project and section suggestions. Both stay null when the cart is empty at construction,
        /// which makes the entry text handlers skip suggestions entirely.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Records matching the current picker selections. It starts as the same list object as
        /// lstRCCB. Each picker handler assigns a new list to it rather than changing it, so
        /// lstRCCB itself is never narrowed.
        /// </summary>
        public List<RCCB> filteredRCCBList = new List<RCCB>();
        /// <summary>
        /// Every RCCB record, loaded once in the constructor; every filter starts again from this
        /// list.
        /// </summary>
        private List<RCCB> lstRCCB = new List<RCCB>();
        RCCBDB objRCCBDB = new RCCBDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows from the database, reread in the constructor, after an add and in
        /// UpdatSelectionView.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        public RCCBView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen; for a screen height of 800 the submit bar gets 56
            // and the popup 400.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .50;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .20;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .20;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * .50;
            ProjectNameList.HeightRequest = App.Screen_Height * .50;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * .2;
            LabelText.WidthRequest = App.Screen_Width * .7;
            // OnAppearing pops the page if this read comes back empty.
            lstRCCB = objRCCBDB.GetRCCBList().ToList();
            // Ratings are ordered by their zero-padded form so numeric parts compare by value: '6'
            // pads to 0000000006 and sorts before '40' at 0000000040. Every rating must be
            // non-null for PadNumbers.
            lststrRCCB_Rating_A = lstRCCB.Select(s => s.RCCB_Rating_A).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrRCCB_Rating_A != null && lststrRCCB_Rating_A.Count > 0)
            {
                xRCCBRatings_A.ItemsSource = lststrRCCB_Rating_A;
            }
            // A single rating is preselected, which raises the picker's SelectedIndexChanged and
            // starts the cascade before the page appears.
            if (lststrRCCB_Rating_A.Count == 1)
            {
                xRCCBRatings_A.SelectedItem = lststrRCCB_Rating_A.FirstOrDefault();
            }
            // Until a rating is chosen, the count and any explore action cover every record.
            filteredRCCBList = lstRCCB;
            // This count text is what lstCount_PropertyChanged reads to choose between Add to Cart
            // and Explore.
            lstCount.Text = lstRCCB.Count.ToString();

            //........................................................................Cart Items
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already holds rows; otherwise both
            // suggestion lists stay null.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Cart names and price-list selection names are merged and de-duplicated: with
                // cart projects A and B and price-list projects B and C, the suggestions are A, B,
                // C. Matching is exact, so names that differ only in case both remain.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }


        /// <summary>
        /// Left-pads every run of digits to ten characters, so plain string ordering follows
        /// numeric value: '63A' becomes '0000000063A' and sorts after '0000000010A'. Runs longer
        /// than ten digits are left unchanged. A null input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page on top of this one.
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// First step of the cascade. It keeps the records with the chosen rating, lists their
        /// distinct poles and shows the poles picker. It also hides every later step, so choices
        /// from a previous pass are not left on screen.
        /// </summary>
        private void xRCCBRatings_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem as string;
                // A null selection, as when the picker is cleared, leaves the current filter
                // unchanged.
                if (selectedOption != null)
                {
                    this.filteredRCCBList = lstRCCB.Where(s => s.RCCB_Rating_A.Equals(selectedOption)).ToList();
                    this.lstCount.Text = this.filteredRCCBList.Count().ToString();
                    // Poles are integers, so they sort by value directly without PadNumbers.
                    lststrPoles = filteredRCCBList.Select(s => s.Poles).OrderBy(s => s).Distinct().ToList();
                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xpoles.ItemsSource = lststrPoles;
                        FramePoles.IsVisible = true;
                        FrameSensitivity.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // A single option is selected automatically, which fires
                        // xpoles_SelectedIndexChanged and continues down the chain.
                        if (lststrPoles.Count == 1)
                        {
                            xpoles.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, not shown; both name arguments resolve to this page's
                // class name.
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second step. It refilters the full list on rating and poles together instead of
        /// narrowing the previous result, so changing an earlier picker cannot leave records from
        /// an older choice. Poles compare as boxed ints through Equals(object).
        /// </summary>
        private void xpoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRCCBList = lstRCCB.Where(s => (s.RCCB_Rating_A.Equals(xRCCBRatings_A.SelectedItem) && s.Poles.Equals(selectedOption))).ToList();
                    lstCount.Text = this.filteredRCCBList.Count().ToString();
                    // Sensitivity values are strings and sort through PadNumbers like the ratings.
                    lststrSensitivity = filteredRCCBList.Select(s => s.Sensitivity_mA).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSensitivity != null && lststrSensitivity.Count > 0)
                    {
                        xSensitivity.ItemsSource = lststrSensitivity;
                        FrameSensitivity.IsVisible = true;
                        FrameType.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrSensitivity.Count == 1)
                        {
                            xSensitivity.SelectedItem = lststrSensitivity.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Third step: it filters on rating, poles and sensitivity, offers the distinct types and
        /// hides the family, detail and recommendation frames.
        /// </summary>
        private void xSensitivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRCCBList = lstRCCB.Where(s => s.RCCB_Rating_A.Equals(xRCCBRatings_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem) && s.Sensitivity_mA.Equals(selectedOption)).ToList();
                    lstCount.Text = this.filteredRCCBList.Count().ToString();
                    lststrType = filteredRCCBList.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrType != null && lststrType.Count > 0)
                    {
                        xType.ItemsSource = lststrType;
                        FrameType.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrType.Count == 1)
                        {
                            xType.SelectedItem = lststrType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Fourth step: it adds the type condition and offers the distinct families.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRCCBList = lstRCCB.Where(s => s.RCCB_Rating_A.Equals(xRCCBRatings_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem) && s.Sensitivity_mA.Equals(xSensitivity.SelectedItem) && s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = this.filteredRCCBList.Count().ToString();
                    lststrFamily = filteredRCCBList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last step, with all five selections applied. Details appear only when exactly one record
        /// remains. If two records share all five values, the detail frames stay hidden and the
        /// count shows 2.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredRCCBList = lstRCCB.Where(s => s.RCCB_Rating_A.Equals(xRCCBRatings_A.SelectedItem) && s.Poles.Equals(xpoles.SelectedItem) && s.Sensitivity_mA.Equals(xSensitivity.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = this.filteredRCCBList.Count().ToString();
                    if (this.filteredRCCBList.Count == 1)
                    {
                        RCCB item = filteredRCCBList.FirstOrDefault();
                        xMRP.Text = item.MRP;
                        xDescription.Text = item.Description;
                        xCATNO.Text = item.CATNO;
                        xFeatures.Text = item.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number with the FDP and RCCB labels through
                        // the shared browsing-data helper.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(item.CATNO, "FDP", "RCCB", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The same tap area either explores or opens the add popup, depending on the label text
        /// that lstCount_PropertyChanged sets.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // This local list shadows the lstcart field, so exploring leaves the page's
                    // cart list untouched.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    // One cart-shaped entry per matching record goes to the explore page; nothing
                    // is written to the database here.
                    foreach (RCCB item in filteredRCCBList)
                    {
                        objcart = new Cart();
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "RCCB";
                        objcart.Family = "FDP";
                        // The label text comes from StepperQty_ValueChanged and is parsed with
                        // Convert.ToInt32.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Any label other than Explore opens the add popup and dims and disables the
                    // content beneath it; btnCancel_Clicked and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Putting the tapped name in the entry fires ProjectSelectEntry_TextChanged. That handler
        /// finds an exact match and returns, so the list hidden here stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Filters project suggestions case-insensitively as the user types. For names Alpha and
        /// Beta, typing 'al' lists Alpha, while typing 'alpha' is an exact match and returns at
        /// once, leaving the list and error label as they were.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lstProName = new List<string>();
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lstProName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (lstProName.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstProName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name in the contains filter above. This check therefore
                // runs last, hiding that full list and showing the required-field error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                // With no suggestions loaded, only the error label is cleared and free typing is
                // allowed.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        /// <summary>
        /// Same suggestion logic as for project names, applied to section names and their own list
        /// and error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstSectName = new List<string>();
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstSectName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (lstSectName.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstSectName;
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
                    return;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Mirrors ProjectNameList_ItemTapped for sections; the resulting text change hits the
        /// exact-match return.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Quantity is kept as label text; a whole stepper value gives text such as '3', which
            // cart building later parses.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Keeps discountValue in step with the discount box and shows its error label;
        /// ValidateFieldsInput later uses the stored value to allow or block the add.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is a plain number passes. Any other
                // text shows the error label and marks discountValue as out of range.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if ((xDiscount.Text != "" && xDiscount.Text != string.Empty))
                {
                    if (isNumeric)
                    {
                        // '12.5' gives 12.5 with no error. '100' and '-3' parse but show the
                        // error, because only values from 0 up to but not including 100 are
                        // accepted.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue >= 0 && discountValue < 100)
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                    }
                    else
                    {
                        // Text such as 'ten' or '1e2' fails the pattern and gets -1, which
                        // ValidateFieldsInput always rejects.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An emptied box means no discount, so the value resets to 0 and the add is
                    // allowed.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Runs only after ValidateFieldsInput passes. It refuses a duplicate, otherwise writes the
        /// filtered record to the cart and refreshes the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();
                    // Only rows with status false are checked, so a row with status true does not
                    // block adding the same item again.
                    var lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = (this.filteredRCCBList.FirstOrDefault()).CATNO;
                    // A duplicate needs the same catalogue number plus the exact project and
                    // section text; the same item under another section is allowed.
                    if (lstcart.Find(s => (s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text))) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    else
                    {
                        foreach (RCCB item in filteredRCCBList)
                        {
                            objcart.CATNO = item.CATNO;
                            objcart.Description = item.Description;
                            objcart.MRP = item.MRP;
                            objcart.Features = item.Features;
                            objcart.Family = "FDP";
                            objcart.SubFamily = "RCCB";
                            // Each row is stamped with local time, marked unsent with status
                            // false, and tied to the entered project and section.
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                            // The percentage is set only for non-empty text; discountValue
                            // validation has already required that text to be a number from 0 up
                            // to but not including 100.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objcart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        this.lstcart = objCartDB.GetCartlist().ToList();
                        // The badge counts cart rows with status false from a fresh read, so it
                        // includes the row just added.
                        var lstcartCount = this.lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{lstcartCount}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string controlName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, controlName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without saving; the entries keep their text for the next opening.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Exactly '1' gives Add to Cart; any other count, including 0, gives Explore. It runs
            // on every property change of the label.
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
        /// Checks project, section and discount in that order and stops at the first failure,
        /// showing only that field's message. It returns true only when all three pass; for
        /// example, a discount of 150 with both names filled fails on the third check.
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
        /// Leaves the page when no RCCB records were loaded; otherwise it refreshes the cart badge.
        /// The alert is not awaited, so the pop is requested right after the alert is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstRCCB == null || this.lstRCCB.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in RCCB", "Ok");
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
        /// Rereads the cart and shows the count of status-false rows on the first toolbar item's
        /// badge, if the page has any toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var lstcartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Thread.Sleep pauses the calling thread for 300 ms before the badge is set; when
                // called from OnAppearing, that is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{lstcartCount}", Color.DarkRed, Color.White);
            }
        }
    }
}
