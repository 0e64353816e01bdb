/*
 * A Xamarin.Forms page lets the user narrow the indicating-lamp catalogue by colour and then by
 * family, and shows product details once exactly one lamp remains. From there the user can explore
 * the filtered set or add the single lamp to the cart under a project and section name. The
 * constructor loads every lamp from IndicatingLampsDB and fills the colour picker; when the cart
 * already holds rows, it also builds project and section suggestion lists from the cart and the
 * price-list selections. Each picker handler recomputes filteredLisIndicatingLamps from the full
 * list and writes its count to lstCount. The lstCount property-changed handler then sets the
 * action label, and that label decides whether a tap on the submit area explores or opens the
 * add-to-cart popup. Adding to the cart goes through ValidateFieldsInput, which relies on
 * discountValue being kept current by the discount text handler.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Services;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IndicatingLampsView : ContentPage
    {
        #region data declaration        
        /// <summary>
        /// lststrColor feeds the colour picker; lststrFamily is rebuilt each time a colour is
        /// chosen.
        /// </summary>
        public List<string> lststrColor { get; set; }
        public List<string> lststrFamily { get; set; }
        /// <summary>
        /// These suggestion lists stay null unless the cart had rows when the page was built, so
        /// both entry text handlers check for null before filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Holds the current selection that Explore and add-to-cart read. It starts as the same
        /// list instance as lstIndicatingLamps and is replaced by a new list whenever a picker
        /// changes.
        /// </summary>
        public List<IndicatingLamps> filteredLisIndicatingLamps = new List<IndicatingLamps>();
        /// <summary>
        /// The full catalogue, loaded once in the constructor; every filter starts from this list
        /// rather than from the previous filter result.
        /// </summary>
        private List<IndicatingLamps> lstIndicatingLamps = new List<IndicatingLamps>();

        private IndicatingLampsDB objIndicatingLampsDB = new IndicatingLampsDB();

        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Set when the user picks a suggestion from a list rather than typing the name.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Holds 0 when the discount entry is empty, -1 when its text is not a number, and the
        /// parsed value otherwise; ValidateFieldsInput rejects anything outside 0 up to but not
        /// including 100.
        /// </summary>
        public decimal discountValue;
        #endregion

        public IndicatingLampsView()
        {
            InitializeComponent();
            #region properties
            // Sizes are fractions of the screen: for example the popup is 80% of the width and 50%
            // of the height, and each popup button is 20% of the width.
            this.StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.50;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.50;

            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            #endregion
            lstIndicatingLamps = objIndicatingLampsDB.GetIndicatingLampsList().ToList();

            // Sorting on the padded key orders embedded numbers by value, so "Red 9" sorts before
            // "Red 10". Distinct then removes repeats and keeps the first-seen order.
            lststrColor = lstIndicatingLamps.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrColor != null)
            {
                if (lststrColor.Count > 0)
                {
                    xColor.ItemsSource = lststrColor;
                }
            }
            // With only one colour, the picker is preselected; the resulting SelectedIndexChanged
            // fills the family picker without user action.
            if (lststrColor.Count == 1)
            {
                xColor.SelectedItem = lststrColor.FirstOrDefault();
            }
            // Before any filter the selection is the whole catalogue, and its count drives the
            // action label through lstCount.
            filteredLisIndicatingLamps = lstIndicatingLamps;
            lstCount.Text = lstIndicatingLamps.Count.ToString();
            // Suggestions are built only when the cart has rows; otherwise the project and section
            // lists stay null.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Names already used in the cart are merged with those from the price-list
                // selections, and Distinct removes names that appear in both sources.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
        }

        #region Solution for sorting listview with numeric value
        /// <summary>
        /// Left-pads each run of digits to 10 characters, for use only as a sort key: "A2B15"
        /// becomes "A0000000002B0000000015". Runs already 10 or more digits long are unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #endregion

        #region Toolbar Icon clicked
        void CartIcon_Clicked(object sender, System.EventArgs e)
        {
            // The navigation task is not awaited, so the handler returns at once.
            Navigation.PushAsync(new CartWindow());
        }
        #endregion

        #region xColor_SelectedIndexChanged
        /// <summary>
        /// Filters the catalogue by the chosen colour, shows how many lamps match, rebuilds the
        /// family picker, and hides the detail frame until a family narrows the result.
        /// </summary>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Xamarin.Forms.Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The string colour is compared with the picker's SelectedItem object through
                    // Equals, so only an exact, case-sensitive match counts.
                    filteredLisIndicatingLamps = (from s in lstIndicatingLamps where s.Color.Equals(selectedOption) select s).ToList();
                    lstCount.Text = filteredLisIndicatingLamps.Count().ToString();

                    lststrFamily = filteredLisIndicatingLamps.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrFamily != null)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A lone family is preselected, which runs xFamily_SelectedIndexChanged
                        // and may immediately show the single product's details.
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so the page stays open after a failure.
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName,
                                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region xFamily_SelectedIndexChanged
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Xamarin.Forms.Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters on both the current colour picker value and the chosen family, again
                    // starting from the full catalogue.
                    filteredLisIndicatingLamps = (from s in lstIndicatingLamps where s.Color.Equals(xColor.SelectedItem) && s.Family.Equals(selectedOption) select s).ToList();
                    lstCount.Text = filteredLisIndicatingLamps.Count().ToString();
                    // Exactly one match fills the detail fields and records the browse. Any other
                    // count hides the details, and the action label becomes Explore through
                    // lstCount.
                    if (filteredLisIndicatingLamps.Count == 1)
                    {
                        var objIndicatingLamps = filteredLisIndicatingLamps.FirstOrDefault();
                        xMRP.Text = objIndicatingLamps.MRP;
                        xDescription.Text = objIndicatingLamps.Description;
                        xCATNO.Text = objIndicatingLamps.CATNO;
                        // TrimEnd with an empty character array trims trailing white space.
                        xFeatures.Text = objIndicatingLamps.Features.TrimEnd(new char[] { });
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        UserBrowsingData.FillData(objIndicatingLamps.CATNO, "FDP", "Indicating Lights", null);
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
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName,
                                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        /// <summary>
        /// The submit tap acts on the label text set by the lstCount handler. "Explore" builds an
        /// unsaved Cart entry for each filtered lamp and opens SharedExploreItems with them; any
        /// other text opens the add-to-cart popup and dims the page behind it.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listExploreCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (var data in filteredLisIndicatingLamps)
                    {
                        objCart = new Cart();
                        objCart.CATNO = data.CATNO;
                        objCart.Description = data.Description;
                        objCart.MRP = data.MRP;
                        objCart.Features = data.Features;
                        objCart.SubFamily = "Indicating Lights";
                        objCart.Family = "FDP";
                        // The quantity comes from QuantityLabel, which the stepper keeps current;
                        // text that is not an integer throws and lands in the catch below.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listExploreCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(listExploreCart, ""));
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
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName,
                                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Setting the entry text raises ProjectSelectEntry_TextChanged. There the exact match
        /// returns early, so the list hidden here stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Suggests project names case-insensitively. An exact match returns without changing
        /// anything; otherwise partial matches are shown. With names "Alpha" and "Alphabet", typing
        /// "alp" lists both, while typing "alpha" matches exactly and leaves the list as it was.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lstProjectName = new List<string>();
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lstProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (lstProjectName.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstProjectName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;

                }
                // Every name contains the empty string, so the list would otherwise be shown for
                // an empty entry; this check hides it and shows the error label instead.
                if (ProjectSelectEntry.Text ==string.Empty)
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
        /// Mirrors the project-name suggestion logic for section names, including the early return
        /// on an exact match and the empty-text error.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstSelectionName = new List<string>();
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstSelectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (lstSelectionName.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstSelectionName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;

                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;

                }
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
        /// Setting the entry text raises SelectSectionEntry_TextChanged, where the exact match
        /// returns early and keeps the list hidden.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// The stepper writes the quantity as text; Explore and add-to-cart parse it back with
        /// Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue in step with the entry. Examples: "12.5" gives 12.5 with no error,
        /// "100" gives 100 and shows the error, and "abc" gives -1 and shows the error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number counts as a match.
                // Other text marks discountValue as out of range.
                bool IsMatch = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != string.Empty)
                {
                    if (IsMatch)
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
                        // Using -1 for non-numeric text makes ValidateFieldsInput fail on the
                        // range check.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty entry means no discount, and that passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName,
                                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Validates the popup fields, then looks for a cart row with status false and the same
        /// CATNO, project and section. If none exists, it fills obj_Cart for each filtered lamp and
        /// passes it to AddToCart; otherwise it only shows a toast.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            try
            {
                if (ValidateFieldsInput())
                {
                    Cart obj_Cart = new Cart();
                    // Only rows with status false take part in the duplicate check, so a matching
                    // row with status true does not block a new add.
                    var lstFilterData = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // FirstOrDefault is used for the CATNO; the popup opens only when the action
                    // label is not "Explore", which the lstCount handler sets when the count is
                    // "1".
                    string ObjCatNo = filteredLisIndicatingLamps.FirstOrDefault().CATNO;
                    if (lstFilterData.Find(s => s.CATNO.Equals(ObjCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text)
                    && s.SectionName.Equals(SelectSectionEntry.Text)) == null)
                    {


                        foreach (var data in filteredLisIndicatingLamps)
                        {
                            obj_Cart.CATNO = data.CATNO;
                            obj_Cart.Description = data.Description;
                            obj_Cart.MRP = data.MRP;
                            obj_Cart.Features = data.Features;
                            obj_Cart.Family = "FDP";
                            obj_Cart.SubFamily = "Indicating Lights";
                            obj_Cart.ItemAddedDate = DateTime.Now;
                            obj_Cart.ProjectName = ProjectSelectEntry.Text;
                            obj_Cart.SectionName = SelectSectionEntry.Text;
                            obj_Cart.IsSavedToServer = false;
                            obj_Cart.status = false;
                            obj_Cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount percentage is set only when the entry has text; by this
                            // point validation has accepted it as a number from 0 up to but not
                            // including 100.
                            if (xDiscount.Text != string.Empty)
                            {
                                obj_Cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(obj_Cart);
                        }

                        // Closes the overlay and re-enables the main layout after a successful
                        // add.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of cart rows with status false, the same
                        // count UpdatSelectionView uses.
                        var counttotalItem = lstcart.Where(s => s.status.Equals(false)).Count();

                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
                        ToolbarItems.First(), string.Format("{0}", counttotalItem), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                   else
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                   
                }
            }
            catch (Exception ex)
            {
                string MethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName,
                                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup and restores the main layout to full opacity without touching the cart.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        #region lstCount PropertyChanged
        /// <summary>
        /// Only the exact text "1" selects "Add to Cart"; any other count, including "0", selects
        /// "Explore".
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
        #endregion


        /// <summary>
        /// Checks the project name first, then the section name, then the discount range. The first
        /// failure shows its own error, hides the earlier ones and returns false, so only one error
        /// is shown at a time.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == string.Empty || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if (SelectSectionEntry.Text == string.Empty || SelectSectionEntry.Text == null)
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
        /// An empty catalogue shows a warning and pops the page. The alert is not awaited, so the
        /// page is popped immediately. Otherwise the cart badge is refreshed, and any exception
        /// here is swallowed.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstIndicatingLamps == null || lstIndicatingLamps.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Indicating Lights", "Ok");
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
        /// Reloads the cart, counts rows with status false and writes that count as a badge on the
        /// first toolbar item. It pauses the calling thread for 300 ms before setting the badge.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var counttotalItem = lstcart.Where(s => s.status.Equals(false)).Count();

            if (ToolbarItems.Count > 0)
            {
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this,
                          ToolbarItems.First(), string.Format("{0}", counttotalItem), Color.DarkRed, Color.White);
            }
        }
    }
}
