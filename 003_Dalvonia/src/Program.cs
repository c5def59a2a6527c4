/*
 * Main entry point and wx application object for the program. Main merges the command line with
 * arguments from the EXTRA_APP_ARGS variable into s_args, hooks unhandled-exception logging,
 * initialises the platform and records the session id of a running Dalvonia process. It then
 * routes trace output to the console, installs this object as the certificate policy and runs the
 * app. OnInit opens the log file, loads the XRC and theme resources, builds the fixed-size main
 * window and the taskbar icon, and registers the sleep and wake handler. OnExit and the Quit menu
 * item both finish through the taskbar icon's OnExit, and static fields such as sysTray and s_args
 * are shared with the rest of the program.
 */
using System;
using System.Collections;
using System.Net;

using DalvoniaSharedLib;

using WX;
using Dalvonia.Forms;

using Platforms;
using System.Diagnostics;
using WX.Xml;
using System.Resources;
using System.IO;


using System.Security.Cryptography.X509Certificates;



using System.Linq;

namespace Dalvonia
{
    class Program : WX.App, System.Net.ICertificatePolicy
    {

        #region Private Enums 
        private enum wxWidgitsGlobalCommandIDs 
        {
            wxEXITID = 5006
        }
        #endregion

        #region Public Enums
        public enum AppMode
        {
            AppModeNormal=0,
            AppModeRestore
        }
        #endregion

        #region Public Static members
        public static bool bIsDashboardShowing = false;
        /// <summary>
        /// -1 means no running Dalvonia process was found.
        /// </summary>
        public static int nSessionId = -1;
        #endregion

        #region Private Members
        Hashtable ht;

        public static ResourceManager dalvoniaRes;

        public bool bSmartMode = false;
        public static DalvoniaTaskBarIcon sysTray;
        static bool _bTestMode = false;
        private JalteTra.Logger m_Logger;

        #endregion

        #region Public Members
        public static AppMode _appMode = AppMode.AppModeNormal;
        public static string[] s_args;
        #endregion

        #region Constructor / Init / Run / Exit

        /// <summary>
        /// Quit uses the fixed id from wxWidgitsGlobalCommandIDs. OnInit passes it to
        /// AddMenuListener and, on Mac, to SetMacMenuIDs.
        /// </summary>
        long m_nQuitMenuItemEventID = (long)wxWidgitsGlobalCommandIDs.wxEXITID;
        long m_nAboutMenuItemEventID = -1;
        long m_nPreferencesItemEventID = -1;

        public Program()
        {
            // Called in the constructor, before Run, so the setting holds from the start of the
            // application.
            WX.App.SetHandleFatalException(false);
        }
        /// <summary>
        /// Creates the table only on the first call; later calls keep its existing contents.
        /// </summary>
        public void Load() { if (ht == null) { ht = new Hashtable(); } }
        public void Save(int error, string thumbprint)
        {
        }

        /// <summary>
        /// Returns true only when error is 0, so any nonzero certificate problem code fails the
        /// request. Main installs this object as ServicePointManager.CertificatePolicy, so the
        /// check covers web requests made through that manager.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, X509Certificate certificate, System.Net.WebRequest request, int error)
        {
            return error == 0;
        }

        private static void SetDalvoniaSessionId()
        {
            // Takes the SessionId of the process that Platform.GetDalvoniaProcess returns. Main
            // calls this once, before the app runs.
            Process p = Platform.GetDalvoniaProcess();

            if (p != null)
            {
                nSessionId = p.SessionId;
            }
            else
            {
                nSessionId = -1;
            }
        }

        

