using System;
using System.Runtime.InteropServices;

namespace GMessageBox
{
    /// <summary>
    /// Window calls the message boxes and dialogs use to come to the front.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Brings the window to the foreground and gives it the keyboard focus.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
