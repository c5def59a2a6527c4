// Stand-in for the Managed Wifi API (namespace NativeWifi). A Wi-Fi adapter is a device this
// machine may not have, so WlanClient lists no adapters. Only the members the client calls are here.
namespace NativeWifi
{
    public static class Wlan
    {
        [System.Flags]
        public enum WlanGetAvailableNetworkFlags
        {
            IncludeAllAdhocProfiles = 0x00000001,
            IncludeAllManualHiddenProfiles = 0x00000002
        }

        /// <summary>
        /// A network name: the first SSIDLength bytes of SSID.
        /// </summary>
        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        /// <summary>
        /// A network an adapter sees: its name, signal quality (0-100) and whether it is secured.
        /// </summary>
        public struct WlanAvailableNetwork
        {
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
            public bool securityEnabled;
        }
    }

    public class WlanClient
    {
        /// <summary>
        /// A Wi-Fi adapter and the networks in its range.
        /// </summary>
        public class WlanInterface
        {
            /// <summary>
            /// The networks in range (of ad hoc and hidden profiles too, as the flags ask): none here.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                return new Wlan.WlanAvailableNetwork[0];
            }
        }

        /// <summary>The Wi-Fi adapters of this machine as far as this stand-in knows: none.</summary>
        public WlanInterface[] Interfaces
        {
            get { return new WlanInterface[0]; }
        }
    }
}
