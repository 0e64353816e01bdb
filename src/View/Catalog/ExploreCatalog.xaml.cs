/*
 * Builds the catalogue's landing page of product families and keeps its local SQLite price-list
 * tables in step with a REST service. On construction an unawaited async routine fetches the
 * server's sync records and compares each tracked table's UpdatedDate and ItemCount with the local
 * record. It re-downloads the family, subfamily and child tables when they differ, then pulls
 * missing family images over SFTP and builds the tile list the page binds to. Tapping a tile
 * disables the grid and either opens the subcatalogue page or, for two families, syncs that
 * family's table before navigating. IsInternetConnected, lstSyncDataFromServer and
 * lstSyncDataFromDBModel are shared fields that one method sets and later ones read, so their
 * values depend on which call ran last.
 */
using Acr.UserDialogs;
using CarouselView.FormsPlugin.Abstractions;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.EMSDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.Model;
using CyleRa.Model.WireAccessories;
using CyleRa.Services;
using CyleRa.View.CartView;

using CyleRa.WebServiceCall;

using Plugin.Connectivity;
using Renci.SshNet;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PannelAcc_DB = CyleRa.DatabaseSqlLite.PannelAcc_DB;
using AutomationDB = CyleRa.DatabaseSqlLite.AutomationDB;
using RelaysDB = CyleRa.DatabaseSqlLite.RelaysDB;
using AgriProducts = CyleRa.DatabaseSqlLite.AgriProducts;
using FDPDB = CyleRa.DatabaseSqlLite.FDPDB;
using WireAccessoriesDB = CyleRa.DatabaseSqlLite.WireAccessoriesDB;
using SyncData = CyleRa.DatabaseSqlLite.SyncData;
using SyncDataModel = CyleRa.Model.SyncDataModel;

