/*
 * Lets the user narrow a locally stored list of accessory and spare records through three
 * cascading pickers (Make, then Acc, then Specs), then either browse the matches or add the single
 * match to a cart table under a project and section name. The constructor loads every record, plus
 * the cart and price-list project and section names, once. Each picker handler re-filters from
 * that full list using the earlier pickers' current selections and fills the next picker. When
 * only one option remains, it selects that option itself, which runs the next handler in turn. The
 * text of lstCount decides whether the action label reads "Add to Cart" or "Explore". The popup
 * collects project, section, quantity and discount, and ValidateFieldsInput must pass before a row
 * is written and the toolbar badge is refreshed.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.Model.PowerGear.ACBModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using System.Reflection;
using System.Threading;

namespace CyleRa.View.Selection.PowerGear.ACB
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataAccView : ContentPage
    {
        #region Private Variables
        /// <summary>
        /// Holds the last number parsed by xDiscount_TextChanged and is reset to 0 when the entry
        /// is emptied. If the text later stops being numeric, it keeps the old value, so
        /// ValidateFieldsInput also rechecks the raw text.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Holds the distinct makes across all records, in PadNumbers order. A count of exactly one
        /// hides the Make frame once a make is picked, and sets SingleItem in the constructor.
        /// </summary>
        public List<string> lststrMake { get; set; }
        public List<string> lststrAcc { get; set; }
        public List<string> lststrSpecs { get; set; }
        /// <summary>
        /// Holds names from the price-list selection table. The constructor merges them into
        /// lstStrProjectName and lstStrSectionName.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Stays null when the cart table is empty at construction, and the suggestion handlers
        /// then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public string SingleItem { get; set; }
        /// <summary>
        /// Holds the subset matching the current picker choices, which the Explore and Add to Cart
        /// actions read. It starts as the same list object as lstDataAcc, and each picker handler
        /// replaces it with a new list.
        /// </summary>
        public List<DataAcc> filteredDataAccList = new List<DataAcc>();
        /// <summary>
        /// Holds the full record set loaded once. Every filter starts again from it, so changing an
        /// earlier picker does not depend on the previous subset.
        /// </summary>
        private List<DataAcc> lstDataAcc = new List<DataAcc>();
    
        private ACBDataAccDB objACBDataAccDB = new ACBDataAccDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Is refreshed from the cart table after each add and in UpdatSelectionView to count
        /// unsaved rows.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();
        #endregion
        public DataAccView()
        {
            InitializeComponent();
            // Sizes the controls as fractions of the screen, for example a 0.8-width, 0.5-height
            // popup frame and 0.2-width buttons.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;

            btnokayAddtoCart.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth() * 0.2);
            btnCancel.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth() * 0.2);
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = (App.Screen_Width * 0.2);
            LabelText.WidthRequest = (App.Screen_Width * 0.7);

            #region UI Features 

            // Loads the records here only. OnAppearing closes the page if this list comes back
            // empty.
            lstDataAcc = objACBDataAccDB.GetDataAccList().ToList();

            // Sorts by the padded key so embedded numbers order numerically. For example, "Type 6"
            // sorts before "Type 12", which plain string order would reverse.
            lststrMake = lstDataAcc.Select(s => s.Make).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrMake.Count == 1)
            {
                SingleItem = lststrMake.FirstOrDefault();
            }

            // Shows the total record count before any picker is used, so the action label starts
            // as "Explore" unless there is exactly one record.
            filteredDataAccList = lstDataAcc;
            lstCount.Text = lstDataAcc.Count.ToString();
            #endregion

            #region ACB (Cart & ProjectName)

            // Loads project and section suggestions only when the cart has rows. With an empty
            // cart, neither the cart nor the price-list names are loaded.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Puts cart names first, then appends price-list names and removes duplicates, so
                // a name present in both appears once, in its cart position.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            #endregion


            // Lets XAML bindings resolve against this page's public properties.
            BindingContext = this;
        }

        #region UI Related Functionalities

        #region CartIcon
        /// <summary>
        /// CartIcon_Clicked is evevnt to open cart Screen
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Does not await the push, so the handler returns while navigation runs.
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }


        #endregion
        /// <summary>
        /// Left-pads every run of digits to ten characters so ordinal string sorting follows
        /// numeric value. For example, "A2-15" becomes "A0000000002-0000000015". Runs already ten
        /// digits or longer are unchanged, and a null input makes Regex.Replace throw
        /// ArgumentNullException.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Filters by the chosen make, loads the Acc picker and shows its frame. It hides the
        /// Specs, detail and recommendation frames so values from an earlier choice do not stay on
        /// screen.
        /// </summary>
        private void xMake_SelectedIndexChanged(object sender, EventArgs e)
        {
          

            try
            {
                
                object selectedOption = (sender as Picker).SelectedItem;

                // Guards against a cleared picker, whose SelectedItem is null; that case leaves
                // the filter and frames untouched.
                if (selectedOption != null)
                {

                // Compares each record's Make string with the boxed selected item. This matches
                // because the picker's items come from the same Make values.
                filteredDataAccList = lstDataAcc.Where(s => s.Make.Equals(selectedOption)).ToList();
                lstCount.Text = filteredDataAccList.Count().ToString();
                #region filters
                lststrAcc = filteredDataAccList.Select(s => s.Acc).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lststrAcc != null && lststrAcc.Count > 0)
                {
                    xAcc.ItemsSource = lststrAcc;

                    FrameAcc.IsVisible = true;
                    FrameSpecs.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    xRecommedProduct.IsVisible = false;

                    // Hides the Make frame once a selection exists when only one make is
                    // available, since there is nothing to change.
                    if (lststrMake.Count == 1)
                    {
                        FrameMake.IsVisible = false;
                       }

                    // Selects the only Acc, which changes that picker's index and so runs
                    // xAcc_SelectedIndexChanged and continues the cascade.
                    if (lststrAcc.Count == 1)
                    {
                        xAcc.SelectedItem = lststrAcc.FirstOrDefault();
                    }
                }

                #endregion

                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Logs the exception and swallows it, so the page stays in whatever state it
                // reached before the failure.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));

            }
          
        }


        private void xAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
              
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Reads xMake.SelectedItem rather than a stored value, so this filter relies
                    // on a make already being selected.
                    filteredDataAccList = lstDataAcc.Where(s => s.Make.Equals(xMake.SelectedItem) && s.Acc.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDataAccList.Count().ToString();
                    #region Filtering
                    // Builds the Specs options only from records matching both make and Acc.
                    // Setting a single option below runs xSpecs_SelectedIndexChanged.
                    lststrSpecs = filteredDataAccList.Select(s => s.Specs).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSpecs != null && lststrSpecs.Count > 0)
                    {
                        xSpecs.ItemsSource = lststrSpecs;
                        // Re-hides the details and recommendation frames, because a new Acc choice
                        // invalidates whatever Specs result was shown.
                        FrameSpecs.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrSpecs.Count == 1)
                        {
                            xSpecs.SelectedItem = lststrSpecs.FirstOrDefault();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
        }

        private void xSpecs_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Applies all three picker values. The resulting count written to lstCount
                    // switches the action label to "Add to Cart" only when it is 1.
                    filteredDataAccList = lstDataAcc.Where(s => s.Make.Equals(xMake.SelectedItem) && s.Acc.Equals(xAcc.SelectedItem) && s.Specs.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDataAccList.Count().ToString();
                    // Shows details only for a unique match. If several rows share the same make,
                    // Acc and Specs, the details stay hidden and the label remains "Explore".
                    if (filteredDataAccList.Count == 1)
                        {
                            DataAcc objDataAcc = filteredDataAccList.FirstOrDefault();

                            xMRP.Text = objDataAcc.MRP;
                            xCATNO.Text = objDataAcc.CATNO;
                            xFeatures.Text = objDataAcc.Features;
                            xDescription.Text = objDataAcc.Description;

                            FrameMCD.IsVisible = true;
                            xRecommedProduct.IsVisible = true;

                        // Records the viewed catalogue number with its product path each time a
                        // unique match is displayed.
                        CyleRa.CommonUtlity.BrowsingData.UserBrowsingData.FillData(objDataAcc.CATNO, "PowerGear", "ACB", "Accessories and Spares");
                    }
                    else
                    {
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                        }
                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
            
        }
        /// <summary>
        /// Branches on the label text that lstCount_PropertyChanged maintains: "Explore" opens a
        /// listing, and any other text opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {

            try
            {
                
                if (LabelText.Text == "Explore")
                {
                    // Declares a local list that shadows the page's lstcart field. These Cart
                    // objects are only handed to the explore page and are not written to the cart
                    // table.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objCart = null;
                    foreach (DataAcc objDataAcc in filteredDataAccList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = objDataAcc.CATNO;
                        objCart.Description = objDataAcc.Description;
                        objCart.MRP = objDataAcc.MRP;
                        objCart.Features = objDataAcc.Features;
                        objCart.SubFamily = "ACB";
                        objCart.Family = "Powergear";
                        // Gives every item the same quantity, parsed from QuantityLabel, which the
                        // stepper handler keeps in step with the stepper value.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objCart);
                    }
                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(lstcart, "Accessories and Spares"));
                }
                else
                {
                    // Shows the popup and dims and disables the main stack behind it.
                    // btnCancel_Clicked and a successful add reverse this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
        }


        /// <summary>
        /// Filters suggestions by case-insensitive substring. For example, "pla" matches "Plant A"
        /// and "Display".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredProjectNames = new List<string>();
                    filteredProjectNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filteredProjectNames.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredProjectNames;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // Hides the list for an empty entry even though an empty substring matches
                    // every name and would otherwise show the full list.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }


            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
        }
        /// <summary>
        /// Mirrors the project filter for section names, including hiding the list when the entry
        /// is empty.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredSelectionNames = new List<string>();
                    filteredSelectionNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (filteredSelectionNames.Count() > 0)
                    {

                        SectionNameList.ItemsSource = filteredSelectionNames;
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
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
        }
        /// <summary>
        /// Setting the entry text raises SelectSectionEntry_TextChanged, which shows the filtered
        /// list again. Hiding the list afterwards is what keeps it closed, so these two lines must
        /// stay in this order.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Works the same way as the section tap. The text change re-shows the list first, and the
        /// following line hides it.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        #region Stepper
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {

            // Stores the stepper value as text. btnokayAddtoCart_Clicked and the Explore branch
            // later parse it with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }
    
        #endregion

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number; input such as "5a"
                // shows the error label.
                var isNumeric = Regex.IsMatch(xDiscount.Text, (@"^-?\d+(?:\.\d+)?$"));

                // Comparing with "" and with string.Empty is the same test; an empty entry clears
                // the error and resets discountValue to no discount.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // Stores the parsed value even when it is out of range, so
                        // ValidateFieldsInput still sees the bad value and blocks the add.
                        discountValue = Convert.ToDecimal(xDiscount.Text);

                        // Accepts the half-open range 0 to under 100. For example, 99.5 passes,
                        // while 100 and -1 show the error.
                        if ((discountValue < 0) || (discountValue >= 100))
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
                        // Leaves discountValue at its previous value when the text is not a
                        // number.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    errorDiscountLabel.IsVisible = false;
                    discountValue = 0;

                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }
        }

        /// <summary>
        /// btnokayAddtoCart_Clicked is evevnt to add product to cart
        /// </summary>

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            // Validates the popup fields, refuses a duplicate of an unsaved cart row, inserts the
            // row, then closes the popup and refreshes the badge.
            string objCatNo;

            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> checkNonSavedItem = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();  //to check non saved records in the table

                    // Reads the first filtered record. The popup opens only when the count label
                    // reads "1", so there is a single record here.
                    objCatNo = filteredDataAccList.FirstOrDefault().CATNO;

                    // Treats a row as a duplicate only when catalogue number, project name and
                    // section name all match exactly. The same item under another section is
                    // allowed.
                    var obj = (checkNonSavedItem.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)));

                    if (obj != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }

                    // Reuses one Cart object for each record. With the single filtered record,
                    // exactly one row is inserted.
                    foreach (DataAcc objDataAcc in filteredDataAccList)
                    {

                        objCart.CATNO = objDataAcc.CATNO;
                        objCart.Description = objDataAcc.Description;
                        objCart.MRP = objDataAcc.MRP;
                        objCart.Features = objDataAcc.Features;
                        objCart.Family = "Powergear";
                        objCart.SubFamily = "ACB";
                        objCart.ItemAddedDate = DateTime.Now;
                        objCart.ProjectName = ProjectSelectEntry.Text;
                        objCart.SectionName = SelectSectionEntry.Text;
                        objCart.IsSavedToServer = false;
                        objCart.status = false;
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                        {
                            // Parses the raw entry text here rather than reading discountValue;
                            // validation has already confirmed the text is a number in range.
                            objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(objCart);
                    }

                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;

                    lstcart = objCartDB.GetCartlist().ToList();
                    // Counts rows whose status is false. For example, three unsaved rows make the
                    // badge show "3".
                    int cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();
                    // Skips the badge call when the page has no toolbar items, since
                    // ToolbarItems.First() would otherwise throw.
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartcounts), Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");





                }
            }
            catch (Exception error)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
            }


        }
        /// <summary>
        /// Closes the popup and restores full opacity and input on the main stack without saving
        /// anything.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }
        /// <summary>
        /// Switches the label only for the exact text "1". A count of 0 also shows "Explore", which
        /// then opens an empty listing.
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
        /// Checks project, then section, then discount, and stops at the first failure, showing
        /// only that field's error label.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // Rejects both empty and null text, since an untouched Entry may hold null.
            if ((ProjectSelectEntry.Text == "") || (ProjectSelectEntry.Text == null))
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if ((SelectSectionEntry.Text == "") || (SelectSectionEntry.Text == null))
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // This uses the last value parsed in xDiscount_TextChanged and also checks that the
            // current entry text is a number, so text that failed to parse stops the add here.
            if ((discountValue < 0) || (discountValue >= 100) || (!string.IsNullOrEmpty(xDiscount.Text) && !Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$")))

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

            /// <summary>
            /// Runs each time the page appears. With no records it shows a warning (not awaited)
            /// and pops the page, skipping the badge refresh.
            /// </summary>
            protected override void OnAppearing()
            {
                try
                {
                    if (lstDataAcc == null || lstDataAcc.Count == 0)
                    {
                        DisplayAlert("Warning", "No Data in Accessories & Spares", "Ok");
                        Navigation.PopAsync();
                        return;
                    }


                    UpdatSelectionView();
                }
                catch (Exception error)
                {
                    string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, error.Message, error.StackTrace, Convert.ToString(error.InnerException));
                }
            }


            /// <summary>
            /// Re-reads the cart table and sets the toolbar badge to the number of unsaved rows, so
            /// the count stays current after returning from other pages.
            /// </summary>
            public void UpdatSelectionView()
            {
                #region CartFunctionality

                lstcart = objCartDB.GetCartlist().ToList();
                int cartcounts = lstcart.Where(s => s.status.Equals(false)).Count();

                if (ToolbarItems.Count > 0)
                {
                    // Blocks the thread that called this method, OnAppearing included, for 300
                    // milliseconds before setting the badge.
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartcounts), Color.DarkRed, Color.White);
                }

                #endregion
            }
    }
}
