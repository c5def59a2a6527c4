/*
 * Saves an SQL backup job from this page of the form and registers its scheduled tasks. The Finish
 * handler validates the temp path and the run-once date, and for new jobs asks whether to run now.
 * It then builds a BackupJob XML document holding the job ID, temp folder, servers and databases,
 * and calls SaveXML to copy the complete, differential and log schedule controls into three
 * schedule objects that append themselves to the document. InitiateBackup reads those same objects
 * to create or remove Task Scheduler tasks keyed by job ID and backup type, and only then is the
 * XML written to a file named after the job ID. The radio button handlers show the settings panel
 * for the chosen complete-backup frequency and restack the controls around it.
 */
namespace Dalvonia.Forms
{
	using Microsoft.Win32.TaskScheduler;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using Dalvonia;
	using DalvoniaSharedLib;
	using Dalvonia.Scheduler;
	using Dalvonia.SQLBackupManager;
	using Dalvonia.CommonTypes;
	using static Dalvonia.SQLBackupManager.SharedClass;

	/// <summary>
	/// A helper class containing most of the functions of the Dalvonia GUI
	/// </summary>
	public partial class MainSmall : Form
	{
		#region Vars
        /// <summary>
        /// Copies the schedule controls of the page into the three schedule objects and has each
        /// object write itself into doc. The complete schedule is always written; the differential
        /// and log ones are filled and written only when their checkboxes are ticked. All options
        /// are copied, not just those of the selected radio button, so the inactive choices are
        /// stored too.
        /// </summary>
        private void SaveXML(BkpScheduleComp CompObj,BkpScheduleDiff DiffObj, BkpScheduleTrans TransObj, ref XmlDocument doc)
        {
            CompObj.RunEveryHours = rbRunEveryHours.Checked;
            // Each combo box must have a TimeItem selected. A null SelectedItem throws
            // NullReferenceException and an item of another type throws InvalidCastException; both
            // reach the catch in btnSQLScheduleFinish_Click, which stops the save.
            CompObj.EveryHours = ((TimeItem)cmbEveryHours.SelectedItem).Value;
            CompObj.EveryMins = ((TimeItem)cmbEveryMins.SelectedItem).Value;
            CompObj.IsMon = cbMon.Checked;
            CompObj.IsTue = cbTue.Checked;
            CompObj.IsWed = cbWed.Checked;
            CompObj.IsThur = cbThur.Checked;
            CompObj.IsFri = cbFri.Checked;
            CompObj.IsSat = cbSat.Checked;
            CompObj.IsSun = cbSun.Checked;
            CompObj.RunDaily = rbRunDaily.Checked;
            // The TimeItem's Value is cast straight to the enum, and the cast does not check that
            // the number is a defined member.
            CompObj.DailyAMPM = (enumAMPM)((TimeItem)cmbDailyAMPM.SelectedItem).Value;
            CompObj.DailyHours = ((TimeItem)cmbDailyHours.SelectedItem).Value;
            CompObj.DailyMins = ((TimeItem)cmbDailyMins.SelectedItem).Value;
            CompObj.RunWeekly = rbRunWeekly.Checked;
            CompObj.WeeklyAMPM = (enumAMPM)((TimeItem)cmbWeeklyAMPM.SelectedItem).Value;
            CompObj.WeeklyHours = ((TimeItem)cmbWeeklyHours.SelectedItem).Value;
            CompObj.WeeklyMins = ((TimeItem)cmbWeeklyMins.SelectedItem).Value;
            CompObj.IsWMon = cbWMon.Checked;
            CompObj.IsWTue = cbWTue.Checked;
            CompObj.IsWWed = cbWWed.Checked;
            CompObj.IsWThur = cbWThur.Checked;
            CompObj.IsWFri = cbWFri.Checked;
            CompObj.IsWSat = cbWSat.Checked;
            CompObj.IsWSun = cbWSun.Checked;
            CompObj.RunMonthly = rbRunMonthly.Checked;
            CompObj.MonthlyAMPM = (enumAMPM)((TimeItem)cmbMonthlyAMPM.SelectedItem).Value;
            CompObj.MonthlyHours = ((TimeItem)cmbMonthlyHours.SelectedItem).Value;
            CompObj.MonthlyMins = ((TimeItem)cmbMonthlyMins.SelectedItem).Value;
            CompObj.RunMonthOn = (enumRunMonthlyOrder)((TimeItem)cmbRunMonthOn.SelectedItem).Value;
            CompObj.Days = (DaysOfWeek.enumDaysOfTheWeek)((TimeItem)cmbDays.SelectedItem).Value;
            CompObj.RunOnce = rbRunOnce.Checked;
            // Formats the stored run-once value with the current culture's short date pattern and
            // parses it back with Convert.ToDateTime in the same culture. When that pattern has no
            // time fields, the saved value is the date with its time of day set to midnight.
            CompObj.RunOnceDate = Convert.ToDateTime(RunOnceDate.ToString(Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern));
            CompObj.RunatWinLog = rbRunatWinLog.Checked;

            // Called before the optional differential and log blocks, so the complete schedule is
            // added to the document ahead of them.
            CompObj.vSaveXML(doc);

            if (cbDBDiff.Checked)
            {
                // IsDBDiff is set only here, when the box is ticked; InitiateBackup uses it to
                // choose between scheduling the differential task and removing it.
                DiffObj.IsDBDiff = true;
                // when user selectes Every Hours radio button for Run Diff Backup
                DiffObj.RunEveryHoursDiff = rbRunEveryHoursDiff.Checked;
                DiffObj.RunEveryHoursDiffVal = ((TimeItem)cmbRunEveryHoursDiff.SelectedItem).Value;
                DiffObj.RunEveryMinsDiffVal = ((TimeItem)cmbRunEveryMinsDiff.SelectedItem).Value;
                DiffObj.IsMonDiff = cbMonDiff.Checked;
                DiffObj.IsTueDiff = cbTueDiff.Checked;
                DiffObj.IsWedDiff = cbWedDiff.Checked;
                DiffObj.IsThurDiff = cbThurDiff.Checked;
                DiffObj.IsFriDiff = cbFriDiff.Checked;
                DiffObj.IsSatDiff = cbSatDiff.Checked;
                DiffObj.IsSunDiff = cbSunDiff.Checked;
                // when user selectes Daily radio button for Run Diff Backup
                DiffObj.RunDailyDiff = rbRunDailyDiff.Checked;
                DiffObj.RunDailyAMPMDiff = (enumAMPM)((TimeItem)cmbRunDailyAMPMDiff.SelectedItem).Value;
                DiffObj.RunDailyHoursDiff = ((TimeItem)cmbRunDailyHoursDiff.SelectedItem).Value;
                DiffObj.RunDailyMinsDiff = ((TimeItem)cmbRunDailyMinsDiff.SelectedItem).Value;
                // when user selectes Weekly radio button for Run Diff Backup
                DiffObj.RunWeeklyDiff = rbRunWeeklyDiff.Checked;
                DiffObj.RunWeeklyAMPMDiff = (enumAMPM)((TimeItem)cmbRunWeeklyAMPMDiff.SelectedItem).Value;
                DiffObj.RunWeeklyHoursDiff = ((TimeItem)cmbRunWeeklyHoursDiff.SelectedItem).Value;
                DiffObj.RunWeeklyMinsDiff = ((TimeItem)cmbRunWeeklyMinsDiff.SelectedItem).Value;
                DiffObj.MonRunWeeklyDiff = cbMonRunWeeklyDiff.Checked;
                DiffObj.TueRunWeeklyDiff = cbTueRunWeeklyDiff.Checked;
                DiffObj.WedRunWeeklyDiff = cbWedRunWeeklyDiff.Checked;
                DiffObj.ThurRunWeeklyDiff = cbThurRunWeeklyDiff.Checked;
                DiffObj.FriRunWeeklyDiff = cbFriRunWeeklyDiff.Checked;
                DiffObj.SatRunWeeklyDiff = cbSatRunWeeklyDiff.Checked;
                DiffObj.SunRunWeeklyDiff = cbSunRunWeeklyDiff.Checked;

                DiffObj.vSaveXML(doc);
            }
            if(cbTrans.Checked)
            {
                // Trans is set only when the box is ticked; InitiateBackup uses it to choose
                // between scheduling the log task and removing it.
                TransObj.Trans = true;
                // when user selectes Every Hours radio button for Run Trans Backup
                TransObj.RunEveryHoursTrans = rbRunEveryHoursTrans.Checked;
                TransObj.RunEveryHoursTransVal = ((TimeItem)cmbRunEveryHoursTrans.SelectedItem).Value;
                TransObj.RunEveryMinsTrans = ((TimeItem)cmbRunEveryMinsTrans.SelectedItem).Value;
                TransObj.MonTran = cbMonTran.Checked;
                TransObj.TueTran = cbTueTran.Checked;
                TransObj.WedTran = cbWedTran.Checked;
                TransObj.ThurTran = cbThurTran.Checked;
                TransObj.FriTran = cbFriTran.Checked;
                TransObj.SatTran = cbSatTran.Checked;
                TransObj.SunTran = cbSunTran.Checked;
                // when user selectes Daily radio button for Run Trans Backup
                TransObj.RunDailyTrans = rbRunDailyTrans.Checked;
                TransObj.RunDailyAMPMTrans = (enumAMPM)((TimeItem)cmbRunDailyAMPMTrans.SelectedItem).Value;
                TransObj.RunDailyHoursTrans = ((TimeItem)cmbRunDailyHoursTrans.SelectedItem).Value;
                TransObj.RunDailyMinsTrans = ((TimeItem)cmbRunDailyMinsTrans.SelectedItem).Value;
                // when user selectes Weekly radio button for Run Trans Backup
                TransObj.RunWeeklyTrans = rbRunWeeklyTrans.Checked;
                TransObj.RunWeeklyAMPMTrans = (enumAMPM)((TimeItem)cmbRunWeeklyAMPMTrans.SelectedItem).Value;
                TransObj.RunWeeklyHoursTrans = ((TimeItem)cmbRunWeeklyHoursTrans.SelectedItem).Value;
                TransObj.RunWeeklyMinsTrans = ((TimeItem)cmbRunWeeklyMinsTrans.SelectedItem).Value;
                TransObj.MonWeeklyTran = cbMonWeeklyTran.Checked;
                TransObj.TueWeeklyTran = cbTueWeeklyTran.Checked;
                TransObj.WedWeeklyTran = cbWedWeeklyTran.Checked;
                TransObj.ThurWeeklyTran = cbThurWeeklyTran.Checked;
                TransObj.FriWeeklyTran = cbFriWeeklyTran.Checked;
                TransObj.SatWeeklyTran = cbSatWeeklyTran.Checked;
                TransObj.SunWeeklyTran = cbSunWeeklyTran.Checked;

                TransObj.vSaveXML(doc);
            }
        }

