using System;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Lays out the continue-backup page (continue, or archive and create a new backup, with its
        /// loader), the import page (progress bar and Cancel) and the welcome Next button; adds the
        /// pages that no other part adds to the form, wires the form's own events (keys, closing,
        /// shown, size and visibility), and, as the last part, resumes the layout InitializeComponent
        /// suspended.
        /// </summary>
        private void InitializeComponentPart10()
        {
            this.panel13.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panelImportProgressBar.SuspendLayout();
            // 
            // pnlContinueBackup
            // 
            this.pnlContinueBackup.BackColor = System.Drawing.Color.White;
            this.pnlContinueBackup.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlContinueBackup.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlContinueBackup.Controls.Add(this.panel4);
            this.pnlContinueBackup.Controls.Add(this.pnlCreateBackupLoader);
            this.pnlContinueBackup.Controls.Add(this.btnCreateNewBackup);
            this.pnlContinueBackup.Controls.Add(this.btnContinueBackup);
            this.pnlContinueBackup.Controls.Add(this.lblContinueBackupInfo);
            this.pnlContinueBackup.Controls.Add(this.panel13);
            this.pnlContinueBackup.Controls.Add(this.panel11);
            this.pnlContinueBackup.Location = new System.Drawing.Point(0, 0);
            this.pnlContinueBackup.Name = "pnlContinueBackup";
            this.pnlContinueBackup.Size = new System.Drawing.Size(850, 650);
            this.pnlContinueBackup.TabIndex = 600;
            this.pnlContinueBackup.Visible = false;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.panel11.Controls.Add(this.lblContinueBackupTitle);
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(850, 86);
            this.panel11.TabIndex = 601;
            // 
            // lblContinueBackupTitle
            // 
            this.lblContinueBackupTitle.AutoSize = true;
            this.lblContinueBackupTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblContinueBackupTitle.ForeColor = System.Drawing.Color.White;
            this.lblContinueBackupTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblContinueBackupTitle.Location = new System.Drawing.Point(23, 29);
            this.lblContinueBackupTitle.Name = "lblContinueBackupTitle";
            this.lblContinueBackupTitle.TabIndex = 602;
            this.lblContinueBackupTitle.Text = "Continue your backup";
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.panel13.Location = new System.Drawing.Point(0, 86);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(850, 4);
            this.panel13.TabIndex = 603;
            // 
            // lblContinueBackupInfo
            // 
            this.lblContinueBackupInfo.Font = new System.Drawing.Font("Arial", 11F);
            this.lblContinueBackupInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblContinueBackupInfo.Location = new System.Drawing.Point(100, 130);
            this.lblContinueBackupInfo.Name = "lblContinueBackupInfo";
            this.lblContinueBackupInfo.Size = new System.Drawing.Size(650, 100);
            this.lblContinueBackupInfo.TabIndex = 604;
            this.lblContinueBackupInfo.Text = "";
            // 
            // btnContinueBackup
            // 
            this.btnContinueBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnContinueBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnContinueBackup.FlatAppearance.BorderSize = 0;
            this.btnContinueBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnContinueBackup.Font = new System.Drawing.Font("Arial", 12F);
            this.btnContinueBackup.ForeColor = System.Drawing.Color.White;
            this.btnContinueBackup.Location = new System.Drawing.Point(250, 260);
            this.btnContinueBackup.Name = "btnContinueBackup";
            this.btnContinueBackup.Size = new System.Drawing.Size(350, 44);
            this.btnContinueBackup.TabIndex = 605;
            this.btnContinueBackup.Text = "Continue the existing backup";
            this.btnContinueBackup.UseVisualStyleBackColor = false;
            this.btnContinueBackup.Click += new System.EventHandler(this.btnContinueBackup_Click);
            // 
            // btnCreateNewBackup
            // 
            this.btnCreateNewBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnCreateNewBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCreateNewBackup.FlatAppearance.BorderSize = 0;
            this.btnCreateNewBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateNewBackup.Font = new System.Drawing.Font("Arial", 12F);
            this.btnCreateNewBackup.ForeColor = System.Drawing.Color.White;
            this.btnCreateNewBackup.Location = new System.Drawing.Point(250, 320);
            this.btnCreateNewBackup.Name = "btnCreateNewBackup";
            this.btnCreateNewBackup.Size = new System.Drawing.Size(350, 44);
            this.btnCreateNewBackup.TabIndex = 606;
            this.btnCreateNewBackup.Text = "Create a new backup";
            this.btnCreateNewBackup.UseVisualStyleBackColor = false;
            this.btnCreateNewBackup.Click += new System.EventHandler(this.btnCreateNewBackup_Click);
            // 
            // pnlCreateBackupLoader
            // 
            this.pnlCreateBackupLoader.Controls.Add(this.lblCreateBackupLoader);
            this.pnlCreateBackupLoader.Controls.Add(this.ImgCreateBackupLoader);
            this.pnlCreateBackupLoader.Location = new System.Drawing.Point(250, 380);
            this.pnlCreateBackupLoader.Name = "pnlCreateBackupLoader";
            this.pnlCreateBackupLoader.Size = new System.Drawing.Size(350, 40);
            this.pnlCreateBackupLoader.TabIndex = 607;
            this.pnlCreateBackupLoader.Visible = false;
            // 
            // ImgCreateBackupLoader
            // 
            this.ImgCreateBackupLoader.BackColor = System.Drawing.Color.Transparent;
            this.ImgCreateBackupLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgCreateBackupLoader.Location = new System.Drawing.Point(0, 8);
            this.ImgCreateBackupLoader.Name = "ImgCreateBackupLoader";
            this.ImgCreateBackupLoader.Size = new System.Drawing.Size(24, 24);
            this.ImgCreateBackupLoader.TabIndex = 608;
            this.ImgCreateBackupLoader.TabStop = false;
            // 
            // lblCreateBackupLoader
            // 
            this.lblCreateBackupLoader.AutoSize = true;
            this.lblCreateBackupLoader.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCreateBackupLoader.Location = new System.Drawing.Point(32, 11);
            this.lblCreateBackupLoader.Name = "lblCreateBackupLoader";
            this.lblCreateBackupLoader.TabIndex = 609;
            this.lblCreateBackupLoader.Text = "Please wait...";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.panel4.Location = new System.Drawing.Point(0, 600);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(850, 50);
            this.panel4.TabIndex = 610;
            // 
            // pnlImportBackup
            // 
            this.pnlImportBackup.BackColor = System.Drawing.Color.White;
            this.pnlImportBackup.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlImportBackup.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlImportBackup.Controls.Add(this.panel2);
            this.pnlImportBackup.Controls.Add(this.panelImportProgressContainer);
            this.pnlImportBackup.Controls.Add(this.lblImportBackupInfo);
            this.pnlImportBackup.Controls.Add(this.panel16);
            this.pnlImportBackup.Controls.Add(this.panel15);
            this.pnlImportBackup.Location = new System.Drawing.Point(0, 0);
            this.pnlImportBackup.Name = "pnlImportBackup";
            this.pnlImportBackup.Size = new System.Drawing.Size(850, 650);
            this.pnlImportBackup.TabIndex = 611;
            this.pnlImportBackup.Visible = false;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.panel15.Controls.Add(this.lblImportBackupTitle);
            this.panel15.Location = new System.Drawing.Point(0, 0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(850, 86);
            this.panel15.TabIndex = 612;
            // 
            // lblImportBackupTitle
            // 
            this.lblImportBackupTitle.AutoSize = true;
            this.lblImportBackupTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblImportBackupTitle.ForeColor = System.Drawing.Color.White;
            this.lblImportBackupTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblImportBackupTitle.Location = new System.Drawing.Point(23, 29);
            this.lblImportBackupTitle.Name = "lblImportBackupTitle";
            this.lblImportBackupTitle.TabIndex = 613;
            this.lblImportBackupTitle.Text = "Importing your backup";
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.panel16.Location = new System.Drawing.Point(0, 86);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(850, 4);
            this.panel16.TabIndex = 614;
            // 
            // lblImportBackupInfo
            // 
            this.lblImportBackupInfo.Font = new System.Drawing.Font("Arial", 11F);
            this.lblImportBackupInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblImportBackupInfo.Location = new System.Drawing.Point(100, 180);
            this.lblImportBackupInfo.Name = "lblImportBackupInfo";
            this.lblImportBackupInfo.Size = new System.Drawing.Size(650, 80);
            this.lblImportBackupInfo.TabIndex = 615;
            this.lblImportBackupInfo.Text = "";
            // 
            // panelImportProgressContainer
            // 
            this.panelImportProgressContainer.Controls.Add(this.panelImportProgressBarInner);
            this.panelImportProgressContainer.Location = new System.Drawing.Point(100, 290);
            this.panelImportProgressContainer.Name = "panelImportProgressContainer";
            this.panelImportProgressContainer.Size = new System.Drawing.Size(650, 24);
            this.panelImportProgressContainer.TabIndex = 616;
            // 
            // panelImportProgressBarInner
            // 
            this.panelImportProgressBarInner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.panelImportProgressBarInner.Controls.Add(this.panelImportProgressBar);
            this.panelImportProgressBarInner.Location = new System.Drawing.Point(0, 0);
            this.panelImportProgressBarInner.Name = "panelImportProgressBarInner";
            this.panelImportProgressBarInner.Size = new System.Drawing.Size(650, 24);
            this.panelImportProgressBarInner.TabIndex = 617;
            // 
            // panelImportProgressBar
            // 
            this.panelImportProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.panelImportProgressBar.Location = new System.Drawing.Point(0, 0);
            this.panelImportProgressBar.Name = "panelImportProgressBar";
            this.panelImportProgressBar.Size = new System.Drawing.Size(0, 24);
            this.panelImportProgressBar.TabIndex = 618;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.panel2.Controls.Add(this.btnCancelImport);
            this.panel2.Location = new System.Drawing.Point(0, 600);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(850, 50);
            this.panel2.TabIndex = 619;
            // 
            // btnCancelImport
            // 
            this.btnCancelImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.btnCancelImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancelImport.FlatAppearance.BorderSize = 0;
            this.btnCancelImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelImport.Font = new System.Drawing.Font("Arial", 12F);
            this.btnCancelImport.ForeColor = System.Drawing.Color.White;
            this.btnCancelImport.Location = new System.Drawing.Point(710, 8);
            this.btnCancelImport.Name = "btnCancelImport";
            this.btnCancelImport.Size = new System.Drawing.Size(120, 34);
            this.btnCancelImport.TabIndex = 620;
            this.btnCancelImport.Text = "Cancel";
            this.btnCancelImport.UseVisualStyleBackColor = false;
            this.btnCancelImport.Click += new System.EventHandler(this.btnCancelImport_Click);
            // 
            // btnWelcomeAOSNext
            // 
            this.btnWelcomeAOSNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnWelcomeAOSNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWelcomeAOSNext.FlatAppearance.BorderSize = 0;
            this.btnWelcomeAOSNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWelcomeAOSNext.Font = new System.Drawing.Font("Arial", 12F);
            this.btnWelcomeAOSNext.ForeColor = System.Drawing.Color.White;
            this.btnWelcomeAOSNext.Location = new System.Drawing.Point(710, 8);
            this.btnWelcomeAOSNext.Name = "btnWelcomeAOSNext";
            this.btnWelcomeAOSNext.Size = new System.Drawing.Size(120, 34);
            this.btnWelcomeAOSNext.TabIndex = 621;
            this.btnWelcomeAOSNext.Text = "Next";
            this.btnWelcomeAOSNext.UseVisualStyleBackColor = false;
            this.btnWelcomeAOSNext.Click += new System.EventHandler(this.btnWelcomeAOSNext_Click);
            this.ddlThrottleSpeedWiz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlThrottleSpeedWiz.Location = new System.Drawing.Point(60, 60);
            this.ddlThrottleSpeedWiz.Size = new System.Drawing.Size(200, 24);
            this.Controls.Add(this.pnlSecurityOptions);
            this.Controls.Add(this.pnlCongrats);
            this.Controls.Add(this.pnlSQL);
            this.Controls.Add(this.pnlSQLSchedule);
            this.txtThumbSize.TextChanged += new System.EventHandler(this.txtThumbSize_TextChanged);
            this.pnlCongrats.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCongrats_Paint);
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new System.EventHandler(this.SystemEvents_DisplaySettingsChanged);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewKey);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainSmall_FormClosing);
            this.Load += new System.EventHandler(this.FormLoad);
            this.Shown += new System.EventHandler(this.FormShown);
            this.SizeChanged += new System.EventHandler(this.MainSmall_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.MainSmall_VisibleChanged);
            this.panelImportProgressBar.ResumeLayout(false);
            this.panelImportProgressBar.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            // 
            // End of InitializeComponent
            // 
            ((System.ComponentModel.ISupportInitialize)(this.ImgAOSCloudBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgAutoBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgAdvancedEnc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgEasilySharing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgEasilyRecover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BkpJobSettingsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvServerDBs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServerNameIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLManagerIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSelectionSaveLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPendingWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSQLIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLIconPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgMaxfileSizeWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgOCRIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgStorageCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgRunningLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgRestoreIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSettingsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDataSelectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgOCR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSpaceIconOCR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSpaceIconColdOCR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgCreateBackupLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSignupTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSignupLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWizThrottle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSecHybrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgMobApps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSettingsLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgVssHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBLHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgRAWToolTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgForceCloseWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSpaceIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSpaceIconCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBooksIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditBooks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgFincIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditFinance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgBookmarksIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgVideosIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditVideos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgMusicIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditMusic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgPhotosIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditPhotos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDocumentsIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgMailIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDesktopIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgOfficeIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditOffice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPathsColdStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPaths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgShellLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgCongrats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDalvoniaSignIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgForgotPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgNewAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgSignInLoader)).EndInit();
            this.pnlWelcomeAOSFooter.ResumeLayout(false);
            this.pnlWelcomeAOSFooter.PerformLayout();
            this.pnlWelcomeAOSHeader.ResumeLayout(false);
            this.pnlWelcomeAOSHeader.PerformLayout();
            this.pnlFeatures.ResumeLayout(false);
            this.pnlFeatures.PerformLayout();
            this.pnlAOSWelcomeScreen.ResumeLayout(false);
            this.pnlAOSWelcomeScreen.PerformLayout();
            this.gbOtherSettings.ResumeLayout(false);
            this.gbOtherSettings.PerformLayout();
            this.pnlSQLScheduleHeader.ResumeLayout(false);
            this.pnlSQLScheduleHeader.PerformLayout();
            this.pnlDiffEveryHours.ResumeLayout(false);
            this.pnlDiffEveryHours.PerformLayout();
            this.pnlDiffDaily.ResumeLayout(false);
            this.pnlDiffDaily.PerformLayout();
            this.pnlDiffWeekly.ResumeLayout(false);
            this.pnlDiffWeekly.PerformLayout();
            this.gbDiffDB.ResumeLayout(false);
            this.gbDiffDB.PerformLayout();
            this.pnlTransDaily.ResumeLayout(false);
            this.pnlTransDaily.PerformLayout();
            this.pnlTransWeekly.ResumeLayout(false);
            this.pnlTransWeekly.PerformLayout();
            this.pnlTransEveryHours.ResumeLayout(false);
            this.pnlTransEveryHours.PerformLayout();
            this.gbTransDB.ResumeLayout(false);
            this.gbTransDB.PerformLayout();
            this.pnlSQLScheduleFooter.ResumeLayout(false);
            this.pnlSQLScheduleFooter.PerformLayout();
            this.pnlCompleteWeekly.ResumeLayout(false);
            this.pnlCompleteWeekly.PerformLayout();
            this.pnlCompleteOnce.ResumeLayout(false);
            this.pnlCompleteOnce.PerformLayout();
            this.pnlCompleteDaily.ResumeLayout(false);
            this.pnlCompleteDaily.PerformLayout();
            this.pnlCompleteEveryHours.ResumeLayout(false);
            this.pnlCompleteEveryHours.PerformLayout();
            this.pnlCompleteMonthly.ResumeLayout(false);
            this.pnlCompleteMonthly.PerformLayout();
            this.gbCompleteDB.ResumeLayout(false);
            this.gbCompleteDB.PerformLayout();
            this.pnlSQLSchedule.ResumeLayout(false);
            this.pnlSQLSchedule.PerformLayout();
            this.pnlSQLDBFooter.ResumeLayout(false);
            this.pnlSQLDBFooter.PerformLayout();
            this.pnlSQLDatabasesHeader.ResumeLayout(false);
            this.pnlSQLDatabasesHeader.PerformLayout();
            this.pnlSQLDatabases.ResumeLayout(false);
            this.pnlSQLDatabases.PerformLayout();
            this.pnlSQLHeader.ResumeLayout(false);
            this.pnlSQLHeader.PerformLayout();
            this.pnlSQLFooter.ResumeLayout(false);
            this.pnlSQLFooter.PerformLayout();
            this.pnlSQL.ResumeLayout(false);
            this.pnlSQL.PerformLayout();
            this.pnlSelectionSaveInner.ResumeLayout(false);
            this.pnlSelectionSaveInner.PerformLayout();
            this.pnlSelectionSave.ResumeLayout(false);
            this.pnlSelectionSave.PerformLayout();
            this.pnlSQLButton.ResumeLayout(false);
            this.pnlSQLButton.PerformLayout();
            this.pnlSQLInfoInnerContainer.ResumeLayout(false);
            this.pnlSQLInfoInnerContainer.PerformLayout();
            this.pnlSQLInfoContainer.ResumeLayout(false);
            this.pnlSQLInfoContainer.PerformLayout();
            this.pnlDashboard.ResumeLayout(false);
            this.pnlDashboard.PerformLayout();
            this.pnlOCRButton.ResumeLayout(false);
            this.pnlOCRButton.PerformLayout();
            this.pnlDashStorageContainer.ResumeLayout(false);
            this.pnlDashStorageContainer.PerformLayout();
            this.pnlDashStorageContainerCold.ResumeLayout(false);
            this.pnlDashStorageContainerCold.PerformLayout();
            this.pnlStorageContainerMain.ResumeLayout(false);
            this.pnlStorageContainerMain.PerformLayout();
            this.pnlProtectionLevel_3.ResumeLayout(false);
            this.pnlProtectionLevel_3.PerformLayout();
            this.pnlProtectionLevel_2.ResumeLayout(false);
            this.pnlProtectionLevel_2.PerformLayout();
            this.pnlProtectionLevel_1.ResumeLayout(false);
            this.pnlProtectionLevel_1.PerformLayout();
            this.pnlRunningBlue.ResumeLayout(false);
            this.pnlRunningBlue.PerformLayout();
            this.pnlWorkingStateContainer.ResumeLayout(false);
            this.pnlWorkingStateContainer.PerformLayout();
            this.pnlProtectionContainer.ResumeLayout(false);
            this.pnlProtectionContainer.PerformLayout();
            this.pnlRestoreButton.ResumeLayout(false);
            this.pnlRestoreButton.PerformLayout();
            this.pnlSettingsButton.ResumeLayout(false);
            this.pnlSettingsButton.PerformLayout();
            this.pnlDataSelectionButton.ResumeLayout(false);
            this.pnlDataSelectionButton.PerformLayout();
            this.pnlDashboardHeader.ResumeLayout(false);
            this.pnlDashboardHeader.PerformLayout();
            this.pnlOCRControls.ResumeLayout(false);
            this.pnlOCRControls.PerformLayout();
            this.pnlOCRHeader.ResumeLayout(false);
            this.pnlOCRHeader.PerformLayout();
            this.pnlOCRFooter.ResumeLayout(false);
            this.pnlOCRFooter.PerformLayout();
            this.pnlSpaceOCR.ResumeLayout(false);
            this.pnlSpaceOCR.PerformLayout();
            this.pnlSpaceColdOCR.ResumeLayout(false);
            this.pnlSpaceColdOCR.PerformLayout();
            this.pnlDStorageContainerMainOCR.ResumeLayout(false);
            this.pnlDStorageContainerMainOCR.PerformLayout();
            this.pnlOCR.ResumeLayout(false);
            this.pnlOCR.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelImportProgressBarInner.ResumeLayout(false);
            this.panelImportProgressBarInner.PerformLayout();
            this.panelImportProgressContainer.ResumeLayout(false);
            this.panelImportProgressContainer.PerformLayout();
            this.pnlImportBackup.ResumeLayout(false);
            this.pnlImportBackup.PerformLayout();
            this.pnlCreateBackupLoader.ResumeLayout(false);
            this.pnlCreateBackupLoader.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.pnlContinueBackup.ResumeLayout(false);
            this.pnlContinueBackup.PerformLayout();
            this.pnlSignupHeader.ResumeLayout(false);
            this.pnlSignupHeader.PerformLayout();
            this.pnlSignupFooter.ResumeLayout(false);
            this.pnlSignupFooter.PerformLayout();
            this.btnCreateAccount.ResumeLayout(false);
            this.btnCreateAccount.PerformLayout();
            this.pnlCreateAccount.ResumeLayout(false);
            this.pnlCreateAccount.PerformLayout();
            this.pnlWizThrottleContainer.ResumeLayout(false);
            this.pnlWizThrottleContainer.PerformLayout();
            this.pnlSecHybridContainer.ResumeLayout(false);
            this.pnlSecHybridContainer.PerformLayout();
            this.pnlBackupSettingsHeader.ResumeLayout(false);
            this.pnlBackupSettingsHeader.PerformLayout();
            this.pnlBackupSettingsFooter.ResumeLayout(false);
            this.pnlBackupSettingsFooter.PerformLayout();
            this.pnlEncryptionContainer.ResumeLayout(false);
            this.pnlEncryptionContainer.PerformLayout();
            this.pnlSecurityOptions.ResumeLayout(false);
            this.pnlSecurityOptions.PerformLayout();
            this.pnlSettingsMobile.ResumeLayout(false);
            this.pnlSettingsMobile.PerformLayout();
            this.pnlSettingsSideNav.ResumeLayout(false);
            this.pnlSettingsSideNav.PerformLayout();
            this.pnlSettingsHeader.ResumeLayout(false);
            this.pnlSettingsHeader.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            this.pnlSettingsLoader.ResumeLayout(false);
            this.pnlSettingsLoader.PerformLayout();
            this.pnlSettingsFooter.ResumeLayout(false);
            this.pnlSettingsFooter.PerformLayout();
            this.pnlThrottleEndTimeContainer.ResumeLayout(false);
            this.pnlThrottleEndTimeContainer.PerformLayout();
            this.pnlThrottleFromContainer.ResumeLayout(false);
            this.pnlThrottleFromContainer.PerformLayout();
            this.pnlThrottleTimes.ResumeLayout(false);
            this.pnlThrottleTimes.PerformLayout();
            this.pnlThrottleContainer.ResumeLayout(false);
            this.pnlThrottleContainer.PerformLayout();
            this.pnlSettingsThrottle.ResumeLayout(false);
            this.pnlSettingsThrottle.PerformLayout();
            this.pnlConnectionSettings.ResumeLayout(false);
            this.pnlConnectionSettings.PerformLayout();
            this.pnlHybridSettings.ResumeLayout(false);
            this.pnlHybridSettings.PerformLayout();
            this.pnlSettingsAdvanced.ResumeLayout(false);
            this.pnlSettingsAdvanced.PerformLayout();
            this.pnlStartTimeContainer.ResumeLayout(false);
            this.pnlStartTimeContainer.PerformLayout();
            this.pnlEndDateContainer.ResumeLayout(false);
            this.pnlEndDateContainer.PerformLayout();
            this.pnlPowerActions.ResumeLayout(false);
            this.pnlPowerActions.PerformLayout();
            this.pnlSettingsSchedule.ResumeLayout(false);
            this.pnlSettingsSchedule.PerformLayout();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.pnlDSHeader.ResumeLayout(false);
            this.pnlDSHeader.PerformLayout();
            this.pnlColdStorageContainer.ResumeLayout(false);
            this.pnlColdStorageContainer.PerformLayout();
            this.pnlDSFooter.ResumeLayout(false);
            this.pnlDSFooter.PerformLayout();
            this.pnlSpace.ResumeLayout(false);
            this.pnlSpace.PerformLayout();
            this.pnlSpaceCold.ResumeLayout(false);
            this.pnlSpaceCold.PerformLayout();
            this.pnlDStorageContainerMain.ResumeLayout(false);
            this.pnlDStorageContainerMain.PerformLayout();
            this.pnlBooks.ResumeLayout(false);
            this.pnlBooks.PerformLayout();
            this.pnlFinanclial.ResumeLayout(false);
            this.pnlFinanclial.PerformLayout();
            this.pnlBookmarks.ResumeLayout(false);
            this.pnlBookmarks.PerformLayout();
            this.pnlVideos.ResumeLayout(false);
            this.pnlVideos.PerformLayout();
            this.pnlMusic.ResumeLayout(false);
            this.pnlMusic.PerformLayout();
            this.pnlPhotos.ResumeLayout(false);
            this.pnlPhotos.PerformLayout();
            this.pnlDocuments.ResumeLayout(false);
            this.pnlDocuments.PerformLayout();
            this.pnlMail.ResumeLayout(false);
            this.pnlMail.PerformLayout();
            this.pnlDesktop.ResumeLayout(false);
            this.pnlDesktop.PerformLayout();
            this.pnlOffice.ResumeLayout(false);
            this.pnlOffice.PerformLayout();
            this.tblSS.ResumeLayout(false);
            this.tblSS.PerformLayout();
            this.plnSmartSelection.ResumeLayout(false);
            this.plnSmartSelection.PerformLayout();
            this.pnlColdStorage.ResumeLayout(false);
            this.pnlColdStorage.PerformLayout();
            this.pnlFilesFoldersXP_MAC.ResumeLayout(false);
            this.pnlFilesFoldersXP_MAC.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.pnlShellLoader.ResumeLayout(false);
            this.pnlShellLoader.PerformLayout();
            this.plnFilesFolders.ResumeLayout(false);
            this.plnFilesFolders.PerformLayout();
            this.pnlDataselection.ResumeLayout(false);
            this.pnlDataselection.PerformLayout();
            this.pnlCongratsHeader.ResumeLayout(false);
            this.pnlCongratsHeader.PerformLayout();
            this.pnlCongratsFooter.ResumeLayout(false);
            this.pnlCongratsFooter.PerformLayout();
            this.pnlCongratsContainer.ResumeLayout(false);
            this.pnlCongratsContainer.PerformLayout();
            this.pnlCongrats.ResumeLayout(false);
            this.pnlCongrats.PerformLayout();
            this.pnlSignInBtn.ResumeLayout(false);
            this.pnlSignInBtn.PerformLayout();
            this.pnlSignInControls.ResumeLayout(false);
            this.pnlSignInControls.PerformLayout();
            this.pnlSocialMedia.ResumeLayout(false);
            this.pnlSocialMedia.PerformLayout();
            this.pnlAuthentication.ResumeLayout(false);
            this.pnlAuthentication.PerformLayout();
            this.pnlSignInFooter.ResumeLayout(false);
            this.pnlSignInFooter.PerformLayout();
            this.pnlSyncHeader.ResumeLayout(false);
            this.pnlSyncHeader.PerformLayout();
            this.pnlSync.ResumeLayout(false);
            this.pnlSync.PerformLayout();
            this.pnlSignInHeader.ResumeLayout(false);
            this.pnlSignInHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
