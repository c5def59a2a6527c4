using WX;
using WX.Xml;

namespace Dalvonia.Forms
{
    partial class SmartSelectionDialog__
    {
        #region Initialize Component

        /// <summary>
        /// Binds the named controls of the "SmartSelectionDialog" resource. LoadDialog must have
        /// run first, or every lookup returns null.
        /// </summary>
        private void InitializeComponent()
        {
            ID_SSD_PANEL_HEADER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_HEADER", typeof(WX.Panel));
            lblTitle = (WX.StaticText)XmlResource.XrcCtrl(this, "lblTitle", typeof(WX.StaticText));
            ID_SSD_PANEL_BODY = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_BODY", typeof(WX.Panel));
            ID_SSD_PANEL_FOOTER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_FOOTER", typeof(WX.Panel));
            btnCancel = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnCancel", typeof(WX.StaticBitmap));
            btnSave = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnSave", typeof(WX.StaticBitmap));
            pnlSmartSelection = (WX.Panel)XmlResource.XrcCtrl(this, "pnlSmartSelection", typeof(WX.Panel));
            pnlMail = (WX.Panel)XmlResource.XrcCtrl(this, "pnlMail", typeof(WX.Panel));
            ImgMailIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgMailIcon", typeof(WX.StaticBitmap));
            ckbMail = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbMail", typeof(WX.CheckBox));
            lblSizeMail = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeMail", typeof(WX.StaticText));
            pnlMusic = (WX.Panel)XmlResource.XrcCtrl(this, "pnlMusic", typeof(WX.Panel));
            ImgMusicIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgMusicIcon", typeof(WX.StaticBitmap));
            ckbMusic = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbMusic", typeof(WX.CheckBox));
            lblSizeMusic = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeMusic", typeof(WX.StaticText));
            pnlDesktop = (WX.Panel)XmlResource.XrcCtrl(this, "pnlDesktop", typeof(WX.Panel));
            ImgDesktopIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgDesktopIcon", typeof(WX.StaticBitmap));
            ckbDesktop = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbDesktop", typeof(WX.CheckBox));
            lblSizeDesktop = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeDesktop", typeof(WX.StaticText));
            pnlVideos = (WX.Panel)XmlResource.XrcCtrl(this, "pnlVideos", typeof(WX.Panel));
            ImgVideosIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgVideosIcon", typeof(WX.StaticBitmap));
            ckbVideos = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbVideos", typeof(WX.CheckBox));
            lblSizeVideos = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeVideos", typeof(WX.StaticText));
            pnlDocuments = (WX.Panel)XmlResource.XrcCtrl(this, "pnlDocuments", typeof(WX.Panel));
            ImgDocumentsIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgDocumentsIcon", typeof(WX.StaticBitmap));
            ckbDocuments = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbDocuments", typeof(WX.CheckBox));
            lblSizeDocs = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeDocs", typeof(WX.StaticText));
            pnlBookmarks = (WX.Panel)XmlResource.XrcCtrl(this, "pnlBookmarks", typeof(WX.Panel));
            ImgBookmarksIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgBookmarksIcon", typeof(WX.StaticBitmap));
            ckbBookmarks = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbBookmarks", typeof(WX.CheckBox));
            lblSizeBookmarks = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeBookmarks", typeof(WX.StaticText));
            pnlOffice = (WX.Panel)XmlResource.XrcCtrl(this, "pnlOffice", typeof(WX.Panel));
            ImgOfficeIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgOfficeIcon", typeof(WX.StaticBitmap));
            ckbOffice = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbOffice", typeof(WX.CheckBox));
            lblSizeOffice = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeOffice", typeof(WX.StaticText));
            ID_GEAR_OFFICE = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ID_GEAR_OFFICE", typeof(WX.StaticBitmap));
            pnlFinancial = (WX.Panel)XmlResource.XrcCtrl(this, "pnlFinancial", typeof(WX.Panel));
            ImgFincIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgFincIcon", typeof(WX.StaticBitmap));
            ckbFinancial = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbFinancial", typeof(WX.CheckBox));
            lblSizeFinancial = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeFinancial", typeof(WX.StaticText));
            ID_GEAR_FINANCIAL = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ID_GEAR_FINANCIAL", typeof(WX.StaticBitmap));
            pnlPhotos = (WX.Panel)XmlResource.XrcCtrl(this, "pnlPhotos", typeof(WX.Panel));
            ImgPhotosIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgPhotosIcon", typeof(WX.StaticBitmap));
            ckbPhotos = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbPhotos", typeof(WX.CheckBox));
            lblSizePhotos = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizePhotos", typeof(WX.StaticText));
            pnlBooks = (WX.Panel)XmlResource.XrcCtrl(this, "pnlBooks", typeof(WX.Panel));
            ImgBooksIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ImgBooksIcon", typeof(WX.StaticBitmap));
            ckbBooks = (WX.CheckBox)XmlResource.XrcCtrl(this, "ckbBooks", typeof(WX.CheckBox));
            lblSizeBooks = (WX.StaticText)XmlResource.XrcCtrl(this, "lblSizeBooks", typeof(WX.StaticText));
            ID_GEAR_BOOKS = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "ID_GEAR_BOOKS", typeof(WX.StaticBitmap));
            lnkClearAll = (WX.HyperlinkCtrl)XmlResource.XrcCtrl(this, "lnkClearAll", typeof(WX.HyperlinkCtrl));
            lnkSelectAll = (WX.HyperlinkCtrl)XmlResource.XrcCtrl(this, "lnkSelectAll", typeof(WX.HyperlinkCtrl));
            pnlDataSelection = (WX.Panel)XmlResource.XrcCtrl(this, "pnlDataSelection", typeof(WX.Panel));
        }

        #endregion
    }
}
