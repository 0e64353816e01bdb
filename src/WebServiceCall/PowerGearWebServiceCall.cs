/*
 * Refreshes eleven local product tables (SDF, changeover, fuses, ACB, MCCB, ATC, enclosed ATS,
 * switch disconnector and spares lists) from the web service, one public method per table. Every
 * method awaits ConsumeRestAPIs<T>.GetAsync with its own name. When the list holds at least one
 * row, it calls the table's delete method once and then adds each item, replacing MRP with fixed
 * text where IsMRPShown is false. The methods share no state and need no particular order. The
 * last four log exceptions through AppErrorLogManagementViewModel before returning false, while
 * the others return false silently.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;

using Plugin.Settings;
using Xamarin.Forms;

using Acr.UserDialogs;
using Newtonsoft.Json;
using Acr.UserDialogs;
using MeldaNix.ViewModels;

using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.DatabaseSqlLite.PowergearDB.ACBDB;
using CyleRa.DatabaseSqlLite.PowergearDB.MCCBDB;
using CyleRa.DatabaseSqlLite.RelaysDB;
using CyleRa.Model.PowerGear;
using CyleRa.Model.PowerGear.ACBModel;
using CyleRa.Model.PowerGear.MCCBModel;
using CyleRa.Model.RelaysModel;

using Xamarin.Essentials;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// No fields; each method builds its own table helper, so one instance can be reused, or
    /// several created, without sharing anything.
    /// </summary>
    public class PowerGearWebServiceCall
    {
        #region formaintain and update SDF

        /// <summary>
        /// To Get the SDF Price List
        /// </summary>
        public async Task<bool> GetAllPowerGear_SDFList()
        {
            // The table helper is built before the try, so a failure while constructing it is not
            // caught here and faults the task returned to the caller.
            SDFDB objSDFDB = new SDFDB();
            List<SDF> SDFData = new List<SDF>();

            try
            {
                ConsumeRestAPIs<SDF> objSDTOJsonModel = new ConsumeRestAPIs<SDF>();
                // "SDFAPI" is the name handed to GetAsync; the returned list, or null, replaces
                // the empty list made above.
                SDFData = await ConsumeRestAPIs<SDF>.GetAsync("SDFAPI");

                // An empty or null SDF list skips the delete, so the stored SDF rows survive a
                // download that returned nothing.
                if (SDFData != null && SDFData.Count > 0)
                {
                    objSDFDB.DeleteSDF();
                    foreach (SDF items in SDFData)
                    {
                        // Worked case: an item with IsMRPShown false and MRP "850" goes into the
                        // table with MRP set to the on-request text, and its IsMRPShown flag is
                        // left as it was.
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objSDFDB.AddSDF(items);
                    }
                    // true means the delete ran and every item was added.
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // Also the result after an exception, since the catch is empty.
            return false;
        }
        #endregion

        #region formaintain and update Changeover

        /// <summary>
        /// To Get the Changeover Price List
        /// </summary>
        public async Task<bool> GetAllPowergear_ChangeoverList()
        {
            // Created outside the try, like the SDF helper, so a failing constructor faults the
            // task instead of returning false.
            ChangeoverDB objChangeoverDB = new ChangeoverDB();

            List<Changeover> ChangeoverData = new List<Changeover>();

            try
            {

                ConsumeRestAPIs<Changeover> objChangeoverJsonModel = new ConsumeRestAPIs<Changeover>();
                ChangeoverData = await ConsumeRestAPIs<Changeover>.GetAsync("ChangeoverAPI");

                if (ChangeoverData != null && ChangeoverData.Count > 0)
                {
                    // Runs only after at least one changeover row has arrived, immediately before
                    // the first insert.
                    objChangeoverDB.DeleteChangeover();
                    foreach (Changeover items in ChangeoverData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        // One insert call per item, in the order the service returned them.
                        objChangeoverDB.AddChangeover(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        #region formaintain and update Fuses

        /// <summary>
        /// To Get the Fuse Price List
        /// </summary>
        public async Task<bool> GetAllPowergearFuseList()
        {
            // Referenced with its full namespace, but used like the other table helpers and also
            // created before the try.
            CyleRa.DatabaseSqlLite.PowergearDB.FUSESDB objFUSESDB = new CyleRa.DatabaseSqlLite.PowergearDB.FUSESDB();
            List<Fuses> FUSESData = new List<Fuses>();

            try
            {
                ConsumeRestAPIs<Fuses> objFUSESJsonModel = new ConsumeRestAPIs<Fuses>();
                // Fuse rows are fetched under "FusesAPI" into the local list.
                FUSESData = await ConsumeRestAPIs<Fuses>.GetAsync("FusesAPI");

                if (FUSESData != null && FUSESData.Count > 0)
                {
                    // If one insert throws, the table is left partly filled and the empty catch
                    // reports the failure only as false.
                    objFUSESDB.DeleteFuse();

                    foreach (Fuses items in FUSESData)
                    {
                        // The substitution happens before AddFuse, so the stored MRP is already
                        // the display text.
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objFUSESDB.AddFuse(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        // ACB Starts here

        #region formaintain and update Powergear_ACBDataAcc

        /// <summary>
        /// To Get the DataAcc Price List
        /// </summary>
        public async Task<bool> GetAllPowergearACBDataAccList()
        {
            // ACB data accessories follow the same fetch, delete and add sequence, under the name
            // "ACB_DataACCApi".
            ACBDataAccDB objACBDataAccDB = new ACBDataAccDB();
            List<DataAcc> ACBDataAccData = new List<DataAcc>();

            try
            {
                ConsumeRestAPIs<DataAcc> objACBDataToJsonModel = new ConsumeRestAPIs<DataAcc>();
                ACBDataAccData = await ConsumeRestAPIs<DataAcc>.GetAsync("ACB_DataACCApi");

                if (ACBDataAccData != null && ACBDataAccData.Count > 0)
                {
                    // Deletes once per refresh, not once per item.
                    objACBDataAccDB.DeleteDataAcc();

                    foreach (DataAcc items in ACBDataAccData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objACBDataAccDB.AddDataAcc(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        #region formaintain and update DataBreaker

        /// <summary>
        /// Has no summary but works like the others: it fetches "ACB_DataBreakerApi" and, for a
        /// non-empty result, clears the breaker table and adds every row after the MRP
        /// substitution.
        /// </summary>
        public async Task<bool> GetAllPowergearACBDataBreakerList()
        {
            ACBDataBreakerDB objACBDataBreakerDB = new ACBDataBreakerDB();
            List<DataBreaker> ACBDataBreakerData = new List<DataBreaker>();

            try
            {
                ConsumeRestAPIs<DataBreaker> objDataBreakerToJsonModel = new ConsumeRestAPIs<DataBreaker>();
                ACBDataBreakerData = await ConsumeRestAPIs<DataBreaker>.GetAsync("ACB_DataBreakerApi");

                if (ACBDataBreakerData != null && ACBDataBreakerData.Count > 0)
                {
                    objACBDataBreakerDB.DeleteDataBreaker();

                    foreach (DataBreaker items in ACBDataBreakerData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objACBDataBreakerDB.AddDataBreaker(items);
                    }
                    // A false result below means either nothing was written or an exception cut
                    // the loop short.
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        #endregion
        // ACB ends here

        // MCCB Starts here

        #region formaintain and update MCCBAcc

        /// <summary>
        /// To Get the MCCB Acc Price List
        /// </summary>
        public async Task<bool> GetAllMCCBAccList()
        {
            MCCBAccDB objMCCBAccDB = new MCCBAccDB();

            List<MCCBAcc> MCCBAccData = new List<MCCBAcc>();

            try
            {
                ConsumeRestAPIs<MCCBAcc> objMCCBAccJsonModel = new ConsumeRestAPIs<MCCBAcc>();
                // MCCB accessory rows are fetched under "PG_MCCB_ACCApi".
                MCCBAccData = await ConsumeRestAPIs<MCCBAcc>.GetAsync("PG_MCCB_ACCApi");

                if (MCCBAccData != null && MCCBAccData.Count > 0)
                {
                    // Skipped entirely for an empty list; a response of zero rows leaves the
                    // earlier accessory rows readable.
                    objMCCBAccDB.DeleteMCCBAcc();

                    foreach (MCCBAcc items in MCCBAccData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objMCCBAccDB.AddMCCBAcc(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        #region formaintain and update UpdatePG_MCCB

        /// <summary>
        /// To Get the MCCB Price List
        /// </summary>
        public async Task<bool> GetAllMCCBList()
        {
            PGMCCBDB objPGMCCBDB = new PGMCCBDB();

            List<PGMCCB> PGMCCBData = new List<PGMCCB>();

            try
            {
                ConsumeRestAPIs<PGMCCB> objPGMCCBData = new ConsumeRestAPIs<PGMCCB>();
                // MCCB rows come from "PG_MCCBApi"; ACB and MCCB tables are refreshed by separate
                // methods, so the caller decides which of them to run.
                PGMCCBData = await ConsumeRestAPIs<PGMCCB>.GetAsync("PG_MCCBApi");

                if (PGMCCBData != null && PGMCCBData.Count > 0)
                {
                    // Delete, then add, as in the other methods; AddMCCB is called once for each
                    // downloaded row.
                    objPGMCCBDB.DeleteMCCB();
                    foreach (PGMCCB items in PGMCCBData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objPGMCCBDB.AddMCCB(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        // MCCB Ends here

        #region formaintain and update UpdatePG_ATC
        /// <summary>
        /// To Get the List ATC Data
        /// </summary>
        public async Task<bool> GetAllATCList()
        {
            ATCDb objATCDb = new ATCDb();
            List<PowerGear_ATC> PowerGear_ATCData = new List<PowerGear_ATC>();

            try
            {
                // ATC rows are fetched under "PG_ATCApi"; from this method on, the catch blocks
                // log before returning false.
                PowerGear_ATCData = await ConsumeRestAPIs<PowerGear_ATC>.GetAsync("PG_ATCApi");
                if (PowerGear_ATCData != null && PowerGear_ATCData.Count > 0)
                {
                    // Called only once a non-empty list is in hand, so a request that throws or
                    // returns nothing never empties the ATC table.
                    objATCDb.DeletePowerGear_ATC();

                    foreach (PowerGear_ATC items in PowerGear_ATCData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objATCDb.AddPowerGear_ATC(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Both this reflected declaring type name and GetType().Name go to the logger,
                // followed by the message, stack trace and inner exception text; Convert.ToString
                // gives an empty string when there is no inner exception.
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The exception is logged here and not passed on; the caller gets false.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            // Returned after logging too, so callers still see only a boolean.
            return false;
        }
        #endregion

        #region formaintain and update Powergear_EnclosedATS

        /// <summary>
        /// To Get the EnclosedATS Price List
        /// </summary>
        public async Task<bool> GetEnclosedATCList()
        {
            EnclosedATSDb objEnclosedATSDb = new EnclosedATSDb();

            List<PowerGear_EnclosedATS> PowerGear_EnclosedATSData = new List<PowerGear_EnclosedATS>();

            try
            {
                // Enclosed ATS rows are fetched under "PG_EnclosedATSApi".
                PowerGear_EnclosedATSData = await ConsumeRestAPIs<PowerGear_EnclosedATS>.GetAsync("PG_EnclosedATSApi");
                if (PowerGear_EnclosedATSData != null && PowerGear_EnclosedATSData.Count > 0)
                {
                    // The whole sequence sits inside the try, so an exception during the delete or
                    // any insert is logged below and the method returns false.
                    objEnclosedATSDb.DeleteEnclosedATSModel();

                    foreach (PowerGear_EnclosedATS items in PowerGear_EnclosedATSData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objEnclosedATSDb.AddEnclosedATSModel(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Same logging call as in the ATC method, recording whatever was thrown inside the
                // try.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }
        #endregion

        #region formaintain and update SwitchDisconnectorModel

        /// <summary>
        /// To Get the SwitchDisconnectorModel Price List
        /// </summary>
        public async Task<bool> GetAllSwithDisconnectorsList()
        {
            SwitchDisconnectDb objSwitchDisconnectDb = new SwitchDisconnectDb();

            List<SwitchDisconnectModel> SwitchDisconnectData = new List<SwitchDisconnectModel>();

            try
            {
                // Switch disconnector rows come from "PG_SwitchDisconnectorApi".
                SwitchDisconnectData = await ConsumeRestAPIs<SwitchDisconnectModel>.GetAsync("PG_SwitchDisconnectorApi");

                if (SwitchDisconnectData != null && SwitchDisconnectData.Count > 0)
                {
                    objSwitchDisconnectDb.DeleteSwitchDisconnectModel();
                    // Each row is adjusted for MRP and added before true is returned.
                    foreach (SwitchDisconnectModel items in SwitchDisconnectData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objSwitchDisconnectDb.AddSwitchDisconnectModel(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Logs the failure with the same five arguments as the other logging catches.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return false;
        }
        #endregion

        #region formaintain and update SparesAccModel

        /// <summary>
        /// To Get the SparesAccModel Price List
        /// </summary>
        public async Task<bool> GetAllSparesAcc()
        {
            SparesAccDb objSparesAccDb = new SparesAccDb();

            List<SparesAccModel> SparesAccData = new List<SparesAccModel>();

            try
            {
                // Spares and accessories rows are fetched under "PG_SparesAccApi".
                SparesAccData = await ConsumeRestAPIs<SparesAccModel>.GetAsync("PG_SparesAccApi");

                if (SparesAccData != null && SparesAccData.Count > 0)
                {
                    // Runs once the list is known to be non-empty; for example, 12 downloaded rows
                    // lead to one delete and 12 AddSparesAccModel calls.
                    objSparesAccDb.DeleteSparesAccModel();
                    foreach (SparesAccModel items in SparesAccData)
                    {
                        if (items.IsMRPShown == false)
                            items.MRP = "MRP is Available On Request";

                        objSparesAccDb.AddSparesAccModel(items);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string ClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, ClassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            // Returned for a null or empty list, as well as after a logged exception.
            return false;
        }
        #endregion
    }
}