        private static void GetPath()
        {
            string toParse = "", sKnownPath = "";
            // Verbatim list of placeholder tokens, one per line, each followed by a backslash and
            // a semicolon. The steps below replace the tokens with folder paths one at a time.
            toParse = @"FOLDERID_Contacts\;
                        FOLDERID_Documents\;
                        FOLDERID_Desktop\;
                        FOLDERID_Downloads\;
                        FOLDERID_Favorites\;
                        FOLDERID_USERPROFILE\;
                        FOLDERID_Music\;
                        FOLDERID_Pictures\;
                        FOLDERID_Videos\";

            EmailPathInfo e = new EmailPathInfo();

            // The Contacts path is built from the parent of the Desktop folder plus "Contacts" and
            // then passed through AppendBS.
            sKnownPath = EmailPathInfo.GetParentPath(Platform.GetSpecialFolderPath(Environment.SpecialFolder.Desktop));
            sKnownPath += "Contacts";
            sKnownPath = Platform.AppendBS(sKnownPath);

            toParse = toParse.Replace("FOLDERID_Contacts", sKnownPath);

            string sPath = Platform.GetSpecialFolderPath(Environment.SpecialFolder.Personal);
            sPath = Platform.AppendBS(sPath);
            toParse = toParse.Replace("FOLDERID_Documents", sPath);

            string sDes = Platform.GetSpecialFolderPath(Environment.SpecialFolder.Desktop);
            sDes = Platform.AppendBS(sDes);
            toParse = toParse.Replace("FOLDERID_Desktop", sDes);

            OperatingSystem os = Environment.OSVersion;
            // When the OS version is 6.0, only Contacts, Documents and Desktop are substituted,
            // and the other tokens stay as they are.
            if ((os.Version.Major == 6) && (os.Version.Minor == 0))
            {
            }
            else
            {
                // The path returned for this folder GUID fills the Downloads token. A nonzero
                // result or an empty path ends the method before any later token is replaced.
                Guid folderid = new Guid("374DE290-123F-4565-9164-39C4925E467B");
                string sDownloadsFolderPath = string.Empty;
                int res1 = SmartSelectionData.GetKnownFolderPath(folderid, ref sDownloadsFolderPath);
                string sDownloads;

                if (res1 == 0)
                {
                    sDownloads = Platform.AppendBS(sDownloadsFolderPath);

                    if (String.IsNullOrEmpty(sDownloads))
                    {
                        return ;
                    }
                    toParse = toParse.Replace("FOLDERID_Downloads", sDownloads);
                }
                else
                {
                    return ;
                }
                toParse = toParse.Replace("//", @"/");

                string sFavPath = Platform.GetSpecialFolderPath(Environment.SpecialFolder.Favorites);
                sFavPath = Platform.AppendBS(sFavPath);
                toParse = toParse.Replace("FOLDERID_Favorites", sFavPath);

                string sUserProfilePath = Platform.GetUserProfilePath();
                sUserProfilePath = Platform.AppendBS(sUserProfilePath);
                toParse = toParse.Replace("FOLDERID_USERPROFILE", sUserProfilePath);

                string sMusicPath = Platform.GetSpecialFolderPath(Environment.SpecialFolder.MyMusic);
                sMusicPath = Platform.AppendBS(sMusicPath);
                toParse = toParse.Replace("FOLDERID_Music", sMusicPath);

                string sPicturePath = Platform.GetSpecialFolderPath(Environment.SpecialFolder.MyPictures);
                sPicturePath = Platform.AppendBS(sPicturePath);
                toParse = toParse.Replace("FOLDERID_Pictures", sPicturePath);

                // Videos comes from GetFolderPathById rather than from SpecialFolder. An empty or
                // null result returns before the Videos token is replaced.
                string sVideoPath = SmartSelectionData.GetFolderPathById(14);

                if (sVideoPath == string.Empty)
                {
                    return ;
                }

                if (String.IsNullOrEmpty(sVideoPath))
                {
                    return ;
                }
                toParse = toParse.Replace("FOLDERID_Videos", sVideoPath);
                // Alternate separators are turned into the platform's main directory separator.
                toParse = toParse.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                toParse = toParse.Replace("//", @"/");
            }
        }


