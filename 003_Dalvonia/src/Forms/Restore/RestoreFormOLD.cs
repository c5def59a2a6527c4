/*
 * Restore wizard dialog built from the RestoreForm dialog resource. The constructor registers an
 * init-dialog handler and loads the layout; Init then adds the RestorePanelTemplate panel to a
 * vertical sizer and sets the forced dialog title. Its navigation and title getters return null,
 * so a wxGeniePager attached to this dialog never changes any navigation bitmap.
 */
#region using
using System.Linq;
#endregion


namespace Dalvonia.Forms.Restore
{
    public class RestoreFormOLD : WizardDialog
    {
        #region UIElements

        #region Main
        wxGeniePager<QuavaNixPage> m_pager;
        WX.Panel pnlWizardContainer;

        /// <summary>
        /// Registers the close and update-UI handlers, then adds the template panel with proportion
        /// 1 and grow/expand so it fills the dialog.
        /// </summary>
        private void InitializeComponent( )
        {
            this.EvtClose( OnClose );
            this.AddEventListener( UpdateDataSelectionUIEvent<string>.EVT_ID, OnUpdateUIEventReceived );
            pnlWizardContainer = WX.Xml.XmlResource.Get( ).LoadPanel( this, "RestorePanelTemplate" );
            WX.BoxSizer Main_Sizer = new WX.BoxSizer( WX.Orientations.wxVERTICAL );
            this.Sizer = Main_Sizer;
            Main_Sizer.Add( pnlWizardContainer, 1, ( WX.SizerFlags )( WX.FIXEDTO.wxGROW | WX.FIXEDTO.wxEXPAND ) );
        }

        private void PageSwitch_Switched( WX.Window oldWindow, WX.Window newWindow, ref WX.Bitmap LeftNavBitmap, ref WX.Bitmap rightNavBitmap )
        {

        }

        private void OnClose( object sender, WX.Event e )
        {
            // Skip lets the default close handling continue after this handler.
            e.Skip( );

        }

        private void OnUpdateUIEventReceived( object sender, WX.Event e )
        {
        }
        public override WX.StaticBitmap GetLeftNavCtrl()
        {
            return null;
        }

        public override WX.StaticBitmap GetRightNavCtrl()
        {
            return null;
        }

        public override WX.StaticText GetTitleLabel()
        {
            return null;
        }

        #endregion Main
        #endregion
        #region Logic
        #region Members

        /// <summary>
        /// Always picks the authentication page as the starting page.
        /// </summary>
        private QuavaNixPage DetermineViewModeBasic( )
        {


            return QuavaNixPage.PanelAuth;
        }

        #endregion members

        #endregion
        #region <<<<<<<<<<<< Form Constructors >>>>>>>>>>>>

        /// <summary>
        /// Page keys for the wizard, numbered in step order from authentication to progress.
        /// </summary>
        private enum QuavaNixPage
        {
            PanelAuth = 0,
            PanelBrowser = 1,
            PanelOptions = 2,
            PanelProgress = 3
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public RestoreFormOLD( WX.Window parent )
        {
            this.EvtInitDialog( OnInitDlg );
            bool xrcLoadResult = WX.Xml.XmlResource.Get( ).LoadDialog( this, parent, "RestoreForm" );


            Init( );

        }


        #region <<<<<<<<<<<< Main UI functions >>>>>>>>>>>>

        public void Init( )
        {
            InitializeComponent( );

            this.Title = MainSmall.FORCED_DIALOG_TITLE;
        }
        #endregion
        #endregion

        #region Events

        private void OnInitDlg( object sender, WX.Event e )
        {
            QuavaNixPage CurrentPageIndex = DetermineViewModeBasic( );

        }

        /// <summary>
        /// Becomes true in Dispose before the base class releases the dialog.
        /// </summary>
        public bool IsDead { get; set; }

        protected override void Dispose( bool disposing )
        {
            IsDead = true;
            base.Dispose( disposing );
        }

        #endregion
    }
}
