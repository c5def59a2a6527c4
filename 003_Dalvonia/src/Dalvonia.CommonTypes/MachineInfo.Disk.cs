using System;
using System.IO;
using System.Xml;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Keeping the activation on disk: the machine info file (the MachineInfoPath setting),
    /// written as an encrypted secure file with the settings' machine key.
    /// </summary>
    public partial class MachineInfo
    {
        private const string ROOT_NODE = "MachineInfo";

        /// <summary>The activation state saved with the machine info.</summary>
        public Settings.ActivationState ActState { get; set; }

        /// <summary>
        /// Loads the saved machine info into this object. Returns false when there is no file
        /// (the computer was never activated) or it cannot be read.
        /// </summary>
        public bool bloadMachineInfoFromDisk()
        {
            try
            {
                Settings settings = Settings.GetInstance();
                string path = settings._DalvoniaPaths.MachineInfoPath;
                if (String.IsNullOrEmpty(path) || !File.Exists(path))
                    return false;

                string xml = "";
                Settings.LoadSecureFile(path, settings._MK, ref xml);
                if (String.IsNullOrEmpty(xml))
                    return false;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != ROOT_NODE)
                    return false;

                MachineGUID = ReadNode(root, "MachineGUID");
                MachineName = ReadNode(root, "MachineName");
                AccountEmail = ReadNode(root, "AccountEmail");
                AccountPassWord = ReadNode(root, "AccountPassWord");
                Email3 = ReadNode(root, "Email3");
                SystemAccount = ReadNode(root, "SystemAccount");
                EncryptionPassWord = ReadNode(root, "EncryptionPassWord");
                ActType = ReadEnum(root, "ActType", ActivationType.CONSUMER);
                ActState = ReadEnum(root, "ActState", default(Settings.ActivationState));
                Flags = ReadEnum(root, "Flags", FlagsNumbers.None);
                bIsHasPolicy = ReadNode(root, "HasPolicy") == "1";
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Saves this machine info over the file, creating its folder when needed.</summary>
        public void vSaveMachineInfo()
        {
            Settings settings = Settings.GetInstance();
            string path = settings._DalvoniaPaths.MachineInfoPath;
            string folder = Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ROOT_NODE);
            doc.AppendChild(root);
            WriteNode(root, "MachineGUID", MachineGUID);
            WriteNode(root, "MachineName", MachineName);
            WriteNode(root, "AccountEmail", AccountEmail);
            WriteNode(root, "AccountPassWord", AccountPassWord);
            WriteNode(root, "Email3", Email3);
            WriteNode(root, "SystemAccount", SystemAccount);
            WriteNode(root, "EncryptionPassWord", EncryptionPassWord);
            WriteNode(root, "ActType", ((int)ActType).ToString());
            WriteNode(root, "ActState", ((int)ActState).ToString());
            WriteNode(root, "Flags", ((int)Flags).ToString());
            WriteNode(root, "HasPolicy", bIsHasPolicy ? "1" : "0");

            Settings.SaveSecureFile(path, settings._MK, doc.OuterXml, null);
        }

        private static string ReadNode(XmlElement root, string name)
        {
            XmlNode node = root.SelectSingleNode(name);
            return node == null ? "" : node.InnerText;
        }

        private static T ReadEnum<T>(XmlElement root, string name, T fallback) where T : struct
        {
            int value;
            if (int.TryParse(ReadNode(root, name), out value))
                return (T)Enum.ToObject(typeof(T), value);
            return fallback;
        }

        private static void WriteNode(XmlElement root, string name, string value)
        {
            XmlElement node = root.OwnerDocument.CreateElement(name);
            node.InnerText = value ?? "";
            root.AppendChild(node);
        }
    }
}
