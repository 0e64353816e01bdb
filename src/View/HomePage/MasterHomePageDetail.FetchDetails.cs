/*
 * Runs the home page's start-up sync and several of its event handlers. FetchDetails compares each
 * table's last-updated date and item count in the local sync list against the server's list. It
 * refetches the price-list sections, banners and search keywords only where they differ, then
 * loads the cart if it is empty, posts unsent cart rows and redraws the home page while a progress
 * dialog advances. FillBannerDb and GetKeywordList each replace a local table with a non-empty
 * server reply and return a bool that decides whether the stored sync date moves forward.
 * AppInformation must run before FillBannerDb, because it sets App.PriceListAppID, which forms the
 * banner URL.
 */
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.CommonUtlity.BrowsingData;
using CyleRa.Interface;
using CyleRa.Model;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.SearchKeyword;
using CyleRa.Model.SyncDataModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.LatestVersion;
using Plugin.Settings;
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.HomePage
{
    public partial class MasterHomePageDetail : ContentPage
    {
        #region Event Handler
        /// <summary>
        /// Opens the cart edit pop-up for the tapped item. The tap parameter, as a string, is kept
        /// in CATNO, and the item's stored project, section, quantity and discount fill the pop-up
        /// fields. The item must already have a cart row, since objCartTemp is read with no null
        /// check. The page behind is disabled and dimmed to 0.1 opacity while the pop-up shows.
        /// </summary>
        private void AddToCartTapped(object sender, EventArgs e)
        {
            object param = ((TappedEventArgs)e).Parameter;
            string CATNo = param.ToString();
            CATNO = CATNo;
            objCartTemp = objCartDB.GetCartbyCatNo(CATNo);
            var UnlockedCartItems = objCartDB.GetCartlist().Where(s => s.status == false).ToList();
            ProjectSelectEntry.Text = objCartTemp.ProjectName;
            SelectSectionEntry.Text = objCartTemp.SectionName;
            QuantityLabel.Text = Convert.ToString(objCartTemp.Quantity);
            xDiscount.Text = Convert.ToString(objCartTemp.DiscountPercentage);
            AbsoluteLay.IsVisible = true;
            FramePopup.IsVisible = true;

            mainStack.IsEnabled = false;
            mainStack.Opacity = 0.1;
        }
        /// <summary>
        /// Keeps discountValue in step with the discount text on each change, so
        /// ValidateFieldsInput can check it later. Traced: "12.5" gives 12.5 and hides the error.
        /// "100" and "-5" both parse but fall outside 0 up to but not including 100, so the error
        /// shows. "abc" fails the pattern and sets -1.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // If Text is null, Regex.IsMatch throws before the empty check below; the catch logs
            // it and discountValue keeps its last value.
            try
            {
                // The pattern is anchored, so only a plain number such as "5" or "12.5" matches;
                // text such as "5x" or "1.2.3" goes to the error branch below.
                bool isNumeric = Regex.IsMatch(xDiscount.Text, @"^-?\d+(?:\.\d+)?$");
                if (!(xDiscount.Text == "" || xDiscount.Text == string.Empty))
                {
                    if (isNumeric)
                    {
                        discountValue = Convert.ToDecimal(xDiscount.Text.ToString());
                        if ((discountValue < 0) || (discountValue >= 100))
                        {
                            errorDiscountLabel.IsVisible = true;
                        }
                        else
                        {
                            errorDiscountLabel.IsVisible = false;
                        }
                    }
                    else
                    {
                        discountValue = -1;
                        errorDiscountLabel.IsVisible = true;
                    }
                }
                else
                {
                    // An empty field hides the error and counts as no discount.
                    discountValue = 0;
                    errorDiscountLabel.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        // Validating Fields input at front end
        public bool ValidateFieldsInput()
        {
            // Checks run in order and stop at the first failure, so at most one error label is
            // left showing: project name, then section name, then discount range, then discount
            // characters.
            if (ProjectSelectEntry.Text == "" || ProjectSelectEntry.Text == null)
            {
                errorProjectSelectEntry.Text = "Please enter the project name";
                errorProjectSelectEntry.IsVisible = true;
                return false;
            }
            if (SelectSectionEntry.Text == "" || SelectSectionEntry.Text == null)
            {
                errorSelectionSelectEntry.Text = "Please enter the Selection name";
                // Hides the project error in case an earlier call showed it.
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = true;
                return false;
            }
            // This repeats the range check on the value the discount field last set; text that is
            // not a number has set it to -1, so it is refused here too.
            if ((discountValue < 0) || (discountValue >= 100))
            {
                errorProjectSelectEntry.IsVisible = false;
                errorSelectionSelectEntry.IsVisible = false;
                errorDiscountLabel.IsVisible = true;
                return false;
            }
            // A value such as "-0" passes the range check as 0 but is refused here for its minus
            // sign.
            if (xDiscount.Text != null)
            {
                if (xDiscount.Text.Contains("-") || xDiscount.Text.Contains(","))
                {
                    errorDiscountLabel.IsVisible = true;
                    return false;
                }
            }
            errorDiscountLabel.IsVisible = false;
            errorProjectSelectEntry.IsVisible = false;
            errorSelectionSelectEntry.IsVisible = false;
            return true;
        }
        /// <summary>
        /// Runs the start-up sync behind a progress dialog whose percentage climbs through fixed
        /// ranges as each stage ends, 20 ms per step. It is async void, so callers can't await it;
        /// exceptions are caught and logged in here.
        /// </summary>
        public async void FetchDetails()
        {
            try
            {
                // Each return on a lost connection leaves this using block, which disposes the
                // dialog, and skips every later stage, including HideLoading.
                using (var dialog = UserDialogs.Instance.Progress("Getting things ready for you...", null, null, true, MaskType.None))
                {
                    try
                    {
                        //Fill list from local DB
                        lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                        // The comparisons below read lstSyncDataFromServer only after this call
                        // has been awaited.
                        await GetSyncUpdatedListonly();
                        // Moves the bar from 1 to 5, about 100 ms in all.
                        for (int i = 1; i <= 5; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(20);
                        }

                        // Sync of PriceListProduct_Selection items
                        if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                        {
                            // Each table is matched by SyncTableName on both lists; if either list
                            // lacks that entry, the table is skipped. A refetch happens when the
                            // server date is newer, the local table is empty, or the server's
                            // ItemCount differs from the local row count. Example: equal dates
                            // with 120 on the server and 118 locally trigger a fetch but leave the
                            // stored date unchanged.
                            SyncDataFromDBModel objPSSyncOldDate = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PricelistProduct_Section");
                            SyncDataFromDBModel objPSSyncNewDate = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PricelistProduct_Section");
                            if (objPSSyncNewDate != null && objPSSyncOldDate != null)
                            {
                                if (objPSSyncNewDate.UpdatedDate > objPSSyncOldDate.UpdatedDate
                                    || objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist().Count() == 0
                                    || objPSSyncNewDate.ItemCount != objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist().Count())
                                {
                                    // The stored date moves forward only when the server date is
                                    // newer. If the fetch is only because of a count mismatch, the
                                    // date stays the same.
                                    // Fetch Projects from service
                                    if (CrossConnectivity.Current.IsConnected)
                                    {
                                        // The sections are loaded before the progress continues,
                                        // so the home's project names below come from them.
                                        if (await objPriceList_PSWebServiceCall.GetPriceList_PSList() && objPSSyncNewDate.UpdatedDate > objPSSyncOldDate.UpdatedDate)
                                        {
                                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objPSSyncNewDate);
                                        }
                                        // IsProjectLoading is set once this stage has run, whether
                                        // or not the fetch succeeded.
                                        IsProjectLoading = true;
                                        for (int i = 5; i <= 10; i++)
                                        {
                                            dialog.PercentComplete = i;
                                            await Task.Delay(20);
                                        }
                                    }
                                    else
                                    {
                                        // Without a connection the label shows and the whole sync
                                        // stops here, so banners, keywords and cart are not loaded
                                        // in this run.
                                        xNoInterConnectionlbl.IsVisible = true;
                                        return;
                                    }
                                }
                            }
                        }

                        // Sync of Banner
                        if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                        {
                            // Same date-and-count rule as the section stage, applied to the banner
                            // table.
                            SyncDataFromDBModel objBannerSyncOldDate = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Banner_PriceList");
                            SyncDataFromDBModel objBannerSyncNewDate = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Banner_PriceList");
                            if (objBannerSyncNewDate != null && objBannerSyncOldDate != null)
                            {
                                if (objBannerSyncNewDate.UpdatedDate > objBannerSyncOldDate.UpdatedDate
                                    || objBannerDB.GetBannerModellist().Count() == 0
                                    || objBannerSyncNewDate.ItemCount != objBannerDB.GetBannerModellist().Count())
                                {
                                    // Get Banner
                                    if (CrossConnectivity.Current.IsConnected)
                                    {
                                        IsBannerLoading = true;
                                        // Runs first because it sets App.PriceListAppID, which
                                        // FillBannerDb appends to the banner URL.
                                        AppInformation();
                                        // FillBannerDb is awaited, so its SFTP downloads have
                                        // ended when DisplayBannerImages is called below.
                                        if (await FillBannerDb() && objBannerSyncNewDate.UpdatedDate > objBannerSyncOldDate.UpdatedDate)
                                        {
                                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objBannerSyncNewDate);
                                        }
                                        for (int i = 10; i <= 15; i++)
                                        {
                                            dialog.PercentComplete = i;
                                            await Task.Delay(20);
                                        }
                                    }
                                    else
                                    {
                                        xNoInterConnectionlbl.IsVisible = true;
                                        return;
                                    }
                                }
                            }
                        }

                        // Sync of Keyword
                        if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                        {
                            // Same rule again, for the search keyword table.
                            SyncDataFromDBModel objKeywordSyncOldDate = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "AdvanceSearchKeyword");
                            SyncDataFromDBModel objKeywordSyncNewDate = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "AdvanceSearchKeyword");
                            if (objKeywordSyncNewDate != null && objKeywordSyncOldDate != null)
                            {
                                if (objKeywordSyncNewDate.UpdatedDate > objKeywordSyncOldDate.UpdatedDate
                                    || objKeywordSearchDB.GetKeywordSearchModelList().ToList().Count == 0
                                    || objKeywordSyncNewDate.ItemCount != objKeywordSearchDB.GetKeywordSearchModelList().ToList().Count)
                                {
                                    // Fetch keyword from service
                                    if (CrossConnectivity.Current.IsConnected)
                                    {
                                        IsKeywordLoading = true;
                                        // Its result is waited for with .Result, so the keyword
                                        // download has ended before this method moves on.
                                        if (GetKeywordList().Result && objKeywordSyncNewDate.UpdatedDate > objKeywordSyncOldDate.UpdatedDate)
                                        {
                                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objKeywordSyncNewDate);
                                        }

                                        for (int i = 15; i <= 20; i++)
                                        {
                                            dialog.PercentComplete = i;
                                            await Task.Delay(20);
                                        }
                                    }
                                    else
                                    {
                                        xNoInterConnectionlbl.IsVisible = true;
                                        return;
                                    }
                                }
                            }
                        }


                        // The cart is fetched from the server only when the local cart is empty.
                        // An existing local cart is kept, and only its unsent rows are posted by
                        // PostNotSavedItems.
                        if (objCartDB.GetCartlist().Count() == 0)
                        {
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                await GetCartItems();
                            }
                            else
                            {
                                xNoInterConnectionlbl.IsVisible = true;
                                return;
                            }
                        }

                        // When none of the three stages ran, the bar fills from 5 to 25 here.
                        // After any stage ran, the next loop starts at 25 from wherever that stage
                        // left the bar.
                        if (IsProjectLoading == false && IsBannerLoading == false && IsKeywordLoading == false)
                        {
                            for (int i = 5; i <= 25; i++)
                            {
                                dialog.PercentComplete = i;
                                await Task.Delay(20);
                            }
                        }
                        // PostNotSavedItems is async void and is not awaited, so its post may
                        // still be running while the banners are drawn and the home page is
                        // updated.
                        PostNotSavedItems();

                        for (int i = 25; i <= 40; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(20);
                        }
                        DisplayBannerImages();


                        UpdateHomePage();
                        // This step is awaited, so the bar only reaches 100 after the browsing
                        // data is sent.
                        await UserBrowsingData.SendBrowsingDataToServer();

                        for (int i = 40; i <= 100; i++)
                        {
                            dialog.PercentComplete = i;
                            await Task.Delay(20);
                        }
                        //check app version update
                        await checkLatestVersionOfAndroidAppAsync();
                    }
                    catch (Exception ex)
                    {
                        var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;

                        AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                    }
                    // Runs after the inner try either finishes or logs an error, but not after an
                    // early return.
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                // Logs failures raised outside the inner try, such as while creating or disposing
                // the dialog.
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
        /// <summary>
        /// Fetches the banner list for the current App.PriceListAppID and stores each banner with
        /// its image bytes downloaded over SFTP from App.SFTPDir. Returns true only when the list
        /// was non-empty and the loop finished. A null or empty list, or any exception, returns
        /// false, which stops FetchDetails from advancing the stored banner date.
        /// </summary>
        public async Task<bool> FillBannerDb()
        {
            try
            {
                const string GetBanners = "BannerMgmtApi/";
                lstBannerModel = await ConsumeRestAPIs<BannerModel>.GetbannerAsync(GetBanners+App.PriceListAppID) ;

                if (lstBannerModel != null && lstBannerModel.Count > 0)
                {
                    byte[] buffer = new byte[2048];
                    using (var sftp = new SftpClient(App.FtpBaseUrl, App.SFTPport, App.ftpServerUserName, App.ftpServerUserPassword))
                    {
                        // The handler is attached before Connect, so App.CheckSFTPHostKey is
                        // consulted during the handshake.
                        sftp.HostKeyReceived += App.CheckSFTPHostKey;
                        sftp.Connect();
                        sftp.ChangeDirectory(App.SFTPDir);
                        // Banners are cleared only when the server returned at least one banner and
                        // the image server was reached, so an empty or failed response keeps the old ones.
                        objBannerDB.DeleteAllBannerModel();
                        foreach (BannerModel item in lstBannerModel)
                        {
                            // A banner with a blank path, or a path not found on the server, is
                            // skipped. Because the table was just cleared, that banner is gone
                            // locally until a later sync.
                            if (!string.IsNullOrWhiteSpace(item.BannerImagePath) && sftp.Exists(item.BannerImagePath))
                            {
                                using (var ms = new MemoryStream())
                                {
                                    sftp.DownloadFile(item.BannerImagePath, ms);
                                    int bytesRead;
                                    while ((bytesRead = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, bytesRead);
                                    }
                                    // ToArray copies the stream's whole contents whatever its
                                    // position, so BannerImage holds the full downloaded file.
                                    item.BannerImage = ms.ToArray();
                                    objBannerDB.AddToBannerModel(item);
                                }
                            }
                        }
                        sftp.Disconnect();
                    }
                    return true;
                }

            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }
        /// <summary>
        /// Same replace-all pattern as FillBannerDb: the keyword table is cleared and refilled only
        /// for a non-empty reply. The bool tells FetchDetails whether to advance the stored keyword
        /// date.
        /// </summary>
        public async Task<bool> GetKeywordList()
        {
            try
            {
                const string GetKeywordSearchUrl = "AdvanceSearchKeywordsApi";
                List<KeywordSearchModel> lstkeyword = new List<KeywordSearchModel>();
                lstkeyword = await ConsumeRestAPIs<KeywordSearchModel>.GetAsync(GetKeywordSearchUrl);
                if (lstkeyword != null && lstkeyword.Count > 0)
                {
                    objKeywordSearchDB.DeleteAllKeywordSearchModel();
                    foreach (KeywordSearchModel model in lstkeyword)
                    {
                        objKeywordSearchDB.AddKeywordSearchModel(model);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
            return false;
        }

        /// <summary>
        ///  Get App information and fills Home page banner details
        /// </summary>
        public void AppInformation()
        {
            // Works out App.PriceListAppID, which FillBannerDb needs for its URL.
            try
            {
                appPackageName = AppInfo.PackageName;
                if (!string.IsNullOrEmpty(appPackageName))
                {
                    // Example: a package name a.b.c becomes a_b_c, the form used in the server
                    // path below.
                    appPackageName = appPackageName.Replace('.', '_');
                }
                // The server is asked only while the local table is empty; after that the ID comes
                // from the stored row.
                if (objAppManagementModelDALDb.GetAll().Count() == 0)
                {
                    AppManagementModel appManagementModeldata = new AppManagementModel();
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        appManagementModeldata = ConsumeRestAPIs<AppManagementModel>
                        .GetitemDetailById("AppInstallAndUnIstallHistoryApi/" + appPackageName, appManagementModeldata);
                    }
                    else
                    {
                        // Offline with no stored row, App.PriceListAppID keeps whatever value it
                        // had.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                    if (appManagementModeldata != null)
                    {
                        objAppManagementModelDALDb.DeleteAll();
                        App.PriceListAppID = appManagementModeldata.MobileAppID; 
                        objAppManagementModelDALDb.Add(appManagementModeldata);
                    }
                }
                else if (!string.IsNullOrEmpty(AppInfo.PackageName))
                {
                    // This lookup compares against the raw package name, dots included, not the
                    // underscored form. If no row matches, the member access throws and the catch
                    // logs it.
                    App.PriceListAppID = objAppManagementModelDALDb.GetAll().FirstOrDefault(s => s.AppPackageName.Equals(AppInfo.PackageName)).MobileAppID; 
                }

            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// The first press shows a toast and returns true, so the page stays. Any later press calls
        /// the platform ExitApp service. closeAppcount is a field, so the count carries across
        /// presses on this page instance.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            if (closeAppcount == 0)
            {
                DependencyService.Get<ToastMessage>().Show("Press again to exit App");
                closeAppcount++;
                return true;
            }
            else
            {
                DependencyService.Get<ExitApp>().CloseApp();
                return false;
            }
        }

        /// <summary>
        /// Get Cart Items from Web Service
        /// </summary>
        public async Task GetCartItems()
        {
            // Adds the signed-in user's server cart rows to the local cart. Nothing is fetched
            // without a session user whose UserID is above 0, and a null or empty reply adds
            // nothing. No rows are removed first; FetchDetails calls it only when the local cart
            // is empty.
            List<Cart> lstCart = new List<Cart>();
            UserModel user = new UserModel();
            user = SessionManager.GetCurrentUserSession();
            if (user != null)
            {
                if (user.UserID > 0)
                {
                    string url_user = "CartAPI/" + user.UserID;
                    lstCart = await ConsumeRestAPIs<Cart>.GetCartItems(url_user);
                    if (lstCart != null)
                    {
                        if (lstCart.Count > 0)
                        {
                            foreach(Cart item in lstCart)
                            {
                                objCartDB.AddToCart(item);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Post Cart items which are not in server
        /// </summary>
        public async void PostNotSavedItems()
        {
         // Picks rows with status true and IsSavedToServer false, marks each as saved on the
         // in-memory object, and posts them in one batch to CartAPI. UpdateFromCart runs only when
         // the reply string is exactly "true"; any other reply skips that update.
         List<Cart>  lstNotSavedItms = objCartDB.GetCartlist().Where(s => s.IsSavedToServer.Equals(false) && s.status.Equals(true)).ToList();
            if (lstNotSavedItms.Count > 0 && lstNotSavedItms != null)
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    List<Cart> lstPostNotSavedItems = new List<Cart>();
                    const string cartPostUrl = "CartAPI";
                    foreach (Cart item  in lstNotSavedItms)
                    {
                        item.IsSavedToServer = true;
                        lstPostNotSavedItems.Add(item);
                    }
                   var result=  await ConsumeRestAPIs<Cart>.PostAsync(cartPostUrl, lstPostNotSavedItems);
                    if (result == "true")
                    {
                        foreach (Cart item in lstPostNotSavedItems)
                        {
                            objCartDB.UpdateFromCart(item);
                        }
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }
            }
            
        }
        /// <summary>
        /// Pull-to-refresh handler: disables and dims the page, downloads images for stored banners
        /// whose BannerImage is null, then redraws and re-enables the page. Nothing here is
        /// awaited, so the controls stay disabled until the handler returns.
        /// </summary>
        private void xlastSharedItemslist_Refreshing(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                xNoInterConnectionlbl.IsVisible = false;
            }
            else
            {
                xNoInterConnectionlbl.IsVisible = true;
            }
            MainGrid.IsEnabled = false;
            MainGrid.Opacity = 0.1;

            BtnExploreCatalog.IsEnabled = false;

            xlastSharedItemslist.IsRefreshing = true;
            // Only banners with no image bytes are selected, so banners that already hold an image
            // are not downloaded again.
            var bannerLst = objBannerDB.GetBannerModellist().Where(s => s.BannerImage == null).ToList();

            var FamilyList = objProductFamilyDB.GetProductFamilyList().Where(s => s.FamilyImagURLBytesData == null).ToList();
            var SubFamilyList = objSubProductFamily.GetProductSubFamilyList().Where(s => s.SubFamilyImagURLInByte == null).ToList();
            var SubFamilyChildList = objSubFamilyChildTableDB.GetSubFamilyChildTableList().Where(s => s.SubFamilyChildImagURLInByte == null).ToList();
            if (objBannerDB.GetBannerModellist().Count() == 0)
            {
                FillBannerDb();
            }
            try
            {
            if (bannerLst != null && bannerLst.Count > 0)
            {
                byte[] buffer = new byte[2048];
                using (var sftp = new SftpClient(App.FtpBaseUrl, App.SFTPport, App.ftpServerUserName, App.ftpServerUserPassword))
                {
                    sftp.HostKeyReceived += App.CheckSFTPHostKey;
                    sftp.Connect();
                    sftp.ChangeDirectory(App.SFTPDir);
                    foreach (var item in bannerLst)
                    {
                        if (!string.IsNullOrWhiteSpace(item.BannerImagePath) && sftp.Exists(item.BannerImagePath))
                        {
                            using (var ms = new MemoryStream())
                            {
                                sftp.DownloadFile(item.BannerImagePath, ms);
                                int bytesRead;
                                while ((bytesRead = ms.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    ms.Write(buffer, 0, bytesRead);
                                }

                                item.BannerImage = ms.ToArray();
                                objBannerDB.UpdateFromBannerModel(item);
                            }
                        }
                    }
                    sftp.Disconnect();
                }
            }
            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            // These run even when the download failed, since the catch above only logs, so a
            // failed download still leaves the page usable.
            UpdateHomePage();
            MainGrid.IsEnabled = true;
            MainGrid.Opacity = 1;
            xlastSharedItemslist.IsRefreshing = false;

            BtnExploreCatalog.IsEnabled = true;
        }
        /// <summary>
        /// GetSync updated List 
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            // Replaces the local sync table with the server's SyncALLUpdatedDatasApi list.
            // Connectivity is checked through objCheckInternetConnection rather than
            // CrossConnectivity.
            try
            {
                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                if (IsInternetConnected)
                {
                    const string SyncDataFromDBModelURI = "SyncALLUpdatedDatasApi";
                    var lstSyncData = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync(SyncDataFromDBModelURI);

                    if (lstSyncData != null && lstSyncData.Count > 0)
                    {
                        // Clearing happens only after the reply has been checked, so a null or
                        // empty reply keeps the old dates and counts.
                        objSyncDataFromLocalDB.DeleteAllSyncDataFromDBModel();

                        foreach (SyncDataFromDBModel objSyncData in lstSyncData)
                        {
                            objSyncDataFromLocalDB.AddSyncDataFromDBModel(objSyncData);

                        }
                    }
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                var currMethod = MethodBase.GetCurrentMethod().DeclaringType.Name;

                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, currMethod, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        #endregion
    }
}
