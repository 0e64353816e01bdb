// The start: App → permission page → (permissions granted, Finish) → the device is checked against
// the web API; with no server answering, the user is sent to log in through the container app.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CyleRa.Host;
using CyleRa.View;
using CyleRa.View.PermissionPage;
using Xamarin.Forms;
using Xunit;

namespace CyleRa.Tests
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void NoServer_PermissionsThenFinish_ShowsContainerLoginPanel()
        {
            Environment.SetEnvironmentVariable("CYLERA_API_URL", "http://127.0.0.1:" + FreePort() + "/api/");
            Environment.SetEnvironmentVariable("CYLERA_DATA", Directory.CreateTempSubdirectory("cylera-test-").FullName);
            Environment.SetEnvironmentVariable("CYLERA_CONTAINER_INSTALLED", null); // installed, the default
            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", null);             // connected

            Headless.Start();
            Assert.IsType<grantPermissions>(Headless.Current);

            Headless.Toggle("storageSwitchToggle", true);
            Headless.Toggle("phoneStateSwitchToggle", true);
            Headless.Tap("Finish");

            Assert.True(Headless.WaitFor(() => Headless.Current is UnAuthorizedPage), "still on " + Headless.Current);
            Assert.True(Headless.Find<StackLayout>("ContainerLoginRequired").IsVisible);
            foreach (var panel in new[] { "userBlockStackID", "userContainerAppNotInstalled", "NoInternetConnectedForLogin", "OfflineMode", "OpenAppFromContainer" })
                Assert.False(Headless.Find<StackLayout>(panel).IsVisible, panel);
            Assert.Contains("Please login through Container App", Headless.Describe());
            Assert.Empty(Headless.Alerts);
            Assert.Empty(Headless.Errors);
        }

        // A user signed in before starts the app offline: the container app's clipboard note (package,
        // device id, user id) lets the same user in; without it the offline panel is shown.
        [Theory]
        [InlineData("com.zenvevex.MeldaNix,cylera-device-1,101", true)]
        [InlineData("", false)]
        public void SignedInBefore_Offline_ClipboardOfTheSameUserOpensHome(string clipboard, bool home)
        {
            SignIn.ToHome();
            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", "1");
            Xamarin.Essentials.Clipboard.SetTextAsync(clipboard).Wait();

            SignIn.Finish();

            if (home)
                Assert.True(Headless.WaitFor(() => SignIn.Home != null), "still on " + Headless.Current);
            else
            {
                Assert.True(Headless.WaitFor(() => Headless.Current is UnAuthorizedPage), "still on " + Headless.Current);
                Assert.True(Headless.Find<StackLayout>("OfflineMode").IsVisible);
            }
            Headless.Settle();
            Assert.Empty(Headless.Alerts);
            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", null);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
