using System;
using System.Text;
using Dalvonia.CommonTypes;
using Dalvonia.SQLBackupManager;
using Microsoft.Win32.TaskScheduler;

namespace Dalvonia.Scheduler
{
    /// <summary>
    /// The system's scheduled tasks that run the SQL Server backup jobs: one task per job and
    /// kind of backup, named "&lt;product&gt; SQL &lt;kind&gt; &lt;job id&gt;", that starts the program with
    /// the BackupSQL command of the job (its arguments Base64-coded behind a dash, as the program
    /// reads them). CreateTrigger makes the trigger SetSQLScheduler registers.
    /// </summary>
    public class SQLTaskScheduler
    {
        #region Triggers

        public DailyTrigger dailyTrigger { get; private set; }

        public WeeklyTrigger weeklyTrigger { get; private set; }

        public MonthlyDOWTrigger monthlyTrigger { get; private set; }

        public TimeTrigger timeTrigger { get; private set; }

        public LogonTrigger logonTrigger { get; private set; }

        /// <summary>
        /// Makes the trigger of a kind: daily or weekly (on eDays) at nMinutes after midnight,
        /// monthly on eDays of the eOrder week, once on dtRunOnce, or at logon.
        /// </summary>
        public void CreateTrigger(TaskTriggerType eType, DaysOfTheWeek eDays, int nMinutes, SharedClass.enumRunMonthlyOrder eOrder, DateTime? dtRunOnce)
        {
            DateTime dtStart = (dtRunOnce ?? DateTime.Today).Date.AddMinutes(nMinutes);
            switch (eType)
            {
                case TaskTriggerType.Daily:
                    dailyTrigger = new DailyTrigger { StartBoundary = dtStart };
                    break;
                case TaskTriggerType.Weekly:
                    weeklyTrigger = new WeeklyTrigger(eDays == 0 ? DaysOfTheWeek.AllDays : eDays) { StartBoundary = dtStart };
                    break;
                case TaskTriggerType.MonthlyDOW:
                    monthlyTrigger = new MonthlyDOWTrigger(eDays == 0 ? DaysOfTheWeek.Monday : eDays, MonthsOfTheYear.AllMonths, WeekOf(eOrder)) { StartBoundary = dtStart };
                    break;
                case TaskTriggerType.Time:
                    timeTrigger = new TimeTrigger(dtStart);
                    break;
                case TaskTriggerType.Logon:
                    logonTrigger = new LogonTrigger();
                    break;
            }
        }

        private static WhichWeek WeekOf(SharedClass.enumRunMonthlyOrder eOrder)
        {
            switch (eOrder)
            {
                case SharedClass.enumRunMonthlyOrder.Second: return WhichWeek.SecondWeek;
                case SharedClass.enumRunMonthlyOrder.Third: return WhichWeek.ThirdWeek;
                case SharedClass.enumRunMonthlyOrder.Fourth: return WhichWeek.FourthWeek;
                case SharedClass.enumRunMonthlyOrder.Last: return WhichWeek.LastWeek;
                default: return WhichWeek.FirstWeek;
            }
        }

        /// <summary>An hour of 1 to 12 with AM/PM and its minutes as minutes after midnight (12 AM is 0).</summary>
        public int MinutesAfterMidnight(int nHours, int nMinutes, SharedClass.enumAMPM eAMPM)
        {
            int nHour24 = nHours % 12 + (eAMPM == SharedClass.enumAMPM.PM ? 12 : 0);
            return nHour24 * 60 + nMinutes;
        }

        #endregion

        #region Tasks

        private static string TaskPrefix
        {
            get { return Settings.GetInstance()._brandingVars.ProductName + " SQL "; }
        }

        private static string TaskName(SharedClass.BackupType eType, string sJobID)
        {
            string sKind = eType == SharedClass.BackupType.LOG ? "LOG" : eType == SharedClass.BackupType.DIFFERENTIAL ? "DIFFERENTIAL" : "FULL";
            return TaskPrefix + sKind + " " + sJobID;
        }

        /// <summary>Registers (bEnabled) or removes the task of a job and kind with the trigger.</summary>
        public void SetSQLScheduler(Trigger oTrigger, SharedClass.BackupType eType, string sJobID, bool bEnabled)
        {
            if (!bEnabled || oTrigger == null)
            {
                vRemoveTask(eType, sJobID);
                return;
            }
            Settings oSettings = Settings.GetInstance();
            string sCommand = "-BackupSQL " + sJobID + " -SQLType " + (int)eType;
            string sArguments = "-" + Convert.ToBase64String(Encoding.UTF8.GetBytes(sCommand));
            try
            {
                using (TaskService oService = new TaskService())
                {
                    TaskDefinition oDefinition = oService.NewTask();
                    oDefinition.RegistrationInfo.Description = TaskName(eType, sJobID);
                    oDefinition.Triggers.Add(oTrigger);
                    oDefinition.Actions.Add(new ExecAction(oSettings._DalvoniaPaths.RootDirectory + oSettings.MainExecName, sArguments, oSettings._DalvoniaPaths.RootDirectory));
                    oService.RootFolder.RegisterTaskDefinition(TaskName(eType, sJobID), oDefinition);
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed setting the SQL task " + TaskName(eType, sJobID), ex);
            }
        }

        public void vRemoveTask(SharedClass.BackupType eType, string sJobID)
        {
            RemoveTasks(TaskName(eType, sJobID));
        }

        /// <summary>Removes the tasks of every kind of a deleted job.</summary>
        public void DeleteCompleteJob(string sJobID)
        {
            foreach (SharedClass.BackupType eType in new[] { SharedClass.BackupType.FULL, SharedClass.BackupType.DIFFERENTIAL, SharedClass.BackupType.LOG })
                vRemoveTask(eType, sJobID);
        }

        /// <summary>Removes the tasks of all SQL jobs.</summary>
        public static void RemoveAllSQLJobs()
        {
            RemoveTasks(TaskPrefix);
        }

        /// <summary>Removes the tasks whose names start with sPrefix.</summary>
        private static void RemoveTasks(string sPrefix)
        {
            try
            {
                using (TaskService oService = new TaskService())
                {
                    foreach (Task oTask in oService.RootFolder.Tasks)
                        if (oTask.Name.StartsWith(sPrefix, StringComparison.OrdinalIgnoreCase))
                            oService.RootFolder.DeleteTask(oTask.Name, false);
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed removing the SQL tasks " + sPrefix, ex);
            }
        }

        #endregion
    }
}
