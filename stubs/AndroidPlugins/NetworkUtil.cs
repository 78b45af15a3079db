// Stand-in for the network-util plug-in's Java class com.telnorel.mmnetworkutil.MMNetworkUtil,
// answered from this machine: reachable if a network interface other than loopback or a tunnel is
// up; via WWAN if such an interface is a mobile-broadband (PPP or WWAN) one; via WiFi (the phone's
// local network) if such an interface is any other kind.
using System.Linq;
using System.Net.NetworkInformation;

namespace AndroidPlugins
{
    internal static class NetworkUtil
    {
        internal const string JavaClass = "com.telnorel.mmnetworkutil.MMNetworkUtil";

        public static bool isReachable() { return Up().Any(); }

        public static bool isReachableViaWWAN() { return Up().Any(Mobile); }

        public static bool isReachableViaWiFi() { return Up().Any(n => !Mobile(n)); }

        static bool Mobile(NetworkInterface n)
        {
            return n.NetworkInterfaceType == NetworkInterfaceType.Ppp
                || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp
                || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2;
        }

        static NetworkInterface[] Up()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel).ToArray();
        }
    }
}
