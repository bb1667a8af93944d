// Stand-in for Xam.Plugin.Connectivity: IsConnected reads this machine's network interfaces at
// each call. Connected means some interface is up; the loopback interface counts too (Linux
// reports it as "unknown", not "up"), so a server on 127.0.0.1 is reachable with no network.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connettivita();

        private class Connettivita : IConnectivity
        {
            public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces().Any(i =>
                i.OperationalStatus == OperationalStatus.Up
                || (i.NetworkInterfaceType == NetworkInterfaceType.Loopback && i.OperationalStatus != OperationalStatus.Down));
        }
    }
}
