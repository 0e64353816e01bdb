/*
 * Drives a product picker page for distribution boards, loaded from the local database. Five
 * pickers filter the boards in order: type, IP, way, incomer rating modules, family. Each picker's
 * handler narrows the full list by every choice made so far, fills the next picker and hides the
 * deeper ones, sharing the result through filteredDistributionBoardsList. When the filter leaves
 * exactly one board, its details are shown and the action label becomes "Add to Cart". Tapping the
 * action either opens the explore page for all matches, or opens a popup that validates project,
 * section and discount before writing a cart row and refreshing the cart badge.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB.DistributionBoardsDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading;
using CyleRa.View.CartView;

namespace CyleRa.View.Selection.FDP.DistributionBoards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DistributionBoardsView : ContentPage
    {
        /// <summary>
        /// Options for the first picker, built once in the constructor from every loaded board; the
        /// other option lists are rebuilt by the handler of the picker above them.
        /// </summary>
        public List<string> lststrDBType { get; set; }
        public List<string> lststrIP { get; set; }
        public List<string> lststrWay { get; set; }
        public List<string> lststrIncomer_RatingModules { get; set; }
        public List<string> lststrFamily { get; set; }
        /// <summary>
        /// Current match set, read by the explore and add-to-cart actions. It starts as the full
        /// list and is replaced, never edited in place, by each picker handler.
        /// </summary>
        public List<DistributionBoardsclass> filteredDistributionBoardsList = new List<DistributionBoardsclass>();
        /// <summary>
        /// Every board read from the database in the constructor. Each handler filters from this
        /// full list, not from the previous filtered result.
        /// </summary>
        List<DistributionBoardsclass> lstDistributionBoardsclass = new List<DistributionBoardsclass>();
        DBDistributionBoards objDBDistributionBoards = new DBDistributionBoards();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Discount percentage parsed by xDiscount_TextChanged; it stays 0 until the entry is
        /// edited, so an untouched discount passes validation.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when a project suggestion is tapped, and never reset by the code here.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Project suggestions: names from cart rows merged with names from the price-list
        /// selection table. It stays null when the cart is empty, which switches the text handlers
        /// to their null branch.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Sizes the page from the screen, loads all boards and the cart, and fills the first
        /// picker and the project and section suggestion lists.
        /// </summary>
        public DistributionBoardsView()
		{
			InitializeComponent ();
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
            LabelText.WidthRequest = App.Screen_Width *0.7;
            // Everything is read once here, so later filtering works only on this in-memory copy.
            lstDistributionBoardsclass = objDBDistributionBoards.GetDistributionBoardsList().ToList();
            // The sort uses PadNumbers so that numeric parts compare by value; Distinct keeps the
            // sorted order because LINQ's Distinct yields items in first-seen order.
            lststrDBType = lstDistributionBoardsclass.Select(s => s.DBType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // With a single type there is nothing to choose, so it is selected right away. This
            // runs before ItemsSource is set a few lines below.
            if (lststrDBType .Count ==1)
            {
                xDBType.SelectedItem = lststrDBType.FirstOrDefault();
            }
            filteredDistributionBoardsList = lstDistributionBoardsclass;
            // Writing lstCount.Text also drives lstCount_PropertyChanged, which picks the action
            // label from this count.
            lstCount.Text = lstDistributionBoardsclass.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();

            if (lststrDBType != null && lststrDBType.Count > 0)
                xDBType.ItemsSource = lststrDBType;

            // Project and section suggestions are built only when the cart already has rows;
            // otherwise both lists stay null.
            if (lstcart.Count>0)
            {
                 objPriceListProduct_SelectionModel= objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection= objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Names from the cart come first, then price-list names are appended. Distinct
                // drops repeats and keeps the first-seen order.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName= lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                 ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }
        /// <summary>
        /// Left-pads every run of digits to ten characters so ordinal string sorting follows
        /// numeric order. For example "2 Way" becomes "0000000002 Way" and "12 Way" becomes
        /// "0000000012 Way", so 2 sorts before 12, where plain text would put "12" first. Runs
        /// longer than ten digits are left as they are.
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
        /// First level of the cascade: filters by type alone, then offers the IP values found among
        /// those boards.
        /// </summary>
        private void xDBType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Equals compares the string property with the boxed picker item, so the match
                    // is exact and case-sensitive.
                    filteredDistributionBoardsList = lstDistributionBoardsclass.Where(s => s.DBType.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDistributionBoardsList.Count().ToString();
                    lststrIP = filteredDistributionBoardsList.Select(s => s.IP).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrIP != null && lststrIP.Count > 0)
                    {
                        xIP.ItemsSource = lststrIP;
                        // Shows the next picker and hides every deeper frame, because the earlier
                        // deeper choices may no longer fit the new type.
                        FrameIP.IsVisible = true;
                        FrameWay.IsVisible = false;
                        FrameIncomer_RatingModules.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // With one option left the value is selected in code, so the next level
                        // can run without a tap.
                        if (lststrIP.Count==1)
                        {
                            xIP.SelectedItem = lststrIP.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // DeclaringType.Name gives the class name rather than the handler name, so it is
                // logged twice, once here and once from GetType().Name.
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second level: filters again from the full list by the current type selection and the
        /// chosen IP, then offers the ways.
        /// </summary>
        private void xIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Reads xDBType.SelectedItem live, so the result always matches what the
                    // pickers show now, not an earlier filtered list.
                    filteredDistributionBoardsList = lstDistributionBoardsclass.Where(s => s.DBType.Equals(xDBType.SelectedItem) && s.IP.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDistributionBoardsList.Count().ToString();
                    lststrWay = filteredDistributionBoardsList.Select(s => s.Way).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrWay != null && lststrWay.Count > 0)
                    {
                        xWay.ItemsSource = lststrWay;
                        FrameWay.IsVisible = true;
                        FrameIncomer_RatingModules.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrWay.Count == 1)
                        {
                            xWay.SelectedItem = lststrWay.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third level: adds the chosen way to the filter and offers incomer rating modules.
        /// </summary>
        private void xWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    filteredDistributionBoardsList = lstDistributionBoardsclass.Where(s => s.DBType.Equals(xDBType.SelectedItem) && s.IP.Equals(xIP.SelectedItem) && s.Way.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDistributionBoardsList.Count().ToString();
                    lststrIncomer_RatingModules = filteredDistributionBoardsList.Select(s => s.Incoming_Ratingmodules).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrIncomer_RatingModules != null && lststrIncomer_RatingModules.Count > 0)
                    {
                        xIncomer_RatingModules.ItemsSource = lststrIncomer_RatingModules;
                        FrameIncomer_RatingModules.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrIncomer_RatingModules.Count == 1)
                        {
                            xIncomer_RatingModules.SelectedItem = lststrIncomer_RatingModules.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fourth level: adds the chosen rating module to the filter and offers families.
        /// </summary>
        private void xIncomer_RatingModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    filteredDistributionBoardsList = lstDistributionBoardsclass.Where(s => s.DBType.Equals(xDBType.SelectedItem) && s.IP.Equals(xIP.SelectedItem) && s.Way.Equals(xWay.SelectedItem) && s.Incoming_Ratingmodules.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDistributionBoardsList.Count().ToString();
                    lststrFamily = filteredDistributionBoardsList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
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
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last level: filters by all five choices. Board details are shown only when exactly one
        /// board matches.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {

                    filteredDistributionBoardsList = lstDistributionBoardsclass.Where(s => s.DBType.Equals(xDBType.SelectedItem) && s.IP.Equals(xIP.SelectedItem) && s.Way.Equals(xWay.SelectedItem) && s.Incoming_Ratingmodules.Equals(xIncomer_RatingModules.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDistributionBoardsList.Count().ToString();
                    // More than one board can share all five values; then the details stay hidden
                    // and the action label stays "Explore" (count is not "1").
                    if (filteredDistributionBoardsList.Count == 1)
                    {
                        DistributionBoardsclass dbInfo = filteredDistributionBoardsList.FirstOrDefault();

                        xMRP.Text = dbInfo.MRP;
                        xDescription.Text = dbInfo.Description;
                        xCATNO.Text = dbInfo.CATNO;
                        // TrimEnd strips trailing whitespace from the feature text; it throws if
                        // Features is null, and the catch below then logs it.
                        xFeatures.Text = dbInfo.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records the shown catalogue number as browsing data under the FDP /
                        // Distribution Boards category.
                        UserBrowsingData.FillData(dbInfo.CATNO,"FDP", "Distribution Boards","Distribution Boards");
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
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #region ExploreLogic

        /// <summary>
        /// One tap target with two roles, chosen by the label that lstCount_PropertyChanged sets.
        /// "Explore" sends every current match to the shared explore page. Any other text ("Add to
        /// Cart") opens the add-to-cart popup over a dimmed, disabled page.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text=="Explore")
                {
                    List<Cart> lstProductClass = new List<Cart>();
                    Cart objCart = null;
                    // Each match gets its own Cart object carrying the stepper quantity; these
                    // objects are only passed to the explore page, not saved here.
                    foreach (DistributionBoardsclass item in filteredDistributionBoardsList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Distribution Boards";
                        objCart.Family = "FDP";
                        // QuantityLabel holds the stepper's value as text; Convert.ToInt32 throws
                        // on text it can't parse, and the catch logs it.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstProductClass.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstProductClass, "Distribution Boards"));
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
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        
        /// <summary>
        /// Copies the tapped suggestion into the entry and closes the list. The copy raises
        /// ProjectSelectEntry_TextChanged, which returns early because the text now matches a name
        /// exactly.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Live suggestions for the project entry, with case-insensitive matching against
        /// lstStrProjectName.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> suggestions = new List<string>();

                    // An exact case-insensitive match ends the handler and leaves the list as it
                    // was, so picking a suggestion does not reopen it.
                    int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                    // Contains("") is true for every name, so clearing the entry first lists all
                    // names; the empty-text check below then hides the list again and shows the
                    // error.
                    suggestions = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (count > 0)
                    {
                        return;
                    }

                    if (suggestions.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.ItemsSource = suggestions;

                    }
                    else
                    {
                        errorProjectSelectEntry.IsVisible = false;
                        ProjectNameList.IsVisible = false;
                    }

                // Example: deleting the last character gives Text "" → count 0 (unless a name is
                // empty) → all names become suggestions and the list is shown → this branch shows
                // the error and hides the list.
                if (ProjectSelectEntry.Text == "")
                {

                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Same suggestion logic as the project entry, applied to section names and their own list
        /// and error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> suggestions = new List<string>();
                

                    int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                    suggestions = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (count > 0)
                    {
                        return;
                    }

                    if (suggestions.Count() > 0)
                    {
                        SectionNameList.ItemsSource = suggestions;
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
        /// Same as the project tap handler; the copied text is an exact match, so the text handler
        /// returns before reopening the list.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }


        /// <summary>
        /// The label mirrors the stepper value and is the only quantity source for explore and
        /// add-to-cart. The text comes from a double's ToString, which for whole values such as 3
        /// gives "3".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        #endregion

        #region AddToCart&&PopUp Options
        /// <summary>
        /// Checks the discount as it is typed. The pattern allows an optional minus sign, digits
        /// and an optional decimal part, so "12.5" and "-3" pass the pattern while "12." and ".5"
        /// do not.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                bool isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // For an empty entry both comparisons are false and the else branch resets the
                // discount to 0; any other text takes this branch.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumber)
                    {
                        // discountValue follows the entry (-1 for text that is not a number, 0 when
                        // empty), and ValidateFieldsInput checks that stored value.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Allowed range is 0 up to but not including 100: 99.99 passes, 100 and -3
                        // show the error.
                        if (discountValue < (decimal)0 || discountValue >= (decimal)100)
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
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Saves the single matched board to the cart for the entered project and section, unless
        /// an unsubmitted row with the same catalogue number, project and section already exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Validation stops here on the first failing field, and the popup stays open so it
                // can be corrected.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows with status false count for the duplicate check, so an item whose
                    // cart row has status true can be added again.
                    List<Cart> lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is reached through the "Add to Cart" label, so the list normally
                    // holds one board; on an empty list FirstOrDefault returns null, reading CATNO
                    // throws, and the catch logs it.
                    var objCatNo = filteredDistributionBoardsList.FirstOrDefault().CATNO;
                    // The match is exact and case-sensitive on project and section, so "Tower A"
                    // and "tower a" give separate cart rows.
                    if (lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart object is filled and passed to AddToCart on each pass.
                        foreach (DistributionBoardsclass item in filteredDistributionBoardsList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Distribution Boards";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Closes the popup and re-enables the page; this path sets opacity to 0.9,
                        // while Cancel restores it to 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is reloaded so that the badge counts the new row; the badge
                        // shows only rows with status false.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int cartCount =
                            lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and is set only when the page
                        // has one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }
            }
            catch (Exception ex)
            {
                var methodname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup without saving; the entered project, section and discount stay in their
        /// entries for the next opening.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Fires on every property change of the count label; only the text matters, so "1" selects
        /// adding to the cart and any other count selects exploring.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null check covers changes raised before the label field is assigned, such as
            // during InitializeComponent.
            if (this.lstCount != null)
            {
                if (lstCount.Text == "1")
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
        /// Checks the popup's fields in a fixed order: project, then section, then discount. Only
        /// the first failing field's message is shown, and the other labels are hidden.
        /// </summary>
        public bool ValidateFieldsInput()
        {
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

            // Checks the stored discountValue and not the entry text, so text that is not a number
            // fails through its -1 marker and an untouched entry passes with 0.
            if (discountValue < (decimal)0 || discountValue >= (decimal)100)
            {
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
        #endregion

        #region Navigation
        /// <summary>
        /// Leaves the page right away when no boards were loaded; otherwise it refreshes the cart
        /// badge. DisplayAlert and PopAsync are not awaited, so the pop starts while the alert is
        /// still open.
        /// </summary>
        protected override void OnAppearing()
        {
          
            try
            {
                if (lstDistributionBoardsclass == null || lstDistributionBoardsclass.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Distributioin Boards", "Ok");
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
        /// Counts cart rows with status false and shows that number on the first toolbar item, so
        /// the badge stays correct after returning from other pages.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int cartCount =
                lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Thread.Sleep blocks the calling thread for 300 ms before the badge is set; when
                // called from OnAppearing, that is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), String.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
        #endregion
    }
}
