using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;

namespace Dalvonia
{
    internal partial class DalvoniaGUI : SharedEvents
    {
        #region Members joined from DalvoniaTaskBarIcon

        public static void ShowPendingFilesPublic(bool bShowTaskIcon = false)
        {
            ShowPendingFiles(bShowTaskIcon);
        }

        public static event ShowPendingFilesDelegate _eventShowPendingFiles;
        static void ShowPendingFiles(bool bShowTaskIcon = false)
        {
            // A dialog that already exists is reused. A visible one is brought to front, and a
            // hidden one is shown modally again.
            if(_PendingFilesDialog != null)
            {
                if (_PendingFilesDialog.Visible)
                {
                    _PendingFilesDialog.Raise();
                    _PendingFilesDialog.Focus();
                }
                else
                {
                    _PendingFilesDialog.ShowModal();
                }
            }
            else
            {
                _PendingFilesDialog = null;
                Console.WriteLine("............. Create new Pending  dialog , then show");
                // When the dashboard is visible the new dialog is parented to it and centred on
                // it. Otherwise it has no parent and is centred on the screen.
                if (_MainUI != null && _MainUI.Visible)
                {
                    Console.WriteLine("............. Main UI is not null, and Visible...");
                    _PendingFilesDialog = new PendingFiles(_MainUI);
                    _PendingFilesDialog.Size = new System.Drawing.Size(590, 412);
                    _PendingFilesDialog.Layout();
                    _PendingFilesDialog.CenterOnParent();
                }
                else
                {
                    _PendingFilesDialog = new PendingFiles(null);
                    _PendingFilesDialog.Size = new System.Drawing.Size(590, 412);
                    _PendingFilesDialog.Layout();
                    _PendingFilesDialog.CentreOnScreen();
                }
                _PendingFilesDialog.ShowModal();
            }
        }

        public static void ShowRunningBalloonPublic(string message = "")
        {
            _evenShowBalloon(message);
        }

        public static void AbortQueueItems()
        {
            CoreStaticMembers.ologger.LogToFile("Aborting adding queue items");
            // Abort followed by Join blocks until the queue thread has actually ended, so nothing
            // is still adding items when the policy is applied.
            if (_AddQueueItemThread != null)
            {
                _AddQueueItemThread.Abort();
                _AddQueueItemThread.Join();
            }
            CoreStaticMembers.ologger.LogToFile("Adding queue items aborted successfully");

            // Resetting the event tells other processes that queue adding is no longer in
            // progress, because the aborted thread never reached its own reset.
            if (_eventCMSync != null)
                _eventCMSync.Reset();
        }

        internal static void AddQueueItem()
        {
            // Inform other process that we started adding queue items
            if (_eventCMSync != null)
                _eventCMSync.Set();

            DataQueueHandler dataqOBJ = new DataQueueHandler(oBackupManager);
            dataqOBJ.AddQueueItem();

            // Inform other processes that we are done
            if (_eventCMSync != null)
                _eventCMSync.Reset();

            // The backup is resumed only in interval mode, and only when it is neither stopped nor
            // paused. An initializing backup is resumed but not started at once.
            if (_settingsObj._Configurations.EnableBackupInterval)
            {
                if (oBackupManager != null)
                {
                    BackupManagerStatus manStatus = oBackupManager.GetBackupManagerStatus();
                    if ((manStatus != BackupManagerStatus.STOPPED)
                        && (manStatus != BackupManagerStatus.PAUSED)
                        )
                    {
                        oBackupManager.vResumeBackup();
                        if ((manStatus != BackupManagerStatus.INITIALIZING))
                            oBackupManager.vStartBackupNow();
                    }
                }
            }
        }

        internal static void oBackupManager__UserUpdateFlagsComplete(int nFlags)
        {
            UserFlags userFlags = new UserFlags(nFlags);

            // A software-updated flag triggers a full flag refresh. Otherwise the numeric flags
            // are parsed locally from their decimal string.
            if (userFlags.IsSoftwareUpdated)
                GetUserFlags(true, false);
            else
                ParseUserFlags(nFlags.ToString(), null, null, false, false, false);
        }

        public static void CheckServerError()
        {
            ErrorHandler(DalvoniaErrorCodes.ERROR_SERVER_UPDATESETTINGS_LATEST, false);
        }

        [STAThread]
        private static void StartRestoreThread(bool bContinueCSJob = false, bool bDelayStartREstore = false, bool RequestPassCode = false)
        {
            bool res = StartRestore(true, bContinueCSJob, bDelayStartREstore, RequestPassCode);
            Console.WriteLine("^^ Starting restore results is: " + res);
        }

