/*
 * Shows a small warning window for one of several account states: trial ending or ended, account
 * expired, storage quota or upload limit exceeded, storage running low, or a free-user drop. The
 * constructor stores the mode and remaining days, builds the controls, then runs InitFonts,
 * InitMain and LoadColor in that order. InitMain picks the header, message and button texts from
 * the mode and the admin flag, chooses error or warning styling, and adjusts the layout. The
 * button opens the upgrade-account link and then closes the window; the remind-me link only closes
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DalvoniaSharedLib;

namespace Dalvonia
{
    public class TrialReminderToast : Form
    {
        #region Colors
        /// <summary>
        /// Field initializers run before the constructor body, so both theme colors are read once
        /// per window. InitMain applies clrError to the header for failure modes and clrWarning for
        /// the rest.
        /// </summary>
        System.Drawing.Color clrWarning = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastHeaderColor);
        System.Drawing.Color clrError = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastHeaderColor_2);
        #endregion

        /// <summary>
        /// Dalvonia activation state
        /// </summary>
        DalvoniaErrorCodes _activationState = DalvoniaErrorCodes.Code_4015;

        /// <summary>
        /// Selects every text and style choice in InitMain's switch, which has a case for each of
        /// these values. A value outside the enum leaves all three texts empty and keeps the error
        /// styling.
        /// </summary>
        public enum Mode
        {
            TrialExpired,
            HotQuotaExceeded,
            ColdQuotaExceeded,
            AccountExpired,
            HotStorageLow,
            ColdStorageLow,
            FreeUsersDrop,
            DailyUploadLimitExceeded,
            MonthlyUploadLimitExceeded,
            DailyColdUploadLimitExceeded,
            MonthlyColdUploadLimitExceeded,
        }

        /// <summary>
        /// Read only in the TrialExpired case, where zero or less means the trial has already
        /// ended.
        /// </summary>
        private int DaysLeft { get; set; }
        private Mode _mode { get; set; }

        #region components
        private IContainer components;
        public System.Windows.Forms.Panel pnlTrialReminder;
        private System.Windows.Forms.Label headerText;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.LinkLabel lnkRemindMe;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Label lblFooterText;
        private System.Windows.Forms.Button btnMoreStorage;
        private System.Windows.Forms.Label lblInfo;

        private System.Windows.Forms.PictureBox imgBox;
        #endregion


        /// <summary>
        /// Replaces the designer's fonts with the family from GHelper.GetFont, keeping each
        /// control's size and weight. It must run before InitMain, because InitMain may set
        /// headerText to a 14pt regular font, and running InitFonts afterwards would undo that.
        /// </summary>
        private void InitFonts()
        {
            string family = GHelper.GetFont();
            headerText.Font = new System.Drawing.Font(family, 16f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblInfo.Font = new System.Drawing.Font(family, 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            btnMoreStorage.Font = new System.Drawing.Font(family, 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            lnkRemindMe.Font = new System.Drawing.Font(family, 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            lblFooterText.Font = new System.Drawing.Font(family, 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        }

        private void InitMain()
        {
            string infoMsg = "";
            string btnText = "";
            string headerMsg = "";
            // Starts as true, so a mode shows error styling unless its case clears the flag. The
            // cases that clear it are TrialExpired with days remaining, HotStorageLow,
            // ColdStorageLow and FreeUsersDrop.
            bool hotFailure = true;
            // Chooses the AccountExpired message and decides below whether the action button is
            // shown.
            bool isAdmin = Settings.GetInstance()._OnlineSettings.IsAdmin;

            switch (_mode)
            {
                case TrialReminderToast.Mode.TrialExpired:
                    btnText = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                    headerMsg = GHelper.GetResourceString("IDS_TRIAL_EXPIRED", true);
                    // With DaysLeft = 3, the will-expire text is formatted with 3 as its first
                    // argument and the header gets warning styling. With 0 or a negative value,
                    // the expired text is shown with error styling.
                    if (DaysLeft <= 0)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_TRIAL_EXPIRED", true);
                    }
                    else
                    {
                        hotFailure = false;
                        infoMsg = String.Format(GHelper.GetResourceString("IDS_TRIAL_WILL_EXPIRE", true), DaysLeft);
                    }
                    break;

                case TrialReminderToast.Mode.AccountExpired:
                    btnText = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                    headerMsg = GHelper.GetResourceString("IDS_STATUS_ACCOUNT_EXPIRED", true);
                    // In this case the admin and non-admin branches load different resource keys;
                    // in the cases below, both branches load the same key.
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_SUB", true);
                    }
                    break;

                case TrialReminderToast.Mode.ColdQuotaExceeded:
                    btnText = GHelper.GetResourceString("IDS_GET_SPACE", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                    }
                    break;

                case TrialReminderToast.Mode.DailyColdUploadLimitExceeded:
                    btnText = GHelper.GetResourceString("IDS_CONTACT_US", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_COLD_DAILY_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_COLD_DAILY_QUOTA_EXCEEDED", true);
                    }
                    break;
                case TrialReminderToast.Mode.MonthlyColdUploadLimitExceeded:
                    btnText = GHelper.GetResourceString("IDS_CONTACT_US", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_COLD_MONTHLY_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_COLD_MONTHLY_QUOTA_EXCEEDED", true);
                    }
                    break;
                case TrialReminderToast.Mode.HotQuotaExceeded:
                    btnText = GHelper.GetResourceString("IDS_GET_SPACE", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_QUOTA_EXCEEDED", true);
                    }
                    break;
                case TrialReminderToast.Mode.DailyUploadLimitExceeded:
                    btnText = GHelper.GetResourceString("IDS_CONTACT_US", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_HOT_DAILY_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_HOT_DAILY_QUOTA_EXCEEDED", true);
                    }
                    break;
                case TrialReminderToast.Mode.MonthlyUploadLimitExceeded:
                    btnText = GHelper.GetResourceString("IDS_CONTACT_US", true);
                    headerMsg = GHelper.GetResourceString("IDS_DATA_RISK", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_HOT_MONTHLY_QUOTA_EXCEEDED", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_HOT_MONTHLY_QUOTA_EXCEEDED", true);
                    }
                    break;
                // The low-storage modes, including FreeUsersDrop, share one set of texts and use
                // warning styling.
                case TrialReminderToast.Mode.HotStorageLow:
                    hotFailure = false;
                    btnText = GHelper.GetResourceString("IDS_GET_SPACE", true);
                    headerMsg = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    break;

                case TrialReminderToast.Mode.ColdStorageLow:
                    hotFailure = false;
                    btnText = GHelper.GetResourceString("IDS_GET_SPACE", true);
                    headerMsg = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    break;
                case TrialReminderToast.Mode.FreeUsersDrop:
                    hotFailure = false;
                    btnText = GHelper.GetResourceString("IDS_GET_SPACE", true);
                    headerMsg = GHelper.GetResourceString("IDS_LOW_STORAGE", true);
                    if (isAdmin)
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    else
                    {
                        infoMsg = GHelper.GetResourceString("IDS_LOW_STORAGE_INFO", true);
                    }
                    break;
            }
            lblInfo.Text = infoMsg;
            headerText.Text = headerMsg;
            btnMoreStorage.Text = btnText;
            // Outside FreeUsersDrop, non-admins lose the button, and the remind-me link moves up
            // into the button's slot (from 158 to 122 in the designer layout) so no gap is left.
            // FreeUsersDrop always shows the button.
            if (_mode != Mode.FreeUsersDrop)
            {
                if (isAdmin)
                    btnMoreStorage.Visible = true;
                else
                {
                    btnMoreStorage.Visible = false;
                    lnkRemindMe.Top = btnMoreStorage.Top;
                }
            }
            else
            {
                btnMoreStorage.Visible = true;
            }

            // The header color and the icon are chosen together, so error and warning looks never
            // mix.
            if (hotFailure)
            {
                pnlHeader.BackColor = clrError;
                imgBox.Image = GHelper.GetResourceImage("POPUP_ERROR", this);
            }
            else
            {
                pnlHeader.BackColor = clrWarning;
                imgBox.Image = GHelper.GetResourceImage("POPUP_WARNING", this);
            }

            lnkRemindMe.Text = GHelper.GetResourceString("UPDATE_LATER", true);

            // The layout assumes a 300-pixel panel with 25 pixels of margin, so any header wider
            // than 275 pixels counts as too wide.
            int pnlWidth = 300;

            int defaultSize = pnlWidth - 25;

            // Shifts the footer text 5 pixels left of its designer position; this runs once per
            // window.
            lblFooterText.Left -= 5;
            lblFooterText.Text = GHelper.GetResourceString("APP_TITLE", true).ToUpperInvariant();

            // For a wide header, the font drops to 14pt regular and the panel grows to the header
            // width plus 25. For example, a 320-pixel header gives a 345-pixel panel.
            if (headerText.Width > defaultSize)
            {
                headerText.Font = new System.Drawing.Font(GHelper.GetFont(), 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                pnlWidth = headerText.Width + 25;
                pnlTrialReminder.Width = pnlWidth;
            }

            // Centering uses the panel width after any widening. For example, a 299-pixel panel
            // and a 170-pixel button give a left edge of 64, since integer division drops the half
            // pixel.
            lnkRemindMe.Left = (pnlTrialReminder.Width - lnkRemindMe.Width) / 2;
            btnMoreStorage.Left = (pnlTrialReminder.Width - btnMoreStorage.Width) / 2;
        }

        /// <summary>
        /// Load controls color
        /// </summary>
        private void LoadColor()
        {
            // Runs after InitializeComponent, so these theme colors replace the designer colors
            // for the body, footer and link. pnlHeader is left alone, so the color InitMain chose
            // stays.
            pnlTrialReminder.BackColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyColor);
            pnlTrialReminder.ForeColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyFontColor);

            lblInfo.BackColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyColor);
            lblInfo.ForeColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyFontColor);

            pnlFooter.BackColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastFooterColor);
            pnlFooter.ForeColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyFontColor);

            lblFooterText.BackColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastFooterColor);
            lblFooterText.ForeColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastBodyFontColor);

            lnkRemindMe.LinkColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastLinkColor);
            lnkRemindMe.VisitedLinkColor = global::Dalvonia.Theme.ThemeLoader.GetColor(global::Dalvonia.Theme.ColorIds.TrialReminderToastLinkVisitedColor);
        }

        #region Callbacks
        public delegate void DontShowAgainCheckChangedDelegate(bool Checked);
        public event DontShowAgainCheckChangedDelegate DontShowAgainCheckChanged;
        #endregion

        #region Events

        /// <summary>
        /// Opens the upgrade-account link with an empty second argument.
        /// </summary>
        private void lnkMain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId((int)LinkBuilder.AppLinks.UpgradeAccount, "");
        }

        /// <summary>
        /// Keeps the last reported activation result, overwriting any earlier value.
        /// </summary>
        void activationManager__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            _activationState = errorCode;
        }

        private void BackupNotConfigured_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// FindForm returns the form that contains the link, which is this window, so a click
        /// closes the toast. The event arguments are not used, which lets btnMoreStorage_Click pass
        /// null.
        /// </summary>
        private void lnkRemindMe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lnkRemindMe.FindForm().Close();
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The order matters. The mode and days must be stored before InitMain reads them, the
        /// controls must exist before any Init method touches them, and InitFonts must come before
        /// InitMain.
        /// </summary>
        public TrialReminderToast(Mode mode, int remainigDays)
        {
            _mode = mode;
            this.DaysLeft = remainigDays;
            InitializeComponent();
            InitFonts();
            InitMain();
            LoadColor();
        }

        #endregion

        /// <summary>
        /// The container is disposed only on an explicit Dispose (disposing is true) and only when
        /// it was created. Base disposal runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the 299x210 reminder panel sits at (12,12) inside the form, with the
        /// header, icon, message, button, link and footer placed inside it. The texts, fonts and
        /// colors set here are only starting values; the constructor's later steps replace most of
        /// them. Suspending layout while the controls are configured defers layout work until the
        /// matching resume calls at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialReminderToast));
            this.pnlTrialReminder = new System.Windows.Forms.Panel();
            this.lnkRemindMe = new System.Windows.Forms.LinkLabel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.lblFooterText = new System.Windows.Forms.Label();
            this.btnMoreStorage = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.imgBox = new System.Windows.Forms.PictureBox();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.headerText = new System.Windows.Forms.Label();
            this.pnlTrialReminder.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgBox)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTrialReminder
            // 
            this.pnlTrialReminder.BackColor = System.Drawing.Color.White;
            this.pnlTrialReminder.Controls.Add(this.lnkRemindMe);
            this.pnlTrialReminder.Controls.Add(this.pnlFooter);
            this.pnlTrialReminder.Controls.Add(this.btnMoreStorage);
            this.pnlTrialReminder.Controls.Add(this.lblInfo);
            this.pnlTrialReminder.Controls.Add(this.imgBox);
            this.pnlTrialReminder.Controls.Add(this.pnlHeader);
            this.pnlTrialReminder.Location = new System.Drawing.Point(12, 12);
            this.pnlTrialReminder.Name = "pnlTrialReminder";
            this.pnlTrialReminder.Size = new System.Drawing.Size(299, 210);
            this.pnlTrialReminder.TabIndex = 0;
            // 
            // lnkRemindMe
            // 
            this.lnkRemindMe.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkRemindMe.AutoSize = true;
            this.lnkRemindMe.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkRemindMe.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkRemindMe.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkRemindMe.Location = new System.Drawing.Point(98, 158);
            this.lnkRemindMe.Name = "lnkRemindMe";
            this.lnkRemindMe.Size = new System.Drawing.Size(90, 13);
            this.lnkRemindMe.TabIndex = 17;
            this.lnkRemindMe.TabStop = true;
            this.lnkRemindMe.Text = "Remind me later";
            this.lnkRemindMe.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lnkRemindMe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRemindMe_LinkClicked);
            // 
            // pnlFooter
            // 
            this.pnlFooter.AutoSize = true;
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(182)))), ((int)(((byte)(182)))));
            this.pnlFooter.Controls.Add(this.lblFooterText);
            this.pnlFooter.Location = new System.Drawing.Point(-101, 186);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(767, 24);
            this.pnlFooter.TabIndex = 16;
            // 
            // lblFooterText
            // 
            this.lblFooterText.AutoSize = true;
            this.lblFooterText.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblFooterText.Location = new System.Drawing.Point(237, 0);
            this.lblFooterText.Name = "lblFooterText";
            this.lblFooterText.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblFooterText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFooterText.Size = new System.Drawing.Size(160, 21);
            this.lblFooterText.TabIndex = 0;
            this.lblFooterText.Text = "DALVONIA INTELLIGENT";
            this.lblFooterText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnMoreStorage
            // 
            this.btnMoreStorage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(151)))), ((int)(((byte)(110)))));
            this.btnMoreStorage.FlatAppearance.BorderSize = 0;
            this.btnMoreStorage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoreStorage.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnMoreStorage.ForeColor = System.Drawing.Color.White;
            this.btnMoreStorage.Location = new System.Drawing.Point(62, 122);
            this.btnMoreStorage.Name = "btnMoreStorage";
            this.btnMoreStorage.Size = new System.Drawing.Size(170, 30);
            this.btnMoreStorage.TabIndex = 15;
            this.btnMoreStorage.Text = "GET MORE STORAGE";
            this.btnMoreStorage.UseVisualStyleBackColor = false;
            this.btnMoreStorage.Click += new System.EventHandler(this.btnMoreStorage_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblInfo.Location = new System.Drawing.Point(71, 43);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(226, 76);
            this.lblInfo.TabIndex = 14;
            this.lblInfo.Text = "You are running low on backup storage space";
            // 
            // imgBox
            // 
            this.imgBox.Image = ((System.Drawing.Image)(resources.GetObject("imgBox.Image")));
            this.imgBox.Location = new System.Drawing.Point(5, 43);
            this.imgBox.Name = "imgBox";
            this.imgBox.Size = new System.Drawing.Size(62, 56);
            this.imgBox.TabIndex = 13;
            this.imgBox.TabStop = false;
            // 
            // pnlHeader
            // 
            this.pnlHeader.AutoSize = true;
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(145)))), ((int)(((byte)(65)))));
            this.pnlHeader.Controls.Add(this.headerText);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(864, 35);
            this.pnlHeader.TabIndex = 12;
            // 
            // headerText
            // 
            this.headerText.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            this.headerText.ForeColor = System.Drawing.Color.White;
            this.headerText.Location = new System.Drawing.Point(27, 0);
            this.headerText.MaximumSize = new System.Drawing.Size(0, 55);
            this.headerText.Name = "headerText";
            this.headerText.Size = new System.Drawing.Size(0, 30);
            this.headerText.TabIndex = 11;
            this.headerText.Text = "Backup storage is low";
            this.headerText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TrialReminderToast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(938, 551);
            this.Controls.Add(this.pnlTrialReminder);
            this.Name = "TrialReminderToast";
            this.Text = "BackupNotConfigured";
            this.Load += new System.EventHandler(this.BackupNotConfigured_Load);
            this.pnlTrialReminder.ResumeLayout(false);
            this.pnlTrialReminder.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgBox)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Both branches open the same upgrade-account link, so the mode does not change where the
        /// click goes. The window then closes through the remind-me handler, which ignores its null
        /// event arguments.
        /// </summary>
        private void btnMoreStorage_Click(object sender, EventArgs e)
        {
            if (_mode != Mode.FreeUsersDrop)
            {
                LinkBuilder.GetInstance().GoLinkId((int)LinkBuilder.AppLinks.UpgradeAccount, "");
            }
            else
            {
                LinkBuilder.GetInstance().GoLinkId((int)LinkBuilder.AppLinks.UpgradeAccount, "");
            }
            lnkRemindMe_LinkClicked(sender, null);
        }

    }

}
