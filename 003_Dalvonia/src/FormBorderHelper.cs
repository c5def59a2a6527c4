/*
 * Sets the dark-mode flag, border colour and caption colour of a WinForms window through
 * DwmSetWindowAttribute, the Desktop Window Manager call in dwmapi.dll. ApplyTheme is the entry
 * point: it switches dark mode first and then sends both colours. If the border colour call fails,
 * it hands over to CreateColoredBorder, which draws a one-pixel line inside the client area
 * instead. The colour setters report success only when the native call returns zero, and they turn
 * any thrown exception into false. Every call reads form.Handle, which makes WinForms create the
 * window handle if it does not exist yet.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Dalvonia
{
    public static class FormBorderHelper
    {
        // DWM API Constants
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
        /// <summary>
        /// Attribute number that some Windows 10 builds used for the same dark-mode switch before
        /// 20 took over; ApplyDarkMode falls back to it.
        /// </summary>
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE_OLD = 19;
        /// <summary>
        /// Windows accepts the border and caption colours only from Windows 11 on; older systems
        /// answer with a failing return value, so the setters return false there.
        /// </summary>
        private const int DWMWA_BORDER_COLOR = 34;
        private const int DWMWA_CAPTION_COLOR = 35;

        /// <summary>
        /// Values for ApplyTheme's darkMode: Default keeps the light frame, LightFont asks for the
        /// dark frame with light caption text.
        /// </summary>
        public static class Theme
        {
            public const int Default = 0;
            public const int LightFont = 1;
        }

        /// <summary>
        /// Values for ApplyTheme's darkMode by the title bar wanted.
        /// </summary>
        public static class TitleBarTheme
        {
            public const int Light = 0;
            public const int Dark = 1;
        }

        /// <summary>
        /// Sequential layout keeps the four fields in the order the native MARGINS structure
        /// expects, so the field order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Packs the colour as a Win32 COLORREF, 0x00BBGGRR, and drops alpha: Color.Red (255, 0, 0)
        /// becomes 0x000000FF, which is 255.
        /// </summary>
        private static int ColorToInt(Color color)
        {
            return ColorTranslator.ToWin32(color);
        }

        public static void ApplyDarkMode(Form form, int darkMode)
        {
            // Major version 10 covers both Windows 10 and 11, and nothing is sent below that. The
            // older attribute is tried only when the first call throws; a failing return value
            // from the first call does not lead to it.
            if (Environment.OSVersion.Version.Major >= 10)
            {
                try
                {
                    // The last argument, 4, is the size in bytes of the int passed by reference.
                    DwmSetWindowAttribute(form.Handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref darkMode, 4);
                }
                catch
                {
                    try
                    {
                        DwmSetWindowAttribute(form.Handle, DWMWA_USE_IMMERSIVE_DARK_MODE_OLD, ref darkMode, 4);
                    }
                    catch { }
                }
            }
        }

        public static bool SetBorderColor(Form form, Color color)
        {
            try
            {
                int colorValue = ColorToInt(color);
                int result = DwmSetWindowAttribute(form.Handle, DWMWA_BORDER_COLOR, ref colorValue, 4);
                return result == 0;
            }
            catch
            {
                return false;
            }
        }

        public static bool SetTitleBarColor(Form form, Color color)
        {
            try
            {
                int colorValue = ColorToInt(color);
                int result = DwmSetWindowAttribute(form.Handle, DWMWA_CAPTION_COLOR, ref colorValue, 4);
                return result == 0;
            }
            catch
            {
                return false;
            }
        }

        public static void CreateColoredBorder(Form form, Color borderColor)
        {
            if (!SetBorderColor(form, borderColor))
            {
                // This path runs only when DWM refused the colour. Each call adds another Paint
                // handler, and that handler fills one-pixel strips along the top, left, right and
                // bottom edges of the client area.
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.Paint += (sender, e) =>
                {
                    using (var brush = new SolidBrush(borderColor))
                    {
                        int borderWidth = 1;
                        e.Graphics.FillRectangle(brush, 0, 0, form.ClientSize.Width, borderWidth);
                        e.Graphics.FillRectangle(brush, 0, 0, borderWidth, form.ClientSize.Height);
                        e.Graphics.FillRectangle(brush, form.ClientSize.Width - borderWidth, 0, borderWidth, form.ClientSize.Height);
                        e.Graphics.FillRectangle(brush, 0, form.ClientSize.Height - borderWidth, form.ClientSize.Width, borderWidth);
                    }
                };
                // One pixel of padding keeps docked child controls off the painted strip.
                form.Padding = new Padding(1);
            }
        }

        public static void ApplyTheme(Form form, Color borderColor, Color titleBarColor, int darkMode)
        {
            ApplyDarkMode(form, darkMode);

            // The border colour is sent twice. The result of this first call is discarded, and the
            // repeat in the if decides whether the painted border is needed.
            SetBorderColor(form, borderColor);
            SetTitleBarColor(form, titleBarColor);

            if (!SetBorderColor(form, borderColor))
            {
                CreateColoredBorder(form, borderColor);
            }

            // These are set last, so FixedSingle replaces the Sizable style that
            // CreateColoredBorder may have set. CenterScreen takes effect only when the form is
            // first shown.
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
    }
}
