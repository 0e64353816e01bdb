/*
 * A Xamarin.Forms page that narrows a locally stored list of SMBD records through four pickers in
 * a chain: rating, 250A outgoing count, 100A outgoing count and family. Each picker handler
 * filters the full list again from the current picker selections and reveals the next picker. The
 * shared filteredListSMBD holds the current matches, and their count is written to lstCount, whose
 * property-change handler switches the action label between "Explore" and "Add to Cart". Tapping
 * the action either opens an explore page with every match as a cart row, or shows a popup where
 * project, section, quantity and discount are entered, checked by ValidateFieldsInput and then
 * written to the cart database. The constructor loads the records and the project and section
 * suggestions, and OnAppearing leaves the page when there are no records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB.SMBDDatabase;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP.SMBD;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP.SMBD
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SMBDView : ContentPage
    {
        /// <summary>
        /// Distinct ratings for the first picker, ordered through PadNumbers so that the numeric
        /// parts sort by value rather than character by character.
        /// </summary>
        public List<string> lststrSMDbRating_A { get; set; }
        public List<string> lststrNoOf250AOutgoing { get; set; }
        public List<string> lststrNoOf100AOutgoing { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Discount percentage kept by xDiscount_TextChanged: 0 for empty text, -1 for text that is
        /// not a number, otherwise the parsed value. ValidateFieldsInput accepts only 0 up to but
        /// excluding 100.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set only when the rating list holds exactly one entry.
        /// </summary>
        public string FirstItem { get; set; }
        /// <summary>
        /// The current match set, read by the explore and add-to-cart actions. It starts as the
        /// whole record list and is replaced by each picker handler.
        /// </summary>
        public List<SMBDClass> filteredListSMBD = new List<SMBDClass>();
        /// <summary>
        /// The full record list, loaded once in the constructor. Every filter starts from this
        /// list, never from the previous match set.
        /// </summary>
        List<SMBDClass> lstSMBD = new List<SMBDClass>();
        SMBDClassDB objSMBDClassDB = new SMBDClassDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list product selections, loaded only when the cart already has rows; their project
        /// and section names feed the suggestions.
        /// </summary>
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Distinct project names from the price-list selections, merged into lstStrProjectName in
        /// the constructor.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Set to true when a project suggestion is tapped; nothing in this class resets it.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public SMBDView()
        {
            InitializeComponent();
            // Popup and button sizes are fractions of the screen size, so the layout scales with
            // the device.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * (0.8);
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            // Screen height and width
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            
            // Loads every record; later filtering runs in memory on this list.
            lstSMBD = objSMBDClassDB.GetSMBDClassList().ToList();
            // Ordering runs before Distinct and compares padded keys. For example, "10A" and "2A"
            // become "0000000010A" and "0000000002A", so "2A" comes first, while plain string
            // order would put "10A" first.
            lststrSMDbRating_A = lstSMBD.Select(s => s.SMBDRating).OrderBy(s=> PadNumbers(s)).Distinct().ToList();

            if (lststrSMDbRating_A.Count == 1)
            {
                FirstItem = lststrSMDbRating_A.FirstOrDefault();
            }
            if (lststrSMDbRating_A != null && lststrSMDbRating_A.Count > 0)
            {
                xSMBDRating_A.ItemsSource = lststrSMDbRating_A;
            }
            // Both fields now refer to the same list object until a picker handler assigns a new
            // filtered list.
            filteredListSMBD = lstSMBD;
            // Shows the full record count before any picker choice, which also decides the initial
            // action label.
            lstCount.Text = lstSMBD.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart has rows. Otherwise lstStrProjectName and
            // lstStrSectionName stay null, and the text-changed handlers then only hide their
            // error labels.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price-list names are appended. After Distinct, a name
                // found in both sources appears once, at its first position.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                //Merge with project and section name already added to the cart
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }


        /// <summary>
        /// Pads each run of digits to at least ten characters with leading zeros, so that string
        /// ordering follows numeric value. For example, "A12B3" becomes "A0000000012B0000000003".
        /// Runs of ten or more digits stay as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        void CartIcon_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// First stage of the chain. It filters by rating, fills the 250A picker and hides every
        /// later stage, so no details from an earlier choice stay on screen.
        /// </summary>
        void xSMBDRating_A_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The selected item is a string from the picker source, so Equals compares by
                    // value.
                    filteredListSMBD = lstSMBD.Where(s => s.SMBDRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMBD.Count().ToString();
                    lststrNoOf250AOutgoing = filteredListSMBD.Select(s => s.NoOf250AOutgoing).Distinct().ToList();
                    if (lststrNoOf250AOutgoing != null && lststrNoOf250AOutgoing.Count > 0)
                    {
                        xNoof250Aoutgoing.ItemsSource = lststrNoOf250AOutgoing;
                        FrameNoof250Aoutgoing.IsVisible = true;
                        FrameNoof100AOutgoing.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // When only one option remains it is selected automatically. Changing
                        // SelectedItem raises that picker's SelectedIndexChanged, so the chain
                        // moves on to the next stage without user input.
                        if (lststrNoOf250AOutgoing.Count == 1)
                            xNoof250Aoutgoing.SelectedItem = lststrNoOf250AOutgoing.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second stage. It repeats the rating condition from the rating picker's current
        /// selection, then adds the 250A condition and fills the 100A picker.
        /// </summary>
        void xFrameNoof250Aoutgoing_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMBD = lstSMBD.Where(s => s.SMBDRating.Equals(xSMBDRating_A.SelectedItem) && s.NoOf250AOutgoing.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMBD.Count().ToString();
                    lststrNoOf100AOutgoing = filteredListSMBD.Select(s => s.NoOf100AOutgoing).Distinct().ToList();
                    if (lststrNoOf100AOutgoing != null && lststrNoOf100AOutgoing.Count > 0)
                    {
                        xNoof100AOutgoing.ItemsSource = lststrNoOf100AOutgoing;
                        FrameNoof100AOutgoing.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrNoOf100AOutgoing.Count == 1)
                            xNoof100AOutgoing.SelectedItem = lststrNoOf100AOutgoing.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third stage. It combines the three upper selections and fills the family picker; as in
        /// the other stages, a single option is selected automatically.
        /// </summary>
        void FrameNoof100AOutgoing_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMBD = lstSMBD.Where(s => s.SMBDRating.Equals(xSMBDRating_A.SelectedItem) && s.NoOf250AOutgoing.Equals(xNoof250Aoutgoing.SelectedItem) && s.NoOf100AOutgoing.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMBD.Count().ToString();
                    lststrFamily = filteredListSMBD.Select(s => s.Family).Distinct().ToList();
                    if (lststrFamily != null)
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
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last stage. It applies all four picker selections to the full list.
        /// </summary>
        void xFamily_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredListSMBD = lstSMBD.Where(s => s.SMBDRating.Equals(xSMBDRating_A.SelectedItem) && s.NoOf250AOutgoing.Equals(xNoof250Aoutgoing.SelectedItem) && s.NoOf100AOutgoing.Equals(xNoof100AOutgoing.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredListSMBD.Count().ToString();
                    // Details are filled only for exactly one match; with several matches the
                    // detail frames stay hidden and the action label offers Explore instead.
                    if (filteredListSMBD.Count == 1)
                    {
                        SMBDClass sMBDClass = filteredListSMBD.FirstOrDefault();
                        xMRP.Text = sMBDClass.MRP;
                        xCATNO.Text = sMBDClass.CATNO;
                        xDescription.Text = sMBDClass.Description;
                        // TrimEnd strips trailing whitespace from the features text before it is
                        // shown.
                        xFeatures.Text = sMBDClass.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records the browse with the item's CATNO and fixed category strings.
                        UserBrowsingData.FillData(sMBDClass.CATNO, "FDP", "SMDB", "SMDB");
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Handles the action tap; the label text chosen by lstCount_PropertyChanged decides which
        /// branch runs.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // Explore mode turns every current match into an unsaved cart row. Each row gets
                // the same quantity from QuantityLabel, and the rows go to the shared explore
                // page.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (SMBDClass itemSmbd in filteredListSMBD)
                    {
                        objCart = new Cart();
                        objCart.CATNO = itemSmbd.CATNO;
                        objCart.Description = itemSmbd.Description;
                        objCart.MRP = itemSmbd.MRP;
                        objCart.Features = itemSmbd.Features;
                        objCart.SubFamily = "SMDB";
                        objCart.Family = "FDP";
                        // Convert.ToInt32 throws on text that is not an integer; the catch below
                        // logs that exception.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listCart.Add(objCart);
                    }
                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(listCart, "SMDB"));
                }
                else
                {
                    // Add-to-cart mode only shows the popup. The main content is disabled and
                    // dimmed until the popup is confirmed or cancelled.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting the entry text raises ProjectSelectEntry_TextChanged. The tapped name is an
        /// exact match there, so that handler returns early and the list stays hidden.
        /// </summary>
        void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Filters project suggestions as the user types, comparing case-insensitively.
        /// </summary>
        void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lstProject = new List<string>();
                // An exact case-insensitive match returns early, before the empty-text check.
                var IsExistAlreadyProjectName = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                // Contains with empty text is true for every name. For example, clearing the entry
                // first lists every project, then the empty-text block below hides the list and
                // shows the error.
                lstProject = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (IsExistAlreadyProjectName > 0)
                {
                    return;
                }
                else if (lstProject.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstProject;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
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
        /// Same flow as the project entry, applied to section names and the section error label.
        /// </summary>
        void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstSection = new List<string>();
                // An exact case-insensitive match ends the handler early, leaving the list's
                // visibility as it was.
                var IsExistAlreadySectionName = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstSection = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (IsExistAlreadySectionName > 0)
                {
                    return;
                }
                else if (lstSection.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstSection;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // Empty text always ends with the error shown and the list hidden, even though
                // every name matched the Contains check above.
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
        /// The tapped text matches exactly, so SelectSectionEntry_TextChanged returns early and
        /// leaves the list hidden.
        /// </summary>
        void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// QuantityLabel is the only quantity source for both the explore rows and the cart row,
        /// which parse its text.
        /// </summary>
        void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the error label in step with the entry on every keystroke.
        /// </summary>
        void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number passes this
                // check. Other text shows the error and marks discountValue as out of range.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text means no discount, so the value resets to 0 and any error is cleared.
                if (!string.IsNullOrEmpty(xDiscount.Text))
                {
                    if (isNumeric)
                    {
                        // For example, "12.5" gives 12.5 and is accepted. "100" gives 100, which
                        // shows the error and stays stored, so ValidateFieldsInput rejects it.
                        // "-3" passes the pattern but fails the range check.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        if (discountValue < 0 || discountValue >= 100)
                        {
                            errorDiscountLabel.IsVisible = true;
                            return;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        // -1 is out of range on purpose, so ValidateFieldsInput rejects text that
                        // is not a number.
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Confirms the popup. It validates the inputs, rejects a duplicate, writes the row,
        /// restores the page and refreshes the cart badge.
        /// </summary>
        void btnokayAddtoCart_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows whose status is false count when checking for duplicates.
                    List<Cart> lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the label reads "Add to Cart", which needs a count
                    // of exactly one. So the first match is the only one.
                    var objCatNo = filteredListSMBD.FirstOrDefault().CATNO;
                    // A duplicate needs the same CATNO, project name and section name; matching
                    // the same item under a different project or section is allowed.
                    var currentUSerCart = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (currentUSerCart != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    else
                    {
                        // With one match this loop runs once and writes one cart row.
                        foreach (SMBDClass itemSmbd in filteredListSMBD)
                        {
                            objCart.CATNO = itemSmbd.CATNO;
                            objCart.Description = itemSmbd.Description;
                            objCart.MRP = itemSmbd.MRP;
                            objCart.Features = itemSmbd.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "SMDB";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount leaves DiscountPercentage at its default.
                            // Non-empty text has already passed the numeric and range checks in
                            // ValidateFieldsInput.
                            if (!string.IsNullOrEmpty(xDiscount.Text))
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                           
                        }
                        // Hides the overlay and enables the main content again at 0.9 opacity.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows only rows whose status is false, the same rule
                        // UpdatSelectionView uses.
                        var cartItems = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartItems), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        void btnCancel_Clicked(object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        /// <summary>
        /// Chooses the action mode from the count text. For example, "1" gives "Add to Cart", while
        /// "0" or "5" give "Explore".
        /// </summary>
        void lstCount_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        /// Checks project, then section, then discount. The first failure shows its error, hides
        /// the errors checked before it and returns false.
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
        /// With no records, the page warns and pops itself; otherwise it refreshes the cart badge.
        /// Any exception here is swallowed without logging.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstSMBD == null || lstSMBD.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in SMDB", "Ok");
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
        /// toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int cartItemCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartItemCount), Color.DarkRed, Color.White);
            }
        }
    }
}
