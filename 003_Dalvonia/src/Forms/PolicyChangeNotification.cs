/*
 * Shows a fixed-size, themed dialog whose message is chosen by a Mode value, with an Open Console
 * button and a Cancel button. The constructor builds the designer controls, then sets fonts,
 * mode-specific text and button positions, sizes the window around the panel, and applies theme
 * colors and border styling. The form subscribes to the static ThemeChanged event to recolor
 * itself on each change, and Dispose removes that subscription.
 */
using Dalvonia.Theme;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
	public class PolicyChangeNotification : Form
	{
		public enum Mode
		{
			ModeDataSelection,
			ModeSettings,
			ModeOCR,
			ModeSQL,
		}

		/// <summary>
		/// Read only by the Open Console click handler; the constructor sets it after all init
		/// steps, which use the constructor argument instead.
		/// </summary>
		private Mode _currentMode = Mode.ModeDataSelection;

		public PolicyChangeNotification(Mode mode)
		{
			InitializeComponent();
			this.InitFormFonts();
			this.InitMainPanel(mode);
			this.InitForm();
			this.LoadColors();			
			// Assigned last, but nothing earlier in the constructor reads this field.
			this._currentMode = mode;

			// Init borders & titlebar color based on Theme. has to happen after InitializeComponent and the other init methods
			FormBorderHelper.ApplyTheme(
				this,
				ThemeLoader.GetColor(ColorIds.Light_Bk_Color),
				ThemeLoader.GetColor(ColorIds.Light_Fore_Color),
				Policy.IsLightTheme() ? 0 : 1
			);

			// The event is static, so the form stays referenced from it until Dispose
			// unsubscribes.
			ThemeLoader.ThemeChanged += this.OnThemeChanged;
		}

		/// <summary>
		/// Reapplies the border and title bar theme, then the generic recoloring, then this form's
		/// own control colors; LoadColors runs last so its button colors are the ones left in
		/// place.
		/// </summary>
		private void OnThemeChanged(object sender, EventArgs e)
		{
			// Change auto-adaptable controls colors
			FormBorderHelper.ApplyTheme(
				 this,
				 ThemeLoader.GetColor(ColorIds.Light_Bk_Color),
				 ThemeLoader.GetColor(ColorIds.Light_Fore_Color),
				 Policy.IsLightTheme() ? 0 : 1
			 );
			ThemeLoader.ChangeControlColors(this);

			// Change non-auto-adaptable controls (only for this form)
			this.LoadColors();

		}

		/// <summary>
		/// Sets colors on the form, panel, label and buttons that the designer code hardcodes,
		/// replacing those literal values with theme values.
		/// </summary>
		private void LoadColors()
		{
			BackColor = ThemeLoader.GetColor(ColorIds.Light_Bk_Color);                    // Background color
			ForeColor = ThemeLoader.GetColor(ColorIds.Light_Fore_Color);                  // Text color

			this.pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.Light_Bk_Color);
			this.pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.Light_Fore_Color);

			// The policy information text
			this.lblInfo.BackColor = ThemeLoader.GetColor(ColorIds.Light_Bk_Color);
			this.lblInfo.ForeColor = ThemeLoader.GetColor(ColorIds.Light_Fore_Color);

			// The "Open Console" and "Cancel" Buttons
			this.btnOpenConsole.BackColor = ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_Normal);
			this.btnOpenConsole.ForeColor = ThemeLoader.GetColor(ColorIds.btn_Console_TextColor_Normal);
			this.btnOpenConsole.FlatAppearance.MouseOverBackColor =  ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_Over);
			this.btnOpenConsole.FlatAppearance.MouseDownBackColor =  ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_ActiveTab);

			this.btnCancel.BackColor = ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_Normal);
			this.btnCancel.ForeColor = ThemeLoader.GetColor(ColorIds.btn_Console_TextColor_Normal);
			this.btnCancel.FlatAppearance.MouseOverBackColor =  ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_Over);
			this.btnCancel.FlatAppearance.MouseDownBackColor =  ThemeLoader.GetColor(ColorIds.btn_Console_BkColor_ActiveTab);
		}

        private void InitFormFonts()
        {
            // All three controls get the same family at 10 points, replacing the designer's Arial.
            string fontFamily = GHelper.GetFont();
            this.lblInfo.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnOpenConsole.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnCancel.Font = new Font(fontFamily, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        private void InitForm()
		{
			// The resource lookup's result is cast to Icon, so a non-Icon result throws here.
			this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
			this.ShowInTaskbar = false;
			this.Text = GHelper.GetResourceString("APP_TITLE", true);
			this.Width = this.pnlMain.Width;
			this.Height = this.pnlMain.Height;
			// Border thickness is the outer size minus the client area; adding it back makes the
			// client area match the panel's 400x176 size.
			int borderHeight = this.Height - this.ClientRectangle.Height;
			int borderWidth = this.Width - this.ClientRectangle.Width;
			this.Width += borderWidth;
			this.Height += borderHeight;
			this.pnlMain.AutoSize = false;
			this.pnlMain.Left = this.ClientRectangle.Left;
			this.pnlMain.Top = this.ClientRectangle.Top;
			this.pnlMain.Visible = true;
		}

		/// <summary>
		/// Text is set before the positions are computed, but the positions use only the widths of
		/// the panel, label and Cancel button.
		/// </summary>
		private void InitMainPanel(Mode mode)
		{
			switch (mode) {
				case Mode.ModeDataSelection:
					this.lblInfo.Text = GHelper.GetResourceString("IDS_CHANGE_DS_POLICY_ADMIN", true);
					break;

				case Mode.ModeSettings:
					this.lblInfo.Text = GHelper.GetResourceString("IDS_CHANGE_SETTINGS_POLICY_ADMIN", true);
					break;

				case Mode.ModeOCR:
					this.lblInfo.Text = GHelper.GetResourceString("IDS_CHANGE_OCR_POLICY_ADMIN", true);
					break;

				case Mode.ModeSQL:
					this.lblInfo.Text = GHelper.GetResourceString("IDS_CHANGE_SQL_POLICY_ADMIN", true);
					break;

				// An unlisted Mode leaves the designer's default label text.
				default:
					break;
			}
			this.btnCancel.Text = GHelper.GetResourceString("ID_CANCEL", true);
			this.btnOpenConsole.Text = GHelper.GetResourceString("IDS_OPEN_CONSOLE", true);

			// Centers the label and aligns the buttons with its edges: with a 400-wide panel and a
			// 320-wide label, Left = 200 - 160 = 40, Open Console goes to 40 and Cancel to 360 -
			// 130 = 230.
			this.lblInfo.Left = this.pnlMain.Width / 2 - this.lblInfo.Width / 2;
			this.btnOpenConsole.Left = this.lblInfo.Left;
			this.btnCancel.Left = this.lblInfo.Right - this.btnCancel.Width;
		}

		private void btnOpenConsole_Click(object sender, EventArgs e)
		{
			LinkBuilder instance = LinkBuilder.GetInstance();
			// Every listed mode opens the same link id; any other value opens nothing, but the
			// form still closes.
			switch (_currentMode) {
				case Mode.ModeDataSelection:
					instance.GoLinkId(309, "");
					break;
				case Mode.ModeSettings:
					instance.GoLinkId(309, "");
					break;
				case Mode.ModeOCR:
					instance.GoLinkId(309, "");
					break;
				case Mode.ModeSQL:
					instance.GoLinkId(309, "");
					break;
				default:
					break;
			}
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Unsubscribing from the static ThemeChanged event here keeps the handler from running on
		/// a disposed form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				ThemeLoader.ThemeChanged -= this.OnThemeChanged;
			}
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOpenConsole = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			base.SuspendLayout();
			this.pnlMain.BackColor = System.Drawing.Color.White;
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOpenConsole);
			this.pnlMain.Controls.Add(this.lblInfo);
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(400, 176);
			this.pnlMain.TabIndex = 0;
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 10f);
			this.btnCancel.ForeColor = System.Drawing.Color.White;
			this.btnCancel.Location = new System.Drawing.Point(230, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(130, 40);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnOpenConsole.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnOpenConsole.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOpenConsole.FlatAppearance.BorderSize = 0;
			this.btnOpenConsole.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnOpenConsole.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnOpenConsole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOpenConsole.Font = new System.Drawing.Font("Arial", 10f);
			this.btnOpenConsole.ForeColor = System.Drawing.Color.White;
			this.btnOpenConsole.Location = new System.Drawing.Point(40, 120);
			this.btnOpenConsole.Name = "btnOpenConsole";
			this.btnOpenConsole.Size = new System.Drawing.Size(130, 40);
			this.btnOpenConsole.TabIndex = 1;
			this.btnOpenConsole.Text = "Open Console";
			this.btnOpenConsole.UseVisualStyleBackColor = false;
			this.btnOpenConsole.Click += new System.EventHandler(this.btnOpenConsole_Click);
			this.lblInfo.Font = new System.Drawing.Font("Arial", 10f);
			this.lblInfo.Location = new System.Drawing.Point(40, 20);
			this.lblInfo.MaximumSize = new System.Drawing.Size(320, 80);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(320, 80);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Changing data selection can only be done online.";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(389, 175);
			base.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "PolicyChangeNotification";
			this.ShowInTaskbar = false;
			this.Text = "Dalvonia";
			this.pnlMain.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Stays null because InitializeComponent never creates it, so the null check in Dispose
		/// skips it.
		/// </summary>
		private IContainer components;

        private Panel pnlMain;

        private Label lblInfo;

		private Button btnOpenConsole;

		private Button btnCancel;
	}
}
