/*
 * Code-behind for a Xamarin.Forms page that shows a given list of cart items and lets the user
 * share from it. The constructor sizes its controls as fractions of the screen and binds the list
 * it is given. It picks which search control to show from the page name. When the stored cart has
 * rows, it also builds distinct project and section name lists that merge stored cart values with
 * price-list product selections. Exceptions in the constructor and in the tap handler go to the
 * application error logger instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.SyncDataModel;
using Xamarin.Forms;

namespace CyleRa.View.SharedItemsExplore
    {
    public partial class SharedExploreItems : ContentPage
        {
        /// <summary>
        /// lstCart and lstcartforSearch are both assigned the constructor's list, so they point to
        /// one list object rather than two copies.
        /// </summary>
        public List<Cart> lstCart;
        /// <summary>
        /// Holds the cart rows read from CartDB; only its count decides whether the name lists are
        /// built.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        List<Cart> lstcartforSearch;
        List<Cart> lstCartFilterProject;
        List<Cart> lstCartFilterProjectandSection;
        Cart objTempCartItemsPopUp;
        CartDB objCartDB = new CartDB();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        private List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();
        /// <summary>
        /// Stays null when the stored cart is empty, or when an exception is thrown before it is
        /// assigned.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public string SubFamilyChildName = string.Empty;
        public bool IsCalledFromExplore = false;
        public decimal discountValue = 0;
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;

        public SharedExploreItems(List<Cart> objCart, string pageName = "")
            {
            InitializeComponent();
            ExploreListItems.ItemTemplate = CreateItemTemplate();
            // The inline lists and their pop-up counterparts share one item template each, so rows
            // look the same in both places.
            ProjectNameList.ItemTemplate = ProjectNameListPopUp.ItemTemplate = ProjectNameItemTemplate;
            SectionNameList.ItemTemplate = SectionNameListpopUp.ItemTemplate = SectionNameItemTemplate;
            try
                {
                Title = "Explore Items";
                // Sizes scale with the screen; for a width of 400 the stepper gets 160, the pop-up
                // frames 320 and each button 80.
                StepperQty.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.4;
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                FramePopupAddPopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopupAddPopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                mainStack.HeightRequest = App.Screen_Height;
                SectionNameList.HeightRequest = App.Screen_Height * 0.25;
                ProjectNameList.HeightRequest = App.Screen_Height * 0.25;
                xSearch.HeightRequest = App.Screen_Height * 0.08;
                StackSubmit.WidthRequest = App.Screen_Width;
                LabelText.WidthRequest = App.Screen_Width * 0.7;
                ImageArrow.WidthRequest = App.Screen_Width * 0.2;
                SubFamilyChildName = pageName;
                IsCalledFromExplore = true;
                Gridmain.HeightRequest = App.Screen_Height;
                mainStack.HeightRequest = App.Screen_Height;
                lstcartforSearch = objCart;
                lstCart = objCart;
                ExploreListItems.ItemsSource = lstCart;
                // Only the exact value "HomePage" shows the project-name search; any other value,
                // including the default empty string, shows the normal search box.
                if (pageName == "HomePage") // Project Name Search
                    {
                    SearchByProjectName.IsVisible = true;
                    }
                else // Normal Explore Search
                    {
                    xSearch.IsVisible = true;
                    }

                // The cart is queried here for the count check and queried again for the project
                // and section names.
                lstcart = objCartDB.GetCartlist().ToList();
                if (lstcart.Count > 0)
                    {
                    objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                    listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                    listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();

                    lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                    lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                    // Merging and then applying Distinct again drops names found in both sources;
                    // cart projects A and B plus price-list projects B and C give A, B and C.
                    lstStrProjectName.AddRange(listProject);
                    lstStrProjectName = lstStrProjectName.Distinct().ToList();
                    lstStrSectionName.AddRange(listSelection);
                    lstStrSectionName = lstStrSectionName.Distinct().ToList();
                    }
                }
            catch (Exception ex)
                {
                // The method reflected here belongs to this class, while GetType gives the runtime
                // type of the page, so both names are passed to the logger.
                var classname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, classname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }

        /// <summary>
        /// Declared async void as an event handler, so the try block is the only place an exception
        /// from the share call can be caught.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
            {
            try
                {
                // Convert.ToString turns a null tap parameter into an empty string; the share text
                // and title below stay fixed whatever was tapped.
                var param = Convert.ToString(((TappedEventArgs)e).Parameter);
                await Plugin.Share.CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage
                    {
                    Text = "Jane Doe Test Share message",
                    Title = "Share"
                    });
                }
            catch (Exception ex)
                {

                var classname = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, classname, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                }
            }
        }
}
