/*
 * Requests the user's account flags and the server policy, and applies what comes back to
 * settings, scheduled tasks and the backup manager. ThreadGetFlags asks the account manager for
 * flags, either once on the calling thread or on a new thread after reloading credentials from
 * disk if they are absent. accountManager__actionComplete turns a flags result into a
 * ParseUserFlags call or an ErrorHandler call. GetPolicy starts a policy fetch whose handler
 * compares the new policy XML with the stored one, reconciles throttle, schedule and hybrid
 * settings, applies the policy, and restarts backup when a rebuild or recovery is needed. Backup
 * manager callbacks copy status and progress into shared static fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using GenieLog;
using WX;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using static Dalvonia.Settings;

#endregion

namespace Dalvonia
{
    /// <summary>
    /// Represents Core (Main) class which acts as Taskbar container.
    /// </summary>
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        #region method (HandleGetFlags)

        /// <summary>
        /// When isOnce is true, the flags are requested on the calling thread with a first argument
        /// of true. Otherwise, credentials are first checked and, if needed, reloaded from disk,
        /// which may restart backup. The flags are then requested on a new thread with a first
        /// argument of false.
        /// </summary>
        private static void ThreadGetFlags(bool isOnce, bool isByUserRequest)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            if (isByUserRequest)
            {
                // Removing the handler before adding it keeps it attached just once, however often
                // a user request arrives. Removing a handler that is not attached has no effect.
                accountManager._syncCompleted -= SyncComplete;
                accountManager._syncCompleted += SyncComplete;
            }

            if (isOnce)
            {
                accountManager.GetUserFlags(true, isByUserRequest);
            }

            else
            {
                // If any one of email, password or machine GUID is null or empty, the credentials
                // are reloaded from the machine info on disk before the flags are requested.
                if (string.IsNullOrEmpty(_settingsObj._OnlineSettings.Email)
                    || string.IsNullOrEmpty(_settingsObj._OnlineSettings.Password)
                    || string.IsNullOrEmpty(_settingsObj._OnlineSettings.MachineGUID))
                {
                    CoreStaticMembers.ologger.LogError("Online credentials are not loaded, retrying loading from disc");
                    MachineInfo objCredentials = new MachineInfo();
                    if (objCredentials.bloadMachineInfoFromDisk())
                    {
                        if (!string.IsNullOrEmpty(objCredentials.AccountEmail) &&
                            !string.IsNullOrEmpty(objCredentials.AccountPassWord) &&
                            !string.IsNullOrEmpty(objCredentials.MachineGUID))
                        {
                            // The settings are loaded only when all three key values from disk are
                            // present. A false result is logged, and backup is left as it is.
                            bool loadResult = _settingsObj.LoadOnlineSettings(objCredentials.AccountEmail,
                                objCredentials.AccountPassWord,
                                objCredentials.MachineGUID,
                                objCredentials.MachineName,
                                objCredentials.SystemAccount,
                                objCredentials.EncryptionPassWord,
                                "");
                            if (!loadResult)
                                CoreStaticMembers.ologger.LogError("Failed loading online settings");
                            else
                            {

                                // The status is captured before the abort so it can be restored
                                // afterwards. The sequence is abort, reload global settings, start
                                // a REBUILD scan, then re-pause or start now. Any status other
                                // than the three in the switch gets no further call after the
                                // restart.
                                BackupManagerStatus _manStatus = oBackupManager.GetBackupManagerStatus();
                                oBackupManager.vAbortbackup(false);
                                CoreStaticMembers.oSettings.nLoadGlobalSettings("MainLog.txt", false);
                                oBackupManager.vStartBackup(ScanType.REBUILD, true);
                                switch (_manStatus)
                                {
                                    case BackupManagerStatus.PAUSED:
                                        oBackupManager.vPauseBackup();
                                        break;

                                    case BackupManagerStatus.STOPPED:
                                    case BackupManagerStatus.RUNNING:
                                        oBackupManager.vStartBackupNow();
                                        break;
                                }
                            }
                        }
                        else
                        {
                            CoreStaticMembers.ologger.LogError("Main credential item was not loaded");
                            // Only whether each value is present is logged, as True or False,
                            // never the values themselves.
                            CoreStaticMembers.ologger.LogError("Username set: " + !string.IsNullOrEmpty(objCredentials.AccountEmail));
                            CoreStaticMembers.ologger.LogError("Password set: " + !string.IsNullOrEmpty(objCredentials.AccountPassWord));
                            CoreStaticMembers.ologger.LogError("GUID set: " + !string.IsNullOrEmpty(objCredentials.MachineGUID));
                        }
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogError("Failed loading machine info from disc");
                        // Both the main and temporary credential paths are logged, because either
                        // may have been the source that failed.
                        CoreStaticMembers.ologger.LogError("Info main path: " + _settingsObj._DalvoniaPaths.MachineInfoPath);
                        CoreStaticMembers.ologger.LogError("Info temp path: " + _settingsObj._DalvoniaPaths.TempCredentialsPath);
                    }
                }

                // This runs whether or not the credential reload above succeeded. The method
                // returns without waiting for the thread.
                Thread tGetFlags = new Thread(() => accountManager.GetUserFlags(false, isByUserRequest));
                tGetFlags.Start();
            }
        }

        private static void SyncComplete(DalvoniaSharedLib.DalvoniaErrorCodes error)
        {
        }
        #endregion

        #region method (accountManager__actionComplete)
        /// <summary>
        /// When param is not null, it must contain a "Flags" key, or the log line itself throws. On
        /// success, ParseUserFlags also needs the "IsOnce", "BuildNumber" and "URL" keys.
        /// </summary>
        private static void accountManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            GUIlogger.LogToFile("accountManager__actionComplete ENTER flags: " + (param != null ? param["Flags"].ToString() : ""));
            if (errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.RC_NO_ERROR)
            {
                // A success clears the stored online error unless the last error is one of these
                // three, which stay in place after a successful flags call.
                if (LastOnlineError != DalvoniaErrorCodes.RC_NoInternetConnection &&
                    LastOnlineError != DalvoniaErrorCodes.RC_ComunicationNotSuccessded &&
                    LastOnlineError != DalvoniaErrorCodes.RC_POLICY_UNABLE_TO_DECODE_SERVER_POLICY)
                    ResetOnlineErrorPublic();
                if (param != null && param.Keys.Count > 0)
                {
                    string strIsOnce = param["IsOnce"];
                    // The first successful response after start is always treated as a once-only
                    // request. For example, if IsOnce is "False" but _IsFirstGetUserFlag is still
                    // set, isOnce becomes true, and the flag is then cleared so later responses
                    // use IsOnce as sent. bool.Parse throws unless the text is "True" or "False",
                    // ignoring case.
                    bool isOnce = bool.Parse(strIsOnce) || _IsFirstGetUserFlag;
                    if (_IsFirstGetUserFlag)
                        _IsFirstGetUserFlag = false;
                    bool isCapacityAlmostFull = false, isColdCapacityAlmostFull = false;

                    try
                    {
                        // A missing key throws KeyNotFoundException, which the empty catch
                        // swallows, so the flag stays false. The comparison is case-sensitive, so
                        // "true" also counts as false.
                        if (param["IsCapacityAlmostFull"].Equals("True"))
                        {
                            isCapacityAlmostFull = true;
                        }
                        else
                            isCapacityAlmostFull = false;
                    }
                    catch { }

                    try
                    {
                        if (param["IsColdCapacityAlmostFull"].Equals("True"))
                        {
                            isColdCapacityAlmostFull = true;
                        }
                        else
                            isColdCapacityAlmostFull = false;
                    }
                    catch { }

                    ParseUserFlags(param["Flags"].ToString(), param["BuildNumber"].ToString(), param["URL"].ToString(), isOnce, isCapacityAlmostFull, isColdCapacityAlmostFull);
                }
            }
            else
            {
                // On the error path isOnce is computed the same way, but _IsFirstGetUserFlag is
                // not cleared. The next successful response is therefore still treated as the
                // first.
                bool isOnce = false;
                if (param != null && param.Keys.Count > 0)
                {
                    string strIsOnce = param["IsOnce"];
                    isOnce = bool.Parse(strIsOnce) || _IsFirstGetUserFlag;
                }

                // Only the codes listed here reach ErrorHandler. Every other error code is ignored
                // by this handler.
                switch (errorCode)
                {
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_MACHINEID_IS_EMPTY:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_NOT_VIRTUAL_MACHINE:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_POLICY_MACHINE_ID_NOT_EMPTY:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_MACHINE_IS_DISABLED_BY_USER:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_ONLINE_PASSWORD_HAS_BEEN_CHANGED:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_ONLINE_UNABLE_TO_GET_COLD_STORAGE_CAPACITY:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_ACCOUNT_DISABLED:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_MACHINE_NOT_FOUND:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_SUBSCRIPTION_EXPIRED:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_MachineNotActivated:
                    case DalvoniaSharedLib.DalvoniaErrorCodes.RC_ProductNotApproved:
                    case DalvoniaErrorCodes.RC_NewPolicyReceivedNewBuildVersion:
                        ErrorHandler(errorCode, isOnce);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The object parameter is ignored. The signature fits a thread or thread-pool callback,
        /// and the culture is set because this runs on its own thread.
        /// </summary>
        private static void ShowUptoDateMessage(object o)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            ShowMsgUptodate();
        }

        private static void ShowMsgUptodate()
        {
            // Both texts come from the resource strings, so the message and the title follow the
            // application's localization.
            MessageDialog.MessageBox(GHelper.GetResourceString("IDS_MSG_DALVONIA_UPTODATE", true), GHelper.GetResourceString("APP_TITLE", true), WindowStyles.ICON_INFORMATION);
        }

        /// <summary>
        /// A new AccountManager is created per call, and the handler is attached before GetPolicy
        /// is called so the completion is not missed. The result is handled in
        /// policyobj__actionComplete.
        /// </summary>
        private static void GetPolicy()
        {
            GUIlogger.LogToFile("ActivationState ENTER GetPolicy", LogActionStatus.ENTER, LogActionType.PROGRESS);
            AccountManager policyobj = new AccountManager();
            policyobj._actionComplete += policyobj__actionComplete;
            policyobj.GetPolicy();
        }

        /// <summary>
        /// The new policy is compared with the stored policy file at PolicyXMLPath. Only changed
        /// throttle or schedule values are copied into the configuration and the scheduled tasks.
        /// Every node read here must exist in both documents, because SelectSingleNode returns null
        /// for a missing node and the InnerText access would then throw. NewSchedule becomes true
        /// only when a time-window backup schedule is re-registered.
        /// </summary>
        private static void CheckPolicyScheduleValues(XmlDocument NewPolicyXML, out bool NewSchedule)
        {
            NewSchedule = false;
            XmlDocument OldPolicyXML = new XmlDocument();
            OldPolicyXML.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);

            bool bThrottleChanges = false;
            bool CurrentThrottleEnabled = NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1";
            bool CurrentTimedThrottleEnabled = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText == "1";

            // A throttle change is found in tiers. A different enabled flag is always a change. If
            // throttling was on in both documents, the speed, the timed flag and then, if timed,
            // the start and end times are compared. If throttling was off in both, the other
            // throttle values are ignored.
            if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText)
            {
                bThrottleChanges = true;
            }
            else if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1")
            {
                if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText)
                {
                    bThrottleChanges = true;
                }
                else if (OldPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText)
                {
                    bThrottleChanges = true;
                }
                else if (CurrentTimedThrottleEnabled)
                {
                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText
                        || OldPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText)
                    {
                        bThrottleChanges = true;
                    }
                }
            }

            if (bThrottleChanges)
            {
                CoreStaticMembers.ologger.LogToFile("Throttle settings change detected");
                // All five throttle values are copied together, not just the ones that changed.
                // Convert.ToInt32 throws FormatException on text that is not a number.
                _settingsObj._Configurations.ThrottleEnabled = NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEnabled").InnerText == "1";
                _settingsObj._Configurations.EnableTimedThrottling = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableTimedThrottling").InnerText == "1";
                _settingsObj._Configurations.ThrottleSpeedBytes = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleSpeedBytes").InnerText);

                _settingsObj._Configurations.ThrottleStartTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleStartTime").InnerText);
                _settingsObj._Configurations.ThrottleEndTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ThrottleEndTime").InnerText);

                // Task names come from static configuration. In a branded build, the PRODUCT_NAME
                // text in them is replaced with the brand's product name, so the names match the
                // tasks that were actually registered.
                string sStartThrottleScheduler = _settingsObj.GetValue("AppConfig:WindowsStartThrottleSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                string sEndThrottleScheduler = _settingsObj.GetValue("AppConfig:WindowsEndThrottleSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                if (_settingsObj._brandingVars.IsBranded)
                {
                    sStartThrottleScheduler = sStartThrottleScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                    sEndThrottleScheduler = sEndThrottleScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                }

                if (CurrentThrottleEnabled)
                {
                    if (CurrentTimedThrottleEnabled)
                    {
                        // For a timed window, the start and end tasks are registered, and
                        // IsThrottleEnabledNow is set from the current time so throttling takes
                        // effect now rather than at the next task run.
                        Platforms.TaskScheduler.StartThrottleInstance.vSetThrottleScheduler(true);
                        Platforms.TaskScheduler.EndThrottleInstance.vSetThrottleScheduler(false);
                        // Minutes since midnight. For example, 14:30 gives 14*60+30 = 870. The
                        // bounds are exclusive, so at exactly the start or end minute throttling
                        // is off until the scheduled task switches it. A window that crosses
                        // midnight ends on the next day, where a time before its start is moved.
                        int CurrentMin = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
                        int EndMin = _settingsObj._Configurations.ThrottleEndTime;
                        // For example, with a start of 1320 (22:00) and an end of 360 (06:00),
                        // EndMin becomes 1800. At 01:00, CurrentMin of 60 becomes 1500, which
                        // falls inside the window, so throttling is on. At 12:00, 720 becomes
                        // 2160, which is past 1800, so throttling is off.
                        if (_settingsObj._Configurations.ThrottleStartTime > EndMin)
                        {
                            EndMin += 1440;
                            if (CurrentMin < _settingsObj._Configurations.ThrottleStartTime)
                                CurrentMin += 1440;
                        }
                        if (EndMin > CurrentMin && CurrentMin > _settingsObj._Configurations.ThrottleStartTime)
                            _settingsObj._Configurations.IsThrottleEnabledNow = true;
                        else _settingsObj._Configurations.IsThrottleEnabledNow = false;
                    }
                    else
                    {
                        // Untimed throttling is on at all times, so both timed throttle tasks are
                        // removed. Removal goes through the StartBackupInstance scheduler.
                        _settingsObj._Configurations.IsThrottleEnabledNow = true;
                        Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sStartThrottleScheduler);
                        Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sEndThrottleScheduler);
                    }
                }
                else
                {
                    // When throttling is disabled, both throttle tasks are removed.
                    // IsThrottleEnabledNow is not changed on this branch.
                    Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sStartThrottleScheduler);
                    Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sEndThrottleScheduler);
                }

            }

            bool bScheduleChanges = false;
            bool CurrentEnableBackupInterval = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval").InnerText == "1";

            // A different interval flag is always a schedule change. In interval mode only
            // BackupInterval is compared. In time-window mode the start time, end time and days
            // are compared in turn.
            if (OldPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/EnableBackupInterval").InnerText)
            {
                bScheduleChanges = true;
            }
            else
            {
                if (CurrentEnableBackupInterval)
                {
                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/BackupInterval").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/BackupInterval").InnerText)
                    {
                        bScheduleChanges = true;
                    }
                }
                else
                {
                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText)
                    {
                        bScheduleChanges = true;
                    }
                    else if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText)
                    {
                        bScheduleChanges = true;
                    }
                    else if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText)
                    {
                        bScheduleChanges = true;
                    }
                }
            }

            if (bScheduleChanges)
            {
                CoreStaticMembers.ologger.LogToFile("Schedule settings change detected");
                // Switching to or changing interval mode removes both window tasks. No task is
                // registered, and NewSchedule stays false. BackupInterval is not copied into the
                // configuration here.
                if (CurrentEnableBackupInterval)
                {
                    string sStartScheduler = _settingsObj.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                    string sEndScheduler = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                    if (_settingsObj._brandingVars.IsBranded)
                    {
                        sStartScheduler = sStartScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                        sEndScheduler = sEndScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                    }
                    Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sStartScheduler);
                    Platforms.TaskScheduler.EndBackupInstance.vRemoveTask(sEndScheduler);
                }
                else
                {
                    // Only values that differ from the stored policy are copied, so unchanged
                    // fields keep the values already held in the configuration.
                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText)
                    {
                        _settingsObj._Configurations.ScheduleStartTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleStartTime").InnerText);
                    }

                    // An end time of "-1" is stored as -1, and the end task is removed, so no end
                    // task stays registered. Any other value is copied and its task re-registered,
                    // but only when it changed.
                    if (NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText != "-1")
                    {
                        if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText)
                        {
                            _settingsObj._Configurations.ScheduleEndTime = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleEndTime").InnerText);
                            // A failure to register the end task is swallowed, so the start task
                            // below is still set.
                            try { Platforms.TaskScheduler.EndBackupInstance.vSetScheduler(false); }
                            catch { }
                        }
                    }
                    else
                    {
                        _settingsObj._Configurations.ScheduleEndTime = -1;
                        try
                        {
                            string sEndScheduler = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                            if (_settingsObj._brandingVars.IsBranded)
                            {
                                sEndScheduler = sEndScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                            }
                            Platforms.TaskScheduler.EndBackupInstance.vRemoveTask(sEndScheduler);
                        }
                        catch { }
                    }

                    if (OldPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText != NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText)
                    {
                        _settingsObj._Configurations.ScheduleDays = Convert.ToInt32(NewPolicyXML.SelectSingleNode("Policy/Settings/ScheduleDays").InnerText);
                    }

                    // In time-window mode the start task is re-registered on any schedule change.
                    // NewSchedule tells the caller not to force an immediate run of a stopped
                    // backup.
                    Platforms.TaskScheduler.StartBackupInstance.vSetScheduler(true);
                    NewSchedule = true;
                }
            }
        }

        /// <summary>
        /// The error code is not checked. param must contain a "PolicyXML" key holding well-formed
        /// XML, or LoadXml throws.
        /// </summary>
        private static void policyobj__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            CoreStaticMembers.ologger.LogToFile("Policy fetched from server");

            XmlDocument NewPolicyXML = new XmlDocument();
            NewPolicyXML.LoadXml(param["PolicyXML"]);

            Policy curPolicy = new Policy();
            // If the MachineInfo does not report a policy, the comparison result is overridden
            // with POLICY_RECOVERY. The check is made on a newly constructed MachineInfo, before
            // anything is loaded from disk.
            DalvoniaSharedLib.PolicyErrors errPC = curPolicy.ComparePolicies(NewPolicyXML.OuterXml);

            MachineInfo machineinfoobj = new MachineInfo();
            if (!machineinfoobj.bIsHasPolicy)
                errPC = PolicyErrors.POLICY_RECOVERY;

            // check if policy exist (incase user deleted def file)
            if (!string.IsNullOrEmpty(NewPolicyXML.OuterXml))
            {
                // When the account manager reports no stored policy and the machine info loads,
                // any leftover backup and throttle tasks are removed if no policy was recorded.
                // The machine is then marked as having a policy, and the main window, if visible,
                // is switched to its new state.
                AccountManager accountmngr = new AccountManager();
                if (!accountmngr.IshasPolicy())
                {
                    if (machineinfoobj.bloadMachineInfoFromDisk())
                    {
                        if (!machineinfoobj.bIsHasPolicy)
                        {
                            string sStartScheduler = _settingsObj.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                            string sEndScheduler = _settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                            string sStartThrottleScheduler = _settingsObj.GetValue("AppConfig:WindowsStartThrottleSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                            string sEndThrottleScheduler = _settingsObj.GetValue("AppConfig:WindowsEndThrottleSchedulerTaskName", SettingsType.STATIC_CONFIGURATION).ToString();
                            if (_settingsObj._brandingVars.IsBranded)
                            {
                                sStartScheduler = sStartScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                                sEndScheduler = sEndScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                                sStartThrottleScheduler = sStartThrottleScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                                sEndThrottleScheduler = sEndThrottleScheduler.Replace(PRODUCT_NAME, _settingsObj._brandingVars.ProductName);
                            }
                            try
                            {
                                Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sStartScheduler);
                                Platforms.TaskScheduler.EndBackupInstance.vRemoveTask(sEndScheduler);
                                Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sStartThrottleScheduler);
                                // All four removals share one try block, so the first one to fail
                                // skips the rest. The exception is only logged.
                                Platforms.TaskScheduler.StartBackupInstance.vRemoveTask(sEndThrottleScheduler);
                            }
                            catch (Exception ex)
                            {
                                CoreStaticMembers.ologger.LogException("Failed reseting schedules: ", ex);
                            }
                        }

                        // This is set and saved whether or not the tasks were removed above, so
                        // the next policy with a stored policy skips this cleanup.
                        machineinfoobj.bIsHasPolicy = true;
                        machineinfoobj.vSaveMachineInfo();
                        if (_MainUI != null)
                        {
                            if (_MainUI.Visible)
                            {
                                _MainUI.SwitchUIState(true, false, false);
                            }
                        }
                    }
                }
            }

            CoreStaticMembers.ologger.LogToFile("Policy Compare results: " + errPC.ToString());

            bool NewSchedule = false;
            // Throttle and schedule reconciliation runs only when the comparison found changes.
            // For NO_CHANGES, NewSchedule stays false.
            if (errPC != DalvoniaSharedLib.PolicyErrors.NO_CHANGES)
            {
                CoreStaticMembers.ologger.LogToFile("Checking changes in schedule settings");
                // Check throttle & schedule changes before applying
                CheckPolicyScheduleValues(NewPolicyXML, out NewSchedule);
            }

            bool bResetClientAccessRights = false;
            CoreStaticMembers.ologger.LogToFile("Checking Privilages");

            if (bResetClientAccessRights)
            {
                PIN.ClientAccess.Instance().ResetAccessRights();
            }
            bool bRestartBackup = false;
            CoreStaticMembers.ologger.LogToFile("Checking Hybrid settings");
            // The hybrid check runs whatever the comparison result. If it asks for a restart,
            // errPC becomes POLICY_MUST_REBUILD. This also replaces POLICY_RECOVERY, so the later
            // scan is a REBUILD rather than NORMAL.
            CheckHybridSettingsChange(NewPolicyXML, out bRestartBackup);
            if (bRestartBackup)
            {
                errPC = DalvoniaSharedLib.PolicyErrors.POLICY_MUST_REBUILD;
            }
            // Both check methods read the stored policy file before ApplyPolicy is called. Queued
            // items are aborted first, and the registry options are applied from the
            // configuration.
            if (errPC != DalvoniaSharedLib.PolicyErrors.NO_CHANGES)
            {
                CoreStaticMembers.ologger.LogToFile("Applying new policy");
                DalvoniaGUI.AbortQueueItems();
                curPolicy.ApplyPolicy(NewPolicyXML, false, false);
                Policy.ApplyOnRegistry(_settingsObj._Configurations.AllowBackupMarkers, _settingsObj._Configurations.EnableContextMenu);
            }

            // update credentials
            MachineInfo oMachineInfo = new MachineInfo();
            // Credentials are reloaded from disk after every policy result. The return values of
            // both calls are ignored.
            oMachineInfo.bloadMachineInfoFromDisk();
            _settingsObj.LoadOnlineSettings(oMachineInfo.AccountEmail, oMachineInfo.AccountPassWord, oMachineInfo.MachineGUID, oMachineInfo.MachineName, oMachineInfo.SystemAccount, oMachineInfo.EncryptionPassWord, "");

            // Backup is restarted only for a rebuild or a recovery. The status is captured first
            // so the pause, start-now or stopped state can be restored after the abort.
            if (errPC == DalvoniaSharedLib.PolicyErrors.POLICY_MUST_REBUILD || errPC == DalvoniaSharedLib.PolicyErrors.POLICY_RECOVERY)
            {
                BackupManagerStatus manStatus = oBackupManager.GetBackupManagerStatus();

                try
                {
                    CoreStaticMembers.ologger.LogToFile("policyobj__actionComplete ------- Try to Reset  IconOverlyEngine...");
                    // A failed or skipped overlay reset is only logged, and the backup restart
                    // below still runs.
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
                // POLICY_RECOVERY starts a NORMAL scan. POLICY_MUST_REBUILD starts a REBUILD scan.
                oBackupManager.vStartBackup(errPC == DalvoniaSharedLib.PolicyErrors.POLICY_RECOVERY ? ScanType.NORMAL : ScanType.REBUILD, true);

                // A stopped backup with no new schedule is started now. A paused backup is
                // re-paused only if pausing is allowed. With a new schedule, backup starts now
                // only if the manager says a run is due. For example, a RUNNING backup without a
                // new schedule gets no call after vStartBackup.
                if (manStatus == BackupManagerStatus.STOPPED && !NewSchedule)
                {
                    oBackupManager.vStartBackupNow();
                    ShowRunningBalloon();
                }
                else
                {
                    if (manStatus == BackupManagerStatus.PAUSED && _settingsObj._Configurations.EnablePause)
                    {
                        oBackupManager.vPauseBackup();
                    }
                    else
                        if (NewSchedule && oBackupManager.IsRunBackupNow())
                    {
                        oBackupManager.vStartBackupNow();
                    }
                }
            }
        }

        /// <summary>
        /// This decides whether a hybrid storage change needs a backup restart. If the new policy
        /// has no EnableHybrid node, it returns without asking for one. Any text other than "0"
        /// counts as enabled. A missing old node counts as disabled.
        /// </summary>
        private static void CheckHybridSettingsChange(XmlDocument NewPolicyXML, out bool bRestartBackup)
        {
            bRestartBackup = false;
            XmlDocument OldPolicyXML = new XmlDocument();
            OldPolicyXML.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);

            XmlNode newEnableHybrid = NewPolicyXML.SelectSingleNode("Policy/Settings/EnableHybrid");
            XmlNode oldEnableHybrid = OldPolicyXML.SelectSingleNode("Policy/Settings/EnableHybrid");
            if (newEnableHybrid == null)
                return;
            bool newHybridEnabled = false;
            bool oldHybridEnabled = false;
            newHybridEnabled = newEnableHybrid.InnerText != "0";
            oldHybridEnabled = oldEnableHybrid != null && oldEnableHybrid.InnerText != "0";
            if (newHybridEnabled)
            {
                XmlNode newPath = NewPolicyXML.SelectSingleNode("Policy/Settings/HybridPath");
                XmlNode oldPath = OldPolicyXML.SelectSingleNode("Policy/Settings/HybridPath");
                // Hybrid turned on with no usable path is logged and ignored, with no restart and
                // no cleanup.
                if (newPath == null
                    || string.IsNullOrEmpty(newPath.InnerText))
                {
                    CoreStaticMembers.ologger.LogError("Hybrid is enabled in policy yet could not parse the path node");
                    return;
                }
                string sPath = newPath.InnerText;
                string sOldPath = string.Empty;
                string sHFailFile = Path.Combine(_settingsObj._DalvoniaPaths.JobFolder, "hfail.lock");
                if (oldPath != null
                    && !string.IsNullOrEmpty(oldPath.InnerText))
                {
                    sOldPath = oldPath.InnerText;
                    char[] sRoot = new char[] { '\\', '/' };
                    // Trailing slashes and backslashes are stripped from both paths, and the
                    // comparison ignores case. For example, "D:\Hybrid\/" and "d:\hybrid" match,
                    // and an unchanged path returns early unless hfail.lock exists. If the old
                    // policy had no path, this comparison is skipped and the cleanup always runs.
                    while (sPath.EndsWith("/") || sPath.EndsWith("\\"))
                    {
                        sPath = sPath.TrimEnd(sRoot);
                    }
                    while (sOldPath.EndsWith("/") || sOldPath.EndsWith("\\"))
                    {
                        sOldPath = sOldPath.TrimEnd(sRoot);
                    }
                    // Path has not been changed, no need to recreate the database
                    if (string.Compare(sPath, sOldPath, true) == 0
                        && !File.Exists(sHFailFile))
                        return;
                }
                // Clean up database and configuration file
                try
                {
                    // Deletion errors are swallowed so the restart flag is still set. File.Delete
                    // does not throw for a file that does not exist.
                    File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                    File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                }
                catch (Exception)
                {
                }
                // Remove the previous failure lock file if it existed
                if (File.Exists(sHFailFile))
                {
                    try
                    {
                        File.Delete(sHFailFile);
                    }
                    catch (Exception)
                    {
                    }
                }
                bRestartBackup = true;
            }
            else if (oldHybridEnabled)
            {
                bRestartBackup = true;
            }
        }

        private static event ShowBalloonDelegate _evenShowBalloon;

        private static void ShowRunningBalloon()
        {
        }

        /// <summary>
        /// Only the pending file count and the current level are kept. Other code reads these
        /// fields later.
        /// </summary>
        private static void oBackupManager___SendUIStatus(DalvoniaSharedLib.BackupStatus oBackupStatus)
        {
            nLastPendingCount = oBackupStatus.nPendingFilesCount;
            enumLastPL = oBackupStatus.enumCurrentPLevel;
        }


        private static void oBackupManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
        }

        private static void oBackupManager__actionError(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
        }

        /// <summary>
        /// The latest progress text replaces the previous one. param must contain a
        /// "ProgressMessage" key, or the indexer throws.
        /// </summary>
        private static void oBackupManager__actionProgress(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            slastProgressMessage = param["ProgressMessage"];
        }

        /// <summary>
        /// As with GetPolicy, a new AccountManager is created and its completion handler is
        /// attached before the request is made with a null argument. The result arrives in
        /// userInfoObj__actionComplete.
        /// </summary>
        public static void GetUserMachinesInfo()
        {
            GUIlogger.LogToFile("ActivationState ENTER GetUserMachinesInfo", LogActionStatus.ENTER, LogActionType.PROGRESS);
            AccountManager userInfoObj = new AccountManager();
            userInfoObj._actionComplete += userInfoObj__actionComplete;
            userInfoObj.GetUserMachinesInfo(null);
        }
    }
}
