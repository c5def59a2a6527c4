/*
 * Shows the app's notifications and its dashboard window, and holds the access-PIN and deployment
 * helpers these use. OpenToastNotification and OpenDashBoard each take their own lock and return
 * early when the process is not interactive or the server-mode checks fail. Each then reuses or
 * rebuilds a form held in a static field (_ToastUI, _MainUI). When that form belongs to another
 * thread, the method re-posts itself through BeginInvoke with the same arguments, so the work is
 * redone later on the form's thread. OpenDashBoard must pass AllowAccess before it shows anything,
 * and the "AppConfig:ADDeployment" setting read by IsDeployment decides which activation mode a
 * new dashboard starts in.
 */
using System;
using System.Windows.Forms;
using Dalvonia.ADDeployment;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;

namespace Dalvonia
{
    internal partial class DalvoniaGUI : SharedEvents
    {
        /// <summary>
        /// Shows a notification for the given mode: a tray balloon on Windows 10 and later, or a
        /// DalvoniaToast form on older systems. The whole body runs inside a try with an empty
        /// catch, so an exception anywhere ends the call silently and the caller never sees a
        /// failure.
        /// </summary>
        public static void OpenToastNotification(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars = null)
        {
            CoreStaticMembers.ologger.LogToFile("Awaiting toast lock");
            // ToastLock serializes concurrent callers. A call re-posted through BeginInvoke takes
            // the lock again on the form's thread, and it only runs after this call has released
            // it, because BeginInvoke returns without waiting.
            lock (ToastLock)
            {
                try
                {
                    CoreStaticMembers.ologger.LogToFile("Entered toast lock");

                    // In a non-interactive process the method returns before any form or balloon
                    // is touched.
                    if (!IsInteractive())
                    {
                        _GUI.GUIlogger.LogToFile("Process is not user interactive enabled... exiting");
                        return;
                    }

                    // In server mode the method goes on only when ServerCheck confirms the
                    // server-and-same-user condition; a server logon error is reported through
                    // ErrorHandler and nothing is shown.
                    if (_settingsObj.IsServerMode())
                    {
                        ServerCheck serverCheck = new ServerCheck();
                        serverCheck.logEvent += LogToFile;
                        if (!serverCheck.IsServerAndSameUser(true)) return;
                        if (IsServerLogonError())
                        {
                            ErrorHandler(DalvoniaErrorCodes.SERVER_LOGON_FAILD, true);
                            return;
                        }
                    }
                    // A mode rejected by DalvoniaToast.IsModeAllowed for the given vars shows
                    // nothing. The current toast is also left in place.
                    if (!DalvoniaToast.IsModeAllowed(mode, vars)) return;
                    // Any existing toast is hidden and then disposed, each step in its own try, so
                    // a throw from HideToast does not stop Dispose. When Dispose completes,
                    // _ToastUI is null afterwards, and the form path below then creates a new
                    // DalvoniaToast.
                    if (_ToastUI != null)
                    {
                        try
                        {
                            HideToast();

                        }
                        catch (Exception) { }
                        try
                        {
                            _ToastUI.Dispose();
                            _ToastUI = null;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // On Windows 10 and later, notifications go to the tray balloon. The
                    // DalvoniaToast form is used only on earlier versions.
                    if (IsWindows10OrAbove())
                    {
                        string Reply;
                        string Message = string.Empty;
                        string Buttons = string.Empty;
                        string Image = string.Empty;
                        // Dismiss selects the balloon icon for every case below: true gives
                        // ToolTipIcon.Error and false gives ToolTipIcon.Warning. Cases that set
                        // Dismiss to false therefore show a warning.
                        bool Dismiss = true;
                        bool IsAdmin = Settings.GetInstance()._OnlineSettings.IsAdmin;
                        // A mode without a case here shows no balloon on this path.
                        switch (mode)
                        {
                            // Backup-not-configured is rate-limited. If fewer days have passed
                            // since LastBackupNotConfiguredNotificationDate than the configured
                            // interval, the case breaks without showing anything. With a 3-day
                            // interval and a last display 1.5 days ago, 1.5 < 3, so the balloon is
                            // skipped. Otherwise the date is stamped and saved before the balloon
                            // is shown.
                            case DalvoniaToast.Modes.BackupConfig:
                                Dismiss = false;
                                Message = GHelper.GetResourceString("IDS_BACKUP_NOT_CONFIGURED_NEW", true);
                                Buttons = GHelper.GetResourceString("IDS_CLICK_TO_CONFIGURE_NEW", true);
                                if ((DateTime.UtcNow - Settings.GetInstance()._Configurations.LastBackupNotConfiguredNotificationDate).TotalDays < Settings.GetInstance().GetBackupNotConfigNotificationDisplayIntervalDays()) break;
                                Settings.GetInstance()._Configurations.LastBackupNotConfiguredNotificationDate = DateTime.UtcNow;
                                Settings.GetInstance().SaveConfig();
                                sysTray.ShowToastBalloon(Message, Buttons, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            // This case reads vars.TrialRemainingDays, so it needs a non-null
                            // vars. Zero or fewer days gives the expired text with an Error icon.
                            // With 5 days left, 5 is formatted into the will-expire text and the
                            // icon is a Warning. Message is empty, so the text travels as the
                            // second balloon argument.
                            case DalvoniaToast.Modes.TrialExpired:
                                Buttons = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                                Message = "";
                                if (vars.TrialRemainingDays <= 0)
                                    Image = GHelper.GetResourceString("IDS_TRIAL_EXPIRED", true);
                                else
                                {
                                    Dismiss = false;
                                    Image = string.Format(GHelper.GetResourceString("IDS_TRIAL_WILL_EXPIRE", true), vars.TrialRemainingDays);
                                }
                                // The trial popup timestamp is stamped and saved every time this
                                // case runs; this case applies no interval check.
                                Settings.GetInstance()._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow;
                                Settings.GetInstance().SaveConfig();
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            // Account expiry picks the admin or non-admin text from the IsAdmin
                            // value read once above; Dismiss stays true, so the icon is an Error.
                            case DalvoniaToast.Modes.AccountExpired:
                                Buttons = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                                Message = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_EXPIRED", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_SUB", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            // The quota and upload-limit cases below share the data-risk headline.
                            // They differ only in the detail text, and all show an Error icon
                            // because Dismiss stays true.
                            case DalvoniaToast.Modes.ColdQuotaExceeded:
                                Buttons = GHelper.GetResourceString("IDS_GET_SPACE", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.DailyColdUploadLimitExceeded:
                                Buttons = GHelper.GetResourceString("IDS_CONTACT_US", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_COLD_DAILY_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_COLD_DAILY_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.MonthlyColdUploadLimitExceeded:
                                Buttons = GHelper.GetResourceString("IDS_CONTACT_US", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_COLD_MONTHLY_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_COLD_MONTHLY_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.HotQuotaExceeded:
                                Buttons = GHelper.GetResourceString("IDS_GET_SPACE", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.DailyUploadLimitExceeded:
                                Buttons = GHelper.GetResourceString("IDS_CONTACT_US", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_HOT_DAILY_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_HOT_DAILY_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.MonthlyUploadLimitExceeded:
                                Buttons = GHelper.GetResourceString("IDS_CONTACT_US", true);
                                Message = GHelper.GetResourceString("IDS_DATA_RISK", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_HOT_MONTHLY_QUOTA_EXCEEDED", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_HOT_MONTHLY_QUOTA_EXCEEDED", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            // The low-storage cases set Dismiss to false, so they show a Warning
                            // icon.
                            case DalvoniaToast.Modes.ColdStorageLow:
                                Dismiss = false;
                                Buttons = GHelper.GetResourceString("IDS_GET_SPACE", true);
                                Message = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            case DalvoniaToast.Modes.HotStorageLow:
                                Dismiss = false;
                                Buttons = GHelper.GetResourceString("IDS_GET_SPACE", true);
                                Message = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);
                                break;
                            // FreeUsersDrop shows the same low-storage text and Warning icon as
                            // the storage-low cases.
                            case DalvoniaToast.Modes.FreeUsersDrop:
                                Dismiss = false;
                                Buttons = GHelper.GetResourceString("IDS_GET_SPACE", true);
                                Message = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                                if (IsAdmin)
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                else
                                    Image = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                                sysTray.ShowToastBalloon(Message, Image, Dismiss ? ToolTipIcon.Error : ToolTipIcon.Warning);

                                break;
                                
                        }
                    }
                    else
                    {
                        // On the form path, an existing toast that finished initializing is
                        // reused. EventInit is polled with a zero timeout, so this check never
                        // blocks. The toast is brought to the front on its own thread, or the call
                        // is re-posted there. The method then returns without changing the toast's
                        // mode.
                        if (_ToastUI != null && _ToastUI.EventInit != null && _ToastUI.EventInit.WaitOne(0) && !_ToastUI.IsDisposed)
                        {
                            if (_ToastUI.InvokeRequired)
                            {
                                _ToastUI.BeginInvoke(new OpenToastNotificationDelegate(OpenToastNotification), mode, vars);
                            }
                            else
                            {
                                _ToastUI.WindowState = FormWindowState.Normal;
                                GMessageBox.Win32.SetForegroundWindow(_ToastUI.Handle);
                                _ToastUI.Focus();
                            }
                            return;
                        }
                        // A new DalvoniaToast with no border is created for the requested mode
                        // when none exists or the old one is disposed.
                        if (_ToastUI == null || _ToastUI.IsDisposed)
                        {
                            if (_ToastUI != null && !_ToastUI.IsDisposed)
                                _ToastUI.Dispose();
                            _ToastUI = null;
                            GC.Collect();
                            _ToastUI = new DalvoniaToast(mode, vars, FormBorderStyle.None);
                        }
                        // If the new toast reports that it needs its own thread, the call is
                        // re-posted there and Show happens in that later call.
                        if (_ToastUI.InvokeRequired)
                        {
                            _ToastUI.BeginInvoke(new OpenToastNotificationDelegate(OpenToastNotification), mode, vars);
                            return;
                        }
                        _ToastUI.Show();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region Handle Locking

        /// <summary>
        /// Decides whether the UI may be opened. A visible dashboard counts as already unlocked
        /// unless bypassUICheck is set. While a PIN prompt is showing, a second caller gets false
        /// instead of a second prompt. Otherwise the result comes from ClientAccess.
        /// </summary>
        public static bool AllowAccess(bool bypassUICheck = false, bool requestPassCode = true)
        {
            if (_MainUI != null && _MainUI.Visible && !bypassUICheck) return true;
            if (_pinShowing) return false;

            _pinShowing = true;
            // This returns the PIN result. _pinShowing is cleared even if ClientAccess throws.
            bool rslt;
            try
            {
                rslt = PIN.ClientAccess.Instance().AllowAccess(requestPassCode);
            }
            finally
            {
                _pinShowing = false;
            }

            return rslt;
        }

        /// <summary>
        /// Runs the access check in ClientAccess directly, without the visible-dashboard shortcut
        /// or the _pinShowing guard.
        /// </summary>
        public static bool ForceCheckAccess()
        {
            return PIN.ClientAccess.Instance().ForceAccessCheck();
        }

        #endregion

        public static event OpenDashboardDelegate _eventOpenDash;

        /// <summary>
        /// Acts only on a dashboard whose EventInit is already signaled. Called from another
        /// thread, it re-posts itself to the form's thread. It sets TrueClose before closing and
        /// leaves _MainUI assigned, and OpenDashBoard treats a TrueClose form as one to rebuild.
        /// </summary>
        public static void CloseDashboard()
        {
            lock (DashBoardLock)
            {
                if (_MainUI != null && _MainUI.EventInit != null && _MainUI.EventInit.WaitOne(0))
                {
                    if (_MainUI.InvokeRequired)
                    {
                        _MainUI.BeginInvoke(new CloseDashboardDelegate(CloseDashboard));
                    }
                    else
                    {
                        _MainUI.TrueClose = true;
                        _MainUI.Close();
                        _MainUI.Dispose();
                    }
                }
            }
        }



        /// <summary>
        /// Opens or refreshes the dashboard in the given mode. After the same interactive and
        /// server checks as the toast path, it passes through AllowAccess. Then it either reuses a
        /// live form or builds a new one, and last it hides a CoreCommunication toast. Any early
        /// return skips that last step.
        /// </summary>
        private static void OpenDashBoard(MainSmall.ViewModes mode = MainSmall.ViewModes.DetermineMode)
        {
            lock (DashBoardLock)
            {
                CoreStaticMembers.ologger.LogToFile("Opening dashboard with mode= " + mode);
                if (!IsInteractive())
                {
                    _GUI.GUIlogger.LogToFile("Process is not user interactive enabled... exiting");
                    return;
                }
                if (_settingsObj.IsServerMode())
                {
                    ServerCheck serverCheck = new ServerCheck();
                    serverCheck.logEvent += LogToFile;
                    if (!serverCheck.IsServerAndSameUser(true)) return;
                    if (IsServerLogonError())
                    {
                        ErrorHandler(DalvoniaErrorCodes.SERVER_LOGON_FAILD, true);
                        return;
                    }
                }

                // With its default arguments, AllowAccess returns true at once when the dashboard
                // is already visible, so the PIN is asked for only when the dashboard is not
                // visible.
                if (!AllowAccess()) return;

                // A form is reused when it finished initializing and was not truly closed;
                // otherwise the else branch rebuilds it.
                if (_MainUI != null && _MainUI.EventInit != null && _MainUI.EventInit.WaitOne(0) && !_MainUI.TrueClose)
                {
                    if (_MainUI.InvokeRequired)
                    {
                        // The re-posted call runs after this one returns and releases
                        // DashBoardLock, and it repeats every check above on the form's thread.
                        _MainUI.BeginInvoke(new OpenDashboardDelegate(OpenDashBoard), mode);
                        return;
                    }
                    // A pending mandatory update replaces the dashboard. The form is closed,
                    // disposed and cleared, and the update manager is queried with the configured
                    // mandatory version. The resulting version text is passed to
                    // _eventShowUpdateUI, which is invoked asynchronously. Without an update
                    // manager nothing further is shown.
                    if (IsMandatoryUpdate())
                    {
                        _MainUI.TrueClose = true;
                        _MainUI.Close();
                        _MainUI.Dispose();
                        _MainUI = null;
                        GC.Collect();
                        if (_UpdateManager == null) return;
                        string verInfo = "";
                        _UpdateManager.CheckUpdate(Settings.GetInstance()._Configurations.MandatoryUpdateVersionNumber, ref verInfo);
                        _eventShowUpdateUI.BeginInvoke(verInfo, null, null);
                    }
                    else
                    {
                        // A hidden form takes the mode through UpdateMode and a visible one
                        // through SwitchMode.
                        if (!_MainUI.Visible)
                        {
                            _MainUI.UpdateMode(mode);
                        }
                        else
                        {
                            _MainUI.SwitchMode(mode);
                        }

                        // Token activation in a deployment keeps the form hidden; any other mode
                        // brings the form up and gives it focus.
                        if ((!_MainUI.TrueClose && (_MainUI.GetMode() != MainSmall.ViewModes.ModeActivateWithToken || !IsDeployment())))
                        {
                            _MainUI.Show();
                            _MainUI.Focus();
                            _MainUI.FocusForm();
                        }
                        else
                        {
                            if (_MainUI.GetMode() != MainSmall.ViewModes.ModeActivateWithToken || !IsDeployment())
                            {
                                _MainUI.WindowState = FormWindowState.Normal;
                                GMessageBox.Win32.SetForegroundWindow(_MainUI.Handle);
                                _MainUI.Focus();
                                _MainUI.FocusForm();
                            }
                            else
                            {
                                _MainUI.Hide();
                            }
                        }
                    }
                    return;
                }
                else
                {
                    // Monitor locks are re-entrant, so taking DashBoardLock again on the same
                    // thread does not block.
                    lock (DashBoardLock)
                    {
                        // A missing form, or one marked IsDead or TrueClose, is closed, disposed
                        // and replaced by a new MainSmall that is initialized through InitForm
                        // before any mode is set.
                        if (_MainUI == null || _MainUI.IsDead || _MainUI.TrueClose)
                        {
                            CoreStaticMembers.ologger.LogToFile("Creating new UI instance.");
                            CoreStaticMembers.ologger.LogToFile("Main UI is disposed: " + (_MainUI == null ? "TRUE" : "FALSE"));
                            if (_MainUI != null)
                            {
                                CoreStaticMembers.ologger.LogToFile("Main UI is Dead: " + _MainUI.IsDead.ToString());
                                CoreStaticMembers.ologger.LogToFile("Main UI True Close: " + _MainUI.TrueClose.ToString());
                                _MainUI.TrueClose = true;
                                _MainUI.Close();
                                _MainUI.Dispose();
                                CoreStaticMembers.ologger.LogToFile("UI instance disposed");
                            }
                            _MainUI = null;
                            GC.Collect();

                            // The stack trace is logged to record which caller caused a new
                            // dashboard instance.
                            CoreStaticMembers.ologger.LogToFile("Creating new UI instance: " + Environment.StackTrace);
                            _MainUI = new MainSmall
                            {
                                TrueClose = false,
                                IsDead = false
                            };
                            _MainUI.InitForm();

                            CoreStaticMembers.ologger.LogToFile("New UI instance created");
                        }
                        if (_MainUI.InvokeRequired)
                        {
                            _MainUI.BeginInvoke(new OpenDashboardDelegate(OpenDashBoard), mode);
                            return;
                        }
                        // In a deployment the state is reloaded, and any activation state other
                        // than NONE overrides the requested mode. If RequireUserPassword is set
                        // the result is ModeActivation, otherwise ModeActivateWithToken, whatever
                        // mode the caller passed.
                        if (IsDeployment())
                        {
                            Settings.GetInstance().LoadState();
                            if (Settings.GetInstance()._State != Settings.ActivationState.NONE)
                            {
                                CoreStaticMembers.ologger.LogToFile("Setting deployment activation mode -- 2");
                                mode = IsDeploymentPasswordRequired() ? MainSmall.ViewModes.ModeActivation : MainSmall.ViewModes.ModeActivateWithToken;
                            }
                        }
                        // A mandatory update discards the form that was just created and hands
                        // over to the update UI, as in the reuse path.
                        if (IsMandatoryUpdate())
                        {
                            _MainUI.TrueClose = true;
                            _MainUI.Close();
                            _MainUI.Dispose();
                            _MainUI = null;
                            GC.Collect();
                            if (_UpdateManager == null) return;
                            string verInfo = "";
                            _UpdateManager.CheckUpdate(Settings.GetInstance()._Configurations.MandatoryUpdateVersionNumber, ref verInfo);
                            _eventShowUpdateUI.BeginInvoke(verInfo, null, null);
                            return;
                        }
                        else
                        {
                            // The form is shown unless the mode is token activation and the app is
                            // either a deployment or requires a password. In that case it stays
                            // hidden, and FormLoad is called directly, so load logic runs without
                            // the form being displayed. For example, a deployment without a
                            // password and with a non-NONE state becomes token mode and takes the
                            // hidden path.
                            if (mode != MainSmall.ViewModes.ModeActivateWithToken || (!IsDeployment() && !IsDeploymentPasswordRequired()))
                            {
                                _MainUI.SetMode(mode);
                                _MainUI.StartPosition = FormStartPosition.CenterScreen;
                                _MainUI.Show();
                                _MainUI.Activate();
                                _MainUI.Focus();
                                _MainUI.FocusForm();
                            }
                            else
                            {
                                _MainUI.SetMode(mode);
                                _MainUI.StartPosition = FormStartPosition.CenterScreen;
                                _MainUI.Hide();
                                _MainUI.FormLoad(null, null);
                            }
                        }
                    }


                }
                // Opening the dashboard removes a toast that is showing the CoreCommunication
                // mode.
                if (_ToastUI != null && _ToastUI.GetCurrentMode() == DalvoniaToast.Modes.CoreCommunication)
                {
                    HideToast();
                }
            }
        }



        #region Public Static Helpers

        /// <summary>
        /// updates the tray menu to react to the new backup manager status change
        /// </summary>
        /// <param name="lastStatusBeforeAction">specifies the last status before attempting an action</param>
        /// <param name="bCurrentlyPausingResuming">specifies whether we are in the middle of a pause / resume execution</param>
        public static void SetTrayPausingState(BackupManagerStatus lastStatusBeforeAction, bool bCurrentlyPausingResuming)
        {
            // Forwards to the tray only when the tray exists.
            if (sysTray != null) sysTray.SetTrayPausingState(lastStatusBeforeAction, bCurrentlyPausingResuming);
        }
        
        /// <summary>
        /// updates the main UI buttons state ( in case it is opened while we are handling the pausing action )
        /// </summary>
        /// <param name="lastStatusBeforeAction">specifies the last status before attempting an action</param>
        /// <param name="bCurrentlyPausingResuming">specifies whether we are in the middle of a pause / resume execution</param>
        public static void SetUIPausingState(BackupManagerStatus lastStatusBeforeAction, bool bCurrentlyPausingResuming)
        {
            // Only a visible dashboard gets the pausing state; a hidden or missing one is skipped.
            if (_MainUI != null && _MainUI.Visible)
            {
                _MainUI.SetUIPausingState(lastStatusBeforeAction, bCurrentlyPausingResuming);
            }
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Returns true only when a "Delay" command-line value is present, the code is not one of
        /// the three ongoing-activity codes, the app is not a deployment and the app mode is
        /// AppModeNormal. For example, BACKUP_ONGOING with Delay set still returns false.
        /// </summary>
        private static bool IsShowToast(DalvoniaErrorCodes code)
        {
            if (_CommandLine["Delay"] == null) return false;
            if ((code == DalvoniaErrorCodes.BACKUP_ONGOING) || (code == DalvoniaErrorCodes.RESTORE_ONGOING) || (code == DalvoniaErrorCodes.NIGHTLY_SESSION_DETECTED)) return false;
            if (IsDeployment()) return false;
            return (_appMode == AppMode.AppModeNormal) ;
        }

        #endregion

        /// <summary>
        /// Returns false when no deployment configuration is loaded.
        /// </summary>
        public static bool IsDeploymentPasswordRequired()
        {
            return DeploymentConfiguration != null && DeploymentConfiguration.RequireUserPassword;
        }

        /// <summary>
        /// Counts as a deployment only when the monitor setting equals the string "1". Any other
        /// value, a missing value, or an exception from reading or casting the setting gives false.
        /// </summary>
        public static bool IsDeployment()
        {
            var isDeployment = false;
            
            try
            {
                isDeployment = (string)_settingsObj.GetValue("AppConfig:ADDeployment", Settings.SettingsType.ETYPE_MONITOR) == "1";
            }
            catch (Exception)
            {
             
            }

            return isDeployment;
        }

    }
}
