/*
 * Gates the app behind runtime permissions and then authenticates the device user. On appearing,
 * the page turns on the switches for permissions already granted: phone and storage on Android,
 * photos on iOS. Each switch requests its permission, and the continue tap starts authentication
 * only when every required permission is granted. Authentication sends a device unique ID to the
 * authentication REST endpoint. On Android that ID comes from a dependency service; on iOS it
 * comes from a comma-separated clipboard payload. Success stores the session and opens the home
 * page modally; failure sets App status flags and opens the unauthorized page. The clipboard
 * fields and the static UserAppUniqueID are written by the clipboard readers and read by the
 * authentication methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MeldaNix.ViewModels;
using CyleRa.CommonUtlity;
using CyleRa.DatabaseSqlLite;
using CyleRa.DependencyServices;
using CyleRa.Model;
using CyleRa.Model.SyncDataModel;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa.View.PermissionPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class grantPermissions : ContentPage
    {
        /// <summary>
        /// Set on iOS from the reviewer REST call during the continue tap; when true,
        /// authentication is skipped and the home page opens directly.
        /// </summary>
        public bool AppReviewerValue { get; set; }
        /// <summary>
        /// Static, so it keeps its value across page instances and later calls; it holds the second
        /// clipboard field, the unique ID, on iOS.
        /// </summary>
        public static string UserAppUniqueID = string.Empty;
        #region [GlobalMembers]        
        List<SyncDataFromDBModel> lstSyncDataFromServer = new List<SyncDataFromDBModel>();
        DatabaseSqlLite.SyncData.SyncDataFromLocalDB objSyncDataFromLocalDB = new DatabaseSqlLite.SyncData.SyncDataFromLocalDB();
        /// <summary>
        /// Hold the first field (package name) and third field (user ID) of the last clipboard
        /// payload read; both start empty until a payload is parsed.
        /// </summary>
        string UserIDClipBoard = string.Empty, packageNameClipBoard = string.Empty;
        #endregion Global Members

        public grantPermissions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only switches permissions on and never off. Setting IsToggled to true raises the
        /// switch's Toggled event, so the matching handler runs once, finds the permission granted
        /// and changes nothing.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                PermissionStatus storagestatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (storagestatus == PermissionStatus.Granted)
                {
                    storageSwitchToggle.IsToggled = true;
                }
            }
            else if (Device.RuntimePlatform == "Android")
            {
                PermissionStatus phoneStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (phoneStatus == PermissionStatus.Granted)
                {
                    phoneStateSwitchToggle.IsToggled = true;
                }
                PermissionStatus storagestatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (storagestatus == PermissionStatus.Granted)
                {
                    storageSwitchToggle.IsToggled = true;
                }
            }
        }

        /// <summary>
        /// Runs on every change of the switch, on as well as off. It checks the permission,
        /// requests it only when not yet granted, and turns the switch back off if the final status
        /// is still not granted.
        /// </summary>
        private async void StoragePermissionToggle_Changed(object sender, ToggledEventArgs e)
        {
            if (Device.RuntimePlatform == "Android")
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status != PermissionStatus.Granted)
                {
                    var permissions = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    // RequestPermissionsAsync returns a dictionary keyed by permission; the entry
                    // for Storage replaces the status from the earlier check.
                    status = permissions[Permission.Storage];
                }
                if (status != PermissionStatus.Granted)
                {
                    storageSwitchToggle.IsToggled = false;
                }
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                // iOS maps the storage switch to the Photos permission rather than Storage.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (status != PermissionStatus.Granted)
                {
                    var permissions = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos);
                    status = permissions[Permission.Photos];
                }
                if (status != PermissionStatus.Granted)
                {
                    storageSwitchToggle.IsToggled = false;
                }
            }
        }

        /// <summary>
        /// Phone permission is handled only on Android; on iOS this handler does nothing, so the
        /// phone switch keeps whatever state the user gives it.
        /// </summary>
        private async void PhoneStateToggle_Changed(object sender, ToggledEventArgs e)
        {
            if (Device.RuntimePlatform == "Android")
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    var permissions = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    status = permissions[Permission.Phone];
                }
                if (status != PermissionStatus.Granted)
                {
                    phoneStateSwitchToggle.IsToggled = false;
                }
            }
        }

        /// <summary>
        /// Continue handler. Each missing permission gets its own alert in turn, phone before
        /// storage on Android, so the user may see two alerts. Authentication runs only when all
        /// checked permissions are granted; otherwise the tap ends after the alerts.
        /// </summary>
        private async void CheckPermissionTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                PermissionStatus storagestatus;
                if (Device.RuntimePlatform == "Android")
                {
                    PermissionStatus phonestatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                    if (phonestatus != PermissionStatus.Granted)
                    {
                        await DisplayAlert("Error", "Please enable phone permission", "OK");
                    }
                    storagestatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                    if (storagestatus != PermissionStatus.Granted)
                    {
                        await DisplayAlert("Error", "Please enable Storage permission", "OK");
                    }
                    if (phonestatus == PermissionStatus.Granted && storagestatus == PermissionStatus.Granted)
                    {
                        // The loading dialog is disposed by the using block, and HideLoading
                        // inside it also closes it before disposal.
                        using (var dialog = UserDialogs.Instance.Loading("Please Wait..", null, null, true))
                        {
                            dialog.Title = "Checking Authentication...";
                            // Keeps the loading dialog on screen for 500 ms before the flags are
                            // set and authentication begins.
                            await Task.Delay(500);
                            // App-wide flags read by other code; they become true only after this
                            // page's permission checks pass.
                            App.IsLocationPermissionAllowed = true;
                            App.IsPhonePermissionAllowed = true;
                            // OnStart returns without waiting for the async authentication it
                            // starts, so HideLoading runs right after, not when authentication
                            // finishes.
                            OnStart();
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    storagestatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                    if (storagestatus != PermissionStatus.Granted)
                    {
                        await DisplayAlert("Error", "Please enable Storage permission", "OK");
                    }
                    if (storagestatus == PermissionStatus.Granted)
                    {
                        using (var dialog = UserDialogs.Instance.Loading("Please Wait..", null, null, true))
                        {
                            dialog.Title = "Checking Authentication...";
                            await Task.Delay(500);
                            App.IsLocationPermissionAllowed = true;
                            App.IsPhonePermissionAllowed = true;
                            string AppIdForReviewer = "AppReviewApi";
                            // Synchronous REST call; when it yields true the reviewer path opens
                            // the home page and no authentication runs.
                            AppReviewerValue = ConsumeRestAPIs<bool>.GetValueForAppleReviewer(AppIdForReviewer);
                            if (AppReviewerValue)
                            {
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                            else
                            {
                                // AuthenticateMobileApp is async void and not awaited, so the
                                // dialog closes while authentication is still running.
                                AuthenticateMobileApp();
                            }
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                // Any exception in the tap is logged with the page type name, message and stack
                // trace; the user gets no alert from this handler.
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));

            }
        }

        /// <summary>
        /// Opens the operating system's settings page for this app, where permissions can be
        /// changed after the in-app request has been declined.
        /// </summary>
        private void OpenAppSettingsTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            CrossPermissions.Current.OpenAppSettings();
        }

        /// <summary>
        /// Closes the info popup by restoring the main grid to full opacity and re-enabling it.
        /// </summary>
        private void OnCloseTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            MainGrid.Opacity = 1;
            MainGrid.IsEnabled = true;
            AbsoluteLayoutPopupID.IsVisible = false;
        }

        /// <summary>
        /// Shows the info popup and dims the main grid to 0.1 opacity, disabling it so taps do not
        /// reach the page underneath.
        /// </summary>
        private void OnOpenAppInfoTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            MainGrid.Opacity = 0.1;
            MainGrid.IsEnabled = false;
            AbsoluteLayoutPopupID.IsVisible = true;
        }
        /// <summary>
        /// Android start of authentication, reached only from the Android branch of the continue
        /// tap. If the container package is reported installed, authentication proceeds. If it is
        /// not, the device's container login on the server is cleared and the unauthorized page is
        /// shown.
        /// </summary>
        protected void OnStart()
        {
            //1. Acknowledgement- To ensure about container is already installed in app.
            App.IsContainerAppInstalled = DependencyService.Get<IDeviceUniqID>().CheckContainerAppInstallStatus("com.zenvevex.MeldaNix");
            if (App.IsContainerAppInstalled)
            {
                #region [Check App Is LogIN]
                AuthenticateMobileApp();
                #endregion [Check App Is LogIN]
            }
            else
            {
                App.IsContainerAppInstalled = false;
                UpdateProfileServiceRequest();
                // Navigation is not awaited; UpdateProfileServiceRequest may still be running when
                // the unauthorized page appears.
                Navigation.PushModalAsync(new UnAuthorizedPage());
            }
        }
        /// <summary>
        /// Chooses the path from the stored session. A session user with UserID above 0 is
        /// re-verified by CheckUserBlockStatus; anything else goes to first-time login by device
        /// ID. Being async void, callers cannot await it, but both called methods catch their own
        /// exceptions.
        /// </summary>
        public async void AuthenticateMobileApp()
        {
            UserModel objUserModel = new UserModel();
            objUserModel = SessionManager.GetCurrentUserSession();
            if (objUserModel != null && objUserModel.UserID > 0)
            {
                await CheckUserBlockStatus();
            }
            else
            {
                await AuthenticateUserByUniqueMobileID();
            }

        }
        /// <summary>
        /// Re-verifies an existing session user. When online, the server record is fetched and
        /// either accepted (session set, local user row updated, home page) or rejected through
        /// SetCurrentUserStatusFlages. When offline, the clipboard user ID is compared with the
        /// session user. The returned bool stays false on every path; callers learn the outcome
        /// through navigation and App flags.
        /// </summary>
        public async Task<bool> CheckUserBlockStatus()
        {
            try
            {
                bool result = false;
                UserModel objUserModel = new UserModel();
                objUserModel = SessionManager.GetCurrentUserSession();
                string uniqueID = string.Empty;
                if (Device.RuntimePlatform == "Android")
                {
                    // The device unique ID is read only on Android; on iOS it stays empty and the
                    // clipboard supplies the ID instead.
                    uniqueID = DependencyService.Get<IDeviceUniqID>().GetUniqueID();
                }
                 
                if (CrossConnectivity.Current.IsConnected)
                {
                    UserModelDAL objUserModelDAL = new UserModelDAL();
                    UserModel objResUserModel = new UserModel();
                    if (Device.RuntimePlatform == "Android")
                    {
                        // The online Android branch does anything only with a session user and a
                        // non-blank device ID; otherwise the method returns without navigating.
                        if (objUserModel != null && objUserModel.UserID > 0 && !string.IsNullOrWhiteSpace(uniqueID))
                        {
                            // The lookup key is the MobileUniqueID stored in the session model,
                            // not the freshly read device ID; the device ID is compared against
                            // the server record further down.
                            objResUserModel = ConsumeRestAPIs<UserModel>.GetitemDetailById("AllMobileAppAuthenticationApi/" + objUserModel.MobileUniqueID, objUserModel);

                            if (objResUserModel != null && objResUserModel.UserID > 0)
                            {
                                if (objUserModel.UserID == objResUserModel.UserID)
                                {

                                }
                                else
                                {
                                    DeleteLocalDB(); // In This situation-This user not present in container, so db should delete(cross case- user change frequntly)
                                }
                            }
                            else
                            {
                                // No server user for the stored ID also clears the local cart.
                                DeleteLocalDB();
                            }

                            // Acceptance needs a positive UserID, Status and IsContainerLoggedIN,
                            // plus a server MobileUniqueID equal to the device ID after trimming
                            // both. For example, device "abc " and server "abc" match, while
                            // server "abd" sends the user to SetCurrentUserStatusFlages.
                            if (objResUserModel != null && objResUserModel.UserID > 0 && objResUserModel.Status > 0 && objResUserModel.IsContainerLoggedIN > 0
                                && !string.IsNullOrWhiteSpace(objResUserModel.MobileUniqueID) && uniqueID.Trim() == objResUserModel.MobileUniqueID.Trim())
                            {
                                SessionManager.SetCurrentUserSession(Convert.ToString(objResUserModel.UserID));
                                // Overwrites the local user row with the server copy before the
                                // home page opens.
                                objUserModelDAL.Update(objResUserModel);
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                            else
                            {
                                // Rejected or missing records go here, which classifies the
                                // failure into App flags, removes the session and shows the
                                // unauthorized page.
                                SetCurrentUserStatusFlages(objResUserModel);
                            }
                        }
                    }
                    else if (Device.RuntimePlatform == "iOS")
                    {
                        if (objUserModel != null && objUserModel.UserID > 0)
                        {
                            // Uses SecondcheckClipBoard because it does not navigate when no
                            // payload is present, which leaves room for the fallback lookup by
                            // stored ID below.
                            string[] checkClipboard = await SecondcheckClipBoard();
                            if (checkClipboard != null)
                            {
                                packageNameClipBoard = checkClipboard[0];
                                UserAppUniqueID = checkClipboard[1];
                                UserIDClipBoard = checkClipboard[2];
                            }
                            // packageNameClipBoard starts empty, so without a parsed payload in
                            // this page instance the check fails and the fallback using the
                            // session's MobileUniqueID runs.
                            if (UserAppUniqueID != null && packageNameClipBoard.Contains("com.zenvevex"))
                            {
                                objResUserModel = ConsumeRestAPIs<UserModel>.GetitemDetailById("AllMobileAppAuthenticationApi/" + UserAppUniqueID.ToString(), objUserModel);
                                // On the clipboard path, a missing server record or a different
                                // user ID clears the local cart before the acceptance check.
                                if (objResUserModel == null || objResUserModel.UserID != objUserModel.UserID)
                                {
                                    DeleteLocalDB();
                                }
                                if (objResUserModel != null && objResUserModel.UserID > 0 && objResUserModel.Status > 0 && objResUserModel.IsContainerLoggedIN > 0)
                                {
                                    SessionManager.SetCurrentUserSession(Convert.ToString(objResUserModel.UserID));
                                    // Copies the local row's ID into the server record so Update
                                    // targets the existing local row; when the local ID is 0, the
                                    // local row is left untouched.
                                    if (objUserModel.ID > 0)
                                    {
                                        objResUserModel.ID = objUserModel.ID;
                                        objUserModelDAL.Update(objResUserModel);
                                    }
                                    await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                                }
                                else
                                {
                                    SetCurrentUserStatusFlages(objResUserModel);
                                }
                            }
                            else
                            {
                                objResUserModel = ConsumeRestAPIs<UserModel>.GetitemDetailById("AllMobileAppAuthenticationApi/" + objUserModel.MobileUniqueID, objUserModel);
                                // On the fallback path, only a null response clears the cart;
                                // there is no user-ID comparison here.
                                if (objResUserModel == null)
                                {
                                    DeleteLocalDB();
                                }
                                if (objResUserModel != null && objResUserModel.UserID > 0 && objResUserModel.Status > 0 && objResUserModel.IsContainerLoggedIN > 0)
                                {
                                    if (objUserModel.ID > 0)
                                    {
                                        objResUserModel.ID = objUserModel.ID;
                                        objUserModelDAL.Update(objResUserModel);
                                    }
                                    await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                                }
                                else
                                {
                                    SetCurrentUserStatusFlages(objResUserModel);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Platforms other than Android and iOS go straight to the failure path
                        // with a freshly created model.
                        SetCurrentUserStatusFlages(objResUserModel);
                    }
                }
                else
                {
                    // Offline: checkClipBoard shows the unauthorized page itself when no payload
                    // is found, so this method just returns.
                    string[] checkClipboard = await checkClipBoard();
                    if (checkClipboard == null)
                    {
                        return result;
                    }
                    // The payload fields are the package name, unique ID and user ID, in that
                    // order. For "pkg,id,42", UserIDClipBoard becomes "42". Fewer than three
                    // fields throws an index exception, which the catch below logs.
                    packageNameClipBoard = checkClipboard[0];
                    UserAppUniqueID = checkClipboard[1];
                    UserIDClipBoard = checkClipboard[2];
                    string UniqueID = checkClipboard[1];
                    if (Device.RuntimePlatform == "iOS")
                    {
                        if (!String.IsNullOrEmpty(UserAppUniqueID) && !String.IsNullOrEmpty(UserIDClipBoard))
                        {
                            // Convert.ToInt32 throws on non-numeric text, which ends in the catch
                            // with an error alert.
                            if (objUserModel.UserID == Convert.ToInt32(UserIDClipBoard))
                            {
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                            else
                            {
                                // A different clipboard user clears the cart and the session, and
                                // the home page still opens.
                                DeleteLocalDB();
                                SessionManager.RemoveCurrentUserSession();
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                        }
                    }
                    else if (Device.RuntimePlatform == "Android")
                    {
                        if (!String.IsNullOrEmpty(UniqueID) && !String.IsNullOrEmpty(UserIDClipBoard))
                        {
                            if (objUserModel.UserID == Convert.ToInt32(UserIDClipBoard))
                            {
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                            else
                            {
                                DeleteLocalDB();
                                SessionManager.RemoveCurrentUserSession();
                                await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                // Failures are logged and the user is told verification failed; the method then
                // returns false.
                await DisplayAlert("Error", "Unable to verify your account. Please try again.", "OK");
                return false;
            }
        }
        /// <summary>
        /// Reads the clipboard payload and then empties the clipboard, so a payload is used only
        /// once. It returns the comma-split fields when the text contains the expected package
        /// prefix. Otherwise it sets IsAppOpenFromContainer when online or IsAppLaunchedOffline
        /// when offline, and returns null without navigating.
        /// </summary>
        public async Task<string[]> SecondcheckClipBoard()
        {
            try
            {
                var text = await Clipboard.GetTextAsync();
                // The clipboard is cleared before its text is inspected, so any text on it is
                // removed, whether or not it is a payload.
                await Clipboard.SetTextAsync("");
                if (!string.IsNullOrEmpty(text))
                {
                    if (text.Contains("com.zenvevex"))
                    {
                        // Fields are split on commas and not trimmed here; later callers trim only
                        // the unique ID where they need it.
                        string[] data = text.Split(',');
                        if (data != null)
                        {
                            return data;
                        }
                    }
                    else
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            App.IsAppOpenFromContainer = true;
                        }
                        else
                        {
                            App.IsAppLaunchedOffline = true;
                        }
                        return null;
                    }
                }
                else
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        App.IsAppOpenFromContainer = true;
                    }
                    else
                    {
                        App.IsAppLaunchedOffline = true;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return null;
            }
            return null;
        }
        /// <summary>
        /// Same parsing and clipboard clearing as SecondcheckClipBoard. Here a missing or foreign
        /// payload also opens the unauthorized page before returning null, so callers only need to
        /// return.
        /// </summary>
        public async Task<string[]> checkClipBoard()
        {
            try
            {
                var text = await Clipboard.GetTextAsync();
                await Clipboard.SetTextAsync("");
                if (!string.IsNullOrEmpty(text))
                {
                    if (text.Contains("com.zenvevex"))
                    {
                        string[] data = text.Split(',');
                        if (data != null)
                        {
                            return data;
                        }
                    }
                    else
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            App.IsAppOpenFromContainer = true;
                        }
                        else
                        {
                            App.IsAppLaunchedOffline = true;
                        }
                        await Navigation.PushModalAsync(new UnAuthorizedPage());
                        return null;
                    }
                }
                else
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        App.IsAppOpenFromContainer = true;
                    }
                    else
                    {
                        App.IsAppLaunchedOffline = true;
                    }
                    await Navigation.PushModalAsync(new UnAuthorizedPage());
                    return null;
                }
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                return null;
            }
            return null;
        }
        /// <summary>
        /// First-time login for a device with no stored session user. Online, it takes the ID from
        /// the device on Android or from clipboard field two on iOS (trimmed), then looks it up on
        /// the server. On acceptance it sets the session, adds a new local user row and opens the
        /// home page. When offline it sets IsInternetRequiredForLogin and shows the unauthorized
        /// page.
        /// </summary>
        public async Task<bool> AuthenticateUserByUniqueMobileID()
        {
            try
            {
                bool result = false;
                UserModel objUserModel = new UserModel();
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        objUserModel.MobileUniqueID = DependencyService.Get<IDeviceUniqID>().GetUniqueID();
                    }
                    else if (Device.RuntimePlatform == "iOS")
                    {
                        string[] checkClipboard = await checkClipBoard();
                        if (checkClipboard == null)
                        {
                            // checkClipBoard has already opened the unauthorized page in this
                            // case.
                            return result;
                        }
                        packageNameClipBoard = checkClipboard[0];
                        UserAppUniqueID = checkClipboard[1];
                        UserIDClipBoard = checkClipboard[2];
                        if (!string.IsNullOrEmpty(UserAppUniqueID))
                        {
                            objUserModel.MobileUniqueID = UserAppUniqueID.Trim();
                        }
                    }

                    if (objUserModel != null && !string.IsNullOrWhiteSpace(objUserModel.MobileUniqueID))
                    {
                        UserModelDAL objUserModelDAL = new UserModelDAL();
                        UserModel objResUserModel = new UserModel();

                        objResUserModel = ConsumeRestAPIs<UserModel>.GetitemDetailById("AllMobileAppAuthenticationApi/" + objUserModel.MobileUniqueID, objUserModel);

                        // Unlike the re-verification path, acceptance here needs only positive
                        // UserID, Status and IsContainerLoggedIN, with no comparison of device
                        // IDs.
                        if (objResUserModel != null && objResUserModel.UserID > 0 && objResUserModel.Status > 0 && objResUserModel.IsContainerLoggedIN > 0)
                        {
                            SessionManager.SetCurrentUserSession(Convert.ToString(objResUserModel.UserID));
                            // Add rather than Update, because this path runs when no session user
                            // is stored.
                            objUserModelDAL.Add(objResUserModel);
                            await Navigation.PushModalAsync(new CyleRa.View.HomePage.MasterHomePage());
                        }
                        else
                        {
                            SetCurrentUserStatusFlages(objResUserModel);
                        }
                    }
                    else
                    {
                        // A blank ID sends the request model, holding at most a MobileUniqueID, to
                        // the failure classification.
                        SetCurrentUserStatusFlages(objUserModel);
                    }
                }
                else
                {
                    App.IsInternetRequiredForLogin = true;
                    await Navigation.PushModalAsync(new UnAuthorizedPage());
                }

                return result;
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
                await DisplayAlert("Error", "Unable to verify your account. Please try again.", "OK");
                return false;
            }
        }
        /// <summary>
        /// Clears only the local cart items; the local user row and session are not touched here.
        /// </summary>
        public void DeleteLocalDB()
        {
            CartDB objCartDB = new CartDB();
            objCartDB.DeleteAllCartItems();
        }
        /// <summary>
        /// Unbinds this Android device from its server user. It looks the user up by device ID and
        /// posts an update with IsContainerLoggedIN set to 0 and MobileUniqueID emptied. On a
        /// confirmed update it inserts or updates the local row by UserID and sets the session to
        /// that user. It is async void and called without await.
        /// </summary>
        public async void UpdateProfileServiceRequest()
        {
            if (Device.RuntimePlatform == "Android")
            {
                UserModel objUserModel = new UserModel();
                objUserModel.MobileUniqueID = DependencyService.Get<IDeviceUniqID>().GetUniqueID();

                objUserModel = ConsumeRestAPIs<UserModel>.GetitemDetailById("AllMobileAppAuthenticationApi/" + objUserModel.MobileUniqueID, objUserModel);

                if (objUserModel != null && objUserModel.UserID > 0)
                {
                    objUserModel.UpdatedDate = DateTime.Now;
                    objUserModel.IsContainerLoggedIN = 0;
                    objUserModel.MobileUniqueID = string.Empty;

                    // Replaces the local model with the server's response; IsUserUpdated on that
                    // response decides whether local storage changes.
                    objUserModel = await ConsumeRestAPIs<UserModel>.PostObjectDataAsync("UserUpdateProfileManagementApi", objUserModel);
                    if (objUserModel != null && objUserModel.IsUserUpdated == true)
                    {
                        UserModelDAL objUserModelDAL = new UserModelDAL();
                        // Adds the row when no local row with this UserID exists; otherwise it
                        // updates the existing row.
                        if (objUserModelDAL.GetItemByID(Convert.ToInt32(objUserModel.UserID)) == null)
                        {
                            objUserModelDAL.Add(objUserModel);
                        }
                        else
                        {
                            objUserModelDAL.Update(objUserModel);
                        }
                        // SetCurrentUserStatusFlages removes the session before starting this
                        // method, so a successful update here sets the session again afterwards.
                        SessionManager.SetCurrentUserSession(Convert.ToString(objUserModel.UserID));
                    }
                }
            }
        }
        /// <summary>
        /// Classifies a failed authentication into App flags and then sends the user away. A null
        /// response sets IsUserNotLoggedInToContainer on Android or IsAppOpenFromContainer on iOS
        /// and is replaced by an empty model. Afterwards the session is removed, the device is
        /// unbound on the server and the unauthorized page opens.
        /// </summary>
        public void SetCurrentUserStatusFlages(UserModel objResUserModel)
        {
            try
            {
                if (objResUserModel == null)
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        App.IsUserNotLoggedInToContainer = true;
                        objResUserModel = new UserModel();
                    }
                    else if (Device.RuntimePlatform == "iOS")
                    {
                        App.IsAppOpenFromContainer = true;
                        objResUserModel = new UserModel();
                    }
                }
                // No user and no status means the device is not logged into the container.
                if (objResUserModel != null && (objResUserModel.Status == null || objResUserModel.Status == 0) && (objResUserModel.UserID == null || objResUserModel.UserID == 0))
                {
                    App.IsUserNotLoggedInToContainer = true;
                }
                // A known user with a zero or null Status is treated as blocked. For example,
                // UserID 42 with Status 0 sets IsUserBlock. UserID 42 with Status 1 sets neither
                // flag, as in a device-ID mismatch.
                if (objResUserModel != null && objResUserModel.UserID > 0 && (objResUserModel.Status == 0 || objResUserModel.Status == null))
                {
                    App.IsUserBlock = true;
                }
                SessionManager.RemoveCurrentUserSession();
                UpdateProfileServiceRequest();
                // Navigation is not awaited, so the unauthorized page is pushed while
                // UpdateProfileServiceRequest may still be running.
                Navigation.PushModalAsync(new UnAuthorizedPage());
            }
            catch (Exception ex)
            {
                string methodName = MethodBase.GetCurrentMethod().DeclaringType.Name;
                AppErrorLogManagementViewModel.ApplicationError(this.GetType().Name, methodName, ex.Message, ex.StackTrace, Convert.ToString(ex.InnerException));
            }
        }
    }
}
