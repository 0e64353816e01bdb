/*
 * Shows a list of discontinued products from a local SQLite store and refreshes that store from a
 * web API when the server's sync record says the data changed. Each time the page appears, it
 * starts the sync check without waiting for it, then binds whatever rows the store already holds.
 * The sync compares the local and server records for the "DiscontinuedProducts" table. If a
 * refresh is due, it downloads the rows, replaces the stored ones and rebinds the list. Errors go
 * to the app error log, and a label shows when there is no connection.
 */
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.DiscontinuedProducts;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Model.DiscontinueProductsModel;
using CyleRa.Model.SyncDataModel;
using CyleRa.WebServiceCall;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Selection.DiscountinuedProductsView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiscontinueProductsView : ContentPage
    {
        DiscontinuedDBSql objDiscontinuedDBSql = new DiscontinuedDBSql();
        List<DiscontinueModel> lstDiscontinueModel = new List<DiscontinueModel>();
        /// <summary>
        /// Local sync records, null until Disconitnuedproducts first reads them.
        /// </summary>
        List<SyncDataFromDBModel> lstSyncDataFromDBModel;
        /// <summary>
        /// Starts empty, so the null check in Disconitnuedproducts passes offline; no server record
        /// then matches and no refresh runs.
        /// </summary>
        List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();
        bool IsInternetConnected;
        public CheckInternetConnection objCheckInternetConnection = new CheckInternetConnection();
        SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();
        DiscontinuedProductWebServiceCall objDiscontinuedProductWebServiceCall = new DiscontinuedProductWebServiceCall();


        public DiscontinueProductsView()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            // This async void call returns at its first await, so the lines below read the store
            // before any download ends; a finished download rebinds the list itself.
            Disconitnuedproducts();
            lstDiscontinueModel =objDiscontinuedDBSql.GetDiscontinuedlist().ToList();
            // With an empty store the ItemsSource is left as it was.
            if (lstDiscontinueModel.Count > 0)
            {
                xDiscontinuedProducts.ItemsSource = lstDiscontinueModel;
            }

        }

        public async void Disconitnuedproducts()
        {
            try
            {
                // The progress dialog is disposed when the using block ends, including on the
                // early return below.
                using (var dialog = Acr.UserDialogs.UserDialogs.Instance.Progress("Loading DisConitnued Products..."))
                {
                    lstSyncDataFromDBModel = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        // Only fetched when connected; otherwise the field keeps its earlier
                        // contents, which at first is the empty list.
                        lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                    }
                    else
                    {
                        xNoInterConnectionlbl.IsVisible = true;
                    }
                    if (lstSyncDataFromDBModel != null && lstSyncDataFromServer != null)
                    {
                        SyncDataFromDBModel objLocalUpdatedData = lstSyncDataFromDBModel.FirstOrDefault(s => s.SyncTableName == "DiscontinuedProducts");
                        SyncDataFromDBModel objSeverUpdatedData = lstSyncDataFromServer.FirstOrDefault(s => s.SyncTableName == "DiscontinuedProducts");
                        if (objSeverUpdatedData != null && objLocalUpdatedData != null)
                        {
                            // A refresh is due if the server date is newer, the store is empty, or
                            // the server ItemCount differs from the stored row count. For example,
                            // a server ItemCount of 12 with 10 stored rows triggers a download
                            // even when the dates are equal.
                            if (objSeverUpdatedData.UpdatedDate > objLocalUpdatedData.UpdatedDate || objDiscontinuedDBSql.GetDiscontinuedlist().Count() == 0 || objSeverUpdatedData.ItemCount != objDiscontinuedDBSql.GetDiscontinuedlist().Count())
                            {
                                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                                {
                                    // The download runs first as the left operand, and Result
                                    // waits for it. The date is only compared once it has returned
                                    // true.
                                    if (GetDiscontinuedProductList().Result && objSeverUpdatedData.UpdatedDate > objLocalUpdatedData.UpdatedDate)
                                    {
                                        // The stored sync record is overwritten with the server's
                                        // only once the download stored the rows. Only a newer date
                                        // does this; a count mismatch leaves it as is.
                                        objSyncDataFromLocalDB.UpdateSyncDataFromDBModel(objSeverUpdatedData);
                                    }
                                    // After the download the bar is filled in 100 steps of 20 ms
                                    // each, about two seconds in all.
                                    for (int i = 1; i <= 100; i++)
                                    {
                                        dialog.PercentComplete = i;
                                        await Task.Delay(20);
                                    }
                                }
                                else
                                {
                                    xNoInterConnectionlbl.IsVisible = true;
                                    // Leaving here disposes the dialog but does not reach
                                    // HideLoading below.
                                    return;
                                }
                            }
                        }
                    }
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ExceptionalError)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ExceptionalError.Message, ExceptionalError.StackTrace, Convert.ToString(ExceptionalError.InnerException));
            }
        }
        /// <summary>
        /// Fetches the server sync records into lstSyncDataFromServer, the same way
        /// Disconitnuedproducts does; as async void it cannot be awaited by a caller.
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    var objConsumeRestAPIs = new ConsumeRestAPIs<SyncDataFromDBModel>();
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
                else
                {
                    xNoInterConnectionlbl.IsVisible = true;
                }
            }
            catch (Exception ExceptionalError)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ExceptionalError.Message, ExceptionalError.StackTrace, Convert.ToString(ExceptionalError.InnerException));
            }
        }



        /// <summary>
        /// Returns true only when the API gave at least one row and the rows were written and
        /// bound. A null or empty response, or an exception, returns false and leaves the stored
        /// rows untouched by this call.
        /// </summary>
        public async Task<bool> GetDiscontinuedProductList()
        {
            // These locals shadow the page fields of the same names, so the fields keep their values;
            // the list is bound to the downloaded rows below.
            List<DiscontinueModel> lstDiscontinueModel = new List<DiscontinueModel>();
            DiscontinuedDBSql objDiscontinuedDBSql = new DiscontinuedDBSql();

            try
            {
                var objConsumeRestAPIs = new ConsumeRestAPIs<DiscontinueModel>();
                lstDiscontinueModel = await ConsumeRestAPIs<DiscontinueModel>.GetAsync("DiscontinuedProductsAPI");
                if (lstDiscontinueModel != null && lstDiscontinueModel.Count > 0)
                {
                    // All stored rows are deleted before the downloaded ones are added one at a
                    // time, so the table ends up holding exactly the server's list.
                    objDiscontinuedDBSql.DeleteALlFromDiscontinued();
                    foreach (var itemLstDiscontinueModel in lstDiscontinueModel)
                    {
                        objDiscontinuedDBSql.AddToDiscontinued(itemLstDiscontinueModel);
                    }
                    // Binds the downloaded list directly, so the page shows the new rows without
                    // reading the store again.
                    xDiscontinuedProducts.ItemsSource = lstDiscontinueModel;
                    return true;
                }
            }
            catch (Exception ExceptionalError)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, methodName, ExceptionalError.Message, ExceptionalError.StackTrace, Convert.ToString(ExceptionalError.InnerException));
            }
            return false;
        }

    }
}
