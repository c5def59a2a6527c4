/*
 * Downloads application installers into a cache folder under the data folder and reports whether a
 * cached installer is newer than the running program. DownloadUpdate empties the cache and starts
 * a thread that runs DoDownloadUpdate; that thread creates a DownloadHandler, starts DoDownload on
 * a second thread and blocks until the complete event or the abort event is signalled. The handler
 * callbacks signal those events: success renames the .tmp file and raises
 * _evenUpdateDownloadComplete, while a failure sets the abort event, after which the cache is
 * emptied. The query methods read only the cache folder and the entry assembly's version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;
using System.Globalization;


namespace Dalvonia.Forms.Update
{
    public class UpdateManager
    {
        /// <summary>
        /// Results of the query methods; DoNothing also covers a recent installer that does not
        /// need a reminder yet.
        /// </summary>
        public enum UpdateResult
        {
            DoNothing,
            NeedToDownload,
            RemindForUpdate,
            DownloadInProgress,
            UpdateAvailableOffline
        }
        public delegate void UpdateDownloadComplete( string sCachePath );
        public event UpdateDownloadComplete _evenUpdateDownloadComplete;
        private DownloadHandler _DownloadHandler = null;
        /// <summary>
        /// Manual-reset events: once set, they stay signalled until DownloadUpdate resets them for
        /// the next download.
        /// </summary>
        private ManualResetEvent _AbortEvent = new ManualResetEvent( false );
        private ManualResetEvent _DownloadCompleteEvent = new ManualResetEvent( false );
        private Thread _DownloadThread = null;
        private Thread _DownlaodStartThread = null;
        private string _sUpdatePath = string.Empty;
        /// <summary>
        /// Folder name and extension used to build the cache paths. The extension is static, so the
        /// Mac switch in the constructor applies to every instance.
        /// </summary>
        private static string UpdateCacheFolderName = "UCache";
        private static string InstallerFileExt = ".exe";
        /// <summary>
        /// Version of the current download; it names both the .tmp file and the final installer.
        /// </summary>
        private string sVersionNumber = string.Empty;
        private string TempGUID = "A07E614F98A640DC92153CCD9B5E796A";

        public UpdateManager()
        {
            if ( Platforms.Platform.IsMacRunning() )
                InstallerFileExt = ".pkg";
            Settings s = Settings.GetInstance();
            // File names are later joined directly onto this path, for example the cache path
            // followed by 5.2.0.0.exe.
            _sUpdatePath = s._DalvoniaPaths.DataFolderPath + UpdateCacheFolderName;
            _sUpdatePath = Platforms.Platform.AppendBS( _sUpdatePath );
            sVersionNumber = string.Empty;
        }
        private bool IsAbort()
        {
            // A zero timeout makes this a non-blocking check of the abort event.
            return this._AbortEvent.WaitOne( 0 );
        }
        public void AbortUpdate()
        {
            // Setting the abort event wakes DoDownloadUpdate, which stops the download thread and
            // empties the cache.
            this._AbortEvent.Set();
        }
        public void DownloadUpdate( string DownloadURl, string newVersionNumber )
        {
            string DownloadDestingation = string.Empty;

            if ( _DownloadThread != null && _DownloadThread.IsAlive )
            {
                CoreStaticMembers.ologger.LogToFile( "Download update request and we are already downloading the update, skipping request",
                   GenieLog.LogActionStatus.StatusError,
                   GenieLog.LogActionType.LogActionCopy );
                return;
            }
            //Cleaning UCache folder if exist
            if ( !Directory.Exists( this._sUpdatePath ) )
            {
                Directory.CreateDirectory( this._sUpdatePath );
            }
            else
            {
                PathHelper.EmptyDirectory( this._sUpdatePath );
            }
            sVersionNumber = newVersionNumber;

            // Both events are reset before the thread starts, because an event still set from the
            // last run would end the new wait at once.
            _AbortEvent.Reset();
            _DownloadCompleteEvent.Reset();
            DownloadDestingation = this._sUpdatePath + this.sVersionNumber + InstallerFileExt + ".tmp";
            this._DownloadThread = new Thread( ( ) => DoDownloadUpdate( DownloadURl, DownloadDestingation ) );
            this._DownloadThread.Start();

            return;
        }
        /// <summary>
        /// Completion callback from DownloadHandler. On success with the .tmp file present, it
        /// renames the file to the final installer name, raises _evenUpdateDownloadComplete
        /// asynchronously with the new path and then sets the complete event. A failure code, a
        /// missing .tmp file or a failed rename each write a log entry and set the abort event
        /// instead.
        /// </summary>
        private void OnDownloadComplete( DalvoniaErrorCodes code, ulong fileID, RestoreErrors error, bool bNeedCopy = true )
        {
            if ( code != DalvoniaErrorCodes.ERR_SUCCESS )
            {
                CoreStaticMembers.ologger.LogToFile( "Update download error: " + code.ToString(),
                  GenieLog.LogActionStatus.StatusError,
                  GenieLog.LogActionType.LogActionCopy );
                this._AbortEvent.Set();
                return;
            }

            if ( System.IO.File.Exists( this._sUpdatePath + sVersionNumber + InstallerFileExt + ".tmp" ) )
            {
                try
                {
                    String sNewFile = this._sUpdatePath + this.sVersionNumber + InstallerFileExt;
                    System.IO.File.Move( this._sUpdatePath + this.sVersionNumber + InstallerFileExt + ".tmp", sNewFile );

                    _evenUpdateDownloadComplete.BeginInvoke( sNewFile, null, null );
                    this._DownloadCompleteEvent.Set();
                    return;
                }
                catch ( Exception e )
                {
                    CoreStaticMembers.ologger.LogToFile( "Failed to rename update file, exception message: " + e.Message,
                      GenieLog.LogActionStatus.StatusError,
                      GenieLog.LogActionType.LogActionCopy );
                    this._AbortEvent.Set();
                    return;
                }
            }

            CoreStaticMembers.ologger.LogToFile( "Downloaded file could not be found, File: " + this._sUpdatePath + this.sVersionNumber + InstallerFileExt + ".tmp",
              GenieLog.LogActionStatus.StatusError,
              GenieLog.LogActionType.LogActionCopy );
            this._AbortEvent.Set();
            return;
        }
        /// <summary>
        /// Error callback: logs the code and sets the abort event, which ends the wait in
        /// DoDownloadUpdate.
        /// </summary>
        private void OnDownloadError( DalvoniaErrorCodes code )
        {
            CoreStaticMembers.ologger.LogToFile( "Update download error: " + code.ToString(),
              GenieLog.LogActionStatus.StatusError,
              GenieLog.LogActionType.LogActionCopy );
            this._AbortEvent.Set();
            return;

        }
        private void OnDownloadProgress( string fileName, long transferred, long totalSize, int fileCount, long UploadedBuffer, ulong FileID )
        {

        }

        /// <summary>
        /// Supervises the download on _DownloadThread. The handler is created here with
        /// multi-threaded download turned off and wired to this class's callbacks; the download
        /// then starts on its own thread while this one waits.
        /// </summary>
        private void DoDownloadUpdate( string URL, string Destination )
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo( String.Empty );

            _DownloadHandler = new DownloadHandler();
            _DownloadHandler.MultiThreadedDownload = false;
            _DownloadHandler.SetSettings( Settings.GetInstance() );
            _DownloadHandler.eventDownloadComplete += OnDownloadComplete;
            _DownloadHandler.eventDownloadError += OnDownloadError;
            _DownloadHandler.eventDownloadProgress += OnDownloadProgress;

            this._DownlaodStartThread = new Thread( ( ) => this.DoDownload( URL, Destination ) );
            this._DownlaodStartThread.Start();

            WaitHandle[] waitHandles = new WaitHandle[]{_DownloadCompleteEvent,_AbortEvent};
            // Index 0 is the complete event, and nothing more is needed. Index 1 is the abort
            // event: the start thread is aborted and joined, so the cache is emptied only after
            // that thread has stopped.
            switch ( WaitHandle.WaitAny( waitHandles ) )
            {
                case 0:
                    break;
                case 1:
                    this._DownlaodStartThread.Abort();
                    this._DownlaodStartThread.Join();
                    PathHelper.EmptyDirectory( this._sUpdatePath );
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Wraps the single URL in a one-item file list with file ID 0 and passes it to the
        /// handler, together with the machine info loaded from disk.
        /// </summary>
        private void DoDownload( string URL, string Destination )
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo( String.Empty );

            List<RestoreWorkers.DownloadFileInfo> aFiles = new List<RestoreWorkers.DownloadFileInfo>();
            RestoreWorkers.DownloadFileInfo dFileInfo = new RestoreWorkers.DownloadFileInfo();
            dFileInfo.sURL = URL;
            dFileInfo.fileID = 0;
            dFileInfo.sDownloadDestination = Destination;
            aFiles.Add( dFileInfo );

            MachineInfo info = new MachineInfo();
            // If the machine info cannot be loaded, a log entry is written and the abort event is
            // set, so the waiting thread stops and empties the cache.
            if ( info.bloadMachineInfoFromDisk() )
            {
                this._DownloadHandler.DoDownload( info, aFiles );
            }
            else
            {
                CoreStaticMembers.ologger.LogToFile( "Failed to load machine info from disk",
                  GenieLog.LogActionStatus.StatusError,
                  GenieLog.LogActionType.LogActionCopy );
                this._AbortEvent.Set();
            }
        }
        public string GetUpdateOfflinePath()
        {
            Settings s = Settings.GetInstance();
            string OldVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            if ( Directory.Exists( this._sUpdatePath ) )
            {
                // Only files with the installer extension are listed, so a .tmp file that is still
                // downloading is not considered.
                List<string> DownloadFiles = new List<string>( Directory.GetFiles( this._sUpdatePath, "*" + InstallerFileExt ) );
                if ( DownloadFiles.Count > 0 )
                {
                    foreach ( string FilePath in DownloadFiles )
                    {
                        // GetFileNameWithoutExtension removes only the last extension, which
                        // leaves the version string.
                        string strDownladedVersion = System.IO.Path.GetFileNameWithoutExtension( FilePath );
                        if ( string.IsNullOrEmpty( strDownladedVersion ) )
                            continue;

                        Version oldRelease = new Version( OldVersion );
                        Version newRelease = new Version( strDownladedVersion );
                        if (newRelease > oldRelease)
                        { 
                           return FilePath;
                        }
                    }
                }
            }

            return "";
        }
        /// <summary>
        /// Does the same scan as GetUpdateOfflinePath, but returns DownloadInProgress while the
        /// download thread is alive, UpdateAvailableOffline when a newer installer is cached, and
        /// NeedToDownload otherwise.
        /// </summary>
        public UpdateResult IsNewUpdateAvailableOffline()
        {
            if ( this._DownloadThread != null && this._DownloadThread.IsAlive )
            {
                return UpdateResult.DownloadInProgress;

            }
            Settings s = Settings.GetInstance();
            string OldVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            if ( Directory.Exists( this._sUpdatePath ) )
            {
                List<string> DownloadFiles = new List<string>( Directory.GetFiles( this._sUpdatePath, "*" + InstallerFileExt ) );
                if ( DownloadFiles.Count > 0 )
                {
                    foreach ( string FilePath in DownloadFiles )
                    {
                        string strDownladedVersion = System.IO.Path.GetFileNameWithoutExtension( FilePath );
                        if ( string.IsNullOrEmpty( strDownladedVersion ) )
                            continue;

                        Version oldRelease = new Version( OldVersion );
                        Version newRelease = new Version( strDownladedVersion );
                        if ( newRelease > oldRelease )
                        {
                            return UpdateResult.UpdateAvailableOffline;
                        }
                    }
                }
            }

            return UpdateResult.NeedToDownload;
        }
        /// <summary>
        /// Checks for the installer of one given version. A missing file gives NeedToDownload, and
        /// a file created within the last 48 hours gives DoNothing. An older file gives DoNothing
        /// when UpdateRegistryManager already has an update command for it; otherwise it gives
        /// RemindForUpdate and writes the path to DownloadedFilePath, the only case that writes it.
        /// </summary>
        public UpdateResult CheckUpdate( string newVersionNumber, ref string DownloadedFilePath )
        {
            if ( this._DownloadThread != null && this._DownloadThread.IsAlive )
            {
                return UpdateResult.DownloadInProgress;
            }

            string DownloadedPath = this._sUpdatePath + newVersionNumber + InstallerFileExt;
            if ( !File.Exists( DownloadedPath ) )
            {
                return UpdateResult.NeedToDownload;
            }
            System.IO.FileInfo oInstallerInfo = new System.IO.FileInfo( DownloadedPath );
            // Example: a file created 50 hours ago gives 50 > 48 and enters the reminder branch;
            // one created 10 hours ago does not.
            if ( ( DateTime.Now - oInstallerInfo.CreationTime ).TotalHours > 48 )
            {
                if ( UpdateRegistryManager.IsUpdateCommandExist( DownloadedPath, "" ) )
                {
                    return UpdateResult.DoNothing;
                }
                DownloadedFilePath = DownloadedPath;
                return UpdateResult.RemindForUpdate;

            }
            return UpdateResult.DoNothing;
        }
    }
}
