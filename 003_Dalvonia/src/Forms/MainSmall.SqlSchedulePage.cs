using System;
using System.Drawing;
using System.Windows.Forms;
namespace Dalvonia.Forms
{
    public partial class MainSmall
    {
        private System.Windows.Forms.Button btnSQLDBNext;
        private System.Windows.Forms.Button btnSQLDBBack;
        private System.Windows.Forms.Panel pnlSQLSchedule;
        private System.Windows.Forms.Panel pnlSQLScheduleFooter;
        private System.Windows.Forms.Label lblSQLScheduleTitle;
        private System.Windows.Forms.Button btnSQLScheduleBack;
        private System.Windows.Forms.Button btnSQLScheduleFinish;
        private System.Windows.Forms.RadioButton rbRunatWinLog;
        private System.Windows.Forms.Button btnCal;
        private System.Windows.Forms.TextBox tbRunOnceDate;
        private System.Windows.Forms.Label lblRunOnceOn;
        private System.Windows.Forms.RadioButton rbRunOnce;
        private System.Windows.Forms.ComboBox cmbDays;
        private System.Windows.Forms.ComboBox cmbRunMonthOn;
        private System.Windows.Forms.Label lblOfTheMonth;
        private System.Windows.Forms.Label lblOnThe;
        private System.Windows.Forms.ComboBox cmbMonthlyAMPM;
        private System.Windows.Forms.ComboBox cmbMonthlyMins;
        private System.Windows.Forms.Label lblRunMonthlyCompSeperator;
        private System.Windows.Forms.ComboBox cmbMonthlyHours;
        private System.Windows.Forms.Label lblRunMonthlyAtComp;
        private System.Windows.Forms.RadioButton rbRunMonthly;
        private System.Windows.Forms.RadioButton rbRunEveryHours;
        private System.Windows.Forms.CheckBox cbWTue;
        private System.Windows.Forms.CheckBox cbWWed;
        private System.Windows.Forms.CheckBox cbWSun;
        private System.Windows.Forms.CheckBox cbWThur;
        private System.Windows.Forms.CheckBox cbWSat;
        private System.Windows.Forms.Label lblRunWeeklyCompSeperator;
        private System.Windows.Forms.ComboBox cmbWeeklyAMPM;
        private System.Windows.Forms.Label lblRunWeeklyAtComp;
        private System.Windows.Forms.ComboBox cmbWeeklyMins;
        private System.Windows.Forms.CheckBox cbWMon;
        private System.Windows.Forms.CheckBox cbWFri;
        private System.Windows.Forms.ComboBox cmbWeeklyHours;
        private System.Windows.Forms.Label lblFollowingDaysWeeklyComp;
        private System.Windows.Forms.CheckBox cbTue;
        private System.Windows.Forms.CheckBox cbWed;
        private System.Windows.Forms.CheckBox cbSun;
        private System.Windows.Forms.CheckBox cbThur;
        private System.Windows.Forms.CheckBox cbSat;
        private System.Windows.Forms.CheckBox cbMon;
        private System.Windows.Forms.CheckBox cbFri;
        private System.Windows.Forms.Label lblFollowingDaysEveryComp;
        private System.Windows.Forms.Label lblRunEveryCompMins;
        private System.Windows.Forms.ComboBox cmbEveryMins;
        private System.Windows.Forms.Label lblRunEveryCompSeperator;
        private System.Windows.Forms.Label lblRunEveryCompHours;
        private System.Windows.Forms.ComboBox cmbEveryHours;
        private System.Windows.Forms.Label lblRunEveryComp;
        private System.Windows.Forms.RadioButton rbRunWeekly;
        private System.Windows.Forms.RadioButton rbRunDaily;
        private System.Windows.Forms.ComboBox cmbDailyAMPM;
        private System.Windows.Forms.ComboBox cmbDailyMins;
        private System.Windows.Forms.Label lblRunDailyCompSeperator;
        private System.Windows.Forms.ComboBox cmbDailyHours;
        private System.Windows.Forms.Label lblRunDailyAtComp;
        private System.Windows.Forms.GroupBox gbCompleteDB;
        private System.Windows.Forms.GroupBox gbTransDB;
        private System.Windows.Forms.ComboBox cmbRunWeeklyAMPMTrans;
        private System.Windows.Forms.ComboBox cmbRunWeeklyMinsTrans;
        private System.Windows.Forms.Label lblRunWeeklyTransSeperator;
        private System.Windows.Forms.ComboBox cmbRunWeeklyHoursTrans;
        private System.Windows.Forms.CheckBox cbTueWeeklyTran;
        private System.Windows.Forms.CheckBox cbWedWeeklyTran;
        private System.Windows.Forms.CheckBox cbSunWeeklyTran;
        private System.Windows.Forms.CheckBox cbThurWeeklyTran;
        private System.Windows.Forms.CheckBox cbSatWeeklyTran;
        private System.Windows.Forms.Label lblRunWeeklyAtTrans;
        private System.Windows.Forms.CheckBox cbMonWeeklyTran;
        private System.Windows.Forms.CheckBox cbFriWeeklyTran;
        private System.Windows.Forms.Label lblFollowingDaysWeeklyTrans;
        private System.Windows.Forms.RadioButton rbRunWeeklyTrans;
        private System.Windows.Forms.Panel pnlTransDaily;
        private System.Windows.Forms.ComboBox cmbRunDailyAMPMTrans;
        private System.Windows.Forms.ComboBox cmbRunDailyMinsTrans;
        private System.Windows.Forms.Label lblRunDailyTransSeperator;
        private System.Windows.Forms.ComboBox cmbRunDailyHoursTrans;
        private System.Windows.Forms.Label lblRunDailyAtTrans;
        private System.Windows.Forms.RadioButton rbRunDailyTrans;
        private System.Windows.Forms.CheckBox cbTueTran;
        private System.Windows.Forms.CheckBox cbWedTran;
        private System.Windows.Forms.CheckBox cbSunTran;
        private System.Windows.Forms.CheckBox cbThurTran;
        private System.Windows.Forms.CheckBox cbSatTran;
        private System.Windows.Forms.CheckBox cbMonTran;
        private System.Windows.Forms.CheckBox cbFriTran;
        private System.Windows.Forms.Label lblFollowingDaysEveryTrans;
        private System.Windows.Forms.Label lblRunEveryTransMins;
        private System.Windows.Forms.ComboBox cmbRunEveryMinsTrans;
        private System.Windows.Forms.Label lblRunEveryTransSeperator;
        private System.Windows.Forms.Label lblRunEveryTransHours;
        private System.Windows.Forms.ComboBox cmbRunEveryHoursTrans;
        private System.Windows.Forms.Label lblRunEveryTrans;
        private System.Windows.Forms.RadioButton rbRunEveryHoursTrans;
        private System.Windows.Forms.CheckBox cbTrans;
        private System.Windows.Forms.GroupBox gbDiffDB;
        private System.Windows.Forms.ComboBox cmbRunWeeklyAMPMDiff;
        private System.Windows.Forms.ComboBox cmbRunWeeklyMinsDiff;
        private System.Windows.Forms.Label lblRunWeeklyDiffSeperator;
        private System.Windows.Forms.ComboBox cmbRunWeeklyHoursDiff;
        private System.Windows.Forms.CheckBox cbTueRunWeeklyDiff;
        private System.Windows.Forms.CheckBox cbWedRunWeeklyDiff;
        private System.Windows.Forms.CheckBox cbSunRunWeeklyDiff;
        private System.Windows.Forms.CheckBox cbThurRunWeeklyDiff;
        private System.Windows.Forms.CheckBox cbSatRunWeeklyDiff;
        private System.Windows.Forms.Label lblRunWeeklyAtDiff;
        private System.Windows.Forms.CheckBox cbMonRunWeeklyDiff;
        private System.Windows.Forms.CheckBox cbFriRunWeeklyDiff;
        private System.Windows.Forms.Label lblFollowingDaysWeeklyDiff;
        private System.Windows.Forms.RadioButton rbRunWeeklyDiff;
        private System.Windows.Forms.Panel pnlDiffDaily;
        private System.Windows.Forms.ComboBox cmbRunDailyAMPMDiff;
        private System.Windows.Forms.ComboBox cmbRunDailyMinsDiff;
        private System.Windows.Forms.Label lblRunDailyDiffSeperator;
        private System.Windows.Forms.ComboBox cmbRunDailyHoursDiff;
        private System.Windows.Forms.Label lblRunDailyAtDiff;
        private System.Windows.Forms.RadioButton rbRunDailyDiff;
        private System.Windows.Forms.CheckBox cbTueDiff;
        private System.Windows.Forms.CheckBox cbWedDiff;
        private System.Windows.Forms.CheckBox cbSunDiff;
        private System.Windows.Forms.CheckBox cbThurDiff;
        private System.Windows.Forms.CheckBox cbSatDiff;
        private System.Windows.Forms.CheckBox cbMonDiff;
        private System.Windows.Forms.CheckBox cbFriDiff;
        private System.Windows.Forms.Label lblFollowingDaysEveryDiff;
        private System.Windows.Forms.Label lblRunEveryDiffMins;
        private System.Windows.Forms.ComboBox cmbRunEveryMinsDiff;
        private System.Windows.Forms.Label lblRunEveryFewHoursDiffSeperator;
        private System.Windows.Forms.Label lblRunEveryDiffHours;
        private System.Windows.Forms.ComboBox cmbRunEveryHoursDiff;
        private System.Windows.Forms.Label lblRunEveryDiff;
        private System.Windows.Forms.RadioButton rbRunEveryHoursDiff;
        private System.Windows.Forms.CheckBox cbDBDiff;
        private System.Windows.Forms.MonthCalendar cldrRunOnce;
        private System.Windows.Forms.GroupBox gbOtherSettings;
        private System.Windows.Forms.Label lblOtherSettings;
        private System.Windows.Forms.Label lblDBComplete;
        private System.Windows.Forms.Label lblManualPath;
        private System.Windows.Forms.TextBox txtManualPath;
        private System.Windows.Forms.RadioButton rbManualPath;
        private System.Windows.Forms.RadioButton rbLocalPath;
        private System.Windows.Forms.ComboBox cmbLocalDrives;
        private System.Windows.Forms.Label lbltmpBackupLocation;
        private System.Windows.Forms.Label lblMSSQLTempRemoteInfo;
        private bool isEdit;//indicates that the page was loaded and edit was selected
        private bool IsNewJob = true;//indicates if add new job was selected
        private bool IsLocal;//indicates if the destination db server the is this OS
        private DataGridViewRow selectedRow = null;

