namespace Dalvonia.Scheduler
{
    /// <summary>
    /// The scheduled tasks that start and end the backup and the throttling at the chosen
    /// times; each instance works through its Platforms.TaskScheduler counterpart.
    /// </summary>
    public class WindowsTaskScheduler
    {
        public static readonly WindowsTaskScheduler StartBackupInstance = new WindowsTaskScheduler(Platforms.TaskScheduler.StartBackupInstance);
        public static readonly WindowsTaskScheduler EndBackupInstance = new WindowsTaskScheduler(Platforms.TaskScheduler.EndBackupInstance);
        public static readonly WindowsTaskScheduler StartThrottleInstance = new WindowsTaskScheduler(Platforms.TaskScheduler.StartThrottleInstance);
        public static readonly WindowsTaskScheduler EndThrottleInstance = new WindowsTaskScheduler(Platforms.TaskScheduler.EndThrottleInstance);

        private readonly Platforms.TaskScheduler m_oTasks;

        private WindowsTaskScheduler(Platforms.TaskScheduler oTasks)
        {
            m_oTasks = oTasks;
        }

        /// <summary>Sets the task that starts (true) or ends (false) the scheduled backup.</summary>
        public void vSetWindowsScheduler(bool bStart)
        {
            m_oTasks.vSetScheduler(bStart);
        }

        /// <summary>Sets the task that starts (true) or ends (false) the throttling.</summary>
        public void vSetWindowsThrottleScheduler(bool bStart)
        {
            m_oTasks.vSetThrottleScheduler(bStart);
        }

        public void vRemoveTask(string sTaskName)
        {
            m_oTasks.vRemoveTask(sTaskName);
        }
    }
}
