/*
 * Downloads each panel-accessory catalogue from a REST controller and replaces the matching local
 * SQLite table with the result. Every public method repeats one pattern: set the shared
 * ApiControllerName field, await ConsumeRestAPIs<T>.GetAsync with it, and, only if the list is
 * non-null and non-empty, call the table's Delete method and then Add each item in turn. Items
 * whose IsMRPShown is false have their MRP overwritten with a fixed notice before they are stored.
 * Each method returns true after a full write and false on an empty or null response or on any
 * exception, so callers can run them in any order, one category at a time.
 */
using CyleRa.CommonUtlity;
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
using CyleRa.Model.PannelAcc_Model.Accessories;
using CyleRa.Model.PannelAcc_Model.Buzzer;
using CyleRa.Model.PannelAcc_Model.CableDucts;
using CyleRa.Model.PannelAcc_Model.ContactBlock;
using CyleRa.Model.PannelAcc_Model.HourMeter;
using CyleRa.Model.PannelAcc_Model.Indicatinglamps;
using CyleRa.Model.PannelAcc_Model.LEDHolders;
using CyleRa.Model.PannelAcc_Model.LoadSwitchesModel;
using CyleRa.Model.PannelAcc_Model.PushButtons;
using CyleRa.Model.PannelAcc_Model.PushButtonStation;
using CyleRa.Model.PannelAcc_Model.RotratSwitches;
using CyleRa.Model.PannelAcc_Model.SupplyMonitorsModel;
using CyleRa.Model.PannelAcc_Model.TimeSwitches;
using CyleRa.Model.PannelAcc_Model.Timers;
using System;
using System.Threading.Tasks;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// Holds one refresh method per accessory category; the methods share no state except
    /// ApiControllerName and do not call each other, so each can be invoked on its own.
    /// </summary>
    public class PanelAccWebServiceCall
    {
        #region Fields
        /// <summary>
        /// Overwritten at the start of every refresh with that category's controller name, so after
        /// a call it holds the last name used; its value is read into the GetAsync argument before
        /// the await, so a later overwrite does not change a request already sent.
        /// </summary>
        private string ApiControllerName = string.Empty;
        #endregion

        #region Constructors
        #endregion

        #region #Methods

        /// <summary>
        /// Refreshes the lens-cap table: fetch, guard against a null or empty result, delete, then
        /// add every fetched item. The later methods follow these same steps with their own
        /// controller, model and table.
        /// </summary>
        public async Task<bool> GetAllLenscapList()
        {
            // The try covers the fetch and every database call, and the catch below swallows
            // whatever they throw, so a failure anywhere ends in the final return false rather
            // than an exception for the caller.
            try
            {
                var lensCaplist = new System.Collections.Generic.List<LensCapModel>();
                LensCapDB objLensCapDB = new LensCapDB();
                var objReq = new ConsumeRestAPIs<LensCapModel>();
                ApiControllerName = "LensCapApi";
                // GetAsync is static, so the ConsumeRestAPIs instance built just above takes no
                // part in the request; the empty list from the first line is simply replaced by
                // whatever this call returns.
                lensCaplist = await ConsumeRestAPIs<LensCapModel>.GetAsync(ApiControllerName);
                // Guarding on both null and Count > 0 keeps the stored rows intact when the
                // service sends nothing, because the delete below is only reached with data in
                // hand.
                if (lensCaplist != null && lensCaplist.Count > 0)
                {
                    // Delete runs once and before the first Add, so the rows written in the loop
                    // are the ones left behind.
                    objLensCapDB.DeleteLensCapModel();
                    foreach (var i in lensCaplist)
                    {
                        // Only an explicit false triggers the rewrite; items with IsMRPShown true
                        // keep the MRP value the service sent.
                        if (i.IsMRPShown == false)
                        {
                            // The notice is written onto the fetched object itself, so the table
                            // stores the notice rather than the price for these items.
                            i.MRP = "MRP is Available On Request";
                        }

                        objLensCapDB.AddLensCapModel(i);
                    }
                    // True is reached only after every item has been added; with two fetched
                    // items, both Add calls must finish first.
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            // Reached when the response was null or empty, or when an exception was swallowed by
            // the catch above.
            return false;
        }

        /// <summary>
        /// Refreshes load-break switches, although the controller name and table class both carry
        /// LBS_ACRotary.
        /// </summary>
        public async Task<bool> GetAllLoadBreakSwitchesList()
        {
            try
            {
                var LoadBreakSwitchlist = new System.Collections.Generic.List<PanelAcc_LoadSwitch>();
                LBS_ACRotarySqlDB objLBS_ACRotarySqlDB = new LBS_ACRotarySqlDB();
                var objReq = new ConsumeRestAPIs<PanelAcc_LoadSwitch>();
                // The controller is named LBS_ACRotaryApi here, not after the method, and this
                // string is exactly what GetAsync receives.
                ApiControllerName = "LBS_ACRotaryApi";
                LoadBreakSwitchlist = await ConsumeRestAPIs<PanelAcc_LoadSwitch>.GetAsync(ApiControllerName);
                if (LoadBreakSwitchlist != null && LoadBreakSwitchlist.Count > 0)
                {
                    // If an Add in the loop throws after this delete, the catch returns false and
                    // the table keeps only the rows added before the failure.
                    objLBS_ACRotarySqlDB.DeletePanelAcc_LoadSwitch();
                    foreach (var i in LoadBreakSwitchlist)
                    {
                        // Example: a fetched switch with IsMRPShown false and any MRP is stored
                        // with MRP set to the notice; every other field is passed on unchanged.
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objLBS_ACRotarySqlDB.AddPanelAcc_LoadSwitch(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Refreshes metal plates; unlike its neighbours it builds no ConsumeRestAPIs instance, and
        /// the fetch works the same because GetAsync is called on the type.
        /// </summary>
        public async Task<bool> GetAllMetalPlateList()
        {
            try
            {
                var MetalPlteList = new System.Collections.Generic.List<MetalPlateModel>();
                MetalPlateDB objMetalPlateDB = new MetalPlateDB();
                ApiControllerName = "MetalPlateApi";
                // The awaited list replaces the pre-built empty one; a null result is possible
                // here, which is why the null check comes next.
                MetalPlteList = await ConsumeRestAPIs<MetalPlateModel>.GetAsync(ApiControllerName);
                if (MetalPlteList != null && MetalPlteList.Count > 0)
                {
                    // Ordering matters: deleting after the loop would remove the plates just
                    // added.
                    objMetalPlateDB.DeleteMetalPlateModel();
                    foreach (var i in MetalPlteList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objMetalPlateDB.AddMetalPlateModel(i);
                    }
                    // Returning true signals that at least one plate was written, since Count was
                    // above zero.
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes the miscellaneous table; the method name keeps its own spelling while the
        /// controller and classes say Miscellaneous.
        /// </summary>
        public async Task<bool> GetAllMicelionusList()
        {
            try
            {
                var Micelionuslist = new System.Collections.Generic.List<MiscellaneousModel>();
                MiscellaneousDB objMiscellaneousDB = new MiscellaneousDB();
                var objReq = new ConsumeRestAPIs<MiscellaneousModel>();
                ApiControllerName = "MiscellaneousApi";
                // Example: a response of three items where only the second has IsMRPShown false
                // gives three stored rows, the second carrying the notice as its MRP.
                Micelionuslist = await ConsumeRestAPIs<MiscellaneousModel>.GetAsync(ApiControllerName);
                if (Micelionuslist != null && Micelionuslist.Count > 0)
                {
                    // Runs only for that non-empty response; an empty one skips straight to return
                    // false with the old rows untouched.
                    objMiscellaneousDB.DeleteMiscellaneousModel();
                    foreach (var i in Micelionuslist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objMiscellaneousDB.AddMiscellaneousModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Refreshes shroud and boot items into the ShroudBootActuatorsDB table.
        /// </summary>
        public async Task<bool> GetAllShroudBootList()
        {
            try
            {
                var ShroudBootlist = new System.Collections.Generic.List<ShroudBootModel>();
                var objReq = new ConsumeRestAPIs<ShroudBootModel>();
                ShroudBootActuatorsDB objShroudBootActuatorsDB = new ShroudBootActuatorsDB();
                // The controller name is spelled ShroundBootApi and is sent as written, so the
                // request goes to that controller name.
                ApiControllerName = "ShroundBootApi";
                ShroudBootlist = await ConsumeRestAPIs<ShroudBootModel>.GetAsync(ApiControllerName);
                if (ShroudBootlist != null && ShroudBootlist.Count > 0)
                {
                    // The delete is called on the actuators table class, after the non-empty
                    // check, before any Add.
                    objShroudBootActuatorsDB.DeleteShroudBootModel();
                    foreach (var i in ShroudBootlist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objShroudBootActuatorsDB.AddShroudBootModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Refreshes buzzers; the result variable is named BuzzerlistLED but holds BuzzerModel
        /// items from BuzzerApi.
        /// </summary>
        public async Task<bool> GetAllPanelBuzzerList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<BuzzerModel>();
                BuzzerSqlDb objBuzzerSqlDb = new BuzzerSqlDb();
                var BuzzerlistLED = new System.Collections.Generic.List<BuzzerModel>();
                ApiControllerName = "BuzzerApi";
                BuzzerlistLED = await ConsumeRestAPIs<BuzzerModel>.GetAsync(ApiControllerName);
                // A null result and an empty list are treated alike: neither deletes nor adds, and
                // both lead to false.
                if (BuzzerlistLED != null && BuzzerlistLED.Count > 0)
                {
                    objBuzzerSqlDb.DeleteBuzzerModel();
                    foreach (var i in BuzzerlistLED)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // Each buzzer is added one at a time in response order, after any MRP
                        // rewrite.
                        objBuzzerSqlDb.AddBuzzerModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes contact blocks from ContactBlockApi into ContactBlockSqlDB.
        /// </summary>
        public async Task<bool> GetAllContactBlockList()
        {
            try
            {
                var contactBlockList = new System.Collections.Generic.List<ContactBlockModel>();
                ContactBlockSqlDB OBJContactBlockSqlDB = new ContactBlockSqlDB();
                var objReq = new ConsumeRestAPIs<ContactBlockModel>();
                ApiControllerName = "ContactBlockApi";
                contactBlockList = await ConsumeRestAPIs<ContactBlockModel>.GetAsync(ApiControllerName);
                // The delete below depends on this check; without it an empty reply would leave
                // the table with no contact blocks.
                if (contactBlockList != null && contactBlockList.Count > 0)
                {
                    OBJContactBlockSqlDB.DeleteContactBlockModel();
                    foreach (var i in contactBlockList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // An exception from any single Add ends the loop; the catch then yields
                        // false even though earlier blocks are stored.
                        OBJContactBlockSqlDB.AddContactBlockModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes hour meters; the locals are declared with explicit types here, but the steps
        /// and return values match the other refreshes.
        /// </summary>
        public async Task<bool> GetAllHourMeterList()
        {
            try
            {
                ConsumeRestAPIs<HourMeterModel> objReq = new ConsumeRestAPIs<HourMeterModel>();
                System.Collections.Generic.List<HourMeterModel> HourmeterList = new System.Collections.Generic.List<HourMeterModel>();
                HoursMeterSqlDB OBJHoursMeterSqlDB = new HoursMeterSqlDB();
                ApiControllerName = "HourMeterApi";
                // The static call on ConsumeRestAPIs<HourMeterModel> decides the item type, which
                // must match what HoursMeterSqlDB.AddHourMeterModel accepts.
                HourmeterList = await ConsumeRestAPIs<HourMeterModel>.GetAsync(ApiControllerName);
                if (HourmeterList != null && HourmeterList.Count > 0)
                {
                    OBJHoursMeterSqlDB.DeleteHourMeterModel();
                    // The loop variable is typed HourMeterModel explicitly, the same type GetAsync
                    // returns, so no conversion happens.
                    foreach (HourMeterModel i in HourmeterList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        OBJHoursMeterSqlDB.AddHourMeterModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes LED integrators; the model class is named LEDIntrigatorModel and the table
        /// class LEDIntegratorSqlDB.
        /// </summary>
        public async Task<bool> GetAllLEDIntegratorList()
        {
            try
            {
                var LEDIntegratorList = new System.Collections.Generic.List<LEDIntrigatorModel>();
                LEDIntegratorSqlDB OBJLEDIntegratorSqlDB = new LEDIntegratorSqlDB();
                var objReq = new ConsumeRestAPIs<LEDIntrigatorModel>();
                ApiControllerName = "LEDIntegratorApi";
                LEDIntegratorList = await ConsumeRestAPIs<LEDIntrigatorModel>.GetAsync(ApiControllerName);
                if (LEDIntegratorList != null && LEDIntegratorList.Count > 0)
                {
                    // Called only when at least one integrator was returned, so a failed or empty
                    // fetch leaves the earlier integrators stored.
                    OBJLEDIntegratorSqlDB.DeleteLEDIntegratorModel();
                    foreach (var i in LEDIntegratorList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        OBJLEDIntegratorSqlDB.AddLEDIntegratorModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Refreshes LED holders; its controller name is LEDHolders, with no Api suffix, and is
        /// passed to GetAsync as is.
        /// </summary>
        public async Task<bool> GetAllLEDHolderList()
        {
            try
            {
                var LEDHolderslist = new System.Collections.Generic.List<LEDHoldersModel>();
                LEDHolderSqlDB OBJLEDHolderSqlDB = new LEDHolderSqlDB();
                var objReq = new ConsumeRestAPIs<LEDHoldersModel>();
                ApiControllerName = "LEDHolders";
                LEDHolderslist = await ConsumeRestAPIs<LEDHoldersModel>.GetAsync(ApiControllerName);
                if (LEDHolderslist != null && LEDHolderslist.Count > 0)
                {
                    // Delete and Add here use the plural LEDHoldersModel names of LEDHolderSqlDB.
                    OBJLEDHolderSqlDB.DeleteLEDHoldersModel();
                    foreach (var i in LEDHolderslist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // The MRP rewrite above has already run when the holder reaches this call.
                        OBJLEDHolderSqlDB.AddLEDHoldersModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes push-button stations; its table methods are DeletePushButtonStations and
        /// AddPushButtonStations rather than the Model-suffixed names used elsewhere.
        /// </summary>
        public async Task<bool> GetAllPushButtonStationList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<PushButtonStationModel>();
                var PushButtonStationlist = new System.Collections.Generic.List<PushButtonStationModel>();
                PushButtonStationSqlDB objPushButtonStationSqlDB = new PushButtonStationSqlDB();
                ApiControllerName = "PushButtonStationApi";
                PushButtonStationlist = await ConsumeRestAPIs<PushButtonStationModel>.GetAsync(ApiControllerName);
                // Non-empty responses only; with zero stations the stored stations are kept and
                // false is returned.
                if (PushButtonStationlist != null && PushButtonStationlist.Count > 0)
                {
                    objPushButtonStationSqlDB.DeletePushButtonStations();
                    foreach (var i in PushButtonStationlist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objPushButtonStationSqlDB.AddPushButtonStations(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes actuators from the AccuatorAndPbsApi controller into ActuatorDB.
        /// </summary>
        public async Task<bool> GetAllAcuatorsList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<ActuatorsModel>();
                var acuatorslist = new System.Collections.Generic.List<ActuatorsModel>();
                ActuatorDB objActuatorDB = new ActuatorDB();
                ApiControllerName = "AccuatorAndPbsApi";
                acuatorslist = await ConsumeRestAPIs<ActuatorsModel>.GetAsync(ApiControllerName);
                if (acuatorslist != null && acuatorslist.Count > 0)
                {
                    // Runs once before the loop; a throw from here is caught like any other and
                    // also gives false.
                    objActuatorDB.DeleteActuators();
                    foreach (var i in acuatorslist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // Example: five actuators fetched means five AddActuators calls before
                        // true is returned.
                        objActuatorDB.AddActuators(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Replace-all refresh for the integral category.
        /// </summary>
        public async Task<bool> GetAllIntegralList()
        {
            // The fetch and writes sit in one try, so the swallowing catch below covers the delete
            // as well as each add.
            try
            {
                var objReq = new ConsumeRestAPIs<IntegralModel>();
                var IntegralList = new System.Collections.Generic.List<IntegralModel>();
                IngegralDB objIngegralDB = new IngegralDB();
                // The controller name is spelled IntergralApi and the table class IngegralDB; both
                // are used as written.
                ApiControllerName = "IntergralApi";
                IntegralList = await ConsumeRestAPIs<IntegralModel>.GetAsync(ApiControllerName);
                if (IntegralList != null && IntegralList.Count > 0)
                {
                    objIngegralDB.DeleteIntegralModel();
                    foreach (var i in IntegralList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objIngegralDB.AddIntegralModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Refreshes AC rotary switches from RS_ACRotaryApi into RS_ACRotrayDB.
        /// </summary>
        public async Task<bool> GetAllACRotaryList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<RS_ACRotaryModel>();
                var RS_ACrotaryList = new System.Collections.Generic.List<RS_ACRotaryModel>();
                RS_ACRotrayDB objRC_ACRotrayDB = new RS_ACRotrayDB();
                ApiControllerName = "RS_ACRotaryApi";
                // The awaited result decides everything that follows: null or empty gives false,
                // anything else rewrites the table.
                RS_ACrotaryList = await ConsumeRestAPIs<RS_ACRotaryModel>.GetAsync(ApiControllerName);
                if (RS_ACrotaryList != null && RS_ACrotaryList.Count > 0)
                {
                    objRC_ACRotrayDB.DeleteRS_ACRotaryModel();
                    foreach (var i in RS_ACrotaryList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // The DB variable is named objRC_ACRotrayDB, but it is the RS_ACRotrayDB
                        // instance built above.
                        objRC_ACRotrayDB.AddRS_ACRotaryModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes DC rotary switches; it mirrors the AC rotary method with RS_DC model,
        /// controller and table names.
        /// </summary>
        public async Task<bool> GetAllDCRotaryList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<RS_DCRotaryModel>();
                var DCRotaryList = new System.Collections.Generic.List<RS_DCRotaryModel>();
                RS_DCRotaryDB objRS_DCRotaryDB = new RS_DCRotaryDB();
                ApiControllerName = "RS_DCRotaryApi";
                DCRotaryList = await ConsumeRestAPIs<RS_DCRotaryModel>.GetAsync(ApiControllerName);
                if (DCRotaryList != null && DCRotaryList.Count > 0)
                {
                    // The DC table is cleared only here, independently of the AC table handled by
                    // the previous method.
                    objRS_DCRotaryDB.DeleteRS_DCRotaryModel();
                    foreach (var i in DCRotaryList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objRS_DCRotaryDB.AddRS_DCRotaryModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes current-monitoring items from CurrentMonitorApi into CurrentMonitroingDB.
        /// </summary>
        public async Task<bool> GetAllCurrentMonitoringList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<CurrentMonitoringModel>();
                var CurrentMonitoringlist = new System.Collections.Generic.List<CurrentMonitoringModel>();
                CurrentMonitroingDB objCurrentMonitroingDB = new CurrentMonitroingDB();
                ApiControllerName = "CurrentMonitorApi";
                CurrentMonitoringlist = await ConsumeRestAPIs<CurrentMonitoringModel>.GetAsync(ApiControllerName);
                if (CurrentMonitoringlist != null && CurrentMonitoringlist.Count > 0)
                {
                    objCurrentMonitroingDB.DeleteCurrentMonitoring();
                    foreach (var i in CurrentMonitoringlist)
                    {
                        // The check compares with false explicitly, so only items flagged false
                        // get the notice; the rest keep their MRP as fetched.
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objCurrentMonitroingDB.AddCurrentMonitoring(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes the ELRCBCT category from ELRCBCTApi into ELRCBCT_DB.
        /// </summary>
        public async Task<bool> GetAllELRCBCTList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<ELRCBCTModel>();
                var ELRCBCTlist = new System.Collections.Generic.List<ELRCBCTModel>();
                ELRCBCT_DB objELRCBCT_DB = new ELRCBCT_DB();
                ApiControllerName = "ELRCBCTApi";
                ELRCBCTlist = await ConsumeRestAPIs<ELRCBCTModel>.GetAsync(ApiControllerName);
                if (ELRCBCTlist != null && ELRCBCTlist.Count > 0)
                {
                    // Placed after the emptiness check so that only a response with items replaces
                    // the stored ELRCBCT rows.
                    objELRCBCT_DB.DeleteELRCBCT();
                    foreach (var i in ELRCBCTlist)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objELRCBCT_DB.AddELRCBCT(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes frequency and temperature monitors; the controller name is FrequencyAPi, with
        /// that casing, and the model and table keep the Temprature spelling.
        /// </summary>
        public async Task<bool> GetAllFrequencyAndTempList()
        {
            try
            {
                var FrequencyAndTempList = new System.Collections.Generic.List<FrequencyAndTempratureModel>();
                FrequencyAndTempratureDB objFrequencyAndTempratureDB = new FrequencyAndTempratureDB();
                var objReq = new ConsumeRestAPIs<FrequencyAndTempratureModel>();
                ApiControllerName = "FrequencyAPi";
                FrequencyAndTempList = await ConsumeRestAPIs<FrequencyAndTempratureModel>.GetAsync(ApiControllerName);
                if (FrequencyAndTempList != null && FrequencyAndTempList.Count > 0)
                {
                    objFrequencyAndTempratureDB.DeleteFrequencyAndTemprature();
                    foreach (var i in FrequencyAndTempList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        // Each fetched item, rewritten or not, is handed to
                        // AddFrequencyAndTemprature in response order.
                        objFrequencyAndTempratureDB.AddFrequencyAndTemprature(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes voltage-monitoring items; the controller name VoltageMOnitorApi is sent with
        /// its mixed casing unchanged.
        /// </summary>
        public async Task<bool> GetAllVoltageMonitoringList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<VoltageMonitoringModel>();
                var VoltageMonitoringList = new System.Collections.Generic.List<VoltageMonitoringModel>();
                VoltageMonitoringDB objVoltageMonitoringDB = new VoltageMonitoringDB();
                ApiControllerName = "VoltageMOnitorApi";
                VoltageMonitoringList = await ConsumeRestAPIs<VoltageMonitoringModel>.GetAsync(ApiControllerName);
                if (VoltageMonitoringList != null && VoltageMonitoringList.Count > 0)
                {
                    // Only non-empty responses reach this delete, so voltage rows survive a failed
                    // fetch.
                    objVoltageMonitoringDB.DeleteVoltageMonitoring();
                    foreach (var i in VoltageMonitoringList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objVoltageMonitoringDB.AddVoltageMonitoring(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes cable ducts from CableDuctsApi into CableDuctsSqlDB.
        /// </summary>
        public async Task<bool> GetAllCableDuctslist()
        {
            try
            {
                var CableDuctsList = new System.Collections.Generic.List<CableDuctsModel>();
                CableDuctsSqlDB objCableDuctsSqlDB = new CableDuctsSqlDB();
                var objReq = new ConsumeRestAPIs<CableDuctsModel>();
                ApiControllerName = "CableDuctsApi";
                CableDuctsList = await ConsumeRestAPIs<CableDuctsModel>.GetAsync(ApiControllerName);
                if (CableDuctsList != null && CableDuctsList.Count > 0)
                {
                    // As in every refresh, the delete precedes the loop so each fetched duct
                    // remains stored afterwards.
                    objCableDuctsSqlDB.DeleteCableDuctsModel();
                    foreach (var i in CableDuctsList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objCableDuctsSqlDB.AddCableDuctsModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes time switches; the variable objTimeSwitchesmodel holds the whole fetched list,
        /// not a single model.
        /// </summary>
        public async Task<bool> GetAllTimeSwitchesList()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<TimeSwitchesModel>();
                var objTimeSwitchesmodel = new System.Collections.Generic.List<TimeSwitchesModel>();
                TimeSwitchesSqlDB objTimeSwitchesSqlDB = new TimeSwitchesSqlDB();
                ApiControllerName = "TimeSwitchesApi";
                objTimeSwitchesmodel = await ConsumeRestAPIs<TimeSwitchesModel>.GetAsync(ApiControllerName);
                if (objTimeSwitchesmodel != null && objTimeSwitchesmodel.Count > 0)
                {
                    // Reached only when that list has at least one time switch.
                    objTimeSwitchesSqlDB.DeleteTimeSwitchesModel();
                    foreach (var i in objTimeSwitchesmodel)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objTimeSwitchesSqlDB.AddTimeSwitchesModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes panel timers from TimersApi into PannelAcc_TimersDB.
        /// </summary>
        public async Task<bool> GetAllPanelTimerList()
        {
            try
            {
                var TimersList = new System.Collections.Generic.List<TimersModel>();
                PannelAcc_TimersDB objPannelAcc_TimersDB = new PannelAcc_TimersDB();
                var objReq = new ConsumeRestAPIs<TimersModel>();
                ApiControllerName = "TimersApi";
                TimersList = await ConsumeRestAPIs<TimersModel>.GetAsync(ApiControllerName);
                if (TimersList != null && TimersList.Count > 0)
                {
                    objPannelAcc_TimersDB.DeleteTimersModel();
                    foreach (var i in TimersList)
                    {
                        if (i.IsMRPShown == false)
                        {
                            // A timer flagged false for IsMRPShown is stored with the notice in
                            // place of its price.
                            i.MRP = "MRP is Available On Request";
                        }

                        objPannelAcc_TimersDB.AddTimersModel(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            return false;
        }


        /// <summary>
        /// Refreshes the EM1000 category from the EM1000APi controller into PannelAcc_EM1000DB; it
        /// is the last of these independent refreshes and does not depend on any earlier one having
        /// run.
        /// </summary>
        public async Task<bool> GetAllPanelEM1000List()
        {
            try
            {
                var objReq = new ConsumeRestAPIs<EM1000Model>();
                var EM1000list = new System.Collections.Generic.List<EM1000Model>();
                PannelAcc_EM1000DB objPannelAcc_EM1000DB = new PannelAcc_EM1000DB();
                ApiControllerName = "EM1000APi";
                EM1000list = await ConsumeRestAPIs<EM1000Model>.GetAsync(ApiControllerName);
                if (EM1000list != null && EM1000list.Count > 0)
                {
                    // The EM1000 delete follows the same rule: it runs once, after a non-empty
                    // fetch, before the adds.
                    objPannelAcc_EM1000DB.DeleteEM1000Model();
                    foreach (var i in EM1000list)
                    {
                        if (i.IsMRPShown == false)
                        {
                            i.MRP = "MRP is Available On Request";
                        }

                        objPannelAcc_EM1000DB.AddEM1000Model(i);
                    }
                    return true;
                }
            }

            catch (Exception ex)
            {

            }
            // False here covers both outcomes of this method that write no full list: nothing
            // fetched, or an exception swallowed by the catch.
            return false;
        }


        #endregion
    }
}
