// Stand-in for the Xam.Plugin.DeviceInfo package (no registry here serves it): only the members CyleRa calls.
namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Unknown, Android, iOS }

    public interface IDeviceInfo
    {
        string Manufacturer { get; }
        string Model { get; }
        Platform Platform { get; }
    }
}

namespace Plugin.DeviceInfo
{
    using Plugin.DeviceInfo.Abstractions;

    public static class CrossDeviceInfo
    {
        public static bool IsSupported => true;
        public static IDeviceInfo Current { get; } = new HostDeviceInfo();
    }

    class HostDeviceInfo : IDeviceInfo
    {
        public string Manufacturer => "CyleRa";
        public string Model => "Headless Android";
        public Platform Platform => Platform.Android;
    }
}
