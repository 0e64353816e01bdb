/*
 * Drives a cascading product-selection page. The constructor loads every MS_IS record once and,
 * only when the cart has rows, merges project and section names from the cart and price-list
 * tables into the two name lists. Each picker handler filters the full record list by the current
 * picker and every earlier one. It fills the next picker with the distinct values of the next
 * column, shows that frame and hides the ones after it. When a column has exactly one value the
 * handler selects it, which raises the next picker's event, so single-choice steps run without
 * user input. Handler errors are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MeldaNix.ViewModels;
using Newtonsoft.Json;

using CyleRa.Model.ControlGear;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using Acr.UserDialogs;
using System.Reflection;
using CyleRa.CommonUtlity;
using CyleRa.View.CartView;
using CyleRa.DatabaseSqlLite;
using Xamarin.Essentials;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MS_ISView : ContentPage
    {
        /// <summary>
        /// Option lists for the cascading pickers, each rebuilt by its handler from the currently
        /// filtered records.
        /// </summary>
        public List<string> lststrGroups { get; set; }
        public List<double?> lststrHPRating { get; set; }
        public List<string> lststrRelayRange { get; set; }
        public List<string> lststrCoilVoltage { get; set; }
        public List<string> lststrFeeder { get; set; }

      
        /// <summary>
        /// Distinct project and section names read from the price-list selection table in the
        /// constructor.
        /// </summary>
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }



        public List<string> lststrContactorType { get; set; }
        public List<string> lststrStarterType { get; set; }

        public List<string> lstStrProjectName { get; set; }

        public List<string> lstStrSectionName { get; set; }

        /// <summary>
        /// Records matching the choices made so far. The constructor points it at the full list
        /// itself, not a copy; each handler replaces it with a new filtered list.
        /// </summary>
        public List<MS_IS> filteredMS_ISList = new List<MS_IS>();
        /// <summary>
        /// Full record set loaded once. Every handler filters from this list, never from the
        /// previous step's result, so changing an earlier picker needs no undo.
        /// </summary>
        List<MS_IS> lstMS_IS = new List<MS_IS>();

        MS_ISDB objMS_ISDB = new MS_ISDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        CartDB objCartDB = new CartDB();

        List<Cart> lstcart = new List<Cart>();

        /// <summary>
        /// Holds the only group when the table has exactly one; stays null otherwise.
        /// </summary>
        public string SingleItem { get; set; }
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        public decimal discountValue = 0;

        public MS_ISView()
        {
            InitializeComponent();
            InitializeNameListTemplates();
            // Popup and bar sizes are fractions of the screen, e.g. the popup is 80% of the screen
            // width and 50% of its height.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;

            Gridmain.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.50;
            ProjectNameList.HeightRequest= App.Screen_Height * 0.50;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.20;
            LabelText.WidthRequest = App.Screen_Width * 0.70;

            lstMS_IS = objMS_ISDB.GetMS_ISList().ToList();
            // Ordering uses the digit-padded key so "9A" sorts before "10A". Distinct then keeps
            // the first occurrence of each value, preserving that order.
            lststrGroups  = lstMS_IS.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrGroups.Count == 1)
            {
                SingleItem = lststrGroups.FirstOrDefault();
            }

            // The initial count label shows the unfiltered total.
            filteredMS_ISList = lstMS_IS;
            lstCount.Text = lstMS_IS.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // The name lists are built only when the cart is non-empty; otherwise both stay null
            // and the two name lists get no ItemsSource.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // The cart table is read again here and on the next statement, separately from the
                // lstcart snapshot taken above.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();



                // Cart names come first; after Distinct, a name present in both sources keeps its
                // cart position.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();

                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }

            // Binding to the page itself lets the XAML read its public list properties.
            BindingContext = this;
        }

        /// <summary>
        /// Left-pads every run of digits to ten characters so ordinal string order matches numeric
        /// order. For example, "2.5" becomes "0000000002.0000000005". Longer runs are left as they
        /// are, and a null input makes Regex.Replace throw.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Opens the cart page on top of the navigation stack.
            Navigation.PushAsync(new CartWindow());
        }


        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the picker has been cleared; the handler then does
                // nothing.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // A string compared with the boxed selected item matches by value.
                    filteredMS_ISList = lstMS_IS.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();

                    // HP ratings are nullable doubles, so they sort numerically without padding.
                    lststrHPRating = filteredMS_ISList.Select(s => s.HP_Rating).OrderBy(s => s).Distinct().ToList();
                    // With no ratings the frames are left as they were.
                    if (lststrHPRating != null && lststrHPRating.Count > 0)
                    {
                        xHPRating.ItemsSource = lststrHPRating;
                        FrameHPRating.IsVisible = true;

                        // Later frames are hidden so the steps after HP rating are not shown
                        // before it is chosen.
                        FrameMCD.IsVisible = false;
                        FrameRelayRange.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameFeeder.IsVisible = false;
                        FrameContactorType.IsVisible = false;
                        FrameStarterType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // With only one group the group picker serves no purpose once it has a
                        // value, so its frame is hidden.
                        if(lststrGroups.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }

                        if (lststrHPRating.Count == 1)
                        {
                            // Setting SelectedItem raises this picker's SelectedIndexChanged,
                            // which continues the cascade without a tap.
                            xHPRating.SelectedItem = lststrHPRating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the page type, the declaring type, the message, the stack and any inner
                // exception, then keeps the page running.
                var className = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xHPRating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters on the group picker's current value plus the chosen rating. The
                    // rating comparison is between a double? and a boxed double, which compares
                    // the numeric value.
                    filteredMS_ISList = lstMS_IS.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();

                    // Relay ranges are strings, so digit padding gives numeric order, e.g. "2.5-4"
                    // before "12-18".
                    lststrRelayRange = filteredMS_ISList.Select(s => s.Relay_Range).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrRelayRange != null && lststrRelayRange.Count > 0)
                    {
                        xRelayRange.ItemsSource = lststrRelayRange;
                        // The group and HP frames stay as they are; only the relay frame and the
                        // ones after it change.
                        FrameMCD.IsVisible = false;
                        FrameRelayRange.IsVisible = true;
                        FrameCoilVoltage.IsVisible = false;
                        FrameFeeder.IsVisible = false;
                        FrameContactorType.IsVisible = false;
                        FrameStarterType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrRelayRange.Count == 1)
                        {
                            // Auto-selecting the only relay range raises the coil-voltage step.
                            xRelayRange.SelectedItem = lststrRelayRange.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var className = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xRelayRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Three conditions: the two earlier pickers' current values plus this
                    // selection.
                    filteredMS_ISList = lstMS_IS.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(xHPRating.SelectedItem) && s.Relay_Range.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();

                    // Coil voltages are sorted with the same digit padding, so "24V" precedes
                    // "110V".
                    lststrCoilVoltage = filteredMS_ISList.Select(s => s.Coil_Voltage).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrCoilVoltage != null && lststrCoilVoltage.Count > 0)
                    {
                        xCoilVoltage.ItemsSource = lststrCoilVoltage;
                        FrameMCD.IsVisible = false;
                        FrameCoilVoltage.IsVisible = true;
                        FrameFeeder.IsVisible = false;
                        FrameContactorType.IsVisible = false;
                        FrameStarterType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrCoilVoltage.Count == 1)
                        {
                            // A single coil voltage is selected here, which raises the
                            // coil-voltage handler and fills the feeder step.
                            xCoilVoltage.SelectedItem = lststrCoilVoltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var className = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xCoilVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters on all four choices; this subset is the one whose feeder values are
                    // offered.
                    filteredMS_ISList = lstMS_IS.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.HP_Rating.Equals(xHPRating.SelectedItem) && s.Relay_Range.Equals(xRelayRange.SelectedItem) && s.Coil_Voltage.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredMS_ISList.Count().ToString();

                    // Feeder values are sorted with the digit-padded key like the other string
                    // columns.
                    lststrFeeder = filteredMS_ISList.Select(s => s.Feeder).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrFeeder.Count > 0 && lststrFeeder != null)
                    {
                        xFeeder.ItemsSource = lststrFeeder;
                        FrameMCD.IsVisible = false;
                        // Only the feeder frame is shown at this step; contactor type, starter
                        // type and the recommended-product view stay hidden.
                        FrameFeeder.IsVisible = true;
                        FrameContactorType.IsVisible = false;
                        FrameStarterType.IsVisible = false;
                        xRecommedProduct.IsVisible = false;

                        if (lststrFeeder.Count == 1)
                        {
                            // A single feeder value is selected, which raises the feeder picker's
                            // SelectedIndexChanged.
                            xFeeder.SelectedItem = lststrFeeder.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var className = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
