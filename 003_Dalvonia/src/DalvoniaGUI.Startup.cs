/*
 * Starts the GUI process and decides whether it becomes the main instance. init logs the
 * environment and loads settings, resources and link ids. It then settles the server-mode
 * identity, impersonating the installer when the process runs under the default profile, and
 * parses the command line. A named mutex plus a per-session process check decide whether the
 * process continues as the first instance or forwards its arguments to the running one and exits.
 * Later commands reach ExecuteAction, which reparses into the static _CommandLine under
 * executeLock. The delay-timer handler, serialized by _delayLock, restarts backups, handles a
 * pending server run file and resumes an interrupted restore.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using SharedLib;
using System.Timers;

using Dalvonia.CommonTypes;
using Dalvonia.BackupManager;
using DalvoniaSharedLib;
using PritaFen;

using ZetaLongPaths;

namespace Dalvonia
{
    internal partial class DalvoniaGUI : DalvoniaSharedLib.SharedEvents
    {
        /// <summary>
        /// Start method for Dalvonia UI.<br/>
        /// Parse input param
        /// </summary>
        DalvoniaSharedLib.DalvoniaErrorCodes init(string[] args)
        {
            // Start Initilizing
            try
            {
                // Logging setup and environment details are best effort: the empty catch swallows
                // any exception here, so startup goes on even without a working log.
                InitLog();
                GUIlogger.LogToFile(" ", GenieLog.LogActionStatus.Success);
                GUIlogger.LogToFile(":::::::::::::::::::::::::::::::::::::::::::::::",
                GenieLog.LogActionStatus.Success);
                GUIlogger.LogToFile("Log object initialized successfully", GenieLog.LogActionStatus.Success);
                GUIlogger.LogToFile("Log Init");
                GUIlogger.LogToFile("OS Version: " + System.Environment.OSVersion.VersionString);
                GUIlogger.LogToFile("Machine Name: " + System.Environment.MachineName);
                GUIlogger.LogToFile("Processor Count: " + System.Environment.ProcessorCount);
                GUIlogger.LogToFile("Processor Architecture: " + System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
                GUIlogger.LogToFile("Processor Type: " + System.Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));
                // The client version is the file version of the running assembly, read from its
                // location on disk.
                GUIlogger.LogToFile("Client Version: " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);

                string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                GUIlogger.LogToFile("AppDataPath: " + sPath, GenieLog.LogActionStatus.Success);
            }
            catch
            { }

            // Directory holding the executing assembly; the Res folder used below is resolved
            // against it rather than against the working directory.
            string sModulePath = ZlpPathHelper.GetDirectoryPathNameFromFilePath(System.Reflection.Assembly.GetExecutingAssembly().Location);

            try
            {
                GUIlogger.LogToFile("Start Load Features Setting ", GenieLog.LogActionStatus.Success);
                // An exception from any of these four loads ends startup with
                // DALVONIA_LOAD_FEATURE_SETTINGS_FAILED through the outer catch, unlike the online
                // settings below, whose failure is only logged.
                _settingsObj = Settings.GetInstance();
                _settingsObj.LoadFeaturesXML();
                _settingsObj.LoadErrorsXML();
                _settingsObj.LoadUserInfo();
                _settingsObj.LoadCESSettings();

                // Online settings need machine info on disk with a non-empty email, password and
                // machine GUID; machine name, system account and encryption password are passed
                // through unchecked. Every failure path throws into the inner catch, so a first
                // run without machine info still reaches the resource load.
                try
                {
                    MachineInfo oMachineInfo = new MachineInfo();
                    if (oMachineInfo.bloadMachineInfoFromDisk())
                    {
                        if (string.IsNullOrEmpty(oMachineInfo.AccountEmail) ||
                            string.IsNullOrEmpty(oMachineInfo.AccountPassWord) ||
                            string.IsNullOrEmpty(oMachineInfo.MachineGUID))
                        {
                            throw new Exception("Failed loading online settings, major credential item is not set");
                        }

                        else
                        {
                            if (!_settingsObj.LoadOnlineSettings(
                                    oMachineInfo.AccountEmail, oMachineInfo.AccountPassWord,
                                    oMachineInfo.MachineGUID, oMachineInfo.MachineName,
                                    oMachineInfo.SystemAccount, oMachineInfo.EncryptionPassWord, "")
                                )
                            {
                                throw new Exception("Failed loading online settings");
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Could not load machine info, probably does not exist if its the first time");
                    }
                }
                catch (Exception exp)
                {
                    GUIlogger.LogException("Could not load online settings", exp);
                }

                GUIlogger.LogToFile("End Load Features Setting Successfully", GenieLog.LogActionStatus.Success);
            }
            catch (Exception exp)
            {
                GUIlogger.LogToFile("Load Features Setting failed:" + exp.Message, GenieLog.LogActionStatus.Success);
                return DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_LOAD_FEATURE_SETTINGS_FAILED;
            }

            try
            {
                GUIlogger.LogToFile("Start Load Resource file ", GenieLog.LogActionStatus.Success);
                // dalvoniaRes is filled through the ref argument; a false return is turned into an
                // exception so it shares the failure code of the catch below.
                if (!DalvoniaResource.GetResInstance(ref dalvoniaRes))
                {
                    throw new Exception("Failed to load resource file");
                }

                // The WX dialogs (ErrorForm, WifiWhiteList) are built from the XRC file and themed
                // from Theme.xrc, loaded as Program loads them: from Res beside the executable.
                string sResPath = Path.Combine(sModulePath, "Res");
                // A branded build loads its own file, e.g. ProductName "Foo" gives Res\Foo.xrc,
                // while an unbranded build loads Res\Dalvonia.xrc.
                string sXRCPath = Path.Combine(sResPath, (_settingsObj._brandingVars.IsBranded ? _settingsObj._brandingVars.ProductName : "Dalvonia") + ".xrc");
                // Handlers are registered before Load. A failed Load is only logged, so startup
                // continues without those dialog resources, and the theme is loaded either way.
                WX.Xml.XmlResource.Get().InitAllHandlers();
                if (!WX.Xml.XmlResource.Get().Load(sXRCPath))
                {
                    GUIlogger.LogToFile("Couldn't load GUI resources: " + sXRCPath, GenieLog.LogActionStatus.Error);
                }
                Dalvonia.Forms.Themer.Get().Load(Path.Combine(sResPath, "Theme.xrc"));

                GUIlogger.LogToFile("End Load Resource file Successfully", GenieLog.LogActionStatus.Success);
            }
            catch (Exception exp)
            {
                GUIlogger.LogToFile("Load Resource file failed:" + exp.Message, GenieLog.LogActionStatus.Success);
                return DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_LOAD_FEATURE_SETTINGS_FAILED;
            }

            try
            {
                // Link ids are read from the brand options path; a failure is logged and startup
                // continues.
                LinkBuilder.GetInstance().LoadLinkIdsFromFile(_settingsObj.GetBrandOptionsPath());
            }
            catch (Exception exp)
            {
                GUIlogger.LogException("Failed loading link Ids from brandOptionsFile");
                GUIlogger.LogException("Exception Message: ", exp);
            }
            ServerCheck scObj = new ServerCheck();
            // ServerCheck log events are routed to this class's LogToFile, so its messages land in
            // the GUI log.
            scObj.logEvent += new ServerCheck.LogDelegate(LogToFile);
            // isServerAndInstaller can be overwritten below, by the impersonation result or by a
            // system backup.
            bool isServerMode = false;
            bool isServerAndInstaller = false;

            GUIlogger.LogToFile("Checking Server Credentials");
            isServerMode = scObj.IsServerMode();
            isServerAndInstaller = scObj.IsServerAndSameUser(true);

            GUIlogger.LogToFile("Is Server Mode: " + isServerMode);
            GUIlogger.LogToFile("Is Server And Installer: " + isServerAndInstaller);

            // In server mode the process must run as, or impersonate, the installing user;
            // otherwise it reports the problem and stops with
            // DALVONIA_LOAD_FEATURE_SETTINGS_FAILED.
            if (isServerMode)
            {
                GUIlogger.LogToFile("Getting APPDATA path");
                string AppDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                GUIlogger.LogToFile("APPDATA path: " + AppDataPath);

                // For a system backup the impersonation step is skipped and the process is treated
                // as the installer.
                if (!Settings.GetInstance().IsSystemBackup())
                {
                    GUIlogger.LogToFile("Not System backup, loading profile list");
                    String defaultPath = "";
                    using (Microsoft.Win32.RegistryKey key
                        = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList"))
                    {
                        // The Default value under ProfileList is the default profile folder, and
                        // its roaming AppData folder is built from it, e.g. C:\Users\Default
                        // becomes C:\Users\Default\AppData\Roaming.
                        defaultPath = key.GetValue("Default").ToString();
                        GUIlogger.LogToFile("Defaul Path: " + defaultPath);
                    }

                    if (!string.IsNullOrEmpty(defaultPath))
                    {
                        defaultPath = ZlpPathHelper.Combine(defaultPath, @"AppData\Roaming");
                    }

                    GUIlogger.LogToFile("Roaming default path: " + defaultPath);
                    // If this process's ApplicationData equals the default profile's roaming
                    // folder (compared case-insensitively), the installer is impersonated.
                    if (!string.IsNullOrEmpty(defaultPath) &&
                        String.Compare(AppDataPath, defaultPath, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        GUIlogger.LogToFile("Server mode running in session 0 as SYSTEM... Impersionating installer");

                        GUIlogger.LogToFile("AppData Path:  " + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), GenieLog.LogActionStatus.Success);
                        bool status = scObj.ImpersonateInstaller();

                        // The log is reinitialized and mapped drives reconnected only after a
                        // successful impersonation, so both happen under the installer's identity.
                        // A failure leaves isServerAndInstaller false and leads to the exit branch
                        // below.
                        if (status)
                        {
                            InitLog();
                            ConnectMappedDrives();
                        }
                        isServerAndInstaller = status;


                        GUIlogger.LogToFile("Impersonation success: " + status);
                        GUIlogger.LogToFile("AppData Path:  " + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), GenieLog.LogActionStatus.Success);
                    }
                }
                else
                {
                    isServerAndInstaller = true;
                }
                if (isServerAndInstaller)
                {
                    GUIlogger.LogToFile("AppData Path:  " + System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), GenieLog.LogActionStatus.Success);

                    // The settings load is repeated here so that it runs after any impersonation
                    // above, when ApplicationData may resolve for a different user.
                    GUIlogger.LogToFile("Start Load Features Setting ", GenieLog.LogActionStatus.Success);
                    _settingsObj = Settings.GetInstance();
                    _settingsObj.LoadFeaturesXML();
                    _settingsObj.LoadErrorsXML();
                    _settingsObj.LoadUserInfo();
                    _settingsObj.LoadCESSettings();

                    try
                    {
                        MachineInfo oMachineInfo = new MachineInfo();
                        if (oMachineInfo.bloadMachineInfoFromDisk())
                        {
                            if (string.IsNullOrEmpty(oMachineInfo.AccountEmail) ||
                                string.IsNullOrEmpty(oMachineInfo.AccountPassWord) ||
                                string.IsNullOrEmpty(oMachineInfo.MachineGUID))
                            {
                                throw new Exception("Failed loading online settings, major credential item is not set");
                            }

                            else
                            {
                                if (!_settingsObj.LoadOnlineSettings(
                                        oMachineInfo.AccountEmail, oMachineInfo.AccountPassWord,
                                        oMachineInfo.MachineGUID, oMachineInfo.MachineName,
                                        oMachineInfo.SystemAccount, oMachineInfo.EncryptionPassWord, "")
                                    )
                                {
                                    throw new Exception("Failed loading online settings");
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Could not load machine info, probably does not exist if its the first time");
                        }
                    }
                    catch (Exception exp)
                    {
                        GUIlogger.LogException("Could not load online settings", exp);
                    }
                }
                else
                {
                    GUIlogger.LogToFile("Not installer user, exiting... ");
                    bool serverDelay = false;
                    // Raw args are matched by substring, so an argument such as -DelayServer=5
                    // also counts. A match marks a start by the service, and no prompt is shown.
                    foreach (string item in args)
                    {
                        if (item.Contains("DelayServer") || item.Contains("ShutdownSrv"))
                        {
                            GUIlogger.LogToFile("App was started by service, do not show prompt");
                            serverDelay = true;
                            break;
                        }
                    }

                    if (!serverDelay)
                    {
                        GUIlogger.LogToFile("App was started by user, checking if its activated");

                        string path = _settingsObj.GetServerActivationLockPath();
                        string msg;
                        string installerName = scObj.GetServerInstallerName(out msg);

                        GUIlogger.LogToFile("Installer Name: " + installerName);

                        // Without the activation lock file or an installer name, an authentication
                        // error is shown. Otherwise a warning naming the installer appears, but
                        // only in an interactive session.
                        if (!ZlpIOHelper.FileExists(path) || string.IsNullOrEmpty(installerName))
                        {
                            GUIlogger.LogToFile("Could not find activation lock file: " + path);
                            ShowServerAuthError();
                            GUIlogger.LogToFile("Authentication Error shown");
                        }
                        else
                        {
                            GUIlogger.LogToFile("Found activation lock file: " + path);
                            if (IsInteractive())
                            {
                                MessageBox.Show(
                                    string.Format(GHelper.GetResourceString("IDS_GP_NOPERMISSION_SERVER", true), installerName),
                                    GHelper.GetResourceString("APP_TITLE", true),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            GUIlogger.LogToFile("No Permissions message shown");
                        }
                    }
                    // Every path through the non-installer branch stops startup with this code.
                    return DalvoniaErrorCodes.DALVONIA_LOAD_FEATURE_SETTINGS_FAILED;
                }
            }

            try
            {
                GUIlogger.LogToFile("Start Load Online Setup ", GenieLog.LogActionStatus.Success);
                _settingsObj = Settings.GetInstance();
                // A missing online setup XML is logged and startup continues.
                if (!_settingsObj.LoadOnlineSetupXML())
                {
                    throw new Exception("No Online Setup xml found");
                }
                GUIlogger.LogToFile("End Load Online Setup Successfully", GenieLog.LogActionStatus.Success);
            }
            catch (Exception exp)
            {
                GUIlogger.LogToFile("Load Online Setup failed:" + exp.Message, GenieLog.LogActionStatus.Success);
            }

            // The test flag is honored only when parsing succeeds. A parse failure stops startup
            // with DALVONIA_LOG_INIT_FAILED.
            if (_GUI.ParseCMDArgs(args))
            {
                // Any non-empty value of the test switch turns on test mode.
                if (!string.IsNullOrEmpty(_CommandLine["test"]))
                {
                    _bTestMode = true;
                }
            }
            else
            {
                return DalvoniaErrorCodes.DALVONIA_LOG_INIT_FAILED;
            }

            // The loop repeats only when forwarding to a server instance fails. The other
            // processes are then killed and the mutex check runs again, so this process can become
            // the first instance.
            bool retry = false;

            do
            {
                // Reset at the top of each pass, so only a new send failure repeats the loop.
                retry = false;   //default we don't want any retry

                #region Checking and creating process mutex
                // The mutex name is read from registry-backed settings under
                // mutexs:GS_AGENT_MUTEX.
                string mutexName = (string)Settings.GetInstance().GetValue("mutexs:GS_AGENT_MUTEX", Settings.SettingsType.Registry);
                GUIlogger.LogToFile("Mutex Name: " + mutexName);
                bool created = false;

                string processName = Settings.GetInstance()._brandingVars.IsBranded ?
                    Settings.GetInstance()._brandingVars.ProductExeName : PRODUCT_NAME;

                try
                {
                    // created true means this process goes on as the first instance. In an
                    // interactive session a false result is rechecked by process name on this
                    // session, so a false result with no matching process here still lets startup
                    // continue as the first instance.
                    created = ProcessControl.ThisProcessIsAlreadyRunning(mutexName);
                    GUIlogger.LogToFile("New mutex created: " + created);
                    GUIlogger.LogToFile("Current Session ID: " + _nSessionId);

                    GUIlogger.LogToFile("IsInteractive: " + IsInteractive());

                    if (!created && IsInteractive())
                    {
                        if (!ProcessControl.IsProcessRunningOnSession(processName))
                        {
                            GUIlogger.LogToFile("No Dalvonia process is running on this user");
                            created = true;
                        }
                        else
                        {
                            GUIlogger.LogToFile("Dalvonia process found");
                            created = false;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // If the mutex can't be opened, the same process-name check on the session
                    // decides, whether or not the session is interactive.
                    GUIlogger.LogException("Could not open Global mutex: " + mutexName, exp);


                    GUIlogger.LogException("Checking processes list for Dalvonia");
                    if (!ProcessControl.IsProcessRunningOnSession(processName))
                    {
                        GUIlogger.LogToFile("No Dalvonia process is running");
                        created = true;
                    }
                    else
                    {
                        GUIlogger.LogToFile("Dalvonia process found");
                        created = false;
                    }
                }

                #region cmd argument checking
                if (created)
                {
                    GUIlogger.LogToFile("Create first Instance", GenieLog.LogActionStatus.Success);

                    // The first matching switch in this order wins, e.g. Restore together with
                    // RunCESWiz returns RUN_RESTORE. Shutdown, ShutdownSrv, StartThrottle,
                    // EndThrottle and Stop end this first instance at once; with none of these
                    // set, startup continues.
                    if (!string.IsNullOrEmpty(_CommandLine["Shutdown"]))
                    {
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["ShutdownSrv"]))
                    {
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["Restore"]))
                    {
                        return DalvoniaErrorCodes.RUN_RESTORE;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["RunCESWiz"]))
                    {
                        return DalvoniaErrorCodes.RUN_CES;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["StartThrottle"]))
                    {
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["EndThrottle"]))
                    {
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                    else if (!string.IsNullOrEmpty(_CommandLine["Stop"]))
                    {
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                }
                #endregion
                else
                {
                    GUIlogger.LogToFile("Sending params to main instance");
                    // A second instance forwards its full original command line and exits. With
                    // the minst switch it skips forwarding and falls through to LoadState and
                    // SUCCESS like a first instance.
                    if (_CommandLine["minst"] == null)
                    {
                        string message = OriginalArgsFull;
                        // In server mode a non-interactive command goes through SendServerMessage.
                        // When that fails, the running processes are killed and continue jumps to
                        // the loop test with retry true, so the mutex check repeats.
                        if (_settingsObj.IsServerMode() && !IsCommandInteractive(message))
                        {
                            if (!SendServerMessage(message))
                            {
                                KillDalvoniaProcesses();
                                retry = true;
                                continue;
                            }
                        }
                        else
                        {
                            GUIlogger.LogToFile("params: " + message);
                            MessageHelper oMsg = new MessageHelper();
                            int result = 0;
                            GUIlogger.LogToFile("Begin sending params");
                            // Otherwise the string is sent to the main window found by
                            // APP_WINDOW_NAME. The result and the last Win32 error are only
                            // logged, and this instance exits whether or not delivery worked.
                            int iHwnd3 = oMsg.getWindowId(null, Settings.GetInstance().APP_WINDOW_NAME);
                            GUIlogger.LogToFile("Window Handle: " + iHwnd3);

                            result = oMsg.sendWindowsStringMessage(iHwnd3, 0, message);

                            GUIlogger.LogToFile("End sending params");
                            GUIlogger.LogToFile("Result: " + result);
                            GUIlogger.LogToFile("Last WIndows Error: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error());

                            GUIlogger.LogToFile("Terminating this insance");
                        }
                        return DalvoniaErrorCodes.DALVONIA_EXIT_APP;
                    }
                }

                #endregion cmd argument checking
            } while (retry);

            // State is loaded only once this process keeps running as the main instance.
            _settingsObj.LoadState();

            return DalvoniaErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Kills every other process whose name matches, waiting up to 10 seconds for each to exit.
        /// The name is the argument when one is given, else the branded exe name with its .exe
        /// suffix cut off, else PROCESSNAME. For example, "Foo.exe" has LastIndexOf 3, and
        /// Remove(3, 4) leaves "Foo", matching Process.ProcessName, which carries no extension.
        /// </summary>
        private void KillDalvoniaProcesses(string processName = "")
        {
            string name = PROCESSNAME;
            if (!string.IsNullOrEmpty(processName))
            {
                name = processName;
            }
            else if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                name = Settings.GetInstance()._brandingVars.ProductExeName;
                int index = name.LastIndexOf(".exe");
                if (index != -1)
                {
                    name = name.Remove(index, name.Length - index);
                }
            }

            LogToFile("Looking for precess: " + name);
            int currentPID = Process.GetCurrentProcess().Id;

            // The current PID is skipped so this process never kills itself; a failed Kill is
            // logged and the loop goes on to the next process.
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.Id != currentPID && proc.ProcessName == name)
                {
                    LogToFile("Found main process with PID: " + proc.Id);
                    try
                    {
                        proc.Kill();
                        proc.WaitForExit(10000);
                    }
                    catch (Exception exp)
                    {
                        LogException(
                            "Failed killing main Dalvonia instance", exp);
                    }
                }
            }
        }

        private bool ParseCMDArgs(string[] args)
        {
            try
            {
                // Arguments parses into the shared _CommandLine. A throwing parse returns false,
                // which init turns into DALVONIA_LOG_INIT_FAILED.
                _CommandLine = new Arguments(args);
                return true;
            }
            catch (Exception ex)
            {
                GUIlogger.LogToFile("ParseCMDArgs failed:" + ex.Message, GenieLog.LogActionStatus.Success);
                return false;
            }
        }

        /// <summary>
        /// Runs the command held in _CommandLine from startup. A Backup command first reconnects
        /// mapped drives unless this is a system backup. DoExecuteAction gets true here and false
        /// from the string overload.
        /// </summary>
        public static void ExecuteAction()
        {
            if (_CommandLine["Backup"] != null && !Settings.GetInstance().IsSystemBackup())
            {
                ConnectMappedDrives();
            }
            DoExecuteAction(true);
        }


        /// <summary>
        /// Splits a command line with the Win32 CommandLineToArgvW, which returns one block holding
        /// argc pointers to Unicode strings; a null result raises Win32Exception from the last
        /// error. Pointer i is read at offset i * IntPtr.Size, e.g. 8 bytes apart in a 64-bit
        /// process. Each string becomes a managed string before the finally frees the block, which
        /// happens even if reading throws.
        /// </summary>
        public static string[] CommandLineToArgs(string commandLine)
        {
            int argc;
            var argv = CommandLineToArgvW(commandLine, out argc);
            if (argv == IntPtr.Zero)
                throw new Win32Exception();
            try
            {
                var args = new string[argc];
                for (var i = 0; i < args.Length; i++)
                {
                    var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
                    args[i] = Marshal.PtrToStringUni(p);
                }

                return args;
            }
            finally
            {
                Marshal.FreeHGlobal(argv);
            }
        }

        /// <summary>
        /// Handles a command line passed to the running instance. executeLock serializes callers,
        /// because each call replaces the static OriginalArgs and _CommandLine, and the Backup
        /// check and DoExecuteAction then run against those values.
        /// </summary>
        public static void ExecuteAction(string args)
        {
            lock (executeLock)
            {
                OriginalArgs = CommandLineToArgs(args);

                _CommandLine = new Arguments(OriginalArgs);

                if (_CommandLine["Backup"] != null && !Settings.GetInstance().IsSystemBackup())
                {
                    ConnectMappedDrives();
                }
                DoExecuteAction(false);

                // When _bAddRemoveDetected is set, a new AddQueueItem thread is started if none is
                // alive; otherwise the existing one is woken through _eventCMSync. The flag is
                // then cleared so the next call starts fresh.
                if (_bAddRemoveDetected)
                {
                    if (_AddQueueItemThread == null || _AddQueueItemThread.IsAlive == false)
                    {
                        _AddQueueItemThread = new Thread(() => { AddQueueItem(); });
                        _AddQueueItemThread.Start();
                    }
                    else
                    {
                        if (_eventCMSync != null)
                            _eventCMSync.Set();
                    }
                    _bAddRemoveDetected = false;
                }
            }
        }

        /// <summary>
        /// Remaps the current user's persistent network drives, but only in server mode and not for
        /// a system backup. Each subkey of HKCU\Network is named after a drive letter and holds
        /// RemotePath, e.g. subkey Z with RemotePath \\srv\share maps Z: to that share. Progress
        /// goes to the GUI log and, when present, to the core logger.
        /// </summary>
        public static void ConnectMappedDrives()
        {
            if (Settings.GetInstance().IsSystemBackup())
            {
                return;
            }

            DalvoniaGUI.LogToFile("Try Connecting Mapped Drives");
            if (CoreStaticMembers.ologger != null)
            {
                CoreStaticMembers.ologger.LogToFile("Try Connecting Mapped Drives");
            }

            ServerCheck sc = new ServerCheck();
            if (!sc.IsServerMode())
            {
                return;
            }

            Microsoft.Win32.RegistryKey key = null;

            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                     "Network", false);

            // A missing Network key is logged together with the user name and the last Win32
            // error, and the method then returns without mapping anything.
            if (key == null)
            {
                DalvoniaGUI.LogError("Failed finding Current User Network registry key");
                if (CoreStaticMembers.ologger != null)
                {
                    CoreStaticMembers.ologger.LogToFile("Current User: " + Environment.UserName);
                    CoreStaticMembers.ologger.LogToFile("Last win error: " + System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                    CoreStaticMembers.ologger.LogToFile("Failed finding Current User Network registry key");
                }
                return;
            }
            try
            {
                DalvoniaGUI.LogToFile("Enumerating network drives");
                if (CoreStaticMembers.ologger != null)
                {
                    CoreStaticMembers.ologger.LogToFile("Enumerating network drives");
                }
                foreach (string item in key.GetSubKeyNames())
                {
                    DalvoniaGUI.LogToFile("Found Key: " + item);
                    if (CoreStaticMembers.ologger != null)
                    {
                        CoreStaticMembers.ologger.LogToFile("Found Key: " + item);
                    }

                    //item is the key identifying a network drive
                    string addr = "";
                    string driveName = "";

                    DalvoniaGUI.LogToFile("Opening Key: " + item);
                    if (CoreStaticMembers.ologger != null)
                    {
                        CoreStaticMembers.ologger.LogToFile("Opening Key: " + item);
                    }

                    Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(item);
                    if (subKey != null)
                    {
                        driveName = item + ":";
                        addr = (string)subKey.GetValue("RemotePath");
                        try
                        {
                            DalvoniaGUI.LogToFile(String.Format("Attempting to map: \"{0}\" to \"{1}\"", addr, driveName));
                            if (CoreStaticMembers.ologger != null)
                            {
                                CoreStaticMembers.ologger.LogToFile(String.Format("Attempting to map: \"{0}\" to \"{1}\"", addr, driveName));
                            }

                            PritaFen.NetworkDrive networkObj = new NetworkDrive();
                            // Empty user name and password are passed. Results 0 and 85 are both
                            // logged as already mapped; other codes are not logged, and an
                            // exception only skips this drive.
                            int res = networkObj.MapNetworkDrive(addr, driveName, "", "");

                            if (res == 0 || res == 85)
                            {
                                DalvoniaGUI.LogToFile("Drive is already assigned/mapped");
                                if (CoreStaticMembers.ologger != null)
                                {
                                    CoreStaticMembers.ologger.LogToFile("Drive is already assigned/mapped");
                                }
                            }
                            continue;
                        }
                        catch (Exception exp)
                        {
                            DalvoniaGUI.LogException("Failed mapping drive: " + driveName, exp);
                            if (CoreStaticMembers.ologger != null)
                            {
                                CoreStaticMembers.ologger.LogException("Failed mapping drive: " + driveName, exp);
                            }
                            continue;
                        }
                    }
                    else
                    {
                        DalvoniaGUI.LogError("Failed opening key: " + item);
                        if (CoreStaticMembers.ologger != null)
                        {
                            CoreStaticMembers.ologger.LogError("Failed opening key: " + item);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DalvoniaGUI.LogException("Failed mapping network drives.", exp);
                if (CoreStaticMembers.ologger != null)
                {
                    CoreStaticMembers.ologger.LogException("Failed mapping network drives.", exp);
                }
            }
            // The key is closed after enumeration, also when enumeration threw, since that
            // exception was caught above.
            try
            {
                key.Close();
            }
            catch (Exception exp)
            {
                DalvoniaGUI.LogException("Failed closing Network key", exp);
                if (CoreStaticMembers.ologger != null)
                {
                    CoreStaticMembers.ologger.LogException("Failed closing Network key", exp);
                }
            }
        }

        /// <summary>
        /// Check if the client intial delay is on
        /// </summary>
        public static bool IsDelayBackup()
        {
            // _bDelayBackupStart stays true until the delay timer handler clears it.
            return _bDelayBackupStart;
        }

        /// <summary>
        /// Runs the delay handler at once on the caller's thread. The handler doesn't read sender
        /// or e, so nulls are accepted, and _delayLock keeps this call from overlapping a real
        /// timer tick.
        /// </summary>
        public static void ForceDelayStartNow()
        {
            _DelayStartTimer_Elapsed(null, null);
        }

        /// <summary>
        /// Ends the startup delay. The timer is disabled so this work runs once, and any backup is
        /// aborted and restarted as a standalone backup together with the SQL backup.
        /// </summary>
        static void _DelayStartTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_delayLock)
            {
                _GUI.GUIlogger.LogToFile("Delay timer elapsed");
                _DelayStartTimer.Enabled = false;
                _bDelayBackupStart = false;

                if (oBackupManager != null)
                {
                    oBackupManager.vAbortbackup(false);
                    oBackupManager.vAbortSQLbackup(false, false);
                    oBackupManager.vStartBackup(ScanType.STANDALONE_BACKUP, true);
                    oBackupManager.vStartSQLBackup();
                }

                // The same add/remove hand-off as in ExecuteAction(string), here guarded by
                // _delayLock rather than executeLock.
                if (_bAddRemoveDetected)
                {
                    if (_AddQueueItemThread == null || _AddQueueItemThread.IsAlive == false)
                    {
                        _AddQueueItemThread = new Thread(() => { AddQueueItem(); });
                        _AddQueueItemThread.Start();
                    }
                    else
                    {
                        if (_eventCMSync != null)
                            _eventCMSync.Set();
                    }
                    _bAddRemoveDetected = false;
                }

                _GUI.GUIlogger.LogToFile("Is Server Mode: " + _settingsObj.IsServerMode());
                _GUI.GUIlogger.LogToFile("Running on Interval: " + _settingsObj._Configurations.EnableBackupInterval);
                _GUI.GUIlogger.LogToFile("Is Delay Server Command: " + _bDelayServer);
                // Run-file handling happens once per delayed server start: only in server mode,
                // with interval backups off and _bDelayServer set. That flag is cleared right
                // away.
                if (_settingsObj.IsServerMode() &&
                    !_settingsObj._Configurations.EnableBackupInterval &&
                    _bDelayServer)
                {
                    _GUI.GUIlogger.LogToFile("Checking server run file. Backup Manager Initialized: " + (oBackupManager != null));
                    _bDelayServer = false;
                    if (oBackupManager != null)
                    {
                        try
                        {
                            _GUI.GUIlogger.LogToFile("Checking if server run file exists");
                            string path = _settingsObj.GetServerRunFile();
                            // An existing run file forces an immediate backup only when the
                            // manager is waiting or completed; other states leave the backup
                            // alone. The file is deleted whenever it exists.
                            if (ZlpIOHelper.FileExists(path))
                            {
                                var status = oBackupManager.GetBackupManagerStatus();
                                if (status == BackupManagerStatus.WAITING_NEXT_BACKUP ||
                                    status == BackupManagerStatus.COMPLETED)
                                {
                                    oBackupManager.vAbortbackup(false);
                                    oBackupManager.vAbortSQLbackup(false, false);
                                    oBackupManager.vStartBackup(ScanType.STANDALONE_BACKUP, true);
                                    oBackupManager.vStartSQLBackup();
                                    oBackupManager.vStartBackupNow();
                                }
                                _GUI.GUIlogger.LogToFile("Run file exists. Deleting...");
                                ZlpIOHelper.DeleteFile(path);
                                _GUI.GUIlogger.LogToFile("Run file successfully deleted: " + !ZlpIOHelper.FileExists(path));
                            }
                        }
                        catch (Exception exp)
                        {
                            _GUI.GUIlogger.LogException("Exception checking if server run file existance.", exp);
                        }
                    }
                    else
                    {
                        _GUI.GUIlogger.LogError("backup manager is not initialized. Cannot determine state");
                    }
                }

                // In server mode, a previous restore job resumes on a new STA thread, as Windows
                // Forms UI requires, unless such a thread is already alive, and the manual exit
                // marker is removed. Otherwise a pending backup-now request is started.
                if (_settingsObj.IsServerMode())
                {
                    if (IsPreviousCSJobExist())
                    {
                        _GUI.GUIlogger.LogToFile("Starting Restore Process");

                        if (_ThreadInvokeRestoreUI == null || _ThreadInvokeRestoreUI.IsAlive == false)
                        {
                            _ThreadInvokeRestoreUI = new Thread(() => { StartRestoreThread(true, false, false); });
                            _ThreadInvokeRestoreUI.SetApartmentState(ApartmentState.STA);
                            _ThreadInvokeRestoreUI.Start();
                        }
                    }
                    if (_settingsObj.IsServerMode())
                    {
                        RemoveExitMarker();
                    }
                }
                else
                {
                    if (oBackupManager != null)
                    {
                        if (oBackupManager.IsRunBackupNow())
                        {
                            oBackupManager.vStartBackupNow();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A previous restore job counts only when both CSRestore.db and RestoreInfo.xml are
        /// present in CSRestoreJobPath; either file alone returns false.
        /// </summary>
        private static bool IsPreviousCSJobExist()
        {
            _GUI.GUIlogger.LogToFile("Restore Job Path: " + _settingsObj._DalvoniaPaths.CSRestoreJobPath);
            string csDBPath = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.CSRestoreJobPath, "CSRestore.db");
            string infoFile = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.CSRestoreJobPath, "RestoreInfo.xml");
            return (ZlpIOHelper.FileExists(csDBPath) && ZlpIOHelper.FileExists(infoFile));
        }

        private static bool IsContinueCSRestore()
        {
            return true;
        }

        /// <summary>
        /// Turns a path into a slash-separated form without colons. Double separators are replaced
        /// before single backslashes so a UNC prefix becomes NETWORK/, e.g. \\srv\share\a gives
        /// NETWORK/srv/share/a and C:\data gives C/data.
        /// </summary>
        private static string FixNetworkPathPath(string path)
        {
            return path.Replace(@"\\", @"NETWORK/").Replace(@"//", @"NETWORK/")
                    .Replace(@"\", @"/").Replace(@":", @"");
        }

        /// <summary>
        /// Deletes the manual exit marker file and logs whether it is gone. A failure is logged,
        /// not thrown.
        /// </summary>
        public static void RemoveExitMarker()
        {
            _GUI.GUIlogger.LogToFile("Removing manual exit lock");
            try
            {
                string path = Settings.GetExitConfigPath();
                ZlpIOHelper.DeleteFile(path);
                _GUI.GUIlogger.LogToFile("Manual Exit lock removed: " + !ZlpIOHelper.FileExists(path));
            }
            catch (Exception exp)
            {
                LogException("Failed deleting exit marker", exp);
            }
        }

        /// <summary>
        /// Removes the exit marker when no command line was parsed, when any listed switch is
        /// present, or when the argument count is zero. For example, a command line with only
        /// Shutdown leaves the marker in place.
        /// </summary>
        private static void CheckExitMarker()
        {
            if (_CommandLine == null)
            {
                RemoveExitMarker();
                return;
            }

            if (_CommandLine["Delay"] != null || _CommandLine["Backup"] != null
               || _CommandLine["Stop"] != null || _CommandLine["Backup"] != null
               || _CommandLine["Run"] != null || _CommandLine["Restore"] != null
               || _CommandLine["Restore"] != null || _CommandLine["StartThrottle"] != null
               || _CommandLine["EndThrottle"] != null || _CommandLine["Show"] != null
               || _CommandLine["AR"] != null || _CommandLine.GetCount() == 0)
            {
                RemoveExitMarker();
            }
        }
    }
}
