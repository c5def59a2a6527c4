/*
 * Lets the user build and edit the list of files and folders for OCR, each with a language, in the
 * dgOCR grid, and moves the setup wizard between its pages. Paths come from the shell tree, file
 * and folder pickers or drag and drop, and every one goes through AddOCRItemToView. That method
 * checks the drive and file type, adds a grid row with a language combo box, and calls
 * ReadOCRItems. ReadOCRItems rebuilds _OCRItems and _ocrPaths from the grid, so the grid holds the
 * real list and those two lists are copies that follow it. Add and remove paths set
 * _IsSaveRequired and call RestartScanDataSelection, so a later save and a new scan pick up the
 * change.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DalvoniaSharedLib;
using System.Globalization;
using Dalvonia.Theme;



using ZetaLongPaths;
using Dalvonia.Core.OCR;

namespace Dalvonia.Forms
{
    public partial class MainSmall : System.Windows.Forms.Form
    {
        #region Methods -- ( OCR )

        private void btnAddTreeItemOCR_Click(object sender, EventArgs e)
        {
            // The shell tree's selected path is expanded to its long form and then stripped of the
            // long-path prefix, the same normalization the file and folder pickers use, so the
            // same location gives the same string whichever way it is added.
            string fp = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(ocrBrowserTree.SelectedPath));
            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Adding item: " + fp);
            // The selected item's details are only logged; the value that is added is fp, taken
            // from SelectedPath above.
            if (ocrBrowserTree.SelectedItem != null)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected item name: " + ocrBrowserTree.SelectedItem.Text);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected item Type: " + ocrBrowserTree.SelectedItem.Type);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected item Path: " + DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(ocrBrowserTree.SelectedItem.Path)));
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected item IsFileSystem: " + ocrBrowserTree.SelectedItem.IsFileSystem.ToString());
            }


            // With nothing usable selected, the path is empty and the method ends without adding a
            // row or restarting the scan.
            if (string.IsNullOrEmpty(fp))
            {
                return;
            }
            AddOCRItemToView(fp);
            RestartScanDataSelection();
        }

        /// <summary>
        /// In the RequestSettings state the click is only passed on to the data-selection Next
        /// handler. In any other state, the save flags and the completion event are reset first,
        /// and _IsSaveIntelFirstRun is set, so the handler runs the first-run save path.
        /// </summary>
        private void btnOCRNext_Click(object sender, EventArgs e)
        {
            if (_settingsObj._State == Settings.ActivationState.RequestSettings)
            {
                this.btnDataSelectionNext_Click(sender, e);
            }
            else
            {
                _IsSaveRequired = false;

                _evtSaveComplete.Reset();

                _IsSaveIntelFirstRun = true;

                this.btnDataSelectionNext_Click(sender, e);
            }
        }

        /// <summary>
        /// Delegate with no parameters, used to marshal ContinueFirstSetup onto the UI thread.
        /// </summary>
        delegate void voidnoParamDel();

        /// <summary>
        /// Moves the wizard to the security page after a first-run save. It can be called from a
        /// worker thread, so it calls itself again through Invoke on the form's thread and returns,
        /// and the controls below are only touched from the UI thread.
        /// </summary>
        private void ContinueFirstSetup()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new voidnoParamDel(this.ContinueFirstSetup));
                return;
            }
            // Clears the completion event and the first-run flag so that a later save does not run
            // the first-run path again.
            _evtSaveComplete.Reset();
            _IsSaveIntelFirstRun = false;
            
                // The resource text holds a $interval$ placeholder that is replaced with the
                // configured backup interval formatted by GHelper.TimeFormat.
                lblSecurityOpScheduleText.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_INTERVAL").Replace("$interval$", GHelper.TimeFormat(_settingsObj._Configurations.BackupInterval));

                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Saving Machine info (btnDataSelectionNext_Click), Settings state: PendingSettings");
                // State is reloaded before the checks so that the branch below acts on the stored
                // activation state, not on a cached value.
                _settingsObj.LoadState();
                // A PendingPassword state moves straight to Activated. Otherwise the code tries to
                // set PendingSettings, and SetState's boolean result decides whether the page
                // changes or only an error is logged.
                if (_settingsObj._State == Settings.ActivationState.PendingPassword)
                {
                    _settingsObj.SetState(Settings.ActivationState.Activated);
                    GotoPage(Pages.PanelSecurity);
                }
                else if (_settingsObj.SetState(Settings.ActivationState.PendingSettings))
                {
                    GotoPage(Pages.PanelSecurity);
                }
                else
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to set  PendingSettings state", GenieLog.LogActionStatus.Error);
                }
        }

        private void btnOCRBack_Click(object sender, EventArgs e)
        {
            // In the RequestSettings state, Back leaves the wizard for the dashboard, so the scan
            // is stopped first. Its timer and tooltip are cleared, and the scanner is stopped,
            // detached from this form's progress and completion handlers and dropped.
            if (_settingsObj._State == Settings.ActivationState.RequestSettings)
            {
                StopScanTimer();
                toolTip1.Hide(btnDataSelectionNext);
                if (ScanerObj != null)
                {
                    ScanerObj.Stop();
                    ScanerObj._autoExcludeAndFiltersPaths.Clear();
                    // The handlers are removed before the reference is set to null, so events the
                    // scanner raises later do not reach this form.
                    ScanerObj._actionProgress -= new DalvoniaSharedLib.SharedEvents.ActionProgressDelegate(ScanerObj__actionProgress);
                    ScanerObj._actionComplete -= new DalvoniaSharedLib.SharedEvents.ActionCompeleteDelegate(ScanerObj__actionComplete);
                    ScanerObj = null;
                }
                // The shell tree list is disposed only if it is not already disposed, and any
                // exception from disposal is ignored so that the page change still happens.
                try
                {
                    if (Genie_ShellTreeList1 != null)
                    {
                        if (!Genie_ShellTreeList1.IsDisposed)
                            Genie_ShellTreeList1.Dispose();
                        Genie_ShellTreeList1 = null;
                    }
                }
                catch { }
                GotoPage(Pages.PanelDashboard);
            }
            else
            {
                // In any other state, Back returns to the data-selection page and leaves the
                // scanner running.
                GotoPage(Pages.PanelDataSelection);
            }
        }

        /// <summary>
        /// Drops on the browser tree are ignored. Dropped paths are only taken through the dgOCR
        /// grid handlers.
        /// </summary>
        private void ocrBrowserTree_DragDrop(object sender, DragEventArgs e)
        {
            //NOT ALLOWING DATA
        }

        /// <summary>
        /// Applies theme colors and the given font family to the OCR page. Labels and the grid use
        /// 10 pt, the buttons and the filter and auto-exclude links use 12 pt, and the grid's
        /// column headers use 11.25 pt.
        /// </summary>
        private void InitOCRFonts(string fontFamily)
        {
            this.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CloudWhite);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.ForeWhite);
            lblOCRTitle.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CloudWhite);
            lblOCRTitle.ForeColor = ThemeLoader.GetColor(ColorIds.ForeWhite);

            lblOCRInfo.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CloudWhite);
            lblOCRInfo.ForeColor = ThemeLoader.GetColor(ColorIds.ForeWhite);
            lnkOCRBalance.LinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkRef);
            lnkOCRBalance.VisitedLinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkVisited);

            lblConflectedItemsOCR.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CloudWhite);
            lblConflectedItemsOCR.ForeColor = ThemeLoader.GetColor(ColorIds.ForeWhite);
            lnkLearnMoreConflictedOCR.LinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkRef);
            lnkLearnMoreConflictedOCR.VisitedLinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkVisited);

            // The trailing byte is the GDI character set argument of the Font constructor.
            lblOCRInfo.Font = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblOCRTitle.Font = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lnkOCRBalance.Font = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblOCRNoItems.Font = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            btnOCRNext.Font = new Font(fontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnOCRBack.Font = new Font(fontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lnkFiltersOCR.Font = new Font(fontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lnkAutoExclueOCR.Font = new Font(fontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Default cell style for grid rows. The selection colors are the system highlight
            // colors, so selected rows follow the Windows theme and not the page theme.
            DataGridViewCellStyle dgvcs = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = ThemeLoader.GetColor( ColorIds.DataSelectionBlue),
                Font = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point),
                ForeColor = ThemeLoader.GetColor(ColorIds.DataSelectionBlueForeColor),
                SelectionBackColor = System.Drawing.SystemColors.Highlight,
                SelectionForeColor = System.Drawing.SystemColors.HighlightText
            };

            DataGridViewCellStyle dgvcs2 = new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = ThemeLoader.GetColor( ColorIds.DataSelectionBlue),
                Font = new Font(fontFamily, 11.25F, FontStyle.Regular, GraphicsUnit.Point),
                ForeColor = ThemeLoader.GetColor(ColorIds.DataSelectionBlueForeColor)
            };
            Font FontFamily10 = new Font(fontFamily, 10F, FontStyle.Regular, GraphicsUnit.Point);
            ocrBrowserTree.Font = FontFamily10;
            dgOCR.DefaultCellStyle = dgvcs;
            // HeaderCell.DataGridView is dgOCR itself, so these two lines set the header height
            // mode and header style for the whole grid and not just for column 0.
            dgOCR.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgOCR.Columns[0].HeaderCell.DataGridView.ColumnHeadersDefaultCellStyle = dgvcs2;
        }

        /// <summary>
        /// Fills the OCR page with localized text and tooltips and resets its state. It can run
        /// more than once, so the editing handler is removed before it is added again; without
        /// that, each call would add one more subscription.
        /// </summary>
        private void InitOCRPage()
        {
            dgOCR.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.dgOCR_EditingControlShowing);
            dgOCR.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgOCR_EditingControlShowing);

            lblOCRHeader.Text = GHelper.GetResourceString("IDS_OCR_HEADER");
            lblOCRNoItems.Text = GHelper.GetResourceString("IDS_NO_OCR_SELECTED");            
            // The count text starts at zero. UpdateOCRInfo later rewrites it with the real
            // _ocrCount.
            lblOCRInfo.Text = string.Format(GHelper.GetResourceString("IDS_OCR_COUNT_INFO"), 0);
            lnkOCRBalance.Text = GHelper.GetResourceString("IDS_OCR_BALANCE_CHECK");
            lblOCRTitle.Text = GHelper.GetResourceString("IDS_OCR_TITLE");
            lnkLearnMoreConflictedOCR.Text = GHelper.GetResourceString("LEARNMORE");
            lnkFiltersOCR.Text = GHelper.GetResourceString("FILEFILTERS");
            // Each link is right-aligned 3 px inside pnlOCR using its current width, so the
            // placement comes after its text is set.
            lnkFiltersOCR.Left = pnlOCR.Width - lnkFiltersOCR.Width - 3;
            lnkAutoExclueOCR.Text = GHelper.GetResourceString("PREF_AUTO_EXCLUDE");
            lnkAutoExclueOCR.Left = pnlOCR.Width - lnkAutoExclueOCR.Width - 3;            
            
            toolTip1.SetToolTip(btnAddTreeItemOCR, GHelper.GetResourceString("MYCOMPUTER_XP"));
            toolTip1.SetToolTip(btnRemoveOCR, GHelper.GetResourceString("REMOVE"));

            pnlOCRControls.Visible = true;

            // The columns are looked up by name here, while the rest of the file reads cells by
            // index: 0 for the path and 1 for the language.
            dgOCR.Columns["OCRColPath"].HeaderText = GHelper.GetResourceString("PATH");
            dgOCR.Columns["Language"].HeaderText = GHelper.GetResourceString("IDS_LANGUAGE");

            // The buy-more link is shown only to admins, and only when the online settings do not
            // hide the upgrade button.
            if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
            {
                lnkBuyMore.Visible = true;
            }
            else
            {
                lnkBuyMore.Visible = false;
            }

            LoadOCRColors();
            SetOCRPanelIdleState();
        }

        /// <summary>
        /// Rebuilds _OCRItems and _ocrPaths from the grid rows, and reselects either the row of the
        /// path added last or the last row. IsFolder is set by checking the disk for each row, so a
        /// path deleted since it was added gets IsFolder false.
        /// </summary>
        private void ReadOCRItems()
        {
            _OCRItems.Clear();
            _ocrPaths.Clear();
            DataGridViewRow SelectedRow = null;
            DataGridViewRow LastRow = null;
            // Selection is cleared at the start so that the choice made below is the only selected
            // row.
            dgOCR.ClearSelection();
            try
            {
                foreach (DataGridViewRow row in dgOCR.Rows)
                {

                    if (row.Cells[0] == null || row.Cells[1] == null) { continue; }
                    row.Selected = false;
                    string path = row.Cells[0].Value.ToString();
                    // The language cell's value is cast straight to LanguagesEnum;
                    // AddOCRItemToView sets that cell's ValueType to this enum.
                    Dalvonia.Core.OCR.Languages.LanguagesEnum language = (Dalvonia.Core.OCR.Languages.LanguagesEnum)row.Cells[1].Value;
                    OCRObjects item = new OCRObjects()
                    {
                        Path = path,
                        IsFolder = ZlpIOHelper.DirectoryExists(path),
                        Language = language
                    };

                    _ocrPaths.Add(path);
                    _OCRItems.Add(item);

                    // The match ignores case with invariant culture, so C:\Scans\a.pdf and
                    // c:\scans\A.PDF select the same row. If no row matches, the last row read is
                    // used.
                    if (!string.IsNullOrEmpty(_lastAddedPath))
                    {
                        Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Last added ocr Path: " + _lastAddedPath);
                        if (string.Compare(_lastAddedPath, path, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0)
                        {
                            SelectedRow = row;
                        }
                    }
                    LastRow = row;

                }
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected row: " + SelectedRow);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Last row: " + LastRow);
                if (SelectedRow != null)
                {
                    SelectedRow.Selected = true;
                }
                else if (LastRow != null && dgOCR.SelectedRows.Count == 0)
                {
                    LastRow.Selected = true;
                }
                // With an empty grid there is no selected row, so the index throws here and the
                // outer catch ends the method without scrolling.
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Selected row after adjustment: " + dgOCR.SelectedRows[0]);

                try
                {
                    // Scrolls so that the selected row is the first one visible. Any failure is
                    // ignored, because the lists are already rebuilt by this point.
                    dgOCR.FirstDisplayedScrollingRowIndex = dgOCR.SelectedRows[0].Index;
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
              
            }
        }

        /// <summary>
        /// Adds one path as a grid row with a language combo box, then resyncs the lists through
        /// ReadOCRItems. Language defaults to English. forceAdd adds a row even when the path is
        /// already listed.
        /// </summary>
        private void AddOCRItemToView(string filePath, Dalvonia.Core.OCR.Languages.LanguagesEnum language = Languages.LanguagesEnum.English, bool forceAdd = false)
        {



            // Paths on a drive that is not allowed are rejected with a blocking, centered error
            // dialog. When IsPolar() is true, a different message is shown.
            if (!IsDriveAllowed(filePath))
            {
                string errMsg = "IDS_DRIVE_NOT_SUPPORTED";

                if (_settingsObj.IsPolar())
                {
                    errMsg = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                }

                SimpleErrorMessage err = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(errMsg),
                   SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                };
                err.ShowDialog();
                return;
            }

            // Paths that the online settings do not accept as OCR files are skipped silently, with
            // no message and no change to the save flag.
            if (!Settings.GetInstance()._OnlineSettings.IsOCRFile(filePath))
                return;

            // The marker is cleared before the duplicate check. If the path is already listed,
            // ReadOCRItems then finds no match and selects the last row instead.
            _lastAddedPath = "";
            // The non-short-circuit | evaluates both operands; either an unlisted path or forceAdd
            // leads to a new row.
            if (!_ocrPaths.Contains(filePath) | forceAdd)
            {

                // The combo box binds to the language list with LangID as the stored value and
                // LangName as the shown text, so language must equal one of the LangID values for
                // the cell to display it.
                DataGridViewComboBoxCell dgLangcell = new DataGridViewComboBoxCell()
                {
                    DataSource = Dalvonia.Forms.OCR.LanguagesManager.LanguageNames.GetLanguages(),
                    ValueType = typeof(Dalvonia.Core.OCR.Languages.LanguagesEnum),                    
                    Value = language,
                    ValueMember = "LangID",
                    DisplayMember = "LangName",
                    FlatStyle = System.Windows.Forms.FlatStyle.Standard
                };

                dgLangcell.Style = new DataGridViewCellStyle()
                {
                    BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataSelectionBlue),
                    ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataSelectionBlueForeColor),
                    SelectionBackColor = Color.CornflowerBlue
                };

                // The row is added with only the path. Then cell 1 is replaced by the configured
                // combo box cell, so each row carries its own data source and style.
                int index = dgOCR.Rows.Add(new object[] { filePath });
                dgOCR.Rows[index].Cells[1] = dgLangcell;
                _ocrPaths.Add(filePath);
                _lastAddedPath = filePath;
            }

            // Any listed path enables the remove button and hides the "no items" label.
            // btnRemoveOCR_Click reverses this when the list empties.
            if (_ocrPaths.Count > 0)
            {
                btnRemoveOCR.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.SimpleBlueButtons);
                btnRemoveOCR.Enabled = true;
                lblOCRNoItems.Visible = false;
            }

            // The save flag is set even when the path was a duplicate and no row was added.
            _IsSaveRequired = true;
            ReadOCRItems();
        }


        /// <summary>
        /// When a language combo box cell is clicked, it gets the page's blue theme and a
        /// cornflower selection color. Other cells keep their style.
        /// </summary>
        private void dgOCR_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
                    if (dgOCR.CurrentCell is DataGridViewComboBoxCell) //Make sure the current cell is the comoboBox cell 
                    {
                        DataGridViewCellStyle dgvcs = new DataGridViewCellStyle()
                        {
                           
                            BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataSelectionBlue),
                            ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataSelectionBlueForeColor),
                            SelectionBackColor = Color.CornflowerBlue
                        };

                        dgOCR.CurrentCell.Style = dgvcs;
                    }
        }

        
        /// <summary>
        /// ReadOCRItems runs first so that the path list matches the grid before the dialog opens,
        /// which the duplicate check in AddOCRItemToView depends on.
        /// </summary>
        private void btnAddFileOCR_Click(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            ReadOCRItems();

            Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog ofd = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
            // The file-type filter comes from resource strings. If building it throws, the dialog
            // still opens without a filter.
            try
            {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                ofd.IsFolderPicker = false;
                ofd.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(GHelper.GetResourceString("OCR_FILTER_DISPLAYNAME"), GHelper.GetResourceString("OCR_FILTER_EXTENTIONS")));
            }
            catch
            {

            }

            if (ofd.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                // Exceptions from normalizing or adding the chosen path are ignored, so a failed
                // add leaves the list unchanged and shows no message.
                try
                {
                    string path = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(ofd.FileName));
                    AddOCRItemToView(path);
                    RestartScanDataSelection();
                }
                catch (Exception)
                {
                }
            }
        }

        private void dgOCR_DragDrop(object sender, DragEventArgs e)
        {
            DropOCRFile(e);
        }

      
        

        /// <summary>
        /// Adds every file or folder dropped on the grid. Non-file drops and empty drops are
        /// ignored, and the scan restarts once after all paths are added.
        /// </summary>
        private void DropOCRFile(DragEventArgs e)
        {
            _IsSaveRequired = true;
            string[] stringArray = (string[])e.Data.GetData(DataFormats.FileDrop);

            if (stringArray == null || stringArray.Length == 0)
            {
                return;
            }

            // Only the first dropped path is checked against the allowed drives here. The others
            // are checked one by one inside AddOCRItemToView, which can show its own error for
            // each rejected path.
            string fileFolder = stringArray[0];

            if (!IsDriveAllowed(fileFolder))
            {
                string errMsg = "IDS_DRIVE_NOT_SUPPORTED";

                if (_settingsObj.IsPolar())
                {
                    errMsg = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                }

                SimpleErrorMessage err = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(errMsg),
                   SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                };
                err.ShowDialog();
                return;
            }

            //add data paths
            foreach (String path in stringArray)
            {
                AddOCRItemToView(path);
            }
            RestartScanDataSelection();
        }

        /// <summary>
        /// Only file-drop data is accepted as a drop target. For other data the effect is left as
        /// it is, so DragDrop is not raised for it.
        /// </summary>
        private void dgOCR_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Same flow as adding a file, but the dialog picks a folder and sets no filter. The grid
        /// is refreshed and the lists are resynced before the dialog opens.
        /// </summary>
        private void btnAddFolderOCR_Click(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            dgOCR.Refresh();
            ReadOCRItems();

            Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog ofd = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
            ofd.IsFolderPicker = true;

            if (ofd.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                try
                {
                    string path = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(ofd.FileName));
                    AddOCRItemToView(path);
                    RestartScanDataSelection();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Removes the selected rows from the grid, from _ocrPaths and from _OCRItems, then selects
        /// the last remaining row so that a later remove has a target.
        /// </summary>
        private void btnRemoveOCR_Click(object sender, EventArgs e)
        {
            if (dgOCR.SelectedRows.Count > 0 && dgOCR.HasChildren)
            {
               foreach (DataGridViewRow row in dgOCR.SelectedRows)
                {
                    string path = row.Cells[0].Value.ToString();
                    // The path is removed from both lists before the grid row goes, because its
                    // text is read from the row.
                    _ocrPaths.Remove(path);
                    RemoveOCRItem(path);
                    dgOCR.Rows.RemoveAt(row.Index);
                    _lastAddedPath = "";
                }
               if (dgOCR.Rows.Count > 0 && dgOCR.SelectedRows.Count == 0)
               {
                   try
                   {
                       dgOCR.Rows[dgOCR.Rows.Count - 1].Selected = true;
                   }
                   catch (Exception)
                   {

                   }
               }
                _IsSaveRequired = true;
                RestartScanDataSelection();
            }

            // This check runs even when nothing was removed. An empty _OCRItems disables the
            // button, greys it and shows the "no items" label again.
            if (_OCRItems.Count == 0)
            {
                btnRemoveOCR.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DataSelectionMsg);
                btnRemoveOCR.Enabled = false;
                lblOCRNoItems.Visible = true;
            }
        }
        
        /// <summary>
        /// Removes every entry in _OCRItems whose path matches, ignoring case. The loop runs
        /// backward so that RemoveAt does not shift entries it has not checked yet.
        /// </summary>
        private void RemoveOCRItem(string path)
        {
            for (int i = _OCRItems.Count - 1; i >= 0; i--)
            {
                if (string.Compare(_OCRItems[i].Path,path, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0)
                {
                    _OCRItems.RemoveAt(i);
                }
            }
            _IsSaveRequired = true;
        }

        /// <summary>
        /// Sets the language on each matching entry and moves that entry to the end of the list.
        /// The loop runs backward, so a moved entry sits above the current index and is not visited
        /// twice; for [a, b, c] and path a, the result is [b, c, a].
        /// </summary>
        private void UpdateOCRItem(string path, Languages.LanguagesEnum language)
        {
            for (int i = _OCRItems.Count - 1; i >= 0; i--)
            {
                OCRObjects obj = _OCRItems[i];
                if (string.Compare(obj.Path, path, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase) == 0)
                {
                    obj.Language = language;
                    _OCRItems.RemoveAt(i);
                    _OCRItems.Add(obj);
                }
            }
        }

        #endregion

        #region Methods -- OCR Info


        /// <summary>
        /// Shows _ocrCount in the info label. Calls from other threads are re-sent through Invoke
        /// using a delegate that is created once and cached in _ocrInfoDelegate.
        /// </summary>
        private void UpdateOCRInfo()
        {
            if (this.InvokeRequired)
            {
                if (_ocrInfoDelegate == null)
                {
                    _ocrInfoDelegate = new UpdateOCRInfoDelegate(UpdateOCRInfo);
                }
                this.Invoke(_ocrInfoDelegate);
                return;
            }
            lblOCRInfo.Text = string.Format(GHelper.GetResourceString("IDS_OCR_COUNT_INFO"), _ocrCount);

            // The balance link is moved to sit 2 px right of the info label, because the label's
            // width changes with the count text.
            lnkOCRBalance.Left = lblOCRInfo.Right + 2;
        }


        #endregion
    }
}
