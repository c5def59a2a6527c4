/*
 * Shows a fixed-size dialog that builds or edits one HybridFilter, made of a path scope (all
 * selections or one folder) plus an optional include or exclude mask that can be marked as a
 * regular expression. The constructor lays out the designer controls, then applies fonts, window
 * sizing, localized text and theme colors, and subscribes to ThemeLoader.ThemeChanged, which
 * Dispose unsubscribes. A caller may hand in an existing filter through SetEditFilter before
 * showing the form, and the Load handler copies it into the controls. Save validates the input,
 * builds a fresh filter exposed by NewFilter, and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.Hybrid
{
  public partial class HybridFiltersSettings : Form
  {
    /// <summary>
    /// _initialFilter starts as a default HybridFilter, so Load can read its Path even when
    /// SetEditFilter is never called. _filter stays null until a save passes validation.
    /// </summary>
    HybridFilter _initialFilter = new HybridFilter(), _filter;

    public HybridFiltersSettings()
    {
      // InitializeComponent must run first because every later step reads or changes the controls
      // it creates.
      InitializeComponent();
      InitFormFonts();
      // InitForm sizes the window from pnlMain, so any change to the panel size in the designer
      // changes the window too.
      InitForm();
      InitMain();
      // init colors
      LoadColors();
      FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.FormBckColor)
        , ThemeLoader.GetColor(ColorIds.FormForColor), Policy.IsLightTheme() ? DWMSBT.None : DWMSBT.Tabbed);
      // ThemeChanged is a static event, so this subscription keeps the form reachable until
      // Dispose removes the handler.
      ThemeLoader.ThemeChanged += OnThemeChanged;
    }

    private void OnThemeChanged(object sender, EventArgs e)
    {
      FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.FormBckColor)
        , ThemeLoader.GetColor(ColorIds.FormForColor), Policy.IsLightTheme() ? DWMSBT.None : DWMSBT.Tabbed);
      // The generic recolouring runs first, and LoadColors then overrides it for the controls that
      // need specific theme ids.
      ThemeLoader.ChangeControlColors(this);
      LoadColors();
    }

    /// <summary>
    /// Load colors to controls based upon default theme or by image theme
    /// </summary>
    void LoadColors()
    {
      // main form
      BackColor = ThemeLoader.GetColor(ColorIds.FormBckColor);
      ForeColor = ThemeLoader.GetColor(ColorIds.FormForColor);
      // pnlMain fills the whole client area after InitForm, so it gets the same colors as the form
      // itself.
      pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.FormBckColor);
      pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.FormForColor);

      // path & mask container
      txtPath.BackColor = ThemeLoader.GetColor(ColorIds.InputBoxesBackground);
      txtPath.ForeColor = ThemeLoader.GetColor(ColorIds.InputBoxesForeground);

      txtInclude.BackColor = ThemeLoader.GetColor(ColorIds.InputBoxesBackground);
      txtInclude.ForeColor = ThemeLoader.GetColor(ColorIds.InputBoxesForeground);
      lblExampleInclude.ForeColor = ThemeLoader.GetColor(ColorIds.EditFilterExampleColor);

      txtExclude.BackColor = ThemeLoader.GetColor(ColorIds.InputBoxesBackground);
      txtExclude.ForeColor = ThemeLoader.GetColor(ColorIds.InputBoxesForeground);
      lblExampleExclude.ForeColor = ThemeLoader.GetColor(ColorIds.EditFilterExampleColor);

      // header
      pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackupHeaderBackColor);
      lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.EditFilterTitle);

      // These are the enabled-state colors. The path radio handlers switch BackColor to
      // BtnBtmBckColorDisabled when Browse is disabled.
      btnBrowse.BackColor = ThemeLoader.GetColor(ColorIds.BtnBtmBckColorNormal);
      btnBrowse.ForeColor = ThemeLoader.GetColor(ColorIds.BtnBtmForeColor);
      btnBrowse.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.BtnBtmBckColorActive1);
      btnBrowse.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.BtnBtmBckColorActive2);

      // footer
      pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.FooterPanelBackColor);

      // Buttons
      btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.CancelButtonFont);
      btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.EditFilterCancelBackground);
      btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.FooterPanelBackColor);

      btnSave.ForeColor = ThemeLoader.GetColor(ColorIds.CancelButtonFont);
      btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.EditFilterCancelBackground);
      btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.FooterPanelBackColor);
    }

    /// <summary>
    /// Stays null after a cancel or a window close. It holds a value only after BtnSaveClick
    /// succeeds.
    /// </summary>
    public HybridFilter NewFilter
    {
      get { return _filter; }
    }

    /// <summary>
    /// SetEditFilter sets this, but the Load handler recomputes it from whether the initial filter
    /// has a path.
    /// </summary>
    bool IsEdit { get; set; }

    #region Init

    private void InitFormFonts()
    {
      var f = GHelper.GetFont();

      // header panel
      lblTitle.Font = new Font(f, 16, FontStyle.Regular, GraphicsUnit.Point);

      // path container panel
      rdbAllSelections.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      rdbPath.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      txtPath.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      btnBrowse.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);

      // mask container panel
      ckbMaskFilter.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      rdbInclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      txtInclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      ckbRegExpInclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      // The example hint labels use a smaller size than the other controls.
      lblExampleInclude.Font = new Font(f, 8, FontStyle.Regular, GraphicsUnit.Point);
      rdbExclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      txtExclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      ckbRegExpExclude.Font = new Font(f, 10, FontStyle.Regular, GraphicsUnit.Point);
      lblExampleExclude.Font = new Font(f, 8, FontStyle.Regular, GraphicsUnit.Point);
    }

    private void InitForm()
    {
      Text = GHelper.GetResourceString("APP_TITLE", true);
      Icon = (Icon) GHelper.GetResourceImage("CLOUD_MAIN", this);

      // Adjust window size
      Size = pnlMain.Size;
      var deltaHeight = Height - ClientRectangle.Height;
      var deltaWidth = Width - ClientRectangle.Width;
      Width += deltaWidth;
      Height += deltaHeight;

      pnlMain.Location = new Point(0, 0);
      StartPosition = FormStartPosition.CenterParent;
    }

    private void InitMain()
    {
      // panel top
      lblTitle.Text = GHelper.GetResourceString("IDS_HYBRID_FILTERS", true);

      // panel main
      rdbAllSelections.Text = GHelper.GetResourceString("FILTER_ALL", true) + " " + GHelper.GetResourceString("FILTER_ALL_DESC", true);
      rdbPath.Text = GHelper.GetResourceString("FILEFILTERS_PATH", true);
      btnBrowse.Text = GHelper.GetResourceString("RESTORE_BTN_BROWSE", true);

      rdbInclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE", true);
      rdbExclude.Text = GHelper.GetResourceString("FILTERS_EXCLUDE", true);
      ckbMaskFilter.Text = GHelper.GetResourceString("IDS_FILTER_BY", true);
      ckbRegExpInclude.Text = GHelper.GetResourceString("FILTERS_REG_EXP", true);
      ckbRegExpExclude.Text = GHelper.GetResourceString("FILTERS_REG_EXP", true);
      lblExampleInclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE_DES", true);
      lblExampleExclude.Text = GHelper.GetResourceString("FILTERS_INCLUDE_DES", true);

      // OwnerDraw must be true, or the Draw handler below is never called.
      toolTip1.OwnerDraw = true;
      toolTip1.Draw += toolTip1_Draw;
      toolTip1.SetToolTip(btnSave, GHelper.GetResourceString("SAVE", true));
      toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));

      btnSave.BackgroundImage = (Image) GHelper.GetResourceImage("IMG_DONE_SMALL", this);
      btnCancel.BackgroundImage = (Image) GHelper.GetResourceImage("IMG_BACK_SMALL", this);
      // Fits txtPath between the Path radio and the Browse button with 2 px gaps. With the
      // designer sizes, rdbPath.Right is 60, so txtPath starts at 62 and has width 451 - 60 - 4 =
      // 387, ending 2 px before Browse.
      txtPath.Width = btnBrowse.Left - rdbPath.Right - 4;
      txtPath.Left = rdbPath.Right + 2;
      lblExampleInclude.Top = txtInclude.Bottom + 1;
      lblExampleExclude.Top = txtExclude.Bottom + 1;
    }

    private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
    {
      e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.ToolTipBackgroundColor)), e.Bounds);
      // The width and height are reduced by 1 because DrawRectangle covers one extra pixel on the
      // right and bottom edges.
      e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.ToolTipBorder)),
        new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
      // The text is inset 3 px horizontally and 2 px vertically inside the border.
      TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font,
        new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
        ThemeLoader.GetColor(ColorIds.ToolTipForegroundColor), ThemeLoader.GetColor(ColorIds.ToolTipBackgroundColor), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
    }

    
    /// <summary>
    /// Must be called before the form loads, because the Load handler reads _initialFilter once to
    /// fill the controls.
    /// </summary>
    public void SetEditFilter(HybridFilter filter)
    {
      _initialFilter = filter;
      IsEdit = true;
    }

    #endregion

    #region GUI events

    /// <summary>
    /// Radio buttons in one container are exclusive, so switching fires both this handler and
    /// rdbExclude_CheckedChanged. The two handlers leave the controls in the same state.
    /// </summary>
    private void RdbIncludeCheckedChanged(object sender, EventArgs e)
    {
      txtInclude.Enabled = rdbInclude.Checked;
      ckbRegExpInclude.Enabled = rdbInclude.Checked;

      txtExclude.Enabled = !rdbInclude.Checked;
      ckbRegExpExclude.Enabled = !rdbInclude.Checked;
    }

    /// <summary>
    /// Mirrors rdbPath_CheckedChanged. Each one enables the path box and Browse button only for the
    /// Path choice.
    /// </summary>
    private void RdbAllSelectionsCheckedChanged(object sender, EventArgs e)
    {
      txtPath.Enabled = !rdbAllSelections.Checked;
      btnBrowse.Enabled = !rdbAllSelections.Checked;
      btnBrowse.BackColor = rdbAllSelections.Checked ? ThemeLoader.GetColor(ColorIds.BtnBtmBckColorDisabled) : ThemeLoader.GetColor(ColorIds.BtnBtmBckColorNormal);
    }

    private void BtnBrowseClick(object sender, EventArgs e)
    {
      var dlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
      dlg.IsFolderPicker = true;
      // A cancelled folder dialog leaves txtPath unchanged.
      if (dlg.ShowDialog() != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
        return;
      txtPath.Text = DalvoniaSharedLib.PathHelper.TrimLongPathSymbol(DalvoniaSharedLib.PathHelper.GetWindowsLongPathName(dlg.FileName));
    }

    private void HybridFiltersSettingsLoad(object sender, EventArgs e)
    {
      // An initial filter without a path is treated as a new filter, even if SetEditFilter was
      // called.
      IsEdit = !string.IsNullOrEmpty(_initialFilter.Path);

      lblTitle.Text = IsEdit ? GHelper.GetResourceString("EDIT_FILTER", true) : GHelper.GetResourceString("ADD_FILTER", true);

      if (IsEdit && !string.IsNullOrEmpty(_initialFilter.Path))
      {
        // A path equal to the localized FILTER_ALL text stands for all selections. Any other path
        // is a specific folder.
        if (_initialFilter.Path.CompareTo(GHelper.GetResourceString("FILTER_ALL", true)) == 0)
        {
          rdbAllSelections.Checked = true;
        }
        else
        {
          rdbPath.Checked = true;
        }

        txtPath.Text = _initialFilter.Path.CompareTo(GHelper.GetResourceString("FILTER_ALL", true)) == 0 ? "" : _initialFilter.Path;
        // ckbMaskFilter is hidden, and the code always sets it checked, so the mask section is
        // always active from the UI.
        ckbMaskFilter.Checked = true;

        // With an empty mask, neither mask radio is checked here. Both text boxes then keep their
        // disabled designer state, and Save stores no mask.
        if (!string.IsNullOrEmpty(_initialFilter.Mask))
        {
          ckbMaskFilter.Checked = true;
          switch (_initialFilter.MaskType)
          {
            case HybridFilterMaskType.Include:
              // Checking a radio fires both mask handlers, which enables the matching text box and
              // regex checkbox.
              rdbInclude.Checked = true;
              rdbExclude.Checked = false;
              txtInclude.Text = _initialFilter.Mask;
              ckbRegExpInclude.Checked = _initialFilter.IsRegEx;
              break;
            case HybridFilterMaskType.Exclude:
              rdbExclude.Checked = true;
              rdbInclude.Checked = false;
              txtExclude.Text = _initialFilter.Mask;
              ckbRegExpExclude.Checked = _initialFilter.IsRegEx;
              break;
          }
        }
      }
      else
      {
        rdbAllSelections.Checked = true;
        txtPath.Text = "";
        ckbMaskFilter.Checked = true;
        rdbInclude.Checked = true;
        rdbExclude.Checked = false;
        ckbMaskFilter_CheckedChanged(this, null); // because ckbMaskFilter is checked by default, but event not fired
      }
    }

    private void BtnSaveClick(object sender, EventArgs e)
    {
      // validate
      if (rdbPath.Checked && txtPath.Text == "")
      {
        // The path is validated before the mask, and the first failure shows a warning and keeps
        // the dialog open.
        GHelper.GMessageBox(GHelper.GetResourceString("PATH_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
          MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        return;
      }

      if (ckbMaskFilter.Checked)
      {
        if (rdbInclude.Checked && txtInclude.Text == "")
        {
          GHelper.GMessageBox(GHelper.GetResourceString("EXT_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
          return;
        }
        if (rdbExclude.Checked && txtExclude.Text == "")
        {
          GHelper.GMessageBox(GHelper.GetResourceString("EXT_REQUIRED", true), GHelper.GetResourceString("APP_TITLE", true),
            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
          return;
        }
      }

      // All selections are saved as the localized FILTER_ALL text rather than an empty path, which
      // is what Load later recognizes.
      var path = rdbAllSelections.Checked ? GHelper.GetResourceString("FILTER_ALL", true) : txtPath.Text;

      _filter = new HybridFilter
      {
        Path = path,
        Type = HybridFilterType.Exclude // this method removes all selected items and apply the filter
      };

      if (ckbMaskFilter.Checked)
      {
        // If neither mask radio is checked, the filter keeps its default mask fields.
        if (rdbInclude.Checked)
        {
          _filter.Mask = txtInclude.Text;
          _filter.MaskType = HybridFilterMaskType.Include;
          _filter.IsRegEx = ckbRegExpInclude.Checked;
        }
        else if (rdbExclude.Checked)
        {
          _filter.Mask = txtExclude.Text;
          _filter.MaskType = HybridFilterMaskType.Exclude;
          _filter.IsRegEx = ckbRegExpExclude.Checked;
        }
      }

      DialogResult = DialogResult.OK;
      Close();
    }

    private void ckbMaskFilter_CheckedChanged(object sender, EventArgs e)
    {
      // Disabling the container also disables every control inside it, whatever its own Enabled
      // value.
      pnlMaskContainer.Enabled = ckbMaskFilter.Checked;
    }

    /// <summary>
    /// Uses the inverse logic of RdbIncludeCheckedChanged, so the result does not depend on which
    /// of the two handlers runs last.
    /// </summary>
    private void rdbExclude_CheckedChanged(object sender, EventArgs e)
    {
      txtInclude.Enabled = !rdbExclude.Checked;
      ckbRegExpInclude.Enabled = !rdbExclude.Checked;

      txtExclude.Enabled = rdbExclude.Checked;
      ckbRegExpExclude.Enabled = rdbExclude.Checked;
    }

    private void rdbPath_CheckedChanged(object sender, EventArgs e)
    {
      txtPath.Enabled = rdbPath.Checked;
      btnBrowse.Enabled = rdbPath.Checked;
      // This is the only place besides RdbAllSelectionsCheckedChanged that switches Browse between
      // its disabled and normal colors.
      btnBrowse.BackColor = !rdbPath.Checked ? ThemeLoader.GetColor(ColorIds.BtnBtmBckColorDisabled) : ThemeLoader.GetColor(ColorIds.BtnBtmBckColorNormal);
    }

    #endregion
  }
}
