/*
 * Refreshes the page's sync data and drives a quantity stepper. Both sync methods check
 * connectivity first: online they call a REST endpoint, offline they show the no-connection label
 * and load the local database's sync list into the shared lstSyncDataFromServer field. The stepper
 * handlers parse QuantityLabel's text as an integer, adjust it and write it back. Each method logs
 * its exceptions instead of rethrowing them.
 */
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.SyncData;
using CyleRa.Model.SyncDataModel;
using MeldaNix.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CyleRa.View.HomePage
{
    public partial class MasterHomePageDetail : ContentPage
    {
   
        /// <summary>
        /// Callers await the refresh before reading lstSyncDataFromServer; every failure is caught
        /// and logged here rather than reaching the caller.
        /// </summary>
        public async Task GetSyncUpdatedListonly()
        {
            try
            {
                //downloading the Datafrom sync tables API
                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                // The branch follows the result just stored in IsInternetConnected, and either
                // branch replaces lstSyncDataFromServer as a whole.
                if (IsInternetConnected)
                {
                    lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
                }
                else
                {
                    //Internet connection shows that internet not avaialble
                    xNoInterConnectionlbl.IsVisible = true;
                    // ToList materialises the local rows once so later readers of the field don't
                    // re-enumerate the source.
                    lstSyncDataFromServer = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // The exception is logged and swallowed, so an awaiting caller sees the refresh
                // complete with whatever list the field already held.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));               
            }
        }

        void BtnDecrementClicked(object sender, EventArgs e)
        {
            try
            {
                // Non-numeric text throws FormatException, and out-of-range text throws
                // OverflowException; both land in the catch and leave the label unchanged.
                int qty_value = Convert.ToInt32(QuantityLabel.Text) ;
                // The quantity never goes below 1: "2" becomes "1", and at "1" nothing happens.
                if (qty_value > 1)
                {
                    QuantityLabel.Text = Convert.ToString(qty_value - 1); // Decreasing the label by 1
                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        void BtnIncreamentClicked(object sender, EventArgs e)
        {
            try
            {
                 
                int qty_value = Convert.ToInt32(QuantityLabel.Text);
                // "4" becomes "5"; no upper bound is applied here.
                QuantityLabel.Text = Convert.ToString(qty_value + 1); // Increasing the label by 1
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }

        /// <summary>
        /// Because the method is async void, callers can't await it or know when the count arrives.
        /// </summary>
        public async void GetSyncTableItemCount()
        {
            try
            {
                //downloading the item count from sync tables API
                IsInternetConnected = objCheckInternetConnection.CheckInternetConnectivity();
                if (IsInternetConnected)
                {
                    // Online, only the count is fetched and the sync list is left as it was.
                    ItemCountOfSyncTable = await ConsumeRestAPIs<int>.GetItemCount("SynTableCountApi");
                }
                else
                {
                    //Internet connection shows that internet not avaialble
                    xNoInterConnectionlbl.IsVisible = true;
                    // Offline, ItemCountOfSyncTable keeps its old value and the local sync list is
                    // loaded instead, as in GetSyncUpdatedListonly.
                    lstSyncDataFromServer = objSyncDataFromLocalDB.GetSyncDataFromLocalDBList().ToList();

                }
            }
            catch (Exception ex)
            {
                string strMethodName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, strMethodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
