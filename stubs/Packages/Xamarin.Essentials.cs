// Stand-in for the device side of the Xamarin.Essentials package (on net10.0 its device calls all throw):
// only the members CyleRa calls, answering as a phone would. It does not declare PermissionStatus.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// A fixed display whatever the machine, where the package reads the device's real display.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.75);
    }

    public readonly struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => name ?? string.Empty;
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    public static class DeviceInfo
    {
        public static string Model => "Headless Android";
        public static string Name => "cylera-headless";
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceType DeviceType => DeviceType.Physical;
    }

    public static class AppInfo
    {
        public static string PackageName => "com.cylera.pricelist";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => "1.0";
    }

    public static class Clipboard
    {
        /// <summary>
        /// The text lives only in this process and starts as null, where the package uses the
        /// system clipboard.
        /// </summary>
        static string text;

        public static Task<string> GetTextAsync() => Task.FromResult(text);

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }
    }
}
