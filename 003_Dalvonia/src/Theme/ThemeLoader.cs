using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Dalvonia.Theme
{
    /// <summary>
    /// Holds the colours of the current theme. They are read from Res/Theme/Default.xml beside the
    /// program on first use, and again by ReloadTheme, which then tells every open window through
    /// ThemeChanged.
    /// </summary>
    public static class ThemeLoader
    {
        #region Members

        private static readonly object s_lock = new object();
        private static Dictionary<ColorIds, Color> s_colors;

        /// <summary>
        /// Raised after ReloadTheme has read the theme again. Windows handle it by applying their
        /// colours anew.
        /// </summary>
        public static event EventHandler ThemeChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The theme file: Res/Theme/Default.xml in the folder that holds this assembly.
        /// </summary>
        private static string ThemeFilePath
        {
            get
            {
                string sDir = Path.GetDirectoryName(typeof(ThemeLoader).Assembly.Location);
                return Path.Combine(Path.Combine(Path.Combine(sDir, "Res"), "Theme"), "Default.xml");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The colour the theme gives the id. An id the theme file leaves out gives Color.Empty,
        /// which makes a control fall back to its default colour.
        /// </summary>
        public static Color GetColor(ColorIds id)
        {
            Color color;
            lock (s_lock)
            {
                if (s_colors == null)
                {
                    s_colors = LoadColors(ThemeFilePath);
                }
                if (s_colors.TryGetValue(id, out color))
                {
                    return color;
                }
            }
            return Color.Empty;
        }

        /// <summary>
        /// Reads the theme file again and raises ThemeChanged.
        /// </summary>
        public static void ReloadTheme()
        {
            Dictionary<ColorIds, Color> colors = LoadColors(ThemeFilePath);
            lock (s_lock)
            {
                s_colors = colors;
            }
            EventHandler handler = ThemeChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gives buttons the console button colours (normal, text, hover, pressed) the small
        /// dialogs use.
        /// </summary>
        public static void ApplyConsoleButtonColors(params ButtonBase[] buttons)
        {
            foreach (ButtonBase button in buttons)
            {
                button.BackColor = GetColor(ColorIds.btn_Console_BkColor_Normal);
                button.ForeColor = GetColor(ColorIds.btn_Console_TextColor_Normal);
                button.FlatAppearance.MouseOverBackColor = GetColor(ColorIds.btn_Console_BkColor_Over);
                button.FlatAppearance.MouseDownBackColor = GetColor(ColorIds.btn_Console_BkColor_ActiveTab);
            }
        }

        /// <summary>
        /// Gives the control and every control inside it the theme's colours by kind: the window
        /// its background and text (which plain labels and panels inherit), buttons (but not the
        /// see-through picture buttons), input boxes, links, lists and grids their own. Colours a
        /// window sets on single controls afterwards stay.
        /// </summary>
        public static void ChangeControlColors(Control control)
        {
            if (control == null)
            {
                return;
            }
            if (control is Form || control.Parent == null)
            {
                control.BackColor = GetColor(ColorIds.BackColor);
                control.ForeColor = GetColor(ColorIds.ForeColor);
            }
            ApplyControlColors(control);
            foreach (Control child in control.Controls)
            {
                ChangeControlColors(child);
            }
        }

        private static void ApplyControlColors(Control control)
        {
            if (control is LinkLabel)
            {
                LinkLabel link = (LinkLabel)control;
                link.LinkColor = GetColor(ColorIds.LinkColor);
                link.VisitedLinkColor = GetColor(ColorIds.VisitedLinkColor);
                link.ActiveLinkColor = GetColor(ColorIds.ActiveLinkColor1);
            }
            else if (control is ButtonBase && !(control is CheckBox) && !(control is RadioButton) && control.BackColor != Color.Transparent)
            {
                ButtonBase button = (ButtonBase)control;
                button.BackColor = GetColor(ColorIds.ButtonBackground);
                button.ForeColor = GetColor(ColorIds.ButtonForeground);
                button.FlatAppearance.BorderColor = GetColor(ColorIds.ButtonBorderColor);
                button.FlatAppearance.MouseOverBackColor = GetColor(ColorIds.ButtonBackgroundHover);
                button.FlatAppearance.MouseDownBackColor = GetColor(ColorIds.ButtonBackgroundActive);
            }
            else if (control is TextBoxBase || control is ComboBox || control is ListBox || control is UpDownBase)
            {
                control.BackColor = GetColor(ColorIds.InputBackground);
                control.ForeColor = GetColor(ColorIds.InputForeground);
            }
            else if (control is DataGridView)
            {
                DataGridView grid = (DataGridView)control;
                grid.EnableHeadersVisualStyles = false;
                grid.BackgroundColor = GetColor(ColorIds.GridBackground);
                grid.DefaultCellStyle.BackColor = GetColor(ColorIds.GridBackground);
                grid.DefaultCellStyle.ForeColor = GetColor(ColorIds.GridForeground);
                grid.ColumnHeadersDefaultCellStyle.BackColor = GetColor(ColorIds.GridHeaderBackground);
                grid.ColumnHeadersDefaultCellStyle.ForeColor = GetColor(ColorIds.GridHeaderForeground);
            }
            else if (control is ListView || control is TreeView)
            {
                control.BackColor = GetColor(ColorIds.WindowBackground);
                control.ForeColor = GetColor(ColorIds.WindowForeground);
            }
        }

        /// <summary>
        /// Reads &lt;Theme&gt;&lt;Color id="..." value="#RRGGBB" /&gt;...&lt;/Theme&gt;. An id that
        /// ColorIds does not hold is skipped. A missing file gives no colours.
        /// </summary>
        private static Dictionary<ColorIds, Color> LoadColors(string sPath)
        {
            Dictionary<ColorIds, Color> colors = new Dictionary<ColorIds, Color>();
            if (!File.Exists(sPath))
            {
                Console.WriteLine("-- Theme file not found: {0}", sPath);
                return colors;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(sPath);
            foreach (XmlNode node in doc.SelectNodes("/Theme/Color"))
            {
                XmlAttribute id = node.Attributes["id"];
                XmlAttribute value = node.Attributes["value"];
                ColorIds colorId;
                if (id == null || value == null || !Enum.TryParse(id.Value, false, out colorId))
                {
                    continue;
                }
                colors[colorId] = ColorTranslator.FromHtml(value.Value.Trim());
            }
            return colors;
        }

        #endregion
    }
}
