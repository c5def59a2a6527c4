using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.OnlineHandler
{
    /// <summary>
    /// Asks before the program exits, telling that backups stop while it is closed. Exit answers
    /// OK and Cancel answers Cancel. With "Don't show this again" ticked, Exit also turns the
    /// question off in the settings (Configurations.ShowExitMessage), so the next exit asks
    /// nothing.
    /// </summary>
    public class ExitNotification : Form
    {
        public ExitNotification()
        {
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            lblInfo.Text = GHelper.GetResourceString("IDS_DALVONIA_BACKGROUND_PROCESS", true);
            ckbDontShow.Text = GHelper.GetResourceString("DONT_SHOW_THIS_AGAIN", true);
            btnExit.Text = GHelper.GetResourceString("TRAY_MENU_EXIT", true);
            btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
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
            ckbDontShow.ForeColor = ForeColor;
            ThemeLoader.ApplyConsoleButtonColors(btnExit, btnCancel);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            ckbDontShow.Font = new Font(fontFamily, 9, FontStyle.Regular, GraphicsUnit.Point);
            btnExit.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (ckbDontShow.Checked)
            {
                Settings settings = Settings.GetInstance();
                settings._Configurations.ShowExitMessage = false;
                settings.SaveConfig();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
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
            this.ckbDontShow = new System.Windows.Forms.CheckBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(40, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(320, 70);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckbDontShow.Location = new System.Drawing.Point(40, 94);
            this.ckbDontShow.Name = "ckbDontShow";
            this.ckbDontShow.Size = new System.Drawing.Size(320, 22);
            this.ckbDontShow.TabIndex = 1;
            foreach (System.Windows.Forms.Button button in new[] { this.btnExit, this.btnCancel })
            {
                button.Cursor = System.Windows.Forms.Cursors.Hand;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.Size = new System.Drawing.Size(130, 36);
                button.UseVisualStyleBackColor = false;
            }
            this.btnExit.Location = new System.Drawing.Point(40, 128);
            this.btnExit.Name = "btnExit";
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            this.btnCancel.Location = new System.Drawing.Point(230, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnExit;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(400, 180);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.ckbDontShow);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitNotification";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblInfo;

        private CheckBox ckbDontShow;

        private Button btnExit;

        private Button btnCancel;
    }
}