        private System.Windows.Forms.DialogResult dR = DialogResult.None;
        protected Dalvonia.Forms.SQLRunNow.ServerAuthentication dlgAuthentication;

        #region Footer SQL Part
        private void InitSQLDBFooterButtons()
        {
            #region btnBack
            btnSQLDBBack.Dock = DockStyle.Left;
            btnSQLDBBack.Padding = new Padding(10, 0, 0, 0);
            btnSQLDBBack.FlatAppearance.BorderSize = 0;
            btnSQLDBBack.BackColor = Color.Transparent;
            btnSQLDBBack.FlatStyle = FlatStyle.Flat;
            btnSQLDBBack.AutoSize = true;
            btnSQLDBBack.ForeColor = Color.White;
            btnSQLDBBack.Image = (System.Drawing.Image)GHelper.GetResourceImage("IMG_BACK", this);
            btnSQLDBBack.ImageAlign = ContentAlignment.MiddleLeft;
            btnSQLDBBack.BackgroundImageLayout = ImageLayout.Center;
            btnSQLDBBack.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnSQLDBBack.Text = GHelper.GetResourceString("BTN_BACK");
            btnSQLDBBack.TextAlign = ContentAlignment.MiddleLeft;
            btnSQLDBBack.Cursor = Cursors.Hand;
            btnSQLDBBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSQLDBBack.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            toolTip1.SetToolTip(btnSQLDBBack, GHelper.GetResourceString("BTN_BACK"));
            #endregion

            #region btnNext
            btnSQLDBNext.Dock = DockStyle.Right;
            btnSQLDBNext.Padding = new Padding(0, 0, 0, 0);
            btnSQLDBNext.FlatAppearance.BorderSize = 0;
            btnSQLDBNext.BackColor = Color.Transparent;
            btnSQLDBNext.FlatStyle = FlatStyle.Flat;
            btnSQLDBNext.AutoSize = true;
            btnSQLDBNext.ForeColor = Color.White;
            btnSQLDBNext.Image = (System.Drawing.Image)GHelper.GetResourceImage("IMG_NEXT", this);
            btnSQLDBNext.ImageAlign = ContentAlignment.MiddleLeft;
            btnSQLDBNext.BackgroundImageLayout = ImageLayout.Center;
            btnSQLDBNext.TextImageRelation = TextImageRelation.TextBeforeImage;
            btnSQLDBNext.Text = GHelper.GetResourceString("BTN_NEXT");
            btnSQLDBNext.TextAlign = ContentAlignment.MiddleLeft;
            btnSQLDBNext.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSQLDBNext.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSQLDBNext.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            toolTip1.SetToolTip(btnSQLDBNext, GHelper.GetResourceString("NEXT"));
            #endregion
        }

