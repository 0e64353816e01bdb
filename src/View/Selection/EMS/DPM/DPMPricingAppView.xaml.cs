/*
 * Loads every DPM pricing row from the local database and narrows them through a chain of pickers:
 * family, then sub-family, then display, then series name. Each picker handler filters the full
 * row list again from scratch, using its own choice plus the current choices of the earlier
 * pickers. It then updates the count label and fills the next picker with distinct values, sorted
 * so that embedded numbers compare by size. It also hides every later frame and auto-selects the
 * next picker when only one value remains. The constructor also merges the project and section
 * names from the cart and the saved price-list selections, but only when the cart is not empty.
 */
using MeldaNix.ViewModels;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.EMS.DPM
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DPMPricingAppView : ContentPage
    {
        public List<string> lststrFamily { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrDisplay { get; set; }
        public List<string> lststrSeriesName { get; set; }
        public List<string> lststrClass { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lststrCommunication_Port { get; set; }
        public List<string> lststrPulseOutput { get; set; }
        public List<string> lststrAnalogInput { get; set; }
        public List<string> lststrAnalogOutput { get; set; }
        public List<string> lststrDigitalInput { get; set; }
        public List<string> lststrDigitalOutput { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public string FirstItem { get; set; }
        public decimal discountValue;
        /// <summary>
        /// Result of the most recent filter step; handlers replace it rather than narrowing it
        /// further.
        /// </summary>
        public List<CyleRa.Model.EMSModel.DPMPricingApp> filteredDPMPricingAppList = new List<CyleRa.Model.EMSModel.DPMPricingApp>();
        /// <summary>
        /// Full row set read once in the constructor; every handler filters from this list, never
        /// from the filtered one.
        /// </summary>
        private List<CyleRa.Model.EMSModel.DPMPricingApp> lstDPMPricingApp = new List<CyleRa.Model.EMSModel.DPMPricingApp>();
        private CyleRa.DatabaseSqlLite.EMSDB.DPMPricingAppDB objDPMPricingAppDB = new CyleRa.DatabaseSqlLite.EMSDB.DPMPricingAppDB();
        private CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB();
        private ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        private CyleRa.DatabaseSqlLite.CartDB objCartDB = new CyleRa.DatabaseSqlLite.CartDB();
        private List<CyleRa.CommonUtlity.Cart> lstcart = new List<CyleRa.CommonUtlity.Cart>();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public DPMPricingAppView()
        {
            InitializeComponent();

            // Sizes are fractions of the screen, e.g. on an 800-unit-high screen the submit strip
            // is 56 high and the popup 400.
            this.StackSubmit.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            this.FramePopup.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            this.FramePopup.HeightRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenHeight() * 0.5;

            this.btnokayAddtoCart.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.btnCancel.WidthRequest = CyleRa.CommonUtlity.ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            this.Gridmain.HeightRequest = (CyleRa.App.Screen_Height);
            this.mainStack.HeightRequest = CyleRa.App.Screen_Height;
            this.SectionNameList.HeightRequest = (CyleRa.App.Screen_Height * 0.5);
            this.ProjectNameList.HeightRequest = (CyleRa.App.Screen_Height * 0.5);
            this.StackSubmit.WidthRequest = CyleRa.App.Screen_Width;
            this.exploreCounts.WidthRequest = (CyleRa.App.Screen_Width * 0.2);
            this.LabelText.WidthRequest = CyleRa.App.Screen_Width * 0.7;
            // Materialised once so the handlers can run repeated LINQ filters over memory instead
            // of the database.
            lstDPMPricingApp = objDPMPricingAppDB.GetDPMPricingAppList().ToList();
            // Families are ordered by their number-padded form, then duplicates are removed.
            lststrFamily = lstDPMPricingApp.
                Select(s => s.Family)
                .OrderBy(s => PadNumbers(s))
                .Distinct().ToList();
            // FirstItem is set only when exactly one family exists; otherwise it stays null.
            if (lststrFamily.Count == 1)
            {
                FirstItem = lststrFamily.FirstOrDefault();
            }
            // Until a family is picked, the filtered list is the same list object as the full set,
            // so the count shows all rows.
            filteredDPMPricingAppList = lstDPMPricingApp;
            lstCount.Text = lstDPMPricingApp.Count.ToString();

            //CheckingForExistingFiltersList
            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section pickers are filled only when the cart holds items; with an empty
            // cart these lists stay null and the list views get no ItemsSource here.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // Cart names come first, then the saved selection names are appended, and Distinct
                // drops any repeats, e.g. cart {A} plus saved {A, B} gives {A, B}.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;

            }

            // Binding to the page itself lets the XAML reach the public list properties declared
            // above.
            this.BindingContext = this;
        }
        /// <summary>
        /// Left-pads each run of digits to ten characters so that string sorting follows numeric
        /// size. For example, "S2" becomes "S0000000002" and "S10" becomes "S0000000010", so "S2"
        /// sorts first. Runs already ten or more digits long are left as they are.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        /// <summary>
        /// First cascade step; a new family resets everything below it because later frames are
        /// hidden and the deeper lists are rebuilt.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Family Select
            try
            {
                // SelectedItem can be null when the picker's items are replaced; the check below
                // then skips the whole update.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Equals compares the row's string with the boxed picker item, so only exact,
                    // case-sensitive matches pass.
                    filteredDPMPricingAppList = lstDPMPricingApp.Where(s => s.Family.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    // Distinct sub-families of the chosen family only, ordered by their padded
                    // form.
                    lststrSubFamily = filteredDPMPricingAppList
                                .Select(s => s.SubFamily)
                                .OrderBy(s => PadNumbers(s))
                                .Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        // Only the next frame is shown; all frames further down are hidden so
                        // values from a previous path are not left on screen.
                        FrameSubFamily.IsVisible = true;
                        FrameDisplay.IsVisible = false;
                        FrameSeriesName.IsVisible = false;
                        FrameClass.IsVisible = false;
                        FrameCommunicationPort.IsVisible = false;
                        FramePulseOutput.IsVisible = false;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With a single option, setting SelectedItem raises the sub-family
                        // picker's change event, so the cascade can advance without a tap.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // The name passed as the method name is the declaring type's name, taken from
                // reflection on the current method.
                var sMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, sMethodName, Ex.Message, Ex.StackTrace, Convert.ToString(Ex.InnerException));

            }
        }

        /// <summary>
        /// Second cascade step; it reads the family straight from xFamily instead of reusing the
        /// earlier filtered list.
        /// </summary>
        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            //SubFamily Selected
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Both the family and the sub-family must match, e.g. family F with sub-family
                    // S keeps only rows that have both values.
                    filteredDPMPricingAppList = lstDPMPricingApp.Where(s => s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();

                    // Display options come from the rows matching both the family and the
                    // sub-family.
                    lststrDisplay = filteredDPMPricingAppList.Select(s => s.Display)
                               .OrderBy(s => PadNumbers(s))
                               .Distinct().ToList();
                    if (lststrDisplay != null || lststrDisplay.Count > 0)
                    {

                        xDisplay.ItemsSource = lststrDisplay;
                        // Shows the display frame and hides every frame after it, including the
                        // recommended-product view.
                        FrameDisplay.IsVisible = true;
                        FrameSeriesName.IsVisible = false;
                        FrameClass.IsVisible = false;
                        FrameCommunicationPort.IsVisible = false;
                        FramePulseOutput.IsVisible = false;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single display value is chosen automatically, which moves the cascade
                        // on to series names.
                        if (lststrDisplay.Count == 1)
                        {
                            xDisplay.SelectedItem = lststrDisplay.FirstOrDefault();

                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                var sMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, sMethodName, Ex.Message, Ex.StackTrace, Convert.ToString(Ex.InnerException));

            }
        }

        /// <summary>
        /// Third cascade step; it combines the current family, sub-family and display choices.
        /// </summary>
        private void xDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Display Selected
            try
            {

                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All three picker values are re-read on every change, so this handler depends
                    // on the earlier pickers still holding their selections.
                    filteredDPMPricingAppList = lstDPMPricingApp.Where(s => s.Family.Equals(xFamily.SelectedItem) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Display.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredDPMPricingAppList.Count().ToString();
                    // Series names are collected from the filtered rows, ordered by their padded
                    // form, then de-duplicated.
                    lststrSeriesName = filteredDPMPricingAppList.Select(s => s.Series_Name)
                                .OrderBy(s => PadNumbers(s))
                                .Distinct().ToList();
                    // The series frame appears only when at least one series name exists for the
                    // chosen combination.
                    if (lststrSeriesName != null && lststrSeriesName.Count > 0)
                    {

                        xSeriesName.ItemsSource = lststrSeriesName;
                        FrameSeriesName.IsVisible = true;
                        FrameClass.IsVisible = false;
                        FrameCommunicationPort.IsVisible = false;
                        FramePulseOutput.IsVisible = false;
                        FrameAnalogInput.IsVisible = false;
                        FrameAnalogOutput.IsVisible = false;
                        FrameDigitalInput.IsVisible = false;
                        FrameDigitalOutput.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single series name is selected automatically, continuing the cascade
                        // through that picker's change event.
                        if (lststrSeriesName.Count == 1)
                        {
                            xSeriesName.SelectedItem = lststrSeriesName.FirstOrDefault();

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Failures here are logged with the page's type name and the exception details,
                // and the page stays as it was.
                var sMethodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, sMethodName, Ex.Message, Ex.StackTrace, Convert.ToString(Ex.InnerException));

            }
        }
    }
}
