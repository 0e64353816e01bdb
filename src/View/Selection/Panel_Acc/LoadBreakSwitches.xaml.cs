using CommonHelper;
using DataAccess;
using Dependencies;
using MeldaNix.ViewModels;
using MeldaNix.Views.PavilionHal;
using CyleRa.CommonUtlity;
using CyleRa.Controls;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.LoadBrreakSwitchsDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.ViewModel.MCBModel;
using ModelClass;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadBreakSwitches : ContentPage
    {
        #region Public Entities


        public decimal discountValue; //  Get discount value

        //  bool field for validating search
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        //  List of Panel by section List fetch from local variable 

        public List<PanelAcc_LoadSwitch> lstPanelAcc_LoadSwitch = new List<PanelAcc_LoadSwitch>();
        public List<PanelAcc_LoadSwitch> filteredPanelAcc_LoadSwitch = new List<PanelAcc_LoadSwitch>();


        //  List of string field
        public List<string> lstRotarySwitch { get; set; }
        public List<string> lstFunction { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstProgrameeCode { get; set; }
        public List<string> lstCurrent { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstMounting { get; set; }
        public List<string> lstKnob { get; set; }

        public string SingleItem { get; set; }

        public List<string> lstColor { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public List<string> lstStrProjectName { get; set; }

        #endregion

        #region Objects

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB(); //Create object for local database in Projectdetail

        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>(); // Create object for Database  

        public LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new LBS_ACRotarySqlDB(); //Create object for  Selection Portal

        public CartDB objCartDB = new CartDB(); //Create object for  Cart Local Database

        public List<Cart> lstcart = new List<Cart>(); // Create list object for  Cart Local Database Fetch Data

        #endregion

        #region Constructors
        public LoadBreakSwitches()
        {
            InitializeComponent();

            try
            {
                // Sizes are fractions of the screen so that the layout scales across devices. For
                // example, on an 800-unit-high screen, the submit bar is 56 units high and the
                // popup is 400.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;

                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.80;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;


                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.20; ;
                LabelText.WidthRequest = App.Screen_Width * 0.70;



                // Get Panel by section List List fetch from local database and retrive the data
                lstPanelAcc_LoadSwitch = objLBS_ACRotarySqlDB.GetPanelAcc_LoadSwitchList().ToList();

                // Sorting happens before Distinct. LINQ's Distinct keeps the first occurrence of
                // each value in order, so the padded numeric order still holds after duplicates
                // are removed.
                lstRotarySwitch = lstPanelAcc_LoadSwitch.Select(s => s.RotarySwitch).OrderBy(s => PadNumbers(s)).Distinct().ToList();


                // SingleItem is set only when exactly one rotary switch exists. Otherwise it stays
                // null.
                if(lstRotarySwitch.Count == 1)
                {
                    SingleItem = lstRotarySwitch.FirstOrDefault();
                }

                // This assigns the same list object, not a copy. Until a rotary switch is picked,
                // the "filtered" list is the full list.
                filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch;
                // The count starts at the full product total and is replaced at each step by the
                // size of the current filtered list.
                lstCount.Text = lstPanelAcc_LoadSwitch.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section names are loaded only when the cart has items. With an empty
                // cart, both name lists stay null and neither name list gets an ItemsSource.
                if (lstcart.Count > 0)
                {
                    //Get PriceList_ProductSelection List fetch from local database and retrive the data
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    //Get  List of Project Name string
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();

                    //Get  List of Selection Name string
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();


                    //Get  List of Project Name string
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).ToList().Distinct().ToList();

                    //Get  List of Selection Name string
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).ToList().Distinct().ToList();

                    // Names from the cart come first, then names from earlier selections are
                    // appended. The Distinct call after AddRange removes names found in both
                    // sources while keeping first-seen order.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    // Section names are merged the same way: cart names first, duplicates dropped.
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();


                    
                    //Assign data for Dispaly List of Section in View
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;

                }


                // The binding context is set last, so bindings see the lists that are already
                // filled. If an exception is thrown earlier, it is never set.
                BindingContext = this;

            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }


        #endregion

        #region Methods



        #region Button event

        //Cart Icon redirect the page to Cart view
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }   // Redirect cart Window


        /// <summary>
        /// Pads every run of digits to 10 characters so that a plain string sort follows numeric
        /// order. For example, "6A" becomes "0000000006A" and "16A" becomes "0000000016A", so 6A
        /// now sorts before 16A. A run of more than 10 digits is left as it is, so such values fall
        /// back to text order. A null input makes Regex.Replace throw, and the calling handler's
        /// catch block logs it.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }


        private void xRotarySwitch_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;
                // A null selection can occur while the picker's items are being replaced. In that
                // case nothing is filtered or changed.
                if (selectedOption != null)
                {
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.RotarySwitch.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Functions are taken only from products with the chosen rotary switch, so the
                    // next picker offers only choices that lead to at least one product.
                    lstFunction = filteredPanelAcc_LoadSwitch.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if(lstFunction != null && lstFunction.Count > 0)
                    {
                        xFunction.ItemsSource = lstFunction;

                        FrameFunction.IsVisible = true;

                        // Any change at this step makes later choices out of date. Every later
                        // frame is hidden here and reopened only as the user moves forward again.
                        FrameProgrammeCode.IsVisible = false;
                        FrameCurrent.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // With only one rotary switch, the picker gives no real choice, so its
                        // frame is hidden once that value has been applied.
                        if (lstRotarySwitch.Count == 1)
                        {
                            FrameRotarySwitch.IsVisible = false;
                        }
                        if (lstFunction.Count == 1)
                        {
                            // Setting SelectedItem changes the picker's selection and raises its
                            // SelectedIndexChanged event. With only one function available, this
                            // moves the user straight on to the programme code step without a tap.
                            // The other single-option steps cascade the same way.
                            xFunction.SelectedItem = lstFunction.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }


        }

        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                var selectedOption2 = (sender as Picker).SelectedItem;
                if (selectedOption2 != null)
                {
                    // This filters the full list again with every earlier picker value, instead of
                    // narrowing the previous filtered list. That way a changed function choice
                    // cannot inherit a stale result.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.Functions.Equals(selectedOption2) && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();
                    

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Programme codes come from products that match both the rotary switch and the
                    // function already chosen.
                    lstProgrameeCode = filteredPanelAcc_LoadSwitch.Select(s => s.ProgrameeCode).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                   

                    if (lstProgrameeCode != null && lstProgrameeCode.Count > 0)
                    {
                        xProgrammeCode.ItemsSource = lstProgrameeCode;

                        FrameProgrammeCode.IsVisible = true;

                        // The steps after programme code are hidden for the same reason: a new
                        // function invalidates them.
                        FrameCurrent.IsVisible = false;
                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstProgrameeCode.Count == 1)
                        {
                            xProgrammeCode.SelectedItem = lstProgrameeCode.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }


        private void xProgrammeCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption3 = (sender as Picker).SelectedItem;

                if (selectedOption3 != null)
                {
                    // All three earlier choices must match, so the count and current list show
                    // only products that fit the whole path picked so far.
                    filteredPanelAcc_LoadSwitch = lstPanelAcc_LoadSwitch.Where(s => s.ProgrameeCode.Equals(selectedOption3) && s.Functions.Equals(xFunction.SelectedItem)
                    && s.RotarySwitch.Equals(xRotarySwitch.SelectedItem)).ToList();

                    lstCount.Text = filteredPanelAcc_LoadSwitch.Count.ToString();

                    // Current ratings are sorted with the numeric padding so that values such as
                    // 16 and 125 appear in size order.
                    lstCurrent = filteredPanelAcc_LoadSwitch.Select(s => s.CurrentInA).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstCurrent != null && lstCurrent.Count > 0)
                    {
                        xCurrent.ItemsSource = lstCurrent;

                        FrameCurrent.IsVisible = true;

                        // The steps after current are hidden again because a new programme code
                        // can change which currents and later options apply.
                        FrameType.IsVisible = false;
                        FrameMounting.IsVisible = false;
                        FrameKnob.IsVisible = false;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        if (lstCurrent.Count == 1)
                        {
                            xCurrent.SelectedItem = lstCurrent.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, MethodName,
                    ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }


        #endregion



        #endregion
    }
}
