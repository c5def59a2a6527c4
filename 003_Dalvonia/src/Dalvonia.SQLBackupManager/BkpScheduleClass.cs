using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>
    /// One schedule of a SQL Server backup job. A job's settings file holds
    /// &lt;BackupJob&gt;&lt;JobID/&gt;&lt;TempLocation/&gt;&lt;IsColdStorage/&gt;&lt;RunNow/&gt;&lt;Servers&gt;&lt;Server Name="..."&gt;&lt;Database/&gt;...&lt;/Server&gt;&lt;/Servers&gt;
    /// and one element per schedule (Complete, Differential, TransactionLog) that vSaveXML writes
    /// from the schedule's own settings.
    /// </summary>
    public class BkpScheduleClass
    {
        #region Job

        public string JobID { get; set; }

        public SharedClass.BackupType BkpType { get; protected set; }

        /// <summary>Server name -> the databases of the job on it.</summary>
        public Dictionary<string, List<string>> ServerDBs { get; set; }

        /// <summary>The folder the database backups are written to before they go to the store (TempLocation).</summary>
        public string Location { get; set; }

        public bool IsColdStorage { get; set; }

        /// <summary>The job also runs once as soon as it is saved.</summary>
        public bool RunNow { get; set; }

        #endregion

        public BkpScheduleClass()
        {
            ServerDBs = new Dictionary<string, List<string>>();
            Location = string.Empty;
            JobID = string.Empty;
        }

        /// <summary>The element the schedule's settings are kept in.</summary>
        protected virtual string ElementName
        {
            get { return null; }
        }

        /// <summary>Appends the schedule's own settings to the job document.</summary>
        public void vSaveXML(XmlDocument oDoc)
        {
            XmlElement oSchedule = oDoc.CreateElement(ElementName);
            foreach (PropertyInfo oProperty in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object oValue = oProperty.GetValue(this, null);
                string sValue = oValue is DateTime ? ((DateTime)oValue).ToString("o", CultureInfo.InvariantCulture) : Convert.ToString(oValue, CultureInfo.InvariantCulture);
                oSchedule.AppendChild(oDoc.CreateElement(oProperty.Name)).InnerText = sValue;
            }
            oDoc.DocumentElement.AppendChild(oSchedule);
        }

        /// <summary>The schedules of a job document, each with the job's servers, databases and folder.</summary>
        public BkpScheduleClass[] arrLoadXML(XmlDocument oDoc)
        {
            List<BkpScheduleClass> oResult = new List<BkpScheduleClass>();
            XmlElement oRoot = oDoc.DocumentElement;
            foreach (BkpScheduleClass oSchedule in new BkpScheduleClass[] { new BkpScheduleComp(), new BkpScheduleDiff(), new BkpScheduleTrans() })
            {
                XmlElement oElement = oRoot.SelectSingleNode(oSchedule.ElementName) as XmlElement;
                if (oElement == null)
                    continue;
                oSchedule.JobID = Text(oRoot, "JobID");
                oSchedule.Location = Text(oRoot, "TempLocation");
                bool bValue;
                oSchedule.IsColdStorage = bool.TryParse(Text(oRoot, "IsColdStorage"), out bValue) && bValue;
                oSchedule.RunNow = bool.TryParse(Text(oRoot, "RunNow"), out bValue) && bValue;
                foreach (XmlElement oServer in oRoot.SelectNodes("Servers/Server"))
                {
                    List<string> oDatabases = new List<string>();
                    foreach (XmlNode oDatabase in oServer.SelectNodes("Database"))
                        oDatabases.Add(oDatabase.InnerText);
                    oSchedule.ServerDBs[oServer.GetAttribute("Name")] = oDatabases;
                }
                foreach (PropertyInfo oProperty in oSchedule.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    XmlNode oValue = oElement.SelectSingleNode(oProperty.Name);
                    if (oValue != null && oValue.InnerText.Length > 0)
                        oProperty.SetValue(oSchedule, Parse(oProperty.PropertyType, oValue.InnerText), null);
                }
                oResult.Add(oSchedule);
            }
            return oResult.ToArray();
        }

        private static object Parse(Type oType, string sValue)
        {
            if (oType.IsEnum)
                return Enum.Parse(oType, sValue);
            if (oType == typeof(DateTime))
                return DateTime.Parse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(sValue, oType, CultureInfo.InvariantCulture);
        }

        private static string Text(XmlElement oRoot, string sName)
        {
            XmlNode oNode = oRoot.SelectSingleNode(sName);
            return oNode == null ? string.Empty : oNode.InnerText;
        }
    }
}
