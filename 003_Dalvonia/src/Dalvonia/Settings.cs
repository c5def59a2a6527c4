using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using Platforms;

namespace Dalvonia
{
    /// <summary>
    /// The program's settings, one instance per process (<see cref="GetInstance"/>).
    /// The features file (Res/Features.xml beside the program) gives the fixed values that
    /// <see cref="GetValue(string, SettingsType)"/> reads by "Section:Name". What the program
    /// changes is kept as XML in the data folder: config.xml (<see cref="_Configurations"/>),
    /// state.xml, errors.xml, ces.xml and the encrypted userinfo.dat (<see cref="_OnlineSettings"/>).
    /// The data folder is CommonApplicationData/Company/Product unless the environment variable
    /// DALVONIA_DATA_FOLDER_PATH or the feature AppConfig:DataFolder names another.
    /// </summary>
    public partial class Settings
    {
        public const string DATA_FOLDER_ENV = "DALVONIA_DATA_FOLDER_PATH";
        public const string FEATURES_FILE = "Res/Features.xml";

        static Settings s_oInstance;
        static readonly object s_oInstanceLock = new object();
        /// <summary>Held while the machine info file is read or written.</summary>
        public static readonly object _machineInfoLock = new object();
        /// <summary>Held while a stored part is read or written: several threads save them.</summary>
        static readonly object s_oFileLock = new object();

        readonly Dictionary<string, string> m_oFeatures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        StateData m_oState = new StateData();

        public Configurations _Configurations = new Configurations();
        public OnlineSettings _OnlineSettings = new OnlineSettings();
        public DalvoniaPaths _DalvoniaPaths = new DalvoniaPaths();
        public BrandingVars _brandingVars = new BrandingVars();
        public DalvoniaErrors _DalvoniaErrors = new DalvoniaErrors();
        public DalvoniaCESConfig _DalvoniaCESConfig = new DalvoniaCESConfig();
        public KittingVars _kittingVars = new KittingVars();
        public string SysTrayAppWindowName = string.Empty;

        #region Instance
        private Settings()
        {
        }

        public static Settings GetInstance()
        {
            if (s_oInstance == null)
            {
                lock (s_oInstanceLock)
                {
                    if (s_oInstance == null)
                        s_oInstance = CreateNewInstance();
                }
            }
            return s_oInstance;
        }

        /// <summary>A separate instance loaded from disk, not the shared one.</summary>
        public static Settings CreateNewInstance()
        {
            Settings oSettings = new Settings();
            oSettings.LoadFeaturesXML();
            oSettings.LoadConfigXML();
            // The cache paths follow the cache folder of the config just read.
            oSettings.UpdatePaths();
            oSettings.LoadState();
            oSettings.LoadErrorsXML();
            oSettings.LoadCESSettings();
            oSettings.LoadUserInfo();
            return oSettings;
        }
        #endregion

        #region Features
        /// <summary>
        /// Reads the features file beside the program into the value table and the branding, then
        /// sets the paths (<see cref="UpdatePaths"/>).
        /// </summary>
        public void LoadFeaturesXML()
        {
            m_oFeatures.Clear();
            ReadSections(Path.Combine(Platform.GetExecutableDir(), FEATURES_FILE));

            _brandingVars.IsBranded = FeatureBool("Branding:IsBranded", false);
            _brandingVars.CompanyName = FeatureString("Branding:CompanyName", COMPANY_NAME_GENERIC);
            _brandingVars.ProductName = FeatureString("AppConfig:ProductName", PRODUCT_NAME_GENERIC);
            _brandingVars.ProductExeName = FeatureString("Branding:ProductExeName", _brandingVars.ProductName + ".exe");
            _brandingVars.RestoreExeName = FeatureString("Branding:RestoreExeName", _brandingVars.ProductName + "Restore.exe");
            _brandingVars.ShowSignupButton = FeatureBool("Branding:ShowSignupButton", true);
            BrandingVars.BrandType eBrand;
            if (Enum.TryParse(FeatureString("Branding:BrandType", string.Empty), out eBrand))
                _brandingVars.brandType = eBrand;
            _kittingVars.EnableStatus = FeatureBool("Kitting:EnableStatus", false);
            _kittingVars.StatusFilePath = FeatureString("Kitting:StatusFilePath", string.Empty);

            UpdatePaths();
        }

