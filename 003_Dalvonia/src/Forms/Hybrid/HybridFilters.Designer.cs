namespace Dalvonia.Forms.Hybrid
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;
	using System.Globalization;
	using System.Threading;
	using System.Windows.Forms;

	using CommonTypes;
	using DalvoniaSharedLib;
	using Platforms;

	public class HybridFilters : Form
	{
		public HybridFilters()
		{
			InitializeComponent();

			InitFormFonts();
			InitForm();
			InitMain();

			LoadColors();
			FormBorderHelper.ApplyTheme(
				this,
				Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground),
				Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground),
				(Policy.IsLightTheme() ? 0 : 1)
			);

			Dalvonia.Theme.ThemeLoader.ThemeChanged += OnThemeChanged;
		}

		private void OnThemeChanged(object sender, EventArgs e)
		{
			FormBorderHelper.ApplyTheme(
				this,
				Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground),
				Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground),
				Policy.IsLightTheme() ? 0 : 1
			);

			Dalvonia.Theme.ThemeLoader.ChangeControlColors(this);
			LoadColors();
		}

		private void LoadColors()
		{
			BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground);
			ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground);

			pnlMain.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground);
			pnlMain.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground);

			pnlHeader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HeaderBackground);
			lblTitle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HeaderText);

			btnAddFile.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground);
			btnAddFile.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundHover);
			btnAddFile.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundPress);
			btnAddFile.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonText);
			btnEditFilter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground);
			btnEditFilter.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundHover);
			btnEditFilter.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundPress);
			btnEditFilter.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonText);
			btnRemove.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground);
			btnRemove.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundHover);
			btnRemove.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundPress);
			btnRemove.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonText);

			pnlFooter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);
			btnCancel.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterForeground);
			btnCancel.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterButtonHover);
			btnCancel.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);
			btnSave.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterForeground);
			btnSave.FlatAppearance.MouseOverBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterButtonHover);
			btnSave.FlatAppearance.MouseDownBackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FooterBackground);

			gvPaths.BackgroundColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			gvPaths.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
			gvPaths.ColumnHeadersDefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridHeaderBackground);
			gvPaths.ColumnHeadersDefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridHeaderForeground);
			gvPaths.DefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			gvPaths.DefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
			gvPaths.BackgroundColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			gvPaths.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
			gvPaths.RowsDefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridHeaderBackground);
			gvPaths.RowsDefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridHeaderForeground);

			toolTip1.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackground);
			toolTip1.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipForeground);

			panel9.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground);
			panel9.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground);
			lblLoader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackground);
			lblLoader.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeground);
			pnlShellLoader.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground);
		}

		private void InitFormFonts()
		{
			string familyName = GHelper.GetFont();

			lblTitle.Font = new Font(familyName, 16f, FontStyle.Regular, GraphicsUnit.Point);
			btnAddFile.Font = new Font(familyName, 10f, FontStyle.Regular, GraphicsUnit.Point);
			btnEditFilter.Font = new Font(familyName, 10f, FontStyle.Regular, GraphicsUnit.Point);
			btnRemove.Font = new Font(familyName, 10f, FontStyle.Regular, GraphicsUnit.Point);

			DataGridViewCellStyle gridHeaderStyle = new DataGridViewCellStyle();
			gridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			gridHeaderStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			gridHeaderStyle.Font = new Font(familyName, 8f, FontStyle.Regular, GraphicsUnit.Point);
			gridHeaderStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
			gridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			gridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			gridHeaderStyle.WrapMode = DataGridViewTriState.True;
			gvPaths.ColumnHeadersDefaultCellStyle = gridHeaderStyle;
			gvPaths.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		}

		private void InitForm()
		{
			Text = GHelper.GetResourceString("APP_TITLE", true);
			Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

			Size = pnlMain.Size;
			int captionHeight = this.Height - this.ClientRectangle.Height;
			int borderWidth = this.Width - this.ClientRectangle.Width;
			Width += borderWidth;
			Height += captionHeight;
			pnlMain.Location = new Point(0, 0);
			StartPosition = FormStartPosition.CenterParent;
		}

		private void InitMain()
		{
			lblTitle.Text = GHelper.GetResourceString("IDS_HYBRID_FILTERS", true);
			btnAddFile.Text = GHelper.GetResourceString("ADD_BUTTON", true);
			btnEditFilter.Text = GHelper.GetResourceString("EDIT_BUTTON", true);
			btnRemove.Text = GHelper.GetResourceString("REMOVE", true);
			lblLoader.Text = GHelper.GetResourceString("SHELL_CONTROL_TREE_LOADING", true);

			toolTip1.OwnerDraw = true;
			toolTip1.Draw += toolTip1_Draw;
			toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("ID_CANCEL", true));
			toolTip1.SetToolTip(btnSave, GHelper.GetResourceString("SAVE", true));

			btnSave.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
			btnCancel.BackgroundImage = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
			ImgLoader.Image = (Image)GHelper.GetResourceImage("RESTORE_LOADER", this);

			pnlShellLoader.Visible = false;
			pnlShellLoader.Location = new Point((pnlMain.Width / 2) - (pnlShellLoader.Width / 2), (pnlShellLoader.Height / 2) - (pnlShellLoader.Height / 2));

			gvPaths.AutoGenerateColumns = false;
			Rule.HeaderText = GHelper.GetResourceString("PATH", true);

			AllSelections = GHelper.GetResourceString("FILTER_ALL", true);
		}

		private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackground)), e.Bounds);
			e.Graphics.DrawRectangle(new Pen(Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackGroundBorder)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));

			TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipForeground), Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackground), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}

		private void SetLoadingState(string message)
		{
			if (InvokeRequired)
			{
				if (_delLoadingState == null) { _delLoadingState = SetLoadingState; }
				Invoke(_delLoadingState, new object[] { message });
				return;
			}

			pnlShellLoader.Location = new Point((pnlMain.Width / 2) - (pnlShellLoader.Width / 2), (pnlMain.Height / 2) - (pnlShellLoader.Height / 2));
			pnlShellLoader.Visible = true;
			btnSave.Enabled = false;
			EnableFilterControls(false);
			if (!string.IsNullOrEmpty(message))
			{
				lblLoader.Text = message;
			}
		}

		private delegate void LoadingStateDelegate(string message);
		private LoadingStateDelegate _delLoadingState;

		private void SetIdleState()
		{
			if (InvokeRequired)
			{
				if (_delIdleState == null) { _delIdleState = SetIdleState; }
				Invoke(_delIdleState);
				return;
			}

			pnlShellLoader.Visible = false;
			EnableFilterControls(true);
			if (gvPaths.Rows.Count == 0)
			{
				btnEditFilter.Enabled = false;
				btnEditFilter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
				btnEditFilter.ForeColor = Color.White;

				btnRemove.Enabled = false;
				btnRemove.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
				btnRemove.ForeColor = Color.White;
			}
			btnSave.Enabled = true;
		}

		private delegate void IdleStateDelegate();
		private IdleStateDelegate _delIdleState;

		private void EnableFilterControls(bool enable)
		{
			if (InvokeRequired)
			{
				if (_delEnableControls == null) { _delEnableControls = EnableFilterControls; }
				Invoke(_delEnableControls, new object[] { enable });
				return;
			}

			gvPaths.Enabled = enable;
			gvPaths.EnableHeadersVisualStyles = false;
			btnAddFile.Enabled = enable;
			btnAddFile.BackColor = enable ? Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground) : Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
			btnAddFile.ForeColor = Color.White;
			btnEditFilter.Enabled = enable;
			btnEditFilter.BackColor = enable ? Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground) : Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
			btnEditFilter.ForeColor = Color.White;
			btnRemove.Enabled = enable;
			btnRemove.BackColor = enable ? Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackground) : Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
			btnRemove.ForeColor = Color.White;
			// A new cell style takes the grid's font: .NET fills it in, mono paints a style without one as an error.
			if (enable)
			{
				gvPaths.DefaultCellStyle = new DataGridViewCellStyle { Font = gvPaths.Font };
				gvPaths.DefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
				gvPaths.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
				gvPaths.DefaultCellStyle.SelectionForeColor = Color.White;
				gvPaths.DefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			}
			else
			{
				gvPaths.DefaultCellStyle = new DataGridViewCellStyle { Font = gvPaths.Font };
				gvPaths.DefaultCellStyle.ForeColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridForeground);
				gvPaths.DefaultCellStyle.SelectionForeColor = Color.Silver;
				gvPaths.DefaultCellStyle.SelectionBackColor = Color.White;
				gvPaths.DefaultCellStyle.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.GridBackground);
			}
		}

		private delegate void EnableFilterControlsDelegate(bool enable);
		private EnableFilterControlsDelegate _delEnableControls;

		private void FillFiltersList(Dictionary<ulong, HybridFilter> filters)
		{
			if (InvokeRequired)
			{
				if (_delFillList == null) { _delFillList = FillFiltersList; }
				Invoke(_delFillList, new object[] { filters });
				return;
			}

			gvPaths.DataSource = null;
			List<HybridFilter> listFilter = new List<HybridFilter>();
			if (filters != null) listFilter.AddRange(filters.Values);
			gvPaths.DataSource = listFilter;
		}

		private delegate void FillListDelegate(Dictionary<ulong, HybridFilter> filters);
		private FillListDelegate _delFillList;

		private void AddEntry(HybridFilter filter)
		{
			if (InvokeRequired)
			{
				if (_delAddEntry == null) { _delAddEntry = AddEntry; }
				Invoke(_delAddEntry, new object[] { filter });
				return;
			}

			if (string.IsNullOrEmpty(filter.Path))
			{
				return;
			}

			ulong pathHash = Platform.ComputeHash(filter.Path);

			if (_filtersList == null) { _filtersList = new Dictionary<ulong, HybridFilter>(); }
			_filtersList[pathHash] = filter;
			FillFiltersList(_filtersList);
		}

		private delegate void AddEntryDelegate(HybridFilter filter);
		private AddEntryDelegate _delAddEntry;

		private void PopulateHybridFilters()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

			_filtersList = new Dictionary<ulong, HybridFilter>();
			string filtersFilePath = Settings.GetInstance()._DalvoniaPaths.HybridFiltersPath;

			try
			{
				if (ZetaLongPaths.ZlpIOHelper.FileExists(filtersFilePath) == false)
				{
					throw new Exception(string.Format("File does not exist: {0}", filtersFilePath));
				}

				// get filters from file
				XmlDocument doc = new XmlDocument();
				doc.Load(filtersFilePath);

				XmlNodeList nl = doc.SelectNodes("HybridFilters/Filter");
				if (nl == null) { throw new Exception("Could not load Hybrid filters"); }

				foreach (XmlNode node in nl)
				{
					if (string.IsNullOrEmpty(node.InnerText) == false)
					{
						HybridFilter filter = new HybridFilter();
						filter.Path = node.InnerText;
						if (filter.IsAllFiles == true) { filter.Path = AllSelections; }

						if (node.Attributes != null)
						{
							if (node.Attributes["Type"] != null)
							{
								filter.Type = ((node.Attributes["Type"].InnerText == "0") ? HybridFilterType.exclude : HybridFilterType.include);
							}
							else
							{
								filter.Type = HybridFilterType.exclude;
							}

							filter.Mask = (node.Attributes["Mask"] != null) ? node.Attributes["Mask"].InnerText : "";

							if (node.Attributes["MaskType"] != null)
							{
								filter.MaskType = ((node.Attributes["MaskType"].InnerText == "0") ? HybridFilterMaskType.exclude : HybridFilterMaskType.include);
							}
							else
							{
								filter.MaskType = HybridFilterMaskType.exclude;
							}

							if (node.Attributes["IsRegEx"] != null)
							{
								filter.IsRegEx = (node.Attributes["IsRegEx"].InnerText == "1");
							}
							else
							{
								filter.IsRegEx = false;
							}

							ulong pathHash = Platform.ComputeHash(filter.Path);
							if (_filtersList.ContainsKey(pathHash) == false)
							{
								_filtersList[pathHash] = filter;
							}
						}
					}
				}

				FillFiltersList(_filtersList);
			}
			catch (Exception ex)
			{
				CoreStaticMembers.ologger.LogException("Failed reading Hybrid+ filters", ex);
				FillFiltersList(null);
				_filtersList = null;
			}
			SetIdleState();
		}

		private void HybridFiltersShown(object sender, EventArgs e)
		{
			SetLoadingState(GHelper.GetResourceString("SHELL_CONTROL_TREE_LOADING", true));
			_populateFiltersThread = new Thread(PopulateHybridFilters);
			_populateFiltersThread.Start();
		}

		private void BtnAddFileClick(object sender, EventArgs e)
		{
			HybridFiltersSettings settings = new HybridFiltersSettings();
			settings.StartPosition = FormStartPosition.CenterParent;

			if (settings.ShowDialog() == DialogResult.OK)
			{
				AddEntry(settings.NewFilter);
			}
		}

		private void BtnEditFilterClick(object sender, EventArgs e)
		{
			if (_filtersList == null || _filtersList.Count == 0)
			{
				CoreStaticMembers.ologger.LogError("Attempting to remove an entry while the filters list is empty");
				FillFiltersList(null);
				return;
			}

			HybridFilter filter = default(HybridFilter);
			foreach (DataGridViewRow row in gvPaths.SelectedRows)
			{
				if (row.Cells[0] != null)
				{
					ulong path = Platform.ComputeHash((string)row.Cells[0].Value);
					if (_filtersList.ContainsKey(path))
					{
						filter = _filtersList[path];
						break;
					}
				}
			}

			if (filter == null) { return; }

			HybridFiltersSettings settings = new HybridFiltersSettings();
			settings.StartPosition = FormStartPosition.CenterParent;
			settings.SetEditFilter(filter);

			if (settings.ShowDialog() == DialogResult.OK)
			{
				if (filter.Path.CompareTo(settings.NewFilter.Path) != 0)
				{
					ulong path = Platform.ComputeHash(filter.Path);
					if (_filtersList.ContainsKey(path))
					{
						_filtersList.Remove(path);
					}
					else
					{
						CoreStaticMembers.ologger.LogError("Could not find edited filter in list, possible data corruption or invalid deletion: " + filter.Path);
					}
				}

				AddEntry(settings.NewFilter);
			}
		}

		private void BtnRemoveClick(object sender, EventArgs e)
		{
			if (_filtersList == null || _filtersList.Count == 0)
			{
				CoreStaticMembers.ologger.LogError("Attempting to remove an entry while the filters list is empty");
				FillFiltersList(null);
				return;
			}

			foreach (DataGridViewRow row in gvPaths.SelectedRows)
			{
				if (row.Cells[0] != null)
				{
					ulong path = Platform.ComputeHash((string)row.Cells[0].Value);
					if (_filtersList.ContainsKey(path))
					{
						_filtersList.Remove(path);
					}
				}
			}

			FillFiltersList(_filtersList);
		}

		private void BtnCancelClick(object sender, EventArgs e)
		{
			Close();
		}

		private void BtnSaveClick(object sender, EventArgs e)
		{
			_saveFiltersThread = new Thread(SaveFilters);
			_saveFiltersThread.Start();
		}

		private void CloseDialog()
		{
			if (InvokeRequired)
			{
				Invoke(new CloseDelegate(CloseDialog));
				return;
			}

			Close();
		}

		private delegate void CloseDelegate();

		private void SaveFilters()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

			SetLoadingState(GHelper.GetResourceString("IDS_SAVING", true) + "...");

			try
			{
				XmlDocument doc = new XmlDocument();
				XmlElement element = doc.CreateElement("HybridFilters");

				foreach (HybridFilter filter in _filtersList.Values)
				{
					XmlElement elementEntry = doc.CreateElement("Filter");
					string fileOrFolder = ((string.Compare(AllSelections, filter.Path, true) == 0) ? "$$ALL$$" : filter.Path);
					elementEntry.InnerText = fileOrFolder;
					XmlAttribute type = doc.CreateAttribute("Type");
					type.InnerText = (filter.Type == HybridFilterType.exclude ? "0" : "1");
					elementEntry.Attributes.Append(type);
					XmlAttribute mask = doc.CreateAttribute("Mask");
					mask.InnerText = filter.Mask;
					elementEntry.Attributes.Append(mask);
					XmlAttribute maskType = doc.CreateAttribute("MaskType");
					maskType.InnerText = (filter.MaskType == HybridFilterMaskType.exclude ? "0" : "1");
					elementEntry.Attributes.Append(maskType);
					XmlAttribute regEx = doc.CreateAttribute("IsRegEx");
					regEx.InnerText = (filter.IsRegEx ? "1" : "0");
					elementEntry.Attributes.Append(regEx);
					element.AppendChild(elementEntry);
				}

				doc.AppendChild(element);

				bool oldValue = Settings.GetInstance()._Configurations.EnableHybridFilters;
				doc.Save(Settings.GetInstance()._DalvoniaPaths.HybridFiltersPath);
				Settings.GetInstance()._Configurations.EnableHybridFilters = (_filtersList.Count > 0);
				Settings.GetInstance().SaveConfig();

				if (Settings.GetInstance()._Configurations.EnableHybridFilters || oldValue)
				{
					RestartBackup();
				}
			}
			catch (Exception ex)
			{
				CoreStaticMembers.ologger.LogException("Exception saving hybrid filters", ex);
				SetIdleState();
				return;
			}

			// close this
			CloseDialog();
		}

		private void rbAllSelections_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void rbSelectedFiles_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void RestartBackup()
		{
			try
			{
				if (DalvoniaGUI.oBackupManager != null && Settings.GetInstance()._State == Settings.ActivationState.ACTIVATED)
				{
					// start to backup
					BackupManagerStatus status = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
					DalvoniaGUI.oBackupManager.vAbortbackup(false);
					DalvoniaGUI.oBackupManager.vStartBackup(BackupManager.ScanType.HybridPlus,true);

					if (status == BackupManagerStatus.IDELE)
					{
						DalvoniaGUI.oBackupManager.vStartBackupNow();
					}
					else if (status == BackupManagerStatus.WORKING)
					{
						DalvoniaGUI.oBackupManager.vPauseBackup();
					}
				}
			}
			catch (Exception ex)
			{
				CoreStaticMembers.ologger.LogException("Exception restarting backup", ex);
			}
		}

		private void gvPaths_SelectionChanged(object sender, EventArgs e)
		{
			if (gvPaths.SelectedRows.Count > 0)
			{
				EnableFilterControls(true);
			}
		}

		private void gvPaths_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			if (gvPaths.Rows.Count == 0)
			{
				btnEditFilter.Enabled = false;
				btnEditFilter.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
				btnEditFilter.ForeColor = Color.White;

				btnRemove.Enabled = false;
				btnRemove.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PrimaryButtonBackgroundDisabled);
				btnRemove.ForeColor = Color.White;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Dalvonia.Theme.ThemeLoader.ThemeChanged -= OnThemeChanged;
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(HybridFilters));
			DataGridViewCellStyle gridHeaderStyle = new DataGridViewCellStyle();
			pnlMain = new Panel();
			pnlFooter = new Panel();
			btnSave = new Button();
			btnCancel = new Button();
			pnlHeader = new Panel();
			lblTitle = new Label();
			btnRemove = new Button();
			btnEditFilter = new Button();
			btnAddFile = new Button();
			gvPaths = new DataGridView();
			Rule = new DataGridViewTextBoxColumn();
			toolTip1 = new ToolTip(components);
			pnlShellLoader = new Panel();
			panel9 = new Panel();
			ImgLoader = new PictureBox();
			lblLoader = new Label();
			openFileDialog1 = new OpenFileDialog();
			folderBrowserDialog1 = new FolderBrowserDialog();
			pnlMain.SuspendLayout();
			pnlFooter.SuspendLayout();
			pnlHeader.SuspendLayout();
			((ISupportInitialize)gvPaths).BeginInit();
			pnlShellLoader.SuspendLayout();
			panel9.SuspendLayout();
			((ISupportInitialize)ImgLoader).BeginInit();
			SuspendLayout();
			pnlMain.BackColor = Color.White;
			pnlMain.Controls.Add(pnlFooter);
			pnlMain.Controls.Add(pnlHeader);
			pnlMain.Controls.Add(btnRemove);
			pnlMain.Controls.Add(btnEditFilter);
			pnlMain.Controls.Add(btnAddFile);
			pnlMain.Controls.Add(gvPaths);
			pnlMain.Location = new Point(22, 12);
			pnlMain.Name = "pnlMain";
			pnlMain.Size = new Size(640, 438);
			pnlMain.TabIndex = 2;
			pnlFooter.BackColor = Color.FromArgb(38, 38, 38);
			pnlFooter.Controls.Add(btnSave);
			pnlFooter.Controls.Add(btnCancel);
			pnlFooter.Dock = DockStyle.Bottom;
			pnlFooter.Location = new Point(0, 398);
			pnlFooter.Name = "pnlFooter";
			pnlFooter.Size = new Size(640, 40);
			pnlFooter.TabIndex = 110;
			btnSave.BackColor = Color.Transparent;
			btnSave.BackgroundImage = (Image)resources.GetObject("btnSave.BackgroundImage");
			btnSave.BackgroundImageLayout = ImageLayout.Center;
			btnSave.Cursor = Cursors.Hand;
			btnSave.Dock = DockStyle.Right;
			btnSave.FlatAppearance.BorderSize = 0;
			btnSave.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnSave.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
			btnSave.FlatStyle = FlatStyle.Flat;
			btnSave.Font = new Font("Arial", 13f);
			btnSave.ForeColor = Color.White;
			btnSave.ImageAlign = ContentAlignment.MiddleLeft;
			btnSave.Location = new Point(575, 0);
			btnSave.Name = "btnSave";
			btnSave.Size = new Size(65, 40);
			btnSave.TabIndex = 79;
			btnSave.UseVisualStyleBackColor = false;
			btnSave.Click += BtnSaveClick;
			btnCancel.BackColor = Color.Transparent;
			btnCancel.BackgroundImage = (Image)resources.GetObject("btnCancel.BackgroundImage");
			btnCancel.BackgroundImageLayout = ImageLayout.Center;
			btnCancel.Cursor = Cursors.Hand;
			btnCancel.Dock = DockStyle.Left;
			btnCancel.FlatAppearance.BorderSize = 0;
			btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
			btnCancel.FlatStyle = FlatStyle.Flat;
			btnCancel.Font = new Font("Arial", 13f);
			btnCancel.ForeColor = Color.White;
			btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
			btnCancel.Location = new Point(0, 0);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(65, 40);
			btnCancel.TabIndex = 78;
			btnCancel.UseVisualStyleBackColor = false;
			btnCancel.Click += BtnCancelClick;
			pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
			pnlHeader.Controls.Add(lblTitle);
			pnlHeader.Dock = DockStyle.Top;
			pnlHeader.Location = new Point(0, 0);
			pnlHeader.Name = "pnlHeader";
			pnlHeader.Size = new Size(640, 54);
			pnlHeader.TabIndex = 64;
			lblTitle.AutoSize = true;
			lblTitle.Font = new Font("Arial", 16f);
			lblTitle.ForeColor = Color.White;
			lblTitle.Location = new Point(21, 12);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(152, 25);
			lblTitle.TabIndex = 24;
			lblTitle.Text = "Hybrid+ Filters";
			btnRemove.BackColor = Color.FromArgb(0, 114, 198);
			btnRemove.Cursor = Cursors.Hand;
			btnRemove.FlatAppearance.BorderSize = 0;
			btnRemove.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
			btnRemove.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
			btnRemove.FlatStyle = FlatStyle.Flat;
			btnRemove.Font = new Font("Arial", 10f);
			btnRemove.ForeColor = Color.White;
			btnRemove.Location = new Point(472, 161);
			btnRemove.Name = "btnRemove";
			btnRemove.Size = new Size(150, 38);
			btnRemove.TabIndex = 63;
			btnRemove.Text = "Remove";
			btnRemove.UseVisualStyleBackColor = false;
			btnRemove.Click += BtnRemoveClick;
			btnEditFilter.BackColor = Color.FromArgb(0, 114, 198);
			btnEditFilter.Cursor = Cursors.Hand;
			btnEditFilter.FlatAppearance.BorderSize = 0;
			btnEditFilter.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
			btnEditFilter.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
			btnEditFilter.FlatStyle = FlatStyle.Flat;
			btnEditFilter.Font = new Font("Arial", 10f);
			btnEditFilter.ForeColor = Color.White;
			btnEditFilter.Location = new Point(472, 116);
			btnEditFilter.Name = "btnEditFilter";
			btnEditFilter.Size = new Size(150, 38);
			btnEditFilter.TabIndex = 62;
			btnEditFilter.Text = "Edit Filter";
			btnEditFilter.UseVisualStyleBackColor = false;
			btnEditFilter.Click += BtnEditFilterClick;
			btnAddFile.BackColor = Color.FromArgb(0, 114, 198);
			btnAddFile.Cursor = Cursors.Hand;
			btnAddFile.FlatAppearance.BorderSize = 0;
			btnAddFile.FlatAppearance.MouseDownBackColor = Color.FromArgb(43, 144, 219);
			btnAddFile.FlatAppearance.MouseOverBackColor = Color.FromArgb(43, 144, 219);
			btnAddFile.FlatStyle = FlatStyle.Flat;
			btnAddFile.Font = new Font("Arial", 10f);
			btnAddFile.ForeColor = Color.White;
			btnAddFile.Location = new Point(472, 72);
			btnAddFile.Name = "btnAddFile";
			btnAddFile.Size = new Size(150, 38);
			btnAddFile.TabIndex = 61;
			btnAddFile.Text = "Add Filter";
			btnAddFile.UseVisualStyleBackColor = false;
			btnAddFile.Click += BtnAddFileClick;
			gvPaths.AllowDrop = true;
			gvPaths.AllowUserToAddRows = false;
			gvPaths.AllowUserToDeleteRows = false;
			gvPaths.AllowUserToResizeColumns = false;
			gvPaths.AllowUserToResizeRows = false;
			gvPaths.BackgroundColor = Color.White;
			gvPaths.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			gridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			gridHeaderStyle.BackColor = SystemColors.Control;
			gridHeaderStyle.Font = new Font("Segoe UI", 14f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
			gridHeaderStyle.ForeColor = SystemColors.WindowText;
			gridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
			gridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
			gridHeaderStyle.WrapMode = DataGridViewTriState.True;
			gvPaths.ColumnHeadersDefaultCellStyle = gridHeaderStyle;
			gvPaths.ColumnHeadersHeight = 28;
			gvPaths.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			gvPaths.Columns.AddRange(new DataGridViewColumn[] {
            Rule});
			gvPaths.EditMode = DataGridViewEditMode.EditProgrammatically;
			gvPaths.EnableHeadersVisualStyles = false;
			gvPaths.ImeMode = ImeMode.NoControl;
			gvPaths.Location = new Point(16, 72);
			gvPaths.Name = "gvPaths";
			gvPaths.RowHeadersVisible = false;
			gvPaths.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gvPaths.Size = new Size(450, 311);
			gvPaths.TabIndex = 40;
			gvPaths.RowsRemoved += gvPaths_RowsRemoved;
			gvPaths.SelectionChanged += gvPaths_SelectionChanged;
			Rule.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Rule.DataPropertyName = "Path";
			Rule.HeaderText = "Path";
			Rule.Name = "Rule";
			Rule.ReadOnly = true;
			pnlShellLoader.BackColor = Color.FromArgb(0, 114, 198);
			pnlShellLoader.Controls.Add(panel9);
			pnlShellLoader.Location = new Point(392, 540);
			pnlShellLoader.Name = "pnlShellLoader";
			pnlShellLoader.Size = new Size(200, 120);
			pnlShellLoader.TabIndex = 9;
			panel9.BackColor = Color.White;
			panel9.Controls.Add(ImgLoader);
			panel9.Controls.Add(lblLoader);
			panel9.Location = new Point(4, 4);
			panel9.Name = "panel9";
			panel9.Size = new Size(192, 112);
			panel9.TabIndex = 0;
			ImgLoader.BackgroundImageLayout = ImageLayout.Center;
			ImgLoader.Image = (Image)resources.GetObject("ImgLoader.Image");
			ImgLoader.Location = new Point(58, 12);
			ImgLoader.Name = "ImgLoader";
			ImgLoader.Padding = new Padding(8, 5, 0, 0);
			ImgLoader.Size = new Size(64, 64);
			ImgLoader.SizeMode = PictureBoxSizeMode.Zoom;
			ImgLoader.TabIndex = 1;
			ImgLoader.TabStop = false;
			lblLoader.BackColor = Color.White;
			lblLoader.Font = new Font("Arial", 10f);
			lblLoader.ForeColor = Color.FromArgb(51, 51, 51);
			lblLoader.Location = new Point(1, 90);
			lblLoader.Name = "lblLoader";
			lblLoader.Size = new Size(190, 22);
			lblLoader.TabIndex = 0;
			lblLoader.Text = "Loading...";
			lblLoader.TextAlign = ContentAlignment.MiddleCenter;
			openFileDialog1.FileName = "openFileDialog1";
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(816, 672);
			Controls.Add(pnlShellLoader);
			Controls.Add(pnlMain);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Margin = new Padding(4, 2, 4, 2);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "HybridFilters";
			ShowInTaskbar = false;
			Text = "Dalvonia";
			Shown += HybridFiltersShown;
			pnlMain.ResumeLayout(false);
			pnlFooter.ResumeLayout(false);
			pnlHeader.ResumeLayout(false);
			pnlHeader.PerformLayout();
			((ISupportInitialize)gvPaths).EndInit();
			pnlShellLoader.ResumeLayout(false);
			panel9.ResumeLayout(false);
			((ISupportInitialize)ImgLoader).EndInit();
			ResumeLayout(false);
		}
		private Thread _populateFiltersThread;
		private Thread _saveFiltersThread;
		private IContainer components;
		private Panel pnlMain;
		private Button btnRemove;
		private Button btnEditFilter;
		private Button btnAddFile;
		private DataGridView gvPaths;
		private Panel pnlHeader;
		private Label lblTitle;
		private Panel pnlFooter;
		private Button btnSave;
		private Button btnCancel;
		private DataGridViewTextBoxColumn Rule;
		private OpenFileDialog openFileDialog1;
		private FolderBrowserDialog folderBrowserDialog1;
		private ToolTip toolTip1;
		private Panel pnlShellLoader;
		private Panel panel9;
		private PictureBox ImgLoader;
		private Label lblLoader;
		private Dictionary<ulong, HybridFilter> _filtersList;
		private string AllSelections = "";
	}
}
