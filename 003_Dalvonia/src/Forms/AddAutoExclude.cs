/*
 * Lets the user enter or pick a file or folder path with a description and adds it as an exclusion
 * to the auto-exclude XML file. The constructor swaps in the global font and localized texts, then
 * colours the controls from the current theme. It stays subscribed to ThemeLoader.ThemeChanged
 * until Dispose removes the handler. On Add, the rule is turned into an Item element under the
 * Data root, and the file is saved. The Preferences form is then told to reload its list, and a
 * backup run is restarted when a backup manager exists and the activation state is ActivatedPaid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using ZetaLongPaths;



using Dalvonia.Theme;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Dalvonia.Forms
{
	public partial class AddAutoExclude : Form
	{
		#region Constructor Area
		/// <summary>
		/// The Preferences form passed in is kept so that a successful Add can call its
		/// LoadAutoExclude to refresh the rule list.
		/// </summary>
		public AddAutoExclude(Preferences parentform)
		{
			InitializeComponent();

			// The designer fonts are replaced by the global font at the same sizes: 16 for the
			// title and 10 for the labels and buttons. The two text boxes keep their designer
			// font.
			string GlobalFontName = GHelper.GetFont();
			this.ShowInTaskbar = false;
			lblTitle.Font = new System.Drawing.Font(GlobalFontName, 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			lblRule.Font = new System.Drawing.Font(GlobalFontName, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			lblDesc.Font = new System.Drawing.Font(GlobalFontName, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

			btnAutoExcludeSave.Font = new System.Drawing.Font(GlobalFontName, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			btnAddFolder.Font = new System.Drawing.Font(GlobalFontName, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			btnAddFile.Font = new System.Drawing.Font(GlobalFontName, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

			this._ParentForm = parentform;

			//SET FORM TEXT AND ICON
			this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
			// The designer title text is overwritten here, so the window caption always comes from
			// the APP_TITLE resource.
			this.Text = GHelper.GetResourceString("APP_TITLE", true);

			this.lblRule.Text = GHelper.GetResourceString("RULE", true);
			this.lblDesc.Text = GHelper.GetResourceString("DESC", true);
			this.btnAutoExcludeSave.Text = GHelper.GetResourceString("ADD_BUTTON", true);
			this.btnAddFolder.Text = GHelper.GetResourceString("ADD_FOLDER", true);
			this.btnAddFile.Text = GHelper.GetResourceString("ADD_FILE", true);

			this.lblTitle.Text = GHelper.GetResourceString("ADD_RULE", true);

			// The title bar style follows Policy.IsLightTheme, so the caption matches the light or
			// dark palette used for the body.
			FormBorderHelper.ApplyTheme(this,
				ThemeLoader.GetColor(ColorIds.FormBackColor),
				ThemeLoader.GetColor(ColorIds.LoginClassicFormText),
				(Policy.IsLightTheme()
					? FormBorderHelper.TitleBarTheme.Light
					: FormBorderHelper.TitleBarTheme.Dark));

			// LoadColors must run after InitializeComponent, because it overwrites the fixed
			// designer colours with theme colours.
			this.LoadColors();

			// ThemeChanged is a static event, so it holds a reference to this form until Dispose
			// unsubscribes the same handler.
			ThemeLoader.ThemeChanged += OnThemeChanged;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Reapplies the title bar, then the generic control colours, and then LoadColors last. The
		/// form's own colour choices must override the generic ones, so swapping these steps would
		/// leave the generic palette on the buttons and header.
		/// </summary>
		private void OnThemeChanged(object sender, EventArgs e)
		{
			FormBorderHelper.ApplyTheme(this,
				ThemeLoader.GetColor(ColorIds.FormBackColor),
				ThemeLoader.GetColor(ColorIds.LoginClassicFormText),
				Policy.IsLightTheme()
					? FormBorderHelper.TitleBarTheme.Light
					: FormBorderHelper.TitleBarTheme.Dark);

			ThemeLoader.ChangeControlColors(this);
			this.LoadColors();
		}

		/// <summary>
		/// Reads every colour from ThemeLoader each time, so calling it again after a theme switch
		/// fully repaints the form. The three buttons share one set of colour ids.
		/// </summary>
		private void LoadColors()
		{
			this.BackColor = ThemeLoader.GetColor(ColorIds.FormBackColor);
			this.ForeColor = ThemeLoader.GetColor(ColorIds.LoginClassicFormText);

			this.txtAutoExcludeRule.BackColor = ThemeLoader.GetColor(ColorIds.RubyTextBoxBackColor);
			this.txtAutoExcludeRule.ForeColor = ThemeLoader.GetColor(ColorIds.LoginTextBoxForeColor);

			this.txtDesc.BackColor = ThemeLoader.GetColor(ColorIds.RubyTextBoxBackColor);
			this.txtDesc.ForeColor = ThemeLoader.GetColor(ColorIds.LoginTextBoxForeColor);

			this.pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.BackupSupportPanelsBackColor);
			this.lblTitle.ForeColor = ThemeLoader.GetColor(ColorIds.TopPanelForeColor);

			this.btnAutoExcludeSave.BackColor = ThemeLoader.GetColor(ColorIds.RubyRegisterButtonBackColor);
			this.btnAutoExcludeSave.ForeColor = ThemeLoader.GetColor(ColorIds.RubyLoginButtonForeColor);
			this.btnAutoExcludeSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginOverBackColor);
			this.btnAutoExcludeSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginDownBackColor);

			this.btnAddFolder.BackColor = ThemeLoader.GetColor(ColorIds.RubyRegisterButtonBackColor);
			this.btnAddFolder.ForeColor = ThemeLoader.GetColor(ColorIds.RubyLoginButtonForeColor);
			this.btnAddFolder.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginOverBackColor);
			this.btnAddFolder.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginDownBackColor);

			this.btnAddFile.BackColor = ThemeLoader.GetColor(ColorIds.RubyRegisterButtonBackColor);
			this.btnAddFile.ForeColor = ThemeLoader.GetColor(ColorIds.RubyLoginButtonForeColor);
			this.btnAddFile.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginOverBackColor);
			this.btnAddFile.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.RubyLoginDownBackColor);

			this.pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.PreferencesFooterBackColor);
		}
		#endregion

		#region Button Events
		private void btnAutoExcludeSave_Click(object sender, EventArgs e)
		{
			// An empty rule closes the form without touching the XML file.
			if (string.IsNullOrEmpty(txtAutoExcludeRule.Text)) { Close(); return; }
			// Any rule containing '*' or '?' gets a warning and the form stays open for editing,
			// so nothing is written.
			if (txtAutoExcludeRule.Text.Contains("*") || txtAutoExcludeRule.Text.Contains("?"))
			{
				GHelper.GMessageBox(GHelper.GetResourceString("IDS_INVALID_AE_RULE", true), GHelper.GetResourceString("APP_TITLE", true),
				   MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			XmlDocument xmlDocAutoExclude = new XmlDocument();
			try
			{
				// On first use the file is created with an empty Data root and saved, so the Load
				// that follows always finds a document with that root. If creating or loading
				// fails, the error is logged and the method returns, leaving the form open and the
				// file unchanged.
				if (!ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx))
				{
					XmlElement xmlElem_Data = xmlDocAutoExclude.CreateElement("Data");
					xmlDocAutoExclude.AppendChild(xmlElem_Data);
					Settings.SaveXml(xmlDocAutoExclude, _settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx);
				}
				xmlDocAutoExclude.Load(_settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx);
			}
			catch (Exception ex)
			{
				CoreStaticMembers.ologger.LogError("Exception when xmlDocAutoExclude.Load : " + ex);
				return;
			}

			// The Data root gets each new Item appended at its end.
			XmlNode dataNode = xmlDocAutoExclude.SelectSingleNode("Data");
			XmlElement itemElem = xmlDocAutoExclude.CreateElement("Item");
			if (txtAutoExcludeRule.Text.Contains("*."))
			{
				int indexIsPathOrWildcard = txtAutoExcludeRule.Text.LastIndexOf("\\");
				XmlAttribute attPath = xmlDocAutoExclude.CreateAttribute("path");
				attPath.Value = txtAutoExcludeRule.Text.Substring(0, indexIsPathOrWildcard + 1);
				itemElem.Attributes.Append(attPath);
				XmlAttribute attMask = xmlDocAutoExclude.CreateAttribute("mask");
				attMask.Value = txtAutoExcludeRule.Text.Substring(indexIsPathOrWildcard + 1);
				itemElem.Attributes.Append(attMask);
				XmlAttribute attType = xmlDocAutoExclude.CreateAttribute("type");
				attType.Value = "0";
				itemElem.Attributes.Append(attType);
				XmlAttribute attIncludeSub = xmlDocAutoExclude.CreateAttribute("includeSub");
				attIncludeSub.Value = "0";
				itemElem.Attributes.Append(attIncludeSub);
			}
			else // check folder
			{
				try
				{
					// For a path that exists as a directory, the stored path always ends with a
					// separator and type and includeSub are both "1". For example, "C:\Temp" is
					// saved as "C:\Temp\".
					if ((ZlpIOHelper.GetFileAttributes(txtAutoExcludeRule.Text) & FileAttributes.Directory) == FileAttributes.Directory)
					{
						XmlAttribute attPath = xmlDocAutoExclude.CreateAttribute("path");
						if (txtAutoExcludeRule.Text.EndsWith(@"\")) attPath.Value = txtAutoExcludeRule.Text;
						else attPath.Value = txtAutoExcludeRule.Text + Path.DirectorySeparatorChar;
						itemElem.Attributes.Append(attPath);
						XmlAttribute attType = xmlDocAutoExclude.CreateAttribute("type");
						attType.Value = "1";
						itemElem.Attributes.Append(attType);
						XmlAttribute attIncludeSub = xmlDocAutoExclude.CreateAttribute("includeSub");
						attIncludeSub.Value = "1";
						itemElem.Attributes.Append(attIncludeSub);
					}
					else
					{
						// For an existing path that is not a directory, the text is stored
						// unchanged with type and includeSub "0".
						XmlAttribute attPath = xmlDocAutoExclude.CreateAttribute("path");
						attPath.Value = txtAutoExcludeRule.Text;
						itemElem.Attributes.Append(attPath);
						XmlAttribute attType = xmlDocAutoExclude.CreateAttribute("type");
						attType.Value = "0";
						itemElem.Attributes.Append(attType);
						XmlAttribute attIncludeSub = xmlDocAutoExclude.CreateAttribute("includeSub");
						attIncludeSub.Value = "0";
						itemElem.Attributes.Append(attIncludeSub);
					}
				}
				catch
				{
					// This branch runs when the attribute lookup throws, and it guesses the kind
					// from the last backslash-separated segment. For example, "D:\Docs\report.txt"
					// has a dot, so it is stored as a file with type 0. "D:\Docs\Old" has none, so
					// it becomes the folder "D:\Docs\Old\" with type 1. A folder named like "v1.2"
					// is therefore stored as a file.
					string[] elements = txtAutoExcludeRule.Text.ToString().Split('\\');
					if (elements[elements.Length - 1].ToString().Contains("."))
					{
						XmlAttribute attPath = xmlDocAutoExclude.CreateAttribute("path");
						attPath.Value = txtAutoExcludeRule.Text;
						itemElem.Attributes.Append(attPath);
						XmlAttribute attType = xmlDocAutoExclude.CreateAttribute("type");
						attType.Value = "0";
						itemElem.Attributes.Append(attType);
						XmlAttribute attIncludeSub = xmlDocAutoExclude.CreateAttribute("includeSub");
						attIncludeSub.Value = "0";
						itemElem.Attributes.Append(attIncludeSub);
					}
					else
					{
						XmlAttribute attPath = xmlDocAutoExclude.CreateAttribute("path");
						if (txtAutoExcludeRule.Text.EndsWith(@"\")) attPath.Value = txtAutoExcludeRule.Text;
						else attPath.Value = txtAutoExcludeRule.Text + Path.DirectorySeparatorChar;
						itemElem.Attributes.Append(attPath);
						XmlAttribute attType = xmlDocAutoExclude.CreateAttribute("type");
						attType.Value = "1";
						itemElem.Attributes.Append(attType);
						XmlAttribute attIncludeSub = xmlDocAutoExclude.CreateAttribute("includeSub");
						attIncludeSub.Value = "1";
						itemElem.Attributes.Append(attIncludeSub);
					}
				}
			}
			// Every branch ends here: the description and exclude="1" are added to every Item. No
			// check is made for an identical rule already in the file, so adding it again appends
			// a second Item.
			XmlAttribute attDesc = xmlDocAutoExclude.CreateAttribute("Desc");
			attDesc.Value = txtDesc.Text;
			itemElem.Attributes.Append(attDesc);
			XmlAttribute attExclude = xmlDocAutoExclude.CreateAttribute("exclude");
			attExclude.Value = "1";
			itemElem.Attributes.Append(attExclude);
			dataNode.AppendChild(itemElem);
			Settings.SaveXml(xmlDocAutoExclude, _settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx);

			// The file is already saved, so a failed reload is only logged and the form still
			// closes.
			var result = _ParentForm.LoadAutoExclude();
			if (result != Preferences.LoadAutoExcludeError.Success)
			{
				CoreStaticMembers.ologger.LogError("Failed loading auto exclude objects: " + result.ToString());
			}

			// Each case aborts the current run and starts a Manual scan so that the new exclusion
			// takes effect. A Working run is started again immediately. A Paused run is restarted
			// and then paused again to keep its paused state. Any other status just gets the
			// restart.
			if (DalvoniaGUI.oBackupManager != null && Settings.GetInstance()._State == Settings.ActivationState.ActivatedPaid)
			{
				if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Working)
				{
					DalvoniaGUI.oBackupManager.vAbortbackup(false);
					DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Manual, true);
					DalvoniaGUI.oBackupManager.vStartBackupNow();
				}
				else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused)
				{
					DalvoniaGUI.oBackupManager.vAbortbackup(false);
					DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Manual, false);
					DalvoniaGUI.oBackupManager.vPauseBackup();
				}
				else
				{
					DalvoniaGUI.oBackupManager.vAbortbackup(false);
					DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Manual, false);
				}
			}
			Close();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape closes the dialog without saving, and the key is still passed on to the base
			// handler.
			if (keyData == Keys.Escape)
			{
				this.Close();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		/// <summary>
		/// Opens a folder picker. The chosen path is expanded to its long name and stripped of the
		/// long-path prefix before it fills the rule box. Nothing is saved until Add is pressed.
		/// </summary>
		private void btnAddFolder_Click(object sender, EventArgs e)
		{
			CommonOpenFileDialog dialog = new CommonOpenFileDialog();
			dialog.IsFolderPicker = true;
			if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
			{
				string SelectedFolder = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dialog.FileName));
				txtAutoExcludeRule.Text = SelectedFolder;
			}
		}
		/// <summary>
		/// Opens a file picker that starts on the Desktop. Errors while setting the start folder
		/// are swallowed so the dialog still opens. The chosen file path is normalised the same way
		/// as in btnAddFolder_Click.
		/// </summary>
		private void btnAddFile_Click(object sender, EventArgs e)
		{
			CommonOpenFileDialog dialog = new CommonOpenFileDialog();
			try
			{
				dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				dialog.IsFolderPicker = false;
			}
			catch { }
			if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
			{
				string SelectedFile = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(dialog.FileName));
				txtAutoExcludeRule.Text = SelectedFile;
			}
		}
		#endregion

		#region Declarations Area
		/// <summary>
		/// The Settings instance is taken when the form is created, and it supplies
		/// AutoExcludeXMLPathEx for every read and write in btnAutoExcludeSave_Click.
		/// </summary>
		Settings _settingsObj = Settings.GetInstance();

		// form declaration
		Preferences _ParentForm;
		#endregion
	}
}
