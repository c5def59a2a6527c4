////////////////////////////////////////////////////////////////////////////
// Name:        TaskBarIconWithDelegates.cs

////////////////////////////////////////////////////////////////////////////

namespace Dalvonia
{
    using WX;
    using System;

    /// <summary>
    /// Wraps the WX taskbar icon and keeps the last icon and tooltip set through it, so they can be
    /// read back.
    /// </summary>
    public class TaskBarIconWithDelegates :TaskBarIcon
    {
        /// <summary>
        /// Guards only m_currentIcon between SetIcon and GetIcon; the base calls run outside it.
        /// </summary>
        private   object iconlock = new Object();
        public TaskBarIconWithDelegates(bool bShowOnDock):base(bShowOnDock)
	    {
            m_bShowInDockNotStatusBar=bShowOnDock;
	    }
        protected override void CallDTor()
        {
            // Logs before handing teardown to the base class.
            Console.WriteLine("Now Will Call Destructor of TaskBarIconWithDekegates");
            base.CallDTor();
        }
        public bool SetIcon(WX.Icon icon)
        {
            lock (iconlock)
            {
                m_currentIcon = icon;
            }
            // Calls the base outside the lock, so the stored icon can change before the base
            // receives it.
            return base.SetIcon(icon, "");
        }
        
        private WX.Icon m_currentIcon;
        private String m_sTooltip;
        protected bool m_bShowInDockNotStatusBar;

        private WX.Icon GetIcon()
        {
            lock (iconlock)
            {
                return m_currentIcon;
            }
        }

        //Properties
        public WX.Icon Icon
        {
            get
            {
                return GetIcon();
            }
            set
            {
                SetIcon(value);
            }
        }

        public String Text
        {
            get
            {
                return m_sTooltip;
            }
            set
            {
                // Resolves to the inherited two-argument SetIcon, so m_currentIcon is read without
                // the lock and not re-stored, and the tooltip field updates only after the call.
                SetIcon(m_currentIcon, value);
                m_sTooltip = value;
            }
        }


        public bool Visible
        {
            get
            {
                // Always reads as true, and assigning the setter has no effect.
                return true;
            }
            set
            {

            }
        }

    }
}
