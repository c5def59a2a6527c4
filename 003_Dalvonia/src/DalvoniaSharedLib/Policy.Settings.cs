using System;
using System.IO;
using System.Xml;
using Dalvonia;
using Microsoft.Win32;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The parts of the policy that need the settings: the entries the program keeps in the
    /// registry under its own key (HKCU\Software\&lt;company&gt;\&lt;product&gt;) for the
    /// uninstaller, the shell extension and the updater (the passcode, the uninstall lock, the
    /// mandatory update, the markers and context menu switches), the start with Windows, and the
    /// machine's policy file (the PolicyXMLPath setting).
    /// </summary>
    public partial class Policy
    {
        private const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string PASSCODE_VALUE = "PassCode";
        private const string UNINSTALL_LOCK_VALUE = "UninstallLock";
        private const string MANDATORY_UPDATE_VALUE = "MandatoryUpdateVersion";

        /// <summary>The program's own registry key, under HKCU.</summary>
        public static string ProductRegistryPath
        {
            get
            {
                Settings oSettings = Settings.GetInstance();
                return @"Software\" + oSettings._brandingVars.CompanyName + @"\" + oSettings._brandingVars.ProductName;
            }
        }

        static void DeleteValue(string sKeyPath, string sValueName)
        {
            try
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(sKeyPath, true))
                {
                    if (oKey != null)
                        oKey.DeleteValue(sValueName, false);
                }
            }
            catch (Exception)
            {
                // A value that cannot be removed stays; the next change writes it again.
            }
        }

        #region Passcode and uninstall lock
        /// <summary>
        /// Records the passcode (its hash) that guards the program and its uninstall. A passcode
        /// from the policy (bSetByUser false) also becomes the config's passcode, which the
        /// passcode gate asks for; one the user set is in the config already.
        /// </summary>
        public static void CreatePassCodeEntry(string sPassCode, bool bSetByUser)
        {
            if (!bSetByUser)
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.EnablePassCode = true;
                oSettings._Configurations.PassCode = sPassCode;
                oSettings.SaveConfig();
            }
            WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, PASSCODE_VALUE, GHelper.GetSHA(sPassCode));
        }

        public static void RemovePassCodeEntry()
        {
            DeleteValue(ProductRegistryPath, PASSCODE_VALUE);
        }

        /// <summary>The uninstaller refuses to remove the program while the lock is there.</summary>
        public static void CreateUninstallLock()
        {
            WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, UNINSTALL_LOCK_VALUE, "1");
        }

        public static void RemoveUninstallLock()
        {
            DeleteValue(ProductRegistryPath, UNINSTALL_LOCK_VALUE);
        }
        #endregion

        #region Mandatory update
        /// <summary>Records that the installed version (sFileVersion) must be updated; false when it cannot be written.</summary>
        public static bool CreateMandatoryUpdateLock(string sFileVersion)
        {
            return WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, MANDATORY_UPDATE_VALUE, sFileVersion);
        }

        /// <summary>True while a mandatory update is recorded for this installed version.</summary>
        public static bool IsMandatoryUpdate(string sFileVersion)
        {
            string sLocked = ReadRegistery(Registry.CurrentUser, ProductRegistryPath, MANDATORY_UPDATE_VALUE);
            return !string.IsNullOrEmpty(sLocked) && string.Equals(sLocked, sFileVersion, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Shell extension and start with Windows
        /// <summary>Tells the shell extension whether to draw the backup markers and show the context menu.</summary>
        public static void ApplyOnRegistry(bool bAllowBackupMarkers, bool bEnableContextMenu)
        {
            WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, "AllowBackupMarkers", bAllowBackupMarkers ? "1" : "0");
            WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, "EnableContextMenu", bEnableContextMenu ? "1" : "0");
        }

        /// <summary>
        /// Registers (bOn) or removes a class of the shell extension (HKCR\CLSID\{id}); the settings
        /// page ticks its markers and context menu boxes while their classes are registered.
        /// </summary>
        public static void SetShellExtensionClass(string sClassId, bool bOn)
        {
            string sKey = @"CLSID\" + sClassId;
            if (bOn)
                WriteToRegistry(Registry.ClassesRoot, sKey, "", Settings.GetInstance()._brandingVars.ProductName);
            else
            {
                try
                {
                    Registry.ClassesRoot.DeleteSubKeyTree(sKey, false);
                }
                catch (Exception)
                {
                    // A class that cannot be removed stays registered, and the box ticked.
                }
            }
        }

        /// <summary>The program starts with Windows (its Run entry is there).</summary>
        public static bool IsRunDalvoniaOnStartup()
        {
            return !string.IsNullOrEmpty(ReadRegistery(Registry.CurrentUser, RUN_KEY, Settings.GetInstance()._brandingVars.ProductName));
        }

        /// <summary>
        /// Makes the program start with Windows, delayed ("-Delay"). An entry already there is
        /// kept unless bOverwrite.
        /// </summary>
        public static void WriteRunCommandInRegistry(bool bOverwrite)
        {
            if (!bOverwrite && IsRunDalvoniaOnStartup())
                return;
            Settings oSettings = Settings.GetInstance();
            WriteToRegistry(Registry.CurrentUser, RUN_KEY, oSettings._brandingVars.ProductName,
                "\"" + oSettings._DalvoniaPaths.RootDirectory + oSettings.MainExecName + "\" -Delay");
        }

        /// <summary>The program no longer starts with Windows (the settings page's run on startup cleared).</summary>
        public static void RemoveRunCommandFromRegistry()
        {
            DeleteValue(RUN_KEY, Settings.GetInstance()._brandingVars.ProductName);
        }
        #endregion

        #region Policy file
        /// <summary>
        /// Compares a policy from the server with the machine's policy file: NO_CHANGES when they
        /// are the same, Modified when they differ, Deleted when the machine has no policy file.
        /// </summary>
        public PolicyErrors ComparePolicies(string sNewPolicyXML)
        {
            string sPath = Settings.GetInstance()._DalvoniaPaths.PolicyXMLPath;
            if (!File.Exists(sPath))
                return PolicyErrors.Deleted;
            XmlDocument oOld = new XmlDocument();
            XmlDocument oNew = new XmlDocument();
            try
            {
                oOld.Load(sPath);
                oNew.LoadXml(sNewPolicyXML);
            }
            catch (XmlException)
            {
                return PolicyErrors.Modified;
            }
            return oOld.DocumentElement.OuterXml == oNew.DocumentElement.OuterXml ? PolicyErrors.NO_CHANGES : PolicyErrors.Modified;
        }

        /// <summary>
        /// Makes the policy the machine's: writes it as the policy file (which the next policy is
        /// compared with) and copies each value of its Settings whose name is a config field
        /// (ScheduleStartTime, ThrottleEnabled, BackupInterval ...) into the config, then saves the
        /// config. Switches are "1"/"0" (or true/false). The two flags, false for both callers,
        /// change nothing here.
        /// </summary>
        public void ApplyPolicy(XmlDocument oPolicyXML, bool bFirstFlag, bool bSecondFlag)
        {
            Settings oSettings = Settings.GetInstance();
            Settings.SaveXml(oPolicyXML, oSettings._DalvoniaPaths.PolicyXMLPath);
            XmlNode oValues = oPolicyXML.SelectSingleNode("Policy/Settings");
            if (oValues == null)
                return;
            foreach (XmlNode oValue in oValues.ChildNodes)
            {
                if (oValue.NodeType != XmlNodeType.Element)
                    continue;
                System.Reflection.FieldInfo oField = typeof(Configurations).GetField(oValue.Name);
                if (oField == null)
                    continue;
                string sText = oValue.InnerText.Trim();
                try
                {
                    if (oField.FieldType == typeof(bool))
                        oField.SetValue(oSettings._Configurations, sText == "1" || string.Equals(sText, "true", StringComparison.OrdinalIgnoreCase));
                    else if (oField.FieldType == typeof(string) || oField.FieldType.IsPrimitive)
                        oField.SetValue(oSettings._Configurations, Convert.ChangeType(sText, oField.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
                catch (Exception)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("Policy value " + oValue.Name + " is not a " + oField.FieldType.Name + ": " + sText);
                }
            }
            oSettings.SaveConfig();
        }

        /// <summary>
        /// Leaves the server's policy: the policy file's Settings are the config's own schedule and
        /// throttle values again (as the data selection first wrote them), which the next policy
        /// from the server is compared with.
        /// </summary>
        public void ResetPolicy()
        {
            Settings oSettings = Settings.GetInstance();
            XmlDocument oPolicy = LoadPolicyFile(oSettings);
            XmlNode oOld = oPolicy.SelectSingleNode("Policy/Settings");
            if (oOld != null)
                oPolicy.DocumentElement.RemoveChild(oOld);
            AddScheduleSettings(oPolicy, oSettings);
            Settings.SaveXml(oPolicy, oSettings._DalvoniaPaths.PolicyXMLPath);
        }
        #endregion
    }
}
