using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// Command-line arguments of Dalvonia.exe as a user gives them: the program run under mono with
    /// its own data folder on the display the tests run on (Xvfb). A second copy on the same data
    /// folder hands its command line to the running one (DalvoniaGUI.init, MessageHelper, the
    /// native stand-in's FindWindow and SendMessage, SysTrayApp.WndProc).
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void Second_copy_hands_Show_to_the_running_copy_and_exits()
        {
            string sData = NewDataFolder();
            string sLog = Path.Combine(sData, "Logs", "MainLog.txt");
            using (Process oFirst = Start(sData, ""))
            {
                try
                {
                    string sText = WaitFor(sLog, oFirst, "SysTray created with window handle", "New UI instance created");
                    Assert.False(oFirst.HasExited, "the first copy ended: " + sText);

                    using (Process oSecond = Start(sData, "-Show"))
                    {
                        bool bExited = oSecond.WaitForExit(20000);
                        if (!bExited)
                            oSecond.Kill();
                        Assert.True(bExited, "the second copy kept running");
                    }

                    sText = WaitFor(sLog, oFirst, "Message Recieved from power event", "Opening dashboard with mode= DetermineMode");
                    Assert.Contains("Message Recieved from power event  ************************************************** -Show", sText);
                    // -Show opens the dashboard in the running copy, which keeps running.
                    Assert.Contains("Opening dashboard with mode= DetermineMode", sText);
                    Assert.False(oFirst.HasExited);
                    // The second copy did not start a tray of its own.
                    string sTray = "SysTray created with window handle";
                    Assert.Equal(sText.IndexOf(sTray, StringComparison.Ordinal), sText.LastIndexOf(sTray, StringComparison.Ordinal));
                }
                finally
                {
                    Stop(oFirst);
                }
            }
            Delete(sData);
        }

        [Fact]
        public void Second_copy_hands_Shutdown_to_the_running_copy_which_ends()
        {
            string sData = NewDataFolder();
            using (Process oFirst = Start(sData, ""))
            {
                try
                {
                    string sText = WaitFor(Path.Combine(sData, "Logs", "MainLog.txt"), oFirst, "SysTray created with window handle", "New UI instance created");
                    Assert.False(oFirst.HasExited, "the first copy ended: " + sText);

                    using (Process oSecond = Start(sData, "-Shutdown"))
                    {
                        bool bExited = oSecond.WaitForExit(20000);
                        Stop(oSecond);
                        Assert.True(bExited, "the second copy kept running");
                    }
                    Assert.True(oFirst.WaitForExit(20000), "the running copy kept running");
                    Assert.Equal(0, oFirst.ExitCode);
                }
                finally
                {
                    Stop(oFirst);
                }
            }
            Delete(sData);
        }

        [Fact]
        public void First_copy_started_with_Stop_exits_at_once()
        {
            string sData = NewDataFolder();
            string sGuiLog = Path.Combine(Path.GetDirectoryName(typeof(DalvoniaGUI).Assembly.Location), "Logs", "GUI.txt");
            long nStart = File.Exists(sGuiLog) ? new FileInfo(sGuiLog).Length : 0;
            using (Process oFirst = Start(sData, "-Stop"))
            {
                bool bExited = oFirst.WaitForExit(25000);
                Stop(oFirst);
                Assert.True(bExited, "the copy started with -Stop kept running");
            }
            string sText = StartTests.ReadShared(sGuiLog);
            sText = sText.Length > nStart ? sText.Substring((int)nStart) : sText;
            // It was the first copy (nothing to hand over to) and ended before its tray was made.
            Assert.Contains("Create first Instance", sText);
            Assert.DoesNotContain("SysTray created with window handle", StartTests.ReadShared(Path.Combine(sData, "Logs", "MainLog.txt")));
            Delete(sData);
        }

        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A running copy in this process: DalvoniaGUI.init as Main runs it, then the engine and tray
        /// (JobTests.WithEngine); the command line a second copy hands over goes to ExecuteAction.
        /// The statics init and the commands set are put back afterwards.
        /// </summary>
        static void Running(Action<SysTrayApp, string, string> oAction)
        {
            Settings oSettings = CoreTestData.Use();
            string[] aStatics = { "_settingsObj", "_CommandLine", "OriginalArgs", "_DelayStartTimer", "_bDelayBackupStart", "IsAccessCheckSuccess" };
            object[] aKept = Array.ConvertAll(aStatics, s => typeof(DalvoniaGUI).GetField(s, ANY).GetValue(null));
            GenieLog.Logger oKeptLog = DalvoniaGUI._GUI.GUIlogger;
            Settings.KittingVars oKitting = oSettings._kittingVars;
            string sConfig = oSettings._DalvoniaPaths.ConfigPath;
            byte[] aConfig = File.Exists(sConfig) ? File.ReadAllBytes(sConfig) : null;
            Assert.Equal(DalvoniaErrorCodes.SUCCESS, typeof(DalvoniaGUI).GetMethod("init", ANY).Invoke(DalvoniaGUI._GUI, new object[] { new string[0] }));
            try
            {
                JobTests.WithEngine(oAction);
            }
            finally
            {
                System.Timers.Timer oTimer = (System.Timers.Timer)typeof(DalvoniaGUI).GetField("_DelayStartTimer", ANY).GetValue(null);
                if (oTimer != null && oTimer != aKept[3])
                    oTimer.Dispose();
                // A flags fetch the activation started reads the settings on its own thread.
                ((Thread)typeof(DalvoniaGUI).GetField("_threadGetFlags", ANY).GetValue(null))?.Join(30000);
                for (int i = 0; i < aStatics.Length; i++)
                    typeof(DalvoniaGUI).GetField(aStatics[i], ANY).SetValue(null, aKept[i]);
                DalvoniaGUI._GUI.GUIlogger = oKeptLog;
                oSettings._kittingVars = oKitting;
                if (aConfig == null)
                    File.Delete(sConfig);
                else
                    File.WriteAllBytes(sConfig, aConfig);
            }
        }

        [Fact]
        public void Backup_handed_to_the_running_copy_starts_a_pass_that_backs_up_a_new_file()
        {
            Running((oTray, sDocs, sStore) =>
            {
                string sNew = Path.Combine(sDocs, "plan.txt");
                File.WriteAllText(sNew, "plan");

                DalvoniaGUI.ExecuteAction("-Backup");

                Assert.True(JobTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew))));
                Assert.Equal("plan", File.ReadAllText(DalvoniaBackupManager.StorePath(sStore, sNew)));
            });
        }

        [Fact]
        public void Stop_handed_to_the_running_copy_aborts_and_shows_cancelled_and_run_now_starts_it_again()
        {
            Running((oTray, sDocs, sStore) =>
            {
                DalvoniaGUI.ExecuteAction("-Stop");

                Assert.Equal(BackupProgressState.BackupCancelled, DalvoniaGUI._lastBackupStatus.ProgressState);
                Assert.Equal(BackupManagerStatus.Stopped, DalvoniaGUI.oBackupManager.GetBackupManagerStatus());
                Assert.NotNull(DalvoniaGUI.sysTray);

                string sNew = Path.Combine(sDocs, "after.txt");
                File.WriteAllText(sNew, "after");
                oTray.OnRunNow(oTray, EventArgs.Empty);
                Assert.True(JobTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew))));
            });
        }

        [Fact]
        public void Stop_handed_to_the_running_copy_breaks_off_the_file_at_once_and_Run_continues_the_backup()
        {
            Running((oTray, sDocs, sStore) =>
            {
                // A file the throttle keeps uploading for seconds.
                string sNew = Path.Combine(sDocs, "after.bin");
                File.WriteAllBytes(sNew, new byte[1024 * 1024]);
                Configurations oConfig = Settings.GetInstance()._Configurations;
                int nSpeed = oConfig.ThrottleSpeedBytes;
                oConfig.ThrottleSpeedBytes = 128 * 1024;
                oConfig.IsThrottleEnabledNow = true;
                oTray.OnRunNow(oTray, EventArgs.Empty);
                Assert.True(JobTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew) + ".part")));

                Stopwatch oWatch = Stopwatch.StartNew();
                DalvoniaGUI.ExecuteAction("-Stop");
                long nStopMs = oWatch.ElapsedMilliseconds;
                oConfig.IsThrottleEnabledNow = false;
                oConfig.ThrottleSpeedBytes = nSpeed;
                Assert.True(nStopMs < 2000, "-Stop took " + nStopMs + " ms");
                Assert.False(File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew)));

                DalvoniaGUI.ExecuteAction("-Run");

                Assert.True(JobTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew))));
            });
        }

        [Fact]
        public void Start_and_end_throttle_are_saved_for_the_next_start_and_restart_the_backup()
        {
            Running((oTray, sDocs, sStore) =>
            {
                DalvoniaGUI.ExecuteAction("-StartThrottle");
                Assert.True(Settings.CreateNewInstance()._Configurations.IsThrottleEnabledNow);
                Assert.True(JobTests.PumpUntil(() => DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping));

                DalvoniaGUI.ExecuteAction("-EndThrottle");
                Assert.False(Settings.CreateNewInstance()._Configurations.IsThrottleEnabledNow);
                Assert.True(JobTests.PumpUntil(() => DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping));
            });
        }

        [Fact]
        public void GetStatus_writes_the_status_xml_to_the_kitting_status_file_before_the_engine_starts_too()
        {
            Running((oTray, sDocs, sStore) =>
            {
                Assert.True(JobTests.PumpUntil(() => DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles == 1));
                Settings.GetInstance()._kittingVars = new Settings.KittingVars { EnableStatus = true, StatusFilePath = Path.Combine(sStore, "status.xml") };
                // As a first start with -GetStatus: a new status and an engine made but not started.
                DalvoniaGUI._lastBackupStatus = new Forms.MainSmall.BackupStatusUI();
                DalvoniaGUI.InitializeBackupManager();

                DalvoniaGUI.ExecuteAction("-GetStatus");

                XmlDocument oStatus = new XmlDocument();
                oStatus.Load(Path.Combine(sStore, "status.xml"));
                Assert.Equal("1", oStatus.SelectSingleNode("/root/response/total_backedup_count").InnerText);
            });
        }

        [Fact]
        public void Delay_arms_the_delayed_start_timer_whose_start_restarts_the_engine()
        {
            Running((oTray, sDocs, sStore) =>
            {
                DalvoniaGUI.ExecuteAction("-Delay");

                System.Timers.Timer oTimer = (System.Timers.Timer)typeof(DalvoniaGUI).GetField("_DelayStartTimer", ANY).GetValue(null);
                Assert.True(DalvoniaGUI.IsDelayBackup());
                Assert.True(oTimer.Enabled);
                Assert.Equal(Settings.GetInstance()._Configurations.DelayStartMinutes * 60 * 1000, oTimer.Interval);

                // Its start (as when the time is up) restarts the engine and disarms the timer.
                DalvoniaGUI.ForceDelayStartNow();

                Assert.False(DalvoniaGUI.IsDelayBackup());
                Assert.False(oTimer.Enabled);
                Assert.True(JobTests.PumpUntil(() => DalvoniaGUI.oBackupManager.IsBackupInitialized() && DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping));
            });
        }

        [Fact]
        public void Delay_at_login_toasts_while_nothing_is_set_up_and_on_a_set_up_computer_arms_the_delayed_start()
        {
            JobTests.KeepingActivation(() => Running((oTray, sDocs, sStore) =>
            {
                ActivationManager oManager = new ActivationManager();
                oManager.Signup(new System.Collections.Generic.Dictionary<string, string> { { "Email", "d" + Guid.NewGuid().ToString("N") + "@example.org" }, { "Password", "pw1" }, { "Name", "User" } });
                // As Main joins the activation check of a first copy started with -Delay.
                oManager._actionComplete += (SharedEvents.ActionCompeleteDelegate)Delegate.CreateDelegate(typeof(SharedEvents.ActionCompeleteDelegate), typeof(DalvoniaGUI).GetMethod("activationManager__actionComplete", ANY));
                typeof(DalvoniaGUI).GetField("_CommandLine", ANY).SetValue(null, new SharedLib.Arguments(new[] { "-Delay" }));
                FieldInfo oToastTimer = typeof(DalvoniaGUI).GetField("_DelayNotificationTimer", ANY);
                try
                {
                    // Activated, nothing selected yet: the not-configured toast is due.
                    oManager.GetActivationState(DalvoniaErrorCodes.SUCCESS);
                    Assert.NotNull(oToastTimer.GetValue(null));
                    Assert.False(DalvoniaGUI.IsDelayBackup());
                    ((System.Timers.Timer)oToastTimer.GetValue(null)).Stop();
                    oToastTimer.SetValue(null, null);

                    Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                    oManager.GetActivationState(DalvoniaErrorCodes.SUCCESS);
                    Assert.Null(oToastTimer.GetValue(null));
                    Assert.True(DalvoniaGUI.IsDelayBackup());
                }
                finally
                {
                    if (oToastTimer.GetValue(null) != null)
                        ((System.Timers.Timer)oToastTimer.GetValue(null)).Stop();
                    oToastTimer.SetValue(null, null);
                }
            }));
        }

        [Fact]
        public void PassCheck_keeps_the_passcode_gates_answer_for_the_exit_code()
        {
            Running((oTray, sDocs, sStore) =>
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.EnablePassCode = true;
                oSettings._Configurations.PassCode = "1357";
                oSettings.SaveConfig();
                oSettings._Configurations.EnablePassCode = false;
                try
                {
                    // The copy reads the saved passcode setting before it asks.
                    using (AccessTests.User oUser = new AccessTests.User("1357"))
                    {
                        DalvoniaGUI.ExecuteAction("-PassCheck");
                        Assert.Equal(1, oUser.DialogsShown);
                    }
                    Assert.True(DalvoniaGUI.IsAccessCheckSuccess);
                }
                finally
                {
                    Dalvonia.PIN.ClientAccess.Instance().ResetAccessRights();
                    oSettings._Configurations.EnablePassCode = false;
                    oSettings.SaveConfig();
                }
            });
        }

        [Fact]
        public void SD_opens_the_deleted_files_link_of_the_first_entry_of_its_xml()
        {
            JobTests.KeepingActivation(() => Running((oTray, sDocs, sStore) =>
            {
                new MachineInfo { MachineGUID = "m-" + Guid.NewGuid().ToString("N") }.vSaveMachineInfo();
                string sXml = Path.Combine(sStore, "deleted.xml");
                File.WriteAllText(sXml, "<Root><Deletions><File>C:\\Docs\\old.txt</File><File>C:\\Docs\\other.txt</File></Deletions></Root>");
                string sLog = Path.Combine(Settings.GetInstance()._DalvoniaPaths.LogsFolder, "MainLog.txt");
                long nStart = File.Exists(sLog) ? new FileInfo(sLog).Length : 0;

                DalvoniaGUI.ExecuteAction("-SD \"" + sXml + "\"");

                string sText = StartTests.ReadShared(sLog).Substring((int)nStart);
                Assert.Contains("File path (Show Deleted): C/Docs/old.txt", sText);
                Assert.Contains("File Hash U64 (string): " + Platforms.Platform.ComputeHashEx("C/Docs/old.txt"), sText);
                // The link is built and handed to the browser (the stand-in where the machine has none); the request is done.
                Assert.DoesNotContain("Exception while Showing deleted files", sText);
                Assert.False(File.Exists(sXml));
            }));
        }

        [Fact]
        public void SD_in_a_first_copy_closes_the_tray_not_yet_shown_and_the_client_does_not_start()
        {
            Running((oTray, sDocs, sStore) =>
            {
                string sXml = Path.Combine(sStore, "deleted.xml");
                File.WriteAllText(sXml, "<Root><Deletions><File>C:\\Docs\\old.txt</File></Deletions></Root>");
                typeof(DalvoniaGUI).GetField("_CommandLine", ANY).SetValue(null, new SharedLib.Arguments(new[] { "-SD", sXml }));
                FieldInfo oNeedToStart = typeof(DalvoniaGUI).GetField("_bNeedToStart", ANY);
                try
                {
                    // What the activation result of a set-up computer runs in a first copy, before Main makes the tray icon.
                    DalvoniaGUI.ExecuteAction();

                    Assert.False((bool)oNeedToStart.GetValue(null));
                    Assert.True(oTray.IsDisposed);
                }
                finally
                {
                    oNeedToStart.SetValue(null, true);
                }
            });
        }

        private static string NewDataFolder()
        {
            string sData = Path.Combine(Path.GetTempPath(), "dalvonia-cmd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sData);
            return sData;
        }

        private static Process Start(string sData, string sArgs)
        {
            ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + typeof(DalvoniaGUI).Assembly.Location + "\" " + sArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            oStart.EnvironmentVariables["DALVONIA_DATA_FOLDER_PATH"] = sData;
            oStart.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process oProgram = Process.Start(oStart);
            oProgram.OutputDataReceived += delegate { };
            oProgram.ErrorDataReceived += delegate { };
            oProgram.BeginOutputReadLine();
            oProgram.BeginErrorReadLine();
            return oProgram;
        }

        /// <summary>The log once it holds every text, or as it is after 25 seconds or when the program ended.</summary>
        private static string WaitFor(string sLog, Process oProgram, params string[] asTexts)
        {
            Stopwatch oClock = Stopwatch.StartNew();
            string sText = string.Empty;
            while (oClock.Elapsed < TimeSpan.FromSeconds(25) && !oProgram.HasExited)
            {
                sText = StartTests.ReadShared(sLog);
                if (Array.TrueForAll(asTexts, s => sText.Contains(s)))
                    break;
                Thread.Sleep(200);
            }
            return sText;
        }

        private static void Stop(Process oProgram)
        {
            if (!oProgram.HasExited)
                oProgram.Kill();
            oProgram.WaitForExit(5000);
        }

        private static void Delete(string sData)
        {
            try
            {
                Directory.Delete(sData, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
