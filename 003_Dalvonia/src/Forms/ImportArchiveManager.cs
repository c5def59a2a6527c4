using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    /// <summary>
    /// Brings the settings of the account's other computer (the archive its DataURL names, a zip
    /// of its settings files) into this computer's data folder, so this computer continues that
    /// backup. ImportProgress reports the percent done; AbortArchive stops the import.
    /// </summary>
    public class ImportArchiveManager
    {
        public delegate void ImportProgressDelegate(int nPercent);

        public event ImportProgressDelegate ImportProgress;

        private readonly string m_sArchiveURL;
        private readonly string m_sTargetFolder;
        private volatile bool m_bAborted;
        private WebClient m_oClient;

        public ImportArchiveManager(string sArchiveURL, string sTargetFolder)
        {
            m_sArchiveURL = sArchiveURL;
            m_sTargetFolder = sTargetFolder;
        }

        /// <summary>The user stopped the import.</summary>
        public bool IsAborted
        {
            get { return m_bAborted; }
        }

        /// <summary>
        /// Downloads the archive and unpacks its files into the target folder (over the files
        /// there). False when the download or the archive fails, or the import was stopped.
        /// </summary>
        public bool ImportArchive()
        {
            string sArchive = Path.GetTempFileName();
            try
            {
                if (!Download(sArchive))
                    return false;
                using (ZipArchive oZip = ZipFile.OpenRead(sArchive))
                {
                    int nDone = 0;
                    foreach (ZipArchiveEntry oEntry in oZip.Entries)
                    {
                        if (m_bAborted)
                            return false;
                        nDone++;
                        if (string.IsNullOrEmpty(oEntry.Name) || oEntry.FullName.Contains(".."))
                            continue;
                        string sTarget = Path.Combine(m_sTargetFolder, oEntry.FullName.Replace('/', Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                        oEntry.ExtractToFile(sTarget, true);
                        RaiseProgress(90 + 10 * nDone / oZip.Entries.Count);
                    }
                }
                RaiseProgress(100);
                return !m_bAborted;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed importing the backup's settings", ex);
                return false;
            }
            finally
            {
                try
                {
                    File.Delete(sArchive);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>Stops the import; a download under way is cancelled.</summary>
        public void AbortArchive()
        {
            m_bAborted = true;
            WebClient oClient = m_oClient;
            if (oClient != null)
                oClient.CancelAsync();
        }

        private bool Download(string sArchive)
        {
            if (m_bAborted || string.IsNullOrEmpty(m_sArchiveURL))
                return false;
            using (ManualResetEvent oDone = new ManualResetEvent(false))
            using (WebClient oClient = new WebClient())
            {
                Exception oError = null;
                bool bCancelled = false;
                oClient.DownloadProgressChanged += (s, e) => RaiseProgress(e.ProgressPercentage * 90 / 100);
                oClient.DownloadFileCompleted += (s, e) =>
                {
                    oError = e.Error;
                    bCancelled = e.Cancelled;
                    oDone.Set();
                };
                m_oClient = oClient;
                oClient.DownloadFileAsync(new Uri(m_sArchiveURL), sArchive);
                oDone.WaitOne();
                m_oClient = null;
                if (oError != null)
                    CoreStaticMembers.ologger.LogException("Failed downloading the backup's settings", oError);
                return oError == null && !bCancelled && !m_bAborted;
            }
        }

        private void RaiseProgress(int nPercent)
        {
            ImportProgressDelegate handler = ImportProgress;
            if (handler != null)
                handler(Math.Max(0, Math.Min(100, nPercent)));
        }
    }
}