        private void ReleaseAuthenticator()
        {
            dlgAuthentication.Dispose();
            dlgAuthentication = null;
            dR = DialogResult.None;
        }
        #endregion

        #region Schedule SQL Part
        private void InitSQLScheduleFonts(string fontFamily)
        {
            Font symbolFont = new Font(fontFamily, 13, FontStyle.Regular);
            btnSQLScheduleBack.Font = symbolFont;
            btnSQLScheduleFinish.Font = symbolFont;
            lblSQLScheduleTitle.Font = new Font(fontFamily, 16f);
            cbDBDiff.Font = new Font(fontFamily, 10f, FontStyle.Bold);
            cbTrans.Font = new Font(fontFamily, 10f, FontStyle.Bold);
            gbDiffDB.Font = new Font(fontFamily, 10f);
            gbTransDB.Font = new Font(fontFamily, 10f);
            lblDBComplete.Font = new Font(fontFamily, 10f, FontStyle.Bold);
            gbCompleteDB.Font = new Font(fontFamily, 10f);
            lblOtherSettings.Font = new Font(fontFamily, 10f, FontStyle.Bold);
            gbOtherSettings.Font = new Font(fontFamily, 10f);
            lblManualPath.Font = new Font(fontFamily, 10f);
            lblMSSQLTempRemoteInfo.Font = new Font(fontFamily, 10f);
        }

