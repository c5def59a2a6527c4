/*
 * Shows a small fixed dialog where the user picks one file with a browse button and sees its path
 * in a text box. The constructor builds the designer controls and swaps in the app font, resource
 * strings and images. It then applies the current theme and subscribes to theme changes so later
 * switches recolor the form. Done, Cancel and Escape all simply close the form, and Dispose
 * removes the theme subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    public class AddBlockLevelFiles : Form
    {
        private readonly Settings _settingsObj = Settings.GetInstance();
        private BlockLevelFiles _ParentForm;
        private IContainer components;
        private Panel pnlFooter;
        private Panel pnlHeader;
        private Label lblTitle;
        private TextBox txtFile;
        private Label lblFile;
        private Button btnBrowseFile;
        private OpenFileDialog openFileDialog1;
        private Button btnDone;
        private Button btnCancel;
        private ToolTip toolTip;

        /// <summary>
        /// InitializeComponent must run first because every control field is null until it does;
        /// the later steps overwrite the designer's Arial fonts, English text and fixed colors.
        /// </summary>
        public AddBlockLevelFiles(BlockLevelFiles parentform)
        {
            InitializeComponent();
            string fontName = GHelper.GetFont();

            this.ShowInTaskbar = false;
            this.lblTitle.Font = new Font(fontName, 16F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblFile.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);

            this.btnDone.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.btnCancel.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.btnBrowseFile.Font = new Font(fontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this._ParentForm = parentform;

            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            Text = GHelper.GetResourceString("APP_TITLE", true);

            btnDone.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);

            lblFile.Text = GHelper.GetResourceString("IDS_FILE_PATH", true);
            btnBrowseFile.Text = GHelper.GetResourceString("ADD_FILE", true);
            lblTitle.Text = GHelper.GetResourceString("ADD_BLOCK_LEVEL_FILE", true);

            toolTip.SetToolTip(btnDone, GHelper.GetResourceString("SAVE", true));
            toolTip.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));

            // ApplyTheme title bar immediately, then init colors
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            // The last argument to ApplyTheme is 0 for a light theme and 1 otherwise; LoadColors
            // then sets the form and control colors from the same theme.
            LoadColors();
            // The handler keeps this form reachable from ThemeLoader until Dispose removes it.
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// LoadColors runs after the generic ChangeControlColors pass so the specific header,
        /// footer and button colors are the ones left in place.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// Done and Cancel use the footer's own back color as their pressed color, so pressing them
        /// shows no separate shade.
        /// </summary>
        private void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.BackColor);
            ForeColor = ThemeLoader.GetColor(ColorIds.ForeColor);

            this.pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.ModalHeaderBackColor);
            this.lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.ModalHeaderForeColor);

            // Buttons
            this.btnBrowseFile.BackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackColor);
            this.btnBrowseFile.ForeColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonForeColor);
            this.btnBrowseFile.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackMouseOverColor);
            this.btnBrowseFile.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PrimaryButtonBackClickColor);

            this.pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.ModalButtonBackColor);
            this.btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.ModalButtonForeColor);
            this.btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ModalButtonBackMouseOverColor);
            this.btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ModalButtonBackColor);
            this.btnDone.ForeColor = ThemeLoader.GetColor(ColorIds.ModalButtonForeColor);
            this.btnDone.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ModalButtonBackMouseOverColor);
            this.btnDone.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ModalButtonBackColor);
        }

        /// <summary>
        /// Escape closes the form, but the key still goes to the base class, whose result is
        /// returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Opens a file picker, not a folder picker, at the Desktop. Errors while setting those two
        /// properties are swallowed, so the dialog still opens with its defaults. Only an OK result
        /// changes the text box, so cancelling keeps the previous path. The chosen name goes
        /// through GetWindowsLongPathName and then TrimLongPathSymbol, and only the second result
        /// is shown.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog OpenFolder = new CommonOpenFileDialog();
            try
            {
                OpenFolder.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                OpenFolder.IsFolderPicker = false;
            }
            catch { }

            if (OpenFolder.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string LongPathFileName = DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(OpenFolder.FileName);
                string LongPathFileNameTemp = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(LongPathFileName);
                txtFile.Text = LongPathFileNameTemp;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closes exactly as Cancel does; no DialogResult is set.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a 589x227 fixed dialog scaled for 120 DPI: header docked top, footer docked
        /// bottom with Cancel left and Done right, and the path row between them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnDone = new Button();
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.txtFile = new TextBox();
            this.lblFile = new Label();
            this.btnBrowseFile = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.toolTip = new ToolTip(this.components);
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.FromArgb(38, 38, 38);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnDone);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 177);
            this.pnlFooter.Margin = new Padding(4);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(589, 50);
            this.pnlFooter.TabIndex = 32;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.Dock = DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(0, 0);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 50);
            this.btnCancel.TabIndex = 85;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnDone
            // 
            this.btnDone.BackColor = Color.Transparent;
            this.btnDone.BackgroundImageLayout = ImageLayout.Center;
            this.btnDone.Cursor = Cursors.Hand;
            this.btnDone.Dock = DockStyle.Right;
            this.btnDone.FlatAppearance.BorderSize = 0;
            this.btnDone.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnDone.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnDone.FlatStyle = FlatStyle.Flat;
            this.btnDone.Font = new Font("Arial", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnDone.ForeColor = Color.White;
            this.btnDone.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDone.Location = new Point(508, 0);
            this.btnDone.Margin = new Padding(4);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new Size(81, 50);
            this.btnDone.TabIndex = 84;
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Margin = new Padding(4);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(589, 68);
            this.pnlHeader.TabIndex = 33;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Arial", 16F);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(26, 15);
            this.lblTitle.Margin = new Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(262, 32);
            this.lblTitle.TabIndex = 25;
            this.lblTitle.Text = "Add Block Level File";
            // 
            // txtFile
            // 
            this.txtFile.Font = new Font("Arial", 10F);
            this.txtFile.Location = new Point(75, 104);
            this.txtFile.Margin = new Padding(4);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(403, 27);
            this.txtFile.TabIndex = 35;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Font = new Font("Arial", 10F);
            this.lblFile.Location = new Point(26, 106);
            this.lblFile.Margin = new Padding(4, 0, 4, 0);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new Size(40, 19);
            this.lblFile.TabIndex = 37;
            this.lblFile.Text = "File ";
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.BackColor = Color.FromArgb(0, 114, 198);
            this.btnBrowseFile.Cursor = Cursors.Hand;
            this.btnBrowseFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseFile.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnBrowseFile.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnBrowseFile.FlatStyle = FlatStyle.Flat;
            this.btnBrowseFile.Font = new Font("Arial", 10F);
            this.btnBrowseFile.ForeColor = Color.White;
            this.btnBrowseFile.Location = new Point(486, 100);
            this.btnBrowseFile.Margin = new Padding(4);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new Size(85, 35);
            this.btnBrowseFile.TabIndex = 65;
            this.btnBrowseFile.Text = "Browse";
            this.btnBrowseFile.UseVisualStyleBackColor = false;
            this.btnBrowseFile.Click += new EventHandler(this.btnAddFile_Click);
            // 
            // AddBlockLevelFiles
            // 
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            ClientSize = new Size(589, 227);
            this.Controls.Add(this.btnBrowseFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddBlockLevelFiles";
            StartPosition = FormStartPosition.CenterParent;
            Text = "s";
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
