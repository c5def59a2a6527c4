using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Settings page
        /// <summary>
        /// Fills the settings page's time lists with TimeItem and BackupIntervalItem entries, the
        /// items btnSettingsSave_Click and LoadSettingsPage cast SelectedItem to; the interval and
        /// speed lists are filled by EnablePremiumControls / DisablePremiumSettings (through
        /// CheckAndUpdatePremiumValues), before LoadSettingsPage first reads them. Each combo box
        /// gets its own list, so two boxes never share a position in the BindingContext. The
        /// "12" hour carries value 0, so hour * 60 (+ 720 for PM) gives minutes after midnight.
        /// </summary>
        private void InitSettingsPage()
        {
            BindTimeItems(ddlScheduleStartHour, HourItems());
            BindTimeItems(ddlScheduleEndHour, HourItems());
            BindTimeItems(ddlScheduleStartMin, MinuteItems());
            BindTimeItems(ddlScheduleEndMin, MinuteItems());
            BindTimeItems(ddlScheduleStartAMPM, AMPMItems());
            BindTimeItems(ddlScheduleEndAMPM, AMPMItems());
            BindTimeItems(ddlThrottlingStartHour, HourItems());
            BindTimeItems(ddlThrottlingEndHour, HourItems());
            BindTimeItems(ddlThrottlingStartMin, MinuteItems());
            BindTimeItems(ddlThrottlingEndMin, MinuteItems());
            BindTimeItems(ddlThrottlingStartAMPM, AMPMItems());
            BindTimeItems(ddlThrottlingEndAMPM, AMPMItems());

            // Full scans run at most a few times a week; the values are minutes like the backup
            // interval, so GetIntervalString shows them in hours or days.
            List<BackupIntervalItem> fullScan = new List<BackupIntervalItem>();
            foreach (int hours in new int[] { 12, 24, 48, 72, 168 })
                fullScan.Add(new BackupIntervalItem(hours * 60, GetIntervalString(hours * 60)));
            if (ddlFullScanInterval.DataSource == null)
                ddlFullScanInterval.Items.Clear();
            ddlFullScanInterval.DataSource = fullScan;
            ddlFullScanInterval.DisplayMember = "Name";
            ddlFullScanInterval.ValueMember = "Value";

            lblLimit.Text = GHelper.GetResourceString("LIMIT", true);
            ckbSettingsEnableThrottling.Text = GHelper.GetResourceString("ENABLE_THROTTLING", true);
            lblThrottleUploadDesc.Text = GHelper.GetResourceString("THROTTLE_UPLOAD", true);
            lblOn.Text = GHelper.GetResourceString("ON", true);
            cbkMon.Text = GHelper.GetResourceString("MON", true);
            cbkTue.Text = GHelper.GetResourceString("TUE", true);
            cbkWed.Text = GHelper.GetResourceString("WED", true);
            cbkThu.Text = GHelper.GetResourceString("THU", true);
            cbkFri.Text = GHelper.GetResourceString("FRI", true);
            cbkSat.Text = GHelper.GetResourceString("SAT", true);
            cbkSun.Text = GHelper.GetResourceString("SUN", true);

            btnSettingsSave.Text = GHelper.GetResourceString("SAVE", true);
            toolTip1.SetToolTip(btnSettingsSave, GHelper.GetResourceString("SAVE", true));
            btnSettingsBack.Text = GHelper.GetResourceString("BTN_BACK", true);
            toolTip1.SetToolTip(btnSettingsBack, GHelper.GetResourceString("BTN_BACK", true));
            btnSettingsBack.Image = (Image)GHelper.GetResourceImage("IMG_BACK", this);
            ImgSettingsLoader.Image = GHelper.GetResourceImage("DASH_LOADER", this);
            pnlSettingsLoader.Visible = false;

            LoadSettingsColors();
            CheckAndUpdatePremiumValues();
        }

        private static List<TimeItem> HourItems()
        {
            List<TimeItem> items = new List<TimeItem>();
            for (int hour = 1; hour <= 11; hour++)
                items.Add(new TimeItem(hour, hour.ToString()));
            items.Add(new TimeItem(0, "12"));
            return items;
        }

        private static List<TimeItem> MinuteItems()
        {
            List<TimeItem> items = new List<TimeItem>();
            for (int min = 0; min < 60; min += 10)
                items.Add(new TimeItem(min, min.ToString("00")));
            return items;
        }

        private static List<TimeItem> AMPMItems()
        {
            return new List<TimeItem>
            {
                new TimeItem(0, GHelper.GetResourceString("AM", true)),
                new TimeItem(1, GHelper.GetResourceString("PM", true))
            };
        }

        /// <summary>
        /// Binds a list in place of the designer's text items; those can only be cleared while no
        /// DataSource is set.
        /// </summary>
        private static void BindTimeItems(ComboBox box, List<TimeItem> items)
        {
            if (box.DataSource == null)
                box.Items.Clear();
            box.DataSource = items;
            box.DisplayMember = "Name";
            box.ValueMember = "Value";
        }
        #endregion

        #region Fonts
        /// <summary>
        /// Dashboard font sizes: 16 pt title, 11 pt protection caption, 10 pt status rows, 12 pt
        /// tile titles over 9 pt tile texts (DistributeDashboardButtons drops the titles to 10 pt
        /// when five tiles share the row).
        /// </summary>
        private void InitDashboardFonts(String fontFamily)
        {
            lblDashboardTitle.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblProtectionLevelDesc.Font = new System.Drawing.Font(fontFamily, 11F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnDashBoardPaseResume.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            foreach (Control c in new Control[] { lblSatusDesc, lblStatus, lnkErrShow, lblLastBackup, lblLastBackupRun, lblNextBackupDesc, lblNextbackupRun,
                lnkDashBoardRunNow, lnkSwitchTurboSmart, lblTotalBackedUpDesc, lblTotalBackecUp, lblDashboardPending, lnkPendingFiles,
                lblDashboardSkipped, lnkSkippedFiles, lblSpeedTitle, lblSpeedValue, lnkSpeedInfo,
                lblProtectionlevelNot, lblProtectionSemi, lblProtectionLvlProtected, lblRunningBlue })
            {
                c.Font = new System.Drawing.Font(fontFamily, 10F, c.Font.Style, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            foreach (Control c in new Control[] { lblDashUsedSize, lblDashUsedSizeCold, lblLastSQLBackupDesc, lblLastSQLBackup, lblTotalSQLBackedUpDesc, lblTotalSQLBackedUp,
                lblDSTextButton, lblOCRTextButton, lblSQLTextButton, lblSTextButton, lblRTextButton })
            {
                c.Font = new System.Drawing.Font(fontFamily, 9F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            foreach (Control c in new Control[] { lblDSButton, lblOCRButton, lblSQLButton, lblSbutton, lblRButton, lblSQLBackupTitle })
            {
                c.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
        }

        /// <summary>
        /// Settings font sizes: 16 pt title, 12 pt side navigation and footer buttons, 10 pt for
        /// the page contents (panels carry the family to the controls that inherit it).
        /// </summary>
        private void InitSettingsFonts(String fontFamily)
        {
            lblTitleSettings.Font = new System.Drawing.Font(fontFamily, 16F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            foreach (Control c in new Control[] { btnSettingsSchedule, btnSettingsPerformance, btnSettingsConnection, btnSettingsHybrid,
                btnSettingsAdvanced, btnSettingsMobile, btnPreferences, btnSettingsSave, btnSettingsBack })
            {
                c.Font = new System.Drawing.Font(fontFamily, 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            foreach (Control c in new Control[] { pnlSettingsSchedule, pnlSettingsThrottle, pnlConnectionSettings, pnlHybridSettings,
                pnlSettingsAdvanced, pnlSettingsMobile, lblSettingsLoader })
            {
                c.Font = new System.Drawing.Font(fontFamily, 10F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
        }
        #endregion

        #region Colors
        /// <summary>
        /// Applies theme colours to the dashboard: header like the other pages, the protection
        /// level boxes, the links and the tiles at rest (their hover colour is set by the tiles'
        /// MouseEnter handlers).
        /// </summary>
        private void LoadDashboardColors()
        {
            pnlDashboard.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlDashboardHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblDashboardTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            lblCoBrandPower.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);

            pnlProtectionLevel_1.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            pnlProtectionLevel_2.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            pnlProtectionLevel_3.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            pnlRunningBlue.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);

            foreach (Label label in new Label[] { lblProtectionLevelDesc, lblSatusDesc, lblLastBackup, lblLastBackupRun, lblNextbackupRun,
                lblTotalBackedUpDesc, lblTotalBackecUp, lblDashboardPending, lblDashboardSkipped, lblSpeedTitle, lblSpeedValue,
                lblDashUsedSize, lblDashUsedSizeCold, lblSQLBackupTitle, lblLastSQLBackupDesc, lblLastSQLBackup, lblTotalSQLBackedUpDesc, lblTotalSQLBackedUp })
            {
                label.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            }
            foreach (LinkLabel link in new LinkLabel[] { lblStatus, lnkErrShow, lnkDashBoardRunNow, lnkSwitchTurboSmart, lnkPendingFiles, lnkSkippedFiles, lnkSpeedInfo })
            {
                link.LinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
                link.ActiveLinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
                link.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
            }

            btnDashBoardPaseResume.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnDashBoardPaseResume.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnDashBuySpace.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnDashBuySpace.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);

            pnlDashUsedbyYou.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSpaceUsedByOthersDash.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlDashStorageContainer.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);
            pnlDashUsedbyYouCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSpaceUsedByOthersDashCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlDashStorageContainerCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);

            foreach (Panel tile in new Panel[] { pnlDataSelectionButton, pnlOCRButton, pnlSQLButton, pnlSettingsButton, pnlRestoreButton })
            {
                tile.BackColor = ThemeLoader.GetColor(ColorIds.NavigationPanelBackground);
            }
            foreach (Label label in new Label[] { lblDSButton, lblOCRButton, lblSQLButton, lblSbutton, lblRButton,
                lblDSTextButton, lblOCRTextButton, lblSQLTextButton, lblSTextButton, lblRTextButton })
            {
                label.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            }
        }

        /// <summary>
        /// Applies theme colours to the settings page frame: header, accent bar, side navigation
        /// at rest (the selected entry is coloured by its btnSettings*_Click), footer and loader.
        /// </summary>
        private void LoadSettingsColors()
        {
            pnlSettingsHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblTitleSettings.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            pnlSettingsAccent.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            pnlSettingsSideNav.BackColor = ThemeLoader.GetColor(ColorIds.BgSubNav);
            foreach (Button nav in new Button[] { btnSettingsSchedule, btnSettingsPerformance, btnSettingsConnection, btnSettingsHybrid,
                btnSettingsAdvanced, btnSettingsMobile, btnPreferences })
            {
                nav.BackColor = ThemeLoader.GetColor(ColorIds.SBackColor);
                nav.ForeColor = ThemeLoader.GetColor(ColorIds.SForeColor);
                nav.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.SettingsButtonHoverBackground);
            }
            pnlSettingsFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnSettingsSave.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnSettingsSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnSettingsBack.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnSettingsBack.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            pnlSettingsLoader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblSettingsLoader.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
        }

        /// <summary>
        /// Applies theme colours to the security options (backup settings) page of the wizard.
        /// </summary>
        private void LoadBackupSettingsColors()
        {
            pnlSecurityOptions.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlBackupSettingsHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblSecurityOptTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            pnlBackupSettingsAccent.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            foreach (Label label in new Label[] { lblSecurityOpEdit, lblSecurityOpEditSchedule, lblSecurityOpScheduleText, lblSecurityOpOptions,
                lblSecurityOpOptionsText, lblThrottleInfoWizard, lblThrottleSpeedWizInfo, lblSecHybrid, lblSecHybridInfo })
            {
                label.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            }
            foreach (LinkLabel link in new LinkLabel[] { lnkSchedule, lnkEncryptionPassword, lnkSetupHybrid })
            {
                link.LinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
                link.ActiveLinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
            }
            pnlBackupSettingsFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnSecurityOptionsBack.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnSecurityOptionsBack.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnFinish.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnFinish.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
        }

        /// <summary>
        /// Applies theme colours to the wizard's last page.
        /// </summary>
        private void LoadCongratsColors()
        {
            pnlCongrats.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlCongratsHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblCongratsTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            pnlCongratsAccent.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            lblCongratsBlue.ForeColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            lblCongratsDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            pnlCongratsFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnWizardDone.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnWizardDone.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
        }

        /// <summary>
        /// Applies theme colours to the create-account page, the way LoadSignInColors does for
        /// the sign-in page; the create button's colour follows the licence checkbox
        /// (ckbAcceptLicense_CheckedChanged).
        /// </summary>
        private void LoadSignupColors()
        {
            pnlCreateAccount.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlSignupHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblSignupTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            btnGotoSignInPage.BackColor = ThemeLoader.GetColor(ColorIds.GreenBackground);
            btnGotoSignInPage.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GreenBackgroundHover);
            btnGotoSignInPage.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GreenBackgroundActive);
            btnGotoSignInPage.ForeColor = ThemeLoader.GetColor(ColorIds.GreenText);
            foreach (Control c in new Control[] { lblSignupFullName, lblSignupEmail, lblSignUpPassword, lblSignupConfirmPassword, ckbAcceptLicense })
            {
                c.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
                c.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            }
            lnkLicense.LinkColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColor1);
            lnkLicense.ActiveLinkColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColor1);
            btnCreateAccount.BackColor = ckbAcceptLicense.Checked ? ThemeLoader.GetColor(ColorIds.PANEL_ORANGE) : ThemeLoader.GetColor(ColorIds.PANEL_ORANGE_DISABLED);
            lblBtnSignup.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            pnlSignupFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnSignupRestore.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnSignupRestore.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnSignupClose.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnSignupClose.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
        }
        #endregion

        #region Data selection tabs
        /// <summary>
        /// The three tabs of the data selection page put their panel in front of the others (the
        /// panels share one area; LoadDataSelectionPage decides which of them are visible) and
        /// mark themselves pressed.
        /// </summary>
        private void btnSmartSelections_Click(object sender, EventArgs e)
        {
            plnSmartSelection.BringToFront();
            MarkDataSelectionTab(btnSmartSelections);
        }

        private void btnMyComputer_Click(object sender, EventArgs e)
        {
            plnFilesFolders.BringToFront();
            MarkDataSelectionTab(btnMyComputer);
        }

        /// <summary>
        /// Shows the cold storage list. Where there is no cold storage list (smart-selection-only
        /// accounts, where this tab is labelled My Computer) it shows the files and folders.
        /// </summary>
        private void btnColdStorage_Click(object sender, EventArgs e)
        {
            if (pnlColdStorage.Visible)
                pnlColdStorage.BringToFront();
            else
                plnFilesFolders.BringToFront();
            MarkDataSelectionTab(btnColdStorage);
        }

        private void MarkDataSelectionTab(Button pressed)
        {
            foreach (Button tab in new Button[] { btnSmartSelections, btnMyComputer, btnColdStorage })
            {
                tab.BackColor = Theme.ThemeLoader.GetColor(tab == pressed ? Theme.ColorIds.MainSmall_DSTabView_ButtonPressedColor : Theme.ColorIds.MainSmall_DSTabView_ButtonNormalColor);
            }
        }

        /// <summary>
        /// Buying cold storage goes to the same page as buying space.
        /// </summary>
        private void btnBuyColdStorage_Click(object sender, EventArgs e)
        {
            btnBuyMoreSpace_Click(sender, e);
        }

        /// <summary>
        /// A disabled Next button raises no mouse events, so its tooltip (why it is disabled) is
        /// shown from the footer's mouse move, like the dashboard's locked tiles.
        /// </summary>
        private void panel8_MouseMove(object sender, MouseEventArgs e)
        {
            if (!btnDataSelectionNext.Enabled && btnDataSelectionNext.Bounds.Contains(e.Location))
            {
                string text = toolTip1.GetToolTip(btnDataSelectionNext);
                if (!string.IsNullOrEmpty(text))
                    toolTip1.Show(text, pnlDSFooter, btnDataSelectionNext.Left, btnDataSelectionNext.Top - btnDataSelectionNext.Height);
            }
            else
            {
                toolTip1.Hide(pnlDSFooter);
            }
        }

        private void panel8_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Hide(pnlDSFooter);
        }
        #endregion

        #region Shell tree events
        /// <summary>
        /// A change in the tree is a change of the selection: it has to be saved, and the sizes
        /// are counted again, like a category checkbox.
        /// </summary>
        private void GenieShellTreeList_OnCheckChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        /// <summary>
        /// The tree has shown its drives; the page leaves its loading state.
        /// </summary>
        private void GenieShellTreeList_OnUIInitFinished(object sender, EventArgs e)
        {
            pnlShellLoader.Visible = false;
        }

        /// <summary>
        /// The selection file is read or written; nothing waits for it beyond the log.
        /// </summary>
        private void GenieShellTreeList_OnLoadSaveFinished(object sender, EventArgs e)
        {
            CoreStaticMembers.ologger.LogToFile("Shell tree selection loaded or saved");
        }

        /// <summary>
        /// The tree has been built with the selection on it; LoadDataSelectionPage has already
        /// decided whether the sizes are counted, so only the loader goes.
        /// </summary>
        private void OnSelectionEnumFinished(object sender, EventArgs e)
        {
            pnlShellLoader.Visible = false;
        }
        #endregion

        #region Window dragging
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        /// <summary>
        /// Pressing the left button on a page's background moves the window, as if the title bar
        /// were pressed.
        /// </summary>
        private void OnMainPanelMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                return;
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        /// <summary>
        /// After a move the window is put back inside the working area of its screen.
        /// </summary>
        private void MainSmall_MouseUp(object sender, MouseEventArgs e)
        {
            EnsureProperWindowPosition();
        }
        #endregion
    }
}
