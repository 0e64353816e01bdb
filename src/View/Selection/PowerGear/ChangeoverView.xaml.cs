/*
 * Drives a product picker for changeover switch-disconnectors, narrowing a catalogue through four
 * cascading pickers: Product, Version, Current Rating and Auxiliary Voltage. The constructor loads
 * the full catalogue once. Each picker handler re-filters that catalogue using every earlier
 * picker's current selection, fills the next picker and hides the stages after it. It also
 * auto-selects when only one choice remains, which raises the next handler in turn. The match
 * count in lstCount flips the action label between "Explore", which opens all matches in a shared
 * list page, and "Add to Cart", which opens a popup. The popup collects project, section, quantity
 * and discount, then writes a cart row, refusing a duplicate of an unsent row with the same
 * catalogue number, project and section.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;

namespace CyleRa.View.Selection.PowerGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeoverView : ContentPage
    {
        #region PublicProperty

        /// <summary>
        /// Option lists for each picker stage, rebuilt by the handler of the stage before it and
        /// exposed to bindings through the page's BindingContext.
        /// </summary>
        public List<string> lststrProduct { get; set; }
        public List<string> lststrVersion { get; set; }
        public List<string> lststrCurrentRating { get; set; }
        /// <summary>
        /// Set only when the catalogue holds exactly one distinct product.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lststrAuxillary_Voltage { get; set; }

        #endregion PublicProperty



        #region private member

        /// <summary>
        /// Full catalogue read once in the constructor; every filter starts again from this list
        /// rather than narrowing the previous result, so changing an earlier picker widens the
        /// match set again.
        /// </summary>
        List<Changeover> lstChangeover = new List<Changeover>();
        /// <summary>
        /// Current match set, read by the explore and add-to-cart paths; it starts as the whole
        /// catalogue, so tapping Explore before any selection lists every item.
        /// </summary>
        public List<Changeover> filteredChangeoverList = new List<Changeover>();
        private ChangeoverDB objChangeoverDB = new ChangeoverDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list project and section names, merged with names already in the cart to feed the
        /// autocomplete lists in the popup.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Autocomplete sources for the popup entries; they stay null when the cart is empty, and
        /// the text-changed handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        #endregion

        #region public member

        /// <summary>
        /// Discount typed in the popup: 0 when the box is empty, -1 when the text is not a number,
        /// otherwise the parsed value; ValidateFieldsInput accepts only 0 up to but not including
        /// 100.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        #endregion
        /// <summary>
        /// Sizes the layout from screen dimensions, loads the catalogue and prepares the popup's
        /// project and section suggestions.
        /// </summary>
        public ChangeoverView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen, e.g. on a 1000-unit-tall screen the submit bar
            // gets 70 and the popup frame 500 high, 80% of the width wide.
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
            // The catalogue is materialised here, so later filters work in memory without further
            // database reads.
            lstChangeover = objChangeoverDB.GetChangeoverList().ToList();
            // Sorted on a zero-padded key, so "6A" comes before "16A", then deduplicated.
            lststrProduct = lstChangeover.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            // With one product only, its name is kept; the product handler also hides the product
            // frame in that case.
            if (lststrProduct.Count == 1)
            {
                SingleItem = lststrProduct.FirstOrDefault();
            }
            // The count label starts at the full catalogue size; its PropertyChanged handler turns
            // this into "Explore" unless the catalogue has exactly one item.
            filteredChangeoverList = lstChangeover;
            lstCount.Text = lstChangeover.Count.ToString();
            // The cart is read here only to decide whether suggestion lists are built;
            // UpdatSelectionView reads it again for the badge.
            lstcart = objCartDB.GetCartlist().ToList();
            // Suggestions are built only when the cart already has rows; with an empty cart the
            // name lists stay null.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Cart names come first, then price-list names are appended and duplicates
                // removed, e.g. cart {"A","B"} plus price list {"B","C"} gives {"A","B","C"}.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Binding to the page itself exposes the public option lists and SingleItem to the
            // view.
            BindingContext = this;
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        //sourted the falues in picker
        public static string PadNumbers(string input)
        {
            // Left-pads every run of digits to ten characters, so string order matches numeric
            // order: "MCCB 63A" becomes "MCCB 0000000063A" and "6" becomes "0000000006", placing 6
            // before 16 and 63. Runs already ten digits or longer are left unchanged.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        //version

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            // First stage: keeps the catalogue rows for the chosen product, fills the Version
            // picker and hides every later stage and the detail panel. Exceptions are logged with
            // the type name, message, stack trace and inner exception and then swallowed, so the
            // page stays open; every handler below follows the same pattern.
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // A null selection, as when the items source is replaced, leaves all state
                // untouched.
                if (selectedOption != null)
                {
                    filteredChangeoverList = lstChangeover.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredChangeoverList.Count().ToString();
                    lststrVersion = filteredChangeoverList.Select(s => s.Version).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrVersion != null && lststrVersion.Count > 0)
                    {
                        
                            xVersion.ItemsSource = lststrVersion;
                            FrameVersion.IsVisible = true;
                            FrameCurrentRating.IsVisible = false;
                            FrameAuxiliary_Voltage.IsVisible = false;
                            FrameMCD.IsVisible = false;
                            xRecommedProduct.IsVisible = false;
                        // With a single product in the catalogue the product frame is hidden,
                        // since there is nothing to choose.
                        if (lststrProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Auto-selecting the only version raises xVersion_SelectedIndexChanged at
                        // once, so single-option stages chain through without user input.
                        if (lststrVersion.Count == 1)
                        {
                            xVersion.SelectedItem = lststrVersion.FirstOrDefault();
                        }

                     
                    }

                }

            }
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));

            }
        }

        //currentRating

        private void xVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Second stage: filters on the selected product plus the chosen version, then fills
            // the Current Rating picker and hides the stages after it.
            try
            {
                
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                // The product is read back from its picker instead of from filteredChangeoverList,
                // so the filter is always rebuilt from the full catalogue using the current
                // upstream selections.
                filteredChangeoverList = lstChangeover.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredChangeoverList.Count().ToString();
                    lststrCurrentRating = filteredChangeoverList.Select(s => s.CurrentRating).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lststrCurrentRating != null && lststrCurrentRating.Count > 0)
                {
                  
                        xCurrentRating.ItemsSource = lststrCurrentRating;
                        FrameCurrentRating.IsVisible = true;
                        FrameAuxiliary_Voltage.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single rating is auto-selected, which raises the Auxiliary Voltage
                        // stage in the same way.
                        if (lststrCurrentRating.Count == 1)
                        {
                            xCurrentRating.SelectedItem = lststrCurrentRating.FirstOrDefault();
                        }
                        
                }
            }
        }
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));

            }
        }


        //Auxiliaray Voltage
        private void xCurrentRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Third stage: filters on product, version and the chosen current rating, then fills
            // the Auxiliary Voltage picker and hides the detail panel.
            try
            {
                

            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                filteredChangeoverList = lstChangeover.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredChangeoverList.Count().ToString();
                    lststrAuxillary_Voltage = filteredChangeoverList.Select(s => s.Auxillary_Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                if (lststrAuxillary_Voltage != null && lststrAuxillary_Voltage.Count > 0)
                {
                     
                        xAuxiliary_Voltage.ItemsSource = lststrAuxillary_Voltage;
                        FrameAuxiliary_Voltage.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single voltage is auto-selected, which triggers the final stage and
                        // can show the details without a tap.
                        if (lststrAuxillary_Voltage.Count == 1)
                        {
                            xAuxiliary_Voltage.SelectedItem = lststrAuxillary_Voltage.FirstOrDefault();
                        }

                }
            }
        }
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));

            }
        }


        private void xAuxiliary_Voltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Final stage: applies all four selections and shows the item's details only when they
            // identify exactly one row.
            try
            {


            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                filteredChangeoverList = lstChangeover.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Version.Equals(xVersion.SelectedItem) && s.CurrentRating.Equals(xCurrentRating.SelectedItem) && s.Auxillary_Voltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredChangeoverList.Count().ToString();
                    
                    // Exactly one match fills the detail labels and records the view; the count
                    // label then reads "1", which switches the action label to "Add to Cart".
                    if (filteredChangeoverList.Count == 1)
                    {
                        Changeover objChangeover = filteredChangeoverList.FirstOrDefault();
             
                            xDescription.Text = objChangeover.Description;
                            xCATNO.Text = objChangeover.CATNO;
                            xFeatures.Text = objChangeover.Features;
                            xMRP.Text = (objChangeover.MRP).ToString();
                   
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under fixed family and sub-family
                        // names, only when a single item is shown.
                        UserBrowsingData.FillData(objChangeover.CATNO, "Powergear", "Changeover Switch-Disconnector",null);
                    }
                    else
                    {
                        // Several rows that share all four values leave the details hidden, and
                        // the action stays "Explore".
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
            
      
                }
            } catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));

            }
        }

        

        void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            // The tap action depends on the label set by lstCount_PropertyChanged: "Explore" opens
            // every current match in a list page, anything else opens the add-to-cart popup.
            try
            {

                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objSinleCart = null;
                    // Each match becomes an unsaved Cart object carrying the same quantity;
                    // nothing is written to the cart database on this path.
                    foreach (Changeover objChangeover in filteredChangeoverList)
                    {
                        objSinleCart = new Cart();
                        objSinleCart.CATNO = objChangeover.CATNO;
                        objSinleCart.Description = objChangeover.Description;
                        objSinleCart.MRP = objChangeover.MRP;
                        objSinleCart.Features = objChangeover.Features;
                        objSinleCart.SubFamily = "Changeover Switch-Disconnector";
                        objSinleCart.Family = "Powergear";
                        // QuantityLabel holds the stepper value as text; a non-integer text throws
                        // here and is only logged.
                        objSinleCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objSinleCart);
                    }

                    Navigation.PushAsync(new SharedExploreItems(lstCart,""));
                }
                else
                {
                    // Opening the popup dims and disables the main stack so only the popup takes
                    // input; btnCancel_Clicked and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
                catch (Exception exe)
                {
                    string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
                }
            
        }
        protected override void OnAppearing()
        {
            // With no catalogue rows the page warns and pops itself at once; otherwise the cart
            // badge is refreshed each time the page appears, so items added elsewhere show up on
            // return.
            try
            {
                if (lstChangeover == null || lstChangeover.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Changeover Switch Disconnector", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
            }
           
        }

        //project list
        #region Selection List
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Filters project suggestions case-insensitively by substring, e.g. typing "tow"
                // matches "Tower A"; typing also clears the project error.
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstProject = new List<string>();
                    lstProject = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstProject.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstProject;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }

                    // An emptied entry hides the list even though an empty substring matches every
                    // name.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
            }
           
        }
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same filtering as the project entry, over section names.
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstSelection = new List<string>();
                    lstSelection = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstSelection.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstSelection;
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
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
            }
           
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text raises the entry's TextChanged, which shows the filtered list again, so
            // the list must be hidden after this line, not before.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            // Hidden after setting Text for the same reason as the section list.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Mirrors the stepper into the label that the explore and add-to-cart paths parse as
            // an integer.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Accepts an optional minus sign, digits and an optional decimal fraction, e.g. "12.5"
            // or "-3"; "1e2" or ".5" fail. A null Text makes Regex.IsMatch throw, which is caught
            // and logged.
            try
            {
                bool isnum = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Only empty text reaches the else branch, resetting the discount to 0 with no
                // error shown.
                if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                {
                    if (isnum)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text);
                        // In-range example: "12.5" gives 12.5 with no error; "100" or "-3" parse
                        // but show the error, and ValidateFieldsInput blocks the add.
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
                        // -1 marks non-numeric text so the range check in ValidateFieldsInput
                        // rejects it.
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
            catch (Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
            }
        }
        #endregion
        void btnokayAddtoCart_Clicked(System.Object sender, System.EventArgs e)
        {
            string objCatNo;
            // Adds the current match to the cart after validation, unless an unsent row with the
            // same catalogue number, project and section already exists.
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows with status false count for the duplicate check and the badge, so
                    // a product already sent can be added again under the same project and
                    // section.
                    List<Cart> listStatusCondition = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList(); //check for wheather the prodct is in offline database (status = false)----this status is used to manupulate the data
                    // Uses the first current match; FirstOrDefault returns null on an empty list,
                    // and the resulting exception is only logged.
                    objCatNo = filteredChangeoverList.FirstOrDefault().CATNO;
                    Cart objsingle = listStatusCondition.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));         
                    //searches the product with same catno, projectname, selection in cart (offline)
                    if (objsingle != null) //checks wheather the product is available or not in cart means not
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart object is reused for every pass, and each pass calls AddToCart
                        // with it; when the popup is reached the count label reads "1", so there
                        // is normally a single match.
                        foreach (Changeover objChangeover in filteredChangeoverList)
                        {
                            objCart.CATNO = objChangeover.CATNO;
                            objCart.Description = objChangeover.Description;
                            objCart.MRP = objChangeover.MRP;
                            objCart.Features = objChangeover.Features;
                            objCart.Family = "Powergear";
                            objCart.SubFamily = "Changeover Switch-Disconnector";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // Empty discount text leaves DiscountPercentage at its default; any
                            // other text is parsed, which ValidateFieldsInput has already
                            // range-checked.
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Closes the dimmed state; the badge count is then recomputed from a fresh
                        // cart read.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        var QtyCount = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {

                            Xamarin.Forms.DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", QtyCount), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");

                    }
                }
            }
            catch(Exception exe)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, exe.Message, exe.StackTrace, Convert.ToString(exe.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup and restores the main stack to full opacity without saving anything.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        //check for wheather the items are 1 or mor ie; count
        void lstCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // The count text is compared as a string, so only exactly one match enables "Add
                // to Cart"; zero or several give "Explore".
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
        /// only that error. A discount never typed stays at its default 0 and passes.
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
            // On success every error label is cleared, including any left from earlier attempts.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        public void UpdatSelectionView()
        {
           
                // Counts unsent cart rows (status false) and shows the count on the first toolbar
                // item; with no toolbar items nothing is shown.
                lstcart = objCartDB.GetCartlist().ToList();
                var QtyCount = lstcart.Where(s => s.status.Equals(false)).Count();

                if (ToolbarItems.Count > 0)
                {
                    // Blocks the calling thread for 300 ms before the badge is set.
                    Thread.Sleep(300);
                    Xamarin.Forms.DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", QtyCount), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);

                }
          
        }
    }
}
