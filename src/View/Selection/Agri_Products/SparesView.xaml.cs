using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.AgriProductsModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Agri_Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SparesView : ContentPage
    {

        public List<SparesModel> lstSparesModel = new List<SparesModel>();

        public List<string> lstProduct { get; set; }
        public string FirstItem { get; set; }

        public List<string> lstFamily { get; set; }
        public List<string> lstSubFamily { get; set; }
        public List<string> lstSpare { get; set; }
        public List<string> lstRelayRange { get; set; }
        public List<string> lstContact { get; set; }
        public List<string> lstVoltage { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }

        public List<string> lstRange { get; set; }
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }

        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        public List<SparesModel> filteredSparesModel = new List<SparesModel>();
        public SparesDB objSparesDB = new SparesDB();
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public decimal discountValue;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        public SparesView()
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
                lstSparesModel = objSparesDB.GetSparesList().ToList();
                // Sorting uses PadNumbers so embedded numbers compare by value: "Item 10" pads to
                // "Item 0000000010" and sorts after "Item 2". Distinct runs after OrderBy; LINQ to
                // Objects keeps the first occurrence in sequence order, so the sorted order
                // survives.
                lstProduct = lstSparesModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                // FirstItem is set only when exactly one product exists; otherwise it stays null.
                if (lstProduct.Count == 1)
                {
                    FirstItem = lstProduct.FirstOrDefault();
                }
                // Until a product is picked, the count shows every spare and filteredSparesModel
                // refers to the same list instance as lstSparesModel.
                filteredSparesModel = lstSparesModel;
                lstCount.Text = lstSparesModel.Count.ToString();
                lstcart = objCartDB.GetCartlist().ToList();
                // Project and section names are loaded only when the cart already holds items.
                // With an empty cart both popup lists keep no ItemsSource, and lstStrProjectName
                // and lstStrSectionName stay null.
                if (lstcart.Count > 0)
                {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Cart names come first and saved selection names are appended. The Distinct
                    // that follows drops duplicates while keeping the first occurrence, so cart
                    // entries lead the popup lists.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    SectionNameList.ItemsSource = lstStrSectionName;
                    ProjectNameList.ItemsSource = lstStrProjectName;
                }

                // BindingContext is set last so that the XAML bindings read the lists once they
                // are filled. If an exception is thrown earlier, the catch below skips this line
                // and the page stays unbound.
                BindingContext = this;
            }
            catch (Exception ex)
            {
                // DeclaringType is used because the current method here is the constructor, so the
                // error code is the class name.
                string errorCode = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, errorCode, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // Method to pad numbers with leading zeros
        public static string PadNumbers(string input)
        {
            // Every run of digits is left-padded to 10 characters so that ordinal string
            // comparison matches numeric order, e.g. "7" becomes "0000000007" and "12" becomes
            // "0000000012". Runs already 10 digits or longer are left unchanged, so longer numbers
            // can still sort out of numeric order. A null input throws from Regex.Replace.
            return System.Text.RegularExpressions.Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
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
                    // Equals is called on the model's Product, so a record with a null Product
                    // throws and the catch below logs it. The same holds for Family, Sub_Family
                    // and Spare in the later steps.
                    filteredSparesModel = lstSparesModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstFamily = filteredSparesModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // When no family values come back, the family frame keeps its previous
                    // ItemsSource and visibility. The later frames below are hidden in either
                    // case.
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        xFamily.ItemsSource = lstFamily;
                        FrameFamily.IsVisible = true;
                    }
                    FrameVoltage.IsVisible = false;
                    FrameRelayRange.IsVisible = false;
                    FrameSubFamily.IsVisible = false;
                    FrameRange.IsVisible = false;
                    FrameContact.IsVisible = false;
                    FrameSpare.IsVisible = false;
                    xRecommedProduct.IsVisible = false;
                    FrameMCD.IsVisible = false;
                    if (lstFamily.Count == 1)
                    {
                        // Setting SelectedItem raises xFamily_SelectedIndexChanged synchronously,
                        // so a single remaining family cascades straight into the next step. This
                        // must come after the frames are hidden, or the cascade's visibility
                        // changes would be overwritten.
                        xFamily.SelectedItem = lstFamily.FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                string errorCode = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, errorCode, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The filter restarts from the full list and re-applies every earlier picker's
                    // SelectedItem instead of narrowing filteredSparesModel. This keeps the count
                    // correct when the user goes back and changes an earlier choice.
                    filteredSparesModel = lstSparesModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstSubFamily = filteredSparesModel.Select(s => s.Sub_Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // Unlike the product step, all later frames are hidden only when at least one
                    // sub-family exists. With an empty result, frames from an earlier, deeper
                    // selection stay visible.
                    if (lstSubFamily != null && lstSubFamily.Count > 0)
                    {
                        xSubFamily.ItemsSource = lstSubFamily;
                        FrameSubFamily.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRelayRange.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        FrameSpare.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstSubFamily.Count == 1)
                        {
                            xSubFamily.SelectedItem = lstSubFamily.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorCode = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, errorCode, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSubFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    filteredSparesModel = lstSparesModel.Where(s => s.Sub_Family.Equals(selectedOption) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstSpare = filteredSparesModel.Select(s => s.Spare).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstSpare != null && lstSpare.Count > 0)
                    {
                        xSpare.ItemsSource = lstSpare;
                        FrameSpare.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRelayRange.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        if (lstSpare.Count == 1)
                        {
                            xSpare.SelectedItem = lstSpare.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorCode = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, errorCode, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        private void xSpare_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // All four chosen levels are matched again, because spare names can repeat
                    // under different sub-families, families or products.
                    filteredSparesModel = lstSparesModel.Where(s => s.Spare.Equals(selectedOption) && s.Sub_Family.Equals(xSubFamily.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredSparesModel.Count.ToString();
                    lstRelayRange = filteredSparesModel.Select(s => s.Relay_Range).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstRelayRange != null && lstRelayRange.Count > 0)
                    {
                        xRelayRange.ItemsSource = lstRelayRange;
                        FrameRelayRange.IsVisible = true;
                        FrameVoltage.IsVisible = false;
                        FrameRange.IsVisible = false;
                        FrameContact.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        // When only one relay range remains it is picked automatically. This
                        // raises the relay-range picker's own handler, which is not part of this
                        // step.
                        if (lstRelayRange.Count == 1)
                        {
                            xRelayRange.SelectedItem = lstRelayRange.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorCode = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, errorCode, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
