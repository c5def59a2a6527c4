/*
 * Applies theme colors and bundled images to the MainSmall form's controls, one method per screen:
 * data selection, OCR, sign-in and the welcome page. Each method looks up a color ID through
 * ThemeLoader.GetColor and writes the result straight into a control property, or fetches an image
 * by key through GHelper.GetResourceImage. No state is kept here beyond the control properties
 * themselves, so a theme change shows up only when a method is run again. Every control touched
 * must already be constructed before a method runs, or the first assignment to it throws
 * NullReferenceException.
 */
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Themes the data-selection screen: its header and footer bars, the smart-selection and
        /// cold-storage controls, the storage size bars and the category icons. Each property gets
        /// its own GetColor call, so screens that share an ID, such as the OCR size bars below,
        /// stay in step when the theme changes.
        /// </summary>
        private void LoadDataSelectionColors()
        {
            // The header uses the same BackgroundFooterAlt1 / TextHeaderAlt1 pair as the OCR,
            // sign-in and welcome headers below, so the screens keep one header look.
            pnlDSHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblDataSelectionTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            lnkFilters.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            lnkAutoExclude.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            pnlDSFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            // The footer navigation buttons get only a text color and a hover color. BackColor is
            // not set, so it keeps whatever value it already has, and FlatAppearance colors take
            // effect only while the button's FlatStyle is Flat.
            btnDataSelectionBack.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnDataSelectionBack.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnDataSelectionNext.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnDataSelectionNext.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            // The accent bar shares ActiveLinkColorPrimary with the cold-storage action buttons
            // and the shell loader panel further down.
            pnlDSAccentbar.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);

            // For these round buttons MouseDownBackColor is the same ID as BackColor. Pressing
            // therefore drops the hover shade back to the resting color instead of showing a third
            // one.
            btnSmartSelections.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnSmartSelections.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnSmartSelections.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnSmartSelections.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);

            btnMyComputer.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnMyComputer.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnMyComputer.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnMyComputer.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);

            btnColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnColdStorage.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnColdStorage.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnColdStorage.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            // Each category size label uses the plain body TextColor, set one label at a time.
            lblSizeMail.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeDesktop.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeDocs.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeOffice.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizePhotos.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeMusic.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeVideos.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeBookmarks.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeFinancial.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblSizeBooks.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);

            // These three buttons rest on CircleButtonBackgroundActive but press to
            // CircleButtonBackground. Their cycle is rest Active, hover Hover, press plain
            // Background, which gives three distinct shades.
            btnAddFile.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundActive);
            btnAddFolder.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundActive);
            btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundActive);
            btnAddFile.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnAddFolder.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnDataSelectionRemove.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnAddFile.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnAddFolder.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnDataSelectionRemove.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnAddFile.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnAddFolder.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnDataSelectionRemove.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);

            // The four cold-storage buttons rest on ActiveLinkColorPrimary, so they match the
            // accent bar rather than the other round buttons. Hover and press still use the
            // circle-button IDs.
            btnAddFileColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            btnAddFolderColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            btnAddCSSS.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            btnAddFileColdStorage.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnAddFolderColdStorage.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnRemoveColdStorage.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            btnAddCSSS.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor);
            lblColdStorageDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblConflectedItems.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            // The grid's BackgroundColor fills the empty area below the rows. DefaultCellStyle is
            // set to the same pair, so filled and empty parts of the grid look alike.
            gvPathsColdStorage.BackgroundColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellBackColor);
            gvPathsColdStorage.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellForeColor);
            // Header cell colors show only when the grid is not drawing its headers with system
            // visual styles (EnableHeadersVisualStyles false).
            gvPathsColdStorage.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserDefaultColumnHeaderBackColor);
            gvPathsColdStorage.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserDefaultColumnHeaderForeColor);
            gvPathsColdStorage.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellBackColor);
            gvPathsColdStorage.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellForeColor);
            btnAddFileColdStorage.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnAddFolderColdStorage.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnRemoveColdStorage.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnAddCSSS.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover);
            btnAddFileColdStorage.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnAddFolderColdStorage.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnRemoveColdStorage.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);
            btnAddCSSS.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground);

            // The shell loader is a ActiveLinkColorPrimary panel. panel9, the label and the
            // picture box sit on BackgroundColorPrimary so they blend together.
            pnlShellLoader.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary);
            panel9.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblShellLoader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblShellLoader.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            ImgShellLoader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);

            // Each space bar is built from four colored segments: used by others, used by you, the
            // current selection and free space. The normal and Cold variants take the same four
            // IDs, and so do the OCR bars in LoadOCRColors.
            pnlUsedSizebyOthers.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlUsedSizebyOthersCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlUsedByYou.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSpace.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);
            pnlUsedByYouCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSelectionSize.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeSelectedColor);
            pnlSelectionSizeCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeSelectedColor);
            pnlSpaceCold.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);
            // The buy-more-space button uses the inverse button set: inverse background and text,
            // with its own hover and pressed shades.
            btnBuyMoreSpace.BackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackground);
            btnBuyMoreSpace.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonInverseTextColor);
            btnBuyMoreSpace.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackgroundActive);
            btnBuyMoreSpace.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackgroundHover);

            // Images are fetched by key with the form passed along. The explicit (Image) cast
            // throws InvalidCastException if the returned object is not an Image, while a null
            // result passes through and leaves the picture box empty.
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
            // All six edit buttons are given the same EDIT_SS_BUTTON key, one lookup per button.
            btnEditOffice.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditPhotos.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditMusic.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditVideos.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditFinance.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            btnEditBooks.Image = (Image)GHelper.GetResourceImage("EDIT_SS_BUTTON", this);
            // The size-bar icon keys are looked up again in LoadOCRColors for the OCR copies of
            // the bars.
            ImgSpaceIcon.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            ImgSpaceIconCold.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);

            // The refresh button takes the header color family (HeaderColor with its Active and
            // Hover shades), unlike the circle buttons above.
            btnRefreshTreeListView.BackColor = ThemeLoader.GetColor(ColorIds.HeaderColor);
            btnRefreshTreeListView.ForeColor = ThemeLoader.GetColor(ColorIds.HeaderLabelColor);
            btnRefreshTreeListView.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.HeaderColorActive);
            btnRefreshTreeListView.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.HeaderColorHover);

            // The same RESTORE_LOADER key feeds both loader pictures. ImgShellLoader's BackColor
            // was set earlier in this method, and assigning the image does not change it.
            ImgShellLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
            imgSelectionSaveLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);
        }


        /// <summary>
        /// Themes the OCR screen: header, info labels, the tree and grid, the round add and remove
        /// buttons, the space bars and the footer. Unlike the data-selection screen, the accent bar
        /// and round buttons here read the IDs ending in 2.
        /// </summary>
        private void LoadOCRColors()
        {
            // Same header pairing as on the data-selection screen.
            pnlOCRHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblOCRHeader.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            lblOCRTitle.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblOCRTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblOCRInfo.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblOCRInfo.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);


            // Same icon keys as the data-selection size bars, so both screens show matching space
            // icons.
            ImgSpaceIconOCR.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_ICON", this);
            ImgSpaceIconColdOCR.Image = (Image)GHelper.GetResourceImage("SIZE_BAR_COLD_ICON", this);

            // The tree's own BackColor and ForeColor are set first. The same two colors are then
            // handed to its ApplyTheme method in the next call.
            ocrBrowserTree.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            ocrBrowserTree.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            ocrBrowserTree.ApplyTheme(ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary), ThemeLoader.GetColor(ColorIds.TextColor));

            // dgOCR follows the same color mapping as gvPathsColdStorage: background and cells
            // share one pair, and headers use the column-header pair.
            dgOCR.BackgroundColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellBackColor);
            dgOCR.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellForeColor);
            dgOCR.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserDefaultColumnHeaderBackColor);
            dgOCR.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserDefaultColumnHeaderForeColor);
            dgOCR.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellBackColor);
            dgOCR.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.FileBrowserSelectedCellForeColor);

            // The 2-suffixed IDs are a separate family from the ones used on the data-selection
            // screen, so the OCR accent and buttons can be themed on their own.
            pnlOCRAccentBar.BackColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColorPrimary2);
            btnAddTreeItemOCR.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground2);
            btnAddTreeItemOCR.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover2);
            // Here pressing uses CircleButtonBackgroundActive2, a third shade distinct from rest
            // and hover. The data-selection round buttons press back to the resting ID instead.
            btnAddTreeItemOCR.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundActive2);
            btnAddTreeItemOCR.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor2);


            // btnRemoveOCR gets exactly the same four properties and IDs as btnAddTreeItemOCR.
            btnRemoveOCR.BackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackground2);
            btnRemoveOCR.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundHover2);
            btnRemoveOCR.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.CircleButtonBackgroundActive2);
            btnRemoveOCR.ForeColor = ThemeLoader.GetColor(ColorIds.DataFilterColor2);


            // Mirrors btnBuyMoreSpace, with the same inverse IDs for rest, hover, press and text.
            btnBuyMoreSpaceOCR.BackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackground);
            btnBuyMoreSpaceOCR.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackgroundHover);
            btnBuyMoreSpaceOCR.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonInverseBackgroundActive);
            btnBuyMoreSpaceOCR.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonInverseTextColor);

            // The eight OCR space segments use the same four IDs as the data-selection bars,
            // normal first and then Cold.
            pnlUsedSizebyOthersOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlUsedByYouOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSelectionSizeOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeSelectedColor);
            pnlSpaceOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);
            pnlUsedSizebyOthersColdOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeOthersColor);
            pnlUsedByYouColdOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeUsedByYouColor);
            pnlSelectionSizeColdOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeSelectedColor);
            pnlSpaceColdOCR.BackColor = ThemeLoader.GetColor(ColorIds.SpaceSizeAvailableColor);


            // On this screen the footer buttons take their text color from TextHeaderAlt1, whereas
            // the other screens use ButtonTextColor.
            pnlOCRFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnOCRBack.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            btnOCRBack.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnOCRNext.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);
            btnOCRNext.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundActive);
        }



        /// <summary>
        /// Themes the sign-in screen: the form panels and their labels, the header, the green
        /// sign-up button, the create-new link and the footer buttons.
        /// </summary>
        private void LoadSignInColors()
        {


            // The panel's ForeColor is passed on to child controls that have no ForeColor of their
            // own. The labels below set theirs explicitly anyway.
            pnlSignInControls.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlSignInControls.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);


            pnlSocialMedia.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            pnlSocialMedia.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);


            // Each label gets BackgroundColorPrimary as its BackColor, so it matches the panel it
            // sits on.
            lblSocialMedia.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblSocialMedia.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);

            lblEmail.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblEmail.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);

            lblPassword.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblPassword.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);

            lblActivationCode.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblActivationCode.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);


            // The header uses the shared BackgroundFooterAlt1 / TextHeaderAlt1 pair.
            pnlSignInHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblSignToDalvonia.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);


            // The sign-up button is the only one here using the Green family for rest, hover,
            // press, text and border. BorderColor shows only with flat style and a border size
            // above zero.
            btnSignUp.BackColor = ThemeLoader.GetColor(ColorIds.GreenBackground);
            btnSignUp.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GreenBackgroundHover);
            btnSignUp.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GreenBackgroundActive);
            btnSignUp.ForeColor = ThemeLoader.GetColor(ColorIds.GreenText);
            btnSignUp.FlatAppearance.BorderColor = ThemeLoader.GetColor(ColorIds.GreenBorder);


            // This panel takes HeaderColor, the same ID as the welcome screen's features panel.
            pnlSignInBtn.BackColor = ThemeLoader.GetColor(ColorIds.HeaderColor);

            // LinkColor and ActiveLinkColor get the same ID, so the link does not change color
            // while it is being clicked.
            lblcreatenew.ActiveLinkColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColor1);
            lblcreatenew.LinkColor = ThemeLoader.GetColor(ColorIds.ActiveLinkColor1);




            pnlSignInFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);


            // As with the other footers, only hover and text colors are set, and the buttons keep
            // their existing BackColor.
            btnSignInRestore.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnSignInRestore.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnAuthClose.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnAuthClose.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
        }



        /// <summary>
        /// Themes the welcome page: header, features panel, footer Next button and the descriptive
        /// labels.
        /// </summary>
        private void LoadWelcomeAOSColors()
        {

            pnlWelcomeAOSHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            // The title label's BackColor copies the header panel's ID, so the label sits on the
            // header without showing a differently colored box.
            lblIntroducingAOS.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooterAlt1);
            lblIntroducingAOS.ForeColor = ThemeLoader.GetColor(ColorIds.TextHeaderAlt1);

            pnlFeatures.BackColor = ThemeLoader.GetColor(ColorIds.HeaderColor);
            pnlWelcomeAOSFooter.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundFooter);
            btnWelcomeAOSNext.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonTextColor);
            btnWelcomeAOSNext.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            // The introduction and the four feature description labels each get the body pair,
            // BackgroundColorPrimary and TextColor, one assignment per property.
            lblIntroduction.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblIntroduction.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblAutoBackupDesc.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblAutoBackupDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblEasilyRecoverDesc.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblEasilyRecoverDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblAdvancedEncDesc.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblAdvancedEncDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
            lblEasilySharingDesc.BackColor = ThemeLoader.GetColor(ColorIds.BackgroundColorPrimary);
            lblEasilySharingDesc.ForeColor = ThemeLoader.GetColor(ColorIds.TextColor);
        }
    }
}
