using System.Drawing;
using System.Windows.Forms;

namespace Dalvonia.Forms.Hybrid
{
    /// <summary>
    /// A label with no background of its own, laid over a hand-drawn progress bar so that the bar
    /// shows under its text. Each change of the text repaints the area beneath it first, so the
    /// old text does not stay behind.
    /// </summary>
    public class TransparentLabel : Label
    {
        private const int WS_EX_TRANSPARENT = 0x20;

        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Nothing: the controls beneath show through.
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (Parent != null)
            {
                Parent.Invalidate(Bounds, true);
            }
        }
    }
}
