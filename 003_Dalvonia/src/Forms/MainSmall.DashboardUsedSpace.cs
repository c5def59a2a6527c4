/*
 * Refreshes the main form's dashboard: the backed-up file and database counts, the regular and
 * cold storage usage bars with their labels, the buy-space button, the pause/resume button, the
 * protection-level indicator and the upload-speed line. Values come from the shared settings
 * object's online settings and configuration and from the backup manager's status. Every update
 * method except the database count checks InvokeRequired. When a worker thread calls one, it
 * queues itself onto the UI thread with BeginInvoke, using the delegates and argument arrays
 * cached in the fields at the end, and returns at once. The queued call then re-enters and does
 * the work. Every method except the throttle-window check catches and logs exceptions, so a
 * failure only cuts that one refresh short.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;
using Dalvonia.Theme;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        // Dashboard 3.0
        void UpdateTotalFilesCount(ulong TotalfilesCount, ulong PendingCount, ulong SkippedCount)
        {

            // Shows the total file count with this machine's used size, the skipped and pending
            // counts as links, and the max-file-size icon. The skipped caption's visibility set
            // here is what CheckSkippedFilesLink reads to size the status label, so that method
            // sees a change only after this one has run.
            try
            {
                // IMPORTANT: Invoke / BeginInvoke & Try / Catch !!!!!!!!! 

                if (this.InvokeRequired)
                {
                    // The delegate and the argument array are created once and kept in fields.
                    // Later off-thread calls refill the same array in place with the newest counts
                    // before queuing it.
                    if (_delegateUpdateTotlaFilesCount == null)
                        _delegateUpdateTotlaFilesCount = this.UpdateTotalFilesCount;
                    if (_filesCountObject == null)
                        _filesCountObject = new object[] { TotalfilesCount, PendingCount, SkippedCount };
                    else
                    {
                        _filesCountObject[0] = TotalfilesCount;
                        _filesCountObject[1] = PendingCount;
                        _filesCountObject[2] = SkippedCount;
                    }

                    // BeginInvoke returns without waiting for the UI thread, and the early return
                    // keeps this worker thread away from the controls.
                    this.BeginInvoke(_delegateUpdateTotlaFilesCount, _filesCountObject);
                    return;
                }

                // IDS_FILES_COUNT is a format string taking the count as its first argument. The
                // same format is reused for the skipped and pending links below.
                string txt = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), TotalfilesCount);
                // The size adds this machine's cold-storage usage to its regular usage, so 2 GB
                // cold plus 8 GB regular is shown as 10 GB in parentheses after the count.
                string usedSpace = GHelper.SizeFormat(_settingsObj._OnlineSettings.UsedColdStorageMachine + _settingsObj._OnlineSettings.UsedSpaceMachine);
                txt += " (" + usedSpace + ")";
                if (lblTotalBackecUp.Text != txt)
                    lblTotalBackecUp.Text = txt;

                // A zero skipped count hides both the caption and the link. A nonzero count shows
                // them and rewrites the link text.
                if (SkippedCount > 0)
                {
                    lblDashboardSkipped.Visible = true;
                    lnkSkippedFiles.Visible = true;
                    string skippedtxt = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), SkippedCount);
                    lnkSkippedFiles.Text = skippedtxt;
                }
                else
                {
                    lblDashboardSkipped.Visible = false;
                    lnkSkippedFiles.Visible = false;
                }

                if (PendingCount > 0)
                {

                    lblDashboardPending.Visible = true;
                    lnkPendingFiles.Visible = true;
                    string pendingtxt = string.Format(GHelper.GetResourceString("IDS_FILES_COUNT"), PendingCount);
                    lnkPendingFiles.Text = pendingtxt;

                    // The warning image beside the pending link follows whether the backup manager
                    // reports any failed item. With no backup manager the image is hidden.
                    if (DalvoniaGUI.oBackupManager != null)
                        imgPendingWarning.Visible = DalvoniaGUI.oBackupManager.IsAnyItemFailed();
                    else
                        imgPendingWarning.Visible = false;

                }
                else
                {
                    lblDashboardPending.Visible = false;
                    lnkPendingFiles.Visible = false;
                    imgPendingWarning.Visible = false;
                }

                // The max-file-size icon is touched only in Intelli mode. In other modes its
                // visibility stays whatever it was before.
                if (Settings.GetInstance().IsIntelli())
                {
                    // Zero and ulong.MaxValue both leave the icon hidden. Any other limit gets a
                    // tooltip with the formatted size.
                    if (Settings.GetInstance()._OnlineSettings.MaximumFileSize > 0 &&
                        Settings.GetInstance()._OnlineSettings.MaximumFileSize != ulong.MaxValue)
                    {
                        string maxSizeText = GHelper.GetMaxFileSizeLimitText(Settings.GetInstance()._OnlineSettings.MaximumFileSize);
                        baloonTip.SetToolTip(imgMaxfileSizeWarning,
                                       string.Format(GHelper.GetResourceString("MAXFILESIZE_MESSAGE"), maxSizeText));
                        // The position is recomputed on every call from the total label's current
                        // bounds: 5 px right of its right edge and 5 px below its top.
                        imgMaxfileSizeWarning.Left = lblTotalBackecUp.Left + lblTotalBackecUp.Width + 5;
                        imgMaxfileSizeWarning.Top = lblTotalBackecUp.Top + 5;
                        imgMaxfileSizeWarning.Visible = true;
                    }
                    else
                        imgMaxfileSizeWarning.Visible = false;
                }

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);

            }
        }

        /// <summary>
        /// Has no InvokeRequired check, unlike its neighbours, so callers must already be on the UI
        /// thread. The text is the static DBsCount followed by the localized DATABASES word, and it
        /// is written only when it differs.
        /// </summary>
        void UpdateTotalDatabasesCount()
        {
            try
            {
                if (lblTotalSQLBackedUp.Text != SQLBackupManager.SQLBackupManager.DBsCount.ToString() + " " + GHelper.GetResourceString("DATABASES"))
                    lblTotalSQLBackedUp.Text = SQLBackupManager.SQLBackupManager.DBsCount.ToString() + " " + GHelper.GetResourceString("DATABASES");
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Lays out two usage bars, regular and cold, each as a pair of panels inside a container:
        /// space used by other devices on the left and this machine's usage right after it. It also
        /// writes the used/total labels and tooltips and decides whether the buy-space button
        /// shows.
        /// </summary>
        void UpdateDashboardUsedSpace()
        {
            try
            {
                // This call sits before the thread check. A call from a worker thread therefore
                // runs it there, and again when the queued call reaches the UI thread.
                OrganizeStoragesBarsInDashBoard();

                if (this.InvokeRequired)
                {
                    if (_delegateUpdateDashboardUsedSpace == null)
                        _delegateUpdateDashboardUsedSpace = this.UpdateDashboardUsedSpace;
                    this.BeginInvoke(_delegateUpdateDashboardUsedSpace);
                    return;
                }
                ulong totalSpace,
                       spaceUsedByOtherDevices,
                       spaceUsedByThisDevice;

                // With no per-user quota (TotalSpaceUser is 0), the account quota and account
                // usage are used; otherwise the user's. Other devices' usage is usage minus this
                // machine's, floored at 0 so the unsigned subtraction cannot wrap. For example, 30
                // GB used by the account and 12 GB by this machine gives 18 GB for others.
                if (_settingsObj._OnlineSettings.TotalSpaceUser == 0)
                {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceAccount;
                    spaceUsedByThisDevice = _settingsObj._OnlineSettings.UsedSpaceMachine;
                    spaceUsedByOtherDevices = (ulong)(_settingsObj._OnlineSettings.UsedSpaceAccount > _settingsObj._OnlineSettings.UsedSpaceMachine
                                                          ? _settingsObj._OnlineSettings.UsedSpaceAccount - _settingsObj._OnlineSettings.UsedSpaceMachine
                                                          : 0);
                }
                else
                {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                    spaceUsedByThisDevice = _settingsObj._OnlineSettings.UsedSpaceMachine;
                    spaceUsedByOtherDevices = (ulong)(_settingsObj._OnlineSettings.UsedSpaceUser > _settingsObj._OnlineSettings.UsedSpaceMachine
                                                          ? _settingsObj._OnlineSettings.UsedSpaceUser - _settingsObj._OnlineSettings.UsedSpaceMachine
                                                          : 0);
                }

                // Handling server modes
                if (_settingsObj.IsServerMode())     // Server
                {
                    // Server and client apply the same precedence. A per-machine quota replaces
                    // the total and zeroes other devices' usage, so only this machine is drawn
                    // against it. Otherwise a user quota, if set, becomes the total.
                    if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0)
                    {
                        totalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                        spaceUsedByOtherDevices = 0;

                    }
                    else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0)
                    {
                        totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                    }
                }
                else      // Client
                {
                    if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0)
                    {
                        totalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                        spaceUsedByOtherDevices = 0;
                    }
                    else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0)
                    {
                        totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                    }
                }



                // Share of the container for other devices' usage. It is clamped to 0..0.99 so
                // that one segment never claims the whole width.
                double widthOfThisDeviceRate = double.Parse(spaceUsedByOtherDevices.ToString()) / double.Parse(totalSpace.ToString());
                if (widthOfThisDeviceRate < 0)
                    widthOfThisDeviceRate = 0;
                else if (widthOfThisDeviceRate > 0.99)
                    widthOfThisDeviceRate = 0.99;

                // The same share and clamp for this machine's usage.
                double widthOfThisMachinRate = double.Parse(spaceUsedByThisDevice.ToString()) / double.Parse(totalSpace.ToString());
                if (widthOfThisMachinRate < 0)
                    widthOfThisMachinRate = 0;
                else if (widthOfThisMachinRate > 0.99)
                    widthOfThisMachinRate = 0.99;

                // Nonzero usage is never drawn thinner than 1% of the width. For example, 0.5 GB
                // of 100 GB (0.005) is raised to 0.01 so that small usage stays visible.
                if (widthOfThisDeviceRate <= 0.01 && spaceUsedByOtherDevices > 0)
                    widthOfThisDeviceRate = 0.01;

                if (widthOfThisMachinRate <= 0.01 && spaceUsedByThisDevice > 0)
                    widthOfThisMachinRate = 0.01;

                // When both a regular and a cold account quota exist, the minimum share rises to
                // 3%.
                if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
                {
                    if (widthOfThisDeviceRate <= 0.03 && spaceUsedByOtherDevices > 0)
                        widthOfThisDeviceRate = 0.03;

                    if (widthOfThisMachinRate <= 0.03 && spaceUsedByThisDevice > 0)
                        widthOfThisMachinRate = 0.03;

                }

                // Pixels are share × container width × 0.99. With a 400 px container and share
                // 0.25 that is (int)99.0, which is 99 px.
                int widthOfThisDevice = (int)(widthOfThisDeviceRate * pnlDashStorageContainer.Width * 0.99);
                int widthOfThisMachine = (int)(widthOfThisMachinRate * pnlDashStorageContainer.Width * 0.99);

                //если sum(this) and sum(other) => container.
                if (widthOfThisDevice + widthOfThisMachine >= pnlDashStorageContainer.Width)
                {
                    // Each segment wider than 5 px loses 5 px. For example, 300 + 150 in a 400 px
                    // container becomes 295 + 145.
                    if (widthOfThisMachine > 5)
                        widthOfThisMachine -= 5;

                    if (widthOfThisDevice > 5)
                        widthOfThisDevice -= 5;


                }

                // Widths are assigned here only while total usage is below the quota; the
                // at-or-over-quota case is sized proportionally further down. The others' panel is
                // capped at the container width minus 5.
                if (widthOfThisDevice > pnlDashStorageContainer.Width - 5)
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                        pnlSpaceUsedByOthersDash.Width = pnlDashStorageContainer.Width - 5;

                }
                else
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                        pnlSpaceUsedByOthersDash.Width = widthOfThisDevice;
                }

                // When this machine's computed width would overflow beside the others' panel, it
                // gets only the remaining space minus 5 px.
                if (widthOfThisMachine + pnlSpaceUsedByOthersDash.Width > pnlDashStorageContainer.Width - 5)
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                        pnlDashUsedbyYou.Width = pnlDashStorageContainer.Width - pnlSpaceUsedByOthersDash.Width - 5;

                }
                else
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                        pnlDashUsedbyYou.Width = widthOfThisMachine;
                }

                // установить информационные подсказки.
                baloonTip.SetToolTip(pnlSpaceUsedByOthersDash, GHelper.GetResourceString("SPACE_USED") + ": " + GHelper.SizeFormat(spaceUsedByOtherDevices));
                // Tooltip sizes come from the byte counts, not from the adjusted widths, so a bar
                // raised to the 3% minimum still reports its true size.
                baloonTip.SetToolTip(pnlDashUsedbyYou, GHelper.GetResourceString("SPACE_USED_BY_YOU") + ": " + GHelper.SizeFormat(spaceUsedByThisDevice));


                // отображение или скрытие панели the This и the other.
                bool showNothingSections = false;
                // showNothingSections marks a bar too full to split. That happens when the others'
                // panel alone is wider than the container, or when, after repositioning, both
                // panels together fill it.
                if (spaceUsedByOtherDevices > 0)
                {
                    pnlSpaceUsedByOthersDash.Visible = true;
                    pnlSpaceUsedByOthersDash.Left = 0;
                    if (pnlSpaceUsedByOthersDash.Width > pnlDashStorageContainer.Width)
                        showNothingSections = true;
                }
                else
                {
                    // With no usage by other devices and room left, the others' panel collapses to
                    // zero width so that this machine's panel starts at the left edge.
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                    {
                        pnlSpaceUsedByOthersDash.Width = 0;
                        pnlSpaceUsedByOthersDash.Visible = false;
                        pnlDashUsedbyYou.Left = 0;
                    }
                }
                // This machine's panel shows only for nonzero usage and when the bar is not marked
                // full. Otherwise, while under quota, it is hidden at zero width.
                if (spaceUsedByThisDevice != 0 && !showNothingSections)
                    pnlDashUsedbyYou.Visible = true;
                else
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                    {
                        pnlDashUsedbyYou.Visible = false;
                        pnlDashUsedbyYou.Width = 0;
                    }
                }
                // A zero-width panel's Right equals its Left, so this machine's panel always
                // starts where the others' panel ends.
                pnlDashUsedbyYou.Left = pnlSpaceUsedByOthersDash.Right;

                if (pnlSpaceUsedByOthersDash.Width + pnlDashUsedbyYou.Width >= pnlDashStorageContainer.Width)
                    showNothingSections = true;


                // A bar marked full but still under quota shows only the others' panel. That panel
                // is widened to pnlSpace's width minus 5 and coloured with the blue menu colour.
                // In every other case both panels get their normal colours and are laid out left
                // to right again.
                if (showNothingSections)
                {
                    if (spaceUsedByThisDevice + spaceUsedByOtherDevices < totalSpace)
                    {
                        pnlDashUsedbyYou.Width = 0;
                        pnlDashUsedbyYou.Visible = false;
                        pnlSpaceUsedByOthersDash.Width = (int)(pnlSpace.Width - 5);
                        pnlSpaceUsedByOthersDash.BackColor = ThemeLoader.GetColor(ColorIds.IDC_BLUE_MENU_BUTTON_BACK_COLOR);
                    }
                }
                else
                {
                    pnlSpaceUsedByOthersDash.Left = 0;
                    pnlDashUsedbyYou.Left = pnlSpaceUsedByOthersDash.Right;
                    pnlDashUsedbyYou.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_LEVEL_BACK_COLOR);
                    pnlSpaceUsedByOthersDash.BackColor = ThemeLoader.GetColor(ColorIds.IDC_OTHER_STORAGE_COLOR);
                }

                // Check if space used goes out of bars
                if (spaceUsedByThisDevice + spaceUsedByOtherDevices >= totalSpace)
                {
                    // At or over quota, the widths become each part's share of total usage. For
                    // example, 60 GB from others and 60 GB from this machine against a 100 GB
                    // quota in a 400 px container gives 200 px each.
                    double otherUsedRatio = (double)spaceUsedByOtherDevices / (double)(spaceUsedByThisDevice + spaceUsedByOtherDevices);
                    double thisUsedRatio = (double)spaceUsedByThisDevice / (double)(spaceUsedByThisDevice + spaceUsedByOtherDevices);

                    pnlSpaceUsedByOthersDash.Width = (int)(otherUsedRatio * pnlDashStorageContainer.Width);
                    pnlDashUsedbyYou.Width = (int)(thisUsedRatio * pnlDashStorageContainer.Width);
                }

                // The label reads used/total. A total of ulong.MaxValue shows only the used size.
                var usedSizeText = GHelper.SizeFormat(spaceUsedByThisDevice + spaceUsedByOtherDevices) + "/" + GHelper.SizeFormat(totalSpace);
                if (totalSpace == ulong.MaxValue)
                    usedSizeText = GHelper.SizeFormat(spaceUsedByThisDevice + spaceUsedByOtherDevices);

                lblDashUsedSize.Text = usedSizeText;


                // === Cold Storage ===
                ulong totalSpaceCold = 0,
                       spaceUsedByOtherDevicesCold = 0,
                       spaceUsedByThisDeviceCold = 0;

                // The cold bar is computed only when an account cold quota exists. Otherwise its
                // panels, label and tooltips keep their previous state, and all cold values stay 0
                // for the buy-button check below.
                if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
                {
                    if (_settingsObj._OnlineSettings.TotalColdStorageUser == 0)
                    {
                        totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                        spaceUsedByThisDeviceCold = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                        spaceUsedByOtherDevicesCold = (ulong)(_settingsObj._OnlineSettings.UsedColdStorageAccount > _settingsObj._OnlineSettings.UsedColdStorageMachine
                                                              ? _settingsObj._OnlineSettings.UsedColdStorageAccount - _settingsObj._OnlineSettings.UsedColdStorageMachine
                                                              : 0);
                    }
                    else
                    {
                        totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageUser;
                        spaceUsedByThisDeviceCold = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                        spaceUsedByOtherDevicesCold = (ulong)(_settingsObj._OnlineSettings.UsedColdStorageUser > _settingsObj._OnlineSettings.UsedColdStorageMachine
                                                              ? _settingsObj._OnlineSettings.UsedColdStorageUser - _settingsObj._OnlineSettings.UsedColdStorageMachine
                                                              : 0);
                    }

                    // Handling server modes
                    if (_settingsObj.IsServerMode())     // Server
                    {
                        // Same precedence as the regular bar: a machine cold quota comes first and
                        // zeroes other devices' cold usage, then a user cold quota applies.
                        if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 0)
                        {
                            totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                            spaceUsedByOtherDevicesCold = 0;

                        }
                        else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 0)
                        {
                            totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageUser;
                        }
                    }
                    else      // Client
                    {
                        if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 0)
                        {
                            totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                            spaceUsedByOtherDevicesCold = 0;
                        }
                        else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 0)
                        {
                            totalSpaceCold = _settingsObj._OnlineSettings.TotalColdStorageUser;
                        }
                    }


                    // Cold shares get the same 1% minimum for nonzero usage. The 3% minimum
                    // applies when a regular account quota also exists.
                    double widthOfThisDeviceRateCold = double.Parse(spaceUsedByOtherDevicesCold.ToString()) / double.Parse(totalSpaceCold.ToString());
                    double widthOfThisMachinRateCold = double.Parse(spaceUsedByThisDeviceCold.ToString()) / double.Parse(totalSpaceCold.ToString());

                    if (widthOfThisDeviceRateCold <= 0.01 && spaceUsedByOtherDevicesCold > 0)
                        widthOfThisDeviceRateCold = 0.01;

                    if (widthOfThisMachinRateCold <= 0.01 && spaceUsedByThisDeviceCold > 0)
                        widthOfThisMachinRateCold = 0.01;

                    if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0)
                    {
                        if (widthOfThisDeviceRateCold <= 0.03 && spaceUsedByOtherDevicesCold > 0)
                            widthOfThisDeviceRateCold = 0.03;

                        if (widthOfThisMachinRateCold <= 0.03 && spaceUsedByThisDeviceCold > 0)
                            widthOfThisMachinRateCold = 0.03;
                    }

                    int widthOfThisDeviceCold = (int)(widthOfThisDeviceRateCold * pnlDashStorageContainerCold.Width * 0.99);
                    int widthOfThisMachineCold = (int)(widthOfThisMachinRateCold * pnlDashStorageContainerCold.Width * 0.99);

                    //если sum(this) and sum(other) => container.
                    if (widthOfThisDeviceCold + widthOfThisMachineCold >= pnlDashStorageContainerCold.Width)
                    {
                        // Same 5 px trimming as the regular bar when both cold segments together
                        // reach the container width.
                        if (widthOfThisMachineCold > 5)
                            widthOfThisMachineCold -= 5;

                        if (widthOfThisDeviceCold > 5)
                            widthOfThisDeviceCold -= 5;
                    }

                    if (widthOfThisDeviceCold > pnlDashStorageContainerCold.Width - 5)
                    {
                        if (spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold < totalSpaceCold)
                            pnlSpaceUsedByOthersDashCold.Width = pnlDashStorageContainerCold.Width - 5;

                    }
                    else
                    {
                        if (spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold < totalSpaceCold)
                            pnlSpaceUsedByOthersDashCold.Width = widthOfThisDeviceCold;
                    }


                    // The others' cold panel is pinned to the left edge. This bar has no hide or
                    // full-bar branch of its own; only widths and positions change.
                    pnlSpaceUsedByOthersDashCold.Left = 0;

                    // Overflow here is tested against the full container width, and the fitted
                    // width leaves 5 px.
                    if (widthOfThisMachineCold + pnlSpaceUsedByOthersDashCold.Width > pnlDashStorageContainerCold.Width)
                    {
                        if (spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold < totalSpaceCold)
                            pnlDashUsedbyYouCold.Width = pnlDashStorageContainerCold.Width - pnlSpaceUsedByOthersDashCold.Width - 5;

                    }
                    else
                    {
                        if (spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold < totalSpaceCold)
                            pnlDashUsedbyYouCold.Width = widthOfThisMachineCold;
                    }

                    pnlDashUsedbyYouCold.Left = pnlSpaceUsedByOthersDashCold.Right;

                    // At or over the cold quota, the widths are split by each part's share of cold
                    // usage, as for the regular bar.
                    if (spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold >= totalSpaceCold)
                    {
                        double otherUsedRatio = (double)spaceUsedByOtherDevicesCold / (double)(spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold);
                        double thisUsedRatio = (double)spaceUsedByThisDeviceCold / (double)(spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold);

                        pnlSpaceUsedByOthersDashCold.Width = (int)(otherUsedRatio * pnlDashStorageContainerCold.Width);
                        pnlDashUsedbyYouCold.Width = (int)(thisUsedRatio * pnlDashStorageContainerCold.Width);
                    }

                    var usedSizeTextCold = GHelper.SizeFormat(spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold) + "/" + GHelper.SizeFormat(totalSpaceCold);
                    if (totalSpaceCold == ulong.MaxValue)
                        usedSizeTextCold = GHelper.SizeFormat(spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold);

                    lblDashUsedSizeCold.Text = usedSizeTextCold;

                    // An account cold quota of ulong.MaxValue attaches the EXA_INFO tooltip to the
                    // cold label.
                    if (_settingsObj._OnlineSettings.TotalColdStorageAccount == ulong.MaxValue)
                    {
                        toolTip1.SetToolTip(lblDashUsedSizeCold, GHelper.GetResourceString("EXA_INFO"));
                    }
                    //label position
                    lblDashUsedSize.Left = pnlDashStorageContainer.Left;
                    // Both usage labels are aligned to the left edges of their bar containers.
                    // This alignment runs only when cold storage exists.
                    lblDashUsedSizeCold.Left = pnlDashStorageContainerCold.Left;

                    // установить информационные подсказки.
                    baloonTip.SetToolTip(pnlSpaceUsedByOthersDashCold, GHelper.GetResourceString("SPACE_USED") + ": " + GHelper.SizeFormat(spaceUsedByOtherDevicesCold));
                    baloonTip.SetToolTip(pnlDashUsedbyYouCold, GHelper.GetResourceString("SPACE_USED_BY_YOU") + ": " + GHelper.SizeFormat(spaceUsedByThisDeviceCold));

                }
                // End

                if (Convert.ToInt32(Settings.GetInstance().GetValue("AppConfig:EditionMode")) != 1)
                {
                    // The buy button is considered only outside edition mode 1 and only for an
                    // admin whose upgrade button is not hidden. Every other case hides it.
                    if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
                    {
                        // Regular usage here also counts _totalSize on top of stored usage, while
                        // cold usage counts only stored cold bytes. For example, a 100 GB quota
                        // with 75 GB used and a _totalSize of 6 GB gives 81 GB, past the 80 GB
                        // threshold, so the button shows.
                        ulong localUsedSpace = spaceUsedByThisDevice + spaceUsedByOtherDevices + _totalSize;
                        ulong fullUsedSpace = spaceUsedByThisDeviceCold + spaceUsedByOtherDevicesCold;
                        //info about buy button

                        if (totalSpace > 0 && localUsedSpace >= (totalSpace * 0.8))
                        {
                            // A zero width is restored from the button's Tag. The Tag must hold a
                            // boxed int, or the cast throws and this refresh ends in the catch.
                            if (btnDashBuySpace.Width == 0)
                                btnDashBuySpace.Width = (int)btnDashBuySpace.Tag;

                            btnDashBuySpace.Visible = true;
                        }
                        else if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0 && fullUsedSpace >= (totalSpaceCold * 0.8) && totalSpaceCold > 0)
                        {
                            if (btnDashBuySpace.Width == 0)
                                btnDashBuySpace.Width = (int)btnDashBuySpace.Tag;

                            btnDashBuySpace.Visible = true;

                        }
                        else if (!_settingsObj._OnlineSettings.IsTrial)
                            btnDashBuySpace.Visible = _bIsFreeAccount;

                        // In the fallback branch, trial accounts keep their earlier visibility,
                        // while other accounts follow _bIsFreeAccount. A cold total of
                        // ulong.MaxValue then overrides every earlier choice: the button shows
                        // only for trial accounts.
                        if (totalSpaceCold >= ulong.MaxValue)
                        {
                            if (_settingsObj._OnlineSettings.IsTrial)
                                btnDashBuySpace.Visible = true;
                            else
                                btnDashBuySpace.Visible = false;
                        }
                    }
                    else
                        btnDashBuySpace.Visible = false;
                }
                else
                    btnDashBuySpace.Visible = false;
               

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);

            }

        }

        /// <summary>
        /// Enables or disables the pause/resume button from the EnablePause setting and sets its
        /// caption from the backup manager status. Disabling it first resumes a paused backup, so
        /// turning the setting off does not leave a paused backup without a control to resume it.
        /// </summary>
        void UpdatePauseButtonState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delgateUpdatePauseButton == null)
                        _delgateUpdatePauseButton = this.UpdatePauseButtonState;
                    this.BeginInvoke(_delgateUpdatePauseButton);
                    return;
                }

                // Colour and Enabled change only on a transition, so repeated calls with the same
                // setting change nothing here.
                if (_settingsObj._Configurations.EnablePause)
                {
                    if (!btnDashBoardPaseResume.Enabled)
                    {
                        btnDashBoardPaseResume.Enabled = true;
                        btnDashBoardPaseResume.BackColor = ThemeLoader.GetColor(ColorIds.IDC_LIGHT_BLUE_COLOR);
                    }
                }
                else
                {
                    if (btnDashBoardPaseResume.Enabled)
                    {
                        if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.servicePaused)
                            DalvoniaGUI.oBackupManager.vResumeBackup();

                        btnDashBoardPaseResume.Enabled = false;
                        btnDashBoardPaseResume.BackColor = ThemeLoader.GetColor(ColorIds.IDC_GRAY_MENU_BUTTON_BACK_COLOR);
                    }
                }

                // Under _pauseResumeStateLock, a pending change whose status still equals the
                // status captured before it shows the in-progress caption. Once the status
                // differs, the caption follows the real state and the pending flag is cleared. For
                // example, with idle captured, the caption reads pausing until the status leaves
                // idle, then Resume or Pause.
                lock (_pauseResumeStateLock)
                {
                    var currentStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();

                    if (_bPauseResumeChange && currentStatus == _lastStatusBeforeChange)
                    {
                        if (_lastStatusBeforeChange == BackupManagerStatus.servicePaused)
                            btnDashBoardPaseResume.Text = GHelper.GetResourceString("IDS_RESUMING_BACKUP");
                        else
                            btnDashBoardPaseResume.Text = GHelper.GetResourceString("IDS_PAUSING_BACKUP");
                    }
                    else
                    {
                        if (currentStatus == BackupManagerStatus.servicePaused)
                            btnDashBoardPaseResume.Text = GHelper.GetResourceString("RESUME");
                        else
                            btnDashBoardPaseResume.Text = GHelper.GetResourceString("PAUSE");

                        if (_bPauseResumeChange)
                            _bPauseResumeChange = false;
                    }
                }


            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Switches the dashboard between a working-state panel and three coloured protection dots.
        /// It then hides the disabled-button tooltips for policy-based setups when the pointer is
        /// off the controls.
        /// </summary>
        void UpdateProtectionLevel(DalvoniaSharedLib.ProtectionLevel level)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateUpdateProtectionLevel == null)
                        _delegateUpdateProtectionLevel = this.UpdateProtectionLevel;

                    if (_protectionLvlObject == null)
                        _protectionLvlObject = new object[] { level };
                    else
                        _protectionLvlObject[0] = level;

                    this.BeginInvoke(_delegateUpdateProtectionLevel, _protectionLvlObject);
                    return;
                }

                var currentStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();

                // An idle or scanning status shows the working panel, unless the last online error
                // is PassOnlineBackupLimitation; in that case the protection dots are shown
                // instead.
                if ((currentStatus == BackupManagerStatus.scanningForChanges || currentStatus == BackupManagerStatus.idle)
                    && DalvoniaGUI.LastOnlineError != CommStatusCode.PassOnlineBackupLimitation) //Not working yet or active
                {
                    pnlProtectionLevel_1.Visible = false;
                    pnlProtectionLevel_2.Visible = false;
                    pnlProtectionLevel_3.Visible = false;
                    pnlWorkingStateContainer.Visible = true;

                    // Idle picks the CES text only when CES is both configured and enabled.
                    // Scanning shows the calculating text.
                    if (currentStatus == BackupManagerStatus.idle)
                    {
                        if (_settingsObj._DalvoniaCESConfig.CESConfigured && _settingsObj._DalvoniaCESConfig.CESEnabled)
                            lblRunningBlue.Text = GHelper.GetResourceString("IDS_CES_IS_RUNNING"); //This is a CES protocol
                        else
                            lblRunningBlue.Text = GHelper.GetResourceString("IDS_BACKUP_IS_RUNNING"); // This is a legacy protocol
                    }
                    else
                        lblRunningBlue.Text = GHelper.GetResourceString("IDS_CALCULATING");

                }
                else
                {
                    pnlProtectionLevel_1.Visible = true;
                    pnlProtectionLevel_2.Visible = true;
                    pnlProtectionLevel_3.Visible = true;
                    pnlWorkingStateContainer.Visible = false;

                    // The level colours the three dots from left to right. NotProtected marks the
                    // first with the unprotected dot colour, Semi fills two with the semi colour,
                    // and Protected fills all three. Only the matching caption stays visible, and
                    // a level outside these three leaves colours and captions unchanged.
                    switch (level)
                    {
                        case DalvoniaSharedLib.ProtectionLevel.NotProtected:
                            pnlProtectionLevel_1.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_UNPROTECTED_DOT_COLOR);
                            pnlProtectionLevel_2.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_UNPROTECTED_BACK_COLOR);
                            pnlProtectionLevel_3.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_UNPROTECTED_BACK_COLOR);

                            lblProtectionlevelNot.Text = GHelper.GetResourceString("IDS_NOT_PROTECTED");
                            lblProtectionSemi.Visible = false;
                            lblProtectionLvlProtected.Visible = false;
                            lblProtectionlevelNot.Visible = true;
                            break;
                        case DalvoniaSharedLib.ProtectionLevel.Semi:
                            pnlProtectionLevel_1.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_SEMIPROTECTED_BACK_COLOR);
                            pnlProtectionLevel_2.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_SEMIPROTECTED_BACK_COLOR);
                            pnlProtectionLevel_3.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_UNPROTECTED_BACK_COLOR);

                            lblProtectionSemi.Text = GHelper.GetResourceString("IDS_SEMI_PROTECTED");

                            lblProtectionlevelNot.Visible = false;
                            lblProtectionLvlProtected.Visible = false;
                            lblProtectionSemi.Visible = true;
                            break;
                        case DalvoniaSharedLib.ProtectionLevel.Protected:
                            pnlProtectionLevel_1.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_PROTECTED_BACK_COLOR);
                            pnlProtectionLevel_2.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_PROTECTED_BACK_COLOR);
                            pnlProtectionLevel_3.BackColor = ThemeLoader.GetColor(ColorIds.IDC_WORK_STATE_PROTECTION_PROTECTED_BACK_COLOR);

                            lblProtectionLvlProtected.Text = GHelper.GetResourceString("IDS_PROTECTED");

                            lblProtectionSemi.Visible = false;
                            lblProtectionlevelNot.Visible = false;
                            lblProtectionLvlProtected.Visible = true;
                            break;
                    }

                }

                // For policy-based setups with any of the three buttons disabled, their tooltips
                // are hidden and the tracked tooltip is reset. This happens only when the mouse
                // position, converted to pnlDashboard's client coordinates, hits no child of the
                // form.
                if (_bIsPolicyBased)
                {
                    if (!pnlDataSelectionButton.Enabled ||
                        !pnlSettingsButton.Enabled ||
                        !pnlOCRButton.Enabled)
                    {
                        if (GetChildAtPoint(pnlDashboard.PointToClient(Control.MousePosition)) == null)
                        {
                            toolTip1.Hide(pnlDataSelectionButton);
                            toolTip1.Hide(pnlSettingsButton);
                            toolTip1.Hide(pnlOCRButton);
                            _currentDisabledTooltip = CurrentDisabledToottip.None;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Caps the status label's maximum width at 518 px while the skipped caption is visible and
        /// widens it to 700 px otherwise; the height is kept. It writes only when the width is on
        /// the wrong side of the target. For example, 600 becomes 518 when skipped files appear,
        /// and 518 becomes 700 when they go.
        /// </summary>
        private void CheckSkippedFilesLink() // Dashboard 3.0
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateUpdateCES == null)
                        _delegateUpdateCES = this.CheckSkippedFilesLink;
                    this.BeginInvoke(_delegateUpdateCES);
                    return;
                }

                if (lblDashboardSkipped.Visible)
                {
                    if (lblStatus.MaximumSize.Width > 518)
                        lblStatus.MaximumSize = new Size(518, lblStatus.MaximumSize.Height);
                }
                else
                {
                    if (lblStatus.MaximumSize.Width < 700)
                        lblStatus.MaximumSize = new Size(700, lblStatus.MaximumSize.Height);
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);

            }
        }

        /// <summary>
        /// Shows the upload speed at most once every five seconds. It shows it only while the
        /// backup manager is idle and chunks are being uploaded or committed, and hides the speed
        /// line in every other case.
        /// </summary>
        private void UpdateSpeed(ulong Speed)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateUpdateSpeed == null)
                        _delegateUpdateSpeed = this.UpdateSpeed;
                    if (_SpeedObject == null)
                        _SpeedObject = new object[] { Speed };
                    else
                        _SpeedObject[0] = Speed;

                    this.BeginInvoke(_delegateUpdateSpeed, _SpeedObject);
                    return;
                }

                var currentBackupStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                // Any non-idle status hides the line and returns before the rate-limit timestamp
                // is read or set.
                if (currentBackupStatus != BackupManagerStatus.idle)
                {
                    lblSpeedTitle.Visible = false;
                    lblSpeedValue.Visible = false;
                    lnkSpeedInfo.Visible = false;
                    return;
                }

                var progressStatus = DalvoniaGUI._lastBackupStatus.ProgressState;

                // A refresh is skipped if the last one was under five seconds ago.
                // DateTime.MinValue means none has happened yet, so the first call always
                // proceeds.
                TimeSpan threeSeconds = new TimeSpan(0, 0, 0, 5);
                if (_lastSpeedUpdateDate + threeSeconds > DateTime.Now &&
                    _lastSpeedUpdateDate != DateTime.MinValue) //don't update the speed in less than x seconds
                {
                    return;
                }
                // The timestamp is set before the progress checks, so a call that ends up hiding
                // the line also starts a new five-second wait.
                _lastSpeedUpdateDate = DateTime.Now;

                if (currentBackupStatus == BackupManagerStatus.idle && (progressStatus == DalvoniaSharedLib.BackupProgressState.UPLOAD_CHUNKS_STARTED || progressStatus == DalvoniaSharedLib.BackupProgressState.CHUNK_COMMITED))
                {
                    if (DalvoniaGUI.LastOnlineError != CommStatusCode.PassOnlineBackupLimitation) //Not working yet or active
                    {
                        // When throttling applies now, the shown speed is capped at the throttle
                        // limit, and a reported 0 shows the limit itself. For example, a limit of
                        // 500,000 B/s with 800,000 reported shows 500,000. A ThrottleSpeedBytes of
                        // -1 skips the cap.
                        if (this.ShouldRunTrottleNow() && _settingsObj._Configurations.ThrottleEnabled && _settingsObj._Configurations.ThrottleSpeedBytes != -1)
                        {
                            var TempSpeed = Speed;
                            if ((ulong)_settingsObj._Configurations.ThrottleSpeedBytes < TempSpeed || Speed == 0)
                                Speed = (ulong)_settingsObj._Configurations.ThrottleSpeedBytes;
                            else
                                Speed = TempSpeed;
                        }


                        // The displayed value is lowered by a random percentage: 1–10% with
                        // multithreaded upload, because Next(-10, 0) yields -10..-1, and 6–15%
                        // without it. For example, 1,000,000 B/s with a ratio of -0.05 becomes
                        // 950,000.
                        Random rand = new Random();
                        int currentCpuMode = (int)DalvoniaGUI.oBackupManager.vGetCurrentCPUMode();

                        double ratio = 0;
                        if (Settings.GetInstance()._Configurations.EnableMultiThreadedUpload)
                            ratio = (rand.Next(-10, 0)) / 100d;
                        else
                            ratio = (rand.Next(-15, -5)) / 100d;

                        double RandValue = (Math.Abs(Speed * ratio));
                        Speed = ratio > 0 ? Speed + (ulong)RandValue : Speed - (ulong)RandValue;
                        //-----------------------
                        var speedText = GHelper.SpeedFormat(Speed);

                        // If the formatted text has not changed, nothing else is updated,
                        // visibility included.
                        if (speedText == lblSpeedValue.Text)
                            return;

                        lblSpeedValue.Text = speedText;

                        if (Speed <= 0)
                        {
                            lblSpeedTitle.Visible = false;
                            lblSpeedValue.Visible = false;
                            lnkSpeedInfo.Visible = false;
                        }
                        else
                        {
                            lblSpeedTitle.Visible = true;
                            lblSpeedValue.Visible = true;

                            // Free non-premium accounts get the more-speed text without any change
                            // to the link's visibility. Other non-policy accounts show the
                            // adjust-speed link, and policy-based ones hide it. The link is then
                            // placed 5 px right of the value.
                            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
                            {
                                lnkSpeedInfo.Text = GHelper.GetResourceString("IDS_INFO_WANT_MORE_SPEED");
                            }
                            else if (!_bIsPolicyBased)
                            {
                                lnkSpeedInfo.Visible = true;
                                lnkSpeedInfo.Text = GHelper.GetResourceString("IDS_ADJUST_SPEED"); // You can adjust your upload speed.
                            }
                            else
                                lnkSpeedInfo.Visible = false;

                            lnkSpeedInfo.Left = lblSpeedValue.Right + 5;
                        }

                        return;
                    }
                }

                // Reached when progress is not uploading or committing chunks, or when the last
                // online error is PassOnlineBackupLimitation.
                lblSpeedTitle.Visible = false;
                lblSpeedValue.Visible = false;
                lnkSpeedInfo.Visible = false;

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);

            }
        }

        /// <summary>
        /// Returns false when throttling is off, true all day without timed throttling, and
        /// otherwise whether the current time falls inside the window. Start and end are minutes
        /// since midnight, compared with the time of day in fractional minutes. A start after the
        /// end wraps past midnight: start 1320 (22:00) and end 360 (06:00) give true at 1400
        /// (23:20) and false at 600 (10:00).
        /// </summary>
        private bool ShouldRunTrottleNow()
        {
            var settings = Settings.GetInstance();
            bool bStatus = false;
            if (settings._Configurations.ThrottleEnabled)
            {
                if (settings._Configurations.EnableTimedThrottling)
                {
                    int startTime = settings._Configurations.ThrottleStartTime;
                    int endTime = settings._Configurations.ThrottleEndTime;
                    var now = DateTime.Now.TimeOfDay.TotalMinutes;

                    if (now == startTime) return true;
                    if (now == endTime) return true;

                    if (startTime <= endTime)
                        return (now >= startTime && now <= endTime); // equal is needed here
                    else
                        return (now <= endTime || now >= startTime);
                }
                else
                {
                    bStatus = true;
                }
            }

            return bStatus;
        }

       
        #region Delegates

        /// <summary>
        /// Delegates and argument arrays used to marshal the update methods onto the UI thread.
        /// Each stays null until the first off-thread call creates it, and the arrays are refilled
        /// in place on later calls.
        /// </summary>
        private UpdateTotalFilesCountDelegate _delegateUpdateTotlaFilesCount = null;
        private object[] _filesCountObject = null;

        private UpdateDashboardUsedSpaceDelegate _delegateUpdateDashboardUsedSpace = null;

        private UpdatePauseButtonStateDelegate _delgateUpdatePauseButton = null;
        private UpdateProtectionLevelDelegate _delegateUpdateProtectionLevel = null;
        private object[] _protectionLvlObject = null;
        private UpdateCESDelegate _delegateUpdateCES = null;

        private UpdateSpeedDelegate _delegateUpdateSpeed = null;
        private object[] _SpeedObject = null;
     

        #endregion
        
    }
}
