/*
 * Dispatches command-line switches received by the tray application to backup, restore, throttle,
 * shutdown, link-opening and status actions. It also turns error codes into dialogs, toasts or a
 * full reset of the machine's registration. DoExecuteAction reads the shared _CommandLine and
 * tests the action switches in a fixed else-if order, so only the first match runs; Delay and
 * DelayServer are tested first and separately, so they can combine with any action. The restore UI
 * and the wizard each run on an STA thread kept in a field, and a request that arrives while that
 * thread is alive is dropped. ErrorHandler either shows an error at once or lets IsNeedShowError
 * decide, and hands the machine-level failures to HandleDeleteMachine on its own thread. All paths
 * share the static oBackupManager, sysTray and the Settings singleton.
 */
using System;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Threading;

using DalvoniaSharedLib;



using Arguments = SharedLib.Arguments;
using PathHelper = DalvoniaSharedLib.PathHelper;
using ZetaLongPaths;
using System.Globalization;
using Dalvonia.CopyEncryptAndShipWizard;
using Dalvonia.CommonTypes;
using Dalvonia.CommClient;

using Dalvonia.Scheduler;



using Dalvonia.BackupManager;
using Platforms;
namespace Dalvonia
{
    partial class DalvoniaGUI : SharedEvents
    {
        /// <summary>
        /// Link id passed to LinkBuilder.GoLinkId by the SD, SV and Share branches. All three open
        /// this same id and differ only in the query parameters they build.
        /// </summary>
        private const int RestoreTasksLinkId = 312;

