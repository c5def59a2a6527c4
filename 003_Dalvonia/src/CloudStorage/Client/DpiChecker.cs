using System.Drawing;
using System.Windows.Forms;

namespace Dalvonia.CloudStorage.Client
{
    /// <summary>
    /// The screen resolution the program's windows are drawn at, measured once on the first
    /// window that asks and kept for the rest of the run.
    /// </summary>
    public class DpiChecker
    {
        private static readonly object s_lock = new object();
        private static DpiChecker s_instance;

        private DpiChecker(Control control)
        {
            using (Graphics g = control.CreateGraphics())
            {
                dpiHorizontalResolution = g.DpiX;
            }
        }

        /// <summary>
        /// Dots per inch across the screen (96 at 100 % scaling, 144 at 150 %).
        /// </summary>
        public float dpiHorizontalResolution { get; private set; }

        public static DpiChecker Instance(Control control)
        {
            lock (s_lock)
            {
                if (s_instance == null)
                {
                    s_instance = new DpiChecker(control);
                }
                return s_instance;
            }
        }
    }
}
