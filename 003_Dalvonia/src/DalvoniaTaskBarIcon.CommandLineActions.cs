/*
 * Turns command-line switches received by the tray process into backup-manager actions,
 * restore-app launches, share links and UI flags, and runs the startup sequence once activation
 * finishes. DoExcuteAction reads the shared _CommandLine object. It first arms a 20-second delay
 * timer for Delay or DelayServer, then handles at most one of the other switches through an
 * else-if chain. When activation completes, activationManager__actionComplete reloads settings and
 * hands off to OnActivationManagerCompleteUI, which runs ExecuteAction and, if _bNeedToStart is
 * still set, starts the backup unless a delay is pending. Static flags such as _bDelayBackupStart,
 * _bDelayServer, _bAddRemoveDetected and _bNeedToStart carry state between these paths.
 * AllowAccess guards the UI and sensitive actions with a re-entrancy flag around the PIN check,
 * and OpenDashBoard reuses or rebuilds the single main window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Timers;
using WX;
using Platforms;
using System.Diagnostics;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using Dalvonia.BackupManager;
using DalvoniaSharedLib;
using GenieLog;
using Dalvonia.PIN;

namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        #region Members

        #region member events
        #region Delegates
        #endregion

        #region Delegates Handlers
        /// <summary>
        /// Event that StartRestore raises on itself when called with bInvokeOnMain true. start()
        /// must subscribe StartRestore before that happens, because raising an event field with no
        /// subscribers throws a NullReferenceException.
        /// </summary>
        private static event StartRestoreDelegate _eventStartRestore;
        #endregion

        #endregion

        #endregion

        #region Execute Action

        /// <summary>
        /// The delay switches are handled first and on their own, so they can combine with any
        /// action switch. After that, only the first action switch present runs, in the order
        /// Backup, Stop, Run, Restore, Shutdown, StartThrottle, EndThrottle, Show, AR, SD, SV,
        /// Share, PassCheck, OCR. bNewInstance marks a process launched just to carry the command:
        /// in that case SD, SV and Share close the tray and clear _bNeedToStart.
        /// </summary>
        private static void DoExcuteAction(bool bNewInstance = true)
        {
            foreach (string key in _CommandLine.Parameters.Keys)
            {

            }
            // Every branch below indexes _CommandLine by switch name and treats a null result as
            // "switch not given".
            if (_CommandLine != null)
            {

                #region Delay

                // Delay sets _bDelayBackupStart, which makes OnActivationManagerCompleteUI skip
                // its immediate backup start and leaves the start to the timer handler.
                if (_CommandLine["Delay"] != null)
                {
                    _bDelayBackupStart = true;
                    _bDelayServer = false;
                    // A new timer is made only when none exists or the current one has already
                    // been disabled by its handler. This way a repeated Delay switch while a timer
                    // is pending does not add a second countdown.
                    if (_DelayStartTimer == null || !_DelayStartTimer.Enabled)
                    {
                        _DelayStartTimer = null;
                        // The interval is 20000 ms, so 20 seconds. AutoReset is left at its
                        // default, so _DelayStartTimer_Elapsed sets Enabled to false itself to
                        // make the timer fire only once.
                        _DelayStartTimer = new System.Timers.Timer(20000);
                        _DelayStartTimer.Elapsed += new ElapsedEventHandler(_DelayStartTimer_Elapsed);
                        _DelayStartTimer.Enabled = true;
                    }
                }
                //server mode must check to execute run after first backup
                if (_CommandLine["DelayServer"] != null)
                {
                    // DelayServer is ignored outside server mode. There, neither flag is set and
                    // the backup is not delayed.
                    if (_settingsObj.IsServerMode())
                    {
                        _bDelayBackupStart = true;
                        // _bDelayServer makes the timer handler consume the server run file. It
                        // also stops OnActivationManagerCompleteUI from deleting that file early.
                        _bDelayServer = true;
                        if (_DelayStartTimer == null || !_DelayStartTimer.Enabled)
                        {
                            _DelayStartTimer = null;
                            _DelayStartTimer = new System.Timers.Timer(20000);
                            _DelayStartTimer.Elapsed += new ElapsedEventHandler(_DelayStartTimer_Elapsed);
                            _DelayStartTimer.Enabled = true;
                        }
                    }
                }

                #endregion
                GUIlogger.LogToFile("DoExcuteAction backup status: " + oBackupManager.GetBackupManagerStatus());
                // Backup restarts the backup only when the manager is neither On nor Paused, so a
                // running or paused backup is left alone. The restart order is abort, then start a
                // full scan, then start now.
                if (_CommandLine["Backup"] != null)
                {
                    // The schedule flag is set even when the status check below skips the restart.
                    IsStartedBySchedule = true;
                    BackupManagerStatus backupStatus = oBackupManager.GetBackupManagerStatus();
                    if (backupStatus != BackupManagerStatus.BackupManagerStatusOn &&
                        backupStatus != BackupManagerStatus.BackupManagerStatusPaused)
                    {
                        //kill current backup
                        oBackupManager.vAbortbackup(false);
                        //start full backup
                        oBackupManager.vStartBackup(ScanType.EScanTypeFull, true);
                        //start backup 
                        oBackupManager.vStartBackupNow();
                    }
                }
                else if (_CommandLine["Stop"] != null)
                {
                    //kill current backup
                    oBackupManager.vAbortbackup(false);
                }
                else if (_CommandLine["Run"] != null)
                {
                    // Run maps the current status to an action. Disabled or Failure triggers a
                    // fresh run-now scan. Paused only calls vStartBackupNow. On or any other
                    // status does nothing.
                    BackupManagerStatus backupStatus = oBackupManager.GetBackupManagerStatus();
                    if (backupStatus == BackupManagerStatus.BackupManagerStatusDisabled ||
                        backupStatus == BackupManagerStatus.BackupManagerStatusFailure)
                    {
                        //kill current backup
                        oBackupManager.vAbortbackup(false);
                        //start runnow backup
                        oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);
                        //start backup 
                        oBackupManager.vStartBackupNow();
                    }
                    else if (backupStatus == BackupManagerStatus.BackupManagerStatusPaused)
                    {
                        //start backup 
                        oBackupManager.vStartBackupNow();
                    }
                }
                else if (_CommandLine["Restore"] != null)
                {
                    //invoke in seperate thread
                    if (_ThreadInvokeRestoreUI == null || !_ThreadInvokeRestoreUI.IsAlive)
                    {
                        // The IsAlive guard stops a second restore launch while the previous
                        // thread is still running. The apartment state must be set before Start,
                        // because it cannot be changed once the thread runs. StartRestore(true,
                        // false) goes back through _eventStartRestore.
                        _ThreadInvokeRestoreUI = new Thread(() => StartRestore(true, false));
                        _ThreadInvokeRestoreUI.SetApartmentState(ApartmentState.STA);
                        _ThreadInvokeRestoreUI.Start();
                    }
                }
                else if (_CommandLine["Shutdown"] != null)
                {
                    // In server mode with the backup interval off and an exit not made by the
                    // user, a backup that is running at shutdown leaves the server run file
                    // behind. The next start sees the file and starts a run-now backup, either in
                    // the timer handler or in the activation path. File errors are swallowed so
                    // that shutdown goes on.
                    if (_settingsObj.IsServerMode() && !_settingsObj._Configurations.EnableBackupInterval && !_bIsUserExit)
                    {
                        if (oBackupManager != null)
                        {
                            if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatusOn)
                            {
                                try
                                {
                                    string F = _settingsObj.GetServerRunFile();
                                    if (!File.Exists(F))
                                    {
                                        File.Create(F);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    if (oBackupManager != null)
                    {
                        // The overlay engine is stopped before the tray exits. Both steps are
                        // skipped for whichever object is null.
                        oBackupManager.vStopOvelrayEngine();
                    }
                    if (sysTray != null)
                        sysTray.OnExit(null, null);
                }
                else if (_CommandLine["StartThrottle"] != null)
                {
                    // The flag is changed in memory before the abort and resume cycle, and the
                    // configuration is saved only after that cycle. Every status goes through
                    // vAbortbackup(true) followed by vResumeBackup. The Paused branch then pauses
                    // again, so a paused backup is still paused afterwards.
                    _settingsObj._Configurations.IsThrottleEnabledNow = true;
                   
                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatusOn)
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                    }
                    else if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatusPaused)
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                        oBackupManager.vPauseBackup();
                    }
                    else
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                    }

                    _settingsObj.SaveConfig();
                }
                else if (_CommandLine["EndThrottle"] != null)
                {
                    // Mirror of StartThrottle with the flag cleared. It uses the same abort,
                    // resume and optional re-pause cycle, then saves the configuration.
                    _settingsObj._Configurations.IsThrottleEnabledNow = false;
                    
                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatusOn)
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                    }
                    else if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatusPaused)
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                        oBackupManager.vPauseBackup();
                    }
                    else
                    {
                        oBackupManager.vAbortbackup(true);
                        oBackupManager.vResumeBackup();
                    }

                    _settingsObj.SaveConfig();
                }
                else if (_CommandLine["Show"] != null)
                {
                    // Raises _eventOpenDash, so it depends on a handler already being subscribed
                    // to that event.
                    _eventOpenDash(MainSmall.ViewModes.DetermineMode);
                }
                else if (_CommandLine["AR"] != null)
                {
                    // AR asks for access with the visible-window shortcut bypassed and the
                    // passcode requested. If access is refused, pending unauthorized changes are
                    // removed and nothing else happens. If it is granted, _bAddRemoveDetected is
                    // set. The timer handler or the activation path later clears it after starting
                    // or waking the AddQueueItem thread.
                    if (!AllowAccess(true, true))
                    {
                        DataQueueHandler.RemoveUnAuthorizedChanges();
                        return;
                    }

                    _bAddRemoveDetected = true;
                }
                else if (_CommandLine["SD"] != null)
                {
                    // SD hashes its value with sComputeHashForString and opens the share_ZZS link
                    // with p as the decimal hash, m as the machine GUID, and d=t. If the value is
                    // empty, the machine info fails to load, or the GUID is empty, no link is
                    // opened.
                    string arg = _CommandLine.GetValue("SD");
                    if (!string.IsNullOrEmpty(arg))
                    {
                        ulong p = HashGenerator.sComputeHashForString(arg);
                        MachineInfo machineinfo = new MachineInfo();
                        if (machineinfo.bloadMachineInfoFromDisk())
                        {
                            string m = machineinfo.MachineGUID;
                            if (!string.IsNullOrEmpty(m))
                            {
                                string CustomArgs1 = String.Format("p={0}&m={1}&d=t", p, m);
                                LinkBuilder learntolink = LinkBuilder.GetInstance();
                                learntolink.GoLinkId((int)LinkBuilder.LinkAdress.share_ZZS, CustomArgs1);
                            }
                        }
                    }

                    // A process started only to send this command closes its tray. It also clears
                    // _bNeedToStart so the activation path does not start a backup in it.
                    if (bNewInstance)
                    {
                        if (sysTray != null)
                            sysTray.Close();
                        _bNeedToStart = false;
                    }
                }
                else if (_CommandLine["SV"] != null)
                {
                    // SV follows the same steps as SD, but the link arguments have no d=t part.
                    string arg = _CommandLine.GetValue("SV");
                    if (!string.IsNullOrEmpty(arg))
                    {
                        ulong p = HashGenerator.sComputeHashForString(arg);
                        MachineInfo machineinfo = new MachineInfo();
                        if (machineinfo.bloadMachineInfoFromDisk())
                        {
                            string m = machineinfo.MachineGUID;
                            if (!string.IsNullOrEmpty(m))
                            {
                                string CustomArgs1 = String.Format("p={0}&m={1}", p, m);
                                LinkBuilder learntolink = LinkBuilder.GetInstance();
                                learntolink.GoLinkId((int)LinkBuilder.LinkAdress.share_ZZS, CustomArgs1);
                            }
                        }
                    }

                    if (bNewInstance)
                    {
                        if (sysTray != null)
                            sysTray.Close();
                        _bNeedToStart = false;
                    }
                }
                else if (_CommandLine["Share"] != null)
                {
                    // Share takes the path of an XML file that lists the items to share. Nothing
                    // is read unless AllowAccess grants access with the UI check bypassed.
                    if (!AllowAccess(true, true))
                        return;
                    string filePath = _CommandLine.GetValue("Share");
                    if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                    {
                        try
                        {
                            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                            // With a null resolver, external resources referenced by the document
                            // are not fetched during Load.
                            doc.XmlResolver = null;
                            doc.Load(filePath);

                            // Only the first ShareList element is read. The InnerText of each
                            // child is hashed, and the hashes are joined with "-". For example,
                            // two children that hash to 12 and 34 give p=12-34.
                            System.Xml.XmlNodeList share_list = doc.GetElementsByTagName("ShareList");
                            string full_path_shared_files = string.Empty;
                            if (share_list.Count > 0)
                            {
                                System.Xml.XmlNode share_list_node = share_list[0];
                                if (share_list_node.ChildNodes.Count > 0)
                                {
                                    foreach (System.Xml.XmlNode file_node in share_list_node.ChildNodes)
                                    {
                                        if (!string.IsNullOrEmpty(full_path_shared_files))
                                        {
                                            full_path_shared_files += "-";
                                        }
                                        string full_path_shared_file_hashpath = HashGenerator.sComputeHashForString(file_node.InnerText).ToString();
                                        full_path_shared_files += full_path_shared_file_hashpath;
                                    }
                                }
                            }
                            // When the list is missing or empty, no link is opened, but the file
                            // is still deleted below.
                            if (!string.IsNullOrEmpty(full_path_shared_files))
                            {
                                MachineInfo machineinfo = new MachineInfo();
                                if (machineinfo.bloadMachineInfoFromDisk())
                                {
                                    string m = machineinfo.MachineGUID;
                                    if (!string.IsNullOrEmpty(m))
                                    {
                                        string CustomArgs1 = String.Format("p={0}&m={1}&s=t", full_path_shared_files, m);
                                        LinkBuilder learntolink = LinkBuilder.GetInstance();
                                        learntolink.GoLinkId((int)LinkBuilder.LinkAdress.share_ZZS, CustomArgs1);
                                    }
                                }
                            }

                            // The file is deleted only after processing succeeds. Any exception
                            // before this point, such as a load failure, skips the delete and logs
                            // two warning lines.
                            File.Delete(filePath);

                        }
                        catch (Exception e)
                        {
                            CoreStaticMembers.ologger.LogToFile("Exception while sharing items", LogActionStatus.ActionFailure, (LogActionType)(LogActionType.LogActDEFAULT | LogActionType.LogActWarning));
                            CoreStaticMembers.ologger.LogToFile("Exception: " + e.Message, LogActionStatus.ActionFailure, (LogActionType)(LogActionType.LogActDEFAULT | LogActionType.LogActWarning));
                        }
                    }


                    if (bNewInstance)
                    {                       
                        if (sysTray != null)
                            sysTray.Close();
                        _bNeedToStart = false;
                    }
                }
                else if (_CommandLine["PassCheck"] != null)
                {
                    // Load failures are ignored, so the forced access check still runs on whatever
                    // settings were loaded before.
                    try
                    {
                        _settingsObj.LoadConfigXML(null, false, false, false);
                    }
                    catch (Exception)
                    {
                    }
                    IsAccessCheckSuccess = ForceCheckAccess();
                }
                else if (_CommandLine["OCR"] != null)
                {
                    // Only sets the flag. Nothing in this method reads it.
                    ShowOCR = true;
                }

            }
        }
        #endregion

        #region Custom Functions

        /// <summary>
        /// Each call adds another subscription. After two calls, one raise runs StartRestore twice.
        /// </summary>
        public static void start()
        {
            _eventStartRestore += new StartRestoreDelegate(StartRestore);
        }
        /// <summary>
        /// With bInvokeOnMain true, the method raises _eventStartRestore with that flag false, so
        /// the subscribed handler does the real launch. This call itself returns false, whatever
        /// that handler returned. Otherwise it returns false when access is refused, and true once
        /// a launch has been attempted, even if the launch threw.
        /// </summary>
        public static bool StartRestore(bool bInvokeOnMain = false, bool bContinueCSJob = false, bool bDelayStartREstore = false, bool RequestPassCode = false, string customeArgument = "")
        {
            if (bInvokeOnMain)
            {
                _eventStartRestore(false, bContinueCSJob, bDelayStartREstore, RequestPassCode, customeArgument);
                return false;
            }
            Settings _settings = Settings.GetInstance();

            // The restore app name falls back to this literal unless branding supplies
            // RestoreExeName.
            string RestoreFileName = "QuavaNix";
            if (_settings._brandingVars.IsBranded)
                RestoreFileName = _settings._brandingVars.RestoreExeName;

            //-PCA   for PIN val
            //-CR   Continue Restore
            // DelayRestore
            string finalPath = "'/Applications/" + RestoreFileName + ".app'";

            string args;
            string restorePath = finalPath;

            // The arguments are built as follows. With no custom argument, the base "-Show" is
            // replaced by "-Delay" or, failing that, by "-CR", and Delay wins when both flags are
            // set. A custom argument is appended after "-Show", and then the delay and continue
            // flags are ignored. For example, bContinueCSJob true with the passcode enabled gives
            // "-CR -PCA".
            args = "-Show";
            if (string.IsNullOrEmpty(customeArgument))
            {
                if (bDelayStartREstore)
                {
                    args = "-Delay";
                }
                else if (bContinueCSJob)
                {
                    args = "-CR";
                }
            }
            else
            {
                args += string.Format(" {0}", customeArgument);
            }
            // bypassUICheck is false here, so a visible main window grants access without a
            // prompt. When access is refused, the method returns before anything is launched.
            if (AllowAccess(false, RequestPassCode))
            {
                if (Settings.GetInstance()._Configurations.EnablePassCode)
                    args += string.Format(" -PCA");
            }
            else
            {
                return false;
            }
            try
            {
                ProcessStartInfo info = new ProcessStartInfo()
                {
                    FileName = restorePath,
                    Arguments = args,
                    CreateNoWindow = false,
                    WorkingDirectory = _settingsObj._DalvoniaPaths.RootDirectory
                };
                // The app is launched with the platform "open -a <app> --args <args>" command. The
                // app path already carries single quotes around it. A failure is only written to
                // the console.
                Process.Start("open", "-a " + restorePath + " --args " + args);
                Console.WriteLine("^^Restore process was started");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception at StartRestore, Exception: " + ex);
            }

            return true;
        }
        /// <summary>
        /// Disposes the main window if there is one, but leaves _MainUI pointing at the disposed
        /// form.
        /// </summary>
        public void Close()
        {
            if (_MainUI != null)
                _MainUI.Dispose();
        }
        #endregion

        #region Timers Elapsed
        /// <summary>
        /// Runs when the 20-second delay ends. It first restarts the backup as a run-now scan, then
        /// disables the timer so it does not fire again.
        /// </summary>
        static void _DelayStartTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //restart the backup before starting all again
            oBackupManager.vAbortbackup(false);
            oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);

            //stop the timer
            _DelayStartTimer.Enabled = false;

            // If an add/remove is pending, a new AddQueueItem thread is started when none is
            // alive. Otherwise the running thread is woken through _eventCMSync. The flag is then
            // cleared so the item is handled once.
            if (_bAddRemoveDetected)
            {
               
                if (_AddQueueItemThread == null || !_AddQueueItemThread.IsAlive)
                {
                    _AddQueueItemThread = new Thread(() => DalvoniaGUI.AddQueueItem());
                    _AddQueueItemThread.Start();
                }
                else
                {
                    if (_eventCMSync != null)
                        _eventCMSync.Set();
                }
               
                _bAddRemoveDetected = false;
            }

            // Runs only for a DelayServer start in server mode with the backup interval off.
            // _bDelayServer is cleared first so this block runs once. If the run file written at
            // shutdown exists, a run-now backup is started for a Disabled or Failure status. The
            // file is then deleted whatever the status was. Errors are swallowed.
            if (_settingsObj.IsServerMode() && !_settingsObj._Configurations.EnableBackupInterval && _bDelayServer)
            {
                _bDelayServer = false;

                //Check if the server run file exist then delete it and start backup

                if (oBackupManager != null)
                {
                    try
                    {
                        string F = _settingsObj.GetServerRunFile();
                        if (File.Exists(F))
                        {
                            BackupManagerStatus backupStatus = oBackupManager.GetBackupManagerStatus();
                            if (backupStatus == BackupManagerStatus.BackupManagerStatusDisabled ||
                                backupStatus == BackupManagerStatus.BackupManagerStatusFailure)
                            {
                                //kill current backup
                                oBackupManager.vAbortbackup(false);
                                //start runnow backup
                                oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);
                                //start backup 
                                oBackupManager.vStartBackupNow();
                            }
                            File.Delete(F);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // Clearing this flag allows later activation passes to start the backup at once again.
            _bDelayBackupStart = false;
        }



        #endregion


        #region Ui Events
        /// <summary>
        /// Reached through Invoke by name from activationManager__actionComplete. It reloads the
        /// log settings and initializes the main form, then branches on the activation result. Any
        /// exception is logged and swallowed.
        /// </summary>
        private void OnActivationManagerCompleteUI(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            Console.WriteLine("DalvoniaTaskBarIcon-->OnActivationManagerCompleteUI : Activation complete with error code : {0}", errorCode);

            if (oBackupManager != null)
                oBackupManager.vReloadLogSettings();
            try
            {
                _MainUI.InitForm();
                GUIlogger.LogToFile("Activation error code: " + errorCode.ToString());
                switch (errorCode)
                {

                    case DalvoniaErrorCodes.ActivationManagerResultSucceed:
                    case DalvoniaErrorCodes.ActivationManagerResultFinished:
                        {
                            Console.WriteLine("Activated...");
                            Console.WriteLine("Before Execute Action...");
                            // A file named nogui in the job folder removes the "show" parameter
                            // before ExecuteAction runs, so that switch is not acted on.
                            string nogui_file = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, "nogui");

                            if (File.Exists(nogui_file))
                            {
                                try
                                {
                                    CoreStaticMembers.ologger.LogToFile("Overriding Automatic Main GUI showing is detected...");
                                    _CommandLine.Parameters.Remove("show");
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine("Overriding Main UI showing was requestd . but failed to do so : {0}",e);
                                }
                            }
                            // Command-line actions run only in normal app mode.
                            if (Program._appMode == Program.AppMode.AppModeNormal)
                                ExecuteAction();

                            // SD, SV and Share clear _bNeedToStart in a process launched just for
                            // the command, which skips this whole startup block.
                            if (_bNeedToStart)
                            {
                                Console.WriteLine("Need to start... , _bDelayBackupStart : {0} , _CommandLine.GetCount() : {1}  .  _settingsObj.IsServerMode() : {2}, _settingsObj._Configurations.EnableBackupInterval : {3}", _bDelayBackupStart, _CommandLine.GetCount(), _CommandLine.Parameters.Keys.ToString(), _settingsObj.IsServerMode(), _settingsObj._Configurations.EnableBackupInterval);
                                foreach (string key in _CommandLine.Parameters.Keys)
                                {
                                    Console.WriteLine("Command Line Key : {0} have value {1}", key, _CommandLine.GetValue(key));
                                }

                                // An immediate start happens only when no delay is pending and the
                                // command line is empty, contains Show, or contains AR. For
                                // example, "-Delay" sets _bDelayBackupStart, so this is skipped
                                // and the timer starts the backup 20 seconds later.
                                if (!_bDelayBackupStart && (_CommandLine.GetCount() == 0 || _CommandLine["Show"] != null || (_CommandLine["AR"] != null)))
                                {
                                    Console.WriteLine("start Backup...");
                                    // If the manager was never created or did not finish
                                    // initializing, it is rebuilt here before use.
                                    if (oBackupManager == null || !oBackupManager.IsBackupInitialized())
                                    {
                                        CoreStaticMembers.ologger.LogToFile("Force initializing backup manager.. did not initialize on startup");
                                        InitializeBackupManager();
                                    }
                                    if (oBackupManager != null)
                                    {
                                        oBackupManager.vAbortbackup(false);
                                        // If a run-now backup is due and the backup interval is
                                        // off, a Full scan starts. Otherwise a RunNow scan starts.
                                        // For example, a pending run-now with the interval on
                                        // gives RunNow, followed by a resume and an immediate
                                        // start.
                                        bool bRunNowBackup = oBackupManager.IsRunBackupNow();
                                        oBackupManager.vStartBackup((bRunNowBackup && !Settings.GetInstance()._Configurations.EnableBackupInterval) ? ScanType.EScanTypeFull : ScanType.EScanTypeRunNow, true);
                                        if (bRunNowBackup)
                                        {
                                            oBackupManager.vResumeBackup();
                                            oBackupManager.vStartBackupNow();
                                        }
                                    }

                                    #region add remove
                                    // Same pending add/remove handling as in the timer handler:
                                    // start the thread or wake it, then clear the flag.
                                    if (_bAddRemoveDetected)
                                    {
                                        if (_AddQueueItemThread == null || !_AddQueueItemThread.IsAlive)
                                        {
                                            _AddQueueItemThread = new Thread(() => DalvoniaGUI.AddQueueItem());
                                            _AddQueueItemThread.Start();
                                        }
                                        else
                                        {
                                            if (_eventCMSync != null)
                                                _eventCMSync.Set();
                                        }
                                        _bAddRemoveDetected = false;
                                    }
                                    #endregion

                                    // Same run-file handling as the timer handler, but without
                                    // requiring _bDelayServer, because no delay applies on this
                                    // path.
                                    if (_settingsObj.IsServerMode() && !_settingsObj._Configurations.EnableBackupInterval)
                                    {
                                        if (oBackupManager != null)
                                        {
                                            try
                                            {
                                                string F = _settingsObj.GetServerRunFile();
                                                if (File.Exists(F))
                                                {
                                                    BackupManagerStatus backupStatus = oBackupManager.GetBackupManagerStatus();
                                                    if (backupStatus == BackupManagerStatus.BackupManagerStatusDisabled ||
                                                        backupStatus == BackupManagerStatus.BackupManagerStatusFailure)
                                                    {
                                                        //kill current backup
                                                        oBackupManager.vAbortbackup(false);
                                                        //start runnow backup
                                                        oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);
                                                        //start backup 
                                                        oBackupManager.vStartBackupNow();
                                                    }
                                                    File.Delete(F);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Console.WriteLine("+++ Exception in DalvoniaTaskbarIcon::ActivationManager_ActionComplete : " + e.Message);
                                            }

                                        }

                                    }



                                }
                                
                                // Without DelayServer, any leftover run file is removed so it
                                // cannot trigger a second start later. With DelayServer, the file
                                // is left for the timer handler.
                                if (_settingsObj.IsServerMode() && !_bDelayServer)
                                {
                                    try
                                    {
                                        string F = _settingsObj.GetServerRunFile();
                                        if (File.Exists(F))
                                        {

                                            File.Delete(F);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                // Marks the first backup pass as done and refreshes the user
                                // flags.
                                _IsFirstBackupThread = false;
                                DalvoniaGUI.GetUserFlags(false, false);
                            }

                            break;
                        }
                    // The remaining result codes open the dashboard in a matching view, and only
                    // in normal app mode.
                    case DalvoniaErrorCodes.ActivationManagerResultExpiredAccount:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeAuthenitcation);
                        break;

                    case DalvoniaErrorCodes.ActivationManagerResultExpiredActivation:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeVerification);
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultExpiredTrial:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeVerification);
                        break;

                    case DalvoniaErrorCodes.ActivationManagerResultTrial:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeAuthenitcation);
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultUnlicensedTrial:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeSmartSelection);
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultLicensedTrial:
                        if (Program._appMode == Program.AppMode.AppModeNormal)
                            _eventOpenDash(MainSmall.ViewModes.ModeSetSecurity);
                        break;
                    // An internal exception is only logged. The codes below it take no action.
                    case DalvoniaErrorCodes.ActivationManagerResultInternalException:

                        GUIlogger.LogToFile("ActivationState InternalException");
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultNoBackupLocations:
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultBackupLocationsExist:
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultPasscodeRequired:
                        break;
                    case DalvoniaErrorCodes.ActivationManagerResultConfigurationsChanged:
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("--ActivationState Exception: " + e);
                GUIlogger.LogToFile("ActivationState Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Does nothing once exit has been hit. Failures while reloading the configuration and user
        /// info are written to the console and do not stop the handoff. The target of Invoke is
        /// given as a string, so the method name and this string must stay the same.
        /// </summary>
        private static void activationManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            if (!sbExitWasHit)
            {
                try
                {
                    Console.WriteLine("DalvoniaTaskBarIcon-->OnActivationManagerCompleteUI : LoadConfigXML ");
                    _settingsObj.LoadConfigXML(null, false, false, false);
                    Console.WriteLine("DalvoniaTaskBarIcon-->OnActivationManagerCompleteUI : LoadUserInfo");
                    _settingsObj.LoadUserInfo();
                }
                catch (Exception e)
                {
                    Console.WriteLine("-- Exception happened while trying to load Config and User Info : {0}", e);
                }
                Invoke("OnActivationManagerCompleteUI", errorCode, param);

            }

        }

        #endregion

        #region Backup Manger

        #region Init, De-Init and Other BM Functions

        /// <summary>
        /// Initialize Backup Manager
        /// </summary>
        /// <param name="bStartBackup">start backup manager after initalization ? (true = start, false = do not start)</param>
        public static void InitializeBackupManager(bool bStartBackup = false)
        {
            // An existing manager is aborted and dropped before the new one is made. Its event
            // handlers are not detached.
            if (oBackupManager != null)
            {
                oBackupManager.vAbortbackup(false);
                oBackupManager = null;
            }

            oBackupManager = new DalvoniaBackupManager();
            // The same instance is shared with DalvoniaGUI so both sides act on one manager.
            DalvoniaGUI.oBackupManager = oBackupManager;

            // _actionError gets two handlers, added here and below, so both run on every error.
            oBackupManager._actionProgress += new SharedEvents.ActionProgressDelegate(oBackupManager__actionProgress);
            oBackupManager._actionError += new SharedEvents.ActionErrorDelegate(oBackupManager__actionError);
            oBackupManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(oBackupManager__actionComplete);
            oBackupManager._UserUpdateFlagsComplete += new SharedEvents.UserFlagsUpdate(DalvoniaGUI.oBackupManager__UserUpdateFlagsComplete);
            oBackupManager._BackupProgress += new SharedEvents.BackupProgressDelegate(OnBackupProgress);
            oBackupManager._SendUIStatus += new SharedEvents.BackupManagerSendUIStatusDelegate(OnBackupStatusUpdate);
            oBackupManager._actionError += new SharedEvents.ActionErrorDelegate(OnBackupError);
            oBackupManager.CheckCache += DalvoniaGUI.OnBackupCacheCheck;
            // A run-now scan starts only when bStartBackup is true.
            if(bStartBackup)
                oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);

        }


        #endregion

        /// <summary>
        /// Returns false when no main window exists, and otherwise defers to the window's own
        /// check.
        /// </summary>
        public static bool VerifyPolicyEncryption()
        {
            if (_MainUI == null)
                return false;

            return _MainUI.VerifyPolicyEncryption();
        }


        #region Access Control

        /// <summary>
        /// A visible main window grants access at once unless bypassUICheck is set. _pinShowing
        /// makes any call that arrives while a prompt is open return false instead of opening a
        /// second prompt. The finally block resets the flag even when the check throws.
        /// </summary>
        public static bool AllowAccess(bool bypassUICheck = false, bool requestPassCode = true)
        {
            if (_MainUI != null && _MainUI.Visible && !bypassUICheck)
                return true;

            if (_pinShowing)
                return false;

            _pinShowing = true;
            bool res;
            try
            {
                res = ClientAccess.Instance().AllowAccess(requestPassCode);
            }
            finally
            {
                _pinShowing = false;
            }
            return res;
        }

        /// <summary>
        /// Passes the forced check to ClientAccess. Neither the visible-window shortcut nor the
        /// re-entrancy flag applies here.
        /// </summary>
        public static bool ForceCheckAccess()
        {
            return ClientAccess.Instance().ForceAccessCheck();
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Raised with a requested view mode by the Show switch and by the activation result
        /// handling.
        /// </summary>
        public static event OpenDashboardDelegate _eventOpenDash;

        /// <summary>
        /// The whole method is serialized on DashBoardLock. Nothing opens in a system session. In
        /// server mode, only the same user may open the dashboard, and a server logon error is
        /// reported as RemoteOpenLogon instead.
        /// </summary>
        private static void OpenDashBoard(MainSmall.ViewModes mode = MainSmall.ViewModes.DetermineMode)
        {
            lock (DashBoardLock)
            {
                if (Platform.IsRunningInSystemSession(Program.nSessionId))
                {
                    DalvoniaTaskBarIcon.GUIlogger.LogToFile("Running in System Session... exiting");
                    return;
                }

                if (_settingsObj.IsServerMode())
                {
                    if (_settingsObj.IsServerAndSameUser())
                    {
                        if (IsServerLogonError())
                        {
                            ErrorHandler(DalvoniaErrorCodes.RemoteOpenLogon, true);
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                // Uses the default arguments, so the passcode is requested when no main window is
                // visible.
                if (!AllowAccess())
                    return;

                // An already visible window is reused. It switches to the requested mode and is
                // brought to the front, then the method returns without resizing.
                if (_MainUI != null && _MainUI.Visible)
                {
                    if (!_MainUI.Visible)
                    {
                        _MainUI.UpdateMode(mode);
                    }
                    else
                    {
                        _MainUI.SwitchMode(mode);
                    }
                    string path = Platform.GetExecutableDir();
                    // For an app installed under /Applications, osascript is also asked to
                    // activate the app by its product name. That name is the branded one when
                    // branding is on, and PRODUCT_NAME otherwise.
                    if (path.StartsWith("/Applications"))
                    {
                        if (_MainUI != null)
                        {
                            _MainUI.Focus();
                            _MainUI.BringToFront();
                            _MainUI.Show();
                            _MainUI.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        }

                        Settings _settings = Settings.GetInstance();
                        string ps = PRODUCT_NAME;
                        if (_settings._brandingVars.IsBranded)
                            ps = _settings._brandingVars.ProductName;

                        Process p = Process.Start("osascript", string.Format("-e 'tell application \"{0}\" to activate'", ps));
                    }
                    else
                    {
                        _MainUI.Focus();
                        _MainUI.BringToFront();
                        _MainUI.Show();
                        _MainUI.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    }
                    return;
                }

                // A missing window, or one flagged IsDead, is disposed, collected and rebuilt with
                // a fresh menu strip before it is shown.
                if (_MainUI == null || _MainUI.IsDead)
                {
                    if (_MainUI != null)
                        _MainUI.Dispose();
                    _MainUI = null;
                    GC.Collect();
                    _MainUI = new MainSmall(null, null);
                    
                    System.Windows.Forms.MenuStrip _menuBar = new System.Windows.Forms.MenuStrip();
                    _MainUI.MainMenuStrip = _menuBar;
                }

                _MainUI.IsDead = false;
                // A new or hidden window is reset to 850 by 650 pixels, centered on the screen,
                // and set to the requested mode before it is shown.
                _MainUI.Size = new System.Drawing.Size(850, 650);
                _MainUI.SetMode(mode);
                _MainUI.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _MainUI.Focus();

                _MainUI.BringToFront();
                _MainUI.Show();
                _MainUI.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            return;
        }
        #endregion
    }
}
#endregion
