/*
 * Fetches a list of Base64-encoded file paths from an online handler, saves it to a temporary CSV
 * in the job folder, and turns each line into a drive-letter or UNC path. The paths go to
 * DBVersioningManager.MigrateCS in batches of 500. Migrate is the entry point: it asks GetHashURL
 * for a link and runs a single-file DownloadHandler download. The completion callback parses the
 * file, may restart backup, and then sends ResetHashFlag. The static csvFile path and the handler
 * field are shared by the download, the callbacks and Migrate's cleanup, which deletes the file
 * and aborts the handler whatever happened.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Dalvonia.CommonTypes;
using RestoreWorkers;
using Dalvonia.Versioning;
using DalvoniaSharedLib;
using ZetaLongPaths;

namespace Dalvonia.Migrator
{
    public class MigrateGlacier
    {
        /// <summary>
        /// Stays null until a download link has been received; kept as a field so Migrate's finally
        /// block can abort the download after downloadCSVFile returns.
        /// </summary>
        DownloadHandler handler;

        /// <summary>
        /// Computed once, when the class is first used, from the configured job folder. It is both
        /// the download destination and the file that the callbacks, parseCSV and cleanup all act
        /// on.
        /// </summary>
        static string csvFile = ZlpPathHelper.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, "csv.tmp");

        public MigrateGlacier() { }

        /// <summary>
        /// The result of bloadMachineInfoFromDisk is not checked here, so the request is sent with
        /// whatever the MachineInfo holds.
        /// </summary>
        public void ResetFlag()
        {
            ResetHashFlag req = new ResetHashFlag();
            MachineInfo machine = new MachineInfo();
            machine.bloadMachineInfoFromDisk();
            req.vSendOnlineHandlerRequest(machine);
        }

        public void Migrate()
        {
            try
            {
                // When settings already report the hashes as fixed, nothing is downloaded and only
                // the reset request goes out.
                if (Settings.GetInstance().IsCSHashesFixed())
                {
                    ResetFlag();
                    return;
                }

                // An empty result means there was no link, machine info failed to load, or no file
                // existed after the download returned.
                string localCSVPath = downloadCSVFile();
                if (String.IsNullOrEmpty(localCSVPath))
                {
                    ZlpIOHelper.DeleteFile(csvFile);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and not rethrown, so the caller always sees a normal return.
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed migrating CS files", ex);
            }
            finally
            {
                // Runs on success, failure and early return alike; abort errors are swallowed so
                // that cleanup itself never throws.
                if (ZlpIOHelper.FileExists(csvFile))
                    ZlpIOHelper.DeleteFile(csvFile);
                try
                {
                    if (handler != null)
                        handler.vDownloadAbort(false);
                }
                catch (System.Exception) { }
            }
        }

        /// <summary>
        /// Returns csvFile when a file exists there after the download, and an empty string
        /// otherwise. The parsing happens in OnDownloadComplete, not here.
        /// </summary>
        public String downloadCSVFile()
        {
            GetHashURL req = new GetHashURL();
        
            MachineInfo machine = new MachineInfo();
            machine.bloadMachineInfoFromDisk();

            req.vSendOnlineHandlerRequest(machine);

            // Without a link, no handler is created and no download starts.
            if (String.IsNullOrEmpty(req.DownloadLink))
            {
                
                return "";
            }

            handler = new DownloadHandler();
            handler.MultiThreadedDownload = false;
            handler.SetSettings(Settings.GetInstance());

            // The handlers are attached before DoDownload so that completion and error events
            // reach this instance.
            handler.eventDownloadComplete += new DownloadHandler.DownloadCompleteDelegate(this.OnDownloadComplete);
            handler.eventDownloadError += new DownloadHandler.DownloadErrorDelegate(this.OnDownloadError);
            handler.eventDownloadProgress += new DownloadHandler.DownloadProgressDelegate(this.OnDownloadProgress);
     
            List<DownloadFileInfo> _downloadList = new List<DownloadFileInfo>();

            // A single entry with fileID 0; the callbacks find the file through the static
            // csvFile, not through this entry.
            DownloadFileInfo info = new DownloadFileInfo();
            info.sURL = req.DownloadLink;
            info.fileID = 0;
            info.sDownloadDestination = csvFile;
            _downloadList.Add(info);

            MachineInfo machInfo = new MachineInfo();
            // Machine info is loaded again here; if that fails, the failure is logged and the
            // method returns an empty string without downloading.
            if (machInfo.bloadMachineInfoFromDisk())
            {
                handler.DoDownload(machInfo, _downloadList);

                if (ZlpIOHelper.FileExists(csvFile))
                    return csvFile;
            }
            else
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to load machine info from disk", GenieLog.LogActionStatus.Error, GenieLog.LogActionType.Action);
            }      
            return "";
        }

        /// <summary>
        /// A non-success code or a missing file is treated the same way: the file is logged,
        /// deleted and an exception is thrown, so parsing never starts.
        /// </summary>
        private void OnDownloadComplete(DalvoniaErrorCodes code, ulong fileID, RestoreErrors error, bool bNeedCopy = true)
        {
            if(DalvoniaErrorCodes.NO_ERRORS != code || !ZlpIOHelper.FileExists(csvFile)){
                CommonTypes.CoreStaticMembers.ologger.LogToFile("CSV download error: " + code.ToString(), GenieLog.LogActionStatus.Error, GenieLog.LogActionType.Action);
                ZlpIOHelper.DeleteFile(csvFile);
                throw new Exception("Failed downloading file");
            }

            // Backup restart and the reset flag happen only if parseCSV returns; it rethrows on
            // any failure.
            parseCSV(csvFile);

            if (Settings.GetInstance()._Configurations.EnableBackupInterval)
                Dalvonia.DalvoniaGUI.RestartBackup(true, true, true);

            ResetFlag();
        }

        /// <summary>
        /// Logs the code and removes any partial file, without throwing.
        /// </summary>
        private void OnDownloadError(DalvoniaErrorCodes code)
        {
            CommonTypes.CoreStaticMembers.ologger.LogToFile("CSV download error: " + code.ToString(), GenieLog.LogActionStatus.Error, GenieLog.LogActionType.Action);
            ZlpIOHelper.DeleteFile(csvFile);
        }

        private void OnDownloadProgress(string fileName, long transferred, long totalSize, int fileCount, long UploadedBuffer, ulong FileID)
        {
            return;
        }

        /// <summary>
        /// Each non-empty line is Base64-decoded and slashes become backslashes. If the first
        /// backslash is past index 1, the line is a NAS path and gets a "\\" prefix. Otherwise a
        /// colon goes in at index 1, so "C/Users/a.txt" becomes "C\Users\a.txt" (first backslash at
        /// 1) and then "C:\Users\a.txt". "srv/share/f" becomes "\\srv\share\f". A decoded empty
        /// string makes Insert throw.
        /// </summary>
        public void parseCSV(string path)
        {
            StreamReader file = null;
            try
            {
                List<string> files = new List<string>();

                file = new StreamReader(path);
                String line;
                while ((line = file.ReadLine()) != null)
                {
                    if (String.IsNullOrEmpty(line))
                        continue;

                    string encoded = GHelper.FromBase64(line);
                    encoded = encoded.Replace("/", "\\");
                    if (encoded.IndexOf('\\') > 1) //its a NAS file
                    {
                        encoded = string.Format(@"\\{0}", encoded);
                       
                    }
                    else //positioned by drive letter
                    {
                        encoded = encoded.Insert(1, ":");                
                    }
                    files.Add(encoded);

                    // Flushes every 500 paths and clears the list; the remainder is sent after the
                    // loop, so 1,234 lines give batches of 500, 500 and 234.
                    if (files.Count % 500 == 0)
                    {
                        updateDB(files);
                        files.Clear();
                    }
                }

                if (files.Count > 0)
                {
                    updateDB(files);
                }

                // Reached only when every batch succeeded; any exception skips marking completion.
                Settings.GetInstance().MarkCSFixCompletion();
            }
            catch (System.Exception ex)
            {
                CommonTypes.CoreStaticMembers.ologger.LogException("Failed parsing CS hash list", ex);
                // Rethrown so OnDownloadComplete stops before restarting backup or resetting the
                // flag.
                throw;
            }
            finally
            {
                // The reader is closed before the file is deleted, and the file is removed on both
                // success and failure; errors here are ignored.
                try
                {
                    if (file != null)
                        file.Close();

                    ZlpIOHelper.DeleteFile(path);
                }
                catch (System.Exception) { }
            }
        }

        /// <summary>
        /// Hands one batch of converted paths to MigrateCS together with the configured database
        /// path.
        /// </summary>
        public void updateDB(List<string> files)
        {
            DBVersioningManager.MigrateCS(Settings.GetInstance()._DalvoniaPaths.DBPath , files);
        }
    }
}
