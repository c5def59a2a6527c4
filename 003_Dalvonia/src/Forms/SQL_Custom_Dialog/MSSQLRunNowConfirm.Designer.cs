namespace Dalvonia.Forms.SQL_Custom_Dialog
{
    partial class MSSQLRunNowConfirm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDialogText;
        private System.Windows.Forms.Button btnWait;
        private System.Windows.Forms.Button btnRunNow;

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
            this.lblDialogText = new System.Windows.Forms.Label();
            this.btnWait = new System.Windows.Forms.Button();
            this.btnRunNow = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDialogText
            // 
            this.lblDialogText.AutoSize = true;
            this.lblDialogText.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDialogText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblDialogText.Location = new System.Drawing.Point(12, 9);
            this.lblDialogText.Name = "lblDialogText";
            this.lblDialogText.Size = new System.Drawing.Size(410, 48);
            this.lblDialogText.TabIndex = 2;
            this.lblDialogText.Text = "Your Backup Schedule is set.\r\n\r\nDo you want to perform a backup now or wait for the scheduler?";
            // 
            // btnWait
            // 
            this.btnWait.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWait.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnWait.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWait.FlatAppearance.BorderSize = 0;
            this.btnWait.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnWait.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnWait.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWait.Font = new System.Drawing.Font("Arial", 10F);
            this.btnWait.ForeColor = System.Drawing.Color.White;
            this.btnWait.Location = new System.Drawing.Point(12, 83);
            this.btnWait.Name = "btnWait";
            this.btnWait.Size = new System.Drawing.Size(186, 40);
            this.btnWait.TabIndex = 3;
            this.btnWait.Text = "Wait For The Scheduler";
            this.btnWait.UseVisualStyleBackColor = false;
            this.btnWait.Click += new System.EventHandler(this.btnWait_Click);
            // 
            // btnRunNow
            // 
            this.btnRunNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRunNow.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnRunNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRunNow.FlatAppearance.BorderSize = 0;
            this.btnRunNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            this.btnRunNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            this.btnRunNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRunNow.Font = new System.Drawing.Font("Arial", 10F);
            this.btnRunNow.ForeColor = System.Drawing.Color.White;
            this.btnRunNow.Location = new System.Drawing.Point(243, 83);
            this.btnRunNow.Name = "btnRunNow";
            this.btnRunNow.Size = new System.Drawing.Size(186, 40);
            this.btnRunNow.TabIndex = 4;
            this.btnRunNow.Text = "Run Backup Now";
            this.btnRunNow.UseVisualStyleBackColor = false;
            this.btnRunNow.Click += new System.EventHandler(this.btnRunNow_Click);
            // 
            // MSSQLRunNowConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(441, 142);
            this.Controls.Add(this.btnRunNow);
            this.Controls.Add(this.btnWait);
            this.Controls.Add(this.lblDialogText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MSSQLRunNowConfirm";
            this.Text = "Dalvonia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomDialogButtons_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
