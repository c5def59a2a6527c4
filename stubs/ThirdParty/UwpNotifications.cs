// Stand-in for Microsoft.Toolkit.Uwp.Notifications (Windows toast notifications; the package does
// not restore for net48). ToastContentBuilder collects the toast's texts, logo and buttons, and
// Show() shows them as a tray balloon: the first text is the title, the others the message, the
// logo the tray icon; clicking the balloon runs the first button's protocol activation (opens
// its URI); the balloon goes after the toast's duration. Only the members the client calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public interface IToastButton
    {
        string Content { get; }
    }

    public class ToastButton : IToastButton
    {
        public string Content { get; private set; }

        internal Uri ProtocolActivation { get; private set; }

        public ToastButton SetContent(string content)
        {
            Content = content;
            return this;
        }

        public ToastButton SetProtocolActivation(Uri protocol)
        {
            ProtocolActivation = protocol;
            return this;
        }
    }

    /// <summary>
    /// A button that only closes the toast.
    /// </summary>
    public class ToastButtonDismiss : IToastButton
    {
        public string Content { get; private set; }

        public ToastButtonDismiss(string customContent)
        {
            Content = customContent;
        }
    }

    public class ToastContentBuilder
    {
        private readonly List<string> m_lTexts = new List<string>();
        private readonly List<IToastButton> m_lButtons = new List<IToastButton>();
        private Uri m_oLogo;
        private ToastDuration m_eDuration = ToastDuration.Short;

        public ToastContentBuilder AddAppLogoOverride(Uri uri)
        {
            m_oLogo = uri;
            return this;
        }

        public ToastContentBuilder AddText(string text)
        {
            m_lTexts.Add(text);
            return this;
        }

        public ToastContentBuilder AddButton(IToastButton button)
        {
            m_lButtons.Add(button);
            return this;
        }

        public ToastContentBuilder SetToastDuration(ToastDuration duration)
        {
            m_eDuration = duration;
            return this;
        }

        public void Show()
        {
            int nTimeout = m_eDuration == ToastDuration.Long ? 25000 : 7000;
            var action = m_lButtons.OfType<ToastButton>().FirstOrDefault(b => b.ProtocolActivation != null);
            var lines = m_lTexts.Skip(1).ToList();
            if (action != null && !string.IsNullOrEmpty(action.Content))
            {
                lines.Add("[" + action.Content + "]");
            }

            var icon = new NotifyIcon { Icon = LoadLogo(m_oLogo) ?? SystemIcons.Information, Visible = true };
            // The tray icon goes with the balloon, also where the balloon's close is not reported, and at
            // the latest when the application exits.
            var removeTimer = new System.Windows.Forms.Timer { Interval = nTimeout + 1000 };
            bool bRemoved = false;
            EventHandler remove = null;
            remove = (s, e) =>
            {
                if (bRemoved)
                {
                    return;
                }
                bRemoved = true;
                Application.ApplicationExit -= remove;
                removeTimer.Dispose();
                icon.Visible = false;
                icon.Dispose();
            };
            if (action != null)
            {
                icon.BalloonTipClicked += (s, e) => Process.Start(action.ProtocolActivation.ToString());
            }
            icon.BalloonTipClicked += remove;
            icon.BalloonTipClosed += remove;
            removeTimer.Tick += remove;
            removeTimer.Start();
            Application.ApplicationExit += remove;
            string title = m_lTexts.Count > 0 ? m_lTexts[0] : "";
            icon.ShowBalloonTip(nTimeout, title, lines.Count > 0 ? string.Join(Environment.NewLine, lines) : " ", ToolTipIcon.None);
        }

        private static Icon LoadLogo(Uri logo)
        {
            try
            {
                if (logo == null || !logo.IsFile)
                {
                    return null;
                }
                using (var bitmap = new Bitmap(logo.LocalPath))
                {
                    return Icon.FromHandle(bitmap.GetHicon());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