        [STAThread]
        static void Main(string[] args)
        {
            // s_args gets its own copy, so it can later be replaced without touching the array the
            // runtime passed in.
            int nSize = args.Length;
            s_args = new string[nSize];

            args.CopyTo(s_args, 0);

            string sEXTRA_APP_ARGS = Environment.GetEnvironmentVariable("EXTRA_APP_ARGS");

            if(!string.IsNullOrWhiteSpace(sEXTRA_APP_ARGS))
            {
                int nCurrentLen = s_args.Length;
                // Splits on spaces and tabs and drops empty pieces, so runs of whitespace add no
                // empty arguments. Quotes are not honoured, so a quoted value containing spaces
                // becomes several arguments.
                string[] envArgs = sEXTRA_APP_ARGS.Split(new char[]{' ','\t'}, StringSplitOptions.RemoveEmptyEntries);
                int en = nCurrentLen + envArgs.Length;
                // Union keeps first-seen order and drops duplicates from both arrays. For example,
                // args {"-a","-b"} with EXTRA_APP_ARGS set to "-b  -c" give {"-a","-b","-c"}. A
                // repeated command-line argument also collapses to one, but only when the variable
                // is set.
                s_args = s_args.Union(envArgs).ToArray();
            }          

            // Registered before the platform and UI setup, so exceptions raised from this point on
            // reach the handler.
            AppDomain.CurrentDomain.UnhandledException += 
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Platform.InitPlatform();

            SetDalvoniaSessionId();
            
            var listeners = Trace.Listeners;
            // The console writer is added next to the listeners already present, not in place of
            // them.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));

            Program p = new Program();

            // Set before Run, so the policy is in place before the application starts.
            ServicePointManager.CertificatePolicy = p;

            p.Run ();

            
                        
        }
        /// <summary>
        /// Blocks until the child process exits. Both output pipes are drained while the child
        /// runs.
        /// </summary>
        internal int Execute(string exe, string args)
        {
            var psi = new ProcessStartInfo(exe, args);
            // Redirection requires UseShellExecute to be off, and no window is created for the
            // child process.
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            StreamReader strOut = null, strError = null;

            var process = Process.Start(psi);
            strError = process.StandardError;
            // Standard error is read in the background while standard output is read here. Reading
            // one stream to the end before starting the other could stall if the child filled the
            // unread pipe and waited for it to drain.
            var errorTask = strError.ReadToEndAsync();
            strOut = process.StandardOutput;
            StandardOutput = strOut.ReadToEnd();

            process.WaitForExit();
            // Result waits for the standard error read to finish. Afterwards both properties hold
            // the output of the most recent Execute call.
            StandardError = errorTask.Result;

            // ExitCode is read before Close, which releases the process resources.
            int exitCode = process.ExitCode;
            process.Close();
            return exitCode;
        }
        internal string StandardOutput { get; private set; }
        internal string StandardError { get; private set; }
        /// <summary>
        /// In server mode, with the backup interval off and an exit that did not come from the
        /// user, a stopped backup manager leaves a server run file behind. The file is created only
        /// if absent, and errors while creating it are ignored. Whenever a backup manager exists,
        /// its overlay engine is stopped, whatever the mode.
        /// </summary>
        public void OnShutdown()
        {
            if (DalvoniaTaskBarIcon._settingsObj.IsServerMode() && !DalvoniaTaskBarIcon._settingsObj._Configurations.EnableBackupInterval && !DalvoniaTaskBarIcon._bIsUserExit)
            {
                if (DalvoniaTaskBarIcon.oBackupManager != null)
                if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Stopped)
                {
                    try
                    {
                        string serverStatsFile = DalvoniaTaskBarIcon._settingsObj.GetServerRunFile();
                        if (!System.IO.File.Exists(serverStatsFile))
                            System.IO.File.Create(serverStatsFile);
                    }
                    catch (Exception ex) { }
                }
            }

            if (DalvoniaTaskBarIcon.oBackupManager != null)
                DalvoniaTaskBarIcon.oBackupManager.vStopOvelrayEngine();
        }