        internal static void OnBackupCacheCheck()
        {
            // The backup is aborted inside the lock before scanning, so no backup thread writes
            // cache files while orphans are deleted. It is started again only after cleanup, and
            // the health-check time is reset at that point.
            lock (_backupManagerLock)
            {
                CoreStaticMembers.ologger.LogToFile("Check Cache Event received");
                oBackupManager.vAbortbackup(false);
                // The key is the bare file name without folder, so a cache file and a temp file
                // with the same name pair with each other.
                Dictionary<string, List<string>> allFiles = new Dictionary<string, List<string>>();
                string[] cacheFiles = Directory.GetFiles(Settings.GetInstance()._DalvoniaPaths.BackupCacheDirectory);
                string[] tempFiles = Directory.GetFiles(Settings.GetInstance()._DalvoniaPaths.DeDupTempFolderPath);

                foreach (string file in cacheFiles)
                {
                    //remove ._gsxml and/or .gsxml variations
                    string filePath = RemoveUnwantedExtensions(file);
                    if(string.IsNullOrEmpty(filePath))
                        filePath = file;
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        continue;
                    }
                    List<string> existingFiles;

                    if (allFiles.TryGetValue(fileName, out existingFiles))
                    {
                        if (existingFiles == null)
                            existingFiles = new List<string>();

                        existingFiles.Add(file);
                        allFiles[fileName] = existingFiles;
                    }
                    else
                    {
                        existingFiles = new List<string>() { file };
                        allFiles[fileName] = existingFiles;
                    }
                }

                // Temp files go into the same dictionary as cache files, so a pair may span both
                // folders.
                foreach (string file in tempFiles)
                {
                    string filePath = RemoveUnwantedExtensions(file);
                    if(string.IsNullOrEmpty(filePath))
                        filePath = file;
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        continue;
                    }
                    List<string> existingFiles;

                    if (allFiles.TryGetValue(fileName, out existingFiles))
                    {
                        if (existingFiles == null)
                            existingFiles = new List<string>();

                        existingFiles.Add(file);
                        allFiles[fileName] = existingFiles;
                    }
                    else
                    {
                        existingFiles = new List<string>() { file };
                        allFiles[fileName] = existingFiles;
                    }
                }
                foreach (KeyValuePair<string, List<string>> item in allFiles)
                {
                    // A base name found two or more times across the cache and dedup temp folders
                    // counts as a matched pair and is kept. A name seen once is orphaned, and
                    // every file under it is deleted. For example, "abc.dat" in the cache and
                    // "abc.gsxml" in temp both map to "abc" and are kept, while a lone "xyz.gsxml"
                    // is removed.
                    if (item.Value.Count >= 2)
                    {
                        continue;
                    }

                    foreach (string file in item.Value)
                    {
                        CoreStaticMembers.ologger.LogError("Found a non paired file in cache: " + file);

                        try
                        {
                            CoreStaticMembers.ologger.LogError("Deleting non paired file in cache: " + file);
                            File.Delete(file);
                        }
                        catch (Exception e)
                        {
                            CoreStaticMembers.ologger.LogException("Failed deleting file: " + file, e);
                        }
                    }
                }

