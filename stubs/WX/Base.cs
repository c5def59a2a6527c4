// Stands in for the wxWidgets .NET binding (namespace WX): the object root, event handlers, events,
// client data and the enums, built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace WX
{
    /// <summary>Handler of every WX event.</summary>
    public delegate void EventListener(object sender, Event e);

    /// <summary>Called with false on suspend and true on resume.</summary>
    public delegate void Virtual_OnSleepTriggered(bool isWakeup);

    /// <summary>
    /// Root of the WX objects. Named apart from System.Object, which the code writes unqualified
    /// next to "using WX;".
    /// </summary>
    public class WxObject : IDisposable
    {
        protected WxObject() { }

        protected WxObject(IntPtr wxObject) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    /// <summary>Holds any object as client data of an event or control.</summary>
    public class SystemObjectClientData : WxObject
    {
        private object m_data;

        public SystemObjectClientData(object data)
        {
            m_data = data;
        }

        public object Data
        {
            get { return m_data; }
        }

        protected override void Dispose(bool disposing)
        {
            m_data = null;
        }
    }

    public class wxString
    {
        private readonly string m_value;

        private wxString(string value)
        {
            m_value = value ?? "";
        }

        public static wxString SafeNew(string value)
        {
            return new wxString(value);
        }

        public override string ToString()
        {
            return m_value;
        }
    }

    /// <summary>
    /// Keeps the listeners per event id and runs them. Events posted with AddPendingEvent, from
    /// any thread, run on the thread that created this handler, through its message loop.
    /// </summary>
    public class EvtHandler : WxObject
    {
        private readonly Dictionary<int, List<EventListener>> m_listeners = new Dictionary<int, List<EventListener>>();
        private readonly Control m_marshal;

        [ThreadStatic]
        private static Control ts_marshal;

        public EvtHandler()
        {
            m_marshal = ThreadMarshal();
        }

        internal static Control ThreadMarshal()
        {
            if (ts_marshal == null)
            {
                ts_marshal = new Control();
                ts_marshal.CreateControl();
                IntPtr handle = ts_marshal.Handle;
            }
            return ts_marshal;
        }

        public void AddEventListener(int eventType, EventListener listener)
        {
            lock (m_listeners)
            {
                List<EventListener> list;
                if (!m_listeners.TryGetValue(eventType, out list))
                {
                    list = new List<EventListener>();
                    m_listeners.Add(eventType, list);
                }
                list.Add(listener);
            }
        }

        /// <summary>The owner only says which object the binding belongs to; the handler runs with this as sender.</summary>
        public void AddEventListener(int eventType, EventListener listener, EvtHandler owner)
        {
            AddEventListener(eventType, listener);
        }

        /// <summary>Queues the event; it reaches the listeners on the handler's UI thread.</summary>
        public void AddPendingEvent(Event evt)
        {
            try
            {
                m_marshal.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        ProcessEvent(evt);
                    }
                    catch (Exception) when (App.HandleLoopException())
                    {
                    }
                });
            }
            catch (InvalidOperationException)
            {
                // The UI thread's window is gone: nothing is left to receive the event.
            }
        }

        /// <summary>Runs the listeners of the event's id; true when there was at least one.</summary>
        internal virtual bool ProcessEvent(Event evt)
        {
            EventListener[] listeners;
            lock (m_listeners)
            {
                List<EventListener> list;
                if (!m_listeners.TryGetValue(evt.EventType, out list) || list.Count == 0)
                    return false;
                listeners = list.ToArray();
            }
            foreach (EventListener l in listeners)
            {
                l(this, evt);
            }
            return true;
        }

        internal void RunOnUIThread(MethodInvoker action)
        {
            if (m_marshal.InvokeRequired)
                m_marshal.BeginInvoke(action);
            else
                action();
        }
    }

    #region Events

    public class Event : WxObject
    {
        private static int s_nextType = 10000;

        public static readonly int EvtIdShow = AddEventType(typeof(ShowEvent));
        public static readonly int EvtIdEndSession = AddEventType(typeof(CloseEvent));
        public static readonly int EvtIdQueryEndSession = AddEventType(typeof(CloseEvent));
        internal static readonly int EvtIdClose = AddEventType(typeof(CloseEvent));
        internal static readonly int EvtIdInitDialog = AddEventType(typeof(Event));
        internal static readonly int EvtIdSize = AddEventType(typeof(SizeEvent));
        internal static readonly int EvtIdLeftDown = AddEventType(typeof(Event));
        internal static readonly int EvtIdEnterWindow = AddEventType(typeof(Event));
        internal static readonly int EvtIdButton = AddEventType(typeof(CommandEvent));
        internal static readonly int EvtIdCheckBox = AddEventType(typeof(CommandEvent));
        internal static readonly int EvtIdRadioButton = AddEventType(typeof(CommandEvent));
        internal static readonly int EvtIdHtmlLinkClicked = AddEventType(typeof(CommandEvent));
        internal static readonly int EvtIdMenu = AddEventType(typeof(CommandEvent));
        internal static readonly int EvtIdTaskBarLeftDClick = AddEventType(typeof(Event));

        private int m_type;
        private bool m_bSkipped;
        internal int m_id = -1;

        internal Event(int eventType)
        {
            m_type = eventType;
        }

        protected Event(IntPtr wxObject) : base(wxObject) { }

        /// <summary>A new id, unique within the process, for a custom event class.</summary>
        public static int AddEventType(Type type)
        {
            return Interlocked.Increment(ref s_nextType);
        }

        internal int EventType
        {
            get { return m_type; }
        }

        internal bool Skipped
        {
            get { return m_bSkipped; }
        }

        /// <summary>Lets the default handling go ahead (a close then really closes).</summary>
        public void Skip()
        {
            m_bSkipped = true;
        }
    }

    public class CommandEvent : Event
    {
        private object m_clientObject;

        public CommandEvent(int eventType) : base(eventType) { }

        public CommandEvent(IntPtr wxObject) : base(wxObject) { }

        public object ClientObject
        {
            get { return m_clientObject; }
            set { m_clientObject = value; }
        }
    }

    public class CloseEvent : Event
    {
        private readonly bool m_bLoggingOff;

        public CloseEvent() : base(EvtIdClose) { }

        internal CloseEvent(int eventType, bool loggingOff) : base(eventType)
        {
            m_bLoggingOff = loggingOff;
        }

        public bool LoggingOff
        {
            get { return m_bLoggingOff; }
        }
    }

    public class KeyEvent : Event
    {
        private readonly int m_keyCode;

        internal KeyEvent(int eventType, int keyCode) : base(eventType)
        {
            m_keyCode = keyCode;
        }

        public int KeyCode
        {
            get { return m_keyCode; }
        }
    }

    public class SizeEvent : Event
    {
        private readonly System.Drawing.Size m_size;

        internal SizeEvent(System.Drawing.Size size) : base(EvtIdSize)
        {
            m_size = size;
        }

        public System.Drawing.Size Size
        {
            get { return m_size; }
        }
    }

    public class ShowEvent : Event
    {
        private readonly bool m_bShow;

        internal ShowEvent(bool show) : base(EvtIdShow)
        {
            m_bShow = show;
        }

        public bool Show
        {
            get { return m_bShow; }
        }
    }

    public class ActivateEvent : Event
    {
        internal ActivateEvent(int eventType) : base(eventType) { }
    }

    #endregion

    #region Enums

    [Flags]
    public enum WindowStyles
    {
        wxSTAY_ON_TOP = 0x8000,
        DefaultDialog = 0x20000000 | 0x0800 | 0x1000,
        Gauge_ProgressBar = 0x0010,
        OK = 0x0004,
        Ok = OK,
        wxOK = OK,
        DIALOG_OK = OK,
        wxYES = 0x0002,
        wxNO = 0x0008,
        YesNo = wxYES | wxNO,
        NoDefault = 0x0080,
        ICON_EXCLAMATION = 0x0100,
        wxICON_EXCLAMATION = ICON_EXCLAMATION,
        IconWarning = ICON_EXCLAMATION,
        ICON_INFORMATION = 0x0800 << 8,
    }

    public enum ShowModalResults
    {
        OK = 5100,
        Ok = OK,
        wxOK = OK,
        /// <summary>The error form ends with OK when the user picks "select data", which opens the dashboard.</summary>
        ID_OPENDASH = OK,
        Cancel = 5101,
        wxCANCEL = Cancel,
        Id_Cancel = Cancel,
        Yes = 5103,
        No = 5104,
        wxNO = No,
    }

    public enum Orientations
    {
        wxVERTICAL = 8,
        VERTICAL = wxVERTICAL,
        Vertical = wxVERTICAL,
        Orientation_Vertical = wxVERTICAL,
    }

    [Flags]
    public enum SizerFlags
    {
        Top = 0x0040,
        Border_All = 0x00F0,
        Expand = 0x2000,
        SizerFlag_Expand = Expand,
        wxEXPAND = Expand,
        Align_Center_Horizontal = 0x0100,
        Align_Center_Vertical = 0x0800,
        Centre = Align_Center_Horizontal | Align_Center_Vertical,
        Align_Center = Centre,
    }

    [Flags]
    public enum FIXEDTO
    {
        wxEXPAND = SizerFlags.Expand,
        wxGROW = SizerFlags.Expand,
    }

    public enum AnimationType
    {
        Gif = 1,
    }

    public enum StockCursor
    {
        CursorHand = 6,
    }

    public enum ListNextItem
    {
        All = 1,
    }

    public enum ListItemState
    {
        Selected = 4,
    }

    #endregion
}
