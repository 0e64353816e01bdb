/*
 * Narrows a locally stored ACCL product list through three cascading pickers (Type, then
 * Main_GensetRating, then Family), then either explores the remaining matches or adds a single
 * match to the cart. Each picker handler re-filters the full lstACCL using the selections above
 * it, writes the match count into lstCount and fills the next picker. When that picker has only
 * one option, the handler selects it, which raises the next handler in turn. The count decides
 * whether the action strip reads "Explore" or "Add to Cart". Confirming the cart popup validates
 * project, section and discount, rejects a duplicate unsaved row with the same CATNO, project and
 * section, saves through CartDB and refreshes the toolbar badge.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Constants;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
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
    public partial class ACCLView : ContentPage
    {
        /// <summary>
        /// Parsed discount kept in step with xDiscount by xDiscount_TextChanged: 0 when the entry
        /// is empty, -1 when the text is not a number. ValidateFieldsInput accepts only values from
        /// 0 up to but not including 100.
        /// </summary>
        public decimal discountValue = 0;
        /// <summary>
        /// Products matching the current picker selections. Explore turns every entry into a Cart
        /// row, and Add to Cart saves from it.
        /// </summary>
        public List<ACCL> filteredACCLList = new List<ACCL>();
        public List<string> lststrType { get; set; }
        public List<string> lststrMain_GensetRating { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<string> lststrSuitable { get; set; }

        /// <summary>
        /// Full ACCL list read once in the constructor. Every filter starts again from this list,
        /// so changing an upper picker never filters an already-narrowed set.
        /// </summary>
        List<ACCL> lstACCL = new List<ACCL>();
        ACCLDB objACCLDB = new ACCLDB();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        /// <summary>
        /// Project suggestions: names already in the cart followed by names from the price-list
        /// selection table, without duplicates. This list stays null when the cart is empty, and
        /// the entry handlers then skip suggestions.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;


        public ACCLView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen. For example, the popup takes 80% of the width and
            // 50% of the height, and each popup button takes 20% of the width.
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


            lstACCL = objACCLDB.GetACCLList().ToList();
            // Sorting by PadNumbers puts numeric parts in numeric order. For example, "2kVA"
            // becomes "0000000002kVA" and "10kVA" becomes "0000000010kVA", so 2 sorts before 10.
            lststrType = lstACCL.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrType != null && lststrType.Count > 0)
            {

                xType.ItemsSource = lststrType;

            }

            // With one type, selecting it raises xType_SelectedIndexChanged, which can cascade
            // down through the lower pickers.
            if (lststrType.Count == 1)
            {
                xType.SelectedItem = lststrType.FirstOrDefault();
            }

            // This assigns the same list instance, not a copy, so before any picker is chosen the
            // whole catalogue counts as the filtered set.
            filteredACCLList = lstACCL;
            // lstCount_PropertyChanged compares this text with "1" to choose the action label.
            lstCount.Text = lstACCL.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestion lists are built only when the cart already has rows. Otherwise they stay
            // null, and the project and section handlers only clear their error labels.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Cart names come first, then price-list names. Distinct is case-sensitive, so
                // "Tower" and "tower" both remain.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

        }

        /// <summary>
        /// Left-pads every run of digits to 10 characters so that plain string ordering follows
        /// numeric size. Runs of 10 or more digits are left unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new CartWindow());
        }


        /// <summary>
        /// First level of the cascade. It filters by Type only and fills the Main_GensetRating
        /// picker.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredACCLList = lstACCL.Where(s => s.Type.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredACCLList.Count().ToString();
                    lststrMain_GensetRating = filteredACCLList.Select(s => s.Main_GensetRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrMain_GensetRating != null && lststrMain_GensetRating.Count > 0)
                    {
                        xMain_GensetRating.ItemsSource = lststrMain_GensetRating;
                        // Showing the rating frame hides the family and details frames, so a new
                        // type never leaves details from an earlier product visible. If the new
                        // list is empty, the frames are left as they were.
                        FrameMainGensetRating.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrMain_GensetRating.Count == 1)
                        {
                            xMain_GensetRating.SelectedItem = lststrMain_GensetRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second level. It filters on the type still selected in xType together with this rating,
        /// then fills the Family picker and hides the product details.
        /// </summary>
        private void xMain_GensetRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredACCLList = lstACCL.Where(s => s.Type.Equals(xType.SelectedItem) && s.Main_GensetRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredACCLList.Count().ToString();
                    lststrFamily = filteredACCLList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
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
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Last level. It filters on all three selections. Details are shown only when exactly one
        /// product remains; with several matches they stay hidden, and the action strip offers
        /// Explore.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredACCLList = lstACCL.Where(s => s.Type.Equals(xType.SelectedItem)  && s.Main_GensetRating.Equals(xMain_GensetRating.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredACCLList.Count().ToString();

                    if (filteredACCLList.Count == 1)
                    {
                        ACCL objACCL = filteredACCLList.FirstOrDefault();
                        xMRP.Text = objACCL.MRP;
                        xCATNO.Text = objACCL.CATNO;
                        xDescription.Text = objACCL.Description;
                        // TrimEnd strips trailing whitespace from the stored features before
                        // display.
                        xFeatures.Text = objACCL.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records that this single product was viewed, under the "FDP" and "ACCL"
                        // categories.
                        UserBrowsingData.FillData(objACCL.CATNO, "FDP", "ACCL", null);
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
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// The branch follows the label set from lstCount. "Explore" opens the shared explore page
        /// with unsaved Cart objects built for every filtered product. Any other label opens the
        /// add-to-cart popup and disables and dims the main stack behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (ACCL objACCL in filteredACCLList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = objACCL.CATNO;
                        objCart.Description = objACCL.Description;
                        objCart.MRP = objACCL.MRP;
                        objCart.Features = objACCL.Features;
                        objCart.SubFamily = ConstantValue.ACCLsubFamily;
                        objCart.Family = ConstantValue.FDPFamily;
                        // QuantityLabel holds the stepper value as text, for example "3".
                        // Convert.ToInt32 parses it, and text it cannot parse throws and is
                        // logged.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstCart, ""));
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
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }


        /// <summary>
        /// Setting the entry text raises ProjectSelectEntry_TextChanged. The tapped name is an
        /// exact match, so that handler returns early and the hidden list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Case-insensitive suggestions. An exact match returns without changing anything.
        /// Otherwise names containing the typed text are listed; for example, "tow" lists "Tower A"
        /// and "Old Tower". An empty entry hides the list and shows the error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {

                List<string> suggestions = new List<string>();
                int exactmatch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                suggestions = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();


                if (exactmatch > 0)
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
                // An empty string is contained in every name, so the branch above would list
                // everything. This check runs afterwards, hides the list again and shows the
                // error.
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
        /// Same suggestion rules as the project entry, applied to section names and the section
        /// error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {

                List<string> suggestions = new List<string>();
                int exactmatch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                suggestions = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (exactmatch > 0)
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
        /// As with the project list, the text assignment raises the TextChanged handler, which
        /// returns early on the exact match.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }


        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The stepper's double value is stored as text. AddToCart and Explore read the
            // quantity back from this label.
            QuantityLabel.Text = e.NewValue.ToString();

        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number passes. Text such
                // as "5a" marks discountValue as out of range, so ValidateFieldsInput rejects it.
                bool isNumber = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                // Both comparisons test for the empty string, so this branch runs whenever the
                // entry is not empty.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumber)
                    {
                        // A number in range clears the error. For example, "12.5" gives 12.5 and
                        // is accepted, while "100" or "-3" shows the error but is still stored, so
                        // validation can reject it.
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
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Saves the product only after ValidateFieldsInput passes. The duplicate check looks only
        /// at unsaved rows (status false) that have the first filtered product's CATNO and the
        /// typed project and section.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> lstCart = new List<Cart>();

                    lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    string objCatNo = filteredACCLList.FirstOrDefault().CATNO;
                    Cart existItemCart = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (existItemCart != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }

                    // The popup is reached from the tap handler when the label is not "Explore",
                    // which follows from a count of "1". One Cart instance is filled and passed to
                    // AddToCart on each pass.
                    foreach (ACCL objACCL in filteredACCLList)
                    {
                        objCart.CATNO = objACCL.CATNO;
                        objCart.Description = objACCL.Description;
                        objCart.MRP = objACCL.MRP;
                        objCart.Features = objACCL.Features;
                        objCart.Family = ConstantValue.FDPFamily;
                        objCart.SubFamily = ConstantValue.ACCLsubFamily;
                        objCart.ItemAddedDate = DateTime.Now;
                        objCart.ProjectName = ProjectSelectEntry.Text;
                        objCart.SectionName = SelectSectionEntry.Text;
                        objCart.IsSavedToServer = false;
                        objCart.status = false;
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // The discount is taken from the entry text again rather than from
                        // discountValue. An empty entry leaves DiscountPercentage at its default.
                        if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                        {
                            objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(objCart);
                    }

                    // The overlay closes and the page is re-enabled at 0.9 opacity, whereas Cancel
                    // restores full opacity.
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;

                    lstcart = objCartDB.GetCartlist().ToList();
                    int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
                    // The badge is only set when the page has toolbar items. It goes on the first
                    // item and shows the count of rows whose status is false.
                    if ((ToolbarItems.Count > 0))
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);

                    }
                    DependencyService.Get<ToastMessage>().Show(Constant.itemAddedtoCartSuccessfully);
                }
            }

            catch (Exception ex)
            {
                string strPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }

        /// <summary>
        /// Closes the popup without saving and restores the main stack to enabled at full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// One match offers "Add to Cart" and any other count offers "Explore". A count of "0" also
        /// reads "Explore", and the explore page then gets an empty list.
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
        /// Checks project, then section, then discount, and stops at the first failure. Each
        /// failure shows only its own error label and hides the earlier ones. Success hides all
        /// three labels.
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
            // This check uses discountValue, not the entry text. Text that is not a number sets
            // discountValue out of range.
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
        /// When the catalogue is empty the page warns and pops itself. DisplayAlert is not awaited,
        /// so the pop starts while the alert is still shown. Exceptions here are swallowed without
        /// logging.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstACCL == null || lstACCL.Count == 0)
                {
                    DisplayAlert("Warning", Constant.noDataInACCL, "Ok");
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
        /// Recounts cart rows whose status is false and shows the count on the first toolbar item.
        /// It is also called each time the page appears, so the badge reflects changes made on
        /// other pages.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int cartCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if ((ToolbarItems.Count > 0))
            {
                // This sleep blocks the calling thread for 300 ms before the badge is set; from
                // OnAppearing that is the UI thread.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", cartCount), Color.DarkRed, Color.White);
            }
        }
    }
}
