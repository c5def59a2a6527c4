// Part of the account server stand-in (see Program.cs): the accounts, kept one XML file each in
// the folder the server is given, and the answer to each action.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using DalvoniaSharedLib;

namespace AccountServer
{
    public class Accounts
    {
        /// <summary>A trial account runs this many days from sign-up.</summary>
        public const int TRIAL_DAYS = 30;

        /// <summary>Computers a trial account may have active at once.</summary>
        public const int TRIAL_COMPUTERS = 1;

        /// <summary>Space of a trial account, in bytes (5 GB).</summary>
        public const ulong TRIAL_CAPACITY = 5UL * 1024 * 1024 * 1024;

        /// <summary>The client's backup destination (the online store's stand-in): what it holds is the used space.</summary>
        public static string StoreFolder;

        readonly string m_sFolder;
        readonly string m_sServerURL;
        readonly object m_oLock = new object();

        public Accounts(string sFolder, string sServerURL)
        {
            m_sFolder = sFolder;
            m_sServerURL = sServerURL;
            Directory.CreateDirectory(sFolder);
        }

        #region Form and answer
        public static Dictionary<string, string> ParseForm(string sBody)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string sPair in sBody.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int n = sPair.IndexOf('=');
                string sKey = n < 0 ? sPair : sPair.Substring(0, n);
                string sValue = n < 0 ? "" : sPair.Substring(n + 1);
                oFields[Uri.UnescapeDataString(sKey.Replace('+', ' '))] = Uri.UnescapeDataString(sValue.Replace('+', ' '));
            }
            return oFields;
        }

        static string Reply(DalvoniaErrorCodes eCode, params object[] aMessage)
        {
            return new XDocument(new XElement("OnlineApi", new XElement("Response",
                new XElement("ErrorCode", (int)eCode),
                new XElement("Message", aMessage)))).ToString();
        }

        static string Field(Dictionary<string, string> oFields, string sName)
        {
            string sValue;
            return oFields.TryGetValue(sName, out sValue) ? sValue ?? "" : "";
        }
        #endregion

        #region Storage
        string AccountPath(string sEmail)
        {
            using (SHA1 oSha = SHA1.Create())
            {
                byte[] aHash = oSha.ComputeHash(Encoding.UTF8.GetBytes(sEmail.Trim().ToLowerInvariant()));
                return Path.Combine(m_sFolder, BitConverter.ToString(aHash).Replace("-", "") + ".xml");
            }
        }

        /// <summary>The account's policy, set by an administrator: the file &lt;account file&gt;.policy.xml beside the account's file.</summary>
        string PolicyPath(XElement oAccount)
        {
            return Path.ChangeExtension(AccountPath((string)oAccount.Element("Email")), ".policy.xml");
        }

        /// <summary>The trial ends TRIAL_DAYS after sign-up.</summary>
        static DateTime TrialEnd(XElement oAccount)
        {
            return DateTime.FromFileTimeUtc((long)oAccount.Element("Created")).AddDays(TRIAL_DAYS);
        }

        XElement Load(string sEmail)
        {
            if (string.IsNullOrEmpty(sEmail))
                return null;
            string sPath = AccountPath(sEmail);
            return File.Exists(sPath) ? XElement.Load(sPath) : null;
        }

        void Save(XElement oAccount)
        {
            oAccount.Save(AccountPath((string)oAccount.Element("Email")));
        }

        static string Hash(string sPassword)
        {
            using (SHA256 oSha = SHA256.Create())
                return Convert.ToBase64String(oSha.ComputeHash(Encoding.UTF8.GetBytes(sPassword ?? "")));
        }

        static long UsedSpace()
        {
            return StoreFolder != null && Directory.Exists(StoreFolder)
                ? new DirectoryInfo(StoreFolder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
        }

        static IEnumerable<XElement> ActiveMachines(XElement oAccount)
        {
            return oAccount.Element("Machines").Elements("Machine").Where(m => (string)m.Attribute("Archived") != "1");
        }

        static XElement FindMachine(XElement oAccount, string sGUID)
        {
            return oAccount.Element("Machines").Elements("Machine").FirstOrDefault(m => string.Equals((string)m.Attribute("GUID"), sGUID, StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        /// <summary>The answer to one action, or null for an action the server does not know.</summary>
        public string Answer(string sAction, Dictionary<string, string> oFields)
        {
            lock (m_oLock)
            {
                switch (sAction)
                {
                    case "GetServerURL": return GetServerURL(oFields);
                    case "Signup": return Signup(oFields);
                    case "ListMachines": return SignIn(oFields, ListMachines);
                    case "Activate": return SignIn(oFields, Activate);
                    case "ActivateWithToken": return Reply(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_TOKEN);
                    case "ResendAuthenticationEmail":
                        return Reply(Load(Field(oFields, "Email")) == null ? DalvoniaErrorCodes.Invalid_Username : DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
                    // An ended trial leaves the computer activated: the client goes on to the flags, which are refused.
                    case "GetActivationState":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS), true);
                    case "ResetHashFlag":
                    case "ResetLogFlags":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS));
                    case "GetUserFlags": return ForMachine(oFields, UserFlags);
                    case "GetUserMachinesInfo": return ForMachine(oFields, UserInfo);
                    case "GetPolicy": return ForMachine(oFields, SendPolicy);
                    case "GetDeletedFiles":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, new XElement("Files")));
                    case "GetHashURL":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, new XElement("DownloadLink", "")));
                    case "GetRemoteRestoreParams":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS));
                    case "ArchiveMachine": return ForMachine(oFields, Archive);
                    case "SetEncryptionPassword":
                        return ForMachine(oFields, (a, m) => { m.SetAttributeValue("EncryptionHash", Field(oFields, "HashedEncryptionPassword")); Save(a); return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS); });
                    case "UpdateMachineFlags": return ForMachine(oFields, (a, m) => UpdateMachineFlags(a, m, oFields));
                    case "ChangeEmail": return ForMachine(oFields, (a, m) => ChangeEmail(a, oFields));
                    case "UploadLogs": return ForMachine(oFields, (a, m) => UploadLogs(a, m, oFields));
                    case "BackupStatusReport": return ForMachine(oFields, (a, m) => StatusReport(a, m, oFields));
                    case "UpdatePassword": return UpdatePassword(oFields);
                    // Licences and paid features: a trial that is not paid holds none.
                    case "ActivateSQLMachine":
                    case "RegisterStorageDevice":
                        return ForMachine(oFields, (a, m) => Reply(DalvoniaErrorCodes.ERROR_SUBSCRIPTION));
                    default:
                        return null;
                }
            }
        }

        #region Sign-up and sign-in
        string GetServerURL(Dictionary<string, string> oFields)
        {
            if (Field(oFields, "Token").Length > 0)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_TOKEN);
            string sEmail = Field(oFields, "Email");
            if (sEmail.Length > 0 && Load(sEmail) == null)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS,
                new XElement("Region", new XElement("ServerURL", m_sServerURL), new XElement("SourcID", "0")));
        }

        string Signup(Dictionary<string, string> oFields)
        {
            string sEmail = Field(oFields, "Email").Trim();
            int nAt = sEmail.IndexOf('@');
            if (nAt <= 0 || nAt == sEmail.Length - 1 || sEmail.Any(char.IsWhiteSpace))
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL);
            if (Field(oFields, "Password").Length == 0)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION);
            if (Load(sEmail) != null)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX);
            XElement oAccount = new XElement("Account",
                new XElement("Email", sEmail),
                new XElement("PasswordHash", Hash(Field(oFields, "Password"))),
                new XElement("Name", Field(oFields, "Name")),
                new XElement("UserID", Math.Abs(sEmail.ToLowerInvariant().GetHashCode())),
                new XElement("Created", DateTime.UtcNow.ToFileTimeUtc()),
                new XElement("Machines"));
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        /// <summary>The sign-in of the activation screens: an unknown account and a wrong password get the codes those screens show.</summary>
        string SignIn(Dictionary<string, string> oFields, Func<XElement, Dictionary<string, string>, string> fAction)
        {
            if (Field(oFields, "Token").Length > 0)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_TOKEN);
            XElement oAccount = Load(Field(oFields, "Email"));
            if (oAccount == null)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND);
            if ((string)oAccount.Element("PasswordHash") != Hash(Field(oFields, "Password")))
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION);
            if (DateTime.UtcNow >= TrialEnd(oAccount))
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_EXPIRED);
            return fAction(oAccount, oFields);
        }

        XElement Plan()
        {
            return new XElement("Plan",
                new XElement("Type", 0),
                new XElement("SubFreq", 0),
                new XElement("IsPremium", 0),
                new XElement("Capacity", TRIAL_CAPACITY),
                new XElement("ColdCapacity", 0),
                new XElement("MaximumFileSize", TRIAL_CAPACITY),
                new XElement("Mobiles", 0),
                new XElement("IsStorageDevicesLimited", "False"));
        }

        XElement MachineNode(XElement oMachine)
        {
            return new XElement("Machine",
                new XElement("GUID", (string)oMachine.Attribute("GUID")),
                new XElement("Name", (string)oMachine.Attribute("Name")),
                new XElement("DataURL", DataURL((string)oMachine.Attribute("GUID"))),
                new XElement("Capacity", TRIAL_CAPACITY),
                new XElement("UsedSpace", UsedSpace()),
                new XElement("ColdCapacity", 0),
                new XElement("ColdUsedSpace", 0),
                new XElement("Flags", (string)oMachine.Attribute("Flags") ?? "0"),
                new XElement("LastActivity", (string)oMachine.Attribute("LastActivity")));
        }

        /// <summary>
        /// Where the computer's backup keeps its settings, as the client imports them to continue that
        /// backup: a zip, data/&lt;GUID&gt;.zip of the accounts folder, as a file URL. No computer sends its
        /// settings here, so the archive is made empty and the import takes the computer's id alone.
        /// </summary>
        string DataURL(string sGUID)
        {
            string sArchive = Path.Combine(m_sFolder, "data", sGUID + ".zip");
            if (!File.Exists(sArchive))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sArchive));
                ZipFile.Open(sArchive, ZipArchiveMode.Create).Dispose();
            }
            return new Uri(Path.GetFullPath(sArchive)).AbsoluteUri;
        }

        string ListMachines(XElement oAccount, Dictionary<string, string> oFields)
        {
            List<XElement> oMachines = ActiveMachines(oAccount).ToList();
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, new XElement("root",
                Plan(),
                new XElement("Account",
                    new XElement("UsedComputers", oMachines.Count),
                    new XElement("ComputersCapacity", TRIAL_COMPUTERS)),
                new XElement("Machines", oMachines.Select(MachineNode))));
        }

        string Activate(XElement oAccount, Dictionary<string, string> oFields)
        {
            if (ActiveMachines(oAccount).Count() >= TRIAL_COMPUTERS)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS);
            string sGUID = Guid.NewGuid().ToString();
            oAccount.Element("Machines").Add(new XElement("Machine",
                new XAttribute("GUID", sGUID),
                new XAttribute("Name", Field(oFields, "MachineName")),
                new XAttribute("Flags", 0),
                new XAttribute("LastActivity", DateTime.UtcNow.ToFileTimeUtc())));
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, new XElement("Machine", new XElement("GUID", sGUID)), Plan(),
                new XElement("User", new XElement("AllowCustomEncryption", "True")));
        }
        #endregion

        #region Requests of an activated computer
        /// <summary>
        /// The requests made with the saved credentials of a computer: refused as invalid user name or password,
        /// as a deleted or archived computer, or (unless bAfterTrial) as an account whose trial has ended.
        /// </summary>
        string ForMachine(Dictionary<string, string> oFields, Func<XElement, XElement, string> fAction, bool bAfterTrial = false)
        {
            XElement oAccount = Load(Field(oFields, "Email"));
            if (oAccount == null)
                return Reply(DalvoniaErrorCodes.Invalid_Username);
            if ((string)oAccount.Element("PasswordHash") != Hash(Field(oFields, "Password")))
                return Reply(DalvoniaErrorCodes.Invalid_Password);
            XElement oMachine = FindMachine(oAccount, Field(oFields, "MachineGUID"));
            if (oMachine == null)
                return Reply(DalvoniaErrorCodes.Machine_DELETED);
            if ((string)oMachine.Attribute("Archived") == "1")
                return Reply(DalvoniaErrorCodes.Machine_ARCHIVED);
            if (!bAfterTrial && DateTime.UtcNow >= TrialEnd(oAccount))
                return Reply(DalvoniaErrorCodes.ONLINEHANDLER_ACCOUNT_EXPIRED);
            return fAction(oAccount, oMachine);
        }

        string Archive(XElement oAccount, XElement oMachine)
        {
            oMachine.SetAttributeValue("Archived", "1");
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        /// <summary>The user flags: the policy changed (IsPolicyUpdated, 1) when its file was written after the computer last fetched it.</summary>
        string UserFlags(XElement oAccount, XElement oMachine)
        {
            string sPolicy = PolicyPath(oAccount);
            bool bPolicyUpdated = File.Exists(sPolicy) && File.GetLastWriteTimeUtc(sPolicy).Ticks.ToString() != (string)oMachine.Attribute("PolicyFetched");
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS,
                new XElement("Flags", bPolicyUpdated ? 1 : 0),
                new XElement("BuildNumber", "0"),
                new XElement("URL", ""),
                new XElement("IsCapacityAlmostFull", "False"),
                new XElement("IsColdCapacityAlmostFull", "False"),
                new XElement("IsPasscodeRemoved", "False"),
                new XElement("NotifyWithNotification", "True"));
        }

        /// <summary>Sends the account's policy file (the computer records which one it has), or DataNotFound when the account has none.</summary>
        string SendPolicy(XElement oAccount, XElement oMachine)
        {
            string sPolicy = PolicyPath(oAccount);
            if (!File.Exists(sPolicy))
                return Reply(DalvoniaErrorCodes.DataNotFound);
            oMachine.SetAttributeValue("PolicyFetched", File.GetLastWriteTimeUtc(sPolicy).Ticks);
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, XElement.Load(sPolicy));
        }

        string UserInfo(XElement oAccount, XElement oMachine)
        {
            long nTrialEnd = TrialEnd(oAccount).ToFileTimeUtc();
            string sPolicy = PolicyPath(oAccount);
            long nUsed = UsedSpace();
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS, new XElement("root",
                new XElement("User",
                    new XElement("UserID", (string)oAccount.Element("UserID")),
                    new XElement("IsAdmin", "True"),
                    new XElement("PolicyID", File.Exists(sPolicy) ? (string)XElement.Load(sPolicy).Attribute("ID") : "0"),
                    new XElement("Capacity", TRIAL_CAPACITY),
                    new XElement("UsedSpace", nUsed),
                    new XElement("ColdCapacity", 0),
                    new XElement("ColdUsedSpace", 0),
                    new XElement("AllowCustomEncryption", "True"),
                    new XElement("AllowNonLocalDrives", "True")),
                new XElement("Account",
                    new XElement("UsedSpace", nUsed),
                    new XElement("ColdUsedSpace", 0),
                    new XElement("HotBonusSpace", 0),
                    new XElement("ColdBonusSpace", 0),
                    new XElement("AccountFlags", 0),
                    new XElement("ServerPageName", m_sServerURL),
                    new XElement("RegEndDate", nTrialEnd),
                    new XElement("IsADFSAccount", "False"),
                    new XElement("SQL", 0),
                    new XElement("OCR", 0),
                    new XElement("HasStorageDevices", "False"),
                    new XElement("NumberOfAllowedStorageDevices", 0),
                    new XElement("EnableForceCap", "False"),
                    new XElement("UpgradeLink", "")),
                Plan(),
                new XElement("Machines", MachineNode(oMachine))));
        }

        string UpdateMachineFlags(XElement oAccount, XElement oMachine, Dictionary<string, string> oFields)
        {
            long nBit, nFlags;
            if (!long.TryParse(Field(oFields, "FlagNumber"), out nBit))
                return Reply(DalvoniaErrorCodes.ONLINEHANDLER_INVALID_FIELD_TYPE);
            long.TryParse((string)oMachine.Attribute("Flags"), out nFlags);
            nFlags = Field(oFields, "IsSet") == "1" ? nFlags | nBit : nFlags & ~nBit;
            oMachine.SetAttributeValue("Flags", nFlags);
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        string ChangeEmail(XElement oAccount, Dictionary<string, string> oFields)
        {
            string sNewEmail = Field(oFields, "NewEmail").Trim();
            if (sNewEmail.IndexOf('@') <= 0)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL);
            if (Load(sNewEmail) != null)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX);
            File.Delete(AccountPath((string)oAccount.Element("Email")));
            oAccount.SetElementValue("Email", sNewEmail);
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        /// <summary>Keeps a status report of the computer's backup (the fields the client sends), under the computer's Reports.</summary>
        string StatusReport(XElement oAccount, XElement oMachine, Dictionary<string, string> oFields)
        {
            XElement oReports = oMachine.Element("Reports");
            if (oReports == null)
                oMachine.Add(oReports = new XElement("Reports"));
            oReports.Add(new XElement("Report", oFields.Where(f => f.Key.StartsWith("Report") || f.Key.StartsWith("Pending") || f.Key.StartsWith("Job") || f.Key.StartsWith("Total"))
                .Select(f => new XAttribute(f.Key, f.Value))));
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        /// <summary>
        /// The computer sends the account password again (its password was changed elsewhere): an active
        /// computer of the account has the password it sends saved as the account's.
        /// </summary>
        string UpdatePassword(Dictionary<string, string> oFields)
        {
            XElement oAccount = Load(Field(oFields, "Email"));
            if (oAccount == null)
                return Reply(DalvoniaErrorCodes.Invalid_Username);
            XElement oMachine = FindMachine(oAccount, Field(oFields, "MachineGUID"));
            if (oMachine == null)
                return Reply(DalvoniaErrorCodes.Machine_DELETED);
            if ((string)oMachine.Attribute("Archived") == "1")
                return Reply(DalvoniaErrorCodes.Machine_ARCHIVED);
            if (Field(oFields, "Password").Length == 0)
                return Reply(DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION);
            oAccount.SetElementValue("PasswordHash", Hash(Field(oFields, "Password")));
            Save(oAccount);
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }

        /// <summary>Keeps the log files a computer sends, under logs/&lt;machine GUID&gt;/ of the accounts folder.</summary>
        string UploadLogs(XElement oAccount, XElement oMachine, Dictionary<string, string> oFields)
        {
            string sFolder = Path.Combine(m_sFolder, "logs", (string)oMachine.Attribute("GUID"));
            Directory.CreateDirectory(sFolder);
            string sName = Path.GetFileName(Field(oFields, "FileName"));
            if (sName.Length == 0)
                return Reply(DalvoniaErrorCodes.ONLINEHANDLER_INVALID_FIELD_TYPE);
            File.WriteAllBytes(Path.Combine(sFolder, sName), Convert.FromBase64String(Field(oFields, "Content")));
            return Reply(DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS);
        }
        #endregion
    }
}