        /// <summary>
        /// Reads the online set-up file of the data folder (written at deployment), whose values
        /// stand over the features file. False when there is none.
        /// </summary>
        public bool LoadOnlineSetupXML()
        {
            string sPath = _DalvoniaPaths.DataFolderPath + "OnlineSetup.xml";
            if (!File.Exists(sPath))
                return false;
            ReadSections(sPath);
            return true;
        }

        void ReadSections(string sPath)
        {
            if (!File.Exists(sPath))
                return;
            XmlDocument oDoc = new XmlDocument();
            oDoc.Load(sPath);
            foreach (XmlNode oSection in oDoc.DocumentElement.ChildNodes)
            {
                if (oSection.NodeType != XmlNodeType.Element)
                    continue;
                foreach (XmlNode oValue in oSection.ChildNodes)
                {
                    if (oValue.NodeType == XmlNodeType.Element)
                        m_oFeatures[oSection.Name + ":" + oValue.Name] = oValue.InnerText;
                }
            }
        }

        /// <summary>The value of "Section:Name" from the features, or null when it has none.</summary>
        public string GetValue(string sKey, SettingsType eType = SettingsType.Default)
        {
            string sValue;
            return m_oFeatures.TryGetValue(sKey, out sValue) ? sValue : null;
        }

        string FeatureString(string sKey, string sDefault)
        {
            string sValue = GetValue(sKey);
            return string.IsNullOrEmpty(sValue) ? sDefault : sValue;
        }

        bool FeatureBool(string sKey, bool bDefault)
        {
            string sValue = GetValue(sKey);
            if (string.IsNullOrEmpty(sValue))
                return bDefault;
            return sValue == "1" || string.Equals(sValue, "true", StringComparison.OrdinalIgnoreCase);
        }

        long FeatureLong(string sKey, long lDefault)
        {
            long lValue;
            return long.TryParse(GetValue(sKey), out lValue) ? lValue : lDefault;
        }
        #endregion

