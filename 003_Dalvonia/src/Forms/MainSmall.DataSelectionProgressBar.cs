/*
 * Computes and draws two usage bars on the MainSmall form, one for instant storage and one for
 * cold storage. Each bar is three panels laid left to right inside a container panel: space used
 * by others, space used by this machine, and the size of the current selection. Quotas and usage
 * come from _settingsObj._OnlineSettings, and selection sizes and item counts come from the
 * per-category fields. Fractions are capped at 0.99 and raised to a 1% or 3% minimum so that
 * non-empty parts stay visible, then turned into pixel widths that leave a 5-pixel gap at the
 * right edge. The same pass updates the size labels, tooltips, cold-storage buttons, conflict
 * label and buy-more-space button, while the checkbox handlers mark the selection as unsaved and
 * restart the data-selection scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Dalvonia.Theme;




namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region UI Update for Progress Bar

        /// <summary>
        /// Rebuilds both bars from the current settings and the category size and count fields.
        /// Pixel widths come from pnlSpace.Width and pnlSpaceCold.Width at the time of the call, so
        /// the result follows the current layout. When IntelligentAndOCR holds, the OCR bar is
        /// refreshed at the end.
        /// </summary>
        private void UpdateProgressBar()
        {
            // Runs before any width or label is computed in this method.
            OrganizeStoragesBarsInDataSelection();

            // totalSize is the quota the instant bar represents. storageusedBySelf is what this
            // machine already uses, and storageusedByOthers is the user's or account's usage
            // beyond that.
            ulong totalSize, storageusedBySelf, storageusedByOthers;
            // Set when any of the three instant fractions is capped at 0.99. Later it forces the
            // selection panel into the overflow colour even if the widths still fit.
            bool progressMoreThan99 = false;

            /******************************Instant Storage Progress Bar*************************************/
            if (_settingsObj._OnlineSettings.TotalSpaceUser == 0)
            {
                // With no per-user quota, the bar uses the account quota. Others' usage is account
                // usage minus machine usage, floored at 0 so the unsigned subtraction cannot wrap.
                // Example: account 50 GB and machine 20 GB give 30 GB; machine 60 GB against
                // account 50 GB gives 0.
                totalSize = _settingsObj._OnlineSettings.TotalSpaceAccount;
                storageusedBySelf = _settingsObj._OnlineSettings.UsedSpaceMachine;
                storageusedByOthers = (ulong)((ulong)_settingsObj._OnlineSettings.UsedSpaceAccount > _settingsObj._OnlineSettings.UsedSpaceMachine ? _settingsObj._OnlineSettings.UsedSpaceAccount - _settingsObj._OnlineSettings.UsedSpaceMachine : 0);
            }
            else
            {
                //update UI so user can see max, self and by others
                totalSize = _settingsObj._OnlineSettings.TotalSpaceUser;
                // With a per-user quota, the same split is made against the user's usage instead
                // of the account's.
                storageusedBySelf = _settingsObj._OnlineSettings.UsedSpaceMachine;
                storageusedByOthers = (ulong)((ulong)_settingsObj._OnlineSettings.UsedSpaceUser > _settingsObj._OnlineSettings.UsedSpaceMachine ? _settingsObj._OnlineSettings.UsedSpaceUser - _settingsObj._OnlineSettings.UsedSpaceMachine : 0);
            }

            // Precedence for the total: a positive machine quota wins and zeroes others' usage,
            // because the bar then measures this machine alone. Otherwise a positive user quota
            // replaces the account-based total. Server mode and normal mode apply the same order.
            if (_settingsObj.IsServerMode())
            {

                if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0)
                {
                    totalSize = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    storageusedByOthers = 0;
                }
                else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0)
                {
                    totalSize = _settingsObj._OnlineSettings.TotalSpaceUser;
                }
            }
            else if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0)
            {
                totalSize = _settingsObj._OnlineSettings.TotalSpaceMachine;

                storageusedByOthers = 0;
            }

            else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0)
            {
                totalSize = _settingsObj._OnlineSettings.TotalSpaceUser;
            }

            // _totalSize is the size of the current selection counted against instant storage.
            // When _isColdStorageSS is set, the ten category sizes move to _coldStorageSizeSS for
            // the cold bar, and only files/folders and OCR stay on the instant bar.
            if (!_isColdStorageSS)
            {
                _totalSize = _DesktopSize + _PhotosSize + _MusicSize + _VideosSize + _FinancialSize + _OfficeSize + _BooksSize + _BookmarksSize + _DocumentsSize + _MailSize + _FilesFoldersSize + _FilesFoldersSizeOCR;
            }
            else
            {
                _totalSize = _FilesFoldersSize + _FilesFoldersSizeOCR;
                _coldStorageSizeSS = _DesktopSize + _PhotosSize + _MusicSize + _VideosSize + _FinancialSize + _OfficeSize + _BooksSize + _BookmarksSize + _DocumentsSize + _MailSize;
            }

            /*Begin of Dymanic Break on 100 percentage*/
            double pnlfreePercentage = (double.Parse(storageusedByOthers.ToString()) / double.Parse(totalSize.ToString()));
            // Fraction of the quota used by others. The ulong values become doubles through a
            // string round trip. Anything above 0.99 is capped so the bar never reads as exactly
            // full, and the cap is recorded in progressMoreThan99.
            if (pnlfreePercentage < 0)
            {
                pnlfreePercentage = 0;
            }
            else if (pnlfreePercentage > 0.99)
            {
                pnlfreePercentage = 0.99;
                progressMoreThan99 = true;
            }

            // Same clamping for this machine's own usage.
            double pnlUsedYouPercentage = (double.Parse(storageusedBySelf.ToString()) / double.Parse(totalSize.ToString()));
            if (pnlUsedYouPercentage < 0)
            {
                pnlUsedYouPercentage = 0;
            }
            else if (pnlUsedYouPercentage > 0.99)
            {
                pnlUsedYouPercentage = 0.99;
                progressMoreThan99 = true;
            }

            // Same clamping for the selected size, measured against the instant quota.
            double pnlSizePercentage = (double.Parse(_totalSize.ToString()) / double.Parse(totalSize.ToString()));
            if (pnlSizePercentage < 0)
            {
                pnlSizePercentage = 0;
            }
            else if (pnlSizePercentage > 0.99)
            {
                progressMoreThan99 = true;
                pnlSizePercentage = 0.99;
            }

            // A non-zero amount gets at least 1% of the bar so it stays visible. Example: 100 MB
            // of 1 TB is about 0.0001, raised to 0.01, which is 4 px on a 400 px bar.
            if (pnlfreePercentage <= 0.01 && storageusedByOthers > 0)
            {
                pnlfreePercentage = 0.01;
            }
            if (pnlUsedYouPercentage <= 0.01 && storageusedBySelf > 0)
            {
                pnlUsedYouPercentage = 0.01;
            }
            if (pnlSizePercentage <= 0.01 && _totalSize > 0)
            {
                pnlSizePercentage = 0.01;
            }

            // When the account has both an instant and a cold quota, the minimum for non-zero
            // parts is raised to 3%.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                if (pnlfreePercentage <= 0.03 && storageusedByOthers > 0)
                {
                    pnlfreePercentage = 0.03;
                }
                if (pnlUsedYouPercentage <= 0.03 && storageusedBySelf > 0)
                {
                    pnlUsedYouPercentage = 0.03;
                }
                if (pnlSizePercentage <= 0.03 && _totalSize > 0)
                {
                    pnlSizePercentage = 0.03;
                }
            }
            /*End of Dymanic Break on 100 percentage*/

            int a = (int)(pnlfreePercentage * pnlSpace.Width);
            // Others' width in pixels, capped at container width minus 5. Example: container 400
            // and fraction 0.99 give 396, which exceeds 395 and becomes 395. Widths are assigned
            // only while existing usage is below the quota; otherwise the proportional split
            // further down sets them.
            if (a > pnlSpace.Width - 5)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedSizebyOthers.Width = pnlSpace.Width - 5;
                }
            }
            else
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedSizebyOthers.Width = a;
                }
            }

            // This machine's panel gets at most the room left after the others panel, minus 5.
            // Example: container 400, others 200, b 198 gives 398 >= 395, so the width becomes 400
            // - 200 - 5 = 195.
            int b = (int)(pnlUsedYouPercentage * pnlSpace.Width);
            if (b + pnlUsedSizebyOthers.Width >= pnlSpace.Width - 5)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedByYou.Width = pnlSpace.Width - pnlUsedSizebyOthers.Width - 5;
                }
            }
            else
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedByYou.Width = b;
                }
            }

            // The selection panel takes at most what remains after both used panels, again keeping
            // the 5-pixel gap.
            int c = (int)(pnlSizePercentage * pnlSpace.Width);
            if (c + pnlUsedByYou.Width + pnlUsedSizebyOthers.Width >= pnlSpace.Width - 5)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlSelectionSize.Width = pnlSpace.Width - (pnlUsedByYou.Width + pnlUsedSizebyOthers.Width) - 5;
                }
            }
            else
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlSelectionSize.Width = c;
                }
            }

            // Tracks whether the used panels alone cannot fit. With no usage by others, that panel
            // is hidden and this machine's panel moves to the left edge.
            bool isOtherSizeOverflow = false;
            if (storageusedByOthers == 0)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedSizebyOthers.Width = 0;
                    pnlUsedSizebyOthers.Visible = false;
                    pnlUsedByYou.Left = 0;
                }
            }
            else
            {
                pnlUsedSizebyOthers.Visible = true;
                pnlUsedSizebyOthers.Left = 0;
                // An others panel wider than its container counts as overflow.
                if (pnlUsedSizebyOthers.Width > pnlSpace.Width)
                {
                    isOtherSizeOverflow = true;
                }
            }
            // The machine's panel is hidden when the machine has used nothing or the others panel
            // overflowed, but only while usage is below the quota.
            if (storageusedBySelf == 0 || isOtherSizeOverflow)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlUsedByYou.Visible = false;
                    pnlUsedByYou.Width = 0;
                }
            }
            else
            {
                pnlUsedByYou.Visible = true;
            }
            // The machine's panel is chained directly after the others panel whether or not it is
            // visible.
            pnlUsedByYou.Left = pnlUsedSizebyOthers.Right;

            // If the two used panels together fill the container, no room is left for the
            // selection, which is treated as overflow too.
            if (pnlUsedSizebyOthers.Width + pnlUsedByYou.Width >= pnlSpace.Width)
            {
                isOtherSizeOverflow = true;
            }

            // On overflow the selection and machine panels collapse, and the others panel spans
            // the whole container in the overflow colour.
            if (isOtherSizeOverflow)
            {
                if (storageusedBySelf + storageusedByOthers < totalSize)
                {
                    pnlSelectionSize.Width = 0;
                    pnlSelectionSize.Visible = false;
                    pnlUsedByYou.Width = 0;
                    pnlUsedByYou.Visible = false;
                    pnlUsedSizebyOthers.Width = pnlSpace.Width;
                    pnlUsedSizebyOthers.BackColor = ThemeLoader.GetColor(ColorIds.MainForm_QuickSelection_FreeSpaceOverFlow);
                }
            }
            else
            {
                // Normal case: the selection panel shows only when something is selected, and the
                // three panels are re-chained left to right.
                if (_totalSize > 0)
                    pnlSelectionSize.Visible = true;
                else
                    pnlSelectionSize.Visible = false;

                pnlUsedSizebyOthers.Left = 0;
                pnlUsedByYou.Left = pnlUsedSizebyOthers.Right;
                pnlSelectionSize.Left = pnlUsedByYou.Right;

                // Colours are reset on every call because an earlier overflow pass may have
                // recoloured the others panel.
                pnlUsedByYou.BackColor = ThemeLoader.GetColor(ColorIds.MainForm_QuickSelection_UserUsed);
                pnlUsedSizebyOthers.BackColor = ThemeLoader.GetColor(ColorIds.MainForm_QuickSelection_OtherUserUsed);


                // If the selection reaches the edge or any fraction was capped, the selection
                // fills the remainder scaled by 0.9999 and floored, in the overflow colour.
                // Example: container 400 with 150 px used gives floor(249.975) = 249.
                if (((pnlSelectionSize.Width + pnlUsedByYou.Width + pnlUsedSizebyOthers.Width) >= pnlSpace.Width) || progressMoreThan99)
                {
                    pnlSelectionSize.Width = (int)Math.Floor((pnlSpace.Width - (pnlUsedByYou.Width + pnlUsedSizebyOthers.Width)) * 0.9999);
                    pnlSelectionSize.BackColor = ThemeLoader.GetColor(ColorIds.MainForm_QuickSelection_FreeSpaceOverFlow);
                }
                else
                {
                    pnlSelectionSize.BackColor = ThemeLoader.GetColor(ColorIds.MainForm_QuickSelection_SelectedData);
                }
            }

            // Sum of the ten category item counts. Like the sizes above, these go to the cold
            // count when _isColdStorageSS is set and to the instant count otherwise. Files/folders
            // and OCR items are always instant, and _ColdStorageNumberOfItems seeds the cold
            // total.
            int instantStorageOnlySum = _DesktopNumberOfItems + _PhotosNumberOfItems + _MusicNumberOfItems + _VideosNumberOfItems + _FinancialNumberOfItems +
                _OfficeNumberOfItems + _BooksNumberOfItems + _BookmarksNumberOfItems + _DocumentsNumberOfItems + _MailNumberOfItems;

            _InstantStorageNumberOfItems = _FilesFoldersNumberOfItems + _OCRNumberOfItems;
            _coldStorageNumberOfItemsTotal = _ColdStorageNumberOfItems;

            if (_isColdStorageSS)
                _coldStorageNumberOfItemsTotal += instantStorageOnlySum;
            else
                _InstantStorageNumberOfItems += instantStorageOnlySum;

            // The label shows projected usage (selection + others + self) over the quota and the
            // number of new items. A quota of ulong.MaxValue is treated as having no limit, so the
            // "/total" part is dropped.
            string sizeString = GHelper.SizeFormat(_totalSize + storageusedByOthers + storageusedBySelf) + "/" + GHelper.SizeFormat(totalSize) + " (" + _InstantStorageNumberOfItems + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
            if (totalSize == ulong.MaxValue)
            {
                sizeString = GHelper.SizeFormat(_totalSize + storageusedByOthers + storageusedBySelf) + " (" + _InstantStorageNumberOfItems + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
            }
            lblSizeTotal.Text = sizeString;

            // Once existing usage reaches the quota, the width assignments above were skipped.
            // Here both used panels are docked left and split the container by their share of
            // combined usage. Example: others 30 and self 90 give 0.25 and 0.75, which is 100 px
            // and 300 px of 400.
            if ((storageusedBySelf + storageusedByOthers) >= totalSize)
            {
                var one = (double)storageusedByOthers / (double)((ulong)storageusedBySelf + storageusedByOthers);
                var two = (double)storageusedBySelf / (double)((ulong)storageusedBySelf + storageusedByOthers);

                pnlUsedSizebyOthers.Dock = DockStyle.Left;
                pnlUsedByYou.Dock = DockStyle.Left;

                pnlUsedSizebyOthers.Width = (int)(one * pnlSpace.Width);
                pnlUsedByYou.Width = (int)(two * pnlSpace.Width);
            }

            // The selection tooltip reuses the SPACE_USED_BY_YOU resource text with the selected
            // size.
            baloonTip.SetToolTip(pnlUsedSizebyOthers, GHelper.GetResourceString("SPACE_USED", true) + ": " + GHelper.SizeFormat(storageusedByOthers));
            baloonTip.SetToolTip(pnlUsedByYou, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(storageusedBySelf));
            baloonTip.SetToolTip(pnlSelectionSize, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(_totalSize));

            /******************************Cold Storage Progress Bar*************************************/
            ulong coldStorageTotalSize, usedColdStorageSelf, usedColdStorageByOthers;
            // These start at zero so that, without cold storage, the upgrade check below sees no
            // cold usage and no cold quota.
            usedColdStorageSelf = 0;
            usedColdStorageByOthers = 0;
            coldStorageTotalSize = 0;

            // The cold bar and its controls are built only when the account has a cold quota, and
            // dropping paths onto the cold grid is enabled.
            if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                gvPathsColdStorage.AllowDrop = true;
                if (_settingsObj._OnlineSettings.TotalColdStorageUser == 0)
                {
                    // Same derivation as for instant storage, using the cold-storage fields.
                    coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                    usedColdStorageSelf = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    usedColdStorageByOthers = (ulong)((ulong)_settingsObj._OnlineSettings.UsedColdStorageAccount > _settingsObj._OnlineSettings.UsedColdStorageMachine ? _settingsObj._OnlineSettings.UsedColdStorageAccount - _settingsObj._OnlineSettings.UsedColdStorageMachine : 0);
                }
                else
                {
                    //update UI so user can see max, self and by others
                    coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    usedColdStorageSelf = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    usedColdStorageByOthers = (ulong)((ulong)_settingsObj._OnlineSettings.UsedColdStorageUser > _settingsObj._OnlineSettings.UsedColdStorageMachine ? _settingsObj._OnlineSettings.UsedColdStorageUser - _settingsObj._OnlineSettings.UsedColdStorageMachine : 0);
                }

                // Same precedence: a positive machine quota replaces the total and zeroes others'
                // usage, otherwise a positive user quota is used.
                if (_settingsObj.IsServerMode())
                {
                    if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 0)
                    {
                        coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        usedColdStorageByOthers = 0;
                    }
                    else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 0)
                    {
                        coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    }
                }
                else if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 0)
                {
                    coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageMachine;

                    usedColdStorageByOthers = 0;
                }

                else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 0)
                {
                    coldStorageTotalSize = _settingsObj._OnlineSettings.TotalColdStorageUser;
                }

                // Projected cold usage counts files chosen for cold storage, category sizes moved
                // there, and existing usage.
                string coldSizeString = GHelper.SizeFormat(_ColdStorageSizeFiles + _coldStorageSizeSS + usedColdStorageByOthers + usedColdStorageSelf) + "/" + GHelper.SizeFormat(coldStorageTotalSize) + " (" + _coldStorageNumberOfItemsTotal + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
                if (coldStorageTotalSize == ulong.MaxValue)
                {
                    coldSizeString = GHelper.SizeFormat(_ColdStorageSizeFiles + _coldStorageSizeSS + usedColdStorageByOthers + usedColdStorageSelf) + " (" + _coldStorageNumberOfItemsTotal + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
                }
                lblSizeTotalCold.Text = coldSizeString;
                // An account cold quota of ulong.MaxValue gets the EXA_INFO tooltip on the label.
                if (_settingsObj._OnlineSettings.TotalColdStorageAccount == ulong.MaxValue)
                {
                    toolTip1.SetToolTip(lblSizeTotalCold, GHelper.GetResourceString("EXA_INFO", true));
                }

                // Everything currently selected for cold storage.
                ulong _coldSelected = _ColdStorageSizeFiles + _coldStorageSizeSS;


                // Unlike the instant bar, there is no negative check here and progressMoreThan99
                // is not set. The selection is capped only at 1 or above, while the used parts are
                // capped above 0.99.
                double othersPercentage = (double.Parse(usedColdStorageByOthers.ToString()) / double.Parse(coldStorageTotalSize.ToString()));
                double YouPercentage = (double.Parse(usedColdStorageSelf.ToString()) / double.Parse(coldStorageTotalSize.ToString()));
                double selectedPercentage = (double.Parse(_coldSelected.ToString()) / double.Parse(coldStorageTotalSize.ToString()));


                // The 1% minimum and the 0.99 cap are else-branches, so only one of them applies
                // to each fraction.
                if (othersPercentage <= 0.01 && usedColdStorageByOthers > 0)
                {
                    othersPercentage = 0.01;
                }
                else if (othersPercentage > 0.99)
                {
                    othersPercentage = 0.99;
                }
                if (YouPercentage <= 0.01 && usedColdStorageSelf > 0)
                {
                    YouPercentage = 0.01;
                }
                else if (YouPercentage > 0.99)
                {
                    YouPercentage = 0.99;
                }
                if (selectedPercentage <= 0.01 && _coldSelected != 0)
                {
                    selectedPercentage = 0.01;
                }
                else if (selectedPercentage >= 1)
                {
                    selectedPercentage = 0.99;
                }

                // Cold quota is already known to be positive here, so this mirrors the 3% rule for
                // accounts that also have an instant quota.
                if (_settingsObj._OnlineSettings.TotalSpaceAccount > 0)
                {
                    if (othersPercentage <= 0.03 && usedColdStorageByOthers > 0)
                    {
                        othersPercentage = 0.03;
                    }
                    if (YouPercentage <= 0.03 && usedColdStorageSelf > 0)
                    {
                        YouPercentage = 0.03;
                    }
                    if (selectedPercentage <= 0.03 && _coldSelected > 0)
                    {
                        selectedPercentage = 0.03;
                    }
                }

                // Pixel logic matches the instant bar, using pnlSpaceCold and the same 5-pixel
                // gap.
                int othersWidth = (int)(othersPercentage * pnlSpaceCold.Width);
                if (othersWidth >= pnlSpaceCold.Width - 5)
                {
                    if ((usedColdStorageSelf + usedColdStorageByOthers) < coldStorageTotalSize)
                    {
                        pnlUsedSizebyOthersCold.Width = pnlSpaceCold.Width - 5;
                    }
                }
                else
                {
                    if ((usedColdStorageSelf + usedColdStorageByOthers) < coldStorageTotalSize)
                    {
                        pnlUsedSizebyOthersCold.Width = othersWidth;
                    }
                }
                // Set first from the raw fraction. When usage is at or over quota, the gated
                // assignments below are skipped and this value stands until the proportional split
                // resets it.
                pnlUsedByYouCold.Width = (int)(YouPercentage * pnlSpaceCold.Width);

                int youWidth = (int)(YouPercentage * pnlSpaceCold.Width);
                if (youWidth + pnlUsedSizebyOthersCold.Width >= pnlSpaceCold.Width - 5)
                {
                    if ((usedColdStorageSelf + usedColdStorageByOthers) < coldStorageTotalSize)
                    {
                        pnlUsedByYouCold.Width = pnlSpaceCold.Width - pnlUsedSizebyOthersCold.Width - 5;
                    }
                }
                else
                {
                    if ((usedColdStorageSelf + usedColdStorageByOthers) < coldStorageTotalSize)
                    {
                        pnlUsedByYouCold.Width = youWidth;
                    }
                }



                // _coldSelected is unsigned, so this branch means nothing is selected for cold
                // storage.
                if (_coldSelected <= 0)
                {
                    pnlSelectionSizeCold.Visible = false;
                }
                else
                {
                    pnlSelectionSizeCold.Visible = true;
                }


                // Unlike the used panels, the selection width here is not gated on usage staying
                // below the quota.
                int selectedWidth = (int)(selectedPercentage * pnlSpaceCold.Width);
                if (selectedWidth + pnlUsedByYouCold.Width + pnlUsedSizebyOthersCold.Width >= pnlSpaceCold.Width - 5)
                {
                    pnlSelectionSizeCold.Width = pnlSpaceCold.Width - (pnlUsedByYouCold.Width + pnlUsedSizebyOthersCold.Width) - 5;
                }
                else
                {
                    pnlSelectionSizeCold.Width = selectedWidth;
                }

                // Chain the cold panels left to right.
                pnlUsedByYouCold.Left = pnlUsedSizebyOthersCold.Right;
                pnlSelectionSizeCold.Left = pnlUsedByYouCold.Right;
                // With a cold quota, the explanatory labels are hidden and the add buttons are
                // enabled with the yellow background.
                lblColdStorage.Visible = false;
                btnAddFileColdStorage.Enabled = true;
                btnAddFolderColdStorage.Enabled = true;
                btnAddCSSS.Enabled = true;
                btnAddFileColdStorage.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_Button_Yellow_Background);
                btnAddFolderColdStorage.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_Button_Yellow_Background);
                btnAddCSSS.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_Button_Yellow_Background);
                lblWhatsColdStorage.Visible = false;

                // Proportional fallback matching the instant bar, used when cold usage reaches the
                // quota.
                if ((usedColdStorageByOthers + usedColdStorageSelf) >= coldStorageTotalSize)
                {
                    var one = (double)usedColdStorageByOthers / (double)((ulong)usedColdStorageByOthers + usedColdStorageSelf);
                    var two = (double)usedColdStorageSelf / (double)((ulong)usedColdStorageByOthers + usedColdStorageSelf);

                    pnlUsedSizebyOthersCold.Dock = DockStyle.Left;
                    pnlUsedByYouCold.Dock = DockStyle.Left;

                    pnlUsedSizebyOthersCold.Width = (int)(one * pnlSpaceCold.Width);
                    pnlUsedByYouCold.Width = (int)(two * pnlSpaceCold.Width);
                }

                // Tooltips for the cold panels. The selection again uses the SPACE_USED_BY_YOU
                // text.
                baloonTip.SetToolTip(pnlUsedSizebyOthersCold, GHelper.GetResourceString("SPACE_USED", true) + ": " + GHelper.SizeFormat(usedColdStorageByOthers));
                baloonTip.SetToolTip(pnlUsedByYouCold, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(usedColdStorageSelf));
                baloonTip.SetToolTip(pnlSelectionSizeCold, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(_coldSelected));
            }
            else
            {
                // Without a cold quota, dropping onto the grid and its empty-state label is
                // disabled. The message differs for trial accounts.
                gvPathsColdStorage.AllowDrop = false;
                lblNoPathsXPColdStorage.AllowDrop = false;

                if (_settingsObj._OnlineSettings.IsTrial)
                {
                    lblColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE", true) + ": " + GHelper.GetResourceString("IDS_NOT_AVAILABLE_TRIAL", true);
                }
                else
                {
                    lblColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE", true) + ": " + GHelper.GetResourceString("IDS_NOT_AVAILABLE", true);
                }
                lblConflectedItems.Visible = false;
                lnkLearnMoreConflicted.Visible = false;
                // Add buttons are disabled and given the disabled secondary background.
                btnAddFileColdStorage.Enabled = false;
                btnAddFolderColdStorage.Enabled = false;
                btnAddCSSS.Enabled = false;

                btnAddFileColdStorage.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_ButtonSecondary_DisabledBackground);
                btnAddFolderColdStorage.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_ButtonSecondary_DisabledBackground);
                btnAddCSSS.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.General_ButtonSecondary_DisabledBackground);

                // The buy button sits 30 px right of the cold bar. The "what's cold storage" label
                // goes 5 px below it, and its final Left comes from the buy button, overriding the
                // earlier placement beside lblColdStorage.
                btnBuyColdStorage.Left = pnlSpaceCold.Right + 30;
                if (Settings.GetInstance().IsShowLinkForBrand())
                {
                    lblWhatsColdStorage.Text = GHelper.GetResourceString("WHATS_COLD_STORAGE", true);
                    lblWhatsColdStorage.Visible = true;
                    lblWhatsColdStorage.Left = lblColdStorage.Right + 10;
                    lblWhatsColdStorage.Top = btnBuyColdStorage.Bottom + 5;
                    lblWhatsColdStorage.Left = btnBuyColdStorage.Left;
                }
            }

            // The conflict label counts items already included elsewhere. Its wording names hot
            // storage when IsIntelli holds and instant storage otherwise, and the learn-more link
            // sits 5 px to its right and 1 px higher.
            if (_ConflictNumberOfItems > 0)
            {
                lblConflectedItems.Visible = true;
                lnkLearnMoreConflicted.Visible = Settings.GetInstance().IsShowLinkForBrand(); ;
                lblConflectedItems.Text = _ConflictNumberOfItems + " " + string.Format(GHelper.GetResourceString("ALREADY_INCLUDED", true), Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE", true) : GHelper.GetResourceString("INSTANT_STORAGE", true));
                lnkLearnMoreConflicted.Location = new Point(lblConflectedItems.Right + 5, lblConflectedItems.Top - 1);
            }
            else
            {
                lblConflectedItems.Visible = false;
                lnkLearnMoreConflicted.Visible = false;
            }

            // The upgrade logic runs only when the EditionMode setting is not 1, the user is an
            // admin, and the upgrade button is not hidden. Otherwise the button is hidden.
            if (Convert.ToInt32(Settings.GetInstance().GetValue("AppConfig:EditionMode", Settings.SettingsType.Hidden)) != 1 && _settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
            {
                // Instant usage counts the pending selection; cold usage counts existing usage
                // only.
                ulong actualInstantSpace = storageusedByOthers + storageusedBySelf + _totalSize;
                ulong actualColdSpace = usedColdStorageByOthers + usedColdStorageSelf;
                // The button shows at 80% of a quota. Example: quota 100 GB with others 30, self
                // 40 and selection 15 gives 85 >= 80. A collapsed width of 0 is restored from the
                // int stored in Tag.
                if (totalSize > 0 && actualInstantSpace >= totalSize * 0.8)
                {
                    if (btnBuyMoreSpace.Width == 0)
                    {
                        btnBuyMoreSpace.Width = (int)btnBuyMoreSpace.Tag;
                    }
                    btnBuyMoreSpace.Visible = true;
                }
                else if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0 && actualColdSpace >= coldStorageTotalSize * 0.8 && coldStorageTotalSize > 0)
                {
                    if (btnBuyMoreSpace.Width == 0)
                    {
                        btnBuyMoreSpace.Width = (int)btnBuyMoreSpace.Tag;
                    }
                    btnBuyMoreSpace.Visible = true;
                }
                else
                {
                    // Below both thresholds, non-trial accounts show the button only for free
                    // accounts, and trial accounts keep its current visibility.
                    if (!_settingsObj._OnlineSettings.IsTrial)
                        btnBuyMoreSpace.Visible = _bIsFreeAccount;
                }
            }
            else
            {
                btnBuyMoreSpace.Visible = false;

            }

            // An unlimited cold quota (ulong.MaxValue) overrides the decision above: the button
            // shows only for trial accounts whose upgrade button is not hidden. Without cold
            // storage the total stays 0 and this block is skipped.
            if (coldStorageTotalSize >= ulong.MaxValue)
            {
                if (_settingsObj._OnlineSettings.IsTrial && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    btnBuyMoreSpace.Visible = true;
                }
                else
                {
                    btnBuyMoreSpace.Visible = false;
                }
            }




            // The OCR bar is refreshed only when intelligent mode with OCR is on.
            if (_settingsObj._OnlineSettings.IntelligentAndOCR())
                UpdateProgressBarOCR();
        }


        #endregion

        #region Quick UI Info for Each CheckBox

        /// <summary>
        /// Sets all ten category checkboxes to one state. Each handler is detached around its
        /// assignment so the scan does not restart ten times. The selection is marked unsaved, and
        /// at most one restart runs, controlled by restartScanner.
        /// </summary>
        private void SetAllSSCheckState(CheckState State, bool restartScanner = true)
        {
            _IsSaveRequired = true;
            ckbDesktop.CheckedChanged -= ckbDesktop_CheckedChanged;
            ckbDesktop.CheckState = State;
            ckbDesktop.CheckedChanged += ckbDesktop_CheckedChanged;
            ckbDocuments.CheckedChanged -= ckbDocuments_CheckedChanged;
            ckbDocuments.CheckState = State;
            ckbDocuments.CheckedChanged += ckbDocuments_CheckedChanged;
            ckbMail.CheckedChanged -= ckbMail_CheckedChanged;
            ckbMail.CheckState = State;
            ckbMail.CheckedChanged += ckbMail_CheckedChanged;
            ckbBookmarks.CheckedChanged -= ckbBookmarks_CheckedChanged;
            ckbBookmarks.CheckState = State;
            ckbBookmarks.CheckedChanged += ckbBookmarks_CheckedChanged;
            ckbBooks.CheckedChanged -= ckbBooks_CheckedChanged;
            ckbBooks.CheckState = State;
            ckbBooks.CheckedChanged += ckbBooks_CheckedChanged;
            ckbFinancial.CheckedChanged -= ckbFinancial_CheckedChanged;
            ckbFinancial.CheckState = State;
            ckbFinancial.CheckedChanged += ckbFinancial_CheckedChanged;
            ckbMusic.CheckedChanged -= ckbMusic_CheckedChanged;
            ckbMusic.CheckState = State;
            ckbMusic.CheckedChanged += ckbMusic_CheckedChanged;
            ckbOffice.CheckedChanged -= ckbOffice_CheckedChanged;
            ckbOffice.CheckState = State;
            ckbOffice.CheckedChanged += ckbOffice_CheckedChanged;
            ckbPhotos.CheckedChanged -= ckbPhotos_CheckedChanged;
            ckbPhotos.CheckState = State;
            ckbPhotos.CheckedChanged += ckbPhotos_CheckedChanged;
            ckbVideos.CheckedChanged -= ckbVideos_CheckedChanged;
            ckbVideos.CheckState = State;
            ckbVideos.CheckedChanged += ckbVideos_CheckedChanged;

            if (restartScanner)
                RestartScanDataSelection();
        }

        /// <summary>
        /// Each per-category handler marks the selection as needing a save and restarts the
        /// data-selection scan. SetAllSSCheckState detaches these handlers while it sets states in
        /// bulk.
        /// </summary>
        private void ckbDesktop_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbPhotos_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbFinancial_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbMail_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbMusic_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbBooks_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbDocuments_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbVideos_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        private void ckbBookmarks_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        /// <summary>
        /// The ten handlers share the same body, so a change to how a single toggle is handled has
        /// to be repeated in each of them.
        /// </summary>
        private void ckbOffice_CheckedChanged(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            RestartScanDataSelection();
        }

        #endregion

    }


}
