/*
 * Switches among panels inside one container window, with one panel visible at a time. wxFormPager
 * maps caller-chosen keys to panels and stacks each added panel, hidden, in a vertical sizer on
 * the container. ShowPage hides the current panel, notifies the PageSwitching delegate, shows and
 * lays out the requested panel and records it as current. The container must be set, either by the
 * constructor or by SetContainer, before AddPage or ShowPage, because that is where the maps and
 * the sizer are created. Page only wraps a panel together with a single-or-multiple type tag.
 */
using System;
using WX;

namespace Dalvonia
{
    class Page
    {
        public enum PG_TYPE
        {
            PT_SINGLE,
            PT_MULTIPLE
        }
        /// <summary>
        /// Defaults to PT_SINGLE; derived classes can change it because the field is protected.
        /// </summary>
        protected PG_TYPE m_PageType = PG_TYPE.PT_SINGLE;
        WX.Panel m_pnl;
        wxFormPager<Type> m_pager;
        public Page(WX.Panel pnl)
        {
            m_pnl = pnl;
        }

        public WX.Panel GetPanel()
        {
            return m_pnl;
        }

        public wxFormPager<Type> GetPager() { return m_pager; }
    }

    class wxFormPager<key>
    {
        protected int m_nPageCount = 0;
        protected WX.Window m_Container;
        protected System.Collections.Generic.Dictionary<key,WX.Panel> m_pages;
        protected System.Collections.Generic.Dictionary<key,wxFormPager<Type>> m_pagers;
        protected WX.BoxSizer m_sizer;

        /// <summary>
        /// Handlers receive the outgoing window, which is null on the first switch, the incoming
        /// panel and its key.
        /// </summary>
        public delegate void OnPageSwitching(WX.Window oldWindow, WX.Window newWindow, key newPageIndex);
        public OnPageSwitching PageSwitching;
        protected key currentSelectionIndex;
        protected WX.Panel m_pnlShown;

        public wxFormPager()
        {
        }

        /// <summary>
        /// Returns false and changes nothing when a container is already set, so a pager binds to
        /// one container at most. The new container's existing children are cleared, and the new
        /// sizer becomes its layout.
        /// </summary>
        public bool SetContainer(WX.Window container)
        {
            if (m_Container != null)
                return false;
            m_Container = container;
            m_Container.Children.Clear();
            // The initial capacity of 10 is only a sizing hint; the maps grow past it as needed.
            m_pages = new System.Collections.Generic.Dictionary<key, WX.Panel>(10);
            m_pagers = new System.Collections.Generic.Dictionary<key, wxFormPager<Type>>(10);
            m_sizer = new WX.BoxSizer(WX.Orientations.wxVERTICAL);
            m_Container.SetSizer(m_sizer);
            return true;
        }
        /// <summary>
        /// Unlike SetContainer, this overload does not check for an existing container and always
        /// sets up fresh maps and a fresh sizer.
        /// </summary>
        public wxFormPager(WX.Window container)
        {
            m_Container = container;
            m_Container.Children.Clear();
            m_pages = new System.Collections.Generic.Dictionary<key, WX.Panel>(10);
            m_pagers = new System.Collections.Generic.Dictionary<key, wxFormPager<Type>>(10);
            m_sizer = new WX.BoxSizer(WX.Orientations.wxVERTICAL);
            m_Container.SetSizer(m_sizer);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so each key holds one panel.
        /// The panel is hidden before it joins the sizer, so only the page later passed to ShowPage
        /// becomes visible.
        /// </summary>
        public void AddPage(key index, WX.Panel page)
        {
            m_pages.Add(index, page);
            page.Hide();
            // Proportion 1 with wxEXPAND lets the panel take up the container's space once it is
            // shown.
            m_sizer.Add(page, 1, WX.SizerFlags.wxEXPAND);
        }
        public void AddMultiPage(key index, wxFormPager<Type> pager)
        {

        }

        /// <summary>
        /// Returns true when the key exists and the switch completes. An unknown key raises
        /// KeyNotFoundException at the lookup, which is caught below: false is returned, and the
        /// previously shown page stays visible because nothing has been hidden yet.
        /// </summary>
        public bool ShowPage(key at)
        {
            Console.WriteLine("SHOWPAGE...");
            try
            {
                Panel pnl = m_pages[at];
                Console.WriteLine("FormPager::ShowPage ... Try to show page {0}", pnl.Name);
                // Null on the first call, when no page has been shown yet.
                if (m_pnlShown != null)
                    m_pnlShown.Hide();

                if (PageSwitching != null)
                {
                    // A failing handler is logged and ignored, so the new page is still shown.
                    try
                    {
                        PageSwitching(m_pnlShown, pnl, at);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("--- Exception in PageSwitching Handler : {0}", e);
                    }
                }
                pnl.Show();

                // The panel is laid out first and then the container, so the sizer repositions its
                // children now that a different one is visible.
                pnl.Layout();
                m_Container.Layout();
                pnl.Refresh();

                m_pnlShown = pnl;
                m_pnlShown.Refresh();

                currentSelectionIndex = at;
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to switch to page :  Reason :{0}", e.Message);
                return false;
            }

        }

        /// <summary>
        /// Null until the first successful ShowPage; CurrentPageIndex stays default(key) until
        /// then.
        /// </summary>
        public WX.Window CurrentPage { get { return m_pnlShown; } }
        public key CurrentPageIndex
        {
            get
            {
                return currentSelectionIndex;
            }
        }
    }
}
