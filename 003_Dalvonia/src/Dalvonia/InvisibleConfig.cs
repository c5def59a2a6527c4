using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Win32;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia
{
    /// <summary>
    /// The program set up and read without its windows, for the REST service of
    /// CommClient.BackupCommClient. Requests are XML under root; the lists answer with an XML of
    /// their items under root (ItemsXML), or with an error code and message.
    /// </summary>
    public class InvisibleConfig
    {
        /// <summary>The answer of a list: its items, or the error.</summary>
        public class ListResponseBase
        {
            public DalvoniaErrorCodes ErrorCode = DalvoniaErrorCodes.Success;

            public string ErrorMessage = string.Empty;

            public string ItemsXML = string.Empty;
        }

        #region Lists
        /// <summary>The devices whose backup can be listed: this computer (root/devices/device with id and name).</summary>
        public class InvisibleListDevices
        {
            public class ListResponse : ListResponseBase
            {
            }

            public ListResponse ListDevices(string request)
            {
                ListResponse response = new ListResponse();
                MachineInfo machine = new MachineInfo();
                if (!machine.bloadMachineInfoFromDisk() || string.IsNullOrEmpty(machine.MachineGUID))
                {
                    response.ErrorCode = DalvoniaErrorCodes.ONLINEHANDLER_INVALID_MACHINE_ID;
                    response.ErrorMessage = "The device is not activated";
                    return response;
                }
                XmlDocument doc = NewRoot();
                XmlElement device = Append(Append(doc.DocumentElement, "devices"), "device");
                Append(device, "id").InnerText = machine.MachineGUID;
                Append(device, "name").InnerText = Environment.MachineName;
                Append(device, "email").InnerText = machine.AccountEmail ?? string.Empty;
                response.ItemsXML = doc.OuterXml;
                return response;
            }
        }

        /// <summary>
        /// The files and folders the backup holds right under root/path (the top folders
        /// when it is empty): root/items/item with path, name, type (file or folder), and the
        /// size and modified time (UTC, ISO) of a file.
        /// </summary>
        public class InvisibleListFiles
        {
            public class ListResponse : ListResponseBase
            {
            }

            public ListResponse ListFiles(string request)
            {
                ListResponse response = new ListResponse();
                string parent = NormalizeFolder(RequestValue(request, "root/path"));
                SortedDictionary<string, XmlElement> folders = new SortedDictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
                SortedDictionary<string, XmlElement> files = new SortedDictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
                XmlDocument doc = NewRoot();
                foreach (XmlElement entry in BackupIndex())
                {
                    string path = entry.GetAttribute("path");
                    if (!path.StartsWith(parent, StringComparison.OrdinalIgnoreCase) || path.Length == parent.Length)
                        continue;
                    string rest = path.Substring(parent.Length);
                    int separator = rest.IndexOfAny(new[] { '\\', '/' });
                    if (separator >= 0)
                    {
                        string folder = parent + rest.Substring(0, separator + 1);
                        if (!folders.ContainsKey(folder))
                            folders[folder] = Item(doc, folder, rest.Substring(0, separator), "folder");
                        continue;
                    }
                    XmlElement file = Item(doc, path, rest, "file");
                    Append(file, "size").InnerText = entry.GetAttribute("size");
                    long time;
                    if (long.TryParse(entry.GetAttribute("time"), out time))
                        Append(file, "modified").InnerText = DateTime.FromFileTimeUtc(time).ToString("o", CultureInfo.InvariantCulture);
                    files[path] = file;
                }
                XmlElement items = Append(doc.DocumentElement, "items");
                foreach (XmlElement item in folders.Values)
                    items.AppendChild(item);
                foreach (XmlElement item in files.Values)
                    items.AppendChild(item);
                response.ItemsXML = doc.OuterXml;
                return response;
            }

            private static XmlElement Item(XmlDocument doc, string path, string name, string type)
            {
                XmlElement item = doc.CreateElement("item");
                Append(item, "path").InnerText = path;
                Append(item, "name").InnerText = name;
                Append(item, "type").InnerText = type;
                return item;
            }
        }

        /// <summary>
        /// The versions the store keeps of the file root/path: root/versions/version with its
        /// id, size and modified time. The store keeps the last copy of a file.
        /// </summary>
        public class InvisibleListVersions
        {
            public class ListResponse : ListResponseBase
            {
            }

            public ListResponse ListFiles(string request)
            {
                ListResponse response = new ListResponse();
                string path = RequestValue(request, "root/path");
                if (string.IsNullOrEmpty(path))
                {
                    response.ErrorCode = DalvoniaErrorCodes.InvalidInput;
                    response.ErrorMessage = "No file is specified";
                    return response;
                }
                XmlDocument doc = NewRoot();
                XmlElement versions = Append(doc.DocumentElement, "versions");
                FileInfo stored = new FileInfo(DalvoniaBackupManager.StorePath(Settings.GetInstance().BackupDestinationFolder, path));
                if (stored.Exists)
                {
                    XmlElement version = Append(versions, "version");
                    Append(version, "id").InnerText = "0";
                    Append(version, "size").InnerText = stored.Length.ToString(CultureInfo.InvariantCulture);
                    Append(version, "modified").InnerText = stored.LastWriteTimeUtc.ToString("o", CultureInfo.InvariantCulture);
                }
                response.ItemsXML = doc.OuterXml;
                return response;
            }
        }

        /// <summary>
        /// The files waiting for the backup, a page at a time: from root/marker (the place in
        /// the queue, 0 first) at most root/count (100) of them, as root/items/item with path,
        /// with Marker (where the next page starts) and IsThereMore.
        /// </summary>
        public class InvisibleListPendingFiles
        {
            private const int DEFAULT_PAGE = 100;
            private readonly DalvoniaBackupManager m_oBackupManager;

            public InvisibleListPendingFiles(DalvoniaBackupManager oBackupManager)
            {
                m_oBackupManager = oBackupManager;
            }

            public class ListResponse : ListResponseBase
            {
            }

            public ListResponse ListFiles(string request)
            {
                ListResponse response = new ListResponse();
                int marker, count;
                if (!int.TryParse(RequestValue(request, "root/marker"), out marker) || marker < 0)
                    marker = 0;
                if (!int.TryParse(RequestValue(request, "root/count"), out count) || count <= 0)
                    count = DEFAULT_PAGE;
                if (m_oBackupManager != null)
                    m_oBackupManager.DumpPendingFiles();
                XmlDocument queue = LoadXml(Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, "PendingFiles.xml"));
                XmlNodeList pending = queue == null ? null : queue.SelectNodes("PendingFiles/File");
                int total = pending == null ? 0 : pending.Count;
                XmlDocument doc = NewRoot();
                XmlElement items = Append(doc.DocumentElement, "items");
                int end = (int)Math.Min((long)marker + count, total);
                for (int i = marker; i < end; i++)
                    Append(Append(items, "item"), "path").InnerText = ((XmlElement)pending[i]).GetAttribute("path");
                Append(doc.DocumentElement, "Marker").InnerText = Math.Max(end, marker).ToString(CultureInfo.InvariantCulture);
                Append(doc.DocumentElement, "IsThereMore").InnerText = (end < total).ToString().ToLowerInvariant();
                response.ItemsXML = doc.OuterXml;
                return response;
            }
        }
        #endregion

        #region Configuration
        /// <summary>
        /// The selection of the backup: root/items/item (each a path; exclude="1" leaves it
        /// out), written as the dashboard's DataSelection.xml. root/run_now "1" asks for a backup
        /// run after the change.
        /// </summary>
        public class InvisibleDataSelection
        {
            /// <summary>Success when the request selects what is selected now, Modified otherwise.</summary>
            public PolicyErrors CompareSelections(string request)
            {
                XmlDocument current = LoadXml(Settings.GetInstance()._DalvoniaPaths.DataSelectionPath);
                XmlDocument requested = Selection(request);
                if (current == null)
                    return requested.DocumentElement.HasChildNodes ? PolicyErrors.Modified : PolicyErrors.Success;
                return current.DocumentElement.OuterXml == requested.DocumentElement.OuterXml ? PolicyErrors.Success : PolicyErrors.Modified;
            }

            public bool ApplySelections(string request, ref bool bShouldRunNow)
            {
                XmlDocument selection = Selection(request);
                Settings.SaveXml(selection, Settings.GetInstance()._DalvoniaPaths.DataSelectionPath);
                bShouldRunNow = RequestValue(request, "root/run_now") == "1";
                return true;
            }

            private static XmlDocument Selection(string request)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(request);
                XmlDocument selection = new XmlDocument();
                selection.AppendChild(selection.CreateElement("DataSelection"));
                foreach (XmlElement item in doc.SelectNodes("root/items/item"))
                {
                    string path = item.InnerText.Trim();
                    if (path.Length == 0)
                        throw new ArgumentException("An item has no path");
                    XmlElement node = Append(selection.DocumentElement, "Item");
                    node.SetAttribute("path", path);
                    node.SetAttribute("selected", item.GetAttribute("exclude") == "1" ? "false" : "true");
                }
                return selection;
            }
        }

        /// <summary>
        /// Settings of the backup: each element of root/settings named as a setting of the
        /// config (BackupInterval, ThrottleEnabled ...; switches "1"/"0") takes its value; the
        /// config is saved. A changed value restarts the backup; root/run_now "1" runs it then.
        /// </summary>
        public class InvisibleSettings
        {
            public bool ApplySettings(string request, ref bool requiresBackupRestart, ref bool bShouldRunNow)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(request);
                XmlNode values = doc.SelectSingleNode("root/settings");
                if (values == null)
                    throw new ArgumentException("No settings are specified");
                Settings settings = Settings.GetInstance();
                foreach (XmlNode value in values.ChildNodes)
                {
                    if (value.NodeType != XmlNodeType.Element)
                        continue;
                    FieldInfo field = typeof(Configurations).GetField(value.Name);
                    if (field == null || !(field.FieldType == typeof(bool) || field.FieldType == typeof(string) || field.FieldType.IsPrimitive))
                        throw new ArgumentException("Unknown setting " + value.Name);
                    string text = value.InnerText.Trim();
                    object newValue = field.FieldType == typeof(bool)
                        ? (object)(text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
                        : Convert.ChangeType(text, field.FieldType, CultureInfo.InvariantCulture);
                    if (!Equals(field.GetValue(settings._Configurations), newValue))
                    {
                        field.SetValue(settings._Configurations, newValue);
                        requiresBackupRestart = true;
                    }
                }
                settings.SaveConfig();
                bShouldRunNow = RequestValue(request, "root/run_now") == "1";
                return true;
            }
        }

        /// <summary>
        /// The filters of the backup: root/filters/filter with the attributes of Filters.xml
        /// (Path, Mask, isRegEx, MaskType, Size, Date) replace the filters. Changed filters
        /// restart the backup; root/run_now "1" runs it then.
        /// </summary>
        public class InvisibleFilters
        {
            private static readonly string[] s_aAttributes = { "Path", "Mask", "isRegEx", "MaskType", "Size", "Date" };

            public bool ApplyFilters(string request, ref bool requiresBackupRestart, ref bool bShouldRunNow)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(request);
                XmlDocument filters = new XmlDocument();
                filters.AppendChild(filters.CreateElement("Filters"));
                foreach (XmlElement filter in doc.SelectNodes("root/filters/filter"))
                {
                    XmlElement node = Append(filters.DocumentElement, "Filter");
                    foreach (string attribute in s_aAttributes)
                        if (filter.HasAttribute(attribute))
                            node.SetAttribute(attribute, filter.GetAttribute(attribute));
                }
                string path = Settings.GetInstance()._DalvoniaPaths.FiltersPath;
                XmlDocument current = LoadXml(path);
                if (current == null || current.DocumentElement.OuterXml != filters.DocumentElement.OuterXml)
                {
                    Settings.SaveXml(filters, path);
                    requiresBackupRestart = true;
                }
                bShouldRunNow = RequestValue(request, "root/run_now") == "1";
                return true;
            }
        }

        /// <summary>
        /// Activates this computer on the account of root/email and root/password, with
        /// root/activation_code, or with the deployment token root/token. Returns Success or
        /// the server's refusal.
        /// </summary>
        public class InvisibleActivation
        {
            public DalvoniaErrorCodes ActivateMachine(string request)
            {
                string email = RequestValue(request, "root/email");
                string password = RequestValue(request, "root/password");
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                    return DalvoniaErrorCodes.InvalidInput;
                string token = RequestValue(request, "root/token");
                DalvoniaErrorCodes result = DalvoniaErrorCodes.Success;
                ActivationManager manager = new ActivationManager();
                manager._actionError += delegate (DalvoniaErrorCodes code, Dictionary<string, string> param) { result = code; };
                if (!string.IsNullOrEmpty(token))
                {
                    manager.ActivateWithToken(email, password, token);
                }
                else
                {
                    Dictionary<string, string> param = new Dictionary<string, string>();
                    param["Email"] = email;
                    param["Password"] = password;
                    param["ActCode"] = RequestValue(request, "root/activation_code") ?? string.Empty;
                    param["ActType"] = ((int)MachineInfo.ActivationType.Desktop).ToString();
                    param["Email3"] = string.Empty;
                    manager.Activate(param);
                }
                return result;
            }
        }

        /// <summary>
        /// The network drives the users of this computer have mapped (HKEY_USERS\&lt;user&gt;\Network),
        /// mapped in the program's own session too, which a system backup needs to read them.
        /// </summary>
        public class InvisibleMappedDrives
        {
            private static readonly object s_oLock = new object();
            private static InvisibleMappedDrives s_oInstance;
            private readonly Dictionary<string, string> m_oMapped = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public static InvisibleMappedDrives GetInstance()
            {
                lock (s_oLock)
                {
                    if (s_oInstance == null)
                        s_oInstance = new InvisibleMappedDrives();
                    return s_oInstance;
                }
            }

            /// <summary>Maps the users' drives that are not mapped yet; bForce maps every one again.</summary>
            public void ReloadMappedDrives(bool bForce)
            {
                lock (m_oMapped)
                {
                    if (bForce)
                        m_oMapped.Clear();
                    foreach (string user in Registry.Users.GetSubKeyNames())
                    {
                        using (RegistryKey network = Registry.Users.OpenSubKey(user + "\\Network", false))
                        {
                            if (network == null)
                                continue;
                            foreach (string letter in network.GetSubKeyNames())
                            {
                                using (RegistryKey drive = network.OpenSubKey(letter, false))
                                {
                                    string remote = drive == null ? null : drive.GetValue("RemotePath") as string;
                                    if (string.IsNullOrEmpty(remote) || m_oMapped.ContainsKey(letter))
                                        continue;
                                    int result = new PritaFen.NetworkDrive().MapNetworkDrive(remote, letter + ":", "", "");
                                    // 85: the letter is taken already, by this mapping.
                                    if (result == 0 || result == 85)
                                        m_oMapped[letter] = remote;
                                    else
                                        CoreStaticMembers.ologger.LogError(string.Format("Failed mapping {0} to {1}: {2}", remote, letter, result));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Helpers
        private static XmlDocument NewRoot()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("root"));
            return doc;
        }

        private static XmlElement Append(XmlNode parent, string name)
        {
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            return (XmlElement)parent.AppendChild(doc.CreateElement(name));
        }

        /// <summary>The text of sXPath in the request; null when it has none.</summary>
        private static string RequestValue(string request, string sXPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(request);
            XmlNode node = doc.SelectSingleNode(sXPath);
            return node == null ? null : node.InnerText.Trim();
        }

        private static XmlDocument LoadXml(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc.DocumentElement == null ? null : doc;
        }

        /// <summary>The index of what the store holds: BackupIndex/File with path, size and time.</summary>
        private static IEnumerable<XmlElement> BackupIndex()
        {
            XmlDocument index = LoadXml(Settings.GetInstance()._DalvoniaPaths.DBPath);
            if (index == null)
                yield break;
            foreach (XmlElement file in index.DocumentElement.SelectNodes("File"))
                yield return file;
        }

        private static string NormalizeFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            return path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
        }
        #endregion
    }
}
