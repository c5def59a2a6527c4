using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Dalvonia;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The files waiting to be backed up: the engine's queue as it last wrote it
    /// (Job/PendingFiles.xml, &lt;PendingFiles&gt;&lt;File path="..."/&gt;&lt;/PendingFiles&gt;), with
    /// their number; or, opened in BackupList's View_Scan_Result, the files the engine skipped
    /// (Job/FailedFiles.xml, of the same form). Refresh reads the list again; without the file the
    /// number is not available. Centred on the dashboard when it has one, else on the screen.
    /// </summary>
    public class PendingFiles : Form
    {
        private readonly Form _parent;
        private ViewMode _mode;

        public PendingFiles(Form parent)
        {
            _parent = parent;
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            colPath.Text = GHelper.GetResourceString("IDS_FILE_PATH", true);
            lnkRefresh.Text = GHelper.GetResourceString("REFRESH", true);
            btnDone.Text = GHelper.GetResourceString("DONE", true);
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>The queue file the engine writes (DumpPendingFiles), or the skipped files.</summary>
        private string PendingFilesPath
        {
            get { return Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, _mode == ViewMode.View_Scan_Result ? "FailedFiles.xml" : "PendingFiles.xml"); }
        }

        private void LoadPendingFiles()
        {
            lvFiles.BeginUpdate();
            lvFiles.Items.Clear();
            bool bRead = false;
            try
            {
                if (File.Exists(PendingFilesPath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(PendingFilesPath);
                    foreach (XmlElement file in doc.DocumentElement.SelectNodes("File"))
                        lvFiles.Items.Add(new ListViewItem(file.GetAttribute("path")));
                    bRead = true;
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed reading the pending files", ex);
            }
            lvFiles.EndUpdate();
            lblCount.Text = bRead ? string.Format(GHelper.GetResourceString(_mode == ViewMode.View_Scan_Result ? "IDS_FILES_COUNT" : "IDS_TRAY_PENDING_COUNT", true), lvFiles.Items.Count)
                                  : GHelper.GetResourceString("IDS_TRAY_PENDING_NA", true);
        }

        #region Calls of the older front

        public new void Layout()
        {
            PerformLayout();
        }

        public void Raise()
        {
            BringToFront();
            Activate();
        }

        public void CenterOnParent()
        {
            if (_parent == null || !_parent.Visible)
            {
                CentreOnScreen();
                return;
            }
            StartPosition = FormStartPosition.Manual;
            Location = new Point(_parent.Left + (_parent.Width - Width) / 2, _parent.Top + (_parent.Height - Height) / 2);
        }

        public void CentreOnScreen()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>Shows the list BackupList.SelectedMode names; the next opening shows the pending files unless told otherwise.</summary>
        public DialogResult ShowModal()
        {
            _mode = BackupList.SelectedMode;
            BackupList.SelectedMode = ViewMode.ModeInBackupCart;
            LoadPendingFiles();
            return _parent != null && _parent.Visible ? ShowDialog(_parent) : ShowDialog();
        }

        #endregion

        private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadPendingFiles();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        private void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.Light_Bk_Color);
            ForeColor = ThemeLoader.GetColor(ColorIds.Light_Fore_Color);
            lblCount.ForeColor = ForeColor;
            lvFiles.BackColor = BackColor;
            lvFiles.ForeColor = ForeColor;
            lnkRefresh.LinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
            ThemeLoader.ApplyConsoleButtonColors(btnDone);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblCount.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lvFiles.Font = new Font(fontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
            lnkRefresh.Font = new Font(fontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
            btnDone.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= OnThemeChanged;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCount = new System.Windows.Forms.Label();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.lnkRefresh = new System.Windows.Forms.LinkLabel();
            this.btnDone = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblCount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblCount.Location = new System.Drawing.Point(16, 14);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(442, 22);
            this.lblCount.TabIndex = 0;
            this.colPath.Width = 520;
            this.lvFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colPath });
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Location = new System.Drawing.Point(16, 42);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(542, 262);
            this.lvFiles.TabIndex = 1;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lnkRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lnkRefresh.Location = new System.Drawing.Point(462, 14);
            this.lnkRefresh.Name = "lnkRefresh";
            this.lnkRefresh.Size = new System.Drawing.Size(96, 22);
            this.lnkRefresh.TabIndex = 2;
            // Mono's LinkLabel draws an aligned text (right or middle) partly or wholly outside the link: there it keeps its default, top left.
            this.lnkRefresh.TextAlign = Type.GetType("Mono.Runtime") == null ? System.Drawing.ContentAlignment.MiddleRight : System.Drawing.ContentAlignment.TopLeft;
            this.lnkRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRefresh_LinkClicked);
            this.btnDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnDone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDone.FlatAppearance.BorderSize = 0;
            this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDone.Location = new System.Drawing.Point(428, 316);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(130, 36);
            this.btnDone.TabIndex = 3;
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            this.CancelButton = this.btnDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(574, 364);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.lnkRefresh);
            this.Controls.Add(this.btnDone);
            this.MinimizeBox = false;
            this.Name = "PendingFiles";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblCount;

        private ListView lvFiles;

        private ColumnHeader colPath;

        private LinkLabel lnkRefresh;

        private Button btnDone;
    }
}
