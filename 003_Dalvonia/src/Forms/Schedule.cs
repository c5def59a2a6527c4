/*
 * Lets the user choose how backups repeat: either at a fixed interval, or on a weekly schedule
 * with a start time, an optional end time, chosen days and, when IsIntelli reports true, a power
 * action after the backup. The choice is written to the shared Settings instance. The constructor
 * sets fonts, localized texts and theme colors, loads the saved configuration, and then calls
 * LoadSchedule. LoadSchedule binds the drop-down lists, copies the saved values into the controls,
 * and decides which controls are enabled from the account type and the saved mode. The
 * CheckedChanged handlers keep that enabled state consistent while the user edits. Save_Click
 * validates the input, turns the chosen times into minutes since midnight, stores everything in
 * _Configurations, saves it, and adds or removes Windows scheduler tasks through
 * StartBackupInstance and EndBackupInstance.
 */
#region using ...

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using static Dalvonia.Scheduler.WindowsTaskScheduler;


#endregion

namespace Dalvonia.Forms
{
    /// <summary>
    /// Fixed-size dialog whose only lasting effects come from Save_Click, through
    /// _settingsObj.SaveConfig and the scheduler task calls. Cancel, Escape and a failed validation
    /// all leave the saved configuration as it was.
    /// </summary>
    public class Schedule : Form
    {
        #region DataConstruct

        /// <summary>
        /// Display/value pair bound to the hour, minute and AM/PM drop-downs. Name is the text the
        /// list shows, and Value is the number Save_Click calculates with. The combo boxes refer to
        /// these properties by the strings "Name" and "Value", so renaming either one breaks the
        /// binding at run time, not at compile time.
        /// </summary>
        private class TimeItem
        {
            #region properties

            /// <summary>
            /// Hour items hold 0 to 11, because the item shown as "12" carries 0. Minute items hold
            /// 0 to 50 in steps of 10. AM/PM items hold 0 for AM and 1 for PM.
            /// </summary>
            private int _Value;
            private string _Name;

            public TimeItem(int value, string name)
            {
                Name = name;
                Value = value;
            }

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public int Value
            {
                get { return _Value; }
                set { _Value = value; }
            }

            #endregion properties
        }

        /// <summary>
        /// Entry of ddlBackupInterval. Value is the interval in minutes: LoadSchedule matches it
        /// against _Configurations.BackupInterval, and Save_Click stores it there unchanged. Name
        /// is the label built by GetIntervalString.
        /// </summary>
        private class BackupIntervalItem
        {
            #region properties
            private int _Value;
            private string _Name;

            public BackupIntervalItem(int value, string name)
            {
                _Value = value;
                _Name = name;
            }
            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public int Value
            {
                get { return _Value; }
                set { _Value = value; }
            }

            #endregion properties
        }
        #endregion

        #region vars

        /// <summary>
        /// Owns the two ToolTips, which InitializeComponent creates with this container, so
        /// disposing it in Dispose releases them.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblBackupSchedule;
        private System.Windows.Forms.Panel pnlSettingsSchedule;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlEndDateContainer;
        private System.Windows.Forms.ComboBox ddlScheduleEndHour;
        private System.Windows.Forms.ComboBox ddlScheduleEndAMPM;
        private System.Windows.Forms.ComboBox ddlScheduleEndMin;
        private System.Windows.Forms.Label lblEndSep;
        private System.Windows.Forms.Panel pnlStartTimeContainer;
        private System.Windows.Forms.ComboBox ddlScheduleStartHour;
        private System.Windows.Forms.ComboBox ddlScheduleStartMin;
        private System.Windows.Forms.ComboBox ddlScheduleStartAMPM;
        private System.Windows.Forms.Label lblStartSep;
        private System.Windows.Forms.Label lblRunEveryDesc;
        private System.Windows.Forms.CheckBox ckbEnableScheduleEnd;
        private System.Windows.Forms.Label lblOn;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.RadioButton rdbSchedule;
        private System.Windows.Forms.RadioButton rdbBackupInterval;
        private System.Windows.Forms.Label lblHowOften;
        /// <summary>
        /// Owner-drawn tooltip for the Save and Cancel buttons, painted by ToolTip_Draw.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox cbkSun;
        private System.Windows.Forms.CheckBox cbkSat;
        private System.Windows.Forms.CheckBox cbkFri;
        private System.Windows.Forms.CheckBox cbkThu;
        private System.Windows.Forms.CheckBox cbkWed;
        private System.Windows.Forms.CheckBox cbkTue;
        private System.Windows.Forms.CheckBox cbkMon;
        private System.Windows.Forms.ComboBox ddlBackupInterval;
        private System.Windows.Forms.LinkLabel lnkPremiumSchedule;
        private System.Windows.Forms.Panel pnlPowerActions;
        private System.Windows.Forms.RadioButton rdbShutdown;
        private System.Windows.Forms.RadioButton rdbRestart;
        private System.Windows.Forms.RadioButton rdbLogoff;
        private System.Windows.Forms.RadioButton rdbHibernate;
        private System.Windows.Forms.CheckBox ckbForceClose;
        private System.Windows.Forms.CheckBox ckbPostBackupPowerActions;
        private System.Windows.Forms.PictureBox imgForceCloseWarning;
        /// <summary>
        /// Second owner-drawn tooltip, attached only to imgForceCloseWarning and painted by
        /// baloonTip_Draw. InitializeComponent gives it a 30000 ms auto-pop delay so the warning
        /// text stays up longer than a normal tooltip.
        /// </summary>
        ToolTip baloonTip;

        /// <summary>
        /// Shared settings object the whole form reads and writes through _Configurations,
        /// _OnlineSettings and _brandingVars. Edits to it reach storage only when Save_Click calls
        /// SaveConfig.
        /// </summary>
        private Settings _settingsObj = Settings.GetInstance();

        #endregion

        #region Cons/Destroy

        /// <summary>
        /// The steps run in a fixed order. InitializeComponent creates every control these lines
        /// touch. Texts are set before any Left is computed from an auto-sized control's Right.
        /// LoadConfigXML runs before LoadSchedule, which reads the loaded values.
        /// </summary>
        public Schedule()
        {
            this.InitializeComponent();

            //set fonts
            string MyFont = GHelper.GetFont();

            this.ShowInTaskbar = false;

            // The font family comes from GHelper.GetFont and replaces the Arial set in the
            // designer. The title uses 16 pt, the premium link 9 pt bold, and every other control
            // 10 pt.
            this.lblBackupSchedule.Font = new System.Drawing.Font(MyFont, 16F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbBackupInterval.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblHowOften.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbSchedule.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblRunEveryDesc.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblStart.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblOn.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.ckbEnableScheduleEnd.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);            
            this.cbkSun.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkSat.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkFri.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkThu.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkWed.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkTue.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.cbkMon.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.ddlBackupInterval.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkPremiumSchedule.Font = new System.Drawing.Font(MyFont, 9F, FontStyle.Bold, GraphicsUnit.Point);
            this.ckbPostBackupPowerActions.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbShutdown.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbRestart.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbHibernate.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.rdbLogoff.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.ckbForceClose.Font = new System.Drawing.Font(MyFont, 10F, FontStyle.Regular, GraphicsUnit.Point);

            //get text from resource file
            this.Icon = (System.Drawing.Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            // Each visible text is read from the resource strings, so the designer's English texts
            // are only placeholders until this point.
            this.Text = GHelper.GetResourceString("APP_TITLE", true);
            this.lblRunEveryDesc.Text = GHelper.GetResourceString("BACKUP_EVERY", true);
            this.lblBackupSchedule.Text = GHelper.GetResourceString("IDS_BACKUP_SCEDULE_TITLE", true);
            this.lblHowOften.Text = GHelper.GetResourceString("HOW_OFTEN", true);
            this.rdbBackupInterval.Text = GHelper.GetResourceString("BACKUP_EVERY", true);
            this.rdbSchedule.Text = GHelper.GetResourceString("ON_SCHEDULE", true);
            this.lblStart.Text = GHelper.GetResourceString("START", true);
            this.ckbEnableScheduleEnd.Text = GHelper.GetResourceString("END", true);
            this.lblOn.Text = GHelper.GetResourceString("ON", true);
            this.cbkMon.Text = GHelper.GetResourceString("MON", true);
            this.cbkTue.Text = GHelper.GetResourceString("TUE", true);
            this.cbkWed.Text = GHelper.GetResourceString("WED", true);
            this.cbkThu.Text = GHelper.GetResourceString("THU", true);
            this.cbkFri.Text = GHelper.GetResourceString("FRI", true);
            this.cbkSat.Text = GHelper.GetResourceString("SAT", true);
            this.cbkSun.Text = GHelper.GetResourceString("SUN", true);
            this.btnSave.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            this.btnCancel.BackgroundImage = (System.Drawing.Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            // The localized premium text is wrapped in parentheses, for example "(" + text + ")".
            this.lnkPremiumSchedule.Text = "(" + GHelper.GetResourceString("IDS_GO_PREMIUM", true) + ")";
            // Positioned only after rdbSchedule has received its localized text. rdbSchedule is
            // AutoSize, so its Right depends on that text, and the link is placed 3 px past it on
            // the same row.
            this.lnkPremiumSchedule.Left = this.rdbSchedule.Right + 3;
            this.ckbPostBackupPowerActions.Text = GHelper.GetResourceString("IDS_POST_BACKUP_POWER_ACTIONS", true);
            this.rdbShutdown.Text = GHelper.GetResourceString("IDS_SHUTDOWN", true);
            this.rdbRestart.Text = GHelper.GetResourceString("IDS_RESTART", true);
            this.rdbHibernate.Text = GHelper.GetResourceString("IDS_HIBERNATE", true);
            this.rdbLogoff.Text = GHelper.GetResourceString("IDS_LOGOFF", true);
            this.ckbForceClose.Text = GHelper.GetResourceString("IDS_FORCECLOSE", true);

            //custom tooltip for Baloon
            baloonTip.OwnerDraw = true;
            // Draw is raised only because OwnerDraw was set to true just above; without it the
            // tooltip paints itself and baloonTip_Draw never runs.
            baloonTip.Draw += new DrawToolTipEventHandler(baloonTip_Draw);
            baloonTip.SetToolTip(this.imgForceCloseWarning, GHelper.GetResourceString("IDS_FORCECLOSEWARNING", true)); 
            // ckbForceClose is AutoSize and has just received its localized text, so the warning
            // icon sits directly after the label's current right edge.
            this.imgForceCloseWarning.Left = this.ckbForceClose.Right;

            // Same owner-draw setup as baloonTip; both handlers paint identically, so the two
            // tooltips look the same apart from their delay settings.
            toolTip.OwnerDraw = true;
            toolTip.Draw += new DrawToolTipEventHandler(ToolTip_Draw);
            this.toolTip.SetToolTip(this.btnSave, GHelper.GetResourceString("SAVE", true));
            this.toolTip.SetToolTip(this.btnCancel, GHelper.GetResourceString("CANCEL", true));

            //loads settings
            _settingsObj.LoadConfigXML(null, false, false, false);

            //change styles based on the theme
            FormBorderHelper.ApplyTheme(this, Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor), Policy.IsLightTheme() ? 0 : 1);

            //change colors based on the theme
            this.LoadColors();                   
            
            // Runs after LoadConfigXML so that _Configurations and _OnlineSettings hold the saved
            // values it copies into the controls, and after LoadColors, which it does not depend
            // on.
            this.LoadSchedule();

            // The event is reached through the ThemeLoader type, so the subscription keeps a
            // reference to this form until Dispose removes the same handler.
            Dalvonia.Theme.ThemeLoader.ThemeChanged += new EventHandler(OnThemeChanged);
        }

        /// <summary>
        /// Reapplies the border theme, lets ThemeLoader.ChangeControlColors recolor the controls,
        /// then calls LoadColors. Because LoadColors runs last, its per-control color choices win
        /// over whatever ChangeControlColors set. The final ApplyTheme argument is 0 when
        /// Policy.IsLightTheme is true and 1 otherwise, the same as in the constructor.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor), Policy.IsLightTheme() ? 0 : 1);
            Dalvonia.Theme.ThemeLoader.ChangeControlColors(this);
            this.LoadColors();
        }