        #region Paths
        /// <summary>
        /// Sets every path: the program folder from the executable, the rest under the data folder.
        /// Creates the data, job, logs and status reports folders and the auto-exclude rules.
        /// </summary>
        public void UpdatePaths()
        {
            DalvoniaPaths p = _DalvoniaPaths;
            p.RootDirectory = PathHelper.AddBS(Platform.GetExecutableDir());

            string sData = Environment.GetEnvironmentVariable(DATA_FOLDER_ENV);
            if (string.IsNullOrEmpty(sData))
                sData = GetValue("AppConfig:DataFolder");
            if (string.IsNullOrEmpty(sData))
                sData = Path.Combine(Platform.GetSpecialFolderPath(Environment.SpecialFolder.CommonApplicationData), COMPANY_NAME_GENERIC, PRODUCT_NAME_GENERIC);
            string d = PathHelper.AddBS(sData);

            p.DataFolderPath = d;
            p.JobFolder = PathHelper.AddBS(d + "Job");
            p.LogsFolder = PathHelper.AddBS(d + "Logs");
            p.ConfigPath = d + "config.xml";
            p.StatePath = d + "state.xml";
            p.ErrorsPath = d + "errors.xml";
            p.CESConfigPath = d + "ces.xml";
            p.UserInfoPath = d + "userinfo.dat";
            p.MachineInfoPath = d + "MachineInfo.xml";
            p.PolicyXMLPath = d + "Policy.xml";
            p.FiltersPath = d + "Filters.xml";
            p.AutoExcludeXMLPath = d + "AutoExclude.xml";
            p.AutoExcludeXMLPathEx = d + "AutoExcludeEx.xml";
            p.DataXMLPath = d + "Data.xml";
            p.DataSelectionPath = d + "DataSelection.xml";
            p.DataSelectionFreePath = d + "DataSelectionFree.xml";
            p.DBPath = p.JobFolder + "Backup.db";
            p.HybridConfigFile = d + "HybridConfig.xml";
            p.HybridDBPath = p.JobFolder + "Hybrid.db";
            p.HybridFiltersPath = d + "HybridFilters.xml";
            p.HybridPasswordProtectionFile = d + "HybridProtection.dat";
            p.SQLBackupDBPath = p.JobFolder + "SQLBackup.db";
            p.PendingSQLBackupDBPath = p.JobFolder + "PendingSQLBackup.db";
            p.SQLJobSettingsPath = d + "SQLJobSettings.xml";
            p.SQLServerAuthenticationXmlPath = d + "SQLServerAuthentication.dat";
            p.BackupStatusReportsPath = PathHelper.AddBS(d + "StatusReports") + "_bkrep.xml";
            p.PauseStateFile = d + "Pause.state";
            p.TempCredentialsPath = d + "TempCredentials.dat";
            p.CSRestoreJobPath = PathHelper.AddBS(d + "RestoreJobs");
            p.SyncedFolderPath = PathHelper.AddBS(d + "Synced");
            p.SyncedExecPath = p.RootDirectory + "DalvoniaSync.exe";
            p.DalvoniaLauncherPath = p.RootDirectory + "DalvoniaLauncher.exe";

            string sCache = string.IsNullOrEmpty(_Configurations.CacheFolder) ? d + "Cache" : _Configurations.CacheFolder;
            // One folder for each cache under the cache folder, by the names CopyCache moves them to.
            string c = PathHelper.AddBS(sCache);
            p.BackupCacheDirectory = PathHelper.AddBS(c + "BackupCache");
            p.SQLBackupCacheDirectory = PathHelper.AddBS(p.BackupCacheDirectory + "SQL");
            p.OnlineTempPath = PathHelper.AddBS(c + "OnlineTemp");
            p.CESSignTemp = PathHelper.AddBS(c + "CSESignTemp");
            p.CESTempFolder = PathHelper.AddBS(c + "CSETemp");
            p.DeDupTempFolderPath = PathHelper.AddBS(c + "DeDupTemp");
            p.FoldersTempFolderPath = PathHelper.AddBS(c + "FoldersCache");
            p.RAWImagesCach = PathHelper.AddBS(c + "RAWTemp");
            p.RSyncTempFolder = PathHelper.AddBS(c + "SigSync");
            p.ThumbsCacheFolderPath = PathHelper.AddBS(c + "ThumbsCache");
            p.VSSCache = PathHelper.AddBS(c + "VSSCache");
            p.xDeltaTempFolder = PathHelper.AddBS(c + "XDTemp");

            try
            {
                Directory.CreateDirectory(p.DataFolderPath);
                Directory.CreateDirectory(p.JobFolder);
                Directory.CreateDirectory(p.LogsFolder);
                Directory.CreateDirectory(Path.GetDirectoryName(p.BackupStatusReportsPath));
                // A new data folder gets the default auto-exclude rules, as Preferences' Reset copies them.
                if (!File.Exists(p.AutoExcludeXMLPath) && File.Exists(p.RootDirectory + "AutoExclude.xml"))
                    File.Copy(p.RootDirectory + "AutoExclude.xml", p.AutoExcludeXMLPath);
            }
            catch (Exception)
            {
                // A data folder that cannot be made shows later, at the first write.
            }
        }

        public static string GetExitConfigPath()
        {
            return GetInstance()._DalvoniaPaths.DataFolderPath + "exit.xml";
        }

        public string GetServerRunFile()
        {
            return _DalvoniaPaths.DataFolderPath + "ServerRun.dat";
        }

        public string GetServerActivationLockPath()
        {
            return _DalvoniaPaths.DataFolderPath + "ServerActivation.lock";
        }

