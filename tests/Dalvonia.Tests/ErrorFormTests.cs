using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The online error dialog (the WX Forms.ErrorForm) as the WinForms start joins it: DalvoniaGUI.init
    /// loads the settings and the XRC resources, Main puts ShowError on its event, and the dashboard's
    /// error link (DalvoniaGUI.ShowOnlineError) shows the recorded error; runs under Xvfb.
    /// </summary>
    public class ErrorFormTests
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Runs DalvoniaGUI.init as Main does and puts ShowError on its event; afterwards the event, the
        /// recorded error, the shown form and the statics init set are put back.
        /// </summary>
        static void AsStarted(Action oAction)
        {
            Settings oSettings = CoreTestData.Use();
            FieldInfo oSettingsField = typeof(DalvoniaGUI).GetField("_settingsObj", ANY);
            FieldInfo oCommandLine = typeof(DalvoniaGUI).GetField("_CommandLine", ANY);
            FieldInfo oErrForm = typeof(DalvoniaGUI).GetField("_errForm", ANY);
            object oKeptSettings = oSettingsField.GetValue(null), oKeptCommandLine = oCommandLine.GetValue(null);
            GenieLog.Logger oKeptLog = DalvoniaGUI._GUI.GUIlogger;
            bool bAdmin = oSettings._OnlineSettings.IsAdmin;
            List<Form> lstBefore = JobTests.OpenForms();
            EventInfo oEvent = typeof(DalvoniaGUI).GetEvent("eventShowError", ANY);
            Delegate oShowError = Delegate.CreateDelegate(oEvent.EventHandlerType, typeof(DalvoniaGUI).GetMethod("ShowError", ANY));
            Assert.Equal(DalvoniaErrorCodes.SUCCESS, typeof(DalvoniaGUI).GetMethod("init", ANY).Invoke(DalvoniaGUI._GUI, new object[] { new string[0] }));
            oEvent.GetAddMethod(true).Invoke(null, new object[] { oShowError });
            try
            {
                oAction();
            }
            finally
            {
                oEvent.GetRemoveMethod(true).Invoke(null, new object[] { oShowError });
                foreach (Form oForm in JobTests.OpenForms().Except(lstBefore).ToList())
                    oForm.Dispose();
                oErrForm.SetValue(null, null);
                DalvoniaGUI.SetOnlineError(DalvoniaErrorCodes.Success);
                oSettings._OnlineSettings.IsAdmin = bAdmin;
                oSettingsField.SetValue(null, oKeptSettings);
                oCommandLine.SetValue(null, oKeptCommandLine);
                DalvoniaGUI._GUI.GUIlogger = oKeptLog;
            }
        }

        /// <summary>The error dialogs open now (the Forms the WX dialogs are built on).</summary>
        static List<Form> ErrorForms()
        {
            return JobTests.OpenForms().Where(o => o.Visible && o.Controls.Find("pnlUserQuotaExceeded", true).Length > 0).ToList();
        }

        /// <summary>The panels the dialog shows.</summary>
        static string Shown(Form oDialog)
        {
            return string.Join(", ", oDialog.Controls.Cast<Control>().Where(o => o.Name.StartsWith("pnl") && o.Visible).Select(o => o.Name));
        }

        /// <summary>Clicks a buttonized panel of the dialog once the click that is running has returned.</summary>
        static void Press(Form oDialog, string sButton)
        {
            Control oButton = oDialog.Controls.Find(sButton, true).Single();
            oDialog.BeginInvoke((MethodInvoker)(() => typeof(Control).GetMethod("OnClick", ANY).Invoke(oButton, new object[] { EventArgs.Empty })));
        }

        [Fact]
        public void Online_error_of_the_dashboard_link_opens_its_panel_and_Cancel_closes_it()
        {
            AsStarted(() =>
            {
                Settings.GetInstance()._OnlineSettings.IsAdmin = true;
                DalvoniaGUI.SetOnlineError(DalvoniaErrorCodes.User_QUOTA_EXCEEDED);
                List<string> lstShown = new List<string>();
                DashboardTests.WithDialogs(oDialog =>
                {
                    lstShown.Add(oDialog.Text + " | " + Shown(oDialog) + ": " + oDialog.Controls.Find("lblUserQuotExceedInfo", true)[0].Text);
                    Press(oDialog, "btnUserQuotExcdCancel");
                }, DalvoniaGUI.ShowOnlineError, null);

                Assert.Equal(new[] { MainSmall.FORCED_DIALOG_TITLE + " | pnlUserQuotaExceeded: " + GHelper.GetResourceString("IDS_ERR_MACHINE_QUOTA_EXCD", true) }, lstShown);
                Assert.Empty(ErrorForms());
            });
        }

        [Fact]
        public void Error_shown_on_a_worker_thread_and_reported_again_from_another_keeps_the_one_dialog()
        {
            AsStarted(() =>
            {
                DalvoniaGUI.SetOnlineError(DalvoniaErrorCodes.User_COLDSTORAGE_QUOTA_EXCEEDED);
                // The account answer's worker thread shows the error (modal there), as the user-flags check does.
                Thread oWorker = new Thread(DalvoniaGUI.ShowOnlineError) { IsBackground = true };
                oWorker.Start();
                DateTime dEnd = DateTime.UtcNow.AddSeconds(15);
                while (ErrorForms().Count == 0 && DateTime.UtcNow < dEnd)
                    Thread.Sleep(50);
                List<Form> lstFirst = ErrorForms();

                // The same error again, from another thread: the shown dialog is brought up, no second one.
                Thread oRepeat = new Thread(DalvoniaGUI.ShowOnlineError) { IsBackground = true };
                oRepeat.Start();
                bool bRepeatReturned = oRepeat.Join(10000);
                List<Form> lstAfterRepeat = ErrorForms();
                foreach (Form oDialog in lstAfterRepeat)
                    Press(oDialog, "btnUserQuotExcdCancel");

                Assert.True(oWorker.Join(10000));
                Assert.Single(lstFirst);
                Assert.True(bRepeatReturned);
                Assert.Equal(lstFirst, lstAfterRepeat);
                Assert.Empty(ErrorForms());
            });
        }

        [Fact]
        public void Unconfirmed_mail_error_resends_the_mail_through_the_account_server_and_closes()
        {
            JobTests.KeepingActivation(() => AsStarted(() =>
            {
                new ActivationManager().Signup(new Dictionary<string, string> { { "Email", "confirm" + Guid.NewGuid().ToString("N") + "@example.org" }, { "Password", "pw1" }, { "Name", "User" } });
                DalvoniaGUI.SetOnlineError(DalvoniaErrorCodes.User_NOT_CONFIRMED);
                List<string> lstShown = new List<string>();
                DashboardTests.WithDialogs(oDialog =>
                {
                    FieldInfo oMessage = oDialog.GetType().GetField("msgbox_text", ANY);
                    if (oMessage != null)
                    {
                        lstShown.Add((string)oMessage.GetValue(oDialog));
                        oDialog.Close();
                        return;
                    }
                    lstShown.Add(oDialog.Controls.Find("lblUserSuspendedInfo", true)[0].Text + " | " + oDialog.Controls.Find("sbOpenConsole", true)[0].Text);
                    Press(oDialog, "btnOpenConsole");
                }, DalvoniaGUI.ShowOnlineError, null);

                // The resend button asked the account server, which knows the account: the mail is sent and the dialog closes.
                Assert.Equal(new[] { GHelper.GetResourceString("IDS_CONFIRM_EMAIL_INFO", true) + " | " + GHelper.GetResourceString("IDS_RESEND_LINK", true),
                    GHelper.GetResourceString("IDS_CONFIRMATION_LINK_SENT", true) }, lstShown);
                Assert.Empty(ErrorForms());
            }));
        }

        [Fact]
        public void Flags_of_an_account_whose_trial_has_ended_are_refused_and_open_the_expired_panel()
        {
            JobTests.KeepingActivation(() => AsStarted(() =>
            {
                string sEmail = "ended" + Guid.NewGuid().ToString("N") + "@example.org";
                new ActivationManager().Signup(new Dictionary<string, string> { { "Email", sEmail }, { "Password", "pw1" }, { "Name", "User" } });
                // The trial ended a day ago: the sign-up date in the account's file is 31 days back.
                string sFile = OnlineTests.AccountFile(sEmail);
                XElement oAccount = XElement.Load(sFile);
                oAccount.SetElementValue("Created", DateTime.UtcNow.AddDays(-31).ToFileTimeUtc());
                oAccount.Save(sFile);
                Settings.GetInstance()._OnlineSettings.IsAdmin = false;
                AccountManager oFlags = new AccountManager();
                oFlags._actionComplete += (SharedEvents.ActionCompeleteDelegate)Delegate.CreateDelegate(typeof(SharedEvents.ActionCompeleteDelegate), typeof(DalvoniaGUI).GetMethod("accountManager__actionComplete", ANY));
                List<string> lstShown = new List<string>();
                DashboardTests.WithDialogs(oDialog =>
                {
                    lstShown.Add(Shown(oDialog) + ": " + oDialog.Controls.Find("lblAccountExpiredInfo", true)[0].Text);
                    Press(oDialog, "btnAccountExpiredLater");
                }, () => oFlags.GetUserFlags(true, false), null);

                Assert.Equal(new[] { "pnlAccountExpired: " + GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_SUB", true) }, lstShown);
                Assert.Empty(ErrorForms());
            }));
        }

        [Fact]
        public void Password_changed_error_takes_the_credentials_typed_in_its_boxes_and_closes()
        {
            JobTests.KeepingActivation(() => AsStarted(() =>
            {
                string sEmail = "creds" + Guid.NewGuid().ToString("N") + "@example.org";
                new ActivationManager().Signup(new Dictionary<string, string> { { "Email", sEmail }, { "Password", "pw1" }, { "Name", "User" } });
                DalvoniaGUI.SetOnlineError(DalvoniaErrorCodes.Invalid_Password);
                DalvoniaBackupManager oKeptManager = DalvoniaGUI.oBackupManager;
                DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
                List<int> lstWidths = new List<int>();
                DashboardTests.WithDialogs(oDialog =>
                {
                    if (oDialog.Controls.Find("txtEmail", true).Length == 0)
                    {
                        oDialog.Close();
                        return;
                    }
                    Control txtEmail = oDialog.Controls.Find("txtEmail", true)[0], txtPassword = oDialog.Controls.Find("txtPassword", true)[0];
                    lstWidths.Add(Math.Min(txtEmail.Width, txtPassword.Width));
                    txtEmail.Text = sEmail;
                    txtPassword.Text = "pw1";
                    Press(oDialog, "btnCredsOK");
                }, DalvoniaGUI.ShowOnlineError, null);
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                DalvoniaGUI.oBackupManager = oKeptManager;

                // Boxes wide enough to type an address in; the account server takes the credentials and the dialog closes.
                Assert.True(lstWidths.Single() >= 200);
                Assert.Empty(ErrorForms());
            }));
        }

        [Fact]
        public void Blocked_account_refused_at_sign_in_shows_the_blocked_panel_and_Later_closes_it()
        {
            AsStarted(() =>
            {
                DalvoniaBackupManager oKeptManager = DalvoniaGUI.oBackupManager;
                DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
                List<string> lstShown = new List<string>();
                try
                {
                    using (MainSmall oDashboard = new MainSmall { TrueClose = true, IsDead = false })
                    {
                        oDashboard.InitForm();
                        oDashboard.SetMode(MainSmall.ViewModes.ModeAuthenitcation);
                        DashboardTests.WithDialogs(oDialog =>
                        {
                            lstShown.Add(Shown(oDialog) + ": " + oDialog.Controls.Find("lblAccountSuspendedInfo", true)[0].Text);
                            Press(oDialog, "btnAccountSuspendedCancel");
                        }, () => typeof(MainSmall).GetMethod("ShowActivationError", ANY).Invoke(oDashboard, new object[] { DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_BLOCKED }), oDashboard);
                    }
                }
                finally
                {
                    DalvoniaGUI.oBackupManager = oKeptManager;
                }

                Assert.Equal(new[] { "pnlAccountSuspended: " + GHelper.GetResourceString("IDS_USER_BLOCKED", true) }, lstShown);
                Assert.Empty(ErrorForms());
            });
        }
    }
}
