using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaDataManager;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
    /// <summary>
    /// Picks the smart-selection categories (desktop, documents, photos ...) for cold storage.
    /// DataType gives the categories ticked when it opens; Save answers OK and GetSavedSS gives
    /// the ticked categories as flags; Cancel answers Cancel and leaves them as given.
    /// </summary>
    public class SmartSelectionDialog : Form
    {
        /// <summary>The categories offered, with the resource id of each name.</summary>
        private static readonly DalvoniaData[] s_categories =
        {
            DalvoniaData.Desktop, DalvoniaData.Documents, DalvoniaData.Pictures, DalvoniaData.Music, DalvoniaData.Video,
            DalvoniaData.Office, DalvoniaData.FinanceData, DalvoniaData.Books, DalvoniaData.Favourites, DalvoniaData.Email,
        };
        private static readonly string[] s_categoryNames =
        {
            "DESKTOP", "DOCUMENTS", "PHOTOS", "MUSIC", "VIDEOS", "OFFICE", "FINANIAL", "BOOKS", "BOOKMARKS", "MAIL",
        };

        private DalvoniaData _dataType = DalvoniaData.None;
        private DalvoniaData _savedData = DalvoniaData.None;

        public SmartSelectionDialog()
        {
            InitializeComponent();
            InitFormFonts();
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            lblTitle.Text = GHelper.GetResourceString("SMARTSELECTION", true);
            foreach (string sId in s_categoryNames)
                clbCategories.Items.Add(GHelper.GetResourceString(sId, true));
            btnSave.Text = GHelper.GetResourceString("SAVE", true);
            btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
            LoadColors();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Light_Bk_Color), ThemeLoader.GetColor(ColorIds.Light_Fore_Color), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>The categories chosen so far: each one whose bits are all set starts ticked.</summary>
        public DalvoniaData DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value;
                _savedData = value;
                for (int i = 0; i < s_categories.Length; i++)
                    clbCategories.SetItemChecked(i, (value & s_categories[i]) == s_categories[i]);
            }
        }

        /// <summary>The categories ticked when Save was pressed (DataType when it was not).</summary>
        public DalvoniaData GetSavedSS()
        {
            return _savedData;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DalvoniaData data = DalvoniaData.None;
            for (int i = 0; i < s_categories.Length; i++)
            {
                if (clbCategories.GetItemChecked(i))
                    data |= s_categories[i];
            }
            _savedData = data;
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
            lblTitle.ForeColor = ForeColor;
            clbCategories.BackColor = BackColor;
            clbCategories.ForeColor = ForeColor;
            ThemeLoader.ApplyConsoleButtonColors(btnSave, btnCancel);
        }

        private void InitFormFonts()
        {
            string fontFamily = GHelper.GetFont();
            lblTitle.Font = new Font(fontFamily, 12, FontStyle.Regular, GraphicsUnit.Point);
            clbCategories.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnSave.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.clbCategories = new System.Windows.Forms.CheckedListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblTitle.Location = new System.Drawing.Point(20, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 24);
            this.lblTitle.TabIndex = 0;
            this.clbCategories.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbCategories.CheckOnClick = true;
            this.clbCategories.Location = new System.Drawing.Point(20, 48);
            this.clbCategories.Name = "clbCategories";
            this.clbCategories.Size = new System.Drawing.Size(300, 220);
            this.clbCategories.TabIndex = 1;
            foreach (System.Windows.Forms.Button button in new[] { this.btnSave, this.btnCancel })
            {
                button.Cursor = System.Windows.Forms.Cursors.Hand;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                button.Size = new System.Drawing.Size(140, 36);
                button.UseVisualStyleBackColor = false;
            }
            this.btnSave.Location = new System.Drawing.Point(20, 280);
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 2;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.Location = new System.Drawing.Point(180, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(340, 332);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.clbCategories);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SmartSelectionDialog";
            this.ResumeLayout(false);
        }

        private IContainer components;

        private Label lblTitle;

        private CheckedListBox clbCategories;

        private Button btnSave;

        private Button btnCancel;
    }
}