        /// <summary>The link-id file read by <see cref="LinkBuilder.LoadLinkIdsFromFile"/>.</summary>
        public string GetBrandOptionsPath()
        {
            return _DalvoniaPaths.RootDirectory + "Res/BrandOptions.xml";
        }
        #endregion

        #region Load and save
        /// <summary>
        /// Reads config.xml (or the given file); with the flags set it also reloads the features,
        /// the paths and the user info. A missing file leaves the defaults.
        /// </summary>
        public void LoadConfigXML(string sConfigPath = null, bool bReloadFeatures = false, bool bUpdatePaths = false, bool bLoadUserInfo = false)
        {
            if (bReloadFeatures)
                LoadFeaturesXML();
            _Configurations = ReadXml(sConfigPath ?? _DalvoniaPaths.ConfigPath, _Configurations);
            if (bUpdatePaths)
                UpdatePaths();
            if (bLoadUserInfo)
                LoadUserInfo();
        }

        /// <summary>
        /// Reads every stored setting again (features, paths, config, state and, unless told
        /// not to, the account) before the backup restarts, and points the program log at the
        /// given file of the logs folder, on or off as the config says. 0 when done, -1 when a
        /// file could not be read.
        /// </summary>
        public int nLoadGlobalSettings(string sLogFileName, bool bReloadUserInfo = true)
        {
            try
            {
                LoadFeaturesXML();
                LoadConfigXML();
                UpdatePaths();
                LoadState();
                if (bReloadUserInfo)
                    LoadUserInfo();
                CoreStaticMembers.SetLogFile(Path.Combine(_DalvoniaPaths.LogsFolder, sLogFileName), _Configurations.EnableLog);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public void SaveConfig()
        {
            WriteXml(_DalvoniaPaths.ConfigPath, _Configurations);
        }

        public void LoadState()
        {
            m_oState = ReadXml(_DalvoniaPaths.StatePath, m_oState);
        }

        public ActivationState _State
        {
            get { return m_oState.State; }
            set { m_oState.State = value; }
        }

        /// <summary>Sets the activation state and writes it; false when it could not be written.</summary>
        public bool SetState(ActivationState eState)
        {
            m_oState.State = eState;
            try
            {
                WriteXml(_DalvoniaPaths.StatePath, m_oState);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsCSHashesFixed()
        {
            return m_oState.CSHashesFixed;
        }

        public void MarkCSFixCompletion()
        {
            m_oState.CSHashesFixed = true;
            WriteXml(_DalvoniaPaths.StatePath, m_oState);
        }

        public void LoadErrorsXML()
        {
            _DalvoniaErrors = ReadXml(_DalvoniaPaths.ErrorsPath, _DalvoniaErrors);
        }

        public void SaveDalvoniaErrors()
        {
            WriteXml(_DalvoniaPaths.ErrorsPath, _DalvoniaErrors);
        }

        public void LoadCESSettings()
        {
            _DalvoniaCESConfig = ReadXml(_DalvoniaPaths.CESConfigPath, _DalvoniaCESConfig);
        }

        /// <summary>Reads the account details saved by <see cref="SaveUserInfo"/> (encrypted: they hold the password).</summary>
        public void LoadUserInfo()
        {
            string sXml = null;
            if (File.Exists(_DalvoniaPaths.UserInfoPath) && LoadSecureFile(_DalvoniaPaths.UserInfoPath, _MK, ref sXml))
                _OnlineSettings = FromXml<OnlineSettings>(sXml);
        }

        public void SaveUserInfo()
        {
            SaveSecureFile(_DalvoniaPaths.UserInfoPath, _MK, ToXml(_OnlineSettings));
        }

        /// <summary>
        /// Puts the account and computer credentials into this settings object, for the online
        /// requests made with it. False when the e-mail, password or machine GUID is missing.
        /// </summary>
        public bool LoadOnlineSettings(string sEmail, string sPassword, string sMachineGUID, string sMachineName, string sSystemAccount, string sEncryptionPassword, string sEmail3 = "")
        {
            _OnlineSettings.Email = sEmail ?? string.Empty;
            _OnlineSettings.Password = sPassword ?? string.Empty;
            _OnlineSettings.MachineGUID = sMachineGUID ?? string.Empty;
            _OnlineSettings.MachineName = sMachineName ?? string.Empty;
            _OnlineSettings.SystemAccount = sSystemAccount ?? string.Empty;
            _OnlineSettings.EncryptionPassword = sEncryptionPassword ?? string.Empty;
            _OnlineSettings.Email3 = sEmail3 ?? string.Empty;
            return !string.IsNullOrEmpty(_OnlineSettings.Email) && !string.IsNullOrEmpty(_OnlineSettings.Password)
                && !string.IsNullOrEmpty(_OnlineSettings.MachineGUID);
        }

        /// <summary>
        /// Writes the user name and password that guard the local (hybrid) copy, or deletes the
        /// file when the protection is off.
        /// </summary>
        public void SaveHybridPasswordProtectionFile()
        {
            string sPath = _DalvoniaPaths.HybridPasswordProtectionFile;
            if (!_Configurations.EnabledHybridPasswordProtection)
            {
                if (File.Exists(sPath))
                    File.Delete(sPath);
                return;
            }
            XmlDocument oDoc = new XmlDocument();
            XmlElement oRoot = oDoc.CreateElement("HybridProtection");
            oDoc.AppendChild(oRoot);
            oRoot.AppendChild(oDoc.CreateElement("UserName")).InnerText = _Configurations.HybridPasswordProtectionUserName;
            oRoot.AppendChild(oDoc.CreateElement("Password")).InnerText = _Configurations.HybridPasswordProtectionPassword;
            SaveSecureFile(sPath, _MK, oDoc.OuterXml);
        }

        static T ReadXml<T>(string sPath, T oDefault) where T : class
        {
            lock (s_oFileLock)
            {
                if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
                    return oDefault;
                return FromXml<T>(File.ReadAllText(sPath, Encoding.UTF8));
            }
        }

        static void WriteXml<T>(string sPath, T oValue)
        {
            string sDir = Path.GetDirectoryName(sPath);
            if (!string.IsNullOrEmpty(sDir))
                Directory.CreateDirectory(sDir);
            lock (s_oFileLock)
                File.WriteAllText(sPath, ToXml(oValue), Encoding.UTF8);
        }

        /// <summary>
        /// The stored parts as XML. The account holds dictionaries, which only the data-contract
        /// serializer writes; the others use the XML serializer, which keeps the defaults of
        /// fields an older file lacks.
        /// </summary>
        static string ToXml<T>(T oValue)
        {
            StringBuilder oText = new StringBuilder();
            using (XmlWriter oWriter = XmlWriter.Create(oText, new XmlWriterSettings { Indent = true }))
            {
                if (typeof(T) == typeof(OnlineSettings))
                    new DataContractSerializer(typeof(T)).WriteObject(oWriter, oValue);
                else
                    new XmlSerializer(typeof(T)).Serialize(oWriter, oValue);
            }
            return oText.ToString();
        }

        static T FromXml<T>(string sXml)
        {
            using (XmlReader oReader = XmlReader.Create(new StringReader(sXml)))
            {
                if (typeof(T) == typeof(OnlineSettings))
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(oReader);
                return (T)new XmlSerializer(typeof(T)).Deserialize(oReader);
            }
        }

        /// <summary>Saves the document, making its folder first.</summary>
        public static void SaveXml(XmlDocument oDoc, string sPath)
        {
            string sDir = Path.GetDirectoryName(sPath);
            if (!string.IsNullOrEmpty(sDir))
                Directory.CreateDirectory(sDir);
            oDoc.Save(sPath);
        }

        /// <summary>
        /// The text as an XPath string literal: in quotes that it does not hold, or as concat()
        /// of parts when it holds both kinds.
        /// </summary>
        public static string XPathLiteral(string sValue)
        {
            if (!sValue.Contains("'"))
                return "'" + sValue + "'";
            if (!sValue.Contains("\""))
                return "\"" + sValue + "\"";
            return "concat('" + sValue.Replace("'", "', \"'\", '") + "')";
        }
        #endregion

        #region Secure files
        /// <summary>Key of the machine's own files (user info, SQL credentials).</summary>
        public string _MK
        {
            get { return "MK|" + Environment.MachineName; }
        }

        /// <summary>Key of downloaded key files.</summary>
        public string _DK
        {
            get { return "DK|" + Environment.MachineName; }
        }

        /// <summary>Key of the server activation lock.</summary>
        public string _SK
        {
            get { return "SK|" + Environment.MachineName; }
        }

        /// <summary>
        /// Writes the text encrypted (AES, key from the key text, a new IV in front). A given
        /// owner account name is only recorded in the log of the caller; the file is written as the
        /// current user.
        /// </summary>
        public static void SaveSecureFile(string sPath, string sKey, string sContent, string sOwner = null)
        {
            byte[] aPlain = Encoding.UTF8.GetBytes(sContent ?? string.Empty);
            using (Aes oAes = Aes.Create())
            {
                oAes.Key = DeriveKey(sKey);
                oAes.GenerateIV();
                using (ICryptoTransform oEnc = oAes.CreateEncryptor())
                {
                    byte[] aCipher = oEnc.TransformFinalBlock(aPlain, 0, aPlain.Length);
                    byte[] aAll = new byte[oAes.IV.Length + aCipher.Length];
                    Buffer.BlockCopy(oAes.IV, 0, aAll, 0, oAes.IV.Length);
                    Buffer.BlockCopy(aCipher, 0, aAll, oAes.IV.Length, aCipher.Length);
                    string sDir = Path.GetDirectoryName(sPath);
                    if (!string.IsNullOrEmpty(sDir))
                        Directory.CreateDirectory(sDir);
                    File.WriteAllBytes(sPath, aAll);
                }
            }
        }

        /// <summary>Reads a file written by <see cref="SaveSecureFile"/>; false when it is missing or the key does not fit.</summary>
        public static bool LoadSecureFile(string sPath, string sKey, ref string sContent)
        {
            try
            {
                byte[] aAll = File.ReadAllBytes(sPath);
                using (Aes oAes = Aes.Create())
                {
                    byte[] aIV = new byte[oAes.BlockSize / 8];
                    Buffer.BlockCopy(aAll, 0, aIV, 0, aIV.Length);
                    oAes.Key = DeriveKey(sKey);
                    oAes.IV = aIV;
                    using (ICryptoTransform oDec = oAes.CreateDecryptor())
                        sContent = Encoding.UTF8.GetString(oDec.TransformFinalBlock(aAll, aIV.Length, aAll.Length - aIV.Length));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static byte[] DeriveKey(string sKey)
        {
            using (SHA256 oSha = SHA256.Create())
                return oSha.ComputeHash(Encoding.UTF8.GetBytes(sKey ?? string.Empty));
        }
        #endregion

        #region Names
        public string COMPANY_NAME_GENERIC
        {
            get { return "Zenmevio"; }
        }

        public string PRODUCT_NAME_GENERIC
        {
            get { return "Dalvonia"; }
        }

        public string MainExecName
        {
            get { return _brandingVars.ProductExeName; }
        }

        public string APP_WINDOW_NAME
        {
            get { return FeatureString("AppConfig:AppWindowName", _brandingVars.ProductName + " Tray"); }
        }

        /// <summary>Name of the local (hybrid) copy's folder inside the folder the user picks.</summary>
        public string HybridFolderName
        {
            get { return FeatureString("Hybrid:FolderName", _brandingVars.ProductName + " Hybrid"); }
        }

        /// <summary>Name of the cache folder at a drive's root.</summary>
        public string DalvoniaCacheDirName
        {
            get { return FeatureString("AppConfig:CacheDirName", _brandingVars.ProductName + "Cache"); }
        }

        public string PritaFenExeName
        {
            get { return FeatureString("AppConfig:PritaFenExeName", "PritaFen.exe"); }
        }

        public string QuavaNixAppName
        {
            get { return FeatureString("AppConfig:QuavaNixAppName", "QuavaNix.exe"); }
        }

        public string DalvoniaPWCheckAppName
        {
            get { return FeatureString("AppConfig:PWCheckAppName", "DalvoniaPWCheck.exe"); }
        }
        #endregion

        #region Switches and intervals from the features
        public bool IsServerMode() { return FeatureBool("AppConfig:ServerMode", false); }
        public bool IsSystemBackup() { return FeatureBool("AppConfig:SystemBackup", false); }
        public bool IsServerActCodeOptional() { return FeatureBool("AppConfig:ServerActCodeOptional", false); }
        public bool IsIntelli() { return FeatureBool("AppConfig:Intelligent", false); }
        public bool IsShowColdForIntelli() { return FeatureBool("AppConfig:ShowColdForIntelli", false); }
        public bool IsShowHotForIntelli() { return FeatureBool("AppConfig:ShowHotForIntelli", true); }
        public bool ForceShowColdTab() { return FeatureBool("AppConfig:ForceShowColdTab", false); }
        public bool IsPolar() { return FeatureBool("AppConfig:Polar", false); }
        public bool IsRestful() { return FeatureBool("AppConfig:Restful", true); }
        public bool SyncEnabled() { return FeatureBool("AppConfig:SyncEnabled", false); }
        public bool AllowSocialLogin() { return FeatureBool("AppConfig:AllowSocialLogin", false); }
        public bool AllowRestoreFromDifferentAccount() { return FeatureBool("AppConfig:AllowRestoreFromDifferentAccount", true); }
        public bool IsForceAnimation() { return FeatureBool("Branding:ForceAnimation", false); }

        /// <summary>Branded builds show the maker's web links only when the features allow it.</summary>
        public bool IsShowLinkForBrand()
        {
            return !_brandingVars.IsBranded || FeatureBool("Branding:ShowLinks", false);
        }

        public bool IsAOSBrand()
        {
            return FeatureLong("AppConfig:AppEdition", (long)AppEdition.AOS) == (long)AppEdition.AOS;
        }

        public bool IsSyncInstalled()
        {
            return File.Exists(_DalvoniaPaths.SyncedExecPath);
        }

        /// <summary>The Explorer context menu is off.</summary>
        public bool IsCMDisabled()
        {
            return !_Configurations.EnableContextMenu;
        }

        /// <summary>The backup markers (icon overlays) are off.</summary>
        public bool IsMarkersDisabled()
        {
            return !_Configurations.AllowBackupMarkers;
        }

        public double ForcedLogsSendSpanInMinutes() { return FeatureLong("AppConfig:ForcedLogsSendSpanInMinutes", 24 * 60); }
        public double ForcedLogsKeepSpanInMinutes() { return FeatureLong("AppConfig:ForcedLogsKeepSpanInMinutes", 7 * 24 * 60); }
        public int GetBackupNotConfigNotificationDisplayIntervalDays() { return (int)FeatureLong("AppConfig:BackupNotConfigNotificationDays", 7); }
        public long GetDeploymentEmailCheckInterval() { return FeatureLong("AppConfig:DeploymentEmailCheckInterval", 60 * 60 * 1000); }
        public int LowStorageWarningFrequencyHours { get { return (int)FeatureLong("AppConfig:LowStorageWarningFrequencyHours", 24); } }

        /// <summary>Poll period, in seconds, given to the sync helper.</summary>
        public int Frequency() { return (int)FeatureLong("Sync:Frequency", 60); }

        public string SyncURL() { return FeatureString("Sync:URL", string.Empty); }
        #endregion
    }
}
