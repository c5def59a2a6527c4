/*
 * Manages the backup path lists on the MainSmall form, plus a group of button, link and key
 * handlers. The main grid gvPaths is mirrored in _FilesFoldersList, and every handler that edits
 * one also edits the other. LoadDataSelectionforXP_MAC fills both from the policy XML and then
 * hands the row map to ApplyQueueGUISelectionsInvoke, which adds or removes rows as QueueGUI.xml
 * directs. A second list, _FilesFoldersListColdStorage, is keyed by a hash of each entry's Name
 * and shown in gvPathsColdStorage through UpdateColdStorageBindings. Edits set _IsSaveRequired and
 * call RestartScanDataSelection, and each list's count decides whether its remove button is
 * enabled and whether its "no paths" label is shown.
 */
using JalteTra;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using DalvoniaDataManager;
using DalvoniaSharedLib;
using ZetaLongPaths;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {

        /// <summary>
        /// Adds a folder the user picks to gvPaths and _FilesFoldersList, unless that text is
        /// already in the list.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            this._IsSaveRequired = true;
            // The list is rebuilt from the grid rows first, so the duplicate check below compares
            // against what the grid shows right now.
            this._FilesFoldersList.Clear();
            foreach (DataGridViewRow dataGridViewRow in (IEnumerable)this.gvPaths.Rows)
                this._FilesFoldersList.Add(dataGridViewRow.Cells[0].Value.ToString());
            CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog();
            openFileDialog.IsFolderPicker = true;
            if (openFileDialog.ShowDialog() != CommonFileDialogResult.Ok)
                return;
            // The chosen path goes through both PathHelper calls before it is checked, compared or
            // stored, so the grid and the list hold the same text for it.
            string str = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(openFileDialog.FileName));
            // A disallowed drive only shows a blocking error. Its text is the polar resource key
            // when IsPolar is true and the general key otherwise, and nothing is added.
            if (!this.IsDriveAllowed(str))
            {
                string message = "IDS_DRIVE_NOT_SUPPORTED";
                if (this._settingsObj.IsPolar())
                    message = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(message, true), SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                }.ShowDialog();
            }
            else
            {
                string[] strArray = new string[1] { str };
                // List<string>.Contains is an ordinal, case-sensitive test, so the same folder
                // spelled with different letter case is treated as a new path.
                if (!this._FilesFoldersList.Contains(str))
                {
                    this.gvPaths.Rows.Add((object[])strArray);
                    this._FilesFoldersList.Add(str);
                }
                if (this._FilesFoldersList.Count > 0)
                {
                    this.btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.ButtonLightGreenColor);
                    this.btnDataSelectionRemove.Enabled = true;
                    this.lblNoPathsXP.Visible = false;
                }
                // The scan restarts even when the path was already present and no row was added.
                this.RestartScanDataSelection();
            }
        }

        /// <summary>
        /// Refills gvPaths from the policy XML and then applies QueueGUI.xml on top. Which node set
        /// is read depends on the account: itemCS for a free account, or for a branded one with
        /// zero total space; item for every other account.
        /// </summary>
        private void LoadDataSelectionforXP_MAC()
        {
            // Only the grid is cleared here; rows read below are appended to _FilesFoldersList as
            // it stands.
            this.gvPaths.Rows.Clear();
            // Maps each row's path text to its grid index. ApplyQueueGUISelectionsInvoke adds and
            // removes entries in it. If a path appears twice, the later row's index replaces the
            // earlier one.
            Dictionary<string, int> dicPathToIndex = new Dictionary<string, int>();
            XmlDocument xmlDocument = new XmlDocument();
            if (ZlpIOHelper.FileExists(this._settingsObj._DalvoniaPaths.PolicyXMLPath))
            {
                xmlDocument.Load(this._settingsObj._DalvoniaPaths.PolicyXMLPath);
                // Example: a branded build whose online account reports 0 total space takes the
                // itemCS branch even when _bIsFreeAccount is false.
                bool flag = Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount == 0UL;
                if (this._bIsFreeAccount | flag)
                {
                    foreach (XmlNode selectNode in xmlDocument.SelectNodes("Policy/Data/CustomItems/itemCS"))
                    {
                        string innerText = selectNode.InnerText;
                        string[] strArray = new string[1] { innerText };
                        int index = this.gvPaths.Rows.Add((object[])strArray);
                        dicPathToIndex[innerText] = index;
                        this._FilesFoldersList.Add(selectNode.InnerText);
                    }
                }
                else
                {
                    foreach (XmlNode selectNode in xmlDocument.SelectNodes("Policy/Data/CustomItems/item"))
                    {
                        string innerText = selectNode.InnerText;
                        string[] strArray = new string[1] { innerText };
                        int index = this.gvPaths.Rows.Add((object[])strArray);
                        dicPathToIndex[innerText] = index;
                        this._FilesFoldersList.Add(selectNode.InnerText);
                    }
                }
                // The queue file is read only when the policy file exists, so
                // m_bQueueGUILoadedSuccessfully is left unchanged when there is no policy file.
                string sFileName = ZlpPathHelper.Combine(this._settingsObj._DalvoniaPaths.JobFolder, "QueueGUI.xml");
                m_bQueueGUILoadedSuccessfully = this.ApplyQueueGUISelectionsInvoke(sFileName, ref dicPathToIndex);
            }
            // An empty list turns the remove button red, disables it and shows the placeholder
            // label. Any entry reverses all three.
            if (this._FilesFoldersList.Count == 0)
            {
                this.btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.ButtonRedColor);
                this.btnDataSelectionRemove.Enabled = false;
                this.lblNoPathsXP.Visible = true;
            }
            else
            {
                this.lblNoPathsXP.Visible = false;
                this.btnDataSelectionRemove.Enabled = true;
                this.btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.ButtonLightGreenColor);
            }
        }

        /// <summary>
        /// Applies each Item of QueueGUI.xml to gvPaths. An item without exclude="1" adds its path
        /// when no row matches it. An item with exclude="1" removes the matching row. The account
        /// type and the ColdStorage attribute decide which items count. The method returns false
        /// only when loading or walking the file throws. Errors inside one item are swallowed and
        /// the loop moves on. Here the account test reads IsFreeAccount alone, not the branded
        /// zero-space rule the caller uses.
        /// </summary>
        private bool ApplyQueueGUISelectionsInvoke(string sFileName, ref Dictionary<string, int> dicPathToIndex)
        {
            bool flag = true;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(sFileName);
                // Only direct Item children of the root are read. An Item without a path attribute
                // is skipped.
                foreach (XmlNode selectNode in xmlDocument.DocumentElement.SelectNodes("Item"))
                {
                    XmlAttribute attribute = selectNode.Attributes["path"];
                    if (attribute != null)
                    {
                        try
                        {
                            string str = attribute.Value;
                            bool flag2 = false;
                            XmlNode namedItem = selectNode.Attributes["exclude"];
                            // Any exclude value other than the exact text "1", or a missing
                            // attribute, is treated as an include.
                            if (namedItem != null)
                                flag2 = namedItem.Value == "1";
                            // -1 means no grid row matched. It decides between adding (include)
                            // and doing nothing (exclude) below.
                            int sourceIndex = -1;
                            try
                            {
                                foreach (DataGridViewRow dataGridViewRow in (IEnumerable)this.gvPaths.Rows)
                                {
                                    // A queue path matches its own row and any row below it in the
                                    // folder tree. When several rows match, the
                                    // last one wins, and str is replaced by that row's full text.
                                    string cellText = dataGridViewRow.Cells[0].Value.ToString();
                                    if (cellText == str || cellText.StartsWith(PathHelper.AddBS(str)))
                                    {
                                        sourceIndex = dataGridViewRow.Index;
                                        str = dataGridViewRow.Cells[0].Value.ToString();
                                    }
                                }
                            }
                            catch
                            {
                                // Runs only if the first scan throws. It rescans for rows strictly
                                // below str using the platform separator, and ignores a second
                                // failure. sourceIndex and str keep any values the first scan set
                                // before it threw.
                                try
                                {
                                    foreach (DataGridViewRow dataGridViewRow in (IEnumerable)this.gvPaths.Rows)
                                    {
                                        if (dataGridViewRow.Cells[0].Value.ToString().StartsWith(str + Path.DirectorySeparatorChar.ToString()))
                                        {
                                            sourceIndex = dataGridViewRow.Index;
                                            str = dataGridViewRow.Cells[0].Value.ToString();
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // Example for a paid account: rows "C:\Data\A" and "C:\Data\B" with
                            // Item path="C:\Data" exclude="1" and no ColdStorage. Both rows match,
                            // the last one wins, so only the "C:\Data\B" row is removed.
                            if (!flag2)
                            {
                                // An include item whose path already has a row changes nothing.
                                // Only unmatched paths are added.
                                if (sourceIndex < 0)
                                {
                                    string[] strArray;
                                    if (this._settingsObj._OnlineSettings.IsFreeAccount)
                                    {
                                        // On a free account only items marked ColdStorage="1" are
                                        // added. On any other account, only items without that
                                        // mark are added.
                                        if (selectNode.Attributes["ColdStorage"] != null && selectNode.Attributes["ColdStorage"].InnerText == "1")
                                        {
                                            strArray = new string[1] { str };
                                            int num = this.gvPaths.Rows.Add((object[])strArray);
                                            this._FilesFoldersList.Add(str);
                                            dicPathToIndex[str] = num;
                                        }
                                        else
                                            continue;
                                    }
                                    else if (selectNode.Attributes["ColdStorage"] == null || selectNode.Attributes["ColdStorage"].InnerText != "1")
                                    {
                                        strArray = new string[1] { str };
                                        int num = this.gvPaths.Rows.Add((object[])strArray);
                                        this._FilesFoldersList.Add(str);
                                        dicPathToIndex[str] = num;
                                    }
                                    else
                                        continue;
                                }
                            }
                            else if (this._settingsObj._OnlineSettings.IsFreeAccount)
                            {
                                // Exclusions follow the same split: a free account removes rows
                                // only for ColdStorage="1" items, and other accounts only for
                                // unmarked items.
                                if (selectNode.Attributes["ColdStorage"] != null && selectNode.Attributes["ColdStorage"].InnerText == "1")
                                {
                                    if (sourceIndex >= 0)
                                    {
                                        // RemoveAt shifts every later row up by one. List.Remove
                                        // and Dictionary.Remove drop only the entry for this exact
                                        // text, and List.Remove takes only its first occurrence.
                                        this.gvPaths.Rows.RemoveAt(sourceIndex);
                                        this._FilesFoldersList.Remove(str);
                                        dicPathToIndex.Remove(str);
                                    }
                                    else
                                        continue;
                                }
                                else
                                    continue;
                            }
                            else if (selectNode.Attributes["ColdStorage"] == null || selectNode.Attributes["ColdStorage"].InnerText != "1")
                            {
                                if (sourceIndex >= 0)
                                {
                                    this.gvPaths.Rows.RemoveAt(sourceIndex);
                                    this._FilesFoldersList.Remove(str);
                                    dicPathToIndex.Remove(str);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the file is missing or unreadable, or the root cannot be walked.
                // The error is logged and the caller gets false.
                CoreStaticMembers.ologger.LogToFile("Desc : " + ex.Message, LogActionStatus.Failure, LogActionType.Error);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Removes the selected rows from the grid and from _FilesFoldersList, matching list
        /// entries by cell text, so the first equal string in the list is the one dropped.
        /// </summary>
        private void btnDataSelectionRemove_Click(object sender, EventArgs e)
        {
            if (this.gvPaths.SelectedRows.Count > 0 && this.gvPaths.HasChildren)
            {
                foreach (DataGridViewRow selectedRow in this.gvPaths.SelectedRows)
                {
                    this._FilesFoldersList.Remove(selectedRow.Cells[0].Value.ToString());
                    this.gvPaths.Rows.RemoveAt(selectedRow.Index);
                }
                this._IsSaveRequired = true;
                this.RestartScanDataSelection();
            }
            // Runs whether or not anything was removed, so a click on an empty list also sets the
            // disabled red state.
            if (this._FilesFoldersList.Count != 0)
                return;
            this.btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.ButtonRedColor);
            this.btnDataSelectionRemove.Enabled = false;
            this.lblNoPathsXP.Visible = true;
        }

        /// <summary>
        /// The three end-time dropdowns are enabled exactly when the checkbox is checked.
        /// </summary>
        private void ckbEnableScheduleEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbEnableScheduleEnd.Checked)
            {
                this.ddlScheduleEndHour.Enabled = true;
                this.ddlScheduleEndMin.Enabled = true;
                this.ddlScheduleEndAMPM.Enabled = true;
            }
            else
            {
                this.ddlScheduleEndHour.Enabled = false;
                this.ddlScheduleEndMin.Enabled = false;
                this.ddlScheduleEndAMPM.Enabled = false;
            }
        }

        private void btnCencel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSecurityOptions_Click(object sender, EventArgs e)
        {
            // Opens the protection settings page only when IntelligentAndOCR is true and the
            // account's total space is nonzero. In every other case it opens the passcode
            // preferences page.
            this.GotoPage(this._settingsObj._OnlineSettings.IntelligentAndOCR() && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount != 0UL ? MainSmall.Pages.PanelProtectionSettings : MainSmall.Pages.PanelPasscodePrefrences);
        }

        /// <summary>
        /// This overload takes PreviewKeyDownEventArgs and does nothing.
        /// </summary>
        private void PreviewKey(object sender, PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// Only F1 does anything: it opens help. Every other key returns at once.
        /// </summary>
        private void PreviewKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F1)
                return;
            this.OpenHelp();
        }

        private void OnLnkSelectAll(object sender, EventArgs e)
        {
            this.SetAllSSCheckState(CheckState.Checked, true);
        }

        /// <summary>
        /// Unlike select-all, clearing also returns the data selection panel to its idle state.
        /// </summary>
        private void OnLinkClearAll(object sender, EventArgs e)
        {
            this.SetAllSSCheckState(CheckState.Unchecked, true);
            this.SetDataSelectionPanelIdleState();
        }

        /// <summary>
        /// Uses the same LinkBuilder id as btnDashBuySpace_Click, so both buttons open the same
        /// target.
        /// </summary>
        private void btnBuyMoreSpace_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }

        private void lblStatus_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the manager is paused for being out of time, this only resumes it. Otherwise it
        /// resumes, then either aborts and starts a smart scan (status Neutral_Backup) or starts a
        /// backup now. It clears the last online error only when that error equals 4026. Any
        /// exception is logged and the click has no further effect.
        /// </summary>
        private void lnkDashBoardRunNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused_OutOfTime)
                {
                    DalvoniaGUI.oBackupManager.vResumeBackup();
                }
                else
                {
                    DalvoniaGUI.oBackupManager.vResumeBackup();
                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Neutral_Backup)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup(false);
                        DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Smart, true);
                    }
                    else
                    {
                        DalvoniaGUI.oBackupManager.vStartBackupNow();
                    }
                    if ((int)DalvoniaGUI.LastOnlineError == 4026)
                    {
                        DalvoniaGUI.ResetOnlineErrorPublic();
                    }
                }
            }
            catch (Exception exception)
            {
                CoreStaticMembers.ologger.LogException("Exception calling run now. BM might not be initialized yet", exception);
            }
        }

        /// <summary>
        /// The dialog is modal and owned by this form. Nothing is read back from it here.
        /// </summary>
        private void lnkEncryptionPassword_LinkClicked(object sender, EventArgs e)
        {
            new EncryptionPassword().ShowDialog((IWin32Window)this);
        }

        private void lnkSchedule_LinkClicked(object sender, EventArgs e)
        {
            new Schedule().ShowDialog((IWin32Window)this);
        }

        private void lnkSwitchTurboSmart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DalvoniaGUI.oBackupManager.vChangeCPUMode(true);
        }

        /// <summary>
        /// Close does not end this method. Even when a passcode is set, the report threads may
        /// still be restarted and the dashboard page is still requested.
        /// </summary>
        private void btnWizardDone_Click(object sender, EventArgs e)
        {
            if (Settings.GetInstance()._Configurations.EnablePassCode && !string.IsNullOrEmpty(Settings.GetInstance()._Configurations.PassCode))
                this.Close();
            // Report threads restart only when a report manager exists and has stopped.
            if (DalvoniaGUI._reportManager != null && DalvoniaGUI._reportManager._ReportStopped)
                DalvoniaGUI._reportManager.StartReportThreads();
            GotoPage(MainSmall.Pages.PanelDashboard);
        }

        /// <summary>
        /// Maps the clicked edit button to its data category and opens that category's popup. A
        /// sender that is none of the six buttons returns before any popup opens.
        /// </summary>
        private void OnEditSS(object sender, EventArgs e)
        {
            Control control = sender as Control;
            DataSelectionType type = DataSelectionType.Music;
            if (control == btnEditOffice)
                type = DataSelectionType.Office;
            else if (control == btnEditPhotos)
                type = DataSelectionType.Pictures;
            else if (control == btnEditMusic)
                type = DataSelectionType.Music;
            else if (control == btnEditVideos)
                type = DataSelectionType.Videos;
            else if (control == btnEditFinance)
                type = DataSelectionType.Finance;
            else if (control == btnEditBooks)
                type = DataSelectionType.Books;
            else
                return;
            SmartDataPopup smartDataPopup = new SmartDataPopup(type);
            smartDataPopup.ShowDialog((IWin32Window)this);
            // Closing the popup without saving leaves the scan and the save flag untouched.
            if (!smartDataPopup.IsSaved())
                return;
            this.RestartScanDataSelection();
            this._IsSaveRequired = true;
        }

        private void ShowError(object sender, EventArgs e)
        {
            DalvoniaGUI.ShowOnlineError();
        }

        private void btnDashBuySpace_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }

        private void lnkForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(297, "");
        }

        private void lblcreatenew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.GotoPage(MainSmall.Pages.PanelCreateAccount);
        }

        /// <summary>
        /// The hover colors change only while AuthIdle is true, so the sign-in panel keeps its
        /// color while sign-in is in progress.
        /// </summary>
        private void pnlSignInBtn_MouseEnter(object sender, EventArgs e)
        {
            if (!AuthIdle)
                return;
            pnlSignInBtn.BackColor = ThemeLoader.GetColor(ColorIds.ButtonBlueMediumColor);
        }

        private void pnlSignInBtn_MouseLeave(object sender, EventArgs e)
        {
            if (!AuthIdle)
                return;
            pnlSignInBtn.BackColor = ThemeLoader.GetColor(ColorIds.ButtonLightGreenColor);
        }

        private void btnAuthClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds cold-storage state on the UI thread. Calls from other threads are passed
        /// through a synchronous Invoke. _coldStorageSS becomes the bitwise OR of every entry's
        /// dataType except Sync. For example, entries of Office, Music and Sync give Office |
        /// Music. Entries added by the file and folder buttons are Sync, so they never set bits.
        /// </summary>
        private void UpdateColdStorageBindings()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Delegate)new MainSmall.VoidDelegateNoParams(this.UpdateColdStorageBindings));
            }
            else
            {
                this._coldStorageSS = 0;
                foreach (ColdStorageDataObject storageDataObject in this._FilesFoldersListColdStorage.Values)
                {
                    if (storageDataObject.dataType != DalvoniaData.Sync)
                        this._coldStorageSS |= storageDataObject.dataType;
                }
                // Binding to a fresh List copy gives the grid a snapshot of the dictionary values.
                // Setting DataSource to null first makes the grid rebind even if it held the same
                // kind of list before.
                List<ColdStorageDataObject> storageDataObjectList = new List<ColdStorageDataObject>((IEnumerable<ColdStorageDataObject>)this._FilesFoldersListColdStorage.Values);
                this.gvPathsColdStorage.DataSource = (object)null;
                // With AutoGenerateColumns off, the grid keeps only its designer-defined columns
                // instead of adding one per property.
                this.gvPathsColdStorage.AutoGenerateColumns = false;
                this.gvPathsColdStorage.DataSource = (object)storageDataObjectList;
                this.RestartScanDataSelection();
            }
        }

        /// <summary>
        /// Adds a single file to the cold-storage list as a Sync entry, with no subfolders and an
        /// empty include mask. The entry is stored under the hash of its Name, so a second entry
        /// with the same Name replaces the first.
        /// </summary>
        private void btnAddFileColdStorage_Click(object sender, EventArgs e)
        {
            this._IsSaveRequired = true;
            CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog();
            // Failures while setting the start folder are ignored, and the dialog still opens.
            try
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.IsFolderPicker = false;
            }
            catch
            {
            }
            if (openFileDialog.ShowDialog() != CommonFileDialogResult.Ok)
                return;
            string str = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(openFileDialog.FileName));
            if (!this.IsDriveAllowed(str))
            {
                string message = "IDS_DRIVE_NOT_SUPPORTED";
                if (this._settingsObj.IsPolar())
                    message = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(message, true), SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                }.ShowDialog();
            }
            else
            {
                // Stops without change when an entry already has this text as both Path and Name,
                // compared ignoring case.
                foreach (KeyValuePair<ulong, ColdStorageDataObject> keyValuePair in this._FilesFoldersListColdStorage)
                {
                    if (string.Compare(keyValuePair.Value.Path, str, true) == 0 && string.Compare(keyValuePair.Value.Name, str, true) == 0)
                        return;
                }
                ZDataObj.ZPath zpath = new ZDataObj.ZPath();
                zpath.bIncludeSub = false;
                zpath.bIsSkipWatch = false;
                zpath.stPath = str;
                zpath.type = ZDataObj.ZPath.PathType.File;
                ZDataObj zdataObj1 = new ZDataObj();
                zdataObj1.DataPaths.Add(zpath);
                zdataObj1.Mask.stMask = "";
                zdataObj1.Mask.type = ZDataObj.ZMask.MaskType.Include_Mask;
                ColdStorageDataObject storageDataObject = new ColdStorageDataObject();
                storageDataObject.Name = str;
                storageDataObject.Path = str;
                storageDataObject.dataType = DalvoniaData.Sync;
                storageDataObject.dataObj.Add(zdataObj1);
                // UpdateColdStorageBindings also calls RestartScanDataSelection, so after an add
                // the scan is restarted twice.
                this._FilesFoldersListColdStorage[Platform.ComputeHash(storageDataObject.Name)] = storageDataObject;
                this.UpdateColdStorageBindings();
                if (this._FilesFoldersListColdStorage.Count > 0)
                {
                    this.btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ButtonOrangeLightColor);
                    this.btnRemoveColdStorage.Enabled = true;
                    this.lblNoPathsXPColdStorage.Visible = false;
                }
                this.RestartScanDataSelection();
            }
        }

        /// <summary>
        /// Same as the file handler, except the path gets PathHelper.AddBS and the entry is a
        /// Directory that includes subfolders. Its duplicate check and hash key both use that
        /// adjusted text.
        /// </summary>
        private void btnAddFolderColdStorage_Click(object sender, EventArgs e)
        {
            this._IsSaveRequired = true;
            CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog();
            openFileDialog.IsFolderPicker = true;
            if (openFileDialog.ShowDialog() != CommonFileDialogResult.Ok)
                return;
            string str = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(openFileDialog.FileName));
            if (!this.IsDriveAllowed(str))
            {
                string message = "IDS_DRIVE_NOT_SUPPORTED";
                if (this._settingsObj.IsPolar())
                    message = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(message, true), SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                }.ShowDialog();
            }
            else
            {
                string path = PathHelper.AddBS(str);
                foreach (KeyValuePair<ulong, ColdStorageDataObject> keyValuePair in this._FilesFoldersListColdStorage)
                {
                    if (string.Compare(keyValuePair.Value.Path, path, true) == 0 && string.Compare(keyValuePair.Value.Name, path, true) == 0)
                        return;
                }
                ZDataObj.ZPath zpath = new ZDataObj.ZPath();
                zpath.bIncludeSub = true;
                zpath.bIsSkipWatch = false;
                zpath.stPath = path;
                zpath.type = ZDataObj.ZPath.PathType.Directory;
                ZDataObj zdataObj1 = new ZDataObj();
                zdataObj1.DataPaths.Add(zpath);
                zdataObj1.Mask.stMask = "";
                zdataObj1.Mask.type = ZDataObj.ZMask.MaskType.Include_Mask;
                ColdStorageDataObject storageDataObject = new ColdStorageDataObject();
                storageDataObject.Name = path;
                storageDataObject.Path = path;
                storageDataObject.dataType = DalvoniaData.Sync;
                storageDataObject.dataObj.Add(zdataObj1);
                this._FilesFoldersListColdStorage[Platform.ComputeHash(storageDataObject.Name)] = storageDataObject;
                this.UpdateColdStorageBindings();
                // The count is at least one after the insert above, so the remove button is always
                // turned on here.
                if (this._FilesFoldersListColdStorage.Count <= 0)
                    return;
                this.btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ButtonOrangeLightColor);
                this.btnRemoveColdStorage.Enabled = true;
                this.lblNoPathsXPColdStorage.Visible = false;
            }
        }

        /// <summary>
        /// The save flag is set even when no rows are selected.
        /// </summary>
        private void btnRemoveColdStorage_Click(object sender, EventArgs e)
        {
            this._IsSaveRequired = true;
            if (this.gvPathsColdStorage.SelectedRows.Count > 0 && this.gvPathsColdStorage.HasChildren)
            {
                foreach (DataGridViewRow selectedRow in this.gvPathsColdStorage.SelectedRows)
                {
                    // The key is recomputed from the first cell's text, so a row is removed only
                    // if that text hashes to the same key the add handlers computed from Name.
                    ulong key = Platform.ComputeHash(selectedRow.Cells[0].Value.ToString());
                    this._FilesFoldersListColdStorage.Remove(key);
                }
                this.UpdateColdStorageBindings();
                this.RestartScanDataSelection();
            }
            // Runs after every click. An empty cold-storage list disables the button, turns it red
            // and shows the placeholder label.
            if (this._FilesFoldersListColdStorage.Count != 0)
                return;
            this.btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ButtonRedColor);
            this.btnRemoveColdStorage.Enabled = false;
            this.lblNoPathsXPColdStorage.Visible = true;
        }
        /// <summary>
        /// Sets each listed category node under Policy/Data to "0" and writes the file back. A
        /// missing policy file or a missing Data node returns without writing. A missing category
        /// node is skipped, and other nodes keep their values. The file is saved even if none of
        /// the listed nodes exist.
        /// </summary>
        private void ResetSS()
        {
            if (!ZlpIOHelper.FileExists(this._settingsObj._DalvoniaPaths.PolicyXMLPath))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(this._settingsObj._DalvoniaPaths.PolicyXMLPath);
            if (doc.SelectSingleNode("Policy/Data") == null)
                return;
            XmlNode xmlNode1 = doc.SelectSingleNode("Policy/Data/Mail");
            if (xmlNode1 != null)
                xmlNode1.InnerText = "0";
            XmlNode xmlNode2 = doc.SelectSingleNode("Policy/Data/Desktop");
            if (xmlNode2 != null)
                xmlNode2.InnerText = "0";
            XmlNode xmlNode3 = doc.SelectSingleNode("Policy/Data/Documents");
            if (xmlNode3 != null)
                xmlNode3.InnerText = "0";
            XmlNode xmlNode4 = doc.SelectSingleNode("Policy/Data/Office");
            if (xmlNode4 != null)
                xmlNode4.InnerText = "0";
            XmlNode xmlNode5 = doc.SelectSingleNode("Policy/Data/Videos");
            if (xmlNode5 != null)
                xmlNode5.InnerText = "0";
            XmlNode xmlNode6 = doc.SelectSingleNode("Policy/Data/Bookmarks");
            if (xmlNode6 != null)
                xmlNode6.InnerText = "0";
            XmlNode xmlNode7 = doc.SelectSingleNode("Policy/Data/Photos");
            if (xmlNode7 != null)
                xmlNode7.InnerText = "0";
            XmlNode xmlNode8 = doc.SelectSingleNode("Policy/Data/Music");
            if (xmlNode8 != null)
                xmlNode8.InnerText = "0";
            XmlNode xmlNode9 = doc.SelectSingleNode("Policy/Data/Books");
            if (xmlNode9 != null)
                xmlNode9.InnerText = "0";
            XmlNode xmlNode10 = doc.SelectSingleNode("Policy/Data/Financial");
            if (xmlNode10 != null)
                xmlNode10.InnerText = "0";
            doc.Save(this._settingsObj._DalvoniaPaths.PolicyXMLPath);
        }
    }
}
