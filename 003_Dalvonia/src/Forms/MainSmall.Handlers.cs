using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Native methods
        [DllImport("SHCore.dll", SetLastError = true)]
        private static extern int SetProcessDpiAwareness(ProcessDPIAwareness awareness);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetProcessDPIAware();

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern bool PathIsUNC(string pszPath);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        #endregion

        #region Sign-up and sign-in handlers
        /// <summary>
        /// "New user? Sign up now" on the sign-in page opens the create-account page.
        /// </summary>
        private void OnSignup(object sender, EventArgs e)
        {
            this.GotoPage(MainSmall.Pages.PanelCreateAccount);
        }

        /// <summary>
        /// "Already have an account?" on the create-account page goes back to sign-in.
        /// </summary>
        private void btnGotoSignInPage_Click(object sender, EventArgs e)
        {
            this.GotoPage(MainSmall.Pages.PanelSignIn);
        }

        /// <summary>
        /// Creates the account and activates this computer. Nothing starts while a sign-up is
        /// running or before the licence is accepted; the fields must be filled and the two
        /// passwords must match (Signup itself refuses an empty or blank-holding email).
        /// </summary>
        private void btnCreateAccount_Click(object sender, EventArgs e)
        {
            if (!SignUpIdle || !ckbAcceptLicense.Checked)
                return;

            string email = txtSignupEmail.Text.Trim();
            if (string.IsNullOrEmpty(txtSignupFullName.Text.Trim()) || string.IsNullOrEmpty(email) || _whiteSpaceRegex.IsMatch(email)
                || string.IsNullOrEmpty(txtSignupPassword.Text))
            {
                GHelper.GMessageBox(GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (txtSignupPassword.Text != txtSignupConfirmPassword.Text)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("lblSignupConfirmPassword", true), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                txtSignupConfirmPassword.Focus();
                return;
            }
            SignUpAndActivate(email, txtSignupPassword.Text, txtSignupFullName.Text.Trim());
        }

        /// <summary>
        /// "Continue the existing backup" on the activation option page goes to the import page,
        /// whose load (GotoPage) starts the import of the other computer's backup.
        /// </summary>
        private void btnContinueBackup_Click(object sender, EventArgs e)
        {
            this.GotoPage(MainSmall.Pages.PanelGetherBackupInfo);
        }

        /// <summary>
        /// The Restore buttons of the sign-in and sign-up footers start a restore without an
        /// activated computer.
        /// </summary>
        private void btnSignInRestore_Click(object sender, EventArgs e)
        {
            DalvoniaGUI.StartRestore(false, false, false, false, "");
        }
        #endregion

        #region Settings handlers
        /// <summary>
        /// The premium links of the settings pages open the buy-space page.
        /// </summary>
        private void OnGoPremium(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }

        /// <summary>
        /// Opens the system's proxy settings (Internet Options, Connections tab).
        /// </summary>
        private void btnOpenProxySettings_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("rundll32.exe", "inetcpl.cpl,LaunchConnectionDialog");
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The security-options hybrid link opens the Hybrid settings page.
        /// </summary>
        private void lnkSetupHybrid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GotoPage(MainSmall.Pages.PanelSettings);
            btnHybrid_Click(sender, e);
        }

        /// <summary>
        /// The wizard's throttle speed list is used only while throttling is on.
        /// </summary>
        private void ckbThrottleEnableWIzard_CheckedChanged(object sender, EventArgs e)
        {
            ddlThrottleSpeedWiz.Enabled = ckbThrottleEnableWIzard.Checked;
        }
        #endregion

        #region Help links
        /// <summary>
        /// Link id of the help pages, the one the tray menu's Help opens (SysTrayApp.OnHelp).
        /// </summary>
        private const int HELP_LINK_ID = 302;

        /// <summary>
        /// The "learn more" links of the data selection (items in both instant and cold storage,
        /// what cold storage is) and of the performance page (multi-threaded upload) open the
        /// help pages.
        /// </summary>
        private void lnkLearnMoreConflicted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(HELP_LINK_ID, "");
        }

        private void lblWhatsColdStorage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(HELP_LINK_ID, "");
        }

        private void lnkmultithreadinfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(HELP_LINK_ID, "");
        }

        /// <summary>
        /// The Mobile apps page's Download button opens the product site (SysTrayApp's
        /// OnOpenDalvoniaSite link), where the apps are offered.
        /// </summary>
        private void btnDownloadApps_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(317, "");
        }
        #endregion

        #region Data selection handlers
        /// <summary>
        /// The data selection's filter link opens the same filters dialog as the Hybrid page.
        /// </summary>
        private void btlFilters_Click(object sender, EventArgs e)
        {
            btnFilters_Click(sender, e);
        }

        /// <summary>
        /// Files and folders dropped on the list (or on its empty-list label) are added as if
        /// picked with Add file / Add folder.
        /// </summary>
        private void gvPaths_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void gvPaths_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths == null)
                return;
            AddDroppedPaths(gvPaths, paths);
        }

        /// <summary>
        /// Adds each dropped path that the list does not hold yet (first column, as the Add
        /// buttons fill it) and marks the selection as changed.
        /// </summary>
        private void AddDroppedPaths(DataGridView grid, string[] paths)
        {
            foreach (string path in paths)
            {
                bool listed = false;
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (row.Cells[0].Value != null && string.Equals(row.Cells[0].Value.ToString(), path, StringComparison.OrdinalIgnoreCase))
                        listed = true;
                }
                if (!listed && IsDriveAllowed(path))
                {
                    grid.Rows.Add(path);
                    _IsSaveRequired = true;
                }
            }
        }

        private void lblNoPathsXP_DragEnter(object sender, DragEventArgs e)
        {
            gvPaths_DragEnter(sender, e);
        }

        private void lblNoPathsXP_DragDrop(object sender, DragEventArgs e)
        {
            gvPaths_DragDrop(sender, e);
        }

        private void gvPathsColdStorage_DragEnter(object sender, DragEventArgs e)
        {
            gvPaths_DragEnter(sender, e);
        }

        private void gvPathsColdStorage_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths == null)
                return;
            AddDroppedPaths(gvPathsColdStorage, paths);
        }

        private void lblNoPathsXPColdStorage_DragEnter(object sender, DragEventArgs e)
        {
            gvPaths_DragEnter(sender, e);
        }

        private void lblNoPathsXPColdStorage_DragDrop(object sender, DragEventArgs e)
        {
            gvPathsColdStorage_DragDrop(sender, e);
        }
        #endregion

        #region Window
        /// <summary>
        /// The title the WX-era dialogs (error, update, archive, Wi-Fi list ...) give their window:
        /// the application's title.
        /// </summary>
        public static string FORCED_DIALOG_TITLE
        {
            get { return GHelper.GetResourceString("APP_TITLE"); }
        }

        /// <summary>
        /// Brings the window to the front and gives it the focus.
        /// </summary>
        private void FocusForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(FocusForm));
                return;
            }
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Show();
            this.BringToFront();
            this.Activate();
            this.Focus();
        }
        #endregion
    }
}
