/*
 * Drives a Xamarin.Forms page that narrows SCPD product records, loaded once from a local
 * database, through a cascade of pickers: SCPD, then Curve, then Pole, then Rating. Each picker
 * handler filters the full list lstSCPDModel by every current picker choice, stores the result in
 * filteredSCPDModel and writes its count to lstCount, and lstCount_PropertyChanged reads that text
 * to label the bottom action as "Explore" or "Add to Cart". Explore passes the filtered records to
 * a shared explore page, while the other label opens a popup that takes project, section, quantity
 * and discount before btnokayAddtoCart_Clicked writes cart rows. Project and section suggestions
 * merge names from existing cart rows and the price-list selection table. The cart badge on the
 * first toolbar item is refreshed on appearing and after each add.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SCPDView : ContentPage
    {
        #region Variable Declaration 
        /// <summary>
        /// Distinct SCPD values for the first picker, sorted with PadNumbers as the key; the
        /// constructor sets BindingContext to this page, so public properties like this one can be
        /// bound from the view.
        /// </summary>
        public List<string> lstSCPD { get; set; } = new List<string>();
        public List<string> lstCurve { get; set; } = new List<string>();
        public List<string> lstPole { get; set; } = new List<string>();
        /// <summary>
        /// Every record loaded in the constructor; it is not reassigned afterwards, and each picker
        /// handler filters from it rather than from the previous narrower result.
        /// </summary>
        public List<SCPDModel> lstSCPDModel = new List<SCPDModel>();

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Source of extra project and section names for the suggestion lists; it is only loaded
        /// when the cart already holds rows.
        /// </summary>
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public List<string> listProject { get; set; } = new List<string>();
        public List<string> listSelection { get; set; } = new List<string>();

        public List<string> lstRating { get; set; } = new List<string>();
        public List<Phase1Model> filteredPhase1Model = new List<Phase1Model>();
        /// <summary>
        /// The records matching the current picker choices; its count feeds lstCount, and both
        /// Explore and Add to Cart read their products from it.
        /// </summary>
        public List<SCPDModel> filteredSCPDModel = new List<SCPDModel>();
        public SCPDDB objSCPDDB = new SCPDDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Discount parsed by xDiscount_TextChanged: 0 for empty text, -1 for text that is not a
        /// number, so that ValidateFieldsInput, which accepts only 0 up to but not including 100,
        /// rejects it.
        /// </summary>
        public decimal discountValue = 0;
        public List<string> lstStrProjectName { get; set; } = new List<string>();
        public List<string> lstStrSectionName { get; set; } = new List<string>();
        /// <summary>
        /// Set only when exactly one distinct SCPD value exists; otherwise it stays null.
        /// </summary>
        public string FirstItem { get; set; }
        #endregion
        public SCPDView()
        {
            InitializeComponent();
            try
            {
                // The popup, its buttons and the submit bar are sized as fractions of the screen,
                // e.g. popup width is 80% and each button 20% of screen width.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;

                // Sorting on PadNumbers keys puts numeric parts in numeric order, so "C6" comes
                // before "C16" even though plain string order would put "C16" first.
                lstSCPDModel = objSCPDDB.GetSCPDList().ToList();
                lstSCPD = lstSCPDModel.Select(s => s.SCPD).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstSCPD.Count == 1 && (lstSCPD != null))
                {
                    FirstItem = lstSCPD.FirstOrDefault();
                }
                // Until a picker is used, the filtered list is the same list object as the full
                // list, so Explore before any selection passes every record.
                filteredSCPDModel = lstSCPDModel;
                // With more than one record this text is not "1", so lstCount_PropertyChanged
                // would label the action Explore.
                lstCount.Text = lstSCPDModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestion lists are only filled when the cart is not empty; with an empty cart
                // the name lists stay empty and the suggestion lists get no ItemsSource here.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // Names already used in the cart are placed first, then price-list names are
                    // appended and Distinct removes exact, case-sensitive duplicates across both
                    // sources.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Binding context is set last, after all lists above have been filled.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the page still opens with whatever was
                // loaded before the exception.
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters so string comparison orders them
        /// numerically, e.g. "B6" becomes "B0000000006" and "B16" becomes "B0000000016". Runs
        /// longer than ten digits are left as they are, since PadLeft never shortens.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #region Button Click
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // When the cart page is popped, OnAppearing runs again and refreshes the badge count.
            Navigation.PushAsync(new View.CartView.CartWindow());
        }
        /// <summary>
        /// First level of the cascade: filters by SCPD alone, offers the matching Curve values and
        /// hides every lower level, because earlier Pole or Rating choices may not exist under the
        /// new SCPD.
        /// </summary>
        private void xSCPD_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSCPDModel = lstSCPDModel.Where(s => s.SCPD.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSCPDModel.Count.ToString();

                    lstCurve = filteredSCPDModel.Select(s => s.Curve).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // The Curve picker keeps its old items and visibility if no curve values are
                    // found.
                    if (lstCurve != null && lstCurve.Count > 0)
                    {
                        xCurve.ItemsSource = lstCurve;
                        FrameCurve.IsVisible = true;
                    }
                    FramePole.IsVisible = false;
                    FrameRating.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Preselecting the only option changes the picker's selected index, which
                    // raises its SelectedIndexChanged event and lets the cascade move on without a
                    // tap.
                    if (lstCurve.Count == 1)
                    {
                        xCurve.SelectedItem = lstCurve.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second level: the SCPD condition is reapplied from the SCPD picker because filtering
        /// always starts again from the full list.
        /// </summary>
        private void xCurve_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSCPDModel = lstSCPDModel.Where(s => s.Curve.Equals(selectedOption) && s.SCPD.Equals(xSCPD.SelectedItem)).ToList();
                    lstCount.Text = filteredSCPDModel.Count.ToString();
                    // Pole values come only from records matching both SCPD and Curve, sorted
                    // numerically through PadNumbers.
                    lstPole = filteredSCPDModel.Select(s => s.Pole).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstPole != null && lstPole.Count > 0)
                    {
                        xPole.ItemsSource = lstPole;
                        FramePole.IsVisible = true;
                    }
                    // Rating and product details are hidden, since a new curve can invalidate the
                    // rating shown below.
                    FrameRating.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    if (lstPole.Count == 1)
                    {
                        xPole.SelectedItem = lstPole.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third level: filters on Pole, Curve and SCPD together and offers the matching Rating
        /// values, auto-selecting a sole rating as the levels above do.
        /// </summary>
        private void xPole_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSCPDModel = lstSCPDModel.Where(s => s.Pole.Equals(selectedOption) && s.Curve.Equals(xCurve.SelectedItem) && s.SCPD.Equals(xSCPD.SelectedItem)).ToList();
                    lstCount.Text = filteredSCPDModel.Count.ToString();
                    lstRating = filteredSCPDModel.Select(s => s.Rating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRating != null && lstRating.Count > 0)
                    {
                        xRating.ItemsSource = lstRating;
                        FrameRating.IsVisible = true;
                    }
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    if (lstRating.Count == 1)
                    {
                        xRating.SelectedItem = lstRating.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Last level: with all four choices matching exactly one record, its details are shown; if
        /// several records share the same four values, details stay hidden and the count stays
        /// above 1, so the action remains Explore.
        /// </summary>
        private void xRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // Picker items are strings, and string.Equals(object) is true only for another
                    // string with the same characters.
                    filteredSCPDModel = lstSCPDModel.Where(s => s.Rating.Equals(selectedOption) && s.Pole.Equals(xPole.SelectedItem) && s.Curve.Equals(xCurve.SelectedItem) && s.SCPD.Equals(xSCPD.SelectedItem)).ToList();
                    lstCount.Text = filteredSCPDModel.Count.ToString();
                    if (filteredSCPDModel.Count == 1)
                    {
                        var filteredProduct = filteredSCPDModel.FirstOrDefault();
                        xDescription.Text = filteredProduct.Description;
                        xMRP.Text = filteredProduct.MRP.ToString();
                        xCATNO.Text = filteredProduct.CATNO;
                        xFeatures.Text = filteredProduct.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // The family and sub-family strings match those written on cart rows by
                        // this page.
                        UserBrowsingData.FillData(filteredProduct.CATNO, "Agri Products", "SCPD", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        /// <summary>
        /// The action reads the label text that lstCount_PropertyChanged sets: Explore opens the
        /// shared explore page, any other text opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    // This local list shadows the field of the same name; the cart rows built here
                    // are only passed to the explore page and not written to the cart database.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    foreach (var m in filteredSCPDModel)
                    {
                        objcart = new Cart();
                        objcart.CATNO = m.CATNO;
                        objcart.Description = m.Description;
                        objcart.MRP = m.MRP;
                        objcart.Features = m.Features;
                        objcart.SubFamily = "SCPD";
                        objcart.Family = "Agri Products";
                        // Quantity comes from the label the stepper writes, e.g. a stepper value
                        // of 3 gives "3", which converts to 3; text that is not a whole number
                        // throws and is logged by the catch.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }
                    Navigation.PushAsync(new View.SharedItemsExplore.SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Shows the popup over the page and dims and disables the main stack until the
                    // popup is closed by Cancel or a successful add.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Only the exact text "1" gives "Add to Cart"; any other count, including "0", gives
        /// "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    if (lstCount.Text == "1")
                    {
                        LabelText.Text = "Add to Cart";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                    else
                    {
                        LabelText.Text = "Explore";
                        LabelText.VerticalTextAlignment = TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = TextAlignment.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }



        /// <summary>
        /// Setting the entry text raises TextChanged; the tapped name is an exact match, so that
        /// handler returns early and the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Case-insensitive suggestion filter. An exact match of an existing name returns without
        /// changing anything; otherwise names containing the text are shown, or the list is hidden
        /// when none match. For names "Tower A" and "Tower B", typing "tower" lists both, and
        /// typing "tower a" returns early.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> lststring = new List<string>();

                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                lststring = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (lststring.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lststring;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text is contained in every name, so the branch above would list them all;
                // this check then hides the list and shows the error label with whatever text it
                // currently holds.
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
        /// Same filter as the project entry, applied to section names and the section suggestion
        /// list.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lststring = new List<string>();

                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                lststring = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                else if (lststring.Count() > 0)
                {
                    SectionNameList.ItemsSource = lststring;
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
        /// Filling the entry here raises SelectSectionEntry_TextChanged, which finds an exact match
        /// and returns early.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// The popup only opens when the action label is not Explore, which
        /// lstCount_PropertyChanged gives when the count is 1, so the loop below normally writes a
        /// single row.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objcart = new Cart();
                    // Only rows whose status is false are searched for duplicates, and the same
                    // rows are counted for the badge below.
                    var cartListProducts = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // An empty filtered list makes this line throw, and the catch below logs it
                    // without adding anything.
                    var objCatNo = filteredSCPDModel.FirstOrDefault().CATNO;

                    // A duplicate is the same catalogue number under exactly the same project and
                    // section names, compared case-sensitively; the same product under another
                    // project or section is added again.
                    var product = cartListProducts.Find(s => (s.CATNO.Equals(objCatNo)) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));

                    if (product != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var n in filteredSCPDModel)
                        {
                            objcart.CATNO = n.CATNO;
                            objcart.Description = n.Description;
                            objcart.MRP = n.MRP;
                            objcart.Features = n.Features;
                            objcart.ItemAddedDate = DateTime.Now;
                            objcart.SubFamily = "SCPD";
                            objcart.Family = "Agri Products";
                            objcart.ProjectName = ProjectSelectEntry.Text;
                            objcart.SectionName = SelectSectionEntry.Text;
                            objcart.IsSavedToServer = false;
                            objcart.status = false;
                            objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Discount is only stored when text was entered; ValidateFieldsInput
                            // has already checked the range through discountValue, but this line
                            // converts the entry text again, as a double.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                objcart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objcart);
                        }
                        // Restores the main stack at 0.9 opacity, while Cancel restores it to 1.0.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        int totcartcount = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is only set when the page has a toolbar item, and it is placed
                        // on the first one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                            this,
                            ToolbarItems.First(),
                            string.Format("{0}", totcartcount),
                            Color.DarkRed,
                            Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }



        /// <summary>
        /// Checks run in order and stop at the first failure: project name, section name, then
        /// discount. Discount must satisfy 0 &lt;= value &lt; 100, so 99.5 passes while 100 and the
        /// -1 marker for non-numeric text fail.
        /// </summary>
        public Boolean ValidateFieldsInput()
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
                // The project error is hidden here because reaching this check means the project
                // name is present.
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
        /// With no SCPD data, the alert is not awaited, so the page is popped right after the alert
        /// is requested.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstSCPDModel == null || lstSCPDModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in SCPD", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts cart rows whose status is false and shows that number on the first toolbar item,
        /// after pausing the calling thread for 300 ms.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var totcartcount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(
                this,
                ToolbarItems.First(),
                string.Format("{0}", totcartcount),
                Color.DarkRed,
                Color.White);
            }
        }


        /// <summary>
        /// Closes the popup and re-enables the main stack at full opacity without changing any
        /// entered values.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }
        /// <summary>
        /// Writes the stepper's double value as text, which the Explore and Add to Cart handlers
        /// convert with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is a single number. A
                // conversion failure in Convert.ToDecimal is caught and logged below.
                var isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text means no discount, so the value is reset to 0 and the error hidden.
                // Examples: "12.5" gives 12.5 with no error, "150" gives 150 with the error shown,
                // and "abc" gives -1.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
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
                        // The -1 marker makes ValidateFieldsInput fail while the text is not a
                        // number.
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
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
    }
}
