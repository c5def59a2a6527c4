using System;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Lays out the dashboard page: header with the menu, protection level, status rows with the
        /// run-now, pending and skipped links, used space, the SQL summary and the tiles (data
        /// selection, OCR, SQL, settings, restore). DistributeDashboardButtons sets the tiles' final
        /// widths.
        /// </summary>
        private void InitializeComponentPart6()
        {
            this.pnlSpaceUsedByOthersDash.SuspendLayout();
            this.pnlDashUsedbyYou.SuspendLayout();
            this.pnlSpaceUsedByOthersDashCold.SuspendLayout();
            this.pnlDashUsedbyYouCold.SuspendLayout();
            // 
            // pnlDashboard
            // 
            this.pnlDashboard.BackColor = System.Drawing.Color.White;
            this.pnlDashboard.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlDashboard.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlDashboard.Controls.Add(this.pnlRestoreButton);
            this.pnlDashboard.Controls.Add(this.pnlSettingsButton);
            this.pnlDashboard.Controls.Add(this.pnlSQLButton);
            this.pnlDashboard.Controls.Add(this.pnlOCRButton);
            this.pnlDashboard.Controls.Add(this.pnlDataSelectionButton);
            this.pnlDashboard.Controls.Add(this.pnlSQLInfoContainer);
            this.pnlDashboard.Controls.Add(this.pnlStorageContainerMain);
            this.pnlDashboard.Controls.Add(this.lnkSpeedInfo);
            this.pnlDashboard.Controls.Add(this.lblSpeedValue);
            this.pnlDashboard.Controls.Add(this.lblSpeedTitle);
            this.pnlDashboard.Controls.Add(this.lnkSkippedFiles);
            this.pnlDashboard.Controls.Add(this.lblDashboardSkipped);
            this.pnlDashboard.Controls.Add(this.lnkPendingFiles);
            this.pnlDashboard.Controls.Add(this.lblDashboardPending);
            this.pnlDashboard.Controls.Add(this.imgMaxfileSizeWarning);
            this.pnlDashboard.Controls.Add(this.lblTotalBackecUp);
            this.pnlDashboard.Controls.Add(this.lblTotalBackedUpDesc);
            this.pnlDashboard.Controls.Add(this.lnkSwitchTurboSmart);
            this.pnlDashboard.Controls.Add(this.lnkDashBoardRunNow);
            this.pnlDashboard.Controls.Add(this.lblNextbackupRun);
            this.pnlDashboard.Controls.Add(this.lblNextBackupDesc);
            this.pnlDashboard.Controls.Add(this.lblLastBackupRun);
            this.pnlDashboard.Controls.Add(this.lblLastBackup);
            this.pnlDashboard.Controls.Add(this.lnkErrShow);
            this.pnlDashboard.Controls.Add(this.lblStatus);
            this.pnlDashboard.Controls.Add(this.lblSatusDesc);
            this.pnlDashboard.Controls.Add(this.pnlWorkingStateContainer);
            this.pnlDashboard.Controls.Add(this.pnlProtectionContainer);
            this.pnlDashboard.Controls.Add(this.btnDashBoardPaseResume);
            this.pnlDashboard.Controls.Add(this.lblProtectionLevelDesc);
            this.pnlDashboard.Controls.Add(this.pnlDashboardHeader);
            this.pnlDashboard.Location = new System.Drawing.Point(0, 0);
            this.pnlDashboard.Name = "pnlDashboard";
            this.pnlDashboard.Size = new System.Drawing.Size(850, 650);
            this.pnlDashboard.TabIndex = 200;
            this.pnlDashboard.Visible = false;
            // 
            // pnlDashboardHeader
            // 
            this.pnlDashboardHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlDashboardHeader.Controls.Add(this.btnMenu);
            this.pnlDashboardHeader.Controls.Add(this.lblCoBrandPower);
            this.pnlDashboardHeader.Controls.Add(this.lblDashboardTitle);
            this.pnlDashboardHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlDashboardHeader.Name = "pnlDashboardHeader";
            this.pnlDashboardHeader.Size = new System.Drawing.Size(850, 86);
            this.pnlDashboardHeader.TabIndex = 201;
            // 
            // lblDashboardTitle
            // 
            this.lblDashboardTitle.AutoSize = true;
            this.lblDashboardTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblDashboardTitle.ForeColor = System.Drawing.Color.White;
            this.lblDashboardTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDashboardTitle.Location = new System.Drawing.Point(23, 29);
            this.lblDashboardTitle.Name = "lblDashboardTitle";
            this.lblDashboardTitle.TabIndex = 202;
            this.lblDashboardTitle.Text = "Dashboard";
            // 
            // lblCoBrandPower
            // 
            this.lblCoBrandPower.AutoSize = true;
            this.lblCoBrandPower.Font = new System.Drawing.Font("Arial", 8F);
            this.lblCoBrandPower.ForeColor = System.Drawing.Color.White;
            this.lblCoBrandPower.Location = new System.Drawing.Point(560, 62);
            this.lblCoBrandPower.Name = "lblCoBrandPower";
            this.lblCoBrandPower.TabIndex = 203;
            this.lblCoBrandPower.Text = "";
            this.lblCoBrandPower.Visible = false;
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnMenu.Location = new System.Drawing.Point(796, 27);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(32, 32);
            this.btnMenu.TabIndex = 204;
            this.btnMenu.TabStop = false;
            this.btnMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMenu_Click);
            this.btnMenu.MouseEnter += new System.EventHandler(this.btnMenu_MouseEnter);
            this.btnMenu.MouseHover += new System.EventHandler(this.btnMenu_MouseHover);
            this.btnMenu.MouseLeave += new System.EventHandler(this.btnMenu_MouseLeave);
            // 
            // lblProtectionLevelDesc
            // 
            this.lblProtectionLevelDesc.AutoSize = true;
            this.lblProtectionLevelDesc.Font = new System.Drawing.Font("Arial", 11F);
            this.lblProtectionLevelDesc.Location = new System.Drawing.Point(30, 100);
            this.lblProtectionLevelDesc.Name = "lblProtectionLevelDesc";
            this.lblProtectionLevelDesc.TabIndex = 205;
            this.lblProtectionLevelDesc.Text = "Protection level";
            // 
            // btnDashBoardPaseResume
            // 
            this.btnDashBoardPaseResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(176)))), ((int)(((byte)(108)))));
            this.btnDashBoardPaseResume.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDashBoardPaseResume.FlatAppearance.BorderSize = 0;
            this.btnDashBoardPaseResume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDashBoardPaseResume.Font = new System.Drawing.Font("Arial", 12F);
            this.btnDashBoardPaseResume.ForeColor = System.Drawing.Color.White;
            this.btnDashBoardPaseResume.Location = new System.Drawing.Point(680, 96);
            this.btnDashBoardPaseResume.Name = "btnDashBoardPaseResume";
            this.btnDashBoardPaseResume.Size = new System.Drawing.Size(140, 36);
            this.btnDashBoardPaseResume.TabIndex = 206;
            this.btnDashBoardPaseResume.Text = "Pause";
            this.btnDashBoardPaseResume.UseVisualStyleBackColor = false;
            this.btnDashBoardPaseResume.Click += new System.EventHandler(this.btnDashBoardPaseResume_Click);
            // 
            // pnlProtectionContainer
            // 
            this.pnlProtectionContainer.Controls.Add(this.pnlProtectionLevel_3);
            this.pnlProtectionContainer.Controls.Add(this.pnlProtectionLevel_2);
            this.pnlProtectionContainer.Controls.Add(this.pnlProtectionLevel_1);
            this.pnlProtectionContainer.Location = new System.Drawing.Point(30, 128);
            this.pnlProtectionContainer.Name = "pnlProtectionContainer";
            this.pnlProtectionContainer.Size = new System.Drawing.Size(640, 40);
            this.pnlProtectionContainer.TabIndex = 207;
            // 
            // pnlProtectionLevel_1
            // 
            this.pnlProtectionLevel_1.Controls.Add(this.lblProtectionlevelNot);
            this.pnlProtectionLevel_1.Location = new System.Drawing.Point(0, 0);
            this.pnlProtectionLevel_1.Name = "pnlProtectionLevel_1";
            this.pnlProtectionLevel_1.Size = new System.Drawing.Size(210, 40);
            this.pnlProtectionLevel_1.TabIndex = 208;
            // 
            // lblProtectionlevelNot
            // 
            this.lblProtectionlevelNot.AutoSize = true;
            this.lblProtectionlevelNot.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblProtectionlevelNot.ForeColor = System.Drawing.Color.White;
            this.lblProtectionlevelNot.Location = new System.Drawing.Point(8, 11);
            this.lblProtectionlevelNot.Name = "lblProtectionlevelNot";
            this.lblProtectionlevelNot.TabIndex = 209;
            this.lblProtectionlevelNot.Text = "Not protected";
            // 
            // pnlProtectionLevel_2
            // 
            this.pnlProtectionLevel_2.Controls.Add(this.lblProtectionSemi);
            this.pnlProtectionLevel_2.Location = new System.Drawing.Point(215, 0);
            this.pnlProtectionLevel_2.Name = "pnlProtectionLevel_2";
            this.pnlProtectionLevel_2.Size = new System.Drawing.Size(210, 40);
            this.pnlProtectionLevel_2.TabIndex = 210;
            // 
            // lblProtectionSemi
            // 
            this.lblProtectionSemi.AutoSize = true;
            this.lblProtectionSemi.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblProtectionSemi.ForeColor = System.Drawing.Color.White;
            this.lblProtectionSemi.Location = new System.Drawing.Point(8, 11);
            this.lblProtectionSemi.Name = "lblProtectionSemi";
            this.lblProtectionSemi.TabIndex = 211;
            this.lblProtectionSemi.Text = "Semi protected";
            // 
            // pnlProtectionLevel_3
            // 
            this.pnlProtectionLevel_3.Controls.Add(this.lblProtectionLvlProtected);
            this.pnlProtectionLevel_3.Location = new System.Drawing.Point(430, 0);
            this.pnlProtectionLevel_3.Name = "pnlProtectionLevel_3";
            this.pnlProtectionLevel_3.Size = new System.Drawing.Size(210, 40);
            this.pnlProtectionLevel_3.TabIndex = 212;
            // 
            // lblProtectionLvlProtected
            // 
            this.lblProtectionLvlProtected.AutoSize = true;
            this.lblProtectionLvlProtected.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblProtectionLvlProtected.ForeColor = System.Drawing.Color.White;
            this.lblProtectionLvlProtected.Location = new System.Drawing.Point(8, 11);
            this.lblProtectionLvlProtected.Name = "lblProtectionLvlProtected";
            this.lblProtectionLvlProtected.TabIndex = 213;
            this.lblProtectionLvlProtected.Text = "Protected";
            // 
            // pnlWorkingStateContainer
            // 
            this.pnlWorkingStateContainer.Controls.Add(this.pnlRunningBlue);
            this.pnlWorkingStateContainer.Location = new System.Drawing.Point(30, 128);
            this.pnlWorkingStateContainer.Name = "pnlWorkingStateContainer";
            this.pnlWorkingStateContainer.Size = new System.Drawing.Size(640, 40);
            this.pnlWorkingStateContainer.TabIndex = 214;
            this.pnlWorkingStateContainer.Visible = false;
            // 
            // pnlRunningBlue
            // 
            this.pnlRunningBlue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.pnlRunningBlue.Controls.Add(this.lblRunningBlue);
            this.pnlRunningBlue.Controls.Add(this.ImgRunningLoader);
            this.pnlRunningBlue.Location = new System.Drawing.Point(0, 0);
            this.pnlRunningBlue.Name = "pnlRunningBlue";
            this.pnlRunningBlue.Size = new System.Drawing.Size(640, 40);
            this.pnlRunningBlue.TabIndex = 215;
            // 
            // ImgRunningLoader
            // 
            this.ImgRunningLoader.BackColor = System.Drawing.Color.Transparent;
            this.ImgRunningLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgRunningLoader.Location = new System.Drawing.Point(8, 8);
            this.ImgRunningLoader.Name = "ImgRunningLoader";
            this.ImgRunningLoader.Size = new System.Drawing.Size(24, 24);
            this.ImgRunningLoader.TabIndex = 216;
            this.ImgRunningLoader.TabStop = false;
            // 
            // lblRunningBlue
            // 
            this.lblRunningBlue.AutoSize = true;
            this.lblRunningBlue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblRunningBlue.ForeColor = System.Drawing.Color.White;
            this.lblRunningBlue.Location = new System.Drawing.Point(40, 11);
            this.lblRunningBlue.Name = "lblRunningBlue";
            this.lblRunningBlue.TabIndex = 217;
            this.lblRunningBlue.Text = "Backup is running";
            // 
            // lblSatusDesc
            // 
            this.lblSatusDesc.AutoSize = true;
            this.lblSatusDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSatusDesc.Location = new System.Drawing.Point(30, 185);
            this.lblSatusDesc.Name = "lblSatusDesc";
            this.lblSatusDesc.TabIndex = 218;
            this.lblSatusDesc.Text = "Status:";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblStatus.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblStatus.Location = new System.Drawing.Point(90, 185);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.TabIndex = 219;
            this.lblStatus.Text = "";
            this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
            this.lblStatus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkIgnore_LinkClicked);
            // 
            // lnkErrShow
            // 
            this.lnkErrShow.AutoSize = true;
            this.lnkErrShow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkErrShow.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkErrShow.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkErrShow.Location = new System.Drawing.Point(560, 185);
            this.lnkErrShow.Name = "lnkErrShow";
            this.lnkErrShow.TabIndex = 220;
            this.lnkErrShow.Text = "Show error";
            this.lnkErrShow.Visible = false;
            this.lnkErrShow.Click += new System.EventHandler(this.ShowError);
            // 
            // lblLastBackup
            // 
            this.lblLastBackup.AutoSize = true;
            this.lblLastBackup.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLastBackup.Location = new System.Drawing.Point(30, 212);
            this.lblLastBackup.Name = "lblLastBackup";
            this.lblLastBackup.TabIndex = 221;
            this.lblLastBackup.Text = "Last run:";
            // 
            // lblLastBackupRun
            // 
            this.lblLastBackupRun.AutoSize = true;
            this.lblLastBackupRun.Font = new System.Drawing.Font("Arial", 10F);
            this.lblLastBackupRun.Location = new System.Drawing.Point(130, 212);
            this.lblLastBackupRun.Name = "lblLastBackupRun";
            this.lblLastBackupRun.TabIndex = 222;
            this.lblLastBackupRun.Text = "";
            // 
            // lblNextBackupDesc
            // 
            this.lblNextBackupDesc.AutoSize = true;
            this.lblNextBackupDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNextBackupDesc.Location = new System.Drawing.Point(30, 239);
            this.lblNextBackupDesc.Name = "lblNextBackupDesc";
            this.lblNextBackupDesc.TabIndex = 223;
            this.lblNextBackupDesc.Text = "Next run:";
            // 
            // lblNextbackupRun
            // 
            this.lblNextbackupRun.AutoSize = true;
            this.lblNextbackupRun.Font = new System.Drawing.Font("Arial", 10F);
            this.lblNextbackupRun.Location = new System.Drawing.Point(130, 239);
            this.lblNextbackupRun.Name = "lblNextbackupRun";
            this.lblNextbackupRun.TabIndex = 224;
            this.lblNextbackupRun.Text = "";
            // 
            // lnkDashBoardRunNow
            // 
            this.lnkDashBoardRunNow.AutoSize = true;
            this.lnkDashBoardRunNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkDashBoardRunNow.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkDashBoardRunNow.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkDashBoardRunNow.Location = new System.Drawing.Point(330, 239);
            this.lnkDashBoardRunNow.Name = "lnkDashBoardRunNow";
            this.lnkDashBoardRunNow.TabIndex = 225;
            this.lnkDashBoardRunNow.Text = "Run now";
            this.lnkDashBoardRunNow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDashBoardRunNow_LinkClicked);
            // 
            // lnkSwitchTurboSmart
            // 
            this.lnkSwitchTurboSmart.AutoSize = true;
            this.lnkSwitchTurboSmart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkSwitchTurboSmart.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkSwitchTurboSmart.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSwitchTurboSmart.Location = new System.Drawing.Point(560, 239);
            this.lnkSwitchTurboSmart.Name = "lnkSwitchTurboSmart";
            this.lnkSwitchTurboSmart.TabIndex = 226;
            this.lnkSwitchTurboSmart.Text = "Switch to Turbo";
            this.lnkSwitchTurboSmart.Visible = false;
            this.lnkSwitchTurboSmart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSwitchTurboSmart_LinkClicked);
            // 
            // lblTotalBackedUpDesc
            // 
            this.lblTotalBackedUpDesc.AutoSize = true;
            this.lblTotalBackedUpDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTotalBackedUpDesc.Location = new System.Drawing.Point(30, 266);
            this.lblTotalBackedUpDesc.Name = "lblTotalBackedUpDesc";
            this.lblTotalBackedUpDesc.TabIndex = 227;
            this.lblTotalBackedUpDesc.Text = "Total files:";
            // 
            // lblTotalBackecUp
            // 
            this.lblTotalBackecUp.AutoSize = true;
            this.lblTotalBackecUp.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTotalBackecUp.Location = new System.Drawing.Point(130, 266);
            this.lblTotalBackecUp.Name = "lblTotalBackecUp";
            this.lblTotalBackecUp.TabIndex = 228;
            this.lblTotalBackecUp.Text = "";
            // 
            // imgMaxfileSizeWarning
            // 
            this.imgMaxfileSizeWarning.BackColor = System.Drawing.Color.Transparent;
            this.imgMaxfileSizeWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgMaxfileSizeWarning.Location = new System.Drawing.Point(250, 266);
            this.imgMaxfileSizeWarning.Name = "imgMaxfileSizeWarning";
            this.imgMaxfileSizeWarning.Size = new System.Drawing.Size(16, 16);
            this.imgMaxfileSizeWarning.TabIndex = 229;
            this.imgMaxfileSizeWarning.TabStop = false;
            this.imgMaxfileSizeWarning.Visible = false;
            // 
            // lblDashboardPending
            // 
            this.lblDashboardPending.AutoSize = true;
            this.lblDashboardPending.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDashboardPending.Location = new System.Drawing.Point(30, 293);
            this.lblDashboardPending.Name = "lblDashboardPending";
            this.lblDashboardPending.TabIndex = 230;
            this.lblDashboardPending.Text = "Pending:";
            // 
            // lnkPendingFiles
            // 
            this.lnkPendingFiles.AutoSize = true;
            this.lnkPendingFiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkPendingFiles.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkPendingFiles.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkPendingFiles.Location = new System.Drawing.Point(130, 293);
            this.lnkPendingFiles.Name = "lnkPendingFiles";
            this.lnkPendingFiles.TabIndex = 231;
            this.lnkPendingFiles.Text = "";
            this.lnkPendingFiles.Click += new System.EventHandler(this.lblPendingFilesCount_Click);
            // 
            // lblDashboardSkipped
            // 
            this.lblDashboardSkipped.AutoSize = true;
            this.lblDashboardSkipped.Font = new System.Drawing.Font("Arial", 10F);
            this.lblDashboardSkipped.Location = new System.Drawing.Point(620, 185);
            this.lblDashboardSkipped.Name = "lblDashboardSkipped";
            this.lblDashboardSkipped.TabIndex = 232;
            this.lblDashboardSkipped.Text = "Skipped:";
            // 
            // lnkSkippedFiles
            // 
            this.lnkSkippedFiles.AutoSize = true;
            this.lnkSkippedFiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkSkippedFiles.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkSkippedFiles.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSkippedFiles.Location = new System.Drawing.Point(685, 185);
            this.lnkSkippedFiles.Name = "lnkSkippedFiles";
            this.lnkSkippedFiles.TabIndex = 233;
            this.lnkSkippedFiles.Text = "";
            this.lnkSkippedFiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSkippedFiles_LinkClicked);
            // 
            // lblSpeedTitle
            // 
            this.lblSpeedTitle.AutoSize = true;
            this.lblSpeedTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSpeedTitle.Location = new System.Drawing.Point(30, 347);
            this.lblSpeedTitle.Name = "lblSpeedTitle";
            this.lblSpeedTitle.TabIndex = 234;
            this.lblSpeedTitle.Text = "Speed:";
            // 
            // lblSpeedValue
            // 
            this.lblSpeedValue.AutoSize = true;
            this.lblSpeedValue.Font = new System.Drawing.Font("Arial", 10F);
            this.lblSpeedValue.Location = new System.Drawing.Point(130, 347);
            this.lblSpeedValue.Name = "lblSpeedValue";
            this.lblSpeedValue.TabIndex = 235;
            this.lblSpeedValue.Text = "";
            // 
            // lnkSpeedInfo
            // 
            this.lnkSpeedInfo.AutoSize = true;
            this.lnkSpeedInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lnkSpeedInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.lnkSpeedInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSpeedInfo.Location = new System.Drawing.Point(230, 347);
            this.lnkSpeedInfo.Name = "lnkSpeedInfo";
            this.lnkSpeedInfo.TabIndex = 236;
            this.lnkSpeedInfo.Text = "?";
            this.lnkSpeedInfo.Visible = false;
            // 
            // pnlStorageContainerMain
            // 
            this.pnlStorageContainerMain.Controls.Add(this.btnDashBuySpace);
            this.pnlStorageContainerMain.Controls.Add(this.lblDashUsedSizeCold);
            this.pnlStorageContainerMain.Controls.Add(this.pnlDashStorageContainerCold);
            this.pnlStorageContainerMain.Controls.Add(this.imgStorageCold);
            this.pnlStorageContainerMain.Controls.Add(this.lblDashUsedSize);
            this.pnlStorageContainerMain.Controls.Add(this.pnlDashStorageContainer);
            this.pnlStorageContainerMain.Controls.Add(this.imgStorage);
            this.pnlStorageContainerMain.Location = new System.Drawing.Point(20, 380);
            this.pnlStorageContainerMain.Name = "pnlStorageContainerMain";
            this.pnlStorageContainerMain.Size = new System.Drawing.Size(810, 70);
            this.pnlStorageContainerMain.TabIndex = 237;
            // 
            // imgStorage
            // 
            this.imgStorage.BackColor = System.Drawing.Color.Transparent;
            this.imgStorage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgStorage.Location = new System.Drawing.Point(0, 0);
            this.imgStorage.Name = "imgStorage";
            this.imgStorage.Size = new System.Drawing.Size(28, 25);
            this.imgStorage.TabIndex = 238;
            this.imgStorage.TabStop = false;
            // 
            // pnlDashStorageContainer
            // 
            this.pnlDashStorageContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.pnlDashStorageContainer.Controls.Add(this.pnlDashUsedbyYou);
            this.pnlDashStorageContainer.Controls.Add(this.pnlSpaceUsedByOthersDash);
            this.pnlDashStorageContainer.Location = new System.Drawing.Point(38, 0);
            this.pnlDashStorageContainer.Name = "pnlDashStorageContainer";
            this.pnlDashStorageContainer.Size = new System.Drawing.Size(208, 27);
            this.pnlDashStorageContainer.TabIndex = 239;
            // 
            // pnlSpaceUsedByOthersDash
            // 
            this.pnlSpaceUsedByOthersDash.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(43)))));
            this.pnlSpaceUsedByOthersDash.Location = new System.Drawing.Point(0, 0);
            this.pnlSpaceUsedByOthersDash.Name = "pnlSpaceUsedByOthersDash";
            this.pnlSpaceUsedByOthersDash.Size = new System.Drawing.Size(0, 27);
            this.pnlSpaceUsedByOthersDash.TabIndex = 240;
            // 
            // pnlDashUsedbyYou
            // 
            this.pnlDashUsedbyYou.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlDashUsedbyYou.Location = new System.Drawing.Point(0, 0);
            this.pnlDashUsedbyYou.Name = "pnlDashUsedbyYou";
            this.pnlDashUsedbyYou.Size = new System.Drawing.Size(0, 27);
            this.pnlDashUsedbyYou.TabIndex = 241;
            // 
            // lblDashUsedSize
            // 
            this.lblDashUsedSize.AutoSize = true;
            this.lblDashUsedSize.Font = new System.Drawing.Font("Arial", 8F);
            this.lblDashUsedSize.Location = new System.Drawing.Point(38, 31);
            this.lblDashUsedSize.Name = "lblDashUsedSize";
            this.lblDashUsedSize.TabIndex = 242;
            this.lblDashUsedSize.Text = "";
            // 
            // imgStorageCold
            // 
            this.imgStorageCold.BackColor = System.Drawing.Color.Transparent;
            this.imgStorageCold.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgStorageCold.Location = new System.Drawing.Point(269, 0);
            this.imgStorageCold.Name = "imgStorageCold";
            this.imgStorageCold.Size = new System.Drawing.Size(28, 25);
            this.imgStorageCold.TabIndex = 243;
            this.imgStorageCold.TabStop = false;
            // 
            // pnlDashStorageContainerCold
            // 
            this.pnlDashStorageContainerCold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.pnlDashStorageContainerCold.Controls.Add(this.pnlDashUsedbyYouCold);
            this.pnlDashStorageContainerCold.Controls.Add(this.pnlSpaceUsedByOthersDashCold);
            this.pnlDashStorageContainerCold.Location = new System.Drawing.Point(307, 0);
            this.pnlDashStorageContainerCold.Name = "pnlDashStorageContainerCold";
            this.pnlDashStorageContainerCold.Size = new System.Drawing.Size(208, 27);
            this.pnlDashStorageContainerCold.TabIndex = 244;
            // 
            // pnlSpaceUsedByOthersDashCold
            // 
            this.pnlSpaceUsedByOthersDashCold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(43)))));
            this.pnlSpaceUsedByOthersDashCold.Location = new System.Drawing.Point(0, 0);
            this.pnlSpaceUsedByOthersDashCold.Name = "pnlSpaceUsedByOthersDashCold";
            this.pnlSpaceUsedByOthersDashCold.Size = new System.Drawing.Size(0, 27);
            this.pnlSpaceUsedByOthersDashCold.TabIndex = 245;
            // 
            // pnlDashUsedbyYouCold
            // 
            this.pnlDashUsedbyYouCold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlDashUsedbyYouCold.Location = new System.Drawing.Point(0, 0);
            this.pnlDashUsedbyYouCold.Name = "pnlDashUsedbyYouCold";
            this.pnlDashUsedbyYouCold.Size = new System.Drawing.Size(0, 27);
            this.pnlDashUsedbyYouCold.TabIndex = 246;
            // 
            // lblDashUsedSizeCold
            // 
            this.lblDashUsedSizeCold.AutoSize = true;
            this.lblDashUsedSizeCold.Font = new System.Drawing.Font("Arial", 8F);
            this.lblDashUsedSizeCold.Location = new System.Drawing.Point(307, 31);
            this.lblDashUsedSizeCold.Name = "lblDashUsedSizeCold";
            this.lblDashUsedSizeCold.TabIndex = 247;
            this.lblDashUsedSizeCold.Text = "";
            // 
            // btnDashBuySpace
            // 
            this.btnDashBuySpace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDashBuySpace.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(58)))), ((int)(((byte)(60)))));
            this.btnDashBuySpace.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDashBuySpace.FlatAppearance.BorderSize = 0;
            this.btnDashBuySpace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDashBuySpace.Font = new System.Drawing.Font("Arial", 12F);
            this.btnDashBuySpace.ForeColor = System.Drawing.Color.White;
            this.btnDashBuySpace.Tag = 200;
            this.btnDashBuySpace.Location = new System.Drawing.Point(610, 0);
            this.btnDashBuySpace.Name = "btnDashBuySpace";
            this.btnDashBuySpace.Size = new System.Drawing.Size(200, 33);
            this.btnDashBuySpace.TabIndex = 248;
            this.btnDashBuySpace.Text = "Buy More Space";
            this.btnDashBuySpace.UseVisualStyleBackColor = false;
            this.btnDashBuySpace.Click += new System.EventHandler(this.btnDashBuySpace_Click);
            // 
            // pnlSQLInfoContainer
            // 
            this.pnlSQLInfoContainer.Controls.Add(this.pnlSQLInfoInnerContainer);
            this.pnlSQLInfoContainer.Controls.Add(this.lblSQLBackupTitle);
            this.pnlSQLInfoContainer.Controls.Add(this.SQLIconPic);
            this.pnlSQLInfoContainer.Location = new System.Drawing.Point(30, 462);
            this.pnlSQLInfoContainer.Name = "pnlSQLInfoContainer";
            this.pnlSQLInfoContainer.Size = new System.Drawing.Size(790, 54);
            this.pnlSQLInfoContainer.TabIndex = 249;
            this.pnlSQLInfoContainer.Visible = false;
            // 
            // SQLIconPic
            // 
            this.SQLIconPic.BackColor = System.Drawing.Color.Transparent;
            this.SQLIconPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SQLIconPic.Location = new System.Drawing.Point(0, 4);
            this.SQLIconPic.Name = "SQLIconPic";
            this.SQLIconPic.Size = new System.Drawing.Size(36, 36);
            this.SQLIconPic.TabIndex = 250;
            this.SQLIconPic.TabStop = false;
            // 
            // lblSQLBackupTitle
            // 
            this.lblSQLBackupTitle.AutoSize = true;
            this.lblSQLBackupTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblSQLBackupTitle.Location = new System.Drawing.Point(46, 0);
            this.lblSQLBackupTitle.Name = "lblSQLBackupTitle";
            this.lblSQLBackupTitle.TabIndex = 251;
            this.lblSQLBackupTitle.Text = "SQL Backup";
            // 
            // pnlSQLInfoInnerContainer
            // 
            this.pnlSQLInfoInnerContainer.Controls.Add(this.lblTotalSQLBackedUp);
            this.pnlSQLInfoInnerContainer.Controls.Add(this.lblTotalSQLBackedUpDesc);
            this.pnlSQLInfoInnerContainer.Controls.Add(this.lblLastSQLBackup);
            this.pnlSQLInfoInnerContainer.Controls.Add(this.lblLastSQLBackupDesc);
            this.pnlSQLInfoInnerContainer.Location = new System.Drawing.Point(46, 20);
            this.pnlSQLInfoInnerContainer.Name = "pnlSQLInfoInnerContainer";
            this.pnlSQLInfoInnerContainer.Size = new System.Drawing.Size(740, 30);
            this.pnlSQLInfoInnerContainer.TabIndex = 252;
            // 
            // lblLastSQLBackupDesc
            // 
            this.lblLastSQLBackupDesc.AutoSize = true;
            this.lblLastSQLBackupDesc.Font = new System.Drawing.Font("Arial", 9F);
            this.lblLastSQLBackupDesc.Location = new System.Drawing.Point(0, 6);
            this.lblLastSQLBackupDesc.Name = "lblLastSQLBackupDesc";
            this.lblLastSQLBackupDesc.TabIndex = 253;
            this.lblLastSQLBackupDesc.Text = "Last SQL backup:";
            // 
            // lblLastSQLBackup
            // 
            this.lblLastSQLBackup.AutoSize = true;
            this.lblLastSQLBackup.Font = new System.Drawing.Font("Arial", 9F);
            this.lblLastSQLBackup.Location = new System.Drawing.Point(120, 6);
            this.lblLastSQLBackup.Name = "lblLastSQLBackup";
            this.lblLastSQLBackup.TabIndex = 254;
            this.lblLastSQLBackup.Text = "";
            // 
            // lblTotalSQLBackedUpDesc
            // 
            this.lblTotalSQLBackedUpDesc.AutoSize = true;
            this.lblTotalSQLBackedUpDesc.Font = new System.Drawing.Font("Arial", 9F);
            this.lblTotalSQLBackedUpDesc.Location = new System.Drawing.Point(370, 6);
            this.lblTotalSQLBackedUpDesc.Name = "lblTotalSQLBackedUpDesc";
            this.lblTotalSQLBackedUpDesc.TabIndex = 255;
            this.lblTotalSQLBackedUpDesc.Text = "Databases backed up:";
            // 
            // lblTotalSQLBackedUp
            // 
            this.lblTotalSQLBackedUp.AutoSize = true;
            this.lblTotalSQLBackedUp.Font = new System.Drawing.Font("Arial", 9F);
            this.lblTotalSQLBackedUp.Location = new System.Drawing.Point(520, 6);
            this.lblTotalSQLBackedUp.Name = "lblTotalSQLBackedUp";
            this.lblTotalSQLBackedUp.TabIndex = 256;
            this.lblTotalSQLBackedUp.Text = "";
            // 
            // pnlDataSelectionButton
            // 
            this.pnlDataSelectionButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pnlDataSelectionButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDataSelectionButton.Controls.Add(this.lblDSTextButton);
            this.pnlDataSelectionButton.Controls.Add(this.lblDSButton);
            this.pnlDataSelectionButton.Controls.Add(this.ImgDataSelectionIcon);
            this.pnlDataSelectionButton.Location = new System.Drawing.Point(2, 520);
            this.pnlDataSelectionButton.Name = "pnlDataSelectionButton";
            this.pnlDataSelectionButton.Size = new System.Drawing.Size(210, 128);
            this.pnlDataSelectionButton.TabIndex = 257;
            this.pnlDataSelectionButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlDataSelectionButton_MouseClick);
            this.pnlDataSelectionButton.MouseEnter += new System.EventHandler(this.pnlDataSelectionButton_MouseEnter);
            this.pnlDataSelectionButton.MouseLeave += new System.EventHandler(this.pnlDataSelectionButton_MouseLeave);
            // 
            // ImgDataSelectionIcon
            // 
            this.ImgDataSelectionIcon.BackColor = System.Drawing.Color.Transparent;
            this.ImgDataSelectionIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgDataSelectionIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgDataSelectionIcon.Location = new System.Drawing.Point(8, 12);
            this.ImgDataSelectionIcon.Name = "ImgDataSelectionIcon";
            this.ImgDataSelectionIcon.Size = new System.Drawing.Size(48, 48);
            this.ImgDataSelectionIcon.TabIndex = 258;
            this.ImgDataSelectionIcon.TabStop = false;
            this.ImgDataSelectionIcon.Click += new System.EventHandler(this.pnlDataSelectionButton_MouseClick);
            this.ImgDataSelectionIcon.MouseEnter += new System.EventHandler(this.pnlDataSelectionButton_MouseEnter);
            this.ImgDataSelectionIcon.MouseLeave += new System.EventHandler(this.pnlDataSelectionButton_MouseLeave);
            // 
            // lblDSButton
            // 
            this.lblDSButton.AutoSize = true;
            this.lblDSButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblDSButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDSButton.Location = new System.Drawing.Point(64, 20);
            this.lblDSButton.Name = "lblDSButton";
            this.lblDSButton.TabIndex = 259;
            this.lblDSButton.Text = "Data Selection";
            this.lblDSButton.Click += new System.EventHandler(this.pnlDataSelectionButton_MouseClick);
            this.lblDSButton.MouseEnter += new System.EventHandler(this.lblDSButton_MouseEnter);
            this.lblDSButton.MouseLeave += new System.EventHandler(this.lblDSButton_MouseLeave);
            // 
            // lblDSTextButton
            // 
            this.lblDSTextButton.Font = new System.Drawing.Font("Arial", 9F);
            this.lblDSTextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblDSTextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblDSTextButton.Location = new System.Drawing.Point(8, 70);
            this.lblDSTextButton.Name = "lblDSTextButton";
            this.lblDSTextButton.Size = new System.Drawing.Size(194, 50);
            this.lblDSTextButton.TabIndex = 260;
            this.lblDSTextButton.Text = "Choose what to back up";
            this.lblDSTextButton.Click += new System.EventHandler(this.pnlDataSelectionButton_MouseClick);
            this.lblDSTextButton.MouseEnter += new System.EventHandler(this.lblDSTextButton_MouseEnter);
            this.lblDSTextButton.MouseLeave += new System.EventHandler(this.lblDSTextButton_MouseLeave);
            // 
            // pnlOCRButton
            // 
            this.pnlOCRButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pnlOCRButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlOCRButton.Controls.Add(this.lblOCRTextButton);
            this.pnlOCRButton.Controls.Add(this.lblOCRButton);
            this.pnlOCRButton.Controls.Add(this.ImgOCRIcon);
            this.pnlOCRButton.Location = new System.Drawing.Point(214, 520);
            this.pnlOCRButton.Name = "pnlOCRButton";
            this.pnlOCRButton.Size = new System.Drawing.Size(210, 128);
            this.pnlOCRButton.TabIndex = 261;
            this.pnlOCRButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlOCRButton_MouseClick);
            this.pnlOCRButton.MouseEnter += new System.EventHandler(this.pnlOCRButton_MouseEnter);
            this.pnlOCRButton.MouseLeave += new System.EventHandler(this.pnlOCRButton_MouseLeave);
            // 
            // ImgOCRIcon
            // 
            this.ImgOCRIcon.BackColor = System.Drawing.Color.Transparent;
            this.ImgOCRIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgOCRIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgOCRIcon.Location = new System.Drawing.Point(8, 12);
            this.ImgOCRIcon.Name = "ImgOCRIcon";
            this.ImgOCRIcon.Size = new System.Drawing.Size(48, 48);
            this.ImgOCRIcon.TabIndex = 262;
            this.ImgOCRIcon.TabStop = false;
            this.ImgOCRIcon.Click += new System.EventHandler(this.ImgOCRIcon_Click);
            this.ImgOCRIcon.MouseEnter += new System.EventHandler(this.ImgOCRIcon_MouseEnter);
            this.ImgOCRIcon.MouseLeave += new System.EventHandler(this.ImgOCRIcon_MouseLeave);
            // 
            // lblOCRButton
            // 
            this.lblOCRButton.AutoSize = true;
            this.lblOCRButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblOCRButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOCRButton.Location = new System.Drawing.Point(64, 20);
            this.lblOCRButton.Name = "lblOCRButton";
            this.lblOCRButton.TabIndex = 263;
            this.lblOCRButton.Text = "OCR";
            this.lblOCRButton.Click += new System.EventHandler(this.lblOCRButton_Click);
            this.lblOCRButton.MouseEnter += new System.EventHandler(this.lblOCRButton_MouseEnter);
            this.lblOCRButton.MouseLeave += new System.EventHandler(this.lblOCRButton_MouseLeave);
            // 
            // lblOCRTextButton
            // 
            this.lblOCRTextButton.Font = new System.Drawing.Font("Arial", 9F);
            this.lblOCRTextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblOCRTextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOCRTextButton.Location = new System.Drawing.Point(8, 70);
            this.lblOCRTextButton.Name = "lblOCRTextButton";
            this.lblOCRTextButton.Size = new System.Drawing.Size(194, 50);
            this.lblOCRTextButton.TabIndex = 264;
            this.lblOCRTextButton.Text = "Make scanned files searchable";
            this.lblOCRTextButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblOCRTextButton_MouseClick);
            this.lblOCRTextButton.MouseEnter += new System.EventHandler(this.lblOCRTextButton_MouseEnter);
            this.lblOCRTextButton.MouseLeave += new System.EventHandler(this.lblOCRTextButton_MouseLeave);
            // 
            // pnlSQLButton
            // 
            this.pnlSQLButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pnlSQLButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlSQLButton.Controls.Add(this.lblSQLTextButton);
            this.pnlSQLButton.Controls.Add(this.lblSQLButton);
            this.pnlSQLButton.Controls.Add(this.ImgSQLIcon);
            this.pnlSQLButton.Location = new System.Drawing.Point(426, 520);
            this.pnlSQLButton.Name = "pnlSQLButton";
            this.pnlSQLButton.Size = new System.Drawing.Size(210, 128);
            this.pnlSQLButton.TabIndex = 265;
            this.pnlSQLButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSQL_MouseClick);
            this.pnlSQLButton.MouseEnter += new System.EventHandler(this.pnlSQL_MouseEnter);
            this.pnlSQLButton.MouseLeave += new System.EventHandler(this.pnlSQLMouseLeave);
            // 
            // ImgSQLIcon
            // 
            this.ImgSQLIcon.BackColor = System.Drawing.Color.Transparent;
            this.ImgSQLIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgSQLIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgSQLIcon.Location = new System.Drawing.Point(8, 12);
            this.ImgSQLIcon.Name = "ImgSQLIcon";
            this.ImgSQLIcon.Size = new System.Drawing.Size(48, 48);
            this.ImgSQLIcon.TabIndex = 266;
            this.ImgSQLIcon.TabStop = false;
            this.ImgSQLIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSQL_MouseClick);
            this.ImgSQLIcon.MouseEnter += new System.EventHandler(this.pnlSQL_MouseEnter);
            this.ImgSQLIcon.MouseLeave += new System.EventHandler(this.pnlSQLMouseLeave);
            // 
            // lblSQLButton
            // 
            this.lblSQLButton.AutoSize = true;
            this.lblSQLButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblSQLButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSQLButton.Location = new System.Drawing.Point(64, 20);
            this.lblSQLButton.Name = "lblSQLButton";
            this.lblSQLButton.TabIndex = 267;
            this.lblSQLButton.Text = "SQL Backup";
            this.lblSQLButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSQL_MouseClick);
            this.lblSQLButton.MouseEnter += new System.EventHandler(this.pnlSQL_MouseEnter);
            this.lblSQLButton.MouseLeave += new System.EventHandler(this.pnlSQLMouseLeave);
            // 
            // lblSQLTextButton
            // 
            this.lblSQLTextButton.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSQLTextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblSQLTextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSQLTextButton.Location = new System.Drawing.Point(8, 70);
            this.lblSQLTextButton.Name = "lblSQLTextButton";
            this.lblSQLTextButton.Size = new System.Drawing.Size(194, 50);
            this.lblSQLTextButton.TabIndex = 268;
            this.lblSQLTextButton.Text = "Back up SQL Server databases";
            this.lblSQLTextButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSQL_MouseClick);
            this.lblSQLTextButton.MouseEnter += new System.EventHandler(this.pnlSQL_MouseEnter);
            this.lblSQLTextButton.MouseLeave += new System.EventHandler(this.pnlSQLMouseLeave);
            // 
            // pnlSettingsButton
            // 
            this.pnlSettingsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pnlSettingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlSettingsButton.Controls.Add(this.lblSTextButton);
            this.pnlSettingsButton.Controls.Add(this.lblSbutton);
            this.pnlSettingsButton.Controls.Add(this.ImgSettingsIcon);
            this.pnlSettingsButton.Location = new System.Drawing.Point(426, 520);
            this.pnlSettingsButton.Name = "pnlSettingsButton";
            this.pnlSettingsButton.Size = new System.Drawing.Size(210, 128);
            this.pnlSettingsButton.TabIndex = 269;
            this.pnlSettingsButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSettingsButton_MouseClick);
            this.pnlSettingsButton.MouseEnter += new System.EventHandler(this.pnlSettingsButton_MouseEnter);
            this.pnlSettingsButton.MouseLeave += new System.EventHandler(this.pnlSettingsButton_MouseLeave);
            // 
            // ImgSettingsIcon
            // 
            this.ImgSettingsIcon.BackColor = System.Drawing.Color.Transparent;
            this.ImgSettingsIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgSettingsIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgSettingsIcon.Location = new System.Drawing.Point(8, 12);
            this.ImgSettingsIcon.Name = "ImgSettingsIcon";
            this.ImgSettingsIcon.Size = new System.Drawing.Size(48, 48);
            this.ImgSettingsIcon.TabIndex = 270;
            this.ImgSettingsIcon.TabStop = false;
            this.ImgSettingsIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSettingsButton_MouseClick);
            this.ImgSettingsIcon.MouseEnter += new System.EventHandler(this.pnlSettingsButton_MouseEnter);
            this.ImgSettingsIcon.MouseLeave += new System.EventHandler(this.pnlSettingsButton_MouseLeave);
            // 
            // lblSbutton
            // 
            this.lblSbutton.AutoSize = true;
            this.lblSbutton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblSbutton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSbutton.Location = new System.Drawing.Point(64, 20);
            this.lblSbutton.Name = "lblSbutton";
            this.lblSbutton.TabIndex = 271;
            this.lblSbutton.Text = "Settings";
            this.lblSbutton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblSbutton_MouseClick);
            this.lblSbutton.MouseEnter += new System.EventHandler(this.lblSbutton_MouseEnter);
            this.lblSbutton.MouseLeave += new System.EventHandler(this.lblSbutton_MouseLeave);
            // 
            // lblSTextButton
            // 
            this.lblSTextButton.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSTextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblSTextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSTextButton.Location = new System.Drawing.Point(8, 70);
            this.lblSTextButton.Name = "lblSTextButton";
            this.lblSTextButton.Size = new System.Drawing.Size(194, 50);
            this.lblSTextButton.TabIndex = 272;
            this.lblSTextButton.Text = "Schedule, speed and more";
            this.lblSTextButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblSTextButton_MouseClick);
            this.lblSTextButton.MouseEnter += new System.EventHandler(this.lblSTextButton_MouseEnter);
            this.lblSTextButton.MouseLeave += new System.EventHandler(this.lblSTextButton_MouseLeave);
            // 
            // pnlRestoreButton
            // 
            this.pnlRestoreButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pnlRestoreButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlRestoreButton.Controls.Add(this.lblRTextButton);
            this.pnlRestoreButton.Controls.Add(this.lblRButton);
            this.pnlRestoreButton.Controls.Add(this.ImgRestoreIcon);
            this.pnlRestoreButton.Location = new System.Drawing.Point(638, 520);
            this.pnlRestoreButton.Name = "pnlRestoreButton";
            this.pnlRestoreButton.Size = new System.Drawing.Size(210, 128);
            this.pnlRestoreButton.TabIndex = 273;
            this.pnlRestoreButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlRestoreButton_MouseClick);
            this.pnlRestoreButton.MouseEnter += new System.EventHandler(this.pnlRestoreButton_MouseEnter);
            this.pnlRestoreButton.MouseLeave += new System.EventHandler(this.pnlRestoreButton_MouseLeave);
            // 
            // ImgRestoreIcon
            // 
            this.ImgRestoreIcon.BackColor = System.Drawing.Color.Transparent;
            this.ImgRestoreIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ImgRestoreIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgRestoreIcon.Location = new System.Drawing.Point(8, 12);
            this.ImgRestoreIcon.Name = "ImgRestoreIcon";
            this.ImgRestoreIcon.Size = new System.Drawing.Size(48, 48);
            this.ImgRestoreIcon.TabIndex = 274;
            this.ImgRestoreIcon.TabStop = false;
            this.ImgRestoreIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlRestoreButton_MouseClick);
            this.ImgRestoreIcon.MouseEnter += new System.EventHandler(this.pnlRestoreButton_MouseEnter);
            this.ImgRestoreIcon.MouseLeave += new System.EventHandler(this.pnlRestoreButton_MouseLeave);
            // 
            // lblRButton
            // 
            this.lblRButton.AutoSize = true;
            this.lblRButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblRButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblRButton.Location = new System.Drawing.Point(64, 20);
            this.lblRButton.Name = "lblRButton";
            this.lblRButton.TabIndex = 275;
            this.lblRButton.Text = "Restore";
            this.lblRButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblRButton_MouseClick);
            this.lblRButton.MouseEnter += new System.EventHandler(this.lblRButton_MouseEnter);
            this.lblRButton.MouseLeave += new System.EventHandler(this.lblRButton_MouseLeave);
            // 
            // lblRTextButton
            // 
            this.lblRTextButton.Font = new System.Drawing.Font("Arial", 9F);
            this.lblRTextButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblRTextButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblRTextButton.Location = new System.Drawing.Point(8, 70);
            this.lblRTextButton.Name = "lblRTextButton";
            this.lblRTextButton.Size = new System.Drawing.Size(194, 50);
            this.lblRTextButton.TabIndex = 276;
            this.lblRTextButton.Text = "Get your files back";
            this.lblRTextButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblRTextButton_MouseClick);
            this.lblRTextButton.MouseEnter += new System.EventHandler(this.lblRTextButton_MouseEnter);
            this.lblRTextButton.MouseLeave += new System.EventHandler(this.lblRTextButton_MouseLeave);
            this.pnlDashboard.Controls.Add(this.imgPendingWarning);
            this.pnlDashboard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnDashboardMouseMove);
            this.pnlDashUsedbyYouCold.ResumeLayout(false);
            this.pnlDashUsedbyYouCold.PerformLayout();
            this.pnlSpaceUsedByOthersDashCold.ResumeLayout(false);
            this.pnlSpaceUsedByOthersDashCold.PerformLayout();
            this.pnlDashUsedbyYou.ResumeLayout(false);
            this.pnlDashUsedbyYou.PerformLayout();
            this.pnlSpaceUsedByOthersDash.ResumeLayout(false);
            this.pnlSpaceUsedByOthersDash.PerformLayout();
        }
    }
}
