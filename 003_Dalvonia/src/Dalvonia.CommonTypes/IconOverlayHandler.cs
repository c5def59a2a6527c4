using System;
using System.Runtime.InteropServices;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The backup-state icons that the file manager draws over backed-up files.
    /// </summary>
    public class IconOverlayHandler
    {
        const int SHCNE_ASSOCCHANGED = 0x08000000;
        const uint SHCNF_IDLIST = 0x0000;

        [DllImport("shell32.dll")]
        static extern void SHChangeNotify(int wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Makes the shell draw every overlay again, after the selection or the filters changed.
        /// False when there is no shell to tell.
        /// </summary>
        public bool bResetOvelryaEngine()
        {
            try
            {
                SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
