/*
 * Shows a modal progress dialog that moves the application's cache folders to a new destination on
 * a worker thread, then points the settings at that destination. When the form is shown it starts
 * CopyCacheThread, which aborts running backups, copies each existing cache folder into a named
 * subfolder of the destination, empties the old folders, saves the new cache path and restarts
 * backups. A 500 ms timer drives UpdateProgress, which compares the copied byte count with the
 * measured cache size and marshals onto the UI thread. The closing handler and the worker share
 * copyLock and copyFinished to decide whether closing can still abort the move. The result is read
 * through GetResult once the dialog has closed.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using System.Runtime.InteropServices;
using ZetaLongPaths;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using System.Globalization;
using System.Drawing;
using Dalvonia.Theme;
using Dalvonia.Forms.Hybrid;

namespace Dalvonia.CacheChange
{
    public class CopyCache : Form
    {
        /// <summary>
        /// Aborted means the user confirmed closing during the copy; Failed means no destination
        /// was given or the move failed.
        /// </summary>
        public enum Result { Success = 0, Aborted, Failed }

        /// <summary>
        /// Target folder for the move. An empty or null value makes the Shown handler fail at once
        /// without starting a copy.
        /// </summary>
        private string _CacheDestination;
        /// <summary>
        /// Starts as Success, the enum's zero value. Only the worker's catch block or the closing
        /// handler's abort path changes it.
        /// </summary>
        private Result _result;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so UpdateProgress has to
        /// marshal to the UI thread.
        /// </summary>
        private System.Timers.Timer ProgressTimer;
        private Thread threadCopy;
        private DelegateUpdateProgress _delProg;
        /// <summary>
        /// Set under copyLock once every folder has been copied. After that point the closing
        /// handler refuses to abort.
        /// </summary>
        private bool copyFinished;
        private readonly object copyLock = new object();
        /// <summary>
        /// Bytes copied so far. CopyDirectory adds each file's length only after that file's copy
        /// succeeds.
        /// </summary>
        private long ProgressSize;					//used to calculate completion Percentage
        /// <summary>
        /// Measured size of the parent of the backup cache folder. It is the denominator of the
        /// percentage.
        /// </summary>
        private long CacheSize;						//Cache total Size

        private IContainer components;
        private Panel pnlMain;
        private Panel pnlHeader;
        private Label lblTitle;
        private Panel panelProgressContainer;
        private Panel panelProgressBarInner;
        private TransparentLabel lblDBProgress;
        private Panel panelProgressBar;
        private Label lblInformation;
        private Panel pnlFooter;

        /// <summary>
        /// Meant to be read after the dialog closes. Aborted comes from the closing handler, Failed
        /// from an empty destination or any exception in the worker.
        /// </summary>
        public Result GetResult()
        {
            return _result;
        }

        /// <summary>
        /// When true, closing the form asks the user whether to abort. The worker and the
        /// empty-destination path clear it so that their own Close calls skip the prompt.
        /// </summary>
        bool bPromptClose = true;
        public CopyCache(string newCacheDestination)
        {
            // The controls must exist before the font, layout and colour setup below touches them.
            InitializeComponent();

            InitFormFonts();
            InitForm();
            InitMainPanel();
            LoadColors();

            // Created stopped. CopyCacheThread starts it only after CacheSize is known, so no
            // percentage is computed against an unset total.
            ProgressTimer = new System.Timers.Timer(500);
            ProgressTimer.Elapsed += new ElapsedEventHandler(ProgressTimerElapsed);
            ProgressTimer.Stop();

            _CacheDestination = newCacheDestination;

            // The last argument is 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this,
                ThemeLoader.GetColor(ColorIds.ChromeBorderSelected),
                ThemeLoader.GetColor(ColorIds.FormsBackground),
                (Policy.IsLightTheme()) ? 0 : 1);

            // This subscribes to a static event, and Dispose removes the handler again.
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// Reapplies the border theme and the generic control colours. LoadColors runs last, so its
        /// specific colours replace whatever ChangeControlColors set on those controls.
        /// </summary>
        void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this,
                ThemeLoader.GetColor(ColorIds.ChromeBorderSelected),
                ThemeLoader.GetColor(ColorIds.FormsBackground),
                (Policy.IsLightTheme()) ? 0 : 1);

            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        void LoadColors()
        {
            this.pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.InitiateUploadFormBackground);
            this.lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.ApplicationTitleText);

            this.panelProgressBar.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserProgressBottom);
            this.panelProgressBarInner.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserProgressTop);
            this.lblDBProgress.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserProgressText);

            this.pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.Footer);
        }

        /// <summary>
        /// Replaces the designer's Arial fonts with the family returned by GHelper.GetFont, sized
        /// in points.
        /// </summary>
        void InitFormFonts()
        {
            string defaultFont = GHelper.GetFont();
            pnlMain.Font = new Font(defaultFont, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblTitle.Font = new Font(defaultFont, 16, FontStyle.Regular, GraphicsUnit.Point);
            lblInformation.Font = new Font(defaultFont, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Sizes the window so that its client area matches pnlMain. After Size is set to the panel
        /// size, the border and caption take part of it. For example, a 500x250 size with a 484x211
        /// client area gives d=16 and t=39, and the form grows to 516x289.
        /// </summary>
        void InitForm()
        {
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            ShowInTaskbar = false;
            Text = GHelper.GetResourceString("APP_TITLE", true);

            //sizes
            Size = pnlMain.Size;
            int t = (Height - ClientRectangle.Height);
            int d = (Width - ClientRectangle.Width);
            Width += d;
            Height += t;

            //locations
            pnlMain.Location = new Point(0, 0);
        }

        /// <summary>
        /// Resets the progress display to 0% with an empty bar. BringToFront keeps the percentage
        /// label above the coloured bar panel, since both sit inside panelProgressBarInner.
        /// </summary>
        void InitMainPanel()
        {
            lblDBProgress.Text = "0%";
            lblDBProgress.BringToFront();
            panelProgressBar.Width = 0;
            panelProgressBar.Left = 0;

            lblInformation.Text = GHelper.GetResourceString("IDS_COPY_CACHE_INFO", true);
            lblTitle.Text = GHelper.GetResourceString("APP_TITLE", true);
        }

        /// <summary>
        /// Runs once the dialog is visible, so the worker thread cannot call back into a form that
        /// is not yet shown.
        /// </summary>
        private void CopyCache_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_CacheDestination))
            {
                _result = Result.Failed;
                // Clears the prompt so this Close is not stopped by the abort question in the
                // closing handler.
                bPromptClose = false;
                Close();
                return;
            }

            // Starts a foreground thread that does all of the copying and later closes the dialog
            // through CloseDialog.
            threadCopy = new Thread(new ThreadStart(CopyCacheThread));
            threadCopy.Start();
        }

        #region Progress Bar

        public delegate void DelegateUpdateProgress();

        /// <summary>
        /// When called from the timer thread, the method re-enters itself on the UI thread through
        /// a delegate created once and cached in _delProg.
        /// </summary>
        private void UpdateProgress()
        {
            if (InvokeRequired)
            {
                if (_delProg == null)
                {
                    _delProg = new DelegateUpdateProgress(UpdateProgress);
                }
                Invoke(_delProg);
                return;
            }

            // The percentage is copied bytes times 100 divided by CacheSize. For example,
            // ProgressSize 250 MB and CacheSize 1000 MB give 25.
            int Per = (Int32)((float)(ProgressSize * 100) / ((CacheSize > 0) ? CacheSize : ProgressSize * 100));
            if (Per < 0) Per = 0;
            // Shows at least 1% as soon as any bytes have been copied, so an integer result of 0
            // does not hide real progress.
            if (Per == 0 && ProgressSize > 0) Per = 1;

            // Scales the inner panel's width by the percentage. At 25% of the designer width of
            // 394, the bar becomes 98 pixels wide.
            int PProgress = (Int32)(double)(Per / 100.0 * panelProgressBarInner.Width);

            lblDBProgress.Text = string.Format("{0}%", Per);
            panelProgressBar.Width = PProgress;
        }

        private void ProgressTimerElapsed(object sender, ElapsedEventArgs e)
        {
            UpdateProgress();
        }

        #endregion

        #region CopyContent
        /// <summary>
        /// Copies a tree into a destination and returns false if the source is missing or any entry
        /// fails. Failures are recorded but do not stop the remaining subdirectories and files.
        /// Nested calls use the default for recursive, so they always descend.
        /// </summary>
        bool CopyDirectory(string directorySource, string directoryDestination, bool recursive = true)
        {
            if (!ZlpIOHelper.DirectoryExists(directorySource))
                return false;

            bool success = true;

            try
            {
                // Check if the target directory exists, if not, create it.
                if (string.IsNullOrEmpty(directorySource) || string.IsNullOrEmpty(directoryDestination))
                    return false;

                try
                {
                    // Creates the destination before anything is copied into it. An existing
                    // destination is reused.
                    ZlpIOHelper.CreateDirectory(directoryDestination);

                    if (recursive)
                    {
                        // Subdirectories are copied before this directory's own files, and each
                        // one gets a folder of the same name under the destination.
                        foreach (ZlpDirectoryInfo dir in ZlpIOHelper.GetDirectories(directorySource, "*"))
                        {
                            var subDirInfo = new ZlpDirectoryInfo(dir);
                            string directoryName = subDirInfo.Name;
                            string destinationDirectory = ZlpPathHelper.Combine(directoryDestination, directoryName);
                            if (!CopyDirectory(subDirInfo.FullName, destinationDirectory))
                                success = false;
                        }
                    }

                    // The file names are collected first and then each file is copied on its own.
                    ZlpFileInfo[] files = ZlpIOHelper.GetFiles(directorySource, "*.*");
                    List<string> filenames = new List<string>();
                    foreach (ZlpFileInfo file in files)
                    {
                        filenames.Add(file.FullName);
                    }

                    foreach (string f in filenames.ToArray())
                    {
                        try
                        {
                            var fileInfo = new ZlpFileInfo(f);
                            string fileName = fileInfo.Name;
                            var destinationFile = ZlpPathHelper.Combine(directoryDestination, fileName);
                            // The true argument overwrites files already at the destination, so a
                            // repeated move over an earlier partial copy does not fail on existing
                            // files.
                            ZlpIOHelper.CopyFile(fileInfo.FullName, destinationFile, true);

                            ProgressSize += fileInfo.Length;
                        }
                        catch (Exception ex)
                        {
                            CoreStaticMembers.ologger.LogException("Failed to copy file: " + f);
                            CoreStaticMembers.ologger.LogException(@"Exception: ", ex);
                            // One failed file marks the whole tree as failed, but the loop goes on
                            // with the next file.
                            success = false;
                        }
                    }

                }
                catch (Exception) { success = false; }

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed copying directory content: " + directorySource);
                CoreStaticMembers.ologger.LogException(@"Exception message: ", ex);
                success = false;
            }

            return success;
        }


        /// <summary>
        /// Worker body that runs from the Shown handler to CloseDialog. Any exception, including a
        /// failed copy, takes the catch path, which restores the backups, shows a drive error and
        /// leaves the old cache path in place.
        /// </summary>
        private void CopyCacheThread()
        {
            // An empty culture name selects the invariant culture for this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            bool backupPaused = false;
            bool backupResumedOnError = false;
            bool restartBackup = false;

            try
            {
                //load Destination configuration
                Settings st = Settings.GetInstance();
                bool copyOk = true;

                //Calculate Total Cache Folder Size
                string SourcePath = PathHelper.RemoveBS(st._DalvoniaPaths.BackupCacheDirectory);
                // The progress total is the size of the backup cache folder's parent, measured
                // after PathHelper.RemoveBS. The same folder is the one deleted later when it is
                // not on the application-data drive.
                string rootFolder = ZlpPathHelper.GetParentPath(SourcePath).ToString();
                CacheSize = GHelper.GetDirectorySize(rootFolder, true);
                ProgressTimer.Start();	//start progress timer

                //Check for ongoing/paused backup operations
                if (DalvoniaGUI.oBackupManager != null)
                {
                    // Backups are aborted in every state. restartBackup remembers a running backup
                    // and backupPaused remembers a paused one, so the failure path can restore
                    // them.
                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupRunning)
                    {
                        restartBackup = true;
                        DalvoniaGUI.oBackupManager.vAbortbackup(false);
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup(false, false);
                    }
                    else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupPaused)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup(false);
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup(false, false);
                        backupPaused = true;
                    }
                    else
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup(false);
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup(false, false);
                    }

                    // This is set whenever a backup manager exists, whatever its state, so both
                    // the success path and the failure path restart backups.
                    backupResumedOnError = true;
                }


                //Start Copying

                //Start BackupCache Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.BackupCacheDirectory))
                {
                    string sourcePath = st._DalvoniaPaths.BackupCacheDirectory;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "BackupCache");
                    // Because of &=, one failing folder makes the move fail, but the folders after
                    // it are still copied.
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start thubnailcache Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.ThumbsCacheFolderPath))
                {
                    string sourcePath = st._DalvoniaPaths.ThumbsCacheFolderPath;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "ThumbsCache");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start DeDupTempFolderPath Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.DeDupTempFolderPath))
                {
                    string sourcePath = st._DalvoniaPaths.DeDupTempFolderPath;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "DeDupTemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start FoldersTempFolderPath Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.FoldersTempFolderPath))
                {
                    string sourcePath = st._DalvoniaPaths.FoldersTempFolderPath;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "FoldersCache");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start onlineTemp Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.OnlineTempPath))
                {
                    string sourcePath = st._DalvoniaPaths.OnlineTempPath;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "OnlineTemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start xDeltaTempFolder Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.xDeltaTempFolder))
                {
                    string sourcePath = st._DalvoniaPaths.xDeltaTempFolder;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "XDTemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start RSyncTempFolder Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.RSyncTempFolder))
                {
                    string sourcePath = st._DalvoniaPaths.RSyncTempFolder;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "SigSync");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start RAWimagecach Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.RAWImagesCach))
                {
                    string sourcePath = st._DalvoniaPaths.RAWImagesCach;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "RAWTemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start VSSCache Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.VSSCache))
                {
                    string sourcePath = st._DalvoniaPaths.VSSCache;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "VSSCache");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start CSE Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.CESTempFolder))
                {
                    string sourcePath = st._DalvoniaPaths.CESTempFolder;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "CSETemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                //Start Signature Cache Folder
                if (ZlpIOHelper.DirectoryExists(st._DalvoniaPaths.CESSignTemp))
                {
                    string sourcePath = st._DalvoniaPaths.CESSignTemp;
                    string destinationPath = ZlpPathHelper.Combine(_CacheDestination, "CSESignTemp");
                    copyOk &= CopyDirectory(sourcePath, destinationPath);
                }

                ProgressTimer.Stop(); //stop progress timer

                // Turns any copy failure into an exception, so the catch block handles it like
                // other errors and the old cache is never emptied.
                if (!copyOk)
                    throw new IOException("Failed copying cache folders");
                // Set under the same lock the closing handler takes, so a close request either
                // aborts the copy before this point or sees the flag and waits.
                lock (copyLock) { copyFinished = true; }

                //Empty old Cache
                try
                {
                    CoreStaticMembers.ologger.LogToFile("Emptying cache directories");
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.BackupCacheDirectory);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.ThumbsCacheFolderPath);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.DeDupTempFolderPath);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.OnlineTempPath);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.xDeltaTempFolder);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.RSyncTempFolder);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.RAWImagesCach);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.VSSCache);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.CESTempFolder);
                    PathHelper.EmptyDirectory(st._DalvoniaPaths.CESSignTemp);

                    // Only the first character of each path is compared, case-insensitively, which
                    // is the drive letter. For example, an application-data root of C:\ and a
                    // rootFolder of D:\Cache differ, so the old root folder is deleted.
                    string appDataDirectory = ZlpPathHelper.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                    char ds = Path.DirectorySeparatorChar;
                    string root = appDataDirectory + ds.ToString() + "";

                    bool applicationData = false;
                    if (root != null)
                    {
                        applicationData = string.Compare(root[0].ToString(), rootFolder[0].ToString(), true) == 0;
                    }

                    if (!applicationData)
                    {
                        int retries = 0;
                        // Tries up to five times, 500 ms apart, and stops as soon as the folder is
                        // gone. If it still exists after that, only errors are logged and the move
                        // still counts as a success.
                        do
                        {
                            CoreStaticMembers.ologger.LogToFile(string.Format("Deleting old cache directory: {0} Retries: {1}", rootFolder, retries));
                            PathHelper.EmptyDirectory(rootFolder);
                            ZlpIOHelper.DeleteDirectory(rootFolder, true);
                            if (ZlpIOHelper.DirectoryExists(rootFolder))
                            {
                                CoreStaticMembers.ologger.LogError("Failed to delete old cache path...");
                                CoreStaticMembers.ologger.LogError("Last Windows error: " + Marshal.GetLastWin32Error().ToString());
                                retries++;
                                Thread.Sleep(500);
                            }
                        }
                        while (retries < 5 && ZlpIOHelper.DirectoryExists(rootFolder));
                    }

                }
                catch (Exception ex)
                {
                    // Failures while emptying the old cache are only logged. The copy already
                    // succeeded, so the move goes on.
                    CoreStaticMembers.ologger.LogException("Failed emptying old cache directory");
                    CoreStaticMembers.ologger.LogException(@"Exception message: ", ex);
                }

                // Set before the settings are saved. If SaveConfig or the backup restart throws,
                // the catch block turns it back into Failed.
                _result = Result.Success;

                //Change cache directory
                st._Configurations.CacheFolder = _CacheDestination;
                st.SaveConfig();
                // UpdatePaths runs after the new cache folder is saved, so the backup manager's
                // destination change below sees the new paths.
                st.UpdatePaths();

                //Restart the backup with the new cache destination
                if (backupResumedOnError && DalvoniaGUI.oBackupManager != null)
                {
                    // Backups restart whether or not they were running before the move. Only a
                    // previously paused state is put back, by pausing again.
                    DalvoniaGUI.oBackupManager.vChangeBackupCacheDestination();
                    DalvoniaGUI.oBackupManager.vStartBackup(ScanType.RealtimeFiles, true);
                    DalvoniaGUI.oBackupManager.vStartSQLBackup();

                    if (backupPaused)
                    {
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                    }
                }
            }
            catch (Exception ex)
            {
                // Keeps Aborted when the closing handler aborted this thread, so GetResult reports
                // the user's abort rather than a failure.
                if (_result != Result.Aborted)
                    _result = Result.Failed;
                CoreStaticMembers.ologger.LogException("Failed moving Cached files");
                CoreStaticMembers.ologger.LogException(@"Exception message: ", ex);

                if (backupResumedOnError && DalvoniaGUI.oBackupManager != null)
                {
                    // Resumes the aborted backups and then restores the earlier state: paused
                    // again, or started immediately if a backup was running.
                    DalvoniaGUI.oBackupManager.vResumeBackup();
                    if (backupPaused)
                    {
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                    }
                    else if (restartBackup)
                    {
                        DalvoniaGUI.oBackupManager.vStartBackupNow();
                    }
                }

                string msg = GHelper.GetResourceString("IDS_DRIVE_NOT_ACCESSIBLE", true);
                // The message is formatted with the destination's drive root.
                string drive = ZlpPathHelper.GetPathRoot(_CacheDestination) + Path.DirectorySeparatorChar;
                GHelper.GMessageBox(String.Format(msg, drive), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            // Clears the prompt so that closing from the worker is not questioned by the closing
            // handler.
            bPromptClose = false;
            CloseDialog();
        }
        #endregion

        private delegate void DelegateClose();
        /// <summary>
        /// Can be called from the worker, and re-invokes itself on the UI thread before calling
        /// Close.
        /// </summary>
        private void CloseDialog()
        {
            if (InvokeRequired)
            {
                Invoke(new DelegateClose(CloseDialog));
                return;
            }

            Close();
        }

        /// <summary>
        /// Runs for every close. While bPromptClose is true it asks the user, and on Yes it aborts
        /// the worker and empties whatever was already copied to the destination.
        /// </summary>
        private void CopyCache_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bPromptClose)
            {
                string msg = GHelper.GetResourceString("IDS_WAR_COPY_CACHE_ABORT", true);
                DialogResult res = GHelper.GMessageBox(msg, GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                lock (copyLock)
                {
                    // Once the copy has finished the old cache is being emptied, so the move
                    // cannot be abandoned; the dialog stays open until the worker closes it, or
                    // closes now when the worker already asked to close while this prompt was up.
                    if (copyFinished)
                    {
                        e.Cancel = bPromptClose;
                        return;
                    }

                    // Set before the abort, so the worker's catch block sees Aborted and leaves it
                    // unchanged.
                    _result = Result.Aborted;
                    if (threadCopy != null && threadCopy.IsAlive)
                    {
                        // Abort interrupts the copy wherever it is, and Join waits on the UI
                        // thread until the worker has ended.
                        threadCopy.Abort();
                        threadCopy.Join();
                    }
                }

                //Empty Cache Destination
                foreach (string name in new string[] { "BackupCache", "ThumbsCache", "DeDupTemp", "FoldersCache", "OnlineTemp", "XDTemp", "SigSync", "RAWTemp", "VSSCache", "CSETemp", "CSESignTemp" })
                {
                    string copiedPath = ZlpPathHelper.Combine(_CacheDestination, name);
                    if (ZlpIOHelper.DirectoryExists(copiedPath))
                        PathHelper.EmptyDirectory(copiedPath);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handler from the static ThemeChanged event, so a disposed form no
                // longer receives theme changes.
                ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. At construction, InitFormFonts, InitForm, InitMainPanel and LoadColors
        /// replace its fonts, window size, texts and colours.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new Panel();
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.panelProgressContainer = new Panel();
            this.panelProgressBarInner = new Panel();
            this.lblDBProgress = new TransparentLabel();
            this.panelProgressBar = new Panel();
            this.lblInformation = new Label();
            this.pnlFooter = new Panel();
            this.pnlMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.panelProgressContainer.SuspendLayout();
            this.panelProgressBarInner.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = Color.White;
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.panelProgressContainer);
            this.pnlMain.Controls.Add(this.lblInformation);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.pnlMain.ForeColor = Color.FromArgb(51, 51, 51);
            this.pnlMain.Location = new Point(8, 8);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(500, 250);
            this.pnlMain.TabIndex = 39;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.ForeColor = Color.White;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(500, 35);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Arial", 16F);
            this.lblTitle.Location = new Point(20, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(66, 25);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Dalvonia";
            // 
            // panelProgressContainer
            // 
            this.panelProgressContainer.BorderStyle = BorderStyle.FixedSingle;
            this.panelProgressContainer.Controls.Add(this.panelProgressBarInner);
            this.panelProgressContainer.Location = new Point(50, 136);
            this.panelProgressContainer.Name = "panelProgressContainer";
            this.panelProgressContainer.Size = new Size(400, 36);
            this.panelProgressContainer.TabIndex = 36;
            // 
            // panelProgressBarInner
            // 
            this.panelProgressBarInner.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelProgressBarInner.BackColor = Color.FromArgb(215, 215, 215);
            this.panelProgressBarInner.BorderStyle = BorderStyle.FixedSingle;
            this.panelProgressBarInner.Controls.Add(this.lblDBProgress);
            this.panelProgressBarInner.Controls.Add(this.panelProgressBar);
            this.panelProgressBarInner.Location = new Point(2, 3);
            this.panelProgressBarInner.Name = "panelProgressBarInner";
            this.panelProgressBarInner.Size = new Size(394, 28);
            this.panelProgressBarInner.TabIndex = 0;
            // 
            // lblDBProgress
            // 
            this.lblDBProgress.Dock = DockStyle.Fill;
            this.lblDBProgress.Font = new Font("Arial Narrow", 20F, FontStyle.Bold);
            this.lblDBProgress.ForeColor = Color.White;
            this.lblDBProgress.Location = new Point(0, 0);
            this.lblDBProgress.Name = "lblDBProgress";
            this.lblDBProgress.Size = new Size(392, 26);
            this.lblDBProgress.TabIndex = 0;
            this.lblDBProgress.TabStop = false;
            this.lblDBProgress.Text = "100%";
            this.lblDBProgress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelProgressBar
            // 
            this.panelProgressBar.BackColor = Color.FromArgb(0, 114, 198);
            this.panelProgressBar.Location = new Point(0, 0);
            this.panelProgressBar.Name = "panelProgressBar";
            this.panelProgressBar.Size = new Size(372, 32);
            this.panelProgressBar.TabIndex = 0;
            // 
            // lblInformation
            // 
            this.lblInformation.AutoSize = true;
            this.lblInformation.Font = new Font("Arial", 10F);
            this.lblInformation.ForeColor = Color.FromArgb(51, 51, 51);
            this.lblInformation.Location = new Point(72, 80);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new Size(358, 16);
            this.lblInformation.TabIndex = 37;
            this.lblInformation.Text = "Copying cached files. This might take several minutes...";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.FromArgb(38, 38, 38);
            this.pnlFooter.ForeColor = Color.White;
            this.pnlFooter.Location = new Point(0, 210);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(500, 40);
            this.pnlFooter.TabIndex = 1;
            // 
            // CopyCache
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(724, 370);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyCache";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CopyCache";
            this.FormClosing += new FormClosingEventHandler(this.CopyCache_FormClosing);
            this.Shown += new EventHandler(this.CopyCache_Shown);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panelProgressContainer.ResumeLayout(false);
            this.panelProgressBarInner.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
