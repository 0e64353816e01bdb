// The app against its web API stand-in: sign-in, sync, uploads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using CyleRa.Model.PriceList_ProductSelection;
using CyleRa.Host;
using CyleRa.View;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    /// <summary>
    /// In the App collection, so it never runs beside another test that starts the app.
    /// </summary>
    [Collection("App")]
    public class ApiTests
    {
        [Fact]
        public void RegisteredDevice_SignsIn_ToHome()
        {
            SignIn.ToHome();
            // User 101 is the user that the registered device signs in as.
            Assert.Equal(101, CommonUtlity.SessionManager.GetCurrentUserSession().UserID);
        }

        [Fact]
        public void UnknownDevice_IsRefused()
        {
            // StartServer, then the environment variable, then Finish: the variable has to be set
            // before Finish starts the app, or sign-in would not use it.
            SignIn.StartServer();
            System.Environment.SetEnvironmentVariable("CYLERA_DEVICE_ID", "cylera-device-unknown");
            SignIn.Finish();
            // The refusal page appears only after the sign-in round trip, so it is polled.
            Assert.True(Headless.WaitFor(() => Headless.Current is UnAuthorizedPage), "still on " + Headless.Current);
            Assert.True(Headless.Find<StackLayout>("ContainerLoginRequired").IsVisible);
        }

        [Fact]
        public void BlockedUser_SeesBlockedPanel()
        {
            SignIn.StartServer();
            System.Environment.SetEnvironmentVariable("CYLERA_DEVICE_ID", "cylera-device-blocked");
            SignIn.Finish();
            Assert.True(Headless.WaitFor(() => Headless.Current is UnAuthorizedPage), "still on " + Headless.Current);
            Assert.True(Headless.Find<StackLayout>("userBlockStackID").IsVisible);
        }

        [Fact]
        public void ContainerAppNotInstalled_RegisteredDeviceIsSignedOutOnTheServer()
        {
            SignIn.StartServer();
            // The app is told that the container app is absent while the device itself is
            // registered.
            System.Environment.SetEnvironmentVariable("CYLERA_CONTAINER_INSTALLED", "false");
            SignIn.Finish();
            Assert.True(Headless.WaitFor(() => Headless.Current is UnAuthorizedPage), "still on " + Headless.Current);
            Assert.True(Headless.Find<StackLayout>("userContainerAppNotInstalled").IsVisible);
            // The device's sign-in is cleared on the server, as for a device no longer authorised.
            var users = Path.Combine(SignIn.ApiData, "AllMobileAppAuthenticationApi.json");
            // The server keeps its users in this JSON file, which is polled because the sign-out
            // may be written after the page appears; user 101 must end with an empty
            // MobileUniqueID and IsContainerLoggedIN 0.
            Assert.True(Headless.WaitFor(() => JsonNode.Parse(File.ReadAllText(users)).AsArray().Any(u => (int)u["UserID"] == 101 && (string)u["MobileUniqueID"] == "" && (int)u["IsContainerLoggedIN"] == 0)));
        }

        [Fact]
        public void Uploads_ErrorLogAndBrowsingData_ReachTheServer()
        {
            SignIn.ToHome();
            // Logs an error on the UI thread; its message text must reach the server's crash log
            // file.
            Headless.Run(() => MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError("TestPage", "TestMethod", "boom"));
            Assert.Contains("boom", File.ReadAllText(Path.Combine(SignIn.ApiData, "AppCrashLogTrackingApi.json")));

            Headless.Run(() => CommonUtlity.BrowsingData.UserBrowsingData.FillData("CAT-1", "FDP", "MCB"));
            // SendBrowsingDataToServer returns a task; .Result waits for it, and it must report
            // true.
            Assert.True(Headless.Run(() => CommonUtlity.BrowsingData.UserBrowsingData.SendBrowsingDataToServer()).Result);
            Assert.Contains("CAT-1", File.ReadAllText(Path.Combine(SignIn.ApiData, "BrowsingModelBIAPI.json")));
            // After a successful send the local browsing list is empty.
            Assert.Empty(Headless.Run(() => new DatabaseSqlLite.BrowsingDataBIDB.BrowsingDatadb().GetBrowsingModelList()));
        }

        [Fact]
        public void Sync_FetchesATableOnce_AndAgainWhenTheServerChangesIt()
        {
            SignIn.ToHome();
            Func<List<PriceListProduct_SelectionModel>> rows = () => Headless.Run(() => App.connection.Table<PriceListProduct_SelectionModel>().ToList());
            // The server's table holds two rows, so two rows locally mean the first sync is done.
            Assert.True(Headless.WaitFor(() => rows().Count == 2), "not synced");

            var edited = rows()[0];
            edited.IdSectionName = "edited here";
            // A local edit that any new fetch of the table would overwrite.
            Headless.Run(() => App.connection.Update(edited));
            SignIn.Finish();                                    // the app again, the server unchanged: no fetch
            Assert.True(Headless.WaitFor(() => SignIn.Home != null));
            Headless.Settle();
            Assert.Contains(rows(), r => r.IdSectionName == "edited here");

            var file = Path.Combine(SignIn.ApiData, "PricelistProduct_SectionAPI.json");
            // Drops the closing bracket of the JSON array and appends a third object, so the file
            // stays a valid array.
            File.WriteAllText(file, File.ReadAllText(file).TrimEnd().TrimEnd(']') + ",{\"Id\":3,\"IdProjectName\":\"Harbour Mall\",\"IdSectionName\":\"PCC\"}]");
            // Moves the file's time a minute ahead so the server reports this table as newer than
            // the local sync date.
            File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
            SignIn.Finish();                                    // the server's table is newer: fetched again
            // Three rows with no edited one mean the table was replaced by the server's copy.
            Assert.True(Headless.WaitFor(() => rows().Count == 3 && rows().All(r => r.IdSectionName != "edited here")), "not fetched again");
        }
    }
}
