/*
 * Fetches the client's policy from the server and applies the differences between it and the
 * policy file saved on disk. It also restarts the backup engine, relays backup-manager progress
 * and sets up the GUI log. GetPolicy subscribes policyobj__actionComplete to an AccountManager
 * request. That handler then calls CheckPolicyScheduleValues (only when the policy compare reports
 * a difference), CheckPrivilagesChange and CheckHybridSettingsChange, in that order and before
 * ApplyPolicy. Each of these Check methods reloads the old policy from PolicyXMLPath at call time
 * and writes into the shared _settingsObj configuration or the Windows task scheduler.
 * RestartBackup is serialized by _restartBackupLock and blocks until the backup manager reports it
 * is initializing or initialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GenieLog;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using Dalvonia.PIN;
using Dalvonia.Scheduler;
using DalvoniaSharedLib;
using System.Globalization;
using ZetaLongPaths;


namespace Dalvonia
{
    /// <summary>
    /// 
    /// </summary>
    internal partial class DalvoniaGUI : SharedEvents
    {
        #region Policy Handling

        /// <summary>
        /// Shows the policy-removed error dialog modally. When the user confirms with OK and the
        /// tray object exists, it then opens the dashboard in smart-selection mode. Any other
        /// result simply closes the dialog.
        /// </summary>
        private static void ShowPolicyRemovedUI()
        {
            // An empty culture name gives the invariant culture. The change stays on the calling
            // thread after this method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            Forms.ErrorForm DF = new Forms.ErrorForm(ErrorType.PolicyRemoved) { ShowInTaskbar = true, StartPosition = FormStartPosition.CenterScreen };
            var result = DF.ShowDialog();
            if (result == WX.ShowModalResults.OK && sysTray != null)
            {
                sysTray.OpenDashExt(MainSmall.ViewModes.ModeSmartSelection);
            }
        }

        /// <summary>
        /// Each call creates a new AccountManager with its own subscription, so the fetched policy
        /// arrives in policyobj__actionComplete rather than as a return value.
        /// </summary>
        private static void GetPolicy()
        {
            _GUI.GUIlogger.LogToFile("ActivationState ENTER GetPolicy", LogActionStatus.Start, LogActionType.StateChange);
            AccountManager _AccountManager = new AccountManager();
            // The handler is attached before the request starts so that a completion raised during
            // GetPolicy is not missed.
            _AccountManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(policyobj__actionComplete);
            _AccountManager.GetPolicy();
        }

        /// <summary>
        /// Compares the passcode and uninstall settings of the new policy with the saved one and
        /// applies any change at once. outPassCodeChanged becomes true only when a changed passcode
        /// is enabled and non-empty. Load throws if the saved policy file is missing or not
        /// well-formed, and that exception leaves this method.
        /// </summary>
        public static void CheckPrivilagesChange(XmlDocument NewPolicyXML, out bool outPassCodeChanged)
        {
            XmlDocument OldPolicyXML = new XmlDocument();
            OldPolicyXML.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);
            outPassCodeChanged = false;
            //----------- check the PassCode -------
            XmlNode newEnableClientPasscode = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableClientPasscode");
            XmlNode newPassCodeNode = NewPolicyXML.SelectSingleNode("Policy/Settings/ClientPasscode");
            XmlNode oldPassCodeNode = OldPolicyXML.SelectSingleNode("Policy/Settings/ClientPasscode");
            XmlNode oldEnableClientPasscode = OldPolicyXML.SelectSingleNode("Policy/Settings/EnableClientPasscode");

            // Starts as changed, so if any of the four nodes is missing, the new values are still
            // acted on below. Nothing happens, though, unless both new nodes exist.
            bool bPassCodeChanged = true;
            if (newEnableClientPasscode != null && newPassCodeNode != null && oldPassCodeNode != null && oldEnableClientPasscode != null)
            {
                String s1 = newPassCodeNode.InnerText;
                String s2 = oldPassCodeNode.InnerText;
                // An ordinal-style CompareTo, so a difference only in case still counts as a
                // change. Switching the passcode on or off with the same text is a change too.
                bPassCodeChanged = s1.CompareTo(s2) != 0 || newEnableClientPasscode.InnerText != oldEnableClientPasscode.InnerText;
            }
            if (bPassCodeChanged)
            {
                if (newEnableClientPasscode != null && newPassCodeNode != null)
                {
                    // Only the exact text "1" enables the passcode; any other text, including
                    // "true" or an empty value, counts as off.
                    bool bNewEnablePass = newEnableClientPasscode.InnerText == "1" ? true : false;
                    string szNewPassCode = newPassCodeNode.InnerText;
                    // An enabled passcode with empty text takes the removal branch, the same as a
                    // disabled one.
                    if (bNewEnablePass && !String.IsNullOrEmpty(szNewPassCode))
                    {
                        outPassCodeChanged = true;
                        Policy.CreatePassCodeEntry(szNewPassCode, false);
                    }
                    else
                    {
                        // The passcode gate reads the config, where CreatePassCodeEntry put the
                        // policy's passcode, so it is cleared there too.
                        _settingsObj._Configurations.EnablePassCode = false;
                        _settingsObj._Configurations.PassCode = string.Empty;
                        _settingsObj.SaveConfig();
                        Policy.RemovePassCodeEntry();
                    }
                }
            }

            //----------- check for the Uninstallation PassCode-------
            XmlNode newEnableUninstalllation = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableUninstallingDalvonia");
            XmlNode oldEnableUninstalllation = OldPolicyXML.SelectSingleNode("Policy/Settings/EnableUninstallingDalvonia");

            // The same default as for the passcode: a missing node on either side counts as a
            // change, but the code acts only when the new node exists.
            bool bUninstalllationChanged = true;
            if (newEnableUninstalllation != null && oldEnableUninstalllation != null)
            {
                bUninstalllationChanged = newEnableUninstalllation.InnerText.CompareTo(oldEnableUninstalllation.InnerText) != 0;
            }
            if (bUninstalllationChanged)
            {
                if (newEnableUninstalllation != null)
                {
                    bool bNewEnableUninstalllation = newEnableUninstalllation.InnerText == "1" ? true : false;

                    // The logic is inverted: "1" means uninstalling is allowed, so the lock is
                    // removed. Any other value, for example "0", creates the uninstall lock.
                    if (!bNewEnableUninstalllation)
                    {
                        Policy.CreateUninstallLock();
                    }
                    else
                    {
                        Policy.RemoveUninstallLock();
                    }
                }

            }

        }

        /// <summary>
        /// Reports through bRestartBackup whether the backup must restart for hybrid settings. It
        /// is true when hybrid is enabled with a new path or a failure marker is present, or when
        /// hybrid goes from enabled to disabled. If the new policy lacks EnableHybrid, nothing is
        /// checked and no restart is asked for.
        /// </summary>
        private static void CheckHybridSettingsChange(XmlDocument NewPolicyXML, out bool bRestartBackup)
        {
            bRestartBackup = false;

            XmlDocument OldPolicyXML = new XmlDocument();
            OldPolicyXML.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);

            XmlNode newEnableHybrid = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableHybrid");
            XmlNode oldEnableHybrid = OldPolicyXML.SelectSingleNode("Policy/Settings/EnableHybrid");
            if (newEnableHybrid == null)
            {   //don't apply hybrid changes
                return;
            }

            bool oldenable = false;
            // Unlike the passcode flags, anything other than "0" counts as enabled here, including
            // empty text. A missing old node counts as disabled.
            bool newenable = newEnableHybrid.InnerText != "0";

            oldenable = oldEnableHybrid != null && oldEnableHybrid.InnerText != "0";


            if (newenable)
            {
                XmlNode newPathNode = NewPolicyXML.SelectSingleNode("Policy/Settings/HybridPath");
                XmlNode oldPathNode = OldPolicyXML.SelectSingleNode("Policy/Settings/HybridPath");

                // Hybrid is enabled but has no usable path: the error is logged and bRestartBackup
                // stays false.
                if (newPathNode == null || String.IsNullOrEmpty(newPathNode.InnerText))
                {
                    CoreStaticMembers.ologger.LogError("Hybrid is enabled in policy yet could not parse the path node");
                    return;
                }

                string newpath = newPathNode.InnerText;
                string oldpath = String.Empty;

                // When a file named hfail.lock exists in the job folder, the reset below runs even
                // if the path is unchanged.
                string errFile = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.JobFolder, "hfail.lock");
                if (oldPathNode != null && !string.IsNullOrEmpty(oldPathNode.InnerText))
                {
                    oldpath = oldPathNode.InnerText;
                    char[] c = new char[] { '\\', '/' };

                    // Trailing separators are removed before comparing. TrimEnd with both
                    // characters strips a mixed tail in one pass, so "D:\Backup\/" becomes
                    // "D:\Backup".
                    while (newpath.EndsWith("/") || newpath.EndsWith("\\"))
                        newpath = newpath.TrimEnd(c);
                    while (oldpath.EndsWith("/") || oldpath.EndsWith("\\"))
                        oldpath = oldpath.TrimEnd(c);

                    // The method returns without a restart only when the paths match, ignoring
                    // case and trailing separators, and no failure marker exists. With no old path
                    // it always goes on to the reset.
                    if (String.Compare(newpath, oldpath, true) == 0 && !ZlpIOHelper.FileExists(errFile))
                        return;
                }

                // Removes the hybrid database and config files. Any failure to delete them is
                // ignored, and a restart is still requested.
                try
                {
                    ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                    ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                }
                catch (Exception) { }

                // Removing the marker lets a later policy with the same path take the early return
                // again.
                if (ZlpIOHelper.FileExists(errFile))
                {
                    try
                    {
                        ZlpIOHelper.DeleteFile(errFile);
                    }
                    catch (Exception) { }
                }

                // Reached for a changed path, a first-time path, or a path kept only because of
                // the failure marker.
                bRestartBackup = true;
            }
            else if (oldenable)
            {
                //simply disable the hybrid backup
                bRestartBackup = true;
            }
        }

        /// <summary>
        /// Detects throttle changes and then schedule changes between the saved and the new policy,
        /// updating the configuration and the scheduled tasks. NewSchedule is set only when a
        /// time-based backup schedule changed. The throttle nodes are read without null checks, so
        /// both documents must contain them.
        /// </summary>
        public static void CheckPolicyScheduleValues(XmlDocument NewPolicyXML, out bool NewSchedule)
        {
            NewSchedule = false;
            XmlDocument OldPolicyXML = new XmlDocument();
            OldPolicyXML.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);

            bool bThrottleChanged = false;
            // These flags come from the new policy and decide further down which tasks are set up
            // or removed.
            bool bThrottleEnableFlag = NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1" ? true : false;
            bool bEnableTimedThrottlingFlag = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText == "1" ? true : false;

            // The enabled flag is compared first. Speed and the timed flag are compared only when
            // both sides have throttling on, and start and end times only when timed throttling is
            // on. For example, if both sides are "0" and only the speed differs, no change is
            // detected.
            if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText)
            {
                bThrottleChanged = true;
            }
            else if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1")
            {
                if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText)
                    bThrottleChanged = true;
                else if (OldPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText)
                    bThrottleChanged = true;
                else
                {
                    if (bEnableTimedThrottlingFlag)
                    {
                        if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText
                            || OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText
                            )
                        {
                            bThrottleChanged = true;
                        }
                    }
                }
            }
            if (bThrottleChanged)
            {
                CoreStaticMembers.ologger.LogToFile("Throttle settings change detected");
                // The whole throttle configuration is copied from the new policy. Convert.ToInt32
                // throws on non-numeric text.
                _settingsObj._Configurations.ThrottleEnabled = NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1" ? true : false;
                _settingsObj._Configurations.EnableTimedThrottling = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText == "1" ? true : false;

                _settingsObj._Configurations.ThrottleSpeedBytes = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText);
                _settingsObj._Configurations.ThrottleStartTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText);
                _settingsObj._Configurations.ThrottleEndTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText);

                // Task names come from AppConfig. On branded installs the PRODUCT_NAME token is
                // replaced with the brand's product name. The same substitution is repeated
                // wherever task names are built in this file, so removals target the right tasks.
                string scheduleStartTaskName = _settingsObj.GetValue("AppConfig:WindowsStartThrottleSchedulerTaskName").ToString();
                string scheduleEndTaskName = _settingsObj.GetValue("AppConfig:WindowsEndThrottleSchedulerTaskName").ToString();

                if (_settingsObj._brandingVars.IsBranded)
                {
                    scheduleStartTaskName = scheduleStartTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                    scheduleEndTaskName = scheduleEndTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);

                }

                // There are three outcomes: timed throttling sets up both throttle tasks, untimed
                // throttling is on all the time, and disabled throttling removes both tasks.
                if (bThrottleEnableFlag)
                {
                    if (bEnableTimedThrottlingFlag)
                    {
                        WindowsTaskScheduler.StartThrottleInstance.vSetWindowsThrottleScheduler(true);
                        WindowsTaskScheduler.EndThrottleInstance.vSetWindowsThrottleScheduler(false);

                        // The time is counted in minutes since local midnight, so 14:30 gives 870.
                        // Start and end times are compared in the same unit.
                        int CurrentMinutes = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                        int startMinutes = _settingsObj._Configurations.ThrottleStartTime;
                        int endMinutes = _settingsObj._Configurations.ThrottleEndTime;

                        // A window that crosses midnight is unrolled into the next day. Start 1320
                        // (22:00) and end 120 (02:00) give an end of 1560, so 23:00 (1380) falls
                        // inside, and 01:00 (60) is moved to 1500, inside too.
                        if (startMinutes > endMinutes)
                        {
                            endMinutes += 1440;
                            if (CurrentMinutes < startMinutes)
                                CurrentMinutes += 1440;
                        }

                        // Both comparisons are strict, so the exact start or end minute counts as
                        // outside the window. With start 540 and end 1020, a current value of 540
                        // gives false.
                        if ((endMinutes > CurrentMinutes) && (CurrentMinutes > startMinutes))
                        {
                            _settingsObj._Configurations.IsThrottleEnabledNow = true;
                        }
                        else
                        {
                            _settingsObj._Configurations.IsThrottleEnabledNow = false;
                        }

                    }
                    else
                    {
                        // Untimed throttling applies all the time, so both throttle tasks are
                        // removed, through the start-backup scheduler instance.
                        _settingsObj._Configurations.IsThrottleEnabledNow = true;
                        WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleStartTaskName);
                        WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleEndTaskName);
                    }
                }
                else
                {
                    WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleStartTaskName);
                    WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleEndTaskName);
                }
            }

            // Schedule detection: a change of mode is checked first, then interval mode compares
            // the interval only, and time mode compares its start, end and days fields and the
            // post-backup settings.
            bool bScheduleChanged = false;

            XmlNode schedulePolicyInterval = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval");
            // Interval mode is read from the new policy only; a missing node means time-based.
            bool bIntervalBased = schedulePolicyInterval != null && schedulePolicyInterval.InnerText == "1" ? true : false;
            XmlNode oldIntervalNode = OldPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval");
            XmlNode NewIntervalNode = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval");
            // The mode counts as changed only when both nodes exist and differ. If one is missing,
            // the value checks below decide.
            if (NewIntervalNode != null && oldIntervalNode != null && oldIntervalNode.InnerText != NewIntervalNode.InnerText)
            {
                bScheduleChanged = true;
            }
            else if (bIntervalBased)
            {
                // In interval mode only BackupInterval is compared. Power actions and ForceClose
                // are not checked in this mode.
                XmlNode oldBackupInterval = OldPolicyXML.SelectSingleNode("Policy/Settings/BackupInterval");
                XmlNode newBackupInterval = NewPolicyXML.SelectSingleNode("Policy/Settings/BackupInterval");
                if (newBackupInterval != null && oldBackupInterval != null && oldBackupInterval.InnerText != newBackupInterval.InnerText)
                {
                    bScheduleChanged = true;
                }
            }
            else
            {
                // Start time, end time and days are compared in turn, stopping at the first
                // difference. A node missing on either side is not treated as a change.
                XmlNode oldScheduleStartTime = OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime");
                XmlNode newScheduleStartTime = NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime");
                if (newScheduleStartTime != null && oldScheduleStartTime != null && oldScheduleStartTime.InnerText != newScheduleStartTime.InnerText)
                {
                    bScheduleChanged = true;
                }
                else
                {
                    XmlNode oldScheduleEndTime = OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime");
                    XmlNode newScheduleEndTime = NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime");
                    if (newScheduleEndTime != null && oldScheduleEndTime != null && oldScheduleEndTime.InnerText != newScheduleEndTime.InnerText)
                    {
                        bScheduleChanged = true;
                    }
                    else
                    {
                        XmlNode oldScheduleDays = OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays");
                        XmlNode newScheduleDays = NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays");
                        if (newScheduleDays != null && oldScheduleDays != null && oldScheduleDays.InnerText != newScheduleDays.InnerText)
                        {
                            bScheduleChanged = true;
                        }
                    }
                }
                // The three post-backup settings are compared separately, so any one of them
                // differing marks the schedule as changed.
                XmlNode oldPostBackupPowerActions = OldPolicyXML.SelectSingleNode("Policy/Settings/PostBackupPowerActions");
                XmlNode newPostBackupPowerActions = NewPolicyXML.SelectSingleNode("Policy/Settings/PostBackupPowerActions");
                if (newPostBackupPowerActions != null && oldPostBackupPowerActions != null && oldPostBackupPowerActions.InnerText != newPostBackupPowerActions.InnerText)
                {
                    bScheduleChanged = true;
                }
                XmlNode oldBackupPowerActionsType = OldPolicyXML.SelectSingleNode("Policy/Settings/BackupPowerActionsType");
                XmlNode newBackupPowerActionsType = NewPolicyXML.SelectSingleNode("Policy/Settings/BackupPowerActionsType");
                if (newBackupPowerActionsType != null && oldBackupPowerActionsType != null && oldBackupPowerActionsType.InnerText != newBackupPowerActionsType.InnerText)
                {
                    bScheduleChanged = true;
                }

                XmlNode oldForceClose = OldPolicyXML.SelectSingleNode("Policy/Settings/ForceClose");
                XmlNode newForceClose = NewPolicyXML.SelectSingleNode("Policy/Settings/ForceClose");
                if (newForceClose != null && oldForceClose != null && oldForceClose.InnerText != newForceClose.InnerText)
                {
                    bScheduleChanged = true;
                }
            }
            if (bScheduleChanged)
            {
                CoreStaticMembers.ologger.LogToFile("Schedule settings change detected");
                // If interval based return
                if (bIntervalBased)
                {
                    // In interval mode both scheduled backup tasks are removed and the method
                    // returns with NewSchedule still false. None of the schedule or post-backup
                    // values are written to the configuration.
                    string scheduleStartTaskName = _settingsObj.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName").ToString();
                    string scheduleEndTaskName = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName").ToString();

                    if (_settingsObj._brandingVars.IsBranded)
                    {
                        scheduleStartTaskName = scheduleStartTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        scheduleEndTaskName = scheduleEndTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                    }

                    WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleStartTaskName);
                    WindowsTaskScheduler.EndBackupInstance.vRemoveTask(scheduleEndTaskName);

                    return;
                }

                // Only fields that differ are copied. ScheduleStartTime and ScheduleDays must
                // exist in both documents, since they are read without null checks.
                if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText)
                {
                    _settingsObj._Configurations.ScheduleStartTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText);
                }

                // An end time of "-1" means no end: the configuration stores -1 and the end-backup
                // task is removed, with any error ignored.
                if (NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText != "-1")
                {
                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText)
                    {
                        _settingsObj._Configurations.ScheduleEndTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText);
                        try
                        {
                            // Errors from setting up the end-backup task are ignored, and the
                            // start task below is still set up.
                            WindowsTaskScheduler.EndBackupInstance.vSetWindowsScheduler(false);
                        }
                        catch { }
                    }
                }
                else
                {
                    _settingsObj._Configurations.ScheduleEndTime = -1;
                    try
                    {
                        string scheduleEndTaskName = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName").ToString();
                        if (_settingsObj._brandingVars.IsBranded)
                        {
                            scheduleEndTaskName = scheduleEndTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        }
                        WindowsTaskScheduler.EndBackupInstance.vRemoveTask(scheduleEndTaskName);
                    }
                    catch
                    { }
                }

                if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText)
                {
                    _settingsObj._Configurations.ScheduleDays = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText);
                }
                // Runs for every detected time-based change, even when only a post-backup setting
                // differed.
                WindowsTaskScheduler.StartBackupInstance.vSetWindowsScheduler(true);

                // The caller uses this flag to decide whether a stopped backup should start right
                // away or wait for the new schedule.
                NewSchedule = true;

                // post settings
                try
                {
                    // These assignments run in order inside one try. If BackupPowerActionsType is
                    // missing or not numeric, PostBackupPowerActions is already set, ForceClose is
                    // skipped, and no error is reported.
                    _settingsObj._Configurations.PostBackupPowerActions = NewPolicyXML.SelectSingleNode("Policy/Settings/PostBackupPowerActions").InnerText == "1" ? true : false;
                    _settingsObj._Configurations.BackupPowerActionsType = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/BackupPowerActionsType").InnerText);
                    _settingsObj._Configurations.ForceClose = NewPolicyXML.SelectSingleNode("Policy/Settings/ForceClose").InnerText == "1" ? true : false;
                }
                catch { }
            }
        }

        public static event ForceCloseUIDelegate _eventCloseUI;
        /// <summary>
        /// Closes the main window unless it is already truly closed or hidden. When called off the
        /// UI thread, it re-posts itself through BeginInvoke and returns before the close happens.
        /// </summary>
        private static void ForceCloseUI()
        {
            if (_MainUI != null && !_MainUI.TrueClose)
                if (_MainUI.InvokeRequired)
                    _MainUI.BeginInvoke(new ForceCloseUIDelegate(ForceCloseUI), null);
                else
                {
                    if (_MainUI.Visible)
                        _MainUI.Close();
                }
        }

        /// <summary>
        /// Handles a fetched policy. It compares the policy, fixes the machine's has-policy state,
        /// runs the change checks, applies the policy and restarts the backup when data changed.
        /// errorCode is not examined, and param must contain a "PolicyXML" entry or the lookup
        /// throws.
        /// </summary>
        private static void policyobj__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            CoreStaticMembers.ologger.LogToFile("Policy fetched from server");
            XmlDocument oNewPolicyXML = new XmlDocument();
            oNewPolicyXML.LoadXml(param["PolicyXML"]);

            Policy oPolicy = new Policy();
            // The compare status drives everything below. None skips both applying the policy and
            // restarting the backup.
            PolicyErrors comparestatus = oPolicy.ComparePolicies(oNewPolicyXML.OuterXml);

            MachineInfo oMachineInfo = new MachineInfo();
            // The load result is ignored here. If the machine record says it has no policy, the
            // status is forced to Deleted, which later restarts with a first full scan.
            oMachineInfo.bloadMachineInfoFromDisk();

            if (!oMachineInfo.bIsHasPolicy)
            {
                comparestatus = PolicyErrors.Deleted;
            }



            // This runs when the new XML is non-empty, the account manager reports no policy, and
            // the machine record loads. On a machine that had no policy it also removes all four
            // scheduled tasks. In every such case it marks the record as having a policy and saves
            // it.
            if (!String.IsNullOrEmpty(oNewPolicyXML.OuterXml) && !new AccountManager().IshasPolicy() && oMachineInfo.bloadMachineInfoFromDisk())
            {
                if (!oMachineInfo.bIsHasPolicy)
                {
                    string scheduleStartTaskName = _settingsObj.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName").ToString();
                    string scheduleEndTaskName = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName").ToString();
                    string throttleStartTaskName = _settingsObj.GetValue("AppConfig:WindowsStartThrottleSchedulerTaskName").ToString();
                    string throttleEndTaskName = _settingsObj.GetValue("AppConfig:WindowsEndThrottleSchedulerTaskName").ToString();
                    if (_settingsObj._brandingVars.IsBranded)
                    {
                        scheduleStartTaskName = scheduleStartTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        scheduleEndTaskName = scheduleEndTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        throttleStartTaskName = throttleStartTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        throttleEndTaskName = throttleEndTaskName.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                    }
                    try
                    {
                        WindowsTaskScheduler.StartBackupInstance.vRemoveTask(scheduleStartTaskName);
                        WindowsTaskScheduler.EndBackupInstance.vRemoveTask(scheduleEndTaskName);
                        // Throttle tasks are removed through the start-backup instance too. A
                        // failure is logged and the handler continues.
                        WindowsTaskScheduler.StartBackupInstance.vRemoveTask(throttleStartTaskName);
                        WindowsTaskScheduler.StartBackupInstance.vRemoveTask(throttleEndTaskName);
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException("Failed reseting schedules: ", ex);
                    }
                }

                oMachineInfo.bIsHasPolicy = true;
                oMachineInfo.vSaveMachineInfo();
                // A visible main window is switched to its policy state right after the has-policy
                // flag is saved.
                if (_MainUI != null && _MainUI.Visible)
                    _MainUI.SwitchUIState(true, false, false);
            }

            CoreStaticMembers.ologger.LogToFile("Policy Compare results: " + comparestatus.ToString());
            bool bNewSchedules = false;
            // The schedule check runs only when the compare reports a difference. The privilege
            // and hybrid checks below always run.
            if (comparestatus != PolicyErrors.None)
            {
                CoreStaticMembers.ologger.LogToFile("Checking changes in schedule settings");
                CheckPolicyScheduleValues(oNewPolicyXML, out bNewSchedules);
            }

            bool bPassCodeChanged = false;
            CoreStaticMembers.ologger.LogToFile("Checking Privilages");
            CheckPrivilagesChange(oNewPolicyXML, out bPassCodeChanged);
            // A changed passcode resets the stored access rights and closes the main window.
            if (bPassCodeChanged)
            {
                ClientAccess.Instance().ResetAccessRights();
                ForceCloseUI();
            }

            bool bRestartBackupForHybrid = false;
            CoreStaticMembers.ologger.LogToFile("Checking Hybrid settings");
            CheckHybridSettingsChange(oNewPolicyXML, out bRestartBackupForHybrid);
            // A hybrid restart forces Modified even when the compare found None, so the policy is
            // applied and the backup restarts. A Deleted status becomes Modified here, which
            // changes the later scan from FirstFullScan to FullScan.
            if (bRestartBackupForHybrid)
                comparestatus = PolicyErrors.Modified;

            if (comparestatus != PolicyErrors.None)
            {
                CoreStaticMembers.ologger.LogToFile("Applying new policy");

                // Queued items are aborted before the new policy is applied. The registry settings
                // are then set from the configuration values as they stand after ApplyPolicy.
                AbortQueueItems();
                oPolicy.ApplyPolicy(oNewPolicyXML, false, false);

                Policy.ApplyOnRegistry(_settingsObj._Configurations.AllowBackupMarkers, _settingsObj._Configurations.EnableContextMenu);

            }

            // The machine record is read again because it may have been saved above. Online
            // settings are reloaded on every call, whatever the compare status.
            MachineInfo oMachineInfoReloaded = new MachineInfo();
            oMachineInfoReloaded.bloadMachineInfoFromDisk();
            _settingsObj.LoadOnlineSettings(oMachineInfoReloaded.AccountEmail,
                                                        oMachineInfoReloaded.AccountPassWord,
                                                        oMachineInfoReloaded.MachineGUID,
                                                        oMachineInfoReloaded.MachineName,
                                                        oMachineInfoReloaded.SystemAccount,
                                                        oMachineInfoReloaded.EncryptionPassWord);


            // Only Modified or Deleted restart the backup; any other non-None status applies the
            // policy without a restart.
            if ((comparestatus == PolicyErrors.Modified) || (comparestatus == PolicyErrors.Deleted))
            {
                // The state is captured before the abort so that a paused or stopped backup can be
                // brought back to a matching state.
                BackupManagerStatus oCurrentBackupStatus = oBackupManager.GetBackupManagerStatus();
                try
                {
                    CoreStaticMembers.ologger.LogToFile("policyobj__actionComplete ------- Try to Reset  IconOverlyEngine...");
                    if (CoreStaticMembers.oIconOverlayhandler != null)
                    {
                        CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine();
                        CoreStaticMembers.ologger.LogToFile("policyobj__actionComplete ------- Sucess  Reset  IconOverlyEngine...");

                    }
                    else
                        CoreStaticMembers.ologger.LogToFile("policyobj__actionComplete -------  CoreStaticMembers.oIconOverlayhandler is NULL");

                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogToFile("policyobj__actionComplete ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + ex.Message);
                }
                CoreStaticMembers.ologger.LogToFile("Data or schedule change detected, restarting backup");
                oBackupManager.vAbortbackup(false);
                // Deleted restarts with FirstFullScan and Modified with FullScan.
                oBackupManager.vStartBackup(comparestatus == PolicyErrors.Deleted ? BackupManager.ScanType.FirstFullScan : BackupManager.ScanType.FullScan, true);

                // A backup that was stopped starts now, unless a new schedule will start it. A
                // paused one is paused again when pausing is allowed. With a new schedule, it
                // starts only when the manager says a run is due now.
                if (oCurrentBackupStatus == BackupManagerStatus.Stop && !bNewSchedules)
                {
                    oBackupManager.vStartBackupNow();
                    ShowRunningBalloon();
                }
                else if (oCurrentBackupStatus == BackupManagerStatus.Pause && _settingsObj._Configurations.EnablePause)
                    oBackupManager.vPauseBackup();
                else if (bNewSchedules && oBackupManager.IsRunBackupNow())
                    oBackupManager.vStartBackupNow();
            }
        }
        #endregion




        #region Backup restart
        /// <summary>
        /// Stops and restarts the backup engine under _restartBackupLock, then waits until it is
        /// initializing or initialized. The scan type is DBScan when resetScanner is true and
        /// FullScan otherwise, and runScanNow overrides both with FirstFullScan. For example,
        /// (true, false, true) gives FirstFullScan. It returns false only when an exception escapes
        /// these steps.
        /// </summary>
        public static bool RestartBackup(bool RunBackupNow = true, bool resetScanner = true, bool runScanNow = false)
        {
            lock (_restartBackupLock)
            {
                try
                {
                    CoreStaticMembers.ologger.LogToFile("Begin restarting backup");
                    BackupManagerStatus oBackupStatus = oBackupManager.GetBackupManagerStatus();
                    try
                    {
                        CoreStaticMembers.ologger.LogToFile("RestartBackup ------- Try to Reset  IconOverlyEngine...");
                        // The non-short-circuit & evaluates both sides. The else branch logs the
                        // "is NULL" line whenever resetScanner is false, even when a handler
                        // exists.
                        if (CoreStaticMembers.oIconOverlayhandler != null & resetScanner)
                        {
                            CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine();
                            CoreStaticMembers.ologger.LogToFile("RestartBackup ------- Sucess  Reset  IconOverlyEngine...");
                        }
                        else
                            CoreStaticMembers.ologger.LogToFile("RestartBackup -------  CoreStaticMembers.oIconOverlayhandler is NULL");
                    }
                    catch (Exception exr)
                    {
                        CoreStaticMembers.ologger.LogToFile("RestartBackup ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + exr.Message);
                    }

                    CoreStaticMembers.ologger.LogToFile("Data or schedule change detected, restarting backup");
                    // A failed abort is logged, and the restart still goes ahead.
                    try { oBackupManager.vAbortbackup(false); }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException("Failed aborting backup", ex);
                    }

                    //Update disk drives list both fixed and mapped
                    LocalDrivesDetection.GetAvailableDisks(DevNet.Global.Cache.DiskDriveQueryType.FixedDisk);
                    LocalDrivesDetection.GetAvailableDisks(DevNet.Global.Cache.DiskDriveQueryType.Network);

                    BackupManager.ScanType eScanToRun = resetScanner ? BackupManager.ScanType.DBScan : BackupManager.ScanType.FullScan;

                    if (runScanNow)
                    {
                        eScanToRun = BackupManager.ScanType.FirstFullScan;
                    }

                    oBackupManager.vStartBackup(eScanToRun, RunBackupNow);

                    // Uses the same resume rules as the policy handler, but starting a backup now
                    // also requires RunBackupNow.
                    if (oBackupStatus == BackupManagerStatus.Stop && RunBackupNow)
                    {
                        oBackupManager.vStartBackupNow();
                        ShowRunningBalloon();
                    }
                    else if (oBackupStatus == BackupManagerStatus.Pause && _settingsObj._Configurations.EnablePause)
                        oBackupManager.vPauseBackup();
                    else if (oBackupManager.IsRunBackupNow() && RunBackupNow)
                        oBackupManager.vStartBackupNow();

                    // The loop polls once a second with no time limit while holding the lock, so
                    // other RestartBackup callers wait as long as it does.
                    while (!(oBackupManager.IsBackupInitialized() || oBackupManager.IsBackupInitializing()))
                    {
                        CoreStaticMembers.ologger.LogToFile("Waiting for backup to initialize");
                        Thread.Sleep(1000);
                    }
                    CoreStaticMembers.ologger.LogToFile("Backup restarted successfully");

                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Failed restarting backup engine", ex);
                    return false;
                }
            }

            return true;
        }

        public static void RestartScanner()
        {
            try
            {
                // Any exception is caught and logged with a message only; the exception's details
                // are not passed to the log.
                oBackupManager.RestartScanner();
            }
            catch (Exception)
            {
                CoreStaticMembers.ologger.LogException("Failed restarting file scanner");
            }
        }

        #endregion

        #region Backup manager events

        private static void oBackupManager___SendUIStatus(BackupStatus oBackupStatus)
        {
        }

        private static void oBackupManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
        }

        private static void oBackupManager__actionError(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
        }

        private static void oBackupManager__actionProgress(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            // Keeps only the latest progress text. param must contain a "ProgressMessage" entry or
            // the lookup throws.
            slastProgressMessage = param["ProgressMessage"];
        }

        private static void PauseBackup()
        {
            // Both pause and resume do nothing when no backup manager exists.
            if (oBackupManager != null)
                oBackupManager.vPauseBackup();
        }

        private void ResumeBackup()
        {
            if (oBackupManager != null)
                oBackupManager.vResumeBackup();
        }

        #endregion

        private bool IsCommandInteractive(string command)
        {
            // True only in an interactive session for "-show" or "-restore", compared
            // case-insensitively through ToLower, so "-SHOW" also matches.
            return IsInteractive() && (command.ToLower().CompareTo("-show") == 0 || command.ToLower().CompareTo("-restore") == 0);
        }

        /// <summary>
        /// Creates GUIlogger writing to Logs/GUI.txt under the application's base directory. Every
        /// entry is flushed, the minimum level is StateChange, and several instances are allowed.
        /// </summary>
        private void InitLog()
        {
            LogSettings oLogSettings = new LogSettings();
            oLogSettings.bForceFlush = true;
            oLogSettings.LoggingEnabled = true;
            oLogSettings.MinLogLevel = LogActionType.StateChange;
            oLogSettings.MultiInstance = true;
            oLogSettings.bIsServerLog = true;
            oLogSettings.FilePath = AppDomain.CurrentDomain.BaseDirectory
                                    + Path.AltDirectorySeparatorChar.ToString()
                                    + "Logs"
                                    + Path.AltDirectorySeparatorChar.ToString()
                                    + "GUI.txt";
            GUIlogger = new GenieLog.Logger("Dalvonia GUI", oLogSettings);
        }
    }
}
