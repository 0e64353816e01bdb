/*
 * Drives a product-picker page that narrows an in-memory isolator catalog through three cascading
 * pickers (rating, then poles, then family) until one catalog number remains, and then lets the
 * user add it to a locally stored cart under a project and section name. The constructor loads the
 * full list once from the isolator table. When the cart already has rows, it also gathers known
 * project and section names for type-ahead suggestions. Each picker handler re-filters the full
 * list from scratch, writes the match count to lstCount and reveals the next picker. lstCount's
 * property-change handler then switches the action between "Explore" and "Add to Cart". The add
 * flow opens a popup, validates project, section and discount, rejects duplicates, writes the cart
 * row and refreshes the toolbar badge.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using Plugin.Connectivity;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IsolatorsView : ContentPage
    {
        public IsolatorsView()
        {
            InitializeComponent();
            // Sizes are fractions of the device screen; for example, on a screen 800 units high
            // the popup is 400 high and the submit strip is 56.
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

            // The whole catalog is read once here. Every later filter starts again from this list
            // rather than from the previous filtered result, so changing an earlier picker cannot
            // leave stale narrowing behind.
            lstIsolators = objIsolatorsDB.GetIsolatorsList().ToList();

            // Ratings are sorted by their zero-padded form and then de-duplicated, and Distinct
            // keeps first-seen order. For example, "63A", "6A" and "100A" come out as 6A, 63A,
            // 100A rather than the plain string order 100A, 63A, 6A.
            lststrIsolatorRating_A = lstIsolators.Select(s => s.Isolators_Rating_A).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrIsolatorRating_A != null && lststrIsolatorRating_A.Count > 0)
            {
                xIsolatorsRatings_A.ItemsSource = lststrIsolatorRating_A;
            }
            // A single rating is pre-selected, which raises the picker's SelectedIndexChanged and
            // so runs the poles step without user input; an empty catalog leaves the picker
            // without items, and OnAppearing then leaves the page.
            if (lststrIsolatorRating_A.Count == 1)
            {
                xIsolatorsRatings_A.SelectedItem = lststrIsolatorRating_A.FirstOrDefault();
            }

            // Before any choice the filter holds every item, so the count label shows the catalog
            // size and Explore would list everything.
            filteredIsolatorsList = lstIsolators;
            lstCount.Text = lstIsolators.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart is non-empty; otherwise the two name lists
            // stay null and the project and section TextChanged handlers skip filtering.
            if(lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Names from the cart and from the price-list selection table are merged and
                // de-duplicated, so each name appears once in the suggestions whichever source
                // holds it.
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
        public List<String> lststrIsolatorRating_A { get; set; }

        public List<int> lststrPoles { get; set; }

        public List<string> lststrFamily { get; set; }

        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public List<String> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Left-pads each run of digits to ten places so that string ordering matches numeric
        /// ordering; "4P" becomes "0000000004P". Runs already ten or more digits long are left as
        /// they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Current result of the picker cascade. Explore reads the whole list, and the add-to-cart
        /// step takes the catalog number of its first item.
        /// </summary>
        public List<Isolators> filteredIsolatorsList = new List<Isolators>();
        private List<Isolators> lstIsolators = new List<Isolators>();
        private IsolatorsDB objIsolatorsDB = new IsolatorsDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new View.CartView.CartWindow());
        }

        /// <summary>
        /// First cascade step: keeps the items matching the chosen rating, counts them, and offers
        /// their distinct poles in ascending order. Hiding the family, detail and recommendation
        /// panels stops later steps from showing values that belong to an earlier rating.
        /// </summary>
        private void xIsolatorsRatings_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIsolatorsList = lstIsolators.Where(s => s.Isolators_Rating_A.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIsolatorsList.Count().ToString();
                    lststrPoles = filteredIsolatorsList.Select(s => s.Poles).OrderBy(s => s).Distinct().ToList();
                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xPoles.ItemsSource = lststrPoles;
                        FramePoles.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // Auto-selecting a lone pole value chains straight into
                        // xPoles_SelectedIndexChanged.
                        if (lststrPoles.Count == 1)
                        {
                            xPoles.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second step: filters the full list on both rating and poles, then offers the distinct
        /// families ordered through PadNumbers. The rating is read back from the rating picker, so
        /// this step relies on that picker still holding its selection.
        /// </summary>
        private void xPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIsolatorsList = lstIsolators.Where(s => s.Isolators_Rating_A.Equals(xIsolatorsRatings_A.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIsolatorsList.Count().ToString();
                    lststrFamily = filteredIsolatorsList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // As with poles, a lone family is selected automatically, which runs the
                        // final step.
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final step: filters on all three choices. Only when exactly one item remains are its
        /// price, catalog number, description and features shown, and its catalog number is
        /// recorded as browsed under "FDP" and "Isolators". Any other count hides the detail frame,
        /// while the count label still decides between Explore and Add to Cart.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredIsolatorsList = lstIsolators.Where(s => s.Isolators_Rating_A.Equals(xIsolatorsRatings_A.SelectedItem)
                    && s.Poles.Equals(xPoles.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIsolatorsList.Count().ToString();

                    if (filteredIsolatorsList.Count == 1)
                    {
                        Isolators objIsolators = filteredIsolatorsList.FirstOrDefault();
                        xMRP.Text = objIsolators.MRP;
                        xCATNO.Text = objIsolators.CATNO;
                        xDescription.Text = objIsolators.Description;
                        // TrimEnd drops trailing whitespace from the features text before display.
                        xFeatures.Text = objIsolators.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        CyleRa.CommonUtlity.BrowsingData.UserBrowsingData.FillData(objIsolators.CATNO, "FDP", "Isolators", null);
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
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The same tap area does two jobs, chosen by the label text set in
        /// lstCount_PropertyChanged. With "Explore", it maps every filtered item into a Cart object
        /// carrying the stepper quantity and opens the shared explore page. Otherwise, it shows the
        /// add-to-cart popup and dims and disables the page behind it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> listExploreCart = new List<Cart>();
                    Cart ObjCart = null;
                    foreach (Isolators item in filteredIsolatorsList)
                    {
                        ObjCart = new Cart();
                        ObjCart.CATNO = item.CATNO;
                        ObjCart.Description = item.Description;
                        ObjCart.MRP = item.MRP;
                        ObjCart.Features = item.Features;
                        ObjCart.SubFamily = "Isolators";
                        ObjCart.Family = "FDP";
                        // The quantity is parsed from the label text that StepperQty_ValueChanged
                        // keeps in step with the stepper.
                        ObjCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listExploreCart.Add(ObjCart);
                    }

                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(listExploreCart, ""));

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
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Set to true when the matching entry's text was filled by tapping a suggestion.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;

        }

        /// <summary>
        /// Type-ahead for the project name: shows the names containing the typed text, ignoring
        /// case. An exact case-insensitive match returns at once, so choosing a suggestion leaves
        /// the list hidden as the tap handler left it. For names "Tower A" and "Tower B", typing
        /// "tow" shows both and "xyz" hides the list. Clearing the box matches every name through
        /// Contains(""), and then the empty-text check hides the list and shows the error.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> filteredNames = new List<string>();
                int entryExist = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                filteredNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (entryExist > 0)
                {
                    return;
                }
                if (filteredNames.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filteredNames;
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

                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Same type-ahead rules as the project box, applied to the section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> filteredNames = new List<string>();
                int entryExist = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                filteredNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (entryExist > 0)
                {
                    return;
                }
                if (filteredNames.Count() > 0)
                {
                    SectionNameList.ItemsSource = filteredNames;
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
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Copies the stepper's new value as text; both Explore and add-to-cart parse this label
        /// into the quantity.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Last parsed discount: 0 when the box is empty and -1 when the text is not a number.
        /// ValidateFieldsInput accepts only values from 0 up to, but not including, 100.
        /// </summary>
        public decimal discountValue = 0;
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern accepts an optional minus sign, digits and an optional decimal
                // fraction, so "12.5" passes while "12." and ".5" do not. Negative numbers pass
                // the pattern and are then flagged by the range check.
                bool isNumber = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumber)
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
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs from the popup's OK button. After validation, it reads the unsaved cart rows
        /// (status false) and refuses with a toast when one already has the same catalog number,
        /// project and section. Otherwise it writes a row stamped with the current time, marked as
        /// not saved to the server, with the label quantity and, when the box is non-empty, the
        /// discount. It then closes the overlay and recounts the unsaved rows for the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart ObjCart = new Cart();
                    List<Cart> newSavedCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the action label does not read "Explore", which
                    // lstCount_PropertyChanged arranges when the count is "1", so the first item
                    // is the single selected product.
                    string objCatNo = filteredIsolatorsList.FirstOrDefault().CATNO;
                    if (newSavedCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }


                    foreach (Isolators ObjIsolator in filteredIsolatorsList)
                    {
                        ObjCart.CATNO = ObjIsolator.CATNO;
                        ObjCart.Description = ObjIsolator.Description;
                        ObjCart.MRP = ObjIsolator.MRP;
                        ObjCart.Features = ObjIsolator.Features;
                        ObjCart.Family = "FDP";
                        ObjCart.SubFamily = "Isolators";
                        ObjCart.ItemAddedDate = DateTime.Now;
                        ObjCart.ProjectName = ProjectSelectEntry.Text;
                        ObjCart.SectionName = SelectSectionEntry.Text;
                        ObjCart.IsSavedToServer = false;
                        ObjCart.status = false;
                        ObjCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                        {
                            // The discount is parsed again from the box text; validation has
                            // already required that text to parse into the 0 to 100 range.
                            ObjCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(ObjCart);
                    }
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    lstcart = objCartDB.GetCartlist().ToList();
                    int totalCartCounts = lstcart.Where(s => s.status.Equals(false)).Count();
                    // The badge is updated only when the page has a toolbar item, and it counts
                    // only rows whose status is false.
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", totalCartCounts), Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                }
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup and restores page interaction and full opacity without clearing any
        /// entries.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Runs on every property change of the count label, not only Text. "1" means a single
        /// product, so the action becomes add-to-cart.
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
        /// Checks project, then section, then discount, stopping at the first failure and showing
        /// only that error; success hides all three. For example, project "Tower A" with an empty
        /// section shows the section error, hides the project error and returns false.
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
        /// Leaves the page with a warning when the catalog is empty. Otherwise it refreshes the
        /// cart badge each time the page shows, so counts changed elsewhere appear on return.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstIsolators == null || lstIsolators.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Isolators", "Ok");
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
        /// Recounts the cart rows with status false and writes that number onto the first toolbar
        /// item's badge after a 300 ms pause on the calling thread.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int totalCartCounts = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", totalCartCounts), Color.DarkRed, Color.White);

            }
        }
    }
}
