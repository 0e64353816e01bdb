/*
 * Keeps the logged-in user's id in app settings under one fixed key and turns it back into a full
 * UserModel on demand. SetCurrentUserSession stores the string. GetCurrentUserSession parses it
 * and loads that user through UserModelDAL. RemoveCurrentUserSession deletes the key, so later
 * lookups yield an empty UserModel.
 */
using System;
using System.Collections.Generic;
using CyleRa.DatabaseSqlLite;
using CyleRa.Model;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace CyleRa.CommonUtlity
{
    public class SessionManager
    {
        #region Private Members
        public const string UserLoginSessionKey = "UserSessionKey";
        static SessionManager sessionManagersettings;
        static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }
        #endregion

        #region Constructor
        public static SessionManager Current
        {
            get
            {
                // Created lazily on first access. All members are static, so the instance carries
                // no session data.
                return sessionManagersettings ?? (sessionManagersettings = new SessionManager());
            }
        }
        #endregion

        #region Public Method
        public static void SetCurrentUserSession(string InputSessionData)
        {
            AppSettings.AddOrUpdateValue(UserLoginSessionKey, (InputSessionData), null);
        }

        public static UserModel GetCurrentUserSession()
        {
            UserModel objUserModel = new UserModel();
            int? ObjectId = 0;
            // Example: a stored "42" loads user 42, while a missing or blank value, or "0", leaves
            // the empty UserModel. A non-numeric value makes Convert.ToInt32 throw FormatException
            // to the caller.
            var sessionId = AppSettings.GetValueOrDefault(UserLoginSessionKey, null);
            if (!String.IsNullOrWhiteSpace(sessionId))
            {
                ObjectId = Convert.ToInt32(sessionId);
            }
            if (ObjectId.HasValue)
            {
                if (ObjectId > 0)
                {
                    var dbLogic = new UserModelDAL();
                    objUserModel = dbLogic.GetItemByID(Convert.ToInt32(ObjectId));
                }
            }
            return objUserModel;
        }
        public static void RemoveCurrentUserSession()
        {
            AppSettings.Remove(UserLoginSessionKey, null);
        }
        #endregion
    }
}
