/*
 * Backs a product search page. On creation it sizes its layout from the screen, reads the keyword
 * list and the local sync rows, builds project and section name lists from saved carts and
 * price-list selections, and then loads its data. Typing in the search bar works in one of two
 * ways, picked by the chosen search type: it filters catalogue rows by catalogue number, or it
 * turns matching keywords into image tiles. Tapping a row's cart image records that row and opens
 * a cart popup, and the page behind it is dimmed and disabled. In the popup, the project and
 * section entries suggest known names as text is typed, a stepper sets the quantity and the
 * discount entry is range-checked.
 */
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
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimersDB;
using CyleRa.DatabaseSqlLite.Model.PannelAcc_DB.TimerSwitchesDB;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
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
using CyleRa.DatabaseSqlLite.PriceList_ProductSelectionSql;
using CyleRa.DatabaseSqlLite.RelaysDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.DatabaseSqlLite.WireAccessoriesDB;
using CyleRa.Model;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Model.SearchKeyword;
using CyleRa.Model.SyncDataModel;
using CyleRa.WebServiceCall;
using MeldaNix.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {

        /// <summary>
        /// Full set of rows for the CATNO search; each keystroke filters from this list, so
        /// deleting characters widens the results again.
        /// </summary>
        private ObservableCollection<SearchModel> lstSearchToAdd = new ObservableCollection<SearchModel>();
        /// <summary>
        /// The rows currently shown after CATNO filtering; it is replaced, not edited, on every
        /// keystroke.
        /// </summary>
        private ObservableCollection<SearchModel> lstSearchModel = new ObservableCollection<SearchModel>();
        private List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();
        /// <summary>
        /// Reads the locally stored sync rows that the constructor loads.
        /// </summary>
        private SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();
        private string FamilyNameTemp = String.Empty;

        /// <summary>
        /// One accessor per product table from here down. Field initializers run before the
        /// constructor body, so every accessor already exists when InitializeComponent is called.
        /// </summary>
        private ATCDb objATCDb = new ATCDb();
        private EnclosedATSDb objEnclosedATSDb = new EnclosedATSDb();
        private SwitchDisconnectDb objSwitchDisconnectDb = new SwitchDisconnectDb();
        private SparesAccDb objPGSpares = new SparesAccDb();
        private SDFDB objSDFDB = new SDFDB();
        private FUSESDB objFUSESDB = new FUSESDB();
        private ChangeoverDB objChangeoverDB = new ChangeoverDB();
        private DatabaseSqlLite.PowergearDB.ACBDB.ACBDataAccDB objACBDataAccDB = new DatabaseSqlLite.PowergearDB.ACBDB.ACBDataAccDB();
        private DatabaseSqlLite.PowergearDB.ACBDB.ACBDataBreakerDB objACBDataBreakerDB = new DatabaseSqlLite.PowergearDB.ACBDB.ACBDataBreakerDB();
        private DatabaseSqlLite.PowergearDB.MCCBDB.MCCBAccDB objMCCBAccDB = new DatabaseSqlLite.PowergearDB.MCCBDB.MCCBAccDB();
        private PGMCCBDB objPGMCCBDB = new PGMCCBDB();


        private DPMPricingAppDB objDPMPricingAppDB = new DPMPricingAppDB();


        private Relays_PRSqlDB objRelays_PRSqlDB = new Relays_PRSqlDB();


        private MPCBDB objMPCBDB = new MPCBDB();
        private ControlGear_AccSql objControlGear_AccSql = new ControlGear_AccSql();
        private ControlGear_MPCBAccSql objControlGear_MPCBAccSql = new ControlGear_MPCBAccSql();
        private ControlGear_SparesSql objControlGear_SparesSql = new ControlGear_SparesSql();

        private MS_ISDB objMS_ISDB = new MS_ISDB();
        private OLR_RelayDB objOLR_RelayDB = new OLR_RelayDB();
        private PowerContactorsDB objPowerContactorsDB = new PowerContactorsDB();
        private ControlContactorsDB objControlContactorsDB = new ControlContactorsDB();


        private BuzzerSqlDb objBuzzerSqlDb = new BuzzerSqlDb();
        private ContactBlockSqlDB OBJContactBlockSqlDB = new ContactBlockSqlDB();
        private HoursMeterSqlDB OBJHoursMeterSqlDB = new HoursMeterSqlDB();
        private LEDIntegratorSqlDB OBJLEDIntegratorSqlDB = new LEDIntegratorSqlDB();
        private LEDHolderSqlDB OBJLEDHolderSqlDB = new LEDHolderSqlDB();
        private ActuatorDB objActuatorDB = new ActuatorDB();
        private IngegralDB objIngegralDB = new IngegralDB();
        private PushButtonStationSqlDB objPushButtonStationSqlDB = new PushButtonStationSqlDB();
        private CurrentMonitroingDB objCurrentMonitroingDB = new CurrentMonitroingDB();
        private ELRCBCT_DB objELRCBCT_DB = new ELRCBCT_DB();
        private FrequencyAndTempratureDB objFrequencyAndTempratureDB = new FrequencyAndTempratureDB();
        private VoltageMonitoringDB objVoltageMonitoringDB = new VoltageMonitoringDB();
        private PannelAcc_EM1000DB objPannelAcc_EM1000DB = new PannelAcc_EM1000DB();
        private PannelAcc_TimersDB objPannelAcc_TimersDB = new PannelAcc_TimersDB();
        private TimeSwitchesSqlDB objTimeSwitchesSqlDB = new TimeSwitchesSqlDB();
        private RS_ACRotrayDB objRS_ACRotrayDB = new RS_ACRotrayDB();
        private CableDuctsSqlDB objCableDuctsSqlDB = new CableDuctsSqlDB();
        private RS_DCRotaryDB objRS_DCRotaryDB = new RS_DCRotaryDB();
        private LensCapDB objLensCapDB = new LensCapDB();
        private MetalPlateDB objMetalPlateDB = new MetalPlateDB();
        private MiscellaneousDB objMiscellaneousDB = new MiscellaneousDB();
        private ShroudBootActuatorsDB objShroudBootActuatorsDB = new ShroudBootActuatorsDB();

        private AcDriversDB objAcDriversDB = new AcDriversDB();
        private HMLDB objHMLDB = new HMLDB();
        private PLCDB objPLC = new PLCDB();
        private SoftStarterAccDB objSoftStarterAccDB = new SoftStarterAccDB();
        private SoftStarterDB objSoftStarterDB = new SoftStarterDB();
        private Automation_AC_DrivesSql objAutomation_AC_DrivesSql = new Automation_AC_DrivesSql();


        private AgriTimersDB ObjagriTimersDB = new AgriTimersDB();
        private CapacitorsDB objCapacitorsDB = new CapacitorsDB();
        private CommunicationDeviceDB objCommunicationDeviceDB = new CommunicationDeviceDB();
        private FlatCableDB objFlatCableDB = new FlatCableDB();
        private Phase1DB objPhase1DB = new Phase1DB();
        private Phase3DB objPhase3DB = new Phase3DB();
        private SCPDDB objSCPDDB = new SCPDDB();
        private WaterLevelDB objWaterLevelDB = new WaterLevelDB();
        private SparesDB objSparesDB = new SparesDB();
        private SPPRDB objSPPRDB = new SPPRDB();
        /// <summary>
        /// Response lists for reactors, harmonic filters, relays, TSM and contactors; they start
        /// empty, and nothing in this page's shown methods fills them.
        /// </summary>
        private List<GarsaNia.Model.Reactor> lstReactorResponse = new List<GarsaNia.Model.Reactor>();
        private List<CyleRa.Model.AHF> lstAHFResponse = new List<CyleRa.Model.AHF>();

        private List<CyleRa.Model.APFC_Relay> lstAPFC_RelayResponse = new List<CyleRa.Model.APFC_Relay>();
        private List<CyleRa.Model.TSM> lstTSMResponse = new List<CyleRa.Model.TSM>();
        private List<CyleRa.Model.CapacitorDutyContactor> lstCapacitorDutyContactorResponse = new List<CyleRa.Model.CapacitorDutyContactor>();

        private TSMDB objTSMDB = new TSMDB();
        private AHFDB objAHFDB = new AHFDB();
        private CapacitorDutyContactorDB objCapacitorDutyContactorDB = new CapacitorDutyContactorDB();
        private ReactorDB objReactorDB = new ReactorDB();
        private CapacitorDB objCapacitorDB = new CapacitorDB();
        private APFCRelayDB objAPFCRelayDB = new APFCRelayDB();
        private AccessoriesDB objAccessoriesDB = new AccessoriesDB();
        private List<CyleRa.Model.Capacitors> lstCapacitors = new List<CyleRa.Model.Capacitors>();
        private ACCLDB objACCLDB = new ACCLDB();
        private CommSolutionsDB objCommSolutionsDB = new CommSolutionsDB();
        private COSwitchesDB objCOSwitchesDB = new COSwitchesDB();
        private FDP_MCCBDB objFDP_MCCBDB = new FDP_MCCBDB();
        private IndicatingLampsDB objIndicatingLampsDB = new IndicatingLampsDB();
        private IsolatorsDB objIsolatorsDB = new IsolatorsDB();
        private LoosePnSDB objLoosePnSDB = new LoosePnSDB();
        private MCBDB objMCBDB = new MCBDB();
        private ModularContactorDB objModularContactorDB = new ModularContactorDB();
        private RCBODB objRCBODB = new RCBODB();
        private RCCBDB objRCCBDB = new RCCBDB();
        /// <summary>
        /// Catalogue number of the last tapped cart image, set by AddtoCart_Tapped.
        /// </summary>
        public string CATNO = string.Empty;

        private LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new LBS_ACRotarySqlDB();
        private SPDDB objSPDDB = new SPDDB();
        private TimeSwitchesDB objTimeSwitchesDB = new TimeSwitchesDB();
        private DBAccessoriesDB objDBAccessoriesDB = new DBAccessoriesDB();
        private DBDistributionBoards objDBDistributionBoards = new DBDistributionBoards();
        private SMBDClassDB objSMBDClassDB = new SMBDClassDB();
        private SMDBAccessoriesDB objSMDBAccessoriesDB = new SMDBAccessoriesDB();
        private WireAccessoriesSqlDB objWireAccessoriesSqlDB = new WireAccessoriesSqlDB();

        /// <summary>
        /// Scratch cart objects and lists, and the accessor for the saved cart table.
        /// </summary>
        Cart objCartTemp = new Cart();
        List<Cart> lstCartTemp = new List<Cart>();
        private CartDB objCartDB = new CartDB();
        List<Cart> lstcart = new List<Cart>();
        /// <summary>
        /// Source of the keyword rows that the keyword search filters in memory.
        /// </summary>
        public KeywordSearchDB objKeywordSearchDB = new KeywordSearchDB();
        /// <summary>
        /// Helpers for checking the connection and calling the pricing web service.
        /// </summary>
        public CheckInternetConnection objCheckInternetConnection = new CheckInternetConnection();
        private PQSWebServiceCall objPQSWebServiceCall = new PQSWebServiceCall();
        private PriceList_ProductSelectionDB objPriceList_ProductSelectionDB = new PriceList_ProductSelectionDB();
        private ObservableCollection<PriceListProduct_SelectionModel> objPriceListProduct_SelectionModel = new ObservableCollection<PriceListProduct_SelectionModel>();

        /// <summary>
        /// Supply the sub-family and sub-family-child images that keyword tiles fall back between.
        /// </summary>
        private SubProductFamilyDB objSubProductFamily=new SubProductFamilyDB();
        private SubFamilyChildTableDB objSubFamilyChildTableDB = new SubFamilyChildTableDB();
        /// <summary>
        /// Distinct project and section ids from the price-list selections;
        /// FillingProjectAndSelection merges them into the name lists below.
        /// </summary>
        private List<string> listProject;
        private List<string> listSelection;
        /// <summary>
        /// Names offered as suggestions by FillNameList: cart names first, then price-list ids not
        /// already present.
        /// </summary>
        private List<string> lstStrProjectName;
        private List<string> lstStrSectionName;
        /// <summary>
        /// Keyword rows read once in the constructor, so each keystroke filters memory instead of
        /// querying again.
        /// </summary>
        private List<KeywordSearchModel> lstKeywordSearchModel;
        private ObservableCollection<SearchModel> objAllListItems;
        private ObservableCollection<SearchModel> objNotNullListItems;
        // The CATNO row whose add-to-cart image was tapped last; btnokayAddtoCart_Clicked stores it.
        private SearchModel FilteredSearchModel;
        /// <summary>
        /// Discount typed in the popup, set by xDiscount_TextChanged; it is 0 when the entry is
        /// empty or cannot be parsed.
        /// </summary>
        public decimal discountValue = new decimal();
        /// <summary>
        /// Builds the page, sizes its parts from the screen, loads the keyword and sync lists,
        /// fills the name lists and then loads the search data.
        /// </summary>
        public SearchProducts()
        {
            InitializeComponent();
            // Pixels divided by density give device-independent units. For example, a 1080 by 2340
            // pixel screen at density 3 gives width 360 and height 780.
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
             double width = (mainDisplayInfo.Width / mainDisplayInfo.Density);
             double height = (mainDisplayInfo.Height / mainDisplayInfo.Density);
            xTotalCount.WidthRequest = width;
            // The small popup is sized from the screen height on both axes. At height 780 it is
            // 390 wide and 117 high.
            AbsoluteLay.WidthRequest = height * 0.5;
            FramePopup.WidthRequest = height * 0.5;
            AbsoluteLay.HeightRequest = height * 0.15;
            FramePopup.HeightRequest = height * 0.15;

            // At 360 by 780 the cart popup is 288 wide and 468 high.
            FramePopupCart.WidthRequest = width * 0.8;
            FramePopupCart.HeightRequest = height * 0.6;

            // The search bar and filter icon split the width 80 to 20, for example 288 and 72.
            xSearchBarProducts.WidthRequest = width * 0.8;
            xFilterIcon.WidthRequest = width * 0.2;

            // The main grid starts disabled; nothing in this constructor enables it again.
            MainGrid.IsEnabled = false;

            lstKeywordSearchModel = new List<KeywordSearchModel>();
            lstSyncDataFromDBModel = new List<SyncDataFromDBModel>();

            lstKeywordSearchModel = objKeywordSearchDB.GetKeywordSearchModelList().ToList();
            lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();

            // Project and section names are filled before the data loads, so the suggestion lists
            // are ready when the popup first opens.
            FillingProjectAndSelection();
            loadingData();

            
        }

        /// <summary>
        /// Builds the suggestion lists for the cart popup from two sources: names already used in
        /// saved carts, and project and section ids from the price-list selection table.
        /// </summary>
        public void FillingProjectAndSelection()
        {
            List<Cart> lstSelectedProjectName = new List<Cart>();
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            double width = (mainDisplayInfo.Width / mainDisplayInfo.Density);
            double height = (mainDisplayInfo.Height / mainDisplayInfo.Density);
            ObservableCollection<Cart> lstCart = new ObservableCollection<Cart>();

            // The selection rows are kept in a field as well as being used for the two id lists.
            objPriceListProduct_SelectionModel = objPriceList_ProductSelectionDB.GetPriceList_ProductSelectionlist();
            listProject= objPriceListProduct_SelectionModel.Select(d => d.IdProjectName).Distinct().ToList();
            listSelection= objPriceListProduct_SelectionModel.Select(d => d.IdSectionName).Distinct().ToList();


            // The cart table is read once for project names and once more for section names.
            lstStrProjectName = objCartDB.GetCartlist().Select(s => s.ProjectName).Distinct().ToList();
            lstStrSectionName = objCartDB.GetCartlist().Select(s => s.SectionName).Distinct().ToList();

            // The price-list ids are appended and the duplicates removed. For example, carts
            // ["P1","P2"] plus selections ["P2","P3"] give P1, P2 and P3, each once.
            lstStrProjectName.AddRange(listProject);
            lstStrProjectName= lstStrProjectName.Distinct().ToList();
            lstStrSectionName.AddRange(listSelection);
            lstStrSectionName = lstStrSectionName.Distinct().ToList();
        }

        /// <summary>
        /// Loads the page's search data through GetAllData.
        /// </summary>
        public void loadingData()
        {
            GetAllData();
        }

        /// <summary>
        /// Narrows the list of the chosen search type to the typed text: CATNO rows whose catalogue
        /// number contains it (ignoring case), or one tile per keyword that matches it.
        /// </summary>
        private void xSearchBarProducts_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The chosen search type decides the branch; any other value leaves both lists
                // unchanged.
                string strSearchType = Convert.ToString(xSelectsearchType.SelectedItem);
                if (strSearchType == "Search by CATNO")
                {
                    // Rows with no catalogue number are skipped. Matching is a substring test on
                    // lower-cased text, so typing "ab" finds "XAB12".
                    lstSearchModel = new ObservableCollection<SearchModel>(lstSearchToAdd.Where(s => s.CATNO != null && s.CATNO.ToLower().Contains(xSearchBarProducts.Text.ToLower())));
                    SearchListitems.ItemsSource = lstSearchModel;
                    xTotalCount.Text = "Total Items: " + lstSearchModel.Count.ToString();
                }
                else if (strSearchType == "Search by Keyword")
                {
                    // A tile is named by the deepest catalogue level its keyword names, the name
                    // OnPQImageTap_Tapped opens the selection page by.
                    List<CatalogueView> lstTiles = lstKeywordSearchModel.Where(IsKeywordMatch).Select(k => new CatalogueView
                    {
                        FamilyName = k.Family, SubFamilyName = k.SubFamily, ItemName = k.SubFamilyChild ?? k.SubFamily,
                        ItemImageURL = objSubFamilyChildTableDB.GetSubFamilyChildTableList().FirstOrDefault(c => c.SubFamilyChildName == k.SubFamilyChild)?.SubFamilyChildImagURLInByte
                            ?? objSubProductFamily.GetProductSubFamilyList().FirstOrDefault(c => c.SubFamilyName == k.SubFamily)?.SubFamilyImagURLInByte,
                        ExtFrameHeight = Convert.ToString(ScreenHeight * .23), MidFrameSize = Convert.ToString(ScreenHeight * .23 * .7), InternalFrameWidth = Convert.ToString(ScreenWidth * .28)
                    }).ToList();
                    // The tiles go to the flow list, not to the CATNO list view, so each search
                    // type fills its own control.
                    FlowListviewList.FlowItemsSource = lstTiles;
                    // The count shows the number of tiles, one per matching keyword row.
                    xTotalCount.Text = "Total Items: " + lstTiles.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any failure while filtering is logged instead of being rethrown, so typing never
                // closes the page.
                var strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Opens the add-to-cart popup for the row whose catalogue number the tap carries.
        /// </summary>
        private void AddtoCart_Tapped(object sender, EventArgs e)
        {
            // The tap parameter carries the row's catalogue number. The first row with that number
            // is the one kept, and if no row matches it stays null.
            CATNO = Convert.ToString(((TappedEventArgs)e).Parameter);
            FilteredSearchModel = lstSearchToAdd.FirstOrDefault(s => s.CATNO == CATNO);
            AbsoluteLayPopup.IsVisible = true;
            FramePopupCart.IsVisible = true;
            // Disabling the grid and dropping its opacity to 0.1 stops taps on the rows behind the
            // popup while it is open.
            MainGrid.IsEnabled = false;
            MainGrid.Opacity = 0.1;
        }

        /// <summary>
        /// Project and section entries share one suggestion routine and differ only in their list,
        /// view and error label.
        /// </summary>
        private void ProjectSelectEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            FillNameList(ProjectSelectEntry, lstStrProjectName, ProjectNameList, errorProjectSelectEntry);
        }

        private void SelectSectionEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            FillNameList(SelectSectionEntry, lstStrSectionName, SectionNameList, errorSelectionSelectEntry);
        }

        /// <summary>
        /// Suggests the known names that contain the typed text, ignoring case. An exact match
        /// changes nothing, so a chosen suggestion does not open the list again; empty text shows
        /// the error label.
        /// </summary>
        private void FillNameList(Entry entry, List<string> lstNames, ListView nameList, Label errorLabel)
        {
            // An exact match returns early. When a suggestion is tapped, its text is set into the
            // entry, which fires this handler again, and the early return keeps the list hidden.
            if (lstNames == null || lstNames.Any(s => s.ToLower().Equals(entry.Text.ToLower())))
            {
                return;
            }
            // Empty text is contained in every name, so all names become the source but stay
            // hidden, because visibility also needs non-empty text.
            List<string> lstMatches = lstNames.Where(s => s.ToLower().Contains(entry.Text.ToLower())).ToList();
            nameList.ItemsSource = lstMatches;
            // For example, names ["Plant A","Plant B"] with "plant" typed show both names; with
            // "plant a" typed the early return applies instead.
            nameList.IsVisible = lstMatches.Count > 0 && entry.Text != "";
            errorLabel.IsVisible = entry.Text == "";
        }

        private void ProjectNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the text here starts the exact-match path in FillNameList.
            ProjectSelectEntry.Text = e.Item.ToString();
            ProjectNameList.IsVisible = false;
        }

        private void SectionNameList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            SelectSectionEntry.Text = e.Item.ToString();
            SectionNameList.IsVisible = false;
        }

        private void StepperQty_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The label mirrors the stepper value as text, for example 3 shows "3".
            QuantityLabel.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// A discount from 0 up to, not including, 100 is accepted; anything else shows the error
        /// label. Empty text means no discount.
        /// </summary>
        private void xDiscount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The value is reset first, so empty text, which skips parsing, leaves a discount of
            // 0.
            discountValue = 0;
            // For "12.5" the value is 12.5 and the label is hidden. For "150" the value is 150 and
            // the label is shown. For "abc" the failed parse sets 0 and the label is shown.
            errorDiscountLabel.IsVisible = !string.IsNullOrEmpty(xDiscount.Text) && (!decimal.TryParse(xDiscount.Text, out discountValue) || discountValue < 0 || discountValue >= 100);
        }

        /// <summary>
        /// A project or section name row: the name in bold on a white stack.
        /// </summary>
        private class ProjectNameCellTemplate
        {
            /// <summary>
            /// The page that owns this template.
            /// </summary>
            internal SearchProducts root;
            /// <summary>
            /// Makes a new cell on each call, so every row gets its own label.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var nameLabel = new Label { TextColor = Color.Black, FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
                // Binding to "." shows the item itself, which is the plain name string.
                nameLabel.SetBinding(Label.TextProperty, ".");
                return new ViewCell { View = new StackLayout { BackgroundColor = Color.White, Margin = new Thickness(5), Padding = new Thickness(10), Children = { nameLabel } } };
            }
        }

        /// <summary>
        /// Section rows use the same look as project rows, because this class adds nothing.
        /// </summary>
        private class SectionNameCellTemplate : ProjectNameCellTemplate
        {
        }
    }
}
