using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.FileBrowser;

namespace Genie9Controls
{
    /// <summary>
    /// Picks the files and folders to back up: a tree of the drives and folders on the left and
    /// the contents of the chosen folder on the right, each with check boxes. Checking a folder
    /// takes in everything beneath it; unchecking an item beneath a checked folder leaves that
    /// item out. SaveSelection writes the choice to a file.
    /// </summary>
    public class Genie_ShellTreeList : UserControl
    {
        /// <summary>
        /// Root entries PreventRootFolder can leave out.
        /// </summary>
        public enum SpecialRootNodes
        {
            Network,
            RecyleBin
        }

        #region Members

        public event EventHandler ItemCheckChanged;
        /// <summary>Raised each time the tree has been built and the selection shown on it.</summary>
        public event EventHandler SelectionEnumFinished;
        /// <summary>Raised when SaveSelection has written the file.</summary>
        public event EventHandler LoadSaveSelectionFinished;
        /// <summary>Raised once, when the control is shown with its drives in place.</summary>
        public event EventHandler UIInitFinished;

        private readonly SplitContainer m_Split;
        private readonly CheckTree m_Tree;
        private readonly ListView m_List;
        // Path -> taken in (true) or left out (false). A path without an entry follows its parent.
        private readonly Dictionary<string, bool> m_Selection = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_SelectionLock = new object();
        private bool m_bUpdating;
        private bool m_bUIInitDone;
        private string m_sLogPath;
        private string m_sAM = "AM";
        private string m_sPM = "PM";
        private float m_fDpi = 96f;
        private Color m_CheckedRowColor;

        #endregion

        #region Construction

        public Genie_ShellTreeList(Color backColor, Color foreColor, Color checkedRowColor, bool bShowHiddenFiles,
            ResourceManager resManager, string sLogsFolder, List<string> nonLocalDrives, float fDpi,
            GongSolutions.Shell.TriStateCheckBoxesListView.TimeFormat timeFormat, ShellTreeView.HiddenNodeTypes hiddenNodeType)
            : this()
        {
            Init(backColor, foreColor, checkedRowColor, bShowHiddenFiles, resManager, sLogsFolder, nonLocalDrives, fDpi,
                timeFormat.AM, timeFormat.PM, timeFormat.IsDarkMode, hiddenNodeType);
        }

        private Genie_ShellTreeList()
        {
            m_Tree = new CheckTree(this);
            m_Tree.Dock = DockStyle.Fill;
            m_Tree.CheckBoxes = true;
            m_Tree.AfterCheck += OnTreeAfterCheck;
            m_Tree.AfterSelect += (s, e) => ShowFolder(e.Node);

            m_List = new ListView();
            m_List.Dock = DockStyle.Fill;
            m_List.View = View.Details;
            m_List.CheckBoxes = true;
            m_List.FullRowSelect = true;
            m_List.Columns.Add("Name");
            m_List.Columns.Add("Size").TextAlign = HorizontalAlignment.Right;
            m_List.Columns.Add("Date modified");
            m_List.ItemChecked += OnListItemChecked;
            m_List.Resize += (s, e) => DistributeListViewColumns();

            m_Split = new SplitContainer();
            m_Split.Dock = DockStyle.Fill;
            m_Split.Panel1.Controls.Add(m_Tree);
            m_Split.Panel2.Controls.Add(m_List);
            Controls.Add(m_Split);
        }

