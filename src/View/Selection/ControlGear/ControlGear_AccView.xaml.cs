/*
 * Narrows a list of control gear accessory records through chained pickers: Groups, then
 * SubFamily, then TypeOfProduct, then TypeOfAcc. The constructor loads every record once, sizes
 * layout elements from the screen size, and, when the cart has items, builds project and section
 * name lists for the two name lists. Each picker handler filters the full record list by the new
 * choice and all choices above it. It then fills the next picker with the sorted distinct values
 * and hides every frame below that picker. When only one value remains it is selected in code,
 * which raises the next picker's handler when the selection changes, so single-option levels fill
 * in one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.ControlGear;
using CyleRa.View.CartView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.ControlGear
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlGear_AccView : ContentPage
    {
        public decimal discountValue = 0;
        public bool isSelectedfromProjectList = false, isSelectedfromSectionList = false;
        public List<string> lststrGroups { get; set; }
        public List<string> lststrSubFamily { get; set; }
        public List<string> lststrProduct { get; set; }
        public List<string> lststrTypeOfAcc { get; set; }
        public List<string> lststrTypeOfMonting { get; set; }
        public List<string> lststrFrames { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<string> lststrCoilVoltage { get; set; }
        public List<string> lststrAddOnCombinations { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        /// <summary>
        /// Set only when the accessory data holds exactly one group.
        /// </summary>
        public string SingleItem { get; set; }
        /// <summary>
        /// Records matching the current picker choices; the count label shows its size.
        /// </summary>
        public List<ControlGear_AccModel> filteredControlGear_AccModel = new List<ControlGear_AccModel>();
        /// <summary>
        /// Full record set, loaded once in the constructor; every handler filters from this list,
        /// never from the previous filtered result.
        /// </summary>
        private List<ControlGear_AccModel> lstControlGear_AccModel = new List<ControlGear_AccModel>();
        private ControlGear_AccSql objControlGear_AccSql = new ControlGear_AccSql();
        private CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql.PriceList_ProductSelectionDB();
        private System.Collections.ObjectModel.ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<CyleRa.Model.PriceList_ProductSelection.PriceListProduct_SelectionModel>();
        private CyleRa.DatabaseSqlLite.CartDB objCartDB = new CyleRa.DatabaseSqlLite.CartDB();
        private List<Cart> lstcart = new List<Cart>();

        public ControlGear_AccView()
        {
            InitializeComponent();
            SetListItemTemplates();
            // Sizes are fractions of the screen, e.g. a 800-unit-high screen gives the submit bar
            // 56 units and the popup 400 units.
            StackSubmit.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.07;
            FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            btnokayAddtoCart.WidthRequest  = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
            Gridmain.HeightRequest = App.Screen_Height;
            mainStack.HeightRequest = App.Screen_Height;
            SectionNameList.HeightRequest = App.Screen_Height * 0.5;
            ProjectNameList.HeightRequest = App.Screen_Height * 0.5;
            StackSubmit.WidthRequest = App.Screen_Width;
            exploreCounts.WidthRequest = App.Screen_Width * 0.2;
            LabelText.WidthRequest = App.Screen_Width * 0.7;
            lstControlGear_AccModel =  objControlGear_AccSql.GetControlGear_AccList().ToList();
            // Ordering uses the padded key, so "G2" comes before "G10" instead of after it as
            // plain string order would put it.
            lststrGroups = lstControlGear_AccModel.Select(s => s.Groups).OrderBy(s => PadNumbers(s)).Distinct().ToList();
            if (lststrGroups.Count == 1)
            {
                SingleItem = lststrGroups.FirstOrDefault();
            }
            // Both fields refer to the same list until a picker handler assigns a new filtered
            // list.
            filteredControlGear_AccModel = lstControlGear_AccModel;
            lstCount.Text = lstControlGear_AccModel.Count.ToString();
            lstcart = objCartDB.GetCartlist().ToList();
            // With an empty cart the project and section name lists stay null and neither name
            // list gets an ItemsSource.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                // Cart names come first, then names from saved price-list selections; Distinct
                // below drops repeats so each name appears once in the list.
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // XAML bindings resolve against this page's public properties.
            this.BindingContext = this;
        }

        /// <summary>
        /// Only a sort key: each run of digits is left-padded with zeros to 10 characters, e.g.
        /// "Size 5" becomes "Size 0000000005" and "Size 12" becomes "Size 0000000012", so they
        /// compare in numeric order. Runs already 10 or more digits long are unchanged.
        /// Regex.Replace throws on a null input, so every value sorted with this must be non-null.
        /// </summary>
        public static string PadNumbers(string input)
        {
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            // Not awaited; the handler returns as soon as the push starts.
            Navigation.PushAsync(new CartWindow());
        }

        private void xGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = (Picker)sender;
                var selectedOption = picker.SelectedItem;
                // SelectedItem is null when the picker's items are replaced or its selection is
                // cleared; nothing is refiltered in that case.
                if (selectedOption != null)
                {
                    // The first level filters on the group alone, so changing the group discards
                    // any subfamily or product choice from the filtered list.
                    filteredControlGear_AccModel = lstControlGear_AccModel.Where(s => s.Groups.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredControlGear_AccModel.Count().ToString();
                    // Subfamily values are taken only from records in the chosen group.
                    lststrSubFamily = filteredControlGear_AccModel.Select(s => s.SubFamily).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrSubFamily != null && lststrSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lststrSubFamily;
                        FrameSubFamily.IsVisible = true;
                        // Every frame below the subfamily picker is hidden so choices made for a
                        // previous group are no longer shown; those pickers keep their old items
                        // until their upstream handler runs again.
                        FrameProduct.IsVisible = false;
                        FrameTypeOfAcc.IsVisible = false;
                        FrameTypeOfMounting.IsVisible = false;
                        FrameControlGearFrame.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameADDOnCombinations.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // With only one group there is nothing to choose, so the Groups frame is
                        // hidden once that group is selected.
                        if (lststrGroups.Count == 1)
                        {
                            FrameGroups.IsVisible = false;
                        }
                        // A lone subfamily is selected in code, which runs the subfamily handler
                        // and continues the cascade without user input.
                        if (lststrSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lststrSubFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the page name, the declaring type of the handler, the message, the stack
                // trace and the inner exception as text; Convert.ToString yields an empty string
                // when there is no inner exception. The exception is not rethrown.
                string ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = (Picker)sender;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // The group is read from the groups picker each time, so this filter always
                    // pairs the new subfamily with the current group; string.Equals(object)
                    // matches only a string with the same value.
                    filteredControlGear_AccModel = lstControlGear_AccModel.Where(s => s.SubFamily.Equals(selectedOption) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_AccModel.Count().ToString();
                    // The next level's values come from records matching both group and subfamily.
                    lststrProduct = filteredControlGear_AccModel.Select(s => s.TypeOfProduct).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrProduct != null && lststrProduct.Count > 0)
                    {
                        xProduct.ItemsSource = lststrProduct;
                        // The subfamily frame stays visible; only the levels below the product
                        // picker are hidden again.
                        FrameProduct.IsVisible = true;
                        FrameTypeOfAcc.IsVisible = false;
                        FrameTypeOfMounting.IsVisible = false;
                        FrameControlGearFrame.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameADDOnCombinations.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone product type is selected in code, which passes the cascade on to
                        // the product handler.
                        if (lststrProduct.Count == 1)
                        {
                            xProduct.SelectedItem = lststrProduct.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = (Picker)sender;
                var selectedOption = picker.SelectedItem;
                if (selectedOption != null)
                {
                    // All three choices filter the full list, e.g. group A, subfamily B and
                    // product C keep only records matching all three values.
                    filteredControlGear_AccModel = lstControlGear_AccModel.Where(s => s.TypeOfProduct.Equals(selectedOption) && s.SubFamily.Equals(xSubFamily.SelectedItem) && s.Groups.Equals(xGroups.SelectedItem)).ToList();
                    lstCount.Text = filteredControlGear_AccModel.Count().ToString();
                    // Accessory types are listed in padded-number order for the next picker.
                    lststrTypeOfAcc = filteredControlGear_AccModel.Select(s => s.TypeOfAcc).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lststrTypeOfAcc != null && lststrTypeOfAcc.Count > 0)
                    {
                        xTypeOfAcc.ItemsSource = lststrTypeOfAcc;
                        // Showing the accessory type frame while hiding mounting, frame, coil
                        // voltage, add-on and recommendation areas keeps only the next choice
                        // open.
                        FrameTypeOfAcc.IsVisible = true;
                        FrameTypeOfMounting.IsVisible = false;
                        FrameControlGearFrame.IsVisible = false;
                        FrameCoilVoltage.IsVisible = false;
                        FrameADDOnCombinations.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // A lone accessory type is selected automatically, as at the levels above.
                        if (lststrTypeOfAcc.Count == 1)
                        {
                            xTypeOfAcc.SelectedItem = lststrTypeOfAcc.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
