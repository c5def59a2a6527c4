using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dalvonia;

namespace DalvoniaDataManager
{
    /// <summary>
    /// The extensions the user gave a smart category in place of its built-in ones (the
    /// dashboard's SmartDataPopup), kept in SmartData.xml of the data folder as
    /// &lt;SmartData&gt;&lt;Category name="Office" mask="*.doc;*.docx"/&gt;&lt;/SmartData&gt;.
    /// </summary>
    public static class SmartDataOverrides
    {
        public const string FILE_NAME = "SmartData.xml";

        private static string FilePath
        {
            get { return Path.Combine(Settings.GetInstance()._DalvoniaPaths.DataFolderPath, FILE_NAME); }
        }

        /// <summary>The user's mask of the category, or null when it keeps its built-in one.</summary>
        public static string GetMask(DalvoniaData eData)
        {
            XmlDocument oDoc = Load();
            XmlNode oNode = oDoc.DocumentElement.SelectSingleNode("Category[@name='" + eData + "']");
            return oNode == null || oNode.Attributes["mask"] == null ? null : oNode.Attributes["mask"].Value;
        }

        /// <summary>Keeps the category's mask; null or empty gives it back its built-in one.</summary>
        public static void SetMask(DalvoniaData eData, string sMask)
        {
            XmlDocument oDoc = Load();
            XmlNode oNode = oDoc.DocumentElement.SelectSingleNode("Category[@name='" + eData + "']");
            if (oNode != null)
                oDoc.DocumentElement.RemoveChild(oNode);
            if (!string.IsNullOrEmpty(sMask))
            {
                XmlElement oCategory = oDoc.CreateElement("Category");
                oCategory.SetAttribute("name", eData.ToString());
                oCategory.SetAttribute("mask", sMask);
                oDoc.DocumentElement.AppendChild(oCategory);
            }
            oDoc.Save(FilePath);
        }

        /// <summary>The category's places with the user's mask, when there is one, on each of them.</summary>
        public static List<ZDataObj> Apply(DalvoniaData eData, List<ZDataObj> lstData)
        {
            string sMask = GetMask(eData);
            if (sMask == null)
                return lstData;
            foreach (ZDataObj oData in lstData)
            {
                oData.Mask.stMask = sMask;
                oData.Mask.type = ZDataObj.ZMask.MaskType.Mask;
            }
            return lstData;
        }

        private static XmlDocument Load()
        {
            XmlDocument oDoc = new XmlDocument();
            try
            {
                if (File.Exists(FilePath))
                    oDoc.Load(FilePath);
            }
            catch (XmlException)
            {
                // An unreadable file counts as no overrides.
            }
            if (oDoc.DocumentElement == null)
            {
                oDoc.RemoveAll();
                oDoc.AppendChild(oDoc.CreateElement("SmartData"));
            }
            return oDoc;
        }
    }
}
