/*
 * Keeps a local cache of offer images in step with the server and shows it on the page. On each
 * appearance, OffersData loads the local sync records, awaits GetSyncUpdatedListAsync to refresh
 * the server list in lstSyncDataFromServer, and compares the two "OffersImages" entries. If the
 * server is newer, the cache is empty, or the item counts differ, FillOfferDbAsync fetches the
 * offer list over REST and each image over SFTP, replacing the whole OffersDB table.
 * FillingDataOfOffers then binds whatever the cache holds. A progress dialog runs through the
 * steps, and failures are logged rather than thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using DLToolkit.Forms.Controls;
using MeldaNix.ViewModels;
using CyleRa.Model;
using CyleRa.Model.SyncDataModel;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.SyncData;
using Renci.SshNet;
using Plugin.Connectivity;
using CyleRa.DatabaseSqlLite;

namespace CyleRa.View.Selection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersImageView : ContentPage
    {
        public List<OffersImageModel> OffersImageModel { get; set; }
        public List<OffersImageModel> lstOffersImageModel = new List<OffersImageModel>();
        /// <summary>
        /// Local sync records, reloaded at the start of every OffersData pass and compared by table
        /// name against the server list.
        /// </summary>
        private List<SyncDataFromDBModel> lstSyncDataFromDBModel = new List<SyncDataFromDBModel>();
        /// <summary>
        /// Server sync records. Only GetSyncUpdatedListAsync replaces this list, so when offline it
        /// keeps its earlier contents, which is an empty list on the first pass.
        /// </summary>
        private List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();
        public int count;
        SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();
        OffersDB objOffersDB = new OffersDB();
        public OffersImageView()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Reads the cache rather than the server, so it must run after any download has finished
        /// to show the new rows.
        /// </summary>
        public void FillingDataOfOffers()
        {
            List<OffersImageModel> lstOffers = new List<OffersImageModel>();
            lstOffers = objOffersDB.GetOffersImageModellist().ToList();
            xlastSharedItemslist.ItemsSource = lstOffers;
        }

        /// <summary>
        /// Filling Data to OffersDB From Branch media server
        /// </summary>
        public async void FillOfferDb()
        {
            // Fire-and-forget wrapper: the true/false result is dropped, and exceptions are
            // already caught inside FillOfferDbAsync.
            await FillOfferDbAsync();
        }

        /// <summary>
        /// Returns true only when connected, the API returned at least one offer and the SFTP loop
        /// finished. Being offline, a null or empty list, or any caught exception all give false.
        /// </summary>
        private async Task<bool> FillOfferDbAsync()
        {
            try
            {
                byte[] buffer = new byte[2048];
                List<OffersImageModel> objOffersImageModel = new List<OffersImageModel>();
                string apiName = "OffersImagesAPI";
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Only the offer records come from this call; the image bytes are fetched
                    // later by path over SFTP.
                    objOffersImageModel = await ConsumeRestAPIs<OffersImageModel>.GetbannerAsync(apiName);
                    // The SFTP work runs on a thread-pool thread so the UI thread stays free. Page
                    // controls are not touched inside this block.
                    return await Task.Run(() =>
                    {
                    if (objOffersImageModel != null && objOffersImageModel.Count > 0)
                    {
                        // The whole table is cleared before any image is fetched. An offer whose
                        // file is missing on the server is therefore dropped, and an SFTP failure
                        // after this point leaves the table empty.
                        objOffersDB.DeleteAllOffersImageModel();
                        using (SftpClient client = new SftpClient(App.FtpBaseUrl, App.SFTPport, App.ftpServerUserName, App.ftpServerUserPassword))
                        {
                            // The App handler decides whether the server's host key is accepted
                            // before the connection completes.
                            client.HostKeyReceived += App.CheckSFTPHostKey;
                            client.Connect();
                            // Each OffersImagePath is resolved relative to this directory.
                            client.ChangeDirectory(App.SFTPDir);
                            foreach (OffersImageModel objOffers in objOffersImageModel)
                            {
                                // Offers whose file does not exist are skipped and never stored.
                                if (client.Exists(objOffers.OffersImagePath))
                                {
                                    using (var output = new MemoryStream())
                                    {
                                        client.DownloadFile(objOffers.OffersImagePath, output);                                        
                                        int bytesReadoutput;
                                        while ((bytesReadoutput = output.Read(buffer, 0, buffer.Length)) > 0)
                                        {                                           
                                            output.Write(buffer, 0, bytesReadoutput);
                                            
                                        }

                                        // ToArray copies the stream's full contents whatever its
                                        // position, so the stored bytes are the whole downloaded
                                        // file.
                                        objOffers.OfferImage = output.ToArray();
                                        objOffersDB.AddToOffersImageModel(objOffers);
                                    }
                                }
                                
                                
                            }
                            client.Disconnect();
                            
                        }                      
                        return true;
                    }
                    return false;
                    });
                }
                else
                {
                    // Offline: the label is shown and control falls through to the final return
                    // false.
                    xNoInterConnectionlbl.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The exception is logged and swallowed, so callers see false instead of an error.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            
        }

        private void OnTapGestureExploreSharelist(object sender, System.EventArgs e)
        {
           
        }

        private void AddToCartTapped(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// OnAppearing of Offers Page to fill data for Offers
        /// </summary>
        protected override void OnAppearing()
        {
            // The label is reset on every appearance, because connectivity may have changed since
            // the page was last shown.
            if (CrossConnectivity.Current.IsConnected)
            {
                xNoInterConnectionlbl.IsVisible = false;
            }
            else
            {
                xNoInterConnectionlbl.IsVisible = true;
            }
            // OffersData is async void, so OnAppearing returns before loading finishes.
            OffersData();
        }

        public async void OffersData()
        {
            try
            {
                // The percent values are driven by hand in three stages, 60 ms per step. Steps
                // 1–20 take about 1.2 s, 20–70 (51 steps) about 3.1 s, and 70–100 (31 steps) about
                // 1.9 s.
                using (var dialog = UserDialogs.Instance.Progress("Loading Offers...", null, null, true, MaskType.Black))
                {
                    lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                    // The server list is replaced when the request completes, before the check
                    // below runs.
                    await GetSyncUpdatedListAsync();
                    for (int i = 1; i <= 20; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }
                    // The server list can be null if the API returned null; the comparison is then
                    // skipped and the cache is bound as it stands.
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromServer != null)
                    {


                        // If either side has no "OffersImages" record, no download happens and the
                        // cached list is bound as it stands.
                        SyncDataFromDBModel localdata = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "OffersImages");
                        SyncDataFromDBModel serverdata = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "OffersImages");
                        if (serverdata != null && localdata != null)
                        {
                            // For example, equal dates with a server ItemCount of 2 against 3
                            // cached rows still triggers a download, because the count check alone
                            // is enough. The cache is queried again for each count test.
                            if (serverdata.UpdatedDate > localdata.UpdatedDate || objOffersDB.GetOffersImageModellist().Count() == 0 || serverdata.ItemCount != objOffersDB.GetOffersImageModellist().Count())
                            {
                                // The local sync date moves forward only when the server is newer
                                // and only after a successful download, so a count mismatch alone,
                                // a failed download or an offline pass keeps the old date.
                                if (CrossConnectivity.Current.IsConnected)
                                {
                                    // The download finishes before the list is bound below.
                                    if (await FillOfferDbAsync() && serverdata.UpdatedDate > localdata.UpdatedDate)
                                    {
                                        // The server's record becomes the new local sync record,
                                        // so the next pass with an unchanged server date and a
                                        // matching count skips the download.
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(serverdata);
                                    }
                                    for (int i = 20; i <= 70; i++)
                                    {
                                        dialog.PercentComplete = i;
                                        await Task.Delay(60);
                                    }

                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                    // Leaving here skips the download; the cached offers are
                                    // bound first so they still show while offline.
                                    FillingDataOfOffers();
                                    return;
                                }
                            }
                        }
                    }
                    // Reached after a download or when no download was needed, so the page always
                    // shows the cache's current state.
                    FillingDataOfOffers();
                    
                    for (int i = 70; i <= 100; i++)
                    {
                        dialog.PercentComplete = i;
                        await Task.Delay(60);
                    }

                }
                // Runs after the progress dialog has been disposed at the end of the using block.
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }



        public async void GetSyncUpdatedList()
        {
            // Fire-and-forget wrapper around the awaitable version used by OffersData.
            await GetSyncUpdatedListAsync();
        }

        /// <summary>
        /// Returns nothing. When offline or on a caught error, lstSyncDataFromServer keeps its
        /// previous contents, and OffersData compares against those.
        /// </summary>
        private async Task GetSyncUpdatedListAsync()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    ConsumeRestAPIs<SyncDataFromDBModel> objConsumeRestAPIs = new ConsumeRestAPIs<SyncDataFromDBModel>();
                    // Replaces the whole list with the server's sync records for all tables;
                    // OffersData picks out the "OffersImages" entry afterwards.
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
                else
                {

                    xNoInterConnectionlbl.IsVisible = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                string MethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, MethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }

        }
    }
}
