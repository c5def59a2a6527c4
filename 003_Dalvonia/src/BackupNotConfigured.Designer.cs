namespace Dalvonia
{
    partial class BackupNotConfigured
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlNotConfigured = new System.Windows.Forms.Panel();
            this.productLabel = new System.Windows.Forms.Label();
            this.ckbDontShow = new System.Windows.Forms.CheckBox();
            this.lnkMain = new System.Windows.Forms.LinkLabel();
            this.pnlNotConfigured.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNotConfigured
            // 
            this.pnlNotConfigured.BackColor = System.Drawing.Color.White;
            this.pnlNotConfigured.Controls.Add(this.productLabel);
            this.pnlNotConfigured.Controls.Add(this.ckbDontShow);
            this.pnlNotConfigured.Controls.Add(this.lnkMain);
            this.pnlNotConfigured.Location = new System.Drawing.Point(12, 12);
            this.pnlNotConfigured.Name = "pnlNotConfigured";
            this.pnlNotConfigured.Size = new System.Drawing.Size(230, 157);
            this.pnlNotConfigured.TabIndex = 0;
            // 
            // productLabel
            // 
            this.productLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.productLabel.AutoSize = true;
            this.productLabel.Font = new System.Drawing.Font("Arial", 35F);
            this.productLabel.ForeColor = System.Drawing.Color.DimGray;
            this.productLabel.Location = new System.Drawing.Point(13, 20);
            this.productLabel.MaximumSize = new System.Drawing.Size(0, 55);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(137, 53);
            this.productLabel.TabIndex = 10;
            this.productLabel.Text = "Dalvonia";
            this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbDontShow
            // 
            this.ckbDontShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbDontShow.AutoSize = true;
            this.ckbDontShow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbDontShow.Font = new System.Drawing.Font("Arial", 9F);
            this.ckbDontShow.Location = new System.Drawing.Point(13, 133);
            this.ckbDontShow.Name = "ckbDontShow";
            this.ckbDontShow.Size = new System.Drawing.Size(152, 19);
            this.ckbDontShow.TabIndex = 9;
            this.ckbDontShow.Text = "Do not show this again";
            this.ckbDontShow.UseVisualStyleBackColor = true;
            this.ckbDontShow.CheckedChanged += new System.EventHandler(this.ckbDontShow_CheckedChanged);
            // 
            // lnkMain
            // 
            this.lnkMain.ActiveLinkColor = System.Drawing.Color.FromArgb(106, 166, 218);
            this.lnkMain.AutoSize = true;
            this.lnkMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkMain.LinkArea = new System.Windows.Forms.LinkArea(35, 67);
            this.lnkMain.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMain.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.lnkMain.Location = new System.Drawing.Point(13, 82);
            this.lnkMain.MaximumSize = new System.Drawing.Size(230, 0);
            this.lnkMain.Name = "lnkMain";
            this.lnkMain.Size = new System.Drawing.Size(201, 33);
            this.lnkMain.TabIndex = 8;
            this.lnkMain.TabStop = true;
            this.lnkMain.Text = "You did not configure your backup.\r\nPlease click here to configure.";
            this.lnkMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkMain.UseCompatibleTextRendering = true;
            this.lnkMain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMain_LinkClicked);
            // 
            // BackupNotConfigured
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(467, 337);
            this.Controls.Add(this.pnlNotConfigured);
            this.Name = "BackupNotConfigured";
            this.Text = "BackupNotConfigured";
            this.Load += new System.EventHandler(this.BackupNotConfigured_Load);
            this.pnlNotConfigured.ResumeLayout(false);
            this.pnlNotConfigured.PerformLayout();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Panel pnlNotConfigured;
        private System.Windows.Forms.CheckBox ckbDontShow;
        private System.Windows.Forms.LinkLabel lnkMain;
        private System.Windows.Forms.Label productLabel;
    }
}
