/*
 * Turns online error codes into tray-icon reactions and stores, for each kind of error, the time
 * it was last shown, so a notice repeats only after a waiting period. ErrorHandler is the entry
 * point: it classifies the code, checks IsNeedShowError against the stored dates, records a new
 * date through UpdateAndSaveErrors, and then hands off. The hand-off goes to the account-removal
 * teardown, the external password-check program, a low-space balloon, or the error form raised
 * through a static event. GetErrorStatus and sGetInvalidConnectionTypeErrorMessage turn codes into
 * localized status text, and ShowSimpleErrorMessage covers a separate set of codes with a blocking
 * message box. TaskSchedulerUpdater copies the schedule settings into the task scheduler, and
 * every field declared here is static, so all callers share the same state.
 */
using System;
using WX;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using System.Diagnostics;
using GenieLog;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using Platforms;
using Dalvonia.CommonTypes;

namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {
        public static bool IsStartedBySchedule = false;
        public static bool IsForceShutdown = false;
        /// <summary>
        /// Captured once when the type is initialized. The methods in this file read and write the
        /// error timestamps through _settingsObj, not through this field.
        /// </summary>
        private static Settings _Zoolzsettings = Settings.GetInstance();

        public static Settings _settingsObj = Settings.GetInstance();
        private static int nIconCounter = 0;

        private partial class UpdateTaskbarIconUIEvent<AssocieatedKey> : CommandEvent
        {
            /// <summary>
            /// Packs the key and the payload into a Pair stored as the event's client object. The
            /// Key property unpacks exactly this shape, so the two must change together.
            /// </summary>
            public UpdateTaskbarIconUIEvent(AssocieatedKey key, object eventData)
                : base(EVT_ID)
            {
                base.ClientObject = new SystemObjectClientData(new Pair(key, eventData));
            }

            /// <summary>
            /// Wraps an existing native event handle in a managed object without attaching any
            /// payload.
            /// </summary>
            public UpdateTaskbarIconUIEvent(IntPtr wxobj)
                : base(wxobj)
            {
            }

            /// <summary>
            /// Casts the client object back to SystemObjectClientData and its Data back to the Pair
            /// built by the first constructor, then returns the first element.
            /// </summary>
            public AssocieatedKey Key
            {
                get
                {
                    SystemObjectClientData sysData = (SystemObjectClientData)base.ClientObject;
                    Pair eventData = (Pair)((object)sysData.Data);
                    return eventData.Key;
                }
            }
        }

        /// <summary>
        /// Snapshot of backup progress, storage and account state. _lastBackupStatus holds the
        /// current instance, and _BackupStatusLock is declared beside it.
        /// </summary>
        public class BackupStatus
        {
            public DalvoniaErrorCodes OnlineError;
            public ProtectionLevel protectionLevel;
            public ulong PendingFilesCount;
            public ulong TotalBackedUpFiles;
            public ulong UsedSpace; // Gb
            public ulong TotalSpace; // Gb
            public string FileName;
            public int ProgressCount;
            public uint FileProgressPercentage;
            public BackupProgressState ProgressState;
            public ulong UploadSpeed;
            public DateTime LastBackupDate;
            public DateTime NextBackupDate;
            public bool IsXdeltaProgress;
            public bool IsVSSProgress;

            /// <summary>
            /// Starts from no error, the Secure level, an idle progress state and zero counters.
            /// Both dates start at the construction time rather than DateTime.MinValue.
            /// </summary>
            public BackupStatus()
            {
                OnlineError = DalvoniaErrorCodes.ERROR_SUCCESS;
                protectionLevel = ProtectionLevel.Secure;
                PendingFilesCount = 0;
                TotalBackedUpFiles = 0;
                UsedSpace = 0; // Gb
                TotalSpace = 0; // Gb
                FileName = String.Empty;
                FileProgressPercentage = 0;
                ProgressCount = 0;
                ProgressState = BackupProgressState.NotProcessing;
                UploadSpeed = 0;
                LastBackupDate = DateTime.Now;
                NextBackupDate = DateTime.Now;
                IsXdeltaProgress = false;
                IsVSSProgress = false;
            }
        }

        public static BackupStatus _lastBackupStatus = new BackupStatus();
        private static object _BackupStatusLock = new object();
        private static DalvoniaErrorCodes _LastOnlineErrorCode = DalvoniaErrorCodes.ERROR_SUCCESS;
        /// <summary>
        /// ErrorHandler takes this lock around its non-forced dispatch, so two threads reporting
        /// errors at once show their notices one after the other instead of together.
        /// </summary>
        private static object _ErrorLock = new object();

        private static Thread _threadErrHandler = null;
        private static UpdateDialog updateForm = null;
        private static PendingFiles _PendingFilesDialog = null;

        /// <summary>
        /// Reacts to one online error code. bForce skips the repeat throttle, while the non-forced
        /// path shows a notice only when IsNeedShowError says it is due and records the show time
        /// first. The branch depends on the form type: implemented types, plus server
        /// authentication and CES low space even when unimplemented, take the dialog path. For
        /// other codes only the instant and cold low-space codes are handled, as a balloon, and any
        /// remaining code is logged and otherwise ignored.
        /// </summary>
        private static void ErrorHandler(DalvoniaErrorCodes code, bool bForce)
        {
            // Replaces the culture of the calling thread before logging and showing UI. The change
            // stays on that thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("");
            // In the system session nothing is recorded or shown, so even the stored timestamps
            // are left untouched.
            if (Platform.IsRunningInSystemSession(Program.nSessionId) == true)
            {
                GUIlogger.LogToFile("Running in System Session... exiting");
                return;
            }

            ErrorType type = Forms.ErrorForm.GetErrorType(code);
            CoreStaticMembers.ologger.LogToFile("Setting global online error code " + code.ToString());
            CoreStaticMembers.ologger.LogToFile("Online Error type:" + type.ToString());
            // Server authentication and CES low space are let in here even when GetErrorType
            // reports NotImplemented, because each has its own handling below instead of the
            // generic form.
            if (type != ErrorType.NotImplemented || (code == DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED || code == DalvoniaErrorCodes.ERROR_LOW_SPACE_CES))
            {
                // Forced calls come from ShowComplexActivationError. They run without _ErrorLock
                // and store no new show time, although HandleDeleteMachine still resets its own
                // date. Unlike the non-forced switch, a forced ERROR_LOW_SPACE_CES reaches
                // ShowErrorDialog here.
                if (bForce)
                {
                    if (code == DalvoniaErrorCodes.ERROR_USER_ARCHIVED || code == DalvoniaErrorCodes.ERROR_USER_DELETED)
                    {
                        HandleDeleteMachine(code);
                    }
                    else if (code == DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED)
                    {
                        ShowServerAuthError();
                    }
                    else
                    {
                        ShowErrorDialog(type);
                    }
                    // A forced ERROR_BACKUP_DISABLED first shows its dialog in the else branch
                    // above and then switches the client to search-only mode.
                    if (code == DalvoniaErrorCodes.ERROR_BACKUP_DISABLED)
                        _isSearchOnly = true;
                }
                else
                {
                    // The due check runs before the timestamp is updated. The update then starts a
                    // fresh waiting period for that code or for the group of codes that share its
                    // field.
                    if (IsNeedShowError(code) == true)
                    {
                        // The time is stored before any UI is shown. A second report of the same
                        // code that arrives while the first notice is still up therefore finds it
                        // already shown and is throttled.
                        UpdateAndSaveErrors(code, DateTime.Now);

                        // Prevent messages colliding on screen
                        lock (_ErrorLock)
                        {
                            switch (code)
                            {
                                case DalvoniaErrorCodes.ERROR_USER_ARCHIVED:
                                case DalvoniaErrorCodes.ERROR_USER_DELETED:
                                    HandleDeleteMachine(code);
                                    break;

                                case DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED:
                                    ShowServerAuthError();
                                    break;
                                // Nothing is shown, but the timestamp is still recorded above, so
                                // the 24-hour repeat period applies to this code as well.
                                case DalvoniaErrorCodes.ERROR_LOW_SPACE_CES:   //ignore CES storage in case of error
                                    break;
                                // On the non-forced path this code only switches to search-only
                                // mode and does not open the error form.
                                case DalvoniaErrorCodes.ERROR_BACKUP_DISABLED:
                                    _isSearchOnly = true;
                                    break;
                                default:
                                    ShowErrorDialog(type);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Search-only mode is switched on even when the notice is not due, so
                        // throttling does not delay the mode change.
                        if (code == DalvoniaErrorCodes.ERROR_BACKUP_DISABLED)
                            _isSearchOnly = true;
                    }
                }
            }
            else if (code == DalvoniaErrorCodes.ERROR_LOW_SPACE_INSTANT || code == DalvoniaErrorCodes.ERROR_LOW_SPACE_COLD)
            {
                if (IsNeedShowError(code) == true)
                {
                    UpdateAndSaveErrors(code, DateTime.Now);
                    ShowLowSpaceErrorBalloon(code);
                }
            }
        }

        /// <summary>
        /// Tears the client down after the account is archived or deleted. It stops the backup, the
        /// flag thread and the report threads, marks activation as needing to be redone, empties
        /// the job folder, and clears the online error. It then resets the stored dates and opens
        /// the dashboard on the authentication view. The early stop steps swallow their exceptions,
        /// so one failing component does not block the rest of the teardown.
        /// </summary>
        private static void HandleDeleteMachine(DalvoniaErrorCodes code)
        {
            if (oBackupManager != null)
            {
                try
                {
                    // First attempt to stop a running backup. An exception is ignored so the
                    // remaining threads are still stopped.
                    oBackupManager.vAbortbackup(false);
                }
                catch (Exception)
                {
                }
            }

            // The flag thread is aborted only while it is still running, and any exception from
            // the abort is ignored.
            if (_threadGetFlags != null && _threadGetFlags.IsAlive == true)
            {
                try
                {
                    _threadGetFlags.Abort();
                }
                catch (Exception)
                {
                }
            }

            try
            {
                _reportManager.StopReportThreads();
            }
            catch (Exception)
            {
            }
            // Both the SetState call and the _State field receive the deleted state, so readers of
            // either one see it.
            Settings.GetInstance().SetState(Settings.ActivationState.DELETED_NEED_ACTIVATION);
            Settings.GetInstance()._State = Settings.ActivationState.DELETED_NEED_ACTIVATION;

            try
            {
                // The folder is emptied while holding Settings._machineInfoLock. A failure is
                // logged and the teardown carries on.
                lock (Settings._machineInfoLock)
                {
                    PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.JobFolder);
                }
            }
            catch (Exception exFileHandling)
            {
                CoreStaticMembers.ologger.LogException("Failed deleting Job folder: ", exFileHandling);
            }
            ResetOnlineError();
            // The manager is aborted again and then dropped, so code that later checks
            // oBackupManager finds no manager.
            if (oBackupManager != null)
            {
                oBackupManager.vAbortbackup(false);
                oBackupManager = null;
            }

            // Cleared separately because the UpdateAndSaveErrors call below resets only the date
            // that belongs to the archived or deleted code.
            _settingsObj._DalvoniaErrors.LastUserSuspended = DateTime.MinValue;
            accountManager.AbortFlags();
            // Storing DateTime.MinValue makes IsNeedShowError treat this code as never shown, so a
            // later occurrence is shown at once.
            UpdateAndSaveErrors(code, DateTime.MinValue);
            OpenDashBoard(MainSmall.ViewModes.ModeAuthenitcation);
        }

        /// <summary>
        /// Writes showDate into the one timestamp field that belongs to the code, then saves the
        /// error record. Several codes share a field: user quota with low program space, and the
        /// three cold-storage codes with each other. Showing one of them therefore throttles the
        /// others too. A code with no case changes no field but still triggers the save.
        /// </summary>
        private static void UpdateAndSaveErrors(DalvoniaErrorCodes code, DateTime showDate)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.ERROR_ACCOUNT_EXPIRED:
                    _settingsObj._DalvoniaErrors.LastAccountExpired = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_ACCOUNT_QUOTA_EXCEEDED:
                    _settingsObj._DalvoniaErrors.LastAccountQuotaExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_ACCOUNT_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastAccountSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_INVALID_PSSWRD:
                    _settingsObj._DalvoniaErrors.LastInvalidPassword = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_INVALID_USRNM:
                    _settingsObj._DalvoniaErrors.LastInvalidUsername = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_PROGRAM:
                    _settingsObj._DalvoniaErrors.LastUserQuotaExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_MACHINE_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastMachineSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastUserSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_DELETED:
                case DalvoniaErrorCodes.ERROR_USER_MACHINE_DELETED:
                    _settingsObj._DalvoniaErrors.LastMachineDeleted = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_UNCONFIRMED_EMAIL:
                    _settingsObj._DalvoniaErrors.LastUnconfirmedEmail = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_ARCHIVED:
                    _settingsObj._DalvoniaErrors.LastMachineArchived = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_LIMIT_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_USER_COLD_STORAGE_QUOTA_EXCEED:
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_QUOTA_EXClEED:
                    _settingsObj._DalvoniaErrors.LastColdStorageExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED:
                    _settingsObj._DalvoniaErrors.LastServerAuthCheck = showDate;
                    break;
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_INSTANT:
                    _settingsObj._DalvoniaErrors.LastLowSpaceInstantError = showDate;
                    break;
                 case DalvoniaErrorCodes.ERROR_LOW_SPACE_COLD:
                    _settingsObj._DalvoniaErrors.LastLowSpaceColdError = showDate;
                    break;
                 case DalvoniaErrorCodes.ERROR_LOW_SPACE_CES:
                    _settingsObj._DalvoniaErrors.LastCESDiskFull = showDate;
                    break;
                 case DalvoniaErrorCodes.ERROR_BACKUP_DISABLED:
                    _settingsObj._DalvoniaErrors.LastBackupDisabledError = showDate;
                    break;
            }
            _settingsObj.SaveDalvoniaErrors();
        }

        /// <summary>
        /// Returns true when the notice for the code is due: either its stored date is MinValue,
        /// meaning never shown or reset, or that date plus the waiting period lies in the past. The
        /// period is 24 hours by default, 12 hours for server authentication, and
        /// LowStorageWarningFrequencyHours for the instant and cold low-space codes. Any code
        /// without a case returns false, so ErrorHandler's non-forced path never shows it.
        /// </summary>
        public static bool IsNeedShowError(DalvoniaErrorCodes code)
        {
            DateTime showDate = DateTime.MinValue;
            switch (code)
            {
                case DalvoniaErrorCodes.ERROR_ACCOUNT_EXPIRED:
                    showDate = _settingsObj._DalvoniaErrors.LastAccountExpired;
                    break;
                case DalvoniaErrorCodes.ERROR_ACCOUNT_QUOTA_EXCEEDED:
                    showDate = _settingsObj._DalvoniaErrors.LastAccountQuotaExceeded;
                    break;
                case DalvoniaErrorCodes.ERROR_ACCOUNT_SUSPENDED:
                    showDate = _settingsObj._DalvoniaErrors.LastAccountSuspended;
                    break;
                case DalvoniaErrorCodes.ERROR_INVALID_PSSWRD:
                    showDate = _settingsObj._DalvoniaErrors.LastInvalidPassword;
                    break;
                case DalvoniaErrorCodes.ERROR_INVALID_USRNM:
                    showDate = _settingsObj._DalvoniaErrors.LastInvalidUsername;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_PROGRAM:
                    showDate = _settingsObj._DalvoniaErrors.LastUserQuotaExceeded;
                    break;
                case DalvoniaErrorCodes.ERROR_MACHINE_SUSPENDED:
                    showDate = _settingsObj._DalvoniaErrors.LastMachineSuspended;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_SUSPENDED:
                    showDate = _settingsObj._DalvoniaErrors.LastUserSuspended;
                    break;
                case DalvoniaErrorCodes.ERROR_UNCONFIRMED_EMAIL:
                    showDate = _settingsObj._DalvoniaErrors.LastUnconfirmedEmail;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_DELETED:
                    showDate = _settingsObj._DalvoniaErrors.LastMachineDeleted;
                    break;
                case DalvoniaErrorCodes.ERROR_USER_ARCHIVED:
                    showDate = _settingsObj._DalvoniaErrors.LastMachineArchived;
                    break;
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_LIMIT_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_USER_COLD_STORAGE_QUOTA_EXCEED:
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_QUOTA_EXClEED:
                    {
                        showDate = _settingsObj._DalvoniaErrors.LastColdStorageExceeded;
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED:
                    {
                        showDate = _settingsObj._DalvoniaErrors.LastServerAuthCheck;
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_INSTANT:
                    {
                        showDate = _settingsObj._DalvoniaErrors.LastLowSpaceInstantError;
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_COLD:
                    {
                        showDate = _settingsObj._DalvoniaErrors.LastLowSpaceColdError;
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_CES:
                    {
                        showDate = _settingsObj._DalvoniaErrors.LastCESDiskFull;
                        break;
                    }
                 case DalvoniaErrorCodes.ERROR_BACKUP_DISABLED:
                    {
                        // The backup-disabled notice is due only while the main window exists and
                        // is visible. Otherwise the method returns false before the date is even
                        // read.
                        if (_MainUI == null || !_MainUI.Visible )
                            return false;
                        showDate = _settingsObj._DalvoniaErrors.LastBackupDisabledError;
                        break;
                    }
                default :
                    return false;
            }
            // Example with the default period: last shown at 09:00. A check at 08:59 the next day
            // gives 09:00 plus 24 hours, which is still in the future, so false; a check at 09:01
            // gives true.
            TimeSpan spanTime = new TimeSpan(24, 0, 0);
            if (code == DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_NEEDED)
            {
                spanTime = new TimeSpan(12, 0, 0);
            }
            else if (code == DalvoniaErrorCodes.ERROR_LOW_SPACE_INSTANT || code == DalvoniaErrorCodes.ERROR_LOW_SPACE_COLD)
            {
                // With storage alerts switched off, the low-space codes are not due whatever their
                // stored date.
                if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled == false)
                    return false;
                // A setting of 6 gives a six-hour repeat. A setting of 0 makes the notice due on
                // every check once its stored time has passed.
                spanTime = new TimeSpan(Settings.GetInstance().LowStorageWarningFrequencyHours, 0, 0);
            }
            // MinValue plus a span is still far in the past, so the first test alone would also
            // pass for a reset date. The second test states that case outright.
            if (showDate + spanTime < DateTime.Now || showDate == DateTime.MinValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the message that names the allowed connection types, read from the configured
        /// AllowedConnectionsTypes. Pairs are tested before single types, so when LAN, WiFi and 3G
        /// are all allowed the LAN and WiFi message is returned. The flag picks the summarized _S
        /// resource variant. When no type is allowed, the generic connection message is returned
        /// whatever the flag says.
        /// </summary>
        public static string sGetInvalidConnectionTypeErrorMessage(bool bShowSummerizedMessage = false)
        {
            ConnectionsType allowedConnectionType = new ConnectionsType(_settingsObj._Configurations.AllowedConnectionsTypes);
            if (allowedConnectionType.IsLAN && allowedConnectionType.IsWiFi)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_WIFI_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_WIFI", true);
            }
            else if (allowedConnectionType.IsLAN && allowedConnectionType.Is3G)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_3G_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_3G", true);
            }
            else if (allowedConnectionType.IsWiFi && allowedConnectionType.Is3G)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_3G_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_3G", true);
            }
            else if (allowedConnectionType.IsLAN)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN", true);
            }
            else if (allowedConnectionType.IsWiFi)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI", true);
            }
            else if (allowedConnectionType.Is3G)
            {
                if(bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_3G_S", true);
                else
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_3G", true);
            }
            else
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION", true);
        }

        /// <summary>
        /// Maps a code to a short localized status line. Codes without a case return String.Empty,
        /// and so does the invalid-connection case when the manager is not in the wrong-network
        /// state, so callers can test for an empty string. Codes share text: every quota and
        /// cold-storage code gives the quota-exceeded status, and every suspension code gives the
        /// suspended status.
        /// </summary>
        public static string GetErrorStatus(DalvoniaErrorCodes code)
        {
            string strErrorStatus = String.Empty;
            switch (code)
            {
                case DalvoniaErrorCodes.ERROR_ACCOUNT_EXPIRED:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_EXPIRED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_ACCOUNT_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_PROGRAM:
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_LIMIT_EXCEEDED:
                case DalvoniaErrorCodes.ERROR_USER_COLD_STORAGE_QUOTA_EXCEED:
                case DalvoniaErrorCodes.ERROR_COLD_STORAGE_QUOTA_EXClEED:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_QUOTA_EXCEEDED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_ACCOUNT_SUSPENDED:
                case DalvoniaErrorCodes.ERROR_USER_SUSPENDED:
                case DalvoniaErrorCodes.ERROR_MACHINE_SUSPENDED:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_SUSPENDED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_INVALID_USRNM:
                case DalvoniaErrorCodes.ERROR_INVALID_PSSWRD:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_STATUS_INVALID_CRED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_USER_ARCHIVED:
                    {
                        strErrorStatus = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_ARCHIVED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_USER_DELETED:
                    {
                        strErrorStatus = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_DELETED", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_UNCONFIRMED_EMAIL:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_CONFIRM_EMAIL_STATUS", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_SVR_CONNECTION:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION", true);
                        break;
                    }
                case DalvoniaErrorCodes.ERROR_LOW_SPACE_CES:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_ERR_CES_FULL_TT", true);
                        break;
                    }
                 case DalvoniaErrorCodes.ERROR_BACKUP_DISABLED:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_BACKUP_DISABLED_STATUS", true);
                        break;
                    }

                case DalvoniaErrorCodes.ERROR_INVALID_CONNECTION_TYPE:
                    {
                        // The connection-type message is returned only while the backup manager
                        // itself reports the wrong network type.
                        if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUP_MANAGER_STATUS_WRONG_NETWORK_TYPE)
                        {
                            strErrorStatus = sGetInvalidConnectionTypeErrorMessage();
                        }
                        break;
                    }

                case DalvoniaErrorCodes.ERROR_SVR_TOTAL_ALLOWED_CONNECTION:
                    {
                        strErrorStatus = GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_SAFE", true);
                        break;
                    }
            }
            return strErrorStatus;
        }

        /// <summary>
        /// Raised by ShowErrorDialog. The handler attached to it decides which thread and which
        /// form display the error.
        /// </summary>
        private static event ShowErrorDialogDelegate eventShowError;
        /// <summary>
        /// Shows the error form for a type. A visible form of the same type is only brought to the
        /// front, while a visible form of another type is closed first. Then either the existing
        /// instance is retyped and recentered or a new one is created, and it is shown modally,
        /// which blocks until the user closes it.
        /// </summary>
        private void ShowErrorInGUI(ErrorType type)
        {
            Console.WriteLine("ShowErrorInGUI ....");

            bool isopen = false;
            if (_errForm != null && _errForm.Visible == true)
            {
                if (_errForm.Type == type)
                {
                    isopen = true;
                    _errForm.BringToFront();
                }
                else
                {
                    // After Close the field still holds the instance, so the code below retypes it
                    // through SetErrorType instead of creating a new form.
                    _errForm.Close();
                }
            }

            if (!isopen)
            {
                if (_errForm == null)
                {
                    if (_MainUI != null && _MainUI.Visible)
                    {
                        Console.WriteLine("Create Error Form Instance with MainUI Parent");
                        _errForm = new Forms.ErrorForm(null, type);
                        Console.WriteLine("Center to MainUI Parent");
                        _errForm.CenterOnParent();
                    }
                    else
                    {
                        Console.WriteLine("Create Error Form Instance with NULL Parent");
                        _errForm = new Forms.ErrorForm(null, type);
                        Console.WriteLine("Center On Screen");
                        _errForm.CenterOnScreen();
                    }
                }
                else
                {
                    _errForm.SetErrorType(type);
                    if (_MainUI != null && _MainUI.Visible)
                        _errForm.CenterOnParent();
                    else
                        _errForm.CenterOnScreen();

                }
                _errForm.eventResetError += new Forms.ErrorForm.ResetOnlineError(ResetOnlineErrorPublic);
                _errForm.ShowModal();
            }
        }

        /// <summary>
        /// Handler for the custom UI event. It ignores any other event class and treats
        /// AssocieatedData as the ErrorType to show.
        /// </summary>
        private void OnShowErrorForm(Object sender, WX.Event evt)
        {
            UpdateTaskbarIconUIEvent<string> updateEvt = evt as UpdateTaskbarIconUIEvent<string>;
            if (updateEvt == null)
                return;

            if(updateEvt.AssocieatedData != null)
                ShowErrorInGUI((ErrorType)updateEvt.AssocieatedData); 
        }

        /// <summary>
        /// Static counterpart of ShowErrorInGUI. When called off the UI thread it re-enters itself
        /// through Invoke, passing the method name and the type. On the UI thread it makes the same
        /// reuse-or-replace check, then shows the form with Show(true), which returns without
        /// waiting for the form to close.
        /// </summary>
        private static void ShowError(ErrorType type)
        {
            Console.WriteLine("ShowError:: Now Will Add Pending Event for Show Error In GUI . with type : {0}", type);

            if (InvokeRequired)
            {
                Invoke("ShowError", new object[] { type });
            }
            else
            {

                Console.WriteLine("ShowError:: Entered before showing the dialog . error type : {0}", type);

                bool isopen = false;
                if (_errForm != null && _errForm.Visible == true)
                {
                    if (_errForm.Type== type)
                    {
                        isopen = true;
                        _errForm.BringToFront();
                    }
                    else
                    {
                        _errForm.Close();
                    }
                }

                // Unlike ShowErrorInGUI, a new ErrorForm is always created here, even when an
                // earlier instance exists but is hidden or closed.
                if (!isopen)
                {
                    if (_MainUI != null && _MainUI.Visible)
                    {
                        Console.WriteLine("Create Error Form Instance with MainUI Parent");
                        _errForm = new Forms.ErrorForm(null, type);
                        Console.WriteLine("Center to MainUI Parent");
                        _errForm.CenterOnParent();
                    }
                    else
                    {
                        Console.WriteLine("Create Error Form Instance with NULL Parent");
                        _errForm = new Forms.ErrorForm(null, type);
                        Console.WriteLine("Center On Screen");
                        _errForm.CentreOnScreen();
                    }
                    Console.WriteLine("Show Error Form Modal");
                    _errForm.eventResetError += new Forms.ErrorForm.ResetOnlineError(ResetOnlineErrorPublic);
                    _errForm.Show(true);
                    Console.WriteLine("After Show Error Form Modal");
                }
                 
                return;
            }         
        }


        /// <summary>
        /// ErrorHandler reaches the error form only through this event, so what appears depends on
        /// the handler attached to eventShowError.
        /// </summary>
        public static void ShowErrorDialog(ErrorType type)
        {
            eventShowError(type);
        }

        /// <summary>
        /// Holds the last password-check process that was started, so a new request is ignored
        /// while that process is still running.
        /// </summary>
        private static Process ProcServerError = null;
        /// <summary>
        /// Launches the password-check program from the root directory through the shell, in a
        /// normal visible window. A thrown exception and a null Process are both logged and end the
        /// attempt. A later call tries again once the stored process has exited.
        /// </summary>
        private static void ShowServerAuthError()
        {
            if (ProcServerError != null && ProcServerError.HasExited == false)
            {
                CoreStaticMembers.ologger.LogToFile("Server authentication app already running");
                return;
            }

            string serverAuthPath;
            try
            {
                serverAuthPath = _settingsObj._DalvoniaPaths.RootDirectory.AppendBS() + "DalvoniaPasswordCheck.exe";
                CoreStaticMembers.ologger.LogToFile("Server Auth Path: " + serverAuthPath);
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = serverAuthPath;
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                startInfo.WorkingDirectory = _settingsObj._DalvoniaPaths.RootDirectory;
                ProcServerError = Process.Start(startInfo);
                if (ProcServerError == null)
                {
                    CoreStaticMembers.ologger.LogToFile("Failed to start Server Auth Path: " + serverAuthPath);
                    return;
                }
            }
            catch (Exception ex1)
            {
                CoreStaticMembers.ologger.LogToFile("Failed to start Server Auth app", LogActionStatus.ACTION_STATUS_ERROR);
                CoreStaticMembers.ologger.LogToFile("Exception: " + ex1.Message, LogActionStatus.ACTION_STATUS_ERROR);
                return;
            }
        }

        public static bool IsAccessCheckSuccess = false;
        public static bool ShowOCR = false;

        /// <summary>
        /// Hands the core logger to the scheduler first. It then fills a fresh TaskSchedulerParams
        /// with the task names from the app configuration and the schedule, throttle, launcher
        /// path, server mode, account and branding values from the settings. Because the object is
        /// assigned to TaskScheduler.schedularSettings only after it is complete, the scheduler is
        /// not given a half-filled object.
        /// </summary>
        private static void TaskSchedulerUpdater()
        {
            TaskScheduler.tspOlogger = CoreStaticMembers.ologger;

            Platforms.TaskSchedulerParams schedulerSettings = new TaskSchedulerParams();
            Settings settings = Settings.GetInstance();
            schedulerSettings.startBackupTaskName = settings.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName", Settings.SettingsType.APP_CONFIG).ToString();
            schedulerSettings.endBackupTaskName = settings.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", Settings.SettingsType.APP_CONFIG).ToString();
            schedulerSettings.startThrottleTaskName = settings.GetValue("AppConfig:WindowsStartThrottleSchedulerTaskName", Settings.SettingsType.APP_CONFIG).ToString();
            schedulerSettings.endThrottleTaskName = settings.GetValue("AppConfig:WindowsEndThrottleSchedulerTaskName", Settings.SettingsType.APP_CONFIG).ToString();
            schedulerSettings.scheduleStartTime = settings._Configurations.ScheduleStartTime;
            schedulerSettings.scheduleEndTime = settings._Configurations.ScheduleEndTime;
            schedulerSettings.dalvoniaLauncherPath = settings._DalvoniaPaths.DalvoniaLauncherPath;
            schedulerSettings.scheduleDays = settings._Configurations.ScheduleDays;
            schedulerSettings.isServerMode = settings.IsServerMode();
            schedulerSettings.throttleStartTime = settings._Configurations.ThrottleStartTime;
            schedulerSettings.throttleEndTime = settings._Configurations.ThrottleEndTime;
            schedulerSettings.userName = settings._OnlineSettings.SystemAccount;
            schedulerSettings.IsBranded = settings._brandingVars.IsBranded;
            schedulerSettings.ProductName = settings._brandingVars.ProductName;           
            TaskScheduler.schedularSettings = schedulerSettings;
        }

        /// <summary>
        /// Main window. Its visibility decides where the error forms are centered and whether
        /// backup-disabled notices are due.
        /// </summary>
        private static MainSmall _MainUI = null;

        private static RestoreForm resForm = null;

        private static Thread _ThreadInvokeRestoreUI = null;
        private static Thread _AddQueueItemThread = null;
        private static Thread _ServerMessagingThread = null;
        private static EventWaitHandle _eventCMSync = null;
        public static volatile bool _bIsUserExit = false;
        /// <summary>
        /// During account teardown, HandleDeleteMachine calls AbortFlags on this instance.
        /// </summary>
        private static AccountManager accountManager = new AccountManager();
        public static volatile bool sbExitWasHit = false;

        public static StopMode _stopMode = StopMode.StopModeNone;

        public static bool _IsFirstBackupThread = true;

        private static bool _bDelayBackupStart = false;
        private static bool _bDelayServer = false;
        private static bool _bAddRemoveDetected = false;
        private static bool _bNeedToStart = true;
        private static Thread _BackupThread = null;
        private static DateTime _healthCheckTime = DateTime.Now;
        private static object _backupManagerLock = new object();

        private static bool _pinShowing = false;

        private static readonly object DashBoardLock = new object();

        private static Dictionary<String, DalvoniaWatcher.Monitor.USBDeviceWatcher.USBVolume> m_mapBSDNameToVolume = new Dictionary<string, DalvoniaWatcher.Monitor.USBDeviceWatcher.USBVolume>();
        private static ManualResetEvent m_evtTerminateSignal = new ManualResetEvent(false);

        private static bool _bTestMode = false;

        private static Thread _threadGetFlags = null;
        public static bool _IsFirstGetUserFlag = true;

        private static Thread _threadUptoDate = null;

        private static bool WithInstant = false;

        private static System.Timers.Timer _logsElapsedTimer = null;
        
        
        public static bool _IsFirstDelete = true;


        private static object _LockObjForParsing = new object();
        private static System.Timers.Timer _updateIdleTimer = null;
        private static Thread _remoteRestoreThread = null;
        private static string PROCESSNAMERESTORE = "QuavaNix";
        private static bool _bCheckUpdate = false;
        private static bool bPausingResuming = false;
        private static bool _bPauseResumeChange = false;
        private static object _LastErrorLock = new object();
        private static System.Timers.Timer _DelayStartTimer = null;

        /// <summary>
        /// ErrorHandler sets this when backup is disabled, and nothing in this file sets it back to
        /// false.
        /// </summary>
        private static bool _isSearchOnly = false;

        /// <summary>
        /// Shows the blocking OK-only message box for five codes and returns without showing
        /// anything for any other code. The box is given _MainUI as its parent and is centered on
        /// it when it exists, otherwise on the screen. ShowModal blocks until the user closes the
        /// box.
        /// </summary>
        public static void ShowSimpleErrorMessage(DalvoniaErrorCodes code, string data = "")
        {

            SimpleErrorMessage.SimpleError error = SimpleErrorMessage.SimpleError.NoErrSpecified;
            switch ((int)code)
            {

                case (int)DalvoniaErrorCodes.ERROR_SUBSCRIPTION:
                    error = SimpleErrorMessage.SimpleError.ErrorSubscription;
                    break;
                case (int)DalvoniaErrorCodes.ERROR_GO_PREMIUM:
                    error = SimpleErrorMessage.SimpleError.ErrorGoPremium;
                    break;
                case (int)DalvoniaErrorCodes.ERROR_SVR_AUTHENTICATION_FAILED:
                    error = SimpleErrorMessage.SimpleError.ErrorServerAuthentication;
                    break;
                case (int)DalvoniaErrorCodes.ERROR_SVR_CONNECTION:
                    error = SimpleErrorMessage.SimpleError.ConnectionError;
                    break;
                case (int)DalvoniaErrorCodes.ERROR_FRAMEWORK_VERSION:
                    error = SimpleErrorMessage.SimpleError.FrameworkError;
                    break;
                default:
                    return;
            }

            
            SimpleErrorMessage errMsg = new SimpleErrorMessage(_MainUI, error, data, SimpleErrorMessage.BlockMode.Blocking,SimpleErrorMessage.MessageButtons.ButtonsOk, null);
            if (_MainUI != null )
                errMsg.CentreOnParent();
            else
                errMsg.CentreOnScreen();
            errMsg.ShowModal();
           
        }

        /// <summary>
        /// Returns true for three codes only. ShowSimpleErrorMessage also accepts the go-premium
        /// and authentication-failed codes, so the two lists are kept separately and a change to
        /// one does not update the other.
        /// </summary>
        public static bool IsSimpleError(DalvoniaErrorCodes code)
        {
            switch ((int)code)
            {
                case (int)DalvoniaErrorCodes.ERROR_SUBSCRIPTION:
                case (int)DalvoniaErrorCodes.ERROR_SVR_CONNECTION:
                case (int)DalvoniaErrorCodes.ERROR_FRAMEWORK_VERSION:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs ErrorHandler with bForce set, so the notice appears even when it would normally be
        /// throttled, and no new show time is stored for it.
        /// </summary>
        public static void ShowComplexActivationError(DalvoniaErrorCodes code)
        {
            ErrorHandler(code, true);
        }

        /// <summary>
        /// Pairs an error code with a dictionary of named string values.
        /// </summary>
        private class PARAM
        {
            public DalvoniaErrorCodes errorCode;
            public Dictionary<string, string> param;
            public PARAM()
            {
            }
        }
    }
}
