/*
 * Refreshes local SQLite tables for automation products from the web service, one category per
 * method. Each method fetches a list through ConsumeRestAPIs<T>.GetAsync. A non-null, non-empty
 * reply makes it clear that category's table and then add each row, first putting a fixed text
 * into MRP where IsMRPShown is false. A null or empty reply, or any exception, returns false; only
 * a null or empty reply is certain to leave the table untouched. The methods share only the
 * ApiControllerName field and none calls another.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.Model.AutomationModel;
using Plugin.Connectivity;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// Stateless apart from the controller name; database objects and lists are created fresh on
    /// each call.
    /// </summary>
    public class AutomationWebServiceCall
    {
        /// <summary>
        /// Set by each method right before its GetAsync call and read on the same line, so it only
        /// reflects the most recent call.
        /// </summary>
        string ApiControllerName = string.Empty;

        /// <summary>
        /// Returns true once the server's rows were stored, and false on a null or empty reply or
        /// an exception.
        /// </summary>
        public async Task<bool> GetAllAutomation_AC_DrivesList()
        {
            try
            {
                List<Automation_AC_Drives> lstAutomation_AC_Drives = new List<Automation_AC_Drives>();
                Automation_AC_DrivesSql objAutomation_AC_Drives = new Automation_AC_DrivesSql();
                ConsumeRestAPIs<Automation_AC_Drives> RestAPI = new ConsumeRestAPIs<Automation_AC_Drives>();
                

                // This controller and Automation_AC_DrivesSql are distinct from the ACDriveApi
                // controller and AcDriversDB used by GetAllACdrivers, even though both delete
                // methods share a name.
                ApiControllerName = "Automation_AC_DrivesAPI";
                lstAutomation_AC_Drives = await ConsumeRestAPIs<Automation_AC_Drives>.GetAsync(ApiControllerName);

                if (lstAutomation_AC_Drives != null && lstAutomation_AC_Drives.Count > 0)
                {
                    // Runs only after a non-empty list arrived, so the old rows are replaced
                    // instead of sitting beside the new ones. An insert that throws leaves only
                    // the rows added before it.
                    objAutomation_AC_Drives.DeleteAllAutomation_ACDrivers();
                    foreach (Automation_AC_Drives item in lstAutomation_AC_Drives)
                    {
                        // Example: a row arriving with IsMRPShown false is stored with MRP set to
                        // the fixed text, whatever the server sent.
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objAutomation_AC_Drives.AddobjAutomation_AC_Drives(item);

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
        /// Second AC drive refresh: reads ACDriveApi into AcDriversDB, with the same
        /// delete-then-add order, MRP substitution and true/false meaning as the method above.
        /// </summary>
        public async Task<bool> GetAllACdrivers()
        {
            try
            {
                List<Automation_ACDrives> lstAutomation_ACDrives = new List<Automation_ACDrives>();
                AcDriversDB objAcDriversDB = new AcDriversDB();
                ConsumeRestAPIs<Automation_ACDrives> RestAPI = new ConsumeRestAPIs<Automation_ACDrives>();
              

                ApiControllerName = "ACDriveApi";
                lstAutomation_ACDrives = await ConsumeRestAPIs<Automation_ACDrives>.GetAsync(ApiControllerName);

                if (lstAutomation_ACDrives != null && lstAutomation_ACDrives.Count > 0)
                {
                    objAcDriversDB.DeleteAllAutomation_ACDrivers();
                    foreach (Automation_ACDrives item in lstAutomation_ACDrives)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objAcDriversDB.AddAutomation_ACDrivers(item);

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
        /// HMI refresh: reads HMIApi and rewrites HMLDB. It returns false on a null or empty reply
        /// or an exception.
        /// </summary>
        public async Task<bool> GetAllHML()
        {
            try
            {
                List<Automation_HMI> lstAutomation_HMI = new List<Automation_HMI>();
                HMLDB objHMLDB = new HMLDB();
                ConsumeRestAPIs<Automation_HMI> RestAPI = new ConsumeRestAPIs<Automation_HMI>();
           

                ApiControllerName = "HMIApi";
                lstAutomation_HMI = await ConsumeRestAPIs<Automation_HMI>.GetAsync(ApiControllerName);

                if (lstAutomation_HMI != null && lstAutomation_HMI.Count > 0)
                {
                    objHMLDB.DeleteAutomation_HMI();
                    foreach (Automation_HMI item in lstAutomation_HMI)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objHMLDB.AddAutomation_HMI(item);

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
        /// PLC refresh: reads PLCApi and rewrites PLCDB, following the same pattern.
        /// </summary>
        public async Task<bool> GetPCL()
        {
            try
            {
                List<Automation_PLC> lstAutomation_PLC = new List<Automation_PLC>();
                PLCDB objPLC = new PLCDB();
                ConsumeRestAPIs<Automation_PLC> RestAPI = new ConsumeRestAPIs<Automation_PLC>();
                

                ApiControllerName = "PLCApi";
                lstAutomation_PLC = await ConsumeRestAPIs<Automation_PLC>.GetAsync(ApiControllerName);

                if (lstAutomation_PLC != null && lstAutomation_PLC.Count > 0)
                {
                    objPLC.DeleteAutomation_PLC();
                    foreach (Automation_PLC item in lstAutomation_PLC)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objPLC.AddAutomation_PLC(item);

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
        /// Reads SoftStartersApi into SoftStarterAccDB. This is a separate table from the one
        /// GetSoftStarters fills from Automation_SoftStartersApi, so the two do not overwrite each
        /// other.
        /// </summary>
        public async Task<bool> GetSoftStartersAcc()
        {
            try
            {
                List<Automation_SoftStartersAcc> lstAutomation_SoftStarters = new List<Automation_SoftStartersAcc>();
                SoftStarterAccDB objSoftStarterDB = new SoftStarterAccDB();
                ConsumeRestAPIs<Automation_SoftStartersAcc> RestAPI = new ConsumeRestAPIs<Automation_SoftStartersAcc>();
                

                ApiControllerName = "SoftStartersApi";
                lstAutomation_SoftStarters = await ConsumeRestAPIs<Automation_SoftStartersAcc>.GetAsync(ApiControllerName);

                if (lstAutomation_SoftStarters != null && lstAutomation_SoftStarters.Count > 0)
                {
                    objSoftStarterDB.DeleteAutomation_SoftStarters();
                    foreach (Automation_SoftStartersAcc item in lstAutomation_SoftStarters)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSoftStarterDB.AddAutomation_SoftStarters(item);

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
        /// Reads Automation_SoftStartersApi into SoftStarterDB with the same delete-then-add order,
        /// returning true only after every row was added.
        /// </summary>
        public async Task<bool> GetSoftStarters()
        {
            try
            {
                List<Automation_SoftStarters> lstAutomation_SoftStarters = new List<Automation_SoftStarters>();
                SoftStarterDB objSoftStarterDB = new SoftStarterDB();
                ConsumeRestAPIs<Automation_SoftStarters> RestAPI = new ConsumeRestAPIs<Automation_SoftStarters>();
               

                ApiControllerName = "Automation_SoftStartersApi";
                lstAutomation_SoftStarters = await ConsumeRestAPIs<Automation_SoftStarters>.GetAsync(ApiControllerName);

                if (lstAutomation_SoftStarters != null && lstAutomation_SoftStarters.Count > 0)
                {
                    objSoftStarterDB.DeleteAutomation_SoftStart();
                    foreach (Automation_SoftStarters item in lstAutomation_SoftStarters)
                    {
                        if (!item.IsMRPShown)
                        {
                            item.MRP = "MRP is Available On Request";
                        }
                        objSoftStarterDB.AddAutomation_SoftStart(item);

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
