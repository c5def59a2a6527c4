/*
 * Moves scheduled tasks whose names start with "BigMIND", and the cache-folder setting, to the
 * configured product name. StartMigration scans the Task Scheduler root folder and re-registers
 * each matching task under its new name, with the XML rewritten. It remembers each old name that
 * succeeded, deletes those afterwards, and then migrates the cache folder. Each step logs its own
 * errors instead of propagating them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;
using DalvoniaSharedLib;


namespace Dalvonia.Migrator
{
    public class MigrateToBrand
    {
        /// <summary>
        /// Old names of tasks that were re-registered; only these are deleted.
        /// </summary>
        List<string> _BMTasksNames;

        public MigrateToBrand()
        {
            _BMTasksNames = new List<string>();
        }

        public void StartMigration()
        {
            // The Task Scheduler is Windows' own: elsewhere its library fails on its finalizer thread
            // and ends the process (as Platforms.TaskScheduler, no task is looked at there).
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                MigrateCacheFolder();
                return;
            }
            try
            {
                using (TaskService ts = new TaskService())
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Start searching for BigMIND tasks");
                    VerifyBigMindTasks(ts.RootFolder);
                    // This count is of tasks that were re-registered, not of all matches, since
                    // names are added only after registration succeeds.
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Found BigMIND tasks: " + _BMTasksNames.Count);
                }
                // Deletion waits until the scan's service has been disposed, and each deletion
                // opens a new service.
                DeleteBMTasks();
                MigrateCacheFolder();
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed migrating tasks", e);
            }           
        }
        
        void MigrateCacheFolder()
        {
            try
            {
                // The check ignores case, but Replace matches only "BigMIND". So
                // "D:\BigMIND\Cache" becomes "D:\<product name>\Cache", while "D:\Bigmind\Cache"
                // passes the check, stays unchanged, and is still saved.
                if (Settings.GetInstance()._Configurations.CacheFolder.ToLowerInvariant().Contains("bigmind"))
                {
                    Settings.GetInstance()._Configurations.CacheFolder = Settings.GetInstance()._Configurations.CacheFolder.Replace("BigMIND", Settings.GetInstance()._brandingVars.ProductName);
                    Settings.GetInstance().SaveConfig();
                    Settings.GetInstance().LoadFeaturesXML();
                }
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed renaming cache folder in config.xml", e);
            }
        }

        void VerifyBigMindTasks(TaskFolder fld)
        {
            try
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Begin searching BigMIND tasks");
                // Every root-folder task name is logged, whether or not it matches.
                foreach (Task t in fld.Tasks)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Found Task: " + t.Name);
                    // The prefix match ignores case; subfolders are not searched, and an exception
                    // ends the loop.
                    if (t.Name.ToLower().StartsWith("bigmind"))
                    {
                        CommonTypes.CoreStaticMembers.ologger.LogToFile("Found BigMIND scheduled task: " + t.Name);
                        MigrateTask(t);
                    }
                }
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed verifying tasks", e);
            }
        }

        void MigrateTask(Task t)
        {
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Begin migrating task to Brand");
            try
            {
                using (TaskService ts = new TaskService())
                {
                    TaskDefinition def = ts.NewTask();
                    // The first seven characters are dropped by length, whatever their case, and
                    // replaced by the product name. For example, "BigMIND Backup-SQL" becomes the
                    // product name plus " Backup-SQL". Later occurrences are replaced only when
                    // spelled exactly "BigMIND".
                    string sName = Settings.GetInstance()._brandingVars.ProductName + t.Name.Substring("BigMIND".Length).Replace("BigMIND", Settings.GetInstance()._brandingVars.ProductName);
                    // The XML replacements are case-sensitive, so other spellings stay in the
                    // definition.
                    def.XmlText = t.Xml.Replace("BigMIND", Settings.GetInstance()._brandingVars.ProductName).Replace("BigMIND", Settings.GetInstance()._brandingVars.ProductName);

                    // Server or system-backup mode uses the System service account, with the
                    // highest run level on OS major 6 or later. Other modes use the interactive
                    // user's token; CreateOrUpdate overwrites a task that already has the new
                    // name.
                    if (Settings.GetInstance().IsServerMode() || Settings.GetInstance().IsSystemBackup())
                    {
                        if (Environment.OSVersion.Version.Major >= 6)
                            def.Principal.RunLevel = TaskRunLevel.Highest;
                        ts.RootFolder.RegisterTaskDefinition(sName, def, TaskCreation.CreateOrUpdate, "System", null,
                            TaskLogonType.ServiceAccount, null);
                    }
                    else
                    {
                        ts.RootFolder.RegisterTaskDefinition(sName, def, TaskCreation.CreateOrUpdate, null, null,
                            TaskLogonType.InteractiveToken, null);
                    }
                    if (sName.Contains("-")) // new SQL backup task name contains a "-", the old wo.
                    {
                        // The SQL backup policy entry is moved from the old name to the new one,
                        // only after registration has succeeded.
                        Policy.RemoveSQLBackupTask(t.Name);
                        Policy.AddSQLBackupTask(sName);
                    }
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("New task created: "+sName);
                    // Recorded last, so a task whose migration threw is kept under its old name.
                    _BMTasksNames.Add(t.Name);        
                }
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Exception creating BigMIND task.", e);
            }
        }

        /// <summary>
        /// Each deletion has its own service and try block, so one failure doesn't stop the rest.
        /// </summary>
        void DeleteBMTasks()
        {
            foreach (string t in _BMTasksNames)
            {
                try
                {
                    using (TaskService ts = new TaskService())
                    {
                        ts.RootFolder.DeleteTask(t, true);
                    }
                }
                catch (System.Exception e)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogException("Exception deleting BigMIND task: " + t, e);
                }
            }
        }
    }
}
