/*
 * Keeps a queue of backup status reports, stores each one as an XML file, and sends them online
 * from a background thread. A listener thread checks the backup manager once a second, turns state
 * changes into Started, Ready, Stopped or Finished reports, and queues and writes each one. A
 * dispatcher thread sends the first queued report. The success callback takes that report off the
 * queue, deletes its file and saves it as the single "_lastSent" file. At startup the queue is
 * rebuilt from the files, and a Finished report is made up when the last sent one was Ready or
 * Stopped. Both threads share the two static dictionaries under a lock on _statusQueue and can
 * start the post-backup power action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dalvonia.BackupManager;
using Dalvonia.BackupManager.BackupIntellisense;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using ZetaLongPaths;
using Application = System.Windows.Forms.Application;

namespace Dalvonia
{
    /// <summary>
    /// The static queue, the names dictionary and the thread references are shared by every
    /// instance, while the report fields belong to the instance whose threads are running.
    /// </summary>
    internal class BackupStatusReport
    {
        #region Members
        /// <summary>
        /// The same Settings instance is read by the listener, the dispatcher and the power-action
        /// code, so configuration changes made through it take effect on the next loop.
        /// </summary>
        private static readonly Settings Settings = Settings.GetInstance();
        private static Thread _statusReportListenerThread;
        private static Thread _statusReportDispatcherThread;
        private static SortedDictionary<DateTime, StatusReport> _statusQueue = null;          //statusQueue Date - StatusReport
        private static SortedDictionary<DateTime, string> xmlReportsNames = null;          //xmlReportsNames Date - Path of XML

        /// <summary>
        /// The report the dispatcher is sending right now. OnStatusReportSuccess reads it to find
        /// which queue entry and file to remove, so it must still point at the sent report when the
        /// callback runs.
        /// </summary>
        private StatusReport _report = null;
        private StatusReport lastReportSent;
        /// <summary>
        /// The full path of the current "_lastSent" file. It is loaded at startup and replaced by
        /// CreateLastSentReportFile, which deletes the old file first.
        /// </summary>
        private string lastReportSentName;
        public bool _ReportStopped = false;
        /// <summary>
        /// Both thread loops poll this event with WaitOne(0), so it has to exist before either
        /// thread starts.
        /// </summary>
        private ManualResetEvent _abortReporterEvent = null;
        /// <summary>
        /// Set by the failure callback and cleared by the success callback. While it is true, the
        /// dispatcher waits 300 seconds instead of 1 second before trying again.
        /// </summary>
        private bool _lastReportFailed = false;
        /// <summary>
        /// The last report the listener queued. Before that, it holds a seed with type -1, which
        /// the listener uses as its "nothing queued yet" value and as the baseline for size deltas.
        /// </summary>
        private StatusReport _lastReport;
        /// <summary>
        /// The listener sets this when the backup goes idle with post-backup power actions on.
        /// Whichever thread handles the next Finished report clears it before running the power
        /// action, so the action runs only once.
        /// </summary>
        private bool _backupRun;
        private DateTime _lastStateCheck = DateTime.MinValue;
        #endregion
        /// <summary>
        /// Win32 call that ends the session; the flags are chosen by the logoff branch of
        /// DoPowerOptionAction. Its return value is not checked.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ExitWindowsEx(int uFlags, int dwReason);
        #region //Reports Events
        /// <summary>
        /// Rebuilds the queue from disk before starting either thread. Both loops lock _statusQueue
        /// and use the event created here, and locking a null reference would throw.
        /// </summary>
        public void StartReportThreads()
        {
            CoreStaticMembers.ologger.LogToFile("Starting reporting threads");
            _ReportStopped = false;
            _abortReporterEvent = new ManualResetEvent(false);

            DeserializeStatusQueue();
            _statusReportListenerThread = new Thread(StatusReportListener);
            _statusReportListenerThread.Start();

            _statusReportDispatcherThread = new Thread(StatusReportDispatcher);
            _statusReportDispatcherThread.Start();
        }

        /// <summary>
        /// Sets the abort event and then waits up to 10 seconds for each thread in turn. A thread
        /// still running after its timeout is left running. If the threads were never started, the
        /// event is null and the method returns right away.
        /// </summary>
        public void StopReportThreads()
        {
            CoreStaticMembers.ologger.LogToFile("Stopping report threads");
            _ReportStopped = true;

            if (_abortReporterEvent == null) return;
            _abortReporterEvent.Set();
            _statusReportDispatcherThread.Join(10000);
            _statusReportListenerThread.Join(10000);
        }

        /// <summary>
        /// Sends the given report at once, with no queue, no file and no callbacks. A null report
        /// or failing to load machine info ends the call early, and any exception is swallowed
        /// without logging.
        /// </summary>
        public void ForceSendReport(StatusReport report)
        {
            try
            {
                if (report == null)
                    return;

                StatusReportOnlineHandler statusHandler = new StatusReportOnlineHandler(Settings);
                statusHandler.SetStatus(report);

                var mInfo = new MachineInfo();
                if (!mInfo.bloadMachineInfoFromDisk())
                {
                    CoreStaticMembers.ologger.LogError("Failed loading machine info");
                    return;
                }
                DalvoniaGUI.VerifyOnlineSettings();
                statusHandler.vSendOnlineHandlerRequest(mInfo);

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns the oldest "*_lastSent.xml" file by creation time. If the directory has none,
        /// x[0] throws; the exception is logged and null is returned, which the caller treats as
        /// "nothing sent yet".
        /// </summary>
        private string GetLastSentReportFile(string filePath)
        {
            try
            {
                StringBuilder pathToSearch = new StringBuilder(filePath);
                // Drops the last 10 characters of the configured path and uses what is left as the
                // directory to search. For example, "C:\R\_bkrep.xml" becomes "C:\R\".
                pathToSearch.Remove(filePath.Length - 10, 10);
                var x = new ZlpDirectoryInfo(pathToSearch.ToString()).GetFiles("*_lastSent.xml").OrderBy(p => p.CreationTime).ToArray();
                return x[0].FullName;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Error getting the last sent report file name ", ex);
                return null;
            }
        }
        private List<string> GetXMLBackupFiles(string filesPath)
        {
            List<string> xmlFiles = new List<string>();

            try
            {
                StringBuilder pathToSearch = new StringBuilder(filesPath);
                pathToSearch.Remove(filesPath.Length - 10, 10);
                // The files are sorted by creation time, but the order in which they are read only
                // matters for duplicate dates: the first file read with a given date wins.
                var x = new ZlpDirectoryInfo(pathToSearch.ToString()).GetFiles("*_bkrep.xml").OrderBy(p => p.CreationTime).ToArray();

                foreach (ZlpFileInfo info in x)
                {
                    xmlFiles.Add(info.FullName);
                }

                return xmlFiles;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Error at getting report XML files", ex);
                return xmlFiles;
            }
        }
        private void DeserializeStatusQueue()
        {
            // The queue order comes from ReportComparer, and the dispatcher always takes the first
            // entry. xmlReportsNames uses the default DateTime order.
            _statusQueue = new SortedDictionary<DateTime, StatusReport>(new ReportComparer());
            xmlReportsNames = new SortedDictionary<DateTime, string>();

            StatusReport aReport = new StatusReport();
            List<StatusReport> deserializedObjs = new List<StatusReport>();

            XmlSerializer xmlSerializer1 = null;
            XmlSerializer xmlSerializer2 = null;

            List<string> xmlFiles = GetXMLBackupFiles(Settings._DalvoniaPaths.BackupStatusReportsPath);
            lastReportSentName = GetLastSentReportFile(Settings._DalvoniaPaths.BackupStatusReportsPath);

            try
            {
                if (xmlFiles.Count != 0)
                {
                    foreach (string xmlFilePath in xmlFiles)
                    {
                        // The serializer is created once, on the first file, and reused for the
                        // rest.
                        if (xmlSerializer1 == null)
                            xmlSerializer1 = new XmlSerializer(new StatusReport().GetType());

                        // A file that fails to deserialize is logged and skipped. Its file stays
                        // on disk and the remaining files are still loaded.
                        try
                        {
                        using (StreamReader xmlStreamReader = new StreamReader(xmlFilePath))
                        {
                            // deserializedObjs keeps growing across files, and the inner loop
                            // walks the whole list each time. ContainsKey stops earlier reports
                            // from being added twice, so only the report just read gets paired
                            // with xmlFilePath. A later file whose date is already queued is
                            // ignored and its name is not recorded.
                            deserializedObjs.Add((StatusReport)xmlSerializer1.Deserialize(xmlStreamReader));
                            foreach (StatusReport report in deserializedObjs)
                            {
                                if (!_statusQueue.ContainsKey(report.ReportDateUTC))
                                {
                                    _statusQueue.Add(report.ReportDateUTC, report);
                                    xmlReportsNames.Add(report.ReportDateUTC, xmlFilePath);
                                }
                            }
                        }
                        }
                        catch (Exception ex)
                        {
                            CoreStaticMembers.ologger.LogException("Failed deserializing status report " + xmlFilePath, ex);
                        }
                    }
                }

                // The last-sent report is loaded after the queue so that HandleLastReport can use
                // the rebuilt queue and dictionaries.
                if(!String.IsNullOrEmpty(lastReportSentName))
                {
                    if (xmlSerializer2 == null)
                        xmlSerializer2 = new XmlSerializer(new StatusReport().GetType());

                    using (StreamReader xmlStreamReader = new StreamReader(lastReportSentName))
                    {
                        aReport = (StatusReport)xmlSerializer2.Deserialize(xmlStreamReader);
                    }
                    CoreStaticMembers.ologger.LogToFile("Loading last report that was sent ===>");
                    CoreStaticMembers.ologger.LogToFile("Type: " + aReport.Type.ToString());
                    CoreStaticMembers.ologger.LogToFile("Date: " + aReport.ReportDateUTC);
                    if(aReport != null)
                    {
                        HandleLastReport(aReport);
                    }
                }

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed deserializing status reports", ex);
            }
        }
        /// <summary>
        /// Only a last-sent Ready or Stopped report means a run ended without a Finished report. In
        /// that case a thread is started to make up and queue the missing Finished report. Any
        /// other type does nothing.
        /// </summary>
        private void HandleLastReport( StatusReport lastSentReport)
        {
            try
            {
                if (lastSentReport.Type == StatusReport.ReportType.BackupStopped || lastSentReport.Type == StatusReport.ReportType.BackupReady)
                {
                    DateTime newStopReportTime;
                    Settings _settings = Settings.GetInstance();

                    if (!_settings._Configurations.EnableBackupInterval)
                    {
                        // ScheduleEndTime holds minutes since midnight; -1 or any negative value
                        // means no end time. With an interval schedule or no end time, the report
                        // is stamped with the current UTC time.
                        if (_settings._Configurations.ScheduleEndTime > -1)
                        {
                            int minute = _settings._Configurations.ScheduleEndTime;
                            DateTime dt = DateTime.Now;
                            DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);

                            // Worked example: 1350 gives 1350/60 = 22, and 22 % 60 = 22 hours;
                            // 1350 % 60 = 30 minutes. That is 22:30 local time today.
                            dt1 = dt1.AddHours(minute / 60 % 60);
                            dt1 = dt1.AddMinutes(minute % 60);

                            if (DateTime.Now > dt1)
                            {
                                // When today's end time has already passed, the stamp is today's
                                // end time itself, converted to UTC.
                                newStopReportTime = dt1.Date.AddHours(minute / 60 % 60);
                                newStopReportTime = newStopReportTime.AddMinutes(minute % 60).ToUniversalTime();
                            }
                            else
                            {
                                // Today's end time is still ahead, so the report is stamped with
                                // the current UTC time instead.
                                newStopReportTime = DateTime.UtcNow;
                            }
                        }
                        else
                        {
                            newStopReportTime = DateTime.UtcNow;
                        }
                    }
                    else
                    {
                        newStopReportTime = DateTime.UtcNow;
                    }
                    // HandleStopReport loops until the backup database is loaded, so it runs on
                    // its own thread to avoid holding up startup.
                    Thread stopReportThread = new Thread(() => HandleStopReport(newStopReportTime, lastSentReport));
                    stopReportThread.Start();
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed handling last status reports ", ex);
            }
        }
        public void HandleStopReport(DateTime newStopReportTime, StatusReport lastSentReport)
        {
            // The loop exits on success or when StopReportThreads sets the abort event; otherwise
            // it retries every 500 ms. The next start reloads the last-sent report and retries.
            ManualResetEvent abortEvent = _abortReporterEvent;
            // The event is copied into a local before the loop, so a later StartReportThreads call
            // does not swap the event this loop waits on.
            while (abortEvent == null || !abortEvent.WaitOne(0))
            {
                try
                {
                    // The totals below come from the backup manager, so nothing is built until it
                    // is initialized and its database is loaded.
                    if (DalvoniaGUI.oBackupManager.IsBackupInitialized() && DalvoniaGUI.oBackupManager.IsBackupDBLoaded())
                    {
                        long oldTotalCount = lastSentReport.TotalBackupCount;
                        // This is the growth in stored size since the last-sent report. For
                        // example, used space of 5000 against a last total of 3000 gives 2000. A
                        // result of -500 is clamped to 0 by the JobRunSize initializer, and the
                        // count delta is clamped the same way.
                        long oldTotalSize = (long)(Settings._OnlineSettings.UsedColdStorageMachine + Settings._OnlineSettings.UsedSpaceMachine) - lastSentReport.TotalBackupSize;
                        long currentTotalCount = DalvoniaGUI.oBackupManager.GetTotalBackupCount() - oldTotalCount;
                        StatusReport stopReport = new StatusReport {
                            Type = StatusReport.ReportType.BackupFinished,
                            ReportDateUTC = newStopReportTime,
                            PendingCount = lastSentReport.PendingCount,
                            JobRunSize = oldTotalSize > -1 ? oldTotalSize : 0,
                            JobRunCount = currentTotalCount > -1 ? currentTotalCount : 0,
                            TotalBackupCount = DalvoniaGUI.oBackupManager.GetTotalBackupCount(),
                            TotalBackupSize = (long)(Settings._OnlineSettings.UsedColdStorageMachine + Settings._OnlineSettings.UsedSpaceMachine),
                            TotalFailedFiles = DalvoniaGUI.oBackupManager.GetTotalFailedFilesCount(),
                            ReportGuid = Guid.NewGuid()
                        };

                        lock (_statusQueue)
                        {
                            // The indexer replaces any entry already queued under the same date.
                            // The break inside the lock ends the retry loop after one successful
                            // queue-and-write.
                            _statusQueue[newStopReportTime] = stopReport;
                            SerializeStatusQueue(_statusQueue[newStopReportTime]);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Stop report thread has failed ", ex);
                }
                Thread.Sleep(500);
            }
        }
        private void DeleteReportXMLFile(string deletedReportName)
        {
            try
            {
                CoreStaticMembers.ologger.LogToFile("DeleteReportXMLFile deleting a report with the name: " + deletedReportName);
                ZlpIOHelper.DeleteFile(deletedReportName);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed deleting old status reports", ex);
            }
        }
        /// <summary>
        /// Writes one report to its own file, named from its GUID, and then records that file under
        /// the report's date. The XML is written before the name is recorded. If the date is
        /// already in xmlReportsNames, Add throws; this is logged here, and the file stays on disk
        /// with no entry.
        /// </summary>
        private void SerializeStatusQueue(StatusReport newReport) 
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(newReport.GetType());

                string strGuid = newReport.ReportGuid.ToString();
                // If the path cannot be built, null comes back. StreamWriter then throws, and the
                // catch below logs it.
                string bkpreportsLocation = GenerateUniqueBackupStatusReportsPath(Settings._DalvoniaPaths.BackupStatusReportsPath, strGuid);

                using (StreamWriter xmlStreamWriter = new StreamWriter(bkpreportsLocation))
                {
                    xmlSerializer.Serialize(xmlStreamWriter, newReport);
                }

                CoreStaticMembers.ologger.LogToFile("StatusReportListener Serializing a report with the name: " + bkpreportsLocation);
                xmlReportsNames.Add(newReport.ReportDateUTC, bkpreportsLocation);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed serializing status reports", ex);
            }
        }
        /// <summary>
        /// Builds a file name by putting the GUID in front of the last 10 characters of the
        /// configured path. For example, "C:\R\_bkrep.xml" with GUID g gives "C:\R\g_bkrep.xml",
        /// which matches the "*_bkrep.xml" search. A path shorter than 10 characters throws, and
        /// null is returned.
        /// </summary>
        private string GenerateUniqueBackupStatusReportsPath(string reportPath, string strGuid, bool isLastReportSent = false)
        {
            try
            {
                StringBuilder xmlReport = new StringBuilder();
                if(isLastReportSent)
                {
                    xmlReport.Append(reportPath);
                    // In last-sent mode the final 10 characters are replaced instead:
                    // "C:\R\_bkrep.xml" becomes "C:\R\g_lastSent.xml".
                    xmlReport.Remove(reportPath.Length - 10, 10);
                    xmlReport.Append(strGuid);
                    xmlReport.Append("_lastSent.xml");
                    return xmlReport.ToString();
                }
                xmlReport.Append(reportPath);
                xmlReport.Insert(reportPath.Length - 10, strGuid);
                return xmlReport.ToString();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Couldn't create unique XML report path", ex);
                return null;
            }
        }
        /// <summary>
        /// Runs when a send finishes. Any code other than NO_ERROR leaves the queue unchanged, so
        /// the same report is tried again.
        /// </summary>
        private void OnStatusReportSuccess(DalvoniaErrorCodes code)
        {
            if (code != DalvoniaErrorCodes.NO_ERROR)
                return;

            // The lock keeps the listener from trimming or adding entries while the sent report is
            // moved out of the queue and its file is replaced by the last-sent file.
            lock (_statusQueue)
            {
                if (_report != null)
                {
                    if (lastReportSent == null)
                        lastReportSent = new StatusReport();

                    // The report is looked up in the queue by the sent report's date, written as
                    // the new last-sent file, and only then removed along with its queue file.
                    lastReportSent = _statusQueue[_report.ReportDateUTC];
                    CreateLastSentReportFile(lastReportSent);
                    _statusQueue.Remove(_report.ReportDateUTC);
                    DeleteReportXMLFile(xmlReportsNames[_report.ReportDateUTC]); 
                    xmlReportsNames.Remove(_report.ReportDateUTC);
                    _lastReportFailed = false;
                }
            }
        }
        private void DeleteLastSentReportFile()
        {
            try
            {
                CoreStaticMembers.ologger.LogToFile("DeleteReportXMLFile deleting a report with the name: " + lastReportSentName);
               
                if (ZlpIOHelper.FileExists(lastReportSentName))
                {
                    ZlpIOHelper.DeleteFile(lastReportSentName);
                }
                else
                {
                    CoreStaticMembers.ologger.LogToFile("The file doesn't exist to be deleted, file name: " + lastReportSentName);
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed to delete the last sent report file ", ex);
            }
        }
        /// <summary>
        /// Keeps one last-sent file for this process. The previous file is deleted before the new
        /// path is stored and written, so a failure while writing can leave no last-sent file on
        /// disk.
        /// </summary>
        private void CreateLastSentReportFile(StatusReport lastSentReport)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(lastSentReport.GetType());

                string strGuid = lastSentReport.ReportGuid.ToString();
                string bkpreportsLocation = GenerateUniqueBackupStatusReportsPath(Settings._DalvoniaPaths.BackupStatusReportsPath, strGuid, true);

                DeleteLastSentReportFile();

                lastReportSentName = bkpreportsLocation;

                using (StreamWriter xmlStreamWriter = new StreamWriter(bkpreportsLocation))
                {
                    xmlSerializer.Serialize(xmlStreamWriter, lastSentReport);
                }

                CoreStaticMembers.ologger.LogToFile("Saving last report that was sent ===>");
                CoreStaticMembers.ologger.LogToFile("Type: " + lastSentReport.Type.ToString());
                CoreStaticMembers.ologger.LogToFile("Date: " + lastSentReport.ReportDateUTC);
                CoreStaticMembers.ologger.LogToFile("An XML file was created for the last sent report with the name: " + bkpreportsLocation);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed to create last report XML file ", ex);
            }
        }
        /// <summary>
        /// Only sets the flag; the failed report stays first in the queue and is sent again after
        /// the 300-second wait.
        /// </summary>
        private void OnStatusReportFailed(DalvoniaErrorCodes code)
        {
            _lastReportFailed = true;
        }

        private void StatusReportDispatcher()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            CoreStaticMembers.ologger.LogToFile("StatusReportDispatcher thread started");
            while (!_abortReporterEvent.WaitOne(0))
            {
                try
                {
                    // After a failure, waits 300 seconds while checking the abort event every
                    // second, so a stop request is noticed within about a second.
                    if (_lastReportFailed)
                    {
                        var time = DateTime.Now;
                        while ((DateTime.Now - time).TotalSeconds < 300)
                        {
                            if (_abortReporterEvent.WaitOne(0))
                                return;

                            Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }

                    // The field is cleared first so that an empty queue leaves it null and the
                    // loop goes round again. Only the first entry in comparer order is taken.
                    _report = null;
                    lock (_statusQueue)
                    {
                        foreach (KeyValuePair<DateTime, StatusReport>  report in _statusQueue)
                        {
                            _report = report.Value;
                            break;
                        }
                    }

                    if (_report == null)
                        continue;

                    // The callbacks are attached before the send so that a completion can remove
                    // the report from the queue. The continue after a machine-info failure
                    // releases this lock and tries again on the next pass.
                    lock (_report)
                    {
                        var statusReportHandler = new StatusReportOnlineHandler(Settings);
                        statusReportHandler.SetStatus(_report);
                        statusReportHandler.eventStatusReportComplete += OnStatusReportSuccess;
                        statusReportHandler.eventStatusReportError += OnStatusReportFailed;

                        var mInfo = new MachineInfo();
                        if (!mInfo.bloadMachineInfoFromDisk())
                        {
                            CoreStaticMembers.ologger.LogError("Failed loading machine info");
                            continue;
                        }
                        DalvoniaGUI.VerifyOnlineSettings();
                        // For Intelli setups, failed-file data is gathered when a Ready report is
                        // sent, and the failed-files event is signalled for every other report
                        // type.
                        if (( _report.Type == StatusReport.ReportType.BackupReady) 
                            && Settings.IsIntelli() 
                            && DalvoniaGUI.oBackupManager != null)
                        {                            
                            DalvoniaGUI.oBackupManager.GetFailedBackedUpFiles();
                        }

                        if (_report.Type != StatusReport.ReportType.BackupReady
                            && Settings.IsIntelli()
                            && DalvoniaGUI.oBackupManager != null)
                        {
                            DalvoniaGUI.oBackupManager.setMreFailedFilesEvent();
                        }

                        statusReportHandler.vSendOnlineHandlerRequest(mInfo);

                        // The failed-file follow-up runs after every Finished send, whether or not
                        // the send succeeded. A retried Finished report runs it again.
                        if (_report.Type == StatusReport.ReportType.BackupFinished)
                        {
                            if (Settings.IsIntelli() && DalvoniaGUI.oBackupManager != null)
                            {
                                DalvoniaGUI.oBackupManager.InsertFailedBackedUpFiles();
                            }
                            if (DalvoniaGUI.oBackupManager != null)
                            {
                                DalvoniaGUI.oBackupManager.SendFailedFiles();
                            }

                            // _backupRun is cleared before the power action, so a resend of the
                            // same report does not repeat it. Hibernate (type 3) keeps the
                            // dispatcher running; every other type ends this thread.
                            if (Settings.IsIntelli() && _backupRun && DalvoniaGUI.oBackupManager != null)
                            {
                                _backupRun = false;
                                if (!Settings._Configurations.EnableBackupInterval && Settings._Configurations.PostBackupPowerActions)
                                {
                                    if (Settings._Configurations.BackupPowerActionsType == 3)
                                    {
                                        DoPowerOptionAction();
                                        continue;
                                    }
                                    else
                                    {
                                        DoPowerOptionAction();
                                        return;
                                    }


                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Exception sending status report", ex);
                }
            }
            CoreStaticMembers.ologger.LogToFile("StatusReportDispatcher thread finished");
        }
        
        /// <summary>
        /// Polls once a second and works out the next report from the backup manager's status and
        /// the type of the last queued report. Reports are queued and written to disk under the
        /// lock. When the thread is stopped, a Finished report may be queued so the next start can
        /// send it.
        /// </summary>
        private void StatusReportListener()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            CoreStaticMembers.ologger.LogToFile("StatusReportListener thread started");
            while (!_abortReporterEvent.WaitOne(0))
            {
                try
                {
                    Thread.Sleep(1000);
                    if (DalvoniaGUI.oBackupManager == null)
                        continue;
                    var t = DateTime.Now - _lastStateCheck;
                    // t.Minutes is the minutes part (0–59) of the elapsed time. With one-second
                    // polling it reaches 1 about a minute after the last check. An iteration that
                    // reloads the state queues no report.
                    if (t.Minutes >= 1 && Settings._State != Settings.ActivationState.UNACTIVATED)
                    {
                        Settings.LoadState();
                        _lastStateCheck = DateTime.Now;
                        continue;
                    }
                    if (_lastReport == null)
                    {
                        if (!DalvoniaGUI.oBackupManager.IsBackupInitialized())
                            continue;

                        // The seed is never queued. It only gives a baseline total size and the
                        // type -1 that the later checks test for.
                        _lastReport = new StatusReport
                            {
                                Type = (StatusReport.ReportType)(-1),
                                JobRunCount = 0,
                                JobRunSize = 0,
                                TotalBackupCount = (long)DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles,
                                TotalBackupSize = (long)(Settings._OnlineSettings.UsedColdStorageMachine + Settings._OnlineSettings.UsedSpaceMachine),
                                PendingCount = 0,
                                TotalFailedFiles = 0,
                                ReportGuid = Guid.NewGuid()
                            };
                    }
                    StatusReport report = new StatusReport();

                    BackupManagerStatus backupStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                    var newTotalSize = (long)(Settings._OnlineSettings.UsedColdStorageMachine + Settings._OnlineSettings.UsedSpaceMachine);
                    var newTotalBackupCount = (long)DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles;
                    // When the last online call returned an error, only Started and Finished are
                    // produced, taken straight from whether the manager is RUNNING. A type equal
                    // to the last one is skipped.
                    if (DalvoniaGUI.LastOnlineError != DalvoniaErrorCodes.NO_ERROR)
                    {
                        report.Type = backupStatus == BackupManagerStatus.RUNNING ? StatusReport.ReportType.BackupStarted : StatusReport.ReportType.BackupFinished;

                        if (_lastReport.Type == report.Type)
                            continue;

                        report.ReportDateUTC = DateTime.UtcNow;
                        report.PendingCount = (long)DalvoniaGUI._lastBackupStatus.PendingFilesCount;
                        // Math.Abs turns a shrinking total into a positive run size. For example,
                        // totals of 3000 now against 5000 before give 2000.
                        report.JobRunSize = Math.Abs(newTotalSize - _lastReport.TotalBackupSize);
                        report.JobRunCount = (long)DalvoniaGUI.oBackupManager.GetBackupRunCountSoFar(true);
                        report.TotalBackupCount = newTotalBackupCount;
                        report.TotalBackupSize = newTotalSize;
                        report.TotalFailedFiles = DalvoniaGUI.oBackupManager.GetTotalFailedFilesCount();
                        report.ReportGuid = Guid.NewGuid();
                    }
                    else
                    {
                        // An idle manager with pending or skipped files, or with a run just
                        // started, gives a Ready report. Ready reports leave the run size, run
                        // count and failed-file fields unset.
                        if ((backupStatus == BackupManagerStatus.IDLE) &&
                            (DalvoniaGUI._lastBackupStatus.PendingFilesCount > 0 ||
                             DalvoniaGUI._lastBackupStatus.SkippedFilesCount > 0 ||
                             _lastReport.Type == StatusReport.ReportType.BackupStarted ))
                        {
                            if(backupStatus == BackupManagerStatus.IDLE && !Settings._Configurations.EnableBackupInterval && Settings._Configurations.PostBackupPowerActions)
                                _backupRun = true;

                            // A Ready or Stopped report is already the last one, so repeating it
                            // would add nothing.
                            if (_lastReport.Type == StatusReport.ReportType.BackupReady || _lastReport.Type == StatusReport.ReportType.BackupStopped)
                                continue;

                            report.Type = StatusReport.ReportType.BackupReady;
                            report.ReportDateUTC = DateTime.UtcNow;
                            report.PendingCount = (long)DalvoniaGUI._lastBackupStatus.PendingFilesCount;
                            report.TotalBackupCount = newTotalBackupCount;
                            report.TotalBackupSize = newTotalSize;
                            report.ReportGuid = Guid.NewGuid();
                        }
                        else if (backupStatus == BackupManagerStatus.PAUSED_PENDING_STOP ||
                                 backupStatus == BackupManagerStatus.PAUSED ||
                                 backupStatus == BackupManagerStatus.STOPPED ||
                                 backupStatus == BackupManagerStatus.RUNNING)
                        {
                            // A paused or stopped state becomes Finished only after Ready, Stopped
                            // or Started, or from the seed when a post-backup power action is
                            // waiting. RUNNING becomes Started unless Started was the last report.
                            if (backupStatus != BackupManagerStatus.RUNNING)
                            {
                                if (!(_lastReport.Type == StatusReport.ReportType.BackupReady ||
                                    _lastReport.Type == StatusReport.ReportType.BackupStopped ||
                                    _lastReport.Type == StatusReport.ReportType.BackupStarted ||
                                    ((_lastReport.Type == (StatusReport.ReportType) (-1)) && _backupRun && Settings._Configurations.PostBackupPowerActions)))
                                    continue;
                            }
                            else if (_lastReport.Type == StatusReport.ReportType.BackupStarted)
                            {
                                continue;
                            }

                            report.Type = backupStatus == BackupManagerStatus.RUNNING ? StatusReport.ReportType.BackupStarted : StatusReport.ReportType.BackupFinished;

                            report.ReportDateUTC = DateTime.UtcNow;
                            report.PendingCount = (long)DalvoniaGUI._lastBackupStatus.PendingFilesCount;
                            report.JobRunSize = Math.Abs(newTotalSize - _lastReport.TotalBackupSize);
                            report.JobRunCount = (long)DalvoniaGUI.oBackupManager.GetBackupRunCountSoFar(true);
                            report.TotalBackupCount = newTotalBackupCount;
                            report.TotalBackupSize = newTotalSize;
                            report.TotalFailedFiles = DalvoniaGUI.oBackupManager.GetTotalFailedFilesCount();
                            report.ReportGuid = Guid.NewGuid();
                        }
                    }

                    // Any other manager status leaves the new report's type untouched, and a
                    // report still carrying -1 is dropped.
                    if (report.Type == (StatusReport.ReportType)(-1))
                        continue;

                    // A Finished report that comes straight after the seed is treated as the end
                    // of a run. It is where the pending power action is started.
                    if (report.Type == StatusReport.ReportType.BackupFinished && _lastReport.Type == (StatusReport.ReportType)(-1))
                    {
                        if (IsReportPending())
                            continue;

                        if (report.Type == StatusReport.ReportType.BackupFinished && _backupRun)
                        {
                            _backupRun = false;
                            if (Settings.IsIntelli() && !Settings._Configurations.EnableBackupInterval && Settings._Configurations.PostBackupPowerActions)
                            {
                                // After hibernate the loop goes on without queuing the report, and
                                // _lastReport stays the seed. Every other power type returns,
                                // ending this thread without the shutdown-time report below.
                                if (Settings._Configurations.BackupPowerActionsType == 3)
                                {
                                    DoPowerOptionAction();
                                    continue;
                                }
                                else
                                {
                                    DoPowerOptionAction();
                                    return;
                                }
                            }
                        }
                    }

                    // A repeat of the last type is held back while the previous report is still in
                    // the queue, meaning it has not yet been sent successfully.
                    if (report.Type == _lastReport.Type &&
                        IsReportPending())
                        continue;
                    
                    // Whatever follows a Started report is queued as Stopped. Once Stopped is the
                    // last type, the paused or stopped branch can then produce the Finished
                    // report.
                    if (_lastReport.Type == StatusReport.ReportType.BackupStarted)
                        report.Type = StatusReport.ReportType.BackupStopped;

                    lock (_statusQueue)
                    {
                        CoreStaticMembers.ologger.LogToFile("Status Queue Count: " + _statusQueue.Count);
                        // A colliding date is replaced with the current time so that the indexer
                        // below does not overwrite an unsent report.
                        if (_statusQueue.ContainsKey(report.ReportDateUTC))
                            report.ReportDateUTC = DateTime.UtcNow;
                        // Entries are removed from the end of the comparer order until 20 are
                        // left, so the queue holds at most 21 after the add. For example, 23
                        // entries lose 3 and then gain 1. A missing file name is logged, and the
                        // loop still moves on because the queue entry was already removed.
                        while (_statusQueue.Count > 20)
                        {
                            List<DateTime> dateKeys = new List<DateTime>(_statusQueue.Keys);
                            try
                            {
                                var x = dateKeys[dateKeys.Count - 1];
                                _statusQueue.Remove(x);
                                DeleteReportXMLFile(xmlReportsNames[x]);
                                xmlReportsNames.Remove(x);
                            }
                            catch (Exception ex)
                            {
                                CoreStaticMembers.ologger.LogException("Error at removing a report", ex);
                            }
                        }
                        if (report.Type != (StatusReport.ReportType)(-1))
                        {
                            // _lastReport is updated only after the report is queued and written,
                            // so the type checks above always compare against what was actually
                            // queued.
                            _statusQueue[report.ReportDateUTC] = report;
                            SerializeStatusQueue(_statusQueue[report.ReportDateUTC]);
                            _lastReport = report;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Exception checking backup status", ex);
                }
            }
            CoreStaticMembers.ologger.LogToFile("StatusReportListener thread finished -- Try Sending last report");

            // If the thread stops after Ready or Stopped, a Finished report is written to disk.
            // The dispatcher may already have stopped, and DeserializeStatusQueue picks the file
            // up on the next start.
            if (_lastReport != null)
            {
                if (_lastReport.Type == StatusReport.ReportType.BackupReady ||
                    _lastReport.Type == StatusReport.ReportType.BackupStopped)
                {
                    var newTotalSize = (long)(Settings._OnlineSettings.UsedColdStorageMachine + Settings._OnlineSettings.UsedSpaceMachine);
                    var newTotalBackupCount = (long)DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles;
                    StatusReport lastreport = new StatusReport
                    {
                        Type = StatusReport.ReportType.BackupFinished,
                        ReportDateUTC = DateTime.UtcNow,
                        PendingCount = (long)DalvoniaGUI._lastBackupStatus.PendingFilesCount,
                        JobRunSize = _lastReport != null ? newTotalSize - _lastReport.TotalBackupSize : 0,
                        JobRunCount = (long)DalvoniaGUI.oBackupManager.GetBackupRunCountSoFar(true),
                        TotalBackupCount = newTotalBackupCount,
                        TotalBackupSize = newTotalSize,
                        TotalFailedFiles = DalvoniaGUI.oBackupManager.GetTotalFailedFilesCount(),
                        ReportGuid = Guid.NewGuid()
                    };

                    lock (_statusQueue)
                    {
                        _statusQueue[lastreport.ReportDateUTC] = lastreport;
                        SerializeStatusQueue(_statusQueue[lastreport.ReportDateUTC]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the last queued report's GUID is still in the queue, meaning it has
        /// not been sent successfully. It also returns true when there is no last report or the
        /// scan throws, so callers hold back new reports in those cases.
        /// </summary>
        private bool IsReportPending()
        {
            bool isReportAvailable = false;
            try
            {
                if (_lastReport == null)
                    return true;

                // The scan runs outside the lock on _statusQueue, so the dispatcher can remove
                // entries while it is going on, and an exception from that lands in the catch
                // below.
                foreach (StatusReport report in _statusQueue.Values)
                {
                    if (_lastReport.ReportGuid == report.ReportGuid)
                    {
                        isReportAvailable = true;
                        break;
                    }
                }
                return isReportAvailable;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed at searching the last sent GUID in the status queue GUID", ex);
                return true;
            }
        }

        /*
        Post Backup Process Options
        1	ShutDown computer
        2	Restart computer
        3	Hibernate computer
        4   Logoff
        */

        private void DoPowerOptionAction()
        {
            try
            {
                // The running backup is aborted before any power action. A BackupPowerActionsType
                // outside 1–4 does nothing else.
                if (DalvoniaGUI.oBackupManager != null)
                {
                    DalvoniaGUI.oBackupManager.vAbortbackup(false);
                }

                if (Settings._Configurations.BackupPowerActionsType == 1)
                {
                    if (Settings._Configurations.ForceClose)
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Shutdown computer with force close after " + Settings._OnlineSettings.ShutdownWaitTime + " second.");
                        // shutdown.exe options: /s shuts down, /r restarts, /f forces running
                        // applications to close, and /t sets the delay in seconds from
                        // ShutdownWaitTime.
                        Process.Start("shutdown", $"/s /f /t {Settings._OnlineSettings.ShutdownWaitTime}");   
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Shutdown computer without force close after " + Settings._OnlineSettings.ShutdownWaitTime + " second.");
                        Process.Start("shutdown", $"/s /t {Settings._OnlineSettings.ShutdownWaitTime}");
                    }

                }
                else if(Settings._Configurations.BackupPowerActionsType == 2)
                {
                    if (Settings._Configurations.ForceClose)
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Restart computer with force close after " + Settings._OnlineSettings.ShutdownWaitTime + " second.");
                        Process.Start("shutdown", $"/r /f /t {Settings._OnlineSettings.ShutdownWaitTime}");
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Restart computer without force close after " + Settings._OnlineSettings.ShutdownWaitTime + " second.");
                        Process.Start("shutdown", $"/r /t {Settings._OnlineSettings.ShutdownWaitTime}");
                    }
                }
                else if(Settings._Configurations.BackupPowerActionsType == 3)
                {
                    CoreStaticMembers.ologger.LogToFile("Will be Hibernate computer with force close always.");
                    // The two true arguments force the suspend and turn off wake events, so
                    // hibernate ignores ForceClose.
                    Application.SetSuspendState(PowerState.Hibernate, true, true);
                }
                else if (Settings._Configurations.BackupPowerActionsType == 4)
                {
                    if (Settings._Configurations.ForceClose)
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Logoff computer with force close.");
                        // ExitWindowsEx flag 0 is EWX_LOGOFF, and 0x4 adds EWX_FORCE, which closes
                        // applications without asking them.
                        ExitWindowsEx(0x00000004, 0);
                    }
                    else
                    {
                        CoreStaticMembers.ologger.LogToFile("Will be Logoff computer without force close.");
                        ExitWindowsEx(0, 0);
                    }
                }
            }
            catch (Exception e)
            {
                CoreStaticMembers.ologger.LogException("Failed at DoPowerOptionAction() ", e);
            }
        }
        #endregion
    }
}
