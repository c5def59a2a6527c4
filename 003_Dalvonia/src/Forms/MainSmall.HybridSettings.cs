/*
 * Event handlers for the small main form's activation pages and its hybrid backup settings page.
 * Most handlers keep dependent controls enabled, disabled and coloured to match the checkbox or
 * radio button they hang off. SaveHybridSettings reads the hybrid controls, validates them, and
 * writes them into the Settings singleton. Along the way it may test a remote connection, probe
 * the target folder by writing a file, and ask the user to confirm a location change. Its out
 * flags tell the caller whether a restart and an index deletion are needed, and RestartBackup
 * aborts and restarts the hybrid scan, optionally deleting the index files. Sign-in handlers store
 * credentials in form fields that ActivateNewMachine later reads.
 */
namespace Dalvonia.Forms
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using DalvoniaSharedLib;
    using Dalvonia;
    using Dalvonia.CommonTypes;
    using Dalvonia.Forms.SocialLogin;

    public partial class MainSmall : Form
    {
        /// <summary>
        /// The limit prompt appears only when a machine is already backed up, it has a positive
        /// capacity, its plan is RegularYearly, and no computer slots are free. With capacity 3 and
        /// 3 used, the remainder is 0 and the prompt is shown. With 2 used, the remainder is 1 and
        /// activation runs directly. Activation runs only if the prompt was skipped or returned OK.
        /// </summary>
        private void btnCreateNewBackup_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if (((_backedUpMachine != null) && (_backedUpMachine.ComputersCapacity > 0)) && ((_backedUpMachine.PlanType == OnlineSettings.PlanType.RegularYearly) && ((_backedUpMachine.ComputersCapacity - _backedUpMachine.UsedComputers) <= 0)))
            {
                // The prompt receives the larger of the two used-space values, so cold 40 and
                // instant 25 pass 40. MachineInfo gives the dialog the sign-in credentials and the
                // backed-up machine's GUID.
                Dalvonia.ArchiveForms.ArchivePrompt prompt = new Dalvonia.ArchiveForms.ArchivePrompt(_backedUpMachine.ComputerName, (_backedUpMachine.UsedSpaceColde > _backedUpMachine.UsedSpaceInstant) ? _backedUpMachine.UsedSpaceColde : _backedUpMachine.UsedSpaceInstant, _backedUpMachine.LastActivity) {
                    MachineInfo = new MachineInfo { 
                        AccountEmail = _signinEmail,
                        AccountPassWord = _signinPassword,
                        MachineGUID = _backedUpMachine.MachineGUID
                    }
                };
                flag = prompt.ShowDialog() == DialogResult.OK;
            }
            if (flag)
            {
                // The credentials and activation type come from fields set by an earlier sign-in
                // handler such as btnFacebook_Click.
                ActivateNewMachine(_signinEmail, _signinPassword, _activationType, _signinActivationToken, _email3);
            }
        }

        private void btnCancelImport_Click(object sender, EventArgs e)
        {
            // The dialog defaults to No (Button2). Any answer other than No aborts the running
            // import, if there is one, and returns to the activation options page.
            if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_ABORT_VERIFY"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.No)
            {
                if (_importArchiveManager != null)
                {
                    _importArchiveManager.AbortArchive();
                }
                GotoPage(Pages.PanelSelectActivationOption);
            }
        }

        /// <summary>
        /// Marshals itself onto the UI thread with a synchronous Invoke and re-enters there, where
        /// InvokeRequired is false. The delegate is cached in _delContIdle so repeated cross-thread
        /// calls reuse one instance. Any exception, including one raised through Invoke, is logged
        /// and swallowed, so worker-thread callers never see a failure.
        /// </summary>
        private void SetContinueBackupIdle()
        {
            try
            {
                if (InvokeRequired)
                {
                    if (_delContIdle == null)
                    {
                        _delContIdle = SetContinueBackupIdle;
                    }
                    Invoke(_delContIdle);
                }
                else
                {
                    // This branch is the exact reverse of SetContinueBackupWorking: it hides the
                    // loader and re-enables both buttons with the active colour. A control added
                    // to one method needs the matching change in the other.
                    pnlCreateBackupLoader.Visible = false;
                    btnCreateNewBackup.Enabled = true;
                    btnContinueBackup.Enabled = true;
                    btnContinueBackup.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE);
                    btnCreateNewBackup.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE);
                }
            }
            catch (Exception exception)
            {
                CoreStaticMembers.ologger.LogException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Uses the same marshal-and-re-enter pattern as SetContinueBackupIdle, with its own cached
        /// delegate _delContWork.
        /// </summary>
        private void SetContinueBackupWorking()
        {
            try
            {
                if (InvokeRequired)
                {
                    if (_delContWork == null)
                    {
                        _delContWork = SetContinueBackupWorking;
                    }
                    Invoke(_delContWork);
                }
                else
                {
                    pnlCreateBackupLoader.Visible = true;
                    btnContinueBackup.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
                    btnCreateNewBackup.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
                    btnCreateNewBackup.Enabled = false;
                    btnContinueBackup.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                CoreStaticMembers.ologger.LogException(exception.Message, exception);
            }
        }

        /// <summary>
        /// The status label's text picks the mode. If the text contains the upload-issue resource
        /// string, a help link opens. Otherwise the path shown in the status is read from
        /// lblStatus.Tag, and an empty tag does nothing.
        /// </summary>
        private void lnkIgnore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lblStatus.Text.Contains(GHelper.GetResourceString("IDS_UPLOAD_ISSUE")))
            {
                LinkBuilder.GetInstance().GoLinkId(0x16e, "");
            }
            else
            {
                string tag = (string) lblStatus.Tag;
                if (string.IsNullOrEmpty(tag))
                {
                    return;
                }
                // Returns when an ignore dialog for the same path is already open. If
                // lastIgnorePath is "", the test is !(true||…), which is false, so the code
                // proceeds. If it equals tag, the test is !(false||false), which is true, so the
                // code returns. If the paths differ, the test is !(false||true), which is false,
                // so the code proceeds.
                if (!(string.IsNullOrEmpty(lastIgnorePath) || (lastIgnorePath.CompareTo(tag) != 0)))
                {
                    return;
                }
                // A C# lock is re-entrant on the same thread, and a modal ShowDialog keeps pumping
                // UI messages. A second click during the dialog can therefore pass the lock, and
                // it is the lastIgnorePath check above that blocks the duplicate. lastIgnorePath
                // is cleared only after the dialog closes.
                lock (ignoreLock)
                {
                    IgnoreFile file = new IgnoreFile(tag) {
                        StartPosition = FormStartPosition.CenterParent
                    };
                    lastIgnorePath = tag;
                    file.ShowDialog();
                    lastIgnorePath = "";
                }
            }
        }

        /// <summary>
        /// The master hybrid checkbox gates every hybrid control. txtSize also needs the limit box
        /// checked, and the credential boxes also need password protection checked. The
        /// non-short-circuit &amp; on two bools gives the same result as &amp;&amp;. Buttons are
        /// recoloured together with their Enabled state so their look matches.
        /// </summary>
        private void ckbEnableHybridBackup_CheckedChanged(object sender, EventArgs e)
        {
            ckbHybridLimitSize.Enabled = ckbEnableHybridBackup.Checked;
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
            txtHybridLocation.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridBrowse.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridBrowse.BackColor = ckbEnableHybridBackup.Checked ? Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE) : Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
            btnHybridReIndex.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridReIndex.BackColor = ckbEnableHybridBackup.Checked ? Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE) : Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
            btnHybridFilters.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridFilters.BackColor = ckbEnableHybridBackup.Checked ? Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE) : Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
            ckbEnableHybridPasswordProtection.Enabled = ckbEnableHybridBackup.Checked;
            txtHybridPasswordProtectionUsername.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
            txtHybridPasswordProtectionPassword.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
        }

        private void lnkActCodeLearn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new LinkBuilder().GoLinkId(0x16a, "");
        }

        /// <summary>
        /// Applies the same two-checkbox rule as the master handler, so both handlers must stay in
        /// step.
        /// </summary>
        private void ckbLimitSize_CheckedChanged(object sender, EventArgs e)
        {
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
        }

        private void cbWedWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbThurWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbMonWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbSunWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbSatWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbFriWeeklyTran_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void pnlSettingsHeader_Paint(object sender, PaintEventArgs e)
        {
        }

        private void pnlSQLDatabases_Paint(object sender, PaintEventArgs e)
        {
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This handler and rbManualPath_CheckedChanged set the same four controls to the same
        /// state for a given selection. Whichever fires last, the result is consistent.
        /// </summary>
        private void rbLocalPath_CheckedChanged(object sender, EventArgs e)
        {
            lbltmpBackupLocation.Enabled = rbLocalPath.Checked;
            cmbLocalDrives.Enabled = rbLocalPath.Checked;
            lblManualPath.Enabled = !rbLocalPath.Checked;
            txtManualPath.Enabled = !rbLocalPath.Checked;
        }

        private void rbManualPath_CheckedChanged(object sender, EventArgs e)
        {
            lbltmpBackupLocation.Enabled = !rbManualPath.Checked;
            cmbLocalDrives.Enabled = !rbManualPath.Checked;
            lblManualPath.Enabled = rbManualPath.Checked;
            txtManualPath.Enabled = rbManualPath.Checked;
        }

        /// <summary>
        /// Refresh failures are logged rather than shown to the user.
        /// </summary>
        private void btnRefreshTreeListView_Click(object sender, EventArgs e)
        {
            try
            {
                Genie_ShellTreeList1.RefreshSelection();
            }
            catch (Exception exception)
            {
                CoreStaticMembers.ologger.LogException("Exception refreshing tree", exception);
            }
        }

        private void lblSocialMedia_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Repeats the credential-box rule from the master handler, so toggling either checkbox
        /// gives the same enabled state.
        /// </summary>
        private void ckbEnablePWProtection_CheckedChanged(object sender, EventArgs e)
        {
            txtHybridPasswordProtectionPassword.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
            txtHybridPasswordProtectionUsername.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
        }

        private void pnlSQLSchedule_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Proceeds only when the dialog was not cancelled and the login reported SUCCESS. The
        /// stored fields and activation type are what ActivateNewMachine receives later, and
        /// GetServerURL is then called with the Facebook user ID and an empty second argument.
        /// </summary>
        private void btnFacebook_Click(object sender, EventArgs e)
        {
            try
            {
                FacebookLogin login = new FacebookLogin();
                if ((login.ShowDialog() != DialogResult.Cancel) && (login.ExitCode == DalvoniaSharedLib.DalvoniaErrorCodes.SUCCESS))
                {
                    _signinEmail = login.UserID;
                    _signinPassword = login.UserID;
                    _activationType = MachineInfo.ActivationType.Facebook;
                    _email3 = login.Email;
                    GetServerURL(_signinEmail, "");
                }
            }
            catch (Exception exception)
            {
                CoreStaticMembers.ologger.LogException("Failed loading facebook", exception);
            }
        }

        /// <summary>
        /// syncOnly is set before navigation so the target page sees the chosen mode.
        /// </summary>
        private void btnSyncBackup_Click(object sender, EventArgs e)
        {
            syncOnly = false;
            GotoPage(Pages.PanelDataSelection);
        }

        /// <summary>
        /// Sync-only skips data selection: it marks the activation state Normal and goes straight
        /// to the congratulations page.
        /// </summary>
        private void btnSyncOnly_Click(object sender, EventArgs e)
        {
            syncOnly = true;
            Settings.GetInstance().SetState(Settings.ActivationState.Normal);
            GotoPage(Pages.PanelCongrats);
        }

        /// <summary>
        /// The view mode must be set before ShowPendingFilesPublic so the list opens on the scan
        /// results.
        /// </summary>
        private void lnkSkippedFiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BackupManager.BackupList.SelectedMode = BackupManager.ViewMode.View_Scan_Result;
            DalvoniaGUI.ShowPendingFilesPublic(false);
        }

        private void pnlCongrats_Paint(object sender, PaintEventArgs e)
        {
        }

        private void btnWelcomeAOSNext_Click(object sender, EventArgs e)
        {
            // The dashboard opens in Deployment view only when IsDeployment() is true, and with no
            // special view otherwise.
            DalvoniaGUI.sysTray.OpenDashExt(IsDeployment() ? ViewModes.Deployment : ViewModes.None);
        }

        /// <summary>
        /// The four power-action radio buttons, the force-close checkbox and its warning image are
        /// enabled or disabled together with the checkbox.
        /// </summary>
        private void ckbPostBackupPowerActions_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbPostBackupPowerActions.Checked)
            {
                rdbShutdown.Enabled = true;
                rdbRestart.Enabled = true;
                rdbHibernate.Enabled = true;
                rdbLogoff.Enabled = true;
                ckbForceClose.Enabled = true;
                imgForceCloseWarning.Enabled = true;
            }
            else
            {
                rdbShutdown.Enabled = false;
                rdbRestart.Enabled = false;
                rdbHibernate.Enabled = false;
                rdbLogoff.Enabled = false;
                ckbForceClose.Enabled = false;
                imgForceCloseWarning.Enabled = false;
            }
        }

        private void lnkBlockLevelSpecificFiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new BlockLevelFiles { StartPosition = FormStartPosition.CenterParent }.ShowDialog(this);
        }

        /// <summary>
        /// Although attached to the location box, this handler cleans txtSize. The
        /// processingSizeLimit flag makes a re-entrant call a no-op while the handler rewrites the
        /// text. The caret is then moved to the end, because replacing Text resets it.
        /// </summary>
        private void txtHybridLocation_TextChanged(object sender, EventArgs e)
        {
            if (!processingSizeLimit)
            {
                processingSizeLimit = true;
                string text = txtSize.Text;
                // str2 is the previous text minus its last character, so "123" gives "12".
                // Cleaning is skipped when the current text is empty or equals str2, which is a
                // single trailing deletion. If the previous text was "123", the text "12" is left
                // alone, while "12a" is passed through Licrgx.Replace.
                string str2 = (previousHybLimitText == string.Empty) ? string.Empty : previousHybLimitText.Substring(0, previousHybLimitText.Length - 1);
                if ((text.Length > 0) && (text != str2))
                {
                    txtSize.Text = string.Empty;
                    text = Licrgx.Replace(text, "");
                    txtSize.Text = text;
                }
                // The cleaned text becomes the baseline for the next change's single-deletion
                // comparison.
                previousHybLimitText = txtSize.Text;
                txtSize.SelectionStart = txtSize.Text.Length;
                processingSizeLimit = false;
            }
        }

        /// <summary>
        /// Uses the same cleaning scheme for txtThumbSize, with its own guard flag and
        /// previous-text field, so the two boxes never share state.
        /// </summary>
        private void txtThumbSize_TextChanged(object sender, EventArgs e)
        {
            if (!processingThumbSizeLimit)
            {
                processingThumbSizeLimit = true;
                string text = txtThumbSize.Text;
                string str2 = (previousThumbLimitText == string.Empty) ? string.Empty : previousThumbLimitText.Substring(0, previousThumbLimitText.Length - 1);
                if ((text.Length > 0) && (text != str2))
                {
                    txtThumbSize.Text = string.Empty;
                    text = Licrgx.Replace(text, "");
                    txtThumbSize.Text = text;
                }
                previousThumbLimitText = txtThumbSize.Text;
                txtThumbSize.SelectionStart = txtThumbSize.Text.Length;
                processingThumbSizeLimit = false;
            }
        }

        private void txtHybridLocation_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a folder picker that starts at the current hybrid location when one is set. A
        /// cancelled dialog, or a name that normalises to empty, leaves the text box unchanged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog {
                IsFolderPicker = true,
                Title = GHelper.GetResourceString("APP_TITLE")
            };
            if (!string.IsNullOrEmpty(txtHybridLocation.Text))
            {
                dialog.InitialDirectory = txtHybridLocation.Text;
            }
            if ((dialog.ShowDialog() == CommonFileDialogResult.Ok) && !string.IsNullOrEmpty(DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(dialog.FileName))))
            {
                // The picked name is expanded with GetWindowsLongPathName and stripped of the
                // long-path prefix, the same two steps the test above used.
                string selectedFolder = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(dialog.FileName));
                // HybridFolderName is appended unless the selected path already contains it, which
                // is a case-sensitive substring test. Picking D:\Backups gives D:\Backups combined
                // with that folder name, and the result is then passed through AddBS.
                txtHybridLocation.Text = DalvoniaSharedLib.PathHelper.AddBS(selectedFolder.Contains(Settings.GetInstance().HybridFolderName) ? selectedFolder : ZetaLongPaths.ZlpPathHelper.Combine(selectedFolder, Settings.GetInstance().HybridFolderName));
            }
        }

        /// <summary>
        /// Returns true only when hybrid backup and password protection are both checked. If the
        /// folder is not reachable as a directory, a connection test is always needed. Otherwise it
        /// is needed when the stored password, user name or folder differs (compared ordinally
        /// ignoring case, so D:\Hyb equals d:\hyb), or when stored protection was off.
        /// </summary>
        private bool IsValidationRequired()
        {
            if ((ckbEnableHybridBackup.Checked && ckbEnableHybridPasswordProtection.Checked) && !ZetaLongPaths.ZlpIOHelper.DirectoryExists(txtHybridLocation.Text))
            {
                return true;
            }
            if (ckbEnableHybridBackup.Checked && ckbEnableHybridPasswordProtection.Checked)
            {
                return !string.Equals(Settings.GetInstance()._Configurations.HybridPasswordProtectionPassword, txtHybridPasswordProtectionPassword.Text, StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(Settings.GetInstance()._Configurations.HybridPasswordProtectionUserName, txtHybridPasswordProtectionUsername.Text, StringComparison.OrdinalIgnoreCase)
                    || !string.Equals(Settings.GetInstance()._Configurations.HybridBackupFolder, txtHybridLocation.Text, StringComparison.OrdinalIgnoreCase)
                    || (ckbEnableHybridPasswordProtection.Checked != Settings.GetInstance()._Configurations.EnabledHybridPasswordProtection);
            }
            return false;
        }

        /// <summary>
        /// The callback shows the named resource message. With flag true it offers OK/Cancel,
        /// otherwise only OK, and it returns true only when the user presses OK. The method returns
        /// whatever ValidateConnectionToRemoteNetworkLocation returns for the location and
        /// credentials in the text boxes.
        /// </summary>
        private bool IsConnectionSuccessfullyCreated()
        {
            Func<string, bool, bool> action = delegate (string msg, bool flag) {
                return GHelper.GMessageBox(GHelper.GetResourceString(msg), GHelper.GetResourceString("APP_TITLE"), flag ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.OK;
            };
            return Dalvonia.HybridBackup.HybridNetworkLocationsAccess.INSTANCE.ValidateConnectionToRemoteNetworkLocation(txtHybridLocation.Text, txtHybridPasswordProtectionPassword.Text, txtHybridPasswordProtectionUsername.Text, action);
        }

        /// <summary>
        /// Returns false on the first failed check and true once settings are saved. bNeedRestart
        /// becomes true when the enabled state changes or the folder moves. bDeleteDB becomes true
        /// when the folder moves. Each failure path calls btnHybrid_Click before its message box.
        /// </summary>
        private bool SaveHybridSettings(out bool bNeedRestart, out bool bDeleteDB)
        {
            bNeedRestart = false;
            bDeleteDB = false;
            Settings settings = Settings.GetInstance();
            if (ckbEnableHybridBackup.Checked && string.IsNullOrEmpty(txtHybridLocation.Text))
            {
                btnHybrid_Click(this, null);
                GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
            // A restart is needed whenever the enabled checkbox differs from the saved
            // configuration. Later steps can only raise this flag, never clear it.
            bNeedRestart = ckbEnableHybridBackup.Checked != settings._Configurations.EnbaleHybridBackup;
            bool flag2 = false;
            // Password protection requires both a user name and a password to be non-empty.
            if (ckbEnableHybridBackup.Checked && (ckbEnableHybridPasswordProtection.Checked && (string.IsNullOrEmpty(txtHybridPasswordProtectionUsername.Text) || string.IsNullOrEmpty(txtHybridPasswordProtectionPassword.Text))))
            {
                btnHybrid_Click(this, null);
                GHelper.GMessageBox(GHelper.GetResourceString("USERNAME_OR_PASSWORD_INCORRECT"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
            // Short-circuit evaluation means no connection is attempted when nothing relevant
            // changed.
            if (IsValidationRequired() && !IsConnectionSuccessfullyCreated())
            {
                return false;
            }
            settings._Configurations.EnabledHybridPasswordProtection = ckbEnableHybridPasswordProtection.Checked;
            settings._Configurations.HybridPasswordProtectionPassword = txtHybridPasswordProtectionPassword.Text;
            settings._Configurations.HybridPasswordProtectionUserName = txtHybridPasswordProtectionUsername.Text;
            if (ckbEnableHybridBackup.Checked)
            {
                string text = txtHybridLocation.Text;
                string hybridBackupFolder = settings._Configurations.HybridBackupFolder;
                bool bEmptyFolder = false;
                // Trailing slashes are removed from both paths, so "D:\H\" and "D:\H" compare
                // equal. The trimmed copy is used only for the checks here; the value saved later
                // is the untrimmed text box content.
                while (text.EndsWith(@"/") || text.EndsWith(@"\"))
                {
                    text = text.TrimEnd(new char[] { '\\', '/' });
                }
                while (hybridBackupFolder.EndsWith(@"/") || hybridBackupFolder.EndsWith(@"\"))
                {
                    hybridBackupFolder = hybridBackupFolder.TrimEnd(new char[] { '\\', '/' });
                }
                // A missing folder is created and then write-probed with dummy.txt. flag2 records
                // that this call created the folder, so a declined location change can remove it
                // again.
                if (!ZetaLongPaths.ZlpIOHelper.DirectoryExists(text))
                {
                    try
                    {
                        ZetaLongPaths.ZlpIOHelper.CreateDirectory(text);
                        FileStream fileStream = new ZetaLongPaths.ZlpFileInfo(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt")).OpenCreate();
                        if (!ZetaLongPaths.ZlpIOHelper.FileExists(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        // The stream from OpenCreate is closed before the delete, because Windows
                        // refuses to delete a file that still has an open handle.
                        if (fileStream != null) fileStream.Close();
                        ZetaLongPaths.ZlpIOHelper.DeleteFile(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt"));
                        flag2 = true;
                    }
                    catch (Exception exception)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", exception);
                        btnHybrid_Click(this, null);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                else if (string.Compare(text, hybridBackupFolder, true) != 0)
                {
                    // A different, existing folder that holds any files or subfolders needs
                    // explicit consent. The dialog defaults to No.
                    if ((ZetaLongPaths.ZlpIOHelper.GetFiles(text, "*.*").Length != 0) || (ZetaLongPaths.ZlpIOHelper.GetDirectories(text, "*").Length != 0))
                    {
                        btnHybrid_Click(this, null);
                        if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_DIRECTORY_ALREADY_EXIST"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    try
                    {
                        FileStream stream2 = new ZetaLongPaths.ZlpFileInfo(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt")).OpenCreate();
                        if (!ZetaLongPaths.ZlpIOHelper.FileExists(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        if (stream2 != null) stream2.Close();
                        ZetaLongPaths.ZlpIOHelper.DeleteFile(ZetaLongPaths.ZlpPathHelper.Combine(text, "dummy.txt"));
                    }
                    catch (Exception exception2)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", exception2);
                        btnHybrid_Click(this, null);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    // The folder is emptied once any location-change prompt is accepted, and the
                    // old index is deleted through bDeleteDB, so the hybrid backup is rebuilt from
                    // scratch in the new location.
                    bEmptyFolder = true;
                    bDeleteDB = true;
                    bNeedRestart = true;
                }
                // Confirms the move only when a previous folder was configured and differs. For
                // example, saved D:\Old and new E:\New that does not exist: E:\New is created,
                // probed and the user is asked. Answering No deletes E:\New and returns false. A
                // first-time save with no stored folder skips this prompt.
                if (!string.IsNullOrEmpty(hybridBackupFolder) && (string.Compare(hybridBackupFolder, text, true) != 0))
                {
                    btnHybrid_Click(this, null);
                    if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_LOCATION_CHANGE"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        if (flag2)
                        {
                            ZetaLongPaths.ZlpIOHelper.DeleteDirectory(text, false);
                        }
                        return false;
                    }
                    bDeleteDB = true;
                    bNeedRestart = true;
                }
                // Emptying is delayed until every prompt has been accepted, so a declined change
                // leaves existing content untouched.
                if (bEmptyFolder)
                {
                    DalvoniaSharedLib.PathHelper.ZetaEmptyDirectory(text);
                }
            }
            if (ckbEnableHybridBackup.Checked)
            {
                if (ckbHybridLimitSize.Checked)
                {
                    // num starts at 1, so if the server value cannot be parsed the error message
                    // still shows 1. An empty box counts as 0 and always fails. With a minimum of
                    // 5 and input "3", the box is reset to "5" and the method returns false. With
                    // input "abc", Convert throws and the catch shows the message.
                    int num = 1;
                    try
                    {
                        num = int.Parse((string) Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB", Settings.SettingsType.SERVER));
                        int num2 = string.IsNullOrEmpty(txtSize.Text) ? 0 : Convert.ToInt32(txtSize.Text);
                        if (num2 < num)
                        {
                            btnHybrid_Click(this, null);
                            GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_HYBRID_LIMIT_LOW"), num), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            txtSize.Text = num.ToString();
                            return false;
                        }
                        settings._Configurations.HybridSizeinGB = Convert.ToInt32(txtSize.Text);
                    }
                    catch (Exception exception3)
                    {
                        CoreStaticMembers.ologger.LogException("Error parsing hybrid limit", exception3);
                        GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_HYBRID_LIMIT_LOW"), num), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                // The folder and limit flag are written only while hybrid is enabled, so disabling
                // keeps the previous values in the configuration.
                settings._Configurations.HybridBackupFolder = txtHybridLocation.Text;
                settings._Configurations.LimitHybridBackupSize = ckbHybridLimitSize.Checked;
            }
            settings._Configurations.EnbaleHybridBackup = ckbEnableHybridBackup.Checked;
            // The config and the password-protection file are saved only after every field is
            // assigned. When both hybrid and protection are on,
            // DisconnectFromRemoteNetworkLocation is then called.
            settings.SaveConfig();
            settings.SaveHybridPasswordProtectionFile();
            if (Settings.GetInstance()._Configurations.EnbaleHybridBackup && Settings.GetInstance()._Configurations.EnabledHybridPasswordProtection)
            {
                Dalvonia.HybridBackup.HybridNetworkLocationsAccess.INSTANCE.DisconnectFromRemoteNetworkLocation();
            }
            return true;
        }

        /// <summary>
        /// Re-indexing starts only after a successful save. The restart and delete-index flags are
        /// ignored here.
        /// </summary>
        private void btnReIndex_Click(object sender, EventArgs e)
        {
            bool flag;
            bool flag2;
            if (SaveHybridSettings(out flag, out flag2))
            {
                new Dalvonia.Forms.Hybrid.HybridReindexProgress().ShowDialog();
            }
        }

        /// <summary>
        /// A full restart happens only when a backup manager exists and activation is Normal.
        /// Aborting comes first, so the running backup stops before its index files are removed.
        /// Then an incremental hybrid scan is queued: if the manager is idle it starts now, and if
        /// it is active it is paused. Otherwise only the optional file deletion runs.
        /// </summary>
        private void RestartBackup(bool bDeleteDB)
        {
            if ((DalvoniaGUI.oBackupManager != null) && (Settings.GetInstance()._State == Settings.ActivationState.Normal))
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                if (bDeleteDB)
                {
                    try
                    {
                        // Deletion errors, such as a file that is already gone, are swallowed so
                        // the restart still proceeds.
                        ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (Exception)
                    {
                    }
                }
                DalvoniaGUI.oBackupManager.vStartBackup(BackupManager.ScanType.SCAN_TYPE_INCREMENTAL_HYBRIDBACKUP, true);
                if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_IDLE)
                {
                    DalvoniaGUI.oBackupManager.vStartBackupNow();
                }
                else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_ACTIVE)
                {
                    DalvoniaGUI.oBackupManager.vPauseBackup();
                }
            }
            else if (bDeleteDB)
            {
                try
                {
                    ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                    ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                }
                catch (Exception)
                {
                }
            }
        }

        private void lnkMoreHybridInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(0x151, "");
        }

        private void btnFilters_Click(object sender, EventArgs e)
        {
            new Dalvonia.Forms.Hybrid.HybridFilters().ShowDialog();
        }

        /// <summary>
        /// Only becoming visible matters: the pending close timer is stopped, the window is brought
        /// to the foreground, and the UI state is reset. Hiding does nothing.
        /// </summary>
        private void MainSmall_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                if (_closeTimer != null)
                {
                    _closeTimer.Stop();
                }
                GMessageBox.Win32.SetForegroundWindow(Handle);
                SwitchUIState(false, false, false);
            }
        }

        /// <summary>
        /// Account creation is available only after the license is accepted; the cursor and colour
        /// follow the same state.
        /// </summary>
        private void ckbAcceptLicense_CheckedChanged(object sender, EventArgs e)
        {
            btnCreateAccount.Enabled = ckbAcceptLicense.Checked;
            btnCreateAccount.BackColor = ckbAcceptLicense.Checked ? Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE) : Theme.ThemeLoader.GetColor(Theme.ColorIds.PANEL_ORANGE_DISABLED);
            btnCreateAccount.Cursor = ckbAcceptLicense.Checked ? Cursors.Hand : Cursors.Default;
        }

        private void ImgSignupTitle_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(0x15b, "");
        }

        private void lnkLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(0x15a, "");
        }

        /// <summary>
        /// The thumbnail size can be edited only while streaming is enabled.
        /// </summary>
        private void ckbEnableStreaming_CheckedChanged(object sender, EventArgs e)
        {
            txtThumbSize.Enabled = ckbEnableStreaming.Checked;
        }

        private void lnkWifi_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new Wifi.WifiWhiteList(null).ShowModal();
        }
    }
}
