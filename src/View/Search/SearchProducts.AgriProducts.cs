/*
 * Keeps ten locally stored agri-product lists in step with the server, one table at a time, inside
 * the SearchProducts page. The local sync records in lstSyncDataFromDBModel are matched by table
 * name against the server's sync records in lstSyncDataFromServer. A table is reloaded when its
 * server date is newer, its local list is empty, or its row count differs from the server's
 * ItemCount. The reload runs through AgriProductsWebServiceCall, and the local sync record is then
 * replaced through objSyncDataFromLocalDB. Both lists must be filled before GetAgriProducts is
 * called, or no table is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CarouselView.FormsPlugin.Abstractions;
using CyleRa.Model.AgriProductsModel;
using CyleRa.DatabaseSqlLite.SyncData;
using Acr.UserDialogs;
using CyleRa.WebServiceCall;
using CyleRa.Model.SyncDataModel;
using CyleRa.DatabaseSqlLite.AgriProducts;
using CyleRa.CommonUtlity;

namespace CyleRa.View.Search
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchProducts : ContentPage
    {
        /// <summary>
        /// Sync records read from the local database, one per table name, each with an UpdatedDate;
        /// GetAgriProducts only reads this list and never changes it.
        /// </summary>
        List<SyncDataFromDBModel> lstSyncDataFromDBModel;
        /// <summary>
        /// Holds the result of the latest connectivity check made in GetAgriProducts, and keeps
        /// that value after the method returns.
        /// </summary>
        bool IsInternetConnected;

        /// <summary>
        /// Runs the same check for ten tables in a fixed order, from the single-phase starters to
        /// the three-phase starters. Each block looks up the table's local and server sync records,
        /// decides whether a reload is needed, checks connectivity, downloads, and saves the
        /// server's sync record. Going offline at a table that needs a reload shows the
        /// no-connection label and ends the method, except at the timers table; tables handled
        /// earlier keep their new data.
        /// </summary>
        public void GetAgriProducts()
        {
            // One service instance is shared by all ten downloads in this call.
            AgriProductsWebServiceCall objAgriProductsWebServiceCall = new AgriProductsWebServiceCall();
            // Both variables are reused by every block and overwritten at the start of each one,
            // so a value from an earlier table never carries into a later block.
            SyncDataFromDBModel objLocalDBTable, objCloudDBTable;
            // The same guard opens every block. Since neither list changes inside the method,
            // either all ten blocks run or none does; with a null or empty list the method ends
            // without a download and without showing the label.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-1  to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_1PhaseStarter" select s).FirstOrDefault();
                // FirstOrDefault gives null when the table name is missing from a list, which
                // skips this table at the null checks below; if a name appears twice, only the
                // first record is used.
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_1PhaseStarter" select s).FirstOrDefault();
                // Either of three triggers starts a reload: a later server date, an empty local
                // list, or a count mismatch. For example, if the dates are equal but the server's
                // ItemCount is 40 and the local list holds 38 rows, the table is reloaded.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objPhase1DB.GetPhase1List().Count() == 0
                    || objCloudDBTable.ItemCount != objPhase1DB.GetPhase1List().Count()))
                {
                    // The sync date is saved only after the download succeeds. If the
                    // device is offline, the stored date stays old, so a later call compares the
                    // dates again.
                    // Connectivity is checked again for each table that needs a reload, not once
                    // for the whole method.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    // A true result goes straight to the download, and false takes the offline
                    // branch below.
                    if (IsInternetConnected)
                    {
                        // Result blocks until the download finishes, so the tables are fetched one
                        // after another. The date check stops the sync record from being rewritten
                        // when the reload came only from an empty list or a count mismatch with
                        // equal dates; in the 40 against 38 example, the data is fetched but the
                        // sync record stays as it was.
                        if (objAgriProductsWebServiceCall.GetALLPhase1List().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        // The notice is made visible here, and this method never hides it again.
                        xNoInterConnectionlbl.IsVisible = true;
                        // Returning here leaves every later table unchecked until the method is
                        // called again; earlier tables that already downloaded keep their updated
                        // sync records.
                        return;
                    }
                    
                }

            }
            // Flat-cable block: same steps as the first table, with objFlatCableDB giving the
            // local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-2  to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_SC_FlatCables" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_SC_FlatCables" select s).FirstOrDefault();
                // The local list is read twice in this condition, once for the empty test and once
                // for the count comparison.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objFlatCableDB.GetFlatCableList().Count() == 0
                    || objCloudDBTable.ItemCount != objFlatCableDB.GetFlatCableList().Count()))
                {
                    // The sync date is saved only after the download succeeds, as for the first table.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // A false result from the download leaves the old sync date in place, so
                        // this table is compared again on the next call.
                        if (objAgriProductsWebServiceCall.GetALLFlatCablesList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        // Stops before the capacitors table and every later one.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }

            }
            // Capacitor block: same steps, with objCapacitorsDB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-3 to Reload the data

                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProducts_Capacitors" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProducts_Capacitors" select s).FirstOrDefault();
                // Both records must exist; if the server has no capacitor record, this table is
                // never reloaded, even when the local list is empty.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objCapacitorsDB.GetCapacitorsList().Count() == 0
                    || objCloudDBTable.ItemCount != objCapacitorsDB.GetCapacitorsList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Only a true result together with a later server date lets the server's
                        // sync record replace the local one.
                        if (objAgriProductsWebServiceCall.GetALlAgriCapacitorsList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }

            }
            // Communication-device block: same steps, with objCommunicationDeviceDB giving the
            // local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-4 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_CommDevice" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_CommDevice" select s).FirstOrDefault();
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objCommunicationDeviceDB.GetCommunicationDeviceList().Count() == 0
                    || objCloudDBTable.ItemCount != objCommunicationDeviceDB.GetCommunicationDeviceList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Waits for this download before the timers table is checked.
                        if (objAgriProductsWebServiceCall.GetALlCommunicationDeviceList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        // Stops before the timers table and every later one.
                        return;
                    }
                }

            }
            // Timer block: same steps, with ObjagriTimersDB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-5 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_Timers" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_Timers" select s).FirstOrDefault();
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || ObjagriTimersDB.GetAgriTimersList().Count() == 0
                    || objCloudDBTable.ItemCount!= ObjagriTimersDB.GetAgriTimersList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    // When offline, this block has no else branch, so the notice is not shown and
                    // the method goes on to check the next table.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // As in the other blocks, the sync record is saved only when the download
                        // returns true and the server date is later.
                        if (objAgriProductsWebServiceCall.GetAllAgriTimersList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }

                }
            }
            // SCPD block: reached even when the timer block found the device offline, so
            // connectivity is checked again here before any download.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-6 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_SCPD" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_SCPD" select s).FirstOrDefault();
                // Same triggers as the other tables, counted against objSCPDDB.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objSCPDDB.GetSCPDList().Count() == 0
                    || objCloudDBTable.ItemCount!= objSCPDDB.GetSCPDList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // A false result leaves this table marked out of date for the next call.
                        if (objAgriProductsWebServiceCall.GetALLSCPDDBList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        // Being offline here shows the notice and stops before the water-level
                        // table.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }

            }
            // Water-level block: same steps, with objWaterLevelDB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-7 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_WaterLevel" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_WaterLevel" select s).FirstOrDefault();
                // An empty local list forces a reload even when the server date is not newer.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objWaterLevelDB.GetWaterLevelList().Count() == 0
                    || objCloudDBTable.ItemCount!= objWaterLevelDB.GetWaterLevelList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // The sync record is saved only for a later server date, so an equal or
                        // older server date leaves it unchanged.
                        if (objAgriProductsWebServiceCall.GetALLWaterLevelList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        // Stops before the SPPR table and every later one.
                        return;
                    }
                }

            }
            // SPPR block: same steps, with objSPPRDB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-8 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_SPPR" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_SPPR" select s).FirstOrDefault();
                // Server ItemCount is compared with the full local list count, so any difference
                // in either direction triggers a reload.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objSPPRDB.GetSPPRList().Count() == 0
                    || objCloudDBTable.ItemCount != objSPPRDB.GetSPPRList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // Waits for this download before the spares table is checked.
                        if (objAgriProductsWebServiceCall.GetALLSPPRList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }

            }
            // Spares block: same steps, with objSparesDB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-9 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_Spares" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_Spares" select s).FirstOrDefault();
                // A missing local or server sync record for spares skips this table entirely.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objSparesDB.GetSparesList().Count() == 0
                    || objCloudDBTable.ItemCount!= objSparesDB.GetSparesList().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // A failed download leaves the old sync date so the table is compared
                        // again on a later call.
                        if (objAgriProductsWebServiceCall.GetALLSparesList().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                        // Stops before the three-phase starter table, the last one checked.
                        return;
                    }
                }

            }
            // Three-phase starter block: the last table, with objPhase3DB giving the local rows.
            if (lstSyncDataFromDBModel != null && lstSyncDataFromDBModel.Count > 0 && lstSyncDataFromServer != null && lstSyncDataFromServer.Count > 0)
            {
                //Updated Date Compare for Table-10 to Reload the data
                objLocalDBTable = (from s in lstSyncDataFromDBModel where s.SyncTableName == "AgriProduct_3PhaseStarter" select s).FirstOrDefault();
                objCloudDBTable = (from s in lstSyncDataFromServer where s.SyncTableName == "AgriProduct_3PhaseStarter" select s).FirstOrDefault();
                // Same three triggers as the first table, counted against objPhase3DB.
                if (objCloudDBTable != null && objLocalDBTable != null && (objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate || objPhase3DB.GetPhase3List().Count() == 0
                    || objCloudDBTable.ItemCount != objPhase3DB.GetPhase3List().Count()))
                {
                    // The date is saved only after the download succeeds, as for the earlier tables.
                    IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                    if (IsInternetConnected)
                    {
                        // After this download the method ends, whether or not the sync record was
                        // saved.
                        if (objAgriProductsWebServiceCall.GetALLPhase3List().Result && objCloudDBTable.UpdatedDate > objLocalDBTable.UpdatedDate)
                            objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objCloudDBTable);
                    }
                    else
                    {
                        // Being offline at this last table shows the notice; the method would end
                        // here anyway.
                        xNoInterConnectionlbl.IsVisible = true;
                        return;
                    }
                }

            }

        }
    }
}
