/*
 * Handles the settings page of the small main window, plus a few navigation and pause/resume
 * handlers. The save handler asks for confirmation and then runs a chain of checks; each failed
 * check switches to the tab that holds the bad field by calling that tab's click handler, shows a
 * warning and stops. Only when every check passes does it copy all control values into one
 * SettingValues object and hand it to SaveSettings on a new thread, kept in _threadSaveSettings; a
 * new thread is started only when the previous one is no longer alive. The tab handlers each
 * highlight their own button, reset the other five and show exactly one of six panels, while the
 * check-box handlers enable or disable the controls that depend on them. SetUIPausingState records
 * the pause/resume state under a lock, and the pause/resume click reads that state before starting
 * its worker thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using System.Windows.Forms;


namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region settings
        #region events
        //************************************************************************************************

        /*
         * btnSettingsSave_Click -- only "Save settings button" handler, it saving them in a thread
         */
        private void btnSettingsSave_Click(object sender, EventArgs e)
        {
            // The confirmation comes first, so answering No returns before any check, any change
            // of tab or any thread. Answering Yes while a save thread is still alive ends at the
            // next check with no message.
            if (GHelper.GMessageBox(
                                    GHelper.GetResourceString("IDS_SURE_SAVE", true),
                                    GHelper.GetResourceString("APP_TITLE", true),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.None,
                                    MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No) return;

            // check if a thread is already saving some values
            if (_threadSaveSettings != null && _threadSaveSettings.IsAlive)
                return;

            // Throttle times are compared only when the throttling schedule box is ticked. The
            // inner test also needs throttling itself to be on, so equal times are accepted while
            // throttling is off.
            if (ckbSettingsEnableThrottlingSchedule.Checked)
            {
                // Each drop-down is read through a TimeItem cast. A combo box with no selection
                // gives null, and reading .Value from it throws NullReferenceException; the same
                // holds for every cast in this method.
                int nThrottlingStartHour = ((TimeItem)ddlThrottlingStartHour.SelectedItem).Value;
                int nThrottlingStartMin = ((TimeItem)ddlThrottlingStartMin.SelectedItem).Value;
                int nThrottlingAMPMStart = ((TimeItem)ddlThrottlingStartAMPM.SelectedItem).Value;
                int nThrottlingEndHour = ((TimeItem)ddlThrottlingEndHour.SelectedItem).Value;
                int nThrottlingEndMin = ((TimeItem)ddlThrottlingEndMin.SelectedItem).Value;
                int nThrottlingAMPMEnd = ((TimeItem)ddlThrottlingEndAMPM.SelectedItem).Value;

                // Start and end are compared field by field as hour, minute and AM/PM. For
                // example, 9:30 AM to 9:30 PM differs in AM/PM and passes, while 9:30 AM to 9:30
                // AM gives an empty window and is rejected.
                if (ckbSettingsEnableThrottling.Checked &&
                    nThrottlingStartHour == nThrottlingEndHour &&
                    nThrottlingStartMin == nThrottlingEndMin &&
                    nThrottlingAMPMStart == nThrottlingAMPMEnd)
                {
                    // The Performance tab is shown and the start hour focused before the message
                    // box appears, so the conflicting fields are on screen while the warning is
                    // read.
                    btnSettingsPerformance_Click(this, null);
                    ddlThrottlingStartHour.Focus();
                    GHelper.GMessageBox(
                        GHelper.GetResourceString("IDS_THROTTLE_TIME_CONFLICT", true),
                        GHelper.GetResourceString("APP_TITLE", true),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    // Returning here means no later check runs and nothing is saved; the user must
                    // fix this conflict first.
                    return;
                }
            }

            // The end time only matters for a schedule by specific time with an end time enabled.
            // In interval mode, or with no end time, equal start and end values pass.
            if (!rdbBackupInterval.Checked && ckbEnableScheduleEnd.Checked)
            {
                // These are the raw drop-down values, with no scaling or AM/PM conversion;
                // equality of all three is the only test.
                int startTimeHours = ((TimeItem)ddlScheduleStartHour.SelectedItem).Value;
                int startTimeMins = ((TimeItem)ddlScheduleStartMin.SelectedItem).Value;
                int AMPMSchedStart = ((TimeItem)ddlScheduleStartAMPM.SelectedItem).Value;
                int endTimeHours = ((TimeItem)ddlScheduleEndHour.SelectedItem).Value;
                int endTimeMins = ((TimeItem)ddlScheduleEndMin.SelectedItem).Value;
                int AMPMSchedEnd = ((TimeItem)ddlScheduleEndAMPM.SelectedItem).Value;
                if (startTimeHours == endTimeHours && startTimeMins == endTimeMins && AMPMSchedStart == AMPMSchedEnd)
                {
                    // Switches to the Schedule tab and focuses the start hour so the clashing
                    // times are visible behind the warning.
                    btnSettingsSchedule_Click(this, null);
                    ddlScheduleStartHour.Focus();
                    GHelper.GMessageBox(
                        GHelper.GetResourceString("IDS_BACKUP_SCHED_TIME_CONFLICT", true),
                        GHelper.GetResourceString("APP_TITLE", true),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            // A specific-time schedule needs at least one weekday; interval mode skips this test
            // even if every day box is clear.
            if (!rdbBackupInterval.Checked
                && !cbkFri.Checked
                && !cbkMon.Checked
                && !cbkSat.Checked
                && !cbkSun.Checked
                && !cbkThu.Checked
                && !cbkTue.Checked
                && !cbkWed.Checked)
            {
                // Unlike the two time conflicts, this path does not move focus; it only switches
                // to the Schedule tab before warning.
                btnSettingsSchedule_Click(this, null);
                GHelper.GMessageBox(
                    GHelper.GetResourceString("PLEASE_SELECT_DAYS", true),
                    GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return;
            }

            // At least one of LAN, Wi-Fi or 3G must be ticked; with none, the Connection tab is
            // shown and the save stops.
            if (!ckb3G.Checked && !ckbLAN.Checked && !ckbWIFI.Checked)
            {
                btnSettingsConnection_Click(this, null);
                GHelper.GMessageBox(
                    GHelper.GetResourceString("IDS_INVALID_CONNECTION_TYPE", true),
                    GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return;
            }

            // change is done on main thread because it's going to analyze view aspects
            // adding items to a file or removing them from list will result in a change in view
            // also sometimes the changes restarts the view engine 

            SettingValues settingsValues = new SettingValues();

            #region Performance
            // From here on the method only copies values into settingsValues; it reads controls on
            // the UI thread, because WinForms controls may only be used from the thread that
            // created them.
            settingsValues.bEnableGameMode = ckbEnableGameMode.Checked;
            settingsValues.bEnableBatteryMode = ckbEnableBatteryMode.Checked;

            // The setting is stored inverted: a ticked "follow junctions" box stores
            // bDontFollowJunctions = false.
            settingsValues.bDontFollowJunctions = !ckbFollowJunctions.Checked;
            settingsValues.bExcludeEmptyFolders = ckbExcludeEmptyFolders.Checked;

            // The full-scan interval list holds BackupIntervalItem objects, not TimeItem like the
            // other lists, so a wrong item type here would throw InvalidCastException.
            settingsValues.nFullScanInterval = ((BackupIntervalItem)ddlFullScanInterval.SelectedItem).Value;
            settingsValues.bEnableThrottle = ckbSettingsEnableThrottling.Checked;
            settingsValues.bEnableTimedThrottling = ckbSettingsEnableThrottlingSchedule.Checked;
            // The speed comes from a TimeItem list as well, and its Value is stored unchanged.
            settingsValues.nSpeedBytes = ((TimeItem)ddlThrottlingSpeed.SelectedItem).Value;
            // The throttle start hour is multiplied by 60 (a selected 3 is stored as 180), while
            // minutes and AM/PM are stored as selected; the end hour below gets the same scaling.
            settingsValues.nThrottleStartHour = ((TimeItem)ddlThrottlingStartHour.SelectedItem).Value * 60;
            settingsValues.nTHrottleStartMin = ((TimeItem)ddlThrottlingStartMin.SelectedItem).Value;
            settingsValues.AMPMStart = ((TimeItem)ddlThrottlingStartAMPM.SelectedItem).Value;
            // Same scaling as the start hour: 11 is stored as 660.
            settingsValues.nThrottleEndHour = ((TimeItem)ddlThrottlingEndHour.SelectedItem).Value * 60;
            settingsValues.nThrottleEndMin = ((TimeItem)ddlThrottlingEndMin.SelectedItem).Value;
            settingsValues.AMPMEnd = ((TimeItem)ddlThrottlingEndAMPM.SelectedItem).Value;
            #endregion

            #region Schedule
            // Interval mode is the checked state of rdbBackupInterval; the specific-time fields
            // below are copied in both modes, even when interval mode ignores them.
            settingsValues.bEnableBackupInterval = rdbBackupInterval.Checked;
            settingsValues.nBackupInterval = ((BackupIntervalItem)ddlBackupInterval.SelectedItem).Value;
            settingsValues.nAMPMSchedStart = ((TimeItem)ddlScheduleStartAMPM.SelectedItem).Value;
            // Unlike the throttle hours, the schedule hours are stored without the ×60 scaling: 3
            // stays 3.
            settingsValues.nStartTimeHours = ((TimeItem)ddlScheduleStartHour.SelectedItem).Value;
            settingsValues.nStartTimeMins = ((TimeItem)ddlScheduleStartMin.SelectedItem).Value;
            settingsValues.bEnableScheduleEnd = ckbEnableScheduleEnd.Checked;
            settingsValues.nAMPMSchedEnd = ((TimeItem)ddlScheduleEndAMPM.SelectedItem).Value;
            settingsValues.nEndTimeHours = ((TimeItem)ddlScheduleEndHour.SelectedItem).Value;
            settingsValues.nEndTimeMins = ((TimeItem)ddlScheduleEndMin.SelectedItem).Value;

            DaysOfWeek days = new DaysOfWeek(0);

            // All seven day flags are copied as they are, whatever the mode; the day check earlier
            // only applies outside interval mode.
            settingsValues.bFri = cbkFri.Checked;
            settingsValues.bMon = cbkMon.Checked;
            settingsValues.bSat = cbkSat.Checked;
            settingsValues.bSun = cbkSun.Checked;
            settingsValues.bThu = cbkThu.Checked;
            settingsValues.bTue = cbkTue.Checked;
            settingsValues.bWed = cbkWed.Checked;
            // Post-backup power actions are kept only for a specific-time schedule; in interval
            // mode all three related fields are cleared in the else branch.
            if (!rdbBackupInterval.Checked)
            {
                settingsValues.bPostBackupPowerActions = ckbPostBackupPowerActions.Checked; // true backup interval only when specific time is selected
                if (ckbPostBackupPowerActions.Checked)
                {
                    // The first ticked radio button in the order Shutdown, Restart, Hibernate,
                    // LogOff decides the type; if none is ticked, 0 is stored.
                    if (rdbShutdown.Checked)
                        settingsValues.nBackupPowerActionsType = (int)PowerActions.Shutdown;
                    else if (rdbRestart.Checked)
                        settingsValues.nBackupPowerActionsType = (int)PowerActions.Restart;
                    else if (rdbHibernate.Checked)
                        settingsValues.nBackupPowerActionsType = (int)PowerActions.Hibernate;
                    else if (rdbLogoff.Checked)
                        settingsValues.nBackupPowerActionsType = (int)PowerActions.LogOff;
                    else settingsValues.nBackupPowerActionsType = 0;

                    // Force close is stored only together with an enabled power action; in every
                    // other path it is set to false.
                    settingsValues.bForceClose = ckbForceClose.Checked;
                }
                else
                {
                    // Power actions off gives type 0 and no force close, even if the radio buttons
                    // or the force-close box still show a choice.
                    settingsValues.nBackupPowerActionsType = 0;
                    settingsValues.bForceClose = false;
                }
            }
            else
            {
                settingsValues.bPostBackupPowerActions = false;
                settingsValues.nBackupPowerActionsType = 0;
                settingsValues.bForceClose = false;
            }
            #endregion

            #region Connection
            // The connection flags are copied to the settings object here and then tested again on
            // those copied values.
            settingsValues.bLAN = ckbLAN.Checked;
            settingsValues.bWifi = ckbWIFI.Checked;
            settingsValues.b3G = ckb3G.Checked;
            // Gives the same result as the control test earlier: switch to the Connection tab,
            // warn, and stop without saving.
            if (!settingsValues.bLAN && !settingsValues.bWifi && !settingsValues.b3G)
            {
                btnSettingsConnection_Click(this, null);
                GHelper.GMessageBox(
                    GHelper.GetResourceString("IDS_INVALID_CONNECTION_TYPE", true),
                    GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return;
            }
            #endregion

            #region Advanced

            // Advanced options are copied straight from their check boxes, with no checks.
            settingsValues.bShowHiddenFiles = ckbShowHiddenFiles.Checked;
            settingsValues.bRunDalvoniaOnStartup = ckbRunOnStartup.Checked;
            // numDelay.Value is a decimal; the explicit cast to int cuts off any fraction toward
            // zero, so 2.7 would be stored as 2.
            settingsValues.DelayMinutes = (int)numDelay.Value;
            settingsValues.bShowmarkers = ckbShowMarkers.Checked;
            settingsValues.bShowCM = ckbShowContext.Checked;
            settingsValues.bEnableRaw = ckbEnableRAWProcessing.Checked;
            settingsValues.bEnableStreaming = ckbEnableStreaming.Checked;

            // The thumbnail size box is free text, so it is parsed here rather than checked
            // beforehand.
            try
            {
                // int.Parse throws on empty text, non-digits or a value outside the Int32 range;
                // "12" gives 12.
                settingsValues.ThumbSizeMB = int.Parse(txtThumbSize.Text);
            }
            catch (Exception)
            {
                // Any parse failure stores -1 instead of stopping the save, so "abc" or an empty
                // box saves ThumbSizeMB = -1.
                settingsValues.ThumbSizeMB = -1;
            }
            // Both extension lists are stored as the raw text of their boxes; no splitting or
            // checking happens here.
            settingsValues.vssExtensions = txtVSSExt.Text;
            settingsValues.blExtensions = txtBLExts.Text;

            #endregion

            #region Hybrid

            // The hybrid fields are checked (with the user's answers) and stored here; a refused
            // check keeps the page, and the saving thread restarts the backup when they ask for it.
            if (!SaveHybridSettings(out settingsValues.bHybridNeedsRestart, out settingsValues.bDeleteHybridDB))
                return;
            // These three flags are copied only after SaveHybridSettings has accepted the hybrid
            // fields.
            settingsValues.bEnableSSL = ckbSSL.Checked;
            settingsValues.bEnableMeteredConnections = ckbMetered.Checked;
            settingsValues.bEnableMultiThreads = ckbMultiThreads.Checked;
            #endregion

            // Because of the IsAlive test at the top, any reference replaced here belongs to a
            // finished thread or to none.
            _threadSaveSettings = null;
            // The lambda captures the fully built settingsValues; SaveSettings runs on the new
            // thread and gets no further input from the controls.
            _threadSaveSettings = new Thread(() => SaveSettings(settingsValues));
            _threadSaveSettings.Start();
        }

        /*
         * btnSettingsBack_Click -- handler for going to PanelDashboard when btnSettingsBack button on PanelSettings is clicked
         */
        private void btnSettingsBack_Click(object sender, EventArgs e)
        {
            // Leaves the settings page without saving; values changed on the page are not copied
            // anywhere by this handler.
            GotoPage(Pages.PanelDashboard);
        }


        /*
         * btnSettingsPerformance_Click -- handler when btnSettingsPerformance button on PanelSettings is clicked
         */
        private void btnSettingsPerformance_Click(object sender, EventArgs e)
        {
            // WhichBtnClicked records the selected tab. Each tab handler sets it, and the
            // validation paths above set it too when they switch tabs.
            WhichBtnClicked = SettingBtns.SettingsPerformance;
            // The selected tab gets the MainS colours and every other tab button gets the S
            // colours; each tab handler repeats this pattern for its own button.
            btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
            btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);

            btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            // Exactly one of the six panels is left visible; here it is the throttle panel, which
            // holds the performance and throttling controls read by the save handler.
            pnlSettingsMobile.Visible = false;
            pnlSettingsSchedule.Visible = false;
            pnlSettingsThrottle.Visible = true;
            pnlSettingsAdvanced.Visible = false;
            pnlHybridSettings.Visible = false;
            pnlConnectionSettings.Visible = false;
        }

        /*
         * btnSettingsConnection_Click -- handler when btnSettingsConnection button on PanelSettings is clicked
         */
        private void btnSettingsConnection_Click(object sender, EventArgs e)
        {
            // Connection tab: same highlight pattern, and only pnlConnectionSettings is shown. The
            // save handler calls this method when no connection type is ticked.
            WhichBtnClicked = SettingBtns.SettingsConnection;
            btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);
            btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
            btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);
            btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            // All other panels are hidden so only the LAN/Wi-Fi/3G controls remain on screen.
            pnlSettingsMobile.Visible = false;
            pnlSettingsSchedule.Visible = false;
            pnlSettingsThrottle.Visible = false;
            pnlSettingsAdvanced.Visible = false;
            pnlHybridSettings.Visible = false;
            pnlConnectionSettings.Visible = true;
        }

        /*
         * btnSettingsSchedule_Click -- handler when btnSettingsSchedule button on PanelSettings is clicked
         */
        private void btnSettingsSchedule_Click(object sender, EventArgs e)
        {
            // Schedule tab: the save handler calls this method for schedule time conflicts and for
            // an empty weekday selection.
            WhichBtnClicked = SettingBtns.SettingsSchedule;
            btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);
            btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);
            btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
            btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);

            btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            pnlSettingsMobile.Visible = false;
            // Only the schedule panel is shown; it holds the interval, time, weekday and
            // power-action controls.
            pnlSettingsSchedule.Visible = true;
            pnlSettingsThrottle.Visible = false;
            pnlSettingsAdvanced.Visible = false;
            pnlHybridSettings.Visible = false;
            pnlConnectionSettings.Visible = false;
        }

        /*
         * btnSettingsAdvanced_Click -- handler when btnSettingsAdvanced button on PanelSettings is clicked
         */
        private void btnSettingsAdvanced_Click(object sender, EventArgs e)
        {
            // Advanced tab: highlights its own button and shows only pnlSettingsAdvanced.
            WhichBtnClicked = SettingBtns.SettingsAdvanced;
            btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
            btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);

            btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            pnlSettingsMobile.Visible = false;
            pnlSettingsSchedule.Visible = false;
            pnlSettingsThrottle.Visible = false;
            pnlSettingsAdvanced.Visible = true;
            pnlHybridSettings.Visible = false;
            pnlConnectionSettings.Visible = false;

        }

        /*
         * btnSettingsMobile_Click -- handler when btnSettingsMobile button on PanelSettings is clicked
         */
        private void btnSettingsMobile_Click(object sender, EventArgs e)
        {
            // Mobile tab: highlights its own button and shows only pnlSettingsMobile.
            WhichBtnClicked = SettingBtns.SettingsMobile;
            btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
            btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);

            btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
            btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

            pnlSettingsMobile.Visible = true;
            pnlSettingsSchedule.Visible = false;
            pnlSettingsThrottle.Visible = false;
            pnlSettingsAdvanced.Visible = false;
            pnlHybridSettings.Visible = false;
            pnlConnectionSettings.Visible = false;
        }

        /*
        * btnHybrid_Click -- handler when btnHybrid button on PanelSettings is clicked
        */
        private void btnHybrid_Click(object sender, EventArgs e)
        {
            // WhichBtnClicked is set on the calling thread, while all colour and panel changes go
            // through Invoke. That lets this method be called from a non-UI thread; on the UI
            // thread Invoke simply runs the delegate right away.
            WhichBtnClicked = SettingBtns.SettingsHybrid;
            this.Invoke(new MethodInvoker(() =>
            {
                btnSettingsPerformance.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
                btnSettingsPerformance.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

                btnSettingsConnection.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
                btnSettingsConnection.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

                btnSettingsSchedule.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
                btnSettingsSchedule.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

                btnSettingsMobile.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
                btnSettingsMobile.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

                btnSettingsAdvanced.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SBackColor);
                btnSettingsAdvanced.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.SForeColor);

                // The highlighted button is btnSettingsHybrid, even though this handler is named
                // btnHybrid_Click.
                btnSettingsHybrid.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSWhiteColor);
                btnSettingsHybrid.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSForeColor);

                pnlSettingsMobile.Visible = false;
                pnlSettingsSchedule.Visible = false;
                pnlSettingsThrottle.Visible = false;
                pnlSettingsAdvanced.Visible = false;
                pnlHybridSettings.Visible = true;
                pnlConnectionSettings.Visible = false;
            }));
        }
        /// <summary>
        /// btnSettingsPrefen_Click button click event
        /// </summary>
        private void btnSettingsPrefen_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal and blocks this handler until the Preferences window closes.
            Preferences prefForm = new Preferences();
            prefForm.ShowDialog();
        }
        /// <summary>
        /// rdbBackupInterval check changed event
        /// </summary>
        private void rdbBackupInterval_CheckedChanged(object sender, EventArgs e)
        {
            // Interval mode and specific-time mode turn on opposite groups of controls. Interval
            // mode enables only the interval and full-scan drop-downs and disables every schedule,
            // weekday and power-action control.
            if (rdbBackupInterval.Checked)
            {
                ddlBackupInterval.Enabled = true;

                ddlScheduleStartHour.Enabled = false;
                ddlScheduleStartMin.Enabled = false;
                ddlScheduleStartAMPM.Enabled = false;

                ddlScheduleEndHour.Enabled = false;
                ddlScheduleEndMin.Enabled = false;
                ddlScheduleEndAMPM.Enabled = false;

                cbkMon.Enabled = false;
                cbkTue.Enabled = false;
                cbkWed.Enabled = false;
                cbkThu.Enabled = false;
                cbkFri.Enabled = false;
                cbkSat.Enabled = false;
                cbkSun.Enabled = false;

                // The end-time check box is disabled along with the end-time drop-downs, so none
                // of the end-time controls can be used in interval mode.
                ckbEnableScheduleEnd.Enabled = false;
                
                // The full-scan interval can be chosen only in interval mode; the else branch
                // disables it.
                ddlFullScanInterval.Enabled = true;

                ckbPostBackupPowerActions.Enabled = false;
                rdbShutdown.Enabled = false;
                rdbRestart.Enabled = false;
                rdbHibernate.Enabled = false;
                rdbLogoff.Enabled = false;
                ckbForceClose.Enabled = false;
                
                // The force-close warning image follows the force-close box in every branch.
                imgForceCloseWarning.Enabled = false;
            }
            else
            {
                // Specific-time mode: the interval list is disabled and the start time and
                // weekdays are enabled.
                ddlBackupInterval.Enabled = false;

                ddlScheduleStartHour.Enabled = true;
                ddlScheduleStartMin.Enabled = true;
                ddlScheduleStartAMPM.Enabled = true;

                ckbEnableScheduleEnd.Enabled = true;
                // The end-time drop-downs are only turned on here when the end box is ticked;
                // otherwise this branch leaves them as they were.
                if (ckbEnableScheduleEnd.Checked)
                {
                    ddlScheduleEndHour.Enabled = true;
                    ddlScheduleEndMin.Enabled = true;
                    ddlScheduleEndAMPM.Enabled = true;
                }

                cbkMon.Enabled = true;
                cbkTue.Enabled = true;
                cbkWed.Enabled = true;
                cbkThu.Enabled = true;
                cbkFri.Enabled = true;
                cbkSat.Enabled = true;
                cbkSun.Enabled = true;

                ddlFullScanInterval.Enabled = false;

                // The power-action box becomes usable again, but its options depend on whether it
                // is ticked.
                ckbPostBackupPowerActions.Enabled = true;
                // The action radios, force close and its warning image are usable only when
                // post-backup power actions are ticked.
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
        }
        /// <summary>
        /// ckbSettingsEnableThrottling checkbox chaneged event
        /// </summary>
        private void ckbSettingsEnableThrottling_CheckedChanged(object sender, EventArgs e)
        {
            // Throttling gates the speed list and the schedule box; the six time drop-downs need
            // both throttling and the schedule box to be ticked.
            if (ckbSettingsEnableThrottling.Checked)
            {
                ddlThrottlingSpeed.Enabled = true;
                ckbSettingsEnableThrottlingSchedule.Enabled = true;

                if (!ckbSettingsEnableThrottlingSchedule.Checked)
                {
                    ddlThrottlingStartHour.Enabled = false;
                    ddlThrottlingStartMin.Enabled = false;
                    ddlThrottlingStartAMPM.Enabled = false;
                    ddlThrottlingEndHour.Enabled = false;
                    ddlThrottlingEndMin.Enabled = false;
                    ddlThrottlingEndAMPM.Enabled = false;
                }
                else
                {
                    ddlThrottlingStartHour.Enabled = true;
                    ddlThrottlingStartMin.Enabled = true;
                    ddlThrottlingStartAMPM.Enabled = true;
                    ddlThrottlingEndHour.Enabled = true;
                    ddlThrottlingEndMin.Enabled = true;
                    ddlThrottlingEndAMPM.Enabled = true;
                }
            }
            else
            {
                // With throttling off, everything is disabled, including the schedule box, so it
                // cannot be toggled until throttling is turned back on.
                ckbSettingsEnableThrottlingSchedule.Enabled = false;
                ddlThrottlingSpeed.Enabled = false;
                ddlThrottlingStartHour.Enabled = false;
                ddlThrottlingStartMin.Enabled = false;
                ddlThrottlingStartAMPM.Enabled = false;
                ddlThrottlingEndHour.Enabled = false;
                ddlThrottlingEndMin.Enabled = false;
                ddlThrottlingEndAMPM.Enabled = false;
            }
        }
        /// <summary>
        /// ckbSettingsEnableThrottlingSchedule checkbox chaneged event
        /// </summary>
        private void ckbSettingsEnableThrottlingSchedule_CheckedChanged(object sender, EventArgs e)
        {
            // Looks only at the schedule box, not at throttling; while throttling is off, the
            // handler above keeps this box disabled, so the user cannot reach this path.
            if (!ckbSettingsEnableThrottlingSchedule.Checked)
            {
                ddlThrottlingStartHour.Enabled = false;
                ddlThrottlingStartMin.Enabled = false;
                ddlThrottlingStartAMPM.Enabled = false;
                ddlThrottlingEndHour.Enabled = false;
                ddlThrottlingEndMin.Enabled = false;
                ddlThrottlingEndAMPM.Enabled = false;
            }
            else
            {
                ddlThrottlingStartHour.Enabled = true;
                ddlThrottlingStartMin.Enabled = true;
                ddlThrottlingStartAMPM.Enabled = true;
                ddlThrottlingEndHour.Enabled = true;
                ddlThrottlingEndMin.Enabled = true;
                ddlThrottlingEndAMPM.Enabled = true;
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// The body is empty, so a status report routed to this handler changes nothing on the
        /// form.
        /// </summary>
        private void oBackupManager___SendUIStatus(DalvoniaSharedLib.BackupStatus oBackupStatus)
        {
        }

        /// <summary>
        /// Also empty: completion events routed here are ignored.
        /// </summary>
        private void oBackupManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {

        }

        /// <summary>
        /// Also empty: error events routed here show nothing.
        /// </summary>
        private void oBackupManager__actionError(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {

        }

        /// <summary>
        /// Goes to the dashboard, the same as btnDashboardMain_Click and btnSettingsBack_Click.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            GotoPage(MainSmall.Pages.PanelDashboard);
        }

        /// <summary>
        /// Main-menu dashboard button; the target page is the same as for the settings back button.
        /// </summary>
        private void btnDashboardMain_Click(object sender, EventArgs e)
        {
            GotoPage(MainSmall.Pages.PanelDashboard);
        }

        #region Other

        /// <summary>
        /// Opens the data selection page through GotoPage.
        /// </summary>
        private void btnSmartSelectionMain_Click(object sender, EventArgs e)
        {
            GotoPage(MainSmall.Pages.PanelDataSelection);
        }

        /// <summary>
        /// Opens the settings page, where the tab handlers above take over.
        /// </summary>
        private void btnSettingsMain_Click(object sender, EventArgs e)
        {
            GotoPage(MainSmall.Pages.PanelSettings);
        }

        private void btnRestoreMain_Click(object sender, EventArgs e)
        {
            // Tooltip cleanup happens only in policy-based mode, where the data selection or
            // settings panels may be disabled.
            if (_bIsPolicyBased)
            {
                // since the tooltip triggered event will be handled for every time the mouse pointer is entering or
                // leaving the area related to controls it may still be visisble so have to hide it manually if
                // the related control is disabled
                if ( !pnlDataSelectionButton.Enabled || !pnlSettingsButton.Enabled )
                {
                    // All three tooltips are hidden when either panel is disabled, including the
                    // OCR one, which the condition does not test.
                    toolTip1.Hide(pnlDataSelectionButton);
                    toolTip1.Hide(pnlSettingsButton);
                    toolTip1.Hide(pnlOCRButton);
                    // Resetting the tracked tooltip means the next hover event starts from a clean
                    // state.
                    _currentDisabledTooltip = CurrentDisabledToottip.None;
                }
            }

            // The restore starts whether or not the policy branch ran; the tooltips are hidden
            // before it so they do not stay on top of the restore UI.
            DalvoniaGUI.StartRestore(false, false, false, false, "");
        }

        private void btnDashBoardPaseResume_Click(object sender, EventArgs e)
        {
            // bPausingResuming is set through SetUIPausingState; while it is true, clicks are
            // ignored, so a second pause/resume does not start during one in progress.
            if (bPausingResuming)
                return;

            // A new thread is started for each accepted click, so PauseResumeBackup does not block
            // the UI thread.
            Thread t = new Thread(() => PauseResumeBackup());
            t.Start();
        }

        /// <summary>
        /// This lock is used by SetUIPausingState, so the three fields it writes change together as
        /// one update.
        /// </summary>
        private readonly object _pauseResumeStateLock = new object();

        /// <summary>
        /// Stores the status from before the action and the in-progress flag. It sets
        /// _bPauseResumeChange to true on every call, whatever values are passed.
        /// </summary>
        public void SetUIPausingState(BackupManagerStatus lastStatusBeforeAction, bool bCurrentlyPausingResuming) // safe if called very often                
        {
            // Holding the lock keeps the three assignments together for any code that reads them
            // under the same lock.
            lock (_pauseResumeStateLock)
            {
                _lastStatusBeforeChange = lastStatusBeforeAction;
                bPausingResuming = bCurrentlyPausingResuming;
                _bPauseResumeChange = true;
            }
        }

        #endregion
    }
}
