#pragma warning restore CS1591
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.FDP;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using CyleRa.CommonUtlity.BrowsingData;
using MeldaNix.ViewModels;


namespace CyleRa.View.Selection.FDP
{
    /// <summary>
    /// Loads List of Modular Contactor from the Database
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Modular_ContactorView : ContentPage
    {
        public List<string> lststrModularContactorRating { get; set; }
        public List<string> lststrNumberofNO_NC_Contacts { get; set; }
        public List<string> lststrFamily { get; set; }
        public List<ModularContactor> filteredModularContactorList = new List<ModularContactor>();
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        List<ModularContactor> lstModularContactor = new List<ModularContactor>();
        ModularContactorDB objModularContactorDB = new ModularContactorDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="Modular_ContactorView"/> class.
        /// </summary>
        public Modular_ContactorView()
        {
            InitializeComponent();
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            FramePopup.WidthRequest = App.Screen_Width * 0.8;
            FramePopup.HeightRequest = App.Screen_Height * 0.6;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            // Every picker below is filled from this one in-memory list, so the database is read
            // once per page instance.
            lstModularContactor = objModularContactorDB.GetModularContactorList().ToList(); //To fetch  data from the database 
            // The list is sorted before Distinct, so ratings come out in numeric order. With
            // PadNumbers, "9" becomes "0000000009" and "16" becomes "0000000016", so 9 sorts ahead
            // of 16 instead of after it.
            lststrModularContactorRating =
            lstModularContactor.Select(s => s.ModularContactorRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            if (lststrModularContactorRating != null && lststrModularContactorRating.Count > 0)
            {
                xModularContactorRating.ItemsSource = lststrModularContactorRating;
            }
            // With only one rating, selecting it raises SelectedIndexChanged, which fills the next
            // picker. That picker can auto-select in turn, so a single-path catalogue reaches the
            // product with no user input.
            if (lststrModularContactorRating.Count == 1)
            {
                xModularContactorRating.SelectedItem = lststrModularContactorRating.FirstOrDefault();
            }
            // Until a rating is chosen, Explore works on the whole catalogue.
            filteredModularContactorList = lstModularContactor;
            // Setting this text raises lstCount_PropertyChanged. A count of "1" turns the bottom
            // bar into "Add to Cart"; any other count leaves it as "Explore".
            lstCount.Text = lstModularContactor.Count.ToString();

            #region Populating Project and Section name.
            // Suggestion lists are built only when the cart already holds rows. Otherwise
            // lstStrProjectName and lstStrSectionName stay null, and the entry handlers skip all
            // suggestion and error handling.
            lstcart = objCartDB.GetCartlist().ToList();
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = this.objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Names come from every cart row, whatever its status.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Names from the cart and from the selection table are merged, then deduplicated,
                // so a name found in both shows up once.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            #endregion
        }
        /// <summary>
        /// Event is to place zero's before the number string so that it can be sorted according to numeric
        /// </summary>
        /// <returns>The numbers.</returns>
        /// <param name="input">Input.</param>
        /// For example: 15b turns into 0000000015b
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Carts the icon clicked.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be throw's by the called methods</exception>
        /// <remarks>this event is to Navigate to the populate the cart view</remarks>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// xs the modular contactor rating selected index changed.
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <remarks>
        /// When this event is trigerred It calls other events to bind list of Modular elements to the picker or visualise of the modular contactor
        /// </remarks>
        private void xModularContactorRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // SelectedItem is an object. string.Equals(object) still compares by value,
                    // because the picker holds strings from the same list.
                    filteredModularContactorList = lstModularContactor.Where(s => s.ModularContactorRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredModularContactorList.Count().ToString();

                    lststrNumberofNO_NC_Contacts =
                        filteredModularContactorList.Select(s => s.NumberOfNo_NCContacts).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrNumberofNO_NC_Contacts != null && lststrNumberofNO_NC_Contacts.Count > 0)
                    {
                        xNoOfNO_NCContacts.ItemsSource = lststrNumberofNO_NC_Contacts;

                        // A new rating makes any family or product shown below it stale, so those
                        // frames are hidden until the next picker is chosen again.
                        FrameNoOfNO_NCContacts.IsVisible = true;
                        FrameFamily.IsVisible = false;//clear previous selection
                        FrameMCD.IsVisible = false;//clear previous selection
                        FrameRecommedProduct.IsVisible = false;

                        // Auto-selecting the only option fires the next handler straight away,
                        // continuing the cascade.
                        if (lststrNumberofNO_NC_Contacts.Count == 1)
                        {
                            xNoOfNO_NCContacts.SelectedItem = lststrNumberofNO_NC_Contacts.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// xs the no of NC contacts selected index changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <param name="e">EventArgs</param>
        /// <remarks>this is to populate list of family's to be populated in Picker(ddl) of the modular Contactor</remarks>
        private void xNoOfNO_NCContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter restarts from the full list and reapplies the rating picker's
                    // current value, because filteredModularContactorList was already narrowed by
                    // the previous step.
                    filteredModularContactorList = lstModularContactor.Where(s => s.ModularContactorRating.Equals(xModularContactorRating.SelectedItem) && s.NumberOfNo_NCContacts.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredModularContactorList.Count().ToString();

                    lststrFamily =
                        filteredModularContactorList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;

                        FrameFamily.IsVisible = true;
                        // Picking a new contact count hides the product details until a family is
                        // picked again.
                        FrameMCD.IsVisible = false;//clear previous selection
                        FrameRecommedProduct.IsVisible = false;

                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Xes the family selected index changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <remarks>
        /// When Event is triggered the list of modular Contactors which have a parameter of 
        /// modular contator rating and numberOf NO/NC contacts and family should either display the
        /// information of the modular elements or visual the same information of the product by following pages.
        /// </remarks>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three picker values are matched at once, so the result is always a
                    // subset of the rating and contact filters.
                    filteredModularContactorList = lstModularContactor.Where(s => s.ModularContactorRating.Equals(xModularContactorRating.SelectedItem)
                    && s.NumberOfNo_NCContacts.Equals(xNoOfNO_NCContacts.SelectedItem)
                    && s.Family.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredModularContactorList.Count().ToString();

                    // Details are shown only for an exact single match. If more than one row
                    // shares all three values, the details stay hidden and the bar keeps showing
                    // Explore with that count.
                    if (filteredModularContactorList.Count == 1)
                    {
                        ModularContactor modobj = filteredModularContactorList.FirstOrDefault();

                        xMRP.Text = modobj.MRP;
                        xDescription.Text = modobj.Description;
                        xCATNO.Text = modobj.CATNO;
                        // TrimEnd removes trailing whitespace or newlines, so the Features label
                        // does not end in blank lines.
                        xFeatures.Text = modobj.Features.TrimEnd();

                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;

                        // Browsing is recorded only when a single product is resolved and shown.
                        UserBrowsingData.FillData(modobj.CATNO, "FDP", "Modular Contactor", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                    }
                   
                }
            }
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }

        /// <summary>
        /// Event to handle the explore and compare tapped.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <remarks>
        /// When the label reads Explore, the filtered items are passed on to the explore page;
        /// otherwise the popup for adding the item to the cart is shown.
        /// </remarks>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text is set by lstCount_PropertyChanged. This comparison must match
                // that literal exactly, or every tap would open the cart popup.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objcart = null;
                    foreach (var item in filteredModularContactorList)
                    {
                        // A new Cart is made per item. Reusing one instance would leave the list
                        // holding the same object several times, each carrying the last item's
                        // values.
                        objcart = new Cart();//Added bcoz orelse item will overwrite each time this functions is clickked.
                        objcart.CATNO = item.CATNO;
                        objcart.Description = item.Description;
                        objcart.MRP = item.MRP;
                        objcart.Features = item.Features;
                        objcart.SubFamily = "Modular Contactor";
                        objcart.Family = "FDP";
                        // QuantityLabel mirrors the stepper, which is limited to 1–199 and starts
                        // at "1", so the parse always sees a whole number.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objcart);
                    }
                    // The filtered matches are passed as Cart objects so the shared explore page
                    // can compare them.
                    Navigation.PushAsync(new SharedExploreItems(lstCart, "ReactorView"));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    // The main form is disabled and dimmed so taps go only to the popup until Ok
                    // or Cancel closes it.
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Projects the name list item tapped.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <remarks>This event is used to select the project and selection name and this 
        /// module is  contain is same in modular contactor, reactor, soft starter and capacitor</remarks>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Projects the select entry text changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <remarks>This event in contained in modular contactor, reactor, soft starter and capacitor productviews</remarks>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> filteredProjNames = new List<string>();

                // A case-insensitive exact match returns early. Because of this, choosing a
                // suggestion (which sets the entry text) does not reopen the list it just closed.
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                // Suggestions are case-insensitive substring matches. For example, "lin" finds
                // "Line 2".
                filteredProjNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                if (count > 0)
                {
                    return;
                }
                else if (filteredProjNames.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filteredProjNames;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // An empty entry always shows the error and hides suggestions, even when the
                // filter matched every name.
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
        /// Selects the section entry text changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <remarks>This event module is contained in same in modular contactor, reactor, soft starter and capacitor product productviews
        /// if the project name or selection name has the string appended in it . then the project name and selection name suggestions will be displayed.
        /// </remarks>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> filteredSectNames = new List<string>();

                // Same rule as for projects: an exact case-insensitive match ends the handler,
                // leaving the tapped suggestion closed.
                int count1 = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                filteredSectNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                if (count1 > 0)
                {
                    return;
                }
                else if (filteredSectNames.Count() > 0)
                {
                    SectionNameList.ItemsSource = filteredSectNames;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // Clearing the section entry shows its error and hides the suggestion list.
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
        /// Sections the name list item tapped.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <remarks>This event is contained in modular contactor, reactor, soft starter and capacitor productviews</remarks>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Stepper quantities the value changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <remarks>This event is contained in modular contactor, reactor, soft starter and capacitor productviews</remarks>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label holds the quantity that Explore and Add to Cart read, so it must stay in
            // step with the stepper.
            QuantityLabel.Text = e.NewValue.ToString();

        }

        /// <summary>
        /// Xes the discount text changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <remarks>This event is contained in modular contactor, reactor, soft starter and capacitor productviews</remarks>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var isNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // An empty entry clears the error and resets discountValue to 0; text that is not
                // a number sets it to -1.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumber)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The allowed range includes 0 but excludes 100. For example, 99.5 is
                        // accepted and 100 shows the error.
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
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Btnokays the add to cart clicked.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        /// <exception cref="Exception">This can be be throw's by the called methods</exception>
        /// <remarks>This event is contained in modular contactor, reactor, soft starter and capacitor productviews</remarks>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only pending rows (status false) count as duplicates, so an item already in
                    // a settled cart can be added again.
                    List<Cart> lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the count is 1, so the first entry is the single
                    // matched product.
                    string objCatNo = filteredModularContactorList.FirstOrDefault().CATNO;

                    // A duplicate is the same CATNO under the same project and section names,
                    // compared case-sensitively. The same product under another section is
                    // allowed.
                    if (lstPendingCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart instance is filled and saved on each pass. With the single
                        // match reached here, exactly one row is added.
                        foreach (var item in filteredModularContactorList)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Modular Contactor";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // With no discount text, DiscountPercentage keeps the Cart default.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                // The text saved here is parsed again as a double.
                                // ValidateFieldsInput checked only the decimal parsed by
                                // xDiscount_TextChanged.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        // The cart is re-read after saving, so the badge includes the row just
                        // added.
                        lstcart = objCartDB.GetCartlist().ToList();

                        // The badge shows only pending rows (status false).
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge service is called only when the toolbar has its cart item,
                        // because First() would throw on an empty collection.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
                        };
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception exception)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, exception.Message, exception.StackTrace, Convert.ToString(exception.InnerException));
            }
        }
        /// <summary>
        /// Btns the cancel clicked.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        
        /// <summary>
        /// Lsts the count property changed.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventArgs of the event</param>
        private void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // The count label drives the bar's action. Only a single match can be added to the
                // cart.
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
        /// Validates the fields input.
        /// </summary>
        /// <returns><c>true</c>, if fields input was validated, <c>false</c> otherwise.</returns>
        /// <remarks>
        /// This event checks for the validation of each of the fields.
        /// this event is contained in modular contactor, reactor, soft starter and capacitor productviews
        /// </remarks>
        public bool ValidateFieldsInput()
        {
            // Checks run in the order project, section, discount, and only the first failing
            // field's error is shown.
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
        ///     Invoked when the Page becomes visible.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // With no catalogue data the page cannot narrow anything, so it warns and leaves.
                if (lstModularContactor == null || lstModularContactor.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Modular Contactor", "Ok");
                    // The alert is not awaited, so the pop runs while the alert is still showing.
                    Navigation.PopAsync();
                }
                else
                {
                    // This runs on every appearance, so the badge picks up cart changes made on
                    // pages pushed from here.
                    this.UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Updats the selection view.
        /// </summary>
        /// <remarks>This event updats the list of the cart on the toolbar</remarks>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();

            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // The 300 ms pause blocks the UI thread before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            };
        }
    }
}
