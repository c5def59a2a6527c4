using System.ComponentModel;

namespace Dalvonia.Forms
{
    public partial class About
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>

        private IContainer components;
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.imgAWSLogo = new System.Windows.Forms.PictureBox();
            this.lnkPower = new System.Windows.Forms.LinkLabel();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblEmailTitle = new System.Windows.Forms.Label();
            this.lblCopyrights = new System.Windows.Forms.Label();
            this.lnkMain = new System.Windows.Forms.LinkLabel();
            this.lblCompanyINfo = new System.Windows.Forms.Label();
            this.lblBuildNoInfo = new System.Windows.Forms.Label();
            this.lblProductNameInfo = new System.Windows.Forms.Label();
            this.lblBuildNoTitle = new System.Windows.Forms.Label();
            this.lblProdectNameTitle = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblAboutTitle = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnDone = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgAWSLogo)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.White;
            this.pnlMain.Controls.Add(this.imgAWSLogo);
            this.pnlMain.Controls.Add(this.lnkPower);
            this.pnlMain.Controls.Add(this.lblEmail);
            this.pnlMain.Controls.Add(this.lblEmailTitle);
            this.pnlMain.Controls.Add(this.lblCopyrights);
            this.pnlMain.Controls.Add(this.lnkMain);
            this.pnlMain.Controls.Add(this.lblCompanyINfo);
            this.pnlMain.Controls.Add(this.lblBuildNoInfo);
            this.pnlMain.Controls.Add(this.lblProductNameInfo);
            this.pnlMain.Controls.Add(this.lblBuildNoTitle);
            this.pnlMain.Controls.Add(this.lblProdectNameTitle);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Font = new System.Drawing.Font("Arial", 10F);
            this.pnlMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(500, 300);
            this.pnlMain.TabIndex = 4;
            // 
            // imgAWSLogo
            // 
            this.imgAWSLogo.Image = ((System.Drawing.Image)(resources.GetObject("imgAWSLogo.Image")));
            this.imgAWSLogo.Location = new System.Drawing.Point(331, 147);
            this.imgAWSLogo.Name = "imgAWSLogo";
            this.imgAWSLogo.Size = new System.Drawing.Size(150, 57);
            this.imgAWSLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgAWSLogo.TabIndex = 12;
            this.imgAWSLogo.TabStop = false;
            // 
            // lnkPower
            // 
            this.lnkPower.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkPower.AutoSize = true;
            this.lnkPower.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkPower.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkPower.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkPower.Location = new System.Drawing.Point(300, 227);
            this.lnkPower.Name = "lnkPower";
            this.lnkPower.Size = new System.Drawing.Size(130, 15);
            this.lnkPower.TabIndex = 11;
            this.lnkPower.TabStop = true;
            this.lnkPower.Text = "http://www.zenmevio.com";
            this.lnkPower.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkPower.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPower_LinkClicked);
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new System.Drawing.Font("Arial", 10F);
            this.lblEmail.Location = new System.Drawing.Point(88, 125);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(132, 16);
            this.lblEmail.TabIndex = 10;
            this.lblEmail.Text = "jane.doe@mail.example";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmailTitle
            // 
            this.lblEmailTitle.AutoSize = true;
            this.lblEmailTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblEmailTitle.Location = new System.Drawing.Point(40, 125);
            this.lblEmailTitle.Name = "lblEmailTitle";
            this.lblEmailTitle.Size = new System.Drawing.Size(46, 16);
            this.lblEmailTitle.TabIndex = 9;
            this.lblEmailTitle.Text = "Email:";
            this.lblEmailTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCopyrights
            // 
            this.lblCopyrights.AutoSize = true;
            this.lblCopyrights.Font = new System.Drawing.Font("Arial", 8F);
            this.lblCopyrights.Location = new System.Drawing.Point(40, 227);
            this.lblCopyrights.Name = "lblCopyrights";
            this.lblCopyrights.Size = new System.Drawing.Size(231, 14);
            this.lblCopyrights.TabIndex = 8;
            this.lblCopyrights.Text = "Copyrights © 2012 Zenmevio All rights resereved";
            this.lblCopyrights.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkMain
            // 
            this.lnkMain.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkMain.AutoSize = true;
            this.lnkMain.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkMain.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMain.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkMain.Location = new System.Drawing.Point(40, 189);
            this.lnkMain.Name = "lnkMain";
            this.lnkMain.Size = new System.Drawing.Size(130, 15);
            this.lnkMain.TabIndex = 7;
            this.lnkMain.TabStop = true;
            this.lnkMain.Text = "http://www.zenmevio.com";
            this.lnkMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkMain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMain_LinkClicked);
            // 
            // lblCompanyINfo
            // 
            this.lblCompanyINfo.AutoSize = true;
            this.lblCompanyINfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCompanyINfo.Location = new System.Drawing.Point(40, 165);
            this.lblCompanyINfo.Name = "lblCompanyINfo";
            this.lblCompanyINfo.Size = new System.Drawing.Size(247, 16);
            this.lblCompanyINfo.TabIndex = 6;
            this.lblCompanyINfo.Text = "Part of Zenmevio solutions, visit our site:";
            this.lblCompanyINfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBuildNoInfo
            // 
            this.lblBuildNoInfo.AutoSize = true;
            this.lblBuildNoInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblBuildNoInfo.Location = new System.Drawing.Point(152, 85);
            this.lblBuildNoInfo.Name = "lblBuildNoInfo";
            this.lblBuildNoInfo.Size = new System.Drawing.Size(68, 16);
            this.lblBuildNoInfo.TabIndex = 5;
            this.lblBuildNoInfo.Text = "2.0.1.300";
            this.lblBuildNoInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProductNameInfo
            // 
            this.lblProductNameInfo.AutoSize = true;
            this.lblProductNameInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblProductNameInfo.Location = new System.Drawing.Point(152, 61);
            this.lblProductNameInfo.Name = "lblProductNameInfo";
            this.lblProductNameInfo.Size = new System.Drawing.Size(142, 16);
            this.lblProductNameInfo.TabIndex = 4;
            this.lblProductNameInfo.Text = "Dalvonia Business Client";
            this.lblProductNameInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBuildNoTitle
            // 
            this.lblBuildNoTitle.AutoSize = true;
            this.lblBuildNoTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblBuildNoTitle.Location = new System.Drawing.Point(40, 85);
            this.lblBuildNoTitle.Name = "lblBuildNoTitle";
            this.lblBuildNoTitle.Size = new System.Drawing.Size(96, 16);
            this.lblBuildNoTitle.TabIndex = 3;
            this.lblBuildNoTitle.Text = "Build Number:";
            this.lblBuildNoTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProdectNameTitle
            // 
            this.lblProdectNameTitle.AutoSize = true;
            this.lblProdectNameTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblProdectNameTitle.Location = new System.Drawing.Point(40, 61);
            this.lblProdectNameTitle.Name = "lblProdectNameTitle";
            this.lblProdectNameTitle.Size = new System.Drawing.Size(101, 16);
            this.lblProdectNameTitle.TabIndex = 2;
            this.lblProdectNameTitle.Text = "Product Name:";
            this.lblProdectNameTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblAboutTitle);
            this.pnlHeader.ForeColor = System.Drawing.Color.White;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(500, 45);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblAboutTitle
            // 
            this.lblAboutTitle.AutoSize = true;
            this.lblAboutTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblAboutTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblAboutTitle.Location = new System.Drawing.Point(21, 12);
            this.lblAboutTitle.Name = "lblAboutTitle";
            this.lblAboutTitle.Size = new System.Drawing.Size(69, 25);
            this.lblAboutTitle.TabIndex = 9;
            this.lblAboutTitle.Text = "About";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnDone);
            this.pnlFooter.ForeColor = System.Drawing.Color.White;
            this.pnlFooter.Location = new System.Drawing.Point(0, 265);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(500, 35);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnDone
            // 
            this.btnDone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDone.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDone.FlatAppearance.BorderSize = 0;
            this.btnDone.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDone.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDone.Font = new System.Drawing.Font("Arial", 13F);
            this.btnDone.Image = ((System.Drawing.Image)(resources.GetObject("btnDone.Image")));
            this.btnDone.Location = new System.Drawing.Point(435, 0);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(65, 35);
            this.btnDone.TabIndex = 0;
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(686, 376);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "About";
            this.Text = "About";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgAWSLogo)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblAboutTitle;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblCompanyINfo;
        private System.Windows.Forms.Label lblBuildNoInfo;
        private System.Windows.Forms.Label lblProductNameInfo;
        private System.Windows.Forms.Label lblBuildNoTitle;
        private System.Windows.Forms.Label lblProdectNameTitle;
        private System.Windows.Forms.Label lblCopyrights;
        private System.Windows.Forms.LinkLabel lnkMain;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblEmailTitle;
        private System.Windows.Forms.LinkLabel lnkPower;
        private System.Windows.Forms.PictureBox imgAWSLogo;
    }
}
