/*
 * Lets the user narrow the DB accessories catalogue, read from the local store, down to one item
 * through four cascading pickers: Type, DBType, NumberOfWays_Mods and Family. Each picker handler
 * refilters the full list by every selection made so far, stores the result in
 * filteredDBAccessoriesList and writes the match count to lstCount. The property-changed handler
 * on lstCount then switches the action label between "Explore" and "Add to Cart". The tap handler
 * reads that label to choose between opening the explore page and showing a popup for project,
 * section, quantity and discount. The popup's entries offer suggestions merged from cart and
 * price-list names, the discount entry keeps discountValue for ValidateFieldsInput, and the
 * confirm button writes Cart rows and refreshes the toolbar badge with the number of pending
 * items.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.DatabaseSqlLite.FDPDB.DBAccessoriesDB;
using System.Text.RegularExpressions;
using Xamarin.Forms.Internals;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.CommonUtlity;
using CyleRa.View.SharedItemsExplore;
using CyleRa.View.CartView;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;

namespace CyleRa.View.Selection.FDP.DistributionBoards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DBAccessoriesView : ContentPage
    {
        /// <summary>
        /// Option lists for the pickers, each rebuilt by the handler of the level above.
        /// lstStrProjectName and lstStrSectionName are the popup's suggestion sources and stay null
        /// when the cart was empty at construction.
        /// </summary>
        public List<string> lststrType { get; set; }
        public List<string> lststrDBType { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<string> lstNumberOfWays_Mods { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Items matching the selections made so far; the count label, the explore page and the
        /// add-to-cart step all read from it, and each picker handler replaces it with a new list.
        /// </summary>
        public List<DBAccessories> filteredDBAccessoriesList = new List<DBAccessories>();
        /// <summary>
        /// Full catalogue loaded once in the constructor; every filter starts again from this list
        /// rather than narrowing the previous result, so changing an earlier picker gives a correct
        /// result.
        /// </summary>
        List<DBAccessories> lstDBAccessories = new List<DBAccessories>();

        DBAccessoriesDB objDBAccessoriesDB = new DBAccessoriesDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Parsed discount from the popup: 0 when the entry is empty or never edited, and -1 when
        /// the text is not a number, so ValidateFieldsInput rejects it through the same range check
        /// it uses for numbers.
        /// </summary>
        public decimal discountValue;

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Sizes the popup and lists as fractions of the screen, loads the catalogue, fills the
        /// first picker and, only when the cart already has rows, builds the project and section
        /// suggestion lists.
        /// </summary>
        public DBAccessoriesView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen; on an 800-unit-high screen the submit bar
            // requests 56 and the popup 400.
            StackSubmit.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            lstDBAccessories = objDBAccessoriesDB.GetDBAccessoriesList().ToList();
            // Types are sorted by their padded form, so "2" comes before "12", and duplicates are
            // then dropped.
            lststrType = lstDBAccessories.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrType != null && lststrType.Count > 0)
            {
                xType.ItemsSource = lststrType;
            }
            // With a single Type there is nothing to choose, so it is selected at once so that the
            // rest of the cascade can run without a user choice.
            if (lststrType.Count == 1)
            {
                xType.SelectedItem = lststrType.FirstOrDefault();

            }
            // Before any selection the filtered list is the full list itself (the same object), so
            // Explore offers every item and the count label shows the total.
            filteredDBAccessoriesList = lstDBAccessories;
            lstCount.Text = lstDBAccessories.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart has rows; otherwise both suggestion lists
            // stay null and the entry handlers only hide their error labels.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Cart names come first, price-list names are appended, and Distinct removes names
                // present in both sources.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }

        /// <summary>
        /// Left-pads every run of digits to 10 characters so that a string sort follows numeric
        /// order: "4 Way" becomes "0000000004 Way" and "12 Way" becomes "0000000012 Way", which
        /// sorts after it. Runs longer than 10 digits are left unchanged. It is used only as a sort
        /// key; the values shown in the pickers are not altered.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// First cascade level. Filters by Type alone, fills the DBType picker and shows its frame,
        /// and hides the frames of every later level until those are chosen again.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The string's Equals is given the picker's SelectedItem object, which holds
                    // one of the strings from lststrType.
                    filteredDBAccessoriesList = lstDBAccessories.Where(s => s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDBAccessoriesList.Count().ToString();
                    lststrDBType = filteredDBAccessoriesList.Select(s => s.DBType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrDBType != null && lststrDBType.Count > 0)
                    {
                        xDBType.ItemsSource = lststrDBType;
                        FrameDBType.IsVisible = true;
                        FrameNoofWaysMods.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;

                        // A single DBType is selected automatically so the next level can follow
                        // without a user choice.
                        if (lststrDBType.Count == 1)
                        {
                            xDBType.SelectedItem = lststrDBType.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second level. It filters by the current Type picker value together with the chosen
        /// DBType, fills the ways/modules picker and hides the Family and detail frames.
        /// </summary>
        private void xDBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDBAccessoriesList = lstDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.DBType.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDBAccessoriesList.Count().ToString();
                    lstNumberOfWays_Mods = filteredDBAccessoriesList.Select(s => s.NumberOfWays_Mods).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstNumberOfWays_Mods != null && lstNumberOfWays_Mods.Count > 0)
                    {
                        xNoofWaysMods.ItemsSource = lstNumberOfWays_Mods;
                        FrameNoofWaysMods.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lstNumberOfWays_Mods.Count == 1)
                        {
                            xNoofWaysMods.SelectedItem = lstNumberOfWays_Mods.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Third level. It filters by Type, DBType and the chosen ways/modules value, fills the
        /// Family picker and hides the detail and recommendation frames.
        /// </summary>
        private void xNoofWaysMods_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDBAccessoriesList = lstDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.DBType.Equals(xDBType.SelectedItem) && s.NumberOfWays_Mods.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDBAccessoriesList.Count().ToString();
                    lststrFamily = filteredDBAccessoriesList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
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
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last level. Only when all four selections leave exactly one item are its MRP,
        /// description, catalogue number and features shown and a browsing record written. With
        /// several matches the detail frames stay hidden and the count label leads the user to
        /// Explore instead.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredDBAccessoriesList = lstDBAccessories.Where(s => s.Type.Equals(xType.SelectedItem) && s.DBType.Equals(xDBType.SelectedItem) && s.NumberOfWays_Mods.Equals(xNoofWaysMods.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDBAccessoriesList.Count().ToString();
                    if (filteredDBAccessoriesList.Count == 1)
                    {
                        DBAccessories objDBAccessoriesModel = filteredDBAccessoriesList.FirstOrDefault();
                        xMRP.Text = objDBAccessoriesModel.MRP;
                        xDescription.Text = objDBAccessoriesModel.Description;
                        xCATNO.Text = objDBAccessoriesModel.CATNO;
                        // Trailing whitespace is trimmed only for display; the explore and cart
                        // rows copy Features untrimmed.
                        xFeatures.Text = objDBAccessoriesModel.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under fixed category labels each
                        // time the selection resolves to a single item.
                        UserBrowsingData.FillData(objDBAccessoriesModel.CATNO, "FDP","Distribution Boards","DB Accessories");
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
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Branches on the label text set by lstCount_PropertyChanged. With any count other than
        /// one, it builds a Cart row for each filtered item and opens the explore page. With
        /// exactly one match it opens the add-to-cart popup and dims and disables the page behind
        /// it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var listExploreCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (DBAccessories objDBAccessoriesModel in filteredDBAccessoriesList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = objDBAccessoriesModel.CATNO;
                        objCart.Description = objDBAccessoriesModel.Description;
                        objCart.MRP = objDBAccessoriesModel.MRP;
                        objCart.Features = objDBAccessoriesModel.Features;
                        objCart.SubFamily = "Distribution Boards";
                        objCart.Family = "FDP";
                        // QuantityLabel is kept in step with the stepper by
                        // StepperQty_ValueChanged. Convert.ToInt32 throws on text that is not an
                        // integer, and the catch below logs that exception.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listExploreCart.Add(objCart);
                    }
                    // PushAsync is not awaited, so the handler returns before navigation
                    // completes.
                    Navigation.PushAsync(new SharedExploreItems(listExploreCart, "DB Accessories"));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Copying the tapped suggestion into the entry raises TextChanged. Because the text now
        /// matches a name exactly, that handler returns early and the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters project suggestions by a case-insensitive substring of the typed text; typing
        /// "tow" keeps both "Tower A" and "Old Tower". An exact case-insensitive match returns
        /// before any visibility change. Clearing the text shows the error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> StrList = new List<string>();
                int intCount = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                StrList = lstStrProjectName.Where(s => (s.ToLower()).Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                
                if (intCount>0)
                {
                    return;
                }
                if (StrList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = StrList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text is contained in every name, so the list was just made visible with
                // all names; this check hides it again and shows the error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
                errorProjectSelectEntry.IsVisible = false;
        }
        /// <summary>
        /// Follows the same rules as ProjectSelectEntry_TextChanged, applied to the section names,
        /// the section list and the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> StrList = new List<string>();
                int intCount = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                StrList = lstStrSectionName.Where(s => (s.ToLower()).Contains(SelectSectionEntry.Text.ToLower())).ToList();
                
                if (intCount > 0)
                {
                    return;
                }
                if (StrList.Count() > 0)
                {   
                    SectionNameList.ItemsSource = StrList;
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
                errorSelectionSelectEntry.IsVisible = false;
        }
        /// <summary>
        /// Mirrors ProjectNameList_ItemTapped: the exact match in the entry makes
        /// SelectSectionEntry_TextChanged return early, so the list stays hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// QuantityLabel is the single source of quantity for both explore rows and cart rows; the
        /// stepper's double value is written with ToString.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }


        /// <summary>
        /// Examples: "" gives 0 and no error; "12.5" gives 12.5 and no error; "100" and "-5" parse
        /// but fall outside the range 0 up to but not including 100; "5." or "abc" fail the pattern
        /// and give -1.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number passes. Other
                // text marks discountValue as out of range.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                
                // Empty text means no discount: discountValue goes back to 0, so validation
                // passes.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue < 0 || discountValue >=100)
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
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Runs only after ValidateFieldsInput passes. An item counts as already added when a
        /// pending row (status false) has the same catalogue number, project name and section name,
        /// compared case-sensitively. The same item under another project or section is added
        /// again.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            var obj = new Cart();
            try
            {
                if (ValidateFieldsInput())
                {
                    var lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when exactly one item matches, so the first filtered
                    // item is the one being added.
                    objCatNo = filteredDBAccessoriesList.FirstOrDefault().CATNO;
                    if (lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) == null)
                    {
                        foreach (var objDBAccessoriesModel in filteredDBAccessoriesList)
                        {
                            obj.CATNO = objDBAccessoriesModel.CATNO;
                            obj.Description = objDBAccessoriesModel.Description;
                            obj.MRP = objDBAccessoriesModel.MRP;
                            obj.Features = objDBAccessoriesModel.Features;
                            obj.Family = "FDP";
                            obj.SubFamily = "Distribution Boards";
                            obj.ItemAddedDate = DateTime.Now;
                            obj.ProjectName = ProjectSelectEntry.Text;
                            obj.SectionName = SelectSectionEntry.Text;
                            obj.IsSavedToServer = false;
                            obj.status = false;
                            obj.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is stored as a double parsed from the entry text; an
                            // empty entry leaves DiscountPercentage unset.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                obj.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                                
                            }
                            objCartDB.AddToCart(obj);
                        }
                        // Closes the overlay and re-enables the page. The badge is then recomputed
                        // from the store rather than incremented, so it shows the pending-row
                        // count read back after the insert.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        int counter = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is drawn only when the page has toolbar items, and only on the
                        // first of them.
                        if (ToolbarItems.Count > 0)
                        {

                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", counter), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                    else
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");
                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Undoes the popup state set in OnStackGestureExploreTapped and restores the page to full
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
        /// Keeps the action label in step with the match count. Exactly one match ("1") means Add
        /// to Cart; any other count, zero included, means Explore. It runs on every property change
        /// of lstCount, not only on changes to Text.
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
        /// Checks the project, then the section, then the discount, stopping at the first failure
        /// and showing only that field's error. The discount check uses discountValue from
        /// xDiscount_TextChanged; if the entry was never edited the field is 0 and passes.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text== null)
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
                // discountValue is set by xDiscount_TextChanged, to -1 for an entry that is not
                // a number.
                if (discountValue < 0 || discountValue >= 100)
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
        }
        /// <summary>
        /// An empty catalogue shows a warning and leaves the page. Otherwise the cart badge is
        /// refreshed, so returning from the cart page shows the current pending count.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstDBAccessories == null || lstDBAccessories.Count == 0)
                {
                    // Neither DisplayAlert nor PopAsync is awaited, so the pop starts while the
                    // alert is still showing.
                    DisplayAlert("Warning", "No Data in DB Accessories", "Ok");
                    Navigation.PopAsync();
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
        /// Counts pending cart rows (status false) and writes that number to the badge on the first
        /// toolbar item, if the page has any.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var intCounter = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", intCounter), Color.DarkRed, Color.White);
            }
        }
    }
}
