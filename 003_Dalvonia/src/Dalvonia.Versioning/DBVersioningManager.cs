using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Dalvonia.Versioning
{
    /// <summary>Brings the backup index (the engine's database) up to date with the store.</summary>
    public static class DBVersioningManager
    {
        /// <summary>
        /// Marks the files as kept in the archive (cold storage) in the index at sDBPath
        /// (&lt;BackupIndex&gt;&lt;File path="..." cs="1" /&gt;); files the index lacks are added.
        /// </summary>
        public static void MigrateCS(string sDBPath, List<string> oFiles)
        {
            XmlDocument oDoc = new XmlDocument();
            if (File.Exists(sDBPath))
                oDoc.Load(sDBPath);
            if (oDoc.DocumentElement == null)
                oDoc.AppendChild(oDoc.CreateElement("BackupIndex"));
            Dictionary<string, XmlElement> oEntries = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement oFile in oDoc.DocumentElement.SelectNodes("File"))
                oEntries[oFile.GetAttribute("path")] = oFile;
            foreach (string sPath in oFiles)
            {
                XmlElement oFile;
                if (!oEntries.TryGetValue(sPath, out oFile))
                {
                    oFile = oDoc.CreateElement("File");
                    oFile.SetAttribute("path", sPath);
                    oDoc.DocumentElement.AppendChild(oFile);
                    oEntries[sPath] = oFile;
                }
                oFile.SetAttribute("cs", "1");
            }
            Settings.SaveXml(oDoc, sDBPath);
        }
    }
}
