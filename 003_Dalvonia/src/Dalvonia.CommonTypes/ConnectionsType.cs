using System.Net.NetworkInformation;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The kinds of network connection a backup may run over (the AllowedConnectionsTypes
    /// setting), one bit each: LAN 1, WiFi 2, mobile (3G) 4.
    /// </summary>
    public class ConnectionsType
    {
        private const int CONNECTION_LAN = 1;
        private const int CONNECTION_WIFI = 2;
        private const int CONNECTION_3G = 4;

        private readonly int _nTypes;

        public ConnectionsType(int nTypes)
        {
            _nTypes = nTypes;
        }

        public bool IsLAN
        {
            get { return (_nTypes & CONNECTION_LAN) != 0; }
        }

        public bool IsWiFi
        {
            get { return (_nTypes & CONNECTION_WIFI) != 0; }
        }

        public bool Is3G
        {
            get { return (_nTypes & CONNECTION_3G) != 0; }
        }

        /// <summary>
        /// True when the machine is online only through a mobile broadband or dial-up link, the
        /// connections that are charged by the amount of data.
        /// </summary>
        public bool IsConnectionMetered()
        {
            bool bMetered = false;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;

                switch (nic.NetworkInterfaceType)
                {
                    case NetworkInterfaceType.Wwanpp:
                    case NetworkInterfaceType.Wwanpp2:
                    case NetworkInterfaceType.Ppp:
                        bMetered = true;
                        break;
                    default:
                        return false;
                }
            }
            return bMetered;
        }
    }
}
