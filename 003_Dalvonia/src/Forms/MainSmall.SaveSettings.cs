using System;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.Scheduler;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Settings save
        /// <summary>
        /// Connection type bits of Configurations.AllowedConnectionsTypes, as ConnectionsType reads
        /// them (IsLAN, IsWiFi, Is3G).
        /// </summary>
        private const int CONNECTION_LAN = 1;
        private const int CONNECTION_WIFI = 2;
        private const int CONNECTION_3G = 4;

        /// <summary>
        /// Writes the values that btnSettingsSave_Click read off the settings page into the
        /// configuration, sets the scheduler tasks, saves it and restarts a changed hybrid backup.
        /// Runs on its own thread, so it reads no control: the page shows its loader meanwhile and goes back to the dashboard
        /// when the save is done (it stays open when the save fails). Times are stored as minutes after midnight, plus 720 for PM,
        /// the way LoadSettingsPage reads them back.
        /// </summary>
        private void SaveSettings(SettingValues values)
        {
            SwitchToSettingsWorkingState();
            try
            {
                #region Performance
                _settingsObj._Configurations.Gamemode = values.bEnableGameMode;
                _settingsObj._Configurations.AllowBatteryMode = values.bEnableBatteryMode;
                _settingsObj._Configurations.DontFollowJunctions = values.bDontFollowJunctions;
                _settingsObj._Configurations.ExcludeEmptyFolders = values.bExcludeEmptyFolders;
                _settingsObj._Configurations.FullScanInterval = values.nFullScanInterval;

                _settingsObj._Configurations.ThrottleEnabled = values.bEnableThrottle;
                _settingsObj._Configurations.EnableTimedThrottling = values.bEnableThrottle && values.bEnableTimedThrottling;
                _settingsObj._Configurations.ThrottleSpeedBytes = values.nSpeedBytes;
                // The hours arrive already multiplied by 60.
                _settingsObj._Configurations.ThrottleStartTime = values.nThrottleStartHour + values.nTHrottleStartMin + (values.AMPMStart == 1 ? 720 : 0);
                _settingsObj._Configurations.ThrottleEndTime = values.nThrottleEndHour + values.nThrottleEndMin + (values.AMPMEnd == 1 ? 720 : 0);
                #endregion

                #region Schedule
                _settingsObj._Configurations.EnableBackupInterval = values.bEnableBackupInterval;
                if (values.bEnableBackupInterval)
                {
                    _settingsObj._Configurations.BackupInterval = values.nBackupInterval;
                }
                else
                {
                    _settingsObj._Configurations.ScheduleStartTime = values.nStartTimeHours * 60 + values.nStartTimeMins + (values.nAMPMSchedStart == 1 ? 720 : 0);
                    // -1 marks that no end time is set.
                    _settingsObj._Configurations.ScheduleEndTime = values.bEnableScheduleEnd
                        ? values.nEndTimeHours * 60 + values.nEndTimeMins + (values.nAMPMSchedEnd == 1 ? 720 : 0)
                        : -1;

                    DaysOfWeek days = new DaysOfWeek(0);
                    if (values.bMon && values.bTue && values.bWed && values.bThu && values.bFri && values.bSat && values.bSun)
                    {
                        days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_EveryDay);
                    }
                    else
                    {
                        if (values.bMon) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Monday);
                        if (values.bTue) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Tuesday);
                        if (values.bWed) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Wednesday);
                        if (values.bThu) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Thursday);
                        if (values.bFri) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Friday);
                        if (values.bSat) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Saturday);
                        if (values.bSun) days.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Sunday);
                    }
                    _settingsObj._Configurations.ScheduleDays = days.DaysofWeek;
                }
                _settingsObj._Configurations.PostBackupPowerActions = values.bPostBackupPowerActions;
                _settingsObj._Configurations.BackupPowerActionsType = values.nBackupPowerActionsType;
                _settingsObj._Configurations.ForceClose = values.bForceClose;
                #endregion

                #region Connection
                _settingsObj._Configurations.AllowedConnectionsTypes = (values.bLAN ? CONNECTION_LAN : 0) | (values.bWifi ? CONNECTION_WIFI : 0) | (values.b3G ? CONNECTION_3G : 0);
                #endregion

                #region Advanced
                _settingsObj._Configurations.ShowHiddenFiles = values.bShowHiddenFiles;
                _settingsObj._Configurations.DelayStartMinutes = values.DelayMinutes;
                _settingsObj._Configurations.EnableRAWProcessing = values.bEnableRaw;
                _settingsObj._Configurations.EnableStream = values.bEnableStreaming;
                // A negative size means the text box held no number; the stored size is kept.
                if (values.ThumbSizeMB >= 0)
                    _settingsObj._Configurations.thumbSizeBytes = GHelper.MegasToBytes(values.ThumbSizeMB);
                _settingsObj._Configurations.ForcedVssExt = values.vssExtensions;
                _settingsObj._Configurations.BlockLevelExt = values.blExtensions;
                _settingsObj._Configurations.EnableSSL = values.bEnableSSL;
                _settingsObj._Configurations.BackupOnMeteredConnection = values.bEnableMeteredConnections;
                _settingsObj._Configurations.EnableMultiThreadedUpload = values.bEnableMultiThreads;
                // The markers and context menu boxes, where the page shows them, are read back from
                // the shell extension's classes (LoadSettingsPage).
                if (!_settingsObj.IsIntelli() && !_settingsObj.IsCMDisabled() && !_settingsObj.IsMarkersDisabled())
                {
                    Policy.SetShellExtensionClass("{9DB6687B-FDB2-4284-AF2A-4562D4EB371D}", values.bShowmarkers);
                    Policy.SetShellExtensionClass("{88DE42CC-760E-4BF4-B305-0B0B9374A7E3}", values.bShowCM);
                }
                #endregion

                // The Run entry starts the program with Windows; run on startup is forced on in
                // server mode (LoadSettingsPage locks the box).
                if (values.bRunDalvoniaOnStartup || _settingsObj.IsServerMode())
                    Policy.WriteRunCommandInRegistry(true);
                else
                    Policy.RemoveRunCommandFromRegistry();

                SetSchedulerTasks(values);
                // Saved after the tasks: SetSchedulerTasks decides IsThrottleEnabledNow.
                _settingsObj.SaveConfig();

                // SaveHybridSettings stored the hybrid fields; a changed hybrid backup restarts it.
                if (values.bHybridNeedsRestart)
                    RestartBackup(values.bDeleteHybridDB);
            }
            catch (Exception ex)
            {
                // A failed save keeps the page open, so the values can be saved again.
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                SwitchToSettingsIdleState();
                return;
            }
            SwitchToSettingsIdleState();
            GotoPage(Pages.PanelDashboard);
        }

        /// <summary>
        /// Sets the Windows scheduler tasks from the configuration, the way a policy
        /// change does (DalvoniaGUI): interval mode removes the start and end backup tasks, a
        /// fixed schedule registers the start task and the end task when an end time is set;
        /// timed throttling registers its two tasks, plain or no throttling removes them. Task
        /// names come from the app config, with the product name of a branded install.
        /// </summary>
        private void SetSchedulerTasks(SettingValues values)
        {
            string startTaskName = BrandedTaskName("AppConfig:WindowsStartBackupSchedulerTaskName");
            string closeTaskName = BrandedTaskName("AppConfig:WindowsEndBackupSchedulerTaskName");
            if (values.bEnableBackupInterval)
            {
                WindowsTaskScheduler.StartBackupInstance.vRemoveTask(startTaskName);
                WindowsTaskScheduler.EndBackupInstance.vRemoveTask(closeTaskName);
            }
            else
            {
                if (values.bEnableScheduleEnd)
                    WindowsTaskScheduler.EndBackupInstance.vSetWindowsScheduler(false);
                else
                    WindowsTaskScheduler.EndBackupInstance.vRemoveTask(closeTaskName);
                WindowsTaskScheduler.StartBackupInstance.vSetWindowsScheduler(true);
            }

            string throttleStartTaskName = BrandedTaskName("AppConfig:WindowsStartThrottleSchedulerTaskName");
            string throttleEndTaskName = BrandedTaskName("AppConfig:WindowsEndThrottleSchedulerTaskName");
            if (values.bEnableThrottle && values.bEnableTimedThrottling)
            {
                WindowsTaskScheduler.StartThrottleInstance.vSetWindowsThrottleScheduler(true);
                WindowsTaskScheduler.EndThrottleInstance.vSetWindowsThrottleScheduler(false);

                // The window may cross midnight: start 1320 (22:00) and end 120 (02:00) give an end
                // of 1560, so 23:00 (1380) falls inside, and so does 01:00 (60), read as 1500.
                int currentMinutes = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                int startMinutes = _settingsObj._Configurations.ThrottleStartTime;
                int endMinutes = _settingsObj._Configurations.ThrottleEndTime;
                if (startMinutes > endMinutes)
                    endMinutes += 1440;
                if (currentMinutes < startMinutes)
                    currentMinutes += 1440;
                _settingsObj._Configurations.IsThrottleEnabledNow = (endMinutes > currentMinutes) && (currentMinutes > startMinutes);
            }
            else
            {
                _settingsObj._Configurations.IsThrottleEnabledNow = values.bEnableThrottle;
                WindowsTaskScheduler.StartBackupInstance.vRemoveTask(throttleStartTaskName);
                WindowsTaskScheduler.StartBackupInstance.vRemoveTask(throttleEndTaskName);
            }
        }

        /// <summary>
        /// A scheduler task name from the app config; branded installs put their product name in
        /// place of "Dalvonia".
        /// </summary>
        private string BrandedTaskName(string key)
        {
            string name = _settingsObj.GetValue(key, Settings.SettingsType.enumAppConfig).ToString();
            if (_settingsObj._brandingVars.IsBranded)
                name = name.Replace("Dalvonia", _settingsObj._brandingVars.ProductName);
            return name;
        }
        #endregion
    }
}
