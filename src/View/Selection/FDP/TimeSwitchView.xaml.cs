/*
 * Lets the user narrow the time switch records through three cascading pickers: type, then
 * voltage, then family. Each choice filters the full list loaded in the constructor again and
 * fills the next picker with distinct values, sorted so that numbers compare by size. The match
 * count goes into lstCount, and its property handler sets the action label to "Add to Cart" for
 * exactly one match and to "Explore" otherwise. With one match, the action opens a popup where the
 * user types a project and a section name, with suggestions taken from cart and price-list rows,
 * then sets quantity and discount. ValidateFieldsInput checks these before a Cart row is stored
 * and the toolbar badge is refreshed. filteredTimeSwitchesList is the state shared by the picker,
 * explore and add-to-cart handlers, and discountValue carries the discount handler's result to
 * validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.Model.FDP;
using CyleRa.CommonUtlity;
using CyleRa.View.CartView;
using System.Collections.ObjectModel;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Interface;
using CyleRa.Services;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Reflection;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.FDP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSwitchView : ContentPage
    {
        /// <summary>
        /// Distinct type values, sorted with PadNumbers, that feed xTimeSwitchType.
        /// </summary>
        public List<string> lststrTimeSwitchType { get; set; }
        public List<string> lststrVoltage { get; set; }
        public List<string> lststrFamily { get; set; }
        /// <summary>
        /// Subset of lstTimeSwitches that matches the current picker choices. After the constructor
        /// it is the same list object as lstTimeSwitches, and each picker handler replaces it with
        /// a new filtered list.
        /// </summary>
        public List<TimeSwitches> filteredTimeSwitchesList = new List<TimeSwitches>();
        /// <summary>
        /// Every record, loaded once in the constructor. Each picker handler filters from this full
        /// list, so going back to an earlier picker recomputes the subset from scratch instead of
        /// narrowing an old result.
        /// </summary>
        List<TimeSwitches> lstTimeSwitches = new List<TimeSwitches>();

        /// <summary>
        /// Project name suggestions, merged from cart rows and price-list selection rows. Stays
        /// null when the cart is empty at construction, which sends ProjectSelectEntry_TextChanged
        /// into its else branch.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Raw project names from the price-list selection rows, before they are merged into
        /// lstStrProjectName.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        private TimeSwitchesDB objTimeSwitchesDB = new TimeSwitchesDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows as last read; refreshed after an add and in UpdatSelectionView before counting
        /// the badge.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();


        public TimeSwitchView()
        {
            InitializeComponent();
            // Size the controls from the screen size
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            // The popup takes 80% of the screen width and half its height, and each popup button
            // takes a fifth of the width.
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            // The main grid, the stack and both suggestion lists are sized from App's stored
            // screen size, while the popup above uses the ScreenheightWidth helper.
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;

            //To Get the List from databse and assigning to list filter
            lstTimeSwitches = objTimeSwitchesDB.GetTimeSwitchesList().ToList();
            //Timeswitch type and filling the data to picker
            lststrTimeSwitchType = lstTimeSwitches.Select(s => s.TimeSwitchType).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // With no records, the picker gets no source, and OnAppearing later warns and leaves
            // the page.
            if (lststrTimeSwitchType != null && lststrTimeSwitchType.Count > 0)
            {
                xTimeSwitchType.ItemsSource = lststrTimeSwitchType;
            }
            // With only one type there is nothing to choose, so it is preselected. Setting
            // SelectedItem changes the picker's selected index, so its selection-changed handler
            // runs and fills the voltage step without a tap.
            if(lststrTimeSwitchType.Count == 1)
            {
                xTimeSwitchType.SelectedItem = lststrTimeSwitchType.FirstOrDefault();
            }
            //Converting the list to global list
            filteredTimeSwitchesList = lstTimeSwitches;

            // Writing the count raises lstCount's property change, and lstCount_PropertyChanged
            // turns it into the action label text.
            lstCount.Text = lstTimeSwitches.Count.ToString();


            //Get the list from database
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already has rows. With an empty cart, the
            // price-list names are not loaded either, and both suggestion lists stay null.
            if (lstcart.Count > 0)
            {
                //assigning to model class
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                //To get proectname and selection name
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price-list names are appended. The Distinct that
                // follows is case-sensitive, so "Tower A" and "tower a" both stay.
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

        /// <summary>
        /// Sort key that pads every digit run to ten digits. For example, "24V" and "110V" compare
        /// as plain strings with "110V" first, but padded to "0000000024V" and "0000000110V" they
        /// sort 24 before 110. Runs longer than ten digits are left as they are, and Regex.Replace
        /// throws on a null input.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Load the cart window page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page; the push is not awaited.
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Based on the time switch type the list will fill the voltage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xTimeSwitchType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared, and then nothing is
                // filtered.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // string.Equals(object) matches only a string with the same characters,
                    // compared ordinally. A null TimeSwitchType throws here and is logged by the
                    // catch below.
                    filteredTimeSwitchesList = lstTimeSwitches.Where(s => s.TimeSwitchType.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredTimeSwitchesList.Count().ToString();
                    lststrVoltage = filteredTimeSwitchesList.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrVoltage != null && lststrVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lststrVoltage;
                        // A new type makes any earlier family and product details stale, so only
                        // the voltage frame stays visible.
                        FrameVoltage.IsVisible = true;
                        FrameFamily.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // A single voltage is preselected, which runs
                        // xVoltage_SelectedIndexChanged in turn, so one choice can cascade all the
                        // way to a product.
                        if(lststrVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lststrVoltage.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the frames and count keep whatever state they
                // had reached before the exception.
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }

        /// <summary>
        /// Based on the voltage selectd the family will fill in the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xVoltage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    //To get the filled selected values from above pickers
                    filteredTimeSwitchesList = lstTimeSwitches.Where(s => s.TimeSwitchType.Equals(xTimeSwitchType.SelectedItem) && s.Voltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredTimeSwitchesList.Count().ToString();

                    lststrFamily = filteredTimeSwitchesList.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFamily != null && lststrFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lststrFamily;
                        // Shows the family step and hides the product frames until a family is
                        // chosen again.
                        FrameFamily.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // A lone family is preselected, which runs xFamily_SelectedIndexChanged
                        // and can go straight to the product details.
                        if (lststrFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lststrFamily.FirstOrDefault();
                        }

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
        /// Based on the family type, the frame will be shown based on the list count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void xFamily_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    //get the selected items from above pickers
                    filteredTimeSwitchesList = lstTimeSwitches.Where(s => s.TimeSwitchType.Equals(xTimeSwitchType.SelectedItem) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredTimeSwitchesList.Count().ToString();
                    // One match fills the detail labels and shows the product frames. Zero or
                    // several matches hide them, and the action label becomes "Explore".
                    if (filteredTimeSwitchesList.Count == 1)
                    {
                        //explore screen
                        TimeSwitches objTimeSwitch = filteredTimeSwitchesList.FirstOrDefault();
                        xMRP.Text = objTimeSwitch.MRP;
                        xDescription.Text = objTimeSwitch.Description;
                        xCATNO.Text = objTimeSwitch.CATNO;
                        xFeatures.Text = objTimeSwitch.Features.TrimEnd();
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records that this CATNO was viewed, under the fixed "FDP" and "Time
                        // Switches" labels.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(objTimeSwitch.CATNO,"FDP","Time Switches");

                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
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
        /// FRame click event, this will navigate or open to popup window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text, set by lstCount_PropertyChanged, decides the action. For
                // example, four matches give "Explore" and push a list page with four Cart
                // objects, while one match gives "Add to Cart" and opens the popup.
                if (LabelText.Text == "Explore")
                {
                    // This local list hides the lstcart field, so the field is not changed by
                    // exploring.
                    List<Cart> lstcart = new List<Cart>();
                    Cart objcart = null;
                    foreach (TimeSwitches objTimeSwitch in filteredTimeSwitchesList)
                    {
                        objcart = new Cart();
                        objcart.CATNO = objTimeSwitch.CATNO;
                        objcart.Description = objTimeSwitch.Description;
                        objcart.MRP = objTimeSwitch.MRP;
                        objcart.Features = objTimeSwitch.Features;
                        objcart.SubFamily = "Time Switches";
                        objcart.Family = "FDP";
                        // The stepper writes its value as text, such as "3", into QuantityLabel.
                        // Text that is not a whole number makes Convert.ToInt32 throw, and the
                        // catch logs it.
                        objcart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(objcart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Shows the popup overlay, then disables the main stack and dims it to 0.1
                    // opacity so it cannot be tapped behind the popup.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }

            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }

        }

        /// <summary>
        /// Based on the item tapped, this will fill the selected project name from list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The flag is set before Text changes. Setting Text runs
            // ProjectSelectEntry_TextChanged, which finds an exact match and returns early, and
            // the list is then hidden on the next line.
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }


        /// <summary>
        /// Project name textbox changed event, type the character it will show the list based on contains
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null when the cart was empty at construction, so no suggestions exist.
            if (lstStrProjectName != null)
            {
                List<string> lstFilteredName = new List<string>();
                // Counts case-insensitive exact matches; a name that is already complete needs no
                // suggestion list.
                int n = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                lstFilteredName = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                // An exact match returns before any visibility is touched, so the list and error
                // label keep their current state.
                if (n > 0)
                {
                    return;
                }
                // For example, with "Tower A" and "Tower B", typing "tow" shows both names, while
                // "towx" matches nothing and hides the list without an error.
                if (lstFilteredName.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = lstFilteredName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // An empty text matches every name through Contains(""), so the list was just
                // filled. This block then hides it and shows the error instead.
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
        /// Selcted project item from the list based on the name
        /// </summary>
        public bool isSelectedfromProjectList;

        /// <summary>
        /// Selcted section name item from the list based on the name
        /// </summary>
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Selction name changed event, type the character it will filter based on the contains, based on the character
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> lstFilteredName = new List<string>();
                // Same exact-match and contains logic as the project entry, applied to the section
                // names.
                int n = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                lstFilteredName = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (n > 0)
                {
                    return;
                }
                if (lstFilteredName.Count() > 0)
                {
                    SectionNameList.ItemsSource = lstFilteredName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // An empty section text overrides the filled list and shows the section error.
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
        /// based on the section list selection it will fill in the section entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // As with projects, setting Text runs the text-changed handler, which returns on the
            // exact match, and the list is hidden next.
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;

        }

        /// <summary>
        /// Quantity stepper value changed, calling to lable 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // QuantityLabel is the only quantity source; the explore and add-to-cart code both
            // convert its text back to an integer.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Discount Value
        /// </summary>
        public decimal discountValue;

        /// <summary>
        /// Discounnt Value changed event on entry, based on the textbox typed entry it will check with the regular expression line, if matched then no eroor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number. Text such as "5%"
                // does not match, shows the error and marks discountValue as out of range.
                bool isMatchDiscount = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isMatchDiscount == true)
                    {
                        // For example, "12.5" gives 12.5 and no error, "100" shows the error, and
                        // "-3" matches the pattern but shows the error because it is below 0.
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
                        // Text that is not a number sets -1, below the valid range, so
                        // ValidateFieldsInput rejects it even though no number was parsed.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // The empty branch resets discountValue to 0; invalid text sets it to -1,
                    // which ValidateFieldsInput rejects.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Onclick event for the popup, it will validate and if not exists will add it to cart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                // Validation shows its own error labels; on failure nothing is read or written,
                // and the popup stays open.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    List<Cart> lstGetCart = new List<Cart>();
                    // Only rows whose status is false are checked for duplicates, the same rows
                    // counted for the badge.
                    lstGetCart = this.objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();

                    // The popup is reached only through the "Add to Cart" label, that is, with one
                    // filtered match, so its CATNO is the product to add.
                    objCatNo = filteredTimeSwitchesList.FirstOrDefault().CATNO;

                    // A duplicate means the same CATNO, project name and section name, all
                    // compared case-sensitively. The same product under another project or section
                    // is allowed.
                    if (lstGetCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(this.ProjectSelectEntry.Text) && s.SectionName.Equals(this.SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }

                    else
                    {
                        // With the single filtered match, this writes one cart row stamped with
                        // the current time and both typed names.
                        foreach (TimeSwitches objTimeSwitch in filteredTimeSwitchesList)
                        {
                            objCart.CATNO = objTimeSwitch.CATNO;
                            objCart.Description = objTimeSwitch.Description;
                            objCart.MRP = objTimeSwitch.MRP;
                            objCart.Features = objTimeSwitch.Features;
                            objCart.Family = "FDP";
                            objCart.SubFamily = "Time Switches";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;

                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                // Stores the typed text as a double; the validation above has
                                // already checked it against the 0 to 100 range through
                                // discountValue.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            this.objCartDB.AddToCart(objCart);
                        }

                        // Hides the overlay and re-enables the main stack, then reads the cart
                        // again so the badge counts the new row.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = this.objCartDB.GetCartlist().ToList();
                        int n = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge needs a toolbar item to attach to; with none, only the toast
                        // is shown.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", n), Color.DarkRed, Color.White);

                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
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
        /// Cancel button click even
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the overlay and popup and restores full opacity without saving anything; the
            // typed names and discount stay in their entries.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Property change of the label, it will set the lable text to explore based on the item count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(lstCount != null)
            {
                // Only the exact text "1" selects adding. "0" also gives "Explore", which then
                // pushes a page with an empty list.
                if(lstCount.Text == "1")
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
        /// Validating the, project name, section name, discount
        /// </summary>
        /// <returns></returns>
        public bool ValidateFieldsInput()
        {
            // Checks run in order (project, then section, then discount), and only the first
            // failure is reported. Each later branch hides the error labels of the checks already
            // passed.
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
                return true;
            }
        }

        /// <summary>
        /// Updating the cart count in toolbaritems
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // Runs on every appearance, including a return from the cart or explore pages, so
                // the badge picks up cart changes made there. With no records, it warns and pops
                // the page without awaiting either call.
                if (lstTimeSwitches == null || lstTimeSwitches.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Time Switches", "Ok");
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

        /// <summary>
        /// Updatin the cart count to toolbar item
        /// </summary>
        public void UpdatSelectionView()
        {
            // Counts cart rows whose status is false and shows that number as a dark red badge on
            // the first toolbar item. For example, three such rows show "3".
            lstcart = objCartDB.GetCartlist().ToList();
            int n = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Pauses the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);

                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", n), Color.DarkRed, Color.White);
            }

        }

    }
}
