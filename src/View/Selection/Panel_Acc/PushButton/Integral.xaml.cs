using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.View.CartView;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.Panel_Acc.PushButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Integral : ContentPage
    {
        public List<string> lstProduct { get; set; }

        public List<string> lstFamily { get; set; }
        public List<string> lstIllminated_NonIlluminated { get; set; }
        public List<string> lstHead { get; set; }
        public List<string> lstHandle { get; set; }
        public List<string> lstColor { get; set; }

        public string SingleItem { get; set; }

        public List<string> lstContactArragement { get; set; }
        public List<IntegralModel> lstIntegralModel = new List<IntegralModel>();
        public List<IntegralModel> filteredIntegralModel = new List<IntegralModel>();
        public IngegralDB objIngegralDB = new IngegralDB();
        public decimal discountValue;
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new System.Collections.ObjectModel.ObservableCollection<PriceListProduct_SelectionModel>();
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public CartDB objCartDB = new CartDB();
        public List<Cart> lstcart = new List<Cart>();
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        public Integral()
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

            lstIntegralModel = objIngegralDB.GetIntegralList().ToList();
            // Sorting by the padded key puts numbers in numeric order, so "2" comes before "10".
            // Distinct keeps the first of each value, so the sorted order survives.
            lstProduct = lstIntegralModel.Select(s => s.Product).OrderBy(s => PadNumbers(s)).Distinct().ToList();

            // A single product is stored here. The product picker is only hidden once a product is
            // chosen and the family list is not empty.
            if (lstProduct.Count == 1)
            {
                SingleItem = lstProduct.FirstOrDefault();
            }

            // Both fields point at the same list until the first selection. After that, each
            // handler replaces the filtered list with a new one.
            filteredIntegralModel = lstIntegralModel;
            lstCount.Text = lstIntegralModel.Count.ToString();


            lstcart = objCartDB.GetCartlist().ToList();
            // Project and section names are only loaded when the cart already holds items. With an
            // empty cart, both name lists stay null and neither name list gets an ItemsSource.
            if (lstcart.Count > 0)
            {
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                // The cart is read again here rather than reusing lstcart. Names from the cart
                // come first, and names from the product selection table are then merged in
                // without duplicates.
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);

                lstStrSectionName = lstStrSectionName.Distinct().ToList();
                SectionNameList.ItemsSource = lstStrSectionName;
                ProjectNameList.ItemsSource = lstStrProjectName;
            }
            // Binding is set last, so bindings see the lists that were already filled. If anything
            // above throws, it is logged and the binding context is never set.
            BindingContext = this;
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }


        public static string PadNumbers(string input)
        {
            // Every run of digits is left-padded with zeros to 10 characters, so "A2" becomes
            // "A0000000002" and sorts before "A10". Runs longer than 10 digits are left as they
            // are, and the comparison for those falls back to plain string order. A null input
            // throws, which the calling handler's catch then logs.
            return Regex.Replace(input, "[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CyleRa.View.CartView.CartWindow());
        }

        /// <summary>
        /// This is the first step of the cascade. Choosing a product shows only the family picker
        /// and hides every later step. Any choices made further down the chain must then be made
        /// again.
        /// </summary>
        private void xProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // Only the product is matched here. Each later handler builds its filter from
                    // the full list again, using the current pickers, instead of narrowing the
                    // previous result.
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();

                    lstFamily = filteredIntegralModel.Select(s => s.Family).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstFamily != null && lstFamily.Count > 0)
                    {
                        Framefamily.IsVisible = true;
                        xFamily.ItemsSource = lstFamily;
                        Frameilluminated.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // The product picker is hidden only when there was one product to choose
                        // from. In that case the salesperson never needs it again.
                        if (lstProduct.Count == 1)
                        {
                            FrameProduct.IsVisible = false;
                        }

                        // A lone family is selected automatically. Setting SelectedItem raises the
                        // family handler, so the cascade keeps going without a tap.
                        if (lstFamily.Count == 1)
                        {
                            xFamily.SelectedItem = lstFamily.FirstOrDefault();
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }

        /// <summary>
        /// Product and family are both matched. A family name may repeat under another product, so
        /// matching on family alone would be too loose.
        /// </summary>
        private void xFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The product is compared to xProduct.SelectedItem, which is an object. Equals
                    // is the string's own method, so it still compares text.
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Family.Equals(selectedOption) && s.Product.Equals(xProduct.SelectedItem)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstIllminated_NonIlluminated = filteredIntegralModel.Select(s => s.Illuminated_NonIlluminated).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstIllminated_NonIlluminated != null && lstIllminated_NonIlluminated.Count > 0)
                    {
                        xIlluminated.ItemsSource = lstIllminated_NonIlluminated;
                        Frameilluminated.IsVisible = true;
                        FrameColor.IsVisible = false;
                        FrameHead.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;

                        // When there is only one lighting type, it is selected automatically. This
                        // moves the cascade on to the head step.
                        if (lstIllminated_NonIlluminated.Count == 1)
                        {
                            xIlluminated.SelectedItem = lstIllminated_NonIlluminated.FirstOrDefault();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The lighting type step keeps the family picker visible, hides every later step and fills
        /// the head list.
        /// </summary>
        private void xIlluminated_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // This matches on all three earlier choices. If any of those pickers has no
                    // selection, Equals(null) is false and the list comes out empty.
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Illuminated_NonIlluminated.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstHead = filteredIntegralModel.Select(s => s.Head).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    // The Distinct list is never null, so only the count check matters. When
                    // nothing matches, the head frame keeps whatever visibility it already had.
                    if (lstHead != null && lstHead.Count > 0)
                    {
                        xHead.ItemsSource = lstHead;
                        FrameHead.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameHandle.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;

                        if (lstHead.Count == 1)
                        {
                            xHead.SelectedItem = lstHead.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// The head step is the last one here. It fills the handle list and hides colour, contact
        /// arrangement and the recommendation views.
        /// </summary>
        private void xHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedOption = (sender as Picker).SelectedItem;
                if (selectedOption != null)
                {
                    // The count shown is the number of rows that match all four choices. Handle is
                    // not part of this filter yet.
                    filteredIntegralModel = lstIntegralModel.Where(s => s.Product.Equals(xProduct.SelectedItem) && s.Illuminated_NonIlluminated.Equals(xIlluminated.SelectedItem) && s.Family.Equals(xFamily.SelectedItem) && s.Head.Equals(selectedOption)).ToList();
                    lstCount.Text = filteredIntegralModel.Count.ToString();
                    lstHandle = filteredIntegralModel.Select(s => s.Handle).OrderBy(s => PadNumbers(s)).Distinct().ToList();
                    if (lstHandle != null && lstHandle.Count > 0)
                    {
                        xHandle.ItemsSource = lstHandle;
                        FrameHandle.IsVisible = true;
                        xRecommedProduct.IsVisible = false;
                        FrameMCD.IsVisible = false;
                        FrameColor.IsVisible = false;
                        FrameContactArrangement.IsVisible = false;
                        // A lone handle is selected automatically. This raises the handle picker's
                        // SelectedIndexChanged event.
                        if (lstHandle.Count == 1)
                        {
                            xHandle.SelectedItem = lstHandle.FirstOrDefault();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }





    }
}
