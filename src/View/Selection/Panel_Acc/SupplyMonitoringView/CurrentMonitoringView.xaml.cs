using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyleRa;

namespace CyleRa.View.Selection.Panel_Acc.SupplyMonitoringView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentMonitoringView : ContentPage
    {

        /// <summary>
        /// lstProduct is used to get Product list from Modellist Response
        /// </summary>
        public List<string> lstProduct { get; set; }
        /// <summary>
        /// lstFunctions is used to get Function list from Modellist Response
        /// </summary>
        public List<string> lstFunctions { get; set; }
        /// <summary>
        /// DoubleItem is a string property that is used to store a name value in double product which is having only two product related models.
        /// </summary>
        public string DoubleItem { get; set; }


        /// <summary>
        /// lstPhase is used to get Phase list from Modellist Response
        /// </summary>
        public List<string> lstPhase { get; set; }
        /// <summary>
        /// lstVoltage is used to get Voltage list from Modellist Response
        /// </summary>
        public List<string> lstVoltage { get; set; }
        /// <summary>
        /// lstFunctionTwo is used to get lstFunctionTwo list from Modellist Response
        /// </summary>
        public List<string> lstFunctionTwo { get; set; }
        /// <summary>
        /// lstOutput is used to get Output list from Modellist Response
        /// </summary>
        public List<string> lstOutput { get; set; }
        /// <summary>
        /// result of filtered records from DB
        /// </summary>
        public List<CurrentMonitoringModel> filteredCurrentMonitoringModel = new List<CurrentMonitoringModel>();
        /// <summary>
        /// SingleItem is a string property that is used to store a name value in single product level which is having only one product related models.
        /// </summary>
        public string SingleItem { get; set; }

        private List<CurrentMonitoringModel> lstCurrentMonitoringModel = new List<CurrentMonitoringModel>();
        private CurrentMonitroingDB objCurrentMonitroingDB = new CurrentMonitroingDB();
        /// <summary>
        /// discount is a field which is used for to Assign a Discount value.
        /// </summary>
        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();
        List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();
        /// <summary>
        /// lstStrProjectName is a string List property that is used to store a name value in project level which is getting from Cart DB and product selection DB.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        /// <summary>
        /// lstStrSectionName is a string List property that is used to store a name value in section level which is getting from Cart DB and product selection DB.
        /// </summary>
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// listProject is a string List property that is used to store a name value in project level which is getting from product selection DB.
        /// </summary>
        public List<string> listProject { get; set; }
        /// <summary>
        /// listSelection is a string List property that is used to store a name value in section level which is getting from product selection DB.
        /// </summary>
        public List<string> listSelection { get; set; }
        /// <summary>
        /// isSelectedfromProjectList--It's using for to find a selection from project list.
        /// </summary>
        public bool isSelectedfromProjectList;
        /// <summary>
        /// isSelectedfromSectionList--It's using for to find a selection from Section list
        /// </summary>
        public bool isSelectedfromSectionList;
        /// <summary>
        /// Constructor to initialize the CurrentMonitoringView. 
        /// </summary>
        /// 
        public CurrentMonitoringView()
        {
            InitializeComponent();
            try
            {
               
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.50;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.50;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width*0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.70; 
                lstCurrentMonitoringModel = objCurrentMonitroingDB.GetCurrentMonitoringList().ToList();
                //sort the products list
                lstProduct = lstCurrentMonitoringModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // With a single product there is nothing to choose, so its name is kept for
                // display and the product picker is hidden once that product is selected.
                if (lstProduct.Count == 1)
                {
                    SingleItem = lstProduct.FirstOrDefault();
                }

                // The unfiltered list is shared by reference here, not copied; each later step
                // replaces the reference with a new filtered list instead of changing it.
                filteredCurrentMonitoringModel = lstCurrentMonitoringModel;
                lstCount.Text = lstCurrentMonitoringModel.Count.ToString();

                // cart items get

                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section suggestions are built only when the cart already holds
                // items; with an empty cart both pickers keep no ItemsSource and the list
                // properties stay null.
                if (lstcart.Count > 0)
                {
                    //get wbs
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    // Add item in WBS string List
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Add and merge the both string List 
                    lstStrProjectName.AddRange(listProject);
                    // using LINQ. 'Distinct' will filter out any duplicates.
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();


                    // Distinct here is ordinal and case sensitive, so names differing only in case
                    // or spacing both stay in the list.
                    lstStrSectionName.AddRange(listSelection);
                    // using LINQ. 'Distinct' will filter out any duplicates.
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // Set last so XAML bindings see the lists already filled; if an exception is
                // thrown above, this line is skipped and the page has no binding context.
                this.BindingContext = this;
            }
            catch (Exception ex)
            {
                // Logs the declaring type's name, not the method's name, so every handler in this
                // class reports the same value in the method field.
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// PadNumbers method is using to solve the sorting problem
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string PadNumbers(string input)
        {
            // Pads every run of digits to 10 characters so an ordinal string sort matches numeric
            // order, e.g. "AC 24V" and "AC 230V" become "AC 0000000024V" and "AC 0000000230V", so
            // 24 sorts before 230 although "2" then "3" would sort it after. Throws if input is
            // null, so a null Product, Functions, Phase or Voltage in the data aborts the whole
            // ordering.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        /// <summary>
        /// First step of the cascade: picking a product recomputes the match count from the full
        /// list and hides every later step, so a stale function, phase or voltage choice is never
        /// shown with a new product.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Compares the stored string with the picker's object item; this matches
                    // because the picker's items are exactly the Product strings gathered in the
                    // constructor.
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    //sort the function list
                    lstFunctions = filteredCurrentMonitoringModel.Select(s => s.Functions).OrderBy(s => PadNumbers(s)).Distinct().ToList();

                    // Select never returns null, so in practice only Count matters; with no
                    // functions every frame keeps its previous visibility.
                    if (lstFunctions != null && lstFunctions.Count > 0)
                    {
                        FrameFunction.IsVisible = true;
                        xFunction.ItemsSource = lstFunctions;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FramePhase.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        // Setting SelectedItem raises xFunction_SelectedIndexChanged right away,
                        // so a single option moves the cascade on without user input.
                        if (lstFunctions.Count == 1)
                        {
                            xFunction.SelectedItem = lstFunctions.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Filters again from the full list using both the chosen function and the product picker's
        /// current value, rather than narrowing the previous result, so going back up the chain
        /// cannot keep rows from an earlier choice.
        /// </summary>
        private void xFunction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var selectedOption="";
            try
            {
                selectedOption = (sender as Picker).SelectedItem as string;
                // SelectedItem is null when the picker's items are replaced or cleared; that
                // change is ignored and the count and lower steps stay as they were.
                if (selectedOption != null)
                {
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Functions.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();

                    //sort the phases list
                    lstPhase = filteredCurrentMonitoringModel.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstPhase != null && lstPhase.Count > 0)
                    {
                        xPhase.ItemsSource = lstPhase;
                        FramePhase.IsVisible = true;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        FrameVoltage.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstPhase.Count == 1)
                        {
                            xPhase.SelectedItem = lstPhase.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Third step: all three picker values must match. The voltage frame is shown while the
        /// function-two, output, recommendation and MCD frames are hidden until a voltage is
        /// chosen.
        /// </summary>
        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedOption = "";
            try
            {
                selectedOption = (sender as Picker).SelectedItem as string;
                if (selectedOption != null)
                {
                    // Phase is the first column compared here, so a row with a null Phase throws a
                    // NullReferenceException that the catch below logs, and the count does not
                    // update.
                    filteredCurrentMonitoringModel = lstCurrentMonitoringModel.Where(s => s.Phase.Equals(selectedOption) && s.Functions.Equals(xFunction.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredCurrentMonitoringModel.Count.ToString();
                    //sort the voltages list
                    lstVoltage = filteredCurrentMonitoringModel.Select(s => s.Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstVoltage != null && lstVoltage.Count > 0)
                    {
                        xVoltage.ItemsSource = lstVoltage;
                        FrameVoltage.IsVisible = true;
                        FrameFunctionTwo.IsVisible = false;
                        FrameOutput.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // Auto-selects a single voltage, which raises the voltage picker's change
                        // event in the same way as the steps above.
                        if (lstVoltage.Count == 1)
                        {
                            xVoltage.SelectedItem = lstVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodname = MethodInfo.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
