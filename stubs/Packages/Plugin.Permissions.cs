// Stand-in for the Plugin.Permissions package (no registry here serves it): only the members CyleRa calls.
// The device's answer: a permission is Denied until it is requested, then Granted for the rest of the process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Phone, Photos, Storage }

    public enum PermissionStatus { Denied, Granted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
        bool OpenAppSettings();
    }
}

namespace Plugin.Permissions
{
    using Plugin.Permissions.Abstractions;

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new DevicePermissions();
    }

    class DevicePermissions : IPermissions
    {
        readonly HashSet<Permission> granted = new HashSet<Permission>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (granted)
                return Task.FromResult(granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        /// <summary>
        /// Every requested permission is granted at once with no prompt, where the package asks the
        /// user, who may refuse; a null or empty list gives an empty dictionary.
        /// </summary>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var answer = new Dictionary<Permission, PermissionStatus>();
            lock (granted)
            {
                foreach (var permission in permissions ?? new Permission[0])
                {
                    granted.Add(permission);
                    answer[permission] = PermissionStatus.Granted;
                    Console.WriteLine("[permission] " + permission + " granted");
                }
            }
            return Task.FromResult(answer);
        }

        public bool OpenAppSettings()
        {
            Console.WriteLine("[permission] open app settings");
            return false;
        }
    }
}
