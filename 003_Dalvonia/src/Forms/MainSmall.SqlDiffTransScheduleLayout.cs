/*
 * Lays out the differential and log schedule controls, temp-path settings and welcome panel.
 */
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Private Methods

        #region Initialization

        /// <summary>
        /// Daily and weekly schedule panels start hidden; the every-few-hours panels stay visible.
        /// </summary>
        private void InitializeComponentPart9()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainSmall));
            this.pnlTransEveryHours.Controls.Add(this.cmbRunEveryMinsTrans);
            this.pnlTransEveryHours.Controls.Add(this.lblRunEveryTransSeperator);
            this.pnlTransEveryHours.Controls.Add(this.lblRunEveryTransHours);
            this.pnlTransEveryHours.Controls.Add(this.cmbRunEveryHoursTrans);
            this.pnlTransEveryHours.Controls.Add(this.lblRunEveryTrans);
            this.pnlTransEveryHours.Location = new System.Drawing.Point(8, 86);
            this.pnlTransEveryHours.Name = "pnlTransEveryHours";
            this.pnlTransEveryHours.Size = new System.Drawing.Size(388, 86);
            this.pnlTransEveryHours.TabIndex = 11;
            // 
            // cbTueTran
            // 
            this.cbTueTran.AutoSize = true;
            this.cbTueTran.Checked = true;
            this.cbTueTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTueTran.Location = new System.Drawing.Point(80, 63);
            this.cbTueTran.Name = "cbTueTran";
            this.cbTueTran.Size = new System.Drawing.Size(45, 17);
            this.cbTueTran.TabIndex = 14;
            this.cbTueTran.Text = "Tue";
            this.cbTueTran.UseVisualStyleBackColor = true;
            // 
            // cbWedTran
            // 
            this.cbWedTran.AutoSize = true;
            this.cbWedTran.Checked = true;
            this.cbWedTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWedTran.Location = new System.Drawing.Point(132, 63);
            this.cbWedTran.Name = "cbWedTran";
            this.cbWedTran.Size = new System.Drawing.Size(47, 17);
            this.cbWedTran.TabIndex = 13;
            this.cbWedTran.Text = "Wed";
            this.cbWedTran.UseVisualStyleBackColor = true;
            // 
            // cbSunTran
            // 
            this.cbSunTran.AutoSize = true;
            this.cbSunTran.Checked = true;
            this.cbSunTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSunTran.Location = new System.Drawing.Point(335, 63);
            this.cbSunTran.Name = "cbSunTran";
            this.cbSunTran.Size = new System.Drawing.Size(45, 17);
            this.cbSunTran.TabIndex = 10;
            this.cbSunTran.Text = "Sun";
            this.cbSunTran.UseVisualStyleBackColor = true;
            // 
            // cbThurTran
            // 
            this.cbThurTran.AutoSize = true;
            this.cbThurTran.Checked = true;
            this.cbThurTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThurTran.Location = new System.Drawing.Point(186, 63);
            this.cbThurTran.Name = "cbThurTran";
            this.cbThurTran.Size = new System.Drawing.Size(48, 17);
            this.cbThurTran.TabIndex = 9;
            this.cbThurTran.Text = "Thur";
            this.cbThurTran.UseVisualStyleBackColor = true;
            // 
            // cbSatTran
            // 
            this.cbSatTran.AutoSize = true;
            this.cbSatTran.Checked = true;
            this.cbSatTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSatTran.Location = new System.Drawing.Point(286, 63);
            this.cbSatTran.Name = "cbSatTran";
            this.cbSatTran.Size = new System.Drawing.Size(42, 17);
            this.cbSatTran.TabIndex = 11;
            this.cbSatTran.Text = "Sat";
            this.cbSatTran.UseVisualStyleBackColor = true;
            // 
            // cbMonTran
            // 
            this.cbMonTran.AutoSize = true;
            this.cbMonTran.Checked = true;
            this.cbMonTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMonTran.Location = new System.Drawing.Point(26, 63);
            this.cbMonTran.Name = "cbMonTran";
            this.cbMonTran.Size = new System.Drawing.Size(47, 17);
            this.cbMonTran.TabIndex = 8;
            this.cbMonTran.Text = "Mon";
            this.cbMonTran.UseVisualStyleBackColor = true;
            // 
            // cbFriTran
            // 
            this.cbFriTran.AutoSize = true;
            this.cbFriTran.Checked = true;
            this.cbFriTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFriTran.Location = new System.Drawing.Point(241, 63);
            this.cbFriTran.Name = "cbFriTran";
            this.cbFriTran.Size = new System.Drawing.Size(38, 17);
            this.cbFriTran.TabIndex = 12;
            this.cbFriTran.Text = "Fri";
            this.cbFriTran.UseVisualStyleBackColor = true;
            // 
            // lblFollowingDaysEveryTrans
            // 
            this.lblFollowingDaysEveryTrans.AutoSize = true;
            this.lblFollowingDaysEveryTrans.Location = new System.Drawing.Point(21, 39);
            this.lblFollowingDaysEveryTrans.Name = "lblFollowingDaysEveryTrans";
            this.lblFollowingDaysEveryTrans.Size = new System.Drawing.Size(110, 13);
            this.lblFollowingDaysEveryTrans.TabIndex = 7;
            this.lblFollowingDaysEveryTrans.Text = "on the following days:";
            // 
            // lblRunEveryTransMins
            // 
            this.lblRunEveryTransMins.AutoSize = true;
            this.lblRunEveryTransMins.Location = new System.Drawing.Point(246, 9);
            this.lblRunEveryTransMins.Name = "lblRunEveryTransMins";
            this.lblRunEveryTransMins.Size = new System.Drawing.Size(29, 13);
            this.lblRunEveryTransMins.TabIndex = 6;
            this.lblRunEveryTransMins.Text = "Mins";
            // 
            // cmbRunEveryMinsTrans
            // 
            this.cmbRunEveryMinsTrans.FormattingEnabled = true;
            this.cmbRunEveryMinsTrans.Location = new System.Drawing.Point(198, 5);
            this.cmbRunEveryMinsTrans.Name = "cmbRunEveryMinsTrans";
            this.cmbRunEveryMinsTrans.Size = new System.Drawing.Size(40, 20);
            this.cmbRunEveryMinsTrans.TabIndex = 5;
            // 
            // lblRunEveryTransSeperator
            // 
            this.lblRunEveryTransSeperator.AutoSize = true;
            this.lblRunEveryTransSeperator.Location = new System.Drawing.Point(182, 8);
            this.lblRunEveryTransSeperator.Name = "lblRunEveryTransSeperator";
            this.lblRunEveryTransSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunEveryTransSeperator.TabIndex = 4;
            this.lblRunEveryTransSeperator.Text = ":";
            // 
            // lblRunEveryTransHours
            // 
            this.lblRunEveryTransHours.AutoSize = true;
            this.lblRunEveryTransHours.Location = new System.Drawing.Point(142, 8);
            this.lblRunEveryTransHours.Name = "lblRunEveryTransHours";
            this.lblRunEveryTransHours.Size = new System.Drawing.Size(33, 13);
            this.lblRunEveryTransHours.TabIndex = 3;
            this.lblRunEveryTransHours.Text = "Hours";
            // 
            // cmbRunEveryHoursTrans
            // 
            this.cmbRunEveryHoursTrans.FormattingEnabled = true;
            this.cmbRunEveryHoursTrans.Location = new System.Drawing.Point(99, 5);
            this.cmbRunEveryHoursTrans.Name = "cmbRunEveryHoursTrans";
            this.cmbRunEveryHoursTrans.Size = new System.Drawing.Size(37, 20);
            this.cmbRunEveryHoursTrans.TabIndex = 2;
            // 
            // lblRunEveryTrans
            // 
            this.lblRunEveryTrans.AutoSize = true;
            this.lblRunEveryTrans.Location = new System.Drawing.Point(21, 8);
            this.lblRunEveryTrans.Name = "lblRunEveryTrans";
            this.lblRunEveryTrans.Size = new System.Drawing.Size(55, 13);
            this.lblRunEveryTrans.TabIndex = 0;
            this.lblRunEveryTrans.Text = "Run Every";
            // 
            // pnlTransWeekly
            // 
            this.pnlTransWeekly.Controls.Add(this.cmbRunWeeklyAMPMTrans);
            this.pnlTransWeekly.Controls.Add(this.cmbRunWeeklyMinsTrans);
            this.pnlTransWeekly.Controls.Add(this.lblRunWeeklyTransSeperator);
            this.pnlTransWeekly.Controls.Add(this.cmbRunWeeklyHoursTrans);
            this.pnlTransWeekly.Controls.Add(this.cbTueWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.cbWedWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.cbSunWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.cbThurWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.cbSatWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.lblRunWeeklyAtTrans);
            this.pnlTransWeekly.Controls.Add(this.cbMonWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.cbFriWeeklyTran);
            this.pnlTransWeekly.Controls.Add(this.lblFollowingDaysWeeklyTrans);
            this.pnlTransWeekly.Location = new System.Drawing.Point(14, 225);
            this.pnlTransWeekly.Name = "pnlTransWeekly";
            this.pnlTransWeekly.Size = new System.Drawing.Size(388, 85);
            this.pnlTransWeekly.TabIndex = 15;
            this.pnlTransWeekly.Visible = false;
            // 
            // cmbRunWeeklyAMPMTrans
            // 
            this.cmbRunWeeklyAMPMTrans.FormattingEnabled = true;
            this.cmbRunWeeklyAMPMTrans.Location = new System.Drawing.Point(239, 7);
            this.cmbRunWeeklyAMPMTrans.Name = "cmbRunWeeklyAMPMTrans";
            this.cmbRunWeeklyAMPMTrans.Size = new System.Drawing.Size(45, 20);
            this.cmbRunWeeklyAMPMTrans.TabIndex = 19;
            // 
            // cmbRunWeeklyMinsTrans
            // 
            this.cmbRunWeeklyMinsTrans.FormattingEnabled = true;
            this.cmbRunWeeklyMinsTrans.Location = new System.Drawing.Point(189, 7);
            this.cmbRunWeeklyMinsTrans.Name = "cmbRunWeeklyMinsTrans";
            this.cmbRunWeeklyMinsTrans.Size = new System.Drawing.Size(40, 20);
            this.cmbRunWeeklyMinsTrans.TabIndex = 18;
            // 
            // lblRunWeeklyTransSeperator
            // 
            this.lblRunWeeklyTransSeperator.AutoSize = true;
            this.lblRunWeeklyTransSeperator.Location = new System.Drawing.Point(173, 10);
            this.lblRunWeeklyTransSeperator.Name = "lblRunWeeklyTransSeperator";
            this.lblRunWeeklyTransSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunWeeklyTransSeperator.TabIndex = 17;
            this.lblRunWeeklyTransSeperator.Text = ":";
            // 
            // cmbRunWeeklyHoursTrans
            // 
            this.cmbRunWeeklyHoursTrans.FormattingEnabled = true;
            this.cmbRunWeeklyHoursTrans.Location = new System.Drawing.Point(130, 7);
            this.cmbRunWeeklyHoursTrans.Name = "cmbRunWeeklyHoursTrans";
            this.cmbRunWeeklyHoursTrans.Size = new System.Drawing.Size(37, 20);
            this.cmbRunWeeklyHoursTrans.TabIndex = 16;
            // 
            // cbTueWeeklyTran
            // 
            this.cbTueWeeklyTran.AutoSize = true;
            this.cbTueWeeklyTran.Checked = true;
            this.cbTueWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTueWeeklyTran.Location = new System.Drawing.Point(80, 62);
            this.cbTueWeeklyTran.Name = "cbTueWeeklyTran";
            this.cbTueWeeklyTran.Size = new System.Drawing.Size(45, 17);
            this.cbTueWeeklyTran.TabIndex = 14;
            this.cbTueWeeklyTran.Text = "Tue";
            this.cbTueWeeklyTran.UseVisualStyleBackColor = true;
            // 
            // cbWedWeeklyTran
            // 
            this.cbWedWeeklyTran.AutoSize = true;
            this.cbWedWeeklyTran.Checked = true;
            this.cbWedWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWedWeeklyTran.Location = new System.Drawing.Point(132, 62);
            this.cbWedWeeklyTran.Name = "cbWedWeeklyTran";
            this.cbWedWeeklyTran.Size = new System.Drawing.Size(47, 17);
            this.cbWedWeeklyTran.TabIndex = 13;
            this.cbWedWeeklyTran.Text = "Wed";
            this.cbWedWeeklyTran.UseVisualStyleBackColor = true;
            this.cbWedWeeklyTran.CheckedChanged += new System.EventHandler(this.cbWedWeeklyTran_CheckedChanged);
            // 
            // cbSunWeeklyTran
            // 
            this.cbSunWeeklyTran.AutoSize = true;
            this.cbSunWeeklyTran.Checked = true;
            this.cbSunWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSunWeeklyTran.Location = new System.Drawing.Point(335, 62);
            this.cbSunWeeklyTran.Name = "cbSunWeeklyTran";
            this.cbSunWeeklyTran.Size = new System.Drawing.Size(45, 17);
            this.cbSunWeeklyTran.TabIndex = 10;
            this.cbSunWeeklyTran.Text = "Sun";
            this.cbSunWeeklyTran.UseVisualStyleBackColor = true;
            this.cbSunWeeklyTran.CheckedChanged += new System.EventHandler(this.cbSunWeeklyTran_CheckedChanged);
            // 
            // cbThurWeeklyTran
            // 
            this.cbThurWeeklyTran.AutoSize = true;
            this.cbThurWeeklyTran.Checked = true;
            this.cbThurWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThurWeeklyTran.Location = new System.Drawing.Point(186, 62);
            this.cbThurWeeklyTran.Name = "cbThurWeeklyTran";
            this.cbThurWeeklyTran.Size = new System.Drawing.Size(48, 17);
            this.cbThurWeeklyTran.TabIndex = 9;
            this.cbThurWeeklyTran.Text = "Thur";
            this.cbThurWeeklyTran.UseVisualStyleBackColor = true;
            this.cbThurWeeklyTran.CheckedChanged += new System.EventHandler(this.cbThurWeeklyTran_CheckedChanged);
            // 
            // cbSatWeeklyTran
            // 
            this.cbSatWeeklyTran.AutoSize = true;
            this.cbSatWeeklyTran.Checked = true;
            this.cbSatWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSatWeeklyTran.Location = new System.Drawing.Point(286, 62);
            this.cbSatWeeklyTran.Name = "cbSatWeeklyTran";
            this.cbSatWeeklyTran.Size = new System.Drawing.Size(42, 17);
            this.cbSatWeeklyTran.TabIndex = 11;
            this.cbSatWeeklyTran.Text = "Sat";
            this.cbSatWeeklyTran.UseVisualStyleBackColor = true;
            this.cbSatWeeklyTran.CheckedChanged += new System.EventHandler(this.cbSatWeeklyTran_CheckedChanged);
            // 
            // lblRunWeeklyAtTrans
            // 
            this.lblRunWeeklyAtTrans.AutoSize = true;
            this.lblRunWeeklyAtTrans.Location = new System.Drawing.Point(22, 9);
            this.lblRunWeeklyAtTrans.Name = "lblRunWeeklyAtTrans";
            this.lblRunWeeklyAtTrans.Size = new System.Drawing.Size(74, 13);
            this.lblRunWeeklyAtTrans.TabIndex = 7;
            this.lblRunWeeklyAtTrans.Text = "Run Weekly at";
            // 
            // cbMonWeeklyTran
            // 
            this.cbMonWeeklyTran.AutoSize = true;
            this.cbMonWeeklyTran.Checked = true;
            this.cbMonWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMonWeeklyTran.Location = new System.Drawing.Point(26, 62);
            this.cbMonWeeklyTran.Name = "cbMonWeeklyTran";
            this.cbMonWeeklyTran.Size = new System.Drawing.Size(47, 17);
            this.cbMonWeeklyTran.TabIndex = 8;
            this.cbMonWeeklyTran.Text = "Mon";
            this.cbMonWeeklyTran.UseVisualStyleBackColor = true;
            this.cbMonWeeklyTran.CheckedChanged += new System.EventHandler(this.cbMonWeeklyTran_CheckedChanged);
            // 
            // cbFriWeeklyTran
            // 
            this.cbFriWeeklyTran.AutoSize = true;
            this.cbFriWeeklyTran.Checked = true;
            this.cbFriWeeklyTran.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFriWeeklyTran.Location = new System.Drawing.Point(241, 62);
            this.cbFriWeeklyTran.Name = "cbFriWeeklyTran";
            this.cbFriWeeklyTran.Size = new System.Drawing.Size(38, 17);
            this.cbFriWeeklyTran.TabIndex = 12;
            this.cbFriWeeklyTran.Text = "Fri";
            this.cbFriWeeklyTran.UseVisualStyleBackColor = true;
            this.cbFriWeeklyTran.CheckedChanged += new System.EventHandler(this.cbFriWeeklyTran_CheckedChanged);
            // 
            // lblFollowingDaysWeeklyTrans
            // 
            this.lblFollowingDaysWeeklyTrans.AutoSize = true;
            this.lblFollowingDaysWeeklyTrans.Location = new System.Drawing.Point(23, 39);
            this.lblFollowingDaysWeeklyTrans.Name = "lblFollowingDaysWeeklyTrans";
            this.lblFollowingDaysWeeklyTrans.Size = new System.Drawing.Size(110, 13);
            this.lblFollowingDaysWeeklyTrans.TabIndex = 7;
            this.lblFollowingDaysWeeklyTrans.Text = "on the following days:";
            // 
            // cbTrans
            // 
            this.cbTrans.AutoSize = true;
            this.cbTrans.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold);
            this.cbTrans.Location = new System.Drawing.Point(9, -1);
            this.cbTrans.Name = "cbTrans";
            this.cbTrans.Size = new System.Drawing.Size(160, 16);
            this.cbTrans.TabIndex = 35;
            this.cbTrans.Text = "Transactional Log (Optional)";
            this.cbTrans.UseVisualStyleBackColor = true;
            this.cbTrans.CheckedChanged += new System.EventHandler(this.cbTrans_CheckedChanged);
            // 
            // rbRunWeeklyTrans
            // 
            this.rbRunWeeklyTrans.AutoSize = true;
            this.rbRunWeeklyTrans.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunWeeklyTrans.Location = new System.Drawing.Point(8, 201);
            this.rbRunWeeklyTrans.Name = "rbRunWeeklyTrans";
            this.rbRunWeeklyTrans.Size = new System.Drawing.Size(80, 17);
            this.rbRunWeeklyTrans.TabIndex = 14;
            this.rbRunWeeklyTrans.Text = "Run Weekly";
            this.rbRunWeeklyTrans.UseVisualStyleBackColor = true;
            this.rbRunWeeklyTrans.CheckedChanged += new System.EventHandler(this.rbRunWeeklyTrans_CheckedChanged);
            // 
            // pnlTransDaily
            // 
            this.pnlTransDaily.Controls.Add(this.cmbRunDailyAMPMTrans);
            this.pnlTransDaily.Controls.Add(this.cmbRunDailyMinsTrans);
            this.pnlTransDaily.Controls.Add(this.lblRunDailyTransSeperator);
            this.pnlTransDaily.Controls.Add(this.cmbRunDailyHoursTrans);
            this.pnlTransDaily.Controls.Add(this.lblRunDailyAtTrans);
            this.pnlTransDaily.Location = new System.Drawing.Point(13, 153);
            this.pnlTransDaily.Name = "pnlTransDaily";
            this.pnlTransDaily.Size = new System.Drawing.Size(388, 43);
            this.pnlTransDaily.TabIndex = 13;
            this.pnlTransDaily.Visible = false;
            // 
            // cmbRunDailyAMPMTrans
            // 
            this.cmbRunDailyAMPMTrans.FormattingEnabled = true;
            this.cmbRunDailyAMPMTrans.Location = new System.Drawing.Point(222, 5);
            this.cmbRunDailyAMPMTrans.Name = "cmbRunDailyAMPMTrans";
            this.cmbRunDailyAMPMTrans.Size = new System.Drawing.Size(45, 20);
            this.cmbRunDailyAMPMTrans.TabIndex = 6;
            // 
            // cmbRunDailyMinsTrans
            // 
            this.cmbRunDailyMinsTrans.FormattingEnabled = true;
            this.cmbRunDailyMinsTrans.Location = new System.Drawing.Point(170, 5);
            this.cmbRunDailyMinsTrans.Name = "cmbRunDailyMinsTrans";
            this.cmbRunDailyMinsTrans.Size = new System.Drawing.Size(40, 20);
            this.cmbRunDailyMinsTrans.TabIndex = 5;
            // 
            // lblRunDailyTransSeperator
            // 
            this.lblRunDailyTransSeperator.AutoSize = true;
            this.lblRunDailyTransSeperator.Location = new System.Drawing.Point(154, 8);
            this.lblRunDailyTransSeperator.Name = "lblRunDailyTransSeperator";
            this.lblRunDailyTransSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunDailyTransSeperator.TabIndex = 4;
            this.lblRunDailyTransSeperator.Text = ":";
            // 
            // cmbRunDailyHoursTrans
            // 
            this.cmbRunDailyHoursTrans.FormattingEnabled = true;
            this.cmbRunDailyHoursTrans.Location = new System.Drawing.Point(112, 5);
            this.cmbRunDailyHoursTrans.Name = "cmbRunDailyHoursTrans";
            this.cmbRunDailyHoursTrans.Size = new System.Drawing.Size(37, 20);
            this.cmbRunDailyHoursTrans.TabIndex = 2;
            // 
            // lblRunDailyAtTrans
            // 
            this.lblRunDailyAtTrans.AutoSize = true;
            this.lblRunDailyAtTrans.Location = new System.Drawing.Point(23, 8);
            this.lblRunDailyAtTrans.Name = "lblRunDailyAtTrans";
            this.lblRunDailyAtTrans.Size = new System.Drawing.Size(65, 13);
            this.lblRunDailyAtTrans.TabIndex = 0;
            this.lblRunDailyAtTrans.Text = "Run Daily at";
            // 
            // rbRunDailyTrans
            // 
            this.rbRunDailyTrans.AutoSize = true;
            this.rbRunDailyTrans.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunDailyTrans.Location = new System.Drawing.Point(8, 130);
            this.rbRunDailyTrans.Name = "rbRunDailyTrans";
            this.rbRunDailyTrans.Size = new System.Drawing.Size(71, 17);
            this.rbRunDailyTrans.TabIndex = 12;
            this.rbRunDailyTrans.Text = "Run Daily";
            this.rbRunDailyTrans.UseVisualStyleBackColor = true;
            this.rbRunDailyTrans.CheckedChanged += new System.EventHandler(this.rbRunDailyTrans_CheckedChanged);
            // 
            // rbRunEveryHoursTrans
            // 
            this.rbRunEveryHoursTrans.AutoSize = true;
            this.rbRunEveryHoursTrans.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunEveryHoursTrans.Location = new System.Drawing.Point(8, 30);
            this.rbRunEveryHoursTrans.Name = "rbRunEveryHoursTrans";
            this.rbRunEveryHoursTrans.Size = new System.Drawing.Size(124, 17);
            this.rbRunEveryHoursTrans.TabIndex = 10;
            this.rbRunEveryHoursTrans.Text = "Run Every Few Hours";
            this.rbRunEveryHoursTrans.UseVisualStyleBackColor = true;
            this.rbRunEveryHoursTrans.CheckedChanged += new System.EventHandler(this.rbRunEveryHoursTrans_CheckedChanged);
            // 
            // gbDiffDB
            // 
            this.gbDiffDB.Controls.Add(this.pnlDiffWeekly);
            this.gbDiffDB.Controls.Add(this.rbRunWeeklyDiff);
            this.gbDiffDB.Controls.Add(this.pnlDiffDaily);
            this.gbDiffDB.Controls.Add(this.rbRunDailyDiff);
            this.gbDiffDB.Controls.Add(this.pnlDiffEveryHours);
            this.gbDiffDB.Controls.Add(this.cbDBDiff);
            this.gbDiffDB.Controls.Add(this.rbRunEveryHoursDiff);
            this.gbDiffDB.Font = new System.Drawing.Font("Arial", 7F);
            this.gbDiffDB.Location = new System.Drawing.Point(0, 234);
            this.gbDiffDB.Name = "gbDiffDB";
            this.gbDiffDB.Size = new System.Drawing.Size(418, 318);
            this.gbDiffDB.TabIndex = 32;
            this.gbDiffDB.TabStop = false;
            // 
            // pnlDiffWeekly
            // 
            this.pnlDiffWeekly.Controls.Add(this.cmbRunWeeklyAMPMDiff);
            this.pnlDiffWeekly.Controls.Add(this.cmbRunWeeklyMinsDiff);
            this.pnlDiffWeekly.Controls.Add(this.lblRunWeeklyDiffSeperator);
            this.pnlDiffWeekly.Controls.Add(this.cmbRunWeeklyHoursDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbTueRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbWedRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbSunRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbThurRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbSatRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.lblRunWeeklyAtDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbMonRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.cbFriRunWeeklyDiff);
            this.pnlDiffWeekly.Controls.Add(this.lblFollowingDaysWeeklyDiff);
            this.pnlDiffWeekly.Location = new System.Drawing.Point(14, 223);
            this.pnlDiffWeekly.Name = "pnlDiffWeekly";
            this.pnlDiffWeekly.Size = new System.Drawing.Size(386, 84);
            this.pnlDiffWeekly.TabIndex = 15;
            this.pnlDiffWeekly.Visible = false;
            // 
            // cmbRunWeeklyAMPMDiff
            // 
            this.cmbRunWeeklyAMPMDiff.FormattingEnabled = true;
            this.cmbRunWeeklyAMPMDiff.Location = new System.Drawing.Point(238, 7);
            this.cmbRunWeeklyAMPMDiff.Name = "cmbRunWeeklyAMPMDiff";
            this.cmbRunWeeklyAMPMDiff.Size = new System.Drawing.Size(45, 20);
            this.cmbRunWeeklyAMPMDiff.TabIndex = 19;
            // 
            // cmbRunWeeklyMinsDiff
            // 
            this.cmbRunWeeklyMinsDiff.FormattingEnabled = true;
            this.cmbRunWeeklyMinsDiff.Location = new System.Drawing.Point(188, 7);
            this.cmbRunWeeklyMinsDiff.Name = "cmbRunWeeklyMinsDiff";
            this.cmbRunWeeklyMinsDiff.Size = new System.Drawing.Size(40, 20);
            this.cmbRunWeeklyMinsDiff.TabIndex = 18;
            // 
            // lblRunWeeklyDiffSeperator
            // 
            this.lblRunWeeklyDiffSeperator.AutoSize = true;
            this.lblRunWeeklyDiffSeperator.Location = new System.Drawing.Point(172, 10);
            this.lblRunWeeklyDiffSeperator.Name = "lblRunWeeklyDiffSeperator";
            this.lblRunWeeklyDiffSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunWeeklyDiffSeperator.TabIndex = 17;
            this.lblRunWeeklyDiffSeperator.Text = ":";
            // 
            // cmbRunWeeklyHoursDiff
            // 
            this.cmbRunWeeklyHoursDiff.FormattingEnabled = true;
            this.cmbRunWeeklyHoursDiff.Location = new System.Drawing.Point(129, 7);
            this.cmbRunWeeklyHoursDiff.Name = "cmbRunWeeklyHoursDiff";
            this.cmbRunWeeklyHoursDiff.Size = new System.Drawing.Size(37, 20);
            this.cmbRunWeeklyHoursDiff.TabIndex = 16;
            // 
            // cbTueRunWeeklyDiff
            // 
            this.cbTueRunWeeklyDiff.AutoSize = true;
            this.cbTueRunWeeklyDiff.Checked = true;
            this.cbTueRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTueRunWeeklyDiff.Location = new System.Drawing.Point(81, 62);
            this.cbTueRunWeeklyDiff.Name = "cbTueRunWeeklyDiff";
            this.cbTueRunWeeklyDiff.Size = new System.Drawing.Size(45, 17);
            this.cbTueRunWeeklyDiff.TabIndex = 14;
            this.cbTueRunWeeklyDiff.Text = "Tue";
            this.cbTueRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // cbWedRunWeeklyDiff
            // 
            this.cbWedRunWeeklyDiff.AutoSize = true;
            this.cbWedRunWeeklyDiff.Checked = true;
            this.cbWedRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWedRunWeeklyDiff.Location = new System.Drawing.Point(133, 62);
            this.cbWedRunWeeklyDiff.Name = "cbWedRunWeeklyDiff";
            this.cbWedRunWeeklyDiff.Size = new System.Drawing.Size(47, 17);
            this.cbWedRunWeeklyDiff.TabIndex = 13;
            this.cbWedRunWeeklyDiff.Text = "Wed";
            this.cbWedRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // cbSunRunWeeklyDiff
            // 
            this.cbSunRunWeeklyDiff.AutoSize = true;
            this.cbSunRunWeeklyDiff.Checked = true;
            this.cbSunRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSunRunWeeklyDiff.Location = new System.Drawing.Point(336, 62);
            this.cbSunRunWeeklyDiff.Name = "cbSunRunWeeklyDiff";
            this.cbSunRunWeeklyDiff.Size = new System.Drawing.Size(45, 17);
            this.cbSunRunWeeklyDiff.TabIndex = 10;
            this.cbSunRunWeeklyDiff.Text = "Sun";
            this.cbSunRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // cbThurRunWeeklyDiff
            // 
            this.cbThurRunWeeklyDiff.AutoSize = true;
            this.cbThurRunWeeklyDiff.Checked = true;
            this.cbThurRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThurRunWeeklyDiff.Location = new System.Drawing.Point(187, 62);
            this.cbThurRunWeeklyDiff.Name = "cbThurRunWeeklyDiff";
            this.cbThurRunWeeklyDiff.Size = new System.Drawing.Size(48, 17);
            this.cbThurRunWeeklyDiff.TabIndex = 9;
            this.cbThurRunWeeklyDiff.Text = "Thur";
            this.cbThurRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // cbSatRunWeeklyDiff
            // 
            this.cbSatRunWeeklyDiff.AutoSize = true;
            this.cbSatRunWeeklyDiff.Checked = true;
            this.cbSatRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSatRunWeeklyDiff.Location = new System.Drawing.Point(287, 62);
            this.cbSatRunWeeklyDiff.Name = "cbSatRunWeeklyDiff";
            this.cbSatRunWeeklyDiff.Size = new System.Drawing.Size(42, 17);
            this.cbSatRunWeeklyDiff.TabIndex = 11;
            this.cbSatRunWeeklyDiff.Text = "Sat";
            this.cbSatRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // lblRunWeeklyAtDiff
            // 
            this.lblRunWeeklyAtDiff.AutoSize = true;
            this.lblRunWeeklyAtDiff.Location = new System.Drawing.Point(22, 9);
            this.lblRunWeeklyAtDiff.Name = "lblRunWeeklyAtDiff";
            this.lblRunWeeklyAtDiff.Size = new System.Drawing.Size(74, 13);
            this.lblRunWeeklyAtDiff.TabIndex = 7;
            this.lblRunWeeklyAtDiff.Text = "Run Weekly at";
            // 
            // cbMonRunWeeklyDiff
            // 
            this.cbMonRunWeeklyDiff.AutoSize = true;
            this.cbMonRunWeeklyDiff.Checked = true;
            this.cbMonRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMonRunWeeklyDiff.Location = new System.Drawing.Point(27, 62);
            this.cbMonRunWeeklyDiff.Name = "cbMonRunWeeklyDiff";
            this.cbMonRunWeeklyDiff.Size = new System.Drawing.Size(47, 17);
            this.cbMonRunWeeklyDiff.TabIndex = 8;
            this.cbMonRunWeeklyDiff.Text = "Mon";
            this.cbMonRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // cbFriRunWeeklyDiff
            // 
            this.cbFriRunWeeklyDiff.AutoSize = true;
            this.cbFriRunWeeklyDiff.Checked = true;
            this.cbFriRunWeeklyDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFriRunWeeklyDiff.Location = new System.Drawing.Point(242, 62);
            this.cbFriRunWeeklyDiff.Name = "cbFriRunWeeklyDiff";
            this.cbFriRunWeeklyDiff.Size = new System.Drawing.Size(38, 17);
            this.cbFriRunWeeklyDiff.TabIndex = 12;
            this.cbFriRunWeeklyDiff.Text = "Fri";
            this.cbFriRunWeeklyDiff.UseVisualStyleBackColor = true;
            // 
            // lblFollowingDaysWeeklyDiff
            // 
            this.lblFollowingDaysWeeklyDiff.AutoSize = true;
            this.lblFollowingDaysWeeklyDiff.Location = new System.Drawing.Point(22, 37);
            this.lblFollowingDaysWeeklyDiff.Name = "lblFollowingDaysWeeklyDiff";
            this.lblFollowingDaysWeeklyDiff.Size = new System.Drawing.Size(110, 13);
            this.lblFollowingDaysWeeklyDiff.TabIndex = 7;
            this.lblFollowingDaysWeeklyDiff.Text = "on the following days:";
            // 
            // rbRunWeeklyDiff
            // 
            this.rbRunWeeklyDiff.AutoSize = true;
            this.rbRunWeeklyDiff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunWeeklyDiff.Location = new System.Drawing.Point(8, 199);
            this.rbRunWeeklyDiff.Name = "rbRunWeeklyDiff";
            this.rbRunWeeklyDiff.Size = new System.Drawing.Size(80, 17);
            this.rbRunWeeklyDiff.TabIndex = 14;
            this.rbRunWeeklyDiff.Text = "Run Weekly";
            this.rbRunWeeklyDiff.UseVisualStyleBackColor = true;
            this.rbRunWeeklyDiff.CheckedChanged += new System.EventHandler(this.rbRunWeeklyDiff_CheckedChanged);
            // 
            // pnlDiffDaily
            // 
            this.pnlDiffDaily.Controls.Add(this.cmbRunDailyAMPMDiff);
            this.pnlDiffDaily.Controls.Add(this.cmbRunDailyMinsDiff);
            this.pnlDiffDaily.Controls.Add(this.lblRunDailyDiffSeperator);
            this.pnlDiffDaily.Controls.Add(this.cmbRunDailyHoursDiff);
            this.pnlDiffDaily.Controls.Add(this.lblRunDailyAtDiff);
            this.pnlDiffDaily.Location = new System.Drawing.Point(13, 152);
            this.pnlDiffDaily.Name = "pnlDiffDaily";
            this.pnlDiffDaily.Size = new System.Drawing.Size(387, 43);
            this.pnlDiffDaily.TabIndex = 13;
            this.pnlDiffDaily.Visible = false;
            // 
            // cmbRunDailyAMPMDiff
            // 
            this.cmbRunDailyAMPMDiff.FormattingEnabled = true;
            this.cmbRunDailyAMPMDiff.Location = new System.Drawing.Point(222, 5);
            this.cmbRunDailyAMPMDiff.Name = "cmbRunDailyAMPMDiff";
            this.cmbRunDailyAMPMDiff.Size = new System.Drawing.Size(45, 20);
            this.cmbRunDailyAMPMDiff.TabIndex = 6;
            // 
            // cmbRunDailyMinsDiff
            // 
            this.cmbRunDailyMinsDiff.FormattingEnabled = true;
            this.cmbRunDailyMinsDiff.Location = new System.Drawing.Point(170, 5);
            this.cmbRunDailyMinsDiff.Name = "cmbRunDailyMinsDiff";
            this.cmbRunDailyMinsDiff.Size = new System.Drawing.Size(40, 20);
            this.cmbRunDailyMinsDiff.TabIndex = 5;
            // 
            // lblRunDailyDiffSeperator
            // 
            this.lblRunDailyDiffSeperator.AutoSize = true;
            this.lblRunDailyDiffSeperator.Location = new System.Drawing.Point(153, 8);
            this.lblRunDailyDiffSeperator.Name = "lblRunDailyDiffSeperator";
            this.lblRunDailyDiffSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunDailyDiffSeperator.TabIndex = 4;
            this.lblRunDailyDiffSeperator.Text = ":";
            // 
            // cmbRunDailyHoursDiff
            // 
            this.cmbRunDailyHoursDiff.FormattingEnabled = true;
            this.cmbRunDailyHoursDiff.Location = new System.Drawing.Point(112, 5);
            this.cmbRunDailyHoursDiff.Name = "cmbRunDailyHoursDiff";
            this.cmbRunDailyHoursDiff.Size = new System.Drawing.Size(37, 20);
            this.cmbRunDailyHoursDiff.TabIndex = 2;
            // 
            // lblRunDailyAtDiff
            // 
            this.lblRunDailyAtDiff.AutoSize = true;
            this.lblRunDailyAtDiff.Location = new System.Drawing.Point(23, 8);
            this.lblRunDailyAtDiff.Name = "lblRunDailyAtDiff";
            this.lblRunDailyAtDiff.Size = new System.Drawing.Size(65, 13);
            this.lblRunDailyAtDiff.TabIndex = 0;
            this.lblRunDailyAtDiff.Text = "Run Daily at";
            // 
            // rbRunDailyDiff
            // 
            this.rbRunDailyDiff.AutoSize = true;
            this.rbRunDailyDiff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunDailyDiff.Location = new System.Drawing.Point(8, 129);
            this.rbRunDailyDiff.Name = "rbRunDailyDiff";
            this.rbRunDailyDiff.Size = new System.Drawing.Size(71, 17);
            this.rbRunDailyDiff.TabIndex = 12;
            this.rbRunDailyDiff.Text = "Run Daily";
            this.rbRunDailyDiff.UseVisualStyleBackColor = true;
            this.rbRunDailyDiff.CheckedChanged += new System.EventHandler(this.rbRunDailyDiff_CheckedChanged);
            // 
            // pnlDiffEveryHours
            // 
            this.pnlDiffEveryHours.Controls.Add(this.cbTueDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbWedDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbSunDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbThurDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbSatDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbMonDiff);
            this.pnlDiffEveryHours.Controls.Add(this.cbFriDiff);
            this.pnlDiffEveryHours.Controls.Add(this.lblFollowingDaysEveryDiff);
            this.pnlDiffEveryHours.Controls.Add(this.lblRunEveryDiffMins);
            this.pnlDiffEveryHours.Controls.Add(this.cmbRunEveryMinsDiff);
            this.pnlDiffEveryHours.Controls.Add(this.lblRunEveryFewHoursDiffSeperator);
            this.pnlDiffEveryHours.Controls.Add(this.lblRunEveryDiffHours);
            this.pnlDiffEveryHours.Controls.Add(this.cmbRunEveryHoursDiff);
            this.pnlDiffEveryHours.Controls.Add(this.lblRunEveryDiff);
            this.pnlDiffEveryHours.Location = new System.Drawing.Point(15, 53);
            this.pnlDiffEveryHours.Name = "pnlDiffEveryHours";
            this.pnlDiffEveryHours.Size = new System.Drawing.Size(385, 89);
            this.pnlDiffEveryHours.TabIndex = 11;
            // 
            // cbTueDiff
            // 
            this.cbTueDiff.AutoSize = true;
            this.cbTueDiff.Checked = true;
            this.cbTueDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTueDiff.Location = new System.Drawing.Point(80, 60);
            this.cbTueDiff.Name = "cbTueDiff";
            this.cbTueDiff.Size = new System.Drawing.Size(45, 17);
            this.cbTueDiff.TabIndex = 14;
            this.cbTueDiff.Text = "Tue";
            this.cbTueDiff.UseVisualStyleBackColor = true;
            // 
            // cbWedDiff
            // 
            this.cbWedDiff.AutoSize = true;
            this.cbWedDiff.Checked = true;
            this.cbWedDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWedDiff.Location = new System.Drawing.Point(132, 60);
            this.cbWedDiff.Name = "cbWedDiff";
            this.cbWedDiff.Size = new System.Drawing.Size(47, 17);
            this.cbWedDiff.TabIndex = 13;
            this.cbWedDiff.Text = "Wed";
            this.cbWedDiff.UseVisualStyleBackColor = true;
            // 
            // cbSunDiff
            // 
            this.cbSunDiff.AutoSize = true;
            this.cbSunDiff.Checked = true;
            this.cbSunDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSunDiff.Location = new System.Drawing.Point(335, 60);
            this.cbSunDiff.Name = "cbSunDiff";
            this.cbSunDiff.Size = new System.Drawing.Size(45, 17);
            this.cbSunDiff.TabIndex = 10;
            this.cbSunDiff.Text = "Sun";
            this.cbSunDiff.UseVisualStyleBackColor = true;
            // 
            // cbThurDiff
            // 
            this.cbThurDiff.AutoSize = true;
            this.cbThurDiff.Checked = true;
            this.cbThurDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbThurDiff.Location = new System.Drawing.Point(186, 60);
            this.cbThurDiff.Name = "cbThurDiff";
            this.cbThurDiff.Size = new System.Drawing.Size(48, 17);
            this.cbThurDiff.TabIndex = 9;
            this.cbThurDiff.Text = "Thur";
            this.cbThurDiff.UseVisualStyleBackColor = true;
            // 
            // cbSatDiff
            // 
            this.cbSatDiff.AutoSize = true;
            this.cbSatDiff.Checked = true;
            this.cbSatDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSatDiff.Location = new System.Drawing.Point(286, 60);
            this.cbSatDiff.Name = "cbSatDiff";
            this.cbSatDiff.Size = new System.Drawing.Size(42, 17);
            this.cbSatDiff.TabIndex = 11;
            this.cbSatDiff.Text = "Sat";
            this.cbSatDiff.UseVisualStyleBackColor = true;
            // 
            // cbMonDiff
            // 
            this.cbMonDiff.AutoSize = true;
            this.cbMonDiff.Checked = true;
            this.cbMonDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMonDiff.Location = new System.Drawing.Point(26, 60);
            this.cbMonDiff.Name = "cbMonDiff";
            this.cbMonDiff.Size = new System.Drawing.Size(47, 17);
            this.cbMonDiff.TabIndex = 8;
            this.cbMonDiff.Text = "Mon";
            this.cbMonDiff.UseVisualStyleBackColor = true;
            // 
            // cbFriDiff
            // 
            this.cbFriDiff.AutoSize = true;
            this.cbFriDiff.Checked = true;
            this.cbFriDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFriDiff.Location = new System.Drawing.Point(241, 60);
            this.cbFriDiff.Name = "cbFriDiff";
            this.cbFriDiff.Size = new System.Drawing.Size(38, 17);
            this.cbFriDiff.TabIndex = 12;
            this.cbFriDiff.Text = "Fri";
            this.cbFriDiff.UseVisualStyleBackColor = true;
            // 
            // lblFollowingDaysEveryDiff
            // 
            this.lblFollowingDaysEveryDiff.AutoSize = true;
            this.lblFollowingDaysEveryDiff.Location = new System.Drawing.Point(21, 38);
            this.lblFollowingDaysEveryDiff.Name = "lblFollowingDaysEveryDiff";
            this.lblFollowingDaysEveryDiff.Size = new System.Drawing.Size(110, 13);
            this.lblFollowingDaysEveryDiff.TabIndex = 7;
            this.lblFollowingDaysEveryDiff.Text = "on the following days:";
            // 
            // lblRunEveryDiffMins
            // 
            this.lblRunEveryDiffMins.AutoSize = true;
            this.lblRunEveryDiffMins.Location = new System.Drawing.Point(248, 9);
            this.lblRunEveryDiffMins.Name = "lblRunEveryDiffMins";
            this.lblRunEveryDiffMins.Size = new System.Drawing.Size(29, 13);
            this.lblRunEveryDiffMins.TabIndex = 6;
            this.lblRunEveryDiffMins.Text = "Mins";
            // 
            // cmbRunEveryMinsDiff
            // 
            this.cmbRunEveryMinsDiff.FormattingEnabled = true;
            this.cmbRunEveryMinsDiff.Location = new System.Drawing.Point(201, 5);
            this.cmbRunEveryMinsDiff.Name = "cmbRunEveryMinsDiff";
            this.cmbRunEveryMinsDiff.Size = new System.Drawing.Size(40, 20);
            this.cmbRunEveryMinsDiff.TabIndex = 5;
            // 
            // lblRunEveryFewHoursDiffSeperator
            // 
            this.lblRunEveryFewHoursDiffSeperator.AutoSize = true;
            this.lblRunEveryFewHoursDiffSeperator.Location = new System.Drawing.Point(189, 8);
            this.lblRunEveryFewHoursDiffSeperator.Name = "lblRunEveryFewHoursDiffSeperator";
            this.lblRunEveryFewHoursDiffSeperator.Size = new System.Drawing.Size(10, 13);
            this.lblRunEveryFewHoursDiffSeperator.TabIndex = 4;
            this.lblRunEveryFewHoursDiffSeperator.Text = ":";
            // 
            // lblRunEveryDiffHours
            // 
            this.lblRunEveryDiffHours.AutoSize = true;
            this.lblRunEveryDiffHours.Location = new System.Drawing.Point(148, 8);
            this.lblRunEveryDiffHours.Name = "lblRunEveryDiffHours";
            this.lblRunEveryDiffHours.Size = new System.Drawing.Size(33, 13);
            this.lblRunEveryDiffHours.TabIndex = 3;
            this.lblRunEveryDiffHours.Text = "Hours";
            // 
            // cmbRunEveryHoursDiff
            // 
            this.cmbRunEveryHoursDiff.FormattingEnabled = true;
            this.cmbRunEveryHoursDiff.Location = new System.Drawing.Point(105, 5);
            this.cmbRunEveryHoursDiff.Name = "cmbRunEveryHoursDiff";
            this.cmbRunEveryHoursDiff.Size = new System.Drawing.Size(37, 20);
            this.cmbRunEveryHoursDiff.TabIndex = 2;
            // 
            // lblRunEveryDiff
            // 
            this.lblRunEveryDiff.AutoSize = true;
            this.lblRunEveryDiff.Location = new System.Drawing.Point(21, 8);
            this.lblRunEveryDiff.Name = "lblRunEveryDiff";
            this.lblRunEveryDiff.Size = new System.Drawing.Size(55, 13);
            this.lblRunEveryDiff.TabIndex = 0;
            this.lblRunEveryDiff.Text = "Run Every";
            // 
            // cbDBDiff
            // 
            this.cbDBDiff.AutoSize = true;
            this.cbDBDiff.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Bold);
            this.cbDBDiff.Location = new System.Drawing.Point(9, -1);
            this.cbDBDiff.Name = "cbDBDiff";
            this.cbDBDiff.Size = new System.Drawing.Size(176, 16);
            this.cbDBDiff.TabIndex = 33;
            this.cbDBDiff.Text = "Database Differential (Optional)";
            this.cbDBDiff.UseVisualStyleBackColor = true;
            this.cbDBDiff.CheckedChanged += new System.EventHandler(this.cbDBDiff_CheckedChanged);
            // 
            // rbRunEveryHoursDiff
            // 
            this.rbRunEveryHoursDiff.AutoSize = true;
            this.rbRunEveryHoursDiff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbRunEveryHoursDiff.Location = new System.Drawing.Point(8, 30);
            this.rbRunEveryHoursDiff.Name = "rbRunEveryHoursDiff";
            this.rbRunEveryHoursDiff.Size = new System.Drawing.Size(124, 17);
            this.rbRunEveryHoursDiff.TabIndex = 10;
            this.rbRunEveryHoursDiff.Text = "Run Every Few Hours";
            this.rbRunEveryHoursDiff.UseVisualStyleBackColor = true;
            this.rbRunEveryHoursDiff.CheckedChanged += new System.EventHandler(this.rbRunEveryHoursDiff_CheckedChanged);
            // 
            // pnlSQLScheduleHeader
            // 
            this.pnlSQLScheduleHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlSQLScheduleHeader.Controls.Add(this.BkpJobSettingsIcon);
            this.pnlSQLScheduleHeader.Controls.Add(this.lblSQLScheduleTitle);
            this.pnlSQLScheduleHeader.Controls.Add(this.panel7);
            this.pnlSQLScheduleHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSQLScheduleHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlSQLScheduleHeader.Name = "pnlSQLScheduleHeader";
            this.pnlSQLScheduleHeader.Size = new System.Drawing.Size(850, 72);
            this.pnlSQLScheduleHeader.TabIndex = 28;
            // 
            // BkpJobSettingsIcon
            // 
            this.BkpJobSettingsIcon.BackColor = System.Drawing.Color.Transparent;
            this.BkpJobSettingsIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BkpJobSettingsIcon.BackgroundImage")));
            this.BkpJobSettingsIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BkpJobSettingsIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("BkpJobSettingsIcon.InitialImage")));
            this.BkpJobSettingsIcon.Location = new System.Drawing.Point(13, 21);
            this.BkpJobSettingsIcon.Name = "BkpJobSettingsIcon";
            this.BkpJobSettingsIcon.Size = new System.Drawing.Size(26, 26);
            this.BkpJobSettingsIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.BkpJobSettingsIcon.TabIndex = 103;
            this.BkpJobSettingsIcon.TabStop = false;
            // 
            // lblSQLScheduleTitle
            // 
            this.lblSQLScheduleTitle.AutoSize = true;
            this.lblSQLScheduleTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.lblSQLScheduleTitle.ForeColor = System.Drawing.Color.White;
            this.lblSQLScheduleTitle.Location = new System.Drawing.Point(41, 19);
            this.lblSQLScheduleTitle.Name = "lblSQLScheduleTitle";
            this.lblSQLScheduleTitle.Size = new System.Drawing.Size(258, 25);
            this.lblSQLScheduleTitle.TabIndex = 24;
            this.lblSQLScheduleTitle.Text = "SQL Backup Job Settings";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panel7.Location = new System.Drawing.Point(0, 63);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(850, 9);
            this.panel7.TabIndex = 26;
            // 
            // gbOtherSettings
            // 
            this.gbOtherSettings.Controls.Add(this.lblMSSQLTempRemoteInfo);
            this.gbOtherSettings.Controls.Add(this.lblManualPath);
            this.gbOtherSettings.Controls.Add(this.txtManualPath);
            this.gbOtherSettings.Controls.Add(this.rbManualPath);
            this.gbOtherSettings.Controls.Add(this.rbLocalPath);
            this.gbOtherSettings.Controls.Add(this.lblOtherSettings);
            this.gbOtherSettings.Controls.Add(this.cmbLocalDrives);
            this.gbOtherSettings.Controls.Add(this.lbltmpBackupLocation);
            this.gbOtherSettings.Font = new System.Drawing.Font("Arial", 10F);
            this.gbOtherSettings.Location = new System.Drawing.Point(429, 404);
            this.gbOtherSettings.Name = "gbOtherSettings";
            this.gbOtherSettings.Size = new System.Drawing.Size(406, 179);
            this.gbOtherSettings.TabIndex = 44;
            this.gbOtherSettings.TabStop = false;
            // 
            // lblMSSQLTempRemoteInfo
            // 
            this.lblMSSQLTempRemoteInfo.AutoSize = true;
            this.lblMSSQLTempRemoteInfo.Location = new System.Drawing.Point(22, 127);
            this.lblMSSQLTempRemoteInfo.MaximumSize = new System.Drawing.Size(380, 0);
            this.lblMSSQLTempRemoteInfo.Name = "lblMSSQLTempRemoteInfo";
            this.lblMSSQLTempRemoteInfo.Size = new System.Drawing.Size(366, 48);
            this.lblMSSQLTempRemoteInfo.TabIndex = 47;
            this.lblMSSQLTempRemoteInfo.Text = "The path should be in the format (\\\\server-name\\path).\r\nMake sure both this and t" +
    "he remote MSSQL server have access to the specified path.";
            // 
            // lblManualPath
            // 
            this.lblManualPath.AutoSize = true;
            this.lblManualPath.Location = new System.Drawing.Point(49, 104);
            this.lblManualPath.Name = "lblManualPath";
            this.lblManualPath.Size = new System.Drawing.Size(114, 16);
            this.lblManualPath.TabIndex = 46;
            this.lblManualPath.Text = "Store at the path";
            // 
            // txtManualPath
            // 
            this.txtManualPath.Location = new System.Drawing.Point(169, 101);
            this.txtManualPath.Name = "txtManualPath";
            this.txtManualPath.Size = new System.Drawing.Size(225, 23);
            this.txtManualPath.TabIndex = 45;
            // 
            // rbManualPath
            // 
            this.rbManualPath.AutoSize = true;
            this.rbManualPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbManualPath.Location = new System.Drawing.Point(25, 74);
            this.rbManualPath.Name = "rbManualPath";
            this.rbManualPath.Size = new System.Drawing.Size(105, 20);
            this.rbManualPath.TabIndex = 44;
            this.rbManualPath.TabStop = true;
            this.rbManualPath.Text = "Manual Path";
            this.rbManualPath.UseVisualStyleBackColor = true;
            this.rbManualPath.CheckedChanged += new System.EventHandler(this.rbManualPath_CheckedChanged);
            // 
            // rbLocalPath
            // 
            this.rbLocalPath.AutoSize = true;
            this.rbLocalPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbLocalPath.Location = new System.Drawing.Point(25, 32);
            this.rbLocalPath.Name = "rbLocalPath";
            this.rbLocalPath.Size = new System.Drawing.Size(123, 20);
            this.rbLocalPath.TabIndex = 43;
            this.rbLocalPath.TabStop = true;
            this.rbLocalPath.Text = "Local Partitions";
            this.rbLocalPath.UseVisualStyleBackColor = true;
            this.rbLocalPath.CheckedChanged += new System.EventHandler(this.rbLocalPath_CheckedChanged);
            // 
            // lblOtherSettings
            // 
            this.lblOtherSettings.AutoSize = true;
            this.lblOtherSettings.Location = new System.Drawing.Point(8, -1);
            this.lblOtherSettings.Name = "lblOtherSettings";
            this.lblOtherSettings.Size = new System.Drawing.Size(99, 16);
            this.lblOtherSettings.TabIndex = 43;
            this.lblOtherSettings.Text = "Other Settings";
            // 
            // cmbLocalDrives
            // 
            this.cmbLocalDrives.FormattingEnabled = true;
            this.cmbLocalDrives.Location = new System.Drawing.Point(278, 52);
            this.cmbLocalDrives.Name = "cmbLocalDrives";
            this.cmbLocalDrives.Size = new System.Drawing.Size(45, 24);
            this.cmbLocalDrives.TabIndex = 42;
            // 
            // lbltmpBackupLocation
            // 
            this.lbltmpBackupLocation.AutoSize = true;
            this.lbltmpBackupLocation.Location = new System.Drawing.Point(49, 56);
            this.lbltmpBackupLocation.Name = "lbltmpBackupLocation";
            this.lbltmpBackupLocation.Size = new System.Drawing.Size(215, 16);
            this.lbltmpBackupLocation.TabIndex = 37;
            this.lbltmpBackupLocation.Text = "Store backup to temporary drive:";
            // 
            // pnlAOSWelcomeScreen
            // 
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblEasilySharingDesc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblAdvancedEncDesc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblEasilyRecoverDesc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblAutoBackupDesc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblEasilySharing);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblAdvancedEnc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblEasilyRecover);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblAutoBackup);
            this.pnlAOSWelcomeScreen.Controls.Add(this.ImgEasilyRecover);
            this.pnlAOSWelcomeScreen.Controls.Add(this.ImgEasilySharing);
            this.pnlAOSWelcomeScreen.Controls.Add(this.ImgAdvancedEnc);
            this.pnlAOSWelcomeScreen.Controls.Add(this.ImgAutoBackup);
            this.pnlAOSWelcomeScreen.Controls.Add(this.lblIntroduction);
            this.pnlAOSWelcomeScreen.Controls.Add(this.pnlFeatures);
            this.pnlAOSWelcomeScreen.Controls.Add(this.ImgAOSCloudBackup);
            this.pnlAOSWelcomeScreen.Controls.Add(this.pnlWelcomeAOSHeader);
            this.pnlAOSWelcomeScreen.Controls.Add(this.pnlWelcomeAOSFooter);
            this.pnlAOSWelcomeScreen.Location = new System.Drawing.Point(289, 107);
            this.pnlAOSWelcomeScreen.MaximumSize = new System.Drawing.Size(850, 650);
            this.pnlAOSWelcomeScreen.MinimumSize = new System.Drawing.Size(850, 650);
            this.pnlAOSWelcomeScreen.Name = "pnlAOSWelcomeScreen";
            this.pnlAOSWelcomeScreen.Size = new System.Drawing.Size(850, 650);
            this.pnlAOSWelcomeScreen.TabIndex = 85;
            this.pnlAOSWelcomeScreen.Visible = false;
            // 
            // lblEasilySharingDesc
            // 
            this.lblEasilySharingDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEasilySharingDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblEasilySharingDesc.Location = new System.Drawing.Point(35, 537);
            this.lblEasilySharingDesc.Name = "lblEasilySharingDesc";
            this.lblEasilySharingDesc.Size = new System.Drawing.Size(663, 44);
            this.lblEasilySharingDesc.TabIndex = 91;
            this.lblEasilySharingDesc.Text = "You can publish the backed-up files and folders to specific people. You can set a" +
    " password for the file to be published and set a publication expiry date, so sec" +
    "urity is also safe.";
            this.lblEasilySharingDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAdvancedEncDesc
            // 
            this.lblAdvancedEncDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdvancedEncDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblAdvancedEncDesc.Location = new System.Drawing.Point(35, 460);
            this.lblAdvancedEncDesc.Name = "lblAdvancedEncDesc";
            this.lblAdvancedEncDesc.Size = new System.Drawing.Size(663, 44);
            this.lblAdvancedEncDesc.TabIndex = 90;
            this.lblAdvancedEncDesc.Text = "Security is ensured by protecting data by SSL encryption for backup communication" +
    ", AES256 encryption for personal computers, and SSE encryption for servers.";
            this.lblAdvancedEncDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEasilyRecoverDesc
            // 
            this.lblEasilyRecoverDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEasilyRecoverDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblEasilyRecoverDesc.Location = new System.Drawing.Point(35, 377);
            this.lblEasilyRecoverDesc.Name = "lblEasilyRecoverDesc";
            this.lblEasilyRecoverDesc.Size = new System.Drawing.Size(663, 44);
            this.lblEasilyRecoverDesc.TabIndex = 89;
            this.lblEasilyRecoverDesc.Text = "You can recover them via the Internet in a few simple steps. Also, the older vers" +
    "ions are backed up, so you can restore accidentally overwritten files.";
            this.lblEasilyRecoverDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAutoBackupDesc
            // 
            this.lblAutoBackupDesc.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAutoBackupDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblAutoBackupDesc.Location = new System.Drawing.Point(35, 296);
            this.lblAutoBackupDesc.Name = "lblAutoBackupDesc";
            this.lblAutoBackupDesc.Size = new System.Drawing.Size(663, 44);
            this.lblAutoBackupDesc.TabIndex = 88;
            this.lblAutoBackupDesc.Text = "It is done automatically at the set intervals, so you don\'t have to worry about d" +
    "ata lost. After the initial backup, only new and changed files are detected and" +
    " kept up to date.";
            this.lblAutoBackupDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEasilySharing
            // 
            this.lblEasilySharing.AutoSize = true;
            this.lblEasilySharing.BackColor = System.Drawing.Color.Transparent;
            this.lblEasilySharing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lblEasilySharing.Location = new System.Drawing.Point(63, 514);
            this.lblEasilySharing.Name = "lblEasilySharing";
            this.lblEasilySharing.Size = new System.Drawing.Size(98, 16);
            this.lblEasilySharing.TabIndex = 87;
            this.lblEasilySharing.Text = "Easily Sharing";
            this.lblEasilySharing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAdvancedEnc
            // 
            this.lblAdvancedEnc.AutoSize = true;
            this.lblAdvancedEnc.BackColor = System.Drawing.Color.Transparent;
            this.lblAdvancedEnc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lblAdvancedEnc.Location = new System.Drawing.Point(63, 436);
            this.lblAdvancedEnc.Name = "lblAdvancedEnc";
            this.lblAdvancedEnc.Size = new System.Drawing.Size(142, 16);
            this.lblAdvancedEnc.TabIndex = 86;
            this.lblAdvancedEnc.Text = "Advanced Encryption";
            this.lblAdvancedEnc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEasilyRecover
            // 
            this.lblEasilyRecover.AutoSize = true;
            this.lblEasilyRecover.BackColor = System.Drawing.Color.Transparent;
            this.lblEasilyRecover.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lblEasilyRecover.Location = new System.Drawing.Point(63, 353);
            this.lblEasilyRecover.Name = "lblEasilyRecover";
            this.lblEasilyRecover.Size = new System.Drawing.Size(136, 16);
            this.lblEasilyRecover.TabIndex = 85;
            this.lblEasilyRecover.Text = "Easily Recover Data";
            this.lblEasilyRecover.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAutoBackup
            // 
            this.lblAutoBackup.AutoSize = true;
            this.lblAutoBackup.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoBackup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lblAutoBackup.Location = new System.Drawing.Point(63, 272);
            this.lblAutoBackup.Name = "lblAutoBackup";
            this.lblAutoBackup.Size = new System.Drawing.Size(146, 16);
            this.lblAutoBackup.TabIndex = 84;
            this.lblAutoBackup.Text = "Automatically Back up";
            this.lblAutoBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImgEasilyRecover
            // 
            this.ImgEasilyRecover.BackColor = System.Drawing.Color.Transparent;
            this.ImgEasilyRecover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgEasilyRecover.Image = ((System.Drawing.Image)(resources.GetObject("ImgEasilyRecover.Image")));
            this.ImgEasilyRecover.Location = new System.Drawing.Point(35, 349);
            this.ImgEasilyRecover.Name = "ImgEasilyRecover";
            this.ImgEasilyRecover.Size = new System.Drawing.Size(24, 24);
            this.ImgEasilyRecover.TabIndex = 83;
            this.ImgEasilyRecover.TabStop = false;
            // 
            // ImgEasilySharing
            // 
            this.ImgEasilySharing.BackColor = System.Drawing.Color.Transparent;
            this.ImgEasilySharing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgEasilySharing.Image = ((System.Drawing.Image)(resources.GetObject("ImgEasilySharing.Image")));
            this.ImgEasilySharing.Location = new System.Drawing.Point(35, 510);
            this.ImgEasilySharing.Name = "ImgEasilySharing";
            this.ImgEasilySharing.Size = new System.Drawing.Size(24, 24);
            this.ImgEasilySharing.TabIndex = 82;
            this.ImgEasilySharing.TabStop = false;
            // 
            // ImgAdvancedEnc
            // 
            this.ImgAdvancedEnc.BackColor = System.Drawing.Color.Transparent;
            this.ImgAdvancedEnc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgAdvancedEnc.Image = ((System.Drawing.Image)(resources.GetObject("ImgAdvancedEnc.Image")));
            this.ImgAdvancedEnc.Location = new System.Drawing.Point(35, 432);
            this.ImgAdvancedEnc.Name = "ImgAdvancedEnc";
            this.ImgAdvancedEnc.Size = new System.Drawing.Size(24, 24);
            this.ImgAdvancedEnc.TabIndex = 81;
            this.ImgAdvancedEnc.TabStop = false;
            // 
            // ImgAutoBackup
            // 
            this.ImgAutoBackup.BackColor = System.Drawing.Color.Transparent;
            this.ImgAutoBackup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgAutoBackup.Image = ((System.Drawing.Image)(resources.GetObject("ImgAutoBackup.Image")));
            this.ImgAutoBackup.Location = new System.Drawing.Point(35, 268);
            this.ImgAutoBackup.Name = "ImgAutoBackup";
            this.ImgAutoBackup.Size = new System.Drawing.Size(24, 24);
            this.ImgAutoBackup.TabIndex = 80;
            this.ImgAutoBackup.TabStop = false;
            // 
            // lblIntroduction
            // 
            this.lblIntroduction.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntroduction.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblIntroduction.Location = new System.Drawing.Point(35, 100);
            this.lblIntroduction.Name = "lblIntroduction";
            this.lblIntroduction.Size = new System.Drawing.Size(663, 119);
            this.lblIntroduction.TabIndex = 79;
            this.lblIntroduction.Text = resources.GetString("lblIntroduction.Text");
            this.lblIntroduction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlFeatures
            // 
            this.pnlFeatures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.pnlFeatures.Controls.Add(this.lblFeaturesAOS);
            this.pnlFeatures.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlFeatures.Font = new System.Drawing.Font("Arial", 12F);
            this.pnlFeatures.Location = new System.Drawing.Point(35, 229);
            this.pnlFeatures.Name = "pnlFeatures";
            this.pnlFeatures.Size = new System.Drawing.Size(239, 30);
            this.pnlFeatures.TabIndex = 33;
            // 
            // lblFeaturesAOS
            // 
            this.lblFeaturesAOS.AutoSize = true;
            this.lblFeaturesAOS.BackColor = System.Drawing.Color.Transparent;
            this.lblFeaturesAOS.ForeColor = System.Drawing.Color.White;
            this.lblFeaturesAOS.Location = new System.Drawing.Point(11, 4);
            this.lblFeaturesAOS.Name = "lblFeaturesAOS";
            this.lblFeaturesAOS.Size = new System.Drawing.Size(216, 18);
            this.lblFeaturesAOS.TabIndex = 1;
            this.lblFeaturesAOS.Text = "Four features that protect data";
            this.lblFeaturesAOS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImgAOSCloudBackup
            // 
            this.ImgAOSCloudBackup.BackColor = System.Drawing.Color.Transparent;
            this.ImgAOSCloudBackup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ImgAOSCloudBackup.Image = ((System.Drawing.Image)(resources.GetObject("ImgPELBEDORCloudBackup.Image")));
            this.ImgAOSCloudBackup.Location = new System.Drawing.Point(703, 99);
            this.ImgAOSCloudBackup.Name = "ImgAOSCloudBackup";
            this.ImgAOSCloudBackup.Size = new System.Drawing.Size(140, 101);
            this.ImgAOSCloudBackup.TabIndex = 78;
            this.ImgAOSCloudBackup.TabStop = false;
            // 
            // pnlWelcomeAOSHeader
            // 
            this.pnlWelcomeAOSHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlWelcomeAOSHeader.Controls.Add(this.lblIntroducingAOS);
            this.pnlWelcomeAOSHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlWelcomeAOSHeader.Name = "pnlWelcomeAOSHeader";
            this.pnlWelcomeAOSHeader.Size = new System.Drawing.Size(850, 86);
            this.pnlWelcomeAOSHeader.TabIndex = 73;
            // 
            // lblIntroducingAOS
            // 
            this.lblIntroducingAOS.AutoSize = true;
            this.lblIntroducingAOS.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIntroducingAOS.ForeColor = System.Drawing.Color.White;
            this.lblIntroducingAOS.Location = new System.Drawing.Point(23, 29);
            this.lblIntroducingAOS.Name = "lblIntroducingAOS";
            this.lblIntroducingAOS.Size = new System.Drawing.Size(216, 25);
            this.lblIntroducingAOS.TabIndex = 24;
            this.lblIntroducingAOS.Text = "Introducing AOSBOX";
            this.lblIntroducingAOS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlWelcomeAOSFooter
            // 
            this.pnlWelcomeAOSFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlWelcomeAOSFooter.Controls.Add(this.btnWelcomeAOSNext);
            this.pnlWelcomeAOSFooter.Location = new System.Drawing.Point(0, 600);
            this.pnlWelcomeAOSFooter.Name = "pnlWelcomeAOSFooter";
            this.pnlWelcomeAOSFooter.Size = new System.Drawing.Size(850, 50);
            this.pnlWelcomeAOSFooter.TabIndex = 74;
            // 
            // MainSmall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1364, 749);
            this.Controls.Add(this.pnlDashboard);
            this.Controls.Add(this.pnlAuthentication);
            this.Controls.Add(this.pnlDataselection);
            this.Controls.Add(this.pnlSettings);
            this.Controls.Add(this.pnlSQLDatabases);
            this.Controls.Add(this.pnlCreateAccount);
            this.Controls.Add(this.pnlSync);
            this.Controls.Add(this.pnlContinueBackup);
            this.Controls.Add(this.pnlImportBackup);
        }

        #endregion

        #endregion
    }
}
