/*
 * Refreshes local product tables from a REST service, with one public async method per product
 * category. Each method asks ConsumeRestAPIs<T>.GetAsync for the list behind its own controller
 * name. Only when that reply holds at least one row does it clear the matching local table and
 * insert every row. Before a row is stored, its MRP text is replaced with a fixed message when
 * IsMRPShown is false. The class has no fields, so its methods share no state here. Each returns
 * true once its table was rebuilt, and false on a null or empty reply or a swallowed exception.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyleRa.CommonUtlity;
using CyleRa.Model.FDP;
using CyleRa.Model.FDP.DBAccessoriesModel;
using CyleRa.Model.FDP.SMBD;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// Every method below follows the same fetch, check, delete and insert sequence, so a change to
    /// that sequence usually needs repeating in all of them.
    /// </summary>
    public class FDPWebServicesCall
    {
        /// <summary>
        /// Returns true once the server's rows were stored, and false on a null or empty reply or
        /// an exception.
        /// </summary>
        public async Task<bool> GetALLAccessoriesList()
        {
            List<Accessories> obj = new List<Accessories>();
            // The database helper is built before the try block, so an exception from its
            // constructor is not caught below and faults the returned task instead of producing
            // false.
            DatabaseSqlLite.FDPDB.AccessoriesDB objAccessoriesDB = new DatabaseSqlLite.FDPDB.AccessoriesDB();
            try
            {
                ConsumeRestAPIs<Accessories> objConsumeRestAPIs = new ConsumeRestAPIs<Accessories>();
                // The controller name is the only argument that tells the endpoints apart; each
                // method passes its own fixed name.
                obj = await ConsumeRestAPIs<Accessories>.GetAsync("AccessoriesApi");
                // Null and empty replies are treated alike. For example, a reply of 0 rows skips
                // the whole block, returns false and leaves the existing table untouched.
                if (obj != null && obj.Count > 0)
                {
                    // The delete runs only after a non-empty reply has arrived, so a failed or
                    // empty fetch never wipes the stored rows; the inserts that follow rebuild the
                    // table from the server's list alone.
                    objAccessoriesDB.DeleteAccessories();
                    foreach (Accessories item in obj)
                    {
                        // Rows are changed in place before being stored. For example, a row with
                        // IsMRPShown false and MRP "1200" is saved with the fixed message, while a
                        // row with IsMRPShown true keeps "1200".
                        if(item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objAccessoriesDB.AddAccessories(item);
                    }
                    // True is reached only after every row has gone through AddAccessories without
                    // throwing.
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // Reached on an empty or null reply and after any caught exception. If the exception
            // came from an insert partway through the loop, the rows added before it remain in the
            // table.
            return false;
        }

        /// <summary>
        /// Unlike the other methods, this one makes a second request when the first reply is null.
        /// </summary>
        public async Task<bool> GetALLACCLList()
        {
            List<ACCL> obj = new List<ACCL>();
            DatabaseSqlLite.FDPDB.ACCLDB objACCLDB = new DatabaseSqlLite.FDPDB.ACCLDB();
            try
            {
                ConsumeRestAPIs<ACCL> objConsumeRestAPIs = new ConsumeRestAPIs<ACCL>();
                string ApiControllerName = "ACCLApi";
                // The controller name is held in a local so both requests below hit the same
                // endpoint.
                obj = await ConsumeRestAPIs<ACCL>.GetAsync(ApiControllerName);
                // The retry is made once and only for null. An empty list is not retried, and an
                // exception from the first call goes straight to the catch with no second attempt.
                // For example, a null reply followed by a reply of 5 rows stores those 5 rows and
                // returns true, while two null replies return false.
                if(obj == null)
                {
                    obj = await ConsumeRestAPIs<ACCL>.GetAsync(ApiControllerName);
                }
                if (obj != null && obj.Count > 0)
                {
                    // As in the other methods, the table is cleared only once a non-empty list is
                    // in hand, whichever of the two requests supplied it.
                    objACCLDB.DeleteACCL();
                    foreach (ACCL item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objACCLDB.AddACCL(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // False covers two null replies, an empty reply, and any exception from either
            // request, the delete or an insert.
            return false;
        }

        /// <summary>
        /// Fetches the list from "CommSolutionApi" and rebuilds the CommSolutions table, returning
        /// false and keeping the old rows when the reply is null or empty.
        /// </summary>
        public async Task<bool> GetALLCommSolutionsList()
        {
            List<CommSolutions> obj = new List<CommSolutions>();
            DatabaseSqlLite.FDPDB.CommSolutionsDB objCommSolutionsDB = new DatabaseSqlLite.FDPDB.CommSolutionsDB();
            try
            {
                ConsumeRestAPIs<CommSolutions> objConsumeRestAPIs = new ConsumeRestAPIs<CommSolutions>();
                obj = await ConsumeRestAPIs<CommSolutions>.GetAsync("CommSolutionApi");
                if (obj != null && obj.Count > 0)
                {
                    objCommSolutionsDB.DeleteCommSolutions();
                    foreach (CommSolutions item in obj)
                    {
                        // Only rows with IsMRPShown false get the fixed message; their original
                        // MRP value is not stored anywhere.
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objCommSolutionsDB.AddCommSolutions(item);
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
        /// Fetches the list from "COSwitchesApi" and rebuilds the COSwitches table through
        /// DeleteCOSwitches and AddCOSwitches.
        /// </summary>
        public async Task<bool> GetALLCOSwitchesList()
        {
            List<COSwitches> obj = new List<COSwitches>();
            DatabaseSqlLite.FDPDB.COSwitchesDB objCOSwitchesDB = new DatabaseSqlLite.FDPDB.COSwitchesDB();
            try
            {
                ConsumeRestAPIs<COSwitches> objConsumeRestAPIs = new ConsumeRestAPIs<COSwitches>();
                obj = await ConsumeRestAPIs<COSwitches>.GetAsync("COSwitchesApi");
                if (obj != null && obj.Count > 0)
                {
                    // Delete before insert, so the table ends up holding exactly the rows of this
                    // reply rather than old and new rows together.
                    objCOSwitchesDB.DeleteCOSwitches();
                    foreach (COSwitches item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objCOSwitchesDB.AddCOSwitches(item);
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
        /// Fetches the list from "MCCBApi" into FDP_MCCB rows and rebuilds the table held by
        /// FDP_MCCBDB.
        /// </summary>
        public async Task<bool> GetALLFDP_MCCBList()
        {
            List<FDP_MCCB> obj = new List<FDP_MCCB>();
            DatabaseSqlLite.FDPDB.FDP_MCCBDB objFDP_MCCBDB = new DatabaseSqlLite.FDPDB.FDP_MCCBDB();
            try
            {
                ConsumeRestAPIs<FDP_MCCB> objConsumeRestAPIs = new ConsumeRestAPIs<FDP_MCCB>();
                obj = await ConsumeRestAPIs<FDP_MCCB>.GetAsync("MCCBApi");
                if (obj != null && obj.Count > 0)
                {
                    objFDP_MCCBDB.DeleteFDP_MCCB();
                    foreach (FDP_MCCB item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        // Each row is inserted one at a time, so an exception here stops the loop
                        // with only the earlier rows stored.
                        objFDP_MCCBDB.AddFDP_MCCB(item);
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
        /// Fetches the list from "IndicatingLampsAPi" and rebuilds the IndicatingLamps table; the
        /// controller name is passed exactly as written.
        /// </summary>
        public async Task<bool> GetALLIndicatingLampsList()
        {
            List<IndicatingLamps> obj = new List<IndicatingLamps>();
            DatabaseSqlLite.FDPDB.IndicatingLampsDB objIndicatingLampsDB = new DatabaseSqlLite.FDPDB.IndicatingLampsDB();
            try
            {
                ConsumeRestAPIs<IndicatingLamps> objConsumeRestAPIs = new ConsumeRestAPIs<IndicatingLamps>();
                obj = await ConsumeRestAPIs<IndicatingLamps>.GetAsync("IndicatingLampsAPi");
                if (obj != null && obj.Count > 0)
                {
                    // Reached only for a reply of at least one row, so a server returning an empty
                    // list cannot clear this table.
                    objIndicatingLampsDB.DeleteIndicatingLamps();
                    foreach (IndicatingLamps item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objIndicatingLampsDB.AddIndicatingLamps(item);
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
        /// Fetches the list from "IsolatorApi" and rebuilds the Isolators table, returning true
        /// only when every row was added.
        /// </summary>
        public async Task<bool> GetALLIsolatorsList()
        {
            List<Isolators> obj = new List<Isolators>();
            DatabaseSqlLite.FDPDB.IsolatorsDB objIsolatorsDB = new DatabaseSqlLite.FDPDB.IsolatorsDB();
            try
            {
                ConsumeRestAPIs<Isolators> objConsumeRestAPIs = new ConsumeRestAPIs<Isolators>();
                obj = await ConsumeRestAPIs<Isolators>.GetAsync("IsolatorApi");
                if (obj != null && obj.Count > 0)
                {
                    objIsolatorsDB.DeleteIsolators();
                    foreach (Isolators item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objIsolatorsDB.AddIsolators(item);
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
        /// Fetches the list from "LoosePnSApi" and rebuilds the LoosePnS table using the same
        /// guard, delete and insert order as the methods above.
        /// </summary>
        public async Task<bool> GetALLLoosePnSList()
        {
            List<LoosePnS> obj = new List<LoosePnS>();
            DatabaseSqlLite.FDPDB.LoosePnSDB objLoosePnSDB = new DatabaseSqlLite.FDPDB.LoosePnSDB();
            try
            {
                ConsumeRestAPIs<LoosePnS> objConsumeRestAPIs = new ConsumeRestAPIs<LoosePnS>();
                obj = await ConsumeRestAPIs<LoosePnS>.GetAsync("LoosePnSApi");
                if (obj != null && obj.Count > 0)
                {
                    objLoosePnSDB.DeleteLoosePnS();
                    foreach (LoosePnS item in obj)
                    {
                        // The message replaces MRP on the row object itself, so the stored row and
                        // the fetched list hold the same changed value.
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objLoosePnSDB.AddLoosePnS(item);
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
        /// Fetches the list from "MCBAPi" and rebuilds the MCB table through DeleteMCB and AddMCB.
        /// </summary>
        public async Task<bool> GetALLMCBList()
        {
            List<MCB> obj = new List<MCB>();
            DatabaseSqlLite.FDPDB.MCBDB objMCBDB = new DatabaseSqlLite.FDPDB.MCBDB();
            try
            {
                ConsumeRestAPIs<MCB> objConsumeRestAPIs = new ConsumeRestAPIs<MCB>();
                obj = await ConsumeRestAPIs<MCB>.GetAsync("MCBAPi");
                if (obj != null && obj.Count > 0)
                {
                    objMCBDB.DeleteMCB();
                    foreach (MCB item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objMCBDB.AddMCB(item);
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
        /// Fetches the list from "ModularAPi" and rebuilds the ModularContactor table; false means
        /// either no rows arrived or an exception was swallowed, and the result does not say which.
        /// </summary>
        public async Task<bool> GetAllModularContactorList()
        {
            List<ModularContactor> obj = new List<ModularContactor>();
            DatabaseSqlLite.FDPDB.ModularContactorDB objModularContactorDB = new DatabaseSqlLite.FDPDB.ModularContactorDB();
            try
            {
                ConsumeRestAPIs<ModularContactor> objConsumeRestAPIs = new ConsumeRestAPIs<ModularContactor>();
                obj = await ConsumeRestAPIs<ModularContactor>.GetAsync("ModularAPi");
                if (obj != null && obj.Count > 0)
                {
                    objModularContactorDB.DeleteModularContactor();
                    foreach (ModularContactor item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objModularContactorDB.AddModularContactor(item);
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
        /// Fetches the list from "RCBOAPi" and rebuilds the RCBO table, leaving it unchanged when
        /// the reply is null or empty.
        /// </summary>
        public async Task<bool> GetALLRCBOList()
        {
            List<RCBO> obj = new List<RCBO>();
            DatabaseSqlLite.FDPDB.RCBODB objRCBODB = new DatabaseSqlLite.FDPDB.RCBODB();
            try
            {
                ConsumeRestAPIs<RCBO> objConsumeRestAPIs = new ConsumeRestAPIs<RCBO>();
                obj = await ConsumeRestAPIs<RCBO>.GetAsync("RCBOAPi");
                if (obj != null && obj.Count > 0)
                {
                    objRCBODB.DeleteRCBO();
                    foreach (RCBO item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objRCBODB.AddRCBO(item);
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
        /// Fetches the list from "RCCBAPi" and rebuilds the RCCB table through DeleteRCCB and
        /// AddRCCB.
        /// </summary>
        public async Task<bool> GetAllRCCBList()
        {
            List<RCCB> obj = new List<RCCB>();
            DatabaseSqlLite.FDPDB.RCCBDB objRCCBDB = new DatabaseSqlLite.FDPDB.RCCBDB();
            try
            {
                ConsumeRestAPIs<RCCB> objConsumeRestAPIs = new ConsumeRestAPIs<RCCB>();
                obj = await ConsumeRestAPIs<RCCB>.GetAsync("RCCBAPi");
                if (obj != null && obj.Count > 0)
                {
                    // The delete and the inserts are separate calls, so another reader of the
                    // table between them could see it empty or partly filled.
                    objRCCBDB.DeleteRCCB();
                    foreach (RCCB item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objRCCBDB.AddRCCB(item);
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
        /// Fetches the list from "SPDApi" and stores it through SPDDB, whose delete and add methods
        /// are named for SPDs.
        /// </summary>
        public async Task<bool> GetALLSPDsList()
        {
            List<SPDs> obj = new List<SPDs>();
            DatabaseSqlLite.FDPDB.SPDDB objSPDDB = new DatabaseSqlLite.FDPDB.SPDDB();
            try
            {
                ConsumeRestAPIs<SPDs> objConsumeRestAPIs = new ConsumeRestAPIs<SPDs>();
                obj = await ConsumeRestAPIs<SPDs>.GetAsync("SPDApi");
                if (obj != null && obj.Count > 0)
                {
                    objSPDDB.DeleteSPDs();
                    foreach (SPDs item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSPDDB.AddSPDs(item);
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
        /// Fetches the list from "TimeSwitchApi" and rebuilds the TimeSwitches table with the same
        /// guard and MRP rule as the others.
        /// </summary>
        public async Task<bool> GetAllTimeSwitchesList()
        {
            List<TimeSwitches> obj = new List<TimeSwitches>();
            DatabaseSqlLite.FDPDB.TimeSwitchesDB objTimeSwitchesDB = new DatabaseSqlLite.FDPDB.TimeSwitchesDB();
            try
            {
                ConsumeRestAPIs<TimeSwitches> objConsumeRestAPIs = new ConsumeRestAPIs<TimeSwitches>();
                obj = await ConsumeRestAPIs<TimeSwitches>.GetAsync("TimeSwitchApi");
                if (obj != null && obj.Count > 0)
                {
                    objTimeSwitchesDB.DeleteTimeSwitches();
                    foreach (TimeSwitches item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objTimeSwitchesDB.AddTimeSwitches(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        #region ROG DISTRIBUTION BOARDS
        /// <summary>
        /// Fetches the list from "DBAccessoriesApi" and stores it through DBAccessoriesDB, which is
        /// separate from the helper used for SMDBAccessories further down.
        /// </summary>
        public async Task<bool> GetALLDBAccessoriesList()
        {
            List<DBAccessories> obj = new List<DBAccessories>();
            DatabaseSqlLite.FDPDB.DBAccessoriesDB.DBAccessoriesDB objDBAccessoriesDB = new DatabaseSqlLite.FDPDB.DBAccessoriesDB.DBAccessoriesDB();
            try
            {
                ConsumeRestAPIs<DBAccessories> objConsumeRestAPIs = new ConsumeRestAPIs<DBAccessories>();
                obj = await ConsumeRestAPIs<DBAccessories>.GetAsync("DBAccessoriesApi");
                if (obj != null && obj.Count > 0)
                {
                    // Cleared only after a non-empty reply, so the distribution board accessory
                    // rows survive a failed fetch.
                    objDBAccessoriesDB.DeleteDBAccessories();
                    foreach (DBAccessories item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objDBAccessoriesDB.AddDBAccessories(item);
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
        /// Fetches DistributionBoardsclass rows from "DistributionBoardsAPi" and rebuilds the table
        /// held by DBDistributionBoards.
        /// </summary>
        public async Task<bool> GetAllDBDistributionBoardsList()
        {
            List<DistributionBoardsclass> obj = new List<DistributionBoardsclass>();
            DatabaseSqlLite.FDPDB.DistributionBoardsDB.DBDistributionBoards objDBDistributionBoards = new DatabaseSqlLite.FDPDB.DistributionBoardsDB.DBDistributionBoards();
            try
            {
                ConsumeRestAPIs<DistributionBoardsclass> objConsumeRestAPIs = new ConsumeRestAPIs<DistributionBoardsclass>();
                obj = await ConsumeRestAPIs<DistributionBoardsclass>.GetAsync("DistributionBoardsAPi");
                if (obj != null && obj.Count > 0)
                {
                    objDBDistributionBoards.DeleteDistributionBoards();
                    foreach (DistributionBoardsclass item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        // Each board row is added after the MRP rule has been applied, so a hidden
                        // price is never written out.
                        objDBDistributionBoards.AddDistributionBoards(item);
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

        #region ROG POLYCARBONATE DISTRIBUTION BOARDS
        /// <summary>
        /// Fetches SMBDClass rows from "SMDBAPI" and rebuilds the table held by SMBDClassDB.
        /// </summary>
        public async Task<bool> GetALLSMDBList()
        {
            List<SMBDClass> obj = new List<SMBDClass>();
            DatabaseSqlLite.FDPDB.SMBDDatabase.SMBDClassDB objSMBDClassDB = new DatabaseSqlLite.FDPDB.SMBDDatabase.SMBDClassDB();
            try
            {
                ConsumeRestAPIs<SMBDClass> objConsumeRestAPIs = new ConsumeRestAPIs<SMBDClass>();
                obj = await ConsumeRestAPIs<SMBDClass>.GetAsync("SMDBAPI");
                if (obj != null && obj.Count > 0)
                {
                    // Delete, then insert every row, so the table matches this reply once the loop
                    // finishes without an exception.
                    objSMBDClassDB.DeleteSMBDClass();
                    foreach (SMBDClass item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSMBDClassDB.AddSMBDClass(item);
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
        /// Fetches SMDBAccessories rows from "SMDBAccessoriesApi". The helper is SMDBAccessoriesDB,
        /// even though its methods are named DeleteDBAccessories and AddDBAccessories.
        /// </summary>
        public async Task<bool> GetAllSMDBAccessoriesList()
        {
            List<SMDBAccessories> obj = new List<SMDBAccessories>();
            DatabaseSqlLite.FDPDB.SMBDDatabase.SMDBAccessoriesDB objSMDBAccessoriesDB = new DatabaseSqlLite.FDPDB.SMBDDatabase.SMDBAccessoriesDB();
            try
            {
                ConsumeRestAPIs<SMDBAccessories> objConsumeRestAPIs = new ConsumeRestAPIs<SMDBAccessories>();
                obj = await ConsumeRestAPIs<SMDBAccessories>.GetAsync("SMDBAccessoriesApi");
                if (obj != null && obj.Count > 0)
                {
                    // This call goes to the SMDBAccessoriesDB instance created above, not to the
                    // DBAccessoriesDB used by GetALLDBAccessoriesList.
                    objSMDBAccessoriesDB.DeleteDBAccessories();
                    foreach (SMDBAccessories item in obj)
                    {
                        if (item.IsMRPShown == false)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSMDBAccessoriesDB.AddDBAccessories(item);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
            }
            // As in every method here, false hides any exception that was caught, so callers can
            // only retry or fall back on the rows already stored.
            return false;
        }
        #endregion
    }
}
