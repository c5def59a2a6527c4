using System;
using System.Collections.Generic;

namespace Dalvonia
{
    /// <summary>
    /// The user's preferences, kept in config.xml in the data folder (<see cref="Settings.SaveConfig"/>).
    /// Times of day are minutes after midnight; ScheduleDays is a bit set of week days.
    /// </summary>
    public class Configurations
    {
        /// <summary>How strongly an update is offered. MANDATORY/Mandatory and URGENT/Urgent are one level each.</summary>
        public enum UpdateLevel
        {
            NONE = 0,
            NoThanks,
            Regular,
            Minor,
            Major,
            Critical,
            URGENT,
            Urgent = URGENT,
            MANDATORY,
            Mandatory = MANDATORY,
            ForcedOnRestart,
            ForceUpdateMode
        }

        public UpdateLevel updateLevel = UpdateLevel.NONE;
        public string MandatoryUpdateVersionNumber = string.Empty;
        public string OnlineServiceURL = string.Empty;
        public string LinkSourceID = string.Empty;
        public string BrandUpgradeLink = string.Empty;

        #region Schedule and throttling
        public bool EnableBackupInterval = true;
        public int BackupInterval = 240;
        public int FullScanInterval = 0;
        public int ScheduleStartTime = -1;
        public int ScheduleEndTime = -1;
        public int ScheduleDays = 127;
        public int DelayStartMinutes = 5;
        public bool ThrottleEnabled = false;
        public bool EnableTimedThrottling = false;
        public bool IsThrottleEnabledNow = false;
        public int ThrottleStartTime = -1;
        public int ThrottleEndTime = -1;
        public int ThrottleSpeedBytes = 0;
        public int BackupPowerActionsType = 0;
        public bool PostBackupPowerActions = false;
        public bool ForceClose = false;
        public bool AllowBatteryMode = true;
        public bool Gamemode = false;
        public bool BackupOnMeteredConnection = true;
        public int AllowedConnectionsTypes = 7; // LAN, WiFi and 3G (ConnectionsType's bits): a backup runs on any connection
        public bool AllowAllWifi = true;
        public string WifiSafelist = string.Empty;
        #endregion

        #region Backup behaviour
        public bool EnableLog = true;
        public bool EnablePause = true;
        public bool EnableRunBackupNow = true;
        public bool EnableAppExit = true;
        public bool EnableContextMenu = true;
        public bool AllowBackupMarkers = true;
        public bool EnableAutoExclude = true;
        public bool AllowHiddenFiles = false;
        public bool ShowHiddenFiles = false;
        public bool ExcludeEmptyFolders = false;
        public bool DontFollowJunctions = true;
        public bool EnableRemoveFiles = false;
        public bool EnableRAWProcessing = false;
        public bool EnableSSL = true;
        public bool EnableStream = false;
        public bool EnableMultiThreadedUpload = false;
        public bool EnableColdStorage = false;
        public bool IsColdSmartSelection = false;
        public int StorageType = 0;
        public string CacheFolder = string.Empty;
        public string RenameExclude = string.Empty;
        public string ForcedVssExt = string.Empty;
        public string BlockLevelExt = string.Empty;
        public List<string> BlockLevelFiles = new List<string>();
        public string NonCompArchives = string.Empty;
        public string NonCompAudio = string.Empty;
        public string NonCompDocuments = string.Empty;
        public string NonCompImages = string.Empty;
        public string NonCompVideo = string.Empty;
        public ulong thumbSizeBytes = 0;
        #endregion

        #region Hybrid (local copy)
        public bool EnbaleHybridBackup = false;
        public string HybridBackupFolder = string.Empty;
        public bool LimitHybridBackupSize = false;
        public int HybridSizeinGB = 0;
        public bool EnableHybridFilters = false;
        public bool EnabledHybridPasswordProtection = false;
        public string HybridPasswordProtectionUserName = string.Empty;
        public string HybridPasswordProtectionPassword = string.Empty;
        #endregion

        #region Passcode
        public bool EnablePassCode = false;
        public string PassCode = string.Empty;
        /// <summary>UTC time of the last wrong passcode; MinValue when none.</summary>
        public DateTime LastFailedClientAccess = DateTime.MinValue;
        #endregion

        #region Notifications
        public bool ShowBackgroundRunInfoBalloon = true;
        public bool ShowCESNotification = false;
        public bool ShowNoConfigToast = true;
        public bool ShowExitMessage = true;
        public bool NotifyWithNotification = true;
        public bool IsDeploymentEmailVarified = false;
        public DateTime LastTrialExpiredPopupShown = DateTime.MinValue;
        public DateTime LastBackupNotConfiguredNotificationDate = DateTime.MinValue;
        public DateTime LastForcedLogsSent = DateTime.MinValue;
        #endregion
    }
}
