/*
 * Lets the user narrow the shroud boot records from the local database, first by general
 * description and then by color, and then either browse the remaining matches or add a single
 * match to the cart. The constructor loads every record and the cart. When the cart is not empty,
 * it also builds the project and section name suggestions from cart rows and price-list
 * selections. The shared filteredShroudBootModel list feeds the count label, the Explore page and
 * the popup's save. The count label's text decides whether the action button reads Explore or Add
 * to Cart. Discount text is checked as it is typed into discountValue, and ValidateFieldsInput
 * reads that value before anything is saved.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.PannelAcc_Model.Accessories;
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
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.AccessoriesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShroudBootActuators : ContentPage
    {
        public List<string> lstDescription { get; set; }
        public List<string> lstColor { get; set; }
        /// <summary>
        /// Current set of matches. After construction it is the same list instance as
        /// lstShroudBootModel. The picker handlers replace it with new filtered lists and never
        /// change it in place.
        /// </summary>
        public List<ShroudBootModel> filteredShroudBootModel = new List<ShroudBootModel>();
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public string SingleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<String> listSelection { get; set; }
        /// <summary>
        /// Parsed discount: 0 when the box is empty and -1 when the text is not a plain number, so
        /// the range check in ValidateFieldsInput refuses non-numeric text.
        /// </summary>
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Full record set, loaded once in the constructor. Every filter starts again from this
        /// list, so choosing a new description discards an earlier color filter.
        /// </summary>
        List<ShroudBootModel> lstShroudBootModel = new List<ShroudBootModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        ShroudBootActuatorsDB objShroudBootActuatorsDB = new ShroudBootActuatorsDB();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public ShroudBootActuators()
        {
            InitializeComponent();
            try
            {
                
                // Sizes are fractions of the screen: for example, the popup takes 80% of the width
                // and half the height, and each popup button takes 20% of the width.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;                
                lstShroudBootModel = objShroudBootActuatorsDB.GetShroudBootList().ToList();
                // PadNumbers is used only as the sort key, so numbers inside descriptions sort by
                // value: "Size 9" and "Size 10" compare as "Size 0000000009" and "Size
                // 0000000010", so 9 comes first, where a plain string sort would put 10 first.
                lstDescription = lstShroudBootModel.Select(s => s.GeneralDescription).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // SingleItem holds the only description when exactly one exists; otherwise it
                // stays null.
                if (lstDescription.Count == 1)
                {
                    SingleItem = lstDescription.FirstOrDefault();
                }
                filteredShroudBootModel = lstShroudBootModel;
                // lstCount_PropertyChanged reads this text to pick the action label, so showing
                // the full count here starts the page in the Explore state unless only one record
                // exists.
                lstCount.Text = lstShroudBootModel.Count.ToString();
              
                lstcart = objCartDB.GetCartlist().ToList();
                // The suggestion lists are built only when the cart has rows; with an empty cart
                // they stay null, and both entry TextChanged handlers then do nothing.
                if(lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Cart project and section names are merged with the price-list ids and
                    // de-duplicated: cart projects {A, B} plus price-list projects {B, C} give {A,
                    // B, C}.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;  
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                
                // Bindings resolve against this page's own public properties.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // Inside a constructor this yields the declaring class's name. The exception is
                // logged and swallowed, so the page still opens, possibly partly filled.
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes the cart page without awaiting; the badge on this page is refreshed by
            // OnAppearing when the user comes back.
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Left-pads each run of digits to at least ten characters with zeros, so ordinal string
        /// order follows numeric order for runs of up to ten digits. For example, "M8x12" becomes
        /// "M0000000008x0000000012". Longer runs are left as they are, because PadLeft never
        /// truncates.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void xGeneralDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is an object. Equals on the description string matches it only when
                // it is the same string value.
                var selectedOption = (sender as Picker).SelectedItem;                
                filteredShroudBootModel = lstShroudBootModel.Where(s => s.GeneralDescription.Equals(selectedOption)).ToList();
                lstCount.Text = filteredShroudBootModel.Count.ToString();
                // Colors available for the chosen description, sorted with the same numeric-aware
                // key as the descriptions.
                lstColor = filteredShroudBootModel.Select(s => s.Color).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // ToList never returns null, so this effectively tests for at least one match.
                // When nothing matches, for example when the picker's selection is null, the color
                // frame is left as it was.
                if (lstColor != null && lstColor.Count > 0)
                {
                    FrameColor.IsVisible = true;
                    xColor.ItemsSource = lstColor;
                    // Details stay hidden until a color narrows the matches.
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // With only one description to choose from, its frame is hidden once it has
                    // been picked.
                    if(lstDescription.Count == 1)
                    {
                        FrameGeneralDesc.IsVisible = false;
                    }
                    // A single color is selected automatically, so the user does not need to pick
                    // it.
                    if (lstColor.Count == 1)
                    {
                        xColor.SelectedItem = lstColor.FirstOrDefault();
                    }
                }
                
            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }           
            
        }
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null when the color picker has no selection, for example after its ItemsSource is
            // replaced.
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    // The filter keeps records that match both the current description and the
                    // chosen color.
                    filteredShroudBootModel = lstShroudBootModel.Where(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem) && s.Color == selectedOption.ToString()).ToList();
                    // Details are shown only for exactly one match. The count label is updated
                    // only here, so with several matches it keeps the count from the description
                    // step.
                    if (filteredShroudBootModel.Count == 1)
                    {
                        lstCount.Text = filteredShroudBootModel.Count().ToString();
                        // Each FirstOrDefault repeats the same query and returns the same record
                        // as filteredShroudBootModel[0]; its Description, MRP, CATNO and Features
                        // fill the detail labels.
                        var xstrDescription = lstShroudBootModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem) && s.Color == selectedOption.ToString()).Description;
                        xDescription.Text = xstrDescription;
                        var xstrMrp = lstShroudBootModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem) && s.Color == selectedOption.ToString()).MRP;
                        xMRP.Text = xstrMrp.ToString();
                        var xstrCATNO = lstShroudBootModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem) && s.Color == selectedOption.ToString()).CATNO;
                        xCATNO.Text = xstrCATNO;
                        var xstrfeatures = lstShroudBootModel.FirstOrDefault(s => s.GeneralDescription.Equals(xGeneralDescription.SelectedItem) && s.Color == selectedOption.ToString()).Features;
                        // A null Features value makes TrimEnd throw, which is logged by the catch
                        // below and leaves the detail frame hidden.
                        xFeatures.Text = xstrfeatures.TrimEnd();
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records that this catalogue number was viewed, under the fixed family,
                        // subfamily and item labels.
                        UserBrowsingData.FillData(xstrCATNO, "Panel Accessories", "Accessories", "Shroud Boot");
                    }
                    else
                    {
                        // Zero or several matches leave no single product to show, so the details
                        // and recommendations are hidden.
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
                
            }
            else
            {
                FrameMCD.IsVisible = true;
            }
        }
        /// <summary>
        /// The action depends on LabelText, which lstCount_PropertyChanged keeps in step with the
        /// count. "Explore" passes every current match on as unsaved Cart objects; any other label
        /// opens the add-to-cart popup.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstItems = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredShroudBootModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "Accessories";
                        objCart.Family = "Panel Accessories";
                        // Convert.ToInt32 throws on text that is not a whole number, such as an
                        // empty string; the catch below logs it and no page is opened.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstItems.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstItems, "Shroud Boot"));
                }
                else
                {
                    // Shows the popup over the page and dims and disables the main content until
                    // OK or Cancel closes it.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }       
        /// <summary>
        /// A count text of "1" gives "Add to Cart"; any other text, such as "3" or "0", gives
        /// "Explore". The null check lets the handler return safely if it runs before lstCount is
        /// assigned.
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
        /// <summary>
        /// Filters the project suggestions by a case-insensitive substring, so "lab" matches "Main
        /// Lab Block".
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> lstStrFilteredText = new List<string>();
                    lstStrFilteredText = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (lstStrFilteredText.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = lstStrFilteredText;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Every name contains the empty string, so without this check clearing the
                    // entry would show the full list.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Setting Text raises TextChanged, which re-filters and shows the list again. The list is
        /// therefore hidden after the text has been set.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        /// <summary>
        /// Works like ProjectSelectEntry_TextChanged, but for section names.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> lstStrFilteredText = new List<string>();
                    lstStrFilteredText = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (lstStrFilteredText.Count() > 0)
                    {
                        SectionNameList.ItemsSource = lstStrFilteredText;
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
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// As in ProjectNameList_ItemTapped, the list is hidden after the text change has re-shown
        /// it.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                /* Save to add in Cart */
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();
                    // Pending rows are those whose status is false; only these count as duplicates
                    // and toward the badge.
                    List<Cart> lstPendingCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses the first match's catalogue number together with
                    // the exact, case-sensitive project and section text. The same item under
                    // another project or section is added again.
                    var xstrCATNO = filteredShroudBootModel.FirstOrDefault().CATNO;
                    if (lstPendingCart.Find(s => s.CATNO.Equals(xstrCATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Calls AddToCart once for each match, reusing one Cart object whose
                        // fields are overwritten on each pass. Every row gets the same project,
                        // section, quantity and discount.
                        foreach (var item in filteredShroudBootModel)
                        {
                            cart.CATNO = item.CATNO;
                            cart.Description = item.Description;
                            cart.MRP = item.MRP;
                            cart.Features = item.Features;
                            cart.SubFamily = "Accessories";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Panel Accessories";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(cart);
                        }
                        // Closes the overlay and re-enables the main content after a successful
                        // add.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of pending cart rows, counted after the new
                        // rows have been written.
                        var intCount = lstcart.Where(s => s.status.Equals(false)).Count();

                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{intCount}", Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }

                }
                
            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Checks run in the order project, section, discount. The first failure shows its message,
        /// hides the earlier ones and returns false. Null and empty text both fail. The discount
        /// must be at least 0 and below 100, so 99.5 passes and 100 fails.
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
            /************* Discount Validation *************/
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
        /// Runs on every appearance, including the return from the cart page, so the badge is
        /// refreshed here.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (lstShroudBootModel == null || lstShroudBootModel.Count == 0)
                {
                    // DisplayAlert is not awaited, so the page is popped straight away while the
                    // warning shows.
                    DisplayAlert("Warning", "No Data in Shroud Boot", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }            
        }
        /// <summary>
        /// Recounts the pending cart rows and puts the number on the first toolbar item's badge;
        /// nothing is set when the page has no toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            try
            {
                lstcart = objCartDB.GetCartlist().ToList();
                var intCount = lstcart.Where(s => s.status.Equals(false)).Count();

                if (ToolbarItems.Count > 0)
                {
                    // Blocks the calling thread for 300 ms before the badge is set.
                    Thread.Sleep(300);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), $"{intCount}", Color.DarkRed, Color.White);
                }

            }
            catch (Exception ex)
            {
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Closes the popup without saving and restores full opacity.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Stores the stepper's double value as text, for example "3". Explore and save convert it
        /// back with Convert.ToInt32, which throws on a fractional value such as "2.5".
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is wholly a number passes. Other
                // text marks discountValue as out of range, so validation refuses it.
                bool isNumeric = System.Text.RegularExpressions.Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text means no discount: discountValue becomes 0 and no error shows.
                // Otherwise "15" gives 15 with no error, "100" or "-5" gives the value with an
                // error, and "abc" or "1e2" gives -1.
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
                var currentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
