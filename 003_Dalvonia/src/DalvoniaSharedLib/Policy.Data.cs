using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dalvonia;
using Dalvonia.Core.OCR;
using DalvoniaDataManager;
using Microsoft.Win32;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The data part of the policy: the data selection the dashboard saves (the kinds of data,
    /// the user's own paths and the archive (cold storage) items), the auto-exclude rules and the
    /// names of the program's SQL backup tasks.
    /// The selection goes to the policy file (Policy/Data: a node per kind, CustomItems with item,
    /// or itemCS for a free account, and ColdStorage) and, for the backup engine, to Data.xml
    /// (Data/Item with path, mask, includeSub, and ocr/lang for OCR items); archive items go to
    /// ColdData.xml beside it.
    /// </summary>
    public partial class Policy
    {
        private const string COLD_DATA_FILE = "ColdData.xml";
        private const string SQL_TASKS_VALUE = "SQLBackupTasks";

        /// <summary>
        /// The config's schedule and throttle values that the computer's own policy file holds under
        /// Policy/Settings (as a policy from the server does): the first policy from the server, and
        /// the first after one is left, is compared with them.
        /// </summary>
        private static readonly string[] SCHEDULE_SETTINGS = { "ThrottleEnabled", "EnableTimedThrottling", "ThrottleSpeedBytes", "ThrottleStartTime", "ThrottleEndTime",
            "EnableBackupInterval", "BackupInterval", "ScheduleStartTime", "ScheduleEndTime", "ScheduleDays", "PostBackupPowerActions", "BackupPowerActionsType", "ForceClose" };

        /// <summary>The kinds of data chosen go to the archive (cold storage) instead of the backup.</summary>
        public bool IsColdStorageSS { get; set; }

        #region Data selection
        /// <summary>
        /// The folders of a kind of data ("Documents", "Photos", "Mail" ... as the dashboard names
        /// its boxes) in the user's profile; none for a name that is no kind.
        /// </summary>
        public static List<string> GetSmartSelectionPaths(string sKind)
        {
            List<string> oPaths = new List<string>();
            DalvoniaData eKind;
            if (!Enum.TryParse(sKind, true, out eKind) || eKind == DalvoniaData.None)
                return oPaths;
            foreach (ZDataObj oData in new DalvoniaDataManager.DalvoniaDataManager().GetDataObject(eKind))
                foreach (ZDataObj.ZPath oPath in oData.DataPaths)
                    oPaths.Add(oPath.stPath);
            return oPaths;
        }

        /// <summary>
        /// Saves the data selection: the kinds whose box is checked (value not 0), the user's own
        /// paths, the archive items with the kinds of eColdSS, and the OCR items. A free account
        /// keeps its own paths in the archive. Writes the policy file, Data.xml and ColdData.xml.
        /// </summary>
        public void ApplyDataonPolicy(Dictionary<string, int> oCheckBoxes, List<string> lstCustomItems, bool bIsFreeAccount, List<ColdStorageDataObject> lstColdItems, DalvoniaData eColdSS, List<OCRObjects> lstOCRItems)
        {
            Settings oSettings = Settings.GetInstance();
            XmlDocument oData = NewDocument("Data");
            XmlDocument oCold = NewDocument("Data");

            DalvoniaData eChecked = DalvoniaData.None;
            if (oCheckBoxes != null)
            {
                foreach (KeyValuePair<string, int> oBox in oCheckBoxes)
                {
                    DalvoniaData eKind;
                    if (oBox.Value != 0 && Enum.TryParse(oBox.Key, true, out eKind))
                        eChecked |= eKind;
                }
            }
            DalvoniaDataManager.DalvoniaDataManager oManager = new DalvoniaDataManager.DalvoniaDataManager();
            if (eChecked != DalvoniaData.None)
                AddDataItems(IsColdStorageSS ? oCold : oData, oManager.GetDataObject(eChecked));
            if (eColdSS != DalvoniaData.None)
                AddDataItems(oCold, oManager.GetDataObject(eColdSS));
            if (lstColdItems != null)
                foreach (ColdStorageDataObject oItem in lstColdItems)
                {
                    if (oItem.dataObj != null && oItem.dataObj.Count > 0)
                        AddDataItems(oCold, oItem.dataObj);
                    else if (!string.IsNullOrEmpty(oItem.Path))
                        AddItem(oCold, oItem.Path, null, true);
                }
            if (lstCustomItems != null)
                foreach (string sPath in lstCustomItems)
                    AddItem(bIsFreeAccount ? oCold : oData, sPath, null, true);
            if (lstOCRItems != null)
                foreach (OCRObjects oOCR in lstOCRItems)
                {
                    XmlElement oItem = AddItem(oData, oOCR.Path, null, true);
                    oItem.SetAttribute("ocr", "1");
                    oItem.SetAttribute("lang", ((int)oOCR.Language).ToString());
                }

            Settings.SaveXml(oData, oSettings._DalvoniaPaths.DataXMLPath);
            Settings.SaveXml(oCold, ColdDataPath(oSettings));
            SaveDataOnPolicyFile(oSettings, oCheckBoxes, lstCustomItems, bIsFreeAccount, eColdSS, lstColdItems);
        }

        /// <summary>The plan has no archive any more: its items are dropped from the selection and the policy file.</summary>
        public void RemoveColdStorageData()
        {
            Settings oSettings = Settings.GetInstance();
            DeleteFile(ColdDataPath(oSettings));
            RemovePolicyNodes(oSettings, "Policy/Data/ColdStorage | Policy/Data/CustomItems/itemCS");
        }

        /// <summary>The plan has no backup space any more: the backup's items are dropped from the selection and the policy file, and its kinds of data unchecked.</summary>
        public void RemoveHotStorageData()
        {
            Settings oSettings = Settings.GetInstance();
            DeleteFile(oSettings._DalvoniaPaths.DataXMLPath);
            DeleteFile(oSettings._DalvoniaPaths.DataSelectionPath);
            RemovePolicyNodes(oSettings, "Policy/Data/CustomItems/item", "Policy/Data/*[not(self::CustomItems or self::ColdStorage)]");
        }

        private static string ColdDataPath(Settings oSettings)
        {
            return Path.Combine(Path.GetDirectoryName(oSettings._DalvoniaPaths.DataXMLPath), COLD_DATA_FILE);
        }

        private static void AddDataItems(XmlDocument oDoc, List<ZDataObj> lstData)
        {
            foreach (ZDataObj oData in lstData)
            {
                string sMask = oData.Mask != null && oData.Mask.type != ZDataObj.ZMask.MaskType.None ? oData.Mask.stMask : null;
                foreach (ZDataObj.ZPath oPath in oData.DataPaths)
                    AddItem(oDoc, oPath.stPath, sMask, oPath.bIncludeSub);
            }
        }

        private static XmlElement AddItem(XmlDocument oDoc, string sPath, string sMask, bool bIncludeSub)
        {
            XmlElement oItem = oDoc.CreateElement("Item");
            oItem.SetAttribute("path", sPath);
            if (!string.IsNullOrEmpty(sMask))
                oItem.SetAttribute("mask", sMask);
            oItem.SetAttribute("includeSub", bIncludeSub ? "1" : "0");
            oDoc.DocumentElement.AppendChild(oItem);
            return oItem;
        }

        private void SaveDataOnPolicyFile(Settings oSettings, Dictionary<string, int> oCheckBoxes, List<string> lstCustomItems, bool bIsFreeAccount, DalvoniaData eColdSS, List<ColdStorageDataObject> lstColdItems)
        {
            XmlDocument oPolicy = LoadPolicyFile(oSettings);
            if (oPolicy.SelectSingleNode("Policy/Settings") == null)
                AddScheduleSettings(oPolicy, oSettings);
            XmlNode oOld = oPolicy.SelectSingleNode("Policy/Data");
            if (oOld != null)
                oOld.ParentNode.RemoveChild(oOld);
            XmlElement oData = oPolicy.CreateElement("Data");
            oPolicy.DocumentElement.AppendChild(oData);

            if (oCheckBoxes != null)
                foreach (KeyValuePair<string, int> oBox in oCheckBoxes)
                    oData.AppendChild(oPolicy.CreateElement(oBox.Key)).InnerText = oBox.Value.ToString();

            XmlElement oCustom = oPolicy.CreateElement("CustomItems");
            if (lstCustomItems != null)
                foreach (string sPath in lstCustomItems)
                    oCustom.AppendChild(oPolicy.CreateElement(bIsFreeAccount ? "itemCS" : "item")).InnerText = sPath;
            oData.AppendChild(oCustom);

            XmlElement oCold = oPolicy.CreateElement("ColdStorage");
            oCold.SetAttribute("ss", ((int)eColdSS).ToString());
            if (lstColdItems != null)
                foreach (ColdStorageDataObject oItem in lstColdItems)
                {
                    XmlElement oNode = oPolicy.CreateElement("item");
                    oNode.SetAttribute("name", oItem.Name ?? string.Empty);
                    oNode.SetAttribute("type", ((int)oItem.dataType).ToString());
                    oNode.InnerText = oItem.Path ?? string.Empty;
                    oCold.AppendChild(oNode);
                }
            oData.AppendChild(oCold);
            Settings.SaveXml(oPolicy, oSettings._DalvoniaPaths.PolicyXMLPath);
        }

        /// <summary>The config's schedule and throttle values as the policy file's Settings.</summary>
        private static void AddScheduleSettings(XmlDocument oPolicy, Settings oSettings)
        {
            XmlElement oValues = (XmlElement)oPolicy.DocumentElement.AppendChild(oPolicy.CreateElement("Settings"));
            foreach (string sName in SCHEDULE_SETTINGS)
            {
                object oValue = typeof(Configurations).GetField(sName).GetValue(oSettings._Configurations);
                oValues.AppendChild(oPolicy.CreateElement(sName)).InnerText = oValue is bool ? ((bool)oValue ? "1" : "0") : oValue.ToString();
            }
        }

        private static void RemovePolicyNodes(Settings oSettings, string sXPath, string sUncheckXPath = null)
        {
            if (!File.Exists(oSettings._DalvoniaPaths.PolicyXMLPath))
                return;
            XmlDocument oPolicy = LoadPolicyFile(oSettings);
            foreach (XmlNode oNode in oPolicy.SelectNodes(sXPath))
                oNode.ParentNode.RemoveChild(oNode);
            if (sUncheckXPath != null)
                foreach (XmlNode oNode in oPolicy.SelectNodes(sUncheckXPath))
                    oNode.InnerText = "0";
            Settings.SaveXml(oPolicy, oSettings._DalvoniaPaths.PolicyXMLPath);
        }

        private static XmlDocument LoadPolicyFile(Settings oSettings)
        {
            XmlDocument oPolicy = new XmlDocument();
            try
            {
                if (File.Exists(oSettings._DalvoniaPaths.PolicyXMLPath))
                    oPolicy.Load(oSettings._DalvoniaPaths.PolicyXMLPath);
            }
            catch (XmlException)
            {
                oPolicy = new XmlDocument();
            }
            if (oPolicy.DocumentElement == null)
                oPolicy.AppendChild(oPolicy.CreateElement("Policy"));
            return oPolicy;
        }

        private static XmlDocument NewDocument(string sRoot)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.AppendChild(oDoc.CreateElement(sRoot));
            return oDoc;
        }

        private static void DeleteFile(string sPath)
        {
            if (File.Exists(sPath))
                File.Delete(sPath);
        }
        #endregion

        #region Auto-exclude rules
        /// <summary>
        /// Makes oRules (an auto-exclude file: Data/Item with path, mask, type, includeSub) the
        /// machine's auto-exclude rules at sPath, with the rename rules of the account added.
        /// </summary>
        public static void GenerateAutoExcludeXML(XmlDocument oRules, string sPath)
        {
            if (oRules.DocumentElement == null)
                oRules.AppendChild(oRules.CreateElement("Data"));
            SetRenameRules(oRules, Settings.GetInstance()._Configurations.RenameExclude);
            Settings.SaveXml(oRules, sPath);
        }

        /// <summary>
        /// Replaces the account's rename rules in the auto-exclude file: each mask of
        /// sRenameExclude (";" or "," between them) leaves out the files it matches in every folder.
        /// True when the file was written.
        /// </summary>
        public bool GenerateAutoExcludeRenameXML(string sRenameExclude)
        {
            string sPath = Settings.GetInstance()._DalvoniaPaths.AutoExcludeXMLPath;
            XmlDocument oRules = new XmlDocument();
            try
            {
                if (File.Exists(sPath))
                    oRules.Load(sPath);
                if (oRules.DocumentElement == null)
                    oRules.AppendChild(oRules.CreateElement("Data"));
                SetRenameRules(oRules, sRenameExclude);
                Settings.SaveXml(oRules, sPath);
                return true;
            }
            catch (Exception ex)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed writing the rename rules to " + sPath, ex);
                return false;
            }
        }

        private static void SetRenameRules(XmlDocument oRules, string sRenameExclude)
        {
            foreach (XmlNode oOld in oRules.SelectNodes("Data/Item[@rename='1']"))
                oOld.ParentNode.RemoveChild(oOld);
            if (string.IsNullOrEmpty(sRenameExclude))
                return;
            foreach (string sMask in sRenameExclude.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlElement oItem = AddItem(oRules, string.Empty, sMask.Trim(), true);
                oItem.SetAttribute("type", "1");
                oItem.SetAttribute("exclude", "1");
                oItem.SetAttribute("rename", "1");
            }
        }
        #endregion

        #region SQL backup tasks
        /// <summary>Records a scheduled task of the program's SQL backup (its name) under the program's registry key.</summary>
        public static void AddSQLBackupTask(string sTaskName)
        {
            List<string> lstTasks = SQLBackupTasks();
            if (!lstTasks.Contains(sTaskName))
                lstTasks.Add(sTaskName);
            WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, SQL_TASKS_VALUE, string.Join(";", lstTasks));
        }

        /// <summary>Drops a task from the program's SQL backup tasks.</summary>
        public static void RemoveSQLBackupTask(string sTaskName)
        {
            List<string> lstTasks = SQLBackupTasks();
            if (lstTasks.Remove(sTaskName))
                WriteToRegistry(Registry.CurrentUser, ProductRegistryPath, SQL_TASKS_VALUE, string.Join(";", lstTasks));
        }

        private static List<string> SQLBackupTasks()
        {
            string sValue = ReadRegistery(Registry.CurrentUser, ProductRegistryPath, SQL_TASKS_VALUE);
            return new List<string>((sValue ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }
        #endregion
    }
}
