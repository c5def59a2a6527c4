/*
 * Sets up the settings form for the non-premium tier. The backup interval and throttling speed
 * dropdowns stay enabled and are refilled with fixed lists in which some entries carry a
 * premium-only label, and each restores its selection from the loaded configuration in
 * _settingsObj. The schedule, post-backup power action, throttling schedule, connection type and
 * game/battery mode controls are disabled. The throttle limit label is restyled as a warning. Both
 * dropdowns are rebuilt on every call, and the config values must already be loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZetaLongPaths;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Methods

        private void DisablePremiumSettings()
        {
            // ========= BACKUP INTERVAL ============== //
            rdbBackupInterval.Enabled = true;
            ddlBackupInterval.Enabled = true;

            // The five shortest intervals (5 to 120) get the premium-only suffix appended to their
            // display text, while 240, 720 and 1440 are listed plainly.
            List<BackupIntervalItem> iInterval = new List<BackupIntervalItem>();

            string sPremiumNotification = GHelper.GetResourceString("IDS_PREMIUM_ONLY", true);

            iInterval.Add(new BackupIntervalItem(5, GetIntervalString(5) + " " + sPremiumNotification));
            iInterval.Add(new BackupIntervalItem(15, GetIntervalString(15) + " " + sPremiumNotification));
            iInterval.Add(new BackupIntervalItem(30, GetIntervalString(30) + " " + sPremiumNotification));
            iInterval.Add(new BackupIntervalItem(60, GetIntervalString(60) + " " + sPremiumNotification));
            iInterval.Add(new BackupIntervalItem(120, GetIntervalString(120) + " " + sPremiumNotification));
            iInterval.Add(new BackupIntervalItem(240, GetIntervalString(240)));
            iInterval.Add(new BackupIntervalItem(720, GetIntervalString(720)));
            iInterval.Add(new BackupIntervalItem(1440, GetIntervalString(1440)));

            ddlBackupInterval.DataSource = iInterval;
            ddlBackupInterval.DisplayMember = "Name";
            ddlBackupInterval.ValueMember = "Value";
            // Width is set before Left so the dropdown sits 2 pixels to the right of
            // lblRunEveryDesc.
            ddlBackupInterval.Width = 175;
            ddlBackupInterval.Left = lblRunEveryDesc.Right + 2;

            try
            {
                // With a config file present, the saved BackupInterval is matched against item
                // values. If nothing matches, the loop selects nothing and the selection left by
                // binding stays. Without the file, Items[1] is chosen, which is the 15 entry.
                if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.ConfigPath))
                {
                    foreach (BackupIntervalItem fRow in ddlBackupInterval.Items)
                    {
                        if (fRow.Value == _settingsObj._Configurations.BackupInterval)
                        {
                            ddlBackupInterval.SelectedItem = fRow;

                            break;
                        }
                    }
                }
                else ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[1];
            }
            catch (Exception)
            {
                // Any exception during lookup, including a failed path check or config access,
                // falls back to the first entry, value 5.
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
            }
            // ========= SCHEDULE MODE ========= //

            rdbSchedule.Enabled = false;
            ddlScheduleStartHour.Enabled = false;
            ddlScheduleStartMin.Enabled = false;
            ddlScheduleStartAMPM.Enabled = false;

            ckbEnableScheduleEnd.Enabled = false;
            ddlScheduleEndHour.Enabled = false;
            ddlScheduleEndMin.Enabled = false;
            ddlScheduleEndAMPM.Enabled = false;

            cbkMon.Enabled = false;
            cbkTue.Enabled = false;
            cbkWed.Enabled = false;
            cbkThu.Enabled = false;
            cbkFri.Enabled = false;
            cbkSat.Enabled = false;
            cbkSun.Enabled = false;

            // ========= POST BACKUP ========= //

            ckbPostBackupPowerActions.Enabled = false;
            rdbShutdown.Enabled = false;
            // Shutdown is checked even though every power option is disabled, so a defined action
            // is shown.
            rdbShutdown.Checked = true;
            rdbRestart.Enabled = false;
            rdbHibernate.Enabled = false;
            rdbLogoff.Enabled = false;
            ckbForceClose.Enabled = false;
            imgForceCloseWarning.Enabled = false;

            // ========= BACKUP SETTINGS ========= //

            ddlFullScanInterval.Enabled = false;
            ckbSettingsEnableThrottling.Enabled = false;

            List<TimeItem> iSpeed = new List<TimeItem>();

            // Each value is 128 times the number given to GetSpeedString, for example 128 * 1024 =
            // 131072, which is compared with ThrottleSpeedBytes below. Entries from 2048 upward
            // and the -1 maximum-speed entry carry the premium-only suffix.
            iSpeed.Add(new TimeItem(128 * 128, GetSpeedString(128)));
            iSpeed.Add(new TimeItem(128 * 256, GetSpeedString(256)));
            iSpeed.Add(new TimeItem(128 * 512, GetSpeedString(512)));
            iSpeed.Add(new TimeItem(128 * 1024, GetSpeedString(1024)));
            iSpeed.Add(new TimeItem(128 * 2048, GetSpeedString(2048) + " " + sPremiumNotification));
            iSpeed.Add(new TimeItem(128 * 4096, GetSpeedString(4096) + " " + sPremiumNotification));
            iSpeed.Add(new TimeItem(128 * 8192, GetSpeedString(8192) + " " + sPremiumNotification));
            iSpeed.Add(new TimeItem(128 * 16384, GetSpeedString(16384) + " " + sPremiumNotification));
            iSpeed.Add(new TimeItem(-1, GHelper.GetResourceString("IDS_MAX_SPEED", true) + " " + sPremiumNotification));

            ddlThrottlingSpeed.DataSource = iSpeed;
            ddlThrottlingSpeed.DisplayMember = "Name";
            ddlThrottlingSpeed.ValueMember = "Value";

            ddlThrottlingSpeed.Enabled = true;
            ddlThrottlingSpeed.Width = 200;

            // Unlike the interval lookup, this matching has no try/catch, so a failure reading the
            // configuration propagates to the caller. A stored speed not in the list leaves the
            // selection as binding left it.
            foreach (TimeItem iRow in ddlThrottlingSpeed.Items)
            {
                if (iRow.Value == _settingsObj._Configurations.ThrottleSpeedBytes)
                {
                    ddlThrottlingSpeed.SelectedItem = iRow;
                    break;
                }
            }

            ckbSettingsEnableThrottlingSchedule.Enabled = false;
            ddlThrottlingStartHour.Enabled = false;
            ddlThrottlingStartMin.Enabled = false;
            ddlThrottlingStartAMPM.Enabled = false;
            ddlThrottlingEndHour.Enabled = false;
            ddlThrottlingEndMin.Enabled = false;
            ddlThrottlingEndAMPM.Enabled = false;

            ckbWIFI.Enabled = false;
            ckbLAN.Enabled = false;
            ckb3G.Enabled = false;
            ckbEnableGameMode.Enabled = false;
            ckbEnableBatteryMode.Enabled = false;

            lblLimit.Text = GHelper.GetResourceString("IDS_THROTTLE_LIMIT_FREE_INFO", true);
            // A new Font is built from the current family, size and unit with only the style
            // changed to bold. The color comes from the theme's warning-text id.
            lblLimit.Font = new Font(lblLimit.Font.FontFamily, lblLimit.Font.Size, FontStyle.Bold, lblLimit.Font.Unit);
            lblLimit.ForeColor = ThemeLoader.GetColor(ColorIds.ColorIdFBrowserWarningText);
        }

        #endregion
    }
}
