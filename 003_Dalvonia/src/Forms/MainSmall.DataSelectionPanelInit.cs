/*
 * Prepares the data-selection page of the MainSmall form and draws its owner-drawn balloon
 * tooltips. InitDataSelectionPanel loads the colors first, then applies localized text and images,
 * lines up links, checkboxes and size labels, builds the hot and cold storage size summaries, and
 * attaches the balloon tooltips. It then calls SwitchToDSIdleState and picks which hot and cold
 * storage panels to show from the account settings. For the three matched account kinds it also
 * calls FixDSViewForFreeAccount. baloonTip_Draw paints each balloon tooltip, since the method
 * turns on OwnerDraw for that ToolTip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public partial class MainSmall : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs all setup for the data-selection page in a fixed order. Several positions copy or
        /// read the size and location of controls placed earlier in the same method, so moving a
        /// block can change the layout.
        /// </summary>
        private void InitDataSelectionPanel()
        {
            #region COLORS

            // Colors load before any other setup. The free-account branch below then overrides the
            // back colors of the three tab buttons.
            LoadDataSelectionColors();

            #endregion
            // Each button gets the same localized string as its caption and as its tooltip, so the
            // two always match.
            toolTip1.SetToolTip(btnDataSelectionNext, GHelper.GetResourceString("BTN_NEXT"));
            btnDataSelectionNext.Text = GHelper.GetResourceString("BTN_NEXT");

            toolTip1.SetToolTip(btnDataSelectionBack, GHelper.GetResourceString("CANCEL"));
            btnDataSelectionBack.Text = GHelper.GetResourceString("CANCEL");

            btnDataSelectionNext.Image = (Image)GHelper.GetResourceImage("IMG_NEXT", this);
            btnDataSelectionBack.Image = (Image)GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);

            lblDataSelectionTitle.Text = GHelper.GetResourceString("DATA_SELECTION");

            lnkFilters.Text = GHelper.GetResourceString("FILEFILTERS");
            // The link is right-aligned with a 3-pixel margin. Text is set first, so if the link
            // sizes itself to its text, the width used here already fits the localized string.
            lnkFilters.Left = pnlDataselection.Width - lnkFilters.Width - 3;

            lnkAutoExclude.Text = GHelper.GetResourceString("PREF_AUTO_EXCLUDE");
            lnkAutoExclude.Left = pnlDataselection.Width - lnkAutoExclude.Width - 3;

            // Both links are moved to the smaller of the two Left values, so their left edges line
            // up and the wider one still fits. Example: panel width 500, filters link 80 wide
            // gives 417, auto-exclude link 120 wide gives 377. The else branch then sets the
            // filters link to 377 as well.
            if (lnkFilters.Left < lnkAutoExclude.Left)
            {
                lnkAutoExclude.Left = lnkFilters.Left;
            }
            else
            {
                lnkFilters.Left = lnkAutoExclude.Left;
            }

            btnAddFile.Text = GHelper.GetResourceString("ADD_FILE");
            btnAddFolder.Text = GHelper.GetResourceString("ADD_FOLDER");
            btnDataSelectionRemove.Text = GHelper.GetResourceString("REMOVE");

            btnAddFileColdStorage.Text = GHelper.GetResourceString("ADD_FILE");
            btnAddFolderColdStorage.Text = GHelper.GetResourceString("ADD_FOLDER");
            btnRemoveColdStorage.Text = GHelper.GetResourceString("REMOVE");

            btnRefreshTreeListView.Text = GHelper.GetResourceString("REFRESH");
            btnRefreshTreeListView.Image = (Image)GHelper.GetResourceImage("BTN_REFRESH_WHITE", this);
            // The refresh button gets its text and image but starts hidden. Nothing in this method
            // shows it.
            btnRefreshTreeListView.Visible = false;

            bool b_Not_Is_UAC = false;

            // If IsUACElevated throws, the flag is set to true, so a failed check takes the same
            // path as a true result.
            try
            {
                b_Not_Is_UAC = GHelper.IsUACElevated();
            }
            catch
            {
                b_Not_Is_UAC = true;
            }

            // A true flag selects WINXP_ADD_FOLDERS_DESC and a false one selects
            // WINXP_ADD_FOLDERS_DESC_1. The cold storage label below uses the same flag, so both
            // hints always match.
            if (b_Not_Is_UAC)
            {
                lblNoPathsXP.Text = GHelper.GetResourceString("WINXP_ADD_FOLDERS_DESC");
            }
            else
            {
                lblNoPathsXP.Text = GHelper.GetResourceString("WINXP_ADD_FOLDERS_DESC_1");

            }

            if (b_Not_Is_UAC)
            {
                lblNoPathsXPColdStorage.Text = GHelper.GetResourceString("WINXP_ADD_FOLDERS_DESC");
            }
            else
            {
                lblNoPathsXPColdStorage.Text = GHelper.GetResourceString("WINXP_ADD_FOLDERS_DESC_1");
            }

            lblColdStorageDesc.Text = GHelper.GetResourceString("ADD_COLD_STORAGE");

            btnSmartSelections.Text = GHelper.GetResourceString("SMARTSELECTION");

            btnMyComputer.Text = GHelper.GetResourceString("MYCOMPUTER");

            gvPaths.Columns[0].HeaderText = GHelper.GetResourceString("PATH");
            gvPathsColdStorage.Columns[0].HeaderText = GHelper.GetResourceString("PATH");

            // The width of each usage bar segment is set to zero, so the size bars start empty.
            pnlUsedSizebyOthers.Left = 0;
            pnlUsedSizebyOthers.Top = 0;
            pnlUsedSizebyOthers.Width = 0;
            pnlUsedByYou.Width = 0;
            pnlUsedByYou.Top = 0;

            pnlSelectionSize.Width = 0;
            pnlSelectionSize.Top = 0;

            // Aligns the total-size label with the left edge of the space panel.
            lblSizeTotal.Left = pnlSpace.Left;

            // Adds up twelve per-category item counters. The label shows whatever those fields
            // hold when this method runs.
            _InstantStorageNumberOfItems = _DesktopNumberOfItems + _PhotosNumberOfItems + _MusicNumberOfItems + _VideosNumberOfItems + _FinancialNumberOfItems + _OfficeNumberOfItems + _BooksNumberOfItems + _BookmarksNumberOfItems + _DocumentsNumberOfItems + _MailNumberOfItems + _FilesFoldersNumberOfItems + _OCRNumberOfItems;

            // Builds "<zero size>/<account total> (<count> <NEW_ITEMS text>)". Used size starts at
            // zero because nothing has been measured yet.
            string strSize = GHelper.SizeFormat((ulong)0) + "/" + GHelper.SizeFormat(_settingsObj._OnlineSettings.TotalSpaceAccount) + " (" + _InstantStorageNumberOfItems.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS") + ")";

            // A total of ulong.MaxValue has no cap to display, so the "/total" part is dropped and
            // only the used size and item count remain.
            if (_settingsObj._OnlineSettings.TotalSpaceAccount == ulong.MaxValue)
            {
                strSize = GHelper.SizeFormat((ulong)0) + " (" + _InstantStorageNumberOfItems.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS") + ")";
            }

            lblSizeTotal.Text = strSize;

            // Same layout as the hot storage summary, using the cold storage total and the cold
            // storage item count.
            string strSizeCold = GHelper.SizeFormat((ulong)0) + "/" + GHelper.SizeFormat(_settingsObj._OnlineSettings.TotalColdStorageAccount) + " (" + _coldStorageNumberOfItemsTotal.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS") + ")";

            // The same ulong.MaxValue rule as above, applied to the cold storage total.
            if (_settingsObj._OnlineSettings.TotalColdStorageAccount == ulong.MaxValue)
            {
                strSizeCold = GHelper.SizeFormat((ulong)0) + " (" + _coldStorageNumberOfItemsTotal.ToString() + " " + GHelper.GetResourceString("NEW_ITEMS") + ")";
            }
            lblSizeTotalCold.Text = strSizeCold;


            ImgMailIcon.Image = (Image)GHelper.GetResourceImage("SS_MAIL", this);
            ImgDesktopIcon.Image = (Image)GHelper.GetResourceImage("SS_DESKTOP", this);
            ImgDocumentsIcon.Image = (Image)GHelper.GetResourceImage("SS_DOCUMENTS", this);
            ImgOfficeIcon.Image = (Image)GHelper.GetResourceImage("SS_OFFICS", this);
            ImgPhotosIcon.Image = (Image)GHelper.GetResourceImage("SS_PHOTOS", this);
            ImgDesktopIcon.Image = (Image)GHelper.GetResourceImage("SS_DESKTOP", this);
            ImgMusicIcon.Image = (Image)GHelper.GetResourceImage("SS_MUSIC", this);
            ImgVideosIcon.Image = (Image)GHelper.GetResourceImage("SS_VIDEOS", this);
            ImgBookmarksIcon.Image = (Image)GHelper.GetResourceImage("SS_BOOKMARKS", this);
            ImgFincIcon.Image = (Image)GHelper.GetResourceImage("SS_FINC", this);
            ImgBooksIcon.Image = (Image)GHelper.GetResourceImage("SS_EBOOKS", this);

            ImgSpaceIcon.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            ImgSpaceIconCold.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);

            // Both buy buttons share the cart image. The hot storage button's text may be replaced
            // later by a trial or unlimited-plan string, depending on the account branch.
            btnBuyMoreSpace.Image = (Image)GHelper.GetResourceImage("BUY_CART", this);
            btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_SPACE");

            btnBuyColdStorage.Image = (Image)GHelper.GetResourceImage("BUY_CART", this);
            btnBuyColdStorage.Text = GHelper.GetResourceString("IDS_BUY_COLD_STORAGE_SPACE");

            btnBuyColdStorage.Visible = true;


            // Each category size label starts as "<LBL_RESTORE_SIZE_TITLE text> <zero size>" and
            // hidden. The block further down sets the same text again and also places each label
            // under its checkbox.
            lblSizeMail.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeMail.Visible = false;
            lblSizeDesktop.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeDesktop.Visible = false;
            lblSizeDocs.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeDocs.Visible = false;
            lblSizeOffice.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeOffice.Visible = false;
            lblSizePhotos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizePhotos.Visible = false;
            lblSizeMusic.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeMusic.Visible = false;
            lblSizeVideos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeVideos.Visible = false;
            lblSizeBookmarks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);

            lblSizeBookmarks.Visible = false;
            lblSizeFinancial.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeFinancial.Visible = false;

            lblSizeBooks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeBooks.Visible = false;

            ckbBookmarks.Text = GHelper.GetResourceString("BOOKMARKS");
            // Centers the checkbox vertically on its icon. Example: icon Top 10, icon Height 32,
            // checkbox Height 17 gives 16 + 10 - 8 = 18, using integer division.
            ckbBookmarks.Top = ImgBookmarksIcon.Height / 2 + ImgBookmarksIcon.Top - ckbBookmarks.Height / 2;

            ckbBooks.Text = GHelper.GetResourceString("BOOKS_CHECKBOX");
            ckbBooks.Top = ImgBooksIcon.Height / 2 + ImgBooksIcon.Top - ckbBooks.Height / 2;

            ckbDesktop.Text = GHelper.GetResourceString("DESKTOP");
            ckbDesktop.Top = ImgDesktopIcon.Height / 2 + ImgDesktopIcon.Top - ckbDesktop.Height / 2;

            ckbDocuments.Text = GHelper.GetResourceString("DOCUMENTS");
            ckbDocuments.Top = ImgDocumentsIcon.Height / 2 + ImgDocumentsIcon.Top - ckbDocuments.Height / 2;

            ckbFinancial.Text = GHelper.GetResourceString("FINANIAL");
            ckbFinancial.Top = ImgFincIcon.Height / 2 + ImgFincIcon.Top - ckbFinancial.Height / 2;

            ckbMail.Text = GHelper.GetResourceString("MAIL");
            ckbMail.Top = ImgMailIcon.Height / 2 + ImgMailIcon.Top - ckbMail.Height / 2;

            ckbMusic.Text = GHelper.GetResourceString("MUSIC");
            ckbMusic.Top = ImgMusicIcon.Height / 2 + ImgMusicIcon.Top - ckbMusic.Height / 2;

            ckbOffice.Text = GHelper.GetResourceString("OFFICE");
            ckbOffice.Top = ImgOfficeIcon.Height / 2 + ImgOfficeIcon.Top - ckbOffice.Height / 2;

            ckbPhotos.Text = GHelper.GetResourceString("PHOTOS");
            ckbPhotos.Top = ImgPhotosIcon.Height / 2 + ImgPhotosIcon.Top - ckbPhotos.Height / 2;

            ckbVideos.Text = GHelper.GetResourceString("VIDEOS");
            ckbVideos.Top = ImgVideosIcon.Height / 2 + ImgVideosIcon.Top - ckbVideos.Height / 2;

            // These Top values read the checkbox Bottom values set just above. This block must
            // stay after the checkbox centering, or each label would sit under the old checkbox
            // position. The gap is 5 pixels.
            lblSizeMail.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeMail.Top = ckbMail.Bottom + 5;
            lblSizeMail.Visible = false;
            lblSizeDesktop.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeDesktop.Top = ckbDesktop.Bottom + 5;
            lblSizeDesktop.Visible = false;
            lblSizeDocs.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeDocs.Top = ckbDocuments.Bottom + 5;
            lblSizeDocs.Visible = false;
            lblSizeOffice.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeOffice.Top = ckbOffice.Bottom + 5;
            lblSizeOffice.Visible = false;
            lblSizePhotos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizePhotos.Top = ckbPhotos.Bottom + 5;
            lblSizePhotos.Visible = false;
            lblSizeMusic.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeMusic.Top = ckbMusic.Bottom + 5;
            lblSizeMusic.Visible = false;
            lblSizeVideos.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeVideos.Top = ckbVideos.Bottom + 5;
            lblSizeVideos.Visible = false;
            lblSizeBookmarks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeBookmarks.Top = ckbBookmarks.Bottom + 5;

            lblSizeBookmarks.Visible = false;
            lblSizeFinancial.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeFinancial.Top = ckbFinancial.Bottom + 5;
            lblSizeFinancial.Visible = false;

            lblSizeBooks.Text = GHelper.GetResourceString("LBL_RESTORE_SIZE_TITLE") + " " + GHelper.SizeFormat(0);
            lblSizeBooks.Top = ckbBooks.Bottom + 5;
            lblSizeBooks.Visible = false;


            // Edit buttons for six categories get their image and start hidden. Their tooltips are
            // attached further down.
            btnEditOffice.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditOffice.Visible = false;
            btnEditPhotos.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditPhotos.Visible = false;
            btnEditMusic.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditMusic.Visible = false;
            btnEditVideos.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditVideos.Visible = false;
            btnEditFinance.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditFinance.Visible = false;
            btnEditBooks.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditBooks.Visible = false;

            lnkSelectAll.Text = GHelper.GetResourceString("SELECT_ALL");
            lnkClearAll.Text = GHelper.GetResourceString("UNSELECT_ALL");
            // Clear All is right-aligned inside the smart-selection panel, and Select All sits 10
            // pixels to its left. Example: panel 600, Clear All 70 wide gives 530; Select All 60
            // wide gives 530 - 10 - 60 = 460.
            lnkClearAll.Left = plnSmartSelection.Width - lnkClearAll.Width;
            lnkSelectAll.Left = lnkClearAll.Left - 10 - lnkSelectAll.Width;

            // Centers the smart-selection panel horizontally. The files-and-folders panel then
            // copies its location and size, so the two overlap exactly. This copy must come after
            // the centering, or it would take the old position.
            plnSmartSelection.Left = pnlDataselection.Width / 2 - plnSmartSelection.Width / 2;
            plnFilesFolders.Location = plnSmartSelection.Location;
            plnFilesFolders.Size = plnSmartSelection.Size;

            toolTip1.SetToolTip(btnEditOffice, GHelper.GetResourceString("EDIT_BUTTON"));
            toolTip1.SetToolTip(btnEditPhotos, GHelper.GetResourceString("EDIT_BUTTON"));
            toolTip1.SetToolTip(btnEditMusic, GHelper.GetResourceString("EDIT_BUTTON"));
            toolTip1.SetToolTip(btnEditVideos, GHelper.GetResourceString("EDIT_BUTTON"));
            toolTip1.SetToolTip(btnEditFinance, GHelper.GetResourceString("EDIT_BUTTON"));
            toolTip1.SetToolTip(btnEditBooks, GHelper.GetResourceString("EDIT_BUTTON"));

            btnEditPhotos.Visible = false;
            btnEditMusic.Visible = false;
            btnEditVideos.Visible = false;

            // Centers the loader inside the files-and-folders panel, so this must follow the size
            // copy above. Example: a 600x400 panel with a 200x60 loader gives (200, 170). The
            // loader starts hidden.
            pnlShellLoader.Location = new Point(plnFilesFolders.Width / 2 - pnlShellLoader.Width / 2, plnFilesFolders.Height / 2 - pnlShellLoader.Height / 2);
            ImgShellLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            lblShellLoader.Text = GHelper.GetResourceString("SHELL_CONTROL_TREE_LOADING");
            pnlShellLoader.Visible = false;

            //Cold Storage
            pnlColdStorage.Location = plnSmartSelection.Location;
            // The cold storage panel also takes the smart-selection panel's bounds. Its inner
            // container is centered horizontally in the data-selection panel and keeps its current
            // Top.
            pnlColdStorage.Size = plnSmartSelection.Size;
            pnlColdStorageContainer.Location = new Point(pnlDataselection.Width / 2 - pnlColdStorageContainer.Width / 2, pnlColdStorageContainer.Top);
            // Places the cold storage buy button 5 pixels to the right of the cold storage space
            // bar.
            btnBuyColdStorage.Left = pnlSpaceCold.Right + 5;
            lblColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE") + ":";
            lblConflectedItems.Text = GHelper.GetResourceString("ITEMS");
            lblConflectedItems.Left = lblConflectedItems.Right + 3;
            lblConflectedItems.Top = lblConflectedItems.Top;
            lnkLearnMoreConflicted.Text = GHelper.GetResourceString("LEARNMORE");
            // Places the learn-more link 5 pixels right of the items label and 1 pixel higher.
            lnkLearnMoreConflicted.Left = lblConflectedItems.Right + 5;
            lnkLearnMoreConflicted.Top = lblConflectedItems.Top - 1;

            btnAddCSSS.Text = GHelper.GetResourceString("IDS_ADD_SMARTSELECTION");
            btnColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE");

            // The Draw event is raised only when OwnerDraw is true, so both settings are needed
            // for baloonTip_Draw to paint the balloons.
            baloonTip.OwnerDraw = true;
            baloonTip.Draw += new DrawToolTipEventHandler(baloonTip_Draw);

            // Every category gets its description on four controls: the tile panel, icon, checkbox
            // and size label. Hovering anywhere on a tile shows the same text.
            baloonTip.SetToolTip(pnlMail, GHelper.GetResourceString("SSMAILDESC"));
            baloonTip.SetToolTip(ImgMailIcon, GHelper.GetResourceString("SSMAILDESC"));
            baloonTip.SetToolTip(ckbMail, GHelper.GetResourceString("SSMAILDESC"));
            baloonTip.SetToolTip(lblSizeMail, GHelper.GetResourceString("SSMAILDESC"));

            baloonTip.SetToolTip(pnlDesktop, GHelper.GetResourceString("SSDESKTOPDESC"));
            baloonTip.SetToolTip(ImgDesktopIcon, GHelper.GetResourceString("SSDESKTOPDESC"));
            baloonTip.SetToolTip(ckbDesktop, GHelper.GetResourceString("SSDESKTOPDESC"));
            baloonTip.SetToolTip(lblSizeDesktop, GHelper.GetResourceString("SSDESKTOPDESC"));

            baloonTip.SetToolTip(pnlDocuments, GHelper.GetResourceString("SSDOCUMENTSDESC"));
            baloonTip.SetToolTip(ImgDocumentsIcon, GHelper.GetResourceString("SSDOCUMENTSDESC"));
            baloonTip.SetToolTip(ckbDocuments, GHelper.GetResourceString("SSDOCUMENTSDESC"));
            baloonTip.SetToolTip(lblSizeDocs, GHelper.GetResourceString("SSDOCUMENTSDESC"));

            baloonTip.SetToolTip(pnlOffice, GHelper.GetResourceString("SSOFFICEDESC"));
            baloonTip.SetToolTip(ImgOfficeIcon, GHelper.GetResourceString("SSOFFICEDESC"));
            baloonTip.SetToolTip(ckbOffice, GHelper.GetResourceString("SSOFFICEDESC"));
            baloonTip.SetToolTip(lblSizeOffice, GHelper.GetResourceString("SSOFFICEDESC"));

            baloonTip.SetToolTip(pnlPhotos, GHelper.GetResourceString("SSPHOTOSDESC"));
            baloonTip.SetToolTip(ImgPhotosIcon, GHelper.GetResourceString("SSPHOTOSDESC"));
            baloonTip.SetToolTip(ckbPhotos, GHelper.GetResourceString("SSPHOTOSDESC"));
            baloonTip.SetToolTip(lblSizePhotos, GHelper.GetResourceString("SSPHOTOSDESC"));

            baloonTip.SetToolTip(pnlMusic, GHelper.GetResourceString("SSMUSICDESC"));
            baloonTip.SetToolTip(ImgMusicIcon, GHelper.GetResourceString("SSMUSICDESC"));
            baloonTip.SetToolTip(ckbMusic, GHelper.GetResourceString("SSMUSICDESC"));
            baloonTip.SetToolTip(lblSizeMusic, GHelper.GetResourceString("SSMUSICDESC"));

            baloonTip.SetToolTip(pnlVideos, GHelper.GetResourceString("SSVIDEOSDESC"));
            baloonTip.SetToolTip(ImgVideosIcon, GHelper.GetResourceString("SSVIDEOSDESC"));
            baloonTip.SetToolTip(ckbVideos, GHelper.GetResourceString("SSVIDEOSDESC"));
            baloonTip.SetToolTip(lblSizeVideos, GHelper.GetResourceString("SSVIDEOSDESC"));

            baloonTip.SetToolTip(pnlBookmarks, GHelper.GetResourceString("SSBOOKSMARKSDESC"));
            baloonTip.SetToolTip(ImgBookmarksIcon, GHelper.GetResourceString("SSBOOKSMARKSDESC"));
            baloonTip.SetToolTip(ckbBookmarks, GHelper.GetResourceString("SSBOOKSMARKSDESC"));
            baloonTip.SetToolTip(lblSizeBookmarks, GHelper.GetResourceString("SSBOOKSMARKSDESC"));

            baloonTip.SetToolTip(pnlFinanclial, GHelper.GetResourceString("SSFINANCIALDESC"));
            baloonTip.SetToolTip(ImgFincIcon, GHelper.GetResourceString("SSFINANCIALDESC"));
            baloonTip.SetToolTip(ckbFinancial, GHelper.GetResourceString("SSFINANCIALDESC"));
            baloonTip.SetToolTip(lblSizeFinancial, GHelper.GetResourceString("SSFINANCIALDESC"));

            baloonTip.SetToolTip(pnlBooks, GHelper.GetResourceString("SSEBOOKSDESC"));
            baloonTip.SetToolTip(ImgBooksIcon, GHelper.GetResourceString("SSEBOOKSDESC"));
            baloonTip.SetToolTip(ckbBooks, GHelper.GetResourceString("SSEBOOKSDESC"));
            baloonTip.SetToolTip(lblSizeBooks, GHelper.GetResourceString("SSEBOOKSDESC"));

            // Sets up the loader image and the "saving..." text used while a selection is saved.
            imgSelectionSaveLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            lblSelectionSaving.Text = GHelper.GetResourceString("IDS_SAVING") + "...";

            // Switches to the idle state only after every control has its text, image and
            // position.
            SwitchToDSIdleState();

            // In netbook mode the form shows scroll bars so the whole panel can still be reached.
            if (_bIsNetBookMode)
            {
                this.ShowScrollBars();
            }

            // Enables Next in every case, before the account-specific visibility rules below.
            btnDataSelectionNext.Enabled = true;

            // Set to true by each of the three account branches. It stays false only when none of
            // them matches, and in that case FixDSViewForFreeAccount is skipped.
            bool isTransOrLicKey = false;
            // For this account type, the cold and hot storage controls each follow their own
            // IsShowColdForIntelli or IsShowHotForIntelli check, so either, both or neither may
            // show.
            if (_settingsObj.IsIntelli())
            {
                pnlTransOverLay.Visible = false;
                // In all three branches the buy and learn-more links show only for an admin whose
                // upgrade button is not hidden.
                if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    lnkBuyMore.Visible = true;
                    lnkLearnMore.Visible = true;
                }
                else
                {
                    lnkBuyMore.Visible = false;
                    lnkLearnMore.Visible = false;
                }

                pnlColdStorage.Visible = _settingsObj.IsShowColdForIntelli();

                pnlFilesFoldersXP_MAC.Visible = false;
                btnColdStorage.Visible = _settingsObj.IsShowColdForIntelli();
                pnlColdStorageContainer.Visible = _settingsObj.IsShowColdForIntelli();
                pnlDStorageContainerMain.Visible = _settingsObj.IsShowHotForIntelli();

                plnFilesFolders.Visible = _settingsObj.IsShowHotForIntelli();
                plnSmartSelection.Visible = _settingsObj.IsShowHotForIntelli();

                // A trial account of this type relabels the buy button to the upgrade text.
                // Otherwise it keeps the buy-space text set earlier.
                if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }

                isTransOrLicKey = true;

            }
            else if (_settingsObj._OnlineSettings.IsFreeAccount || (Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount <= 0))//free account
            {
                // This branch covers a free account, or a branded account whose hot storage total
                // is zero; as a ulong, "<= 0" can only mean zero. It shows only the hot storage
                // views, hides the cold storage panel and container, and sets _isColdStorageSS to
                // true.
                pnlTransOverLay.Visible = false;
                if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    lnkBuyMore.Visible = true;
                    lnkLearnMore.Visible = true;
                }
                else
                {
                    lnkBuyMore.Visible = false;
                    lnkLearnMore.Visible = false;
                }

                plnSmartSelection.Visible = true;
                _isColdStorageSS = true;
                plnFilesFolders.Visible = true;

                pnlColdStorage.Visible = false;

                pnlFilesFoldersXP_MAC.Visible = false;
                // The add-smart-selection button is hidden and the remove button moves up to its
                // Top, so no gap is left. The cold storage tab button is then relabeled with the
                // My Computer text.
                btnAddCSSS.Visible = false;
                btnRemoveColdStorage.Top = btnAddCSSS.Top;
                btnColdStorage.Text = GHelper.GetResourceString("MYCOMPUTER");

                // The My Computer and Smart Selections buttons are shown pressed and the cold
                // storage button is shown normal. These colors override the ones set by
                // LoadDataSelectionColors.
                btnMyComputer.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_DSTabView_ButtonPressedColor);
                btnSmartSelections.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_DSTabView_ButtonPressedColor);
                btnColdStorage.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_DSTabView_ButtonNormalColor);


                pnlDStorageContainerMain.Visible = true;
                pnlColdStorageContainer.Visible = false;


                // The unlimited-plan check comes first. If it were second, the plain trial check
                // would catch unlimited trials too. A non-trial account keeps the buy-space text.
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.Unlimited)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }
                isTransOrLicKey = true;
            }
            else if (Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                // Reached only by a branded account with no cold storage total that did not match
                // the branches above. The cold storage panel, tab button and container are hidden
                // and the hot storage container is shown.
                pnlTransOverLay.Visible = false;
                if (_settingsObj._OnlineSettings.IsAdmin && !_settingsObj._OnlineSettings.HideUpgradeButton)
                {
                    lnkBuyMore.Visible = true;
                    lnkLearnMore.Visible = true;
                }
                else
                {
                    lnkBuyMore.Visible = false;
                    lnkLearnMore.Visible = false;
                }
                pnlColdStorage.Visible = false;
                pnlFilesFoldersXP_MAC.Visible = false;
                btnColdStorage.Visible = false;

                pnlDStorageContainerMain.Visible = true;
                pnlColdStorageContainer.Visible = false;

                // Same trial labeling as the free-account branch: an unlimited trial gets the
                // buy-unlimited text, any other trial gets the upgrade text.
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.Unlimited)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }
                isTransOrLicKey = true;
            }

            // The form is repainted before FixDSViewForFreeAccount adjusts the view for the three
            // matched account kinds.
            if (isTransOrLicKey)
            {
                this.Refresh();
                FixDSViewForFreeAccount();
            }

            // Runs for every account kind. It hides the cold storage explanation label when the
            // brand does not show links.
            if (!Settings.GetInstance().IsShowLinkForBrand())
            {
                lblWhatsColdStorage.Visible = false;
            }
        }

        /// <summary>
        /// Paints a balloon tooltip in theme colors. It fills the bounds, then draws the border
        /// with width and height reduced by one, because DrawRectangle covers one pixel more than
        /// its size and the full size would push the right and bottom edges outside the bounds. The
        /// text is then drawn inset 3 pixels on the sides and 2 pixels top and bottom, vertically
        /// centered and word-wrapped, over the same fill color.
        /// </summary>
        private void baloonTip_Draw(Object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_BallonTip_FillRectangleColor)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_BallonTip_DrawRectangleColor)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_BallonTip_DrawTextColor), Theme.ThemeLoader.GetColor(Theme.ColorIds.MainSmall_BallonTip_FillRectangleColor), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
