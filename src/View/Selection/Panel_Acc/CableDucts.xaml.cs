/*
 * Runs a step-by-step cable duct picker over records read once from CableDuctsSqlDB. Six pickers
 * are used in a fixed order: product, type, slots, size, cut length, color. Each handler filters
 * the full list by its own value plus the earlier pickers' current selections, then fills the next
 * picker. The shared filteredCableDuctsModel holds the current matches, and its count in lstCount
 * switches the action label between Explore and Add to Cart. Explore passes every match to
 * SharedExploreItems. Add to Cart opens a popup for project, section, quantity and discount, and
 * then writes a row through CartDB.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.CableDuctsDB;
using System.Linq;
using CyleRa.CommonUtlity;
using System.Text.RegularExpressions;
using CyleRa.Interface;
using MeldaNix.ViewModels;
using System.Reflection;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using System.Collections.ObjectModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Services;
using System.ComponentModel;
using CyleRa.View.SharedItemsExplore;
using CyleRa.View.CartView;
using CyleRa.CommonUtlity.BrowsingData;
using System.Threading;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CableDucts : ContentPage
    {
        /// <summary>
        /// Distinct values offered by each picker, rebuilt by the handler of the picker before it;
        /// lstProduct is filled once in the constructor.
        /// </summary>
        public List<string> lstProduct { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstSlots { get; set; }
        public List<string> lstSize { get; set; }
        public List<string> lstCutLength { get; set; }
        public List<string> lstColor { get; set; }
        /// <summary>
        /// Project and section name suggestions; they stay null when the cart is empty at
        /// construction, so the suggestion handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Last value set by xDiscount_TextChanged: 0 for empty text, -1 for text that isn't a
        /// number, otherwise the parsed number; ValidateFieldsInput accepts only 0 up to but not
        /// including 100.
        /// </summary>
        public decimal discountValue;

        /// <summary>
        /// Records matching the current picker selections. It starts as the same list instance as
        /// lstCableDuctsModel; each handler then replaces it with a new filtered list, so the
        /// master list itself is never changed.
        /// </summary>
        public List<CableDuctsModel> filteredCableDuctsModel = new List<CableDuctsModel>();
        /// <summary>
        /// Full set of cable duct records loaded in the constructor; every filter starts from this
        /// list, not from the previous filtered result.
        /// </summary>
        private List<CableDuctsModel> lstCableDuctsModel = new List<CableDuctsModel>();
        private CableDuctsSqlDB objCableDuctsSqlDB = new CableDuctsSqlDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        /// <summary>
        /// Local cart rows, re-read after an add and on appearing so badge counts follow the
        /// database.
        /// </summary>
        private List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Set when a name is tapped in the matching suggestion list rather than typed.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        public CableDucts()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the screen; for example, on a screen 1000 units tall the
                // submit bar gets 70 and the popup 500.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;

                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = (ScreenheightWidth.Instance.GetScreenHeight() * 0.5);

                btnokayAddtoCart.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth() * 0.2);
                btnCancel.WidthRequest = (ScreenheightWidth.Instance.GetScreenWidth() * 0.2);
                StackSubmit.WidthRequest = App.Screen_Width;

                exploreCounts.WidthRequest = (App.Screen_Width * 0.2);
                LabelText.WidthRequest = (App.Screen_Width * 0.7);

                // If this read throws, control goes to the catch below and the list stays empty,
                // which OnAppearing answers with a warning and a pop.
                lstCableDuctsModel = objCableDuctsSqlDB.GetCableDuctsList()
                                   .ToList();

                // PadNumbers supplies only the sort key, so "10" lands after "9" while the
                // displayed strings stay unpadded; duplicates are dropped after sorting.
                lstProduct = lstCableDuctsModel
                    .Select(s => s.Product)
                    .OrderBy(s => PadNumbers(s))
                    .Distinct()
                    .ToList();

                // With a single product there is nothing to choose, so it is selected up front.
                if (lstProduct.Count == 1)
                {
                    xProduct.SelectedItem = lstProduct.FirstOrDefault();
                }
                // Until a product is chosen, every record counts as a match.
                filteredCableDuctsModel = lstCableDuctsModel;
                // Writing the count raises lstCount_PropertyChanged, which sets the action label;
                // a table holding exactly one record already shows Add to Cart.
                lstCount.Text = lstCableDuctsModel.Count.ToString();

                // Suggestion lists are built only when the cart holds at least one row.
                lstcart = objCartDB.GetCartlist().ToList();
                if (lstcart.Count > 0)
                {
                    // Price-list selections supply further project and section names besides those
                    // stored in the cart.
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // The merged lists are de-duplicated, so a name found in both the cart and the
                    // price list appears once.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Binding is set after the lists above are filled.
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the page still opens with whatever was
                // loaded before the failure; every handler below follows the same pattern.
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The cart page is pushed on top of this one; returning to this page runs OnAppearing,
            // which refreshes the badge.
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Pads the numbers.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string PadNumbers(string input)
        {


            // Each run of digits is left-padded with zeros to 10 characters, so text comparison
            // orders numbers by value: "M9" becomes "M0000000009" and sorts before "M10"
            // ("M0000000010"). Runs already 10 or more digits long stay as they are.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xProduct control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null selection is ignored, so clearing the picker leaves the later steps as
                // they were.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list, not the current matches, so changing the product
                    // starts the narrowing over.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();

                    // Type options come only from records of the chosen product, sorted by their
                    // padded numbers.
                    lstType = filteredCableDuctsModel
                      .Select(s => s.Type)
                      .OrderBy(s => PadNumbers(s))
                      .Distinct()
                      .ToList();

                    // Showing the type step hides every later step and the product details, so
                    // stale slots, size, cut length and color stay hidden until picked again.
                    if (lstType != null && lstType.Count > 0)
                    {
                        xType.ItemsSource = lstType;
                        FrameType.IsVisible = true;
                        FrameSlots.IsVisible = false;
                        FrameSize.IsVisible = false;
                        FrameCutLength.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone type is selected automatically; when this changes the selection
                        // it raises xType_SelectedIndexChanged, so single-option steps chain
                        // forward without input.
                        if (lstType.Count == 1)
                        {
                            xType.SelectedItem = lstType.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the xType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Records must match both the chosen type and the product picker's current
                    // item; Equals compares the record string with the selected object, so only
                    // exact, case-sensitive matches count.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.Type.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();
                    lstSlots = filteredCableDuctsModel
                      .Select(s => s.Slots).OrderBy(s => PadNumbers(s))
                      .Distinct()
                      .ToList();
                    if (lstSlots != null && lstSlots.Count > 0)
                    {
                        // Reveals the slots step and hides every step after it, including the
                        // details frames.
                        xSlots.ItemsSource = lstSlots;
                        FrameSlots.IsVisible = true;
                        FrameSize.IsVisible = false;
                        FrameCutLength.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstSlots.Count == 1)
                        {
                            // As with type, a single slots value is chosen for the user and the
                            // cascade continues.
                            xSlots.SelectedItem = lstSlots.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Handels the selected Item change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xSlots_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each deeper step repeats every earlier criterion instead of reusing
                    // filteredCableDuctsModel, so the result depends only on the pickers' current
                    // values: product A, type B and slots 2 keep just the records with all three.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.Slots.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();

                    lstSize = filteredCableDuctsModel
                      .Select(s => s.Size).OrderBy(s => PadNumbers(s))
                      .Distinct()
                      .ToList();
                    if (lstSize != null && lstSize.Count > 0)
                    {
                        // Reveals the size step and hides cut length, color and the details
                        // frames.
                        xSize.ItemsSource = lstSize;
                        FrameSize.IsVisible = true;
                        FrameCutLength.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstSize.Count == 1)
                        {
                            xSize.SelectedItem = lstSize.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Handles the seletced index change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Four criteria now apply: size, slots, type and product.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.Size.Equals(selectedOption) && s.Slots.Equals(xSlots.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();

                    // Cut lengths sort by padded numbers, so "500" (key "0000000500") comes before
                    // "1000" (key "0000001000").
                    lstCutLength = filteredCableDuctsModel
                       .Select(s => s.CutLength)
                       .OrderBy(s => PadNumbers(s))
                       .Distinct()
                       .ToList();

                    if (lstCutLength != null && lstCutLength.Count > 0)
                    {
                        // Reveals the cut length step and hides color and the details frames.
                        xCutLength.ItemsSource = lstCutLength;
                        FrameCutLength.IsVisible = true;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstCutLength.Count == 1)
                        {
                            xCutLength.SelectedItem = lstCutLength.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Handles the select index Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xCutLength_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All five selections must match; if an earlier picker has no item, Equals
                    // against null is false, the result is empty and no color options appear.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.CutLength.Equals(selectedOption) && s.Size.Equals(xSize.SelectedItem) && s.Slots.Equals(xSlots.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();
                    lstColor = filteredCableDuctsModel
                       .Select(s => s.Color).OrderBy(s => PadNumbers(s))
                       .Distinct()
                       .ToList();
                    if (lstColor != null && lstColor.Count > 0)
                    {
                        // Color is the last step; the details frames stay hidden until a color
                        // narrows the matches to one record.
                        xColor.ItemsSource = lstColor;
                        FrameColor.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstColor.Count == 1)
                        {
                            xColor.SelectedItem = lstColor.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Handles the selecetd index change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All six criteria must match. With a single match its details are shown and
                    // recorded; with several, the count stays above 1 and the label stays Explore.
                    filteredCableDuctsModel = lstCableDuctsModel.Where(s => s.Color.Equals(selectedOption) && s.CutLength.Equals(xCutLength.SelectedItem) && s.Size.Equals(xSize.SelectedItem) && s.Slots.Equals(xSlots.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCableDuctsModel.Count.ToString();

                    // Only one record can be shown as a product, so details appear just when the
                    // match is unique.
                    if (filteredCableDuctsModel.Count == 1)
                    {
                        var _cableducts = filteredCableDuctsModel.FirstOrDefault();
                        xCATNO.Text = _cableducts.CATNO;
                        xDescription.Text = _cableducts.Description;
                        xMRP.Text = _cableducts.MRP;
                        // Trailing whitespace in Features is trimmed for display only; cart rows
                        // get the untrimmed text.
                        xFeatures.Text = _cableducts.Features.TrimEnd();
                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;
                        // Passes the catalogue number with fixed family and sub-family labels to
                        // UserBrowsingData.FillData.
                        UserBrowsingData.FillData(_cableducts.CATNO, "Panel Accessories", "Cable Ducts", null);
                    }
                }
                else
                {
                    // Reached when the color selection is cleared: product details and
                    // recommendations are hidden.
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Handles the stack gesture tapped event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text picks the action: Explore whenever the match count isn't 1,
                // otherwise the add-to-cart popup.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> objCart = new List<Cart>();
                    Cart _cart = null;
                    // Every current match becomes a Cart object carrying the chosen quantity; the
                    // list is passed to SharedExploreItems, not written to CartDB here.
                    foreach (var item in filteredCableDuctsModel)
                    {
                        _cart = new Cart();
                        _cart.CATNO = item.CATNO;
                        _cart.Description = item.Description;
                        _cart.MRP = item.MRP;
                        _cart.Features = item.Features;
                        _cart.SubFamily = "Cable Ducts"; ;
                        _cart.Family = "Panel Accessories";
                        // QuantityLabel holds the stepper value as text, for example "3" from a
                        // NewValue of 3.0, and is parsed back to an int.
                        _cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCart.Add(_cart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(objCart, ""));
                }
                else
                {
                    // Opens the popup and dims and disables the page behind it; btnCancel_Clicked
                    // and a successful add undo this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Handles the propert changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null check skips work if the handler runs before the field is assigned.
            if (lstCount != null)
            {
                // Runs for any property change on lstCount, so the label follows every count
                // written by the constructor and handlers; exactly one match means a single
                // product can be added.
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
        /// Handles the text Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Null unless the constructor found a non-empty cart, in which case no suggestions
                // appear.
                if (lstStrProjectName != null)
                {
                    errorProjectSelectEntry.IsVisible = false;
                    List<string> filteredStringsLstProject = new List<string>();
                    // Case-insensitive substring match: typing "pan" suggests "Main Panel".
                    filteredStringsLstProject = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();

                    if (filteredStringsLstProject.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredStringsLstProject;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Contains("") is true for every name, so an empty entry would list them all;
                    // the list is hidden instead.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Tapping a suggestion copies it into the entry.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            // Setting Text above raises ProjectSelectEntry_TextChanged, which shows the list again
            // with the chosen name; hiding it afterwards keeps it closed.
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Handles the text Change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Works like the project handler: null suggestions mean nothing to filter.
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    List<string> filteredStringsLstSection = new List<string>();
                    // Same case-insensitive substring match as for projects.
                    filteredStringsLstSection = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();

                    if (filteredStringsLstSection.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredStringsLstSection;
                        SectionNameList.IsVisible = true;
                    }
                    else
                    {
                        SectionNameList.IsVisible = false;
                    }
                    // An empty entry would match every name, so the list is hidden.
                    if (SelectSectionEntry.Text == "")
                    {
                        SectionNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            // Hidden after the Text assignment, which re-opened the list through
            // SelectSectionEntry_TextChanged.
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Handles the Click event of the btnokayAddtoCart control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens unless project, section and discount pass; ValidateFieldsInput
                // shows the matching error label.
                if (ValidateFieldsInput())
                {
                    Cart _cart = new Cart();
                    // Only cart rows with status false are compared, and a duplicate needs the
                    // same catalogue number, project and section, so the same item can be added
                    // again under another section.
                    List<Cart> filteredCartList = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is reached when the label isn't Explore, which
                    // lstCount_PropertyChanged sets for exactly one match, so the first record is
                    // the chosen product.
                    var itemCatNo = filteredCableDuctsModel.FirstOrDefault().CATNO;
                    if (filteredCartList.Find(s => s.CATNO.Equals(itemCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("This item is already added to cart.");
                    }
                    else
                    {

                        foreach (var item in filteredCableDuctsModel)
                        {
                            _cart.CATNO = item.CATNO;
                            _cart.Description = item.Description;
                            _cart.MRP = item.MRP;
                            _cart.Features = item.Features;
                            _cart.SubFamily = "Cable Ducts"; ;
                            // ItemAddedDate takes local time; status false matches the filter used
                            // by the duplicate check and the badge count.
                            _cart.ItemAddedDate = DateTime.Now;
                            _cart.Family = "Panel Accessories";
                            _cart.ProjectName = ProjectSelectEntry.Text;
                            _cart.SectionName = SelectSectionEntry.Text;
                            _cart.IsSavedToServer = false;
                            _cart.status = false;
                            _cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty discount field leaves DiscountPercentage at its default;
                            // otherwise the text already checked by xDiscount_TextChanged is
                            // parsed as a double.
                            if (xDiscount.Text != "")
                            {
                                _cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }

                            objCartDB.AddToCart(_cart);
                        }
                        // Hides the overlay and re-enables the page at 0.9 opacity.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // The cart is re-read so the badge counts status-false rows including the
                        // new one, for example 4 after adding to 3.
                        lstcart = objCartDB.GetCartlist().ToList();
                        int items = lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item, and only when the page has
                        // one.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>(DependencyFetchTarget.GlobalInstance).SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", items), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>(DependencyFetchTarget.GlobalInstance).Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Method to Validate Fields Input
        /// </summary>
        /// <returns>true or false</returns>
        public bool ValidateFieldsInput()
        {
            // Checks run in the order project, section, discount and stop at the first failure;
            // each later branch hides the earlier fields' error labels.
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
                // discountValue is -1 after non-numeric text, so such text fails here even though
                // the field isn't empty.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            // Every check passed, so all error labels are cleared.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }

        protected override void OnAppearing()
        {
            try
            {
                // No data, from an empty table or a failed load in the constructor, gets a warning
                // and leaves the page. Neither DisplayAlert nor PopAsync is awaited, so the pop
                // starts while the alert is shown.
                if (lstCableDuctsModel == null || lstCableDuctsModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Cable Ducts", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                else
                {
                    // Otherwise the cart badge is refreshed, also when coming back from the cart
                    // page.
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Method to update the cart count
        /// </summary>
        public void UpdatSelectionView()
        {
            // The badge shows the number of cart rows whose status is false.
            lstcart = objCartDB.GetCartlist().ToList();
            int items = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set; when called from
                // OnAppearing that is the UI thread.
                Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>(DependencyFetchTarget.GlobalInstance).SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", items), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Handles the Cancel event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Reverses what OnStackGestureExploreTapped did to open the popup and restores full
            // opacity; text typed into the fields is kept.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }

        /// <summary>
        /// Handles the Qyantity Increase/Decrease event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label carries the stepper value to the explore and add-to-cart handlers, which
            // parse it with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Discount Valuation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it succeeds only when the whole text is a number.
                // If Convert.ToDecimal then fails, control goes to the catch
                // block and discountValue keeps its previous value.
                bool validation = Regex.IsMatch(xDiscount.Text.ToString(), @"^-?\d+(?:\.\d+)?$");
                // Examples: "12.5" gives 12.5 with no error; "100" or "-5" parse but show the
                // error; "abc" or ".5" fail the pattern and set -1.
                if (xDiscount.Text != "")
                {
                    if (validation == true)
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
                        // -1 lies outside the accepted range, so ValidateFieldsInput rejects the
                        // add until the text is corrected.
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field means no discount and passes validation.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
