namespace Dalvonia.SQLBackupManager
{
    /// <summary>The schedule of a job's transaction log backups (Trans: they are on).</summary>
    public class BkpScheduleTrans : BkpScheduleClass
    {
        public BkpScheduleTrans()
        {
            BkpType = SharedClass.BackupType.TRANSACTIONLOG;
        }

        protected override string ElementName
        {
            get { return "TransactionLog"; }
        }

        public bool Trans { get; set; }

        #region Every few hours, on the days chosen
        public bool RunEveryHoursTrans { get; set; }
        public int RunEveryHoursTransVal { get; set; }
        public int RunEveryMinsTrans { get; set; }
        public bool MonTran { get; set; }
        public bool TueTran { get; set; }
        public bool WedTran { get; set; }
        public bool ThurTran { get; set; }
        public bool FriTran { get; set; }
        public bool SatTran { get; set; }
        public bool SunTran { get; set; }
        #endregion

        #region Daily
        public bool RunDailyTrans { get; set; }
        public SharedClass.enumAMPM RunDailyAMPMTrans { get; set; }
        public int RunDailyHoursTrans { get; set; }
        public int RunDailyMinsTrans { get; set; }
        #endregion

        #region Weekly
        public bool RunWeeklyTrans { get; set; }
        public SharedClass.enumAMPM RunWeeklyAMPMTrans { get; set; }
        public int RunWeeklyHoursTrans { get; set; }
        public int RunWeeklyMinsTrans { get; set; }
        public bool MonWeeklyTran { get; set; }
        public bool TueWeeklyTran { get; set; }
        public bool WedWeeklyTran { get; set; }
        public bool ThurWeeklyTran { get; set; }
        public bool FriWeeklyTran { get; set; }
        public bool SatWeeklyTran { get; set; }
        public bool SunWeeklyTran { get; set; }
        #endregion
    }
}
