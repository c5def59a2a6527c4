/*
 * Drives the OCR page of the main form. It draws two capacity bars, one for instant or hot storage
 * and one for cold storage, from the quota and usage figures in the online settings plus the
 * form's per-category selection sizes and counts. It resets and loads the page, and reads the OCR
 * items from the data XML into _OCRItems, _ocrPaths and the dgOCR grid, which are kept in the same
 * order. It also handles language edits in that grid and builds a hidden upgrade overlay.
 * LoadOCRPage sets up the tree and buttons, calls OrganizeStoragesBarsInOCR, loads the items and
 * finally restarts the data-selection scan. UpdateProgressBarOCR recomputes the bars and ends with
 * UpdateOCRInfo for intelligent-archive accounts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ZetaLongPaths;


using Dalvonia.Core.OCR;
using Dalvonia.Forms.OCR;
using Dalvonia.Theme;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Progress Bars

        // Progress OCR
        private void UpdateProgressBarOCR()
        {
            // Runs before any segment width is computed, so the layout of both bar rows is settled
            // before the widths below are applied.
            OrganizeStoragesBarsInOCR();

            // totalSpace is the bar capacity and usedSpace is this machine's usage.
            // availableSpaceUser is the part of the account or user usage not on this machine. It
            // is clamped at 0 so the unsigned subtraction cannot wrap: with UsedSpaceAccount 50
            // and UsedSpaceMachine 20 it is 30, and with machine usage 60 it is 0.
            ulong totalSpace, availableSpaceUser, selectionSize,usedSpace;
            // A zero user quota selects the account-wide quota and account usage. Any other value
            // selects the user's own quota and usage.
            if (_settingsObj._OnlineSettings.TotalSpaceUser == 0) { // the user is the admin, admin-machine are the same
                totalSpace = _settingsObj._OnlineSettings.TotalSpaceAccount;
                usedSpace = _settingsObj._OnlineSettings.UsedSpaceMachine;
                availableSpaceUser = _settingsObj._OnlineSettings.UsedSpaceAccount > _settingsObj._OnlineSettings.UsedSpaceMachine ? _settingsObj._OnlineSettings.UsedSpaceAccount - _settingsObj._OnlineSettings.UsedSpaceMachine : 0;
            } else { // the user is not the admin, admin-machine independent of user
                totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                usedSpace = _settingsObj._OnlineSettings.UsedSpaceMachine;
                availableSpaceUser = _settingsObj._OnlineSettings.UsedSpaceUser > _settingsObj._OnlineSettings.UsedSpaceMachine ? _settingsObj._OnlineSettings.UsedSpaceUser - _settingsObj._OnlineSettings.UsedSpaceMachine : 0; 
            }

            // Both modes apply the same override. A positive machine quota replaces the capacity
            // and drops the others' share to 0. Failing that, a positive user quota replaces the
            // capacity and keeps the share.
            if (_settingsObj.IsServerMode()) {
                if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0) {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    availableSpaceUser = 0;
                } else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0) {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                }
            } else {
                if (_settingsObj._OnlineSettings.TotalSpaceMachine > 0) {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceMachine;
                    availableSpaceUser = 0;
                } else if (_settingsObj._OnlineSettings.TotalSpaceUser > 0) {
                    totalSpace = _settingsObj._OnlineSettings.TotalSpaceUser;
                }
            }
            
            

            // With _isColdStorageSS set, the category sizes are summed into _coldStorageSizeSS and
            // _totalSize keeps its previous value. The cold sum leaves out both Files/Folders
            // sizes, which only ever count toward _totalSize.
            if (!_isColdStorageSS)
                _totalSize = _DesktopSize + _PhotosSize + _MusicSize + _VideosSize + _FinancialSize +
                    _OfficeSize + _BooksSize + _BookmarksSize + _DocumentsSize + _MailSize + _FilesFoldersSize + _FilesFoldersSizeOCR;
            else
                _coldStorageSizeSS = _DesktopSize + _PhotosSize + _MusicSize + _VideosSize + _FinancialSize +
                    _OfficeSize + _BooksSize + _BookmarksSize + _DocumentsSize + _MailSize;

            // Used Size
            double availableSpaceUserPercent = double.Parse(availableSpaceUser.ToString()) / double.Parse(totalSpace.ToString());
            // Each segment width is a fraction of capacity, computed by converting both ulong
            // values to double through their string form.
            if (availableSpaceUserPercent < 0)
                availableSpaceUserPercent = 0;

            // Already Used Size
            double usedSpacePercent = double.Parse(usedSpace.ToString()) / double.Parse(totalSpace.ToString());
            if (usedSpacePercent < 0)
                usedSpacePercent = 0;

            // Selection Size
            double selectionSizePercent = double.Parse(_totalSize.ToString()) / double.Parse(totalSpace.ToString());
            if (selectionSizePercent < 0)
                selectionSizePercent = 0;

            // A non-zero amount always gets at least 1% of the bar so it stays visible. For
            // example, 5 MB of 1 TB is about 0.000005, which is raised to 0.01, so a 400 px bar
            // shows a 4 px segment.
            if (availableSpaceUserPercent <= 0.01 && availableSpaceUser > 0)
                availableSpaceUserPercent = 0.01;
            if (usedSpacePercent <= 0.01 && usedSpace > 0)
                usedSpacePercent = 0.01;
            if (selectionSizePercent <= 0.01 && _totalSize > 0)
                selectionSizePercent = 0.01;

            // When the account has both a hot and a cold quota, the floor rises to 3%, which is 12
            // px on a 400 px bar.
            if ((_settingsObj._OnlineSettings.TotalSpaceAccount > 0) && (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0))
            {
                if (availableSpaceUserPercent <= 0.03 && availableSpaceUser > 0)
                    availableSpaceUserPercent = 0.03;
                if (usedSpacePercent <= 0.03 && usedSpace > 0)
                    usedSpacePercent = 0.03;
                if (selectionSizePercent <= 0.03 && _totalSize > 0)
                    selectionSizePercent = 0.03;
            }

            // Widths are the fraction times the container width, truncated to int.
            pnlUsedSizebyOthersOCR.Width = (int)(availableSpaceUserPercent * pnlSpaceOCR.Width);
            pnlUsedByYouOCR.Width = (int)(usedSpacePercent * pnlSpaceOCR.Width);
            pnlSelectionSizeOCR.Width = (int)(selectionSizePercent * pnlSpaceOCR.Width);

            int pnlToBeOcupated = (int)(selectionSizePercent * pnlSpaceOCR.Width);
            // The selection segment is clipped so the three segments leave 5 px free. For example,
            // with a container of 400, others 100 and you 200, a selection of 120 gives 420 ≥ 395,
            // so the selection becomes 400 - 300 - 5 = 95.
            if (pnlToBeOcupated + pnlUsedByYouOCR.Width + pnlUsedSizebyOthersOCR.Width >= pnlSpaceOCR.Width - 5)
                pnlSelectionSizeOCR.Width = pnlSpaceOCR.Width - (pnlUsedByYouOCR.Width + pnlUsedSizebyOthersOCR.Width) - 5;
            else
                pnlSelectionSizeOCR.Width = pnlToBeOcupated;

            // bTempAdjust marks an overflow; once set, only the others' segment is drawn.
            bool bTempAdjust = false;
            // With no usage by others, that segment is hidden and the machine segment starts at
            // the left edge.
            if (availableSpaceUser == 0)
            {
                pnlUsedSizebyOthersOCR.Width = 0;
                pnlUsedSizebyOthersOCR.Visible = false;
                pnlUsedByYouOCR.Left = 0;
            }
            else
            {
                pnlUsedSizebyOthersOCR.Visible = true;
                pnlUsedSizebyOthersOCR.Left = 0;

                // The others' segment alone being wider than the container counts as an overflow.
                if (pnlUsedSizebyOthersOCR.Width > pnlSpaceOCR.Width)
                    bTempAdjust = true;
            }

            // The machine segment is hidden and zeroed when this machine has no usage or the bar
            // has already overflowed.
            if (_settingsObj._OnlineSettings.UsedSpaceMachine == 0 || bTempAdjust)
            {
                pnlUsedByYouOCR.Visible = false;
                pnlUsedByYouOCR.Width = 0;
            }
            else
                pnlUsedByYouOCR.Visible = true;

            // Right is Left plus Width, so the machine segment follows the others' segment
            // directly, or starts at 0 when that segment has width 0.
            pnlUsedByYouOCR.Left = pnlUsedSizebyOthersOCR.Right;

            // Others plus machine filling the whole container is also an overflow, even if neither
            // fills it alone.
            if (pnlUsedSizebyOthersOCR.Width + pnlUsedByYouOCR.Width >= pnlSpaceOCR.Width)
                bTempAdjust = true;

            // On overflow, the selection and machine segments are hidden and the others' segment
            // is stretched to pnlSpace's width in the warning colour.
            if (bTempAdjust)
            {
                pnlSelectionSizeOCR.Width = 0;
                pnlSelectionSizeOCR.Visible = false;

                pnlUsedByYouOCR.Width = 0;
                pnlUsedByYouOCR.Visible = false;

                pnlUsedSizebyOthersOCR.Width = pnlSpace.Width;
                pnlUsedSizebyOthersOCR.BackColor = ThemeLoader.GetColor(ColorIds.RED_WARNING_LIMIT);
            }
            else
            {
                // The selection segment shows only for a non-zero selection. The three segments
                // are re-chained left to right and their normal colours restored, since an earlier
                // overflow may have left them red.
                if (_totalSize > 0)
                    pnlSelectionSizeOCR.Visible = true;
                else
                    pnlSelectionSizeOCR.Visible = false;

                pnlUsedSizebyOthersOCR.Left = 0;
                pnlUsedByYouOCR.Left = pnlUsedSizebyOthersOCR.Right;
                pnlSelectionSizeOCR.Left = pnlUsedByYouOCR.Right;

                pnlUsedByYouOCR.BackColor = ThemeLoader.GetColor(ColorIds.USER_SPACE_USED);
                pnlUsedSizebyOthersOCR.BackColor = ThemeLoader.GetColor(ColorIds.SPACE_USED);

                // The percentage floors can still push the sum to the full width. In that case the
                // selection is cut to the exact remainder and painted red.
                if (pnlSelectionSizeOCR.Width + pnlUsedByYouOCR.Width + pnlUsedSizebyOthersOCR.Width >= pnlSpaceOCR.Width)
                {
                    pnlSelectionSizeOCR.Width = pnlSpaceOCR.Width - (pnlUsedByYouOCR.Width + pnlUsedSizebyOthersOCR.Width);
                    pnlSelectionSizeOCR.BackColor = ThemeLoader.GetColor(ColorIds.RED_WARNING_LIMIT);
                }
                else
                    pnlSelectionSizeOCR.BackColor = ThemeLoader.GetColor(ColorIds.SPACE_USED_BY_YOU);
            }

            // Category item counts go to cold or instant storage, following the same switch as the
            // sizes. Files/Folders and OCR counts always go to instant storage, and the cold total
            // starts from _ColdStorageNumberOfItems.
            int numberDataSelection = _DesktopNumberOfItems + _PhotosNumberOfItems + _MusicNumberOfItems + _VideosNumberOfItems + _FinancialNumberOfItems + _OfficeNumberOfItems
                + _BooksNumberOfItems + _BookmarksNumberOfItems + _DocumentsNumberOfItems + _MailNumberOfItems;

            // set the correct number of items
            _InstantStorageNumberOfItems = _FilesFoldersNumberOfItems + _OCRNumberOfItems;
            _coldStorageNumberOfItemsTotal = _ColdStorageNumberOfItems;

            if (_isColdStorageSS)
                _coldStorageNumberOfItemsTotal += numberDataSelection;
            else
                _InstantStorageNumberOfItems += numberDataSelection;

            // The label reads "used/capacity (N new items)", where used is selection plus others
            // plus this machine. A capacity of UInt64.MaxValue drops the "/capacity" part.
            string sUsed = GHelper.SizeFormat(_totalSize + availableSpaceUser + usedSpace) + "/" + GHelper.SizeFormat(totalSpace) + " (" + _InstantStorageNumberOfItems.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
            if (totalSpace == UInt64.MaxValue)
                sUsed = GHelper.SizeFormat(_totalSize + availableSpaceUser + usedSpace) + " (" + _InstantStorageNumberOfItems.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
            lblSizeTotalOCR.Text = sUsed;

            // The selection tooltip reuses the SPACE_USED_BY_YOU text with the selection size.
            baloonTip.SetToolTip(pnlUsedSizebyOthersOCR, GHelper.GetResourceString("SPACE_USED", true) + ": " + GHelper.SizeFormat(availableSpaceUser));
            baloonTip.SetToolTip(pnlUsedByYouOCR, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(usedSpace));
            baloonTip.SetToolTip(pnlSelectionSizeOCR, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(_totalSize));

            // Cold Storage 
            ulong coldStorageSizeUB = 0; ulong coldStorageSizeB = 0; ulong coldStorageSizeUsed = 0;
            // The cold bar is computed only when the account has a cold quota. The same admin and
            // non-admin split as the hot bar picks capacity and usage.
            if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0) {
                if (_settingsObj._OnlineSettings.TotalColdStorageUser == 0) { // the user is the admin, admin-machine are the same
                    coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageAccount;
                    coldStorageSizeB = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    coldStorageSizeUsed = _settingsObj._OnlineSettings.UsedColdStorageAccount > _settingsObj._OnlineSettings.UsedColdStorageMachine ? _settingsObj._OnlineSettings.UsedColdStorageAccount - _settingsObj._OnlineSettings.UsedColdStorageMachine : 0;
                } else { // the user is not the admin, admin-machine independent of user
                    // A user cold quota of exactly 1 gives a capacity of 0. The overrides below
                    // use > 1, so a value of 1 never replaces the capacity.
                    coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageUser == 1 ? 0 : _settingsObj._OnlineSettings.TotalColdStorageUser;                
                    coldStorageSizeB = _settingsObj._OnlineSettings.UsedColdStorageMachine;
                    coldStorageSizeUsed = _settingsObj._OnlineSettings.UsedColdStorageUser > _settingsObj._OnlineSettings.UsedColdStorageMachine ? _settingsObj._OnlineSettings.UsedColdStorageUser - _settingsObj._OnlineSettings.UsedColdStorageMachine : 0;
                }

                // Same override rule as the hot bar, with a threshold of > 1: the machine quota
                // wins and zeroes the others' share, otherwise the user quota is used.
                if (_settingsObj.IsServerMode()) {
                    if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 1) {
                        coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        coldStorageSizeUsed = 0;
                    } else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 1) {
                        coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    }
                } else {
                    if (_settingsObj._OnlineSettings.TotalColdStorageMachine > 1) {
                        coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageMachine;
                        coldStorageSizeUsed = 0;
                    } else if (_settingsObj._OnlineSettings.TotalColdStorageUser > 1) {
                        coldStorageSizeUB = _settingsObj._OnlineSettings.TotalColdStorageUser;
                    }
                }

                // Cold usage is cold files, plus the cold selection, plus others, plus this
                // machine. The capacity is omitted when it equals UInt64.MaxValue, as in the hot
                // label.
                string sUsedCold = GHelper.SizeFormat(_ColdStorageSizeFiles + _coldStorageSizeSS + coldStorageSizeUsed + coldStorageSizeB) + "/" + GHelper.SizeFormat(coldStorageSizeUB) + " (" + _coldStorageNumberOfItemsTotal.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
                if (coldStorageSizeUB == UInt64.MaxValue)
                    sUsedCold = GHelper.SizeFormat(_ColdStorageSizeFiles + _coldStorageSizeSS + coldStorageSizeUsed + coldStorageSizeB) + " (" + _coldStorageNumberOfItemsTotal.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS", true) + ")";
                lblSizeTotalColdOCR.Text = sUsedCold;

                // When the account cold quota is UInt64.MaxValue, the cold label gets the EXA_INFO
                // tooltip.
                if (_settingsObj._OnlineSettings.TotalColdStorageAccount == UInt64.MaxValue)
                    toolTip1.SetToolTip(lblSizeTotalColdOCR, GHelper.GetResourceString("EXA_INFO", true));

                // The cold ratios use the same conversion as the hot bar, without the clamps at 0.
                // They then get the same 1% floor and the 3% floor when both quotas exist.
                ulong selectionSizeCold = _ColdStorageSizeFiles + _coldStorageSizeSS;
                double availableSpaceUserPercentC = double.Parse(coldStorageSizeUsed.ToString()) / double.Parse(coldStorageSizeUB.ToString());
                double usedSpacePercentC = double.Parse(coldStorageSizeB.ToString()) / double.Parse(coldStorageSizeUB.ToString());
                double selectionSizePercentC = double.Parse(selectionSizeCold.ToString()) / double.Parse(coldStorageSizeUB.ToString());

                if (availableSpaceUserPercentC <= 0.01 && coldStorageSizeUsed > 0)
                    availableSpaceUserPercentC = 0.01;
                if (usedSpacePercentC <= 0.01 && coldStorageSizeB > 0)
                    usedSpacePercentC = 0.01;
                if (selectionSizePercentC <= 0.01 && selectionSizeCold > 0)
                    selectionSizePercentC = 0.01;


                if ((_settingsObj._OnlineSettings.TotalSpaceAccount > 0) && (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0))
                {
                    if (availableSpaceUserPercentC <= 0.03 && coldStorageSizeUsed > 0)
                        availableSpaceUserPercentC = 0.03;
                    if (usedSpacePercentC <= 0.03 && coldStorageSizeB > 0)
                        usedSpacePercentC = 0.03;
                    if (selectionSizePercentC <= 0.03 && selectionSizeCold > 0)
                        selectionSizePercentC = 0.03;
                }

                // The cold bar gets no clipping or warning colour. Its segments are only chained
                // by Left, starting from wherever the others' segment currently sits.
                pnlUsedSizebyOthersColdOCR.Width = (int)(availableSpaceUserPercentC * pnlSpaceColdOCR.Width);
                pnlUsedByYouColdOCR.Width = (int)(usedSpacePercentC * pnlSpaceColdOCR.Width);
                
                // selectionSizeCold is unsigned, so this test is true only for 0.
                if (selectionSizeCold <= 0)
                    pnlSelectionSizeColdOCR.Visible = false;
                else
                    pnlSelectionSizeColdOCR.Visible = true;
                
                pnlSelectionSizeColdOCR.Width = (int)(selectionSizePercentC * (float)(pnlSpaceColdOCR.Width));
                
                pnlUsedByYouColdOCR.Left = pnlUsedSizebyOthersColdOCR.Right;
                pnlSelectionSizeColdOCR.Left = pnlUsedByYouColdOCR.Right;

                lblConflectedItemsOCR.Visible = true;
                lnkLearnMoreConflictedOCR.Visible = true;

                // Tooltips mirror the hot bar: others, this machine, and the cold selection.
                baloonTip.SetToolTip(pnlUsedSizebyOthersColdOCR, GHelper.GetResourceString("SPACE_USED", true) + ": " + GHelper.SizeFormat(coldStorageSizeUsed));
                baloonTip.SetToolTip(pnlUsedByYouColdOCR, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(coldStorageSizeB));
                baloonTip.SetToolTip(pnlSelectionSizeColdOCR, GHelper.GetResourceString("SPACE_USED_BY_YOU", true) + ": " + GHelper.SizeFormat(selectionSizeCold));
            }
            else
            {
                lblConflectedItemsOCR.Visible = false;
                lnkLearnMoreConflictedOCR.Visible = false;
            }

            // conflicts
            if (_ConflictNumberOfItems > 0)
            {
                // The label shows the conflict count followed by ALREADY_INCLUDED, formatted with
                // the hot or instant storage name depending on IsIntelli. The link is placed 5 px
                // to the right of the label and 1 px higher.
                lblConflectedItemsOCR.Visible = true;
                lnkLearnMoreConflictedOCR.Visible = true;

                lblConflectedItemsOCR.Text = _ConflictNumberOfItems + " " + string.Format(GHelper.GetResourceString("ALREADY_INCLUDED", true), Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE", true) : GHelper.GetResourceString("INSTANT_STORAGE", true));
                lnkLearnMoreConflictedOCR.Location = new Point(lblConflectedItemsOCR.Right + 5, lblConflectedItemsOCR.Top - 1);
            }
            else
            {
                lblConflectedItemsOCR.Visible = false;
                lnkLearnMoreConflictedOCR.Visible = false;
            }

            // enable/disable buy space button
            int nMode = Convert.ToInt32((string)Settings.GetInstance().GetValue("AppConfig:EditionMode", Settings.SettingsType.INT));
            // EditionMode is read as a string and converted. Mode 1 always hides the buy button.
            if (nMode != 1)
            {
                // Only an admin with the upgrade button allowed can see it, and only when usage
                // reaches 80% of capacity.
                if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    ulong totalSizeUsed = availableSpaceUser + usedSpace + _totalSize;
                    // The ulong sum is compared against a double. With a capacity of 100 GB and 85
                    // GB used, 85 ≥ 80, so the button shows.
                    if (totalSpace > 0 && totalSizeUsed >= (totalSpace * 0.8))
                    {
                        // A button collapsed to width 0 gets its width back from Tag, which must
                        // hold a boxed int or the cast throws.
                        if (btnBuyMoreSpaceOCR.Width == 0)
                            btnBuyMoreSpaceOCR.Width = (int)btnBuyMoreSpaceOCR.Tag;

                        btnBuyMoreSpaceOCR.Visible = true;
                    }
                    else
                        btnBuyMoreSpaceOCR.Visible = false;
                }
                else
                    btnBuyMoreSpaceOCR.Visible = false;
            }
            else
                btnBuyMoreSpaceOCR.Visible = false;

            // When cold capacity is UInt64.MaxValue and the upgrade is not hidden, trial status
            // alone decides visibility, overriding the result above. coldStorageSizeUB stays 0
            // without a cold quota, so this applies only after the cold branch ran.
            if (coldStorageSizeUB >= UInt64.MaxValue && !_settingsObj._OnlineSettings.HideUpgradeButton)
            {
                if (_settingsObj._OnlineSettings.IsTrial)
                    btnBuyMoreSpaceOCR.Visible = true;
                else
                    btnBuyMoreSpaceOCR.Visible = false;
            }

            // UpdateOCRInfo runs last, and only for intelligent-archive accounts.
            if (_settingsObj._OnlineSettings.IsIntelligentArchive)
            {
                UpdateOCRInfo();
            }
        }

        #endregion

        #region Methods for OCR Page

        /// <summary>
        /// Zeroes all six segment widths, clears both size labels, and hides both bar containers
        /// and the conflict label and link. Segment visibility and colours are left as they are.
        /// </summary>
        private void ResetOCRGUI()
        {
            pnlUsedSizebyOthersOCR.Width = 0;
            pnlUsedByYouOCR.Width = 0;
            pnlSelectionSizeOCR.Width = 0;

            pnlUsedSizebyOthersColdOCR.Width = 0;
            pnlUsedByYouColdOCR.Width = 0;
            pnlSelectionSizeColdOCR.Width = 0;

            lblSizeTotalOCR.Text = string.Empty;

            lblSizeTotalColdOCR.Text = string.Empty;
            lblConflectedItemsOCR.Visible = false;

            pnlSpaceOCR.Visible = false;
            pnlSpaceColdOCR.Visible = false;

            lnkLearnMoreConflictedOCR.Visible = false;
        }

        /// <summary>
        /// Configures ocrBrowserTree from the current settings, including the OCR extension filter,
        /// before calling ResetTree last.
        /// </summary>
        private void InitTree()
        {
            this.ocrBrowserTree.EnableContextMenu = false;
            this.ocrBrowserTree.StartUpDirectory = Dalvonia.FileBrowser.SpecialFolders.NONE;
            this.ocrBrowserTree.EnableContextMenu = false;
            this.ocrBrowserTree.BrowseHiddenItems = Settings.GetInstance()._Configurations.AllowHiddenFiles;
            this.ocrBrowserTree.EnableNetwork = Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup;
            this.ocrBrowserTree.PopulatingMessage = GHelper.GetResourceString("SHELL_CONTROL_TREE_LOADING", true);
            this.ocrBrowserTree.AllowDrop = true;

            this.ocrBrowserTree.SetFileFilter(Settings.GetInstance()._OnlineSettings.OCRExtensions);

            this.ocrBrowserTree.ResetTree();
        }

        /// <summary>
        /// Prepares the OCR page. It hides both bars with their icons and labels, sets the buy
        /// button, and centres the storage container. It then loads the OCR items and restarts the
        /// data-selection scan, which runs last, after the items are loaded.
        /// </summary>
        private void LoadOCRPage()
        {
            InitTree();
            pnlOCR.Enabled = true;
            ImgSpaceIconOCR.Visible = false;
            pnlSpaceOCR.Visible = false;
            lblSizeTotalOCR.Visible = false;

            ImgSpaceIconColdOCR.Visible = false;
            pnlSpaceColdOCR.Visible = false;
            lblSizeTotalColdOCR.Visible = false;
            
            // The local drive list is loaded only when non-local drives are not allowed and the
            // list has not been loaded yet.
            if (!Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup && !LocalDrivesEnumHandler.IsListLoaded)
            {
                LocalDrivesEnumHandler.LoadLocalDrivesList(false);
            }

            _bIsFreeAccount = _settingsObj._OnlineSettings.IsFreeAccount; //free
            toolTip1.SetToolTip(ImgSpaceIconColdOCR, GHelper.GetResourceString("COLD_STORAGE", true));
            toolTip1.SetToolTip(ImgSpaceIconOCR, Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE", true) : GHelper.GetResourceString("INSTANT_STORAGE", true));

            btnOCRBack.Visible = true;

            // enable/disable buy space button
            Convert.ToInt32((string)Settings.GetInstance().GetValue("AppConfig:EditionMode", Settings.SettingsType.INT));
            // Free trial accounts on the unlimited plan get the buy-unlimited text, and other free
            // trials get upgrade-account. A free non-trial account keeps the current text, and
            // paid accounts get buy-space.
            if (_bIsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.UNLIMITED_TRIAL)
                    btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED", true);
                else if (_settingsObj._OnlineSettings.IsTrial)
                    btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT", true);
            }
            else
                btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_BUY_SPACE", true);

            // On load, the button shows only for an admin on a trial with the upgrade button not
            // hidden. UpdateProgressBarOCR may change this later.
            if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
            {
                if (_settingsObj._OnlineSettings.IsTrial)
                    btnBuyMoreSpaceOCR.Visible = true;
                else
                    btnBuyMoreSpaceOCR.Visible = false;
            }
            else
                btnBuyMoreSpaceOCR.Visible = false;

            if (btnBuyMoreSpaceOCR.Width == 0)
                btnBuyMoreSpaceOCR.Width = (int)btnBuyMoreSpaceOCR.Tag;

            // The container takes its width from btnBuyMoreSpace's right edge and is centred
            // horizontally in pnlDataselection. For example, a width of 800 and a container of 300
            // give a Left of 250.
            pnlDStorageContainerMainOCR.Width = btnBuyMoreSpace.Right;
            pnlDStorageContainerMainOCR.Location = new Point((pnlDataselection.Width / 2) - (pnlDStorageContainerMainOCR.Width / 2), pnlDStorageContainerMainOCR.Top);
            
            if (_bIsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.UNLIMITED_TRIAL)
                    btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED", true);
                else if (_settingsObj._OnlineSettings.IsTrial)
                    btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT", true);
            }
            else
                btnBuyMoreSpaceOCR.Text = GHelper.GetResourceString("IDS_BUY_SPACE", true);

            OrganizeStoragesBarsInOCR();
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }

            //update OCR page
            LoadOCRItems();
            // And reload DataSelection Scaning for Conflictes items, to update properly UI
            RestartScanDataSelection();
        }

        /// <summary>
        /// Rebuilds the OCR list from the data XML. The three collections are cleared first, so
        /// repeated calls do not duplicate rows.
        /// </summary>
        private void LoadOCRItems()
        {
            _OCRItems.Clear();
            _ocrPaths.Clear();
            dgOCR.Rows.Clear();

            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the XmlDocument from resolving external resources
            // referenced by the file.
            doc.XmlResolver = null;
            // With no data file, the lists stay empty and the page falls through to the no-items
            // state.
            if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.DataXMLPath))
            {
                doc.Load(_settingsObj._DalvoniaPaths.DataXMLPath);
                XmlNodeList nodes = doc.SelectNodes("Data/Item");
                foreach (XmlNode node in nodes)
                {
                    if (node.Attributes != null)
                    {
                        XmlAttribute attOCR = node.Attributes["ocr"];
                        // An Data/Item element is taken only with ocr="1" and no exclude attribute
                        // at all, whatever that attribute's value. path and lang must then be
                        // present: a missing one throws NullReferenceException, and a non-numeric
                        // lang throws FormatException.
                        if (attOCR != null && attOCR.Value == "1" && node.Attributes["exclude"] == null)
                        {
                            string path = node.Attributes["path"].Value;

                            Languages.LanguagesEnum lang = (Languages.LanguagesEnum)int.Parse(node.Attributes["lang"].Value);

                            Dalvonia.Core.OCR.OCRObjects _objOCRItem = new Dalvonia.Core.OCR.OCRObjects();
                            _objOCRItem.Path = path;
                            _objOCRItem.Language = lang;
                            // A trailing slash or backslash marks a folder, so "C:\Docs\" is a
                            // folder and "C:\Docs\a.pdf" is a file.
                            _objOCRItem.IsFolder = path.EndsWith("\\") || path.EndsWith("/");

                            // The object list, the path list and the grid row are appended
                            // together, keeping the same index order.
                            _OCRItems.Add(_objOCRItem);
                            _ocrPaths.Add(path);

                            AddOCRItemToView(path, lang, true);
                        }
                    }
                }
            }

            // With no items, the remove button is disabled and greyed and the empty-list label is
            // shown. Otherwise the button is enabled with its normal colour.
            if (_OCRItems.Count == 0)
            {
                this.btnRemoveOCR.BackColor = ThemeLoader.GetColor(ColorIds.DISABLED_COLOR);
                this.btnRemoveOCR.Enabled = false;
                
                lblOCRNoItems.Visible = true;
            }
            else
            {
                lblOCRNoItems.Visible = false;
                this.btnRemoveOCR.Enabled = true;
                this.btnRemoveOCR.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_ENABLED_BUTTONS);
            }

        }

        #endregion

        #region UI Events

        /// <summary>
        /// Only the language column edits through a ComboBox. The grid can reuse its editing
        /// control, so the handler is removed before it is added, which keeps exactly one
        /// subscription.
        /// </summary>
        private void dgOCR_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox editingComboBox = e.Control as ComboBox;
            if (editingComboBox != null)
            {
                editingComboBox.SelectedIndexChanged -= new EventHandler(LastColumnComboSelectionChanged);
                editingComboBox.SelectedIndexChanged += new EventHandler(LastColumnComboSelectionChanged);

                // The combo takes the grid's default colours so the editor matches the rest of the
                // grid.
                e.CellStyle.BackColor = this.dgOCR.DefaultCellStyle.BackColor;
                e.CellStyle.ForeColor = this.dgOCR.DefaultCellStyle.ForeColor;
            }
        }

        /// <summary>
        /// Commits the edit first so the combo's chosen text is final, then reads the current row.
        /// Column 0 must be a text cell holding the path and column 1 a combo cell, or the casts
        /// throw.
        /// </summary>
        private void LastColumnComboSelectionChanged(object sender, EventArgs e)
        {
            this.dgOCR.EndEdit();

            Point cell = this.dgOCR.CurrentCellAddress;
            DataGridViewTextBoxCell pathCell = (DataGridViewTextBoxCell)this.dgOCR.Rows[cell.Y].Cells[0];
            DataGridViewComboBoxCell langCell = (DataGridViewComboBoxCell)this.dgOCR.Rows[cell.Y].Cells[1];

            string path = pathCell.Value.ToString();
            // The language is looked up from the combo's displayed name, not from an index.
            Languages.LanguagesEnum lang = LanguagesManager.LanguageNames.GetLanguageFromName((string)langCell.EditedFormattedValue);

            // The matching item is updated, then the form is marked as needing a save.
            UpdateOCRItem(path, lang);

            _IsSaveRequired = true;
        }

        /// <summary>
        /// Opens the link LinkBuilder maps to id 361, with an empty argument.
        /// </summary>
        private void btnUpgradeOCR_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(361, "");
        }

        /// <summary>
        /// Opens the link LinkBuilder maps to id 360, with an empty argument.
        /// </summary>
        private void lnkOCRBalance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(360, "");
        }
        #endregion

        #region OCR OverLay

        /// <summary>
        /// Builds a hidden overlay on pnlDataselection. Its items are stacked downward: a title at
        /// top 45, a rule 2 px below it, a message 50 px lower, a second rule 50 px below that, and
        /// for admins an upgrade button 10 px below the second rule.
        /// </summary>
        private void AddOCROverlay()
        {
            pnlTransOverLay = new TransparentLabelPlane();
            pnlTransOverLay.TextAlign = ContentAlignment.MiddleLeft;
            pnlTransOverLay.Image = GHelper.GetResourceImage("TRANS_LAYER", this);
            pnlTransOverLay.ImageAlign = ContentAlignment.TopLeft;
            pnlTransOverLay.BorderStyle = BorderStyle.None;

            string FontName = GHelper.GetFont();

            Label lblTitle = new Label();
            lblTitle.Font = new Font(FontName, 16, FontStyle.Bold, GraphicsUnit.Pixel);
            lblTitle.ForeColor = Color.White;
            lblTitle.BackColor = Color.Transparent;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Text = GHelper.GetResourceString("IDS_WANT_MORE", true);
            lblTitle.AutoSize = true;

            pnlTransOverLay.Controls.Add(lblTitle);
            // Each child is added to the overlay before its position is set. The title lines up 5
            // px right of the grid's left edge inside pnlOCRControls.
            lblTitle.Left = pnlOCRControls.Left + dgOCR.Left + 5;
            lblTitle.Top = 45;

            Panel pnlLine_1 = new Panel();
            pnlLine_1.ForeColor = Color.White;
            pnlLine_1.Height = 3;
            pnlLine_1.Width = 540;

            pnlTransOverLay.Controls.Add(pnlLine_1);
            pnlLine_1.Left = lblTitle.Left;
            pnlLine_1.Top = lblTitle.Bottom + 2;

            Label lblMessage = new Label();
            lblMessage.Font = new Font(FontName, 14, FontStyle.Regular, GraphicsUnit.Pixel);
            lblMessage.ForeColor = Color.White;
            lblMessage.BackColor = Color.Transparent;
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // Admins and non-admins get different message texts. The message has a fixed width of
            // 520 and AutoSize off, so long text is confined to that width.
            lblMessage.Text = GHelper.GetResourceString(_settingsObj._OnlineSettings.IsAdmin ? "IDS_UPGRADE_OCR_ADMIN" : "IDS_UPGRADE_OCR_SUB", true);
            lblMessage.AutoSize = false;
            lblMessage.Width = 520;

            pnlTransOverLay.Controls.Add(lblMessage);
            lblMessage.Left = lblTitle.Left + 2;
            lblMessage.Top = pnlLine_1.Bottom + 50;

            Panel pnlLine_2 = new Panel();
            pnlLine_2.ForeColor = Color.White;
            pnlLine_2.Height = 3;
            pnlLine_2.Width = 540;

            pnlTransOverLay.Controls.Add(pnlLine_2);
            pnlLine_2.Left = lblTitle.Left;
            pnlLine_2.Top = lblMessage.Bottom + 50;

            // Only admins get the upgrade button, which is wired to btnUpgradeOCR_Click.
            if (_settingsObj._OnlineSettings.IsAdmin)
            {
                Button btnUpgradeNow = new Button();
                btnUpgradeNow.Font = new Font(FontName, 14, FontStyle.Regular, GraphicsUnit.Pixel);
                btnUpgradeNow.Text = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                btnUpgradeNow.ForeColor = Color.White;
                btnUpgradeNow.BackColor = ThemeLoader.GetColor(ColorIds.BUTTON_COLOR_UPGRADE_TOP);
                btnUpgradeNow.FlatStyle = FlatStyle.Flat;
                btnUpgradeNow.AutoSize = true;
                btnUpgradeNow.Cursor = Cursors.Hand;
                btnUpgradeNow.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_COLOR_UPGRADE_HOVER);
                btnUpgradeNow.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_COLOR_UPGRADE_TOP);
                btnUpgradeNow.Click += new System.EventHandler(btnUpgradeOCR_Click);

                pnlTransOverLay.Controls.Add(btnUpgradeNow);
                // The button is right-aligned 10 px inside the second rule's right end, using the
                // width AutoSize gives it.
                btnUpgradeNow.Left = pnlLine_2.Right - btnUpgradeNow.Width - 10;
                btnUpgradeNow.Top = pnlLine_2.Bottom + 10;
            }

            // The overlay is added last, brought to the front, placed at (-5, 90) with a size of
            // 900x510, and left invisible.
            pnlDataselection.Controls.Add(pnlTransOverLay);
            pnlTransOverLay.BringToFront();
            pnlTransOverLay.Location = new Point(-5, 90);
            pnlTransOverLay.Size = new Size(900, 510);
            pnlTransOverLay.Visible = false;
        }

        #endregion
    }
}
