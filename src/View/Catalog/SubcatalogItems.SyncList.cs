/*
 * Adds page members that reload subfamily data and pull the full list of updated sync records from
 * a REST endpoint into lstSyncDataFromServer, logging any failure instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using CyleRa.CommonUtlity;
using CyleRa.Model;
using CyleRa.Model.SyncDataModel;
using MeldaNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.Catalog
{
    public partial class SubcatalogItems : ContentPage
    {
        /// <summary>
        /// Reloads the page's data using the family name held in FamilyNameTemp, so callers pass no
        /// argument.
        /// </summary>
        public void loadingData()
        {
            FetchSubFamilyData(FamilyNameTemp);
        }

        protected override void OnDisappearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Callers await this, so lstSyncDataFromServer is set before they read it, and every
        /// failure is caught here.
        /// </summary>
        public async Task GetSyncUpdatedList()
        {
            try
            {
                ConsumeRestAPIs<SyncDataFromDBModel> _helper = new ConsumeRestAPIs<SyncDataFromDBModel>();
                // If the request throws, the assignment is skipped and lstSyncDataFromServer keeps
                // its earlier value.
                lstSyncDataFromServer = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");
            }
            catch (Exception ex)
            {
                string callingclassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Convert.ToString turns a null InnerException into an empty string, so the log
                // call never receives null for it.
                AppErrorLogManagementViewModel.ApplicationError(GetType().Name, callingclassName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
