/*
 * Switches the data-selection panel between a working state and an idle state, and folds scanner
 * progress reports into per-category size and item-count fields. Scanner reports enter through
 * ScanerObj__actionProgress, which moves them onto the UI thread, where UpdateDataSelectionSize
 * picks a branch by the report's "Type" value, stores sizes and counts, refreshes labels of
 * checked categories and then calls UpdateProgressBar. SetDataSelectionPanelWorkingState disables
 * the Next button and shows loader icons. SetDataSelectionPanelIdleState re-enables the button,
 * but when only local drives may be backed up and drive enumeration is still running, it waits: a
 * 500 ms timer re-checks and queues it again. Each state change is mirrored on the OCR panel and
 * recorded in bIsDSIdle.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using Dalvonia.Infrastructure;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Puts the panel into its busy look while a scan runs. The scan timer is stopped and then
        /// started again, so every entry into this state restarts it. The Next button stays
        /// disabled until SetDataSelectionPanelIdleState enables it again.
        /// </summary>
        private void SetDataSelectionPanelWorkingState()
        {
            StopScanTimer();
            StartScanTimer();

            btnDataSelectionNext.Enabled = false;

            
            // In ADDING_MORE_FILES mode the button reads SAVE, and of the two image assignments
            // the IMG_DONE one is what remains shown. No tooltip is set in this branch, so
            // whatever tooltip the button already had is kept.
            if (this._settingsObj._State == Settings.ActivationState.ADDING_MORE_FILES)
            {
                btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_DONE_DISABLED", this); ;
                btnDataSelectionNext.Text = GHelper.GetResourceString("SAVE");
                btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_DONE", this);
               
                
            }
            else
            {
                // In every other state the button shows BTN_NEXT text and tooltip with the
                // disabled Next image, which matches its disabled state.
                toolTip1.SetToolTip(btnDataSelectionNext, GHelper.GetResourceString("BTN_NEXT"));
                this.btnDataSelectionNext.Text = GHelper.GetResourceString("BTN_NEXT");
                this.btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_NEXT_DISABLED", this);
                
            }

            // Both space icons show the loader while scanning; the idle state puts the size-bar
            // icons back.
            ImgSpaceIconCold.Image = GHelper.GetResourceImage("CLOUD_SS_LOADER", this);
            ImgSpaceIcon.Image = GHelper.GetResourceImage("CLOUD_SS_LOADER", this);
            // Recorded so other code on the form can tell which of the two panel states was
            // applied last.
            bIsDSIdle = false;

            // The OCR panel is switched to its working state together with this panel.
            SetOCRPanelWorkingState();
        }

        /// <summary>
        /// Elapsed handler of DSIdleTimer. A System.Timers.Timer with no synchronizing object
        /// raises this on a thread-pool thread, not the UI thread. While enumeration is still
        /// running it returns and leaves the timer running, so with the timer's default auto-reset
        /// it fires again 500 ms later. Once enumeration has finished it stops the timer and hands
        /// control back to the idle-state method.
        /// </summary>
        private void OnLocalDetectionElapsed(object sender, ElapsedEventArgs e)
        {
            if (LocalDrivesEnumHandler.IsEnumerating)
                return;
            if (DSIdleTimer != null)
                DSIdleTimer.Stop();
            // BeginInvoke queues the idle-state method on the UI thread without blocking the timer
            // thread, because form controls must only be touched from the UI thread.
            BeginInvoke(new MethodInvoker(SetDataSelectionPanelIdleState));
        }
        /// <summary>
        /// Restores the ready look after a scan and enables the Next (or Save) button. It can be
        /// entered directly or again from OnLocalDetectionElapsed after a deferred wait.
        /// </summary>
        private void SetDataSelectionPanelIdleState()
        {
            
            // The wait for drive enumeration applies only when backup of non-local drives is not
            // allowed; otherwise the idle state is applied at once.
            if (!Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup)
            {
                if (LocalDrivesEnumHandler.IsEnumerating)
                {
                    // The timer is created once and reused; the Elapsed handler is attached only
                    // at creation, so later deferrals do not subscribe it a second time.
                    if (DSIdleTimer == null)
                    {
                        DSIdleTimer = new System.Timers.Timer(500);
                        DSIdleTimer.Elapsed += OnLocalDetectionElapsed;
                    }
                    // Returning here leaves the button disabled and the loader icons showing until
                    // the timer callback calls this method again.
                    DSIdleTimer.Start();
                    return;
                }
            }

            ulong totalSpace;
            if (this._settingsObj._OnlineSettings.TotalSpaceUser == 0)
                totalSpace = this._settingsObj._OnlineSettings.TotalSpaceAccount;
            else
                totalSpace = this._settingsObj._OnlineSettings.TotalSpaceUser;

                // From here on the scan is treated as finished and the user may continue.
                btnDataSelectionNext.Enabled = true;
                // Mirrors the working-state branch: ADDING_MORE_FILES shows SAVE with the done
                // image, any other state shows BTN_NEXT with the enabled Next image, and both
                // branches set the tooltip.
                if (this._settingsObj._State == Settings.ActivationState.ADDING_MORE_FILES)
                {
                    this.btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_DONE", this);
                   toolTip1.SetToolTip(btnDataSelectionNext, GHelper.GetResourceString("SAVE"));
                   this.btnDataSelectionNext.Text = GHelper.GetResourceString("SAVE");
                    
                }
                else
                {
                    this.btnDataSelectionNext.Image = GHelper.GetResourceImage("IMG_NEXT", this);
                    toolTip1.SetToolTip(btnDataSelectionNext, GHelper.GetResourceString("BTN_NEXT"));
                    this.btnDataSelectionNext.Text = GHelper.GetResourceString("BTN_NEXT");
                }

            // Replaces the loader icons set in the working state.
            ImgSpaceIcon.Image = GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            ImgSpaceIconCold.Image = GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);
            // The scan timer started by the working state is stopped here.
            StopScanTimer();
            bIsDSIdle = true;

            // The OCR panel is returned to idle together with this panel.
            SetOCRPanelIdleState();
        }

        /// <summary>
        /// Scanner progress callback, which may be raised off the UI thread. The lock serializes
        /// reports that arrive concurrently; because Invoke is synchronous, the lock is held until
        /// the UI update has finished. Invoke is only tried once the window handle exists, since
        /// Invoke cannot run without one. Any exception, including one raised inside
        /// UpdateDataSelectionSize and rethrown by Invoke (a missing key or an unparsable number),
        /// is caught here, so a bad report is dropped and the form keeps its previous values.
        /// </summary>
        private void ScanerObj__actionProgress(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            lock (_lockObj)
            {
                try
                {
                    if (this.IsHandleCreated)
                    {
                        Invoke(new UpdateDataSelectionSizeLabel(UpdateDataSelectionSize), param);
                    }
                }
                catch (System.Exception ex)
                { }
            }

        }

        /// <summary>
        /// Runs on the UI thread. The report's "Type" is compared against enum names produced by
        /// ToString, so the sender must use those exact names. Missing "Type" or "Size" keys, or
        /// non-numeric values, throw; the calling handler catches these. Each category branch
        /// stores the raw Size even when its checkbox is cleared, but updates the label and item
        /// count only for checked categories.
        /// </summary>
        private void UpdateDataSelectionSize(Dictionary<string, string> param)
        {
            // Example: a DESKTOP report with Size "2048" and RealSize "1900" sets _DesktopSize to
            // 2048 whether or not the box is checked. When it is checked, the label shows 1900 as
            // formatted by GHelper.SizeFormat. The displayed value and the stored value therefore
            // come from different keys.
            if (param["Type"] == DataSelectionType.DESKTOP.ToString())
            {
                _DesktopSize = ulong.Parse(param["Size"]);
                if (ckbDesktop.Checked)
                {
                    ulong ul_desktopSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._DesktopSize = ul_desktopSize;
                    this.lblSizeDesktop.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    // When the count key is missing, TryGetValue sets the string to null; the
                    // IsNullOrEmpty test then keeps the previously stored count rather than
                    // resetting it.
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._DesktopNumberOfItems = Int32.Parse(strNumOfItems);


                }
            }
            else if (param["Type"] == DataSelectionType.PHOTOS.ToString())
            {
                // Photos follow the same steps as desktop: raw size always stored, label and count
                // only when checked.
                _PhotosSize = ulong.Parse(param["Size"]);
                if (ckbPhotos.Checked)
                {
                    ulong ul_photosSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._PhotosSize = ul_photosSize;
                    this.lblSizePhotos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._PhotosNumberOfItems = Int32.Parse(strNumOfItems);

                }
            }
            else if (param["Type"] == DataSelectionType.MUSIC.ToString())
            {
                // Music, same pattern; RealSize is required whenever the box is checked, or the
                // parse throws.
                _MusicSize = ulong.Parse(param["Size"]);
                if (ckbMusic.Checked)
                {
                    ulong ul_musicSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._MusicSize = ul_musicSize;
                    this.lblSizeMusic.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._MusicNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.VIDEOS.ToString())
            {
                    // Videos, same pattern as the other categories.
                    _VideosSize = ulong.Parse(param["Size"]);
                if (ckbVideos.Checked)
                {
                    ulong ul_videosSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._VideosSize = ul_videosSize;
                    this.lblSizeVideos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._VideosNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.FINANCIALS.ToString())
            {
                // Financial, same pattern.
                _FinancialSize = ulong.Parse(param["Size"]);
                if (ckbFinancial.Checked)
                {
                    ulong ul_finacialSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._FinancialSize = ul_finacialSize;
                    this.lblSizeFinancial.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._FinancialNumberOfItems = Int32.Parse(strNumOfItems);
                }

                
            }
            else if (param["Type"] == DataSelectionType.OFFICE.ToString())
            {
                // Office, same pattern.
                _OfficeSize = ulong.Parse(param["Size"]);
                if (ckbOffice.Checked)
                {
                    ulong ul_officeSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._OfficeSize = ul_officeSize;
                    this.lblSizeOffice.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._OfficeNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.BOOKS.ToString())
            {
                // Books, same pattern.
                _BooksSize = ulong.Parse(param["Size"]);
                if (ckbBooks.Checked)
                {
                    ulong ul_booksSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._BooksSize = ul_booksSize;
                    this.lblSizeBooks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._BooksNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.BOOKMARKS.ToString())
            {
                // Bookmarks, same pattern.
                _BookmarksSize = ulong.Parse(param["Size"]);
                if (ckbBookmarks.Checked)
                {
                    ulong ul_bookmarkSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._BookmarksSize = ul_bookmarkSize;
                    this.lblSizeBookmarks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._BookmarksNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.DOCUMENTS.ToString())
            {
                // Documents, same pattern; the label updated is lblSizeDocs.
                _DocumentsSize = ulong.Parse(param["Size"]);
                if (ckbDocuments.Checked)
                {
                    ulong ul_docsSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._DocumentsSize = ul_docsSize;
                    this.lblSizeDocs.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._DocumentsNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }
            else if (param["Type"] == DataSelectionType.MAIL.ToString())
            {
                // Mail, same pattern.
                _MailSize = ulong.Parse(param["Size"]);
                if (ckbMail.Checked)
                {
                    ulong ul_mailSize = ulong.Parse(param["Size"]);
                    ulong ul_real_size = ulong.Parse(param["RealSize"]);
                    this._MailSize = ul_mailSize;
                    this.lblSizeMail.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(ul_real_size);
                    string strNumOfItems = String.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._MailNumberOfItems = Int32.Parse(strNumOfItems);
                }
            }

            else if (param["Type"] == DataSelectionType.FILES_FOLDERS.ToString() || param["Type"] == DataSelectionType.FILES_FOLDERS_ADDED_OCR.ToString())
            {
                // Files-and-folders reports take one of three paths. With intelligent archive on,
                // files and OCR values are stored. Otherwise, if the condition below holds, the
                // whole size counts as cold storage. Otherwise files and OCR values are stored as
                // in the first path but without the OCR count or cold-storage mirroring. The later
                // condition reads as free OR (no instant space AND some cold storage), because &&
                // binds tighter than ||.
                if (this._settingsObj._OnlineSettings.IsIntelligentArchive)
                {
                    string strGetKeyValue = "";
                    if (param.TryGetValue("Size", out strGetKeyValue))
                    {
                        // A missing or empty Size falls back to "0" here, unlike the category
                        // branches above, which parse Size directly.
                        _FilesFoldersSize = ulong.Parse(!string.IsNullOrEmpty(strGetKeyValue) ? strGetKeyValue : "0");
                    }
                    
                    string strGetSizeOCRValue = "";
                    if (param.TryGetValue("OCRSize", out strGetSizeOCRValue))
                    {
                        _FilesFoldersSizeOCR = ulong.Parse(!string.IsNullOrEmpty(strGetSizeOCRValue) ? strGetSizeOCRValue : "0");
                    }

                    string strNumOfItems = string.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._FilesFoldersNumberOfItems = Int32.Parse(strNumOfItems);

                    string strOCRNumOfItems = string.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneOCR, out strOCRNumOfItems);
                    if (!String.IsNullOrEmpty(strOCRNumOfItems))
                        this._OCRNumberOfItems = Int32.Parse(strOCRNumOfItems);

                    // used here to preload OCR sizes to use it in calculating cumulative size for OCR
                    if(param["Type"] == DataSelectionType.FILES_FOLDERS_ADDED_OCR.ToString())
                    {
                        // The OCR count is read only for FILES_FOLDERS_ADDED_OCR reports; a plain
                        // FILES_FOLDERS report leaves _ocrCount unchanged.
                        string strOcrCount = string.Empty;
                        param.TryGetValue(Constants.Contracts.Params.OCRCount, out strOcrCount);
                        if (!String.IsNullOrEmpty(strOcrCount))
                            this._ocrCount = Int32.Parse(strOcrCount);
                    }

                    // For a paid account with no instant space but some cold storage, the files
                    // size is also copied into the cold-storage totals. This is on top of the
                    // files fields set above, not instead of them.
                    if (!this._bIsFreeAccount && this._settingsObj._OnlineSettings.TotalSpaceAccount <= 0 && this._settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
                    {

                        // Uses the indexer, so a report with no Size key throws here even though
                        // the TryGetValue above tolerated it.
                        _ColdStorageSizeFiles = ulong.Parse(param["Size"]);
                        strNumOfItems = string.Empty;
                        param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);


                        if (!String.IsNullOrEmpty(strNumOfItems))
                            _ColdStorageNumberOfItems = Int32.Parse(strNumOfItems);
                        
                    }
                }
                else if (this._bIsFreeAccount || this._settingsObj._OnlineSettings.TotalSpaceAccount <= 0 && this._settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
                {
                    // Here the files report feeds the cold-storage totals directly, and the
                    // files-and-folders size fields keep their old values.
                    _ColdStorageSizeFiles = ulong.Parse(param["Size"]);
                    String tmpColdCount = string.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out tmpColdCount);


                    if (!String.IsNullOrEmpty(tmpColdCount))
                        _ColdStorageNumberOfItems = Int32.Parse(tmpColdCount);
                }
                else
                {
                    // Same steps as the intelligent-archive path, without the OCR-count read and
                    // the cold-storage copy.
                    string strGetKeyValue = "";
                    if (param.TryGetValue("Size", out strGetKeyValue))
                    {
                        _FilesFoldersSize = ulong.Parse(!string.IsNullOrEmpty(strGetKeyValue) ? strGetKeyValue : "0");
                    }

                    string strGetSizeOCRValue = "";
                    if (param.TryGetValue("OCRSize", out strGetSizeOCRValue))
                    {
                        _FilesFoldersSizeOCR = ulong.Parse(!string.IsNullOrEmpty(strGetSizeOCRValue) ? strGetSizeOCRValue : "0");
                    }

                    string strNumOfItems = string.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneInstant, out strNumOfItems);

                    if (!String.IsNullOrEmpty(strNumOfItems))
                        this._FilesFoldersNumberOfItems = Int32.Parse(strNumOfItems);

                    string strOCRNumOfItems = string.Empty;
                    param.TryGetValue(Constants.Contracts.Params.CountPlusOneOCR, out strOCRNumOfItems);
                    if (!String.IsNullOrEmpty(strOCRNumOfItems))
                        this._OCRNumberOfItems = Int32.Parse(strOCRNumOfItems);
                }

            }

            else if (param["Type"] == DataSelectionType.COLD_STORAGE_FILES.ToString() || param["Type"] == DataSelectionType.COLD_STORAGE_FILES_ADDED.ToString())
            {
                // Cold-storage reports carry one category each, named by the CSSType key. Any
                // exception in this block is caught, so an unparsable report leaves all
                // cold-storage totals unchanged, and UpdateProgressBar still runs afterwards.
                try
                {
                    // This condition is the exact negation of the one used in the
                    // files-and-folders branch: paid AND (instant space OR no cold storage). The
                    // per-category cold-storage slots are therefore filled only for accounts whose
                    // files reports are not already counted as cold storage on that path.
                    if (!this._bIsFreeAccount && (this._settingsObj._OnlineSettings.TotalSpaceAccount > 0 || 
                        this._settingsObj._OnlineSettings.TotalColdStorageAccount <= 0))
                    {
                        string strGetKeyValue = "";
                        param.TryGetValue(Constants.Contracts.Params.CSSType, out strGetKeyValue);

                        // An absent or empty CSSType means COLD_STORAGE_FILES, which lands in the
                        // default case. Otherwise the value must be an integer that is cast to the
                        // enum; a non-numeric value makes Convert.ToInt32 throw.
                        DataSelectionType currentType = string.IsNullOrEmpty(strGetKeyValue) ? DataSelectionType.COLD_STORAGE_FILES : (DataSelectionType)Convert.ToInt32(param[Constants.Contracts.Params.CSSType]);

                        ulong ul_Size = ulong.Parse(param["Size"]);
                        string tmpStr = string.Empty;
                        param.TryGetValue(Constants.Contracts.Params.CountPlusOne, out tmpStr);
                        string tmpConflictStr = string.Empty;
                        param.TryGetValue(Constants.Contracts.Params.ConflictCount, out tmpConflictStr);
                        // Missing count or conflict keys default to 0, so such a report resets
                        // that category's counts instead of keeping earlier values.
                        int tmpVal = 0, tmpConflictVal = 0;

                        if (!String.IsNullOrEmpty(tmpStr))
                            tmpVal = Int32.Parse(tmpStr);
                        if (!String.IsNullOrEmpty(tmpConflictStr))
                            tmpConflictVal = Int32.Parse(tmpConflictStr);

                        // Each report replaces its category's slot rather than adding to it, and
                        // the totals below are recomputed from all slots. Repeated reports
                        // therefore never double-count: DESKTOP 100 followed by DESKTOP 150 leaves
                        // 150 in the total.
                        switch (currentType)
                        {
                            case DataSelectionType.BOOKMARKS:
                                this._BookmarksSizeCS = ul_Size;
                                this._BookmarksNumberOfItemsCS = tmpVal;
                                this._BookmarksConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.BOOKS:
                                this._BooksSizeCS = ul_Size;
                                this._BooksNumberOfItemsCS = tmpVal;
                                this._BooksConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.DESKTOP:
                                this._DesktopSizeCS = ul_Size;
                                this._DesktopNumberOfItemsCS = tmpVal;
                                this._DesktopConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.DOCUMENTS:
                                this._DocumentsSizeCS = ul_Size;
                                this._DocumentsNumberOfItemsCS = tmpVal;
                                this._DocumentsConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.FINANCIALS:
                                this._FinancialSizeCS = ul_Size;
                                this._FinancialNumberOfItemsCS = tmpVal;
                                this._FinancialConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.MAIL:
                                this._MailSizeCS = ul_Size;
                                this._MailNumberOfItemsCS = tmpVal;
                                this._MailConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.MUSIC:
                                this._MusicSizeCS = ul_Size;
                                this._MusicNumberOfItemsCS = tmpVal;
                                this._MusicConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.OFFICE:
                                this._OfficeSizeCS = ul_Size;
                                this._OfficeNumberOfItemsCS = tmpVal;
                                this._OfficeConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.PHOTOS:
                                this._PhotosSizeCS = ul_Size;
                                this._PhotosNumberOfItemsCS = tmpVal;
                                this._PhotosConflictedItemsCS = tmpConflictVal;
                                break;
                            case DataSelectionType.VIDEOS:
                                this._VideosSizeCS = ul_Size;
                                this._VideosNumberOfItemsCS = tmpVal;
                                this._VideosConflictedItemsCS = tmpConflictVal;
                                break;
                            // Catches COLD_STORAGE_FILES and any type not listed above, so all of
                            // these share the files slot.
                            default:
                                this._FilesSizeCS = ul_Size;
                                this._FilesNumberOfItemsCS = tmpVal;
                                this._FilesConflictedItemsCS = tmpConflictVal;
                                break;
                        }

                        // Cold-storage size is the sum of the eleven category slots, recomputed
                        // after every report.
                        _ColdStorageSizeFiles = _FilesSizeCS + _VideosSizeCS + _PhotosSizeCS + _OfficeSizeCS +
                        _MusicSizeCS + _MailSizeCS + _FinancialSizeCS + _DocumentsSizeCS + _DesktopSizeCS +
                        _BooksSizeCS + _BookmarksSizeCS;

                        // Item count is summed over the same eleven slots as the size.
                        _ColdStorageNumberOfItems = _FilesNumberOfItemsCS + _VideosNumberOfItemsCS +
                        _PhotosNumberOfItemsCS + _OfficeNumberOfItemsCS + _MusicNumberOfItemsCS +
                        _MailNumberOfItemsCS + _FinancialNumberOfItemsCS + _DocumentsNumberOfItemsCS +
                        _DesktopNumberOfItemsCS + _BookmarksNumberOfItemsCS + _BooksNumberOfItemsCS;

                        // Conflict count is summed over the same eleven slots.
                        _ConflictNumberOfItems = _FilesConflictedItemsCS + _VideosConflictedItemsCS +
                            _PhotosConflictedItemsCS + _OfficeConflictedItemsCS + _MusicConflictedItemsCS +
                            _MailConflictedItemsCS + _FinancialConflictedItemsCS + _DocumentsConflictedItemsCS +
                            _DesktopConflictedItemsCS + _BooksConflictedItemsCS + _BookmarksConflictedItemsCS;
                       
                    }
                  
                }
                catch (System.Exception)
                {
                   
                }

            }

            // Runs after every report, including ones whose Type matched no branch and
            // cold-storage reports that were skipped or failed.
            UpdateProgressBar();

        }

        /// <summary>
        /// Returns the user quota when it is nonzero, otherwise the account quota. Example: user 0
        /// and account 50 GB gives 50 GB; user 10 GB gives 10 GB whatever the account holds.
        /// </summary>
        private ulong GetTotalSpace()
        {
            ulong totalSpace = 0;
            if (this._settingsObj._OnlineSettings.TotalSpaceUser == 0)
                totalSpace = this._settingsObj._OnlineSettings.TotalSpaceAccount;
            else
                totalSpace = this._settingsObj._OnlineSettings.TotalSpaceUser;
            return totalSpace;
        }

    }
}
