// Stands in for the wxWidgets .NET binding (namespace WX): the window base and the box sizer. A WX
// window holds a WinForms control (composition), so the WX names don't clash with the WinForms ones.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace WX
{
    public class Window : EvtHandler
    {
        public static Point WxDefaultPosition = new Point(-1, -1);
        public static Size WxDefaultSize = new Size(-1, -1);

        internal Control m_ctrl;
        internal string m_name = "";
        internal int m_id = -1;
        internal Sizer m_containingSizer;
        /// <summary>The size the window asks of its sizer; empty means "its preferred size".</summary>
        internal Size m_minSize = Size.Empty;
        internal bool m_bShown = true;
        private Window m_parent;
        private Sizer m_sizer;
        private readonly ChildList m_children;
        private bool m_bInitDone;
        private int m_nLastShown = -1;
        private EventListener m_click;
        private EventListener m_closing;
        private System.Windows.Forms.ToolTip m_tip;

        internal Window()
        {
            m_children = new ChildList(this);
        }

        /// <summary>Takes the control and puts it into the parent (null for a top-level window).</summary>
        internal void Attach(Control ctrl, Window parent)
        {
            m_ctrl = ctrl;
            m_ctrl.Click += delegate { OnControlClick(); };
            m_ctrl.MouseDown += delegate (object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                    ProcessEvent(new Event(Event.EvtIdLeftDown));
            };
            m_ctrl.MouseEnter += delegate { OnMouseEntered(this, new Event(Event.EvtIdEnterWindow)); };
            // A window also hears of being shown or hidden with its parent.
            m_ctrl.VisibleChanged += delegate { ReportShown(m_ctrl.Visible); };
            m_ctrl.Resize += delegate
            {
                if (m_sizer != null)
                    m_sizer.Layout();
                ProcessEvent(new SizeEvent(m_ctrl.Size));
            };
            if (parent != null)
                parent.AddChild(this);
        }

        internal void AddChild(Window child)
        {
            child.m_parent = this;
            m_children.Items.Add(child);
            AddChildControl(child.m_ctrl);
        }

        internal virtual void AddChildControl(Control ctrl)
        {
            m_ctrl.Controls.Add(ctrl);
        }

        internal void RemoveChild(Window child)
        {
            m_children.Items.Remove(child);
            if (child.m_ctrl.Parent != null)
                child.m_ctrl.Parent.Controls.Remove(child.m_ctrl);
            child.m_parent = null;
        }

        /// <summary>Runs the Click listeners; false when there are none or one skipped the event.</summary>
        internal virtual bool OnControlClick()
        {
            return RaiseClick(new CommandEvent(Event.EvtIdButton));
        }

        internal bool RaiseClick(CommandEvent evt)
        {
            evt.m_id = m_id;
            EventListener click = m_click;
            if (click == null)
                return false;
            click(this, evt);
            return !evt.Skipped;
        }

        internal Form TopForm
        {
            get { return m_ctrl == null ? null : m_ctrl.FindForm(); }
        }

        internal System.Windows.Forms.ToolTip TipProvider
        {
            get
            {
                Window top = this;
                while (top.m_parent != null)
                    top = top.m_parent;
                if (top.m_tip == null)
                    top.m_tip = new System.Windows.Forms.ToolTip();
                return top.m_tip;
            }
        }

        /// <summary>Runs the init-dialog listeners of this window and its children, once, before the first show.</summary>
        internal void InitDialogOnce()
        {
            if (m_bInitDone)
                return;
            m_bInitDone = true;
            ProcessEvent(new Event(Event.EvtIdInitDialog));
            foreach (Window child in new List<Window>(m_children))
                child.InitDialogOnce();
        }

        /// <summary>A close event that reaches the window (posted too) closes it unless a listener vetoes.</summary>
        internal override bool ProcessEvent(Event evt)
        {
            CloseEvent close = evt as CloseEvent;
            if (close == null || evt.EventType != Event.EvtIdClose)
                return base.ProcessEvent(evt);
            if (QueryClose(close))
                DefaultClose();
            return true;
        }

        /// <summary>The close event: the listeners may veto by not calling Skip.</summary>
        internal bool QueryClose()
        {
            return QueryClose(new CloseEvent());
        }

        private bool QueryClose(CloseEvent evt)
        {
            bool bHandled = base.ProcessEvent(evt);
            if (m_closing != null)
            {
                bHandled = true;
                m_closing(this, evt);
            }
            return !bHandled || evt.Skipped;
        }

        internal virtual void DefaultClose() { }

        internal virtual void SetLabel(string label)
        {
            m_ctrl.Text = label;
        }

        internal Size BestSize
        {
            get
            {
                if (!m_minSize.IsEmpty)
                    return m_minSize;
                if (m_sizer != null)
                {
                    Size min = m_sizer.CalcMin();
                    return new Size(min.Width + m_ctrl.Width - m_ctrl.ClientSize.Width, min.Height + m_ctrl.Height - m_ctrl.ClientSize.Height);
                }
                int nWrap = m_ctrl.MaximumSize.Width;
                return m_ctrl.GetPreferredSize(nWrap > 0 ? new Size(nWrap, 0) : Size.Empty);
            }
        }

        #region Members called by the code

        public EvtHandler EventHandler
        {
            get { return this; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public Window Parent
        {
            get { return m_parent; }
        }

        public IList<Window> Children
        {
            get { return m_children; }
        }

        public bool Show()
        {
            return Show(true);
        }

        /// <summary>Runs on the window's UI thread (waiting for it) when called from another thread.</summary>
        internal void OnUi(MethodInvoker action)
        {
            if (m_ctrl.IsHandleCreated && m_ctrl.InvokeRequired)
                m_ctrl.Invoke(action);
            else
                action();
        }

        /// <summary>True when the visibility changed.</summary>
        public virtual bool Show(bool show)
        {
            bool bChanged = false;
            OnUi(delegate { bChanged = ShowNow(show); });
            return bChanged;
        }

        private bool ShowNow(bool show)
        {
            if (show && m_parent == null)
                InitDialogOnce();
            bool bChanged = m_bShown != show || m_ctrl.Visible != show;
            m_bShown = show;
            m_ctrl.Visible = show;
            if (bChanged)
                ReportShown(show);
            return bChanged;
        }

        /// <summary>Sends the show event once per change of what the user sees.</summary>
        private void ReportShown(bool show)
        {
            if (m_nLastShown == (show ? 1 : 0))
                return;
            m_nLastShown = show ? 1 : 0;
            ProcessEvent(new ShowEvent(show));
        }

        public bool Hide()
        {
            return Show(false);
        }

        public bool IsShown
        {
            get { return m_bShown && m_ctrl.Visible; }
        }

        public bool Visible
        {
            get { return m_bShown; }
            set { Show(value); }
        }

        /// <summary>Sends the close event; the window closes unless a listener vetoes.</summary>
        public bool Close()
        {
            bool bClosed = false;
            OnUi(delegate
            {
                bClosed = QueryClose();
                if (bClosed)
                    DefaultClose();
            });
            return bClosed;
        }

        public bool Enabled
        {
            get { return m_ctrl.Enabled; }
            set { OnUi(delegate { m_ctrl.Enabled = value; }); }
        }

        public void Disable()
        {
            m_ctrl.Enabled = false;
        }

        /// <summary>The native handle of the window (its control's).</summary>
        public IntPtr GetHandle()
        {
            return m_ctrl.Handle;
        }

        public void SetFocus()
        {
            m_ctrl.Focus();
        }

        public void Raise()
        {
            Form form = TopForm;
            if (form != null)
            {
                form.BringToFront();
                form.Activate();
            }
        }

        public void CenterOnParent()
        {
            Window owner = m_parent;
            if (owner == null || owner.m_ctrl == null || !owner.m_ctrl.Visible)
            {
                CenterOnScreen();
                return;
            }
            Rectangle r = owner.m_ctrl.RectangleToScreen(owner.m_ctrl.ClientRectangle);
            m_ctrl.Location = new Point(r.X + (r.Width - m_ctrl.Width) / 2, r.Y + (r.Height - m_ctrl.Height) / 2);
        }

        public void CenterOnScreen()
        {
            Rectangle r = Screen.FromControl(m_ctrl).WorkingArea;
            m_ctrl.Location = new Point(r.X + (r.Width - m_ctrl.Width) / 2, r.Y + (r.Height - m_ctrl.Height) / 2);
        }

        public void CentreOnScreen()
        {
            CenterOnScreen();
        }

        /// <summary>The default position (-1, -1) leaves the window where the system puts it.</summary>
        public Point Position
        {
            set
            {
                if (value != WxDefaultPosition)
                    m_ctrl.Location = value;
            }
        }

        public Size Size
        {
            get { return m_ctrl.Size; }
            set
            {
                m_ctrl.Size = new Size(value.Width < 0 ? m_ctrl.Width : value.Width, value.Height < 0 ? m_ctrl.Height : value.Height);
            }
        }

        public int Width
        {
            get { return m_ctrl.Width; }
            set { m_ctrl.Width = value; }
        }

        public int Height
        {
            get { return m_ctrl.Height; }
            set { m_ctrl.Height = value; }
        }

        public void Move(int x, int y)
        {
            m_ctrl.Location = new Point(x, y);
        }

        public Colour BackgroundColour
        {
            get { return new Colour(m_ctrl.BackColor); }
        }

        public Colour ForegroundColour
        {
            get { return new Colour(m_ctrl.ForeColor); }
            set { m_ctrl.ForeColor = value.Color; }
        }

        public Colour BackColor
        {
            set { m_ctrl.BackColor = value.Color; }
        }

        public string Label
        {
            set { OnUi(delegate { SetLabel(value); }); }
        }

        public ToolTip ToolTip
        {
            set { TipProvider.SetToolTip(m_ctrl, value == null ? null : value.Tip); }
        }

        public string ToolTipText
        {
            set { TipProvider.SetToolTip(m_ctrl, value); }
        }

        public Sizer ContainingSizer
        {
            get { return m_containingSizer; }
        }

        public Sizer Sizer
        {
            get { return m_sizer; }
            set { SetSizer(value); }
        }

        public void SetSizer(Sizer sizer)
        {
            if (m_sizer != null)
                m_sizer.m_owner = null;
            m_sizer = sizer;
            if (sizer != null)
            {
                sizer.m_owner = this;
                sizer.Layout();
            }
        }

        public void Layout()
        {
            if (m_sizer != null)
                OnUi(m_sizer.Layout);
        }

        /// <summary>Sizes the window to what its sizer needs.</summary>
        public void Fit()
        {
            if (m_sizer == null)
                return;
            Size min = m_sizer.CalcMin();
            m_ctrl.ClientSize = min;
            m_sizer.Layout();
        }

        public void Refresh()
        {
            m_ctrl.Refresh();
        }

        public void Update()
        {
            m_ctrl.Update();
        }

        public bool Reparent(Window newParent)
        {
            if (newParent == null || newParent == m_parent)
                return false;
            if (m_parent != null)
                m_parent.RemoveChild(this);
            newParent.AddChild(this);
            return true;
        }

        /// <summary>True when the underlying control is gone.</summary>
        public bool IsNull()
        {
            return m_ctrl == null || m_ctrl.IsDisposed;
        }

        public event EventListener Click
        {
            add { m_click += value; }
            remove { m_click -= value; }
        }

        public event EventListener Closing
        {
            add { m_closing += value; }
            remove { m_closing -= value; }
        }

        public void EvtInitDialog(EventListener listener)
        {
            AddEventListener(Event.EvtIdInitDialog, listener);
        }

        public void EvtClose(EventListener listener)
        {
            AddEventListener(Event.EvtIdClose, listener);
        }

        public void EvtSize(EventListener listener)
        {
            AddEventListener(Event.EvtIdSize, listener);
        }

        public void EvtLeftDown(EventListener listener)
        {
            AddEventListener(Event.EvtIdLeftDown, listener);
        }

        /// <summary>Check box clicks of this window (id -1) or of the child with that id.</summary>
        public void EvtCheckBox(int id, EventListener listener)
        {
            AddEventListener(Event.EvtIdCheckBox, delegate (object s, Event e)
            {
                if (id == -1 || id == e.m_id)
                    listener(s, e);
            });
        }

        protected virtual void OnMouseEntered(object sender, Event e) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_ctrl != null)
                m_ctrl.Dispose();
        }

        #endregion

        /// <summary>The live list of child windows; Clear destroys them.</summary>
        private class ChildList : Collection<Window>
        {
            private readonly Window m_owner;

            public ChildList(Window owner)
            {
                m_owner = owner;
            }

            internal new IList<Window> Items
            {
                get { return base.Items; }
            }

            protected override void ClearItems()
            {
                foreach (Window child in new List<Window>(this))
                {
                    if (child.m_containingSizer != null)
                        child.m_containingSizer.Detach(child);
                    m_owner.RemoveChild(child);
                    child.m_ctrl.Dispose();
                }
            }

            protected override void RemoveItem(int index)
            {
                m_owner.RemoveChild(this[index]);
            }

            protected override void InsertItem(int index, Window item)
            {
                item.Reparent(m_owner);
            }
        }
    }

    /// <summary>
    /// Lays its items out in one column: an item gets its best height, plus a share of the spare
    /// height by proportion; Expand gives it the full width, Align_Center_Horizontal centres it.
    /// </summary>
    public class Sizer : WxObject
    {
        internal const int Left = 0x10, Right = 0x20, TopSide = 0x40, Bottom = 0x80;

        internal class Item
        {
            public Window Window;
            public Sizer Sizer;
            public Size Spacer;
            public int Proportion;
            public int Flags;
            public int Border;
            public Size MinSize = Size.Empty;
            public bool Shown = true;

            public Size Min
            {
                get
                {
                    Size s = Window != null ? Window.BestSize : Sizer != null ? Sizer.CalcMin() : Spacer;
                    if (!MinSize.IsEmpty)
                        s = new Size(Math.Max(s.Width, MinSize.Width), Math.Max(s.Height, MinSize.Height));
                    return s;
                }
            }

            public bool Visible
            {
                get { return Shown && (Window == null || Window.m_bShown); }
            }

            public int B(int side)
            {
                return (Flags & side) != 0 ? Border : 0;
            }
        }

        internal readonly List<Item> m_items = new List<Item>();
        internal Window m_owner;
        internal Sizer m_parentSizer;
        private Size m_minSize = Size.Empty;
        private Rectangle m_rect;

        internal Sizer() { }

        internal void AddItem(Item item)
        {
            m_items.Add(item);
            if (item.Window != null)
                item.Window.m_containingSizer = this;
            if (item.Sizer != null)
                item.Sizer.m_parentSizer = this;
        }

        internal void Detach(Window w)
        {
            m_items.RemoveAll(i => i.Window == w);
            w.m_containingSizer = null;
        }

        public void Add(Window window)
        {
            Add(window, 0, 0, 0);
        }

        public void Add(Window window, int proportion, SizerFlags flag)
        {
            Add(window, proportion, flag, 0);
        }

        public void Add(Window window, int proportion, SizerFlags flag, int border)
        {
            AddItem(new Item { Window = window, Proportion = proportion, Flags = (int)flag, Border = border });
            Layout();
        }

        public void Add(Sizer sizer, int proportion, SizerFlags flag, int border)
        {
            AddItem(new Item { Sizer = sizer, Proportion = proportion, Flags = (int)flag, Border = border });
            Layout();
        }

        /// <summary>Drops the items; with deleteWindows the windows are destroyed too.</summary>
        public void Clear(bool deleteWindows)
        {
            foreach (Item i in m_items)
            {
                if (i.Window != null)
                {
                    i.Window.m_containingSizer = null;
                    if (deleteWindows)
                        i.Window.Dispose();
                }
            }
            m_items.Clear();
        }

        public void SetMinSize(Size size)
        {
            m_minSize = size;
        }

        /// <summary>Sizes the window to the sizer's needs and returns that size.</summary>
        public Size Fit(Window window)
        {
            window.m_ctrl.ClientSize = CalcMin();
            Layout();
            return window.m_ctrl.Size;
        }

        public void Hide(Window window)
        {
            Show(window, false);
        }

        public void Show(Window window, bool show)
        {
            foreach (Item i in m_items)
            {
                if (i.Window == window)
                {
                    i.Shown = show;
                    window.Show(show);
                }
            }
            Layout();
        }

        public void Layout()
        {
            if (m_owner != null && m_owner.m_ctrl != null)
                SetDimension(m_owner.m_ctrl.DisplayRectangle);
            else if (m_parentSizer != null)
                SetDimension(m_rect);
        }

        internal Size CalcMin()
        {
            int w = 0, h = 0;
            foreach (Item i in m_items)
            {
                if (!i.Visible)
                    continue;
                Size s = i.Min;
                w = Math.Max(w, s.Width + i.B(Left) + i.B(Right));
                h += s.Height + i.B(TopSide) + i.B(Bottom);
            }
            return new Size(Math.Max(w, m_minSize.Width), Math.Max(h, m_minSize.Height));
        }

        internal void SetDimension(Rectangle r)
        {
            m_rect = r;
            int nFixed = 0, nProportions = 0;
            foreach (Item i in m_items)
            {
                if (!i.Visible)
                    continue;
                nFixed += i.Min.Height + i.B(TopSide) + i.B(Bottom);
                nProportions += i.Proportion;
            }
            int nSpare = Math.Max(0, r.Height - nFixed);
            int y = r.Y;
            foreach (Item i in m_items)
            {
                if (!i.Visible)
                    continue;
                Size min = i.Min;
                int h = min.Height + (nProportions > 0 ? nSpare * i.Proportion / nProportions : 0);
                int room = r.Width - i.B(Left) - i.B(Right);
                int w = (i.Flags & (int)SizerFlags.Expand) != 0 ? room : Math.Min(min.Width, room);
                int x = r.X + i.B(Left);
                if ((i.Flags & (int)SizerFlags.Expand) == 0 && (i.Flags & (int)SizerFlags.Align_Center_Horizontal) != 0)
                    x += (room - w) / 2;
                y += i.B(TopSide);
                Rectangle cell = new Rectangle(x, y, Math.Max(0, w), Math.Max(0, h));
                if (i.Window != null)
                    i.Window.m_ctrl.Bounds = cell;
                else if (i.Sizer != null)
                    i.Sizer.SetDimension(cell);
                y += h + i.B(Bottom);
            }
        }
    }

    public class BoxSizer : Sizer
    {
        private readonly Orientations m_orient;

        public BoxSizer(Orientations orient)
        {
            m_orient = orient;
        }
    }
}
