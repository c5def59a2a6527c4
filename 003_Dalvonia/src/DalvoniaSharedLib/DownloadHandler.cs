using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using Dalvonia.CommonTypes;
using RestoreWorkers;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Downloads a list of files from their links to their destinations. DoDownload works on the
    /// calling thread and raises the events there: progress while a file comes in, then one
    /// completion per file with its id. A file is written under a temporary name and moved to
    /// its destination only when it is complete.
    /// </summary>
    public class DownloadHandler
    {
        public delegate void DownloadCompleteDelegate(DalvoniaErrorCodes code, ulong fileID, RestoreErrors error, bool bNeedCopy);

        public delegate void DownloadErrorDelegate(DalvoniaErrorCodes code);

        public delegate void DownloadProgressDelegate(string fileName, long transferred, long totalSize, int fileCount, long UploadedBuffer, ulong FileID);

        public event DownloadCompleteDelegate eventDownloadComplete;

        public event DownloadErrorDelegate eventDownloadError;

        public event DownloadProgressDelegate eventDownloadProgress;

        private const int BUFFER_SIZE = 64 * 1024;
        private const int TIMEOUT_MS = 60000;

        private readonly ManualResetEvent _abortEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent _idleEvent = new ManualResetEvent(true);
        private int _nFilesDone;
        private Dalvonia.Settings _settings;

        /// <summary>
        /// The settings whose throttle (while it is on, ThrottleSpeedBytes a second) the
        /// downloads keep to.
        /// </summary>
        public void SetSettings(Dalvonia.Settings settings)
        {
            _settings = settings;
        }

        /// <summary>Download the files of one call in parallel instead of one after another.</summary>
        public bool MultiThreadedDownload { get; set; }

        /// <summary>
        /// Downloads every file of the list for the computer machine. Returns when all are done,
        /// failed or the download was aborted. A list that is empty or missing raises
        /// eventDownloadError with InvalidInput.
        /// </summary>
        public void DoDownload(MachineInfo machine, List<DownloadFileInfo> files)
        {
            if (machine == null || files == null || files.Count == 0)
            {
                RaiseError(DalvoniaErrorCodes.InvalidInput);
                return;
            }

            _abortEvent.Reset();
            _idleEvent.Reset();
            _nFilesDone = 0;
            try
            {
                if (MultiThreadedDownload)
                    Parallel.ForEach(files, file => DownloadFile(file));
                else
                    foreach (DownloadFileInfo file in files)
                    {
                        if (_abortEvent.WaitOne(0))
                            break;
                        DownloadFile(file);
                    }
            }
            finally
            {
                _idleEvent.Set();
            }
        }

        /// <summary>
        /// Stops the running download; the file being written is dropped. With bWait the call
        /// returns only when DoDownload has stopped.
        /// </summary>
        public void vDownloadAbort(bool bWait)
        {
            _abortEvent.Set();
            if (bWait)
                _idleEvent.WaitOne();
        }

        private void DownloadFile(DownloadFileInfo file)
        {
            if (String.IsNullOrEmpty(file.sURL) || String.IsNullOrEmpty(file.sDownloadDestination))
            {
                RaiseComplete(DalvoniaErrorCodes.InvalidInput, file.fileID, RestoreErrors.DownloadFailed);
                return;
            }

            string tempPath = file.sDownloadDestination + ".part";
            try
            {
                WebRequest request = WebRequest.Create(file.sURL);
                request.Timeout = TIMEOUT_MS;
                using (WebResponse response = request.GetResponse())
                using (Stream source = response.GetResponseStream())
                {
                    string folder = Path.GetDirectoryName(Path.GetFullPath(file.sDownloadDestination));
                    if (!String.IsNullOrEmpty(folder))
                        Directory.CreateDirectory(folder);

                    long total = response.ContentLength;
                    long transferred = 0;
                    byte[] buffer = new byte[BUFFER_SIZE];
                    System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
                    using (FileStream target = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                    {
                        int read;
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (_abortEvent.WaitOne(0))
                                break;
                            target.Write(buffer, 0, read);
                            transferred += read;
                            RaiseProgress(Path.GetFileName(file.sDownloadDestination), transferred, total, read, file.fileID);
                            if (_settings != null && _settings._Configurations.IsThrottleEnabledNow && _settings._Configurations.ThrottleSpeedBytes > 0)
                            {
                                long due = transferred * 1000 / _settings._Configurations.ThrottleSpeedBytes - clock.ElapsedMilliseconds;
                                if (due > 0)
                                    _abortEvent.WaitOne((int)Math.Min(due, int.MaxValue));
                            }
                        }
                    }

                    if (_abortEvent.WaitOne(0))
                    {
                        File.Delete(tempPath);
                        RaiseComplete(DalvoniaErrorCodes.TimeOutError, file.fileID, RestoreErrors.Aborted);
                        return;
                    }
                }

                if (File.Exists(file.sDownloadDestination))
                    File.Delete(file.sDownloadDestination);
                File.Move(tempPath, file.sDownloadDestination);
                Interlocked.Increment(ref _nFilesDone);
                RaiseComplete(DalvoniaErrorCodes.Success, file.fileID, RestoreErrors.None);
            }
            catch (WebException)
            {
                TryDelete(tempPath);
                RaiseComplete(DalvoniaErrorCodes.IDS_ERR_HTTP_CONNECTION, file.fileID, RestoreErrors.DownloadFailed);
            }
            catch (NotSupportedException)
            {
                TryDelete(tempPath);
                RaiseComplete(DalvoniaErrorCodes.InvalidInput, file.fileID, RestoreErrors.DownloadFailed);
            }
            catch (UriFormatException)
            {
                TryDelete(tempPath);
                RaiseComplete(DalvoniaErrorCodes.InvalidInput, file.fileID, RestoreErrors.DownloadFailed);
            }
            catch (IOException)
            {
                TryDelete(tempPath);
                RaiseComplete(DalvoniaErrorCodes.WriteAccessDenied, file.fileID, RestoreErrors.WriteFailed);
            }
            catch (UnauthorizedAccessException)
            {
                TryDelete(tempPath);
                RaiseComplete(DalvoniaErrorCodes.WriteAccessDenied, file.fileID, RestoreErrors.WriteFailed);
            }
        }

        private static void TryDelete(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception)
            {
            }
        }

        private void RaiseComplete(DalvoniaErrorCodes code, ulong fileID, RestoreErrors error)
        {
            DownloadCompleteDelegate handler = eventDownloadComplete;
            if (handler != null)
                handler(code, fileID, error, code == DalvoniaErrorCodes.Success);
        }

        private void RaiseError(DalvoniaErrorCodes code)
        {
            DownloadErrorDelegate handler = eventDownloadError;
            if (handler != null)
                handler(code);
        }

        private void RaiseProgress(string fileName, long transferred, long total, int chunk, ulong fileID)
        {
            DownloadProgressDelegate handler = eventDownloadProgress;
            if (handler != null)
                handler(fileName, transferred, total, _nFilesDone, chunk, fileID);
        }
    }
}
