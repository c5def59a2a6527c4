using System.Drawing;
using System.Windows.Forms;

namespace Dalvonia.Theme
{
    /// <summary>
    /// Draws the tray and dashboard menus in the theme's colours: the menu background, its text,
    /// and a highlighted item. The colours are read at each paint, so a reloaded theme shows at once.
    /// </summary>
    public class CustomContextMenuRenderer : ToolStripProfessionalRenderer
    {
        public CustomContextMenuRenderer()
            : base(new ThemeColorTable())
        {
            RoundedEdges = false;
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = e.Item.Enabled ? ThemeLoader.GetColor(ColorIds.ForeColor) : ThemeLoader.GetColor(ColorIds.DisabledGray);
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = ThemeLoader.GetColor(ColorIds.ForeColor);
            base.OnRenderArrow(e);
        }

        private class ThemeColorTable : ProfessionalColorTable
        {
            private static Color Back { get { return ThemeLoader.GetColor(ColorIds.BackColor); } }
            private static Color Hover { get { return ThemeLoader.GetColor(ColorIds.MenuBarHover); } }
            private static Color Border { get { return ThemeLoader.GetColor(ColorIds.PANEL_BORDER); } }

            public override Color ToolStripDropDownBackground { get { return Back; } }
            public override Color ImageMarginGradientBegin { get { return Back; } }
            public override Color ImageMarginGradientMiddle { get { return Back; } }
            public override Color ImageMarginGradientEnd { get { return Back; } }
            public override Color MenuBorder { get { return Border; } }
            public override Color MenuItemBorder { get { return Hover; } }
            public override Color MenuItemSelected { get { return Hover; } }
            public override Color MenuItemSelectedGradientBegin { get { return Hover; } }
            public override Color MenuItemSelectedGradientEnd { get { return Hover; } }
            public override Color MenuItemPressedGradientBegin { get { return Hover; } }
            public override Color MenuItemPressedGradientEnd { get { return Hover; } }
            public override Color SeparatorDark { get { return Border; } }
            public override Color SeparatorLight { get { return Back; } }
        }
    }
}
