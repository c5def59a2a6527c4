/*
 * Shows the configured block-level file paths in a grid, lets the user add a path (typed or picked
 * with Browse) or remove selected rows, and writes the list back to the settings on Done.
 * _ListOfFiles is kept in step with the grid rows by the add and remove handlers, and Done saves
 * that list as the configuration. If the saved set differs from the old one, a worker thread
 * aborts and restarts the file and SQL backups, then closes the form on the UI thread. Theme
 * colours are applied at construction and again whenever ThemeLoader raises ThemeChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZetaLongPaths;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public partial class BlockLevelFiles : Form
    {
        Settings _settingsObj = Settings.GetInstance();
        /// <summary>
        /// Pending list of paths. It mirrors the grid rows one for one and becomes the
        /// configuration list object itself when Done is pressed.
        /// </summary>
        List<string> _ListOfFiles = new List<string>();
        string _editFitlerGUID = string.Empty;
        /// <summary>
        /// Replaces the designer fonts with the font from GHelper, loads localized texts and
        /// images, applies the theme, then fills the grid from the settings. Remove starts disabled
        /// because nothing is selected yet.
        /// </summary>
        public BlockLevelFiles()
        {
            InitializeComponent();
            string fontFamily = GHelper.GetFont();
            ShowInTaskbar = false;
            btnDone.Font = new System.Drawing.Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblBlockLevelFiles.Font = new System.Drawing.Font(fontFamily, 16f);
            lblFile.Font = new System.Drawing.Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnDelete.Font = new System.Drawing.Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnAdd.Font = new System.Drawing.Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            gvBLFiles.Font = new System.Drawing.Font(fontFamily, 8, FontStyle.Regular, GraphicsUnit.Point);
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            this.Text = GHelper.GetResourceString("APP_TITLE", true);
            lblBlockLevelFiles.Text = GHelper.GetResourceString("BLOCK_LEVEL_FILES", true);
            lblFile.Text = GHelper.GetResourceString("IDS_FILE_PATH", true);
            btnBrowseFile.Text = GHelper.GetResourceString("ALL_SEL", true);
            btnAdd.Text = GHelper.GetResourceString("ADD_BUTTON", true);
            btnDelete.Text = GHelper.GetResourceString("REMOVE", true);
            btnDone.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            gvBLFiles.Columns[0].HeaderText = GHelper.GetResourceString("FILES", true);
            gvBLFiles.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            btnDelete.Enabled = false;
            // OwnerDraw must be on for the Draw handler to be raised, so the tooltips are painted
            // with theme colours.
            toolTip.OwnerDraw = true;
            this.toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);
            toolTip.SetToolTip(btnDone, GHelper.GetResourceString("SAVE", true));
            toolTip.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));
            btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_INACTIVE_BACK_COLOR);
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.CLIENT_BACK_COLOR), ThemeLoader.GetColor(ColorIds.CLIENT_TEXT), Policy.IsLightTheme() ? 0 : 1);
            // LoadColors paints Remove with the normal button colour, overwriting the inactive
            // colour set just above. The Shown handler hooked in LoadFilters sets it back.
            LoadColors();
            LoadFilters();
            // ThemeChanged is a static event, so its handler keeps this form reachable until it is
            // removed. Detaching it on Disposed lets a closed form be collected.
            ThemeLoader.ThemeChanged += OnThemeChanged;
            this.Disposed += (s, e) => ThemeLoader.ThemeChanged -= OnThemeChanged;
        }

        /// <summary>
        /// Reapplies the border theme, the generic control colours and then this form's own
        /// colours. LoadColors comes last so its specific colours win over the generic ones.
        /// </summary>
        void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.CLIENT_BACK_COLOR), ThemeLoader.GetColor(ColorIds.CLIENT_TEXT), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// Draws the tooltip in three layers: background, a one-pixel border and word-wrapped text.
        /// Width and height are reduced by 1 so the right and bottom border lines fall inside the
        /// bounds. The text box is inset by 3 px horizontally and 2 px vertically; bounds of 100x20
        /// give a text area of 94x16.
        /// </summary>
        private void toolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.TOOLTIP_BACK_COLOR)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.TOOLTIP_BORDER_COLOR)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), ThemeLoader.GetColor(ColorIds.TOOLTIP_FORE_COLOR), ThemeLoader.GetColor(ColorIds.TOOLTIP_BACK_COLOR), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Sets every themed colour on the form. It is called from the constructor and from
        /// OnThemeChanged, so a colour set only elsewhere is not refreshed when the theme changes.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.CLIENT_BACK_COLOR);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.CLIENT_TEXT);
            lblFile.BackColor = ThemeLoader.GetColor(ColorIds.CLIENT_BACK_COLOR);
            lblFile.ForeColor = ThemeLoader.GetColor(ColorIds.CLIENT_TEXT);
            txtFile.BackColor = ThemeLoader.GetColor(ColorIds.DROPDOWN_BACK_COLOR);
            txtFile.ForeColor = ThemeLoader.GetColor(ColorIds.DROPDOWN_TEXT);
            gvBLFiles.BackgroundColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_BACK_COLOR);
            gvBLFiles.ForeColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_TEXT);
            gvBLFiles.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_HEADER_BACK);
            gvBLFiles.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_HEADER_TEXT);
            gvBLFiles.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_BACK_COLOR);
            gvBLFiles.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_TEXT);
            gvBLFiles.BackgroundColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_BACK_COLOR);
            gvBLFiles.ForeColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_TEXT);
            gvBLFiles.RowsDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_HEADER_BACK);
            gvBLFiles.RowsDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.LISTVIEW_HEADER_TEXT);
            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.SETMYFILES_USERPROFILE_HEADER_BACK);
            lblBlockLevelFiles.ForeColor = ThemeLoader.GetColor(ColorIds.SETMYFILES_USERPROFILE_HEADING_TEXT);

            #region Button Colors

            btnBrowseFile.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_BACK_COLOR);
            btnBrowseFile.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_TEXT_COLOR);
            btnBrowseFile.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_HOVER_BACK_COLOR);
            btnBrowseFile.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_PRESSED_BACK_COLOR);

            btnAdd.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_BACK_COLOR);
            btnAdd.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_TEXT_COLOR);
            btnAdd.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_HOVER_BACK_COLOR);
            btnAdd.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_PRESSED_BACK_COLOR);

            btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_BACK_COLOR);
            btnDelete.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_TEXT_COLOR);
            btnDelete.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_HOVER_BACK_COLOR);
            btnDelete.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_PRESSED_BACK_COLOR);

            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.MAINFORM_HEADER_BACK);
            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.LABEL_OUTOFTOUCH_TEXT);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_DISABLED_BACK_COLOR);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.MAINFORM_HEADER_BACK);
            btnDone.ForeColor = ThemeLoader.GetColor(ColorIds.LABEL_OUTOFTOUCH_TEXT);
            btnDone.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_DISABLED_BACK_COLOR);
            btnDone.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.MAINFORM_HEADER_BACK);

            #endregion
        }

        /// <summary>
        /// Rebuilds the grid and _ListOfFiles from the configured list, adding each path to both in
        /// the same order. If enumerating throws, the exception is swallowed, rows already added
        /// stay, and the Shown handler is not hooked.
        /// </summary>
        public void LoadFilters()
        {
            gvBLFiles.Rows.Clear();
            _ListOfFiles.Clear();
            try
            {
                foreach (string file in _settingsObj._Configurations.BlockLevelFiles)
                {
                    string[] row1 = new string[] { file };
                    gvBLFiles.Rows.Add(row1);
                    _ListOfFiles.Add(file);
                }
                // Added rows can come up selected when the form first appears, so the Shown
                // handler clears the selection then.
                this.Shown += BlockLevelFiles_Shown;
            }
            catch { }
        }

        /// <summary>
        /// Clears the selection after the form is displayed and resets Remove to disabled with the
        /// inactive colour, undoing the normal colour LoadColors gave it.
        /// </summary>
        void BlockLevelFiles_Shown(object sender, EventArgs e)
        {
            gvBLFiles.ClearSelection();
            btnDelete.Enabled = false;
            btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_INACTIVE_BACK_COLOR);
        }
        /// <summary>
        /// Enables Remove only while at least one row is selected. The colour is switched as well
        /// because the flat button does not change its own look when disabled.
        /// </summary>
        private void gvBLFiles_SelectionChanged(object sender, EventArgs e)
        {
            if (gvBLFiles.SelectedRows.Count > 0)
            {
                btnDelete.Enabled = true;
                btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_BACK_COLOR);
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_INACTIVE_BACK_COLOR);
            }
        }

        /// <summary>
        /// Browse only fills the path text box; the user must still press Add to put the path in
        /// the list. The path is expanded to its long form and the long-path prefix is trimmed
        /// before display. Setting the start folder is wrapped so a failure there does not stop the
        /// dialog from opening.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            var openFileDialog = new CommonOpenFileDialog();
            try
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.IsFolderPicker = false;
            }
            catch { }
            if (openFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("AddFile, openFileDialog.FileName : " + openFileDialog.FileName);
                string filePath = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(openFileDialog.FileName));
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("AddFile, TrimLongPathSymbol, filePath : " + filePath);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("AddFile, PathHelper.GetWindowsPhysicalPath, filePath : " + DalvoniaSharedLib.PathHelper.GetWindowsPhysicalPath(openFileDialog.FileName, null));
                txtFile.Text = filePath;
            }
        }

        /// <summary>
        /// Saves the pending list, then compares the old and new sets with Except in both
        /// directions. Old {a,b} and new {b,c} give {a} and {c}, so a backup restart follows. Old
        /// {a,b} and new {b,a} give two empty results, and the form just closes. A change in order
        /// or in duplicates alone does not trigger a restart.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            // Keeps a reference to the previous list object; the assignment below replaces it in
            // the configuration, so this list still holds the old entries for the comparison.
            var oldBLFiles = _settingsObj._Configurations.BlockLevelFiles;
            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Save Block Level Files Count: " + _ListOfFiles.Count);
            _settingsObj._Configurations.BlockLevelFiles = _ListOfFiles;
            _settingsObj.SaveConfig();

            var itemsToAdd = oldBLFiles.Except(_settingsObj._Configurations.BlockLevelFiles);
            var itemsToRemove = _settingsObj._Configurations.BlockLevelFiles.Except(oldBLFiles);

            if (itemsToAdd.ToList().Count != 0 || itemsToRemove.ToList().Count != 0)
            {
                // The restart runs on a separate thread so the UI thread stays free. The form is
                // closed by RestartBackup rather than here.
                Thread backupThread = new Thread(RestartBackup);
                backupThread.Start();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It sets the invariant culture, disables the buttons on the UI
        /// thread, aborts and restarts the file and SQL backups, and starts or pauses the backup
        /// depending on the status the manager reports. It then closes the dialog on the UI thread.
        /// </summary>
        private void RestartBackup()
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);
            // Disabling the buttons first stops a second Done, Cancel or edit while the restart is
            // in progress.
            SetWorkingState();

            DalvoniaGUI.oBackupManager.vAbortbackup(false);
            DalvoniaGUI.oBackupManager.vAbortSQLbackup(false, false);
            DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.WITHOUT_OPEN_DIALOG, true);
            DalvoniaGUI.oBackupManager.vStartSQLBackup();
            // If the status is IDLE, vStartBackupNow is called; if it is SCANNING, vPauseBackup is
            // called. Any other status leaves the manager as it is.
            if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.IDLE)
            {
                DalvoniaGUI.oBackupManager.vStartBackupNow();
            }
            else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.SCANNING)
            {
                DalvoniaGUI.oBackupManager.vPauseBackup();
            }

            CloseDialog();
        }
        private delegate void VoidNoParamDelegate();
        /// <summary>
        /// Control.Invoke runs the same method again on the UI thread and blocks the worker until
        /// it returns, so Close is only ever called on the thread that owns the form.
        /// </summary>
        private void CloseDialog()
        {
            if (this.InvokeRequired)
            {
                VoidNoParamDelegate delegateMethod = CloseDialog;
                this.Invoke(delegateMethod);
                return;
            }
            this.Close();
        }
        /// <summary>
        /// Uses the same Invoke pattern as CloseDialog, because controls may only be changed from
        /// the UI thread.
        /// </summary>
        private void SetWorkingState()
        {
            if (this.InvokeRequired)
            {
                VoidNoParamDelegate delegateMethod = SetWorkingState;
                this.Invoke(delegateMethod);
                return;
            }
            btnDone.Enabled = btnDelete.Enabled = btnAdd.Enabled = btnCancel.Enabled = false;
        }

        /// <summary>
        /// Rejects an empty path or one that does not exist, with the same warning message for
        /// both, and rejects a path already in the grid. Otherwise it adds the trimmed path to both
        /// the grid and _ListOfFiles and clears the text box. Any exception is logged and nothing
        /// is added.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtFile.Text))
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("FILE_PATH_VALIDATION", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The existence check tests the text as typed, while the duplicate check and the
                // stored value use the trimmed text.
                if (!ZlpIOHelper.FileExists(txtFile.Text))
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("FILE_PATH_VALIDATION", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }


                bool fileExists = false;
                foreach (DataGridViewRow row in gvBLFiles.Rows)
                {
                    // Plain string equality is case-sensitive, so C:\a.txt and c:\a.txt count as
                    // different entries.
                    if (row.Cells["Files"].Value.ToString() == txtFile.Text.Trim())
                    {
                        fileExists = true;
                        break;
                    }

                }
                if (fileExists)
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("FILE_PATH_ALREADY_EXIST", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    return;
                }
                string[] row1 = new string[] { txtFile.Text.Trim() };
                {
                    gvBLFiles.Rows.Add(row1);
                    _ListOfFiles.Add(txtFile.Text.Trim());
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Block Level File Added: " + txtFile.Text.Trim());
                    txtFile.Text = string.Empty;
                }
            }
            catch (Exception ex) { Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Exception While adding Block Level File : " + ex.Message, GenieLog.LogActionStatus.Failed, GenieLog.LogActionType.Error); }
        }

        /// <summary>
        /// Each selected row is removed from _ListOfFiles by value, where List.Remove drops the
        /// first equal string, and from the grid by its index, keeping the two in step.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gvBLFiles.SelectedRows.Count > 0 && gvBLFiles.HasChildren)
            {
                foreach (DataGridViewRow row in gvBLFiles.SelectedRows)
                {
                    _ListOfFiles.Remove(row.Cells[0].Value.ToString());
                    gvBLFiles.Rows.RemoveAt(row.Index);
                }
            }
        }

        /// <summary>
        /// Escape closes the dialog without saving, the same as Cancel; the key is still passed on
        /// to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Uses the same rule as the SelectionChanged handler, enabling Remove only while rows are
        /// selected.
        /// </summary>
        private void gvBLFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvBLFiles.SelectedRows.Count > 0)
            {
                btnDelete.Enabled = true;
                btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_NORMAL_BACK_COLOR);
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_INACTIVE_BACK_COLOR);
            }

        }
        /// <summary>
        /// Closes without writing _ListOfFiles back, so additions and removals made in this session
        /// are dropped.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}
