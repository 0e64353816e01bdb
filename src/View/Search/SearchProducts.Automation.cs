/*
 * Brings six automation product tables in local storage up to date with the server, one table
 * after another. Each table's sync entry from the local list is paired with the server entry of
 * the same name. Both lists are fields of the page. The entries' dates and item counts decide
 * whether to download. Each table has its own web service call. The server's sync entry is written
 * back locally only when that call returns true and the server date is newer. With no
 * connectivity, the pass stops at the first table that needs data and shows the no-connection
 * label.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.AutomationDB;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Model.AutomationModel;
using CyleRa.Model.SyncDataModel;
using CyleRa.WebServiceCall;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Search
{
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Runs on the caller's thread and blocks on each web call through .Result. It returns only
        /// when every needed download has finished or the pass has stopped offline. Tables are
        /// handled in this fixed order: ACDrives, AC_Drives, HMI, SoftStartersAcc, SoftStarters,
        /// PLC.
        /// </summary>
        public void GetAutomation()
        {
            AutomationWebServiceCall objAutomationWebServiceCall = new AutomationWebServiceCall();
            // This is checked once here and reused by the first two tables. The later four check
            // again before their own download.
            IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
            // Both lists must be non-null and non-empty. If not, this table is skipped without any
            // message and the method goes on to the next table, which repeats the same test.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // FirstOrDefault returns the first match, so later entries with the same table
                // name are ignored. If there is no match it returns null.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_ACDrives");
                // This entry comes from the server list and holds its UpdatedDate and ItemCount.
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_ACDrives");

                // A table that appears in only one of the two lists is left alone.
                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // A download is needed when the server date is newer, the local list is empty,
                    // or the local row count differs from the server ItemCount. Because of
                    // short-circuiting, the local list is read only when the server date is not
                    // newer. Example: equal dates, ItemCount 50 and 48 local rows gives a
                    // download; equal dates and 50 local rows gives none.
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objAcDriversDB.GetAutomation_ACDriversList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objAcDriversDB.GetAutomation_ACDriversList()).Count())))
                    {
                        if (IsInternetConnected)
                        {
                            // The date test here decides only whether the sync entry is updated,
                            // not whether the rows are downloaded. In the 48-of-50 case the rows
                            // are fetched but the local entry keeps its date, so the next pass
                            // compares the same dates again.
                            if (objAutomationWebServiceCall.GetAllACdrivers().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                // This writes the server's sync entry into the local sync store.
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Returning here means the later tables are not examined in this pass.
                            // Tables handled earlier keep whatever they already downloaded.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            // "Automation_AC_Drives" is a separate sync name from "Automation_ACDrives" above. It
            // has its own local list and web call.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_AC_Drives");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_AC_Drives");

                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // The same three-way test as the first table, using the count from
                    // objAutomation_AC_DrivesSql.
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objAutomation_AC_DrivesSql.GetobjAutomation_AC_DrivesList()).Count())))
                    {
                        if (IsInternetConnected)
                        {
                            // Uses the IsInternetConnected value taken at the start of the method,
                            // not a fresh check.
                            if (objAutomationWebServiceCall.GetAllAutomation_AC_DrivesList().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // Stops the pass before the HMI, soft starter and PLC tables are
                            // looked at.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_HMI");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_HMI");

                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objHMLDB.GetAutomation_HMIList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objHMLDB.GetAutomation_HMIList()).Count())))
                    {
                        // Checked again here, so a connection lost during the earlier downloads is
                        // caught before this table's call.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objAutomationWebServiceCall.GetAllHML().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            // The accessories table follows the same steps, with its count taken from
            // objSoftStarterAccDB.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStartersAcc");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStartersAcc");

                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objSoftStarterAccDB.GetAutomation_SoftStartersList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objSoftStarterAccDB.GetAutomation_SoftStartersList()).Count())))
                    {
                        // Checked again for the same reason as for the HMI table.
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objAutomationWebServiceCall.GetSoftStartersAcc().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                // "Automation_SoftStarters" is compared against its own local list and fetches
                // that table, as "Automation_SoftStartersAcc" above fetches the accessories.
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStarters");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_SoftStarters");

                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    // The local count comes from objSoftStarterDB, a different store from the
                    // objSoftStarterAccDB used for the accessories above.
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objSoftStarterDB.GetAutomation_SoftStartList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objSoftStarterDB.GetAutomation_SoftStartList()).Count())))
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            if (objAutomationWebServiceCall.GetSoftStarters().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
            // PLC is the last table in the pass. After it the method ends without showing anything
            // on success.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                SyncDataFromDBModel objSyncDataFromDB = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "Automation_PLC");
                SyncDataFromDBModel objSyncDataFromServer = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "Automation_PLC");

                if (objSyncDataFromDB != null && objSyncDataFromServer != null)
                {
                    if (!(!(objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate) && ((objPLC.GetAutomation_PLCList()).Count() != 0 && objSyncDataFromServer.ItemCount == (objPLC.GetAutomation_PLCList()).Count())))
                    {
                        IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                        if (IsInternetConnected)
                        {
                            // GetPCL is the call used for "Automation_PLC". As for the other
                            // tables, a false result leaves the sync entry unchanged and shows no
                            // message.
                            if (objAutomationWebServiceCall.GetPCL().Result && objSyncDataFromServer.UpdatedDate > objSyncDataFromDB.UpdatedDate)
                            {
                                this.objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSyncDataFromServer);
                            }
                        }
                        else
                        {
                            // The label stays visible after this return. Nothing in this method
                            // hides it again on a later successful pass.
                            xNoInterConnectionlbl.IsVisible = true;
                            return;
                        }
                    }
                }
            }
        }
    }
}
