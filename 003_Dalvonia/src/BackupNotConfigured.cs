/*
 * Shows a small themed form saying backup is not configured, with a link that opens the dashboard
 * and a "do not show again" checkbox. The constructor builds the designer controls, swaps their
 * text and fonts for resource strings and the GHelper font, then applies theme colours. Clicking
 * the link starts a foreground thread that asks ActivationManager for the activation state, maps
 * it to a MainSmall view mode, has the tray open the dashboard in that mode, then raises
 * ConfigureBackupClicked. Checkbox changes go out through DontShowAgainCheckChanged, and a
 * registry setting decides whether the checkbox is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DalvoniaSharedLib;
using Dalvonia.Forms;

namespace Dalvonia
{
    public partial class BackupNotConfigured : Form
    {
        /// <summary>
        /// Kept so a click while a dashboard thread is still alive starts no second one.
        /// </summary>
        private Thread _openDashThread;

        public delegate void DontShowAgainCheckChangedDelegate(bool Checked);
        public event DontShowAgainCheckChangedDelegate DontShowAgainCheckChanged;

        public delegate void ConfigureBackupClickedDelegate();
        public event ConfigureBackupClickedDelegate ConfigureBackupClicked;

        /// <summary>
        /// OpenDashboard reads this right after GetActivationState. Whatever the callback has
        /// stored by then picks the mode, and the initial value maps to ModeAuthenitcation. The
        /// field keeps its last value across clicks.
        /// </summary>
        private DalvoniaErrorCodes _activationState = DalvoniaErrorCodes.IDS_ERR_ACTIVATION_EMAIL_NOT_ACCESSIBLE;

        /// <summary>
        /// InitializeComponent must run first because the other steps assign to its controls.
        /// LoadColor runs last, so its theme ForeColor replaces the grey that InitMain gives
        /// productLabel.
        /// </summary>
        public BackupNotConfigured()
        {
            InitializeComponent();
            InitFonts();
            InitMain();
            LoadColor();
        }

        private void InitFonts()
        {
            string font = GHelper.GetFont();
            lnkMain.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);            
            ckbDontShow.Font = new System.Drawing.Font(font, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        }

        private void InitMain()
        {
            string Text1 = GHelper.GetResourceString("IDS_BACKUP_NOT_CONFIGURED", true);
            string Text2 = GHelper.GetResourceString("IDS_CLICK_TO_CONFIGURE", true);
            this.lnkMain.Text = Text1 + "\n" + Text2;
            // The link area starts at offset Text1.Length and spans Text2.Length characters, so
            // the clickable part falls on the second message, not on Text1.
            this.lnkMain.LinkArea = new LinkArea(Text1.Length, Text2.Length);

            //Title Label
            int defaultWidth = 230;
            // 205 is the designer panel width of 230 minus a 25-pixel margin, the room the 30pt
            // title may take.
            int finalWidth = defaultWidth - 25;

            this.productLabel.Text = GHelper.GetResourceString("APP_TITLE", true);
            this.productLabel.ForeColor = Color.FromArgb(0x6A, 0x6A, 0x6A);
            this.productLabel.Font = new System.Drawing.Font(GHelper.GetFont(), 30f, FontStyle.Regular, GraphicsUnit.Point);
            // The AutoSize label re-measures when its font changes. If the 30pt title is too wide,
            // it drops to 14pt and the panel grows to fit. For example, a 14pt width of 220 gives
            // 245, so the panel becomes 245; a width of 150 gives 175, so the panel stays at 230.
            if (this.productLabel.Width > finalWidth)
            {
                this.productLabel.Font = new System.Drawing.Font(GHelper.GetFont(), 14f, FontStyle.Regular, GraphicsUnit.Point);
                int currentWidth = this.productLabel.Width + 25;
                defaultWidth = currentWidth >= defaultWidth ? currentWidth : defaultWidth;
                this.pnlNotConfigured.Width = defaultWidth;
                this.productLabel.Left = 5;
            }

            //Check uses not to show again this message
            this.ckbDontShow.Text = GHelper.GetResourceString("DONT_SHOW_THIS_AGAIN", true);
            // The checkbox is hidden only when the registry value is exactly "0". A missing value
            // (null) is not equal to "0", so it shows.
            this.ckbDontShow.Visible = (string)Settings.GetInstance().GetValue("AppConfig:ShowDNSTAInConfigToast", Settings.SettingsType.CLIENTSYSTEM_REGISTRY) != "0";
        }

        private void LoadColor()
        {
            this.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.BackColor);
            this.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.ForeColor);

            this.pnlNotConfigured.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.BackColor);
            this.pnlNotConfigured.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.ForeColor);

            this.productLabel.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.BackColor);
            this.productLabel.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.ForeColor);

            this.lnkMain.LinkColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.LinkTO);
            this.lnkMain.VisitedLinkColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.LinkClicked);

            this.ckbDontShow.BackColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.CheckBoxBackColor);
            this.ckbDontShow.ForeColor = Theme.ThemeLoader.GetColor(Theme.ColorIds.CheckBoxForeColor);            
        }

        /// <summary>
        /// Passes the new checked state to subscribers; with none attached, nothing happens.
        /// </summary>
        private void ckbDontShow_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DontShowAgainCheckChanged != null)
                this.DontShowAgainCheckChanged(ckbDontShow.Checked);
        }

        private void lnkMain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Switches the UI thread that handles the click to the invariant culture; it stays
            // that way after the handler returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");

            // Starts a thread only if none exists or the last one has finished, so clicks during a
            // run are ignored.
            if (_openDashThread == null || !_openDashThread.IsAlive)
            {
                _openDashThread = new Thread(OpenDashboard);
                // A foreground thread keeps the process alive until OpenDashboard returns.
                _openDashThread.IsBackground = false;
                _openDashThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread, not the UI thread, so the tray call and the event below both
        /// start from there.
        /// </summary>
        private void OpenDashboard()
        {
            ActivationManager activationManager = new ActivationManager();
            activationManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(activationManager__actionComplete);
            activationManager.GetActivationState(DalvoniaErrorCodes.IDS_SUCCESS);
            MainSmall.ViewModes viewMode = MainSmall.ViewModes.DetermineMode;
            // Maps activation codes to dashboard modes. Email not accessible and anonymous not
            // existing go to authentication, pending activation and no plan go to verification, no
            // backup account goes to smart selection, and no encryption goes to security setup.
            // Any other code lets the dashboard decide.
            switch (_activationState)
            {
                case DalvoniaErrorCodes.IDS_ERR_ACTIVATION_EMAIL_NOT_ACCESSIBLE:
                    viewMode = MainSmall.ViewModes.ModeAuthenitcation;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ACTIVATION_PENDING:
                    viewMode = MainSmall.ViewModes.ModeVerification;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_PLAN_NOT_SELECTED:
                    viewMode = MainSmall.ViewModes.ModeVerification;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_ACTIVATION_ANONYMOUS_NOT_EXISTS:
                    viewMode = MainSmall.ViewModes.ModeAuthenitcation;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_BACKUP_ACCOUNT_NOT_SET:
                    viewMode = MainSmall.ViewModes.ModeSmartSelection;
                    break;
                case DalvoniaErrorCodes.IDS_ERR_BACKUP_ENCRYPTION_NOT_SET:
                    viewMode = MainSmall.ViewModes.ModeSetSecurity;
                    break;
                default:
                    viewMode = MainSmall.ViewModes.DetermineMode;
                    break;
            }

            DalvoniaGUI.sysTray.OpenDashExt(viewMode);

            // Delegate BeginInvoke runs the handler on a thread-pool thread without waiting, so
            // handlers must marshal to the UI thread before touching controls.
            if (this.ConfigureBackupClicked != null)
                this.ConfigureBackupClicked.BeginInvoke(null, null);
        }

        /// <summary>
        /// Activation callback; it only records the code for OpenDashboard's switch.
        /// </summary>
        private void activationManager__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            _activationState = errorCode;
        }

        private void BackupNotConfigured_Load(object sender, EventArgs e)
        {
            // Reads the same setting again on Load, so a change made between construction and
            // first display is picked up.
            this.ckbDontShow.Visible = (string)Settings.GetInstance().GetValue("AppConfig:ShowDNSTAInConfigToast", Settings.SettingsType.CLIENTSYSTEM_REGISTRY) != "0";
        }
    }
}
