/*
 * Runs a cascading filter over power contactors. The full contactor list is loaded once, and each
 * picker handler (group, poles, ampere rating, AC/DC) rebuilds the matching subset from that full
 * list using every earlier picker's current choice. Each handler then fills the next picker with
 * that subset's distinct, sorted values and hides every later frame. When only one value is left
 * it is selected in code, which raises that picker's SelectedIndexChanged and moves the chain on
 * by itself. If the cart has items, project and section names are also gathered for the two name
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reflection;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.Model.ControlGear;

namespace CyleRa.View.Selection.ControlGear.Contactors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PowerContactorsView : ContentPage
    {
        /// <summary>
        /// Holds the current match set. The constructor points it at the same list object as
        /// lstPowerContactors, and each handler then replaces it with a new list.
        /// </summary>
        public List<PowerContactors> filteredPowerContactorsList = new List<PowerContactors>();
        /// <summary>
        /// Full record set, assigned only in the constructor. Handlers always filter from here, not
        /// from the previous subset, so changing an earlier picker widens the result again before
        /// narrowing it.
        /// </summary>
        private List<PowerContactors> lstPowerContactors = new List<PowerContactors>();

        PowerContactorsDB objPowerContactorsDB = new PowerContactorsDB();

        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private CartDB objCartDB = new CartDB();
        private List<Cart> lstcart = new List<Cart>();

        public List<string> lststrGroups { get; set; }
        public List<string> lststrPoles { get; set; }
        /// <summary>
        /// Nullable doubles, so ampere ratings sort numerically and not through PadNumbers. In an
        /// ascending OrderBy a null rating would come first.
        /// </summary>
        public List<double?> lststrAmpere_Rating { get; set; }
        public List<string> lststrAC_DC { get; set; }
        public List<string> lststrCoil_Voltage { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrAuxContacts { get; set; }
        /// <summary>
        /// Set only when exactly one group exists; otherwise it stays null.
        /// </summary>
        public string SingleItem { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        public decimal discountValue = new decimal();
        public bool isSelectedfromProjectList;
        public bool isSelectedfromSectionList;
        public List<string> listProject { get; set;}
        public List<string> listSelection { get; set;}

        public PowerContactorsView()
        {
            InitializeComponent();

            // Popup and footer sizes are fractions of the device screen, e.g. the popup takes 80%
            // of the width and 50% of the height.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.070;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.80;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.50;
            btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.20;

            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;

            #region xaml width
            StackSubmit.WidthRequest = App.Screen_Width;

            exploreCounts.WidthRequest = App.Screen_Width * 0.20;
            LabelText.WidthRequest = App.Screen_Width * 0.70;
            #endregion

            // Loaded once per page instance; reopening the page reloads it.
            lstPowerContactors = objPowerContactorsDB.GetPowerContactorsList().ToList();

            // Sorts by the padded key, then removes duplicates; LINQ Distinct keeps first-seen
            // order, so the sort survives. A null Groups value would make Regex.Replace throw
            // here, outside any try block.
            lststrGroups = lstPowerContactors.Select(s => s.Groups).OrderBy(s => (PadNumbers(s))).Distinct().ToList();
            // With one group there is nothing to choose; xGroups_SelectedIndexChanged hides
            // FrameGroups in that case.
            if (lststrGroups.Count == 1)
            {
                SingleItem = lststrGroups.FirstOrDefault();
            }
            filteredPowerContactorsList = lstPowerContactors;
            // Before any selection, the count label shows the total number of records.
            lstCount.Text = lstPowerContactors.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();

            // With an empty cart, the project and section lists stay null and neither list view
            // gets an ItemsSource.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                // The cart table is read again here, twice, instead of reusing lstcart.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

                // Joins cart names with price-list names; the Distinct that follows removes names
                // found in both sources.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // XAML bindings resolve against this page's public properties, such as lststrGroups.
            BindingContext = this;
        }

        //This function Pad zero at the Front of String
        public static string PadNumbers(string input)
        {
            // Every run of digits is padded, not only a leading one. For example, "2P" becomes
            // "0000000002P" and "10P" becomes "0000000010P", so 2P sorts before 10P, whereas plain
            // string order would put "10P" first. Runs of ten or more digits are unchanged. The
            // result is used only as a sort key.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Pushes the cart page onto the navigation stack without awaiting it.
            Navigation.PushAsync(new CartView.CartWindow());
        }

        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If sender is not a Picker, the null dereference is caught and logged below.
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // First stage: filters by group only. Equals compares each Groups string with
                    // the boxed picker item.
                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerContactorsList.Count().ToString();

                    // The pole choices come only from records in the chosen group.
                    lststrPoles = filteredPowerContactorsList.Select(s => s.Poles).OrderBy(s => (PadNumbers(s))).Distinct().ToList();
                    if (lststrPoles != null && lststrPoles.Count > 0)
                    {
                        // Shows the pole frame and hides every later frame, so a new group choice
                        // does not leave frames from an earlier path on screen.
                        xPole.ItemsSource = lststrPoles;
                        FramePole.IsVisible = true;
                        FrameAmpere_Rating.IsVisible = false;
                        FrameAC_DC.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameSubFamily.IsVisible = false;
                        FrameAuxContacts.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // When only one group exists, its picker frame is hidden once a group is
                        // chosen.
                        if (lststrGroups.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }
                        if (lststrPoles.Count == 1)
                        {
                            // Selecting in code raises xPole's SelectedIndexChanged, which runs
                            // xPole_SelectedIndexChanged with this value.
                            xPole.SelectedItem = lststrPoles.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //this function used to get current running method and class
                string exceptionMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The error is logged and swallowed, so a failing selection leaves the UI as it
                // was rather than crashing the page.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, exceptionMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xPole_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Filters again from the full list by the group picker's current item plus the
                    // chosen pole count.
                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Poles.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerContactorsList.Count().ToString();

                    // Distinct ratings within the chosen group and poles, ascending.
                    lststrAmpere_Rating = filteredPowerContactorsList.Select(s => s.Ampere_Rating).OrderBy(s => (s)).Distinct().ToList();
                    if (lststrAmpere_Rating != null && lststrAmpere_Rating.Count > 0)
                    {
                        // Ampere rating frame is shown; AC/DC and all later frames are hidden
                        // until a rating is chosen.
                        xAmpere_Rating.ItemsSource = lststrAmpere_Rating;
                        FrameAmpere_Rating.IsVisible = true;
                        FrameAC_DC.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameSubFamily.IsVisible = false;
                        FrameAuxContacts.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // A single rating is picked automatically, which raises xAmpere_Rating's
                        // SelectedIndexChanged and continues the chain to AC/DC.
                        if (lststrAmpere_Rating.Count == 1)
                        {
                            xAmpere_Rating.SelectedItem = lststrAmpere_Rating.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //this function used to get current running method and class
                string exceptionMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, exceptionMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xAmpere_Rating_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Third stage: group, poles and rating must all match. Equals on the nullable
                    // rating compares with the boxed double from the picker.
                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.Ampere_Rating.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerContactorsList.Count().ToString();

                    // AC/DC values use the padded sort key, so any numbers inside them order by
                    // value.
                    lststrAC_DC = filteredPowerContactorsList.Select(s => s.AC_DC).OrderBy(s => (PadNumbers(s))).Distinct().ToList();
                    if (lststrAC_DC != null && lststrAC_DC.Count > 0)
                    {
                        xAC_DC.ItemsSource = lststrAC_DC;
                        FrameAC_DC.IsVisible = true;
                        FrameCoilVoltage.IsVisible = false;
                        FrameSubFamily.IsVisible = false;
                        FrameAuxContacts.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        // One AC/DC option is selected automatically, which raises xAC_DC's
                        // SelectedIndexChanged and runs the next handler.
                        if (lststrAC_DC.Count == 1)
                        {
                            xAC_DC.SelectedItem = lststrAC_DC.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //this function used to get current running method and class
                string exceptionMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, exceptionMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void xAC_DC_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Fourth stage: all four earlier picker values must match. The group, pole and
                    // rating are read from their pickers, so they come from the current on-screen
                    // choices.
                    filteredPowerContactorsList = lstPowerContactors.Where(s => s.Groups.Equals(xGroups.SelectedItem) && s.Poles.Equals(xPole.SelectedItem) && s.Ampere_Rating.Equals(xAmpere_Rating.SelectedItem) && s.AC_DC.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredPowerContactorsList.Count().ToString();

                    // Coil voltages are sorted with the padded key, e.g. "24V" before "110V".
                    lststrCoil_Voltage = filteredPowerContactorsList.Select(s => s.Coil_Voltage).OrderBy(s => (PadNumbers(s))).Distinct().ToList();
                    if (lststrCoil_Voltage != null && lststrCoil_Voltage.Count > 0)
                    {
                        xCoilVoltage.ItemsSource = lststrCoil_Voltage;
                        // Only frames after coil voltage are hidden here; the frames for earlier
                        // stages stay visible.
                        FrameCoilVoltage.IsVisible = true;
                        FrameSubFamily.IsVisible = false;
                        FrameAuxContacts.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        if (lststrCoil_Voltage.Count == 1)
                        {
                            // A single coil voltage is selected automatically, which raises that
                            // picker's SelectedIndexChanged event.
                            xCoilVoltage.SelectedItem = lststrCoil_Voltage.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //this function used to get current running method and class
                string exceptionMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Same logging as the other handlers: the exception is recorded with the page name
                // and then swallowed.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, exceptionMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
