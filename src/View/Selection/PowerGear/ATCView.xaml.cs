/*
 * Lets a user narrow ATC power gear records, loaded once from a local database, through four
 * cascading pickers (product, version, current rating, auxiliary voltage), then either explore the
 * matches or add a single match to a cart. Each picker handler filters the full list again by
 * every choice made so far and stores the result in filteredPowerGear_ATC. It also updates the
 * count label, fills and shows the next picker, and hides the later steps. The count text decides
 * the action: "1" means add to cart, anything else means explore. Adding opens a popup where the
 * project and section names come from suggestion lists built from cart and price-list records, and
 * where the quantity and discount are checked before the cart row is saved and the toolbar badge
 * is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ATCView : ContentPage
    {
        /// <summary>
        /// Distinct product names in numeric-aware order, built once in the constructor; a count of
        /// 1 also hides the product frame after the first selection.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        /// <summary>
        /// Set only when the database holds exactly one product name; otherwise it stays null.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lststrAuxillary_Voltage { get; set; }
        /// <summary>
        /// Current match set that Explore and Add to Cart read; every picker handler replaces it
        /// with a new list filtered from lstPowerGear_ATC.
        /// </summary>
        public List<PowerGear_ATC> filteredPowerGear_ATC = new List<PowerGear_ATC>();
        /// <summary>
        /// Full record set, loaded once; handlers never change it and always filter from it, so
        /// going back to an earlier picker widens the results again.
        /// </summary>
        private List<PowerGear_ATC> lstPowerGear_ATC = new List<PowerGear_ATC>();

        ATCDb objATCDb = new ATCDb();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list selection records, loaded only when the cart already has rows; they add
        /// project and section names to the suggestions.
        /// </summary>
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Suggestion sources for the popup entries; they stay null when the cart is empty, and the
        /// text-changed handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Last parsed discount; 0 when the field is empty; an out-of-range value is kept here and
        /// is rejected later by ValidateFieldsInput.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList, isSelectedfromSectionList;
        public ATCView()
        {
            InitializeComponent();

            // Sizes scale with the screen, e.g. on a 1000-unit-tall screen the submit strip gets
            // 70 and each suggestion list 500.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            lstPowerGear_ATC = objATCDb.GetPowerGear_ATC().ToList();

            // Sorting by PadNumbers makes digit runs compare as numbers, e.g. "ATC 2" sorts before
            // "ATC 10" because their keys become "ATC 0000000002" and "ATC 0000000010".
            lststrProduct = lstPowerGear_ATC.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }

            // Both fields point to the same list until a product is picked, so Explore before any
            // selection passes every record.
            filteredPowerGear_ATC = lstPowerGear_ATC;
            // lstCount_PropertyChanged compares this text with "1" to choose the button caption.
            lstCount.Text = lstPowerGear_ATC.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestion lists are built only when at least one cart row exists.
            if (lstcart.Count > 0)
            {
               
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Names already used in the cart are merged with the price-list ids and
                // deduplicated after the merge, e.g. cart {"A","B"} plus price list {"B","C"}
                // gives {"A","B","C"}.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }


            // Binding to the page itself lets the XAML reach the public list properties.
            this.BindingContext = this;

        }


        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Left-pads every run of digits to 10 characters so that ordinal string order follows
        /// numeric order, e.g. "63A" becomes "0000000063A". Longer runs are left as they are, and a
        /// null input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection; that case is ignored.
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // string.Equals(object) matches only when the selected item is a string with
                    // the same content.
                    filteredPowerGear_ATC = lstPowerGear_ATC.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerGear_ATC.Count().ToString();
                    lststrVersion = filteredPowerGear_ATC.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        xVersion.ItemsSource = lststrVersion;
                        // The later frames are hidden so that no details from an earlier path stay
                        // visible, but the later pickers' SelectedItem values are not cleared
                        // here.
                        FrameVersion.IsVisible = true;
                        FrameCurrentRating.IsVisible = false;
                        FrameAuxiliary_Voltage.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one product there is nothing to choose, so its frame is hidden
                        // once that product has been selected.
                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        if (lststrVersion.Count == 1)
                        {
                            // Auto-selecting the only option changes the picker's index, which can
                            // raise its SelectedIndexChanged handler and carry the cascade forward
                            // without input.
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // The product criterion is read from the xProduct picker, so it must still
                    // hold the user's product choice.
                    filteredPowerGear_ATC = lstPowerGear_ATC.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerGear_ATC.Count().ToString();
                    lststrCurrentRating = filteredPowerGear_ATC.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                    {
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameAuxiliary_Voltage.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single rating is chosen automatically so the user goes straight to the
                        // voltage step.
                        if (lststrCurrentRating.Count == 1)
                        {
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;


                if (selectedOption != null)
                {
                    // Filters on all three choices, reading the earlier two from their pickers
                    // rather than from a stored copy.
                    filteredPowerGear_ATC = lstPowerGear_ATC.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerGear_ATC.Count().ToString();
                    lststrAuxillary_Voltage = filteredPowerGear_ATC.Select(s => s.AuxiliaryVoltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // The voltage picker shows only when the current three choices leave at least
                    // one record.
                    if (lststrAuxillary_Voltage != null && lststrAuxillary_Voltage.Count > 0)
                    {
                        xAuxiliary_Voltage.ItemsSource = lststrAuxillary_Voltage;
                        FrameAuxiliary_Voltage.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrAuxillary_Voltage.Count == 1)
                        {
                            xAuxiliary_Voltage.SelectedItem = lststrAuxillary_Voltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xAuxiliary_Voltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // All four criteria applied; the result is what Add to Cart and Explore use.
                    filteredPowerGear_ATC = lstPowerGear_ATC.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.AuxiliaryVoltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerGear_ATC.Count().ToString();

                    // Details show only for an exact single match; e.g. two records sharing all
                    // four values give a count of 2, hide the details and leave the button on
                    // Explore.
                    if (filteredPowerGear_ATC.Count == 1)
                    {

                        var selectedpowergear_ATC = filteredPowerGear_ATC.FirstOrDefault();

                        xDescription.Text = selectedpowergear_ATC.Description;
                        xCATNO.Text = selectedpowergear_ATC.CATNO;
                        xFeatures.Text = selectedpowergear_ATC.Features;
                        xMRP.Text = selectedpowergear_ATC.MRP.ToString();

                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records a browse entry for this catalogue number under the fixed family
                        // and subfamily labels.
                        UserBrowsingData.FillData(selectedpowergear_ATC.CATNO, "Powergear", "ATC", null);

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
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The caption set by lstCount_PropertyChanged picks the mode: "Explore" shows all
                // current matches, otherwise the add-to-cart popup opens.
                if (LabelText.Text == "Explore")
                {
                    var selectedList = new List<Cart>();
                    var objCart = new Cart();
                    // Builds one unsaved Cart object per match with the current quantity and hands
                    // the list to the explore page; nothing is written to the cart database here.
                    foreach (var s in filteredPowerGear_ATC)
                    {
                        objCart = new Cart();
                        objCart.CATNO = s.CATNO;
                        objCart.Description = s.Description;
                        objCart.MRP = s.MRP;
                        objCart.Features = s.Features;
                        objCart.SubFamily = "ATC";
                        objCart.Family = "Powergear";
                        // Quantity comes from the label text that StepperQty_ValueChanged keeps in
                        // step; text that is not an integer throws and ends up in the catch.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);

                        selectedList.Add(objCart);

                    }

                    Navigation.PushAsync(new SharedExploreItems(selectedList, ""));



                }
                else
                {
                    // The popup sits over a disabled, dimmed page; btnCancel_Clicked or a
                    // successful add restores the page.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstSuggestion = new List<string>();
                    // Case-insensitive substring match, e.g. typing "pl" suggests "Plant A" and
                    // "Supply".
                    lstSuggestion = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstSuggestion.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstSuggestion;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Empty text matches every name, so this check runs after the match to hide
                    // the list anyway.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;

                    List<string> lstSuggestion = new List<string>();
                    // Same matching as for projects, applied to section names.
                    lstSuggestion = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstSuggestion.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstSuggestion;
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
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list is hidden after the assignment because setting Text raises TextChanged,
            // whose handler can show the list again.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString(); 
            ProjectNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label text is the single quantity source for Explore and Add to Cart.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number, e.g. "5%" is
                // rejected and shows the error label.
                var isvalidate = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");

                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isvalidate)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // Accepted range is 0 inclusive to 100 exclusive, e.g. 99.5 passes and 100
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
                        // Non-numeric text leaves discountValue at its previous value, so the
                        // visible error label is what blocks saving.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field means no discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows whose status is false are treated as open cart items; the
                    // duplicate check and the badge count both use this filter.
                    var listItemsCartDb = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // Takes the first match's catalogue number; the add path is offered only when
                    // the count is 1.
                    objCatNo = filteredPowerGear_ATC.FirstOrDefault().CATNO;
                    // A duplicate is a row with the same catalogue number, project and section;
                    // the same item under another project or section is allowed.
                    if (listItemsCartDb.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        foreach (var s in filteredPowerGear_ATC)
                        {
                       
                            // The same Cart object is filled and saved on each pass; add mode
                            // normally has one match, so the loop runs once.
                            objCart.CATNO = s.CATNO;
                            objCart.Description = s.Description;
                            objCart.MRP = s.MRP;
                            objCart.Features = s.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "ATC";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            // New rows start unsynced and open (status false), which is what the
                            // badge count and duplicate check look for.
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // The raw discount text is stored as a double percentage; its
                                // range was already checked by ValidateFieldsInput.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Lifts the overlay and re-enables the page after the save.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows how many open rows the cart holds after this insert.
                        int Count = lstcart.Where(s => s.status.Equals(false)).Count();

                        // The badge is attached to the first toolbar item and only when the page
                        // has one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", Count), Color.DarkRed, Color.White);
                        }

                        DependencyService.Get<CyleRa.Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }



        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Closes the popup without saving; the entry texts and discount stay for the next
            // opening.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // Exactly one match switches the action to adding to the cart; zero or several
                // keep it on exploring.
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
        /// only that error label. A visible discount error also fails the check, so bad text that
        /// left discountValue unchanged still blocks the add.
        /// </summary>
        public Boolean ValidateFieldsInput()
        {
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }

            else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue < 0 || discountValue >= 100 || errorDiscountLabel.IsVisible)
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
            }

            return true;
        }

        protected override void OnAppearing()
        {
            try
            {
                // With no records nothing can be selected, so the page warns and leaves the
                // navigation stack.
                if (lstPowerGear_ATC == null || lstPowerGear_ATC.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in ATC", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // Runs on every appearance, so coming back from the cart page refreshes the
                    // badge.
                    UpdatSelectionView();
                }
             
            }
            catch (Exception ex)
            {
                string CurrentMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, CurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        public void UpdatSelectionView()
        {
            // Reads the cart again so the count reflects changes made on other pages.
            lstcart = objCartDB.GetCartlist().ToList();
            var Count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", Count), Color.DarkRed, Color.White);
            }
        }


    }
}
