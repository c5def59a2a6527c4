using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Dalvonia.BackupManager;
using Dalvonia.Scheduler;
using Dalvonia.SQLBackupManager;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The backup engine as DalvoniaGUI.InitializeBackupManager makes and wires it: a selection of
    /// two folders saved as the dashboard saves it, a filter, a temporary destination.
    /// </summary>
    public class EngineTests : IDisposable
    {
        readonly Settings m_oSettings;
        readonly string m_sRoot;
        readonly string m_sDocs;
        readonly string m_sPhotos;
        readonly DalvoniaBackupManager m_oManager = new DalvoniaBackupManager();
        readonly AutoResetEvent m_evtComplete = new AutoResetEvent(false);
        int m_nCompleted;

        public EngineTests()
        {
            m_oSettings = CoreTestData.Use();
            m_sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-engine-" + Guid.NewGuid().ToString("N"));
            m_sDocs = Directory.CreateDirectory(Path.Combine(m_sRoot, "Docs")).FullName;
            m_sPhotos = Directory.CreateDirectory(Path.Combine(m_sRoot, "Photos")).FullName;
            m_oSettings.BackupDestinationFolder = Path.Combine(m_sRoot, "Store");
            m_oSettings._Configurations.EnableBackupInterval = true;
            m_oSettings._Configurations.EnableAutoExclude = false;
            Settings.DalvoniaPaths oPaths = m_oSettings._DalvoniaPaths;
            foreach (string sFile in new[] { oPaths.DBPath, Path.Combine(oPaths.JobFolder, "PendingFiles.xml"), Path.Combine(oPaths.JobFolder, "FailedFiles.xml") })
                File.Delete(sFile);
            File.WriteAllText(oPaths.DataSelectionPath,
                "<DataSelection><Item path=\"" + m_sDocs + "\" selected=\"true\" /><Item path=\"" + m_sPhotos + "\" selected=\"true\" /></DataSelection>");
            File.WriteAllText(oPaths.FiltersPath, "<Filters><Filter Path=\"$ALL$\" Mask=\"*.tmp\" MaskType=\"2\" isRegEx=\"0\" ID=\"1\" /></Filters>");
            m_oManager._actionComplete += (eCode, param) =>
            {
                Interlocked.Increment(ref m_nCompleted);
                m_evtComplete.Set();
            };
        }

        public void Dispose()
        {
            m_oManager.vAbortbackup(true);
            m_oSettings.BackupDestinationFolder = null;
            File.Delete(m_oSettings._DalvoniaPaths.DataSelectionPath);
            File.Delete(m_oSettings._DalvoniaPaths.FiltersPath);
            File.Delete(m_oSettings._DalvoniaPaths.AutoExcludeXMLPath);
            File.Delete(m_oSettings._DalvoniaPaths.DataXMLPath);
            File.Delete(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml"));
            m_oSettings._Configurations.EnableAutoExclude = true;
            Directory.Delete(m_sRoot, true);
        }

        string Stored(string sPath)
        {
            return DalvoniaBackupManager.StorePath(m_oSettings.BackupDestinationFolder, sPath);
        }

        static bool WaitFor(Func<bool> bCondition)
        {
            for (int i = 0; i < 200 && !bCondition(); i++)
                Thread.Sleep(50);
            return bCondition();
        }

        [Fact]
        public void Selection_is_backed_up_less_the_filter_and_a_change_goes_on_the_next_run()
        {
            string sLetter = Path.Combine(m_sDocs, "letter.txt");
            string sPhoto = Path.Combine(Directory.CreateDirectory(Path.Combine(m_sPhotos, "2026")).FullName, "beach.jpg");
            File.WriteAllText(sLetter, "dear");
            File.WriteAllText(sPhoto, "jpeg");
            File.WriteAllText(Path.Combine(m_sDocs, "scratch.tmp"), "temp");

            m_oManager.vStartBackup(ScanType.Full, true);

            Assert.True(m_evtComplete.WaitOne(10000));
            Assert.Equal("dear", File.ReadAllText(Stored(sLetter)));
            Assert.Equal("jpeg", File.ReadAllText(Stored(sPhoto)));
            Assert.False(File.Exists(Stored(Path.Combine(m_sDocs, "scratch.tmp"))));
            Assert.Equal(2, m_oManager.GetTotalBackupCount());
            Assert.Equal(0, m_oManager.GetTotalFailedFilesCount());
            Assert.True(WaitFor(() => m_oManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping));

            File.WriteAllText(sLetter, "dear friend");
            File.SetLastWriteTimeUtc(sLetter, DateTime.UtcNow.AddMinutes(1));
            m_oManager.vStartBackupNow();

            Assert.True(m_evtComplete.WaitOne(10000));
            Assert.Equal("dear friend", File.ReadAllText(Stored(sLetter)));
            Assert.Equal(1, m_oManager.GetBackupRunCountSoFar(false));
            Assert.Equal(2, m_oManager.GetTotalBackupCount());
        }

        /// <summary>Files large enough for a pass to be caught while copying the first one.</summary>
        List<string> MakeFiles(int nCount)
        {
            List<string> oFiles = new List<string>();
            byte[] data = new byte[512 * 1024];
            for (int i = 0; i < nCount; i++)
            {
                string sFile = Path.Combine(i % 2 == 0 ? m_sDocs : m_sPhotos, "file" + i + ".bin");
                File.WriteAllBytes(sFile, data);
                oFiles.Add(sFile);
            }
            return oFiles;
        }

        /// <summary>Pauses the pass when it starts copying, from the engine's own progress event.</summary>
        void PauseOnFirstCopy()
        {
            int nPaused = 0;
            m_oManager._BackupProgress += oInfo =>
            {
                if (oInfo.enumProgressState == BackupProgressState.Uploading && Interlocked.Exchange(ref nPaused, 1) == 0)
                    m_oManager.vPauseBackup();
            };
        }

        [Fact]
        public void Pause_holds_a_running_backup_and_resume_finishes_it()
        {
            List<string> oFiles = MakeFiles(6);
            PauseOnFirstCopy();

            m_oManager.vStartBackup(ScanType.Normal, true);

            Assert.True(WaitFor(() => m_oManager.GetBackupManagerStatus() == BackupManagerStatus.Paused));
            Thread.Sleep(500);
            Assert.Equal(0, m_oManager.GetTotalBackupCount());
            Assert.Equal(0, m_nCompleted);

            m_oManager.vResumeBackup();

            Assert.True(m_evtComplete.WaitOne(10000));
            Assert.Equal(oFiles.Count, m_oManager.GetTotalBackupCount());
            Assert.All(oFiles, sFile => Assert.True(File.Exists(Stored(sFile))));
        }

        [Fact]
        public void Abort_stops_a_running_backup_and_keeps_the_rest_pending()
        {
            List<string> oFiles = MakeFiles(6);
            PauseOnFirstCopy();
            m_oManager.vStartBackup(ScanType.Normal, true);
            Assert.True(WaitFor(() => m_oManager.GetBackupManagerStatus() == BackupManagerStatus.Paused));

            m_oManager.vAbortbackup(true);

            Assert.Equal(BackupManagerStatus.Stopped, m_oManager.GetBackupManagerStatus());
            Assert.False(m_oManager.IsBackupInitialized());
            Assert.Equal(0, m_nCompleted);
            Assert.Equal(0, m_oManager.GetTotalBackupCount());
            // The file broken off leaves no part behind.
            Assert.Empty(Directory.GetFiles(m_oSettings.BackupDestinationFolder, "*.part", SearchOption.AllDirectories));
            m_oManager.DumpPendingFiles();
            string sPending = File.ReadAllText(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "PendingFiles.xml"));
            Assert.All(oFiles, sFile => Assert.Contains(sFile, sPending));
        }

        [Fact]
        public void Auto_exclude_rules_queue_removals_and_item_masks_leave_files_out()
        {
            string sOffice = Directory.CreateDirectory(Path.Combine(m_sRoot, "Profile")).FullName;
            File.WriteAllText(Path.Combine(sOffice, "budget.doc"), "x");
            File.WriteAllText(Path.Combine(sOffice, "notes.txt"), "x");
            // A kind of data in the data policy: the profile, its office files only.
            File.WriteAllText(m_oSettings._DalvoniaPaths.DataXMLPath, "<Data><Item path=\"" + sOffice + "\" mask=\"*.doc;*.xls\" /></Data>");
            string sCache = Directory.CreateDirectory(Path.Combine(m_sDocs, "cache")).FullName;
            File.WriteAllText(Path.Combine(sCache, "page.htm"), "x");
            File.WriteAllText(Path.Combine(m_sPhotos, "thumbs.db"), "x");
            File.WriteAllText(Path.Combine(m_sPhotos, "removed.jpg"), "x");
            File.WriteAllText(Path.Combine(m_sPhotos, "kept.jpg"), "x");
            m_oSettings._Configurations.EnableAutoExclude = true;
            File.WriteAllText(m_oSettings._DalvoniaPaths.AutoExcludeXMLPath, "<Data>" +
                "<Item path=\"" + sCache + Path.DirectorySeparatorChar + "\" type=\"1\" includeSub=\"1\" exclude=\"1\" />" +
                "<Item path=\"\" mask=\"*.db\" type=\"0\" includeSub=\"1\" exclude=\"1\" /></Data>");
            // What IgnoreFile writes when the user removes a file from the queue.
            File.WriteAllText(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml"),
                "<Data><Item type=\"1\" path=\"" + Path.Combine(m_sPhotos, "removed.jpg") + "\" exclude=\"1\" /></Data>");

            m_oManager.vStartBackup(ScanType.Normal, true);

            Assert.True(m_evtComplete.WaitOne(10000));
            Assert.True(File.Exists(Stored(Path.Combine(m_sPhotos, "kept.jpg"))));
            Assert.True(File.Exists(Stored(Path.Combine(sOffice, "budget.doc"))));
            Assert.Equal(2, m_oManager.GetTotalBackupCount());
        }

        [Fact]
        public void A_new_data_folder_has_the_default_auto_exclude_rules_and_the_pass_leaves_their_files_out()
        {
            File.Delete(m_oSettings._DalvoniaPaths.AutoExcludeXMLPath);
            string sLetter = Path.Combine(m_sDocs, "letter.docx");
            File.WriteAllText(sLetter, "dear");
            File.WriteAllText(Path.Combine(m_sDocs, "~$letter.docx"), "lock");
            // The settings read at a start, as DalvoniaGUI loads them, find the data folder without rules.
            Assert.Equal(0, m_oSettings.nLoadGlobalSettings("MainLog.txt"));
            m_oSettings._Configurations.EnableAutoExclude = m_oSettings._Configurations.EnableBackupInterval = true;

            m_oManager.vStartBackup(ScanType.Normal, true);

            Assert.True(m_evtComplete.WaitOne(10000));
            Assert.True(File.Exists(Stored(sLetter)));
            Assert.False(File.Exists(Stored(Path.Combine(m_sDocs, "~$letter.docx"))));
        }

        [Fact]
        public void A_destination_that_cannot_be_made_is_reported_as_the_dashboard_shows_it_and_nothing_completes()
        {
            File.WriteAllText(Path.Combine(m_sDocs, "letter.txt"), "dear");
            string sBlocked = Path.Combine(m_sRoot, "blocked");
            File.WriteAllText(sBlocked, "a file where the store's folder should be");
            m_oSettings.BackupDestinationFolder = Path.Combine(sBlocked, "Store");
            DalvoniaErrorCodes eError = DalvoniaErrorCodes.NO_ERROR;
            AutoResetEvent evtError = new AutoResetEvent(false);
            m_oManager._actionError += (eCode, param) =>
            {
                eError = eCode;
                evtError.Set();
            };

            m_oManager.vStartBackup(ScanType.Normal, true);

            Assert.True(evtError.WaitOne(10000));
            // The dashboard and the tray have a text for the error (an online error the way the tray records it).
            Assert.NotEmpty(DalvoniaGUI.GetErrorStatus(eError));
            Assert.Equal(0, m_nCompleted);
            Assert.Equal(0, m_oManager.GetTotalBackupCount());
        }

        [Fact]
        public void Queued_additions_join_the_saved_selection()
        {
            string sMusic = Directory.CreateDirectory(Path.Combine(m_sRoot, "Music")).FullName;
            File.WriteAllText(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "Queue.xml"),
                "<Data><Item path=\"" + sMusic + "\" exclude=\"0\" /><Item path=\"" + m_sPhotos + "\" exclude=\"1\" /></Data>");

            new DataQueueHandler(m_oManager).AddQueueItem();

            string sSelection = File.ReadAllText(m_oSettings._DalvoniaPaths.DataSelectionPath);
            Assert.Contains("path=\"" + sMusic + "\" selected=\"true\"", sSelection);
            Assert.Contains("path=\"" + m_sPhotos + "\" selected=\"false\"", sSelection);
            Assert.Contains(sMusic, File.ReadAllText(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml")));
            Assert.False(File.Exists(Path.Combine(m_oSettings._DalvoniaPaths.JobFolder, "Queue.xml")));
        }
    }

    public class SQLJobSettingsTests
    {
        [Fact]
        public void A_job_saved_as_the_dashboard_saves_it_is_read_back_with_its_schedules()
        {
            Settings oSettings = CoreTestData.Use();
            string sJobID = Guid.NewGuid().ToString();
            XmlDocument oDoc = new XmlDocument();
            oDoc.LoadXml("<BackupJob><JobID>" + sJobID + "</JobID><TempLocation>D:\\Dalvonia_SQLBackup</TempLocation>" +
                "<IsColdStorage>False</IsColdStorage><RunNow>True</RunNow><Servers><Server Name=\"PC\\SQLEXPRESS\">" +
                "<Database>Sales</Database><Database>Stock</Database></Server></Servers></BackupJob>");
            new BkpScheduleComp { RunWeekly = true, WeeklyHours = 11, WeeklyMins = 30, WeeklyAMPM = SharedClass.enumAMPM.PM, IsWTue = true }.vSaveXML(oDoc);
            new BkpScheduleTrans { Trans = true, RunDailyTrans = true, RunDailyHoursTrans = 6 }.vSaveXML(oDoc);
            oDoc.Save(oSettings._DalvoniaPaths.SQLJobSettingsPath + sJobID + ".xml");

            new Dalvonia.SQLBackupManager.SQLBackupManager().vLoadXMLfiles(oSettings._DalvoniaPaths.SQLJobSettingsPath, true);

            List<BkpScheduleClass> oJob = Dalvonia.SQLBackupManager.SQLBackupManager.LstAllJobs[sJobID];
            Assert.Equal(2, oJob.Count);
            BkpScheduleComp oComp = (BkpScheduleComp)oJob[0];
            Assert.Equal(SharedClass.BackupType.COMPLETE, oComp.BkpType);
            Assert.True(oComp.RunWeekly && oComp.IsWTue && oComp.RunNow);
            Assert.Equal(SharedClass.enumAMPM.PM, oComp.WeeklyAMPM);
            Assert.Equal(new[] { "Sales", "Stock" }, oComp.ServerDBs["PC\\SQLEXPRESS"]);
            Assert.Equal("D:\\Dalvonia_SQLBackup", oComp.Location);
            BkpScheduleTrans oTrans = (BkpScheduleTrans)oJob[1];
            Assert.Equal(SharedClass.BackupType.LOG, oTrans.BkpType);
            Assert.Equal(6, oTrans.RunDailyHoursTrans);
            Assert.Equal(23 * 60 + 30, new SQLTaskScheduler().MinutesAfterMidnight(oComp.WeeklyHours, oComp.WeeklyMins, oComp.WeeklyAMPM));
        }
    }
}
