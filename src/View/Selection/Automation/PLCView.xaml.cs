/*
 * Lets the user narrow a list of PLC products by module type and then by model, and then either
 * open the matching items in an explore page or add the single match to the cart. The constructor
 * loads every PLC row once, and the two picker handlers replace `filteredAutomation_PLC` and the
 * `lstCount` text from that master list. Changes to the count text switch the action label between
 * "Explore" and "Add to Cart", and the explore tap handler acts on that label. Adding to the cart
 * goes through a popup with project, section, quantity and discount fields, which
 * `ValidateFieldsInput` checks first. The handlers for those fields keep `discountValue` and the
 * suggestion lists up to date. After each add, and each time the page appears, the toolbar badge
 * is set to the number of cart rows whose status is false.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using CyleRa.View.CartView;
using CyleRa.View.SharedItemsExplore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Automation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PLCView : ContentPage
    {
        /// <summary>
        /// Master list of every PLC row, loaded once in the constructor; each filter builds a new
        /// list from it with `ToList`, so this list itself is not changed by the handlers.
        /// </summary>
        private List<Automation_PLC> lstAutomation_PLC = new List<Automation_PLC>();
        private PLCDB objPLCDB = new PLCDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        /// <summary>
        /// Price-list selection rows; they are read only to add their project and section names to
        /// the suggestion lists.
        /// </summary>
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();

        public List<String> lstModuleType { get; set; }
        public String FirstItem { get; set; }
        public List<String> lstModel { get; set; }
        public List<String> lstStrProjectName { get; set; }
        public List<String> lstStrSectionName { get; set; }
        /// <summary>
        /// Discount parsed by `xDiscount_TextChanged` and checked by `ValidateFieldsInput`; a value
        /// of -1 marks text that did not parse.
        /// </summary>
        public decimal discountValue;
        public List<String> listProject { get; set; }
        public List<String> listSelection { get; set; }
        /// <summary>
        /// The rows the explore and add-to-cart actions work on. It starts as the same list
        /// instance as the master list and is replaced by each picker change.
        /// </summary>
        public List<Automation_PLC> filteredAutomation_PLC = new List<Automation_PLC>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public PLCView()
        {
            InitializeComponent();
            try
            {
                // Popup and button sizes are fractions of the screen, e.g. a popup 80% of the
                // screen width and 50% of its height.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;


                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;


                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;

                LabelText.WidthRequest = App.Screen_Width * 0.7;

                lstAutomation_PLC = objPLCDB.GetAutomation_PLCList().ToList();
                // Distinct module types, ordered by their digit-padded form, so numbers inside the
                // names sort by value and not by character.
                lstModuleType = lstAutomation_PLC.Select(s => s.Module_Type).Distinct().OrderBy(s => PadNumbers(s)).ToList();


                // `FirstItem` is set only when there is exactly one module type; otherwise it
                // stays null.
                if (lstModuleType.Count == 1)
                {
                    FirstItem = lstModuleType.FirstOrDefault();
                }

                // Until a picker is used, explore and the count cover every PLC row.
                filteredAutomation_PLC = lstAutomation_PLC;
                lstCount.Text = lstAutomation_PLC.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section suggestions are built only when the cart already has rows.
                // With an empty cart both name lists stay null, and the entry handlers then only
                // hide their error labels.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Cart names come first, then price-list names are appended, and `Distinct`
                    // removes exact (case-sensitive) duplicates.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Set after the lists are filled, so the XAML bindings to this page's properties
                // see the loaded values.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Every handler here logs its exception to the app error log and does not rethrow
                // it. The values passed are the page type name, the declaring type's name, the
                // message, the stack trace and the inner exception as text.
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Pads each run of digits to 10 characters with leading zeros. For example, "S7-1200"
        /// becomes "S0000000007-0000001200" and "S7-300" becomes "S0000000007-0000000300", so a
        /// string sort puts 300 before 1200. Runs longer than 10 digits are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        private void xModuleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                // The count is the number of rows of the chosen module type, not the number of
                // distinct models.
                lstCount.Text = lstAutomation_PLC.Where(s => s.Module_Type.Equals(selectedOption)).Select(s => s.Model).ToList().Count().ToString();
                // Holds the distinct models of the chosen type, not module types. These become the
                // model picker's items.
                lstModuleType = lstAutomation_PLC.Where(s => s.Module_Type.Equals(selectedOption)).Select(s => s.Model).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                filteredAutomation_PLC = lstAutomation_PLC.Where(s => s.Module_Type.Equals(selectedOption)).ToList();
                // The model frame is shown only when the type has models. The detail frame and
                // recommendation stay hidden until one model matches a single row.
                if (lstModuleType != null && lstModuleType.Count > 0)
                {
                    xModel.ItemsSource = lstModuleType;
                    FrameModel.IsVisible = true;
                    FrameMCD.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    // With one model it is selected in code, which runs
                    // `xModel_SelectedIndexChanged` straight away.
                    if (lstModuleType.Count == 1)
                    {
                        xModel.SelectedItem = lstModuleType.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // Matches both the currently selected module type and the chosen model.
                    filteredAutomation_PLC = lstAutomation_PLC.Where(s => s.Module_Type.Equals(xModuleType.SelectedItem) && s.Model == selectedOption.ToString()).ToList();
                    lstCount.Text = filteredAutomation_PLC.Count().ToString();

                    // Details are shown only for exactly one match. For example, two rows with the
                    // same type and model give a count of "2", hide the details and leave the
                    // action as "Explore".
                    if (filteredAutomation_PLC.Count == 1)
                    {
                        var filteredAutomation_PLC_singleItem = filteredAutomation_PLC.FirstOrDefault();
                        xDescription.Text = filteredAutomation_PLC_singleItem.Description;
                        xCATNO.Text = filteredAutomation_PLC_singleItem.CATNO;
                        xMRP.Text = filteredAutomation_PLC_singleItem.MRP;
                        FrameMCD.IsVisible = true;
                        xFeatures.Text = filteredAutomation_PLC_singleItem.Features;
                        xRecommedProduct.IsVisible = true;
                        // Records the viewed CATNO for browsing data under the "Automation" family
                        // and "PLC" subfamily.
                        UserBrowsingData.FillData(filteredAutomation_PLC_singleItem.CATNO, "Automation", "PLC", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                     ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
            else
            {
                // When the selection is cleared (null), the detail frame is shown with whatever it
                // last held.
                FrameMCD.IsVisible = true;
            }
        }

        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text is set by `lstCount_PropertyChanged`: a count of "1" gives "Add
                // to Cart" and any other count gives "Explore".
                if (LabelText.Text == "Explore")
                {
                    List<Cart> sharedCart = new List<Cart>();
                    Cart cart = null;
                    foreach (var item in filteredAutomation_PLC)
                    {
                        cart = new Cart();
                        cart.CATNO = item.CATNO;
                        cart.Description = item.Description;
                        cart.MRP = item.MRP;
                        cart.Features = item.Features;
                        cart.SubFamily = "PLC";
                        cart.Family = "Automation";
                        // Quantity comes from the text the stepper writes. Text that is not a
                        // whole number makes `Convert.ToInt32` throw, and the catch below logs it.
                        cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        sharedCart.Add(cart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(sharedCart, @""));
                }
                else
                {
                    // Opens the add-to-cart popup and dims and disables the page behind it until
                    // the popup is confirmed or cancelled.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = .1;
                }
            }
            catch (Exception ex)
            {
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Runs on every property change of the count label, not only on text changes, and maps the
        /// text to the action label.
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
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

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting the text runs `ProjectSelectEntry_TextChanged`. Because the text now exactly
            // matches a suggestion, that handler returns early and the list stays hidden.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {

                List<string> filteredList = new List<string>();
                // A case-insensitive exact match stops the handler at once, so a completed name
                // does not reopen the suggestions.
                int equalCount = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                // Case-insensitive substring match. For example, typing "pla" against {"Plant A",
                // "Office"} leaves only "Plant A".
                filteredList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (equalCount > 0)
                {
                    return;
                }
                if (filteredList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = filteredList;

                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text contains every name, so the full list was just shown. This branch
                // hides it again and shows the error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false; ;
                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {

                List<string> filteredList = new List<string>();
                // Same matching rules as the project entry: an exact case-insensitive match
                // returns early, otherwise substring matches are listed, and empty text shows the
                // error.
                int equalCount = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                filteredList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (equalCount > 0)
                {
                    return;
                }
                if (filteredList.Count() > 0)
                {
                    SectionNameList.ItemsSource = filteredList;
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
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The assigned text exactly matches a suggestion, so the section TextChanged handler
            // returns early.
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Only rows whose status is false, the same rows the badge counts, are checked
                    // for duplicates.
                    var lstCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup opens only when the count is "1", so the first filtered row is the
                    // one being added.
                    var objCatNo = filteredAutomation_PLC.FirstOrDefault().CATNO;
                    // A duplicate needs the same CATNO, project name and section name. The same
                    // item under another section is added as a new row.
                    var foundItem = lstCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One `Cart` object is filled and passed to `AddToCart` for each filtered
                        // row.
                        foreach (var item in filteredAutomation_PLC)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "PLC";
                            cart.ItemAddedDate = System.DateTime.Now;
                            cart.Family = "Automation";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount field leaves `DiscountPercentage` unset.
                            // Non-numeric text was already rejected by validation through
                            // `discountValue` being -1.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(cart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.90;
                        // The cart is reloaded after the insert, so the badge count includes the
                        // new row.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge is set only when the page has a toolbar item, and it uses the
                        // first one.
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(),
                                string.Format("{0}", count), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }

            catch (Exception ex)
            {
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks the fields in a fixed order: project, then section, then discount. The first
        /// failure returns false and shows only its own error label. The discount must be at least
        /// 0 and below 100, so 99.5 passes and 100 fails.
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
        /// With no PLC data, the page warns the user and pops itself. Neither call is awaited, so
        /// the pop starts without waiting for the alert to close.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstAutomation_PLC == null || lstAutomation_PLC.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in PLC", "Ok");
                    Navigation.PopAsync();
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Counts the cart rows whose status is false and writes that number to the first toolbar
        /// item's badge in dark red with white text. `Thread.Sleep` blocks the calling thread for
        /// 300 ms before the badge is set.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Reverses what the explore tap did to open the popup, and restores full opacity.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The quantity travels as label text, which the explore and add-to-cart handlers
            // convert back to an int.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The text counts as numeric only when it parses whole as a decimal. Other text
                // shows the error and puts discountValue out of range, so validation rejects it.
                bool isNumeric = decimal.TryParse(xDiscount.Text, out decimal parsedDiscount);
                // Clearing the field resets `discountValue` to 0, which passes validation and adds
                // no discount to the cart row.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (isNumeric)
                    {
                        // For example, "12.5" gives 12.5 with no error. "150" is stored as 150 and
                        // shows the error, and `ValidateFieldsInput` later rejects it.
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
            catch (Exception ex)
            {
                string innerMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(GetType().Name, innerMethod,
                  ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
