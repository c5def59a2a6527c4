using System;
using MSTS = Microsoft.Win32.TaskScheduler;

namespace Platforms
{
    /// <summary>What the scheduled tasks are made from; filled by the program's <see cref="TaskScheduler.UpdaterFunction"/>.</summary>
    public class TaskSchedulerParams
    {
        public string startBackupTaskName = string.Empty;
        public string endBackupTaskName = string.Empty;
        public string startThrottleTaskName = string.Empty;
        public string endThrottleTaskName = string.Empty;
        /// <summary>Minutes after midnight; below 0 for none.</summary>
        public int scheduleStartTime = -1;
        public int scheduleEndTime = -1;
        public int throttleStartTime = -1;
        public int throttleEndTime = -1;
        /// <summary>Week days, one bit each from Sunday (1) to Saturday (64).</summary>
        public int scheduleDays = 127;
        public string dalvoniaLauncherPath = string.Empty;
        public bool isServerMode = false;
        public string userName = string.Empty;
        public bool IsBranded = false;
        public string ProductName = string.Empty;
    }

    /// <summary>
    /// The system's scheduled tasks that start and stop the backup and the throttling at the
    /// chosen times, by running the launcher with -Backup, -Stop, -StartThrottle or -EndThrottle.
    /// Before each change the program is asked for fresh parameters (<see cref="UpdaterFunction"/>).
    /// Failures are logged to <see cref="tspOlogger"/>.
    /// </summary>
    public class TaskScheduler
    {
        public delegate void ParamsUpdater();

        public static event ParamsUpdater UpdaterFunction;
        public static GenieLog.Logger tspOlogger;
        public static TaskSchedulerParams schedularSettings = new TaskSchedulerParams();

        public static readonly TaskScheduler StartBackupInstance = new TaskScheduler();
        public static readonly TaskScheduler EndBackupInstance = new TaskScheduler();
        public static readonly TaskScheduler StartThrottleInstance = new TaskScheduler();
        public static readonly TaskScheduler EndThrottleInstance = new TaskScheduler();

        const string PRODUCT_NAME = "Dalvonia";

        private TaskScheduler()
        {
        }

        static TaskSchedulerParams FreshParams()
        {
            ParamsUpdater oUpdater = UpdaterFunction;
            if (oUpdater != null)
                oUpdater();
            return schedularSettings ?? new TaskSchedulerParams();
        }

        static string TaskName(TaskSchedulerParams p, string sName)
        {
            return p.IsBranded && !string.IsNullOrEmpty(p.ProductName) ? sName.Replace(PRODUCT_NAME, p.ProductName) : sName;
        }

        /// <summary>Sets the task that starts (true) or ends (false) the scheduled backup; a time below 0 removes it.</summary>
        public void vSetScheduler(bool bStart)
        {
            TaskSchedulerParams p = FreshParams();
            string sName = TaskName(p, bStart ? p.startBackupTaskName : p.endBackupTaskName);
            int nTime = bStart ? p.scheduleStartTime : p.scheduleEndTime;
            if (nTime < 0)
                vRemoveTask(sName);
            else
                Register(p, sName, nTime, p.scheduleDays, bStart ? "-Backup" : "-Stop");
        }

        /// <summary>Sets the task that starts (true) or ends (false) the throttling, every day.</summary>
        public void vSetThrottleScheduler(bool bStart)
        {
            TaskSchedulerParams p = FreshParams();
            string sName = TaskName(p, bStart ? p.startThrottleTaskName : p.endThrottleTaskName);
            int nTime = bStart ? p.throttleStartTime : p.throttleEndTime;
            if (nTime < 0)
                vRemoveTask(sName);
            else
                Register(p, sName, nTime, 127, bStart ? "-StartThrottle" : "-EndThrottle");
        }

        public void vRemoveTask(string sTaskName)
        {
            // The Task Scheduler is Windows' own: elsewhere its library fails on its finalizer thread.
            if (string.IsNullOrEmpty(sTaskName) || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            try
            {
                using (MSTS.TaskService ts = new MSTS.TaskService())
                {
                    if (ts.GetTask(sTaskName) != null)
                        ts.RootFolder.DeleteTask(sTaskName, false);
                }
            }
            catch (Exception e)
            {
                Log("Failed removing scheduled task " + sTaskName, e);
            }
        }

        static void Register(TaskSchedulerParams p, string sName, int nMinutes, int nDays, string sArgument)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            try
            {
                using (MSTS.TaskService ts = new MSTS.TaskService())
                {
                    MSTS.TaskDefinition def = ts.NewTask();
                    def.RegistrationInfo.Description = sName;
                    MSTS.WeeklyTrigger oTrigger = new MSTS.WeeklyTrigger((MSTS.DaysOfTheWeek)(nDays & 127));
                    oTrigger.StartBoundary = DateTime.Today.AddMinutes(nMinutes);
                    def.Triggers.Add(oTrigger);
                    def.Actions.Add(new MSTS.ExecAction(p.dalvoniaLauncherPath, sArgument, null));
                    // Server mode runs as the system account; otherwise as the signed-in user.
                    if (p.isServerMode)
                    {
                        def.Principal.RunLevel = MSTS.TaskRunLevel.Highest;
                        ts.RootFolder.RegisterTaskDefinition(sName, def, MSTS.TaskCreation.CreateOrUpdate, "SYSTEM", null, MSTS.TaskLogonType.ServiceAccount, null);
                    }
                    else
                    {
                        ts.RootFolder.RegisterTaskDefinition(sName, def, MSTS.TaskCreation.CreateOrUpdate, string.IsNullOrEmpty(p.userName) ? null : p.userName, null, MSTS.TaskLogonType.InteractiveToken, null);
                    }
                }
            }
            catch (Exception e)
            {
                Log("Failed setting scheduled task " + sName, e);
            }
        }

        static void Log(string sMessage, Exception e)
        {
            if (tspOlogger != null)
                tspOlogger.LogException(sMessage, e);
        }
    }
}
