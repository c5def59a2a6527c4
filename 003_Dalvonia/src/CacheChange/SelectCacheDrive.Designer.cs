namespace Dalvonia.CacheChange
{
    partial class SelectCacheDrive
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCacheDrive));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlSelectDrive = new System.Windows.Forms.Panel();
            this.pnlDrivesLoader = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ImgDrivesLoader = new System.Windows.Forms.PictureBox();
            this.lblDrivesLoader = new System.Windows.Forms.Label();
            this.dgDrives = new System.Windows.Forms.DataGridView();
            this.Filter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FreeSpace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblLearn = new System.Windows.Forms.Label();
            this.lblSelectDrive = new System.Windows.Forms.Label();
            this.lnkRefreshDrives = new System.Windows.Forms.LinkLabel();
            this.lblDrives = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDriveSave = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitleSelectDrive = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlSelectDrive.SuspendLayout();
            this.pnlDrivesLoader.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDrivesLoader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDrives)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSelectDrive
            // 
            this.pnlSelectDrive.BackColor = System.Drawing.Color.White;
            this.pnlSelectDrive.Controls.Add(this.pnlDrivesLoader);
            this.pnlSelectDrive.Controls.Add(this.dgDrives);
            this.pnlSelectDrive.Controls.Add(this.lblLearn);
            this.pnlSelectDrive.Controls.Add(this.lblSelectDrive);
            this.pnlSelectDrive.Controls.Add(this.lnkRefreshDrives);
            this.pnlSelectDrive.Controls.Add(this.lblDrives);
            this.pnlSelectDrive.Controls.Add(this.pnlFooter);
            this.pnlSelectDrive.Controls.Add(this.pnlHeader);
            this.pnlSelectDrive.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.pnlSelectDrive.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlSelectDrive.Location = new System.Drawing.Point(11, -2);
            this.pnlSelectDrive.Name = "pnlSelectDrive";
            this.pnlSelectDrive.Size = new System.Drawing.Size(600, 420);
            this.pnlSelectDrive.TabIndex = 10;
            // 
            // pnlDrivesLoader
            // 
            this.pnlDrivesLoader.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.pnlDrivesLoader.Controls.Add(this.panel3);
            this.pnlDrivesLoader.Location = new System.Drawing.Point(200, 176);
            this.pnlDrivesLoader.Name = "pnlDrivesLoader";
            this.pnlDrivesLoader.Size = new System.Drawing.Size(200, 150);
            this.pnlDrivesLoader.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.ImgDrivesLoader);
            this.panel3.Controls.Add(this.lblDrivesLoader);
            this.panel3.Location = new System.Drawing.Point(4, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(192, 142);
            this.panel3.TabIndex = 0;
            // 
            // ImgDrivesLoader
            // 
            this.ImgDrivesLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgDrivesLoader.Image = ((System.Drawing.Image)(resources.GetObject("ImgDrivesLoader.Image")));
            this.ImgDrivesLoader.Location = new System.Drawing.Point(61, 23);
            this.ImgDrivesLoader.Name = "ImgDrivesLoader";
            this.ImgDrivesLoader.Size = new System.Drawing.Size(64, 64);
            this.ImgDrivesLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgDrivesLoader.TabIndex = 1;
            this.ImgDrivesLoader.TabStop = false;
            // 
            // lblDrivesLoader
            // 
            this.lblDrivesLoader.BackColor = System.Drawing.Color.White;
            this.lblDrivesLoader.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDrivesLoader.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblDrivesLoader.Location = new System.Drawing.Point(1, 112);
            this.lblDrivesLoader.Name = "lblDrivesLoader";
            this.lblDrivesLoader.Size = new System.Drawing.Size(190, 30);
            this.lblDrivesLoader.TabIndex = 0;
            this.lblDrivesLoader.Text = "Detecting Drives...";
            this.lblDrivesLoader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgDrives
            // 
            this.dgDrives.AllowUserToAddRows = false;
            this.dgDrives.AllowUserToDeleteRows = false;
            this.dgDrives.AllowUserToResizeColumns = false;
            this.dgDrives.AllowUserToResizeRows = false;
            this.dgDrives.BackgroundColor = System.Drawing.Color.White;
            this.dgDrives.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgDrives.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDrives.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgDrives.ColumnHeadersHeight = 30;
            this.dgDrives.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgDrives.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filter,
            this.FileSystem,
            this.FreeSpace});
            this.dgDrives.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgDrives.EnableHeadersVisualStyles = false;
            this.dgDrives.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgDrives.Location = new System.Drawing.Point(50, 176);
            this.dgDrives.MultiSelect = false;
            this.dgDrives.Name = "dgDrives";
            this.dgDrives.ReadOnly = true;
            this.dgDrives.RowHeadersVisible = false;
            this.dgDrives.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgDrives.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgDrives.ShowCellErrors = false;
            this.dgDrives.ShowCellToolTips = false;
            this.dgDrives.ShowEditingIcon = false;
            this.dgDrives.ShowRowErrors = false;
            this.dgDrives.Size = new System.Drawing.Size(500, 160);
            this.dgDrives.TabIndex = 1;
            // 
            // Filter
            // 
            this.Filter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Filter.HeaderText = "Drive Name";
            this.Filter.Name = "Filter";
            this.Filter.ReadOnly = true;
            // 
            // FileSystem
            // 
            this.FileSystem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FileSystem.HeaderText = "File System";
            this.FileSystem.Name = "FileSystem";
            this.FileSystem.ReadOnly = true;
            // 
            // FreeSpace
            // 
            this.FreeSpace.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FreeSpace.HeaderText = "Free Space";
            this.FreeSpace.Name = "FreeSpace";
            this.FreeSpace.ReadOnly = true;
            // 
            // lblLearn
            // 
            this.lblLearn.AutoSize = true;
            this.lblLearn.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLearn.Location = new System.Drawing.Point(25, 97);
            this.lblLearn.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblLearn.Name = "lblLearn";
            this.lblLearn.Size = new System.Drawing.Size(514, 32);
            this.lblLearn.TabIndex = 9;
            this.lblLearn.Text = "It is recommended to select a drive with at least 2 GB of free space and is NTFS formatted.";
            // 
            // lblSelectDrive
            // 
            this.lblSelectDrive.AutoSize = true;
            this.lblSelectDrive.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSelectDrive.Location = new System.Drawing.Point(25, 72);
            this.lblSelectDrive.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblSelectDrive.Name = "lblSelectDrive";
            this.lblSelectDrive.Size = new System.Drawing.Size(269, 16);
            this.lblSelectDrive.TabIndex = 8;
            this.lblSelectDrive.Text = "Select a drive to store Dalvonia Cached files.";
            // 
            // lnkRefreshDrives
            // 
            this.lnkRefreshDrives.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.lnkRefreshDrives.AutoSize = true;
            this.lnkRefreshDrives.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkRefreshDrives.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkRefreshDrives.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.lnkRefreshDrives.Location = new System.Drawing.Point(50, 342);
            this.lnkRefreshDrives.Name = "lnkRefreshDrives";
            this.lnkRefreshDrives.Size = new System.Drawing.Size(58, 16);
            this.lnkRefreshDrives.TabIndex = 6;
            this.lnkRefreshDrives.TabStop = true;
            this.lnkRefreshDrives.Text = "Refresh";
            this.lnkRefreshDrives.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkRefreshDrives_LinkClicked);
            // 
            // lblDrives
            // 
            this.lblDrives.AutoSize = true;
            this.lblDrives.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDrives.Location = new System.Drawing.Point(50, 151);
            this.lblDrives.Name = "lblDrives";
            this.lblDrives.Size = new System.Drawing.Size(109, 16);
            this.lblDrives.TabIndex = 4;
            this.lblDrives.Text = "Available Drives";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnDriveSave);
            this.pnlFooter.ForeColor = System.Drawing.Color.White;
            this.pnlFooter.Location = new System.Drawing.Point(0, 380);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(600, 40);
            this.pnlFooter.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDriveSave
            // 
            this.btnDriveSave.BackColor = System.Drawing.Color.Transparent;
            this.btnDriveSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDriveSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDriveSave.FlatAppearance.BorderSize = 0;
            this.btnDriveSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDriveSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnDriveSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDriveSave.Font = new System.Drawing.Font("Arial", 13F);
            this.btnDriveSave.ForeColor = System.Drawing.Color.White;
            this.btnDriveSave.Image = ((System.Drawing.Image)(resources.GetObject("btnDriveSave.Image")));
            this.btnDriveSave.Location = new System.Drawing.Point(530, 0);
            this.btnDriveSave.Name = "btnDriveSave";
            this.btnDriveSave.Size = new System.Drawing.Size(70, 40);
            this.btnDriveSave.TabIndex = 0;
            this.btnDriveSave.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnDriveSave.UseVisualStyleBackColor = false;
            this.btnDriveSave.Click += new System.EventHandler(this.btnDriveSave_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblTitleSelectDrive);
            this.pnlHeader.ForeColor = System.Drawing.Color.White;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(600, 54);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblTitleSelectDrive
            // 
            this.lblTitleSelectDrive.AutoSize = true;
            this.lblTitleSelectDrive.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleSelectDrive.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitleSelectDrive.Location = new System.Drawing.Point(21, 12);
            this.lblTitleSelectDrive.Name = "lblTitleSelectDrive";
            this.lblTitleSelectDrive.Size = new System.Drawing.Size(280, 25);
            this.lblTitleSelectDrive.TabIndex = 9;
            this.lblTitleSelectDrive.Text = "Select a backup cache drive";
            // 
            // SelectCacheDrive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(721, 506);
            this.Controls.Add(this.pnlSelectDrive);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCacheDrive";
            this.Text = "SelectCacheDrive";
            this.Load += new System.EventHandler(this.SelectCacheDrive_Load);
            this.pnlSelectDrive.ResumeLayout(false);
            this.pnlSelectDrive.PerformLayout();
            this.pnlDrivesLoader.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgDrivesLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgDrives)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlSelectDrive;
        private System.Windows.Forms.Panel pnlDrivesLoader;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox ImgDrivesLoader;
        private System.Windows.Forms.Label lblDrivesLoader;
        private System.Windows.Forms.DataGridView dgDrives;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filter;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn FreeSpace;
        private System.Windows.Forms.Label lblLearn;
        private System.Windows.Forms.Label lblSelectDrive;
        private System.Windows.Forms.LinkLabel lnkRefreshDrives;
        private System.Windows.Forms.Label lblDrives;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnDriveSave;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitleSelectDrive;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnCancel;
    }
}
