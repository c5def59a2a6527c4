using System;
using Dalvonia.CommonTypes;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>The schedule of a job's full (complete) backups. Hours and minutes are as picked, with AM/PM.</summary>
    public class BkpScheduleComp : BkpScheduleClass
    {
        public BkpScheduleComp()
        {
            BkpType = SharedClass.BackupType.COMPLETE;
        }

        protected override string ElementName
        {
            get { return "Complete"; }
        }

        #region Every few hours, on the days chosen
        public bool RunEveryHours { get; set; }
        public int EveryHours { get; set; }
        public int EveryMins { get; set; }
        public bool IsMon { get; set; }
        public bool IsTue { get; set; }
        public bool IsWed { get; set; }
        public bool IsThur { get; set; }
        public bool IsFri { get; set; }
        public bool IsSat { get; set; }
        public bool IsSun { get; set; }
        #endregion

        #region Daily
        public bool RunDaily { get; set; }
        public SharedClass.enumAMPM DailyAMPM { get; set; }
        public int DailyHours { get; set; }
        public int DailyMins { get; set; }
        #endregion

        #region Weekly
        public bool RunWeekly { get; set; }
        public SharedClass.enumAMPM WeeklyAMPM { get; set; }
        public int WeeklyHours { get; set; }
        public int WeeklyMins { get; set; }
        public bool IsWMon { get; set; }
        public bool IsWTue { get; set; }
        public bool IsWWed { get; set; }
        public bool IsWThur { get; set; }
        public bool IsWFri { get; set; }
        public bool IsWSat { get; set; }
        public bool IsWSun { get; set; }
        #endregion

        #region Monthly, on one week day of the chosen week
        public bool RunMonthly { get; set; }
        public SharedClass.enumAMPM MonthlyAMPM { get; set; }
        public int MonthlyHours { get; set; }
        public int MonthlyMins { get; set; }
        public SharedClass.enumRunMonthlyOrder RunMonthOn { get; set; }
        public DaysOfWeek.enumDaysOfTheWeek Days { get; set; }
        #endregion

        #region Once, or at logon
        public bool RunOnce { get; set; }
        public DateTime RunOnceDate { get; set; }
        public bool RunatWinLog { get; set; }
        #endregion
    }
}
