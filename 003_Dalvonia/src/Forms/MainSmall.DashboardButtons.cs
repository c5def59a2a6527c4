/*
 * Toggles the backup between paused and running, and runs the dashboard's Data Selection, Settings
 * and Restore panel buttons. It also shows tooltips for disabled panels under a policy, leaves the
 * data selection page and turns cold-storage data flags into file filters. Each panel button is a
 * panel plus two labels, and the hover and click handlers of all three act on the panel, so the
 * button looks and behaves the same wherever the pointer is. Pause and resume run under
 * _pauseResumeLock, report to the tray before and after the backup manager call, and start or stop
 * sync when it is installed. When _bIsPolicyBased is set, the Data Selection and Settings clicks
 * open a PolicyChangeNotification dialog instead of changing page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dalvonia.BackupManager;
using Dalvonia.Theme;
using DalvoniaDataManager;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
public partial class MainSmall : System.Windows.Forms.Form
{

    /// <summary>
    /// Reads the current status, resumes if it is servicePaused and otherwise pauses, and mirrors
    /// the change into sync. Everything runs inside _pauseResumeLock, so a second call waits until
    /// the first has finished its tray updates and cleared bPausingResuming, and toggles never
    /// overlap.
    /// </summary>
    private void PauseResumeBackup()
    {
        // CultureInfo("") is the invariant culture; this changes the culture of the calling thread
        // for everything it does afterwards, not just for this method.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
        lock (_pauseResumeLock)
        {
            // Raised while the toggle is in progress and cleared at the end of the lock, so code
            // that reads bPausingResuming can tell a change is under way.
            bPausingResuming = true;
            if (DalvoniaGUI.oBackupManager != null)
            {
                // The status is kept in a field, not a local, because it is passed to the tray
                // both before and after the change. If oBackupManager is null this read is
                // skipped, and the final tray call gets whatever status the previous toggle left
                // there.
                _lastStatusBeforeChange = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                // Only a paused backup is resumed. Every other status, including any status
                // that is neither running nor paused, takes the else branch and pauses.
                if (_lastStatusBeforeChange == BackupManagerStatus.servicePaused)
                {
                    // Set under its own lock, separate from _pauseResumeLock; this method sets it
                    // to true on both branches and never sets it back to false.
                    lock (_pauseResumeStateLock)
                    {
                        _bPauseResumeChange = true;
                    }
                    // The tray is told a change is starting (true) with the status seen before it,
                    // then the resume call runs; the false call after the if clears that state for
                    // both branches.
                    DalvoniaGUI.SetTrayPausingState(_lastStatusBeforeChange, true);
                    DalvoniaGUI.oBackupManager.vResumeBackup();
                    // Sync follows the backup only when Intelli is on, a sync handler exists and
                    // sync is installed; if any of the three fails, the backup still resumes but
                    // sync is left as it was.
                    if (Settings.GetInstance().IsIntelli() && _syncHandler != null && Settings.GetInstance().IsSyncInstalled())
                    {
                        _syncHandler.StartSync();
                    }
                }
                else
                {
                    lock (_pauseResumeStateLock)
                    {
                        _bPauseResumeChange = true;
                    }
                    DalvoniaGUI.SetTrayPausingState(_lastStatusBeforeChange, true);
                    // The pause branch mirrors the resume branch step for step, with StopSync
                    // under the same three conditions.
                    DalvoniaGUI.oBackupManager.vPauseBackup();
                    if (Settings.GetInstance().IsIntelli() && _syncHandler != null && Settings.GetInstance().IsSyncInstalled())
                    {
                        _syncHandler.StopSync();
                    }
                };
            }
            // Runs even when oBackupManager is null, so the tray pausing state is cleared on every
            // call before the lock is released.
            DalvoniaGUI.SetTrayPausingState(_lastStatusBeforeChange, false);
            bPausingResuming = false;
        }

    }

    /// <summary>
    /// Only logs the action and error of a sync reply; nothing in the UI changes.
    /// </summary>
    void Handler_SyncResponse(TestListener.TcpClient.BaseResponse response)
    {
        CommonTypes.CoreStaticMembers.ologger.LogToFile("Received Sync response. Action: " + response.action + " - Error: " + response.error);
    }

    /// <summary>
    /// Logs every field of a status reply on one line; like the sync handler, it leaves the UI
    /// untouched.
    /// </summary>
    void Handler_StatusResponse(TestListener.TcpClient.StatusResponse response)
    {
        CommonTypes.CoreStaticMembers.ologger.LogToFile("Received Status response. Action: " + response.action + " - Error: " + response.error + " - File Path: " + response.file + " - Files Count: " + response.files_count + " - Action Type: " + response.action_type + " - Total Size: " + response.total_size + " - Completed Size: " + response.completed_size);
    }

    /// <summary>
    /// Shows tooltips for disabled dashboard panels, which cannot show their own because disabled
    /// controls in Windows Forms do not raise mouse events, so the form tracks the pointer instead.
    /// It acts only on the dashboard page, and it shows tooltips only when _bIsPolicyBased is set.
    /// _currentDisabledTooltip remembers which panel's tooltip is up, so each tooltip is shown once
    /// per entry rather than on every mouse move.
    /// </summary>
    private void OnDashboardMouseMove(object sender, MouseEventArgs e)
    {
        if (_CurrentPage == Pages.PanelDashboard)
        {
            // GetChildAtPoint returns null when the pointer is over the form itself rather than a
            // direct child; that case hides every panel tooltip whether or not the form is
            // policy-based.
            if (this.GetChildAtPoint(e.Location) != null)
            {
                // When the form is not policy-based and the pointer is over a child, nothing is
                // hidden or shown here.
                if (_bIsPolicyBased)
                {
                    // The panels are checked in a fixed order, and the first that holds the
                    // pointer and is disabled wins. An enabled panel under the pointer falls
                    // through to the final else, which hides all tooltips.
                    if (IsMouseInBounds(pnlDataSelectionButton) && !pnlDataSelectionButton.Enabled)
                    {
                        // The tooltip is shown only when the pointer arrives from somewhere else.
                        // For example, moving from Settings onto a disabled Data Selection panel
                        // hides the Settings, OCR and SQL tooltips and shows this one, while
                        // further moves inside the panel skip this block.
                        if (_currentDisabledTooltip != CurrentDisabledToottip.DataSelection)
                        {
                            toolTip1.Hide(pnlSettingsButton);
                            toolTip1.Hide(pnlOCRButton);
                            toolTip1.Hide(pnlSQLButton);
                            String _tooltipText = toolTip1.GetToolTip(pnlDataSelectionButton);
                            toolTip1.ShowAlways = true;
                            // The text is whatever tooltip was set on the panel, placed at the
                            // panel's centre: a 200 by 60 panel gets it at (100, 30) relative to
                            // the panel. ShowAlways lets it appear even when the form is not the
                            // active window.
                            toolTip1.Show(_tooltipText, pnlDataSelectionButton, pnlDataSelectionButton.Width / 2, pnlDataSelectionButton.Height / 2);
                        }
                        _currentDisabledTooltip = CurrentDisabledToottip.DataSelection;
                    }
                    else if (IsMouseInBounds(pnlSettingsButton) && !pnlSettingsButton.Enabled)
                    {
                        // Same pattern for Settings: the other three tooltips are hidden first so
                        // only one is ever on screen.
                        if (_currentDisabledTooltip != CurrentDisabledToottip.Settings)
                        {
                            toolTip1.Hide(pnlDataSelectionButton);
                            toolTip1.Hide(pnlOCRButton);
                            toolTip1.Hide(pnlSQLButton);
                            String _tooltipText = toolTip1.GetToolTip(pnlSettingsButton);
                            toolTip1.ShowAlways = true;
                            toolTip1.Show(_tooltipText, pnlSettingsButton, pnlSettingsButton.Width / 2, pnlSettingsButton.Height / 2);
                        }
                        _currentDisabledTooltip = CurrentDisabledToottip.Settings;
                    }
                    else if (IsMouseInBounds(pnlOCRButton) && !pnlOCRButton.Enabled && pnlOCRButton.Visible)
                    {
                        if (_currentDisabledTooltip != CurrentDisabledToottip.OCR)
                        {
                            toolTip1.Hide(pnlDataSelectionButton);
                            toolTip1.Hide(pnlSettingsButton);
                            toolTip1.Hide(pnlSQLButton);
                            String _tooltipText = toolTip1.GetToolTip(pnlOCRButton);
                            toolTip1.ShowAlways = true;
                            toolTip1.Show(_tooltipText, pnlOCRButton, pnlOCRButton.Width / 2, pnlOCRButton.Height / 2);
                        }
                        _currentDisabledTooltip = CurrentDisabledToottip.OCR;
                    }
                    else if (IsMouseInBounds(pnlSQLButton) && !pnlSQLButton.Enabled && pnlSQLButton.Visible)
                    {
                        if (_currentDisabledTooltip != CurrentDisabledToottip.SQL)
                        {
                            toolTip1.Hide(pnlDataSelectionButton);
                            toolTip1.Hide(pnlSettingsButton);
                            toolTip1.Hide(pnlOCRButton);
                            String _tooltipText = toolTip1.GetToolTip(pnlSQLButton);
                            toolTip1.ShowAlways = true;
                            toolTip1.Show(_tooltipText, pnlSQLButton, pnlSQLButton.Width / 2, pnlSQLButton.Height / 2);
                        }
                        _currentDisabledTooltip = CurrentDisabledToottip.SQL;
                    }
                    else
                    {
                        // Resetting to None means the next disabled panel entered, even the same
                        // one, shows its tooltip again.
                        toolTip1.Hide(pnlSettingsButton);
                        toolTip1.Hide(pnlDataSelectionButton);
                        toolTip1.Hide(pnlOCRButton);
                        toolTip1.Hide(pnlSQLButton);
                        _currentDisabledTooltip = CurrentDisabledToottip.None;
                    }
                }
            }
            else
            {
                // Pointer over the bare form: all four tooltips are hidden and the remembered
                // panel is cleared.
                toolTip1.Hide(pnlDataSelectionButton);
                toolTip1.Hide(pnlSettingsButton);
                toolTip1.Hide(pnlOCRButton);
                toolTip1.Hide(pnlSQLButton);
                _currentDisabledTooltip = CurrentDisabledToottip.None;
            }
        }
    }

    #region Data Selection Button Eeyah
    /// <summary>
    /// The panel and both of its labels share the same hover colours. When the pointer moves from
    /// the panel onto a label, the panel's MouseLeave fires first and the label's MouseEnter
    /// restores the highlight. A disabled panel keeps its colour.
    /// </summary>
    void pnlDataSelectionButton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.SelectedNavButtonBackground);
        }
    }

    void lblDSButton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.SelectedNavButtonBackground);
        }
    }

    void lblDSTextButton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.SelectedNavButtonBackground);
        }
    }

    /// <summary>
    /// Leaving restores NavigationPanelBackground; like the enter handlers, it does nothing while
    /// the panel is disabled.
    /// </summary>
    void pnlDataSelectionButton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.NavigationPanelBackground);
        }
    }

    void lblDSButton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.NavigationPanelBackground);
        }
    }

    void lblDSTextButton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlDataSelectionButton.Enabled)
        {
            pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.NavigationPanelBackground);
        }
    }

    /// <summary>
    /// Opens the data selection page, or under a policy shows the notification dialog instead. In
    /// both cases RestartScanDataSelection runs afterwards; after the dialog, that happens only
    /// once the modal ShowDialog has returned.
    /// </summary>
    void pnlDataSelectionButton_MouseClick(object sender, System.EventArgs e)
    {
        if (!_bIsPolicyBased)
        {
            // The tooltip is SAVE in both states. Only the button's text and image change: SAVE
            // with IMG_DONE while activation is pending, BTN_NEXT with IMG_NEXT otherwise.
            toolTip1.SetToolTip(btnDataSelectionNext, GHelper.GetResourceString("SAVE", true));
            if (_settingsObj._State == Settings.ActivationState.ActivationPending)
            {
                btnDataSelectionNext.Text = GHelper.GetResourceString("SAVE", true);
                btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_DONE", this);
            }
            else
            {
                btnDataSelectionNext.Text = GHelper.GetResourceString("BTN_NEXT", true);
                btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_NEXT", this);
            }
            // The button is set up before GotoPage, so the page appears with the right label and
            // image.
            GotoPage(Pages.PanelDataSelection);
        }
        else
        {
            PolicyChangeNotification _policyChangeNotification = new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeDataSelection) { StartPosition = FormStartPosition.CenterParent };
            _policyChangeNotification.ShowDialog();
        }

        RestartScanDataSelection();
    }

    #endregion
    #region Settings Button
    /// <summary>
    /// Settings uses SettingsButtonHoverBackground and SettingsButtonBackground rather than the
    /// navigation colours, with the same Enabled guard as Data Selection.
    /// </summary>
    void pnlSettingsButton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonHoverBackground);
        }
    }

    void lblSbutton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonHoverBackground);
        }
    }
    void lblSTextButton_MouseEnter(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonHoverBackground);
        }
    }

    void pnlSettingsButton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonBackground);
        }
    }

    void lblSbutton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonBackground);
        }
    }
    void lblSTextButton_MouseLeave(object sender, System.EventArgs e)
    {
        if (pnlSettingsButton.Enabled)
        {
            pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonBackground);
        }
    }

    /// <summary>
    /// The panel and both labels have identical click handlers. A click anywhere on the button
    /// either opens the settings page or, under a policy, shows the settings notification dialog
    /// modally.
    /// </summary>
    void pnlSettingsButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!_bIsPolicyBased)
        {
            GotoPage(Pages.PanelSettings);
        }
        else
        {
            PolicyChangeNotification _policyChangeNotification = new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeSettings) { StartPosition = FormStartPosition.CenterParent };
            _policyChangeNotification.ShowDialog();
        }
    }

    /// <summary>
    /// Same behaviour as the panel click, for a click that lands on this label.
    /// </summary>
    void lblSbutton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!_bIsPolicyBased)
        {
            GotoPage(Pages.PanelSettings);
        }
        else
        {
            PolicyChangeNotification _policyChangeNotification = new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeSettings) { StartPosition = FormStartPosition.CenterParent };
            _policyChangeNotification.ShowDialog();
        }
    }

    /// <summary>
    /// Same behaviour as the panel click, for a click that lands on the text label.
    /// </summary>
    void lblSTextButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (!_bIsPolicyBased)
        {
            GotoPage(Pages.PanelSettings);
        }
        else
        {
            PolicyChangeNotification _policyChangeNotification = new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeSettings) { StartPosition = FormStartPosition.CenterParent };
            _policyChangeNotification.ShowDialog();
        }
    }

    #endregion
    #region Restore Button
    /// <summary>
    /// Restore has no Enabled check, so its hover colours change whatever the panel's state.
    /// </summary>
    void pnlRestoreButton_MouseEnter(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonHoverBackground);
    }

    void lblRButton_MouseEnter(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonHoverBackground);
    }
    void lblRTextButton_MouseEnter(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonHoverBackground);
    }

    void pnlRestoreButton_MouseLeave(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonBackground);
    }

    void lblRButton_MouseLeave(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonBackground);
    }

    void lblRTextButton_MouseLeave(object sender, System.EventArgs e)
    {
        pnlRestoreButton.BackColor = ThemeLoader.GetColor(ColorIds.RestoreButtonBackground);
    }

    /// <summary>
    /// Before restore starts, the disabled-panel tooltips are hidden and the state is reset to
    /// None, so the next move over a disabled panel shows its tooltip afresh.
    /// </summary>
    void pnlRestoreButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (_bIsPolicyBased)
        {
            // Only when Data Selection or Settings is disabled; with both enabled, StartRestore
            // runs without touching any tooltip.
            if (!pnlDataSelectionButton.Enabled || !pnlSettingsButton.Enabled)
            {
                toolTip1.Hide(pnlDataSelectionButton);
                toolTip1.Hide(pnlSettingsButton);
                toolTip1.Hide(pnlOCRButton);
                _currentDisabledTooltip = CurrentDisabledToottip.None;
            }
        }
        DalvoniaGUI.StartRestore(false, false, false, false, "");
    }

    void lblRButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (_bIsPolicyBased)
        {
            if (!pnlDataSelectionButton.Enabled || !pnlSettingsButton.Enabled)
            {
                toolTip1.Hide(pnlDataSelectionButton);
                toolTip1.Hide(pnlSettingsButton);
                toolTip1.Hide(pnlOCRButton);
                _currentDisabledTooltip = CurrentDisabledToottip.None;
            }
        }
        DalvoniaGUI.StartRestore(false, false, false, false, "");
    }

    /// <summary>
    /// Same as the panel click, except that this handler hides only the Data Selection and Settings
    /// tooltips.
    /// </summary>
    void lblRTextButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (_bIsPolicyBased)
        {
            if (!pnlDataSelectionButton.Enabled || !pnlSettingsButton.Enabled)
            {
                toolTip1.Hide(pnlDataSelectionButton);
                toolTip1.Hide(pnlSettingsButton);
                _currentDisabledTooltip = CurrentDisabledToottip.None;
            }
        }
        DalvoniaGUI.StartRestore(false, false, false, false, "");
    }

    #endregion

    /// <summary>
    /// Leaves data selection for the dashboard. It stops the scan timer, clears the checked items
    /// and the file list, resets _coldStorageSS to None, stops the scanner and releases the shell
    /// tree, then changes page.
    /// </summary>
    private void OnBtnDataSelectionBack(object sender, System.EventArgs e)
    {
        StopScanTimer();
        toolTip1.Hide(btnDataSelectionNext);
        SetAllSSCheckState(CheckState.Unchecked);
        _FilesFoldersList = null;
        _coldStorageSS = DalvoniaData.None;
        // Stop comes first. The auto-exclude list is then cleared, and both the progress and
        // completion handlers are removed before the field is set to null, so this form stops
        // receiving that scanner's events.
        if (ScanerObj != null)
        {
            ScanerObj.Stop();
            ScanerObj._autoExcludeAndFiltersPaths.Clear();
            // Removing with a new delegate works because delegates compare equal when they share
            // the same target and method.
            ScanerObj._actionProgress -= new DalvoniaSharedLib.SharedEvents.ActionProgressDelegate(ScanerObj__actionProgress);
            ScanerObj._actionComplete -= new DalvoniaSharedLib.SharedEvents.ActionCompeleteDelegate(ScanerObj__actionComplete);
            ScanerObj = null;
        }
        // Any exception from disposal is caught and ignored, so GotoPage below still runs; if
        // Dispose throws, the field is left as it was.
        try
        {
            if (Genie_ShellTreeList1 != null)
            {
                if (!Genie_ShellTreeList1.IsDisposed)
                    Genie_ShellTreeList1.Dispose();
                Genie_ShellTreeList1 = null;
            }
        }
        catch (System.Exception ex)
        {
        }
        GotoPage(Pages.PanelDashboard);
    }

    /// <summary>
    /// The view mode is set on BackupList before the pending files are shown, so that view opens in
    /// backup cart mode.
    /// </summary>
    private void lblPendingFilesCount_Click(object sender, EventArgs e)
    {
        BackupList.SelectedMode = ViewMode.ModeInBackupCart;
        DalvoniaGUI.ShowPendingFilesPublic();
    }


    /// <summary>
    /// Get all filters for Cold Storage Selection
    /// </summary>
    private List<FileFilter> GetColdStorageFilters(DalvoniaData coldStorageSS)
    {
        // Each flag is tested with (value & flag) == flag, so several can be combined and every
        // set flag contributes. The sections run in a fixed order: with OutlookProfile |
        // OfflineFiles, the Outlook profile filters come first, then the offline files filters. If
        // no tested flag is set, the list comes back empty.
        List<FileFilter> _coldStorageFilters = new List<FileFilter>();

        // Each section follows the same steps: fetch the data objects for one flag from a fresh
        // DalvoniaDataManager, then turn every non-empty path of every object into one filter.
        if ((coldStorageSS & DalvoniaData.OutlookRecentMailSettings) == DalvoniaData.OutlookRecentMailSettings)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _outlookData = _datamanger.GetDataObject(DalvoniaData.OutlookRecentMailSettings);
            foreach (ZDataObj _dataObj in _outlookData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    // Empty or null paths are skipped. Duplicates across sections are kept, since
                    // nothing checks the list before Add.
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        // Paths are lowercased with the current culture of the calling thread.
                        // Directory paths then go through PathHelper.AddBS, while file paths stay
                        // as lowercased.
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        // A mask is attached only when the data object's mask is of type Mask and
                        // non-empty; otherwise the filter keeps whatever Mask a new FileFilter
                        // starts with. The mask belongs to the data object, so every path of the
                        // same object gets the same extension list.
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        // Outlook mail folders, handled with the same steps as the recent mail section above.
        if ((coldStorageSS & DalvoniaData.OutlookMailFoldersSettings) == DalvoniaData.OutlookMailFoldersSettings)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _outlookData = _datamanger.GetDataObject(DalvoniaData.OutlookMailFoldersSettings);
            foreach (ZDataObj _dataObj in _outlookData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }

        // The Thunderbird sections differ from the Outlook ones only in the flag passed to
        // GetDataObject.
        if ((coldStorageSS & DalvoniaData.ThunderbirdRecentMailSettings) == DalvoniaData.ThunderbirdRecentMailSettings)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _thunderbirdData = _datamanger.GetDataObject(DalvoniaData.ThunderbirdRecentMailSettings);
            foreach (ZDataObj _dataObj in _thunderbirdData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        if ((coldStorageSS & DalvoniaData.ThunderbirdMailFoldersSettings) == DalvoniaData.ThunderbirdMailFoldersSettings)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _thunderbirdData = _datamanger.GetDataObject(DalvoniaData.ThunderbirdMailFoldersSettings);
            foreach (ZDataObj _dataObj in _thunderbirdData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        // filter for the WLMail folder
        if ((coldStorageSS & DalvoniaData.WLMail) == DalvoniaData.WLMail)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _wlmailData = _datamanger.GetDataObject(DalvoniaData.WLMail);
            foreach (ZDataObj _dataObj in _wlmailData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        // Profile flags are handled exactly like the mail flags; only the requested data differs.
        if ((coldStorageSS & DalvoniaData.OutlookProfile) == DalvoniaData.OutlookProfile)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _outlookProfilesData = _datamanger.GetDataObject(DalvoniaData.OutlookProfile);
            foreach (ZDataObj _dataObj in _outlookProfilesData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        if ((coldStorageSS & DalvoniaData.ThunderbirdProfile) == DalvoniaData.ThunderbirdProfile)
        {

            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _thunderbirdProfilesData = _datamanger.GetDataObject(DalvoniaData.ThunderbirdProfile);
            foreach (ZDataObj _dataObj in _thunderbirdProfilesData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }

        // Offline files and offline mail attachments follow the same pattern, each with its own
        // manager instance.
        if ((coldStorageSS & DalvoniaData.OfflineFiles) == DalvoniaData.OfflineFiles)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _ofData = _datamanger.GetDataObject(DalvoniaData.OfflineFiles);
            foreach (ZDataObj _dataObj in _ofData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }
        if ((coldStorageSS & DalvoniaData.OfflineMailAttachments) == DalvoniaData.OfflineMailAttachments)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _ofData = _datamanger.GetDataObject(DalvoniaData.OfflineMailAttachments);
            foreach (ZDataObj _dataObj in _ofData)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }

        // Email archives form the last section, so their filters end up at the tail of the list.
        if ((coldStorageSS & DalvoniaData.EmailArchives) == DalvoniaData.EmailArchives)
        {
            DalvoniaDataManager.DalvoniaDataManager _datamanger = new DalvoniaDataManager.DalvoniaDataManager();
            List<ZDataObj> _emailArchives = _datamanger.GetDataObject(DalvoniaData.EmailArchives);
            foreach (ZDataObj _dataObj in _emailArchives)
            {
                foreach (ZDataObj.ZPath _path in _dataObj.DataPaths)
                {
                    if (!string.IsNullOrEmpty(_path.stPath))
                    {
                        FileFilter _filter = new FileFilter();
                        _filter.Path = _path.stPath.ToLower();
                        _filter.bIsFolder = _path.type == ZDataObj.ZPath.PathType.Directory;
                        if (_filter.bIsFolder)
                        {
                            _filter.Path = PathHelper.AddBS(_filter.Path);
                        }
                        if (_dataObj.Mask.type == ZDataObj.ZMask.MaskType.Mask && !string.IsNullOrEmpty(_dataObj.Mask.stMask))
                        {
                            _filter.Mask = Scanner.ScanOptions.GenerateExtensionsList(_dataObj.Mask.stMask);
                        }
                        _coldStorageFilters.Add(_filter);
                    }
                }
            }
        }

        // A new list is built on every call; nothing is cached between calls.
        return _coldStorageFilters;
    }

}
}
