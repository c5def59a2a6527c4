using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Dalvonia.BackupManager
{
    /// <summary>
    /// What the backup takes: the paths the dashboard saved (DataSelection.xml, written by
    /// Genie_ShellTreeList.SaveSelection; the items of the data policy, Data.xml, where an item
    /// with a mask takes only the files it matches; and the queued changes of Job/QueueGUI.xml),
    /// less the
    /// filters of Filters.xml and the auto-exclude rules (AutoExclude.xml, AutoExcludeEx.xml).
    /// </summary>
    internal class BackupSelection
    {
        #region Rules

        private class FilterRule
        {
            public string sScope;            // null: every selected path ($ALL$)
            public List<Regex> oMasks = new List<Regex>();
            public bool bInclude;            // MaskType 0: only matching files are taken
            public long nMaxSize = -1;       // files larger than this are left out
            public DateTime dtOldest = DateTime.MinValue; // files written before this are left out
        }

        private class ExcludeRule
        {
            public string sFolder;           // empty: any folder
            public Regex oMask;              // null: the path itself is excluded
            public bool bIncludeSub;
        }

        #endregion

        #region Members

        // Path -> taken in (true) or left out (false); a path without an entry follows its parent.
        private readonly Dictionary<string, bool> m_oItems = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        // Items that take only the files their mask matches (a kind of data: "*.doc;*.docx" under the profile).
        private readonly Dictionary<string, List<Regex>> m_oItemMasks = new Dictionary<string, List<Regex>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<FilterRule> m_oFilters = new List<FilterRule>();
        private readonly List<ExcludeRule> m_oExcludes = new List<ExcludeRule>();

        #endregion

        #region Loading

        /// <summary>Reads the selection, the filters and the auto-exclude rules the settings name.</summary>
        public static BackupSelection Load(Settings oSettings)
        {
            BackupSelection oSelection = new BackupSelection();
            Settings.DalvoniaPaths oPaths = oSettings._DalvoniaPaths;
            oSelection.ReadItems(oPaths.DataSelectionPath, "DataSelection/Item", "selected", "true");
            oSelection.ReadItems(oPaths.DataXMLPath, "Data/Item", "exclude", null);
            oSelection.ReadItems(Path.Combine(oPaths.JobFolder, "QueueGUI.xml"), "Data/Item", "exclude", null);
            oSelection.ReadFilters(oPaths.FiltersPath);
            if (oSettings._Configurations.EnableAutoExclude)
            {
                oSelection.ReadExcludes(oPaths.AutoExcludeXMLPath);
                oSelection.ReadExcludes(oPaths.AutoExcludeXMLPathEx);
            }
            return oSelection;
        }

        /// <summary>
        /// Reads items with a path attribute; sTakenValue is the value of sFlag that takes the path
        /// in, or null when sFlag "1" leaves it out (the queue's exclude flag).
        /// </summary>
        private void ReadItems(string sFile, string sXPath, string sFlag, string sTakenValue)
        {
            XmlDocument oDoc = LoadXml(sFile);
            if (oDoc == null)
                return;
            foreach (XmlNode oNode in oDoc.SelectNodes(sXPath))
            {
                string sPath = Attr(oNode, "path");
                if (string.IsNullOrEmpty(sPath))
                    continue;
                string sValue = Attr(oNode, sFlag);
                bool bTaken = sTakenValue != null
                    ? string.Equals(sValue, sTakenValue, StringComparison.OrdinalIgnoreCase)
                    : sValue != "1";
                sPath = Normalize(sPath);
                m_oItems[sPath] = bTaken;
                string sMask = Attr(oNode, "mask");
                if (bTaken && !string.IsNullOrEmpty(sMask))
                    m_oItemMasks[sPath] = Masks(sMask);
            }
        }

        private void ReadFilters(string sFile)
        {
            XmlDocument oDoc = LoadXml(sFile);
            if (oDoc == null)
                return;
            foreach (XmlNode oNode in oDoc.SelectNodes("Filters/Filter"))
            {
                FilterRule oRule = new FilterRule();
                string sPath = Attr(oNode, "Path");
                oRule.sScope = string.IsNullOrEmpty(sPath) || sPath == "$ALL$" ? null : Normalize(sPath);
                string sMask = Attr(oNode, "Mask");
                bool bRegEx = Attr(oNode, "isRegEx") == "1";
                if (!string.IsNullOrEmpty(sMask))
                {
                    if (bRegEx)
                        oRule.oMasks.Add(new Regex(sMask, RegexOptions.IgnoreCase));
                    else
                        oRule.oMasks.AddRange(Masks(sMask));
                }
                oRule.bInclude = Attr(oNode, "MaskType") == "0";
                long nValue;
                if (long.TryParse(Attr(oNode, "Size"), out nValue))
                    oRule.nMaxSize = nValue;
                if (long.TryParse(Attr(oNode, "Date"), out nValue))
                    oRule.dtOldest = DateTime.FromFileTime(nValue);
                m_oFilters.Add(oRule);
            }
        }

        private void ReadExcludes(string sFile)
        {
            XmlDocument oDoc = LoadXml(sFile);
            if (oDoc == null)
                return;
            foreach (XmlNode oNode in oDoc.SelectNodes("Data/Item"))
            {
                if (Attr(oNode, "exclude") == "0")
                    continue;
                string sPath = Environment.ExpandEnvironmentVariables(Attr(oNode, "path") ?? string.Empty);
                string sMask = Attr(oNode, "mask");
                ExcludeRule oRule = new ExcludeRule();
                oRule.bIncludeSub = Attr(oNode, "includeSub") == "1";
                if (Attr(oNode, "type") == "1" || !string.IsNullOrEmpty(sMask))
                {
                    oRule.sFolder = sPath.Length == 0 ? string.Empty : Normalize(sPath);
                    oRule.oMask = string.IsNullOrEmpty(sMask) ? null : Wildcard(sMask);
                    if (oRule.oMask == null)
                        oRule.bIncludeSub = true;
                }
                else
                {
                    // A file rule: the path itself.
                    oRule.sFolder = Normalize(sPath);
                }
                if (oRule.sFolder.Length == 0 && oRule.oMask == null)
                    continue;
                m_oExcludes.Add(oRule);
            }
        }

        #endregion

        #region Enumeration

        /// <summary>True when nothing is selected.</summary>
        public bool IsEmpty
        {
            get
            {
                foreach (bool bTaken in m_oItems.Values)
                    if (bTaken)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Every file the selection takes, each once; folders that cannot be read are passed over.
        /// bAbort is asked between folders and stops the walk.
        /// </summary>
        public IEnumerable<FileInfo> EnumerateFiles(Func<bool> bAbort)
        {
            HashSet<string> oSeen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, bool> oItem in m_oItems)
            {
                if (!oItem.Value || !IsTaken(oItem.Key))
                    continue;
                if (File.Exists(oItem.Key))
                {
                    FileInfo oFile = new FileInfo(oItem.Key);
                    if (oSeen.Add(oFile.FullName) && Accepts(oFile))
                        yield return oFile;
                    continue;
                }
                Stack<string> oFolders = new Stack<string>();
                oFolders.Push(oItem.Key);
                while (oFolders.Count > 0)
                {
                    if (bAbort())
                        yield break;
                    string sFolder = oFolders.Pop();
                    string[] sFiles, sSubFolders;
                    try
                    {
                        sFiles = Directory.GetFiles(sFolder);
                        sSubFolders = Directory.GetDirectories(sFolder);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    foreach (string sSub in sSubFolders)
                        if (IsTaken(sSub) && !IsExcluded(sSub, true))
                            oFolders.Push(sSub);
                    Array.Sort(sFiles, StringComparer.OrdinalIgnoreCase);
                    foreach (string sFile in sFiles)
                    {
                        if (!IsTaken(sFile) || !oSeen.Add(sFile))
                            continue;
                        FileInfo oFile = new FileInfo(sFile);
                        if (Accepts(oFile))
                            yield return oFile;
                    }
                }
            }
        }

        /// <summary>True when the selection, its filters and the auto-exclude rules take the file.</summary>
        public bool Takes(string sPath)
        {
            sPath = Normalize(sPath);
            return IsTaken(sPath) && File.Exists(sPath) && Accepts(new FileInfo(sPath));
        }

        /// <summary>
        /// The nearest entry at or above the path decides; an entry with a mask takes only the
        /// files the mask matches.
        /// </summary>
        private bool IsTaken(string sPath)
        {
            for (string sCurrent = sPath; !string.IsNullOrEmpty(sCurrent); sCurrent = Path.GetDirectoryName(sCurrent))
            {
                bool bTaken;
                if (m_oItems.TryGetValue(sCurrent, out bTaken))
                {
                    List<Regex> oMasks;
                    if (bTaken && sCurrent != sPath && m_oItemMasks.TryGetValue(sCurrent, out oMasks) && !Directory.Exists(sPath))
                        return oMasks.Exists(r => r.IsMatch(Path.GetFileName(sPath)));
                    return bTaken;
                }
            }
            return false;
        }

        private bool Accepts(FileInfo oFile)
        {
            if (IsExcluded(oFile.FullName, false))
                return false;
            foreach (FilterRule oRule in m_oFilters)
            {
                if (oRule.sScope != null && !IsBelow(oFile.FullName, oRule.sScope))
                    continue;
                if (oRule.oMasks.Count > 0)
                {
                    bool bMatch = oRule.oMasks.Exists(r => r.IsMatch(oFile.Name));
                    if (bMatch != oRule.bInclude)
                        return false;
                }
                if (oRule.nMaxSize >= 0 && oFile.Length > oRule.nMaxSize)
                    return false;
                if (oRule.dtOldest != DateTime.MinValue && oFile.LastWriteTime < oRule.dtOldest)
                    return false;
            }
            return true;
        }

        private bool IsExcluded(string sPath, bool bIsFolder)
        {
            string sName = Path.GetFileName(sPath);
            string sParent = Path.GetDirectoryName(sPath) ?? string.Empty;
            foreach (ExcludeRule oRule in m_oExcludes)
            {
                if (oRule.oMask == null)
                {
                    if (string.Equals(sPath, oRule.sFolder, StringComparison.OrdinalIgnoreCase)
                        || (oRule.bIncludeSub && IsBelow(sPath, oRule.sFolder)))
                        return true;
                    continue;
                }
                if (bIsFolder || !oRule.oMask.IsMatch(sName))
                    continue;
                if (oRule.sFolder.Length == 0
                    || string.Equals(sParent, oRule.sFolder, StringComparison.OrdinalIgnoreCase)
                    || (oRule.bIncludeSub && IsBelow(sParent, oRule.sFolder)))
                    return true;
            }
            return false;
        }

        #endregion

        #region Helpers

        public static string Normalize(string sPath)
        {
            sPath = sPath.Trim();
            if (Path.DirectorySeparatorChar == '\\')
                sPath = sPath.Replace('/', '\\');
            string sRoot = Path.GetPathRoot(sPath);
            while (sPath.Length > 1 && sPath.Length > (sRoot ?? string.Empty).Length && sPath[sPath.Length - 1] == Path.DirectorySeparatorChar)
                sPath = sPath.Substring(0, sPath.Length - 1);
            return sPath;
        }

        private static bool IsBelow(string sPath, string sFolder)
        {
            string sPrefix = sFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? sFolder : sFolder + Path.DirectorySeparatorChar;
            return sPath.StartsWith(sPrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The wildcards of a mask ("*.doc;*.docx", also split at ',' and '|').</summary>
        private static List<Regex> Masks(string sMask)
        {
            List<Regex> oMasks = new List<Regex>();
            foreach (string sPart in sMask.Split(new[] { ';', ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
                if (sPart.Trim().Length > 0)
                    oMasks.Add(Wildcard(sPart.Trim()));
            return oMasks;
        }

        private static Regex Wildcard(string sMask)
        {
            return new Regex("^" + Regex.Escape(sMask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
        }

        private static string Attr(XmlNode oNode, string sName)
        {
            XmlAttribute oAttr = oNode.Attributes == null ? null : oNode.Attributes[sName];
            return oAttr == null ? null : oAttr.Value;
        }

        private static XmlDocument LoadXml(string sFile)
        {
            if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                return null;
            try
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sFile);
                return oDoc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
