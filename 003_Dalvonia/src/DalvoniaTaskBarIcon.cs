/*
 * Runs the tray icon of the backup GUI, which starts the program and then reflects backup state
 * through its icon and tooltip. The constructor parses the command line, loads the icon set,
 * creates the backup engine and wires the dashboard, error, balloon and restore delegates. It then
 * takes one of three routes: restore mode, an early return on an error code, or an activation
 * check that may end the process or stop startup. If startup goes on, it registers session and
 * double-click handlers and starts the report, status and log-cleaning threads. A polling loop, a
 * mandatory-update check and a schedule timer read and change shared fields such as the last
 * backup status and the forced-abort flags.
 */
using System;
using System.IO;
using System.Threading;
using SharedLib;
using System.Runtime.InteropServices;
using System.Diagnostics;
using WX;
using System.Timers;

using Platforms;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;


namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        /// <summary>
        /// Shell32 import that splits a single command-line string into an argv-style array and
        /// reports the count through pNumArgs; SetLastError lets a failure code be read after the
        /// call.
        /// </summary>
        [DllImport("shell32.dll", SetLastError = true)]
        static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        /// <summary>
        /// Timer whose Elapsed handler, ScheduleStartElapsed, stops it again, so each start of the
        /// timer gives at most one check.
        /// </summary>
        private static System.Timers.Timer _BackupEndCheckTimer;
        /// <summary>
        /// Static GUI logger; the constructor writes the early-termination error code through it,
        /// so it must be assigned before the constructor runs.
        /// </summary>
        public static GenieLog.Logger GUIlogger = null;
        Forms.About _AboutForm;

        WX.MenuItem Itemstop_Start;
        WX.MenuItem itemTurbo_Smart;
        WX.MenuItem _getUserFlags;

        
        /// <summary>
        /// Initialised to false.
        /// </summary>
        bool _bTest = false;

        /// <summary>
        /// Lock held by the status loop around each tooltip and icon update, so one whole status
        /// pass runs before any other code holding this lock.
        /// </summary>
        Object UIStatusLock = new object();

        #region Icon Section
        Icon _NormalIcon;
        Icon _WarningIcon;
        Icon _SuccessIcon;
        Icon _PauseIcon;
        /// <summary>
        /// Animation frames, twelve entries in both the classic and the branded icon sets; the
        /// branded set repeats one image for frames 1 to 11.
        /// </summary>
        Icon[] _aAnimateIcons;
        private static System.Timers.Timer _AnimationTimer;
        #endregion Icon Section

        /// <summary>
        /// Single-click timer; its interval is the system double-click time, so ClickTimeOut fires
        /// only after a double click could no longer arrive.
        /// </summary>
        private static System.Timers.Timer _ClickTimer;
        /// <summary>
        /// Static reference to the running tray instance, assigned only once the constructor gets
        /// past every early return.
        /// </summary>
        internal static DalvoniaTaskBarIcon sysTray = null;

        private static Forms.ErrorForm _errForm;

        private static Thread _StatusUpdateThread;
        private static Thread _logCleanerThread;
        private static BackupStatusReport _reportManager;
        /// <summary>
        /// Managed thread id of the thread that built the tray icon, recorded at the start of the
        /// constructor.
        /// </summary>
        private static int s_GUICreationThreadID = 0;

        /// <summary>
        /// Starts true.
        /// </summary>
        bool bStop = true; 
        
        bool bBackupStarted = false; 


        /// <summary>
        /// Constant used as the company name.
        /// </summary>
        public const string COMPANY_NAME = "Zenmevio";
        public const string PRODUCT_NAME = "Dalvonia";

        /// <summary>
        /// File name constant for a logon-failure marker.
        /// </summary>
        public const string LOG_ON_FAILURE_FILE = "logonfail";
        private static Arguments _CommandLine;
        
        /// <summary>
        /// Time of the last activation-state reload in the status loop; MinValue makes the first
        /// comparison see a very large gap.
        /// </summary>
        private DateTime LastStateCheck = DateTime.MinValue;

        private static Forms.Update.UpdateManager _UpdateManager;

        /// <summary>The one engine, DalvoniaGUI's (the WX dialogs the dashboard opens use this name).</summary>
        public static DalvoniaBackupManager oBackupManager
        {
            get { return DalvoniaGUI.oBackupManager; }
            set { DalvoniaGUI.oBackupManager = value; }
        }

        /// <summary>
        /// Last pending count, progress message and protection level, kept as statics and
        /// initialised to 0, empty and Protected.
        /// </summary>
        public static int nLastPendingCount = 0;
        public static string slastProgressMessage = string.Empty;
        public static ProtectionLevel enumLastPL = ProtectionLevel.Protected;

        private static SimpleErrorMessage updateDialog = null;

        private static Forms.UpdateDialog m_dlgUpdate = null;

        private object _trialCheckLock = new object();
        private static System.Timers.Timer _CheckTrialExpired;
        private static String test;

        private static BackupManagerStatus _lastStatusBeforeChange;

        private Forms.ErrorForm m_ef;
        private static SimpleErrorMessage msgDlg;

        /// <summary>
        /// Set by ScheduleStartElapsed when the run was started by the schedule.
        /// </summary>
        bool bIsCheckForBackupEnd = false;

        /// <summary>
        /// Set when CheckUpdateStatus aborts a backup for a mandatory update; cleared once the
        /// backup has been restarted.
        /// </summary>
        private bool _ForcedAbortForUpdate = false;
        /// <summary>
        /// Status seen at the moment of that forced abort, used to choose whether the restart also
        /// calls vStartBackupNow.
        /// </summary>
        private BackupManagerStatus _lastStatusBeforeUpdateCheckAbort = BackupManagerStatus.DONE_RUNNING;

        /// <summary>
        /// Zero ticks, the earliest DateTime value.
        /// </summary>
        private DateTime _lastBallonShowed = new DateTime(0L);
        /// <summary>
        /// Starts non-signaled.
        /// </summary>
        private ManualResetEvent m_mreClosedUI = new ManualResetEvent(false);
        private bool m_bAnimationStarted = false;
        private bool bFormClosing = false;

        /// <summary>
        /// Builds the tray icon and reports startup problems through returnedErrorCode rather than
        /// throwing, so the caller must check it after construction. The error code comes from init
        /// and selects the startup route. On any code other than NONE or restore mode, the
        /// constructor returns early. It then skips the update manager, the sysTray assignment, the
        /// session handlers and the worker threads.
        /// </summary>
        public DalvoniaTaskBarIcon(Forms.MainSmall appMainForm, ref DalvoniaSharedLib.DalvoniaErrorCodes returnedErrorCode, bool ShowInDock = false)
            : base(false)
        {
            // Hooks the scheduler's updater delegate before anything else, so scheduler updates
            // can reach this instance while the rest of setup runs.
            TaskScheduler.UpdaterFunction += new TaskScheduler.ParamsUpdater(TaskSchedulerUpdater);
            s_GUICreationThreadID = Thread.CurrentThread.ManagedThreadId;
            _MainUI = appMainForm;

            // Parses Program.s_args; everything below branches on the code it returns.
            returnedErrorCode = init(Program.s_args);
            InitTrayIcons();
            // Shows the normal icon straight after loading, before the engine exists.
            SetNormalState();

            _ClickTimer = new System.Timers.Timer();
            // Matching the single-click delay to the OS double-click time keeps a double click
            // from also firing the single-click action.
            _ClickTimer.Interval = SysEnvironment.GetDoubleClickTime();
            _ClickTimer.Enabled = false;
            _ClickTimer.Elapsed += new ElapsedEventHandler(ClickTimeOut);

            InitializeBackupManager(false);

            eventShowError += new DalvoniaTaskBarIcon.ShowErrorDialogDelegate(ShowError);
            _eventOpenDash += new DalvoniaTaskBarIcon.OpenDashboardDelegate(OpenDashBoard);
            _eventResetOnlineError += new DalvoniaTaskBarIcon.ResetOnlineErrorDelegate(ResetOnlineError);
            _evenShowBalloon += new DalvoniaTaskBarIcon.ShowBalloonDelegate(ShowRunningBalloon);
            _eventStartRestore += new DalvoniaTaskBarIcon.StartRestoreDelegate(StartRestore);
            // Subscribes before any route can trigger an account action, so a completion is never
            // missed.
            accountManager._actionComplete += accountManager__actionComplete;

            m_evtTerminateSignal.Reset();

            // Restore mode sets the app mode, checks activation and opens the restore UI on its
            // own STA thread. It does not return afterwards, so setup continues to the update
            // manager and worker threads.
            if (returnedErrorCode == DalvoniaErrorCodes.GUI_STARTED_IN_RESTORE_MODE) {
                //we need to do check the activation state
                Program._appMode = Program.AppMode.AppModeRestore;
                ActivationManager m_activationManager = new ActivationManager();
                m_activationManager._actionComplete += activationManager__actionComplete;
                m_activationManager.GetActivationState(returnedErrorCode);
                // Starts a new restore thread only if none exists or the previous one has
                // finished, so two restore windows are never opened at once.
                if (_ThreadInvokeRestoreUI == null || !_ThreadInvokeRestoreUI.IsAlive) {
                    _ThreadInvokeRestoreUI = new Thread(() => StartRestore(true, false));
                    // The restore UI needs a single-threaded apartment, which a new Thread does
                    // not have by default.
                    _ThreadInvokeRestoreUI.SetApartmentState(ApartmentState.STA);
                    _ThreadInvokeRestoreUI.Start();
                }
            }
            else
            {
                if (returnedErrorCode != DalvoniaErrorCodes.NONE)
                {
                    GUIlogger.LogToFile("Terminate GUI EXE: ErrorCode: " + returnedErrorCode.ToString(), GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Generic);
                    return;
                }

                ActivationManager activationManager = new ActivationManager();
                activationManager._actionComplete += activationManager__actionComplete;

                // With a PassCheck argument the program runs the access check and then exits. It
                // ends with code 0 if IsAccessCheckSuccess is true and -1 otherwise, and never
                // shows the tray.
                if (_CommandLine["PassCheck"] != null) {
                    DoExcuteAction(true);
                    // The argument is read again after DoExcuteAction, and the process exits only
                    // if it is still present at that point.
                    if (_CommandLine["PassCheck"] != null) {
                        Environment.Exit(IsAccessCheckSuccess == true ? 0 : -1);
                    }
                }

                activationManager.GetActivationState(returnedErrorCode);
                // The activation check decides through _bNeedToStart whether the tray goes on
                // starting.
                if (!_bNeedToStart)
                    return;
            }

            _UpdateManager = new Dalvonia.Forms.Update.UpdateManager();
            _UpdateManager._evenUpdateDownloadComplete += new Dalvonia.Forms.Update.UpdateManager.UpdateDownloadComplete(UpdateDownloadComplete);

            // Published only here, so code that reads sysTray sees null whenever startup stopped
            // early.
            sysTray = this;
            AddEventListener(WX.Event.EvtIdEndSession, new WX.EventListener(OnSessionEvent), this);
            AddEventListener(WX.Event.EvtIdQueryEndSession, new WX.EventListener(OnQueryEndSession), this);
            EvtTaskBarLeftDClick(new EventListener(OnDoubleClicked));
            _reportManager = new BackupStatusReport();
            _reportManager.StartReportThreads();
            // Registers the process-exit handler before the worker threads start.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(OnProcessExit);
            // Status polling and log cleaning run on their own threads, so the UI thread is never
            // blocked by them.
            _StatusUpdateThread = new Thread(new ThreadStart(() => UpdateStatusData()));
            _StatusUpdateThread.Start();
            _logCleanerThread = new Thread(new ThreadStart(CleanLogs));
            _logCleanerThread.Start();
        }

        protected override void CallDTor()
        {
            Console.WriteLine("Now Will Call Destructor of DalvoniaTaskBarIcon");
            base.CallDTor();
        }

        private void OnExternalCommandReceived(string sCMD)
        {
            Console.WriteLine("\n\n**** External Command received : {0}\n\n", sCMD);
            ExecuteAction(sCMD);
        }

        private void OnSessionEvent(object sender, WX.Event ev)
        {
            // The end-session event is cast to CloseEvent so LoggingOff can be read; the handler
            // only shows a message box.
            CloseEvent evSession = (CloseEvent)ev;
            MessageDialog.MessageBox(String.Format("Session Event , {0}", evSession.LoggingOff ? " LOGGING OFG" : "NOT loggingoff"));
        }


        /// <summary>
        /// On the query before the session ends, a server-mode install with interval backup off and
        /// no user-requested exit gets a run-marker file while a backup is running. The overlay
        /// engine is stopped in every case, even when the marker step is skipped.
        /// </summary>
        private void OnQueryEndSession(object sender, WX.Event ev)
        {
            
            if (_settingsObj.IsServerMode() && !_settingsObj._Configurations.EnableBackupInterval && !_bIsUserExit)
            {
                if (oBackupManager != null)
                {
                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.RUNNING)
                    {
                        try
                        {
                            // Creates the marker only when it is missing, so an existing file is
                            // left untouched.
                            String sServerIntervalFile = _settingsObj.GetServerRunFile();
                            if (!File.Exists(sServerIntervalFile))
                            {
                                File.Create(sServerIntervalFile);
                            }
                        }
                        catch (Exception)
                        {
                            //do nothing
                        }
                    }
                }
            }
            // Stops the overlay engine whether or not the server-mode conditions above matched.
            if (oBackupManager != null)
            {
                oBackupManager.vStopOvelrayEngine();
            }
        }

        /// <summary>
        /// A double click and a taskbar click both open the dashboard through the same handler.
        /// </summary>
        private void OnDoubleClicked(object sender, WX.Event ev)
        {
            OnOpenDashboard(sender, ev);
        }

        private void OnTaskbarClicked(object sender, WX.Event ev)
        {
            OnOpenDashboard(sender, ev);
        }

        /// <summary>
        /// Runs a process with no window, waits for it to finish and returns its exit code, handing
        /// back standard output only. Standard error is read asynchronously while standard output
        /// is read to the end. Draining both pipes at once keeps the child from blocking on a full
        /// pipe before it exits.
        /// </summary>
        public static int Execute(string exe, string args, out string output)
        {

            ProcessStartInfo info = new ProcessStartInfo(exe, args);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            StreamReader outs = null, errs = null;
            Process p = Process.Start(info);
            errs = p.StandardError;
            var errorTask = errs.ReadToEndAsync();
            outs = p.StandardOutput;
            string rest = outs.ReadToEnd();
            // WaitForExit comes after both streams are being drained, and the stderr task is
            // awaited only after the process has ended.
            p.WaitForExit();
            string errrs = errorTask.Result;
            int exitCode = p.ExitCode;
            p.Close();
            output = rest;

            return exitCode;
        }

        /// <summary>
        /// Reports whether macOS is in dark mode by reading the global AppleInterfaceStyle default.
        /// A non-zero exit code, which the command gives when the key is not set, means light mode.
        /// Other platforms always get false.
        /// </summary>
        public static Boolean IsMacDarkThemeEnabled()
        {
            if (Platform.IsMacRunning()) {
                Console.WriteLine("IsMacDarkThemeEnabled ???");
                string lsOutPut = string.Empty;
                int res = Execute("defaults", "read -g AppleInterfaceStyle", out lsOutPut);
                if (res != 0) {
                    // No Dark Mode ...
                    return false;
                }
                // The command output ends with a newline, so the comparison includes it and
                // ignores case: an output of "Dark\n" compares as 0 and gives true.
                var cr = String.Compare(lsOutPut, "Dark\n", true);
                Console.WriteLine("Comparing output {0} with the word Dark is : {1}",lsOutPut,cr);
                return cr == 0;
            }
            return false;
        }

        /// <summary>
        /// Fills the normal, warning, pause and success icons and the twelve animation frames.
        /// Unbranded builds load named resource icons. Branded builds take their bitmaps from brand
        /// resources and choose the white normal icon in dark mode.
        /// </summary>
        private void InitTrayIcons()
        {
            // SET ICONS Here ...

            if (!Settings.GetInstance()._brandingVars.IsBranded)
            {
                /*Classic Mode; no change*/
                _NormalIcon = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _WarningIcon = WX.Xml.XmlResource.Get().LoadIcon("exclimnation.ico");
                _PauseIcon = WX.Xml.XmlResource.Get().LoadIcon("pause.ico");
                _SuccessIcon = WX.Xml.XmlResource.Get().LoadIcon("protected.ico");

                _aAnimateIcons = new Icon[12];
                _aAnimateIcons[0] = WX.Xml.XmlResource.Get().LoadIcon("systemtray1.ico");
                _aAnimateIcons[1] = WX.Xml.XmlResource.Get().LoadIcon("systemtray2.ico");
                _aAnimateIcons[2] = WX.Xml.XmlResource.Get().LoadIcon("systemtray3.ico");
                _aAnimateIcons[3] = WX.Xml.XmlResource.Get().LoadIcon("systemtray4.ico");
                _aAnimateIcons[4] = WX.Xml.XmlResource.Get().LoadIcon("systemtray5.ico");
                _aAnimateIcons[5] = WX.Xml.XmlResource.Get().LoadIcon("systemtray6.ico");
                _aAnimateIcons[6] = WX.Xml.XmlResource.Get().LoadIcon("systemtray7.ico");
                _aAnimateIcons[7] = WX.Xml.XmlResource.Get().LoadIcon("systemtray8.ico");
                _aAnimateIcons[8] = WX.Xml.XmlResource.Get().LoadIcon("systemtray9.ico");
                _aAnimateIcons[9] = WX.Xml.XmlResource.Get().LoadIcon("systemtray10.ico");
                _aAnimateIcons[10] = WX.Xml.XmlResource.Get().LoadIcon("systemtray11.ico");
                _aAnimateIcons[11] = WX.Xml.XmlResource.Get().LoadIcon("systemtray12.ico");
            }
            else
            {
                Console.WriteLine("Loading Branded Icons ....");
                // A dark menu bar needs the white variant, so the dark-theme flag picks which
                // brand image is tried first.
                Boolean lbIsWhite  = IsMacDarkThemeEnabled();
                WX.Bitmap imgNormal = null;
                Console.WriteLine("** Backup -- Dark Theme is {0}", lbIsWhite);
                if (lbIsWhite)
                {
                    // The white image is used only if its file exists in the brand images folder;
                    // otherwise the dark-theme path falls back to the normal image.
                    if (File.Exists(Path.Combine(_settingsObj.GetBrandImagesPath(), "ICO_CLOUD_NORMAL_WHITE")))
                    {
                        imgNormal = GHelper.GetResourceImage("ICO_CLOUD_NORMAL_WHITE") as WX.Bitmap;
                        Console.WriteLine("icon was set to white icon");
                    }
                    else
                    {
                        imgNormal = GHelper.GetResourceImage("ICO_CLOUD_NORMAL") as WX.Bitmap;
                        Console.WriteLine("icon was set to normal icon");
                    }
                }
                else
                {
                    imgNormal = GHelper.GetResourceImage("ICO_CLOUD_NORMAL") as WX.Bitmap;
                    Console.WriteLine("icon was set to normal icon");
                }


                // Now DEBUG EGINE
                if ( imgNormal != null ) {
                    Console.WriteLine("ICO_CLOUD_NORMAL successfully loaded as Bitmap with size ({0}, {1}) ",imgNormal.Width,imgNormal.Height );
                    // The icon is built only from a loaded bitmap; if imgNormal is null,
                    // _NormalIcon keeps its old value and the check below throws.
                    _NormalIcon = new WX.Icon(imgNormal);
                    if ( _NormalIcon != null ) {
                        Console.WriteLine("Icon is instancieated out of Bitmap with size ({0}, {1}) ", _NormalIcon.Width,_NormalIcon.Height);
                    } else {
                        Console.WriteLine("Icon is null");
                    }
                }


                Console.WriteLine("Now. continute into release code ...");
                // In branded mode the warning, pause and success states all reuse the normal brand
                // bitmap, so a state change does not alter the branded icon.
                _WarningIcon = new WX.Icon(GHelper.GetResourceObject("ICO_CLOUD_NORMAL") as WX.Bitmap);
                _PauseIcon = new WX.Icon(GHelper.GetResourceObject("ICO_CLOUD_NORMAL") as WX.Bitmap);
                _SuccessIcon = new WX.Icon(GHelper.GetResourceObject("ICO_CLOUD_NORMAL") as WX.Bitmap);

                // Throws if the normal icon is missing or empty, which stops construction. This
                // check runs after the other state icons are built.
                if (_NormalIcon == null || _NormalIcon.IsNull())
                    throw new Exception("Icons did not load successfully");
                _aAnimateIcons = new Icon[12];
                // Frame 0 is the brand bitmap and frames 1 to 11 are the same resource icon, so
                // the branded animation alternates between only two images.
                _aAnimateIcons[0] = new WX.Icon(imgNormal);
                _aAnimateIcons[1] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[2] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[3] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[4] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[5] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[6] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[7] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[8] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[9] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[10] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
                _aAnimateIcons[11] = WX.Xml.XmlResource.Get().LoadIcon("cloud.ico");
            }
        }

        /// <summary>
        /// Endless polling loop that rebuilds the tooltip and icon about every 500 ms from
        /// _lastBackupStatus and the engine status, then applies game mode. It stops only by
        /// returning when the engine is null while activated, or when any exception ends the loop
        /// after being written to the console.
        /// </summary>
        private void UpdateStatusData_OLD()
        {
            try
            {
                while (true)
                {
                    // A server logon error is checked only when the server runs as the same user.
                    if (_settingsObj.IsServerAndSameUser())
                    {
                        if (IsServerLogonError())
                        {
                            DalvoniaGUI.CheckServerError();

                        }
                    }
                    lock (UIStatusLock)
                    {
                        String s_UIMsg = GHelper.GetResourceString("APP_TITLE", true);
                        DateTime current = DateTime.Now;
                        // While not active, the activation state is reloaded at most about once a
                        // minute, going by the minutes part of the elapsed time.
                        if ((current - LastStateCheck).Minutes >= 1 && _Zoolzsettings._State != Settings.ActivationState.ACTIVE)
                        {
                            _Zoolzsettings.LoadState();
                            LastStateCheck = current;
                        }


                        if (_Zoolzsettings._State == Settings.ActivationState.ACTIVE)
                        {
                            if (oBackupManager == null)
                                return;

                            BackupManagerStatus backupStatus = oBackupManager.GetBackupManagerStatus();
                            s_UIMsg += "\n";
                            s_UIMsg += GHelper.GetResourceString("IDS_PROTECTION_LEVEL", true) + " " + GetProtectionLevelString(_lastBackupStatus.protectionLevel);
                            // Running or scanning shows the animation and progress text, unless
                            // the online error is the maximum-trial code, which falls through to
                            // the idle branch.
                            if ((backupStatus == BackupManagerStatus.RUNNING || backupStatus == BackupManagerStatus.SCANNING) && _lastBackupStatus.OnlineError != DalvoniaErrorCodes.ONLINE_MAX_TRIAL_REACHED)
                            {
                                StartAnimationTimer(this, new EventArgs());
                                if (string.IsNullOrEmpty(_lastBackupStatus.FileName))
                                {
                                    s_UIMsg += "\n";
                                    s_UIMsg += GHelper.GetResourceString("IDS_CALCULATING", true);
                                }
                                else if (_lastBackupStatus.ProgressState == BackupProgressState.ParsingFiles
                                    || _lastBackupStatus.ProgressState == BackupProgressState.LookingForAnalysisFiles
                                    || _lastBackupStatus.ProgressState == BackupProgressState.InApp_Encryption
                                    || _lastBackupStatus.ProgressState == BackupProgressState.PrepareFile)
                                {
                                    s_UIMsg += "\n";
                                    s_UIMsg += GHelper.GetResourceString("IDS_CALCULATING", true);
                                }
                                else
                                {
                                    string s_localized_last_command = string.Empty;
                                    switch (_lastBackupStatus.ProgressState)
                                    {
                                        case BackupProgressState.CopyingFile:
                                            {
                                                s_localized_last_command = GHelper.GetResourceString("IDS_STATUS_COPYING", true) + ":";
                                            }
                                            break;
                                        case BackupProgressState.Archiving:
                                            {
                                                s_localized_last_command = GHelper.GetResourceString("IDS_STATUS_PREPARING", true) + ":";
                                            }
                                            break;
                                        case BackupProgressState.UploadingFile:
                                            s_localized_last_command = GHelper.GetResourceString("IDS_STATUS_UPLOADING", true) + ":";
                                            break;
                                    }

                                    // A backup that makes progress clears any stored online error.
                                    if (LastOnlineError != DalvoniaErrorCodes.NONE)
                                        ResetOnlineErrorPublic();

                                    // A progress state not listed in the switch leaves the command
                                    // text empty, which falls back to the calculating message.
                                    if (string.IsNullOrEmpty(s_localized_last_command))
                                    {
                                        s_UIMsg += "\n";
                                        s_UIMsg += GHelper.GetResourceString("IDS_CALCULATING", true);
                                    }
                                    else
                                    {
                                        // The 60-character cap is checked against the whole
                                        // tooltip: current text, newline, command, spaces and six
                                        // more characters for the percentage, plus the file name.
                                        string sTrunecActionName = s_UIMsg + "\n" + s_localized_last_command + " ";
                                        int nLengthOfTrunecAction = sTrunecActionName.Length + " ".Length;
                                        nLengthOfTrunecAction += 6;
                                        if (nLengthOfTrunecAction + _lastBackupStatus.FileName.Length > 60)
                                        {
                                            // Budget handed to LimitPath: 60 minus command length,
                                            // file name length and 3. With a 10-character command
                                            // and a 30-character name this gives 60 - 43 = 17.
                                            int mnMaxLimitedTextCount = 60 - (s_localized_last_command.Length + _lastBackupStatus.FileName.Length + 3);
                                            string sTrunecCurrentFile = GHelper.LimitPath(_lastBackupStatus.FileName, mnMaxLimitedTextCount);
                                            if (!string.IsNullOrEmpty(sTrunecCurrentFile))
                                            {
                                                // When truncation succeeds the tooltip is replaced
                                                // by one line of command, shortened path and
                                                // percentage, dropping the title and protection
                                                // lines.
                                                s_UIMsg = s_localized_last_command;
                                                s_UIMsg += " ";
                                                s_UIMsg += sTrunecCurrentFile;
                                                s_UIMsg += string.Format(" ({0}%)", _lastBackupStatus.FileProgressPercentage);
                                            }
                                            else
                                            {
                                                s_UIMsg += "\n";
                                                s_UIMsg += GHelper.GetResourceString("IDS_CALCULATING", true);
                                            }
                                        }
                                        else
                                        {
                                            // A message that fits keeps the title and protection
                                            // lines and puts the command and full file name on
                                            // separate lines.
                                            s_UIMsg += "\n";
                                            s_UIMsg += s_localized_last_command;
                                            s_UIMsg += "\n";
                                            s_UIMsg += _lastBackupStatus.FileName;
                                            s_UIMsg += string.Format("({0}%)", _lastBackupStatus.FileProgressPercentage);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                StopAnimationTimer(this, new EventArgs());
                                if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.NONE)
                                {
                                    // With no online error, the icon shows paused, protected or
                                    // normal state, and only the paused case adds text.
                                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED)
                                    {
                                        SetPauseState();
                                        s_UIMsg += "\n";
                                        s_UIMsg += GHelper.GetResourceString("IDS_TT_PAUSED", true);
                                    }
                                    else
                                    {
                                        if (_lastBackupStatus.protectionLevel == ProtectionLevel.Protected)
                                            SetSuccessState();
                                        else
                                            SetNormalState();

                                    }
                                }
                                else
                                {
                                    string sErrorStatus = GetErrorStatus(_lastBackupStatus.OnlineError);

                                    if (!String.IsNullOrEmpty(sErrorStatus))
                                    {
                                        // The maximum-trial error keeps the normal icon while
                                        // other online errors show the warning icon; both replace
                                        // the tooltip with the title and error text.
                                        if (_lastBackupStatus.OnlineError == DalvoniaErrorCodes.ONLINE_MAX_TRIAL_REACHED)
                                            SetNormalState();
                                        else
                                        	SetWarningState();

                                        s_UIMsg = GHelper.GetResourceString("APP_TITLE", true);
                                        s_UIMsg += "\n";
                                        s_UIMsg += sErrorStatus;

                                        // Records the error after the icon and text are set.
                                        SetOnlineError(_lastBackupStatus.OnlineError);
                                    }
                                    else
                                    {
                                        // An error code with no status string is treated as idle:
                                        // icon by protection level and a waiting-for-next-run
                                        // message.
                                        if (_lastBackupStatus.protectionLevel == ProtectionLevel.Protected)
                                            SetSuccessState();
                                        else
                                            SetNormalState();
                                        s_UIMsg += "\n";
                                        s_UIMsg += GHelper.GetResourceString("IDS_STATUS_WAITING_NEXT_RUN", true);   
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any non-active activation state shows the warning icon with the
                            // awaiting-activation text.
                            s_UIMsg = GHelper.GetResourceString("APP_TITLE", true) + "\n" + GHelper.GetResourceString("IDS_TT_AWAITING_ACTIVATE", true);
                            SetIcon(_WarningIcon, s_UIMsg);
                        }
                    }
                    Thread.Sleep(500);
                    // Game mode pauses the backup while a full-screen app runs and sets _stopMode
                    // to StopModeGame, which marks the pause as its own.
                    if (_settingsObj._Configurations.Gamemode)
                    {
                        bool AnyFullScreenAppRunning = Platforms.NotificationStateCheck.IsFullScreenAppRunning();

                        if (AnyFullScreenAppRunning)
                        {
                            if (oBackupManager != null && oBackupManager.GetBackupManagerStatus() !=BackupManagerStatus.PAUSED)
                            {
                                CoreStaticMembers.ologger.LogToFile("Turning Game mode on - pausing backup");
                                oBackupManager.vPauseBackup();
                                _stopMode = StopMode.StopModeGame;
                            }
                        }
                        else if (!AnyFullScreenAppRunning)
                        {
                            // Resumes only a pause that game mode caused, so a pause set by the
                            // user stays in place after the full-screen app closes.
                            if (oBackupManager != null && _stopMode == StopMode.StopModeGame && oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED) //if the pause is already user pause don't do anythimg
                            {
                                CoreStaticMembers.ologger.LogToFile("Turning Game mode off - resuming backup");
                                oBackupManager.vResumeBackup();
                            }
                            // Clears the game stop mode once no full-screen app is running,
                            // whether or not a resume happened.
                            if (_stopMode == StopMode.StopModeGame)
                                _stopMode = StopMode.StopModeNone;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in UpdateUserStatusData : " + ex.Message);
            }
        }

        /// <summary>
        /// Only sets the invariant culture on the timer thread, under _trialCheckLock so calls on
        /// overlapping timer threads do not run at the same time.
        /// </summary>
        private void OnTrialExpiredTimeElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_trialCheckLock)
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            }
        }

        /// <summary>
        /// Timer handler: sets the invariant culture on the pool thread, flags a check for the end
        /// of the backup when the run was started by the schedule, then stops the timer so it fires
        /// once.
        /// </summary>
        private void ScheduleStartElapsed(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            if (IsStartedBySchedule)
            {
                bIsCheckForBackupEnd = true;
            }
            _BackupEndCheckTimer.Stop();
        }

        /// <summary>
        /// Pauses and resumes work around mandatory updates. While the update level is MANDATORY, a
        /// running or scanning backup is aborted and the status at that moment is saved. At any
        /// other level, a backup aborted this way is restarted with an analysis initialization
        /// scan. The backup starts immediately as well only if it had been RUNNING, so one aborted
        /// while SCANNING gets only the scan, not vStartBackupNow.
        /// </summary>
        private void CheckUpdateStatus(BackupManagerStatus status)
        {
            Configurations configs = Settings.GetInstance()._Configurations;
            if (configs.updateLevel == Configurations.UpdateLevel.MANDATORY)
            {
                if (status == BackupManagerStatus.RUNNING || status == BackupManagerStatus.SCANNING)
                {
                    // Abort and Terminate ...
                    oBackupManager.vAbortbackup(true);
                    // The flag and saved status are set only after the abort call, so the restart
                    // branch runs only after an abort that this method itself made.
                    _ForcedAbortForUpdate = true;
                    _lastStatusBeforeUpdateCheckAbort = status;
                }
            }
            else
            {
                //if aborted previously on an update ... re-open it now ...
                if (_ForcedAbortForUpdate )
                {
                    // Restart the BKP Process ...
                    oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.AnalysisInitialization,true);
                    if (_lastStatusBeforeUpdateCheckAbort == BackupManagerStatus.RUNNING)
                    {
                        oBackupManager.vStartBackupNow();
                    }
                    // Cleared after the restart so a later non-mandatory check does not start the
                    // backup again.
                    _ForcedAbortForUpdate = false;
                }
            }

        }



    }
}
