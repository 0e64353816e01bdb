/*
 * Lens cap selection page that narrows a locally stored lens cap list by general description and
 * then by color, shows product details when exactly one item remains, and lets the user explore
 * the matches or add one to the cart. The constructor loads the full list and, when the cart
 * already holds rows, builds project and section name suggestions from the cart and the price list
 * selection table. The two picker handlers keep filteredLensCapModel and the count label in step.
 * lstCount_PropertyChanged reads that count to set the action label to Explore or Add to Cart, and
 * OnStackGestureExploreTapped branches on the label. Adding goes through a popup whose project,
 * section and discount inputs must pass ValidateFieldsInput, after which the toolbar badge shows
 * the count of cart rows whose status is false.
 */
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.AccessoriesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LensCapView : ContentPage
    {
        /// <summary>
        /// Distinct general descriptions in numeric-aware order; it stays null if loading fails
        /// before it is set.
        /// </summary>
        public List<string> lstDescription { get; set; }
        public List<string> lstColor { get; set; }
        /// <summary>
        /// Current subset chosen by the pickers; Explore and Add to Cart both act on every item in
        /// it. The constructor points it at the same list object as lstLensCapModel, so before any
        /// choice it holds the full list.
        /// </summary>
        public List<LensCapModel> filteredLensCapModel = new List<LensCapModel>();
        /// <summary>
        /// Full lens cap list, loaded once in the constructor; every picker filter starts again
        /// from it rather than from the previous subset.
        /// </summary>
        private List<LensCapModel> lstLensCapModel = new List<LensCapModel>();
        LensCapDB objLensCapDB = new LensCapDB();

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Project suggestions: cart project names merged with price list project names, duplicates
        /// removed.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows from the local cart table, reloaded after each add and each time the page
        /// appears so the badge count is current.
        /// </summary>
        List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
        /// <summary>
        /// Set only when the lens cap data has exactly one general description.
        /// </summary>
        public string SingleItem { get; set; }

        public LensCapView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen, e.g. on a 400-wide screen the popup frame
                // asks for 320 and each popup button for 80.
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
                exploreCounts.WidthRequest = (App.Screen_Width * 0.2);
                LabelText.WidthRequest = (App.Screen_Width * 0.7);


                lstLensCapModel = objLensCapDB.GetLensCapList().ToList();
                // PadNumbers makes the sort numeric inside the text, so a description containing 5
                // sorts before one containing 12.
                lstDescription = lstLensCapModel.Select(s => s.GeneralDescription).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstDescription.Count == 1)
                {
                    this.SingleItem = lstDescription.FirstOrDefault();
                }
               
                // The pickers later assign new filtered lists to filteredLensCapModel, so the full
                // list itself is never changed by them.
                filteredLensCapModel = lstLensCapModel;
                lstCount.Text = lstLensCapModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestions are built only when the cart holds at least one row; otherwise
                // lstStrProjectName and lstStrSectionName stay null and the text-changed handlers
                // skip matching.
                if (lstcart.Count > 0)
                {
                   
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                   

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                  
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();


                    // Cart names and price list names are merged before removing repeats, e.g.
                    // cart {A, B} plus price list {B, C} give the three names A, B and C.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = (lstStrSectionName);
                    this.ProjectNameList.ItemsSource = (lstStrProjectName);
                }
                // Public properties such as lstDescription become binding sources for the XAML
                // once the page is its own binding context.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // A failure anywhere above is logged, not rethrown, so the page still opens with
                // whatever was filled before the exception.
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart window on top of this page; OnAppearing refreshes the badge when the
            // user comes back.
            Navigation.PushAsync(new CartWindow());
        }

        public static string PadNumbers(string input)
        {
            // Each run of digits is left padded with zeros to ten characters, so plain string
            // order matches numeric order: "M5" becomes "M0000000005" and "M12" becomes
            // "M0000000012". Runs longer than ten digits stay as they are. Used only as a sort
            // key; the stored text is unchanged.
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void xGeneralDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Equals makes the match exact and case sensitive.
                    filteredLensCapModel = lstLensCapModel.Where(s => s.GeneralDescription.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredLensCapModel.Count.ToString();
                    // Colors of the chosen description, in the same numeric-aware order as the
                    // descriptions.
                    lstColor = filteredLensCapModel.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    
                    if (lstColor != null && lstColor.Count > 0)
                    {
                        FrameColor.IsVisible = true;
                        xColor.ItemsSource = lstColor;
                        // A new description hides the details until a color narrows the list to
                        // one item.
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one description the picker offers no choice, so its frame is
                        // hidden once that description is selected.
                        if (lstDescription.Count == 1)
                        {
                            FrameGeneralDescription.IsVisible = false;

                        }
                        // Selecting the only color for the user lets the color step run without a
                        // tap.
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();


                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as Picker).SelectedItem != null)
                {

                    // The inner catch logs failures while filtering and filling details; the outer
                    // one covers the null test on the sender.
                    try
                    {

                        // Filters the full list on both pickers, so a color shared by two
                        // descriptions matches only under the chosen one.
                        filteredLensCapModel = lstLensCapModel.Where(s => s.Color.Equals(xColor.SelectedItem) && s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).ToList();
                        // Recounts the list just built with the same test, so the label shows
                        // filteredLensCapModel.Count.
                        lstCount.Text = filteredLensCapModel.Where(s => s.Color.Equals(xColor.SelectedItem) && s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).Count().ToString();
                        // Details appear only for exactly one match; zero or several matches hide
                        // them.
                        if (filteredLensCapModel.Count == 1)
                        {
                            var objLensModel = filteredLensCapModel.FirstOrDefault();
                            xDescription.Text = objLensModel.Description;
                            xMRP.Text = objLensModel.MRP.ToString();
                            xCATNO.Text = objLensModel.CATNO;
                            // Trailing whitespace is trimmed only for display; the model, and any
                            // cart row built from it, keeps the untrimmed text.
                            xFeatures.Text = objLensModel.Features.TrimEnd();
                            FrameMCD.IsVisible = true;
                            xRecommedProduct.IsVisible = true;
                            // Recorded only when a single product is shown, so each view logs one
                            // catalog number.
                            UserBrowsingData.FillData(objLensModel.CATNO, "Panel Accessories", "Accessories", "Lens Cap");

                        }
                        else
                        {
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                        }




                    }
                    catch (Exception ex)
                    {
                        var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                        AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                    }
                }
                else
                {
                    // A cleared color selection shows the detail frame again with the text it last
                    // held.
                    FrameMCD.IsVisible = true;
                }

            }
            catch (Exception ex)
            {
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text is the switch: only a count of exactly 1 yields Add to Cart, so
                // Explore covers zero, several, or the whole unfiltered list.
                if (LabelText.Text == "Explore")
                {
                   
                    // This local list hides the lstcart field; its rows only go to the explore
                    // page and are never written to the cart table.
                    List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
                    CommonUtlity.Cart objcart = null;
                    foreach (var item in this.filteredLensCapModel)
                    {
                        objcart = new CommonUtlity.Cart();
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "Accessories";
                        objcart.Family = "Panel Accessories";
                        // Every row takes the same quantity parsed from the stepper label; text
                        // that is not a whole number makes Convert.ToInt32 throw, the catch logs
                        // it and no page opens.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);

                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, "Lens Cap"));
                }
                else
                {
                    // Opens the add-to-cart popup and dims and disables the page behind it;
                    // btnCancel_Clicked and a successful add undo this.
                    this.AbsoluteLay.IsVisible = true;
                    this.FramePopup.IsVisible = true;
                    this.mainStack.IsEnabled = false;
                    this.mainStack.Opacity=0.1;

                 }
            }
            catch (Exception ex)
            {
               
                var source =MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {

            
            // Only the exact text "1" gives Add to Cart; "0", "12" or an empty label all give
            // Explore.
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
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Writing the full name raises ProjectSelectEntry_TextChanged, which finds an exact
            // match and returns early, so the hide on the next line is not undone.
            ProjectSelectEntry.Text = (e.Item).ToString();
            ProjectNameList.IsVisible = false;
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                var lstTemp = new List<string>();
                // Counts case-insensitive exact matches; e.g. typing "alpha" when "Alpha" exists
                // gives 1.
                var index = (lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower()))).Count();
                // Case-insensitive substring match: with names Alpha and Beta, typing "ph" leaves
                // only Alpha.
                lstTemp = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();


                // An exact match leaves the list as it was.
                if (index > 0)
                    return;

                if (lstTemp.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = (lstTemp);
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name at the substring step, so the list was just shown
                // in full; this branch hides it and shows the error label instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                // With no suggestion lists there is nothing to match, so typing only clears the
                // error label.
                errorProjectSelectEntry.IsVisible = false;
            }

        }

        /// <summary>
        /// Same rules as ProjectSelectEntry_TextChanged, applied to section names with their own
        /// list and error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                var lstTemp = new List<string>();
                var index = (lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower()))).Count();
                lstTemp = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (index > 0)
                    return;

                if (lstTemp.Count() > 0)
                {
                    SectionNameList.ItemsSource = (lstTemp);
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
            // As with projects, the exact match in the text handler keeps the list hidden after
            // the tap.
            SelectSectionEntry.Text = (e.Item).ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                // Nothing is read or written unless project, section and discount all pass.
                if (ValidateFieldsInput())
                {

                    CommonUtlity.Cart objCart = new CommonUtlity.Cart();
                    // Only rows with status false are checked, so an item whose cart row has
                    // status true can be added again for the same project and section.
                    var lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredLensCapModel.FirstOrDefault().CATNO;
                    // The duplicate test uses the first filtered item's catalog number with exact,
                    // case-sensitive project and section text; the same item under "A" and "a"
                    // counts as two rows.
                    var recorddata = lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(this.ProjectSelectEntry.Text) && s.SectionName.Equals(this.SelectSectionEntry.Text));
                    if (recorddata != null)
                    {
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Every filtered item is written through the same objCart instance,
                        // refilled on each pass, and each gets the same project, section, quantity
                        // and discount.
                        foreach (var item in this.filteredLensCapModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "Accessories";
                            objCart.ItemAddedDate = System.DateTime.Now;
                            objCart.Family = "Panel Accessories";
                            objCart.ProjectName = this.ProjectSelectEntry.Text;
                            objCart.SectionName = this.SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // With an empty discount field DiscountPercentage is not set and keeps
                            // the value a new Cart starts with.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        // The page returns to 0.9 opacity here, while Cancel restores 1.
                        mainStack.Opacity = 0.9;
                        this.lstcart = objCartDB.GetCartlist().ToList();
                        // The badge counts only rows with status false, the same test used for the
                        // duplicate check.
                        var countCartItems = this.lstcart.Where(s => s.status.Equals(false)).Count();
                        if (this.ToolbarItems.Count > 0)
                        {
                            // The badge is set only when the page has a toolbar item, and always
                            // on the first one.
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{countCartItems}", Color.DarkRed, Color.White);

                        }
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("Item is added to cart successfully");

                    }
                }
            }
            catch (Exception ex)
            {
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
           
        }
        /// <summary>
        /// Checks run in order: project, then section, then discount. Each failure shows only its
        /// own error label and returns. Discount uses discountValue from xDiscount_TextChanged, and
        /// the raw text must also parse; the allowed range is 0 up to but not including 100.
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
            decimal parsedDiscount;
            // discountValue alone can be out of date: after "5" then "5a", xDiscount_TextChanged
            // leaves it at 5, so the TryParse on the raw text is what fails. An empty field
            // passes, since clearing it resets discountValue to 0.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out parsedDiscount)))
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
        protected override void OnAppearing()
        {
            try
            {
                // With no lens cap rows the page warns and leaves; a failed load in the
                // constructor also leaves the list empty.
                if (this.lstLensCapModel == null || this.lstLensCapModel.Count == 0)
                {
                    this.DisplayAlert("Warning", "No Data in Lens Cap", "Ok");
                    Navigation.PopAsync();
                    return;
               }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        public void UpdatSelectionView()
        {
            // Reloaded on every appearance so the badge follows any cart change made while this
            // page was covered.
            lstcart = objCartDB.GetCartlist().ToList();
            var countCartItems = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge call; with no toolbar item
                // there is no wait.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{countCartItems}", Color.DarkRed, Color.White);

            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            this.AbsoluteLay.IsVisible = false;
            this.FramePopup.IsVisible = false;
            this.mainStack.IsEnabled = true;
            // Full opacity, unlike the 0.9 left after a successful add; the popup fields keep
            // their contents for the next opening.
            this.mainStack.Opacity = 1;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double is stored as text and parsed back with Convert.ToInt32 when
            // rows are built, e.g. 3 becomes "3" and then 3.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Last numeric discount typed, or 0 after the field is cleared; non-numeric text leaves
        /// the previous value in place.
        /// </summary>
        public decimal discountValue;
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsMatch is anchored, so text like "5a" fails and shows the error label.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    // Pattern-valid text such as "12.5" gives 12.5; "100" or "-1" also parse but
                    // lie outside 0 up to 100 and show the error.
                    if (isNumeric)
                    {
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
                        // Text like "5." or ".5" fails the pattern, shows the error and keeps the
                        // old discountValue.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Clearing the field counts as no discount and hides the error.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                var source = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, source, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
