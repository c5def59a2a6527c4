using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using DalvoniaDataManager;
using DalvoniaSharedLib;
using ZetaLongPaths;
using Platforms;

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
                GHelper.GMessageBox(GHelper.GetResourceString("PASSWORD_DOESNT_MATCH", true), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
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
        /// The data selection's filter link opens the backup filters (Filters.xml, which the
        /// engine reads); the Hybrid page's Filters button edits the hybrid filters.
        /// </summary>
        private void btlFilters_Click(object sender, EventArgs e)
        {
            new Filters().ShowDialog(this);
        }

        /// <summary>
        /// Files and folders dragged from the shell onto a path list (or onto its empty-list
        /// label) are taken as a copy.
        /// </summary>
        private void gvPaths_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void gvPaths_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths != null)
                AddPathsToSelection(paths);
        }

        /// <summary>
        /// Adds paths to the files and folders list the way Add file / Add folder add a picked
        /// path: the list is rebuilt from the grid, each path is taken in its long form, a drive
        /// that may not be backed up is refused with the same message, a listed path is not added
        /// twice, and the sizes are counted again.
        /// </summary>
        private void AddPathsToSelection(IEnumerable<string> paths)
        {
            this._IsSaveRequired = true;
            this._FilesFoldersList.Clear();
            foreach (DataGridViewRow dataGridViewRow in this.gvPaths.Rows)
                this._FilesFoldersList.Add(dataGridViewRow.Cells[0].Value.ToString());
            foreach (string dropped in paths)
            {
                string str = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dropped));
                if (!this.IsDriveAllowed(str))
                {
                    ShowDriveNotSupported();
                    continue;
                }
                if (!this._FilesFoldersList.Contains(str))
                {
                    this.gvPaths.Rows.Add(new object[] { str });
                    this._FilesFoldersList.Add(str);
                }
            }
            if (this._FilesFoldersList.Count > 0)
            {
                this.btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.ButtonLightGreenColor);
                this.btnDataSelectionRemove.Enabled = true;
                this.lblNoPathsXP.Visible = false;
            }
            this.RestartScanDataSelection();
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

        /// <summary>
        /// Dropped paths join the cold storage list the way its Add file / Add folder buttons
        /// build an entry: a file is one File path without subfolders, a folder (with a trailing
        /// backslash) is a Directory path with subfolders; the entry is keyed by the hash of its
        /// name, so a path already listed is not added twice.
        /// </summary>
        private void gvPathsColdStorage_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths == null)
                return;
            this._IsSaveRequired = true;
            foreach (string dropped in paths)
            {
                string str = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dropped));
                if (!this.IsDriveAllowed(str))
                {
                    ShowDriveNotSupported();
                    continue;
                }
                bool isFolder = ZlpIOHelper.DirectoryExists(str);
                string path = isFolder ? PathHelper.AddBS(str) : str;
                ZDataObj.ZPath zpath = new ZDataObj.ZPath();
                zpath.bIncludeSub = isFolder;
                zpath.bIsSkipWatch = false;
                zpath.stPath = path;
                zpath.type = isFolder ? ZDataObj.ZPath.PathType.Directory : ZDataObj.ZPath.PathType.File;
                ZDataObj zdataObj = new ZDataObj();
                zdataObj.DataPaths.Add(zpath);
                zdataObj.Mask.stMask = "";
                zdataObj.Mask.type = ZDataObj.ZMask.MaskType.Include_Mask;
                ColdStorageDataObject storageDataObject = new ColdStorageDataObject();
                storageDataObject.Name = path;
                storageDataObject.Path = path;
                storageDataObject.dataType = DalvoniaData.Sync;
                storageDataObject.dataObj.Add(zdataObj);
                this._FilesFoldersListColdStorage[Platform.ComputeHash(storageDataObject.Name)] = storageDataObject;
            }
            this.UpdateColdStorageBindings();
            if (this._FilesFoldersListColdStorage.Count > 0)
            {
                this.btnRemoveColdStorage.BackColor = ThemeLoader.GetColor(ColorIds.ButtonOrangeLightColor);
                this.btnRemoveColdStorage.Enabled = true;
                this.lblNoPathsXPColdStorage.Visible = false;
            }
        }

        private void lblNoPathsXPColdStorage_DragEnter(object sender, DragEventArgs e)
        {
            gvPaths_DragEnter(sender, e);
        }

        private void lblNoPathsXPColdStorage_DragDrop(object sender, DragEventArgs e)
        {
            gvPathsColdStorage_DragDrop(sender, e);
        }

        /// <summary>
        /// Drop entry points of the WX-era drop targets (SmartSelectionDialog2): dropped files, or
        /// dropped text with one path a line, join the files and folders list. The list control
        /// the drop landed on is not needed for that.
        /// </summary>
        public void DoDrop(object owner, ICollection<string> fileNames)
        {
            if (fileNames != null)
                AddPathsToSelection(fileNames);
        }

        public void DoDropText(object owner, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            List<string> paths = new List<string>();
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.Trim().Length > 0)
                    paths.Add(line.Trim());
            }
            AddPathsToSelection(paths);
        }

        /// <summary>
        /// The message the Add buttons show for a drive that may not be backed up.
        /// </summary>
        private void ShowDriveNotSupported()
        {
            string message = "IDS_DRIVE_NOT_SUPPORTED";
            if (this._settingsObj.IsPolar())
                message = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
            new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString(message, true), SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
            {
                ShowInTaskbar = true,
                StartPosition = FormStartPosition.CenterScreen
            }.ShowDialog();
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
        /// The icon the WX-era dialogs (HybridSettings, SmartSelectionDialog) set on their
        /// window: the main cloud icon the WX tray uses (DalvoniaTaskBarIcon).
        /// </summary>
        public static WX.Icon MAIN_BACKUP_DIALOG_ICON
        {
            get { return WX.Xml.XmlResource.Get().LoadIcon("cloud.ico"); }
        }

        /// <summary>
        /// Brings the window to the front and gives it the focus.
        /// </summary>
        public void FocusForm()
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
