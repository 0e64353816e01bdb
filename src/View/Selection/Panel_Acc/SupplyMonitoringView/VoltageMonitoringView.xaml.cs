using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VoltageMonitoringView : ContentPage
    {
        public List<string> lstProduct { get; set; }
        public List<string> lstFunctions { get; set; }
        public List<string> lstProtectionParameters { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstDeepfamily { get; set; }
        public string DoubleItem { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> lstOutput { get; set; }
        public List<string> lstOnDelay { get; set; }
        public List<string> lstOffDelay { get; set; }
        public List<string> lstAsymmetry { get; set; }

        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();


        public string SingleItem { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public List<VoltageMonitoringModel> filteredVoltageMonitoringModel = new List<VoltageMonitoringModel>();

        List<VoltageMonitoringModel> lstVoltageMonitoringModel = new List<VoltageMonitoringModel>();
        VoltageMonitoringDB objVoltageMonitoringDB = new VoltageMonitoringDB();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        public VoltageMonitoringView()
        {
            InitializeComponent();
            try
            {
                #region ScreenSizeSetUp
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * .50;
                ProjectNameList.HeightRequest = App.Screen_Height * .50;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * .2;
                LabelText.WidthRequest = App.Screen_Width * .7;
                #endregion

                lstVoltageMonitoringModel = objVoltageMonitoringDB.GetVoltageMonitoringDBList().ToList();


                // PadNumbers pads digit runs so ordering is numeric; Distinct then keeps the first
                // of each equal value, so the sorted order survives. If Product is null, the Regex
                // call throws and the constructor's catch logs it, leaving the pickers unfilled.
                lstProduct = lstVoltageMonitoringModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }



                // Until a product is picked, the filtered list is the same list object as the full
                // catalogue, not a copy, so the count shows every item.
                this.filteredVoltageMonitoringModel = lstVoltageMonitoringModel;
                lstCount.Text = lstVoltageMonitoringModel.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();

                // Project and section lists are built only when the cart holds something; with an
                // empty cart both pickers keep no ItemsSource and listProject, listSelection and
                // lstStrProjectName stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    // Cart names come first, then names from the selection table are appended, so
                    // after Distinct the cart's names keep their places at the top and a name in
                    // both lists appears once.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                    // join two List
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();

                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    //section data
                    SectionNameList.ItemsSource = lstStrSectionName;
                    //Project Name data 
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // Binding to the page itself must follow filling the lists, because the list
                // properties raise no change notice and XAML bindings read them only when the
                // context is set.
                this.BindingContext = this;
            }
            catch (Exception EX)
            {
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so an ordinal string sort follows number
        /// order, e.g. "9 V" becomes "0000000009 V" and sorts before "0000000012 V". A run longer
        /// than ten digits is left as is, and a null input throws.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Assigning a new ItemsSource can clear the selection and fire this handler with a
                // null item; the null check skips that pass.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // Each new product restarts the filter from the full catalogue, so choices
                    // made for an earlier product don't carry over.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Product.Equals(selectedOption)).ToList();

                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstFunctions = filteredVoltageMonitoringModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFunctions != null && lstFunctions.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunctions;
                        // Every frame below Function is hidden, so frames left over from an
                        // earlier product never show alongside the new choices.
                        FrameProtectionParameters.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FrameTypes.IsVisible = false;
                        FrameDeepFamily.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // When the catalogue has a single product, its picker is hidden once that
                        // product has been chosen, since there is nothing else to pick.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;

                        }
                        // Setting SelectedItem raises xFunction_SelectedIndexChanged at once, so a
                        // lone function cascades on to the protection parameters without a tap.
                        if (lstFunctions.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }
                    }
                }
            }

            catch (Exception EX)
            {
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }

        private void xFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {

                    // The product is matched again because the function list was built from the
                    // chosen product only, and the same function name can exist under other
                    // products.
                    filteredVoltageMonitoringModel = lstVoltageMonitoringModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();

                    lstCount.Text = filteredVoltageMonitoringModel.Count.ToString();

                    lstProtectionParameters = filteredVoltageMonitoringModel.Select(s => s.ProtectionParameters).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    if (lstProtectionParameters != null && lstProtectionParameters.Count > 0)
                    {
                        FrameProtectionParameters.IsVisible = true;
                        xProtectionParameters.ItemsSource = lstProtectionParameters;
                        FrameOutput.IsVisible = false;
                        FrameTypes.IsVisible = false;
                        FrameDeepFamily.IsVisible = false;
                        FrameOnDelay.IsVisible = false;
                        FrameOffDelay.IsVisible = false;
                        FrameAsymmetry.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;


                        // As with functions, a single protection parameter is selected
                        // automatically, which raises its own SelectedIndexChanged handler.
                        if (lstProtectionParameters.Count == 1)
                        {
                            xProtectionParameters.SelectedItem = lstProtectionParameters.FirstOrDefault();
                        }
                    }
                }
            }

            catch (Exception EX)
            {
                var strMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, EX.Message, EX.StackTrace, Convert.ToString(EX.InnerException));
            }
        }
    }
}
