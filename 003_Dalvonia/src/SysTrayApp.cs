/*
 * Runs the hidden form behind the backup client's notification-area icon: it owns the icon, its
 * context menu and balloons, and turns the shared backup status held in DalvoniaGUI into tooltip
 * text and icon images. The backup manager's callbacks (OnBackupProgress, OnBackupError,
 * oBackupManager__actionComplete) write DalvoniaGUI._lastBackupStatus under DalvoniaGUI's status
 * lock. A status thread started by the constructor reads that record every 1.5 s and rebuilds the
 * tooltip and icon, and also drives game mode, the CES notification, the scheduled-run exit and
 * the space check. InitTrayIcon creates the NotifyIcon after construction, and the menu is rebuilt
 * each time it opens. Every exit path, whether from the menu, session end, WndProc or a finished
 * scheduled run, goes through OnExit, which marshals to the UI thread, may ask the user, writes
 * marker files and ends the process through SysTrayApp_FormClosing, Application.Exit and
 * Environment.Exit.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.DeltaManagers;
using Dalvonia.Forms;
using Dalvonia.Migrator;
using Dalvonia.OnlineHandler;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using Timer = System.Timers.Timer;
using Platforms;

namespace Dalvonia
{
    /// <summary>
    /// The form is kept invisible (zero opacity, no taskbar button, far off-screen). It exists to
    /// own a window handle, which Invoke and BeginInvoke marshalling from worker threads needs and
    /// through which WndProc receives power, device, copy-data and session messages.
    /// </summary>
    public class SysTrayApp : Form
    {

        #region Win32
        
        /// <summary>
        /// IntPtr overload of the Win32 call, used by OnAbout to bring an About window that is
        /// already open to the front.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// HandleRef overload, used by ShowMenu. A HandleRef keeps the wrapped menu strip object
        /// reachable until the native call returns, so the handle cannot be released in the middle
        /// of the call.
        /// </summary>
        public static class Win32
        {
            [DllImport("user32.dll", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
            public static extern bool SetForegroundWindow(HandleRef hWnd);
        }

        /// <summary>
        /// Standard Win32 message ids for the session-end query and the session-end notice. WndProc
        /// answers the query with 1, and on the notice it runs the same forced-exit path as
        /// OnSessionEnding.
        /// </summary>
        private const int WM_QUERYENDSESSION = 17;
        private const int WM_ENDSESSION = 22;
        /// <summary>
        /// WM_POWERBROADCAST id. The PBT_ constants that follow are the wParam codes WndProc
        /// switches on. Only suspend, power-status change, automatic resume and the OEM event lead
        /// to any action there.
        /// </summary>
        private const int WM_POWERBROADCAST = 536;
        private const int PBT_APMQUERYSUSPEND = 0;
        private const int PBT_APMRESUMESUSPEND = 7;
        private const int PBT_APMQUERYSTANDBY = 1;
        private const int PBT_APMQUERYSUSPENDFAILED = 2;
        private const int PBT_APMQUERYSTANDBYFAILED = 3;
        private const int PBT_APMSUSPEND = 4;
        private const int PBT_APMSTANDBY = 5;
        private const int PBT_APMRESUMECRITICAL = 6;
        private const int PBT_APMRESUMESTANDBY = 8;
        private const int PBTF_APMRESUMEFROMFAILURE = 1;
        private const int PBT_APMBATTERYLOW = 9;
        private const int PBT_APMPOWERSTATUSCHANGE = 10;
        private const int PBT_APMOEMEVENT = 11;
        private const int PBT_APMRESUMEAUTOMATIC = 18;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DBT_DEVTYP_HANDLE = 6;
        private const int BROADCAST_QUERY_DENY = 1112363332;
        /// <summary>
        /// WM_DEVICECHANGE id. WndProc passes the whole message to the backup manager's
        /// vHandleDeviceChanged and does not read its event codes itself.
        /// </summary>
        private const int WM_DEVICECHANGE = 537;
        private const int DBT_DEVICEARRIVAL = 32768;
        private const int DBT_DEVICEQUERYREMOVE = 32769;
        private const int DBT_DEVICEREMOVECOMPLETE = 32772;
        private const int DBT_DEVTYP_VOLUME = 2;
        
        #endregion

        #region Members

        /// <summary>
        /// Static manual-reset event, created unsignalled and set once in SysTrayApp_FormClosing.
        /// Because it is manual-reset it stays signalled afterwards, so every later IsShutdown poll
        /// returns true.
        /// </summary>
        static ManualResetEvent _ShutdownEvent = new ManualResetEvent(false);

        /// <summary>
        /// Cached settings object. The menu, the CES logic, the game-mode check and the quota reads
        /// all go through it.
        /// </summary>
        private Settings _settingsObj = Settings.GetInstance();
        
        /// <summary>
        /// Error code that ErrorTimerElapsed writes back into the shared status while a backup is
        /// active. It falls back to Success, and the timer is disabled, as soon as the manager
        /// reports IDLE.
        /// </summary>
        private static DalvoniaErrorCodes _TempError = DalvoniaErrorCodes.Success;
        private NotifyIcon trayIcon;
        private ContextMenuStrip trayMenu;
        /// <summary>
        /// Set to true only when the placeholder menu is built, that is, when the pause item is
        /// shown disabled.
        /// </summary>
        private Boolean bStop = true;
        private bool _bTest = false;
        /// <summary>
        /// Held for each tooltip and icon rebuild in the status loop, so one pass finishes its text
        /// and icon choice before the next one starts.
        /// </summary>
        private Object UIStatusLock = new Object();
        /// <summary>
        /// This is DalvoniaGUI's own lock object, not a copy of it. Code in this class and in
        /// DalvoniaGUI therefore serialize every read-modify-write of _lastBackupStatus on the same
        /// monitor.
        /// </summary>
        private Object _BackupStatusLock = DalvoniaGUI._BackupStatusLock;
        /// <summary>
        /// Time of the last disk-full balloon. It starts at tick zero, so no balloon counts as
        /// recent at startup.
        /// </summary>
        DateTime _lastBallonShowed = new DateTime(0);
        /// <summary>
        /// System.Timers.Timer can raise Elapsed on several thread-pool threads at once. This lock
        /// keeps two trial checks from showing two toasts at the same time.
        /// </summary>
        private object _trialCheckLock = new object();

        /// <summary>
        /// Menu items are created anew on every opening. These fields hold the latest instances so
        /// later code can enable or disable them.
        /// </summary>
        private ToolStripItem Itemstop_Start;
        private ToolStripItem itemTurbo_Smart;
        private ToolStripItem _getUserFlags;

        private bool bBackupStarted = false;
        /// <summary>
        /// Whether the icon may be shown in this session, read from DalvoniaGUI.IsInteractive().
        /// Every icon setter reapplies it, so an icon change never unhides the icon in a
        /// non-interactive session. OnExit also uses it to decide whether Close() is called first.
        /// </summary>
        private bool _makevisible = false;


        /// <summary>
        /// Index of the next animation frame. It is static, so it survives across timer instances,
        /// and AnimationTimer wraps it to zero after the last frame.
        /// </summary>
        private static int nIconCounter = 0;

        /// <summary>
        /// The four state icons and the animation frames are all loaded once by InitTrayIcons and
        /// only reassigned to the NotifyIcon afterwards.
        /// </summary>
        private Icon _NormalIcon;

        private Icon _WarningIcon;

        private Icon _SuccessIcon;

        private Icon _PauseIcon;

        /// <summary>
        /// The single About window. OnAbout reuses it while it is visible and creates a new one
        /// otherwise.
        /// </summary>
        private Dalvonia.Forms.About _AboutForm = null;

        /// <summary>
        /// Animation frames: 11 distinct images normally, or 12 copies of the normal icon when a
        /// branded build has no forced animation, so that the "animation" shows a still image.
        /// </summary>
        private Icon[] _aAnimateIcons;
        private static System.Timers.Timer _AnimationTimer;
        /// <summary>
        /// One-shot delay for single clicks. A left click starts it, and the menu opens only if no
        /// second click or double-click stops it within the system double-click time.
        /// </summary>
        private static System.Timers.Timer _ClickTimer;
        private static System.Timers.Timer _BatteryStatusTimer;
        /// <summary>
        /// One-minute one-shot timer. StartStateResetTimer replaces it, and when it elapses it
        /// calls BackupCommClient.ResetState once.
        /// </summary>
        private static System.Timers.Timer _resetStateCheckTimer;
        /// <summary>
        /// Runs UpdateStatusData's endless loop. SysTrayApp_FormClosing aborts it, and that abort
        /// is the only way the loop ends.
        /// </summary>
        private static Thread _StatusUpdateThread;

        private static Thread _logCleanerThread;

        /// <summary>
        /// ErrorTimerElapsed disables this timer once the backup manager is idle, which ends the
        /// replay of _TempError.
        /// </summary>
        private static System.Timers.Timer _SetErrorTimer;

        /// <summary>
        /// Created lazily by the status loop when the account is a trial. It fires every 15 minutes
        /// to check whether the trial reminder should be shown.
        /// </summary>
        private static System.Timers.Timer _CheckTrialExpired;

        /// <summary>
        /// Created in OnLoad only for a scheduled start. Five minutes after load it arms
        /// bIsCheckForBackupEnd and then stops itself.
        /// </summary>
        private static System.Timers.Timer _BackupEndCheckTimer;
        /// <summary>
        /// Starts at MinValue, so the first pass of the status loop always counts as "a minute has
        /// passed" and reloads the activation state.
        /// </summary>
        DateTime LastStateCheck = DateTime.MinValue;
        private static Settings _Zoolzsettings = Settings.GetInstance();
        /// <summary>
        /// Once armed, the status loop exits the application as soon as a scheduled run reports a
        /// completed, fully protected state with no pending files.
        /// </summary>
        private bool bIsCheckForBackupEnd;
        /// <summary>
        /// WndProc takes this lock around all of its work, so messages handled on the UI thread and
        /// any re-entrant calls run one at a time.
        /// </summary>
        private static Object _wndProcLock = new Object();
        private System.Timers.Timer _deploymentCheckTimer;
        /// <summary>
        /// Guards against creating more than one CES notification timer. It is set when the timer
        /// starts and cleared by the timer's Elapsed handler.
        /// </summary>
        private bool _bCESNotificationTimerInit = false;
        private System.Timers.Timer _CESNotificationTimer;
        /// <summary>
        /// Set by the CES timer after 60 s. The status loop uses it once to show the completion
        /// dialog and then clears it.
        /// </summary>
        bool _bCESTimerDone = false;
        /// <summary>
        /// Set at the very start of SysTrayApp_FormClosing. The icon setters and StartAnimation
        /// return early once it is set, so no queued icon change reaches a tray icon that has been
        /// disposed.
        /// </summary>
        private bool bFormClosing;
        /// <summary>
        /// True only when the user exited through the menu. The server-mode run-marker code in
        /// FormClosing, OnSessionEnding and WM_ENDSESSION skips the marker when it is set.
        /// </summary>
        private bool _bIsUserExit;
        /// <summary>
        /// Copied from OnExit's KillOverlay argument. FormClosing stops the overlay engine only
        /// when it is true.
        /// </summary>
        private bool _killOverlay;
        /// <summary>
        /// True while a pause or resume worker is running. OnPauseResume ignores clicks while it is
        /// set, so two workers never issue opposite commands at once.
        /// </summary>
        private bool bPausingResuming;
        /// <summary>
        /// Serializes the PauseResumeBackup workers. It is always taken before
        /// _pauseResumeStateLock, never after it.
        /// </summary>
        private readonly object _pauseResumeLock = new object();
        /// <summary>
        /// Set when a pause or resume starts. It stays set until the menu sees that the manager's
        /// status has moved away from _lastStatusBeforeChange, and while it is set the menu shows a
        /// disabled "pausing…" or "resuming…" item.
        /// </summary>
        private bool _bPauseResumeChange;
        /// <summary>
        /// Guards bPausingResuming, _bPauseResumeChange and _lastStatusBeforeChange together, so
        /// the menu reads a consistent snapshot of all three.
        /// </summary>
        private readonly object _pauseResumeStateLock = new object();
        private BackupManagerStatus _lastStatusBeforeChange;
        #endregion

        #region Enums and Events

        /// <summary>
        /// Command ids carried by DalvoniaTrayCommandEventArgs. OnExcuteMenuCommand acts only on
        /// OpenDashboard and ignores the rest. None is the default value.
        /// </summary>
        public enum MenuCommands
        {
            OpenDashboard,
            OpenSite,
            BuyStorage,
            RunNow,
            PauseResume,
            TurboSmart,
            Search,
            Restore,
            Synchronize,
            Update,
            About,
            Help,
            Exit,
            None
        }
        
        /// <summary>
        /// Event argument for a tray command. A new instance starts at None, so a handler that
        /// receives an unset command does nothing.
        /// </summary>
        public class DalvoniaTrayCommandEventArgs : EventArgs
        {
            public DalvoniaTrayCommandEventArgs()
            {
                Command = MenuCommands.None;
            }
            public MenuCommands Command { get; set; }
        }

        /// <summary>
        /// Signatures used to marshal handlers onto the UI thread with Invoke or BeginInvoke. Each
        /// matches the method it re-enters.
        /// </summary>
        private delegate void TrayClickHandlerDelegate(object sender, EventArgs e);
        private delegate void ShowMenuDelegate(object sender, EventArgs e);
        public delegate void OpenDashboardDelegate(Dalvonia.Forms.MainSmall.ViewModes mode);
        private delegate void OpenDashDelegate(object sender, EventArgs e);
        private delegate void OpenDashExtDelegate(Dalvonia.Forms.MainSmall.ViewModes mode);
        public event OpenDashboardDelegate eventOpenDashboard;
        private delegate void OpenToastDelegate(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars);
        public delegate void ShowNonBlockingErrorMessageDelegate(string message, int LinkID, string LinkText);
        private delegate void OnExitDelegate(bool KillOverlay = false, bool manualExit = false);
        /// <summary>
        /// Created the first time OnExit has to marshal and then reused for later calls.
        /// </summary>
        private OnExitDelegate _delOnExit;
        #endregion

        /// <summary>
        /// Shows the tray's balloon from the UI thread: under mono the balloon is a window of the
        /// thread that shows it, and a worker thread neither draws nor closes it.
        /// </summary>
        private void ShowBalloonTip(int nTimeout, string sTitle, string sText, ToolTipIcon icon)
        {
            // BeginInvoke queues the call and returns at once, so a worker thread is not held up
            // by the UI thread. The queued lambda re-enters this method on the UI thread, where
            // the check is false and the balloon is shown.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ShowBalloonTip(nTimeout, sTitle, sText, icon)));
                return;
            }
            trayIcon.ShowBalloonTip(nTimeout, sTitle, sText, icon);
        }

        /// <summary>
        /// Shows a 30-second balloon with the sync result, using the Info icon on success and the
        /// Warning icon on failure.
        /// </summary>
        public void ShowSyncCompleteBalloon(bool isSuccess)
        {
            string sMessage = GHelper.GetResourceString(isSuccess ? "IDS_SYNC_SUCCESS" : "IDS_SYNC_FAILED");
            ShowBalloonTip(30000, GHelper.GetResourceString("APP_TITLE"), sMessage, isSuccess ? ToolTipIcon.Info : ToolTipIcon.Warning);
        }

        /// <summary>
        /// Subscribed to SystemEvents.SessionEnding in the constructor, and mirrors WM_ENDSESSION
        /// in WndProc. In server mode, with interval backups off, no manual exit and an idle
        /// manager, it leaves the server run-marker file in place. It then stops the overlay
        /// engine, removes the exit marker and exits with IsForceShutdown set.
        /// </summary>
        private void OnSessionEnding( object sender, SessionEndingEventArgs e )
        {
            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile($"Session Ending received: {e.Reason}");
            //Server Mode
            if ( Settings.GetInstance().IsServerMode() && !Settings.GetInstance()._Configurations.EnableBackupInterval
                && !_bIsUserExit && DalvoniaGUI.oBackupManager != null && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.IDLE ) {
                try {
                    // The marker is created empty and closed at once, since only its existence is
                    // checked. Any failure is swallowed so that logoff continues.
                    String sMarkRunFile = Settings.GetInstance().GetServerRunFile();
                    if ( !ZetaLongPaths.ZlpIOHelper.FileExists( sMarkRunFile ) ) {
                        FileStream fileMarker = ( new ZetaLongPaths.ZlpFileInfo( sMarkRunFile ) ).OpenCreate();
                        if ( fileMarker != null )
                            fileMarker.Close();
                    }
                } catch ( System.Exception ) { }
            }
            if ( DalvoniaGUI.oBackupManager != null )
                DalvoniaGUI.oBackupManager.vStopOvelrayEngine();

            // The exit marker is removed here. The OnExit call below passes manualExit as false,
            // so it does not create the marker again.
            DalvoniaGUI.RemoveExitMarker();

            // IsForceShutdown makes OnExit skip the access check and the exit-confirmation dialog,
            // so a logoff is never held up waiting for the user.
            DalvoniaGUI.IsForceShutdown = true;
            OnExit(true);
        }

        /// <summary>
        /// Only the hot-storage-full and cold-storage-full codes produce a balloon. Any other code
        /// returns without showing anything. The hot-storage message is formatted with one of two
        /// storage names, depending on IsIntelli().
        /// </summary>
        public void ShowLowSpaceErrorBalloon(DalvoniaErrorCodes code)
        {
            string sMessage;
            switch(code)
            {
                case DalvoniaErrorCodes.ERR_MSG_HOT_STORAGE_IS_FULL:
                    sMessage = string.Format(
                        GHelper.GetResourceString("IDS_WAR_LOW_INSTANT_SPACE"), 
                        Settings.GetInstance().IsIntelli() ? 
                        GHelper.GetResourceString("HOT_STORAGE") : 
                        GHelper.GetResourceString("INSTANT_STORAGE"));    
                break;
                case DalvoniaErrorCodes.ERR_MSG_COLD_STORAGE_IS_FULL:
                    sMessage = GHelper.GetResourceString("IDS_WAR_LOW_COLD_SPACE");
                break;
                default:
                    return;    
            }
            // An empty resource string produces no balloon at all, not an empty one.
            if(string.IsNullOrEmpty(sMessage))
                return;
            
            // In edition mode 0 a click on the balloon opens the buy-space link. Removing the
            // handler before adding it keeps exactly one subscription, because removing a handler
            // that was never added does nothing and delegates for the same target and method
            // compare equal.
            if(System.Convert.ToInt32(_settingsObj.GetValue("AppConfig:EditionMode", Settings.SettingsType.DEFAULT).ToString()) == 0)
            {
                trayIcon.BalloonTipClicked -= new System.EventHandler(notifyIcon_BalloonTipClicked);
                trayIcon.BalloonTipClicked += new System.EventHandler(notifyIcon_BalloonTipClicked);
            }

            ShowBalloonTip(30000, GHelper.GetResourceString("APP_TITLE"), sMessage, ToolTipIcon.Warning);
        }

        /// <summary>
        /// Unsubscribes itself before opening link 301, so a later balloon on another subject does
        /// not open the buy-space link when clicked.
        /// </summary>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            LinkBuilder linkObj = LinkBuilder.GetInstance();
            trayIcon.BalloonTipClicked -= new System.EventHandler(notifyIcon_BalloonTipClicked);
            linkObj.GoLinkId(301, "");
        }

        /// <summary>
        /// Both click handlers are cleared first. The dashboard handler is added back only when the
        /// message is exactly the not-configured text. The balloon stays for 5 s, and an empty
        /// message becomes the "protecting" text. Afterwards the activation state is reloaded
        /// unless it is NEW.
        /// </summary>
        public void ShowRunningBalloon(string sMessage = "")
        {
            try
            {
                trayIcon.BalloonTipClicked -= new System.EventHandler(notifyIcon_BalloonTipClicked);
                trayIcon.BalloonTipClicked -= new EventHandler(OnOpenDashboard);
                if(!string.IsNullOrEmpty(sMessage)&&sMessage.Equals(GHelper.GetResourceString("IDS_POP_NOT_CONFIGURED")))
                    trayIcon.BalloonTipClicked += new EventHandler(OnOpenDashboard);

                 ShowBalloonTip(5000, GHelper.GetResourceString("APP_TITLE"), string.IsNullOrEmpty(sMessage) ? GHelper.GetResourceString("IDS_TEXT_PROTECTING"):  sMessage, ToolTipIcon.Info);

            }
            catch { }

            if ( _Zoolzsettings._State != Settings.ActivationState.NEW )
                _Zoolzsettings.LoadState();
        }

        /// <summary>
        /// Shows a 25-second balloon. A click on it opens link 301 unless the title is empty or is
        /// the not-configured-new title. Exceptions are swallowed, so a tray icon that has not been
        /// created yet does not fail the caller.
        /// </summary>
        public void ShowToastBalloon(string sTitle = "", string sMessage ="", ToolTipIcon toolTipIcon = ToolTipIcon.Info)
        {
            try
            {
                trayIcon.BalloonTipClicked -= new System.EventHandler(notifyIcon_BalloonTipClicked);
                if(!string.IsNullOrEmpty(sTitle)&&!sTitle.Equals(GHelper.GetResourceString("IDS_BACKUP_NOT_CONFIGURED_NEW")))
                    trayIcon.BalloonTipClicked += new System.EventHandler(notifyIcon_BalloonTipClicked);
                ShowBalloonTip(25000, sTitle, sMessage, toolTipIcon);
            }
            catch { }
        }
        /// <summary>
        /// Shows a modal message box with an OK button, not a tray balloon, so the calling thread
        /// waits until the user dismisses it.
        /// </summary>
        public void ShowCongratsBalloon()
        {
            GHelper.GMessageBox(GHelper.GetResourceString("IDS_PREMIUM_CONGRATS_TT"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        ~SysTrayApp()
        {
            
        }
        /// <summary>
        /// Sets the hidden form's window title from the settings value. The form is never visible,
        /// so only code that looks windows up by title sees this text.
        /// </summary>
        public void SetWindowName()
        {
            this.Text = Settings.GetInstance().APP_WINDOW_NAME;
        }
        /// <summary>
        /// Hides the form and creates the click timer. On Windows machines that have a battery it
        /// starts the five-minute battery timer. It then starts the status and log-cleaning threads
        /// and subscribes to session-end events. An exception at any step is swallowed and skips
        /// every step after it.
        /// </summary>
        public SysTrayApp(bool bTesting = false)
        {
            try
            {
                this._bTest = bTesting;
                this.Name = GHelper.GetResourceString("APP_TITLE");
                this.ShowInTaskbar = false;
                this.Opacity = 0;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.Location = new Point(-20000, -20000);

                _ClickTimer = new Timer();
                // The single-click timer lasts one system double-click interval (for example 500
                // ms). A second click within that time cancels the menu, so a double-click only
                // opens the dashboard.
                _ClickTimer.Interval = SystemInformation.DoubleClickTime;
                _ClickTimer.Enabled = false;
                _ClickTimer.Elapsed += new ElapsedEventHandler(ClickTimeOut);

                // A timer that checks battery status every 5 minutes (mono has no power status: it throws there)
                if ( !Platforms.Platform.IsNixRunning() && System.Windows.Forms.SystemInformation.PowerStatus.BatteryChargeStatus != System.Windows.Forms.BatteryChargeStatus.NoSystemBattery )
                {
                    _BatteryStatusTimer = new System.Timers.Timer();
                    _BatteryStatusTimer.Interval = 300000;
                    _BatteryStatusTimer.Elapsed += new ElapsedEventHandler( _BatteryStatusTimer_Elapsed );
                    _BatteryStatusTimer.Start();
                }
                // Threads created like this are foreground threads, so they do not end with the
                // form. The status thread runs until SysTrayApp_FormClosing aborts it or
                // Environment.Exit ends the process.
                _StatusUpdateThread = new Thread(new ThreadStart(UpdateStatusData));
                _StatusUpdateThread.Start();

                _logCleanerThread = new Thread( new ThreadStart( CleanLogs ) );
                _logCleanerThread.Start( );

                // Session-end handling is wired here as well as in WndProc, so the exit path runs
                // whichever notification arrives first.
                SystemEvents.SessionEnding += OnSessionEnding;
            }
            catch ( Exception )
            {
                
            }
            
        }

        private void _BatteryStatusTimer_Elapsed( object sender, ElapsedEventArgs e )
        {
            CheckPowerState();
        }
        /// <summary>
        /// Creates the NotifyIcon and wires it: MouseUp goes to the delayed single-click handler
        /// and DoubleClick opens the dashboard. InitTrayIcons has to run before SetNormalState,
        /// because SetNormalState assigns _NormalIcon. The context menu is empty here and gets
        /// filled on each Opening. Visibility follows IsInteractive(), so the icon stays hidden in
        /// a non-interactive session.
        /// </summary>
        public void InitTrayIcon()
        {
            this.trayIcon = new NotifyIcon();

            this.trayIcon.Visible = DalvoniaGUI.IsInteractive( );
            trayIcon.Text = GHelper.GetResourceString("APP_TITLE");

            this.FormClosing += new FormClosingEventHandler(SysTrayApp_FormClosing);

            // MouseUp is used instead of Click so that the handler gets the button. Right clicks
            // are left to the ContextMenuStrip, which the NotifyIcon opens by itself.
            this.trayIcon.MouseUp += TrayClickHandler;

            this.trayIcon.DoubleClick += new EventHandler(OnOpenDashboard);

            InitTrayIcons( );
            SetNormalState( );

            this.trayMenu = new ContextMenuStrip();

            this.trayMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.trayMenu.ShowImageMargin = false;

            // The custom renderer draws the menu in the application's theme. The Tools submenu
            // gets its own renderer instance when it is built.
            this.trayMenu.Renderer = new CustomContextMenuRenderer();

            // The menu is rebuilt on every Opening, so labels such as the pending count, used
            // space and pause or resume always match the status at the moment the menu opens.
            this.trayMenu.Opening += new System.ComponentModel.CancelEventHandler(InitMenuEntries);

            this.trayIcon.ContextMenuStrip = trayMenu;

            _makevisible = DalvoniaGUI.IsInteractive( );
            this.trayIcon.Visible = _makevisible;
        }

        /// <summary>
        /// Re-reads IsInteractive() and applies it to the icon. The result is also stored in
        /// _makevisible, which every later state change reapplies. An exception, such as one raised
        /// before the icon exists, is swallowed.
        /// </summary>
        public void MakeIconVisible(bool visible)
        {
            try
            {
                _makevisible = DalvoniaGUI.IsInteractive();
                this.trayIcon.Visible = _makevisible;
            }
            catch { }
        }
        /// <summary>
        /// Runs once on its own thread at startup. It deletes week-old files from two folders: the
        /// configured LogsFolder and the Logs folder under the application directory. Failures are
        /// logged and never end the thread with an exception.
        /// </summary>
        private void CleanLogs( )
        {
            // An empty culture name gives the invariant culture, so date arithmetic and any
            // formatting on this thread do not depend on the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo( string.Empty );

            String sLogsDirectory;
            DateTime dtNow;
            DateTime dtToday;
            TimeSpan tsWeek;

            try
            {
                dtNow = DateTime.Now;
                // The cutoff is midnight of today, not the current time, so the result does not
                // depend on when in the day the cleaner runs.
                dtToday = dtNow.Date;

                tsWeek = new TimeSpan( 7, 0, 0, 0 );

                sLogsDirectory = Settings.GetInstance( )._DalvoniaPaths.LogsFolder;

                if ( !string.IsNullOrEmpty( sLogsDirectory ) )
                {
                    try
                    {
                        // Each file has its own try, so one locked or unreadable file does not
                        // stop the rest. Delete failures are logged, while failures reading a
                        // file's info are ignored.
                        foreach ( ZetaLongPaths.ZlpFileInfo oFile in ZetaLongPaths.ZlpIOHelper.GetFiles( sLogsDirectory, "*.*" ) )
                        {
                            try
                            {
                                // A file goes when its last write plus 7 days falls before today's
                                // midnight. A file written 8 days ago at noon gives yesterday
                                // noon, which is before midnight, so it is deleted. A file written
                                // 7 days ago at 09:00 gives today 09:00, which is not before
                                // midnight, so it is kept.
                                if ( new ZetaLongPaths.ZlpFileInfo(oFile).LastWriteTime + tsWeek < dtToday )
                                {
                                    try
                                    {
                                        ZetaLongPaths.ZlpIOHelper.DeleteFile( oFile.FullName );
                                    }
                                    catch ( Exception ex )
                                    {
                                        CoreStaticMembers.ologger.LogException( ex.Message, ex );
                                    }
                                }
                            }
                            catch ( Exception )
                            {

                            }
                        }
                    }
                    catch ( Exception ex )
                    {
                        CoreStaticMembers.ologger.LogException( "Failed cleaning logs folder" + sLogsDirectory, ex );
                    }
                }

                // The same rule is applied to the Logs folder beside the executable, which is
                // separate from the configured logs folder.
                sLogsDirectory = ZetaLongPaths.ZlpPathHelper.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                if ( !string.IsNullOrEmpty( sLogsDirectory ) )
                {                   
                    try
                    { 
                        foreach ( ZetaLongPaths.ZlpFileInfo oFile in ZetaLongPaths.ZlpIOHelper.GetFiles( sLogsDirectory, "*.*" ) )
                        {
                            try
                            {
                                if ( new ZetaLongPaths.ZlpFileInfo( oFile ).LastWriteTime + tsWeek < dtToday )
                                {
                                    try
                                    {
                                        ZetaLongPaths.ZlpIOHelper.DeleteFile( oFile.FullName );
                                    }
                                    catch ( Exception ex )
                                    {
                                        CoreStaticMembers.ologger.LogException( ex.Message, ex );
                                    }
                                }
                            }
                            catch ( Exception )
                            {

                            }
                        }
                    }
                    catch ( Exception ex )
                    {
                        CoreStaticMembers.ologger.LogException( "Failed cleaning logs folder: " + sLogsDirectory, ex ); 
                    }
                }
            }
            catch ( Exception ex )
            {
                if ( CoreStaticMembers.ologger != null )
                    CoreStaticMembers.ologger.LogException( "Failed cleaning logs", ex );
            }
        }
        /// <summary>
        /// Progress callback from the backup manager. It copies the current file, percentage, state
        /// and the xdelta, VSS and SQL flags into the shared status under the lock that the status
        /// loop also reads under.
        /// </summary>
        public void OnBackupProgress(DalvoniaSharedLib.BackupProgressInfo oProgressInfo)
        {
            lock ( _BackupStatusLock )
            {
                DalvoniaGUI._lastBackupStatus.FileName = oProgressInfo.sFullFileName;
                if ( !string.IsNullOrEmpty( DalvoniaGUI._lastBackupStatus.FileName ) )
                    DalvoniaGUI._lastBackupStatus.FileProgressPercentage = ( uint ) oProgressInfo.dFileProgressPercentage; 
                DalvoniaGUI._lastBackupStatus.ProgressState = oProgressInfo.enumProgressState;

                DalvoniaGUI._lastBackupStatus.IsXdeltaProgress = oProgressInfo.bIsXDeltaProgress;
                DalvoniaGUI._lastBackupStatus.IsVSSProgress = oProgressInfo.bIsVssProgress;
                DalvoniaGUI._lastBackupStatus.ISSQLBackupProgress = oProgressInfo.bIsSQLBackupProgress;

                // Any progress report clears a pending network or connection-type online error, so
                // once work moves forward the tray leaves its error display on the next pass.
                if ( DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.NETWORK_ERROR || DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE
                    || DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED )
                {
                    DalvoniaGUI.ResetOnlineErrorPublic( );
                }
            }
        }

        /// <summary>
        /// Error callback from the backup manager. A disk-full error without CES aborts the backup
        /// and the SQL backup, restarts the SQL backup, shows a 5-second balloon naming the cache
        /// drive and returns without recording the error. Every other error is recorded in the
        /// shared status, where the status loop picks it up. Some errors also abort the running
        /// backup.
        /// </summary>
        public void OnBackupError(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            #region LogDump

            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Error Returned: " + errorCode.ToString());
            
            #endregion

            //Out Of Disk Space
            if(errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.ERR_MSG_NOT_ENOUGH_DISKSPACE)
            {
                string sMessage = string.Empty;

                #region CESEnabled
                // With CES enabled, the disk-full message is only built from the CES drive. It is
                // not shown, and the code goes on to the general error handling below.
                if(_settingsObj._DalvoniaCESConfig.CESEnabled)
                {
                    // The DRIVELETTER placeholder in the resource text is replaced by the root of
                    // the CES drive path, followed by a directory separator.
                    sMessage = GHelper.GetResourceString("IDS_TEXT_DISKFULL").Replace("DRIVELETTER", ZetaLongPaths.ZlpPathHelper.GetPathRoot(_settingsObj._DalvoniaCESConfig.CESDrive) + Path.DirectorySeparatorChar);
                }
                #endregion
                else
                {
                    //Abort current backup progress
                    DalvoniaGUI.oBackupManager.vAbortbackup(true);
                    DalvoniaGUI.oBackupManager.vAbortSQLbackup(true);
                    DalvoniaGUI.oBackupManager.vStartSQLBackup();
                    // Recording the time here marks when the last disk-full balloon was shown.
                    _lastBallonShowed = DateTime.Now;
                    //Show warning message
                    sMessage = GHelper.GetResourceString("IDS_TEXT_DISKFULL").Replace("DRIVELETTER", ZetaLongPaths.ZlpPathHelper.GetPathRoot(_settingsObj._DalvoniaPaths.BackupCacheDirectory) + Path.DirectorySeparatorChar);
                    ShowBalloonTip(5000, GHelper.GetResourceString("IDS_TITLE_DISKFULL"), sMessage, ToolTipIcon.Warning);

                    return;
                }
            }

            // A cold connection-type error, or a network error already held by DalvoniaGUI, is
            // only recorded. No backup is aborted, and the error clears later when progress
            // resumes or Run Now is used.
            if ( errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED || DalvoniaGUI.LastOnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.NETWORK_ERROR )
            {
                lock ( _BackupStatusLock )
                {
                    DalvoniaGUI._lastBackupStatus.OnlineError = errorCode;
                }
            }
            else
            {
                CoreStaticMembers.ologger.LogError( "Online error detected: " + errorCode);
                // Stop the backup in case of an online error
                if ( errorCode != DalvoniaSharedLib.DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE )
                {
                    CoreStaticMembers.ologger.LogError( "Aborting backup due to error: " + errorCode );
                    DalvoniaGUI.oBackupManager.vAbortbackup( true );
                    DalvoniaGUI.oBackupManager.vAbortSQLbackup( true );
                    DalvoniaGUI.oBackupManager.vStartSQLBackup();
                }

                lock ( _BackupStatusLock )
                {
                    // For system backups, the local-drive-not-service code is stored as the more
                    // specific system-only-local-drives code, so the tooltip and other views show
                    // that message.
                    if ( Settings.GetInstance( ).IsSystemBackup( ) )
                    {
                        if ( errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.ERR_MSG_LOCALDRIVE_NOT_SERVICE )
                            errorCode = DalvoniaSharedLib.DalvoniaErrorCodes.ERR_UC_SYSTEM_ONLY_LOCAL_DRIVES;
                    }

                    DalvoniaGUI._lastBackupStatus.OnlineError = errorCode;
                }
            }
        }
        
        #region Members
        /// <summary>
        /// Replays _TempError into the shared status while a backup runs, so a single error stays
        /// visible. When the manager goes IDLE the stored error is cleared and the timer turns
        /// itself off.
        /// </summary>
        private void ErrorTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if(DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.IDLE)
            {
                _TempError = DalvoniaErrorCodes.Success;
                _SetErrorTimer.Enabled = false;
                return;
            }
            lock(_BackupStatusLock)
            {
                DalvoniaGUI._lastBackupStatus.OnlineError = _TempError;
            }
        }
        #endregion

        /// <summary>
        /// On a successful action, clears both the online error kept here and the one kept in
        /// DalvoniaGUI, and only when an error is actually set. A failed action leaves the status
        /// untouched.
        /// </summary>
        public void oBackupManager__actionComplete( DalvoniaErrorCodes errorCode, Dictionary<string, string> param )
        {
            if ( errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.Success )
            {
                if ( DalvoniaGUI._lastBackupStatus.OnlineError != DalvoniaSharedLib.DalvoniaErrorCodes.Success )
                {
                    ResetOnlineError( );
                    DalvoniaGUI.ResetOnlineErrorPublic();
                }

            }
        }

        #region Handlers/Events
        /// <summary>
        /// Dispatches a tray command after the access check. Only OpenDashboard does anything; the
        /// other commands fall through without effect.
        /// </summary>
        private void OnExcuteMenuCommand(object sender, DalvoniaTrayCommandEventArgs e)
        {
            if(!DalvoniaGUI.AllowAccess(false, true))
                return;
            switch(e.Command)
            {
                case MenuCommands.OpenDashboard:
                     OnOpenDashboard(sender, e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole menu on each opening. With activation state NEW it builds the live
        /// menu, with pending count, used space, buy space and backup controls. Otherwise, outside
        /// deployments, it builds a placeholder menu with its actions disabled. After that come the
        /// Tools submenu when not registration-done, then About, Help and Exit, and the test items
        /// when testing.
        /// </summary>
        private void InitMenuEntries(object sender, System.ComponentModel.CancelEventArgs e)
        {
            trayMenu.Items.Clear();

            Settings settings = Settings.GetInstance();
            if(_Zoolzsettings._State == Settings.ActivationState.NEW)
            {
                ToolStripItem tsNow = trayMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_OPEN_DALVONIA"), null, new EventHandler(OnOpenDashboard));
                tsNow.Font = new Font(tsNow.Font, tsNow.Font.Style | FontStyle.Bold);

                trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_LAUNCH_WEBSITE" ), null, new EventHandler( OnOpenDalvoniaSite ) );
                trayMenu.Items.Add( "-" );

                lock ( _BackupStatusLock )
                {
                    // The pending-files item shows the current count and is enabled only when at
                    // least one file is pending. It is read under the status lock, so the count
                    // matches the rest of the status record.
                    ToolStripItem tsPend = trayMenu.Items.Add( string.Format( GHelper.GetResourceString( "IDS_TRAY_PENDING_COUNT" ), DalvoniaGUI._lastBackupStatus.PendingFilesCount ), null, new EventHandler( OnShowPendingFiles ) );
                    if ( DalvoniaGUI._lastBackupStatus.PendingFilesCount <= 0 )
                    {
                        tsPend.Enabled = false;
                    }
                    else
                    {
                        tsPend.Enabled = true;
                    }
                }
                //Show total used space
                ulong userMaxsize = settings._OnlineSettings.TotalSpaceUser;
                if(_settingsObj.IsServerMode() && settings._OnlineSettings.TotalSpaceMachine > 0)
                {
                    ulong maxSize = settings._OnlineSettings.TotalSpaceMachine;
                    if(maxSize > 0)
                    {
                        ulong currentSize =  settings._OnlineSettings.UsedSpaceMachine;
                        string sMaxSize = GHelper.SizeFormat(maxSize);
                        string sCurrentSize = GHelper.SizeFormat(currentSize);

                        trayMenu.Items.Add(string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE"), sCurrentSize, sMaxSize)).Enabled = false;
                    }
                }
                else if(userMaxsize == 0)
                {
                    ulong maxSize = settings._OnlineSettings.TotalSpaceAccount;
                    if(maxSize > 0)
                    {
                        ulong currentSize =  settings._OnlineSettings.UsedSpaceAccount;
                        string sMaxSize = GHelper.SizeFormat(maxSize);
                        string sCurrentSize = GHelper.SizeFormat(currentSize);

                        trayMenu.Items.Add(string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE"), sCurrentSize, sMaxSize)).Enabled = false;
                    }
                }
                else
                {
                    ulong currentSize =  settings._OnlineSettings.UsedSpaceUser;
                    string sMaxSize = GHelper.SizeFormat(userMaxsize);
                    string sCurrentSize = GHelper.SizeFormat(currentSize);

                    trayMenu.Items.Add(string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE"), sCurrentSize, sMaxSize)).Enabled = false;
                }

                // The buy-space entry needs edition mode 0 and an upgrade button that is not
                // hidden. It opens the same link id as the storage-full balloon.
                if(System.Convert.ToInt32(_settingsObj.GetValue( "AppConfig:EditionMode", Settings.SettingsType.DEFAULT ).ToString()) == 0 
                    && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    trayMenu.Items.Add(GHelper.GetResourceString("IDS_TRAY_BUYSPACE"), null, new EventHandler(OnBuyMoreSpace));
                }

                // During a mandatory update the run, pause, CPU-mode, search and restore items are
                // left out, so no backup can be started from the tray.
                if ( !DalvoniaGUI.IsMandatoryUpdate( ) )
                {
                    trayMenu.Items.Add( "-" );
                    ToolStripItem tsItem1 = trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_RUNNOW" ), null, new EventHandler( OnRunNow ) );

                    // Run Now is enabled only when the configuration allows it and the manager
                    // reports any status other than IDLE.
                    if ( settings._Configurations.EnableRunBackupNow )
                    {
                        if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.IDLE )
                            tsItem1.Enabled = false;
                        else
                            tsItem1.Enabled = true;
                    }
                    else
                    {
                        tsItem1.Enabled = false;
                    }

                    // While a pause or resume is pending and the status has not yet moved, a
                    // disabled "resuming…" or "pausing…" item is shown. Example: pausing from
                    // WATCHING shows "pausing…" while the status is still WATCHING. Once it reads
                    // PAUSED, the enabled Resume item appears and the pending flag is cleared.
                    lock ( _pauseResumeStateLock )
                    {
                        BackupManagerStatus _oBackupManagerStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus( );

                        if ( ( _bPauseResumeChange ) && ( _oBackupManagerStatus == _lastStatusBeforeChange ) )
                        {
                            if ( _lastStatusBeforeChange == BackupManagerStatus.PAUSED )
                            {
                                Itemstop_Start = trayMenu.Items.Add( GHelper.GetResourceString( "IDS_RESUMING_BACKUP" ), null, null );
                                Itemstop_Start.Enabled = false;
                            }
                            else
                            {
                                Itemstop_Start = trayMenu.Items.Add( GHelper.GetResourceString( "IDS_PAUSING_BACKUP" ), null, null );
                                Itemstop_Start.Enabled = false;
                            }
                        }
                        else
                        {
                            if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.PAUSED )
                            {
                                Itemstop_Start = trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_RESUME_BACKUP" ), null, new EventHandler( OnPauseResume ) );
                            }
                            else
                            {
                                Itemstop_Start = trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_STOP_BACKUP" ), null, new EventHandler( OnPauseResume ) );
                            }

                            // The status has moved away from the pre-change value, so the pause or
                            // resume is done and later menus go back to the normal label.
                            if ( _bPauseResumeChange )
                                _bPauseResumeChange = false;
                        }
                    }

                    // With pausing disabled in the configuration, the pause or resume item stays
                    // visible but cannot be clicked, whichever label it has.
                    if(!settings._Configurations.EnablePause)
                        Itemstop_Start.Enabled = false;

                    // The item offers the other mode: in ECO it reads Turbo, otherwise Smart. Both
                    // call SwitchCPUModes, which leaves the direction to the backup manager.
                    if ( DalvoniaGUI.oBackupManager.vGetCurrentCPUMode( ) == eunmCPUMode.ECO )
                        itemTurbo_Smart = trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_TURBO_MODE" ), null, new EventHandler( SwitchCPUModes ) );
                    else
                        itemTurbo_Smart = trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_SMART_MODE" ), null, new EventHandler( SwitchCPUModes ) );

                    trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_SEARCH" ), null, new EventHandler( OnOpenSearch ) );
                    trayMenu.Items.Add( GHelper.GetResourceString( "TRAY_MENU_RESTORE" ), null, new EventHandler( OnOpenRestore ) );
                }
            }
            else if(!DalvoniaGUI.IsDeployment())
            {
                ToolStripItem tsItem1 = trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_OPEN_DALVONIA"),
                    null,
                    new EventHandler(OnOpenDashboard));

                tsItem1.Font = new Font(tsItem1.Font, tsItem1.Font.Style | FontStyle.Bold);
                // With AppEdition "1" the website item opens the site link. Otherwise the same
                // label opens the dashboard.
                if ( _settingsObj.GetValue( "AppConfig:AppEdition", Settings.SettingsType.DEFAULT ).ToString( ) == "1" )
                {
                    trayMenu.Items.Add(
                GHelper.GetResourceString( "TRAY_MENU_LAUNCH_WEBSITE" ),
                null,
                new EventHandler( OnOpenDalvoniaSite ) );
                }
                else
                {
                    trayMenu.Items.Add(
                GHelper.GetResourceString( "TRAY_MENU_LAUNCH_WEBSITE" ),
                null,
                new EventHandler( OnOpenDashboard ) );
                }

                trayMenu.Items.Add( "-" );

                trayMenu.Items.Add(GHelper.GetResourceString("IDS_TRAY_PENDING_NA")).Enabled = false;

                trayMenu.Items.Add( "-" );

                ToolStripItem tsItem2 = trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_RUNNOW"),
                    null,
                    new EventHandler(OnRunNow));
                tsItem2.Enabled = false;

                Itemstop_Start = trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_STOP_BACKUP"),
                    null,
                    new EventHandler(OnPauseResume));
                Itemstop_Start.Enabled = false;
                bStop = true;


                itemTurbo_Smart = trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_TURBO_MODE"),
                    null,
                    new EventHandler(SwitchCPUModes));
                itemTurbo_Smart.Enabled = false;
                DalvoniaGUI.bSmartMode = true;

                trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_SEARCH"),
                    null,
                    new EventHandler(OnOpenSearch));
                trayMenu.Items.Add(
                    GHelper.GetResourceString("TRAY_MENU_RESTORE"),
                    null,
                    new EventHandler(OnOpenRestore));

            }

            // The Tools submenu (sync and check for update) appears unless registration is done. A
            // new UpdateManager checks for an offline package on each opening, and if one is found
            // a top-level "update available" item is added.
            if (_Zoolzsettings._State != Settings.ActivationState.SELFREGDONE  && _Zoolzsettings._State != Settings.ActivationState.DEPLOYREGDONE
                )
            {
                trayMenu.Items.Add("-");

                ToolStripItem tsMigration = trayMenu.Items.Add(
                     GHelper.GetResourceString("IDS_SYSTRAY_TOOLS"),
                     null,
                     null);
                (tsMigration as ToolStripMenuItem).DropDown.Renderer = new CustomContextMenuRenderer();

                ToolStripItem tsSyncOnce = (tsMigration as ToolStripMenuItem).DropDownItems.Add(
                    GHelper.GetResourceString("TRAY_MENU_SYNC"),
                    null,
                    new EventHandler(GetUserFlagsOnce));
                tsSyncOnce.BackColor = ThemeLoader.GetColor( ColorIds.Normal_Background );
                tsSyncOnce.ForeColor = ThemeLoader.GetColor( ColorIds.Dark_Text_Color );

                ToolStripItem tsUpdate = (tsMigration as ToolStripMenuItem).DropDownItems.Add(
                    GHelper.GetResourceString("IDS_TRAY_CHECK_UPDATE"),
                    null,
                    new EventHandler(CheckUpdate));
                tsUpdate.BackColor = ThemeLoader.GetColor( ColorIds.Normal_Background );
                tsUpdate.ForeColor = ThemeLoader.GetColor( ColorIds.Dark_Text_Color );

                UpdateManager um = new UpdateManager();
                UpdateManager.UpdateResult result = um.IsNewUpdateAvailableOffline();

                if(result == Dalvonia.UpdateManager.UpdateResult.UpdateAvailableOffline)
                {
                    trayMenu.Items.Add(GHelper.GetResourceString("IDS_TRAY_UPDATE_AVAILABLE"),   null, new EventHandler(OnUpdateAvailable));
                }
            }

            // A self-registered deployment gets only About and, when allowed, Exit, with no
            // separator and no Help entry.
            if (_Zoolzsettings._State == Settings.ActivationState.SELFREGDONE && DalvoniaGUI.IsDeployment() )
            {
                trayMenu.Items.Add(GHelper.GetResourceString("ABOUT_TITLE"), null, new EventHandler(OnAbout));

                if(_settingsObj._Configurations.EnableAppExit)
                    trayMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_EXIT"), null, new EventHandler(OnExitEx));
            }
            else
            {
                trayMenu.Items.Add("-");
                trayMenu.Items.Add(GHelper.GetResourceString("ABOUT_TITLE"), null, new EventHandler(OnAbout));
                trayMenu.Items.Add(GHelper.GetResourceString("TRAY_MANU_HELP"), null, new EventHandler(OnHelp));

                if(_settingsObj._Configurations.EnableAppExit)
                    trayMenu.Items.Add(GHelper.GetResourceString("TRAY_MENU_EXIT"), null, new EventHandler(OnExitEx));
            }
            // The test items are added only when the form was constructed with bTesting set.
            if (_bTest)
            {
                trayMenu.Items.Add("-");
                trayMenu.Items.Add( "Start Animation", null, new EventHandler( StartAnimationTimer ) );
                trayMenu.Items.Add("Stop Animation", null, new EventHandler(StopAnimationTimer));
                trayMenu.Items.Add("Set Warning State", null, new EventHandler(WarningIconHandler));
                trayMenu.Items.Add("Set Normal State", null, new EventHandler(NormalStateHandler));
                trayMenu.Items.Add("Set Success State", null, new EventHandler(SuccessStateHandler));
                trayMenu.Items.Add("StartManualWatch", null, new EventHandler(StartManualWatch));
                trayMenu.Items.Add("Test Migrate CS", null, new EventHandler(testMig));
                trayMenu.Items.Add("Test Dialog", null, new EventHandler(TestDialog));
            }

            // A ContextMenuStrip raises Opening with Cancel set when it has no items, and the
            // items are added here during Opening. Resetting Cancel makes the rebuilt menu open.
            e.Cancel = false;
        }
        /// <summary>
        /// Test-only action that parses a fixed local CSV file with MigrateGlacier.
        /// </summary>
        void testMig(object sender, EventArgs e)
        {
            MigrateGlacier mg = new MigrateGlacier();
            mg.parseCSV(@"C:\Users\tester\Desktop\Support\Files CSV\25094.csv");
        }
        /// <summary>
        /// Test-only action that opens the cold-quota toast with default variables.
        /// </summary>
        void TestDialog(object sender, EventArgs e)
        {
            DalvoniaGUI.OpenToastDelayed( DalvoniaToast.Modes.ColdQuotaExceeded, new DalvoniaToast.ToastVars() );
        }
        // update available menu item clicked
        public void OnUpdateAvailable(object sender, EventArgs w)
        {
            if ( !DalvoniaGUI.AllowAccess( false, true ) )
                return;
            UpdateManager um = new UpdateManager();
            string sFile = um.GetUpdateOfflinePath();
            DalvoniaGUI.ForceUpdateNow(sFile,false);
        }
        /// <summary>
        /// Opens the pending-files view after the access check. The item is enabled only when the
        /// count is above zero.
        /// </summary>
        private void OnShowPendingFiles(object sender, EventArgs e)
        {
            if ( !DalvoniaGUI.AllowAccess( false, true ) )
                return;
            
            DalvoniaGUI.ShowPendingFilesPublic(true);
        }
        /// <summary>
        /// LinkBuilder resolves the numeric link ids 317, 301, 304 and 302 used by these handlers.
        /// Link 301 is also the target of the storage balloons.
        /// </summary>
        public void OnOpenDalvoniaSite(object sender, EventArgs e)
        {
            LinkBuilder linkObj = LinkBuilder.GetInstance();
            linkObj.GoLinkId(317, ""); 
        }

        private void OnBuyMoreSpace(object sender, EventArgs e)
        {
            LinkBuilder linkObj = LinkBuilder.GetInstance();
            linkObj.GoLinkId(301, "");
        }

        /// <summary>
        /// Starts the restore UI through DalvoniaGUI.StartRestore with fixed flags and an empty
        /// path.
        /// </summary>
        public void OnOpenRestore(object sender, EventArgs e)
        {
            DalvoniaGUI.StartRestore(false, false, false, true, "");
        }

        public void OnOpenSearch(object sender, EventArgs e)
        {
            LinkBuilder linkObj = LinkBuilder.GetInstance();
            linkObj.GoLinkId(304, "");
        }

        public void OnHelp(object sender, EventArgs e)
        {
            LinkBuilder linkObj = LinkBuilder.GetInstance();
            linkObj.GoLinkId(302, "");
        }

        /// <summary>
        /// An open About window is restored from minimized, brought to the front and focused, so a
        /// second one is never created. A hidden or closed window is replaced by a new instance.
        /// </summary>
        public void OnAbout(object sender, EventArgs e)
        {
            if(_AboutForm != null && _AboutForm.Visible)
            {
                _AboutForm.WindowState = FormWindowState.Normal;
                SetForegroundWindow(_AboutForm.Handle);
                _AboutForm.Focus();
            }
            else
            {
                _AboutForm = new Dalvonia.Forms.About();
                _AboutForm.StartPosition = FormStartPosition.CenterScreen;
                _AboutForm.Show();
            }
        }

        /// <summary>
        /// Clears the icon's legacy ContextMenu property and drops this class's reference to the
        /// menu strip.
        /// </summary>
        private void DestroyMenu(object sender, EventArgs e)
        {
            this.trayIcon.ContextMenu = null;
            this.trayMenu = null;
        }

        /// <summary>
        /// Runs on a thread-pool thread when the single-click delay ends. Under clickLock it checks
        /// Enabled again, because a double-click may have disabled the timer after Elapsed was
        /// already queued. It then stops the timer and opens the menu on the UI thread, but only
        /// when a window handle exists for BeginInvoke.
        /// </summary>
        private void ClickTimeOut(object sender, EventArgs e)
        {
            lock(clickLock)
            {
                if(!_ClickTimer.Enabled)
                    return;
                _ClickTimer.Stop();
                _ClickTimer.Enabled = false;

                if(this.IsHandleCreated)
                    this.BeginInvoke(new ShowMenuDelegate(ShowMenu), new object[] {sender, e});
            }

        }
        /// <summary>
        /// Fires once, five minutes after a scheduled start. It arms bIsCheckForBackupEnd if the
        /// schedule flag is still set and stops its own timer, so it never fires again.
        /// </summary>
        private void ScheduleStartElapsed(object sender, EventArgs e)
        {
            // The invariant culture is set on this thread-pool thread for the same reason as in
            // the other timer callbacks.
            Thread.CurrentThread.CurrentCulture = new CultureInfo( string.Empty ); 

            if(DalvoniaGUI.IsStartedBySchedule)
            {
                bIsCheckForBackupEnd = true;
                
            }

            _BackupEndCheckTimer.Stop();
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Maps a protection level to its tooltip text. Any value not listed falls back to the
        /// Protected text.
        /// </summary>
        private string GetProtectionLevelString(ProtectionLevel level)
        {
            switch(level)
            {
                case ProtectionLevel.Protected:
                    return GHelper.GetResourceString("IDS_PROTECTED");
                case ProtectionLevel.Semi_Protected:
                    return GHelper.GetResourceString("IDS_SEMI_PROTECTED");
                case ProtectionLevel.Not_protected:
                    return GHelper.GetResourceString("IDS_NOT_PROTECTED");
                default:
                    return GHelper.GetResourceString("IDS_PROTECTED");
            }
        }
        #endregion

        #region Update State Members

        /// <summary>
        /// A null event counts as shut down. WaitOne(0) tests the event without blocking and
        /// returns true once FormClosing has set it.
        /// </summary>
        private bool IsShutdown()
        {
            if(_ShutdownEvent == null)
                return true;

            return _ShutdownEvent.WaitOne(0);
        }

        /// <summary>
        /// Runs every 15 minutes for trial accounts. A toast appears only when the reminder is due
        /// and at least one day is left, so on the last day (0 left) nothing is shown.
        /// </summary>
        private void OnTrialExpiredTimeElapsed(object sender, ElapsedEventArgs e)
        {
            lock(_trialCheckLock)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo( string.Empty ); 

                int remainingDays = 0;
                if ( TrialExpiredReminder.IsShowTrialReminder( out remainingDays ) )
                {
                    if(remainingDays > 0)
                    {
                        DalvoniaToast.ToastVars vars = new DalvoniaToast.ToastVars();
                        vars.TrialRemainingDays = remainingDays;
                        OpenToast(DalvoniaToast.Modes.TrialExpired, vars);
                    }
                }
            }
        }

        /// <summary>
        /// Status seen when a forced update aborted the backup. It starts as CALC, so before any
        /// abort the resume step does not issue Run Now.
        /// </summary>
        private DalvoniaSharedLib.BackupManagerStatus _lastStatusBeforeUpdateCheckAbort = DalvoniaSharedLib.BackupManagerStatus.CALC;
        private bool _ForcedAbortForUpdate = false;
        /// <summary>
        /// Called on every status pass with the status sampled at the start of that pass. In
        /// forced-update mode, any pass that sees IDLE or CHECKING aborts both backups and records
        /// that status. Once the mode changes, the backup is restarted once, and Run Now is added
        /// only if the abort happened from IDLE.
        /// </summary>
        private void CheckUpdateStatus(DalvoniaSharedLib.BackupManagerStatus status)
        {
            if(Settings.GetInstance()._Configurations.updateLevel == Configurations.UpdateLevel.ForceUpdateMode)
            {
                if (status == DalvoniaSharedLib.BackupManagerStatus.IDLE || status == DalvoniaSharedLib.BackupManagerStatus.CHECKING)
                {
                    DalvoniaGUI.oBackupManager.vAbortbackup(true);

                    DalvoniaGUI.oBackupManager.vAbortSQLbackup(true);

                    _ForcedAbortForUpdate = true;
                    _lastStatusBeforeUpdateCheckAbort = status;
                }

            }
            else
            {
                // Example: the abort happened while CHECKING, so only the no-scan restart runs.
                // Had it been IDLE, Run Now would follow as well. The flag is cleared, so the
                // restart happens a single time.
                if (_ForcedAbortForUpdate)
                {
                    DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.StartNoScan, true);
                    if (_lastStatusBeforeUpdateCheckAbort == BackupManagerStatus.IDLE)
                        DalvoniaGUI.oBackupManager.vStartBackupNow();

                    _ForcedAbortForUpdate = false;
                }
            }
            
        }

        /// <summary>
        /// Body of the status thread. It first runs a one-time server check and then loops forever,
        /// every 1.5 s. Each pass rebuilds the tooltip and icon from the shared status and then
        /// runs game mode, the CES notification, the scheduled-end exit and the admin space check.
        /// </summary>
        private void UpdateStatusData()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo( string.Empty ); 
             
            bool _hasPending = false;

            try
            {
                ServerCheck oServerCheck = new ServerCheck();
                oServerCheck.logEvent += new ServerCheck.LogDelegate(DalvoniaGUI.LogToFile);

                // When running as a server under the same user, a logon error is resolved and
                // mapped drives are reconnected once, before the loop starts. A failure is logged
                // and the loop still starts.
                if ( oServerCheck.IsServerAndSameUser( false ) )
                {
                    //CHECK FOR ERRORS TO RESOLVE
                    if ( DalvoniaGUI.IsServerLogonError( ) )
                    {
                        DalvoniaGUI.CheckServerError();
                    }

                    DalvoniaGUI.ConnectMappedDrives();
                }
            }
            catch ( Exception oEx )
            {
                CoreStaticMembers.ologger.LogException( "Failed verifying server status", oEx );
            }
          
            // Status loop for the tray. It wakes every 1.5 s and rebuilds the tooltip and icon
            // from DalvoniaGUI._lastBackupStatus. It also runs game mode, the CES pending-files
            // notification, the scheduled-run shutdown check and the space check. Exceptions are
            // logged and the loop goes on. It leaves only when the thread is aborted in
            // SysTrayApp_FormClosing.
            while ( true )
            {
                try
                {
                    lock(UIStatusLock)
                    {
                        string sTooltip = GHelper.GetResourceString("APP_TITLE");

                        DateTime dtNowState = DateTime.Now;
                        if((dtNowState - LastStateCheck).Minutes >= 1)
                        {
                            // LoadState is skipped while the state is NEW. At most one reload
                            // happens per minute, and the timestamp moves on either way.
                            if(_Zoolzsettings._State != Settings.ActivationState.NEW)
                                _Zoolzsettings.LoadState();

                            LastStateCheck = dtNowState;
                        }

                        // With state NEW the full status is shown. Any other state gets the
                        // "awaiting activation" tooltip and the warning icon.
                        if(_Zoolzsettings._State == Settings.ActivationState.NEW)
                        {
                            // The manager may not exist yet early in startup. continue skips the
                            // rest of the pass, including the sleep at the bottom of the loop, so
                            // the pass sleeps here instead. Leaving the lock block through
                            // continue still releases UIStatusLock.
                            if(DalvoniaGUI.oBackupManager == null)
                            {
                                Thread.Sleep(1500);
                                continue;
                            }

                            // The trial timer is created once when the account is a trial, and
                            // stopped while it runs if the account is no longer a trial.
                            if(_CheckTrialExpired == null && _settingsObj._OnlineSettings.IsTrial)
                            {
                                _CheckTrialExpired = new Timer();
                                _CheckTrialExpired.Interval = 1000 * 60 * 15;

                                _CheckTrialExpired.Elapsed += new ElapsedEventHandler(OnTrialExpiredTimeElapsed);
                                _CheckTrialExpired.Start();
                            }
                            else
                            {
                                if(_CheckTrialExpired != null && _CheckTrialExpired.Enabled && !_settingsObj._OnlineSettings.IsTrial)
                                    _CheckTrialExpired.Stop();
                            }
                            DalvoniaGUI.VerifyOnlineSettings();

                            BackupManagerStatus oBackupManagerStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();

                            sTooltip += "\n";
                            sTooltip += GHelper.GetResourceString("IDS_PROTECTION_LEVEL") + " " + GetProtectionLevelString(DalvoniaGUI._lastBackupStatus.protectionLevel);
                            
                            // When the status is IDLE or CHECKING and no connection-type or
                            // network error is pending, the icon animates and the tooltip
                            // describes the current work. Otherwise the icon shows a still state.
                            if( ( oBackupManagerStatus == BackupManagerStatus.IDLE || oBackupManagerStatus == BackupManagerStatus.CHECKING )
                                && DalvoniaGUI._lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE && DalvoniaGUI._lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.NETWORK_ERROR)
                            {
                                // StartAnimation only enables a stopped timer, so calling it on
                                // every pass does not restart or stutter the animation.
                                StartAnimationTimer( this, new EventArgs( ) );

                                if ( string.IsNullOrEmpty( DalvoniaGUI._lastBackupStatus.FileName ) )
                                {
                                    sTooltip += "\n";
                                    sTooltip += GHelper.GetResourceString( "IDS_CALCULATING" );
                                }
                                else
                                {
                                    // In these states there is no per-file copy to show, so the
                                    // tooltip reads "calculating" instead of a file name.
                                    if ( DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.Completed ||
                                  DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.DumpingJournal ||
                                  DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.Hashing ||
                                  DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.ComparingHash
                                  )
                                    {
                                        sTooltip += "\n";
                                        sTooltip += GHelper.GetResourceString( "IDS_CALCULATING" );
                                    }
                                    else
                                    {
                                        string sStateMessage = string.Empty;

                                        // A VSS snapshot takes precedence over the progress state,
                                        // and its message is shown without a file path.
                                        if ( DalvoniaGUI._lastBackupStatus.IsVSSProgress )
                                        {
                                            sStateMessage = GHelper.GetResourceString( "IDS_CREATING_VSS" );
                                        }
                                        else
                                        {
                                            switch ( DalvoniaGUI._lastBackupStatus.ProgressState )
                                            {
                                                case BackupProgressState.Compressing:
                                                    sStateMessage = GHelper.GetResourceString("IDS_STATUS_PREPARING") + ":";
                                                    break;
                                                case BackupProgressState.Copying:
                                                    sStateMessage = GHelper.GetResourceString("IDS_STATUS_COPYING") + ":";
                                                    break;
                                                case BackupProgressState.Verify:
                                                    sStateMessage = GHelper.GetResourceString("IDS_STATUS_VERIFY") + ":";
                                                    break;
                                                case BackupProgressState.Uploading:
                                                    sStateMessage = GHelper.GetResourceString("IDS_STATUS_UPLOADING") + ":";
                                                    break;
                                                case BackupProgressState.Hybrid:
                                                    sStateMessage = GHelper.GetResourceString("IDS_STATUS_HYBRID") + ":";
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }

                                        // When a per-file state is shown, work is moving forward,
                                        // so any online error still held by DalvoniaGUI is
                                        // cleared.
                                        if ( DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.Success )
                                            DalvoniaGUI.ResetOnlineErrorPublic( );

                                        if ( string.IsNullOrEmpty( sStateMessage ) )
                                        {
                                            sTooltip += "\n";
                                            sTooltip += GHelper.GetResourceString( "IDS_CALCULATING" );
                                        }
                                        else
                                        {
                                            // The estimated length is the current text, a newline,
                                            // the state text, a space, one more space, a
                                            // 6-character allowance and the file name. Example:
                                            // text 40, state 10, name 30 gives 40+1+10+1+1+6+30 =
                                            // 89, above 60, so the compact one-line form is used.
                                            if ( ( sTooltip + "\n" + sStateMessage + " " ).Length + " ".Length + 6 + DalvoniaGUI._lastBackupStatus.FileName.Length > 60 )
                                            {
                                                // With state 10 and name 30 the budget is 60 -
                                                // (10+30+3) = 17, and the path is shortened with
                                                // LimitPath to that length. A long name can push the
                                                // budget to zero or below, and an empty result falls
                                                // back to "calculating".
                                                int iMaxPath = 60 - ( sStateMessage.Length + DalvoniaGUI._lastBackupStatus.FileName.Length + 3 );
                                                string sPath = GHelper.LimitPath( DalvoniaGUI._lastBackupStatus.FileName, iMaxPath );
                                                if ( !string.IsNullOrEmpty( sPath ) )
                                                {
                                                    // The compact form replaces the whole tooltip,
                                                    // dropping the app title and protection line, and
                                                    // becomes "state path (NN%)".
                                                    sTooltip = sStateMessage;
                                                    if ( !DalvoniaGUI._lastBackupStatus.IsVSSProgress )
                                                    {
                                                        sTooltip += " ";
                                                        sTooltip += sPath;
                                                    }
                                                    // The percentage is left out for xdelta and VSS
                                                    // work, because it does not describe a plain file
                                                    // copy there.
                                                    if ( !( DalvoniaGUI._lastBackupStatus.IsXdeltaProgress || DalvoniaGUI._lastBackupStatus.IsVSSProgress ) )
                                                    {
                                                        sTooltip += string.Format( " ({0}%)", DalvoniaGUI._lastBackupStatus.FileProgressPercentage );
                                                    }

                                                }
                                                else
                                                {
                                                    sTooltip += "\n";
                                                    sTooltip += GHelper.GetResourceString("IDS_CALCULATING");
                                                }
                                            }
                                            else
                                            {
                                                // The short form keeps the title and protection
                                                // lines and adds the state and the full file name on
                                                // separate lines, with the percentage written
                                                // straight after the name, as in "a.txt(42%)".
                                                sTooltip += "\n";
                                                sTooltip += sStateMessage;
                                                sTooltip += "\n";
                                                sTooltip += DalvoniaGUI._lastBackupStatus.FileName;
                                                if ( !( DalvoniaGUI._lastBackupStatus.IsXdeltaProgress || DalvoniaGUI._lastBackupStatus.IsVSSProgress ) )
                                                {
                                                    sTooltip += string.Format( "({0}%)", DalvoniaGUI._lastBackupStatus.FileProgressPercentage );
                                                }
                                                
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Not busy, or a connection problem is pending: the animation
                                // stops and a still icon shows the state. Paused beats protected,
                                // and protected beats normal.
                                StopAnimationTimer(this, new EventArgs());

                                if ( DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.Success )
                                {
                                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED)
                                    {
                                        SetPauseState();
                                        sTooltip += "\n";
                                        sTooltip += GHelper.GetResourceString("IDS_TT_PAUSED");
                                    }
                                    else if ( DalvoniaGUI._lastBackupStatus.protectionLevel == ProtectionLevel.Protected )
                                    {
                                        SetSuccessState();
                                    }
                                    else
                                    {
                                        SetNormalState();
                                    }

                                }
                                else
                                {
                                    // A known error gets a text. The connection-type error keeps
                                    // the normal icon and every other error shows the warning
                                    // icon. The tooltip is rebuilt from the title plus the error
                                    // text.
                                    string sErrorMessage = DalvoniaGUI.GetErrorStatus( DalvoniaGUI._lastBackupStatus.OnlineError );
                                    if ( !string.IsNullOrEmpty( sErrorMessage ) )
                                    {
                                        if ( DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE )
                                        {
                                            SetNormalState( );
                                        }
                                        else
                                        {
                                            SetWarningState( );
                                        }

                                        sTooltip = GHelper.GetResourceString( "APP_TITLE" );
                                        sTooltip += "\n";

                                        if ( DalvoniaGUI._lastBackupStatus.OnlineError != DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.NETWORK_ERROR )
                                        {
                                            sTooltip += sErrorMessage;
                                        }
                                        else
                                        {
                                            // In these two cases the whole tooltip becomes the
                                            // connection message, with no app title in front of
                                            // it.
                                            if ( DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.NETWORK_ERROR )
                                            {
                                                sTooltip = GHelper.GetResourceString( "IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_SAFE" );
                                            }
                                            else
                                            {
                                                sTooltip = DalvoniaGUI.sGetInvalidConnectionTypeErrorMessage( true );
                                            }
                                        }

                                        // The error is passed on to DalvoniaGUI so other views
                                        // report the same error the tray shows.
                                        DalvoniaGUI.SetOnlineError( DalvoniaGUI._lastBackupStatus.OnlineError );

                                    }
                                    else
                                    {
                                        if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.PAUSED
                                            && ( DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED || DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.NETWORK_ERROR ) )
                                        {
                                            SetPauseState( );
                                            sTooltip += "\n";
                                            sTooltip += GHelper.GetResourceString( "IDS_TT_PAUSED" );
                                        }
                                        else if ( DalvoniaGUI._lastBackupStatus.protectionLevel == ProtectionLevel.Protected )
                                        {
                                            SetSuccessState( );
                                        }
                                        else
                                        {
                                            SetNormalState( );
                                        }
                                    }
                                }
                            }

                            // A failure in the forced-update handling is logged and does not cut
                            // the pass short.
                            try
                            {
                                CheckUpdateStatus(oBackupManagerStatus);
                            }
                            catch(Exception)
                            {
                                CoreStaticMembers.ologger.LogException( "Failed checking update status" );
                            }

                        }
                        else
                        {
                            // An activation state other than NEW leaves the manager's status
                            // unread and always shows the activation-pending text with the warning
                            // icon.
                            sTooltip = GHelper.GetResourceString("APP_TITLE") + "\n" + GHelper.GetResourceString("IDS_TT_AWAITING_ACTIVATE");
                            SetWarningState();
                        }

                        try
                        {
                            // NotifyIcon.Text throws when set to more than 63 characters. The
                            // length check and the catch keep a long tooltip from breaking the
                            // loop; the old text stays in place. Under mono a new text redraws the
                            // icon's image too, so it is set on the UI thread.
                            if(sTooltip.Length <= 64 && trayIcon != null)
                            {
                                // Invoke waits for the UI thread, so the text is applied before
                                // UIStatusLock is released and before the next pass begins.
                                if(this.InvokeRequired)
                                    this.Invoke(new MethodInvoker(() => trayIcon.Text = sTooltip));
                                else
                                    trayIcon.Text = sTooltip;
                            }
                        }
                        catch(Exception)
                        {
                            CoreStaticMembers.ologger.LogToFile( "Failed to set tray tool tip to: " + sTooltip );
                        }
                    }

                    // game mode
                    if ( _settingsObj._Configurations.Gamemode && Process.GetCurrentProcess().SessionId != 0 )
                    {
                        bool bFullScreen = NotificationStateCheck.IsFullScreenAppRunning();

                        //IF PLAYING GAME
                        if ( bFullScreen )
                        {
                            if ( DalvoniaGUI.oBackupManager != null && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.PAUSED )
                            {
                                CoreStaticMembers.ologger.LogToFile( "Turning Game mode on - pausing backup" );

                                // The pause is sent only once the backup is initialized. _stopMode
                                // is still set to game mode either way, so the later resume path
                                // stays in step. A backup the user paused is not marked, so it is
                                // not resumed when the full-screen app closes.
                                if ( DalvoniaGUI.oBackupManager.IsBackupInitialized() )
                                {
                                    DalvoniaGUI.oBackupManager.vPauseBackup();
                                }

                                DalvoniaGUI._stopMode = DalvoniaGUI.StopMode.StopModeGame;
                            }

                        }

                        //IF NOT PLAYING GAME
                        if ( !bFullScreen )
                        {
                            //BACKUP IS PAUSED BY GAME
                            if ( DalvoniaGUI.oBackupManager != null && DalvoniaGUI._stopMode == DalvoniaGUI.StopMode.StopModeGame && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED )
                            {
                                CoreStaticMembers.ologger.LogToFile( "Turning Game mode off - resuming backup" );
                                DalvoniaGUI.oBackupManager.vResumeBackup();
                            }

                            // The game mark is cleared whenever no full-screen app runs, even if
                            // the manager is not paused, so the next game starts from a clean
                            // state.
                            if ( DalvoniaGUI._stopMode == DalvoniaGUI.StopMode.StopModeGame )
                                DalvoniaGUI._stopMode = DalvoniaGUI.StopMode.StopModeNone;
                        }

                    }

                    // Once CES has pending files, _hasPending latches to true and stays set across
                    // passes, even after the count falls to zero, until the completion dialog has
                    // been shown.
                    if(_settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled && DalvoniaGUI._lastBackupStatus.PendingFilesCount > 0)
                    {
                        _hasPending = true;
                    }

                    if ( _hasPending )
                    {
                        // ShowCESNotification is turned on in memory only; nothing here saves the
                        // configuration.
                        if(_settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled && DalvoniaGUI._lastBackupStatus.PendingFilesCount > 0 && !_settingsObj._Configurations.ShowCESNotification)
                        {
                            _settingsObj._Configurations.ShowCESNotification = true;
                        }

                        // Once everything is protected with no pending files, a 60-second timer
                        // starts, only once. When it has fired, the next pass shows the completion
                        // dialog and clears both the latch and the done flag. Example: zero
                        // pending seen at time T, so the dialog appears within about 1.5 s after
                        // T+60 s.
                        if(DalvoniaGUI._lastBackupStatus.protectionLevel == ProtectionLevel.Protected && _settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled && DalvoniaGUI._lastBackupStatus.PendingFilesCount <= 0 && _settingsObj._Configurations.ShowCESNotification)
                        {
                            if(!_bCESNotificationTimerInit)
                            {
                                _CESNotificationTimer = new Timer();
                                _CESNotificationTimer.Interval = 60000;
                                _CESNotificationTimer.Elapsed += new ElapsedEventHandler(_CESNotificationTimer_Elapsed);
                                _CESNotificationTimer.Start();
                                _bCESNotificationTimerInit = true;
                            }
                            if(_bCESTimerDone)
                            {
                                _hasPending = false;
                                DalvoniaGUI.ShowCESNotificationDialog(Dalvonia.CopyEncryptAndShipWizard.CESDashboardNotifications.Mode.ModeComplete);
                                _bCESTimerDone = false;
                            }
                        }
                    }

                    // All conditions must hold on one pass: armed five minutes after load, still a
                    // scheduled start, protected, nothing pending and progress Completed.
                    // IsForceShutdown makes OnExit skip the dialogs.
                    if( bIsCheckForBackupEnd && DalvoniaGUI.IsStartedBySchedule && DalvoniaGUI._lastBackupStatus.protectionLevel == ProtectionLevel.Protected && DalvoniaGUI._lastBackupStatus.PendingFilesCount <= 0 
                        && DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.Completed
                        )
                    {
                        // Scheduled run finished, shut down
                        DalvoniaGUI.IsForceShutdown = true;
                        OnExit(true);
                    }

                    // If the schedule flag has been dropped since arming, the check is disarmed so
                    // a normal session never exits on its own.
                    if ( bIsCheckForBackupEnd && !DalvoniaGUI.IsStartedBySchedule )
                    {
                        bIsCheckForBackupEnd = false;
                    }

                    // The space check runs under the status lock and only for admins with no
                    // online error pending.
                    lock ( _BackupStatusLock )
                    {
                        if ( DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaErrorCodes.Success && _settingsObj._OnlineSettings.IsAdmin )
                        {
                            CheckSpacePercentages( );
                        }
                    }
                }
                catch ( Exception ex )
                {
                    if ( CoreStaticMembers.ologger != null )
                        CoreStaticMembers.ologger.LogException( ex.Message, ex );
                }

                Thread.Sleep(1500);
            }
        }

        /// <summary>
        /// Fires once, 60 s after it was started. Clearing the init flag lets a later CES cycle
        /// create a fresh timer, and the done flag tells the status loop to show the dialog.
        /// </summary>
        void _CESNotificationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo( string.Empty ); 

            _bCESNotificationTimerInit = false;
            _bCESTimerDone = true;
            _CESNotificationTimer.Stop();
            
        }
        /// <summary>
        /// Works out the hot and cold quota and usage for the admin space check. The hot limit is
        /// the user quota, or the account total when the user quota is 0, and a machine quota above
        /// 0 overrides both and sets usage to 0. The cold limit is only read when the account has
        /// cold storage. A user cold value of 1 leaves its limit at 0, and machine or user values
        /// above 1 take precedence and end the method.
        /// </summary>
        private void CheckSpacePercentages()
        {
            ulong iMaxUserSpace  = 0;
            ulong iUsedUserSpace = 0;

            ulong iMaxColdUserSpace = 0;
            ulong iUsedColdUserSpace= 0;

            if ( _settingsObj._OnlineSettings.TotalSpaceUser == 0 )
            {
                //user has 0 quota space check parent
                iMaxUserSpace  = _settingsObj._OnlineSettings.TotalSpaceAccount;
                iUsedUserSpace = (_settingsObj._OnlineSettings.UsedSpaceMachine);
                iUsedUserSpace = (_settingsObj._OnlineSettings.UsedSpaceAccount - _settingsObj._OnlineSettings.UsedSpaceMachine);
            }
            else
            {
                //user has quota cap values
                iMaxUserSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                iUsedUserSpace = (_settingsObj._OnlineSettings.UsedSpaceMachine);
                iUsedUserSpace = (_settingsObj._OnlineSettings.UsedSpaceUser - _settingsObj._OnlineSettings.UsedSpaceMachine);
            }

            if ( _settingsObj.IsServerMode( ) )
            {
                //user has quota cap values
                if ( _settingsObj._OnlineSettings.TotalSpaceMachine > 0 )
                {
                    iMaxUserSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    iUsedUserSpace = 0; // buffer
                }
                else if ( _settingsObj._OnlineSettings.TotalSpaceUser > 0 )
                {
                    iMaxUserSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                }

            }
            else
            {
                if ( _settingsObj._OnlineSettings.TotalSpaceMachine > 0 )
                {
                    iMaxUserSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    iUsedUserSpace = 0; // buffer
                }
                else if ( _settingsObj._OnlineSettings.TotalSpaceUser > 0 )
                {
                    iMaxUserSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                }
            }



            if ( _settingsObj._OnlineSettings.TotalColdStorageAccount > 0 )
            {
                if(_settingsObj._OnlineSettings.TotalColdStorageUser == 0)
                {
                    //user has 0 quota space check parent
                    iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                    iUsedColdUserSpace = (_settingsObj._OnlineSettings.UsedColdStorageMachine);
                    iUsedColdUserSpace = (_settingsObj._OnlineSettings.UsedColdStorageAccount - _settingsObj._OnlineSettings.UsedColdStorageMachine);
                }
                else
                {
                    //user has quota cap values
                    if(_settingsObj._OnlineSettings.TotalColdStorageUser != 1) {
                        iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    }

                    iUsedColdUserSpace = (_settingsObj._OnlineSettings.UsedColdStorageMachine); // buffer
                    iUsedColdUserSpace = (_settingsObj._OnlineSettings.UsedColdStorageUser - _settingsObj._OnlineSettings.UsedColdStorageMachine);
                }

                if ( _settingsObj.IsServerMode( ) )
                {
                    //user has quota cap values
                    if(_settingsObj._OnlineSettings.TotalColdStorageMachine > 1)
                    {
                        iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        return;
                    }
                    else if(_settingsObj._OnlineSettings.TotalColdStorageUser > 1)
                    {
                        iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageUser;
                        return;
                    }
                }
                else
                {
                    //user has quota cap values
                    if(_settingsObj._OnlineSettings.TotalColdStorageMachine > 1)
                    {
                        iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        return;
                    }
                    else if(_settingsObj._OnlineSettings.TotalColdStorageUser > 1)
                    {
                        iMaxColdUserSpace = _settingsObj._OnlineSettings.TotalColdStorageUser;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Shutdown sequence, entered either from the form's closing event or directly from OnExit
        /// with null arguments. The closing flag is set first so icon setters stop. The threads are
        /// aborted, the server run marker is created when needed and the tray icon is disposed. The
        /// shutdown event is then signalled, queues and the messenger are aborted, the overlay is
        /// stopped if requested, and the process ends.
        /// </summary>
        private void SysTrayApp_FormClosing(object sender, FormClosingEventArgs e)
        {
            bFormClosing = true;

            // Abort raises ThreadAbortException in the status loop. Its catch logs the exception,
            // but the runtime raises the abort again at the end of the catch, so the endless loop
            // does end.
            if(_StatusUpdateThread != null)
                _StatusUpdateThread.Abort();

            if ( _logCleanerThread != null && _logCleanerThread.IsAlive )
                _logCleanerThread.Abort();

            // Same server run-marker rule as the session-end handlers. It is skipped after a
            // manual exit because OnExit sets _bIsUserExit before calling here.
            if (_settingsObj.IsServerMode() && 
                !_settingsObj._Configurations.EnableBackupInterval &&
                !_bIsUserExit &&
                DalvoniaGUI.oBackupManager != null && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.IDLE)
            {
                try
                {
                    String sMarkRunFile = Settings.GetInstance().GetServerRunFile();
                    if ( !ZetaLongPaths.ZlpIOHelper.FileExists( sMarkRunFile ) )
                    {
                        FileStream fileMarker = ( new ZetaLongPaths.ZlpFileInfo( sMarkRunFile ) ).OpenCreate();
                        if ( fileMarker != null )
                            fileMarker.Close();
                    }
                }
                catch ( Exception ) { }
            }

            // Disposing the NotifyIcon removes it from the notification area right away. Otherwise
            // Windows can leave a stale icon until the mouse passes over it.
            trayIcon.Dispose();

            _ShutdownEvent.Set();
            DalvoniaGUI.AbortQueueItems();
            DalvoniaGUI.AbortServerMessenger();
            if ( DalvoniaGUI.oBackupManager != null && _killOverlay )
                DalvoniaGUI.oBackupManager.vStopOvelrayEngine();
            // Called by Application.Exit (also from the call below): it closes the forms and its caller
            // ends the process. Mono's has no guard against the nested call and holds its form lock.
            if ( e?.CloseReason == CloseReason.ApplicationExitCall )
                return;
            Application.Exit();
            Environment.Exit(0);
        }

        /// <summary>
        /// Handles mouse-up on the icon. It marshals to the UI thread and then, under clickLock,
        /// ignores a click that comes within one double-click interval of the last click or of the
        /// last dashboard open, and also cancels the pending menu. A right click is left to the
        /// context menu. Any other click starts the delay timer, whose expiry opens the menu.
        /// </summary>
        private void TrayClickHandler(object sender, EventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new TrayClickHandlerDelegate(TrayClickHandler), new object[] {sender, e});
                return;
            }
            lock(clickLock)
            {
                double miliSecs = (DateTime.Now-_lastDouble).TotalMilliseconds;
                // Example with a 500 ms interval: a click at 0 ms starts the timer. A second click
                // at 300 ms falls inside the window, so the timer is disabled and no menu appears,
                // and the DoubleClick handler opens the dashboard instead.
                if ((DateTime.Now - _lastClick).TotalMilliseconds <= _ClickTimer.Interval || miliSecs <= _ClickTimer.Interval)
                {
                    _ClickTimer.Enabled = false;
                    return;
                }

                // _lastClick is moved forward only by clicks outside the window, so each window is
                // measured from the first click of a pair.
                _lastClick = DateTime.Now;

                MouseEventArgs args = ( MouseEventArgs ) e;
                if(e != null)
                {
                    if ( args.Button == System.Windows.Forms.MouseButtons.Right )
                    {
                        return;
                    }
                    _ClickTimer.Enabled = true;
                    _ClickTimer.Start();
                }
            }
        }

        /// <summary>
        /// clickLock serializes the click handler, the timer callback and the dashboard opener.
        /// _lastDouble is when the dashboard was last opened from the icon, and _lastClick is the
        /// start of the current double-click window.
        /// </summary>
        private readonly Object clickLock = new Object();
        DateTime _lastDouble = DateTime.MinValue;
        DateTime _lastClick = DateTime.MinValue;

        private Object _lockOpenDash = new Object();
        /// <summary>
        /// Opens the dashboard from a double-click, a balloon click or the menu. The click state is
        /// reset under clickLock on the calling thread, before marshalling, so a pending
        /// single-click menu cannot open alongside the dashboard. _lockOpenDash keeps two opens
        /// from overlapping.
        /// </summary>
        private void OnOpenDashboard(object sender, EventArgs e)
        {
            lock(clickLock)
            {
                _lastDouble = DateTime.Now;
                _ClickTimer.Enabled = false;
                _ClickTimer.Stop();
            }

            if(this.InvokeRequired)
            {
                this.BeginInvoke(new OpenDashDelegate(OnOpenDashboard), new object[] { sender, e });
                return;
            }

            lock(_lockOpenDash)
            {
                DalvoniaGUI.OpenDash2(MainSmall.ViewModes.DetermineMode, false);
            }
        }

        /// <summary>
        /// Marshals without waiting, so a toast can be requested from any thread without blocking
        /// it. OpenToast2 always runs on the UI thread.
        /// </summary>
        public void OpenToast(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new OpenToastDelegate(OpenToast), new object[] {mode, vars});
                return;
            }
                
            DalvoniaGUI.OpenToast2(mode, vars, true);
        }

        /// <summary>
        /// Unlike OpenToast, this marshals with Invoke, so the caller waits until the dashboard
        /// call has run on the UI thread.
        /// </summary>
        public void OpenDashExt(Dalvonia.Forms.MainSmall.ViewModes mode = MainSmall.ViewModes.DetermineMode)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new OpenDashExtDelegate(OpenDashExt), new object[] { mode });
                return;
            }
            DalvoniaGUI.OpenDash2(mode, false);
        }

        /// <summary>
        /// Windows closes a tray menu on an outside click only when its owner is the foreground
        /// window. The menu strip is brought to the front first and then shown at the current
        /// cursor position.
        /// </summary>
        private void ShowMenu(object sender, EventArgs e)
        {
            if ( trayIcon.ContextMenuStrip != null )
            {
                SysTrayApp.Win32.SetForegroundWindow( new HandleRef( trayIcon.ContextMenuStrip, trayIcon.ContextMenuStrip.Handle ) );
                trayIcon.ContextMenuStrip.Show( System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y );
            }
        }
        #endregion

        /// <summary>
        /// Repeats the hiding done in the constructor, because the form is being shown now. For a
        /// scheduled start it arms the five-minute end check. For an unverified deployment it
        /// converts the configured interval from minutes to milliseconds (30 becomes 1,800,000) and
        /// runs the email check at once.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Visible = false;
            ShowInTaskbar = false;
            Opacity = 0;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Location = new Point(-20000, -20000);

            if (DalvoniaGUI.IsStartedBySchedule)
            {
                _BackupEndCheckTimer = new Timer();
                _BackupEndCheckTimer.Interval = 60 * 1000 * 5; // every 5 minutes
                _BackupEndCheckTimer.Elapsed += new ElapsedEventHandler(ScheduleStartElapsed);
                _BackupEndCheckTimer.Start();
            }

            if(DalvoniaGUI.IsDeployment() && !Settings.GetInstance()._Configurations.IsDeploymentEmailVarified)
            {
                long lInterval = Settings.GetInstance().GetDeploymentEmailCheckInterval();
                long llMillisec = (lInterval*60 * 1000); 
                _deploymentCheckTimer = new Timer();
                _deploymentCheckTimer.Interval = llMillisec;
                _deploymentCheckTimer.Elapsed += new ElapsedEventHandler(_deploymentCheckTimer_Elapsed);
                _deploymentCheckTimer_Elapsed(this, null); // run now; the handler starts the timer when needed
            }
            
            base.OnLoad(e);
        }

        /// <summary>
        /// Stops its timer first so checks never overlap. If the Active Directory user has no
        /// email, or the same email (ignoring case) as the account, the deployment is marked
        /// verified. Otherwise it requests an online email change. On success it saves the machine
        /// info, reloads the online settings, marks the deployment verified and restarts the
        /// backup.
        /// </summary>
        void _deploymentCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _deploymentCheckTimer.Stop();
                string sUserId = System.Environment.UserDomainName + "/" + System.Environment.UserName;
                ActiveDirectoryManager.ADUser oADUser = ActiveDirectoryManager.ActiveDirectory.FindUser(System.Environment.UserName, System.Environment.UserDomainName);
                // A failed directory query is raised as an exception, which is logged below and
                // leaves the deployment unverified, so the timer retries.
                if (oADUser == null || !oADUser.QueriedSuccessfully)
                    throw new Exception("Failed querying Active Directory for user: " + sUserId);

                if(String.IsNullOrEmpty(oADUser.Email)) {
                    CoreStaticMembers.ologger.LogToFile("AD queried successfully, no email is set for user: " + sUserId);
                    Settings.GetInstance()._Configurations.IsDeploymentEmailVarified = true;
                    Settings.GetInstance().SaveConfig();

                    return;
                }

                MachineInfo oInfo = new MachineInfo();

                if (!oInfo.bloadMachineInfoFromDisk())
                    throw new Exception("Failed loading machine info from disk");

                if (string.Compare(oADUser.Email, oInfo.AccountEmail, true) == 0) {
                    CoreStaticMembers.ologger.LogToFile("Email fetched from AD is the same used to activate account");
                    Settings.GetInstance()._Configurations.IsDeploymentEmailVarified = true;
                    Settings.GetInstance().SaveConfig();
                    return;
                }

                ChangeEmail oChange = new ChangeEmail();
                oChange.SetSettings(Settings.GetInstance());
                oChange.SetNewEmail(oADUser.Email);
                ( ( OnlineHandlerBase ) oChange ).vSendOnlineHandlerRequest(oInfo);

                // On success the new email is written to the machine info before online settings
                // are reloaded with it, so both agree.
                if(oChange.ErrorCode == DalvoniaErrorCodes.Success) {
                    oInfo.AccountEmail = oADUser.Email;
                    oInfo.vSaveMachineInfo();

                    Settings.GetInstance().LoadOnlineSettings(oInfo.AccountEmail, oInfo.AccountPassWord, oInfo.MachineGUID, "", "", "","");
                    Settings.GetInstance()._Configurations.IsDeploymentEmailVarified = true;
                    Settings.GetInstance().SaveConfig();

                    DalvoniaGUI.RestartBackup(false, false,false);

                    CoreStaticMembers.ologger.LogToFile("Email changed successfully to: " + oADUser.Email);

                    return;
                }
                else {
                    CoreStaticMembers.ologger.LogError("Failed changing email. Error: " + oChange.ErrorCode);
                }
            }
            catch(Exception ex) {
                CoreStaticMembers.ologger.LogException("Exception verifying deployment email", ex);
            }
            finally
            {
                // The timer is started again whenever the deployment is still unverified, whether
                // the check failed, threw or did not change the email. The check therefore repeats
                // every interval until it succeeds.
                if(!Settings.GetInstance()._Configurations.IsDeploymentEmailVarified)
                {
                    _deploymentCheckTimer.Start();
                }
            }
        }

        /// <summary>
        /// When set, OnPauseResume skips the access check.
        /// </summary>
        private bool _bSuspendResumeModeDetected = false;
       
        /// <summary>
        /// Handler for the Exit menu item. It counts as a manual exit and also stops the overlay
        /// engine.
        /// </summary>
        public void OnExitEx(object sender, EventArgs e)
        {
            OnExit(true, true);
        }

        /// <summary>
        /// Exit path. It marshals to the UI thread and ends the last rdiff session. Unless the
        /// shutdown is forced, it checks access and the optional exit dialog. It then closes the
        /// dashboard, writes the exit marker on a manual exit, kills sync helper processes, dumps
        /// pending files and ends the process through the closing sequence and Environment.Exit.
        /// </summary>
        public void OnExit(bool KillOverlay, bool manualExit = false)
        {
            // sLetQuit is cleared only on the two cancel paths below. The finally block kills sync
            // processes and exits only while it is true, which also covers exceptions thrown
            // partway through.
            bool sLetQuit = true;
            try
            {
                if ( this.InvokeRequired )
                {
                    if(_delOnExit == null)
                        _delOnExit = new OnExitDelegate(OnExit);
                    this.Invoke( _delOnExit, new object[] { KillOverlay, manualExit } );
                    return;
                }
                try
                {
                    RSyncManager.KillLastRdiffSession();
                }
                catch
                {
                    //this can fail
                }
                if ( !DalvoniaGUI.IsForceShutdown )
                {
                    if ( !DalvoniaGUI.AllowAccess( false, true ) )
                    {
                        sLetQuit = false;
                        return;
                    }

                    // The confirmation dialog is modal. Cancel leaves the application running with
                    // nothing changed so far.
                    if(_settingsObj._Configurations.ShowExitMessage)
                    {
                        ExitNotification dlg = new ExitNotification();
                        dlg.StartPosition = FormStartPosition.CenterScreen;
                        dlg.ShowInTaskbar = true;
                        if(dlg.ShowDialog() == DialogResult.Cancel)
                        {
                            sLetQuit = false;
                            return;
                        }
                            
                    }
                }

                try
                {
                    // KillApp is set before closing the dashboard. Any failure is ignored, because
                    // the exit has to go on.
                    DalvoniaGUI.KillApp = true;
                    DalvoniaGUI.CloseDashboard();
                }
                catch ( Exception )
                {
                    //just close dashboard after trying
                }

                if ( manualExit )
                {
                    CoreStaticMembers.ologger.LogToFile( "User manually exited. Creating exit lock" );
                    int sRetryAttempts = 0;
                    bool sExceptionCaught = false;

                    // Creates the exit marker file, trying up to five times. Example: two failures
                    // and then a success make three attempts. After five failures the exit goes on
                    // without the marker.
                    do
                    {
                        sExceptionCaught = false;
                        try
                        {
                            string sExitConfigPath = Settings.GetExitConfigPath();
                            FileStream fileMarker = ( new ZetaLongPaths.ZlpFileInfo( sExitConfigPath ) ).OpenCreate();

                            if ( fileMarker != null )
                                fileMarker.Close();

                            CoreStaticMembers.ologger.LogToFile( "Exit lock created: " + ZetaLongPaths.ZlpIOHelper.FileExists(sExitConfigPath));
                        }
                        catch ( Exception xnewEx )
                        {
                            sExceptionCaught = true;
                            CoreStaticMembers.ologger.LogException( "Could not create exit marker", xnewEx );
                            sRetryAttempts++;
                        }
                    } while ( sExceptionCaught && sRetryAttempts < 5 );
                }

                try
                {
                    // Sync helper processes are killed by name when sync is installed. The finally
                    // block repeats this, so they are ended even if later steps throw.
                    if ( Settings.GetInstance().IsSyncInstalled() )
                    {
                        foreach ( Process proc in Process.GetProcessesByName( "nextcloudcmd" ) )
                        {
                            proc.Kill( );
                        }
                    }
                }
                catch
                {

                }

                // Must be set before the closing sequence runs, because that sequence reads it to
                // decide whether to create the server run marker.
                _bIsUserExit = manualExit; //important to avoid backup interval run!

                // Pending files are dumped before the closing sequence aborts the threads and
                // signals shutdown.
                DalvoniaGUI.oBackupManager.DumpPendingFiles();

                _killOverlay = KillOverlay;

                // With the icon hidden, the form is not closed. The closing sequence is called
                // directly so its cleanup still runs, and the process is then ended explicitly.
                if(!_makevisible)
                {
                    try
                    {
                        SysTrayApp_FormClosing(null, null);
                    }
                    catch(Exception)
                    {
                    }
                    Application.Exit();
                    Environment.Exit(0);
                }
                else
                {
                    // Close raises the closing event, whose handler normally ends the process
                    // itself. The direct call and the exits after it run only if Close returns.
                    Close();
                    try
                    {
                        SysTrayApp_FormClosing(null, null);
                    }
                    catch(Exception)
                    {
                    }
                    Application.Exit();
                    Environment.Exit(0);
                }

            }
            catch(Exception)
            {
            }
            finally
            {
                
                try
                {
                    if ( sLetQuit && Settings.GetInstance().IsSyncInstalled() )
                    {
                        foreach ( Process proc in Process.GetProcessesByName( "nextcloudcmd" ) )
                        {
                            proc.Kill( );
                        }
                    }
                }
                catch { }

                try
                {
                    if(sLetQuit)
                    {
                        Application.Exit();
                        Environment.Exit(0);
                    }
                }
                catch { }
            }
        }

        
        /// <summary>
        /// After the access check, a manager in ERROR is only resumed. Otherwise the backup is
        /// resumed first. WATCHING is aborted and restarted without a scan, and any other status
        /// gets Run Now. Connection-type and network errors are then cleared so the tray stops
        /// showing them.
        /// </summary>
        public void OnRunNow(object sender, EventArgs e)
        {
            if(!DalvoniaGUI.AllowAccess(false, true))
                return;

            if(DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ERROR)
            {
                DalvoniaGUI.oBackupManager.vResumeBackup();
                return;
            }

            //Resume backup before starting
            DalvoniaGUI.oBackupManager.vResumeBackup();

            //Make sure backup is not watching
            if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.WATCHING )
            {
                DalvoniaGUI.oBackupManager.vAbortbackup( false );
                DalvoniaGUI.oBackupManager.vStartBackup( Dalvonia.BackupManager.ScanType.StartNoScan, true );
            }
            else
            {
                DalvoniaGUI.oBackupManager.vStartBackupNow();
            }

            if ( DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE || DalvoniaGUI._lastBackupStatus.OnlineError == DalvoniaErrorCodes.ERR_COLD_INVALID_CONN_TYPE_REQUIRED || DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.NETWORK_ERROR )
            {
                DalvoniaGUI._lastBackupStatus.OnlineError = DalvoniaErrorCodes.Success;
                DalvoniaGUI.ResetOnlineErrorPublic( );
            }
        }

        /// <summary>
        /// Replaces any running reset timer with a new one-minute one-shot, so repeated calls push
        /// the reset back instead of stacking several.
        /// </summary>
        public void StartStateResetTimer( )
        {
            if ( _resetStateCheckTimer != null && _resetStateCheckTimer.Enabled )
            {
                _resetStateCheckTimer.Stop();
                _resetStateCheckTimer = null;
            }

            _resetStateCheckTimer = new System.Timers.Timer( 60 * 1000 ); //one minute timer
            _resetStateCheckTimer.Elapsed += new ElapsedEventHandler( _resetStateCheckTimer_Elapsed );
            _resetStateCheckTimer.Start();
        }

        /// <summary>
        /// Stops itself before the reset, so the state is reset once per StartStateResetTimer call.
        /// </summary>
        void _resetStateCheckTimer_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
        {
            _resetStateCheckTimer.Stop();
            Dalvonia.CommClient.BackupCommClient.ResetState();
        }
        /// <summary>
        /// Restarts the backup without a scan and then runs it now; this is the same pair
        /// CheckUpdateStatus uses after a forced-update abort.
        /// </summary>
        private void vStartBackup()
        {
            DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.StartNoScan, true);
            DalvoniaGUI.oBackupManager.vStartBackupNow();
        }

        /// <summary>
        /// Test-menu action that starts the manual file watcher at once.
        /// </summary>
        private void StartManualWatch(object sender, EventArgs e)
        {
            DalvoniaGUI.oBackupManager.vStartManualWatcherNow();
        }
        // only for testing
        private void CustomCrashMessage(object sender, EventArgs e)
		{
			throw new Exception("Custom Crash Message");

		}

		// only for testing
        private void ThreadCrashMessage(object sender, EventArgs e)
        {
            Thread m_Thread = new Thread(new ThreadStart(vCrashThread));
            m_Thread.Start();
        }

		// only for testing
        private void vCrashThread()
        {
            throw new Exception("Thread Crash Message");
        }

        /// <summary>
        /// Click handler for pause and resume. Under the state lock it checks access (unless in
        /// suspend or resume mode), ignores the click while a change is running, sets the
        /// in-progress flag and hands the work to a new thread. The UI therefore never waits on the
        /// manager, and a second click always sees the flag.
        /// </summary>
        public void OnPauseResume(object sender, EventArgs e) 
        {

            lock ( _pauseResumeStateLock )
            {
                if ( !_bSuspendResumeModeDetected )
                {
                    if ( !DalvoniaGUI.AllowAccess( false, true ) )
                        return;
                }

                if (bPausingResuming)
                    return;

                bPausingResuming = true;


                Thread thPR = new Thread( new ThreadStart( delegate { PauseResumeBackup( ); } ) );
                thPR.Start( );
            }
        }


        /// <summary>
        /// Lets other parts of the application report a pause or resume in progress. The tray menu
        /// then shows the disabled "pausing…" or "resuming…" item until the status changes.
        /// </summary>
        public void SetTrayPausingState( BackupManagerStatus lastStatusBeforeAction, bool bCurrentlyPausingResuming )
        {
            lock ( _pauseResumeStateLock )
            {
                _lastStatusBeforeChange = lastStatusBeforeAction;
                bPausingResuming = bCurrentlyPausingResuming;
                _bPauseResumeChange = true;
            }
        }

        /// <summary>
        /// Pauses or resumes outside the menu and keeps a state file in step. Pausing creates the
        /// file and sets its Hidden bit, and resuming deletes it. It returns true even when nothing
        /// had to change, and false only when there is no manager or an exception was thrown.
        /// </summary>
        public bool PauseResumeForce( bool pause )
        {
            try
            {
                if ( DalvoniaGUI.oBackupManager == null )
                    return false;

                String sStateFilePath = Settings.GetInstance()._DalvoniaPaths.PauseStateFile;

                if ( pause )
                {
                    if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.PAUSED )
                    {
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                        FileStream fsStat = ( new ZetaLongPaths.ZlpFileInfo( sStateFilePath ) ).OpenCreate();
                        // The Hidden bit is added with OR, so attributes the file already has are
                        // kept.
                        ZetaLongPaths.ZlpIOHelper.SetFileAttributes(sStateFilePath, 
                            ZetaLongPaths.ZlpIOHelper.GetFileAttributes( sStateFilePath ) | ZetaLongPaths.Native.FileAttributes.Hidden);

                        if ( fsStat != null )
                            fsStat.Close();
                    }
                }
                else
                {
                    if ( DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.PAUSED )
                    {
                        DalvoniaGUI.oBackupManager.vResumeBackup();
                        ZetaLongPaths.ZlpIOHelper.DeleteFile(sStateFilePath);
                    }
                }

                return true;
            }
            catch ( Exception )
            {
            }

            return false;
        }

        /// <summary>
        /// Worker for OnPauseResume. Under _pauseResumeLock and then _pauseResumeStateLock it
        /// samples the status, marks the change pending, tells the UI and issues the opposite
        /// command: PAUSED leads to resume, any other status (WATCHING, IDLE…) to pause. The lock
        /// order is always this one, so it cannot deadlock with the menu.
        /// </summary>
        private void PauseResumeBackup( )
        {
            lock ( _pauseResumeLock )
            {
                bPausingResuming = true;

                if ( DalvoniaGUI.oBackupManager != null )
                {
                    lock ( _pauseResumeStateLock )
                    {
                        _lastStatusBeforeChange = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                        CoreStaticMembers.ologger.LogToFile( "SysTrayApp ... PauseResumeBackup ... _lastStatusBeforeChange ::: "  + _lastStatusBeforeChange );

                        if ( _lastStatusBeforeChange == BackupManagerStatus.PAUSED )
                        {
                            _bPauseResumeChange = true;
                            DalvoniaGUI.SetUIPausingState( _lastStatusBeforeChange, true );
                            DalvoniaGUI.oBackupManager.vResumeBackup();
                        }

                        else
                        {
                            _bPauseResumeChange = true;
                            DalvoniaGUI.SetUIPausingState( _lastStatusBeforeChange, true );
                            DalvoniaGUI.oBackupManager.vPauseBackup();
                        }
                    }
                    
                }
                // The UI is told the action has returned, but _bPauseResumeChange stays set until
                // the menu sees that the status has moved.
                DalvoniaGUI.SetUIPausingState( _lastStatusBeforeChange, false );
                
                bPausingResuming = false;
            }
        }

        /// <summary>
        /// Turns advanced logging off in the saved configuration and has the manager reload it, if
        /// one exists, so the change takes effect without a restart.
        /// </summary>
        private void DisableAdvancedLog(object sender, EventArgs e)
        {
            _settingsObj._Configurations.EnableLog = (false);
            _settingsObj.SaveConfig();
            if(DalvoniaGUI.oBackupManager != null)
                DalvoniaGUI.oBackupManager.vReloadLogSettings();
        }

        /// <summary>
        /// Same as DisableAdvancedLog, but turns advanced logging on.
        /// </summary>
        private void EnableAdvancedLog(object sender, EventArgs e)
        {
            _settingsObj._Configurations.EnableLog = (true);
            _settingsObj.SaveConfig();
            if(DalvoniaGUI.oBackupManager != null)
                DalvoniaGUI.oBackupManager.vReloadLogSettings();
        }

        /// <summary>
        /// Tools-menu action that calls GetUserFlags once with both arguments true.
        /// </summary>
        public void GetUserFlagsOnce(object sender, EventArgs e)
        {
            DalvoniaGUI.GetUserFlags(true, true);
        }

        /// <summary>
        /// Sets the update flag first. An offline package with a non-empty path is treated as a
        /// finished download. Otherwise, and also when no offline update exists, it falls back to
        /// GetUserFlags(true).
        /// </summary>
        public void CheckUpdate(object sender, EventArgs e)
        {
            UpdateManager um = new UpdateManager();
            DalvoniaGUI.SetUpdateFlag(true);

            if(um.IsNewUpdateAvailableOffline() == Dalvonia.UpdateManager.UpdateResult.UpdateAvailableOffline)
            {
                string sFile = um.GetUpdateOfflinePath();
                if (!String.IsNullOrEmpty(sFile))
                    DalvoniaGUI.UpdateDownloadComplete( sFile );
                else
                    DalvoniaGUI.GetUserFlags( true );
            }
            else
            {
                DalvoniaGUI.GetUserFlags( true );
            }
        }

        /// <summary>
        /// Toggles the CPU mode through the manager after the access check. It does nothing when no
        /// manager exists.
        /// </summary>
        private void SwitchCPUModes(object sender, EventArgs e)
        {
            if(!DalvoniaGUI.AllowAccess(false, true))
                return;
            
            if(DalvoniaGUI.oBackupManager != null)
            {
                DalvoniaGUI.oBackupManager.vChangeCPUMode( true );
            }
        }

        /// <summary>
        /// Sets an explicit CPU mode. Returns false when access is denied or there is no manager,
        /// and true once the mode has been passed on.
        /// </summary>
        public bool SetCPUMode( eunmCPUMode mode )
        {
            if ( !DalvoniaGUI.AllowAccess( false, true ) )
                return false;
            if ( DalvoniaGUI.oBackupManager != null )
            {
                DalvoniaGUI.oBackupManager.SetBackupMode(mode);
                return true;
            }

            return false;
        }

        #region Tray Icon Utilities
        //Preload Icons
        private void InitTrayIcons()
        {
            if(!_settingsObj._brandingVars.IsBranded || _settingsObj.IsForceAnimation())
            {
                _NormalIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _WarningIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_EXCL", this), new Size(16, 16));
                _PauseIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_PAUSE", this), new Size(16, 16));
                _SuccessIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_PROTECTED", this), new Size(16, 16));

                _aAnimateIcons = new Icon[11];
                _aAnimateIcons[0] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM1", this), new Size(16, 16));
                _aAnimateIcons[1] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM2", this), new Size(16, 16));
                _aAnimateIcons[2] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM3", this), new Size(16, 16));
                _aAnimateIcons[3] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM4", this), new Size(16, 16));
                _aAnimateIcons[4] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM5", this), new Size(16, 16));
                _aAnimateIcons[5] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM6", this), new Size(16, 16));
                _aAnimateIcons[6] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM7", this), new Size(16, 16));
                _aAnimateIcons[7] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM8", this), new Size(16, 16));
                _aAnimateIcons[8] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM9", this), new Size(16, 16));
                _aAnimateIcons[9] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM10", this), new Size(16, 16));
                _aAnimateIcons[10] = new Icon((Icon)GHelper.GetResourceImage("ICO_DALVONIA_ANIM11", this), new Size(16, 16));
            }
            else
            {
                _NormalIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _WarningIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _PauseIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _SuccessIcon = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));

                _aAnimateIcons = new Icon[12];
                _aAnimateIcons[0] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[1] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[2] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[3] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[4] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[5] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[6] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[7] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[8] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[9] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[10] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
                _aAnimateIcons[11] = new Icon((Icon)GHelper.GetResourceImage("ICO_CLOUD_NORMAL", this), new Size(16, 16));
            }
        }
        /// <summary>
        /// Wrapper with an event signature, so the status loop and the test menu can start the
        /// animation. Any exception is swallowed.
        /// </summary>
        private void StartAnimationTimer(object sender, EventArgs e)
        {
            try
            {
                StartAnimation();
            }
            catch { }
        }
        /// <summary>
        /// Moves to the next frame every 100 ms and wraps back to 0 after the last. The tray's UI
        /// thread sets NotifyIcon.Icon (the timer's SynchronizingObject); failures are swallowed.
        /// </summary>
        private void AnimationTimer(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(trayIcon != null && _aAnimateIcons != null && _aAnimateIcons.Length > 0)
                {
                    try
                    {
                        trayIcon.Visible = _makevisible;
                        trayIcon.Icon = _aAnimateIcons[nIconCounter];
                    }
                    catch{}
                    nIconCounter++;
                    // Example: with 11 frames, after showing frame 10 the counter becomes 11,
                    // which is above 10, so it wraps to 0 and frame 0 shows on the next tick.
                    if(nIconCounter > _aAnimateIcons.Length - 1)
                        nIconCounter = 0;
                }
            }
            catch { }
        }
        /// <summary>
        /// Creates the 100 ms timer on first use and only re-enables it afterwards. Because nothing
        /// happens while the timer is already running, the status loop can call this on every pass.
        /// It does nothing once the form is closing.
        /// </summary>
        private void StartAnimation()
        {
            if(bFormClosing) return;
            try
            {
                if(_AnimationTimer == null)
                {
                    _AnimationTimer = new Timer();
                    _AnimationTimer.Interval = (100);
                    // Under mono the tray's own window paints the icon on the UI thread, and a new
                    // icon disposes the image it paints: the icon is changed on that thread only.
                    _AnimationTimer.SynchronizingObject = this;
                    _AnimationTimer.Elapsed += new ElapsedEventHandler(AnimationTimer);
                    _AnimationTimer.Enabled = true;
                }
                else if(!_AnimationTimer.Enabled)
                {
                    _AnimationTimer.Enabled = true;
                }
            }
            catch { }
        }

        private void NormalStateHandler(object sender, EventArgs e)
        {
            SetNormalState();
        }
        /// <summary>
        /// Marshals without waiting and then runs on the UI thread. The animation is stopped first,
        /// so the next timer tick cannot overwrite the still icon. The icon is assigned only when
        /// it differs, which avoids redundant tray updates.
        /// </summary>
        private void SetNormalState()
        {
            if(bFormClosing) return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(SetNormalState));
                return;
            }
            try
            {
                StopAnimation();
                if(trayIcon != null)
                {
                    trayIcon.Visible = _makevisible;
                    if(trayIcon.Icon != _NormalIcon)
                    {
                        trayIcon.Icon = _NormalIcon;
                    }
                }
            }
            catch { }
        }

        private void PauseStateHandler(object sender, EventArgs e)
        {
            SetPauseState();
        }
        /// <summary>
        /// Same pattern as SetNormalState, showing the paused icon. This setter has no null check,
        /// so a missing tray icon is caught by the try.
        /// </summary>
        private void SetPauseState()
        {
            if(bFormClosing) return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(SetPauseState));
                return;
            }
            try
            {
                trayIcon.Visible = _makevisible;
                StopAnimation();
                if(trayIcon.Icon != _PauseIcon)
                {
                    trayIcon.Icon = _PauseIcon;
                }
            }
            catch { }
        }
        
        private void SuccessStateHandler(object sender, EventArgs e)
        {
            try
            {
                SetSuccessState();
            }
            catch { }
        }
        
        /// <summary>
        /// Same pattern, showing the protected icon.
        /// </summary>
        private void SetSuccessState()
        {
            if(bFormClosing) return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(SetSuccessState));
                return;
            }
            try
            {
                trayIcon.Visible = _makevisible;
                StopAnimation();
                if(trayIcon.Icon != _SuccessIcon)
                {
                    trayIcon.Icon = _SuccessIcon;
                }
            }
            catch { }
        }
        
        private void WarningIconHandler(object sender, EventArgs e)
        {
            SetWarningState();
        }

        /// <summary>
        /// Same pattern, showing the warning icon. It is also used for the "awaiting activation"
        /// state.
        /// </summary>
        private void SetWarningState()
        {
            if(bFormClosing) return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(SetWarningState));
                return;
            }
            try
            {
                trayIcon.Visible = _makevisible;

                StopAnimation();

                if(trayIcon.Icon != _WarningIcon)
                {
                    trayIcon.Icon = _WarningIcon;
                }
            }
            catch { }
        }

        private void StopAnimationTimer(object sender, EventArgs e)
        {
            try
            {
                StopAnimation();
            }
            catch { }
        }

        /// <summary>
        /// Disables the animation timer only when it is running and puts the normal icon back. A
        /// setter that called this then assigns its own icon. When called from those setters it
        /// already runs on the UI thread and executes inline.
        /// </summary>
        private void StopAnimation()
        {
            if(bFormClosing) return;
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(StopAnimation));
                return;
            }
            try
            {
                if(_AnimationTimer != null)
                {
                    try
                    {
                        trayIcon.Visible = _makevisible;
                        if(_AnimationTimer.Enabled)
                        {
                            _AnimationTimer.Enabled = false;
                            trayIcon.Icon = _NormalIcon;
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
        #endregion

        #region Non Blocking error Message Display
        public event ShowNonBlockingErrorMessageDelegate _eventShowNonBlockMessage;

        private delegate void ShowNonBlockDel(string message, int LinkId, string LinkText);
        /// <summary>
        /// The marshalling delegate, created on first use. The window field below is the single
        /// non-blocking error window currently shown.
        /// </summary>
        ShowNonBlockDel _nonBlockDel;
        SimpleErrorMessage _simpleMsg;
        /// <summary>
        /// The marshalling delegate is cached and reused for every call from a worker thread.
        /// </summary>
        public void ShowNonBlockingErrorMessage(string message, int LinkID, string LinkText)
        {
            if (this.InvokeRequired)
            {
                if (_nonBlockDel == null)
                    _nonBlockDel = new ShowNonBlockDel(ShowNonBlockingErrorMessage);
                this.Invoke(_nonBlockDel, new object[] {message, LinkID, LinkText});
                return;
            }
            bool reuseDialog = false;
            bool reshowDialog = true;

            // If a visible window shows the same message (ignoring case), it is left as it is and
            // not shown again. A different message closes the old window and opens a new one.
            if(_simpleMsg != null && _simpleMsg.Visible) 
            {
                // The window may belong to another UI thread. In that case the call is forwarded
                // to that thread and evaluated there.
                if(_simpleMsg.InvokeRequired)
                {
                    _simpleMsg.Invoke(new ShowNonBlockDel(ShowNonBlockingErrorMessage), new object[] {message, LinkID, LinkText});
                    return;
                }
                if(_simpleMsg.Visible && String.Compare(message, _simpleMsg.GetLastData(), true) == 0)
                {
                    reuseDialog = true;
                    reshowDialog = false;
                }
                else
                {
                    _simpleMsg.Close();
                }
            }
            if(!reuseDialog)
            {
                _simpleMsg = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, 
                    message, SimpleErrorMessage.BlockMode.NonBlock, SimpleErrorMessage.MessageButtons.ButtonsOk, null);
                _simpleMsg.StartPosition = FormStartPosition.CenterScreen;
                _simpleMsg.ShowInTaskbar = true;
                _simpleMsg.ShowIcon = true;
                _simpleMsg.SetData(message, LinkID, LinkText);
            }

            // A new window is shown and brought to the front, so an error raised from the
            // background is not hidden behind other windows.
            if(reshowDialog)
            {
                _simpleMsg.Show();
                GMessageBox.Win32.SetForegroundWindow(_simpleMsg.Handle);
            }
        }
        #endregion


        /// <summary>
        /// Clears only the error kept in the shared status, under its lock. DalvoniaGUI's own error
        /// is cleared separately through ResetOnlineErrorPublic.
        /// </summary>
        public void ResetOnlineError()
        {
            lock(_BackupStatusLock)
            {
                DalvoniaGUI._lastBackupStatus.OnlineError = DalvoniaErrorCodes.Success;
            }
        }

        /// <summary>
        /// Disposes the tray icon together with the form, so the icon leaves the notification area
        /// when the form is disposed.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if(isDisposing)
            {
                trayIcon?.Dispose();
            }

            base.Dispose(isDisposing);
        }

        /// <summary>
        /// Acts only while the activation state is NEW. While charging, a backup paused for power
        /// is resumed. On battery without charging, 10% or less pauses the backup and marks
        /// StopModePower. Below 20%, Turbo is switched back to smart mode.
        /// </summary>
        private void CheckPowerState()
        {
            if(_Zoolzsettings._State != Settings.ActivationState.NEW)
                return;
            // Retrieve the power line status.
            PowerLineStatus powerLineStatus = System.Windows.Forms.SystemInformation.PowerStatus.PowerLineStatus;
            CoreStaticMembers.ologger.LogToFile( "Power Line state: " + powerLineStatus.ToString());

            BatteryChargeStatus activeBatteryCharge = System.Windows.Forms.SystemInformation.PowerStatus.BatteryChargeStatus;
            CoreStaticMembers.ologger.LogToFile( "Charge state: " + activeBatteryCharge.ToString());

            bool nobattery = (activeBatteryCharge == BatteryChargeStatus.NoSystemBattery);
            CoreStaticMembers.ologger.LogToFile( "Charge state: " + ((nobattery) ? "No battery" : "battery exist"));

            bool isCharge = activeBatteryCharge == BatteryChargeStatus.Charging ? true : false;
            bool isOffline = powerLineStatus == PowerLineStatus.Offline ? true : false;
            // BatteryLifePercent runs from 0 to 1. The product is truncated, so 0.095 gives 9.5
            // and then 9, which is in the pause range.
            float acVol = (System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifePercent * 100);
            int acPercentage = (int)acVol;
            CoreStaticMembers.ologger.LogToFile( string.Format("Charge percentage: {0}%", acPercentage));
            CoreStaticMembers.ologger.LogToFile( "Charge state INT: " + Convert.ToInt32(activeBatteryCharge));

            // BatteryChargeStatus is a flags enum, so the Charging bit is tested even when it is
            // combined with High or Low.
            if((activeBatteryCharge & BatteryChargeStatus.Charging) == BatteryChargeStatus.Charging)
            {
                #region LogIn
                CoreStaticMembers.ologger.LogToFile( "Resuming backup due to battery charging");
                #endregion

                if (DalvoniaGUI._stopMode == DalvoniaGUI.StopMode.StopModePower)
                {
                    //Resume Backup
                    DalvoniaGUI._stopMode = DalvoniaGUI.StopMode.StopModeNone;
                    DalvoniaGUI.oBackupManager.vResumeBackup();
                }
            }
            else if(isOffline && !isCharge && !nobattery)
            {
                // Example on battery without charging: 8% pauses the backup, 15% drops Turbo to
                // smart mode, and 25% leaves everything as it is.
                if(acPercentage <= 10)
                {
                    //Stop Backup
                    CoreStaticMembers.ologger.LogToFile( "Battery is critical need to pause backup");
                    if(DalvoniaGUI.oBackupManager != null && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.PAUSED)
                    {
                        DalvoniaGUI._stopMode = DalvoniaGUI.StopMode.StopModePower;
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                    }
                }
                else if(acPercentage < 20)
                {
                    CoreStaticMembers.ologger.LogToFile( "Battery charge is low, switching to smart mode");
                    //Switch to Smart Mode
                    if(DalvoniaGUI.oBackupManager.vGetCurrentCPUMode() == eunmCPUMode.TURBO)
                        DalvoniaGUI.oBackupManager.vChangeCPUMode(false);
                }
            }
        }

        /// <summary>
        /// All messages are handled under _wndProcLock. The cases here act first, then base.WndProc
        /// always runs in its own try, so the form's default handling still happens for messages
        /// handled here. Each exception is logged separately.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            lock(_wndProcLock)
            {
                try
                {
                    // Every message is logged only in session 0, the services session.
                    if(DalvoniaGUI._nSessionId == 0)
                    {
                        CoreStaticMembers.ologger.LogToFile( "Received Message: " + m.Msg);
                    }

                    switch(m.Msg)
                    {
                        // 1024 is WM_USER. It shows a blocking message box with both parameters on
                        // the UI thread.
                        case 1024:
                            MessageBox.Show("Message received: " + m.WParam.ToString() + " - " + m.LParam.ToString());
                            break;
                        // The sender's data pointer is valid only while the message is being
                        // handled. GetLParam copies the COPYDATASTRUCT into managed memory, and
                        // lpData becomes a managed string, before the action runs in normal app
                        // mode.
                        case 74: //WM_COPYDATA
                            {
                                MessageHelper.COPYDATASTRUCT cds = new MessageHelper.COPYDATASTRUCT();
                                Type t = cds.GetType();
                                cds = (MessageHelper.COPYDATASTRUCT) m.GetLParam(t);
                                String sMessage = cds.lpData;
                                CoreStaticMembers.ologger.LogToFile(" ************************************************** Message Recieved from power event  ************************************************** " + sMessage);
                                DalvoniaGUI._appMode = DalvoniaGUI.AppMode.AppModeNormal;
                                DalvoniaGUI.ExecuteAction(sMessage);
                                break;
                            }
                        #region Resume And Suspend

                        case WM_POWERBROADCAST:

                            CoreStaticMembers.ologger.LogToFile( "PowerBroadcast message received");
                            switch(m.WParam.ToInt32())
                            {

                                case PBT_APMQUERYSUSPEND:
                                    break;
                                case PBT_APMRESUMESUSPEND:
                                    break;
                                case PBT_APMQUERYSTANDBY:
                                    break;
                                case PBT_APMRESUMECRITICAL:
                                    break;
                                case PBT_APMRESUMESTANDBY:
                                    break;
                                // On suspend, any open toast is hidden.
                                case PBT_APMSUSPEND: //Suspend event performed.
                                    CoreStaticMembers.ologger.LogToFile("Machine being suspended, aborting backup");
                                    DalvoniaGUI.HideToast();
                                    break;
                                case PBT_APMQUERYSUSPENDFAILED:
                                    break;
                                case PBT_APMQUERYSTANDBYFAILED:
                                    break;
                                case PBT_APMBATTERYLOW:
                                    break;
                                // Power source changes trigger the same check as the five-minute
                                // battery timer, but only when battery mode is allowed.
                                case PBT_APMPOWERSTATUSCHANGE:
                                    CoreStaticMembers.ologger.LogToFile("Power state changed, checking if battery mode enabled");
                                    if(Settings.GetInstance()._Configurations.AllowBatteryMode)
                                    {
                                        CoreStaticMembers.ologger.LogToFile("Battery mode is enabled");
                                        CheckPowerState();
                                    }
                                    break;
                                // Automatic resume and the OEM event both reload the activation
                                // state, because it may have changed while the machine slept.
                                case PBT_APMRESUMEAUTOMATIC:
                                    CoreStaticMembers.ologger.LogToFile("Machine being resumed");
                                    _Zoolzsettings.LoadState();
                                    if (_Zoolzsettings._State != Settings.ActivationState.NEW && Settings.GetInstance()._Configurations.ShowNoConfigToast )
                                    {
                                        CoreStaticMembers.ologger.LogToFile("RESUME - Showing config toast");
                                        CoreStaticMembers.ologger.LogToFile("RESUME2 - config toast event raised");
                                    }
                                    break;
                                case PBT_APMOEMEVENT:
                                _Zoolzsettings.LoadState();
                                CoreStaticMembers.ologger.LogToFile("Machine being resumed");
                                    if (_Zoolzsettings._State != Settings.ActivationState.NEW && Settings.GetInstance()._Configurations.ShowNoConfigToast)
                                    {
                                        CoreStaticMembers.ologger.LogToFile("RESUME2 - Showing config toast");
                                        CoreStaticMembers.ologger.LogToFile("RESUME2 - config toast event raised");
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        #endregion

                        // The message is passed by reference, so the manager sees it, and can
                        // change it, before base.WndProc runs.
                        case WM_DEVICECHANGE:
                            if ( DalvoniaGUI.oBackupManager != null )
                            {
                                DalvoniaGUI.oBackupManager.vHandleDeviceChanged(ref m);
                            }
                            break;
                        // Returning 1 (TRUE) tells Windows this window does not object to ending
                        // the session.
                        case WM_QUERYENDSESSION:
                            m.Result = ( IntPtr ) 1;
                            break;
                        // Same sequence as OnSessionEnding, except that the exit marker is not
                        // removed here.
                        case WM_ENDSESSION:
                        {
                            if ( Settings.GetInstance().IsServerMode() && Settings.GetInstance()._Configurations.EnableBackupInterval == false && _bIsUserExit == false && DalvoniaGUI.oBackupManager != null && DalvoniaGUI.oBackupManager.GetBackupManagerStatus( ) == BackupManagerStatus.IDLE )
                            {
                                try
                                {
                                    String sMarkRunFile = Settings.GetInstance().GetServerRunFile();
                                    if ( !ZetaLongPaths.ZlpIOHelper.FileExists( sMarkRunFile ) )
                                    {
                                        FileStream fileMarker = ( new ZetaLongPaths.ZlpFileInfo( sMarkRunFile ) ).OpenCreate();
                                        if ( fileMarker != null )
                                            fileMarker.Close();
                                    }
                                }
                                catch ( Exception ) { }
                            }

                            if ( DalvoniaGUI.oBackupManager != null )
                                DalvoniaGUI.oBackupManager.vStopOvelrayEngine();

                            DalvoniaGUI.IsForceShutdown = true;
                            OnExit(true);
                        }

                        break;
                        default:
                            break;
                    }
                }
                catch(Exception ex)
                {
                    if ( CoreStaticMembers.ologger != null )
                        CoreStaticMembers.ologger.LogException( "WndProc Exception 1: " + ex.Message, ex );
                }

                try
                {
                    base.WndProc(ref m);
                }
                catch(Exception ex)
                {
                    CoreStaticMembers.ologger.LogException( "WndProc Exception 2: " + ex.Message, ex );
                }
            }
        }
    }
}