        /// <summary>
        /// Turns the filled schedule objects into Task Scheduler tasks for JobID: first the
        /// complete backup by its selected frequency, then the differential and log tasks, each
        /// created from its selected frequency or removed when that backup is switched off. Each
        /// branch follows the same steps: set triggerType, convert hour, minute and AM/PM with
        /// MinutesAfterMidnight, call CreateTrigger, then pass the SQLScheduler trigger property
        /// named after that type to SetSQLScheduler.
        /// </summary>
        private void InitiateBackup(BkpScheduleComp CompObj, BkpScheduleDiff DiffObj, BkpScheduleTrans TransObj, string JobID)
        {
            // Only the run-once branch gives CreateTrigger a date; every other branch passes this
            // null local.
            DateTime? RunOnceDate = null;
            // A new scheduler object replaces the SQLScheduler field on each call, so the trigger
            // properties read below come from this call's instance.
            SQLScheduler = new SQLTaskScheduler();
            // Zero of BackupType is the type used for the complete-backup task; it is overwritten
            // with DIFFERENTIAL and then LOG before those tasks are handled.
            BackupType _type = 0;
            int hours;
            // The frequency flags are tested in a fixed order and only the first true one creates
            // a trigger. The every-hours option has no branch here, so with it selected this
            // method schedules no complete task.
            if (CompObj.RunDaily)
            {
                this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Daily;
                hours = Convert.ToInt32(CompObj.DailyHours);
                int Mins = Convert.ToInt32(CompObj.DailyMins);
                // MinutesAfterMidnight combines the hour, minutes and AM/PM flag. Its result is
                // stored back in hours and is what CreateTrigger receives as the start time.
                hours = this.SQLScheduler.MinutesAfterMidnight(hours, Mins, CompObj.DailyAMPM);
                this.SQLScheduler.CreateTrigger(this.triggerType, 0, hours, 0, RunOnceDate);

                SQLScheduler.SetSQLScheduler(this.SQLScheduler.dailyTrigger, _type, JobID, true);
            }
            else if (CompObj.RunWeekly)
            {
                this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Weekly;
                hours = Convert.ToInt32(CompObj.WeeklyHours);
                int Mins = Convert.ToInt32(CompObj.WeeklyMins);
                hours = this.SQLScheduler.MinutesAfterMidnight(hours, Mins, CompObj.WeeklyAMPM);
                // SetSQLBackupDays builds the DaysOfTheWeek value for the trigger from CompObj.
                DaysOfTheWeek _days = SetSQLBackupDays(CompObj);
                this.SQLScheduler.CreateTrigger(this.triggerType, _days, hours, 0, RunOnceDate);

                SQLScheduler.SetSQLScheduler(this.SQLScheduler.weeklyTrigger, _type, JobID, true);
            }
            else if (CompObj.RunMonthly)
            {
                this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.MonthlyDOW;
                hours = Convert.ToInt32(CompObj.MonthlyHours);
                int Mins = Convert.ToInt32(CompObj.MonthlyMins);
                hours = this.SQLScheduler.MinutesAfterMidnight(hours, Mins, CompObj.MonthlyAMPM);
                // The monthly trigger gets the same days value plus RunMonthOn, passed in the
                // argument that every other branch fills with 0.
                DaysOfTheWeek _days = SetSQLBackupDays(CompObj);
                enumRunMonthlyOrder runMonthOn = CompObj.RunMonthOn;
                this.SQLScheduler.CreateTrigger(this.triggerType, _days, hours, runMonthOn, RunOnceDate);

                SQLScheduler.SetSQLScheduler(this.SQLScheduler.monthlyTrigger, _type, JobID, true);

            }
            else if (CompObj.RunOnce)
            {
                this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Time;
                // The run-once trigger takes its date from CompObj.RunOnceDate, which SaveXML set
                // from the date part of the form's value; days, time and order are passed as 0.
                this.SQLScheduler.CreateTrigger(this.triggerType, 0, 0, 0, CompObj.RunOnceDate);

                SQLScheduler.SetSQLScheduler(this.SQLScheduler.timeTrigger, _type, JobID, true);
            }
            else if (CompObj.RunatWinLog)
            {
                // A logon trigger needs no day, time or date from the form, so the numeric
                // arguments are 0 and the date is the null local.
                this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Logon;
                SQLScheduler.CreateTrigger(this.triggerType, 0, 0, 0, RunOnceDate);

                SQLScheduler.SetSQLScheduler(this.SQLScheduler.logonTrigger, _type, JobID, true);
            }

            // When the differential backup is on, a daily or weekly choice creates its task. The
            // every-hours choice only calls SetSQLBackupDays and ignores the result, so this
            // method creates no differential trigger for it.
            if (DiffObj.IsDBDiff)
            {
                _type = BackupType.DIFFERENTIAL;
                if (DiffObj.RunEveryHoursDiff)
                {
                    SetSQLBackupDays(DiffObj);
                }
                else if (DiffObj.RunDailyDiff)
                {
                    this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Daily;
                    hours = Convert.ToInt32(DiffObj.RunDailyHoursDiff);
                    int Mins = Convert.ToInt32(DiffObj.RunDailyMinsDiff);
                    hours = SQLScheduler.MinutesAfterMidnight(hours, Mins, DiffObj.RunDailyAMPMDiff);
                    SQLScheduler.CreateTrigger(this.triggerType, 0, hours, 0, RunOnceDate);

                    SQLScheduler.SetSQLScheduler(SQLScheduler.dailyTrigger, _type, JobID, true);
                }
                else if (DiffObj.RunWeeklyDiff)
                {
                    this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Weekly;
                    hours = Convert.ToInt32(DiffObj.RunWeeklyHoursDiff);
                    int Mins = Convert.ToInt32(DiffObj.RunWeeklyMinsDiff);
                    hours = SQLScheduler.MinutesAfterMidnight(hours, Mins, DiffObj.RunWeeklyAMPMDiff);
                    DaysOfTheWeek _days = SetSQLBackupDays(DiffObj);
                    SQLScheduler.CreateTrigger(this.triggerType, _days, hours, 0, RunOnceDate);

                    SQLScheduler.SetSQLScheduler(SQLScheduler.weeklyTrigger, _type, JobID, true);
                }
            }
            else
            {
                // With differential backups off, the task already registered under this job ID for
                // that type is removed, so unticking the box on an edited job clears its old
                // schedule.
                _type = BackupType.DIFFERENTIAL;
                SQLScheduler.vRemoveTask(_type, JobID);
            }

            // Log backups follow the same pattern as the differential ones, using BackupType.LOG;
            // the every-hours choice calls SetSQLBackupDays and returns without creating a
            // trigger.
            if (TransObj.Trans)
            {
                _type = BackupType.LOG;
                if (TransObj.RunEveryHoursTrans)
                {
                    SetSQLBackupDays(TransObj);
                    return;
                }
                if (TransObj.RunDailyTrans)
                {
                    this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Daily;
                    hours = Convert.ToInt32(TransObj.RunDailyHoursTrans);
                    int Mins = Convert.ToInt32(TransObj.RunDailyMinsTrans);
                    hours = SQLScheduler.MinutesAfterMidnight(hours, Mins, TransObj.RunDailyAMPMTrans);
                    SQLScheduler.CreateTrigger(this.triggerType, 0, hours, 0, RunOnceDate);

                    SQLScheduler.SetSQLScheduler(SQLScheduler.dailyTrigger, _type, JobID, true);
                }
                else if (TransObj.RunWeeklyTrans)
                {
                    this.triggerType = Microsoft.Win32.TaskScheduler.TaskTriggerType.Weekly;
                    hours = Convert.ToInt32(TransObj.RunWeeklyHoursTrans);
                    int Mins = Convert.ToInt32(TransObj.RunWeeklyMinsTrans);
                    hours = SQLScheduler.MinutesAfterMidnight(hours, Mins, TransObj.RunWeeklyAMPMTrans);
                    DaysOfTheWeek _days = SetSQLBackupDays(TransObj);
                    SQLScheduler.CreateTrigger(this.triggerType, _days, hours, 0, RunOnceDate);

                    SQLScheduler.SetSQLScheduler(SQLScheduler.weeklyTrigger, _type, JobID, true);
                }
            }
            else
            {
                // With log backups off, the job's existing log task is removed.
                _type = BackupType.LOG;
                SQLScheduler.vRemoveTask(_type, JobID);
            }

        }
        /// <summary>
        /// Leaves the schedule page without saving. It records that the page was left by Back and
        /// clears IsNewJob. An edit returns to the SQL jobs panel and ends edit mode, while a new
        /// job goes back to database selection with the server database grid's data source set to
        /// null.
        /// </summary>
        private void btnSQLScheduleBack_Click(object sender, EventArgs e)
        {
            bFromBackBtn = true;
            this.IsNewJob = false;
            if (this.isEdit)
            {
                this.GotoPage(Pages.PanelSQL);
                isEdit = false;
            }
            else
            {
                this.GotoPage(Pages.PanelSQLDatabases);
                this.dgvServerDBs.DataSource = null;
            }
        }
        /// <summary>
        /// Validates the page, then saves the job and schedules its tasks. Every early return and
        /// every exception passes through the finally block, which turns the Finish button and its
        /// image back on. Exceptions are only logged, with no message to the user.
        /// </summary>
        private void btnSQLScheduleFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // A target folder exists when the local drive list is enabled or a manual path is
                // typed; otherwise the empty-path message at the end is shown.
                if (cmbLocalDrives.Enabled || !string.IsNullOrEmpty(txtManualPath.Text))
                {
                    // Set before any validation, so it changes even when the save is later
                    // refused.
                    this.Terminator = !isEdit;
                    string sTempFloder;
                    if (rbRunOnce.Checked)
                    {
                        // The run-once date must be non-empty and must parse with
                        // DateTime.TryParse under the current culture; either failure shows the
                        // same date error and stops.
                        if (tbRunOnceDate.Text == "")
                        {
                            GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_DATE_ERROR", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }

                        DateTime date;
                        if (!DateTime.TryParse(tbRunOnceDate.Text, out date))
                        {
                            GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_DATE_ERROR", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    // For a non-local server the temp path must be a UNC path. This check reads
                    // txtManualPath whether or not the drive list is enabled.
                    if (!IsLocal && !PathIsUNC(txtManualPath.Text))
                    {
                        GHelper.GMessageBox(GHelper.GetResourceString("IDS_INVALID_TEMP_MSSQL_PATH", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // With the drive list disabled, the manual path must pass
                    // IsLocationAccessible. The message shown depends on whether the server is
                    // local.
                    if (!cmbLocalDrives.Enabled)
                    {
                        VerifyRestoreRequirements verifyRestoreReq = new VerifyRestoreRequirements();
                        if (string.IsNullOrEmpty(txtManualPath.Text) || !verifyRestoreReq.IsLocationAccessible(txtManualPath.Text, false))
                        {
                            if (!IsLocal)
                            {
                                GHelper.GMessageBox(GHelper.GetResourceString("IDS_INVALID_TEMP_MSSQL_PATH", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }
                            else
                            {
                                GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }
                            return;
                        }
                    }

                    // InvalidInputHandler returns true when some input is not valid; the form is
                    // invalidated so it repaints, and nothing is saved.
                    if (InvalidInputHandler())
                    {
                        this.Invalidate();
                        return;
                    }

                    // The Finish button is disabled while saving so it can't be clicked again; the
                    // finally block re-enables it.
                    this.btnSQLScheduleFinish.Enabled = false;
                    this.btnSQLScheduleFinish.Image = (Image)GHelper.GetResourceImage("IMG_DONE_DISABLED", this);

                    // Only new jobs ask whether to run now; edits always save with RunNow false.
                    // The info panel is made visible before the modal dialog opens.
                    SQL_Custom_Dialog.MSSQLRunNowConfirm confirmationDialog = new SQL_Custom_Dialog.MSSQLRunNowConfirm();
                    if (!this.isEdit)
                    {
                        confirmationDialog.StartPosition = FormStartPosition.CenterParent;

                        if (!pnlSQLInfoContainer.Visible)
                        {
                            pnlSQLInfoContainer.Visible = true;
                        }

                        confirmationDialog.ShowDialog();
                        this.RunNow = confirmationDialog.RunNow;
                    }
                    else
                    {
                        this.RunNow = false;
                    }

                    // Fresh schedule objects, filled by SaveXML and then read by InitiateBackup.
                    BkpScheduleComp  CompObj  = new BkpScheduleComp();
                    BkpScheduleDiff  DiffObj  = new BkpScheduleDiff();
                    BkpScheduleTrans TransObj = new BkpScheduleTrans();
                    var newDicSrvDbs = new Dictionary<string, List<string>>();
                    string id;
                        
                    // An edit keeps its stored guid as the job ID, so the same XML file is
                    // overwritten and the tasks are handled under the same ID.
                    if (this.isEdit)
                    {
                        id = this.guid;

                        // When a backup type switches to every-hours from a different saved
                        // frequency, tracked by the prev...State fields, its existing task is
                        // removed. InitiateBackup creates no trigger for the every-hours choice,
                        // so that task would otherwise stay scheduled.
                        if (rbRunEveryHours.Checked && !this.prevRunEveryCompState)
                        {        
                            SQLScheduler.vRemoveTask(BackupType.FULL, id);
                        }

                        if (rbRunEveryHoursTrans.Checked && !this.prevRunEveryTransState)
                        {
                            SQLScheduler.vRemoveTask(BackupType.LOG, id);
                        }

                        if (rbRunEveryHoursDiff.Checked && !this.prevRunEveryDiffState)
                        {
                            SQLScheduler.vRemoveTask(BackupType.DIFFERENTIAL, id);
                        }

                        // Cell 1 of the selected row holds text like "SRV1: Sales, HR". The part
                        // before the first colon is the server name. The part after it, trimmed at
                        // the start and split on ", ", gives the list Sales, HR, with empty
                        // entries dropped.
                        var serverName = this.selectedRow.Cells[1].Value.ToString().Split(':')[0];
                        var listOfDbs = this.selectedRow.Cells[1].Value.ToString().Split(':')[1].TrimStart(' ');
                        var selectedDbs = listOfDbs.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries).ToList();

                        // DicServerDBs is rebuilt with this single server, and newDicSrvDbs refers
                        // to that same dictionary, not a copy.
                        DicServerDBs.Clear();
                        DicServerDBs.Add(serverName, selectedDbs);
                        newDicSrvDbs = DicServerDBs;
                    }
                    else
                    {
                        // A new job gets a fresh GUID string as its ID and uses the server and
                        // database selection held in the form's newDicSrvDbs field.
                        id = Guid.NewGuid().ToString();
                        newDicSrvDbs = this.newDicSrvDbs;
                    }

                    // The path is a plain string join, so SQLJobSettingsPath must end with a
                    // directory separator; for ID abc the file is that folder plus abc.xml.
                    var xmlPath = Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath + id + ".xml";

                    XmlDocument document = new XmlDocument();
                    // Built from an empty BackupJob root. JobID, TempLocation, IsColdStorage,
                    // RunNow and Servers are appended in that order before SaveXML adds the
                    // schedules.
                    document.LoadXml("<BackupJob></BackupJob>");

                    XmlElement rootEl = document.DocumentElement;

                    XmlElement jobID = document.CreateElement("JobID");
                    rootEl.AppendChild(jobID).InnerText = Convert.ToString(id);

                    sTempFloder = "Dalvonia_SQLBackup";
                    // In branded builds the folder name takes the product name in place of the
                    // "Dalvonia" part.
                    if (_settingsObj._brandingVars.IsBranded)
                        sTempFloder = sTempFloder.Replace("Dalvonia", _settingsObj._brandingVars.ProductName);

                    // The folder goes under the selected drive when the drive list is enabled,
                    // otherwise under the manual path; drive D:\ gives D:\Dalvonia_SQLBackup.
                    if(cmbLocalDrives.Enabled)
                    {
                        sTempFloder = ZetaLongPaths.ZlpPathHelper.Combine(cmbLocalDrives.SelectedValue.ToString(), sTempFloder);
                    }
                    else
                        sTempFloder = ZetaLongPaths.ZlpPathHelper.Combine(txtManualPath.Text, sTempFloder);
                    XmlElement tempLocation = document.CreateElement("TempLocation");
                    rootEl.AppendChild(tempLocation).InnerText = sTempFloder;

                    XmlElement isColdStorage = document.CreateElement("IsColdStorage");
                    // Booleans are saved with bool.ToString, so the text is True or False.
                    rootEl.AppendChild(isColdStorage).InnerText = rdColdStorage.Checked.ToString();

                    XmlElement RunNowEl = document.CreateElement("RunNow");
                    rootEl.AppendChild(RunNowEl).InnerText = RunNow.ToString();

                    XmlElement servers = document.CreateElement("Servers");
                    var servers2 = rootEl.AppendChild(servers);
                    // Each server becomes a Server element with a Name attribute and one Database
                    // child per name, in list order.
                    foreach (KeyValuePair<string, List<string>> entry in newDicSrvDbs)
                    {
                        XmlElement server = document.CreateElement("Server");
                        server.SetAttribute("Name", entry.Key);
                        var server2 = servers2.AppendChild(server);

                        for (var i = 0; i < entry.Value.Count; i++)
                        {
                            XmlElement database = document.CreateElement("Database");
                            server2.AppendChild(database).InnerText = entry.Value[i];
                        }
                    }

                    // SaveXML must run first, because it copies the controls into the objects that
                    // InitiateBackup reads. Tasks are registered before the file is written, so if
                    // scheduling throws, the catch logs it and no XML file is saved.
                    SaveXML(CompObj, DiffObj, TransObj, ref document);
                    this.InitiateBackup(CompObj, DiffObj, TransObj, id);

                    // With PreserveWhitespace set, XmlDocument.Save writes the document without
                    // adding indentation.
                    document.PreserveWhitespace = true;
                    document.Save(xmlPath);
                    // Edit mode is cleared once the job is saved.
                    isEdit = false;
                    if(isEdit)
                    {
                        GotoPage(Pages.PanelSQL);
                    }
                    else
                    {
                        // Leaves the page through the Cancel button's handler, called with null
                        // sender and arguments.
                        btnSQLCancel_Click(null, null);
                    }
                }
                else
                {
                    MsgBoxCustom.Show(GHelper.GetResourceString("BACKUP_EMPTY_PATH", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, such as a missing combo selection or a row cell
                // without a colon, is only logged.
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed saving MSSQL job settings", ex);
            }
            finally
            {
                this.btnSQLScheduleFinish.Enabled = true;

                this.btnSQLScheduleFinish.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            }
        }
        /// <summary>
        /// Shows only the every-hours panel of the complete-backup group and restacks the radio
        /// buttons so the panel sits directly under its button. CheckedChanged fires both for the
        /// button being cleared and for the one being set; acting only when Checked is true leaves
        /// the work to the handler of the newly chosen button.
        /// </summary>
        private void rbRunEveryHours_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRunEveryHours.Checked)
            {
                foreach (Control ctrlPanel in gbCompleteDB.Controls)
                {
                    // GetType() == typeof(Panel) matches only plain Panel controls, not
                    // subclasses; other controls in the group keep their visibility.
                    if (ctrlPanel.GetType() == typeof(Panel))
                    {
                        if (ctrlPanel.Name == "pnlCompleteEveryHours")
                        {
                            ctrlPanel.Visible = true;
                        }
                        else
                        {
                            ctrlPanel.Visible = false;
                        }
                    }
                }

                // Each control's Top is the previous control's Bottom plus 2 pixels, and the open
                // panel takes its button's Bottom with no gap. With rbRunEveryHours ending at 40
                // and a panel 60 high, the panel spans 40 to 100 and rbRunDaily starts at 102.
                rbRunEveryHours.Top = lblDBComplete.Height + WmPaint;
                pnlCompleteEveryHours.Top = rbRunEveryHours.Bottom;
                rbRunDaily.Top = pnlCompleteEveryHours.Bottom + 2;
                rbRunWeekly.Top = rbRunDaily.Bottom + 2;
                rbRunMonthly.Top = rbRunWeekly.Bottom + 2;
                rbRunOnce.Top = rbRunMonthly.Bottom + 2;
                rbRunatWinLog.Top = rbRunOnce.Bottom + 2;
            }
        }

        /// <summary>
        /// Works like the every-hours handler, for the daily panel, which is placed between the
        /// Daily and Weekly buttons.
        /// </summary>
        private void rbRunDaily_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRunDaily.Checked)
            {
                foreach (Control ctrlPanel in gbCompleteDB.Controls)
                {
                    if (ctrlPanel.GetType() == typeof(Panel))
                    {
                        if (ctrlPanel.Name == "pnlCompleteDaily")
                        {
                            ctrlPanel.Visible = true;
                        }
                        else
                        {
                            ctrlPanel.Visible = false;
                        }
                    }
                }

                rbRunEveryHours.Top = lblDBComplete.Height + WmPaint;
                rbRunDaily.Top = rbRunEveryHours.Bottom + 2;
                pnlCompleteDaily.Top = rbRunDaily.Bottom;
                rbRunWeekly.Top = pnlCompleteDaily.Bottom + 2;
                rbRunMonthly.Top = rbRunWeekly.Bottom + 2;
                rbRunOnce.Top = rbRunMonthly.Bottom + 2;
                rbRunatWinLog.Top = rbRunOnce.Bottom + 2;
            }
        }

        /// <summary>
        /// Works like the every-hours handler, for the weekly panel, which is placed between the
        /// Weekly and Monthly buttons.
        /// </summary>
        private void rbRunWeekly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRunWeekly.Checked)
            {
                foreach (Control ctrlPanel in gbCompleteDB.Controls)
                {
                    if (ctrlPanel.GetType() == typeof(Panel))
                    {
                        if (ctrlPanel.Name == "pnlCompleteWeekly")
                        {
                            ctrlPanel.Visible = true;
                        }
                        else
                        {
                            ctrlPanel.Visible = false;
                        }
                    }
                }

                rbRunEveryHours.Top = lblDBComplete.Height + WmPaint;
                rbRunDaily.Top = rbRunEveryHours.Bottom + 2;
                rbRunWeekly.Top = rbRunDaily.Bottom + 2;
                pnlCompleteWeekly.Top = rbRunWeekly.Bottom;
                rbRunMonthly.Top = pnlCompleteWeekly.Bottom + 2;
                rbRunOnce.Top = rbRunMonthly.Bottom + 2;
                rbRunatWinLog.Top = rbRunOnce.Bottom + 2;
            }
        }

        /// <summary>
        /// Works like the every-hours handler, for the monthly panel, which is placed below the
        /// Monthly button and pushes the run-once and logon buttons down.
        /// </summary>
        private void rbRunMonthly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRunMonthly.Checked)
            {
                foreach (Control ctrlPanel in gbCompleteDB.Controls)
                {
                    if (ctrlPanel.GetType() == typeof(Panel))
                    {
                        if (ctrlPanel.Name == "pnlCompleteMonthly")
                        {
                            ctrlPanel.Visible = true;
                        }
                        else
                        {
                            ctrlPanel.Visible = false;
                        }
                    }
                }

                rbRunEveryHours.Top = lblDBComplete.Height + WmPaint;
                rbRunDaily.Top = rbRunEveryHours.Bottom + 2;
                rbRunWeekly.Top = rbRunDaily.Bottom + 2;
                rbRunMonthly.Top = rbRunWeekly.Bottom + 2;
                pnlCompleteMonthly.Top = rbRunMonthly.Bottom;
                rbRunOnce.Top = pnlCompleteMonthly.Bottom + 2;
                rbRunatWinLog.Top = rbRunOnce.Bottom + 2;
            }
        }
        #endregion
    }
}
