/*
 * Switches the settings, sign-up and sign-in screens between a busy look and an idle look, and
 * refreshes the dashboard's status text, counts and backup times from the shared
 * DalvoniaGUI._lastBackupStatus. Each UI method first checks InvokeRequired. When it is called off
 * the UI thread, it runs itself again through a delegate cached in a form field, with any
 * arguments packed into an object array that is reused across calls. Invoke makes the caller wait,
 * while BeginInvoke only queues the call. UpdateDashboardUI is the entry point: it calls the
 * status, count, time, space and speed updaters in a fixed order. Exceptions go to the core
 * logger, except in UpdateStatusString, which drops them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using System.Linq;
using Cursors = System.Windows.Forms.Cursors;
using Exception = System.Exception;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Pairs a number with a display name for a combo box item. The throttle list binds
        /// DisplayMember to "Name" and ValueMember to "Value", so both must stay public properties
        /// for data binding to find them.
        /// </summary>
        public class TimeItem
        {
            int _Value;
            public int Value
            {
                set { _Value = value; }
                get { return _Value; }
            }

            string _Name;
            public string Name
            {
                set { _Name = value; }
                get { return _Name; }
            }

            public TimeItem(int iValue, string sName)
            {
                _Value = iValue;
                _Name = sName;
            }
        }
        /// <summary>
        /// Shows the settings loader panel on top and disables back, save, performance and
        /// schedule, so none of them can be pressed while the loader is up.
        /// SwitchToSettingsIdleState reverses this.
        /// </summary>
        private void SwitchToSettingsWorkingState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // The delegate is created once and cached in a field, so later calls from
                    // worker threads reuse it. Invoke runs this same method on the UI thread and
                    // waits until it finishes.
                    if (_delSwitchSettWork == null)
                        _delSwitchSettWork = SwitchToSettingsWorkingState;

                    this.Invoke(_delSwitchSettWork);
                    // Return here because the UI-thread call has already done the work; falling
                    // through would touch controls from the calling thread.
                    return;
                }
                pnlSettingsLoader.Visible = true;
                pnlSettingsLoader.BringToFront();
                pnlSettingsLoader.Focus();
                btnSettingsBack.Enabled = false;
                btnSettingsSave.Enabled = false;
                btnSettingsPerformance.Enabled = false;
                btnSettingsSchedule.Enabled = false;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        private void SwitchToSettingsIdleState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delSwitchSettIdle == null)
                        _delSwitchSettIdle = SwitchToSettingsIdleState;
                    this.Invoke(_delSwitchSettIdle);
                    return;
                }
                // All four buttons are re-enabled without checking what their state was before the
                // working state.
                pnlSettingsLoader.Visible = false;
                btnSettingsBack.Enabled = true;
                btnSettingsSave.Enabled = true;
                btnSettingsPerformance.Enabled = true;
                btnSettingsSchedule.Enabled = true;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        /// <summary>
        /// Locks the sign-up form while a request runs. The inputs and license box are disabled,
        /// the create button gets the hover color and a default cursor, the loader shows, and close
        /// and restore switch to their disabled images. SignUpIdle is set to false at the end so
        /// other code can tell a request is in progress.
        /// </summary>
        private void SwitchToSignupWorkingState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delSwitchSignupWork == null)
                        _delSwitchSignupWork = SwitchToSignupWorkingState;

                    this.Invoke(_delSwitchSignupWork);
                    return;
                }
                txtSignupEmail.Enabled = false;
                txtSignupPassword.Enabled = false;
                txtSignupConfirmPassword.Enabled = false;
                txtSignupFullName.Enabled = false;
                ckbAcceptLicense.Enabled = false;
                btnCreateAccount.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.NextBtnHover);
                btnCreateAccount.Cursor = Cursors.Default;
                ImgSignupLoader.Visible = true;
                btnSignupClose.Enabled = false;
                btnSignupClose.Image = (Image)GHelper.GetResourceImage("IMG_BACK_DISABLED", this);
                btnSignupRestore.Enabled = false;
                btnSignupRestore.Image = (Image)GHelper.GetResourceImage("RESTORE_BUTTON_DISABLED", this);
                btnGotoSignInPage.Enabled = false;
                SignUpIdle = false;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        /// <summary>
        /// Locks the sign-in form the same way as sign-up, and also disables the sign-up, Facebook
        /// and Google buttons; AuthIdle false marks sign-in as busy.
        /// </summary>
        private void SwitchToAuthenticationWorkingState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delSwichAuthWork == null)
                        _delSwichAuthWork = SwitchToAuthenticationWorkingState;

                    this.Invoke(_delSwichAuthWork);
                    return;
                }
                Emailtxt.Enabled = false;
                Passwordtxt.Enabled = false;
                txtActivationCode.Enabled = false;
                pnlSignInBtn.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.NextBtnHover);
                pnlSignInBtn.Cursor = Cursors.Default;
                ImgSignInLoader.Visible = true;
                btnAuthClose.Enabled = false;
                btnAuthClose.Image = (Image)GHelper.GetResourceImage("IMG_BACK_DISABLED", this);
                btnSignInRestore.Enabled = false;
                btnSignInRestore.Image = (Image)GHelper.GetResourceImage("RESTORE_BUTTON_DISABLED", this);
                btnSignUp.Enabled = false;
                btnFacebook.Enabled = false;
                btnGoogleSignin.Enabled = false;
                AuthIdle = false;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        private void SwitchToSignupIdleState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delSwichSignUpIdle == null)
                        _delSwichSignUpIdle = SwitchToSignupIdleState;

                    this.Invoke(_delSwichSignUpIdle);
                    return;
                }
                txtSignupEmail.Enabled = true;
                txtSignupPassword.Enabled = true;
                txtSignupFullName.Enabled = true;
                txtSignupConfirmPassword.Enabled = true;
                ckbAcceptLicense.Enabled = true;                                
                // The create button is re-enabled only if the license box is still checked.
                // Otherwise it keeps the disabled look (hover color, default cursor) that the
                // working state gave it.
                if (ckbAcceptLicense.Checked)
                {
                    btnCreateAccount.Enabled = true;
                    btnCreateAccount.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.NextBtnColor);
                    btnCreateAccount.Cursor = Cursors.Hand;
                }
                else
                {
                    btnCreateAccount.Enabled = false;
                    btnCreateAccount.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.NextBtnHover);
                    btnCreateAccount.Cursor = Cursors.Default;
                }
                ImgSignupLoader.Visible = false;
                btnSignupClose.Enabled = true;
                // Close and restore get their normal images back, replacing the DISABLED images
                // set in the working state.
                btnSignupClose.Image = (Image)GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
                btnSignupRestore.Enabled = true;
                btnSignupRestore.Image = (Image)GHelper.GetResourceImage("RESTORE_BUTTON", this);
                btnGotoSignInPage.Enabled = true;
                SignUpIdle = true;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        private void SwitchToAuthenticationIdleState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delSwichAuthIdle == null)
                        _delSwichAuthIdle = SwitchToAuthenticationIdleState;

                    this.Invoke(_delSwichAuthIdle);
                    return;
                }
                // In a deployment the email box stays disabled. When the deployment needs a
                // password, the configured account email is filled in so that only the password is
                // entered.
                Emailtxt.Enabled = !DalvoniaGUI.IsDeployment();
                if (DalvoniaGUI.IsDeploymentPasswordRequired())
                {
                    Emailtxt.Text = DalvoniaGUI.DeploymentConfiguration.AccountEmail;
                }
                Passwordtxt.Enabled = true;
                txtActivationCode.Enabled = true;
                pnlSignInBtn.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.NextBtnColor);
                pnlSignInBtn.Cursor = Cursors.Hand;
                ImgSignInLoader.Visible = false;
                btnAuthClose.Enabled = true;
                btnAuthClose.Image = (Image)GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
                btnSignInRestore.Enabled = true;
                btnSignInRestore.Image = (Image)GHelper.GetResourceImage("RESTORE_BUTTON", this);
                btnSignUp.Enabled = true;
                btnFacebook.Enabled = true;
                btnGoogleSignin.Enabled = true;
                AuthIdle = true;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }

        /// <summary>
        /// Refreshes every dashboard element from the given status text and
        /// DalvoniaGUI._lastBackupStatus. Off the UI thread it uses Invoke, so the caller waits
        /// until the whole refresh has run.
        /// </summary>
        private void UpdateDashboardUI(string sStatus)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (this._delUpdateUI == null)
                    {
                        this._delUpdateUI = UpdateDashboardUI;
                    }
                    // The one-slot argument array is allocated on first use; later calls overwrite
                    // slot 0 instead of allocating a new array.
                    if (this._statUIObj == null)
                    {
                        this._statUIObj = new object[] { sStatus };
                    }
                    else
                    {
                        this._statUIObj[0] = sStatus;
                    }
                    this.Invoke(this._delUpdateUI, this._statUIObj);
                    return;
                }
                // The status string is set first, then protection level, file counts, database
                // count, pause button, backup times, used space, the skipped-files link and upload
                // speed. Each step except the database count, pause button, used space and
                // skipped-files link steps reads its values from the same _lastBackupStatus
                // object.
                UpdateStatusString(sStatus);
                UpdateProtectionLevel(DalvoniaGUI._lastBackupStatus.protectionLevel);
                UpdateTotalFilesCount(DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles, DalvoniaGUI._lastBackupStatus.PendingFilesCount, DalvoniaGUI._lastBackupStatus.SkippedFilesCount);

                UpdateTotalDatabasesCount();
                UpdatePauseButtonState();
                UpdateBackupTimes(DalvoniaGUI._lastBackupStatus.NextBackupDate, DalvoniaGUI._lastBackupStatus.LastBackupDate, DalvoniaGUI._lastBackupStatus.LastDBBackupDate);
                UpdateDashboardUsedSpace();
                CheckSkippedFilesLink();
                UpdateSpeed(DalvoniaGUI._lastBackupStatus.UploadSpeed);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }

        }

        /// <summary>
        /// Shortens a long status path. The budget is 200 minus the length of the name of the file
        /// currently in _lastBackupStatus.FileName. A null input, or one shorter than the budget,
        /// is returned unchanged. Otherwise the text is cut at the last directory separator at or
        /// before the budget, or at the budget itself when no separator is found after index 0.
        /// Then "…" plus a separator and the input's own file name are appended. Example: budget
        /// 180 and the last separator at 150 give input[0..150] trimmed, then "…\", then the file
        /// name.
        /// </summary>
        public static string TruncateLongPath(string input)
        {
            int folderLength = new ZetaLongPaths.ZlpFileInfo(DalvoniaGUI._lastBackupStatus.FileName).Name.Length;
            var maxNameLength = 200 - folderLength;

            if (input == null || input.Length < maxNameLength)
                return input;

            // An ordinal search that goes backward from index maxNameLength, so it finds the last
            // separator that still fits inside the budget.
            var backSlash = input.LastIndexOf(Path.DirectorySeparatorChar.ToString(), maxNameLength, StringComparison.Ordinal);

            string result =
                string.Format(@"{0}{2}{1}",
                    input.Substring(0, ((backSlash > 0) ? backSlash : maxNameLength)).Trim(),
                    new ZetaLongPaths.ZlpFileInfo(input).Name,
                    $"…{Path.DirectorySeparatorChar}");
            

            return result;
        }

        /// <summary>
        /// Sets lblStatus either from the last online error or from the given progress text, and
        /// places the error and ignore links. Off the UI thread it queues itself with BeginInvoke
        /// and returns at once. Any exception in the body is dropped without logging.
        /// </summary>
        private void UpdateStatusString(string status)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (this._delUpdateStatusString == null)
                    {
                        this._delUpdateStatusString = UpdateStatusString;
                    }

                    if (this._statusStringObject == null)
                    {
                        this._statusStringObject = new object[] { status };
                    }
                    else
                    {
                        this._statusStringObject[0] = status;
                    }
                    BeginInvoke(this._delUpdateStatusString, this._statusStringObject);
                    return;
                }

                lblStatus.Visible = true;
                // A nonzero LastOnlineError takes priority. The incoming text is replaced by the
                // message for that error code, and the status link area is cleared.
                if (DalvoniaGUI.LastOnlineError != 0)
                {
                    lblStatus.LinkArea = new LinkArea(0, 0);
                    status = DalvoniaGUI.GetErrorStatus(DalvoniaGUI.LastOnlineError);
                    // The label is written only when the text differs, so an unchanged message
                    // causes no label update.
                    if (lblStatus.Text != status)
                    {
                        if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BackupManagerStatus_Paused)
                        {
                            // While the backup manager is paused for one of the two
                            // folder-operation codes, the generic paused string is shown instead
                            // of the error text.
                            if (DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.PAUSEDBYUSER_FOLDER_OP || DalvoniaGUI.LastOnlineError == DalvoniaErrorCodes.PAUSE_FOLDER_OP)
                            {
                                lblStatus.Text = GHelper.GetResourceString("IDS_TT_PAUSED", true);
                            }
                            else
                            {
                                // Forward slashes and pipes become backslashes so paths show with
                                // Windows separators.
                                lblStatus.Text = status.Replace('/', '\\').Replace('|', '\\');
                            }
                        }
                        else
                        {
                            lblStatus.Text = status.Replace('/', '\\').Replace('|', '\\');
                        }
                    }
                    // The error details link appears 5 pixels to the right of the label for every
                    // error except: first backup not finished, the two folder-operation pauses,
                    // and the four email-activation codes.
                    if (DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.FirstBackupIsNotFinished && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.PAUSEDBYUSER_FOLDER_OP && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.PAUSE_FOLDER_OP && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.EMAILACTIVATIONREQUIRED_ERROR && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.EMAILACTIVATIONREQUIRED_ERROR1 && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.EMAILACTIVATIONREQUIRED_ERROR2 && DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.EMAILACTIVATIONREQUIRED_ERROR3)
                    {
                        lnkErrShow.Left = lblStatus.Right + 5;
                        if(!lnkErrShow.Visible)
                            lnkErrShow.Visible = true;
                    }
                    else
                    {
                        lnkErrShow.Visible = false;
                    }
                    
                }
                else
                {
                    if (lnkErrShow.Visible)
                    {
                        lnkErrShow.Visible = false;
                    }
                    // The default threshold is 50 MB (52,428,800 bytes). It is kept when reading
                    // or converting the online setting throws. The setting is in MB and is
                    // converted to bytes on the next line.
                    ulong iIgnoreFileSize = 50 * 1024 * 1024;
                    try
                    {
                        iIgnoreFileSize = (ulong) Convert.ToInt32(_settingsObj.GetValue("AppConfig:MinIgnoreSizeMB", Settings.SettingsType.OnlineSetting));
                        iIgnoreFileSize = iIgnoreFileSize * 1024 * 1024;
                    }
                    catch
                    {
                    }

                    ulong iCurrentFileSize = 0;
                    try
                    {
                        // The current file's size is compared against the threshold below when
                        // deciding whether to offer the ignore link.
                        iCurrentFileSize = (ulong)_lastFileSize;
                    }
                    catch
                    {
                    }

                    // Texts longer than 250 characters go through TruncateLongPath before the
                    // long-path prefix is removed and the separators are normalized.
                    if (status.Length > 250)
                    {
                        status = TruncateLongPath(status);
                    }
                    status = PathHelper.TrimLongPathSymbol(status);
                    status = status.Replace('/', '\\').Replace('|', '\\');
                    // An upload-issue message updates the label only if it also contains the
                    // click-to-learn phrase; if not, the label is left as it was. The link runs
                    // from that phrase to the end. Example: the phrase at index 40 in a
                    // 70-character text gives LinkArea(40, 30).
                    if (status.Contains(GHelper.GetResourceString("IDS_UPLOAD_ISSUE", true)))
                    {
                        if (status.Contains(GHelper.GetResourceString("IDS_CLICK_TO_LEARN", true)))
                        {
                            if (lblStatus.Text != status)
                            {
                                var iNeedLearn = status.IndexOf(GHelper.GetResourceString("IDS_CLICK_TO_LEARN", true));
                                lblStatus.Text = status;
                                lblStatus.LinkArea = new LinkArea(iNeedLearn, status.Length - iNeedLearn);
                            }
                        }
                    }
                    else
                    {
                        // The ignore link is offered only when all of these hold: exactly one item
                        // is in progress, a file name is known, that file is under 90% done, its
                        // size is above the threshold, removing files is enabled, and no SQL
                        // backup is running.
                        bool bAllowCustommIgnore = ((DalvoniaGUI._lastBackupStatus.ProgressCount == 1) && !string.IsNullOrEmpty(DalvoniaGUI._lastBackupStatus.FileName) && DalvoniaGUI._lastBackupStatus.FileProgressPercentage < 90 && (iCurrentFileSize > iIgnoreFileSize) && _settingsObj._Configurations.EnableRemoveFiles && !DalvoniaGUI._lastBackupStatus.ISSQLBackupProgress);
                        string sStatusValue = status;
                        if (bAllowCustommIgnore)
                        {
                            sStatusValue += " (" + GHelper.GetResourceString("IDS_IGNORE", true) + ")";
                        }
                        // The comparison uses the text the label would hold, suffix included, so
                        // an unchanged status that carries the ignore suffix does not rewrite the
                        // label.
                        if (lblStatus.Text != sStatusValue)
                        {
                            lblStatus.Text = status;

                            if (bAllowCustommIgnore)
                            {
                              
                                string sPart2 = " (" + GHelper.GetResourceString("IDS_IGNORE", true) + ")";
                                lblStatus.Text += sPart2;
                                // The link starts one character past the start of the suffix,
                                // skipping its leading space. Example: "abc" plus " (Ignore)" is
                                // 12 characters, and 12 - 9 + 1 = 4 is the index of "(". Tag keeps
                                // the file name the link refers to.
                                int iIgnoreValuePos = lblStatus.Text.Length - sPart2.Length + 1;
                                lblStatus.LinkArea = new LinkArea(iIgnoreValuePos, lblStatus.Text.Length);
                                lblStatus.Tag = DalvoniaGUI._lastBackupStatus.FileName;
                            }
                            else
                            {
                                // Without the ignore suffix, the link area is cleared so no part
                                // of the text is clickable.
                                lblStatus.LinkArea = new LinkArea(0, 0);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Turns the next backup time into an "N unit later" string, using only the largest nonzero
        /// part of the remaining time: days, then hours, then minutes. An unset (MinValue) or
        /// already-passed date gives not-available, and anything under a minute still reads as 1
        /// minute. Example: 1 day 5 hours ahead gives 1 with the DAYS and LATER strings.
        /// </summary>
        private string GetNextBackupDateString(DateTime NextDate)
        {
            if (NextDate == DateTime.MinValue)
            {
                return GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
            }

            if (DateTime.Now > NextDate)
            {
                return GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
            }

            TimeSpan diff = NextDate - DateTime.Now;
            string value = string.Empty;

            if (diff.Days > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Days, GHelper.GetResourceString("DAYS", true), GHelper.GetResourceString("LATER", true));
            }
            else if (diff.Hours > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Hours, GHelper.GetResourceString("HOURS", true), GHelper.GetResourceString("LATER", true));
            }
            else if (diff.Minutes > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Minutes, GHelper.GetResourceString("MINS", true), GHelper.GetResourceString("LATER", true));
            }
            else
            {
                value = String.Format("1 {0} {1}", GHelper.GetResourceString("MINS", true), GHelper.GetResourceString("LATER", true));
            }
            return value;
        }

        /// <summary>
        /// Mirrors GetNextBackupDateString for past times, using the AGO string; unset or future
        /// dates give not-available. Parts are truncated, not rounded. Example: 2 hours 50 minutes
        /// ago gives 2 with the HOURS and AGO strings.
        /// </summary>
        private string GetLastBackupDateString(DateTime LastDate)
        {
            if (LastDate == DateTime.MinValue)
            {
                return GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
            }

            if (DateTime.Now < LastDate)
            {
                return GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
            }

            BackupManagerStatus oBackupStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();

            TimeSpan diff = DateTime.Now - LastDate;
            string value = string.Empty;

            if (diff.Days > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Days, GHelper.GetResourceString("DAYS", true), GHelper.GetResourceString("AGO", true));
            }
            else if (diff.Hours > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Hours, GHelper.GetResourceString("HOURS", true), GHelper.GetResourceString("AGO", true));
            }
            else if (diff.Minutes > 0)
            {
                value = String.Format("{0} {1} {2}", diff.Minutes, GHelper.GetResourceString("MINS", true), GHelper.GetResourceString("AGO", true));
            }
            else
            {
                value = String.Format("1 {0} {1}", GHelper.GetResourceString("MINS", true), GHelper.GetResourceString("AGO", true));
            }
            return value;
        }

        /// <summary>
        /// Fills the labels for last file backup, last SQL backup and next run, and shows either
        /// the turbo/smart switch link or the Run now link. Off the UI thread it queues itself with
        /// BeginInvoke using a reused three-slot argument array.
        /// </summary>
        private void UpdateBackupTimes(DateTime NextDate, DateTime LastDate, DateTime LastDBBackupDate)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (this._delgateUpdateBackupTimes == null)
                    {
                        this._delgateUpdateBackupTimes = UpdateBackupTimes;
                    }
                    if (this._TimesObject == null)
                    {
                        this._TimesObject = new object[] { NextDate, LastDate, LastDBBackupDate };
                    }
                    else
                    {
                        _TimesObject[0] = NextDate;
                        _TimesObject[1] = LastDate;
                        _TimesObject[2] = LastDBBackupDate;
                    }

                    BeginInvoke(this._delgateUpdateBackupTimes, this._TimesObject);
                    return;
                }

                string sLastRun = GetLastBackupDateString(LastDate);
                if (lblLastBackupRun.Text != sLastRun)
                {
                    lblLastBackupRun.Text = sLastRun;
                }

                string sLastDBRun = GetLastBackupDateString(LastDBBackupDate);
                if (lblLastSQLBackup.Text != sLastDBRun)
                {
                    lblLastSQLBackup.Text = sLastDBRun;
                }

                BackupManagerStatus oBackupStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                // When the manager is idle or has nothing to back up, and the first backup is
                // finished, the next-run label shows the CPU mode instead of a time. Run now is
                // hidden and the method returns early.
                if (oBackupStatus == BackupManagerStatus.BackupManagerStatus_Idle || oBackupStatus == BackupManagerStatus.BackupManagerStatus_NotHavingAnythingToBackup)
                {
                    if (DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.FirstBackupIsNotFinished)
                    {
                        // Smart mode offers a switch to turbo; any other mode offers a switch to
                        // smart.
                        if (DalvoniaGUI.oBackupManager.vGetCurrentCPUMode() == eunmCPUMode.SmartMode)
                        {
                            lblNextbackupRun.Text = GHelper.GetResourceString("DASH_STAT_SMART", true);
                            this.lnkSwitchTurboSmart.Text = GHelper.GetResourceString("SWITCH_TURBO", true);
                        }
                        else
                        {
                            lblNextbackupRun.Text = GHelper.GetResourceString("DASH_STAT_TURBO", true);
                            this.lnkSwitchTurboSmart.Text = GHelper.GetResourceString("SWITCH_SMART", true);
                        }
                        this.lnkDashBoardRunNow.Visible = false;
                        lnkSwitchTurboSmart.Visible = true;
                        // The link is placed after the label text is set, so it follows the
                        // label's current right edge.
                        lnkSwitchTurboSmart.Left = lblNextbackupRun.Right + 5;
                        return;
                    }
                }
                lnkSwitchTurboSmart.Visible = false;

                string sNextRun;
                // A new next-run string is built when the date is still ahead or interval backups
                // are off. Otherwise the label keeps its current text, so a passed date does not
                // overwrite it.
                if ((NextDate > DateTime.Now) || !_settingsObj._Configurations.EnableBackupInterval)
                {
                    sNextRun = GetNextBackupDateString(NextDate);
                }
                else
                {
                    sNextRun = lblNextbackupRun.Text;
                }

                // Run now is shown only when files are pending and the EnableRunBackupNow
                // configuration is on.
                if (DalvoniaGUI._lastBackupStatus.PendingFilesCount > 0)
                {
                    if (_settingsObj._Configurations.EnableRunBackupNow)
                    {
                        lnkDashBoardRunNow.Visible = true;
                        lnkDashBoardRunNow.Text = GHelper.GetResourceString("RUN_NOW", true);
                    }
                    else
                    {
                        lnkDashBoardRunNow.Visible = false;
                    }
                }
                else
                {
                    lnkDashBoardRunNow.Visible = false;
                }
                if (lblNextbackupRun.Text != sNextRun)
                {
                    lblNextbackupRun.Text = sNextRun;
                }

                // The link is moved again because the label text may have changed above.
                lnkDashBoardRunNow.Left = lblNextbackupRun.Right + 5;
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException(e.Message, e);
            }
        }
    }
}
