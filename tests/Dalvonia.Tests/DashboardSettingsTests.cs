using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using Dalvonia.Forms;
using Xunit;
using static Dalvonia.Tests.FormsTests;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The dashboard's settings and status jobs as DalvoniaGUI.OpenDashBoard joins them: the window
    /// opened in a mode and shown, its buttons pressed, the message boxes answered from a timer,
    /// and what was saved read back by a new Settings instance.
    /// </summary>
    public class DashboardSettingsTests
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The dashboard as DalvoniaGUI.OpenDashBoard makes and shows it in the mode.</summary>
        static MainSmall OpenDashboard(MainSmall.ViewModes eMode)
        {
            CoreTestData.Use();
            if (DalvoniaGUI.oBackupManager == null)
                DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            MainSmall oForm = new MainSmall { TrueClose = true, IsDead = false };
            oForm.InitForm();
            oForm.SetMode(eMode);
            oForm.Show();
            Application.DoEvents();
            return oForm;
        }

        /// <summary>The page the dashboard shows (MainSmall.Pages is private to it).</summary>
        static string PageOf(MainSmall oForm)
        {
            return Get<object>(oForm, "_CurrentPage").ToString();
        }

        /// <summary>
        /// Runs the action while a timer answers every message box that opens with Yes or OK (No for
        /// the text sNoTo), and pumps until bDone holds for the messages shown; gives them.
        /// </summary>
        static List<string> Answering(Form oForm, Action oAction, Func<List<string>, bool> bDone, string sNoTo = null)
        {
            List<string> lstShown = new List<string>();
            DashboardTests.WithDialogs(oDialog =>
            {
                // Mono's message box keeps its text in a field of its own.
                FieldInfo oText = oDialog.GetType().GetField("msgbox_text", ANY);
                if (oText == null)
                    return;
                lstShown.Add((string)oText.GetValue(oDialog));
                string sAnswer = (string)oText.GetValue(oDialog) == sNoTo ? "No" : "Yes";
                foreach (Control oControl in oDialog.Controls)
                {
                    string sText = oControl.Text.Replace("&", "");
                    if (oControl is Button && (sText == sAnswer || sText == "OK"))
                        ((Button)oControl).PerformClick();
                }
            }, () =>
            {
                oAction();
                DashboardTests.PumpUntil(() => bDone(lstShown));
            }, oForm);
            return lstShown;
        }

        /// <summary>The Value of a settings list item (TimeItem, BackupIntervalItem).</summary>
        static int ValueOf(object oItem)
        {
            return (int)oItem.GetType().GetProperty("Value", ANY).GetValue(oItem);
        }

        static void Select(ComboBox oBox, int nValue)
        {
            foreach (object oItem in oBox.Items)
            {
                if (ValueOf(oItem) == nValue)
                    oBox.SelectedItem = oItem;
            }
        }

        /// <summary>Runs the action on the shared settings and puts their config (memory and file) back afterwards.</summary>
        static void KeepingConfig(Action<Settings> oAction)
        {
            Settings oSettings = CoreTestData.Use();
            oSettings.SaveConfig();
            byte[] aKept = File.ReadAllBytes(oSettings._DalvoniaPaths.ConfigPath);
            try
            {
                oAction(oSettings);
            }
            finally
            {
                File.WriteAllBytes(oSettings._DalvoniaPaths.ConfigPath, aKept);
                oSettings.LoadConfigXML();
            }
        }

        [Fact]
        public void Settings_save_writes_the_pages_values_and_markers_and_an_empty_throttle_window_is_refused()
        {
            bool bRunKept = Policy.IsRunDalvoniaOnStartup();
            try
            {
                SavingSettings();
            }
            finally
            {
                if (bRunKept)
                    Policy.WriteRunCommandInRegistry(true);
                else
                    Policy.RemoveRunCommandFromRegistry();
                Policy.SetShellExtensionClass("{9DB6687B-FDB2-4284-AF2A-4562D4EB371D}", false);
            }
        }

        /// <summary>The settings page refused, left, opened again and saved, with the program set to run on startup.</summary>
        static void SavingSettings()
        {
            KeepingConfig(oSettings =>
            {
                oSettings._Configurations.EnableBackupInterval = true;
                oSettings._Configurations.ThrottleEnabled = false;
                oSettings._Configurations.ShowHiddenFiles = false;
                // A new user's connection types: the page's save needs one ticked.
                oSettings._Configurations.AllowedConnectionsTypes = new Configurations().AllowedConnectionsTypes;
                // The battery box is hidden here (no battery): Save keeps the saved value.
                oSettings._Configurations.AllowBatteryMode = true;
                // Throttled now the other way than the 10 PM to 2 AM window saved below gives (inside it after 10 PM and before 2 AM).
                int nNow = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                bool bInWindow = nNow > 22 * 60 || nNow < 2 * 60;
                oSettings._Configurations.IsThrottleEnabledNow = !bInWindow;
                Policy.WriteRunCommandInRegistry(true);
                using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeSettings))
                {
                    Assert.Equal("PanelSettings", PageOf(oForm));
                    Click(oForm, "btnSettingsSchedule");
                    // Throttling on a schedule that ends when it starts.
                    Get<CheckBox>(oForm, "ckbSettingsEnableThrottling").Checked = true;
                    Get<CheckBox>(oForm, "ckbSettingsEnableThrottlingSchedule").Checked = true;
                    List<string> lstShown = Answering(oForm, () => Click(oForm, "btnSettingsSave"), l => l.Count == 2);

                    Assert.Contains(GHelper.GetResourceString("IDS_THROTTLE_TIME_CONFLICT", true), lstShown);
                    Assert.Equal("SettingsPerformance", Get<object>(oForm, "WhichBtnClicked").ToString());
                    Assert.Equal("PanelSettings", PageOf(oForm));
                    Assert.False(Settings.CreateNewInstance()._Configurations.ThrottleEnabled);

                    // Back slides to the dashboard; coming back shows the saved values again.
                    Click(oForm, "btnSettingsBack");
                    Assert.True(DashboardTests.PumpUntil(() => PageOf(oForm) == "PanelDashboard" && Get<Panel>(oForm, "pnlDashboard").Left == 0));
                    oForm.UpdateMode(MainSmall.ViewModes.ModeSettings);
                    CheckBox ckbThrottling = Get<CheckBox>(oForm, "ckbSettingsEnableThrottling");
                    Assert.True(DashboardTests.PumpUntil(() => Get<Panel>(oForm, "pnlSettings").Left == 0 && !ckbThrottling.Checked));
                    ckbThrottling.Checked = true;
                    Get<CheckBox>(oForm, "ckbSettingsEnableThrottlingSchedule").Checked = true;

                    // From 10 PM to 2 AM, backups on the second interval, hidden files shown, not run on startup.
                    Select(Get<ComboBox>(oForm, "ddlThrottlingStartHour"), 10);
                    Select(Get<ComboBox>(oForm, "ddlThrottlingStartAMPM"), 1);
                    Select(Get<ComboBox>(oForm, "ddlThrottlingEndHour"), 2);
                    ComboBox ddlInterval = Get<ComboBox>(oForm, "ddlBackupInterval");
                    ddlInterval.SelectedIndex = 1;
                    int nInterval = ValueOf(ddlInterval.SelectedItem);
                    Get<CheckBox>(oForm, "ckbShowHiddenFiles").Checked = true;
                    Assert.True(Get<CheckBox>(oForm, "ckbRunOnStartup").Checked);
                    Get<CheckBox>(oForm, "ckbRunOnStartup").Checked = false;
                    Get<CheckBox>(oForm, "ckbShowMarkers").Checked = true;
                    Get<CheckBox>(oForm, "ckbShowContext").Checked = false;
                    // Saved, it slides back to the dashboard; the page is opened again once there.
                    Answering(oForm, () => Click(oForm, "btnSettingsSave"), l => PageOf(oForm) == "PanelDashboard" && Get<Panel>(oForm, "pnlDashboard").Left == 0);

                    Assert.Equal("PanelDashboard", PageOf(oForm));
                    Configurations oSaved = Settings.CreateNewInstance()._Configurations;
                    Assert.True(oSaved.ThrottleEnabled && oSaved.EnableTimedThrottling);
                    Assert.Equal(22 * 60, oSaved.ThrottleStartTime);
                    Assert.Equal(2 * 60, oSaved.ThrottleEndTime);
                    Assert.Equal(nInterval, oSaved.BackupInterval);
                    Assert.True(oSaved.ShowHiddenFiles);
                    Assert.False(Policy.IsRunDalvoniaOnStartup());
                    Assert.True(oSaved.AllowBatteryMode);
                    Assert.Equal(bInWindow, oSaved.IsThrottleEnabledNow);

                    // The page opened again reads the markers box ticked and the context menu box not.
                    oForm.UpdateMode(MainSmall.ViewModes.ModeSettings);
                    Assert.True(DashboardTests.PumpUntil(() => Get<Panel>(oForm, "pnlSettings").Left == 0 && Get<CheckBox>(oForm, "ckbShowMarkers").Checked));
                    Assert.False(Get<CheckBox>(oForm, "ckbShowContext").Checked);
                }
            });
        }

        [Fact]
        public void Preferences_from_the_settings_page_save_log_hidden_files_and_a_new_passcode()
        {
            KeepingConfig(oSettings =>
            {
                oSettings._Configurations.EnableLog = false;
                oSettings._Configurations.AllowHiddenFiles = false;
                oSettings._Configurations.EnablePassCode = false;
                oSettings._Configurations.PassCode = string.Empty;
                try
                {
                    using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeSettings))
                    {
                        bool bSaved = false;
                        DashboardTests.WithDialogs(oDialog =>
                        {
                            if (oDialog is Dalvonia.Forms.PIN)
                            {
                                // A new passcode, typed twice.
                                Get<TextBox>(oDialog, "txtPassCode").Text = "2468";
                                Get<TextBox>(oDialog, "txtConfirm").Text = "2468";
                                Click(oDialog, "btnOK");
                                return;
                            }
                            Preferences oPreferences = (Preferences)oDialog;
                            Get<CheckBox>(oPreferences, "ckbPreferencesEnableLog").Checked = true;
                            Get<CheckBox>(oPreferences, "ckbPreferencesAllowHidden").Checked = true;
                            // The passcode button (shown on Intelli builds) opens the PIN dialog; run from
                            // the dialog's own loop, so the timer can answer the PIN dialog.
                            oPreferences.BeginInvoke((MethodInvoker)delegate
                            {
                                typeof(Preferences).GetMethod("btnEnablePassCode_Click", ANY).Invoke(oPreferences, new object[] { null, EventArgs.Empty });
                                Click(oPreferences, "btnSave");
                                bSaved = !oPreferences.Visible;
                            });
                        }, () => Click(oForm, "btnPreferences"), oForm);

                        Assert.True(bSaved);
                    }
                    Configurations oSaved = Settings.CreateNewInstance()._Configurations;
                    Assert.True(oSaved.EnableLog);
                    Assert.True(oSaved.AllowHiddenFiles);
                    Assert.True(oSaved.EnablePassCode);
                    Assert.Equal("2468", oSaved.PassCode);
                }
                finally
                {
                    Policy.RemovePassCodeEntry();
                }
            });
        }

        [Fact]
        public void The_status_page_shows_the_pass_the_copy_in_progress_and_the_skipped_files()
        {
            JobTests.WithEngine((oTray, sDocs, sStore) =>
            {
                Settings oSettings = CoreTestData.Use();
                Settings.ActivationState eState = oSettings._State;
                // As the wizard's end leaves it.
                oSettings._State = Settings.ActivationState.FullyActivated;
                try
                {
                    using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeDashboard))
                    {
                        // The first pass backed up the one file: the page counts it and says it is protected.
                        string sOneFile = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 1);
                        Label lblTotal = Get<Label>(oForm, "lblTotalBackecUp");
                        LinkLabel lblStatus = Get<LinkLabel>(oForm, "lblStatus");
                        Assert.True(DashboardTests.PumpUntil(() => lblTotal.Text.StartsWith(sOneFile) && lblStatus.Text == GHelper.GetResourceString("STATUS_PROTECTED")));

                        // Run now backs up a new file (slowed by the throttle, the page shows it uploaded with
                        // its speed, and the CPU mode switch); a file whose copy the store cannot take is skipped.
                        string sNew = Path.Combine(sDocs, "notes.txt");
                        File.WriteAllBytes(sNew, new byte[640 * 1024]);
                        string sBad = Path.Combine(sDocs, "bad.txt");
                        File.WriteAllText(sBad, "bad");
                        Directory.CreateDirectory(DalvoniaBackupManager.StorePath(sStore, sBad));
                        oSettings._Configurations.IsThrottleEnabledNow = true;
                        oSettings._Configurations.ThrottleSpeedBytes = 64 * 1024;
                        typeof(MainSmall).GetMethod("lnkDashBoardRunNow_LinkClicked", ANY).Invoke(oForm, new object[] { null, null });
                        Assert.True(DashboardTests.PumpUntil(() => lblStatus.Text.Contains("notes.txt") && Get<LinkLabel>(oForm, "lnkSwitchTurboSmart").Visible));
                        // The file's own speed (the first pass's 4 bytes went at a few bytes a second).
                        Assert.True(DashboardTests.PumpUntil(() => lblStatus.Text.Contains("notes.txt") && Get<Label>(oForm, "lblSpeedValue").Visible && Get<Label>(oForm, "lblSpeedValue").Text.EndsWith("KB/s")));
                        Assert.True(DashboardTests.PumpUntil(() => File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew))));
                        Assert.True(DashboardTests.PumpUntil(() => lblTotal.Text.StartsWith(string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 2))));
                        LinkLabel lnkSkipped = Get<LinkLabel>(oForm, "lnkSkippedFiles");
                        Assert.True(DashboardTests.PumpUntil(() => lnkSkipped.Visible && lnkSkipped.Text == string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 1)));
                        List<string> lstSkipped = new List<string>();
                        DashboardTests.WithDialogs(oDialog =>
                        {
                            foreach (ListViewItem oItem in Get<ListView>(oDialog, "lvFiles").Items)
                                lstSkipped.Add(oItem.Text);
                            oDialog.Close();
                        }, () => typeof(MainSmall).GetMethod("lnkSkippedFiles_LinkClicked", ANY).Invoke(oForm, new object[] { null, null }), oForm);
                        Assert.Equal(new[] { sBad }, lstSkipped);

                        // After the pass, with nothing left to back up, the line offers the switch too.
                        Assert.True(DashboardTests.PumpUntil(() => DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Sleeping && Get<LinkLabel>(oForm, "lnkSwitchTurboSmart").Visible));
                    }
                }
                finally
                {
                    oSettings._State = eState;
                    oSettings._Configurations.IsThrottleEnabledNow = false;
                }
            });
        }

        [Fact]
        public void Hybrid_backup_saved_with_a_location_writes_the_hybrid_fields_and_needs_the_location()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "dalvonia-hybrid-" + Guid.NewGuid().ToString("N"));
            string sOther = sFolder + "-other";
            KeepingConfig(oSettings =>
            {
                oSettings._Configurations.EnbaleHybridBackup = false;
                oSettings._Configurations.HybridBackupFolder = string.Empty;
                oSettings._Configurations.EnabledHybridPasswordProtection = false;
                oSettings._Configurations.AllowedConnectionsTypes = 7;
                using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeSettings))
                {
                    Click(oForm, "btnSettingsHybrid");
                    Get<CheckBox>(oForm, "ckbEnableHybridBackup").Checked = true;
                    Get<CheckBox>(oForm, "ckbHybridLimitSize").Checked = false;
                    Get<TextBox>(oForm, "txtHybridLocation").Text = string.Empty;
                    Click(oForm, "btnSettingsSchedule");
                    List<string> lstShown = Answering(oForm, () => Click(oForm, "btnSettingsSave"), l => l.Count == 2);

                    Assert.Contains(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED"), lstShown);
                    Assert.Equal("SettingsHybrid", Get<object>(oForm, "WhichBtnClicked").ToString());
                    Assert.False(Settings.CreateNewInstance()._Configurations.EnbaleHybridBackup);

                    Get<TextBox>(oForm, "txtHybridLocation").Text = sFolder;
                    Answering(oForm, () => Click(oForm, "btnSettingsSave"), l => PageOf(oForm) == "PanelDashboard");

                    Assert.Equal("PanelDashboard", PageOf(oForm));
                    Configurations oSaved = Settings.CreateNewInstance()._Configurations;
                    Assert.True(oSaved.EnbaleHybridBackup);
                    Assert.Equal(sFolder, oSaved.HybridBackupFolder);
                    Assert.False(oSaved.LimitHybridBackupSize);
                    Assert.True(Directory.Exists(sFolder));

                    // Another folder that holds a file: kept as it was when the move is declined.
                    Directory.CreateDirectory(sOther);
                    File.WriteAllText(Path.Combine(sOther, "keep.txt"), "keep");
                    oForm.SetMode(MainSmall.ViewModes.ModeSettings);
                    Click(oForm, "btnSettingsHybrid");
                    Get<TextBox>(oForm, "txtHybridLocation").Text = sOther;
                    Answering(oForm, () => Click(oForm, "btnSettingsSave"), l => l.Count == 3, GHelper.GetResourceString("IDS_HYBRID_LOCATION_CHANGE"));

                    Assert.True(File.Exists(Path.Combine(sOther, "keep.txt")));
                    Assert.Equal(sFolder, Settings.CreateNewInstance()._Configurations.HybridBackupFolder);
                }
            });
            Directory.Delete(sFolder, true);
            Directory.Delete(sOther, true);
        }

        [Fact]
        public void The_menu_button_lists_the_tray_actions()
        {
            SysTrayApp oKeptTray = DalvoniaGUI.sysTray;
            DalvoniaGUI.sysTray = new SysTrayApp();
            try
            {
                using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeDashboard))
                {
                    Control btnMenu = Get<Control>(oForm, "btnMenu");
                    typeof(MainSmall).GetMethod("btnMenu_Click", ANY).Invoke(oForm, new object[] { btnMenu, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    Application.DoEvents();
                    ContextMenuStrip oMenu = Get<ContextMenuStrip>(oForm, "dashMenu");
                    List<string> lstItems = new List<string>();
                    foreach (ToolStripItem oItem in oMenu.Items)
                        lstItems.Add(oItem.Text);
                    foreach (string sId in new[] { "TRAY_MENU_LAUNCH_WEBSITE", "TRAY_MENU_RUNNOW", "TRAY_MENU_SEARCH", "TRAY_MENU_RESTORE", "IDS_SYSTRAY_TOOLS", "ABOUT_TITLE", "TRAY_MANU_HELP" })
                        Assert.Contains(GHelper.GetResourceString(sId), lstItems);
                    oMenu.Close();
                }
            }
            finally
            {
                DalvoniaGUI.sysTray = oKeptTray;
            }
        }

        /// <summary>Raises Click on a control the way a mouse click does (the WX stand-in's windows listen to it).</summary>
        static void RaiseClick(Form oDialog, string sName)
        {
            Control oControl = oDialog.Controls.Find(sName, true)[0];
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oControl, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void The_wifi_link_opens_the_safe_list_which_lists_adds_removes_and_saves_the_networks()
        {
            // The XRC resources DalvoniaGUI.Main loads for the WX dialogs.
            string sResDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res");
            Assert.True(WX.Xml.XmlResource.Get().Load(Path.Combine(sResDir, "Dalvonia.xrc")));
            Themer.Get().Load(Path.Combine(sResDir, "Theme.xrc"));
            KeepingConfig(oSettings => JobTests.WithEngine((oTray, sDocs, sStore) =>
            {
                oSettings._Configurations.AllowAllWifi = true;
                oSettings._Configurations.WifiSafelist = "Work;";
                List<string> lstListed = new List<string>();
                bool bAddEnabled = false;
                using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeSettings))
                {
                    Click(oForm, "btnSettingsConnection");
                    DashboardTests.WithDialogs(oDialog =>
                    {
                        if (oDialog is Dalvonia.Forms.Wifi.AddWifi)
                        {
                            Get<RadioButton>(oDialog, "rdbAddManual").Checked = true;
                            Get<TextBox>(oDialog, "txtSSIDs").Text = "Home;Office";
                            Click(oDialog, "btnSave");
                            return;
                        }
                        // Run from the safe list's own loop, so the timer can answer the network dialog.
                        oDialog.BeginInvoke((MethodInvoker)delegate
                        {
                            RaiseClick(oDialog, "rdbAll");
                            RaiseClick(oDialog, "rdbSpecifySSID");
                            bAddEnabled = oDialog.Controls.Find("btnAddWifi", true)[0].Enabled;
                            RaiseClick(oDialog, "btnAddWifi");
                            ListView lvSSIDs = (ListView)oDialog.Controls.Find("dgSSIDs", true)[0];
                            // The network kept from before is removed.
                            foreach (ListViewItem oItem in lvSSIDs.Items)
                            {
                                lstListed.Add(oItem.Text);
                                oItem.Selected = oItem.Text == "Work";
                            }
                            RaiseClick(oDialog, "btnRemove");
                            RaiseClick(oDialog, "btnSave");
                        });
                    }, () => typeof(MainSmall).GetMethod("lnkWifi_LinkClicked", ANY).Invoke(oForm, new object[] { null, null }), oForm);
                }
                Configurations oSaved = Settings.CreateNewInstance()._Configurations;
                Assert.True(bAddEnabled);
                Assert.False(oSaved.AllowAllWifi);
                Assert.Equal(new[] { "Work", "Home", "Office" }, lstListed);
                Assert.Equal("Home;Office;", oSaved.WifiSafelist);
            }));
        }

        [Fact]
        public void A_theme_gives_each_tab_level_its_own_disabled_colours_and_the_buttons_keep_theirs()
        {
            string sTheme = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res", "Theme.xrc");
            string sOwn = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xrc");
            File.WriteAllText(sOwn, File.ReadAllText(sTheme)
                .Replace("\"THEME_TOP_LEVEL_PAGE_TAB_DISABLED\"><fg>#5F5F5F</fg><bg>#A6A6A6", "\"THEME_TOP_LEVEL_PAGE_TAB_DISABLED\"><fg>#5F5F5F</fg><bg>#112233")
                .Replace("\"THEME_SECOND_LEVEL_PAGE_TAB_DISABLED\"><fg>#5F5F5F</fg><bg>#A6A6A6", "\"THEME_SECOND_LEVEL_PAGE_TAB_DISABLED\"><fg>#5F5F5F</fg><bg>#445566"));
            try
            {
                Themer oThemer = Themer.Get();
                Assert.True(oThemer.Load(sOwn));
                Assert.Equal(new WX.Colour(0x11, 0x22, 0x33), oThemer.TopLevelTab.Disabled.BGC);
                Assert.Equal(new WX.Colour(0x44, 0x55, 0x66), oThemer.SecondLevelTab.Disabled.BGC);
                Assert.Equal(new WX.Colour(166, 166, 166), oThemer.MainButton.Disabled.BGC);
                // The dashboard buttons, which the theme file does not hold, get the defaults.
                Assert.NotNull(oThemer.OCRButton.Normal.BGC);
            }
            finally
            {
                Themer.Get().Load(sTheme);
                File.Delete(sOwn);
            }
        }

        [Fact]
        public void Auto_exclude_link_opens_preferences_a_removed_rule_leaves_the_rule_file_and_reset_restores_the_defaults()
        {
            Settings oSettings = CoreTestData.Use();
            string sRule = Path.Combine(Path.GetTempPath(), "dalvonia-scratch-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string sRules = oSettings._DalvoniaPaths.AutoExcludeXMLPath;
            string sKeptRules = File.Exists(sRules) ? File.ReadAllText(sRules) : null;
            // The program's rules and the user's added rule.
            File.WriteAllText(sRules, "<Data><Item path=\"/proc/\" Desc=\"system\" type=\"1\" /></Data>");
            File.WriteAllText(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx, "<Data><Item path=\"" + sRule + "\" Desc=\"scratch\" type=\"1\" /></Data>");
            try
            {
                JobTests.WithEngine((oTray, sDocs, sStore) =>
                {
                    using (MainSmall oForm = OpenDashboard(MainSmall.ViewModes.ModeSmartSelection))
                    {
                        List<string> lstShown = null;
                        string sRulesLeft = null;
                        List<string> lstReset = new List<string>();
                        DashboardTests.WithDialogs(oDialog =>
                        {
                            if (!(oDialog is Preferences))
                                return;
                            oDialog.BeginInvoke((MethodInvoker)delegate
                            {
                                Get<CheckBox>(oDialog, "ckbPreferencesEnableAuto").Checked = true;
                                DataGridView gvRules = Get<DataGridView>(oDialog, "gvAutoExclude");
                                gvRules.ClearSelection();
                                foreach (DataGridViewRow oRow in gvRules.Rows)
                                    oRow.Selected = true;
                                lstShown = Answering(oDialog, () => Click(oDialog, "btnPreferencesRemove"), l => l.Count > 0);
                                sRulesLeft = File.ReadAllText(sRules);
                                // Reset, unasked as the constructor calls it, puts back the rules shipped beside the program.
                                typeof(Preferences).GetMethod("lnkReset_LinkClicked", ANY).Invoke(oDialog, new object[] { null, null });
                                foreach (DataGridViewRow oRow in gvRules.Rows)
                                    lstReset.Add((string)oRow.Cells[0].Value);
                                Click(oDialog, "btnCancel");
                            });
                        }, () => typeof(MainSmall).GetMethod("lnkAutoExclude_LinkClicked", ANY).Invoke(oForm, new object[] { null, null }), oForm);

                        Assert.Equal(new[] { GHelper.GetResourceString("IDS_SURE_REMOVE") }, lstShown);
                        Assert.DoesNotContain("/proc/", sRulesLeft);
                        Assert.Equal(new[] { "*.tmp", "~$*" }, lstReset);
                    }
                });
                Assert.DoesNotContain(sRule, File.ReadAllText(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx));
                Assert.DoesNotContain("/proc/", File.ReadAllText(sRules));
            }
            finally
            {
                File.Delete(oSettings._DalvoniaPaths.AutoExcludeXMLPathEx);
                if (sKeptRules != null)
                    File.WriteAllText(sRules, sKeptRules);
                else
                    File.Delete(sRules);
            }
        }
    }
}