namespace CyleRa.View.Catalog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExploreCatalog : ContentPage
    {

        /// <summary>
        /// Holds the last ProductFamilyAPI response; it is replaced on every download and used only
        /// to refill the local family table.
        /// </summary>
        List<ProductFamily> lstProductFamilyresponse = new List<ProductFamily>();
        SubFamilyChildTableDB objSubFamilyChildTableDB = new SubFamilyChildTableDB();
        SubProductFamilyDB objSubProductFamily = new SubProductFamilyDB();
        /// <summary>
        /// Last SubFamilyAPI response, written by GetAllFillSubfamilyList and used only to refill
        /// the local subfamily table.
        /// </summary>
        List<ProductSubFamily> lstSubFamilyresponse = new List<ProductSubFamily>();
        /// <summary>
        /// Last SubFamilyChildTableAPI response, written by GetAllSubFamilyChildTableList.
        /// </summary>
        List<SubFamilyChildTable> lstSubFamilyChildTable = new List<SubFamilyChildTable>();
        /// <summary>
        /// Family rows read back from the local table by SettingImages, exposed as a public
        /// property on the page, which SettingImages sets as the binding context.
        /// </summary>
        public List<ProductFamily> lstProductFamily { get; set; }
        /// <summary>
        /// Tiles built by SettingImages, one per local family row in the order the local table
        /// returns them; each call replaces the list with a new one rather than changing it in
        /// place.
        /// </summary>
        public List<CatalogueView> mycatalogue { get; set; }
        /// <summary>
        /// These static fields are read once, from the main page's size when this type is first
        /// used, and are not updated afterwards; SettingImages derives every tile size from them.
        /// </summary>
        public static double ScreenWidth = Application.Current.MainPage.Width;
        public static double ScreenHeight = Application.Current.MainPage.Height;
        ProductFamilyDB objProductFamilyDB = new ProductFamilyDB();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Cart rows, reloaded from the local cart table on each UpdateExploreCatalogPage call and
        /// used only to count the badge.
        /// </summary>
        List<CommonUtlity.Cart> lstcart = new List<CommonUtlity.Cart>();

        SDFDB objSDFDB = new SDFDB();

        FUSESDB objFUSESDB = new FUSESDB();
        ChangeoverDB objChangeoverDB = new ChangeoverDB();
        ACBDataAccDB objACBDataAccDB = new ACBDataAccDB();
        ACBDataBreakerDB objACBDataBreakerDB = new ACBDataBreakerDB();
        MCCBAccDB objMCCBAccDB = new MCCBAccDB();
        PGMCCBDB objPGMCCBDB = new PGMCCBDB();
        DPMPricingAppDB objDPMPricingAppDB = new DPMPricingAppDB();
        MPCBDB objMPCBDB = new MPCBDB();
        ControlGear_AccSql objControlGear_AccSql = new ControlGear_AccSql();
        ControlGear_MPCBAccSql objControlGear_MPCBAccSql = new ControlGear_MPCBAccSql();
        ControlGear_SparesSql objControlGear_SparesSql = new ControlGear_SparesSql();
        MS_ISDB objMS_ISDB = new MS_ISDB();
        OLR_RelayDB objOLR_RelayDB = new OLR_RelayDB();
        PowerContactorsDB objPowerContactorsDB = new PowerContactorsDB();
        ControlContactorsDB objControlContactorsDB = new ControlContactorsDB();

        /// <summary>
        /// Sync records reported by the server, or the local ones when offline. It starts empty, so
        /// every sync phase is skipped until GetSyncUpdatedListAsync succeeds at least once.
        /// </summary>
        List<SyncDataModel.SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataModel.SyncDataFromDBModel>();
        /// <summary>
        /// Local sync records. This is null until FetchingFamilySubAndChild loads it, and the
        /// Protection Relays branch of FetchSubFamilyData also reads it.
        /// </summary>
        List<SyncDataModel.SyncDataFromDBModel> lstSyncDataFromDBModel;
        /// <summary>
        /// Reads and updates the local sync records that store, for each table name, the
        /// UpdatedDate and ItemCount last accepted.
        /// </summary>
        SyncData.SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncData.SyncDataFromLocalDB();

        PannelAcc_DB.BuzzerDB.BuzzerSqlDb objBuzzerSqlDb = new PannelAcc_DB.BuzzerDB.BuzzerSqlDb();
        PannelAcc_DB.ContactBlockDB.ContactBlockSqlDB OBJContactBlockSqlDB = new PannelAcc_DB.ContactBlockDB.ContactBlockSqlDB();
        PannelAcc_DB.Hourmeter.HoursMeterSqlDB OBJHoursMeterSqlDB = new PannelAcc_DB.Hourmeter.HoursMeterSqlDB();
        PannelAcc_DB.IndicatingLampsDB.LEDIntegratorSqlDB OBJLEDIntegratorSqlDB = new PannelAcc_DB.IndicatingLampsDB.LEDIntegratorSqlDB();
        PannelAcc_DB.LEDHoldersDB.LEDHolderSqlDB OBJLEDHolderSqlDB = new PannelAcc_DB.LEDHoldersDB.LEDHolderSqlDB();
        PannelAcc_DB.PushButtonDB.ActuatorDB objActuatorDB = new PannelAcc_DB.PushButtonDB.ActuatorDB();
        PannelAcc_DB.PushButtonDB.IngegralDB objIngegralDB = new PannelAcc_DB.PushButtonDB.IngegralDB();
        PannelAcc_DB.PushButtonStationsDB.PushButtonStationSqlDB objPushButtonStationSqlDB = new PannelAcc_DB.PushButtonStationsDB.PushButtonStationSqlDB();
        DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.CurrentMonitroingDB objCurrentMonitroingDB = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.CurrentMonitroingDB(); 
        DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.ELRCBCT_DB objELRCBCT_DB = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.ELRCBCT_DB();
        DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.FrequencyAndTempratureDB objFrequencyAndTempratureDB = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.FrequencyAndTempratureDB();
        DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.VoltageMonitoringDB objVoltageMonitoringDB = new DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB.VoltageMonitoringDB();
        PannelAcc_EM1000DB objPannelAcc_EM1000DB = new PannelAcc_EM1000DB();
        PannelAcc_TimersDB objPannelAcc_TimersDB = new PannelAcc_TimersDB();
        TimeSwitchesSqlDB objTimeSwitchesSqlDB = new TimeSwitchesSqlDB();
        PannelAcc_DB.RotratSwitchesDB.RS_ACRotrayDB objRS_ACRotrayDB = new PannelAcc_DB.RotratSwitchesDB.RS_ACRotrayDB();
        PannelAcc_DB.CableDuctsDB.CableDuctsSqlDB objCableDuctsSqlDB = new PannelAcc_DB.CableDuctsDB.CableDuctsSqlDB();
        PannelAcc_DB.RotratSwitchesDB.RS_DCRotaryDB objRS_DCRotaryDB = new PannelAcc_DB.RotratSwitchesDB.RS_DCRotaryDB();
        PannelAcc_DB.AccessoriesDB.LensCapDB objLensCapDB = new PannelAcc_DB.AccessoriesDB.LensCapDB();
        PannelAcc_DB.AccessoriesDB.MetalPlateDB objMetalPlateDB = new PannelAcc_DB.AccessoriesDB.MetalPlateDB();
        PannelAcc_DB.AccessoriesDB.MiscellaneousDB objMiscellaneousDB = new PannelAcc_DB.AccessoriesDB.MiscellaneousDB();
        PannelAcc_DB.AccessoriesDB.ShroudBootActuatorsDB objShroudBootActuatorsDB = new PannelAcc_DB.AccessoriesDB.ShroudBootActuatorsDB();

        //automation
        AutomationDB.AcDriversDB objAcDriversDB = new AutomationDB.AcDriversDB();
        AutomationDB.HMLDB objHMLDB = new AutomationDB.HMLDB();
        AutomationDB.PLCDB objPLC = new AutomationDB.PLCDB();
        AutomationDB.SoftStarterAccDB objSoftStarterDB = new AutomationDB.SoftStarterAccDB();
        AutomationDB.Automation_AC_DrivesSql objAutomation_AC_DrivesSql = new AutomationDB.Automation_AC_DrivesSql();
        RelaysDB.Relays_PRSqlDB objRelays_PRSqlDB = new RelaysDB.Relays_PRSqlDB();
        AgriProducts.AgriTimersDB ObjagriTimersDB = new AgriProducts.AgriTimersDB();
        AgriProducts.CapacitorsDB objCapacitorsDB = new AgriProducts.CapacitorsDB();
        AgriProducts.CommunicationDeviceDB objCommunicationDeviceDB = new AgriProducts.CommunicationDeviceDB();
        AgriProducts.FlatCableDB objFlatCableDB = new AgriProducts.FlatCableDB();
        AgriProducts.Phase1DB objPhase1DB = new AgriProducts.Phase1DB();
        AgriProducts.Phase3DB objPhase3DB = new AgriProducts.Phase3DB();
        AgriProducts.SCPDDB objSCPDDB = new AgriProducts.SCPDDB();
        AgriProducts.WaterLevelDB objWaterLevelDB = new AgriProducts.WaterLevelDB();
        AgriProducts.SparesDB objSparesDB = new AgriProducts.SparesDB();
        AgriProducts.SPPRDB objSPPRDB = new AgriProducts.SPPRDB();
        TSMDB objTSMDB = new TSMDB();
        AHFDB objAHFDB = new AHFDB();
        CapacitorDutyContactorDB objCapacitorDutyContactorDB = new CapacitorDutyContactorDB();
        ReactorDB objReactorDB = new ReactorDB();
        CapacitorDB objCapacitorDB = new CapacitorDB();
        APFCRelayDB objAPFCRelayDB = new APFCRelayDB();
        FDPDB.AccessoriesDB objAccessoriesDB = new FDPDB.AccessoriesDB();
        FDPDB.ACCLDB objACCLDB = new FDPDB.ACCLDB();
        FDPDB.CommSolutionsDB objCommSolutionsDB = new FDPDB.CommSolutionsDB();
        FDPDB.COSwitchesDB objCOSwitchesDB = new FDPDB.COSwitchesDB();
        FDPDB.FDP_MCCBDB objFDP_MCCBDB = new FDPDB.FDP_MCCBDB();
        FDPDB.IndicatingLampsDB objIndicatingLampsDB = new FDPDB.IndicatingLampsDB();
        FDPDB.IsolatorsDB objIsolatorsDB = new FDPDB.IsolatorsDB();
        FDPDB.LoosePnSDB objLoosePnSDB = new FDPDB.LoosePnSDB();
        FDPDB.MCBDB objMCBDB = new FDPDB.MCBDB();
        FDPDB.ModularContactorDB objModularContactorDB = new FDPDB.ModularContactorDB();
        FDPDB.RCBODB objRCBODB = new FDPDB.RCBODB();
        FDPDB.RCCBDB objRCCBDB = new FDPDB.RCCBDB();
        PannelAcc_DB.LoadBrreakSwitchsDB.LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new PannelAcc_DB.LoadBrreakSwitchsDB.LBS_ACRotarySqlDB();
        FDPDB.SPDDB objSPDDB = new FDPDB.SPDDB();
        FDPDB.TimeSwitchesDB objTimeSwitchesDB = new FDPDB.TimeSwitchesDB();
        FDPDB.DBAccessoriesDB.DBAccessoriesDB objDBAccessoriesDB = new FDPDB.DBAccessoriesDB.DBAccessoriesDB();
        FDPDB.DistributionBoardsDB.DBDistributionBoards objDBDistributionBoards = new FDPDB.DistributionBoardsDB.DBDistributionBoards();
        FDPDB.SMBDDatabase.SMBDClassDB objSMBDClassDB = new FDPDB.SMBDDatabase.SMBDClassDB();
        FDPDB.SMBDDatabase.SMDBAccessoriesDB objSMDBAccessoriesDB = new FDPDB.SMBDDatabase.SMDBAccessoriesDB();
        /// <summary>
        /// Used by the Protection Relays branch to refill that family's local table.
        /// </summary>
        RelaysWebServiceCall objRelaysWebServiceCall = new RelaysWebServiceCall();
        /// <summary>
        /// Its row count is compared with the server's ItemCount for the WireAcc_WAData record.
        /// </summary>
        WireAccessoriesDB.WireAccessoriesSqlDB objWireAccessoriesSqlDB = new WireAccessoriesDB.WireAccessoriesSqlDB();
        public CheckInternetConnection objCheckInternetConnection = new CheckInternetConnection();
        /// <summary>
        /// Set only by GetSyncUpdatedListAsync and the Wire Accessories branch. It is false until
        /// the first check, so any code that reads it earlier treats the device as offline.
        /// </summary>
        bool IsInternetConnected;

        /// <summary>
        /// Starts the first sync and tile build without waiting for them, so the page is
        /// constructed and can be shown while the progress dialog runs.
        /// </summary>
        public ExploreCatalog()
        {
            InitializeComponent();
            loadingData();
        }

        /// <summary>
        /// Runs once per page instance. It loads local sync records, fetches the server's, then
        /// refreshes three tables in a fixed order (family, subfamily, child table), downloading
        /// missing family images and building the tiles between the first and second. Being async
        /// void, its callers cannot await it or observe its exceptions.
        /// </summary>
        public  async void FetchingFamilySubAndChild()
        {
            // The black-masked dialog stays up for the whole routine and closes when this using
            // block is left.
            using (IProgressDialog dialog = Acr.UserDialogs.UserDialogs.Instance.Progress("Getting things ready for you...", maskType: Acr.UserDialogs.MaskType.Black))
            {
                lstSyncDataFromDBModel = new List<SyncDataModel.SyncDataFromDBModel>();
                // Local sync records have to be loaded before the server fetch so that each table
                // can be compared against them.
                lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                // Also sets IsInternetConnected, which the three phases below read instead of
                // checking again.
                await GetSyncUpdatedListAsync();
                // The percentage advances on fixed timers, not from download progress: here it
                // steps through 1 to 19 at 60 ms each, about 1.1 seconds.
                for (int i = 1; i < 20; i++)
                {
                    dialog.PercentComplete = i;
                    await Task.Delay(60);
                }
                // Each phase runs only when both sync lists are non-empty. If the server call
                // failed or returned nothing, no table is refreshed and the page shows what is
                // already stored locally.
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {

                    // FirstOrDefault matches the exact table name; a table missing from either
                    // list skips this phase.
                    var FamilDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PriceList_ProductFamily");
                    var FamilDatafromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PriceList_ProductFamily");
                    if (FamilDatafromServer != null && FamilDataFromDBModel != null)
                    {
                        // A table is left alone only when the server date is not newer, the local
                        // table has rows, and its row count equals the server's ItemCount.
                        // Example: server ItemCount 9, local table 9 rows, same date means it is
                        // skipped; with 8 local rows it is downloaded again even though the date
                        // has not changed.
                        if (FamilDatafromServer.UpdatedDate <= FamilDataFromDBModel.UpdatedDate && (objProductFamilyDB.GetProductFamilyList().Count() != 0 && FamilDatafromServer.ItemCount == objProductFamilyDB.GetProductFamilyList().Count()))
                        {
                        }
                        else
                        {

                            if (IsInternetConnected)
                            {
                                // The sync record is updated only when the download replaced the
                                // table and the server date is newer, so a refill caused by a
                                // count mismatch alone leaves the stored date and count as they
                                // were.
                                if (await GetAllProductFamilyListAsync() && FamilDatafromServer.UpdatedDate > FamilDataFromDBModel.UpdatedDate)
                                {
                                    // Stores the server's record, so the next comparison starts
                                    // from this date and count.
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(FamilDatafromServer);
                                }
                                // Advances 20 to 40 with a delay equal to the step value in
                                // milliseconds (20 to 40 ms each), roughly 0.6 seconds in all.
                                for (int i = 20; i <= 40; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(i);
                                }
                            }
                            else
                            {
                                // Offline with a table that needs refreshing: nothing is
                                // downloaded, the no-connection label is shown, and the existing
                                // local rows are used.
                                xNoInterConnectionlbl.IsVisible = true;
                            }
                        }
                    }
                }
                 // Runs synchronously on the calling thread and needs the family phase to have
                 // finished first, because it reads image paths from the local family rows.
                 FamilyImageData();

                for (int i = 40; i <= 60; i++)
                {
                    dialog.PercentComplete = i;
                    await Task.Delay(60);
                }
                // Builds the tiles after the images are stored so newly downloaded bytes appear;
                // the later subfamily and child-table phases do not rebuild them.
                SettingImages();

                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {
                    // Same comparison as the family phase, applied to the subfamily table.
                    var SubfamilyDataFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamily");
                    var SubfamilyDatafromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamily");
                    if (SubfamilyDatafromServer != null && SubfamilyDataFromDBModel != null)
                    {
                        if (SubfamilyDatafromServer.UpdatedDate <= SubfamilyDataFromDBModel.UpdatedDate && (objSubProductFamily.GetProductSubFamilyList().Count() != 0 && SubfamilyDatafromServer.ItemCount == objSubProductFamily.GetProductSubFamilyList().Count()))
                        {
                        }
                        else
                        {
                            if (IsInternetConnected)
                            {
                                // Waits on the download's result synchronously before deciding
                                // about the sync record; the rule matches the family phase: update
                                // only after a successful refill with a newer server date.
                                if (GetAllFillSubfamilyList().Result && SubfamilyDatafromServer.UpdatedDate > SubfamilyDataFromDBModel.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(SubfamilyDatafromServer);
                                }
                                for (int i = 60; i <= 80; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else
                            {
                                xNoInterConnectionlbl.IsVisible = true;
                            }
                        }
                    }
                }
                if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                {

                    // Third phase, for the child table, with the same skip and update rules as the
                    // first two.
                    var SubFamilyChildTableFromDBModel = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamilyChildTable");
                    var SubFamilyChildTablefromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "PriceList_SubFamilyChildTable");
                    if (SubFamilyChildTablefromServer != null && SubFamilyChildTableFromDBModel != null)
                    {
                        if (SubFamilyChildTablefromServer.UpdatedDate <= SubFamilyChildTableFromDBModel.UpdatedDate && (objSubFamilyChildTableDB.GetSubFamilyChildTableList().Count() != 0 && SubFamilyChildTablefromServer.ItemCount == objSubFamilyChildTableDB.GetSubFamilyChildTableList().Count()))
                        {
                        }
                        else
                        {
                            if (IsInternetConnected)
                            {
                                if (GetAllSubFamilyChildTableList().Result && SubFamilyChildTablefromServer.UpdatedDate > SubFamilyChildTableFromDBModel.UpdatedDate)
                                {
                                    objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(SubFamilyChildTablefromServer);
                                }

                                // Only this branch reaches 100; when the child table is skipped,
                                // the dialog closes at whatever percentage the earlier phases
                                // left.
                                for (int i = 80; i <= 100; i++)
                                {
                                    dialog.PercentComplete = i;
                                    await Task.Delay(60);
                                }
                            }
                            else
                            {
                                xNoInterConnectionlbl.IsVisible = true;
                            }
                        }
                    }
                }
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Starts the sync routine without awaiting it and returns as soon as that routine reaches
        /// its first await.
        /// </summary>
        public void loadingData()
        {
            FetchingFamilySubAndChild();
        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from a subpage. It
        /// refreshes the connection label, re-enables the grid that OnPQImageTap disabled, and
        /// updates the cart badge.
        /// </summary>
        protected override void OnAppearing()
        {
            // Uses the Connectivity plugin directly rather than CheckInternetConnection, and
            // leaves IsInternetConnected unchanged.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                xNoInterConnectionlbl.IsVisible = false;
            }
            else
            {
                xNoInterConnectionlbl.IsVisible = true;
            }

            Maingrid.IsEnabled = true;
            UpdateExploreCatalogPage();

        }

        /// <summary>
        /// Fills in missing family images. For each local family row with a non-blank path and no
        /// stored bytes, it checks that the file exists on the SFTP server under App.SFTPDir,
        /// downloads it into memory and writes the bytes back through UpdateAllProductFamily. Rows
        /// that already hold bytes are skipped, so each stored row is downloaded at most once.
        /// </summary>
        public void FamilyImageData()
        {
            try
            {
                byte[] buffer = new byte[2048];
                List<ProductFamily> FamilyList = new List<ProductFamily>();
                FamilyList = objProductFamilyDB.GetProductFamilyList().ToList();
                // Connection settings come from App; the client is disposed when the using block
                // ends, even if an exception is thrown before Disconnect is reached.
                using (SftpClient sftp = new SftpClient(App.FtpBaseUrl, App.SFTPport, App.ftpServerUserName, App.ftpServerUserPassword))
                {
                // The handler is attached before Connect so that it sees the host key during the
                // handshake.
                sftp.HostKeyReceived += App.CheckSFTPHostKey;
                sftp.Connect();
                sftp.ChangeDirectory(App.SFTPDir);
                {
                    // Only the nine family names matched below get an image, and any other name in
                    // the table is passed over; the branches differ only in the name they test.
                    foreach (ProductFamily items in FamilyList)
                    {
                        if (items.FamilyName == "PQS")
                        {
                            // Reads the local table again for each family and takes the first row
                            // with that name. The checks use that row, but the download path and
                            // the update use the loop's own row.
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            // All four conditions must hold, and Exists is evaluated last, so the
                            // server is queried only for rows that still lack bytes.
                            if ((familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL)) && (familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL)))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    // ToArray copies the stream's whole contents regardless of its
                                    // position, so the stored bytes are the full downloaded file.
                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    // Persists the row with its bytes; later runs skip it because
                                    // FamilyImagURLBytesData is no longer null.
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Powergear")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Controlgear")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "EMS")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "FDP")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Wire Accessories")
                        {
                            // Same rule as the PQS branch; only rows named exactly "Wire
                            // Accessories" reach it.
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Protection Relays")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Automation")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Panel Accessories")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                        else if (items.FamilyName == "Agri Products")
                        {
                            var familyData = objProductFamilyDB.GetProductFamilyList().FirstOrDefault(s => s.FamilyName == items.FamilyName);
                            if (familyData != null && !string.IsNullOrWhiteSpace(familyData.FamilyImagURL) && familyData.FamilyImagURLBytesData == null && sftp.Exists(items.FamilyImagURL))
                            {
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                                {
                                    sftp.DownloadFile(items.FamilyImagURL, ms);
                                    int read;
                                    while ((read = ms.Read(buffer, 0, buffer.Length)) > 0)
                                    {
                                        ms.Write(buffer, 0, read);
                                    }

                                    items.FamilyImagURLBytesData = ms.ToArray();
                                    objProductFamilyDB.UpdateAllProductFamily(items);
                                }
                            }
                        }
                    }
                }
                sftp.Disconnect();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a refused connection or a missing directory, ends the whole
                // loop. Images already saved stay saved, and SettingImages uses the placeholder
                // for the rest.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Logs the page type name, the declaring type name, the message, the stack trace
                // and the inner exception text, then returns normally.
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Builds one tile per local family row, with sizes taken from the static screen
        /// dimensions. Example with a 400 x 800 page: ExtFrameHeight 184 (800 x 0.23), MidFrameSize
        /// 128.8 (184 x 0.7) and InternalFrameWidth 112 (400 x 0.28), each stored as a string.
        /// </summary>
        public void SettingImages()
        {
            mycatalogue = new List<CatalogueView>();
            lstProductFamily = objProductFamilyDB.GetProductFamilyList().ToList();
            foreach (var item in lstProductFamily)
            {
                var objitem = new CatalogueView
                {
                    ExtFrameColour = "#024d87",
                    ExtFrameHeight = Convert.ToString(ScreenHeight * .23),
                    MidFrameSize = Convert.ToString(Convert.ToDouble(Convert.ToString(ScreenHeight * .23)) * .7),
                    InternalFrameWidth = Convert.ToString(ScreenWidth * .28),
                    MidStackColour = "#024d87",
                    id = item.id,
                };

                // Rows without downloaded bytes get the embedded placeholder image instead, so
                // every tile carries image data.
                if (item.FamilyImagURLBytesData != null)
                {
                    objitem.ItemImageURL = item.FamilyImagURLBytesData;
                }
                else
                {
                    // A new byte array is decoded for each tile that needs the placeholder.
                    byte[] blankBackgroundByte2 = Convert.FromBase64String(@"iVBORw0KGgoAAAANSUhEUgAAAMkAAAD7CAMAAAD3qkCRAAAAY1BMVEX///+goKCbm5vDw8PCwb/5+fmjo6Oqqqr5+ffy8vC0tLS6urp2dnb8/PyampqWlpbS0tJ8fHze3t6Li4uFhYXj4+ORkZHV1dXLy8vt7e2GhoZ/f3/Hx8dxcXHg4OC8vLxsbGzEtqbWAAAHzElEQVR4nO2da5uCqhpAEw8yooB4QclG9///lUfASi2rqSmcvd/1YZ5Sx1hxfyna7QAAAAAAAAAAAAAAAAAAAADgKtn/fHBgv29COfo8PMJvMEGBBwiYgAmYgAmYgMkfMIney+dMIhy/k68Efczk9+8+A0weBEyeAEweBEyewLcJi3WMf2Xa7dcEZyRAQdTnv+Di1aRD3J5HguqXX8qnSSZOJ1H0sopHk5wHwUTl68WX8mcSk9mIn78abvNnUk+zxORK/NpL+TNZTsJ4/dpLeTPBJFiYHF57KW8mcbQwQf36bR6pQv7yZGnCw9W7xI90N95MGFnWk2b1LqFI7r+UvxofLk1W3/cOBTy/+1L+TKqFCV2rDK4c3k2cPxMWzjoUUd1MIr/RHkwu82Ky+6ITFZ6t3WLsQcW98uVzBBknfDzNg9VuUR/vEN0ZA3gd1bOa2HXBIFmt7fh0h3vly/Oc8auqmya/0Vs05xKIbpcv37PfO1TTRuH2ku62TeYj/1vjmY2bsH4+8ufdjYs3ZqJnaV1OYW72j9sywYRPOki99BhGmeuj4k2Z4GTIhJMKu7IgxldHApsyGccvY2LZZdkyiVztHzdkwg5j0l33oq+J3AhcbMjk3Akala/l/OWostZ+bcdkEv5Cg0p4NUtulK/NmMynK3G+uvyNVmbJWzGZt7iILCMvE1bK10ZM4pVacZXrgddtmOArXceNTLkaGduECUt+IrIyU96EyWo7tQa5Ur62YHL4qcjVKN8GTK6OSu6ALsuXf5PuCZGhmb5IrHeTy6H7Q1y2X75N4ujJz7JdjO89mzwtMtxvMSj2vB7/k659wTK279ekf+Vjkovy5dOENeJaCh9l0X55NGHZSyLL8uXR5Jkecc6sf/Rn0r3+JRs+TbK/FdOEJi9CEzoJentc0/qN+09u4ruP/z3A5EHA5AnA5EHA5AnA5EEmJoThrzfCPmfyQcAETMAETMAETMDk7SZedil5h0kW+qB5w84xAAAAAAAAAAAAAAAAAAAAAPBvAB9XA9jahnCrJzYGUuN2EV2xsv9ArVZ3xtgURSvcW56nKztgZOn6Tjhboihbty3Puon8IyY8kPZj10eTjgreT/fDcHmiSZ4TEdW7KkEicd+OzQgXdPxOpk64IJQQU0TZIVLRx4tkgaqWmwejSS+DMFFyUmecSZXuFSFFG+wDGsnCqOA2omQvbZJzqfpeSWU2+4iLMqIopZ824bvQJtWZ1KnZ4gKj9rzAeTRJhkO6LEx2HaT5ohwzOvFemIelGM5iXph/Q3tzTZLe34Hpl00YU2U8mjDU2qPVpJYfTex7T6RJK5PkdJqk+HR9kw5lrRuLqfxwpgwmgwQZTeJjEtNzUmcmNLWZJc+fO7RHcnc2MyaJrLs8z6sCfbYfMibD+5o7kyod909R52TcMOl6QpXJJdwG5nlgCiVpvy2p8GCC9wpbk/xkwu+b6FJGfc9tecukaBphr4nSjwqcsCa7RvaVMdHHFqd9oHSpUp+PcDG0wtXkko/jTHZR2cvBBKvCHtXp+Vu8ayba1SV35FCy49c1mtTP6GY00ft9a5qcxDU8VJ53hlgzwdLWDZKaG9C2rnRsz+GycP/84YHnaLILW2uCVXvQFU0nX3xdLV2RJHVNyjYcCplupUxTZTfGy2UR5nmDXt/V90eUyplg9W2Tiqn8/i6m5aP5x5h09u+O/mNNvtHObLooU0n1/rvZsUDkXZ4FrppVQZqm8h2/cfRDfjAfweMfIt1zUYzJx/41noJx11DsePFHDU7QtMGMxU36wMad2waTtlBqX65uhfmH0He2+QMAAACAYUwYmUkU7hd7i+KkmT5Z33/8czB9u1Oj32ZWhZWYH47356nlcBb9fsJ+TN8WN1W03dMdCz4/HBczk+ANKfsphWofKBp/wCSXGVfmATuOAO0Dhs+rK+bP0YQdDxuT05OTCfM4OaEFS2ycWwtXp7UaqnKDilJQm6pOmdCoM9FElEVkQ6WDScaHa+y8fTTB4XCa+BpLSjrG7Bh30dTwW+9YRJomkraSuxijM6lF2PSlNDH6WLUqHK6x4SJngoWkWd/u/ahkabVjojQPGxeXPleIxCZ5amLRpakhcWFjkbWNQDoT0lan058nMHUkSU0SYhuX1ufYinO4MGHC/M+xxgetHk106YonKX3UldgWrMrFRaL9ULkP6SncVV81YXhmEpr1FmtSS2K/zIRKH8UrdOlWextXTbsdQzbFuCZCKHlhYla1RCkmJjYkZk0OUgkD/3S0yzDUcmpwC1l4yBptVxZjU3fz8MIklPyQ12qaJ5k57UxSjzPgSiqLcFHtoNg1rckkYs0u6knlllhmpas3TbgrXZ6CwhYqx7exMEtbQ1o6ZFokJgobGl2auAD2rMZjWzDHGu+vo8fFceDXu+SWfG+j3FFr2t9maZLbPNHFxITa0uhaYTpG+V/8/apnqE9LipVbmCLSBRLztqQ9UqX5iEQ9mgzVHAcShbRQ5dCzx/uSmpViG68be8ZIqqSnxYu/+vQMSXCqo1Fg3smcj4HEjigRxgc1tM6d/akTTOzYvheKdBqp4f9yytXwxF6OiW3GWRYphdZ/qcMPNm+uhBXZ5Pi10389OAwAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAPBf4f8bOo6uHzpbgAAAAABJRU5ErkJggg==");
                    objitem.ItemImageURL = blankBackgroundByte2;
                }

                objitem.ItemName = item.FamilyName;
                // Priority is copied onto the tile; this method does not sort by it.
                objitem.ItemPriority = item.FamilyPriority;
                mycatalogue.Add(objitem);
            }
            // Set last, after both public lists are assigned, so bindings to mycatalogue and
            // lstProductFamily resolve against the page.
            this.BindingContext = this;
        }

        /// <summary>
        /// Fire-and-forget wrapper; its callers cannot wait for lstSyncDataFromServer or
        /// IsInternetConnected to be set.
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            await GetSyncUpdatedListAsync();
        }

        /// <summary>
        /// Sets IsInternetConnected and lstSyncDataFromServer. Offline, the local sync records are
        /// used as the server's, so every table has equal dates and is skipped unless its row count
        /// differs from ItemCount; in that case the offline branch shows the label.
        /// </summary>
        private async Task GetSyncUpdatedListAsync()
        {
            try
            {
                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                if (IsInternetConnected)
                { 
                    // A null result is stored as it is, and the callers' null checks then skip
                    // every sync phase.
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataModel.SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                    lstSyncDataFromServer = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                }
            }
            catch (Exception ex)
            {
                // On failure the previous server list is kept. On the first run that is the
                // initial empty list, which makes every phase skip.
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Shows the number of cart rows whose status is false on the first toolbar item's badge.
        /// Example: three rows, one of them with status true, gives a badge of 2.
        /// </summary>
        public void UpdateExploreCatalogPage()
        {
            lstcart = objCartDB.GetCartlist().ToList();
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            // With no toolbar items there is no badge target, so nothing is set.
            if (ToolbarItems.Count > 0)
            {
                // Blocks the calling thread, normally the UI thread when called from OnAppearing,
                // for half a second before the badge is set.
                System.Threading.Thread.Sleep(500);
                // The badge service is resolved through DependencyService, so each platform
                // supplies its own implementation.
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Xamarin.Forms.Color.DarkRed, Xamarin.Forms.Color.White);
            }
        }

        /// <summary>
        /// Tile tap handler; the tap's parameter carries the family name.
        /// </summary>
        public void OnPQImageTap(object sender, EventArgs e)
        {
            TappedEventArgs loadItem = (TappedEventArgs)e;
            // Disabled to stop further taps during navigation; OnAppearing enables it again when
            // this page is shown once more.
            Maingrid.IsEnabled = false;
            string familyName = Convert.ToString(loadItem.Parameter);
            // Not awaited. For the two families it handles, it navigates on its own after syncing,
            // so this handler must return without pushing a page; for any other family it does
            // nothing.
            FetchSubFamilyData(familyName);
            if (familyName== "Wire Accessories" || familyName== "Protection Relays")
            { return; }
            // Every other family opens the subcatalogue immediately, passing its name.
            Navigation.PushAsync(new SubcatalogItems(familyName));
        }

        
        public void OnBtnGoToCartTapped(object sender, TappedEventArgs args) 
        {
            string parameter = Convert.ToString(args.Parameter);
        }

        /// <summary>
        /// Opens the cart page; the badge is refreshed when this page reappears.
        /// </summary>
        private void CartIcon_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CartWindow());
        }
        /// <summary>
        /// Handles only Wire Accessories and Protection Relays. Each syncs its table with the same
        /// skip and update rules as the main routine, then opens its own page whether or not the
        /// sync ran; any other name falls through without action.
        /// </summary>
        public async void FetchSubFamilyData(string FamilyName)
        {

            try
            {
                if (FamilyName == "Wire Accessories")
                {

                    using (IProgressDialog dialog = Acr.UserDialogs.UserDialogs.Instance.Progress("Fetching WireAccessories...", maskType: Acr.UserDialogs.MaskType.Black))
                    {
                        

                        // This local list hides the field of the same name, so this branch always
                        // compares against freshly read local records.
                        List<SyncDataModel.SyncDataFromDBModel> lstSyncDataFromDBModel = new List<SyncDataModel.SyncDataFromDBModel>();
                        lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                        WireAccWebServiceCall objWireAccWebServiceCall = new WireAccWebServiceCall();
                        // Checks connectivity again instead of relying on the value from page
                        // load.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            await GetSyncUpdatedListAsync();
                            
                            // Unlike the main routine, this tests only for null, so an empty list
                            // just finds no match and the page is opened.
                            if (lstSyncDataFromDBModel != null && lstSyncDataFromServer != null)
                            {
                                var objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "WireAcc_WAData");
                                var objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "WireAcc_WAData");
                                if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                                {
                                    if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && (objWireAccessoriesSqlDB.GetWireAccessoriesDataList().Count() != 0 && objSyncDataFromServer.ItemCount == objWireAccessoriesSqlDB.GetWireAccessoriesDataList().Count()))
                                    {
                                    }
                                    else
                                    {
                                        // GetSyncUpdatedListAsync sets IsInternetConnected again,
                                        // so this can be false if the connection dropped in
                                        // between.
                                        if (IsInternetConnected)
                                        {
                                            // The refill is done by WireAccWebServiceCall, and the
                                            // sync record follows the same rule as in the main
                                            // routine.
                                            if (objWireAccWebServiceCall.GetAllWireAccList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                                            {
                                                objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                                            }
                                            // Steps 1 to 100 at 40 ms each, about four seconds,
                                            // and only when the table was downloaded again.
                                            for (int i = 1; i <= 100; i++)
                                            {
                                                dialog.PercentComplete = i;
                                                await Task.Delay(40);
                                            }
                                        }
                                        else
                                        {
                                            // Offline at this point returns without opening the
                                            // page, so the grid is enabled again here.
                                            xNoInterConnectionlbl.IsVisible = true;
                                            Maingrid.IsEnabled = true;
                                            return;
                                        }
                                    }

                                    // Pushes the page after the sync; every path of this branch
                                    // opens WireAcc_Data except the offline return above.
                                    await Navigation.PushAsync(new Selection.WireAccessoriesView.WireAcc_Data());                                        
                                }
                                else
                                {
                                    await Navigation.PushAsync(new Selection.WireAccessoriesView.WireAcc_Data());
                                }
                            }
                            else
                            {
                                await Navigation.PushAsync(new Selection.WireAccessoriesView.WireAcc_Data());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new Selection.WireAccessoriesView.WireAcc_Data());
                        }
                        // Called before the using block closes the dialog.
                        Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                        return;
                    }
                }
                if (FamilyName == "Protection Relays")
                {
                    // Uses the flag from the last connectivity check, made at page load or on an
                    // earlier Wire Accessories tap, instead of checking again.
                    if (IsInternetConnected)
                    {
                        await GetSyncUpdatedListAsync();
                        
                        // Reads the local records loaded into the field at page load, not a fresh
                        // read as the Wire Accessories branch does.
                        if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
                        {
                            var objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "ProtectionRelays");
                            var objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "ProtectionRelays");
                            if (objSyncDataFromServer != null && objSyncDataFromDB != null)
                            {
                                if (objSyncDataFromServer.UpdatedDate <= objSyncDataFromDB.UpdatedDate && (objRelays_PRSqlDB.GetRelays_PRList().Count() != 0 && objSyncDataFromServer.ItemCount == objRelays_PRSqlDB.GetRelays_PRList().Count()))
                                {
                                }
                                else
                                {
                                    if (IsInternetConnected)
                                    {
                                        // Refills through RelaysWebServiceCall and updates the
                                        // sync record under the same rule as the other tables.
                                        if (objRelaysWebServiceCall.GetAllRelays_PRList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                                        {
                                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                                        }

                                    }
                                    else
                                    {
                                        xNoInterConnectionlbl.IsVisible = true;
                                    }
                                }

                                // This branch shows no progress dialog, and the page is opened on
                                // every path.
                                await Navigation.PushAsync(new CyleRa.View.Selection.Relays.ProtectionRelayView());
                            }
                            else
                            {
                                await Navigation.PushAsync(new CyleRa.View.Selection.Relays.ProtectionRelayView());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new CyleRa.View.Selection.Relays.ProtectionRelayView());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new CyleRa.View.Selection.Relays.ProtectionRelayView());
                    }                    
                   
                    return;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                // Re-enabled here because no page was opened, so OnAppearing will not run to do
                // it.
                Maingrid.IsEnabled = true;
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper whose success result is discarded.
        /// </summary>
        public async void GetAllProductFamilyList()
        {
            await GetAllProductFamilyListAsync();
        }

        /// <summary>
        /// Replaces the local family table with the API response. The table is cleared only when
        /// the response has rows, so an empty or null response, or an exception during the request,
        /// leaves the old rows and returns false; true is returned only after every row has been
        /// added.
        /// </summary>
        private async Task<bool> GetAllProductFamilyListAsync()
        {
            try
            {
                ConsumeRestAPIs<ProductFamily> obja = new ConsumeRestAPIs<ProductFamily>();
                var list = new List<ProductFamily>();
                lstProductFamilyresponse = await ConsumeRestAPIs<ProductFamily>.GetAsync("ProductFamilyAPI");
                if (lstProductFamilyresponse != null && lstProductFamilyresponse.Count > 0)
                {
                    // Deletion happens only after the response is known to be non-empty.
                    objProductFamilyDB.DeleteAllProductFamily();
                    foreach (var item in lstProductFamilyresponse)
                    {
                        // Rows are inserted one at a time, in response order.
                        objProductFamilyDB.AddProductFamily(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }

        /// <summary>
        /// Same replace-all rule for the child table: delete only on a non-empty response, return
        /// true only after all rows are inserted, and false otherwise.
        /// </summary>
        public async Task<bool> GetAllSubFamilyChildTableList()
        {
            
            try
            {
                ConsumeRestAPIs<SubFamilyChildTable> obja = new ConsumeRestAPIs<SubFamilyChildTable>();
                var list = new List<SubFamilyChildTable>();
                lstSubFamilyChildTable = await ConsumeRestAPIs<SubFamilyChildTable>.GetAsync("SubFamilyChildTableAPI");
                if (lstSubFamilyChildTable != null && lstSubFamilyChildTable.Count > 0)
                {
                    objSubFamilyChildTableDB.DeleteAllSubFamilyChildTable();
                    foreach (var item in lstSubFamilyChildTable)
                    {
                        objSubFamilyChildTableDB.AddSubFamilyChildTable(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }

        /// <summary>
        /// Same pattern for the subfamily table through SubFamilyAPI; the main routine calls it
        /// only when the subfamily sync record shows a change or a count mismatch.
        /// </summary>
        public async Task<bool> GetAllFillSubfamilyList()
        {
            try
            {
                var url = "SubFamilyAPI";
                var list = new List<ProductSubFamily>();
                lstSubFamilyresponse = await ConsumeRestAPIs<ProductSubFamily>.GetAsync(url);
                if (lstSubFamilyresponse != null && lstSubFamilyresponse.Count > 0)
                {
                    objSubProductFamily.DeleteAllProductSubFamily();
                    foreach (var item in lstSubFamilyresponse)
                    {
                        objSubProductFamily.AddProductSubFamily(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string methodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(base.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }
    }
}
