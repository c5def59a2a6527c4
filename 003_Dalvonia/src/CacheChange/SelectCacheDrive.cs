/*
 * Shows local drives in a grid, lets the user pick one as the new location for the backup cache,
 * checks that choice and then hands the copy to CopyCache. The constructor builds layout, fonts,
 * localized text and theme colors, and Load shows the panel and calls LoadDrives. LoadDrives shows
 * the loading overlay, starts PopulateDrives on a worker thread and arms a 15-second timer that
 * aborts the worker if it is still running. PopulateDrives fills the shared _listedDrives
 * dictionary, keyed by Platform.ComputeHash of each root path, reorders it with SortDrives,
 * marshals UpdateDrivesList to the UI thread, measures the current cache size and returns the UI
 * to idle. Save finds the selected row's drive by the same hash, rechecks readiness, format, free
 * space and write access, then runs CopyCache and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using System.Threading;
using System.Globalization;
using DalvoniaSharedLib;

using ZetaLongPaths;

using Dalvonia.CommonTypes;
using Platforms;

namespace Dalvonia.CacheChange
{
    public partial class SelectCacheDrive : Form
    {
        /// <summary>
        /// Keyed by Platform.ComputeHash of RootDirectory.FullName; btnDriveSave_Click hashes the
        /// grid's first column, which holds that same string, to find the DriveInfo again. The grid
        /// shows rows in this dictionary's enumeration order after SortDrives.
        /// </summary>
        Dictionary<ulong, DriveInfo> _listedDrives = null;  //Sorted Drives with hash key
        private readonly Settings _settings = Settings.GetInstance();

        /// <summary>
        /// Marshaling delegates, each created on its first cross-thread call and reused afterwards.
        /// </summary>
        private SetDrivesLoadingDelegate _delSetLodingState = null;
        private SetDrivesIdleDelegate _delSetIdleState = null;


        /// <summary>
        /// Created lazily by the first LoadDrives; System.Timers.Timer raises Elapsed on a
        /// thread-pool thread, which is why SetIdleState has an Invoke path.
        /// </summary>
        private System.Timers.Timer _ScanAbortTimer = null;
        Thread _populateDrivesThread = null;

        /// <summary>
        /// Size in bytes of the current cache's parent folder, set at the end of each scan; Save
        /// refuses a drive whose free space is below it. It stays 0 until a scan gets that far, so
        /// that check passes before then.
        /// </summary>
        private long _CurrentCacheSize = 0;

        private UpdateDrivesListDelegate _delUpdateDrives = null;

        public SelectCacheDrive()
        {
            // InitializeComponent must run first because every later step touches designer
            // controls.
            this.InitializeComponent();
            this.InitFormFonts();
            // InitForm sizes the form from pnlSelectDrive's designer size, after which
            // SetPanelSizeAndDefProps stretches the panel over the client area and
            // InitSelectDrivesPage centers the loader within it.
            InitForm();
            SetPanelSizeAndDefProps(this.pnlSelectDrive, true, true);
            this.InitSelectDrivesPage();
            LoadColors();
            _listedDrives = new Dictionary<ulong, DriveInfo>();

            // The last argument is 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this,
                    Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor),
                    Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor),
                    Policy.IsLightTheme() ? 0 : 1);

            this.StartPosition = FormStartPosition.CenterParent;
            // The Dispose override removes this handler again.
            Dalvonia.Theme.ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// Recolors all controls generically first, then LoadColors sets the controls that need
        /// specific color ids, so its values win over the generic pass.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this,
                    Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor),
                    Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor),
                    Policy.IsLightTheme() ? 0 : 1);
            Dalvonia.Theme.ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        private void LoadColors()
        {
            this.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor);
            this.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            pnlSelectDrive.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor);
            pnlSelectDrive.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            panel3.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor);
            panel3.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            lblDrivesLoader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor);
            lblDrivesLoader.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            pnlHeader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HeaderBackground);
            lblTitleSelectDrive.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DlgHeaderTitle);
            pnlDrivesLoader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PnlLoadingBackColor);
            pnlFooter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);
            btnCancel.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonOver);
            btnCancel.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);
            btnCancel.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DlgButtonForeColor);
            btnDriveSave.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonOver);
            btnDriveSave.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);
            btnDriveSave.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DlgButtonForeColor);

            dgDrives.BackgroundColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgBackgroundColor);
            dgDrives.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgForeColor);

            dgDrives.ColumnHeadersDefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgHeaderBackground);
            dgDrives.ColumnHeadersDefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgHeaderForeColor);
            dgDrives.DefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgBackgroundColor);
            dgDrives.DefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DgForeColor);
            // Reloaded on every theme change as well as at startup.
            ImgDrivesLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
        }

        #region INITIALISE_FORM
        /// <summary>
        /// Replaces the designer's pixel-unit fonts with point-unit fonts in the configured font
        /// family.
        /// </summary>
        private void InitFormFonts()
        {
            string sFontName = GHelper.GetFont();

            this.pnlSelectDrive.Font = new System.Drawing.Font(sFontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lnkRefreshDrives.Font = new System.Drawing.Font(sFontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnDriveSave.Font = new System.Drawing.Font(sFontName, 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

            this.lblTitleSelectDrive.Font = new System.Drawing.Font(sFontName, 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblDrivesLoader.Font = new System.Drawing.Font(sFontName, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

            // Column headers use 8 pt and wrap; the header height mode set below lets wrapped
            // header text get a taller header row.
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(sFontName, 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgDrives.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;

            this.dgDrives.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        /// <summary>
        /// Sets the outer size to the panel's size, then adds the border and caption overhead so
        /// the client area ends up the panel's size. Example: panel 600x420, Width set to 600 gives
        /// a client width of 584, so the difference is 16 and Width becomes 616.
        /// </summary>
        private void InitForm()
        {
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            this.ShowInTaskbar = true;
            this.Text = GHelper.GetResourceString("APP_TITLE", true);

            this.Width = pnlSelectDrive.Width;
            this.Height = pnlSelectDrive.Height;

            int iHeightDiff = this.Height - this.ClientRectangle.Height;
            int iWidthDiff = this.Width - this.ClientRectangle.Width;
            this.Width += iWidthDiff;
            this.Height += iHeightDiff;
        }

       
        /// <summary>
        /// Returns on null. With the defaults the panel fills the client area, sits at the client
        /// origin and is made visible.
        /// </summary>
        private void SetPanelSizeAndDefProps(Panel panel, bool bSetVisibility=true, bool bVisible = true, bool bSetLocation = true)
        {
            if (panel == null) return;

            Size sz = this.ClientSize;

            panel.Size = sz;
            panel.AutoSize = false;

            if (bSetLocation)
                panel.Location = this.ClientRectangle.Location;
            if (bSetVisibility)
                panel.Visible = bVisible;
        }
        #endregion


        /// <summary>
        /// Owner-drawn tooltip: a filled background, a one-pixel border drawn one pixel inside the
        /// right and bottom edges so it stays within bounds, and text padded by 3 px horizontally
        /// and 2 px vertically.
        /// </summary>
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTip1BackColor)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTip1BorderColor)), new System.Drawing.Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new System.Drawing.Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTip1ForeColor), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTip1BackColor), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        private void InitSelectDrivesPage()
        {
            this.lblTitleSelectDrive.Text = GHelper.GetResourceString("IDS_CACHE_DRIVE_TITLE", true);
            this.lblSelectDrive.Text = GHelper.GetResourceString("IDS_CACHE_DRIVE_INFO", true);
            this.lblLearn.Text = GHelper.GetResourceString("IDS_CACHE_DRIVE_RECOMMEND", true);
            this.lblDrives.Text = GHelper.GetResourceString("IDS_CES_AVAILABLE_DRIVES_HEADER", true);
			this.Filter.HeaderText = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_NAME_HEAD", true);
			this.FileSystem.HeaderText = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_FILESYS_HEAD", true);
			this.FreeSpace.HeaderText = GHelper.GetResourceString("IDS_CES_DRIVES_LIST_SPACE_HEAD", true);
            this.lnkRefreshDrives.Text = GHelper.GetResourceString("REFRESH", true);
            this.lblDrivesLoader.Text = GHelper.GetResourceString("IDS_CES_LOADER_DETECTING_DRIVES", true);

            toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            toolTip1.SetToolTip(btnDriveSave, GHelper.GetResourceString("SAVE", true));
            toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("ID_LATER", true));

            ImgDrivesLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);

            btnDriveSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this); 

            // Centers the loader on the panel; with a 600x420 panel and the 200x150 loader, Left
            // is 300 - 100 = 200 and Top is 210 - 75 = 135.
            pnlDrivesLoader.Left = (this.pnlSelectDrive.Width / 2) - (this.pnlDrivesLoader.Width / 2);
            pnlDrivesLoader.Top = (this.pnlSelectDrive.Height / 2) - (this.pnlDrivesLoader.Height / 2);
            pnlDrivesLoader.Visible = false;
            // Hidden here; SelectCacheDrive_Load makes the panel visible again.
            pnlSelectDrive.Visible = false;
        }

        private delegate void SetDrivesLoadingDelegate();
        /// <summary>
        /// Can be called from any thread; off the UI thread it re-invokes itself there through the
        /// cached delegate, and Invoke blocks until that finishes.
        /// </summary>
        private void SetLoadingState()
        {
            if (this.InvokeRequired)
            {
                if (this._delSetLodingState == null)
                    this._delSetLodingState = new SetDrivesLoadingDelegate(this.SetLoadingState);
                this.Invoke(this._delSetLodingState, null);
            }
            else
            {
                pnlDrivesLoader.Visible = true;
                // The loader overlaps the grid, so it must be brought to the front to be seen; the
                // grid and Save are disabled so nothing is chosen while the list is rebuilt.
                pnlDrivesLoader.BringToFront();
                dgDrives.Enabled = false;
                btnDriveSave.Enabled = false;
                btnDriveSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this); 
            }
        }

        private delegate void SetDrivesIdleDelegate();
        /// <summary>
        /// Counterpart of SetLoadingState, reached from the worker at the end of a scan and from
        /// the timer thread on timeout.
        /// </summary>
        private void SetIdleState()
        {
            if (this.InvokeRequired)
            {
                if (this._delSetIdleState == null)
                    this._delSetIdleState = new SetDrivesIdleDelegate(this.SetIdleState);
                this.Invoke(this._delSetIdleState, null);
            }
            else
            {
                pnlDrivesLoader.Visible = false;
                dgDrives.Enabled = true;
                btnDriveSave.Enabled = true;
                btnDriveSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this); 
            }
        }

        private void _ScanAbortTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first so the timer acts once per LoadDrives call; it then aborts a
            // still-running worker and restores the idle UI.
            _ScanAbortTimer.Stop();
            if (_populateDrivesThread != null)
            {
                 if (_populateDrivesThread.IsAlive)
                     _populateDrivesThread.Abort();
            }
               
            SetIdleState();
        }

        /// <summary>
        /// If a scan is already running no second worker is started, but the timer is still
        /// restarted, so the 15-second limit counts from the latest call.
        /// </summary>
        private void LoadDrives()
        {
            if (this._ScanAbortTimer == null)
            {
                this._ScanAbortTimer = new System.Timers.Timer();
                this._ScanAbortTimer.Elapsed += _ScanAbortTimer_Elapsed;
                this._ScanAbortTimer.Interval = 15000; //Kill it after 15 seconds if not finsihed
            }

            SetLoadingState();

            if (_populateDrivesThread == null)
            {
                _populateDrivesThread = new Thread(PopulateDrives);
                _populateDrivesThread.Start();
            }
            else
            {
                if (!_populateDrivesThread.IsAlive)
                {
                    _populateDrivesThread = new Thread(PopulateDrives);
                    _populateDrivesThread.Start();
                }
            }

            // Stop followed by Start resets the countdown.
            _ScanAbortTimer.Stop();
            _ScanAbortTimer.Start();
        }

        private void PopulateDrives()
        {
            try
            {
                 // The worker runs under the invariant culture, which the empty culture name
                 // selects.
                 Thread.CurrentThread.CurrentCulture = new CultureInfo("");
                // The shared dictionary is cleared and refilled; assignment by indexer makes a
                // repeated key overwrite instead of throwing.
                _listedDrives.Clear();


                ulong hashKey;

                foreach (DriveInfo drive in LocalDrivesDetection.GetLocalDrives())
                {
                    hashKey = Platform.ComputeHash(drive.RootDirectory.FullName);
                    _listedDrives[hashKey] = drive;
                }

                // Replaced by a new dictionary built in sorted order, then shown on the UI thread.
                _listedDrives = SortDrives();
                UpdateDrivesList();

                string baseCachePath = _settings._DalvoniaPaths.BackupCacheDirectory;
                // The folder measured is the parent of the backup cache directory after
                // PathHelper.RemoveBS; for a cache path D:\A\B that is D:\A.
                string dalvoniaCacheDir = ZlpPathHelper.GetParentPath(DalvoniaSharedLib.PathHelper.RemoveBS(baseCachePath)).ToString();

                _CurrentCacheSize = GHelper.GetDirectorySize(dalvoniaCacheDir, true);
            }
            catch (Exception ex)
            {
                // Any failure is logged and execution falls through to SetIdleState, so the
                // overlay is still removed.
                CoreStaticMembers.ologger.LogException("Failed to populate drives");
                CoreStaticMembers.ologger.LogException("Exception: ", ex);
            }

            // The form may be closed while the scan runs; Invoke then throws
            // ObjectDisposedException or InvalidOperationException, and both are ignored.
            try
            {
                SetIdleState();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }

        }

        private delegate void UpdateDrivesListDelegate();
        /// <summary>
        /// Rebuilds the grid from _listedDrives on the UI thread, re-invoking itself there when
        /// needed.
        /// </summary>
        private void UpdateDrivesList()
        {
            if (this.InvokeRequired)
            {
                if (this._delUpdateDrives == null)
                    this._delUpdateDrives = new UpdateDrivesListDelegate(this.UpdateDrivesList);
                this.Invoke(this._delUpdateDrives, null);
            }
            else
            {
                dgDrives.Rows.Clear();
                // Same 2 GB threshold that Save enforces; nGB is a field initializer, so it is set
                // before the constructor runs.
                long lNeededSpace = 2 * nGB;

                foreach (var drive in _listedDrives)
                {
                    string[] row = new string[3];
                    row[0] = drive.Value.RootDirectory.FullName;
                    row[1] = drive.Value.DriveFormat;
                    string size = GHelper.SizeFormat((ulong)drive.Value.AvailableFreeSpace);
                    row[2] = size;
                    dgDrives.Rows.Add(row);

                    // Rows that Save would reject are greyed with an orange selection but remain
                    // selectable. A non-NTFS drive, or an NTFS drive with exactly 2 GB
                    // (2,147,483,648 bytes) free, is marked.
                    if (drive.Value.DriveFormat != "NTFS" || drive.Value.AvailableFreeSpace <= lNeededSpace)
                    {
                        
                        // The row just added is the last one, so Count - 1 addresses it.
                        foreach (DataGridViewCell cell in dgDrives.Rows[dgDrives.Rows.Count-1].Cells)
                        {
                            cell.Style = new DataGridViewCellStyle() {
                                ForeColor = Color.Gray,
                                SelectionBackColor = Color.FromArgb(249, 180, 57),
                                SelectionForeColor = Color.Black
                            };

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Orders NTFS drives before the others, then by more free space first, then by
        /// case-insensitive root path. Example: C: NTFS 50 GB, D: FAT32 100 GB, E: NTFS 80 GB sort
        /// as E:, C:, D:.
        /// </summary>
        public Dictionary<ulong, DriveInfo> SortDrives()
        {
            List<KeyValuePair<ulong, DriveInfo>> ezList = new List<KeyValuePair<ulong, DriveInfo>>(_listedDrives);

            ezList.Sort((X, Y) =>
            {
                if (X.Value.DriveFormat == "NTFS" && Y.Value.DriveFormat != "NTFS")
                    return -1;
                else if (X.Value.DriveFormat != "NTFS" && Y.Value.DriveFormat == "NTFS")
                    return +1;
                else if (X.Value.AvailableFreeSpace > Y.Value.AvailableFreeSpace)
                    return -1;
                else if (X.Value.AvailableFreeSpace < Y.Value.AvailableFreeSpace)
                    return 1;
                else
                    return string.Compare(X.Value.RootDirectory.FullName, Y.Value.RootDirectory.FullName, true);
            });

            // Keys come from a dictionary, so they are unique and Add cannot throw on duplicates.
            Dictionary<ulong, DriveInfo> drivesToAdd = new Dictionary<ulong, DriveInfo>();
            foreach (var item in ezList)
            {
                drivesToAdd.Add(item.Key, item.Value);
            }

            return drivesToAdd;
        }

        private void lnkRefreshDrives_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadDrives();
        }

        private void SelectCacheDrive_Load(object sender, EventArgs e)
        {
            // Shows the panel and repaints at once so the dialog is drawn before the loading
            // overlay appears.
            pnlSelectDrive.Visible = true;
            pnlSelectDrive.Enabled = true;
            this.Refresh();

            LoadDrives();

            // Applied again here, once the window handle exists.
            FormBorderHelper.ApplyTheme(this,
                Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackgroundColor),
                Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor),
                Policy.IsLightTheme() ? 0 : 1);

        }

        /// <summary>
        /// One gibibyte in bytes; the long literal keeps the product from overflowing int.
        /// </summary>
        private long nGB = 1024L * 1024 * 1024;
        /// <summary>
        /// A chain of checks that each warns or returns early; only a drive passing all of them
        /// reaches the confirmation and the copy.
        /// </summary>
        private void btnDriveSave_Click(object sender, EventArgs e)
        {
            if (dgDrives.SelectedRows.Count <= 0)
                return;

            // MultiSelect is off, so at most one row is selected.
            DataGridViewRow row = dgDrives.SelectedRows[0];

            if (row == null) return;

            string newDrive = (string)row.Cells[0].Value;

            if (string.IsNullOrEmpty(newDrive)) return;

            // Same hash as the keys built in PopulateDrives.
            ulong drivehash = Platform.ComputeHash(newDrive);

            if (!_listedDrives.ContainsKey(drivehash)) return;

            DriveInfo drive;
            _listedDrives.TryGetValue(drivehash, out drive);

            if (drive == null) return;

            // Rechecks against a fresh system drive list; a drive that is no longer ready triggers
            // a rescan and the save is abandoned.
            DriveInfo[] allSystemDrives = DriveInfo.GetDrives();
            foreach (DriveInfo sysDrive in allSystemDrives)
            {
                if (sysDrive.RootDirectory.FullName == drive.RootDirectory.FullName)
                {
                    if (!sysDrive.IsReady)
                    {
                        LoadDrives();
                        return; //drive is ejected menwhile
                    }
                }
            }

            // Only the first character, the drive letter, is compared, case-insensitively; C:\x
            // and c:\ count as the same drive.
            string currentCacheDrive = _settings._DalvoniaPaths.BackupCacheDirectory[0].ToString();
            string selectedCacheDrive = drive.RootDirectory.FullName[0].ToString();

            if (string.Compare(currentCacheDrive, selectedCacheDrive, true) == 0)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("IDS_CACHE_DRIVE_SAME", true), this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (drive.DriveFormat != "NTFS")
            {
                GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_DRIVE_NOT_NTFS", true), drive.DriveFormat), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }



            long lNeededSpace = 2 * nGB;
            // Free space must be above 2 GB and not less than the current cache size; 3 GB free
            // with a 4 GB cache fails the second check.
            if (drive.AvailableFreeSpace <= lNeededSpace)
            {
                GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_SPACE_LOW", true), drive.DriveFormat), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (_CurrentCacheSize > drive.AvailableFreeSpace)
            {
                GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_SPACE_LOW", true), drive.DriveFormat), this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Finds whether the chosen drive holds the ApplicationData folder, again comparing
            // first characters only; in that case the cache goes to DataFolderPath and no hidden
            // folder is made on the drive root.
            string systemDriveRoot = ZlpPathHelper.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            string systemDriveName = systemDriveRoot + Path.DirectorySeparatorChar;
            bool bCachedInAppdata = false;
            if (systemDriveName != null)
                bCachedInAppdata = (string.Compare(systemDriveName[0].ToString(), drive.RootDirectory.FullName[0].ToString(), true) == 0);

            // The inner Format fills in the root path, then the outer one applies DriveFormat; No
            // is the default button and cancels the save.
            if (GHelper.GMessageBox(string.Format(string.Format(GHelper.GetResourceString("IDS_CONFIRM_CACHE_DRIVE", true),
                        drive.RootDirectory.FullName), drive.DriveFormat), this.Text,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;



            // The hidden folder and its readme are created only when the folder is absent and the
            // drive is not the ApplicationData drive; failures are logged and the access check
            // below decides.
            string driveCacheDir = ZlpPathHelper.Combine(drive.RootDirectory.FullName, Settings.GetInstance().DalvoniaCacheDirName);

            try
            {
            if (!ZlpIOHelper.DirectoryExists(driveCacheDir))
            {
                if (bCachedInAppdata == false)
                {
                    ZlpIOHelper.CreateDirectory(driveCacheDir);
                    ZlpDirectoryInfo dalvoniaCacheDirInfo = new ZlpDirectoryInfo(driveCacheDir);
                    dalvoniaCacheDirInfo.Attributes |= ZetaLongPaths.Native.FileAttributes.Hidden;

                    ZlpIOHelper.WriteAllText(ZlpPathHelper.Combine(dalvoniaCacheDirInfo.FullName, GHelper.GetResourceString("IDS_README_FILE", true)),
                   GHelper.GetResourceString("IDS_DALVONIA_CACHE_INFO", true));
                }

            }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception: ", ex);
            }

            string cacheDir = (bCachedInAppdata) ? _settings._DalvoniaPaths.DataFolderPath : ZlpPathHelper.Combine(driveCacheDir, Environment.UserName);

            CoreStaticMembers.ologger.LogToFile("Validating directory: " + cacheDir);
            try
            {
                // Creating the folder probes write rights; the DirectoryExists check that follows
                // is the actual test.
                ZlpIOHelper.CreateDirectory(cacheDir); //To check whehter user has enough rights to the drive;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception: ", ex);
            }

            if (!ZlpIOHelper.DirectoryExists(cacheDir))
            {
                GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_DRIVE_NOT_ACCESSIBLE", true), drive.DriveFormat), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // Runs the copy in a modal dialog; the value of GetResult is not used and the form
            // closes whatever the outcome.
            CopyCache copycache = new CopyCache(cacheDir);
            copycache.ShowDialog();
            copycache.GetResult();

            this.Close();
        }

         private void btnCancel_Click(object sender, EventArgs e)
         {
             // A running scan is aborted and joined before the form closes, so the worker does not
             // outlive it.
             if (_populateDrivesThread != null)
             {
                 if (_populateDrivesThread.IsAlive)
                 {
                     _populateDrivesThread.Abort();
                     _populateDrivesThread.Join();
                 }
             }

             this.Close();
         }
    }
}
