using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Dalvonia.FileBrowser
{
    /// <summary>
    /// What a node of the file system trees stands for.
    /// </summary>
    public enum ShellItemType
    {
        Drive,
        NetworkDrive,
        Folder,
        File
    }

    /// <summary>
    /// The item behind a node of the file system trees (kept in the node's Tag).
    /// </summary>
    public class ShellItem
    {
        public ShellItem(string sPath, string sText, ShellItemType type)
        {
            Path = sPath;
            Text = sText;
            Type = type;
        }

        public string Path { get; private set; }
        public string Text { get; private set; }
        public ShellItemType Type { get; private set; }

        /// <summary>
        /// True when the item is a real folder or file on disk.
        /// </summary>
        public bool IsFileSystem
        {
            get { return Directory.Exists(Path) || File.Exists(Path); }
        }
    }

    /// <summary>
    /// A tree of the computer's drives and folders. A folder's children are read when it is
    /// first expanded; until then it holds one placeholder node that shows PopulatingText.
    /// </summary>
    public class ShellTreeView : TreeView
    {
        /// <summary>
        /// Which drives the tree leaves out. NetworkAndLocal leaves out the network drives and
        /// the drives in HiddenDrives (the ones that are not local disks).
        /// </summary>
        public enum HiddenNodeTypes
        {
            None,
            NetworkAndLocal
        }

        private const string PLACEHOLDER = "\u0001";

        public ShellTreeView()
        {
            HiddenDrives = new List<string>();
            FolderNamesLeftOut = new List<string>();
            ShowNetwork = true;
            PopulatingText = "...";
            HideSelection = false;
        }

        #region Properties

        public HiddenNodeTypes HiddenNodeType { get; set; }

        /// <summary>
        /// Drive names ("E:" or "E:\") left out with HiddenNodeTypes.NetworkAndLocal.
        /// </summary>
        public List<string> HiddenDrives { get; private set; }

        /// <summary>
        /// Folder names never shown (for example the recycle bin's).
        /// </summary>
        public List<string> FolderNamesLeftOut { get; private set; }

        public bool ShowNetwork { get; set; }
        public bool ShowHiddenItems { get; set; }
        public bool ShowFiles { get; set; }
        public string PopulatingText { get; set; }

        /// <summary>
        /// Decides which files show when ShowFiles is set; null shows every file.
        /// </summary>
        public Func<string, bool> FileFilter { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the tree from the drives.
        /// </summary>
        public void LoadRoots()
        {
            BeginUpdate();
            try
            {
                Nodes.Clear();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (!IsDriveShown(drive))
                    {
                        continue;
                    }
                    ShellItemType type = drive.DriveType == DriveType.Network ? ShellItemType.NetworkDrive : ShellItemType.Drive;
                    Nodes.Add(CreateNode(new ShellItem(drive.Name, drive.Name, type)));
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Reads the children of a node not read yet.
        /// </summary>
        public void Populate(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Name != PLACEHOLDER)
            {
                return;
            }
            ShellItem item = (ShellItem)node.Tag;
            List<TreeNode> children = new List<TreeNode>();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(item.Path);
                foreach (DirectoryInfo sub in SortedByName(dir.GetDirectories()))
                {
                    if (IsShown(sub) && !FolderNamesLeftOut.Exists(n => string.Equals(n, sub.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        children.Add(CreateNode(new ShellItem(sub.FullName, sub.Name, ShellItemType.Folder)));
                    }
                }
                if (ShowFiles)
                {
                    foreach (FileInfo file in SortedByName(dir.GetFiles()))
                    {
                        if (IsShown(file) && (FileFilter == null || FileFilter(file.Name)))
                        {
                            children.Add(CreateNode(new ShellItem(file.FullName, file.Name, ShellItemType.File)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A folder that cannot be read (no rights, drive gone) shows no children.
                OnPopulateFailed(item.Path, ex);
            }
            BeginUpdate();
            node.Nodes.Clear();
            node.Nodes.AddRange(children.ToArray());
            EndUpdate();
            OnPopulated(node);
        }

        /// <summary>
        /// Forgets a folder's children, so that they are read again at its next expansion.
        /// </summary>
        public void Unpopulate(TreeNode node)
        {
            node.Collapse();
            node.Nodes.Clear();
            TreeNode placeholder = new TreeNode(PopulatingText);
            placeholder.Name = PLACEHOLDER;
            node.Nodes.Add(placeholder);
        }

        /// <summary>
        /// Called after a node's children were read.
        /// </summary>
        protected virtual void OnPopulated(TreeNode node)
        {
        }

        protected virtual void OnPopulateFailed(string sPath, Exception ex)
        {
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            Populate(e.Node);
            base.OnBeforeExpand(e);
        }

        private TreeNode CreateNode(ShellItem item)
        {
            TreeNode node = new TreeNode(item.Text);
            node.Name = item.Path;
            node.Tag = item;
            if (item.Type != ShellItemType.File)
            {
                TreeNode placeholder = new TreeNode(PopulatingText);
                placeholder.Name = PLACEHOLDER;
                node.Nodes.Add(placeholder);
            }
            return node;
        }

        private bool IsDriveShown(DriveInfo drive)
        {
            switch (drive.DriveType)
            {
                case DriveType.Network:
                    if (!ShowNetwork || HiddenNodeType == HiddenNodeTypes.NetworkAndLocal)
                    {
                        return false;
                    }
                    break;
                case DriveType.Fixed:
                case DriveType.Removable:
                    break;
                case DriveType.CDRom:
                    if (!drive.IsReady)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            if (HiddenNodeType == HiddenNodeTypes.NetworkAndLocal)
            {
                string sName = drive.Name.TrimEnd('\\', '/');
                foreach (string sHidden in HiddenDrives)
                {
                    if (!string.IsNullOrEmpty(sHidden) && string.Equals(sHidden.TrimEnd('\\', '/'), sName, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool IsShown(FileSystemInfo info)
        {
            return ShowHiddenItems || (info.Attributes & FileAttributes.Hidden) == 0;
        }

        private static T[] SortedByName<T>(T[] items) where T : FileSystemInfo
        {
            Array.Sort(items, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            return items;
        }

        #endregion
    }
}