        /// <summary>
        /// isWakeup is true on wake and false when the system goes to sleep. Both paths call
        /// OnPauseResume, and _stopMode records whether the current pause came from suspend.
        /// </summary>
        public static void OnSleepOccured(bool isWakeup)
        {
            Console.WriteLine("Backup SleepWake function triggered");
            try
            {
                if (isWakeup)
                {
                    Console.WriteLine("#*#*#*# System WOKEUP @ " + DateTime.Now.ToLongTimeString());
                    // Only a pause that sleep caused is resumed. A stop recorded under another
                    // mode, or none, is left unchanged on wake.
                    if (DalvoniaTaskBarIcon._stopMode == DalvoniaTaskBarIcon.StopMode.StopModeSuspend)
                    {
                        DalvoniaTaskBarIcon.OnPauseResume(null, null);
                        DalvoniaTaskBarIcon._stopMode = DalvoniaTaskBarIcon.StopMode.StopModeNone;
                    }
                }
                else
                {
                    Console.WriteLine("#*#*#*# System Slept @ " + DateTime.Now.ToLongTimeString());
                    // The pause is triggered only when status is Running; if
                    // oBackupManager is null, the exception is caught and logged below.
                    if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Running)
                    {
                        DalvoniaTaskBarIcon.OnPauseResume(null, null);
                        DalvoniaTaskBarIcon._stopMode = DalvoniaTaskBarIcon.StopMode.StopModeSuspend;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("--- Exception occured in Program.OnSleepOccured ==> {0} ", ex);
            }
        }
        
        /// <summary>
        /// Returns false, which ends startup, when the XRC file fails to load or when the taskbar
        /// icon reports EXECPTION_INIT_TASKBAR_FAILED. Any other error code from the icon is only
        /// logged.
        /// </summary>
        public override bool OnInit()
        {
            bool m_AttachConsole = false;

            System.Console.WriteLine("Before LoadGlobalSettings ....");

            Settings _settingsObj = Settings.GetInstance();
            System.Console.WriteLine("Settings var : {0}",_settingsObj);

            string sLogFile = System.IO.Path.Combine(_settingsObj._DalvoniaPaths.LogsFolder, "wxDalvonia_Log.txt");
            System.Console.WriteLine("Main Log File : {0}", sLogFile);
            // m_Logger is set here, before any other setup; OnExit and the session and power
            // handlers write through it.
            m_Logger = new JalteTra.Logger("Dalvonia_Application", new JalteTra.LogSettings(m_AttachConsole, JalteTra.LogActionType.Copy, sLogFile, false, false, false));

            XmlResource.Get().InitAllHandlers();
            Image.InitAllHandlers();

            #region Application
            
            if (Platform.IsMacRunning())
            {
                // Mono.Runtime exists only when running on Mono. Its non-public static
                // GetDisplayName method is found by reflection, and the result is logged.
                System.Type monoRuntimeType = Type.GetType ("Mono.Runtime");
                if (monoRuntimeType != null)
                {
                    System.Reflection.MethodInfo displayName = monoRuntimeType.GetMethod ("GetDisplayName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                    if (displayName != null)
                        Console.WriteLine ("MRT : "+displayName.Invoke (null, null));
                }

            }

            // On Mac the About, Preferences and Quit items are mapped to the app menu. The About
            // and Preferences IDs are still -1 at this point.
            if(Platforms.Platform.IsMacRunning())
                SetMacMenuIDs(m_nAboutMenuItemEventID, m_nPreferencesItemEventID, m_nQuitMenuItemEventID); 

            AddMenuListener ((int)m_nQuitMenuItemEventID, new EventListener (OnQuitClicked));
            #endregion

            string sExecutablePath = Platforms.Platform.GetExecutableDir();
            System.Console.WriteLine("FullPath of Current assembly = " + sExecutablePath);
            // GetDirectoryName takes the parent of the value from GetExecutableDir, and Res is
            // looked up under that directory.
            string executeDIR = System.IO.Path.GetDirectoryName(sExecutablePath);
            System.Console.WriteLine("Executing directory  = " + executeDIR);

            System.Console.WriteLine("Initialize Settings....");
            Settings sSettings = Settings.GetInstance();
            System.Console.WriteLine("After Initialize Settings....");
            string productName = "Dalvonia";
            if (sSettings._brandingVars.IsBranded)
                productName = sSettings._brandingVars.ProductName;

            string resPath = System.IO.Path.Combine(executeDIR, "Res");
            // Mac fallback: when there is no Res beside the executable, the path moves to
            // Resources/Res under the parent directory. For example, App/Contents/MacOS gives
            // App/Contents/Resources/Res.
            if (!System.IO.Directory.Exists(resPath) && Platforms.Platform.IsMacRunning())
            {
                System.IO.DirectoryInfo executeDirInfo = new System.IO.DirectoryInfo(executeDIR);
                string sResourcesDir = System.IO.Path.Combine(executeDirInfo.Parent.FullName, "Resources");
                resPath = System.IO.Path.Combine(sResourcesDir, "Res");
            }
            
            System.Console.WriteLine("Res Directory : {0}",resPath);

            // The XRC file is named after the product, so a branded build loads its ProductName
            // plus ".xrc".
            string m_sXRCFilePath = productName + ".xrc";
            string sResPath = System.IO.Path.Combine(resPath, m_sXRCFilePath);
            System.Console.WriteLine("***************************************************************************");
            System.Console.WriteLine("Try to Load GUI Resources from  = " + sResPath);
            
            if (!XmlResource.Get().Load(sResPath))
            {
                System.Console.WriteLine("***************************************************************************");
                System.Console.WriteLine("Couldn't load GUI Resources : {0} ==> Show Dialog",sResPath);
                MessageDialog.ShowModal("Couldn't load GUI resources : " + sResPath, "Dalvonia", WindowStyles.wxSTAY_ON_TOP);
                return false;
            }

            // load theme
            string themeResPath = System.IO.Path.Combine(resPath, "Theme.xrc");
            // Theme.xrc is read from the same Res directory as the main resource file.
            Dalvonia.Forms.Themer.Get().Load(themeResPath);
			
            // The main window is created before the taskbar icon, which receives it as its first
            // argument.
            MainSmall m = new MainSmall(null,null);
            
            // The minimum and maximum sizes equal the size, so the window stays at 850 by 650.
            m.Size = new System.Drawing.Size(850, 650);
            m.MinimumSize = new System.Drawing.Size(850, 650);
            m.WindowState = System.Windows.Forms.FormWindowState.Normal;
            m.MaximumSize = new System.Drawing.Size(850, 650);

            DalvoniaErrorCodes sysTryErrorCode = DalvoniaErrorCodes.NoError;
            // The last argument is false on Mac and true elsewhere. Failures come back through the
            // ref error code, which is checked just below.
            sysTray = new DalvoniaTaskBarIcon(m, ref sysTryErrorCode, Platform.IsMacRunning() ? false : true);
                     
            Console.WriteLine ("OnInit..... returned error code {0}", sysTryErrorCode);

            if (sysTryErrorCode == DalvoniaErrorCodes.EXECPTION_INIT_TASKBAR_FAILED)
                return false;
                
            #region Listening System Events
            // Connects OnSleepOccured, so the system going to sleep and waking drives the pause
            // and resume logic.
            base.RegisterSleepWakeupHandler (new Virtual_OnSleepTriggered(OnSleepOccured));
            #endregion

            return true;
            
        }      

        public override int OnExit()
        {
            // The flag is set before sysTray.OnExit runs, so it is already true during that call.
            DalvoniaTaskBarIcon.sbExitWasHit = true;
            Console.WriteLine("............................   Program.OnExit   ............................");

            m_Logger.LogToFile("...........................   Program.OnExit   ............................");
            // The logger is disposed before sysTray.OnExit, so nothing after this line can log
            // through m_Logger.
            m_Logger.Dispose();

            sysTray.OnExit(this, null);
            return 0;
        }
     #endregion

        #region Event Handlers
        /// <summary>
        /// The Quit menu item finishes through the same sysTray.OnExit that OnExit uses.
        /// </summary>
        private void OnQuitClicked(object sender, WX.Event e)
        {
            Console.WriteLine("QUIT HAS BEEN CLICKED");
            sysTray.OnExit(sender, e);
        }

        private void OnAboutClicked(object sender, WX.Event e)
        {
            Console.WriteLine("ABOUT HAS BEEN CLICKED");
            MessageDialog.MessageBox("ABout Has been Clicked");
        }

        private void OnQueryEndSession(object sender, WX.Event e)
        {
            
            // The cast throws InvalidCastException unless the event is a CloseEvent. LoggingOff
            // chooses between the log-off text and the shutdown text.
            CloseEvent evt = (CloseEvent)e;
            Console.WriteLine("OnQueryEndSession. {0} @ {1}",
                    evt.LoggingOff ? "Sessions Is Logging OFf" : "System is Shutting Down @ ",DateTime.Now.ToString());


            m_Logger.LogToFile(string.Format( "OnQueryEndSession. {0}",
                    evt.LoggingOff ? "Sessions Is Logging OFf" : "System is Shutting Down @ ") + DateTime.Now.ToString());
        }

        private void OnEndSession(object sender, WX.Event e)
        {
            CloseEvent evt = (CloseEvent)e;
            Console.WriteLine("OnEndSession. {0} @ {1}",
                 evt.LoggingOff ? "Sessions Is Logging OFf" : "System is Shutting Down",DateTime.Now.ToString());

            m_Logger.LogToFile(string.Format( "OnEndSession. {0}",
                 evt.LoggingOff ? "Sessions Is Logging OFf" : "System is Shutting Down"));
        }

        private void OnPowerEvent(object sender, WX.Event e)
        {
            Console.WriteLine("OnPowerEvent  @ {0}",DateTime.Now.ToString());
            m_Logger.LogToFile("OnPowerEvent " + DateTime.Now.ToString());
        }

        /// <summary>
        /// The cast throws unless the event is an ActivateEvent; the result is not used further.
        /// </summary>
        private void OnActivateAppEvent(object sender, WX.Event e)
        {
            ActivateEvent evt = (ActivateEvent)e;
        }

        private void OnPowerSuspending(object sender, WX.Event e)
        {
            m_Logger.LogToFile("OnPowerSuspending " + DateTime.Now.ToString());
        }
        #endregion

        public override void OnFatalException()
        {
        }

        /// <summary>
        /// Two independent try blocks are used. A failure writing to the event log, such as lacking
        /// the rights to create the source, does not stop the console write. A non-Exception object
        /// fails its cast and is swallowed in each block.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                // The source is created in the Application log on first use and reused on later
                // calls.
                if (!EventLog.SourceExists("Dalvonia2.0Exceptions"))
                {
                    EventLog.CreateEventSource("Dalvonia2.0Exceptions", "Application");
                }

                EventLog eventLog = new EventLog();
                eventLog.Source = "Dalvonia2.0Exceptions";
                eventLog.WriteEntry(ex.Message + "\n\nStack Trace:\n" +
                    ex.StackTrace);
            }
            catch (Exception) { } //Do Nothing

            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                Console.WriteLine("CurrentDomain_UnhandledException ==> \n {0}", ex);
            }
            catch (Exception) { } //Do Nothing

        }

        /// <summary>
        /// Logs Environment.StackTrace, which is the stack of this handler rather than of the
        /// exception, and then returns true.
        /// </summary>
        public override bool OnExceptionInMainLoop()
        {
            Console.WriteLine("OnException in Main Loop ... Stacktrace :\n {0}",Environment.StackTrace);
            return true;
		}
    }
}
