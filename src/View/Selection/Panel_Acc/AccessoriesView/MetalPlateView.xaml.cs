/*
 * Lets the user pick a metal plate by general description and then by size from the rows the metal
 * plate database returns, narrowing filteredMetalPlateModel at each step and showing details once
 * exactly one row remains. The match count written to lstCount decides LabelText: a count of one
 * turns the bottom bar into an Add to Cart popup, and any other count into an Explore page listing
 * every match with the chosen quantity. The popup asks for project and section names, with
 * suggestions taken from the cart and the price-list selection table when the cart already has
 * rows, plus an optional discount. xDiscount_TextChanged parses the discount into discountValue,
 * ValidateFieldsInput checks all three, and the add step skips a row whose CATNO, project and
 * section already appear among carts with status false, then refreshes the toolbar badge.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static CyleRa.App;
using CyleRa.Interface;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System.Reflection;

namespace CyleRa.View.Selection.Panel_Acc.AccessoriesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MetalPlateView : ContentPage
    {
        /// <summary>
        /// Sorted, distinct general descriptions from every metal plate row, built once in the
        /// constructor.
        /// </summary>
        public List<string> lstDescription { get; set; }
        /// <summary>
        /// Sizes for the chosen description, rebuilt each time the description picker changes.
        /// </summary>
        public List<string> lstSize { get; set; }
        /// <summary>
        /// Merged project-name suggestions; left null when the cart was empty at construction,
        /// which the text handlers check before filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// Merged section-name suggestions; null under the same condition as lstStrProjectName.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set only when there is exactly one description, holding that single value.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// The rows still matching the pickers; Explore and Add to Cart both read from this list.
        /// </summary>
        public List<MetalPlateModel> filteredMetalPlateModel = new List<MetalPlateModel>();
        /// <summary>
        /// Every metal plate row, loaded once; filters always start from this full list so earlier
        /// filters never stack.
        /// </summary>
        private List<MetalPlateModel> lstMetalPlateModel = new List<MetalPlateModel>();
        private MetalPlateDB objMetalPlateDB = new MetalPlateDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Parsed discount kept in step with xDiscount; -1 marks non-numeric text so
        /// ValidateFieldsInput rejects it.
        /// </summary>
        public decimal discountValue = 0;
       
        /// <summary>
        /// Set to true by ProjectNameList_ItemTapped when a suggestion is tapped.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        /// <summary>
        /// Set to true by SectionNameList_ItemTapped when a suggestion is tapped.
        /// </summary>
        public bool isSelectedfromSectionList = false;
      
        public MetalPlateView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen, so the popup takes 80% of the width and 50%
                // of the height, and each popup button 20% of the width.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = Screen_Height;
                mainStack.HeightRequest = Screen_Height;
                SectionNameList.HeightRequest = Screen_Height * 0.5;
                ProjectNameList.HeightRequest = Screen_Height * 0.5;
                StackSubmit.WidthRequest = Screen_Width;
                exploreCounts.WidthRequest = Screen_Width * 0.2;
                LabelText.WidthRequest = Screen_Width * 0.7;

                // If this returns no rows, OnAppearing warns the user and closes the page.
                lstMetalPlateModel = objMetalPlateDB.GetMetalPlateList().ToList();
                // PadNumbers gives a natural order, so "Plate 2" sorts before "Plate 10"; Distinct
                // after OrderBy keeps the first-seen order, so the sorted order survives.
                lstDescription = lstMetalPlateModel.Select(s => s.GeneralDescription).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstDescription.Count == 1)
                {
                    SingleItem = lstDescription.FirstOrDefault();
                }
                // Both fields now point to the same list; the handlers later replace
                // filteredMetalPlateModel rather than change it, so the full list stays intact.
                filteredMetalPlateModel = lstMetalPlateModel;
                // The starting count is all rows, so LabelText begins as Explore unless the table
                // holds exactly one row.
                lstCount.Text = lstMetalPlateModel.Count.ToString();


                #region To maintain unique Project and selection entry 
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestions are only built when the cart has at least one row; otherwise both
                // name lists stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    /**************************************Cart Project & Selection Name************************************/
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    #region Adding uniqueness in selection and project name

                    // These values can be come from Application side or Selection side 

                    lstStrProjectName.AddRange(listProject);
                    // Cart names and price-list names are merged and deduplicated; Distinct is
                    // case-sensitive, so "Alpha" and "alpha" both remain.
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                  
                    // These values can be come from Application side or Selection side 

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    #endregion


                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;

                    /******************************************End*******************************************************/
                }

                #endregion  
                // The binding context is set only after the lists are filled, so bindings see the
                // loaded values.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so a failure here leaves the page with whatever
                // fields were set before the exception.
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        public static string PadNumbers(string input)
        {
            // Each run of digits is left-padded with zeros to 10 characters so that plain string
            // comparison orders numbers by value: "M8" becomes "M0000000008" and "M12" becomes
            // "M0000000012". Runs longer than 10 digits are left unchanged, and a null input makes
            // Regex.Replace throw.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        //Event For cart Tab Click

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The navigation task is not awaited.
            Navigation.PushAsync(new CartWindow());
        }
        //Event for General Description Picker click
        private void xGeneralDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filtering starts again from the full list, so a new description drops any
                    // earlier size filter.
                    filteredMetalPlateModel = lstMetalPlateModel.Where(s => s.GeneralDescription.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMetalPlateModel.Count.ToString();
                    // Sizes are naturally sorted the same way as descriptions.
                    lstSize = filteredMetalPlateModel.Select(s => s.Size).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                    // If the chosen description has no sizes, only the count changes and the other
                    // frames keep their state.
                    if (lstSize != null && lstSize.Count > 0)
                    {
                        FrameSize.IsVisible = true;
                        xSize.ItemsSource = lstSize;
                        // Details stay hidden until a size narrows the rows to exactly one.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstDescription.Count == 1)
                        {
                            // With a single description there is nothing to choose, so its picker
                            // frame is hidden once the sizes are shown.
                            FrameGeneralDescription.IsVisible = false;
                        }
                        if (lstSize.Count == 1)
                        {
                            // A single size is selected automatically, so its details can show
                            // without a second tap.
                            xSize.SelectedItem = lstSize.FirstOrDefault();      
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        //Event for Size Picker click
        private void xSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem != null)
            {
                try
                {
                    // Both pickers are read directly; if the description picker has no selection,
                    // Equals(null) is false for every row and the count becomes 0.
                    filteredMetalPlateModel = lstMetalPlateModel.Where(s => s.Size.Equals(xSize.SelectedItem) && s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).ToList();
                    lstCount.Text = filteredMetalPlateModel.Count().ToString();

                    // Details and the recommended-products area appear only for a unique match;
                    // for example, 3 rows of one size hide them and leave LabelText as Explore.
                    if (filteredMetalPlateModel.Count == 1)
                    {
                        var item = filteredMetalPlateModel.FirstOrDefault();
                        xDescription.Text = item.Description;
                        xMRP.Text = item.MRP.ToString();
                        xCATNO.Text = item.CATNO;
                        // Trailing whitespace is trimmed for display only; the stored Features
                        // value is unchanged.
                        xFeatures.Text = item.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // To Store Data to show in Recommended products  
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(item.CATNO, "Panel Accessories", "Accessories", "Metal Plate");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                // With no size selected, the details frame is shown again with whatever text it
                // last held.
                FrameMCD.IsVisible = true;
            }
        }

        //Event For Stack Gesture Explore Page Fired

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // LabelText, set by lstCount_PropertyChanged, selects the branch: Explore for any
                // count but 1, the popup otherwise.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listCart = new List<Cart>();
                    Cart cart = null;
                    // One Cart is built per matching row, with no project or section, and handed
                    // to the shared explore page under the "Metal Plate" heading.
                    foreach (var item in filteredMetalPlateModel)
                    {
                        cart = new Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "Accessories";
                        cart.Family = "Panel Accessories";
                        // Convert.ToInt32 needs whole-number text; StepperQty_ValueChanged writes
                        // the stepper value into this label.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listCart.Add(cart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(listCart, "Metal Plate"));
                }
                else
                {
                    // Opens the popup and dims and disables the main stack so that only the popup
                    // takes input until Okay or Cancel restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // Any property change on the label reruns this check; for example, "1" gives
                    // Add to Cart, while "0" or "5" give Explore.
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
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Event is fired when Project Name is selected from the dropdown list and
        /// the list box will become invisible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting the text raises ProjectSelectEntry_TextChanged, which finds an exact match
            // and returns early, so the list hidden below stays hidden.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Event is fired autocomplete  get typed in text box and search for relevant matches  from list
        /// and range of matched list will be displayed in list box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                // Matching ignores case in both checks; an exact match means a full name is
                // already entered.
                var numInList = lstStrProjectName
                                      .Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                List<string> list = lstStrProjectName
                                     .Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                
                // On an exact match nothing else runs, leaving the list and error label as they
                // were.
                if (numInList > 0)
                {
                    return;
                }

                // With names ["Alpha","Beta"], typing "al" shows only "Alpha", and typing "x"
                // hides the list.
                if (list.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = list;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so this final check overrides
                // that result, hiding the list and showing the error label.
                if (ProjectSelectEntry.Text == string.Empty)
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // With no suggestion list, typing only clears the error label.
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Works the same way as ProjectSelectEntry_TextChanged, applied to section names and
            // the section list.
            if (lstStrSectionName != null)
            {
                var numInList = lstStrSectionName
                                      .Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                List<string> list = lstStrSectionName
                                     .Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                // An exact, case-insensitive match leaves the list and error label unchanged.
                if (numInList > 0)
                {
                    return;
                }

                if (list.Count() > 0)
                {
                    SectionNameList.ItemsSource = list;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // Empty text hides the list and shows the error, overriding the match-all result
                // above.
                if (SelectSectionEntry.Text == string.Empty)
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
        /// Attribute is selected from the list 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Setting the text raises SelectSectionEntry_TextChanged, which returns early on the
            // exact match.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        //Event For Okay/Cancel Button Click

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written unless the project, section and discount all pass validation.
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only cart rows with status false count for the duplicate check and for the
                    // badge count below.
                    List<Cart> listOfcarts = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // FirstOrDefault returns null when nothing matches, and reading CATNO then
                    // throws; the catch below logs that exception.
                    var objCatNo = filteredMetalPlateModel.FirstOrDefault().CATNO;
                    // This duplicate check compares names case-sensitively, while the suggestion
                    // search ignores case.
                    Cart MetalPlate = listOfcarts.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (MetalPlate != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart object is refilled and saved for each row; on the popup
                        // path LabelText reads Add to Cart only when one row matches, so it runs
                        // once there.
                        foreach (var item in filteredMetalPlateModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "Accessories";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Both comparisons test for the same empty string, so this branch runs
                            // for any non-empty text; non-numeric text has already failed
                            // validation through discountValue = -1.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        // The main stack returns to 0.9 opacity here, while Cancel restores it to
                        // 1.
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows how many cart rows have status false, recounted after
                        // the insert.
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            // The badge goes on the first toolbar item and is skipped when the
                            // page has no toolbar items.
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error label shows at a
        /// time.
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
            // Valid discounts lie in [0, 100): 99.5 passes, while 100 and the -1 set for
            // non-numeric text both fail.
            if (discountValue < 0 || discountValue >= 100)
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            // On success, all three error labels are hidden.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        protected override void OnAppearing()
        {
            try
            {
                // An empty table shows an alert without waiting for it and pops the page, so the
                // badge update is skipped.
                if (lstMetalPlateModel == null || lstMetalPlateModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Metal Plate", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Recounts cart rows with status false and shows that number on the first toolbar item's
        /// badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before setting the badge.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
      
        /// <summary>
        /// Closes the popup and fully restores the main stack without touching the cart.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label holds the stepper value as text, which Explore and Add to Cart parse with
            // Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The regex is anchored, so only text that is wholly a number counts as numeric.
                // Any other text marks discountValue as out of range, so validation rejects it.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both comparisons test for the same empty string, so this branch runs for any
                // non-empty text.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // For example, "12.5" gives 12.5 and hides the error, while "-3" parses to
                        // a value below 0 and shows it.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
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
                        // Text such as "abc" or ".5" fails the pattern and is stored as -1,
                        // keeping the error visible and failing validation.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field means no discount, so validation passes and the cart row
                    // keeps its default discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                String currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }


}
