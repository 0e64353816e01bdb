// The app against its web API stand-in: sign-in, sync, uploads.
using System.IO;
using CyleRa.Host;
using CyleRa.View;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    [Collection("App")]
    public class ApiTests
    {
        [Fact]
        public void RegisteredDevice_SignsIn_ToHome()
        {
            SignIn.ToHome();
            Assert.Equal(101, CommonUtlity.SessionManager.GetCurrentUserSession().UserID);
        }

        [Fact]
        public void UnknownDevice_IsRefused()
        {
            SignIn.StartServer();
            System.Environment.SetEnvironmentVariable("CYLERA_DEVICE_ID", "cylera-device-unknown");
            SignIn.Finish();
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
        public void Uploads_ErrorLogAndBrowsingData_ReachTheServer()
        {
            SignIn.ToHome();
            Headless.Run(() => MeldaNix.ViewModels.AppErrorLogManagementViewModel.ApplicationError("TestPage", "TestMethod", "boom"));
            Assert.Contains("boom", File.ReadAllText(Path.Combine(SignIn.ApiData, "AppCrashLogTrackingApi.json")));

            Headless.Run(() => CommonUtlity.BrowsingData.UserBrowsingData.FillData("CAT-1", "FDP", "MCB"));
            Assert.True(Headless.Run(() => CommonUtlity.BrowsingData.UserBrowsingData.SendBrowsingDataToServer()).Result);
            Assert.Contains("CAT-1", File.ReadAllText(Path.Combine(SignIn.ApiData, "BrowsingModelBIAPI.json")));
            Assert.Empty(Headless.Run(() => new DatabaseSqlLite.BrowsingDataBIDB.BrowsingDatadb().GetBrowsingModelList()));
        }
    }
}
