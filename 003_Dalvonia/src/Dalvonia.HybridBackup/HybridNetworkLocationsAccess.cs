using System;
using System.IO;
using System.Runtime.InteropServices;
using Dalvonia.CommonTypes;

namespace Dalvonia.HybridBackup
{
    /// <summary>
    /// Reaches the folder of the local (hybrid) copy when it lies on a network share that needs
    /// its own user name and password (the hybrid password protection of the settings).
    /// </summary>
    public class HybridNetworkLocationsAccess
    {
        #region Native

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = RESOURCETYPE_DISK;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        private const int RESOURCETYPE_DISK = 1;
        private const int ERROR_SESSION_CREDENTIAL_CONFLICT = 1219;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE oResource, string sPassword, string sUserName, int nFlags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string sName, int nFlags, bool bForce);

        #endregion

        public static readonly HybridNetworkLocationsAccess INSTANCE = new HybridNetworkLocationsAccess();

        private string m_sConnectedShare;

        private HybridNetworkLocationsAccess()
        {
        }

        /// <summary>
        /// Checks that the folder can be reached with the credentials and written to. On failure
        /// showMessage gets the text's resource name (and false: OK only) and false is returned.
        /// </summary>
        public bool ValidateConnectionToRemoteNetworkLocation(string sPath, string sPassword, string sUserName, Func<string, bool, bool> showMessage)
        {
            if (string.IsNullOrEmpty(sPath))
            {
                showMessage("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED", false);
                return false;
            }
            bool bConnected = !IsUNC(sPath) || string.IsNullOrEmpty(sUserName) || Connect(sPath, sUserName, sPassword);
            try
            {
                if (bConnected)
                {
                    Directory.CreateDirectory(sPath);
                    string sProbe = Path.Combine(sPath, "." + Guid.NewGuid().ToString("N"));
                    File.WriteAllText(sProbe, string.Empty);
                    File.Delete(sProbe);
                    return true;
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Local copy folder not reachable: " + sPath, ex);
            }
            finally
            {
                if (bConnected && IsUNC(sPath) && !string.IsNullOrEmpty(sUserName))
                    DisconnectFromRemoteNetworkLocation();
            }
            showMessage("IDS_CHECK_CONNECTION", false);
            return false;
        }

        /// <summary>Connects to the share of the configured local copy with the saved credentials.</summary>
        public void ConnectToRemoteNetworkLocation()
        {
            Configurations oConfig = Settings.GetInstance()._Configurations;
            if (IsUNC(oConfig.HybridBackupFolder))
                Connect(oConfig.HybridBackupFolder, oConfig.HybridPasswordProtectionUserName, oConfig.HybridPasswordProtectionPassword);
        }

        public void DisconnectFromRemoteNetworkLocation()
        {
            string sShare = m_sConnectedShare;
            if (sShare == null)
                return;
            m_sConnectedShare = null;
            try
            {
                WNetCancelConnection2(sShare, 0, true);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Disconnecting " + sShare, ex);
            }
        }

        private bool Connect(string sPath, string sUserName, string sPassword)
        {
            string sShare = ShareOf(sPath);
            try
            {
                int nResult = WNetAddConnection2(new NETRESOURCE { lpRemoteName = sShare }, sPassword, sUserName, 0);
                if (nResult != 0 && nResult != ERROR_SESSION_CREDENTIAL_CONFLICT)
                {
                    CoreStaticMembers.ologger.LogError("Connecting " + sShare + " failed: " + nResult);
                    return false;
                }
                m_sConnectedShare = sShare;
                return true;
            }
            catch (Exception ex)
            {
                // No network provider on this system.
                CoreStaticMembers.ologger.LogException("Connecting " + sShare, ex);
                return false;
            }
        }

        private static bool IsUNC(string sPath)
        {
            return !string.IsNullOrEmpty(sPath) && sPath.StartsWith(@"\\") && !sPath.StartsWith(@"\\?\");
        }

        /// <summary>"\\server\share" of "\\server\share\folder".</summary>
        private static string ShareOf(string sPath)
        {
            string[] sParts = sPath.TrimStart('\\').Split('\\');
            return sParts.Length >= 2 ? @"\\" + sParts[0] + @"\" + sParts[1] : sPath;
        }
    }
}
