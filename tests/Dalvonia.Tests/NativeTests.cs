using System.Windows.Forms;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The Windows DLL calls of the client run under mono through the dllmap of Dalvonia.exe.config
    /// and the native stand-in built from stubs/Native.
    /// </summary>
    public class NativeTests
    {
        [Fact]
        public void Pressing_a_dashboard_page_background_runs_ReleaseCapture_and_the_move_message()
        {
            using (Dalvonia.Forms.MainSmall oForm = DashboardTests.OpenDashboard())
            {
                // A user32 entry point the stand-in lacks throws EntryPointNotFoundException here.
                typeof(Dalvonia.Forms.MainSmall).GetMethod("OnMainPanelMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(oForm, new object[] { oForm, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                Assert.Equal(FormWindowState.Normal, oForm.WindowState);
            }
        }
    }
}
