using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>
    /// The SQL jobs asked for and not yet done, in order, kept in PendingSQLBackupDBPath as
    /// &lt;PendingSQLBackups&gt;&lt;Job JobID="..." Type="..." /&gt;&lt;/PendingSQLBackups&gt;, so a job
    /// the program stopped in runs when it starts again.
    /// </summary>
    public class SQLPendingBackups
    {
        private static readonly SQLPendingBackups s_oInstance = new SQLPendingBackups();
        private readonly object m_oLock = new object();
        private readonly List<KeyValuePair<string, SharedClass.BackupType>> m_oJobs = new List<KeyValuePair<string, SharedClass.BackupType>>();

        private SQLPendingBackups()
        {
        }

        public static SQLPendingBackups Instance()
        {
            return s_oInstance;
        }

        private static string FilePath
        {
            get { return Settings.GetInstance()._DalvoniaPaths.PendingSQLBackupDBPath; }
        }

        /// <summary>Reads the pending jobs again from disk; they are what Next hands out.</summary>
        public List<KeyValuePair<string, SharedClass.BackupType>> RetrieveAllPendingJobs()
        {
            lock (m_oLock)
            {
                m_oJobs.Clear();
                if (File.Exists(FilePath))
                {
                    try
                    {
                        XmlDocument oDoc = new XmlDocument();
                        oDoc.Load(FilePath);
                        foreach (XmlElement oJob in oDoc.DocumentElement.SelectNodes("Job"))
                        {
                            SharedClass.BackupType eType;
                            if (Enum.TryParse(oJob.GetAttribute("Type"), out eType))
                                m_oJobs.Add(new KeyValuePair<string, SharedClass.BackupType>(oJob.GetAttribute("JobID"), eType));
                        }
                    }
                    catch (XmlException)
                    {
                    }
                }
                return new List<KeyValuePair<string, SharedClass.BackupType>>(m_oJobs);
            }
        }

        /// <summary>Queues a job, once.</summary>
        internal void Add(string sJobID, SharedClass.BackupType eType)
        {
            lock (m_oLock)
            {
                KeyValuePair<string, SharedClass.BackupType> oJob = new KeyValuePair<string, SharedClass.BackupType>(sJobID, eType);
                if (!m_oJobs.Contains(oJob))
                    m_oJobs.Add(oJob);
                Save();
            }
        }

        /// <summary>The first pending job, left in the queue until Remove.</summary>
        internal bool Next(out KeyValuePair<string, SharedClass.BackupType> oJob)
        {
            lock (m_oLock)
            {
                oJob = m_oJobs.Count > 0 ? m_oJobs[0] : default(KeyValuePair<string, SharedClass.BackupType>);
                return m_oJobs.Count > 0;
            }
        }

        internal void Remove(KeyValuePair<string, SharedClass.BackupType> oJob)
        {
            lock (m_oLock)
            {
                m_oJobs.Remove(oJob);
                Save();
            }
        }

        private void Save()
        {
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("PendingSQLBackups");
            oDoc.AppendChild(oRoot);
            foreach (KeyValuePair<string, SharedClass.BackupType> oJob in m_oJobs)
            {
                XmlElement oElement = oDoc.CreateElement("Job");
                oElement.SetAttribute("JobID", oJob.Key);
                oElement.SetAttribute("Type", oJob.Value.ToString());
                oRoot.AppendChild(oElement);
            }
            Settings.SaveXml(oDoc, FilePath);
        }
    }
}
