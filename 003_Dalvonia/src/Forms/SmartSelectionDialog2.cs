/*
 * Builds a wxWidgets dialog out of XRC resources. The constructor loads the "SmartSelectionDialog"
 * layout. InitializeComponent then loads a separate "pnlDataSelection" panel, looks up its
 * category controls, and moves its "pnlSmartSelection" child into the dialog's body panel. It then
 * sizes that body and gives each category its icon. Three small drop-target classes pass dropped
 * files or text, along with the control that received them, to MainSmall's DoDrop or DoDropText.
 * FakeDimCheckbox is a checkbox that logs mouse events and unchecks itself after every toggle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using WX;
using WX.Xml;
using WX.GridCtrl;

namespace Dalvonia.Forms
{
	/// <summary>
	/// Sends files dropped on a ListCtrl to the parent's DoDrop, along with that list, so one
	/// handler can tell which list received the files. The drop coordinates are not used.
	/// </summary>
	class DSFileDropTarget  : FileDropTarget
	{
		MainSmall m_Parent;
		ListCtrl m_owner ;

		public DSFileDropTarget(MainSmall parent , ListCtrl owner)
		{
			m_Parent = parent;
			m_owner = owner;
		}

		

		public override bool OnDropFiles(int x, int y, ICollection<string> fileNames)
		{
			// Returning true reports the drop as accepted, whatever DoDrop did with the names.
			m_Parent.DoDrop(m_owner , fileNames);
			return true;
		}
	}

    /// <summary>
    /// Text version of DSFileDropTarget: dropped text goes to DoDropText together with the owning
    /// ListCtrl. The drop point is ignored.
    /// </summary>
    class DSTextDropTarget : TextDropTarget
    {
		MainSmall m_Parent;
        ListCtrl m_owner ;

        public DSTextDropTarget(MainSmall parent, ListCtrl owner)
		{
			m_Parent = parent;
			m_owner = owner;
		}

        public override bool OnDropText(int x, int y, string text)
        {
			m_Parent.DoDropText(m_owner , text);
            return true;
        }
    }


	/// <summary>
	/// Same forwarding as DSFileDropTarget, but for a Grid. It therefore calls the DoDrop overload
	/// that takes a Grid as its first argument.
	/// </summary>
	class DSFileDropTargetForGrid  : FileDropTarget
	{
		MainSmall m_Parent;
		Grid m_owner ;

		public DSFileDropTargetForGrid(MainSmall parent , Grid owner)
		{
			m_Parent = parent;
			m_owner = owner;
		}

		public override bool OnDropFiles(int x, int y, ICollection<string> fileNames)
		{
			m_Parent.DoDrop(m_owner, fileNames);
			return true;
		}
	}

    /// <summary>
    /// Dialog whose body is filled with the smart-selection panel taken from pnlDataSelection.
    /// Every control field is set by an XRC name lookup, so the names used in code must match the
    /// resource file exactly.
    /// </summary>
    public class SmartSelectionDialog2 :  WinFormToWXAdapterDialog
	{
		#region 				  ////////////// WX CONSTRUCTED CONSTROLS //////////////////

		private WX.Panel		ID_SSD_PANEL_HEADER;
		private WX.StaticText		lblTitle;
		private WX.Panel		ID_SSD_PANEL_BODY;
		private WX.Panel		ID_SSD_PANEL_FOOTER;
		private WX.StaticBitmap		btnCancel;
		private WX.StaticBitmap		btnSave;
        
		#endregion

		#region smart selection panel controls

		private WX.Panel		pnlSmartSelection;
		private WX.Panel		pnlMail;
		private WX.StaticBitmap		ImgMailIcon;
		private WX.CheckBox		ckbMail;
		private WX.StaticText		lblSizeMail;
		private WX.Panel		pnlMusic;
		private WX.StaticBitmap		ImgMusicIcon;
		private WX.CheckBox		ckbMusic;
		private WX.StaticText		lblSizeMusic;
		private WX.Panel		pnlDesktop;
		private WX.StaticBitmap		ImgDesktopIcon;
		private WX.CheckBox		ckbDesktop;
		private WX.StaticText		lblSizeDesktop;
		private WX.Panel		pnlVideos;
		private WX.StaticBitmap		ImgVideosIcon;
		private WX.CheckBox		ckbVideos;
		private WX.StaticText		lblSizeVideos;
		private WX.Panel		pnlDocuments;
		private WX.StaticBitmap		ImgDocumentsIcon;
		private WX.CheckBox		ckbDocuments;
		private WX.StaticText		lblSizeDocs;
		private WX.Panel		pnlBookmarks;
		private WX.StaticBitmap		ImgBookmarksIcon;
		private WX.CheckBox		ckbBookmarks;
		private WX.StaticText		lblSizeBookmarks;
		private WX.Panel		pnlOffice;
		private WX.StaticBitmap		ImgOfficeIcon;
		private WX.CheckBox		ckbOffice;
		private WX.StaticText		lblSizeOffice;
		private WX.StaticBitmap		ID_GEAR_OFFICE;
		private WX.Panel		pnlFinancial;
		private WX.StaticBitmap		ImgFincIcon;
		private WX.CheckBox		ckbFinancial;
		private WX.StaticText		lblSizeFinancial;
		private WX.StaticBitmap		ID_GEAR_FINANCIAL;
		private WX.Panel		pnlPhotos;
		private WX.StaticBitmap		ImgPhotosIcon;
		private WX.CheckBox		ckbPhotos;
		private WX.StaticText		lblSizePhotos;
		private WX.Panel		pnlBooks;
		private WX.StaticBitmap		ImgBooksIcon;
		private WX.CheckBox		ckbBooks;
		private WX.StaticText		lblSizeBooks;
		private WX.StaticBitmap		ID_GEAR_BOOKS;
		private WX.HyperlinkCtrl		lnkClearAll;
		private WX.HyperlinkCtrl		lnkSelectAll;

		private WX.Panel		pnlDataSelection;

		#endregion smart selection panel controls

        #region SmartSeletions declaration/intializations
		/// <summary>
		/// Pairs a category panel with its gear bitmap. The 10 is only an initial capacity, not a
		/// limit on entries.
		/// </summary>
		Dictionary<WX.Panel, WX.StaticBitmap> m_vecSmartSelPanelsWithGears = new Dictionary<WX.Panel, WX.StaticBitmap>(10);
        bool m_bMousegtActuallyLeftOutside = true;
        #endregion

        /// <summary>
        /// UI Themer
        /// </summary>
        Themer themer;

        /// <summary>
        /// Settings instance.
        /// </summary>
        Settings _settingsObj = Settings.GetInstance();

        /// <summary>
        /// LIst of files to upload.
        /// </summary>
        List<string> _ListOfFiles = new List<string>();

        /// <summary>
        /// will contain the guid of the item to be edited
        /// </summary>
        string _editFitlerGUID = string.Empty;

        /// <summary>
        /// Order matters here. The init-dialog handler is registered before LoadDialog so it can
        /// receive the init event. LoadDialog has to run before InitializeComponent because every
        /// XrcCtrl lookup on this needs the loaded children. The pnlDataSelection field is filled
        /// inside InitializeComponent from the resource, not from the argument of the same name.
        /// The title is set last, so it replaces any title the resource gave.
        /// </summary>
        public SmartSelectionDialog2(WX.Window parent, WX.Panel pnlDataSelection = null)
        {
            themer = Themer.Get();
            EvtInitDialog(new EventListener(OnInitDlg));
            XmlResource.Get().LoadDialog(this, parent, "SmartSelectionDialog");
            InitializeComponent();
            Title = MainSmall.FORCED_DIALOG_TITLE;
        }

        /// <summary>
        /// Runs when the dialog receives its init event, after the panel has been moved and the
        /// sizers set up, so base.Layout places the final set of children.
        /// </summary>
        private void OnInitDlg(object sender, Event e)
        {
            base.Layout();
        }

         /// <summary>
         /// Looks up the header, body and footer controls on the dialog itself. It must run after
         /// LoadDialog, or the lookups find nothing. InitializeComponent relies on
         /// ID_SSD_PANEL_BODY from here, because it moves the smart-selection panel into that
         /// panel.
         /// </summary>
         void
		InitializeSmartSelectionDialogComponent()
		{
			ID_SSD_PANEL_HEADER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_HEADER",typeof(WX.Panel));

			lblTitle = (WX.StaticText)XmlResource.XrcCtrl(this, "lblTitle",typeof(WX.StaticText));

			ID_SSD_PANEL_BODY = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_BODY",typeof(WX.Panel));

			ID_SSD_PANEL_FOOTER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_SSD_PANEL_FOOTER",typeof(WX.Panel));

			btnCancel = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnCancel",typeof(WX.StaticBitmap));

			btnSave = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnSave",typeof(WX.StaticBitmap));
		}

         /// <summary>
         /// Lookups are made under pnlDataSelection, so this must run after that panel is loaded.
         /// Each of the ten categories has a panel, icon, checkbox and size label. Only Office,
         /// Financial and Books also have a gear bitmap.
         /// </summary>
         void
		InitializeSmartSelectionPanelChildren()
		{
			pnlSmartSelection = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlSmartSelection",typeof(WX.Panel));

			pnlMail = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlMail",typeof(WX.Panel));
			ImgMailIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgMailIcon",typeof(WX.StaticBitmap));
			ckbMail = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbMail",typeof(WX.CheckBox));
			lblSizeMail = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeMail",typeof(WX.StaticText));

			pnlMusic = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlMusic",typeof(WX.Panel));
			ImgMusicIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgMusicIcon",typeof(WX.StaticBitmap));
			ckbMusic = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbMusic",typeof(WX.CheckBox));
			lblSizeMusic = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeMusic",typeof(WX.StaticText));

			pnlDesktop = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlDesktop",typeof(WX.Panel));
			ImgDesktopIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgDesktopIcon",typeof(WX.StaticBitmap));
			ckbDesktop = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbDesktop",typeof(WX.CheckBox));
			lblSizeDesktop = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeDesktop",typeof(WX.StaticText));

			pnlVideos = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlVideos",typeof(WX.Panel));
			ImgVideosIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgVideosIcon",typeof(WX.StaticBitmap));
			ckbVideos = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbVideos",typeof(WX.CheckBox));
			lblSizeVideos = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeVideos",typeof(WX.StaticText));

			pnlDocuments = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlDocuments",typeof(WX.Panel));
			ImgDocumentsIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgDocumentsIcon",typeof(WX.StaticBitmap));
			ckbDocuments = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbDocuments",typeof(WX.CheckBox));
			lblSizeDocs = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeDocs",typeof(WX.StaticText));

			pnlBookmarks = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlBookmarks",typeof(WX.Panel));
			ImgBookmarksIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgBookmarksIcon",typeof(WX.StaticBitmap));
			ckbBookmarks = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbBookmarks",typeof(WX.CheckBox));
			lblSizeBookmarks = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeBookmarks",typeof(WX.StaticText));

			pnlOffice = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlOffice",typeof(WX.Panel));
			ImgOfficeIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgOfficeIcon",typeof(WX.StaticBitmap));
			ckbOffice = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbOffice",typeof(WX.CheckBox));
			lblSizeOffice = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeOffice",typeof(WX.StaticText));
			ID_GEAR_OFFICE = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_OFFICE",typeof(WX.StaticBitmap));

			pnlFinancial = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlFinancial",typeof(WX.Panel));
			ImgFincIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgFincIcon",typeof(WX.StaticBitmap));
			ckbFinancial = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbFinancial",typeof(WX.CheckBox));
			lblSizeFinancial = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeFinancial",typeof(WX.StaticText));
			ID_GEAR_FINANCIAL = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_FINANCIAL",typeof(WX.StaticBitmap));

			pnlPhotos = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlPhotos",typeof(WX.Panel));
			ImgPhotosIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgPhotosIcon",typeof(WX.StaticBitmap));
			ckbPhotos = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbPhotos",typeof(WX.CheckBox));
			lblSizePhotos = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizePhotos",typeof(WX.StaticText));

			pnlBooks = (WX.Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlBooks",typeof(WX.Panel));
			ImgBooksIcon = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ImgBooksIcon",typeof(WX.StaticBitmap));
			ckbBooks = (WX.CheckBox)XmlResource.XrcCtrl(pnlDataSelection, "ckbBooks",typeof(WX.CheckBox));
			lblSizeBooks = (WX.StaticText)XmlResource.XrcCtrl(pnlDataSelection, "lblSizeBooks",typeof(WX.StaticText));
			ID_GEAR_BOOKS = (WX.StaticBitmap)XmlResource.XrcCtrl(pnlDataSelection, "ID_GEAR_BOOKS",typeof(WX.StaticBitmap));

			lnkClearAll = (WX.HyperlinkCtrl)XmlResource.XrcCtrl(pnlDataSelection, "lnkClearAll",typeof(WX.HyperlinkCtrl));

			lnkSelectAll = (WX.HyperlinkCtrl)XmlResource.XrcCtrl(pnlDataSelection, "lnkSelectAll",typeof(WX.HyperlinkCtrl));
		}

         /// <summary>
         /// Loads pnlDataSelection, fills the control fields, then removes page 0 from its
         /// notebook. It moves pnlSmartSelection into ID_SSD_PANEL_BODY and hides the rest of
         /// pnlDataSelection. The body panel gets a vertical BoxSizer if it has none, and the panel
         /// is added with proportion 1 and Expand so it fills the body. The sizer's minimum is set
         /// to the panel's size before the move, so Fit cannot shrink the body below it. The dialog
         /// is then set to 650×505 and icons are assigned. The local pnlSmartSelection is
         /// dereferenced without checking for null, so a missing resource name throws here.
         /// </summary>
         void
		InitializeComponent()
		{
			pnlDataSelection = XmlResource.Get().LoadPanel(this, "pnlDataSelection");
			Console.WriteLine("pnlDataSelection = {0} <{1}> " , pnlDataSelection  , (pnlDataSelection != null ? pnlDataSelection.IsNull().ToString() : ".Net Object is Null" ));

			InitializeSmartSelectionDialogComponent();
			InitializeSmartSelectionPanelChildren();

            EvtSize(new EventListener((sender,e)=>{
                SizeEvent se = (SizeEvent)e;
                Console.WriteLine("OnSize : New Dialog Size {0} " , se.Size);
            }));

            //NOW Need to Extract SmartSelction and Add it in SSD , because It wont work otherwise and I am lost in UIDesigner ;)

            //first Remove Just Added Checkout from Notebook ;)
            Notebook nbDataSelectionPanels = (Notebook)XmlResource.XrcCtrl(pnlDataSelection, "nbDataSelectionPanels",typeof(Notebook));
            nbDataSelectionPanels.RemovePage(0);

			Console.WriteLine("SmartSelection Panel was loaded Successfully , it has {0} children" , pnlDataSelection.Children.Count);
			Console.WriteLine("ID_SSD_PANEL_BODY = {0} <{1}> " , ID_SSD_PANEL_BODY , (ID_SSD_PANEL_BODY != null ? ID_SSD_PANEL_BODY.IsNull().ToString() : ".Net Object is Null" ));
			Panel pnlSmartSelection = (Panel)XmlResource.XrcCtrl(pnlDataSelection, "pnlSmartSelection",typeof(Panel));
			if (pnlSmartSelection != null)
			{
				Console.WriteLine("SmartSelection Panel was loaded Successfully , it has {0} children" , pnlSmartSelection.Children.Count);
			}
			else
			{
				Console.WriteLine("Failed to Load SMART Selection Panel");
			}

			
			Console.WriteLine("Now. Switch SmartSelection Panel Parent to SSD_BODY : {0}" , pnlSmartSelection);
			bool ret = pnlSmartSelection.Reparent(ID_SSD_PANEL_BODY);
			Console.WriteLine("Switching SmartSelection Panel Parent to SSD_BODY : {0}" , ret);

			Panel pnlMail = (Panel)XmlResource.XrcCtrl(pnlSmartSelection, "pnlMail",typeof(Panel));
			StaticBitmap ImgMailIcon = (StaticBitmap)XmlResource.XrcCtrl(pnlSmartSelection, "ImgMailIcon",typeof(StaticBitmap));

			Console.WriteLine("pnlSmartSelection = {0} <{1}> " , pnlSmartSelection , (pnlSmartSelection != null ? pnlSmartSelection.IsNull().ToString() : ".Net Object is Null" ));
			Console.WriteLine("MailPanel : {0} , ImageMailIcon : {1}" , pnlSmartSelection , pnlMail);
			
			

            //mafrood we don't wanna mess the pnlDataSelction any more , so add it as a child to SSD
			Console.WriteLine("Now will reparent onlSmartSelection insize SSD");
			pnlSmartSelection.Reparent(ID_SSD_PANEL_BODY);
			Console.WriteLine("Now will Hide pnlDatatSelection ");
			pnlDataSelection.Hide();


			Size size = pnlSmartSelection.Size;

			if (ID_SSD_PANEL_BODY.Sizer == null)
				ID_SSD_PANEL_BODY.Sizer = new BoxSizer(Orientations.Orientation_Vertical); // Fill space vertically

			BoxSizer boxsizer_rv = (BoxSizer)ID_SSD_PANEL_BODY.Sizer;

			Console.WriteLine("Now will Add pnlSmartSelection inside Sizer of SSD");
			boxsizer_rv.Add(pnlSmartSelection, 1, SizerFlags.SizerFlag_Expand);
			Console.WriteLine("Now will Set Sizer's min to {0} " , size);
			boxsizer_rv.SetMinSize(size);
			Console.WriteLine("Now will Fit SSD");
			ID_SSD_PANEL_BODY.Fit();

			Console.WriteLine("pnlSmartSelection Size : {0} , CenterContainer Size : {1} , dialog size : {2}" , size.ToString() , ID_SSD_PANEL_BODY.Size , this.Size.ToString());

			Console.WriteLine("Now will Set Whole Dialog Height to 600 ");

			this.Height = 505;// That would increase the size CenterContainer as well ( but not if I resize div ) also , div seems to be taking to much place from middle
            this.Width = 650;

			#region images
			ImgMailIcon.Bitmap = GHelper.GetResourceImage("SS_MAIL", null);

			ImgDesktopIcon.Bitmap = GHelper.GetResourceImage("SS_DESKTOP", this);

			ImgDocumentsIcon.Bitmap = GHelper.GetResourceImage("SS_DOCUMENTS", this);

			ImgOfficeIcon.Bitmap = GHelper.GetResourceImage("SS_OFFICS", this);

			ImgPhotosIcon.Bitmap = GHelper.GetResourceImage("SS_PHOTOS", this);

			ImgDesktopIcon.Bitmap = GHelper.GetResourceImage("SS_DESKTOP", this);

			ImgMusicIcon.Bitmap = GHelper.GetResourceImage("SS_MUSIC", this);

			ImgVideosIcon.Bitmap = GHelper.GetResourceImage("SS_VIDEOS", this);

			ImgBookmarksIcon.Bitmap = GHelper.GetResourceImage("SS_BOOKMARKS", this);

			ImgFincIcon.Bitmap = GHelper.GetResourceImage("SS_FINC", this);

			ImgBooksIcon.Bitmap = GHelper.GetResourceImage("SS_EBOOKS", this);
			#endregion images

			Console.WriteLine("Now will Layout this dialog");
			base.Layout();

			Console.WriteLine("Before Return\n\n");
		}

        #region wx filter page controls

		/// <summary>
		/// Controls of the filter page, looked up on the dialog itself rather than under
		/// pnlDataSelection.
		/// </summary>
		private WX.Panel		ID_F_PANEL_HEADER;
		private WX.StaticText		lblFilters;
		private WX.Panel		ID_F_PANEL_BODY;
		/// <summary>
		/// List of filters, filled by the filter-page logic. The ListCtrl drop targets above are
		/// built with a ListCtrl like this one as their owner.
		/// </summary>
		private WX.ListCtrl		gvFilters;
		/// <summary>
		/// The Add, Edit and Delete buttons are Panels, each captioned by the StaticText that
		/// follows it, not button widgets.
		/// </summary>
		private WX.Panel		btnAdd;
		private WX.StaticText		sbAdd;
		private WX.Panel		btnEdit;
		private WX.StaticText		sbEdit;
		private WX.Panel		btnDelete;
		private WX.StaticText		sbRemove;
		private WX.Panel		ID_F_PANEL_FOOTER;
		private WX.StaticBitmap		btnDone;

         /// <summary>
         /// Fills the filter-page fields by XRC name. Any name missing from the loaded dialog
         /// resource leaves its field null.
         /// </summary>
         void
		InitializeFiltersComponent()
		{
			ID_F_PANEL_HEADER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_F_PANEL_HEADER",typeof(WX.Panel));

			lblFilters = (WX.StaticText)XmlResource.XrcCtrl(this, "lblFilters",typeof(WX.StaticText));

			ID_F_PANEL_BODY = (WX.Panel)XmlResource.XrcCtrl(this, "ID_F_PANEL_BODY",typeof(WX.Panel));

			gvFilters = (ListCtrl)XmlResource.XrcCtrl(this, "gvFilters",typeof(ListCtrl));

			btnAdd = (WX.Panel)XmlResource.XrcCtrl(this, "btnAdd",typeof(WX.Panel));

			sbAdd = (WX.StaticText)XmlResource.XrcCtrl(this, "sbAdd",typeof(WX.StaticText));

			btnEdit = (WX.Panel)XmlResource.XrcCtrl(this, "btnEdit",typeof(WX.Panel));

			sbEdit = (WX.StaticText)XmlResource.XrcCtrl(this, "sbEdit",typeof(WX.StaticText));

			btnDelete = (WX.Panel)XmlResource.XrcCtrl(this, "btnDelete",typeof(WX.Panel));

			sbRemove = (WX.StaticText)XmlResource.XrcCtrl(this, "sbRemove",typeof(WX.StaticText));

			ID_F_PANEL_FOOTER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_F_PANEL_FOOTER",typeof(WX.Panel));

			btnDone = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnDone",typeof(WX.StaticBitmap));
		}

		#endregion wx filter page controls

        
	}

    /// <summary>
    /// Checkbox that reacts to clicks but never stays checked. Only the IntPtr constructor attaches
    /// its handlers.
    /// </summary>
    public class FakeDimCheckbox : WX.CheckBox
    {
        /// <summary>
        /// No handlers are registered here. A box built this way behaves like a plain CheckBox
        /// apart from the mouse-entered override.
        /// </summary>
        public FakeDimCheckbox()
            : base()
        {

        }

        /// <summary>
        /// Wraps an existing native checkbox, such as one created from XRC, and attaches the click
        /// and toggle handlers. An id of -1 binds the checkbox event without tying it to one
        /// specific id.
        /// </summary>
        public FakeDimCheckbox(IntPtr wxObject) : base(wxObject)
        {
            EvtLeftDown(new EventListener(OnLeftClicked));
            EvtCheckBox(-1, new EventListener(OnCheckActivated));
        }

        /// <summary>
        /// Replaces the base mouse-entered handling with a log line.
        /// </summary>
        protected override void OnMouseEntered(object o, Event e)
        {
            Console.WriteLine("Mouse Entered");
        }

        /// <summary>
        /// Runs on left mouse press. It only logs; the check state is handled in OnCheckActivated.
        /// </summary>
        public void OnLeftClicked(Object o, Event e)
        {
            Console.WriteLine("Left Clicked");
        }

        /// <summary>
        /// Runs after every toggle by the user.
        /// </summary>
        public void OnCheckActivated(Object o, Event e)
        {
            Console.WriteLine("Activated");
            // Forcing the value back to false means the box shows unchecked after each click,
            // whatever state the click produced.
            this.Value = false;
        }
    }
}
