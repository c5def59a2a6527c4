namespace Dalvonia.Forms.Hybrid
{
    partial class HybridReindexProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelProgressContainer = new System.Windows.Forms.Panel();
            this.panelProgressBarInner = new System.Windows.Forms.Panel();
            this.lblProgressPercentage = new Dalvonia.Forms.Hybrid.TransparentLabel();
            this.panelProgressBar = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlLoader = new System.Windows.Forms.Panel();
            this.pnlVerifyInner = new System.Windows.Forms.Panel();
            this.imgLoader = new System.Windows.Forms.PictureBox();
            this.lblAborting = new System.Windows.Forms.Label();
            this.pnlFooter.SuspendLayout();
            this.panelProgressContainer.SuspendLayout();
            this.panelProgressBarInner.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlLoader.SuspendLayout();
            this.pnlVerifyInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblInfo.Location = new System.Drawing.Point(10, 51);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(470, 100);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Re-indexing your Hybrid+ backup. This might take several minutes to several hours" +
                " depending on your data selection.\r\nPlease Wait...\r\n\r\nNote: Deleted files will" +
                " not be re-indexed.";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 232);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(494, 40);
            this.pnlFooter.TabIndex = 33;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(449, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(45, 40);
            this.btnCancel.TabIndex = 79;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // panelProgressContainer
            // 
            this.panelProgressContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProgressContainer.Controls.Add(this.panelProgressBarInner);
            this.panelProgressContainer.Location = new System.Drawing.Point(47, 174);
            this.panelProgressContainer.Name = "panelProgressContainer";
            this.panelProgressContainer.Size = new System.Drawing.Size(400, 36);
            this.panelProgressContainer.TabIndex = 37;
            // 
            // panelProgressBarInner
            // 
            this.panelProgressBarInner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgressBarInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.panelProgressBarInner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProgressBarInner.Controls.Add(this.lblProgressPercentage);
            this.panelProgressBarInner.Controls.Add(this.panelProgressBar);
            this.panelProgressBarInner.Location = new System.Drawing.Point(2, 3);
            this.panelProgressBarInner.Name = "panelProgressBarInner";
            this.panelProgressBarInner.Size = new System.Drawing.Size(394, 28);
            this.panelProgressBarInner.TabIndex = 0;
            // 
            // lblProgressPercentage
            // 
            this.lblProgressPercentage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProgressPercentage.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.lblProgressPercentage.ForeColor = System.Drawing.Color.White;
            this.lblProgressPercentage.Location = new System.Drawing.Point(0, 0);
            this.lblProgressPercentage.Name = "lblProgressPercentage";
            this.lblProgressPercentage.Size = new System.Drawing.Size(392, 26);
            this.lblProgressPercentage.TabIndex = 0;
            this.lblProgressPercentage.TabStop = false;
            this.lblProgressPercentage.Text = "100%";
            this.lblProgressPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelProgressBar
            // 
            this.panelProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.panelProgressBar.Location = new System.Drawing.Point(0, 0);
            this.panelProgressBar.Name = "panelProgressBar";
            this.panelProgressBar.Size = new System.Drawing.Size(372, 32);
            this.panelProgressBar.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.ForeColor = System.Drawing.Color.White;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(500, 35);
            this.pnlHeader.TabIndex = 38;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitle.Location = new System.Drawing.Point(20, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(88, 25);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Hybrid+";
            // 
            // pnlLoader
            // 
            this.pnlLoader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlLoader.Controls.Add(this.pnlVerifyInner);
            this.pnlLoader.Location = new System.Drawing.Point(147, 72);
            this.pnlLoader.Name = "pnlLoader";
            this.pnlLoader.Size = new System.Drawing.Size(200, 130);
            this.pnlLoader.TabIndex = 39;
            // 
            // pnlVerifyInner
            // 
            this.pnlVerifyInner.BackColor = System.Drawing.Color.White;
            this.pnlVerifyInner.Controls.Add(this.imgLoader);
            this.pnlVerifyInner.Controls.Add(this.lblAborting);
            this.pnlVerifyInner.Location = new System.Drawing.Point(4, 4);
            this.pnlVerifyInner.Name = "pnlVerifyInner";
            this.pnlVerifyInner.Size = new System.Drawing.Size(192, 122);
            this.pnlVerifyInner.TabIndex = 0;
            // 
            // imgLoader
            // 
            this.imgLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgLoader.Location = new System.Drawing.Point(63, 11);
            this.imgLoader.Name = "imgLoader";
            this.imgLoader.Size = new System.Drawing.Size(64, 64);
            this.imgLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgLoader.TabIndex = 1;
            this.imgLoader.TabStop = false;
            // 
            // lblAborting
            // 
            this.lblAborting.BackColor = System.Drawing.Color.White;
            this.lblAborting.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAborting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblAborting.Location = new System.Drawing.Point(1, 91);
            this.lblAborting.Name = "lblAborting";
            this.lblAborting.Size = new System.Drawing.Size(190, 27);
            this.lblAborting.TabIndex = 0;
            this.lblAborting.Text = "Aborting";
            this.lblAborting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HybridReindexProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(494, 272);
            this.Controls.Add(this.pnlLoader);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.panelProgressContainer);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HybridReindexProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dalvonia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HybridReindexProgressFormClosing);
            this.Load += new System.EventHandler(this.HybridReindexProgressLoad);
            this.Shown += new System.EventHandler(this.HybridReindexProgressShown);
            this.pnlFooter.ResumeLayout(false);
            this.panelProgressContainer.ResumeLayout(false);
            this.panelProgressBarInner.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlLoader.ResumeLayout(false);
            this.pnlVerifyInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgLoader)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelProgressContainer;
        private System.Windows.Forms.Panel panelProgressBarInner;
        private TransparentLabel lblProgressPercentage;
        private System.Windows.Forms.Panel panelProgressBar;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlLoader;
        private System.Windows.Forms.Panel pnlVerifyInner;
        private System.Windows.Forms.PictureBox imgLoader;
        private System.Windows.Forms.Label lblAborting;
    }
}
