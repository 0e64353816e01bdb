/*
 * Lets the user narrow the APFC relay records from the local database through three cascading
 * pickers (family, then sub family, then steps), and add the one remaining record to the cart
 * under a project and section name. Every picker handler rebuilds filteredAPFC_RelayList from the
 * full list lstAPFC_Relay and writes its size into lstCount. The text of lstCount then decides
 * whether the bottom bar explores the matches or opens the add-to-cart popup. Project and section
 * suggestions come from existing cart rows merged with price list selections. The discount entry
 * stores its parsed value in discountValue, which ValidateFieldsInput checks before any cart row
 * is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.DatabaseSqlLite;
using CyleRa.Model;
using CyleRa.CommonUtlity;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.Services;
using CyleRa.Interface;
using CyleRa.View.SharedItemsExplore;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using System.Collections.ObjectModel;

namespace CyleRa.View.Selection.PQS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class APFC_RelayView : ContentPage
    {
        #region Price List
        /// <summary>
        /// Read only in the constructor, and only when the cart already holds rows; its project and
        /// section names are merged into the suggestion lists.
        /// </summary>
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        #endregion

        #region "Declaration"
        /// <summary>
        /// Queried once in the constructor. The resulting lstAPFC_Relay is the unfiltered source
        /// that every picker handler filters again from scratch, so an earlier choice narrows a
        /// later query only through the picker values that handler reads.
        /// </summary>
        APFCRelayDB objAPFC_RelayDB = new APFCRelayDB();
        /// <summary>
        /// Declaring List APFC Relay
        /// </summary>
        List<APFC_Relay> lstAPFC_Relay = new List<APFC_Relay>();
        /// <summary>
        /// Current match set, rebuilt by each picker handler. The bottom bar tap reads it to build
        /// explore items, and the add-to-cart button takes the CATNO of its first element. It
        /// starts as the same list object as lstAPFC_Relay, not a copy.
        /// </summary>
        public List<APFC_Relay> filteredAPFC_RelayList = new List<APFC_Relay>();

        /// <summary>
        /// Item sources for the family, sub family and steps pickers; the handler before each one
        /// in the cascade sorts it with PadNumbers and makes it distinct.
        /// </summary>
        public List<string> lststrFamily { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrSteps { get; set; }
        /// <summary>
        /// Set only when the data holds a single family. Like the other auto-properties here, it
        /// raises no change notice, so any binding to it sees the value only because it is assigned
        /// before BindingContext is set at the end of the constructor.
        /// </summary>
        public string SingleItem  { get; set; }
        public List<double?> lststrKVAr{ get; set; }
        /// <summary>
        /// Suggestion lists for the project and section entries. They stay null when the cart was
        /// empty at construction, and the text-changed handlers then do nothing.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Parsed discount percentage, written by xDiscount_TextChanged and read by
        /// ValidateFieldsInput. It starts at 0, so an untouched discount entry passes validation,
        /// while any value outside 0 to below 100 blocks the add.
        /// </summary>
        public decimal discountValue;
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        #endregion

        #region "Add To Cart Variable"
        /// <summary>
        /// lstcart is reloaded from the cart table in the constructor and in UpdatePage;
        /// btnokayAddtoCart_Clicked declares its own local list with the same name.
        /// </summary>
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        public APFC_RelayView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen. With a screen 1000 units high, the submit bar
            // asks for 70 and the popup frame for 500; the popup takes 80 percent of the width and
            // each popup button 20 percent.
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
            // Get APFC Relay list from database
            lstAPFC_Relay = objAPFC_RelayDB.GetAPFC_RelayList().ToList();

            // adding List collection and removing duplicates for family
            lststrFamily = lstAPFC_Relay.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // Show only one item selected in the picker
            if (lststrFamily.Count == 1)
            {
                SingleItem = lststrFamily.FirstOrDefault();
            }
            
            // Before any picker is used, the whole data set counts as the match, so the count
            // shows every record and Explore lists all of them.
            filteredAPFC_RelayList = lstAPFC_Relay;
            lstCount.Text = lstAPFC_Relay.Count.ToString();
            // Loaded here only to decide whether suggestion lists are built; UpdatePage reloads it
            // for the badge.
            lstcart = objCartDB.GetCartlist().ToList();
            //Price List Project Selection
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first and price list names are appended after them. Distinct
                // keeps the first occurrence of each name, so cart ["A","B"] plus price list
                // ["B","C"] gives ["A","B","C"].
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                // These full lists stay in place until the user types; the text-changed handlers
                // then replace ItemsSource with a filtered subset.
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Set last so that bindings read the property values assigned above.
            BindingContext = this;

        }
        /// <summary>
        /// Turns each run of digits into a ten-digit zero-padded run, so plain string order matches
        /// numeric order. "Step 2" becomes "Step 0000000002" and "Step 12" becomes "Step
        /// 0000000012", so 2 sorts before 12. Runs longer than ten digits are left as they are by
        /// PadLeft. The padded key is used only for sorting; the pickers show the original strings.
        /// </summary>
        public static string PadNumbers(string input)
        {
            // Pad every number with zeros to ten digits so that it sorts naturally
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// this methodis used to add items to Number of cart Icon
        /// </summary>
        public void UpdatePage()
        {
            // Rows with status false are the ones counted on the badge; the same filter selects
            // the rows checked for duplicates when adding.
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s=>s.status.Equals(false)).Count();
            // The badge is set only when the page has at least one toolbar item, and it goes on
            // the first one.
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 milliseconds before the badge service runs;
                // the badge update after adding to cart does not pause.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// On appearing of view
        /// </summary>
        protected override void OnAppearing()
        {

            try
            {
                // Neither call is awaited. The warning dialog and the pop are both started, and
                // the method returns at once without refreshing the badge.
                if (lstAPFC_Relay == null || lstAPFC_Relay.Count == 0)
                {
                    DisplayAlert("Warning", "No Data in APFC Relay", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                // Runs on every appearance, so returning from the cart page refreshes the badge
                // count.
                UpdatePage();
            }
            catch (Exception ex)
            {
                // Exceptions are logged through the view model and swallowed, leaving the page
                // open; the other handlers catch the same way.
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// this methodis used to redirect users to cart page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private  void CartIcon_Clicked(object sender, EventArgs e)
        {
             Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }
        /// <summary>
        ///  When Family is selected then Sub Family detail shows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when nothing is chosen, and the handler then changes
                // nothing.
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters from the full list, not from the previous match set, so picking a
                    // different family starts over. String Equals(object) compares text, so the
                    // boxed picker item matches by value.
                    filteredAPFC_RelayList = lstAPFC_Relay.Where(s => s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text  = filteredAPFC_RelayList.Count().ToString();
                    // Sub families "B10" and "B2" come out as B2 then B10.
                    lststrSubFamily = filteredAPFC_RelayList.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        // Showing the sub family frame hides the steps and detail frames, so
                        // details from an earlier choice do not stay on screen.
                        FrameSubfamily.IsVisible = true;
                        FrameSteps.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        // After a choice, the family frame is hidden when there was only one
                        // family to choose from.
                        if (lststrFamily.Count == 1)
                        {
                            FrameFamily.IsVisible = false;
                        }
                        if (lststrSubFamily.Count == 1)
                        {
                            // When this changes the picker's index,
                            // xSubFamily_SelectedIndexChanged runs and continues the cascade
                            // without a tap.
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// When Sub Family is selected then Steps detail shows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // Without the family condition, rows of other families that share the chosen
                    // sub family name would also match.
                    filteredAPFC_RelayList = lstAPFC_Relay.Where(s => s.SubFamily.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem)).ToList();
                    lstCount.Text = filteredAPFC_RelayList.Count().ToString();
                    lststrSteps= filteredAPFC_RelayList.Select(s => s.Steps).OrderBy(s =>PadNumbers(s)).Distinct().ToList();
                    if (lststrSteps != null && lststrSteps.Count > 0)
                    {
                        xSteps.ItemsSource = lststrSteps;
                        FrameSteps.IsVisible = true;
                        FrameMCD.IsVisible = false;
                        FrameRecommedProduct.IsVisible = false;
                        if (lststrSteps.Count == 1)
                        {
                            // Chains like the family handler: a single step is chosen for the
                            // user, which runs xSteps_SelectedIndexChanged.
                            xSteps.SelectedItem = lststrSteps.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void xSteps_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = ((Picker)sender).SelectedItem;
                if (selectedOption != null)
                {
                    // All three picker values must match. If two rows share family, sub family and
                    // steps, the count is 2, the details stay hidden and the bottom bar offers
                    // Explore.
                    filteredAPFC_RelayList = lstAPFC_Relay.Where(s => s.SubFamily.Equals(xSubFamily.SelectedItem) &&  s.Family.Equals(xFamily.SelectedItem) && s.Steps.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredAPFC_RelayList.Count().ToString();
                    // Details and the recommendation frame appear only for exactly one match.
                    if (filteredAPFC_RelayList.Count == 1)
                    {
                        APFC_Relay objAPFC_Relay = filteredAPFC_RelayList.FirstOrDefault();
                        xMRP.Text = objAPFC_Relay.MRP;
                        xDescription.Text = objAPFC_Relay.Description;
                        xFeatures.Text = objAPFC_Relay.Features;
                        xCATNO.Text = objAPFC_Relay.CATNO;
                        FrameMCD.IsVisible = true;
                        FrameRecommedProduct.IsVisible = true;
                        // Records a view of this catalogue number with fixed group labels, each
                        // time a single match is reached.
                        CommonUtlity.BrowsingData.UserBrowsingData.FillData(objAPFC_Relay.CATNO, "PQS", "APFC Relay");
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
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Event Fired when the bottom bar is tapped: explores the filtered items or opens the add to cart popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                // The label text set by lstCount_PropertyChanged selects the branch: any count
                // other than 1 explores, and a count of 1 opens the cart popup.
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objCart = null;

                    // Each match becomes a Cart with fixed family and sub family labels and the
                    // current quantity. Nothing is saved here; the list is only handed to the
                    // explore page.
                    foreach (var ObjItem in filteredAPFC_RelayList)
                    {
                        objCart = new Cart();
                        objCart.CATNO = ObjItem.CATNO;
                        objCart.Description = ObjItem.Description;
                        objCart.MRP = ObjItem.MRP;
                        objCart.Features = ObjItem.Features;
                        objCart.SubFamily = "APFC Relay";
                        objCart.Family = "PQS";
                        // The stepper writes a double's text, so a whole value such as 3 gives "3"
                        // and parses. Text that is not a whole number makes Convert.ToInt32 throw,
                        // and the tap is logged and ignored.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, "ReactorView"));
                }
                else
                {
                    // Shows the popup over the page while the main stack is disabled and dimmed to
                    // 0.1 opacity; btnCancel_Clicked restores both.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }

            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            
        }
        /// <summary>
        /// Compares the text exactly with "1", so the bar reads "Add to Cart" only when one record
        /// matches; "0" and larger counts both give "Explore".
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
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrProjectName != null)
                {
                    // Typing clears the project error that ValidateFieldsInput may have shown.
                    errorProjectSelectEntry.IsVisible = false;
                    var filteredNames = new List<string>();
                    // Case-insensitive substring match: typing "ab" keeps both "Lab A" and "ABC".
                    filteredNames = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                    if (filteredNames.Count() > 0)
                    {
                        ProjectNameList.IsVisible = true;
                        ProjectNameList.ItemsSource = filteredNames;
                    }
                    else
                    {
                        ProjectNameList.IsVisible = false;
                    }
                    // Every name contains the empty string, so an empty entry matches all names;
                    // this check hides the list afterwards instead of showing everything.
                    if (ProjectSelectEntry.Text == "")
                    {
                        ProjectNameList.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (lstStrSectionName != null)
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    var filteredNames = new List<string>();
                    // Same filter as ProjectSelectEntry_TextChanged, applied to the section names.
                    filteredNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                    if (filteredNames.Count() > 0)
                    {
                        SectionNameList.ItemsSource = filteredNames;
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
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting Text runs ProjectSelectEntry_TextChanged, which shows the list again
            // filtered to the tapped name, so the hiding on the next line must come after it.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Same order as in ProjectNameList_ItemTapped.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
       
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Quantity is kept only in this label's text; the explore and add-to-cart paths parse
            // it back with Convert.ToInt32.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Reverses the popup display done in OnStackGestureExploreTapped.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1.0;
        }
        /// <summary>
        /// Add this product to cart for buy button and also ckeck for duplicate entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo;
            try
            {
                // Nothing is read from the cart until project, section and discount pass
                // validation.
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // This local list shadows the field and holds only rows with status false.
                    List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is reached only when the count is 1, so the first match is the
                    // only match.
                    objCatNo = filteredAPFC_RelayList.FirstOrDefault().CATNO;
                    // An item counts as already added only when catalogue number, project and
                    // section all match an open row, so the same item under another section is
                    // added again.
                    if (lstcart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart object is filled for each match and passed to AddToCart; with
                        // the single match, the loop runs once.
                        foreach (var ObjItem in filteredAPFC_RelayList)
                        {
                            objCart.CATNO = ObjItem.CATNO;
                            objCart.Description = ObjItem.Description;
                            objCart.MRP = ObjItem.MRP;

                            //Save APFC Relay product to Cart table
                            objCart.Features = ObjItem.Features;
                            objCart.Family = "PQS";
                            objCart.SubFamily = "APFC Relay";
                            // The row is stored as not yet sent and open (status false), which
                            // puts it in the badge count.
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        // Hides the overlay and re-enables the main stack. The badge is then
                        // recounted from the table, so the new row is included.
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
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
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so it matches only text that is all one number; mixed
                // text shows the error and sets discountValue to -1 so validation refuses it.
                bool match = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                {
                    if (xDiscount.Text != "" || xDiscount.Text != string.Empty)
                    {

                        // "12.5" gives 12.5 and hides the error. "100" and "-3" both match the
                        // pattern but fall outside 0 to below 100, so the error shows; the value
                        // is still stored, and validation then refuses it.
                        if (!string.IsNullOrEmpty(xDiscount.Text) && match)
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
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Checks run in order (project, section, discount), and the first failure returns false
        /// with only its own error visible. The discount is judged from discountValue, not from the
        /// entry text, so it relies on xDiscount_TextChanged having run.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            // Both "" and null count as missing.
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
            // On success, all three error labels are hidden.
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
    }
}
