// Stands in for the wxWidgets .NET binding (namespace WX): the application and its message loop,
// the tray icon (a NotifyIcon) and its popup menus.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WX
{
    /// <summary>
    /// The application: Run calls OnInit, then runs the WinForms message loop until it ends, then
    /// OnExit. When OnInit fails, Run returns at once.
    /// </summary>
    public class App : EvtHandler
    {
        private static App s_theApp;
        private static bool s_bHandleFatal;
        private readonly Dictionary<int, EventListener> m_menuListeners = new Dictionary<int, EventListener>();
        private long[] m_macMenuIds = new long[] { -1, -1, -1 };

        public App()
        {
            s_theApp = this;
            try
            {
                // Exceptions in handlers go to OnExceptionInMainLoop; this must precede the first window.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            }
            catch (InvalidOperationException)
            {
                // A window exists already: WinForms keeps its current mode.
            }
        }

        public static App TheApp
        {
            get { return s_theApp; }
        }

        /// <summary>With true, an unhandled exception calls OnFatalException before the process ends.</summary>
        public static void SetHandleFatalException(bool handle)
        {
            if (handle && !s_bHandleFatal)
            {
                AppDomain.CurrentDomain.UnhandledException += delegate
                {
                    if (s_theApp != null)
                        s_theApp.OnFatalException();
                };
            }
            s_bHandleFatal = handle;
        }

        public int Run()
        {
            if (!OnInit())
                return -1;
            ThreadExceptionEventHandler onError = delegate (object s, ThreadExceptionEventArgs e)
            {
                if (!OnExceptionInMainLoop())
                    Application.ExitThread();
            };
            Application.ThreadException += onError;
            try
            {
                // An exception that escapes the loop (Mono lets some through) goes to the same hook;
                // when it says continue, the loop runs again.
                while (true)
                {
                    try
                    {
                        Application.Run();
                        break;
                    }
                    catch (Exception)
                    {
                        if (!OnExceptionInMainLoop())
                            break;
                    }
                }
            }
            finally
            {
                Application.ThreadException -= onError;
            }
            return OnExit();
        }

        /// <summary>
        /// A handler of a posted event threw: the application decides (true: handled, and the loop
        /// goes on or ends as OnExceptionInMainLoop says); without an application it is not handled.
        /// </summary>
        internal static bool HandleLoopException()
        {
            App app = s_theApp;
            if (app == null)
                return false;
            if (!app.OnExceptionInMainLoop())
                Application.ExitThread();
            return true;
        }

        public virtual bool OnInit()
        {
            return true;
        }

        public virtual int OnExit()
        {
            return 0;
        }

        public virtual void OnFatalException() { }

        /// <summary>False ends the main loop.</summary>
        public virtual bool OnExceptionInMainLoop()
        {
            return false;
        }

        /// <summary>The callback gets false when the machine suspends and true when it resumes.</summary>
        public void RegisterSleepWakeupHandler(Virtual_OnSleepTriggered handler)
        {
            try
            {
                SystemEvents.PowerModeChanged += delegate (object s, PowerModeChangedEventArgs e)
                {
                    if (e.Mode == PowerModes.Suspend)
                        RunOnUIThread(delegate { handler(false); });
                    else if (e.Mode == PowerModes.Resume)
                        RunOnUIThread(delegate { handler(true); });
                };
            }
            catch (Exception)
            {
                // No power notifications on this system.
            }
        }

        /// <summary>The ids of the About, Preferences and Quit items of the macOS application menu.</summary>
        public void SetMacMenuIDs(long about, long prefs, long quit)
        {
            m_macMenuIds = new long[] { about, prefs, quit };
        }

        /// <summary>A menu command that no window handled reaches the application's listener for its id.</summary>
        public void AddMenuListener(int id, EventListener listener)
        {
            lock (m_menuListeners)
            {
                EventListener l;
                m_menuListeners.TryGetValue(id, out l);
                m_menuListeners[id] = l + listener;
            }
        }

        internal bool ProcessMenu(CommandEvent evt)
        {
            EventListener l;
            lock (m_menuListeners)
            {
                if (!m_menuListeners.TryGetValue(evt.m_id, out l) && !m_menuListeners.TryGetValue(-1, out l))
                    return false;
            }
            l(this, evt);
            return true;
        }
    }

    /// <summary>A popup menu; ids count from 1, submenus included.</summary>
    public class Menu : WxObject
    {
        internal readonly List<ToolStripItem> m_items = new List<ToolStripItem>();

        public Menu() { }

        public MenuItem Append(int id, string text)
        {
            MenuItem item = new MenuItem(id, text);
            m_items.Add(item.Native);
            return item;
        }

        public MenuItem Append(int id, string text, Menu submenu)
        {
            MenuItem item = Append(id, text);
            item.Native.DropDownItems.AddRange(submenu.m_items.ToArray());
            return item;
        }

        public void AppendSeparator()
        {
            m_items.Add(new ToolStripSeparator());
        }
    }

    public class MenuItem : WxObject
    {
        internal readonly ToolStripMenuItem Native;
        internal readonly int Id;

        internal MenuItem(int id, string text)
        {
            Id = id;
            Native = new ToolStripMenuItem(text ?? "") { Tag = this };
        }

        public bool Enabled
        {
            set { Native.Enabled = value; }
        }
    }

    /// <summary>
    /// The tray icon: a NotifyIcon. A right click asks CreatePopupMenu for a menu and shows it; a
    /// chosen item goes to the EvtMenu listener of its id (or the application's). Calls from
    /// other threads run on the thread that made the icon.
    /// </summary>
    public class TaskBarIcon : EvtHandler
    {
        private const int MaxTipLength = 63;
        private readonly NotifyIcon m_notify = new NotifyIcon();
        private readonly Dictionary<int, EventListener> m_menuListeners = new Dictionary<int, EventListener>();
        private readonly bool m_bShowInDock;
        private ContextMenuStrip m_popup;

        public TaskBarIcon(bool showInDock)
        {
            m_bShowInDock = showInDock;
            m_notify.MouseDoubleClick += delegate (object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                    ProcessEvent(new Event(Event.EvtIdTaskBarLeftDClick));
            };
            m_notify.MouseUp += delegate (object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                    PopupMenu();
            };
            try
            {
                SystemEvents.SessionEnding += delegate (object s, SessionEndingEventArgs e)
                {
                    CloseEvent evt = new CloseEvent(Event.EvtIdQueryEndSession, e.Reason == SessionEndReasons.Logoff);
                    ProcessEvent(evt);
                };
                SystemEvents.SessionEnded += delegate (object s, SessionEndedEventArgs e)
                {
                    ProcessEvent(new CloseEvent(Event.EvtIdEndSession, e.Reason == SessionEndReasons.Logoff));
                };
            }
            catch (Exception)
            {
                // No session notifications on this system.
            }
        }

        private void PopupMenu()
        {
            Menu menu = CreatePopupMenu();
            if (menu == null)
                return;
            if (m_popup != null)
                m_popup.Dispose();
            m_popup = new ContextMenuStrip();
            m_popup.Items.AddRange(menu.m_items.ToArray());
            m_popup.ItemClicked += OnItemClicked;
            foreach (ToolStripItem item in menu.m_items)
            {
                ToolStripMenuItem sub = item as ToolStripMenuItem;
                if (sub != null)
                    sub.DropDownItemClicked += OnItemClicked;
            }
            m_popup.Show(Control.MousePosition);
        }

        private void OnItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            MenuItem item = e.ClickedItem.Tag as MenuItem;
            if (item == null || !e.ClickedItem.Enabled || ((ToolStripMenuItem)e.ClickedItem).HasDropDownItems)
                return;
            m_popup.Close();
            CommandEvent evt = new CommandEvent(Event.EvtIdMenu);
            evt.m_id = item.Id;
            EventListener l;
            lock (m_menuListeners)
            {
                m_menuListeners.TryGetValue(item.Id, out l);
            }
            if (l != null)
                l(this, evt);
            else if (App.TheApp != null)
                App.TheApp.ProcessMenu(evt);
        }

        /// <summary>Sets the icon and its tooltip (cut to the 63 characters the tray takes) and shows it.</summary>
        public bool SetIcon(Icon icon, string tooltip)
        {
            if (icon == null || icon.IsNull())
                return false;
            string tip = tooltip ?? "";
            if (tip.Length > MaxTipLength)
                tip = tip.Substring(0, MaxTipLength);
            RunOnUIThread(delegate
            {
                m_notify.Icon = icon.NativeIcon;
                m_notify.Text = tip;
                m_notify.Visible = true;
            });
            return true;
        }

        public virtual Menu CreatePopupMenu()
        {
            return null;
        }

        public void EvtTaskBarLeftDClick(EventListener listener)
        {
            AddEventListener(Event.EvtIdTaskBarLeftDClick, listener);
        }

        public void EvtMenu(int id, EventListener listener)
        {
            lock (m_menuListeners)
            {
                EventListener l;
                m_menuListeners.TryGetValue(id, out l);
                m_menuListeners[id] = l + listener;
            }
        }

        /// <summary>Removes the icon from the tray.</summary>
        protected virtual void CallDTor()
        {
            RunOnUIThread(delegate
            {
                m_notify.Visible = false;
                m_notify.Dispose();
                if (m_popup != null)
                    m_popup.Dispose();
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CallDTor();
        }
    }
}
