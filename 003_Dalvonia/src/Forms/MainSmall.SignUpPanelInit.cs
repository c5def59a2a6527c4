/*
 * Lays out, localizes and resets the sign-up panel of the form. Images and strings come from
 * GHelper resources. The title image and email box are centred in pnlCreateAccount, and the other
 * fields, labels, button and licence link line up on the email box. If the title's bottom overlaps
 * the first field, the field stack moves down. Then an app setting may make the title clickable,
 * netbook mode shows scroll bars, and SwitchToSignupIdleState and LoadSignupColors run last.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
public partial class MainSmall : Form
{
  private void InitSignUpPanel()
  {
    this.ImgSignupTitle.Image = (Image) GHelper.GetResourceImage("CLOUD_LOGO_SIGNUP", (Form) this);
    // The size must come from the image just loaded, because the centring below uses this width.
    this.ImgSignupTitle.Width = this.ImgSignupTitle.Image.Width;
    this.ImgSignupTitle.Height = this.ImgSignupTitle.Image.Height;
    this.ImgSignupTitle.Left = this.pnlCreateAccount.Width / 2 - this.ImgSignupTitle.Width / 2;
    this.txtSignupEmail.Left = this.pnlCreateAccount.Width / 2 - this.txtSignupEmail.Width / 2;
    this.lblSignupEmail.Text = GHelper.GetResourceString("EMAIL", true) + ":";
    this.lblSignUpPassword.Text = GHelper.GetResourceString("PASSWORD", true) + ":";
    this.lblSignupFullName.Text = GHelper.GetResourceString("FULLNAME", true) + ":";
    this.lblSignupConfirmPassword.Text = GHelper.GetResourceString("CONFIRM_PASSWORD", true) + ":";
    // Labels sit 2 pixels left of the text boxes they belong to.
    this.lblSignupEmail.Left = this.txtSignupEmail.Left - 2;
    this.lblSignUpPassword.Left = this.txtSignupEmail.Left - 2;
    this.lblSignupFullName.Left = this.txtSignupEmail.Left - 2;
    this.lblSignupConfirmPassword.Left = this.txtSignupEmail.Left - 2;
    this.txtSignupPassword.Left = this.txtSignupEmail.Left;
    this.txtSignupFullName.Left = this.txtSignupEmail.Left;
    this.txtSignupConfirmPassword.Left = this.txtSignupEmail.Left;
    this.btnCreateAccount.Left = this.txtSignupEmail.Left;
    this.lblBtnSignup.Text = GHelper.GetResourceString("IDS_CREATE_ACCOUNT", true);
    this.lblBtnSignup.Left = this.btnCreateAccount.Width / 2 - this.lblBtnSignup.Width / 2;
    // A label with even height gets one extra pixel: button height 30 and label height 14 give 15
    // - 7 + 1 = 9.
    this.lblBtnSignup.Top = this.btnCreateAccount.Height / 2 - this.lblBtnSignup.Height / 2 + (this.lblBtnSignup.Height % 2 == 0 ? 1 : 0);
    this.ImgSignupLoader.Image = (Image) GHelper.GetResourceImage("SIGNIN_MINI_LOADER", (Form) this);
    // This depends on the label's Left, so the label must be placed before the loader.
    this.ImgSignupLoader.Left = this.lblBtnSignup.Right + 5;
    this.ImgSignupLoader.Top = this.btnCreateAccount.Height / 2 - this.ImgSignupLoader.Height / 2;
    this.btnGotoSignInPage.Text = GHelper.GetResourceString("IDS_ALREADY_HAVE_ACCOUNT", true);
    this.lblSignupTitle.Text = GHelper.GetResourceString("IDS_CREATE_ACCOUNT_TITLE", true);
    this.lnkLicense.Text = GHelper.GetResourceString("IDS_ACCEPTLICENSE", true);
    // The index is taken before "$$" is removed, so it marks where the link starts in the final
    // text. For example, "Accept $$license" gives index 7 and text "Accept license", so
    // LinkArea(7, 14). With no '$' the link area is empty.
    int num1 = this.lnkLicense.Text.IndexOf('$');
    this.lnkLicense.Text = this.lnkLicense.Text.Replace("$$", "");
    this.lnkLicense.LinkArea = num1 == -1 ? new LinkArea(0, 0) : new LinkArea(num1, this.lnkLicense.Text.Length);
    this.btnSignupClose.Text = GHelper.GetResourceString("ID_LATER", true);
    this.btnSignupClose.Image = (Image) GHelper.GetResourceImage("CANCEL_UI_BUTTON", (Form) this);
    this.toolTip1.SetToolTip((Control) this.btnSignupClose, GHelper.GetResourceString("ID_LATER", true));
    this.btnSignupRestore.Text = GHelper.GetResourceString("RESTORE", true);
    this.btnSignupRestore.Image = (Image) GHelper.GetResourceImage("TITLE_RESTORE_ICON", (Form) this);
    this.toolTip1.SetToolTip((Control) this.btnSignupRestore, GHelper.GetResourceString("RESTORE", true));
    this.ckbAcceptLicense.Left = this.lblSignupEmail.Left;
    this.lnkLicense.Left = this.ckbAcceptLicense.Right + 2;
    this.lnkLicense.Top = this.ckbAcceptLicense.Top - (this.lnkLicense.Height - this.ckbAcceptLicense.Height) / 2;
    this.ckbAcceptLicense.Checked = false;
    // The create button starts unchecked, greyed and disabled.
    this.btnCreateAccount.BackColor = Dalvonia.Theme.ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonBackgroundDisabledState);
    this.btnCreateAccount.Cursor = Cursors.Default;
    this.btnCreateAccount.Enabled = false;
    // True only when the setting is the string "1". A missing or non-string value gives null and
    // so false.
    bool flag = (Settings.GetInstance().GetValue("AppConfig:IsBannerInteractive", Settings.SettingsType.AppConfig) as string) == "1";
    int num2 = this.lblSignupFullName.Top;
    // This is how far the title reaches past the top of the full-name label, plus a 2-pixel gap.
    // Title bottom 120 and label top 100 give 22, so every field moves down 22. Zero or less
    // leaves the layout unchanged.
    int num3 = this.ImgSignupTitle.Bottom + 2 - num2;
    if (num3 > 0)
    {
      this.lblSignupFullName.Top += num3;
      this.txtSignupFullName.Top += num3;
      this.lblSignupEmail.Top += num3;
      this.txtSignupEmail.Top += num3;
      this.lblSignUpPassword.Top += num3;
      this.txtSignupPassword.Top += num3;
      this.lblSignupConfirmPassword.Top += num3;
      this.txtSignupConfirmPassword.Top += num3;
      this.ckbAcceptLicense.Top += num3;
      this.lnkLicense.Top += num3;
      this.btnCreateAccount.Top += num3;
    }
    if (flag)
    {
      this.ImgSignupTitle.Cursor = Cursors.Hand;
      this.ImgSignupTitle.Click += new EventHandler(this.ImgSignupTitle_Click);
    }
    if (this._bIsNetBookMode)
      this.ShowScrollBars();
    this.SwitchToSignupIdleState();
    this.LoadSignupColors();
  }
}
}
