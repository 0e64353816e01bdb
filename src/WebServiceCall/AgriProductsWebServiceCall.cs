/*
 * Refreshes local SQLite product tables from the web service, one product category per method.
 * Each method asks ConsumeRestAPIs<T>.GetAsync for the list behind a controller name. Only when
 * that list is non-null and non-empty does it clear that category's local table and then add every
 * row. Before a row is stored, an IsMRPShown of false makes the method overwrite its MRP with a
 * fixed text, so readers of the table see that text instead of the server value. The methods share
 * only the ApiControllerName field and none calls another, so they can be run in any order.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyleRa.Model.AgriProductsModel;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.AgriProducts;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// Keeps no data between calls apart from the controller name; each method builds its own
    /// result list and database object on every call.
    /// </summary>
    public class AgriProductsWebServiceCall
    {
        /// <summary>
        /// Every method overwrites this just before its GetAsync call and reads it on the same
        /// line. Afterwards it holds only the last controller name used and means nothing to the
        /// next call.
        /// </summary>
        string ApiControllerName = string.Empty;

     

        /// <summary>
        /// Exceptions are swallowed by the catch below; returns true once the server's rows were
        /// stored, false otherwise.
        /// </summary>
        public async Task<bool> GetAllAgriTimersList()
        {
            try
            {
                List<AgriTimersModel> lstAgriTimersModel = new List<AgriTimersModel>();
                AgriTimersDB ObjagriTimersDB = new AgriTimersDB();
                ConsumeRestAPIs<AgriTimersModel> RestAPI = new ConsumeRestAPIs<AgriTimersModel>(); 

                // Controller name handed to GetAsync; turning it into a request is left to
                // ConsumeRestAPIs.
                ApiControllerName ="AgriTimersAPi";
                lstAgriTimersModel = await ConsumeRestAPIs<AgriTimersModel>.GetAsync(ApiControllerName);

                // A null or empty reply skips the delete, so a failed or empty fetch keeps the
                // rows already stored and the method falls through to return false.
                if (lstAgriTimersModel != null && lstAgriTimersModel.Count > 0)
                {
                    // Clearing happens only after a usable list arrived and before any insert, so
                    // old rows are replaced rather than mixed with new ones. If an insert throws
                    // partway, the catch below returns false and the table keeps only the rows
                    // added so far.
                    ObjagriTimersDB.DeleteAgriTimersModel();
                    foreach (AgriTimersModel agriTimersModel in lstAgriTimersModel)
                    {
                        // Example: three rows arrive and the second has IsMRPShown false. Its MRP
                        // becomes the fixed text, all three are added, and the method returns
                        // true.
                        if (!agriTimersModel.IsMRPShown)
                        {
                            agriTimersModel.MRP = "MRP is Available On Request";
                        }
                        ObjagriTimersDB.AddAgriTimersModel(agriTimersModel);

                    }
                    // True here means the delete and every insert finished without an exception.
                    return true;
                }
            }
            catch (Exception exp)
            {

            }

            // Reached on a null or empty reply and after any exception caught above.
            return false;
        }



        /// <summary>
        /// Same refresh as GetAllAgriTimersList for the capacitor category: fetches from
        /// CapacitorApi and replaces CapacitorsDB's rows. MRP is substituted the same way, and the
        /// result is true only after all rows were added.
        /// </summary>
        public async Task<bool> GetALlAgriCapacitorsList()
        {
            try
            {
                ConsumeRestAPIs<CapacitorsModel> RestAPI = new ConsumeRestAPIs<CapacitorsModel>();
                List<CapacitorsModel> lstCapacitorsModel = new List<CapacitorsModel>();
                CapacitorsDB objCapacitorsDB = new CapacitorsDB();

               
                ApiControllerName = "CapacitorApi";
                lstCapacitorsModel = await ConsumeRestAPIs<CapacitorsModel>.GetAsync(ApiControllerName);

                if (lstCapacitorsModel != null && lstCapacitorsModel.Count > 0)
                {
                    // As in every method here, the delete runs only for a non-empty reply.
                    objCapacitorsDB.DeleteCapacitorsModel();
                    foreach (CapacitorsModel item in lstCapacitorsModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }

                        objCapacitorsDB.AddCapacitorsModel(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }


        /// <summary>
        /// Same pattern for communication devices, reading CommDeviceApi and rewriting
        /// CommunicationDeviceDB. A null, empty or throwing fetch returns false and leaves the
        /// stored rows as they were.
        /// </summary>
        public async Task<bool> GetALlCommunicationDeviceList()
        {
            try
            {
                List<CommunicationDeviceModel> lstCommunicationDeviceModel = new List<CommunicationDeviceModel>();
                CommunicationDeviceDB objCommunicationDeviceDB = new CommunicationDeviceDB();
                ConsumeRestAPIs<CommunicationDeviceModel> RestAPI = new ConsumeRestAPIs<CommunicationDeviceModel>();
              
                ApiControllerName = "CommDeviceApi";
                lstCommunicationDeviceModel = await ConsumeRestAPIs<CommunicationDeviceModel>.GetAsync(ApiControllerName);

                if (lstCommunicationDeviceModel != null && lstCommunicationDeviceModel.Count > 0)
                {
                    objCommunicationDeviceDB.DeleteCommunicationDeviceModel();
                    foreach (CommunicationDeviceModel item in lstCommunicationDeviceModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objCommunicationDeviceDB.AddCommunicationDeviceModel(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }


        /// <summary>
        /// Same pattern for flat cables, reading FlatCablesApi and rewriting FlatCableDB, with the
        /// MRP text applied to rows whose IsMRPShown is false.
        /// </summary>
        public async Task<bool> GetALLFlatCablesList()
        {
            try
            {
                List<FlatCableModel> lstFlatCableModel = new List<FlatCableModel>();
                FlatCableDB objFlatCableDB = new FlatCableDB();
                ConsumeRestAPIs<FlatCableModel> RestAPI = new ConsumeRestAPIs<FlatCableModel>();
               

                ApiControllerName = "FlatCablesApi";
                lstFlatCableModel = await ConsumeRestAPIs<FlatCableModel>.GetAsync(ApiControllerName);

                if (lstFlatCableModel != null && lstFlatCableModel.Count > 0)
                {
                    objFlatCableDB.DeleteFlatCableModel();
                    foreach (FlatCableModel item in lstFlatCableModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objFlatCableDB.AddFlatCableModel(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }



        /// <summary>
        /// Same pattern for the Phase1Model category, reading OnePhaseAPi and rewriting Phase1DB.
        /// Keep this separate from GetALLPhase3List, which uses its own controller and table.
        /// </summary>
        public async Task<bool> GetALLPhase1List()
        {
            try
            {
                ConsumeRestAPIs<Phase1Model> RestAPI = new ConsumeRestAPIs<Phase1Model>();
                List<Phase1Model> lstPhase1Model = new List<Phase1Model>();
                Phase1DB objPhase1DB = new Phase1DB();

                ApiControllerName = "OnePhaseAPi";
                lstPhase1Model = await ConsumeRestAPIs<Phase1Model>.GetAsync(ApiControllerName);

                if (lstPhase1Model != null && lstPhase1Model.Count > 0)
                {
                    objPhase1DB.DeletePhase1Model();
                    foreach (Phase1Model item in lstPhase1Model)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objPhase1DB.AddPhase1Model(item);
                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }

        /// <summary>
        /// Same pattern for the Phase3Model category, reading ThreePhaseApi and rewriting Phase3DB.
        /// </summary>
        public async Task<bool> GetALLPhase3List()
        {
            try
            {
                ConsumeRestAPIs<Phase3Model> RestAPI = new ConsumeRestAPIs<Phase3Model>();
                List<Phase3Model> lstPhase3Model = new List<Phase3Model>();
                Phase3DB objPhase3DB = new Phase3DB();
           
                ApiControllerName = "ThreePhaseApi";
                lstPhase3Model = await ConsumeRestAPIs<Phase3Model>.GetAsync(ApiControllerName);

                if (lstPhase3Model != null && lstPhase3Model.Count > 0)
                {
                    objPhase3DB.DeletePhase3Model();
                    foreach (Phase3Model item in lstPhase3Model)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objPhase3DB.AddPhase3Model(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }


        /// <summary>
        /// Same pattern for SCPDModel rows, reading SCPDApi and rewriting SCPDDB.
        /// </summary>
        public async Task<bool> GetALLSCPDDBList()
        {
            try
            {
                ConsumeRestAPIs<SCPDModel> RestAPI = new ConsumeRestAPIs<SCPDModel>();
                List<SCPDModel> lstSCPDModel = new List<SCPDModel>();
                SCPDDB objSCPDDB = new SCPDDB();

                ApiControllerName = "SCPDApi";
                lstSCPDModel = await ConsumeRestAPIs<SCPDModel>.GetAsync(ApiControllerName);

                if (lstSCPDModel != null && lstSCPDModel.Count > 0)
                {
                    objSCPDDB.DeleteSCPDModel();
                    foreach (SCPDModel item in lstSCPDModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSCPDDB.AddSCPDModel(item);

                    }


                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }

        /// <summary>
        /// Same pattern for spares, reading SparesApi and rewriting SparesDB.
        /// </summary>
        public async Task<bool> GetALLSparesList()
        {
            try
            {
                ConsumeRestAPIs<SparesModel> RestAPI = new ConsumeRestAPIs<SparesModel>();
                List<SparesModel> lstSparesModel = new List<SparesModel>();
                SparesDB objSparesDB = new SparesDB();
        

                ApiControllerName="SparesApi";
                lstSparesModel = await ConsumeRestAPIs<SparesModel>.GetAsync(ApiControllerName);

                if (lstSparesModel != null && lstSparesModel.Count > 0)
                {
                    objSparesDB.DeleteSparesModel();
                    foreach (SparesModel item in lstSparesModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSparesDB.AddSparesModel(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }


        /// <summary>
        /// Same pattern for SPPRModel rows, reading SPPRApi and rewriting SPPRDB.
        /// </summary>
        public async Task<bool> GetALLSPPRList()
        {
            try
            {
                ConsumeRestAPIs<SPPRModel> RestAPI = new ConsumeRestAPIs<SPPRModel>();
                List<SPPRModel> lstSPPRModel = new List<SPPRModel>();
                SPPRDB objSPPRDB = new SPPRDB();

                ApiControllerName = "SPPRApi";
                lstSPPRModel = await ConsumeRestAPIs<SPPRModel>.GetAsync(ApiControllerName);

                if (lstSPPRModel != null && lstSPPRModel.Count > 0)
                {
                    objSPPRDB.DeleteSPPRModel();
                    foreach (SPPRModel item in lstSPPRModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSPPRDB.AddSPPRModel(item);

                    }
                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }



        /// <summary>
        /// Same pattern for water-level products, reading WaterLevelsApi and rewriting
        /// WaterLevelDB. It returns true only after every row was added.
        /// </summary>
        public async Task<bool> GetALLWaterLevelList()
        {
            try
            {
                ConsumeRestAPIs<WaterLevelModel> RestAPI = new ConsumeRestAPIs<WaterLevelModel>();
                List<WaterLevelModel> lstWaterLevelModel = new List<WaterLevelModel>();
                WaterLevelDB objWaterLevelDB = new WaterLevelDB();

                ApiControllerName="WaterLevelsApi";
                lstWaterLevelModel = await ConsumeRestAPIs<WaterLevelModel>.GetAsync(ApiControllerName);

                if (lstWaterLevelModel != null && lstWaterLevelModel.Count > 0)
                {
                    objWaterLevelDB.DeleteWaterLevelModel();
                    foreach (WaterLevelModel item in lstWaterLevelModel)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objWaterLevelDB.AddWaterLevelModel(item);

                    }


                    return true;
                }
            }
            catch (Exception exp)
            {

            }
            return false;
        }
    }
}
