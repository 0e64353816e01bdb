/*
 * Drives a cascading capacitor selector. Every capacitor row is loaded once from the local
 * database in the constructor. Choosing a Product, then a Type, Rating and Voltage each narrows
 * filteredCapacitorsModel and fills the next picker from the narrowed rows. The count label tracks
 * the narrowed set, and when it reads "1" the action label switches from "Explore" to "Add to
 * Cart". Tapping the action label either opens a list of all narrowed rows or shows a popup asking
 * for project, section, quantity and discount, with project and section suggestions merged from
 * the cart and saved price-list selections. Adding writes cart rows through CartDB and refreshes
 * the toolbar badge with the count of cart entries whose status is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Services;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using System.Collections.ObjectModel;
using CyleRa.CommonUtlity.BrowsingData;
using System.Reflection;
using MeldaNix.ViewModels;
using CyleRa.Interface;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CapacitorsView : ContentPage
    {
        /// <summary>
        /// This list and the option lists below it hold each picker stage's distinct values, sorted
        /// with PadNumbers. Each one is rebuilt from the currently narrowed rows whenever the stage
        /// above it changes.
        /// </summary>
        public List<String> lstProduct { get; set; }
        public List<String> lstType { get; set; }
        public List<String> listProject { get; set; }
        public List<String> listSelection { get; set; }
        public List<String> lstRating { get; set; }
        /// <summary>
        /// Set only when the database holds exactly one product, to that product's name; otherwise
        /// it stays null.
        /// </summary>
        public string FirstSegment { get; set; }
        public List<String> lstVoltage { get; set; }
        public List<String> lstStrProjectName { get; set; }
        public List<String> lstStrSectionName { get; set; }
        /// <summary>
        /// Every capacitor row read at construction. Each filter step starts again from this full
        /// set, so returning to an earlier picker never works on an already narrowed list.
        /// </summary>
        public List<CapacitorsModel> lstCapacitorsModel = new List<CapacitorsModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// Rows matching the current picker choices. Explore, the result card and add-to-cart all
        /// read this list, so every picker handler reassigns it before those actions run. Right
        /// after construction it refers to the same list object as lstCapacitorsModel.
        /// </summary>
        public List<CapacitorsModel> filteredCapacitorsModel = new List<CapacitorsModel>();
        public CapacitorsDB objCapacitorsDB = new CapacitorsDB();
        public DatabaseSqlLite.CartDB objCartDB = new DatabaseSqlLite.CartDB();
        /// <summary>
        /// Snapshot of every cart entry, reloaded from CartDB after each add and each appearance so
        /// the badge can be recounted.
        /// </summary>
        public List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
        public CapacitorsView()
        {
            InitializeComponent();
            try
            {
                // Popup and button sizes are fractions of the screen: on a screen 1080 units wide
                // the popup requests 864 and each popup button 216.
                FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;

                btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

                StackSubmit.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                // Rows are loaded only here; the picker handlers filter this in-memory list and
                // never query capacitors again.
                this.lstCapacitorsModel = objCapacitorsDB.GetCapacitorsList().ToList();

                //Binding Product from Current Database
                lstProduct = lstCapacitorsModel.Select(s => s.Product).
                   OrderBy(s => PadNumbers(s)).
                   Distinct().
                   ToList();

                // If Lst Product is not Null and If Lst Product list is on
                if (lstProduct != null && lstProduct.Count > 0)
                {

                    // With a single product there is nothing to choose, so its name is kept in
                    // FirstSegment.
                    if (lstProduct.Count == 1)
                    {
                        //If ProductName only one then SelectedIndex Else Default
                        this.FirstSegment = lstProduct.FirstOrDefault();
                    }


                    // Assign Capacitors Model to Filtered Capacitors Model
                    filteredCapacitorsModel = this.lstCapacitorsModel;
                    // Assign the list count to adding exploring item count to the lable
                    lstCount.Text = lstCapacitorsModel.Count.ToString();


                    // Assigning the Cart List model
                    lstcart = objCartDB.GetCartlist().ToList();
                    // Suggestions are built only when the cart already holds entries. With an
                    // empty cart, lstStrProjectName and lstStrSectionName stay null and the entry
                    // handlers skip their suggestion logic.
                    if (lstcart.Count > 0)
                    {
                        objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                        // Names from saved price-list selections are appended to the cart names
                        // and the result is de-duplicated. For example, cart names A, B and
                        // selection names B, C leave A, B and C once each.
                        listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                        listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                        lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                        lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                        lstStrProjectName.AddRange(listProject);
                        lstStrProjectName = lstStrProjectName.Distinct().ToList();
                        lstStrSectionName.AddRange(listSelection);
                        lstStrSectionName = lstStrSectionName.Distinct().ToList();

                        // The suggestion lists start filled with every known name; the entry
                        // handlers later replace ItemsSource with the names that match the typed
                        // text.
                        SectionNameList.ItemsSource = lstStrSectionName;
                        ProjectNameList.ItemsSource = lstStrProjectName;
                    }
                    // The binding context is set only when at least one product exists. With no
                    // rows, OnAppearing warns the user and leaves the page.
                    this.BindingContext = this;
                }
            }
            catch (Exception ex)
            {
                // methodName receives the declaring type's name. The error is logged with this
                // page's type name, message, stack trace and inner exception text, and is not
                // rethrown, so the page still opens with whatever state was set before the
                // failure.
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Builds a sort key in which every run of digits is left-padded with zeros to ten
        /// characters, so numbers compare by value. For example, "Type 10" becomes "Type
        /// 0000000010" and "Type 5" becomes "Type 0000000005", so 5 sorts before 10, whereas the
        /// raw strings put "10" first. A run longer than ten digits is left unchanged.
        /// </summary>
        public static string PadNumbers(string input)
        {
            // Decimals are padded part by part: "2.5" becomes "0000000002.0000000005".
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes the cart page onto the navigation stack; returning from it raises
            // OnAppearing, which recounts the badge.
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        //picker ProductName selection event
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The picker that raised the event supplies the choice. A null SelectedItem leaves
                // every list and frame as it was.
                var selectedOption = (sender as Picker).SelectedItem;
                //Checking if the selected Option is Null
                if (selectedOption != null)
                {
                    //Filtered Capacitors Model List of the same selected Product;
                    filteredCapacitorsModel = lstCapacitorsModel.Where(s => s.Product.Equals(selectedOption)).ToList();

                    // lstCount_PropertyChanged reads this count text to choose between "Explore"
                    // and "Add to Cart".
                    this.lstCount.Text = filteredCapacitorsModel.Count.ToString();

                    //Binding the Type from the relative Product
                    this.lstType = filteredCapacitorsModel.Select(s => s.Type).
                        OrderBy(s => PadNumbers(s)).
                        Distinct().
                        ToList();

                    // The Type picker becomes visible only when the chosen product has at least
                    // one type.
                    if (this.lstType != null && lstType.Count > 0)
                    {
                        ///Visible the List
                        FrameType.IsVisible = true;
                        //Injecting the Data into picker Xaml
                        this.xType.ItemsSource = this.lstType;

                    }
                    //Default Value of nontested Product
                    this.FrameRating.IsVisible = false;
                    // The lower stages and the result card are hidden, because any earlier rating
                    // or voltage choice belonged to the previous product.
                    this.FrameVoltage.IsVisible = false;
                    this.xRecommedProduct.IsVisible = false;
                    this.FrameMCD.IsVisible = false;
                    // Assigning the only type selects it, which raises xType_SelectedIndexChanged
                    // and continues the cascade without a tap. With two or more types, the user
                    // must pick one.
                    if (lstType.Count == 1)
                    {
                        //If Type only one then SelectedIndex Else Default
                        this.xType.SelectedItem = lstType.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        //picker Type selection event
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Rows are filtered from the full set on both the type and the product picker's
                // current item, so a type name shared by two products only yields rows of the
                // chosen product.
                var selectedOption = (sender as Picker).SelectedItem;
                //Filtering list based on the Dropdown value selection
                if (selectedOption != null)
                {
                    //Checking if the selected Option is Null
                    //Filtered Capacitors Model List of the same selected Product using LinqQuery
                    filteredCapacitorsModel = lstCapacitorsModel.Where(s => s.Type.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    //Display count after filtering
                    this.lstCount.Text = filteredCapacitorsModel.Count.ToString();

                    //Binding Rating from relative Type and Product
                    this.lstRating = filteredCapacitorsModel.Select(s => s.Rating).
                        OrderBy(s => PadNumbers(s)).
                        Distinct().
                        ToList();

                    // The Rating picker appears only when the narrowed rows supply at least one
                    // rating.
                    if (this.lstRating != null && lstRating.Count > 0)
                    {
                        //Visible the List
                        FrameRating.IsVisible = true;
                        //Injecting the Data into picker Xaml
                        this.xRating.ItemsSource = this.lstRating;

                    }
                    //Default Value of nontested Voltage
                    this.FrameVoltage.IsVisible = false;
                    // The voltage stage and the card are reset, because they depended on the
                    // previous type.
                    this.xRecommedProduct.IsVisible = false;
                    this.FrameMCD.IsVisible = false;


                    // A single rating is selected automatically, which raises
                    // xRating_SelectedIndexChanged in turn.
                    if (lstRating.Count == 1)
                    {
                        //If Rating only one then SelectedIndex Else Default
                        this.xRating.SelectedItem = lstRating.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        //picker Rating selection event 
        private void xRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each condition compares against a picker's current SelectedItem, so all three
                // earlier choices must still be set for any row to match.
                var selectedOption = (sender as Picker).SelectedItem;
                //Checking if the selected Option is Null
                if (selectedOption != null)
                {
                    //Filtered Capacitors Model List of the same selected Product and Type using LinqQuary
                    filteredCapacitorsModel = lstCapacitorsModel.Where(s => s.Rating.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    //Display count after filtering
                    this.lstCount.Text = filteredCapacitorsModel.Count.ToString();

                    //Binding Voltage from relative Rating , Type and Product
                    this.lstVoltage = filteredCapacitorsModel.Select(s => s.Voltage).
                        OrderBy(s => PadNumbers(s)).
                        Distinct().
                        ToList();

                    // The Voltage picker appears only when the narrowed rows supply at least one
                    // voltage.
                    if (this.lstVoltage != null && lstVoltage.Count > 0)
                    {
                        //Visible the List
                        FrameVoltage.IsVisible = true;
                        //Injecting the Data into picker Xaml
                        this.xVoltage.ItemsSource = this.lstVoltage;
                    }

                    //Default Value of nontested Capacitors
                    this.xRecommedProduct.IsVisible = false;
                    // The card stays hidden until a voltage choice resolves the selection.
                    this.FrameMCD.IsVisible = false;

                    // A single voltage is selected automatically, which raises
                    // xVoltage_SelectedIndexChanged and can show the card immediately.
                    if (lstVoltage.Count == 1)
                    {
                        //If Rating only one then SelectedIndex Else Default
                        this.xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        //picker Voltage selection event        
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other picker handlers, the null check here sits outside the try block.
            var selectedOption = (sender as Picker).SelectedItem;
            //Checking if the selected Option is Null
            if (selectedOption != null)
            {
                try
                {
                    //Filtered Capacitors Model List of the same selected Product, Type and Rating using LinqQuary
                    filteredCapacitorsModel = lstCapacitorsModel.Where(s => s.Voltage.Equals(xVoltage.SelectedItem) && s.Rating.Equals(xRating.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    //Display count after filtering
                    this.lstCount.Text = filteredCapacitorsModel.Count().ToString();
                    //Radiobutton Card Load
                    if (filteredCapacitorsModel.Count() == 1)
                    {
                        // Exactly one row matches all four choices here, so its Description, MRP,
                        // CATNO and Features fields fill the card.
                        var filteredItem = filteredCapacitorsModel.FirstOrDefault();

                        xDescription.Text = filteredItem.Description;
                        xMRP.Text = filteredItem.MRP.ToString();
                        xCATNO.Text = filteredItem.CATNO;
                        xFeatures.Text = filteredItem.Features;

                        // The card and the recommended-product area are shown together, and every
                        // earlier picker handler hides both together.
                        this.FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;

                        // Records the viewed row's CATNO under "Agri Products" and "Capacitors";
                        // this runs each time the voltage choice resolves to a single row.
                        UserBrowsingData.FillData(filteredItem.CATNO, "Agri Products", "Capacitors", null);

                    }
                    else
                    {
                        //If There is no card to show
                        this.FrameMCD.IsVisible = false;
                        // With zero or several matches the card is hidden, and the count label
                        // shows how many rows remain.
                        this.xRecommedProduct.IsVisible = false;

                    }
                }
                catch (Exception ex)
                {
                    var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        //Explore Click
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text doubles as the mode: "Explore" unless the count reads exactly
                // "1", in which case it is "Add to Cart", as set in lstCount_PropertyChanged.
                if (LabelText.Text == "Explore")
                {
                    // This local list shadows the lstcart field, so exploring never changes the
                    // cart snapshot used for the badge.
                    List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
                    CommonUtlity.Cart cart = null;
                    foreach (var item in filteredCapacitorsModel)
                    {
                        cart = new CommonUtlity.Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "Capacitors";
                        cart.Family = "Agri Products";

                        // Every explored row gets the same quantity, parsed from the stepper's
                        // label. Text that is not a whole number throws, and the catch below logs
                        // it.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(cart);

                    }
                    // The rows are handed to the shared explore page with an empty second
                    // argument; nothing is written to the cart here.
                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Shows the add-to-cart popup, then dims and disables the main layout until
                    // Cancel or a successful add restores it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        //Binding the lable anchord for Char Presenting click event
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // Only the exact text "1" counts as a single result. "0", "12" or an empty
                    // label all give "Explore", so a filter with no matches still shows Explore
                    // over an empty list.
                    if (lstCount.Text == "1")
                    {
                        LabelText.Text = "Add to Cart";
                        LabelText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                    }
                    else
                    {
                        LabelText.Text = "Explore";
                        LabelText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                        LabelText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        //Capacitors Select Items through List view event
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Marks the name as picked from the list and copies it into the entry. Setting the
            // text raises ProjectSelectEntry_TextChanged, which finds an exact match and returns
            // early, so the list stays hidden.
            this.isSelectedfromProjectList = true;
            this.ProjectSelectEntry.Text = e.Item.ToString();
            this.ProjectNameList.IsVisible = false;
        }

        //Capacitors search functionality through hit and trial method
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Suggestions work only when the constructor loaded names, which happens only when the
            // cart had entries.
            if (lstStrProjectName != null)
            {
                List<string> filteredname = new List<string>();
                // Both checks ignore case. With names "Alpha" and "Beta Site", typing "a" matches
                // both by Contains and shows them. Typing "ALPHA" is an exact match, so the method
                // returns before touching the list or the error label.
                var exist = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                filteredname = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (exist > 0)
                {
                    return;
                }

                // Matching names replace the list's items and the list is shown; with no match the
                // list hides, and the typed name is simply kept as free text.
                if (filteredname.Count() > 0)
                {
                    this.ProjectNameList.IsVisible = true;
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.ItemsSource = filteredname;
                }
                else
                {
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.IsVisible = false;
                }
                // Empty text is contained in every name, so the branch above has just shown the
                // whole list. This check hides the list again and shows the error label instead.
                if (ProjectSelectEntry.Text == "")
                {
                    this.errorProjectSelectEntry.IsVisible = true;
                    this.ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                // With no loaded names the entry accepts free text and no suggestion list appears.
                this.errorProjectSelectEntry.IsVisible = false;
            }

        }
        // Event Handler for Proj ect Selection Section
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Mirrors ProjectSelectEntry_TextChanged for section names, with the same
            // case-insensitive exact-match early return and the same empty-text handling.
            if (lstStrSectionName != null)
            {
                List<string> filteredname = new List<string>();
                var exist = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                filteredname = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (exist > 0)
                {
                    return;
                }

                if (filteredname.Count() > 0)
                {
                    this.SectionNameList.ItemsSource = filteredname;
                    this.SectionNameList.IsVisible = true;
                    this.errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    this.errorSelectionSelectEntry.IsVisible = false;
                    this.SectionNameList.IsVisible = false;
                }
                // As with projects, empty text first shows every section, then this check hides
                // the list and shows the error.
                if (SelectSectionEntry.Text == "")
                {
                    this.errorSelectionSelectEntry.IsVisible = true;
                    this.SectionNameList.IsVisible = false;
                    return;
                }

            }
            else
            {
                this.errorSelectionSelectEntry.IsVisible = false;
            }
        }
        //Capacitors Select project Section event
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the entry text raises SelectSectionEntry_TextChanged, which returns early on
            // the exact match, so the list stays hidden.
            this.isSelectedfromSectionList = true;
            this.SelectSectionEntry.Text = e.Item.ToString();
            this.SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Set to true when a name is tapped in the project or section suggestion list.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        //Capacitors Add to Cart click event
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written unless ValidateFieldsInput accepts the project, section and
                // discount. On failure, its error labels stay visible and the popup stays open.
                if (ValidateFieldsInput() == true)
                {

                    CommonUtlity.Cart cart = new CommonUtlity.Cart();
                    // Duplicate detection considers only entries whose status is false, so a
                    // matching entry with status true does not block a new add.
                    List<CommonUtlity.Cart> Cartlist = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // The popup is reachable only when the count reads "1", so the first filtered
                    // row is the single matching capacitor.
                    var objCatNo = filteredCapacitorsModel.FirstOrDefault().CATNO;
                    // An entry counts as a duplicate only when CATNO, project and section all
                    // match exactly, case included. For example, an item saved under project "P"
                    // and section "S1" blocks another add to "P"/"S1" but not to "P"/"S2".
                    var foundItem = Cartlist.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {

                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");

                    }
                    else
                    {
                        // Each filtered row is copied into the cart object with the popup's
                        // project and section, stamped with the current time, and written through
                        // AddToCart; status and IsSavedToServer start false.
                        foreach (var item in filteredCapacitorsModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "Capacitors";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Agri Products";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.status = false;
                            cart.IsSavedToServer = false;
                            // Quantity comes from the stepper's label text, which
                            // StepperQty_ValueChanged keeps in step with the stepper.
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount field leaves DiscountPercentage as the Cart object
                            // has it; otherwise the text, already checked by validation, is parsed
                            // as a double.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);

                        }
                        // Closes the overlay and re-enables the main layout at 0.9 opacity,
                        // whereas Cancel restores opacity 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is reloaded so the badge includes the new entry: three entries
                        // with status false before the add make the badge read 4.
                        lstcart = objCartDB.GetCartlist().ToList();
                        var badgeCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            // The badge is set on the first toolbar item, and only when the page
                            // has one.
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", badgeCount), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                    }

                }
            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        //ValidateField for add to cart
        public bool ValidateFieldsInput()
        {
            // Checks run in a fixed order and stop at the first failure, so at most one of the
            // project and section errors is shown at a time. Both empty and null text fail.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                this.errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                this.errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue < 0 || discountValue >= 100)
            {
                // discountValue comes from xDiscount_TextChanged: -1 for non-numeric text, 0 for
                // an empty field, otherwise the parsed number. So "abc" or "100" fails here, while
                // "" or "12.5" passes.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            else if (xDiscount.Text != null)
            {
                // Reached only when the discount lies from 0 up to but not including 100; text
                // containing a minus sign or a comma is still refused here.
                if (xDiscount.Text.Contains("-") || xDiscount.Text.Contains(","))
                {
                    errorDiscountLabel.IsVisible = true;
                    return false;
                }
            }
            // On success all three error labels are cleared.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        protected override void OnAppearing()
        {
            try
            {
                // With no capacitor rows the page shows a warning and pops itself. Any exception
                // here is swallowed without logging.
                if (lstCapacitorsModel == null || lstCapacitorsModel.Count == 0)
                {
                    //This Case is Going to is usually rarely occur and hardly any chance to Occur This Error
                    DisplayAlert("Warning", "No Data in Capacitors", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    // With rows present, the only work on appearing is refreshing the cart badge.
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {

            }

        }
        public void UpdatSelectionView()
        {
            //Getting the Cart count and Featching to thee Chart Badge
            lstcart = objCartDB.GetCartlist().ToList();
            // Only cart entries whose status is false are counted in the badge.
            var badgeCount = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Pauses the calling thread for 300 milliseconds before setting the badge on the
                // first toolbar item.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", badgeCount), Color.DarkRed, Color.White);
            }

        }

        //Popup Window Cancel Click Event
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the overlay and popup and restores full opacity. The entered project, section,
            // quantity and discount are kept for the next time the popup opens.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        //Value Changed event for updating increment or decrement the Quantity for Add to cart
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label holds the stepper value as text, which Explore and Add to Cart parse back
            // with Convert.ToInt32; a value of 3 gives "3".
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Last discount parsed by xDiscount_TextChanged and read by ValidateFieldsInput; -1 marks
        /// text that is not a number.
        /// </summary>
        public decimal discountValue;
        //Logic inside for updating the discount percentage
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is a single number matches. Other
                // text marks the discount invalid so validation refuses the add.
                Regex regex = new Regex(@"^-?\d+(?:\.\d+)?$");
                var isNumeric = regex.IsMatch(xDiscount.Text);
                // The match result is used only for non-empty text. Empty text resets
                // discountValue to 0, which is the same as no discount.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // "7.5" gives 7.5 and hides the error. "150" parses but shows the error,
                        // because the accepted range is 0 up to but not including 100.
                        this.discountValue = Convert.ToDecimal(xDiscount.Text);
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
                        // -1 lies outside the accepted range, so ValidateFieldsInput refuses the
                        // add until the text is corrected.
                        this.discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Clearing the field removes any earlier error, so the add can go ahead
                    // without a discount.
                    this.discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }

            }
            catch (Exception ex)
            {
                var methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


    }
}
