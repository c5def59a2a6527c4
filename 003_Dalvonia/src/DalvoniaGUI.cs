
/*
 * Starts the backup client's tray process and keeps it running. Main checks native prerequisites,
 * sets exception handling and DPI mode, then calls init, whose return code picks one of four
 * modes: a restore UI, a CES wizard, normal activation, or an early exit. In normal mode it then
 * starts the REST comm client, the update manager, throttle state, report threads, service checks,
 * the tray icon and brand migration, and finally blocks in the WinForms message loop. Meanwhile a
 * foreground BackupMonitor thread shares oBackupManager with the rest of the process under
 * _backupManagerLock, aborting for mandatory updates and re-creating the manager when it never
 * initialized. Static logging helpers send everything through the single _GUI logger once it
 * exists.
 */
using GenieLog;


using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using SharedLib;
using System.Threading;
using System.Windows.Forms;


using Dalvonia.ServiceCheck;
using Dalvonia.Theme;

using DalvoniaSharedLib;
using Dalvonia.Migrator;
using Dalvonia.BackupManager;
using Dalvonia.CommClient;
using Dalvonia.CommonTypes;
using DevNet.Global.Cache;
using static Dalvonia.CommonTypes.MachineInfo;

namespace Dalvonia
{
    partial class DalvoniaGUI : SharedEvents
    {
        #region private declaration
        /// <summary>
        /// Parsed command line; the indexer gives null for a switch that was not passed, which the
        /// PassCheck, Backup, Shutdown and ShutdownSrv tests in Main rely on.
        /// </summary>
        static Arguments _CommandLine;
        [DllImport("shell32.dll", SetLastError = true)]
        static extern int SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] string AppID);
        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Per-monitor DPI awareness; Main calls it only when the OS reports 6.3 or later, and
        /// falls back to SetProcessDPIAware on 6.0 to 6.2.
        /// </summary>
        [DllImport("SHCore.dll", SetLastError = true)]
        static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

        [DllImport("SHCore.dll", SetLastError = true)]
        static extern void GetProcessDpiAwareness(IntPtr hprocess, out PROCESS_DPI_AWARENESS awareness);

        [DllImport("user32.dll")]
        static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("shell32.dll", SetLastError = true)]
        static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        static extern uint SetNamedSecurityInfoW(string pObjectName, SE_OBJECT_TYPE ObjectType, SECURITY_INFORMATION SecurityInfo, IntPtr psidOwner, IntPtr psidGroup, IntPtr pDacl, IntPtr pSacl);

        [DllImport("Advapi32.dll", SetLastError = true)]
        static extern bool ConvertStringSidToSid(string StringSid, ref IntPtr Sid);

        public GenieLog.Logger GUIlogger;

        private static Settings _settingsObj;
        static System.Resources.ResourceManager dalvoniaRes;

        public static DalvoniaBackupManager oBackupManager;
        public static SysTrayApp sysTray;

        public static int nLastPendingCount = 0;
        public static string slastProgressMessage = null;
        public static ProtectionLevel enumLastPL;
        static Forms.ErrorForm _errForm;
        static Dalvonia.CopyEncryptAndShipWizard.CESDashboardNotifications _cesErrForm;

        public static BackupStatusReport _reportManager;

        private System.Timers.Timer _updateIdleTimer;
        #endregion
        #region consts
        public const string COMPANY_NAME = "Zenmevio";
        public const string PRODUCT_NAME = "Dalvonia";
        public const string LOG_ON_FAILURE_FILE = "logonfail";
        #endregion  

        private NotifyIcon notifyIcon;

        #region Windows Messages
        /// <summary>
        /// These values follow the Win32 header constants of the same names and must stay identical
        /// to them to match what Windows sends.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x11;
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMQUERYSUSPEND = 0x0000;
        private const int PBT_APMRESUMESUSPEND = 0x0007;
        private const int PBT_APMQUERYSTANDBY = 0x0001;
        private const int PBT_APMQUERYSUSPENDFAILED = 0x0002;
        private const int PBT_APMQUERYSTANDBYFAILED = 0x0003;
        private const int PBT_APMSUSPEND = 0x0004;
        private const int PBT_APMSTANDBY = 0x0005;
        private const int PBT_APMRESUMECRITICAL = 0x0006;
        private const int PBT_APMRESUMESTANDBY = 0x0008;
        private const int PBTF_APMRESUMEFROMFAILURE = 0x00000001;
        private const int PBT_APMBATTERYLOW = 0x0009;
        private const int PBT_APMPOWERSTATUSCHANGE = 0x000A;
        private const int PBT_APMOEMEVENT = 0x000B;
        private const int PBT_APMRESUMEAUTOMATIC = 0x0012;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 0x00000005;
        private const int DBT_DEVTYP_HANDLE = 0x00000006;
        private const int BROADCAST_QUERY_DENY = 0x424D5144;
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x00000002;
        #endregion

        /// <summary>
        /// Read and written from several threads, so both accessors take _LastErrorLock so that a
        /// reader never sees a half-done update.
        /// </summary>
        public static DalvoniaErrorCodes LastOnlineError
        {
            get
            {
                lock (_LastErrorLock)
                {
                    return _LastOnlineErrorCode;
                }
            }
            set
            {
                lock (_LastErrorLock)
                {
                    _LastOnlineErrorCode = value;
                }

            }
        }

        public override event ActionCompeleteDelegate ActionCompelete;

        /// <summary>
        /// Stores the Windows session id of this process, so later code can tell which logon
        /// session the tray instance belongs to.
        /// </summary>
        private static void SetDalvoniaSessionId()
        {
            Process currProcess = Process.GetCurrentProcess();
            _nSessionId = currProcess.SessionId;
        }

        #region Client update check Message on idle
        /// <summary>
        /// Looks for the main client by process name, which is the branded executable name when
        /// branding is on and PROCESSNAME otherwise; returns null when none is running.
        /// </summary>
        private static Process GetDalvoniaProcess()
        {
            String ProcessNameIntel = PROCESSNAME;
            if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                ProcessNameIntel = Settings.GetInstance()._brandingVars.ProductExeName;
                // Process.ProcessName has no extension, so ".exe" is cut from the last occurrence
                // onward, e.g. "Product.exe" becomes "Product"; the match is case-sensitive, so
                // ".EXE" is left in place.
                int index = ProcessNameIntel.LastIndexOf(".exe");
                if (index != -1)
                {
                    ProcessNameIntel = ProcessNameIntel.Remove(index, ProcessNameIntel.Length - index);
                }
            }
            LogToFile("Looking for precess: " + ProcessNameIntel, LogActionType.Log);
            Process[] cProcessHs = Process.GetProcesses();
            // Returns the first match in enumeration order, which may be this very process; the
            // comparison is exact and case-sensitive.
            foreach (Process p in cProcessHs)
            {
                if (p.ProcessName == ProcessNameIntel)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetDalvoniaProcess for the restore executable, but a non-empty
        /// processName wins over both the branded name and PROCESSNAMERESTORE.
        /// </summary>
        private static Process GetRestoreProcess(String processName = "")
        {
            String ProcessNameIntel = PROCESSNAMERESTORE;
            if (!String.IsNullOrEmpty(processName))
            {
                ProcessNameIntel = processName;
            }
            else if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                ProcessNameIntel = Settings.GetInstance()._brandingVars.RestoreExeName;
                int index = ProcessNameIntel.LastIndexOf(".exe");
                if (index != -1)
                {
                    ProcessNameIntel = ProcessNameIntel.Remove(index, ProcessNameIntel.Length - index);
                }
            }
            LogToFile("Looking for precess: " + ProcessNameIntel, LogActionType.Log);
            Process[] cProcessHs = Process.GetProcesses();
            foreach (Process p in cProcessHs)
            {
                if (p.ProcessName == ProcessNameIntel)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// All three helpers drop the message silently until _GUI and its logger exist, so calls
        /// made before init() completes leave no trace.
        /// </summary>
        public static void LogToFile(string sMEssage, LogActionType type = LogActionType.Log, LogActionStatus stat = LogActionStatus.Log)
        {
            if (_GUI != null && _GUI.GUIlogger != null)
            {
                _GUI.GUIlogger.LogToFile(sMEssage, stat, type);
            }
        }

        public static void LogError(string sMEssage)
        {
            if (_GUI != null && _GUI.GUIlogger != null)
            {
                _GUI.GUIlogger.LogToFile(sMEssage, LogActionStatus.Log, LogActionType.Error);
            }
        }

        public static void LogException(string sMEssage, System.Exception ex)
        {
            if (_GUI != null && _GUI.GUIlogger != null)
            {
                _GUI.GUIlogger.LogException(sMEssage, ex);
            }
        }

        /// <summary>
        /// Reads the file version of the main executable in the root directory; the result is true
        /// only when Policy flags that version as mandatory and a target version is configured. A
        /// missing file makes FileVersionInfo throw, which BackupMonitor catches.
        /// </summary>
        public static bool IsMandatoryUpdate()
        {
            var info = FileVersionInfo.GetVersionInfo(Settings.GetInstance()._DalvoniaPaths.RootDirectory + Settings.GetInstance().MainExecName);
            bool result = Policy.IsMandatoryUpdate(info.FileVersion) && !String.IsNullOrEmpty(Settings.GetInstance()._Configurations.MandatoryUpdateVersionNumber);
            return result;
        }

        #endregion
        /// <summary>
        /// Aborts both file and SQL backups of any current manager before replacing it, so two
        /// managers never run at once.
        /// </summary>
        public static void InitializeBackupManager(bool bStartBackup = false)
        {
            if (oBackupManager != null)
            {
                oBackupManager.vAbortbackup();
                oBackupManager.vAbortSQLbackup();
                oBackupManager = null;
            }
            // During a mandatory update oBackupManager stays null; BackupMonitor's 15-minute check
            // will try again later.
            if (IsMandatoryUpdate()) return;
            oBackupManager = new DalvoniaBackupManager();
            oBackupManager._actionProgress += new ActionProgressDelegate(oBackupManager__actionProgress);
            oBackupManager._actionError += new ActionErrorDelegate(oBackupManager__actionError);
            // Tray handlers are attached directly, so sysTray must already exist; Main creates it
            // before the first call.
            oBackupManager._actionError += new ActionErrorDelegate(sysTray.OnBackupError);
            oBackupManager._actionComplete += new ActionCompeleteDelegate(oBackupManager__actionComplete);
            oBackupManager._actionComplete += new ActionCompeleteDelegate(sysTray.oBackupManager__actionComplete);
            oBackupManager._UserUpdateFlagsComplete += new UserFlagsUpdate(oBackupManager__UserUpdateFlagsComplete);
            oBackupManager._BackupProgress += new BackupProgressDelegate(OnBackupProgress);
            oBackupManager._BackupProgress += new BackupProgressDelegate(sysTray.OnBackupProgress);
            oBackupManager._SendUIStatus += new BackupManagerSendUIStatusDelegate(OnBackupStatusUpdate);
            oBackupManager._SendSQLUIStatus += new BackupManagerSendUIStatusDelegate(OnSQLBackupStatusUpdate);
            oBackupManager.CheckCache += new CheckCacheDelegate(OnBackupCacheCheck);
            // Only when asked does the new manager start a full scan and an SQL backup at once;
            // Main's first call passes false.
            if (bStartBackup)
            {
                oBackupManager.vStartBackup(BackupManager.ScanType.Full, true);
                oBackupManager.vStartSQLBackup();
            }
        }

        /// <summary>
        /// Runs on its own thread until _processExitEvent is signalled, checking the process exit
        /// event once per pass without waiting.
        /// </summary>
        private static void BackupMonitor()
        {
            // Invariant culture keeps any dates or numbers formatted on this thread independent of
            // the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(String.Empty);
            do
            {
                bool bStop = false;
                // Holding _backupManagerLock for the whole pass stops other code holding the same
                // lock from swapping oBackupManager in the middle of a check.
                lock(_backupManagerLock)
                {
                    Thread.Sleep(PBT_APMPOWERSTATUSCHANGE);
                    bool bMandatoryUpdate = false;
                    try
                    {
                        if (!bStop)
                        {
                            bMandatoryUpdate = DalvoniaGUI.IsMandatoryUpdate();
                        }
                    }
                    catch (Exception)
                    {
                        bStop = true;
                        bMandatoryUpdate = false;
                    }
                    // Passing true to both aborts frees the manager so the update can replace
                    // files; the manager object itself is kept.
                    if (bMandatoryUpdate)
                    {
                        //Abort backup and free _manager for update
                        if (oBackupManager != null)
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true);
                        }
                    }
                    // Runs at most once per 15 minutes: if the last check was at 10:00, a pass at
                    // 10:14 skips and one at 10:15 resets the time and checks.
                    if ((DateTime.Now - _healthCheckTime).TotalMinutes >= 15)
                    {
                        _healthCheckTime = DateTime.Now;
                        //Set the health check timer
                        //No backup in progress and timer has elasped initialize backup.
                        if (oBackupManager != null)
                        {
                            // A manager that is initialized or still initializing is left alone;
                            // continue leaves the lock and goes straight to the exit-event test.
                            if (oBackupManager.IsBackupInitialized() || oBackupManager.IsBackupInitializing())
                                continue;
                        }
                        CoreStaticMembers.ologger.LogToFile("Force initializing backup manager.. did not initialize on startup");
                        // Whether the new manager starts backing up at once follows the
                        // EnableBackupInterval setting.
                        DalvoniaGUI.InitializeBackupManager(Settings.GetInstance()._Configurations.EnableBackupInterval);
                    }
                }

            } while (!_processExitEvent.WaitOne(0));
        }

        /// <summary>
        /// Adds TLS 1.1 and 1.2 to whatever ServicePointManager already allows, never removing a
        /// protocol. Parsing by name means a framework lacking either enum member just skips it.
        /// </summary>
        static void EnableTLS()
        {
            var targetFramework = (TargetFrameworkAttribute)Assembly.GetExecutingAssembly()
                                                    .GetCustomAttributes(typeof(TargetFrameworkAttribute), false)[0];


            _GUI.GUIlogger.LogToFile("Target Framework: " + targetFramework.FrameworkDisplayName);
            _GUI.GUIlogger.LogToFile($"Enabled Protocols Before TLS hack: {ServicePointManager.SecurityProtocol}");
            SecurityProtocolType validProtocolType;
            if (Enum.TryParse<SecurityProtocolType>("Tls11", out validProtocolType))
            {
                ServicePointManager.SecurityProtocol |= validProtocolType;
            }
            if (Enum.TryParse<SecurityProtocolType>("Tls12", out validProtocolType))
            {
                ServicePointManager.SecurityProtocol |= validProtocolType;
            }

            _GUI.GUIlogger.LogToFile($"Enabled Protocols After TLS hack: {ServicePointManager.SecurityProtocol}");

        }

        /// <summary>
        /// Returns true only when the native hashing layer works and the Visual C++ 14.0 runtime
        /// minor version is high enough. Every failure shows a message box and returns false.
        /// </summary>
        private static bool CanWeRun()
        {
            var bIsValid = false;

            try
            {
                // A smoke test: if the native hash call throws, the outer catch shows the generic
                // dependency message.
                string testHash = Platforms.Platform.ComputeHashEx("test").ToString();
                // Off Windows the native calls run in the stand-in built on the C library: no VC runtime to look for.
                if (Platforms.Platform.IsNixRunning())
                    return true;
                // Each architecture is read from the native registry view, then the Wow6432Node
                // view, and defaults to "0" when both are empty.
                var slIt64 = Policy.ReadRegistery(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x64", "Minor");
                if (String.IsNullOrEmpty(slIt64))
                {
                    slIt64 = Policy.ReadRegistery(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x64", "Minor");
                    if (String.IsNullOrEmpty(slIt64))
                        slIt64 = "0";
                }
                var slIt32 = Policy.ReadRegistery(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x86", "Minor");
                if (String.IsNullOrEmpty(slIt32))
                {
                    slIt32 = Policy.ReadRegistery(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\x86", "Minor");
                    if (String.IsNullOrEmpty(slIt32))
                        slIt32 = "0";
                }


                if (!String.IsNullOrEmpty(slIt64) && !string.IsNullOrEmpty(slIt32))
                {
                    // Both strings are numeric here or Convert throws into the outer catch.
                    // Example: x86 "14" with x64 absent ("0") passes in a 32-bit process but fails
                    // in a 64-bit one.
                    var nMinorversionX64 = Convert.ToInt32(slIt64);
                    var nMinorversionx32 = Convert.ToInt32(slIt32);
                    //Check that, we need x32 12 or x64 12
                    if (nMinorversionx32 >= 12)
                    {
                        //You cant run x64 process on x32 witotu it!!
                        if (nMinorversionX64 >= 12 || !Environment.Is64BitProcess)
                        {
                            bIsValid = true;
                        }
                    }
                }
                // Only interactive sessions get a dialog; a service-style run fails silently with
                // false.
                if (!bIsValid && DalvoniaGUI.IsInteractive())
                {
                    try
                    {
                        String IDS_MISSING_REQUIREMENTS =
                            GHelper.GetResourceString("IDS_MISSING_REQUIREMENTS", true);
                        String IDS_APP_TITLE =
                            GHelper.GetResourceString("APP_TITLE", true);
                        // A missing requirement text throws into the outer catch, so the user
                        // still sees the hard-coded English message.
                        if (String.IsNullOrEmpty(IDS_MISSING_REQUIREMENTS))
                        {
                            throw new Exception("Failed reading resources");
                        }
                        if (String.IsNullOrEmpty(IDS_APP_TITLE))
                        {
                            IDS_APP_TITLE = "Cloud Backup";
                        }
                        MessageBox.Show(IDS_MISSING_REQUIREMENTS, IDS_APP_TITLE);
                    }
                    catch (Exception rex)
                    {
                        throw rex;
                    }

                }
            }
            catch (Exception)
            {
                // Also reached by the rethrow above, so a failed resource lookup ends here rather
                // than escaping CanWeRun.
                MessageBox.Show("Cloud Backup detected that your computer has missing or corrupt dependencies.\n" +
                    "Please contact technical support or your account administrator.",
                    "Cloud Backup");
            }
            return bIsValid;
        }

        /// <summary>
        /// Process entry point, running on an STA thread as WinForms needs. Returns 0 after the
        /// message loop ends, and -1 on failed prerequisites or a fatal init code; the PassCheck
        /// path ends the process through Environment.Exit instead.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Cleared here and set only after every startup step, so other code can tell whether
            // startup has finished.
            _appInitFinished = false;
            Xceed.Zip.ReaderWriter.Licenser.LicenseKey = "YOUR-XCEED-LICENSE-KEY";


            OriginalArgs = args;
            OriginalArgsFull = String.Join(" ", args);
            var curVer = OSInfo.Version;
            // Invariant culture on the UI thread, matching BackupMonitor, for locale-independent
            // formatting.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(String.Empty);

            // Runs before any handler or logger is set up, so a failure here only shows a dialog.
            if (!CanWeRun())
            {
                return -1;
            }

            // UI-thread exceptions go to Application_ThreadException in CatchException mode; other
            // threads' exceptions reach CurrentDomain_UnhandledException.
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            // 6.3 or any major above 6 gets per-monitor awareness; 6.0 to 6.2 gets system-wide
            // awareness; older systems get neither.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                if (Environment.OSVersion.Version.Minor >= 3 || Environment.OSVersion.Version.Major > 6)
                {
                    SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
                }
                else
                {
                    SetProcessDPIAware();
                }
            }
            
             // Must run before any control is created, or the first forms keep the classic look.
             System.Windows.Forms.Application.EnableVisualStyles();


            SetDalvoniaSessionId();

            // init() creates _GUI's logger; everything after this point may log through it, and
            // its return code selects the branch below.
            DalvoniaErrorCodes error = _GUI.init(args);
            _GUI.GUIlogger.LogToFile("Returned error code from init(): " + error.ToString(), LogActionStatus.Log, LogActionType.Log);

            // Created before InitializeBackupManager, which attaches handlers to it, and kept
            // hidden until startup finishes.
            sysTray = new SysTrayApp(_bTestMode);
            sysTray.eventOpenDashboard += new SysTrayApp.OpenDashboardDelegate(OpenDashBoard);
            sysTray.MakeIconVisible(false);

            // No backup starts yet; during a mandatory update this leaves oBackupManager null.
            InitializeBackupManager();

            eventShowError += new ShowErrorDialogDelegate(ShowError);
            eventCESShowError += new ShowCESErrorDialogDelegate(ShowCESNotification);
            _eventOpenDash += new OpenDashboardDelegate(OpenDashBoard);
            _eventOpenToast += new OpenToastNotificationDelegate(OpenToastNotification);
            _eventShowUpdateUI += new ShowUpdateUIDelegate(ShowUpdateUI);
            _eventShowPendingFiles += new ShowPendingFilesDelegate(ShowPendingFiles);
            _eventResetOnlineError += new ResetOnlineErrorDelegate(ResetOnlineError);
            _evenShowBalloon += new ShowBalloonDelegate(ShowRunningBalloon);
            _eventStartRestore += new StartRestoreDelegate(StartRestore);
            _eventStartCES += new StartCESWizardDelegate(StartCESWizard);


            _accountManager._actionComplete += new ActionCompeleteDelegate(accountManager__actionComplete);

            // Cleared so a termination request can only come from later code, not from a stale
            // signalled state.
            m_evtTerminateSignal.Reset();

            // Restore mode: activation state is requested with the restore code, then the restore
            // UI runs on a separate STA thread unless one is already alive.
            if (error == DalvoniaErrorCodes.EXIT_CODE_RESTORE)
            {
                _appMode = AppMode.AppModeRestore;
                ActivationManager aMan = new ActivationManager();
                aMan._actionComplete += new ActionCompeleteDelegate(activationManager__actionComplete);
                aMan.GetActivationState(error);

                if (_ThreadInvokeRestoreUI == null || !_ThreadInvokeRestoreUI.IsAlive)
                {
                    _ThreadInvokeRestoreUI = new Thread(new ThreadStart(() =>
                            {
                                StartRestoreThread();
                            }));
                    _ThreadInvokeRestoreUI.SetApartmentState(ApartmentState.STA);
                    _ThreadInvokeRestoreUI.Start();
                }
            }
            else if (error == DalvoniaErrorCodes.EXIT_CODE_CES)
            {
                _appMode = AppMode.AppModeCES;
                ActivationManager aMan = new ActivationManager();
                aMan._actionComplete += new ActionCompeleteDelegate(activationManager__actionComplete);
                aMan.GetActivationState(error);

                if (_ThreadInvokeCESUI == null || !_ThreadInvokeCESUI.IsAlive)
                {
                    _ThreadInvokeCESUI = new Thread(new ThreadStart(() =>
                            {
                                StartCESWizard();
                            }));
                    _ThreadInvokeCESUI.SetApartmentState(ApartmentState.STA);
                    _ThreadInvokeCESUI.Start();
                }
            }
            else if (error == DalvoniaErrorCodes.NO_ERROR)
            {
                ActivationManager aMan = new ActivationManager();
                aMan._actionComplete += new ActionCompeleteDelegate(activationManager__actionComplete);
                // PassCheck only runs the access check: the process exits at once with 0 on
                // success or -1, skipping activation and the tray loop.
                if (_CommandLine["PassCheck"] != null)
                {
                    DoExecuteAction(true);
                    if (_CommandLine["PassCheck"] != null)
                    {
                        Environment.Exit(IsAccessCheckSuccess ? 0 : -1);
                    }
                }
                aMan.GetActivationState(error);

                // Activation decided the client should not run; the tray is shut down and Main
                // returns 0 without entering the message loop.
                if (!_bNeedToStart)
                {
                    IsForceShutdown = true;
                    if (sysTray != null)
                        sysTray.OnExit(false, false);
                    System.Windows.Forms.Application.Exit();
                    return 0;
                }
            }
            else
            {
                // Any other init code is fatal: the tray is closed and Main returns -1.
                DalvoniaGUI._GUI.GUIlogger.LogToFile("Terminate GUI EXE: ErrorCode: " + error.ToString(), LogActionStatus.Log, LogActionType.Log);
                IsForceShutdown = true;
                if (sysTray != null)
                    sysTray.OnExit(false, false);
                System.Windows.Forms.Application.Exit();
                return -1;
            }

            bool bNewCreation = false;

            // A failure to add protocols is logged but does not stop startup.
            try
            {
                EnableTLS();
            }
            catch (Exception ex)
            {
                _GUI.GUIlogger.LogException("Failed to enable TLS 1.1 and 1.2", ex);
            }
            sysTray.SetWindowName();


            // The REST comm client starts only in RESTful configurations and gets the GUI logger
            // when one exists.
            if (Settings.GetInstance().IsRestful())
            {
                _restCommClient = new BackupCommClient();
                if(_GUI != null)
                {
                    _restCommClient.SetLogger(_GUI.GUIlogger);
                }
                _restCommClient.RunService();
            }


            _UpdateManager = new UpdateManager();
            _UpdateManager._evenUpdateDownloadComplete += new UpdateManager.UpdateDownloadComplete(UpdateDownloadComplete);

            // Timed throttling compares minutes since midnight. When start > end the window spans
            // midnight, so end gains 1440 and so does a time before start. Example: 22:00 to 06:00
            // gives start 1320, end 1800; at 02:00 curTime 120 becomes 1560, inside, so throttling
            // is on; at 12:00 it becomes 2160, outside.
            if (_settingsObj._Configurations.ThrottleEnabled && _settingsObj._Configurations.EnableTimedThrottling)
            {
                int curTime = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
                int start = _settingsObj._Configurations.ThrottleStartTime;
                int end = _settingsObj._Configurations.ThrottleEndTime;

                if (start > end)
                {
                    end += 24 * 60;
                    if (curTime < start)
                        curTime += 24 * 60;
                }

                // Both bounds are strict, so at exactly the start or end minute throttling counts
                // as off.
                if (end > curTime && curTime > start)
                {
                    _settingsObj._Configurations.IsThrottleEnabledNow = true;
                }
                else
                {
                    _settingsObj._Configurations.IsThrottleEnabledNow = false;
                }
                // Saved at once so the computed state persists in the stored configuration.
                _settingsObj.SaveConfig();
            }

            _settingsObj._OnlineSettings.NoBackupZone = GHelper.GetResourceString("NO_BACKUP_ZONE", true);
            _settingsObj._OnlineSettings.NoDalvoniaZone = GHelper.GetResourceString("NO_DALVONIA_ZONE", true);

            //Note, this should be the same to all brands
            var eventSyncGUID = (string)_settingsObj.GetValue("mutexs:GUID_SHELL_SYNC", Settings.SettingsType.Mutex);
            // A missing setting falls back to a fixed name, so every process opening this named
            // event still finds the same one.
            if (String.IsNullOrEmpty(eventSyncGUID))
            {
                eventSyncGUID = "Zenmevio.Dalvonia.Net.CM_SYNC_EVENT";
            }
            // A named manual-reset event shared across processes; reset here so it starts
            // unsignalled even if another process created it signalled.
            _eventCMSync = new EventWaitHandle(false, EventResetMode.ManualReset, eventSyncGUID, out bNewCreation);
            if (_eventCMSync == null)
            {
                CoreStaticMembers.ologger.LogToFile("Failed creating CM Sync event");
            }
            else
            {
                _eventCMSync.Reset();
            }
            CoreStaticMembers.ologger.LogToFile("Log Init");
            CoreStaticMembers.ologger.LogToFile("OS Version: " + Environment.OSVersion.VersionString);
            CoreStaticMembers.ologger.LogToFile("OS Version SP: " + Environment.OSVersion.ServicePack);
            CoreStaticMembers.ologger.LogToFile("Machine Name: " + Environment.MachineName);
            CoreStaticMembers.ologger.LogToFile("Processor Count: " + Environment.ProcessorCount);
            CoreStaticMembers.ologger.LogToFile("Processor Architecture: " + Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
            CoreStaticMembers.ologger.LogToFile("Processor Type: " + Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));
            CoreStaticMembers.ologger.LogToFile("SysTray created with window handle: " + ((sysTray.Handle != IntPtr.Zero) ? sysTray.Handle.ToString() : "null"));
            CoreStaticMembers.ologger.LogToFile("Is Intelligent: " + Settings.GetInstance().IsIntelli().ToString());

            // Copies the tray window name into settings after SetWindowName has run, so other
            // components can look the window up.
            _settingsObj.SysTrayAppWindowName = Settings.GetInstance().APP_WINDOW_NAME;

            //Create a new thread only for server mode.
            if (_settingsObj.IsServerMode())
            {
                // Server mode gets a message receiver thread and a session manager; mapped drives
                // are reconnected except in system backup mode.
                _ServerMessagingThread = new Thread(new ParameterizedThreadStart(MessageReceiverThread));
                _ServerMessagingThread.Start();
                SessionManager _manager = new SessionManager();
                //Connect Drives
                if (!Settings.GetInstance().IsSystemBackup())
                {
                    ConnectMappedDrives();
                }
            }
            // The Backup switch marks this run as started by a schedule.
            if (_CommandLine["Backup"] != null)
            {
                IsStartedBySchedule = true;
            }

            //Get machine GUID for status reports
            MachineGUIDManager _machineGUIDManager = MachineGUIDManager.GetInstance();

            _reportManager = new BackupStatusReport();
            _reportManager.StartReportThreads();
            // ProcessExit is hooked only after the report manager exists, so OnProcessExit can use
            // it.
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;

            //Start a new thread
            if (_CommandLine["ShutdownSrv"] == null && _CommandLine["Shutdown"] == null) //Don't register the service if its a shutdown call
            {
                ServiceInstallationCheck servCheckInst = new ServiceInstallationCheck();
                servCheckInst.CheckServiceInstallationStatus();
            }
            // A new Thread is foreground by default, so the process stays alive after the message
            // loop ends until BackupMonitor sees _processExitEvent.
            Thread t = new Thread(new ThreadStart(BackupMonitor));
            t.Start();
            
            sysTray.InitTrayIcon();
            sysTray.MakeIconVisible(true);

            // System backup mode runs drive queries on a side thread so the first later drive
            // query does not pay the WMI startup cost on the UI thread.
            if(Settings.GetInstance().IsSystemBackup())
            {
                Thread wmiWarmer = new Thread(DummyWMIWarmer);
                wmiWarmer.Start();
            }


            //If brand changed and all old intelligent shortcuts are deleted then the brand won't
            //be fixed by the kernel process
            if (String.Compare(Settings.GetInstance()._brandingVars.ProductName, "bigmind", true) == 0)
            {
                // Matching one specific product name (case-insensitive) runs that migration on its
                // own thread; other brands with intelligent mode run the brand migration instead.
                Thread t3 = new Thread(MigrateIntelligentTasks);
                t3.Start();
            }
            else if (Settings.GetInstance().IsIntelli())
            {
                CoreStaticMembers.ologger.LogToFile("Starting brand migration thread");
                //Migration to brand
                MigrateToBrand migTask = new MigrateToBrand();
                migTask.StartMigration();
            }
            // Set only after every startup step has run, just before the message loop.
            _appInitFinished = true;

            // SystemEvents is static and would keep the handler alive, so it is removed on
            // ApplicationExit.
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
            System.Windows.Forms.Application.ApplicationExit += (s,e)=>
            {
                Microsoft.Win32.SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
            };

            // Blocks until the tray form's message loop ends.
            System.Windows.Forms.Application.Run(sysTray);

            return 0;
        }

        /// <summary>
        /// Only General and Color preference changes reload the theme; other categories are
        /// ignored.
        /// </summary>
        private static void SystemEvents_UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            if(e.Category == Microsoft.Win32.UserPreferenceCategory.General
                || e.Category == Microsoft.Win32.UserPreferenceCategory.Color)
            {
                ThemeLoader.ReloadTheme();
            }
        }

        //Starting WMI query everywhere at dalvonia Starts
        static void DummyWMIWarmer()
        {
            // Results are discarded; the calls only warm up WMI, one query type after another.
            LocalDrivesDetection.GetAvailableDisks(DiskDriveQueryType.PhysicalDrive);
            LocalDrivesDetection.GetAvailableDisks(DiskDriveQueryType.LogicalDrive);
            LocalDrivesDetection.GetNetworkAndRemovableDrives();
            LocalDrivesDetection.GetNonLocalDrives();
        }

        static void MigrateIntelligentTasks()
        {
            // Runs the migration once on the calling thread, which Main starts just for this.
            MigrateToBigMind migTask = new MigrateToBigMind();
            migTask.StartMigration();
        }

        /// <summary>
        /// Builds a report with all counters at zero, only the UTC time and the start or stop type
        /// set. A new BackupStatusReport sends it on its own thread, so the caller never waits on
        /// the network.
        /// </summary>
        private static void SendThrottleReport(bool bStarted)
        {
            StatusReport pReport = new StatusReport();
            pReport.JobRunCount = 0;
            pReport.JobRunSize = 0;
            pReport.PendingCount = 0;
            pReport.ReportDateUTC = DateTime.UtcNow;
            pReport.TotalBackupCount = 0;
            pReport.TotalBackupSize = 0;
            pReport.Type = bStarted ? StatusReport.ReportType.ThrottleStart : StatusReport.ReportType.ThrottleStop;
            BackupStatusReport reportManager = new BackupStatusReport();
            Thread _t = new Thread(new ThreadStart(() =>
           {
               reportManager.ForceSendReport(pReport);
           }));
            _t.Start();
        }

        /// <summary>
        /// Returns false when the main UI is missing or truly closed; otherwise the main UI gives
        /// the answer.
        /// </summary>
        public static bool VerifyPolicyEncryption()
        {
            if(_MainUI == null || _MainUI.TrueClose)
            {
                return false;
            }
            return _MainUI.VerifyPolicyEncryption();
        }

       
    }
}