        /// <summary>
        /// Does nothing when _CommandLine is null. bNewInstance, true by default, is read only by
        /// the SD, SV and Share branches: after their work they close the tray and clear
        /// _bNeedToStart. Every other branch ignores it.
        /// </summary>
        static private void DoExecuteAction(bool bNewInstance = true)
        {
            // Runs before any switch is inspected, even when _CommandLine is null.
            CheckExitMarker();
            if (_CommandLine != null)
            {
                // Delay is outside the else-if chain below, so an action switch on the same
                // command line still runs after the timer is armed.
                if (_CommandLine["Delay"] != null)
                {
                    _bDelayBackupStart = true;
                    // Marks this as the non-server delay. The DelayServer block below sets the
                    // flag true when both switches are present.
                    _bDelayServer = false;

                    // Minutes converted to milliseconds for System.Timers.Timer. For example,
                    // DelayStartMinutes = 5 gives 5 * 60 * 1000 = 300000 ms.
                    int iDelayInMilSec = (Settings.GetInstance()._Configurations.DelayStartMinutes) * 60 * 1000;
                    // A timer that is already enabled is left alone, so a repeated Delay does not
                    // restart the countdown. A disabled earlier timer is replaced rather than
                    // re-enabled.
                    if (_DelayStartTimer == null || !_DelayStartTimer.Enabled)
                    {
                        _DelayStartTimer = null;
                        _DelayStartTimer = new System.Timers.Timer(iDelayInMilSec);
                        _DelayStartTimer.Elapsed += new System.Timers.ElapsedEventHandler(_DelayStartTimer_Elapsed);
                        _DelayStartTimer.Enabled = true;
                        // With AutoReset true, Elapsed fires again every interval until something
                        // disables the timer.
                        _DelayStartTimer.AutoReset = true;
                    }
                }

                // Honoured only in server mode. If Delay was also given, the timer is already
                // enabled, so this block only switches _bDelayServer to true and leaves the
                // running timer as it is.
                if (_CommandLine["DelayServer"] != null && _settingsObj.IsServerMode())
                {
                    _bDelayBackupStart = true;
                    _bDelayServer = true;

                    int iDelayInMilSec = (Settings.GetInstance()._Configurations.DelayStartMinutes) * 60 * 1000;
                    if (_DelayStartTimer == null || !_DelayStartTimer.Enabled)
                    {
                        _DelayStartTimer = null;
                        _DelayStartTimer = new System.Timers.Timer(iDelayInMilSec);
                        _DelayStartTimer.Elapsed += new System.Timers.ElapsedEventHandler(_DelayStartTimer_Elapsed);
                        _DelayStartTimer.Enabled = true;
                        _DelayStartTimer.AutoReset = true;
                    }
                }

                _GUI.GUIlogger.LogToFile("DoExcuteAction backup status: " + oBackupManager.GetBackupManagerStatus(), GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Off);

                // Backup forces a fresh Normal scan only when the manager is neither ReadyToStart
                // nor already Backupping. In those two states the switch is ignored.
                if (_CommandLine["Backup"] != null)
                {
                    var status = oBackupManager.GetBackupManagerStatus();

                    if (status != BackupManagerStatus.ReadyToStart && status != BackupManagerStatus.Backupping)
                    {
                        // Abort, start with a scan type, then start now. Run repeats the same
                        // three-step sequence with ScanType.Soft.
                        oBackupManager.vAbortbackup();
                        oBackupManager.vStartBackup(ScanType.Normal);
                        oBackupManager.vStartBackupNow();
                    }
                    return;
                }
                else if (_CommandLine["Stop"] != null)
                {
                    // A failed abort is only logged, so the tray still receives the
                    // cancelled-progress update below.
                    try
                    {
                        oBackupManager.vAbortbackup();
                    }
                    catch (Exception ee)
                    {
                        CoreStaticMembers.ologger.LogException("Failed aborting backup", ee);
                    }

                    // Sends a cancelled state with zero progress, a zero count and empty names so
                    // the tray display resets. The ?. skips the call when there is no tray.
                    sysTray?.OnBackupProgress(new BackupProgressInfo { enumProgressState = BackupProgressState.BackupCancelled, dFileProgressPercentage = 0, sFileName = "", nFilesCount = 0, sFullFileName = "" });

                    // Only an instance started by the scheduler exits after Stop. An instance
                    // started any other way keeps running.
                    if (IsStartedBySchedule)
                    {
                        IsForceShutdown = true;
                        if (sysTray != null)
                        {
                            // With a tray present, the tray's OnExit performs the exit and the
                            // method returns. Application.Exit is reached only when sysTray is
                            // null.
                            sysTray.OnExit(true, false);
                            return;
                        }

                        if (sysTray != null) sysTray.OnExit(true, false);

                        System.Windows.Forms.Application.Exit();
                    }
                    return;
                }
                else if (_CommandLine["Run"] != null) //backup from last aborted
                {
                    // In Checking or Aborting the backup restarts as a Soft scan. In Backupping it
                    // is only told to start now. In any other state, ReadyToStart included, Run
                    // does nothing.
                    var status = oBackupManager.GetBackupManagerStatus();

                    if (status == BackupManagerStatus.Checking || status == BackupManagerStatus.Aborting)
                    {
                        oBackupManager.vAbortbackup();
                        oBackupManager.vStartBackup(ScanType.Soft);
                        oBackupManager.vStartBackupNow();
                    }
                    else if (status == BackupManagerStatus.Backupping)
                    {
                        oBackupManager.vStartBackupNow();
                    }
                    return;
                }
                else if (_CommandLine["Restore"] != null)
                {
                    // Windows Forms UI needs a single-threaded apartment, hence the STA thread.
                    // While an earlier restore thread is still alive, the request is dropped.
                    if (_ThreadInvokeRestoreUI == null || !_ThreadInvokeRestoreUI.IsAlive)
                    {
                        _ThreadInvokeRestoreUI = new Thread(() => StartRestoreThread(false, false));
                        _ThreadInvokeRestoreUI.SetApartmentState(ApartmentState.STA);
                        _ThreadInvokeRestoreUI.Start();
                    }
                    return;
                }

                else if (_CommandLine["RunCESWiz"] != null)
                {
                    // The wizard is never offered when IsSystemBackup is true.
                    if (Settings.GetInstance().IsSystemBackup())
                    {
                        return;
                    }
                    // StartCESWizard shows a modal dialog, so this thread stays alive until the
                    // wizard closes and blocks a second launch until then.
                    if (_ThreadInvokeCESUI == null || !_ThreadInvokeCESUI.IsAlive)
                    {
                        _ThreadInvokeCESUI = new Thread(() => StartCESWizard());
                        _ThreadInvokeCESUI.SetApartmentState(ApartmentState.STA);
                        _ThreadInvokeCESUI.Start();
                    }
                    return;
                }
                else if (_CommandLine["Shutdown"] != null || _CommandLine["ShutdownSrv"] != null)
                {
                    #region touch *.run

                    // In server mode with the backup interval off, an idle manager has its run
                    // file created if it is missing; an existing file is left untouched. Any error
                    // here is swallowed so the shutdown still goes ahead.
                    if (Settings.GetInstance().IsServerMode() &&
                    !Settings.GetInstance()._Configurations.EnableBackupInterval)
                    {
                        try
                        {
                            // When oBackupManager is null, ?. yields null, which never equals
                            // ReadyToStart, so no file is created.
                            if (oBackupManager?.GetBackupManagerStatus() == BackupManagerStatus.ReadyToStart)
                            {
                                var strRunFile = Settings.GetInstance().GetServerRunFile();
                                if (!ZlpIOHelper.FileExists(strRunFile))
                                {
                                    // The stream is closed straight away and nothing is written to
                                    // it.
                                    var fs = (new ZlpFileInfo(strRunFile)).OpenCreate();
                                    if (fs != null)
                                    {
                                        fs.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    #endregion touch *.run

                    // Set for both the system-backup path and the tray path below.
                    IsForceShutdown = true;

                    // In system-backup mode the process ends outright. Pending files are dumped
                    // before the queue and the messenger are aborted, and Environment.Exit(0) ends
                    // the process even if Application.Exit left message loops running.
                    if (Settings.GetInstance().IsSystemBackup())
                    {
                        oBackupManager?.DumpPendingFiles();
                        AbortQueueItems();
                        AbortServerMessenger();
                        System.Windows.Forms.Application.Exit();
                        Environment.Exit(0);
                        return;
                    }

                    // Otherwise the tray's OnExit carries out the shutdown. With no tray, Shutdown
                    // only sets IsForceShutdown and returns.
                    if (sysTray != null)
                    {
                        sysTray.OnExit(true, false);
                        return;
                    }

                    return;

                }
                else if (_CommandLine["StartThrottle"] != null)
                {
                    // The flag changes before the abort-and-restart sequence and is saved only
                    // after it. SendThrottleReport(true) then reports that throttling has started.
                    Settings.GetInstance()._Configurations.IsThrottleEnabledNow = true;
 
                    try
                    {
                        // Every state aborts the file and SQL backups, and the SQL backup is
                        // started again. A running file backup is not resumed or restarted here,
                        // while the ready and other states are resumed.
                        if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ReadyToStart)
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                            oBackupManager.vResumeBackup();
                            oBackupManager.vStartSQLBackup();
                        }
                        else if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Backupping)
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                            oBackupManager.vStartSQLBackup();
                        }
                        else
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                            oBackupManager.vResumeBackup();
                            oBackupManager.vStartSQLBackup();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    Settings.GetInstance().SaveConfig();
                    SendThrottleReport(true);
                    return;
                }
                else if (_CommandLine["EndThrottle"] != null)
                {
                    // Mirrors StartThrottle, with vStartSQLBackup once after the branch for every
                    // state.
                    Settings.GetInstance()._Configurations.IsThrottleEnabledNow = false;

                    try
                    {
                        if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ReadyToStart)
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                            oBackupManager.vResumeBackup();
                        }
                        else if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Backupping)
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                        }
                        else
                        {
                            oBackupManager.vAbortbackup(true);
                            oBackupManager.vAbortSQLbackup(true, false);
                            oBackupManager.vResumeBackup();
                        }
                        // Runs after the branch for every state, unless an earlier call threw.
                        oBackupManager.vStartSQLBackup();
                    }
                    catch (Exception)
                    {
                    }
                    Settings.GetInstance().SaveConfig();
                    // Persists IsThrottleEnabledNow as false and reports the end of throttling.
                    SendThrottleReport(false);
                    return;
                }
                else if (_CommandLine["Show"] != null)
                {
                    // In system-backup mode Show does nothing and falls through to the end of the
                    // method.
                    if (!Settings.GetInstance().IsSystemBackup())
                    {
                        sysTray.OpenDashExt(Forms.MainSmall.ViewModes.DetermineMode);
                        return;
                    }
                }
                else if (_CommandLine["AR"] != null)
                {
                    // On refusal, pending unauthorized changes are removed from the data queue. On
                    // success, _bAddRemoveDetected is raised and no other work is done here.
                    if (!AllowAccess(true, true))
                    {
                        DataQueueHandler.RemoveUnAuthorizedChanges();
                        return;
                    }
                    _bAddRemoveDetected = true;
                    return;
                }
                else if (_CommandLine["SD"] != null)
                {
                    // A refusal returns before the bNewInstance cleanup at the end of this branch,
                    // so the tray is not closed in that case.
                    if (!AllowAccess(true, true))
                    {
                        return;
                    }

                    // The switch value is the path of an XML file that lists items. The file is
                    // deleted once its link has been handled.
                    string strPath = _CommandLine.GetValue("SD");
                    if (!string.IsNullOrEmpty(strPath))
                    {
                        // A missing file or an empty value skips straight to the bNewInstance
                        // cleanup.
                        if (ZlpIOHelper.FileExists(strPath))
                        {
                            try
                            {
                                XmlDocument oMyXml = new XmlDocument();
                                // With no resolver, the XML load does not fetch external DTDs or
                                // entities.
                                oMyXml.XmlResolver = null;
                                oMyXml.Load(strPath);

                                // Only the first Deletions element and only its first child are
                                // read, and that child's InnerText is the path. With no such
                                // element or child, filePath stays empty and is still passed to
                                // ComputeHashEx.
                                XmlNodeList oNodeLstTemp = oMyXml.GetElementsByTagName("Deletions");
                                string filePath = string.Empty;
                                if (oNodeLstTemp.Count > 0)
                                {
                                    XmlNode oParentNode = oNodeLstTemp[0];
                                    if (oParentNode.ChildNodes.Count > 0)
                                    {
                                        foreach (XmlNode oChildNode in oParentNode.ChildNodes)
                                        {
                                            filePath = FixNetworkPathPath(oChildNode.InnerText);
                                            break;//First Item only                                            
                                        }
                                    }
                                }
                                CoreStaticMembers.ologger.LogToFile("File path (Show Deleted): " + filePath);
                                // The link carries this hash, not the path itself. Both values go
                                // to the log.
                                string FileHash = Platform.ComputeHashEx(filePath).ToString();
                                CoreStaticMembers.ologger.LogToFile("File Hash U64 (string): " + FileHash);

                                MachineInfo oMachineInfo = new MachineInfo();

                                // The link opens only when machine info loads from disk and has a
                                // non-empty MachineGUID. Otherwise nothing opens, but the XML file
                                // is still deleted.
                                if (oMachineInfo.bloadMachineInfoFromDisk())
                                {
                                    var clusterId = oMachineInfo.MachineGUID;

                                    if (!string.IsNullOrEmpty(clusterId))
                                    {
                                        var linkBuilder = LinkBuilder.GetInstance();
                                        // With hash 123 and machine id abc this gives
                                        // "p=123&m=abc&d=t". The trailing d=t is what separates it
                                        // from the SV link.
                                        var linkParams = string.Format("p={0}&m={1}&d=t", FileHash, clusterId);
                                        linkBuilder.GoLinkId(RestoreTasksLinkId, linkParams);
                                    }
                                }

                                // Reached only when every step above succeeded. After an exception
                                // the XML file stays on disk.
                                ZlpIOHelper.DeleteFile(strPath);
                            }
                            catch (Exception exp)
                            {
                                CoreStaticMembers.ologger.LogToFile("Exception while Showing deleted files", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                                CoreStaticMembers.ologger.LogToFile("Exception: " + exp.Message, GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                            }
                        }
                    }

                    // Closes the tray and clears _bNeedToStart after the work, whether or not the
                    // link opened.
                    if (bNewInstance)
                    {
                        if (sysTray != null)
                        {
                            sysTray.Close();
                        }
                        _bNeedToStart = false;
                        return;
                    }
                }
                else if (_CommandLine["SV"] != null)
                {
                    // Same access gate as SD. A refusal skips the bNewInstance cleanup.
                    if (!AllowAccess(true, true))
                    {
                        return;
                    }
                    string strPath = _CommandLine.GetValue("SV");
                    if (!string.IsNullOrEmpty(strPath))
                    {
                        if (ZlpIOHelper.FileExists(strPath))
                        {
                            try
                            {
                                XmlDocument oMyXml = new XmlDocument();
                                oMyXml.XmlResolver = null;
                                oMyXml.Load(strPath);

                                // Same flow as SD, but reads the first child of the first Versions
                                // element and builds the link without d=t.
                                XmlNodeList oNodeLstTemp = oMyXml.GetElementsByTagName("Versions");
                                string filePath = string.Empty;
                                if (oNodeLstTemp.Count > 0)
                                {
                                    XmlNode oParentNode = oNodeLstTemp[0];
                                    if (oParentNode.ChildNodes.Count > 0)
                                    {
                                        foreach (XmlNode oChildNode in oParentNode.ChildNodes)
                                        {
                                            filePath = FixNetworkPathPath(oChildNode.InnerText);
                                            break;//First Item only                                            
                                        }
                                    }
                                }
                                CoreStaticMembers.ologger.LogToFile("File path (Show Versions): " + filePath);
                                string FileHash = Platform.ComputeHashEx(filePath).ToString();
                                CoreStaticMembers.ologger.LogToFile("File Hash U64 (string): " + FileHash);

                                MachineInfo oMachineInfo = new MachineInfo();

                                if (oMachineInfo.bloadMachineInfoFromDisk())
                                {
                                    var clusterId = oMachineInfo.MachineGUID;

                                    if (!string.IsNullOrEmpty(clusterId))
                                    {
                                        var linkBuilder = LinkBuilder.GetInstance();
                                        // With hash 123 and machine id abc this gives
                                        // "p=123&m=abc".
                                        var linkParams = $"p={FileHash}&m={clusterId}";
                                        linkBuilder.GoLinkId(RestoreTasksLinkId, linkParams);
                                    }
                                }

                                // As in SD, the file is deleted only after the whole sequence
                                // succeeds.
                                ZlpIOHelper.DeleteFile(strPath);
                            }
                            catch (Exception exp)
                            {
                                CoreStaticMembers.ologger.LogToFile("Exception while showing versions", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                                CoreStaticMembers.ologger.LogToFile("Exception: " + exp.Message, GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                            }
                        }
                    }

                    // Same new-instance cleanup as SD.
                    if (bNewInstance)
                    {
                        if (sysTray != null)
                        {
                            sysTray.Close();
                        }
                        _bNeedToStart = false;
                        return;
                    }
                }
                else if (_CommandLine["Share"] != null)
                {
                    // Same access gate as SD and SV.
                    if (!AllowAccess(true, true))
                    {
                        return;
                    }
                    string strPath = _CommandLine.GetValue("Share");
                    if (!string.IsNullOrEmpty(strPath))
                    {
                        if (ZlpIOHelper.FileExists(strPath))
                        {
                            try
                            {
                                XmlDocument oMyXml = new XmlDocument();
                                oMyXml.XmlResolver = null;
                                oMyXml.Load(strPath);

                                // Unlike SD and SV, every child of the first ShareList element is
                                // hashed, and the hashes are joined with '-'. Two children hashing
                                // to 11 and 22 give "11-22".
                                XmlNodeList oNodeLstTemp = oMyXml.GetElementsByTagName("ShareList");
                                string filePath = string.Empty;
                                if (oNodeLstTemp.Count > 0)
                                {
                                    XmlNode oParentNode = oNodeLstTemp[0];
                                    if (oParentNode.ChildNodes.Count > 0)
                                    {
                                        foreach (XmlNode oChildNode in oParentNode.ChildNodes)
                                        {
                                            if (!string.IsNullOrEmpty(filePath))
                                            {
                                                filePath += "-";
                                            }
                                            var s = FixNetworkPathPath(oChildNode.InnerText);
                                            var h = Platform.ComputeHashEx(s).ToString();
                                            filePath += h;
                                        }
                                    }
                                }

                                // With no children the link is skipped, but the XML file is still
                                // deleted.
                                if (!string.IsNullOrEmpty(filePath))
                                {
                                    MachineInfo oMachineInfo = new MachineInfo();

                                    if (oMachineInfo.bloadMachineInfoFromDisk())
                                    {
                                        var clusterId = oMachineInfo.MachineGUID;

                                        if (!string.IsNullOrEmpty(clusterId))
                                        {
                                            var linkBuilder = LinkBuilder.GetInstance();
                                            // The joined hashes become p, and s=t is appended. For
                                            // example, "p=11-22&m=abc&s=t".
                                            var linkParams = $"p={filePath}&m={clusterId}&s=t";
                                            linkBuilder.GoLinkId(RestoreTasksLinkId, linkParams);
                                        }
                                    }
                                }

                                ZlpIOHelper.DeleteFile(strPath);
                            }
                            catch (Exception exp)
                            {
                                CoreStaticMembers.ologger.LogToFile("Exception while sharing items", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                                CoreStaticMembers.ologger.LogToFile("Exception: " + exp.Message, GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Exception);
                            }
                        }
                    }

                    // Same new-instance cleanup as SD.
                    if (bNewInstance)
                    {
                        if (sysTray != null)
                        {
                            sysTray.Close();
                        }
                        _bNeedToStart = false;
                        return;
                    }
                }
                else if (_CommandLine["PassCheck"] != null)
                {
                    try
                    {
                        // A failed configuration reload is ignored, and the access check then runs
                        // on the settings already in memory.
                        _settingsObj.LoadConfigXML(null, false, false, false);
                    }
                    catch (Exception ee)
                    {
                        var e = ee.Message;
                    }
                    // The result is kept in IsAccessCheckSuccess and the method returns.
                    IsAccessCheckSuccess = ForceCheckAccess();
                    return;
                }
                else if (_CommandLine["GetStatus"] != null)
                {
                    // Acts only when the kitting setting EnableStatus is on.
                    if (!Settings.GetInstance()._kittingVars.EnableStatus)
                    {
                        return;
                    }
                    // There is no try here, so malformed status XML or a failed save propagates to
                    // the caller of DoExecuteAction.
                    var backupClient = new BackupCommClient();

                    string backupStatus = backupClient.GetBackupStatus(true);
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(backupStatus);
                    doc.Save(Settings.GetInstance()._kittingVars.StatusFilePath);

                    return;
                }
                else if (OriginalArgs != null && OriginalArgs.Length > 0 &&
                    OriginalArgs[0].StartsWith("-"))
                {
                    // Reached only when no switch above matched and the first raw argument starts
                    // with '-'. The rest of that argument is read as Base64 of UTF-8 text and
                    // split on spaces, with empty entries dropped, into a new _CommandLine.
                    try
                    {
                        string encTxt = OriginalArgs[0].Substring(1);
                        encTxt = Encoding.UTF8.GetString(Convert.FromBase64String(encTxt));
                        _CommandLine = new Arguments(encTxt.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    catch (Exception e)
                    {
                        var s = e.Message;
                    }

                    if (_CommandLine["BackupSQL"] != null)
                    {
                        // A BackupSQL request is ignored while a file backup is Backupping.
                        if (oBackupManager.GetBackupManagerStatus() != BackupManagerStatus.Backupping)
                        {
                            string sqlJobID = _CommandLine["BackupSQL"];
                            // Both the job id and SQLType are required. A missing one is logged,
                            // and no job starts.
                            if (string.IsNullOrEmpty(sqlJobID))
                            {
                                _GUI.GUIlogger.LogError("BackupSQL command received with no JobID");
                                return;
                            }
                            if (_CommandLine["SQLType"] == null)
                            {
                                _GUI.GUIlogger.LogError("BackupSQL command received with no SQLType");
                                return;
                            }
                            try
                            {
                                // SQLType must parse as an integer, and the cast to BackupType
                                // accepts any integer. A non-numeric value throws, is logged, and
                                // no thread starts.
                                var type = (Dalvonia.SQLBackupManager.SharedClass.BackupType)Int32.Parse(_CommandLine["SQLType"]);
                                // SQLStartUp blocks while it polls, so it runs on its own thread
                                // instead of the caller's.
                                var t = new Thread(() => SQLStartUp(sqlJobID, type));
                                t.Start();
                            }
                            catch (Exception e1)
                            {
                                _GUI.GUIlogger.LogException("Failed to add job to SQL backup queue", e1);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// When the SQL backup is not initialized, it is aborted and started again so that
        /// initialization begins. The loop then polls every 500 ms until the backup is initialized
        /// and no longer initializing, and only then queues the job. There is no timeout, so the
        /// thread waits for as long as initialization takes.
        /// </summary>
        private static void SQLStartUp(string sqlJobID, Dalvonia.SQLBackupManager.SharedClass.BackupType type)
        {
            if (!oBackupManager.IsSQLBackupInitialized())
            {
                oBackupManager.vAbortSQLbackup(true, false);
                oBackupManager.vStartSQLBackup();
            }

            while (!oBackupManager.IsSQLBackupInitialized() || oBackupManager.IsSQLBackupInitializing())
            {
                Thread.Sleep(500);
            }

            oBackupManager.StartSQLBackup(sqlJobID, type);
        }


        /// <summary>
        /// Raised by StartRestore when bInvokeOnMain is true. The first argument passed is false,
        /// so a handler that calls StartRestore with it launches the process instead of raising the
        /// event again.
        /// </summary>
        private static event StartRestoreDelegate _eventStartRestore;

        /// <summary>
        /// Starts the application executable as a separate process with a switch built from the
        /// flags. Returns false when the call is handed to the event, when a restore started less
        /// than 5 seconds ago, or when access is refused. Returns true otherwise, even if
        /// Process.Start threw.
        /// </summary>
        public static bool StartRestore(
            bool bInvokeOnMain = false,
            bool bContinueCSJob = false,
            bool bDelayStartREstore = false,
            bool RequestPassCode = false,
            string customeArgument = "")
        {
            if (bInvokeOnMain)
            {
                _eventStartRestore.Invoke(false, bContinueCSJob, bDelayStartREstore, RequestPassCode, customeArgument);
                return false;
            }
            // This first 5-second check is a cheap early exit. The same check is repeated inside
            // the lock below, so two callers racing past this one cannot both start a process.
            if ((DateTime.Now - LastTimeRestoreStarted).TotalSeconds < 5)
            {
                return false;
            }
            string myExecutable = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.RootDirectory, Settings.GetInstance().QuavaNixAppName);
            string myArgument = "-Show";

            // The default is -Show. Without a custom argument, -Delay wins over -CR. With a custom
            // argument, both flags are ignored and the argument is appended, so "X" gives "-Show
            // X".
            if (string.IsNullOrEmpty(customeArgument))
            {
                if (bDelayStartREstore)
                {
                    myArgument = "-Delay";
                }
                else if (bContinueCSJob)
                {
                    myArgument = "-CR";
                }
            }
            else
            {
                myArgument = myArgument + string.Format(" {0}", customeArgument);
            }

            // When access is allowed and the passcode is enabled, -PCA is appended, giving for
            // example "-Show X -PCA". A refusal returns false before any process starts.
            if (AllowAccess(false, RequestPassCode))
            {
                if (Settings.GetInstance()._Configurations.EnablePassCode)
                {
                    myArgument = myArgument + " -PCA";
                }
            }
            else
            {
                return false;
            }

            try
            {
                // Serializes launches on the settings object, so the timestamp check and its
                // update happen together.
                lock (_settingsObj)
                {
                    if ((DateTime.Now - LastTimeRestoreStarted).TotalSeconds < 5)
                    {
                        return false;
                    }
                    System.Diagnostics.Process.Start(new ProcessStartInfo
                    {
                        FileName = myExecutable,
                        Arguments = myArgument,
                        CreateNoWindow = false,
                        WorkingDirectory = _settingsObj._DalvoniaPaths.RootDirectory
                    });
                    // Updated only when Process.Start returns. If it throws, the 5-second window
                    // is not renewed.
                    LastTimeRestoreStarted = DateTime.Now;
                }

            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Raised by StartCESWizard when bInvokeOnMain is true, with false passed so the handler's
        /// call shows the wizard instead of raising the event again.
        /// </summary>
        private static event StartCESWizardDelegate _eventStartCES;
        /// <summary>
        /// Shows the wizard modally on the calling thread, so the call returns only when the dialog
        /// closes. Returns false when the process is not interactive or the call was handed to the
        /// event.
        /// </summary>
        public static bool StartCESWizard(bool bInvokeOnMain = false)
        {
            // An empty culture name gives the invariant culture, so formatting on this thread does
            // not follow the user's locale.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            // Checked before the bInvokeOnMain delegation, so a non-interactive process never
            // raises the event either.
            if (!IsInteractive())
            {
                _GUI.GUIlogger.LogToFile("Process is not user interactive enabled... exiting");
                return false;
            }

            if (bInvokeOnMain)
            {
                _eventStartCES.Invoke(false);
                return false;
            }

            // A visible wizard is refreshed rather than duplicated. A form that exists but is
            // hidden is replaced by a new instance.
            if (cesWizForm != null)
            {
                if (cesWizForm.Visible)
                {
                    cesWizForm.RefreshState();
                }
                else
                {
                    cesWizForm = new CESWizard();
                    cesWizForm.StartPosition = FormStartPosition.CenterScreen;
                    cesWizForm.ShowDialog();
                }
            }
            else
            {
                cesWizForm = new CESWizard();
                cesWizForm.StartPosition = FormStartPosition.CenterScreen;
                cesWizForm.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// Runs on the thread that ErrorHandler starts. It stops the backups, the flags thread and
        /// the report threads, sets the activation state to LastLin, empties the job folder, resets
        /// the machine GUID and the error state, opens the dashboard and reinitializes the backup
        /// manager. The early steps swallow their own exceptions so that the later resets still
        /// run.
        /// </summary>
        private static void HandleDeleteMachine(DalvoniaErrorCodes code)
        {
            // Abort Backup
            if (oBackupManager != null)
            {
                try
                {
                    oBackupManager.vAbortbackup();
                    oBackupManager.vAbortSQLbackup(false, true);
                }
                catch (Exception)
                {
                }
            }

            //Abort Flags
            if (_threadGetFlags != null && _threadGetFlags.IsAlive)
            {
                try
                {
                    _threadGetFlags.Abort();
                }
                catch (Exception) { }
            }

            // Stop Status Report
            try
            {
                _reportManager.StopReportThreads();
            }
            catch (Exception)
            {
            }

            // Both the stored state and the in-memory _State are set to LastLin.
            Settings.GetInstance().SetState(Settings.ActivationState.LastLin);
            Settings.GetInstance()._State = Settings.ActivationState.LastLin;

            // Reset Job 
            try
            {
                // The job folder is emptied under _machineInfoLock. A failure is logged, and the
                // reset continues.
                lock (Settings._machineInfoLock)
                {
                    PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.JobFolder);
                }
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Failed deleting Job folder: ", e);
            }

            ResetOnlineError();

            // This second abort has no try. Setting the field to null makes the check after the
            // dashboard opens find no manager, so InitializeBackupManager(false) runs unless a new
            // manager has been assigned meanwhile.
            if (oBackupManager != null)
            {
                oBackupManager.vAbortbackup();
                oBackupManager.vAbortSQLbackup(false, true);
                oBackupManager = null;
            }

            MachineInfo.MachineGUIDManager.GetInstance().ResetGUID();

            // Clears the last user-suspension time to DateTime.MinValue.
            Settings.GetInstance()._DalvoniaErrors.LastUserSuspended = DateTime.MinValue;

            _accountManager.AbortFlags();

            // The error is recorded with DateTime.MinValue, whereas ErrorHandler records it with
            // DateTime.Now.
            UpdateAndSaveErrors(code, DateTime.MinValue);

            // Deployment opens the dashboard in MapForActivation mode. Otherwise the dashboard
            // picks its mode with DetermineMode.
            OpenDashBoard(IsDeployment() ? Forms.MainSmall.ViewModes.MapForActivation : Forms.MainSmall.ViewModes.DetermineMode);

            if (oBackupManager == null || !oBackupManager.IsBackupInitialized())
            {
                CoreStaticMembers.ologger.LogToFile("Force initializing backup manager.. did not initialize on startup");
                InitializeBackupManager(false);
            }
        }

        /// <summary>
        /// A code whose error type is NotImplemented is acted on only when it is PasscodeRequired
        /// or Permit_LowDiskSpace, which take the main branch, or HotStorageLow or ColdStorageLow,
        /// which get toasts. Any other code of that type is ignored. bForce shows the error at
        /// once; otherwise IsNeedShowError decides and the time is recorded.
        /// </summary>
        public static void ErrorHandler(DalvoniaErrorCodes code, bool bForce)
        {
            // Same invariant-culture setting and interactive check as StartCESWizard. Nothing is
            // shown when the process is not interactive.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            if (!IsInteractive())
            {
                _GUI.GUIlogger.LogToFile("Process is not user interactive enabled... exiting");
                return;
            }

            ErrorType error = Forms.ErrorForm.GetErrorType(code);

            if (error != ErrorType.NotImplemented || code == DalvoniaErrorCodes.PasscodeRequired || code == DalvoniaErrorCodes.Permit_LowDiskSpace)
            {
                if (bForce)
                {
                    #region Force

                    // These three codes reset the machine on a background thread. A second request
                    // is dropped while that thread is alive.
                    if (code == DalvoniaErrorCodes.MachineCorrupted ||
                        code == DalvoniaErrorCodes.BackupSetLocationNotFound ||
                        code == DalvoniaErrorCodes.TokenNotFound)
                    {
                        // Invoke UI and show error
                        if (_threadHandleDeleteMachine == null || !_threadHandleDeleteMachine.IsAlive)
                        {
                            // A finished thread object is dropped before a new one is created.
                            if (_threadHandleDeleteMachine != null)
                            {
                                _threadHandleDeleteMachine = null;
                            }

                            _threadHandleDeleteMachine = new Thread(() => HandleDeleteMachine(code));
                            _threadHandleDeleteMachine.Start();
                        }
                    }
                    else if (code == DalvoniaErrorCodes.PasscodeRequired)
                    {
                        ShowServerAuthError();
                    }
                    else if (code == DalvoniaErrorCodes.Permit_LowDiskSpace)
                    {
                        ShowCESNotificationDialog(CopyEncryptAndShipWizard.CESDashboardNotifications.Mode.ModeLowSpace);
                    }
                    else
                    {
                        ShowErrorDialog(error);
                    }

                    // On the forced path this code also gets the error dialog through the else
                    // branch above. On the periodic path its case only sets _isSearchOnly.
                    if (code == DalvoniaErrorCodes.SearchService_NotRunning)
                    {
                        _isSearchOnly = true;
                    }
                    #endregion
                }
                else
                {
                    #region Base On period

                    // The error is recorded with the current time before the switch runs.
                    if (IsNeedShowError(code))
                    {
                        UpdateAndSaveErrors(code, DateTime.Now);

                        // Concurrent ErrorHandler calls run this switch one at a time. The reset
                        // thread it may start runs outside the lock.
                        lock (_ErrorLock)
                        {
                            switch (code)
                            {
                                case DalvoniaErrorCodes.MachineCorrupted:
                                case DalvoniaErrorCodes.BackupSetLocationNotFound:
                                case DalvoniaErrorCodes.TokenNotFound:

                                    // Invoke UI and show error

                                    if (_threadHandleDeleteMachine == null || !_threadHandleDeleteMachine.IsAlive)
                                    {
                                        if (_threadHandleDeleteMachine != null)
                                        {
                                            _threadHandleDeleteMachine = null;
                                        }

                                        _threadHandleDeleteMachine = new Thread(() => HandleDeleteMachine(code));
                                        _threadHandleDeleteMachine.Start();
                                    }
                                    break;
                                // Stops the SQL backup, deletes its cache, job settings,
                                // authentication file and both databases, removes the scheduled
                                // SQL tasks, and saves machine info with IsSqlActivated false
                                // before showing the dialog. A failure in the file group is logged
                                // and skips the remaining deletions in that group only.
                                case DalvoniaErrorCodes.SQLJob_Not_Found:
                                    if (oBackupManager != null)
                                    {
                                        oBackupManager.vAbortSQLbackup(false, true);
                                    }
                                    MachineInfo sqlMInfo;
                                    try
                                    {
                                        PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.SQLBackupCacheDirectory);
                                        PathHelper.EmptyDirectory(Settings.GetInstance()._DalvoniaPaths.SQLJobSettingsPath);
                                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.SQLServerAuthenticationXmlPath);
                                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.SQLBackupDBPath);
                                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.PendingSQLBackupDBPath);
                                    }
                                    catch (Exception exp)
                                    {
                                        CoreStaticMembers.ologger.LogException("Failed deleting SQLJob folder: ", exp);
                                    }

                                    try
                                    {
                                        SQLTaskScheduler.RemoveAllSQLJobs();
                                    }
                                    catch (Exception expp)
                                    {
                                        CoreStaticMembers.ologger.LogException("Failed removing old SQL Server tasks from scheduler", expp);
                                    }

                                    sqlMInfo = new MachineInfo();
                                    if (sqlMInfo.bloadMachineInfoFromDisk())
                                    {
                                        sqlMInfo.IsSqlActivated = false;
                                        sqlMInfo.vSaveMachineInfo();
                                    }

                                    ShowErrorDialog(error);
                                    break;
                                case DalvoniaErrorCodes.PasscodeRequired:
                                    ShowServerAuthError();
                                    break;
                                case DalvoniaErrorCodes.Permit_LowDiskSpace:
                                    ShowCESNotificationDialog(CopyEncryptAndShipWizard.CESDashboardNotifications.Mode.ModeLowSpace);
                                    break;
                                case DalvoniaErrorCodes.SearchService_NotRunning:
                                    _isSearchOnly = true;
                                    break;
                                // This toast is always shown. The quota and upload-limit toasts
                                // below appear only when storage alerts are enabled.
                                case DalvoniaErrorCodes.ColdIsNotActivated:
                                    sysTray.OpenToast(DalvoniaToast.Modes.AccountExpired, new DalvoniaToast.ToastVars());
                                    break;
                                case DalvoniaErrorCodes.ColdQuotaExceeded:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.ColdQuotaExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                case DalvoniaErrorCodes.Backup_DailyColdUploadLimitReached:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.DailyColdUploadLimitExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                case DalvoniaErrorCodes.Backup_MonthlyColdUploadLimitReached:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.MonthlyColdUploadLimitExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                case DalvoniaErrorCodes.Backup_DailyUploadLimitReached:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.DailyUploadLimitExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                case DalvoniaErrorCodes.Backup_MonthlyUploadLimitReached:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.MonthlyUploadLimitExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                case DalvoniaErrorCodes.HotQuotaExceeded:
                                    if (Settings.GetInstance()._OnlineSettings.IsStorageAlertsEnabled)
                                    {
                                        sysTray.OpenToast(DalvoniaToast.Modes.HotQuotaExceeded, new DalvoniaToast.ToastVars());
                                    }
                                    break;
                                // Every other code that passed the outer check gets the standard
                                // error dialog.
                                default:
                                    ShowErrorDialog(error);
                                    break;
                            }
                        }

                    }
                    else if (code == DalvoniaErrorCodes.SearchService_NotRunning)
                    {
                        _isSearchOnly = true;
                    }
                    #endregion
                }
            }
            else if (code == DalvoniaErrorCodes.HotStorageLow || code == DalvoniaErrorCodes.ColdStorageLow)
            {

                // Storage-low codes are never forced. They get a toast through
                // OpenToastNotification, with no _ErrorLock and no storage-alert setting check.
                if (IsNeedShowError(code))
                {
                    UpdateAndSaveErrors(code, DateTime.Now);

                    if (code == DalvoniaErrorCodes.HotStorageLow)
                    {
                        OpenToastNotification(DalvoniaToast.Modes.HotStorageLow, new DalvoniaToast.ToastVars());
                    }
                    else
                    {
                        OpenToastNotification(DalvoniaToast.Modes.ColdStorageLow, new DalvoniaToast.ToastVars());

                    }
                }
            }
        }


    }
}
