/*
 * Records catalog browsing in a local SQLite table and uploads it later. FillData builds a
 * BrowsingModel from the catalog path and passes it to SaveDataLocally, which stamps the time, the
 * session user and device details before inserting. SendBrowsingDataToServer reads back the unsent
 * rows, posts them through ConsumeRestAPIs.PostAsyncData and removes them locally once the server
 * answers true. DeleteBrowsingData clears the table outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using CyleRa.DatabaseSqlLite;
using CyleRa.DatabaseSqlLite.BrowsingDataBIDB;
using CyleRa.Model;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using Plugin.Connectivity;
using Xamarin.Essentials;

namespace CyleRa.CommonUtlity.BrowsingData
{
    public static class UserBrowsingData
    {

        /// <summary>
        /// Failures are logged through AppErrorLogManagementViewModel, not thrown, so the caller
        /// cannot tell whether the row was stored.
        /// </summary>
        public static void SaveDataLocally(BrowsingModel ObjBrowsingModel)
        {
            try
            {
                BrowsingDatadb ObjDatabse = new BrowsingDatadb();
                UserModel objUserModel = new UserModel();
                // With no stored session this returns an empty UserModel. If its UserID then has
                // no value, .Value below throws and the catch logs it, so nothing is inserted.
                objUserModel = SessionManager.GetCurrentUserSession();
                ObjBrowsingModel.BrowsingDate = DateTime.Now;
                // IsSavedToServer false is what marks the row as pending for
                // SendBrowsingDataToServer.
                ObjBrowsingModel.IsSavedToServer = false;
                ObjBrowsingModel.Status = false;
                ObjBrowsingModel.UserID = objUserModel.UserID.Value;
                ObjBrowsingModel.DeviceModel = Xamarin.Essentials.DeviceInfo.Model;
                ObjBrowsingModel.UserName = objUserModel.Name;
                ObjBrowsingModel.DeviceName = Xamarin.Essentials.DeviceInfo.Name;
                ObjBrowsingModel.Platform = Xamarin.Essentials.DeviceInfo.Platform.ToString();
                ObjBrowsingModel.DeviceType = Xamarin.Essentials.DeviceInfo.DeviceType.ToString();
                ObjDatabse.AddBrowsingModel(ObjBrowsingModel);
            }
            catch (Exception ex)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(ex.GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
        /// <summary>
        /// Uploads every unsent row in a single POST. After success, the rows sent are deleted; rows
        /// added while the upload was running stay for the next call. Returns false when offline.
        /// </summary>
        public static async Task<bool> SendBrowsingDataToServer()
        {
            bool response = false;
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    BrowsingDatadb ObjDBase = new BrowsingDatadb();
                    var ResponseData = string.Empty;
                    List<BrowsingModel> ResponseModelList = new List<BrowsingModel>();
                    // Rows left over from a failed upload still have the flag false, so they are
                    // resent together with new ones.
                    var sendToServerList = ObjDBase.GetBrowsingModelList().Where(s => s.IsSavedToServer != true).ToList();
                    if (sendToServerList != null && sendToServerList.Count > 0)
                    {
                        foreach (var item in sendToServerList)
                        {
                            // The flag is set only on the objects being posted, and no update is
                            // issued to the table here, so the server receives them marked as
                            // saved.
                            item.IsSavedToServer = true;
                            ResponseModelList.Add(item);
                        }
                        response = await ConsumeRestAPIs<BrowsingModel>.PostAsyncData("BrowsingModelBIAPI", ResponseModelList);
                        if (response)
                        {
                            // A false reply or an exception leaves every row in place, so the
                            // whole batch is posted again on the next call.
                            ResponseModelList.ForEach(ObjDBase.DeleteBrowsingModel);
                        }
                    }
                }
                else
                {
                    return response;
                }
            }
            catch (Exception ex)
            {
                string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(ex.GetType().Name, className, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
            return response;
        }
        /// <summary>
        /// There is no try/catch, so database errors reach the caller. Rows that were never
        /// uploaded are removed as well.
        /// </summary>
        public static void DeleteBrowsingData()
        {
            BrowsingDatadb ObjBrowsingData = new BrowsingDatadb();
            ObjBrowsingData.DeleteAllBrowsingModel();
        }

        /// <summary>
        /// Sets only the catalog fields. Everything else is filled in by SaveDataLocally, so this
        /// method also hides save errors from its caller.
        /// </summary>
        public static void FillData(string CATNO, string FamilyName, string SubFamilyName, string SubFamilyChildName = "")
        {
            BrowsingModel objBrowsingModel = new BrowsingModel();
            objBrowsingModel.FamilyName = FamilyName;
            objBrowsingModel.SubFamilyName = SubFamilyName;
            objBrowsingModel.SubFamilyChildName = SubFamilyChildName;
            objBrowsingModel.CATNO = CATNO;
            SaveDataLocally(objBrowsingModel);
        }
    }
}
