namespace Dalvonia.Forms.SQLRunNow
{
    partial class MSSQLActivation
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSSQLActivation));
            this.pnlActivate = new System.Windows.Forms.Panel();
            this.pnlActivateInner = new System.Windows.Forms.Panel();
            this.imgLoader = new System.Windows.Forms.PictureBox();
            this.lblActivate = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblActivateMSSQLBody = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblActivateMSSQLTitle = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlActivate.SuspendLayout();
            this.pnlActivateInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlActivate
            // 
            this.pnlActivate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlActivate.Controls.Add(this.pnlActivateInner);
            this.pnlActivate.Location = new System.Drawing.Point(606, 46);
            this.pnlActivate.Name = "pnlActivate";
            this.pnlActivate.Size = new System.Drawing.Size(200, 130);
            this.pnlActivate.TabIndex = 8;
            this.pnlActivate.Visible = false;
            // 
            // pnlActivateInner
            // 
            this.pnlActivateInner.BackColor = System.Drawing.Color.White;
            this.pnlActivateInner.Controls.Add(this.imgLoader);
            this.pnlActivateInner.Controls.Add(this.lblActivate);
            this.pnlActivateInner.Location = new System.Drawing.Point(5, 5);
            this.pnlActivateInner.Name = "pnlActivateInner";
            this.pnlActivateInner.Size = new System.Drawing.Size(192, 122);
            this.pnlActivateInner.TabIndex = 0;
            // 
            // imgLoader
            // 
            this.imgLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgLoader.Image = ((System.Drawing.Image)(resources.GetObject("imgLoader.Image")));
            this.imgLoader.Location = new System.Drawing.Point(56, 6);
            this.imgLoader.Name = "imgLoader";
            this.imgLoader.Size = new System.Drawing.Size(64, 64);
            this.imgLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgLoader.TabIndex = 1;
            this.imgLoader.TabStop = false;
            // 
            // lblActivate
            // 
            this.lblActivate.BackColor = System.Drawing.Color.White;
            this.lblActivate.Font = new System.Drawing.Font("Arial", 10F);
            this.lblActivate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblActivate.Location = new System.Drawing.Point(1, 90);
            this.lblActivate.Name = "lblActivate";
            this.lblActivate.Size = new System.Drawing.Size(190, 30);
            this.lblActivate.TabIndex = 0;
            this.lblActivate.Text = "Activating...";
            this.lblActivate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.lblActivateMSSQLBody);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(500, 213);
            this.pnlMain.TabIndex = 9;
            // 
            // lblActivateMSSQLBody
            // 
            this.lblActivateMSSQLBody.AutoSize = true;
            this.lblActivateMSSQLBody.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivateMSSQLBody.Location = new System.Drawing.Point(50, 71);
            this.lblActivateMSSQLBody.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblActivateMSSQLBody.Name = "lblActivateMSSQLBody";
            this.lblActivateMSSQLBody.Size = new System.Drawing.Size(353, 22);
            this.lblActivateMSSQLBody.TabIndex = 2;
            this.lblActivateMSSQLBody.Text = "Do you want to activate MSSQL Backup?";
            this.lblActivateMSSQLBody.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblActivateMSSQLTitle);
            this.pnlHeader.ForeColor = System.Drawing.Color.White;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(500, 45);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblActivateMSSQLTitle
            // 
            this.lblActivateMSSQLTitle.AutoSize = true;
            this.lblActivateMSSQLTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblActivateMSSQLTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblActivateMSSQLTitle.Location = new System.Drawing.Point(21, 12);
            this.lblActivateMSSQLTitle.Name = "lblActivateMSSQLTitle";
            this.lblActivateMSSQLTitle.Size = new System.Drawing.Size(250, 25);
            this.lblActivateMSSQLTitle.TabIndex = 9;
            this.lblActivateMSSQLTitle.Text = "Activate MSSQL Backup";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnActivate);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.ForeColor = System.Drawing.Color.White;
            this.pnlFooter.Location = new System.Drawing.Point(0, 167);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(500, 45);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActivate.AutoSize = true;
            this.btnActivate.BackColor = System.Drawing.Color.Transparent;
            this.btnActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnActivate.FlatAppearance.BorderSize = 0;
            this.btnActivate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnActivate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivate.Font = new System.Drawing.Font("Arial", 13F);
            this.btnActivate.ForeColor = System.Drawing.Color.White;
            this.btnActivate.Image = ((System.Drawing.Image)(resources.GetObject("btnActivate.Image")));
            this.btnActivate.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnActivate.Location = new System.Drawing.Point(360, -2);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btnActivate.Size = new System.Drawing.Size(140, 47);
            this.btnActivate.TabIndex = 77;
            this.btnActivate.Text = "Activate";
            this.btnActivate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnActivate.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnActivate.UseVisualStyleBackColor = false;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, -2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnCancel.Size = new System.Drawing.Size(140, 45);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Close";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MSSQLActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(826, 322);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlActivate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSSQLActivation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MSSQLActivation";
            this.Load += new System.EventHandler(this.MSSQLActivation_Load);
            this.pnlActivate.ResumeLayout(false);
            this.pnlActivateInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlActivate;
        private System.Windows.Forms.Panel pnlActivateInner;
        private System.Windows.Forms.PictureBox imgLoader;
        private System.Windows.Forms.Label lblActivate;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblActivateMSSQLBody;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblActivateMSSQLTitle;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnActivate;
    }
}
