using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Actuators : ContentPage
    {
        public List<string> lstProduct { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstIllminated_NonIlluminated { get; set; }
        public List<string> lstHead { get; set; }
        public List<string> lstHandle { get; set; }
        public List<string> lstColor { get; set; }
        public string SingleItem { get; set; }

  


        public List<ActuatorsModel> lstActuators = new List<ActuatorsModel>();
        public List<ActuatorsModel> filteredActuatorsModel = new List<ActuatorsModel>();
        public ActuatorDB objActuatorDB = new ActuatorDB();

        public decimal discountValue;
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();

        public Actuators()
        {



            
            InitializeComponent();
            try
            {


                // Sizes are fractions of the device screen. For example, on a 800-unit-high screen
                // the submit bar asks for 56 and the popup for 400.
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
                lstActuators = objActuatorDB.GetActuatorsList().ToList();

                // Distinct keeps the first occurrence of each value in order, so calling it after
                // OrderBy keeps the natural sort order in the picker.
                lstProduct = lstActuators.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstProduct.Count == 1)
                {
                    // SingleItem is only set when the catalogue holds exactly one product, and
                    // stays null otherwise.
                    SingleItem = lstProduct.FirstOrDefault();
                }
            

                // This points at the same list instance as lstActuators, so the unfiltered count
                // is shown until a product is picked.
                filteredActuatorsModel = lstActuators;
                lstCount.Text = lstActuators.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // The project and section lists are only built when the cart has items. Otherwise
                // lstStrProjectName and lstStrSectionName stay null and both lists get no
                // ItemsSource.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d=>d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d=>d.IdSectionName).Distinct().ToList();

                    // The cart is read from the database again here instead of reusing lstcart, so
                    // each call returns a new list that can be added to.
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Names used in the cart come first, then names from saved product selections.
                    // The second Distinct removes names that appear in both.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();

                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;



                }
                // If anything above throws, the catch only logs the error and the page still
                // opens. It then has no BindingContext and only part of its layout sizing is set.
                BindingContext = this;



            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
       
      
        /// <summary>
        /// Sorting plain strings would put "10" before "2", so every run of digits is left-padded
        /// with zeros to 10 characters before comparing. For example, "M2" becomes "M0000000002"
        /// and "M10" becomes "M0000000010", so M2 sorts first. Runs longer than 10 digits are left
        /// as they are. A null input makes Regex.Replace throw, so every catalogue column sorted
        /// with this must be non-null.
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
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Each level filters again from the full lstActuators using every earlier
                    // picker's current value, not from the previous filtered list. Changing an
                    // upstream choice therefore never works on stale results.
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    lstFamily = filteredActuatorsModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null & lstFamily.Count > 0)
                    {
                        Framefamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        // Every frame below this level is hidden, so pickers holding options from
                        // an earlier product choice cannot stay on screen. Each lower handler only
                        // hides the levels below itself.
                        Frameilluminated.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With a single product there is nothing to choose, so the product picker
                        // is hidden once that product has been applied.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }
                        if (lstFamily.Count == 1)
                        {
                            // Setting SelectedItem raises xFamily_SelectedIndexChanged. When a
                            // level has only one option, the chain therefore moves on by itself to
                            // the next level.
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // SelectedItem is an object, so Equals compares the string values. A null
                    // picker value on the right never matches anything, which gives an empty
                    // result.
                    filteredActuatorsModel = lstActuators.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    lstIllminated_NonIlluminated = filteredActuatorsModel.Select(s => s.IlluminatedOrNonIlluminated).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstIllminated_NonIlluminated != null && lstIllminated_NonIlluminated.Count > 0)
                    {
                        xIlluminated.ItemsSource = lstIllminated_NonIlluminated;
                        Frameilluminated.IsVisible = true;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstIllminated_NonIlluminated.Count == 1)
                        {
                            xIlluminated.SelectedItem = lstIllminated_NonIlluminated.FirstOrDefault();
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    // The heads are limited to actuators that match the product, family and
                    // illumination currently chosen. The count label shows how many actuators
                    // match.
                    lstHead = filteredActuatorsModel.Select(s => s.Head).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHead != null && lstHead.Count > 0)
                    {
                        xHead.ItemsSource = lstHead;
                        FrameHead.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameColor.IsVisible = false;
                        if (lstHead.Count == 1)
                        {
                            xHead.SelectedItem = lstHead.FirstOrDefault();
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredActuatorsModel = lstActuators.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.IlluminatedOrNonIlluminated.Equals(xIlluminated.SelectedItem) && s.Head.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredActuatorsModel.Count.ToString();
                    // Once the handle picker is populated, the colour frame is hidden, so no
                    // colour stays on screen from an earlier head.
                    lstHandle = filteredActuatorsModel.Select(s => s.Handle).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHandle != null && lstHandle.Count > 0)
                    {
                        xHandle.ItemsSource = lstHandle;
                        FrameHandle.IsVisible = true;
                        FrameColor.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // The only handle is selected automatically, which raises the handle
                        // picker's own change event.
                        if (lstHandle.Count == 1)
                        {
                            xHandle.SelectedItem = lstHandle.FirstOrDefault();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }



    }
}
