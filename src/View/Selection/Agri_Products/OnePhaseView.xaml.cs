using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.AgriProductsModel;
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

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnePhaseView : ContentPage
    {
        public List<Phase1Model> lstPhase1Model = new List<Phase1Model>();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<Phase1Model> filteredPhase1Model = new List<Phase1Model>();
        public Phase1DB objPhase1DB = new Phase1DB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public decimal discountValue;
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;

        public List<string> lstPhase { get; set; }
        public List<string> lstHp { get; set; }
        public List<string> lstType { get; set; }
        public List<string> lstFamily { get; set; }
        public List<string> lstRelay { get; set; }
        public List<string> lstCoil { get; set; }
        public List<string> lstStartCap { get; set; }
        public List<string> lstRunCap { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lstMeter { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public string SingleItem { get; set; }
        public OnePhaseView()
        {
            InitializeComponent();
            try
            {
                // Sizes are fractions of the device screen, e.g. a popup 0.8 of the width and 0.5
                // of the height, so the layout scales across phones.
                StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.5;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
                StackSubmit.WidthRequest = App.Screen_Width;
                exploreCounts.WidthRequest = App.Screen_Width * 0.2;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                lstPhase1Model = objPhase1DB.GetPhase1List().ToList();

                // Sorting comes before Distinct. LINQ's Distinct keeps the first occurrence in
                // source order, so the padded numeric order survives de-duplication.
                lstPhase = lstPhase1Model.Select(s => s.Phase).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                if (lstPhase.Count == 1)
                {
                    SingleItem = lstPhase.FirstOrDefault();
                }
                // Both fields refer to the same list until a picker narrows the selection. The
                // count shown starts at the full catalogue size.
                filteredPhase1Model = lstPhase1Model;
                lstCount.Text = lstPhase1Model.Count.ToString();

                lstcart = objCartDB.GetCartlist().ToList();
                // The project and section lists are built only when the cart has items. With an
                // empty cart both ItemsSource values and the name lists stay unset.
                if (lstcart.Count > 0)
                {

                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();

                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();


                    // Names already used in the cart are combined with those from the selection
                    // table, then de-duplicated. Cart names come first in the resulting order.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }
                // BindingContext is set last, after the lists are filled, so bindings read the
                // populated properties. An exception earlier in the try skips this assignment.
                BindingContext = this;
            }
            catch (Exception ex)
            {


                // Failures are logged and swallowed, so the page still opens with whatever was set
                // up before the exception.
                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));


            }

        }
        public static string PadNumbers(string input)
        {
            // Pads every run of digits to 10 characters so that a plain string sort orders numbers
            // by value, e.g. "2 HP" becomes "0000000002 HP" and "10 HP" becomes "0000000010 HP",
            // so 2 sorts before 10. Runs longer than 10 digits are left as they are. Regex.Replace
            // throws on a null input, so every value passed here must be non-null.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());

        }

        private void xPhase_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {

                    // Filters from the full list rather than the current filtered one. Picking a
                    // different phase after deeper choices therefore starts again from the whole
                    // catalogue.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Phase.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstHp = filteredPhase1Model.Select(s => s.HP).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHp != null && lstHp.Count > 0)
                    {
                        FrameHP.IsVisible = true;
                        xHP.ItemsSource = lstHp;
                    }
                    // Every frame below HP is hidden, so pickers from a previous path cannot stay
                    // visible against the new phase.
                    FrameType.IsVisible = false;
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    if (lstHp.Count == 1)
                    {
                        // Setting SelectedItem in code raises SelectedIndexChanged on xHP. When
                        // there is only one choice, that cascades straight into the next level
                        // without user input.
                        xHP.SelectedItem = lstHp.FirstOrDefault();
                    }
                    // With a single phase the picker offers no choice, so its frame is hidden once
                    // that phase has been applied.
                    if (lstPhase.Count == 1)
                    {
                        FramePhase.IsVisible = false;
                    }


                }

            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));



            }
        }

       

        private void xHP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // The HP and phase pickers are matched together, so an HP value shared across
                    // phases counts only products of the chosen phase.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.HP.Equals(selectedOption) && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstType = filteredPhase1Model.Select(s => s.Type).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstType != null && lstType.Count > 0)
                    {
                        xType.ItemsSource = lstType;
                        FrameType.IsVisible = true;
                    }

                    // Frames below Type are hidden on each HP change. Type itself is shown again
                    // above only when the new HP yields at least one type.
                    FrameFamily.IsVisible = false;
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    if (lstType.Count == 1)
                    {
                        xType.SelectedItem = lstType.FirstOrDefault();
                    }


                }
            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));



            }
        }

        private void xType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var picker = sender as Picker;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // Uses all three current picker values. Type, HP and phase must all already be
                    // selected, or Equals against a null SelectedItem matches nothing.
                    filteredPhase1Model = lstPhase1Model.Where(s => s.Type.Equals(selectedOption) && s.HP.Equals(xHP.SelectedItem)
                                                               && s.Phase.Equals(xPhase.SelectedItem)).ToList();
                    lstCount.Text = filteredPhase1Model.Count.ToString();

                    lstFamily = filteredPhase1Model.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lstFamily;
                        FrameFamily.IsVisible = true;
                    }

                    // Frames below Family are reset whenever the type changes.
                    FrameRelay.IsVisible = false;
                    FrameCoil.IsVisible = false;
                    FrameStartCap.IsVisible = false;
                    FrameRunCap.IsVisible = false;
                    FrameMeter.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    // A single family is selected automatically, which triggers that picker's own
                    // handler in turn.
                    if (lstFamily.Count == 1)
                    {
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }

                }
            }
            catch (Exception ex)
            {


                var currentPageName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, currentPageName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));




            }
        }
    }
}
