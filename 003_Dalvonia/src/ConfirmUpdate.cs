/*
 * Shows the update prompt and carries out the user's choice of running the downloaded update now,
 * registering it for the next restart, or postponing it. The constructor builds the controls,
 * swaps in fonts from GHelper, sizes the window around pnlMain, fills texts and visibility by
 * update level, then applies theme colors and subscribes to theme changes. Every action goes
 * through BuildUpdateString, which reads an optional parameter from the XML file at _ParamPath and
 * forms a quoted command line from _UpdatePath. The flags bUpdateNow and _bClosehandled are set by
 * the actions and read by the two FormClosing handlers, so that closing the window by any route
 * still counts as postponing unless an action already ran.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZetaLongPaths;
using System.Xml;
using Dalvonia.Theme;
using Dalvonia.CommonTypes;
using System.Text.RegularExpressions;
using DalvoniaSharedLib;

namespace Dalvonia
{
    public partial class ConfirmUpdate : Form
    {
        #region Typedefs

        /// <summary>
        /// Used by CloseDialog to re-invoke itself on the form's UI thread.
        /// </summary>
        public delegate void CloseDialogDelegate();

        #endregion

        #region Members

        /// <summary>
        /// Path of the downloaded update file; it becomes the first quoted token of the command
        /// built by BuildUpdateString.
        /// </summary>
        private string _UpdatePath;
        /// <summary>
        /// Path of an XML file whose Update/Param node holds an optional extra argument; null or
        /// empty means no argument.
        /// </summary>
        private string _ParamPath;
        /// <summary>
        /// Set by UpdateNow just before the launcher is started, so OnFormClosing stops stamping
        /// the update file's creation time.
        /// </summary>
        private bool bUpdateNow;
        /// <summary>
        /// Set by each action before it closes the form, so ConfirmUpdate_FormClosing does not run
        /// UpdateLater a second time.
        /// </summary>
        private bool _bClosehandled;
        /// <summary>
        /// Read by InitMain once in the constructor and by lnkWhatsNew_LinkClicked on each click.
        /// </summary>
        private Configurations.UpdateLevel _updateLevel;

        #endregion

        #region Constructors And Initializers

        public ConfirmUpdate(string UpdatePath, string ParamPath)
        {
            this._UpdatePath = UpdatePath;
            this._ParamPath = ParamPath;
            // Read before InitializeComponent and InitMain because InitMain picks texts, images
            // and button visibility from this value.
            this._updateLevel = Settings.GetInstance()._Configurations.updateLevel;
            this.InitializeComponent();
            this.InitFormFonts();
            this.InitFormDimension();
            this.InitMain();
            
            // UI styling
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.WindowBackground), ThemeLoader.GetColor(ColorIds.WindowForeground), Policy.IsLightTheme() ? 0 : 1);
            // Runs after InitMain, so the themed colors override the designer colors of every
            // control InitMain has set up.
            LoadColors();
            // ThemeChanged is a static event, so the form stays referenced until Dispose removes
            // this handler.
            ThemeLoader.ThemeChanged += this.OnThemeChanged;
            // A second FormClosing handler next to the one the designer attaches; the designer's
            // ConfirmUpdate_FormClosing was added earlier and runs first.
            this.FormClosing += this.OnFormClosing;            
            
        }

        private void OnThemeChanged(object sender, System.EventArgs e)
        {
            // Repeats the border styling from the constructor so the frame follows the new theme,
            // passing 0 for a light theme and 1 otherwise.
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(ColorIds.WindowBackground), ThemeLoader.GetColor(ColorIds.WindowForeground), Policy.IsLightTheme() ? 0 : 1);

            // The generic recoloring runs before LoadColors so the per-control colors below win
            // where both set a property.
            ThemeLoader.ChangeControlColors(this);
            this.LoadColors();    
        }

        public void SetUpdateLevel(Configurations.UpdateLevel level)
        {
            // Only lnkWhatsNew_LinkClicked sees a change made here; the texts and visibility
            // chosen by InitMain in the constructor are not rebuilt.
            this._updateLevel = level;
        }

        /// <summary>
        /// Covers the hidden off-screen links as well as the visible panel, so both stay in step
        /// with the current theme.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(ColorIds.WindowBackground);
			this.ForeColor = ThemeLoader.GetColor(ColorIds.WindowForeground);
            this.pnlMain.BackColor = ThemeLoader.GetColor(ColorIds.WindowBackground);
            this.pnlMain.ForeColor = ThemeLoader.GetColor(ColorIds.WindowForeground);
            this.pnlDescContainer.BackColor = ThemeLoader.GetColor(ColorIds.WindowBackground);
            this.pnlDescContainer.ForeColor = ThemeLoader.GetColor(ColorIds.WindowForeground);
            this.lblUpdateInfo.BackColor = ThemeLoader.GetColor(ColorIds.WindowBackground);
            this.lblUpdateInfo.ForeColor = ThemeLoader.GetColor(ColorIds.WindowForeground);
            this.lnkWhatsNew.LinkColor = ThemeLoader.GetColor(ColorIds.WindowLink);
            this.lnkWhatsNew.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.WindowLinkVisited);
            this.linkLabel1.LinkColor = ThemeLoader.GetColor(ColorIds.WindowLink);
            this.linkLabel1.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.WindowLinkVisited);
            this.lnkUpdateNow.LinkColor = ThemeLoader.GetColor(ColorIds.WindowLink);
            this.lnkUpdateNow.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.WindowLinkVisited);
            this.lnkNextReboot.LinkColor = ThemeLoader.GetColor(ColorIds.WindowLink);
            this.lnkNextReboot.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.WindowLinkVisited);
            this.lnkLater.LinkColor = ThemeLoader.GetColor(ColorIds.WindowLink);
            this.lnkLater.VisitedLinkColor = ThemeLoader.GetColor(ColorIds.WindowLinkVisited);

            // The header uses the dialog content colors while the footer further down uses the
            // dialog header background.
            this.pnlHeader.BackColor = ThemeLoader.GetColor(ColorIds.DialogContentBackground);
            this.lblUpdateTitle.ForeColor = ThemeLoader.GetColor(ColorIds.DialogContentFont);

            this.btnUpdateNow.BackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButton);
            this.btnUpdateNow.ForeColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonFont);
            this.btnUpdateNow.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonHighlight);
            this.btnUpdateNow.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonPressed);
            this.btnUpdateOnRestart.BackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButton);
            this.btnUpdateOnRestart.ForeColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonFont);
            this.btnUpdateOnRestart.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonHighlight);
            this.btnUpdateOnRestart.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.DialogContentActionButtonPressed);
            this.pnlFooter.BackColor = ThemeLoader.GetColor(ColorIds.DialogHeaderBackground);
            this.btnLater.ForeColor = ThemeLoader.GetColor(ColorIds.DialogFontAndBorders);
            this.btnLater.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(ColorIds.MenuBarHover);
            this.btnLater.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(ColorIds.DialogHeaderBackground);
        }

        private void InitFormFonts()
        {
            // Every font below is rebuilt from this one family at fixed point sizes, replacing the
            // pixel and point fonts set in the designer.
            string fonttype = GHelper.GetFont();
            this.lblUpdateTitle.Font = new Font(fonttype, 16, FontStyle.Regular, GraphicsUnit.Point);
            this.lblUpdateInfo.Font = new Font(fonttype, 12, FontStyle.Regular, GraphicsUnit.Point);
            this.pnlMain.Font = new Font(fonttype, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkLater.Font = new Font(fonttype, 9, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkNextReboot.Font = new Font(fonttype, 9, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkUpdateNow.Font = new Font(fonttype, 9, FontStyle.Regular, GraphicsUnit.Point);
            this.lnkWhatsNew.Font = new Font(fonttype, 12, FontStyle.Regular, GraphicsUnit.Point);
            this.btnUpdateNow.Font = new Font(fonttype, 10, FontStyle.Regular, GraphicsUnit.Point);
            this.btnUpdateOnRestart.Font = new Font(fonttype, 10, FontStyle.Regular, GraphicsUnit.Point);
        }

        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            /* this check should be in formclosing beceause if not, form.Close() cannot be intercepted by handled event, so update time is not set
             * So form works on all possible ways of closing form.
             */

            if (!bUpdateNow)
            {
                // BuildUpdateString keeps this empty string when the XML has no parameter; the
                // result is only used for the path.
                string ignorePara = "";
                string temppPath = BuildUpdateString(ref ignorePara);

                if (!string.IsNullOrEmpty(temppPath) && ZlpIOHelper.FileExists(temppPath))
                {
                    try
                    {
                        // Failure to change the time, such as on a locked or read-only file, is
                        // swallowed so the close is never blocked.
                        ZlpIOHelper.SetFileCreationTime(temppPath, DateTime.Now);
                    }
                    catch { }
                }
            }
        }

        private void InitFormDimension()
        {

            // this form has been designed with 96DPI scale factor
            // in windows 7 applying scaling shows a messed up form

            // resize the form to the contained content size
            this.Size = pnlMain.Size;
            // use margin of window border to bettet layout weither you're using windows 32 or 8
            int verticalMargin = this.Height - this.ClientRectangle.Height;
            // The difference between outer size and client area is the border and caption
            // thickness; for example, an outer height of 360 with a client height of 321 gives 39.
            int horizontalMargin = this.Width - this.ClientRectangle.Width;


            // Growing by the border thickness makes the client area exactly match pnlMain; with
            // margins of 16 and 39 the window becomes 566x399 and the client area 550x360.
            this.Width+= horizontalMargin;
            this.Height+=verticalMargin;

            // Pins the panel to the client corner so the designer's off-screen controls to the
            // right stay outside the visible area.
            this.pnlMain.Location = new System.Drawing.Point(0,0);
        }
        private void InitMain()
        {
            Settings _Sgt = Settings.GetInstance();

            // common part between levels
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            lblUpdateTitle.Text = GHelper.GetResourceString("UPDATE_TITLE", true);

            // Minor keeps all three choices; Major and Critical hide the restart and later
            // buttons, leaving only Update Now. Any other level keeps the designer texts and
            // visibility.
            switch(_updateLevel)
            {
                case Configurations.UpdateLevel.Minor:
                    lblUpdateInfo.Text = GHelper.GetResourceString("UPDATE_MESSAGE", true);
                    btnUpdateOnRestart.Text = GHelper.GetResourceString("UPDATE_REBOOT", true);
                    toolTip1.SetToolTip(btnLater, GHelper.GetResourceString("UPDATE_LATER", true));
                    ImgUpdate.Image = (Image)GHelper.GetResourceImage("UPDATE_BIG", this);
                    lnkWhatsNew.Text = GHelper.GetResourceString("IDS_WHATS_NEW", true);


                    // options always visible for minor updates
                    btnUpdateOnRestart.Visible = true;
                    btnLater.Visible = true;
                    break;
                case Configurations.UpdateLevel.Major:
                    lblUpdateInfo.Text = GHelper.GetResourceString("IDS_UPDATE_WARNING", true);
                    btnUpdateOnRestart.Visible = false;
                    btnLater.Visible = false;
                    ImgUpdate.Image = (Image)GHelper.GetResourceImage("WARNING", this);
                    lnkWhatsNew.Text = GHelper.GetResourceString("IDS_WHATS_NEW", true);

                    break;
                case Configurations.UpdateLevel.Critical:
                    lblUpdateInfo.Text = GHelper.GetResourceString("IDS_UPDATE_WARNING_2", true);
                    btnUpdateOnRestart.Visible = false;
                    btnLater.Visible = false;
                    ImgUpdate.Image = (Image)GHelper.GetResourceImage("WARNING", this);
                    lnkWhatsNew.Text = GHelper.GetResourceString("STREAM_MORE", true);
                    break;
                }
            lnkUpdateNow.Text = GHelper.GetResourceString("UPDATE_NOW", true);
            lnkNextReboot.Text = GHelper.GetResourceString("UPDATE_REBOOT", true);
            lnkLater.Text = GHelper.GetResourceString("UPDATE_LATER", true);
            // Hides the What's new link and its icon when the edition mode equals GLOB_BUSS or the
            // brand does not show links.
            if (Convert.ToInt32(_Sgt.GetValue("AppConfig:EditionMode", Settings.SettingsType.GLOB_PATH)) == (int)EditionType.GLOB_BUSS || !Settings.GetInstance().IsShowLinkForBrand())
            {
                lnkWhatsNew.Visible = false;
                ImgWhatsNew.Visible = false;
            }
            btnUpdateNow.Text = GHelper.GetResourceString("UPDATE_NOW", true);
            ImgCancel.Image = (Image)GHelper.GetResourceImage("CANCEL_MINI", this);
            ImgUpdateNow.Image = (Image)GHelper.GetResourceImage("ACTION_NOW", this);
            ImgUpdateNext.Image = (Image)GHelper.GetResourceImage("TIMER_MINI", this);
            ImgWhatsNew.Image = (Image)GHelper.GetResourceImage("WHATS_NEW", this);
            // Right-aligns the link with the Update Now button; with designer values the button
            // ends at 24+500=524 and a 93-wide link starts at 431.
            lnkWhatsNew.Left = btnUpdateNow.Right - lnkWhatsNew.Width;

            // Places the 16-pixel icon 3 pixels left of the link, so with the values above it
            // starts at 431-3-16=412.
            ImgWhatsNew.Left = lnkWhatsNew.Left - 3 - ImgWhatsNew.Width;
            // Centers the link text on the icon, nudged down 2 pixels; with an 18-high link and
            // 16-high icon at 292 this gives 292-1+2=293.
            lnkWhatsNew.Top = ImgWhatsNew.Top - Math.Abs(lnkWhatsNew.Height / 2 - ImgWhatsNew.Height / 2) + 2;

            // Owner drawing is what makes toolTip1_Draw run, giving the btnLater tooltip theme
            // colors instead of system colors.
            toolTip1.OwnerDraw = true;
            toolTip1.Draw += toolTip1_Draw;
        }

        void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Brush and pen here are created on each draw and paint the background and border from
            // theme colors.
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(ColorIds.WindowToolTipBackground)), e.Bounds);
            // Width and height are reduced by one so the right and bottom border lines fall inside
            // e.Bounds.
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(ColorIds.WindowToolTipBorders)), new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            // Text is inset 3 pixels horizontally and 2 vertically inside the border, centered
            // vertically and wrapped on words.
            TextRenderer.DrawText(e.Graphics, e.ToolTipText,
                e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
                ThemeLoader.GetColor(ColorIds.WindowToolTipFont), ThemeLoader.GetColor(ColorIds.WindowToolTipBackground), TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        #endregion

        #region Static members

        /// <summary>
        /// Matches runs of two or more backslashes so BuildUpdateString can collapse them to one.
        /// </summary>
        private static readonly Regex _slashes = new Regex(@"[\\]{2,}", RegexOptions.None);

        #endregion

        /// <summary>
        /// Returns the quoted update path, followed by the quoted parameter when one is known.
        /// Example: _UpdatePath "C:/dl//setup.exe" with XML parameter "silent" gives
        /// "\"C:\dl\setup.exe\" \"-silent\"".
        /// </summary>
        private string BuildUpdateString(ref string outputParam)
        {
            string param = string.Empty;

            // create output string, supplementing quotes to paths if necessary and adding redrecting char
            if(!string.IsNullOrEmpty(this._ParamPath))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // A missing file or bad XML throws here and is caught below, leaving param
                    // empty so only the path is used.
                    doc.Load(_ParamPath);
                    XmlNode paramNode = doc.SelectSingleNode("Update/Param");
                    if (paramNode != null)
                    {
                        param = paramNode.InnerText;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (!string.IsNullOrEmpty(param))
            {
                // A parameter is normalized to start with a dash, so "silent" becomes "-silent"
                // while "-silent" is left unchanged.
                if (!param.StartsWith("-"))
                {
                    param = param.Insert(0, "-");
                }
                // outputParam is only overwritten when a parameter was found; otherwise the
                // caller's value is kept and used in the format below.
                outputParam = param;
            }

            Settings _Sgt = Settings.GetInstance();

            string tPath = string.IsNullOrEmpty(outputParam) ? string.Format("\"{0}\"", this._UpdatePath) : 
                                                                    string.Format("\"{0}\" \"{1}\"", this._UpdatePath, outputParam);

                
            // Forward slashes are turned into backslashes before the collapse, so "C:/dl//x"
            // becomes "C:\dl\\x" and then "C:\dl\x".
            tPath = tPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            tPath = _slashes.Replace(tPath, "\\");
            CoreStaticMembers.ologger.LogToFile("Update Path: " + tPath);
            return tPath;
        }


        private void lnkUpdateNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.UpdateNow();
        }

        /// <summary>
        /// bClose false leaves the form open after starting the launcher; bSilent adds /S after the
        /// quoted update command.
        /// </summary>
        public void UpdateNow(bool bClose = true, bool bSilent = false)
        {
            string param = string.Empty;

            string tempPath = BuildUpdateString(ref param);

            
            if (!string.IsNullOrEmpty(tempPath))
            {
                try
                {
                    // Removing all quotes merges path and parameter into one string; the example
                    // from BuildUpdateString becomes "C:\dl\setup.exe -silent", which is passed
                    // quoted as the launcher's first argument.
                    string unslashedPath = tempPath.Replace("\"", "");
                    Settings _Sgt = Settings.GetInstance();
                    ProcessStartInfo p = new ProcessStartInfo
                    {
                        FileName = string.Format("\"{0}\"", _Sgt._DalvoniaPaths.DalvoniaLauncherPath),
                        Arguments = string.Format("\"{0}\" {1}",unslashedPath, bSilent  ? "/S" : ""),
                        CreateNoWindow = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Normal,
                        WorkingDirectory = ZetaLongPaths.ZlpPathHelper.GetDirectoryPathNameFromFilePath(unslashedPath) ?? ""
                    };

                    // Set before starting the process, so even if the start fails and is only
                    // logged, OnFormClosing will not stamp the file.
                    this.bUpdateNow = true;
                    CoreStaticMembers.ologger.LogToFile(string.Format("File path: {0}", p.FileName));
                    CoreStaticMembers.ologger.LogToFile(string.Format("Args: {0}", p.Arguments));
                    CoreStaticMembers.ologger.LogToFile(string.Format("Working Dir: {0}", p.WorkingDirectory));
                    // Process.Start can return null without throwing; that case is turned into an
                    // exception so it is logged by the catch below.
                    if (null == Process.Start(p))
                    {
                        throw new Exception("Failed running setup file: " + p.FileName);
                    }
                }

                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Failed executing update file");
                    CoreStaticMembers.ologger.LogException("Exception: ", ex);
                }

                // Marked handled whether or not the launch succeeded, so closing does not fall
                // back to UpdateLater.
                this._bClosehandled = true;
                if (bClose)
                    this.Close();
            }

        }

        private void lnkNextReboot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateOnNextReboot();
        }

        private void lnkLater_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateLater(true);
        }

        /// <summary>
        /// Stamps the update file's creation time with the current time; bNeedToClose is false when
        /// called from FormClosing, where the form is already closing.
        /// </summary>
        private void UpdateLater(bool bNeedToClose = true)
        {
            string ignorePara = "";
            string temppPath = BuildUpdateString(ref ignorePara);
            if (!string.IsNullOrEmpty(temppPath) && ZlpIOHelper.FileExists(temppPath))
            {
                try
                {
                    ZlpIOHelper.SetFileCreationTime(temppPath, DateTime.Now);
                }
                catch { }
            }

            this._bClosehandled = true;
            if (bNeedToClose)
                this.Close();
        }

        /// <summary>
        /// Stores the command in the registry through UpdateRegistryManager and closes. With
        /// parameter "-silent" the stored string is "\"C:\dl\setup.exe\" \"-silent\" -silent".
        /// </summary>
        void UpdateOnNextReboot()
        {
            string param = string.Empty;
            string tempPath = BuildUpdateString(ref param);
            if (!string.IsNullOrEmpty(param))
            {
                tempPath = tempPath + " " + param;
            }
            UpdateRegistryManager.SetUpdateCommandInRegistry(tempPath, "");
            this._bClosehandled = true;
            this.Close();
        }

        private void lnkWhatsNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Critical updates open the client release article link; all other levels open the
            // what's new link.
            LinkBuilder.GetInstance().GoLinkId(this._updateLevel == Configurations.UpdateLevel.Critical ? (int)Links.UPN_IDS_ARTICLES_NEW_CLIENT_RELEASE :
                                                                                                        (int)Links.UPN_URLS_WHATSNEW, "");
        }

        private void btnUpdateNow_Click(object sender, EventArgs e)
        {
            this.UpdateNow();
        }

        private void btnUpdateOnRestart_Click(object sender, EventArgs e)
        {
            UpdateOnNextReboot();
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            UpdateLater();
        }

        /// <summary>
        /// Runs for every close, including the title bar button and Alt+F4, so any close not
        /// started by an action still counts as Later.
        /// </summary>
        private void ConfirmUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {

            // avoid trigging clicked event more than once
            if (!_bClosehandled)
                UpdateLater(false);
        }

        private void btnLater_Click(object sender, EventArgs e)
        {
            UpdateLater(true);
        }

        /// <summary>
        /// Safe to call from any thread: a call off the UI thread is marshalled through Invoke and
        /// re-enters this method there.
        /// </summary>
        public void CloseDialog()
        {
            if (this.InvokeRequired)
            {
                Invoke(new CloseDialogDelegate(this.CloseDialog), null);
                return;
            }

            // Marks the close as handled so UpdateLater is skipped; OnFormClosing still stamps the
            // file unless bUpdateNow is set.
            this._bClosehandled = true;
            Close();
        }
    }
}
