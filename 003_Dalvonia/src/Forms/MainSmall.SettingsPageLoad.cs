/*
 * Fills the settings page controls from the stored configuration, drives a pair of form-level
 * scroll bars that move the current page panel, and clears the storage meters on the dashboard.
 * LoadSettingsPage reads mostly from _settingsObj, converts stored values into dropdown
 * selections, checkbox states, visibility and enablement, and calls the hybrid and premium helpers
 * to bring dependent controls in line. The _bSettingsLoaded flag is false for the whole of the
 * load and true only once it has finished. ShowScrollBars builds new scroll bars whenever the form
 * was shrunk, and both bars report to vsb_ValueChanged, which moves the panel returned by
 * GetPage(_CurrentPage). The two reset methods zero the width of each meter bar and blank their
 * totals.
 */
using System;
using System.Windows.Forms;



using Microsoft.Win32;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// For Settings Page
        /// </summary>
        private void LoadSettingsPage()
        {
            // Whether the mobile apps button shows comes first from the settings object.
            btnSettingsMobile.Visible = _settingsObj.IsShowMobileApps();

            // For Intelli the online Mobiles setting can only hide a button that is already
            // visible; it can never show one the first check hid.
            if (Settings.GetInstance().IsIntelli() && btnSettingsMobile.Visible)
            {
                btnSettingsMobile.Visible = Settings.GetInstance()._OnlineSettings.Mobiles;
            }

            // Set to false before any control is changed. It becomes true again only on the last
            // line of the method, so an exception part way through leaves it false.
            _bSettingsLoaded = false;
            //Sizes and Locations

            pnlSettingsThrottle.Size = pnlSettingsMobile.Size = pnlSettingsSchedule.Size;
            // Chained assignment runs right to left: the schedule panel's size and location go to
            // the mobile panel and then to the throttle panel, so all three panels share one spot
            // and are switched by visibility.
            pnlSettingsThrottle.Location = pnlSettingsMobile.Location = pnlSettingsSchedule.Location;

            // ConnectionsType splits the stored AllowedConnectionsTypes value into LAN, Wi-Fi and
            // 3G flags. Each checkbox is set explicitly both ways, so nothing from an earlier load
            // of the page carries over.
            ConnectionsType conType = new ConnectionsType(_settingsObj._Configurations.AllowedConnectionsTypes);

            if (conType.IsLAN)
            {
                ckbLAN.Checked = true;
            }
            else
            {
                ckbLAN.Checked = false;
            }

            if (conType.IsWiFi)
            {
                ckbWIFI.Checked = true;
            }
            else
            {
                ckbWIFI.Checked = false;
            }

            if (conType.Is3G)
            {
                ckb3G.Checked = true;
            }
            else
            {
                ckb3G.Checked = false;
            }

            // Defaults come before the lookups: the last speed item and the first item of each
            // time list. A stored value that matches no item leaves its default selected. Every
            // list must already hold items, because Items[0] or Items[Count - 1] on an empty list
            // throws.
            ddlThrottlingSpeed.SelectedItem = ddlThrottlingSpeed.Items[ddlThrottlingSpeed.Items.Count - 1];
            ddlThrottlingStartHour.SelectedItem = ddlThrottlingStartHour.Items[0];
            ddlThrottlingStartMin.SelectedItem = ddlThrottlingStartMin.Items[0];
            ddlThrottlingStartAMPM.SelectedItem = ddlThrottlingStartAMPM.Items[0];
            ddlThrottlingEndHour.SelectedItem = ddlThrottlingEndHour.Items[0];
            ddlThrottlingEndMin.SelectedItem = ddlThrottlingEndMin.Items[0];
            ddlThrottlingEndAMPM.SelectedItem = ddlThrottlingEndAMPM.Items[0];

            if (_settingsObj._Configurations.ThrottleEnabled)
            {
                // The first TimeItem whose Value equals ThrottleSpeedBytes is selected. This
                // happens even though the speed list is later enabled only in this branch.
                foreach (MainSmall.TimeItem ti in ddlThrottlingSpeed.Items)
                {
                    if (ti.Value == _settingsObj._Configurations.ThrottleSpeedBytes)
                    {
                        ddlThrottlingSpeed.SelectedItem = ti;
                        break;
                    }
                }
                // Throttling on enables the speed list and the schedule checkbox. The six schedule
                // time lists are enabled only when timed throttling is also stored as on.
                ddlThrottlingSpeed.Enabled = true;
                ckbSettingsEnableThrottling.Checked = true;
                ckbSettingsEnableThrottlingSchedule.Enabled = true;
                if (_settingsObj._Configurations.EnableTimedThrottling)
                {
                    ckbSettingsEnableThrottlingSchedule.Checked = true;
                    ddlThrottlingStartHour.Enabled = true;
                    ddlThrottlingStartMin.Enabled = true;
                    ddlThrottlingStartAMPM.Enabled = true;
                    ddlThrottlingEndHour.Enabled = true;
                    ddlThrottlingEndMin.Enabled = true;
                    ddlThrottlingEndAMPM.Enabled = true;

                    // Times are minutes since midnight, and 720 minutes (12 hours) splits AM from
                    // PM. checkHour takes 12 off afternoon hours to give a 12-hour clock value.
                    int checkHour = 0;
                    if (_settingsObj._Configurations.ThrottleStartTime >= 720)
                    {
                        checkHour = 12;
                    }
                    // The remainder is taken off before dividing, which leaves whole hours. Worked
                    // example, 810: 810 % 60 = 30, (810 - 30) / 60 = 13, 13 - 12 = 1, minute 30,
                    // AM/PM value 1, so 1:30 PM. Values from 720 to 779 give 12 - 12 = 0.
                    int sHour = (((int)(_settingsObj._Configurations.ThrottleStartTime - _settingsObj._Configurations.ThrottleStartTime % 60) / 60) - checkHour);
                    
                    foreach (MainSmall.TimeItem ti in ddlThrottlingStartHour.Items)
                    {
                        if (ti.Value == sHour)
                        {
                            ddlThrottlingStartHour.SelectedItem = ti;
                            break;
                        }
                    }
                    
                    // The minute is the remainder after whole hours, 0 to 59 for a time that is
                    // not negative. It is matched against the minute items by Value.
                    int sMin = (_settingsObj._Configurations.ThrottleStartTime) % 60;
                    foreach (MainSmall.TimeItem ti in ddlThrottlingStartMin.Items)
                    {
                        if (ti.Value == sMin)
                        {
                            ddlThrottlingStartMin.SelectedItem = ti;
                            break;
                        }
                    }
                    
                    // The AM/PM list is matched by Value: 0 below 720 and 1 from 720 upward.
                    int sStart = (_settingsObj._Configurations.ThrottleStartTime < 720) ? 0 : 1;
                    foreach (MainSmall.TimeItem ti in ddlThrottlingStartAMPM.Items)
                    {
                        if (ti.Value == sStart)
                        {
                            ddlThrottlingStartAMPM.SelectedItem = ti;
                            break;
                        }
                    }

                    // checkHour is reset before the end time is worked out, so the start time's
                    // 12-hour shift cannot carry over to it.
                    checkHour = 0;
                    if (_settingsObj._Configurations.ThrottleEndTime >= 720)
                    {
                        checkHour = 12;
                    }

                    // Same arithmetic as the start hour. For example, 1380 gives (1380 - 0) / 60 =
                    // 23 and 23 - 12 = 11, which with AM/PM value 1 is 11:00 PM.
                    int eHour = (((int)(_settingsObj._Configurations.ThrottleEndTime - _settingsObj._Configurations.ThrottleEndTime % 60) / 60) - checkHour);

                    foreach (MainSmall.TimeItem ti in ddlThrottlingEndHour.Items)
                    {
                        if (ti.Value == eHour)
                        {
                            ddlThrottlingEndHour.SelectedItem = ti;
                            break;
                        }
                    }
                    int eMin = (_settingsObj._Configurations.ThrottleEndTime) % 60;

                    foreach (MainSmall.TimeItem ti in ddlThrottlingEndMin.Items)
                    {
                        if (ti.Value == eMin)
                        {
                            ddlThrottlingEndMin.SelectedItem = ti;
                            break;
                        }
                    }
                    int eStart = (_settingsObj._Configurations.ThrottleEndTime < 720) ? 0 : 1;
                    foreach (MainSmall.TimeItem ti in ddlThrottlingEndAMPM.Items)
                    {
                        if (ti.Value == eStart)
                        {
                            ddlThrottlingEndAMPM.SelectedItem = ti;
                            break;
                        }
                    }
                }
                else
                {
                    // With throttling on but no schedule, the time lists are disabled and keep the
                    // first-item defaults chosen above.
                    ckbSettingsEnableThrottlingSchedule.Checked = false;
                    ddlThrottlingStartHour.Enabled = false;
                    ddlThrottlingStartMin.Enabled = false;
                    ddlThrottlingStartAMPM.Enabled = false;
                    ddlThrottlingEndHour.Enabled = false;
                    ddlThrottlingEndMin.Enabled = false;
                    ddlThrottlingEndAMPM.Enabled = false;
                }
            }
            else
            {
                // With throttling off, the schedule checkbox is unchecked and disabled as well, so
                // a schedule cannot be turned on without throttling first.
                ckbSettingsEnableThrottling.Checked = false;
                ckbSettingsEnableThrottlingSchedule.Enabled = false;
                ckbSettingsEnableThrottlingSchedule.Checked = false;
                ddlThrottlingSpeed.Enabled = false;
                ddlThrottlingStartHour.Enabled = false;
                ddlThrottlingStartMin.Enabled = false;
                ddlThrottlingStartAMPM.Enabled = false;
                ddlThrottlingEndHour.Enabled = false;
                ddlThrottlingEndMin.Enabled = false;
                ddlThrottlingEndAMPM.Enabled = false;
            }

            // Mono has no power status (it throws there): no battery is shown, as the tray does.
            if (Platforms.Platform.IsNixRunning() || SystemInformation.PowerStatus.BatteryChargeStatus == BatteryChargeStatus.NoSystemBattery)
            {
                // Label and checkbox are hidden together.
                ckbEnableBatteryMode.Visible = false;
                lblBatteryModeDesc.Visible = false;
                // Hidden, it still keeps the saved value that Save writes back.
                ckbEnableBatteryMode.Checked = _settingsObj._Configurations.AllowBatteryMode;
            }
            else
            {
                // On a machine with a battery the checkbox simply mirrors AllowBatteryMode.
                ckbEnableBatteryMode.Visible = true;
                lblBatteryModeDesc.Visible = true;
                if (_settingsObj._Configurations.AllowBatteryMode)
                {
                    ckbEnableBatteryMode.Checked = true;
                }
                else
                {
                    ckbEnableBatteryMode.Checked = false;
                }
            }

            // Game mode is a direct copy of the stored flag.
            if (_settingsObj._Configurations.Gamemode)
            {
                ckbEnableGameMode.Checked = true;
            }
            else
            {
                ckbEnableGameMode.Checked = false;
            }

            // The full-scan list defaults to its first item, then takes the BackupIntervalItem
            // whose Value equals FullScanInterval, if there is one.
            ddlFullScanInterval.SelectedItem = ddlFullScanInterval.Items[0];
            foreach (MainSmall.BackupIntervalItem bi in ddlFullScanInterval.Items)
            {
                if (bi.Value == _settingsObj._Configurations.FullScanInterval)
                {
                    ddlFullScanInterval.SelectedItem = bi;
                    break;
                }
            }

            // Interval mode and schedule mode are set as opposite radio states. In interval mode
            // the interval list is filled in, and every schedule and power-action control is reset
            // to its default and disabled, so stored schedule values are not shown.
            if (_settingsObj._Configurations.EnableBackupInterval)
            {
                rdbBackupInterval.Checked = true;
                rdbSchedule.Checked = false;
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];

                foreach (BackupIntervalItem bi in ddlBackupInterval.Items)
                {
                    if (bi.Value == _settingsObj._Configurations.BackupInterval)
                    {
                        ddlBackupInterval.SelectedItem = bi;
                        break;
                    }
                }
                ddlBackupInterval.Enabled = true;
                ddlScheduleStartHour.Enabled = false;
                ddlScheduleStartHour.SelectedItem = ddlScheduleStartHour.Items[0];

                ddlScheduleStartMin.Enabled = false;
                ddlScheduleStartMin.SelectedItem = ddlScheduleStartMin.Items[0];

                ddlScheduleStartAMPM.Enabled = false;
                ddlScheduleStartAMPM.SelectedItem = ddlScheduleStartAMPM.Items[0];
                ckbEnableScheduleEnd.Enabled = false;

                ddlScheduleEndHour.Enabled = false;
                ddlScheduleEndHour.SelectedItem = ddlScheduleEndHour.Items[0];

                ddlScheduleEndMin.Enabled = false;
                ddlScheduleEndMin.SelectedItem = ddlScheduleEndMin.Items[0];

                ddlScheduleEndAMPM.Enabled = false;
                ddlScheduleEndAMPM.SelectedItem = ddlScheduleEndAMPM.Items[0];

                // The power-action checkbox is unchecked here whatever PostBackupPowerActions
                // holds, and Shutdown is chosen as the default radio.
                ckbPostBackupPowerActions.Checked = false;
                rdbShutdown.Checked = true;
                rdbRestart.Checked = false;
                rdbHibernate.Checked = false;
                rdbLogoff.Checked = false;
                ckbForceClose.Checked = false;

                ckbPostBackupPowerActions.Enabled = false;
                rdbShutdown.Enabled = false;
                rdbRestart.Enabled = false;
                rdbHibernate.Enabled = false;
                rdbLogoff.Enabled = false;
                ckbForceClose.Enabled = false;
                imgForceCloseWarning.Enabled = false;
            }
            else
            {
                // In schedule mode the interval list is reset to its first item and disabled, and
                // the start and end times are decoded from minutes since midnight.
                rdbBackupInterval.Checked = false;
                rdbSchedule.Checked = true;
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
                ddlBackupInterval.Enabled = false;

                // The 12-hour shift is worked out separately for start and end, because one can be
                // AM and the other PM.
                int checkHourStart = 0, checkHourEnd = 0;

                if (_settingsObj._Configurations.ScheduleStartTime >= 720)
                {
                    checkHourStart = 12;
                }
                if (_settingsObj._Configurations.ScheduleEndTime >= 720)
                {
                    checkHourEnd = 12;
                }

                ddlScheduleStartHour.SelectedItem = ddlScheduleStartHour.Items[0];

                foreach (MainSmall.TimeItem ti in ddlScheduleStartHour.Items)
                {
                    // The hour is computed inline for each item with the same formula as
                    // throttling. Worked example, 465: (465 - 45) / 60 = 7, minus 0, so hour 7,
                    // minute 45, AM/PM value 0, which is 7:45 AM.
                    if (ti.Value == (((int)(_settingsObj._Configurations.ScheduleStartTime - _settingsObj._Configurations.ScheduleStartTime % 60) / 60) - checkHourStart))
                    {
                        ddlScheduleStartHour.SelectedItem = ti;
                        break;
                    }
                }

                ddlScheduleStartMin.SelectedItem = ddlScheduleStartMin.Items[0];

                foreach (MainSmall.TimeItem ti in ddlScheduleStartMin.Items)
                {
                    if (ti.Value == ((_settingsObj._Configurations.ScheduleStartTime) % 60))
                    {
                        ddlScheduleStartMin.SelectedItem = ti;
                        break;
                    }
                }
                
                ddlScheduleStartAMPM.SelectedItem = ddlScheduleStartAMPM.Items[0];

                foreach (MainSmall.TimeItem ti in ddlScheduleStartAMPM.Items)
                {
                    if (ti.Value == ((_settingsObj._Configurations.ScheduleStartTime < 720) ? 0 : 1))
                    {
                        ddlScheduleStartAMPM.SelectedItem = ti;
                        break;
                    }
                }

                // End defaults are set before the sign check, so a disabled end still shows the
                // first item in each list.
                ddlScheduleEndHour.SelectedItem = ddlScheduleEndHour.Items[0];
                ddlScheduleEndMin.SelectedItem = ddlScheduleEndMin.Items[0];
                ddlScheduleEndAMPM.SelectedItem = ddlScheduleEndAMPM.Items[0];
                // A negative ScheduleEndTime means the schedule has no end. With -1 the end lists
                // stay on their defaults, are disabled, and the end checkbox is unchecked.
                if (_settingsObj._Configurations.ScheduleEndTime >= 0)
                {
                    foreach (MainSmall.TimeItem ti in ddlScheduleEndHour.Items)
                    {
                        if (ti.Value == (((int)(_settingsObj._Configurations.ScheduleEndTime - _settingsObj._Configurations.ScheduleEndTime % 60) / 60) - checkHourEnd))
                        {
                            ddlScheduleEndHour.SelectedItem = ti;
                            break;
                        }
                    }
                    foreach (MainSmall.TimeItem ti in ddlScheduleEndMin.Items)
                    {
                        if (ti.Value == ((_settingsObj._Configurations.ScheduleEndTime) % 60))
                        {
                            ddlScheduleEndMin.SelectedItem = ti;
                            break;
                        }
                    }
                    foreach (MainSmall.TimeItem ti in ddlScheduleEndAMPM.Items)
                    {
                        if (ti.Value == ((_settingsObj._Configurations.ScheduleEndTime < 720) ? 0 : 1))
                        {
                            ddlScheduleEndAMPM.SelectedItem = ti;
                            break;
                        }
                    }

                    ddlScheduleEndHour.Enabled = true;
                    ddlScheduleEndMin.Enabled = true;
                    ddlScheduleEndAMPM.Enabled = true;
                    ckbEnableScheduleEnd.Checked = true;
                }
                else
                {
                    ddlScheduleEndHour.Enabled = false;
                    ddlScheduleEndMin.Enabled = false;
                    ddlScheduleEndAMPM.Enabled = false;
                    ckbEnableScheduleEnd.Checked = false;
                }
                
                // Power actions are read from the stored flag only in schedule mode.
                ckbPostBackupPowerActions.Checked = _settingsObj._Configurations.PostBackupPowerActions;

                // Shutdown is checked first as a fallback. A BackupPowerActionsType outside 1 to
                // 4, or unchecked power actions, leaves Shutdown as the choice.
                rdbShutdown.Checked = true;
                rdbRestart.Checked = false;
                rdbHibernate.Checked = false;
                rdbLogoff.Checked = false;

                ckbPostBackupPowerActions.Enabled = true;
                // The four radios, the force-close checkbox and its warning image are enabled only
                // while power actions are checked.
                if (ckbPostBackupPowerActions.Checked)
                {
                    rdbShutdown.Enabled = true;
                    rdbRestart.Enabled = true;
                    rdbHibernate.Enabled = true;
                    rdbLogoff.Enabled = true;
                    ckbForceClose.Enabled = true;
                    imgForceCloseWarning.Enabled = true;
                }
                else
                {
                    rdbShutdown.Enabled = false;
                    rdbRestart.Enabled = false;
                    rdbHibernate.Enabled = false;
                    rdbLogoff.Enabled = false;
                    ckbForceClose.Enabled = false;
                    imgForceCloseWarning.Enabled = false;
                }

                if (ckbPostBackupPowerActions.Checked)
                {
                    // Stored type codes map as 1 Shutdown, 2 Restart, 3 Hibernate, 4 Logoff.
                    if (_settingsObj._Configurations.BackupPowerActionsType == 1)
                    {
                        rdbShutdown.Checked = true;
                    }
                    else if (_settingsObj._Configurations.BackupPowerActionsType == 2)
                    {
                        rdbRestart.Checked = true;
                    }
                    else if (_settingsObj._Configurations.BackupPowerActionsType == 3)
                    {
                        rdbHibernate.Checked = true;
                    }
                    else if (_settingsObj._Configurations.BackupPowerActionsType == 4)
                    {
                        rdbLogoff.Checked = true;
                    }
                }
                // ForceClose is loaded even when power actions are unchecked. It then shows its
                // stored value while disabled.
                ckbForceClose.Checked = _settingsObj._Configurations.ForceClose;
            }
            // All seven days start checked. A stored ScheduleDays of 0 is never decoded, so 0
            // shows as every day.
            cbkMon.Checked = cbkTue.Checked = cbkWed.Checked = cbkThu.Checked = cbkFri.Checked = cbkSat.Checked = cbkSun.Checked = true;
            if (_settingsObj._Configurations.ScheduleDays != 0)
            {
                // DaysOfWeek decodes the stored day value. IsAllDays takes a short path; otherwise
                // each day checkbox mirrors its own flag both ways.
                DaysOfWeek weekDays = new DaysOfWeek(_settingsObj._Configurations.ScheduleDays);
                if (weekDays.IsAllDays)
                {
                    cbkMon.Checked = cbkTue.Checked = cbkWed.Checked = cbkThu.Checked = cbkFri.Checked = cbkSat.Checked = cbkSun.Checked = true;
                }
                else
                {
                    if (weekDays.IsSaturday)
                        cbkSat.Checked = true;
                    else
                        cbkSat.Checked = false;
                    if (weekDays.IsSunday)
                        cbkSun.Checked = true;
                    else
                        cbkSun.Checked = false;
                    if (weekDays.IsMonday)
                        cbkMon.Checked = true;
                    else
                        cbkMon.Checked = false;

                    if (weekDays.IsTuesday)
                        cbkTue.Checked = true;
                    else
                        cbkTue.Checked = false;

                    if (weekDays.IsWednesday)
                        cbkWed.Checked = true;
                    else
                        cbkWed.Checked = false;

                    if (weekDays.IsThursday)
                        cbkThu.Checked = true;
                    else
                        cbkThu.Checked = false;

                    if (weekDays.IsFriday)
                        cbkFri.Checked = true;
                    else
                        cbkFri.Checked = false;
                }
            }

            // These checkboxes are direct copies of stored booleans.
            ckbShowHiddenFiles.Checked = _settingsObj._Configurations.ShowHiddenFiles;
            ckbEnableRAWProcessing.Checked = _settingsObj._Configurations.EnableRAWProcessing;
            ckbEnableStreaming.Checked = _settingsObj._Configurations.EnableStream;
            // The thumbnail size is stored in bytes and shown converted by GHelper.BytesToMegas.
            // The text box can be edited only while streaming is checked.
            txtThumbSize.Text = GHelper.BytesToMegas(Settings.GetInstance()._Configurations.thumbSizeBytes).ToString();
            txtThumbSize.Enabled = ckbEnableStreaming.Checked;

            // The three branches are tested in order, so an Intelli build takes the first branch
            // even if context menus or markers are also disabled. Intelli hides the context,
            // marker, RAW and streaming controls and shows the exclude-empty-folders and
            // power-action controls.
            if (Settings.GetInstance().IsIntelli())
            {
                ckbShowContext.Checked = false;
                ckbShowMarkers.Checked = false;
                ckbShowContext.Visible = false;
                ckbShowMarkers.Visible = false;

                ckbEnableRAWProcessing.Visible = false;
                imgRAWToolTip.Visible = false;                
                ckbEnableStreaming.Visible = false;
                lblThubmsSizeInfo.Visible = false;
                txtThumbSize.Visible = false;
                lblThumbSizeUnit.Visible = false;
                // The junction checkbox moves up into the space the hidden RAW checkbox left, and
                // exclude-empty-folders goes 2 pixels below it.
                ckbFollowJunctions.Top = ckbEnableRAWProcessing.Top;
                ckbExcludeEmptyFolders.Top = ckbFollowJunctions.Bottom + 2;
                ckbExcludeEmptyFolders.Checked = _settingsObj._Configurations.ExcludeEmptyFolders;
                ckbExcludeEmptyFolders.Visible = true;
                ckbPostBackupPowerActions.Visible = true;
                rdbShutdown.Visible = true;
                rdbRestart.Visible = true;
                rdbHibernate.Visible = true;
                rdbLogoff.Visible = true;
                ckbForceClose.Visible = true;
                imgForceCloseWarning.Visible = true;
            }
            else if (Settings.GetInstance().IsCMDisabled() || Settings.GetInstance().IsMarkersDisabled())
            {
                // Settings for Brands that have Junctions Support and No Markers
                ckbShowMarkers.Visible = false;
                // Here both shell options are hidden, and their checked state is not changed.
                ckbShowContext.Visible = false;

                // Outside Intelli, exclude-empty-folders is forced to unchecked and hidden, and
                // the power-action controls are hidden even though schedule mode may have enabled
                // them.
                ckbExcludeEmptyFolders.Checked = false;
                ckbExcludeEmptyFolders.Visible = false;
                ckbPostBackupPowerActions.Visible = false;
                rdbShutdown.Visible = false;
                rdbRestart.Visible = false;
                rdbHibernate.Visible = false;
                rdbLogoff.Visible = false;
                ckbForceClose.Visible = false;
                imgForceCloseWarning.Visible = false;
            }
            else
            {
                // Both shell options are shown only on this path. Their checked state comes from
                // the registry rather than from the configuration.
                ckbShowContext.Visible = true;
                ckbShowMarkers.Visible = true;

                ckbExcludeEmptyFolders.Checked = false;
                ckbExcludeEmptyFolders.Visible = false;
                ckbPostBackupPowerActions.Visible = false;
                rdbShutdown.Visible = false;
                rdbRestart.Visible = false;
                rdbHibernate.Visible = false;
                rdbLogoff.Visible = false;
                ckbForceClose.Visible = false;
                imgForceCloseWarning.Visible = false;

                // general behavior
                if (Policy.ReadRegistery(Registry.ClassesRoot, @"CLSID\{9DB6687B-FDB2-4284-AF2A-4562D4EB371D}", "") == null)
                {
                    // A checkbox is checked only when a value can be read under its CLSID key in
                    // HKEY_CLASSES_ROOT, and a null read leaves it unchecked. The marker and
                    // context checkboxes each test their own key.
                    ckbShowMarkers.Checked = false;
                }
                else
                    ckbShowMarkers.Checked = true;
                if (Policy.ReadRegistery(Registry.ClassesRoot, @"CLSID\{88DE42CC-760E-4BF4-B305-0B0B9374A7E3}", "") == null)
                {
                    ckbShowContext.Checked = false;
                }
                else
                    ckbShowContext.Checked = true;
            }

            // For Polar with limited storage devices, junction following is turned off and hidden.
            // Otherwise the checkbox shows the inverse of the stored DontFollowJunctions.
            if (Settings.GetInstance().IsPolar() && Settings.GetInstance()._OnlineSettings.IsStorageDevicesLimited)
            {
                ckbFollowJunctions.Checked = false;
                ckbFollowJunctions.Visible = false;
            }
            else
                ckbFollowJunctions.Checked = !_settingsObj._Configurations.DontFollowJunctions;

            // In server mode, run-on-startup is forced checked and locked, and the delay box is
            // always editable.
            if (_settingsObj.IsServerMode())
            {
                ckbRunOnStartup.CheckState = CheckState.Checked;
                ckbRunOnStartup.Enabled = false;
                numDelay.Enabled = true;
                if (Policy.IsRunDalvoniaOnStartup())
                {
                    // If the startup entry is already enabled, WriteRunCommandInRegistry(true)
                    // writes it again each time the page loads in server mode.
                    Policy.WriteRunCommandInRegistry(true);
                }
            }
            else
            {
                ckbRunOnStartup.Enabled = true;
                // Outside server mode, the checkbox reflects the current startup state from
                // Policy, and the delay can be edited only while it is checked.
                ckbRunOnStartup.CheckState = (Policy.IsRunDalvoniaOnStartup() ? CheckState.Checked : CheckState.Unchecked);
                numDelay.Enabled = ckbRunOnStartup.CheckState == CheckState.Checked;
            }

            // Extension lists and connection options are copied straight from the configuration.
            string forceEx = _settingsObj._Configurations.ForcedVssExt;
            txtVSSExt.Text = forceEx;
            txtBLExts.Text = _settingsObj._Configurations.BlockLevelExt;
            ckbSSL.Checked = _settingsObj._Configurations.EnableSSL;
            ckbMetered.Checked = _settingsObj._Configurations.BackupOnMeteredConnection;
            ckbMultiThreads.Checked = _settingsObj._Configurations.EnableMultiThreadedUpload;

            // Convert.ToInt32 turns a null setting into 0. The multi-thread info link is hidden
            // when EditionMode is 1 or when the brand shows no links.
            if (Convert.ToInt32(_settingsObj.GetValue("AppConfig:EditionMode", Settings.SettingsType.gui_settings)) == 1 || !Settings.GetInstance().IsShowLinkForBrand())
            {
                lnkmultithreadinfo.Visible = false;
            }
            else
            {
                lnkmultithreadinfo.Visible = true;
            }

            // NumericUpDown.Value throws when the value is outside Minimum to Maximum. The catch
            // then falls back to 5 minutes.
            try { numDelay.Value = _settingsObj._Configurations.DelayStartMinutes; }
            catch { numDelay.Value = 5; }

            // Hybrid options are read through s, which is the Settings singleton.
            Settings s = Settings.GetInstance();
            int hybridLimit = 0;
            try
            {
                // A missing or non-numeric MinimumLimitInGB, or one that is not a string, throws
                // during the cast or the parse. The catch then uses 100.
                hybridLimit = int.Parse((string)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB", Settings.SettingsType.gui_settings));
            }
            catch (Exception)
            {
                hybridLimit = 100;
            }

            // Hybrid backup fields are copied as stored, and AddBS is applied to the folder path.
            ckbEnableHybridBackup.Checked = s._Configurations.EnbaleHybridBackup;
            txtHybridLocation.Text = GHelper.AddBS(s._Configurations.HybridBackupFolder);
            ckbHybridLimitSize.Checked = s._Configurations.LimitHybridBackupSize;
            txtHybridPasswordProtectionPassword.Text = s._Configurations.HybridPasswordProtectionPassword;
            txtHybridPasswordProtectionUsername.Text = s._Configurations.HybridPasswordProtectionUserName;
            ckbEnableHybridPasswordProtection.Checked = s._Configurations.EnabledHybridPasswordProtection;


            // A stored size below the minimum is raised and saved at once, so opening the page can
            // write the configuration. For example, a stored 50 with a limit of 100 becomes 100
            // and is saved.
            if (s._Configurations.HybridSizeinGB < hybridLimit)
            {
                s._Configurations.HybridSizeinGB = hybridLimit;
                s.SaveConfig();
            }
            txtSize.Text = s._Configurations.HybridSizeinGB.ToString();
            
            // The handlers are called directly with null sender and args after the values are set,
            // so the hybrid controls' dependent state matches the loaded values. The hybrid
            // handler runs before the size-limit handler.
            ckbEnableHybridBackup_CheckedChanged(null, null);
            ckbLimitSize_CheckedChanged(null, null);

            // Runs after every field above has been filled, so the free-account layout and any
            // enabling it does are applied to controls that already hold their loaded values.
            CheckAndUpdatePremiumValues();

            // The idle state is applied before the flag is raised again on the next line.
            SwitchToSettingsIdleState();

           
            //I should've used CheckChanged event, however that event fires even when checkbox
            //is  CHecked by code also (we dont want that) so used this way, SO settings dont get
            //Save accidently, befor finish loading
            _bSettingsLoaded = true;
        }

        /// <summary>
        /// Shared ValueChanged handler for both form-level bars. It moves the current page panel
        /// against the scroll value, so a vertical value of 120 puts the panel's Top at -120. Any
        /// exception is swallowed, so a scroll event never raises an error.
        /// </summary>
        void vsb_ValueChanged(object sender, EventArgs e)
        {
            VScrollBar vsb = vScrollBarMain as VScrollBar;
            HScrollBar hsb = hScrollBarMain as HScrollBar;
            try
            {
                // Nothing happens when neither bar exists.
                if (vsb == null && hsb == null)
                    return;
              
                // Only the panel for _CurrentPage is moved. Other pages keep whatever offset they
                // had.
                Panel pcurrPanel = GetPage(_CurrentPage);

                if (vsb != null)
                {
                    if (vsb.Value == 0)
                        pcurrPanel.Top = 0;
                    else
                        pcurrPanel.Top = 0 - vsb.Value;

                    // When the panel's bottom lines up with the client bottom and a horizontal bar
                    // exists, the panel moves up by that bar's height so the last rows are not
                    // hidden under it. For example, Top -200 with a bar 17 pixels high becomes
                    // -217.
                    if (pcurrPanel.Bottom == ClientRectangle.Bottom)
                    {
                        if (vsb.Value != 0)
                        {
                            if (hsb != null)
                            {
                                int shiftby = pcurrPanel.Top - hsb.Height;

                                pcurrPanel.Top = shiftby;
                            }
                        }
                    }
                }

                // The horizontal offset is handled the same way as the vertical one, using Left,
                // Right and the vertical bar's width.
                if (hsb != null)
                {
                    if (hsb.Value == 0)
                        pcurrPanel.Left = 0;
                    else
                        pcurrPanel.Left = 0 - hsb.Value;

                    if (pcurrPanel.Right == ClientRectangle.Right)
                    {
                        if (hsb.Value != 0)
                        {
                            if (vsb != null)
                            {
                                int shiftby = (pcurrPanel.Left) - vsb.Width;

                                pcurrPanel.Left = shiftby;
                            }
                        }
                    }
                }
                // A refresh redraws the panel at its new position right away.
                pcurrPanel.Refresh();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Each call removes any existing bar from Controls and sets the field to null, then builds
        /// a new bar, so the creation branch runs every time its adjustment flag is set.
        /// </summary>
        void ShowScrollBars()
        {
            try
            {
                // Nothing changes unless the form had to be shrunk in height or width.
                if (!_FormHeightAdjusted && !_FormWidthAdjusted)
                {
                    return;
                }

                if (_FormHeightAdjusted)
                {
                    CoreStaticMembers.ologger.LogToFile("Displaying vertical scroll bar");

                    if (vScrollBarMain != null)
                    {
                        try
                        {
                            //remove the previous instance
                            this.Controls.Remove(vScrollBarMain);
                        }
                        catch (Exception){}

                        vScrollBarMain = null;
                    }

                    if (!_bVScrollBarAdded || vScrollBarMain == null)
                    {
                        // AutoScrollPosition.Y is zero or negative, so Math.Abs turns it into a
                        // positive starting value. Maximum is the dashboard's overflow past the
                        // client area plus _maxRetries, which is also used as both scroll steps.
                        vScrollBarMain = new VScrollBar()
                        {
                            Dock = DockStyle.Right,
                            Maximum = Math.Abs(pnlDashboard.Height - ClientRectangle.Height + _maxRetries),
                            LargeChange = _maxRetries,
                            SmallChange = _maxRetries,
                            Value = Math.Abs(pnlDashboard.AutoScrollPosition.Y)
                        };

                        // The same handler serves both bars and works out the direction itself.
                        vScrollBarMain.ValueChanged += new EventHandler(vsb_ValueChanged);
                        this.Controls.Add(vScrollBarMain);
                        vScrollBarMain.Visible = true;
                        vScrollBarMain.BringToFront();
                        _bVScrollBarAdded = true;
                    }
                    else if (vScrollBarMain != null)
                    {
                        vScrollBarMain.BringToFront();
                        vScrollBarMain.Value = 0;
                    }
                }

                if (_FormWidthAdjusted)
                {
                    CoreStaticMembers.ologger.LogToFile("Displaying horizontal scroll bar");
                    if (hScrollBarMain != null)
                    {
                        try
                        {
                            //remove the previous instance
                            this.Controls.Remove(hScrollBarMain);
                        }
                        catch (Exception){}

                        hScrollBarMain = null;
                    }

                    if (!_bHScrollBarAdded || hScrollBarMain == null)
                    {
                        // Worked example: a dashboard 1200 pixels wide in an 800-pixel client
                        // gives Maximum |1200 - 800 + 550| = 950. With LargeChange 550 the highest
                        // value a user can reach is 950 - 550 + 1 = 401, which is about the
                        // 400-pixel overflow.
                        hScrollBarMain = new HScrollBar()
                        {
                            Dock = DockStyle.Bottom,
                            Maximum = Math.Abs(pnlDashboard.Width - ClientRectangle.Width + 550),
                            LargeChange = 550,
                            SmallChange = 550,
                            Value = Math.Abs(pnlDashboard.AutoScrollPosition.X)
                        };

                        hScrollBarMain.ValueChanged += new EventHandler(vsb_ValueChanged);
                        this.Controls.Add(hScrollBarMain);
                        hScrollBarMain.Visible = true;
                        hScrollBarMain.BringToFront();
                        _bHScrollBarAdded = true;
                    }
                    else if (hScrollBarMain != null)
                    {
                        hScrollBarMain.BringToFront();
                        hScrollBarMain.Value = 0;
                    }
                }

                // When both bars exist, each Maximum grows by the other bar's thickness, so the
                // strip covered by the other bar can also be scrolled into view.
                if (vScrollBarMain != null && hScrollBarMain != null)
                {
                    vScrollBarMain.Maximum += hScrollBarMain.Height;
                    hScrollBarMain.Maximum += vScrollBarMain.Width;
                }

                // The bars are brought to the front last, so page panels added or moved earlier do
                // not cover them.
                if (vScrollBarMain != null)
                {
                    vScrollBarMain.BringToFront();
                }

                if (hScrollBarMain != null)
                {
                    hScrollBarMain.BringToFront();
                }
            }
            catch (Exception){}

        }

        /// <summary>
        /// The upgrade links and the interval info label are shown only to accounts that are free
        /// and not premium. The layout then changes and the premium controls are disabled or
        /// enabled to match.
        /// </summary>
        private void CheckAndUpdatePremiumValues()
        {
            //free accounts
            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
            {
                // For a free account the full-scan label and list go 2 pixels below the visible
                // info label.
                lnkPremiumPerformance.Visible = true;
                lblIntervalInfo.Visible = true;
                lnkPremiumSchedule.Visible = true;

                lblFullScanInterval.Top = lblIntervalInfo.Bottom + 2;
                ddlFullScanInterval.Top = lblFullScanInterval.Top;
                DisablePremiumSettings();
            }
            else
            {
                // For other accounts the info label is hidden, and the full-scan row moves up to
                // 10 pixels below where that label's top is.
                lnkPremiumPerformance.Visible = false;
                lblIntervalInfo.Visible = false;
                lnkPremiumSchedule.Visible = false;

                lblFullScanInterval.Top = lblIntervalInfo.Top + 10;
                ddlFullScanInterval.Top = lblFullScanInterval.Top;
                EnablePremiumControls();
            }
        }

        /// <summary>
        /// Hides both storage containers and the conflict notices, zeros every meter bar width,
        /// clears both totals, and then resets the OCR area through ResetOCRGUI.
        /// </summary>
        private void ResetDataSelectionsGUI()
        {
            // Dashboard
            pnlDStorageContainerMain.Visible = false;
            // The cold-storage container is hidden along with the main one.
            pnlColdStorageContainer.Visible = false;

            // A width of 0 empties each meter segment. The same six panels are also zeroed by
            // ResetDashbaordGUI.
            pnlUsedSizebyOthers.Width = 0;
            pnlUsedByYou.Width = 0;
            pnlSelectionSize.Width = 0;

            pnlUsedSizebyOthersCold.Width = 0;
            pnlUsedByYouCold.Width = 0;
            pnlSelectionSizeCold.Width = 0;

            lblSizeTotal.Text = string.Empty;
            lblSizeTotalCold.Text = string.Empty;

            lblConflectedItems.Visible = false;

            // New  BACKUP Tab
            pnlSpace.Visible = false;
            // The cold-storage space panel on the backup tab is hidden along with the main one.
            pnlSpaceCold.Visible = false;
            lnkLearnMoreConflicted.Visible = false;

            ResetOCRGUI();
        }

        /// <summary>
        /// Reset storage meter in dashboard to 0% and shows that there is no colder storage chosen
        /// </summary>
        private void ResetDashbaordGUI()
        {
            // Each meter segment goes to zero width and the totals are cleared.
            pnlUsedSizebyOthers.Width = 0;
            pnlUsedByYou.Width = 0;
            pnlSelectionSize.Width = 0;

            pnlUsedSizebyOthersCold.Width = 0;
            pnlUsedByYouCold.Width = 0;
            pnlSelectionSizeCold.Width = 0;

            lblSizeTotal.Text = string.Empty;
            lblSizeTotalCold.Text = string.Empty;

            // Storage Tab
            imgStorageCold.Visible = false;
            // The cold and main storage images, containers and used-size labels on the storage tab
            // are all hidden.
            pnlDashStorageContainerCold.Visible = false;
            lblDashUsedSizeCold.Visible = false;

            imgStorage.Visible = false;
            pnlDashStorageContainer.Visible = false;
            lblDashUsedSize.Visible = false;
        }
    }
}
