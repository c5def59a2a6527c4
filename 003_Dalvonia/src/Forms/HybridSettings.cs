/*
 * Edits the local hybrid-backup settings held in the shared Settings object and saves them back.
 * The constructor builds controls, fonts, layout, localized text and theme colors, and
 * HybridSettings_Load copies the stored configuration into the controls. The checkbox handlers
 * keep dependent inputs enabled or disabled together. Save runs SaveHybridSettings, which checks
 * path, credentials, folder access and size limit, may ask the user to confirm, and then writes
 * the configuration. When the backup must restart, a worker thread restarts it and then closes the
 * form through CloseDialog, which moves the close onto the UI thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZetaLongPaths;
using DalvoniaSharedLib;
using System.Threading;
using Dalvonia.HybridBackup;
using Dalvonia.CommonTypes;
using System.Text.RegularExpressions;
using Dalvonia.Forms.Hybrid;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class HybridSettings : Form
    {
        #region Data Members
        /// <summary>
        /// Re-entrancy guard for txtHybridSizeLimit_TextChanged: that handler assigns txtSize.Text
        /// itself, which raises TextChanged again, and this flag makes the nested call return at
        /// once.
        /// </summary>
        private bool processingSizeLimit;

        public bool AllowReIndex
        {
            get { return _allowReindex; }
            set { _allowReindex = value; }
        }
        private bool _allowReindex = true;
        /// <summary>
        /// Smallest allowed size limit in GB. It starts at 100 and the constructor replaces it with
        /// the configured value when that value parses.
        /// </summary>
        private int _MinimumLimit = 100;
        /// <summary>
        /// Text of txtSize after the last filtering pass. The TextChanged handler compares new
        /// input against this value minus its last character.
        /// </summary>
        private string previousHybLimitText = String.Empty;           //Store previous Value;
        /// <summary>
        /// Matches any single character that is not an ASCII digit, so Replace with an empty string
        /// keeps only 0-9.
        /// </summary>
        private Regex Licrgx = new Regex("[^0-9]");                     //Regex
        #endregion
        #region Init

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before the font, layout,
        /// text and color steps touch them, and InitForm sizes the window from pnlMain before
        /// InitMain moves controls inside it.
        /// </summary>
        public HybridSettings()
        {
            InitializeComponent();
            InitFormFonts();
            InitForm();
            InitMain();
            LoadColors();
            try
            {
                // Any failure falls back to 100: a missing value, a non-string value that fails
                // the cast, or text that is not a whole number. This runs after InitMain, so the
                // size-limit label was formatted with whatever value the field held at that
                // moment.
                _MinimumLimit = Int32.Parse((String)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB"));
            }
            catch (Exception)
            {
                _MinimumLimit = 100;
            }
            // Passes the theme's background and foreground colors, plus 0 for a light theme and 1
            // otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Background), ThemeLoader.GetColor(ColorIds.Foreground), Policy.IsLightTheme() ? 0 : 1);
            // ThemeLoader.ThemeChanged is static, so this subscription keeps the form reachable
            // until Dispose removes it.
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// Runs on every theme switch. The general ChangeControlColors pass comes first and
        /// LoadColors runs last, so the form's own per-control colors are the ones left in place.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.Background), ThemeLoader.GetColor(ColorIds.Foreground), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// Applies theme colors to each control by role: surfaces, inputs, checkboxes, primary
        /// buttons and footer buttons. The footer buttons use the footer background as their
        /// pressed color, so pressing them shows no color change.
        /// </summary>
        private void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.Background);
            ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);
            pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.Secondary);
            lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.ForegroundSecondary);

            lblHeader.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblHeader.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);
            lnkMoreHybridInfo.LinkColor = ThemeLoader.GetColor(ColorIds.Accent);
            lnkMoreHybridInfo.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.AccentSecondary);

            ckbEnableHybridBackup.BackColor = ThemeLoader.GetColor(ColorIds.CheckboxBackground);
            ckbEnableHybridBackup.ForeColor = ThemeLoader.GetColor(ColorIds.CheckboxForeground);
            // Checkboxes are set to FlatStyle.Standard here rather than in the designer, and this
            // is reapplied on every theme change.
            ckbEnableHybridBackup.FlatStyle = FlatStyle.Standard;
            lblLocationInfo.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblLocationInfo.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            txtHybridLocation.BackColor = ThemeLoader.GetColor(ColorIds.InputBackground);
            txtHybridLocation.ForeColor = ThemeLoader.GetColor(ColorIds.InputForeground);

            ckbEnableHybridPasswordProtection.BackColor = ThemeLoader.GetColor(ColorIds.CheckboxBackground);
            ckbEnableHybridPasswordProtection.ForeColor = ThemeLoader.GetColor(ColorIds.CheckboxForeground);
            ckbEnableHybridPasswordProtection.FlatStyle = FlatStyle.Standard;
            lblHybridPasswordProtectionUsername.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblHybridPasswordProtectionUsername.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);
            txtHybridPasswordProtectionUsername.BackColor = ThemeLoader.GetColor(ColorIds.InputBackground);
            txtHybridPasswordProtectionUsername.ForeColor = ThemeLoader.GetColor(ColorIds.InputForeground);
            lblHybridPasswordProtectionPassword.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblHybridPasswordProtectionPassword.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);
            txtHybridPasswordProtectionPassword.BackColor = ThemeLoader.GetColor(ColorIds.InputBackground);
            txtHybridPasswordProtectionPassword.ForeColor = ThemeLoader.GetColor(ColorIds.InputForeground);

            ckbLimitSize.BackColor = ThemeLoader.GetColor(ColorIds.CheckboxBackground);
            ckbLimitSize.ForeColor = ThemeLoader.GetColor(ColorIds.CheckboxForeground);
            ckbLimitSize.FlatStyle = FlatStyle.Standard;
            lblLimitSizeInfo.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblLimitSizeInfo.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            txtSize.BackColor = ThemeLoader.GetColor(ColorIds.InputBackground);
            txtSize.ForeColor = ThemeLoader.GetColor(ColorIds.InputForeground);
            lblGB.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblGB.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            // Section: Filters
            lblFilterInfo.BackColor = ThemeLoader.GetColor(ColorIds.Background);
            lblFilterInfo.ForeColor = ThemeLoader.GetColor(ColorIds.Foreground);

            btnBrowse.BackColor = ThemeLoader.GetColor(ColorIds.ButtonBackground);
            btnBrowse.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonForeground);
            btnBrowse.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnBrowse.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundActive);
            btnFilters.BackColor = ThemeLoader.GetColor(ColorIds.ButtonBackground);
            btnFilters.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonForeground);
            btnFilters.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundHover);
            btnFilters.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonBackgroundActive);

            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryBackground);
            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryForeground);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryBackgroundHover);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryBackground);
            btnSave.ForeColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryForeground);
            btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryBackgroundHover);
            btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.ButtonSecondaryBackground);
        }

        /// <summary>
        /// Replaces the designer's fixed Arial fonts with the application font from
        /// GHelper.GetFont, at the same point sizes. txtHybridLocation was designed in pixel units
        /// and becomes 10 points here.
        /// </summary>
        private void InitFormFonts()
        {
            string FontName = GHelper.GetFont();
            lblGB.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            btnBrowse.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            txtHybridLocation.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblLimitSizeInfo.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            ckbLimitSize.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblLocationInfo.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            ckbEnableHybridBackup.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblHeader.Font = new Font(FontName, 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblTitle.Font = new Font(FontName, 16F, FontStyle.Regular, GraphicsUnit.Point);
            lnkMoreHybridInfo.Font = new Font(FontName, 9F, FontStyle.Regular, GraphicsUnit.Point);
            btnFilters.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblFilterInfo.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            ckbEnableHybridPasswordProtection.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            txtHybridPasswordProtectionPassword.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            txtHybridPasswordProtectionUsername.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblHybridPasswordProtectionPassword.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblHybridPasswordProtectionUsername.Font = new Font(FontName, 10F, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Makes the client area match pnlMain. It first sets the outer size to the panel size,
        /// then adds back the border and caption thickness measured as outer size minus client
        /// size.
        /// </summary>
        private void InitForm()
        {
            Text = GHelper.GetResourceString("APP_TITLE");
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            Size = pnlMain.Size;
            // Example: with Size 620x520 and a client height of 481, diffHeight is 39, so Height
            // becomes 559 and the client height becomes 520.
            int diffHeight = Height - this.ClientRectangle.Height;
            int diffWidth = Width - this.ClientRectangle.Width;
            Width += diffWidth;
            Height += diffHeight;
            // The designer places the panel at (40,16) inside a larger client area; moving it to
            // the origin lets it fill the resized window exactly.
            pnlMain.Location = new Point(0, 0);
        }

        /// <summary>
        /// Owner-draw handler for toolTip1, wired in InitMain once OwnerDraw is set. It paints the
        /// background, a one-pixel border and word-wrapped text in theme colors.
        /// </summary>
        void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            //Fill Backcolor
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.TooltipBackground)), e.Bounds);

            // Draw boarder
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.TooltipBorder)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));

            // Draw Text
            TextRenderer.DrawText(e.Graphics,
                        e.ToolTipText,
                        e.Font,
                        new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
                        ThemeLoader.GetColor(ColorIds.TooltipForeground),
                        ThemeLoader.GetColor(ColorIds.TooltipBackground),
                        TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Replaces the designer captions with localized resource strings, then lays controls out
        /// from the measured sizes of the new texts. The layout has to follow the text assignments
        /// because AutoSize labels change width when their text changes.
        /// </summary>
        private void InitMain()
        {
            lblTitle.Text = GHelper.GetResourceString("IDS_HYBRID_TITLE");
            lblHeader.Text = GHelper.GetResourceString("IDS_HYBRID_CUSTOM");
            lnkMoreHybridInfo.Text = GHelper.GetResourceString("IDS_HYBRID_INFO");
            ckbEnableHybridBackup.Text = GHelper.GetResourceString("IDS_ENABLE_HYBRID");
            lblLocationInfo.Text = GHelper.GetResourceString("IDS_HYBRID_LOCATION_INFO");
            btnBrowse.Text = GHelper.GetResourceString("RESTORE_BTN_BROWSE");
            ckbLimitSize.Text = GHelper.GetResourceString("IDS_LIMIT_HYBRI_SIZE");
            // Fills the minimum-GB placeholder in the localized label text with the current
            // _MinimumLimit.
            lblLimitSizeInfo.Text = String.Format(GHelper.GetResourceString("IDS_LIMIT_HYBRID_SIZE_INFO"), _MinimumLimit);
            lblGB.Text = GHelper.GetResourceString("GIGA_BYTE");
            btnFilters.Text = GHelper.GetResourceString("IDS_OPEN_FILTERS");
            lblFilterInfo.Text = GHelper.GetResourceString("IDS_HYBRID_FILTER_INFO");

            // Init Tooltip
            toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("ID_CANCEL"));
            toolTip1.SetToolTip(btnSave, GHelper.GetResourceString("SAVE"));
            //Init Images
            btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
            btnSave.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            #region Hybrid Password protection

            this.lblHybridPasswordProtectionPassword.Text = GHelper.GetResourceString("LBLPASSWORD");
            this.lblHybridPasswordProtectionUsername.Text = GHelper.GetResourceString("LBLUSERNAME");
            this.ckbEnableHybridPasswordProtection.Text = GHelper.GetResourceString("IDS_ENABLE_PASSWORD_PROTECTION");

            // Puts both credential text boxes 5 px to the right of whichever credential label ends
            // further right, so they line up whatever the label lengths are.
            int _max = lblHybridPasswordProtectionPassword.Right > lblHybridPasswordProtectionUsername.Right ? lblHybridPasswordProtectionPassword.Right : lblHybridPasswordProtectionUsername.Right;
            txtHybridPasswordProtectionPassword.Left = _max + 5;
            txtHybridPasswordProtectionUsername.Left = _max + 5;
            #endregion
            // Builds the size row left to right: the label, then txtSize 2 px after it, then the
            // GB label 2 px after the box.
            txtSize.Left = lblLimitSizeInfo.Right + 2;
            lblGB.Left = txtSize.Right + 2;
            lblGB.Top = lblLimitSizeInfo.Top;
            // Centers txtSize vertically on lblGB. Example: lblGB.Top 384 and height 16 give a
            // center of 392; txtSize height 23 gives 23/2 = 11, so Top becomes 381.
            txtSize.Top = lblGB.Height / 2 + lblGB.Top - txtSize.Height / 2;

            // The localized info text may hold a $ marker in front of the clickable part. Only the
            // position of the first '$' is used.
            int index = lnkMoreHybridInfo.Text.IndexOf('$');
            //If $$(To be hidden) is not present
            if (!Settings.GetInstance().IsShowLinkForBrand())
            {
                if (index != -1)
                {
                    // Branding hides the link, so the text is cut from the first '$' to the end
                    // and the link area is cleared.
                    lnkMoreHybridInfo.Text = lnkMoreHybridInfo.Text.Remove(index, lnkMoreHybridInfo.Text.Length - index);
                    lnkMoreHybridInfo.LinkArea = new LinkArea(0, 0);
                }
            }
            else  //If $$(To be hidden) is present
            {
                lnkMoreHybridInfo.Text = lnkMoreHybridInfo.Text.Replace("$$", "");
                // Branding shows the link, so the "$$" is removed and the link starts where the
                // marker was. Example: "See more $$here" has index 9, becomes "See more here", and
                // the link starts at 9. With no '$' in the text, nothing is linked.
                lnkMoreHybridInfo.LinkArea = (index != -1) ? new LinkArea(index, lnkMoreHybridInfo.Text.Length) : new LinkArea(0, 0);
            }
            this.btnFilters.Left = this.lblFilterInfo.Right + 5;
        }
        #endregion
        #region Handlers
        /// <summary>
        /// The single place that derives enabled states from the two checkboxes.
        /// HybridSettings_Load also calls it with null arguments. All hybrid inputs follow
        /// ckbEnableHybridBackup, and the size box and credential boxes also need their own
        /// checkbox to be checked.
        /// </summary>
        private void ckbEnableHybrid_CheckedChanged(object sender, EventArgs e)
        {
            ckbLimitSize.Enabled = ckbEnableHybridBackup.Checked;
            txtSize.Enabled = ckbLimitSize.Checked && ckbEnableHybridBackup.Checked;
            txtHybridLocation.Enabled = ckbEnableHybridBackup.Checked;
            btnBrowse.Enabled = ckbEnableHybridBackup.Checked;
            // Disabled flat buttons get the disabled background explicitly; without it they would
            // keep the enabled color.
            btnBrowse.BackColor = ckbEnableHybridBackup.Checked ? ThemeLoader.GetColor(ColorIds.ButtonBackground) : ThemeLoader.GetColor(ColorIds.ButtonDisabledBackground);
            btnFilters.Enabled = ckbEnableHybridBackup.Checked;
            btnFilters.BackColor = ckbEnableHybridBackup.Checked ? ThemeLoader.GetColor(ColorIds.ButtonBackground) : ThemeLoader.GetColor(ColorIds.ButtonDisabledBackground);
            this.ckbEnableHybridPasswordProtection.Enabled = ckbEnableHybridBackup.Checked;
            this.txtHybridPasswordProtectionUsername.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
            this.txtHybridPasswordProtectionPassword.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
        }
        /// <summary>
        /// The size box is editable only when both the size-limit and enable-hybrid boxes are
        /// checked. The same rule appears in ckbEnableHybrid_CheckedChanged, so both places must
        /// change together.
        /// </summary>
        private void ckbLimitHybrid_CheckedChanged(object sender, EventArgs e)
        {
            txtSize.Enabled = ckbLimitSize.Checked && ckbEnableHybridBackup.Checked;
        }

        /// <summary>
        /// Strips non-digits from the size box as the user types, leaving the caret at the end.
        /// </summary>
        private void txtHybridSizeLimit_TextChanged(object sender, EventArgs e)
        {
            if (this.processingSizeLimit)
            {
                return;
            }
            processingSizeLimit = true;
            string userInput = txtSize.Text;
            // previousInput is the last accepted text with its final character dropped. Example:
            // after "1234", a backspace gives "123", which equals previousInput, so that edit
            // skips filtering.
            string previousInput = (previousHybLimitText == String.Empty) ? String.Empty : previousHybLimitText.Substring(0, previousHybLimitText.Length - 1);
            // Filtering only when the text is non-empty means clearing the box is left alone.
            // Typing "12a" becomes "12" through the regex.
            if (userInput.Length > 0 && userInput != previousInput)
            {
                txtSize.Text = String.Empty;
                userInput = Licrgx.Replace(userInput, "");
                // Assigning Text fires TextChanged again, but processingSizeLimit makes that
                // nested call return at once.
                txtSize.Text = userInput;
            }
            previousHybLimitText = txtSize.Text;
            // Replacing Text moves the caret, so it is put back at the end to let typing continue.
            txtSize.SelectionStart = txtSize.Text.Length;
            processingSizeLimit = false;
        }

        private void txtHybridSizeLimit_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets the user pick a folder and stores it in txtHybridLocation with the configured
        /// HybridFolderName appended when needed.
        /// </summary>
        private void btnBrowseHybrid_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dlg = new CommonOpenFileDialog();
            dlg.IsFolderPicker = true;
            dlg.Title = GHelper.GetResourceString("APP_TITLE");
            // The dialog opens at the current location only when there is one; otherwise it uses
            // its default starting folder.
            if (!String.IsNullOrEmpty(txtHybridLocation.Text))
            {
                dlg.InitialDirectory = txtHybridLocation.Text;
            }
            // The chosen name is resolved with GetWindowsLongPathName and its long-path prefix is
            // trimmed. An empty result leaves the text box unchanged.
            if (dlg.ShowDialog() == CommonFileDialogResult.Ok &&
                !String.IsNullOrEmpty(PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dlg.FileName))))
                txtHybridLocation.Text = PathHelper.AddBS((PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dlg.FileName))).Contains(Settings.GetInstance().HybridFolderName) ?
                                                            (PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dlg.FileName))) :
                                                            ZlpPathHelper.Combine((PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dlg.FileName))), Settings.GetInstance().HybridFolderName));
        }

        /// <summary>
        /// Copies the stored configuration into the controls when the form loads.
        /// </summary>
        private void HybridSettings_Load(object sender, EventArgs e)
        {
            Settings sSettings = Settings.GetInstance();
            ckbEnableHybridBackup.Checked = sSettings._Configurations.EnbaleHybridBackup;
            txtHybridLocation.Text = GHelper.AddBS(sSettings._Configurations.HybridBackupFolder);
            // Hybrid password protection values
            txtHybridPasswordProtectionPassword.Text = sSettings._Configurations.HybridPasswordProtectionPassword;
            txtHybridPasswordProtectionUsername.Text = sSettings._Configurations.HybridPasswordProtectionUserName;
            ckbEnableHybridPasswordProtection.Checked = sSettings._Configurations.EnabledHybridPasswordProtection;
            ckbLimitSize.Checked = sSettings._Configurations.LimitHybridBackupSize;
            // A stored size below the minimum is raised to the minimum and written to disk right
            // away, before the user saves or cancels. Example: a stored 50 with minimum 100
            // becomes 100.
            if (sSettings._Configurations.HybridSizeinGB < _MinimumLimit)
            {
                sSettings._Configurations.HybridSizeinGB = _MinimumLimit;
                sSettings.SaveConfig();
            }
            txtSize.Text = sSettings._Configurations.HybridSizeinGB.ToString();
            // CheckedChanged fires only when a value actually changes. A setting that equals the
            // control's unchecked default raises no event, so the enabled-state handlers are
            // called directly here.
            ckbEnableHybrid_CheckedChanged(null, null);
            ckbLimitHybrid_CheckedChanged(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Decides whether the location has to be checked through HybridNetworkLocationsAccess
        /// before saving. Validation is only ever required when both hybrid backup and password
        /// protection are checked.
        /// </summary>
        private bool IsValidationRequired()
        {
            //When the hybrid backup has been left unchecked, and the location is modified this flag is used to indicate that we have to validate
            //when In condition returns true, then validation is required
            // when In contion returns false then the overall result depends on the condition of the hybrid password protection checkbox and the changes one it (changes will trigger validation)

            //Case 1: using a default path and set a username and password
            if (this.ckbEnableHybridBackup.Checked && this.ckbEnableHybridPasswordProtection.Checked && !ZlpIOHelper.DirectoryExists(txtHybridLocation.Text))
            {
                return true;
            }
            // if validation is falseand password protection is checked
            // validation is checked only when they changed the password,user, or they enabled the hybrid and then changed the path.
            if (this.ckbEnableHybridBackup.Checked && this.ckbEnableHybridPasswordProtection.Checked)
            {
                // Checks whether the stored credentials, folder or protection flag differ from
                // what is on screen. Strings are compared ignoring case, so "Abc" and "abc" count
                // as unchanged. Because this block needs protection checked, the flag test is true
                // only when protection was previously off.
                var accounyStore = Settings.GetInstance();
                if (!String.Equals(accounyStore._Configurations.HybridPasswordProtectionPassword, this.txtHybridPasswordProtectionPassword.Text, StringComparison.OrdinalIgnoreCase)
                    || !String.Equals(accounyStore._Configurations.HybridPasswordProtectionUserName, this.txtHybridPasswordProtectionUsername.Text, StringComparison.OrdinalIgnoreCase)
                    || !String.Equals(accounyStore._Configurations.HybridBackupFolder, this.txtHybridLocation.Text, StringComparison.OrdinalIgnoreCase)
                    || !(this.ckbEnableHybridPasswordProtection.Checked == accounyStore._Configurations.EnabledHybridPasswordProtection))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Hands the location and credentials to HybridNetworkLocationsAccess. The callback gives
        /// it a resource key for a message and a flag: true shows OK/Cancel, false shows OK only.
        /// The callback returns true only when the user presses OK.
        /// </summary>
        private bool IsConnectionSuccessfullyCreated()
        {
            Func<string, bool, bool> showMessage = (string msg, bool flag) =>
            {
                return (GHelper.GMessageBox(GHelper.GetResourceString(msg), GHelper.GetResourceString("APP_TITLE"), flag ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK);
            };
            return HybridNetworkLocationsAccess.INSTANCE.ValidateConnectionToRemoteNetworkLocation(this.txtHybridLocation.Text, this.txtHybridPasswordProtectionPassword.Text, this.txtHybridPasswordProtectionUsername.Text, showMessage);
        }

        /// <summary>
        /// Validates the form, changes folders as needed and writes the configuration. It returns
        /// false, with nothing more saved, on each rejection or when the user declines a prompt.
        /// bNeedRestart and bDeleteDB tell the caller whether to restart the hybrid backup and
        /// whether to delete its database first.
        /// </summary>
        private bool SaveHybridSettings(out bool bNeedRestart, out bool bDeleteDB)
        {
            // Both out values are set at the start so that every early return hands back false for
            // them.
            bNeedRestart = false;
            bDeleteDB = false;
            Settings settings = Settings.GetInstance();
            if (ckbEnableHybridBackup.Checked && String.IsNullOrEmpty(txtHybridLocation.Text))
            {
                GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }

            // Switching hybrid backup on or off always needs a restart; a location change below
            // can also set it.
            bNeedRestart = (ckbEnableHybridBackup.Checked != settings._Configurations.EnbaleHybridBackup);

            if (ckbEnableHybridBackup.Checked)
            {
                if (this.ckbEnableHybridPasswordProtection.Checked)
                {
                    // With protection on, both user name and password must be non-empty before any
                    // connection check is tried.
                    if (String.IsNullOrEmpty(this.txtHybridPasswordProtectionUsername.Text) || string.IsNullOrEmpty(this.txtHybridPasswordProtectionPassword.Text))
                    {
                        GHelper.GMessageBox(GHelper.GetResourceString("USERNAME_OR_PASSWORD_INCORRECT"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                if (IsValidationRequired() && !IsConnectionSuccessfullyCreated())
                {
                    return false;
                }
            }
            //Update the memeory variables
            settings._Configurations.EnabledHybridPasswordProtection = this.ckbEnableHybridPasswordProtection.Checked;
            settings._Configurations.HybridPasswordProtectionPassword = this.txtHybridPasswordProtectionPassword.Text;
            settings._Configurations.HybridPasswordProtectionUserName = this.txtHybridPasswordProtectionUsername.Text;
            bool newFolderCreated = false;
            bool emptyNewFolder = false;
            if (ckbEnableHybridBackup.Checked)
            {
                string newLocation = txtHybridLocation.Text;
                string oldLocation = settings._Configurations.HybridBackupFolder;
                char[] toTrim = new char[] { '\\', '/' };
                // Trailing slashes and backslashes are removed from both paths so that "X\" and
                // "X" compare as the same folder.
                while (newLocation.EndsWith("/") || newLocation.EndsWith(@"\"))
                    newLocation = newLocation.TrimEnd(toTrim);

                while (oldLocation.EndsWith("/") || oldLocation.EndsWith(@"\"))
                    oldLocation = oldLocation.TrimEnd(toTrim);

                // A folder that does not exist is created and then tested by creating and deleting
                // dummy.txt. Any failure is logged, the user is told the folder cannot be
                // accessed, and the save stops.
                if (!ZlpIOHelper.DirectoryExists(newLocation))
                {
                    try
                    {
                        ZlpIOHelper.CreateDirectory(newLocation);

                        var f = new ZlpFileInfo(ZlpPathHelper.Combine(newLocation, "dummy.txt")).OpenCreate();
                        if (!ZlpIOHelper.FileExists(ZlpPathHelper.Combine(newLocation, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        if (f != null)
                            f.Close();
                        ZlpIOHelper.DeleteFile(ZlpPathHelper.Combine(newLocation, "dummy.txt"));
                        // Records that this call created the folder, so it can be removed again if
                        // the user declines the location change below.
                        newFolderCreated = true;
                    }
                    catch (Exception exc)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", exc);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                else if (String.Compare(newLocation, oldLocation, true) != 0)
                {
                    #region check Directory
                    if (ZlpIOHelper.GetFiles(newLocation, "*.*").Length != 0 || ZlpIOHelper.GetDirectories(newLocation, "*").Length != 0)
                    {
                        // The default button is No, so pressing Enter keeps the folder and cancels
                        // the save.
                        if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_DIRECTORY_ALREADY_EXIST"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return false;
                    }
                    #endregion
                    #region check Access

                    try
                    {
                        var f = new ZlpFileInfo(ZlpPathHelper.Combine(newLocation, "dummy.txt")).OpenCreate();

                        if (!ZlpIOHelper.FileExists(ZlpPathHelper.Combine(newLocation, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        if (f != null) f.Close();
                        ZlpIOHelper.DeleteFile(ZlpPathHelper.Combine(newLocation, "dummy.txt"));
                    }
                    catch (Exception exc)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", exc);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    #endregion
                    // Everything inside the chosen existing folder is deleted after the
                    // location-change step below. A non-empty folder reaches this line only after
                    // the user answered Yes above; an empty one reaches it without any prompt.
                    emptyNewFolder = true;
                    bDeleteDB = true;
                    bNeedRestart = true;
                }

                // Moving away from a previous location needs confirmation. If the user declines, a
                // folder created above is removed and nothing is saved. If the user confirms, the
                // old hybrid database is marked for deletion and a restart is requested. A
                // first-time location, with oldLocation empty, skips this prompt.
                if (!String.IsNullOrEmpty(oldLocation) && String.Compare(oldLocation, newLocation, true) != 0)
                {
                    if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_LOCATION_CHANGE"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                    {
                        if (newFolderCreated)
                            ZlpIOHelper.DeleteDirectory(newLocation, false);
                        return false;
                    }
                    bDeleteDB = true;
                    bNeedRestart = true;
                }
                // Emptying happens only after the location-change prompt, so declining that prompt
                // leaves the chosen folder's contents in place.
                if (emptyNewFolder)
                    PathHelper.ZetaEmptyDirectory(newLocation);
            }

            if (ckbEnableHybridBackup.Checked)
            {
                if (ckbLimitSize.Checked == true)
                {
                    // An empty box counts as 0 and so always fails the minimum. Filtering and
                    // MaxLength 4 limit the text to digits, at most 9999, so Convert.ToInt32
                    // cannot overflow.
                    int hyb_limit = String.IsNullOrEmpty(txtSize.Text) ? 0 : Convert.ToInt32(txtSize.Text);
                    // The minimum is read again from Settings here instead of using _MinimumLimit,
                    // and this read has no fallback value.
                    int minimumHybridSizeInGB = Int32.Parse((String)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB"));
                    // Example: 50 against a minimum of 100 shows the message, resets the box to
                    // 100 and returns false, so the user has to press Save again. This check runs
                    // after any folder emptying above, so those file changes have already
                    // happened.
                    if (hyb_limit < minimumHybridSizeInGB)
                    {
                        GHelper.GMessageBox(string.Format(GHelper.GetResourceString("IDS_ERR_HYBRID_LIMIT_LOW"), minimumHybridSizeInGB),
                                    GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        txtSize.Text = minimumHybridSizeInGB.ToString();
                        return false;
                    }
                    settings._Configurations.HybridSizeinGB = Convert.ToInt32(txtSize.Text);
                }
                // The folder and the limit flag are stored only while hybrid backup is enabled.
                // Disabling it keeps the last folder and limit in the configuration.
                settings._Configurations.HybridBackupFolder = txtHybridLocation.Text;
                settings._Configurations.LimitHybridBackupSize = ckbLimitSize.Checked;
            }
            settings._Configurations.EnbaleHybridBackup = ckbEnableHybridBackup.Checked;

            // Writes the main configuration first, then the separate password-protection file.
            settings.SaveConfig();
            settings.SaveHybridPasswordProtectionFile();
            return true;
        }
        /// <summary>
        /// On a successful save, either closes the dialog directly or starts a worker thread that
        /// restarts the backup and closes the dialog when it finishes. The form stays open while
        /// that thread runs.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            bool bDeleteDB, bNeedRestart;

            if (SaveHybridSettings(out bNeedRestart, out bDeleteDB))
            {
                if (bNeedRestart)
                {
                    Thread t = new Thread(() => RestartBackup(bDeleteDB));
                    t.Start();
                }
                else
                {
                    CloseDialog();
                }
            }
        }

        /// <summary>
        /// The delegate is cached in _delClose so that repeated cross-thread closes reuse one
        /// instance.
        /// </summary>
        private delegate void CloseDialogDelegate();
        private CloseDialogDelegate _delClose;

        /// <summary>
        /// Closes the form from any thread. A call from a worker thread re-enters itself on the UI
        /// thread through the synchronous Invoke. Any exception from Invoke or Close is ignored.
        /// </summary>
        private void CloseDialog()
        {
            try
            {
                if (InvokeRequired)
                {
                    if (_delClose == null)
                        _delClose = CloseDialog;
                    Invoke(_delClose);
                    return;
                }

                try
                {
                    Close();
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Runs on a worker thread. It gives the thread the invariant culture, since
        /// CultureInfo("") is the invariant culture, and then closes the dialog when done.
        /// </summary>
        private void RestartBackup(Boolean bDeleteDB)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("");
            // A full restart needs an existing backup manager and an active activation state:
            // abort, optionally delete the hybrid database and its config file, rescan for hybrid
            // backup, then start or pause according to the manager's status.
            if (DalvoniaGUI.oBackupManager != null && Settings.GetInstance()._State == Settings.ActivationState.STATE_ACTIVE)
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                if (bDeleteDB)
                {
                    try
                    {
                        // Errors from either delete are ignored. If the first delete fails, the
                        // second one is not attempted.
                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (Exception) { }
                }
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.E_HYBRID_BACKUP, true);
                if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.eReady)
                    DalvoniaGUI.oBackupManager.vStartBackupNow();
                else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ePaused)
                    DalvoniaGUI.oBackupManager.vPauseBackup();
            }
            else
            {
                // Without an active backup manager, only the hybrid database and config file are
                // removed, again ignoring errors.
                if (bDeleteDB)
                {
                    try
                    {
                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (Exception) { }
                }
            }
            CloseDialog();
        }
        private void lnkMoreHybridInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(337, "");
        }
        private void btnReIndex_Click(object sender, EventArgs e)
        {
            bool bDeleteDB, bNeedRestart;
            if (!SaveHybridSettings(out bNeedRestart, out bDeleteDB))
            {
                return;
            }
            bool needResume = false;
            bool needStop = false;
            if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.eReady)
            {
                needStop = true;
            }
            else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.ePaused)
            {
                needResume = true;
            }
            HybridReindexProgress dlgHybridReindexProgess = new HybridReindexProgress();
            dlgHybridReindexProgess.ShowDialog();
            if (bNeedRestart)
            {
                Thread t = new Thread(() => RestartBackup(bDeleteDB));
                t.Start();
            }
            if (needStop)
            {
                DalvoniaGUI.oBackupManager.vStartBackupNow();
            }
            else if (needResume)
            {
                DalvoniaGUI.oBackupManager.vPauseBackup();
            }
        }

        private void HybridSettings_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the filter editor modally. This form waits until it closes and reads no result
        /// from it.
        /// </summary>
        private void btnFilters_Click(object sender, EventArgs e)
        {
            HybridFilters f = new HybridFilters();
            f.ShowDialog();
        }

        #endregion

        /// <summary>
        /// The credential boxes are editable only while both hybrid backup and password protection
        /// are checked. The same rule is applied in ckbEnableHybrid_CheckedChanged.
        /// </summary>
        private void ckbEnableHybridPasswordProtection_CheckedChanged(object sender, EventArgs e)
        {
            this.txtHybridPasswordProtectionPassword.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
            this.txtHybridPasswordProtectionUsername.Enabled = ckbEnableHybridBackup.Checked & ckbEnableHybridPasswordProtection.Checked;
        }


    }
}
