/*
 * A dialog that adds or edits one backup filter and stores it as a Filter element in the XML
 * filters file. The constructor sets fonts, localized text and theme colors; Load then fills the
 * controls from the selected grid row when editing, or defaults to the include radio. Save_Click
 * validates the input and checks the chosen path against the existing filter paths, which can turn
 * an add into a replace by setting _isFilterEdit. It then calls SaveFilter to write the XML,
 * refreshes the owner list, resets the icon overlay and restarts the backup scan. Theme changes
 * arrive through ThemeLoader.ThemeChanged, which Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using DalvoniaSharedLib;
using Dalvonia.Theme;


namespace Dalvonia.Forms
{
    public partial class AddEditFilters : Form
    {
        #region DECLARATIONS

        /// <summary>
        /// Shared settings object; supplies FiltersPath for the XML file and the account flags
        /// checked in AddEditFilters_Shown.
        /// </summary>
        Settings _settingsObj = Settings.GetInstance();
        /// <summary>
        /// Chooses between SaveFilter(path), which replaces a node, and SaveFilter(), which appends
        /// one. It starts as the constructor argument, and Save_Click sets it to true when the user
        /// agrees to overwrite a filter that has the same path.
        /// </summary>
        private bool _isFilterEdit = false;
        /// <summary>
        /// Paths of the filters already listed. Filters by all selections appear here under the
        /// localized FILTER_ALL text, not the $ALL$ marker. When this is null, Save_Click skips the
        /// duplicate check.
        /// </summary>
        private List<String> _ListOfFiles = new List<string>();
        /// <summary>
        /// Grid rows of the filter being edited; only row 0 is read. Cell 0 is the shown path, 1
        /// the mask, 2 the mask type, 3 the size in bytes, 4 the ID, 5 the date as a file time and
        /// 6 the regex flag. When null, SaveFilter gives the node a fresh GUID as its ID.
        /// </summary>
        DataGridViewSelectedRowCollection _SelectedItem;
        #endregion

        #region Methods
        /// <summary>
        /// ListOfFiles feeds the duplicate check. isFilterEdit makes Load call EditFilter, which
        /// reads SelectedItem, so an edit call needs a non-null SelectedItem.
        /// </summary>
        public AddEditFilters(List<String> ListOfFiles = null, bool isFilterEdit = false, DataGridViewSelectedRowCollection SelectedItem = null)
        {
            InitializeComponent();

            // Browse stays disabled until rdbPath is checked; rdbPath_CheckedChanged turns it back
            // on and off.
            btnBrowse.Enabled = false;
            btnBrowse.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BUTTON_FACE_DISABLED);
            // Each control's designer font is replaced with the configured font family at the same
            // sizes, so the AutoSize controls can change width. Positions that depend on those
            // widths are computed after this point.
            string font = GHelper.GetFont();
            ShowInTaskbar = false;
            lblExampleExclude.Font = new Font(font, 8f, FontStyle.Regular, GraphicsUnit.Point);
            lblExampleInclude.Font = new Font(font, 8f, FontStyle.Regular, GraphicsUnit.Point);
            ckbRegExpExclude.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            ckbRegExpInclude.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            rdbInclude.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            rdbExclude.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            rdbAllSelections.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            rdbPath.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            btnBrowse.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            btnSave.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            lblFiltersAddEdit.Font = new Font(font, 16f, FontStyle.Regular, GraphicsUnit.Point);
            ckbFilesOlder.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            ckbFilesLarger.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);
            ckbMaskFilter.Font = new Font(font, 10f, FontStyle.Regular, GraphicsUnit.Point);

            // Keeps the caller's list reference; nothing here changes the list.
            _ListOfFiles = ListOfFiles;

            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            rdbAllSelections.Text = GHelper.GetResourceString("FILTER_ALL", true) + " " + GHelper.GetResourceString("FILTER_ALL_DESC", true);
            rdbPath.Text = GHelper.GetResourceString("FILEFILTERS_PATH", true);
            btnBrowse.Text = GHelper.GetResourceString("RESTORE_BTN_BROWSE", true);

            rdbInclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE", true);
            rdbExclude.Text = GHelper.GetResourceString("FILTERS_EXCLUDE", true);
            ckbRegExpInclude.Text = GHelper.GetResourceString("FILTERS_REG_EXP", true);
            ckbRegExpExclude.Text = GHelper.GetResourceString("FILTERS_REG_EXP", true);
            ckbFilesLarger.Text = GHelper.GetResourceString("FILTERS_SIZE", true);
            ckbFilesOlder.Text = GHelper.GetResourceString("FILTERS_DATE", true);
            lblExampleInclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE_DES", true);
            lblExampleExclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE_DES", true);
            ckbMaskFilter.Text = GHelper.GetResourceString("IDS_FILTER_BY", true);

            toolTip.OwnerDraw = true;
            toolTip.Draw += new DrawToolTipEventHandler(ToolTip_Draw);
            toolTip.SetToolTip(btnSave, GHelper.GetResourceString("SAVE", true));
            toolTip.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));

            this.btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            this.btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);

            _isFilterEdit = isFilterEdit;
            _SelectedItem = SelectedItem;
            // The include and exclude radios sit in a different panel and are still unchecked at
            // this point. The first branch therefore runs and Save starts disabled, until Load
            // checks rdbInclude and its handler enables it again.
            rdbAllSelections.Checked = true;
            if (!rdbExclude.Checked && !rdbInclude.Checked && rdbAllSelections.Checked)
            {
                btnSave.Enabled = false;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this);
            }
            else
            {
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }

            // Fits txtPath between rdbPath and the Browse button. For example, if rdbPath.Right is
            // 60, Left is 62 and Width is 558 - 4 - 101 - 5 - 62 = 386, which puts Browse at 62 +
            // 386 + 5 = 453.
            txtPath.Left = rdbPath.Right + 2;
            txtPath.Width = panel4.Width - 4 - btnBrowse.Width - 5 - txtPath.Left;
            btnBrowse.Left = txtPath.Right + 5;
            this.Text = GHelper.GetResourceString("APP_TITLE", true);
            lblFiltersAddEdit.Text = GHelper.GetResourceString("ADD_FILTER", true);
            // Edit mode only changes the header text here; the fields are filled later by
            // EditFilter from Load.
            if (_isFilterEdit)
            {
                lblFiltersAddEdit.Text = GHelper.GetResourceString("EDIT_FILTER", true);
            }
            else
            {
                ckbMaskFilter.Checked = false;
            }
            // The last argument is 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND), ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_COLOR), Policy.IsLightTheme() ? 0 : 1);
            LoadColors();

            ddlSizeType.DrawItem += new DrawItemEventHandler(ddlSizeType_DrawItem);
            // Dispose in the designer part removes this handler, so the static event stops holding
            // the closed form.
            ThemeLoader.ThemeChanged += OnThemeChanged;
        }
        /// <summary>
        /// Reapplies the border theme and the generic control colors, then LoadColors. LoadColors
        /// runs last, so its form-specific colors override any the generic pass set on the same
        /// controls.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND), ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_COLOR), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }
        /// <summary>
        /// Runs because the constructor set toolTip.OwnerDraw. The border rectangle is one pixel
        /// smaller than the bounds so its right and bottom edges stay visible. The text is inset by
        /// 3 px on each side horizontally and 2 px vertically, and is centered vertically with word
        /// wrap.
        /// </summary>
        void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_BACKGROUND)), e.Bounds);
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_BORDER)), new Rectangle(e.Bounds.X, e.Bounds.Y,
              e.Bounds.Width - 1, e.Bounds.Height - 1));
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font,
                new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
                ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_FORE_COLOR), ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_BACKGROUND),
                TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
        /// <summary>
        /// The combo uses DrawMode.OwnerDrawFixed, so every item is painted here. The selected item
        /// gets the focus-border color and the others the disabled-border color; the text is white
        /// in both cases.
        /// </summary>
        void ddlSizeType_DrawItem(object sender, DrawItemEventArgs e)
        {
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_FOCUS_BORDER)), e.Bounds);
                e.Graphics.DrawString(ddlSizeType.Items[e.Index].ToString(), e.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_DISABLED_BORDER)), e.Bounds);
                e.Graphics.DrawString(ddlSizeType.Items[e.Index].ToString(), e.Font, Brushes.White, e.Bounds);
            }
        }
        /// <summary>
        /// Assigns every themed color on the form. It is called from the constructor and from
        /// OnThemeChanged, so a new control that needs theme colors must be added here.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND);
            this.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_COLOR);

            pnlHeader.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HEADER);
            lblFiltersAddEdit.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HEADER_TITLE);

            btnBrowse.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DEFAULT_BUTTON);
            btnBrowse.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DEFAULT_BUTTON_TEXT);
            btnBrowse.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DEFAULT_BUTTON_MOUSE);
            btnBrowse.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DEFAULT_BUTTON_PRESSED);

            txtPath.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_BOX);
            txtPath.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_BOX_TEXT);

            txtInclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_BOX);
            txtInclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_BOX_TEXT);

            txtExclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_BOX);
            txtExclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_BOX_TEXT);

            txtSize.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.INPUT_BOX);
            txtSize.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TEXT_BOX_TEXT);

            ddlSizeType.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.COMBO_BOX_BACKGROUND);
            ddlSizeType.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.COMBO_BOX_TEXT);

            ckbMaskFilter.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            ckbMaskFilter.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            ckbMaskFilter.FlatStyle = FlatStyle.Standard;

            ckbRegExpInclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            ckbRegExpInclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            ckbRegExpInclude.FlatStyle = FlatStyle.Standard;

            ckbRegExpExclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            ckbRegExpExclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            ckbRegExpExclude.FlatStyle = FlatStyle.Standard;

            ckbFilesLarger.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            ckbFilesLarger.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            ckbFilesLarger.FlatStyle = FlatStyle.Standard;

            ckbFilesOlder.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            ckbFilesOlder.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            ckbFilesOlder.FlatStyle = FlatStyle.Standard;

            lblExampleInclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND);
            lblExampleInclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_DESC);

            lblExampleExclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND);
            lblExampleExclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_DESC);

            rdbAllSelections.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            rdbAllSelections.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            rdbAllSelections.FlatStyle = FlatStyle.Standard;

            rdbPath.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            rdbPath.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            rdbPath.FlatStyle = FlatStyle.Standard;

            rdbInclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            rdbInclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            rdbInclude.FlatStyle = FlatStyle.Standard;

            rdbExclude.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_BACKGROUND);
            rdbExclude.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.RADIO_AND_CHECKBOX_TEXT);
            rdbExclude.FlatStyle = FlatStyle.Standard;

            toolTip.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_BACKGROUND);
            toolTip.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TOOLTIP_FORE_COLOR);

            pnlFooter.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FOOTER);
            btnCancel.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.COMMON_BUTTON_TEXT);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND_LIGHT);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FOOTER);
            btnSave.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.COMMON_BUTTON_TEXT);
            btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.CONTENT_BACKGROUND_LIGHT);
            btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FOOTER);
        }
        private void SetDefaultSelection()
        {
            rdbAllSelections.Checked = true;
            txtPath.Text = string.Empty;
            rdbPath.Checked = false;
            rdbInclude.Checked = true;
            rdbExclude.Checked = false;
            ckbRegExpInclude.Checked = false;
            txtInclude.Text = string.Empty;
        }
        /// <summary>
        /// The checks run in order, and each one shows a warning and returns with the dialog still
        /// open. They are: path required, size required, at least one of mask, size or date, and
        /// text for the active include or exclude box. txtSize accepts only digits, so an empty box
        /// is the only size value that is rejected.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            if (rdbPath.Checked && txtPath.Text == "")
            {
                GHelper.GMessageBox(GHelper.GetResourceString("PATH_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (ckbFilesLarger.Checked && txtSize.Text == "")
            {
                GHelper.GMessageBox(GHelper.GetResourceString("SIZE_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!ckbMaskFilter.Checked && !ckbFilesLarger.Checked && !ckbFilesOlder.Checked)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("IDS_NO_FILTERS_SPECIFIED", true), GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (ckbMaskFilter.Checked && rdbInclude.Checked && txtInclude.Text == "")
            {
                GHelper.GMessageBox(GHelper.GetResourceString("EXT_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (ckbMaskFilter.Checked && rdbExclude.Checked && txtExclude.Text == "")
            {
                GHelper.GMessageBox(GHelper.GetResourceString("EXT_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Uses the localized all-selections text so it matches the entries in _ListOfFiles;
            // SaveFilter maps this text back to $ALL$.
            string path;
            if (rdbAllSelections.Checked)
            {
                path = GHelper.GetResourceString("FILTER_ALL", true);
            }
            else
            {
                path = txtPath.Text;
            }
            // Only an add can find a conflict. Answering Yes switches to replace mode for this
            // save, and the break stops the loop at the first match.
            if (_ListOfFiles != null)
            {
                foreach (string item in _ListOfFiles)
                {
                    if (item == path && !_isFilterEdit)
                    {
                        DialogResult userres = GHelper.GMessageBox(GHelper.GetResourceString("REPLACE_FILTER", true), GHelper.GetResourceString("APP_TITLE", true),
                            MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        if (userres == DialogResult.No)
                        {
                            return;
                        }
                        _isFilterEdit = true;
                        break;
                    }
                }
            }
            // Replace mode passes the path so SaveFilter can find the old node; add mode passes
            // null and always appends.
            if (_isFilterEdit)
            {
                SaveFilter(path);
            }
            else
            {
                SaveFilter();
            }
            // Clears the inputs, then has the owning Filters form reload its list, so this dialog
            // must be shown with a Filters owner.
            ResetFiltersForm();
            (Owner as Filters).LoadFilters();
            // Resetting the overlay engine is optional; any exception is only logged, so the
            // backup restart below still runs.
            try 
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Try to Reset  IconOverlyEngine...");

                if (CommonTypes.CoreStaticMembers.oIconOverlayhandler != null)
                {
                    CommonTypes.CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine(); 
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Sucess  Reset  IconOverlyEngine...");
                }
                else
                {
                    CommonTypes.CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click -------  CoreStaticMembers.oIconOverlayhandler is NULL");
                }
            }
            catch (Exception ex) 
            {
                CommonTypes.CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + ex.Message);
            }
            // Each branch aborts the running backup and starts a Smart scan so the new filter
            // takes effect. A paused manager is started with false and then paused again, so it
            // stays paused. Active and any other status both start with true.
            if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Active)
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Smart, true);
            }
            else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused)
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Smart, false);
                DalvoniaGUI.oBackupManager.vPauseBackup();
            }
            else
            {
                DalvoniaGUI.oBackupManager.vAbortbackup(false);
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.Smart, true);
            }
            this.Close();
        }
        /// <summary>
        /// Returns the controls to their add defaults: empty text, GB, all selections, include
        /// mode, and every filter checkbox cleared.
        /// </summary>
        private void ResetFiltersForm()
        {
            txtPath.Text = "";
            txtInclude.Text = "";
            txtExclude.Text = "";
            txtSize.Text = "";
            ddlSizeType.SelectedItem = "GB";
            rdbAllSelections.Checked = true;
            rdbAllSelections.Enabled = true;
            ckbMaskFilter.Checked = false;
            rdbExclude.Checked = false;
            rdbInclude.Checked = true;
            ckbFilesLarger.Checked = false;
            ckbFilesOlder.Checked = false;
        }
        /// <summary>
        /// A null path means append a new node. A non-null path means find the existing node, held
        /// in temp, and replace it.
        /// </summary>
        private void SaveFilter(String path = null)
        {
            // Converts the localized all-selections text into the $ALL$ marker that the XML
            // stores.
            if (path == GHelper.GetResourceString("FILTER_ALL", true))
            {
                path = "$ALL$";
            }
            XmlDocument doc = new XmlDocument();
            XmlNode xroot;
            // Loads the existing file so the other filters are kept. If the file is missing, a
            // document with a new Filters root is created.
            if (ZetaLongPaths.ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.FiltersPath))
            {
                doc.Load(_settingsObj._DalvoniaPaths.FiltersPath);
                xroot = doc.SelectSingleNode("Filters");
            }
            else
            {
                xroot = doc.CreateElement("Filters");
                doc.AppendChild(xroot);
            }
            XmlNode Filternode;
            XmlNode temp = null;
            if (path != null)
            {
                // With no selected row (a confirmed duplicate during an add), the old node is
                // found by path, which XPathLiteral quotes for XPath. With a selected row, it is
                // found by the row's shown path, using $ALL$ for the all-selections label.
                if (_SelectedItem == null)
                {
                    path = Settings.XPathLiteral(path);
                    temp = doc.SelectSingleNode("Filters/Filter[@Path=" + path + "]");
                }
                else if (_SelectedItem[0].Cells[0].Value.ToString() == GHelper.GetResourceString("FILTER_ALL", true))
                {
                    temp = doc.SelectSingleNode("Filters/Filter[@Path='$ALL$']");
                }
                else if (_SelectedItem[0].Cells[0].Value != null)
                {
                    string elmt = _SelectedItem[0].Cells[0].Value.ToString();
                    elmt = Settings.XPathLiteral(elmt);
                    temp = doc.SelectSingleNode("Filters/Filter[@Path=" + elmt + "]");
                }

                Filternode = doc.CreateElement("Filter");
            }
            else
            {
                Filternode = doc.CreateElement("Filter");
            }
            // The Path attribute comes from the current controls, not the path parameter, so
            // editing can move a filter to a different path.
            XmlAttribute pathAttr = doc.CreateAttribute("Path");
            if (rdbAllSelections.Checked)
            {
                pathAttr.Value = "$ALL$";
            }
            else
            {
                pathAttr.Value = txtPath.Text;
            }
            Filternode.Attributes.Append(pathAttr);

            // MaskType is "0" for include and "2" for exclude. Mask and isRegEx come from
            // whichever side is active, and the other side's text is dropped. Without a mask, only
            // MaskType is written.
            if (ckbMaskFilter.Checked)
            {
                XmlAttribute maskAttr = doc.CreateAttribute("Mask");
                maskAttr.Value = (rdbInclude.Checked == true) ? txtInclude.Text : txtExclude.Text;
                Filternode.Attributes.Append(maskAttr);

                XmlAttribute maskTypeAttr = doc.CreateAttribute("MaskType");
                maskTypeAttr.Value = (rdbInclude.Checked == true) ? "0" : "2";
                Filternode.Attributes.Append(maskTypeAttr);

                if (rdbInclude.Checked)
                {
                    XmlAttribute regExp = doc.CreateAttribute("isRegEx");
                    regExp.Value = (ckbRegExpInclude.Checked) ? "1" : "0";
                    Filternode.Attributes.Append(regExp);
                }
                else
                {
                    XmlAttribute regExp = doc.CreateAttribute("isRegEx");
                    regExp.Value = (ckbRegExpExclude.Checked) ? "1" : "0";
                    Filternode.Attributes.Append(regExp);
                }
            }
            else
            {
                XmlAttribute maskTypeAttr = doc.CreateAttribute("MaskType");
                maskTypeAttr.Value = (rdbInclude.Checked == true) ? "0" : "2";
                Filternode.Attributes.Append(maskTypeAttr);
            }
            if (ckbFilesLarger.Checked)
            {
                XmlAttribute sizeAttr = doc.CreateAttribute("Size");
                // Stores the size in bytes; for example, 5 with GB becomes 5368709120.
                sizeAttr.Value = GetSizeinByte(txtSize.Text, ddlSizeType.SelectedItem.ToString());
                Filternode.Attributes.Append(sizeAttr);
            }
            if (ckbFilesOlder.Checked)
            {
                XmlAttribute dateAttr = doc.CreateAttribute("Date");
                // Stores the date as a Windows file time, which counts 100 ns ticks since 1601
                // UTC, as a decimal string. EditFilter reads it back with DateTime.FromFileTime.
                dateAttr.Value = dateTimePicker1.Value.ToFileTime().ToString();
                Filternode.Attributes.Append(dateAttr);
            }

            // Editing keeps the row's ID from cell 4, so the filter keeps its identity across
            // edits. A new filter gets a GUID in "N" format, 32 hex digits without dashes.
            XmlAttribute IdAttr = doc.CreateAttribute("ID");
            if (_SelectedItem != null)
            {
                IdAttr.Value = _SelectedItem[0].Cells[4].Value.ToString();
            }
            else
            {
                IdAttr.Value = (Guid.NewGuid()).ToString("N");
            }
            Filternode.Attributes.Append(IdAttr);
            if (path != null)
            {
                // When the found node has the same ID and the row's path equals the new Path, the
                // node is removed first. ReplaceChild then puts the new node where temp was. If
                // that fails, for example because temp was just removed, the catch appends the
                // node at the end.
                if (temp != null && Filternode.Attributes["ID"].Value == temp.Attributes["ID"].Value)
                {
                    if (_SelectedItem[0].Cells[0].Value.ToString() == Filternode.Attributes["Path"].Value)
                    {
                        path = Settings.XPathLiteral(path);
                        XmlNode itemToRemove = doc.SelectSingleNode("Filters/Filter[@Path=" + path + "]");
                        doc.SelectSingleNode("Filters").RemoveChild(itemToRemove);
                    }
                }
                try
                {
                    xroot.ReplaceChild(Filternode, temp);
                }
                catch (Exception)
                {
                    xroot.AppendChild(Filternode);
                }

            }
            else
            {
                xroot.AppendChild(Filternode);
            }
            // Writes the whole document back to FiltersPath.
            Settings.SaveXml(doc, _settingsObj._DalvoniaPaths.FiltersPath);
        }
        /// <summary>
        /// Fills the controls from row 0 of _SelectedItem; Load calls it only in edit mode. The
        /// mask section is used only when both mask type (cell 2) and mask (cell 1) are non-empty.
        /// Type "0" is include, and any other value is exclude.
        /// </summary>
        private void EditFilter()
        {
            rdbPath.Enabled = true;
            if (_SelectedItem[0].Cells[0].Value.ToString() == GHelper.GetResourceString("FILTER_ALL", true))
            {
                rdbPath.Checked = false;
                rdbAllSelections.Checked = true;
            }
            else
            {
                txtPath.Text = _SelectedItem[0].Cells[0].Value.ToString();
                rdbPath.Checked = true;
                rdbAllSelections.Checked = false;
            }
            if (!string.IsNullOrEmpty(_SelectedItem[0].Cells[2].Value.ToString()) && !string.IsNullOrEmpty(_SelectedItem[0].Cells[1].Value.ToString()))
            {
                ckbMaskFilter.Checked = true;
                if (_SelectedItem[0].Cells[2].Value.ToString() == "0")
                {
                    rdbExclude.Checked = false;
                    rdbInclude.Checked = true;
                    ckbRegExpInclude.Checked = (_SelectedItem[0].Cells[6].Value.ToString() == "1") ? true : false;
                    txtInclude.Text = _SelectedItem[0].Cells[1].Value.ToString();
                }
                else
                {
                    rdbExclude.Checked = true;
                    rdbInclude.Checked = false;
                    ckbRegExpExclude.Checked = (_SelectedItem[0].Cells[6].Value.ToString() == "1") ? true : false;
                    txtExclude.Text = _SelectedItem[0].Cells[1].Value.ToString();
                }
            }

            // A size in bytes is split by FormatSize into a number and a unit for the text box and
            // combo.
            if (!string.IsNullOrEmpty(_SelectedItem[0].Cells[3].Value.ToString()))
            {
                ckbFilesLarger.Checked = true;
                string size, type;
                FormatSize(_SelectedItem[0].Cells[3].Value.ToString(), out size, out type);
                txtSize.Text = size;
                ddlSizeType.SelectedItem = type;
            }
            // A date is shown only when the stored file time is positive; otherwise the checkbox
            // stays off and the picker keeps Load's value of now.
            if (!string.IsNullOrEmpty(_SelectedItem[0].Cells[5].Value.ToString()))
            {
                if (long.Parse(_SelectedItem[0].Cells[5].Value.ToString()) > 0)
                {
                    DateTime date = DateTime.FromFileTime(long.Parse(_SelectedItem[0].Cells[5].Value.ToString()));
                    ckbFilesOlder.Checked = true;
                    dateTimePicker1.Value = date;
                }
            }
        }
        /// <summary>
        /// Opens a folder picker. The chosen folder goes through GetWindowsLongPathName and then
        /// TrimLongPathSymbol before it is shown in txtPath.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog { IsFolderPicker = true };
            if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                this.txtPath.Text = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(dialog.FileName));
            }
        }
        /// <summary>
        /// Switching between the two radios in the same panel raises this handler and
        /// rdbExclude_CheckedChanged. Each one enables only its own text box and regex checkbox.
        /// Save is disabled only while neither radio is checked and all selections is chosen.
        /// </summary>
        private void rdbInclude_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbExclude.Checked && !rdbInclude.Checked && rdbAllSelections.Checked)
            {
                btnSave.Enabled = false;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this);
            }
            else
            {
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }

            if (rdbInclude.Checked)
            {
                txtInclude.Enabled = true;
                ckbRegExpInclude.Enabled = true;
            }
            else
            {
                txtInclude.Enabled = false;
                ckbRegExpInclude.Enabled = false;
            }
        }
        private void rdbExclude_CheckedChanged(object sender, EventArgs e)
        {
            if (!rdbExclude.Checked && !rdbInclude.Checked && rdbAllSelections.Checked)
            {
                btnSave.Enabled = false;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this);
            }
            else
            {
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }
            if (rdbExclude.Checked)
            {
                txtExclude.Enabled = true;
                ckbRegExpExclude.Enabled = true;
            }
            else
            {
                txtExclude.Enabled = false;
                ckbRegExpExclude.Enabled = false;
            }
        }
        /// <summary>
        /// Checking enables the size inputs and Save. Unchecking leaves Save as it is; Save_Click
        /// still rejects a form with no filter set.
        /// </summary>
        private void ckbFilesLarger_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbFilesLarger.Checked)
            {
                txtSize.Enabled = true;
                ddlSizeType.Enabled = true;
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }
            else
            {
                txtSize.Enabled = false;
                ddlSizeType.Enabled = false;
            }
        }
        /// <summary>
        /// Same pattern as the size checkbox: checking enables the date picker and Save, and
        /// unchecking only disables the picker.
        /// </summary>
        private void ckbFilesOlder_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbFilesOlder.Checked)
            {
                dateTimePicker1.Enabled = true;
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }
            else
            {
                dateTimePicker1.Enabled = false;
            }
        }
        /// <summary>
        /// Turning the path option off disables Save only when neither mask radio, the size limit
        /// nor the date limit is selected. Browse follows the path option and gets its enabled or
        /// disabled theme color.
        /// </summary>
        private void rdbPath_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPath.Checked)
            {
                txtPath.Enabled = true;
                btnBrowse.Enabled = true;
                btnBrowse.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DEFAULT_BUTTON);
                btnSave.Enabled = true;
                btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            }
            else
            {
                txtPath.Enabled = false;
                if (!(rdbExclude.Checked) && !(rdbInclude.Checked) && !ckbFilesLarger.Checked && !ckbFilesOlder.Checked)
                {
                    btnSave.Enabled = false;
                    btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL_DISABLED", this);
                }
                else
                {
                    btnSave.Enabled = true;
                    btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
                }
                btnBrowse.Enabled = false;
                btnBrowse.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.BUTTON_FACE_DISABLED);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Multiplies in long because long.Parse returns long. For example, "5" with "GB" gives 5 *
        /// 1073741824 = 5368709120. MaxLength 4 caps the input at 9999 GB, which fits. Any unit
        /// other than MB or GB gives "0".
        /// </summary>
        private string GetSizeinByte(string size, string Type)
        {
            long x = 0;
            if (Type == "MB")
            {
                x = long.Parse(size) * 1024 * 1024;
            }
            else if (Type == "GB")
            {
                x = long.Parse(size) * 1024 * 1024 * 1024;
            }
            string result = x.ToString();
            return result;
        }
        /// <summary>
        /// Picks the largest unit the value reaches and divides with integer division, so fractions
        /// are dropped. For example, 5368709120 gives "5" and GB, and 1572864000 gives "1" and GB.
        /// Values under 1 MB are returned unchanged with an empty unit.
        /// </summary>
        private void FormatSize(string sizeinbytes, out string size, out string Type)
        {

            if (long.Parse(sizeinbytes) >= 1024 * 1024 * 1024)
            {
                size = (long.Parse(sizeinbytes) / (1024 * 1024 * 1024)).ToString();
                Type = "GB";

            }
            else if (long.Parse(sizeinbytes) >= 1024 * 1024)
            {
                size = (long.Parse(sizeinbytes) / (1024 * 1024)).ToString();
                Type = "MB";

            }
            else
            {
                size = sizeinbytes;
                Type = "";
            }
        }
        /// <summary>
        /// Escape closes the dialog; the key is still passed to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void AddEditFilters_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// Runs after Load, so it overrides the enabled states set there. For a free, non-premium
        /// account it covers the area between header and footer with an image layer and disables
        /// the inputs. It then centers a premium link box on top.
        /// </summary>
        private void AddEditFilters_Shown(object sender, EventArgs e)
        {
            if (this._settingsObj._OnlineSettings.IsFreeAccount && !this._settingsObj._OnlineSettings.IsPremiumAccount)
            {
                TransparentLabelPlane transparentLabelPlane = new TransparentLabelPlane();
                transparentLabelPlane.AutoSize = false;
                transparentLabelPlane.TextAlign = ContentAlignment.MiddleCenter;
                transparentLabelPlane.Image = (Image)GHelper.GetResourceImage("TRANS_LAYER", this);
                transparentLabelPlane.BorderStyle = BorderStyle.None;
                transparentLabelPlane.Location = new Point(0, this.pnlHeader.Height);
                transparentLabelPlane.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - (this.pnlFooter.Height + this.pnlHeader.Height));
                transparentLabelPlane.Visible = true;
                this.Controls.Add(transparentLabelPlane);
                transparentLabelPlane.BringToFront();
                LinkLabel proLink = new LinkLabel();
                proLink.SuspendLayout();
                proLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnGoPremium);
                proLink.AutoSize = true;
                proLink.Text = GHelper.GetResourceString("IDS_GO_PREMIUM", true);
                proLink.LinkBehavior = LinkBehavior.HoverUnderline;
                proLink.LinkColor = Color.FromArgb(0, 114, 198);
                proLink.Font = new Font(GHelper.GetFont().ToString(), 14, FontStyle.Bold, GraphicsUnit.Pixel, 0);
                proLink.BorderStyle = BorderStyle.None;
                proLink.Refresh();
                proLink.Update();
                proLink.ResumeLayout();
                proLink.PerformLayout();

                // Builds a 250x80 blue frame around a 240x70 white panel placed at (5,5), which
                // leaves a 5 px border. The link is centered inside the white panel.
                Panel borderPanel = new Panel();
                borderPanel.AutoSize = false;
                borderPanel.BackColor = Color.FromArgb(0, 114, 198);
                borderPanel.Width = 250;
                borderPanel.Height = 80;

                Panel innerPadding = new Panel();
                innerPadding.AutoSize = false;
                innerPadding.BackColor = Color.White;
                innerPadding.Width = 240;
                innerPadding.Height = 70;
                borderPanel.Controls.Add(innerPadding);
                innerPadding.Location = new Point(5, 5);
                innerPadding.Controls.Add(proLink);
                proLink.Location = new Point((innerPadding.Width/2 - proLink.Width/2), (innerPadding.Height/2 - proLink.Height/2));
                this.Controls.Add(borderPanel);
                // Centers the frame in the client area; for a 584x462 client it lands at (292 -
                // 125, 231 - 40) = (167, 191).
                borderPanel.Location = new Point((this.ClientRectangle.Width / 2 - borderPanel.Width / 2), (this.ClientRectangle.Height / 2 - borderPanel.Height / 2));
                borderPanel.BringToFront();

                this.rdbAllSelections.Enabled = false;
                this.ckbFilesLarger.Enabled = false;
                this.rdbPath.Enabled = false;
                this.txtPath.Enabled = false;
                this.btnBrowse.Enabled = false;
                this.rdbInclude.Enabled = false;
                this.txtInclude.Enabled = false;
                this.ckbRegExpInclude.Enabled = false;
                this.rdbExclude.Enabled = false;
                this.txtExclude.Enabled = false;
                this.ckbRegExpExclude.Enabled = false;
                this.txtSize.Enabled = false;
                this.ddlSizeType.Enabled = false;
                this.ckbFilesOlder.Enabled = false;
                this.dateTimePicker1.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the link registered under id 301 through LinkBuilder.
        /// </summary>
        private void OnGoPremium(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }
        #endregion

        #region Events

        /// <summary>
        /// Enabling or disabling the panel also enables or disables every include and exclude
        /// control inside it.
        /// </summary>
        private void ckbMaskFilter_CheckedChanged(object sender, EventArgs e)
        {
            this.pnlMaskContainer.Enabled = this.ckbMaskFilter.Checked;
        }

        /// <summary>
        /// Sets the date picker to now and the unit to GB before EditFilter may overwrite them.
        /// Checking rdbInclude when no mask is set fires its handler, which enables Save.
        /// </summary>
        private void AddEditFilters_Load(object sender, EventArgs e)
        {
            dateTimePicker1.Value = DateTime.Now;
            ddlSizeType.SelectedItem = "GB";
            if (_isFilterEdit)
            {
                EditFilter();
            }
            else
            {
                rdbInclude.Checked = true;
            }
            if (!ckbMaskFilter.Checked)
            {
                rdbInclude.Checked = true;
            }

            // Placed here, after the runtime fonts have resized the AutoSize checkboxes, so the
            // inputs sit 5 px to the right of each label.
            txtSize.Left = ckbFilesLarger.Right + 5;
            ddlSizeType.Left = txtSize.Right + 2;
            dateTimePicker1.Left = ckbFilesOlder.Right + 5;

            // Called directly because setting ckbMaskFilter.Checked to a value it already has
            // raises no event. Without this call, the mask panel would keep its designer enabled
            // state.
            ckbMaskFilter_CheckedChanged(ckbMaskFilter, null);
            
        }
        /// <summary>
        /// Matches any character that is not a digit; txtSize_TextChanged uses it to strip those
        /// characters.
        /// </summary>
        readonly Regex digitrgx = new Regex(@"[^0-9]");
        /// <summary>
        /// Guards against re-entry: setting txtSize.Text inside the handler raises TextChanged
        /// again.
        /// </summary>
        bool proctxtSize = false;
        String prevtxtSize = "";
        /// <summary>
        /// Removes every non-digit, so "12a3" becomes "123", and moves the caret to the end. An
        /// empty box is left empty, which is the case Save_Click rejects.
        /// </summary>
        private void txtSize_TextChanged(object sender, EventArgs e)
        {
            if (proctxtSize)
                return;
            proctxtSize = true;
            if (txtSize.Text.Length > 0)
            {
                txtSize.Text = digitrgx.Replace(txtSize.Text, "");
            }
            txtSize.SelectionStart = txtSize.Text.Length;
            proctxtSize = false;
        }
        #endregion
    }
}
