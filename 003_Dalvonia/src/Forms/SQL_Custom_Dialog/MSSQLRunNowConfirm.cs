/*
 * Asks whether to run a backup immediately or leave it to the scheduler, and reports the answer
 * through RunNow once the form has closed. The constructor replaces the designer's title, icon,
 * texts and fonts with resource values and applies theme colors. It also subscribes to the static
 * ThemeChanged event so colors follow theme switches. The form can be closed only through its two
 * buttons: each sets terminate before calling Close, and CustomDialogButtons_FormClosing cancels
 * every close that arrives without that flag.
 */
using Dalvonia.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.SQL_Custom_Dialog
{
    public partial class MSSQLRunNowConfirm : Form
    {
        /// <summary>
        /// The caller's result: true after Run Now, false after Wait, and false by default if the
        /// form was never answered.
        /// </summary>
        public bool RunNow;
        /// <summary>
        /// One-shot permission for the next close, set by the buttons and consumed in
        /// CustomDialogButtons_FormClosing.
        /// </summary>
        public bool terminate;

        public MSSQLRunNowConfirm()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // The last argument is 0 for a light theme and 1 otherwise; OnThemeChanged repeats
            // this call with the same inputs.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BgSubNav), ThemeLoader.GetColor(ColorIds.TextRegular), Policy.IsLightTheme() ? 0 : 1);
            // Subscribing to a static event keeps this form referenced, so OnFormClosed removes
            // the handler again.
            ThemeLoader.ThemeChanged += OnThemeChanged;

            initFormFonts();
            initFormStrings();
            LoadColors();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ThemeLoader.ThemeChanged -= OnThemeChanged;
            base.OnFormClosed(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Removing before adding leaves at most one subscription however often the form is
                // shown, and restores it after an earlier close.
                ThemeLoader.ThemeChanged -= OnThemeChanged;
                ThemeLoader.ThemeChanged += OnThemeChanged;
            }
        }

        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BgSubNav), ThemeLoader.GetColor(ColorIds.TextRegular), Policy.IsLightTheme() ? 0 : 1);
            // Generic recoloring runs first so that LoadColors can then override the button and
            // label colors specific to this dialog.
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// initialize fonts from resx file and current context
        /// </summary>
        public void initFormFonts()
        {
            // This local variable hides the form's Font property inside this method; each control
            // gets its own new 10-point regular font built from it.
            var Font = GHelper.GetFont();
            lblDialogText.Font = new Font(Font, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnRunNow.Font = new Font(Font, 10, FontStyle.Regular, GraphicsUnit.Point);
            btnWait.Font = new Font(Font, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// initialize forms strings and text from resx file and current context
        /// </summary>
        public void initFormStrings()
        {
            lblDialogText.Text = GHelper.GetResourceString("SQL_BACKUP_NOW_DIALOG", true);
            btnRunNow.Text = GHelper.GetResourceString("SQL_RUN_NOW", true);
            btnWait.Text = GHelper.GetResourceString("SQL_WAIT", true);

        }

        public void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.BgSubNav);
            ForeColor = ThemeLoader.GetColor(ColorIds.TextRegular);

            lblDialogText.BackColor = ThemeLoader.GetColor(ColorIds.BgSubNav);
            lblDialogText.ForeColor = ThemeLoader.GetColor(ColorIds.TextRegular);

            btnRunNow.BackColor = ThemeLoader.GetColor(ColorIds.Primary);
            btnRunNow.ForeColor = ThemeLoader.GetColor(ColorIds.TextContrast);
            // Hover and pressed states use theme colors too; otherwise they would keep the
            // designer's fixed blues.
            btnRunNow.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.Surface);
            btnRunNow.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.TextSecondary);

            btnWait.BackColor = ThemeLoader.GetColor(ColorIds.Primary);
            btnWait.ForeColor = ThemeLoader.GetColor(ColorIds.TextContrast);
            btnWait.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.Surface);
            btnWait.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.TextSecondary);
        }

        /// <summary>
        /// setup the behavior of Wait button and setup the flags within
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Args</param>
        private void btnWait_Click(object sender, EventArgs e)
        {
            RunNow = false;
            terminate = true;
            Close();
        }

        private void btnRunNow_Click(object sender, EventArgs e)
        {
            RunNow = true;
            terminate = true;
            Close();
        }

        private void CustomDialogButtons_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (terminate)
            {
                // The flag is cleared so that a later close attempt is cancelled again unless a
                // button sets it first.
                terminate = false;
                return;
            }
            // Closing with the title-bar button or Alt+F4 is refused, which forces the user to
            // pick one of the two buttons.
            e.Cancel = true;
        }
    }
}
