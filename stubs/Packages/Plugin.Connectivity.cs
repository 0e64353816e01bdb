// Stand-in for the Xam.Plugin.Connectivity package (no registry here serves it): only the members CyleRa calls.
// Connected (the loopback network is up) unless the environment variable CYLERA_OFFLINE is 1.
using System;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new HostConnectivity();
    }

    class HostConnectivity : IConnectivity
    {
        public bool IsConnected => Environment.GetEnvironmentVariable("CYLERA_OFFLINE") != "1";

        // Nothing on this machine changes the connection while the app runs, so it is never raised.
        public event ConnectivityChangedEventHandler ConnectivityChanged { add { } remove { } }
    }
}