        private void InitSQLSchedulePage()
        {
            pnlSQLSchedule.Visible = false;

            lblSQLScheduleTitle.Text = GHelper.GetResourceString("SQL_BACKUP_JOB_SETTINGS");
            lblDBComplete.Text = GHelper.GetResourceString("DATABASE_COMPLETE");
            cbDBDiff.Text = GHelper.GetResourceString("DATABASE_DIFF");
            cbTrans.Text = GHelper.GetResourceString("DATABASE_TRANS");
            //complete DB
            rbRunEveryHours.Text = GHelper.GetResourceString("RUN_EVERY_HOURS");
            rbRunDaily.Text = GHelper.GetResourceString("RUN_DAILY");
            rbRunWeekly.Text = GHelper.GetResourceString("RUN_WEEKLY");
            rbRunMonthly.Text = GHelper.GetResourceString("RUN_MONTHLY");
            rbRunOnce.Text = GHelper.GetResourceString("RUN_ONCE");
            rbRunatWinLog.Text = GHelper.GetResourceString("RUN_AT_LOGON");
            //Diff DB
            rbRunEveryHoursDiff.Text = GHelper.GetResourceString("RUN_EVERY_HOURS");
            rbRunDailyDiff.Text = GHelper.GetResourceString("RUN_DAILY");
            rbRunWeeklyDiff.Text = GHelper.GetResourceString("RUN_WEEKLY");
            //Trans DB
            rbRunEveryHoursTrans.Text = GHelper.GetResourceString("RUN_EVERY_HOURS");
            rbRunDailyTrans.Text = GHelper.GetResourceString("RUN_DAILY");
            rbRunWeeklyTrans.Text = GHelper.GetResourceString("RUN_WEEKLY");

            lblRunEveryComp.Text = GHelper.GetResourceString("RUN_EVERY") + ":";
            lblRunEveryDiff.Text = GHelper.GetResourceString("RUN_EVERY") + ":";
            lblRunEveryTrans.Text = GHelper.GetResourceString("RUN_EVERY") + ":";
            lblFollowingDaysEveryComp.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblFollowingDaysEveryDiff.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblFollowingDaysEveryTrans.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblFollowingDaysWeeklyComp.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblFollowingDaysWeeklyDiff.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblFollowingDaysWeeklyTrans.Text = GHelper.GetResourceString("ON_FOLLOWING_DAYS");
            lblRunDailyAtComp.Text = GHelper.GetResourceString("RUN_DAILY_AT") + ":";
            lblRunDailyAtDiff.Text = GHelper.GetResourceString("RUN_DAILY_AT") + ":";
            lblRunDailyAtTrans.Text = GHelper.GetResourceString("RUN_DAILY_AT") + ":";
            lblRunWeeklyAtComp.Text = GHelper.GetResourceString("RUN_WEEKLY_AT") + ":";
            lblRunWeeklyAtDiff.Text = GHelper.GetResourceString("RUN_WEEKLY_AT") + ":";
            lblRunWeeklyAtTrans.Text = GHelper.GetResourceString("RUN_WEEKLY_AT") + ":";
            lblRunMonthlyAtComp.Text = GHelper.GetResourceString("RUN_MONTHLY_AT") + ":";
            lblRunOnceOn.Text = GHelper.GetResourceString("RUN_ONCE_ON") + ":";
            lblOnThe.Text = GHelper.GetResourceString("ON_THE");
            lblOfTheMonth.Text = GHelper.GetResourceString("OF_THE_MONTH");
            lblOtherSettings.Text = GHelper.GetResourceString("OTHER_SETTINGS");
            rbLocalPath.Text = GHelper.GetResourceString("RD_BACKUP_LOCAL_PATH");
            lbltmpBackupLocation.Text = GHelper.GetResourceString("STORE_BACKUP");
            rbManualPath.Text = GHelper.GetResourceString("RD_BACKUP_MANUAL_PATH");
            lblManualPath.Text = GHelper.GetResourceString("PATH") + ":";
            lblMSSQLTempRemoteInfo.Text = GHelper.GetResourceString("IDS_MSSQL_TEMP_INFO");

            lblRunEveryCompHours.Text = GHelper.GetResourceString("HOURS");
            lblRunEveryTransHours.Text = GHelper.GetResourceString("HOURS");
            lblRunEveryDiffHours.Text = GHelper.GetResourceString("HOURS");
            lblRunEveryCompMins.Text = GHelper.GetResourceString("MINS");
            lblRunEveryDiffMins.Text = GHelper.GetResourceString("MINS");
            lblRunEveryTransMins.Text = GHelper.GetResourceString("MINS");

            using (var g = this.CreateGraphics())
            {
                var height = 40 / (72 / g.DpiX);
                g.Dispose();
                pnlSQLScheduleFooter.Height = (int)height;
            }
            pnlSQLScheduleFooter.Dock = DockStyle.Bottom;
            pnlSQLScheduleFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);

