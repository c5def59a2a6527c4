using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Dalvonia;
using Dalvonia.CommonTypes;
using DalvoniaWatcher.Monitor.USBDeviceWatcher;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The engine's lists: the index of what the store holds (Settings' DBPath), the queue of
    /// pending files (dumped to Job/PendingFiles.xml at exit and read back at start), the failed
    /// files (Job/FailedFiles.xml), and the jobs around them: verification, deleted files, the
    /// local (hybrid) copy and its re-index, devices coming and going.
    /// </summary>
    public partial class DalvoniaBackupManager
    {
        #region Members

        private class IndexEntry
        {
            public long nSize;
            public long nWriteTimeUtc;
            /// <summary>Kept in the archive (cold storage) too (DBVersioningManager.MigrateCS).</summary>
            public bool bCold;
        }

        private readonly Dictionary<string, IndexEntry> m_oIndex = new Dictionary<string, IndexEntry>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_oPending = new List<string>();
        private readonly HashSet<string> m_oSkipped = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> m_oFailed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly ManualResetEvent m_mreFailedFiles = new ManualResetEvent(false);
        private DateTime m_dtLastRun = DateTime.MinValue;
        private volatile bool m_bLMFRunning;
        private volatile bool m_bPendingLoaded;
        private volatile bool m_bAbortHybridReIndex;

        private string PendingFilePath
        {
            get { return Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "PendingFiles.xml"); }
        }

        private string FailedFilePath
        {
            get { return Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "FailedFiles.xml"); }
        }

        #endregion

        #region Index

        private void LoadIndex()
        {
            XmlDocument oDoc = LoadXml(m_oSettings._DalvoniaPaths.DBPath);
            lock (m_oIndex)
            {
                m_oIndex.Clear();
                if (oDoc == null)
                    return;
                long nTicks;
                if (long.TryParse(oDoc.DocumentElement.GetAttribute("lastRun"), out nTicks))
                    m_dtLastRun = new DateTime(nTicks);
                foreach (XmlElement oFile in oDoc.DocumentElement.SelectNodes("File"))
                {
                    IndexEntry oEntry = new IndexEntry();
                    long.TryParse(oFile.GetAttribute("size"), out oEntry.nSize);
                    long.TryParse(oFile.GetAttribute("time"), out oEntry.nWriteTimeUtc);
                    oEntry.bCold = oFile.GetAttribute("cs") == "1";
                    m_oIndex[oFile.GetAttribute("path")] = oEntry;
                }
            }
        }

        private void SaveIndex()
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("BackupIndex");
            oDoc.AppendChild(oRoot);
            oRoot.SetAttribute("lastRun", m_dtLastRun.Ticks.ToString());
            lock (m_oIndex)
            {
                foreach (KeyValuePair<string, IndexEntry> oPair in m_oIndex)
                {
                    XmlElement oFile = oDoc.CreateElement("File");
                    oFile.SetAttribute("path", oPair.Key);
                    oFile.SetAttribute("size", oPair.Value.nSize.ToString());
                    oFile.SetAttribute("time", oPair.Value.nWriteTimeUtc.ToString());
                    if (oPair.Value.bCold)
                        oFile.SetAttribute("cs", "1");
                    oRoot.AppendChild(oFile);
                }
                Settings.SaveXml(oDoc, m_oSettings._DalvoniaPaths.DBPath);
            }
        }

        /// <summary>
        /// Checks that the store still holds each file of the index; a file it lacks leaves the
        /// index and is queued again.
        /// </summary>
        public void VerifyInit()
        {
            string sDestination = m_oSettings.BackupDestinationFolder;
            List<string> oMissing = new List<string>();
            lock (m_oIndex)
            {
                foreach (KeyValuePair<string, IndexEntry> oPair in m_oIndex)
                {
                    FileInfo oStored = new FileInfo(StorePath(sDestination, oPair.Key));
                    if (!oStored.Exists || oStored.Length != oPair.Value.nSize)
                        oMissing.Add(oPair.Key);
                }
                foreach (string sPath in oMissing)
                    m_oIndex.Remove(sPath);
            }
            foreach (string sPath in oMissing)
                if (File.Exists(sPath))
                    AddPending(sPath);
            if (oMissing.Count > 0)
            {
                SaveIndex();
                SendUIStatus();
            }
        }

        /// <summary>
        /// Files the store has lost (the server's deleted-hash list): they leave the index and,
        /// while they still exist here, are queued to be sent again.
        /// </summary>
        public void vPassDeletedFiles(List<string> oFiles)
        {
            lock (m_oIndex)
            {
                foreach (string sPath in oFiles)
                    m_oIndex.Remove(sPath);
            }
            foreach (string sPath in oFiles)
                if (File.Exists(sPath))
                    AddPending(sPath);
            SaveIndex();
            SendUIStatus();
        }

        /// <summary>True while LMFInit checks the store.</summary>
        public bool IsLMFRunning()
        {
            return m_bLMFRunning;
        }

        /// <summary>Connects to the store again and checks what it holds (VerifyInit).</summary>
        public void LMFInit()
        {
            if (m_bLMFRunning)
                return;
            m_bLMFRunning = true;
            try
            {
                Directory.CreateDirectory(m_oSettings.BackupDestinationFolder);
                VerifyInit();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Store check failed", ex);
            }
            finally
            {
                m_bLMFRunning = false;
            }
        }

        #endregion

        #region Pending files

        private void AddPending(string sPath)
        {
            lock (m_oPending)
            {
                if (!m_oPending.Exists(s => string.Equals(s, sPath, StringComparison.OrdinalIgnoreCase)))
                    m_oPending.Add(sPath);
            }
        }

        private void RemovePending(string sPath)
        {
            lock (m_oPending)
            {
                m_oPending.RemoveAll(s => string.Equals(s, sPath, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>Leaves the files for this pass; the next pass takes them again.</summary>
        public void vSkipFileFromPending(List<string> oFiles)
        {
            lock (m_oPending)
            {
                foreach (string sPath in oFiles)
                    m_oSkipped.Add(sPath);
            }
        }

        /// <summary>Drops the files from the queue (the dialog also marks them excluded in QueueGUI.xml).</summary>
        public void vRemoveFileFromPending(List<string> oFiles)
        {
            foreach (string sPath in oFiles)
                RemovePending(sPath);
            DumpPendingFiles();
            SendUIStatus();
        }

        /// <summary>
        /// Writes the queue to Job/PendingFiles.xml (&lt;PendingFiles&gt;&lt;File path="..." /&gt;&lt;/PendingFiles&gt;),
        /// which the pending files list shows and the next start reads back; the engine writes it
        /// after each scan and pass too.
        /// </summary>
        public void DumpPendingFiles()
        {
            // Before the worker has read the saved queue, the saved one stands.
            if (!m_bPendingLoaded)
                return;
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("PendingFiles");
            oDoc.AppendChild(oRoot);
            lock (m_oPending)
            {
                foreach (string sPath in m_oPending)
                {
                    XmlElement oFile = oDoc.CreateElement("File");
                    oFile.SetAttribute("path", sPath);
                    oRoot.AppendChild(oFile);
                }
                Settings.SaveXml(oDoc, PendingFilePath);
            }
        }

        private void LoadPending()
        {
            m_bPendingLoaded = true;
            XmlDocument oDoc = LoadXml(PendingFilePath);
            if (oDoc == null)
                return;
            foreach (XmlElement oFile in oDoc.DocumentElement.SelectNodes("File"))
                AddPending(oFile.GetAttribute("path"));
        }

        #endregion

        #region Failed files

        private void LoadFailed()
        {
            XmlDocument oDoc = LoadXml(FailedFilePath);
            lock (m_oFailed)
            {
                m_oFailed.Clear();
                if (oDoc == null)
                    return;
                foreach (XmlElement oFile in oDoc.DocumentElement.SelectNodes("File"))
                    m_oFailed[oFile.GetAttribute("path")] = oFile.GetAttribute("error");
            }
        }

        private void SaveFailed()
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("FailedFiles");
            oDoc.AppendChild(oRoot);
            lock (m_oFailed)
            {
                foreach (KeyValuePair<string, string> oPair in m_oFailed)
                {
                    XmlElement oFile = oDoc.CreateElement("File");
                    oFile.SetAttribute("path", oPair.Key);
                    oFile.SetAttribute("error", oPair.Value ?? string.Empty);
                    oRoot.AppendChild(oFile);
                }
                Settings.SaveXml(oDoc, FailedFilePath);
            }
        }

        /// <summary>The files that failed, read again from Job/FailedFiles.xml.</summary>
        public List<string> GetFailedBackedUpFiles()
        {
            LoadFailed();
            lock (m_oFailed)
            {
                return new List<string>(m_oFailed.Keys);
            }
        }

        /// <summary>Marks the status report sent: the failed list may be written (InsertFailedBackedUpFiles).</summary>
        public void setMreFailedFilesEvent()
        {
            m_mreFailedFiles.Set();
        }

        /// <summary>Writes the failed list to Job/FailedFiles.xml once the status report has gone.</summary>
        public void InsertFailedBackedUpFiles()
        {
            m_mreFailedFiles.WaitOne(TimeSpan.FromSeconds(30));
            m_mreFailedFiles.Reset();
            SaveFailed();
        }

        /// <summary>Puts the failed list, with the reason of each, in the store's Reports folder.</summary>
        public void SendFailedFiles()
        {
            SaveFailed();
            string sReports = Path.Combine(m_oSettings.BackupDestinationFolder, "Reports");
            Directory.CreateDirectory(sReports);
            File.Copy(FailedFilePath, Path.Combine(sReports, "FailedFiles.xml"), true);
        }

        #endregion

        #region Local (hybrid) copy

        private string HybridFolder
        {
            get
            {
                Configurations oConfig = m_oSettings._Configurations;
                return oConfig.EnbaleHybridBackup && !string.IsNullOrEmpty(oConfig.HybridBackupFolder) ? oConfig.HybridBackupFolder : null;
            }
        }

        /// <summary>Copies a stored file to the local copy too, when it is on.</summary>
        private void CopyToHybrid(string sPath, string sStored)
        {
            string sFolder = HybridFolder;
            if (sFolder == null || !HybridFiltersTake(sPath))
                return;
            try
            {
                string sTarget = StorePath(sFolder, sPath);
                Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                File.Copy(sStored, sTarget, true);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed copying to the local copy: " + sPath, ex);
            }
        }

        /// <summary>
        /// The filters of the local copy (HybridFilters.xml, when EnableHybridFilters): a filter
        /// applies to the files under its folder ("$$ALL$$": every file). With a mask, an include
        /// filter keeps only the files the mask matches and an exclude filter leaves them out;
        /// without one, an exclude filter leaves its folder out.
        /// </summary>
        private bool HybridFiltersTake(string sPath)
        {
            if (!m_oSettings._Configurations.EnableHybridFilters)
                return true;
            XmlDocument oDoc = LoadXml(m_oSettings._DalvoniaPaths.HybridFiltersPath);
            if (oDoc == null)
                return true;
            string sName = Path.GetFileName(sPath);
            foreach (XmlElement oFilter in oDoc.DocumentElement.SelectNodes("Filter"))
            {
                string sScope = oFilter.InnerText;
                if (sScope != Dalvonia.Forms.Hybrid.HybridFilter.ALL_FILES
                    && !sPath.StartsWith(PathHelper.AddBS(sScope), StringComparison.OrdinalIgnoreCase))
                    continue;
                string sMask = oFilter.GetAttribute("Mask");
                if (string.IsNullOrEmpty(sMask))
                {
                    if (oFilter.GetAttribute("Type") == "0")
                        return false;
                    continue;
                }
                bool bMatch = false;
                if (oFilter.GetAttribute("IsRegEx") == "1")
                    bMatch = Regex.IsMatch(sName, sMask, RegexOptions.IgnoreCase);
                else
                    foreach (string sPart in sMask.Split(new[] { ';', ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
                        bMatch |= Regex.IsMatch(sName, "^" + Regex.Escape(sPart.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                if (bMatch != (oFilter.GetAttribute("MaskType") == "1"))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the index of the local copy (Settings' HybridDBPath) from the files in its
        /// folder, reporting the share done through HybridReindexProgressEvent.
        /// </summary>
        public void ReIndexHybridBackup()
        {
            m_bAbortHybridReIndex = false;
            string sFolder = HybridFolder;
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("HybridIndex");
            oDoc.AppendChild(oRoot);
            string[] sFiles = sFolder != null && Directory.Exists(sFolder) ? Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories) : new string[0];
            long nSize = 0;
            for (int i = 0; i < sFiles.Length; i++)
            {
                if (m_bAbortHybridReIndex)
                    return;
                FileInfo oFile = new FileInfo(sFiles[i]);
                XmlElement oEntry = oDoc.CreateElement("File");
                oEntry.SetAttribute("path", oFile.FullName.Substring(sFolder.Length).TrimStart('\\', '/'));
                oEntry.SetAttribute("size", oFile.Length.ToString());
                oEntry.SetAttribute("time", oFile.LastWriteTimeUtc.Ticks.ToString());
                oRoot.AppendChild(oEntry);
                nSize += oFile.Length;
                RaiseHybridProgress((i + 1) * 100 / sFiles.Length, i + 1, nSize);
            }
            Settings.SaveXml(oDoc, m_oSettings._DalvoniaPaths.HybridDBPath);
            RaiseHybridProgress(100, sFiles.Length, nSize);
        }

        public void AbortHybridReIndexing()
        {
            m_bAbortHybridReIndex = true;
        }

        private void RaiseHybridProgress(int nPercentage, long nFiles, long nSize)
        {
            HybridReindexProgressDelegate handler = HybridReindexProgressEvent;
            if (handler != null)
                handler(nPercentage, nFiles, nSize);
        }

        #endregion

        #region Devices, cache and settings

        /// <summary>A volume came or went: when the store's folder was missing, a pass is tried again.</summary>
        public void NotifyUSBEvent(USBVolume oVolume, bool bInserted)
        {
            NotifyMountEvent(oVolume == null ? null : oVolume.VolumePath, true, bInserted);
        }

        public void NotifyMountEvent(string sVolumePath, bool bIsUSB, bool bInserted)
        {
            if (bInserted && m_bDestinationMissing)
                vStartBackupNow();
        }

        /// <summary>WM_DEVICECHANGE: a device arrived (DBT_DEVICEARRIVAL) or left (DBT_DEVICEREMOVECOMPLETE).</summary>
        public void vHandleDeviceChanged(ref System.Windows.Forms.Message m)
        {
            const int DBT_DEVICEARRIVAL = 0x8000;
            if (m.WParam.ToInt64() == DBT_DEVICEARRIVAL)
                NotifyMountEvent(null, false, true);
        }

        /// <summary>The cache folder moved (CopyCache): the paths are read again from the settings.</summary>
        public void vChangeBackupCacheDestination()
        {
            m_oSettings.UpdatePaths();
            EnsureCacheFolder();
        }

        /// <summary>Reads whether logging is on from the saved settings again.</summary>
        public void vReloadLogSettings()
        {
            m_oSettings.LoadConfigXML();
            CoreStaticMembers.SetLogFile(Path.Combine(m_oSettings._DalvoniaPaths.LogsFolder, "MainLog.txt"), m_oSettings._Configurations.EnableLog);
        }

        /// <summary>The program ends: the shell drops the backup-state icons it drew.</summary>
        public void vStopOvelrayEngine()
        {
            IconOverlayHandler oOverlay = CoreStaticMembers.oIconOverlayhandler;
            if (oOverlay != null)
                oOverlay.bResetOvelryaEngine();
        }

        /// <summary>Checks the block-level files' store: their folder must exist under the destination.</summary>
        public void VerifyBlockLevelFilesStorage()
        {
            try
            {
                Directory.CreateDirectory(m_oSettings.BackupDestinationFolder);
            }
            catch (Exception ex)
            {
                RaiseActionError(DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION, new Dictionary<string, string> { { "Path", m_oSettings.BackupDestinationFolder }, { "Message", ex.Message } });
            }
        }

        private static XmlDocument LoadXml(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
                return null;
            try
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sPath);
                return oDoc.DocumentElement == null ? null : oDoc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
