/*
 * Shows a dialog for the encryption choice, the streaming option and the thumbnail size limit, and
 * writes them into the settings object when Save is pressed. The constructor fills the controls
 * from the settings, localizes them, aligns them and applies theme colors. It then subscribes to
 * ThemeChanged, and the designer's Dispose unsubscribes. Save_Click validates the input, writes
 * the settings, passes the password to ActivationManager, saves the config, asks the owner window
 * to refresh and closes. txtThumbSize_TextChanged keeps the thumbnail box to digits only as the
 * user types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms {
    public partial class EncryptionPassword : Form {
        /// <summary>
        /// Instance returned by Settings.GetInstance(); Save_Click writes into it and then calls
        /// SaveConfig to persist the changes.
        /// </summary>
        private Settings _settingsObj = Settings.GetInstance();
        ActivationManager activationManager = new ActivationManager();
        /// <summary>
        /// Re-entrancy guard: txtThumbSize_TextChanged assigns txtThumbSize.Text, which raises
        /// TextChanged again.
        /// </summary>
        private bool processingThumbSizeLimit = false;
        /// <summary>
        /// Thumbnail box text after the last filtering pass, used to recognise a single backspace
        /// at the end.
        /// </summary>
        private string previousThumbLimitText = string.Empty;
        /// <summary>
        /// Matches any character other than 0-9, so replacing matches with "" keeps only digits.
        /// </summary>
        System.Text.RegularExpressions.Regex Licrgx = new System.Text.RegularExpressions.Regex("[^0-9]");

        public EncryptionPassword() {
            InitializeComponent();
            string fontFamily = GHelper.GetFont();
            ShowInTaskbar = false;

            lblEncryption.Font = new Font(fontFamily, 16, FontStyle.Regular, GraphicsUnit.Point);
            lblConfirmPassword.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblPassword.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblWarning.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            rdbSOInternalPassword.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            rdbSOOwnPassword.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            ckbStream.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);

            lblThubmsSizeInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            txtThumbSize.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            lblThumbSizeUnit.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);

            lblWarning.Visible = false;

            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            Text = GHelper.GetResourceString("APP_TITLE", true);
            lblEncryption.Text = GHelper.GetResourceString("SECURITY_OPTION_2", true);
            btnSave.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            rdbSOInternalPassword.Text = GHelper.GetResourceString("USER_INTERNAL_PASSWORD", true);
            rdbSOOwnPassword.Text = GHelper.GetResourceString("USER_OWN_PASSWORD", true);
            lblPassword.Text = GHelper.GetResourceString("PASSWORD", true);
            lblConfirmPassword.Text = GHelper.GetResourceString("CONFIRM_PASSWORD", true);
            ckbStream.Text = GHelper.GetResourceString("STREAM_MUSIC_VIDEOS_PHOTOS", true);
            lblWarning.Text = GHelper.GetResourceString("WARNING_PASSWORD", true);
            lblThubmsSizeInfo.Text = GHelper.GetResourceString("IDS_THUMBS_RULE_INFO", true);
            // The stored limit is in bytes and is shown in megabytes; Save_Click converts it back
            // with MegasToBytes.
            txtThumbSize.Text = GHelper.BytesToMegas(_settingsObj._Configurations.thumbSizeBytes).ToString();
            lblThumbSizeUnit.Text = GHelper.GetResourceString("MEGA_BYTE", true);
            // The labels are AutoSize, so their Right edge is only final after their localized
            // Text is set above; placing the box and unit here chains them left to right.
            txtThumbSize.Left = lblThubmsSizeInfo.Right;
            lblThumbSizeUnit.Left = txtThumbSize.Right;

            // Setup the tooltips
            toolTip.OwnerDraw = true;
            toolTip.Draw += new DrawToolTipEventHandler(toolTip_Draw);

            toolTip.SetToolTip(btnSave, GHelper.GetResourceString("SAVE", true));
            toolTip.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));

            ckbStream.Checked = _settingsObj._Configurations.EnableStream;

            // A stored password means own encryption was chosen before. Checking rdbSOOwnPassword
            // raises its CheckedChanged, which enables both boxes and shows the warning.
            if (!String.IsNullOrEmpty(_settingsObj._OnlineSettings.EncryptionPassword)) {
                txtSOPassword.Text = _settingsObj._OnlineSettings.EncryptionPassword;
                txtSOConfirmPassword.Text = _settingsObj._OnlineSettings.EncryptionPassword;
                rdbSOOwnPassword.Checked = true;
            }

            // Both password boxes start 2 px after the confirm label's right edge, so they line up
            // in one column.
            txtSOConfirmPassword.Left = lblConfirmPassword.Right + 2;
            txtSOPassword.Left = txtSOConfirmPassword.Left;

            // The last argument is 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.ApplicationMainBackground),
                ThemeLoader.GetColor(ColorIds.ControlText), Policy.IsLightTheme() == true ? 0 : 1);
            LoadColors();

            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// ChangeControlColors recolors the whole form first, then LoadColors runs so its
        /// per-control colors are the ones left in place.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e) {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.ApplicationMainBackground), ThemeLoader.GetColor(ColorIds.ControlText), Policy.IsLightTheme() == true ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// DrawRectangle covers Width+1 by Height+1 pixels, so the border is shrunk by 1 to stay
        /// inside e.Bounds. The text is inset 3 px left and right and 2 px top and bottom.
        /// </summary>
        private void toolTip_Draw(System.Object sender, DrawToolTipEventArgs e) {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.ToolTipBackground)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.ToolTipBorder)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), ThemeLoader.GetColor(ColorIds.ToolTipForeground), ThemeLoader.GetColor(ColorIds.ToolTipBackground), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Sets per-control colors from the current theme; called by the constructor and again on
        /// every theme change.
        /// </summary>
        private void LoadColors() {
            BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);

            rdbSOInternalPassword.BackColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_BACK_COLOR);
            rdbSOInternalPassword.ForeColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_FORE_COLOR);
            rdbSOInternalPassword.FlatStyle = FlatStyle.Standard;

            rdbSOOwnPassword.BackColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_BACK_COLOR);
            rdbSOOwnPassword.ForeColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_FORE_COLOR);
            rdbSOOwnPassword.FlatStyle = FlatStyle.Standard;

            lblPassword.BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            lblPassword.ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);

            txtSOPassword.BackColor = ThemeLoader.GetColor(ColorIds.TEXT_BOX_BACK_COLOR);
            txtSOPassword.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_FORE_COLOR);

            lblConfirmPassword.BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            lblConfirmPassword.ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);

            txtSOConfirmPassword.BackColor = ThemeLoader.GetColor(ColorIds.TEXT_BOX_BACK_COLOR);
            txtSOConfirmPassword.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_FORE_COLOR);

            ckbStream.BackColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_BACK_COLOR);
            ckbStream.ForeColor = ThemeLoader.GetColor(ColorIds.PLANS_RADIO_FORE_COLOR);
            ckbStream.FlatStyle = FlatStyle.Standard;

            lblThubmsSizeInfo.BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            lblThubmsSizeInfo.ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);


            txtThumbSize.BackColor = ThemeLoader.GetColor(ColorIds.TEXT_BOX_BACK_COLOR);
            txtThumbSize.ForeColor = ThemeLoader.GetColor(ColorIds.BUTTON_FORE_COLOR);

            lblThumbSizeUnit.BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            lblThumbSizeUnit.ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);

            lblWarning.BackColor = ThemeLoader.GetColor(ColorIds.ApplicationMainBackground);
            lblWarning.ForeColor = ThemeLoader.GetColor(ColorIds.ControlText);

            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_HEADER_BACK);
            lblEncryption.ForeColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_HEADER_TEXT);

            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_FOOTER_BACK);

            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_FOOTER_TEXT);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_CLOSE_BACK_DAEMON);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_FOOTER_BACK);

            btnSave.ForeColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_FOOTER_TEXT);
            btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BUTTON_CLOSE_BACK_DAEMON);
            btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.MAIN_WINDOW_INSIDE_FOOTER_BACK);
        }

        /// <summary>
        /// A limit of -1 marks input that could not be parsed. Digits are all the box can hold, so
        /// this means empty text or a value above int.MaxValue, such as "99999999999", which throws
        /// an overflow exception. In that case the online setting "AppConfig:MaxThumbImageBytes" is
        /// used, or 40 MB if reading or parsing it fails. Input "25" becomes MegasToBytes(25).
        /// </summary>
        private void Save_Click(object sender, EventArgs e) {
            _settingsObj._Configurations.EnableStream = ckbStream.Checked;

            int thumbsizelimit = -1;
            try {
                thumbsizelimit = int.Parse(txtThumbSize.Text);
            } catch (Exception) {
                //Allow thumbsizelimit=-1 if we failed to convert the user input to int
            }
            if (thumbsizelimit < 0) {
                try {
                    _settingsObj._Configurations.thumbSizeBytes = ulong.Parse(Settings.GetInstance().GetValue("AppConfig:MaxThumbImageBytes", Settings.SettingsType.OnlineSettings).ToString());
                } catch (Exception) {
                    _settingsObj._Configurations.thumbSizeBytes = GHelper.MegasToBytes(40);
                }
            } else {
                _settingsObj._Configurations.thumbSizeBytes = GHelper.MegasToBytes(thumbsizelimit);
            }


            // The buttons stay disabled while validating, and each early return below enables them
            // again so the user can correct the input.
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            if (rdbSOOwnPassword.Checked) {
                if (txtSOPassword.Text != txtSOConfirmPassword.Text) {
                    MessageBox.Show(GHelper.GetResourceString("PASSWORD_DOESNT_MATCH", true));
                    btnSave.Enabled = true;
                    btnCancel.Enabled = true;
                    return;
                }

                // Accepted lengths are 6 to 31 characters inclusive: "abcde" (5) is rejected, and
                // a 31-character password passes.
                if (txtSOPassword.Text.Length > 31 || txtSOPassword.Text.Length < 6) {
                    MessageBox.Show(GHelper.GetResourceString("ERR_PASS_LENGTH", true));
                    btnSave.Enabled = true;
                    btnCancel.Enabled = true;
                    return;
                }
                // Both the hash from GHelper.GetSHA and the plain password are written to the
                // online settings.
                string test = GHelper.GetSHA(txtSOPassword.Text);
                _settingsObj._OnlineSettings.HashedEncryptionPassword = test;
                _settingsObj._OnlineSettings.EncryptionPassword = txtSOPassword.Text;
            }
            else {
                // Internal encryption clears both the stored password and its hash.
                _settingsObj._OnlineSettings.HashedEncryptionPassword = String.Empty;
                _settingsObj._OnlineSettings.EncryptionPassword = String.Empty;
            }
            // ActivationManager gets the same password as the settings, or "" for internal
            // encryption.
            if (rdbSOOwnPassword.Checked)
                activationManager.SetEncryptionPassword(txtSOPassword.Text);
            else
                activationManager.SetEncryptionPassword("");
            // Settings are saved before the owner refresh, so a failure there cannot stop the
            // save.
            _settingsObj.SaveConfig();
            // The cast fails if Owner is not MainSmall, and the call fails if Owner is null. Any
            // exception is swallowed so the dialog still closes.
            try {
                ((MainSmall)Owner).UpdateEncryptionOnGUI();
            }
            catch { }
            Close();


        }

        /// <summary>
        /// Shows a connection message for the cannot-connect and parser errors; OK_NO_ERROR and all
        /// other codes do nothing.
        /// </summary>
        private void acountMan__actionComplete(DalvoniaSharedLib.DalvoniaErrorCodes errorCode, System.Collections.Generic.Dictionary<string, string> param) {
            switch (errorCode) {
                case (DalvoniaSharedLib.DalvoniaErrorCodes.ERROR_CANNOT_CONNECT_SERVER):
                case (DalvoniaSharedLib.DalvoniaErrorCodes.ERROR_PARSER_OFFERS):
                    MessageBox.Show(@"No connection, please try again.");                    
                    break;
                case (DalvoniaSharedLib.DalvoniaErrorCodes.OK_NO_ERROR):
                    break;

            }

        }

        /// <summary>
        /// Filters the box to digits unless the change was a backspace at the end. Example: with
        /// previous text "12", typing "a" gives "12a"; that differs from "1", so it becomes "12".
        /// Deleting back to "1" matches "1" and is left alone.
        /// </summary>
        private void txtThumbSize_TextChanged(object sender, EventArgs e) {
            // The nested TextChanged events caused by the assignments below return here.
            if (processingThumbSizeLimit)
                return;
            processingThumbSizeLimit = true;
            string newText = txtThumbSize.Text;
            // Previous text with its last character removed, or empty if there was no previous
            // text.
            string modifiedOldString = (previousThumbLimitText == string.Empty) ? string.Empty : previousThumbLimitText.Substring(0, previousThumbLimitText.Length - 1);
            if ((newText.Length > 0) && (newText != modifiedOldString)) {
                // Per the note, clearing first makes the box put the cursor at the end when the
                // filtered text is assigned.
                txtThumbSize.Text = string.Empty; //NOTE: this is needed to make sure that cursor will be set to end
                newText = Licrgx.Replace(newText, "");
                txtThumbSize.Text = newText;
            }
            // Recorded after filtering, so the next backspace check compares against the
            // digits-only text.
            previousThumbLimitText = txtThumbSize.Text;
            // The cursor is moved to the end on every pass, filtered or not.
            txtThumbSize.SelectionStart = txtThumbSize.Text.Length;
            processingThumbSizeLimit = false;
        }

        /// <summary>
        /// A radio button raises CheckedChanged when it is unchecked as well as when it is checked.
        /// This one handler therefore covers switching in both directions, and it reads the
        /// internal option to decide.
        /// </summary>
        private void rdbSOOwnPassword_CheckedChanged(object sender, EventArgs e) {
            if (rdbSOInternalPassword.Checked) {
                txtSOPassword.Enabled = false;
                txtSOConfirmPassword.Enabled = false;
                lblWarning.Visible = false;
            }
            else {
                txtSOPassword.Enabled = true;
                txtSOConfirmPassword.Enabled = true;
                lblWarning.Visible = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Escape closes the dialog, and the key is still passed to the base handler afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.Escape) {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The thumbnail size limit can only be edited while streaming is checked.
        /// </summary>
        private void ckbStream_CheckedChanged(object sender, EventArgs e) {
            txtThumbSize.Enabled = ckbStream.Checked;
        }
    }
}
