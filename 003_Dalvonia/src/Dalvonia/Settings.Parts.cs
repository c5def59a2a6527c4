using System;

namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>
        /// Files and folders of the program. Folders end with a separator. Set by
        /// <see cref="UpdatePaths"/> from the program folder and the data folder.
        /// </summary>
        public class DalvoniaPaths
        {
            public string RootDirectory = string.Empty;
            public string DataFolderPath = string.Empty;
            public string JobFolder = string.Empty;
            public string LogsFolder = string.Empty;
            public string ConfigPath = string.Empty;
            public string StatePath = string.Empty;
            public string ErrorsPath = string.Empty;
            public string CESConfigPath = string.Empty;
            public string UserInfoPath = string.Empty;
            public string MachineInfoPath = string.Empty;
            public string PolicyXMLPath = string.Empty;
            public string FiltersPath = string.Empty;
            public string AutoExcludeXMLPath = string.Empty;
            public string AutoExcludeXMLPathEx = string.Empty;
            public string DataXMLPath = string.Empty;
            public string DataSelectionPath = string.Empty;
            public string DataSelectionFreePath = string.Empty;
            public string DBPath = string.Empty;
            public string HybridConfigFile = string.Empty;
            public string HybridDBPath = string.Empty;
            public string HybridFiltersPath = string.Empty;
            public string HybridPasswordProtectionFile = string.Empty;
            public string SQLBackupDBPath = string.Empty;
            public string PendingSQLBackupDBPath = string.Empty;
            public string SQLJobSettingsPath = string.Empty;
            public string SQLServerAuthenticationXmlPath = string.Empty;
            public string SQLBackupCacheDirectory = string.Empty;
            public string BackupCacheDirectory = string.Empty;
            public string BackupStatusReportsPath = string.Empty;
            public string PauseStateFile = string.Empty;
            public string TempCredentialsPath = string.Empty;
            public string OnlineTempPath = string.Empty;
            public string CESSignTemp = string.Empty;
            public string CESTempFolder = string.Empty;
            public string CSRestoreJobPath = string.Empty;
            public string DeDupTempFolderPath = string.Empty;
            public string FoldersTempFolderPath = string.Empty;
            public string RAWImagesCach = string.Empty;
            public string RSyncTempFolder = string.Empty;
            public string ThumbsCacheFolderPath = string.Empty;
            public string VSSCache = string.Empty;
            public string xDeltaTempFolder = string.Empty;
            public string SyncedFolderPath = string.Empty;
            public string SyncedExecPath = string.Empty;
            public string DalvoniaLauncherPath = string.Empty;
        }

        /// <summary>
        /// When each account error was last shown to the user (UTC), so the same warning is not
        /// repeated too often. Kept in errors.xml.
        /// </summary>
        public class DalvoniaErrors
        {
            public DateTime LastAccountExpired = DateTime.MinValue;
            public DateTime LastAccountQuotaExceeded = DateTime.MinValue;
            public DateTime LastAccountSuspended = DateTime.MinValue;
            public DateTime LastBackupDisabledError = DateTime.MinValue;
            public DateTime LastCESDiskFull = DateTime.MinValue;
            public DateTime LastColdStorageExceeded = DateTime.MinValue;
            public DateTime LastHomeDeletion = DateTime.MinValue;
            public DateTime LastInvalidPassword = DateTime.MinValue;
            public DateTime LastInvalidUsername = DateTime.MinValue;
            public DateTime LastLowSpaceColdError = DateTime.MinValue;
            public DateTime LastLowSpaceInstantError = DateTime.MinValue;
            public DateTime LastMachineArchived = DateTime.MinValue;
            public DateTime LastMachineDeleted = DateTime.MinValue;
            public DateTime LastMachineSuspended = DateTime.MinValue;
            public DateTime LastServerAuthCheck = DateTime.MinValue;
            public DateTime LastUnconfirmedEmail = DateTime.MinValue;
            public DateTime LastUserQuotaExceeded = DateTime.MinValue;
            public DateTime LastUserSuspended = DateTime.MinValue;
        }

        /// <summary>The copy-encrypt-and-ship drive. Kept in ces.xml.</summary>
        public class DalvoniaCESConfig
        {
            public bool CESEnabled = false;
            public bool CESConfigured = false;
            public string CESDrive = string.Empty;
        }

        /// <summary>Status file written for a kitting (pre-install) run, from the features file.</summary>
        public class KittingVars
        {
            public bool EnableStatus = false;
            public string StatusFilePath = string.Empty;
        }

        /// <summary>The state file: the activation state and the one-off repair mark.</summary>
        public class StateData
        {
            public ActivationState State = ActivationState.InitState;
            public bool CSHashesFixed = false;
        }
    }
}
