using System;
using System.Collections.Generic;
using System.IO;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// What the online account told this computer last: the account, its plan, quotas and
    /// switches. Kept in the data folder by <see cref="Dalvonia.Settings.SaveUserInfo"/>; sizes are
    /// bytes, UInt64.MaxValue meaning unlimited.
    /// </summary>
    public class OnlineSettings
    {
        public enum PlanType
        {
            Trial = 0,
            PT_BYTE = 1,
            Advanced = 2,
            RegularYearly = 3,
            Unlimited = 4,
            Unlimited_premium = 5,
            UNLIMITED_TRIAL = Unlimited
        }

        [Flags]
        public enum AccountFlagsEnum : long
        {
            NONE = 0
        }

        #region Account
        public string Email = string.Empty;
        public string Password = string.Empty;
        public string MachineGUID = string.Empty;
        public string MachineName = string.Empty;
        /// <summary>The second e-mail address given at activation.</summary>
        public string Email3 = string.Empty;
        public string SystemAccount = string.Empty;
        public string EncryptionPassword = string.Empty;
        public string HashedEncryptionPassword = string.Empty;
        public ulong UserID = 0;
        public bool IsAdmin = false;
        public bool IsADFSAccount = false;
        public bool IsSearchOnlyUser = false;
        public AccountFlagsEnum AccountFlags = AccountFlagsEnum.NONE;
        public bool HideUpgradeButton = false;
        #endregion

        #region Plan
        public PlanType planType = PlanType.Trial;
        public bool IsTrial = true;
        public bool IsFreeAccount = false;
        public bool IsPremiumAccount = false;
        public DateTime registrationEndDate = DateTime.MinValue;
        #endregion

        #region Space
        public ulong TotalSpaceAccount = 0;
        public ulong UsedSpaceAccount = 0;
        public ulong TotalSpaceUser = 0;
        public ulong UsedSpaceUser = 0;
        public ulong TotalSpaceMachine = 0;
        public ulong UsedSpaceMachine = 0;
        public ulong TotalColdStorageAccount = 0;
        public ulong UsedColdStorageAccount = 0;
        public ulong TotalColdStorageUser = 0;
        public ulong UsedColdStorageUser = 0;
        public ulong TotalColdStorageMachine = 0;
        public ulong UsedColdStorageMachine = 0;
        public ulong MaximumFileSize = ulong.MaxValue;
        public bool IsCappingEnabled = false;
        /// <summary>Upload cap by size: from this many bytes up, this cap applies.</summary>
        public Dictionary<ulong, ulong> ForcedCaps = new Dictionary<ulong, ulong>();
        public bool IsStorageAlertsEnabled = true;
        #endregion

        #region Features of the account
        public bool AllowNonLocalDrivesBackup = true;
        public bool AllowCustomEncryption = false;
        public bool IsIntelligentArchive = false;
        public bool IsOCREnabled = false;
        /// <summary>File extensions read by OCR, separated by ';' (e.g. ".pdf;.png").</summary>
        public string OCRExtensions = ".pdf;.png;.jpg;.jpeg;.tif;.tiff;.bmp";
        public bool IsMSSQLEnabled = false;
        public bool Mobiles = false;
        public int ShutdownWaitTime = 60;
        public string NoBackupZone = string.Empty;
        public string NoDalvoniaZone = string.Empty;
        #endregion

        #region Storage devices
        public bool IsStorageDevicesLimited = false;
        public int PolarAvailableDisksSlots = 0;
        /// <summary>Allowed drives by serial number, with their volume.</summary>
        public Dictionary<string, string> PolarAllowedDrives = new Dictionary<string, string>();
        public string PolarStorageDevicesPurchaseURL = string.Empty;
        #endregion

        public bool IntelligentAndOCR()
        {
            return IsIntelligentArchive && IsOCREnabled;
        }

        public bool IsDBBackupEnabled()
        {
            return IsMSSQLEnabled;
        }

        /// <summary>True when OCR is on and the file's extension is one of <see cref="OCRExtensions"/>.</summary>
        public bool IsOCRFile(string sFilePath)
        {
            if (!IsOCREnabled || string.IsNullOrEmpty(sFilePath) || string.IsNullOrEmpty(OCRExtensions))
                return false;
            string sExt = Path.GetExtension(sFilePath);
            if (string.IsNullOrEmpty(sExt))
                return false;
            foreach (string sItem in OCRExtensions.Split(';'))
            {
                string sOne = sItem.Trim().TrimStart('*');
                if (sOne.Length > 0 && string.Equals(sOne.StartsWith(".") ? sOne : "." + sOne, sExt, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
