/*
 * Drives a cascading contactor picker page: the constructor loads every contactor row once, and
 * each picker's change handler filters that full list by all choices made so far, fills the next
 * picker and hides the later ones, in the order groups, auxiliary contact, AC/DC, coil voltage,
 * sub family. A picker with a single option is selected in code, which raises its own change
 * handler and so walks the cascade forward without user input. The match count in lstCount
 * switches the action label between Explore, which opens a list of all matches, and Add to Cart,
 * which opens a popup. That popup gathers project, section, quantity and discount, validates them
 * and writes a cart row. The cart badge count is refreshed whenever the page appears and after
 * each add.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.ControlGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear.Contactors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlContactorsView : ContentPage
    {
        /// <summary>
        /// Option lists for the pickers; each is rebuilt from the current matches when the picker
        /// before it changes, except the groups list, which is built once in the constructor.
        /// </summary>
        public List<string> lststrGroups { get; set; }
        public List<string> lststrPoles { get; set; }
        public List<string> lststrAuxiliary_Contact { get; set; }
        public List<string> lststrAC_DC { get; set; }
        public List<string> lststrCoil_Voltage { get; set; }
        public List<string> lststrSubFamily { get; set; }
        /// <summary>
        /// Last discount parsed from the discount box, or 0 when the box is empty; it can hold an
        /// out-of-range value, which ValidateFieldsInput then rejects.
        /// </summary>
        public decimal discountValue;
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set to true when a name is tapped in the matching suggestion list; nothing on this page
        /// clears them.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Holds the only group when the whole table has exactly one group, otherwise stays null;
        /// exposed through the page's binding context.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Rows matching the current picker choices; count label, explore list and cart add all
        /// read it, and each handler replaces it with a new list rather than changing it in place.
        /// </summary>
        public List<ControlContactors> filteredControlContactorsList = new List<ControlContactors>();
        /// <summary>
        /// Full contactor table, loaded once in the constructor; every filter starts again from it,
        /// so changing an earlier picker does not depend on earlier filter results.
        /// </summary>
        List<ControlContactors> lstControlContactors = new List<ControlContactors>();
        ControlContactorsDB objControlContactorsDB = new ControlContactorsDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cached cart rows, reloaded from the database before each badge count.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();

        public ControlContactorsView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen, e.g. a screen 800 units high gives the submit bar
            // 56 and the popup 400.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .80;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * .50;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .20;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * .20;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * .50;
            ProjectNameList.HeightRequest = App.Screen_Height * .50;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * .20;
            LabelText.WidthRequest = App.Screen_Width * .7;
            // Loads the table before any picker exists, so OnAppearing can check it for emptiness.
            lstControlContactors = objControlContactorsDB.GetControlContactorsList().ToList();
            // Groups are sorted by their zero-padded form so numbers inside them order by value
            // rather than by text.
            this.lststrGroups = lstControlContactors.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrGroups.Count == 1)
            {
                SingleItem = lststrGroups.FirstOrDefault();
            }
            // Until a group is chosen the filtered list is the same list object as the full table,
            // so the count and Explore cover every row.
            filteredControlContactorsList = lstControlContactors;
            // Setting this text also drives lstCount_PropertyChanged, which chooses between
            // Explore and Add to Cart.
            lstCount.Text = lstControlContactors.Count.ToString();


            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section suggestions are built only when the cart already has rows; with
            // an empty cart both name lists stay null and the text-changed handlers skip
            // suggestion filtering.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Names already used in the cart are merged with names from the price-list
                // selection table; the Distinct after each AddRange removes names found in both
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
            // Binding to the page itself lets the XAML read public properties such as the option
            // lists and SingleItem.
            this.BindingContext = this;
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters so plain string ordering follows numeric
        /// value: "9A" becomes "0000000009A" and "12A" becomes "0000000012A", so 9A sorts before
        /// 12A. Runs longer than ten digits are left as they are, and a null input makes
        /// Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        #region Dropdownlist

        /// <summary>
        /// First step of the cascade: filters by group alone, then shows the auxiliary contact
        /// picker and hides every later frame and the product detail.
        /// </summary>
        void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker is cleared, in which case nothing is
                // filtered.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // String.Equals with an object argument matches only when the selected item is
                    // a string of the same value.
                    filteredControlContactorsList = lstControlContactors.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlContactorsList.Count().ToString();
                    #region AuxiliaryContact

                    lststrAuxiliary_Contact = filteredControlContactorsList.Select(s => s.Auxiliary_Contact).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrAuxiliary_Contact != null && lststrAuxiliary_Contact.Count > 0)
                    {
                        xAuxiliaryContact.ItemsSource = lststrAuxiliary_Contact;
                        FrameAuxiliaryContact.IsVisible = true;
                        FrameAC_DC.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameSubFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one group in the table the group picker is hidden, since it
                        // offers no choice.
                        if (lststrGroups.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }
                        // Selecting the single option here raises
                        // xAuxiliaryContact_SelectedIndexChanged, carrying the cascade on
                        // automatically.
                        if (lststrAuxiliary_Contact.Count == 1)
                        {
                            xAuxiliaryContact.SelectedItem = lststrAuxiliary_Contact.FirstOrDefault();
                        }
                    }
                    #endregion AuxiliaryContact
                }
            }
            catch (Exception ex)
            {
                // DeclaringType.Name gives the class name, so the first two logged values both
                // name this page; the exception is logged and the page stays as it was.
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Second step: filters by the group picker's current item and the chosen auxiliary
        /// contact, fills AC/DC and hides coil voltage, sub family and product detail.
        /// </summary>
        void xAuxiliaryContact_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                if (selectedOption != null)
                {
                    // Earlier choices are read back from the pickers themselves, so each step
                    // depends on those pickers still holding their selections.
                    filteredControlContactorsList = lstControlContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Auxiliary_Contact.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlContactorsList.Count().ToString();

                    #region Auxiliary

                    lststrAC_DC = filteredControlContactorsList.Select(s => s.AC_DC).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrAC_DC != null && lststrAC_DC.Count > 0)
                    {
                        xAC_DC.ItemsSource = lststrAC_DC;
                        FrameAC_DC.IsVisible = true;
                        FrameCoilVoltage.IsVisible = false;
                        FrameSubFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single AC/DC option is selected in code, which raises
                        // xAC_DC_SelectedIndexChanged.
                        if (lststrAC_DC.Count == 1)
                        {
                            xAC_DC.SelectedItem = lststrAC_DC.FirstOrDefault();
                        }
                    }

                    #endregion Auxiliary
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step: adds the AC/DC choice to the filter, fills coil voltage and hides the sub
        /// family and detail frames.
        /// </summary>
        void xAC_DC_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlContactorsList = lstControlContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Auxiliary_Contact.Equals(xAuxiliaryContact.SelectedItem) && s.AC_DC.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlContactorsList.Count().ToString();
                    #region CoilVoltage

                    lststrCoil_Voltage = filteredControlContactorsList.Select(s => s.Coil_Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrCoil_Voltage != null && lststrCoil_Voltage.Count > 0)
                    {
                        xCoilVoltage.ItemsSource = lststrCoil_Voltage;
                        FrameCoilVoltage.IsVisible = true;
                        FrameSubFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // One coil voltage option selects itself and triggers the sub family step.
                        if (lststrCoil_Voltage.Count == 1)
                        {
                            xCoilVoltage.SelectedItem = lststrCoil_Voltage.FirstOrDefault();
                        }
                    }

                    #endregion CoilVoltage
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Fourth step: adds coil voltage to the filter and fills the sub family picker, the last
        /// picker in the cascade.
        /// </summary>
        void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlContactorsList = lstControlContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Auxiliary_Contact.Equals(xAuxiliaryContact.SelectedItem) && s.AC_DC.Equals(xAC_DC.SelectedItem) && s.Coil_Voltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlContactorsList.Count().ToString();
                    #region SubFamily

                    lststrSubFamily = filteredControlContactorsList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // One sub family option selects itself and triggers the final step, which
                        // can show the product.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }

                    #endregion SubFamily
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final step: filters on all five choices and shows product detail only when exactly one
        /// row remains.
        /// </summary>
        void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlContactorsList = lstControlContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Auxiliary_Contact.Equals(xAuxiliaryContact.SelectedItem) && s.AC_DC.Equals(xAC_DC.SelectedItem) && s.Coil_Voltage.Equals(xCoilVoltage.SelectedItem) && s.SubFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlContactorsList.Count().ToString();
                    // With exactly one match the row's catalogue number, description, price and
                    // features are shown, and the view is recorded as browsing history for the
                    // Control Contactors category.
                    if (filteredControlContactorsList.Count == 1)
                    {
                        var controlContactor = filteredControlContactorsList.FirstOrDefault();
                        xCATNO.Text = controlContactor.CATNO;
                        xDescription.Text = controlContactor.Description;
                        xMRP.Text = controlContactor.MRP.ToString();
                        FrameMCD.IsVisible = true;
                        xFeatures.Text = controlContactor.Features;
                        xRecommedProduct.IsVisible = true;
                        UserBrowsingData.FillData(controlContactor.CATNO, "ControlGear", "Contactors", "Control Contactors");
                    }
                    else
                    {
                        // Several or no matches hide the detail; the count label then reads other
                        // than "1", so the action becomes Explore.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #endregion Dropdownlist

        /// <summary>
        /// The action label decides the path: Explore builds a cart-shaped list of every current
        /// match and opens the shared explore page, while Add to Cart opens the popup and dims and
        /// disables the page beneath it.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    var exploreList = new List<Cart>();
                    Cart cart = null;
                    foreach (ControlContactors obj in filteredControlContactorsList)
                    {
                        cart = new Cart();
                        cart.CATNO = obj.CATNO;
                        cart.Description = obj.Description;
                        cart.MRP = obj.MRP;
                        cart.Features = obj.Features;
                        cart.SubFamily = "Contactors";
                        cart.Family = "Controlgear";
                        // Convert.ToInt32 returns 0 for null text and throws on non-numeric text,
                        // which the catch below logs.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        exploreList.Add(cart);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(exploreList, "Control Contactors"));
                }
                else
                {
                    // The popup stays open until Cancel or a successful add hides it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = .1;
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        #region Popup utilities

        /// <summary>
        /// Tapping a suggestion writes it into the entry, which raises
        /// ProjectSelectEntry_TextChanged; that handler finds an exact match and returns early, so
        /// the list hidden here stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Case-insensitive suggestions for the project entry. Typing "pro" against the names
        /// "Project A" and "Plant" shows only "Project A"; typing "project a" exactly returns early
        /// and leaves the list and error as they were.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lstStrProjectName != null)
            {
                List<string> objProjectName = new List<string>();
                // Each text change walks the name list twice, once for exact matches and once for
                // substring matches.
                int exactmatch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                objProjectName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (exactmatch > 0)
                {
                    return;
                }
                else if (objProjectName.Count() > 0)
                {
                    // Substring matches replace the list source, so the suggestions narrow as the
                    // user types.
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = objProjectName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // An empty entry is a substring of every name, so the branch above shows all names
                // first; this check then hides the list and shows the required-field error.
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
        /// Same suggestion logic as the project entry, applied to the section entry and its list.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lstStrSectionName != null)
            {
                List<string> objSectionName = new List<string>();
                int exactmatch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                objSectionName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (exactmatch > 0)
                {
                    return;
                }
                else if (objSectionName.Count() > 0)
                {
                    SectionNameList.ItemsSource = objSectionName;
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
        /// Writes the tapped section into the entry; the resulting text change finds an exact match
        /// and returns early.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Quantity of stepper
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Mirrors the stepper value into the label, which the explore and cart paths parse as
            // an integer; a value of 3 becomes "3".
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Discount as percentage
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits and an optional decimal fraction, e.g.
                // "12.5" or "-5", and rejects "12." or "abc".
                var isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Both checks test for empty text; null text makes Regex.IsMatch throw first, and
                // the catch shows the error label.
                if ((xDiscount.Text != "") && (xDiscount.Text != string.Empty))
                {
                    if (isNumeric == true)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // The valid range is 0 up to but not including 100: "12.5" clears the
                        // error, while "100" and "-5" show it.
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
                        // Non-numeric text leaves discountValue at its previous value, so
                        // ValidateFieldsInput also checks the error label's visibility rather than
                        // the value alone.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty box means no discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Any parse failure is shown to the user as an invalid discount as well as being
                // logged.
                errorDiscountLabel.IsVisible = true;
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                // Nothing is written unless project, section and discount all pass validation.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows whose status is false are treated as open cart items for the
                    // duplicate check and the badge count.
                    var lst = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    objCatNo = filteredControlContactorsList.FirstOrDefault().CATNO;
                    // A duplicate is the same catalogue number under the same project and section;
                    // the same item under a different project or section is added again.
                    if (lst.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<Interface.ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The popup is reached only when the label reads Add to Cart, which
                        // happens when the count is "1", so this loop normally writes a single
                        // row; an empty filtered list fails earlier at FirstOrDefault and is
                        // logged by the catch.
                        foreach (ControlContactors obj in filteredControlContactorsList)
                        {
                            objCart.CATNO = obj.CATNO;
                            objCart.Description = obj.Description;
                            objCart.MRP = obj.MRP;
                            objCart.Features = obj.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "Control Contactors";
                            objCart.ItemAddedDate = DateTime.Now; ;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // With an empty discount box the discount field keeps the Cart
                            // default.
                            if ((xDiscount.Text != "") && (xDiscount.Text != string.Empty))
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }

                        // On success the overlay closes and the page is enabled again, though at
                        // 0.9 opacity where Cancel restores 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = .9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of open cart rows and is set only when the
                        // page has a toolbar item to carry it.
                        int cartlen = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{cartlen}", Color.DarkRed, Color.White);

                        }
                        DependencyService.Get<Interface.ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup without saving and restores the page's interaction and full opacity;
        /// entered values stay in the fields.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Switches the action label by the text of the count label: "1" gives Add to Cart, any
        /// other count, including "0", gives Explore.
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

        #endregion Popup utilities

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one error shows at a
        /// time: an empty project hides nothing else and returns at once, and the discount is
        /// checked only after both names are filled.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // A blank project name fails even when the discount is also invalid.
            if ((ProjectSelectEntry.Text == "") || (ProjectSelectEntry.Text == null))
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            else if ((SelectSectionEntry.Text == "") || (SelectSectionEntry.Text == null))
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            else if (discountValue < 0 || discountValue >= 100 || errorDiscountLabel.IsVisible)
            {
                // Fails on an out-of-range value or on a still-visible discount error, which
                // covers non-numeric text that left discountValue unchanged.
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

        #region DATA_FILLING

        /// <summary>
        /// Leaves the page when the table is empty; otherwise refreshes the cart badge. Any
        /// exception here is ignored without being logged.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstControlContactors == null || lstControlContactors.Count == 0)
                {
                    // DisplayAlert is not awaited, so PopAsync begins at once rather than after
                    // the user dismisses the alert.
                    DisplayAlert("Warning", "No Data in Control Contactors", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion DATA_FILLING

        /// <summary>
        /// Recounts open cart rows and writes the count to the badge on the first toolbar item, as
        /// the add-to-cart path does.
        /// </summary>
        public void UpdatSelectionView()
        {

            lstcart = objCartDB.GetCartlist().ToList();
            int cartlen = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Sleep blocks the calling thread, here the UI thread during OnAppearing, for 300
                // milliseconds before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<Services.IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{cartlen}", Color.DarkRed, Color.White);

            }
        }
    }
}
