// Stand-in for the Managed Wifi API (namespace NativeWifi). A Wi-Fi adapter is a device this
// machine may not have, so WlanClient lists only the adapters it is told of through
// WlanClient.AttachedInterfaces (none unless told), and each adapter lists the networks it was
// given. Only the members the client calls are here, plus that list.
using System.Collections.Generic;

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
        /// The Wi-Fi adapters of this machine as far as this stand-in knows: empty unless an
        /// adapter is added here.
        /// </summary>
        public static readonly List<WlanInterface> AttachedInterfaces = new List<WlanInterface>();

        /// <summary>
        /// A Wi-Fi adapter and the networks in its range.
        /// </summary>
        public class WlanInterface
        {
            private readonly Wlan.WlanAvailableNetwork[] m_aNetworks;

            public WlanInterface(params Wlan.WlanAvailableNetwork[] networks)
            {
                m_aNetworks = networks ?? new Wlan.WlanAvailableNetwork[0];
            }

            /// <summary>
            /// The networks in range. The flags ask for networks of ad hoc and hidden profiles as
            /// well; this adapter has no profiles, so every network in range is returned.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags)
            {
                return (Wlan.WlanAvailableNetwork[])m_aNetworks.Clone();
            }
        }

        public WlanInterface[] Interfaces
        {
            get
            {
                lock (AttachedInterfaces)
                {
                    return AttachedInterfaces.ToArray();
                }
            }
        }
    }
}
