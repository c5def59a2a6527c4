/*
 * Downloads an update executable into a cache folder and answers whether a cached update is ready.
 * DownloadUpdate starts a worker thread that wires DownloadHandler callbacks, starts a second
 * thread to run the download, and waits for either the completion event or the abort event. On
 * success, the callbacks rename the temporary file to "<version>.exe" and raise
 * _evenUpdateDownloadComplete. Any error, or AbortUpdate, sets the abort event, which stops the
 * second thread and empties the cache. The check methods read that cache by file name, treating
 * each name as a version.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using ZetaLongPaths;
using GenieLog;
using RestoreWorkers;
using System.Diagnostics;
using System.Globalization;

namespace Dalvonia
{
    class UpdateManager
    {
        static string UpdateCacheFolderName = "UCache";
        public delegate void UpdateDownloadComplete(string sCachePath);

        /// <summary>
        /// RemindForUpdate is returned only by CheckUpdate, and UpdateAvailableOffline only by
        /// IsNewUpdateAvailableOffline.
        /// </summary>
        public enum UpdateResult
        { 
            DoNothing,
            NeedToDownload,
            RemindForUpdate,
            DownloadInProgress,
            UpdateAvailableOffline
        }

        
        DownloadHandler _DownloadHandler;
        Thread _DownloadThread;
        Thread _DownlaodStartThread;

        /// <summary>
        /// Raised with BeginInvoke, so the handler runs on the thread pool. Exactly one handler
        /// must be attached, because BeginInvoke throws on a null or multi-target delegate. The
        /// catch in OnDownloadComplete then sets the abort event, which empties the cache holding
        /// the just-renamed file.
        /// </summary>
        public event UpdateDownloadComplete _evenUpdateDownloadComplete;
        /// <summary>
        /// Both events are manual-reset: once set they stay set until DownloadUpdate resets them
        /// for the next download.
        /// </summary>
        private ManualResetEvent _AbortEvent = new ManualResetEvent(false);
        private ManualResetEvent _DownloadCompleteEvent = new ManualResetEvent(false);
        private string _sUpdatePath = string.Empty;
        private string sVersionNumber = string.Empty;		
        private string TempGUID = "A07E614F98A640DC92153CCD9B5E796A";
        
        /// <summary>
        /// Every cache path below is built by appending a file name straight onto _sUpdatePath.
        /// </summary>
        public UpdateManager()
        {
            var settings = Settings.GetInstance();
            _sUpdatePath = PathHelper.AddBS(settings._DalvoniaPaths.DataFolderPath) + UpdateCacheFolderName;
			_sUpdatePath = PathHelper.AddBS(_sUpdatePath);
            sVersionNumber = string.Empty;
            
        }

        bool IsAbort()
        {
            return (_AbortEvent.WaitOne(0));
        }

        public void AbortUpdate()
        {
            _AbortEvent.Set();
        }


        /*******************
         * Download Update *
         *******************/
        #region Download Update
        public void DownloadUpdate(String DownloadURl, string newVersionNumber)
        {
            // Only one download runs at a time. A request made while the worker thread is alive is
            // logged and dropped, and its version number is not recorded.
            if ((_DownloadThread != null) && (_DownloadThread.IsAlive))
            {
                CoreStaticMembers.ologger.LogToFile("Download update request and we are already downloading the update, skipping request", LogActionStatus.InnerFinish, LogActionType.DownloadFile);
                return;
            }

            if (!ZlpIOHelper.DirectoryExists(_sUpdatePath))
            {
                ZlpIOHelper.CreateDirectory(_sUpdatePath);
            }
            else //we clean garbage from previous downloads.
            {
                // Emptying removes every earlier file, including a finished "<version>.exe", so
                // cached offline updates are lost when a new download starts.
                DalvoniaSharedLib.PathHelper.EmptyDirectory(_sUpdatePath);
            }

            // Shared with OnDownloadComplete, which rebuilds the temporary path from it. It must
            // be set before the thread starts.
            sVersionNumber = newVersionNumber;
            // Both events must be cleared first, or a flag left set by the previous download would
            // make the worker's WaitAny return at once.
            _AbortEvent.Reset();
            _DownloadCompleteEvent.Reset();
            string DownloadDestingation = _sUpdatePath + sVersionNumber + ".exe.tmp";//we download the file with a temp name and we rename only if we finish downloading. this is in order to know if there were a problem of download halfway
            _DownloadThread = new Thread(() => DoDownloadUpdate(DownloadURl, DownloadDestingation));
            _DownloadThread.Start();
            

        }
        /// <summary>
        /// Only code decides the outcome. On success, the file at the rebuilt temporary path must
        /// exist, or the download counts as failed. Every failure sets the abort event rather than
        /// returning a value.
        /// </summary>
        private void OnDownloadComplete(DalvoniaErrorCodes code, UInt64 fileID, RestoreErrors error, bool bNeedCopy = true)
        {
            if (DalvoniaErrorCodes.Success != code)
            {
                CoreStaticMembers.ologger.LogToFile("Update download error: " + code.ToString(), LogActionStatus.InnerFinish, LogActionType.DownloadFile);
                _AbortEvent.Set();
                return;
            }

            string DownloadCachePath = _sUpdatePath + sVersionNumber + ".exe.tmp";
            
            if (ZlpIOHelper.FileExists(DownloadCachePath))
            {
                try
                {
                    string DownloadCachePathFinal = _sUpdatePath + sVersionNumber + ".exe";
                    ZlpIOHelper.MoveFile(DownloadCachePath, DownloadCachePathFinal, false);

                    _evenUpdateDownloadComplete.BeginInvoke(DownloadCachePathFinal, null, null);

                    // Set after the event is raised, so the worker thread may finish while the
                    // handler is still running.
                    _DownloadCompleteEvent.Set();
                }
                catch (System.Exception e)
                {
                    CoreStaticMembers.ologger.LogToFile("Failed to rename update file, exception message: " + e.Message, LogActionStatus.InnerFinish, LogActionType.DownloadFile);
                    _AbortEvent.Set();
                    return;
                }
            }
            else
            {
                CoreStaticMembers.ologger.LogToFile("Downloaded file could not be found, File: " + DownloadCachePath, LogActionStatus.InnerFinish, LogActionType.DownloadFile);
                _AbortEvent.Set();
            }
        }

        private void OnDownloadError(DalvoniaErrorCodes code)
        {
            CoreStaticMembers.ologger.LogToFile("Update download error: " + code.ToString(),LogActionStatus.InnerFinish, LogActionType.DownloadFile);
            _AbortEvent.Set();
        }

        /// <summary>
        /// Progress reports are received but ignored.
        /// </summary>
        private void OnDownloadProgress(String fileName, long transferred, long totalSize, int fileCount, long UploadedBuffer, UInt64 FileID)
        {
            // the update form need to know the file id, but the client use this callback from GUI with different params.
         }




        private void DoDownloadUpdate(String URL, string Destination)
        {
            // An empty name gives the invariant culture, so formatting on this thread does not
            // depend on the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            _DownloadHandler = new DownloadHandler();
            _DownloadHandler.MultiThreadedDownload = false;
            _DownloadHandler.SetSettings(Settings.GetInstance());
            _DownloadHandler.eventDownloadComplete += OnDownloadComplete;
            _DownloadHandler.eventDownloadError += OnDownloadError;
            _DownloadHandler.eventDownloadProgress += OnDownloadProgress;
            // The download runs on its own thread so that this thread stays free to wait and, on
            // abort, to stop it.
            _DownlaodStartThread = new Thread(() => DoDownload(URL, Destination));
            _DownlaodStartThread.Start();

            // WaitAny returns the index of the signalled handle, and the lowest index when both
            // are set, so a completion wins over an abort raised at the same moment.
            int index = WaitHandle.WaitAny(new WaitHandle[] { _DownloadCompleteEvent, _AbortEvent });
            if (index == 0)
            {
                return;
            }
            else if (index == 1)
            {
                // Join waits for the aborted thread to end before the cache is emptied, which
                // deletes the partial .tmp file.
                _DownlaodStartThread.Abort();
                _DownlaodStartThread.Join();
                DalvoniaSharedLib.PathHelper.EmptyDirectory(_sUpdatePath);
                 return;
            }


        }

        /// <summary>
        /// Wraps the single target in a one-item list with file ID 0. Machine info must load from
        /// disk before DownloadHandler is called; otherwise the abort event ends the wait in
        /// DoDownloadUpdate.
        /// </summary>
        private void DoDownload(String URL, string Destination)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            List<DownloadFileInfo> _FileListToDownload = new List<DownloadFileInfo>();
            DownloadFileInfo DFI = new DownloadFileInfo();
            DFI.sURL = URL;
            DFI.fileID = 0;
            DFI.sDownloadDestination = Destination;
            _FileListToDownload.Add(DFI);

            MachineInfo machineInfo = new MachineInfo();

            if (machineInfo.bloadMachineInfoFromDisk())
            {
                _DownloadHandler.DoDownload(machineInfo, _FileListToDownload);
            }
            else //failed loading info from disk
            {
                CoreStaticMembers.ologger.LogToFile("Failed to load machine info from disk", LogActionStatus.InnerFinish, LogActionType.DownloadFile);
                _AbortEvent.Set();
                return;
            }
        }

        #endregion


        /***************
         * Utils       *
         ***************/

        public string GetUpdateOfflinePath()
        {
            FileVersionInfo currentVersion = FileVersionInfo.GetVersionInfo(ZlpPathHelper.Combine(Settings.GetInstance()._DalvoniaPaths.RootDirectory, Settings.GetInstance().MainExecName));
            if (ZlpIOHelper.DirectoryExists(_sUpdatePath))
            {
                // get files
                var files = ZlpIOHelper.GetFiles(_sUpdatePath, "*.exe");
                List<String> downloadedFiles = new List<String>();
                
                foreach (var fileInfo in files)
                {
                    downloadedFiles.Add(fileInfo.FullName);
                }
                if (downloadedFiles.Count > 0)
                {
                    // check for updates
                    foreach (var file in downloadedFiles)
                    {
                        var shortFileName = ZlpPathHelper.GetFileNameWithoutExtension(file);
                        if (!string.IsNullOrEmpty(shortFileName))
                        {
                            var current = new Version(currentVersion.FileVersion);
                            // The first newer file in enumeration order wins, which is not
                            // necessarily the highest version.
                            if (new Version(shortFileName) > current)
                            {
                                return file;
                            }
                        }
                    }
                }
            }

            // An empty string means the folder is missing or holds no newer file.
            return "";
        }

        //offline update is not necessary need to be an new one
        public UpdateResult IsNewUpdateAvailableOffline()
        {
            // A running download takes precedence. Otherwise this does the same scan as
            // GetUpdateOfflinePath, reported as a result, with NeedToDownload when nothing newer
            // is cached.
            if ((_DownloadThread != null) && (_DownloadThread.IsAlive))
            {
                return UpdateResult.DownloadInProgress;
            }

            FileVersionInfo currentVersion = FileVersionInfo.GetVersionInfo(ZlpPathHelper.Combine(Settings.GetInstance()._DalvoniaPaths.RootDirectory, Settings.GetInstance().MainExecName));
            if (ZlpIOHelper.DirectoryExists(_sUpdatePath))
            {
                // get files
                var files = ZlpIOHelper.GetFiles(_sUpdatePath, "*.exe");
                List<String> downloadedFiles = new List<String>();

                foreach (var fileInfo in files)
                {
                    downloadedFiles.Add(fileInfo.FullName);
                }
                if (downloadedFiles.Count > 0)
                {
                    // check for updates
                    foreach (var file in downloadedFiles)
                    {
                        var shortFileName = ZlpPathHelper.GetFileNameWithoutExtension(file);
                        if (!string.IsNullOrEmpty(shortFileName))
                        {
                            var current = new Version(currentVersion.FileVersion);
                            if (new Version(shortFileName) > current)
                            {
                                return UpdateResult.UpdateAvailableOffline;
                            }
                        }
                    }
                }
            }
            return UpdateResult.NeedToDownload; 
        }

        public UpdateResult CheckUpdate(string newVersionNumber, ref string DownloadedFilePath)
        {

            if ((_DownloadThread != null) && (_DownloadThread.IsAlive))
            {
                return UpdateResult.DownloadInProgress;
            }
            
            // Looks only for the exact name of the requested version, not for any newer file.
            string UpdateExecPath = _sUpdatePath + newVersionNumber + ".exe";

            if (!ZlpIOHelper.FileExists(UpdateExecPath))
            {
                return UpdateResult.NeedToDownload;
            }

            //can update
            ZlpFileInfo fi = new ZlpFileInfo(UpdateExecPath);
            //check if need to update, and if so ask is this the right time or no is to update ?
            
            TimeSpan ts = DateTime.Now - fi.CreationTime;
            // Only a file created more than 48 hours ago prompts a reminder; for example, a file
            // created 50 hours ago gives 50 > 48. A newer file, or one already registered in
            // RunOnce, gives DoNothing.
            if (ts.TotalHours > 48)
            {
                if (UpdateRegistryManager.IsUpdateCommandExist(UpdateExecPath))
                {
                    return UpdateResult.DoNothing;
                }
                // The ref argument is written only on this path; on every other result it keeps
                // the caller's value.
                DownloadedFilePath = UpdateExecPath;
                return UpdateResult.RemindForUpdate;

            }
           
            return UpdateResult.DoNothing;
        }

        

    }
}
