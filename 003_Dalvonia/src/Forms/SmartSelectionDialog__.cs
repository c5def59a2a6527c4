/*
 * Builds a dialog from the XRC resource "SmartSelectionDialog" and binds its controls to typed
 * fields by their XRC names. There are two binding groups. The dialog frame (header, body, footer,
 * title, Save and Cancel) is looked up directly on the dialog. The category rows are looked up
 * under pnlDataSelection. The constructor loads the resource, then calls InitializeComponent,
 * paints the two footer bitmaps, and sets the window title and icon. Every lookup depends on the
 * resource having been loaded into this instance first, so the load must stay ahead of any
 * binding.
 */
using System.Collections.Generic;
using WX;

namespace Dalvonia.Forms
{
    partial class SmartSelectionDialog__ : WinFormToWXAdapterDialog
    {
        /// <summary>
        /// Header, body and footer panels and the title label are resolved against the dialog
        /// window itself, not against an inner panel.
        /// </summary>
        private WX.Panel ID_SSD_PANEL_HEADER;
        private WX.StaticText lblTitle;
        private WX.Panel ID_SSD_PANEL_BODY;
        private WX.Panel ID_SSD_PANEL_FOOTER;
        /// <summary>
        /// Save and Cancel are StaticBitmap controls rather than buttons; the constructor gives
        /// both the same navigation background colour.
        /// </summary>
        private WX.StaticBitmap btnCancel;
        private WX.StaticBitmap btnSave;
        private WX.Panel pnlSmartSelection;
        /// <summary>
        /// Each category row repeats one pattern: a panel, an icon bitmap, a checkbox and a size
        /// label. The layout has ten rows: Mail, Music, Desktop, Videos, Documents, Bookmarks,
        /// Office, Financial, Photos and Books.
        /// </summary>
        private WX.Panel pnlMail;
        private WX.StaticBitmap ImgMailIcon;
        private WX.CheckBox ckbMail;
        private WX.StaticText lblSizeMail;
        private WX.Panel pnlMusic;
        private WX.StaticBitmap ImgMusicIcon;
        private WX.CheckBox ckbMusic;
        private WX.StaticText lblSizeMusic;
        private WX.Panel pnlDesktop;
        private WX.StaticBitmap ImgDesktopIcon;
        private WX.CheckBox ckbDesktop;
        private WX.StaticText lblSizeDesktop;
        private WX.Panel pnlVideos;
        private WX.StaticBitmap ImgVideosIcon;
        private WX.CheckBox ckbVideos;
        private WX.StaticText lblSizeVideos;
        private WX.Panel pnlDocuments;
        private WX.StaticBitmap ImgDocumentsIcon;
        private WX.CheckBox ckbDocuments;
        private WX.StaticText lblSizeDocs;
        private WX.Panel pnlBookmarks;
        private WX.StaticBitmap ImgBookmarksIcon;
        private WX.CheckBox ckbBookmarks;
        private WX.StaticText lblSizeBookmarks;
        private WX.Panel pnlOffice;
        private WX.StaticBitmap ImgOfficeIcon;
        private WX.CheckBox ckbOffice;
        private WX.StaticText lblSizeOffice;
        /// <summary>
        /// Only the Office, Financial and Books rows also have a gear bitmap field.
        /// </summary>
        private WX.StaticBitmap ID_GEAR_OFFICE;
        private WX.Panel pnlFinancial;
        private WX.StaticBitmap ImgFincIcon;
        private WX.CheckBox ckbFinancial;
        private WX.StaticText lblSizeFinancial;
        private WX.StaticBitmap ID_GEAR_FINANCIAL;
        private WX.Panel pnlPhotos;
        private WX.StaticBitmap ImgPhotosIcon;
        private WX.CheckBox ckbPhotos;
        private WX.StaticText lblSizePhotos;
        private WX.Panel pnlBooks;
        private WX.StaticBitmap ImgBooksIcon;
        private WX.CheckBox ckbBooks;
        private WX.StaticText lblSizeBooks;
        private WX.StaticBitmap ID_GEAR_BOOKS;
        private WX.HyperlinkCtrl lnkClearAll;
        private WX.HyperlinkCtrl lnkSelectAll;

