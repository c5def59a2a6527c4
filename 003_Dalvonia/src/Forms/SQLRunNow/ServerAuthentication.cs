using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.SQLBackupManager;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.SQLRunNow
{
    /// <summary>
    /// Logs in to a SQL server: the server (one of the servers found on this computer, or typed)
    /// and Windows or SQL Server authentication, the latter with a login and password. OK
    /// answers OK only with a server named and, for SQL Server authentication, a login; the
    /// caller then reads Server, Authentication, Login and Password.
    /// </summary>
    public class ServerAuthentication : Form
    {
        public ServerAuthentication(string[] serverNames)
        {
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            lblServer.Text = GHelper.GetResourceString("SERVER_NAME", true);
            rdbWindows.Text = GHelper.GetResourceString("IDS_WINDOWS_AUTHENTICATION", true);
            rdbSqlServer.Text = GHelper.GetResourceString("IDS_SQL_SERVER_AUTHENTICATION", true);
            lblLogin.Text = GHelper.GetResourceString("LBLUSERNAME", true);
            lblPassword.Text = GHelper.GetResourceString("LBLPASSWORD", true);
            btnOk.Text = GHelper.GetResourceString("ID_OK", true);
            btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
            if (serverNames != null)
                cmbServer.Items.AddRange(serverNames);
            if (cmbServer.Items.Count > 0)
                cmbServer.SelectedIndex = 0;
            rdbWindows.Checked = true;
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        public string Server
        {
            get { return cmbServer.Text.Trim(); }
        }

        public SharedClass.AuthenticationType Authentication
        {
            get { return rdbSqlServer.Checked ? SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION : SharedClass.AuthenticationType.WINDOWS_AUTHENTICATION; }
        }

        public string Login
        {
            get { return txtLogin.Text; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        private void rdbAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // The login and password are asked only for SQL Server authentication.
            txtLogin.Enabled = rdbSqlServer.Checked;
            txtPassword.Enabled = rdbSqlServer.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Server))
            {
                lblError.Text = GHelper.GetResourceString("SERVER_NAME", true);
                cmbServer.Focus();
                return;
            }
            if (rdbSqlServer.Checked && string.IsNullOrEmpty(txtLogin.Text.Trim()))
            {
                lblError.Text = GHelper.GetResourceString("USERNAME_OR_PASSWORD_INCORRECT", true);
                txtLogin.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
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
            lblError.ForeColor = ThemeLoader.GetColor(ColorIds.Red);
            ThemeLoader.ApplyConsoleButtonColors(btnOk, btnCancel);
        }

        private void InitFormFonts()
        {
            Font = new Font(GHelper.GetFont(), 10, FontStyle.Regular, GraphicsUnit.Point);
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
            this.lblServer = new System.Windows.Forms.Label();
            this.cmbServer = new System.Windows.Forms.ComboBox();
            this.rdbWindows = new System.Windows.Forms.RadioButton();
            this.rdbSqlServer = new System.Windows.Forms.RadioButton();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblServer.Location = new System.Drawing.Point(20, 20);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(120, 24);
            this.cmbServer.Location = new System.Drawing.Point(150, 18);
            this.cmbServer.Name = "cmbServer";
            this.cmbServer.Size = new System.Drawing.Size(230, 24);
            this.cmbServer.TabIndex = 0;
            this.rdbWindows.Location = new System.Drawing.Point(20, 56);
            this.rdbWindows.Name = "rdbWindows";
            this.rdbWindows.Size = new System.Drawing.Size(360, 24);
            this.rdbWindows.TabIndex = 1;
            this.rdbWindows.CheckedChanged += new System.EventHandler(this.rdbAuthentication_CheckedChanged);
            this.rdbSqlServer.Location = new System.Drawing.Point(20, 84);
            this.rdbSqlServer.Name = "rdbSqlServer";
            this.rdbSqlServer.Size = new System.Drawing.Size(360, 24);
            this.rdbSqlServer.TabIndex = 2;
            this.rdbSqlServer.CheckedChanged += new System.EventHandler(this.rdbAuthentication_CheckedChanged);
            this.lblLogin.Location = new System.Drawing.Point(40, 118);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(100, 24);
            this.txtLogin.Location = new System.Drawing.Point(150, 116);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(230, 24);
            this.txtLogin.TabIndex = 3;
            this.lblPassword.Location = new System.Drawing.Point(40, 150);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(100, 24);
            this.txtPassword.Location = new System.Drawing.Point(150, 148);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(230, 24);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.UseSystemPasswordChar = true;
            this.lblError.Location = new System.Drawing.Point(20, 182);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(360, 22);
            foreach (System.Windows.Forms.Button button in new[] { this.btnOk, this.btnCancel })
            {
                button.Cursor = System.Windows.Forms.Cursors.Hand;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.Size = new System.Drawing.Size(130, 36);
                button.UseVisualStyleBackColor = false;
            }
            this.btnOk.Location = new System.Drawing.Point(110, 212);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 5;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(250, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(400, 264);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblServer, this.cmbServer, this.rdbWindows, this.rdbSqlServer, this.lblLogin, this.txtLogin, this.lblPassword, this.txtPassword, this.lblError, this.btnOk, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerAuthentication";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblServer;

        private ComboBox cmbServer;

        private RadioButton rdbWindows;

        private RadioButton rdbSqlServer;

        private Label lblLogin;

        private TextBox txtLogin;

        private Label lblPassword;

        private TextBox txtPassword;

        private Label lblError;

        private Button btnOk;

        private Button btnCancel;
    }
}
