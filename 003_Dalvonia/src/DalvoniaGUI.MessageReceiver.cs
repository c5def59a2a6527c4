/*
 * Runs a background loop that takes string commands from other processes through named kernel
 * objects and passes each one to ExecuteAction. It also declares the static state, delegates and
 * interop types that the partial class shares. MessageReceiverThread first opens or creates a
 * mutex, a manual-reset event and a 2048-byte named mapping, reading their names from the Mutexes
 * settings and granting rights to everyone. Each round waits for the event, resets it, takes the
 * mutex, deserializes one string from the start of the mapping, runs it and releases the mutex.
 * Setting m_evtTerminateSignal ends the loop at either wait.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using GenieLog;
using NAT.INFRA;
using Dalvonia.ADDeployment;
using Dalvonia.CommClient;
using Dalvonia.CommonTypes;
using Dalvonia.CopyEncryptAndShipWizard;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Timer = System.Timers.Timer;

namespace Dalvonia
{ 
    internal partial class DalvoniaGUI : SharedEvents
    {
        /// <summary>
        /// Takes an unused object argument, which matches the ParameterizedThreadStart shape. It
        /// returns only when the terminate signal fires or the thread is aborted.
        /// </summary>
        public static void MessageReceiverThread(Object o)
        {
            // An empty culture name gives the invariant culture, so formatting and parsing on this
            // thread do not depend on the user's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            Mutex m_clientmutex = null;
            EventWaitHandle m_evtmessageposted = null;
            MemoryMappedFile m_mappedfile = null;
            // Each constructor below overwrites bCreated, and nothing reads it afterwards.
            bool bCreated = false;

            try
            {
                MutexSecurity mutexsecurity = new MutexSecurity();
                SecurityIdentifier sec_user = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // The World SID with Synchronize and Modify lets processes under any account wait
                // on and release this mutex.
                MutexAccessRule mutex_rule = new MutexAccessRule(sec_user, MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow);
                mutexsecurity.AddAccessRule(mutex_rule);

                Settings settingsInst = Settings.GetInstance();
                String guid_servercomm = (string)settingsInst.GetValue("mutexs:GUID_SERVER_COMM", Settings.SettingsType.Mutexes);
                String guid_serverevent = (string)settingsInst.GetValue("mutexs:GUID_SERVER_EVENT", Settings.SettingsType.Mutexes);
                String guid_servermapping = (string)settingsInst.GetValue("mutexs:GUID_SERVER_MAPPING", Settings.SettingsType.Mutexes);

                // Passing initiallyOwned false means construction never takes ownership, even when
                // the mutex is new; the loop acquires it only through WaitAny.
                m_clientmutex = new Mutex(false, guid_servercomm, out bCreated, mutexsecurity);

                EventWaitHandleSecurity _annoyingSecurity = new EventWaitHandleSecurity();

                EventWaitHandleAccessRule _waitHandleRule = new EventWaitHandleAccessRule(sec_user,
                  EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize,
                    AccessControlType.Allow);

                _annoyingSecurity.AddAccessRule(_waitHandleRule);

                // Manual reset keeps a post signaled until the explicit Reset in the loop, so a
                // post that arrives before the wait begins is not lost.
                m_evtmessageposted = new EventWaitHandle(false, EventResetMode.ManualReset, guid_serverevent, out bCreated, _annoyingSecurity);


                // The 2048-byte size caps the serialized message, and the loop maps the same 2048
                // bytes when reading.
                m_mappedfile = new MemoryMappedFile("", MapProtection.PageReadWrite, MapAccess.MapWrite | MapAccess.MapRead | MapAccess.MapOverlapped, 2048, guid_servermapping);
                SetKernelObjectDACL(guid_servermapping);
            }
            catch (Exception)
            {

            }

            // Order matters: index 0 is the work handle and index 1 is the terminate event, and
            // the checks below compare against 1. WaitAny returns the lowest signaled index, so if
            // a message and terminate are both pending, the message is handled first.
            WaitHandle[] messageposted_waiters = { m_evtmessageposted, m_evtTerminateSignal };
            WaitHandle[] mutex_waiters = { m_clientmutex, m_evtTerminateSignal };
            bool bReleaseMutex = false;
            while (true)
            {
                try
                {
                    CoreStaticMembers.ologger.LogToFile("Waiting for 'Message posted' event to be triggered by a client", LogActionStatus.Information, LogActionType.ProgramStart);
                    int signaltype = WaitHandle.WaitAny(messageposted_waiters);
                    if (signaltype == 1)
                    {
                        CoreStaticMembers.ologger.LogToFile("Terminate Signal has been received while waiting for command", LogActionStatus.Information, LogActionType.ProgramStart);
                        // Resetting the manual-reset terminate event leaves it unsignaled, so a
                        // later run of this loop does not exit at once.
                        m_evtTerminateSignal.Reset();
                        break;
                    }
                    CoreStaticMembers.ologger.LogToFile(string.Format("Message posted event has been triggered by client"), LogActionStatus.Information, LogActionType.ProgramStart);



                    // The event is reset before the mutex is taken, so a client that posts again
                    // while this message is being processed signals it anew and triggers another
                    // round.
                    m_evtmessageposted.Reset();


                    // Holding the mutex through the read and ExecuteAction keeps other holders of
                    // the same named mutex waiting until the finally block releases it.
                    signaltype = WaitHandle.WaitAny(mutex_waiters);
                    if (signaltype == 1)
                    {
                        CoreStaticMembers.ologger.LogToFile("Terminate Signal has been received while acquiring Mutex", LogActionStatus.Information, LogActionType.ProgramStart);
                        m_evtTerminateSignal.Reset();
                        break;
                    }

                    // The flag is set only after ownership is gained, so the finally block never
                    // calls ReleaseMutex on a mutex this thread does not hold.
                    bReleaseMutex = true;


                    BinaryFormatter bf = new BinaryFormatter();
                    // The binder rejects every type the formatter asks it to resolve. Only a
                    // payload that needs no type lookup, such as a plain string, deserializes;
                    // anything else throws and is handled by the general catch.
                    bf.Binder = new StringOnlyBinder();
                    // The view starts at offset 0 and spans the whole mapping. The message is read
                    // from position 0, and bytes after the serialized object are ignored.
                    MapViewStream stream = m_mappedfile.MapView(MapAccess.FileMapAllAccess, 0, 2048);
                    //Deserializing the mapped file data
                    stream.Position = 0;
                    Object message = bf.Deserialize(stream);
                    try
                    {
                        // The message is already in memory, so a failure while closing the view is
                        // ignored.
                        stream.Close();
                    }
                    catch { }

                    if (null != CoreStaticMembers.ologger)
                    {
                        CoreStaticMembers.ologger.LogToFile("Server Comm Message Received:::: " + (string)message);
                    }

                    // A payload that is not a string makes the cast throw. The general handler
                    // then logs it and waits before the next round.
                    ExecuteAction((string)message);


                    // A continue inside try still runs the finally block, so the mutex is released
                    // before the next wait.
                    continue;
                }
                catch (ThreadAbortException tae)
                {
                    CoreStaticMembers.ologger.LogException("Thread abort was raised", tae);
                    // ResetAbort cancels the automatic rethrow of the abort, so break can leave
                    // the loop and the method returns normally; the finally block still releases
                    // the mutex.
                    Thread.ResetAbort();
                    break;
                }
                catch (Exception e)
                {
                    CoreStaticMembers.ologger.LogToFile(String.Format("Execption occured while processing incoming messages from clients . Desc : <{0}> ", e.Message), LogActionStatus.Information, LogActionType.ProgramStart);
                    // The 500 ms pause keeps an error that repeats every round from spinning the
                    // CPU.
                    Thread.Sleep(500);
                    continue;
                }
                finally
                {
                    // Release always the mutex
                    if (bReleaseMutex)
                    {
                        if (null != m_clientmutex)
                        {
                            // ReleaseMutex must run on the owning thread. That holds here because
                            // acquisition and release both happen in this loop on the same thread.
                            m_clientmutex.ReleaseMutex();
                        }
                        bReleaseMutex = false;
                    }
                }
            }
        }

        /// <summary>
        /// Created once during static initialization of the class.
        /// </summary>
        public static DalvoniaGUI _GUI = new DalvoniaGUI();
        public static bool bIsDashboardShowing = false;
        public static bool bSmartMode = false;
        private static bool _bTestMode = false;
        private static bool _appInitFinished = false;
        private static CESWizard cesWizForm = null;
        private static DalvoniaErrorCodes _LastOnlineErrorCode = default(DalvoniaErrorCodes);
        private static object _ErrorLock = new object();
        private static Thread _threadErrHandler = null;
        private static Thread _threadHandleDeleteMachine = null;
        private static MainSmall _MainUI = null;
        private static DalvoniaToast _ToastUI = null;
        private static UpdateManager _UpdateManager = null;
        private static ConfirmUpdate updateForm = null;
        private static BackupCommClient _restCommClient = null;
        private static PendingFiles _PendingFilesDialog = null;
        public static MainSmall.BackupStatusUI _lastBackupStatus = new MainSmall.BackupStatusUI();
        private static Thread _threadInvokeMainUI = null;
        private static Thread _ThreadInvokeRestoreUI = null;
        private static Thread _ThreadInvokeCESUI = null;
        private static Thread _AddQueueItemThread = null;
        private static Thread _ServerMessagingThread = null;
        private static EventWaitHandle _eventCMSync = null;
        private static AccountManager _accountManager = new AccountManager();
        private static object _LastErrorLock = new object();
        private static Timer _DelayStartTimer = null;
        private static Timer _DelayNotificationTimer = null;
        public static AppMode _appMode = AppMode.AppModeNormal;
        public static int _nSessionId = -1;
        private static string PROCESSNAME = "Dalvonia";
        private static string PROCESSNAMERESTORE = "QuavaNix";
        private static readonly ManualResetEvent _processExitEvent = new ManualResetEvent(false);
        private static DateTime _healthCheckTime = DateTime.Now;
        private static object _backupManagerLock = new object();
        internal static object _BackupStatusLock = new object();
        /// <summary>
        /// Starts at DateTime.MinValue until assigned.
        /// </summary>
        private static DateTime TimeWhenUpdateFlagReceived = DateTime.MinValue;
        private static object ToastLock = new object();
        private static readonly object DashBoardLock = new object();
        private static bool _pinShowing = false;
        public static bool KillApp = false;
        public static DeploymentConfiguration DeploymentConfiguration = null;
        private static Thread _BackupThread = null;
        private static DalvoniaToast.Modes _delayedMode = DalvoniaToast.Modes.BackupConfig;
        private static DalvoniaToast.ToastVars _delayedToastvars = null;
        private static Thread _threadGetFlags = null;
        private static bool _bCheckUpdate = false;
        private static Thread _threadUptoDate = null;
        private static Timer _logsElapsedTimer = null;
        public static bool _wasLogsEnabled = false;
        private static object _LockObjForParsing = new object();
        private static Thread _remoteRestoreThread = null;
        private static Thread _migrateCSThread = null;
        private static readonly object _restartBackupLock = new object();
        private static string[] OriginalArgs = null;
        private static string OriginalArgsFull = "";
        private static readonly object executeLock = new object();
        public static bool _IsFirstBackupThread = true;
        public static bool _IsFirstGetUserFlag = true;
        public static bool _IsFirstDelete = true;
        private static bool _bDelayBackupStart = false;
        private static bool _bDelayServer = false;
        private static bool _bAddRemoveDetected = false;
        private static bool _bNeedToStart = true;
        private static object _delayLock = new object();
        public static bool IsAccessCheckSuccess = false;
        public static bool IsStartedBySchedule = false;
        public static bool IsForceShutdown = false;
        private static DateTime LastTimeRestoreStarted = DateTime.MinValue;
        private static bool _isSearchOnly = false;
        private static Process ProcServerError = null;
        public static bool _bIsUserExit = false;
        public static StopMode _stopMode = StopMode.StopModeNone;
        /// <summary>
        /// Shared with the receiver loop. Being manual reset, it stays signaled once set until the
        /// loop resets it on exit.
        /// </summary>
        private static ManualResetEvent m_evtTerminateSignal = new ManualResetEvent(false);

        /// <summary>
        /// Used only to restrict what the message loop's BinaryFormatter will deserialize.
        /// </summary>
        private sealed class StringOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new SerializationException("Unexpected type in message: " + typeName);
            }
        }

        /// <summary>
        /// Mirrors the Win32 LASTINPUTINFO layout, two 32-bit unsigned fields; cbSize has to hold
        /// the structure size before the struct is passed to the API.
        /// </summary>
        private struct LASTINPUTINFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public uint cbSize;
            [MarshalAs(UnmanagedType.U4)]
            public uint dwTime;
            /// <summary>
            /// Computed once: two 4-byte fields give 8.
            /// </summary>
            public static readonly int SizeOf = Marshal.SizeOf(typeof(LASTINPUTINFO));
        }

        public enum AppMode
        {
            AppModeNormal = 0,
            AppModeRestore = 1,
            AppModeCES = 2,
            /// <summary>
            /// Standard is an alias with value 0, so it compares equal to AppModeNormal, and
            /// ToString can return either name.
            /// </summary>
            Standard = AppModeNormal,
        }

        public delegate void CloseDashboardDelegate();
        private delegate void CloseFormDelegate();
        public delegate void CloseToastNotificationDelegate();
        public delegate void ForceCloseUIDelegate();
        public delegate void OpenDashboardDelegate(MainSmall.ViewModes mode);
        public delegate void OpenToastNotificationDelegate(DalvoniaToast.Modes mode, DalvoniaToast.ToastVars vars);

        /// <summary>
        /// Values match the Windows PROCESS_DPI_AWARENESS constants, so they can be passed to the
        /// API unchanged.
        /// </summary>
        private enum PROCESS_DPI_AWARENESS
        {
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2,
        }

        private delegate void ResetOnlineErrorDelegate();

        /// <summary>
        /// Bit flags matching Win32 SECURITY_INFORMATION and combined with |. For example, Dacl |
        /// ProtectedDacl gives 0x80000004.
        /// </summary>
        [Flags]
        private enum SECURITY_INFORMATION : uint
        {
            Owner = 0x00000001,
            Group = 0x00000002,
            Dacl = 0x00000004,
            Sacl = 0x00000008,
            ProtectedDacl = 0x80000000,
            ProtectedSacl = 0x40000000,
            UnprotectedDacl = 0x20000000,
            UnprotectedSacl = 0x10000000,
        }

        /// <summary>
        /// The numeric values follow the Windows SE_OBJECT_TYPE order and are passed as they stand
        /// in interop, so reordering would change their meaning.
        /// </summary>
        private enum SE_OBJECT_TYPE
        {
            SE_UNKNOWN_OBJECT_TYPE = 0,
            SE_FILE_OBJECT = 1,
            SE_SERVICE = 2,
            SE_PRINTER = 3,
            SE_REGISTRY_KEY = 4,
            SE_LMSHARE = 5,
            SE_KERNEL_OBJECT = 6,
            SE_WINDOW_OBJECT = 7,
            SE_DS_OBJECT = 8,
            SE_DS_OBJECT_ALL = 9,
            SE_PROVIDER_DEFINED_OBJECT = 10,
            SE_WMIGUID_OBJECT = 11,
            SE_REGISTRY_WOW64_32KEY = 12,
        }

        /// <summary>
        /// The message parameter defaults to an empty string when callers omit it.
        /// </summary>
        private delegate void ShowBalloonDelegate(string message = "");
        private delegate void ShowCESErrorDialogDelegate(CESDashboardNotifications.Mode mode);
        private delegate void ShowErrorDialogDelegate(ErrorType type);
        public delegate void ShowPendingFilesDelegate(bool bShowIcon);
        private delegate void ShowUpdateUIDelegate(string path);
        private delegate bool StartCESWizardDelegate(bool bInvokeOnMain);
        /// <summary>
        /// customArg defaults to an empty string when callers omit it.
        /// </summary>
        private delegate bool StartRestoreDelegate(bool bInvokeOnMain, bool ContinueCSJob, bool bDelayStartRestore, bool RequestPassCode, string customArg = "");

        /// <summary>
        /// _stopMode starts as StopModeNone, which is 0.
        /// </summary>
        public enum StopMode
        {
            StopModeNone = 0,
            StopModePower = 1,
            StopModeGame = 2,
            StopModeSuspend = 3,
        }
    }
}
