using System;
using System.Drawing;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Checks a user's Windows (Active Directory) password before an account that is matched to
    /// a directory user is activated on this computer.
    /// </summary>
    public static class DalvoniaPasswordCheck
    {
        /// <summary>
        /// Asks for and verifies the directory password of ClientEmail. LockUserName fixes the
        /// user name to that e-mail; AutoLogonADUser tries a password without asking; ShowDialog
        /// asks for the password and closes with OK only when the logon succeeds.
        /// </summary>
        public class DalvoniaServerAuth : Form
        {
            private const int LOGON32_LOGON_NETWORK = 3;
            private const int LOGON32_PROVIDER_DEFAULT = 0;

            [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

            [DllImport("kernel32.dll", SetLastError = true)]
            private static extern bool CloseHandle(IntPtr hObject);

            private readonly TextBox txtUserName;
            private readonly TextBox txtPassword;
            private readonly Label lblError;
            private readonly Button btnOk;
            private readonly Button btnCancel;

            /// <summary>Verify the user's own credentials (the client's), not a stored service account.</summary>
            public bool ClientVerify { get; set; }

            /// <summary>The user's e-mail, which is the directory user name (UPN).</summary>
            public string ClientEmail { get; set; }

            public DalvoniaServerAuth()
            {
                Text = "Windows password";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                MinimizeBox = false;
                MaximizeBox = false;
                ClientSize = new Size(360, 150);

                Label lblUser = new Label() { Text = "User name:", Location = new Point(12, 16), Size = new Size(90, 20) };
                txtUserName = new TextBox() { Location = new Point(108, 12), Size = new Size(240, 22) };
                Label lblPassword = new Label() { Text = "Password:", Location = new Point(12, 48), Size = new Size(90, 20) };
                txtPassword = new TextBox() { Location = new Point(108, 44), Size = new Size(240, 22), UseSystemPasswordChar = true };
                lblError = new Label() { Location = new Point(12, 78), Size = new Size(336, 20), ForeColor = Color.Firebrick };
                btnOk = new Button() { Text = "OK", Location = new Point(186, 110), Size = new Size(75, 28) };
                btnCancel = new Button() { Text = "Cancel", Location = new Point(273, 110), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
                btnOk.Click += new EventHandler(btnOk_Click);

                Controls.AddRange(new Control[] { lblUser, txtUserName, lblPassword, txtPassword, lblError, btnOk, btnCancel });
                AcceptButton = btnOk;
                CancelButton = btnCancel;
            }

            /// <summary>
            /// Fixes the user name to ClientEmail. Returns false, and fixes nothing, when
            /// ClientEmail is not an e-mail address.
            /// </summary>
            public bool LockUserName()
            {
                if (!IsEmail(ClientEmail))
                    return false;

                txtUserName.Text = ClientEmail.Trim();
                txtUserName.ReadOnly = true;
                return true;
            }

            /// <summary>Logs the user on with the password, without showing the dialog.</summary>
            public bool AutoLogonADUser(string password)
            {
                return TryLogon(txtUserName.ReadOnly ? txtUserName.Text : ClientEmail, password);
            }

            private void btnOk_Click(object sender, EventArgs e)
            {
                if (TryLogon(txtUserName.Text, txtPassword.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                lblError.Text = "The user name or password is incorrect.";
                txtPassword.SelectAll();
                txtPassword.Focus();
            }

            /// <summary>
            /// A network logon of the directory user (name as user@domain or domain\user). Where
            /// Windows logon is not available the logon fails.
            /// </summary>
            private static bool TryLogon(string userName, string password)
            {
                if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(password))
                    return false;

                string user = userName.Trim();
                string domain = null;
                int slash = user.IndexOf('\\');
                if (slash > 0)
                {
                    domain = user.Substring(0, slash);
                    user = user.Substring(slash + 1);
                }

                try
                {
                    IntPtr token;
                    if (!LogonUser(user, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                        return false;
                    CloseHandle(token);
                    return true;
                }
                catch (DllNotFoundException)
                {
                    return false;
                }
                catch (EntryPointNotFoundException)
                {
                    return false;
                }
            }

            private static bool IsEmail(string value)
            {
                if (String.IsNullOrWhiteSpace(value))
                    return false;
                try
                {
                    MailAddress address = new MailAddress(value.Trim());
                    return address.Address == value.Trim() && address.Host.Contains(".");
                }
                catch (FormatException)
                {
                    return false;
                }
            }
        }
    }
}