            gbCompleteDB.Height = pnlSQLSchedule.Height / 2 - 65;
            gbTransDB.Top = gbCompleteDB.Top;
            gbTransDB.Height = gbCompleteDB.Height;

            gbOtherSettings.Top = gbTransDB.Bottom + 5;
            gbOtherSettings.Width = gbTransDB.Width;
            gbOtherSettings.Left = gbTransDB.Left;

            gbOtherSettings.Top = gbTransDB.Bottom + 8;
            gbOtherSettings.Height = gbCompleteDB.Height - 25;

            gbDiffDB.Height = gbOtherSettings.Height;
            gbDiffDB.Top = gbCompleteDB.Bottom + 8;
            gbDiffDB.Left = gbCompleteDB.Left;
            gbDiffDB.Width = gbCompleteDB.Width;

            txtManualPath.Left = lblManualPath.Right + 2;
            txtManualPath.Width = gbOtherSettings.Width - txtManualPath.Left - 10;

            cmbLocalDrives.Location = new Point(lbltmpBackupLocation.Right + 3, cmbLocalDrives.Location.Y);

            pnlDiffDaily.Tag = "_NOCheck";
            pnlTransDaily.Tag = "_NOCheck";

            AlignScheduleCompControls();
            AlignScheduleDiffControls();
            AlignScheduleTransControls();

