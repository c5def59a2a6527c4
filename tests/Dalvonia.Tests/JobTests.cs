using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The user's jobs as DalvoniaGUI joins them: the dashboard's own sign-up and sign-in handlers
    /// against the account server stand-in (started by tests/run.sh); the tray's run-now and
    /// pause/resume handlers on the engine DalvoniaGUI.InitializeBackupManager makes and wires, and the
    /// status it reports. The data folder is CoreTestData's temporary one; the files an activation
    /// writes are put back afterwards.
    /// </summary>
    public class JobTests
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static T Get<T>(object oForm, string sName)
        {
            return (T)oForm.GetType().GetField(sName, ANY).GetValue(oForm);
        }

        /// <summary>The dashboard as DalvoniaGUI.OpenDashBoard shows it (its Shown handler wires the account requests).</summary>
        static MainSmall OpenDashboard()
        {
            CoreTestData.Use();
            if (DalvoniaGUI.oBackupManager == null)
                DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            MainSmall oForm = new MainSmall { TrueClose = true, IsDead = false };
            oForm.InitForm();
            oForm.SetMode(MainSmall.ViewModes.ModeAuthenitcation);
            oForm.Show();
            Application.DoEvents();
            return oForm;
        }

        /// <summary>The open windows; when another thread opens or closes one meanwhile, they are read again.</summary>
        internal static List<Form> OpenForms()
        {
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToList(); }
                catch (InvalidOperationException) { }
            }
        }

        internal static bool PumpUntil(Func<bool> bDone, int nSeconds = 30)
        {
            Stopwatch oClock = Stopwatch.StartNew();
            while (!bDone() && oClock.Elapsed < TimeSpan.FromSeconds(nSeconds))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return bDone();
        }

        /// <summary>The text of a message box (mono's MessageBoxForm keeps it in msgbox_text), else the form's text.</summary>
        static string MessageOf(Form oForm)
        {
            FieldInfo oField = oForm.GetType().GetField("msgbox_text", ANY);
            return oField != null ? (string)oField.GetValue(oForm) : oForm.Text;
        }

        /// <summary>Runs the handler, then pumps until bDone while a timer closes every other window that opens (a modal one too); returns their messages.</summary>
        static List<string> Run(MainSmall oForm, string sHandler, Func<List<string>, bool> bDone)
        {
            List<string> lstMessages = new List<string>();
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                oTimer.Tick += delegate
                {
                    foreach (Form oOpen in OpenForms())
                    {
                        if (oOpen != oForm && oOpen.Visible)
                        {
                            lstMessages.Add(MessageOf(oOpen));
                            oOpen.Close();
                        }
                    }
                };
                oTimer.Start();
                typeof(MainSmall).GetMethod(sHandler, ANY).Invoke(oForm, new object[] { oForm, EventArgs.Empty });
                PumpUntil(() => bDone(lstMessages));
            }
            return lstMessages;
        }

        /// <summary>
        /// The page the dashboard shows (MainSmall.Pages is private to it), by the first of its names
        /// (the names of Back's pages share their values).
        /// </summary>
        internal static string PageOf(MainSmall oForm)
        {
            object oPage = Get<object>(oForm, "_CurrentPage");
            foreach (FieldInfo oName in oPage.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                if (oName.GetValue(null).Equals(oPage))
                    return oName.Name;
            return oPage.ToString();
        }

        /// <summary>Keeps the data folder's account files and state and puts them back after the action.</summary>
        internal static void KeepingActivation(Action oAction)
        {
            Settings oSettings = CoreTestData.Use();
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            string[] aFiles = { p.MachineInfoPath, p.StatePath, p.UserInfoPath, p.ConfigPath };
            Dictionary<string, byte[]> oKept = new Dictionary<string, byte[]>();
            foreach (string sFile in aFiles)
                oKept[sFile] = File.Exists(sFile) ? File.ReadAllBytes(sFile) : null;
            Settings.ActivationState eState = oSettings._State;
            try
            {
                oAction();
            }
            finally
            {
                // A flags fetch the action started reads and writes these files on its own thread.
                ((Thread)typeof(DalvoniaGUI).GetField("_threadGetFlags", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Join(30000);
                foreach (KeyValuePair<string, byte[]> oFile in oKept)
                {
                    if (oFile.Value == null)
                        File.Delete(oFile.Key);
                    else
                        File.WriteAllBytes(oFile.Key, oFile.Value);
                }
                oSettings.SetState(eState);
            }
        }

        [Fact]
        public void A_new_account_activates_this_computer_and_its_wrong_password_is_refused()
        {
            string sEmail = "job-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.org";
            KeepingActivation(() =>
            {
                using (MainSmall oForm = OpenDashboard())
                {
                    Get<TextBox>(oForm, "txtSignupFullName").Text = "Job Tester";
                    Get<TextBox>(oForm, "txtSignupEmail").Text = sEmail;
                    Get<TextBox>(oForm, "txtSignupPassword").Text = "secret-1";
                    Get<TextBox>(oForm, "txtSignupConfirmPassword").Text = "secret-1";
                    Get<CheckBox>(oForm, "ckbAcceptLicense").Checked = true;

                    List<string> lstShown = Run(oForm, "btnCreateAccount_Click", l => PageOf(oForm) == "PanelDataSelection");

                    Assert.Empty(lstShown);
                    Assert.Equal("PanelDataSelection", PageOf(oForm));
                    Assert.Equal(sEmail, LoadEmail());
                    // The data selection page loads when its slide ends.
                    PumpUntil(() => false, 2);
                }

                using (MainSmall oForm = OpenDashboard())
                {
                    Get<TextBox>(oForm, "Emailtxt").Text = sEmail;
                    Get<TextBox>(oForm, "Passwordtxt").Text = "not-the-secret";
                    List<string> lstShown = Run(oForm, "SigninBtn_Click", l => l.Count > 0);

                    Assert.Equal(new[] { MainSmall.GetActivationErrorCodeString(DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION) }, lstShown);
                }
            });
        }

        static string LoadEmail()
        {
            MachineInfo oInfo = new MachineInfo();
            oInfo.bloadMachineInfoFromDisk();
            return oInfo.AccountEmail;
        }
    
        /// <summary>
        /// The engine as DalvoniaGUI.InitializeBackupManager makes, wires and starts it, with the tray it
        /// reports to, on a selected folder holding one file; the action runs once the first pass is done.
        /// </summary>
        internal static void WithEngine(Action<SysTrayApp, string, string> oAction)
        {
            Settings oSettings = CoreTestData.Use();
            string sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-job-" + Guid.NewGuid().ToString("N"));
            string sDocs = Directory.CreateDirectory(Path.Combine(sRoot, "Docs")).FullName;
            File.WriteAllText(Path.Combine(sDocs, "letter.txt"), "dear");
            oSettings.BackupDestinationFolder = Path.Combine(sRoot, "Store");
            oSettings._Configurations.EnableAutoExclude = false;
            oSettings._Configurations.EnableBackupInterval = true;
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            foreach (string sFile in new[] { p.DBPath, Path.Combine(p.JobFolder, "PendingFiles.xml"), Path.Combine(p.JobFolder, "FailedFiles.xml") })
                File.Delete(sFile);
            File.WriteAllText(p.DataSelectionPath, "<DataSelection><Item path=\"" + sDocs + "\" selected=\"true\" /></DataSelection>");
            DalvoniaBackupManager oKeptManager = DalvoniaGUI.oBackupManager;
            SysTrayApp oKeptTray = DalvoniaGUI.sysTray;
            SysTrayApp oTray = DalvoniaGUI.sysTray = new SysTrayApp();
            // Its status loop reloads the state on its first pass: a state the job sets comes after that.
            PumpUntil(() => Get<DateTime>(oTray, "LastStateCheck") != DateTime.MinValue);
            try
            {
                DalvoniaGUI.InitializeBackupManager(true);
                // Sleeping once the first pass (which asks the account server first) has stored the letter.
                Assert.True(PumpUntil(() => DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping
                    && File.Exists(DalvoniaBackupManager.StorePath(oSettings.BackupDestinationFolder, Path.Combine(sDocs, "letter.txt"))), 10));
                oAction(oTray, sDocs, oSettings.BackupDestinationFolder);
            }
            finally
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(true);
                TrayJobTests.StopStatusLoop();
                DalvoniaGUI.oBackupManager = oKeptManager;
                DalvoniaGUI.sysTray = oKeptTray;
                oSettings.BackupDestinationFolder = null;
                oSettings._Configurations.EnableAutoExclude = true;
                File.Delete(p.DataSelectionPath);
                File.Delete(p.DataXMLPath);
                File.Delete(Path.Combine(p.JobFolder, "QueueGUI.xml"));
                Directory.Delete(sRoot, true);
            }
        }

        [Fact]
        public void Run_now_from_the_tray_backs_up_a_new_file_and_the_status_counts_it()
        {
            WithEngine((oTray, sDocs, sStore) =>
            {
                string sLetter = DalvoniaBackupManager.StorePath(sStore, Path.Combine(sDocs, "letter.txt"));
                Assert.True(PumpUntil(() => File.Exists(sLetter) && DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles == 1, 10));
                Assert.Equal("dear", File.ReadAllText(sLetter));
                string sNew = Path.Combine(sDocs, "notes.txt");
                File.WriteAllText(sNew, "new");

                oTray.OnRunNow(oTray, EventArgs.Empty);

                Assert.True(PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew)), 10));
                Assert.Equal("new", File.ReadAllText(DalvoniaBackupManager.StorePath(sStore, sNew)));
                Assert.True(PumpUntil(() => DalvoniaGUI._lastBackupStatus.TotalBackedUpFiles == 2, 10));
                Assert.Equal(0UL, DalvoniaGUI._lastBackupStatus.PendingFilesCount);
            });
        }

        [Fact]
        public void The_tray_pauses_and_resumes_the_backup()
        {
            WithEngine((oTray, sDocs, sStore) =>
            {
                DalvoniaBackupManager oManager = DalvoniaGUI.oBackupManager;

                oTray.OnPauseResume(oTray, EventArgs.Empty);
                Assert.True(PumpUntil(() => oManager.GetBackupManagerStatus() == BackupManagerStatus.PAUSED, 10));
                Assert.True(PumpUntil(() => !Get<bool>(oTray, "bPausingResuming"), 10));

                oTray.OnPauseResume(oTray, EventArgs.Empty);
                Assert.True(PumpUntil(() => oManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping, 10));
            });
        }
    }
}
