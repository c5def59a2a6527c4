// The project's own network drive helper (namespace PritaFen, beside Defs): mapping a network share
// to a drive letter. On Windows it asks the system (mpr.dll WNetAddConnection2); elsewhere there
// are no drive letters and the answer is ERROR_NOT_SUPPORTED. Only the member the client calls.
using System;
using System.Runtime.InteropServices;

namespace PritaFen
{
    public class NetworkDrive
    {
        private const int RESOURCETYPE_DISK = 1;
        private const int ERROR_NOT_SUPPORTED = 50;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE lpNetResource, string lpPassword, string lpUsername, int dwFlags);

        /// <summary>
        /// Maps sRemote (\\server\share) to sLocal ("Z:"); an empty user or password uses the
        /// user's own. Returns 0 on success or the system's error code (85: the letter is in use).
        /// </summary>
        public int MapNetworkDrive(string sRemote, string sLocal, string sUser, string sPassword)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return ERROR_NOT_SUPPORTED;
            NETRESOURCE oResource = new NETRESOURCE { dwType = RESOURCETYPE_DISK, lpLocalName = sLocal, lpRemoteName = sRemote };
            return WNetAddConnection2(oResource, string.IsNullOrEmpty(sPassword) ? null : sPassword, string.IsNullOrEmpty(sUser) ? null : sUser, 0);
        }
    }
}
