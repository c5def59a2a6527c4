// Stands in for the wxWidgets .NET binding (namespace WX.Xml): the XRC resource reader. It reads
// XRC files (namespace http://www.wxwidgets.org/wxxrc) and builds dialogs, frames and panels with
// their named child controls by XRC class, and bitmaps and icons by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace WX.Xml
{
    public class XmlResource
    {
        private const string Ns = "http://www.wxwidgets.org/wxxrc";
        private static readonly XmlResource s_instance = new XmlResource();

        /// <summary>The top-level objects by name, with the folder of the file they came from.</summary>
        private readonly Dictionary<string, KeyValuePair<XmlElement, string>> m_objects = new Dictionary<string, KeyValuePair<XmlElement, string>>();
        private readonly Dictionary<string, List<string>> m_files = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        private XmlResource() { }

        public static XmlResource Get()
        {
            return s_instance;
        }

        /// <summary>Every XRC class this reader knows is built in.</summary>
        public void InitAllHandlers() { }

        /// <summary>Reads the file's top-level objects; false when it is missing or not XRC.</summary>
        public bool Load(string path)
        {
            try
            {
                string full = Path.GetFullPath(path);
                XmlDocument doc = new XmlDocument();
                doc.Load(full);
                XmlElement root = doc.DocumentElement;
                if (root == null || root.LocalName != "resource" || root.NamespaceURI != Ns)
                    return false;
                string dir = Path.GetDirectoryName(full);
                List<string> names = new List<string>();
                lock (m_objects)
                {
                    foreach (XmlElement obj in Elements(root, "object"))
                    {
                        string name = obj.GetAttribute("name");
                        if (name.Length == 0)
                            continue;
                        m_objects[name] = new KeyValuePair<XmlElement, string>(obj, dir);
                        names.Add(name);
                    }
                    m_files[full] = names;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Unload(string path)
        {
            lock (m_objects)
            {
                List<string> names;
                string full = Path.GetFullPath(path);
                if (!m_files.TryGetValue(full, out names))
                    return false;
                foreach (string name in names)
                    m_objects.Remove(name);
                m_files.Remove(full);
                return true;
            }
        }

        /// <summary>Finds the named window among all descendants of parent; null when missing or of another type.</summary>
        public static object XrcCtrl(Window parent, string name, Type type)
        {
            if (parent == null)
                return null;
            foreach (Window child in parent.Children)
            {
                if (child.m_name == name && type.IsInstanceOfType(child))
                    return child;
                object found = XrcCtrl(child, name, type);
                if (found != null)
                    return found;
            }
            return null;
        }

        #region Windows

        /// <summary>Builds the named XRC dialog into an already constructed dialog.</summary>
        public bool LoadDialog(Dialog target, Window parent, string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxDialog", out dir);
            if (obj == null || target == null)
                return false;
            target.Create(parent, Prop(obj, "title"), ParsePoint(Prop(obj, "pos")), ParseSize(Prop(obj, "size")), WindowStyles.DefaultDialog);
            FillTopLevel(target, obj, dir);
            return true;
        }

        public Dialog LoadDialog(Window parent, string name)
        {
            Dialog dlg = new Dialog();
            if (LoadDialog(dlg, parent, name))
                return dlg;
            dlg.Dispose();
            return null;
        }

        public bool LoadFrame(Frame target, Window parent, string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxFrame", out dir);
            if (obj == null || target == null)
                return false;
            target.Form.Text = Prop(obj, "title") ?? "";
            target.Position = ParsePoint(Prop(obj, "pos"));
            FillTopLevel(target, obj, dir);
            return true;
        }

        /// <summary>Builds the named XRC panel into an already constructed panel, as a child of parent.</summary>
        public bool LoadPanel(Panel target, Window parent, string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxPanel", out dir);
            if (obj == null || target == null)
                return false;
            if (parent != null)
                target.Reparent(parent);
            Fill(target, obj, dir);
            return true;
        }

        public Panel LoadPanel(Window parent, string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxPanel", out dir);
            if (obj == null)
                return null;
            Panel panel = new Panel(parent);
            Fill(panel, obj, dir);
            return panel;
        }

        public Bitmap LoadBitmap(string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxBitmap", out dir);
            return obj == null ? null : ReadBitmap(obj.InnerText.Trim(), dir);
        }

        public Icon LoadIcon(string name)
        {
            string dir;
            XmlElement obj = Find(name, "wxIcon", out dir);
            return obj == null ? null : new Icon(Path.Combine(dir, obj.InnerText.Trim()));
        }

        #endregion

        #region Building

        private XmlElement Find(string name, string xrcClass, out string dir)
        {
            KeyValuePair<XmlElement, string> entry;
            lock (m_objects)
            {
                if (name == null || !m_objects.TryGetValue(name, out entry) || entry.Key.GetAttribute("class") != xrcClass)
                {
                    dir = null;
                    return null;
                }
            }
            dir = entry.Value;
            return entry.Key;
        }

        private void FillTopLevel(Window target, XmlElement obj, string dir)
        {
            Size size = ParseSize(Prop(obj, "size"));
            Fill(target, obj, dir);
            if (size != Window.WxDefaultSize)
                target.m_ctrl.ClientSize = size;
            else if (target.Sizer != null)
                target.Fit();
            if (Prop(obj, "centered") == "1")
                target.CenterOnScreen();
        }

        /// <summary>Applies the common properties and builds the children (windows, sizers, notebook pages).</summary>
        private void Fill(Window w, XmlElement obj, string dir)
        {
            w.m_name = obj.GetAttribute("name");
            w.m_ctrl.Name = w.m_name;
            if (w.m_id == -1)
                w.m_id = StockId(w.m_name);
            ApplyProperties(w, obj, dir);
            foreach (XmlElement child in Elements(obj, "object"))
            {
                string cls = child.GetAttribute("class");
                if (cls == "wxBoxSizer")
                    w.SetSizer(BuildSizer(w, child, dir));
                else if (cls == "notebookpage" && w is Notebook)
                    BuildPage((Notebook)w, child, dir);
                else
                    Build(w, child, dir);
            }
        }

        private Sizer BuildSizer(Window parent, XmlElement obj, string dir)
        {
            BoxSizer sizer = new BoxSizer(Orientations.wxVERTICAL);
            foreach (XmlElement item in Elements(obj, "object"))
            {
                string cls = item.GetAttribute("class");
                int border;
                int.TryParse(Prop(item, "border"), out border);
                int proportion;
                int.TryParse(Prop(item, "option") ?? Prop(item, "proportion"), out proportion);
                Sizer.Item entry = new Sizer.Item { Proportion = proportion, Flags = ParseFlags(Prop(item, "flag")), Border = border };
                Size min = ParseSize(Prop(item, "minsize"));
                if (min != Window.WxDefaultSize)
                    entry.MinSize = min;
                if (cls == "spacer")
                {
                    Size s = ParseSize(Prop(item, "size"));
                    entry.Spacer = s == Window.WxDefaultSize ? Size.Empty : s;
                    sizer.AddItem(entry);
                    continue;
                }
                XmlElement inner = null;
                foreach (XmlElement o in Elements(item, "object"))
                    inner = o;
                if (cls != "sizeritem" || inner == null)
                    continue;
                if (inner.GetAttribute("class") == "wxBoxSizer")
                    entry.Sizer = BuildSizer(parent, inner, dir);
                else
                    entry.Window = Build(parent, inner, dir);
                if (entry.Sizer != null || entry.Window != null)
                    sizer.AddItem(entry);
            }
            return sizer;
        }

        private void BuildPage(Notebook book, XmlElement page, string dir)
        {
            foreach (XmlElement inner in Elements(page, "object"))
            {
                Window w = Build(book, inner, dir);
                if (w != null)
                    book.SetPageText(w, Prop(page, "label"));
            }
        }

        /// <summary>Makes the WX window of an XRC class inside parent; unknown classes are skipped.</summary>
        private Window Build(Window parent, XmlElement obj, string dir)
        {
            string label = Prop(obj, "label") ?? "";
            Window w;
            switch (obj.GetAttribute("class"))
            {
                case "wxPanel":
                    w = new Panel(parent);
                    break;
                case "wxStaticText":
                    w = new StaticText(parent, label);
                    break;
                case "wxStaticBitmap":
                    w = new StaticBitmap(parent, ReadBitmap(Prop(obj, "bitmap"), dir));
                    break;
                case "wxButton":
                    w = new Button(parent, StockId(obj.GetAttribute("name")), label);
                    break;
                case "wxCheckBox":
                    w = new CheckBox(parent);
                    w.m_ctrl.Text = label;
                    ((CheckBox)w).Value = Prop(obj, "checked") == "1";
                    break;
                case "wxRadioButton":
                    w = new RadioButton(parent);
                    w.m_ctrl.Text = label;
                    ((RadioButton)w).Value = Prop(obj, "value") == "1";
                    break;
                case "wxHyperlinkCtrl":
                    HyperlinkCtrl link = new HyperlinkCtrl(parent);
                    link.m_ctrl.Text = label;
                    Colour c;
                    if ((c = ParseColour(Prop(obj, "hover_colour"))) != null)
                        link.HoverColour = c;
                    if ((c = ParseColour(Prop(obj, "normal_colour"))) != null)
                        link.NormalColour = c;
                    if ((c = ParseColour(Prop(obj, "visited_colour"))) != null)
                        link.VisitedColour = c;
                    w = link;
                    break;
                case "wxTextCtrl":
                    w = new TextCtrl(parent);
                    ((TextCtrl)w).Value = Prop(obj, "value") ?? "";
                    if ((Prop(obj, "style") ?? "").Contains("wxTE_PASSWORD"))
                        ((System.Windows.Forms.TextBox)w.m_ctrl).UseSystemPasswordChar = true;
                    break;
                case "wxListCtrl":
                    w = new ListCtrl(parent);
                    break;
                case "wxGauge":
                    int range;
                    w = new Gauge(parent, int.TryParse(Prop(obj, "range"), out range) ? range : 100, Window.WxDefaultPosition, Window.WxDefaultSize, WindowStyles.Gauge_ProgressBar);
                    break;
                case "wxAnimationCtrl":
                    string anim = Prop(obj, "animation");
                    w = new AnimationCtrl(parent, anim == null ? null : new Animation(wxString.SafeNew(Path.Combine(dir, anim)), AnimationType.Gif));
                    break;
                case "wxNotebook":
                    w = new Notebook(parent);
                    break;
                case "wxHtmlWindow":
                    w = new Html.HtmlWindow(parent);
                    string html = Prop(obj, "htmlcode");
                    if (html != null)
                        ((Html.HtmlWindow)w).SetPage(html);
                    break;
                default:
                    return null;
            }
            Fill(w, obj, dir);
            return w;
        }

        private void ApplyProperties(Window w, XmlElement obj, string dir)
        {
            Point pos = ParsePoint(Prop(obj, "pos"));
            if (pos != Window.WxDefaultPosition)
                w.m_ctrl.Location = pos;
            Size size = ParseSize(Prop(obj, "size"));
            if (size != Window.WxDefaultSize && !(w is Dialog) && !(w is Frame))
            {
                w.m_ctrl.Size = size;
                w.m_minSize = size;
            }
            Colour c;
            if ((c = ParseColour(Prop(obj, "fg"))) != null)
                w.m_ctrl.ForeColor = c.Color;
            if ((c = ParseColour(Prop(obj, "bg"))) != null)
                w.m_ctrl.BackColor = c.Color;
            string tip = Prop(obj, "tooltip");
            if (tip != null)
                w.ToolTipText = tip;
            if (Prop(obj, "enabled") == "0")
                w.Enabled = false;
            if (Prop(obj, "hidden") == "1")
            {
                w.m_bShown = false;
                w.m_ctrl.Visible = false;
            }
        }

        #endregion

        #region Parsing

        private static IEnumerable<XmlElement> Elements(XmlElement parent, string localName)
        {
            foreach (XmlNode n in parent.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e != null && e.LocalName == localName)
                    yield return e;
            }
        }

        /// <summary>The text of the object's own property element, or null.</summary>
        private static string Prop(XmlElement obj, string name)
        {
            foreach (XmlElement e in Elements(obj, name))
                return e.InnerText.Trim();
            return null;
        }

        private static Bitmap ReadBitmap(string file, string dir)
        {
            if (string.IsNullOrEmpty(file))
                return null;
            try
            {
                using (FileStream fs = File.OpenRead(Path.Combine(dir, file)))
                {
                    return new Bitmap(new System.Drawing.Bitmap(System.Drawing.Image.FromStream(fs)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static int StockId(string name)
        {
            switch (name)
            {
                case "wxID_OK": return (int)ShowModalResults.OK;
                case "wxID_CANCEL": return (int)ShowModalResults.Cancel;
                case "wxID_YES": return (int)ShowModalResults.Yes;
                case "wxID_NO": return (int)ShowModalResults.No;
                default: return -1;
            }
        }

        private static Point ParsePoint(string text)
        {
            Size s = ParseSize(text);
            return new Point(s.Width, s.Height);
        }

        private static Size ParseSize(string text)
        {
            if (text == null)
                return Window.WxDefaultSize;
            string[] parts = text.TrimEnd('d').Split(',');
            int w, h;
            if (parts.Length == 2 && int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out w)
                && int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out h))
                return new Size(w, h);
            return Window.WxDefaultSize;
        }

        /// <summary>#RRGGBB or a known colour name; null when absent or unreadable.</summary>
        private static Colour ParseColour(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                Color c = ColorTranslator.FromHtml(text);
                return c.IsEmpty ? null : new Colour(c.R, c.G, c.B);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static int ParseFlags(string text)
        {
            int flags = 0;
            if (text == null)
                return flags;
            foreach (string raw in text.Split('|'))
            {
                switch (raw.Trim())
                {
                    case "wxALL": flags |= (int)SizerFlags.Border_All; break;
                    case "wxLEFT": flags |= Sizer.Left; break;
                    case "wxRIGHT": flags |= Sizer.Right; break;
                    case "wxTOP": flags |= Sizer.TopSide; break;
                    case "wxBOTTOM": flags |= Sizer.Bottom; break;
                    case "wxEXPAND":
                    case "wxGROW": flags |= (int)SizerFlags.Expand; break;
                    case "wxALIGN_CENTER":
                    case "wxALIGN_CENTRE": flags |= (int)SizerFlags.Centre; break;
                    case "wxALIGN_CENTER_HORIZONTAL":
                    case "wxALIGN_CENTRE_HORIZONTAL": flags |= (int)SizerFlags.Align_Center_Horizontal; break;
                    case "wxALIGN_CENTER_VERTICAL":
                    case "wxALIGN_CENTRE_VERTICAL": flags |= (int)SizerFlags.Align_Center_Vertical; break;
                }
            }
            return flags;
        }

        #endregion
    }
}
