/*
 * Page switcher for a WizardDialog that keeps panels keyed by Key. ShowPage hides the panel
 * currently shown, fires the page-switching handler, shows the new panel and lays out the dialog
 * again. On each switch, the handler given to the constructor may replace the current left and
 * right navigation bitmaps by reference, and those bitmaps are then copied to the dialog's
 * navigation controls when the controls are not null.
 */
using System;
using System.Collections.Generic;
using WX;

namespace Dalvonia.Forms.Restore
{
    /// <summary>
    /// Incharge to interpret tab switching inorder to change logo bitmaps to new ones
    /// </summary>
    class wxGeniePager<Key> : wxFormPager<Key> where Key : new( )
    {
        protected WX.Bitmap m_bmpCurLeftNav;

        protected WX.Bitmap m_bmpCurRightNav;


        /// <summary>
        /// The window whose children and sizer the pager owns: the dialog itself, unless another
        /// container was given.
        /// </summary>
        protected WX.Window m_ActualContainer;

        private wxFormPager<Key>.OnPageSwitching PageSwitching;

        /// <summary>
        /// Unlike the base delegate, this one receives the current navigation bitmaps by ref so the
        /// handler can replace them.
        /// </summary>
        public delegate void OnPageSwitching( WX.Window oldWindow, WX.Window newWindow, ref WX.Bitmap LeftNavBitmap, ref WX.Bitmap rightNavBitmap );
        private OnPageSwitching m_UserPageSwitching;


        public wxGeniePager( WizardDialog container, OnPageSwitching pageSwitchingHandler, WX.Window actualContainer = null )
        {
            this.PageSwitching += new wxFormPager<Key>.OnPageSwitching( this.OnLocalPageSwitching );
            this.m_UserPageSwitching = pageSwitchingHandler;
            if ( actualContainer == null )
            {
                this.m_ActualContainer = container;
            }
            else
            {
                this.m_ActualContainer = actualContainer;
            }
            m_Container = container;
            // The container's existing children are cleared before the pager installs its own
            // vertical sizer.
            this.m_ActualContainer.Children.Clear( );

            m_pages = new Dictionary<Key, WX.Panel>( 10 );
            m_pagers = new Dictionary<Key, wxFormPager<Type>>( 10 );
            m_sizer = new WX.BoxSizer( WX.Orientations.wxVERTICAL );
            this.m_ActualContainer.SetSizer( this.m_sizer );
        }

        /// <summary>
        /// Subscribed in the constructor. Without a user handler, the navigation controls keep the
        /// bitmaps they have.
        /// </summary>
        protected void OnLocalPageSwitching( WX.Window oldWindow, WX.Window newWindow, Key newPage )
        {
            WizardDialog container = ( WizardDialog )m_Container;
            if ( this.m_UserPageSwitching != null )
            {
                this.m_UserPageSwitching( oldWindow, newWindow, ref this.m_bmpCurLeftNav, ref this.m_bmpCurRightNav );
                WX.StaticBitmap leftImg = container.GetLeftNavCtrl( );
                WX.StaticBitmap rightImg = container.GetRightNavCtrl( );
                if ( leftImg != null )
                {
                    leftImg.Bitmap = this.m_bmpCurLeftNav;
                }
                if ( rightImg != null )
                {
                    rightImg.Bitmap = this.m_bmpCurRightNav;
                }
            }
        }




        /// <summary>
        /// Returns false and leaves the current page shown when at has no registered page, because
        /// the dictionary lookup throws before anything is hidden.
        /// </summary>
        public bool ShowPage( Key at )
        {
            System.Console.WriteLine( "SHOWPAGE..." );
            try
            {
                WX.Panel newPage = this.m_pages[ at ];

                System.Console.WriteLine( "FormPager::ShowPage ... Try to show page {0}", ( object )newPage.Name );

                //Hide previously shown panel
                if ( this.m_pnlShown != null )
                    this.m_pnlShown.Hide( );
                //Fire event passed to constructor
                if ( this.PageSwitching != null )
                    this.PageSwitching( this.m_pnlShown, newPage, at );
                //Show new panel
                System.Console.WriteLine( "FormPager::ShowPage ... Before {0}.Show()", ( object )newPage.Name );
                newPage.Show( );
                //Conitner layout
                m_Container.Layout( );
                System.Console.WriteLine( "FormPager::ShowPage ... After {0}.Show() and layout", ( object )newPage.Name );
                // The shown panel and the selection index are recorded only after the show and the
                // layout succeed.
                this.m_pnlShown = newPage;
                this.currentSelectionIndex = at;

                return true;
            }
            catch ( Exception e )
            {
                System.Console.WriteLine( "Failed to switch to page :  Reason :{0}", ( object )e.Message );
                return false;
            }
        }
    }
}
