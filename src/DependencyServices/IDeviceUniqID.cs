/*
 * Declares a device id lookup, plus checking and launching another app by its package name.
 */
namespace CyleRa.DependencyServices
{
    public interface IDeviceUniqID
    {
        string GetUniqueID();
        bool CheckContainerAppInstallStatus(string appPackageName);
        bool LaunchApp(string appPackageName);
    }
}
