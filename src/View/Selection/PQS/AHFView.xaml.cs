/*
 * Drives a step-by-step product picker for AHF items: every row is loaded once from AHFDB into
 * lstAHF, and four pickers (Family, SubFamily, Rating_A shown as KVAr, Wattage) narrow it in that
 * order. Each picker handler rebuilds filteredAHFList from the full list using its own choice plus
 * the earlier pickers' selections, fills the next picker, and hides the later frames. Writing the
 * match count into lstCount switches the action label between Explore and Add to Cart. Explore
 * opens the matches on another page; Add to Cart opens a popup that collects project, section,
 * quantity and discount and writes to CartDB. Every path that changes the cart also refreshes the
 * toolbar badge with the pending cart count.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AHFView : ContentPage
    {
        /// <summary>
        /// Current result of the picker cascade; it starts as the whole lstAHF and is replaced,
        /// never narrowed in place, by each picker handler, so the Explore and Add to Cart actions
        /// always work on the latest selection.
        /// </summary>
        public List<AHF> filteredAHFList = new List<AHF>();

        /// <summary>
        /// Full AHF table read once in the constructor; every filter starts again from this list,
        /// so changing an earlier picker can widen the result again.
        /// </summary>
        List<AHF> lstAHF = new List<AHF>();
        AHFDB objAHFDB = new AHFDB();
        /// <summary>
        /// Distinct family names from lstAHF, used to tell whether the family step has only one
        /// choice.
        /// </summary>
        public List<string> lststrFamily { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrWattage { get; set; }
        /// <summary>
        /// Holds the only family when exactly one exists; it is reachable through the page's
        /// binding context, which the constructor sets to this page.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Distinct Rating_A values of the current subfamily, kept as nullable doubles because
        /// Rating_A is compared as a number, not as text.
        /// </summary>
        public List<double?> lststrKVAr { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public string DoubleItem { get; set; }
        /// <summary>
        /// Last discount that parsed as a number, or 0 after the entry is cleared;
        /// ValidateFieldsInput range-checks this value.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// The constructor sizes the layout from the screen size, loads the AHF data and families,
        /// and builds the project and section suggestion lists. It sets the binding context last,
        /// so the bound properties already hold their values when binding starts.
        /// </summary>
        public AHFView()
        {
            InitializeComponent();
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

            // ToList copies the database result into a list that every later filter can enumerate
            // again.
            lstAHF = objAHFDB.GetAHFList().ToList();
            lststrFamily = lstAHF.Select(s => s.Family).Distinct().ToList();

            // Automatically select the Value if list has only one value
            if (lststrFamily.Count == 1)
            {
                SingleItem = lststrFamily.FirstOrDefault();
            }


            //To get the list of Items if filter is not enabled
            filteredAHFList = lstAHF;
            // Setting this text also drives lstCount_PropertyChanged, which picks the label for
            // the action button.
            lstCount.Text = lstAHF.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section suggestions are built only when the cart has rows; with an empty
            // cart both lists stay null and the suggestion handlers do nothing.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Names already used in the cart are joined with the names stored in the
                // price-list selection table, then made distinct again. For example, cart projects
                // [A, B] plus stored projects [B, C] give [A, B, C].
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

        /// <summary>
        /// These field initializers run before the constructor body even though they appear after
        /// it in the class, so objCartDB and objPriceList_ProductSelectionDB are ready when the
        /// constructor uses them.
        /// </summary>
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Counts cart rows whose status is false, which this page treats as pending, and shows
        /// that count on the first toolbar item. Nothing is shown when the cart is empty or the
        /// page has no toolbar items.
        /// </summary>
        public void DisplayCartCount()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                int cartcount = (from s in lstcart where s.status.Equals(false) select s).Count();
                if (ToolbarItems.Count > 0)
                {
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{cartcount}", Color.DarkRed, Color.White);
                }
            }
        }

        //For sorting purposes
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// If the table is empty, the page warns the user and pops itself off the navigation stack.
        /// Otherwise it only refreshes the cart badge; the picker state is left as it was.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAHF == null || lstAHF.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in AHF", "Ok");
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
                // Inside a method of this page, DeclaringType is the page class, so the log entry
                // gets the class name together with the exception message, stack trace and inner
                // exception.
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Same badge refresh as DisplayCartCount, except that it also runs when the cart is empty,
        /// so the badge can show 0.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();

            int cartcount = (from s in lstcart where s.status.Equals(false) select s).Count();

            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{cartcount}", Color.DarkRed, Color.White);
            }
        }
        /// <summary>
        /// Opens the cart on top of this page; OnAppearing refreshes the badge when the user comes
        /// back.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// First step of the cascade: it keeps only rows of the chosen family, resets the steps
        /// after it, and offers that family's subfamilies. A null SelectedItem, as when the picker
        /// is cleared, leaves everything unchanged.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Start updating the other Picker Values Based On this selection
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Selected option
                    filteredAHFList = lstAHF.Where(s => s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAHFList.Count.ToString();

                    // sort the sub family using selector :
                    lststrSubFamily = filteredAHFList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        // bind the picker values 
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameWattage.IsVisible = false;
                        FrameKVAr.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With only one family to choose, the family frame is hidden once its
                        // subfamilies are shown.
                        if (lststrFamily.Count == 1)
                        {
                            FrameFamily.IsVisible = false;
                        }
                        // Assigning the only subfamily raises xSubFamily_SelectedIndexChanged, so
                        // a single-option step moves the cascade forward on its own.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        /// <summary>
        /// Second step: it filters on subfamily together with the family already chosen, then
        /// offers the distinct ratings in ascending order and hides the wattage and product-detail
        /// frames.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Start updating the other Picker Values Based On this selection
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Selected option
                    filteredAHFList = lstAHF.Where(s => s.SubFamily.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredAHFList.Count.ToString();

                    //To Select KVAr Picker 
                    lststrKVAr = filteredAHFList.Select(s => s.Rating_A).OrderBy(s => s).Distinct().ToList();

                    if (lststrKVAr != null && lststrKVAr.Count > 0)
                    {
                        // bind the picker values 
                        xKVAr.ItemsSource = lststrKVAr;
                        FrameKVAr.IsVisible = true;
                        FrameWattage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single rating is chosen automatically, which runs the rating step
                        // right away.
                        if (lststrKVAr.Count == 1)
                        {
                            xKVAr.SelectedItem = lststrKVAr.FirstOrDefault();
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        /// <summary>
        /// Third step: it adds the chosen Rating_A to the subfamily and family filters and offers
        /// the wattages found for that combination.
        /// </summary>
        private void xKVAr_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                // Start updating the other Picker Values Based On this selection
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Selected option
                    filteredAHFList = lstAHF.Where(s => s.Rating_A.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredAHFList.Count.ToString();


                    //To Select wattage Picker 
                    lststrWattage = filteredAHFList.Select(s => s.Wattage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrWattage != null && lststrWattage.Count > 0)
                    {
                        // bind the picker values 
                        xWattage.ItemsSource = lststrWattage;
                        FrameWattage.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single wattage is selected automatically, which runs the final step
                        // and can show one product at once.
                        if (lststrWattage.Count == 1)
                        {
                            xWattage.SelectedItem = lststrWattage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }
        /// <summary>
        /// Final step: it applies all four choices. If exactly one row matches, its details are
        /// shown and recorded; any other count hides the detail and recommendation views.
        /// </summary>
        private void xWattage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Start updating the other Picker Values Based On this selection
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // Selected option
                    filteredAHFList = lstAHF.Where(s =>
                    {
                        if (s.Wattage.Equals(selectedOption))
                        {
                            if (s.Rating_A.Equals(xKVAr.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem))
                            {
                                return s.Family.Equals(xFamily.SelectedItem);
                            }
                        }
                        return false;
                    }).ToList();
                    lstCount.Text = filteredAHFList.Count().ToString();


                    // A count of 1 is the case that also switches the action button to Add to
                    // Cart, so the detail frame and the cart action appear together.
                    if (filteredAHFList.Count == 1)
                    {
                        var objAHF = filteredAHFList.FirstOrDefault();
                        xDescription.Text = objAHF.Description;
                        xMRP.Text = Convert.ToString(objAHF.MRP);
                        xCATNO.Text = objAHF.CATNO;
                        xFeatures.Text = objAHF.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Passes the chosen catalogue number, under the PQS family and AHF
                        // subfamily labels, to UserBrowsingData.FillData.
                        UserBrowsingData.FillData(objAHF.CATNO, "PQS", "AHF");
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

                }
            }

        }
        /// <summary>
        /// The action depends on the label text. Explore turns every match into a Cart row, using
        /// the quantity currently in QuantityLabel, and opens the shared explore page. Any other
        /// label opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> filteredAHF = new List<Cart>();
                    Cart row = null;
                    foreach (var item in filteredAHFList)
                    {
                        row = new Cart();
                        row.CATNO = item.CATNO;
                        row.Description = item.Description;
                        row.MRP = item.MRP;
                        row.Features = item.Features;
                        // The family and subfamily are always written as PQS and AHF, whatever the
                        // row's own values are.
                        row.SubFamily = "AHF";
                        row.Family = "PQS";
                        row.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        filteredAHF.Add(row);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(filteredAHF, ""));
                }
                else
                {
                    // While the popup is open, the main stack is disabled and almost transparent
                    // so it cannot be used behind the popup; btnCancel_Clicked sets both back.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }
        /// <summary>
        /// This handler runs on every property change of lstCount, not only on Text changes, and
        /// sets the label from the current text. Only the exact text "1" gives Add to Cart; "0" and
        /// every larger count give Explore.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        /// <summary>
        /// Suggests project names that contain the typed text, ignoring case. Typing also hides the
        /// project error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> suggestions = new List<string>();
                    suggestions = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (suggestions.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = suggestions;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // This check has to come after the filter: an empty string is contained in
                    // every name, so the filter above would list all projects, and this line hides
                    // them again.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Same suggestion logic as the project entry, applied to section names, and it hides the
        /// section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> suggestions = new List<string>();
                    suggestions = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (suggestions.Count() > 0)
                    {
                        SectionNameList.ItemsSource = suggestions;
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
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The list is hidden after the text is set, because setting the text raises
        /// ProjectSelectEntry_TextChanged, which would show the list again with the matching name.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ProjectSelectEntry.Text = e.Item.ToString();

            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// The order here has the same reason as for the project list: the section list is hidden
        /// after the text change has updated it.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();

            SectionNameList.IsVisible = false;
        }
        /// <summary>
        /// The quantity is kept as label text, and later read back with Convert.ToInt32 when
        /// Explore rows or cart rows are built. For example, a stepper value of 3 is written as
        /// "3".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }
        /// <summary>
        /// Closes the popup and gives the main stack back its full opacity and input.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Adds the matched product to the cart under the entered project and section. It first
        /// checks the pending rows (status false) for the same catalogue number, project and
        /// section, shows a toast and stops if such a row exists, so the same item is not added
        /// twice to one project and section.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                   var lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The catalogue number is taken from the first match. The popup is reached
                    // through the Add to Cart label, which is set when the count is 1.
                    objCatNo = filteredAHFList.FirstOrDefault().CATNO;
                    var res = lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (res != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                        return;
                    }

                    foreach (var item in filteredAHFList)
                    {
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.Family = "PQS";
                        cart.SubFamily = "AHF";
                        // Each new row is saved as pending and not yet sent to the server, and it
                        // is stamped with the local time it was added.
                        cart.ItemAddedDate = DateTime.Now;
                        cart.ProjectName = ProjectSelectEntry.Text;
                        cart.SectionName = SelectSectionEntry.Text;
                        cart.status = false;
                        cart.IsSavedToServer = false;
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        // Only the entry text is converted here; whether it is a number in range
                        // was already checked by ValidateFieldsInput before this loop runs.
                        if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                        {
                            cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        objCartDB.AddToCart(cart);
                    }

                    AbsoluteLay.IsVisible = false;
                    mainStack.IsEnabled = true;
                    mainStack.Opacity = 0.9;

                    // The cart is read again after the insert so the badge shows the new pending
                    // count.
                    lstcart = objCartDB.GetCartlist().ToList();
                    int cartcount = (from s in lstcart where s.status.Equals(false) select s).Count();

                    if (ToolbarItems.Count > 0)
                    {
                        DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), $"{cartcount}", Color.DarkRed, Color.White);
                    }

                    DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                }
            }
            catch (Exception ex)
            {
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }
        /// <summary>
        /// Checks the discount on each keystroke: optional minus sign, digits, optional decimal
        /// part. "12.5" matches, while "12." and ".5" do not. A matching value must be at least 0
        /// and below 100, so "99.9" passes, while "100" and "-1" show the error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                bool isValid = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isValid)
                    {
                        // discountValue keeps the last value that parsed; ValidateFieldsInput
                        // checks that stored value and refuses entry text that is not a number.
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
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Public flags for the project and section entries.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Runs the checks in a fixed order: project, then section, then discount. The first
        /// failure shows its own error label, hides the ones before it and returns false, so only
        /// one error is shown at a time.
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
            else if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$")))
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }

            // When all checks pass, all three error labels are hidden before true is returned.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
    }
}
