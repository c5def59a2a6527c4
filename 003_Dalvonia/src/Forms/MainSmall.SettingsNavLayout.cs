/*
 * Sets layout, styling, images and event handlers for the settings and backup-settings controls.
 */
using System.Windows.Forms;

namespace Dalvonia.Forms {
    public partial class MainSmall : Form {
        /// <summary>
        /// Most images are read from MainSmall's embedded resources through the manager a.
        /// </summary>
        private void InitializeComponentPart5() {
            System.ComponentModel.ComponentResourceManager a = new System.ComponentModel.ComponentResourceManager(typeof(MainSmall));
            ckbEnableBatteryMode.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ckbEnableBatteryMode.Location = new System.Drawing.Point(30, 393);
            ckbEnableBatteryMode.Name = "ckbEnableBatteryMode";
            ckbEnableBatteryMode.Size = new System.Drawing.Size(159, 20);
            ckbEnableBatteryMode.TabIndex = 115;
            ckbEnableBatteryMode.Text = "Enable Battery Mode";
            ckbEnableBatteryMode.UseVisualStyleBackColor = true;
            //
            // lnkmultithreadinfo
            //
            lnkmultithreadinfo.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            lnkmultithreadinfo.AutoSize = true;
            lnkmultithreadinfo.Font = new System.Drawing.Font("Arial", 9F);
            lnkmultithreadinfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            lnkmultithreadinfo.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            lnkmultithreadinfo.Location = new System.Drawing.Point(428, 79);
            lnkmultithreadinfo.Name = "lnkmultithreadinfo";
            lnkmultithreadinfo.Size = new System.Drawing.Size(65, WmPaint);
            lnkmultithreadinfo.TabIndex = 106;
            lnkmultithreadinfo.TabStop = true;
            lnkmultithreadinfo.Text = "(More Info)";
            lnkmultithreadinfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lnkmultithreadinfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkmultithreadinfo_LinkClicked);
            //
            // lnkPremiumPerformance
            //
            lnkPremiumPerformance.ActiveLinkColor = System.Drawing.Color.FromArgb(106, 166, 218);
            lnkPremiumPerformance.AutoSize = true;
            lnkPremiumPerformance.Font = new System.Drawing.Font("Arial", 9F);
            lnkPremiumPerformance.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            lnkPremiumPerformance.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            lnkPremiumPerformance.Location = new System.Drawing.Point(253, 18);
            lnkPremiumPerformance.Name = "lnkPremiumPerformance";
            lnkPremiumPerformance.Size = new System.Drawing.Size(139, WmPaint);
            lnkPremiumPerformance.TabIndex = 110;
            lnkPremiumPerformance.TabStop = true;
            lnkPremiumPerformance.Text = "(Go Premium to Unlock)";
            lnkPremiumPerformance.Visible = false;
            lnkPremiumPerformance.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnGoPremium);
            //
            // lblMultiThreadsInfo
            //
            lblMultiThreadsInfo.AutoSize = true;
            lblMultiThreadsInfo.Font = new System.Drawing.Font("Arial", 9F);
            lblMultiThreadsInfo.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
            lblMultiThreadsInfo.Location = new System.Drawing.Point(32, 81);
            lblMultiThreadsInfo.Name = "lblMultiThreadsInfo";
            lblMultiThreadsInfo.Size = new System.Drawing.Size(395, WmPaint);
            lblMultiThreadsInfo.TabIndex = 105;
            lblMultiThreadsInfo.Text = "Warning: Using multithreaded will consume all your network bandwidth";
            //
            // ckbMultiThreads
            //
            ckbMultiThreads.AutoSize = true;
            ckbMultiThreads.Font = new System.Drawing.Font("Arial", 10F);
            ckbMultiThreads.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ckbMultiThreads.Location = new System.Drawing.Point(16, 56);
            ckbMultiThreads.Name = "ckbMultiThreads";
            ckbMultiThreads.Size = new System.Drawing.Size(288, 20);
            ckbMultiThreads.TabIndex = 104;
            ckbMultiThreads.Text = "Use multithreaded upload (faster backup)";
            ckbMultiThreads.UseVisualStyleBackColor = true;
            //
            // pnlThrottleContainer
            //
            pnlThrottleContainer.BackColor = System.Drawing.Color.WhiteSmoke;
            pnlThrottleContainer.Controls.Add(this.lblThrottleBetween);
            pnlThrottleContainer.Controls.Add(this.pnlThrottleTimes);
            pnlThrottleContainer.Controls.Add(this.lblThrottleUploadDesc);
            pnlThrottleContainer.Controls.Add(this.ckbSettingsEnableThrottling);
            pnlThrottleContainer.Controls.Add(this.lblLimit);
            pnlThrottleContainer.Controls.Add(this.ddlThrottlingSpeed);
            pnlThrottleContainer.Controls.Add(this.ckbSettingsEnableThrottlingSchedule);
            pnlThrottleContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlThrottleContainer.Location = new System.Drawing.Point(16, 112);
            pnlThrottleContainer.Name = "pnlThrottleContainer";
            pnlThrottleContainer.Size = new System.Drawing.Size(588, 208);
            pnlThrottleContainer.TabIndex = 100;
            //
            // lblThrottleBetween
            //
            lblThrottleBetween.AutoSize = true;
            lblThrottleBetween.Font = new System.Drawing.Font("Arial", 10F);
            lblThrottleBetween.Location = new System.Drawing.Point(80, 138);
            lblThrottleBetween.Name = "lblThrottleBetween";
            lblThrottleBetween.Size = new System.Drawing.Size(119, 16);
            lblThrottleBetween.TabIndex = 102;
            lblThrottleBetween.Text = "Throttle Between:";
            lblThrottleBetween.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pnlThrottleTimes
            //
            pnlThrottleTimes.Controls.Add(this.lblFrom);
            pnlThrottleTimes.Controls.Add(this.lblTo);
            pnlThrottleTimes.Controls.Add(this.pnlThrottleFromContainer);
            pnlThrottleTimes.Controls.Add(this.pnlThrottleEndTimeContainer);
            pnlThrottleTimes.Location = new System.Drawing.Point(240, 94);
            pnlThrottleTimes.Name = "pnlThrottleTimes";
            pnlThrottleTimes.Size = new System.Drawing.Size(334, 100);
            pnlThrottleTimes.TabIndex = 101;
            //
            // lblFrom
            //
            lblFrom.AutoSize = true;
            lblFrom.Font = new System.Drawing.Font("Arial", 10F);
            lblFrom.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblFrom.Location = new System.Drawing.Point(0, 24);
            lblFrom.Name = "lblFrom";
            lblFrom.Size = new System.Drawing.Size(45, 16);
            lblFrom.TabIndex = 75;
            lblFrom.Text = "From:";
            lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblTo
            //
            lblTo.AutoSize = true;
            lblTo.Font = new System.Drawing.Font("Arial", 10F);
            lblTo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblTo.Location = new System.Drawing.Point(0, 65);
            lblTo.Name = "lblTo";
            lblTo.Size = new System.Drawing.Size(27, 16);
            lblTo.TabIndex = 76;
            lblTo.Text = "To:";
            lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pnlThrottleFromContainer
            //
            pnlThrottleFromContainer.Controls.Add(this.label1);
            pnlThrottleFromContainer.Controls.Add(this.ddlThrottlingStartHour);
            pnlThrottleFromContainer.Controls.Add(this.ddlThrottlingStartMin);
            pnlThrottleFromContainer.Controls.Add(this.ddlThrottlingStartAMPM);
            pnlThrottleFromContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlThrottleFromContainer.Location = new System.Drawing.Point(91, 12);
            pnlThrottleFromContainer.Name = "pnlThrottleFromContainer";
            pnlThrottleFromContainer.Size = new System.Drawing.Size(221, 40);
            pnlThrottleFromContainer.TabIndex = 98;
            //
            // label1
            //
            label1.Font = new System.Drawing.Font("Arial", 14F);
            label1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            label1.Location = new System.Drawing.Point(55, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(10, 18);
            label1.TabIndex = 95;
            label1.Text = ":";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ddlThrottlingStartHour
            //
            ddlThrottlingStartHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingStartHour.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingStartHour.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingStartHour.FormattingEnabled = true;
            ddlThrottlingStartHour.Location = new System.Drawing.Point(7, 8);
            ddlThrottlingStartHour.Name = "ddlThrottlingStartHour";
            ddlThrottlingStartHour.Size = new System.Drawing.Size(45, 24);
            ddlThrottlingStartHour.TabIndex = 69;
            //
            // ddlThrottlingStartMin
            //
            ddlThrottlingStartMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingStartMin.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingStartMin.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingStartMin.FormattingEnabled = true;
            ddlThrottlingStartMin.Location = new System.Drawing.Point(71, 8);
            ddlThrottlingStartMin.Name = "ddlThrottlingStartMin";
            ddlThrottlingStartMin.Size = new System.Drawing.Size(45, 24);
            ddlThrottlingStartMin.TabIndex = 70;
            //
            // ddlThrottlingStartAMPM
            //
            ddlThrottlingStartAMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingStartAMPM.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingStartAMPM.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingStartAMPM.FormattingEnabled = true;
            ddlThrottlingStartAMPM.Location = new System.Drawing.Point(145, 8);
            ddlThrottlingStartAMPM.Name = "ddlThrottlingStartAMPM";
            ddlThrottlingStartAMPM.Size = new System.Drawing.Size(50, 24);
            ddlThrottlingStartAMPM.TabIndex = 72;
            //
            // pnlThrottleEndTimeContainer
            //
            pnlThrottleEndTimeContainer.Controls.Add(this.label2);
            pnlThrottleEndTimeContainer.Controls.Add(this.ddlThrottlingEndHour);
            pnlThrottleEndTimeContainer.Controls.Add(this.ddlThrottlingEndMin);
            pnlThrottleEndTimeContainer.Controls.Add(this.ddlThrottlingEndAMPM);
            pnlThrottleEndTimeContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlThrottleEndTimeContainer.Location = new System.Drawing.Point(91, 54);
            pnlThrottleEndTimeContainer.Name = "pnlThrottleEndTimeContainer";
            pnlThrottleEndTimeContainer.Size = new System.Drawing.Size(221, 40);
            pnlThrottleEndTimeContainer.TabIndex = 99;
            //
            // label2
            //
            label2.Font = new System.Drawing.Font("Arial", 14F);
            label2.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            label2.Location = new System.Drawing.Point(55, 11);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(10, 18);
            label2.TabIndex = 95;
            label2.Text = ":";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ddlThrottlingEndHour
            //
            ddlThrottlingEndHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingEndHour.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingEndHour.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingEndHour.FormattingEnabled = true;
            ddlThrottlingEndHour.Location = new System.Drawing.Point(7, 8);
            ddlThrottlingEndHour.Name = "ddlThrottlingEndHour";
            ddlThrottlingEndHour.Size = new System.Drawing.Size(45, 24);
            ddlThrottlingEndHour.TabIndex = 73;
            //
            // ddlThrottlingEndMin
            //
            ddlThrottlingEndMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingEndMin.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingEndMin.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingEndMin.FormattingEnabled = true;
            ddlThrottlingEndMin.Location = new System.Drawing.Point(71, 8);
            ddlThrottlingEndMin.Name = "ddlThrottlingEndMin";
            ddlThrottlingEndMin.Size = new System.Drawing.Size(45, 24);
            ddlThrottlingEndMin.TabIndex = 74;
            //
            // ddlThrottlingEndAMPM
            //
            ddlThrottlingEndAMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingEndAMPM.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingEndAMPM.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingEndAMPM.FormattingEnabled = true;
            ddlThrottlingEndAMPM.Location = new System.Drawing.Point(145, 8);
            ddlThrottlingEndAMPM.Name = "ddlThrottlingEndAMPM";
            ddlThrottlingEndAMPM.Size = new System.Drawing.Size(50, 24);
            ddlThrottlingEndAMPM.TabIndex = 71;
            //
            // lblThrottleUploadDesc
            //
            lblThrottleUploadDesc.AutoSize = true;
            lblThrottleUploadDesc.Font = new System.Drawing.Font("Arial", 10F);
            lblThrottleUploadDesc.Location = new System.Drawing.Point(80, 66);
            lblThrottleUploadDesc.Name = "lblThrottleUploadDesc";
            lblThrottleUploadDesc.Size = new System.Drawing.Size(154, 16);
            lblThrottleUploadDesc.TabIndex = 100;
            lblThrottleUploadDesc.Text = "Throttle Upload Speed:";
            lblThrottleUploadDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ckbSettingsEnableThrottling
            //
            ckbSettingsEnableThrottling.AutoSize = true;
            ckbSettingsEnableThrottling.Font = new System.Drawing.Font("Arial", 10F);
            ckbSettingsEnableThrottling.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ckbSettingsEnableThrottling.Location = new System.Drawing.Point(20, 17);
            ckbSettingsEnableThrottling.Name = "ckbSettingsEnableThrottling";
            ckbSettingsEnableThrottling.Size = new System.Drawing.Size(208, 20);
            ckbSettingsEnableThrottling.TabIndex = 28;
            ckbSettingsEnableThrottling.Text = "Enable Bandwidth Throttling ";
            ckbSettingsEnableThrottling.UseVisualStyleBackColor = true;
            ckbSettingsEnableThrottling.CheckedChanged += new System.EventHandler(ckbSettingsEnableThrottling_CheckedChanged);
            //
            // lblLimit
            //
            lblLimit.AutoSize = true;
            lblLimit.Font = new System.Drawing.Font("Arial", 10F);
            lblLimit.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblLimit.Location = new System.Drawing.Point(37, 35);
            lblLimit.Name = "lblLimit";
            lblLimit.Size = new System.Drawing.Size(271, 16);
            lblLimit.TabIndex = 67;
            lblLimit.Text = "Limit the upload bandwidth taken by Dalvonia";
            lblLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ddlThrottlingSpeed
            //
            ddlThrottlingSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlThrottlingSpeed.Font = new System.Drawing.Font("Arial", 10F);
            ddlThrottlingSpeed.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ddlThrottlingSpeed.FormattingEnabled = true;
            ddlThrottlingSpeed.Location = new System.Drawing.Point(240, 62);
            ddlThrottlingSpeed.MinimumSize = new System.Drawing.Size(175, 0);
            ddlThrottlingSpeed.Name = "ddlThrottlingSpeed";
            ddlThrottlingSpeed.Size = new System.Drawing.Size(175, 24);
            ddlThrottlingSpeed.TabIndex = 32;
            ddlThrottlingSpeed.SelectedIndexChanged += new System.EventHandler(ddlThrottlingSpeed_SelectedIndexChanged);
            //
            // ckbSettingsEnableThrottlingSchedule
            //
            ckbSettingsEnableThrottlingSchedule.AutoSize = true;
            ckbSettingsEnableThrottlingSchedule.Font = new System.Drawing.Font("Arial", 10F);
            ckbSettingsEnableThrottlingSchedule.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ckbSettingsEnableThrottlingSchedule.Location = new System.Drawing.Point(20, 102);
            ckbSettingsEnableThrottlingSchedule.Name = "ckbSettingsEnableThrottlingSchedule";
            ckbSettingsEnableThrottlingSchedule.Size = new System.Drawing.Size(150, 20);
            ckbSettingsEnableThrottlingSchedule.TabIndex = 68;
            ckbSettingsEnableThrottlingSchedule.Text = "Schedule Throttling";
            ckbSettingsEnableThrottlingSchedule.UseVisualStyleBackColor = true;
            ckbSettingsEnableThrottlingSchedule.CheckedChanged += new System.EventHandler(ckbSettingsEnableThrottlingSchedule_CheckedChanged);
            //
            // lblSettingsCustomize
            //
            lblSettingsCustomize.AutoSize = true;
            lblSettingsCustomize.Font = new System.Drawing.Font("Arial", 12F);
            lblSettingsCustomize.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSettingsCustomize.Location = new System.Drawing.Point(16, 18);
            lblSettingsCustomize.Name = "lblSettingsCustomize";
            lblSettingsCustomize.Size = new System.Drawing.Size(231, 18);
            lblSettingsCustomize.TabIndex = 65;
            lblSettingsCustomize.Text = "Cutomize Dalvonia  resource usage";
            lblSettingsCustomize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pnlSettingsFooter
            //
            pnlSettingsFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            pnlSettingsFooter.Controls.Add(this.btnSettingsSave);
            pnlSettingsFooter.Controls.Add(this.btnSettingsBack);
            pnlSettingsFooter.Location = new System.Drawing.Point(0, 600);
            pnlSettingsFooter.Name = "pnlSettingsFooter";
            pnlSettingsFooter.Size = new System.Drawing.Size(850, 50);
            pnlSettingsFooter.TabIndex = 73;
            //
            // btnSettingsSave
            //
            btnSettingsSave.AutoSize = true;
            btnSettingsSave.BackColor = System.Drawing.Color.Transparent;
            btnSettingsSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnSettingsSave.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsSave.FlatAppearance.BorderSize = 0;
            btnSettingsSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnSettingsSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            btnSettingsSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsSave.Font = new System.Drawing.Font("Arial", 13F);
            btnSettingsSave.ForeColor = System.Drawing.Color.White;
            btnSettingsSave.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsSave.Image")));
            btnSettingsSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnSettingsSave.Location = new System.Drawing.Point(650, 0);
            btnSettingsSave.Name = "btnSettingsSave";
            btnSettingsSave.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            btnSettingsSave.Size = new System.Drawing.Size(200, 50);
            btnSettingsSave.TabIndex = 75;
            btnSettingsSave.Text = "Save";
            btnSettingsSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnSettingsSave.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            btnSettingsSave.UseVisualStyleBackColor = false;
            btnSettingsSave.Click += new System.EventHandler(btnSettingsSave_Click);
            //
            // btnSettingsBack
            //
            btnSettingsBack.AutoSize = true;
            btnSettingsBack.BackColor = System.Drawing.Color.Transparent;
            btnSettingsBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnSettingsBack.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsBack.FlatAppearance.BorderSize = 0;
            btnSettingsBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnSettingsBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            btnSettingsBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsBack.Font = new System.Drawing.Font("Arial", 13F);
            btnSettingsBack.ForeColor = System.Drawing.Color.White;
            btnSettingsBack.Image = global::Dalvonia.Properties.Resources.Smart_Selection_Back;
            btnSettingsBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsBack.Location = new System.Drawing.Point(0, 0);
            btnSettingsBack.Name = "btnSettingsBack";
            btnSettingsBack.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            btnSettingsBack.Size = new System.Drawing.Size(200, 50);
            btnSettingsBack.TabIndex = 74;
            btnSettingsBack.Text = "Back";
            btnSettingsBack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnSettingsBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsBack.UseVisualStyleBackColor = false;
            btnSettingsBack.Click += new System.EventHandler(btnSettingsBack_Click);
            //
            // pnlSettingsLoader
            //
            pnlSettingsLoader.BackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            pnlSettingsLoader.Controls.Add(this.panel18);
            pnlSettingsLoader.Location = new System.Drawing.Point(25, 450);
            pnlSettingsLoader.Name = "pnlSettingsLoader";
            pnlSettingsLoader.Size = new System.Drawing.Size(200, 120);
            pnlSettingsLoader.TabIndex = 99;
            //
            // panel18
            //
            panel18.BackColor = System.Drawing.Color.White;
            panel18.Controls.Add(this.ImgSettingsLoader);
            panel18.Controls.Add(this.lblSettingsLoader);
            panel18.Location = new System.Drawing.Point(4, 4);
            panel18.Name = "panel18";
            panel18.Size = new System.Drawing.Size(192, 112);
            panel18.TabIndex = 0;
            //
            // ImgSettingsLoader
            //
            ImgSettingsLoader.BackColor = System.Drawing.Color.Transparent;
            ImgSettingsLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ImgSettingsLoader.Image = ((System.Drawing.Image)(a.GetObject("ImgSettingsLoader.Image")));
            ImgSettingsLoader.Location = new System.Drawing.Point(64, 8);
            ImgSettingsLoader.Name = "ImgSettingsLoader";
            ImgSettingsLoader.Size = new System.Drawing.Size(64, 64);
            ImgSettingsLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            ImgSettingsLoader.TabIndex = 1;
            ImgSettingsLoader.TabStop = false;
            //
            // lblSettingsLoader
            //
            lblSettingsLoader.BackColor = System.Drawing.Color.White;
            lblSettingsLoader.Font = new System.Drawing.Font("Arial", 10F);
            lblSettingsLoader.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSettingsLoader.Location = new System.Drawing.Point(1, 82);
            lblSettingsLoader.Name = "lblSettingsLoader";
            lblSettingsLoader.Size = new System.Drawing.Size(190, 30);
            lblSettingsLoader.TabIndex = 0;
            lblSettingsLoader.Text = "Saving...";
            lblSettingsLoader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // pnlSettingsHeader
            //
            pnlSettingsHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            pnlSettingsHeader.Controls.Add(this.lblTitleSettings);
            pnlSettingsHeader.Controls.Add(this.pnlSettingsAccent);
            pnlSettingsHeader.Location = new System.Drawing.Point(0, 0);
            pnlSettingsHeader.Name = "pnlSettingsHeader";
            pnlSettingsHeader.Size = new System.Drawing.Size(850, 60);
            pnlSettingsHeader.TabIndex = 34;
            pnlSettingsHeader.Paint += new System.Windows.Forms.PaintEventHandler(pnlSettingsHeader_Paint);
            //
            // lblTitleSettings
            //
            lblTitleSettings.AutoSize = true;
            lblTitleSettings.BackColor = System.Drawing.Color.Transparent;
            lblTitleSettings.Font = new System.Drawing.Font("Arial", 21F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblTitleSettings.ForeColor = System.Drawing.Color.White;
            lblTitleSettings.Location = new System.Drawing.Point(23, 13);
            lblTitleSettings.Name = "lblTitleSettings";
            lblTitleSettings.Size = new System.Drawing.Size(86, 24);
            lblTitleSettings.TabIndex = 24;
            lblTitleSettings.Text = "Settings";
            //
            // pnlSettingsAccent
            //
            pnlSettingsAccent.BackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            pnlSettingsAccent.Location = new System.Drawing.Point(0, 50);
            pnlSettingsAccent.Name = "pnlSettingsAccent";
            pnlSettingsAccent.Size = new System.Drawing.Size(850, 10);
            pnlSettingsAccent.TabIndex = 27;
            //
            // pnlSettingsSideNav
            //
            pnlSettingsSideNav.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsConnection);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsHybrid);
            pnlSettingsSideNav.Controls.Add(this.pnlSettingsSep);
            pnlSettingsSideNav.Controls.Add(this.btnPreferences);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsAdvanced);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsPerformance);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsSchedule);
            pnlSettingsSideNav.Controls.Add(this.btnSettingsMobile);
            pnlSettingsSideNav.Location = new System.Drawing.Point(0, 60);
            pnlSettingsSideNav.Name = "pnlSettingsSideNav";
            pnlSettingsSideNav.Size = new System.Drawing.Size(230, 540);
            pnlSettingsSideNav.TabIndex = 100;
            //
            // btnSettingsConnection
            //
            btnSettingsConnection.AutoSize = true;
            btnSettingsConnection.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnSettingsConnection.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsConnection.FlatAppearance.BorderSize = 0;
            btnSettingsConnection.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsConnection.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsConnection.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsConnection.ForeColor = System.Drawing.Color.White;
            btnSettingsConnection.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsConnection.Image")));
            btnSettingsConnection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsConnection.Location = new System.Drawing.Point(0, 100);
            btnSettingsConnection.Name = "btnSettingsConnection";
            btnSettingsConnection.Size = new System.Drawing.Size(230, 50);
            btnSettingsConnection.TabIndex = 66;
            btnSettingsConnection.Text = "Connection";
            btnSettingsConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsConnection.UseVisualStyleBackColor = false;
            btnSettingsConnection.Click += new System.EventHandler(btnSettingsConnection_Click);
            //
            // btnSettingsHybrid
            //
            btnSettingsHybrid.AutoSize = true;
            btnSettingsHybrid.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnSettingsHybrid.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsHybrid.FlatAppearance.BorderSize = 0;
            btnSettingsHybrid.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsHybrid.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsHybrid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsHybrid.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsHybrid.ForeColor = System.Drawing.Color.White;
            btnSettingsHybrid.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsHybrid.Image")));
            btnSettingsHybrid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsHybrid.Location = new System.Drawing.Point(0, 150);
            btnSettingsHybrid.Name = "btnSettingsHybrid";
            btnSettingsHybrid.Size = new System.Drawing.Size(230, 50);
            btnSettingsHybrid.TabIndex = 65;
            btnSettingsHybrid.Text = " Hybrid+";
            btnSettingsHybrid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsHybrid.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsHybrid.UseVisualStyleBackColor = false;
            btnSettingsHybrid.Click += new System.EventHandler(btnHybrid_Click);
            //
            // pnlSettingsSep
            //
            pnlSettingsSep.BackColor = System.Drawing.Color.White;
            pnlSettingsSep.Location = new System.Drawing.Point(WmPaint, 420);
            pnlSettingsSep.Name = "pnlSettingsSep";
            pnlSettingsSep.Size = new System.Drawing.Size(200, 1);
            pnlSettingsSep.TabIndex = 64;
            //
            // btnPreferences
            //
            btnPreferences.AutoSize = true;
            btnPreferences.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnPreferences.Cursor = System.Windows.Forms.Cursors.Hand;
            btnPreferences.FlatAppearance.BorderSize = 0;
            btnPreferences.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnPreferences.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnPreferences.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnPreferences.Font = new System.Drawing.Font("Arial", 11F);
            btnPreferences.ForeColor = System.Drawing.Color.White;
            btnPreferences.Image = ((System.Drawing.Image)(a.GetObject("btnPreferences.Image")));
            btnPreferences.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnPreferences.Location = new System.Drawing.Point(0, 440);
            btnPreferences.Name = "btnPreferences";
            btnPreferences.Size = new System.Drawing.Size(230, 50);
            btnPreferences.TabIndex = 63;
            btnPreferences.Text = "Preferences";
            btnPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnPreferences.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnPreferences.UseVisualStyleBackColor = false;
            btnPreferences.Click += new System.EventHandler(btnSettingsPrefen_Click);
            //
            // btnSettingsAdvanced
            //
            btnSettingsAdvanced.AutoSize = true;
            btnSettingsAdvanced.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnSettingsAdvanced.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsAdvanced.FlatAppearance.BorderSize = 0;
            btnSettingsAdvanced.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsAdvanced.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsAdvanced.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsAdvanced.ForeColor = System.Drawing.Color.White;
            btnSettingsAdvanced.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsAdvanced.Image")));
            btnSettingsAdvanced.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsAdvanced.Location = new System.Drawing.Point(0, 200);
            btnSettingsAdvanced.Name = "btnSettingsAdvanced";
            btnSettingsAdvanced.Size = new System.Drawing.Size(236, 50);
            btnSettingsAdvanced.TabIndex = 62;
            btnSettingsAdvanced.Text = "Advanced Settings";
            btnSettingsAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsAdvanced.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsAdvanced.UseVisualStyleBackColor = false;
            btnSettingsAdvanced.Click += new System.EventHandler(btnSettingsAdvanced_Click);
            //
            // btnSettingsPerformance
            //
            btnSettingsPerformance.AutoSize = true;
            btnSettingsPerformance.BackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsPerformance.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsPerformance.FlatAppearance.BorderSize = 0;
            btnSettingsPerformance.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsPerformance.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsPerformance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsPerformance.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsPerformance.ForeColor = System.Drawing.Color.White;
            btnSettingsPerformance.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsPerformance.Image")));
            btnSettingsPerformance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsPerformance.Location = new System.Drawing.Point(0, 50);
            btnSettingsPerformance.Name = "btnSettingsPerformance";
            btnSettingsPerformance.Size = new System.Drawing.Size(276, 50);
            btnSettingsPerformance.TabIndex = 58;
            btnSettingsPerformance.Text = "Resource Optimization";
            btnSettingsPerformance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsPerformance.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsPerformance.UseVisualStyleBackColor = false;
            btnSettingsPerformance.Click += new System.EventHandler(btnSettingsPerformance_Click);
            //
            // btnSettingsSchedule
            //
            btnSettingsSchedule.AutoSize = true;
            btnSettingsSchedule.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnSettingsSchedule.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsSchedule.FlatAppearance.BorderSize = 0;
            btnSettingsSchedule.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsSchedule.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsSchedule.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsSchedule.ForeColor = System.Drawing.Color.White;
            btnSettingsSchedule.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsSchedule.Image")));
            btnSettingsSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsSchedule.Location = new System.Drawing.Point(0, 0);
            btnSettingsSchedule.Name = "btnSettingsSchedule";
            btnSettingsSchedule.Size = new System.Drawing.Size(230, 50);
            btnSettingsSchedule.TabIndex = 59;
            btnSettingsSchedule.Text = "Schedule";
            btnSettingsSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsSchedule.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsSchedule.UseVisualStyleBackColor = false;
            btnSettingsSchedule.Click += new System.EventHandler(btnSettingsSchedule_Click);
            //
            // btnSettingsMobile
            //
            btnSettingsMobile.AutoSize = true;
            btnSettingsMobile.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            btnSettingsMobile.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSettingsMobile.FlatAppearance.BorderSize = 0;
            btnSettingsMobile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsMobile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 180, 0);
            btnSettingsMobile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSettingsMobile.Font = new System.Drawing.Font("Arial", 11F);
            btnSettingsMobile.ForeColor = System.Drawing.Color.White;
            btnSettingsMobile.Image = ((System.Drawing.Image)(a.GetObject("btnSettingsMobile.Image")));
            btnSettingsMobile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsMobile.Location = new System.Drawing.Point(0, 250);
            btnSettingsMobile.Name = "btnSettingsMobile";
            btnSettingsMobile.Size = new System.Drawing.Size(230, 50);
            btnSettingsMobile.TabIndex = 60;
            btnSettingsMobile.Text = "Mobile Apps";
            btnSettingsMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSettingsMobile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSettingsMobile.UseVisualStyleBackColor = false;
            btnSettingsMobile.Click += new System.EventHandler(btnSettingsMobile_Click);
            //
            // pnlSettingsMobile
            //
            pnlSettingsMobile.Controls.Add(this.btnDownloadApps);
            pnlSettingsMobile.Controls.Add(this.lblMobAppsInfo);
            pnlSettingsMobile.Controls.Add(this.ImgMobApps);
            pnlSettingsMobile.Location = new System.Drawing.Point(232, 60);
            pnlSettingsMobile.Name = "pnlSettingsMobile";
            pnlSettingsMobile.Size = new System.Drawing.Size(620, 540);
            pnlSettingsMobile.TabIndex = 70;
            //
            // btnDownloadApps
            //
            btnDownloadApps.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            btnDownloadApps.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDownloadApps.FlatAppearance.BorderSize = 0;
            btnDownloadApps.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
            btnDownloadApps.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            btnDownloadApps.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDownloadApps.Font = new System.Drawing.Font("Arial", 10F);
            btnDownloadApps.ForeColor = System.Drawing.Color.White;
            btnDownloadApps.Location = new System.Drawing.Point(185, 430);
            btnDownloadApps.Name = "btnDownloadApps";
            btnDownloadApps.Size = new System.Drawing.Size(_maxRetries, 40);
            btnDownloadApps.TabIndex = 3;
            btnDownloadApps.Text = "Download Dalvonia Mobile Apps";
            btnDownloadApps.UseVisualStyleBackColor = false;
            btnDownloadApps.Click += new System.EventHandler(btnDownloadApps_Click);
            //
            // lblMobAppsInfo
            //
            lblMobAppsInfo.AutoSize = true;
            lblMobAppsInfo.Font = new System.Drawing.Font("Arial", 10F);
            lblMobAppsInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblMobAppsInfo.Location = new System.Drawing.Point(20, 18);
            lblMobAppsInfo.MaximumSize = new System.Drawing.Size(580, 0);
            lblMobAppsInfo.Name = "lblMobAppsInfo";
            lblMobAppsInfo.Size = new System.Drawing.Size(563, 32);
            lblMobAppsInfo.TabIndex = 1;
            lblMobAppsInfo.Text = "Download Dalvonia Mobile Apps to access and share your files, play your videos and music, and view photos anytime anywhere.";
            lblMobAppsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // ImgMobApps
            //
            ImgMobApps.Image = ((System.Drawing.Image)(a.GetObject("ImgMobApps.Image")));
            ImgMobApps.Location = new System.Drawing.Point(130, 80);
            ImgMobApps.Name = "ImgMobApps";
            ImgMobApps.Size = new System.Drawing.Size(360, 325);
            ImgMobApps.TabIndex = 0;
            ImgMobApps.TabStop = false;
            //
            // pnlSecurityOptions
            //
            pnlSecurityOptions.Controls.Add(this.pnlEncryptionContainer);
            pnlSecurityOptions.Controls.Add(this.imgSchedule);
            pnlSecurityOptions.Controls.Add(this.lblSecurityOpScheduleText);
            pnlSecurityOptions.Controls.Add(this.lblSecurityOpEditSchedule);
            pnlSecurityOptions.Controls.Add(this.lblSecurityOpEdit);
            pnlSecurityOptions.Controls.Add(this.lnkSchedule);
            pnlSecurityOptions.Controls.Add(this.pnlBackupSettingsFooter);
            pnlSecurityOptions.Controls.Add(this.pnlBackupSettingsHeader);
            pnlSecurityOptions.Controls.Add(this.pnlSecHybridContainer);
            pnlSecurityOptions.Controls.Add(this.pnlWizThrottleContainer);
            pnlSecurityOptions.Font = new System.Drawing.Font("Arial", 12F);
            pnlSecurityOptions.Location = new System.Drawing.Point(0, 0);
            pnlSecurityOptions.MaximumSize = new System.Drawing.Size(850, 650);
            pnlSecurityOptions.MinimumSize = new System.Drawing.Size(850, 650);
            pnlSecurityOptions.Name = "pnlSecurityOptions";
            pnlSecurityOptions.Size = new System.Drawing.Size(850, 650);
            pnlSecurityOptions.TabIndex = 32;
            pnlSecurityOptions.Visible = false;
            //
            // pnlEncryptionContainer
            //
            pnlEncryptionContainer.BackColor = System.Drawing.Color.White;
            pnlEncryptionContainer.Controls.Add(this.lblSecurityOpOptions);
            pnlEncryptionContainer.Controls.Add(this.lblSecurityOpOptionsText);
            pnlEncryptionContainer.Controls.Add(this.lnkEncryptionPassword);
            pnlEncryptionContainer.Controls.Add(this.imgSecurity);
            pnlEncryptionContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlEncryptionContainer.Location = new System.Drawing.Point(0, 237);
            pnlEncryptionContainer.Name = "pnlEncryptionContainer";
            pnlEncryptionContainer.Size = new System.Drawing.Size(848, 112);
            pnlEncryptionContainer.TabIndex = 102;
            //
            // lblSecurityOpOptions
            //
            lblSecurityOpOptions.AutoSize = true;
            lblSecurityOpOptions.Font = new System.Drawing.Font("Arial", 12F);
            lblSecurityOpOptions.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecurityOpOptions.Location = new System.Drawing.Point(84, 8);
            lblSecurityOpOptions.MaximumSize = new System.Drawing.Size(0, 25);
            lblSecurityOpOptions.Name = "lblSecurityOpOptions";
            lblSecurityOpOptions.Size = new System.Drawing.Size(122, 18);
            lblSecurityOpOptions.TabIndex = 38;
            lblSecurityOpOptions.Text = "Security Options";
            //
            // lblSecurityOpOptionsText
            //
            lblSecurityOpOptionsText.AutoSize = true;
            lblSecurityOpOptionsText.Font = new System.Drawing.Font("Arial", 10F);
            lblSecurityOpOptionsText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecurityOpOptionsText.Location = new System.Drawing.Point(102, 46);
            lblSecurityOpOptionsText.MaximumSize = new System.Drawing.Size(700, 0);
            lblSecurityOpOptionsText.Name = "lblSecurityOpOptionsText";
            lblSecurityOpOptionsText.Size = new System.Drawing.Size(643, 32);
            lblSecurityOpOptionsText.TabIndex = 39;
            lblSecurityOpOptionsText.Text = "Your files will be encrypted with the highly secure 256-AES encrytpion using zool" +
    "z internal encryption algorithm";
            //
            // lnkEncryptionPassword
            //
            lnkEncryptionPassword.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            lnkEncryptionPassword.AutoSize = true;
            lnkEncryptionPassword.Font = new System.Drawing.Font("Arial", 10F);
            lnkEncryptionPassword.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            lnkEncryptionPassword.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            lnkEncryptionPassword.Location = new System.Drawing.Point(640, 47);
            lnkEncryptionPassword.Name = "lnkEncryptionPassword";
            lnkEncryptionPassword.Size = new System.Drawing.Size(68, 16);
            lnkEncryptionPassword.TabIndex = 34;
            lnkEncryptionPassword.TabStop = true;
            lnkEncryptionPassword.Text = "(Change)";
            lnkEncryptionPassword.Click += new System.EventHandler(lnkEncryptionPassword_LinkClicked);
            //
            // imgSecurity
            //
            imgSecurity.BackColor = System.Drawing.Color.Transparent;
            imgSecurity.InitialImage = ((System.Drawing.Image)(a.GetObject("imgSecurity.InitialImage")));
            imgSecurity.Location = new System.Drawing.Point(31, 6);
            imgSecurity.Name = "imgSecurity";
            imgSecurity.Size = new System.Drawing.Size(26, 26);
            imgSecurity.TabIndex = 84;
            imgSecurity.TabStop = false;
            //
            // imgSchedule
            //
            imgSchedule.BackColor = System.Drawing.Color.Transparent;
            imgSchedule.InitialImage = ((System.Drawing.Image)(a.GetObject("imgSchedule.InitialImage")));
            imgSchedule.Location = new System.Drawing.Point(31, 160);
            imgSchedule.Name = "imgSchedule";
            imgSchedule.Size = new System.Drawing.Size(26, 26);
            imgSchedule.TabIndex = 83;
            imgSchedule.TabStop = false;
            //
            // lblSecurityOpScheduleText
            //
            lblSecurityOpScheduleText.AutoSize = true;
            lblSecurityOpScheduleText.Font = new System.Drawing.Font("Arial", 10F);
            lblSecurityOpScheduleText.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecurityOpScheduleText.Location = new System.Drawing.Point(96, 202);
            lblSecurityOpScheduleText.Name = "lblSecurityOpScheduleText";
            lblSecurityOpScheduleText.Size = new System.Drawing.Size(193, 16);
            lblSecurityOpScheduleText.TabIndex = 40;
            lblSecurityOpScheduleText.Text = "Backup will run every 2 hours";
            lblSecurityOpScheduleText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblSecurityOpEditSchedule
            //
            lblSecurityOpEditSchedule.AutoSize = true;
            lblSecurityOpEditSchedule.Font = new System.Drawing.Font("Arial", 12F);
            lblSecurityOpEditSchedule.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecurityOpEditSchedule.Location = new System.Drawing.Point(84, 162);
            lblSecurityOpEditSchedule.MaximumSize = new System.Drawing.Size(0, 22);
            lblSecurityOpEditSchedule.Name = "lblSecurityOpEditSchedule";
            lblSecurityOpEditSchedule.Size = new System.Drawing.Size(130, 18);
            lblSecurityOpEditSchedule.TabIndex = 37;
            lblSecurityOpEditSchedule.Text = "Backup Schedule";
            //
            // lblSecurityOpEdit
            //
            lblSecurityOpEdit.AutoSize = true;
            lblSecurityOpEdit.Font = new System.Drawing.Font("Arial", 12F);
            lblSecurityOpEdit.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecurityOpEdit.Location = new System.Drawing.Point(35, 114);
            lblSecurityOpEdit.Name = "lblSecurityOpEdit";
            lblSecurityOpEdit.Size = new System.Drawing.Size(332, 18);
            lblSecurityOpEdit.TabIndex = 36;
            lblSecurityOpEdit.Text = "Dalvonia will run backups based on therse settings";
            //
            // lnkSchedule
            //
            lnkSchedule.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            lnkSchedule.AutoSize = true;
            lnkSchedule.Font = new System.Drawing.Font("Arial", 10F);
            lnkSchedule.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            lnkSchedule.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            lnkSchedule.Location = new System.Drawing.Point(423, 203);
            lnkSchedule.Name = "lnkSchedule";
            lnkSchedule.Size = new System.Drawing.Size(68, 16);
            lnkSchedule.TabIndex = 35;
            lnkSchedule.TabStop = true;
            lnkSchedule.Text = "(Change)";
            lnkSchedule.Click += new System.EventHandler(lnkSchedule_LinkClicked);
            //
            // pnlBackupSettingsFooter
            //
            pnlBackupSettingsFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            pnlBackupSettingsFooter.Controls.Add(this.btnSecurityOptionsBack);
            pnlBackupSettingsFooter.Controls.Add(this.btnFinish);
            pnlBackupSettingsFooter.Location = new System.Drawing.Point(0, 600);
            pnlBackupSettingsFooter.Name = "pnlBackupSettingsFooter";
            pnlBackupSettingsFooter.Size = new System.Drawing.Size(850, 50);
            pnlBackupSettingsFooter.TabIndex = 26;
            //
            // btnSecurityOptionsBack
            //
            btnSecurityOptionsBack.AutoSize = true;
            btnSecurityOptionsBack.BackColor = System.Drawing.Color.Transparent;
            btnSecurityOptionsBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnSecurityOptionsBack.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSecurityOptionsBack.FlatAppearance.BorderSize = 0;
            btnSecurityOptionsBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnSecurityOptionsBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            btnSecurityOptionsBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSecurityOptionsBack.Font = new System.Drawing.Font("Arial", 13F);
            btnSecurityOptionsBack.ForeColor = System.Drawing.Color.White;
            btnSecurityOptionsBack.Image = global::Dalvonia.Properties.Resources.Smart_Selection_Back;
            btnSecurityOptionsBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSecurityOptionsBack.Location = new System.Drawing.Point(0, 0);
            btnSecurityOptionsBack.Name = "btnSecurityOptionsBack";
            btnSecurityOptionsBack.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            btnSecurityOptionsBack.Size = new System.Drawing.Size(200, 50);
            btnSecurityOptionsBack.TabIndex = 75;
            btnSecurityOptionsBack.Text = "Back";
            btnSecurityOptionsBack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnSecurityOptionsBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSecurityOptionsBack.UseVisualStyleBackColor = false;
            btnSecurityOptionsBack.Click += new System.EventHandler(btnSecurityOptions_Click);
            //
            // btnFinish
            //
            btnFinish.AutoSize = true;
            btnFinish.BackColor = System.Drawing.Color.Transparent;
            btnFinish.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnFinish.Cursor = System.Windows.Forms.Cursors.Hand;
            btnFinish.FlatAppearance.BorderSize = 0;
            btnFinish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnFinish.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
            btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnFinish.Font = new System.Drawing.Font("Arial", 13F);
            btnFinish.ForeColor = System.Drawing.Color.White;
            btnFinish.Image = ((System.Drawing.Image)(a.GetObject("btnFinish.Image")));
            btnFinish.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnFinish.Location = new System.Drawing.Point(650, 0);
            btnFinish.Name = "btnFinish";
            btnFinish.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            btnFinish.Size = new System.Drawing.Size(200, 50);
            btnFinish.TabIndex = 36;
            btnFinish.Text = "Next";
            btnFinish.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnFinish.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolTip1.SetToolTip(this.btnFinish, "Next");
            btnFinish.UseVisualStyleBackColor = false;
            btnFinish.Click += new System.EventHandler(btnStartBackup_Click);
            //
            // pnlBackupSettingsHeader
            //
            pnlBackupSettingsHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            pnlBackupSettingsHeader.Controls.Add(this.lblSecurityOptTitle);
            pnlBackupSettingsHeader.Controls.Add(this.pnlBackupSettingsAccent);
            pnlBackupSettingsHeader.Location = new System.Drawing.Point(0, 0);
            pnlBackupSettingsHeader.Name = "pnlBackupSettingsHeader";
            pnlBackupSettingsHeader.Size = new System.Drawing.Size(850, 92);
            pnlBackupSettingsHeader.TabIndex = 25;
            //
            // lblSecurityOptTitle
            //
            lblSecurityOptTitle.AutoSize = true;
            lblSecurityOptTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSecurityOptTitle.ForeColor = System.Drawing.Color.White;
            lblSecurityOptTitle.Location = new System.Drawing.Point(20, 29);
            lblSecurityOptTitle.Name = "lblSecurityOptTitle";
            lblSecurityOptTitle.Size = new System.Drawing.Size(167, 25);
            lblSecurityOptTitle.TabIndex = 24;
            lblSecurityOptTitle.Text = "Backup Settings";
            //
            // pnlBackupSettingsAccent
            //
            pnlBackupSettingsAccent.BackColor = System.Drawing.Color.FromArgb(43, 144, 219);
            pnlBackupSettingsAccent.Location = new System.Drawing.Point(0, 83);
            pnlBackupSettingsAccent.Name = "pnlBackupSettingsAccent";
            pnlBackupSettingsAccent.Size = new System.Drawing.Size(850, 9);
            pnlBackupSettingsAccent.TabIndex = 26;
            //
            // pnlSecHybridContainer
            //
            pnlSecHybridContainer.BackColor = System.Drawing.Color.White;
            pnlSecHybridContainer.Controls.Add(this.lnkSetupHybrid);
            pnlSecHybridContainer.Controls.Add(this.lblSecHybridInfo);
            pnlSecHybridContainer.Controls.Add(this.lblSecHybrid);
            pnlSecHybridContainer.Controls.Add(this.imgSecHybrid);
            pnlSecHybridContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlSecHybridContainer.Location = new System.Drawing.Point(0, 461);
            pnlSecHybridContainer.Name = "pnlSecHybridContainer";
            pnlSecHybridContainer.Size = new System.Drawing.Size(848, 136);
            pnlSecHybridContainer.TabIndex = 102;
            //
            // lnkSetupHybrid
            //
            lnkSetupHybrid.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
            lnkSetupHybrid.AutoSize = true;
            lnkSetupHybrid.Font = new System.Drawing.Font("Arial", 10F);
            lnkSetupHybrid.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            lnkSetupHybrid.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
            lnkSetupHybrid.Location = new System.Drawing.Point(593, 72);
            lnkSetupHybrid.Name = "lnkSetupHybrid";
            lnkSetupHybrid.Size = new System.Drawing.Size(150, 16);
            lnkSetupHybrid.TabIndex = 103;
            lnkSetupHybrid.TabStop = true;
            lnkSetupHybrid.Text = "(Setup Hybrid Backup)";
            this.lnkSetupHybrid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSetupHybrid_LinkClicked);
            //
            // lblSecHybridInfo
            //
            lblSecHybridInfo.AutoEllipsis = true;
            lblSecHybridInfo.AutoSize = true;
            lblSecHybridInfo.Font = new System.Drawing.Font("Arial", 10F);
            lblSecHybridInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecHybridInfo.Location = new System.Drawing.Point(96, 48);
            lblSecHybridInfo.MaximumSize = new System.Drawing.Size(700, 0);
            lblSecHybridInfo.Name = "lblSecHybridInfo";
            lblSecHybridInfo.Size = new System.Drawing.Size(657, 16);
            lblSecHybridInfo.TabIndex = 104;
            lblSecHybridInfo.Text = "Hybrid Backup allows you to store the latest version of your backup on a local dri" +
    "ve for quick reference.";
            //
            // lblSecHybrid
            //
            lblSecHybrid.AutoSize = true;
            lblSecHybrid.Font = new System.Drawing.Font("Arial", 12F);
            lblSecHybrid.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblSecHybrid.Location = new System.Drawing.Point(80, 16);
            lblSecHybrid.MaximumSize = new System.Drawing.Size(0, 25);
            lblSecHybrid.Name = "lblSecHybrid";
            lblSecHybrid.Size = new System.Drawing.Size(110, 18);
            lblSecHybrid.TabIndex = 102;
            lblSecHybrid.Text = "Hybrid Backup";
            //
            // imgSecHybrid
            //
            imgSecHybrid.BackColor = System.Drawing.Color.Transparent;
            imgSecHybrid.BackgroundImage = ((System.Drawing.Image)(a.GetObject("imgSecHybrid.BackgroundImage")));
            imgSecHybrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            imgSecHybrid.InitialImage = ((System.Drawing.Image)(a.GetObject("imgSecHybrid.InitialImage")));
            imgSecHybrid.Location = new System.Drawing.Point(31, 16);
            imgSecHybrid.Name = "imgSecHybrid";
            imgSecHybrid.Size = new System.Drawing.Size(26, 26);
            imgSecHybrid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            imgSecHybrid.TabIndex = 101;
            imgSecHybrid.TabStop = false;
            //
            // pnlWizThrottleContainer
            //
            pnlWizThrottleContainer.BackColor = System.Drawing.Color.White;
            pnlWizThrottleContainer.Controls.Add(this.ImgWizThrottle);
            pnlWizThrottleContainer.Controls.Add(this.lblThrottleSpeedWizInfo);
            pnlWizThrottleContainer.Controls.Add(this.ckbThrottleEnableWIzard);
            pnlWizThrottleContainer.Controls.Add(this.lblThrottleInfoWizard);
            pnlWizThrottleContainer.Controls.Add(this.ddlThrottleSpeedWiz);
            pnlWizThrottleContainer.Font = new System.Drawing.Font("Arial", 12F);
            pnlWizThrottleContainer.Location = new System.Drawing.Point(0, 349);
            pnlWizThrottleContainer.Name = "pnlWizThrottleContainer";
            pnlWizThrottleContainer.Size = new System.Drawing.Size(848, 112);
            pnlWizThrottleContainer.TabIndex = 101;
            //
            // ImgWizThrottle
            //
            ImgWizThrottle.BackColor = System.Drawing.Color.Transparent;
            ImgWizThrottle.BackgroundImage = ((System.Drawing.Image)(a.GetObject("ImgWizThrottle.BackgroundImage")));
            ImgWizThrottle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ImgWizThrottle.InitialImage = ((System.Drawing.Image)(a.GetObject("ImgWizThrottle.InitialImage")));
            ImgWizThrottle.Location = new System.Drawing.Point(31, 16);
            ImgWizThrottle.Name = "ImgWizThrottle";
            ImgWizThrottle.Size = new System.Drawing.Size(26, 26);
            ImgWizThrottle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            ImgWizThrottle.TabIndex = 101;
            ImgWizThrottle.TabStop = false;
            //
            // lblThrottleSpeedWizInfo
            //
            lblThrottleSpeedWizInfo.AutoSize = true;
            lblThrottleSpeedWizInfo.Font = new System.Drawing.Font("Arial", 10F);
            lblThrottleSpeedWizInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblThrottleSpeedWizInfo.Location = new System.Drawing.Point(96, 80);
            lblThrottleSpeedWizInfo.Name = "lblThrottleSpeedWizInfo";
            lblThrottleSpeedWizInfo.Size = new System.Drawing.Size(154, 16);
            lblThrottleSpeedWizInfo.TabIndex = 100;
            lblThrottleSpeedWizInfo.Text = "Throttle Upload Speed:";
            lblThrottleSpeedWizInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ckbThrottleEnableWIzard
            //
            ckbThrottleEnableWIzard.AutoSize = true;
            ckbThrottleEnableWIzard.Font = new System.Drawing.Font("Arial", 12F);
            ckbThrottleEnableWIzard.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ckbThrottleEnableWIzard.Location = new System.Drawing.Point(65, 17);
            ckbThrottleEnableWIzard.Name = "ckbThrottleEnableWIzard";
            ckbThrottleEnableWIzard.Size = new System.Drawing.Size(224, 22);
            ckbThrottleEnableWIzard.TabIndex = 28;
            ckbThrottleEnableWIzard.Text = "Enable Bandwidth Throttling ";
            ckbThrottleEnableWIzard.UseVisualStyleBackColor = true;
            ckbThrottleEnableWIzard.CheckedChanged += new System.EventHandler(ckbThrottleEnableWIzard_CheckedChanged);
            //
            // lblThrottleInfoWizard
            //
            lblThrottleInfoWizard.AutoSize = true;
            lblThrottleInfoWizard.Font = new System.Drawing.Font("Arial", 10F);
            lblThrottleInfoWizard.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            lblThrottleInfoWizard.Location = new System.Drawing.Point(96, 49);
            lblThrottleInfoWizard.Name = "lblThrottleInfoWizard";
        }
    }
}
