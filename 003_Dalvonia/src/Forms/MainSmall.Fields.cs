using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Window state
        /// <summary>
        /// Set by the caller that really ends the program; while false, closing the window only
        /// hides it to the tray (MainSmall_FormClosing).
        /// </summary>
        public bool TrueClose = false;

        /// <summary>
        /// Released by InitForm when the window is ready; the constructor creates it set.
        /// </summary>
        public System.Threading.ManualResetEvent EventInit;

        /// <summary>
        /// Checks every two seconds whether the screen's working area changed.
        /// </summary>
        private System.Timers.Timer _tWorkingAreaCheck;
        private System.Timers.Timer _ScannerTimer;
        private System.Timers.Timer DSIdleTimer;
        private Size newArea;
        private bool _bHScrollBarAdded = false;
        private bool _bVScrollBarAdded = false;
        private bool _menuShowing = false;
        private Transitions.Transition _transition;

        /// <summary>
        /// WM_PAINT, the Windows paint message number; the designer parts use it as a small offset.
        /// </summary>
        private const int WmPaint = 0x000F;
        #endregion

        #region Threads and UI delegates
        private System.Threading.Thread _GetServerURLIPThread;
        private System.Threading.Thread _GetServerURLThread;
        private System.Threading.Thread _StartDeploymentProcessThread;
        private System.Threading.Thread _UpdateStatusThread;
        private System.Threading.Thread _activateThread;
        private System.Threading.Thread _listMachinesThread;
        private System.Threading.Thread _listMachinesWithTokenThread;
        private System.Threading.Thread _saveDSThread;
        private System.Threading.Thread _signupThread;
        private System.Threading.Thread _threadSaveSettings;
        private System.Threading.Thread _importBackupThread;
        private System.Threading.Thread DatabaseLoader;

        private ActivateWithEmailAndPassDelegate _delActivateEmailPass;
        private SetInfoUIDelegate _delegateInfoUI;
        private SetPolicyUIDelegate _delegatePolicyUI;
        private UpdateSettingsDelegate _delegateUpdateSecurity;
        private UpdateSettingsDelegate _delegateUpdateSettings;
        private UpdateOCRInfoDelegate _ocrInfoDelegate;
        private SetContinueBackupIdleDelegate _delContIdle;
        private SetContinueBackupWorkingDelegate _delContWork;
        private SwitchToAuthenticationIdleStateDelegate _delSwichAuthIdle;
        private SwitchToAuthenticationWorkingStateDelegate _delSwichAuthWork;
        private SwitchToSignupIdleStateDelegate _delSwichSignUpIdle;
        private SwitchToSettingsIdleStateDelegate _delSwitchSettIdle;
        private SwitchToSettingsWorkingStateDelegate _delSwitchSettWork;
        private SwitchToSignUpWorkingStateDelegate _delSwitchSignupWork;
        private UpdateStatusStringDelegate _delUpdateStatusString;
        private UpdateUIDelegate _delUpdateUI;
        private ScanTimerElapsedDelegate _delegateScannerElapsed;
        private UpdateBackupTimesDelegate _delgateUpdateBackupTimes;

        /// <summary>
        /// Argument arrays reused by the Invoke calls of the status and time updates.
        /// </summary>
        private object[] _TimesObject;
        private object[] _statUIObj;
        private object[] _statusStringObject;
        #endregion

        #region Sign-in and activation
        private string _signinEmail = string.Empty;
        private string _signinPassword = string.Empty;
        private string _signinActivationToken = string.Empty;
        private string _email3 = string.Empty;
        private MachineInfo.ActivationType _activationType;
        private DalvoniaErrorCodes _ActivateWithTokenLastError;
        private DalvoniaErrorCodes _GetServerURLWithTokenLastError;
        private DalvoniaErrorCodes _ListMachinesWithTokenLastError;
        private BackupMahine _backedUpMachine;
        private ADDeployment.DeploymentConfiguration deploymentConfig;
        private PolicyEncryption _encDlg;
        private bool bEncryptionSentSuccess = false;
        private bool _bIsFreeAccount = false;
        private bool _bIsPolicyBased = false;
        /// <summary>
        /// Milliseconds to wait between two tries of a server call.
        /// </summary>
        private int _retryTime = 1000;
        #endregion

        #region Dashboard state
        private BackupManagerStatus _lastStatusBeforeChange;
        private bool _bPauseResumeChange = false;
        private bool bPausingResuming = false;
        private readonly object _pauseResumeLock = new object();
        private Dalvonia.CommClient.SyncCommHandler _syncHandler;
        private bool syncOnly = false;
        private string lastIgnorePath = string.Empty;
        private CurrentDisabledToottip _currentDisabledTooltip = CurrentDisabledToottip.None;
        #endregion

        #region Data selection counters
        private ulong _DesktopSize, _PhotosSize, _MusicSize, _VideosSize, _FinancialSize, _OfficeSize, _BooksSize, _BookmarksSize, _DocumentsSize, _MailSize;
        private ulong _DesktopSizeCS, _PhotosSizeCS, _MusicSizeCS, _VideosSizeCS, _FinancialSizeCS, _OfficeSizeCS, _BooksSizeCS, _BookmarksSizeCS, _DocumentsSizeCS, _MailSizeCS, _FilesSizeCS;
        private ulong _FilesFoldersSize, _FilesFoldersSizeOCR, _ColdStorageSizeFiles, _coldStorageSizeSS, _totalSize;
        private int _DesktopNumberOfItems, _PhotosNumberOfItems, _MusicNumberOfItems, _VideosNumberOfItems, _FinancialNumberOfItems, _OfficeNumberOfItems, _BooksNumberOfItems, _BookmarksNumberOfItems, _DocumentsNumberOfItems, _MailNumberOfItems;
        private int _DesktopNumberOfItemsCS, _PhotosNumberOfItemsCS, _MusicNumberOfItemsCS, _VideosNumberOfItemsCS, _FinancialNumberOfItemsCS, _OfficeNumberOfItemsCS, _BooksNumberOfItemsCS, _BookmarksNumberOfItemsCS, _DocumentsNumberOfItemsCS, _MailNumberOfItemsCS, _FilesNumberOfItemsCS;
        private int _DesktopConflictedItemsCS, _PhotosConflictedItemsCS, _MusicConflictedItemsCS, _VideosConflictedItemsCS, _FinancialConflictedItemsCS, _OfficeConflictedItemsCS, _BooksConflictedItemsCS, _BookmarksConflictedItemsCS, _DocumentsConflictedItemsCS, _MailConflictedItemsCS, _FilesConflictedItemsCS;
        private int _FilesFoldersNumberOfItems, _OCRNumberOfItems, _ColdStorageNumberOfItems, _ConflictNumberOfItems, _InstantStorageNumberOfItems, _coldStorageNumberOfItemsTotal, _ocrCount;

        /// <summary>
        /// The categories picked for cold storage, as a bit set.
        /// </summary>
        private DalvoniaDataManager.DalvoniaData _coldStorageSS;
        private bool _isColdStorageSS = false;
        private bool bIsDSIdle = true;
        private bool bFromBackBtn = false;
        private bool m_bQueueGUILoadedSuccessfully = false;
        private bool checkedProgrammatically = false;
        #endregion

        #region Settings state
        private bool _IsSaveRequired = false;
        private bool _IsSaveIntelFirstRun = false;
        private bool _isRestartRequired = false;
        private bool _bSettingsLoaded = false;
        private bool processingSizeLimit = false;
        private bool processingThumbSizeLimit = false;
        private SettingBtns WhichBtnClicked = SettingBtns.None;
        #endregion

        #region SQL job state
        private string[] sqlServerNames;
        private int selectedrowindex;
        private DateTime RunOnceDate;
        private Microsoft.Win32.TaskScheduler.TaskTriggerType triggerType;
        private bool prevRunEveryCompState = false;
        private bool prevRunEveryDiffState = false;
        private bool prevRunEveryTransState = false;
        private bool RunNow = false;
        private bool Terminator = false;
        #endregion
    }
}
