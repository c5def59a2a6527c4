/*
 * Loads a dialog from the XML resource named "Re" and, when the dialog initializes, lays it out
 * and fits the window to its contents. It also declares abort and resume events for subscribers.
 */
using WX;
using WX.Xml;

namespace Dalvonia.Forms
{
    /// <summary>
    /// Summary description for RestoreForm.
    /// </summary>
    class RestoreForm : WinFormToWXAdapterDialog
    {
        public event AbortBackupDelegate eventAbortBackup;
        public event ResumeBackupDelegate eventResumeBackup;

        public delegate void AbortBackupDelegate();
        public delegate void ResumeBackupDelegate();

        private bool _bIsBackupPausedByRestore = false;

        RestoreForm _ThisForm = null;
        RefreshStateDelegate _delRefresh = null;

        public RestoreForm(WX.Window parent)
        {
            bool b = XmlResource.Get().LoadDialog(this, parent, "Re");
            this.EvtInitDialog(OnInitDlg);
            this.InitializeComponent();
        }

        void InitializeComponent()
        {
            this.EvtClose(OnClose); 
        }

        private void OnClose(object o, Event e)
        {
        }



        private void OnInitDlg(object sender, Event e)
        {
            // The sizer arranges the children first so that Fit measures their final extent;
            // Layout then places them within the fitted window.
            Sizer.Layout();

            this.Fit();
            
            this.Layout();
        }

        delegate void RefreshStateDelegate();
        public void RefreshState()
        {

        }


    }
}
