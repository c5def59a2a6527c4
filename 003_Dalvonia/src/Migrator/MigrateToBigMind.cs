/*
 * Moves scheduled tasks and the cache-folder setting from the "Dalvonia Intelligent" name to the
 * product name. StartMigration scans the Task Scheduler root folder and re-registers each matching
 * task under a new name, with its XML rewritten. It records the old name only after that succeeds.
 * The old tasks are deleted after the scan has finished, and the cache folder is migrated last.
 * Each step catches and logs its own errors, so a task that fails to re-register keeps its old
 * copy.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;
using DalvoniaSharedLib;


namespace Dalvonia.Migrator
{
    /// <summary>
    /// Same migration as the brand migration, but from the "Dalvonia Intelligent" name to the
    /// current product name.
    /// </summary>
    public class MigrateToBigMind
    {

        /// <summary>
        /// Old names of tasks that were re-registered; only these are deleted later.
        /// </summary>
        List<string> _intelliTasksNames;
    
        public MigrateToBigMind()
        {
            _intelliTasksNames = new List<string>();
        }

        public void StartMigration()
        {
            try
            {
                // The service used for scanning is disposed before any deletion; each deletion
                // opens its own.
                using (TaskService ts = new TaskService())
                {
                    VerifyBigMindTasks(ts.RootFolder);
                }
                DeleteIntelliTasks();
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
                // The check ignores case, but Replace matches only the exact spelling "Dalvonia
                // Intelligent".
                if (Settings.GetInstance()._Configurations.CacheFolder.ToLowerInvariant().Contains("dalvonia intelligent"))
                {
                    // A path such as "C:\Dalvonia Intelligent\Cache" becomes "C:\<product
                    // name>\Cache". The new value is then saved, and the features XML is reloaded
                    // from the updated config.
                    Settings.GetInstance()._Configurations.CacheFolder = Settings.GetInstance()._Configurations.CacheFolder.Replace("Dalvonia Intelligent", Settings.GetInstance()._brandingVars.ProductName);
                    Settings.GetInstance().SaveConfig();
                    Settings.GetInstance().LoadFeaturesXML();
                }
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed renaming cache folder in config.xml", e);
            }
        }

        /// <summary>
        /// Looks only at tasks directly in the given folder, not in subfolders. An exception ends
        /// the scan, so later tasks in the folder are not migrated.
        /// </summary>
        void VerifyBigMindTasks(TaskFolder fld)
        {
            try
            {
                foreach (Task t in fld.Tasks)
                {
                    if (t.Name.ToLower().StartsWith("dalvonia intelligent"))
                    {
                        CommonTypes.CoreStaticMembers.ologger.LogToFile("Found intelli scheduled task: " + t.Name);
                        MigrateTask(t);
                    }
                }
            }
            catch (System.Exception e)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed verifying tasks", e);
            }
        }

        /// <summary>
        /// Builds the new name with a case-insensitive regex. For example, "DALVONIA INTELLIGENT
        /// Backup" becomes the product name plus " Backup". The MatchEvaluator lambda inserts the
        /// product name literally, so characters such as "$" in it are not read as substitution
        /// syntax. The XML replacements are case-sensitive.
        /// </summary>
        void MigrateTask(Task t)
        {
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Begin migrating task to BigMIND");
            try
            {
                using (TaskService ts = new TaskService())
                {
                    TaskDefinition def = ts.NewTask();
                    string sName = System.Text.RegularExpressions.Regex.Replace(t.Name, "Dalvonia Intelligent", m => Settings.GetInstance()._brandingVars.ProductName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The XML also has "DalvoniaIntelli" replaced, on top of the spaced name.
                    def.XmlText = t.Xml.Replace("Dalvonia Intelligent", Settings.GetInstance()._brandingVars.ProductName).Replace("DalvoniaIntelli", Settings.GetInstance()._brandingVars.ProductName); ;

                    // Server or system-backup mode registers the task under the System service
                    // account, at the highest run level on OS major version 6 or later. Other
                    // modes run it with the interactive user's token.
                    if (Settings.GetInstance().IsServerMode() || Settings.GetInstance().IsSystemBackup())
                    {
                        if (Environment.OSVersion.Version.Major >= 6)
                            def.Principal.RunLevel = TaskRunLevel.Highest;
                        // CreateOrUpdate overwrites any task that already has the new name.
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
                        // The SQL backup policy entry moves from the old task name to the new one;
                        // a throw during registration skips this step.
                        Policy.RemoveSQLBackupTask(t.Name);
                        Policy.AddSQLBackupTask(sName);
                    }
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("New task created: " + sName);
                    // Added only after every step above has succeeded, so a failed migration
                    // leaves the old task in place.
                    _intelliTasksNames.Add(t.Name);
                }
            }
            catch (System.Exception e) 
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Exception creating BigMIND task.", e);
            }
        }

        /// <summary>
        /// Each deletion has its own service and try block, so one failure doesn't stop the others.
        /// </summary>
        void DeleteIntelliTasks()
        {
            foreach (string t in _intelliTasksNames)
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
                    CommonTypes.CoreStaticMembers.ologger.LogException("Exception deleting Dalvonia Intelligent task: " + t, e);
                }
            }
        }

    }
}
