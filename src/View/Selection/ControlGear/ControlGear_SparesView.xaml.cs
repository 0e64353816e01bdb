/*
 * Lets the user narrow a list of spare parts loaded from a local database through a chain of
 * pickers: group, sub-family, product type, frame and coil voltage. Each picker's handler filters
 * the full list again by its own choice plus every choice above it. It then fills the next picker
 * with the distinct values ordered by PadNumbers and hides the deeper frames. When only one value
 * remains, it selects that value, which raises the next handler in turn. The count label sets the
 * action button text. Explore opens a page of cart rows built from the filtered list, while Add to
 * Cart opens a popup whose project, section, quantity and discount are checked by
 * ValidateFieldsInput before a row is written to the cart database and the toolbar badge is
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CyleRa.Model.ControlGear;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using System.Collections.ObjectModel;
using CyleRa.Services;
using CyleRa.Interface;
using MeldaNix.ViewModels;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlGear_SparesView : ContentPage
    {
        /// <summary>
        /// Distinct values shown by each picker level; each list is rebuilt by the handler of the
        /// picker one level above it.
        /// </summary>
        public List<string> lststrGroup { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrProductType { get; set; }
        public List<string> lststrFrames { get; set; }

        /// <summary>
        /// Project and section names taken from the price-list selection data; the constructor
        /// merges them with the names already used in the cart.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        public List<string> lststrCoilVoltage { get; set; }
        /// <summary>
        /// Set only when the data holds exactly one group. The page is its own BindingContext, so
        /// this value can be bound from the XAML.
        /// </summary>
        public string SingleItem { get; set; }

        /// <summary>
        /// Current result of the picker chain, read by Explore and Add to Cart. At start it is the
        /// same list instance as the full list, not a copy.
        /// </summary>
        public List<ControlGear_SparesModel> filteredControlGear_SparesModel = new List<ControlGear_SparesModel>();
        /// <summary>
        /// Full spares list, loaded once in the constructor. Every filter starts from this list
        /// rather than from the previous result, so changing an upper picker is never limited by an
        /// older lower choice.
        /// </summary>
        private List<ControlGear_SparesModel> lstControlGear_SparesModel = new List<ControlGear_SparesModel>();
        private ControlGear_SparesSql objControlGear_SparesSql = new ControlGear_SparesSql();

        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();

        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Kept in step with the discount entry: 0 when it is empty, -1 when it is not numeric,
        /// otherwise the parsed number. ValidateFieldsInput rejects anything below 0 or at 100 and
        /// above, so the -1 keeps a bad entry blocked.
        /// </summary>
        public decimal discountValue;
        /// <summary>
        /// Set when a name is tapped in the matching suggestion list.
        /// </summary>
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        /// <summary>
        /// Sizes the layout against the screen, loads the spares and derives the group list. When
        /// the cart already has rows, it also builds the project and section suggestion lists.
        /// </summary>
        public ControlGear_SparesView()
        {
            InitializeComponent();
            // Sizes are fractions of the screen. For example, a screen height of 800 gives a
            // submit strip of 56 and a popup of 400.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;

            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.50;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.50;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.20;
            LabelText.WidthRequest = App.Screen_Width * 0.70;

            lstControlGear_SparesModel = objControlGear_SparesSql.GetControlGear_SparesModelList().ToList();

            // PadNumbers is the sort key, so numeric parts compare by value, for example "Size 9"
            // before "Size 10".
            lststrGroup = lstControlGear_SparesModel.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrGroup.Count == 1)
            {
                SingleItem = lststrGroup.FirstOrDefault();
            }

            // Both fields now refer to the same list until a picker handler assigns a new filtered
            // list.
            filteredControlGear_SparesModel = lstControlGear_SparesModel;
            // Starts at the full total. lstCount_PropertyChanged sets the button text from this
            // value, so the page opens on Explore unless there is exactly one spare.
            lstCount.Text = lstControlGear_SparesModel.Count.ToString();

            lstcart = objCartDB.GetCartlist().ToList();
            // The suggestion lists are built only when the cart has at least one row. Otherwise
            // lstStrProjectName and lstStrSectionName stay null, and both TextChanged handlers
            // skip their filtering.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // Cart names come first and price-list names are appended. Distinct uses
                // case-sensitive string equality, so "Site A" and "site a" both stay.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            BindingContext = this;
        }

        /// <summary>
        /// Left-pads each run of digits to ten characters with zeros so that text ordering follows
        /// numeric value. For example, "M2" becomes "M0000000002" and "M10" becomes "M0000000010",
        /// so M2 sorts first. Runs already ten digits or longer are unchanged. Regex.Replace throws
        /// on a null input, and that exception reaches the caller's catch.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns at once.
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        #region Dropdown view
        /// <summary>
        /// Group level. It filters by group alone, feeds the sub-family picker and hides every
        /// deeper frame and the product detail, so choices made lower down no longer show. When
        /// there is a single group, its frame is hidden. When there is a single sub-family, it is
        /// selected, which runs xSubFamily_SelectedIndexChanged.
        /// </summary>
        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The picker items come from the group strings, so Equals against the selected
                    // object matches by string value.
                    filteredControlGear_SparesModel = lstControlGear_SparesModel.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlGear_SparesModel.Count().ToString();
                    lststrSubFamily = filteredControlGear_SparesModel.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameProductType.IsVisible = false;
                        Frames.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrGroup.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Sub-family level. It also filters on the group picker's selection, so the same
        /// sub-family name under another group is excluded. With no group selected, Equals against
        /// null matches nothing and the count becomes 0.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlGear_SparesModel = lstControlGear_SparesModel.Where(s => s.SubFamily.Equals(selectedOption) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_SparesModel.Count().ToString();
                    lststrProductType = filteredControlGear_SparesModel.Select(s => s.TypeOfProduct).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrProductType != null && lststrProductType.Count > 0)
                    {
                        xProductType.ItemsSource = lststrProductType;
                        FrameProductType.IsVisible = true;
                        Frames.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single product type is chosen automatically, which runs
                        // xProductType_SelectedIndexChanged and continues the cascade.
                        if (lststrProductType.Count == 1)
                        {
                            xProductType.SelectedItem = lststrProductType.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Product-type level. It filters on all three choices made so far, fills the frames picker
        /// and hides coil voltage and the product detail.
        /// </summary>
        private void xProductType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlGear_SparesModel = lstControlGear_SparesModel.Where(s => s.TypeOfProduct.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_SparesModel.Count().ToString();
                    lststrFrames = filteredControlGear_SparesModel.Select(s => s.Frames).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrFrames != null && lststrFrames.Count > 0)
                    {
                        xFrames.ItemsSource = lststrFrames;
                        Frames.IsVisible = true;
                        FrameCoilVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrFrames.Count == 1)
                        {
                            xFrames.SelectedItem = lststrFrames.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Frame level. It filters on four criteria and feeds the coil-voltage picker. A single
        /// voltage is selected automatically, which reaches the final handler.
        /// </summary>
        private void xFrames_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlGear_SparesModel = lstControlGear_SparesModel.Where(s => s.Frames.Equals(selectedOption) && s.TypeOfProduct.Equals(xProductType.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_SparesModel.Count().ToString();
                    lststrCoilVoltage = filteredControlGear_SparesModel.Select(s => s.CoilVoltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lststrCoilVoltage != null && lststrCoilVoltage.Count > 0)
                    {
                        xCoilVoltage.ItemsSource = lststrCoilVoltage;
                        FrameCoilVoltage.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lststrCoilVoltage.Count == 1)
                        {
                            xCoilVoltage.SelectedItem = lststrCoilVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Final level, filtering on all five choices. If exactly one spare is left, its details
        /// fill the labels, the recommendation and MCD frames are shown, and the view is recorded
        /// through UserBrowsingData.FillData. Any other count hides those frames.
        /// </summary>
        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredControlGear_SparesModel = lstControlGear_SparesModel.Where(s => s.CoilVoltage.Equals(selectedOption) && s.Frames.Equals(xFrames.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.TypeOfProduct.Equals(xProductType.SelectedItem) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_SparesModel.Count().ToString();
                    // The test uses the same count text that lstCount_PropertyChanged reads, so
                    // the detail panel and the "Add to Cart" label appear together.
                    if (lstCount.Text == "1")
                    {
                        ControlGear_SparesModel objControlGear_SparesModel = filteredControlGear_SparesModel.FirstOrDefault();
                        xCATNO.Text = objControlGear_SparesModel.CATNO;
                        xDescription.Text = objControlGear_SparesModel.Description;
                        string strMRP = objControlGear_SparesModel.MRP;
                        // TrimEnd drops trailing whitespace. A null Features value would throw
                        // here, and the catch below would log it.
                        xFeatures.Text = (objControlGear_SparesModel.Features).TrimEnd();
                        xMRP.Text = strMRP.ToString();

                        xRecommedProduct.IsVisible = true;
                        FrameMCD.IsVisible = true;

                        UserBrowsingData.FillData(objControlGear_SparesModel.CATNO, "Controlgear", "Controlgear Spares", null);

                    }
                    else
                    {
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion

        /// <summary>
        /// The branch follows the button text. "Explore" builds one unsaved cart row per filtered
        /// spare and opens the explore page. "Add to Cart" opens the popup instead.
        /// </summary>
        private void OnStackGestureExploreTapped(object sender, EventArgs e)
        {
            try
            {
                if (LabelText.Text == "Explore")
                {
                    List<Cart> lstCart = new List<Cart>();
                    Cart objCart = null;
                    foreach (ControlGear_SparesModel objControlGear_SparesModel in filteredControlGear_SparesModel)
                    {
                        objCart = new Cart();
                        objCart.CATNO = objControlGear_SparesModel.CATNO;
                        objCart.Description = objControlGear_SparesModel.Description;
                        objCart.MRP = objControlGear_SparesModel.MRP;
                        objCart.Features = objControlGear_SparesModel.Features;
                        objCart.SubFamily = "Controlgear Spares";
                        objCart.Family = "Controlgear";
                        // The quantity comes from the label that StepperQty_ValueChanged writes.
                        objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        lstCart.Add(objCart);
                    }
                    Navigation.PushAsync(new CyleRa.View.SharedItemsExplore.SharedExploreItems(lstCart, ""));
                }
                else
                {
                    // Shows the overlay and dims and disables the main stack. btnCancel_Clicked or
                    // a successful add reverses this.
                    AbsoluteLay.IsVisible = true;
                    FramePopup.IsVisible = true;
                    mainStack.IsEnabled = false;
                    mainStack.Opacity = 0.1;

                }
            }
            catch (Exception ex)
            {
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Writing the tapped name into the entry raises ProjectSelectEntry_TextChanged. Because
        /// that name is an exact match, the handler returns early and the list stays hidden.
        /// </summary>
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        /// <summary>
        /// Suggests project names as the user types. An exact match, ignoring case, returns before
        /// any visibility change. Otherwise substring matches are shown. For example, with "Plant
        /// A" and "Plant B", typing "plant" lists both, while "plant a" returns early.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> strNewProject = new List<string>();
                int count = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();

                strNewProject = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (strNewProject.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = strNewProject;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains, so the list is first shown
                // above. This check then hides it and shows the error.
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
        /// Same flow as ProjectSelectEntry_TextChanged, applied to section names, the section entry
        /// and its error label.
        /// </summary>
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> sectionNames = new List<string>();
                int count = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();

                sectionNames = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (count > 0)
                {
                    return;
                }
                if (sectionNames.Count() > 0)
                {
                    SectionNameList.ItemsSource = sectionNames;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;

                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // As with projects, empty text would list every section, so it is hidden here and
                // the error is shown.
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
        /// Sets the section entry to an exact match, so SelectSectionEntry_TextChanged returns
        /// early without showing the list again.
        /// </summary>
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label is the quantity source for both Explore and Add to Cart.
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Traces: "" gives 0 with no error. "12.5" gives 12.5 and is accepted. "150" is stored but
        /// shows the error and fails validation. "abc" stores -1 and shows the error.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The pattern is anchored, so mixed text such as "5a" fails it and is refused.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (xDiscount.Text != "" && xDiscount.Text != String.Empty)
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
                string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Adds the selected spare only after validation passes. It refuses a duplicate, meaning a
        /// row with status false that has the same catalogue number, project and section.
        /// </summary>
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFieldsInput())
                {
                    Cart objCart = new Cart();
                    // Only rows with status false are checked, and each new row is written with
                    // status false. A catalogue number can therefore be added again to the same
                    // project and section once its earlier row's status is true.
                    List<Cart> lstFilteredCart = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList();
                    // The popup is opened only from the non-Explore branch, which the count label
                    // selects when exactly one spare matches. The first filtered item is therefore
                    // the one on screen.
                    string objCatNo = filteredControlGear_SparesModel.FirstOrDefault().CATNO;
                    var foundItem = lstFilteredCart.Find(s => s.CATNO.Equals(objCatNo) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text));
                    if (foundItem != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        // One Cart object is reused for each filtered spare. With the single match
                        // this loop runs once.
                        foreach (ControlGear_SparesModel objControlGear_SparesModel in filteredControlGear_SparesModel)
                        {
                            objCart.CATNO = objControlGear_SparesModel.CATNO;
                            objCart.Description = objControlGear_SparesModel.Description;
                            objCart.MRP = objControlGear_SparesModel.MRP;
                            objCart.Features = objControlGear_SparesModel.Features;
                            objCart.Family = "Controlgear";
                            objCart.SubFamily = "Controlgear Spares";
                            objCart.ItemAddedDate = DateTime.Now;
                            objCart.ProjectName = ProjectSelectEntry.Text;
                            objCart.SectionName = SelectSectionEntry.Text;
                            objCart.status = false;
                            objCart.Quantity = Convert.ToInt32(QuantityLabel.Text);
                            if (xDiscount.Text != "" && xDiscount.Text != String.Empty)
                            {
                                // The raw text is stored. ValidateFieldsInput has already limited
                                // discountValue, which xDiscount_TextChanged keeps in step with
                                // this text, to 0 up to but not including 100.
                                objCart.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                            }
                            objCartDB.AddToCart(objCart);
                        }
                        AbsoluteLay.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 0.9;
                        lstcart = objCartDB.GetCartlist().ToList();
                        // The badge shows the number of cart rows whose status is false.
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
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;

        }

        /// <summary>
        /// Sets the action button text from the count: "Add to Cart" only for exactly one match,
        /// otherwise "Explore".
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

        /// <summary>
        /// Checks project, then section, then discount. The first failure shows its own error,
        /// hides the errors above it and returns false. An untouched discount keeps its default of
        /// 0 and passes.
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
                return true;
            }
        }

        /// <summary>
        /// When there are no spares, the page warns and goes back. The alert is not awaited, so the
        /// pop does not wait for Ok.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                if ((lstControlGear_SparesModel == null) || (lstControlGear_SparesModel.Count == 0))
                {
                    DisplayAlert("Warning", "No Data in Controlgear Spares", "Ok");
                    Navigation.PopAsync();
                    return;
                }
                UpdatSelectionView();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the cart and sets the toolbar badge to the count of rows with status false. It
        /// does nothing when the page has no toolbar items.
        /// </summary>
        public void UpdatSelectionView()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread for 300 ms before the badge is set.
                System.Threading.Thread.Sleep(300);
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
    }
}
