using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using DalvoniaSharedLib;

namespace Dalvonia.Forms
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public partial class About : Form
	{
		#region "Initialization"
		/// <summary>
		/// Each step relies on the one before it: LoadColors and InitFormFonts need the controls
		/// that InitializeComponent creates, and InitForm sizes the window from pnlMain.Size.
		/// </summary>
		public About()
		{
			InitializeComponent();
	        LoadColors();
	        InitFormFonts();
			InitForm();
			InitMainPanel();
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.FormBackColor), ThemeLoader.GetColor(ColorIds.FormForeColor), Policy.IsLightTheme() ? 0 : 1);
            this.StartPosition = FormStartPosition.CenterScreen;
            // Centers the window on the primary working area; for example, a 1920x1040 area and a
            // 516-pixel-wide form give x = (1920 - 516) / 2 = 702.
            this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
            ThemeLoader.ThemeChanged += OnThemeChanged;
		}

	    /// <summary>
	    /// ChangeControlColors runs first and LoadColors last, so the form's own color choices
	    /// overwrite whatever the generic pass assigned.
	    /// </summary>
	    private void OnThemeChanged(object sender, EventArgs e)
	    {
	        // The last argument is 0 for a light theme and 1 otherwise, the same flag the
	        // constructor passes.
	        FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.FormBackColor), ThemeLoader.GetColor(ColorIds.FormForeColor), Policy.IsLightTheme() ? 0 : 1);
	        ThemeLoader.ChangeControlColors(this);
	        LoadColors();
	    }

	    /// <summary>
	    /// Called at construction and again on every theme change, so each control whose color
	    /// depends on the theme has to be set here, not only in the designer.
	    /// </summary>
	    void LoadColors()
	    {
	        BackColor = ThemeLoader.GetColor(ColorIds.FormBackColor);
	        ForeColor = ThemeLoader.GetColor(ColorIds.FormForeColor);
	        pnlMain.BackColor            = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        pnlMain.ForeColor            = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblProdectNameTitle.BackColor= ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblProdectNameTitle.ForeColor= ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblProductNameInfo.BackColor = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblProductNameInfo.ForeColor = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblBuildNoTitle.BackColor    = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblBuildNoTitle.ForeColor    = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblBuildNoInfo.BackColor     = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblBuildNoInfo.ForeColor     = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblEmailTitle.BackColor      = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblEmailTitle.ForeColor      = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblEmail.BackColor			 = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblEmail.ForeColor			 = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblCompanyINfo.BackColor     = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblCompanyINfo.ForeColor     = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lblCopyrights.BackColor      = ThemeLoader.GetColor( ColorIds.FormBackColor  );
	        lblCopyrights.ForeColor      = ThemeLoader.GetColor( ColorIds.FormForeColor  );
	        lnkMain.LinkColor            = ThemeLoader.GetColor( ColorIds.LinkColor      );
	        lnkMain.VisitedLinkColor     = ThemeLoader.GetColor( ColorIds.VisitedLinkColor);
	        lnkPower.LinkColor           = ThemeLoader.GetColor( ColorIds.LinkColor      );
	        lnkPower.VisitedLinkColor    = ThemeLoader.GetColor( ColorIds.VisitedLinkColor);
	        pnlHeader.BackColor          = ThemeLoader.GetColor( ColorIds.FormHeaderColor);
	        lblAboutTitle.ForeColor      = ThemeLoader.GetColor( ColorIds.FormHeaderForeColor );
	        pnlFooter.BackColor          = ThemeLoader.GetColor( ColorIds.FormFooterColor);
	        btnDone.ForeColor            = ThemeLoader.GetColor( ColorIds.FormFooterForeColor );
	        btnDone.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor( ColorIds.FormButtonMouseOverColor);
            btnDone.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor( ColorIds.FormFooterColor);
            // Reloads the logo through the same resource lookup that InitMainPanel uses.
            imgAWSLogo.Image = (System.Drawing.Image)GHelper.GetResourceImage("AWS_LOGO", this);
        }
		/// <summary>
		/// Only these five controls get the configured font family. The other labels keep the fonts
		/// set in the designer.
		/// </summary>
		void InitFormFonts()
		{
            string fontType = GHelper.GetFont();
            pnlMain.Font        = new Font( fontType, (float)10, FontStyle.Regular, System.Drawing.GraphicsUnit.Point );
            lblCopyrights.Font  = new Font( fontType, (float)8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point );
            lnkPower.Font       = new Font( fontType, (float)9, FontStyle.Regular, System.Drawing.GraphicsUnit.Point );
            lnkMain.Font        = new Font( fontType, 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            lblAboutTitle.Font  = new Font( fontType, (float)(16), FontStyle.Regular, System.Drawing.GraphicsUnit.Point );
		}

		void InitForm()
		{
			// Set the title Text
            this.Text = GHelper.GetResourceString("APP_TITLE");
            this.Icon = (System.Drawing.Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

			// Set the form size
			this.Size = pnlMain.Size;
			// Sizing the form to the panel leaves the client area smaller by the border and
			// caption. Adding those differences back makes the client area exactly match the
			// panel. For example, with a 16x39 frame, 500x300 becomes 516x339 and the client area
			// is 500x300.
			int diffHeight		= this.Height - this.ClientRectangle.Height;
			int diffWidth		= this.Width  - this.ClientRectangle.Width;
			this.Width          = this.Width  + diffWidth;
			this.Height         = this.Height + diffHeight;

			// Position the sub panel
			pnlMain.Location= new Point( 0, 0 );
		}
		
		void InitMainPanel()
		{
			Settings settingsObj	= Settings.GetInstance();
			LinkBuilder link		= LinkBuilder.GetInstance();

            // A branded name is used only when branding is on and the name is non-empty. Otherwise
            // the product name comes from the app config.
            string productName = settingsObj._brandingVars.IsBranded == true && string.IsNullOrEmpty(settingsObj._brandingVars.ProductName) == false ?
                settingsObj._brandingVars.ProductName : (string)settingsObj.GetValue("AppConfig:ProductName", Settings.SettingsType.APPCONFIG);

            // Link id 308 is the same id the main link's click handler opens, so the shown text
            // and the target come from the same source when branded.
            string siteUrl = settingsObj._brandingVars.IsBranded == true && string.IsNullOrEmpty(link.GetBrandedLink(308)) == false ?
                link.GetBrandedLink(308) : (string)settingsObj.GetValue("AppConfig:About_Site_URL", Settings.SettingsType.APPCONFIG);

            lblAboutTitle.Text = GHelper.GetResourceString("ABOUT_TITLE");

            // An empty product name hides both the title and its value, leaving a gap in the
            // layout.
            if (!string.IsNullOrEmpty(productName))
            {
                lblProdectNameTitle.Text    = GHelper.GetResourceString("PRODUCT_NAME");
                lblProductNameInfo.Text     = productName;
                // This only works because the labels are AutoSize: setting Text first resizes the
                // title, so Right reflects its new width.
                lblProductNameInfo.Left     = lblProdectNameTitle.Right + 5;
                lblProdectNameTitle.Visible = true;
                lblProductNameInfo.Visible  = true;
            }
            else
            {
                lblProdectNameTitle.Visible = false;
                lblProductNameInfo.Visible  = false;
            }

            lblBuildNoTitle.Text            = GHelper.GetResourceString("BUILD_NUMBER");
            try
            {
                // Reads the version resource of the main executable under the root directory. Any
                // failure falls through to the catch, including a file with no version resource,
                // where a null FileVersion makes ToString throw.
                FileVersionInfo binaryVersion = FileVersionInfo.GetVersionInfo(settingsObj._DalvoniaPaths.RootDirectory + Settings.GetInstance().MainExecName);
                lblBuildNoInfo.Text         = binaryVersion.FileVersion.ToString();
            }
            catch (Exception)
            {
                lblBuildNoInfo.Text         = GHelper.GetResourceString("IDS_NOT_AVAILABLE");
            }
            lblBuildNoInfo.Left             = lblBuildNoTitle.Right + 5;
            lblCompanyINfo.Text             = GHelper.GetResourceString("ZENMEVIO");
            lnkMain.Text                    = siteUrl;
            lblCopyrights.Text              = GHelper.GetResourceString("COPYRIGHTS");

            if (Settings.GetInstance()._brandingVars.IsBranded == true
                && Settings.GetInstance()._brandingVars.brandType == BrandingVars.BrandType.ZENMEVIO)
            {
                lblCopyrights.Text         += " -";
                lnkPower.Text               = GHelper.GetResourceString("IDS_GPOWER");
                lnkPower.Visible            = true;
                lnkPower.Left				= lblCopyrights.Right - 2;
                lnkPower.Top                = lblCopyrights.Top;
            }
            else
            {
                lnkPower.Visible             = false;
            }
            btnDone.Image                   = (System.Drawing.Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);

            // OwnerDraw makes the ToolTip raise Draw instead of painting itself, so toolTip1_Draw
            // does all of the tooltip's rendering.
            toolTip1.OwnerDraw              = true;
            toolTip1.Draw                  += toolTip1_Draw;
            toolTip1.SetToolTip(btnDone, GHelper.GetResourceString("DONE"));

            // The email row shows AccountEmail for consumer activations and Email3 for any other
            // type. It is hidden when the chosen value is empty or the machine info cannot be
            // loaded from disk.
            MachineInfo mInfo		        = new MachineInfo();
            if (mInfo.bloadMachineInfoFromDisk())
            {
                if (mInfo.ActType == MachineInfo.ActivationType.CONSUMER)
                {
                    if (!string.IsNullOrEmpty(mInfo.AccountEmail))
                    {
                        lblEmailTitle.Text      = GHelper.GetResourceString("EMAIL") + ":";
                        lblEmail.Text           = mInfo.AccountEmail;
                        lblEmail.Left			= lblEmailTitle.Right + 5;
                    }
                    else
                    {
                        lblEmailTitle.Visible   = false;
                        lblEmail.Visible		= false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(mInfo.Email3) == false)
                    {
                        lblEmailTitle.Text      = GHelper.GetResourceString("EMAIL") + ":";
                        lblEmail.Text           = mInfo.Email3;
                        lblEmail.Left           = lblEmailTitle.Right + 5;
                    }
                    else
                    {
                        lblEmailTitle.Visible   = false;
                        lblEmail.Visible        = false;
                    }
                }
            }
            else
            {
                lblEmailTitle.Visible           = false;
                lblEmail.Visible                = false;
            }

            imgAWSLogo.Image = (System.Drawing.Image)GHelper.GetResourceImage("AWS_LOGO", this);
		}
        // custom draw for tooltip
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            // The border rectangle is shrunk by one pixel because DrawRectangle covers width + 1
            // by height + 1 pixels. The text box is inset 3 pixels at the sides and 2 at the top
            // and bottom.
            e.Graphics.FillRectangle( new SolidBrush( ThemeLoader.GetColor(ColorIds.ToolTipBackColor)), e.Bounds );
            e.Graphics.DrawRectangle( new Pen( ThemeLoader.GetColor(ColorIds.ToolTipBorderColor)), new Rectangle( e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1) );
            TextRenderer.DrawText( e.Graphics, e.ToolTipText, e.Font
                                 , new Rectangle( e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4 )
                                 // if foreclor param is removed color will erase text and
                                 // make it invisible
                                 , ThemeLoader.GetColor(ColorIds.ToolTipForeColor), ThemeLoader.GetColor(ColorIds.ToolTipBackColor),
                                 TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak );
            
        }
		#endregion "Initialization"
		#region "Events handler"
		private void btnDone_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opens link id 308 through LinkBuilder, not the label's displayed text, so the text and
		/// the target can differ when no branded link is set.
		/// </summary>
		private void lnkMain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkBuilder.GetInstance().GoLinkId(308);
		}
		
        /// <summary>
        /// Escape closes the form, but the key is still passed to the base handler. The return
        /// value therefore comes from the base class, not from this check.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion Events handler

        /// <summary>
        /// Opens a fixed address, whatever text lnkPower shows.
        /// </summary>
        private void lnkPower_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkBuilder.GetInstance().GoURL("http://www.Dalvonia.com");
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// ThemeChanged is a static event on ThemeLoader, so it holds a reference to this
				// form. Unsubscribing stops theme changes from reaching a disposed form and keeps
				// the event from holding the form in memory.
				ThemeLoader.ThemeChanged -= OnThemeChanged;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
