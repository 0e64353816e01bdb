/*
 * Downloads SyncDataFromDBModel rows under "SyncALLUpdatedDatasApi" and adds each one to the local
 * sync table through SyncDataFromLocalDB.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

using Plugin.Settings;
using Xamarin.Forms;

using Acr.UserDialogs;
using Newtonsoft.Json;
using Acr.UserDialogs;

using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite.PowergearDB;
using CyleRa.Model;
using CyleRa.Model.PowerGear;
using Xamarin.Essentials;
using CyleRa.Model.SyncDataModel;
using CyleRa.DatabaseSqlLite.SyncData;

namespace CyleRa.WebServiceCall
{
    /// <summary>
    /// The single method is declared async void, so a caller cannot await it and gets no success or
    /// failure result; any exception inside the try is swallowed.
    /// </summary>
    public class SyncUpdatedDataServiceCall
    {
        #region GetSyncUpdatedModel
        /// <summary>
        /// To Get the List of updated data
        /// </summary>
        public async void GetSyncUpdatedList()
        {
            List<SyncDataFromDBModel> SyncDataModelData = new List<SyncDataFromDBModel>();
            SyncDataFromLocalDB objSyncDataFromLocalDB = new SyncDataFromLocalDB();

            try
            {
                ConsumeRestAPIs<SyncDataFromDBModel> objSyncDataFromDBModel = new ConsumeRestAPIs<SyncDataFromDBModel>();
                SyncDataModelData = await ConsumeRestAPIs<SyncDataFromDBModel>.GetAsync("SyncALLUpdatedDatasApi");

                if (SyncDataModelData != null && SyncDataModelData.Count > 0)
                {
                    // No delete call comes before the adds, unlike the refresh methods in the
                    // other classes, so what happens to rows already stored depends only on
                    // AddSyncDataFromDBModel.
                    foreach (SyncDataFromDBModel items in SyncDataModelData)
                    {
                        objSyncDataFromLocalDB.AddSyncDataFromDBModel(items);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
