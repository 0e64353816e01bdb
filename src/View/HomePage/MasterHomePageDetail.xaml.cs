/*
 * Home page that sizes the add-to-cart popup, checks for a newer app version and starts a data
 * sync when the local sync list count differs from ItemCountOfSyncTable. Each time the page
 * appears it shows or hides the offline label and refreshes the recent-items list and the cart
 * badge through UpdateHomePage. UpdateHomePage also builds the project and section name lists that
 * the two entry TextChanged handlers filter into suggestion lists. The popup's confirm button
 * checks for a duplicate pending row, writes the cart row, closes the popup and calls
 * UpdateHomePage again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.SyncDataModel;
using CyleRa.Services;
using CyleRa.View.Catalog;
using CyleRa.View.CartView;
using CyleRa.View.Search;
using CyleRa.WebServiceCall;
using Plugin.Connectivity;
using Plugin.LatestVersion;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.HomePage
{
    // Change Des : Added attribute for page compilation from Xaml to c# 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterHomePageDetail : ContentPage
    {
        #region Global objects declaration

        private int closeAppcount = 0;
        public decimal discountValue = 0;
        /// <summary>
        /// Carousel index advanced by the banner timer in DisplayBannerImages; it wraps back to 0
        /// when it reaches the banner count.
        /// </summary>
        private int count = 0;
        public List<BannerModel> lstBannerModel = new List<BannerModel>();
        public bool isSelectedfromProjectList = false;
        public bool isSelectedfromSectionList = false;
        private List<ProductSubFamily> lstSubFamilyresponse = new List<ProductSubFamily>();
        private bool IsInternetConnected;
        private List<SyncDataFromDBModel> lstSyncDataFromDBModel;
        public bool IsProjectLoading;
        public bool IsBannerLoading;
        public bool IsKeywordLoading;
        /// <summary>
        /// Project and section suggestion sources stay null until UpdateHomePage first runs, which
        /// is why both TextChanged handlers check for null before filtering.
        /// </summary>
        public List<string> lstStrProjectName { get; set; }
        public List<string> lstStrSectionName { get; set; }
        public List<string> listProject { get; set; }
        public List<string> listSelection { get; set; }
        public List<ProductFamily> lstIconsBindingProductFamily { get; set; }
        public List<ProductSubFamily> lstIconsBindingSubfamily { get; set; }
        public List<BannerModel> Banner { get; set; }
        /// <summary>
        /// Compared in the constructor with the local sync list count right after
        /// GetSyncTableItemCount runs; any mismatch triggers GetSyncUpdatedList.
        /// </summary>
        public int ItemCountOfSyncTable { get; set; }
        /// <summary>
        /// One Cart instance that the confirm handler fills from the popup fields and passes to
        /// AddToCart on each add.
        /// </summary>
        Cart objCartTemp = new Cart();
        List<Cart> lstCartTemp = new List<Cart>();
        CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Catalogue number of the item in the popup; the duplicate check in
        /// btnokayAddtoCart_Clicked matches pending rows on it together with project and section
        /// name.
        /// </summary>
        public string CATNO = string.Empty;
        SubFamilyChildTableDB objSubFamilyChildTableDB = new SubFamilyChildTableDB();
        List<SubFamilyChildTable> lstSubFamilyChildTable = new List<SubFamilyChildTable>();
        private List<ProductFamily> lstProductFamilyresponse = new List<ProductFamily>();
        ProductFamilyDB objProductFamilyDB = new ProductFamilyDB();
        SubProductFamilyDB objSubProductFamily = new SubProductFamilyDB();
        PriceList_PSWebServiceCall objPriceList_PSWebServiceCall = new PriceList_PSWebServiceCall();
        PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();
        SyncUpdatedDataServiceCall objSyncUpdatedDataServiceCall = new SyncUpdatedDataServiceCall();
        SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();
        BannerDB objBannerDB = new BannerDB();
        KeywordSearchDB objKeywordSearchDB = new KeywordSearchDB();
        string appPackageName = string.Empty;
        AppManagementModelDAL objAppManagementModelDALDb = new AppManagementModelDAL();
        public List<Cart> lastSharedItemslist = new List<Cart>();
        public CheckInternetConnection objCheckInternetConnection = new CheckInternetConnection();
        private List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CyleRa.View.HomePage.MasterHomePageDetail"/> class.
        /// </summary>
        public MasterHomePageDetail()
        {
            InitializeComponent();

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var height = (int)(mainDisplayInfo.Height / mainDisplayInfo.Density);
            var Width = (int)(mainDisplayInfo.Width / mainDisplayInfo.Density);
            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            try
            {
                // The popup takes 80% of screen width and 50% of height, and each button takes 20%
                // of width. On a 400-unit-wide screen the popup is 320 wide and each button is 80.
                FramePopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
                FramePopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
                btnokayAddtoCart.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                btnCancel.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.2;
                GetSyncTableItemCount();
                // The returned task is not awaited, so the sync count check below runs while the
                // version prompt may still be pending.
                CheckversionUpdate();
                if (objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().Count() != ItemCountOfSyncTable)
                {
                    GetSyncUpdatedList();
                }
            }
            catch (Exception ex)
            {
                // currentMethod receives the declaring type's name from reflection, so the log
                // gets the page's class name in both name arguments.
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Asks the version plugin whether the installed build is the latest and, if not, offers to
        /// open the store listing. Any exception from the check, the alert or the store launch is
        /// caught and ignored, so construction is never interrupted by it.
        /// </summary>
        public async Task CheckversionUpdate()
        {
            try
            {
                //check app is using latest version or not
                var isLatest = await CrossLatestVersion.Current.IsUsingLatestVersion();
                //if not latest
                if (!isLatest)
                {
                    //display alert to update app
                    bool action = await DisplayAlert("New Version", "There is a new version of this app available. Would you like to update now?", "Yes", "");
                    //if reply yes
                    if (action)
                    {
                        //open app in play store
                        await CrossLatestVersion.Current.OpenAppInStore();
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }
        public void OnBtnExploreCatalogTapped(object sender, EventArgs e)
        {
            // Disabling the button stops a second tap from pushing another catalogue page;
            // OnAppearing turns it back on when the user returns here.
            BtnExploreCatalog.IsEnabled = false;
            Navigation.PushAsync(new ExploreCatalog());
        }
        /// <summary>
        /// Ons the banner image tap.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        public void OnBannerImageTap(object sender, EventArgs args)
        {
            try
            {
                BannerModel objBannerModel = new BannerModel();
                // The tap gesture's parameter carries the bound BannerModel of the tapped carousel
                // item.
                objBannerModel = (BannerModel)((TappedEventArgs)args).Parameter;
                if (objBannerModel.BannerImageRedirectionUrl.Contains("http") || objBannerModel.BannerImageRedirectionUrl.Contains("https"))
                {
                    Device.OpenUri(new Uri(objBannerModel.BannerImageRedirectionUrl));
                }
                else
                {
                    Device.OpenUri(new Uri(objBannerModel.BannerImageRedirectionUrl.Insert(0, "http://")));
                }
            }
            catch (Exception ex)
            {
                // A redirection URL that still cannot be parsed throws UriFormatException, which
                // lands here and is logged instead of crashing the tap.
                var currentMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Xsearches the products clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void xSearchProducts_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SearchProducts());
        }
        /// <summary>
        /// Xes the cart icon clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void xCartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }

        /// <summary>
        /// Same prompt as CheckversionUpdate, but it runs only on Android, offers both Yes and No,
        /// and lets exceptions reach the caller.
        /// </summary>
        public async Task checkLatestVersionOfAndroidAppAsync()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var isLatest = await CrossLatestVersion.Current.IsUsingLatestVersion();
                if (!isLatest)
                {
                    //display alert to update app
                    bool action = await DisplayAlert("New Version", "There is a new version of this app available. Would you like to update now?", "Yes", "No");
                    //if reply yes
                    if (action)
                    {
                        //open app in play store
                        await CrossLatestVersion.Current.OpenAppInStore();
                    }
                }
            }

        }
        /// <summary>
        /// Ons the appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                // Re-enables the catalogue button disabled by OnBtnExploreCatalogTapped before
                // navigation.
                BtnExploreCatalog.IsEnabled = true;


                //Check InternetConnection
                if (CrossConnectivity.Current.IsConnected)
                {
                    xNoInterConnectionlbl.IsVisible = false;
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }

                // FetchDetails and UpdateHomePage run on every appearance, so cart changes made on
                // other pages show up in the badge and the recent list when the user comes back.
                FetchDetails();
                UpdateHomePage();
            }
            catch (Exception ex)
            {
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        public void DisplayBannerImages()
        {
            Banner = objBannerDB.GetBannerModellist().ToList();
            if (Banner != null)
            {
                if (Banner.Count > 0)
                {
                    // The timer callback returns true, so it repeats every 5 seconds for as long
                    // as the app runs. With 3 banners the position goes 1, 2, 0, 1 and so on.
                    Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                    {
                        count = count + 1;
                        if (count == Banner.Count)
                        {
                            count = 0;
                        }
                        carousel.Position = count;
                        return true;
                    });
                }
            }

            // Assigned even when Banner is empty, which leaves the carousel with no items and no
            // timer.
            carousel.ItemsSource = Banner;            
        }
        /// <summary>
        /// updates the label in home page.
        /// </summary>
        public void UpdateHomePage()
        {
            try
            {
                List<Cart> localCartList = new List<Cart>();
                ObservableCollection<Cart> filteredCartList = new ObservableCollection<Cart>();
                objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
                // Project and section names come from both the price-list selections and the cart
                // rows. They are merged and deduplicated, and Distinct is case-sensitive, so
                // "Tower" and "tower" both stay.
                listProject = objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
                listSelection = objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();
                lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
                lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();
                lstStrProjectName.AddRange(listProject);
                lstStrProjectName = lstStrProjectName.Distinct().ToList();
                lstStrSectionName.AddRange(listSelection);
                lstStrSectionName = lstStrSectionName.Distinct().ToList();

                // Rows with status true, newest first, form the source for the recent-items list.
                var itemsList = objCartDB.GetCartlist().Where(s => s.status.Equals(true)).OrderByDescending(s => s.ItemAddedDate).ToList();
                // Only the date parts are compared. If today is the 10th, the cutoff is the 3rd,
                // so an item added on the 3rd at any hour is kept and one from the 2nd is dropped.
                DateTime beforerangedate = DateTime.Now.AddDays(-7);
                foreach (var item in itemsList)
                {
                    if (item.ItemAddedDate.Date >= beforerangedate.Date)
                    {
                        filteredCartList.Add(item);
                    }
                }
                if(filteredCartList==null || filteredCartList.Count==0)
                {
                    NoItemStackLayout.IsVisible = true;
                }
                else
                {
                    NoItemStackLayout.IsVisible = false;
                }
                xlastSharedItemslist.ItemsSource = filteredCartList;
                // The badge on the first toolbar item shows the number of rows with status false,
                // the same rows the duplicate check in btnokayAddtoCart_Clicked searches.
                var itemcount = objCartDB.GetCartlist().Where(s => s.status.Equals(false)).Count();
                if (ToolbarItems.Count > 0)
                {
                    Thread.Sleep(500);
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", itemcount), Color.DarkRed, Color.White);
                }
            }
            catch (Exception ex)
            {
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromProjectList = true;
            // Setting Text fires ProjectSelectEntry_TextChanged. The tapped value exactly matches
            // a list entry, so that handler returns early and the list is hidden on the next line.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrProjectName != null)
            {
                List<string> nameList = new List<string>();
                // Both the exact match and the substring filter ignore case. With names "Tower A"
                // and "Tower B", typing "tower a" is an exact match and returns at once, leaving
                // the suggestion list as it was.
                var equalsearch = lstStrProjectName.Where(s => s.ToLower().Equals(ProjectSelectEntry.Text.ToLower())).Count();
                // Substring filter: typing "ow" lists both "Tower A" and "Tower B".
                nameList = lstStrProjectName.Where(s => s.ToLower().Contains(ProjectSelectEntry.Text.ToLower())).ToList();
                if (equalsearch > 0)
                {
                    return;
                }

                if (nameList.Count() > 0)
                {
                    ProjectNameList.IsVisible = true;
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.ItemsSource = nameList;
                }
                else
                {
                    errorProjectSelectEntry.IsVisible = false;
                    ProjectNameList.IsVisible = false;
                }
                // Empty text matches every name through Contains(""), so the list would be shown
                // above. This check then hides it and shows the required-field error instead.
                if (ProjectSelectEntry.Text == "")
                {
                    errorProjectSelectEntry.IsVisible = true;
                    ProjectNameList.IsVisible = false;
                }
            }
            else
            {
                errorProjectSelectEntry.IsVisible = false;
            }
        }
        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstStrSectionName != null)
            {
                List<string> nameList = new List<string>();
                // Unlike the project handler, the exact-match check comes before the filter, so an
                // exact section match skips the filtering work entirely.
                var equalsearch = lstStrSectionName.Where(s => s.ToLower().Equals(SelectSectionEntry.Text.ToLower())).Count();
                if (equalsearch > 0)
                {
                    return;
                }
                nameList = lstStrSectionName.Where(s => s.ToLower().Contains(SelectSectionEntry.Text.ToLower())).ToList();
                if (nameList.Count() > 0 )
                {
                    SectionNameList.ItemsSource = nameList;
                    SectionNameList.IsVisible = true;
                    errorSelectionSelectEntry.IsVisible = false;
                }
                else
                {
                    errorSelectionSelectEntry.IsVisible = false;
                    SectionNameList.IsVisible = false;
                }
                // Empty text shows the error label and hides the list that Contains("") would
                // otherwise fill with every section name.
                if (SelectSectionEntry.Text == "")
                {
                    errorSelectionSelectEntry.IsVisible = true;
                    SectionNameList.IsVisible = false;
                }
            }
            else
            {
                errorSelectionSelectEntry.IsVisible = false;
            }
        }
        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            isSelectedfromSectionList = true;
            // Fires SelectSectionEntry_TextChanged, which returns early on the exact match; the
            // list is then hidden here.
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }
        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label holds the only copy of the quantity; the confirm handler reads it back
            // with Convert.ToInt32, so a stepper value of 3 is stored as "3" and then read as 3.
            QuantityLabel.Text = e.NewValue.ToString();
        }
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            // Hides the overlay and popup and restores the main content's input and opacity, the
            // same four steps the confirm handler runs after a successful add.
            AbsoluteLay.IsVisible = false;
            FramePopup.IsVisible = false;
            mainStack.IsEnabled = true;
            mainStack.Opacity = 1;
        }
        private void btnokayAddtoCart_Clicked(object sender, EventArgs e)
        {
            try
            {
                // ValidateFieldsInput gates the whole add; when it returns false nothing is
                // written and the popup stays open.
                if (ValidateFieldsInput())
                {
                    // The duplicate check searches only rows with status false. Project and
                    // section are compared with case-sensitive Equals, so "Tower A" and "tower a"
                    // count as different entries. On a match only a toast is shown and the popup
                    // stays open.
                    if (objCartDB.GetCartlist().Where(s => s.status.Equals(false)).ToList().Find(s => s.CATNO.Equals(CATNO) && s.ProjectName.Equals(ProjectSelectEntry.Text) && s.SectionName.Equals(SelectSectionEntry.Text)) != null)
                    {
                        DependencyService.Get<ToastMessage>().Show("This item is already added to cart.");
                    }
                    else
                    {
                        objCartTemp.Quantity = Convert.ToInt32(QuantityLabel.Text);
                        objCartTemp.ProjectName = ProjectSelectEntry.Text;
                        objCartTemp.SectionName = SelectSectionEntry.Text;
                        objCartTemp.status = false;
                        objCartTemp.IsSavedToServer = false;
                        objCartTemp.ItemAddedDate = DateTime.Now;
                        if (xDiscount.Text != "" && xDiscount.Text != string.Empty)
                        {
                            objCartTemp.DiscountPercentage = Convert.ToDouble(xDiscount.Text);
                        }
                        else
                        {
                            objCartTemp.DiscountPercentage = 0;
                        }
                        objCartDB.AddToCart(objCartTemp);
                        AbsoluteLay.IsVisible = false;
                        FramePopup.IsVisible = false;
                        mainStack.IsEnabled = true;
                        mainStack.Opacity = 1;
                        DependencyService.Get<ToastMessage>().Show("Item is added to cart successfully");
                        // Rebuilds the suggestion lists and the cart badge so the new row is
                        // counted immediately.
                        UpdateHomePage();
                    }
                }
            }
            catch (Exception ex)
            {
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currentMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
