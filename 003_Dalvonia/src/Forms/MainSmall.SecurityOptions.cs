/*
 * Builds and maintains the backup settings wizard page. InitSecurityOptions sets the localized
 * texts, images, the throttle speed list and the first layout. LoadSecurityOptionsPage then hides
 * rows and panels based on machine policy, activation state and online settings.
 * UpdateIntervalOnGUI and UpdateEncryptionOnGUI refresh the schedule and encryption lines.
 * Sections are stacked by copying Top values, so hiding a panel means moving the panels below it
 * into its place.
 */
using System;
using System.Collections.Generic;

namespace Dalvonia.Forms
{
    public partial class MainSmall
    {
        //Method to initialize Language in Security Options Page.
        private void InitSecurityOptions()
        {
            lblSecurityOptTitle.Text = GHelper.GetResourceString("IDS_BACKUP_SETTINGS", true);
            lblSecurityOpEdit.Text = GHelper.GetResourceString("CONFIRM_OPTIONS", true);
            
            imgSchedule.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("SCHEDULE_ICON", this);
            imgSecurity.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("SECURITY_ICON", this);
            
            lblSecurityOpEditSchedule.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_1", true);
            // "$interval$" in the resource text is replaced by the formatted backup interval.
            // UpdateIntervalOnGUI does the same and also covers interval backups being off.
            lblSecurityOpScheduleText.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_INTERVAL", true).Replace("$interval$", GHelper.TimeFormat(_settingsObj._Configurations.BackupInterval));

            lnkSchedule.Text = "(" + GHelper.GetResourceString("LINK_CHANGE", true) + ")";
            // Change links sit 5 pixels to the right of their label once its text is set.
            lnkSchedule.Left = lblSecurityOpScheduleText.Right + 5;

            lblSecurityOpOptions.Text = GHelper.GetResourceString("SECURITY_OPTIONS", true);
            lblSecurityOpOptionsText.Text = GHelper.GetResourceString("SECURITY_OPTIONS_TEXT", true);
            lnkEncryptionPassword.Text = "(" + GHelper.GetResourceString("LINK_CHANGE", true) + ")";
            lnkEncryptionPassword.Left = lblSecurityOpOptionsText.Right + 5;

            toolTip1.SetToolTip(btnSecurityOptionsBack, GHelper.GetResourceString("BTN_BACK", true));
            btnSecurityOptionsBack.Text = GHelper.GetResourceString("BTN_BACK", true);
            toolTip1.SetToolTip(btnFinish, GHelper.GetResourceString("BTN_NEXT", true));
            btnFinish.Text = GHelper.GetResourceString("BTN_NEXT", true);

            btnSecurityOptionsBack.Image = (System.Drawing.Image)GHelper.GetResourceImage("IMG_BACK", this);
            btnFinish.Image = (System.Drawing.Image)GHelper.GetResourceImage("IMG_NEXT", this);

            lblThrottleInfoWizard.Text = GHelper.GetResourceString("LIMIT", true);
            ckbThrottleEnableWIzard.Text = GHelper.GetResourceString("ENABLE_THROTTLING", true);
            lblThrottleSpeedWizInfo.Text = GHelper.GetResourceString("THROTTLE_UPLOAD", true);
            ImgWizThrottle.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("BANDWIDTH", this);

            // Throttle choices: Value is 128 times the listed number, and Name is GetSpeedString
            // of that number. Example: 1024 gives Value 131,072. The "/ 1" divisions leave each
            // number unchanged.
            List<TimeItem> liInterval = new List<TimeItem>()
            {
                new TimeItem(128 * 128, GetSpeedString(128 / 1)),
                new TimeItem(128 * 256, GetSpeedString(256/ 1)),
                new TimeItem(128 * 512, GetSpeedString(512 / 1)),
                new TimeItem(128 * 1024, GetSpeedString(1024 / 1)),
                new TimeItem(128 * 2048, GetSpeedString(2048 / 1)),
                new TimeItem(128 * 4096, GetSpeedString(4096 / 1)),
                new TimeItem(128 * 8192, GetSpeedString(8192 / 1)),
                new TimeItem(128 * 16384, GetSpeedString(16384 / 1)),
            };

            // DisplayMember and ValueMember are the names of TimeItem's public properties, so
            // renaming those properties breaks the binding.
            ddlThrottleSpeedWiz.DataSource = liInterval;
            ddlThrottleSpeedWiz.DisplayMember = "Name";
            ddlThrottleSpeedWiz.ValueMember = "Value";

            ddlThrottleSpeedWiz.Left = lblThrottleSpeedWizInfo.Right + 5;
            // Top is the label's Top minus the absolute half-height difference. Example: a label
            // 30 high and a combo 20 high give label Top - 5.
            ddlThrottleSpeedWiz.Top = lblThrottleSpeedWizInfo.Top - System.Math.Abs((lblThrottleSpeedWizInfo.Height / 2) - (ddlThrottleSpeedWiz.Height / 2));

            // Throttling starts off, with the speed list disabled until the box is checked.
            ckbThrottleEnableWIzard.Checked = false;
            ddlThrottleSpeedWiz.Enabled = false;

            lblSecHybrid.Text = GHelper.GetResourceString("IDS_HYBRID_BACKUP", true);
            lblSecHybridInfo.Text = GHelper.GetResourceString("IDS_HYBRID_INFO", true);

            // The resource text is cut at the first "$", dropping that marker and everything after
            // it.
            int iPos = lblSecHybridInfo.Text.IndexOf('$');

            if (iPos != -1)
                lblSecHybridInfo.Text = lblSecHybridInfo.Text.Remove(iPos, lblSecHybridInfo.Text.Length - iPos);

            // A MaximumSize height of 0 limits only the width, keeping the label's right edge 20
            // pixels inside the panel. The setup link is then placed 2 pixels below the label's
            // bottom.
            lblSecHybridInfo.MaximumSize = new System.Drawing.Size(pnlSecurityOptions.Width - 20 - lblSecHybridInfo.Left, 0);
            lnkSetupHybrid.Left = lblSecHybridInfo.Left;
            lnkSetupHybrid.Top = lblSecHybridInfo.Bottom + 2;
            
            imgSecHybrid.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("BANDWIDTH", this);
            lnkSetupHybrid.Text = "(" + GHelper.GetResourceString("IDS_SETUP_HYBRID", true) + ")";
            imgSecHybrid.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("HYBRID_BLUE", this);

            // The hybrid section is hidden when the online AllowHybridBackup setting is 0.
            if (Convert.ToInt32(_settingsObj.GetValue("Hybrid:AllowHybridBackup", Settings.SettingsType.OnlineSetting)) == 0)
            {
                pnlSecHybridContainer.Visible = false;
            }

            // Intelligent archive hides encryption. Throttle moves up to encryption's Top, and
            // hybrid moves to encryption's Bottom.
            if (_settingsObj._OnlineSettings.IsIntelligentArchive)
            {
                pnlEncryptionContainer.Visible = false;
                pnlWizThrottleContainer.Top = pnlEncryptionContainer.Top;
                pnlSecHybridContainer.Top = pnlEncryptionContainer.Bottom;
            }

            LoadBackupSettingsColors();
        }
        /// <summary>
        /// Refreshes the schedule text, then adjusts the page. The schedule row is hidden when the
        /// machine info loaded from disk has a policy. The encryption panel is hidden when custom
        /// encryption is not allowed or for intelligent archive. The security row is hidden in the
        /// managed states. Netbook mode shows scroll bars.
        /// </summary>
        private void LoadSecurityOptionsPage()
        {
            UpdateIntervalOnGUI();

            var oMachineInfo = new CommonTypes.MachineInfo();
            oMachineInfo.bloadMachineInfoFromDisk();

            if (oMachineInfo.bIsHasPolicy)
            {
                lblSecurityOpEditSchedule.Visible = false;
                lblSecurityOpScheduleText.Visible = false;
                imgSchedule.Visible = false;
                lnkSchedule.Visible = false;
                // The security row moves up into the hidden schedule row's positions.
                imgSecurity.Top = imgSchedule.Top;
                lblSecurityOpOptions.Top = lblSecurityOpEditSchedule.Top;
                lblSecurityOpOptionsText.Top = lblSecurityOpScheduleText.Top;
                lnkEncryptionPassword.Top = lnkSchedule.Top;

            }

            // The Visible check keeps the panels from being moved twice. Hybrid takes throttle's
            // Top before throttle takes encryption's Top; reversing these two lines would put both
            // panels at the same Top.
            if (!_settingsObj._OnlineSettings.AllowCustomEncryption && pnlEncryptionContainer.Visible)
            {
                pnlEncryptionContainer.Visible = false;
                pnlSecHybridContainer.Top = pnlWizThrottleContainer.Top;
                pnlWizThrottleContainer.Top = pnlEncryptionContainer.Top;
            }

            if (this._bIsNetBookMode)
            {
               ShowScrollBars();
            }

            // The activation state is loaded before it is checked below.
            _settingsObj.LoadState();

            if (_settingsObj._State == Settings.ActivationState.ManagedState || _settingsObj._State == Settings.ActivationState.ExpiredManagedState)
            {
                lblSecurityOpOptions.Visible = false;
                imgSecurity.Visible = false;
                lblSecurityOpOptionsText.Visible = false;
                lnkEncryptionPassword.Visible = false;
            }

            if (_settingsObj._OnlineSettings.IsIntelligentArchive)
            {
                pnlEncryptionContainer.Visible = false;
                pnlWizThrottleContainer.Top = pnlEncryptionContainer.Top;
                pnlSecHybridContainer.Top = pnlEncryptionContainer.Bottom;
            }
        }

        /// <summary>
        /// Shows the interval text, or the no-interval text when interval backups are off. The link
        /// is moved afterwards because the label width changes with the text.
        /// </summary>
        public void UpdateIntervalOnGUI()
        {
            if (_settingsObj._Configurations.EnableBackupInterval)
            {
                lblSecurityOpScheduleText.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_INTERVAL", true).Replace("$interval$", GHelper.TimeFormat(_settingsObj._Configurations.BackupInterval));
            }
            else
            {
                lblSecurityOpScheduleText.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_INTERVAL2", true);
            }

            lnkSchedule.Left = lblSecurityOpScheduleText.Right + 5;
        }

        public void UpdateEncryptionOnGUI()
        {
            // A null or empty encryption password picks the default text; any set password picks
            // the "_1" variant.
            if (String.IsNullOrEmpty(_settingsObj._OnlineSettings.EncryptionPassword))
            {
                lblSecurityOpOptionsText.Text = GHelper.GetResourceString("SECURITY_OPTIONS_TEXT", true);
            }
            else
            {
                lblSecurityOpOptionsText.Text = GHelper.GetResourceString("SECURITY_OPTIONS_TEXT_1", true);
            }
        }
    }
}
