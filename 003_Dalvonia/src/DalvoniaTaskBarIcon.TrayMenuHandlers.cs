using System;
using System.Reflection;
using System.Threading;
using WX;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia
{
    /// <summary>
    /// The handlers the older tray binds and no other piece writes. Each does, through this
    /// class's own members, what the handler of the same name in SysTrayApp does (SitchCPUModes
    /// what SwitchCPUModes does, WX_StopAnimationTimer what StopAnimationTimer does).
    /// </summary>
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        #region Members

        private static event ResetOnlineErrorDelegate _eventResetOnlineError;

        #endregion

        #region UI Thread

        private static bool InvokeRequired
        {
            get
            {
                return Thread.CurrentThread.ManagedThreadId != s_GUICreationThreadID;
            }
        }

        /// <summary>
        /// Queues the named method of this class to run on the UI thread and returns at once;
        /// OnUIContextEventReceived runs it. Nothing is queued after exit is hit.
        /// </summary>
        private static void Invoke(string sMethod, params object[] args)
        {
            if (sbExitWasHit)
                return;
            UpdateTaskbarIconUIEvent<string> evt = new UpdateTaskbarIconUIEvent<string>(sMethod, args);
            ((WX.EvtHandler)WX.App.TheApp).AddPendingEvent(evt);
        }

        /// <summary>
        /// Runs a method queued by Invoke. Instance methods run on the tray Program created.
        /// Exceptions are logged, so a failing call never ends the event loop.
        /// </summary>
        private static void OnUIContextEventReceived(object sender, WX.Event evt)
        {
            UpdateTaskbarIconUIEvent<string> updateEvt = evt as UpdateTaskbarIconUIEvent<string>;
            if (updateEvt == null || sbExitWasHit)
                return;
            try
            {
                MethodInfo method = typeof(DalvoniaTaskBarIcon).GetMethod(updateEvt.Key, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (method == null)
                    return;
                object[] args = method.GetParameters().Length == 0 ? null : updateEvt.AssocieatedData as object[];
                method.Invoke(method.IsStatic ? null : Program.sysTray, args);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed running UI call " + updateEvt.Key, ex);
            }
        }

        #endregion

        #region Online Error

        public static void ResetOnlineErrorPublic()
        {
            if (_eventResetOnlineError != null)
                _eventResetOnlineError();
        }

        private static void ResetOnlineError()
        {
            LastOnlineError = DalvoniaErrorCodes.Success;
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.OnlineError = DalvoniaErrorCodes.Success;
            }
        }

        public static void SetOnlineError(DalvoniaErrorCodes code)
        {
            LastOnlineError = code;
        }

        /// <summary>
        /// One online error for both fronts.
        /// </summary>
        private static DalvoniaErrorCodes LastOnlineError
        {
            get
            {
                return DalvoniaGUI.LastOnlineError;
            }
            set
            {
                DalvoniaGUI.LastOnlineError = value;
            }
        }

        #endregion

        #region Update

        private static void UpdateDownloadComplete(string sCachePath)
        {
            if (!string.IsNullOrEmpty(sCachePath))
                Invoke("ShowUpdateUI", new object[] { sCachePath });
        }

        private static void ShowUpdateUI(string sUpdatePath)
        {
            if (m_dlgUpdate != null)
            {
                m_dlgUpdate.Raise();
                return;
            }
            m_dlgUpdate = new Forms.UpdateDialog(null, sUpdatePath, string.Empty);
            m_dlgUpdate.ShowModal();
            m_dlgUpdate = null;
        }

        #endregion

        #region Tray Menu Handlers

        private void OnOpenDalvoniaSite(object sender, WX.Event e)
        {
            LinkBuilder.GetInstance().GoLinkId(317, "");
        }

        private void OnShowPendingFiles(object sender, WX.Event e)
        {
            if (!AllowAccess(false, true))
                return;
            DalvoniaGUI.ShowPendingFilesPublic(true);
        }

        private void OnBuyMoreSpace(object sender, WX.Event e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }

        private void OnOpenRestore(object sender, WX.Event e)
        {
            StartRestore(false, false, false, true, "");
        }

        private void OnOpenSearch(object sender, WX.Event e)
        {
            LinkBuilder.GetInstance().GoLinkId(304, "");
        }

        private void OnHelp(object sender, WX.Event e)
        {
            LinkBuilder.GetInstance().GoLinkId(302, "");
        }

        private void OnAbout(object sender, WX.Event e)
        {
            if (_AboutForm != null && _AboutForm.Visible)
            {
                _AboutForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                _AboutForm.Focus();
            }
            else
            {
                _AboutForm = new Forms.About();
                _AboutForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _AboutForm.Show();
            }
        }

        /// <summary>
        /// The ERROR status only resumes. Other statuses resume and then start a run; WATCHING is
        /// aborted and started with no scan. A manual run clears a connection error.
        /// </summary>
        private void OnRunNow(object sender, WX.Event e)
        {
            if (!AllowAccess(false, true) || oBackupManager == null)
                return;

            if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ERROR)
            {
                oBackupManager.vResumeBackup();
                return;
            }

            oBackupManager.vResumeBackup();
            if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.WATCHING)
            {
                oBackupManager.vAbortbackup(false);
                oBackupManager.vStartBackup(ScanType.StartNoScan, true);
            }
            else
            {
                oBackupManager.vStartBackupNow();
            }

            if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE || _lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED || LastOnlineError == DalvoniaErrorCodes.NETWORK_ERROR)
            {
                ResetOnlineErrorPublic();
            }
        }

        /// <summary>
        /// Pause or resume runs on its own thread so the menu does not block. Program calls it on
        /// sleep and wake with no sender; that call skips the access check.
        /// </summary>
        public static void OnPauseResume(object sender, WX.Event e)
        {
            if (sender != null && !AllowAccess(false, true))
                return;

            Thread thPR = new Thread(new ThreadStart(delegate { PauseResumeBackup(); }));
            thPR.Start();
        }

        private static void PauseResumeBackup()
        {
            if (oBackupManager == null)
                return;

            if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED)
                oBackupManager.vResumeBackup();
            else
                oBackupManager.vPauseBackup();
        }

        private void SitchCPUModes(object sender, WX.Event e)
        {
            if (!AllowAccess(false, true))
                return;

            if (oBackupManager != null)
            {
                oBackupManager.vChangeCPUMode(true);
            }
        }

        private void GetUserFlagsOnce(object sender, WX.Event e)
        {
            DalvoniaGUI.GetUserFlags(true, true);
        }

        /// <summary>
        /// An installer already on disk is offered at once; otherwise the flags are fetched, and
        /// an update flag starts the download.
        /// </summary>
        private void CheckUpdate(object sender, WX.Event e)
        {
            DalvoniaGUI.SetUpdateFlag(true);

            if (_UpdateManager != null && _UpdateManager.IsNewUpdateAvailableOffline() == Forms.Update.UpdateManager.UpdateResult.UpdateAvailableOffline)
            {
                string sFile = _UpdateManager.GetUpdateOfflinePath();
                if (!string.IsNullOrEmpty(sFile))
                {
                    UpdateDownloadComplete(sFile);
                    return;
                }
            }
            DalvoniaGUI.GetUserFlags(true);
        }

        /// <summary>
        /// Closes the dashboard, dumps the pending files, stops the overlay and the report threads
        /// and ends the process. Unless the shutdown is forced, the passcode check can stop it.
        /// </summary>
        public void OnExit(object sender, WX.Event e)
        {
            if (!IsForceShutdown && !AllowAccess(false, true))
                return;

            sbExitWasHit = true;
            try
            {
                Close();
            }
            catch (Exception)
            {
            }

            if (oBackupManager != null)
            {
                oBackupManager.DumpPendingFiles();
                oBackupManager.vStopOvelrayEngine();
            }
            if (_reportManager != null)
                _reportManager.StopReportThreads();

            Environment.Exit(0);
        }

        #endregion

        #region Tray Icon States

        private void StartAnimationTimer(object sender, EventArgs e)
        {
            try
            {
                if (_AnimationTimer == null)
                {
                    _AnimationTimer = new System.Timers.Timer(100);
                    _AnimationTimer.Elapsed += new System.Timers.ElapsedEventHandler(AnimationTimer);
                }
                _AnimationTimer.Enabled = true;
            }
            catch { }
        }

        private void StartAnimationTimer(object sender, WX.Event e)
        {
            StartAnimationTimer(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Moves to the next frame every 100 ms and wraps back to the first after the last.
        /// </summary>
        private void AnimationTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (_aAnimateIcons != null && _aAnimateIcons.Length > 0)
                {
                    if (nIconCounter > _aAnimateIcons.Length - 1)
                        nIconCounter = 0;
                    SetIcon(_aAnimateIcons[nIconCounter]);
                    nIconCounter++;
                }
            }
            catch { }
        }

        /// <summary>
        /// The normal icon is restored only when the animation was running, so a state icon set
        /// later is not overwritten.
        /// </summary>
        private void StopAnimationTimer(object sender, EventArgs e)
        {
            try
            {
                if (_AnimationTimer != null && _AnimationTimer.Enabled)
                {
                    _AnimationTimer.Enabled = false;
                    SetIcon(_NormalIcon);
                }
            }
            catch { }
        }

        private void WX_StopAnimationTimer(object sender, WX.Event e)
        {
            StopAnimationTimer(sender, EventArgs.Empty);
        }

        private void SetStateIcon(WX.Icon icon)
        {
            if (bFormClosing)
                return;
            try
            {
                StopAnimationTimer(this, EventArgs.Empty);
                if (Icon != icon)
                    SetIcon(icon);
            }
            catch { }
        }

        private void SetNormalState()
        {
            SetStateIcon(_NormalIcon);
        }

        private void SetPauseState()
        {
            SetStateIcon(_PauseIcon);
        }

        private void SetSuccessState()
        {
            SetStateIcon(_SuccessIcon);
        }

        private void SetWarningState()
        {
            SetStateIcon(_WarningIcon);
        }

        private void NormalStateHandler(object sender, WX.Event e)
        {
            SetNormalState();
        }

        private void SuccessStateHandler(object sender, WX.Event e)
        {
            SetSuccessState();
        }

        private void WarningIconHandler(object sender, WX.Event e)
        {
            SetWarningState();
        }

        /// <summary>
        /// Test item: shows the error dialog as an expired account would.
        /// </summary>
        private void SimulateHandler(object sender, WX.Event e)
        {
            ShowErrorDialog(ErrorType.AccountExpired);
        }

        #endregion
    }
}
