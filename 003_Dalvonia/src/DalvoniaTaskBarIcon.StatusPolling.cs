/*
 * Runs the tray icon's background status loop and the static backup callbacks that feed it.
 * OnBackupProgress, OnBackupError and OnBackupStatusUpdate write into the shared _lastBackupStatus
 * under _BackupStatusLock. UpdateStatusData reads that state about once a second to build a
 * tooltip and icon choice, under UIStatusLock. The same loop also drives game-mode pause and
 * resume, the CES notification flag, exit after a scheduled backup, and low-space alerts through
 * CheckSpacePercentages. Separate helpers delete log files older than seven days and turn a
 * command line into a queued action.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SharedLib;
using System.Threading;
using System.Timers;
using Platforms;
using WX;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;

namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        /// <summary>
        /// Endless polling loop, meant to run on its own thread. Each pass rebuilds the tooltip
        /// text and icon choice from activation state and _lastBackupStatus, then runs the
        /// game-mode, CES, scheduled-exit and space checks. Any exception in a pass is logged and
        /// the loop goes on, so one bad pass does not end polling.
        /// </summary>
        private void UpdateStatusData()
        {
            // An empty culture name gives the invariant culture, so formatting on this thread,
            // such as the percentage text, does not depend on the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            // Latch that stays true for the rest of the loop once CES had pending files. After
            // that, the CES notification flag is raised again whenever files are pending and the
            // flag is off.
            bool SetParameterReached = false;

            while (true)
            {
                try
                {
                    // Tooltip and icon start from the title and the normal icon on every pass; the
                    // branches below append to them or replace them.
                    lock (UIStatusLock)
                    {
                        string sToolTip = GHelper.GetResourceString("APP_TITLE", true);
                        Icon icon = _NormalIcon;

                        DateTime DTNow = DateTime.Now;

                        // While not registered, activation state is re-read from storage when the
                        // minutes part of the time since the last check reaches one.
                        // LastStateCheck is then reset, so the next reload waits another minute
                        // rather than running on every pass.
                        if ((DTNow - LastStateCheck).Minutes >= 1 && _Zoolzsettings._State != Settings.ActivationState.REGISTERED)
                        {
                            _Zoolzsettings.LoadState();
                            LastStateCheck = DTNow;
                        }

                        if (_Zoolzsettings._State == Settings.ActivationState.REGISTERED)
                        {
                            if (oBackupManager == null)
                            {
                                // Without a backup manager, continue skips everything else in this
                                // pass, including both sleeps and the game-mode, CES and space
                                // checks, and starts the next pass at once.
                                continue;
                            }

                            // The trial-expiry timer is created only once, on the first registered
                            // pass that reports a trial. It is stopped, but not discarded, when
                            // the account is no longer a trial.
                            if (_CheckTrialExpired == null && _settingsObj._OnlineSettings.IsTrial)
                            {
                                _CheckTrialExpired = new System.Timers.Timer();
                                // 1000 ms × 60 × 15 = 900,000 ms, so OnTrialExpiredTimeElapsed
                                // fires every 15 minutes.
                                _CheckTrialExpired.Interval = (1000 * 60 * 15); //# of milliseconds (15 min)
                                _CheckTrialExpired.Elapsed += new ElapsedEventHandler(OnTrialExpiredTimeElapsed);
                                _CheckTrialExpired.Start();
                            }
                            else if (_CheckTrialExpired != null && _CheckTrialExpired.Enabled && !_settingsObj._OnlineSettings.IsTrial)
                            {
                                _CheckTrialExpired.Stop();
                            }

                            VerifyOnlineSettings();

                            // Backup manager status is read once here and reused below for the
                            // branch choice and CheckUpdateStatus; the pause checks further down
                            // query it again.
                            BackupManagerStatus buManagerStatus = oBackupManager.GetBackupManagerStatus();

                            // Protection level comes from the last status callback and is added to
                            // the tooltip whatever the branch below decides.
                            sToolTip += "\n" + GHelper.GetResourceString("IDS_PROTECTION_LEVEL", true) + " " + GetProtectionLevelString(_lastBackupStatus.protectionLevel);
                  
                            // The progress branch runs only while the manager is idle or backing
                            // up, and only when no connection, no-Wi-Fi or Wi-Fi-only error is
                            // recorded. Any other case stops the animation and shows a pause,
                            // error or protection icon instead.
                            if ((buManagerStatus == BackupManagerStatus.BACKUP_MANAGER_STATUS_IDLE || buManagerStatus == BackupManagerStatus.BACKUP_MANAGER_STATUS_BACKINGUP) 
                                && (_lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION && _lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_NO_WIFI
                                && LastOnlineError != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI)) //on connection error
                            {
                                // Progress branch: the icon animation runs, and the tooltip shows
                                // either a calculating line or the current step and file.
                                StartAnimationTimer(this, new EventArgs());

                                //Computing sizes OR it may be different state
                                if (string.IsNullOrEmpty(_lastBackupStatus.FileName))
                                {
                                    // An empty file name means no file progress has been reported
                                    // yet, so only the calculating line is shown.
                                    sToolTip += "\n";
                                    sToolTip += GHelper.GetResourceString("IDS_CALCULATING", true);
                                }
                                else
                                {
                                    // These four states have no label of their own, so they show
                                    // the same calculating line as an empty file name.
                                    if (_lastBackupStatus.ProgressState == BackupProgressState.BACKUP_PROGRESS_STATE_ABORT ||
                                        _lastBackupStatus.ProgressState == BackupProgressState.BACKUP_PROGRESS_STATE_PAUSE ||
                                        _lastBackupStatus.ProgressState == BackupProgressState.BACKUP_PROGRESS_STATE_SHADOWCOPY ||
                                        _lastBackupStatus.ProgressState == BackupProgressState.BACKUP_PROGRESS_STATE_UNDEFINED)
                                    {
                                        sToolTip += "\n";
                                        sToolTip += GHelper.GetResourceString("IDS_CALCULATING", true);
                                    }
                                    else
                                    {
                                        string sStatus = string.Empty;
                                        // A VSS snapshot overrides the progress state; its label
                                        // is shown without the file path and without a percentage.
                                        if (_lastBackupStatus.IsVSSProgress)
                                        {
                                            sStatus = GHelper.GetResourceString("IDS_CREATING_VSS", true);
                                        }
                                        else
                                        {
                                            // Each labelled state gets its resource text plus a
                                            // colon. The four states listed last leave sStatus
                                            // empty, and that falls through to the calculating
                                            // line below.
                                            switch (_lastBackupStatus.ProgressState)
                                            {
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_COPYING:
                                                    sStatus = GHelper.GetResourceString("IDS_STATUS_COPYING", true) + ":";
                                                    break;
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_PREPROCESS:
                                                    sStatus = GHelper.GetResourceString("IDS_STATUS_PREPARING", true) + ":";
                                                    break;
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_UPLOADING:
                                                    sStatus = GHelper.GetResourceString("IDS_STATUS_UPLOADING", true) + ":";
                                                    break;
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_TRANSIT_TO_HYBRID:
                                                    sStatus = GHelper.GetResourceString("IDS_STATUS_HYBRID", true) + ":";
                                                    break;
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_VERIFYING:
                                                    sStatus = GHelper.GetResourceString("IDS_STATUS_VERIFY", true) + ":";
                                                    break;
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_ABORT:
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_PAUSE:
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_SHADOWCOPY:
                                                case BackupProgressState.BACKUP_PROGRESS_STATE_UNDEFINED:
                                                    //not showed in UI
                                                    break;
                                            }
                                        }

                                        // Seeing real file progress clears any online error left
                                        // over from an earlier pass.
                                        if (LastOnlineError != DalvoniaErrorCodes.SUCCESS)
                                            ResetOnlineErrorPublic();

                                        if (string.IsNullOrEmpty(sStatus))
                                        {
                                            sToolTip += "\n";
                                            sToolTip += GHelper.GetResourceString("IDS_CALCULATING", true);
                                        }
                                        else
                                        {
                                            // The tooltip is kept near 60 characters. The length
                                            // estimate is the current tooltip, a newline, the
                                            // status and a space, plus one more space and six
                                            // characters for the percentage. For example, a
                                            // 20-character tooltip and a 10-character status give
                                            // 20+1+10+1 = 32, plus 7 = 39; with a 30-character
                                            // file name, 69 > 60 takes the compact path.
                                            string sTmp = sToolTip + "\n" + sStatus + " ";
                                            int iToolTipLen = sTmp.Length + " ".Length + 6;

                                            if (iToolTipLen + _lastBackupStatus.FileName.Length > 60)
                                            {
                                                // Room left for the shortened path once the status,
                                                // the full file name and 3 characters are subtracted
                                                // from 60. With the 10-character status and
                                                // 30-character name from the example, 60 − 43 = 17
                                                // characters go to LimitPath.
                                                int iPathCompactAvailableSpace = 60 - (sStatus.Length + _lastBackupStatus.FileName.Length + 3);
                                                
                                                string sCompactPath = GHelper.LimitPath(_lastBackupStatus.FileName, iPathCompactAvailableSpace);

                                                // An empty result from LimitPath falls back to the
                                                // calculating line instead of showing a bare status.
                                                if (!string.IsNullOrEmpty(sCompactPath))
                                                {
                                                    // In compact form the tooltip is replaced, so the
                                                    // title and the protection-level line are dropped.
                                                    // It becomes the status, then the shortened path
                                                    // (not for VSS), then " (n%)" with a leading space.
                                                    sToolTip = sStatus;
                                                    if (!_lastBackupStatus.IsVSSProgress)
                                                    {
                                                        sToolTip += " ";
                                                        sToolTip += sCompactPath;
                                                    }

                                                    // Xdelta and VSS progress show no file percentage,
                                                    // because their per-file figure is not shown in this
                                                    // form.
                                                    if (!_lastBackupStatus.IsXdeltaProgress && !_lastBackupStatus.IsVSSProgress)
                                                        sToolTip += string.Format(" ({0}%)", _lastBackupStatus.FileProgressPercentage);
                                                }
                                                else
                                                {
                                                    sToolTip += "\n";
                                                    sToolTip += GHelper.GetResourceString("IDS_CALCULATING", true);
                                                }
                                            }
                                            else
                                            {
                                                // When everything fits, the tooltip keeps the title
                                                // and protection lines, followed by the status and
                                                // the full file name on separate lines. The
                                                // percentage is added without a leading space here,
                                                // for example "name(42%)".
                                                sToolTip += "\n";
                                                sToolTip += sStatus;
                                                sToolTip += "\n";
                                                sToolTip += _lastBackupStatus.FileName;

                                                if (!_lastBackupStatus.IsXdeltaProgress && !_lastBackupStatus.IsVSSProgress)
                                                    sToolTip += string.Format("({0}%)", _lastBackupStatus.FileProgressPercentage);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-progress branch: the animation stops and a still icon is
                                // chosen from pause state, error state or protection level.
                                StopAnimationTimer(this, new EventArgs());

                                if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.SUCCESS)
                                {
                                    //icon tooltip should update according protection level
                                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_STATUS_PAUSED)
                                    {
                                        // Without an error, a paused manager shows the pause icon
                                        // and text; otherwise only full protection earns the
                                        // success icon.
                                        icon = _PauseIcon;
                                        sToolTip += "\n";
                                        sToolTip += GHelper.GetResourceString("IDS_TT_PAUSED", true);
                                    }
                                    else
                                    {
                                        if (_lastBackupStatus.protectionLevel == ProtectionLevel.FULL_PROTECTION_LEVEL)
                                            icon = _SuccessIcon;
                                        else
                                            icon = _NormalIcon;
                                    }
                                }
                                else
                                {
                                    // Errors that GetErrorStatus maps to a message replace the
                                    // whole tooltip. Errors with no message fall to the else
                                    // branch and are shown like a normal pause or protection
                                    // state.
                                    string sError = GetErrorStatus(_lastBackupStatus.OnlineError);

                                    if (!string.IsNullOrEmpty(sError))
                                    {
                                        // A plain connection error keeps the normal icon; every
                                        // other error that has a message shows the warning icon.
                                        if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION)
                                            icon = _NormalIcon;
                                        else
                                            icon = _WarningIcon;

                                        // The tooltip restarts from the title, so the
                                        // protection-level line added earlier is dropped.
                                        sToolTip = GHelper.GetResourceString("APP_TITLE", true);
                                        sToolTip += "\n";
                                        // Connection-type errors are shown in a special way. A
                                        // Wi-Fi-only error replaces the tooltip with its own
                                        // resource text, without the title. A no-Wi-Fi error gets
                                        // the text from sGetInvalidConnectionTypeErrorMessage.
                                        // Every other error keeps the title followed by its
                                        // message.
                                        if (_lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_NO_WIFI
                                                    && LastOnlineError != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI)
                                            sToolTip += sError;
                                        else if (LastOnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI)
                                        {
                                            sToolTip = GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_SAFE", true);
                                        }
                                        else
                                        {
                                            sToolTip = sGetInvalidConnectionTypeErrorMessage(true);
                                        }
                                        // Passes the error on through SetOnlineError on every pass
                                        // in which it is still recorded.
                                        SetOnlineError(_lastBackupStatus.OnlineError);
                                    }
                                    else
                                    {
                                        // A paused manager under a Wi-Fi rule error still shows
                                        // the pause icon, because the manager is waiting rather
                                        // than failing.
                                        if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_STATUS_PAUSED 
                                            && (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_NO_WIFI || LastOnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI))
                                        {
                                            icon = _PauseIcon;
                                            sToolTip += "\n";
                                            sToolTip += GHelper.GetResourceString("IDS_TT_PAUSED", true);
                                        }
                                        else
                                        {
                                            // The same protection-based icon choice as in the
                                            // error-free branch.
                                            if (_lastBackupStatus.protectionLevel == ProtectionLevel.FULL_PROTECTION_LEVEL)
                                                icon = _SuccessIcon;
                                            else
                                                icon = _NormalIcon;
                                        }
                                    }
                                }
                            }

                            try
                            {
                                // Update-check failures are logged with a fixed message and the
                                // exception is dropped, so they do not end the status pass.
                                CheckUpdateStatus((BackupManagerStatus)buManagerStatus);
                            }
                            catch (Exception)
                            {
                                CommonTypes.CoreStaticMembers.ologger.LogException("Failed checking update status");
                            }
                        }
                        else
                        {
                            //Activation Reminder
                            sToolTip = GHelper.GetResourceString("APP_TITLE", true) + "\n" + GHelper.GetResourceString("IDS_TT_AWAITING_ACTIVATE", true);
                            // Until registration completes, the tooltip is only the title and the
                            // awaiting-activation text, shown with the warning icon.
                            icon = _WarningIcon;
                        }
                    }


                    // The first half-second pause runs after UIStatusLock is released, so other
                    // users of that lock are not blocked while the loop sleeps.
                    Thread.Sleep(500);

                    #region gamemode
                    // Game mode pauses the backup while a full-screen application runs and resumes
                    // it once none does.
                    if (_settingsObj._Configurations.Gamemode)
                    {
                        bool isFullScr = Platforms.NotificationStateCheck.IsFullScreenAppRunning();

                        if (isFullScr)
                        {
                            // The pause happens only if the manager is not already paused.
                            // _stopMode records that game mode caused it.
                            if (oBackupManager != null && oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.BACKUP_MANAGER_STATUS_PAUSED)
                            {
                                CommonTypes.CoreStaticMembers.ologger.LogToFile("Turning Game mode on - pausing backup");
                                oBackupManager.vPauseBackup();
                                _stopMode = StopMode.StopModeGame;
                            }
                        }
                        else
                        {

                            if (!isFullScr)
                            {
                                // Resuming happens only when game mode made the pause, so a pause
                                // started some other way survives the end of full-screen mode.
                                // _stopMode is then cleared, even if the manager had already been
                                // resumed.
                                if (oBackupManager != null && _stopMode == StopMode.StopModeGame && oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_STATUS_PAUSED)
                                {
                                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Turning Game mode off - resuming backup");
                                    oBackupManager.vResumeBackup();
                                }
                                if (_stopMode == StopMode.StopModeGame)
                                    _stopMode = StopMode.StopModeNone;
                            }
                        }
                    }


                    #endregion gamemode

#region cess

                    // Pending files with CES configured and enabled set the latch; later passes
                    // keep checking the full condition before raising the notification flag.
                    if (_settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled && _lastBackupStatus.PendingFilesCount != 0)
                    {
                        SetParameterReached = true;
                    }

                    if (SetParameterReached)
                    {
                        if (_settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled && _lastBackupStatus.PendingFilesCount > 0 && !_settingsObj._Configurations.ShowCESNotification)
                        {
                            _settingsObj._Configurations.ShowCESNotification = true;
                        }
                    }

#endregion cess


                    // In a scheduled run, after the backup-end check has been armed, the
                    // application exits once protection is full, no files are pending and no
                    // progress state is active.
                    if (bIsCheckForBackupEnd && IsStartedBySchedule)
                    {
                        if (_lastBackupStatus.protectionLevel == ProtectionLevel.FULL_PROTECTION_LEVEL && _lastBackupStatus.PendingFilesCount <= 0 && _lastBackupStatus.ProgressState == BackupProgressState.BACKUP_PROGRESS_STATE_UNDEFINED)
                        {
                            // IsForceShutdown is set before OnExit, so the exit path can see that
                            // this shutdown was forced.
                            DalvoniaTaskBarIcon.IsForceShutdown = true;
                            OnExit(this, null);
                        }
                    }

                    // A manual run has no automatic exit, so the end-of-backup check is disarmed.
                    if (bIsCheckForBackupEnd && !IsStartedBySchedule)
                    {
                        bIsCheckForBackupEnd = false;
                    }

                    // The space check reads and may change the shared backup status, so it runs
                    // under the same lock as the backup callbacks.
                    lock (_BackupStatusLock)
                    {
                        //If there is an error, don't check for space alert, since we lost all space info
                        if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.SUCCESS && _settingsObj._OnlineSettings.IsAdmin) //Only check for admin
                        {
                            CheckSpacePercentages();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The logger may still be null, for example early in startup, so it is checked
                    // before use. This catch keeps the loop alive after any failure in a pass.
                    if (CommonTypes.CoreStaticMembers.ologger != null)
                        CommonTypes.CoreStaticMembers.ologger.LogException(ex.Message, ex);
                }

                // Together with the earlier sleep, each full pass takes about one second plus the
                // time its work needs.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Raises a low-space online error when free space falls to 2% or less of the quota that
        /// applies. Standard storage is checked first, then cold storage, but only when the account
        /// has a cold quota. The first alert raised returns at once, so the cold check is skipped
        /// in that call.
        /// </summary>
        private void CheckSpacePercentages()
        {
            ulong ullFreeSpace = 0, ullDedicatedMachineSpace = 0, ullDedicatedUserSpace = 0, ullTotalSpace = 0;

            //Set Total
            if (_settingsObj._OnlineSettings.TotalSpaceUser == 0)
            {
                // With no per-user quota, the account total applies, and user usage is account
                // usage minus this machine's usage.
                ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceAccount;
                ullDedicatedMachineSpace = _settingsObj._OnlineSettings.UsedSpaceMachine;
                ullDedicatedUserSpace = _settingsObj._OnlineSettings.UsedSpaceAccount - _settingsObj._OnlineSettings.UsedSpaceMachine;
            }
            else
            {
                // With a per-user quota, the user total applies, and user usage is the user's
                // usage minus this machine's usage.
                ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                ullDedicatedMachineSpace = _settingsObj._OnlineSettings.UsedSpaceMachine;
                ullDedicatedUserSpace = _settingsObj._OnlineSettings.UsedSpaceUser - _settingsObj._OnlineSettings.UsedSpaceMachine;
            }

            // A machine quota wins in both modes and drops the user usage, so only the machine's
            // usage counts against it. A user quota in server mode measures against the account
            // total; outside server mode it measures against the user total.
            if (_settingsObj.IsServerMode())
            {
                if (_settingsObj._OnlineSettings.TotalSpaceMachine != 0)
                {
                    ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    ullDedicatedUserSpace = 0;
                }
                else if (_settingsObj._OnlineSettings.TotalSpaceUser != 0)
                {
                    ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceAccount;
                }
            }
            else
            {
                if (_settingsObj._OnlineSettings.TotalSpaceMachine != 0)
                {
                    ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    ullDedicatedUserSpace = 0;
                }
                else if (_settingsObj._OnlineSettings.TotalSpaceUser != 0)
                {
                    ullTotalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                }

            }

            // Free = total − (machine + user usage). For example, total 100, machine 30, account
            // usage 99 give user usage 69 and free 1, a ratio of 0.01 that triggers the alert
            // below.
            ullFreeSpace = ullTotalSpace - (ullDedicatedMachineSpace + ullDedicatedUserSpace);

            if (ullTotalSpace != 0)
            {
                double dUserSpaceLeftUsage = ((double)ullFreeSpace / (double)ullTotalSpace);
                // The alert is raised only when IsNeedShowError allows this code, so a repeat
                // within its rules does not raise it again.
                if (dUserSpaceLeftUsage <= 0.02) //2% of backup space left
                {
                    if (IsNeedShowError(DalvoniaErrorCodes.ERROR_FREE_USER_SPACE_RUNNINGLOW))
                    {
                        SetOnlineError(DalvoniaErrorCodes.ERROR_FREE_USER_SPACE_RUNNINGLOW);
                        //the alert will be cleared when we are connected again, there is no problem on leaving it without any reason
                        return;
                    }
                }
            }

            ulong ullFreeColdSpace = 0, ullDedicatedMachineColdSpace = 0, ullDedicatedUserColdSpace = 0, ullTotalColdSpace = 0;
            // Cold storage follows the same quota selection as standard storage, using the
            // cold-storage fields.
            if (_settingsObj._OnlineSettings.TotalColdStorageAccount != 0)
            {
                //Set Total
                if (_settingsObj._OnlineSettings.TotalColdStorageUser == 0)
                {
                    ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                    ullDedicatedMachineColdSpace = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    ullDedicatedUserColdSpace = _settingsObj._OnlineSettings.UsedColdStorageAccount - _settingsObj._OnlineSettings.UsedColdStorageMachine;
                }
                else
                {
                    ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    ullDedicatedMachineColdSpace = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    ullDedicatedUserColdSpace = _settingsObj._OnlineSettings.UsedColdStorageUser - _settingsObj._OnlineSettings.UsedColdStorageMachine;
                }

                if (_settingsObj.IsServerMode())
                {
                    if (_settingsObj._OnlineSettings.TotalColdStorageMachine != 0)
                    {
                        ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        ullDedicatedUserColdSpace = 0;
                    }
                    else if (_settingsObj._OnlineSettings.TotalColdStorageUser != 0)
                    {
                        ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                    }
                }
                else
                {
                    if (_settingsObj._OnlineSettings.TotalColdStorageMachine != 0)
                    {
                        ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        ullDedicatedUserColdSpace = 0;
                    }
                    else if (_settingsObj._OnlineSettings.TotalColdStorageUser != 0)
                    {
                        ullTotalColdSpace = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    }
                }
                // A zero cold total skips the ratio, which also avoids dividing by zero.
                if (ullTotalColdSpace != 0)
                {
                    ullFreeColdSpace = ullTotalColdSpace - (ullDedicatedMachineColdSpace + ullDedicatedUserColdSpace);
                    double dUserColdSpaceLeftUsage = ((double)ullFreeColdSpace / (double)ullTotalColdSpace);
                    if (dUserColdSpaceLeftUsage <= 0.02)
                    {
                        if (IsNeedShowError(DalvoniaErrorCodes.ERROR_FREE_USER_COLD_SPACE_RUNNINGLOW))
                        {
                            SetOnlineError(DalvoniaErrorCodes.ERROR_FREE_USER_COLD_SPACE_RUNNINGLOW);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes log files older than seven days from two places: the configured logs folder and
        /// the "Logs" folder next to the executable. Each file is handled alone, so one failure
        /// does not stop the others.
        /// </summary>
        private void CleanLogs()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            try
            {
                // Comparing against today's midnight makes the age check whole-day based rather
                // than relative to the current time.
                DateTime dtNow = DateTime.Now.Date;  //Clear time
                // Seven days. A file last written eight days ago at 15:00 reaches yesterday 15:00
                // after adding them, which is before midnight, so it is deleted. One written seven
                // days ago at 09:00 reaches today 09:00 and is kept.
                TimeSpan tims = new TimeSpan(7, 0, 0, 0);
                Settings instance = Settings.GetInstance();
                string logsFolder = instance._DalvoniaPaths.LogsFolder;

                //We keep the saved logs for only 7 days
                if (!string.IsNullOrEmpty(logsFolder))
                {
                    try
                    {
                        // Only files directly in the folder are listed; subfolders are left alone.
                        // A missing folder throws here and is logged by the catch below.
                        string[] aLogFiles = Directory.GetFiles(logsFolder);
                        foreach (string LogFile in aLogFiles)
                        {
                            // Failures while reading a file's time are ignored on purpose so the
                            // loop moves on; failures while deleting are logged.
                            try
                            {
                                FileInfo fiLogFile = new FileInfo(LogFile);

                                if (DateTime.Compare(fiLogFile.LastWriteTime + tims, dtNow) < 0)
                                {
                                    try
                                    {
                                        File.Delete(LogFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        CommonTypes.CoreStaticMembers.ologger.LogException(ex.Message, ex);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonTypes.CoreStaticMembers.ologger.LogException("Failed cleaning logs folder" + logsFolder, ex);
                    }
                }

                // The second location is always built from the executable directory and is cleaned
                // the same way as the first.
                logsFolder = Path.Combine(Platform.GetExecutableDir(), "Logs");
                if (!string.IsNullOrEmpty(logsFolder))
                {
                    try
                    {
                        string[] aLogFiles = Directory.GetFiles(logsFolder);
                        foreach (string LogFile in aLogFiles)
                        {
                            try
                            {
                                FileInfo fiLogFile = new FileInfo(LogFile);

                                if (DateTime.Compare(fiLogFile.LastWriteTime + tims, dtNow) < 0)
                                {
                                    try
                                    {
                                        File.Delete(LogFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        CommonTypes.CoreStaticMembers.ologger.LogException(ex.Message, ex);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonTypes.CoreStaticMembers.ologger.LogException("Failed cleaning logs folder: " + logsFolder, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures outside the folder loops, such as reading
                // settings, and checks the logger for null first.
                if (CommonTypes.CoreStaticMembers.ologger != null)
                    CommonTypes.CoreStaticMembers.ologger.LogException("Failed cleaning logs", ex);
            }
        }

        /// <summary>
        /// Backup progress callback. It runs on the backup side and only writes the shared status
        /// under _BackupStatusLock; the polling loop reads it later.
        /// </summary>
        private static void OnBackupProgress(BackupProgressInfo oProgressInfo)
        {
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.FileName = oProgressInfo.sFullFileName;

                // The percentage is updated only when a file name came with the report. An empty
                // name keeps the last percentage, and the loop then shows the calculating line.
                // The double is cast to uint, so 42.9 becomes 42.
                if (!string.IsNullOrEmpty(_lastBackupStatus.FileName))
                {
                    _lastBackupStatus.FileProgressPercentage = (uint)oProgressInfo.dFileProgressPercentage;
                }

                _lastBackupStatus.ProgressState = oProgressInfo.enumProgressState;

                // Any progress report clears the three connection-related errors, so the tooltip
                // drops the connection message on the next pass.
                if (LastOnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION ||
                    LastOnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_NO_WIFI ||
                    LastOnlineError ==  DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI)
                {
                    ResetOnlineErrorPublic();
                }
            }
        }

        /// <summary>
        /// Records an online error for the polling loop and decides whether the backup must stop.
        /// </summary>
        public static void OnBackupError(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Error Returned: " + errorCode.ToString());

            // A full CES disk with CES disabled aborts the backup and returns without recording
            // the error.
            if (errorCode == DalvoniaErrorCodes.ERROR_CES_DISK_FULL)
            {
                if (!_settingsObj._DalvoniaCESConfig.CESEnabled)
                {
                    oBackupManager.vAbortbackup(true);
                    return;
                }
            }

            // A no-Wi-Fi error, or any error while the Wi-Fi-only error is recorded, is stored
            // without aborting, so the backup manager keeps working.
            if (errorCode == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_NO_WIFI || 
                LastOnlineError == DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION_JUST_WIFI)
            {
                lock (_BackupStatusLock)
                {
                    //Pause icon. backup manager still doing work, no icon change
                    _lastBackupStatus.OnlineError = errorCode;
                }
            }
            else
            {
                CommonTypes.CoreStaticMembers.ologger.LogError("Online error detected: " + errorCode);

                // Every other error except a plain connection error aborts the backup; a plain
                // connection error is only recorded.
                if (errorCode != DalvoniaErrorCodes.ERROR_ONLINE_CONNECTION)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogError("Aborting backup due to error: " + errorCode);

                    oBackupManager.vAbortbackup(true);
                }
                lock (_BackupStatusLock)
                {
                    _lastBackupStatus.OnlineError = errorCode;
                }
            }
        }

        /// <summary>
        /// Status callback that copies protection level, pending count, next and last run times and
        /// the backed-up file total into the shared status under the lock.
        /// </summary>
        private static void OnBackupStatusUpdate(DalvoniaSharedLib.BackupStatus oBackupStatus)
        {
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.protectionLevel = oBackupStatus.enumCurrentPLevel;
                _lastBackupStatus.PendingFilesCount = (ulong)oBackupStatus.nPendingFilesCount;
                _lastBackupStatus.NextBackupDate = oBackupStatus.dtiNextBackupRun;
                _lastBackupStatus.LastBackupDate = oBackupStatus.dtiLastBackupRun;
                _lastBackupStatus.TotalBackedUpFiles = (ulong)oBackupStatus.nTotalFileBackedUp;
                // A negative speed is skipped, so the last non-negative speed stays in place.
                if (oBackupStatus.dSpeedinBytes >= 0)
                {
                    _lastBackupStatus.UploadSpeed = (ulong)oBackupStatus.dSpeedinBytes;
                }

                // The pending count and protection level are also kept in separate fields, set
                // under the same lock.
                nLastPendingCount = oBackupStatus.nPendingFilesCount;
                enumLastPL = oBackupStatus.enumCurrentPLevel;
            }
        }

        /// <summary>
        /// On process exit the report threads are stopped.
        /// </summary>
        private void OnProcessExit(object sender, EventArgs e)
        {
            _reportManager.StopReportThreads();
        }


        /// <summary>
        /// When GetForcedLogsFlags returns LAST_LOG_FLAG nothing happens. Any other value runs the
        /// log timer handler at once, with null sender and arguments.
        /// </summary>
        private static void CheckLogsFlags()
        {
            UserFlags.FlagsNumbers forcedFlags = DalvoniaGUI.GetForcedLogsFlags();
            if (forcedFlags == UserFlags.FlagsNumbers.LAST_LOG_FLAG)
                return;
            LogTimerElapsed(null, null);
        }



        /// <summary>
        /// Maps a protection level to its resource text. Any level not listed falls back to the
        /// protected text.
        /// </summary>
        private string GetProtectionLevelString(ProtectionLevel level)
        {
            switch (level)
            {
                case ProtectionLevel.FULL_PROTECTION_LEVEL: return GHelper.GetResourceString("IDS_PROTECTED", true);
                case ProtectionLevel.PARTIAL_PROTECTION_LEVEL: return GHelper.GetResourceString("IDS_SEMI_PROTECTED", true);
                case ProtectionLevel.NO_PROTECTION_LEVEL: return GHelper.GetResourceString("IDS_NOT_PROTECTED", true);
            }
            return GHelper.GetResourceString("IDS_PROTECTED", true);
        }

        /// <summary>
        /// One-shot click timer: the first tick stops and disables it, so it does not repeat until
        /// it is started again.
        /// </summary>
        private void ClickTimeOut(object sender, EventArgs e)
        {
            _ClickTimer.Stop();
            _ClickTimer.Enabled = false;
        }

        public static void ExecuteAction()
        {
            // Runs DoExcuteAction with true and no new parsing; _CommandLine keeps whatever the
            // last ExecuteAction(string) set.
            DoExcuteAction(true);
        }

        /// <summary>
        /// Splits with the shell's rules (DalvoniaGUI.CommandLineToArgs), so a quoted argument
        /// with spaces stays whole; null when that fails.
        /// </summary>
        public static string[] CommandLineToArgs(string commandLine)
        {
            try
            {
                string[] parmChars = DalvoniaGUI.CommandLineToArgs(commandLine);
                return parmChars;
            }
            catch
            {
                // Any exception from the split, not only a malformed line, yields null, and that
                // null goes on to the Arguments constructor.
                return null;
            }
        }

        public static void ExecuteAction(string args)
        {
            // The parsed arguments are stored in the static _CommandLine before
            // DoExcuteAction(false) runs.
            _CommandLine = new Arguments(CommandLineToArgs(args));

            DoExcuteAction(false);
            // When an add/remove was detected, one worker thread runs AddQueueItem. If it is
            // already alive, the event is set instead of starting a second thread. The flag is
            // then cleared so the next call starts fresh.
            if(_bAddRemoveDetected)
            {
                if(_AddQueueItemThread == null || !_AddQueueItemThread.IsAlive)
                {
                    _AddQueueItemThread = new Thread(() => DalvoniaGUI.AddQueueItem());
                    _AddQueueItemThread.Start();
                }
                else
                {
                    if(_eventCMSync != null)
                        _eventCMSync.Set();
                }
                _bAddRemoveDetected = false;
            }
        }

    }
}
