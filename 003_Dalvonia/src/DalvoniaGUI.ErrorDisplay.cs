using System;
using System.Windows.Forms;
using System.Security.Principal;
using GenieLog;
using System.Diagnostics;
using System.Threading;
using System.Security.AccessControl;
using ZetaLongPaths;
using DalvoniaSharedLib;
using System.IO;
using Dalvonia.CommonTypes;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dalvonia
{
    partial class DalvoniaGUI : SharedEvents
    {
        /// <summary>
        /// Only one server authentication helper runs at a time. If the previous process is still
        /// alive, the call only logs and returns, so repeated auth errors never start a second
        /// copy.
        /// </summary>
        private static void ShowServerAuthError()
        {
            if (ProcServerError != null && !ProcServerError.HasExited)
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Server authentication app already running");
                return;
            }
            try
            {
                String SeverAuthPath = GHelper.AddBS(_settingsObj._DalvoniaPaths.RootDirectory) + Settings.GetInstance().DalvoniaPWCheckAppName;
                if (CommonTypes.CoreStaticMembers.ologger != null)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Server Auth Path: " + SeverAuthPath);
                }
                // UseShellExecute is true, so the file is started through the shell. With shell
                // execute, Process.Start can return null without throwing, which is why null is
                // checked below as well as exceptions.
                ProcServerError = Process.Start(new ProcessStartInfo
                {
                    FileName = SeverAuthPath,
                    CreateNoWindow = false,
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Normal,
                    WorkingDirectory = _settingsObj._DalvoniaPaths.RootDirectory
                });
                if (ProcServerError == null && CommonTypes.CoreStaticMembers.ologger != null)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to start Server Auth Path: " + SeverAuthPath);
                }
            }
            catch (Exception ex)
            {
                if (CommonTypes.CoreStaticMembers.ologger != null)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to start Server Auth app", LogActionStatus.Failure, LogActionType.Error);
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Exception: " + ex.Message, LogActionStatus.Failure, LogActionType.Error);
                }
            }
        }

        /// <summary>
        /// Only these three codes count as simple. ShowSimpleErrorMessage also maps the go-premium
        /// and server-authentication codes, but this check reports those as not simple.
        /// </summary>
        public static bool IsSimpleError(DalvoniaErrorCodes code)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_SUBSCRIPTION:
                case DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION:
                case DalvoniaErrorCodes.IDS_FRAMEWORK_ERROR:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Codes outside the switch return without any dialog. The dialog is modal and blocking, so
        /// the caller waits until the user presses OK.
        /// </summary>
        public static void ShowSimpleErrorMessage(DalvoniaErrorCodes code, string data = "")
        {
            SimpleErrorMessage.SimpleError err = SimpleErrorMessage.SimpleError.NoErrSpecified;
            switch (code)
            {
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_SUBSCRIPTION:
                    err = SimpleErrorMessage.SimpleError.ErrorSubscription;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_GO_PREMIUM:
                    err = SimpleErrorMessage.SimpleError.ErrorGoPremium;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_SERVER_AUTHENTICATION_CHECK_FAILED:
                    err = SimpleErrorMessage.SimpleError.ErrorServerAuthentication;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION:
                    err = SimpleErrorMessage.SimpleError.ConnectionError;
                    break;
                case DalvoniaErrorCodes.IDS_FRAMEWORK_ERROR:
                    err = SimpleErrorMessage.SimpleError.FrameworkError;
                    break;
                default:
                    return;
            }
            // When _GUI is null, the dialog gets a null logger rather than failing here.
            SimpleErrorMessage errorMessage = new SimpleErrorMessage(err, data, SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, _GUI?.GUIlogger)
            {
                StartPosition = FormStartPosition.CenterScreen,
                ShowIcon = true,
                ShowInTaskbar = true,
            };
            errorMessage.ShowDialog();
        }

        /// <summary>
        /// Codes that ErrorForm maps to NotImplemented show nothing.
        /// </summary>
        public static void ShowComplexActivationError(DalvoniaErrorCodes code)
        {
            ErrorType errType = Forms.ErrorForm.GetErrorType(code);
            if (errType != ErrorType.NotImplemented)
            {
                Forms.ErrorForm err = new Forms.ErrorForm(errType);
                err.StartPosition = FormStartPosition.CenterParent;
                err.ShowDialog();
            }
        }

        private static event ShowErrorDialogDelegate eventShowError;

        /// <summary>
        /// Keeps a single ErrorForm on screen. A repeat of the visible type only restores and
        /// focuses it. A different type closes the old form and opens a new modal one.
        /// </summary>
        private static void ShowError(ErrorType type)
        {
            bool isSameError = false;

            if (_errForm != null && _errForm.Visible)
            {
                if (_errForm.InvokeRequired)
                {
                    // The form belongs to another thread, so the call is re-run on that thread and
                    // this invocation ends. The type test below then runs on the form's own
                    // thread.
                    _errForm.Invoke(new ShowErrorDialogDelegate(ShowError), new object[] { type });
                    return;
                }
                if (_errForm.Type == type)
                {
                    isSameError = true;
                    _errForm.WindowState = FormWindowState.Normal;
                    GMessageBox.Win32.SetForegroundWindow(_errForm.Handle);
                    _errForm.Focus();
                    return;
                }
                else
                {
                    // The old form is closed before _errForm is replaced, so two error forms are
                    // never open at once through this path.
                    _errForm.Close();
                }
            }

            if (!isSameError)
            {
                _errForm = new Forms.ErrorForm(type);
                _errForm.WindowState = FormWindowState.Normal;
                _errForm.BringToFront();
                _errForm.Focus();
                _errForm.StartPosition = FormStartPosition.CenterScreen;
                // Closing the form can reset the online error through ResetOnlineErrorPublic.
                _errForm.eventResetError += ResetOnlineErrorPublic;
                _errForm.ShowDialog();
            }

        }

        /// <summary>
        /// The event is raised without a null check, so calling this before any handler is
        /// subscribed throws NullReferenceException.
        /// </summary>
        public static void ShowErrorDialog(ErrorType type)
        {
            // Call the event.
            eventShowError(type);
        }

        public static void ShowCESNotificationDialog(CopyEncryptAndShipWizard.CESDashboardNotifications.Mode mode)
        {
            // Call the event.
            eventCESShowError(mode);
        }

        private static event ShowCESErrorDialogDelegate eventCESShowError;

        /// <summary>
        /// Unlike ShowError, any visible CES notification blocks a new one whatever its mode. A
        /// second request while one is shown is dropped, not queued.
        /// </summary>
        private static void ShowCESNotification(CopyEncryptAndShipWizard.CESDashboardNotifications.Mode mode)
        {
            bool isSameError = false;

            if (_cesErrForm != null && _cesErrForm.Visible)
            {
                if (_cesErrForm.InvokeRequired)
                {
                    _cesErrForm.Invoke(new ShowCESErrorDialogDelegate(ShowCESNotification), new object[] { mode });
                    return;
                }
                isSameError = true;
            }

            if (!isSameError)
            {
                _cesErrForm = new CopyEncryptAndShipWizard.CESDashboardNotifications(mode);
                _cesErrForm.WindowState = FormWindowState.Normal;
                _cesErrForm.BringToFront();
                _cesErrForm.Focus();
                _cesErrForm.StartPosition = FormStartPosition.CenterScreen;
                _cesErrForm.eventResetCESError += ResetOnlineErrorPublic;
                _cesErrForm.ShowDialog();
                // ShowDialog blocks, so this check runs only after the user closes the
                // notification. The CES job is stopped only when the form reports a ship device.
                if (_cesErrForm.IsShipDevice())
                {
                    oBackupManager.vStopCESJob();
                }
            }
        }

        /// <summary>
        /// Records when an error was last shown, so IsNeedShowError can hold it back. Several codes
        /// share one slot: showing any hot quota code also silences the other hot quota codes. The
        /// code-to-slot mapping must match IsNeedShowError exactly, or an error will be throttled
        /// against the wrong date. The settings are saved even for codes that change no slot.
        /// </summary>
        public static void UpdateAndSaveErrors(DalvoniaErrorCodes code, DateTime showDate)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_EXPIRED:
                    _settingsObj._DalvoniaErrors.LastAccountExpired = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                    _settingsObj._DalvoniaErrors.LastAccountQuotaExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastAccountSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_PASSWORD:
                    _settingsObj._DalvoniaErrors.LastInvalidPassword = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_USERNAME:
                    _settingsObj._DalvoniaErrors.LastInvalidUsername = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ZERO_USER_QUOTA_EXCEEDED:
                    _settingsObj._DalvoniaErrors.LastUserQuotaExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_MACHINE_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastMachineSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_SUSPENDED:
                    _settingsObj._DalvoniaErrors.LastUserSuspended = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_DELETED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_MACHINE_DELETED:
                    _settingsObj._DalvoniaErrors.LastMachineDeleted = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_UNCONFIRMED_EMAIL:
                    _settingsObj._DalvoniaErrors.LastUnconfirmedEmail = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_ARCHIVED:                
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_SQL_SERVER_ARCHIVED:
                    _settingsObj._DalvoniaErrors.LastMachineArchived = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_COLD_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ZERO_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ZERO_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                    _settingsObj._DalvoniaErrors.LastColdStorageExceeded = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_SERVER_BACKUPERROR:
                    _settingsObj._DalvoniaErrors.LastServerAuthCheck = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_INSTANT:
                    _settingsObj._DalvoniaErrors.LastLowSpaceInstantError = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_RETRIEVE:
                    _settingsObj._DalvoniaErrors.LastLowSpaceColdError = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_CES_FULL:
                    _settingsObj._DalvoniaErrors.LastCESDiskFull = showDate;
                    break;
                case DalvoniaErrorCodes.ERR_BACKUP_IS_DISABLED:
                    _settingsObj._DalvoniaErrors.LastBackupDisabledError = showDate;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HOME_DELETION:
                    _settingsObj._DalvoniaErrors.LastHomeDeletion = showDate;
                    break;
            }
            _settingsObj.SaveDalvoniaErrors();
        }

        /// <summary>
        /// Decides whether a throttled error may be shown again. Codes not listed here return false
        /// and are never shown through this path. Returning true does not record the showing; the
        /// caller must call UpdateAndSaveErrors.
        /// </summary>
        public static bool IsNeedShowError(DalvoniaErrorCodes code)
        {
            DateTime lastShowDate = DateTime.MinValue;
            switch (code)
            {
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_EXPIRED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastAccountExpired;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastAccountQuotaExceeded;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_SUSPENDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastAccountSuspended;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_PASSWORD:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastInvalidPassword;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_USERNAME:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastInvalidUsername;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ZERO_USER_QUOTA_EXCEEDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastUserQuotaExceeded;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_MACHINE_SUSPENDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastMachineSuspended;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_SUSPENDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastUserSuspended;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_UNCONFIRMED_EMAIL:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastUnconfirmedEmail;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_DELETED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_MACHINE_DELETED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastMachineDeleted;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_ARCHIVED:                
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_SQL_SERVER_ARCHIVED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastMachineArchived;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_COLD_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ZERO_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_HOT_ZERO_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastColdStorageExceeded;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_SERVER_BACKUPERROR:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastServerAuthCheck;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_INSTANT:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastLowSpaceInstantError;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_RETRIEVE:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastLowSpaceColdError;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_CES_FULL:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastCESDiskFull;
                    break;
                case DalvoniaErrorCodes.ERR_BACKUP_IS_DISABLED:
                    // The backup-disabled error is only considered while the main window exists
                    // and is visible. Otherwise it is refused without reading or changing its
                    // stored date.
                    if (_MainUI == null || !_MainUI.Visible)
                        return false;
                    lastShowDate = _settingsObj._DalvoniaErrors.LastBackupDisabledError;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HOME_DELETION:
                    lastShowDate = _settingsObj._DalvoniaErrors.LastHomeDeletion;
                    break;
                default:
                    return false;
            }
            // The default gap is 24 hours. The server backup error and home deletion use 12 hours,
            // and the low-space errors use the configured frequency. For example, a setting of 6
            // allows one warning every 6 hours.
            TimeSpan showTimeSpan = new TimeSpan(24, 0, 0);
            if(code == DalvoniaErrorCodes.IDS_ERR_SERVER_BACKUPERROR || code == DalvoniaErrorCodes.IDS_ERR_HOME_DELETION)
                showTimeSpan = new TimeSpan(12, 0, 0);
            else if (code == DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_INSTANT ||
                code == DalvoniaErrorCodes.IDS_ERR_NOT_ENOUGH_SPACE_IN_Z_FOLDER_RETRIEVE)
            {
                // When storage alerts are turned off, both low-space errors are suppressed
                // entirely, whatever their last date.
                if (!Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                    return false;
                else
                    showTimeSpan = new TimeSpan(Settings.GetInstance().LowStorageWarningFrequencyHours, 0, 0);
            }
            // DateTime.MinValue means never shown, so the first occurrence always passes. For
            // example, with last shown at 08:00 and a 24 hour gap, the error is allowed again only
            // after 08:00 the next day; with a 12 hour gap, after 20:00 the same day. Local time
            // is compared, so a clock change moves the window.
            if (lastShowDate + showTimeSpan < DateTime.Now || lastShowDate == DateTime.MinValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The order of the tests matters. Metered is checked first, then the two-type
        /// combinations, then single types, so a LAN and WiFi setting never falls through to the
        /// LAN-only text. Passing true picks the shorter _S text. The final generic text has no
        /// short form.
        /// </summary>
        public static string sGetInvalidConnectionTypeErrorMessage(bool bShowSummerizedMessage = false)
        {
            ConnectionsType connSet = new ConnectionsType(_settingsObj._Configurations.AllowedConnectionsTypes);
            if (connSet.IsConnectionMetered())
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_METERED_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_METERED");

            }
            if (connSet.IsLAN && connSet.IsWiFi)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_WIFI_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_WIFI");
            }
            if (connSet.IsLAN && connSet.Is3G)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_3G_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_3G");
            }
            if (connSet.IsWiFi && connSet.Is3G)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_3G_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_3G");
            }
            if (connSet.IsLAN)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_LAN");
            }
            if (connSet.IsWiFi)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI");
            }
            if (connSet.Is3G)
            {
                if (bShowSummerizedMessage)
                    return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_3G_S");
                return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_3G");
            }
            return GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION");
        }

        /// <summary>
        /// Codes not listed return an empty string. The cold daily and monthly quota codes fall
        /// under the general quota text. Only their separate _STATUS codes get their own texts,
        /// while the hot daily and monthly codes each get their own.
        /// </summary>
        public static string GetErrorStatus(DalvoniaErrorCodes code)
        {
            string status = string.Empty;
            switch (code)
            {
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_EXPIRED:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_EXPIRED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ZERO_USER_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_COLD_QUOTA_EXCEEDED: 
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_QUOTA_EXCEEDED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_ACCOUNT_SUSPENDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_SUSPENDED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_MACHINE_SUSPENDED:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_SUSPENDED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_USERNAME:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_INVALID_PASSWORD:
                    status = GHelper.GetResourceString("IDS_STATUS_INVALID_CRED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_ARCHIVED:                
                    status = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_ARCHIVED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_SQL_SERVER_ARCHIVED:
                    status = GHelper.GetResourceString("ERR_ONLINE_SQL_SERVER_ARCHIVED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_USER_DELETED:
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_MACHINE_DELETED:
                    status = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_DELETED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ONLINE_UNCONFIRMED_EMAIL:
                    status = GHelper.GetResourceString("IDS_CONFIRM_EMAIL_STATUS");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION:
                    status = GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_CES_FULL:
                    status = GHelper.GetResourceString("IDS_ERR_CES_FULL_TT");
                    break;
                case DalvoniaErrorCodes.ERR_BACKUP_IS_DISABLED:
                    status = GHelper.GetResourceString("IDS_BACKUP_DISABLED_STATUS");
                    break;
                case DalvoniaErrorCodes.ERR_USER_BLOCKED:
                    status = GHelper.GetResourceString("IDS_USER_BLOCKED");
                    break;
                case DalvoniaErrorCodes.ERR_USER_DATAAREA_NOT_SENT:
                    status = GHelper.GetResourceString("IDS_MACHINE_GUID_NOT_SENT");
                    break;
                case DalvoniaErrorCodes.ERR_CONNECTION_TYPE_TERMINATED:
                    // A connection-type stop yields text only while the backup manager is actually
                    // in ConnectionTypeForbidden. Otherwise the status stays empty.
                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ConnectionTypeForbidden)
                        status = sGetInvalidConnectionTypeErrorMessage();
                    break;
                case DalvoniaErrorCodes.ERR_METERED_CONNECTION_TERMINATED:
                    status = GHelper.GetResourceString("IDS_ERR_ONLINE_CONNECTION_JUST_WIFI_SAFE");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_SERVER_ACCOUNT_BLOCKED_BY_IP_ADDRESS:
                    status = GHelper.GetResourceString("IDS_STATUS_BLOCKED_IP_ADDRESS");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_DAILY_QUOTA_EXCEEDED:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_HOT_DAILY_QUOTA_EXCEEDED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_HOT_ACCOUNT_MONTHLY_QUOTA_EXCEEDED:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_HOT_MONTHLY_QUOTA_EXCEEDED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_DAILY_QUOTA_EXCEEDED_STATUS:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_COLD_DAILY_QUOTA_EXCEEDED");
                    break;
                case DalvoniaErrorCodes.IDS_ERR_COLD_ACCOUNT_MONTHLY_QUOTA_EXCEEDED_STATUS:
                    status = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_COLD_MONTHLY_QUOTA_EXCEEDED");
                    break;
            }
            return status;
        }

        /// <summary>
        /// The logon-failure marker file is looked for first under the generic company and product
        /// folders in common application data, then under COMPANY_NAME and PRODUCT_NAME. Finding
        /// either counts as a logon error.
        /// </summary>
        public static bool IsServerLogonError()
        {
            string CommonAppFolder
                 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            bool isLogonError = ZlpIOHelper.FileExists(ZlpPathHelper.Combine(ZlpPathHelper.Combine(
                ZlpPathHelper.Combine(CommonAppFolder, Settings.GetInstance().COMPANY_NAME_GENERIC), 
                Settings.GetInstance().PRODUCT_NAME_GENERIC), LOG_ON_FAILURE_FILE));
            if (!isLogonError)
            {
                isLogonError = ZlpIOHelper.FileExists(ZlpPathHelper.Combine(ZlpPathHelper.Combine(
                    ZlpPathHelper.Combine(CommonAppFolder, COMPANY_NAME),
                    PRODUCT_NAME), LOG_ON_FAILURE_FILE));
            }
            return isLogonError;
        }

        // *****************************************************
        // * TELEMETRY CODE ********************************
        // *****************************************************
        static void CurrentDomain_UnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            // Everything before the reporter is wrapped in catch-all blocks, so a failure in
            // branding lookup or event-log writing can never stop the exception reporter from
            // being shown.
            try
            {
                string applicationName = PRODUCT_NAME;
                try
                {
                    Settings settingsObj = Settings.GetInstance();
                    // Branded builds log under the branded product name. If settings cannot be
                    // read, the default product name is kept.
                    applicationName = settingsObj._brandingVars.IsBranded ? settingsObj._brandingVars.ProductName : PRODUCT_NAME;
                }
                catch { }
                // The source name always ends in "Exceptions", for example a product named X logs
                // under XExceptions.
                applicationName += "Exceptions";

                var exception = (Exception)e.ExceptionObject;

                
                try
                {
                    // Creating an event source usually needs administrative rights. Without them
                    // this throws, the inner catch swallows it, and no event-log entry is written.
                    if (!EventLog.SourceExists(applicationName))
                    {
                        EventLog.CreateEventSource(applicationName, "Application");
                    }

                    // Create an EventLog instance and assign its source.
                    var myLog = new EventLog();
                    myLog.Source = applicationName;

                    // Write an informational entry to the event log.    
                    myLog.WriteEntry(exception.Message + "\n\nStack Trace:\n" + exception.StackTrace);
                }
                catch (Exception)
                {
                }
            }catch(Exception) { }
            ExceptionReporting.ExceptionReporter reporter = new ExceptionReporting.ExceptionReporter();
            reporter.Show(new[] { (Exception)e.ExceptionObject });
        }

        /// <summary>
        /// Power rules: while charging, a backup paused for power is resumed. On battery power with
        /// a battery present, a charge of 10% or less pauses the backup. A charge from 11% to 19%
        /// switches a Normal CPU mode to the slower mode. At 20% and above nothing changes.
        /// </summary>
        private void CheckPowerState()
        {
            System.Windows.Forms.PowerLineStatus status = SystemInformation.PowerStatus.PowerLineStatus;
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Power Line state: " + status.ToString());
            System.Windows.Forms.BatteryChargeStatus status1 = SystemInformation.PowerStatus.BatteryChargeStatus;
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Charge state: " + status1.ToString());

            bool isNoSystemBattery = status1 == BatteryChargeStatus.NoSystemBattery;
            CommonTypes.CoreStaticMembers.ologger.LogToFile("Charge state: " + (isNoSystemBattery ? "No battery" : "battery exist"));

            bool isCharging = status1 == BatteryChargeStatus.Charging;
            bool isOffline = (PowerLineStatus.Offline == status);

            // BatteryLifePercent is a fraction, and the cast truncates it. For example, 0.199
            // becomes 19, which falls in the low band, not at 20.
            int chargePercentage = (int)(SystemInformation.PowerStatus.BatteryLifePercent * 100);
            CommonTypes.CoreStaticMembers.ologger.LogToFile(string.Format("Charge percentage: {0}%", chargePercentage));

            CommonTypes.CoreStaticMembers.ologger.LogToFile("Charge state INT: " + Convert.ToInt32(status1));
            // BatteryChargeStatus is a flags value, so Charging is tested by bit. A status such as
            // High with Charging resumes here, even though the equality test in isCharging is
            // false for it.
            if ((status1 & BatteryChargeStatus.Charging) == BatteryChargeStatus.Charging)
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Resuming backup due to battery charging");

                // Only a pause caused by power is undone. A pause for any other reason is left
                // alone.
                if (_stopMode == StopMode.StopModePower)
                {
                    _stopMode = StopMode.StopModeNone;
                    oBackupManager.vResumeBackup();
                }
            }
            else if (isOffline && !isCharging && !isNoSystemBattery)
            {
                if (chargePercentage <= 10)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Battery is critical need to pause backup");
                    // The backup is not re-paused if it is already paused, so a pause made for
                    // another reason is not relabelled as a power stop.
                    if (oBackupManager != null && oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.Paused)
                    {
                        _stopMode = StopMode.StopModePower;
                        oBackupManager.vPauseBackup();
                    }
                }
                else if (chargePercentage < 20)
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("Battery charge is low, switching to smart mode");

                    // The CPU mode is lowered only from Normal, so a mode the user already chose
                    // is not overridden.
                    if (oBackupManager.vGetCurrentCPUMode() == CommonTypes.eunmCPUMode.Normal)
                    {
                        oBackupManager.vChangeCPUMode(false);
                    }
                }
            }
        }

        #region FilterDACL

        public static void SetKernelObjectDACL(string objectName)
        {
            IntPtr pdacl = IntPtr.Zero;
            SECURITY_INFORMATION DACL = SECURITY_INFORMATION.Dacl;

            // The Everyone SID is built here. Translate throws if the SID cannot be mapped to an
            // account on this machine.
            var everyoneSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            everyoneSID.Translate(typeof(NTAccount));

            ConvertStringSidToSid(everyoneSID.ToString(), ref pdacl);
            SetNamedSecurityInfoW(objectName, SE_OBJECT_TYPE.SE_KERNEL_OBJECT, DACL, pdacl, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        #endregion
    
        /// <summary>
        /// Passes a string to the background service through named kernel objects. It opens the
        /// service's mutex and event by the names held in the app settings, serializes the message,
        /// and waits up to 10 seconds for the mutex. It then writes the bytes into the named shared
        /// mapping, releases the mutex, and signals the event. The return value is whether the
        /// mutex was acquired in time. If the named objects do not exist, for example because the
        /// service is not running, it returns false.
        /// </summary>
        public static bool SendServerMessage(string message)
        {
            Mutex kernelEvent = null;
            bool isMessageSent = false;
            bool isMutexOwned = false;
            try
            {
                string mutexObj = (string)_settingsObj.GetValue("mutexs:GUID_SERVER_COMM", Settings.SettingsType.StoreAppSettings);
                string eventHandler = (string)_settingsObj.GetValue("mutexs:GUID_SERVER_EVENT", Settings.SettingsType.StoreAppSettings);
                string memoryMap = (string)_settingsObj.GetValue("mutexs:GUID_SERVER_MAPPING", Settings.SettingsType.StoreAppSettings);

                if (_GUI.GUIlogger != null) _GUI.GUIlogger.LogToFile("SendServerMessage >>>>> Before Open Existing Mutex");
                kernelEvent = Mutex.OpenExisting(mutexObj, MutexRights.Modify | MutexRights.Synchronize);
                if (_GUI.GUIlogger != null) _GUI.GUIlogger.LogToFile("SendServerMessage >>>>> After Open Existing Mutex");
                var myEvent = EventWaitHandle.OpenExisting(eventHandler, EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize);

                MemoryStream memoryStreamSerialization = new MemoryStream();
                BinaryFormatter formatterSerialization = new BinaryFormatter();
                formatterSerialization.Serialize(memoryStreamSerialization, (object)message);

                // A 10 second wait, so a busy or stuck service cannot block the caller
                // indefinitely.
                isMessageSent = kernelEvent.WaitOne(10000, false);
                isMutexOwned = isMessageSent;
                if (!isMessageSent)
                    return false;

                // The mapping is sized to the serialized length of this message, for example 60
                // bytes for a 60-byte stream.
                NAT.INFRA.MemoryMappedFile memory = new NAT.INFRA.MemoryMappedFile("", NAT.INFRA.MapProtection.PAGE_READWRITE, NAT.INFRA.MapAccess.FILE_MAP_ALL_ACCESS, memoryStreamSerialization.Length, memoryMap);
                Stream myStream = memory.MapView(NAT.INFRA.MapAccess.FILE_MAP_ALL_ACCESS, 0, (int)memoryStreamSerialization.Length, "");

                // GetBuffer can return a buffer larger than the data, so only Length bytes are
                // written.
                myStream.Write(memoryStreamSerialization.GetBuffer(), 0, (int)memoryStreamSerialization.Length);
                myStream.Flush();
                myStream.Close();

                if (_GUI.GUIlogger != null) _GUI.GUIlogger.LogToFile("SendServerMessage >>>>> Before Release Mutex");
                if (kernelEvent != null) { kernelEvent.ReleaseMutex(); isMutexOwned = false; }
                if (_GUI.GUIlogger != null) _GUI.GUIlogger.LogToFile("SendServerMessage >>>>> After Release Mutex");
                // The event is set only after the data is written and the mutex released, so the
                // service wakes to a complete message it can lock and read.
                myEvent.Set();
            }
            catch (WaitHandleCannotBeOpenedException ex)
            {
                if (_GUI.GUIlogger != null)
                {
                    _GUI.GUIlogger.LogToFile("SendServerMessage >>> CannotBeOpenedException: " + ex.Message, LogActionStatus.Failure, LogActionType.Error);
                }
                if (kernelEvent != null && isMutexOwned)
                    kernelEvent.ReleaseMutex();
            }
            catch (Exception ex)
            {
                if (_GUI.GUIlogger != null)
                {
                    _GUI.GUIlogger.LogToFile("SendServerMessage >>> GeneralException: " + ex.Message, LogActionStatus.Failure, LogActionType.Error);
                }
                if (kernelEvent != null && isMutexOwned)
                    kernelEvent.ReleaseMutex();
            }

            return isMessageSent;
        }
    }
}
