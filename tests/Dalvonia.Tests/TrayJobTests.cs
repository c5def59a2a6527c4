using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The tray icon's menu jobs and the toasts as DalvoniaGUI.Main joins them: the tray with its
    /// window, icon and menu, the handlers Main puts on DalvoniaGUI's events, the items clicked.
    /// </summary>
    public class TrayJobTests
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object oFrom, string sName)
        {
            Type t = oFrom as Type ?? oFrom.GetType();
            return (T)t.GetField(sName, ANY).GetValue(oFrom is Type ? null : oFrom);
        }

        static void SetField(Type t, string sName, object oValue)
        {
            t.GetField(sName, ANY).SetValue(null, oValue);
        }

        /// <summary>The handlers DalvoniaGUI.Main puts on its events (added, or taken off again).</summary>
        static void WireAsMain(bool bAdd)
        {
            string[,] aWiring = {
                { "eventShowError", "ShowError" }, { "eventCESShowError", "ShowCESNotification" }, { "_eventOpenDash", "OpenDashBoard" },
                { "_eventOpenToast", "OpenToastNotification" }, { "_eventShowUpdateUI", "ShowUpdateUI" }, { "_eventShowPendingFiles", "ShowPendingFiles" },
                { "_eventResetOnlineError", "ResetOnlineError" }, { "_evenShowBalloon", "ShowRunningBalloon" }, { "_eventStartRestore", "StartRestore" },
                { "_eventStartCES", "StartCESWizard" } };
            for (int i = 0; i < aWiring.GetLength(0); i++)
            {
                EventInfo oEvent = typeof(DalvoniaGUI).GetEvent(aWiring[i, 0], ANY);
                Type[] aArgs = oEvent.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).ToArray();
                Delegate oHandler = Delegate.CreateDelegate(oEvent.EventHandlerType, typeof(DalvoniaGUI).GetMethod(aWiring[i, 1], ANY, null, aArgs, null));
                (bAdd ? oEvent.GetAddMethod(true) : oEvent.GetRemoveMethod(true)).Invoke(null, new object[] { oHandler });
            }
            AccountManager oAccount = Field<AccountManager>(typeof(DalvoniaGUI), "_accountManager");
            SharedEvents.ActionCompeleteDelegate oFlags = (SharedEvents.ActionCompeleteDelegate)Delegate.CreateDelegate(typeof(SharedEvents.ActionCompeleteDelegate), typeof(DalvoniaGUI).GetMethod("accountManager__actionComplete", ANY));
            if (bAdd)
                oAccount._actionComplete += oFlags;
            else
                oAccount._actionComplete -= oFlags;
        }

        /// <summary>
        /// The tray as DalvoniaGUI.Main makes it (its window, icon and menu) over an engine that is
        /// not started, no passcode; afterwards the windows the jobs opened are closed and the
        /// settings (in memory and the config file), the state and the statics are put back.
        /// </summary>
        internal static void WithTray(Action<SysTrayApp> oAction, bool bTestMenu = false)
        {
            Settings oSettings = CoreTestData.Use();
            Action oRestoreConfig = Keep(oSettings._Configurations);
            Action oRestoreOnline = Keep(oSettings._OnlineSettings);
            string sConfigFile = oSettings._DalvoniaPaths.ConfigPath;
            byte[] aConfigFile = System.IO.File.Exists(sConfigFile) ? System.IO.File.ReadAllBytes(sConfigFile) : null;
            Settings.ActivationState eState = oSettings._State;
            ulong nPending = DalvoniaGUI._lastBackupStatus.PendingFilesCount;
            List<Form> lstBefore = JobTests.OpenForms();
            oSettings._Configurations.EnablePassCode = false;
            // What DalvoniaGUI.init sets first: the settings and the interface log.
            Settings oKeptSettings = Field<Settings>(typeof(DalvoniaGUI), "_settingsObj");
            SetField(typeof(DalvoniaGUI), "_settingsObj", oSettings);
            GenieLog.Logger oKeptLog = DalvoniaGUI._GUI.GUIlogger;
            typeof(DalvoniaGUI).GetMethod("InitLog", ANY).Invoke(DalvoniaGUI._GUI, null);
            SysTrayApp oKeptTray = DalvoniaGUI.sysTray;
            DalvoniaBackupManager oKeptManager = DalvoniaGUI.oBackupManager;
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            SysTrayApp oTray = DalvoniaGUI.sysTray = new SysTrayApp(bTestMenu);
            IntPtr hWnd = oTray.Handle;
            oTray.InitTrayIcon();
            // Its status loop reloads the state on its first pass: a state the job sets comes after that.
            JobTests.PumpUntil(() => Field<DateTime>(oTray, "LastStateCheck") != DateTime.MinValue);
            WireAsMain(true);
            try
            {
                oAction(oTray);
            }
            finally
            {
                WireAsMain(false);
                DalvoniaGUI.CloseDashboard();
                foreach (Form oForm in JobTests.OpenForms().Except(lstBefore).Where(o => o != oTray).ToList())
                    oForm.Dispose();
                foreach (string sForm in new[] { "_MainUI", "_ToastUI", "_PendingFilesDialog" })
                    SetField(typeof(DalvoniaGUI), sForm, null);
                foreach (Type t in new[] { typeof(SysTrayApp), typeof(DalvoniaGUI) })
                {
                    string sTimer = t == typeof(SysTrayApp) ? "_CheckTrialExpired" : "_DelayNotificationTimer";
                    System.Timers.Timer oTimer = Field<System.Timers.Timer>(t, sTimer);
                    if (oTimer != null)
                        oTimer.Stop();
                    SetField(t, sTimer, null);
                }
                StopStatusLoop();
                oTray.Dispose();
                DalvoniaGUI.sysTray = oKeptTray;
                DalvoniaGUI.oBackupManager = oKeptManager;
                DalvoniaGUI.KillApp = false;
                DalvoniaGUI.IsForceShutdown = false;
                DalvoniaGUI._lastBackupStatus.PendingFilesCount = nPending;
                // A flags fetch the jobs started reads the settings on its own thread.
                Field<System.Threading.Thread>(typeof(DalvoniaGUI), "_threadGetFlags")?.Join(30000);
                SetField(typeof(DalvoniaGUI), "_settingsObj", oKeptSettings);
                DalvoniaGUI._GUI.GUIlogger = oKeptLog;
                oRestoreConfig();
                oRestoreOnline();
                if (aConfigFile == null)
                    System.IO.File.Delete(sConfigFile);
                else
                    System.IO.File.WriteAllBytes(sConfigFile, aConfigFile);
                oSettings.SetState(eState);
            }
        }

        /// <summary>Keeps the values of the settings object's fields; the action puts them back into the object the settings hold then.</summary>
        static Action Keep<T>(T oValues)
        {
            FieldInfo[] aFields = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] aKept = aFields.Select(f => f.GetValue(oValues)).ToArray();
            return () =>
            {
                Settings oSettings = Settings.GetInstance();
                object oNow = typeof(T) == typeof(Configurations) ? (object)oSettings._Configurations : oSettings._OnlineSettings;
                for (int i = 0; i < aFields.Length; i++)
                    aFields[i].SetValue(oNow, aKept[i]);
            };
        }

        /// <summary>Stops the status loop of the last tray made (a static of SysTrayApp; the program's exit aborts it in SysTrayApp_FormClosing).</summary>
        internal static void StopStatusLoop()
        {
            Thread oLoop = Field<Thread>(typeof(SysTrayApp), "_StatusUpdateThread");
            if (oLoop != null)
                oLoop.Abort();
        }

        /// <summary>The menu as it is built when it opens: "text" of each item, "(off)" when disabled, a submenu's items in brackets.</summary>
        static List<string> OpenMenu(SysTrayApp oTray)
        {
            ContextMenuStrip oMenu = Field<ContextMenuStrip>(oTray, "trayMenu");
            typeof(SysTrayApp).GetMethod("InitMenuEntries", ANY).Invoke(oTray, new object[] { oMenu, new System.ComponentModel.CancelEventArgs() });
            return oMenu.Items.Cast<ToolStripItem>().Select(Describe).ToList();
        }

        static string Describe(ToolStripItem oItem)
        {
            string s = oItem.Text + (oItem.Enabled ? "" : " (off)");
            ToolStripMenuItem oSub = oItem as ToolStripMenuItem;
            if (oSub != null && oSub.DropDownItems.Count > 0)
                s += " [" + string.Join(", ", oSub.DropDownItems.Cast<ToolStripItem>().Select(Describe)) + "]";
            return s;
        }

        static ToolStripItem Item(SysTrayApp oTray, string sText)
        {
            ContextMenuStrip oMenu = Field<ContextMenuStrip>(oTray, "trayMenu");
            foreach (ToolStripItem oItem in oMenu.Items)
            {
                if (oItem.Text == sText)
                    return oItem;
                ToolStripMenuItem oSub = oItem as ToolStripMenuItem;
                if (oSub != null)
                    foreach (ToolStripItem oSubItem in oSub.DropDownItems)
                        if (oSubItem.Text == sText)
                            return oSubItem;
            }
            throw new ArgumentException("no menu item " + sText);
        }

        static string S(string sId)
        {
            return GHelper.GetResourceString(sId);
        }

        /// <summary>What the dashboard shows (MainSmall's page and mode are private to it).</summary>
        static string PageOf(MainSmall oForm)
        {
            return Field<object>(oForm, "_CurrentPage") + " " + oForm.GetMode();
        }

        [Fact]
        public void The_menu_offers_the_backup_jobs_once_set_up_and_counts_the_pending_files()
        {
            WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.EnableAppExit = true;
                oSettings._OnlineSettings.TotalSpaceUser = 0;
                oSettings._OnlineSettings.TotalSpaceAccount = 0;
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                DalvoniaGUI._lastBackupStatus.PendingFilesCount = 3;
                string[] aTail = { "", S("IDS_SYSTRAY_TOOLS") + " [" + S("TRAY_MENU_SYNC") + ", " + S("IDS_TRAY_CHECK_UPDATE") + "]", "", S("ABOUT_TITLE"), S("TRAY_MANU_HELP"), S("TRAY_MENU_EXIT") };

                // The engine is not started (stopped, not backing up): run now is offered.
                Assert.Equal(new[] { S("TRAY_MENU_OPEN_DALVONIA"), S("TRAY_MENU_LAUNCH_WEBSITE"), "", string.Format(S("IDS_TRAY_PENDING_COUNT"), 3), S("IDS_TRAY_BUYSPACE"),
                    "", S("TRAY_MENU_RUNNOW"), S("TRAY_MENU_STOP_BACKUP"), S("TRAY_MENU_TURBO_MODE"), S("TRAY_MENU_SEARCH"), S("TRAY_MENU_RESTORE") }.Concat(aTail), OpenMenu(oTray));
                Assert.True(Item(oTray, S("TRAY_MENU_OPEN_DALVONIA")).Font.Bold);
                DalvoniaGUI._lastBackupStatus.PendingFilesCount = 0;
                Assert.Contains(string.Format(S("IDS_TRAY_PENDING_COUNT"), 0) + " (off)", OpenMenu(oTray));

                // Before the set-up ends: the backup items are there but off, and no count.
                oSettings.SetState(Settings.ActivationState.InitState);
                Assert.Equal(new[] { S("TRAY_MENU_OPEN_DALVONIA"), S("TRAY_MENU_LAUNCH_WEBSITE"), "", S("IDS_TRAY_PENDING_NA") + " (off)",
                    "", S("TRAY_MENU_RUNNOW") + " (off)", S("TRAY_MENU_STOP_BACKUP") + " (off)", S("TRAY_MENU_TURBO_MODE") + " (off)", S("TRAY_MENU_SEARCH"), S("TRAY_MENU_RESTORE") }.Concat(aTail), OpenMenu(oTray));
            });
        }

        [Fact]
        public void Left_click_on_the_icon_opens_the_menu_once_the_double_click_time_is_over()
        {
            WithTray(oTray =>
            {
                ContextMenuStrip oMenu = Field<ContextMenuStrip>(oTray, "trayMenu");
                NotifyIcon oIcon = Field<NotifyIcon>(oTray, "trayIcon");
                // A double click before (it opens the dashboard) does not keep later clicks from the menu.
                typeof(NotifyIcon).GetMethod("OnDoubleClick", ANY).Invoke(oIcon, new object[] { EventArgs.Empty });
                JobTests.PumpUntil(() => false, 1 + SystemInformation.DoubleClickTime / 1000);
                // The button's release on the icon as mono's NotifyIcon takes it from its window.
                typeof(NotifyIcon).GetMethod("OnMouseUp", ANY).Invoke(oIcon, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Assert.True(JobTests.PumpUntil(() => oMenu.Visible));
                oMenu.Close();
            });
        }

        [Fact]
        public void Turbo_from_the_menu_switches_the_engine_and_the_item_then_offers_smart_mode()
        {
            WithTray(oTray =>
            {
                Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                DalvoniaGUI.oBackupManager.SetBackupMode(eunmCPUMode.SmartMode);
                OpenMenu(oTray);
                Item(oTray, S("TRAY_MENU_TURBO_MODE")).PerformClick();
                Assert.Equal(eunmCPUMode.HighCPUMode, DalvoniaGUI.oBackupManager.vGetCurrentCPUMode());

                OpenMenu(oTray);
                Item(oTray, S("TRAY_MENU_SMART_MODE")).PerformClick();
                Assert.Equal(eunmCPUMode.SmartMode, DalvoniaGUI.oBackupManager.vGetCurrentCPUMode());
                Assert.Contains(S("TRAY_MENU_TURBO_MODE"), OpenMenu(oTray));
            });
        }

        [Fact]
        public void Pending_files_item_opens_the_list_of_the_engine_queue()
        {
            WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                string sQueue = System.IO.Path.Combine(oSettings._DalvoniaPaths.JobFolder, "PendingFiles.xml");
                System.IO.File.WriteAllText(sQueue, "<PendingFiles><File path=\"/home/a.doc\"/><File path=\"/home/b.xls\"/></PendingFiles>");
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                DalvoniaGUI._lastBackupStatus.PendingFilesCount = 2;
                OpenMenu(oTray);
                List<string> lstShown = new List<string>();
                try
                {
                    // The list is modal: it is read and closed while the click waits.
                    DashboardTests.WithDialogs(oDialog =>
                    {
                        lstShown.Add(oDialog.GetType().Name + ": " + Field<Label>(oDialog, "lblCount").Text + ": "
                            + string.Join(", ", Field<ListView>(oDialog, "lvFiles").Items.Cast<ListViewItem>().Select(o => o.Text)) + ": " + Field<LinkLabel>(oDialog, "lnkRefresh").Text);
                        oDialog.Close();
                    }, () => Item(oTray, string.Format(S("IDS_TRAY_PENDING_COUNT"), 2)).PerformClick(), oTray);
                }
                finally
                {
                    System.IO.File.Delete(sQueue);
                }
                Assert.Equal(new[] { "PendingFiles: " + string.Format(GHelper.GetResourceString("IDS_TRAY_PENDING_COUNT", true), 2) + ": /home/a.doc, /home/b.xls: Refresh" }, lstShown);
            });
        }

        [Fact]
        public void Open_from_the_menu_shows_the_dashboard_on_the_page_of_the_state_and_again_brings_the_same_one()
        {
            WithTray(oTray =>
            {
                Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                OpenMenu(oTray);
                Item(oTray, S("TRAY_MENU_OPEN_DALVONIA")).PerformClick();
                Assert.True(JobTests.PumpUntil(() => Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI") != null && Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI").Visible));
                MainSmall oDashboard = Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI");
                Assert.Equal("PanelDashboard ModeDashboard", PageOf(oDashboard));

                // The icon's double click: the same window, still shown.
                typeof(SysTrayApp).GetMethod("OnOpenDashboard", ANY).Invoke(oTray, new object[] { oTray, EventArgs.Empty });
                Application.DoEvents();
                Assert.Same(oDashboard, Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI"));
                Assert.True(oDashboard.Visible);
            });
        }

        [Fact]
        public void Tools_sync_applies_the_account_flags_and_details_shows_its_balloon_from_the_UI_thread_and_check_for_update_says_up_to_date()
        {
            JobTests.KeepingActivation(() => WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                ActivationManager oManager = new ActivationManager();
                oManager.Signup(new Dictionary<string, string> { { "Email", "tray" + Guid.NewGuid().ToString("N") + "@example.org" }, { "Password", "pw1" }, { "Name", "User" } });
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                oSettings._Configurations.updateLevel = Configurations.UpdateLevel.URGENT;
                oSettings._OnlineSettings.TotalSpaceUser = 0;
                oSettings._OnlineSettings.TotalSpaceAccount = 0;
                OpenMenu(oTray);

                Item(oTray, S("TRAY_MENU_SYNC")).PerformClick();
                // The balloon says it is done, shown from the UI thread (mono draws and closes it there); the flags
                // (no update) and the details (5 GB) are applied.
                Form oBalloon = null;
                Assert.True(JobTests.PumpUntil(() => (oBalloon = OpenForm(S("IDS_SYNC_SUCCESS"))) != null));
                Assert.False(oBalloon.InvokeRequired);
                Assert.Equal(Configurations.UpdateLevel.NONE, oSettings._Configurations.updateLevel);
                Assert.Contains(string.Format(S("IDS_TRAY_MENU_USED_SPACE"), GHelper.SizeFormat(0), GHelper.SizeFormat(5UL << 30)) + " (off)", OpenMenu(oTray));

                Assert.True(JobTests.PumpUntil(() => !Field<Thread>(typeof(DalvoniaGUI), "_threadGetFlags").IsAlive));
                Item(oTray, S("IDS_TRAY_CHECK_UPDATE")).PerformClick();
                Form oMessage = null;
                Assert.True(JobTests.PumpUntil(() => (oMessage = OpenForm(S("IDS_MSG_DALVONIA_UPTODATE"))) != null));
                oMessage.BeginInvoke((MethodInvoker)oMessage.Close);
                Assert.True(JobTests.PumpUntil(() => OpenForm(S("IDS_MSG_DALVONIA_UPTODATE")) == null && !Field<Thread>(typeof(DalvoniaGUI), "_threadGetFlags").IsAlive));
            }));
        }

        [Fact]
        public void Restore_from_the_menu_starts_the_restore_program_beside_the_client_with_Show()
        {
            WithTray(oTray =>
            {
                Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                OpenMenu(oTray);
                Item(oTray, S("TRAY_MENU_RESTORE")).PerformClick();
                // The program (the stand-in here) runs under mono: found by its command line.
                string sCommand = System.IO.Path.Combine(Settings.GetInstance()._DalvoniaPaths.RootDirectory, "QuavaNix.exe") + "\0-Show\0";
                Process oRestore = null;
                Assert.True(JobTests.PumpUntil(() => (oRestore = Process.GetProcesses().FirstOrDefault(o => CommandLine(o.Id).EndsWith(sCommand))) != null));
                oRestore.Kill();
            });
        }

        static string CommandLine(int nPid)
        {
            try
            {
                return System.IO.File.ReadAllText("/proc/" + nPid + "/cmdline");
            }
            catch (System.IO.IOException)
            {
                return string.Empty;
            }
        }

        /// <summary>The open window saying sText (a message box's text, else the window's).</summary>
        static Form OpenForm(string sText)
        {
            foreach (Form oForm in JobTests.OpenForms())
            {
                FieldInfo oText = oForm.GetType().GetField("msgbox_text", ANY);
                if ((oText != null ? (string)oText.GetValue(oForm) : oForm.Text) == sText && oForm.Visible)
                    return oForm;
            }
            return null;
        }

        [Fact]
        public void About_opens_once_and_a_second_click_brings_the_same_window_back()
        {
            WithTray(oTray =>
            {
                OpenMenu(oTray);
                Item(oTray, S("ABOUT_TITLE")).PerformClick();
                About oAbout = Field<About>(oTray, "_AboutForm");
                Assert.True(oAbout.Visible);
                oAbout.WindowState = FormWindowState.Minimized;

                Item(oTray, S("ABOUT_TITLE")).PerformClick();
                Assert.Same(oAbout, Field<About>(oTray, "_AboutForm"));
                Assert.Equal(FormWindowState.Normal, oAbout.WindowState);
                Assert.Single(JobTests.OpenForms().OfType<About>());
                oAbout.Close();
            });
        }

        [Fact]
        public void Exit_answered_cancel_keeps_the_program()
        {
            WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.ShowExitMessage = true;
                oSettings._Configurations.EnableAppExit = true;
                DalvoniaGUI.IsForceShutdown = false;
                System.IO.File.Delete(Settings.GetExitConfigPath());
                OpenMenu(oTray);
                List<string> lstAsked = new List<string>();
                DashboardTests.WithDialogs(oDialog =>
                {
                    lstAsked.Add(oDialog.GetType().Name);
                    Field<Button>(oDialog, "btnCancel").PerformClick();
                }, () => Item(oTray, S("TRAY_MENU_EXIT")).PerformClick(), oTray);

                Assert.Equal(new[] { "ExitNotification" }, lstAsked);
                Assert.False(DalvoniaGUI.KillApp);
                Assert.False(System.IO.File.Exists(Settings.GetExitConfigPath()));
                Assert.False(oTray.IsDisposed);
            });
        }

        [Fact]
        public void Trial_timer_of_the_status_loop_shows_the_trial_toast_with_the_days_left()
        {
            WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._OnlineSettings.IsTrial = true;
                oSettings._OnlineSettings.registrationEndDate = DateTime.UtcNow.AddDays(5).AddHours(2);
                oSettings._Configurations.LastTrialExpiredPopupShown = DateTime.UtcNow.AddDays(-4);
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                // The status loop makes the 15-minute timer for a trial.
                Assert.True(JobTests.PumpUntil(() => Field<System.Timers.Timer>(typeof(SysTrayApp), "_CheckTrialExpired") != null, 5));
                Assert.Equal(15 * 60 * 1000, Field<System.Timers.Timer>(typeof(SysTrayApp), "_CheckTrialExpired").Interval);

                // Its tick, on a pool thread as the timer's.
                ThreadPool.QueueUserWorkItem(o => typeof(SysTrayApp).GetMethod("OnTrialExpiredTimeElapsed", ANY).Invoke(oTray, new object[] { null, null }));
                Assert.True(JobTests.PumpUntil(() => Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI") != null && Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI").Visible));
                DalvoniaToast oToast = Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI");
                Assert.Equal(DalvoniaToast.Modes.TrialExpired, oToast.GetCurrentMode());
                Assert.Equal(string.Format(GHelper.GetResourceString("IDS_TRIAL_WILL_EXPIRE", true), 5), oToast.Controls.Find("lblInfo", true)[0].Text);
                Assert.True((DateTime.UtcNow - oSettings._Configurations.LastTrialExpiredPopupShown).TotalMinutes < 1);
            });
        }

        [Fact]
        public void A_backup_pass_animates_the_icon_and_ends_on_the_protected_icon_each_change_made_on_the_UI_thread()
        {
            JobTests.WithEngine((oTray, sDocs, sStore) =>
            {
                Settings oSettings = Settings.GetInstance();
                Settings.ActivationState eState = oSettings._State;
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                Settings oKeptSettings = Field<Settings>(typeof(DalvoniaGUI), "_settingsObj");
                SetField(typeof(DalvoniaGUI), "_settingsObj", oSettings);
                // The animation timer is made once per program (a static): anew for this tray.
                SetField(typeof(SysTrayApp), "_AnimationTimer", null);
                IntPtr hWnd = oTray.Handle;
                oTray.InitTrayIcon();
                NotifyIcon oIcon = Field<NotifyIcon>(oTray, "trayIcon");
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(sDocs, "big.bin"), new byte[512 * 1024]);
                oSettings._Configurations.IsThrottleEnabledNow = true;
                oSettings._Configurations.ThrottleSpeedBytes = 64 * 1024;
                try
                {
                    oTray.OnRunNow(oTray, EventArgs.Empty);
                    Assert.True(JobTests.PumpUntil(() => Field<System.Timers.Timer>(typeof(SysTrayApp), "_AnimationTimer")?.Enabled == true));
                    // Mono's tray window paints the icon on the UI thread and a new icon disposes the image
                    // it paints: while that thread is busy, neither the timer nor the status loop changes it.
                    System.Drawing.Icon oShown = oIcon.Icon;
                    Thread.Sleep(500);
                    Assert.Same(oShown, oIcon.Icon);
                    Assert.True(JobTests.PumpUntil(() => oIcon.Icon != oShown));

                    // The pass ends at full speed and the status loop puts the protected icon up.
                    oSettings._Configurations.IsThrottleEnabledNow = false;
                    oShown = oIcon.Icon;
                    Thread.Sleep(3000);
                    Assert.Same(oShown, oIcon.Icon);
                    Assert.True(JobTests.PumpUntil(() => oIcon.Icon == Field<System.Drawing.Icon>(oTray, "_SuccessIcon")));
                }
                finally
                {
                    oSettings._Configurations.IsThrottleEnabledNow = false;
                    oSettings._Configurations.ThrottleSpeedBytes = 0;
                    oSettings.SetState(eState);
                    SetField(typeof(DalvoniaGUI), "_settingsObj", oKeptSettings);
                    StopStatusLoop();
                    oTray.Dispose();
                }
            });
        }

        [Fact]
        public void Not_configured_toast_opens_the_dashboard_from_its_link_and_closes()
        {
            JobTests.KeepingActivation(() => WithTray(oTray =>
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.ShowNoConfigToast = true;
                oSettings.SetState(Settings.ActivationState.FullyActivated);
                System.IO.File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
                DalvoniaGUI.OpenToastNotification(DalvoniaToast.Modes.BackupConfig, null);
                DalvoniaToast oToast = Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI");
                Assert.True(oToast.Visible);
                LinkLabel lnkConfigure = (LinkLabel)oToast.Controls.Find("lnkMain", true)[0];
                Assert.EndsWith(GHelper.GetResourceString("IDS_CLICK_TO_CONFIGURE", true), lnkConfigure.Text);

                typeof(LinkLabel).GetMethod("OnLinkClicked", ANY).Invoke(lnkConfigure, new object[] { new LinkLabelLinkClickedEventArgs(lnkConfigure.Links[0]) });
                Assert.True(JobTests.PumpUntil(() => Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI") != null && Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI").Visible));
                Assert.True(JobTests.PumpUntil(() => !oToast.Visible));
                // No activation answer it knows: the page the state gives.
                Assert.Equal("PanelDashboard ModeDashboard", PageOf(Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI")));
                Assert.True(oSettings._Configurations.ShowNoConfigToast);
            }));
        }

        [Fact]
        public void Test_dialog_item_of_the_test_menu_shows_the_quota_toast_when_its_delay_ends()
        {
            WithTray(oTray =>
            {
                Settings.GetInstance()._OnlineSettings.IsAdmin = true;
                Assert.Contains("Test Dialog", OpenMenu(oTray));
                Item(oTray, "Test Dialog").PerformClick();
                System.Timers.Timer oDelay = Field<System.Timers.Timer>(typeof(DalvoniaGUI), "_DelayNotificationTimer");
                Assert.Equal(15000, oDelay.Interval);
                Assert.Null(Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI"));

                // The delay ends (on a pool thread, as the timer's).
                ThreadPool.QueueUserWorkItem(o => typeof(DalvoniaGUI).GetMethod("_DelayNotificationTimer_Elapsed", ANY).Invoke(null, new object[] { oDelay, null }));
                Assert.True(JobTests.PumpUntil(() => Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI") != null && Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI").Visible));
                DalvoniaToast oToast = Field<DalvoniaToast>(typeof(DalvoniaGUI), "_ToastUI");
                Assert.Equal(DalvoniaToast.Modes.ColdQuotaExceeded, oToast.GetCurrentMode());
                Assert.Equal(GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true), oToast.Controls.Find("lblInfo", true)[0].Text);
            }, true);
        }

        [Fact]
        public void A_policy_put_beside_the_account_is_applied_its_timed_throttling_on_inside_a_window_across_midnight_and_the_settings_tile_shows_the_policy_notice_also_when_given_again_after_a_removal()
        {
            Settings.DalvoniaPaths p = CoreTestData.Use()._DalvoniaPaths;
            string[] aWritten = { p.PolicyXMLPath, p.DataXMLPath, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(p.DataXMLPath), "ColdData.xml") };
            byte[][] aKept = aWritten.Select(s => System.IO.File.Exists(s) ? System.IO.File.ReadAllBytes(s) : null).ToArray();
            try
            {
                JobTests.KeepingActivation(() => WithTray(oTray =>
                {
                    string sEmail = "policy" + Guid.NewGuid().ToString("N") + "@example.org";
                    new ActivationManager().Signup(new Dictionary<string, string> { { "Email", sEmail }, { "Password", "pw1" }, { "Name", "User" } });
                    Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                    // The computer's own selection is saved before an administrator puts the policy beside the account.
                    new Policy().ApplyDataonPolicy(null, null, false, null, DalvoniaDataManager.DalvoniaData.None, null);
                    string sPolicy = System.IO.Path.ChangeExtension(OnlineTests.AccountFile(sEmail), ".policy.xml");
                    // A timed window from two hours on, across midnight, to one hour on: the time now is inside it at any hour.
                    int nNow = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                    System.IO.File.WriteAllText(sPolicy, "<Policy ID=\"7\"><Settings><ThrottleEnabled>1</ThrottleEnabled>" +
                        "<EnableTimedThrottling>1</EnableTimedThrottling><ThrottleSpeedBytes>65536</ThrottleSpeedBytes><ThrottleStartTime>" + (nNow + 120) % 1440 +
                        "</ThrottleStartTime><ThrottleEndTime>" + (nNow + 60) % 1440 + "</ThrottleEndTime></Settings></Policy>");

                    typeof(DalvoniaGUI).GetMethod("GetPolicy", ANY).Invoke(null, null);
                    DalvoniaGUI.oBackupManager.vAbortbackup(true);

                    Assert.True(Settings.GetInstance()._Configurations.ThrottleEnabled);
                    Assert.True(Settings.CreateNewInstance()._Configurations.IsThrottleEnabledNow);
                    Assert.Equal(65536, Settings.GetInstance()._Configurations.ThrottleSpeedBytes);

                    // Taken away (the details say PolicyID 0; the removed notice, a WX dialog from the XRC Main loads, is closed), then given again with another speed.
                    string sResDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res");
                    WX.Xml.XmlResource.Get().Load(System.IO.Path.Combine(sResDir, "Dalvonia.xrc"));
                    Themer.Get().Load(System.IO.Path.Combine(sResDir, "Theme.xrc"));
                    System.IO.File.Delete(sPolicy);
                    DalvoniaGUI.GetUserMachinesInfo();
                    Form oRemoved = null;
                    Assert.True(JobTests.PumpUntil(() => (oRemoved = JobTests.OpenForms().FirstOrDefault(o => o.Visible && o.Controls.Find("pnlPolicyRemoved", true).Any(c => c.Visible))) != null));
                    oRemoved.BeginInvoke((MethodInvoker)oRemoved.Close);
                    System.IO.File.WriteAllText(sPolicy, "<Policy ID=\"8\"><Settings><ThrottleEnabled>1</ThrottleEnabled>" +
                        "<EnableTimedThrottling>0</EnableTimedThrottling><ThrottleSpeedBytes>32768</ThrottleSpeedBytes><ThrottleStartTime>0</ThrottleStartTime><ThrottleEndTime>0</ThrottleEndTime></Settings></Policy>");
                    typeof(DalvoniaGUI).GetMethod("GetPolicy", ANY).Invoke(null, null);
                    DalvoniaGUI.oBackupManager.vAbortbackup(true);
                    Assert.Equal(32768, Settings.CreateNewInstance()._Configurations.ThrottleSpeedBytes);
                    oTray.OpenDashExt(MainSmall.ViewModes.ModeDashboard);
                    MainSmall oDashboard = Field<MainSmall>(typeof(DalvoniaGUI), "_MainUI");
                    List<Form> lstOpened = new List<Form>();
                    DashboardTests.WithDialogs(oDialog =>
                    {
                        lstOpened.Add(oDialog);
                        oDialog.Close();
                    }, () => typeof(MainSmall).GetMethod("pnlSettingsButton_MouseClick", ANY).Invoke(oDashboard, new object[] { null, null }), oDashboard);
                    Assert.IsType<PolicyChangeNotification>(Assert.Single(lstOpened));
                }));
            }
            finally
            {
                for (int i = 0; i < aWritten.Length; i++)
                {
                    if (aKept[i] == null)
                        System.IO.File.Delete(aWritten[i]);
                    else
                        System.IO.File.WriteAllBytes(aWritten[i], aKept[i]);
                }
            }
        }
    }
}
