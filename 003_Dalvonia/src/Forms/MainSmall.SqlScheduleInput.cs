/*
 * Drives the SQL backup schedule page of the main form. Radio-button handlers show the one
 * settings panel that belongs to the chosen schedule type in each group box and restack the
 * controls beneath it. Checkboxes turn the differential and transaction groups on or off, and
 * turning one off resets its panels. A calendar popup fills in the run-once date. SetSQLBackupDays
 * turns a schedule object into Task Scheduler day flags, and InvalidInputHandler walks the groups
 * and passes each chosen panel to Validator, which shows a message on the first problem it finds.
 */
namespace Dalvonia.Forms
{
    using Microsoft.Win32.TaskScheduler;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dalvonia.SQLBackupManager;
    using Dalvonia.CommonTypes;

    public partial class MainSmall : Form
    {
        /// <summary>
        /// Looks only at the direct children of the container, and only at controls whose exact
        /// type is Panel, so subclasses and nested panels are left alone. The panel named panelName
        /// becomes visible and every other Panel is hidden. Passing null hides them all, and
        /// controls that are not panels keep their visibility.
        /// </summary>
        private void ShowOnlyPanel(Control container, string panelName)
        {
            foreach (Control control in container.Controls)
            {
                if (control.GetType() == typeof(Panel))
                {
                    control.Visible = panelName != null && control.Name == panelName;
                }
            }
        }

