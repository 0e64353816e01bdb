/*
 * Drives a page for browsing miscellaneous panel accessories and adding one to a cart under a
 * project and a section name. The constructor loads every accessory from the local database and
 * sorts the distinct general descriptions. If the cart already holds items, it also builds the
 * project and section suggestion lists. Picking a description narrows filteredMiscellaneousModel,
 * which the explore button and the add-to-cart popup both read. When the narrowed list holds
 * exactly one item, the bottom label reads "Add to Cart" instead of "Explore". The discount box
 * keeps discountValue up to date, and ValidateFieldsInput checks it along with the two names
 * before a cart row is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB;
using CyleRa.View.CartView;
using CyleRa.DatabaseSqlLite;
using CyleRa.CommonUtlity;

using CyleRa.View.SharedItemsExplore;
using System.Collections.ObjectModel;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
namespace CyleRa.View.Selection.Panel_Acc.AccessoriesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MiscellaneousView : ContentPage
    {
        /// <summary>
        /// Bound through BindingContext = this; sorted in natural number order by PadNumbers, so
        /// "Item 2" comes before "Item 10".
        /// </summary>
        public List<String> lstDescription { get; set; }
        public List<String> lstColor { get; set; }
        public List<String> lstStrProjectName { get; set; }
        /// <summary>
        /// Set only when the database yields exactly one distinct general description; otherwise it
        /// stays null.
        /// </summary>
        public String FirstItem { get; set; }
        public List<String> lstStrSectionName { get; set; }
        public String SingleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// The current selection. It starts as the same list object as lstMiscellaneousModel (every
        /// item) and is replaced whenever a general description is picked. The explore handler and
        /// the add-to-cart handler both read it.
        /// </summary>
        public List<MiscellaneousModel> filteredMiscellaneousModel = new List<MiscellaneousModel>();
        List<MiscellaneousModel> lstMiscellaneousModel = new List<MiscellaneousModel>();
        /// <summary>
        /// Written by xDiscount_TextChanged and read by ValidateFieldsInput. It is 0 for an empty
        /// box and -1 for text that is not a number, so both out-of-range and non-numeric input
        /// fail validation.
        /// </summary>
        public decimal discountValue;
        MiscellaneousDB objMiscellaneousDB = new MiscellaneousDB();
        /// <summary>
        /// Set to true when a suggestion is tapped; none of the code shown here reads it.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows as last read from the database; refreshed after each add and on every
        /// OnAppearing.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        public MiscellaneousView()
        {
            InitializeComponent();
            try
            {
                // Popup, button and list sizes are fixed fractions of the screen, for example a
                // popup 80% of the screen width and 50% of its height.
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
                lstMiscellaneousModel = objMiscellaneousDB.GetMiscellaneousList().ToList();
                // Duplicate descriptions collapse to one entry before sorting, so the picker shows
                // each general description once.
                lstDescription = lstMiscellaneousModel.Select(s => s.GeneralDescription).Distinct().OrderBy(s => PadNumbers(s)).ToList();
                if (lstDescription.Count == 1)
                {
                    FirstItem = lstDescription.FirstOrDefault();
                }
                // Until a description is picked, the count and the explore button cover the whole
                // list.
                filteredMiscellaneousModel = lstMiscellaneousModel;
                lstCount.Text = lstMiscellaneousModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // With an empty cart, lstStrProjectName and lstStrSectionName stay null, and the
                // two TextChanged handlers then only hide their error labels.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Names already used in the cart are merged with names from the price-list
                    // selection table. Distinct is applied again after AddRange so a name present
                    // in both appears once.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a failed load leaves the page open
                // with whatever was filled in before the exception.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Left-pads every run of digits to 10 characters so plain string ordering matches numeric
        /// ordering. For example, "A 7" becomes "A 0000000007" and "A 12" becomes "A 0000000012".
        /// Runs already 10 or more digits long are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Narrows the list to the picked general description. When exactly one item matches, its
        /// details are shown and the view is recorded as browsing data.
        /// </summary>
        private void xGeneralDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem != null)
            {
                try
                {
                    // Setting lstCount.Text here lets lstCount_PropertyChanged switch the action
                    // label: "1" gives "Add to Cart", any other count gives "Explore".
                    filteredMiscellaneousModel = lstMiscellaneousModel.Where(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).ToList();
                    lstCount.Text = filteredMiscellaneousModel.Count().ToString();
                    if (filteredMiscellaneousModel.Count == 1)
                    {
                        // With a single match, FirstOrDefault on the full list returns that same
                        // item, so the four lookups all describe the one filtered entry.
                        string Description = lstMiscellaneousModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).Description;
                        xDescription.Text = Description;
                        var MRP = lstMiscellaneousModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).MRP;
                        xMRP.Text = MRP.ToString();
                        string CATNO = lstMiscellaneousModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).CATNO;
                        xCATNO.Text = CATNO;
                        string Features = lstMiscellaneousModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem)).Features;
                        // A null Features value throws here, and the catch below logs it, leaving
                        // the details frame in its previous visibility.
                        xFeatures.Text = Features.TrimEnd();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        UserBrowsingData.FillData(CATNO, "Panel Accessories", "Accessories", "Miscellaneous");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }

                }
                catch (Exception ex)
                {
                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                // A cleared picker (SelectedItem null) shows the details frame again without
                // changing the filtered list or the count.
                FrameMCD.IsVisible = true;
            }
        }
        /// <summary>
        /// The same tap does two things depending on the label set by lstCount_PropertyChanged.
        /// With "Explore", it opens a list of every filtered item. Otherwise it opens the
        /// add-to-cart popup over a disabled, dimmed main stack.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {

            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstitexplore = new List<Cart>();
                    Cart objCartModel = null;
                    // Each filtered accessory is copied into a new Cart object carrying the
                    // current stepper quantity. These objects are only passed to the explore page,
                    // not saved to the cart table.
                    foreach (var objmodel in filteredMiscellaneousModel)
                    {
                        objCartModel = new Cart();
                        objCartModel.CATNO = objmodel.CATNO;
                        objCartModel.Description = objmodel.Description;
                        objCartModel.MRP = objmodel.MRP;
                        objCartModel.Features = objmodel.Features;
                        objCartModel.SubFamily = "Accessories";
                        objCartModel.Family = "Panel Accessories";
                        objCartModel.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstitexplore.Add(objCartModel);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstitexplore, "Miscellaneous"));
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
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// The handler runs for any property change on lstCount, not only Text, so the label is
        /// recomputed each time.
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
        /// Tapping a suggestion sets the entry text, which raises ProjectSelectEntry_TextChanged.
        /// That text then matches a name exactly, so the handler returns early and the list stays
        /// hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Filters project suggestions by case-insensitive substring match as the user types.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> SearchedResultsListLeft = new List<string>();
                // An exact case-insensitive match ends the handler early, leaving the suggestion
                // list and error label as they were.
                var Counts = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                SearchedResultsListLeft = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (Counts > 0)
                {
                    return;
                }
                if (SearchedResultsListLeft.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = SearchedResultsListLeft;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so the list is first filled with
                // all names and then hidden here, with the error label shown instead.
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
        /// Works like ProjectSelectEntry_TextChanged, but over the section names and the section
        /// error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> SearchedResultsListLeft = new List<string>();
                var counts = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                SearchedResultsListLeft = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (counts > 0)
                {
                    return;
                }
                if (SearchedResultsListLeft.Count() > 0)
                {
                    SectionNameList.ItemsSource = SearchedResultsListLeft;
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
        /// <summary>
        /// The text set here equals a suggestion, so SelectSectionEntry_TextChanged takes its
        /// exact-match early return.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Writes the filtered accessory to the cart under the entered project and section, unless
        /// an unsent row with the same catalogue number, project and section already exists.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCartModel = new Cart();
                    // Only rows with status false count as pending. This local list hides the
                    // lstcart field, which is why the field is later written through this.lstcart.
                    List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only while the label reads "Add to Cart", meaning the
                    // filtered count is 1, so the first item is the one being added.
                    objCatNo = filteredMiscellaneousModel.FirstOrDefault().CATNO;
                    var Validatecart = lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (Validatecart != null)
                    {
                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // A single Cart instance is filled and passed to AddToCart on each pass;
                        // with one filtered item, this loop runs once.
                        foreach (var item in filteredMiscellaneousModel)
                        {
                            objCartModel.CATNO = item.CATNO;
                            objCartModel.Description = item.Description;
                            objCartModel.MRP = item.MRP;
                            objCartModel.Features = item.Features;
                            objCartModel.SubFamily = "Accessories";
                            objCartModel.ItemAddedDate = DateTime.Now;
                            objCartModel.Family = "Panel Accessories";
                            objCartModel.ProjectName = ProjectSelectEntry.Text;
                            objCartModel.SectionName = SelectSectionEntry.Text;
                            objCartModel.IsSavedToServer = false;
                            objCartModel.status = false;
                            objCartModel.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The test is false only for an empty string, so an empty box leaves
                            // DiscountPercentage unset. Any other text reaching here has already
                            // passed ValidateFieldsInput through discountValue.
                            if (xDiscount.Text != "" || xDiscount.Text != String.Empty)
                            {
                                objCartModel.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCartModel);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The badge shows pending rows only, for example 3 when the table holds 5
                        // rows and 2 have status true.
                        this.lstcart = objCartDB.GetCartlist().ToList();
                        var CartCount = this.lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<CyleRa.Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{CartCount}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks the project name, then the section name, then the discount. It returns on the
        /// first failure, so only one error message is shown at a time.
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
            // Accepts 0 up to but not including 100. For example, 99.5 passes, while 100 and the
            // -1 stored for non-numeric text both fail.
            if (discountValue < 0 || discountValue >= 100)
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
        /// A page with no accessories warns and navigates back. DisplayAlert is not awaited, so
        /// PopAsync starts without waiting for the user to close the alert.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstMiscellaneousModel == null || lstMiscellaneousModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Miscellaneous", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Re-reads the cart and sets the toolbar badge to the number of pending rows; it does
        /// nothing visible when the page has no toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var CartCount = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set. When called from
                // OnAppearing, that is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<CyleRa.Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{CartCount}", Color.DarkRed, Color.White);
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without touching the entered names, quantity or discount, so they
            // are still there when it reopens.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Writes the stepper value as text; both add-to-cart and explore parse it back with
            // Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the discount error label in step with the text box. For example,
        /// "12.5" gives 12.5 with no error, "150" gives 150 with the error shown, "abc" gives -1
        /// with the error shown, and an empty box gives 0 with no error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only the whole text as a number passes; text such
                // as "5a" fails and shows the error label.
                var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // This is true for any text except the empty string, so the else branch handles
                // only a cleared box.
                if (xDiscount.Text != "" || xDiscount.Text != String.Empty)
                {
                    if (isNumeric)
                    {
                        // A leading minus passes the pattern, so "-3" reaches here and is then
                        // flagged by the range check below.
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
                        // -1 sits outside the accepted range, so ValidateFieldsInput rejects
                        // non-numeric text even if the error label is later hidden.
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
                // A null Text makes Regex.IsMatch throw ArgumentNullException, which is logged
                // here, leaving discountValue unchanged.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
