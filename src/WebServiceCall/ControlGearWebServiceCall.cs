/*
 * Refreshes eight locally stored control gear price tables from the web service, with one public
 * method per table, and every method follows the same steps. A method fetches the whole list for
 * its endpoint name through ConsumeRestAPIs<T>.GetAsync. Only when that list is non-null and
 * non-empty does it clear the matching local table and insert each fetched row. Before each
 * insert, a row whose IsMRPShown flag is false has its MRP replaced by a fixed notice text, so no
 * price value is stored for it. The methods share no state and can be called in any order.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.ControlGearDB;
using CyleRa.Model;
using CyleRa.Model.ControlGear;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Net.Http;

namespace CyleRa.WebServiceCall
{
    public class ControlGearWebServiceCall
    {
        /// <summary>
        /// Returns true once the server's rows were stored, false otherwise; any exception is
        /// swallowed by the catch below and the old table is left as it was.
        /// </summary>
        public async Task<bool> GetALLMPCBList()
        {

            List<MPCB> objMPCBs = new List<MPCB>();
            MPCBDB objMPCBDB = new MPCBDB();
            try
            {
                ConsumeRestAPIs<MPCB> consumeRest = new ConsumeRestAPIs<MPCB>();
                // The string is the endpoint name handed to the generic static GetAsync, and the
                // awaited result is the full MPCB list, not a page or a delta.
                objMPCBs = await ConsumeRestAPIs<MPCB>.GetAsync("MPCBAPI");
                // This check guards the delete below: a null or empty response leaves the stored
                // rows in place, and the method falls through to return false.
                if (objMPCBs != null && objMPCBs.Count > 0)
                {
                    // The table is emptied before the loop so that afterwards it holds exactly the
                    // server's current list rather than old rows plus new ones; the delete has to
                    // run before the first insert.
                    objMPCBDB.DeleteMPCB();
                    foreach (var item in objMPCBs)
                    {
                        // Worked example: of three fetched rows, the one with IsMRPShown false is
                        // stored with MRP set to the notice text, the other two keep the server's
                        // MRP, and all three are added.
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objMPCBDB.AddMPCB(item);
                    }
                    // This is reached only after the loop has added every fetched row.
                    return true;
                }

            }
            catch (Exception)
            {

            }

            // This is reached both when the response was null or empty and when any step threw, so
            // a false result does not tell the caller which of the two happened.
            return false;
        }
        /// <summary>
        /// The same steps as GetALLMPCBList, applied to the MS_IS table and the MotorStarters_ISAPI
        /// endpoint.
        /// </summary>
        public async Task<bool> GetALLMS_ISList()
        {

            MS_ISDB objMS_ISDB = new MS_ISDB();
            List<MS_IS> objMS_ISs = new List<MS_IS>();
            try
            {
                ConsumeRestAPIs<MS_IS> consumeRest = new ConsumeRestAPIs<MS_IS>();
                objMS_ISs = await ConsumeRestAPIs<MS_IS>.GetAsync("MotorStarters_ISAPI");
                if (objMS_ISs != null && objMS_ISs.Count > 0)
                {
                    // The clear happens only inside the non-empty branch, so an empty reply never
                    // leaves this table blank.
                    objMS_ISDB.DeleteMS_IS();
                    foreach (var item in objMS_ISs)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objMS_ISDB.AddMS_IS(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {

            }

            return false;
        }
        /// <summary>
        /// The same steps, applied to the OLR_Relay table and the OLR_RelayAPI endpoint.
        /// </summary>
        public async Task<bool> GetALLOLR_RelayList()
        {
            OLR_RelayDB objOLR_RelayDB = new OLR_RelayDB();
            List<OLR_Relay> objOLR_Relays = new List<OLR_Relay>();
            try
            {
                ConsumeRestAPIs<OLR_Relay> consumeRest = new ConsumeRestAPIs<OLR_Relay>();
                objOLR_Relays = await ConsumeRestAPIs<OLR_Relay>.GetAsync("OLR_RelayAPI");
                if (objOLR_Relays != null && objOLR_Relays.Count > 0)
                {
                    objOLR_RelayDB.DeleteOLR_Relay();
                    foreach (var item in objOLR_Relays)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objOLR_RelayDB.AddOLR_Relay(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {

            }

            return false;
        }
        /// <summary>
        /// The same steps, applied to the PowerContactors table and the PowerContactorsAPI
        /// endpoint.
        /// </summary>
        public async Task<bool> GetAllPowerContactorList()
        {
            PowerContactorsDB objPowerContactorsDB = new PowerContactorsDB();
            List<PowerContactors> objPowerContactorss = new List<PowerContactors>();
            try
            {
                ConsumeRestAPIs<PowerContactors> consumeRest = new ConsumeRestAPIs<PowerContactors>();
                objPowerContactorss = await ConsumeRestAPIs<PowerContactors>.GetAsync("PowerContactorsAPI");
                if (objPowerContactorss != null && objPowerContactorss.Count > 0)
                {
                    objPowerContactorsDB.DeletePowerContactors();
                    foreach (var item in objPowerContactorss)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objPowerContactorsDB.AddPowerContactors(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// The same steps, applied to the ControlContactors table and the ControlContactorsAPI
        /// endpoint.
        /// </summary>
        public async Task<bool> GetAllControlContactorList()
        {
            ControlContactorsDB objControlContactorsDB = new ControlContactorsDB();
            List<ControlContactors> objControlContactorss = new List<ControlContactors>();
            try
            {
                ConsumeRestAPIs<ControlContactors> consumeRest = new ConsumeRestAPIs<ControlContactors>();
                objControlContactorss = await ConsumeRestAPIs<ControlContactors>.GetAsync("ControlContactorsAPI");
                if (objControlContactorss != null && objControlContactorss.Count > 0)
                {
                    objControlContactorsDB.DeleteControlContactors();
                    foreach (var item in objControlContactorss)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objControlContactorsDB.AddControlContactors(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// The same steps, applied to the control gear accessories table through ControlGear_AccSql
        /// and the ControlGear_AccAPI endpoint.
        /// </summary>
        public async Task<bool> GetAllControlGearAccList()
        {
            ControlGear_AccSql objControlGear_Acc = new ControlGear_AccSql();
            List<ControlGear_AccModel> objControlGearAccTable = new List<ControlGear_AccModel>();
            try
            {
                ConsumeRestAPIs<ControlGear_AccModel> consumeRest = new ConsumeRestAPIs<ControlGear_AccModel>();
                objControlGearAccTable = await ConsumeRestAPIs<ControlGear_AccModel>.GetAsync("ControlGear_AccAPI");
                if (objControlGearAccTable != null && objControlGearAccTable.Count > 0)
                {
                    objControlGear_Acc.DeleteControlGear_Acc();
                    foreach (var item in objControlGearAccTable)
                    {
                        if (!item.IsMRPShown)
                        {
                            // The notice text overwrites whatever MRP value the server sent for
                            // this row before it is stored.
                            item.MRP = "MRP is Available On Request";
                        }
                        objControlGear_Acc.AddControlGear_Acc(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// The same steps, applied to the MPCB accessories table through ControlGear_MPCBAccSql and
        /// the ControlGear_MPCBAccAPI endpoint.
        /// </summary>
        public async Task<bool> GetAllControlGearMPCBAccList()
        {
            ControlGear_MPCBAccSql objControlGear_MPCBAcc = new ControlGear_MPCBAccSql();
            List<ControlGear_MPCBAccModel> objControlGearMPCBAccTable = new List<ControlGear_MPCBAccModel>();
            try
            {
                ConsumeRestAPIs<ControlGear_MPCBAccModel> consumeRest = new ConsumeRestAPIs<ControlGear_MPCBAccModel>();
                objControlGearMPCBAccTable = await ConsumeRestAPIs<ControlGear_MPCBAccModel>.GetAsync("ControlGear_MPCBAccAPI");
                if (objControlGearMPCBAccTable != null && objControlGearMPCBAccTable.Count > 0)
                {
                    objControlGear_MPCBAcc.DeleteControlGear_MPCBAccModel();
                    foreach (var item in objControlGearMPCBAccTable)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objControlGear_MPCBAcc.AddControlGear_MPCBAccModel(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// The same steps, applied to the spares table through ControlGear_SparesSql and the
        /// ControlGear_SparesAPI endpoint.
        /// </summary>
        public async Task<bool> GetAllControlGearSparesList()
        {
            ControlGear_SparesSql objControlGear_Spares = new ControlGear_SparesSql();
            List<ControlGear_SparesModel> objControlGear_Spares_List = new List<ControlGear_SparesModel>();
            try
            {
                ConsumeRestAPIs<ControlGear_SparesModel> consumeRest = new ConsumeRestAPIs<ControlGear_SparesModel>();
                objControlGear_Spares_List = await ConsumeRestAPIs<ControlGear_SparesModel>.GetAsync("ControlGear_SparesAPI");
                if (objControlGear_Spares_List != null && objControlGear_Spares_List.Count > 0)
                {
                    objControlGear_Spares.DeleteControlGear_SparesModel();
                    foreach (var item in objControlGear_Spares_List)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objControlGear_Spares.AddControlGear_SparesModel(item);
                    }
                    return true;
                }

            }
            catch (Exception)
            {
            }

            // False here means either that no spares rows arrived or that an exception was caught.
            return false;
        }
    }
}
