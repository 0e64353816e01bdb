/*
 * Holds app-wide state in static members: one SQLite connection, the screen size, a set of boolean
 * flags and the server settings. Each setting is a property that reads an environment variable
 * every time it is used and falls back to a built-in local value, so a variable changed at run
 * time takes effect at the next read. The constructor assigns the connection before the first page
 * is created; a table helper built before that point would find the field null.
 */
using System;
using SQLite;
using CyleRa.CommonUtlity;
using CyleRa.DependencyServices;
using CyleRa.Interface;
using CyleRa.View.PermissionPage;
using Renci.SshNet.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyleRa
{
    public partial class App : Application
    {
        /// <summary>
        /// Every table helper class calls CreateTable, Table, Insert and DeleteAll directly on this
        /// one shared connection.
        /// </summary>
        public static SQLiteConnection connection;
        public static double Screen_Height;
        public static double Screen_Width;

        // Web API and SFTP settings, read when used: this machine's servers unless the environment names others.
        public static string WebApiBaseUrl => Setting("CYLERA_API_URL", "http://127.0.0.1:5080/api/");
        public static string userName => Setting("CYLERA_API_USER", "cylera");
        public static string password => Setting("CYLERA_API_PASSWORD", "cylera-api");
        public static string FtpBaseUrl => Setting("CYLERA_SFTP_HOST", "127.0.0.1");
        /// <summary>
        /// Parsed again on every read; a port variable holding anything other than a whole number
        /// makes int.Parse throw FormatException wherever the port is used.
        /// </summary>
        public static int SFTPport => int.Parse(Setting("CYLERA_SFTP_PORT", "2222"));
        public static string ftpServerUserName => Setting("CYLERA_SFTP_USER", "cylera");
        public static string ftpServerUserPassword => Setting("CYLERA_SFTP_PASSWORD", "cylera-sftp");
        public static string SFTPDir => Setting("CYLERA_SFTP_DIR", "images");
        // The SFTP server's host key: its SHA256 fingerprint as ssh-keygen -l prints it, without "SHA256:". Unset, no server is trusted.
        public static string SFTPHostKey => Setting("CYLERA_SFTP_HOSTKEY", "");
        /// <summary>
        /// Its signature fits SSH.NET's host-key event. CanTrust is the result of an exact,
        /// case-sensitive string comparison, so the configured value must match the library's
        /// fingerprint text character for character.
        /// </summary>
        public static void CheckSFTPHostKey(object sender, HostKeyEventArgs e) => e.CanTrust = e.FingerPrintSHA256 == SFTPHostKey;

        public static bool IsInternetRequiredForLogin { get; set; }
        public static bool IsContainerAppInstalled { get; set; }
        public static bool IsUserNotLoggedInToContainer { get; set; }
        public static bool IsUserBlock { get; set; }
        public static bool IsAppLaunchedOffline { get; set; }
        public static bool IsAppOpenFromContainer { get; set; }
        public static bool IsLocationPermissionAllowed { get; set; }
        public static bool IsPhonePermissionAllowed { get; set; }
        public static int PriceListAppID;

        public App()
        {
            InitializeComponent();
            // The connection comes from the platform's ISQLite implementation; if none is
            // registered, DependencyService.Get returns null and this line throws.
            connection = DependencyService.Get<ISQLite>().GetConnection();
            Screen_Height = ScreenheightWidth.Instance.GetScreenHeight();
            Screen_Width = ScreenheightWidth.Instance.GetScreenWidth();
            IsContainerAppInstalled = DependencyService.Get<IDeviceUniqID>().CheckContainerAppInstallStatus("com.zenvevex.MeldaNix");
            MainPage = new grantPermissions();
        }

        static string Setting(string name, string value)
        {
            return Environment.GetEnvironmentVariable(name) ?? value;
        }
    }
}