            InitSQLScheduleSettings();
            InitSQLScheduleFooterButtons();
        }

        private void AlignScheduleCompControls(int span = 2)
        {
            cmbEveryHours.Left = lblRunEveryComp.Right + span;
            lblRunEveryCompHours.Left = cmbEveryHours.Right + span;
            lblRunEveryCompSeperator.Left = lblRunEveryCompHours.Right + span;
            cmbEveryMins.Left = lblRunEveryCompSeperator.Right + span;
            lblRunEveryCompMins.Left = cmbEveryMins.Right + span;


            cbTue.Left = cbMon.Right + span;
            cbWed.Left = cbTue.Right + span;
            cbThur.Left = cbWed.Right + span;
            cbFri.Left = cbThur.Right + span;
            cbSat.Left = cbFri.Right + span;
            cbSun.Left = cbSat.Right + span;

            cmbDailyHours.Left = lblRunDailyAtComp.Right + span;
            lblRunDailyCompSeperator.Left = cmbDailyHours.Right + span;
            cmbDailyMins.Left = lblRunDailyCompSeperator.Right + span;
            cmbDailyAMPM.Left = cmbDailyMins.Right + 5;

            cmbWeeklyHours.Left = lblRunWeeklyAtComp.Right + span;
            lblRunWeeklyCompSeperator.Left = cmbWeeklyHours.Right + span;
            cmbWeeklyMins.Left = lblRunWeeklyCompSeperator.Right + span;
            cmbWeeklyAMPM.Left = cmbWeeklyMins.Right + 5;

            cbWTue.Left = cbWMon.Right + span;
            cbWWed.Left = cbWTue.Right + span;
            cbWThur.Left = cbWWed.Right + span;
            cbWFri.Left = cbWThur.Right + span;
            cbWSat.Left = cbWFri.Right + span;
            cbWSun.Left = cbWSat.Right + span;

            cmbMonthlyHours.Left = lblRunMonthlyAtComp.Right + span;
            lblRunMonthlyCompSeperator.Left = cmbMonthlyHours.Right + span;
            cmbMonthlyMins.Left = lblRunMonthlyCompSeperator.Right + span;
            cmbMonthlyAMPM.Left = cmbMonthlyMins.Right + 5;
            cmbRunMonthOn.Left = lblOnThe.Right + span;
            cmbDays.Left = cmbRunMonthOn.Right + span;
            lblOfTheMonth.Left = cmbDays.Right + span;

            tbRunOnceDate.Left = lblRunOnceOn.Right + span;
            btnCal.Left = tbRunOnceDate.Right + span;
        }

