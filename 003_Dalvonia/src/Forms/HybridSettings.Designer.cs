namespace Dalvonia.Forms
{
    partial class HybridSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HybridSettings));
            this.lblGB = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtHybridLocation = new System.Windows.Forms.TextBox();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.lblLimitSizeInfo = new System.Windows.Forms.Label();
            this.ckbLimitSize = new System.Windows.Forms.CheckBox();
            this.lblLocationInfo = new System.Windows.Forms.Label();
            this.ckbEnableHybridBackup = new System.Windows.Forms.CheckBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.txtHybridPasswordProtectionPassword = new System.Windows.Forms.TextBox();
            this.txtHybridPasswordProtectionUsername = new System.Windows.Forms.TextBox();
            this.lblHybridPasswordProtectionPassword = new System.Windows.Forms.Label();
            this.lblHybridPasswordProtectionUsername = new System.Windows.Forms.Label();
            this.ckbEnableHybridPasswordProtection = new System.Windows.Forms.CheckBox();
            this.lblFilterInfo = new System.Windows.Forms.Label();
            this.btnFilters = new System.Windows.Forms.Button();
            this.lnkMoreHybridInfo = new System.Windows.Forms.LinkLabel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblGB
            // 
            this.lblGB.AutoSize = true;
            this.lblGB.Font = new System.Drawing.Font("Arial", 10F);
            this.lblGB.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblGB.Location = new System.Drawing.Point(392, 385);
            this.lblGB.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblGB.Name = "lblGB";
            this.lblGB.Size = new System.Drawing.Size(28, 16);
            this.lblGB.TabIndex = 107;
            this.lblGB.Text = "GB";
            this.lblGB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.btnBrowse.Location = new System.Drawing.Point(448, 219);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(95, 25);
            this.btnBrowse.TabIndex = 106;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowseHybrid_Click);
            // 
            // txtHybridLocation
            // 
            this.txtHybridLocation.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHybridLocation.Location = new System.Drawing.Point(56, 218);
            this.txtHybridLocation.Name = "txtHybridLocation";
            this.txtHybridLocation.Size = new System.Drawing.Size(384, 24);
            this.txtHybridLocation.TabIndex = 81;
            // 
            // txtSize
            // 
            this.txtSize.Font = new System.Drawing.Font("Arial", 10F);
            this.txtSize.Location = new System.Drawing.Point(336, 383);
            this.txtSize.MaxLength = 4;
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new System.Drawing.Size(48, 23);
            this.txtSize.TabIndex = 80;
            this.txtSize.TextChanged += new System.EventHandler(this.txtHybridSizeLimit_TextChanged);
            this.txtSize.Leave += new System.EventHandler(this.txtHybridSizeLimit_Leave);
            // 
            // lblLimitSizeInfo
            // 
            this.lblLimitSizeInfo.AutoSize = true;
            this.lblLimitSizeInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLimitSizeInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblLimitSizeInfo.Location = new System.Drawing.Point(56, 384);
            this.lblLimitSizeInfo.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblLimitSizeInfo.Name = "lblLimitSizeInfo";
            this.lblLimitSizeInfo.Size = new System.Drawing.Size(278, 16);
            this.lblLimitSizeInfo.TabIndex = 79;
            this.lblLimitSizeInfo.Text = "Limit my Hybrid Backup size (Min. 100GB): ";
            this.lblLimitSizeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbLimitSize
            // 
            this.ckbLimitSize.AutoSize = true;
            this.ckbLimitSize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbLimitSize.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbLimitSize.Location = new System.Drawing.Point(40, 352);
            this.ckbLimitSize.Name = "ckbLimitSize";
            this.ckbLimitSize.Size = new System.Drawing.Size(137, 20);
            this.ckbLimitSize.TabIndex = 78;
            this.ckbLimitSize.Text = "Limit Backup Size";
            this.ckbLimitSize.UseVisualStyleBackColor = true;
            this.ckbLimitSize.CheckedChanged += new System.EventHandler(this.ckbLimitHybrid_CheckedChanged);
            // 
            // lblLocationInfo
            // 
            this.lblLocationInfo.AutoSize = true;
            this.lblLocationInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLocationInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblLocationInfo.Location = new System.Drawing.Point(56, 195);
            this.lblLocationInfo.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblLocationInfo.Name = "lblLocationInfo";
            this.lblLocationInfo.Size = new System.Drawing.Size(318, 16);
            this.lblLocationInfo.TabIndex = 69;
            this.lblLocationInfo.Text = "Dalvonia is saving a copy of your backed-up files on:";
            this.lblLocationInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbEnableHybridBackup
            // 
            this.ckbEnableHybridBackup.AutoSize = true;
            this.ckbEnableHybridBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbEnableHybridBackup.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbEnableHybridBackup.Location = new System.Drawing.Point(40, 169);
            this.ckbEnableHybridBackup.Name = "ckbEnableHybridBackup";
            this.ckbEnableHybridBackup.Size = new System.Drawing.Size(166, 20);
            this.ckbEnableHybridBackup.TabIndex = 68;
            this.ckbEnableHybridBackup.Text = "Enable Hybrid Backup";
            this.ckbEnableHybridBackup.UseVisualStyleBackColor = true;
            this.ckbEnableHybridBackup.CheckedChanged += new System.EventHandler(this.ckbEnableHybrid_CheckedChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Arial", 12F);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblHeader.Location = new System.Drawing.Point(24, 72);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(229, 18);
            this.lblHeader.TabIndex = 66;
            this.lblHeader.Text = "Customize Dalvonia Hybrid Backup";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.txtHybridPasswordProtectionPassword);
            this.pnlMain.Controls.Add(this.txtHybridPasswordProtectionUsername);
            this.pnlMain.Controls.Add(this.lblHybridPasswordProtectionPassword);
            this.pnlMain.Controls.Add(this.lblHybridPasswordProtectionUsername);
            this.pnlMain.Controls.Add(this.ckbEnableHybridPasswordProtection);
            this.pnlMain.Controls.Add(this.lblFilterInfo);
            this.pnlMain.Controls.Add(this.btnFilters);
            this.pnlMain.Controls.Add(this.lnkMoreHybridInfo);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.lblGB);
            this.pnlMain.Controls.Add(this.btnBrowse);
            this.pnlMain.Controls.Add(this.txtHybridLocation);
            this.pnlMain.Controls.Add(this.txtSize);
            this.pnlMain.Controls.Add(this.lblLimitSizeInfo);
            this.pnlMain.Controls.Add(this.ckbLimitSize);
            this.pnlMain.Controls.Add(this.lblLocationInfo);
            this.pnlMain.Controls.Add(this.ckbEnableHybridBackup);
            this.pnlMain.Controls.Add(this.lblHeader);
            this.pnlMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.pnlMain.Location = new System.Drawing.Point(40, 16);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(620, 520);
            this.pnlMain.TabIndex = 103;
            // 
            // txtHybridPasswordProtectionPassword
            // 
            this.txtHybridPasswordProtectionPassword.Enabled = false;
            this.txtHybridPasswordProtectionPassword.Location = new System.Drawing.Point(144, 315);
            this.txtHybridPasswordProtectionPassword.Name = "txtHybridPasswordProtectionPassword";
            this.txtHybridPasswordProtectionPassword.PasswordChar = '*';
            this.txtHybridPasswordProtectionPassword.Size = new System.Drawing.Size(156, 21);
            this.txtHybridPasswordProtectionPassword.TabIndex = 144;
            // 
            // txtHybridPasswordProtectionUsername
            // 
            this.txtHybridPasswordProtectionUsername.Enabled = false;
            this.txtHybridPasswordProtectionUsername.Location = new System.Drawing.Point(144, 281);
            this.txtHybridPasswordProtectionUsername.Name = "txtHybridPasswordProtectionUsername";
            this.txtHybridPasswordProtectionUsername.Size = new System.Drawing.Size(156, 21);
            this.txtHybridPasswordProtectionUsername.TabIndex = 143;
            // 
            // lblHybridPasswordProtectionPassword
            // 
            this.lblHybridPasswordProtectionPassword.AutoSize = true;
            this.lblHybridPasswordProtectionPassword.Location = new System.Drawing.Point(56, 318);
            this.lblHybridPasswordProtectionPassword.Name = "lblHybridPasswordProtectionPassword";
            this.lblHybridPasswordProtectionPassword.Size = new System.Drawing.Size(66, 15);
            this.lblHybridPasswordProtectionPassword.TabIndex = 141;
            this.lblHybridPasswordProtectionPassword.Text = "Password:";
            // 
            // lblHybridPasswordProtectionUsername
            // 
            this.lblHybridPasswordProtectionUsername.AutoSize = true;
            this.lblHybridPasswordProtectionUsername.Location = new System.Drawing.Point(56, 284);
            this.lblHybridPasswordProtectionUsername.Name = "lblHybridPasswordProtectionUsername";
            this.lblHybridPasswordProtectionUsername.Size = new System.Drawing.Size(74, 15);
            this.lblHybridPasswordProtectionUsername.TabIndex = 142;
            this.lblHybridPasswordProtectionUsername.Text = "User Name:";
            // 
            // ckbEnableHybridPasswordProtection
            // 
            this.ckbEnableHybridPasswordProtection.AutoSize = true;
            this.ckbEnableHybridPasswordProtection.Enabled = false;
            this.ckbEnableHybridPasswordProtection.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbEnableHybridPasswordProtection.Location = new System.Drawing.Point(40, 255);
            this.ckbEnableHybridPasswordProtection.Name = "ckbEnableHybridPasswordProtection";
            this.ckbEnableHybridPasswordProtection.Size = new System.Drawing.Size(204, 20);
            this.ckbEnableHybridPasswordProtection.TabIndex = 140;
            this.ckbEnableHybridPasswordProtection.Text = "Enable Password Protection";
            this.ckbEnableHybridPasswordProtection.UseVisualStyleBackColor = true;
            this.ckbEnableHybridPasswordProtection.CheckedChanged += new System.EventHandler(this.ckbEnableHybridPasswordProtection_CheckedChanged);
            // 
            // lblFilterInfo
            // 
            this.lblFilterInfo.AutoSize = true;
            this.lblFilterInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblFilterInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblFilterInfo.Location = new System.Drawing.Point(37, 440);
            this.lblFilterInfo.MaximumSize = new System.Drawing.Size(550, 0);
            this.lblFilterInfo.Name = "lblFilterInfo";
            this.lblFilterInfo.Size = new System.Drawing.Size(207, 16);
            this.lblFilterInfo.TabIndex = 118;
            this.lblFilterInfo.Text = "Filter what to backup to Hybrid+";
            this.lblFilterInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFilters
            // 
            this.btnFilters.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnFilters.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFilters.FlatAppearance.BorderSize = 0;
            this.btnFilters.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnFilters.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnFilters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFilters.Font = new System.Drawing.Font("Arial", 10F);
            this.btnFilters.ForeColor = System.Drawing.Color.White;
            this.btnFilters.Location = new System.Drawing.Point(257, 432);
            this.btnFilters.Name = "btnFilters";
            this.btnFilters.Size = new System.Drawing.Size(127, 32);
            this.btnFilters.TabIndex = 116;
            this.btnFilters.Text = "Open Filters";
            this.btnFilters.UseVisualStyleBackColor = false;
            this.btnFilters.Click += new System.EventHandler(this.btnFilters_Click);
            // 
            // lnkMoreHybridInfo
            // 
            this.lnkMoreHybridInfo.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.lnkMoreHybridInfo.AutoSize = true;
            this.lnkMoreHybridInfo.Font = new System.Drawing.Font("Arial", 9F);
            this.lnkMoreHybridInfo.LinkArea = new System.Windows.Forms.LinkArea(138, 162);
            this.lnkMoreHybridInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMoreHybridInfo.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.lnkMoreHybridInfo.Location = new System.Drawing.Point(37, 104);
            this.lnkMoreHybridInfo.MaximumSize = new System.Drawing.Size(550, 0);
            this.lnkMoreHybridInfo.Name = "lnkMoreHybridInfo";
            this.lnkMoreHybridInfo.Size = new System.Drawing.Size(537, 33);
            this.lnkMoreHybridInfo.TabIndex = 113;
            this.lnkMoreHybridInfo.TabStop = true;
            this.lnkMoreHybridInfo.Text = "Hybrid+ allows you to simultaneously backup to a local drive while Dalvonia uploads your files to the cloud. Ensuring a faster restore time. Click here to learn more";
            this.lnkMoreHybridInfo.UseCompatibleTextRendering = true;
            this.lnkMoreHybridInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMoreHybridInfo_LinkClicked);
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 480);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(620, 40);
            this.pnlFooter.TabIndex = 109;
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
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 13F);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(555, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(65, 40);
            this.btnSave.TabIndex = 79;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.Save_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 40);
            this.btnCancel.TabIndex = 78;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(620, 54);
            this.pnlHeader.TabIndex = 108;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(90, 25);
            this.lblTitle.TabIndex = 25;
            this.lblTitle.Text = "Settings";
            // 
            // HybridSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(744, 558);
            this.Controls.Add(this.pnlMain);
            this.MaximizeBox = false;
            this.Name = "HybridSettings";
            this.Text = "HybridSettings";
            this.Load += new System.EventHandler(this.HybridSettings_Load);
            this.Shown += new System.EventHandler(this.HybridSettings_Shown);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblGB;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtHybridLocation;
        private System.Windows.Forms.TextBox txtSize;
        private System.Windows.Forms.Label lblLimitSizeInfo;
        private System.Windows.Forms.CheckBox ckbLimitSize;
        private System.Windows.Forms.Label lblLocationInfo;
        private System.Windows.Forms.CheckBox ckbEnableHybridBackup;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.LinkLabel lnkMoreHybridInfo;
        private System.Windows.Forms.Label lblFilterInfo;
        private System.Windows.Forms.Button btnFilters;
        private System.Windows.Forms.TextBox txtHybridPasswordProtectionPassword;
        private System.Windows.Forms.TextBox txtHybridPasswordProtectionUsername;
        private System.Windows.Forms.Label lblHybridPasswordProtectionPassword;
        private System.Windows.Forms.Label lblHybridPasswordProtectionUsername;
        private System.Windows.Forms.CheckBox ckbEnableHybridPasswordProtection;
    }
}