                CoreStaticMembers.ologger.LogToFile("Resetting online threads");
                oBackupManager.vStartBackup(ScanType.EScanTypeRunNow, true);
                oBackupManager.vStartBackupNow();
                _healthCheckTime = DateTime.Now;
            }
        }

        static string RemoveUnwantedExtensions(string path)
        {
            string pathWithoutExtension = path;
            // The ".gsxml" test does not match a "._gsxml" name, because its last six characters
            // are "_gsxml". The two branches never overlap.
            if (path.EndsWith(".gsxml", true, CultureInfo.CurrentCulture))
            {
                int indexOfExtension = path.LastIndexOf(".gsxml");
                // A check greater than zero leaves a path unchanged when it consists only of the
                // suffix. An empty result then falls back to the original file in the callers.
                if (indexOfExtension > 0)
                    pathWithoutExtension = path.Remove(indexOfExtension, ".gsxml".Length);
            }
            else if (path.EndsWith("._gsxml", true, CultureInfo.CurrentCulture))
            {
                int indexOfExtension = path.LastIndexOf("._gsxml");
                if (indexOfExtension > 0)
                    pathWithoutExtension = path.Remove(indexOfExtension, "._gsxml".Length);
            }
            return pathWithoutExtension;
        }

        static event ShowUpdateUIDelegate _eventShowUpdateUI;

        #endregion

        #region Events

        private static event OpenToastNotificationDelegate _eventOpenToast;
        private static event ResetOnlineErrorDelegate _eventResetOnlineError;
        private static event ShowBalloonDelegate _evenShowBalloon;

        #endregion

        #region Session and Toast

        /// <summary>
        /// False when the process runs without a desktop session (a service or a scheduled task
        /// with no logged-on user). No window, toast or balloon is shown then.
        /// </summary>
        public static bool IsInteractive()
        {
            // Mono answers UserInteractive false everywhere; there a session with a display is interactive.
            return Environment.UserInteractive || (Platforms.Platform.IsNixRunning() && !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")));
        }

        /// <summary>
        /// Hides the current toast. Invoke runs it on the toast's own thread and waits, so a caller
        /// that disposes the toast next finds it already hidden.
        /// </summary>
        public static void HideToast()
        {
            if (_ToastUI == null || _ToastUI.IsDisposed)
                return;
            if (_ToastUI.InvokeRequired)
            {
                _ToastUI.Invoke(new CloseToastNotificationDelegate(HideToast));
                return;
            }
            _ToastUI.Hide();
        }

        private static void ShowRunningBalloon(string sMessage = "")
        {
            if (sysTray != null)
                sysTray.ShowRunningBalloon(sMessage);
        }

        #endregion

        #region Online Error

        /// <summary>
        /// Records the error the tray shows, so the dashboard, the REST status and the progress
        /// handlers read the same one through LastOnlineError.
        /// </summary>
        public static void SetOnlineError(DalvoniaErrorCodes code)
        {
            LastOnlineError = code;
        }

        public static void ResetOnlineErrorPublic()
        {
            if (_eventResetOnlineError != null)
                _eventResetOnlineError();
        }

        /// <summary>
        /// Clears the recorded error and the one held in the backup status, so neither the tray
        /// nor the dashboard keeps reporting it.
        /// </summary>
        private static void ResetOnlineError()
        {
            LastOnlineError = DalvoniaErrorCodes.Success;
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.OnlineError = DalvoniaErrorCodes.Success;
            }
        }

        /// <summary>
        /// Shows the dialog of the recorded online error at once. An error with no dialog of its
        /// own shows nothing.
        /// </summary>
        public static void ShowOnlineError()
        {
            ErrorHandler(LastOnlineError, true);
        }

        #endregion

        #region Update

        /// <summary>
        /// Raised when the update manager has finished a download, and by the tray's "Check for
        /// update" when an installer is already on disk. The prompt is shown asynchronously.
        /// </summary>
        public static void UpdateDownloadComplete(string sCachePath)
        {
            CoreStaticMembers.ologger.LogToFile("Update is ready: " + sCachePath);
            if (string.IsNullOrEmpty(sCachePath))
                return;
            _eventShowUpdateUI.BeginInvoke(sCachePath, null, null);
        }

        /// <summary>
        /// Keeps one update prompt on screen. The prompt is built on the tray's thread, since the
        /// event is raised from pool threads.
        /// </summary>
        private static void ShowUpdateUI(string path)
        {
            if (!IsInteractive())
                return;
            if (sysTray != null && sysTray.InvokeRequired)
            {
                sysTray.BeginInvoke(new ShowUpdateUIDelegate(ShowUpdateUI), path);
                return;
            }
            if (updateForm != null && updateForm.Visible)
            {
                updateForm.BringToFront();
                updateForm.Focus();
                return;
            }
            updateForm = new ConfirmUpdate(path, string.Empty);
            updateForm.ShowDialog();
        }

        /// <summary>
        /// Runs the downloaded installer now, without asking. The prompt's own launch is used, so
        /// the launcher, the installer parameters and the postpone stamps stay in one place.
        /// </summary>
        public static void ForceUpdateNow(string sUpdatePath, bool bSilent)
        {
            if (string.IsNullOrEmpty(sUpdatePath))
                return;
            using (ConfirmUpdate confirm = new ConfirmUpdate(sUpdatePath, string.Empty))
            {
                confirm.UpdateNow(true, bSilent);
            }
        }

        #endregion

        #region Backup Manager Events

        /// <summary>
        /// The tray writes the file, percentage and state of each progress report. This adds the
        /// number of files in progress, which the dashboard shows as "and N more".
        /// </summary>
        private static void OnBackupProgress(BackupProgressInfo oProgressInfo)
        {
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.ProgressCount = oProgressInfo.nFilesCount;
            }
        }

        private static void OnBackupStatusUpdate(DalvoniaSharedLib.BackupStatus oBackupStatus)
        {
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.protectionLevel = oBackupStatus.enumCurrentPLevel;
                _lastBackupStatus.PendingFilesCount = (ulong)oBackupStatus.nPendingFilesCount;
                _lastBackupStatus.SkippedFilesCount = (ulong)oBackupStatus.nSkippedFilesCount;
                _lastBackupStatus.NextBackupDate = oBackupStatus.dtiNextBackupRun;
                _lastBackupStatus.LastBackupDate = oBackupStatus.dtiLastBackupRun;
                _lastBackupStatus.TotalBackedUpFiles = (ulong)oBackupStatus.nTotalFileBackedUp;
                // A negative speed cannot be cast to ulong, so the previous value stays.
                if (oBackupStatus.dSpeedinBytes >= 0)
                {
                    _lastBackupStatus.UploadSpeed = (ulong)oBackupStatus.dSpeedinBytes;
                }
            }
        }

        /// <summary>
        /// The SQL manager reports databases in its backed-up count and its own last run.
        /// </summary>
        private static void OnSQLBackupStatusUpdate(DalvoniaSharedLib.BackupStatus oBackupStatus)
        {
            lock (_BackupStatusLock)
            {
                _lastBackupStatus.TotalBackedUpDatabases = (ulong)oBackupStatus.nTotalFileBackedUp;
                _lastBackupStatus.LastDBBackupDate = oBackupStatus.dtiLastBackupRun;
            }
        }

        #endregion

        #region Process

        /// <summary>
        /// Ends the backup monitor loop and the status report threads.
        /// </summary>
        private static void OnProcessExit(object sender, EventArgs e)
        {
            _processExitEvent.Set();
            if (_reportManager != null)
                _reportManager.StopReportThreads();
        }

        /// <summary>
        /// An exception on the UI thread is reported like any unhandled one.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            CurrentDomain_UnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, false));
        }

        /// <summary>
        /// The receiver loop waits on the terminate signal together with the message event, so
        /// setting it ends the loop. The wait is bounded so exit never hangs on it.
        /// </summary>
        public static void AbortServerMessenger()
        {
            if (_ServerMessagingThread != null && _ServerMessagingThread.IsAlive)
            {
                m_evtTerminateSignal.Set();
                _ServerMessagingThread.Join(5000);
            }
        }

        #endregion

        #region Space

        /// <summary>
        /// The quota that applies: the machine's, else the user's, else the account's, as the
        /// dashboard's storage bar picks it.
        /// </summary>
        public static ulong GetTotalSpace()
        {
            Settings settings = Settings.GetInstance();
            if (settings._OnlineSettings.TotalSpaceMachine > 0)
                return settings._OnlineSettings.TotalSpaceMachine;
            if (settings._OnlineSettings.TotalSpaceUser > 0)
                return settings._OnlineSettings.TotalSpaceUser;
            return settings._OnlineSettings.TotalSpaceAccount;
        }

        /// <summary>
        /// The space used against the quota GetTotalSpace returns.
        /// </summary>
        public static ulong GetUsedSpace()
        {
            Settings settings = Settings.GetInstance();
            if (settings._OnlineSettings.TotalSpaceMachine > 0)
                return settings._OnlineSettings.UsedSpaceMachine;
            if (settings._OnlineSettings.TotalSpaceUser > 0)
                return settings._OnlineSettings.UsedSpaceUser;
            return settings._OnlineSettings.UsedSpaceAccount;
        }

        public static ulong GetUsedDeviceSpace()
        {
            return Settings.GetInstance()._OnlineSettings.UsedSpaceMachine;
        }

        public static ulong GetTotalColdSpace()
        {
            Settings settings = Settings.GetInstance();
            if (settings._OnlineSettings.TotalColdStorageMachine > 0)
                return settings._OnlineSettings.TotalColdStorageMachine;
            if (settings._OnlineSettings.TotalColdStorageUser > 0)
                return settings._OnlineSettings.TotalColdStorageUser;
            return settings._OnlineSettings.TotalColdStorageAccount;
        }

        public static ulong GetUsedColdSpace()
        {
            Settings settings = Settings.GetInstance();
            if (settings._OnlineSettings.TotalColdStorageMachine > 0)
                return settings._OnlineSettings.UsedColdStorageMachine;
            if (settings._OnlineSettings.TotalColdStorageUser > 0)
                return settings._OnlineSettings.UsedColdStorageUser;
            return settings._OnlineSettings.UsedColdStorageAccount;
        }

        public static ulong GetUsedColdDeviceSpace()
        {
            return Settings.GetInstance()._OnlineSettings.UsedColdStorageMachine;
        }

        #endregion
    }
}
