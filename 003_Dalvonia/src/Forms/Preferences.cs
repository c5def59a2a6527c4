/*
 * Runs a modal preferences dialog with two panels that share one spot: a General panel (logging,
 * cache drive, passcode) and an auto-exclude panel (hidden-file option and a grid of exclusion
 * rules). The constructor lays out and localizes the controls, applies theme colors, copies the
 * current configuration into the controls, then loads the rule grid from one or two XML files,
 * silently resetting to defaults when that load asks for it. Edits stay in the controls, the two
 * XmlDocument fields and the pending passcode fields until Save writes them to the shared Settings
 * singleton, except that Remove and Reset write their files at once. Save, Remove and Reset may
 * restart the backup manager, and the form keeps a subscription to the static ThemeChanged event
 * until it is disposed.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.CacheChange;
using Dalvonia.CommonTypes;
using Dalvonia.OnlineHandler;
using Dalvonia.Theme;
using ZetaLongPaths;
using DalvoniaSharedLib;
using Label = System.Windows.Forms.Label;

#endregion


namespace Dalvonia.Forms
{
    public class Preferences : Form
    {
        /// <summary>
        /// Result of LoadAutoExclude; the constructor acts only on RequireReset, by resetting the
        /// rules to defaults without asking, while FailedLoading is only logged.
        /// </summary>
        public enum LoadAutoExcludeError
        {
            Success = 0,
            RequireReset,
            FailedLoading
        }

        /// <summary>
        /// Container that owns the tooltip; Dispose releases it together with its components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel pnlFooter;
        private Panel pnlHeader;
        private CheckBox ckbPreferencesEnableLog;
        private DataGridView gvAutoExclude;
        private CheckBox ckbPreferencesEnableAuto;
        private Button btnSave;
        private Button btnCancel;
        private Button btnGeneral;
        private Button btnAutoExclude;
        private Panel pnlAccent;
        private Panel pnlGeneral;
        private Panel pnlAutoExclude;
        private Button btnPreferencesRemove;
        private Button btnPreferencesAdd;
        private DataGridViewTextBoxColumn Rule;
        private DataGridViewTextBoxColumn Description;
        private Button btnOpenLogFolder;
        private ToolTip toolTip;
        private LinkLabel lnkReset;
        private CheckBox ckbPreferencesAllowHidden;
        private Label lblCacheInfo;
        private Button btnChangeCache;
        private Button btnEnablePassCode;

        /// <summary>
        /// Shared settings object; every read and every saved change in this form goes through it.
        /// </summary>
        private Settings _settingsObj = Settings.GetInstance();
        /// <summary>
        /// In-memory copy of the main auto-exclude file; Remove deletes matching Item nodes here
        /// and then saves the whole document back to AutoExcludeXMLPath.
        /// </summary>
        private readonly XmlDocument xmlDocAutoExclude = new XmlDocument();
        /// <summary>
        /// Copy of the second auto-exclude file, loaded only when that file exists; it is saved
        /// only when Remove actually deleted a node from it.
        /// </summary>
        private readonly XmlDocument xmlDocAutoExcludeEx = new XmlDocument();
        /// <summary>
        /// Set by Remove, by Reset and by changed checkboxes in Save; Save_Click uses it to decide
        /// whether the backup manager is restarted.
        /// </summary>
        private bool _isRestartRequired;
        /// <summary>
        /// Pending passcode state edited by btnEnablePassCode_Click; it reaches the configuration
        /// only when Save is clicked, so Cancel drops it.
        /// </summary>
        private bool _EnablePassCode;
        private string _PassCode = string.Empty;

        /// <summary>
        /// Runs the whole setup in a fixed order: designer controls first, then fonts, layout and
        /// texts, then colors, then the stored values, then the rule grid.
        /// </summary>
        public Preferences()
            : base()
        {
            InitializeComponent();
            // One font family from GHelper replaces the designer's Arial and Tahoma fonts on every
            // visible control; buttons in the header and the reset link use 12 pt, the rest 10 pt.
            String FontName = GHelper.GetFont();
            this.ShowInTaskbar = false;

            this.btnGeneral.Font = new Font(FontName, 12, FontStyle.Regular, GraphicsUnit.Point);
            this.btnAutoExclude.Font = new Font(FontName, 12, FontStyle.Regular, GraphicsUnit.Point);
            this.ckbPreferencesEnableLog.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.ckbPreferencesEnableAuto.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.ckbPreferencesAllowHidden.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnOpenLogFolder.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnPreferencesRemove.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnPreferencesAdd.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkReset.Font = new Font(FontName, 12, FontStyle.Regular, GraphicsUnit.Point);
            this.lblCacheInfo.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnChangeCache.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnEnablePassCode.Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point);

            // Header cells wrap their text and rows do not, so a long rule stays on one line while
            // a long column title can take two.
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = SystemColors.Control,
                Font = new Font(FontName, 10, FontStyle.Regular, GraphicsUnit.Point),
                ForeColor = Color.Black,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.True
            };
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = Color.White,
                Font = new Font(FontName, 9, FontStyle.Regular, GraphicsUnit.Point),
                ForeColor = Color.Black,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.False
            };
            this.gvAutoExclude.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gvAutoExclude.DefaultCellStyle = rowStyle;
            // The HeaderCell's DataGridView is the grid itself, so this switches the grid's header
            // height to AutoSize, replacing the designer's DisableResizing and letting wrapped
            // header text grow the header.
            gvAutoExclude.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            // Both panels are placed at the same point just under the accent strip; only one is
            // visible at a time, switched by btnGeneral_Click and btnAutoExclude_Click.
            Point Posn = new Point(10, pnlAccent.Bottom + 2);
            pnlGeneral.Location = Posn;
            pnlAutoExclude.Location = Posn;

            // Resizing the form moves the bottom-docked footer, so colHeight must be read after
            // this line to measure the space between header and footer.
            Size sze = new Size(600, 500);
            this.Size = sze;
            int colHeight = this.pnlFooter.Top - pnlHeader.Bottom;
            pnlGeneral.Width = this.Width - 20;
            pnlAutoExclude.Width = this.Width - 20;
            // GrowOnly lets the form enlarge to fit its content but never shrink below the 600 by
            // 500 size set above.
            this.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.AutoSize = true;
            pnlGeneral.AutoSize = true;
            pnlAutoExclude.AutoSize = true;
            // Panels fill the space between header and footer less one footer height and 4 pixels;
            // for example, with the footer top at 420, the header bottom at 54 and a 40-pixel
            // footer, each panel gets 366 - 40 - 4 = 322.
            pnlGeneral.Height = colHeight - this.pnlFooter.Height - 4;
            pnlAutoExclude.Height = colHeight - this.pnlFooter.Height - 4;
            // With the designer sizes the grid shrinks from 268 to 228 pixels, and the
            // auto-exclude panel loses another footer height, so it ends 40 pixels shorter than
            // the General panel.
            gvAutoExclude.Height = gvAutoExclude.Height - pnlFooter.Height;
            pnlAutoExclude.Height = pnlAutoExclude.Height - pnlFooter.Height;
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            this.Text = GHelper.GetResourceString("APP_TITLE");
            btnSave.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);

            btnPreferencesAdd.Text = GHelper.GetResourceString("ADD_BUTTON");
            btnPreferencesRemove.Text = GHelper.GetResourceString("REMOVE");
            lnkReset.Text = GHelper.GetResourceString("RESET");

            this.btnGeneral.Text = GHelper.GetResourceString("PREF_GEN");
            this.btnAutoExclude.Text = GHelper.GetResourceString("PREF_AUTO_EXCLUDE");
            // The button text shows the opposite of the stored state: "disable" when a passcode is
            // already enabled, "enable" otherwise; btnEnablePassCode_Click flips it the same way.
            if (_settingsObj._Configurations.EnablePassCode)
            {
                btnEnablePassCode.Text = GHelper.GetResourceString("DISABLE_PASSCODE");
            }
            else
            {
                btnEnablePassCode.Text = GHelper.GetResourceString("ENABLE_PASSCODE");
            }
            ckbPreferencesEnableLog.Text = GHelper.GetResourceString("ENABLE_LOG");
            ckbPreferencesEnableAuto.Text = GHelper.GetResourceString("ENABLE_AUTO_EXCLUDE");
            ckbPreferencesAllowHidden.Text = GHelper.GetResourceString("ALLOW_HIDDEN");
            this.btnOpenLogFolder.Text = GHelper.GetResourceString("OPEN_LOG_FOLDER");

            // OwnerDraw is needed for ToolTip_Draw to be raised, so the tooltip takes theme colors
            // instead of the system style.
            toolTip.OwnerDraw = true;
            toolTip.Draw += ToolTip_Draw;

            toolTip.SetToolTip(btnSave, GHelper.GetResourceString("SAVE"));
            toolTip.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL"));
            gvAutoExclude.Columns[0].HeaderText = GHelper.GetResourceString("RULE");
            gvAutoExclude.Columns[1].HeaderText = GHelper.GetResourceString("DESC");

            // Puts the Open Log button 5 pixels right of the log checkbox.
            btnOpenLogFolder.Left = ckbPreferencesEnableLog.Right + 5;
            // Centres the button on the checkbox's vertical middle using integer halves; with the
            // designer sizes, checkbox top 17 and height 20 and button height 28 give 17 - |10 -
            // 14| = 13.
            btnOpenLogFolder.Top = ckbPreferencesEnableLog.Top - Math.Abs(ckbPreferencesEnableLog.Height / 2 - btnOpenLogFolder.Height / 2);
            // Uses the configured cache folder, or BackupCacheDirectory when none is set, and
            // shows only its root with a directory separator added; btnChangeCache_Click repeats
            // this after the drive dialog closes.
            var drive = ZlpPathHelper.GetPathRoot(string.IsNullOrEmpty(_settingsObj._Configurations.CacheFolder) ? _settingsObj._DalvoniaPaths.BackupCacheDirectory : _settingsObj._Configurations.CacheFolder);
            var drivePath = drive + Path.DirectorySeparatorChar;
            lblCacheInfo.Text = string.Format(GHelper.GetResourceString("IDS_CACHE_INFO"), drivePath);
            btnChangeCache.Text = GHelper.GetResourceString("IDS_CHANGE_CACHE_DRIVE");
            // The Change Cache button follows the label 3 pixels to its right, but moves under the
            // label, 2 pixels below it, when its right edge would pass the General panel's right
            // edge.
            btnChangeCache.Left = lblCacheInfo.Right + 3;
            if (btnChangeCache.Right > pnlGeneral.Right)
            {
                btnChangeCache.Left = lblCacheInfo.Left;
                btnChangeCache.Top = lblCacheInfo.Bottom + 2;
            }
            btnEnablePassCode.Left = lblCacheInfo.Left;

            // Load themes.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.Font), Policy.IsLightTheme() ? FormBorderHelper.Theme.Default : FormBorderHelper.Theme.LightFont);
            this.StartPosition = FormStartPosition.CenterParent;
            // Colors must be set before the grid is filled, because LoadAutoExclude and
            // CheckedChanged then recolor the Add and Remove buttons by their enabled state.
            LoadColors();
            // Setting Checked here can already raise ckbPreferencesEnableAuto_CheckedChanged
            // before the grid has rows; Preferences_Load calls it again later.
            LoadPreferences();
            // Passing a null event argument makes lnkReset_LinkClicked skip its confirmation box,
            // so this reset happens without asking.
            if (LoadAutoExclude() == LoadAutoExcludeError.RequireReset)
            {
                lnkReset_LinkClicked(lnkReset, null);
            }
            // Subscribing to a static event keeps this form reachable until Dispose removes the
            // handler.
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// The shared ChangeControlColors runs first and LoadColors second, so the form's own color
        /// choices override the generic ones.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Reset form border color for change themes.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.BackColor), ThemeLoader.GetColor(ColorIds.Font), Policy.IsLightTheme() ? FormBorderHelper.Theme.Default : FormBorderHelper.Theme.LightFont);
            // Change control colors.
            ThemeLoader.ChangeControlColors(this);
            this.LoadColors();
        }

        /// <summary>
        /// Applies every form-specific color from the current theme; it runs once in the
        /// constructor and again on each theme change.
        /// </summary>
        private void LoadColors()
        {
            BackColor = ThemeLoader.GetColor(ColorIds.BackColor);
            ForeColor = ThemeLoader.GetColor(ColorIds.Font);
            pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesHeaderBackColor);
            lnkReset.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesResetLinkForeColor);
            lnkReset.ActiveLinkColor = ThemeLoader.GetColor(ColorIds.PreferencesResetLinkActiveColor);
            lnkReset.LinkColor = ThemeLoader.GetColor(ColorIds.PreferencesResetLinkDefaultColor);

            btnAutoExclude.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);
            btnAutoExclude.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonForeColor);
            btnAutoExclude.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonMouseOverBackColor);
            // Navigation buttons use their normal back color on mouse-down, so pressing one gives
            // no extra highlight beyond the tab switch.
            btnAutoExclude.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);
            btnGeneral.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);
            btnGeneral.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonForeColor);
            btnGeneral.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonMouseOverBackColor);
            btnGeneral.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);

            ckbPreferencesEnableLog.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckBackColor);
            ckbPreferencesEnableLog.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckForeColor);

            pnlAccent.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesAccentColor);

            btnOpenLogFolder.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
            btnOpenLogFolder.ForeColor = ThemeLoader.GetColor(ColorIds.GeneralButtonForeColor);
            btnOpenLogFolder.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseOverBackColor);
            btnOpenLogFolder.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseDownBackColor);

            lblCacheInfo.BackColor = ThemeLoader.GetColor(ColorIds.BackColor);
            lblCacheInfo.ForeColor = ThemeLoader.GetColor(ColorIds.Font);
            btnChangeCache.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
            btnChangeCache.ForeColor = ThemeLoader.GetColor(ColorIds.GeneralButtonForeColor);
            btnChangeCache.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseOverBackColor);
            btnChangeCache.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseDownBackColor);
            btnEnablePassCode.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
            btnEnablePassCode.ForeColor = ThemeLoader.GetColor(ColorIds.GeneralButtonForeColor);
            btnEnablePassCode.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseOverBackColor);
            btnEnablePassCode.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseDownBackColor);
            
            ckbPreferencesAllowHidden.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckBackColor);
            ckbPreferencesAllowHidden.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckForeColor);

            ckbPreferencesEnableAuto.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckBackColor);
            ckbPreferencesEnableAuto.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesCheckForeColor);
            btnPreferencesAdd.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
            btnPreferencesAdd.ForeColor = ThemeLoader.GetColor(ColorIds.GeneralButtonForeColor);
            btnPreferencesAdd.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseOverBackColor);
            btnPreferencesAdd.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseDownBackColor);
            btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
            btnPreferencesRemove.ForeColor = ThemeLoader.GetColor(ColorIds.GeneralButtonForeColor);
            btnPreferencesRemove.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseOverBackColor);
            btnPreferencesRemove.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonMouseDownBackColor);
            gvAutoExclude.BackgroundColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewBackColor);
            gvAutoExclude.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewForeColor);
            gvAutoExclude.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewHeaderBackColor);
            gvAutoExclude.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewHeaderForeColor);
            gvAutoExclude.DefaultCellStyle.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewBackColor);
            gvAutoExclude.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesGridViewForeColor);
            pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterBackColor);
            btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterButtonForeColor);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterButtonMouseOverBackColor);
            // Footer buttons take the footer color when pressed, so only hover shows a change;
            // Save and Cancel keep their background images and get no BackColor here.
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterBackColor);

            btnSave.ForeColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterButtonForeColor);
            btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterButtonMouseOverBackColor);
            btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterBackColor);
        }

        /// <summary>
        /// Copies the stored options into the checkboxes and the pending passcode fields; nothing
        /// is written back here.
        /// </summary>
        private void LoadPreferences()
        {
            this.ckbPreferencesEnableLog.Checked = _settingsObj._Configurations.EnableLog;
            this.ckbPreferencesEnableAuto.Checked = _settingsObj._Configurations.EnableAutoExclude;
            this.ckbPreferencesAllowHidden.Checked = _settingsObj._Configurations.AllowHiddenFiles;
            _EnablePassCode = _settingsObj._Configurations.EnablePassCode;
            _PassCode = _settingsObj._Configurations.PassCode;
            // The passcode button is shown only when IsIntelli returns true; otherwise it stays
            // hidden as in the designer.
            if (_settingsObj.IsIntelli())
            {
                btnEnablePassCode.Visible = true;
            }
            else
            {
                btnEnablePassCode.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the rule grid from scratch: rows from the main file first, then rows from the
        /// second file if it exists. A bad Item is logged and skipped, while a failure to load the
        /// main file ends the whole load with FailedLoading and leaves the grid empty.
        /// </summary>
        public LoadAutoExcludeError LoadAutoExclude()
        {
            try
            {
                // The grid is cleared first so a reload after Reset does not duplicate rows.
                gvAutoExclude.Rows.Clear();
                xmlDocAutoExclude.Load(_settingsObj._DalvoniaPaths.AutoExcludeXMLPath);
                var n = xmlDocAutoExclude.SelectNodes("Data/Item");
                // A null node list is treated as a file that needs resetting, not as an empty rule
                // list.
                if (n == null)
                    return LoadAutoExcludeError.RequireReset;
                foreach (XmlNode nitem in n)
                {
                    // Add data to grid.
                    try
                    {
                        if (nitem.Attributes != null)
                        {
                            // An Item with no path attribute throws here; the inner catch logs it
                            // and the loop goes on with the next Item.
                            var path = nitem.Attributes["path"].InnerText;
                            string desc = string.Empty;
                            if (nitem.Attributes["Desc"] != null)
                                desc = nitem.Attributes["Desc"].InnerText;

                            // When a mask attribute exists its text is appended to the path, so
                            // path C:\Temp\ with mask *.tmp shows as C:\Temp\*.tmp;
                            // btnPreferencesRemove_Click cuts such a rule back at its last
                            // backslash to find the node again.
                            if (nitem.Attributes["mask"] != null && nitem.Attributes["mask"].ToString() != "")
                                path += nitem.Attributes["mask"].InnerText;

                            string[] row = new[] { path, desc };
                            gvAutoExclude.Rows.Add(row);
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException(ex.Message, ex);
                    }
                }
                // The second file is optional; when it is missing its document stays empty and
                // Remove can find nothing in it.
                if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx))
                {
                    xmlDocAutoExcludeEx.Load(_settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx);
                    var nex = xmlDocAutoExcludeEx.SelectNodes("Data/Item");
                    if (nex != null)
                    {
                        foreach (XmlNode nitem in nex)
                        {
                            // Add data to grid.
                            try
                            {
                                if (nitem.Attributes != null)
                                {
                                    var path = nitem.Attributes["path"].InnerText;
                                    string desc = string.Empty;
                                    if (nitem.Attributes["Desc"] != null)
                                        desc = nitem.Attributes["Desc"].InnerText;

                                    if (nitem.Attributes["mask"] != null && nitem.Attributes["mask"].ToString() != "")
                                        path += nitem.Attributes["mask"].InnerText;

                                    string[] row = new[] { path, desc };
                                    gvAutoExclude.Rows.Add(row);
                                }
                            }
                            catch (Exception ex)
                            {
                                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                            }
                        }
                    }
                }
                // Remove is disabled with the disabled color when there are no rows, so it cannot
                // be pressed on an empty grid.
                if (gvAutoExclude.Rows.Count == 0)
                {
                    btnPreferencesRemove.Enabled = false;
                    btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesDefaultButtonDisabledBackColor);
                }
                else
                {
                    btnPreferencesRemove.Enabled = true;
                    btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
                }
                return LoadAutoExcludeError.Success;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                return LoadAutoExcludeError.FailedLoading;
            }
        }
        private void btnPreferencesSave_Click(object sender, EventArgs e)
        {            
            _settingsObj._Configurations.EnableLog = ckbPreferencesEnableLog.Checked;
            _settingsObj._Configurations.EnableAutoExclude = ckbPreferencesEnableAuto.Checked;
            _settingsObj._Configurations.AllowHiddenFiles = ckbPreferencesAllowHidden.Checked;
            _settingsObj._Configurations.EnablePassCode = _EnablePassCode;
            _settingsObj._Configurations.PassCode = _PassCode;
            _settingsObj.SaveConfig();
            if(_settingsObj._Configurations.EnablePassCode && !string.IsNullOrEmpty( _settingsObj._Configurations.PassCode))
            {
                Policy.CreatePassCodeEntry(_settingsObj._Configurations.PassCode, true);
                
            }
            else
            {
                Policy.RemovePassCodeEntry();
            }
            Close();
        }
        /// <summary>
        /// Asks for confirmation, then deletes each selected rule from whichever XML document holds
        /// it, saves the changed files and restarts the backup manager so the new rules take
        /// effect. Any exception outside the per-row path parsing is logged and ends the removal
        /// early.
        /// </summary>
        private void btnPreferencesRemove_Click(object sender, EventArgs e)
        {
            if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_SURE_REMOVE"),
                   GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo,
                   MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }
            try
            {
                // Set before any row is checked, so even a removal that matches nothing makes Save
                // consider a restart.
                _isRestartRequired = true;
                var bExcludeExsits = false;
                foreach (DataGridViewRow drow in gvAutoExclude.SelectedRows)
                {
                    var path = string.Empty;
                    try
                    {
                        // A rule containing an asterisk was built as path plus mask in
                        // LoadAutoExclude, so only the part through the last backslash is matched,
                        // e.g. C:\Temp\*.tmp becomes C:\Temp\. Without a backslash LastIndexOf
                        // gives -1, the result is empty and the row is skipped.
                        if (drow.Cells[0].Value.ToString().Contains("*"))
                        {
                            var index = drow.Cells[0].Value.ToString().LastIndexOf(@"\");
                            path = drow.Cells[0].Value.ToString().Substring(0, index + 1);
                        }
                        else
                        {
                            path = drow.Cells[0].Value.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException(ex.Message, ex);
                    }
                    // An empty path, from a null cell whose exception was logged or from a mask
                    // with no backslash, leaves the row and both files untouched.
                    if (!string.IsNullOrEmpty(path))
                    {
                        // The converted text is placed directly as the right side of the @path
                        // comparison in each XPath query below.
                        path = Settings.XPathLiteral(path);
                        // The main file is searched first; the second file is only searched when
                        // the main one has no Item with this path.
                        if (xmlDocAutoExclude.SelectSingleNode("Data/Item[@path=" + path + "]") != null)
                        {
                            var dataNode = xmlDocAutoExclude.SelectSingleNode("Data");
                            if (dataNode != null)
                            {
                                var n = xmlDocAutoExclude.SelectSingleNode("Data/Item[@path=" + path + "]");
                                if (n != null)
                                    dataNode.RemoveChild(n);
                            }
                            // The grid row is removed only when a node was found, so a rule
                            // present in neither file stays visible.
                            gvAutoExclude.Rows.RemoveAt(drow.Index);
                        }
                        else if (xmlDocAutoExcludeEx.SelectSingleNode("Data/Item[@path=" + path + "]") != null)
                        {
                            var dataNode = xmlDocAutoExcludeEx.SelectSingleNode("Data");
                            if (dataNode != null)
                            {
                                var n = xmlDocAutoExcludeEx.SelectSingleNode("Data/Item[@path=" + path + "]");
                                if (n != null)
                                    dataNode.RemoveChild(n);
                            }
                            gvAutoExclude.Rows.RemoveAt(drow.Index);
                            // Records that the second document changed, so it is saved after the
                            // loop.
                            bExcludeExsits = true;
                        }
                    }                   
                }
                // The main file is written back even when nothing was removed from it.
                Settings.SaveXml(xmlDocAutoExclude, _settingsObj._DalvoniaPaths.AutoExcludeXMLPath);
                if(bExcludeExsits)
                {
                    Settings.SaveXml(xmlDocAutoExcludeEx, _settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx);
                }
                // Each branch aborts and restarts the backup so the edited rules apply: a running
                // backup is started again at once, a paused one is started as a quick scan and
                // paused again so it stays paused, and any other state just gets a fresh start.
                if (DalvoniaGUI.oBackupManager != null)
                {
                    try
                    {
                        CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Try to Reset  IconOverlyEngine...");

                        if (CoreStaticMembers.oIconOverlayhandler != null)
                        {
                            CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine();
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Sucess  Reset  IconOverlyEngine...");
                        }
                        else
                        {
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click -------  CoreStaticMembers.oIconOverlayhandler is NULL");
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + ex.Message);
                    }
                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.enumBackupRunning)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup();
                        DalvoniaGUI.oBackupManager.vStartBackupNow();
                    }
                    else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.enumBackupPaused)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Quick, false);
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                    }
                    else
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup();
                    }
                }
                // Same enabled and color rule as at the end of LoadAutoExclude, applied to the
                // rows left after removal.
                if (gvAutoExclude.Rows.Count == 0)
                {
                    btnPreferencesRemove.Enabled = false;
                    btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesDefaultButtonDisabledBackColor);
                }
                else
                {
                    btnPreferencesRemove.Enabled = true;
                    btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The add dialog gets this form as its argument and runs modally; this method reloads
        /// nothing itself.
        /// </summary>
        private void btnPreferencesAdd_Click(object sender, EventArgs e)
        {
            AddAutoExclude addPath = new AddAutoExclude(this)
            {
                ShowInTaskbar = false
            };
            addPath.ShowDialog();
        }

        /// <summary>
        /// Writes the edited options to the configuration, updates the passcode entry and the
        /// matching machine flag, then restarts the backup manager when a restart is needed. The
        /// form closes in every case, also after a logged exception.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            try
            {
                _settingsObj._Configurations.EnableLog = ckbPreferencesEnableLog.Checked;

                // Passcode state comes from the pending fields, not from controls, so changes made
                // with the PIN dialog are saved only here.
                _settingsObj._Configurations.EnablePassCode = this._EnablePassCode;
                _settingsObj._Configurations.PassCode = this._PassCode;
                // Auto-exclude and hidden-file changes mark a restart only when the value really
                // differs from the stored one; the log setting never does.
                if (_settingsObj._Configurations.EnableAutoExclude != ckbPreferencesEnableAuto.Checked)
                {
                    _settingsObj._Configurations.EnableAutoExclude = ckbPreferencesEnableAuto.Checked;
                    _isRestartRequired = true;
                }
                if (_settingsObj._Configurations.AllowHiddenFiles != ckbPreferencesAllowHidden.Checked)
                {
                    _settingsObj._Configurations.AllowHiddenFiles = ckbPreferencesAllowHidden.Checked;
                    _isRestartRequired = true;
                }

                // The configuration is saved before the passcode entry and the flag request, so
                // those steps run on the saved values.
                _settingsObj.SaveConfig();
                var updateMachineFlags = new UpdateMachineFlags();
                // The flag sets only bit 23, value 8388608; IsSet below follows whether a passcode
                // is now active.
                updateMachineFlags.FlagNumber = 1L << 23;
                // A passcode counts as active only when enabled and not empty; otherwise any
                // existing entry is removed and the flag is cleared.
                if (_settingsObj._Configurations.EnablePassCode && !string.IsNullOrEmpty(_settingsObj._Configurations.PassCode))
                {
                    Policy.CreatePassCodeEntry(_settingsObj._Configurations.PassCode, true);
                    updateMachineFlags.IsSet = true;
                }
                else
                {
                    Policy.RemovePassCodeEntry();
                    updateMachineFlags.IsSet = false;
                }
                // The flag update is sent together with machine information that is loaded from
                // disk first.
                var mi = new MachineInfo();
                mi.bloadMachineInfoFromDisk();
                updateMachineFlags.vSendOnlineHandlerRequest(mi);


                if (_isRestartRequired)
                {
                    _settingsObj.LoadState();
                    // After reloading the activation state, the restart is kept only when the
                    // state is Trial; in any other state nothing is restarted.
                    _isRestartRequired = _settingsObj._State == Settings.ActivationState.Trial;
                }
                if (_isRestartRequired)
                {
                    try
                    {
                        CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Try to Reset  IconOverlyEngine...");

                        if (CoreStaticMembers.oIconOverlayhandler != null)
                        {
                            CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine();
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Sucess  Reset  IconOverlyEngine...");
                        }
                        else
                        {
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click -------  CoreStaticMembers.oIconOverlayhandler is NULL");
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + ex.Message);
                    }

                    // Like the Remove restart, but the SQL backup is also aborted and started in
                    // each branch, and a paused backup is paused again after both have started.
                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.enumBackupRunning)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup();
                        DalvoniaGUI.oBackupManager.vStartSQLBackup();
                    }
                    else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.enumBackupPaused)
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Quick, false);
                        DalvoniaGUI.oBackupManager.vStartSQLBackup();
                        DalvoniaGUI.oBackupManager.vPauseBackup();
                    }
                    else
                    {
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup();
                        DalvoniaGUI.oBackupManager.vStartSQLBackup();
                    }
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
            // Close runs after the try block, so the dialog closes even when saving failed
            // partway.
            Close();
        }

        /// <summary>
        /// Closes without writing anything, though files already changed by Remove or Reset stay
        /// changed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the General panel; the visible tab's button takes the normal navigation color and
        /// the hidden tab's button the darker mouse-down color.
        /// </summary>
        private void btnGeneral_Click(object sender, EventArgs e)
        {
            pnlGeneral.Visible = true;
            pnlAutoExclude.Visible = false;
            btnGeneral.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);
            btnAutoExclude.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonMouseDownBackColor);
        }

        private void btnAutoExclude_Click(object sender, EventArgs e)
        {
            pnlGeneral.Visible = false;
            pnlAutoExclude.Visible = true;
            btnGeneral.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonMouseDownBackColor);
            btnAutoExclude.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesNavigateButtonBackColor);
        }

        /// <summary>
        /// Opens the logs folder in Explorer by passing its path as the argument.
        /// </summary>
        private void btnOpenLogFolder_Click(object sender, EventArgs e)
        {
            Process.Start("explorer.exe", _settingsObj._DalvoniaPaths.LogsFolder);
        }

        /// <summary>
        /// Escape closes the dialog without saving, and the key is still passed on to the base
        /// handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Restores the default rule file and the global default options, applying and saving them
        /// at once, so a later Cancel does not undo the reset. A null event argument, as passed by
        /// the constructor, skips the confirmation box.
        /// </summary>
        private void lnkReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (
                e != null && GHelper.GMessageBox(GHelper.GetResourceString("SURE_TO_RESET"),
                    GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }
            try
            {
                // The template from the root directory overwrites the user's rule file, and
                // GenerateAutoExcludeXML then writes from the same template to that path.
                ZlpIOHelper.CopyFile(_settingsObj._DalvoniaPaths.RootDirectory + "AutoExclude.xml", _settingsObj._DalvoniaPaths.AutoExcludeXMLPath, true);
                var p = new Policy();
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(_settingsObj._DalvoniaPaths.RootDirectory + "AutoExclude.xml");
                Policy.GenerateAutoExcludeXML(xmldoc, _settingsObj._DalvoniaPaths.AutoExcludeXMLPath);
                // The grid is reloaded from the freshly written file before the options are reset.
                this.LoadAutoExclude();
                // Global values are read as text; only "0" unchecks a box and any other value
                // checks it.
                this.ckbPreferencesAllowHidden.Checked = _settingsObj.GetValue("AppConfig:AllowHiddenFiles", Settings.SettingsType.Global).ToString() != "0";
                this.ckbPreferencesEnableLog.Checked = _settingsObj.GetValue("AppConfig:EnableLog", Settings.SettingsType.Global).ToString() != "0";
                this.ckbPreferencesEnableAuto.Checked = _settingsObj.GetValue("AppConfig:EnableAutoExclude", Settings.SettingsType.Global).ToString() != "0";

                // Checkbox values are copied into the configuration here because the reset saves
                // immediately rather than waiting for Save.
                _settingsObj._Configurations.EnableLog = ckbPreferencesEnableLog.Checked;
                _settingsObj._Configurations.EnableAutoExclude = ckbPreferencesEnableAuto.Checked;
                _settingsObj._Configurations.AllowHiddenFiles = ckbPreferencesAllowHidden.Checked;

                // The registry is updated with the current marker and context-menu settings, which
                // this reset does not change.
                Policy.ApplyOnRegistry(_settingsObj._Configurations.AllowBackupMarkers,
                    _settingsObj._Configurations.EnableContextMenu);

                _settingsObj.SaveConfig();
                // Marks a restart so that Save afterwards can restart the backup with the default
                // rules.
                _isRestartRequired = true;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Any cell click enables Remove again, since clicking a cell selects its full row.
        /// </summary>
        private void gvAutoExclude_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            btnPreferencesRemove.Enabled = true;
            btnPreferencesRemove.BackColor = ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor);
        }

        private void imgRAWToolTip_Click(object sender, EventArgs e)
        {
        }
        
        private void OnImgVSSTipClick(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Opens on the auto-exclude tab and applies the checkbox's enabled state to the grid and
        /// buttons. Calling the handler here is needed because setting Checked to false in the
        /// constructor raises no change event.
        /// </summary>
        private void Preferences_Load(object sender, EventArgs e)
        {
            this.btnAutoExclude_Click(this, null);
            ckbPreferencesEnableAuto_CheckedChanged(ckbPreferencesEnableAuto, null);
            // The reset link is aligned 15 pixels from the form's right edge once the form has its
            // final width.
            lnkReset.Left = this.Width - lnkReset.Width - 15;
        }

        /// <summary>
        /// Lets the user pick a cache drive, then rereads the configuration and refreshes the label
        /// and button position whatever the dialog returned.
        /// </summary>
        private void btnChangeCache_Click(object sender, EventArgs e)
        {
            SelectCacheDrive cd = new SelectCacheDrive()
            {
                StartPosition = FormStartPosition.CenterParent,
                ShowInTaskbar = false
            };
            cd.ShowDialog();
            var drive = ZlpPathHelper.GetPathRoot(string.IsNullOrEmpty(_settingsObj._Configurations.CacheFolder) ? _settingsObj._DalvoniaPaths.BackupCacheDirectory : _settingsObj._Configurations.CacheFolder);
            var drivePath = drive + Path.DirectorySeparatorChar;
            lblCacheInfo.Text = string.Format(GHelper.GetResourceString("IDS_CACHE_INFO"), drivePath);
            btnChangeCache.Left = lblCacheInfo.Right + 3;
            if (btnChangeCache.Right > pnlGeneral.Right)
            {
                btnChangeCache.Left = lblCacheInfo.Left;
                btnChangeCache.Top = lblCacheInfo.Bottom + 2;
            }
            else
            {
                btnChangeCache.Left = lblCacheInfo.Right + 3;
            }
        }

        /// <summary>
        /// The grid and both buttons follow the checkbox; when enabled the first row is selected,
        /// when disabled the selection is cleared. Errors from either step are ignored.
        /// </summary>
        private void ckbPreferencesEnableAuto_CheckedChanged(object sender, EventArgs e)
        {
            // This sets Remove's state by the checkbox alone, overriding the row-count rule from
            // LoadAutoExclude.
            gvAutoExclude.Enabled = ckbPreferencesEnableAuto.Checked;
            btnPreferencesAdd.Enabled = ckbPreferencesEnableAuto.Checked;
            btnPreferencesRemove.Enabled = ckbPreferencesEnableAuto.Checked;
            btnPreferencesAdd.BackColor = btnPreferencesAdd.Enabled ? ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor) : ThemeLoader.GetColor(ColorIds.PreferencesDefaultButtonDisabledBackColor);
            btnPreferencesRemove.BackColor = btnPreferencesRemove.Enabled ? ThemeLoader.GetColor(ColorIds.GeneralButtonBackColor) : ThemeLoader.GetColor(ColorIds.PreferencesDefaultButtonDisabledBackColor);
            if (gvAutoExclude.Enabled)
            {
                try
                {
                    if (gvAutoExclude.Rows.Count > 0)
                    {
                        gvAutoExclude.Rows[0].Selected = true;
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    gvAutoExclude.ClearSelection();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Paints the tooltip with theme colors: background, a one-pixel border drawn 1 pixel
        /// inside the bounds so its right and bottom edges stay visible, and word-wrapped text
        /// inset 3 pixels left and right and 2 pixels top and bottom.
        /// </summary>
        private void ToolTip_Draw(Object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.TooltipBackColor)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.TooltipBorder)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), ThemeLoader.GetColor(ColorIds.TooltipForeColor), ThemeLoader.GetColor(ColorIds.TooltipBackColor), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Shows the PIN dialog with the current passcode and flips the pending passcode state only
        /// when it returns OK with a non-empty passcode; disabling also clears the stored code.
        /// Nothing is saved until Save is clicked.
        /// </summary>
        private void btnEnablePassCode_Click(object sender, EventArgs e)
        {
            var obj = new PIN(true, _PassCode);
            if (obj.ShowDialog() == DialogResult.OK)
            {
                if(!string.IsNullOrEmpty(obj.PassCode))
                {
                    if(_EnablePassCode)
                    {
                        btnEnablePassCode.Text = GHelper.GetResourceString("ENABLE_PASSCODE");
                        _EnablePassCode = false;
                        _PassCode = string.Empty;
                    }
                    else
                    {
                        btnEnablePassCode.Text = GHelper.GetResourceString("DISABLE_PASSCODE");
                        _EnablePassCode = true;
                        _PassCode = obj.PassCode;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the static ThemeChanged handler before disposing, so the closed form is no
        /// longer referenced by the theme loader.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ThemeLoader.ThemeChanged -= OnThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires the controls with designer defaults; the constructor then replaces
        /// their fonts, sizes, positions, texts and colors, and the auto-exclude panel starts
        /// hidden until Preferences_Load shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.pnlFooter = new Panel();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.pnlHeader = new Panel();
            this.lnkReset = new LinkLabel();
            this.pnlAccent = new Panel();
            this.btnGeneral = new Button();
            this.btnAutoExclude = new Button();
            this.ckbPreferencesEnableLog = new CheckBox();
            this.gvAutoExclude = new DataGridView();
            this.Rule = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.ckbPreferencesEnableAuto = new CheckBox();
            this.pnlGeneral = new Panel();
            this.btnEnablePassCode = new Button();
            this.btnChangeCache = new Button();
            this.lblCacheInfo = new Label();
            this.btnOpenLogFolder = new Button();
            this.pnlAutoExclude = new Panel();
            this.ckbPreferencesAllowHidden = new CheckBox();
            this.btnPreferencesRemove = new Button();
            this.btnPreferencesAdd = new Button();
            this.toolTip = new ToolTip(this.components);
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvAutoExclude)).BeginInit();
            this.pnlGeneral.SuspendLayout();
            this.pnlAutoExclude.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.FromArgb(38, 38, 38);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 641);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(1147, 40);
            this.pnlFooter.TabIndex = 32;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.BackgroundImageLayout = ImageLayout.Center;
            this.btnSave.Cursor = Cursors.Hand;
            this.btnSave.Dock = DockStyle.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.ForeColor = Color.White;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(1082, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(65, 40);
            this.btnSave.TabIndex = 81;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.Save_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.Dock = DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 40);
            this.btnCancel.TabIndex = 80;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lnkReset);
            this.pnlHeader.Controls.Add(this.pnlAccent);
            this.pnlHeader.Controls.Add(this.btnGeneral);
            this.pnlHeader.Controls.Add(this.btnAutoExclude);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(1147, 54);
            this.pnlHeader.TabIndex = 33;
            // 
            // lnkReset
            // 
            this.lnkReset.ActiveLinkColor = Color.Gainsboro;
            this.lnkReset.AutoSize = true;
            this.lnkReset.BackColor = Color.Transparent;
            this.lnkReset.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lnkReset.ForeColor = Color.White;
            this.lnkReset.LinkBehavior = LinkBehavior.HoverUnderline;
            this.lnkReset.LinkColor = Color.White;
            this.lnkReset.Location = new Point(529, 18);
            this.lnkReset.Name = "lnkReset";
            this.lnkReset.Size = new Size(49, 18);
            this.lnkReset.TabIndex = 61;
            this.lnkReset.TabStop = true;
            this.lnkReset.Text = "Reset";
            this.lnkReset.TextAlign = ContentAlignment.MiddleRight;
            this.lnkReset.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkReset_LinkClicked);
            // 
            // pnlAccent
            // 
            this.pnlAccent.BackColor = Color.FromArgb(255, 180, 0);
            this.pnlAccent.Dock = DockStyle.Bottom;
            this.pnlAccent.Location = new Point(0, 45);
            this.pnlAccent.Name = "pnlAccent";
            this.pnlAccent.Size = new Size(1147, 9);
            this.pnlAccent.TabIndex = 59;
            // 
            // btnGeneral
            // 
            this.btnGeneral.BackColor = Color.FromArgb(255, 180, 0);
            this.btnGeneral.Cursor = Cursors.Hand;
            this.btnGeneral.FlatAppearance.BorderSize = 0;
            this.btnGeneral.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 180, 0);
            this.btnGeneral.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 180, 0);
            this.btnGeneral.FlatStyle = FlatStyle.Flat;
            this.btnGeneral.Font = new Font("Arial", 12F);
            this.btnGeneral.ForeColor = Color.White;
            this.btnGeneral.Location = new Point(235, 10);
            this.btnGeneral.Name = "btnGeneral";
            this.btnGeneral.Size = new Size(204, 35);
            this.btnGeneral.TabIndex = 60;
            this.btnGeneral.Text = "Smart Selection";
            this.btnGeneral.UseVisualStyleBackColor = false;
            this.btnGeneral.Click += new EventHandler(this.btnGeneral_Click);
            // 
            // btnAutoExclude
            // 
            this.btnAutoExclude.BackColor = Color.FromArgb(222, 146, 27);
            this.btnAutoExclude.Cursor = Cursors.Hand;
            this.btnAutoExclude.FlatAppearance.BorderSize = 0;
            this.btnAutoExclude.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 180, 0);
            this.btnAutoExclude.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 180, 0);
            this.btnAutoExclude.FlatStyle = FlatStyle.Flat;
            this.btnAutoExclude.Font = new Font("Arial", 12F);
            this.btnAutoExclude.ForeColor = Color.White;
            this.btnAutoExclude.Location = new Point(18, 10);
            this.btnAutoExclude.Name = "btnAutoExclude";
            this.btnAutoExclude.Size = new Size(204, 35);
            this.btnAutoExclude.TabIndex = 61;
            this.btnAutoExclude.Text = "My Computer";
            this.btnAutoExclude.UseVisualStyleBackColor = false;
            this.btnAutoExclude.Click += new EventHandler(this.btnAutoExclude_Click);
            // 
            // ckbPreferencesEnableLog
            // 
            this.ckbPreferencesEnableLog.AutoSize = true;
            this.ckbPreferencesEnableLog.Cursor = Cursors.Hand;
            this.ckbPreferencesEnableLog.Font = new Font("Arial", 10F);
            this.ckbPreferencesEnableLog.ForeColor = Color.FromArgb(51, 51, 51);
            this.ckbPreferencesEnableLog.Location = new Point(16, 17);
            this.ckbPreferencesEnableLog.Name = "ckbPreferencesEnableLog";
            this.ckbPreferencesEnableLog.Size = new Size(99, 20);
            this.ckbPreferencesEnableLog.TabIndex = 38;
            this.ckbPreferencesEnableLog.Text = "Enable Log";
            this.ckbPreferencesEnableLog.UseVisualStyleBackColor = true;
            // 
            // gvAutoExclude
            // 
            this.gvAutoExclude.AllowUserToAddRows = false;
            this.gvAutoExclude.AllowUserToDeleteRows = false;
            this.gvAutoExclude.AllowUserToResizeColumns = false;
            this.gvAutoExclude.AllowUserToResizeRows = false;
            this.gvAutoExclude.BackgroundColor = Color.White;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.gvAutoExclude.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvAutoExclude.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvAutoExclude.Columns.AddRange(new DataGridViewColumn[] {
            this.Rule,
            this.Description});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.gvAutoExclude.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvAutoExclude.EnableHeadersVisualStyles = false;
            this.gvAutoExclude.ImeMode = ImeMode.NoControl;
            this.gvAutoExclude.Location = new Point(16, 80);
            this.gvAutoExclude.Name = "gvAutoExclude";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.gvAutoExclude.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvAutoExclude.RowHeadersVisible = false;
            this.gvAutoExclude.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvAutoExclude.Size = new Size(424, 268);
            this.gvAutoExclude.TabIndex = 39;
            this.gvAutoExclude.CellClick += new DataGridViewCellEventHandler(this.gvAutoExclude_CellClick);
            // 
            // Rule
            // 
            this.Rule.HeaderText = "Rule";
            this.Rule.Name = "Rule";
            this.Rule.ReadOnly = true;
            this.Rule.Width = 280;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // ckbPreferencesEnableAuto
            // 
            this.ckbPreferencesEnableAuto.AutoSize = true;
            this.ckbPreferencesEnableAuto.Cursor = Cursors.Hand;
            this.ckbPreferencesEnableAuto.Font = new Font("Arial", 10F);
            this.ckbPreferencesEnableAuto.ForeColor = Color.FromArgb(51, 51, 51);
            this.ckbPreferencesEnableAuto.Location = new Point(16, 46);
            this.ckbPreferencesEnableAuto.Name = "ckbPreferencesEnableAuto";
            this.ckbPreferencesEnableAuto.Size = new Size(156, 20);
            this.ckbPreferencesEnableAuto.TabIndex = 42;
            this.ckbPreferencesEnableAuto.Text = "Enable Auto Exclude";
            this.ckbPreferencesEnableAuto.UseVisualStyleBackColor = true;
            this.ckbPreferencesEnableAuto.CheckedChanged += new EventHandler(this.ckbPreferencesEnableAuto_CheckedChanged);
            // 
            // pnlGeneral
            // 
            this.pnlGeneral.Controls.Add(this.btnEnablePassCode);
            this.pnlGeneral.Controls.Add(this.btnChangeCache);
            this.pnlGeneral.Controls.Add(this.lblCacheInfo);
            this.pnlGeneral.Controls.Add(this.btnOpenLogFolder);
            this.pnlGeneral.Controls.Add(this.ckbPreferencesEnableLog);
            this.pnlGeneral.Location = new Point(8, 64);
            this.pnlGeneral.Name = "pnlGeneral";
            this.pnlGeneral.Size = new Size(547, 400);
            this.pnlGeneral.TabIndex = 44;
            // 
            // btnEnablePassCode
            // 
            this.btnEnablePassCode.BackColor = Color.FromArgb(0, 114, 198);
            this.btnEnablePassCode.Cursor = Cursors.Hand;
            this.btnEnablePassCode.FlatAppearance.BorderSize = 0;
            this.btnEnablePassCode.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnEnablePassCode.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnEnablePassCode.FlatStyle = FlatStyle.Flat;
            this.btnEnablePassCode.Font = new Font("Arial", 10F);
            this.btnEnablePassCode.ForeColor = Color.White;
            this.btnEnablePassCode.Location = new Point(19, 100);
            this.btnEnablePassCode.Name = "btnEnablePassCode";
            this.btnEnablePassCode.Size = new Size(176, 28);
            this.btnEnablePassCode.TabIndex = 68;
            this.btnEnablePassCode.Text = "Enable Software Lock";
            this.btnEnablePassCode.UseVisualStyleBackColor = false;
            this.btnEnablePassCode.Visible = false;
            this.btnEnablePassCode.Click += new EventHandler(this.btnEnablePassCode_Click);
            // 
            // btnChangeCache
            // 
            this.btnChangeCache.BackColor = Color.FromArgb(0, 114, 198);
            this.btnChangeCache.Cursor = Cursors.Hand;
            this.btnChangeCache.FlatAppearance.BorderSize = 0;
            this.btnChangeCache.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnChangeCache.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnChangeCache.FlatStyle = FlatStyle.Flat;
            this.btnChangeCache.Font = new Font("Arial", 10F);
            this.btnChangeCache.ForeColor = Color.White;
            this.btnChangeCache.Location = new Point(312, 58);
            this.btnChangeCache.Name = "btnChangeCache";
            this.btnChangeCache.Size = new Size(176, 28);
            this.btnChangeCache.TabIndex = 67;
            this.btnChangeCache.Text = "Change Cache Drive";
            this.btnChangeCache.UseVisualStyleBackColor = false;
            this.btnChangeCache.Click += new EventHandler(this.btnChangeCache_Click);
            // 
            // lblCacheInfo
            // 
            this.lblCacheInfo.AutoSize = true;
            this.lblCacheInfo.Font = new Font("Arial", 10F);
            this.lblCacheInfo.Location = new Point(16, 64);
            this.lblCacheInfo.Name = "lblCacheInfo";
            this.lblCacheInfo.Size = new Size(283, 16);
            this.lblCacheInfo.TabIndex = 66;
            this.lblCacheInfo.Text = "Dalvonia is currently caching files on drive \"C:\\\"";
            // 
            // btnOpenLogFolder
            // 
            this.btnOpenLogFolder.BackColor = Color.FromArgb(0, 114, 198);
            this.btnOpenLogFolder.Cursor = Cursors.Hand;
            this.btnOpenLogFolder.FlatAppearance.BorderSize = 0;
            this.btnOpenLogFolder.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnOpenLogFolder.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnOpenLogFolder.FlatStyle = FlatStyle.Flat;
            this.btnOpenLogFolder.Font = new Font("Arial", 10F);
            this.btnOpenLogFolder.ForeColor = Color.White;
            this.btnOpenLogFolder.Location = new Point(141, 13);
            this.btnOpenLogFolder.Name = "btnOpenLogFolder";
            this.btnOpenLogFolder.Size = new Size(135, 28);
            this.btnOpenLogFolder.TabIndex = 65;
            this.btnOpenLogFolder.Text = "Open Log";
            this.btnOpenLogFolder.UseVisualStyleBackColor = false;
            this.btnOpenLogFolder.Click += new EventHandler(this.btnOpenLogFolder_Click);
            // 
            // pnlAutoExclude
            // 
            this.pnlAutoExclude.Controls.Add(this.ckbPreferencesAllowHidden);
            this.pnlAutoExclude.Controls.Add(this.btnPreferencesRemove);
            this.pnlAutoExclude.Controls.Add(this.gvAutoExclude);
            this.pnlAutoExclude.Controls.Add(this.ckbPreferencesEnableAuto);
            this.pnlAutoExclude.Controls.Add(this.btnPreferencesAdd);
            this.pnlAutoExclude.Location = new Point(576, 64);
            this.pnlAutoExclude.Name = "pnlAutoExclude";
            this.pnlAutoExclude.Size = new Size(547, 400);
            this.pnlAutoExclude.TabIndex = 45;
            this.pnlAutoExclude.Visible = false;
            // 
            // ckbPreferencesAllowHidden
            // 
            this.ckbPreferencesAllowHidden.AutoSize = true;
            this.ckbPreferencesAllowHidden.Cursor = Cursors.Hand;
            this.ckbPreferencesAllowHidden.Font = new Font("Arial", 10F);
            this.ckbPreferencesAllowHidden.ForeColor = Color.FromArgb(51, 51, 51);
            this.ckbPreferencesAllowHidden.Location = new Point(16, 17);
            this.ckbPreferencesAllowHidden.Name = "ckbPreferencesAllowHidden";
            this.ckbPreferencesAllowHidden.Size = new Size(107, 20);
            this.ckbPreferencesAllowHidden.TabIndex = 65;
            this.ckbPreferencesAllowHidden.Text = "Allow Hidden";
            this.ckbPreferencesAllowHidden.UseVisualStyleBackColor = true;
            // 
            // btnPreferencesRemove
            // 
            this.btnPreferencesRemove.BackColor = Color.FromArgb(0, 114, 198);
            this.btnPreferencesRemove.Cursor = Cursors.Hand;
            this.btnPreferencesRemove.FlatAppearance.BorderSize = 0;
            this.btnPreferencesRemove.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnPreferencesRemove.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnPreferencesRemove.FlatStyle = FlatStyle.Flat;
            this.btnPreferencesRemove.Font = new Font("Arial", 10F);
            this.btnPreferencesRemove.ForeColor = Color.White;
            this.btnPreferencesRemove.Location = new Point(443, 116);
            this.btnPreferencesRemove.Name = "btnPreferencesRemove";
            this.btnPreferencesRemove.Size = new Size(101, 28);
            this.btnPreferencesRemove.TabIndex = 64;
            this.btnPreferencesRemove.Text = "Remove";
            this.btnPreferencesRemove.UseVisualStyleBackColor = false;
            this.btnPreferencesRemove.Click += new EventHandler(this.btnPreferencesRemove_Click);
            // 
            // btnPreferencesAdd
            // 
            this.btnPreferencesAdd.BackColor = Color.FromArgb(0, 114, 198);
            this.btnPreferencesAdd.Cursor = Cursors.Hand;
            this.btnPreferencesAdd.FlatAppearance.BorderSize = 0;
            this.btnPreferencesAdd.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
            this.btnPreferencesAdd.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
            this.btnPreferencesAdd.FlatStyle = FlatStyle.Flat;
            this.btnPreferencesAdd.Font = new Font("Arial", 10F);
            this.btnPreferencesAdd.ForeColor = Color.White;
            this.btnPreferencesAdd.Location = new Point(443, 80);
            this.btnPreferencesAdd.Name = "btnPreferencesAdd";
            this.btnPreferencesAdd.Size = new Size(101, 28);
            this.btnPreferencesAdd.TabIndex = 63;
            this.btnPreferencesAdd.Text = "Add";
            this.btnPreferencesAdd.UseVisualStyleBackColor = false;
            this.btnPreferencesAdd.Click += new EventHandler(this.btnPreferencesAdd_Click);
            // 
            // Preferences
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1147, 681);
            this.Controls.Add(this.pnlGeneral);
            this.Controls.Add(this.pnlAutoExclude);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preferences";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.Preferences_Load);
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvAutoExclude)).EndInit();
            this.pnlGeneral.ResumeLayout(false);
            this.pnlGeneral.PerformLayout();
            this.pnlAutoExclude.ResumeLayout(false);
            this.pnlAutoExclude.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
