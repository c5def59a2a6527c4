using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.CacheChange;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using Dalvonia.Forms.Hybrid;
using Dalvonia.Forms.SQLRunNow;
using DalvoniaSharedLib;
using Xunit;
using static Dalvonia.Tests.FormsTests;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The settings dialogs opened through their own code under Xvfb: their job done once and
    /// one mistake their code checks, with the message boxes closed from a timer.
    /// </summary>
    public class SettingsFormsTests
    {
        /// <summary>Presses the button and gives the texts of the message boxes it opened (closed from a timer).</summary>
        static List<string> ClickReading(Form oForm, string sButton)
        {
            return Reading(oForm, () => Click(oForm, sButton));
        }

        /// <summary>Runs the action and gives the texts of the other windows it opened (closed from a timer).</summary>
        static List<string> Reading(Form oForm, Action oAction)
        {
            List<string> lstShown = new List<string>();
            DashboardTests.WithDialogs(oDialog =>
            {
                // Mono's message box draws its text, kept in a field of its own.
                foreach (FieldInfo oField in oDialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (oField.FieldType == typeof(string))
                        lstShown.Add((string)oField.GetValue(oDialog));
                }
                Texts(oDialog, lstShown);
                oDialog.Close();
            }, oAction, oForm);
            return lstShown;
        }

        static void Texts(Control oParent, List<string> lstShown)
        {
            foreach (Control oControl in oParent.Controls)
            {
                lstShown.Add(oControl.Text);
                Texts(oControl, lstShown);
            }
        }

        [Fact]
        public void Encryption_password_is_saved_only_when_both_boxes_match()
        {
            Settings oSettings = CoreTestData.Use();
            new MachineInfo { AccountEmail = "owner@example.org" }.vSaveMachineInfo();
            using (EncryptionPassword oDialog = new EncryptionPassword())
            {
                Open(oDialog);
                Get<RadioButton>(oDialog, "rdbSOOwnPassword").Checked = true;
                Get<TextBox>(oDialog, "txtSOPassword").Text = "secret1";
                Get<TextBox>(oDialog, "txtSOConfirmPassword").Text = "secret2";
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnSave"));
                Assert.True(oDialog.Visible);
                Assert.True(string.IsNullOrEmpty(OnlineRequest.LoadMachineInfo().EncryptionPassWord));

                Get<TextBox>(oDialog, "txtSOConfirmPassword").Text = "secret1";
                Click(oDialog, "btnSave");
                Assert.False(oDialog.Visible);
            }
            Assert.Equal("secret1", OnlineRequest.LoadMachineInfo().EncryptionPassWord);
            Assert.Equal(GHelper.GetSHA("secret1"), oSettings._OnlineSettings.HashedEncryptionPassword);
            oSettings._OnlineSettings.EncryptionPassword = oSettings._OnlineSettings.HashedEncryptionPassword = string.Empty;
            File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
        }

        [Fact]
        public void Block_level_files_take_an_existing_file_once()
        {
            CoreTestData.Use();
            string sFile = Path.GetTempFileName();
            using (BlockLevelFiles oDialog = new BlockLevelFiles())
            {
                Open(oDialog);
                DataGridView gvFiles = Get<DataGridView>(oDialog, "gvBLFiles");
                int nRows = gvFiles.Rows.Count;
                Get<TextBox>(oDialog, "txtFile").Text = sFile + ".missing";
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnAdd"));
                Get<TextBox>(oDialog, "txtFile").Text = sFile;
                Click(oDialog, "btnAdd");
                Assert.Equal(sFile, gvFiles.Rows[nRows].Cells["Files"].Value);
                Assert.Equal(string.Empty, Get<TextBox>(oDialog, "txtFile").Text);
                Get<TextBox>(oDialog, "txtFile").Text = sFile;
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnAdd"));
                Assert.Equal(nRows + 1, gvFiles.Rows.Count);
            }
            File.Delete(sFile);
        }

        [Fact]
        public void Add_block_level_file_takes_the_picked_file_and_closes_on_cancel()
        {
            CoreTestData.Use();
            string sFile = Path.GetTempFileName();
            using (AddBlockLevelFiles oDialog = new AddBlockLevelFiles(null))
            {
                Open(oDialog);
                Assert.Equal(GHelper.GetResourceString("ADD_BLOCK_LEVEL_FILE", true), Get<Label>(oDialog, "lblTitle").Text);
                // The picker starts on the desktop folder. Mono's picker, where that folder is missing and the
                // folder it last showed is gone, stops Open with a message that nothing here closes.
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                // The file picker: its file name box typed and Open pressed.
                DashboardTests.WithDialogs(oPicker =>
                {
                    foreach (Control oControl in oPicker.Controls)
                    {
                        if (oControl.GetType() == typeof(ComboBox) && ((ComboBox)oControl).DropDownStyle == ComboBoxStyle.DropDown)
                            oControl.Text = sFile;
                    }
                    foreach (Control oControl in oPicker.Controls)
                    {
                        if (oControl is Button && oControl.Text == "Open")
                            ((Button)oControl).PerformClick();
                    }
                }, () => Click(oDialog, "btnBrowseFile"), oDialog);
                Assert.Equal(sFile, Get<TextBox>(oDialog, "txtFile").Text);
                Click(oDialog, "btnCancel");
                Assert.False(oDialog.Visible);
            }
            File.Delete(sFile);
        }

        [Fact]
        public void Removing_a_pending_file_marks_it_excluded_in_the_queue_list()
        {
            Settings oSettings = CoreTestData.Use();
            string sQueue = Path.Combine(oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml");
            File.Delete(sQueue);
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                using (IgnoreFile oDialog = new IgnoreFile("/home/locked.pst"))
                {
                    Open(oDialog);
                    Click(oDialog, "btnRemove");
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                }
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sQueue);
                Assert.Equal("1", oDoc.SelectSingleNode("Data/Item[@path='/home/locked.pst']/@exclude").Value);
            }
            finally
            {
                DalvoniaGUI.oBackupManager = null;
                File.Delete(sQueue);
            }
        }

        [Fact]
        public void Cache_drive_lists_the_drives_and_refuses_the_current_one()
        {
            CoreTestData.Use();
            using (SelectCacheDrive oDialog = new SelectCacheDrive())
            {
                Open(oDialog);
                DataGridView dgDrives = Get<DataGridView>(oDialog, "dgDrives");
                Assert.True(DashboardTests.PumpUntil(() => dgDrives.Rows.Count > 0 && Get<Button>(oDialog, "btnDriveSave").Enabled));
                Assert.Equal("/", dgDrives.Rows[0].Cells[0].Value);
                // Every root here starts as the cache folder's does: the same drive, refused with a message.
                dgDrives.Rows[0].Selected = true;
                Assert.Contains(GHelper.GetResourceString("IDS_CACHE_DRIVE_SAME", true), ClickReading(oDialog, "btnDriveSave"));
                Assert.True(oDialog.Visible);
            }
        }

        [Fact]
        public void Backup_not_configured_toast_keeps_dont_show_again()
        {
            Settings oSettings = CoreTestData.Use();
            oSettings._Configurations.ShowNoConfigToast = true;
            using (DalvoniaToast oToast = new DalvoniaToast(DalvoniaToast.Modes.BackupConfig))
            {
                Open(oToast);
                CheckBox ckbDontShow = (CheckBox)oToast.Controls.Find("ckbDontShow", true)[0];
                Assert.Equal(GHelper.GetResourceString("DONT_SHOW_THIS_AGAIN", true), ckbDontShow.Text);
                ckbDontShow.Checked = true;
                foreach (Control oControl in ckbDontShow.Parent.Controls)
                {
                    if (oControl is Button && oControl.Text == "X")
                        ((Button)oControl).PerformClick();
                }
                // The toast fades out before it closes.
                Assert.True(DashboardTests.PumpUntil(() => !oToast.Visible));
            }
            Assert.False(Settings.CreateNewInstance()._Configurations.ShowNoConfigToast);
            oSettings._Configurations.ShowNoConfigToast = true;
            oSettings.SaveConfig();
        }

        [Fact]
        public void Hybrid_reindex_lists_the_hybrid_folder_and_closes_at_100_percent()
        {
            Settings oSettings = CoreTestData.Use();
            string sFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(sFolder, "sub"));
            File.WriteAllText(Path.Combine(sFolder, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(sFolder, "sub", "b.txt"), "de");
            oSettings._Configurations.EnbaleHybridBackup = true;
            oSettings._Configurations.HybridBackupFolder = sFolder;
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                using (HybridReindexProgress oDialog = new HybridReindexProgress())
                {
                    Open(oDialog);
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                    Assert.Equal("100%", Get<Label>(oDialog, "lblProgressPercentage").Text);
                }
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(oSettings._DalvoniaPaths.HybridDBPath);
                Assert.Equal(2, oDoc.SelectNodes("HybridIndex/File").Count);
            }
            finally
            {
                DalvoniaGUI.oBackupManager = null;
                oSettings._Configurations.EnbaleHybridBackup = false;
                Directory.Delete(sFolder, true);
            }
        }

        [Fact]
        public void Sql_activation_is_refused_and_the_dialog_is_ready_again()
        {
            Settings oSettings = CoreTestData.Use();
            new MachineInfo { AccountEmail = "owner@example.org" }.vSaveMachineInfo();
            try
            {
                using (MSSQLActivation oDialog = new MSSQLActivation())
                {
                    Open(oDialog);
                    Button btnActivate = Get<Button>(oDialog, "btnActivate");
                    // The licence is not paid: the server refuses, a message says so.
                    Assert.NotEmpty(Reading(oDialog, () =>
                    {
                        Click(oDialog, "btnActivate");
                        Assert.True(DashboardTests.PumpUntil(() => btnActivate.Enabled));
                    }));
                    Assert.True(oDialog.Visible);
                    Assert.False(OnlineRequest.LoadMachineInfo().IsSqlActivated);
                    Click(oDialog, "btnCancel");
                    Assert.Equal(DialogResult.Cancel, oDialog.DialogResult);
                }
            }
            finally
            {
                File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
            }
        }

        [Fact]
        public void A_filter_needs_a_rule_and_is_saved_and_listed()
        {
            Settings oSettings = CoreTestData.Use();
            File.Delete(oSettings._DalvoniaPaths.FiltersPath);
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                using (Filters oFilters = Open(new Filters()))
                using (AddEditFilters oDialog = new AddEditFilters(new List<string>()) { Owner = oFilters })
                {
                    // As Filters' add button opens it, shown here without its modal loop.
                    Open(oDialog);
                    Get<RadioButton>(oDialog, "rdbAllSelections").Checked = true;
                    Assert.Contains(GHelper.GetResourceString("IDS_NO_FILTERS_SPECIFIED", true), ClickReading(oDialog, "btnSave"));

                    Get<CheckBox>(oDialog, "ckbMaskFilter").Checked = true;
                    Get<RadioButton>(oDialog, "rdbExclude").Checked = true;
                    Get<TextBox>(oDialog, "txtExclude").Text = "*.tmp";
                    Click(oDialog, "btnSave");
                    Assert.False(oDialog.Visible);
                    Assert.Equal("*.tmp", oFilters.gvFilters.Rows[0].Cells[1].Value);
                }
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(oSettings._DalvoniaPaths.FiltersPath);
                Assert.Equal("$ALL$", oDoc.SelectSingleNode("Filters/Filter[@Mask='*.tmp']/@Path").Value);
            }
            finally
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                DalvoniaGUI.oBackupManager = null;
                File.Delete(oSettings._DalvoniaPaths.FiltersPath);
            }
        }

        [Fact]
        public void Schedule_needs_a_day_saves_the_days_and_an_end_ticked_later()
        {
            Settings oSettings = CoreTestData.Use();
            using (Schedule oDialog = new Schedule())
            {
                Open(oDialog);
                Get<RadioButton>(oDialog, "rdbSchedule").Checked = true;
                Get<CheckBox>(oDialog, "ckbEnableScheduleEnd").Checked = false;
                foreach (string sDay in new[] { "cbkMon", "cbkTue", "cbkWed", "cbkThu", "cbkFri", "cbkSat", "cbkSun" })
                    Get<CheckBox>(oDialog, sDay).Checked = false;
                Assert.Contains(GHelper.GetResourceString("PLEASE_SELECT_DAYS", true), ClickReading(oDialog, "btnSave"));
                Assert.True(oDialog.Visible);

                Get<CheckBox>(oDialog, "cbkMon").Checked = true;
                Get<CheckBox>(oDialog, "cbkWed").Checked = true;
                Click(oDialog, "btnSave");
                Assert.False(oDialog.Visible);
            }
            DaysOfWeek oDays = new DaysOfWeek(0);
            oDays.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Monday);
            oDays.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Wednesday);
            Configurations oSaved = Settings.CreateNewInstance()._Configurations;
            Assert.False(oSaved.EnableBackupInterval);
            Assert.Equal(oDays.DaysofWeek, oSaved.ScheduleDays);
            Assert.Equal(-1, oSaved.ScheduleEndTime);

            // Opened again on that schedule, End ticked at 2 (the start at 1) saves 2:00 AM.
            using (Schedule oDialog = Open(new Schedule()))
            {
                Get<ComboBox>(oDialog, "ddlScheduleStartHour").SelectedIndex = 0;
                Get<CheckBox>(oDialog, "ckbEnableScheduleEnd").Checked = true;
                Get<ComboBox>(oDialog, "ddlScheduleEndHour").SelectedIndex = 1;
                Click(oDialog, "btnSave");
            }
            Assert.Equal(120, Settings.CreateNewInstance()._Configurations.ScheduleEndTime);
            oSettings._Configurations.ScheduleEndTime = -1;
            oSettings.SaveConfig();
        }

        [Fact]
        public void Schedule_opens_on_the_default_interval()
        {
            Settings oSettings = CoreTestData.Use();
            Configurations oOld = oSettings._Configurations;
            oSettings._Configurations = new Configurations();
            try
            {
                using (Schedule oDialog = Open(new Schedule()))
                {
                    object oItem = Get<ComboBox>(oDialog, "ddlBackupInterval").SelectedItem;
                    Assert.Equal(oSettings._Configurations.BackupInterval, (int)oItem.GetType().GetProperty("Value").GetValue(oItem));
                }
            }
            finally
            {
                oSettings._Configurations = oOld;
            }
        }

        [Fact]
        public void Schedule_opens_a_saved_start_at_noon_on_12_PM_and_an_end_at_midnight_ticked()
        {
            Settings oSettings = CoreTestData.Use();
            Configurations oOld = oSettings._Configurations;
            oSettings._Configurations = new Configurations { EnableBackupInterval = false, ScheduleStartTime = 720, ScheduleEndTime = 0 };
            // The dialog reads the saved configuration.
            oSettings.SaveConfig();
            try
            {
                using (Schedule oDialog = Open(new Schedule()))
                {
                    Assert.Equal("12", Get<ComboBox>(oDialog, "ddlScheduleStartHour").Text);
                    object oItem = Get<ComboBox>(oDialog, "ddlScheduleStartAMPM").SelectedItem;
                    Assert.Equal(1, (int)oItem.GetType().GetProperty("Value").GetValue(oItem));
                    // 12:00 AM is 0, a set end time.
                    Assert.True(Get<CheckBox>(oDialog, "ckbEnableScheduleEnd").Checked);
                    Assert.Equal("12", Get<ComboBox>(oDialog, "ddlScheduleEndHour").Text);
                }
            }
            finally
            {
                oSettings._Configurations = oOld;
                oSettings.SaveConfig();
            }
        }

        [Fact]
        public void Auto_exclude_refuses_wildcards_and_saves_a_folder_rule()
        {
            Settings oSettings = CoreTestData.Use();
            string sFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sFolder);
            try
            {
                using (Preferences oPreferences = Open(new Preferences()))
                using (AddAutoExclude oDialog = new AddAutoExclude(oPreferences))
                {
                    Open(oDialog);
                    Get<TextBox>(oDialog, "txtAutoExcludeRule").Text = "/tmp/*.log";
                    Assert.Contains(GHelper.GetResourceString("IDS_INVALID_AE_RULE", true), ClickReading(oDialog, "btnAutoExcludeSave"));
                    Assert.True(oDialog.Visible);

                    // A rule file that can't be read is left as it is.
                    File.WriteAllText(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx, "<Data>");
                    Get<TextBox>(oDialog, "txtAutoExcludeRule").Text = sFolder;
                    Click(oDialog, "btnAutoExcludeSave");
                    Assert.Equal("<Data>", File.ReadAllText(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx));
                    File.Delete(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx);

                    Get<TextBox>(oDialog, "txtAutoExcludeRule").Text = sFolder;
                    Get<TextBox>(oDialog, "txtDesc").Text = "scratch";
                    Click(oDialog, "btnAutoExcludeSave");
                    Assert.False(oDialog.Visible);
                }
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx);
                XmlNode oItem = oDoc.SelectSingleNode("Data/Item[@Desc='scratch']");
                Assert.Equal(sFolder + Path.DirectorySeparatorChar, oItem.Attributes["path"].Value);
                Assert.Equal("1", oItem.Attributes["type"].Value);
            }
            finally
            {
                Directory.Delete(sFolder);
                File.Delete(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx);
            }
        }

        /// <summary>Runs the action and presses the button named sAnswer in each other window it opens (the Yes of a question).</summary>
        static void Answering(Form oForm, string sAnswer, Action oAction)
        {
            DashboardTests.WithDialogs(oDialog =>
            {
                foreach (Control oControl in oDialog.Controls)
                {
                    if (oControl is Button && oControl.Text == sAnswer)
                        ((Button)oControl).PerformClick();
                }
            }, oAction, oForm);
        }

        [Fact]
        public void Block_level_files_done_saves_a_changed_list_and_starts_the_engine_again()
        {
            Settings oSettings = CoreTestData.Use();
            List<string> lstKept = oSettings._Configurations.BlockLevelFiles;
            bool bInterval = oSettings._Configurations.EnableBackupInterval;
            oSettings._Configurations.BlockLevelFiles = new List<string>();
            // The engine started again waits for a run-now: no pass runs in this test.
            oSettings._Configurations.EnableBackupInterval = false;
            string sFile = Path.GetTempFileName();
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                // Nothing changed: the dialog just closes, the engine is left as it was.
                using (BlockLevelFiles oDialog = Open(new BlockLevelFiles()))
                {
                    Click(oDialog, "btnDone");
                    Assert.False(oDialog.Visible);
                }
                Assert.Equal(BackupManagerStatus.Stopped, DalvoniaGUI.oBackupManager.GetBackupManagerStatus());

                using (BlockLevelFiles oDialog = Open(new BlockLevelFiles()))
                {
                    Get<TextBox>(oDialog, "txtFile").Text = sFile;
                    Click(oDialog, "btnAdd");
                    Click(oDialog, "btnDone");
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                }
                Assert.Equal(new[] { sFile }, Settings.CreateNewInstance()._Configurations.BlockLevelFiles);
                Assert.True(DashboardTests.PumpUntil(() => DalvoniaGUI.oBackupManager.IsBackupInitialized()));
                Assert.Equal(BackupManagerStatus.Sleeping, DalvoniaGUI.oBackupManager.GetBackupManagerStatus());
            }
            finally
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(true);
                DalvoniaGUI.oBackupManager.vAbortSQLbackup(true, false);
                DalvoniaGUI.oBackupManager = null;
                oSettings._Configurations.BlockLevelFiles = lstKept;
                oSettings._Configurations.EnableBackupInterval = bInterval;
                oSettings.SaveConfig();
                File.Delete(sFile);
            }
        }

        [Fact]
        public void Skipping_a_stuck_file_leaves_it_queued_for_the_next_pass()
        {
            Settings oSettings = CoreTestData.Use();
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            string sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-skip-" + Guid.NewGuid().ToString("N"));
            string sDocs = Directory.CreateDirectory(Path.Combine(sRoot, "Docs")).FullName;
            string sStore = Path.Combine(sRoot, "Store");
            string sLetter = Path.Combine(sDocs, "letter.txt"), sStuck = Path.Combine(sDocs, "mail.pst");
            File.WriteAllText(sLetter, "dear");
            File.WriteAllText(sStuck, "locked");
            string sPending = Path.Combine(p.JobFolder, "PendingFiles.xml");
            foreach (string sFile in new[] { p.DBPath, sPending, Path.Combine(p.JobFolder, "FailedFiles.xml") })
                File.Delete(sFile);
            File.WriteAllText(p.DataSelectionPath, "<DataSelection><Item path=\"" + sDocs + "\" selected=\"true\" /></DataSelection>");
            bool bInterval = oSettings._Configurations.EnableBackupInterval, bAutoExclude = oSettings._Configurations.EnableAutoExclude;
            oSettings._Configurations.EnableBackupInterval = false;
            oSettings._Configurations.EnableAutoExclude = false;
            oSettings.BackupDestinationFolder = sStore;
            DalvoniaBackupManager oManager = DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                oManager.vStartBackup();
                using (IgnoreFile oDialog = Open(new IgnoreFile(sStuck)))
                {
                    Click(oDialog, "btnSkip");
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                }

                // The pass sends the other file and leaves the skipped one in the queue.
                oManager.vStartBackupNow();
                Assert.True(DashboardTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sLetter))
                    && oManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping));
                Assert.False(File.Exists(DalvoniaBackupManager.StorePath(sStore, sStuck)));
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sPending);
                Assert.Equal(sStuck, oDoc.SelectSingleNode("PendingFiles/File/@path").Value);
                Assert.Equal(1, oDoc.SelectNodes("PendingFiles/File").Count);

                // The next pass takes it.
                oManager.vStartBackupNow();
                Assert.True(DashboardTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sStuck))));
            }
            finally
            {
                oManager.vAbortbackup(true);
                DalvoniaGUI.oBackupManager = null;
                oSettings.BackupDestinationFolder = null;
                oSettings._Configurations.EnableBackupInterval = bInterval;
                oSettings._Configurations.EnableAutoExclude = bAutoExclude;
                foreach (string sFile in new[] { p.DataSelectionPath, p.DBPath, sPending, Path.Combine(p.JobFolder, "FailedFiles.xml") })
                    File.Delete(sFile);
                Directory.Delete(sRoot, true);
            }
        }

        [Fact]
        public void Cancelling_the_hybrid_reindex_stops_it_before_the_index_is_written()
        {
            Settings oSettings = CoreTestData.Use();
            string sFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sFolder);
            foreach (string sName in new[] { "a.txt", "b.txt", "c.txt" })
                File.WriteAllText(Path.Combine(sFolder, sName), sName);
            File.Delete(oSettings._DalvoniaPaths.HybridDBPath);
            oSettings._Configurations.EnbaleHybridBackup = true;
            oSettings._Configurations.EnabledHybridPasswordProtection = false;
            oSettings._Configurations.HybridBackupFolder = sFolder;
            DalvoniaBackupManager oManager = DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            // The re-index is held after its first file until Cancel has asked the engine to stop.
            FieldInfo oAbort = typeof(DalvoniaBackupManager).GetField("m_bAbortHybridReIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            oManager.HybridReindexProgressEvent += (nPercentage, nFiles, nSize) =>
            {
                DateTime dtEnd = DateTime.UtcNow.AddSeconds(15);
                while (!(bool)oAbort.GetValue(oManager) && DateTime.UtcNow < dtEnd)
                    System.Threading.Thread.Sleep(20);
            };
            try
            {
                using (HybridReindexProgress oDialog = Open(new HybridReindexProgress()))
                {
                    Answering(oDialog, "Yes", () => Click(oDialog, "btnCancel"));
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                    Assert.Equal("33%", Get<Label>(oDialog, "lblProgressPercentage").Text);
                }
                Assert.False(File.Exists(oSettings._DalvoniaPaths.HybridDBPath));
            }
            finally
            {
                DalvoniaGUI.oBackupManager = null;
                oSettings._Configurations.EnbaleHybridBackup = false;
                Directory.Delete(sFolder, true);
            }
        }

        [Fact]
        public void Copy_cache_moves_the_cache_folders_and_saves_the_new_place()
        {
            Settings oSettings = CoreTestData.Use();
            bool bInterval = oSettings._Configurations.EnableBackupInterval;
            oSettings._Configurations.EnableBackupInterval = false;
            oSettings._Configurations.CacheFolder = string.Empty;
            oSettings.UpdatePaths();
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            Directory.CreateDirectory(p.BackupCacheDirectory);
            Directory.CreateDirectory(p.ThumbsCacheFolderPath);
            string sOldBlock = Path.Combine(p.BackupCacheDirectory, "block.cache");
            File.WriteAllText(sOldBlock, "block");
            File.WriteAllText(Path.Combine(p.ThumbsCacheFolderPath, "thumb.png"), "thumb");
            // As SelectCacheDrive makes it on another drive: the cache folder of the drive, one for each user.
            string sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-cache-" + Guid.NewGuid().ToString("N"));
            string sCacheDir = Directory.CreateDirectory(Path.Combine(sRoot, oSettings.DalvoniaCacheDirName, Environment.UserName)).FullName;
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                CopyCache.Result eResult;
                using (CopyCache oDialog = new CopyCache(sCacheDir))
                {
                    oDialog.ShowDialog();
                    eResult = oDialog.GetResult();
                }
                Assert.Equal(CopyCache.Result.Success, eResult);
                Assert.False(File.Exists(sOldBlock));

                // A new start reads the new place and finds the cache there.
                Settings oAgain = Settings.CreateNewInstance();
                Assert.Equal(sCacheDir, oAgain._Configurations.CacheFolder);
                Assert.Equal("block", File.ReadAllText(Path.Combine(oAgain._DalvoniaPaths.BackupCacheDirectory, "block.cache")));
                Assert.Equal("thumb", File.ReadAllText(Path.Combine(oAgain._DalvoniaPaths.ThumbsCacheFolderPath, "thumb.png")));
                // The engine stopped for the move runs again.
                Assert.True(DashboardTests.PumpUntil(() => DalvoniaGUI.oBackupManager.IsBackupInitialized()));
            }
            finally
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(true);
                DalvoniaGUI.oBackupManager.vAbortSQLbackup(true, false);
                DalvoniaGUI.oBackupManager = null;
                oSettings._Configurations.CacheFolder = string.Empty;
                oSettings._Configurations.EnableBackupInterval = bInterval;
                oSettings.SaveConfig();
                oSettings.UpdatePaths();
                Directory.Delete(sRoot, true);
            }
        }

        [Fact]
        public void Closing_copy_cache_during_the_copy_aborts_it_and_keeps_the_old_place()
        {
            Settings oSettings = CoreTestData.Use();
            Configurations oConfig = oSettings._Configurations;
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            oConfig.CacheFolder = string.Empty;
            oSettings.SaveConfig();
            oSettings.UpdatePaths();
            string sOldBlock = Path.Combine(Directory.CreateDirectory(p.BackupCacheDirectory).FullName, "block.cache");
            File.WriteAllText(sOldBlock, "block");
            // A backup sending a 192 KB file at 64 KB a second: CopyCache waits for it to stop before copying, and the
            // stopping pass (its file broken off at once) is held until the dialog is closed.
            string sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-abort-" + Guid.NewGuid().ToString("N"));
            string sDocs = Directory.CreateDirectory(Path.Combine(sRoot, "Docs")).FullName;
            File.WriteAllBytes(Path.Combine(sDocs, "big.bin"), new byte[192 * 1024]);
            foreach (string sFile in new[] { p.DBPath, Path.Combine(p.JobFolder, "PendingFiles.xml"), Path.Combine(p.JobFolder, "FailedFiles.xml") })
                File.Delete(sFile);
            File.WriteAllText(p.DataSelectionPath, "<DataSelection><Item path=\"" + sDocs + "\" selected=\"true\" /></DataSelection>");
            bool bInterval = oConfig.EnableBackupInterval, bAutoExclude = oConfig.EnableAutoExclude;
            oConfig.EnableBackupInterval = oConfig.EnableAutoExclude = false;
            oConfig.IsThrottleEnabledNow = true;
            oConfig.ThrottleSpeedBytes = 64 * 1024;
            oSettings.BackupDestinationFolder = Path.Combine(sRoot, "Store");
            string sCacheDir = Directory.CreateDirectory(Path.Combine(sRoot, oSettings.DalvoniaCacheDirName, Environment.UserName)).FullName;
            DalvoniaBackupManager oManager = DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            CopyCache oDialog = null;
            bool bSending = false;
            oManager._BackupProgress += oInfo =>
            {
                bSending |= oInfo.enumProgressState == BackupProgressState.Uploading;
                for (int i = 0; i < 300 && oInfo.enumProgressState == BackupProgressState.BackupCancelled && oDialog.GetResult() != CopyCache.Result.Aborted; i++)
                    System.Threading.Thread.Sleep(50);
            };
            try
            {
                oManager.vStartBackup();
                oManager.vStartBackupNow();
                // The pass has asked the account server and scanned: the file is being sent.
                Assert.True(DashboardTests.PumpUntil(() => bSending));
                CopyCache.Result eResult;
                using (oDialog = new CopyCache(sCacheDir))
                {
                    // Once the abort is under way the dialog waits for the copy's thread, which shows a
                    // message of its own as it stops: that one is closed from another thread.
                    System.Threading.Thread oCloser = new System.Threading.Thread(() =>
                    {
                        DateTime dtEnd = DateTime.UtcNow.AddSeconds(15);
                        while (oDialog.GetResult() != CopyCache.Result.Aborted && DateTime.UtcNow < dtEnd)
                            System.Threading.Thread.Sleep(50);
                        // Until the dialog is gone: after it the next test's windows open.
                        while (!oDialog.IsDisposed && DateTime.UtcNow < dtEnd)
                        {
                            foreach (Form oOpen in JobTests.OpenForms())
                            {
                                if (oOpen != oDialog && oOpen.Visible)
                                    oOpen.BeginInvoke((Action)oOpen.Close);
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }) { IsBackground = true };
                    oCloser.Start();
                    // Closed while the copy is running, and the question answered Yes.
                    oDialog.Shown += delegate { oDialog.BeginInvoke((Action)oDialog.Close); };
                    Answering(oDialog, "Yes", () => oDialog.ShowDialog());
                    eResult = oDialog.GetResult();
                }
                Assert.Equal(CopyCache.Result.Aborted, eResult);
                Assert.Empty(Directory.GetFileSystemEntries(sCacheDir));
                Assert.Equal("block", File.ReadAllText(sOldBlock));
                Assert.Equal(string.Empty, Settings.CreateNewInstance()._Configurations.CacheFolder);
            }
            finally
            {
                oConfig.IsThrottleEnabledNow = false;
                oConfig.ThrottleSpeedBytes = 0;
                oManager.vAbortbackup(true);
                oManager.vAbortSQLbackup(true, false);
                DalvoniaGUI.oBackupManager = null;
                oConfig.EnableBackupInterval = bInterval;
                oConfig.EnableAutoExclude = bAutoExclude;
                oSettings.BackupDestinationFolder = null;
                foreach (string sFile in new[] { p.DataSelectionPath, p.DBPath, Path.Combine(p.JobFolder, "PendingFiles.xml"), Path.Combine(p.JobFolder, "FailedFiles.xml"), sOldBlock })
                    File.Delete(sFile);
                Directory.Delete(sRoot, true);
            }
        }
    }
}
