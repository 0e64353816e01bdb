/*
 * Lets the user narrow a list of MCB records from the local database through four cascading
 * pickers (rating, poles, curve, family) and then explore or add the matching items to the cart.
 * Each picker handler refilters the full list using every earlier selection, fills the next picker
 * with distinct naturally sorted values, and hides the later frames. When only one value remains,
 * the handler selects it automatically, which runs the next handler. The shared filteredMCBList
 * holds the current matches, and its count in lstCount switches the action label between "Explore"
 * and "Add to Cart". Adding to the cart goes through a popup that validates project, section and
 * discount, writes cart rows, and refreshes the toolbar badge with the number of cart rows whose
 * status is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MCBView : ContentPage
    {
        #region Objects
        /// <summary>
        /// Distinct ratings that feed the first picker; built once in the constructor from lstMCB.
        /// </summary>
        public List<string> lststrMCBRating_A { get; set; }
        public List<string> lststrPoles { get; set; }
        public List<string> lststrCurve { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// The current matches. It starts as the same list instance as lstMCB and is replaced by
        /// each picker handler; Explore and Add to Cart read it.
        /// </summary>
        public List<MCB> filteredMCBList = new List<Model.FDP.MCB>();
        /// <summary>
        /// Every record, loaded once in the constructor. Every filter starts again from this list,
        /// so choosing a different earlier value widens the results again.
        /// </summary>
        private List<MCB> lstMCB = new List<Model.FDP.MCB>();
        MCBDB objMCBDB = new MCBDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list selection records, used only to add project and section names to the
        /// suggestions; filled only when the cart already has rows.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Set by xDiscount_TextChanged and checked by ValidateFieldsInput; stays zero until a
        /// valid number is typed.
        /// </summary>
        public decimal discountValue = new decimal();
        /// <summary>
        /// Set to true by ProjectNameList_ItemTapped when a suggestion is tapped rather than typed.
        /// </summary>
        public bool isSelectedfromProjectList = new bool();
        public bool isSelectedfromSectionList = new bool();
        #endregion

        #region Constructor
        public MCBView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen, e.g. on a screen 800 units high the submit bar is
            // 56 high and the popup 400.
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
            // Everything below depends on this full list; OnAppearing leaves the page when it is
            // empty.
            lstMCB = objMCBDB.GetMCBList().ToList();
            // Sorting on PadNumbers gives numeric order: "6A" becomes "0000000006A" and "10A"
            // becomes "0000000010A", so 6A comes before 10A, while plain string order would put
            // "10A" first.
            lststrMCBRating_A = lstMCB.Select(s => s.MCB_Rating_A).OrderBy(s=>PadNumbers(s)).Distinct().ToList();
            if (lststrMCBRating_A != null && lststrMCBRating_A.Count > 0)
            {
                xMCBRating_A.ItemsSource = lststrMCBRating_A;
            }
            // Selecting the only rating raises SelectedIndexChanged, which starts the cascade
            // without any tap.
            if (lststrMCBRating_A.Count == 1)
            {
                xMCBRating_A.SelectedItem = lststrMCBRating_A.FirstOrDefault();
            }
            // Before any picker is used, Explore covers every record and the count shows the full
            // total.
            filteredMCBList = lstMCB;
            lstCount.Text = lstMCB.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart has rows. Otherwise lstStrProjectName and
            // lstStrSectionName stay null, and the entry handlers take their else branches.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price-list names are appended, and Distinct then drops
                // repeats, so a name present in both appears once.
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
        #endregion
        /// <summary>
        /// Left-pads each run of digits to ten characters so string comparison orders numbers by
        /// value; text without digits is returned unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page without awaiting the navigation.
            Navigation.PushAsync(new CartWindow());
        }

        #region Picker Index Changed Block
        //MCB Rating (A)
        private void xMCBRating_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null selection is ignored, so the handler only works when the picker holds a
                // value.
                var selectedOption = ((Picker)sender).SelectedItem;               
                if (selectedOption != null)
                {
                    // Compares each record's rating string with the picked object, so only exact,
                    // case-sensitive matches remain.
                    filteredMCBList = lstMCB.Where(s => s.MCB_Rating_A.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCBList.Count().ToString();
                    lststrPoles = filteredMCBList.Select(s => s.Poles).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        xPoles.ItemsSource = lststrPoles;
                        // Hides the curve, family and detail frames so values from an earlier path
                        // are not shown while the user picks poles again.
                        FramePoles.IsVisible = true;FrameCurve.IsVisible = false;
                        FrameFamily.IsVisible = false;FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single poles value is chosen automatically, which runs
                        // xPoles_SelectedIndexChanged next.
                        if (lststrPoles.Count == 1)
                        {
                            xPoles.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure leaves the pickers as they were
                // instead of closing the page.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message,
                    ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
       
        //poles
        private void xPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;

                if (selectedOption != null)
                {
                    // The rating comes from the picker's current SelectedItem, so this filter
                    // stays consistent with the first picker without stored state.
                    filteredMCBList = lstMCB.Where(s => s.MCB_Rating_A.Equals(xMCBRating_A.SelectedItem) &&
                      s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCBList.Count().ToString();
                    // Curve options come only from records matching both rating and poles.
                    lststrCurve = filteredMCBList.Select(s => s.Curve).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrCurve != null && lststrCurve.Count > 0)
                    {
                        xCurve.ItemsSource = lststrCurve;
                        FrameCurve.IsVisible = true;FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;xRecommedProduct.IsVisible = false;
                        // One curve value is chosen automatically, which runs the family handler
                        // next.
                        if (lststrCurve.Count == 1)
                        {
                            xCurve.SelectedItem = lststrCurve.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message,
                    ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        //Curve
        private void xCurve_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;

                if (selectedOption != null)
                {
                    // Combines the three current picker selections; records must match all of
                    // them.
                    filteredMCBList = lstMCB.Where(s => s.MCB_Rating_A.Equals(xMCBRating_A.SelectedItem)
                   && s.Poles.Equals(xPoles.SelectedItem) && s.Curve.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCBList.Count.ToString();

                    // Family values use the same PadNumbers ordering as the other pickers.
                    lststrFamily = filteredMCBList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        FrameFamily.IsVisible = true;FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrFamily.Count == 1)
                        {
                            // Auto-selecting a single family leads straight to the detail view
                            // when that leaves one record.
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

        //Family
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // Uses all four selections; the result can still hold several records when the
                    // data has duplicates across these fields.
                    filteredMCBList = lstMCB.Where(s => s.MCB_Rating_A.Equals(xMCBRating_A.SelectedItem)
                    && s.Poles.Equals(xPoles.SelectedItem) && s.Curve.Equals(xCurve.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMCBList.Count().ToString();
                    // Details are shown only for exactly one record; otherwise the detail frame
                    // and recommendation are hidden.
                    if (filteredMCBList.Count == 1)
                    {
                        var itemMCB = filteredMCBList.FirstOrDefault();
                        xMRP.Text = itemMCB.MRP; xDescription.Text = itemMCB.Description;
                        // TrimEnd removes trailing whitespace from the stored feature text before
                        // display.
                        xCATNO.Text = itemMCB.CATNO; xFeatures.Text = itemMCB.Features.TrimEnd();
                        FrameMCD.IsVisible = true; xRecommedProduct.IsVisible = true;
                        // Records that this catalogue number was viewed, under the "FDP" family
                        // and "MCB" sub-family.
                        UserBrowsingData.FillData(itemMCB.CATNO, "FDP", "MCB", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false; xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message,
                    ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        #region Explore Clicked
        //Explore button tapped
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text decides the action; lstCount_PropertyChanged sets it to "Explore"
                // whenever the match count is not 1.
                if (LabelText.Text == "Explore")
                {
                    var listSubCart = new List<Cart>();
                    Cart itemSubCart = null;
                    // Each match becomes a new Cart object, so the explore page gets copies and
                    // not the MCB records.
                    foreach (var item in filteredMCBList)
                    {
                        itemSubCart = new Cart();
                        itemSubCart.CATNO = item.CATNO; itemSubCart.Description = item.Description;
                        itemSubCart.MRP = item.MRP; itemSubCart.Features = item.Features;
                        itemSubCart.SubFamily = "MCB"; itemSubCart.Family = "FDP";
                        // Every explored item gets the same quantity from the stepper label.
                        itemSubCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        listSubCart.Add(itemSubCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(listSubCart, ""));
                }
                else
                {
                    // Opens the add-to-cart popup and dims and disables the main layout until OK
                    // or Cancel closes it.
                    AbsoluteLay.IsVisible = true; FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false; mainStack.Opacity = 0.1;
                }
            }
            catch (Exception er)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, er.Message,
                     er.StackTrace, Convert.ToString(er.InnerException));
            }
        }
        #endregion
        #region ProjectList Select
        /// <summary>
        /// Putting the tapped name into the entry raises ProjectSelectEntry_TextChanged, which
        /// returns early on the exact match.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> listProjectName = new List<string>();
                // Case-insensitive exact matches; e.g. typing "tower" when "Tower" exists gives 1.
                var count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                // Case-insensitive substring matches, shown as suggestions.
                listProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                // An exact match leaves the suggestion list as it is, so a tapped or fully typed
                // name does not reopen it.
                if (count > 0)
                {
                    return;
                }

                if (listProjectName.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = listProjectName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so this check runs last and
                // hides the list while showing the error.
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
        /// Works like ProjectSelectEntry_TextChanged, but for section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> listProjectName = new List<string>();
                // Case-insensitive exact matches of the typed section name.
                var count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                listProjectName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (listProjectName.Count() > 0)
                {
                    SectionNameList.ItemsSource = listProjectName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // For empty text, this overrides the suggestion list that was just shown and shows
                // the section error.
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
        #endregion
        #region Selection List Name
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Filling the entry triggers SelectSectionEntry_TextChanged, whose exact match returns
            // early.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        #endregion
        #region Quantity Stepper
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label is the quantity source for both Explore and Add to Cart, which parse it
            // with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        #endregion
        #region Discount Varification
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number; text such as "5x"
                // shows the error label, which also blocks Add to Cart.
                var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text makes both comparisons false, so the else branch resets the discount
                // to zero and clears the error.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // Parsed only after the pattern has matched, so the conversion gets plain
                        // digits with an optional sign and decimal part.
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Valid range is 0 to less than 100: e.g. 12.5 passes, while 100 or -1
                        // shows the error.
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
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message,
                    ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
        /// <summary>
        /// Runs only when all validation passes. It rejects an item already pending for the same
        /// project and section, otherwise writes the matches to the cart and refreshes the badge.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    // One Cart object is created here and filled inside the loop below.
                    var listsubCart = new Cart();

                    // Only rows whose status is false take part in the duplicate check.
                    List<Cart> listAllItemIds = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // In "Add to Cart" mode the match count is 1, so this is the single selected
                    // record.
                    string objCatNo = filteredMCBList.FirstOrDefault().CATNO;

                    // A duplicate needs the same catalogue number, project and section, compared
                    // case-sensitively; a different section counts as a new item.
                    var status = listAllItemIds.Find(s => s.CATNO.Equals(objCatNo)
                     && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (status != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    else
                    {
                        foreach (var item in filteredMCBList)
                        {
                            listsubCart.CATNO = item.CATNO; listsubCart.Description = item.Description;
                            listsubCart.MRP = item.MRP; listsubCart.Features = item.Features;
                            listsubCart.Family = "FDP"; listsubCart.SubFamily = "MCB";
                            listsubCart.ItemAddedDate = DateTime.Now;
                            listsubCart.ProjectName = ProjectSelectEntry.Text;
                            listsubCart.SectionName = SelectSectionEntry.Text;
                            // New rows start as not saved to the server and with status false, so
                            // they count toward the badge.
                            listsubCart.IsSavedToServer = false; listsubCart.status = false;
                            listsubCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Non-empty discount text is stored as a percentage; validation has
                            // already limited it to 0 to under 100.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                listsubCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            // Writes the row to the cart database.
                            objCartDB.AddToCart(listsubCart);
                        }

                        // Hides the overlay and re-enables the main layout; Cancel restores
                        // opacity to 1, this path to 0.9.
                        AbsoluteLay.IsVisible = false; mainStack.IsEnabled = true; mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of cart rows with status false, counted after
                        // the new row is added.
                        var itemCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set only when the page has a toolbar item; the first item
                        // is used.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
                               string.Format("{0}", itemCount), Color.DarkRed, Color.White);
                        }

                        // Shows a confirmation toast.
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message,
                    ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without saving and restores the main layout.
            AbsoluteLay.IsVisible = false; FramePopup.IsVisible = false;
            mainStack.IsEnabled = true; mainStack.Opacity = 1;
        }

        /// <summary>
        /// Runs on every property change of the count label, including Text, so the action label
        /// follows the filters.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // Only the exact text "1" selects "Add to Cart"; zero or several matches keep
                // "Explore".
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
        /// Checks project, then section, then discount. The first failure shows only its own error
        /// and returns false; when all pass, every error is hidden and it returns true.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // Accepts any non-empty project name, including one that is not in the suggestions.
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
            // The stored discountValue and the discount error label are checked here, not the
            // entry text; a cleared field resets the value to zero, which passes.
            if (discountValue < 0 || discountValue >= 100 || errorDiscountLabel.IsVisible)
            {
                errorProjectSelectEntry.IsVisible = false; errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            errorDiscountLabel.IsVisible = false; errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        /// <summary>
        /// Leaves the page with a warning when no MCB records were loaded; otherwise refreshes the
        /// cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstMCB == null || lstMCB.Count == 0)
                {
                    // DisplayAlert and PopAsync are not awaited, so the page is popped while the
                    // alert is raised.
                    DisplayAlert("Warning", "No Data in MCB", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Reloads the cart and shows the number of rows with status false on the first toolbar
        /// item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            var itemCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
               string.Format("{0}", itemCount), Color.DarkRed, Color.White);
            }
        }
    }
}
