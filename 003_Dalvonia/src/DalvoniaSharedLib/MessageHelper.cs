using System;
using System.Runtime.InteropServices;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Sends a text to the window of the running copy with WM_COPYDATA, which that window reads
    /// back as a COPYDATASTRUCT.
    /// </summary>
    public class MessageHelper
    {
        private const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Ansi)]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        /// <summary>The handle of the top-level window with this class and title, or 0.</summary>
        public int getWindowId(string className, string windowName)
        {
            return FindWindow(className, windowName);
        }

        /// <summary>
        /// Sends msg to the window hWnd as WM_COPYDATA and returns the window's answer; 0 when
        /// there is no window.
        /// </summary>
        public int sendWindowsStringMessage(int hWnd, int wParam, string msg)
        {
            if (hWnd == 0)
                return 0;

            string text = msg ?? "";
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.dwData = (IntPtr)100;
            cds.lpData = text;
            cds.cbData = System.Text.Encoding.Default.GetByteCount(text) + 1;
            return SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
        }
    }
}
