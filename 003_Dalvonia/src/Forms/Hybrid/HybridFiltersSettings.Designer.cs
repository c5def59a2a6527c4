namespace Dalvonia.Forms.Hybrid {
    
    
    /// <summary>
    ///    A class representing a Windows Form.
    /// </summary>
    public partial class HybridFiltersSettings : System.Windows.Forms.Form {
        
        private System.ComponentModel.IContainer components;
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        ///    Required method for Designer support - do not modify
        ///    the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HybridFiltersSettings));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMaskContainer = new System.Windows.Forms.Panel();
            this.lblExampleExclude = new System.Windows.Forms.Label();
            this.lblExampleInclude = new System.Windows.Forms.Label();
            this.ckbRegExpExclude = new System.Windows.Forms.CheckBox();
            this.ckbRegExpInclude = new System.Windows.Forms.CheckBox();
            this.rdbInclude = new System.Windows.Forms.RadioButton();
            this.txtInclude = new System.Windows.Forms.TextBox();
            this.txtExclude = new System.Windows.Forms.TextBox();
            this.rdbExclude = new System.Windows.Forms.RadioButton();
            this.pnlPathContainer = new System.Windows.Forms.Panel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.rdbAllSelections = new System.Windows.Forms.RadioButton();
            this.rdbPath = new System.Windows.Forms.RadioButton();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ckbMaskFilter = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlMaskContainer.SuspendLayout();
            this.pnlPathContainer.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Controls.Add(this.pnlMaskContainer);
            this.pnlMain.Controls.Add(this.pnlPathContainer);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Location = new System.Drawing.Point(12, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(616, 396);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 356);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(616, 40);
            this.pnlFooter.TabIndex = 111;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 13F);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(551, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(65, 40);
            this.btnSave.TabIndex = 79;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.BtnSaveClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 40);
            this.btnCancel.TabIndex = 78;
            this.btnCancel.UseVisualStyleBackColor = false;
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
            this.pnlMaskContainer.Location = new System.Drawing.Point(25, 139);
            this.pnlMaskContainer.Name = "pnlMaskContainer";
            this.pnlMaskContainer.Size = new System.Drawing.Size(558, 194);
            this.pnlMaskContainer.TabIndex = 36;
            // 
            // lblExampleExclude
            // 
            this.lblExampleExclude.AutoSize = true;
            this.lblExampleExclude.Font = new System.Drawing.Font("Arial", 8F);
            this.lblExampleExclude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            this.lblExampleExclude.Location = new System.Drawing.Point(20, 136);
            this.lblExampleExclude.Name = "lblExampleExclude";
            this.lblExampleExclude.Size = new System.Drawing.Size(35, 14);
            this.lblExampleExclude.TabIndex = 35;
            this.lblExampleExclude.Text = "label1";
            // 
            // lblExampleInclude
            // 
            this.lblExampleInclude.AutoSize = true;
            this.lblExampleInclude.Font = new System.Drawing.Font("Arial", 8F);
            this.lblExampleInclude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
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
            this.ckbRegExpExclude.Location = new System.Drawing.Point(397, 112);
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
            this.ckbRegExpInclude.Location = new System.Drawing.Point(397, 35);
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
            this.rdbInclude.CheckedChanged += new System.EventHandler(this.RdbIncludeCheckedChanged);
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
            this.txtExclude.Location = new System.Drawing.Point(23, 110);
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
            // pnlPathContainer
            // 
            this.pnlPathContainer.Controls.Add(this.btnBrowse);
            this.pnlPathContainer.Controls.Add(this.rdbAllSelections);
            this.pnlPathContainer.Controls.Add(this.rdbPath);
            this.pnlPathContainer.Controls.Add(this.txtPath);
            this.pnlPathContainer.Location = new System.Drawing.Point(25, 60);
            this.pnlPathContainer.Name = "pnlPathContainer";
            this.pnlPathContainer.Size = new System.Drawing.Size(558, 73);
            this.pnlPathContainer.TabIndex = 35;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.FlatAppearance.BorderSize = 0;
            this.btnBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.Font = new System.Drawing.Font("Arial", 10F);
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(451, 32);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(101, 28);
            this.btnBrowse.TabIndex = 68;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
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
            this.rdbAllSelections.CheckedChanged += new System.EventHandler(this.RdbAllSelectionsCheckedChanged);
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
            this.txtPath.Location = new System.Drawing.Point(61, 33);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(384, 23);
            this.txtPath.TabIndex = 11;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(616, 54);
            this.pnlHeader.TabIndex = 27;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(104, 25);
            this.lblTitle.TabIndex = 24;
            this.lblTitle.Text = "Add Filter";
            // 
            // ckbMaskFilter
            // 
            this.ckbMaskFilter.AutoSize = true;
            this.ckbMaskFilter.Checked = true;
            this.ckbMaskFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbMaskFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbMaskFilter.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbMaskFilter.Location = new System.Drawing.Point(138, 414);
            this.ckbMaskFilter.Name = "ckbMaskFilter";
            this.ckbMaskFilter.Size = new System.Drawing.Size(231, 20);
            this.ckbMaskFilter.TabIndex = 112;
            this.ckbMaskFilter.Text = "Filter by extension or expression";
            this.ckbMaskFilter.UseVisualStyleBackColor = true;
            this.ckbMaskFilter.Visible = false;
            this.ckbMaskFilter.CheckedChanged += new System.EventHandler(this.ckbMaskFilter_CheckedChanged);
            // 
            // HybridFiltersSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(640, 443);
            this.Controls.Add(this.ckbMaskFilter);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "HybridFiltersSettings";
            this.Text = "Dalvonia";
            this.Load += new System.EventHandler(this.HybridFiltersSettingsLoad);
            this.pnlMain.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlMaskContainer.ResumeLayout(false);
            this.pnlMaskContainer.PerformLayout();
            this.pnlPathContainer.ResumeLayout(false);
            this.pnlPathContainer.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlPathContainer;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.RadioButton rdbAllSelections;
        private System.Windows.Forms.RadioButton rdbPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Panel pnlMaskContainer;
        private System.Windows.Forms.Label lblExampleExclude;
        private System.Windows.Forms.Label lblExampleInclude;
        private System.Windows.Forms.CheckBox ckbRegExpExclude;
        private System.Windows.Forms.CheckBox ckbRegExpInclude;
        private System.Windows.Forms.RadioButton rdbInclude;
        private System.Windows.Forms.TextBox txtInclude;
        private System.Windows.Forms.TextBox txtExclude;
        private System.Windows.Forms.RadioButton rdbExclude;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox ckbMaskFilter;
    }
}
