/*
 * Fills the schedule-setting drop-downs on the form with fixed hour, minute, AM/PM, weekday and
 * ordinal choices, and sets the weekday check box captions from localized resource strings. Each
 * combo box gets its own new List<TimeItem>, bound through DataSource with DisplayMember "Name"
 * and ValueMember "Value", so SelectedValue returns the integer stored in the item and the label
 * is only display text. The same layout is repeated for three groups of controls: the plain ones,
 * the ones ending in "Diff" and the ones ending in "Trans". The local-drive picker takes its items
 * from LocalDrivesDetection.GetLocalDrives(). The method runs in three passes: lock the combo
 * boxes to DropDownList, bind all the data, then switch the same combo boxes to a flat look.
 */
using Dalvonia.CommonTypes;
using System.Collections.Generic;
using System.Windows.Forms;



namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Reads and writes only designer-created controls, so it must run after they exist;
        /// otherwise the first assignment throws a NullReferenceException. It returns nothing and
        /// restores no saved schedule. Binding a DataSource selects the first item, so after this
        /// call each picker shows its first entry. Any code that loads stored settings into these
        /// controls has to run afterwards, or those values are overwritten. Calling it again binds
        /// fresh lists and resets every selection to the first entry.
        /// </summary>
        private void InitSQLScheduleSettings()
        {
            // DropDownList stops the user from typing free text. SelectedValue is therefore always
            // one of the bound TimeItem values and never an arbitrary string that later code would
            // have to parse.
            cmbEveryHours.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbEveryMins.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDailyHours.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDailyMins.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDailyAMPM.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbWeeklyHours.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbWeeklyMins.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbWeeklyAMPM.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMonthlyHours.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMonthlyMins.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMonthlyAMPM.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDays.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunMonthOn.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunEveryHoursDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunEveryMinsDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyHoursDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyMinsDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyAMPMDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyHoursDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyMinsDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyAMPMDiff.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunEveryHoursTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunEveryMinsTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyHoursTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyMinsTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunDailyAMPMTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyHoursTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyMinsTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunWeeklyAMPMTrans.DropDownStyle = ComboBoxStyle.DropDownList;
            // The drive picker is locked to list-only selection here like the time pickers. Its
            // data is bound last, after all the time lists.
            cmbLocalDrives.DropDownStyle = ComboBoxStyle.DropDownList;

            //Every Hours
            List<TimeItem> daysList = new List<TimeItem>();
            // In this "every N hours" list each value equals its label, so 1 to 12 map to 1 to 12.
            // This differs from the clock-hour lists further down, where the label "12" carries
            // the value 0.
            daysList.Add(new TimeItem(1, "1"));
            daysList.Add(new TimeItem(2, "2"));
            daysList.Add(new TimeItem(3, "3"));
            daysList.Add(new TimeItem(4, "4"));
            daysList.Add(new TimeItem(5, "5"));
            daysList.Add(new TimeItem(6, "6"));
            daysList.Add(new TimeItem(7, "7"));
            daysList.Add(new TimeItem(8, "8"));
            daysList.Add(new TimeItem(9, "9"));
            daysList.Add(new TimeItem(10, "10"));
            daysList.Add(new TimeItem(11, "11"));
            daysList.Add(new TimeItem(12, "12"));
            // Each combo box gets a separate list instance. Two combo boxes bound to the same list
            // object on one form share a single CurrencyManager through the form's BindingContext,
            // so picking an item in one would also move the other. For that reason the list
            // variables are reassigned to new lists rather than reused.
            cmbEveryHours.DataSource = daysList;
            // DisplayMember and ValueMember are property names looked up on TimeItem by reflection
            // at runtime. Renaming those properties is not caught by the compiler and would break
            // what these pickers show and return.
            cmbEveryHours.DisplayMember = "Name";
            cmbEveryHours.ValueMember = "Value";

            //Every Mins
            List<TimeItem> minsList = new List<TimeItem>();
            // Minutes come in ten-minute steps from 0 to 50, so a time such as 9:05 cannot be
            // chosen. The label "00" is padded for display while its value is the plain integer 0.
            minsList.Add(new TimeItem(0, "00"));
            minsList.Add(new TimeItem(10, "10"));
            minsList.Add(new TimeItem(20, "20"));
            minsList.Add(new TimeItem(30, "30"));
            minsList.Add(new TimeItem(40, "40"));
            minsList.Add(new TimeItem(50, "50"));
            cmbEveryMins.DataSource = minsList;
            cmbEveryMins.DisplayMember = "Name";
            cmbEveryMins.ValueMember = "Value";

            //Dayly Week Check Boxes
            cbMon.Text = GHelper.GetResourceString("MON", true);
            // The captions come from resource keys, and the same keys also label the weekday combo
            // items further down. A weekday therefore reads the same in the check boxes and in the
            // lists for the current language.
            cbTue.Text = GHelper.GetResourceString("TUE", true);
            cbWed.Text = GHelper.GetResourceString("WED", true);
            cbThur.Text = GHelper.GetResourceString("THU", true);
            cbFri.Text = GHelper.GetResourceString("FRI", true);
            cbSat.Text = GHelper.GetResourceString("SAT", true);
            cbSun.Text = GHelper.GetResourceString("SUN", true);

            //Daily Hours
            daysList = new List<TimeItem>();
            // This is a 12-hour clock list and not an interval count, because its last entry is
            // handled differently from the "every hours" list above.
            daysList.Add(new TimeItem(1, "1"));
            daysList.Add(new TimeItem(2, "2"));
            daysList.Add(new TimeItem(3, "3"));
            daysList.Add(new TimeItem(4, "4"));
            daysList.Add(new TimeItem(5, "5"));
            daysList.Add(new TimeItem(6, "6"));
            daysList.Add(new TimeItem(7, "7"));
            daysList.Add(new TimeItem(8, "8"));
            daysList.Add(new TimeItem(9, "9"));
            daysList.Add(new TimeItem(10, "10"));
            daysList.Add(new TimeItem(11, "11"));
            // "12" is given the value 0, which keeps the hour values in the range 0 to 11. Paired
            // with the AM/PM value (0 or 1), each hour of the day appears exactly once: 12 AM is
            // hour 0 with AM 0, 1 PM is hour 1 with PM 1, and 12 PM is hour 0 with PM 1.
            daysList.Add(new TimeItem(0, "12"));
            cmbDailyHours.DataSource = daysList;
            cmbDailyHours.DisplayMember = "Name";
            cmbDailyHours.ValueMember = "Value";

            //Daily Mins
            minsList = new List<TimeItem>();
            minsList.Add(new TimeItem(0, "00"));
            minsList.Add(new TimeItem(10, "10"));
            minsList.Add(new TimeItem(20, "20"));
            minsList.Add(new TimeItem(30, "30"));
            minsList.Add(new TimeItem(40, "40"));
            minsList.Add(new TimeItem(50, "50"));
            cmbDailyMins.DataSource = minsList;
            cmbDailyMins.DisplayMember = "Name";
            cmbDailyMins.ValueMember = "Value";

            //AM PM
            List<TimeItem> ampmList = new List<TimeItem>();
            // AM is 0 and PM is 1 whatever the localized text says, so the value read back does
            // not depend on the display language.
            ampmList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            ampmList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbDailyAMPM.DataSource = ampmList;
            cmbDailyAMPM.DisplayMember = "Name";
            cmbDailyAMPM.ValueMember = "Value";

            //Weekly Hours
            daysList = new List<TimeItem>();
            // Weekly hours use the same 1–11 plus "12"=0 mapping as the daily hours, so the same
            // handling of the hour and AM/PM pair applies to both.
            daysList.Add(new TimeItem(1, "1"));
            daysList.Add(new TimeItem(2, "2"));
            daysList.Add(new TimeItem(3, "3"));
            daysList.Add(new TimeItem(4, "4"));
            daysList.Add(new TimeItem(5, "5"));
            daysList.Add(new TimeItem(6, "6"));
            daysList.Add(new TimeItem(7, "7"));
            daysList.Add(new TimeItem(8, "8"));
            daysList.Add(new TimeItem(9, "9"));
            daysList.Add(new TimeItem(10, "10"));
            daysList.Add(new TimeItem(11, "11"));
            daysList.Add(new TimeItem(0, "12"));
            // Binding selects the first entry, so the weekly time starts as "1" with "00" and AM
            // until something else sets it.
            cmbWeeklyHours.DataSource = daysList;
            cmbWeeklyHours.DisplayMember = "Name";
            cmbWeeklyHours.ValueMember = "Value";

            //Weekly Mins
            minsList = new List<TimeItem>();
            minsList.Add(new TimeItem(0, "00"));
            minsList.Add(new TimeItem(10, "10"));
            minsList.Add(new TimeItem(20, "20"));
            minsList.Add(new TimeItem(30, "30"));
            minsList.Add(new TimeItem(40, "40"));
            minsList.Add(new TimeItem(50, "50"));
            cmbWeeklyMins.DataSource = minsList;
            cmbWeeklyMins.DisplayMember = "Name";
            cmbWeeklyMins.ValueMember = "Value";

            //Weekly AM PM
            ampmList = new List<TimeItem>();
            ampmList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            ampmList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbWeeklyAMPM.DataSource = ampmList;
            cmbWeeklyAMPM.DisplayMember = "Name";
            cmbWeeklyAMPM.ValueMember = "Value";

            //Weekly Week Check Boxes
            cbWMon.Text = GHelper.GetResourceString("MON", true);
            // These weekly check boxes are separate controls from the daily ones above. They get
            // the same captions but keep their own checked state.
            cbWTue.Text = GHelper.GetResourceString("TUE", true);
            cbWWed.Text = GHelper.GetResourceString("WED", true);
            cbWThur.Text = GHelper.GetResourceString("THU", true);
            cbWFri.Text = GHelper.GetResourceString("FRI", true);
            cbWSat.Text = GHelper.GetResourceString("SAT", true);
            cbWSun.Text = GHelper.GetResourceString("SUN", true);

            //Run Monthly Hours
            daysList = new List<TimeItem>();
            // Monthly hours follow the same 12-hour mapping, with the label "12" stored as 0.
            daysList.Add(new TimeItem(1, "1"));
            daysList.Add(new TimeItem(2, "2"));
            daysList.Add(new TimeItem(3, "3"));
            daysList.Add(new TimeItem(4, "4"));
            daysList.Add(new TimeItem(5, "5"));
            daysList.Add(new TimeItem(6, "6"));
            daysList.Add(new TimeItem(7, "7"));
            daysList.Add(new TimeItem(8, "8"));
            daysList.Add(new TimeItem(9, "9"));
            daysList.Add(new TimeItem(10, "10"));
            daysList.Add(new TimeItem(11, "11"));
            daysList.Add(new TimeItem(0, "12"));
            cmbMonthlyHours.DataSource = daysList;
            cmbMonthlyHours.DisplayMember = "Name";
            cmbMonthlyHours.ValueMember = "Value";

            //Run Monthly Mins
            minsList = new List<TimeItem>();
            minsList.Add(new TimeItem(0, "00"));
            minsList.Add(new TimeItem(10, "10"));
            minsList.Add(new TimeItem(20, "20"));
            minsList.Add(new TimeItem(30, "30"));
            minsList.Add(new TimeItem(40, "40"));
            minsList.Add(new TimeItem(50, "50"));
            cmbMonthlyMins.DataSource = minsList;
            cmbMonthlyMins.DisplayMember = "Name";
            cmbMonthlyMins.ValueMember = "Value";

            //Run Monthly AM PM
            ampmList = new List<TimeItem>();
            ampmList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            ampmList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbMonthlyAMPM.DataSource = ampmList;
            cmbMonthlyAMPM.DisplayMember = "Name";
            cmbMonthlyAMPM.ValueMember = "Value";

            //Run Monthly From Day
            List<TimeItem> daysListMon = new List<TimeItem>();
            // Each weekday value is a distinct power of two, so several days can be combined into
            // one bit mask without overlap. For example, Monday (2) plus Wednesday (8) gives 2 | 8
            // = 10, and every combination of the seven days stays within 1 to 127.
            daysListMon.Add(new TimeItem(2, GHelper.GetResourceString("MON", true)));
            daysListMon.Add(new TimeItem(4, GHelper.GetResourceString("TUE", true)));
            daysListMon.Add(new TimeItem(8, GHelper.GetResourceString("WED", true)));
            daysListMon.Add(new TimeItem(16, GHelper.GetResourceString("THU", true)));
            daysListMon.Add(new TimeItem(32, GHelper.GetResourceString("FRI", true)));
            daysListMon.Add(new TimeItem(64, GHelper.GetResourceString("SAT", true)));
            // Sunday appears last in the list but carries the lowest bit, 1. The position of an
            // item in the list and its value do not follow the same order.
            daysListMon.Add(new TimeItem(1, GHelper.GetResourceString("SUN", true)));
            // After binding, the first item (Monday, value 2) is selected. Reading SelectedIndex
            // instead of SelectedValue would give 0 for Monday, not its flag.
            cmbDays.DataSource = daysListMon;
            cmbDays.DisplayMember = "Name";
            cmbDays.ValueMember = "Value";

            //Run Monthly On
            List<TimeItem> monList = new List<TimeItem>();
            // The ordinal values are zero-based: "first" is 0, "second" is 1, and so on. Code that
            // needs a 1-based week number has to add one.
            monList.Add(new TimeItem(0, GHelper.GetResourceString("FIRST", true)));
            monList.Add(new TimeItem(1, GHelper.GetResourceString("SECOND", true)));
            monList.Add(new TimeItem(2, GHelper.GetResourceString("THIRD", true)));
            monList.Add(new TimeItem(3, GHelper.GetResourceString("FOURTH", true)));
            // The "last" entry is the value 4, right after "fourth" (3). It is paired with the
            // LAST resource key and not with a "fifth" label.
            monList.Add(new TimeItem(4, GHelper.GetResourceString("LAST", true)));
            cmbRunMonthOn.DataSource = monList;
            cmbRunMonthOn.DisplayMember = "Name";
            cmbRunMonthOn.ValueMember = "Value";

            //Difference Every hours
            List<TimeItem> diffHourEveryList = new List<TimeItem>();
            // The "Diff" every-hours list again uses values equal to their labels, 1 to 12, like
            // cmbEveryHours and unlike the clock-hour lists.
            diffHourEveryList.Add(new TimeItem(1, "1"));
            diffHourEveryList.Add(new TimeItem(2, "2"));
            diffHourEveryList.Add(new TimeItem(3, "3"));
            diffHourEveryList.Add(new TimeItem(4, "4"));
            diffHourEveryList.Add(new TimeItem(5, "5"));
            diffHourEveryList.Add(new TimeItem(6, "6"));
            diffHourEveryList.Add(new TimeItem(7, "7"));
            diffHourEveryList.Add(new TimeItem(8, "8"));
            diffHourEveryList.Add(new TimeItem(9, "9"));
            diffHourEveryList.Add(new TimeItem(10, "10"));
            diffHourEveryList.Add(new TimeItem(11, "11"));
            diffHourEveryList.Add(new TimeItem(12, "12"));
            cmbRunEveryHoursDiff.DataSource = diffHourEveryList;
            cmbRunEveryHoursDiff.DisplayMember = "Name";
            cmbRunEveryHoursDiff.ValueMember = "Value";

            //Difference Every mins
            List<TimeItem> diffMinsDifferenceList = new List<TimeItem>();
            // Same ten-minute steps as the other minute lists, so 0, 10, 20, 30, 40 and 50 are the
            // only values this picker can return.
            diffMinsDifferenceList.Add(new TimeItem(0, "00"));
            diffMinsDifferenceList.Add(new TimeItem(10, "10"));
            diffMinsDifferenceList.Add(new TimeItem(20, "20"));
            diffMinsDifferenceList.Add(new TimeItem(30, "30"));
            diffMinsDifferenceList.Add(new TimeItem(40, "40"));
            diffMinsDifferenceList.Add(new TimeItem(50, "50"));
            cmbRunEveryMinsDiff.DataSource = diffMinsDifferenceList;
            cmbRunEveryMinsDiff.DisplayMember = "Name";
            cmbRunEveryMinsDiff.ValueMember = "Value";

            //Run Difference Week Check Boxes
            cbMonDiff.Text = GHelper.GetResourceString("MON", true);
            // This "Diff" group has its own set of seven weekday check boxes. Their captions use
            // the same resource keys as the other groups.
            cbTueDiff.Text = GHelper.GetResourceString("TUE", true);
            cbWedDiff.Text = GHelper.GetResourceString("WED", true);
            cbThurDiff.Text = GHelper.GetResourceString("THU", true);
            cbFriDiff.Text = GHelper.GetResourceString("FRI", true);
            cbSatDiff.Text = GHelper.GetResourceString("SAT", true);
            cbSunDiff.Text = GHelper.GetResourceString("SUN", true);

            //Difference Hours
            List<TimeItem> diffHourDailyList = new List<TimeItem>();
            diffHourDailyList.Add(new TimeItem(1, "1"));
            diffHourDailyList.Add(new TimeItem(2, "2"));
            diffHourDailyList.Add(new TimeItem(3, "3"));
            diffHourDailyList.Add(new TimeItem(4, "4"));
            diffHourDailyList.Add(new TimeItem(5, "5"));
            diffHourDailyList.Add(new TimeItem(6, "6"));
            diffHourDailyList.Add(new TimeItem(7, "7"));
            diffHourDailyList.Add(new TimeItem(8, "8"));
            diffHourDailyList.Add(new TimeItem(9, "9"));
            diffHourDailyList.Add(new TimeItem(10, "10"));
            diffHourDailyList.Add(new TimeItem(11, "11"));
            // In the "Diff" daily hours, "12" is again stored as 0 and pairs with
            // cmbRunDailyAMPMDiff to give an hour of the day.
            diffHourDailyList.Add(new TimeItem(0, "12"));
            cmbRunDailyHoursDiff.DataSource = diffHourDailyList;
            cmbRunDailyHoursDiff.DisplayMember = "Name";
            cmbRunDailyHoursDiff.ValueMember = "Value";

            //Difference Mins
            List<TimeItem> diffMinsList = new List<TimeItem>();
            diffMinsList.Add(new TimeItem(0, "00"));
            diffMinsList.Add(new TimeItem(10, "10"));
            diffMinsList.Add(new TimeItem(20, "20"));
            diffMinsList.Add(new TimeItem(30, "30"));
            diffMinsList.Add(new TimeItem(40, "40"));
            diffMinsList.Add(new TimeItem(50, "50"));
            cmbRunDailyMinsDiff.DataSource = diffMinsList;
            cmbRunDailyMinsDiff.DisplayMember = "Name";
            cmbRunDailyMinsDiff.ValueMember = "Value";

            //ampm
            List<TimeItem> diffAmPmList = new List<TimeItem>();
            // AM/PM for the "Diff" daily time. 0 means AM and 1 means PM, as in every other AM/PM
            // list here.
            diffAmPmList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            diffAmPmList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbRunDailyAMPMDiff.DataSource = diffAmPmList;
            cmbRunDailyAMPMDiff.DisplayMember = "Name";
            cmbRunDailyAMPMDiff.ValueMember = "Value";

            //Difference Weekly Every hours
            List<TimeItem> diffHourWeeklyList = new List<TimeItem>();
            diffHourWeeklyList.Add(new TimeItem(1, "1"));
            diffHourWeeklyList.Add(new TimeItem(2, "2"));
            diffHourWeeklyList.Add(new TimeItem(3, "3"));
            diffHourWeeklyList.Add(new TimeItem(4, "4"));
            diffHourWeeklyList.Add(new TimeItem(5, "5"));
            diffHourWeeklyList.Add(new TimeItem(6, "6"));
            diffHourWeeklyList.Add(new TimeItem(7, "7"));
            diffHourWeeklyList.Add(new TimeItem(8, "8"));
            diffHourWeeklyList.Add(new TimeItem(9, "9"));
            diffHourWeeklyList.Add(new TimeItem(10, "10"));
            diffHourWeeklyList.Add(new TimeItem(11, "11"));
            // The "Diff" weekly hours map the label "12" to 0, like the other clock-hour pickers.
            diffHourWeeklyList.Add(new TimeItem(0, "12"));
            cmbRunWeeklyHoursDiff.DataSource = diffHourWeeklyList;
            cmbRunWeeklyHoursDiff.DisplayMember = "Name";
            cmbRunWeeklyHoursDiff.ValueMember = "Value";

            //Difference Weekly Every mins
            List<TimeItem> diffMinsWeeklyList = new List<TimeItem>();
            diffMinsWeeklyList.Add(new TimeItem(0, "00"));
            diffMinsWeeklyList.Add(new TimeItem(10, "10"));
            diffMinsWeeklyList.Add(new TimeItem(20, "20"));
            diffMinsWeeklyList.Add(new TimeItem(30, "30"));
            diffMinsWeeklyList.Add(new TimeItem(40, "40"));
            diffMinsWeeklyList.Add(new TimeItem(50, "50"));
            cmbRunWeeklyMinsDiff.DataSource = diffMinsWeeklyList;
            cmbRunWeeklyMinsDiff.DisplayMember = "Name";
            cmbRunWeeklyMinsDiff.ValueMember = "Value";

            //Difference Weekly Every AMPM
            List<TimeItem> diffAMPMWeeklyList = new List<TimeItem>();
            // AM/PM for the "Diff" weekly time. It is a separate list instance, so it can be
            // selected independently of the "Diff" daily AM/PM.
            diffAMPMWeeklyList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            diffAMPMWeeklyList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbRunWeeklyAMPMDiff.DataSource = diffAMPMWeeklyList;
            cmbRunWeeklyAMPMDiff.DisplayMember = "Name";
            cmbRunWeeklyAMPMDiff.ValueMember = "Value";

            //Run Weekly Difference Week Check Boxes
            cbMonRunWeeklyDiff.Text = GHelper.GetResourceString("MON", true);
            // A second weekday group within the "Diff" settings. It is separate from the cbMonDiff
            // group above, so the two can hold different days.
            cbTueRunWeeklyDiff.Text = GHelper.GetResourceString("TUE", true);
            cbWedRunWeeklyDiff.Text = GHelper.GetResourceString("WED", true);
            cbThurRunWeeklyDiff.Text = GHelper.GetResourceString("THU", true);
            cbFriRunWeeklyDiff.Text = GHelper.GetResourceString("FRI", true);
            cbSatRunWeeklyDiff.Text = GHelper.GetResourceString("SAT", true);
            cbSunRunWeeklyDiff.Text = GHelper.GetResourceString("SUN", true);

            //Transfare after Every hours
            List<TimeItem> tranHourEveryList = new List<TimeItem>();
            tranHourEveryList.Add(new TimeItem(1, "1"));
            tranHourEveryList.Add(new TimeItem(2, "2"));
            tranHourEveryList.Add(new TimeItem(3, "3"));
            tranHourEveryList.Add(new TimeItem(4, "4"));
            tranHourEveryList.Add(new TimeItem(5, "5"));
            tranHourEveryList.Add(new TimeItem(6, "6"));
            tranHourEveryList.Add(new TimeItem(7, "7"));
            tranHourEveryList.Add(new TimeItem(8, "8"));
            tranHourEveryList.Add(new TimeItem(9, "9"));
            tranHourEveryList.Add(new TimeItem(10, "10"));
            tranHourEveryList.Add(new TimeItem(11, "11"));
            // The "Trans" every-hours list keeps 12 as the value 12, matching the other "every
            // hours" pickers.
            tranHourEveryList.Add(new TimeItem(12, "12"));
            cmbRunEveryHoursTrans.DataSource = tranHourEveryList;
            cmbRunEveryHoursTrans.DisplayMember = "Name";
            cmbRunEveryHoursTrans.ValueMember = "Value";

            //Transfare Every mins
            List<TimeItem> tranMinsDifferenceList = new List<TimeItem>();
            tranMinsDifferenceList.Add(new TimeItem(0, "00"));
            tranMinsDifferenceList.Add(new TimeItem(10, "10"));
            tranMinsDifferenceList.Add(new TimeItem(20, "20"));
            tranMinsDifferenceList.Add(new TimeItem(30, "30"));
            tranMinsDifferenceList.Add(new TimeItem(40, "40"));
            tranMinsDifferenceList.Add(new TimeItem(50, "50"));
            // Minutes for the "Trans" every-hours setting, restricted to multiples of ten.
            cmbRunEveryMinsTrans.DataSource = tranMinsDifferenceList;
            cmbRunEveryMinsTrans.DisplayMember = "Name";
            cmbRunEveryMinsTrans.ValueMember = "Value";

            //Transfare Week Check Boxes
            cbMonTran.Text = GHelper.GetResourceString("MON", true);
            // Weekday check boxes for the "Trans" settings, labelled from the same resource keys
            // as the others.
            cbTueTran.Text = GHelper.GetResourceString("TUE", true);
            cbWedTran.Text = GHelper.GetResourceString("WED", true);
            cbThurTran.Text = GHelper.GetResourceString("THU", true);
            cbFriTran.Text = GHelper.GetResourceString("FRI", true);
            cbSatTran.Text = GHelper.GetResourceString("SAT", true);
            cbSunTran.Text = GHelper.GetResourceString("SUN", true);

            //Transfare after Hours
            List<TimeItem> diffHourDailyTranList = new List<TimeItem>();
            diffHourDailyTranList.Add(new TimeItem(1, "1"));
            diffHourDailyTranList.Add(new TimeItem(2, "2"));
            diffHourDailyTranList.Add(new TimeItem(3, "3"));
            diffHourDailyTranList.Add(new TimeItem(4, "4"));
            diffHourDailyTranList.Add(new TimeItem(5, "5"));
            diffHourDailyTranList.Add(new TimeItem(6, "6"));
            diffHourDailyTranList.Add(new TimeItem(7, "7"));
            diffHourDailyTranList.Add(new TimeItem(8, "8"));
            diffHourDailyTranList.Add(new TimeItem(9, "9"));
            diffHourDailyTranList.Add(new TimeItem(10, "10"));
            diffHourDailyTranList.Add(new TimeItem(11, "11"));
            // The "Trans" daily hours store "12" as 0, so together with cmbRunDailyAMPMTrans each
            // hour of a day is reachable exactly once.
            diffHourDailyTranList.Add(new TimeItem(0, "12"));
            cmbRunDailyHoursTrans.DataSource = diffHourDailyTranList;
            cmbRunDailyHoursTrans.DisplayMember = "Name";
            cmbRunDailyHoursTrans.ValueMember = "Value";

            //Transfare after Mins
            List<TimeItem> diffMinsTranList = new List<TimeItem>();
            diffMinsTranList.Add(new TimeItem(0, "00"));
            diffMinsTranList.Add(new TimeItem(10, "10"));
            diffMinsTranList.Add(new TimeItem(20, "20"));
            diffMinsTranList.Add(new TimeItem(30, "30"));
            diffMinsTranList.Add(new TimeItem(40, "40"));
            diffMinsTranList.Add(new TimeItem(50, "50"));
            cmbRunDailyMinsTrans.DataSource = diffMinsTranList;
            cmbRunDailyMinsTrans.DisplayMember = "Name";
            cmbRunDailyMinsTrans.ValueMember = "Value";

            //ampm
            List<TimeItem> diffAmPmTranList = new List<TimeItem>();
            // AM/PM for the "Trans" daily time, with values 0 and 1.
            diffAmPmTranList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            diffAmPmTranList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbRunDailyAMPMTrans.DataSource = diffAmPmTranList;
            cmbRunDailyAMPMTrans.DisplayMember = "Name";
            cmbRunDailyAMPMTrans.ValueMember = "Value";

            //Run Weekly Hours
            List<TimeItem> diffWeeklyTranList = new List<TimeItem>();
            diffWeeklyTranList.Add(new TimeItem(1, "1"));
            diffWeeklyTranList.Add(new TimeItem(2, "2"));
            diffWeeklyTranList.Add(new TimeItem(3, "3"));
            diffWeeklyTranList.Add(new TimeItem(4, "4"));
            diffWeeklyTranList.Add(new TimeItem(5, "5"));
            diffWeeklyTranList.Add(new TimeItem(6, "6"));
            diffWeeklyTranList.Add(new TimeItem(7, "7"));
            diffWeeklyTranList.Add(new TimeItem(8, "8"));
            diffWeeklyTranList.Add(new TimeItem(9, "9"));
            diffWeeklyTranList.Add(new TimeItem(10, "10"));
            diffWeeklyTranList.Add(new TimeItem(11, "11"));
            // The "Trans" weekly hours use the same 0–11 clock values, with "12" stored as 0.
            diffWeeklyTranList.Add(new TimeItem(0, "12"));
            cmbRunWeeklyHoursTrans.DataSource = diffWeeklyTranList;
            cmbRunWeeklyHoursTrans.DisplayMember = "Name";
            cmbRunWeeklyHoursTrans.ValueMember = "Value";

            //Run Weekly Mins
            List<TimeItem> diffWeeklyTranMinsList = new List<TimeItem>();
            diffWeeklyTranMinsList.Add(new TimeItem(0, "00"));
            diffWeeklyTranMinsList.Add(new TimeItem(10, "10"));
            diffWeeklyTranMinsList.Add(new TimeItem(20, "20"));
            diffWeeklyTranMinsList.Add(new TimeItem(30, "30"));
            diffWeeklyTranMinsList.Add(new TimeItem(40, "40"));
            diffWeeklyTranMinsList.Add(new TimeItem(50, "50"));
            cmbRunWeeklyMinsTrans.DataSource = diffWeeklyTranMinsList;
            cmbRunWeeklyMinsTrans.DisplayMember = "Name";
            cmbRunWeeklyMinsTrans.ValueMember = "Value";

            //Run Weekly AMPM
            List<TimeItem> diffWeeklyTranAmPmList = new List<TimeItem>();
            // AM/PM for the "Trans" weekly time. It starts on AM after binding.
            diffWeeklyTranAmPmList.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            diffWeeklyTranAmPmList.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            cmbRunWeeklyAMPMTrans.DataSource = diffWeeklyTranAmPmList;
            cmbRunWeeklyAMPMTrans.DisplayMember = "Name";
            cmbRunWeeklyAMPMTrans.ValueMember = "Value";

            //Transfare Weekly Week Check Boxes
            cbMonWeeklyTran.Text = GHelper.GetResourceString("MON", true);
            // These "Trans" weekly check boxes are separate from the cbMonTran group, so daily and
            // weekly day choices are kept apart.
            cbTueWeeklyTran.Text = GHelper.GetResourceString("TUE", true);
            cbWedWeeklyTran.Text = GHelper.GetResourceString("WED", true);
            cbThurWeeklyTran.Text = GHelper.GetResourceString("THU", true);
            cbFriWeeklyTran.Text = GHelper.GetResourceString("FRI", true);
            cbSatWeeklyTran.Text = GHelper.GetResourceString("SAT", true);
            cbSunWeeklyTran.Text = GHelper.GetResourceString("SUN", true);

            //Local Drives
            cmbLocalDrives.DataSource = LocalDrivesDetection.GetLocalDrives();

            // A flat look is applied to the same thirty combo boxes that were switched to
            // DropDownList at the top. This is a visual setting only and changes neither the bound
            // items nor the selections.
            cmbDays.FlatStyle = FlatStyle.Flat;
            cmbRunMonthOn.FlatStyle = FlatStyle.Flat;
            cmbMonthlyAMPM.FlatStyle = FlatStyle.Flat;
            cmbMonthlyMins.FlatStyle = FlatStyle.Flat;
            cmbMonthlyHours.FlatStyle = FlatStyle.Flat;
            cmbEveryMins.FlatStyle = FlatStyle.Flat;
            cmbEveryHours.FlatStyle = FlatStyle.Flat;
            cmbDailyAMPM.FlatStyle = FlatStyle.Flat;
            cmbDailyMins.FlatStyle = FlatStyle.Flat;
            cmbDailyHours.FlatStyle = FlatStyle.Flat;
            cmbWeeklyAMPM.FlatStyle = FlatStyle.Flat;
            cmbWeeklyMins.FlatStyle = FlatStyle.Flat;
            cmbWeeklyHours.FlatStyle = FlatStyle.Flat;
            cmbRunEveryMinsTrans.FlatStyle = FlatStyle.Flat;
            cmbRunEveryHoursTrans.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyAMPMTrans.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyMinsTrans.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyHoursTrans.FlatStyle = FlatStyle.Flat;
            cmbRunDailyAMPMTrans.FlatStyle = FlatStyle.Flat;
            cmbRunDailyMinsTrans.FlatStyle = FlatStyle.Flat;
            cmbRunDailyHoursTrans.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyAMPMDiff.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyMinsDiff.FlatStyle = FlatStyle.Flat;
            cmbRunWeeklyHoursDiff.FlatStyle = FlatStyle.Flat;
            cmbRunDailyAMPMDiff.FlatStyle = FlatStyle.Flat;
            cmbRunDailyMinsDiff.FlatStyle = FlatStyle.Flat;
            cmbRunDailyHoursDiff.FlatStyle = FlatStyle.Flat;
            cmbRunEveryMinsDiff.FlatStyle = FlatStyle.Flat;
            cmbRunEveryHoursDiff.FlatStyle = FlatStyle.Flat;
            // The drive list is bound without DisplayMember or ValueMember, so each entry shows
            // its ToString() text and SelectedValue returns the item itself. If the returned list
            // is empty the picker shows nothing and SelectedItem is null. The returned object must
            // be an IList or IListSource, or the DataSource assignment throws.
            cmbLocalDrives.FlatStyle = FlatStyle.Flat;
        }
    }
}
