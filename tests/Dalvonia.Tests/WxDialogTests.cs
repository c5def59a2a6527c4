using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// MyDialog, shown modally: its Play button opens MyOtherDialog (modal too) and starts a worker
    /// thread whose posted events reach the dialog's listener on the UI thread. Timers press and
    /// close while the dialogs are modal; runs under Xvfb.
    /// </summary>
    public class WxDialogTests
    {
        static Form Open(string title)
        {
            return JobTests.OpenForms().FirstOrDefault(f => f.Text == title && f.Visible);
        }

        [Fact]
        public void PlayOpensTheOtherDialogAndWorkerValuesReachTheLabel()
        {
            MyDialog dlg = new MyDialog(null);
            string sLabel = null;
            Timer press = new Timer { Interval = 300 };
            Timer close = new Timer { Interval = 1500 };
            press.Tick += delegate
            {
                press.Stop();
                Form my = Open("My Dialog");
                my.BeginInvoke((MethodInvoker)my.Controls.OfType<Button>().Single(b => b.Text == "Play").PerformClick);
            };
            close.Tick += delegate
            {
                Form other = Open("My Other Dialog");
                if (other != null)
                {
                    sLabel = Open("My Dialog").Controls.OfType<Label>().Single(l => l.Text != "").Text;
                    other.Close();
                }
                else
                {
                    close.Stop();
                    Open("My Dialog").Close();
                }
            };
            press.Start();
            close.Start();

            dlg.ShowModal();

            Assert.NotNull(sLabel);
            Assert.True(int.TryParse(sLabel, out int n) && n >= 0, "label shows a posted value: " + sLabel);
        }
    }
}
