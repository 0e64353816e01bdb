/*
 * Lets the user narrow a locally stored list of loose plug and socket products through four
 * cascading pickers (Type, then Rating, then Pins, then Family), and then either explore the
 * matches or add the single remaining product to the cart. Each picker handler filters the full
 * list again on all the current picker selections, stores the result in filteredLoosePnSList,
 * shows its count in lstCount and fills the next picker. A change to lstCount's text switches the
 * action label between "Explore" and "Add to Cart", and the tap handler branches on that label.
 * The add-to-cart popup takes a project name, a section name, a quantity and a discount. Its text
 * handlers keep discountValue and the suggestion lists in step, and ValidateFieldsInput checks
 * them before a cart row is written to CartDB.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoosePnSView : ContentPage
    {

        /// <summary>
        /// Distinct product types, in natural-number order; the constructor fills it once and it is
        /// the source for the xType picker.
        /// </summary>
        public List<string> lststrType { get; set; }

        public List<string> lststrRating { get; set; }

        /// <summary>
        /// Distinct pin counts for the chosen type and rating, sorted ascending as integers.
        /// </summary>
        public List<int> lststrPins { get; set; }

        public List<string> lststrFamily { get; set; }

        /// <summary>
        /// Products that match the current picker selections; its count decides between explore and
        /// add-to-cart, and both actions read from it.
        /// </summary>
        public List<LoosePnS> filteredLoosePnSList = new List<LoosePnS>();

        /// <summary>
        /// Every product loaded from LoosePnSDB in the constructor; each picker handler filters
        /// again from this list, not from the last filtered result.
        /// </summary>
        private List<LoosePnS> lstLoosePnS = new List<LoosePnS>();

        /// <summary>
        /// Project names offered while typing in the popup: cart project names merged with
        /// price-list project names, without duplicates; it stays null when the cart is empty.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }

        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Discount entered in the popup, kept by xDiscount_TextChanged; it holds -1 for
        /// non-numeric text and 0 for empty text, and ValidateFieldsInput accepts only values from
        /// 0 up to, but not including, 100.
        /// </summary>
        public decimal discountValue;

        /// <summary>
        /// Set when a project suggestion is tapped.
        /// </summary>
        public bool isSelectedfromProjectList = false;

        public bool isSelectedfromSectionList = false;

        private LoosePnSDB objLoosePnSDB = new LoosePnSDB();

        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// Distinct project names taken from the price-list product selections.
        /// </summary>
        public List<string> listProject { get; set; }

        public List<string> listSelection { get; set; }

        private CartDB objCartDB = new CartDB();

        /// <summary>
        /// Cart rows read from CartDB; it is reloaded after each add and in UpdatSelectionView to
        /// work out the badge count.
        /// </summary>
        private List<CyleRa.CommonUtlity.Cart> lstcart = new List<CyleRa.CommonUtlity.Cart>();

        public LoosePnSView()
        {
            InitializeComponent();

            // Sizes are fractions of the device screen: the submit strip is 7% of its height, the
            // popup 80% of its width and 50% of its height, and each popup button 20% of its
            // width.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth()*0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight()*0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth()*0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth()*0.2;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height* 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            // The whole product list is read once here; OnAppearing closes the page if this leaves
            // it empty.
            lstLoosePnS = objLoosePnSDB.GetLoosePnSList().ToList();

            // Ordering by the padded text before Distinct sorts embedded numbers by value, and
            // Distinct keeps that order because it yields the first occurrence of each value.
            lststrType = lstLoosePnS.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrType != null && lststrType.Count > 0)
            {
                xType.ItemsSource = lststrType;
            }

            // With only one type there is nothing to choose, so it is selected here; setting
            // SelectedItem raises xType_SelectedIndexChanged, which can go on to fill the lower
            // pickers the same way.
            if (lststrType.Count == 1)
            {
                xType.SelectedItem = lststrType.FirstOrDefault();
            }
            // Before any selection every product counts as a match, so the count label and the
            // Explore action cover the full list.
            filteredLoosePnSList = lstLoosePnS;
            lstCount.Text = lstLoosePnS.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();


            // Suggestion lists for the popup are built only when the cart already has rows;
            // otherwise the two name lists stay null and the entry handlers only hide their error
            // labels.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();

                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Cart names come first and price-list names are appended, then Distinct drops
                // repeats, so a name found in both sources appears once.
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
        /// <summary>
        /// Pads each run of digits to ten places so that text sorts in numeric order; for example
        /// "T2" becomes "T0000000002" and "T10" becomes "T0000000010", so T2 sorts first. Runs of
        /// more than ten digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Only the type is matched here, so choosing a new type resets the result to
                    // every product of that type.
                    filteredLoosePnSList = lstLoosePnS.Where(s => s.Type.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredLoosePnSList.Count().ToString();

                    // Ratings are taken from the products of this type alone and are ordered with
                    // the same numeric padding as the types.
                    lststrRating = filteredLoosePnSList.Select(s => s.Rating_A).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrRating != null && lststrRating.Count > 0)
                    {

                        xRating.ItemsSource = lststrRating;
                        // Showing the Rating frame and hiding every frame below it means details
                        // from an earlier, deeper selection are not left on screen.
                        FrameRating.IsVisible = true;
                        FramePins.IsVisible = false;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrRating.Count == 1)
                        {
                            xRating.SelectedItem = lststrRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged through ApplicationError with the page's type name, the
                // message, the stack trace and the inner exception text, and are not passed on out
                // of the UI event.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The type comes from the xType picker and the rating from the picker that
                    // raised the event, so both levels must match.
                    filteredLoosePnSList = lstLoosePnS.Where(s => s.Type.Equals(xType.SelectedItem) && s.Rating_A.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredLoosePnSList.Count().ToString();


                    // Pins are integers, so a plain OrderBy sorts them numerically and no padding
                    // is needed.
                    lststrPins = filteredLoosePnSList.Select(s => s.Pins).OrderBy(s => s).Distinct().ToList();
                    if (lststrPins != null && lststrPins.Count > 0)
                    {
                        xpins.ItemsSource = lststrPins;
                        FramePins.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrPins.Count == 1)
                        {
                            xpins.SelectedItem = lststrPins.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xpins_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The pins comparison works on the boxed SelectedItem: int.Equals(object) is
                    // true only for a boxed int of the same value.
                    filteredLoosePnSList = lstLoosePnS.Where(s => s.Type.Equals(xType.SelectedItem) && s.Rating_A.Equals(xRating.SelectedItem) && s.Pins.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredLoosePnSList.Count().ToString();

                    lststrFamily = filteredLoosePnSList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All four picker selections must match; several products can still share a
                    // type, rating, pin count and family.
                    filteredLoosePnSList = lstLoosePnS.Where(s => s.Type.Equals(xType.SelectedItem) && s.Rating_A.Equals(xRating.SelectedItem) && s.Pins.Equals(xpins.SelectedItem) && s.Family.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredLoosePnSList.Count().ToString();

                    // Product details appear only when exactly one product is left; the same count
                    // of 1 also turns the action label into "Add to Cart".
                    if (filteredLoosePnSList.Count == 1)
                    {
                        var data = filteredLoosePnSList.FirstOrDefault();
                        xMRP.Text = data.MRP;
                        xDescription.Text = data.Description;
                        xCATNO.Text = data.CATNO;
                        xFeatures.Text = data.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // The chosen catalogue number is recorded as browsing data under the FDP
                        // family and the Loose Plug & Socket sub-family.
                        UserBrowsingData.FillData(data.CATNO, "FDP", "Loose Plug & Socket", null);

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
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text is set by lstCount_PropertyChanged, so "Explore" means the
                // current match count is anything other than 1.
                if (LabelText.Text == "Explore")
                {
                    // Each match is wrapped as a Cart object with the current quantity so the
                    // shared explore page can show it; no cart row is written on this path.
                    List<CyleRa.CommonUtlity.Cart> lstcart_explore = new List<CyleRa.CommonUtlity.Cart>();
                    CyleRa.CommonUtlity.Cart objCart = null;
                    foreach (var item in filteredLoosePnSList)
                    {
                        objCart = new CommonUtlity.Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Loose Plug & Socket";
                        objCart.Family = "FDP";
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart_explore.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart_explore, ""));
                }
                else
                {
                    // When a single product is left, the add-to-cart popup opens over the page,
                    // and the main content is disabled and dimmed to 10% opacity until Cancel or a
                    // successful add.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the entry text raises ProjectSelectEntry_TextChanged, which finds an exact
            // match and returns early, so the list is hidden here instead.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> filtdata = new List<string>();

                // Matching ignores case; an exact match returns at once and leaves the suggestion
                // list and error label as they are.
                int counts = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                // Suggestions are the names that contain the typed text; for example "ho" matches
                // both "Hotel" and "Shop".
                filtdata = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (counts > 0)
                {
                    return;
                }
                else if (filtdata.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filtdata;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text is contained in every name, so the branch above shows every name;
                // this check then hides the list and shows the error label.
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

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (lstStrSectionName != null)
            {
                List<string> filtdata = new List<string>();

                // Works like the project handler, but on the section names and the section entry,
                // list and error label.
                int counts = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                filtdata = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (counts > 0)
                {
                    return;
                }
                else if (filtdata.Count() > 0)
                {
                    SectionNameList.ItemsSource = filtdata;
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
            // As with projects, the text change this causes finds an exact match and returns
            // early, so the list is closed here.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The popup quantity lives in this label's text, and the explore and add-to-cart paths
            // convert it to an integer.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsMatch is anchored, so only text that is wholly a number passes; text such as
                // "5x" marks discountValue as out of range, so ValidateFieldsInput rejects it.
                var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Non-empty text is checked further; empty text resets the discount to 0 and
                // clears the error, so no discount is a valid choice.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The allowed range is 0 up to, but not including, 100: "99.5" is
                        // accepted, while "100" and "-5" show the error.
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
                        // The value -1 falls outside the allowed range, so the add-to-cart
                        // validation rejects it until the text is corrected.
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
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {

            try
            {
                // Nothing is written unless the project, section and discount all pass validation.
                if (ValidateFieldsInput())
                {
                    CyleRa.CommonUtlity.Cart objCart = new CyleRa.CommonUtlity.Cart();
                    // Only cart rows whose status is false are checked for duplicates; the badge
                    // below counts the same rows.
                    var cartitems = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    LoosePnS loosePnS = filteredLoosePnSList.FirstOrDefault();
                    string objCatNo = loosePnS.CATNO;
                    // An item counts as already added only when its catalogue number, project name
                    // and section name all match.
                    var existing = cartitems.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (existing != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // This path runs only when the action label reads "Add to Cart", which is
                        // set when exactly one product matches.
                        foreach (var item in filteredLoosePnSList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Loose Plug & Socket";
                            objCart.ItemAddedDate = DateTime.Now;

                            objCart.ProjectName = ProjectSelectEntry.Text;

                            objCart.SectionName = SelectSectionEntry.Text;

                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // DiscountPercentage is taken from the entry text only when it is
                            // non-empty; with empty text the property is not set here.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // After the add, the cart is read again and the count of rows with status
                        // false is shown as a badge on the first toolbar item.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var quoteCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", quoteCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the overlay and restores the main content to full opacity without writing
            // anything.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // Exactly one match offers "Add to Cart"; zero or several matches offer "Explore",
                // which OnStackGestureExploreTapped checks.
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
        /// Checks run in order: project, then section, then discount. The first failure shows its
        /// own error label, hides the earlier ones and returns false.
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
            // discountValue is the number kept by xDiscount_TextChanged, not the entry text, so a
            // value of -1 from non-numeric text fails here.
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
        protected override void OnAppearing()
        {
            try
            {
                // With no products there is nothing to select, so a warning is shown and the page
                // is popped; DisplayAlert is not awaited, so the pop starts right after the alert
                // is requested.
                if (lstLoosePnS == null || lstLoosePnS.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Loose Plug & Socket", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    // Coming back to this page, for example from the cart, refreshes the cart
                    // badge.
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }

        public void UpdatSelectionView()
        {
            // The badge shows the number of cart rows whose status is false, the same count used
            // after an add.
            lstcart = objCartDB.GetCartlist().ToList();
            var quoteCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // The calling thread waits 300 ms before the badge is set on the first toolbar
                // item.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", quoteCount), Color.DarkRed, Color.White);
            }
        }
    }
}
