using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DalvoniaDataManager;
using DalvoniaSharedLib;
using Dalvonia.Infrastructure;

namespace Scanner
{
    /// <summary>
    /// Sizes what the data-selection page has picked: each Start scans one kind of data (a smart
    /// category's places, the chosen files and folders, or the archive selection) on a thread of
    /// its own. While it walks, _actionProgress reports the running totals with "Type" (the
    /// DataSelectionType name), "Size", "RealSize" and the item count; at its end a last progress
    /// and _actionComplete with "DataType". Paths in _autoExcludeAndFiltersPaths and below them are
    /// left out. Stop ends every walk without a completion.
    /// </summary>
    public class DataSelectionScanner : SharedEvents
    {
        /// <summary>Folders and files left out of every scan (auto-exclude rules, filters).</summary>
        public List<string> _autoExcludeAndFiltersPaths = new List<string>();

        private readonly object m_oLock = new object();
        private int m_nRunning;
        private volatile bool m_bStopped;

        /// <summary>The smart categories an archive scan reports on, with the type each reports as.</summary>
        private static readonly KeyValuePair<DalvoniaData, DataSelectionType>[] s_aCategories =
        {
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Desktop, DataSelectionType.DESKTOP),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Documents, DataSelectionType.DOCUMENTS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Pictures, DataSelectionType.PHOTOS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Music, DataSelectionType.MUSIC),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Video, DataSelectionType.VIDEOS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.FinanceData, DataSelectionType.FINANCIALS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Office, DataSelectionType.OFFICE),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Books, DataSelectionType.BOOKS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Favourites, DataSelectionType.BOOKMARKS),
            new KeyValuePair<DalvoniaData, DataSelectionType>(DalvoniaData.Email, DataSelectionType.MAIL)
        };

        /// <summary>Scans the places of one smart category (DalvoniaDataManager.GetDataObject).</summary>
        public void Start(DataSelectionType eType, List<ZDataObj> lstData)
        {
            Run(eType, () => ReportTotals(eType, null, Walk(lstData)));
        }

        /// <summary>
        /// Scans chosen files and folders. For HashedFiles (the archive pass) each category set in
        /// eColdSS is reported as COLD_STORAGE_FILES with its CSSType, and the paths as
        /// COLD_STORAGE_FILES_ADDED.
        /// </summary>
        public void Start(DataSelectionType eType, List<string> lstPaths, DalvoniaData eColdSS = DalvoniaData.None)
        {
            List<ZDataObj> lstData = new List<ZDataObj>();
            ZDataObj oPaths = new ZDataObj();
            foreach (string sPath in lstPaths ?? new List<string>())
                oPaths.DataPaths.Add(new ZDataObj.ZPath { stPath = sPath, type = Directory.Exists(sPath) ? ZDataObj.ZPath.PathType.Directory : ZDataObj.ZPath.PathType.File });
            lstData.Add(oPaths);
            Run(eType, () =>
            {
                if (eType != DataSelectionType.HashedFiles)
                {
                    ReportTotals(eType, null, Walk(lstData));
                    return;
                }
                DalvoniaDataManager.DalvoniaDataManager oManager = new DalvoniaDataManager.DalvoniaDataManager();
                foreach (KeyValuePair<DalvoniaData, DataSelectionType> oCategory in s_aCategories)
                {
                    if ((eColdSS & oCategory.Key) == oCategory.Key && !m_bStopped)
                        ReportTotals(DataSelectionType.COLD_STORAGE_FILES, oCategory.Value, Walk(oManager.GetDataObject(oCategory.Key)));
                }
                ReportTotals(DataSelectionType.COLD_STORAGE_FILES_ADDED, null, Walk(lstData));
            });
        }

        /// <summary>Ends every walk; none of them reports again.</summary>
        public void Stop()
        {
            m_bStopped = true;
        }

        /// <summary>No walk is running any more.</summary>
        public bool IsAllScanersCompleted()
        {
            lock (m_oLock)
                return m_nRunning == 0;
        }

        private void Run(DataSelectionType eType, Action oWork)
        {
            lock (m_oLock)
                m_nRunning++;
            Thread oThread = new Thread(() =>
            {
                try
                {
                    oWork();
                }
                catch (Exception ex)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Data selection scan failed", ex);
                }
                lock (m_oLock)
                    m_nRunning--;
                if (!m_bStopped)
                    RaiseActionComplete(DalvoniaErrorCodes.Success, new Dictionary<string, string> { { "DataType", eType.ToString() } });
            });
            oThread.IsBackground = true;
            oThread.Name = "DataSelectionScan " + eType;
            oThread.Start();
        }

        private void ReportTotals(DataSelectionType eType, DataSelectionType? eCategory, long[] aTotals)
        {
            if (m_bStopped)
                return;
            Dictionary<string, string> oParam = new Dictionary<string, string>();
            oParam["Type"] = eType.ToString();
            oParam["Size"] = aTotals[0].ToString();
            oParam["RealSize"] = aTotals[0].ToString();
            oParam[Constants.Contracts.Params.CountPlusOneInstant] = aTotals[1].ToString();
            oParam[Constants.Contracts.Params.CountPlusOne] = aTotals[1].ToString();
            if (eCategory.HasValue)
                oParam[Constants.Contracts.Params.CSSType] = ((int)eCategory.Value).ToString();
            RaiseActionProgress(DalvoniaErrorCodes.Success, oParam);
        }

        /// <summary>The bytes and the number of the files the places hold: { size, count }.</summary>
        private long[] Walk(List<ZDataObj> lstData)
        {
            long[] aTotals = new long[2];
            HashSet<string> oSeen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (ZDataObj oData in lstData)
            {
                List<string> lstExtensions = oData.Mask.type == ZDataObj.ZMask.MaskType.Mask ? ScanOptions.GenerateExtensionsList(oData.Mask.stMask) : new List<string>();
                foreach (ZDataObj.ZPath oPath in oData.DataPaths)
                {
                    if (string.IsNullOrEmpty(oPath.stPath) || IsExcluded(oPath.stPath))
                        continue;
                    if (oPath.type == ZDataObj.ZPath.PathType.File || File.Exists(oPath.stPath))
                        AddFile(new FileInfo(oPath.stPath), lstExtensions, oSeen, aTotals);
                    else if (Directory.Exists(oPath.stPath))
                        WalkFolder(new DirectoryInfo(oPath.stPath), oPath.bIncludeSub, lstExtensions, oSeen, aTotals);
                }
            }
            return aTotals;
        }

        private void WalkFolder(DirectoryInfo oFolder, bool bIncludeSub, List<string> lstExtensions, HashSet<string> oSeen, long[] aTotals)
        {
            Stack<DirectoryInfo> oFolders = new Stack<DirectoryInfo>();
            oFolders.Push(oFolder);
            while (oFolders.Count > 0 && !m_bStopped)
            {
                DirectoryInfo oCurrent = oFolders.Pop();
                try
                {
                    foreach (FileInfo oFile in oCurrent.GetFiles())
                    {
                        if (!IsExcluded(oFile.FullName))
                            AddFile(oFile, lstExtensions, oSeen, aTotals);
                    }
                    if (!bIncludeSub)
                        continue;
                    foreach (DirectoryInfo oSub in oCurrent.GetDirectories())
                    {
                        if ((oSub.Attributes & FileAttributes.ReparsePoint) == 0 && !IsExcluded(oSub.FullName))
                            oFolders.Push(oSub);
                    }
                }
                catch (Exception)
                {
                    // A folder that cannot be read adds nothing.
                }
            }
        }

        private static void AddFile(FileInfo oFile, List<string> lstExtensions, HashSet<string> oSeen, long[] aTotals)
        {
            if (!oFile.Exists || !oSeen.Add(oFile.FullName))
                return;
            if (lstExtensions.Count > 0 && !lstExtensions.Contains(oFile.Extension.ToLowerInvariant()))
                return;
            aTotals[0] += oFile.Length;
            aTotals[1]++;
        }

        private bool IsExcluded(string sPath)
        {
            foreach (string sExcluded in _autoExcludeAndFiltersPaths.ToArray())
            {
                if (string.IsNullOrEmpty(sExcluded))
                    continue;
                string sRoot = sExcluded.TrimEnd('\\', '/');
                if (string.Equals(sPath.TrimEnd('\\', '/'), sRoot, StringComparison.OrdinalIgnoreCase)
                    || sPath.StartsWith(sRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
                    || sPath.StartsWith(sRoot + "\\", StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
