using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Dalvonia.CommonTypes;
using Dalvonia.CopyEncryptAndShipWizard;
using Dalvonia.Forms;
using Dalvonia.Forms.SQL_Custom_Dialog;
using Dalvonia.Forms.Test;
using Dalvonia.Forms.Wifi;
using Dalvonia.OnlineHandler;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The dialogs opened through their own code under Xvfb: shown, their buttons pressed, and
    /// what they show, return or save read back.
    /// </summary>
    public class FormsTests
    {
        /// <summary>A control (or other field) of a form, by its designer name.</summary>
        internal static T Get<T>(object oForm, string sName)
        {
            for (Type t = oForm.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo oField = t.GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (oField != null)
                    return (T)oField.GetValue(oForm);
            }
            throw new MissingFieldException(oForm.GetType().Name, sName);
        }

        /// <summary>Shows the form and lets it finish showing (its Shown handlers run).</summary>
        internal static T Open<T>(T oForm) where T : Form
        {
            oForm.Show();
            Application.DoEvents();
            return oForm;
        }

        internal static void Click(Form oForm, string sButton)
        {
            Get<Button>(oForm, sButton).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void Trial_reminder_message_follows_the_days_left()
        {
            Settings oSettings = CoreTestData.Use();
            using (TrialReminderToast oToast = new TrialReminderToast(TrialReminderToast.Mode.TrialExpired, 5))
                Assert.Equal(string.Format(GHelper.GetResourceString("IDS_TRIAL_WILL_EXPIRE", true), 5), Get<Label>(oToast, "lblInfo").Text);

            // Five days and two hours before the end (the features file's 7|2: a reminder every 3.5 days within the last
            // week) the trial is reminded once 3.5 days have passed since the last reminder.
            int nDays;
            oSettings._OnlineSettings.IsTrial = true;
            oSettings._OnlineSettings.registrationEndDate = DateTime.UtcNow.AddDays(5).AddHours(2);
            oSettings._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow.AddDays(-1);
            Assert.False(TrialExpiredReminder.IsShowTrialReminder(out nDays));
            oSettings._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow.AddDays(-4);
            Assert.True(TrialExpiredReminder.IsShowTrialReminder(out nDays));
            Assert.Equal(5, nDays);

            // An ended trial is reminded again, with no days left: the toast says it expired.
            oSettings._OnlineSettings.registrationEndDate = DateTime.UtcNow.AddDays(-1);
            oSettings._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow.AddDays(-2);
            Assert.True(TrialExpiredReminder.IsShowTrialReminder(out nDays));
            using (TrialReminderToast oToast = new TrialReminderToast(TrialReminderToast.Mode.TrialExpired, nDays))
            {
                Open(oToast);
                Assert.Equal(GHelper.GetResourceString("IDS_TRIAL_EXPIRED", true), Get<Label>(oToast, "lblInfo").Text);
                // "Remind me later" closes the toast.
                typeof(TrialReminderToast).GetMethod("lnkRemindMe_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oToast, new object[] { null, null });
                Assert.False(oToast.Visible);
            }

            // A paid account is never reminded.
            oSettings._OnlineSettings.IsTrial = false;
            Assert.False(TrialExpiredReminder.IsShowTrialReminder(out nDays));
            oSettings._OnlineSettings.IsTrial = true;
        }

        [Fact]
        public void Update_on_restart_puts_the_installer_in_run_once()
        {
            const string RUN_ONCE = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
            Settings oSettings = CoreTestData.Use();
            oSettings._Configurations.updateLevel = Configurations.UpdateLevel.Minor;
            Registry.CurrentUser.CreateSubKey(RUN_ONCE).Close();
            string sInstaller = Path.Combine(Path.GetTempPath(), "setup.exe");
            try
            {
                using (ConfirmUpdate oDialog = new ConfirmUpdate(sInstaller, ""))
                {
                    Open(oDialog);
                    Click(oDialog, "btnUpdateOnRestart");
                    Assert.False(oDialog.Visible);
                }
                Assert.True(UpdateRegistryManager.IsUpdateCommandExist(sInstaller));
            }
            finally
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(RUN_ONCE, true))
                    oKey.DeleteValue("Cloud Update", false);
                oSettings._Configurations.updateLevel = Configurations.UpdateLevel.NONE;
            }
        }

        [Fact]
        public void Add_wifi_returns_the_typed_networks_and_nothing_for_an_empty_field()
        {
            CoreTestData.Use();
            using (AddWifi oDialog = new AddWifi())
            {
                Open(oDialog);
                Get<RadioButton>(oDialog, "rdbAddManual").Checked = true;
                Get<TextBox>(oDialog, "txtSSIDs").Text = "Home;;Office;";
                Click(oDialog, "btnSave");
                Assert.Equal(DialogResult.OK, oDialog.DialogResult);
                Assert.Equal(new[] { "Home", "Office" }, oDialog.GetSelectedSSIDs());
            }
            using (AddWifi oDialog = new AddWifi())
            {
                Open(oDialog);
                Get<RadioButton>(oDialog, "rdbAddManual").Checked = true;
                Click(oDialog, "btnSave");
                Assert.Empty(oDialog.GetSelectedSSIDs());
            }
        }

        [Fact]
        public void Sql_run_now_confirm_closes_only_on_a_choice()
        {
            CoreTestData.Use();
            using (MSSQLRunNowConfirm oDialog = new MSSQLRunNowConfirm())
            {
                Open(oDialog);
                // The close box gives no answer: the dialog stays.
                oDialog.Close();
                Assert.True(oDialog.Visible);
                Click(oDialog, "btnRunNow");
                Assert.True(oDialog.RunNow);
                Assert.False(oDialog.Visible);
            }
        }

        [Fact]
        public void Notices_show_their_mode_and_answer_with_their_button()
        {
            CoreTestData.Use();
            using (BackupArchiveRestoreError oDialog = new BackupArchiveRestoreError())
            {
                Open(oDialog);
                Assert.Equal(GHelper.GetResourceString("IDS_BACKUP_SETTINGS_EXTRACT_FAILED", true), Get<Label>(oDialog, "lblExtractErrorInfo").Text);
                Click(oDialog, "btnRetry");
                Assert.Equal(DialogResult.Retry, oDialog.DialogResult);
                Assert.False(oDialog.Visible);
            }
            using (PolicyChangeNotification oDialog = new PolicyChangeNotification(PolicyChangeNotification.Mode.ModeSQL))
            {
                Open(oDialog);
                Assert.Equal(GHelper.GetResourceString("IDS_CHANGE_SQL_POLICY_ADMIN", true), Get<Label>(oDialog, "lblInfo").Text);
                Click(oDialog, "btnCancel");
                Assert.False(oDialog.Visible);
            }
        }

        [Fact]
        public void About_shows_the_product_and_the_activated_email()
        {
            Settings oSettings = CoreTestData.Use();
            File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
            using (About oAbout = new About())
            {
                Open(oAbout);
                Assert.Equal("Dalvonia", Get<Label>(oAbout, "lblProductNameInfo").Text);
                // Not activated: no e-mail row.
                Assert.False(Get<Label>(oAbout, "lblEmail").Visible);
            }

            MachineInfo oInfo = new MachineInfo { AccountEmail = "owner@example.org", ActType = MachineInfo.ActivationType.CONSUMER };
            oInfo.vSaveMachineInfo();
            try
            {
                using (About oAbout = new About())
                {
                    Open(oAbout);
                    Assert.Equal("owner@example.org", Get<Label>(oAbout, "lblEmail").Text);
                    Assert.True(Get<Label>(oAbout, "lblEmail").Visible);
                }
            }
            finally
            {
                File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
            }
        }

        [Fact]
        public void Rotate_test_log_takes_messages_from_other_threads()
        {
            using (RotateTest oForm = new RotateTest())
            {
                Open(oForm);
                Thread oWorker = new Thread(() => oForm.PutMessage("rotated"));
                oWorker.Start();
                while (oWorker.IsAlive)
                    Application.DoEvents();
                Assert.EndsWith("\trotated", Get<TextBox>(oForm, "txtBoxLog").Text);
            }
        }

        [Fact]
        public void Exit_question_is_turned_off_only_when_asked()
        {
            Settings oSettings = CoreTestData.Use();
            oSettings._Configurations.ShowExitMessage = true;
            oSettings.SaveConfig();
            using (ExitNotification oDialog = new ExitNotification())
            {
                Open(oDialog);
                Get<CheckBox>(oDialog, "ckbDontShow").Checked = true;
                Click(oDialog, "btnCancel");
                Assert.Equal(DialogResult.Cancel, oDialog.DialogResult);
            }
            Assert.True(Settings.CreateNewInstance()._Configurations.ShowExitMessage);

            using (ExitNotification oDialog = new ExitNotification())
            {
                Open(oDialog);
                Get<CheckBox>(oDialog, "ckbDontShow").Checked = true;
                Click(oDialog, "btnExit");
                Assert.Equal(DialogResult.OK, oDialog.DialogResult);
            }
            Assert.False(Settings.CreateNewInstance()._Configurations.ShowExitMessage);
            oSettings._Configurations.ShowExitMessage = true;
            oSettings.SaveConfig();
        }

        [Fact]
        public void Ces_wizard_saves_the_picked_drive_and_waits_without_one()
        {
            Settings oSettings = CoreTestData.Use();
            using (CESWizard oWizard = new CESWizard())
            {
                Open(oWizard);
                ListView lvDrives = Get<ListView>(oWizard, "lvDrives");
                foreach (ListViewItem oItem in lvDrives.Items)
                    oItem.Selected = false;
                Click(oWizard, "btnStart");
                Assert.True(oWizard.Visible);

                Assert.NotEmpty(lvDrives.Items);
                lvDrives.Items[0].Selected = true;
                Click(oWizard, "btnStart");
                Assert.False(oWizard.Visible);
                string sDrive = (string)lvDrives.Items[0].Tag;

                Settings oAgain = Settings.CreateNewInstance();
                oAgain.LoadCESSettings();
                Assert.Equal(sDrive, oAgain._DalvoniaCESConfig.CESDrive);
                Assert.True(oAgain._DalvoniaCESConfig.CESConfigured);
            }
        }

        [Fact]
        public void Pending_files_lists_the_engine_queue_file()
        {
            Settings oSettings = CoreTestData.Use();
            string sQueue = Path.Combine(oSettings._DalvoniaPaths.JobFolder, "PendingFiles.xml");
            File.Delete(sQueue);
            using (PendingFiles oDialog = new PendingFiles(null))
            {
                Open(oDialog);
                Assert.Equal(GHelper.GetResourceString("IDS_TRAY_PENDING_NA", true), Get<Label>(oDialog, "lblCount").Text);
                Assert.Equal("Refresh", Get<LinkLabel>(oDialog, "lnkRefresh").Text);

                File.WriteAllText(sQueue, "<PendingFiles><File path=\"/home/a.doc\"/><File path=\"/home/b.xls\"/></PendingFiles>");
                typeof(PendingFiles).GetMethod("lnkRefresh_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oDialog, new object[] { null, null });
                ListView lvFiles = Get<ListView>(oDialog, "lvFiles");
                Assert.Equal(new[] { "/home/a.doc", "/home/b.xls" }, new[] { lvFiles.Items[0].Text, lvFiles.Items[1].Text });
                Assert.Equal(string.Format(GHelper.GetResourceString("IDS_TRAY_PENDING_COUNT", true), 2), Get<Label>(oDialog, "lblCount").Text);
            }
            File.Delete(sQueue);
        }
    }
}
