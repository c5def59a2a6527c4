// Stand-in for Abhinaba.TransDlg (TransDialog: a Form that fades in when it opens and fades out
// when it closes). The client's toast window derives from it.
using System;
using System.Windows.Forms;

namespace Abhinaba.TransDlg
{
    public class TransDialog : Form
    {
        private const int FadeInterval = 25;
        private const double FadeStep = 0.1;

        private readonly Timer m_oFadeTimer;
        private bool m_bFadingOut;
        private bool m_bFadedOut;

        public TransDialog()
        {
            m_oFadeTimer = new Timer { Interval = FadeInterval };
            m_oFadeTimer.Tick += OnFadeTick;
        }

        /// <summary>
        /// After the Load handlers ran, the window starts transparent and fades in.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!IsDisposed && !m_bFadingOut)
            {
                Opacity = 0;
                m_oFadeTimer.Start();
            }
        }

        /// <summary>
        /// A close of a visible window is held back until it has faded out; then the window closes
        /// and the FormClosing handlers run once. Closes by the system or the application's exit
        /// are not held back.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            bool bFade = e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None;
            if (bFade && !m_bFadedOut && Visible && Opacity > 0)
            {
                e.Cancel = true;
                m_bFadingOut = true;
                m_oFadeTimer.Start();
                return;
            }
            base.OnFormClosing(e);
            if (e.Cancel && m_bFadedOut)
            {
                // A handler kept the window open: show it again.
                m_bFadedOut = false;
                m_bFadingOut = false;
                Opacity = 1;
            }
        }

        private void OnFadeTick(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                m_oFadeTimer.Stop();
                return;
            }
            double dOpacity = Opacity + (m_bFadingOut ? -FadeStep : FadeStep);
            if (dOpacity > 0 && dOpacity < 1)
            {
                Opacity = dOpacity;
                return;
            }
            m_oFadeTimer.Stop();
            Opacity = m_bFadingOut ? 0 : 1;
            if (m_bFadingOut)
            {
                m_bFadedOut = true;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_oFadeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