        /// <summary>
        /// Assigned from Themer.Get() as the first step of the constructor, before the XRC resource
        /// is loaded.
        /// </summary>
        private Themer themer;
        /// <summary>
        /// Parent window for every lookup in InitializeSmartSelectionPanelChildren, so it must
        /// refer to the loaded data-selection panel before that method runs.
        /// </summary>
        private WX.Panel pnlDataSelection;

        /// <summary>
        /// Resolves controls against this dialog, so it only finds them after LoadDialog has filled
        /// the dialog from the resource.
        /// </summary>
        private void InitializeSmartSelectionDialogComponent()
        {
            ID_SSD_PANEL_HEADER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_SSD_PANEL_HEADER", typeof(WX.Panel));
            lblTitle = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblTitle", typeof(WX.StaticText));
            ID_SSD_PANEL_BODY = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_SSD_PANEL_BODY", typeof(WX.Panel));
            ID_SSD_PANEL_FOOTER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_SSD_PANEL_FOOTER", typeof(WX.Panel));

            btnCancel = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "btnCancel", typeof(WX.StaticBitmap));
            btnSave = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "btnSave", typeof(WX.StaticBitmap));


        }

        /// <summary>
        /// Looks up each row control by exact XRC name under pnlDataSelection, including the nested
        /// row panels and the two links. Some names break the row pattern and must be kept as
        /// written: the financial icon is "ImgFincIcon" and the documents size label is
        /// "lblSizeDocs".
        /// </summary>
        private void InitializeSmartSelectionPanelChildren()
        {
            // Resolved as a descendant of pnlDataSelection, like every other control in this
            // method, even though it is itself a panel.
            pnlSmartSelection = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlSmartSelection", typeof(WX.Panel));

            pnlMail = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlMail", typeof(WX.Panel));
            ImgMailIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgMailIcon", typeof(WX.StaticBitmap));
            ckbMail = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbMail", typeof(WX.CheckBox));
            lblSizeMail = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeMail", typeof(WX.StaticText));

            pnlMusic = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlMusic", typeof(WX.Panel));
            ImgMusicIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgMusicIcon", typeof(WX.StaticBitmap));
            ckbMusic = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbMusic", typeof(WX.CheckBox));
            lblSizeMusic = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeMusic", typeof(WX.StaticText));

            pnlDesktop = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlDesktop", typeof(WX.Panel));
            ImgDesktopIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgDesktopIcon", typeof(WX.StaticBitmap));
            ckbDesktop = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbDesktop", typeof(WX.CheckBox));
            lblSizeDesktop = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeDesktop", typeof(WX.StaticText));

            pnlVideos = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlVideos", typeof(WX.Panel));
            ImgVideosIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgVideosIcon", typeof(WX.StaticBitmap));
            ckbVideos = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbVideos", typeof(WX.CheckBox));
            lblSizeVideos = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeVideos", typeof(WX.StaticText));

            pnlDocuments = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlDocuments", typeof(WX.Panel));
            ImgDocumentsIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgDocumentsIcon", typeof(WX.StaticBitmap));
            ckbDocuments = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbDocuments", typeof(WX.CheckBox));
            lblSizeDocs = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeDocs", typeof(WX.StaticText));

            pnlBookmarks = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlBookmarks", typeof(WX.Panel));
            ImgBookmarksIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgBookmarksIcon", typeof(WX.StaticBitmap));
            ckbBookmarks = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbBookmarks", typeof(WX.CheckBox));
            lblSizeBookmarks = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeBookmarks", typeof(WX.StaticText));

            pnlOffice = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlOffice", typeof(WX.Panel));
            ImgOfficeIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgOfficeIcon", typeof(WX.StaticBitmap));
            ckbOffice = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbOffice", typeof(WX.CheckBox));
            lblSizeOffice = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeOffice", typeof(WX.StaticText));
            // The gear is looked up in the same way as the row's other controls, under
            // pnlDataSelection rather than under pnlOffice.
            ID_GEAR_OFFICE = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_OFFICE", typeof(WX.StaticBitmap));

            pnlFinancial = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlFinancial", typeof(WX.Panel));
            ImgFincIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgFincIcon", typeof(WX.StaticBitmap));
            ckbFinancial = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbFinancial", typeof(WX.CheckBox));
            lblSizeFinancial = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeFinancial", typeof(WX.StaticText));
            ID_GEAR_FINANCIAL = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_FINANCIAL", typeof(WX.StaticBitmap));

            pnlPhotos = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlPhotos", typeof(WX.Panel));
            ImgPhotosIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgPhotosIcon", typeof(WX.StaticBitmap));
            ckbPhotos = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbPhotos", typeof(WX.CheckBox));
            lblSizePhotos = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizePhotos", typeof(WX.StaticText));

            pnlBooks = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "pnlBooks", typeof(WX.Panel));
            ImgBooksIcon = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ImgBooksIcon", typeof(WX.StaticBitmap));
            ckbBooks = (WX.CheckBox)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ckbBooks", typeof(WX.CheckBox));
            lblSizeBooks = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lblSizeBooks", typeof(WX.StaticText));
            ID_GEAR_BOOKS = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_BOOKS", typeof(WX.StaticBitmap));

            // The Clear All and Select All links also sit under pnlDataSelection, alongside the
            // rows they act on.
            lnkClearAll = (WX.HyperlinkCtrl)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lnkClearAll", typeof(WX.HyperlinkCtrl));
            lnkSelectAll = (WX.HyperlinkCtrl)WX.Xml.XmlResource.XrcCtrl(pnlDataSelection, "lnkSelectAll", typeof(WX.HyperlinkCtrl));
        }

        /// <summary>
        /// Static, so one hand cursor is created when the class is initialised and shared by every
        /// instance of the dialog.
        /// </summary>
        static WX.Cursor HAND_CURSOR = new WX.Cursor(StockCursor.CursorHand);
        /// <summary>
        /// The 10 passed here is only an initial capacity hint; the dictionary grows if more panels
        /// are added. Each key is a panel and its value is a gear bitmap.
        /// </summary>
        Dictionary<Panel, StaticBitmap> m_vecSmartSelPanelsWithGears = new Dictionary<Panel, StaticBitmap>(10);

        bool m_bMouseActuallyLeftOutside = true;

        /// <summary>
        /// Maps each panel to an integer count; the 10 is again only an initial capacity.
        /// </summary>
        Dictionary<Panel, int> m_dicPanelMouseEnterCount = new Dictionary<WX.Panel, int>(10);
        int mouseEnterCount = 0;

        /// <summary>
        /// Construction order matters: theme lookup, resource load, control binding, button
        /// colouring, then title and icon.
        /// </summary>
        public SmartSelectionDialog__(WX.Window parent)
        {
            themer = Themer.Get();
            // Builds this dialog from the resource named "SmartSelectionDialog", with parent as
            // its owner window. This must come before any XrcCtrl call made on this dialog,
            // because those lookups search the loaded children.
            var res = WX.Xml.XmlResource.Get().LoadDialog(this, parent, "SmartSelectionDialog");

            InitializeComponent();

            // These two lines dereference btnCancel and btnSave, so the XRC lookup that binds them
            // must already have run earlier in construction.
            btnCancel.BackColor = Themer.COLOR_NAVIGATION_BTN_BLACK_BG;
            btnSave.BackColor = Themer.COLOR_NAVIGATION_BTN_BLACK_BG;

            InitFormFonts();
            InitForm();

            System.Console.WriteLine("SmartSelectionDialog Finished");
        }

        private void InitFormFonts()
        {

        }

        /// <summary>
        /// Takes the window title from the resource string table under the key "APP_TITLE" and sets
        /// the dialog icon from MainSmall.MAIN_BACKUP_DIALOG_ICON.
        /// </summary>
        private void InitForm()
        {
            Title = GHelper.GetResourceString("APP_TITLE", true);
            SetIcon(MainSmall.MAIN_BACKUP_DIALOG_ICON);
        }
    }
}
