namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>
        /// Where the program stands in its set-up and activation. A fresh install is in InitState.
        /// The finished set-up is FullyActivated; the code checks it under several names (the tray
        /// as NEW, the status line as Activated, the data selection as Undefined, the passcode as
        /// REGISTERED ...), which share its value; activation leads to InSetUp until then.
        /// </summary>
        public enum ActivationState
        {
            Unknown = 1,
            InitState = 2,
            InSetUp = 3,
            AdvanceFirstSetup = 4,
            RegisterationModeState = 5,
            RequestSettings = 6,
            PendingSettings = 7,
            PendingPassword = 8,
            ActivationPending = 9,
            AutoActivationAuthenticationRequired = 10,
            FullyActivated = 12,
            Activated = FullyActivated,
            REGISTERED = FullyActivated,
            ACTIVE = FullyActivated,
            ACTIVATED = FullyActivated,
            STATE_ACTIVE = FullyActivated,
            STATE_ACTIVATED = FullyActivated,
            ACTIVATION_ACTIVATED = FullyActivated,
            ActivatedPaid = FullyActivated,
            ACT_STATE_OK = FullyActivated,
            NEW = FullyActivated,
            NONE = FullyActivated,
            Undefined = FullyActivated,
            UploadingSelectedData = 13,
            PendingUploadCompleted = 14,
            ADDING_MORE_FILES = 15,
            Add = 16,
            ReadyTorun = 17,
            Normal = 18,
            LastLin = 19,
            Factory = 20,
            Trial = 21,
            STATE_EXPIRED = 22,
            ExpiredManagedState = 23,
            ManagedState = 24,
            FREEZE = 25,
            Deactivated = 26,
            UNACTIVATED = 27,
            DELETED_NEED_ACTIVATION = 28,
            BACKUP_REMOVED = 29,
            Online_Reset_Needed = 30,
            CBC_NOT_REGISTERD = 31,
            SELFREGDONE = 32,
            DEPLOYREGDONE = 33,
            patchStateFirst = 34,
            TYPE_ANONYMOUS = 35,
            TYPE_PASSWORD = 36,
            TYPE_SPACE = 37,
            TYPE_TOKEN = 38,
            TYPE_USER_DEPENDANT = 39
        }

        /// <summary>
        /// The store a value is asked from. Every store is read from the one features table, by
        /// the "Section:Name" key.
        /// </summary>
        public enum SettingsType
        {
            Default = 0,
            DEFAULT,
            AppConfig,
            APPCONFIG,
            APP_CONFIG,
            enumAppConfig,
            AppSetting_xml,
            STATIC_CONFIGURATION,
            Config,
            Configuration,
            Global,
            GLOB_PATH,
            Features,
            FactorySetting,
            INSTALLATION_SETTINGS,
            Hidden,
            Encrypted,
            WITH_SECURE_ACTION,
            Ini,
            INT,
            Git,
            gui_settings,
            SERVER,
            TYPE_OFFLINE,
            OnlineSetting,
            OnlineSettings,
            Registry,
            CLIENTSYSTEM_REGISTRY,
            StoreAppSettings,
            Mutex,
            Mutexes,
            ETYPE_MONITOR
        }

        /// <summary>Value of "AppConfig:AppEdition".</summary>
        public enum AppEdition
        {
            AOS = 0,
            OBS = 1
        }
    }
}
