/*
 * Narrows a locally stored SPPR product list through five cascading pickers (Method, Type,
 * Product, Voltage, Connector), then either opens an explore list of all remaining rows or adds
 * the one remaining row to the cart. Each picker handler re-filters the full lstSPPRModel by every
 * current selection, writes the match count to lstCount and fills the next picker, selecting its
 * value automatically when there is only one. lstCount_PropertyChanged sets the submit label from
 * that count, and the tap handler branches on the label. The cart popup collects project, section,
 * quantity and discount, which ValidateFieldsInput checks before CartDB stores the row and the
 * toolbar badge is refreshed.
 */
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Interface;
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
using productModel = CyleRa.Model.AgriProductsModel;

namespace CyleRa.View.Selection.Agri_Products
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SPPRView : ContentPage
    {
        /// <summary>
        /// Builds a sort key that left-pads every run of digits to ten characters, so text compares
        /// in numeric order: "Item 2" becomes "Item 0000000002" and sorts before "Item 0000000010"
        /// from "Item 10", where plain string order would put "10" first. Runs already ten digits
        /// or longer are left unchanged. Only the key is padded; picker lists keep the original
        /// text. A null input makes Regex.Replace throw, and the calling code's catch logs it.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// Method values for the first picker, sorted with PadNumbers and with repeats removed;
        /// filled once in the constructor.
        /// </summary>
        public List<string> lstMethod { get; set; }
        /// <summary>
        /// Holds the only method when lstMethod has exactly one entry and stays null otherwise; it
        /// is public, so it can be read through the page's BindingContext.
        /// </summary>
        public string FirstItem { get; set; }
        /// <summary>
        /// Set only by xDiscount_TextChanged. ValidateFieldsInput checks this field, not the entry
        /// text, so it keeps the last value that parsed, -1 for text that is not a number, or 0
        /// once the entry is cleared.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Picker lists for the later levels; each one is rebuilt by the handler of the level above
        /// and given to that picker's ItemsSource.
        /// </summary>
        public List<string> lstType { get; set; }
        public List<string> lstProduct { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstConnector { get; set; }
        /// <summary>
        /// Set to true when a name is tapped in the matching suggestion list and never set back to
        /// false in this class.
        /// </summary>
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        /// <summary>
        /// Distinct project and section names taken from the price-list product selection records;
        /// filled only when the cart is not empty.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        /// <summary>
        /// Suggestion sources for the two name entries: cart names merged with the price-list
        /// names, without duplicates. They stay null while the cart is empty, and the TextChanged
        /// handlers then only hide the error label.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Every SPPR row read in the constructor. Each filter starts from this full list, and
        /// nothing modifies it after loading.
        /// </summary>
        public List<productModel.SPPRModel> lstSPPRModel = new List<productModel.SPPRModel>();
        /// <summary>
        /// Rows that match the current picker selections. It starts as the same list object as
        /// lstSPPRModel, and each picker handler replaces it with a new list instead of changing
        /// it. Explore and add-to-cart read it.
        /// </summary>
        public List<productModel.SPPRModel> filteredSPPRModel = new List<productModel.SPPRModel>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public SPPRDB objSPRDB = new SPPRDB();
        public CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows as last read from CartDB; re-read after an add and in UpdatSelectionView for
        /// the badge count.
        /// </summary>
        public List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Sizes controls from the screen dimensions, loads all SPPR rows and the cart, and builds
        /// the suggestion lists. Any exception is logged, and the remaining steps are skipped,
        /// including setting BindingContext.
        /// </summary>
        public SPPRView()
        {
            InitializeComponent();

            try
            {
                // Sizes are fractions of the screen. For example, on a screen 2000 units tall the
                // submit bar gets 140 and the popup gets 1000.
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
                // Loads every row once; the pickers filter this in-memory list and never query the
                // database again.
                lstSPPRModel = objSPRDB.GetSPPRList().ToList();
                // Sorted by the padded key before Distinct drops repeats, so "Item 2" is listed
                // ahead of "Item 10".
                lstMethod = lstSPPRModel.Select(s => s.Method).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstMethod.Count == 1)
                {
                    FirstItem = lstMethod.FirstOrDefault();
                }
                // No method is chosen yet, so the filter result is the whole list and the count
                // shows the total, for example "40" for 40 rows.
                filteredSPPRModel = lstSPPRModel;
                // lstCount_PropertyChanged reads this text to choose the submit label.
                lstCount.Text = lstSPPRModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section suggestions are built only when the cart already has rows;
                // with an empty cart the name lists stay null.
                if (lstcart.Count > 0)
                {
                    this.objPriceListProduct_SelectionModel = this.objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Cart names come first and price-list names are appended. Distinct then
                    // removes names found in both, using exact, case-sensitive matching, so each
                    // name is suggested once.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    this.SectionNameList.ItemsSource = lstStrSectionName;
                    this.ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Set after the lists are filled, so bindings on this page's public members see
                // the loaded values.
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartView.CartWindow());
        }
        /// <summary>
        /// First level of the cascade. It keeps rows whose Method equals the chosen value, lists
        /// their Types and hides every frame below Type, so stale Product, Voltage, Connector and
        /// detail views disappear. With no selection, string Equals(null) is false, so the count
        /// drops to 0 and the frames are left as they were.
        /// </summary>
        private void xMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;

                filteredSPPRModel = lstSPPRModel.Where(s => s.Method.Equals(selectedOption)).ToList();
                lstCount.Text = filteredSPPRModel.Count.ToString();
                lstType = filteredSPPRModel.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstType != null && lstType.Count > 0)
                {
                    xType.ItemsSource = lstType;
                    FrameType.IsVisible = true;
                    FrameProduct.IsVisible = false;
                    FrameVoltage.IsVisible = false;
                    FrameConnector.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single type is selected automatically. The picker then raises
                    // SelectedIndexChanged, so xType_SelectedIndexChanged runs and can carry the
                    // chain further down.
                    if (lstType.Count == 1)
                    {
                        xType.SelectedItem = lstType.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Second level: filters by the chosen Type and the current Method, lists Products and
        /// hides the frames below Product. A null selection, such as a cleared picker, is ignored.
        /// </summary>
        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters the full list again instead of the previous result, so it must
                    // repeat every upper selection. A row matches only if both its Type and its
                    // Method equal the picker values.
                    filteredSPPRModel = lstSPPRModel.Where(s => s.Type.Equals(selectedOption) && s.Method.Equals(xMethod.SelectedItem)).ToList();
                    lstCount.Text = filteredSPPRModel.Count.ToString();
                    lstProduct = filteredSPPRModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstProduct != null && lstProduct.Count > 0)
                    {
                        xProduct.ItemsSource = lstProduct;
                        FrameProduct.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameConnector.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstProduct.Count == 1)
                        {
                            xProduct.SelectedItem = lstProduct.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Third level: the same pattern, matching Product, Type and Method, and filling the
        /// Voltage picker.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSPPRModel = lstSPPRModel.Where(s => s.Product.Equals(selectedOption) && s.Type.Equals(xType.SelectedItem) && s.Method.Equals(xMethod.SelectedItem)).ToList();
                    lstCount.Text = filteredSPPRModel.Count.ToString();
                    lstVoltage = filteredSPPRModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameConnector.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Fourth level: adds Voltage to the filter and fills the Connector picker, the last picker
        /// in the chain.
        /// </summary>
        private void xVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSPPRModel = lstSPPRModel.Where(s => s.Voltage.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Method.Equals(xMethod.SelectedItem)).ToList();
                    lstCount.Text = filteredSPPRModel.Count.ToString();
                    lstConnector = filteredSPPRModel.Select(s => s.Connector).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstConnector != null && lstConnector.Count > 0)
                    {
                        xConnector.ItemsSource = lstConnector;
                        FrameConnector.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstConnector.Count == 1)
                        {
                            xConnector.SelectedItem = lstConnector.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Last level: all five selections narrow the rows. When exactly one row matches, the page
        /// shows its description, MRP, CATNO and features and records a browsing entry. Any other
        /// count hides the details and leaves the user with Explore.
        /// </summary>
        private void xConnector_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = (sender as Picker).SelectedItem;
            if (selectedOption != null)
            {
                try
                {
                    filteredSPPRModel = lstSPPRModel.Where(s => s.Connector.Equals(selectedOption) && s.Voltage.Equals(xVoltage.SelectedItem) && s.Product.Equals(xProduct.SelectedItem) && s.Type.Equals(xType.SelectedItem) && s.Method.Equals(xMethod.SelectedItem)).ToList();
                    lstCount.Text = filteredSPPRModel.Count.ToString();
                    // Details appear only for a unique row. For example, two rows that differ only
                    // in fields no picker covers keep a count of 2, and the frame stays hidden.
                    if (filteredSPPRModel.Count == 1)
                    {
                        productModel.SPPRModel sprModel = filteredSPPRModel.FirstOrDefault();
                        xDescription.Text = sprModel.Description;
                        xMRP.Text = sprModel.MRP.ToString();
                        xCATNO.Text = sprModel.CATNO;
                        xFeatures.Text = sprModel.Features;
                        FrameMCD.IsVisible = true;
                        xRecommedProduct.IsVisible = true;
                        // Records this CATNO under the same fixed family and sub-family strings
                        // that cart rows use.
                        UserBrowsingData.FillData(sprModel.CATNO, "Agri Products", "SPPR", null);
                    }
                    else
                    {
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }

            }
        }
        /// <summary>
        /// Branches on the submit label set by lstCount_PropertyChanged. With "Explore", every row
        /// in filteredSPPRModel becomes a Cart object carrying the chosen quantity and the fixed
        /// family strings, and the list is passed to SharedExploreItems; none of these objects is
        /// stored. With any other label, such as "Add to Cart", the popup opens and the page behind
        /// it is disabled and dimmed to 0.1 opacity.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (var item in filteredSPPRModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = item.CATNO;
                        objCart.Description = item.Description;
                        objCart.MRP = item.MRP;
                        objCart.Features = item.Features;
                        objCart.SubFamily = "SPPR";
                        objCart.Family = "Agri Products";
                        // QuantityLabel holds the stepper value as text. A value that is not a
                        // whole number makes Convert.ToInt32 throw, and the catch below logs it.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new SharedExploreItems(lstCart, ""));
                }
                else
                {
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Keeps the submit label in step with the match count. Text of exactly "1" means a single
        /// product, so the label reads "Add to Cart"; "0", "5" or any other text gives "Explore".
        /// </summary>
        private void lstCount_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (lstCount != null)
                {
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
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Copies the tapped name into the entry and hides the list. The entry's TextChanged
        /// handler then finds an exact match and returns early, so the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromProjectList = true;
            this.ProjectSelectEntry.Text = e.Item.ToString();
            this.ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Filters the project suggestions as the user types, matching substrings without regard to
        /// case. Text equal to a known name stops the handler without changing anything. Otherwise
        /// any matches are shown; for example, "nor" matches "North Site". Without a suggestion
        /// list, the error label is hidden.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lstStrProjectName != null)
            {
                List<string> projectNames = new List<string>();
                // Counted before the substring filter, so an exact name, such as one just tapped,
                // can exit before the list is reopened.
                int resultequals = this.lstStrProjectName.Where(s => s.ToLower().Equals(this.ProjectSelectEntry.Text.ToLower())).Count();
                projectNames = this.lstStrProjectName.Where(s => s.ToLower().Contains(this.ProjectSelectEntry.Text.ToLower())).ToList();
                if (resultequals > 0)
                {
                    return;
                }
                if (projectNames?.Count() > 0)
                {
                    this.ProjectNameList.IsVisible = true;
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.ItemsSource = projectNames;
                }
                else
                {
                    this.errorProjectSelectEntry.IsVisible = false;
                    this.ProjectNameList.IsVisible = false;
                }
                // Must stay after the match branch, which for empty text has just shown every
                // name, because Contains("") is true. This check hides the list again and shows
                // the error label, whose message ValidateFieldsInput sets.
                if (this.ProjectSelectEntry.Text == "")
                {
                    this.errorProjectSelectEntry.IsVisible = true;
                    this.ProjectNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                this.errorProjectSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Same logic as the project entry, applied to section names and the section error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lstStrSectionName != null)
            {
                List<string> sectionNames = new List<string>();
                int resultequals = this.lstStrSectionName.Where(s => s.ToLower().Equals(this.SelectSectionEntry.Text.ToLower())).Count();
                sectionNames = this.lstStrSectionName.Where(s => s.ToLower().Contains(this.SelectSectionEntry.Text.ToLower())).ToList();
                if (resultequals > 0)
                {
                    return;
                }
                if (sectionNames?.Count() > 0)
                {
                    this.SectionNameList.ItemsSource = sectionNames;
                    this.SectionNameList.IsVisible = true;
                    this.errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    this.errorSelectionSelectEntry.IsVisible = false;
                    this.SectionNameList.IsVisible = false;
                }
                if (this.SelectSectionEntry.Text == "")
                {
                    this.errorSelectionSelectEntry.IsVisible = true;
                    this.SectionNameList.IsVisible = false;
                    return;
                }
            }
            else
            {
                this.errorSelectionSelectEntry.IsVisible = false;
            }
        }

        /// <summary>
        /// Fills the section entry with the tapped name and hides the list; the TextChanged handler
        /// then exits on the exact match.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.isSelectedfromSectionList = true;
            this.SelectSectionEntry.Text = e.Item.ToString();
            this.SectionNameList.IsVisible = false;
        }

        /// <summary>
        /// Runs only after ValidateFieldsInput passes. It rejects an item already in the cart with
        /// the same CATNO, project and section among rows whose status is false. Otherwise it
        /// stores the filtered row with the popup's values, closes the overlay, recounts
        /// status-false rows for the badge and shows a toast.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            string objCatNo = null;
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // This local list hides the field of the same name. Only rows with status
                    // false are checked, so a CATNO whose earlier cart row has status true can be
                    // added again.
                    List<Cart> lstcart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The duplicate check uses the first filtered row's CATNO. When the popup is
                    // reached from "Add to Cart", the count is 1, so this is the only row.
                    objCatNo = filteredSPPRModel.FirstOrDefault().CATNO;
                    // Search the item in the cart table
                    var duplicateproductList = lstcart.Find(s => (s.CATNO.Equals(objCatNo)) && s.ProjectName.Equals(this.ProjectSelectEntry.Text) && s.SectionName.Equals(this.SelectSectionEntry.Text));
                    // Matching uses exact, case-sensitive equality on CATNO, project and section,
                    // so "Site A" and "site a" are separate cart entries.
                    if (duplicateproductList != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // Insert Data to data base when there is no duplicate item
                        foreach (var item in filteredSPPRModel)
                        {
                            objCart.CATNO = item.CATNO;
                            objCart.Description = item.Description;
                            objCart.MRP = item.MRP;
                            objCart.Features = item.Features;
                            objCart.SubFamily = "SPPR";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.Family = "Agri Products";
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.IsSavedToServer = false;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            // An empty entry leaves DiscountPercentage unset. Non-empty text
                            // reaching this point has already passed ValidateFieldsInput's range
                            // check on discountValue, which xDiscount_TextChanged keeps in step
                            // with the text.
                            if (!(this.xDiscount.Text == "" || this.xDiscount.Text == string.Empty))
                            {
                                objCart.DiscountPercentage = Convert.ToDouble(this.xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        // Re-reads the cart so the badge includes the new row; for example, 3
                        // status-false rows before the add give a badge of "4".
                        this.lstcart = objCartDB.GetCartlist().ToList();
                        var cartCounter = this.lstcart.Where(s => s.status.Equals(false)).Count();
                        // The badge goes on the first toolbar item and is skipped when the page
                        // has none.
                        if (this.ToolbarItems.Count > 0)
                        {
                            DependencyService.Get<CyleRa.Services.IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartCounter), Color.DarkRed, Color.White);
                        }
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Checks project name, section name and discount in that order and returns false at the
        /// first failure. Later checks are not reached, so their labels keep their previous
        /// visibility. The discount must satisfy 0 &lt;= discountValue &lt; 100: 99.5 passes, while
        /// 100 and -1 fail.
        /// </summary>
        public bool ValidateFieldsInput()
        {
            if (this.ProjectSelectEntry.Text == "" || this.ProjectSelectEntry.Text == null)
            {
                this.errorProjectSelectEntry.Text = "Please enter the project name";
                this.errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (this.SelectSectionEntry.Text == "" || this.SelectSectionEntry.Text == null)
            {
                this.errorSelectionSelectEntry.Text = "Please enter the Selection name";
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            if (this.discountValue < 0 || this.discountValue >= 100)
            {
                this.errorProjectSelectEntry.IsVisible = false;
                this.errorSelectionSelectEntry.IsVisible = false;
                this.errorDiscountLabel.IsVisible = true;
                return false;
            }
            this.errorDiscountLabel.IsVisible = false;
            this.errorProjectSelectEntry.IsVisible = false;
            this.errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        /// <summary>
        /// Runs each time the page appears. With no SPPR rows it warns and leaves the page;
        /// otherwise it refreshes the cart badge, which picks up changes made on pages pushed from
        /// here.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if (this.lstSPPRModel == null || this.lstSPPRModel.Count == 0)
                {
                    this.DisplayAlert("Warning", "No Data in SPPR", "Ok");
                    this.Navigation.PopAsync();
                    return;
                }
                else
                {
                    UpdatSelectionView();
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Counts cart rows whose status is false and writes that number to the badge on the first
        /// toolbar item. Thread.Sleep blocks the calling thread for 300 ms before the badge is set;
        /// when the call comes from OnAppearing, that is the UI thread.
        /// </summary>
        public void UpdatSelectionView()
        {
            //Update the cart count badge

            lstcart = objCartDB.GetCartlist().ToList();
            var cartCounter = lstcart.Where(s => s.status.Equals(false)).Count();
            if (this.ToolbarItems.Count > 0)
            {
                Thread.Sleep(300);
                DependencyService.Get<CyleRa.Services.IToolbarItemBadgeService>().SetBadge(this, this.ToolbarItems.First(), string.Format("{0}", cartCounter), Color.DarkRed, Color.White);
            }
        }

        /// <summary>
        /// Closes the popup without saving and restores the page to full opacity and input. The
        /// entered project, section, quantity and discount are kept for the next time the popup
        /// opens.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        /// <summary>
        /// Copies the stepper value into QuantityLabel as text; explore and add-to-cart convert it
        /// back with Convert.ToInt32.
        /// </summary>
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Updates discountValue and the error label as the user types. Empty text hides the error
        /// and sets discountValue to 0.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so only text that is a single number passes. Other
                // text sets discountValue out of range, so validation refuses it.
                bool isValid = Regex.IsMatch(this.xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (!(this.xDiscount.Text == "" || this.xDiscount.Text == string.Empty))
                {
                    // For example, "12.5" parses to 12.5 and hides the error, "150" parses but
                    // shows it, and "12." fails the pattern and falls through to the -1 branch.
                    if (isValid)
                    {
                        this.discountValue = Convert.ToDecimal(this.xDiscount.Text);
                        if (this.discountValue < 0 || this.discountValue >= 100)
                        {
                            this.errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            this.errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        this.discountValue = -1;
                        this.errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    this.discountValue = 0;
                    this.errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                string strCurrentMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strCurrentMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