        #endregion

        /// <summary>
        /// Paints the force-close warning tooltip in theme colors: a fill, then a one-pixel border,
        /// then word-wrapped, vertically centered text. The border rectangle is one pixel narrower
        /// and shorter than e.Bounds, because DrawRectangle strokes the right and bottom edges at
        /// X+Width and Y+Height, which would fall outside the bounds; a 200×40 tooltip gets a
        /// 199×39 outline.
        /// </summary>
        private void baloonTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            //sets the background colour
            e.Graphics.FillRectangle(new SolidBrush(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackColorStart)), e.Bounds);

            //draw a rectangle around the tooltip
            e.Graphics.DrawRectangle(new Pen(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBorderColor)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));

            //Draw the text
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new System.Drawing.Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipTextColor), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackColorStart), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Same painting as baloonTip_Draw, used for the Save and Cancel tooltips. Text is inset 3
        /// px on the left and right and 2 px on the top and bottom, so a 200×40 tooltip lays its
        /// text out in 194×36 starting at X+3, Y+2. Colors are read from ThemeLoader at every
        /// paint, so a theme change shows on the next tooltip without re-subscribing.
        /// </summary>
        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            //sets the background colour
            e.Graphics.FillRectangle(new SolidBrush(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackColorStart)), e.Bounds);

            //draw a rectangle around the tooltip
            e.Graphics.DrawRectangle(new Pen(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBorderColor)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));

            //Draw the text
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new System.Drawing.Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipTextColor), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackColorStart), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        #region GUI-related methods

        /// <summary>
        /// Applies the current theme colors to the form, the header, the footer and every control
        /// in the settings area. Combo boxes get FlatStyle.Flat, and check boxes and radio buttons
        /// get FlatStyle.Standard. It runs from the constructor and again from OnThemeChanged, so
        /// any theme-dependent color left out here would keep its old value after a theme switch.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);

            // The header uses the title color pair, separate from the main body colors set just
            // above.
            this.pnlHeader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TitleBackColor);
            this.lblBackupSchedule.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TitleForeColor);

            // MouseDownBackColor is set to the footer background itself, so pressing either footer
            // button shows no color change beyond the hover color.
            this.pnlFooter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackColor);
            this.btnCancel.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterForeColor);
            this.btnCancel.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonMouseOverBackColor);
            this.btnCancel.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackColor);
            this.btnSave.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterForeColor);
            this.btnSave.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonMouseOverBackColor);
            this.btnSave.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackColor);

            // All check boxes and radio buttons below, including the weekday boxes, use the
            // RadioButton color ids; the panels and labels use the main body colors.
            this.pnlSettingsSchedule.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.pnlSettingsSchedule.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.lblHowOften.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblHowOften.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.rdbBackupInterval.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbBackupInterval.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbBackupInterval.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.lblRunEveryDesc.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblRunEveryDesc.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.ddlBackupInterval.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlBackupInterval.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlBackupInterval.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rdbSchedule.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbSchedule.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            // Only the normal and visited link colors come from the theme; ActiveLinkColor keeps
            // its designer value.
            this.lnkPremiumSchedule.LinkColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkColorNormal);
            this.lnkPremiumSchedule.VisitedLinkColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkColorVisited);
            this.lblStart.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblStart.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.pnlStartTimeContainer.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.pnlStartTimeContainer.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.ddlScheduleStartHour.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleStartHour.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleStartHour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStartSep.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblStartSep.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.ddlScheduleStartMin.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleStartMin.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleStartMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ddlScheduleStartAMPM.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleStartAMPM.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleStartAMPM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ckbEnableScheduleEnd.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.ckbEnableScheduleEnd.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.ckbEnableScheduleEnd.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.pnlEndDateContainer.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.pnlEndDateContainer.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.ddlScheduleEndHour.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleEndHour.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleEndHour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblEndSep.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblEndSep.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.ddlScheduleEndMin.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleEndMin.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleEndMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ddlScheduleEndAMPM.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxMainColor);
            this.ddlScheduleEndAMPM.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ComboBoxTextColor);
            this.ddlScheduleEndAMPM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblOn.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.lblOn.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.cbkMon.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkMon.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkMon.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkTue.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkTue.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkTue.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkWed.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkWed.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkWed.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkThu.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkThu.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkThu.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkFri.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkFri.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkFri.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkSat.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkSat.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkSat.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cbkSun.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.cbkSun.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.cbkSun.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ckbPostBackupPowerActions.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.ckbPostBackupPowerActions.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.ckbPostBackupPowerActions.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.pnlPowerActions.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainBackColorStart);
            this.pnlPowerActions.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.MainForeColor);
            this.rdbShutdown.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbShutdown.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbShutdown.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.rdbRestart.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbRestart.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbRestart.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.rdbHibernate.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbHibernate.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbHibernate.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.rdbLogoff.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.rdbLogoff.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.rdbLogoff.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ckbForceClose.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonMainColor);
            this.ckbForceClose.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RadioButtonTextColor);
            this.ckbForceClose.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
        }

        /// <summary>
        /// Enables the interval and schedule controls and hides the premium link. It leaves
        /// ckbEnableScheduleEnd and the power-action controls alone; LoadSchedule and the
        /// CheckedChanged handlers set their state.
        /// </summary>
        private void EnablePremiumControls()
        {
            this.rdbBackupInterval.Enabled = true;
            this.ddlBackupInterval.Enabled = true;
            this.rdbSchedule.Enabled = true;
            this.ddlScheduleStartHour.Enabled = true;
            this.ddlScheduleStartMin.Enabled = true;
            this.ddlScheduleStartAMPM.Enabled = true;
            this.ddlScheduleEndHour.Enabled = true;
            this.ddlScheduleEndMin.Enabled = true;
            this.ddlScheduleEndAMPM.Enabled = true;
            this.cbkFri.Enabled = true;
            this.cbkMon.Enabled = true;
            this.cbkSat.Enabled = true;
            this.cbkSun.Enabled = true;
            this.cbkThu.Enabled = true;
            this.cbkTue.Enabled = true;
            this.cbkWed.Enabled = true;
            this.lnkPremiumSchedule.Visible = false;
        }

        /// <summary>
        /// Keeps the interval option usable, disables the schedule radio, the time and the day
        /// controls, and shows lnkPremiumSchedule. LoadSchedule calls it when the account is free
        /// and not premium.
        /// </summary>
        private void DisablePremiumControls()
        {
            this.rdbBackupInterval.Enabled = true;
            this.ddlBackupInterval.Enabled = true;
            this.rdbSchedule.Enabled = false;
            this.ddlScheduleStartHour.Enabled = false;
            this.ddlScheduleStartMin.Enabled = false;
            this.ddlScheduleStartAMPM.Enabled = false;
            this.ddlScheduleEndHour.Enabled = false;
            this.ddlScheduleEndMin.Enabled = false;
            this.ddlScheduleEndAMPM.Enabled = false;
            this.cbkFri.Enabled = false;
            this.cbkMon.Enabled = false;
            this.cbkSat.Enabled = false;
            this.cbkSun.Enabled = false;
            this.cbkThu.Enabled = false;
            this.cbkTue.Enabled = false;
            this.cbkWed.Enabled = false;
            this.lnkPremiumSchedule.Visible = true;
        }

        /// <summary>
        /// Copies the saved configuration into the controls in this order: power-action visibility,
        /// the interval list chosen by account type, the time lists, the weekday layout, interval
        /// or schedule values depending on EnableBackupInterval, the day boxes, and finally the
        /// end-time enabled state. Every list has to be bound before any SelectedItem is set,
        /// because the matching loops walk Items, which the data sources fill.
        /// </summary>
        private void LoadSchedule()
        {
            //Control Visibility
            if (Settings.GetInstance().IsIntelli())
            {
                // The designer creates these controls hidden; they become visible only when
                // IsIntelli returns true.
                this.ckbPostBackupPowerActions.Visible = true;
                this.rdbShutdown.Visible = true;
                this.rdbRestart.Visible = true;
                this.rdbHibernate.Visible = true;
                this.rdbLogoff.Visible = true;
                this.ckbForceClose.Visible = true;
                this.imgForceCloseWarning.Visible = true;
            }
            else
            {
                //for personal visibility will be false default, it is intentionally written so its an easy find
                this.ckbPostBackupPowerActions.Visible = false;
                this.rdbShutdown.Visible = false;
                this.rdbRestart.Visible = false;
                this.rdbHibernate.Visible = false;
                this.rdbLogoff.Visible = false;
                this.ckbForceClose.Visible = false;
                this.imgForceCloseWarning.Visible = false;
            }

            //Interval Drop Down
            List<BackupIntervalItem> BackupInterval_Source = new List<BackupIntervalItem>();
            // A free, non-premium account gets three intervals of 240, 720 and 1440 minutes, and
            // the schedule controls are locked. Every other account gets eight intervals from 5
            // minutes to 1440.
            if (
                    _settingsObj._OnlineSettings.IsFreeAccount == true &&
                    _settingsObj._OnlineSettings.IsPremiumAccount == false
                )
            {
                // GetIntervalString(240) computes 240 / 60 = 4, so the label reads 4 followed by
                // the HOURS resource text.
                BackupInterval_Source.Add(new BackupIntervalItem(4 * 60, GetIntervalString(4 * 60)));
                BackupInterval_Source.Add(new BackupIntervalItem(12 * 60, GetIntervalString(12 * 60)));
                BackupInterval_Source.Add(new BackupIntervalItem(24 * 60, GetIntervalString(24 * 60)));

                DisablePremiumControls();
            }
            else
            {
                // 5, 15 and 30 are below 60 and are labelled in minutes; 60 and above are labelled
                // in whole hours.
                BackupInterval_Source.Add(new BackupIntervalItem(5, GetIntervalString(5)));
                BackupInterval_Source.Add(new BackupIntervalItem(15, GetIntervalString(15)));
                BackupInterval_Source.Add(new BackupIntervalItem(30, GetIntervalString(30)));
                BackupInterval_Source.Add(new BackupIntervalItem(60, GetIntervalString(60)));
                BackupInterval_Source.Add(new BackupIntervalItem(2 * 60, GetIntervalString(2 * 60)));
                BackupInterval_Source.Add(new BackupIntervalItem(4 * 60, GetIntervalString(4 * 60)));
                BackupInterval_Source.Add(new BackupIntervalItem(8 * 60, GetIntervalString(8 * 60)));
                BackupInterval_Source.Add(new BackupIntervalItem(24 * 60, GetIntervalString(24 * 60)));

                EnablePremiumControls();
            }

            // If the saved BackupInterval is not in the list chosen above, for example a saved 5
            // on a free account whose list starts at 240, the interval branch below falls back to
            // the first item.
            this.ddlBackupInterval.DataSource = BackupInterval_Source;
            this.ddlBackupInterval.DisplayMember = "Name";
            this.ddlBackupInterval.ValueMember = "Value";
            // lblRunEveryDesc is AutoSize with localized text, so the drop-down is placed 5 px
            // past its current right edge and given a fixed width of 200.
            this.ddlBackupInterval.Left = this.lblRunEveryDesc.Right + 5;
            this.ddlBackupInterval.Width = 200;

            //Start Time Drop Down (Hour- Minute- AM/PM)
            List<TimeItem> HourSource = new List<TimeItem>();            
            // Twelve items show 1 to 12, but "12" carries Value 0. With that, hour × 60 plus 720
            // for PM gives minutes since midnight: 12 AM is 0 and 12 PM is 720.
            HourSource.Add(new TimeItem(1, "1"));
            HourSource.Add(new TimeItem(2, "2"));
            HourSource.Add(new TimeItem(3, "3"));
            HourSource.Add(new TimeItem(4, "4"));
            HourSource.Add(new TimeItem(5, "5"));
            HourSource.Add(new TimeItem(6, "6"));
            HourSource.Add(new TimeItem(7, "7"));
            HourSource.Add(new TimeItem(8, "8"));
            HourSource.Add(new TimeItem(9, "9"));
            HourSource.Add(new TimeItem(10, "10"));
            HourSource.Add(new TimeItem(11, "11"));
            HourSource.Add(new TimeItem(0, "12"));
            this.ddlScheduleStartHour.DataSource = HourSource;
            this.ddlScheduleStartHour.DisplayMember = "Name";
            this.ddlScheduleStartHour.ValueMember = "Value";

            // Each combo box gets its own list object. Two combo boxes bound to one list in the
            // same binding context share a position, so choosing an end hour would also move the
            // start hour.
            List<TimeItem> EndHourSource = new List<TimeItem>();
            EndHourSource.Add(new TimeItem(1, "1"));
            EndHourSource.Add(new TimeItem(2, "2"));
            EndHourSource.Add(new TimeItem(3, "3"));
            EndHourSource.Add(new TimeItem(4, "4"));
            EndHourSource.Add(new TimeItem(5, "5"));
            EndHourSource.Add(new TimeItem(6, "6"));
            EndHourSource.Add(new TimeItem(7, "7"));
            EndHourSource.Add(new TimeItem(8, "8"));
            EndHourSource.Add(new TimeItem(9, "9"));
            EndHourSource.Add(new TimeItem(10, "10"));
            EndHourSource.Add(new TimeItem(11, "11"));
            EndHourSource.Add(new TimeItem(0, "12"));
            this.ddlScheduleEndHour.DataSource = EndHourSource;
            this.ddlScheduleEndHour.DisplayMember = "Name";
            this.ddlScheduleEndHour.ValueMember = "Value";

            // Minutes come in steps of 10. A saved time whose minutes are not a multiple of 10
            // matches no item and is shown as "00".
            List<TimeItem> MinSource = new List<TimeItem>();
            MinSource.Add(new TimeItem(0, "00"));
            MinSource.Add(new TimeItem(10, "10"));
            MinSource.Add(new TimeItem(20, "20"));
            MinSource.Add(new TimeItem(30, "30"));
            MinSource.Add(new TimeItem(40, "40"));
            MinSource.Add(new TimeItem(50, "50"));
            this.ddlScheduleStartMin.DataSource = MinSource;
            this.ddlScheduleStartMin.DisplayMember = "Name";
            this.ddlScheduleStartMin.ValueMember = "Value";

            List<TimeItem> EndMinSource = new List<TimeItem>();
            EndMinSource.Add(new TimeItem(0, "00"));
            EndMinSource.Add(new TimeItem(10, "10"));
            EndMinSource.Add(new TimeItem(20, "20"));
            EndMinSource.Add(new TimeItem(30, "30"));
            EndMinSource.Add(new TimeItem(40, "40"));
            EndMinSource.Add(new TimeItem(50, "50"));
            this.ddlScheduleEndMin.DataSource = EndMinSource;
            this.ddlScheduleEndMin.DisplayMember = "Name";
            this.ddlScheduleEndMin.ValueMember = "Value";

            // AM carries 0 and PM carries 1; Save_Click adds 720 minutes only when the value is 1.
            List<TimeItem> AMPMSource = new List<TimeItem>();
            AMPMSource.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            AMPMSource.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            this.ddlScheduleStartAMPM.DataSource = AMPMSource;
            this.ddlScheduleStartAMPM.DisplayMember = "Name";
            this.ddlScheduleStartAMPM.ValueMember = "Value";

            List<TimeItem> EndAMPMSource = new List<TimeItem>();
            EndAMPMSource.Add(new TimeItem(0, GHelper.GetResourceString("AM", true)));
            EndAMPMSource.Add(new TimeItem(1, GHelper.GetResourceString("PM", true)));
            this.ddlScheduleEndAMPM.DataSource = EndAMPMSource;
            this.ddlScheduleEndAMPM.DisplayMember = "Name";
            this.ddlScheduleEndAMPM.ValueMember = "Value";
            // The end-time panel starts 5 px past the End check box, and the start-time panel is
            // aligned to the same Left so the two rows of time boxes line up.
            this.pnlEndDateContainer.Left = ckbEnableScheduleEnd.Right + 5;
            this.pnlStartTimeContainer.Left = pnlEndDateContainer.Left;

            //Weekday check boxes (MON- TUE- WED- Thu- Fri- Sat- Sun)
            this.lblOn.Text = GHelper.GetResourceString("ON", true);

            // Each weekday box is placed 3 px past the previous box's right edge, after its
            // localized text is set. The boxes are AutoSize, so a longer day name pushes the rest
            // to the right. Mon starts 7 px past lblOn.
            this.cbkMon.Text = GHelper.GetResourceString("MON", true);
            this.cbkMon.Left = this.lblOn.Right + 7;

            this.cbkTue.Text = GHelper.GetResourceString("TUE", true);
            this.cbkTue.Left = this.cbkMon.Right + 3;

            this.cbkWed.Text = GHelper.GetResourceString("WED", true);
            this.cbkWed.Left = this.cbkTue.Right + 3;

            this.cbkThu.Text = GHelper.GetResourceString("THU", true);
            this.cbkThu.Left = this.cbkWed.Right + 3;

            this.cbkFri.Text = GHelper.GetResourceString("FRI", true);
            this.cbkFri.Left = this.cbkThu.Right + 3;

            this.cbkSat.Text = GHelper.GetResourceString("SAT", true);
            this.cbkSat.Left = this.cbkFri.Right + 3;

            this.cbkSun.Text = GHelper.GetResourceString("SUN", true);
            this.cbkSun.Left = this.cbkSat.Right + 3;

            // Interval mode. This branch selects the saved interval, resets every schedule
            // drop-down to its first item, and disables the schedule, end and power-action
            // controls.
            if (this._settingsObj._Configurations.EnableBackupInterval == true)
            {
                //Run every 
                //The first item of the combobox will be set, in case we don't find Values in my item collection(custom settings).
                this.rdbBackupInterval.Checked = true;
                this.rdbSchedule.Checked = false;
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
                //Set value based on  _Configurations
                foreach (BackupIntervalItem t in ddlBackupInterval.Items)
                {
                    // Matched by minute value; the first equal item wins and ends the search.
                    if (t.Value == this._settingsObj._Configurations.BackupInterval)
                    {
                        ddlBackupInterval.SelectedItem = t;
                        break;
                    }
                    ddlBackupInterval.Width = 200;

                }
                this.ddlBackupInterval.Enabled = true;
                // The schedule boxes are reset to their first items. A user who later switches to
                // the schedule and ticks End without changing anything has start 1:00 AM and end
                // 1:00 AM, which Save_Click rejects as a conflict.
                this.ddlScheduleStartHour.Enabled = false;
                ddlScheduleStartHour.SelectedItem = ddlScheduleStartHour.Items[0];

                this.ddlScheduleStartMin.Enabled = false;
                ddlScheduleStartMin.SelectedItem = ddlScheduleStartMin.Items[0];
                this.ddlScheduleStartAMPM.Enabled = false;
                ddlScheduleStartAMPM.SelectedItem = ddlScheduleStartAMPM.Items[0];
                
                this.ckbEnableScheduleEnd.Enabled = false;
                this.ddlScheduleEndHour.Enabled = false;
                ddlScheduleEndHour.SelectedItem = ddlScheduleEndHour.Items[0];
                this.ddlScheduleEndMin.Enabled = false;
                ddlScheduleEndMin.SelectedItem = ddlScheduleEndMin.Items[0];
                this.ddlScheduleEndAMPM.Enabled = false;
                ddlScheduleEndAMPM.SelectedItem = ddlScheduleEndAMPM.Items[0];

                // Power actions are disabled in interval mode. Save_Click also clears
                // PostBackupPowerActions, BackupPowerActionsType and ForceClose when it saves in
                // this mode.
                this.ckbPostBackupPowerActions.Enabled = false;
                this.rdbShutdown.Enabled = false;
                this.rdbRestart.Enabled = false;
                this.rdbHibernate.Enabled = false;
                this.rdbLogoff.Enabled = false;
                this.ckbForceClose.Enabled = false;
                this.imgForceCloseWarning.Enabled = false;
            }
            else
            {
                //Run schedule 
                this.rdbBackupInterval.Checked = false;
                // rdbSchedule starts unchecked, so checking it here raises
                // rdbSchedule_CheckedChanged. That handler sets the enabled state of the start,
                // day, end and power-action controls before the values below are filled in.
                this.rdbSchedule.Checked = true;
                //schedule start time
                ddlBackupInterval.SelectedItem = ddlBackupInterval.Items[0];
                this.ddlBackupInterval.Enabled = false;
                int startHourModifier = 0; int endHourModifier=0;

                // Times of 720 minutes and above fall at or after noon, so 12 is taken off the hour
                // count to bring it back into the 0 to 11 range of the hour items.
                if (this._settingsObj._Configurations.ScheduleStartTime >= 720)
                {
                    startHourModifier = 12;
                }
                if (this._settingsObj._Configurations.ScheduleEndTime >= 720)
                {
                    endHourModifier = 12;
                }
                // Start with the first item as a fallback, so an unmatched stored hour still
                // leaves a valid selection.
                ddlScheduleStartHour.SelectedItem = ddlScheduleStartHour.Items[0];
                foreach (TimeItem t in ddlScheduleStartHour.Items)
                {
                    // Worked example for 810 (1:30 PM): 810 % 60 = 30, (810 − 30) / 60 = 13, and
                    // 13 − 12 = 1 matches the "1" item. For 720 the result is 12 − 12 = 0, the
                    // "12" item.
                    if (t.Value == ((this._settingsObj._Configurations.ScheduleStartTime - this._settingsObj._Configurations.ScheduleStartTime % 60) / 60) - startHourModifier)
                    {
                        ddlScheduleStartHour.SelectedItem = t;
                        break;
                    }
                }

                ddlScheduleStartMin.SelectedItem = ddlScheduleStartMin.Items[0];
                foreach (TimeItem t in ddlScheduleStartMin.Items)
                {
                    // For 810 the remainder is 30, which selects "30"; a remainder like 15 matches
                    // nothing and keeps "00".
                    if (t.Value == this._settingsObj._Configurations.ScheduleStartTime % 60)
                    {
                        ddlScheduleStartMin.SelectedItem = t;
                        break;
                    }
                }

                ddlScheduleStartAMPM.SelectedItem = ddlScheduleStartAMPM.Items[0];
                foreach (TimeItem t in ddlScheduleStartAMPM.Items)
                {
                    // 720 and above select PM. 720 itself is 12:00 PM, shown as hour "12", minute
                    // "00", PM.
                    if (t.Value == (this._settingsObj._Configurations.ScheduleStartTime < 720 ? 0 : 1))
                    {
                        ddlScheduleStartAMPM.SelectedItem = t;
                        break;
                    }
                }

                //end time
                ddlScheduleEndHour.SelectedItem = ddlScheduleEndHour.Items[0];
                ddlScheduleEndMin.SelectedItem = ddlScheduleEndMin.Items[0];
                ddlScheduleEndAMPM.SelectedItem = ddlScheduleEndAMPM.Items[0];
                // An end time of 0 (12:00 AM) or above counts as set. Save writes -1 when the end
                // is switched off, and any value below 0 leaves the End box unticked and the end
                // boxes disabled.
                if (this._settingsObj._Configurations.ScheduleEndTime >= 0)
                {
                    foreach (TimeItem t in ddlScheduleEndHour.Items)
                    {
                        // Same hour formula as the start time. An end of 0 gives hour 0 (the "12"
                        // item) with AM, that is, 12:00 AM.
                        if (t.Value == (this._settingsObj._Configurations.ScheduleEndTime - this._settingsObj._Configurations.ScheduleEndTime % 60) / 60 - endHourModifier)
                        {
                            ddlScheduleEndHour.SelectedItem = t;
                            break;
                        }
                    }

                    foreach (TimeItem t in ddlScheduleEndMin.Items)
                    {
                        if (t.Value == this._settingsObj._Configurations.ScheduleEndTime % 60)
                        {
                            ddlScheduleEndMin.SelectedItem = t;
                            break;
                        }
                    }

                    foreach (TimeItem t in ddlScheduleEndAMPM.Items)
                    {
                        if (t.Value == (this._settingsObj._Configurations.ScheduleEndTime < 720 ? 0 : 1))
                        {
                            ddlScheduleEndAMPM.SelectedItem = t;
                            break;
                        }
                    }
                    // A stored end time is present, so the End box is ticked and its three
                    // drop-downs are enabled.
                    ddlScheduleEndHour.Enabled = true;
                    ddlScheduleEndMin.Enabled = true;
                    ddlScheduleEndAMPM.Enabled = true;
                    ckbEnableScheduleEnd.Checked = true;
                }
                else
                {
                    ddlScheduleEndHour.Enabled = false;
                    ddlScheduleEndMin.Enabled = false;
                    ddlScheduleEndAMPM.Enabled = false;
                    ckbEnableScheduleEnd.Checked = false;
                }
                // Restores the power action: type 2 checks Restart, 3 Hibernate and 4 Logoff. Any
                // other value leaves Shutdown, which the designer checks by default.
                this.ckbPostBackupPowerActions.Checked = this._settingsObj._Configurations.PostBackupPowerActions;
                if (this._settingsObj._Configurations.BackupPowerActionsType == 2)
                {
                    this.rdbRestart.Checked = true;
                }
                else if (this._settingsObj._Configurations.BackupPowerActionsType == 3)
                {
                    this.rdbHibernate.Checked = true;
                }
                else if (this._settingsObj._Configurations.BackupPowerActionsType == 4)
                {
                    this.rdbLogoff.Checked = true;
                }
                this.ckbForceClose.Checked = this._settingsObj._Configurations.ForceClose;
                // The power-action check box is enabled, and its dependents are set explicitly
                // from its current state. Assigning Checked above raises the CheckedChanged
                // handler only when the value actually changes, so it cannot be relied on here.
                this.ckbPostBackupPowerActions.Enabled = true;
                if (ckbPostBackupPowerActions.Checked)
                {
                    this.rdbShutdown.Enabled = true;
                    this.rdbRestart.Enabled = true;
                    this.rdbHibernate.Enabled = true;
                    this.rdbLogoff.Enabled = true;
                    this.ckbForceClose.Enabled = true;
                    this.imgForceCloseWarning.Enabled = true;
                }
                else
                {
                    this.rdbShutdown.Enabled = false;
                    this.rdbRestart.Enabled = false;
                    this.rdbHibernate.Enabled = false;
                    this.rdbLogoff.Enabled = false;
                    this.ckbForceClose.Enabled = false;
                    this.imgForceCloseWarning.Enabled = false;
                }
            }
            //schedule interval
            cbkMon.Checked = cbkTue.Checked = cbkWed.Checked = cbkThu.Checked = cbkSat.Checked = cbkFri.Checked = cbkSun.Checked = true;
            // All seven boxes are ticked first, so a stored 0 shows every day as selected.
            // Save_Click will not save a schedule with no day ticked.
            if (this._settingsObj._Configurations.ScheduleDays != 0)
            {
                // A stored value is decoded by DaysOfWeek. IsAllDays ticks every box; otherwise
                // each box follows its own day flag.
                DaysOfWeek t = new DaysOfWeek(this._settingsObj._Configurations.ScheduleDays);
                if (t.IsAllDays)
                {
                    this.cbkMon.Checked = this.cbkTue.Checked = this.cbkWed.Checked = this.cbkThu.Checked = this.cbkSat.Checked = this.cbkFri.Checked = this.cbkSun.Checked = true;
                }
                else
                {
                    if (t.IsFriday)
                    {
                        this.cbkFri.Checked = true;
                    }
                    else
                    {
                        this.cbkFri.Checked = false;
                    }
                    if (t.IsMonday)
                    {
                        this.cbkMon.Checked = true;
                    }
                    else
                    {
                        this.cbkMon.Checked = false;
                    }
                    if (t.IsSaturday)
                    {
                        this.cbkSat.Checked = true;
                    }
                    else
                    {
                        this.cbkSat.Checked = false;
                    }
                    if (t.IsSunday)
                    {
                        this.cbkSun.Checked = true;
                    }
                    else
                    {
                        this.cbkSun.Checked = false;
                    }
                    if (t.IsThursday)
                    {
                        this.cbkThu.Checked = true;
                    }
                    else
                    {
                        this.cbkThu.Checked = false;
                    }
                    if (t.IsTuesday)
                    {
                        this.cbkTue.Checked = true;
                    }
                    else
                    {
                        this.cbkTue.Checked = false;
                    }
                    if (t.IsWednesday)
                    {
                        this.cbkWed.Checked = true;
                    }
                    else
                    {
                        this.cbkWed.Checked = false;
                    }
                }
            }
            // Runs for both modes after the branches above. In interval mode ckbEnableScheduleEnd
            // keeps its unticked designer default, so the end drop-downs end up disabled.
            if (this.ckbEnableScheduleEnd.Checked)
            {
                this.ddlScheduleEndHour.Enabled = true;
                this.ddlScheduleEndMin.Enabled = true;
                this.ddlScheduleEndAMPM.Enabled = true;
            }
            else
            {
                this.ddlScheduleEndHour.Enabled = false;
                this.ddlScheduleEndMin.Enabled = false;
                this.ddlScheduleEndAMPM.Enabled = false;
            }
        }

        #endregion GUI-related methods

        #region buttons event handlers

        /// <summary>
        /// Save button event handler.
        /// Validate the value of the Dropdownlist.
        /// Determine what checkbox is checked so that we can set schedule time.
        /// Set windows schedule bassed on the type of the schedule.
        /// Set new backup interval.
        /// Save user setting on the xml file.
        /// </summary>
        /// <param name="sender">Default System Parameter</param>
        /// <param name="e">Default System Parameter</param>
        private void Save_Click(object sender, EventArgs e)
        {
            // Rejects a schedule whose end equals its start, comparing the hour, minute and AM/PM
            // values, and returns without saving or closing. Start 9:00 PM with end 9:00 PM is
            // refused, while 9:00 AM to 9:00 PM passes.
            if (rdbSchedule.Checked == true)
            {
                if (this.ckbEnableScheduleEnd.Checked)
                {
                    int StartHour = ((TimeItem)this.ddlScheduleStartHour.SelectedItem).Value;
                    int StartMin = ((TimeItem)this.ddlScheduleStartMin.SelectedItem).Value;
                    int StartAMPM = ((TimeItem)this.ddlScheduleStartAMPM.SelectedItem).Value;
                    int EndHour = ((TimeItem)this.ddlScheduleEndHour.SelectedItem).Value;
                    int EndMin = ((TimeItem)this.ddlScheduleEndMin.SelectedItem).Value;
                    int EndAMPM = ((TimeItem)this.ddlScheduleEndAMPM.SelectedItem).Value;
                    if (StartHour == EndHour && StartMin == EndMin && StartAMPM == EndAMPM)
                    {
                        // Focus goes to the start hour before the warning is shown, so the user
                        // lands on a box to change after closing the message.
                        this.ddlScheduleStartHour.Focus();
                        GHelper.GMessageBox(GHelper.GetResourceString("IDS_BACKUP_SCHED_TIME_CONFLICT", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // The mode is stored first; the branch below reads it back from _Configurations.
            this._settingsObj._Configurations.EnableBackupInterval = this.rdbBackupInterval.Checked;
            // Interval mode removes both scheduler tasks, stores the interval in minutes, clears
            // all power-action settings and saves; it does not create any task.
            if (this._settingsObj._Configurations.EnableBackupInterval)
            {
                string startTaskName = this._settingsObj.GetValue("AppConfig:WindowsStartBackupSchedulerTaskName", Settings.SettingsType.enumAppConfig).ToString();
                String closeTaskName = this._settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", Settings.SettingsType.enumAppConfig).ToString();
                // Task names from app config contain "Dalvonia". Branded installs swap that for the
                // brand's product name. The schedule branch does the same replacement for the end
                // task, and both places must build the name the same way for vRemoveTask to get
                // the branded name.
                if (this._settingsObj._brandingVars.IsBranded)
                {
                    startTaskName = startTaskName.Replace("Dalvonia", this._settingsObj._brandingVars.ProductName);
                    closeTaskName = closeTaskName.Replace("Dalvonia", this._settingsObj._brandingVars.ProductName);
                }
                StartBackupInstance.vRemoveTask(startTaskName);
                EndBackupInstance.vRemoveTask(closeTaskName);
                // The cast holds because ddlBackupInterval's data source contains only
                // BackupIntervalItem objects, bound in LoadSchedule.
                this._settingsObj._Configurations.BackupInterval = ((BackupIntervalItem)this.ddlBackupInterval.SelectedItem).Value;
                this._settingsObj._Configurations.PostBackupPowerActions = false;
                this._settingsObj._Configurations.BackupPowerActionsType = 0;
                this._settingsObj._Configurations.ForceClose = false;
                this._settingsObj.SaveConfig();
            }
            else
            {
                // With no day ticked, the user sees a warning and the method returns before
                // anything is stored, leaving the form open.
                if (this.cbkFri.Checked == false && this.cbkMon.Checked == false && this.cbkSat.Checked == false && this.cbkSun.Checked == false
                    && this.cbkThu.Checked == false && this.cbkTue.Checked == false && this.cbkWed.Checked == false)
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("PLEASE_SELECT_DAYS", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #region get start Time
                // The start time is stored as minutes since midnight: hour value × 60 + minutes +
                // 720 for PM. 12:10 AM gives 10, 12:10 PM gives 730, and 11:50 PM gives 11 × 60 +
                // 50 + 720 = 1430, the largest possible value.
                int modifier = 0;
                if (((TimeItem)this.ddlScheduleStartAMPM.SelectedItem).Value == 1)
                {
                    modifier = 720;
                }
                int CustomStartHour = ((TimeItem)this.ddlScheduleStartHour.SelectedItem).Value;
                int CustomStartMin = ((TimeItem)this.ddlScheduleStartMin.SelectedItem).Value;
                int CustomStartTime = CustomStartHour * 60 + CustomStartMin + modifier;
                this._settingsObj._Configurations.ScheduleStartTime = CustomStartTime;
                #endregion get start Time
                #region get Days
                DaysOfWeek t = new DaysOfWeek(0);
                // When all seven days are ticked, the single EveryDay value is added instead of
                // seven separate days. LoadSchedule checks IsAllDays before the per-day flags when
                // it reads the value back.
                if (this.cbkMon.Checked == true && this.cbkTue.Checked == true && this.cbkWed.Checked == true && this.cbkThu.Checked == true && this.cbkSat.Checked == true && this.cbkFri.Checked == true && this.cbkSun.Checked == true)
                {
                    //adding weekdays
                    t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_EveryDay);
                }
                else
                {
                    // Otherwise each ticked day is added to t, which starts from DaysOfWeek(0), so
                    // unticked days contribute nothing.
                    if (this.cbkFri.Checked)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Friday);
                    }
                    if (this.cbkMon.Checked)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Monday);
                    }
                    if (cbkSat.Checked == true)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Saturday);
                    }
                    if (cbkSun.Checked == true)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Sunday);
                    }
                    if (cbkThu.Checked == true)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Thursday);
                    }
                    if (cbkTue.Checked == true)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Tuesday);
                    }
                    if (cbkWed.Checked == true)
                    {
                        t.vAddDay(DaysOfWeek.enumDaysOfTheWeek.enumDaysOfWeek_Wednesday);
                    }
                }
                // The combined day value from DaysOfWeek is what LoadSchedule later decodes.
                this._settingsObj._Configurations.ScheduleDays = t.DaysofWeek;
                #endregion get Days
                #region get EndTime
                // With End ticked, the end time uses the same minutes formula as the start time,
                // and vSetWindowsScheduler(false) is called on EndBackupInstance before the
                // configuration is saved.
                if (this.ckbEnableScheduleEnd.Checked)
                {
                    #region get end Time 
                    modifier = 0;
                    if (((TimeItem)this.ddlScheduleEndAMPM.SelectedItem).Value == 1)
                    {
                        modifier = 720;
                    }
                    int CustomEndHour = ((TimeItem)this.ddlScheduleEndHour.SelectedItem).Value;
                    int CustomEndMin = ((TimeItem)this.ddlScheduleEndMin.SelectedItem).Value;
                    int CustomEndTime = CustomEndHour * 60 + CustomEndMin + modifier;
                    this._settingsObj._Configurations.ScheduleEndTime = CustomEndTime;
                    #endregion get end Time
                    EndBackupInstance.vSetWindowsScheduler(false);
                }
                else
                {
                    // -1 marks the end as switched off, and LoadSchedule treats any value below 0
                    // that way. The end task is removed under a name built the same branded way as
                    // in interval mode.
                    this._settingsObj._Configurations.ScheduleEndTime = -1;
                    String closeTaskName = this._settingsObj.GetValue("AppConfig:WindowsEndBackupSchedulerTaskName", Settings.SettingsType.enumAppConfig).ToString();
                    if (this._settingsObj._brandingVars.IsBranded)
                    {
                        closeTaskName = closeTaskName.Replace("Dalvonia", this._settingsObj._brandingVars.ProductName);
                    }
                    EndBackupInstance.vRemoveTask(closeTaskName);
                }
                // Power action types: 1 Shutdown, 2 Restart, 3 Hibernate, 4 Logoff, and 0 when no
                // radio is checked or the power-action box is unticked. LoadSchedule maps 2, 3 and
                // 4 back to their radios.
                this._settingsObj._Configurations.PostBackupPowerActions = ckbPostBackupPowerActions.Checked;
                if (ckbPostBackupPowerActions.Checked)
                {
                    if (this.rdbShutdown.Checked)
                    {
                        this._settingsObj._Configurations.BackupPowerActionsType = 1;
                    }
                    else if (this.rdbRestart.Checked)
                    {
                        this._settingsObj._Configurations.BackupPowerActionsType = 2;
                    }
                    else if (this.rdbHibernate.Checked)
                    {
                        this._settingsObj._Configurations.BackupPowerActionsType = 3;
                    }
                    else if (this.rdbLogoff.Checked)
                    {
                        this._settingsObj._Configurations.BackupPowerActionsType = 4;
                    }
                    else
                    {
                        this._settingsObj._Configurations.BackupPowerActionsType = 0;
                    }
                    //only for on Schedule (not be implemented to on Backup Interval to maintain the feature)
                    this._settingsObj._Configurations.ForceClose = ckbForceClose.Checked;
                }
                else
                {
                    this._settingsObj._Configurations.BackupPowerActionsType = 0;
                    this._settingsObj._Configurations.ForceClose = false;
                }
                this._settingsObj._Configurations.ForceClose = this.ckbForceClose.Checked;
                #endregion GetEndTime
                // The configuration is saved before vSetWindowsScheduler(true) is called on
                // StartBackupInstance for the start task.
                this._settingsObj.SaveConfig();
                StartBackupInstance.vSetWindowsScheduler(true);
            }

            //updating interval display on GUI, which might have been changed on Schedule Form
            try
            { ((MainSmall)this.Owner).UpdateIntervalOnGUI(); }
            catch { }  //ignoring exceptions

            // Reached only after a successful save in either mode. The owner refresh above runs
            // first, and any exception from it is swallowed, for example when Owner is null or not
            // a MainSmall, so the form still closes.
            this.Close();
        }

        /// <summary>
        /// Cancel button event handler.
        /// </summary>
        /// <param name="sender">Default System Parameter</param>
        /// <param name="e">Default System Parameter</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling SaveConfig or any scheduler method.
            this.Close();
        }

        #endregion buttons event handlers

        /// <summary>
        /// Enables the end drop-downs only while End is ticked. LoadSchedule repeats this rule at
        /// its end because setting Checked there raises this handler only when the value changes.
        /// </summary>
        private void ckbEnableScheduleEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbEnableScheduleEnd.Checked)
            {
                this.ddlScheduleEndHour.Enabled = true;
                this.ddlScheduleEndMin.Enabled = true;
                this.ddlScheduleEndAMPM.Enabled = true;
            }
            else
            {
                this.ddlScheduleEndHour.Enabled = false;
                this.ddlScheduleEndMin.Enabled = false;
                this.ddlScheduleEndAMPM.Enabled = false;
            }
        }

        /// <summary>
        /// Runs in both directions. Choosing rdbBackupInterval unchecks rdbSchedule in the same
        /// container, which raises this handler too. In schedule mode the end and power-action
        /// controls follow their own check boxes; otherwise everything schedule-related is disabled
        /// and ddlBackupInterval is enabled again.
        /// </summary>
        private void rdbSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbSchedule.Checked)
            {
                this.ddlBackupInterval.Enabled = false;
                if (this.ckbEnableScheduleEnd.Checked)
                {
                    this.ddlScheduleEndHour.Enabled = true;
                    this.ddlScheduleEndMin.Enabled = true;
                    this.ddlScheduleEndAMPM.Enabled = true;
                }
                else
                {
                    this.ddlScheduleEndHour.Enabled = false;
                    this.ddlScheduleEndMin.Enabled = false;
                    this.ddlScheduleEndAMPM.Enabled = false;
                }
                this.ddlScheduleStartHour.Enabled = true;
                this.ddlScheduleStartMin.Enabled = true;
                this.ddlScheduleStartAMPM.Enabled = true;
                this.ckbEnableScheduleEnd.Enabled = true;
                // A chained assignment enables all seven weekday boxes at once.
                this.cbkMon.Enabled = this.cbkTue.Enabled = this.cbkWed.Enabled = this.cbkThu.Enabled = this.cbkSat.Enabled = this.cbkFri.Enabled = this.cbkSun.Enabled = true;

                this.ckbPostBackupPowerActions.Enabled = true;
                if (ckbPostBackupPowerActions.Checked)
                {
                    this.rdbShutdown.Enabled = true;
                    this.rdbRestart.Enabled = true;
                    this.rdbHibernate.Enabled = true;
                    this.rdbLogoff.Enabled = true;
                    this.ckbForceClose.Enabled = true;
                    this.imgForceCloseWarning.Enabled = true;
                }
                else
                {
                    this.rdbShutdown.Enabled = false;
                    this.rdbRestart.Enabled = false;
                    this.rdbHibernate.Enabled = false;
                    this.rdbLogoff.Enabled = false;
                    this.ckbForceClose.Enabled = false;
                    this.imgForceCloseWarning.Enabled = false;
                }
            }
            else
            {
                this.ddlBackupInterval.Enabled = true;
                this.ddlScheduleEndHour.Enabled = false;
                this.ddlScheduleEndMin.Enabled = false;
                this.ddlScheduleEndAMPM.Enabled = false;
                this.ddlScheduleStartHour.Enabled = false;
                this.ddlScheduleStartMin.Enabled = false;
                this.ddlScheduleStartAMPM.Enabled = false;
                this.ckbEnableScheduleEnd.Enabled = false;
                // The weekday boxes keep their ticks while disabled, so switching back to the
                // schedule shows the same days.
                this.cbkMon.Enabled = this.cbkTue.Enabled = this.cbkWed.Enabled = this.cbkThu.Enabled = this.cbkSat.Enabled = this.cbkFri.Enabled = this.cbkSun.Enabled = false;

                this.ckbPostBackupPowerActions.Enabled = false;
                this.rdbShutdown.Enabled = false;
                this.rdbRestart.Enabled = false;
                this.rdbHibernate.Enabled = false;
                this.rdbLogoff.Enabled = false;
                this.ckbForceClose.Enabled = false;
                this.imgForceCloseWarning.Enabled = false;
            }
        }

        #region Helper Functions

        /// <summary>
        /// Uses integer division, so any value of 60 or more is shown in whole hours: 90 gives "1"
        /// plus the HOURS text, 1440 gives "24", and 5 gives 0 hours and falls through to "5" plus
        /// the MINS text. The number and the resource text are joined with one space.
        /// </summary>
        private string GetIntervalString(int mins)
        {
            int hours = mins / 60;
            if (hours > 0)
            {
                return string.Format("{0} {1}", hours, GHelper.GetResourceString("HOURS", true));
            }
            else
            {
                return string.Format("{0} {1}", mins, GHelper.GetResourceString("MINS", true));//min
            }
        }

        #endregion

        //Keys.Escape not defined as a key press constant on a form (rather on a control) so we have to intervene in the ProcessCmdKey call
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form, but the key is still passed to the base class and its return
            // value is returned unchanged.
            if (keyData == Keys.Escape)
                this.Close();
            //call the base class to make it more universal
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Hands the fixed link id to the LinkBuilder instance, which decides what opens; the link
        /// is visible only after DisablePremiumControls.
        /// </summary>
        private void lnkPremiumSchedule_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder _linkBuilderObj = Dalvonia.LinkBuilder.GetInstance();
            _linkBuilderObj.GoLinkId(301);
        }

        /// <summary>
        /// Enables the power-action radios, ForceClose and its warning icon only while the
        /// power-action box is ticked. LoadSchedule and rdbSchedule_CheckedChanged apply the same
        /// rule when they set the enabled state themselves.
        /// </summary>
        private void ckbPostBackupPowerActions_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbPostBackupPowerActions.Checked)
            {
                this.rdbShutdown.Enabled = true;
                this.rdbRestart.Enabled = true;
                this.rdbHibernate.Enabled = true;
                this.rdbLogoff.Enabled = true;
                this.ckbForceClose.Enabled = true;
                this.imgForceCloseWarning.Enabled = true;
            }
            else
            {
                this.rdbShutdown.Enabled = false;
                this.rdbRestart.Enabled = false;
                this.rdbHibernate.Enabled = false;
                this.rdbLogoff.Enabled = false;
                this.ckbForceClose.Enabled = false;
                this.imgForceCloseWarning.Enabled = false;
            }
        }

        #region Windows Designer generated code

        #region Cons/Destr

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The theme handler is removed only on an explicit dispose. A new delegate built from
            // the same method and the same instance compares equal to the one added in the
            // constructor, so the -= removes it. Disposing components then releases both tooltips.
            if (disposing)
            {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= new EventHandler(OnThemeChanged);
                if (this.components != null)
                    this.components.Dispose();
            }
            // Always called, for both disposing and finalizer paths, so the base Form releases its
            // own resources.
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Schedule));
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblBackupSchedule = new System.Windows.Forms.Label();
            this.pnlSettingsSchedule = new System.Windows.Forms.Panel();
            this.pnlPowerActions = new System.Windows.Forms.Panel();
            this.rdbShutdown = new System.Windows.Forms.RadioButton();
            this.rdbRestart = new System.Windows.Forms.RadioButton();
            this.rdbLogoff = new System.Windows.Forms.RadioButton();
            this.rdbHibernate = new System.Windows.Forms.RadioButton();
            this.ckbForceClose = new System.Windows.Forms.CheckBox();
            this.ckbPostBackupPowerActions = new System.Windows.Forms.CheckBox();
            this.lnkPremiumSchedule = new System.Windows.Forms.LinkLabel();
            this.ddlBackupInterval = new System.Windows.Forms.ComboBox();
            this.pnlEndDateContainer = new System.Windows.Forms.Panel();
            this.ddlScheduleEndHour = new System.Windows.Forms.ComboBox();
            this.ddlScheduleEndAMPM = new System.Windows.Forms.ComboBox();
            this.ddlScheduleEndMin = new System.Windows.Forms.ComboBox();
            this.lblEndSep = new System.Windows.Forms.Label();
            this.pnlStartTimeContainer = new System.Windows.Forms.Panel();
            this.ddlScheduleStartHour = new System.Windows.Forms.ComboBox();
            this.ddlScheduleStartMin = new System.Windows.Forms.ComboBox();
            this.ddlScheduleStartAMPM = new System.Windows.Forms.ComboBox();
            this.lblStartSep = new System.Windows.Forms.Label();
            this.lblRunEveryDesc = new System.Windows.Forms.Label();
            this.ckbEnableScheduleEnd = new System.Windows.Forms.CheckBox();
            this.cbkSun = new System.Windows.Forms.CheckBox();
            this.lblOn = new System.Windows.Forms.Label();
            this.cbkSat = new System.Windows.Forms.CheckBox();
            this.cbkFri = new System.Windows.Forms.CheckBox();
            this.cbkThu = new System.Windows.Forms.CheckBox();
            this.cbkWed = new System.Windows.Forms.CheckBox();
            this.cbkTue = new System.Windows.Forms.CheckBox();
            this.cbkMon = new System.Windows.Forms.CheckBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.rdbSchedule = new System.Windows.Forms.RadioButton();
            this.rdbBackupInterval = new System.Windows.Forms.RadioButton();
            this.lblHowOften = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imgForceCloseWarning = new System.Windows.Forms.PictureBox();
            this.baloonTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlSettingsSchedule.SuspendLayout();
            this.pnlPowerActions.SuspendLayout();
            this.pnlEndDateContainer.SuspendLayout();
            this.pnlStartTimeContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgForceCloseWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 508);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(584, 40);
            this.pnlFooter.TabIndex = 36;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(519, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(65, 40);
            this.btnSave.TabIndex = 77;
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
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 40);
            this.btnCancel.TabIndex = 76;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.pnlHeader.Controls.Add(this.lblBackupSchedule);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(584, 54);
            this.pnlHeader.TabIndex = 37;
            // 
            // lblBackupSchedule
            // 
            this.lblBackupSchedule.AutoSize = true;
            this.lblBackupSchedule.Font = new System.Drawing.Font("Arial", 16F);
            this.lblBackupSchedule.ForeColor = System.Drawing.Color.White;
            this.lblBackupSchedule.Location = new System.Drawing.Point(21, 12);
            this.lblBackupSchedule.Name = "lblBackupSchedule";
            this.lblBackupSchedule.Size = new System.Drawing.Size(114, 25);
            this.lblBackupSchedule.TabIndex = 25;
            this.lblBackupSchedule.Text = "Encryption";
            // 
            // pnlSettingsSchedule
            // 
            this.pnlSettingsSchedule.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettingsSchedule.Controls.Add(this.imgForceCloseWarning);
            this.pnlSettingsSchedule.Controls.Add(this.pnlPowerActions);
            this.pnlSettingsSchedule.Controls.Add(this.ckbForceClose);
            this.pnlSettingsSchedule.Controls.Add(this.ckbPostBackupPowerActions);
            this.pnlSettingsSchedule.Controls.Add(this.lnkPremiumSchedule);
            this.pnlSettingsSchedule.Controls.Add(this.ddlBackupInterval);
            this.pnlSettingsSchedule.Controls.Add(this.pnlEndDateContainer);
            this.pnlSettingsSchedule.Controls.Add(this.pnlStartTimeContainer);
            this.pnlSettingsSchedule.Controls.Add(this.lblRunEveryDesc);
            this.pnlSettingsSchedule.Controls.Add(this.ckbEnableScheduleEnd);
            this.pnlSettingsSchedule.Controls.Add(this.cbkSun);
            this.pnlSettingsSchedule.Controls.Add(this.lblOn);
            this.pnlSettingsSchedule.Controls.Add(this.cbkSat);
            this.pnlSettingsSchedule.Controls.Add(this.cbkFri);
            this.pnlSettingsSchedule.Controls.Add(this.cbkThu);
            this.pnlSettingsSchedule.Controls.Add(this.cbkWed);
            this.pnlSettingsSchedule.Controls.Add(this.cbkTue);
            this.pnlSettingsSchedule.Controls.Add(this.cbkMon);
            this.pnlSettingsSchedule.Controls.Add(this.lblStart);
            this.pnlSettingsSchedule.Controls.Add(this.rdbSchedule);
            this.pnlSettingsSchedule.Controls.Add(this.rdbBackupInterval);
            this.pnlSettingsSchedule.Controls.Add(this.lblHowOften);
            this.pnlSettingsSchedule.Location = new System.Drawing.Point(4, 57);
            this.pnlSettingsSchedule.Name = "pnlSettingsSchedule";
            this.pnlSettingsSchedule.Size = new System.Drawing.Size(577, 445);
            this.pnlSettingsSchedule.TabIndex = 70;
            // 
            // pnlPowerActions
            // 
            this.pnlPowerActions.Controls.Add(this.rdbShutdown);
            this.pnlPowerActions.Controls.Add(this.rdbRestart);
            this.pnlPowerActions.Controls.Add(this.rdbLogoff);
            this.pnlPowerActions.Controls.Add(this.rdbHibernate);
            this.pnlPowerActions.Location = new System.Drawing.Point(9, 300);
            this.pnlPowerActions.Name = "pnlPowerActions";
            this.pnlPowerActions.Size = new System.Drawing.Size(200, 109);
            this.pnlPowerActions.TabIndex = 119;
            // 
            // rdbShutdown
            // 
            this.rdbShutdown.AutoSize = true;
            this.rdbShutdown.Checked = true;
            this.rdbShutdown.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbShutdown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbShutdown.Location = new System.Drawing.Point(36, 5);
            this.rdbShutdown.Name = "rdbShutdown";
            this.rdbShutdown.Size = new System.Drawing.Size(88, 20);
            this.rdbShutdown.TabIndex = 104;
            this.rdbShutdown.TabStop = true;
            this.rdbShutdown.Text = "Shutdown";
            this.rdbShutdown.UseVisualStyleBackColor = true;
            this.rdbShutdown.Visible = false;
            // 
            // rdbRestart
            // 
            this.rdbRestart.AutoSize = true;
            this.rdbRestart.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbRestart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbRestart.Location = new System.Drawing.Point(36, 32);
            this.rdbRestart.Name = "rdbRestart";
            this.rdbRestart.Size = new System.Drawing.Size(72, 20);
            this.rdbRestart.TabIndex = 105;
            this.rdbRestart.Text = "Restart";
            this.rdbRestart.UseVisualStyleBackColor = true;
            this.rdbRestart.Visible = false;
            // 
            // rdbLogoff
            // 
            this.rdbLogoff.AutoSize = true;
            this.rdbLogoff.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbLogoff.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbLogoff.Location = new System.Drawing.Point(36, 86);
            this.rdbLogoff.Name = "rdbLogoff";
            this.rdbLogoff.Size = new System.Drawing.Size(66, 20);
            this.rdbLogoff.TabIndex = 107;
            this.rdbLogoff.Text = "Logoff";
            this.rdbLogoff.UseVisualStyleBackColor = true;
            this.rdbLogoff.Visible = false;
            // 
            // rdbHibernate
            // 
            this.rdbHibernate.AutoSize = true;
            this.rdbHibernate.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbHibernate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbHibernate.Location = new System.Drawing.Point(36, 59);
            this.rdbHibernate.Name = "rdbHibernate";
            this.rdbHibernate.Size = new System.Drawing.Size(87, 20);
            this.rdbHibernate.TabIndex = 106;
            this.rdbHibernate.Text = "Hibernate";
            this.rdbHibernate.UseVisualStyleBackColor = true;
            this.rdbHibernate.Visible = false;
            // 
            // ckbForceClose
            // 
            this.ckbForceClose.AutoSize = true;
            this.ckbForceClose.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbForceClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ckbForceClose.Location = new System.Drawing.Point(44, 415);
            this.ckbForceClose.Name = "ckbForceClose";
            this.ckbForceClose.Size = new System.Drawing.Size(280, 20);
            this.ckbForceClose.TabIndex = 118;
            this.ckbForceClose.Text = "Force close apps without warning users.";
            this.ckbForceClose.UseVisualStyleBackColor = true;
            this.ckbForceClose.Visible = false;
            // 
            // ckbPostBackupPowerActions
            // 
            this.ckbPostBackupPowerActions.AutoSize = true;
            this.ckbPostBackupPowerActions.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbPostBackupPowerActions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ckbPostBackupPowerActions.Location = new System.Drawing.Point(29, 277);
            this.ckbPostBackupPowerActions.Name = "ckbPostBackupPowerActions";
            this.ckbPostBackupPowerActions.Size = new System.Drawing.Size(196, 20);
            this.ckbPostBackupPowerActions.TabIndex = 117;
            this.ckbPostBackupPowerActions.Text = "Post backup power actions";
            this.ckbPostBackupPowerActions.UseVisualStyleBackColor = true;
            this.ckbPostBackupPowerActions.Visible = false;
            this.ckbPostBackupPowerActions.CheckedChanged += new System.EventHandler(this.ckbPostBackupPowerActions_CheckedChanged);
            // 
            // lnkPremiumSchedule
            // 
            this.lnkPremiumSchedule.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(166)))), ((int)(((byte)(218)))));
            this.lnkPremiumSchedule.AutoSize = true;
            this.lnkPremiumSchedule.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lnkPremiumSchedule.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkPremiumSchedule.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(198)))));
            this.lnkPremiumSchedule.Location = new System.Drawing.Point(172, 133);
            this.lnkPremiumSchedule.Name = "lnkPremiumSchedule";
            this.lnkPremiumSchedule.Size = new System.Drawing.Size(141, 15);
            this.lnkPremiumSchedule.TabIndex = 116;
            this.lnkPremiumSchedule.TabStop = true;
            this.lnkPremiumSchedule.Text = "(Go Premium to Unlock)";
            this.lnkPremiumSchedule.Visible = false;
            this.lnkPremiumSchedule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPremiumSchedule_LinkClicked);
            // 
            // ddlBackupInterval
            // 
            this.ddlBackupInterval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlBackupInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlBackupInterval.Font = new System.Drawing.Font("Arial", 10F);
            this.ddlBackupInterval.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlBackupInterval.FormattingEnabled = true;
            this.ddlBackupInterval.Location = new System.Drawing.Point(173, 79);
            this.ddlBackupInterval.MinimumSize = new System.Drawing.Size(175, 0);
            this.ddlBackupInterval.Name = "ddlBackupInterval";
            this.ddlBackupInterval.Size = new System.Drawing.Size(175, 24);
            this.ddlBackupInterval.TabIndex = 97;
            // 
            // pnlEndDateContainer
            // 
            this.pnlEndDateContainer.Controls.Add(this.ddlScheduleEndHour);
            this.pnlEndDateContainer.Controls.Add(this.ddlScheduleEndAMPM);
            this.pnlEndDateContainer.Controls.Add(this.ddlScheduleEndMin);
            this.pnlEndDateContainer.Controls.Add(this.lblEndSep);
            this.pnlEndDateContainer.Location = new System.Drawing.Point(166, 195);
            this.pnlEndDateContainer.Name = "pnlEndDateContainer";
            this.pnlEndDateContainer.Size = new System.Drawing.Size(200, 40);
            this.pnlEndDateContainer.TabIndex = 115;
            // 
            // ddlScheduleEndHour
            // 
            this.ddlScheduleEndHour.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleEndHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleEndHour.Enabled = false;
            this.ddlScheduleEndHour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleEndHour.FormattingEnabled = true;
            this.ddlScheduleEndHour.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.ddlScheduleEndHour.Location = new System.Drawing.Point(5, 8);
            this.ddlScheduleEndHour.Name = "ddlScheduleEndHour";
            this.ddlScheduleEndHour.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleEndHour.TabIndex = 81;
            // 
            // ddlScheduleEndAMPM
            // 
            this.ddlScheduleEndAMPM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleEndAMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleEndAMPM.Enabled = false;
            this.ddlScheduleEndAMPM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleEndAMPM.FormattingEnabled = true;
            this.ddlScheduleEndAMPM.Items.AddRange(new object[] {
            "AM",
            "PM"});
            this.ddlScheduleEndAMPM.Location = new System.Drawing.Point(145, 8);
            this.ddlScheduleEndAMPM.Name = "ddlScheduleEndAMPM";
            this.ddlScheduleEndAMPM.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleEndAMPM.TabIndex = 79;
            // 
            // ddlScheduleEndMin
            // 
            this.ddlScheduleEndMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleEndMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleEndMin.Enabled = false;
            this.ddlScheduleEndMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleEndMin.FormattingEnabled = true;
            this.ddlScheduleEndMin.Items.AddRange(new object[] {
            "00",
            "10",
            "20",
            "30",
            "40",
            "50"});
            this.ddlScheduleEndMin.Location = new System.Drawing.Point(71, 8);
            this.ddlScheduleEndMin.Name = "ddlScheduleEndMin";
            this.ddlScheduleEndMin.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleEndMin.TabIndex = 82;
            // 
            // lblEndSep
            // 
            this.lblEndSep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblEndSep.Location = new System.Drawing.Point(55, 11);
            this.lblEndSep.Name = "lblEndSep";
            this.lblEndSep.Size = new System.Drawing.Size(13, 18);
            this.lblEndSep.TabIndex = 96;
            this.lblEndSep.Text = ":";
            this.lblEndSep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlStartTimeContainer
            // 
            this.pnlStartTimeContainer.Controls.Add(this.ddlScheduleStartHour);
            this.pnlStartTimeContainer.Controls.Add(this.ddlScheduleStartMin);
            this.pnlStartTimeContainer.Controls.Add(this.ddlScheduleStartAMPM);
            this.pnlStartTimeContainer.Controls.Add(this.lblStartSep);
            this.pnlStartTimeContainer.Location = new System.Drawing.Point(166, 155);
            this.pnlStartTimeContainer.Name = "pnlStartTimeContainer";
            this.pnlStartTimeContainer.Size = new System.Drawing.Size(200, 40);
            this.pnlStartTimeContainer.TabIndex = 114;
            // 
            // ddlScheduleStartHour
            // 
            this.ddlScheduleStartHour.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleStartHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleStartHour.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleStartHour.FormattingEnabled = true;
            this.ddlScheduleStartHour.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.ddlScheduleStartHour.Location = new System.Drawing.Point(5, 8);
            this.ddlScheduleStartHour.Name = "ddlScheduleStartHour";
            this.ddlScheduleStartHour.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleStartHour.TabIndex = 77;
            // 
            // ddlScheduleStartMin
            // 
            this.ddlScheduleStartMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleStartMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleStartMin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleStartMin.FormattingEnabled = true;
            this.ddlScheduleStartMin.Items.AddRange(new object[] {
            "00",
            "10",
            "20",
            "30",
            "40",
            "50"});
            this.ddlScheduleStartMin.Location = new System.Drawing.Point(71, 8);
            this.ddlScheduleStartMin.Name = "ddlScheduleStartMin";
            this.ddlScheduleStartMin.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleStartMin.TabIndex = 78;
            // 
            // ddlScheduleStartAMPM
            // 
            this.ddlScheduleStartAMPM.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ddlScheduleStartAMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScheduleStartAMPM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ddlScheduleStartAMPM.FormattingEnabled = true;
            this.ddlScheduleStartAMPM.Items.AddRange(new object[] {
            "AM",
            "PM"});
            this.ddlScheduleStartAMPM.Location = new System.Drawing.Point(145, 8);
            this.ddlScheduleStartAMPM.Name = "ddlScheduleStartAMPM";
            this.ddlScheduleStartAMPM.Size = new System.Drawing.Size(45, 24);
            this.ddlScheduleStartAMPM.TabIndex = 80;
            // 
            // lblStartSep
            // 
            this.lblStartSep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblStartSep.Location = new System.Drawing.Point(55, 11);
            this.lblStartSep.Name = "lblStartSep";
            this.lblStartSep.Size = new System.Drawing.Size(10, 18);
            this.lblStartSep.TabIndex = 95;
            this.lblStartSep.Text = ":";
            this.lblStartSep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRunEveryDesc
            // 
            this.lblRunEveryDesc.AutoSize = true;
            this.lblRunEveryDesc.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRunEveryDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblRunEveryDesc.Location = new System.Drawing.Point(62, 84);
            this.lblRunEveryDesc.Name = "lblRunEveryDesc";
            this.lblRunEveryDesc.Size = new System.Drawing.Size(77, 16);
            this.lblRunEveryDesc.TabIndex = 113;
            this.lblRunEveryDesc.Text = "Run every:";
            this.lblRunEveryDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ckbEnableScheduleEnd
            // 
            this.ckbEnableScheduleEnd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ckbEnableScheduleEnd.Font = new System.Drawing.Font("Arial", 10F);
            this.ckbEnableScheduleEnd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ckbEnableScheduleEnd.Location = new System.Drawing.Point(45, 204);
            this.ckbEnableScheduleEnd.Name = "ckbEnableScheduleEnd";
            this.ckbEnableScheduleEnd.Size = new System.Drawing.Size(90, 20);
            this.ckbEnableScheduleEnd.TabIndex = 112;
            this.ckbEnableScheduleEnd.Text = "End at:";
            this.ckbEnableScheduleEnd.UseVisualStyleBackColor = true;
            this.ckbEnableScheduleEnd.CheckedChanged += new System.EventHandler(this.ckbEnableScheduleEnd_CheckedChanged);
            // 
            // cbkSun
            // 
            this.cbkSun.AutoSize = true;
            this.cbkSun.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkSun.Enabled = false;
            this.cbkSun.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkSun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkSun.Location = new System.Drawing.Point(502, 246);
            this.cbkSun.Name = "cbkSun";
            this.cbkSun.Size = new System.Drawing.Size(52, 20);
            this.cbkSun.TabIndex = 111;
            this.cbkSun.Text = "Sun";
            this.cbkSun.UseVisualStyleBackColor = true;
            // 
            // lblOn
            // 
            this.lblOn.AutoSize = true;
            this.lblOn.Font = new System.Drawing.Font("Arial", 10F);
            this.lblOn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblOn.Location = new System.Drawing.Point(62, 247);
            this.lblOn.Name = "lblOn";
            this.lblOn.Size = new System.Drawing.Size(31, 16);
            this.lblOn.TabIndex = 110;
            this.lblOn.Text = "On:";
            this.lblOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbkSat
            // 
            this.cbkSat.AutoSize = true;
            this.cbkSat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkSat.Enabled = false;
            this.cbkSat.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkSat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkSat.Location = new System.Drawing.Point(432, 246);
            this.cbkSat.Name = "cbkSat";
            this.cbkSat.Size = new System.Drawing.Size(48, 20);
            this.cbkSat.TabIndex = 109;
            this.cbkSat.Text = "Sat";
            this.cbkSat.UseVisualStyleBackColor = true;
            // 
            // cbkFri
            // 
            this.cbkFri.AutoSize = true;
            this.cbkFri.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkFri.Enabled = false;
            this.cbkFri.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkFri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkFri.Location = new System.Drawing.Point(374, 246);
            this.cbkFri.Name = "cbkFri";
            this.cbkFri.Size = new System.Drawing.Size(44, 20);
            this.cbkFri.TabIndex = 108;
            this.cbkFri.Text = "Fri";
            this.cbkFri.UseVisualStyleBackColor = true;
            // 
            // cbkThu
            // 
            this.cbkThu.AutoSize = true;
            this.cbkThu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkThu.Enabled = false;
            this.cbkThu.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkThu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkThu.Location = new System.Drawing.Point(313, 246);
            this.cbkThu.Name = "cbkThu";
            this.cbkThu.Size = new System.Drawing.Size(52, 20);
            this.cbkThu.TabIndex = 107;
            this.cbkThu.Text = "Thu";
            this.cbkThu.UseVisualStyleBackColor = true;
            // 
            // cbkWed
            // 
            this.cbkWed.AutoSize = true;
            this.cbkWed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkWed.Enabled = false;
            this.cbkWed.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkWed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkWed.Location = new System.Drawing.Point(243, 246);
            this.cbkWed.Name = "cbkWed";
            this.cbkWed.Size = new System.Drawing.Size(56, 20);
            this.cbkWed.TabIndex = 106;
            this.cbkWed.Text = "Wed";
            this.cbkWed.UseVisualStyleBackColor = true;
            // 
            // cbkTue
            // 
            this.cbkTue.AutoSize = true;
            this.cbkTue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkTue.Enabled = false;
            this.cbkTue.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkTue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkTue.Location = new System.Drawing.Point(173, 246);
            this.cbkTue.Name = "cbkTue";
            this.cbkTue.Size = new System.Drawing.Size(51, 20);
            this.cbkTue.TabIndex = 105;
            this.cbkTue.Text = "Tue";
            this.cbkTue.UseVisualStyleBackColor = true;
            // 
            // cbkMon
            // 
            this.cbkMon.AutoSize = true;
            this.cbkMon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbkMon.Enabled = false;
            this.cbkMon.Font = new System.Drawing.Font("Arial", 10F);
            this.cbkMon.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.cbkMon.Location = new System.Drawing.Point(103, 246);
            this.cbkMon.Name = "cbkMon";
            this.cbkMon.Size = new System.Drawing.Size(54, 20);
            this.cbkMon.TabIndex = 104;
            this.cbkMon.Text = "Mon";
            this.cbkMon.UseVisualStyleBackColor = true;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblStart.Location = new System.Drawing.Point(63, 170);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(58, 16);
            this.lblStart.TabIndex = 103;
            this.lblStart.Text = "Start at:";
            this.lblStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdbSchedule
            // 
            this.rdbSchedule.AutoSize = true;
            this.rdbSchedule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbSchedule.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbSchedule.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbSchedule.Location = new System.Drawing.Point(29, 130);
            this.rdbSchedule.Name = "rdbSchedule";
            this.rdbSchedule.Size = new System.Drawing.Size(135, 20);
            this.rdbSchedule.TabIndex = 101;
            this.rdbSchedule.TabStop = true;
            this.rdbSchedule.Text = "Run on Schedule";
            this.rdbSchedule.UseVisualStyleBackColor = true;
            this.rdbSchedule.CheckedChanged += new System.EventHandler(this.rdbSchedule_CheckedChanged);
            // 
            // rdbBackupInterval
            // 
            this.rdbBackupInterval.AutoSize = true;
            this.rdbBackupInterval.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rdbBackupInterval.Font = new System.Drawing.Font("Arial", 10F);
            this.rdbBackupInterval.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.rdbBackupInterval.Location = new System.Drawing.Point(29, 50);
            this.rdbBackupInterval.Name = "rdbBackupInterval";
            this.rdbBackupInterval.Size = new System.Drawing.Size(213, 20);
            this.rdbBackupInterval.TabIndex = 100;
            this.rdbBackupInterval.TabStop = true;
            this.rdbBackupInterval.Text = "Use a specific backup interval";
            this.rdbBackupInterval.UseVisualStyleBackColor = true;
            // 
            // lblHowOften
            // 
            this.lblHowOften.Font = new System.Drawing.Font("Arial", 10F);
            this.lblHowOften.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHowOften.Location = new System.Drawing.Point(6, 1);
            this.lblHowOften.MaximumSize = new System.Drawing.Size(418, 40);
            this.lblHowOften.Name = "lblHowOften";
            this.lblHowOften.Size = new System.Drawing.Size(418, 40);
            this.lblHowOften.TabIndex = 99;
            this.lblHowOften.Text = "Set how often do you wish Dalvonia to backup your files";
            this.lblHowOften.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imgForceCloseWarning
            // 
            this.imgForceCloseWarning.BackColor = System.Drawing.Color.Transparent;
            this.imgForceCloseWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imgForceCloseWarning.BackgroundImage")));
            this.imgForceCloseWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgForceCloseWarning.InitialImage = ((System.Drawing.Image)(resources.GetObject("imgForceCloseWarning.InitialImage")));
            this.imgForceCloseWarning.Location = new System.Drawing.Point(330, 417);
            this.imgForceCloseWarning.Name = "imgForceCloseWarning";
            this.imgForceCloseWarning.Size = new System.Drawing.Size(16, 16);
            this.imgForceCloseWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgForceCloseWarning.TabIndex = 121;
            this.imgForceCloseWarning.TabStop = false;
            this.imgForceCloseWarning.Visible = false;
            // 
            // baloonTip
            // 
            this.baloonTip.AutoPopDelay = 30000;
            this.baloonTip.InitialDelay = 500;
            this.baloonTip.ReshowDelay = 100;
            // 
            // Schedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(584, 548);
            this.Controls.Add(this.pnlSettingsSchedule);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Arial", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Schedule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlSettingsSchedule.ResumeLayout(false);
            this.pnlSettingsSchedule.PerformLayout();
            this.pnlPowerActions.ResumeLayout(false);
            this.pnlPowerActions.PerformLayout();
            this.pnlEndDateContainer.ResumeLayout(false);
            this.pnlStartTimeContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgForceCloseWarning)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion InitializeComponent

        #endregion Windows Designer generated code
    }
}
