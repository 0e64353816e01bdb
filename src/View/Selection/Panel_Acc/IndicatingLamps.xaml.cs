/*
 * Lets the user narrow a locally stored list of indicating lamp records through four cascading
 * pickers (product, diameter, voltage, color), then either explore the matching rows or add a
 * single match to the cart. Each picker handler filters the full list again using every selection
 * made so far. It stores the result in filteredLEDIntrigatorModel, writes the match count into
 * lstCount and fills the next picker. The count text sets the bottom button's caption, and that
 * caption decides whether a tap opens the explore page or the add-to-cart popup. In the popup,
 * project and section names are typed with suggestions drawn from the cart and price-list tables,
 * validated together with the discount, and written to the cart database. The toolbar badge then
 * shows how many cart rows have status false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MeldaNix.ViewModels;
using CyleRa.DatabaseSqlLite;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Model.PriceList_ProductSelection;
using System.Collections.ObjectModel;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.IndicatingLampsDB;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Services;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IndicatingLamps : ContentPage
    {

        /// <summary>
        /// Kept by xDiscount_TextChanged: 0 for empty text, -1 for non-numeric text, otherwise the
        /// parsed number. ValidateFieldsInput rejects anything below 0 or at or above 100.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set to true when a name is tapped in the project suggestion list instead of being typed.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Distinct product names, sorted with PadNumbers. Exposed as a property because the page
        /// is its own BindingContext.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstDiameter { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstColor { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Assigned only when exactly one distinct product exists.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Project suggestions: cart project names merged with price-list project ids, without
        /// duplicates. It stays null when the cart is empty.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Current match set read by the explore and add-to-cart paths. It starts as the very same
        /// list object as lstLEDIntrigatorModel, and each picker handler replaces it with a new
        /// list.
        /// </summary>
        public List<LEDIntrigatorModel> filteredLEDIntrigatorModel = new List<LEDIntrigatorModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();

        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// Full data set loaded once in the constructor. Every picker filter starts from this list,
        /// never from the previous filtered result, so changing an earlier picker cannot leave
        /// stale narrowing behind.
        /// </summary>
        private List<LEDIntrigatorModel> lstLEDIntrigatorModel = new List<LEDIntrigatorModel>();
        private LEDIntegratorSqlDB objLEDIntegratorSqlDB = new LEDIntegratorSqlDB();
        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of the cart table, reloaded whenever the badge count is refreshed.
        /// </summary>
        private List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();

        /// <summary>
        /// Sizes the layout, loads the lamp data and builds the name suggestion lists. Any
        /// exception is logged and the page still opens; OnAppearing then leaves the page if no
        /// data was loaded.
        /// </summary>
        public IndicatingLamps()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen. For example, the popup frame gets 80% of the
                // screen width and 50% of its height, and each popup button gets 20% of the width.
                StackSubmit.HeightRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                FramePopup.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;

                lstLEDIntrigatorModel = objLEDIntegratorSqlDB.GetLEDIntegratorList().ToList();
                // Sorting runs before Distinct, and LINQ's Distinct keeps items in first-seen
                // order, so the result stays sorted. With PadNumbers, "LED 8" becomes "LED
                // 0000000008" and sorts before "LED 0000000012", whereas a plain string sort would
                // put "LED 12" first.
                lstProduct = lstLEDIntrigatorModel.Select(s => { return s.Product; }
                   ).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }

                // Both fields now point to the same list until the first picker change. The
                // handlers assign new lists from ToList and never modify this one.
                filteredLEDIntrigatorModel = lstLEDIntrigatorModel;
                // lstCount_PropertyChanged reads this text to choose the button caption.
                lstCount.Text = lstLEDIntrigatorModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Suggestions are built only when the cart has rows. Otherwise the name lists stay
                // null and the text-changed handlers skip filtering.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Cart names come first, price-list names are appended, and Distinct removes
                    // repeats. For example, cart ["A","B"] and price list ["B","C"] give
                    // ["A","B","C"].
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;

                }
                // XAML bindings resolve against this page's public properties.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // DeclaringType.Name yields the class name, so that is the value passed as
                // methodName. The exception is logged and swallowed, not rethrown.
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Pushes the cart page without awaiting the navigation task.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so that ordinal string ordering follows
        /// numeric value; for example, "24V" becomes "0000000024V". PadLeft never truncates, so
        /// runs longer than ten digits stay as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /* Picker Changed Events */

        void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Product step: filters by product alone, fills the diameter picker and hides the
            // voltage, color and detail frames, so choosing another product visually resets the
            // later steps.
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // SelectedItem is null when nothing is selected, for example after ItemsSource is
                // replaced. Returning here avoids filtering on null.
                if (selectedOption == null) { return; }
                filteredLEDIntrigatorModel = lstLEDIntrigatorModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                lstCount.Text = filteredLEDIntrigatorModel.Count.ToString();

                lstDiameter = filteredLEDIntrigatorModel.Select(s => { return s.Diameter; }
                 ).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstDiameter != null && lstDiameter.Count > 0)
                {
                    FrameDiameter.IsVisible = true;
                    xDiameter.ItemsSource = lstDiameter;
                    FrameVoltage.IsVisible = false;
                    FrameColor.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // With only one product there is nothing to choose, so the product frame is
                    // hidden.
                    if (lstProduct.Count == 1)
                    {
                        FrameProduct.IsVisible = false;
                    }
                    // Auto-selects a sole option. Setting SelectedItem raises the picker's
                    // SelectedIndexChanged, so a chain of single options can run through to the
                    // color step without any taps.
                    if (lstDiameter.Count == 1)
                    {
                        xDiameter.SelectedItem = lstDiameter.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }


        /// <summary>
        /// Diameter step: filters the full list by this diameter and the current product, then
        /// offers the voltages.
        /// </summary>
        void xDiameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;

            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption == null) { return; }
                // The product is re-read from xProduct here rather than taken from the earlier
                // filtered list.
                filteredLEDIntrigatorModel = lstLEDIntrigatorModel.Where(s => s.Diameter.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                lstCount.Text = filteredLEDIntrigatorModel.Count.ToString();
                lstVoltage = filteredLEDIntrigatorModel.Select(s => { return s.Voltage; }
                 ).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lstVoltage != null && lstVoltage.Count > 0)
                {
                    FrameVoltage.IsVisible = true;
                    FrameColor.IsVisible = false;
                    xVoltage.ItemsSource = lstVoltage;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // Auto-select, which runs the voltage step next.
                    if (lstVoltage.Count == 1)
                    {
                        xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Voltage step: matches voltage, diameter and product from the full list, then offers the
        /// colors.
        /// </summary>
        void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;

            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption == null) { return; }
                filteredLEDIntrigatorModel = lstLEDIntrigatorModel.Where(s => s.Voltage.Equals(selectedOption) && s.Diameter.Equals(xDiameter.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                lstCount.Text = filteredLEDIntrigatorModel.Count.ToString();
                lstColor = filteredLEDIntrigatorModel.Select(s => { return s.Color; }
                 ).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                if (lstColor != null && lstColor.Count > 0)
                {
                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = lstColor;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single color is selected automatically, which runs the final color step.
                    if (lstColor.Count == 1)
                    {
                        xColor.SelectedItem = lstColor.FirstOrDefault();
                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Final step: matches all four selections. The product details are shown only when exactly
        /// one row remains.
        /// </summary>
        void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This null check runs outside the try block, unlike in the other picker handlers.
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption == null) { return; }

            try
            {
                filteredLEDIntrigatorModel = lstLEDIntrigatorModel.Where(s => s.Color.Equals(selectedOption) &&
                s.Voltage.Equals(xVoltage.SelectedItem) && s.Diameter.Equals(xDiameter.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                lstCount.Text = filteredLEDIntrigatorModel.Count().ToString();

                // If two rows share product, diameter, voltage and color, the count is 2. The
                // details stay hidden and the caption stays "Explore".
                if (filteredLEDIntrigatorModel.Count == 1)
                {

                    var prod = filteredLEDIntrigatorModel.FirstOrDefault();

                    xDescription.Text = prod.Description;
                    xMRP.Text = prod.MRP.ToString();
                    xCATNO.Text = prod.CATNO;
                    // TrimEnd strips trailing whitespace. A null Features value throws here, and
                    // the catch block logs it.
                    xFeatures.Text = prod.Features.TrimEnd();
                    FrameMCD.IsVisible = true;
                    xRecommedProduct.IsVisible = true;
                    // Records the viewed catalogue number under the family and subfamily names
                    // used for the cart rows.
                    UserBrowsingData.FillData(prod.CATNO, "Panel Accessories", "Indicating Lamps", null);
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The caption chooses the action. "Explore" opens a list page for every filtered row. Any
        /// other caption (in practice "Add to Cart") opens the popup and dims and disables the main
        /// stack so it can't be used behind it.
        /// </summary>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<CommonUtlity.Cart> lstproductexplore = new List<CommonUtlity.Cart>();
                    CommonUtlity.Cart objMyProductExplore = null;

                    foreach (var s in filteredLEDIntrigatorModel)
                    {
                        objMyProductExplore = new CommonUtlity.Cart();
                        objMyProductExplore.CATNO = s.CATNO;
                        objMyProductExplore.Description = s.Description;
                        objMyProductExplore.MRP = s.MRP;
                        objMyProductExplore.Features = s.Features;
                        objMyProductExplore.SubFamily = "Indicating Lamps";
                        objMyProductExplore.Family = "Panel Accessories";
                        // The label text comes from StepperQty_ValueChanged. Text that is not an
                        // integer makes Convert.ToInt32 throw, which is logged, and navigation is
                        // skipped.
                        objMyProductExplore.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstproductexplore.Add(objMyProductExplore);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(lstproductexplore, ""));
                }
                else
                {

                    // The overlay stays open until btnokayAddtoCart_Clicked succeeds or
                    // btnCancel_Clicked runs.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }


        /// <summary>
        /// The caption becomes "Add to Cart" only when the count text is exactly "1", meaning one
        /// row matches. Any other count, including "0", gives "Explore".
        /// </summary>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        /// Case-insensitive substring filter over the project suggestions. Typing also clears any
        /// earlier project validation error.
        /// </summary>
        void ProjectSelectEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> SubItems = new List<string>();
                    SubItems = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (SubItems.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = SubItems;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Contains("") is true, so empty text matches every name and shows the list.
                    // This check comes after the filter so that it overrides that and hides the
                    // list.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Assigning Text raises ProjectSelectEntry_TextChanged, which shows the list again with
        /// the one matching name. Hiding the list afterwards overrides that.
        /// </summary>
        void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }


        /// <summary>
        /// Same suggestion filter as for projects, applied to section names and the section error
        /// label.
        /// </summary>
        void SelectSectionEntry_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> SubItems = new List<string>();
                    SubItems = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (SubItems.Count() > 0)
                    {
                        SectionNameList.ItemsSource = SubItems;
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
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// As with projects, the list is hidden after Text is set, because the assignment re-runs
        /// the filter and would show it again.
        /// </summary>
        void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// Validates the popup, rejects a duplicate and writes the filtered rows to the cart. It
        /// then closes the overlay and refreshes the badge. When validation fails, the popup stays
        /// open with its error labels shown.
        /// </summary>
        void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    // Rows with status false are the ones counted for the badge, and only these
                    // are checked for duplicates.
                    var blankitemcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    CommonUtlity.Cart objCart = new CommonUtlity.Cart();
                    // The popup is opened under the "Add to Cart" caption, which appears when
                    // exactly one row matches, so this is normally that row.
                    objCatNo = filteredLEDIntrigatorModel.FirstOrDefault().CATNO;

                    // A duplicate means the same catalogue number with the same project and
                    // section. The same item can therefore go into another project or section.
                    if (blankitemcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }
                    // Each row is stamped with the popup's project, section and quantity, and with
                    // status false and IsSavedToServer false.
                    foreach (var s in filteredLEDIntrigatorModel)
                    {
                        objCart.CATNO = s.CATNO;
                        objCart.Description = s.Description;
                        objCart.MRP = s.MRP;
                        objCart.Features = s.Features; objCart.SubFamily = "Indicating Lamps";
                        objCart.ItemAddedDate = DateTime.Now;
                        objCart.Family = "Panel Accessories";
                        objCart.ProjectName = ProjectSelectEntry.Text;
                        objCart.SectionName = SelectSectionEntry.Text;
                        objCart.IsSavedToServer = false;
                        objCart.status = false;
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // The discount is stored only when text was entered. ValidateFieldsInput
                        // has already required discountValue to be in the range 0 to under 100.
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                        {
                            objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(objCart);
                    }
                    // Re-enables the main stack now that the item has been written.
                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;
                    lstcart = objCartDB.GetCartlist().ToList();
                    var result = lstcart.Where(s => s.status.Equals(false)).Count();
                    // The badge count is recomputed from the database after the insert and placed
                    // on the first toolbar item.
                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", result), Color.DarkRed, Color.White);
                    }
                    DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks project, then section, then discount, and stops at the first failure. For
        /// example, an empty project together with a bad discount shows only the project error.
        /// </summary>
        public bool ValidateFieldsInput()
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
            }
            return true;
        }
        /// <summary>
        /// If no lamp data was loaded, warns the user and leaves the page. Otherwise it refreshes
        /// the cart badge each time the page appears, including on return from the cart page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstLEDIntrigatorModel == null || lstLEDIntrigatorModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Indicating Lamps", "Ok");
                    // DisplayAlert is not awaited, so the pop starts straight away.
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Recounts the cart rows with status false in the local database and shows that number on
        /// the first toolbar item, if the page has one.
        /// </summary>
        public void UpdatSelectionView()
        {
            //No need to call APi to get update count we get it directly from the local DB
            lstcart = objCartDB.GetCartlist().ToList();
            var result = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge call.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", result), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without writing anything. The project, section, discount and quantity
        /// entries keep their text for the next opening.
        /// </summary>
        void btnCancel_Clicked(object sender, EventArgs e)
        {

            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        /// <summary>
        /// The quantity label is the only place the quantity is kept. The explore and add-to-cart
        /// paths parse it back from this text.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }


        /// <summary>
        /// Classifies the discount text into discountValue. For example, "12.5" gives 12.5 with no
        /// error, "100" gives an error, and "-3" matches the pattern but is negative, so it shows
        /// an error. "abc" gives -1 and "" gives 0 with the error hidden.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only when the whole text is a number.
                // Conversion errors fall through to the catch block and are logged.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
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
                        // -1 lies outside the accepted range, so ValidateFieldsInput keeps
                        // rejecting until the text is fixed.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Empty text means no discount, which is a valid state, so validation passes.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace,
                    Convert.ToString(ex.InnerException));
            }

        }
    }
}
