/*
 * Handles the result of an activation attempt and the delayed follow-up work it starts, using the
 * static GUI state. When activation finishes, the settings are reloaded. The error code then
 * either schedules a delayed configuration toast or goes through a switch. For valid states that
 * switch may offer desktop shortcuts, refresh the drive list, restart the backup manager, hand off
 * queued add/remove work and start a flag fetch; for failed states it opens a dashboard view.
 * Shortcut handling reads and writes App Paths keys under HKLM to remember the user's answer. Flag
 * fetching runs on one tracked background thread, and toasts share one timer, so a newer toast
 * request replaces a pending one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using GenieLog;
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.Win32;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using ZetaLongPaths;
using DalvoniaSharedLib;

namespace Dalvonia
{
    internal partial class DalvoniaGUI : SharedEvents
    {

        #region Event Delayed Handling
        /// <summary>
        /// Runs when the activation manager finishes. Configuration, user info and state are
        /// reloaded first so each branch below sees values that activation may have written.
        /// IsShowToast picks between the delayed toast and the per-code switch, so the switch does
        /// not run for codes that show a toast.
        /// </summary>
        static void activationManager__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            _settingsObj.LoadConfigXML();
            _settingsObj.LoadUserInfo();
            _settingsObj.LoadState();
            if (oBackupManager != null)
            {
                // Only an existing manager is refreshed here; when it is null, the valid-user path
                // below may still create it through InitializeBackupManager.
                oBackupManager.vReloadLogSettings();
            }
            if (IsShowToast(errorCode))
            {
                // Even when the code calls for a toast, it is scheduled only if ShowNoConfigToast
                // is set, and it appears after the BackupConfig delay set in OpenToastDelayed.
                if (Settings.GetInstance()._Configurations.ShowNoConfigToast)
                {
                    OpenToastDelayed(DalvoniaToast.Modes.BackupConfig, null);
                }
            }
            else
            {
                    try
                    {
                        // Each non-toast code is logged before dispatch; any exception thrown
                        // inside the switch is caught below and logged, so it does not escape the
                        // event.
                        _GUI.GUIlogger.LogToFile("Activation error code: " + errorCode.ToString(), LogActionStatus.Error, LogActionType.Flags);
                        switch (errorCode)
                        {
                            // Valid user and valid computer share one path: optional shortcut
                            // setup for branded builds, then the drive list, the standard-mode
                            // action and, when a start is pending, the backup start sequence.
                            case DalvoniaErrorCodes.ActivationState_ValidUser:
                            case DalvoniaErrorCodes.ActivationState_ValidComputer:
                                CoreStaticMembers.ologger.LogToFile("IsBranded = " + Settings.GetInstance()._brandingVars.IsBranded.ToString() + ".");
                                if (Settings.GetInstance()._brandingVars.IsBranded)   // check flag
                                {                                    
                                    // EditionMode goes through Convert.ToInt32, so a value that is
                                    // not a number throws here and lands in the outer catch, which
                                    // skips the rest of this case.
                                    int editionMode = Convert.ToInt32(_settingsObj.GetValue("AppConfig:EditionMode"));
                                    bool createShortcuts = false;
                                    try
                                    {
                                        // Only the exact string "1" enables shortcuts; any other
                                        // value, or an exception while reading it, leaves the flag
                                        // false.
                                        createShortcuts = _settingsObj.GetValue("AppConfig:CreateShortcuts") == "1";
                                    }
                                    catch (Exception) 
                                    {
                                        createShortcuts = false;    

                                    }
                                    CoreStaticMembers.ologger.LogToFile("createShortcuts = " + createShortcuts.ToString() + ".");
                                    // Shortcut work needs both edition mode 1 and the
                                    // CreateShortcuts setting; otherwise this case goes straight
                                    // on to the drive list.
                                    if (editionMode == 1 && createShortcuts)
                                    {
                                        bool isNotFirstInstallShortcut = false;
                                        bool isShortcutFileExist = false;

                                        // The Shortcut subkey holds an earlier answer. If it
                                        // exists, ShortcutCreatedState decides below whether to
                                        // recreate the shortcut without asking. If it is missing,
                                        // this counts as a first run, and the CreateShortcut value
                                        // under the product's App Paths key decides what happens.
                                        using (RegistryKey isNotFirstInstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Shortcut\" + Settings.GetInstance().MainExecName))
                                        {
                                            if (isNotFirstInstall != null)
                                            {
                                                isShortcutFileExist = true;
                                                object val = isNotFirstInstall.GetValue("ShortcutCreatedState");
                                                if (val != null)
                                                {
                                                    // Only "1" means the user accepted before; "0" or
                                                    // any other value leaves the shortcut alone.
                                                    isNotFirstInstallShortcut = val.ToString() == "1";
                                                }
                                            }
                                            else
                                            {
                                                isShortcutFileExist = false;
                                                bool CreateShortcutInRegistryVal = false;
                                                bool IsCreateShortcutKeyFound = false;

                                                // First-run branch: CreateShortcut = "1" asks the
                                                // user, any other present value does nothing, and a
                                                // missing value or key creates the shortcut with no
                                                // prompt.
                                                using (RegistryKey isCreateShortcut = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + Settings.GetInstance().MainExecName))
                                                {
                                                    if (isCreateShortcut != null)
                                                    {
                                                        object val = isCreateShortcut.GetValue("CreateShortcut");
                                                        if (val != null)
                                                        {
                                                            CreateShortcutInRegistryVal = val.ToString() == "1";
                                                            CoreStaticMembers.ologger.LogToFile("CreateShortcut inside the Registry is : " + val.ToString());
                                                            IsCreateShortcutKeyFound = true;
                                                        }
                                                        else
                                                        {
                                                            // CreateShortcut key missing — fallback behavior
                                                            IsCreateShortcutKeyFound = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        CreateShortcutInRegistryVal = false;
                                                        IsCreateShortcutKeyFound = false;
                                                    }

                                                }
                                                // Example: CreateShortcut = "1" gives found=true and
                                                // value=true, so the prompt is queued; "0" gives
                                                // found=true and value=false, so nothing happens; no
                                                // value gives found=false, and
                                                // ValidateAndCreateShortcut runs at once.
                                                if (IsCreateShortcutKeyFound)
                                                {
                                                    if (CreateShortcutInRegistryVal)
                                                    {
                                                        // The prompt is deferred to Application.Idle so the
                                                        // message box appears once the UI message loop is
                                                        // idle rather than inside this callback. The handler
                                                        // variable is declared first so the lambda can refer
                                                        // to itself when it unsubscribes.
                                                        EventHandler processOnIdle = null;
                                                        processOnIdle = (s, e) =>
                                                        {
                                                            // Idle is raised again and again, so the handler
                                                            // unsubscribes first and the prompt appears once.
                                                            Application.Idle -= processOnIdle;
                                                            try
                                                            {
                                                                if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_SHORTCUT"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                                                {
                                                                    ValidateAndCreateShortcut();
                                                                    // The answer is stored under the Shortcut subkey, so
                                                                    // later activations take the non-prompting branch
                                                                    // above.
                                                                    CreateRegistryForShortcutState("1");
                                                                }
                                                                else
                                                                {
                                                                    CreateRegistryForShortcutState("0");
                                                                }
                                                                // CreateShortcut is reset to "0" after either
                                                                // answer; once this write succeeds, a later
                                                                // first-run check finds "0" and does not ask again.
                                                                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + Settings.GetInstance().MainExecName, true))
                                                                {
                                                                    if (key != null)
                                                                        key.SetValue("CreateShortcut", "0");
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // Writing under HKLM can fail without elevation; the
                                                                // failure is only logged and the prompt is not
                                                                // repeated in this run.
                                                                CoreStaticMembers.ologger.LogToFile("Shortcut prompt failed: " + ex);
                                                            }
                                                        };
                                                        Application.Idle += processOnIdle;
                                                    }
                                                }
                                                else
                                                {
                                                    ValidateAndCreateShortcut();
                                                }

                                            }
                                        }
                                        // Users who accepted before get the shortcut and no-zone
                                        // folder recreated if they were removed;
                                        // ValidateAndCreateShortcut skips any item that already
                                        // exists.
                                        if (isShortcutFileExist && isNotFirstInstallShortcut)
                                        {
                                            ValidateAndCreateShortcut();
                                        }
                                    }
                                }
                                // The drive list is refreshed after activation whether or not the
                                // build is branded, and before any backup starts.
                                LocalDrivesEnumHandler.LoadLocalDrivesList(false);
                                if (_appMode == AppMode.Standard)
                                {
                                    ExecuteAction();
                                }
                                // _bNeedToStart gates the startup sequence. _bDelayBackupStart
                                // postpones only the backup start, while the server exit marker
                                // and flag fetch below still run.
                                if (_bNeedToStart)
                                {
                                 
                                        if (!_bDelayBackupStart)
                                        {
                                            // Backups start here only for a launch with no
                                            // command-line arguments or with one of the listed
                                            // switches; any other switch leaves the backup manager
                                            // as it is.
                                            if (_CommandLine.GetCount() == 0 || _CommandLine[""] != null || _CommandLine["Show"] != null ||
                                                _CommandLine["AR"] != null
                                                || _CommandLine["RunCESWiz"] != null
                                                || _CommandLine["Restore"] != null
                                                )
                                            {
                                                 
                                                // If startup did not initialize the backup manager,
                                                // it is initialized now so the start calls below
                                                // have an object to work on.
                                                if (oBackupManager == null || !oBackupManager.IsBackupInitialized())
                                                {
                                                    CoreStaticMembers.ologger.LogToFile("Force initializing backup manager.. did not initialize on startup");
                                                    InitializeBackupManager(false);
                                                }
                                                if (oBackupManager != null)
                                                {
                                                    // Any running backup is aborted first so the restart
                                                    // uses the scan type chosen below.
                                                    oBackupManager.vAbortbackup();
                                                    bool isNowBackup = oBackupManager.IsRunBackupNow();

                                                    // Example: run-now true with interval backups off
                                                    // gives ScanType.Forced; run-now false, or interval
                                                    // backups on, gives AllSchedule. Run-now then also
                                                    // resumes and starts an immediate backup.
                                                    oBackupManager.vStartBackup(isNowBackup && !Settings.GetInstance()._Configurations.EnableBackupInterval ? ScanType.Forced : ScanType.AllSchedule);
                                                    if (isNowBackup)
                                                    {
                                                        oBackupManager.vResumeBackup();
                                                        oBackupManager.vStartBackupNow();
                                                    }
                                                }
                                                // A flagged add/remove change waits for the backup
                                                // manager to finish initializing and then hands the
                                                // work to the queue thread.
                                                if (_bAddRemoveDetected)
                                                {
                                                    DateTime now = DateTime.Now;
                                                    // Polls every 500 ms and stops when the manager is
                                                    // initialized and no longer initializing, or after
                                                    // about 60 seconds from now; the queue work goes
                                                    // ahead in either case.
                                                    while (oBackupManager.IsBackupInitialized() == false || oBackupManager.IsBackupInitializing() == true)
                                                    {
                                                        Thread.Sleep(500);
                                                        if (((TimeSpan)(DateTime.Now - now)).TotalSeconds > 60)
                                                            break;
                                                    }
                                                    // Only one queue thread runs: a new one starts when
                                                    // none is alive, otherwise the running thread is
                                                    // woken through _eventCMSync.
                                                    if (_AddQueueItemThread == null || !_AddQueueItemThread.IsAlive)
                                                    {
                                                        _AddQueueItemThread = new Thread(AddQueueItem);
                                                        _AddQueueItemThread.Start();
                                                    }
                                                    else
                                                    {
                                                        if (_eventCMSync != null)
                                                            _eventCMSync.Set();
                                                    }
                                                    // Cleared so the same change is not queued again on
                                                    // the next activation.
                                                    _bAddRemoveDetected = false;
                                                }

                                                // In server mode with interval backups off, a server
                                                // run file asks for a restart of file and SQL
                                                // backups. The restart happens only when the manager
                                                // is Paused or Active, but the file is deleted
                                                // either way, so each request is used once. Errors
                                                // in this block are swallowed.
                                                if (_settingsObj.IsServerMode())
                                                {
                                                   
                                                    if (!_settingsObj._Configurations.EnableBackupInterval)
                                                        if (oBackupManager != null)
                                                        {
                                                            try
                                                            {
                                                                string file = _settingsObj.GetServerRunFile();
                                                                if (ZlpIOHelper.FileExists(file))
                                                                {
                                                                    BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();
                                                                    if (status == BackupManagerStatus.Paused || status == BackupManagerStatus.Active)
                                                                    {
                                                                        oBackupManager.vAbortbackup();
                                                                        oBackupManager.vAbortSQLbackup();
                                                                        oBackupManager.vStartBackup(ScanType.AllSchedule);
                                                                        oBackupManager.vStartSQLBackup();
                                                                        oBackupManager.vStartBackupNow();
                                                                    }
                                                                    ZlpIOHelper.DeleteFile(file);                                                                
                                                                }
                                                            }
                                                            catch (Exception) { }
                                                        }
                                                }
                                                if (_settingsObj.IsServerMode())
                                                {
                                                    // In server mode the exit marker is removed after
                                                    // the backup start sequence.
                                                    RemoveExitMarker();
                                                }
                                            }
                                        }
                                        // The exit marker is also removed here when the server
                                        // start is not delayed, which covers launches that skipped
                                        // the command-line check above.
                                        if (_settingsObj.IsServerMode() && !_bDelayServer)
                                        {
                                            RemoveExitMarker();
                                        }
                                        // The first-backup flag is cleared, then GetUserFlags
                                        // starts the background flag fetch unless one is already
                                        // running.
                                        DalvoniaGUI._IsFirstBackupThread = false;
                                        DalvoniaGUI.GetUserFlags();
                                    
                                }
                               
                                break;
                            // A suspended user goes to the AOS welcome view for that brand, or in
                            // standard mode to activation entry or welcome depending on
                            // deployment. Branded builds then run shortcut logic like the valid
                            // path, but the prompt is synchronous.
                            case DalvoniaErrorCodes.ActivationState_SuspendedUser:
                                if (_settingsObj.IsAOSBrand())
                                    sysTray.OpenDashExt(Forms.MainSmall.ViewModes.ModeWelcomeAOS);
                                else if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(IsDeployment() ? Forms.MainSmall.ViewModes.ModeActivationEnter : Forms.MainSmall.ViewModes.ModeWelcome);
                                if (Settings.GetInstance()._brandingVars.IsBranded)   // check flag
                                {
                                    int editionMode = Convert.ToInt32(_settingsObj.GetValue("AppConfig:EditionMode"));
                                    bool createShortcuts = false;
                                    try
                                    {
                                        createShortcuts = _settingsObj.GetValue("AppConfig:CreateShortcuts") == "1";
                                    }
                                    catch (Exception) 
                                    {
                                        createShortcuts = false;

                                    }
                                    CoreStaticMembers.ologger.LogToFile("createShortcuts = " + createShortcuts.ToString() + ".");
                                    if (editionMode == 1 && createShortcuts)
                                    {
                                        // Unlike the valid-user path, there is no Shortcut subkey
                                        // check here: the CreateShortcut value alone decides
                                        // between asking, doing nothing and creating silently.
                                        bool isCreateShortcut = false;
                                        bool IsCreateShortcutKeyFound = false;

                                        using (RegistryKey checkCreateShortcut = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + Settings.GetInstance().MainExecName))
                                        {
                                            if (checkCreateShortcut != null)
                                            {
                                                object val = checkCreateShortcut.GetValue("CreateShortcut");
                                                if (val != null)
                                                { 
                                                    isCreateShortcut = val.ToString() == "1";
                                                    CoreStaticMembers.ologger.LogToFile("CreateShortcut inside the Registry is : " + val.ToString());
                                                    IsCreateShortcutKeyFound = true;
                                                }
                                                else 
                                                {
                                                    // Missing CreateShortcut – fallback handling
                                                    IsCreateShortcutKeyFound = false; 
                                                }
                                            }
                                            else
                                            {
                                                isCreateShortcut = false;
                                                IsCreateShortcutKeyFound = false;
                                            }

                                        }
                                        if (IsCreateShortcutKeyFound)
                                        {
                                            if (isCreateShortcut)
                                            {
                                                // The prompt shows directly on the calling thread,
                                                // with No as the default button.
                                                if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_SHORTCUT"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                                {
                                                    ValidateAndCreateShortcut();
                                                    CreateRegistryForShortcutState("1");
                                                }
                                                else
                                                {
                                                    CreateRegistryForShortcutState("0");
                                                }
                                                // CreateShortcut is reset to "0" after the prompt,
                                                // so a later suspended activation finds "0" and does
                                                // not ask again.
                                                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + Settings.GetInstance().MainExecName, true))
                                                {
                                                        key.SetValue("CreateShortcut", "0");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ValidateAndCreateShortcut();
                                        }
                                        // After shortcut handling the service installation is
                                        // checked and the run command is written to the registry
                                        // with false; both happen only inside this branded,
                                        // edition-mode-1, shortcuts-enabled branch.
                                        ServiceCheck.ServiceInstallationCheck objStatus = new ServiceCheck.ServiceInstallationCheck();
                                        objStatus.CheckServiceInstallationStatus();
                                        Policy.WriteRunCommandInRegistry(false);
                                    }
                                }
                                break;
                            // The remaining codes only choose which dashboard view opens, and only
                            // in standard mode; in other app modes nothing is shown.
                            case DalvoniaErrorCodes.ActivationState_EmptyUsername:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(Forms.MainSmall.ViewModes.ModeVerification);
                                break;
                            case DalvoniaErrorCodes.ActivationState_SuspendedComputer:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(Forms.MainSmall.ViewModes.ModeVerification);
                                break;
                            case DalvoniaErrorCodes.ActivationState_EmptyMachine:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(IsDeployment() ? Forms.MainSmall.ViewModes.ModeActivationEnter : Forms.MainSmall.ViewModes.ModeWelcome);
                                break;
                            case DalvoniaErrorCodes.ActivationState_InvalidStorage:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(IsDeployment() ? Forms.MainSmall.ViewModes.ModeActivationEnter : Forms.MainSmall.ViewModes.ModeWelcome);
                                break;
                            case DalvoniaErrorCodes.ActivationState_InvalidPostData:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(Forms.MainSmall.ViewModes.ModeSmartSelection);
                                break;
                            case DalvoniaErrorCodes.ActivationState_InvalidHash:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(Forms.MainSmall.ViewModes.ModeSetSecurity);
                                break;
                            case DalvoniaErrorCodes.ActivationState_InternalException:
                                // An internal exception is only logged; no view opens.
                                _GUI.GUIlogger.LogToFile("ActivationState InternalException" , GenieLog.LogActionStatus.Error, LogActionType.Flags);
                                break;
                            // Timeouts, lost connections and any code not listed fall back to
                            // activation entry or welcome, like an empty machine.
                            case DalvoniaErrorCodes.ActivationState_TimeOut:
                            case DalvoniaErrorCodes.ActivationState_LostConnection:
                            default:
                                if (_appMode == AppMode.Standard)
                                    sysTray.OpenDashExt(IsDeployment() ? Forms.MainSmall.ViewModes.ModeActivationEnter : Forms.MainSmall.ViewModes.ModeWelcome);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        _GUI.GUIlogger.LogToFile("ActivationState Exception: " + ex.Message, GenieLog.LogActionStatus.Error, LogActionType.Flags);
                    }
            }
        }

        /// <summary>
        /// Stores the user's shortcut answer as ShortcutCreatedState under the HKLM Shortcut
        /// subkey, creating the key if needed; the activation handler treats "1" as a request to
        /// recreate the shortcut. Access-denied and other errors are logged and not rethrown, so
        /// callers carry on.
        /// </summary>
        public static void CreateRegistryForShortcutState(string value)
        {
            try
            {
                string keyPath = @"Software\Microsoft\Windows\CurrentVersion\App Paths\Shortcut\" + Settings.GetInstance().MainExecName; // Registry path
                
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))

                {
                    if (key != null)
                    {
                        key.SetValue("ShortcutCreatedState", value);
                        CoreStaticMembers.ologger.LogToFile("Registry key created and value set successfully.");
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogToFile("Unable to create or open the registry key.");
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                CoreStaticMembers.ologger.LogToFile("Access denied. You need to run the application as an administrator.");
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogToFile("An error occurred: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates the desktop shortcut unless a link named after the product exists on either the
        /// user or the common desktop, then creates the no-zone folder unless it exists on either
        /// desktop. New items go on the user's desktop only, so repeated calls do not make
        /// duplicates.
        /// </summary>
        public static void ValidateAndCreateShortcut()
        {
            // The link name is the branded product name plus .lnk, the same path CreateShortcut
            // saves to.
            string desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), Settings.GetInstance()._brandingVars.ProductName + ".lnk");
            if (!ZlpIOHelper.FileExists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), Settings.GetInstance()._brandingVars.ProductName + ".lnk")) &&
                !ZlpIOHelper.FileExists(desktopPath))
            {
                CreateShortcut();

            }
            // The folder name comes from the NO_DALVONIA_ZONE resource string, so the existence
            // checks and the creation use the same name.
            string noZoneFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "" + GHelper.GetResourceString("NO_DALVONIA_ZONE") + "");
            if (!ZlpIOHelper.DirectoryExists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "" + GHelper.GetResourceString("NO_DALVONIA_ZONE") + "")) &&
                !ZlpIOHelper.DirectoryExists(noZoneFolder))
            {
                // ReadOnly is cleared on the new folder before the Desktop.ini is written;
                // CreateIconedFolder then adds the System attribute.
                Directory.CreateDirectory(noZoneFolder).Attributes &= ~System.IO.FileAttributes.ReadOnly;
            
                // The icon is Images\NoBackupZone.ico under the install root, index 0.
                if (DalvoniaGUI.CreateIconedFolder(noZoneFolder, Path.Combine(Settings.GetInstance()._DalvoniaPaths.RootDirectory, "Images\\NoBackupZone.ico"), 0))
                {
                    CoreStaticMembers.ologger.LogToFile("No-Zone Folder created successfully.");

                }
                else
                {
                    CoreStaticMembers.ologger.LogToFile("No-Zone Folder did not create maybe already created or write exception while creating the folder.");
                }
            }
        }

        /// <summary>
        /// Builds a shell link through the COM IShellLink interface. It points at the launcher with
        /// the -show argument and takes its working directory and icon from the install root. It is
        /// saved to the user's desktop through IPersistFile. Failures are logged and not thrown.
        /// </summary>
        public static void CreateShortcut()
        {
            try
            {
                Shortcut.IShellLink link = (Shortcut.IShellLink)new Shortcut.ShellLink();
                link.SetDescription(Settings.GetInstance()._brandingVars.ProductName);
                link.SetWorkingDirectory(Settings.GetInstance()._DalvoniaPaths.RootDirectory);
                link.SetPath(Settings.GetInstance()._DalvoniaPaths.DalvoniaLauncherPath);
                link.SetIconLocation(Path.Combine(Settings.GetInstance()._DalvoniaPaths.RootDirectory, "Cloud.ico"), 0);
                link.SetArguments("-show");
                var persistFile = (System.Runtime.InteropServices.ComTypes.IPersistFile)link;
                string desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), Settings.GetInstance()._brandingVars.ProductName + ".lnk");
                persistFile.Save(desktopPath, false);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception while Creating Desktop Shortcut");
                CoreStaticMembers.ologger.LogException("Exception: ", ex);
            }
        }

        /// <summary>
        /// Gives an existing folder a custom icon: it appends a [.ShellClassInfo] section with
        /// IconResource to the folder's Desktop.ini, marks the folder System and marks the ini
        /// Hidden. Returns false if the folder is missing or any step throws, true otherwise.
        /// </summary>
        public static bool CreateIconedFolder(string folderName, string iconFile, int iconIndex, string toolTip = "", bool preventSharing = false, bool confirmDelete = false)
         {
            // A missing folder returns false before any file is touched.
            if (!System.IO.Directory.Exists(folderName)) { return false; }

            string s_InfoFile = s_InfoFile = "Desktop.ini";
            try
            {
                var f_Folder = new System.IO.DirectoryInfo(folderName);

                s_InfoFile = System.IO.Path.Combine(folderName, s_InfoFile);
                // The file is opened in append mode with the system default encoding, so a second
                // call on the same folder adds another section instead of replacing the first.
                using (var f_File = new System.IO.StreamWriter(s_InfoFile, true, System.Text.Encoding.Default))
                {
                    f_File.WriteLine("[.ShellClassInfo]");
                    f_File.WriteLine("IconResource={0},{1}", iconFile, iconIndex);
                    f_File.Close();
                }

                // Explorer reads Desktop.ini only for folders marked System or ReadOnly, so this
                // attribute is what makes the icon show.
                f_Folder.Attributes |= FileAttributes.System;

                // Hidden is added to the ini's current attributes so the file does not appear in
                // the folder.
                System.IO.File.SetAttributes(s_InfoFile, System.IO.File.GetAttributes(s_InfoFile) | System.IO.FileAttributes.Hidden);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception while Creating CreateIconedFolder No-Zone");
                CoreStaticMembers.ologger.LogException("Exception: ", ex);
                return false;
            }
            return true;
        }
        #endregion

        #region New events
        /// <summary>
        /// Opens a dashboard view through the _eventOpenDash delegate, either synchronously or,
        /// when Async is true, through delegate BeginInvoke with no callback.
        /// </summary>
        public static void OpenDash2(Forms.MainSmall.ViewModes mode, bool Async = false)
        {
            if (!Async)
            {
                _eventOpenDash(mode);
            }
            else
                _eventOpenDash.BeginInvoke(mode, null, null);
        }

        /// <summary>
        /// Schedules a single toast after a delay. Any pending timer is stopped and dropped, so
        /// only the latest mode and variables are shown. BackupConfig waits 120000 ms (2 minutes);
        /// every other mode waits 15000 ms (15 seconds).
        /// </summary>
        public static void OpenToastDelayed(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars = null)
        {
            if (_DelayNotificationTimer != null)
            {
                _DelayNotificationTimer.Stop();
                _DelayNotificationTimer = null;
            }
            _delayedMode = mode;
            _delayedToastvars = vars;
            _DelayNotificationTimer = new System.Timers.Timer();

            _DelayNotificationTimer.Interval = _delayedMode == DalvoniaToast.Modes.BackupConfig ? 120000 : 15000;
            // Elapsed for a System.Timers.Timer without a synchronizing object runs on a
            // thread-pool thread, not the UI thread.
            _DelayNotificationTimer.Elapsed += new ElapsedEventHandler(_DelayNotificationTimer_Elapsed);
            _DelayNotificationTimer.Start();

        }

        /// <summary>
        /// Stops the timer so the toast fires once, then shows the stored mode and variables
        /// through the tray. These are shared fields, so a newer OpenToastDelayed call before this
        /// runs changes what is shown.
        /// </summary>
        static void _DelayNotificationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_DelayNotificationTimer != null)
                _DelayNotificationTimer.Stop();
            sysTray.OpenToast(_delayedMode, _delayedToastvars);
        }

        /// <summary>
        /// True for an NT platform whose Environment.OSVersion major version is 10 or higher.
        /// </summary>
        private static bool IsWindows10OrAbove()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            return osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major >= 10;
        }
        /// <summary>
        /// Shows a long-lived Windows toast with an error or warning logo, header, text, a button
        /// that opens url through protocol activation, and a dismiss button. The toast refers to
        /// the logo by a file URI, so the resource image is first written as a PNG to the temp
        /// folder. Any failure, including a malformed url, is logged.
        /// </summary>
        private static void ShowToastWithImage(bool isError, string header, string text, string buttonText, string url)
        {
            try
            {
                Image imgSource;
                if (isError == true)
                {
                    imgSource = (Image)GHelper.GetResourceImage("TOAST_ERROR");
                }
                else
                {
                    imgSource = (Image)GHelper.GetResourceImage("TOAST_WARNING");
                }
                string imgFilePath = Path.Combine(Path.GetTempPath(), isError == true ? "TOAST_ERROR.png" : "TOAST_WARNING.png");
                // The old PNG is deleted first so the current resource image is written out.
                if (File.Exists(imgFilePath))
                {
                    File.Delete(imgFilePath);
                }
                // After the delete this check passes, so the image is saved again on each call.
                if (!File.Exists(imgFilePath))
                {
                    imgSource.Save(imgFilePath, System.Drawing.Imaging.ImageFormat.Png);
                }
                new ToastContentBuilder()
                                            .AddAppLogoOverride(new Uri("file:///" + imgFilePath.Replace("\\", "/")))
                                            .AddText(header)
                                            .AddText(text)
                                            .AddButton(new ToastButton()
                                            .SetContent(buttonText).SetProtocolActivation(new Uri(url)))
                                            .AddButton(new ToastButtonDismiss(GHelper.GetResourceString("DISMISS")))
                                            .SetToastDuration(ToastDuration.Long)
                                            .Show();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception while ShowToastWithImage", ex);
            }
        }
        /// <summary>
        /// Raises _eventOpenToast synchronously with the given mode and variables.
        /// </summary>
        public static void OpenToast2(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars, bool Async = false)
        {
            _eventOpenToast(mode, vars);
        }
        /// <summary>
        /// Reloads online settings when any of email, password or machine GUID is empty. The
        /// credentials come from machine info on disk. If all three are present and loading
        /// succeeds, and the app has finished initializing without a delayed backup start, file and
        /// SQL backups are aborted, global settings are reloaded, both backups are restarted and
        /// the earlier status is restored.
        /// </summary>
        public static void VerifyOnlineSettings()
        {
            //check if online settings are emtpy
            if (string.IsNullOrEmpty(_settingsObj._OnlineSettings.Email) || string.IsNullOrEmpty(_settingsObj._OnlineSettings.Password) || string.IsNullOrEmpty(_settingsObj._OnlineSettings.MachineGUID))
            {
                CoreStaticMembers.ologger.LogError("Online credentials are not loaded, retrying loading from disc");
                MachineInfo myMachinInfo = new MachineInfo();
                // On a failed load from disk, the main and temporary credential paths are logged
                // to help find the problem.
                if (myMachinInfo.bloadMachineInfoFromDisk())
                {
                    if (!string.IsNullOrEmpty(myMachinInfo.AccountEmail) && !string.IsNullOrEmpty(myMachinInfo.AccountPassWord) && !string.IsNullOrEmpty(myMachinInfo.MachineGUID))
                    {
                        if (!_settingsObj.LoadOnlineSettings(myMachinInfo.AccountEmail, myMachinInfo.AccountPassWord,
                            myMachinInfo.MachineGUID,
                            myMachinInfo.MachineName, myMachinInfo.SystemAccount, myMachinInfo.EncryptionPassWord))
                        {
                            CoreStaticMembers.ologger.LogError("Failed loading online settings");
                        }
                        else if(_bDelayBackupStart == false && _appInitFinished == true)
                        {
                            // Status is read before the abort so the earlier state can be restored
                            // after the restart.
                            BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();
                            oBackupManager.vAbortbackup();
                            oBackupManager.vAbortSQLbackup();
                            CoreStaticMembers.oSettings.nLoadGlobalSettings("MainLog.txt");
                            oBackupManager.vStartBackup(ScanType.AllSchedule);
                            oBackupManager.vStartSQLBackup();
                            // Restoring the earlier state: Paused and Active need nothing more,
                            // Idle is paused again, and ShutDown or FinishedWithWarnings start a
                            // backup at once; other statuses keep the restarted schedule.
                            switch (status)
                            {
                                case BackupManagerStatus.Paused:
                                case BackupManagerStatus.Active:
                                    break;
                                case BackupManagerStatus.Idle:
                                    oBackupManager.vPauseBackup();
                                    break;
                                case BackupManagerStatus.ShutDown:
                                case BackupManagerStatus.FinishedWithWarnings:
                                    oBackupManager.vStartBackupNow();
                                    break;
                            }
                            
                        }
                    }
                    else
                    {
                        // Only whether each item is set is logged, not the values.
                        CoreStaticMembers.ologger.LogError("Main credential item was not loaded");
                        CoreStaticMembers.ologger.LogError("Username set: " + !string.IsNullOrEmpty(myMachinInfo.AccountEmail));
                        CoreStaticMembers.ologger.LogError("Password set: " + !string.IsNullOrEmpty(myMachinInfo.AccountPassWord));
                        CoreStaticMembers.ologger.LogError("GUID set: " + !string.IsNullOrEmpty(myMachinInfo.MachineGUID));
                    }
                }
                else
                {
                    CoreStaticMembers.ologger.LogError("Failed loading machine info from disc");
                    CoreStaticMembers.ologger.LogError("Info main path: " + _settingsObj._DalvoniaPaths.MachineInfoPath);
                    CoreStaticMembers.ologger.LogError("Info temp path: " + _settingsObj._DalvoniaPaths.TempCredentialsPath);
                }
            }
        }
        #endregion


        /// <summary>
        /// Body of the flag-fetch thread. A user request re-subscribes SyncComplete, removing it
        /// first so it is attached once. With isOnce the fetch runs on this thread; otherwise
        /// missing credentials are reloaded from disk as in VerifyOnlineSettings, and the fetch
        /// runs on another new thread.
        /// </summary>
        static void ThreadGetFlags(bool isOnce, bool isByUserRequest)
        {
            // The thread uses the invariant culture, so values formatted here do not depend on the
            // user's regional settings.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            if (isByUserRequest)
            {
                _accountManager._syncCompleted -= SyncComplete;
                _accountManager._syncCompleted += SyncComplete;

            }
            if (isOnce)
            {

                // With isOnce the fetch blocks this tracked thread until it returns, so
                // GetUserFlags drops overlapping requests meanwhile.
                _accountManager.GetUserFlags(true, isByUserRequest, oBackupManager);

            }
            else
            {
                if (string.IsNullOrEmpty(_settingsObj._OnlineSettings.Email) || string.IsNullOrEmpty(_settingsObj._OnlineSettings.Password) || string.IsNullOrEmpty(_settingsObj._OnlineSettings.MachineGUID))
                {
                    CoreStaticMembers.ologger.LogError("Online credentials are not loaded, retrying loading from disc");
                    MachineInfo myMachinInfo = new MachineInfo();
                    if (myMachinInfo.bloadMachineInfoFromDisk())
                    {
                        if (!string.IsNullOrEmpty(myMachinInfo.AccountEmail) && !string.IsNullOrEmpty(myMachinInfo.AccountPassWord) && !string.IsNullOrEmpty(myMachinInfo.MachineGUID))
                        {
                            if (!_settingsObj.LoadOnlineSettings(myMachinInfo.AccountEmail, myMachinInfo.AccountPassWord,
                                myMachinInfo.MachineGUID,
                                myMachinInfo.MachineName, myMachinInfo.SystemAccount, myMachinInfo.EncryptionPassWord))
                            {
                                CoreStaticMembers.ologger.LogError("Failed loading online settings");
                            }
                            else
                            {
                                // This restart runs without checking _appInitFinished or
                                // _bDelayBackupStart; Idle is paused again, and ShutDown or
                                // FinishedWithWarnings start a backup at once.
                                BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();
                                oBackupManager.vAbortbackup();
                                oBackupManager.vAbortSQLbackup();
                                CoreStaticMembers.oSettings.nLoadGlobalSettings("MainLog.txt");
                                oBackupManager.vStartBackup(ScanType.AllSchedule);
                                oBackupManager.vStartSQLBackup();
                                switch (status)
                                {
                                    case BackupManagerStatus.Idle:
                                        oBackupManager.vPauseBackup();
                                        break;
                                    case BackupManagerStatus.ShutDown:
                                    case BackupManagerStatus.FinishedWithWarnings:
                                        oBackupManager.vStartBackupNow();
                                        break;
                                }
                            }
                        }
                        else
                        {
                            CoreStaticMembers.ologger.LogError("Main credential item was not loaded");
                            CoreStaticMembers.ologger.LogError("Username set: " + !string.IsNullOrEmpty(myMachinInfo.AccountEmail));
                            CoreStaticMembers.ologger.LogError("Password set: " + !string.IsNullOrEmpty(myMachinInfo.AccountPassWord));
                            CoreStaticMembers.ologger.LogError("GUID set: " + !string.IsNullOrEmpty(myMachinInfo.MachineGUID));
                        }
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogError("Failed loading machine info from disc");
                        CoreStaticMembers.ologger.LogError("Info main path: " + _settingsObj._DalvoniaPaths.MachineInfoPath);
                        CoreStaticMembers.ologger.LogError("Info temp path: " + _settingsObj._DalvoniaPaths.TempCredentialsPath);
                    }
                }

                // This fetch thread is not stored in _threadGetFlags, so the IsAlive check in
                // GetUserFlags covers only the credential reload done above.
                Thread updateCheck = new Thread(() => _accountManager.GetUserFlags(false, isByUserRequest, oBackupManager));
                updateCheck.Start();
            }
        }

        /// <summary>
        /// Sets the shared _bCheckUpdate flag.
        /// </summary>
        public static void SetUpdateFlag(bool bVal)
        {
            _bCheckUpdate = bVal;
        }

        /// <summary>
        /// Starts ThreadGetFlags on a new tracked thread unless the previous one is still alive, in
        /// which case this request is dropped. Before starting, the scheme and host of
        /// OnlineServiceURL are written under the current user's registry; a failed match or write
        /// is ignored.
        /// </summary>
        public static void GetUserFlags(bool isOnce = false, bool isByUserRequest = false)
        {

            CoreStaticMembers.ologger.LogToFile("GetUserFlags");
            if (_threadGetFlags != null)
            {
                if (_threadGetFlags.IsAlive)
                {
                    CoreStaticMembers.ologger.LogToFile("Already fetching flags and updating, skip this request");
                    return;
                }
            }
            try
            {
                var r = new Regex(@"^http[s]?:\/\/[^\/]+");
                string host = r.Match(Settings.GetInstance()._Configurations.OnlineServiceURL).Groups[0].Value;
                DalvoniaSharedLib.Policy.WriteToRegistry(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\GZMK", "URL", host);
            }
            catch (Exception)
            {
            }
            // Only this latest thread is tracked by the IsAlive check above.
            _threadGetFlags = null;
            _threadGetFlags = new Thread(() => ThreadGetFlags(isOnce, isByUserRequest));
            _threadGetFlags.Start();
        }

        /// <summary>
        /// Shows the sync-complete balloon, marked as successful only for
        /// DalvoniaErrorCodes.Success.
        /// </summary>
        static void SyncComplete(DalvoniaErrorCodes error)
        {
            sysTray.ShowSyncCompleteBalloon(error == DalvoniaErrorCodes.Success);
        }

    }
}
