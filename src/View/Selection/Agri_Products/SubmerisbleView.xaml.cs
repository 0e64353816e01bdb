/*
 * Runs a page for choosing a submersible cable from a local list with three linked pickers (type,
 * then rating, then meter) and adding the single matching item to a cart. The constructor loads
 * every cable once into lstFlatCableModel. Each picker handler refilters that full list by all
 * choices made so far into filteredFlatCableModel, updates the count label and fills the next
 * picker, selecting its value when only one is left. A change to the count label switches the
 * bottom button between exploring every match and opening an add-to-cart popup. The popup collects
 * project, section, quantity and discount, validates them, writes a cart row and refreshes the
 * toolbar badge with the number of unsaved cart rows.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
using CyleRa.Model.AgriProductsModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MeldaNix.ViewModels;
using System.Reflection;
using CyleRa.Services;
using CyleRa.Model.PriceList_ProductSelection;

namespace CyleRa.View.Selection.Agri_Products
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmerisbleView : ContentPage
    {
        /// <summary>
        /// Distinct cable types, sorted with PadNumbers, used as the items of the first picker.
        /// </summary>
        public List<string> lstType { get; set; }

        /// <summary>
        /// Set only when exactly one type exists. BindingContext is the page itself, so XAML
        /// bindings can read it.
        /// </summary>
        public string FirstItem { get; set; }
        /// <summary>
        /// Ratings left for the chosen type. Rebuilt on every type change.
        /// </summary>
        public List<string> lstRating { get; set; }
        /// <summary>
        /// Meters left for the chosen type and rating. Rebuilt on every rating change.
        /// </summary>
        public List<string> lstMeter { get; set; }

        /// <summary>
        /// Project names found in the price-list selection table. Merged into lstStrProjectName.
        /// </summary>
        public List<string> listProject { get; set; }

        /// <summary>
        /// Section names found in the price-list selection table. Merged into lstStrSectionName.
        /// </summary>
        public List<string> listSelection { get; set; }


        /// <summary>
        /// Suggestions for the project entry. Stays null when the cart is empty at construction,
        /// which sends ProjectSelectEntry_TextChanged to its else branch.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }

        /// <summary>
        /// Suggestions for the section entry, built the same way as lstStrProjectName.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Set to true when a project suggestion is tapped.
        /// </summary>
        public bool isSelectedfromProjectList;


        /// <summary>
        /// Set to true when a section suggestion is tapped.
        /// </summary>
        public bool isSelectedfromSectionList;


        /// <summary>
        /// Every cable row, loaded once. The picker handlers filter from this list, never from the
        /// previous filter result.
        /// </summary>
        public List<FlatCableModel> lstFlatCableModel = new List<FlatCableModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        /// <summary>
        /// The current narrowed set. It starts as the same list object as lstFlatCableModel and is
        /// replaced by a new list on each picker change.
        /// </summary>
        public List<FlatCableModel> filteredFlatCableModel= new List<FlatCableModel>();
        public FlatCableDB objFlatCableDB = new FlatCableDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Parsed discount percentage. Stays 0 while the entry is empty and is set to -1 for text
        /// that is not a number, so ValidateFieldsInput can reject it.
        /// </summary>
        public decimal discountValue;
        public SubmerisbleView()
        {
            // Must come first, because the lines below size the controls it creates.
            InitializeComponent();

            try
            {
                #region Set Input Values

                // Sizes are fractions of the screen. The popup takes 80% of the width and 50% of
                // the height, and each popup button takes 20% of the width.
                StackSubmit.HeightRequest = (ScreenheightWidth.Instance.GetScreenHeight()) * 0.07;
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
                #endregion

                // read flat cable data
                lstFlatCableModel = objFlatCableDB.GetFlatCableList().ToList();

                //fill type data
                lstType = lstFlatCableModel.Select(s => s.Type).OrderBy(s => (PadNumbers(s))).Distinct().ToList();

                // if only one item is available for type then assign that to initial
                if (lstType.Count == 1)
                {
                    FirstItem = lstType.FirstOrDefault();
                }
                

                //Initially set FilteredSelection to all selection
                filteredFlatCableModel = lstFlatCableModel;

                //change lstcount initial value 
                lstCount.Text = lstFlatCableModel.Count.ToString();
                

                // The cart is read here only to decide whether the project and section suggestion
                // lists get filled.
                lstcart = objCartDB.GetCartlist().ToList();

                // When the cart is empty, neither suggestion list nor its ItemsSource is set.
                if (lstcart.Count > 0)
                {
                    //Fill ProductSelection from database
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    // The names from the price-list selection table are merged below with the
                    // names already used in the cart.
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // The cart is read again here instead of reusing lstcart. Each call projects
                    // one name column and removes duplicates.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // Merge, then deduplicate again. For example, cart names "A","B" and
                    // price-list names "B","C" give "A","B","C".
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }


                // Binding to the page itself exposes the public list and string properties to the
                // XAML.
                BindingContext = this;


            }
            catch (Exception ex)
            {
                #region Catch Exception
                // The declaring type of the current method and the runtime type name are both
                // passed to the error log together with the exception details.
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }

        //to sort string in int with alpha numeric
        public static string PadNumbers(string input)
        {
            // Each run of digits is padded to 10 characters so that string order matches numeric
            // order. For example, "9 mm" becomes "0000000009 mm" and "10 mm" becomes "0000000010
            // mm", so 9 sorts before 10. Runs longer than 10 digits stay as they are.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        //Click the cart view
        void CartIcon_Clicked(object sender, System.EventArgs e)
        {
            // Opens the cart page on top of the navigation stack without awaiting it.
            Navigation.PushAsync(new CartView.CartWindow());
        }

        /// <summary>
        /// The first picker level. It resets the narrowed set to the chosen type only.
        /// </summary>
        void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is compared against Type below. A null selection matches no rows,
                // so the count becomes 0 and no rating list is shown.
                var selectedOption = (sender as Picker).SelectedItem;

                //filllter the data according to type
                filteredFlatCableModel = lstFlatCableModel.Where(s => s.Type.Equals(selectedOption)).ToList();


                //Get count of filteredSelection
                lstCount.Text = filteredFlatCableModel.Count.ToString();


                //Fill data according to rating 
                lstRating = filteredFlatCableModel.Select(s => s.Rating).OrderBy(s => (PadNumbers(s))).Distinct().ToList();

                //whenever data is availble in list
                if (lstRating != null && lstRating.Count > 0)
                {
                    // Replacing the ItemsSource clears the rating picker's items, so the earlier
                    // rating choice no longer applies.
                    xRating.ItemsSource = lstRating;

                    //render whole new layout 
                    FrameRating.IsVisible = true;
                    // Hides the meter picker, the detail frame and the recommendation, because
                    // they belonged to the earlier rating choice.
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;

                    // With a single rating, selecting it programmatically raises
                    // xRating_SelectedIndexChanged, which carries on down the cascade without any
                    // user input.
                    if (lstRating.Count == 1)
                    {
                        xRating.SelectedItem = lstRating.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }

        }

        /// <summary>
        /// The second picker level. It filters by rating and by the type currently selected in
        /// xType.
        /// </summary>
        void xRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object selectedOption = (sender as Picker).SelectedItem;

                // A null selection comes when the picker has no chosen item, for example after its
                // ItemsSource is replaced. It is ignored and the current state is kept.
                if (selectedOption != null)
                {
                    //filter data according to rating as well as type
                    filteredFlatCableModel = lstFlatCableModel.Where(s => s.Rating.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem)).ToList();

                    lstCount.Text = filteredFlatCableModel.Count.ToString();

                    // Meters left for this type and rating, sorted numerically through PadNumbers.
                    lstMeter = filteredFlatCableModel.Select(s => s.Meter).OrderBy(s => (PadNumbers(s))).Distinct().ToList();

                    if (lstMeter != null && lstMeter.Count > 0)
                    {
                        xMeter.ItemsSource = lstMeter;

                        // Shows the meter picker and hides the details until a meter narrows the
                        // set to one row.
                        FrameMeter.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With a single meter, selecting it raises xMeter_SelectedIndexChanged,
                        // which may fill the product details at once.
                        if (lstMeter.Count == 1)
                        {
                            xMeter.SelectedItem = lstMeter.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }

        /// <summary>
        /// The last picker level. It filters by all three picker values together.
        /// </summary>
        void xMeter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other handlers, this cast and its SelectedItem read sit outside the try
            // block.
            var selectedOption = (sender as Picker).SelectedItem;

            if (selectedOption != null)
            {
                try
                {
                    //filter data according to meter, rating and type
                    filteredFlatCableModel = lstFlatCableModel.Where(s => s.Meter.Equals(selectedOption) &&  s.Rating.Equals(xRating.SelectedItem) && s.Type.Equals(xType.SelectedItem)).ToList();


                    //change the value of count in blue detail
                    lstCount.Text = filteredFlatCableModel.Count.ToString();

                    // The details appear only when type, rating and meter identify exactly one
                    // row. With 0 or more than 1 match, they are hidden.
                    if(filteredFlatCableModel.Count == 1)
                    {
                        FlatCableModel objFlatCableModel = filteredFlatCableModel.FirstOrDefault();

                        // Copies the single row's fields into the detail labels. MRP is shown with
                        // its default ToString format.
                        xDescription.Text = objFlatCableModel.Description;
                        xMRP.Text = objFlatCableModel.MRP.ToString();
                        xCATNO.Text = objFlatCableModel.CATNO;
                        xFeatures.Text = objFlatCableModel.Features;



                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;


                        // Records that this catalogue number was viewed, under the same family and
                        // subfamily strings that are written to cart rows.
                        UserBrowsingData.FillData(objFlatCableModel.CATNO, "Agri Products", "Submersible cables", null);
                    }
                    else {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                    }
                }
                catch (Exception ex)
                {
                    #region Catch Exception
                    string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                    #endregion
                }
            }
        }

        /// <summary>
        /// The action depends on the label text that lstCount_PropertyChanged sets. "Explore" means
        /// the count is not 1. Any other text opens the add-to-cart popup.
        /// </summary>
        void OnStackGestureExploreTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> objCartList = new List<Cart>();
                    Cart cartitems = null;

                    // Every narrowed row becomes a Cart object with the current quantity. These
                    // objects are passed to the explore page, not saved here.
                    foreach (FlatCableModel eachItem in filteredFlatCableModel)
                    {
                        cartitems = new Cart();
                        cartitems.CATNO = eachItem.CATNO;
                        cartitems.Description = eachItem.Description;
                        cartitems.MRP = eachItem.MRP;
                        cartitems.Features = eachItem.Features;
                        cartitems.SubFamily = "Submersible cables";
                        cartitems.Family = "Agri Products";
                        // The quantity comes from the label text that StepperQty_ValueChanged
                        // writes. Text that is not a whole number throws and is logged by the
                        // catch.
                        cartitems.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCartList.Add(cartitems);
                    }
                    Navigation.PushAsync(new SharedItemsExplore.SharedExploreItems(objCartList, ""));
                }
                else
                {
                    // Shows the popup overlay and disables and dims the main layout so that only
                    // the popup can be used.
                    AbsoluteLay.IsVisible = true  ;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = .1;
                    
                }
            }
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }

        /// <summary>
        /// Runs on any property change of the count label, not only Text. It keeps the bottom
        /// button label in step with the count.
        /// </summary>
        void lstCount_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
                    // Compares the displayed text, so "Add to Cart" appears only when exactly one
                    // row matches.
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
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }

        /// <summary>
        /// Tapping a suggestion copies it into the entry, which raises
        /// ProjectSelectEntry_TextChanged, and then hides the list.
        /// </summary>
        void ProjectNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;

            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters the project suggestions by a case-insensitive substring of the entry text.
        /// </summary>
        void ProjectSelectEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> filteredstrProjectName = new List<string>();
                // Counts exact case-insensitive matches. A tapped suggestion always matches
                // itself, so the handler returns early for it.
                int count = (from item in lstStrProjectName
                            where item.ToLower().Equals(ProjectSelectEntry.Text.ToLower())
                            select item).Count();

                filteredstrProjectName = (from item in lstStrProjectName
                                          where item.ToLower().Contains(ProjectSelectEntry.Text.ToLower())
                                          select item).ToList();
                // An exact match returns before the list visibility or the error label is touched.
                if (count > 0)
                {
                    return;
                }
                else if ((filteredstrProjectName.Count()) > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;

                    ProjectNameList.ItemsSource = filteredstrProjectName;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }

                // Empty text matches every suggestion through Contains(""), so the list is shown
                // first. This check then hides it and shows the error label instead.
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
        /// Works the same way as ProjectSelectEntry_TextChanged, but for the section entry and its
        /// suggestions.
        /// </summary>
        void SelectSectionEntry_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> filteredstrSectionName = new List<string>();
                // An exact case-insensitive match makes the handler return and leave the list as
                // it is.
                int count = (from item in lstStrSectionName
                            where item.ToLower().Equals(SelectSectionEntry.Text.ToLower())
                            select item).Count();

                filteredstrSectionName = (from item in lstStrSectionName
                                          where item.ToLower().Contains(SelectSectionEntry.Text.ToLower())
                                          select item).ToList();
                if (count > 0)
                {
                    return;
                }
                else if ((filteredstrSectionName.Count()) > 0)
                {
                    SectionNameList.ItemsSource = filteredstrSectionName;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }

                // Empty text first shows every suggestion. This block then hides the list and
                // shows the error.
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
        /// Copies the tapped section into the entry, which raises SelectSectionEntry_TextChanged,
        /// and then hides the list.
        /// </summary>
        void SectionNameList_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;

            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Saves the narrowed item to the cart under the entered project and section. The popup is
        /// reached only when the count label reads 1.
        /// </summary>
        void btnokayAddtoCart_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart cart = new Cart();

                    //to use cart for checking only items which are not saved
                    List<Cart> objlstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();


                    string objCatNo = filteredFlatCableModel.FirstOrDefault().CATNO;
                    // A duplicate means the same catalogue number, project name and section name.
                    // Names are compared case-sensitively here, unlike the suggestion filtering.
                    if (objlstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        

                        // Each pass writes the fields of one row and saves it. With a single match
                        // this is exactly one cart row.
                        foreach (FlatCableModel eachItem in filteredFlatCableModel)
                        {
                            cart.CATNO = eachItem.CATNO;
                            cart.Description = eachItem.Description;
                            cart.MRP = eachItem.MRP;
                            cart.Features = eachItem.Features;
                            cart.SubFamily = "Submersible cables";
                            cart.ItemAddedDate = DateTime.Now;
                            cart.Family = "Agri Products";
                            cart.ProjectName = ProjectSelectEntry.Text;
                            cart.SectionName = SelectSectionEntry.Text;
                            cart.IsSavedToServer = false;
                            cart.status = false;
                            cart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // A blank discount leaves DiscountPercentage unset. Non-blank text has
                            // already passed ValidateFieldsInput through discountValue.
                            if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                            {
                                cart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }


                            objCartDB.AddToCart(cart);

                        }

                        // Hides the overlay and enables the main layout again at 0.9 opacity,
                        // while btnCancel_Clicked restores it to 1.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;

                        //Change the badge count as well as the visibility of cart icon according to the items available in the cart
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of unsaved cart rows after the insert, the
                        // same count UpdatSelectionView uses.
                        int count = lstcart.Where(s => s.status.Equals(false)).Count();
                        if (ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);

                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }
        /// <summary>
        /// Checks the fields in order: project, then section, then discount. Only the first failure
        /// shows its error label, and each earlier label is hidden.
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

            errorDiscountLabel.IsVisible = false;

            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;

            return true;

        }
        /// <summary>
        /// Runs each time the page appears, so the badge is refreshed after returning from the cart
        /// page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                
                // With no cable rows there is nothing to select. The alert and PopAsync are both
                // started without awaiting them.
                if (lstFlatCableModel == null || lstFlatCableModel.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in Submersible Cables", "Ok");
                    Navigation.PopAsync();
                    return;
                }

                UpdatSelectionView();
            }
            catch (Exception ex)
            {
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }
        }
        /// <summary>
        /// Counts the unsaved cart rows and shows that number on the first toolbar item, if there
        /// is one.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                Thread.Sleep(300);

                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);

            }
        }

        /// <summary>
        /// Closes the popup without saving and restores full opacity and input to the main layout.
        /// </summary>
        void btnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;

            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Copies the stepper value into the quantity label, which the explore and add-to-cart
        /// handlers parse as an integer.
        /// </summary>
        void StepperQty_ValueChanged(System.Object sender, Xamarin.Forms.ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Keeps discountValue and the discount error label in step with the entry as the user
        /// types.
        /// </summary>
        void xDiscount_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so the whole text must be a number. Any other text
                // shows the error label and marks discountValue as out of range.
                var IsNumber = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                // Empty text counts as no discount. It resets discountValue to 0 so validation
                // passes.
                if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                {
                    if (IsNumber)
                    {
                        // Within the range check, 12.5 shows no error, while -3 or 150 show the
                        // error but are still stored, so ValidateFieldsInput rejects them.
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
                #region Catch Exception
                string currentClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                #endregion
            }

        }
    }
}
