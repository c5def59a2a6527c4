/*
 * Fills the MainSmall form's wizard and dashboard panels with localized strings and images from
 * GHelper, then positions their controls with arithmetic on panel and label widths.
 * InitDashboardPanel decides how many feature buttons the dashboard shows from the online
 * settings, splits the dashboard width among them, chains their Left positions and reads machine
 * info from disk to set _bIsPolicyBased. EnablePremiumControls binds the backup-interval and
 * throttling drop-downs to fixed lists and selects the entry that matches the saved configuration.
 * The two SelectedIndexChanged handlers limit free, non-premium accounts to some entries once
 * _bSettingsLoaded is true, and revert any other choice to the saved value. State is shared
 * through form fields such as _settingsObj, _bIsPolicyBased, _bIsNetBookMode and syncOnly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ZetaLongPaths;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public partial class MainSmall: Form
    {
        
        /// <summary>
        /// Sets the continue-backup panel's texts and loader image, centers its two buttons, and
        /// calls SetContinueBackupIdle only after all of that, so the idle state is applied to
        /// controls that already hold their final text.
        /// </summary>
        void InitContinueBackupPanel()
        {
            lblContinueBackupTitle.Text = GHelper.GetResourceString("IDS_CONTINUE_BACKUP");
            lblContinueBackupInfo.Text = GHelper.GetResourceString("IDS_COMPUTER_ALREADY_PROTECTED");
            btnContinueBackup.Text = GHelper.GetResourceString("IDS_CONTINUE_BACKUP");
            btnCreateNewBackup.Text = GHelper.GetResourceString("IDS_CREATE_NEW_BACKUP");
            lblCreateBackupLoader.Text = GHelper.GetResourceString("IDS_CREATING_BACKUP");
            ImgCreateBackupLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);

            // Horizontal centering: with a 400 px panel and a 150 px button, Left = (400 - 150) /
            // 2 = 125. Integer division drops an odd leftover pixel, so the button can sit one
            // pixel left of true center.
            btnContinueBackup.Left = (pnlContinueBackup.Width - btnContinueBackup.Width) / 2;
            btnCreateNewBackup.Left = (pnlContinueBackup.Width - btnCreateNewBackup.Width) / 2;

            SetContinueBackupIdle();
        }


        /// <summary>
        /// Localizes the sync panel and centers both buttons with the same (panel width - button
        /// width) / 2 rule used for the continue-backup panel.
        /// </summary>
        void InitSyncPanel()
        {
            lblSyncTitle.Text = GHelper.GetResourceString("IDS_SYNC_TITLE");
            btnSyncBackup.Text = GHelper.GetResourceString("IDS_BACKUP_SYNC_BTN");
            btnSyncOnly.Text = GHelper.GetResourceString("IDS_SYNC_ONLY_BTN");
            btnSyncBackup.Left = (pnlSync.Width - btnSyncBackup.Width) / 2;
            btnSyncOnly.Left = (pnlSync.Width - btnSyncOnly.Width) / 2;
        }

        void InitImportBackupPanel()
        {
            lblImportBackupTitle.Text = GHelper.GetResourceString("IDS_IMPORTING_BACKUP");
            lblImportBackupInfo.Text = GHelper.GetResourceString("IDS_GATHERING_SETTINGS");
            btnCancelImport.Text = GHelper.GetResourceString("CANCEL");
            btnCancelImport.Image = Dalvonia.GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
            // A zero width makes the import progress bar panel start out empty.
            panelImportProgressBar.Width = 0;
        }

        void InitCongratsPanel()
        {
            lblCongratsTitle.Text = GHelper.GetResourceString("IDS_CONGRATS");
            lblCongratsBlue.Text = GHelper.GetResourceString("IDS_CONGRATS");
            ImgCongrats.Image = (Image)GHelper.GetResourceImage("CONGRATS", this);
            // The syncOnly field picks the description text, so it must hold its final value
            // before this method runs.
            if (syncOnly)
            {
                lblCongratsDesc.Text = GHelper.GetResourceString("IDS_CONGRATS_DESC_SYNC");
            }
            else
            {
                lblCongratsDesc.Text = GHelper.GetResourceString("IDS_CONGRATS_DESC");
            }
            // The overlay text is a format string whose single argument is the hot-storage name
            // when IsIntelli() is true and the instant-storage name otherwise.
            pnlTransOverLay.Text = string.Format(GHelper.GetResourceString("AVAILABLE_INSTANT_STORAGE"), Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE") : GHelper.GetResourceString("INSTANT_STORAGE"));
            // The container is as wide as the description label plus the image, with a 5 px gap.
            // The next line centers it: a 600 px panel and a 300 px container give Left = 300 -
            // 150 = 150.
            pnlCongratsContainer.Width = lblCongratsDesc.Width + ImgCongrats.Width + 5;
            pnlCongratsContainer.Left = pnlCongrats.Width / 2 - pnlCongratsContainer.Width / 2;
            btnWizardDone.Image = (Image)GHelper.GetResourceImage("IMG_DONE", this);
            toolTip1.SetToolTip(btnWizardDone, GHelper.GetResourceString("DONE"));
            btnWizardDone.Text = GHelper.GetResourceString("DONE");

            // Short-circuit order matters: SetState(ReadyTorun) runs only when sync is enabled,
            // and its boolean result gates the launch. IsSyncInstalled is checked only when
            // SetState returned true.
            if (Settings.GetInstance().SyncEnabled() && Settings.GetInstance().SetState(Settings.ActivationState.ReadyTorun) && Settings.GetInstance().IsSyncInstalled())
            {
                DalvoniaGUI.RunSyncExe();
            }           
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }
            // Colors are loaded last so they apply to every control whose text and image were set
            // above.
            LoadCongratsColors();           
        }

        /// <summary>
        /// Outside deployment mode, only the email box gets focus. In deployment mode, the email
        /// comes from the deployment configuration and is locked, focus moves to the password box,
        /// and the social-media panel is hidden. Any exception is swallowed, so the steps after the
        /// failing one are silently skipped.
        /// </summary>
        void CustomizeSigninPanel()
        {
            try
            {
                if (!DalvoniaGUI.IsDeployment())
                {
                    Emailtxt.Focus();
                    return;
                }
                Emailtxt.Text = DalvoniaGUI.DeploymentConfiguration.AccountEmail;
                Emailtxt.Enabled = false;
                Passwordtxt.Focus();
                pnlSocialMedia.Visible = false;
            }
            catch (Exception)
            {
            }



        }


        /// <summary>
        /// Returns 3 to 5. The base of 3 covers Data Selection, Settings and Restore; OCR adds one,
        /// and database backup adds one when the machine is not policy based. _bIsPolicyBased is
        /// read with whatever value it holds at call time; InitDashboardPanel assigns it only after
        /// calling DistributeDashboardButtons.
        /// </summary>
        int GetNumberOfDashButtons()
        {
            int noBtn = 3;//Data Selection-Settings-Restore
            if (Settings.GetInstance()._OnlineSettings.IntelligentAndOCR())
            {
                noBtn++;
            }
            if (Settings.GetInstance()._OnlineSettings.IsDBBackupEnabled() && !_bIsPolicyBased)
            {
                noBtn++;
            }
            return noBtn;
        }

        /// <summary>
        /// Lays the dashboard buttons out left to right in the order Data Selection, OCR, SQL,
        /// Settings, Restore, with 2 px between them. Hidden buttons are skipped. Data Selection
        /// keeps its own Left, and each later button is chained to the Right of the one before it.
        /// </summary>
        void DistributeDashboardButtons()
        {
            int buttonWidth = 250;            
            int numberOfButtons = GetNumberOfDashButtons();
            int distancesCount = numberOfButtons+1;
            int distanceInPixel = 2;
            // With n buttons there are n + 1 gaps. For example, an 800 px dashboard with 4 buttons
            // gives (800 - 2 * 5) / 4 = 197 px each; integer division drops the remainder.
            buttonWidth = (pnlDashboard.Width - (distanceInPixel * distancesCount)) / numberOfButtons;

            pnlDataSelectionButton.Width = buttonWidth;
            pnlOCRButton.Width = buttonWidth;
            pnlSettingsButton.Width = buttonWidth;
            pnlRestoreButton.Width = buttonWidth;
            pnlSQLButton.Width = buttonWidth;

            // The OCR panel also needs a nonzero TotalSpaceAccount. GetNumberOfDashButtons checks
            // only IntelligentAndOCR.
            if (Settings.GetInstance()._OnlineSettings.IntelligentAndOCR()
                &&
                Settings.GetInstance()._OnlineSettings.TotalSpaceAccount != 0
                )
            {
                pnlOCRButton.Visible = true;
                pnlOCRButton.Left = pnlDataSelectionButton.Right + distanceInPixel;
                pnlSettingsButton.Left = pnlOCRButton.Right + distanceInPixel;
                pnlRestoreButton.Left = pnlSettingsButton.Right + distanceInPixel;
            }
            else
            {
                pnlOCRButton.Visible = false;
                pnlSettingsButton.Left = pnlDataSelectionButton.Right + distanceInPixel;
                pnlRestoreButton.Left = pnlSettingsButton.Right + distanceInPixel;
            }
            // When SQL is shown, this block repositions Settings and Restore a second time,
            // overriding the positions set above so that SQL is inserted before Settings.
            if (Settings.GetInstance()._OnlineSettings.IsDBBackupEnabled() && !_bIsPolicyBased)
            {
                pnlSQLButton.Visible = true;
                if (Settings.GetInstance()._OnlineSettings.IntelligentAndOCR())
                {
                    pnlSQLButton.Left = pnlOCRButton.Right + distanceInPixel;
                    pnlSettingsButton.Left = pnlSQLButton.Right + distanceInPixel;
                    pnlRestoreButton.Left = pnlSettingsButton.Right + distanceInPixel;
                }
                else
                {
                    pnlSQLButton.Left = pnlDataSelectionButton.Right + distanceInPixel;
                    pnlSettingsButton.Left = pnlSQLButton.Right + distanceInPixel;
                    pnlRestoreButton.Left = pnlSettingsButton.Right + distanceInPixel;
                }
            }
            else
            {
                pnlSQLButton.Visible = false;
            }
            // The description labels are kept 16 px narrower than their buttons so the text stays
            // inside the button panel.
            lblOCRTextButton.Width = lblDSTextButton.Width = lblSTextButton.Width = lblRTextButton.Width = lblSQLTextButton.Width = buttonWidth - 16;
            // Only the five-button layout reaches this branch. It switches the titles to a 10 pt
            // regular font in the configured font family so they fit the narrower buttons.
            if (numberOfButtons > 4)
            {
                string fontname = GHelper.GetFont();
                lblDSButton.Font = new Font(fontname, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
                lblOCRButton.Font = new Font(fontname, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
                lblSQLButton.Font = new Font(fontname, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
                lblSbutton.Font = new Font(fontname, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
                lblRButton.Font = new Font(fontname, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
            }
            
        }

        /// <summary>
        /// Owner-draw handler for toolTip1 that uses theme colors. The border rectangle is reduced
        /// by 1 px on each axis because DrawRectangle covers width + 1 pixels. The text is inset 3
        /// px horizontally and 2 px vertically, wrapped and vertically centered.
        /// </summary>
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.ToolTipBackColor)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.ToolTipBorderColor)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), ThemeLoader.GetColor(ColorIds.ToolTipTextColor), ThemeLoader.GetColor(ColorIds.ToolTipBackColor), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        void InitDashboardPanel()
        {
            // The Draw event fires only when OwnerDraw is true. Each call to this method adds
            // another subscription to toolTip1.Draw.
            toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);           
            // Button widths and positions are set before the texts below, using the feature flags
            // as they stand at this point.
            DistributeDashboardButtons();
            

            lblDashboardTitle.Text = GHelper.GetResourceString("TITLEDASHBOARD");
            lblProtectionLevelDesc.Text = GHelper.GetResourceString("PROTECTION_LEVEL");
            btnMenu.Image = Dalvonia.GHelper.GetResourceImage("HB_MENU", this);
            lblProtectionlevelNot.Text = GHelper.GetResourceString("IDS_NOT_PROTECTED");
            lblProtectionlevelNot.Visible = false;
            pnlProtectionLevel_1.Visible = true;
            pnlProtectionLevel_1.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            lblProtectionSemi.Text = GHelper.GetResourceString("IDS_SEMI_PROTECTED");
            lblProtectionSemi.Visible = false;
            pnlProtectionLevel_2.Visible = true;
            pnlProtectionLevel_2.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            lblProtectionLvlProtected.Text = GHelper.GetResourceString("IDS_PROTECTED");
            lblProtectionLvlProtected.Visible = true;
            pnlProtectionLevel_3.Visible = true;
            pnlProtectionLevel_3.BackColor = ThemeLoader.GetColor(ColorIds.Dashboard);
            ImgRunningLoader.Image = Dalvonia.GHelper.GetResourceImage("DASH_LOADER", this);
            lblRunningBlue.Text = GHelper.GetResourceString("IDS_BACKUP_IS_RUNNING");
            // The running-state container takes the first protection-level panel's position and is
            // hidden right after, so that it can later occupy the same spot.
            pnlWorkingStateContainer.Left = pnlProtectionLevel_1.Left;
            pnlWorkingStateContainer.Top = pnlProtectionLevel_1.Top;

            pnlWorkingStateContainer.Visible = false;
            lblSatusDesc.Text = GHelper.GetResourceString("STATUS") + ":";
            lblStatus.Text = string.Empty;
            // The status value sits 2 px to the right of the "Status:" label on the same Top.
            lblStatus.Left = lblSatusDesc.Right + 2;
            lblStatus.Top = lblSatusDesc.Top;
            lblNextBackupDesc.Text = GHelper.GetResourceString("NEXT_RUN");
            lblNextBackupDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextLinkColor);
            lblLastBackup.Text = GHelper.GetResourceString("LAST_RUN");
            lblTotalBackedUpDesc.Text = GHelper.GetResourceString("TOTAL_FILES");
            lblDashboardPending.Text = GHelper.GetResourceString("PENDING");
            lblDashboardSkipped.Text = GHelper.GetResourceString("SKIPPED");
            lblSpeedTitle.Text = GHelper.GetResourceString("LBL_SPEED_TITLE");
            imgPendingWarning.Image = GHelper.GetResourceImage("WARNING_MINUTE", this);
            // The maximum file size from the online settings is turned into display text and
            // passed to the max-file-size warning tooltip's format string.
            string maxSizeString = GHelper.GetMaxFileSizeLimitText(Settings.GetInstance()._OnlineSettings.MaximumFileSize);
            imgMaxfileSizeWarning.Image = GHelper.GetResourceImage("WARNING_MINUTE", this);
            baloonTip.SetToolTip(imgMaxfileSizeWarning, string.Format(GHelper.GetResourceString("MAXFILESIZE_MESSAGE"), maxSizeString));
            imgForceCloseWarning.BackgroundImage = GHelper.GetResourceImage("HELP_ICON_SMALL", this);
            imgForceCloseWarning.Visible = false;
            baloonTip.SetToolTip(imgForceCloseWarning, GHelper.GetResourceString("IDS_FORCECLOSEWARNING"));

            // Each value control is placed 5 px to the right of its description label (Left +
            // Width + 5), so these lines depend on the labels' widths after their texts were set
            // above.
            lblLastBackupRun.Left = lblLastBackup.Left + lblLastBackup.Width + 5;
            lblLastBackupRun.Text = "2 hours ago";
            lblNextbackupRun.Left = lblNextBackupDesc.Left + lblNextBackupDesc.Width + 5;
            lblNextbackupRun.Text = DateTime.Now.ToLongDateString();
            // The run-now link is chained after the next-run label, so it follows that label's
            // width at this point.
            lnkDashBoardRunNow.Left = lblNextbackupRun.Left + lblNextbackupRun.Width + 5;
            lnkDashBoardRunNow.Text = GHelper.GetResourceString("RUN_NOW");
            lnkDashBoardRunNow.Visible = true;
            lnkSwitchTurboSmart.Text = GHelper.GetResourceString("SWITCH_TURBO");
            lnkSwitchTurboSmart.Visible = false;
            lblTotalBackecUp.Left = lblTotalBackedUpDesc.Left + lblTotalBackedUpDesc.Width + 5;
            lblTotalBackecUp.Text = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 0);

            lnkPendingFiles.Left = lblDashboardPending.Left + lblDashboardPending.Width + 5;
            lnkPendingFiles.Text = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 0);
            // The pending warning icon is placed flush against the left edge of the pending label,
            // on the same Top.
            imgPendingWarning.Left = lblDashboardPending.Left - imgPendingWarning.Width;
            imgPendingWarning.Top = lblDashboardPending.Top;
            lblDashboardPending.Visible = false;
            lnkPendingFiles.Visible = false;
            imgPendingWarning.Visible = false;
            imgMaxfileSizeWarning.Visible = false;
            // The max-file-size warning is placed 5 px after the total-files count, which was
            // formatted with 0 just above.
            imgMaxfileSizeWarning.Left = lblTotalBackecUp.Left + lblTotalBackecUp.Width + 5;

            lnkSkippedFiles.Text = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), 0);
            lblDashboardSkipped.Visible = false;
            lnkSkippedFiles.Visible = false;
            // The skipped label is raised 2 px above the status row and its link aligned with it,
            // so both share the status line.
            lblDashboardSkipped.Top = lblSatusDesc.Top - 2;
            lnkSkippedFiles.Top = lblSatusDesc.Top;

            //Speed
            lblSpeedValue.Left = lblSpeedTitle.Left + lblSpeedTitle.Width + 5;
            lblSpeedValue.Text = GHelper.SpeedFormat(0);
         
            lblSpeedTitle.Visible = false;
            lblSpeedValue.Visible = false;
            lnkSpeedInfo.Text = GHelper.GetResourceString("IDS_INFO_WANT_MORE_SPEED");
            lnkSpeedInfo.Visible = false;

            //Data selection Button(Pic and texts)
            ImgDataSelectionIcon.Image = Dalvonia.GHelper.GetResourceImage("DS_ICON", this);
            lblDSButton.Text = GHelper.GetResourceString("DATA_SELECTION");
            // Vertical centering on the icon: with icon Top 10 and Height 48 (center 34) and a
            // label Height of 20, Top = 24 + 10 - 10 = 24. The same rule is used for the Settings,
            // OCR and Restore titles below.
            lblDSButton.Top = ImgDataSelectionIcon.Height / 2 + ImgDataSelectionIcon.Top - lblDSButton.Height / 2;
            lblDSTextButton.Text = GHelper.GetResourceString("DATA_SELECTION_TEXT");

            //Settings Button(Pic and texts)
            ImgSettingsIcon.Image = Dalvonia.GHelper.GetResourceImage("SETTINGS_ICON", this);
            lblSbutton.Text = GHelper.GetResourceString("SETTINGS");
            lblSbutton.Top = ImgSettingsIcon.Height / 2 + ImgSettingsIcon.Top - lblSbutton.Height / 2;
            lblSTextButton.Text = GHelper.GetResourceString("SETTINGS_TEXT");

            //OCR Button(Pic and texts)
            ImgOCRIcon.Image = Dalvonia.GHelper.GetResourceImage("OCR_ICON", this);
            lblOCRButton.Text = GHelper.GetResourceString("IDS_OCR");
            lblOCRButton.Top = ImgOCRIcon.Height / 2 + ImgOCRIcon.Top - lblOCRButton.Height / 2;
            lblOCRTextButton.Text = GHelper.GetResourceString("IDS_OCR_TITLE");

            //Restore Button(Pic and texts)
            ImgRestoreIcon.Image = Dalvonia.GHelper.GetResourceImage("RESTORE_ICON", this);
            lblRButton.Text = GHelper.GetResourceString("RESTORE");
            lblRButton.Top = ImgRestoreIcon.Height / 2 + ImgRestoreIcon.Top - lblRButton.Height / 2;
            lblRTextButton.Text = GHelper.GetResourceString("RESTORE_TEXT");

            //storage
            lblDashUsedSize.Left = pnlDashStorageContainer.Left;
            // Shows used/total with used starting at 0. A TotalSpaceAccount equal to
            // ulong.MaxValue is treated as having no total, and only the used size is shown.
            string sizeText = GHelper.SizeFormat(0) + "/" + GHelper.SizeFormat(_settingsObj._OnlineSettings.TotalSpaceAccount);
            if (_settingsObj._OnlineSettings.TotalSpaceAccount == ulong.MaxValue)
            {
                sizeText = GHelper.SizeFormat(0);
            }
            lblDashUsedSize.Text = sizeText;
            btnDashBuySpace.Text = GHelper.GetResourceString("IDS_BUY_SPACE");
            btnDashBuySpace.Image = Dalvonia.GHelper.GetResourceImage("BUY_CART", this);
            imgStorage.Image = Dalvonia.GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            imgStorageCold.Image = Dalvonia.GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);
            lnkErrShow.Visible = false;
            lnkErrShow.Text = "(" + GHelper.GetResourceString("STREAM_MORE") + ")";

            lblCoBrandPower.Text = GHelper.GetResourceString("IDS_GPOWER");;
            lblCoBrandPower.Visible = false;

            //SQL Backup
            lblSQLButton.Text = GHelper.GetResourceString("IDS_MSSQL"); ;
            lblSQLTextButton.Text = GHelper.GetResourceString("SQL_TEXT_BUTTON");
            ImgSQLIcon.Image = Dalvonia.GHelper.GetResourceImage("DASH_SQL_BTN", this);
            lblSQLBackupTitle.Text = GHelper.GetResourceString("SQL_BACKUP");
            lblLastSQLBackupDesc.Text = GHelper.GetResourceString("LAST_RUN");
            lblLastSQLBackup.Text = "" ;
            lblTotalSQLBackedUpDesc.Text = GHelper.GetResourceString("TOTAL_DATABASES_BACKED_UP");
            lblTotalSQLBackedUp.Text = SQLBackupManager.SQLBackupManager.DBsCount + " " + GHelper.GetResourceString("DATABASES");
            SQLIconPic.Image = Dalvonia.GHelper.GetResourceImage("SQL_DASHBOARD_ICON", this);
            lblLastSQLBackup.Left = lblLastSQLBackupDesc.Left + lblLastSQLBackupDesc.Width + 2;
            lblTotalSQLBackedUp.Left = lblTotalSQLBackedUpDesc.Left + lblTotalSQLBackedUpDesc.Width + 2;
            // The SQL info container is visible only when database backup is enabled in the online
            // settings. This does not depend on _bIsPolicyBased, unlike the SQL dashboard button.
            if (Settings.GetInstance()._OnlineSettings.IsDBBackupEnabled())
            {
                pnlSQLInfoContainer.Visible = true;
                lblSQLBackupTitle.Text = GHelper.GetResourceString("SQL_BACKUP");
                lblLastSQLBackupDesc.Text = GHelper.GetResourceString("LAST_RUN");
                lblLastSQLBackup.Text = "";
                lblTotalSQLBackedUpDesc.Text = GHelper.GetResourceString("TOTAL_DATABASES_BACKED_UP");
                lblTotalSQLBackedUp.Text = SQLBackupManager.SQLBackupManager.DBsCount + " " + GHelper.GetResourceString("DATABASES");
                SQLIconPic.Image = Dalvonia.GHelper.GetResourceImage("SQL_DASHBOARD_ICON", this);
                lblLastSQLBackup.Left = lblLastSQLBackupDesc.Left + lblLastSQLBackupDesc.Width + 2;
                lblTotalSQLBackedUp.Left = lblTotalSQLBackedUpDesc.Left + lblTotalSQLBackedUpDesc.Width + 2;
            }
            else
            {
                pnlSQLInfoContainer.Visible = false;
            }

            // The policy flag loaded from disk is stored in _bIsPolicyBased, which later calls to
            // GetNumberOfDashButtons and DistributeDashboardButtons read.
            MachineInfo machineInfo = new MachineInfo();
            machineInfo.bloadMachineInfoFromDisk();
            if (machineInfo.bIsHasPolicy == true)
            {
                _bIsPolicyBased = true;
            }
            else
            {
                _bIsPolicyBased = false;
            }

            SwitchUIState(false, false, false);

            // Disabling the button does not change its BackColor, so the disabled theme color is
            // set explicitly.
            if (_settingsObj._Configurations.EnablePause)
            {
                btnDashBoardPaseResume.Enabled = true;
            }
            else
            {
                btnDashBoardPaseResume.Enabled = false;
                btnDashBoardPaseResume.BackColor = ThemeLoader.GetColor(ColorIds.DisableColor);
            }

            // In netbook mode, scroll bars are shown for the dashboard.
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }

            #region Bill 
            // Only free trial accounts change the buy button. An unlimited-premium plan gets the
            // buy-unlimited text and any other trial gets the upgrade text. Free non-trial and
            // paid accounts keep the buy-space text set earlier.
            if (_settingsObj._OnlineSettings.IsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.Unlimited_premium)
                {
                    btnDashBuySpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnDashBuySpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }
            }
            #endregion
            // Colors and the dashboard menu are loaded after all texts and visibility flags are
            // set.
            LoadDashboardColors();
            LoadDashMenu();
        }

        /// <summary>
        /// Converts minutes into the largest whole unit, truncating. 45 gives "45" minutes, 90
        /// gives 1 hour, 1440 gives 24 hours because the day branch needs more than 24 hours, and
        /// 1500 (25 hours) gives 1 day.
        /// </summary>
        string GetIntervalString(int mins)
        {
            int hours = mins / 60;
            if (hours > 24)
            {
                return (string.Format("{0} {1}", hours / 24, GHelper.GetResourceString("DAYS")));
            }
            else if (hours > 0)
            {
                return (string.Format("{0} {1}", hours, GHelper.GetResourceString("HOURS")));
            }
            return (string.Format("{0} {1}", mins, GHelper.GetResourceString("MINS")));
        }

        /// <summary>
        /// Picks megabit or kilobit wording by integer division by 1024. 512 stays 512 kilobit,
        /// 2048 becomes 2 megabit, and 1500 becomes 1 megabit with the fraction dropped.
        /// </summary>
        string GetSpeedString(int SpeedinKB)
        {
            int SpeedinMB = SpeedinKB / 1024;
            if (SpeedinMB > 0)
            {
                return string.Format("{0} {1}", SpeedinMB, GHelper.GetResourceString("MEGABIT_PER_SECOND"));
            }
            else
            {
                return string.Format("{0} {1}", SpeedinKB, GHelper.GetResourceString("KILOBIT_PER_SECOND"));
            }
        }

        /// <summary>
        /// Enables the premium settings controls, then rebuilds both drop-downs from fixed lists
        /// and selects the entries that match the saved configuration in _settingsObj.
        /// </summary>
        void EnablePremiumControls()
        {
            ckbSettingsEnableThrottling.Enabled = true;
            ckbWIFI.Enabled = true;
            ckbLAN.Enabled = true;
            ckb3G.Enabled = true;
            ckbEnableGameMode.Enabled = true;
            ckbEnableBatteryMode.Enabled = true;
            rdbBackupInterval.Enabled = true;
            rdbSchedule.Enabled = true;
            // The full-scan interval list is usable only while interval mode, rather than schedule
            // mode, is checked.
            ddlFullScanInterval.Enabled = rdbBackupInterval.Checked;
            // Nine intervals are shown, at indices 0 to 8: 5, 15, 30, 60, 120, 240, 480, 720 and
            // 1440 minutes. Index 5 is 4 hours, 6 is 8 hours, 7 is 12 hours and 8 is 24 hours. The
            // free-account rules below refer to these indices.
            List<BackupIntervalItem> intervals = new List<BackupIntervalItem>();
            intervals.Add(new BackupIntervalItem(5, GetIntervalString(5)));
            intervals.Add(new BackupIntervalItem(15, GetIntervalString(15)));
            intervals.Add(new BackupIntervalItem(30, GetIntervalString(30)));
            intervals.Add(new BackupIntervalItem(60, GetIntervalString(60)));
            intervals.Add(new BackupIntervalItem(60 * 2, GetIntervalString(60 * 2)));
            intervals.Add(new BackupIntervalItem(60 * 4, GetIntervalString(60 * 4)));
            intervals.Add(new BackupIntervalItem(60 * 8, GetIntervalString(60 * 8)));
            intervals.Add(new BackupIntervalItem(60 * 12, GetIntervalString(60 * 12)));
            intervals.Add(new BackupIntervalItem(60 * 24, GetIntervalString(60 * 24)));
            // The DisplayMember and ValueMember names must match BackupIntervalItem's Name and
            // Value properties.
            ddlBackupInterval.DataSource = intervals;
            ddlBackupInterval.DisplayMember = "Name";
            ddlBackupInterval.ValueMember = "Value";
            ddlBackupInterval.Width = 175;
            ddlBackupInterval.Left = lblRunEveryDesc.Right + 2;
            try
            {
                // The saved BackupInterval is matched only when the config file exists. If no item
                // has that value, the loop leaves the selection as it was. A missing file or any
                // exception selects the first item, 5 minutes.
                if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.ConfigPath))
                {
                    foreach (object item in ddlBackupInterval.Items)
                    {
                        if (((BackupIntervalItem)item).Value == (_settingsObj._Configurations.BackupInterval))
                        {
                            ddlBackupInterval.SelectedItem = item;
                            break;
                        }
                    }
                }
                else
                {
                    ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
                }
            }
            catch (Exception)
            {
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
            }
            //speed
            List<TimeItem> speeds = new List<TimeItem>();
            // Values are bytes per second and labels are bits per second. 16 * 1024 bytes times 8
            // is 128 * 1024 bits, so the label comes from GetSpeedString(128), which shows 128
            // kilobit. 128 * 1024 bytes shows 1 megabit.
            speeds.Add(new TimeItem(16 * 1024, GetSpeedString(128)));
            speeds.Add(new TimeItem(32 * 1024, GetSpeedString(256)));
            speeds.Add(new TimeItem(64 * 1024, GetSpeedString(512)));
            speeds.Add(new TimeItem(128 * 1024, GetSpeedString(1024)));
            speeds.Add(new TimeItem(256 * 1024, GetSpeedString(2048)));
            speeds.Add(new TimeItem(512 * 1024, GetSpeedString(4096)));
            speeds.Add(new TimeItem(1024 * 1024, GetSpeedString(8192)));
            speeds.Add(new TimeItem(2048 * 1024, GetSpeedString(16 * 1024)));
            // The last entry, at index 8 with value -1, is the unlimited maximum-speed choice.
            speeds.Add(new TimeItem(-1, GHelper.GetResourceString("IDS_MAX_SPEED")));
            ddlThrottlingSpeed.DataSource = speeds;
            ddlThrottlingSpeed.DisplayMember = "Name";
            ddlThrottlingSpeed.ValueMember = "Value";
            // The throttle list is usable only when throttling is enabled. When it is disabled,
            // the last entry (-1, maximum speed) is selected. When it is enabled, the entry whose
            // Value equals ThrottleSpeedBytes is selected, and the selection is unchanged if none
            // matches.
            ddlThrottlingSpeed.Enabled = _settingsObj._Configurations.ThrottleEnabled;
            ddlThrottlingSpeed.Width = 200;
            if (_settingsObj._Configurations.ThrottleEnabled)
            {
                foreach (object item in ddlThrottlingSpeed.Items)
                {
                    if (((TimeItem)item).Value == (_settingsObj._Configurations.ThrottleSpeedBytes))
                    {
                        ddlThrottlingSpeed.SelectedItem = item;
                        break;
                    }
                }
            }
            else
            {
                ddlThrottlingSpeed.SelectedItem = ddlThrottlingSpeed.Items[ddlThrottlingSpeed.Items.Count - 1];
            }
            lblLimit.Text = GHelper.GetResourceString("LIMIT");
            // Rebuilds the label's font with Regular style, keeping its family, size and unit.
            lblLimit.Font = new Font(lblLimit.Font.FontFamily, lblLimit.Font.Size, FontStyle.Regular, lblLimit.Font.Unit);
            lblLimit.ForeColor = ThemeLoader.GetColor(ColorIds.LinkLabelActiveLinkColor);
        }

        /// <summary>
        /// Owner draw for the interval list. For free, non-premium accounts, items at indices 5, 7
        /// and 8 are drawn in black and all others in grey on a window-colored background. Text is
        /// placed within each item's own e.Bounds. For other accounts
        /// only the background and focus rectangle are drawn here.
        /// </summary>
        private void DrawIntervalItems(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
            {
                // The text is drawn inside the item's own bounds, which are used as a
                // floating-point rectangle.
                RectangleF textRect = new RectangleF(e.Bounds.Location, e.Bounds.Size);
                switch (e.Index)
                {
                    case 5:
                    case 7:
                    case 8:
                        {
                            // GetItemText follows DisplayMember, so the drawn text is the
                            // interval's Name.
                            string text1 = ddlBackupInterval.GetItemText(ddlBackupInterval.Items[e.Index]);
                            e.Graphics.DrawString(text1, ddlBackupInterval.Font, Brushes.Black, textRect);
                        }
                        break;
                    default:
                        {
                            string text1 = ddlBackupInterval.GetItemText(ddlBackupInterval.Items[e.Index]);
                            // For these items the Window-colored fill covers the background drawn
                            // by e.DrawBackground, including any selection highlight.
                            e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                            e.Graphics.DrawString(text1, ddlBackupInterval.Font, Brushes.LightSlateGray, textRect);
                        }
                        break;
                }
            }
            // Sets the style on every draw so the list stays a non-editable drop-down.
            ddlBackupInterval.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Restricts free, non-premium accounts once _bSettingsLoaded is true; selections made
        /// while it is false are not checked. Only indices 5, 6 and 7 (4, 8 and 12 hours) are
        /// accepted. Any other choice shows the online warning and reselects the saved
        /// BackupInterval item.
        /// </summary>
        private void ddlBackupInterval_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (_bSettingsLoaded && _settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
            {
                switch (ddlBackupInterval.SelectedIndex)
                {
                    case 5:
                    case 6:
                    case 7:
                        break;
                    default:
                        DalvoniaGUI.ShowSimpleErrorMessage(DalvoniaErrorCodes.UI_PAGE_ONLINE_WARNING, "");
                        foreach (object item in ddlBackupInterval.Items)
                        {
                            if (((BackupIntervalItem)item).Value == (_settingsObj._Configurations.BackupInterval))
                            {
                                // Setting SelectedItem raises this handler again. The saved
                                // interval then goes through the same index check.
                                ddlBackupInterval.SelectedItem = item;
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the same restriction to throttling. Free, non-premium accounts may pick only
        /// indices 0 to 3, from 16 KB/s (128 kilobit) to 128 KB/s (1 megabit). Any faster choice,
        /// including the maximum at index 8, shows the warning and reselects the entry that matches
        /// ThrottleSpeedBytes.
        /// </summary>
        private void ddlThrottlingSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_bSettingsLoaded && _settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
            {
                switch (ddlThrottlingSpeed.SelectedIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        break;
                    default:
                        DalvoniaGUI.ShowSimpleErrorMessage(DalvoniaErrorCodes.UI_PAGE_ONLINE_WARNING, "");
                        foreach (object item in ddlThrottlingSpeed.Items)
                        {
                            if (((TimeItem)item).Value == (_settingsObj._Configurations.ThrottleSpeedBytes))
                            {
                                // Setting SelectedItem re-enters this handler with the saved
                                // speed's index, which passes through the same check.
                                ddlThrottlingSpeed.SelectedItem = item;
                                break;
                            }
                        }
                        break;
                }
            }
        }
    }
}
