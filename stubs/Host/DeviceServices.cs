// Stands in for the phone head's DependencyService implementations (the Android project's
// [assembly: Dependency] classes): the device side of the app's platform interfaces.
using System;
using System.IO;
using System.Threading.Tasks;
using CyleRa.CommonUtlity;
using CyleRa.DependencyServices;
using CyleRa.Interface;
using CyleRa.Services;
using ShareApp;
using SQLite;
using Xamarin.Forms;

namespace CyleRa.Host
{
    sealed class DeviceServices : ISQLite, ToastMessage, IToolbarItemBadgeService, IDeviceUniqID, ExitApp,
        IXamarinErrorLogInterface, ISaveFile, IShare
    {
        public static void Register()
        {
            var device = new DeviceServices();
            DependencyService.RegisterSingleton<ISQLite>(device);
            DependencyService.RegisterSingleton<ToastMessage>(device);
            DependencyService.RegisterSingleton<IToolbarItemBadgeService>(device);
            DependencyService.RegisterSingleton<IDeviceUniqID>(device);
            DependencyService.RegisterSingleton<ExitApp>(device);
            DependencyService.RegisterSingleton<IXamarinErrorLogInterface>(device);
            DependencyService.RegisterSingleton<ISaveFile>(device);
            DependencyService.RegisterSingleton<IShare>(device);
        }

        static string Env(string name, string value) => Environment.GetEnvironmentVariable(name) is string v && v != "" ? v : value;

        // ISQLite: the app's database file, cylera.db3 in the data folder.
        public SQLiteConnection GetConnection() => new SQLiteConnection(Path.Combine(Headless.DataFolder, "cylera.db3"));

        // ToastMessage
        public void Show(string message) => Headless.Record(Headless.Toasts, "[toast] ", message);

        // IToolbarItemBadgeService
        public void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor)
        {
            Headless.Badge = value;
            Headless.Print("[badge] " + (item?.Text ?? "") + " " + value);
        }

        // IDeviceUniqID: the device id and whether the container app (com.zenvevex.MeldaNix) is installed.
        public string GetUniqueID() => Env("CYLERA_DEVICE_ID", "cylera-device-1");
        public bool CheckContainerAppInstallStatus(string appPackageName) => Env("CYLERA_CONTAINER_INSTALLED", "true").ToLowerInvariant() is "true" or "1" or "yes";
        public bool LaunchApp(string appPackageName)
        {
            Headless.Print("[launch] " + appPackageName);
            return true;
        }

        // ExitApp: the app closes itself.
        public void CloseApp()
        {
            Headless.Exited = true;
            Headless.Print("[exit]");
        }

        // IXamarinErrorLogInterface: the native log; the host has none beyond what it printed.
        public string GetErrorLogInformation() => string.Join(Environment.NewLine, Headless.Errors);

        // ISaveFile: the file goes into the data folder.
        public Task<string> SaveFiles(string FileName, byte[] bytes)
        {
            var path = Path.Combine(Headless.DataFolder, Path.GetFileName(FileName));
            File.WriteAllBytes(path, bytes ?? new byte[0]);
            return Task.FromResult(path);
        }

        // IShare: what the share sheet would get.
        Task IShare.Show(string title, string message, string filePath)
        {
            Headless.Record(Headless.Shares, "[share] ", title + " / " + message + " / " + filePath);
            return Task.CompletedTask;
        }
    }
}
