using System;
using Dalvonia;
using GenieLog;
using Microsoft.Win32;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The checks of a server install (the AppConfig:ServerMode feature): there the program runs
    /// for the user who installed it, whose name the installer keeps as InstallerName (and its
    /// domain as InstallerDomain) under the program's registry key, HKLM first, then HKCU.
    /// </summary>
    public class ServerCheck
    {
        public const string INSTALLER_NAME_VALUE = "InstallerName";
        public const string INSTALLER_DOMAIN_VALUE = "InstallerDomain";

        public delegate void LogDelegate(string sMessage, LogActionType type, LogActionStatus stat);

        public event LogDelegate logEvent;

        void Log(string sMessage)
        {
            LogDelegate handler = logEvent;
            if (handler != null)
                handler(sMessage, LogActionType.Log, LogActionStatus.Log);
        }

        public bool IsServerMode()
        {
            return Settings.GetInstance().IsServerMode();
        }

        static string ReadInstallerValue(string sName)
        {
            string sValue = Policy.ReadRegistery(Registry.LocalMachine, Policy.ProductRegistryPath, sName);
            return string.IsNullOrEmpty(sValue) ? Policy.ReadRegistery(Registry.CurrentUser, Policy.ProductRegistryPath, sName) : sValue;
        }

        /// <summary>
        /// The name of the user who installed the program, or "" when the install did not record
        /// one; sMessage then says why.
        /// </summary>
        public string GetServerInstallerName(out string sMessage)
        {
            string sName = ReadInstallerValue(INSTALLER_NAME_VALUE);
            sMessage = string.IsNullOrEmpty(sName) ? "The install recorded no installer under " + Policy.ProductRegistryPath : string.Empty;
            return sName ?? string.Empty;
        }

        /// <summary>A server install run by the user who installed it (name and, when recorded, domain).</summary>
        public bool IsServerAndSameUser(bool bLog)
        {
            if (!IsServerMode())
                return false;
            string sMessage;
            string sInstaller = GetServerInstallerName(out sMessage);
            string sDomain = ReadInstallerValue(INSTALLER_DOMAIN_VALUE);
            bool bSame = sInstaller.Length > 0
                && string.Equals(sInstaller, Environment.UserName, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(sDomain) || string.Equals(sDomain, Environment.UserDomainName, StringComparison.OrdinalIgnoreCase));
            if (bLog)
                Log("Installer: " + (sInstaller.Length > 0 ? sInstaller : sMessage) + ", current user: " + Environment.UserName + ", same: " + bSame);
            return bSame;
        }

        /// <summary>
        /// Makes the program act as the installer. True when it already runs as the installer;
        /// running as another account would need the installer's logon token, which the program
        /// does not hold, so that is refused.
        /// </summary>
        public bool ImpersonateInstaller()
        {
            string sMessage;
            string sInstaller = GetServerInstallerName(out sMessage);
            if (sInstaller.Length > 0 && string.Equals(sInstaller, Environment.UserName, StringComparison.OrdinalIgnoreCase))
                return true;
            Log("Cannot act as the installer (" + (sInstaller.Length > 0 ? sInstaller : sMessage) + ") from the account " + Environment.UserName);
            return false;
        }
    }
}
