/*
 * Code-behind for a Xamarin.Forms page that narrows a locally stored list of SPD products through
 * four cascading pickers: SPD type, poles, maximum discharge current and family. Each picker
 * handler re-filters the full list with every earlier picker's current choice, stores the matches
 * in filteredSPDList, fills and shows the next picker, and hides the frames that come after it.
 * The match count written to lstCount sets the action label. Tapping that action either opens an
 * explore list of every match or, once a single match remains, opens a popup that takes project,
 * section, quantity and discount. The popup then checks the input and writes a cart row through
 * CartDB, then refreshes the toolbar cart badge.
 */
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SPDsView : ContentPage
    {
        /// <summary>
        /// Picker sources for each cascade level. Each is rebuilt from the current matches whenever
        /// an earlier picker changes.
        /// </summary>
        public List<string> lststrSPDType { get; set; }
        public List<string> lststrPole { get; set; }
        public List<string> lststrMAXDischargeCurrent_kA { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        /// <summary>
        /// Current match set, shared by all handlers. It starts as the same list instance as lstSPD
        /// and is replaced by a new filtered list on each picker change. The explore and
        /// add-to-cart handlers read it.
        /// </summary>
        public List<Model.FDP.SPDs> filteredSPDList = new List<Model.FDP.SPDs>();

        /// <summary>
        /// Full SPD catalogue, loaded once in the constructor. Every filter starts again from this
        /// list, so earlier narrowing is never compounded.
        /// </summary>
        List<Model.FDP.SPDs> lstSPD = new List<Model.FDP.SPDs>();
        private readonly DatabaseSqlLite.FDPDB.SPDDB objSPDDB = new DatabaseSqlLite.FDPDB.SPDDB();
        private readonly DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB();
        System.Collections.ObjectModel.ObservableCollection<Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        DatabaseSqlLite.CartDB objCartDB = new DatabaseSqlLite.CartDB();

        /// <summary>
        /// Written by the discount entry handler and read by ValidateFieldsInput. A value of -1
        /// marks non-numeric text, so the range check rejects it.
        /// </summary>
        public decimal discountValue;
        List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Sizes the layout from the screen dimensions, loads the catalogue, fills the first
        /// picker, and builds the project and section suggestion lists from existing data.
        /// </summary>
        public SPDsView()
        {
            InitializeComponent();
            StackSubmit.HeightRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            lstSPD = objSPDDB.GetSPDsList().ToList();
            // Sorting by the padded key puts numeric parts in numeric order. For example, "2P"
            // sorts before "10P" because their keys compare as "0000000002P" and "0000000010P".
            lststrSPDType = lstSPD.Select(s => s.SPDType).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrSPDType != null && lststrSPDType.Count > 0)
                xSPDType.ItemsSource = lststrSPDType;
            // With only one SPD type there is nothing to choose, so it is selected at once.
            // Setting SelectedItem raises SelectedIndexChanged, which starts the cascade without
            // any user input.
            if (lststrSPDType.Count == 1)
                xSPDType.SelectedItem = lststrSPDType.FirstOrDefault();
            // Until a type is picked, the whole catalogue counts as the match set, and lstCount
            // shows its size.
            filteredSPDList = lstSPD;
            lstCount.Text = lstSPD.Count.ToString();
            // Suggestions are built only when the cart has rows. With an empty cart,
            // lstStrProjectName and lstStrSectionName stay null, and the entry TextChanged
            // handlers then skip their filtering.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Names from the cart come first, then names from the price-list selection table.
                // The second Distinct removes any names the two sources share.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }
        /// <summary>
        /// Builds a sort key by left-padding each run of digits with zeros to ten characters, so
        /// numeric parts compare by value under ordinal string ordering.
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
        /// First level of the cascade. It narrows by type alone, shows the pole picker, and hides
        /// every later frame so no detail from an earlier choice stays on screen.
        /// </summary>
        private void xSPDType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering restarts from lstSPD instead of the previous filteredSPDList, so
                    // changing the type after later choices still finds every SPD of that type.
                    filteredSPDList = lstSPD.Where(s => s.SPDType.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSPDList.Count().ToString();
                    lststrPole = filteredSPDList.Select(s => s.Poles).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrPole != null && lststrPole.Count > 0)
                    {
                        xPole.ItemsSource = lststrPole;
                        FramePole.IsVisible = true;
                        FrameMaximumDischargeCurrent_kA.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // A single pole option is selected automatically, which raises the pole
                        // handler in turn and moves the cascade on.
                        if (lststrPole.Count == 1)
                            xPole.SelectedItem = lststrPole.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure leaves the pickers and frames in
                // whatever state they had reached.
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Second level. The filter reads the type picker's current SelectedItem together with the
        /// chosen pole, then shows the discharge-current picker and hides the family and detail
        /// frames.
        /// </summary>
        private void xPole_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSPDList = lstSPD.Where(s => s.SPDType.Equals(xSPDType.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSPDList.Count().ToString();
                    // The currents are converted to strings for the picker. PadNumbers then orders
                    // values such as "5" before "40".
                    lststrMAXDischargeCurrent_kA = filteredSPDList.Select(s => s.MAXDischargeCurrent_kA.ToString()).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrMAXDischargeCurrent_kA != null && lststrMAXDischargeCurrent_kA.Count > 0)
                    {
                        xMaximumDischargeCurrent_kA.ItemsSource = lststrMAXDischargeCurrent_kA;
                        FrameMaximumDischargeCurrent_kA.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrMAXDischargeCurrent_kA.Count == 1)
                            xMaximumDischargeCurrent_kA.SelectedItem = lststrMAXDischargeCurrent_kA.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third level. It combines the type, pole and current selections, lists the families that
        /// remain, and selects the family automatically when only one remains.
        /// </summary>
        private void xMaximumDischargeCurrent_kA_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSPDList = lstSPD.Where(s => s.SPDType.Equals(xSPDType.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.MAXDischargeCurrent_kA.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSPDList.Count().ToString();
                    lststrFamily = filteredSPDList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrFamily.Count == 1)
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                    }
                }

            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Last level. Product details are shown only when the four selections identify exactly one
        /// SPD. Any other count hides the detail and recommendation frames.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSPDList = lstSPD.Where(s => s.SPDType.Equals(xSPDType.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.MAXDischargeCurrent_kA.Equals(xMaximumDischargeCurrent_kA.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSPDList.Count().ToString();
                    if (filteredSPDList.Count == 1)
                    {
                        var val = filteredSPDList.FirstOrDefault();
                        xMRP.Text = val.MRP;
                        xDescription.Text = val.Description;
                        xCATNO.Text = val.CATNO;
                        xFeatures.Text = val.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records that this catalogue number was viewed under FDP/SPDs.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(val.CATNO, "FDP", "SPDs", null);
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
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs the action that lstCount_PropertyChanged chose. "Explore" opens a list of every
        /// current match. Any other label text opens the add-to-cart popup and dims and disables
        /// the page behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<CommonUtlity.Cart> lstCart = new List<CommonUtlity.Cart>();
                    CommonUtlity.Cart cartmodel = null;
                    // The explore rows carry the chosen quantity but no project or section,
                    // because those are entered only in the popup.
                    foreach (var item in filteredSPDList)
                    {
                        cartmodel = new CommonUtlity.Cart();
                        cartmodel.CATNO = item.CATNO;
                        cartmodel.Description = item.Description;
                        cartmodel.MRP = item.MRP;
                        cartmodel.Features = item.Features;
                        cartmodel.SubFamily = "SPDs";
                        cartmodel.Family = "FDP";
                        // QuantityLabel holds the stepper value as text. A whole value such as 3.0
                        // is written as "3", which Convert.ToInt32 parses.
                        cartmodel.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(cartmodel);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstCart, ""));
                }
                else
                {
                    // The overlay stays open until OK succeeds or Cancel is pressed. Both handlers
                    // restore the page's enabled state.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fills the entry from the tapped suggestion. The TextChanged call this raises finds an
        /// exact match and returns early, so the list hidden here stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters project suggestions by case-insensitive substring as the user types. For
        /// example, with names "Alpha" and "Beta", typing "al" shows only "Alpha".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> items = new List<string>();
                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                items = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact case-insensitive match means the name is already complete, so the list
                // and error label are left as they are. Typing "alpha" stops here.
                if (count > 0)
                {
                    return;
                }
                if (items.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = items;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text is a substring of every name, so the branch above would show all
                // suggestions. This check runs last so that it overrides them: it hides the list
                // and shows the required-field error instead.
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
        /// Does the same suggestion filtering as the project entry, applied to section names. An
        /// exact match returns early, and empty text ends with the error shown.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> items = new List<string>();
                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                items = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (items.Count() > 0)
                {
                    SectionNameList.ItemsSource = items;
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

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Copies the stepper value into the label, which the explore and add-to-cart handlers read
        /// as the quantity.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Keeps discountValue and the error label in step with the entry. An in-range number is
        /// stored as typed, non-numeric text stores -1, and empty text stores 0.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is wholly a number.
                // "5abc" fails this test and marks discountValue as out of range.
                bool isMatch = Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isMatch)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The valid range includes 0 and excludes 100. For example, "99.5" passes,
                        // while "100" or "-1" shows the error. The out-of-range value is still
                        // stored, so validation rejects it later.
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
                    // An empty discount counts as no discount, so it passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the current match to the cart after validation. The popup that hosts this button
        /// opens only when the action label is not "Explore", which is when lstCount shows 1.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput() == true)
                {
                    CommonUtlity.Cart objcart = new CommonUtlity.Cart();
                    // Only rows with status false are counted as open cart rows. The duplicate
                    // check and the badge count below both use that filter.
                    List<CommonUtlity.Cart> getList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    var objCatNo = filteredSPDList.FirstOrDefault().CATNO;
                    // A row counts as a duplicate only when catalogue number, project name and
                    // section name all match exactly, case included. The same SPD can therefore be
                    // added under another project or section.
                    var selctedCaratItem = getList.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (selctedCaratItem != null)
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Every row written here takes the project, section and quantity from the
                        // popup, is stamped with the current time, and starts as not saved to the
                        // server.
                        foreach (var val in filteredSPDList)
                        {
                            objcart.CATNO = val.CATNO;
                            objcart.Description = val.Description;
                            objcart.MRP = val.MRP;
                            objcart.Features = val.Features;
                            objcart.Family = "FDP";
                            objcart.SubFamily = "SPDs";
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            objCartDB.AddToCart(objcart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart after the write so that the badge shows the new count
                        // of open rows.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int CartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", CartCount), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
                        }
                        DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string functionName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, functionName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup without writing anything and restores the page to full opacity and
        /// input.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Sets the action label from the match count. Exactly one match gives "Add to Cart"; zero
        /// or several give "Explore". OnStackGestureExploreTapped branches on this text.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                if (lstCount.Text == "1")
                    LabelText.Text = "Add to Cart";
                else
                    LabelText.Text = "Explore";
            }
        }

        /// <summary>
        /// Checks project, section and discount in that order and returns false at the first
        /// failure. Each branch hides the labels of the checks before it, so at most one of these
        /// errors becomes visible per call.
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
        /// <summary>
        /// Leaves the page at once when the catalogue is empty. Otherwise it refreshes the cart
        /// badge, which may have changed on another page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstSPD == null || lstSPD.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in SPDs", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Counts open cart rows and shows the count as a badge on the first toolbar item. The
        /// badge is set only when the page has toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int CartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 milliseconds before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", CartCount), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
            }
        }
    }
}