        /// <summary>
        /// CheckedChanged also fires when a button is unchecked, so the work is done only for the
        /// button that became checked. Each Top is read from the Bottom of the control placed just
        /// before it, so these assignments must run in this order. The run-once panel sits directly
        /// under rbRunOnce with no gap, which pushes rbRunatWinLog below the panel.
        /// </summary>
        private void rbRunOnce_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunOnce.Checked)
            {
                this.ShowOnlyPanel(this.gbCompleteDB, "pnlCompleteOnce");
                // Uses the label's Height rather than its Bottom, so the stack starts 15 pixels
                // below a height's worth of space from the top of the group box. For example, a
                // 20-pixel label puts rbRunEveryHours at 35.
                this.rbRunEveryHours.Top = this.lblDBComplete.Height + 15;
                this.rbRunDaily.Top = this.rbRunEveryHours.Bottom + 2;
                this.rbRunWeekly.Top = this.rbRunDaily.Bottom + 2;
                this.rbRunMonthly.Top = this.rbRunWeekly.Bottom + 2;
                this.rbRunOnce.Top = this.rbRunMonthly.Bottom + 2;
                this.pnlCompleteOnce.Top = this.rbRunOnce.Bottom;
                this.rbRunatWinLog.Top = this.pnlCompleteOnce.Bottom + 2;
            }
        }

        /// <summary>
        /// No full-backup panel belongs to this choice, so every panel in the group is hidden and
        /// all six radio buttons stack with 2-pixel gaps.
        /// </summary>
        private void rbRunatWinLog_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunatWinLog.Checked)
            {
                this.ShowOnlyPanel(this.gbCompleteDB, null);
                this.rbRunEveryHours.Top = this.lblDBComplete.Height + 15;
                this.rbRunDaily.Top = this.rbRunEveryHours.Bottom + 2;
                this.rbRunWeekly.Top = this.rbRunDaily.Bottom + 2;
                this.rbRunMonthly.Top = this.rbRunWeekly.Bottom + 2;
                this.rbRunOnce.Top = this.rbRunMonthly.Bottom + 2;
                this.rbRunatWinLog.Top = this.rbRunOnce.Bottom + 2;
            }
        }

        /// <summary>
        /// Opens the every-hours panel straight under its radio button and moves the daily and
        /// weekly buttons below the panel. Left is reset to 20 for all three buttons so the column
        /// stays aligned whichever choice is made.
        /// </summary>
        private void rbRunEveryHoursDiff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunEveryHoursDiff.Checked)
            {
                this.ShowOnlyPanel(this.gbDiffDB, "pnlDiffEveryHours");
                this.rbRunEveryHoursDiff.Top = this.cbDBDiff.Height + 15;
                this.pnlDiffEveryHours.Top = this.rbRunEveryHoursDiff.Bottom;
                this.rbRunDailyDiff.Top = this.pnlDiffEveryHours.Bottom + 2;
                this.rbRunWeeklyDiff.Top = this.rbRunDailyDiff.Bottom + 2;
                this.rbRunEveryHoursDiff.Left = 20;
                this.rbRunDailyDiff.Left = 20;
                this.rbRunWeeklyDiff.Left = 20;
            }
        }

        /// <summary>
        /// Same stacking rule as the every-hours case, except that the daily panel is inserted
        /// between the daily and weekly buttons.
        /// </summary>
        private void rbRunDailyDiff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunDailyDiff.Checked)
            {
                this.ShowOnlyPanel(this.gbDiffDB, "pnlDiffDaily");
                this.rbRunEveryHoursDiff.Top = this.cbDBDiff.Height + 15;
                this.rbRunDailyDiff.Top = this.rbRunEveryHoursDiff.Bottom + 2;
                this.pnlDiffDaily.Top = this.rbRunDailyDiff.Bottom;
                this.rbRunWeeklyDiff.Top = this.pnlDiffDaily.Bottom + 2;
                this.rbRunEveryHoursDiff.Left = 20;
                this.rbRunDailyDiff.Left = 20;
                this.rbRunWeeklyDiff.Left = 20;
            }
        }

        /// <summary>
        /// The weekly panel goes last, directly under rbRunWeeklyDiff, so nothing needs to move
        /// below it.
        /// </summary>
        private void rbRunWeeklyDiff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunWeeklyDiff.Checked)
            {
                this.ShowOnlyPanel(this.gbDiffDB, "pnlDiffWeekly");
                this.rbRunEveryHoursDiff.Top = this.cbDBDiff.Height + 15;
                this.rbRunDailyDiff.Top = this.rbRunEveryHoursDiff.Bottom + 2;
                this.rbRunWeeklyDiff.Top = this.rbRunDailyDiff.Bottom + 2;
                this.pnlDiffWeekly.Top = this.rbRunWeeklyDiff.Bottom;
                this.rbRunEveryHoursDiff.Left = 20;
                this.rbRunDailyDiff.Left = 20;
                this.rbRunWeeklyDiff.Left = 20;
            }
        }

        /// <summary>
        /// The transaction group uses the same layout logic as the differential group, driven by
        /// cbTrans and its own panels.
        /// </summary>
        private void rbRunEveryHoursTrans_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunEveryHoursTrans.Checked)
            {
                this.ShowOnlyPanel(this.gbTransDB, "pnlTransEveryHours");
                this.rbRunEveryHoursTrans.Top = this.cbTrans.Height + 15;
                this.pnlTransEveryHours.Top = this.rbRunEveryHoursTrans.Bottom;
                this.rbRunDailyTrans.Top = this.pnlTransEveryHours.Bottom + 2;
                this.rbRunWeeklyTrans.Top = this.rbRunDailyTrans.Bottom + 2;
                this.rbRunEveryHoursTrans.Left = 20;
                this.rbRunDailyTrans.Left = 20;
                this.rbRunWeeklyTrans.Left = 20;
            }
        }

        /// <summary>
        /// The daily transaction panel is inserted between the daily and weekly buttons, and the
        /// weekly button is placed 2 pixels below the panel.
        /// </summary>
        private void rbRunDailyTrans_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunDailyTrans.Checked)
            {
                this.ShowOnlyPanel(this.gbTransDB, "pnlTransDaily");
                this.rbRunEveryHoursTrans.Top = this.cbTrans.Height + 15;
                this.rbRunDailyTrans.Top = this.rbRunEveryHoursTrans.Bottom + 2;
                this.pnlTransDaily.Top = this.rbRunDailyTrans.Bottom;
                this.rbRunWeeklyTrans.Top = this.pnlTransDaily.Bottom + 2;
                this.rbRunEveryHoursTrans.Left = 20;
                this.rbRunDailyTrans.Left = 20;
                this.rbRunWeeklyTrans.Left = 20;
            }
        }

        /// <summary>
        /// The weekly transaction panel goes last, directly under its radio button.
        /// </summary>
        private void rbRunWeeklyTrans_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRunWeeklyTrans.Checked)
            {
                this.ShowOnlyPanel(this.gbTransDB, "pnlTransWeekly");
                this.rbRunEveryHoursTrans.Top = this.cbTrans.Height + 15;
                this.rbRunDailyTrans.Top = this.rbRunEveryHoursTrans.Bottom + 2;
                this.rbRunWeeklyTrans.Top = this.rbRunDailyTrans.Bottom + 2;
                this.pnlTransWeekly.Top = this.rbRunWeeklyTrans.Bottom;
                this.rbRunEveryHoursTrans.Left = 20;
                this.rbRunDailyTrans.Left = 20;
                this.rbRunWeeklyTrans.Left = 20;
            }
        }

        /// <summary>
        /// Toggles the run-once calendar. MinDate is reset to tomorrow, counted from the current
        /// moment, on each click, so today and earlier days can never be picked.
        /// </summary>
        private void btnCal_Click(object sender, EventArgs e)
        {
            this.cldrRunOnce.MinDate = DateTime.Now.AddDays(1.0);
            // For a new schedule, any earlier text is cleared and the calendar opens on tomorrow.
            if (!this.isEdit)
            {
                this.tbRunOnceDate.Text = "";
                this.cldrRunOnce.SetDate(DateTime.Now.AddDays(1.0));
            }
            else
            {
                if (this.tbRunOnceDate.Text != "")
                {
                    // Parses the displayed text with the current culture, which is the culture
                    // cldrRunOnce_DateSelected used to write it. Text that is not a valid date
                    // throws a FormatException here.
                    DateTime dateFromUI = Convert.ToDateTime(this.tbRunOnceDate.Text);
                    // Keeps the date handed to SetDate at or after the MinDate set above. The
                    // comparison includes the time of day: at 10:00 on the 5th, a saved date of
                    // the 6th (midnight) is earlier than the 6th at 10:00 and is replaced by it.
                    // The day shown stays the same.
                    if (dateFromUI < DateTime.Now.AddDays(1.0))
                    {
                        dateFromUI = DateTime.Now.AddDays(1.0);
                    }
                    this.cldrRunOnce.SetDate(dateFromUI);
                }
            }
            // Lines up the calendar's right edge with the button's right edge and puts it at the
            // top of its parent.
            this.cldrRunOnce.Left = this.btnCal.Right - this.cldrRunOnce.Width;
            this.cldrRunOnce.Top = 0;
            // Flips visibility, so a second click closes the calendar. BringToFront keeps it drawn
            // over the schedule panels.
            this.cldrRunOnce.Visible = !this.cldrRunOnce.Visible;
            this.cldrRunOnce.BringToFront();
        }

        /// <summary>
        /// Checking the box enables every direct child of the differential group except the box
        /// itself.
        /// </summary>
        private void cbDBDiff_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbDBDiff.Checked)
            {
                foreach (Control control in this.gbDiffDB.Controls)
                {
                    if (control.Name != "cbDBDiff")
                    {
                        control.Enabled = true;
                    }
                }
            }
            else
            {
                // Unchecking the box disables the same children and puts each panel's inputs back
                // to their defaults: the first item in every combo box, every checkbox checked and
                // every radio button cleared. Setting SelectedIndex to 0 needs each combo box in
                // these panels to hold at least one item.
                foreach (Control ctrlDeep in this.gbDiffDB.Controls)
                {
                    if (ctrlDeep.Name != "cbDBDiff")
                    {
                        ctrlDeep.Enabled = false;
                        if (ctrlDeep is Panel)
                        {
                            foreach (Control ctrl in ctrlDeep.Controls)
                            {
                                if (ctrl is ComboBox)
                                {
                                    ((ComboBox)ctrl).SelectedIndex = 0;
                                }
                                if (ctrl is CheckBox)
                                {
                                    ((CheckBox)ctrl).CheckState = CheckState.Checked;
                                }
                                if (ctrl is RadioButton)
                                {
                                    ((RadioButton)ctrl).Checked = false;
                                }
                            }
                            // Runs once for each panel in the group. The first assignment raises
                            // rbRunEveryHoursDiff_CheckedChanged and relays out the disabled group
                            // as every-hours. Later assignments change nothing and raise no event.
                            this.rbRunEveryHoursDiff.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors cbDBDiff_CheckedChanged for the transaction group. Unchecking it disables and
        /// resets the group's panels and falls back to the every-hours layout.
        /// </summary>
        private void cbTrans_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbTrans.Checked)
            {
                foreach (Control control in this.gbTransDB.Controls)
                {
                    if (control.Name != "cbTrans")
                    {
                        control.Enabled = true;
                    }
                }
            }
            else
            {
                foreach (Control ctrlDeep in this.gbTransDB.Controls)
                {
                    if (ctrlDeep.Name != "cbTrans")
                    {
                        ctrlDeep.Enabled = false;
                        if (ctrlDeep is Panel)
                        {
                            foreach (Control ctrl in ctrlDeep.Controls)
                            {
                                if (ctrl is ComboBox)
                                {
                                    ((ComboBox)ctrl).SelectedIndex = 0;
                                }
                                if (ctrl is CheckBox)
                                {
                                    ((CheckBox)ctrl).CheckState = CheckState.Checked;
                                }
                                if (ctrl is RadioButton)
                                {
                                    ((RadioButton)ctrl).Checked = false;
                                }
                            }
                            this.rbRunEveryHoursTrans.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the year, month and day of the first selected date, so RunOnceDate holds
        /// midnight. The date is then written back in the current culture's short format and the
        /// popup closes.
        /// </summary>
        private void cldrRunOnce_DateSelected(object sender, DateRangeEventArgs e)
        {
            this.RunOnceDate = new DateTime(this.cldrRunOnce.SelectionRange.Start.Year, this.cldrRunOnce.SelectionRange.Start.Month, this.cldrRunOnce.SelectionRange.Start.Day);
            this.tbRunOnceDate.Text = this.RunOnceDate.ToShortDateString();
            this.cldrRunOnce.Visible = false;
        }

        /// <summary>
        /// Moving the pointer off the calendar closes it with no selection, leaving RunOnceDate and
        /// the text box as they were.
        /// </summary>
        private void cldrRunOnce_MouseLeave(object sender, EventArgs e)
        {
            this.cldrRunOnce.Visible = false;
        }

        /// <summary>
        /// Maps a full, differential or transaction schedule object onto Task Scheduler day flags.
        /// Types are compared exactly, so any other type, including subclasses, returns no days. A
        /// null argument throws on GetType.
        /// </summary>
        private DaysOfTheWeek SetSQLBackupDays(object Obj)
        {
            // These two steps clear every bit, so the result starts as zero (no days).
            DaysOfTheWeek flags = DaysOfTheWeek.AllDays;
            flags &= ~DaysOfTheWeek.AllDays;
            if (Obj.GetType() == typeof(BkpScheduleComp))
            {
                flags = 0;
                BkpScheduleComp objInput = Obj as BkpScheduleComp;
                // For full backups, a monthly run adds the single day held in Days. A Days value
                // outside the seven listed cases adds nothing.
                if (objInput.RunMonthly)
                {
                    switch (objInput.Days)
                    {
                        case DaysOfWeek.enumDaysOfTheWeek.Monday:
                            flags |= DaysOfTheWeek.Monday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Tuesday:
                            flags |= DaysOfTheWeek.Tuesday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Wednesday:
                            flags |= DaysOfTheWeek.Wednesday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Thursday:
                            flags |= DaysOfTheWeek.Thursday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Friday:
                            flags |= DaysOfTheWeek.Friday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Saturday:
                            flags |= DaysOfTheWeek.Saturday;
                            break;

                        case DaysOfWeek.enumDaysOfTheWeek.Sunday:
                            flags |= DaysOfTheWeek.Sunday;
                            break;
                    }
                }
                // This check is separate from the monthly one, so a monthly day is kept and
                // combined with anything added here. Hourly takes precedence over weekly, and each
                // reads its own set of day properties. For example, IsMon and IsFri with
                // RunEveryHours give Monday | Friday, and the IsW flags are ignored.
                if (objInput.RunEveryHours)
                {
                    if (objInput.IsMon)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (objInput.IsTue)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (objInput.IsWed)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (objInput.IsThur)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (objInput.IsFri)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (objInput.IsSat)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (objInput.IsSun)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
                else if (objInput.RunWeekly)
                {
                    if (objInput.IsWMon)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (objInput.IsWTue)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (objInput.IsWWed)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (objInput.IsWThur)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (objInput.IsWFri)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (objInput.IsWSat)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (objInput.IsWSun)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
            }
            else if (Obj.GetType() == typeof(BkpScheduleDiff))
            {
                // Differential schedules only carry days for the hourly and weekly modes, so a
                // daily differential returns no days.
                flags = 0;
                BkpScheduleDiff diff = Obj as BkpScheduleDiff;
                // If both modes are flagged, the hourly day flags win and the weekly ones are
                // ignored.
                if (diff.RunEveryHoursDiff)
                {
                    if (diff.IsMonDiff)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (diff.IsTueDiff)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (diff.IsWedDiff)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (diff.IsThurDiff)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (diff.IsFriDiff)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (diff.IsSatDiff)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (diff.IsSunDiff)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
                else if (diff.RunWeeklyDiff)
                {
                    if (diff.MonRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (diff.TueRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (diff.WedRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (diff.ThurRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (diff.FriRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (diff.SatRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (diff.SunRunWeeklyDiff)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
            }
            else if (Obj.GetType() == typeof(BkpScheduleTrans))
            {
                // Transaction schedules follow the same rule: the hourly days take priority, then
                // the weekly days, and any other mode yields zero.
                flags = 0;
                BkpScheduleTrans trans = Obj as BkpScheduleTrans;
                if (trans.RunEveryHoursTrans)
                {
                    if (trans.MonTran)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (trans.TueTran)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (trans.WedTran)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (trans.ThurTran)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (trans.FriTran)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (trans.SatTran)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (trans.SunTran)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
                else if (trans.RunWeeklyTrans)
                {
                    if (trans.MonWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Monday;
                    }
                    if (trans.TueWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Tuesday;
                    }
                    if (trans.WedWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Wednesday;
                    }
                    if (trans.ThurWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Thursday;
                    }
                    if (trans.FriWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Friday;
                    }
                    if (trans.SatWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Saturday;
                    }
                    if (trans.SunWeeklyTran)
                    {
                        flags |= DaysOfTheWeek.Sunday;
                    }
                }
            }
            // Zero means no day was chosen, or the schedule type or mode has no days.
            return flags;
        }

        /// <summary>
        /// Returns true when the schedule input is invalid. By then Validator has already shown the
        /// error message, so the caller only needs to stop. The differential and transaction groups
        /// are checked first and the full-backup group last.
        /// </summary>
        private bool InvalidInputHandler()
        {
            bool isInvalid = false;
            SharedClass.BackupType backupType = default(SharedClass.BackupType);
            string selectedName = "";
            // Placeholder controls that are not on the form. The unchecked placeholder checkbox
            // makes a group box that matches none of the names below get skipped if it comes
            // before any match.
            CheckBox enableBox = new CheckBox();
            Panel schedulePanel = new Panel();
            // Only direct children of pnlSQLSchedule whose exact type is GroupBox are considered.
            foreach (Control groupCtrl in this.pnlSQLSchedule.Controls)
            {
                if (groupCtrl.GetType() != typeof(GroupBox))
                {
                    continue;
                }
                // Groups are matched by control name to decide which enable checkbox and backup
                // type apply.
                if (groupCtrl.Name == this.gbDiffDB.Name)
                {
                    enableBox = this.cbDBDiff;
                    backupType = SharedClass.BackupType.Differential;
                }
                else if (groupCtrl.Name == this.gbTransDB.Name)
                {
                    enableBox = this.cbTrans;
                    backupType = SharedClass.BackupType.Transaction;
                }
                else if (groupCtrl.Name == this.gbCompleteDB.Name)
                {
                    // The full-backup group has no enable checkbox and is checked after this loop,
                    // so differential and transaction errors are reported first.
                    continue;
                }
                // A group whose enable box is not checked will not run, so its settings are not
                // validated.
                if (enableBox.CheckState != CheckState.Checked)
                {
                    continue;
                }
                foreach (Control child in groupCtrl.Controls)
                {
                    // Only the checked radio button selects a panel. In each group, its name
                    // decides which settings panel is passed to Validator.
                    if (child.GetType() == typeof(RadioButton) && ((RadioButton)child).Checked)
                    {
                        selectedName = child.Name;
                        if (backupType == SharedClass.BackupType.Differential)
                        {
                            switch (selectedName)
                            {
                                case "rbRunEveryHoursDiff":
                                    schedulePanel = this.pnlDiffEveryHours;
                                    break;
                                case "rbRunDailyDiff":
                                    schedulePanel = this.pnlDiffDaily;
                                    break;
                                case "rbRunWeeklyDiff":
                                    schedulePanel = this.pnlDiffWeekly;
                                    break;
                            }
                        }
                        else if (backupType == SharedClass.BackupType.Transaction)
                        {
                            switch (selectedName)
                            {
                                case "rbRunEveryHoursTrans":
                                    schedulePanel = this.pnlTransEveryHours;
                                    break;
                                case "rbRunDailyTrans":
                                    schedulePanel = this.pnlTransDaily;
                                    break;
                                case "rbRunWeeklyTrans":
                                    schedulePanel = this.pnlTransWeekly;
                                    break;
                            }
                        }
                        // Stops at the first invalid panel, so the user sees a single message box.
                        if (isInvalid = this.Validator(schedulePanel))
                        {
                            return true;
                        }
                    }
                }
            }
            // The full-backup group is always validated, whether or not the other groups are
            // enabled.
            foreach (Control child in this.gbCompleteDB.Controls)
            {
                if (child.GetType() == typeof(RadioButton) && ((RadioButton)child).Checked)
                {
                    selectedName = child.Name;
                    // Only the every-hours and weekly full-backup panels are validated. The daily,
                    // monthly, once and at-logon choices end the whole method as valid, with no
                    // further checks.
                    switch (selectedName)
                    {
                        case "rbRunEveryHours":
                            schedulePanel = this.pnlCompleteEveryHours;
                            break;
                        case "rbRunWeekly":
                            schedulePanel = this.pnlCompleteWeekly;
                            break;
                        case "rbRunDaily":
                        case "rbRunMonthly":
                        case "rbRunOnce":
                        case "rbRunatWinLog":
                            return false;
                    }
                    if (isInvalid = this.Validator(schedulePanel))
                    {
                        return true;
                    }
                }
            }
            // False here means every panel that was checked passed.
            return isInvalid;
        }

        /// <summary>
        /// Returns true, after showing the matching error message, when the panel lacks a chosen
        /// day or a time. A Tag of "_NOCheck" skips the scan entirely, so neither days nor times
        /// are checked.
        /// </summary>
        private bool Validator(Panel tmpPanel)
        {
            bool hasDay = false;
            if (tmpPanel.Tag != null && tmpPanel.Tag.ToString() == "_NOCheck")
            {
                hasDay = true;
            }
            else
            {
                // Scans only the panel's direct children. Any checked checkbox counts as a chosen
                // day. A combo box with empty text stops the scan at once with the time error, so
                // a missing time is reported before a missing day. For example, Tuesday ticked
                // with an empty time combo gives BACKUP_TIME_ERROR, while no day ticked and the
                // time filled gives BACKUP_DAY_ERROR.
                foreach (Control control in tmpPanel.Controls)
                {
                    if (control is CheckBox && ((CheckBox)control).CheckState == CheckState.Checked)
                    {
                        hasDay = true;
                    }
                    else if (control is ComboBox && control.Text == "")
                    {
                        GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_TIME_ERROR", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return true;
                    }
                }
            }
            // Reached only when no combo box was empty, so this is the day error.
            if (!hasDay)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("BACKUP_DAY_ERROR", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Styles the footer: Back docks left with its icon before the text, and Save docks right
        /// with its text before the icon. Both are flat and borderless, with a transparent
        /// background and white text, a dark grey (56, 56, 56) highlight on hover and no colour
        /// change when pressed.
        /// </summary>
        private void InitSQLScheduleFooterButtons()
        {
            this.btnSQLScheduleBack.Dock = DockStyle.Left;
            this.btnSQLScheduleBack.Padding = new Padding(10, 0, 0, 0);
            this.btnSQLScheduleBack.FlatAppearance.BorderSize = 0;
            this.btnSQLScheduleBack.BackColor = Color.Transparent;
            this.btnSQLScheduleBack.FlatStyle = FlatStyle.Flat;
            this.btnSQLScheduleBack.AutoSize = true;
            this.btnSQLScheduleBack.ForeColor = Color.White;
            this.btnSQLScheduleBack.Image = (Image)GHelper.GetResourceImage("IMG_BACK", this);
            this.btnSQLScheduleBack.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSQLScheduleBack.BackgroundImageLayout = ImageLayout.Center;
            this.btnSQLScheduleBack.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSQLScheduleBack.Text = GHelper.GetResourceString("BTN_BACK", true);
            this.btnSQLScheduleBack.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSQLScheduleBack.Cursor = Cursors.Hand;
            this.btnSQLScheduleBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSQLScheduleBack.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            // Each tooltip repeats the button's own localized caption.
            this.toolTip1.SetToolTip(this.btnSQLScheduleBack, GHelper.GetResourceString("BTN_BACK", true));

            // The Save button is turned back on each time the footer is set up.
            this.btnSQLScheduleFinish.Enabled = true;
            this.btnSQLScheduleFinish.Dock = DockStyle.Right;
            this.btnSQLScheduleFinish.Padding = new Padding(0, 0, 0, 0);
            this.btnSQLScheduleFinish.FlatAppearance.BorderSize = 0;
            this.btnSQLScheduleFinish.BackColor = Color.Transparent;
            this.btnSQLScheduleFinish.FlatStyle = FlatStyle.Flat;
            this.btnSQLScheduleFinish.AutoSize = true;
            this.btnSQLScheduleFinish.ForeColor = Color.White;
            this.btnSQLScheduleFinish.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            this.btnSQLScheduleFinish.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSQLScheduleFinish.BackgroundImageLayout = ImageLayout.Center;
            this.btnSQLScheduleFinish.Text = GHelper.GetResourceString("SAVE", true);
            this.btnSQLScheduleFinish.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.btnSQLScheduleFinish.TextAlign = ContentAlignment.MiddleLeft;
            this.btnSQLScheduleFinish.Cursor = Cursors.Hand;
            this.btnSQLScheduleFinish.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSQLScheduleFinish.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.toolTip1.SetToolTip(this.btnSQLScheduleFinish, GHelper.GetResourceString("SAVE", true));
        }
    }
}
