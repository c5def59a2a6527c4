using System;
using System.IO;
using System.Xml;
using DalvoniaSharedLib;

namespace Dalvonia.BackupManager
{
    /// <summary>
    /// Files and folders added to or removed from the backup outside the dashboard (the file
    /// manager's menu) wait in Job/Queue.xml as &lt;Data&gt;&lt;Item path="..." exclude="0|1" /&gt;.
    /// AddQueueItem moves them into the saved selection (DataSelection.xml) and lists them in
    /// Job/QueueGUI.xml, which the dashboard shows and the engine reads.
    /// </summary>
    public class DataQueueHandler
    {
        private readonly DalvoniaBackupManager m_oBackupManager;

        public DataQueueHandler(DalvoniaBackupManager oBackupManager)
        {
            m_oBackupManager = oBackupManager;
        }

        private static string QueuePath
        {
            get { return Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, "Queue.xml"); }
        }

        /// <summary>Applies the queued items to the selection; the queue is emptied.</summary>
        public void AddQueueItem()
        {
            Settings oSettings = Settings.GetInstance();
            XmlDocument oQueue = Load(QueuePath, "Data");
            XmlNodeList oItems = oQueue.DocumentElement.SelectNodes("Item");
            if (oItems.Count == 0)
                return;
            XmlDocument oSelection = Load(oSettings._DalvoniaPaths.DataSelectionPath, "DataSelection");
            string sGuiPath = Path.Combine(oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml");
            XmlDocument oGui = Load(sGuiPath, "Data");
            foreach (XmlElement oItem in oItems)
            {
                string sPath = oItem.GetAttribute("path");
                if (string.IsNullOrEmpty(sPath))
                    continue;
                bool bExclude = oItem.GetAttribute("exclude") == "1";
                XmlElement oEntry = Find(oSelection, sPath);
                if (oEntry == null)
                {
                    oEntry = oSelection.CreateElement("Item");
                    oEntry.SetAttribute("path", sPath);
                    oSelection.DocumentElement.AppendChild(oEntry);
                }
                oEntry.SetAttribute("selected", bExclude ? "false" : "true");
                XmlElement oGuiEntry = Find(oGui, sPath) ?? (XmlElement)oGui.DocumentElement.AppendChild(oGui.CreateElement("Item"));
                oGuiEntry.SetAttribute("type", Directory.Exists(sPath) ? "1" : "0");
                oGuiEntry.SetAttribute("path", sPath);
                oGuiEntry.SetAttribute("exclude", bExclude ? "1" : "0");
            }
            Settings.SaveXml(oSelection, oSettings._DalvoniaPaths.DataSelectionPath);
            Settings.SaveXml(oGui, sGuiPath);
            File.Delete(QueuePath);
        }

        /// <summary>Drops the queued changes (their request did not pass the passcode).</summary>
        public static void RemoveUnAuthorizedChanges()
        {
            if (File.Exists(QueuePath))
                File.Delete(QueuePath);
        }

        private static XmlElement Find(XmlDocument oDoc, string sPath)
        {
            foreach (XmlElement oItem in oDoc.DocumentElement.SelectNodes("Item"))
                if (string.Equals(oItem.GetAttribute("path"), sPath, StringComparison.OrdinalIgnoreCase))
                    return oItem;
            return null;
        }

        private static XmlDocument Load(string sPath, string sRoot)
        {
            XmlDocument oDoc = new XmlDocument();
            try
            {
                if (File.Exists(sPath))
                    oDoc.Load(sPath);
            }
            catch (XmlException)
            {
                oDoc = new XmlDocument();
            }
            if (oDoc.DocumentElement == null)
                oDoc.AppendChild(oDoc.CreateElement(sRoot));
            return oDoc;
        }
    }
}
