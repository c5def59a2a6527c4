using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dalvonia;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The backup engine. vStartBackup starts its worker, which loads the index of what the store
    /// holds and then runs a pass whenever the backup interval has gone by since the last one (or
    /// at once after vStartBackupNow). A pass scans the selection (BackupSelection), queues each
    /// new or changed file and copies the queue to the backup destination
    /// (Settings.BackupDestinationFolder, which stands in for the online store), and to the local
    /// (hybrid) copy when that is on. Status, progress and completion are reported through the
    /// SharedEvents events and the ones below; pause, resume and abort act on a running pass.
    /// A pass reports Idle, the state the dashboard and the tray read as backing up; between
    /// passes the engine is Sleeping; aborted (or not yet started) it is Stopped.
    /// </summary>
    public partial class DalvoniaBackupManager : SharedEvents
    {
        #region Delegates and events

        public delegate void HybridReindexProgressDelegate(int nPercentage, long nTotalFiles, long nTotalSize);

        public event UserFlagsUpdate _UserUpdateFlagsComplete;

        public event BackupProgressDelegate _BackupProgress;

        /// <summary>
        /// The status summary. A new handler gets it at once, from what is on disk (the index, the
        /// queue, the failed files) when the engine has not started, as a first start with
        /// -GetStatus asks for it before the engine starts.
        /// </summary>
        public event BackupManagerSendUIStatusDelegate _SendUIStatus
        {
            add
            {
                m_oSendUIStatus += value;
                if (m_nGeneration == 0)
                {
                    LoadIndex();
                    LoadPending();
                    LoadFailed();
                }
                SendUIStatus();
            }
            remove { m_oSendUIStatus -= value; }
        }

        public event BackupManagerSendUIStatusDelegate _SendSQLUIStatus;

        /// <summary>The cache folder is missing and cannot be made (its drive is gone or full).</summary>
        public event CheckCacheDelegate CheckCache;

        public event HybridReindexProgressDelegate HybridReindexProgressEvent;

        #endregion

        #region Members

        // Pause between two files in smart (low CPU) mode.
        private const int SMART_MODE_PAUSE_MS = 20;
        private const int COPY_BUFFER_SIZE = 64 * 1024;
        private const int ERROR_HANDLE_DISK_FULL = 0x27;
        private const int ERROR_DISK_FULL = 0x70;

        private readonly Settings m_oSettings;
        private readonly object m_oLock = new object();
        private readonly AutoResetEvent m_evtWake = new AutoResetEvent(false);
        private readonly ManualResetEvent m_evtResume = new ManualResetEvent(true);
        private readonly ManualResetEvent m_evtInitialized = new ManualResetEvent(false);
        private Thread m_oWorker;
        private BackupManagerSendUIStatusDelegate m_oSendUIStatus;
        private BackupManagerStatus m_eStatus = BackupManagerStatus.Stopped;
        private ScanType m_eScanType = ScanType.Normal;
        private eunmCPUMode m_eCPUMode = eunmCPUMode.SmartMode;
        private volatile bool m_bAbort;
        private volatile int m_nGeneration;
        // The generation of the worker running on this thread; an older one has been stopped.
        [ThreadStatic]
        private static int t_nGeneration;
        private volatile bool m_bInitializing;
        private volatile bool m_bInitialized;
        private volatile bool m_bRunNow;
        private volatile bool m_bRunNowPass;
        private volatile bool m_bInPass;
        private volatile bool m_bDestinationMissing;
        private long m_nRunCount;
        private long m_nRunFailed;
        private long m_nRunBytes;
        // Bytes a second of the file being uploaded (from a second into it), else of the last pass;
        // below 0 until something was sent.
        private double m_dSpeed = -1;
        private DateTime m_dtLastUploadProgress = DateTime.MinValue;

        #endregion

        public DalvoniaBackupManager()
        {
            m_oSettings = Settings.GetInstance();
        }

        #region Start, run now, pause, resume, abort

        /// <summary>
        /// Starts the engine (stopping a running one first). The first pass uses eScanType; the
        /// later ones are incremental. With fireAndForget the call returns at once, otherwise
        /// once the index is loaded.
        /// </summary>
        public void vStartBackup(ScanType eScanType = ScanType.Normal, bool fireAndForget = false)
        {
            Thread oOld;
            lock (m_oLock)
            {
                oOld = StopWorker();
                m_nGeneration++;
                m_bAbort = false;
                m_bRunNow = false;
                m_eScanType = eScanType;
                m_bInitializing = true;
                m_bInitialized = false;
                m_evtInitialized.Reset();
                m_evtResume.Set();
                SetStatus(BackupManagerStatus.INITIALIZING);
                int nGeneration = m_nGeneration;
                m_oWorker = new Thread(() => WorkerLoop(nGeneration, oOld)) { IsBackground = true, Name = "DalvoniaBackupManager" };
                m_oWorker.Start();
            }
            if (!fireAndForget && Thread.CurrentThread != oOld)
                m_evtInitialized.WaitOne();
        }

        /// <summary>Runs a pass now instead of waiting for the backup interval.</summary>
        public void vStartBackupNow()
        {
            RestartIfStopped();
            m_bRunNow = true;
            m_evtWake.Set();
        }

        /// <summary>Looks for changes in the selection now (the manual watcher).</summary>
        public void vStartManualWatcherNow()
        {
            vStartBackupNow();
        }

        /// <summary>True while a pass asked for by vStartBackupNow waits or runs.</summary>
        public bool IsRunBackupNow()
        {
            return m_bRunNow || m_bRunNowPass;
        }

        /// <summary>Holds the running pass before its next file (or next block of a file).</summary>
        public void vPauseBackup()
        {
            lock (m_oLock)
            {
                m_evtResume.Reset();
                if (m_oWorker != null)
                    SetStatus(BackupManagerStatus.Paused);
            }
        }

        public void vResumeBackup()
        {
            RestartIfStopped();
            lock (m_oLock)
            {
                m_evtResume.Set();
                if (m_eStatus == BackupManagerStatus.Paused)
                    SetStatus(m_oWorker == null ? BackupManagerStatus.Stopped : (m_bInPass ? BackupManagerStatus.Idle : BackupManagerStatus.Sleeping));
            }
        }

        /// <summary>
        /// Stops the engine, with or without bForce: the file being uploaded is broken off (its part
        /// file removed, the file left pending for the next pass). Called from the engine's own
        /// events the worker is told to stop and not waited for.
        /// </summary>
        public void vAbortbackup(bool bForce = false)
        {
            Thread oWorker;
            lock (m_oLock)
            {
                oWorker = StopWorker();
            }
            if (oWorker != null && oWorker != Thread.CurrentThread)
                oWorker.Join();
        }

        /// <summary>Aborts the current pass and scans again with the same scan type.</summary>
        public void RestartScanner()
        {
            vAbortbackup(false);
            vStartBackup(m_eScanType, true);
            vStartBackupNow();
        }

        /// <summary>
        /// An engine that was started and then stopped (aborted, or ended by an error) is started
        /// again by run now and resume: the callers restart it with abort, then resume.
        /// </summary>
        private void RestartIfStopped()
        {
            Thread oWorker = m_oWorker;
            if (m_nGeneration > 0 && (oWorker == null || !oWorker.IsAlive))
                vStartBackup(m_eScanType, true);
        }

        /// <summary>Tells the worker to stop; returns it, for the caller to wait on outside the lock.</summary>
        private Thread StopWorker()
        {
            Thread oWorker = m_oWorker;
            if (oWorker == null)
                return null;
            m_bAbort = true;
            SetStatus(BackupManagerStatus.Aborting);
            m_evtResume.Set();
            m_evtWake.Set();
            m_evtInitialized.Set();
            m_oWorker = null;
            return oWorker;
        }

        #endregion

        #region Status

        public BackupManagerStatus GetBackupManagerStatus()
        {
            return m_eStatus;
        }

        public bool IsBackupInitialized()
        {
            return m_bInitialized;
        }

        public bool IsBackupInitializing()
        {
            return m_bInitializing;
        }

        public bool IsBackupDBLoaded()
        {
            return m_bInitialized;
        }

        /// <summary>Files the store holds (the index).</summary>
        public long GetTotalBackupCount()
        {
            lock (m_oIndex)
            {
                return m_oIndex.Count;
            }
        }

        public int GetTotalFailedFilesCount()
        {
            lock (m_oFailed)
            {
                return m_oFailed.Count;
            }
        }

        /// <summary>Files backed up by the running (or last) pass; with bIncludeFailed, those that failed too.</summary>
        public long GetBackupRunCountSoFar(bool bIncludeFailed)
        {
            return Interlocked.Read(ref m_nRunCount) + (bIncludeFailed ? Interlocked.Read(ref m_nRunFailed) : 0);
        }

        public bool IsAnyItemFailed()
        {
            return GetTotalFailedFilesCount() > 0;
        }

        /// <summary>When the store last took a part of a file.</summary>
        public DateTime GetLastUploadProgressDate()
        {
            return m_dtLastUploadProgress;
        }

        public eunmCPUMode vGetCurrentCPUMode()
        {
            return m_eCPUMode;
        }

        /// <summary>With bToggle switches between smart and high CPU mode, otherwise goes to smart mode.</summary>
        public void vChangeCPUMode(bool bToggle)
        {
            m_eCPUMode = bToggle && m_eCPUMode == eunmCPUMode.SmartMode ? eunmCPUMode.HighCPUMode : eunmCPUMode.SmartMode;
        }

        public void SetBackupMode(eunmCPUMode eMode)
        {
            m_eCPUMode = eMode;
        }

        private void SetStatus(BackupManagerStatus eStatus)
        {
            m_eStatus = eStatus;
        }

        private void SendUIStatus()
        {
            BackupStatus oStatus = new BackupStatus();
            int nPending;
            lock (m_oPending)
            {
                nPending = m_oPending.Count;
            }
            oStatus.nPendingFilesCount = nPending;
            oStatus.nTotalFileBackedUp = GetTotalBackupCount();
            oStatus.nSkippedFilesCount = GetTotalFailedFilesCount();
            oStatus.dtiLastBackupRun = m_dtLastRun;
            // Without a backup interval the next pass is not known (it comes from the schedule).
            DateTime dtNext = NextRunTime();
            oStatus.dtiNextBackupRun = dtNext == DateTime.MaxValue ? DateTime.MinValue : (dtNext == DateTime.MinValue ? DateTime.Now : dtNext);
            oStatus.dSpeedinBytes = m_dSpeed;
            oStatus.enumCurrentPLevel = oStatus.nTotalFileBackedUp == 0 ? ProtectionLevel.NO_PROTECTION_LEVEL
                : (nPending == 0 && !IsAnyItemFailed() ? ProtectionLevel.FULL_PROTECTION_LEVEL : ProtectionLevel.PARTIAL_PROTECTION_LEVEL);
            BackupManagerSendUIStatusDelegate handler = m_oSendUIStatus;
            if (handler != null)
                handler(oStatus);
        }

        private void ReportProgress(BackupProgressState eState, string sFile, double dPercentage, int nFiles)
        {
            BackupProgressDelegate handler = _BackupProgress;
            if (handler == null)
                return;
            handler(new BackupProgressInfo
            {
                enumProgressState = eState,
                sFullFileName = sFile ?? string.Empty,
                sFileName = string.IsNullOrEmpty(sFile) ? string.Empty : Path.GetFileName(sFile),
                dFileProgressPercentage = dPercentage,
                nFilesCount = nFiles
            });
        }

        #endregion

        #region Worker

        private bool Aborted
        {
            get { return m_bAbort || t_nGeneration != m_nGeneration; }
        }

        private void WorkerLoop(int nGeneration, Thread oPrevious)
        {
            t_nGeneration = nGeneration;
            // A worker started from the engine's own events waits for the one it replaces.
            if (oPrevious != null && oPrevious != Thread.CurrentThread)
                oPrevious.Join();
            try
            {
                LoadIndex();
                LoadPending();
                LoadFailed();
                m_bInitialized = true;
                m_bInitializing = false;
                m_evtInitialized.Set();
                ScanType eScan = m_eScanType;
                while (!Aborted)
                {
                    if (m_eStatus != BackupManagerStatus.Paused)
                        SetStatus(BackupManagerStatus.Sleeping);
                    SendUIStatus();
                    // Started without a scan (NonScan: the policy or licence went), it waits for
                    // vStartBackupNow rather than for the interval.
                    while (!Aborted && !m_bRunNow && (eScan == ScanType.NonScan || DateTime.Now < NextRunTime()))
                        m_evtWake.WaitOne(1000);
                    if (Aborted)
                        break;
                    // A later vStartBackupNow asks for one more pass.
                    m_bRunNowPass = m_bRunNow;
                    m_bRunNow = false;
                    RunPass(eScan);
                    m_bRunNowPass = false;
                    eScan = ScanType.Normal;
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Backup engine stopped", ex);
                RaiseActionError(DalvoniaErrorCodes.InternalException, new Dictionary<string, string> { { "Message", ex.Message } });
            }
            finally
            {
                if (t_nGeneration == m_nGeneration)
                {
                    m_bInitialized = false;
                    m_bInitializing = false;
                    m_bInPass = false;
                    m_evtInitialized.Set();
                }
            }
        }

        /// <summary>The next scheduled pass: the interval after the last one, or now when there was none.</summary>
        private DateTime NextRunTime()
        {
            if (!m_oSettings._Configurations.EnableBackupInterval)
                return DateTime.MaxValue;
            if (m_dtLastRun == DateTime.MinValue)
                return DateTime.MinValue;
            return m_dtLastRun.AddMinutes(Math.Max(1, m_oSettings._Configurations.BackupInterval));
        }

        private static bool IsFullScan(ScanType eScan)
        {
            return eScan == ScanType.Full || eScan == ScanType.FullScan || eScan == ScanType.FirstFullScan
                || eScan == ScanType.EScanTypeFull || eScan == ScanType.Forced || eScan == ScanType.REBUILD
                || eScan == ScanType.Verification || eScan == ScanType.StateCheckManifest || eScan == ScanType.FullLocal_And_Cloud_Sync;
        }

        /// <summary>Blocks while paused; false when the pass is to stop.</summary>
        private bool WaitIfPaused()
        {
            if (!m_evtResume.WaitOne(0))
            {
                ReportProgress(BackupProgressState.Paused, null, 0, 0);
                m_evtResume.WaitOne();
                if (!Aborted)
                    ReportProgress(BackupProgressState.UnPausing, null, 0, 0);
            }
            return !Aborted;
        }

        private void RunPass(ScanType eScan)
        {
            m_bInPass = true;
            DateTime dtStart = DateTime.UtcNow;
            Interlocked.Exchange(ref m_nRunBytes, 0);
            Interlocked.Exchange(ref m_nRunCount, 0);
            Interlocked.Exchange(ref m_nRunFailed, 0);
            // The dashboard and the tray read Idle as backing up (progress line, speed, busy icon).
            if (m_eStatus != BackupManagerStatus.Paused)
                SetStatus(BackupManagerStatus.Idle);
            try
            {
                // The online store takes nothing for an expired account: the account server refuses
                // the computer's requests after the trial end. Without its answer nothing is taken.
                DalvoniaErrorCodes eAccount = new OnlineRequest().Send(m_oSettings, "GetUserFlags", OnlineRequest.MachineFields(OnlineRequest.LoadMachineInfo()));
                bool bNoAnswer = eAccount == DalvoniaErrorCodes.ERROR_CANNOT_CONNECT_SERVER || eAccount == DalvoniaErrorCodes.Access_END_POINT_INVALID;
                if (bNoAnswer || eAccount == DalvoniaErrorCodes.ONLINEHANDLER_ACCOUNT_EXPIRED)
                {
                    RaiseActionError(bNoAnswer ? DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION : DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_EXPIRED, null);
                    return;
                }
                string sDestination = m_oSettings.BackupDestinationFolder;
                try
                {
                    Directory.CreateDirectory(sDestination);
                    m_bDestinationMissing = false;
                }
                catch (Exception ex)
                {
                    m_bDestinationMissing = true;
                    CoreStaticMembers.ologger.LogException("Backup destination not available: " + sDestination, ex);
                    // The store cannot be reached: the connection error the dashboard and the tray show.
                    RaiseActionError(DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION, new Dictionary<string, string> { { "Path", sDestination } });
                    return;
                }
                if (!EnsureCacheFolder())
                {
                    CheckCacheDelegate handler = CheckCache;
                    if (handler != null)
                        handler();
                }

                if (eScan != ScanType.NonScan && eScan != ScanType.StartNoScan)
                    Scan(sDestination, IsFullScan(eScan));
                if (Aborted)
                    return;
                // The pending files list reads the queue from its file.
                DumpPendingFiles();
                SendUIStatus();
                CopyPending(sDestination);
                SaveIndex();
                SaveFailed();
                DumpPendingFiles();
                if (Aborted)
                {
                    ReportProgress(BackupProgressState.BackupCancelled, null, 0, 0);
                    SendUIStatus();
                    return;
                }
                m_dtLastRun = DateTime.Now;
                double dSeconds = (DateTime.UtcNow - dtStart).TotalSeconds;
                if (Interlocked.Read(ref m_nRunBytes) > 0 && dSeconds > 0)
                    m_dSpeed = Interlocked.Read(ref m_nRunBytes) / dSeconds;
                SaveIndex();
                ReportProgress(BackupProgressState.Completed, null, 100, (int)Interlocked.Read(ref m_nRunCount));
                SendUIStatus();
                RaiseActionComplete(DalvoniaErrorCodes.Success, new Dictionary<string, string>
                {
                    { "BackedUpFiles", Interlocked.Read(ref m_nRunCount).ToString() },
                    { "FailedFiles", Interlocked.Read(ref m_nRunFailed).ToString() }
                });
            }
            finally
            {
                m_bInPass = false;
            }
        }

        /// <summary>Queues each selected file the store lacks or holds in an older state.</summary>
        private void Scan(string sDestination, bool bFull)
        {
            ReportProgress(BackupProgressState.ParsingFiles, null, 0, 0);
            RaiseActionProgress(DalvoniaErrorCodes.NO_ERROR, new Dictionary<string, string> { { "ProgressMessage", "Scanning" } });
            BackupSelection oSelection = BackupSelection.Load(m_oSettings);
            int nFiles = 0;
            foreach (FileInfo oFile in oSelection.EnumerateFiles(() => Aborted))
            {
                if (!WaitIfPaused())
                    return;
                if (NeedsBackup(oFile, sDestination, bFull))
                    AddPending(oFile.FullName);
                if (++nFiles % 500 == 0)
                    ReportProgress(BackupProgressState.ParsingFiles, oFile.FullName, 0, nFiles);
            }
            // Files that left the selection (or now meet a filter) are no longer pending.
            lock (m_oPending)
            {
                m_oPending.RemoveAll(sPath => !oSelection.Takes(sPath));
            }
        }

        private bool NeedsBackup(FileInfo oFile, string sDestination, bool bFull)
        {
            IndexEntry oEntry;
            lock (m_oIndex)
            {
                if (!m_oIndex.TryGetValue(oFile.FullName, out oEntry))
                    return true;
            }
            if (oEntry.nSize != oFile.Length || oEntry.nWriteTimeUtc != oFile.LastWriteTimeUtc.Ticks)
                return true;
            if (bFull)
            {
                FileInfo oStored = new FileInfo(StorePath(sDestination, oFile.FullName));
                return !oStored.Exists || oStored.Length != oFile.Length;
            }
            return false;
        }

        private void CopyPending(string sDestination)
        {
            List<string> oWork;
            lock (m_oPending)
            {
                oWork = new List<string>(m_oPending);
            }
            RaiseActionProgress(DalvoniaErrorCodes.NO_ERROR, new Dictionary<string, string> { { "ProgressMessage", "Backing up " + oWork.Count + " files" } });
            foreach (string sPath in oWork)
            {
                if (!WaitIfPaused())
                    return;
                lock (m_oPending)
                {
                    if (!m_oPending.Contains(sPath) || m_oSkipped.Contains(sPath))
                        continue;
                }
                if (!BackupFile(sPath, sDestination))
                    return;
                if (m_eCPUMode == eunmCPUMode.SmartMode)
                    Thread.Sleep(SMART_MODE_PAUSE_MS);
            }
            lock (m_oPending)
            {
                m_oSkipped.Clear();
            }
        }

        /// <summary>Copies one file to the store; false when the pass is to stop.</summary>
        private bool BackupFile(string sPath, string sDestination)
        {
            string sTarget = StorePath(sDestination, sPath);
            string sPart = sTarget + ".part";
            try
            {
                FileInfo oSource = new FileInfo(sPath);
                if (!oSource.Exists)
                {
                    RemovePending(sPath);
                    return true;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                // One file is in progress at a time (the dashboard adds "and N more" beyond it), uploaded
                // to the store: the state the status line shows with the speed.
                ReportProgress(BackupProgressState.Uploading, sPath, 0, 1);
                using (FileStream oIn = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (FileStream oOut = new FileStream(sPart, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[COPY_BUFFER_SIZE];
                    long nLength = oIn.Length, nCopied = 0, nStatusMs = 0;
                    int nRead;
                    System.Diagnostics.Stopwatch oWatch = System.Diagnostics.Stopwatch.StartNew();
                    while ((nRead = oIn.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        oOut.Write(buffer, 0, nRead);
                        nCopied += nRead;
                        Interlocked.Add(ref m_nRunBytes, nRead);
                        Throttle(nCopied, oWatch);
                        m_dtLastUploadProgress = DateTime.Now;
                        // The file's speed goes with the status once a second.
                        if (oWatch.ElapsedMilliseconds - nStatusMs >= 1000)
                        {
                            nStatusMs = oWatch.ElapsedMilliseconds;
                            m_dSpeed = nCopied * 1000.0 / nStatusMs;
                            SendUIStatus();
                        }
                        ReportProgress(BackupProgressState.Uploading, sPath, nLength == 0 ? 100 : nCopied * 100.0 / nLength, 1);
                        if (!WaitIfPaused())
                            break;
                    }
                }
                if (Aborted)
                {
                    File.Delete(sPart);
                    return false;
                }
                if (File.Exists(sTarget))
                    File.Delete(sTarget);
                File.Move(sPart, sTarget);
                File.SetLastWriteTimeUtc(sTarget, oSource.LastWriteTimeUtc);
                CopyToHybrid(sPath, sTarget);
                lock (m_oIndex)
                {
                    IndexEntry oOld;
                    m_oIndex.TryGetValue(sPath, out oOld);
                    m_oIndex[sPath] = new IndexEntry { nSize = oSource.Length, nWriteTimeUtc = oSource.LastWriteTimeUtc.Ticks, bCold = oOld != null && oOld.bCold };
                }
                lock (m_oFailed)
                {
                    m_oFailed.Remove(sPath);
                }
                RemovePending(sPath);
                Interlocked.Increment(ref m_nRunCount);
                ReportProgress(BackupProgressState.Uploading, sPath, 100, 1);
                return !Aborted;
            }
            catch (Exception ex)
            {
                try
                {
                    if (File.Exists(sPart))
                        File.Delete(sPart);
                }
                catch (Exception)
                {
                }
                int nCode = ex.HResult & 0xFFFF;
                if (ex is IOException && (nCode == ERROR_DISK_FULL || nCode == ERROR_HANDLE_DISK_FULL))
                {
                    RaiseActionError(DalvoniaErrorCodes.ERR_MSG_NOT_ENOUGH_DISKSPACE, new Dictionary<string, string> { { "Path", sDestination } });
                    return false;
                }
                CoreStaticMembers.ologger.LogException("Failed backing up " + sPath, ex);
                lock (m_oFailed)
                {
                    m_oFailed[sPath] = ex.Message;
                }
                RemovePending(sPath);
                Interlocked.Increment(ref m_nRunFailed);
                return !Aborted;
            }
        }

        /// <summary>
        /// While throttling is on (IsThrottleEnabledNow with a speed), waits until the bytes sent
        /// of the file keep to ThrottleSpeedBytes a second; a stop (or run now) ends the wait.
        /// </summary>
        private void Throttle(long nCopied, System.Diagnostics.Stopwatch oWatch)
        {
            Configurations oConfig = m_oSettings._Configurations;
            if (!oConfig.IsThrottleEnabledNow || oConfig.ThrottleSpeedBytes <= 0)
                return;
            long nDueMs = nCopied * 1000 / oConfig.ThrottleSpeedBytes;
            long nWaitMs = nDueMs - oWatch.ElapsedMilliseconds;
            if (nWaitMs > 0)
                m_evtWake.WaitOne((int)Math.Min(nWaitMs, 5000));
        }

        /// <summary>
        /// Where the store keeps a file: its full path under the destination, the drive or share
        /// as the first folder ("C:\Docs\a.txt" as "C\Docs\a.txt").
        /// </summary>
        internal static string StorePath(string sDestination, string sPath)
        {
            string sRoot = Path.GetPathRoot(sPath) ?? string.Empty;
            string sRootName = sRoot.Replace(":", string.Empty).Trim('\\', '/');
            string sRest = sPath.Substring(sRoot.Length).TrimStart('\\', '/');
            return sRootName.Length == 0 ? Path.Combine(sDestination, sRest) : Path.Combine(sDestination, sRootName, sRest);
        }

        private bool EnsureCacheFolder()
        {
            try
            {
                Directory.CreateDirectory(m_oSettings._DalvoniaPaths.BackupCacheDirectory);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
