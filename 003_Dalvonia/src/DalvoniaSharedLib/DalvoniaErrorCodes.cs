namespace DalvoniaSharedLib
{
    /// <summary>
    /// Result and error codes shared by the GUI, the backup engine and the online requests. Every
    /// spelling the code uses is a member. The spellings of one result share its value: all the
    /// spellings of success are 0 (so a default value and a 0 from a server answer read as
    /// success), and each group below names one error the way the different callers spell it, so
    /// a code raised under one spelling matches every caller. Code_4015 and
    /// DALVONIA_5101_ACC_ABOUT_TO_DELETE carry the numbers their names hold; every other code has
    /// a value of its own, so any two of them can stand in one switch.
    /// </summary>
    public enum DalvoniaErrorCodes
    {
        #region Success
        ERROR_SUCCESS = 0,
        NO_ERROR = 0,
        NoError = 0,
        SUCCESS = 0,
        Success = 0,
        ERR_SUCCESS = 0,
        ERR_NONE = 0,
        NONE = 0,
        RC_NO_ERROR = 0,
        OK_NO_ERROR = 0,
        NO_ERRORS = 0,
        IDS_SUCCESS = 0,
        ZERR_NOERR = 0,
        OPERATION_RESULT_SUCCESS = 0,
        NoOnlineError = 0,
        #endregion

        #region Errors the callers spell several ways

        // Invalid password
        ERROR_INVALID_PSSWRD = 1,
        Invalid_Password = ERROR_INVALID_PSSWRD,
        ONLINEHANDLER_INVALID_PASSOWRD = ERROR_INVALID_PSSWRD,
        IDS_ERR_ONLINE_INVALID_PASSWORD = ERROR_INVALID_PSSWRD,
        OnlineIncorrectPassword = ERROR_INVALID_PSSWRD,
        LOGIN_ERROR_WRONG_PASSWD = ERROR_INVALID_PSSWRD,

        // Invalid user name
        ERROR_INVALID_USRNM = 2,
        Invalid_Username = ERROR_INVALID_USRNM,
        ONLINEHANDLER_INVALID_USERNAME = ERROR_INVALID_USRNM,
        IDS_ERR_ONLINE_INVALID_USERNAME = ERROR_INVALID_USRNM,
        LOGIN_ERROR_USER_INVALID = ERROR_INVALID_USRNM,

        // Account expired
        ERROR_ACCOUNT_EXPIRED = 3,
        ERR_ACCOUNT_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        Account_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        ONLINEHANDLER_ACCOUNT_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        IDS_ERR_ONLINE_ACCOUNT_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        DALVONIA_CMD_ACCOUNT_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        LOGIN_ERROR_ACCOUNT_EXPIRED = ERROR_ACCOUNT_EXPIRED,
        AccountExpiredCts = ERROR_ACCOUNT_EXPIRED,

        // Account suspended
        ERROR_ACCOUNT_SUSPENDED = 4,
        ERR_ACCOUNT_SUSPENDED = ERROR_ACCOUNT_SUSPENDED,
        Account_SUSPENDED = ERROR_ACCOUNT_SUSPENDED,
        IDS_ERR_ONLINE_ACCOUNT_SUSPENDED = ERROR_ACCOUNT_SUSPENDED,
        DALVONIA_CMD_ACCOUNT_SUSPENDED = ERROR_ACCOUNT_SUSPENDED,
        AccountSuspendedCts = ERROR_ACCOUNT_SUSPENDED,

        // User suspended
        ERROR_USER_SUSPENDED = 5,
        User_SUSPENDED = ERROR_USER_SUSPENDED,
        IDS_ERR_ONLINE_USER_SUSPENDED = ERROR_USER_SUSPENDED,
        ActivationState_SuspendedUser = ERROR_USER_SUSPENDED,

        // Computer suspended
        ERROR_MACHINE_SUSPENDED = 6,
        Machine_SUSPENDED = ERROR_MACHINE_SUSPENDED,
        IDS_ERR_ONLINE_USER_MACHINE_SUSPENDED = ERROR_MACHINE_SUSPENDED,
        ActivationState_SuspendedComputer = ERROR_MACHINE_SUSPENDED,

        // User quota exceeded
        ERROR_USER_QUOTA_EXCEEDED = 7,
        User_QUOTA_EXCEEDED = ERROR_USER_QUOTA_EXCEEDED,
        IDS_ERR_ONLINE_USER_QUOTA_EXCEEDED = ERROR_USER_QUOTA_EXCEEDED,

        // Account quota exceeded
        ERROR_ACCOUNT_QUOTA_EXCEEDED = 8,
        Account_QUOTA_EXCEEDED = ERROR_ACCOUNT_QUOTA_EXCEEDED,
        IDS_ERR_ONLINE_ACCOUNT_QUOTA_EXCEEDED = ERROR_ACCOUNT_QUOTA_EXCEEDED,

        // User cold storage quota exceeded
        ERROR_USER_COLD_STORAGE_QUOTA_EXCEED = 9,
        User_COLDSTORAGE_QUOTA_EXCEEDED = ERROR_USER_COLD_STORAGE_QUOTA_EXCEED,

        // E-mail not confirmed
        ERROR_UNCONFIRMED_EMAIL = 10,
        User_NOT_CONFIRMED = ERROR_UNCONFIRMED_EMAIL,
        IDS_ERR_ONLINE_UNCONFIRMED_EMAIL = ERROR_UNCONFIRMED_EMAIL,
        ERR_NOT_VERIFIED_EMAIL = ERROR_UNCONFIRMED_EMAIL,

        // User deleted
        ERROR_USER_DELETED = 11,
        ONLINEHANDLER_USER_DELETED = ERROR_USER_DELETED,
        IDS_ERR_ONLINE_USER_DELETED = ERROR_USER_DELETED,

        // Computer deleted
        ERROR_USER_MACHINE_DELETED = 12,
        Machine_DELETED = ERROR_USER_MACHINE_DELETED,
        ONLINEHANDLER_MACHINE_DELETED = ERROR_USER_MACHINE_DELETED,
        IDS_ERR_ONLINE_MACHINE_DELETED = ERROR_USER_MACHINE_DELETED,

        // User archived
        ERROR_USER_ARCHIVED = 13,
        IDS_ERR_ONLINE_USER_ARCHIVED = ERROR_USER_ARCHIVED,

        // User already exists
        SIGNUP_USER_ALREADY_EXIST = 14,
        ONLINEHANDLER_USERNAME_ALREADY_REGISTERED = SIGNUP_USER_ALREADY_EXIST,
        UserAlreadyExistsCts = SIGNUP_USER_ALREADY_EXIST,
        ERR_DUPLICATE_USERNAME = SIGNUP_USER_ALREADY_EXIST,

        // Invalid e-mail
        SIGNUP_INVALID_EMAIL = 15,
        ERR_INVALID_EMAIL = SIGNUP_INVALID_EMAIL,
        DALVONIA_CMD_INVALID_EMAIL = SIGNUP_INVALID_EMAIL,
        ONLINEHANDLER_INVALID_EMAIL = SIGNUP_INVALID_EMAIL,
        InvalidEmailCts = SIGNUP_INVALID_EMAIL,

        // Backup disabled
        ERROR_BACKUP_DISABLED = 16,
        BACKUP_DISABLED = ERROR_BACKUP_DISABLED,
        ERR_BACKUP_IS_DISABLED = ERROR_BACKUP_DISABLED,

        // Subscription
        ERROR_SUBSCRIPTION = 17,
        IDS_ERR_ONLINE_SUBSCRIPTION = ERROR_SUBSCRIPTION,

        // Go premium
        ERROR_GO_PREMIUM = 18,
        IDS_ERR_ONLINE_GO_PREMIUM = ERROR_GO_PREMIUM,

        // Search-only user
        ERR_SEARCH_ONLY_USER = 19,
        DALVONIA_CMD_FREE_SEARCH_ONLY_USER = ERR_SEARCH_ONLY_USER,

        // No seats left
        Seats_Exceeded = 20,
        SeatsExceededCts = Seats_Exceeded,
        DALVONIA_CMD_NO_MORE_SEATS = Seats_Exceeded,
        ADD_PC_NO_SEATS_AVAILABLE = Seats_Exceeded,

        // Sign-up pending
        ERR_PENDING_SIGNUP = 21,
        FreeUserPendingSignupCts = ERR_PENDING_SIGNUP,

        // Not available in the country
        ERR_NOT_AVAILABLE_COUNTRY = 22,
        FreeNotAvailableInCountryCts = ERR_NOT_AVAILABLE_COUNTRY,
        SIGNUP_USER_COUNTRY_IS_NOT_ZOOLZFREE_COUNTRY = ERR_NOT_AVAILABLE_COUNTRY,

        // Internal exception
        InternalException = 23,
        DALVONIA_CMD_INTERNAL_EXCEPTION = InternalException,
        ActivationState_InternalException = InternalException,
        ActivationManagerResultInternalException = InternalException,

        // Connection to the server failed
        ERROR_ONLINE_CONNECTION = 24,
        ERROR_CANNOT_CONNECT_SERVER = ERROR_ONLINE_CONNECTION,
        NETWORK_ERROR = ERROR_ONLINE_CONNECTION,
        RC_NoInternetConnection = ERROR_ONLINE_CONNECTION,
        IDS_ERR_HTTP_CONNECTION = ERROR_ONLINE_CONNECTION,
        ActivationState_LostConnection = ERROR_ONLINE_CONNECTION,

        // Trial expired
        ERR_TRIAL_ACCOUNT_EXPIRED = 25,
        ONLINEHANDLER_TRIAL_EXPIRED = ERR_TRIAL_ACCOUNT_EXPIRED,
        ActivationManagerResultExpiredTrial = ERR_TRIAL_ACCOUNT_EXPIRED,

        // Started for a restore or for CES: init returns the one name, its caller tests the other
        EXIT_CODE_RESTORE = RUN_RESTORE,
        ERROR_APP_UNEXPECTED = GUI_STARTED_IN_RESTORE_MODE,
        EXIT_CODE_CES = RUN_CES,

        // A set-up computer: the activation check's answer, whose backup goes on (no not-configured toast at a -Delay start)
        BACKUP_ONGOING = ActivationState_ValidComputer,
        #endregion

        #region Other errors
        Access_END_POINT_INVALID = 26,
        AccountRestrictedCts = 27,
        ActivationFailInvalidAccount = 28,
        ActivationFailTokenLockError = 29,
        ActivationManagerResultBackupLocationsExist = 30,
        ActivationManagerResultConfigurationsChanged = 31,
        ActivationManagerResultExpiredAccount = 32,
        ActivationManagerResultExpiredActivation = 33,
        ActivationManagerResultFinished = 34,
        ActivationManagerResultLicensedTrial = 35,
        ActivationManagerResultNoBackupLocations = 36,
        ActivationManagerResultPasscodeRequired = 37,
        ActivationManagerResultSucceed = 38,
        ActivationManagerResultTrial = 39,
        ActivationManagerResultUnlicensedTrial = 40,
        ActivationState_EmptyMachine = 41,
        ActivationState_EmptyUsername = 42,
        ActivationState_InvalidHash = 43,
        ActivationState_InvalidPostData = 44,
        ActivationState_InvalidStorage = 45,
        ActivationState_TimeOut = 46,
        ActivationState_ValidComputer = 47,
        ActivationState_ValidUser = 48,
        ActivationSuccessfullyDone = 49,
        ADFSUserMatchFound = 50,
        AlreadyActivated = 51,
        AUTHENTICATION_UNABLE_TO_GET_PERSONAL_SERVER_URL = 52,
        AuthenticationErrorCts = 53,
        AuthenticationMethodRequiredCts = 54,
        AuthorizationErrorCts = 55,
        Backup_DailyColdUploadLimitReached = 56,
        Backup_DailyUploadLimitReached = 57,
        Backup_MonthlyColdUploadLimitReached = 58,
        Backup_MonthlyUploadLimitReached = 59,
        BackupSetLocationNotFound = 61,
        ColdIsNotActivated = 62,
        ColdQuotaExceeded = 63,
        COLDSTORAGE_ACCOUNT_LIMIT = 64,
        COLDSTORAGE_USER_LIMIT = 65,
        ColdStorageLow = 66,
        ComputersExceededHardcap = 67,
        ConversionCannotEncrypt = 68,
        DALVONIA_CMD_ACCOUNT_BLOCKED = 69,
        DALVONIA_CMD_ACCOUNT_DELETED = 70,
        DALVONIA_CMD_ACCOUNT_NOT_ACTIVATED = 71,
        DALVONIA_CMD_ACCOUNT_NOT_VALID = 72,
        DALVONIA_CMD_ACTIVATE_INIT = 73,
        DALVONIA_CMD_ADFS_INCOMPLETE_READ_ACCESS = 74,
        DALVONIA_CMD_ADFS_INCOMPLETE_WRITE_ACCESS = 75,
        DALVONIA_CMD_ADFS_USER = 76,
        DALVONIA_CMD_BAD_AUTHENTICATION = 77,
        DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX = 78,
        DALVONIA_CMD_DEPLOYMENT_MAX_COUNT = 79,
        DALVONIA_CMD_INVALID_IP_ADDRESS = 80,
        DALVONIA_CMD_INVALID_TOKEN = 81,
        DALVONIA_CMD_MUST_BE_MACHINE_OWNER = 82,
        DALVONIA_CMD_PROHIBITED_POLICY_CODE = 83,
        DALVONIA_CMD_REGISTRATION_CODE_MODE_REQUIRED = 84,
        DALVONIA_CMD_USER_LOCKED_OUT = 85,
        DALVONIA_CMD_USER_NO_SERVER = 86,
        DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND = 87,
        DALVONIA_CMD_WS_MACHINE_NOT_FOUND = 88,
        DALVONIA_CMD_WS_USER_DEPLOY_NOT_FOUND = 89,
        DALVONIA_EXIT_APP = 90,
        DALVONIA_LOAD_FEATURE_SETTINGS_FAILED = 91,
        DALVONIA_LOG_INIT_FAILED = 92,
        DataNotFound = 93,
        DrvWarning_ColdStorageLow = 94,
        DrvWarning_HotStorageLow = 95,
        EMAILACTIVATIONREQUIRED_ERROR = 96,
        EMAILACTIVATIONREQUIRED_ERROR1 = 97,
        EMAILACTIVATIONREQUIRED_ERROR2 = 98,
        EMAILACTIVATIONREQUIRED_ERROR3 = 99,
        ERR_ACCOUNT_SUSPENDED_CONTACT = 100,
        ERR_ACTIVATION_MACHINE_LIMIT = 101,
        ERR_AUTHENTICATION = 102,
        ERR_COLD_INVALID_CONN_TYPE_REQUIRED = 103,
        ERR_CONNECTION_TYPE_TERMINATED = 104,
        ERR_METERED_CONNECTION_TERMINATED = 105,
        ERR_MSG_COLD_STORAGE_IS_FULL = 106,
        ERR_MSG_HOT_STORAGE_IS_FULL = 107,
        ERR_MSG_LOCALDRIVE_NOT_SERVICE = 108,
        ERR_MSG_NOT_ENOUGH_DISKSPACE = 109,
        ERR_MSG_ONLINE_CONNECTION_INVALID_CONNECTION_TYPE = 110,
        ERR_NO_ACTIVATION_RECORD_FOUND = 111,
        ERR_ONLINE_SERVER_ERROR = 112,
        ERR_UC_SYSTEM_ONLY_LOCAL_DRIVES = 113,
        ERR_USER_BLOCKED = 114,
        ERR_USER_DATAAREA_NOT_SENT = 115,
        ERR_VERSION_PROBLEM = 116,
        ERROR_CES_DISK_FULL = 118,
        ERROR_CMD_HANDLED_CODE = 119,
        ERROR_COLD_STORAGE_LIMIT_EXCEEDED = 120,
        ERROR_COLD_STORAGE_QUOTA_EXClEED = 121,
        ERROR_FRAMEWORK_VERSION = 122,
        ERROR_FREE_USER_COLD_SPACE_RUNNINGLOW = 123,
        ERROR_FREE_USER_SPACE_RUNNINGLOW = 124,
        ERROR_GP_CONFIGURATION = 125,
        ERROR_GP_SERVER_BAD_CMD_ARGS = 126,
        ERROR_INVALID_CONNECTION_TYPE = 127,
        ERROR_LOW_SPACE_CES = 128,
        ERROR_LOW_SPACE_COLD = 129,
        ERROR_LOW_SPACE_INSTANT = 130,
        ERROR_LOW_SPACE_PROGRAM = 131,
        ERROR_ONLINE_CONNECTION_JUST_WIFI = 132,
        ERROR_ONLINE_CONNECTION_NO_WIFI = 133,
        ERROR_PARSER_OFFERS = 134,
        ERROR_SERVER_UPDATESETTINGS_LATEST = 135,
        ERROR_SVR_AUTHENTICATION_FAILED = 136,
        ERROR_SVR_AUTHENTICATION_NEEDED = 137,
        ERROR_SVR_CONNECTION = 138,
        ERROR_SVR_TOTAL_ALLOWED_CONNECTION = 139,
        ERROR_TP_LOGON_FAILURE = 140,
        EXECPTION_INIT_TASKBAR_FAILED = 141,
        FailedRestorInitiation = 144,
        FirstBackupIsNotFinished = 145,
        GUI_STARTED_IN_RESTORE_MODE = 146,
        HOTCOLD_SYNC_NOSPACE = 147,
        HotQuotaExceeded = 148,
        HotStorageLow = 149,
        IDS_ERR_ACTIVATION_ANONYMOUS_NOT_EXISTS = 150,
        IDS_ERR_ACTIVATION_EMAIL_NOT_ACCESSIBLE = 151,
        IDS_ERR_ACTIVATION_PENDING = 152,
        IDS_ERR_BACKUP_ACCOUNT_NOT_SET = 153,
        IDS_ERR_BACKUP_ENCRYPTION_NOT_SET = 154,
        IDS_ERR_CES_FULL = 155,
        IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED = 156,
        IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED_STATUS = 157,
        IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED = 158,
        IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED_STATUS = 159,
        IDS_ERR_HOME_DELETION = 160,
        IDS_ERR_HOT_ACCOUNT_DAILY_QUOTA_EXCEEDED = 161,
        IDS_ERR_HOT_ACCOUNT_MONTHLY_QUOTA_EXCEEDED = 162,
        IDS_ERR_HOT_ZERO_ACCOUNT_DAILY_QUOTA_EXCEEDED = 163,
        IDS_ERR_HOT_ZERO_ACCOUNT_MONTHLY_QUOTA_EXCEEDED = 164,
        IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_INSTANT = 165,
        IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_RETRIEVE = 166,
        IDS_ERR_ONLINE_ACCOUNT_COLD_QUOTA_EXCEEDED = 167,
        IDS_ERR_ONLINE_SQL_SERVER_ARCHIVED = 168,
        IDS_ERR_ONLINE_ZERO_USER_QUOTA_EXCEEDED = 169,
        IDS_ERR_PLAN_NOT_SELECTED = 170,
        IDS_ERR_SERVER_ACCOUNT_BLOCKED_BY_IP_ADDRESS = 171,
        IDS_ERR_SERVER_AUTHENTICATION_CHECK_FAILED = 172,
        IDS_ERR_SERVER_BACKUPERROR = 173,
        IDS_FRAMEWORK_ERROR = 174,
        InvalidInput = 175,
        LibraryInternalError = 176,
        LOGIN_ACCOUNT_PENDING_USE = 177,
        LOGIN_ERROR_ACCOUNT_INACTIEV = 178,
        LOGIN_ERROR_ATTEMPTS_EXCEEDED = 179,
        Machine_ARCHIVED = 180,
        MachineActivationInExistedMachine = 181,
        MachineAllocationExceeded = 182,
        MachineCorrupted = 183,
        NIGHTLY_SESSION_DETECTED = 184,
        NoServerAvailableCts = 185,
        ONLINE_MAX_TRIAL_REACHED = 186,
        ONLINEHANDLER_ACCOUNT_DISABLED = 187,
        ONLINEHANDLER_ACTIVATION_FAILURE = 188,
        ONLINEHANDLER_COMPANY_CONTROL_POLICIES_FAILURE = 189,
        ONLINEHANDLER_COMPANY_DISABLED = 190,
        ONLINEHANDLER_FAILED_TOKEN_VALIDATION = 191,
        ONLINEHANDLER_INVALID_ACCOUNT = 192,
        ONLINEHANDLER_INVALID_COMPANY_ID = 193,
        ONLINEHANDLER_INVALID_FIELD_TYPE = 194,
        ONLINEHANDLER_INVALID_MACHINE_ID = 195,
        ONLINEHANDLER_INVALID_PASS_CODE = 196,
        ONLINEHANDLER_INVALID_USER_ID = 197,
        ONLINEHANDLER_MACHINE_DEACTIVATED = 198,
        ONLINEHANDLER_SUBSCRIPTION_EXPIRED = 199,
        ONLINEHANDLER_USER_NOT_RELATED_TO_USERNAME = 200,
        OnlineSchedulePaused = 201,
        OnlineUserPaused = 202,
        PasscodeRequired = 203,
        PAUSE_FOLDER_OP = 204,
        PAUSEDBYUSER_FOLDER_OP = 205,
        Permit_LowDiskSpace = 206,
        RC_ACCOUNT_DISABLED = 207,
        RC_ComunicationNotSuccessded = 208,
        RC_MACHINE_IS_DISABLED_BY_USER = 209,
        RC_MACHINE_NOT_FOUND = 210,
        RC_MACHINEID_IS_EMPTY = 211,
        RC_MachineNotActivated = 212,
        RC_NewPolicyReceivedNewBuildVersion = 213,
        RC_NOT_VIRTUAL_MACHINE = 214,
        RC_ONLINE_PASSWORD_HAS_BEEN_CHANGED = 215,
        RC_ONLINE_UNABLE_TO_GET_COLD_STORAGE_CAPACITY = 216,
        RC_POLICY_MACHINE_ID_NOT_EMPTY = 217,
        RC_POLICY_UNABLE_TO_DECODE_SERVER_POLICY = 218,
        RC_ProductNotApproved = 219,
        RC_SUBSCRIPTION_EXPIRED = 220,
        ReceivedMachineInfo = 221,
        ReceivedSingleDataURL = 222,
        ReceiveMultipleDataURL = 223,
        RemoteOpenLogon = 224,
        RESTORE_ONGOING = 225,
        RUN_CES = 226,
        RUN_RESTORE = 227,
        SearchService_NotRunning = 228,
        SERVER_LOGON_FAILD = 229,
        SIGNUP_USER_ALREADY_SIGNUP_NEED_VALIDATE = 230,
        SignUpSuccessfully = 231,
        SQLJob_Not_Found = 232,
        StorageExceeded = 233,
        TimeOutError = 234,
        TokenNotFound = 235,
        UI_PAGE_ONLINE_WARNING = 236,
        WriteAccessDenied = 237,
        ZERR_COLD_USER_STORAGE_ALMOST_REACHED = 238,
        ZERR_USER_STORAGE_ALMOST_REACHED = 239,
        #endregion

        #region Numbered codes
        Code_4015 = 4015,
        DALVONIA_5101_ACC_ABOUT_TO_DELETE = 5101
        #endregion
    }
}
