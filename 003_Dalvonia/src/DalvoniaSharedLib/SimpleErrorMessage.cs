using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia;
using Dalvonia.Theme;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// A short error message with an OK button. A known error shows its own text (with the
    /// caller's data under it); a user-specified error shows the caller's text. A blocking
    /// message is shown modally; a non-blocking one is shown beside the program and may carry a
    /// link (SetData) that opens a product page.
    /// </summary>
    public class SimpleErrorMessage : Form
    {
        public enum SimpleError
        {
            NoErrSpecified,
            ErrorSubscription,
            ErrorGoPremium,
            ErrorServerAuthentication,
            ConnectionError,
            FrameworkError,
            UserSpecifiedError,
            PolarBuyDevices,
        }

        public enum BlockMode
        {
            Blocking,
            NonBlock,
        }

        public enum MessageButtons
        {
            ButtonsOk,
            ButtonsRetryCancel,
        }

        private readonly Form _parent;
        private readonly BlockMode _blockMode;
        private string _lastData = string.Empty;
        private int _linkId = -1;
        private DialogResult _okResult = DialogResult.OK;

        public SimpleErrorMessage(SimpleError error, string data, BlockMode mode, MessageButtons buttons, GenieLog.Logger logger = null)
            : this(null, error, data, mode, buttons, logger)
        {
        }

        public SimpleErrorMessage(Form parent, SimpleError error, string data, BlockMode mode, MessageButtons buttons, GenieLog.Logger logger)
        {
            InitializeComponent();
            _parent = parent;
            _blockMode = mode;
            InitFormFonts();
            lblInfo.Text = GetMessageText(error, data);
            _lastData = data ?? string.Empty;
            btnOk.Text = GHelper.GetResourceString("ID_OK", true);
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            if (buttons == MessageButtons.ButtonsRetryCancel)
                AddRetryCancel();
            // A non-blocking message stays above the windows it reports on until OK is pressed.
            TopMost = mode == BlockMode.NonBlock;
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
            if (logger != null)
                logger.LogToFile("Error message shown: " + lblInfo.Text);
        }

        /// <summary>
        /// The known errors show their own text and the caller's data on the next line; a
        /// user-specified (or unspecified) error shows the data alone.
        /// </summary>
        private static string GetMessageText(SimpleError error, string data)
        {
            string sId = null;
            switch (error)
            {
                case SimpleError.ErrorSubscription:
                    sId = "IDS_ERR_ONLINE_SUBSCRIPTION";
                    break;
                case SimpleError.ErrorGoPremium:
                    sId = "IDS_GO_PREMIUM";
                    break;
                case SimpleError.ErrorServerAuthentication:
                    sId = "ERR_ONLINE_AUTHENTICATION";
                    break;
                case SimpleError.ConnectionError:
                    sId = "IDS_ERR_ONLINE_CONNECTION";
                    break;
                case SimpleError.FrameworkError:
                    sId = "IDS_FRAMEWORK_ERROR";
                    break;
            }
            if (sId == null)
                return data ?? string.Empty;
            string sText = GHelper.GetResourceString(sId, true);
            return string.IsNullOrEmpty(data) ? sText : sText + Environment.NewLine + data;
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
            lblInfo.BackColor = BackColor;
            lblInfo.ForeColor = ForeColor;
            lnkInfo.LinkColor = ThemeLoader.GetColor(ColorIds.LinkColor);
            ThemeLoader.ApplyConsoleButtonColors(btnOk);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lnkInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnOk.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        #region Calls of the older front

        public void CentreOnParent()
        {
            if (_parent != null && _parent.Visible)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(_parent.Left + (_parent.Width - Width) / 2, _parent.Top + (_parent.Height - Height) / 2);
            }
            else
            {
                CentreOnScreen();
            }
        }

        public void CentreOnScreen()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        public DialogResult ShowModal()
        {
            return _parent != null && _parent.Visible ? ShowDialog(_parent) : ShowDialog();
        }

        #endregion

        /// <summary>The message text the dialog was last given (compared by the caller to reuse it).</summary>
        public string GetLastData()
        {
            return _lastData;
        }

        /// <summary>
        /// Shows the message, and under it a link with the given text that opens the page of
        /// the link id; an empty link text shows no link.
        /// </summary>
        public void SetData(string message, int linkId, string linkText)
        {
            _lastData = message ?? string.Empty;
            lblInfo.Text = _lastData;
            _linkId = linkId;
            lnkInfo.Text = linkText ?? string.Empty;
            lnkInfo.Visible = !string.IsNullOrEmpty(linkText);
        }

        private void lnkInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(_linkId, "");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = _okResult;
            Close();
        }

        /// <summary>The OK button becomes Retry (answering Retry) and a Cancel button sits beside it.</summary>
        private void AddRetryCancel()
        {
            _okResult = DialogResult.Retry;
            btnOk.Text = GHelper.GetResourceString("IDS_RETRY", true);
            btnOk.Left = 60;
            btnCancel = new Button
            {
                Name = "btnCancel",
                Text = GHelper.GetResourceString("CANCEL", true),
                Font = btnOk.Font,
                Size = btnOk.Size,
                Location = new Point(210, btnOk.Top),
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand,
                DialogResult = DialogResult.Cancel
            };
            btnCancel.FlatAppearance.BorderSize = 0;
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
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
            this.lnkInfo = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(20, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(360, 80);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkInfo.Location = new System.Drawing.Point(20, 104);
            this.lnkInfo.Name = "lnkInfo";
            this.lnkInfo.Size = new System.Drawing.Size(360, 20);
            this.lnkInfo.TabIndex = 1;
            this.lnkInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkInfo.Visible = false;
            this.lnkInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInfo_LinkClicked);
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(135, 134);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(130, 36);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(400, 186);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lnkInfo);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleErrorMessage";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblInfo;

        private LinkLabel lnkInfo;

        private Button btnOk;

        private Button btnCancel;
    }
}
