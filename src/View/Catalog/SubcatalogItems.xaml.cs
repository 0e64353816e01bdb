/*
 * Shows the sub-family tiles of one product family and keeps a cart badge on the page's toolbar up
 * to date. The constructor sizes the popup, stores the family name and calls loadingData. Each
 * time the page appears, OnAppearing shows or hides the no-internet label, re-enables the main
 * grid and resizes the popup. It then calls UpdateSubCatalogitems, which rebuilds the tiles
 * through InitializeSubCategoryPage and then recounts the cart rows for the badge. FamilyNameTemp
 * is the state the steps share: it filters the sub-family rows and becomes the page title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.DatabaseSqlLite.EMSDB;
using CyleRa.DatabaseSqlLite.FDPDB;
using CyleRa.DatabaseSqlLite.FDPDB.DBAccessoriesDB;
using CyleRa.DatabaseSqlLite.FDPDB.DistributionBoardsDB;
using CyleRa.DatabaseSqlLite.FDPDB.SMBDDatabase;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.SupplyMonitorDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.AccessoriesDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.BuzzerDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.CableDuctsDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.ContactBlockDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.Hourmeter;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.IndicatingLampsDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.LEDHoldersDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.LoadBrreakSwitchsDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.PushButtonStationsDB;
using CyleRa.DatabaseSqlLite.PannelAcc_DB.RotratSwitchesDB;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.DatabaseSqlLite.RelaysDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Model;
using CyleRa.Model.PowerGear;
using CyleRa.Services;
using CyleRa.WebServiceCall;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CyleRa.View.Catalog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// Holds the rows kept by the last InitializeSubCategoryPage call, which are those whose
        /// FamilyName equals FamilyNameTemp exactly. The match is an ordinary case-sensitive string
        /// comparison.
        /// </summary>
        public List<ProductSubFamily> lstProductSubFamily { get; set; }

        public List<MySubCatalogView> lstMySubCatalogView { get; set; }
        /// <summary>
        /// Public so that XAML bindings can reach it. It is replaced by a new List rather than
        /// changed in place, so the view only sees the new tiles when OnPropertyChanged is raised
        /// for it.
        /// </summary>
        public List<CatalogueView> mycatalogue { get; set; }
        SubProductFamilyDB objSubProductFamilyDB = new SubProductFamilyDB();
        CartDB objCartDB = new CartDB();
        /// <summary>
        /// Snapshot of the whole cart table, replaced on every UpdateSubCatalogitems call.
        /// </summary>
        List<Cart> lstcart = new List<Cart>();
        FDPWebServicesCall objFDPWebServicesCall = new FDPWebServicesCall();
        PQSWebServiceCall objPQSWebServiceCall = new PQSWebServiceCall();
        ControlGearWebServiceCall objControlGearWebServiceCall = new ControlGearWebServiceCall();
        EMSWebServiceCall objEMSWebServiceCall = new EMSWebServiceCall();
        AutomationWebServiceCall objAutomationWebServiceCall = new AutomationWebServiceCall();
        AgriProductsWebServiceCall objAgriProductsWebServiceCall = new AgriProductsWebServiceCall();
        PanelAccWebServiceCall objPanelAccWebServiceCall = new PanelAccWebServiceCall();
        public CheckInternetConnection objCheckInternetConnection = new CheckInternetConnection();
        bool IsInternetConnected;
        PowerGearWebServiceCall objPowerGearWebServiceCall = new PowerGearWebServiceCall();
        SubFamilyChildTableDB objSubFamilyChildTableDB = new SubFamilyChildTableDB();
        List<SubFamilyChildTable> lstSubFamilyChildTable = new List<SubFamilyChildTable>();
        SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();
        SDFDB objSDFDB = new SDFDB();
        FUSESDB objFUSESDB = new FUSESDB();
        ATCDb objATCDb = new ATCDb();
        EnclosedATSDb objEnclosedATSDb = new EnclosedATSDb();
        SwitchDisconnectDb objSwitchDisconnectDb = new SwitchDisconnectDb();
        SparesAccDb objPGSpares = new SparesAccDb();
        ChangeoverDB objChangeoverDB = new ChangeoverDB();
        ACBDataAccDB objACBDataAccDB = new ACBDataAccDB();
        ACBDataBreakerDB objACBDataBreakerDB = new ACBDataBreakerDB();
        MCCBAccDB objMCCBAccDB = new MCCBAccDB();
        PGMCCBDB objPGMCCBDB = new PGMCCBDB();
        BuzzerSqlDb objBuzzerSqlDb = new BuzzerSqlDb();
        ContactBlockSqlDB OBJContactBlockSqlDB = new ContactBlockSqlDB();
        HoursMeterSqlDB OBJHoursMeterSqlDB = new HoursMeterSqlDB();
        LEDIntegratorSqlDB OBJLEDIntegratorSqlDB = new LEDIntegratorSqlDB();
        LEDHolderSqlDB OBJLEDHolderSqlDB = new LEDHolderSqlDB();
        ActuatorDB objActuatorDB = new ActuatorDB();
        IngegralDB objIngegralDB = new IngegralDB();
        PushButtonStationSqlDB objPushButtonStationSqlDB = new PushButtonStationSqlDB();
        CurrentMonitroingDB objCurrentMonitroingDB = new CurrentMonitroingDB();
        ELRCBCT_DB objELRCBCT_DB = new ELRCBCT_DB();
        FrequencyAndTempratureDB objFrequencyAndTempratureDB = new FrequencyAndTempratureDB();
        VoltageMonitoringDB objVoltageMonitoringDB = new VoltageMonitoringDB();
        PannelAcc_EM1000DB objPannelAcc_EM1000DB = new PannelAcc_EM1000DB();
        PannelAcc_TimersDB objPannelAcc_TimersDB = new PannelAcc_TimersDB();
        TimeSwitchesSqlDB objTimeSwitchesSqlDB = new TimeSwitchesSqlDB();
        RS_ACRotrayDB objRS_ACRotrayDB = new RS_ACRotrayDB();
        CableDuctsSqlDB objCableDuctsSqlDB = new CableDuctsSqlDB();
        RS_DCRotaryDB objRS_DCRotaryDB = new RS_DCRotaryDB();
        LensCapDB objLensCapDB = new LensCapDB();
        MetalPlateDB objMetalPlateDB = new MetalPlateDB();
        MiscellaneousDB objMiscellaneousDB = new MiscellaneousDB();
        ShroudBootActuatorsDB objShroudBootActuatorsDB = new ShroudBootActuatorsDB();
        AgriTimersDB ObjagriTimersDB = new AgriTimersDB();
        CapacitorsDB objCapacitorsDB = new CapacitorsDB();
        CommunicationDeviceDB objCommunicationDeviceDB = new CommunicationDeviceDB();
        FlatCableDB objFlatCableDB = new FlatCableDB();
        Phase1DB objPhase1DB = new Phase1DB();
        Phase3DB objPhase3DB = new Phase3DB();
        SCPDDB objSCPDDB = new SCPDDB();
        WaterLevelDB objWaterLevelDB = new WaterLevelDB();
        SparesDB objSparesDB = new SparesDB();
        SPPRDB objSPPRDB = new SPPRDB();
        DPMPricingAppDB objDPMPricingAppDB = new DPMPricingAppDB();
        List<Model.SyncDataModel.SyncDataFromDBModel> lstSyncDataFromServer = new List<Model.SyncDataModel.SyncDataFromDBModel>();
        AccessoriesDB objAccessoriesDB = new AccessoriesDB();
        ACCLDB objACCLDB = new ACCLDB();
        CommSolutionsDB objCommSolutionsDB = new CommSolutionsDB();
        COSwitchesDB objCOSwitchesDB = new COSwitchesDB();
        FDP_MCCBDB objFDP_MCCBDB = new FDP_MCCBDB();
        IndicatingLampsDB objIndicatingLampsDB = new IndicatingLampsDB();
        IsolatorsDB objIsolatorsDB = new IsolatorsDB();
        LoosePnSDB objLoosePnSDB = new LoosePnSDB();
        MCBDB objMCBDB = new MCBDB();
        ModularContactorDB objModularContactorDB = new ModularContactorDB();
        RCBODB objRCBODB = new RCBODB();
        RCCBDB objRCCBDB = new RCCBDB();
        SPDDB objSPDDB = new SPDDB();
        TimeSwitchesDB objTimeSwitchesDB = new TimeSwitchesDB();
        DBAccessoriesDB objDBAccessoriesDB = new DBAccessoriesDB();
        DBDistributionBoards objDBDistributionBoards = new DBDistributionBoards();
        SMBDClassDB objSMBDClassDB = new SMBDClassDB();
        SMDBAccessoriesDB objSMDBAccessoriesDB = new SMDBAccessoriesDB();
        ProductFamilyDB objProductFamilyDB = new ProductFamilyDB();
        SubProductFamilyDB objSubProductFamily = new SubProductFamilyDB();
        List<ProductFamily> lstProductFamilyresponse = new List<ProductFamily>();
        List<ProductSubFamily> lstSubFamilyresponse = new List<ProductSubFamily>();
        MPCBDB objMPCBDB = new MPCBDB();
        MS_ISDB objMS_ISDB = new MS_ISDB();
        OLR_RelayDB objOLR_RelayDB = new OLR_RelayDB();
        ControlGear_AccSql objControlGear_AccSql = new ControlGear_AccSql();
        ControlGear_MPCBAccSql objControlGear_MPCBAccSql = new ControlGear_MPCBAccSql();
        ControlGear_SparesSql objControlGear_SparesSql = new ControlGear_SparesSql();
        PowerContactorsDB objPowerContactorsDB = new PowerContactorsDB();
        ControlContactorsDB objControlContactorsDB = new ControlContactorsDB();
        AcDriversDB objAcDriversDB = new AcDriversDB();
        SoftStarterAccDB objSoftStarterAccDB = new SoftStarterAccDB();
        SoftStarterDB objSoftStarterDB = new SoftStarterDB();
        PLCDB objPLCDB = new PLCDB();
        HMLDB objHMLDB = new HMLDB();
        Automation_AC_DrivesSql objAutomation_AC_DrivesSql = new Automation_AC_DrivesSql();
        Relays_PRSqlDB objRelays_PRSqlDB = new Relays_PRSqlDB();
        RelaysWebServiceCall objRelaysWebServiceCall = new RelaysWebServiceCall();
        TSMDB objTSMDB = new TSMDB();
        AHFDB objAHFDB = new AHFDB();
        APFCRelayDB objAPFCRelayDB = new APFCRelayDB();
        CapacitorDutyContactorDB objCapacitorDutyContactorDB = new CapacitorDutyContactorDB();
        ReactorDB objReactorDB = new ReactorDB();
        CapacitorDB objCapacitorDB = new CapacitorDB();
        LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new LBS_ACRotarySqlDB();
        PLCDB objPLC = new PLCDB();
        CyleRa.DatabaseSqlLite.WireAccessoriesDB.WireAccessoriesSqlDB objWireAccessoriesSqlDB = new CyleRa.DatabaseSqlLite.WireAccessoriesDB.WireAccessoriesSqlDB();
        /// <summary>
        /// Filter key for the sub-family rows and the text used as the page title. It stays empty
        /// until the constructor assigns it.
        /// </summary>
        string FamilyNameTemp = string.Empty;
        /// <summary>
        /// Builds the page for one product family. FamilyName is kept in
        /// FamilyNameTemp and later shown as the page title. The popup size and the data load both
        /// run here, before the page is first shown.
        /// </summary>
        public SubcatalogItems(string FamilyName)
        {
            // InitializeComponent must run first, because the named XAML elements such as
            // StackPopup are only assigned there.
            InitializeComponent();
            // The popup takes 80% of the screen width and 50% of the height. For example, a 400 by
            // 800 screen gives a 320 by 400 popup, in whatever units ScreenheightWidth reports.
            StackPopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            StackPopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            // Assigned before loadingData runs, so anything that runs during that call and reads
            // FamilyNameTemp sees this family rather than an empty string.
            FamilyNameTemp = FamilyName;
            loadingData();
        }
        protected override void OnAppearing()
        {
            // Connectivity is read only at the moment the page appears. The label shows the state
            // at that moment and is not changed again while the page stays visible.
            if (CrossConnectivity.Current.IsConnected)
            {
                xNoInterConnectionlbl.IsVisible = false;
            }
            else
            {
                xNoInterConnectionlbl.IsVisible = true;
            }
            // Re-enables the grid on every appearance, whatever state it was left in.
            Maingrid.IsEnabled = true;
            // Recomputed with the same 0.8 and 0.5 factors as in the constructor, so the popup
            // follows the screen size reported at each appearance.
            StackPopup.WidthRequest = ScreenheightWidth.Instance.GetScreenWidth() * 0.8;
            StackPopup.HeightRequest = ScreenheightWidth.Instance.GetScreenHeight() * 0.5;
            // Runs on every appearance, so tiles and badge are rebuilt from the local tables when
            // the user comes back to this page. Cart changes made elsewhere show up then.
            UpdateSubCatalogitems();
            // Set after the rebuild. It uses the family name the page was created with.
            Title = FamilyNameTemp;
        }

        /// <summary>
        /// Builds the sub-family tiles of this family from the local sub-family table and binds
        /// the page to itself.
        /// </summary>
        public void InitializeSubCategoryPage()
        {
            // A fresh list on each call, so repeated appearances do not pile up duplicate tiles.
            mycatalogue = new List<CatalogueView>();
            // Loads every sub-family row and filters it in memory. If no row matches
            // FamilyNameTemp, the list is empty and the page shows no tiles.
            lstProductSubFamily = objSubProductFamilyDB.GetProductSubFamilyList().Where(s => s.FamilyName == FamilyNameTemp).ToList();
            foreach (var item in lstProductSubFamily)
            {
                // The outer frame height is 23% of ScreenHeight, and the middle frame is 70% of
                // that. With ScreenHeight 800 this gives about 184 and about 128.8.
                // Convert.ToString formats these doubles with the current culture, so the decimal
                // separator can differ by device.
                mycatalogue.Add(new CatalogueView
                {
                    ExtFrameColour = "#ffffff",
                    ExtFrameHeight = Convert.ToString(ScreenHeight * .23),
                    MidFrameSize = Convert.ToString(ScreenHeight * .23 * .7),
                    ItemImageURL = item.SubFamilyImagURLInByte,
                    ItemName = item.SubFamilyName
                });
            }
            // Makes the page itself the binding source, so XAML paths such as mycatalogue resolve
            // against this instance's properties.
            BindingContext = this;
            // mycatalogue is a plain auto-property with no change notification. Raising
            // PropertyChanged here makes bound views re-read the new list. Without it, a rebuild
            // after the first binding would leave the old tiles on screen.
            OnPropertyChanged(nameof(mycatalogue));
        }

        /// <summary>
        /// Rebuilds the tiles and shows on the cart toolbar icon the number of cart rows whose
        /// status is false.
        /// </summary>
        public void UpdateSubCatalogitems()
        {
            // The tiles are rebuilt before the cart is read. The badge count does not depend on
            // them.
            InitializeSubCategoryPage();
            // Re-reads the cart table on every call, so the count reflects rows added or changed
            // since the last appearance.
            lstcart = objCartDB.GetCartlist().ToList();
            // Counts only rows whose status is false. For example, 5 cart rows with 2 marked true
            // give a count of 3.
            int count = lstcart.Where(s => s.status.Equals(false)).Count();
            // ToolbarItems.First() throws on an empty collection, so without a toolbar item no
            // badge is set. When there are several items, only the first one gets the badge.
            if (ToolbarItems.Count > 0)
            {
                // DependencyService returns the platform's registered IToolbarItemBadgeService.
                // The count is passed as text, for example "3", together with dark red and white
                // as the two colors.
                DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this, ToolbarItems.First(), string.Format("{0}", count), Color.DarkRed, Color.White);
            }
        }
    }
}
