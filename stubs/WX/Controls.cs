// Stands in for the wxWidgets .NET binding (namespace WX): the controls, each holding its WinForms
// counterpart.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WX
{
    /// <summary>A panel; Buttonize turns it, with its labels, into one clickable button.</summary>
    public class Panel : Window
    {
        private bool m_bButtonized;
        private bool m_bSuspended;
        private bool m_bHoverTheme;
        private Color m_normalBack;

        public Panel()
        {
            Attach(new System.Windows.Forms.Panel(), null);
        }

        public Panel(Window parent)
        {
            Attach(new System.Windows.Forms.Panel(), parent);
        }

        internal override bool OnControlClick()
        {
            if (m_bButtonized && m_bSuspended)
                return false;
            return base.OnControlClick();
        }

        /// <summary>
        /// Makes the panel act as a button: hand cursor, clicks on its children count as clicks
        /// on the panel, a lighter background under the mouse (unless suspendTheme), a fixed size
        /// (fixShrink), and ids for the children from startIDWith on.
        /// </summary>
        public void Buttonize(bool fixShrink, bool suspendTheme, int startIDWith)
        {
            if (m_bButtonized)
                return;
            m_bButtonized = true;
            m_bHoverTheme = !suspendTheme;
            m_ctrl.Cursor = Cursors.Hand;
            if (fixShrink)
                m_ctrl.MinimumSize = m_ctrl.Size;
            int id = startIDWith;
            foreach (Window child in Children)
            {
                child.m_id = id++;
                child.m_ctrl.Cursor = Cursors.Hand;
                child.m_ctrl.Click += delegate { if (!m_bSuspended) OnControlClick(); };
                child.m_ctrl.MouseEnter += delegate { Hover(true); };
                child.m_ctrl.MouseLeave += delegate { Hover(m_ctrl.ClientRectangle.Contains(m_ctrl.PointToClient(Control.MousePosition))); };
            }
            m_ctrl.MouseEnter += delegate { Hover(true); };
            m_ctrl.MouseLeave += delegate { Hover(m_ctrl.ClientRectangle.Contains(m_ctrl.PointToClient(Control.MousePosition))); };
        }

        private void Hover(bool over)
        {
            if (!m_bHoverTheme || m_bSuspended)
                return;
            if (over)
            {
                if (m_normalBack.IsEmpty)
                    m_normalBack = m_ctrl.BackColor;
                m_ctrl.BackColor = ControlPaint.Light(m_normalBack);
            }
            else if (!m_normalBack.IsEmpty)
            {
                m_ctrl.BackColor = m_normalBack;
                m_normalBack = Color.Empty;
            }
        }

        /// <summary>Stops the button reacting to clicks; dim also greys it.</summary>
        public void SuspendButtonize(bool dim = true)
        {
            Hover(false);
            m_bSuspended = true;
            if (dim)
                m_ctrl.Enabled = false;
        }

        public void ResumeButtonize()
        {
            m_bSuspended = false;
            m_ctrl.Enabled = true;
        }

        /// <summary>On a buttonized panel the label is the caption of its first text.</summary>
        internal override void SetLabel(string label)
        {
            foreach (Window child in Children)
            {
                if (child is StaticText)
                {
                    child.SetLabel(label);
                    return;
                }
            }
            base.SetLabel(label);
        }
    }

    public class StaticText : Window
    {
        public StaticText(Window parent, int id, string label)
        {
            Attach(new Label { AutoSize = true, Text = label ?? "", BackColor = Color.Transparent }, parent);
            m_id = id;
        }

        public StaticText(Window parent, string label) : this(parent, -1, label) { }

        public string Text
        {
            set { OnUi(delegate { m_ctrl.Text = value ?? ""; }); }
        }

        /// <summary>Breaks the text into lines no wider than width.</summary>
        public void Wrap(int width)
        {
            m_ctrl.MaximumSize = new Size(width < 0 ? 0 : width, 0);
        }
    }

    public class StaticBitmap : Window
    {
        private bool m_bHoverFix;

        public StaticBitmap(Window parent, Bitmap bitmap)
        {
            Attach(new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, BackColor = Color.Transparent, Size = Size.Empty }, parent);
            Bitmap = bitmap;
        }

        public Bitmap Bitmap
        {
            set { OnUi(delegate { ((PictureBox)m_ctrl).Image = value == null ? null : value.NativeImage; }); }
        }

        public void Buttonize(Colour hover)
        {
            Buttonize(hover, false);
        }

        /// <summary>Hand cursor and the hover colour behind the image while the mouse is over it; fixSize keeps its size.</summary>
        public void Buttonize(Colour hover, bool fixSize)
        {
            if (m_bHoverFix)
                return;
            m_bHoverFix = true;
            Color normal = m_ctrl.BackColor;
            m_ctrl.Cursor = Cursors.Hand;
            if (fixSize)
                m_ctrl.MinimumSize = m_ctrl.Size;
            m_ctrl.MouseEnter += delegate { if (hover != null) m_ctrl.BackColor = hover.Color; };
            m_ctrl.MouseLeave += delegate { m_ctrl.BackColor = normal; };
        }
    }

    /// <summary>A push button; one with a stock id (OK, Cancel ...) ends its modal dialog with that id.</summary>
    public class Button : Window
    {
        public Button(Window parent, int id, string label)
        {
            Attach(new System.Windows.Forms.Button { Text = label ?? "", AutoSize = true, UseVisualStyleBackColor = false }, parent);
            m_id = id;
        }

        public Button(Window parent, string label) : this(parent, -1, label) { }

        internal override bool OnControlClick()
        {
            bool bHandled = base.OnControlClick();
            if (!bHandled && Enum.IsDefined(typeof(ShowModalResults), m_id) && m_id != 0)
            {
                Dialog dlg = TopWindow as Dialog;
                if (dlg != null)
                    dlg.EndModal((ShowModalResults)m_id);
            }
            return bHandled;
        }

        internal Window TopWindow
        {
            get
            {
                Window w = this;
                while (w.Parent != null)
                    w = w.Parent;
                return w;
            }
        }

        public void SetDefault()
        {
            Form form = TopForm;
            if (form != null)
                form.AcceptButton = (IButtonControl)m_ctrl;
        }
    }

    public class CheckBox : Window
    {
        private EventListener m_clicked;

        public CheckBox()
        {
            Attach(new System.Windows.Forms.CheckBox { AutoSize = true }, null);
        }

        public CheckBox(IntPtr wxObject) : this() { }

        internal CheckBox(Window parent)
        {
            Attach(new System.Windows.Forms.CheckBox { AutoSize = true }, parent);
        }

        internal override bool OnControlClick()
        {
            CommandEvent evt = new CommandEvent(Event.EvtIdCheckBox);
            evt.m_id = m_id;
            if (m_clicked != null)
                m_clicked(this, evt);
            ProcessEvent(evt);
            if (Parent != null)
                Parent.ProcessEvent(evt);
            return base.OnControlClick();
        }

        public bool Checked
        {
            get { return ((System.Windows.Forms.CheckBox)m_ctrl).Checked; }
        }

        public bool Value
        {
            get { return ((System.Windows.Forms.CheckBox)m_ctrl).Checked; }
            set { ((System.Windows.Forms.CheckBox)m_ctrl).Checked = value; }
        }

        public event EventListener Clicked
        {
            add { m_clicked += value; }
            remove { m_clicked -= value; }
        }
    }

    public class RadioButton : Window
    {
        private EventListener m_select;

        internal RadioButton(Window parent)
        {
            Attach(new System.Windows.Forms.RadioButton { AutoSize = true }, parent);
        }

        internal override bool OnControlClick()
        {
            CommandEvent evt = new CommandEvent(Event.EvtIdRadioButton);
            evt.m_id = m_id;
            if (m_select != null)
                m_select(this, evt);
            return base.OnControlClick();
        }

        public bool Value
        {
            get { return ((System.Windows.Forms.RadioButton)m_ctrl).Checked; }
            set { ((System.Windows.Forms.RadioButton)m_ctrl).Checked = value; }
        }

        public event EventListener Select
        {
            add { m_select += value; }
            remove { m_select -= value; }
        }
    }

    public class HyperlinkCtrl : Window
    {
        private Colour m_hover;

        internal HyperlinkCtrl(Window parent)
        {
            LinkLabel link = new LinkLabel { AutoSize = true, BackColor = Color.Transparent };
            Attach(link, parent);
            link.LinkClicked += delegate { link.LinkVisited = true; };
            link.MouseEnter += delegate { if (m_hover != null) link.LinkColor = m_hover.Color; };
            link.MouseLeave += delegate { link.LinkColor = m_normal; };
        }

        private Color m_normal = Color.Blue;

        private LinkLabel Link
        {
            get { return (LinkLabel)m_ctrl; }
        }

        public Colour HoverColor
        {
            get { return m_hover ?? new Colour(Link.ActiveLinkColor); }
        }

        public Colour HoverColour
        {
            set { m_hover = value; Link.ActiveLinkColor = value.Color; }
        }

        public Colour NormalColour
        {
            get { return new Colour(m_normal); }
            set { m_normal = value.Color; Link.LinkColor = value.Color; }
        }

        public Colour VisitedColour
        {
            get { return new Colour(Link.VisitedLinkColor); }
            set { Link.VisitedLinkColor = value.Color; }
        }
    }

    public class TextCtrl : Window
    {
        internal TextCtrl(Window parent)
        {
            Attach(new TextBox(), parent);
        }

        public string Value
        {
            get { return m_ctrl.Text; }
            set { OnUi(delegate { m_ctrl.Text = value ?? ""; }); }
        }

        /// <summary>Selects from "from" up to, not including, "to".</summary>
        public void SetSelection(int from, int to)
        {
            TextBox box = (TextBox)m_ctrl;
            if (from == -1 && to == -1)
                box.SelectAll();
            else
                box.Select(from, Math.Max(0, to - from));
        }

        public bool Focus()
        {
            return m_ctrl.Focus();
        }
    }

    /// <summary>A list of labels (wxWidgets' default list style shows the labels alone).</summary>
    public class ListCtrl : Window
    {
        internal ListCtrl(Window parent)
        {
            Attach(new ListView { View = View.List, FullRowSelect = true }, parent);
        }

        public bool DeleteAllItems()
        {
            ((ListView)m_ctrl).Items.Clear();
            return true;
        }

        /// <summary>Puts an item with the label at the index; gives the index.</summary>
        public int InsertItem(int index, string label)
        {
            ((ListView)m_ctrl).Items.Insert(index, label);
            return index;
        }

        public string GetItemText(int item)
        {
            return ((ListView)m_ctrl).Items[item].Text;
        }

        /// <summary>The first item after item (-1: from the start) that is selected, or -1.</summary>
        public int GetNextItem(int item, ListNextItem geometry, ListItemState state)
        {
            ListView list = (ListView)m_ctrl;
            for (int i = item + 1; i < list.Items.Count; i++)
            {
                if (list.Items[i].Selected)
                    return i;
            }
            return -1;
        }
    }

    public class Gauge : Window
    {
        public Gauge(Window parent, int range, Point pos, Size size, WindowStyles style)
        {
            Attach(new ProgressBar { Maximum = Math.Max(1, range) }, parent);
            Position = pos;
            if (size != WxDefaultSize)
                Size = size;
        }

        public int Value
        {
            set
            {
                ProgressBar bar = (ProgressBar)m_ctrl;
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            }
        }
    }

    /// <summary>Plays an animated GIF in a picture box.</summary>
    public class AnimationCtrl : Window
    {
        private Animation m_animation;
        private bool m_bPlaying;

        public AnimationCtrl(Window parent, Animation animation)
        {
            Attach(new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, BackColor = Color.Transparent }, parent);
            m_animation = animation;
        }

        public bool Play()
        {
            if (m_animation == null || m_animation.NativeImage == null)
                return false;
            ((PictureBox)m_ctrl).Image = m_animation.NativeImage;
            m_bPlaying = true;
            return true;
        }

        public void Stop()
        {
            ((PictureBox)m_ctrl).Image = null;
            m_bPlaying = false;
        }

        public bool IsPlaying
        {
            get { return m_bPlaying; }
        }
    }

    /// <summary>Pages in a tab control; each page window sits in its own tab.</summary>
    public class Notebook : Window
    {
        internal Notebook(Window parent)
        {
            Attach(new TabControl(), parent);
        }

        /// <summary>A child window becomes a new page (tab).</summary>
        internal override void AddChildControl(Control ctrl)
        {
            TabPage tab = new TabPage();
            tab.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
            ((TabControl)m_ctrl).TabPages.Add(tab);
        }

        internal void SetPageText(Window page, string label)
        {
            if (page.m_ctrl.Parent is TabPage)
                page.m_ctrl.Parent.Text = label ?? "";
        }

        /// <summary>Removes the tab; the page window stays a child of the notebook, unshown.</summary>
        public bool RemovePage(int index)
        {
            TabControl tabs = (TabControl)m_ctrl;
            if (index < 0 || index >= tabs.TabPages.Count)
                return false;
            TabPage tab = tabs.TabPages[index];
            foreach (Control c in new List<Control>(System.Linq.Enumerable.Cast<Control>(tab.Controls)))
            {
                tab.Controls.Remove(c);
                c.Dock = DockStyle.None;
            }
            tabs.TabPages.RemoveAt(index);
            tab.Dispose();
            return true;
        }
    }

    public class FileDropTarget
    {
        public FileDropTarget() { }

        public virtual bool OnDropFiles(int x, int y, ICollection<string> fileNames)
        {
            return false;
        }
    }

    public class TextDropTarget
    {
        public TextDropTarget() { }

        public virtual bool OnDropText(int x, int y, string text)
        {
            return false;
        }
    }
}

namespace WX.Html
{
    /// <summary>
    /// Shows a page of HTML as formatted text (tags dropped, line breaks kept); clicks on the web
    /// addresses in it go to the link listeners.
    /// </summary>
    public class HtmlWindow : Window
    {
        internal HtmlWindow(Window parent)
        {
            RichTextBox box = new RichTextBox { ReadOnly = true, DetectUrls = true, BorderStyle = BorderStyle.None, BackColor = Color.White };
            Attach(box, parent);
            box.LinkClicked += delegate { ProcessEvent(new CommandEvent(Event.EvtIdHtmlLinkClicked)); };
        }

        public bool SetPage(string html)
        {
            string text = System.Text.RegularExpressions.Regex.Replace(html ?? "", @"<\s*(br|/p|/div|/li|/h\d)[^>]*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
            m_ctrl.Text = System.Net.WebUtility.HtmlDecode(text).Trim();
            return true;
        }

        public void EvtHtmlLinkClicked(int id, EventListener listener)
        {
            AddEventListener(Event.EvtIdHtmlLinkClicked, listener);
        }
    }
}

namespace WX.GridCtrl
{
    public class Grid : Window
    {
    }
}
