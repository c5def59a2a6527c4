namespace Dalvonia
{
    partial class ConfirmUpdate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= this.OnThemeChanged;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmUpdate));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblUpdateTitle = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnLater = new System.Windows.Forms.Button();
            this.pnlDescContainer = new System.Windows.Forms.Panel();
            this.lblUpdateInfo = new System.Windows.Forms.Label();
            this.ImgUpdate = new System.Windows.Forms.PictureBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnUpdateNow = new System.Windows.Forms.Button();
            this.lnkWhatsNew = new System.Windows.Forms.LinkLabel();
            this.btnUpdateOnRestart = new System.Windows.Forms.Button();
            this.ImgWhatsNew = new System.Windows.Forms.PictureBox();
            this.lnkLater = new System.Windows.Forms.LinkLabel();
            this.lnkNextReboot = new System.Windows.Forms.LinkLabel();
            this.lnkUpdateNow = new System.Windows.Forms.LinkLabel();
            this.ImgCancel = new System.Windows.Forms.PictureBox();
            this.ImgUpdateNext = new System.Windows.Forms.PictureBox();
            this.ImgUpdateNow = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlDescContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdate)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWhatsNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdateNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdateNow)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblUpdateTitle);
            this.pnlHeader.ForeColor = System.Drawing.Color.White;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(550, 54);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblUpdateTitle
            // 
            this.lblUpdateTitle.AutoSize = true;
            this.lblUpdateTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblUpdateTitle.Location = new System.Drawing.Point(21, 12);
            this.lblUpdateTitle.Name = "lblUpdateTitle";
            this.lblUpdateTitle.Size = new System.Drawing.Size(142, 25);
            this.lblUpdateTitle.TabIndex = 9;
            this.lblUpdateTitle.Text = "Update Dalvonia";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnLater);
            this.pnlFooter.ForeColor = System.Drawing.Color.White;
            this.pnlFooter.Location = new System.Drawing.Point(0, 320);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(550, 40);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnLater
            // 
            this.btnLater.BackColor = System.Drawing.Color.Transparent;
            this.btnLater.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLater.BackgroundImage")));
            this.btnLater.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLater.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLater.FlatAppearance.BorderSize = 0;
            this.btnLater.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLater.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnLater.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLater.ForeColor = System.Drawing.Color.White;
            this.btnLater.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLater.Location = new System.Drawing.Point(480, 0);
            this.btnLater.Name = "btnLater";
            this.btnLater.Size = new System.Drawing.Size(70, 40);
            this.btnLater.TabIndex = 79;
            this.btnLater.UseVisualStyleBackColor = false;
            this.btnLater.Click += new System.EventHandler(this.btnLater_Click);
            // 
            // pnlDescContainer
            // 
            this.pnlDescContainer.Controls.Add(this.lblUpdateInfo);
            this.pnlDescContainer.Controls.Add(this.ImgUpdate);
            this.pnlDescContainer.Location = new System.Drawing.Point(25, 71);
            this.pnlDescContainer.Name = "pnlDescContainer";
            this.pnlDescContainer.Size = new System.Drawing.Size(499, 76);
            this.pnlDescContainer.TabIndex = 2;
            // 
            // lblUpdateInfo
            // 
            this.lblUpdateInfo.BackColor = System.Drawing.Color.White;
            this.lblUpdateInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblUpdateInfo.Font = new System.Drawing.Font("Arial", 12F);
            this.lblUpdateInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblUpdateInfo.Location = new System.Drawing.Point(56, 0);
            this.lblUpdateInfo.Name = "lblUpdateInfo";
            this.lblUpdateInfo.Size = new System.Drawing.Size(443, 76);
            this.lblUpdateInfo.TabIndex = 1;
            this.lblUpdateInfo.Text = "A new update is available for Dalvonia";
            this.lblUpdateInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImgUpdate
            // 
            this.ImgUpdate.BackColor = System.Drawing.Color.Transparent;
            this.ImgUpdate.Image = ((System.Drawing.Image)(resources.GetObject("ImgUpdate.Image")));
            this.ImgUpdate.Location = new System.Drawing.Point(0, 1);
            this.ImgUpdate.Name = "ImgUpdate";
            this.ImgUpdate.Size = new System.Drawing.Size(50, 49);
            this.ImgUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgUpdate.TabIndex = 0;
            this.ImgUpdate.TabStop = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnUpdateNow);
            this.pnlMain.Controls.Add(this.lnkWhatsNew);
            this.pnlMain.Controls.Add(this.btnUpdateOnRestart);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.pnlDescContainer);
            this.pnlMain.Controls.Add(this.ImgWhatsNew);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.pnlMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(550, 360);
            this.pnlMain.TabIndex = 3;
            // 
            // btnUpdateNow
            // 
            this.btnUpdateNow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnUpdateNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdateNow.FlatAppearance.BorderSize = 0;
            this.btnUpdateNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnUpdateNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnUpdateNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateNow.Font = new System.Drawing.Font("Arial", 10F);
            this.btnUpdateNow.ForeColor = System.Drawing.Color.White;
            this.btnUpdateNow.Location = new System.Drawing.Point(24, 165);
            this.btnUpdateNow.Name = "btnUpdateNow";
            this.btnUpdateNow.Size = new System.Drawing.Size(500, 40);
            this.btnUpdateNow.TabIndex = 20;
            this.btnUpdateNow.Text = "Update Now";
            this.btnUpdateNow.UseVisualStyleBackColor = false;
            this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
            // 
            // lnkWhatsNew
            // 
            this.lnkWhatsNew.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkWhatsNew.AutoSize = true;
            this.lnkWhatsNew.Font = new System.Drawing.Font("Arial", 12F);
            this.lnkWhatsNew.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkWhatsNew.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkWhatsNew.Location = new System.Drawing.Point(427, 292);
            this.lnkWhatsNew.Name = "lnkWhatsNew";
            this.lnkWhatsNew.Size = new System.Drawing.Size(93, 18);
            this.lnkWhatsNew.TabIndex = 10;
            this.lnkWhatsNew.TabStop = true;
            this.lnkWhatsNew.Text = "Whats new?";
            this.lnkWhatsNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatsNew_LinkClicked);
            // 
            // btnUpdateOnRestart
            // 
            this.btnUpdateOnRestart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnUpdateOnRestart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdateOnRestart.FlatAppearance.BorderSize = 0;
            this.btnUpdateOnRestart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnUpdateOnRestart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnUpdateOnRestart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateOnRestart.Font = new System.Drawing.Font("Arial", 10F);
            this.btnUpdateOnRestart.ForeColor = System.Drawing.Color.White;
            this.btnUpdateOnRestart.Location = new System.Drawing.Point(24, 228);
            this.btnUpdateOnRestart.Name = "btnUpdateOnRestart";
            this.btnUpdateOnRestart.Size = new System.Drawing.Size(500, 40);
            this.btnUpdateOnRestart.TabIndex = 21;
            this.btnUpdateOnRestart.Text = "Update on next system restart";
            this.btnUpdateOnRestart.UseVisualStyleBackColor = false;
            this.btnUpdateOnRestart.Click += new System.EventHandler(this.btnUpdateOnRestart_Click);
            // 
            // ImgWhatsNew
            // 
            this.ImgWhatsNew.BackColor = System.Drawing.Color.Transparent;
            this.ImgWhatsNew.Image = ((System.Drawing.Image)(resources.GetObject("ImgWhatsNew.Image")));
            this.ImgWhatsNew.Location = new System.Drawing.Point(405, 292);
            this.ImgWhatsNew.Name = "ImgWhatsNew";
            this.ImgWhatsNew.Size = new System.Drawing.Size(16, 16);
            this.ImgWhatsNew.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImgWhatsNew.TabIndex = 9;
            this.ImgWhatsNew.TabStop = false;
            // 
            // lnkLater
            // 
            this.lnkLater.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkLater.AutoSize = true;
            this.lnkLater.Font = new System.Drawing.Font("Arial", 9F);
            this.lnkLater.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkLater.Location = new System.Drawing.Point(1096, 144);
            this.lnkLater.Name = "lnkLater";
            this.lnkLater.Size = new System.Drawing.Size(35, 15);
            this.lnkLater.TabIndex = 8;
            this.lnkLater.TabStop = true;
            this.lnkLater.Text = "Later";
            this.lnkLater.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLater_LinkClicked);
            // 
            // lnkNextReboot
            // 
            this.lnkNextReboot.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkNextReboot.AutoSize = true;
            this.lnkNextReboot.Font = new System.Drawing.Font("Arial", 9F);
            this.lnkNextReboot.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkNextReboot.Location = new System.Drawing.Point(1096, 112);
            this.lnkNextReboot.Name = "lnkNextReboot";
            this.lnkNextReboot.Size = new System.Drawing.Size(170, 15);
            this.lnkNextReboot.TabIndex = 7;
            this.lnkNextReboot.TabStop = true;
            this.lnkNextReboot.Text = "Update on next system restart";
            this.lnkNextReboot.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNextReboot_LinkClicked);
            // 
            // lnkUpdateNow
            // 
            this.lnkUpdateNow.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkUpdateNow.AutoSize = true;
            this.lnkUpdateNow.Font = new System.Drawing.Font("Arial", 9F);
            this.lnkUpdateNow.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkUpdateNow.Location = new System.Drawing.Point(1096, 80);
            this.lnkUpdateNow.Name = "lnkUpdateNow";
            this.lnkUpdateNow.Size = new System.Drawing.Size(75, 15);
            this.lnkUpdateNow.TabIndex = 6;
            this.lnkUpdateNow.TabStop = true;
            this.lnkUpdateNow.Text = "Update Now";
            this.lnkUpdateNow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkUpdateNow_LinkClicked);
            // 
            // ImgCancel
            // 
            this.ImgCancel.Image = ((System.Drawing.Image)(resources.GetObject("ImgCancel.Image")));
            this.ImgCancel.Location = new System.Drawing.Point(1073, 144);
            this.ImgCancel.Name = "ImgCancel";
            this.ImgCancel.Size = new System.Drawing.Size(16, 16);
            this.ImgCancel.TabIndex = 5;
            this.ImgCancel.TabStop = false;
            // 
            // ImgUpdateNext
            // 
            this.ImgUpdateNext.Image = ((System.Drawing.Image)(resources.GetObject("ImgUpdateNext.Image")));
            this.ImgUpdateNext.Location = new System.Drawing.Point(1073, 112);
            this.ImgUpdateNext.Name = "ImgUpdateNext";
            this.ImgUpdateNext.Size = new System.Drawing.Size(16, 16);
            this.ImgUpdateNext.TabIndex = 4;
            this.ImgUpdateNext.TabStop = false;
            // 
            // ImgUpdateNow
            // 
            this.ImgUpdateNow.BackColor = System.Drawing.Color.Transparent;
            this.ImgUpdateNow.Image = ((System.Drawing.Image)(resources.GetObject("ImgUpdateNow.Image")));
            this.ImgUpdateNow.Location = new System.Drawing.Point(1073, 80);
            this.ImgUpdateNow.Name = "ImgUpdateNow";
            this.ImgUpdateNow.Size = new System.Drawing.Size(16, 16);
            this.ImgUpdateNow.TabIndex = 3;
            this.ImgUpdateNow.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Arial", 12F);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.linkLabel1.Location = new System.Drawing.Point(1096, 40);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(93, 18);
            this.linkLabel1.TabIndex = 19;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Whats new?";
            // 
            // ConfirmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1278, 411);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lnkLater);
            this.Controls.Add(this.ImgUpdateNow);
            this.Controls.Add(this.lnkNextReboot);
            this.Controls.Add(this.ImgUpdateNext);
            this.Controls.Add(this.lnkUpdateNow);
            this.Controls.Add(this.ImgCancel);
            this.Font = new System.Drawing.Font("Arial Narrow", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.MaximizeBox = false;
            this.Name = "ConfirmUpdate";
            this.Text = "ConfirmUpdate";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfirmUpdate_FormClosing);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlDescContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdate)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWhatsNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdateNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgUpdateNow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlDescContainer;
        private System.Windows.Forms.Label lblUpdateInfo;
        private System.Windows.Forms.PictureBox ImgUpdate;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.LinkLabel lnkUpdateNow;
        private System.Windows.Forms.PictureBox ImgCancel;
        private System.Windows.Forms.PictureBox ImgUpdateNext;
        private System.Windows.Forms.PictureBox ImgUpdateNow;
        private System.Windows.Forms.Label lblUpdateTitle;
        private System.Windows.Forms.LinkLabel lnkLater;
        private System.Windows.Forms.LinkLabel lnkNextReboot;
        private System.Windows.Forms.LinkLabel lnkWhatsNew;
        private System.Windows.Forms.PictureBox ImgWhatsNew;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button btnUpdateNow;
        private System.Windows.Forms.Button btnUpdateOnRestart;
        private System.Windows.Forms.Button btnLater;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
