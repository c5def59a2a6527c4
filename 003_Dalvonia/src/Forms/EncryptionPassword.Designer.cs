namespace Dalvonia.Forms {
    partial class EncryptionPassword {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing) {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblEncryption = new System.Windows.Forms.Label();
            this.lblConfirmPassword = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtSOConfirmPassword = new System.Windows.Forms.TextBox();
            this.txtSOPassword = new System.Windows.Forms.TextBox();
            this.rdbSOOwnPassword = new System.Windows.Forms.RadioButton();
            this.rdbSOInternalPassword = new System.Windows.Forms.RadioButton();
            this.ckbStream = new System.Windows.Forms.CheckBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblThubmsSizeInfo = new System.Windows.Forms.Label();
            this.lblThumbSizeUnit = new System.Windows.Forms.Label();
            this.txtThumbSize = new System.Windows.Forms.TextBox();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 345);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(584, 40);
            this.pnlFooter.TabIndex = 32;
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
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(519, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(65, 40);
            this.btnSave.TabIndex = 79;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.Save_Click);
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
            this.pnlHeader.Controls.Add(this.lblEncryption);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(584, 54);
            this.pnlHeader.TabIndex = 33;
            // 
            // lblEncryption
            // 
            this.lblEncryption.AutoSize = true;
            this.lblEncryption.Font = new System.Drawing.Font("Arial", 16F);
            this.lblEncryption.ForeColor = System.Drawing.Color.White;
            this.lblEncryption.Location = new System.Drawing.Point(21, 12);
            this.lblEncryption.Name = "lblEncryption";
            this.lblEncryption.Size = new System.Drawing.Size(114, 25);
            this.lblEncryption.TabIndex = 25;
            this.lblEncryption.Text = "Encryption";
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.AutoSize = true;
            this.lblConfirmPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.lblConfirmPassword.Location = new System.Drawing.Point(84, 180);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(122, 16);
            this.lblConfirmPassword.TabIndex = 39;
            this.lblConfirmPassword.Text = "Confirm Password";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.lblPassword.Location = new System.Drawing.Point(84, 150);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(69, 16);
            this.lblPassword.TabIndex = 38;
            this.lblPassword.Text = "Password";
            // 
            // txtSOConfirmPassword
            // 
            this.txtSOConfirmPassword.Enabled = false;
            this.txtSOConfirmPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.txtSOConfirmPassword.Location = new System.Drawing.Point(230, 176);
            this.txtSOConfirmPassword.Name = "txtSOConfirmPassword";
            this.txtSOConfirmPassword.Size = new System.Drawing.Size(188, 23);
            this.txtSOConfirmPassword.TabIndex = 37;
            this.txtSOConfirmPassword.UseSystemPasswordChar = true;
            // 
            // txtSOPassword
            // 
            this.txtSOPassword.Enabled = false;
            this.txtSOPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.txtSOPassword.Location = new System.Drawing.Point(230, 146);
            this.txtSOPassword.Name = "txtSOPassword";
            this.txtSOPassword.Size = new System.Drawing.Size(188, 23);
            this.txtSOPassword.TabIndex = 36;
            this.txtSOPassword.UseSystemPasswordChar = true;
            // 
            // rdbSOOwnPassword
            // 
            this.rdbSOOwnPassword.AutoSize = true;
            this.rdbSOOwnPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbSOOwnPassword.Location = new System.Drawing.Point(61, 114);
            this.rdbSOOwnPassword.Name = "rdbSOOwnPassword";
            this.rdbSOOwnPassword.Size = new System.Drawing.Size(171, 20);
            this.rdbSOOwnPassword.TabIndex = 35;
            this.rdbSOOwnPassword.Text = "Use my own encryption";
            this.rdbSOOwnPassword.UseVisualStyleBackColor = true;
            this.rdbSOOwnPassword.CheckedChanged += new System.EventHandler(this.rdbSOOwnPassword_CheckedChanged);
            // 
            // rdbSOInternalPassword
            // 
            this.rdbSOInternalPassword.AutoSize = true;
            this.rdbSOInternalPassword.Checked = true;
            this.rdbSOInternalPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbSOInternalPassword.Location = new System.Drawing.Point(61, 78);
            this.rdbSOInternalPassword.Name = "rdbSOInternalPassword";
            this.rdbSOInternalPassword.Size = new System.Drawing.Size(317, 20);
            this.rdbSOInternalPassword.TabIndex = 34;
            this.rdbSOInternalPassword.TabStop = true;
            this.rdbSOInternalPassword.Text = "Use internal encryption (Highly recommended)";
            this.rdbSOInternalPassword.UseVisualStyleBackColor = true;
            // 
            // ckbStream
            // 
            this.ckbStream.AutoSize = true;
            this.ckbStream.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbStream.Location = new System.Drawing.Point(61, 236);
            this.ckbStream.Name = "ckbStream";
            this.ckbStream.Size = new System.Drawing.Size(72, 20);
            this.ckbStream.TabIndex = 41;
            this.ckbStream.Text = "Stream";
            this.ckbStream.UseVisualStyleBackColor = true;
            this.ckbStream.CheckedChanged += new System.EventHandler(this.ckbStream_CheckedChanged);
            // 
            // lblWarning
            // 
            this.lblWarning.Font = new System.Drawing.Font("Arial", 10F);
            this.lblWarning.Location = new System.Drawing.Point(12, 292);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(560, 50);
            this.lblWarning.TabIndex = 42;
            this.lblWarning.Text = "label1";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblThubmsSizeInfo
            // 
            this.lblThubmsSizeInfo.AutoSize = true;
            this.lblThubmsSizeInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lblThubmsSizeInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblThubmsSizeInfo.Location = new System.Drawing.Point(84, 258);
            this.lblThubmsSizeInfo.Name = "lblThubmsSizeInfo";
            this.lblThubmsSizeInfo.Size = new System.Drawing.Size(326, 16);
            this.lblThubmsSizeInfo.TabIndex = 118;
            this.lblThubmsSizeInfo.Text = "Do not generate thumbnails for images larger than";
            // 
            // lblThumbSizeUnit
            // 
            this.lblThumbSizeUnit.AutoSize = true;
            this.lblThumbSizeUnit.Font = new System.Drawing.Font("Arial", 10F);
            this.lblThumbSizeUnit.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblThumbSizeUnit.Location = new System.Drawing.Point(455, 258);
            this.lblThumbSizeUnit.Name = "lblThumbSizeUnit";
            this.lblThumbSizeUnit.Size = new System.Drawing.Size(28, 16);
            this.lblThumbSizeUnit.TabIndex = 120;
            this.lblThumbSizeUnit.Text = "MB";
            // 
            // txtThumbSize
            // 
            this.txtThumbSize.Font = new System.Drawing.Font("Arial", 10F);
            this.txtThumbSize.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.txtThumbSize.Location = new System.Drawing.Point(411, 254);
            this.txtThumbSize.Name = "txtThumbSize";
            this.txtThumbSize.Size = new System.Drawing.Size(39, 23);
            this.txtThumbSize.TabIndex = 119;
            this.txtThumbSize.TextChanged += new System.EventHandler(this.txtThumbSize_TextChanged);
            // 
            // EncryptionPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(584, 385);
            this.Controls.Add(this.lblThubmsSizeInfo);
            this.Controls.Add(this.lblThumbSizeUnit);
            this.Controls.Add(this.txtThumbSize);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.ckbStream);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtSOConfirmPassword);
            this.Controls.Add(this.txtSOPassword);
            this.Controls.Add(this.rdbSOOwnPassword);
            this.Controls.Add(this.rdbSOInternalPassword);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EncryptionPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblConfirmPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtSOConfirmPassword;
        private System.Windows.Forms.TextBox txtSOPassword;
        private System.Windows.Forms.RadioButton rdbSOOwnPassword;
        private System.Windows.Forms.RadioButton rdbSOInternalPassword;
        private System.Windows.Forms.Label lblEncryption;
        private System.Windows.Forms.CheckBox ckbStream;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblThubmsSizeInfo;
        private System.Windows.Forms.Label lblThumbSizeUnit;
        private System.Windows.Forms.TextBox txtThumbSize;
    }
}