        private void Init(Color backColor, Color foreColor, Color checkedRowColor, bool bShowHiddenFiles, ResourceManager resManager,
            string sLogsFolder, List<string> nonLocalDrives, float fDpi, string sAM, string sPM, bool bIsDarkMode,
            ShellTreeView.HiddenNodeTypes hiddenNodeType)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            m_CheckedRowColor = checkedRowColor;
            m_Tree.ShowHiddenItems = bShowHiddenFiles;
            m_Tree.HiddenNodeType = hiddenNodeType;
            if (nonLocalDrives != null)
            {
                m_Tree.HiddenDrives.AddRange(nonLocalDrives);
            }
            string sLoading = resManager == null ? null : resManager.GetString("SHELL_CONTROL_TREE_LOADING");
            if (!string.IsNullOrEmpty(sLoading))
            {
                m_Tree.PopulatingText = sLoading;
            }
            m_sLogPath = string.IsNullOrEmpty(sLogsFolder) ? null : Path.Combine(sLogsFolder, "ShellTreeList.log");
            if (fDpi > 0)
            {
                m_fDpi = fDpi;
            }
            if (!string.IsNullOrEmpty(sAM))
            {
                m_sAM = sAM;
            }
            if (!string.IsNullOrEmpty(sPM))
            {
                m_sPM = sPM;
            }
            m_Tree.LineColor = bIsDarkMode ? Color.Gray : Color.DarkGray;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!m_bUIInitDone)
            {
                m_bUIInitDone = true;
                BuildTree();
                BeginInvoke(new MethodInvoker(() => Raise(UIInitFinished)));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shares the list's width among its columns: half for the name, a fifth for the size,
        /// the rest for the date; none narrower than 60 pixels at 96 dpi.
        /// </summary>
        public void DistributeListViewColumns()
        {
            int nMin = (int)(60 * m_fDpi / 96f);
            int nWidth = Math.Max(m_List.ClientSize.Width, 3 * nMin);
            m_List.Columns[0].Width = Math.Max(nMin, nWidth / 2);
            m_List.Columns[1].Width = Math.Max(nMin, nWidth / 5);
            m_List.Columns[2].Width = Math.Max(nMin, nWidth - m_List.Columns[0].Width - m_List.Columns[1].Width);
        }

        public void PreventRootFolder(SpecialRootNodes node)
        {
            if (node == SpecialRootNodes.Network)
            {
                m_Tree.ShowNetwork = false;
            }
            else
            {
                m_Tree.FolderNamesLeftOut.AddRange(new string[] { "$Recycle.Bin", "RECYCLER", ".Trash" });
            }
            if (m_bUIInitDone)
            {
                BuildTree();
            }
        }

        /// <summary>
        /// Writes the selection to sPath as &lt;DataSelection&gt;&lt;Item path="..." selected="true|false" /&gt;
        /// ...&lt;/DataSelection&gt;: each taken-in path, and each path left out beneath one.
        /// With bWait the file is written before the call returns, otherwise on a worker thread.
        /// LoadSaveSelectionFinished follows either way.
        /// </summary>
        public void SaveSelection(string sPath, bool bWait)
        {
            Dictionary<string, bool> selection;
            lock (m_SelectionLock)
            {
                selection = new Dictionary<string, bool>(m_Selection, StringComparer.OrdinalIgnoreCase);
            }
            if (bWait)
            {
                WriteSelection(sPath, selection);
                Raise(LoadSaveSelectionFinished);
                return;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                WriteSelection(sPath, selection);
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(() => Raise(LoadSaveSelectionFinished)));
                }
            });
        }

        /// <summary>
        /// Puts the selection SaveSelection wrote to sPath on the tree (none when there is no
        /// file); LoadSaveSelectionFinished follows.
        /// </summary>
        public void LoadSelection(string sPath)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                if (File.Exists(sPath))
                {
                    doc.Load(sPath);
                }
            }
            catch (XmlException ex)
            {
                Log(sPath, ex);
            }
            lock (m_SelectionLock)
            {
                m_Selection.Clear();
                foreach (XmlElement item in doc.SelectNodes("DataSelection/Item"))
                {
                    m_Selection[Normalize(item.GetAttribute("path"))] = item.GetAttribute("selected") == "true";
                }
            }
            ApplyChecks(m_Tree.Nodes);
            Raise(LoadSaveSelectionFinished);
        }

        /// <summary>
        /// Reads the drives and folders again, keeping the selection.
        /// </summary>
        public void RefreshSelection()
        {
            BuildTree();
        }

        public void ApplyThemeColors(Color backColor, Color foreColor, Color highlightColor, bool bIsDarkMode)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            m_Tree.BackColor = backColor;
            m_Tree.ForeColor = foreColor;
            m_Tree.LineColor = bIsDarkMode ? Color.Gray : Color.DarkGray;
            m_List.BackColor = backColor;
            m_List.ForeColor = foreColor;
            m_CheckedRowColor = highlightColor;
            foreach (ListViewItem item in m_List.Items)
            {
                item.BackColor = item.Checked ? m_CheckedRowColor : backColor;
            }
        }

        /// <summary>
        /// True when the path is taken in: its own entry or else its nearest parent's decides.
        /// </summary>
        private bool IsSelected(string sPath)
        {
            lock (m_SelectionLock)
            {
                for (string sCurrent = Normalize(sPath); sCurrent != null; sCurrent = ParentOf(sCurrent))
                {
                    bool bSelected;
                    if (m_Selection.TryGetValue(sCurrent, out bSelected))
                    {
                        return bSelected;
                    }
                }
            }
            return false;
        }

        private void SetSelected(string sPath, bool bSelected)
        {
            sPath = Normalize(sPath);
            lock (m_SelectionLock)
            {
                List<string> below = new List<string>();
                foreach (string sKey in m_Selection.Keys)
                {
                    if (IsBelow(sKey, sPath))
                    {
                        below.Add(sKey);
                    }
                }
                foreach (string sKey in below)
                {
                    m_Selection.Remove(sKey);
                }
                m_Selection.Remove(sPath);
            }
            string sParent = ParentOf(sPath);
            if ((sParent != null && IsSelected(sParent)) != bSelected)
            {
                lock (m_SelectionLock)
                {
                    m_Selection[sPath] = bSelected;
                }
            }
        }

        private void BuildTree()
        {
            m_List.Items.Clear();
            m_Tree.LoadRoots();
            ApplyChecks(m_Tree.Nodes);
            Raise(SelectionEnumFinished);
        }

        private void ApplyChecks(TreeNodeCollection nodes)
        {
            bool bWasUpdating = m_bUpdating;
            m_bUpdating = true;
            try
            {
                foreach (TreeNode node in nodes)
                {
                    ShellItem item = node.Tag as ShellItem;
                    if (item == null)
                    {
                        continue;
                    }
                    node.Checked = IsSelected(item.Path);
                    ApplyChecks(node.Nodes);
                }
            }
            finally
            {
                m_bUpdating = bWasUpdating;
            }
        }

        private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_bUpdating || e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            SetSelected(((ShellItem)e.Node.Tag).Path, e.Node.Checked);
            ApplyChecks(e.Node.Nodes);
            if (m_Tree.SelectedNode == e.Node || (m_Tree.SelectedNode != null && IsBelow(((ShellItem)m_Tree.SelectedNode.Tag).Path, ((ShellItem)e.Node.Tag).Path)))
            {
                ShowFolder(m_Tree.SelectedNode);
            }
            Raise(ItemCheckChanged);
        }

        private void OnListItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (m_bUpdating)
            {
                return;
            }
            ShellItem item = (ShellItem)e.Item.Tag;
            SetSelected(item.Path, e.Item.Checked);
            e.Item.BackColor = e.Item.Checked ? m_CheckedRowColor : m_List.BackColor;
            TreeNode[] nodes = m_Tree.Nodes.Find(item.Path, true);
            if (nodes.Length > 0)
            {
                ApplyChecks(nodes[0].Parent == null ? m_Tree.Nodes : nodes[0].Parent.Nodes);
            }
            Raise(ItemCheckChanged);
        }

        /// <summary>
        /// Lists the folders and files of the folder behind the node.
        /// </summary>
        private void ShowFolder(TreeNode node)
        {
            m_bUpdating = true;
            m_List.BeginUpdate();
            try
            {
                m_List.Items.Clear();
                ShellItem folder = node == null ? null : node.Tag as ShellItem;
                if (folder == null)
                {
                    return;
                }
                DirectoryInfo dir = new DirectoryInfo(folder.Path);
                foreach (FileSystemInfo info in dir.GetFileSystemInfos())
                {
                    if (!m_Tree.ShowHiddenItems && (info.Attributes & FileAttributes.Hidden) != 0)
                    {
                        continue;
                    }
                    bool bIsFile = info is FileInfo;
                    ListViewItem item = new ListViewItem(info.Name);
                    item.Tag = new ShellItem(info.FullName, info.Name, bIsFile ? ShellItemType.File : ShellItemType.Folder);
                    item.SubItems.Add(bIsFile ? FormatSize(((FileInfo)info).Length) : string.Empty);
                    item.SubItems.Add(FormatTime(info.LastWriteTime));
                    item.Checked = IsSelected(info.FullName);
                    item.BackColor = item.Checked ? m_CheckedRowColor : m_List.BackColor;
                    m_List.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Log(node == null ? string.Empty : ((ShellItem)node.Tag).Path, ex);
            }
            finally
            {
                m_List.EndUpdate();
                m_bUpdating = false;
            }
        }

        private string FormatTime(DateTime time)
        {
            return time.ToString("dd/MM/yyyy hh:mm ") + (time.Hour < 12 ? m_sAM : m_sPM);
        }

        private static string FormatSize(long nBytes)
        {
            return string.Format("{0:N0} KB", (nBytes + 1023) / 1024);
        }

        private static void WriteSelection(string sPath, Dictionary<string, bool> selection)
        {
            string sDir = Path.GetDirectoryName(sPath);
            if (!string.IsNullOrEmpty(sDir))
            {
                Directory.CreateDirectory(sDir);
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(sPath, settings))
            {
                writer.WriteStartElement("DataSelection");
                List<string> paths = new List<string>(selection.Keys);
                paths.Sort(StringComparer.OrdinalIgnoreCase);
                foreach (string sItem in paths)
                {
                    writer.WriteStartElement("Item");
                    writer.WriteAttributeString("path", sItem);
                    writer.WriteAttributeString("selected", selection[sItem] ? "true" : "false");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private void Log(string sPath, Exception ex)
        {
            if (m_sLogPath == null)
            {
                return;
            }
            try
            {
                File.AppendAllText(m_sLogPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, sPath, ex.Message, Environment.NewLine));
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static string Normalize(string sPath)
        {
            string sRoot = Path.GetPathRoot(sPath);
            if (sPath.Length > sRoot.Length)
            {
                sPath = sPath.TrimEnd('\\', '/');
            }
            return sPath;
        }

        private static string ParentOf(string sPath)
        {
            string sParent = Path.GetDirectoryName(sPath);
            return string.IsNullOrEmpty(sParent) ? null : sParent;
        }

        private static bool IsBelow(string sPath, string sFolder)
        {
            sFolder = Normalize(sFolder);
            if (sPath.Length <= sFolder.Length || !sPath.StartsWith(sFolder, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            char c = sFolder[sFolder.Length - 1];
            return c == '\\' || c == '/' || sPath[sFolder.Length] == '\\' || sPath[sFolder.Length] == '/';
        }

        #endregion

        /// <summary>
        /// The folder tree: gives newly read folders their check marks and logs folders it
        /// cannot read.
        /// </summary>
        private class CheckTree : ShellTreeView
        {
            private readonly Genie_ShellTreeList m_Owner;

            public CheckTree(Genie_ShellTreeList owner)
            {
                m_Owner = owner;
            }

            protected override void OnPopulated(TreeNode node)
            {
                m_Owner.ApplyChecks(node.Nodes);
            }

            protected override void OnPopulateFailed(string sPath, Exception ex)
            {
                m_Owner.Log(sPath, ex);
            }
        }
    }
}
