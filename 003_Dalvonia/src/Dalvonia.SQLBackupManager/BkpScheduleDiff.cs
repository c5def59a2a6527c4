namespace Dalvonia.SQLBackupManager
{
    /// <summary>The schedule of a job's differential backups (IsDBDiff: they are on).</summary>
    public class BkpScheduleDiff : BkpScheduleClass
    {
        public BkpScheduleDiff()
        {
            BkpType = SharedClass.BackupType.DIFFERENTIAL;
        }

        protected override string ElementName
        {
            get { return "Differential"; }
        }

        public bool IsDBDiff { get; set; }

        #region Every few hours, on the days chosen
        public bool RunEveryHoursDiff { get; set; }
        public int RunEveryHoursDiffVal { get; set; }
        public int RunEveryMinsDiffVal { get; set; }
        public bool IsMonDiff { get; set; }
        public bool IsTueDiff { get; set; }
        public bool IsWedDiff { get; set; }
        public bool IsThurDiff { get; set; }
        public bool IsFriDiff { get; set; }
        public bool IsSatDiff { get; set; }
        public bool IsSunDiff { get; set; }
        #endregion

        #region Daily
        public bool RunDailyDiff { get; set; }
        public SharedClass.enumAMPM RunDailyAMPMDiff { get; set; }
        public int RunDailyHoursDiff { get; set; }
        public int RunDailyMinsDiff { get; set; }
        #endregion

        #region Weekly
        public bool RunWeeklyDiff { get; set; }
        public SharedClass.enumAMPM RunWeeklyAMPMDiff { get; set; }
        public int RunWeeklyHoursDiff { get; set; }
        public int RunWeeklyMinsDiff { get; set; }
        public bool MonRunWeeklyDiff { get; set; }
        public bool TueRunWeeklyDiff { get; set; }
        public bool WedRunWeeklyDiff { get; set; }
        public bool ThurRunWeeklyDiff { get; set; }
        public bool FriRunWeeklyDiff { get; set; }
        public bool SatRunWeeklyDiff { get; set; }
        public bool SunRunWeeklyDiff { get; set; }
        #endregion
    }
}
