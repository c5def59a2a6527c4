using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    /// <summary>
    /// Asks for the user's own encryption password when the account policy demands one
    /// (MainSmall.VerifyPolicyEncryption). Save keeps it like EncryptionPassword does and closes
    /// with OK; Cancel closes with Cancel.
    /// </summary>
    public class PolicyEncryption : Form
    {
        private Settings _settingsObj = Settings.GetInstance();
        private ActivationManager activationManager = new ActivationManager();

        internal Label lblPassword;
        internal Label lblConfirmPassword;
        internal TextBox txtSOPassword;
        internal TextBox txtSOConfirmPassword;
        internal Button btnSave;
        internal Button btnCancel;

        public PolicyEncryption()
        {
            string fontFamily = GHelper.GetFont();
            Font font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);
            Text = GHelper.GetResourceString("APP_TITLE", true);

            lblPassword = new Label { Text = GHelper.GetResourceString("PASSWORD", true), Font = font, Location = new Point(20, 22), AutoSize = true };
            lblConfirmPassword = new Label { Text = GHelper.GetResourceString("CONFIRM_PASSWORD", true), Font = font, Location = new Point(20, 57), AutoSize = true };
            txtSOPassword = new TextBox { UseSystemPasswordChar = true, Font = font, Location = new Point(170, 20), Width = 230 };
            txtSOConfirmPassword = new TextBox { UseSystemPasswordChar = true, Font = font, Location = new Point(170, 55), Width = 230 };
            btnSave = new Button { Text = GHelper.GetResourceString("SAVE", true), Location = new Point(320, 105), Size = new Size(80, 30) };
            btnCancel = new Button { Text = GHelper.GetResourceString("CANCEL", true), Location = new Point(20, 105), Size = new Size(80, 30) };

            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            txtSOPassword.KeyDown += new KeyEventHandler(txtSOPassword_KeyDown);
            txtSOConfirmPassword.KeyDown += new KeyEventHandler(txtSOPassword_KeyDown);

            Controls.AddRange(new Control[] { lblPassword, lblConfirmPassword, txtSOPassword, txtSOConfirmPassword, btnSave, btnCancel });

            BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);
        }

        /// <summary>
        /// Both boxes must agree and hold 6 to 31 characters; the hash and the password go into
        /// the online settings, the password to the activation data, and the dialog closes with OK.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txtSOPassword.Text != txtSOConfirmPassword.Text)
            {
                MessageBox.Show(GHelper.GetResourceString("PASSWORD_DOESNT_MATCH", true));
                return;
            }
            if (txtSOPassword.Text.Length > 31 || txtSOPassword.Text.Length < 6)
            {
                MessageBox.Show(GHelper.GetResourceString("ERR_PASS_LENGTH", true));
                return;
            }
            _settingsObj._OnlineSettings.HashedEncryptionPassword = GHelper.GetSHA(txtSOPassword.Text);
            _settingsObj._OnlineSettings.EncryptionPassword = txtSOPassword.Text;
            activationManager.SetEncryptionPassword(txtSOPassword.Text);
            _settingsObj.SaveConfig();
            DialogResult = DialogResult.OK;
        }

        private void txtSOPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in a password field works like clicking Save.
            if (e.KeyCode == Keys.Enter)
                btnSave_Click(sender, null);
        }

        /// <summary>
        /// This event is called, when the user clicks [Cancel] button.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
