/*
 * Lets the user narrow a list of time switch records from the local database through four
 * cascading pickers (product family, digital/analog, function, output), then either browse the
 * remaining matches or add the one match to the cart under a project and section. Each picker
 * handler re-filters the full list using its own choice and the choices of the pickers above it.
 * It then updates the count label and fills the next picker. When only one option is left it
 * selects it, which raises the next picker's handler in turn. The count label's text decides
 * whether the submit area reads Explore or Add to Cart. Add to Cart opens a popup where project
 * and section names are entered with suggestion lists, validated together with a discount, and
 * then saved.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSwitches : ContentPage
    {
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Starts at 0, so if the discount field is never touched the discount check in
        /// ValidateFieldsInput passes.
        /// </summary>
        public decimal discountValue;
        public List<string> lstProductFamily = new List<string>();
        public List<string> lstDigital_analog = new List<string>();
        public List<string> lstFunction = new List<string>();
        public List<string> lstOutput = new List<string>();
        /// <summary>
        /// Every record loaded in the constructor; this field is not reassigned anywhere else, and
        /// every filter starts from it.
        /// </summary>
        private List<TimeSwitchesModel> lstTimeSwitchesModel = new List<TimeSwitchesModel>();
        /// <summary>
        /// The records matching the current picker choices; Explore and Add to Cart both read it.
        /// </summary>
        private List<TimeSwitchesModel> filteredTimeSwitchesModel = new List<TimeSwitchesModel>();
        private TimeSwitchesSqlDB objTimeSwitchesSqlDB = new TimeSwitchesSqlDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of the cart rows, reloaded after an item is added and whenever the page
        /// appears.
        /// </summary>
        public List<Cart> lstcart = new List<Cart>();
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Holds the family name only when exactly one product family exists.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Set to true when the user picks a project name from the suggestion list instead of
        /// typing it.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public TimeSwitches()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen, so for example the popup frame takes 80% of
                // the width and 50% of the height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = (App.Screen_Height) * 0.5;
                ProjectNameList.HeightRequest = (App.Screen_Height) * 0.5;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstTimeSwitchesModel = objTimeSwitchesSqlDB.GetTimeSwitchesList().ToList();
                // Family names are sorted with PadNumbers as the key so that numbers inside names
                // compare by value, and duplicates are then removed.
                lstProductFamily = lstTimeSwitchesModel.Select(s => s.ProductFamily).OrderBy<string, string>((string s) => TimeSwitches.PadNumbers(s)).Distinct().ToList();

                if (lstProductFamily.Count == 1)
                {
                    SingleItem = lstProductFamily.FirstOrDefault();
                }
                xProduct.ItemsSource = lstProductFamily;
                // Both fields now point to the same list, so until a picker is used Explore shows
                // every record.
                filteredTimeSwitchesModel = lstTimeSwitchesModel;
                // lstCount_PropertyChanged reads this text to choose the caption, so a single
                // record already reads Add to Cart.
                lstCount.Text = lstTimeSwitchesModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();

                // The suggestion lists are built only when the cart has rows; otherwise
                // lstStrProjectName and lstStrSectionName stay null and the TextChanged handlers
                // skip filtering through their null checks.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Names already used in the cart come first. The price list names are appended
                    // next, and Distinct drops names that appear in both sources.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Makes XAML bindings resolve against this page's properties.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // A failure part way through is logged, and the page still opens with whatever had
                // been set up to that point.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Pads every run of digits to 10 places so that an ordinal sort matches numeric order:
        /// "Type 2" becomes "Type 0000000002" and "Type 10" becomes "Type 0000000010", so 2 sorts
        /// before 10. Runs longer than 10 digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", (Match match) => match.Value.PadLeft(10, '0'));
         
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page on top of this one; the navigation task is not awaited.
            Navigation.PushAsync(new CartWindow());
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // The first level filters by family alone, starting again from the full list.
                    filteredTimeSwitchesModel = lstTimeSwitchesModel.Where((TimeSwitchesModel s) => s.ProductFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredTimeSwitchesModel.Count.ToString();
                    // Options for the next picker come only from records of the chosen family.
                    lstDigital_analog = filteredTimeSwitchesModel.Select(s => s.DigitalAnalog).OrderBy<string, string>((string s) => TimeSwitches.PadNumbers(s)).Distinct().ToList();
                    if (lstDigital_analog != null && lstDigital_analog.Count > 0)
                    {
                        // The next frame is shown and every deeper frame is hidden, so details
                        // from an earlier path through the pickers do not stay on screen after a
                        // higher choice changes.
                        FrameDigitalAnalog.IsVisible = true;
                        xDigitalAnalog.ItemsSource = lstDigital_analog;
                        FrameFunction.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstProductFamily.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        // Setting SelectedItem raises xDigitalAnalog_SelectedIndexChanged, so a
                        // single option moves the cascade on without a tap.
                        if (lstDigital_analog.Count == 1)
                        {
                            xDigitalAnalog.SelectedItem = lstDigital_analog.FirstOrDefault();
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

        private void xDigitalAnalog_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list using the current family too, not from
                    // filteredTimeSwitchesModel, so changing this picker again never narrows an
                    // already narrowed list.
                    filteredTimeSwitchesModel = lstTimeSwitchesModel.Where((TimeSwitchesModel s) => s.DigitalAnalog.Equals(selectedOption) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredTimeSwitchesModel.Count.ToString();
                    // For example, if the chosen family and type have records with functions
                    // "Weekly" and "Daily", the function picker offers exactly those two.
                    lstFunction = filteredTimeSwitchesModel.Select(s => s.Functions).OrderBy<string, string>((string s) => TimeSwitches.PadNumbers(s)).Distinct().ToList();
                    if (lstFunction != null && lstFunction.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunction;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single function is selected at once, which raises
                        // xFunction_SelectedIndexChanged.
                        if (lstFunction.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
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

        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // Three conditions now apply: the chosen function plus the current type and
                    // family selections.
                    filteredTimeSwitchesModel = lstTimeSwitchesModel.Where((TimeSwitchesModel s) => s.Functions.Equals(selectedOption) && s.DigitalAnalog.Equals(xDigitalAnalog.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredTimeSwitchesModel.Count.ToString();
                    lstOutput = filteredTimeSwitchesModel.Select(s => s.Output).OrderBy<string, string>((string s) => TimeSwitches.PadNumbers(s)).Distinct().ToList();
                    if (lstOutput != null && lstOutput.Count > 0)
                    {
                        FrameOutput.IsVisible = true;
                        xOutput.ItemsSource = lstOutput;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single output is selected at once, which raises
                        // xOutput_SelectedIndexChanged and may show the product details.
                        if (lstOutput.Count == 1)
                        {
                            xOutput.SelectedItem = lstOutput.FirstOrDefault();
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

        private void xOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption = ((Picker)sender).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // All four picker choices must match. Because every level refilters from the
                    // full list, the count is correct even if a higher picker was changed in
                    // between.
                    filteredTimeSwitchesModel = lstTimeSwitchesModel.Where((TimeSwitchesModel s) => s.Output.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.DigitalAnalog.Equals(xDigitalAnalog.SelectedItem) && s.ProductFamily.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredTimeSwitchesModel.Count().ToString();
                    // Details appear only when exactly one record matches; zero or several matches
                    // hide the details and the recommendation area.
                    if (filteredTimeSwitchesModel.Count == 1)
                    {
                        TimeSwitchesModel objTimeSwitchesModel = filteredTimeSwitchesModel.FirstOrDefault();
                        xDescription.Text = objTimeSwitchesModel.Description;
                        xMRP.Text = objTimeSwitchesModel.MRP.ToString();
                        xCATNO.Text = objTimeSwitchesModel.CATNO;
                        // TrimEnd with an empty array removes trailing white space.
                        xFeatures.Text = objTimeSwitchesModel.Features.TrimEnd(Array.Empty<char>());
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed catalogue number under fixed family and subfamily
                        // labels.
                        UserBrowsingData.FillData(objTimeSwitchesModel.CATNO, "Panel Accessories", "Time Switches", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The caption set by lstCount_PropertyChanged picks the branch: Explore for any
                // count other than 1, otherwise the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    // A local list, apart from the lstcart field. It holds one Cart per matching
                    // record, each with the quantity shown in QuantityLabel, for the explore page
                    // to display.
                    List<Cart> lstcart = new List<Cart>();
                    Cart cart = null;
                    foreach (TimeSwitchesModel item in filteredTimeSwitchesModel)
                    {
                        cart = new Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "Time Switches";
                        cart.Family = "Panel Accessories";
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstcart.Add(cart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstcart, ""));
                }
                else
                {
                    // Opens the popup and disables and dims the main content; btnCancel_Clicked
                    // and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (lstCount != null)
            {
                // An exact text comparison: "1" gives Add to Cart, while "0" or "12" both give
                // Explore.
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

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // No suggestions are available when the cart was empty at construction.
                if (lstStrProjectName != null)
                {
                    // The project error is hidden as soon as the user types.
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstData = new List<string>();
                    // Case-insensitive substring match; typing "blo" suggests "Main Block".
                    lstData = lstStrProjectName.Where((string s) => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstData.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstData;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // An empty entry matches every name, because every string contains "", so the
                    // list is hidden here after the filter.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text raises ProjectSelectEntry_TextChanged, which would show the list again
            // because the name matches itself; hiding the list after the assignment keeps it
            // closed.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Works the same way as the project entry, using the section names.
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstData = new List<string>();
                    lstData = lstStrSectionName.Where((string s) => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstData.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstData;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }
                    // An empty entry would match every section, so the list is hidden.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // The list is hidden after the text is set, for the same reason as with the project
            // list.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only cart rows with status false are checked; these are also the rows the
                    // badge counts.
                    List<Cart> lstCartModel = objCartDB.GetCartlist().Where((Cart s) => s.status.Equals(false)).ToList();
                    objCatNo = filteredTimeSwitchesModel.FirstOrDefault().CATNO;
                    // A duplicate means the same catalogue number under the same project and
                    // section; the same item under another section is still added.
                    if (lstCartModel.Find((Cart s) => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // The popup opens only when the caption is not Explore, which follows a
                        // count of 1, so this loop normally sees one record.
                        foreach (TimeSwitchesModel item in filteredTimeSwitchesModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "Time Switches";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // The discount is set only when the field has text;
                            // ValidateFieldsInput has already rejected text that does not parse as
                            // a number.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }
                        // Closes the overlay and enables the main content again.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Reloads the cart so the badge shows the new number of status-false rows.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where((Cart s) => s.status.Equals(false)).Count();
                        // The badge is set only when the page has a toolbar item, and it goes on
                        // the first one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks in a fixed order (project, then section, then discount), stops at the first
        /// failure and shows only that error.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // Empty and null text both count as missing.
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
            // The discount must be at least 0 and below 100. For example, 99.5 passes and 100
            // fails. discountValue is set only in xDiscount_TextChanged: to the number typed, or
            // to 0 when the field is cleared. Text that does not parse as a number also fails.
            if (discountValue < 0 || discountValue >= 100 || (!string.IsNullOrEmpty(xDiscount.Text) && !decimal.TryParse(xDiscount.Text, out decimal parsedDiscount)))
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
        protected override void OnAppearing()
        {
            try
            {
                // With no records there is nothing to pick. The alert is not awaited, so the page
                // is popped straight away, and the badge update is skipped.
                if (lstTimeSwitchesModel == null || lstTimeSwitchesModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Time Switches", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts the cart rows with status false and shows that number on the first toolbar item.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where((Cart s) => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 milliseconds before the badge is set.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{count}", Color.DarkRed, Color.White);
            }
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Undoes the popup opening in OnStackGestureExploreTapped and brings the main content
            // back to full opacity.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The quantity is kept as text; Explore and Add to Cart both convert it with
            // Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Updates discountValue and the range error while the user types. An empty field hides the
        /// error and resets discountValue to 0. Any exception from the conversion is logged,
        /// and the earlier value is kept.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Accepts an optional minus sign, digits, and an optional decimal part: "12.5" and
                // "-3" match, while ".5" and "12." do not.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, "^-?\\d+(?:\\.\\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // For example, "-3" sets discountValue to -3 and shows the error, "150"
                        // does the same, and "20" hides it.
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
                        // Text that is not a number shows the error but leaves discountValue at
                        // its previous value.
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // Clearing the field means no discount, so the range check in
                    // ValidateFieldsInput passes.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
