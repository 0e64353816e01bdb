// Test helper: the web API stand-in in-process over a fresh copy of its seed data, and the user's
// way from the permission page to the home page.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CyleRa.Host;
using CyleRa.Stubs.ApiServer;
using CyleRa.View.HomePage;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace CyleRa.Tests
{
    public static class SignIn
    {
        static WebApplication server;
        public static string ApiData;

        // Starts the server on a free loopback port and points the app (and a fresh device data folder) at it,
        // and at the SFTP stand-in's host key (stubs/sftp.sh) unless CYLERA_SFTP_HOSTKEY names one.
        public static void StartServer()
        {
            server?.StopAsync().Wait();
            server?.DisposeAsync().AsTask().Wait(); // releases its config file watchers (a per-user inotify limit)
            ApiData = Directory.CreateTempSubdirectory("cylera-api-").FullName;
            foreach (var file in Directory.GetFiles(ApiServerSettings.DefaultDataDir()))
                File.Copy(file, Path.Combine(ApiData, Path.GetFileName(file)));
            server = ApiServerApp.Build(new string[0], new ApiServerSettings(ApiData, ApiServerSettings.DefaultUser, ApiServerSettings.DefaultPassword, 0));
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("CYLERA_API_URL", server.Urls.First().TrimEnd('/') + ApiServerApp.BasePath + "/");
            Environment.SetEnvironmentVariable("CYLERA_DATA", Directory.CreateTempSubdirectory("cylera-test-").FullName);
            Environment.SetEnvironmentVariable("CYLERA_DEVICE_ID", null);
            Environment.SetEnvironmentVariable("CYLERA_CONTAINER_INSTALLED", null);
            Environment.SetEnvironmentVariable("CYLERA_OFFLINE", null);
            var hostKey = Path.Combine(Environment.GetEnvironmentVariable("CYLERA_SFTP_STATE") ?? "/var/lib/cylera-sftp", "ssh_host_ed25519_key.pub");
            if (Environment.GetEnvironmentVariable("CYLERA_SFTP_HOSTKEY") == null && File.Exists(hostKey)) // the SFTP stand-in's key, as ssh-keygen -l prints it
                Environment.SetEnvironmentVariable("CYLERA_SFTP_HOSTKEY", Convert.ToBase64String(SHA256.HashData(Convert.FromBase64String(File.ReadAllText(hostKey).Split(' ')[1]))).TrimEnd('='));
        }

        // Starts the app and grants the permissions; Finish then checks the device against the server.
        public static void Finish()
        {
            Headless.Start();
            Headless.Toggle("storageSwitchToggle", true);
            Headless.Toggle("phoneStateSwitchToggle", true);
            Headless.Tap("Finish");
        }

        public static MasterHomePage Home => Headless.Run(() => Headless.App.MainPage.Navigation.ModalStack.OfType<MasterHomePage>().FirstOrDefault());

        // A fresh server and device, signed in as the seeded user: ends on the home page.
        public static void ToHome()
        {
            StartServer();
            Finish();
            Assert.True(Headless.WaitFor(() => Home != null), "still on " + Headless.Current);
        }
    }
}
