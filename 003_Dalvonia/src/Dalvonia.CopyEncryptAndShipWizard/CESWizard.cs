using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.CopyEncryptAndShipWizard
{
    /// <summary>
    /// Sets up copy-encrypt-and-ship: lists the drives that are ready (name, file system, free
    /// space) and saves the one the user picks as the CES drive (enabled and configured) in the
    /// settings. RefreshState reads the drives and the saved choice again while it is open.
    /// </summary>
    public class CESWizard : Form
    {
        public CESWizard()
        {
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            lblTitle.Text = GHelper.GetResourceString("IDS_CES_AVAILABLE_DRIVES_HEADER", true);
            colName.Text = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_NAME_HEAD", true);
            colFileSystem.Text = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_FILESYS_HEAD", true);
            colSpace.Text = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_SPACE_HEAD", true);
            btnStart.Text = GHelper.GetResourceString("BTN_NEXT", true);
            btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
            RefreshState();
        }

        /// <summary>Lists the ready drives again and selects the saved CES drive.</summary>
        public void RefreshState()
        {
            lblStatus.Text = GHelper.GetResourceString("IDS_CES_LOADER_DETECTING_DRIVES", true);
            Settings settings = Settings.GetInstance();
            settings.LoadCESSettings();
            string sSaved = settings._DalvoniaCESConfig.CESDrive;
            lvDrives.BeginUpdate();
            lvDrives.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (!drive.IsReady)
                    continue;
                ListViewItem item = new ListViewItem(new[] { drive.Name, drive.DriveFormat, GHelper.SizeFormat(drive.AvailableFreeSpace) });
                item.Tag = drive.Name;
                item.Selected = settings._DalvoniaCESConfig.CESConfigured && string.Equals(drive.Name, sSaved, StringComparison.OrdinalIgnoreCase);
                lvDrives.Items.Add(item);
            }
            lvDrives.EndUpdate();
            lblStatus.Text = string.Empty;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (lvDrives.SelectedItems.Count == 0)
            {
                lblStatus.Text = GHelper.GetResourceString("SELECT", true);
                return;
            }
            Settings settings = Settings.GetInstance();
            settings._DalvoniaCESConfig.CESDrive = (string)lvDrives.SelectedItems[0].Tag;
            settings._DalvoniaCESConfig.CESEnabled = true;
            settings._DalvoniaCESConfig.CESConfigured = true;
            settings.SaveCESSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            lblTitle.ForeColor = ForeColor;
            lblStatus.ForeColor = ForeColor;
            lvDrives.BackColor = BackColor;
            lvDrives.ForeColor = ForeColor;
            ThemeLoader.ApplyConsoleButtonColors(btnStart, btnCancel);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblTitle.Font = new Font(fontFamily, 12, FontStyle.Regular, GraphicsUnit.Point);
            lblStatus.Font = new Font(fontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
            lvDrives.Font = new Font(fontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
            btnStart.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvDrives = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colFileSystem = new System.Windows.Forms.ColumnHeader();
            this.colSpace = new System.Windows.Forms.ColumnHeader();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(20, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(440, 24);
            this.lblTitle.TabIndex = 0;
            this.colName.Width = 180;
            this.colFileSystem.Width = 110;
            this.colSpace.Width = 130;
            this.lvDrives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colName, this.colFileSystem, this.colSpace });
            this.lvDrives.FullRowSelect = true;
            this.lvDrives.HideSelection = false;
            this.lvDrives.Location = new System.Drawing.Point(20, 48);
            this.lvDrives.MultiSelect = false;
            this.lvDrives.Name = "lvDrives";
            this.lvDrives.Size = new System.Drawing.Size(440, 180);
            this.lvDrives.TabIndex = 1;
            this.lvDrives.View = System.Windows.Forms.View.Details;
            this.lblStatus.Location = new System.Drawing.Point(20, 234);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(440, 20);
            this.lblStatus.TabIndex = 2;
            foreach (System.Windows.Forms.Button button in new[] { this.btnStart, this.btnCancel })
            {
                button.Cursor = System.Windows.Forms.Cursors.Hand;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.Size = new System.Drawing.Size(130, 36);
                button.UseVisualStyleBackColor = false;
            }
            this.btnStart.Location = new System.Drawing.Point(194, 262);
            this.btnStart.Name = "btnStart";
            this.btnStart.TabIndex = 3;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnCancel.Location = new System.Drawing.Point(330, 262);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 314);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvDrives);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CESWizard";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblTitle;

        private ListView lvDrives;

        private ColumnHeader colName;

        private ColumnHeader colFileSystem;

        private ColumnHeader colSpace;

        private Label lblStatus;

        private Button btnStart;

        private Button btnCancel;
    }
}
