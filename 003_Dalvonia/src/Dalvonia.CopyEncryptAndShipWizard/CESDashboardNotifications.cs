using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.CopyEncryptAndShipWizard
{
    /// <summary>
    /// Tells the user about the copy-encrypt-and-ship drive: the copy is complete, or the drive
    /// has run out of space. "Ship device" ends the copying (the caller stops the job when
    /// IsShipDevice is true); "Close" leaves it running. Closing the notice resets the online
    /// error that raised it.
    /// </summary>
    public class CESDashboardNotifications : Form
    {
        public enum Mode
        {
            ModeComplete,
            ModeLowSpace,
        }

        public delegate void ResetCESError();
        public event ResetCESError eventResetCESError;

        private bool _bShipDevice;

        public CESDashboardNotifications(Mode mode)
        {
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            string sDrive = Settings.GetInstance()._DalvoniaCESConfig.CESDrive;
            lblInfo.Text = mode == Mode.ModeLowSpace
                ? string.Format(GHelper.GetResourceString("IDS_ERR_CES_FULL_TT", true), sDrive)
                : string.Format(GHelper.GetResourceString("IDS_CES_COMPLETE", true), sDrive);
            btnShip.Text = GHelper.GetResourceString("IDS_CES_SHIP_DEVICE", true);
            btnClose.Text = GHelper.GetResourceString("DISMISS", true);
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>True when the user chose to ship the drive.</summary>
        public bool IsShipDevice()
        {
            return _bShipDevice;
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        private void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.Light_Bk_Color);
            ForeColor = ThemeLoader.GetColor(ColorIds.Light_Fore_Color);
            lblInfo.ForeColor = ForeColor;
            ThemeLoader.ApplyConsoleButtonColors(btnShip, btnClose);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnShip.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnClose.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void btnShip_Click(object sender, EventArgs e)
        {
            _bShipDevice = true;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (eventResetCESError != null)
                eventResetCESError();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= OnThemeChanged;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnShip = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(40, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(320, 80);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            foreach (System.Windows.Forms.Button button in new[] { this.btnShip, this.btnClose })
            {
                button.Cursor = System.Windows.Forms.Cursors.Hand;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.Size = new System.Drawing.Size(130, 36);
                button.UseVisualStyleBackColor = false;
            }
            this.btnShip.Location = new System.Drawing.Point(40, 116);
            this.btnShip.Name = "btnShip";
            this.btnShip.TabIndex = 1;
            this.btnShip.Click += new System.EventHandler(this.btnShip_Click);
            this.btnClose.Location = new System.Drawing.Point(230, 116);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 2;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(400, 168);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnShip);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CESDashboardNotifications";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblInfo;

        private Button btnShip;

        private Button btnClose;
    }
}
