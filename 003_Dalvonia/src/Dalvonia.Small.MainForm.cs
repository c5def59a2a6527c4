/*
 * Defines the main frame window. It builds its controls from the XRC resource named "MainFrame"
 * and attaches an empty menu bar. It also subscribes to the completion and error events of its own
 * ActivationManager, whose handlers do nothing. Alongside the window it declares the view-mode
 * numbering, a holder for backup status figures with neutral defaults, and a flat record of day,
 * network, throttling, scheduling and feature settings. The settings instance, the parameter map
 * and the two plain object fields come from field initialisers, so they exist before the
 * constructor body runs.
 */
using System;
using System.Collections.Generic;
using WX;
using WX.Xml;
using System.Threading;


using DalvoniaSharedLib;





namespace Dalvonia
{
    class MainFrame : Dalvonia.Forms.WinFormToWXAdapterFrame
    {
        private object UIStatusLock = new Object();
        /// <summary>
        /// Field initialisers run before the constructor body, so Settings.GetInstance() is called
        /// before the frame is filled from the resource.
        /// </summary>
        private Settings _settingsObj = Settings.GetInstance();
        private Dictionary<string, string> _param = new Dictionary<string, string>();

        #region BackupStatus

        /// <summary>
        /// DetermineMode is -1, which keeps it outside the 0 to 6 range used by the real views; for
        /// example, a cast such as (ViewModes)6 gives ModeDashboard.
        /// </summary>
        public enum ViewModes
        {
            DetermineMode = -1,
            ModeAuthenitcation = 0,
            ModeVerification = 1,
            ModeSmartSelection = 2,
            ModeMyComputer = 3,
            ModeSetSecurity = 4,
            ModeSettings = 5,
            ModeDashboard = 6,
        };

        /// <summary>
        /// Mutable bag of status figures with public fields. The file counts and space values are
        /// unsigned 64-bit and cannot go negative, while ProgressCount is a signed 32-bit value.
        /// </summary>
        public class BackupStatusUI
        {
            public DalvoniaSharedLib.DalvoniaErrorCodes OnlineError;
            public DalvoniaSharedLib.ProtectionLevel protectionLevel;
            public UInt64 PendingFilesCount;
            public UInt64 TotalBackedUpFiles;
            public UInt64 UsedSpace;
            public UInt64 TotalSpace;
            public string FileName;
            public Int32 ProgressCount;
            public UInt32 FileProgressPercentage;
            public DalvoniaSharedLib.BackupProgressState ProgressState;
            public UInt64 UploadSpeed;
            public DateTime LastBackupDate;
            public DateTime NextBackupDate;
            /// <summary>
            /// Both dates take the clock time at the moment of construction, so a new instance
            /// reports its last and next backup as "now" until real values are copied in.
            /// </summary>
            public BackupStatusUI()
            {
                // The defaults describe an idle state: no online error, Backup protection level,
                // zero counters, an empty file name and an unknown progress state.
                OnlineError = DalvoniaSharedLib.DalvoniaErrorCodes.NoOnlineError;
                protectionLevel = DalvoniaSharedLib.ProtectionLevel.Backup;
                PendingFilesCount = 0;
                TotalBackedUpFiles = 0;
                UsedSpace = 0;
                TotalSpace = 0;
                FileName = String.Empty;
                FileProgressPercentage = 0;
                ProgressCount = 0;
                ProgressState = DalvoniaSharedLib.BackupProgressState.BS_Unknown;
                UploadSpeed = 0;
                LastBackupDate = System.DateTime.Now;
                NextBackupDate = System.DateTime.Now;
            }
        }
        private object _BackupStatusLock = new Object();

        #endregion

        #region Old App
        /// <summary>
        /// Every flag starts false and every number starts at zero, but vssExtensions and
        /// noDalvoniaZonePath start as null rather than empty, so readers must handle null.
        /// </summary>
        private class SettingValues
        {
            public bool bMon = false;
            public bool bTue = false;
            public bool bWed = false;
            public bool bThu = false;
            public bool bFri = false;
            public bool bSat = false;
            public bool bSun = false;

            public bool bLAN = false;
            public bool bWifi = false;
            public bool b3G = false;

            public bool bShowHiddenFiles = false;
            public bool bRunDalvoniaOnStartup = false;
            public bool bShowmarkers = false;
            public bool bShowCM = false;
            public bool bEnableRaw = false;
            public bool bEnableSSL = false;
            public bool bEnableMultiThreads = false;

            public bool bEnableThrottle = false;
            public bool bEnableTimedThrottling = false;

            public bool bEnableBackupInterval = false;
            public bool bEnableScheduleEnd = false;

            public bool bEnableGameMode = false;
            public bool bEnableBatteryMode = false;
            public bool bEnableStreaming = false;
            public bool bHybridNeedsRestart = false;
            public bool bDeleteHybridDB = false;

            public int nSpeedBytes = 0;
            public int nThrottleStartHour = 0;
            public int nTHrottleStartMin = 0;
            public int AMPMStart = 0;
            public int nThrottleEndHour = 0;
            public int nThrottleEndMin = 0;
            public int AMPMEnd = 0;

            public int nBackupInterval = 0;

            public int nAMPMSchedStart = 0;
            public int nStartTimeHours = 0;
            public int nStartTimeMins = 0;

            public int nAMPMSchedEnd = 0;
            public int nEndTimeHours = 0;
            public int nEndTimeMins = 0;

            public int nFullScanInterval = 0;
            public string vssExtensions = null;
            public string noDalvoniaZonePath = null;

            public int HybridSizeLimit = 0;
            public int ThumbSizeMB = 0;
        }

        #endregion

        #region Private Members
        private Thread _UpdateStatusThread = null;
        ActivationManager activationManager = new ActivationManager();

        #endregion

        #region Constructor / Destructor / Init
        /// <summary>
        /// The init-dialog listener is attached first, and then LoadFrame creates this instance's
        /// controls from the "MainFrame" resource. Assigning a new MenuBar afterwards replaces
        /// whatever menu bar the frame had at that point.
        /// </summary>
        public MainFrame(string panel, Dictionary<string, string> param)
        {
            EvtInitDialog(new EventListener(OnInitDlg));
            bool ok = WX.Xml.XmlResource.Get().LoadFrame(this, null, "MainFrame");
            base.MenuBar = new MenuBar();
            // Both ActivationManager events are wired once per frame instance. The handlers below
            // receive the error code and a string map of extra values.
            activationManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(activationManager__actionComplete);
            activationManager._actionError += new SharedEvents.ActionErrorDelegate(activationManager__actionError);
        }
        #endregion



        #region Events

        void activationManager__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
        }

        void activationManager__actionError(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
           
        }

        private void OnInitDlg(object sender, WX.Event e)
        {
        }


        #endregion

    }

}
