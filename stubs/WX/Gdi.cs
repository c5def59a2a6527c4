// Stands in for the wxWidgets .NET binding (namespace WX): bitmaps, icons, colours, cursors,
// tooltips and animations over System.Drawing.
using System;
using System.Drawing;

namespace WX
{
    public class Bitmap : WxObject
    {
        internal readonly System.Drawing.Image NativeImage;

        internal Bitmap(System.Drawing.Image image)
        {
            NativeImage = image;
        }

        public int Width
        {
            get { return NativeImage == null ? 0 : NativeImage.Width; }
        }

        public int Height
        {
            get { return NativeImage == null ? 0 : NativeImage.Height; }
        }
    }

    public class Icon : WxObject
    {
        internal readonly System.Drawing.Icon NativeIcon;

        /// <summary>Reads an .ico file, or any image file turned into an icon; a bad file gives a null icon.</summary>
        public Icon(string path)
        {
            try
            {
                if (path.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
                    NativeIcon = new System.Drawing.Icon(path);
                else
                    NativeIcon = FromImage(System.Drawing.Image.FromFile(path));
            }
            catch (Exception)
            {
                NativeIcon = null;
            }
        }

        public Icon(Bitmap bitmap)
        {
            NativeIcon = bitmap == null || bitmap.NativeImage == null ? null : FromImage(bitmap.NativeImage);
        }

        private static System.Drawing.Icon FromImage(System.Drawing.Image image)
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image))
            {
                return System.Drawing.Icon.FromHandle(bmp.GetHicon());
            }
        }

        public int Width
        {
            get { return NativeIcon == null ? 0 : NativeIcon.Width; }
        }

        public int Height
        {
            get { return NativeIcon == null ? 0 : NativeIcon.Height; }
        }

        public bool IsNull()
        {
            return NativeIcon == null;
        }
    }

    public static class Image
    {
        /// <summary>Every image format System.Drawing reads is available without registration.</summary>
        public static void InitAllHandlers() { }
    }

    public class Colour : WxObject
    {
        internal readonly Color Color;

        public static Colour WhiteColour
        {
            get { return new Colour(255, 255, 255); }
        }

        public static Colour BlackColour
        {
            get { return new Colour(0, 0, 0); }
        }

        /// <summary>The unset colour: controls given it keep their default.</summary>
        public Colour()
        {
            Color = Color.Empty;
        }

        public Colour(int r, int g, int b)
        {
            Color = Color.FromArgb(r, g, b);
        }

        internal Colour(Color color)
        {
            Color = color.IsEmpty ? color : Color.FromArgb(color.R, color.G, color.B);
        }

        public override bool Equals(object obj)
        {
            Colour other = obj as Colour;
            return other != null && other.Color.ToArgb() == Color.ToArgb() && other.Color.IsEmpty == Color.IsEmpty;
        }

        public override int GetHashCode()
        {
            return Color.ToArgb();
        }

        public override string ToString()
        {
            return Color.IsEmpty ? "(unset)" : string.Format("#{0:X2}{1:X2}{2:X2}", Color.R, Color.G, Color.B);
        }
    }

    public class Cursor : WxObject
    {
        internal readonly System.Windows.Forms.Cursor NativeCursor;

        public Cursor(StockCursor id)
        {
            NativeCursor = id == StockCursor.CursorHand ? System.Windows.Forms.Cursors.Hand : System.Windows.Forms.Cursors.Default;
        }
    }

    public class ToolTip : WxObject
    {
        internal readonly string Tip;

        public ToolTip(string tip)
        {
            Tip = tip;
        }
    }

    /// <summary>An animation read from a GIF file; a missing file gives an empty animation.</summary>
    public class Animation : WxObject
    {
        internal readonly System.Drawing.Image NativeImage;

        public Animation(wxString file, AnimationType type)
        {
            try
            {
                NativeImage = System.Drawing.Image.FromFile(file.ToString());
            }
            catch (Exception)
            {
                NativeImage = null;
            }
        }
    }
}
