namespace Dalvonia.Forms
{
    partial class AddEditFilters
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMaskContainer = new System.Windows.Forms.Panel();
            this.lblExampleExclude = new System.Windows.Forms.Label();
            this.lblExampleInclude = new System.Windows.Forms.Label();
            this.ckbRegExpExclude = new System.Windows.Forms.CheckBox();
            this.ckbRegExpInclude = new System.Windows.Forms.CheckBox();
            this.rdbInclude = new System.Windows.Forms.RadioButton();
            this.txtInclude = new System.Windows.Forms.TextBox();
            this.txtExclude = new System.Windows.Forms.TextBox();
            this.rdbExclude = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.rdbAllSelections = new System.Windows.Forms.RadioButton();
            this.rdbPath = new System.Windows.Forms.RadioButton();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblFiltersAddEdit = new System.Windows.Forms.Label();
            this.ckbFilesOlder = new System.Windows.Forms.CheckBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.ddlSizeType = new System.Windows.Forms.ComboBox();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.ckbFilesLarger = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ckbMaskFilter = new System.Windows.Forms.CheckBox();
            this.pnlMaskContainer.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMaskContainer
            // 
            this.pnlMaskContainer.Controls.Add(this.lblExampleExclude);
            this.pnlMaskContainer.Controls.Add(this.lblExampleInclude);
            this.pnlMaskContainer.Controls.Add(this.ckbRegExpExclude);
            this.pnlMaskContainer.Controls.Add(this.ckbRegExpInclude);
            this.pnlMaskContainer.Controls.Add(this.rdbInclude);
            this.pnlMaskContainer.Controls.Add(this.txtInclude);
            this.pnlMaskContainer.Controls.Add(this.txtExclude);
            this.pnlMaskContainer.Controls.Add(this.rdbExclude);
            this.pnlMaskContainer.Location = new System.Drawing.Point(14, 172);
            this.pnlMaskContainer.Name = "pnlMaskContainer";
            this.pnlMaskContainer.Size = new System.Drawing.Size(558, 157);
            this.pnlMaskContainer.TabIndex = 35;
            // 
            // lblExampleExclude
            // 
            this.lblExampleExclude.AutoSize = true;
            this.lblExampleExclude.Font = new System.Drawing.Font("Arial", 8F);
            this.lblExampleExclude.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblExampleExclude.Location = new System.Drawing.Point(23, 132);
            this.lblExampleExclude.Name = "lblExampleExclude";
            this.lblExampleExclude.Size = new System.Drawing.Size(35, 14);
            this.lblExampleExclude.TabIndex = 35;
            this.lblExampleExclude.Text = "label1";
            // 
            // lblExampleInclude
            // 
            this.lblExampleInclude.AutoSize = true;
            this.lblExampleInclude.Font = new System.Drawing.Font("Arial", 8F);
            this.lblExampleInclude.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.lblExampleInclude.Location = new System.Drawing.Point(23, 59);
            this.lblExampleInclude.Name = "lblExampleInclude";
            this.lblExampleInclude.Size = new System.Drawing.Size(35, 14);
            this.lblExampleInclude.TabIndex = 34;
            this.lblExampleInclude.Text = "label1";
            // 
            // ckbRegExpExclude
            // 
            this.ckbRegExpExclude.AutoSize = true;
            this.ckbRegExpExclude.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbRegExpExclude.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbRegExpExclude.Location = new System.Drawing.Point(397, 108);
            this.ckbRegExpExclude.Name = "ckbRegExpExclude";
            this.ckbRegExpExclude.Size = new System.Drawing.Size(150, 20);
            this.ckbRegExpExclude.TabIndex = 33;
            this.ckbRegExpExclude.Text = "Regular Expression";
            this.ckbRegExpExclude.UseVisualStyleBackColor = true;
            // 
            // ckbRegExpInclude
            // 
            this.ckbRegExpInclude.AutoSize = true;
            this.ckbRegExpInclude.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbRegExpInclude.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbRegExpInclude.Location = new System.Drawing.Point(397, 31);
            this.ckbRegExpInclude.Name = "ckbRegExpInclude";
            this.ckbRegExpInclude.Size = new System.Drawing.Size(150, 20);
            this.ckbRegExpInclude.TabIndex = 32;
            this.ckbRegExpInclude.Text = "Regular Expression";
            this.ckbRegExpInclude.UseVisualStyleBackColor = true;
            // 
            // rdbInclude
            // 
            this.rdbInclude.AutoSize = true;
            this.rdbInclude.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbInclude.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbInclude.Location = new System.Drawing.Point(23, 7);
            this.rdbInclude.Name = "rdbInclude";
            this.rdbInclude.Size = new System.Drawing.Size(339, 20);
            this.rdbInclude.TabIndex = 30;
            this.rdbInclude.TabStop = true;
            this.rdbInclude.Text = "Include only the following file types or expressions";
            this.rdbInclude.UseVisualStyleBackColor = true;
            this.rdbInclude.CheckedChanged += new System.EventHandler(this.rdbInclude_CheckedChanged);
            // 
            // txtInclude
            // 
            this.txtInclude.Enabled = false;
            this.txtInclude.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInclude.Location = new System.Drawing.Point(23, 33);
            this.txtInclude.Name = "txtInclude";
            this.txtInclude.Size = new System.Drawing.Size(368, 23);
            this.txtInclude.TabIndex = 3;
            // 
            // txtExclude
            // 
            this.txtExclude.Enabled = false;
            this.txtExclude.Font = new System.Drawing.Font("Arial", 10F);
            this.txtExclude.Location = new System.Drawing.Point(23, 106);
            this.txtExclude.Name = "txtExclude";
            this.txtExclude.Size = new System.Drawing.Size(368, 23);
            this.txtExclude.TabIndex = 5;
            // 
            // rdbExclude
            // 
            this.rdbExclude.AutoSize = true;
            this.rdbExclude.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbExclude.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbExclude.Location = new System.Drawing.Point(23, 84);
            this.rdbExclude.Name = "rdbExclude";
            this.rdbExclude.Size = new System.Drawing.Size(313, 20);
            this.rdbExclude.TabIndex = 31;
            this.rdbExclude.TabStop = true;
            this.rdbExclude.Text = "Exclude the following file types or expressions";
            this.rdbExclude.UseVisualStyleBackColor = true;
            this.rdbExclude.CheckedChanged += new System.EventHandler(this.rdbExclude_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnBrowse);
            this.panel4.Controls.Add(this.rdbAllSelections);
            this.panel4.Controls.Add(this.rdbPath);
            this.panel4.Controls.Add(this.txtPath);
            this.panel4.Location = new System.Drawing.Point(14, 61);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(558, 73);
            this.panel4.TabIndex = 34;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.FlatAppearance.BorderSize = 0;
            this.btnBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.Font = new System.Drawing.Font("Arial", 10F);
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(451, 32);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(101, 28);
            this.btnBrowse.TabIndex = 68;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // rdbAllSelections
            // 
            this.rdbAllSelections.AutoSize = true;
            this.rdbAllSelections.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbAllSelections.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbAllSelections.Location = new System.Drawing.Point(5, 5);
            this.rdbAllSelections.Name = "rdbAllSelections";
            this.rdbAllSelections.Size = new System.Drawing.Size(114, 20);
            this.rdbAllSelections.TabIndex = 0;
            this.rdbAllSelections.Text = "All Selections ";
            this.rdbAllSelections.UseVisualStyleBackColor = true;
            // 
            // rdbPath
            // 
            this.rdbPath.AutoSize = true;
            this.rdbPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbPath.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbPath.Location = new System.Drawing.Point(5, 35);
            this.rdbPath.Name = "rdbPath";
            this.rdbPath.Size = new System.Drawing.Size(55, 20);
            this.rdbPath.TabIndex = 1;
            this.rdbPath.Text = "Path";
            this.rdbPath.UseVisualStyleBackColor = true;
            this.rdbPath.CheckedChanged += new System.EventHandler(this.rdbPath_CheckedChanged);
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Font = new System.Drawing.Font("Arial", 10F);
            this.txtPath.Location = new System.Drawing.Point(186, 36);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(259, 23);
            this.txtPath.TabIndex = 11;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 422);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(584, 40);
            this.pnlFooter.TabIndex = 29;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 40);
            this.btnCancel.TabIndex = 81;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(519, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnSave.Size = new System.Drawing.Size(65, 40);
            this.btnSave.TabIndex = 82;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.Save_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblFiltersAddEdit);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(584, 54);
            this.pnlHeader.TabIndex = 26;
            // 
            // lblFiltersAddEdit
            // 
            this.lblFiltersAddEdit.AutoSize = true;
            this.lblFiltersAddEdit.Font = new System.Drawing.Font("Arial", 16F);
            this.lblFiltersAddEdit.ForeColor = System.Drawing.Color.White;
            this.lblFiltersAddEdit.Location = new System.Drawing.Point(21, 12);
            this.lblFiltersAddEdit.Name = "lblFiltersAddEdit";
            this.lblFiltersAddEdit.Size = new System.Drawing.Size(104, 25);
            this.lblFiltersAddEdit.TabIndex = 24;
            this.lblFiltersAddEdit.Text = "Add Filter";
            // 
            // ckbFilesOlder
            // 
            this.ckbFilesOlder.AutoSize = true;
            this.ckbFilesOlder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbFilesOlder.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbFilesOlder.Location = new System.Drawing.Point(19, 385);
            this.ckbFilesOlder.Name = "ckbFilesOlder";
            this.ckbFilesOlder.Size = new System.Drawing.Size(216, 20);
            this.ckbFilesOlder.TabIndex = 14;
            this.ckbFilesOlder.Text = "Do not backup files older than";
            this.ckbFilesOlder.UseVisualStyleBackColor = true;
            this.ckbFilesOlder.CheckedChanged += new System.EventHandler(this.ckbFilesOlder_CheckedChanged);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CalendarTitleForeColor = System.Drawing.Color.AliceBlue;
            this.dateTimePicker1.Enabled = false;
            this.dateTimePicker1.Location = new System.Drawing.Point(254, 385);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(190, 20);
            this.dateTimePicker1.TabIndex = 13;
            this.dateTimePicker1.Value = new System.DateTime(2012, 8, 9, 13, 26, 32, 0);
            // 
            // ddlSizeType
            // 
            this.ddlSizeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ddlSizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlSizeType.Enabled = false;
            this.ddlSizeType.FormattingEnabled = true;
            this.ddlSizeType.Items.AddRange(new object[] {
            "MB",
            "GB"});
            this.ddlSizeType.Location = new System.Drawing.Point(319, 351);
            this.ddlSizeType.Name = "ddlSizeType";
            this.ddlSizeType.Size = new System.Drawing.Size(55, 21);
            this.ddlSizeType.TabIndex = 8;
            // 
            // txtSize
            // 
            this.txtSize.Enabled = false;
            this.txtSize.Location = new System.Drawing.Point(254, 352);
            this.txtSize.MaxLength = 4;
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new System.Drawing.Size(59, 20);
            this.txtSize.TabIndex = 7;
            this.txtSize.Text = "1";
            this.txtSize.TextChanged += new System.EventHandler(this.txtSize_TextChanged);
            // 
            // ckbFilesLarger
            // 
            this.ckbFilesLarger.AutoSize = true;
            this.ckbFilesLarger.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbFilesLarger.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbFilesLarger.Location = new System.Drawing.Point(19, 352);
            this.ckbFilesLarger.Name = "ckbFilesLarger";
            this.ckbFilesLarger.Size = new System.Drawing.Size(221, 20);
            this.ckbFilesLarger.TabIndex = 6;
            this.ckbFilesLarger.Text = "Do not backup files larger than";
            this.ckbFilesLarger.UseVisualStyleBackColor = true;
            this.ckbFilesLarger.CheckedChanged += new System.EventHandler(this.ckbFilesLarger_CheckedChanged);
            // 
            // ckbMaskFilter
            // 
            this.ckbMaskFilter.AutoSize = true;
            this.ckbMaskFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbMaskFilter.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbMaskFilter.Location = new System.Drawing.Point(19, 147);
            this.ckbMaskFilter.Name = "ckbMaskFilter";
            this.ckbMaskFilter.Size = new System.Drawing.Size(231, 20);
            this.ckbMaskFilter.TabIndex = 113;
            this.ckbMaskFilter.Text = "Filter by extension or expression";
            this.ckbMaskFilter.UseVisualStyleBackColor = true;
            this.ckbMaskFilter.CheckedChanged += new System.EventHandler(this.ckbMaskFilter_CheckedChanged);
            // 
            // AddEditFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.ckbMaskFilter);
            this.Controls.Add(this.pnlMaskContainer);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.ckbFilesLarger);
            this.Controls.Add(this.txtSize);
            this.Controls.Add(this.ckbFilesOlder);
            this.Controls.Add(this.ddlSizeType);
            this.Controls.Add(this.dateTimePicker1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditFilters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddEditFilters_FormClosing);
            this.Load += new System.EventHandler(this.AddEditFilters_Load);
            this.Shown += new System.EventHandler(this.AddEditFilters_Shown);
            this.pnlMaskContainer.ResumeLayout(false);
            this.pnlMaskContainer.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlMaskContainer;
        private System.Windows.Forms.CheckBox ckbRegExpExclude;
        private System.Windows.Forms.CheckBox ckbRegExpInclude;
        private System.Windows.Forms.RadioButton rdbInclude;
        private System.Windows.Forms.TextBox txtInclude;
        private System.Windows.Forms.TextBox txtExclude;
        private System.Windows.Forms.RadioButton rdbExclude;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdbAllSelections;
        private System.Windows.Forms.RadioButton rdbPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblFiltersAddEdit;
        private System.Windows.Forms.CheckBox ckbFilesOlder;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ComboBox ddlSizeType;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.CheckBox ckbFilesLarger;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label lblExampleInclude;
        private System.Windows.Forms.Label lblExampleExclude;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.CheckBox ckbMaskFilter;
    }
}
