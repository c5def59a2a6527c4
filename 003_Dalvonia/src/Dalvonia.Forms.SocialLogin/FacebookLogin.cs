using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.SocialLogin
{
    /// <summary>
    /// Signs in with Facebook: shows the account server's Facebook sign-in page
    /// (AppConfig:ServerPageName + "facebook/login") and waits for the page it sends the browser
    /// to at the end. A page whose query holds "uid" (with "email") ends the sign-in: ExitCode
    /// becomes SUCCESS and the window answers OK; one with "error" ends it refused. Closing the
    /// window first answers Cancel.
    /// </summary>
    public class FacebookLogin : Form
    {
        public DalvoniaErrorCodes ExitCode { get; private set; }
        public string UserID { get; private set; }
        public string Email { get; private set; }

        public FacebookLogin()
        {
            ExitCode = DalvoniaErrorCodes.ERR_AUTHENTICATION;
            UserID = string.Empty;
            Email = string.Empty;
            InitializeComponent();
            Text = GHelper.GetResourceString("IDS_FACEBOOK", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            string sServer = (string)Settings.GetInstance().GetValue("AppConfig:ServerPageName");
            if (!string.IsNullOrEmpty(sServer))
                wbLogin.Navigate(sServer.TrimEnd('/') + "/facebook/login");
        }

        private void wbLogin_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (e.Url == null || string.IsNullOrEmpty(e.Url.Query))
                return;
            Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string sPair in e.Url.Query.TrimStart('?').Split('&'))
            {
                string[] aPair = sPair.Split(new[] { '=' }, 2);
                query[Uri.UnescapeDataString(aPair[0])] = aPair.Length > 1 ? Uri.UnescapeDataString(aPair[1].Replace('+', ' ')) : string.Empty;
            }
            string sValue;
            if (query.TryGetValue("uid", out sValue) && !string.IsNullOrEmpty(sValue))
            {
                UserID = sValue;
                Email = query.TryGetValue("email", out sValue) ? sValue : string.Empty;
                ExitCode = DalvoniaErrorCodes.SUCCESS;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (query.ContainsKey("error"))
            {
                ExitCode = DalvoniaErrorCodes.ERR_AUTHENTICATION;
                DialogResult = DialogResult.Abort;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.wbLogin = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            this.wbLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbLogin.Name = "wbLogin";
            this.wbLogin.ScriptErrorsSuppressed = true;
            this.wbLogin.TabIndex = 0;
            this.wbLogin.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.wbLogin_Navigated);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(520, 560);
            this.Controls.Add(this.wbLogin);
            this.MinimizeBox = false;
            this.Name = "FacebookLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private IContainer components;

        private WebBrowser wbLogin;
    }
}
