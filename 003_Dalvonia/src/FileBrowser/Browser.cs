using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dalvonia.FileBrowser
{
    /// <summary>
    /// Where the file browser starts. NONE starts at the computer's drives.
    /// </summary>
    public enum SpecialFolders
    {
        NONE
    }

    /// <summary>
    /// A tree of the computer's drives, folders and the files that pass the file filter, for
    /// picking one item (SelectedItem, SelectedPath).
    /// </summary>
    public class Browser : ShellTreeView
    {
        private readonly List<string> m_Extensions = new List<string>();
        private bool m_bEnableContextMenu;

        public Browser()
        {
            ShowFiles = true;
            FileFilter = IsFileShown;
        }

        #region Properties

        public SpecialFolders StartUpDirectory { get; set; }

        public bool BrowseHiddenItems
        {
            get { return ShowHiddenItems; }
            set { ShowHiddenItems = value; }
        }

        public bool EnableNetwork
        {
            get { return ShowNetwork; }
            set { ShowNetwork = value; }
        }

        /// <summary>
        /// The text a folder shows while its contents are read.
        /// </summary>
        public string PopulatingMessage
        {
            get { return PopulatingText; }
            set { PopulatingText = value; }
        }

        /// <summary>
        /// When set, a right click offers to read the clicked folder again.
        /// </summary>
        public bool EnableContextMenu
        {
            get { return m_bEnableContextMenu; }
            set
            {
                m_bEnableContextMenu = value;
                if (value && ContextMenuStrip == null)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.Items.Add("Refresh", null, (s, e) => RefreshNode(SelectedNode));
                }
                else if (!value)
                {
                    ContextMenuStrip = null;
                }
            }
        }

        public ShellItem SelectedItem
        {
            get { return SelectedNode == null ? null : SelectedNode.Tag as ShellItem; }
        }

        /// <summary>
        /// The path of the selected item, or an empty string when nothing is selected.
        /// </summary>
        public string SelectedPath
        {
            get { return SelectedItem == null ? string.Empty : SelectedItem.Path; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows only files with these extensions, given as one string ("pdf;jpg", ".pdf, .jpg"
        /// or "*.pdf|*.jpg"). An empty string shows every file. Takes effect at ResetTree.
        /// </summary>
        public void SetFileFilter(string sExtensions)
        {
            m_Extensions.Clear();
            if (string.IsNullOrEmpty(sExtensions))
            {
                return;
            }
            foreach (string sPart in sExtensions.Split(new char[] { ';', ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string sExt = sPart.Trim().TrimStart('*').TrimStart('.');
                if (sExt.Length > 0)
                {
                    m_Extensions.Add("." + sExt.ToLowerInvariant());
                }
            }
        }

        /// <summary>
        /// Builds the tree anew with the current settings.
        /// </summary>
        public void ResetTree()
        {
            LoadRoots();
        }

        public void ApplyTheme(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            LineColor = foreColor;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node, so the context menu acts on it.
            if (e.Button == MouseButtons.Right)
            {
                SelectedNode = e.Node;
            }
            base.OnNodeMouseClick(e);
        }

        private void RefreshNode(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            ShellItem item = (ShellItem)node.Tag;
            if (item.Type == ShellItemType.File)
            {
                return;
            }
            Unpopulate(node);
            node.Expand();
        }

        private bool IsFileShown(string sName)
        {
            return m_Extensions.Count == 0 || m_Extensions.Contains(Path.GetExtension(sName).ToLowerInvariant());
        }

        #endregion
    }
}
