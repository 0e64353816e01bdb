/*
 * Drives a step-by-step picker page for choosing a DC rotary switch from rows loaded out of the
 * local database. The constructor loads every row once, builds the product choices and, when the
 * cart has entries, fills the project and section lists. Each picker handler refilters the full
 * row list by its own value and the values already picked above it. It then updates the count
 * label, fills the next picker, shows that picker's frame and hides every deeper one. When only
 * one option remains it selects that option automatically, so one user choice can run several
 * levels of the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.RotratSwitchesView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RS_DCRotaryView : ContentPage
    {
        #region Declartion
        public List<string> lstProduct { get; set; }
        public List<string> lstFunction { get; set; }
        public List<string> lstProgrameeCode { get; set; }
        public List<string> lstCurrent { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstMounting { get; set; }
        public List<string> lstKnob { get; set; }
        public List<string> lstColor { get; set; }

        public List<string> lstStrSectionName { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public decimal discountValue = 0;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public string SingleItem { get; set; }
        /// <summary>
        /// Every row from the database. Each handler filters from this full list again rather than
        /// narrowing the previous filtered result.
        /// </summary>
        public List<RS_DCRotaryModel> lstRS_DCRotaryModel = new List<RS_DCRotaryModel>();
        /// <summary>
        /// The rows matching the current choices. The constructor points it at the same list as
        /// lstRS_DCRotaryModel; each handler then replaces it with a new filtered list.
        /// </summary>
        public List<RS_DCRotaryModel> filteredRS_DCRotaryModel = new List<RS_DCRotaryModel>();
        public RS_DCRotaryDB objRS_DCRotaryDB = new RS_DCRotaryDB();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel>();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        #endregion
        #region Constructor
        public RS_DCRotaryView()
        {
            InitializeComponent();
            try
            {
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
                // Loaded once per page instance; later filtering never goes back to the database.
                lstRS_DCRotaryModel = objRS_DCRotaryDB.GetRS_DCRotaryList().ToList();
                // Products are sorted by their padded form so numbers compare by value, then
                // duplicates are dropped. For example, "A9" and "A12" sort as "A0000000009" before
                // "A0000000012", whereas a plain string sort would put "A12" first.
                lstProduct = lstRS_DCRotaryModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // SingleItem is set only when exactly one product exists; otherwise it stays null.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }
                filteredRS_DCRotaryModel = lstRS_DCRotaryModel;
                // Before any choice is made, the count shows the total number of rows.
                lstCount.Text = lstRS_DCRotaryModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section lists are built only when the cart is non-empty. With an
                // empty cart both list views keep no ItemsSource, and lstStrProjectName and
                // lstStrSectionName stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Cart names come first, then price-list names are appended and duplicates
                    // removed. Distinct keeps the first occurrence, so cart [P1] plus price list
                    // [P2, P1] gives [P1, P2].
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Set last so XAML bindings to this page's public list properties see the lists
                // already built.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                {
                    // Errors are logged and swallowed, so the page still opens with whatever state
                    // was set before the failure.
                    string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, 
                    strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        #endregion Constructor
        #region
        /// <summary>
        /// Left-pads each run of digits to ten characters so an ordinal string sort gives a natural
        /// numeric order. For example, "10A-2" becomes "0000000010A-0000000002". Runs longer than
        /// ten digits are left unchanged, and a null input is not handled here.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        #endregion
        #region CartIcon_Clicked 
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // The navigation push is not awaited, so the handler returns before the cart page
            // appears.
            Navigation.PushAsync(new CartWindow());
        }
        #endregion

        #region Product_SelectedIndexChanged
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has no selection, so the null check below
                // skips refiltering in that case.
                object selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Product values are compared as strings, so only exact matches (including
                    // case) are kept.
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    // The function list is drawn from rows of the chosen product only, so the next
                    // picker offers only combinations that exist.
                    lstFunction = filteredRS_DCRotaryModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunction != null && lstFunction.Count > 0)
                    {
                        xFunction.ItemsSource = lstFunction;
                        FrameFunction.IsVisible = true;
                        // Deeper frames are hidden so values picked under an earlier product are
                        // not shown alongside the new one.
                        FrameProgrammeCode.IsVisible = false;
                        FrameCurrent.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With a single product there is nothing to choose, so the product frame
                        // is hidden.
                        if(lstProduct.Count == 1)
                        {
                            FrameRotarySwitch.IsVisible = false;
                        }
                        // Setting SelectedItem raises xFunction's SelectedIndexChanged, which runs
                        // the next level of the chain straight away.
                        if (lstFunction.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                {
                    string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        #endregion

        #region Functions_SelectedIndexChanged
        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters on the function and the product picker's current value together,
                    // because the same function name can appear under several products.
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    // Programme codes use the same natural ordering as the product and function
                    // lists.
                    lstProgrameeCode = filteredRS_DCRotaryModel.Select(s => s.ProgrammeCode).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstProgrameeCode != null && lstProgrameeCode.Count > 0)
                    {
                        xProgrammeCode.ItemsSource = lstProgrameeCode;
                        FrameProgrammeCode.IsVisible = true;
                        FrameCurrent.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A single code is picked automatically, which fires the programme-code
                        // handler below.
                        if (lstProgrameeCode.Count == 1)
                        {
                            xProgrammeCode.SelectedItem = lstProgrameeCode.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                {
                    string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        #endregion

        #region ProgrammeCode
        private void xProgrammeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selectedOption;
            try
            {
                selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three choices above must match, so the count reflects the full path
                    // chosen so far.
                    filteredRS_DCRotaryModel = lstRS_DCRotaryModel.Where(s => s.ProgrammeCode.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredRS_DCRotaryModel.Count.ToString();
                    // Current values come only from rows matching product, function and programme
                    // code.
                    lstCurrent = filteredRS_DCRotaryModel.Select(s => s.Currents).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstCurrent != null && lstCurrent.Count > 0)
                    {
                        xCurrent.ItemsSource = lstCurrent;
                        // Only the current frame is shown at this level; the voltage, mounting,
                        // knob, colour and recommendation frames stay hidden until their own
                        // earlier choices are made.
                        FrameCurrent.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // When only one current remains it is selected automatically, raising that
                        // picker's change event.
                        if (lstCurrent.Count == 1)
                        {
                            xCurrent.SelectedItem = lstCurrent.FirstOrDefault();
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                {
                    string strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                    AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
        #endregion
    }
}
