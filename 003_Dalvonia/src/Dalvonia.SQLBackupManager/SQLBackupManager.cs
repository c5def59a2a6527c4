using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>The SQL Server backup jobs, read from their settings files (one per job, under SQLJobSettingsPath).</summary>
    public class SQLBackupManager
    {
        private static readonly object s_oLock = new object();

        /// <summary>Job id -> the job's schedules.</summary>
        public static Dictionary<string, List<BkpScheduleClass>> LstAllJobs = new Dictionary<string, List<BkpScheduleClass>>();

        /// <summary>The databases the store holds backups of.</summary>
        public static int DBsCount
        {
            get { return SQLBackupDB.Instance().DatabaseCount(); }
        }

        /// <summary>
        /// Reads the job files: every .xml in sPath when it is a folder, else the files beside it
        /// whose names start with its name (the settings path followed by the job id). With
        /// bClear the jobs read before are dropped first.
        /// </summary>
        public void vLoadXMLfiles(string sPath, bool bClear)
        {
            List<string> oFiles = new List<string>();
            if (Directory.Exists(sPath))
            {
                oFiles.AddRange(Directory.GetFiles(sPath, "*.xml"));
            }
            else
            {
                string sFolder = Path.GetDirectoryName(sPath);
                string sPrefix = Path.GetFileName(sPath);
                if (!string.IsNullOrEmpty(sFolder) && Directory.Exists(sFolder))
                    foreach (string sFile in Directory.GetFiles(sFolder, sPrefix + "*.xml"))
                        if (!string.Equals(sFile, sPath, StringComparison.OrdinalIgnoreCase))
                            oFiles.Add(sFile);
            }
            lock (s_oLock)
            {
                if (bClear)
                    LstAllJobs.Clear();
                foreach (string sFile in oFiles)
                {
                    try
                    {
                        XmlDocument oDoc = new XmlDocument();
                        oDoc.Load(sFile);
                        BkpScheduleClass[] oSchedules = new BkpScheduleClass().arrLoadXML(oDoc);
                        if (oSchedules.Length > 0)
                            LstAllJobs[oSchedules[0].JobID] = new List<BkpScheduleClass>(oSchedules);
                    }
                    catch (Exception ex)
                    {
                        CommonTypes.CoreStaticMembers.ologger.LogException("Failed reading SQL job " + sFile, ex);
                    }
                }
            }
        }

        /// <summary>The schedules of a job, read again from its file; null when it has none.</summary>
        internal static List<BkpScheduleClass> LoadJob(string sJobID)
        {
            new SQLBackupManager().vLoadXMLfiles(Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath + sJobID + ".xml", false);
            lock (s_oLock)
            {
                List<BkpScheduleClass> oJob;
                return LstAllJobs.TryGetValue(sJobID, out oJob) ? oJob : null;
            }
        }
    }
}