        private void AlignScheduleDiffControls(int span = 2)
        {
            cmbRunEveryHoursDiff.Left = lblRunEveryDiff.Right + span;
            lblRunEveryDiffHours.Left = cmbRunEveryHoursDiff.Right + span;
            lblRunEveryFewHoursDiffSeperator.Left = lblRunEveryDiffHours.Right + span;
            cmbRunEveryMinsDiff.Left = lblRunEveryFewHoursDiffSeperator.Right + span;
            lblRunEveryDiffMins.Left = cmbRunEveryMinsDiff.Right + span;

            cbTueDiff.Left = cbMonDiff.Right + span;
            cbWedDiff.Left = cbTueDiff.Right + span;
            cbThurDiff.Left = cbWedDiff.Right + span;
            cbFriDiff.Left = cbThurDiff.Right + span;
            cbSatDiff.Left = cbFriDiff.Right + span;
            cbSunDiff.Left = cbSatDiff.Right + span;

            cmbRunDailyHoursDiff.Left = lblRunDailyAtDiff.Right + span;
            lblRunDailyDiffSeperator.Left = cmbRunDailyHoursDiff.Right + span;
            cmbRunDailyMinsDiff.Left = lblRunDailyDiffSeperator.Right + span;
            cmbRunDailyAMPMDiff.Left = cmbRunDailyMinsDiff.Right + 5;

            cmbRunWeeklyHoursDiff.Left = lblRunWeeklyAtDiff.Right + span;
            lblRunWeeklyDiffSeperator.Left = cmbRunWeeklyHoursDiff.Right + span;
            cmbRunWeeklyMinsDiff.Left = lblRunWeeklyDiffSeperator.Right + span;
            cmbRunWeeklyAMPMDiff.Left = cmbRunWeeklyMinsDiff.Right + 5;


            cbTueRunWeeklyDiff.Left = cbMonRunWeeklyDiff.Right + span;
            cbWedRunWeeklyDiff.Left = cbTueRunWeeklyDiff.Right + span;
            cbThurRunWeeklyDiff.Left = cbWedRunWeeklyDiff.Right + span;
            cbFriRunWeeklyDiff.Left = cbThurRunWeeklyDiff.Right + span;
            cbSatRunWeeklyDiff.Left = cbFriRunWeeklyDiff.Right + span;
            cbSunRunWeeklyDiff.Left = cbSatRunWeeklyDiff.Right + span;
        }
        private void AlignScheduleTransControls(int span = 2)
        {
            cmbRunEveryHoursTrans.Left = lblRunEveryTrans.Right + span;
            lblRunEveryTransHours.Left = cmbRunEveryHoursTrans.Right + span;
            lblRunEveryTransSeperator.Left = lblRunEveryTransHours.Right + span;
            cmbRunEveryMinsTrans.Left = lblRunEveryTransSeperator.Right + span;
            lblRunEveryTransMins.Left = cmbRunEveryMinsTrans.Right + span;
            cbTueTran.Left = cbMonTran.Right + span;
            cbWedTran.Left = cbTueTran.Right + span;
            cbThurTran.Left = cbWedTran.Right + span;
            cbFriTran.Left = cbThurTran.Right + span;
            cbSatTran.Left = cbFriTran.Right + span;
            cbSunTran.Left = cbSatTran.Right + span;


            cmbRunDailyHoursTrans.Left = lblRunDailyAtTrans.Right + span;
            lblRunDailyTransSeperator.Left = cmbRunDailyHoursTrans.Right + span;
            cmbRunDailyMinsTrans.Left = lblRunDailyTransSeperator.Right + span;
            cmbRunDailyAMPMTrans.Left = cmbRunDailyMinsTrans.Right + 5;

            cmbRunWeeklyHoursTrans.Left = lblRunWeeklyAtTrans.Right + span;
            lblRunWeeklyTransSeperator.Left = cmbRunWeeklyHoursTrans.Right + span;
            cmbRunWeeklyMinsTrans.Left = lblRunWeeklyTransSeperator.Right + span;
            cmbRunWeeklyAMPMTrans.Left = cmbRunWeeklyMinsTrans.Right + 5;

            cbTueWeeklyTran.Left = cbMonWeeklyTran.Right + span;
            cbWedWeeklyTran.Left = cbTueWeeklyTran.Right + span;
            cbThurWeeklyTran.Left = cbWedWeeklyTran.Right + span;
            cbFriWeeklyTran.Left = cbThurWeeklyTran.Right + span;
            cbSatWeeklyTran.Left = cbFriWeeklyTran.Right + span;
            cbSunWeeklyTran.Left = cbSatWeeklyTran.Right + span;
        }
        private void LoadSQLSchedulePage()
        {
           
            #region ScrollBars
            if (this._bIsNetBookMode == true)
            {
                                    this.ShowScrollBars();
            }

            #endregion ScrollBars
            if (isEdit)
            {
                try
                {
                    string serverName = selectedRow.Cells[1].Value.ToString().Split(':')[0];
                    IsLocal = serverName.ToLower().Contains(Environment.MachineName.ToLower());
                }
                catch (Exception)
                {

                }
            }


            if (IsLocal == true)
            {
                if (!isEdit)
                {
                    rbLocalPath.Visible = true;
                    rbManualPath.Visible = true;
                    cmbLocalDrives.Visible = true;
                    lbltmpBackupLocation.Visible = true;
                    lblManualPath.Location = new System.Drawing.Point(rbManualPath.Left, lblManualPath.Location.Y);
                    txtManualPath.Location = new System.Drawing.Point(lblManualPath.Right + 2, txtManualPath.Location.Y);

                    lbltmpBackupLocation.Enabled = true;
                    cmbLocalDrives.Enabled = true;
                    lblManualPath.Enabled = false;
                    txtManualPath.Enabled = false;
                    rbLocalPath.Checked = true;
                }
                lblMSSQLTempRemoteInfo.Visible = false;
            }
            else
            {
                if (!isEdit)
                {
                    rbLocalPath.Visible = false;
                    rbManualPath.Visible = false;
                    cmbLocalDrives.Visible = false;
                    cmbLocalDrives.Enabled = false;
                    lbltmpBackupLocation.Visible = false;
                    lblManualPath.Location = new System.Drawing.Point(rbManualPath.Left, 56);
                    txtManualPath.Location = new System.Drawing.Point(lblManualPath.Right + 2, 53);

                    lblManualPath.Enabled = true;
                    txtManualPath.Enabled = true;
                }
                lblMSSQLTempRemoteInfo.Visible = true;
                lblMSSQLTempRemoteInfo.Top = txtManualPath.Bottom + 2;
            }
            if (!isEdit)
                txtManualPath.Text = string.Empty;
            cldrRunOnce.MinDate = System.DateTime.Now.AddDays(1);
            if (!isEdit && IsNewJob == true)
            {
                tbRunOnceDate.Text = "";
                cmbLocalDrives.SelectedIndex = 0;
                cldrRunOnce.ResetText();
                foreach (Control ctrl in gbCompleteDB.Controls)
                {
                    if (ctrl is Panel)
                    {
                        foreach (var ctrl1 in ctrl.Controls)
                        {
                            if (ctrl1 is ComboBox)
                                ((ComboBox)ctrl1).SelectedIndex = 0;
                            if (ctrl1 is CheckBox)
                                ((CheckBox)ctrl1).CheckState = CheckState.Checked;
                            if (ctrl1 is RadioButton)
                                ((RadioButton)ctrl1).Checked = false;
                        }
                        rbRunDaily.Checked = true;
                    }
                }
                cbTrans.CheckState = CheckState.Unchecked;
                cbTrans_CheckedChanged(null, null);

                cbDBDiff.CheckState = CheckState.Unchecked;
                cbDBDiff_CheckedChanged(null, null);

            }
            else
            {
                cbDBDiff_CheckedChanged(null, null);
                cbTrans_CheckedChanged(null, null);

                rbRunEveryHoursDiff_CheckedChanged(null, null);
                rbRunDailyDiff_CheckedChanged(null, null);
                rbRunWeeklyDiff_CheckedChanged(null, null);

                rbRunEveryHoursTrans_CheckedChanged(null, null);
                rbRunDailyTrans_CheckedChanged(null, null);
                rbRunWeeklyTrans_CheckedChanged(null, null);
            }
        }

        #endregion Schedule SQL Part
    }
}
