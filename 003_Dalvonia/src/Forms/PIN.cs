using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    /// <summary>
    /// The passcode dialog.
    /// Asking (bSetMode false): the typed code must be the saved one (config PassCode); OK when
    /// it is, Abort after <see cref="MAX_ATTEMPTS"/> wrong codes, so the caller can lock the
    /// program for a while.
    /// Setting (bSetMode true): with no current code, a new code typed twice is given back in
    /// <see cref="PassCode"/>; with a current code, that code must be typed to turn it off.
    /// </summary>
    public class PIN : Form
    {
        /// <summary>Wrong codes allowed before the dialog gives up.</summary>
        public const int MAX_ATTEMPTS = 5;

        readonly bool m_bSetMode;
        readonly string m_sCurrentPassCode;
        int m_nFailedAttempts;

        #region Controls
        readonly Label lblPassCode = new Label();
        readonly TextBox txtPassCode = new TextBox();
        readonly Label lblConfirm = new Label();
        readonly TextBox txtConfirm = new TextBox();
        readonly Button btnOK = new Button();
        readonly Button btnCancel = new Button();
        #endregion

        public PIN(bool bSetMode, string sCurrentPassCode)
        {
            m_bSetMode = bSetMode;
            m_sCurrentPassCode = sCurrentPassCode ?? string.Empty;
            InitializeComponent();
        }

        /// <summary>The code typed, once the dialog closed with OK.</summary>
        public string PassCode { get; private set; }

        bool IsNewCode
        {
            get { return m_bSetMode && m_sCurrentPassCode.Length == 0; }
        }

        void InitializeComponent()
        {
            Text = GHelper.GetResourceString("APP_TITLE", true);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = true;
            ClientSize = new Size(320, IsNewCode ? 150 : 110);

            lblPassCode.Text = GHelper.GetResourceString(IsNewCode ? "PASSWORD" : "IDS_ENTER_PASSCODE", true);
            lblPassCode.Location = new Point(12, 12);
            lblPassCode.Size = new Size(296, 18);
            txtPassCode.Name = "txtPassCode";
            txtPassCode.UseSystemPasswordChar = true;
            txtPassCode.Location = new Point(12, 32);
            txtPassCode.Size = new Size(296, 22);
            txtPassCode.TextChanged += new EventHandler(txtPassCode_TextChanged);
            Controls.Add(lblPassCode);
            Controls.Add(txtPassCode);

            if (IsNewCode)
            {
                lblConfirm.Text = GHelper.GetResourceString("CONFIRM_PASSWORD", true);
                lblConfirm.Location = new Point(12, 60);
                lblConfirm.Size = new Size(296, 18);
                txtConfirm.Name = "txtConfirm";
                txtConfirm.UseSystemPasswordChar = true;
                txtConfirm.Location = new Point(12, 80);
                txtConfirm.Size = new Size(296, 22);
                Controls.Add(lblConfirm);
                Controls.Add(txtConfirm);
            }

            btnOK.Name = "btnOK";
            btnOK.Text = GHelper.GetResourceString("DONE", true);
            btnOK.Enabled = false;
            btnOK.Location = new Point(152, ClientSize.Height - 36);
            btnOK.Size = new Size(75, 26);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = GHelper.GetResourceString("CANCEL", true);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, ClientSize.Height - 36);
            btnCancel.Size = new Size(75, 26);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        void txtPassCode_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = txtPassCode.Text.Length > 0;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            if (IsNewCode)
            {
                if (txtPassCode.Text != txtConfirm.Text)
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("PASSWORD_DOESNT_MATCH", true), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                PassCode = txtPassCode.Text;
                DialogResult = DialogResult.OK;
                return;
            }

            string sExpected = m_bSetMode ? m_sCurrentPassCode : Settings.GetInstance()._Configurations.PassCode;
            if (!string.IsNullOrEmpty(sExpected) && txtPassCode.Text == sExpected)
            {
                PassCode = txtPassCode.Text;
                DialogResult = DialogResult.OK;
                return;
            }

            m_nFailedAttempts++;
            if (!m_bSetMode && m_nFailedAttempts >= MAX_ATTEMPTS)
            {
                DialogResult = DialogResult.Abort;
                return;
            }
            txtPassCode.Text = string.Empty;
            string sWarning = m_bSetMode ? GHelper.GetResourceString("ERR_INVALID_PASSWORD", true)
                : string.Format(GHelper.GetResourceString("IDS_INVALID_PASSCODE_WARNING", true), MAX_ATTEMPTS - m_nFailedAttempts);
            GHelper.GMessageBox(sWarning, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
