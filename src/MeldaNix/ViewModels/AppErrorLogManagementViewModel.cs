/*
 * Builds an error record from the current user session, the device details and the caught
 * exception text. It then either posts the record to the error web service or inserts it into the
 * local SQLite table. The two static methods fill the record in the same way and differ only in
 * the log name and where the record goes. The posting method is async void, so callers cannot
 * await it or catch what it throws.
 */
using MeldaNix.CommonUtility.SqliteDataManager;
using MeldaNix.Models;
using CyleRa;
using CyleRa.CommonUtlity;
using System;
using System.Collections.Generic;

namespace MeldaNix.ViewModels
{
    /// <summary>
    /// Holds no state; each call builds a fresh record.
    /// </summary>
    public class AppErrorLogManagementViewModel
    {
        /// <summary>
        /// Application error log for webservice
        /// </summary>
        /// <param name="pageName"></param>
        /// <param name="methodName"></param>
        /// <param name="errorMessage"></param>
        /// <param name="stackTrack"></param>
        /// <param name="innerException"></param>
        public async static void ApplicationError(string pageName = "", string methodName = "", string errorMessage = "", string stackTrack = "", string innerException = "")
        {
            AppErrorLogManagementDTO objAppErrorLogManagementDTO = new AppErrorLogManagementDTO();
            var user = SessionManager.GetCurrentUserSession();

            // With no session, or a UserID of zero or less, the user fields stay null, so errors
            // raised before login are still logged without an owner.
            if (user != null)
            {
                if (user.UserID > 0)
                {
                    objAppErrorLogManagementDTO.MobileNumber = user.MobileNumber;
                    objAppErrorLogManagementDTO.CreatedBy = user.UserID;
                    objAppErrorLogManagementDTO.UpdatedBy = user.UserID;
                    objAppErrorLogManagementDTO.UserID = user.UserID;
                }
            }
            // The manufacturer, the model and the page/method label are filled only when the
            // device-info plugin reports support; otherwise they stay null. Example:
            // ("FaqQuestionsViewModel", "GetFaqQuestionsDTODataFromService") gives
            // "FaqQuestionsViewModel / GetFaqQuestionsDTODataFromService".
            if (Plugin.DeviceInfo.CrossDeviceInfo.IsSupported)
            {
                objAppErrorLogManagementDTO.MobileCompanyName = Plugin.DeviceInfo.CrossDeviceInfo.Current.Manufacturer;
                objAppErrorLogManagementDTO.MobileModelNumber = Plugin.DeviceInfo.CrossDeviceInfo.Current.Model;
                objAppErrorLogManagementDTO.MethodNameAndAction = pageName + " / " + methodName;
            }

            // Stores the platform enum value as its name string.
            objAppErrorLogManagementDTO.MachineIPAddress = Convert.ToString(Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform);
            objAppErrorLogManagementDTO.LogName = "GarsaNia";
            objAppErrorLogManagementDTO.StackTrackMessage = errorMessage;
            objAppErrorLogManagementDTO.StackTrackError = stackTrack;
            // The parameters default to empty strings, so only an explicit null is skipped. A
            // caller that passes Convert.ToString(ex.InnerException) sends an empty string when
            // there is no inner exception.
            if (innerException != null)
            {
                objAppErrorLogManagementDTO.InnerException = innerException;
            }
            // Both timestamps use the device's local time, not UTC.
            objAppErrorLogManagementDTO.CreatedDate = DateTime.Now;
            objAppErrorLogManagementDTO.UpdatedDate = DateTime.Now;
            objAppErrorLogManagementDTO.Status = 1;
            // When the device is offline, nothing is sent or queued, and the record is lost.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // The API call takes a list, so the single record is wrapped in a one-item list.
                List<AppErrorLogManagementDTO> list = new List<AppErrorLogManagementDTO>();
                list.Add(objAppErrorLogManagementDTO);
                // The result is neither awaited nor checked, so a failed post goes unnoticed here.
                ConsumeRestAPIs<AppErrorLogManagementDTO>.PostAppErrorLog("AppCrashLogTrackingApi", list);
            }
        }

        /// <summary>
        /// Application error log for local DB
        /// </summary>
        /// <param name="pageName"></param>
        /// <param name="methodName"></param>
        /// <param name="errorMessage"></param>
        /// <param name="stackTrack"></param>
        /// <param name="innerException"></param>
        public static void ApplicationErrorStoreInLocalDB(string pageName = "", string methodName = "", string errorMessage = "", string stackTrack = "", string innerException = "")
        {
            // Fills the record the same way as ApplicationError, but always writes it locally,
            // whatever the connection state.
            AppErrorLogManagementDTO objAppErrorLogManagementDTO = new AppErrorLogManagementDTO();
            var user = SessionManager.GetCurrentUserSession();

            if (user != null)
            {
                if (user.UserID > 0)
                {
                    objAppErrorLogManagementDTO.MobileNumber = user.MobileNumber;
                    objAppErrorLogManagementDTO.CreatedBy = user.UserID;
                    objAppErrorLogManagementDTO.UpdatedBy = user.UserID;
                    objAppErrorLogManagementDTO.UserID = user.UserID;
                }
            }
            if (Plugin.DeviceInfo.CrossDeviceInfo.IsSupported)
            {
                objAppErrorLogManagementDTO.MobileCompanyName = Plugin.DeviceInfo.CrossDeviceInfo.Current.Manufacturer;
                objAppErrorLogManagementDTO.MobileModelNumber = Plugin.DeviceInfo.CrossDeviceInfo.Current.Model;
                objAppErrorLogManagementDTO.MethodNameAndAction = pageName + " / " + methodName;
            }

            objAppErrorLogManagementDTO.MachineIPAddress = Convert.ToString(Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform);
            objAppErrorLogManagementDTO.LogName = "PricelistMobileApp";
            objAppErrorLogManagementDTO.StackTrackMessage = errorMessage;
            objAppErrorLogManagementDTO.StackTrackError = stackTrack;
            if (innerException != null)
            {
                objAppErrorLogManagementDTO.InnerException = innerException;
            }
            objAppErrorLogManagementDTO.CreatedDate = DateTime.Now;
            objAppErrorLogManagementDTO.UpdatedDate = DateTime.Now;
            objAppErrorLogManagementDTO.Status = 1;
            // Constructing the DAL runs CreateTable, so the table exists before Add inserts into
            // it. Creating the DAL must therefore come first.
            AppErrorLogManagementViewModelDAL objAppErrorLogManagementViewModelDAL = new AppErrorLogManagementViewModelDAL();
            // The insert runs on the caller's thread, and nothing here catches a SQLite exception,
            // so it reaches the caller.
            objAppErrorLogManagementViewModelDAL.Add(objAppErrorLogManagementDTO);
        }
    }

}
