/*
 * Warns that the backup settings could not be extracted and lets the user choose Retry or Cancel,
 * reporting the choice through DialogResult. The constructor runs its setup in a fixed order:
 * fonts, window sizing around the main panel, resource texts and icon, then theme colors and the
 * title bar. It also subscribes to theme changes, which Dispose undoes.
 */
#region using...

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;
using Dalvonia.Theme;

#endregion

namespace Dalvonia.Forms
{
    public class BackupArchiveRestoreError : Form
    {
        private IContainer components;
        private Panel pnlMain;
        private Button btnRetry;
        private Button btnCancel;
        private PictureBox ImgWarning;
        private Label lblExtractErrorInfo;

        #region Constructor

        public BackupArchiveRestoreError()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // InitForm sizes the window from pnlMain and InitMain places the label from the icon,
            // so both rely on the layout InitializeComponent has just built.
            InitFormFonts();
            InitForm();
            InitMain();
            LoadColors();
            // Apply theme to the title bar
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// LoadColors runs after the generic ChangeControlColors pass so the button colors it sets
        /// are the ones left in place.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }
        /// <summary>
        /// Loads the theme colors of the form.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.BackColor);
            this.ForeColor = ThemeLoader.GetColor(ColorIds.ForeColor);

            // Both buttons get the same primary button colors, so Retry and Cancel differ only in
            // their text.
            this.btnRetry.BackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackColor);
            this.btnRetry.ForeColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonForeColor);
            this.btnRetry.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackMouseOverColor);
            this.btnRetry.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackClickColor);
            this.btnCancel.BackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackColor);
            this.btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonForeColor);
            this.btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackMouseOverColor);
            this.btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackClickColor);
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Inits the form fonts.
        /// </summary>
        private void InitFormFonts()
        {
            string fontName = GHelper.GetFont();

            this.pnlMain.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblExtractErrorInfo.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);

            this.btnRetry.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.btnCancel.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        /// <summary>
        /// Inits the form.
        /// </summary>
        private void InitForm()
        {
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // Makes the client area exactly the panel's size. The form is first set to the panel
            // size, and the frame thickness is measured as outer size minus client size. That
            // amount is then added back. For example, if the frame takes 16 px across and 39 px
            // down, a 536x223 panel gives a 552x262 form with a 536x223 client area.
            this.Size = this.pnlMain.Size;
            int borderHeight = this.Height - this.ClientRectangle.Height;
            int borderWidth = this.Width - this.ClientRectangle.Width;

            this.Width += borderWidth;
            this.Height += borderHeight;

            // Dropping the designer's 15,12 offset lets the panel fill the client area.
            this.pnlMain.Location = new Point(0, 0);
        }

        private void InitMain()
        {
            this.lblExtractErrorInfo.Text = GHelper.GetResourceString("IDS_BACKUP_SETTINGS_EXTRACT_FAILED", true);
            this.btnCancel.Text = GHelper.GetResourceString("CANCEL", true);
            this.btnRetry.Text = GHelper.GetResourceString("IDS_RETRY", true);
            this.ImgWarning.BackgroundImage = (Image)GHelper.GetResourceImage("WARNING", this);
            // Centres the label vertically on the icon; with the designer values, 38 + 60/2 - 88/2
            // = 24.
            this.lblExtractErrorInfo.Top = this.ImgWarning.Top + (this.ImgWarning.Height / 2) - (this.lblExtractErrorInfo.Height / 2);
        }

        #endregion

        #region Methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Setting DialogResult before Close fixes the value ShowDialog returns; the designer also
        /// gives each button the same result.
        /// </summary>
        private void btnRetry_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing keeps the disposed form from being reached or called through the theme
            // event.
            if (disposing) ThemeLoader.ThemeChanged -= OnThemeChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Arial fonts, the label text and the "Create New Backup" caption set here are
        /// replaced at runtime by InitFormFonts and InitMain.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupArchiveRestoreError));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnRetry = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ImgWarning = new System.Windows.Forms.PictureBox();
            this.lblExtractErrorInfo = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.btnRetry);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.ImgWarning);
            this.pnlMain.Controls.Add(this.lblExtractErrorInfo);
            this.pnlMain.Location = new System.Drawing.Point(15, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(536, 223);
            this.pnlMain.TabIndex = 4;
            // 
            // btnRetry
            // 
            this.btnRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRetry.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.FlatAppearance.BorderSize = 0;
            this.btnRetry.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnRetry.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetry.Font = new System.Drawing.Font("Arial", 10F);
            this.btnRetry.ForeColor = System.Drawing.Color.White;
            this.btnRetry.Location = new System.Drawing.Point(64, 167);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(170, 40);
            this.btnRetry.TabIndex = 0;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = false;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 10F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(300, 167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(170, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Create New Backup";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ImgWarning
            // 
            this.ImgWarning.BackColor = System.Drawing.Color.Transparent;
            this.ImgWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImgWarning.BackgroundImage")));
            this.ImgWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgWarning.Location = new System.Drawing.Point(20, 38);
            this.ImgWarning.Name = "ImgWarning";
            this.ImgWarning.Size = new System.Drawing.Size(60, 60);
            this.ImgWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgWarning.TabIndex = 1;
            this.ImgWarning.TabStop = false;
            // 
            // lblExtractErrorInfo
            // 
            this.lblExtractErrorInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblExtractErrorInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblExtractErrorInfo.Location = new System.Drawing.Point(88, 24);
            this.lblExtractErrorInfo.Name = "lblExtractErrorInfo";
            this.lblExtractErrorInfo.Size = new System.Drawing.Size(424, 88);
            this.lblExtractErrorInfo.TabIndex = 0;
            this.lblExtractErrorInfo.Text = "Dalvonia was unable to extract the backup settings, please check your connection and" +
    " available free space.";
            this.lblExtractErrorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BackupArchiveRestoreError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(565, 262);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BackupArchiveRestoreError";
            this.Text = "BackupArchiveRestoreError";
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
