using System.Windows.Forms;

namespace Dalvonia.Forms
{
   public partial class AddAutoExclude : Form
   {
		#region Private Declarations

		private System.ComponentModel.IContainer components;
        private Panel pnlFooter;
        private Panel pnlHeader;
        private Label lblTitle;
        private TextBox txtAutoExcludeRule;
        private TextBox txtDesc;
        private Label lblRule;
        private Label lblDesc;
        private Button btnAutoExcludeSave;
        private Button btnAddFile;
        private Button btnAddFolder;
        private FolderBrowserDialog folderBrowserDialog1;
        OpenFileDialog openFileDialog1;

		#endregion
		#region Protected Methods 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#endregion
		#region Private Methods
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
		{
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtAutoExcludeRule = new System.Windows.Forms.TextBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblRule = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.btnAutoExcludeSave = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 226);
            this.pnlFooter.Location = new System.Drawing.Point(0, 205);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(471, 40);
            this.pnlFooter.TabIndex = 32;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(471, 54);
            this.pnlHeader.TabIndex = 33;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(231, 25);
            this.lblTitle.TabIndex = 25;
            this.lblTitle.Text = "Add Auto Exclude Rule";
            // 
            // txtAutoExcludeRule
            // 
            this.txtAutoExcludeRule.Font = new System.Drawing.Font("Arial", 10F);
            this.txtAutoExcludeRule.Location = new System.Drawing.Point(126, 83);
            this.txtAutoExcludeRule.Name = "txtAutoExcludeRule";
            this.txtAutoExcludeRule.Size = new System.Drawing.Size(323, 23);
            this.txtAutoExcludeRule.TabIndex = 35;
            // 
            // txtDesc
            // 
            this.txtDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.txtDesc.Location = new System.Drawing.Point(126, 148);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(323, 23);
            this.txtDesc.TabIndex = 36;
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRule.Location = new System.Drawing.Point(21, 85);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(37, 16);
            this.lblRule.TabIndex = 37;
            this.lblRule.Text = "Rule";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDesc.Location = new System.Drawing.Point(21, 150);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(79, 16);
            this.lblDesc.TabIndex = 38;
            this.lblDesc.Text = "Description";
            // 
            // btnAutoExcludeSave
            // 
            this.btnAutoExcludeSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnAutoExcludeSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAutoExcludeSave.FlatAppearance.BorderSize = 0;
            this.btnAutoExcludeSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAutoExcludeSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAutoExcludeSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutoExcludeSave.Font = new System.Drawing.Font("Arial", 10F);
            this.btnAutoExcludeSave.ForeColor = System.Drawing.Color.White;
            this.btnAutoExcludeSave.Location = new System.Drawing.Point(348, 185);
            this.btnAutoExcludeSave.Name = "btnAutoExcludeSave";
            this.btnAutoExcludeSave.Size = new System.Drawing.Size(101, 28);
            this.btnAutoExcludeSave.TabIndex = 64;
            this.btnAutoExcludeSave.Text = "Add";
            this.btnAutoExcludeSave.UseVisualStyleBackColor = false;
            this.btnAutoExcludeSave.Click += new System.EventHandler(this.btnAutoExcludeSave_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnAddFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddFile.FlatAppearance.BorderSize = 0;
            this.btnAddFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAddFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAddFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddFile.Font = new System.Drawing.Font("Arial", 10F);
            this.btnAddFile.ForeColor = System.Drawing.Color.White;
            this.btnAddFile.Location = new System.Drawing.Point(348, 112);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(101, 28);
            this.btnAddFile.TabIndex = 65;
            this.btnAddFile.Text = "Add File";
            this.btnAddFile.UseVisualStyleBackColor = false;
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.btnAddFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddFolder.FlatAppearance.BorderSize = 0;
            this.btnAddFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAddFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(144)))), ((int)(((byte)(219)))));
            this.btnAddFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddFolder.Font = new System.Drawing.Font("Arial", 10F);
            this.btnAddFolder.ForeColor = System.Drawing.Color.White;
            this.btnAddFolder.Location = new System.Drawing.Point(241, 112);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(101, 28);
            this.btnAddFolder.TabIndex = 66;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // AddAutoExclude
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(471, 266);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnAutoExcludeSave);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblRule);
            this.Controls.Add(this.txtDesc);
            this.Controls.Add(this.txtAutoExcludeRule);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddAutoExclude";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "s";
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
