using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>
    /// The database backups the store holds, kept in SQLBackupDBPath as
    /// &lt;SQLBackups&gt;&lt;Backup JobID="..." Server="..." Database="..." Type="..." Time="..." File="..." /&gt;&lt;/SQLBackups&gt;.
    /// </summary>
    public class SQLBackupDB
    {
        private static readonly SQLBackupDB s_oInstance = new SQLBackupDB();
        private readonly object m_oLock = new object();

        private SQLBackupDB()
        {
        }

        public static SQLBackupDB Instance()
        {
            return s_oInstance;
        }

        private static string FilePath
        {
            get { return Settings.GetInstance()._DalvoniaPaths.SQLBackupDBPath; }
        }

        /// <summary>Records a backup the store took.</summary>
        internal void AddItem(string sJobID, string sServer, string sDatabase, SharedClass.BackupType eType, string sStoredFile)
        {
            lock (m_oLock)
            {
                XmlDocument oDoc = Load();
                XmlElement oBackup = oDoc.CreateElement("Backup");
                oBackup.SetAttribute("JobID", sJobID);
                oBackup.SetAttribute("Server", sServer);
                oBackup.SetAttribute("Database", sDatabase);
                oBackup.SetAttribute("Type", eType.ToString());
                oBackup.SetAttribute("Time", DateTime.UtcNow.ToString("o"));
                oBackup.SetAttribute("File", sStoredFile);
                oDoc.DocumentElement.AppendChild(oBackup);
                Settings.SaveXml(oDoc, FilePath);
            }
        }

        /// <summary>Forgets the backups of a deleted job; false when they cannot be written away.</summary>
        public bool TryRemoveItem(string sJobID)
        {
            lock (m_oLock)
            {
                try
                {
                    XmlDocument oDoc = Load();
                    foreach (XmlElement oBackup in oDoc.DocumentElement.SelectNodes("Backup"))
                        if (oBackup.GetAttribute("JobID") == sJobID)
                            oDoc.DocumentElement.RemoveChild(oBackup);
                    Settings.SaveXml(oDoc, FilePath);
                    return true;
                }
                catch (Exception ex)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogException("Failed removing SQL job " + sJobID, ex);
                    return false;
                }
            }
        }

        /// <summary>The databases (server and name) with a backup in the store.</summary>
        internal int DatabaseCount()
        {
            lock (m_oLock)
            {
                HashSet<string> oDatabases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (XmlElement oBackup in Load().DocumentElement.SelectNodes("Backup"))
                    oDatabases.Add(oBackup.GetAttribute("Server") + "\\" + oBackup.GetAttribute("Database"));
                return oDatabases.Count;
            }
        }

        private static XmlDocument Load()
        {
            XmlDocument oDoc = new XmlDocument();
            if (File.Exists(FilePath))
                oDoc.Load(FilePath);
            if (oDoc.DocumentElement == null)
                oDoc.AppendChild(oDoc.CreateElement("SQLBackups"));
            return oDoc;
        }
    }
}
