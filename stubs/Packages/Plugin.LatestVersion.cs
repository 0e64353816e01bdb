// Stand-in for the Xam.Plugin.LatestVersion package (no registry here serves it): only the members CyleRa calls.
// An app-store stand-in: no newer version is known, so the installed one is the latest.
using System;
using System.Threading.Tasks;

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        Task<bool> IsUsingLatestVersion();
        Task<bool> OpenAppInStore();
    }
}

namespace Plugin.LatestVersion
{
    using Plugin.LatestVersion.Abstractions;

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new NoStore();
    }

    class NoStore : ILatestVersion
    {
        public Task<bool> IsUsingLatestVersion() => Task.FromResult(true);

        public Task<bool> OpenAppInStore()
        {
            Console.WriteLine("[store] open app in store (no store here)");
            return Task.FromResult(false);
        }
    }
}
