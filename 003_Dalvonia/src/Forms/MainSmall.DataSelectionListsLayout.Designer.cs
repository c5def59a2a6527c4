using System.ComponentModel;
using System.Windows.Forms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
	{
		private void InitializeComponentPart2()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dalvonia.Forms.MainSmall));
			this.pnlSync.MinimumSize = new System.Drawing.Size(850, 650);
			this.pnlSync.Name = "pnlSync";
			this.pnlSync.Size = new System.Drawing.Size(850, 650);
			this.pnlSync.TabIndex = 80;
			this.pnlSync.Visible = false;
			// 
			// btnSyncOnly
			// 
			this.btnSyncOnly.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnSyncOnly.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSyncOnly.Font = new System.Drawing.Font("Arial", 12F);
			this.btnSyncOnly.ForeColor = System.Drawing.Color.White;
			this.btnSyncOnly.Location = new System.Drawing.Point(264, 360);
			this.btnSyncOnly.Name = "btnSyncOnly";
			this.btnSyncOnly.Size = new System.Drawing.Size(_maxRetries, 60);
			this.btnSyncOnly.TabIndex = 3;
			this.btnSyncOnly.Text = "Sync Only";
			this.btnSyncOnly.UseVisualStyleBackColor = false;
			this.btnSyncOnly.Click += new System.EventHandler(this.btnSyncOnly_Click);
			// 
			// btnSyncBackup
			// 
			this.btnSyncBackup.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnSyncBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSyncBackup.Font = new System.Drawing.Font("Arial", 12F);
			this.btnSyncBackup.ForeColor = System.Drawing.Color.White;
			this.btnSyncBackup.Location = new System.Drawing.Point(264, 248);
			this.btnSyncBackup.Name = "btnSyncBackup";
			this.btnSyncBackup.Size = new System.Drawing.Size(_maxRetries, 60);
			this.btnSyncBackup.TabIndex = 2;
			this.btnSyncBackup.Text = "Backup and Sync";
			this.btnSyncBackup.UseVisualStyleBackColor = false;
			this.btnSyncBackup.Click += new System.EventHandler(this.btnSyncBackup_Click);
			// 
			// pnlSyncFooter
			// 
			this.pnlSyncFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.pnlSyncFooter.Location = new System.Drawing.Point(0, 600);
			this.pnlSyncFooter.Name = "pnlSyncFooter";
			this.pnlSyncFooter.Size = new System.Drawing.Size(850, 50);
			this.pnlSyncFooter.TabIndex = 1;
			// 
			// pnlSyncHeader
			// 
			this.pnlSyncHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.pnlSyncHeader.Controls.Add(this.lblSyncTitle);
			this.pnlSyncHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlSyncHeader.Name = "pnlSyncHeader";
			this.pnlSyncHeader.Size = new System.Drawing.Size(850, 92);
			this.pnlSyncHeader.TabIndex = 0;
			// 
			// lblSyncTitle
			// 
			this.lblSyncTitle.AutoSize = true;
			this.lblSyncTitle.Font = new System.Drawing.Font("Arial", 16F);
			this.lblSyncTitle.ForeColor = System.Drawing.Color.White;
			this.lblSyncTitle.Location = new System.Drawing.Point(20, 29);
			this.lblSyncTitle.Name = "lblSyncTitle";
			this.lblSyncTitle.Size = new System.Drawing.Size(155, 25);
			this.lblSyncTitle.TabIndex = 0;
			this.lblSyncTitle.Text = "BigMIND Sync";
			// 
			// pnlSignInFooter
			// 
			this.pnlSignInFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.pnlSignInFooter.Controls.Add(this.btnSignInRestore);
			this.pnlSignInFooter.Controls.Add(this.btnAuthClose);
			this.pnlSignInFooter.Location = new System.Drawing.Point(0, 600);
			this.pnlSignInFooter.Name = "pnlSignInFooter";
			this.pnlSignInFooter.Size = new System.Drawing.Size(850, 50);
			this.pnlSignInFooter.TabIndex = 74;
			// 
			// btnSignInRestore
			// 
			this.btnSignInRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSignInRestore.AutoSize = true;
			this.btnSignInRestore.BackColor = System.Drawing.Color.Transparent;
			this.btnSignInRestore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnSignInRestore.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSignInRestore.FlatAppearance.BorderSize = 0;
			this.btnSignInRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSignInRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
			this.btnSignInRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSignInRestore.Font = new System.Drawing.Font("Arial", 13F);
			this.btnSignInRestore.ForeColor = System.Drawing.Color.White;
			this.btnSignInRestore.Image = ((System.Drawing.Image)(resources.GetObject("btnSignInRestore.Image")));
			this.btnSignInRestore.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSignInRestore.Location = new System.Drawing.Point(0, 0);
			this.btnSignInRestore.Name = "btnSignInRestore";
			this.btnSignInRestore.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
			this.btnSignInRestore.Size = new System.Drawing.Size(200, 50);
			this.btnSignInRestore.TabIndex = 35;
			this.btnSignInRestore.Text = "Restore";
			this.btnSignInRestore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSignInRestore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.btnSignInRestore, "Restore");
			this.btnSignInRestore.UseVisualStyleBackColor = false;
			this.btnSignInRestore.Click += new System.EventHandler(this.btnSignInRestore_Click);
			// 
			// btnAuthClose
			// 
			this.btnAuthClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAuthClose.AutoSize = true;
			this.btnAuthClose.BackColor = System.Drawing.Color.Transparent;
			this.btnAuthClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnAuthClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAuthClose.FlatAppearance.BorderSize = 0;
			this.btnAuthClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnAuthClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
			this.btnAuthClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAuthClose.Font = new System.Drawing.Font("Arial", 13F);
			this.btnAuthClose.ForeColor = System.Drawing.Color.White;
			this.btnAuthClose.Image = ((System.Drawing.Image)(resources.GetObject("btnAuthClose.Image")));
			this.btnAuthClose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnAuthClose.Location = new System.Drawing.Point(650, 0);
			this.btnAuthClose.Name = "btnAuthClose";
			this.btnAuthClose.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
			this.btnAuthClose.Size = new System.Drawing.Size(200, 50);
			this.btnAuthClose.TabIndex = 34;
			this.btnAuthClose.Text = "Close";
			this.btnAuthClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnAuthClose.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.toolTip1.SetToolTip(this.btnAuthClose, "Next");
			this.btnAuthClose.UseVisualStyleBackColor = false;
			this.btnAuthClose.Click += new System.EventHandler(this.btnAuthClose_Click);
			// 
			// Passwordtxt
			// 
			this.Passwordtxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Passwordtxt.Font = new System.Drawing.Font("Arial", 12F);
			this.Passwordtxt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Passwordtxt.Location = new System.Drawing.Point(208, 328);
			this.Passwordtxt.Name = "Passwordtxt";
			this.Passwordtxt.Size = new System.Drawing.Size(480, 26);
			this.Passwordtxt.TabIndex = 31;
			this.Passwordtxt.UseSystemPasswordChar = true;
			this.Passwordtxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignInKeyDown);
			// 
			// Emailtxt
			// 
			this.Emailtxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Emailtxt.Font = new System.Drawing.Font("Arial", 12F);
			this.Emailtxt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Emailtxt.Location = new System.Drawing.Point(208, 255);
			this.Emailtxt.Name = "Emailtxt";
			this.Emailtxt.Size = new System.Drawing.Size(480, 26);
			this.Emailtxt.TabIndex = 30;
			this.Emailtxt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SignInKeyDown);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Font = new System.Drawing.Font("Arial", 14F);
			this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
			this.lblPassword.Location = new System.Drawing.Point(207, 297);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(94, 22);
			this.lblPassword.TabIndex = 28;
			this.lblPassword.Text = "Password";
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Font = new System.Drawing.Font("Arial", 14F);
			this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
			this.lblEmail.Location = new System.Drawing.Point(208, 224);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(57, 22);
			this.lblEmail.TabIndex = 27;
			this.lblEmail.Text = "Email";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblcreatenew
			// 
			this.lblcreatenew.ActiveLinkColor = System.Drawing.Color.FromArgb(26, 139, 59);
			this.lblcreatenew.AutoSize = true;
			this.lblcreatenew.Font = new System.Drawing.Font("Arial", 10F);
			this.lblcreatenew.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblcreatenew.LinkColor = System.Drawing.Color.FromArgb(26, 139, 59);
			this.lblcreatenew.Location = new System.Drawing.Point(27, 67);
			this.lblcreatenew.Name = "lblcreatenew";
			this.lblcreatenew.Size = new System.Drawing.Size(329, 16);
			this.lblcreatenew.TabIndex = 11;
			this.lblcreatenew.TabStop = true;
			this.lblcreatenew.Text = "Don\'t have a Dalvonia account? Create a new account";
			this.lblcreatenew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblcreatenew.VisitedLinkColor = System.Drawing.Color.FromArgb(64, 128, 176);
			this.lblcreatenew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblcreatenew_LinkClicked);
			// 
			// pnlUsedByYou
			// 
			this.pnlUsedByYou.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.pnlUsedByYou.Location = new System.Drawing.Point(104, -1);
			this.pnlUsedByYou.Name = "pnlUsedByYou";
			this.pnlUsedByYou.Size = new System.Drawing.Size(88, 27);
			this.pnlUsedByYou.TabIndex = 1;
			// 
			// pnlUsedSizebyOthers
			// 
			this.pnlUsedSizebyOthers.BackColor = System.Drawing.Color.FromArgb(255, 153, 43);
			this.pnlUsedSizebyOthers.Location = new System.Drawing.Point(0, 0);
			this.pnlUsedSizebyOthers.Name = "pnlUsedSizebyOthers";
			this.pnlUsedSizebyOthers.Size = new System.Drawing.Size(104, 27);
			this.pnlUsedSizebyOthers.TabIndex = 0;
			// 
			// pnlAuthentication
			// 
			this.pnlAuthentication.Controls.Add(this.pnlSocialMedia);
			this.pnlAuthentication.Controls.Add(this.lnkActCodeLearn);
			this.pnlAuthentication.Controls.Add(this.btnFacebook);
			this.pnlAuthentication.Controls.Add(this.lblActivationCode);
			this.pnlAuthentication.Controls.Add(this.txtActivationCode);
			this.pnlAuthentication.Controls.Add(this.pnlSignInControls);
			this.pnlAuthentication.Controls.Add(this.ImgForgotPass);
			this.pnlAuthentication.Controls.Add(this.ImgDalvoniaSignIn);
			this.pnlAuthentication.Controls.Add(this.lnkForgotPassword);
			this.pnlAuthentication.Controls.Add(this.lblPassword);
			this.pnlAuthentication.Controls.Add(this.Passwordtxt);
			this.pnlAuthentication.Controls.Add(this.lblEmail);
			this.pnlAuthentication.Controls.Add(this.Emailtxt);
			this.pnlAuthentication.Controls.Add(this.pnlSignInHeader);
			this.pnlAuthentication.Controls.Add(this.pnlSignInFooter);
			this.pnlAuthentication.Location = new System.Drawing.Point(0, 0);
			this.pnlAuthentication.MaximumSize = new System.Drawing.Size(850, 650);
			this.pnlAuthentication.MinimumSize = new System.Drawing.Size(850, 650);
			this.pnlAuthentication.Name = "pnlAuthentication";
			this.pnlAuthentication.Size = new System.Drawing.Size(850, 650);
			this.pnlAuthentication.TabIndex = 0;
			this.pnlAuthentication.Visible = false;
			// 
			// pnlSocialMedia
			// 
			this.pnlSocialMedia.BackColor = System.Drawing.Color.White;
			this.pnlSocialMedia.Controls.Add(this.lblSocialMedia);
			this.pnlSocialMedia.Controls.Add(this.btnGoogleSignin);
			this.pnlSocialMedia.ForeColor = System.Drawing.SystemColors.ControlText;
			this.pnlSocialMedia.Location = new System.Drawing.Point(207, 107);
			this.pnlSocialMedia.Name = "pnlSocialMedia";
			this.pnlSocialMedia.Size = new System.Drawing.Size(481, 84);
			this.pnlSocialMedia.TabIndex = 82;
			// 
			// lblSocialMedia
			// 
			this.lblSocialMedia.AutoSize = true;
			this.lblSocialMedia.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSocialMedia.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
			this.lblSocialMedia.Location = new System.Drawing.Point(113, 3);
			this.lblSocialMedia.Name = "lblSocialMedia";
			this.lblSocialMedia.Size = new System.Drawing.Size(254, 24);
			this.lblSocialMedia.TabIndex = 1;
			this.lblSocialMedia.Text = "or sign in to account using";
			this.lblSocialMedia.Click += new System.EventHandler(this.lblSocialMedia_Click);
			// 
			// btnGoogleSignin
			// 
			this.btnGoogleSignin.BackColor = System.Drawing.Color.FromArgb(243, 66, 53);
			this.btnGoogleSignin.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnGoogleSignin.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.btnGoogleSignin.FlatAppearance.BorderSize = 0;
			this.btnGoogleSignin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGoogleSignin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnGoogleSignin.ForeColor = System.Drawing.Color.White;
			this.btnGoogleSignin.Image = ((System.Drawing.Image)(resources.GetObject("btnGoogleSignin.Image")));
			this.btnGoogleSignin.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnGoogleSignin.Location = new System.Drawing.Point(122, 35);
			this.btnGoogleSignin.Name = "btnGoogleSignin";
			this.btnGoogleSignin.Size = new System.Drawing.Size(235, 35);
			this.btnGoogleSignin.TabIndex = 0;
			this.btnGoogleSignin.Text = "  GOOGLE+";
			this.btnGoogleSignin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnGoogleSignin.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGoogleSignin.UseVisualStyleBackColor = false;
			this.btnGoogleSignin.Click += new System.EventHandler(this.btnGoogleSignin_Click);
			// 
			// lnkActCodeLearn
			// 
			this.lnkActCodeLearn.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.lnkActCodeLearn.AutoSize = true;
			this.lnkActCodeLearn.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkActCodeLearn.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.lnkActCodeLearn.Location = new System.Drawing.Point(607, 464);
			this.lnkActCodeLearn.Name = "lnkActCodeLearn";
			this.lnkActCodeLearn.Size = new System.Drawing.Size(81, 16);
			this.lnkActCodeLearn.TabIndex = 83;
			this.lnkActCodeLearn.TabStop = true;
			this.lnkActCodeLearn.Text = "Learn More";
			this.lnkActCodeLearn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lnkActCodeLearn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkActCodeLearn_LinkClicked);
			// 
			// btnFacebook
			// 
			this.btnFacebook.BackColor = System.Drawing.Color.FromArgb(59, 89, 152);
			this.btnFacebook.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnFacebook.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnFacebook.FlatAppearance.BorderSize = 0;
			this.btnFacebook.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFacebook.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnFacebook.ForeColor = System.Drawing.Color.White;
			this.btnFacebook.Image = ((System.Drawing.Image)(resources.GetObject("btnFacebook.Image")));
			this.btnFacebook.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnFacebook.Location = new System.Drawing.Point(44, 191);
			this.btnFacebook.Name = "btnFacebook";
			this.btnFacebook.Size = new System.Drawing.Size(235, 35);
			this.btnFacebook.TabIndex = 0;
			this.btnFacebook.Text = "  FACEBOOK";
			this.btnFacebook.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnFacebook.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnFacebook.UseVisualStyleBackColor = false;
			this.btnFacebook.Visible = false;
			this.btnFacebook.Click += new System.EventHandler(this.btnFacebook_Click);
			// 
			// lblActivationCode
			// 
			this.lblActivationCode.AutoSize = true;
			this.lblActivationCode.Font = new System.Drawing.Font("Arial", 14F);
			this.lblActivationCode.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
			this.lblActivationCode.Location = new System.Drawing.Point(207, 400);
			this.lblActivationCode.Name = "lblActivationCode";
			this.lblActivationCode.Size = new System.Drawing.Size(148, 22);
			this.lblActivationCode.TabIndex = 82;
			this.lblActivationCode.Text = "Activation Code:";
			this.lblActivationCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtActivationCode
			// 
			this.txtActivationCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtActivationCode.Font = new System.Drawing.Font("Arial", 12F);
			this.txtActivationCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtActivationCode.Location = new System.Drawing.Point(207, 431);
			this.txtActivationCode.Name = "txtActivationCode";
			this.txtActivationCode.Size = new System.Drawing.Size(480, 26);
			this.txtActivationCode.TabIndex = 32;
			// 
			// pnlSignInControls
			// 
			this.pnlSignInControls.BackColor = System.Drawing.Color.White;
			this.pnlSignInControls.Controls.Add(this.pnlSignInBtn);
			this.pnlSignInControls.Controls.Add(this.ImgNewAccount);
			this.pnlSignInControls.Controls.Add(this.lblcreatenew);
			this.pnlSignInControls.Location = new System.Drawing.Point(205, 493);
			this.pnlSignInControls.Name = "pnlSignInControls";
			this.pnlSignInControls.Size = new System.Drawing.Size(503, 100);
			this.pnlSignInControls.TabIndex = 81;
			// 
			// pnlSignInBtn
			// 
			this.pnlSignInBtn.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.pnlSignInBtn.Controls.Add(this.lblSignInBtn);
			this.pnlSignInBtn.Controls.Add(this.ImgSignInLoader);
			this.pnlSignInBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pnlSignInBtn.Font = new System.Drawing.Font("Arial", 12F);
			this.pnlSignInBtn.Location = new System.Drawing.Point(2, 11);
			this.pnlSignInBtn.Name = "pnlSignInBtn";
			this.pnlSignInBtn.Size = new System.Drawing.Size(480, 35);
			this.pnlSignInBtn.TabIndex = 33;
			this.pnlSignInBtn.Click += new System.EventHandler(this.SigninBtn_Click);
			this.pnlSignInBtn.MouseEnter += new System.EventHandler(this.pnlSignInBtn_MouseEnter);
			this.pnlSignInBtn.MouseLeave += new System.EventHandler(this.pnlSignInBtn_MouseLeave);
			// 
			// lblSignInBtn
			// 
			this.lblSignInBtn.AutoSize = true;
			this.lblSignInBtn.BackColor = System.Drawing.Color.Transparent;
			this.lblSignInBtn.ForeColor = System.Drawing.Color.White;
			this.lblSignInBtn.Location = new System.Drawing.Point(208, 8);
			this.lblSignInBtn.Name = "lblSignInBtn";
			this.lblSignInBtn.Size = new System.Drawing.Size(52, 18);
			this.lblSignInBtn.TabIndex = 1;
			this.lblSignInBtn.Text = "Signin";
			this.lblSignInBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSignInBtn.Click += new System.EventHandler(this.SigninBtn_Click);
			this.lblSignInBtn.MouseEnter += new System.EventHandler(this.pnlSignInBtn_MouseEnter);
			this.lblSignInBtn.MouseLeave += new System.EventHandler(this.pnlSignInBtn_MouseLeave);
			// 
			// ImgSignInLoader
			// 
			this.ImgSignInLoader.Image = ((System.Drawing.Image)(resources.GetObject("ImgSignInLoader.Image")));
			this.ImgSignInLoader.Location = new System.Drawing.Point(318, 4);
			this.ImgSignInLoader.Name = "ImgSignInLoader";
			this.ImgSignInLoader.Size = new System.Drawing.Size(26, 26);
			this.ImgSignInLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ImgSignInLoader.TabIndex = 0;
			this.ImgSignInLoader.TabStop = false;
			this.ImgSignInLoader.Click += new System.EventHandler(this.SigninBtn_Click);
			this.ImgSignInLoader.MouseEnter += new System.EventHandler(this.pnlSignInBtn_MouseEnter);
			this.ImgSignInLoader.MouseLeave += new System.EventHandler(this.pnlSignInBtn_MouseLeave);
			// 
			// ImgNewAccount
			// 
			this.ImgNewAccount.Image = ((System.Drawing.Image)(resources.GetObject("ImgNewAccount.Image")));
			this.ImgNewAccount.Location = new System.Drawing.Point(5, 66);
			this.ImgNewAccount.Name = "ImgNewAccount";
			this.ImgNewAccount.Size = new System.Drawing.Size(16, 16);
			this.ImgNewAccount.TabIndex = 80;
			this.ImgNewAccount.TabStop = false;
			// 
			// ImgForgotPass
			// 
			this.ImgForgotPass.Image = ((System.Drawing.Image)(resources.GetObject("ImgForgotPass.Image")));
			this.ImgForgotPass.Location = new System.Drawing.Point(64, 152);
			this.ImgForgotPass.Name = "ImgForgotPass";
			this.ImgForgotPass.Size = new System.Drawing.Size(16, 16);
			this.ImgForgotPass.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ImgForgotPass.TabIndex = 79;
			this.ImgForgotPass.TabStop = false;
			this.ImgForgotPass.Visible = false;
			// 
			// ImgDalvoniaSignIn
			// 
			this.ImgDalvoniaSignIn.BackColor = System.Drawing.Color.Transparent;
			this.ImgDalvoniaSignIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ImgDalvoniaSignIn.Image = ((System.Drawing.Image)(resources.GetObject("ImgDalvoniaSignIn.Image")));
			this.ImgDalvoniaSignIn.Location = new System.Drawing.Point(344, 120);
			this.ImgDalvoniaSignIn.Name = "ImgDalvoniaSignIn";
			this.ImgDalvoniaSignIn.Size = new System.Drawing.Size(212, 68);
			this.ImgDalvoniaSignIn.TabIndex = 78;
			this.ImgDalvoniaSignIn.TabStop = false;
			// 
			// lnkForgotPassword
			// 
			this.lnkForgotPassword.ActiveLinkColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.lnkForgotPassword.AutoSize = true;
			this.lnkForgotPassword.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkForgotPassword.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.lnkForgotPassword.Location = new System.Drawing.Point(206, 357);
			this.lnkForgotPassword.Name = "lnkForgotPassword";
			this.lnkForgotPassword.Size = new System.Drawing.Size(122, 16);
			this.lnkForgotPassword.TabIndex = 76;
			this.lnkForgotPassword.TabStop = true;
			this.lnkForgotPassword.Text = "Forgot password?";
			this.lnkForgotPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lnkForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkForgotPassword_LinkClicked);
			// 
			// pnlCongrats
			// 
			this.pnlCongrats.Controls.Add(this.pnlCongratsContainer);
			this.pnlCongrats.Controls.Add(this.pnlCongratsFooter);
			this.pnlCongrats.Controls.Add(this.pnlCongratsHeader);
			this.pnlCongrats.Location = new System.Drawing.Point(0, 0);
			this.pnlCongrats.MaximumSize = new System.Drawing.Size(850, 650);
			this.pnlCongrats.MinimumSize = new System.Drawing.Size(850, 650);
			this.pnlCongrats.Name = "pnlCongrats";
			this.pnlCongrats.Size = new System.Drawing.Size(850, 650);
			this.pnlCongrats.TabIndex = 41;
			this.pnlCongrats.Visible = false;
			// 
			// pnlCongratsContainer
			// 
			this.pnlCongratsContainer.AutoSize = true;
			this.pnlCongratsContainer.Controls.Add(this.lblCongratsDesc);
			this.pnlCongratsContainer.Controls.Add(this.ImgCongrats);
			this.pnlCongratsContainer.Controls.Add(this.lblCongratsBlue);
			this.pnlCongratsContainer.Location = new System.Drawing.Point(264, 259);
			this.pnlCongratsContainer.Name = "pnlCongratsContainer";
			this.pnlCongratsContainer.Size = new System.Drawing.Size(448, 80);
			this.pnlCongratsContainer.TabIndex = 37;
			// 
			// lblCongratsDesc
			// 
			this.lblCongratsDesc.AutoSize = true;
			this.lblCongratsDesc.Font = new System.Drawing.Font("Arial", 10F);
			this.lblCongratsDesc.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.lblCongratsDesc.Location = new System.Drawing.Point(71, 46);
			this.lblCongratsDesc.Name = "lblCongratsDesc";
			this.lblCongratsDesc.Size = new System.Drawing.Size(272, 16);
			this.lblCongratsDesc.TabIndex = 38;
			this.lblCongratsDesc.Text = "You have successfully set up your backup";
			// 
			// ImgCongrats
			// 
			this.ImgCongrats.BackColor = System.Drawing.Color.Transparent;
			this.ImgCongrats.Image = ((System.Drawing.Image)(resources.GetObject("ImgCongrats.Image")));
			this.ImgCongrats.Location = new System.Drawing.Point(0, 0);
			this.ImgCongrats.Name = "ImgCongrats";
			this.ImgCongrats.Size = new System.Drawing.Size(66, 65);
			this.ImgCongrats.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ImgCongrats.TabIndex = 37;
			this.ImgCongrats.TabStop = false;
			// 
			// lblCongratsBlue
			// 
			this.lblCongratsBlue.AutoSize = true;
			this.lblCongratsBlue.BackColor = System.Drawing.Color.Transparent;
			this.lblCongratsBlue.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold);
			this.lblCongratsBlue.ForeColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.lblCongratsBlue.Location = new System.Drawing.Point(70, 8);
			this.lblCongratsBlue.Name = "lblCongratsBlue";
			this.lblCongratsBlue.Size = new System.Drawing.Size(194, 27);
			this.lblCongratsBlue.TabIndex = 36;
			this.lblCongratsBlue.Text = "Congratulations";
			this.lblCongratsBlue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlCongratsFooter
			// 
			this.pnlCongratsFooter.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.pnlCongratsFooter.Controls.Add(this.btnWizardDone);
			this.pnlCongratsFooter.Location = new System.Drawing.Point(0, 600);
			this.pnlCongratsFooter.Name = "pnlCongratsFooter";
			this.pnlCongratsFooter.Size = new System.Drawing.Size(850, 50);
			this.pnlCongratsFooter.TabIndex = 26;
			// 
			// btnWizardDone
			// 
			this.btnWizardDone.AutoSize = true;
			this.btnWizardDone.BackColor = System.Drawing.Color.Transparent;
			this.btnWizardDone.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnWizardDone.FlatAppearance.BorderSize = 0;
			this.btnWizardDone.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnWizardDone.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(56, 56, 56);
			this.btnWizardDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWizardDone.Font = new System.Drawing.Font("Arial", 13F);
			this.btnWizardDone.ForeColor = System.Drawing.Color.White;
			this.btnWizardDone.Image = ((System.Drawing.Image)(resources.GetObject("btnWizardDone.Image")));
			this.btnWizardDone.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWizardDone.Location = new System.Drawing.Point(650, 0);
			this.btnWizardDone.Name = "btnWizardDone";
			this.btnWizardDone.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
			this.btnWizardDone.Size = new System.Drawing.Size(200, 50);
			this.btnWizardDone.TabIndex = 36;
			this.btnWizardDone.Text = "Done";
			this.btnWizardDone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWizardDone.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.toolTip1.SetToolTip(this.btnWizardDone, "Done");
			this.btnWizardDone.UseVisualStyleBackColor = false;
			this.btnWizardDone.Click += new System.EventHandler(this.btnWizardDone_Click);
			// 
			// pnlCongratsHeader
			// 
			this.pnlCongratsHeader.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.pnlCongratsHeader.Controls.Add(this.lblCongratsTitle);
			this.pnlCongratsHeader.Controls.Add(this.pnlCongratsAccent);
			this.pnlCongratsHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlCongratsHeader.Name = "pnlCongratsHeader";
			this.pnlCongratsHeader.Size = new System.Drawing.Size(850, 92);
			this.pnlCongratsHeader.TabIndex = 25;
			// 
			// lblCongratsTitle
			// 
			this.lblCongratsTitle.AutoSize = true;
			this.lblCongratsTitle.Font = new System.Drawing.Font("Arial", 16F);
			this.lblCongratsTitle.ForeColor = System.Drawing.Color.White;
			this.lblCongratsTitle.Location = new System.Drawing.Point(20, 29);
			this.lblCongratsTitle.Name = "lblCongratsTitle";
			this.lblCongratsTitle.Size = new System.Drawing.Size(162, 25);
			this.lblCongratsTitle.TabIndex = 24;
			this.lblCongratsTitle.Text = "Congratulations";
			// 
			// pnlCongratsAccent
			// 
			this.pnlCongratsAccent.BackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.pnlCongratsAccent.Location = new System.Drawing.Point(0, 83);
			this.pnlCongratsAccent.Name = "pnlCongratsAccent";
			this.pnlCongratsAccent.Size = new System.Drawing.Size(850, 9);
			this.pnlCongratsAccent.TabIndex = 26;
			// 
			// pnlDataselection
			// 
			this.pnlDataselection.Controls.Add(this.plnFilesFolders);
			this.pnlDataselection.Controls.Add(this.pnlColdStorage);
			this.pnlDataselection.Controls.Add(this.plnSmartSelection);
			this.pnlDataselection.Controls.Add(this.pnlDStorageContainerMain);
			this.pnlDataselection.Controls.Add(this.panel32);
			this.pnlDataselection.Controls.Add(this.pnlDSFooter);
			this.pnlDataselection.Controls.Add(this.pnlColdStorageContainer);
			this.pnlDataselection.Controls.Add(this.pnlDSHeader);
			this.pnlDataselection.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlDataselection.Location = new System.Drawing.Point(0, 150);
			this.pnlDataselection.MaximumSize = new System.Drawing.Size(850, 650);
			this.pnlDataselection.MinimumSize = new System.Drawing.Size(850, 650);
			this.pnlDataselection.Name = "pnlDataselection";
			this.pnlDataselection.Size = new System.Drawing.Size(850, 650);
			this.pnlDataselection.TabIndex = 27;
			this.pnlDataselection.Visible = false;
			this.pnlDataselection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// plnFilesFolders
			// 
			this.plnFilesFolders.Controls.Add(this.btnRefreshTreeListView);
			this.plnFilesFolders.Controls.Add(this.pnlShellLoader);
			this.plnFilesFolders.Controls.Add(this.pnlFilesFoldersXP_MAC);
			this.plnFilesFolders.Font = new System.Drawing.Font("Arial", 10F);
			this.plnFilesFolders.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.plnFilesFolders.Location = new System.Drawing.Point(18, 115);
			this.plnFilesFolders.Name = "plnFilesFolders";
			this.plnFilesFolders.Size = new System.Drawing.Size(800, 389);
			this.plnFilesFolders.TabIndex = 52;
			this.plnFilesFolders.Visible = false;
			// 
			// btnRefreshTreeListView
			// 
			this.btnRefreshTreeListView.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnRefreshTreeListView.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRefreshTreeListView.FlatAppearance.BorderSize = 0;
			this.btnRefreshTreeListView.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnRefreshTreeListView.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnRefreshTreeListView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRefreshTreeListView.ForeColor = System.Drawing.Color.White;
			this.btnRefreshTreeListView.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshTreeListView.Image")));
			this.btnRefreshTreeListView.Location = new System.Drawing.Point(693, 7);
			this.btnRefreshTreeListView.Name = "btnRefreshTreeListView";
			this.btnRefreshTreeListView.Size = new System.Drawing.Size(99, 23);
			this.btnRefreshTreeListView.TabIndex = 63;
			this.btnRefreshTreeListView.Text = "Refresh";
			this.btnRefreshTreeListView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRefreshTreeListView.UseVisualStyleBackColor = false;
			this.btnRefreshTreeListView.Click += new System.EventHandler(this.btnRefreshTreeListView_Click);
			// 
			// pnlShellLoader
			// 
			this.pnlShellLoader.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.pnlShellLoader.Controls.Add(this.panel9);
			this.pnlShellLoader.Location = new System.Drawing.Point(46, 6);
			this.pnlShellLoader.Name = "pnlShellLoader";
			this.pnlShellLoader.Size = new System.Drawing.Size(200, 120);
			this.pnlShellLoader.TabIndex = 8;
			// 
			// panel9
			// 
			this.panel9.BackColor = System.Drawing.Color.White;
			this.panel9.Controls.Add(this.ImgShellLoader);
			this.panel9.Controls.Add(this.lblShellLoader);
			this.panel9.Location = new System.Drawing.Point(4, 4);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(192, 112);
			this.panel9.TabIndex = 0;
			// 
			// ImgShellLoader
			// 
			this.ImgShellLoader.BackColor = System.Drawing.Color.Transparent;
			this.ImgShellLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ImgShellLoader.Image = ((System.Drawing.Image)(resources.GetObject("ImgShellLoader.Image")));
			this.ImgShellLoader.Location = new System.Drawing.Point(64, 8);
			this.ImgShellLoader.Name = "ImgShellLoader";
			this.ImgShellLoader.Size = new System.Drawing.Size(64, 64);
			this.ImgShellLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ImgShellLoader.TabIndex = 1;
			this.ImgShellLoader.TabStop = false;
			// 
			// lblShellLoader
			// 
			this.lblShellLoader.BackColor = System.Drawing.Color.White;
			this.lblShellLoader.Font = new System.Drawing.Font("Arial", 10F);
			this.lblShellLoader.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.lblShellLoader.Location = new System.Drawing.Point(1, 82);
			this.lblShellLoader.Name = "lblShellLoader";
			this.lblShellLoader.Size = new System.Drawing.Size(190, 30);
			this.lblShellLoader.TabIndex = 0;
			this.lblShellLoader.Text = "Loading...";
			this.lblShellLoader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlFilesFoldersXP_MAC
			// 
			this.pnlFilesFoldersXP_MAC.Controls.Add(this.lblNoPathsXP);
			this.pnlFilesFoldersXP_MAC.Controls.Add(this.btnDataSelectionRemove);
			this.pnlFilesFoldersXP_MAC.Controls.Add(this.btnAddFolder);
			this.pnlFilesFoldersXP_MAC.Controls.Add(this.btnAddFile);
			this.pnlFilesFoldersXP_MAC.Controls.Add(this.gvPaths);
			this.pnlFilesFoldersXP_MAC.Location = new System.Drawing.Point(3, 63);
			this.pnlFilesFoldersXP_MAC.Name = "pnlFilesFoldersXP_MAC";
			this.pnlFilesFoldersXP_MAC.Size = new System.Drawing.Size(773, 296);
			this.pnlFilesFoldersXP_MAC.TabIndex = 1;
			// 
			// lblNoPathsXP
			// 
			this.lblNoPathsXP.AllowDrop = true;
			this.lblNoPathsXP.Location = new System.Drawing.Point(25, 160);
			this.lblNoPathsXP.Name = "lblNoPathsXP";
			this.lblNoPathsXP.Size = new System.Drawing.Size(556, 42);
			this.lblNoPathsXP.TabIndex = 64;
			this.lblNoPathsXP.Text = "label4";
			this.lblNoPathsXP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNoPathsXP.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblNoPathsXP_DragDrop);
			this.lblNoPathsXP.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblNoPathsXP_DragEnter);
			// 
			// btnDataSelectionRemove
			// 
			this.btnDataSelectionRemove.AutoSize = true;
			this.btnDataSelectionRemove.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnDataSelectionRemove.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDataSelectionRemove.FlatAppearance.BorderSize = 0;
			this.btnDataSelectionRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnDataSelectionRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnDataSelectionRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDataSelectionRemove.Font = new System.Drawing.Font("Arial", 12F);
			this.btnDataSelectionRemove.ForeColor = System.Drawing.Color.White;
			this.btnDataSelectionRemove.Location = new System.Drawing.Point(613, 116);
			this.btnDataSelectionRemove.Name = "btnDataSelectionRemove";
			this.btnDataSelectionRemove.Size = new System.Drawing.Size(150, 38);
			this.btnDataSelectionRemove.TabIndex = 63;
			this.btnDataSelectionRemove.Text = "Remove";
			this.btnDataSelectionRemove.UseVisualStyleBackColor = false;
			this.btnDataSelectionRemove.Click += new System.EventHandler(this.btnDataSelectionRemove_Click);
			// 
			// btnAddFolder
			// 
			this.btnAddFolder.AutoSize = true;
			this.btnAddFolder.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnAddFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddFolder.FlatAppearance.BorderSize = 0;
			this.btnAddFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddFolder.Font = new System.Drawing.Font("Arial", 12F);
			this.btnAddFolder.ForeColor = System.Drawing.Color.White;
			this.btnAddFolder.Location = new System.Drawing.Point(613, 71);
			this.btnAddFolder.Name = "btnAddFolder";
			this.btnAddFolder.Size = new System.Drawing.Size(150, 38);
			this.btnAddFolder.TabIndex = 62;
			this.btnAddFolder.Text = "Add Folder";
			this.btnAddFolder.UseVisualStyleBackColor = false;
			this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
			// 
			// btnAddFile
			// 
			this.btnAddFile.AutoSize = true;
			this.btnAddFile.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnAddFile.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddFile.FlatAppearance.BorderSize = 0;
			this.btnAddFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddFile.Font = new System.Drawing.Font("Arial", 12F);
			this.btnAddFile.ForeColor = System.Drawing.Color.White;
			this.btnAddFile.Location = new System.Drawing.Point(613, 27);
			this.btnAddFile.Name = "btnAddFile";
			this.btnAddFile.Size = new System.Drawing.Size(150, 38);
			this.btnAddFile.TabIndex = 61;
			this.btnAddFile.Text = "Add File";
			this.btnAddFile.UseVisualStyleBackColor = false;
			this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
			// 
			// gvPaths
			// 
			this.gvPaths.AllowDrop = true;
			this.gvPaths.AllowUserToAddRows = false;
			this.gvPaths.AllowUserToDeleteRows = false;
			this.gvPaths.AllowUserToResizeColumns = false;
			this.gvPaths.AllowUserToResizeRows = false;
			this.gvPaths.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.gvPaths.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.gvPaths.BackgroundColor = System.Drawing.Color.White;
			this.gvPaths.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gvPaths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.Rule});
			this.gvPaths.EnableHeadersVisualStyles = false;
			this.gvPaths.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gvPaths.Location = new System.Drawing.Point(2, 27);
			this.gvPaths.Name = "gvPaths";
			this.gvPaths.RowHeadersVisible = false;
			this.gvPaths.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPaths.Size = new System.Drawing.Size(605, 316);
			this.gvPaths.TabIndex = 40;
			this.gvPaths.DragDrop += new System.Windows.Forms.DragEventHandler(this.gvPaths_DragDrop);
			this.gvPaths.DragEnter += new System.Windows.Forms.DragEventHandler(this.gvPaths_DragEnter);
			// 
			// Rule
			// 
			this.Rule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Rule.HeaderText = "Path";
			this.Rule.Name = "Rule";
			this.Rule.ReadOnly = true;
			// 
			// pnlColdStorage
			// 
			this.pnlColdStorage.Controls.Add(this.gvPathsColdStorage);
			this.pnlColdStorage.Controls.Add(this.btnAddCSSS);
			this.pnlColdStorage.Controls.Add(this.lblColdStorageDesc);
			this.pnlColdStorage.Controls.Add(this.lblNoPathsXPColdStorage);
			this.pnlColdStorage.Controls.Add(this.btnRemoveColdStorage);
			this.pnlColdStorage.Controls.Add(this.btnAddFolderColdStorage);
			this.pnlColdStorage.Controls.Add(this.btnAddFileColdStorage);
			this.pnlColdStorage.Location = new System.Drawing.Point(27, 223);
			this.pnlColdStorage.Name = "pnlColdStorage";
			this.pnlColdStorage.Size = new System.Drawing.Size(773, 262);
			this.pnlColdStorage.TabIndex = 65;
			this.pnlColdStorage.Visible = false;
			// 
			// gvPathsColdStorage
			// 
			this.gvPathsColdStorage.AllowDrop = true;
			this.gvPathsColdStorage.AllowUserToAddRows = false;
			this.gvPathsColdStorage.AllowUserToDeleteRows = false;
			this.gvPathsColdStorage.AllowUserToResizeColumns = false;
			this.gvPathsColdStorage.AllowUserToResizeRows = false;
			this.gvPathsColdStorage.BackgroundColor = System.Drawing.Color.White;
			this.gvPathsColdStorage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gvPathsColdStorage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.dataGridViewTextBoxColumn1});
			this.gvPathsColdStorage.EnableHeadersVisualStyles = false;
			this.gvPathsColdStorage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gvPathsColdStorage.Location = new System.Drawing.Point(5, 42);
			this.gvPathsColdStorage.Name = "gvPathsColdStorage";
			this.gvPathsColdStorage.RowHeadersVisible = false;
			this.gvPathsColdStorage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPathsColdStorage.Size = new System.Drawing.Size(540, 316);
			this.gvPathsColdStorage.TabIndex = 40;
			this.gvPathsColdStorage.DragDrop += new System.Windows.Forms.DragEventHandler(this.gvPathsColdStorage_DragDrop);
			this.gvPathsColdStorage.DragEnter += new System.Windows.Forms.DragEventHandler(this.gvPathsColdStorage_DragEnter);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
			this.dataGridViewTextBoxColumn1.HeaderText = "Path";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// btnAddCSSS
			// 
			this.btnAddCSSS.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnAddCSSS.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddCSSS.FlatAppearance.BorderSize = 0;
			this.btnAddCSSS.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddCSSS.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddCSSS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddCSSS.Font = new System.Drawing.Font("Arial", 10F);
			this.btnAddCSSS.ForeColor = System.Drawing.Color.White;
			this.btnAddCSSS.Location = new System.Drawing.Point(552, 130);
			this.btnAddCSSS.Name = "btnAddCSSS";
			this.btnAddCSSS.Size = new System.Drawing.Size(214, 38);
			this.btnAddCSSS.TabIndex = 66;
			this.btnAddCSSS.Text = "Add Smart Selection";
			this.btnAddCSSS.UseVisualStyleBackColor = false;
			this.btnAddCSSS.Click += new System.EventHandler(this.btnAddCSSS_Click);
			// 
			// lblColdStorageDesc
			// 
			this.lblColdStorageDesc.AutoSize = true;
			this.lblColdStorageDesc.BackColor = System.Drawing.Color.Transparent;
			this.lblColdStorageDesc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblColdStorageDesc.ForeColor = System.Drawing.Color.Black;
			this.lblColdStorageDesc.Location = new System.Drawing.Point(5, 13);
			this.lblColdStorageDesc.MaximumSize = new System.Drawing.Size(728, 60);
			this.lblColdStorageDesc.Name = "lblColdStorageDesc";
			this.lblColdStorageDesc.Size = new System.Drawing.Size(41, WmPaint);
			this.lblColdStorageDesc.TabIndex = 65;
			this.lblColdStorageDesc.Text = "label4";
			// 
			// lblNoPathsXPColdStorage
			// 
			this.lblNoPathsXPColdStorage.AllowDrop = true;
			this.lblNoPathsXPColdStorage.Location = new System.Drawing.Point(11, 172);
			this.lblNoPathsXPColdStorage.Name = "lblNoPathsXPColdStorage";
			this.lblNoPathsXPColdStorage.Size = new System.Drawing.Size(527, 42);
			this.lblNoPathsXPColdStorage.TabIndex = 64;
			this.lblNoPathsXPColdStorage.Text = "label4";
			this.lblNoPathsXPColdStorage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNoPathsXPColdStorage.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblNoPathsXPColdStorage_DragDrop);
			this.lblNoPathsXPColdStorage.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblNoPathsXPColdStorage_DragEnter);
			// 
			// btnRemoveColdStorage
			// 
			this.btnRemoveColdStorage.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnRemoveColdStorage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRemoveColdStorage.FlatAppearance.BorderSize = 0;
			this.btnRemoveColdStorage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnRemoveColdStorage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnRemoveColdStorage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemoveColdStorage.Font = new System.Drawing.Font("Arial", 10F);
			this.btnRemoveColdStorage.ForeColor = System.Drawing.Color.White;
			this.btnRemoveColdStorage.Location = new System.Drawing.Point(552, 174);
			this.btnRemoveColdStorage.Name = "btnRemoveColdStorage";
			this.btnRemoveColdStorage.Size = new System.Drawing.Size(214, 38);
			this.btnRemoveColdStorage.TabIndex = 63;
			this.btnRemoveColdStorage.Text = "Remove";
			this.btnRemoveColdStorage.UseVisualStyleBackColor = false;
			this.btnRemoveColdStorage.Click += new System.EventHandler(this.btnRemoveColdStorage_Click);
			// 
			// btnAddFolderColdStorage
			// 
			this.btnAddFolderColdStorage.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnAddFolderColdStorage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddFolderColdStorage.FlatAppearance.BorderSize = 0;
			this.btnAddFolderColdStorage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFolderColdStorage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFolderColdStorage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddFolderColdStorage.Font = new System.Drawing.Font("Arial", 10F);
			this.btnAddFolderColdStorage.ForeColor = System.Drawing.Color.White;
			this.btnAddFolderColdStorage.Location = new System.Drawing.Point(552, 86);
			this.btnAddFolderColdStorage.Name = "btnAddFolderColdStorage";
			this.btnAddFolderColdStorage.Size = new System.Drawing.Size(214, 38);
			this.btnAddFolderColdStorage.TabIndex = 62;
			this.btnAddFolderColdStorage.Text = "Add Folder";
			this.btnAddFolderColdStorage.UseVisualStyleBackColor = false;
			this.btnAddFolderColdStorage.Click += new System.EventHandler(this.btnAddFolderColdStorage_Click);
			// 
			// btnAddFileColdStorage
			// 
			this.btnAddFileColdStorage.BackColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.btnAddFileColdStorage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddFileColdStorage.FlatAppearance.BorderSize = 0;
			this.btnAddFileColdStorage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFileColdStorage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(43, 144, 219);
			this.btnAddFileColdStorage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddFileColdStorage.Font = new System.Drawing.Font("Arial", 10F);
			this.btnAddFileColdStorage.ForeColor = System.Drawing.Color.White;
			this.btnAddFileColdStorage.Location = new System.Drawing.Point(552, 42);
			this.btnAddFileColdStorage.Name = "btnAddFileColdStorage";
			this.btnAddFileColdStorage.Size = new System.Drawing.Size(214, 38);
			this.btnAddFileColdStorage.TabIndex = 61;
			this.btnAddFileColdStorage.Text = "Add File";
			this.btnAddFileColdStorage.UseVisualStyleBackColor = false;
			this.btnAddFileColdStorage.Click += new System.EventHandler(this.btnAddFileColdStorage_Click);
			// 
			// plnSmartSelection
			// 
			this.plnSmartSelection.Controls.Add(this.lnkSelectAll);
			this.plnSmartSelection.Controls.Add(this.lnkClearAll);
			this.plnSmartSelection.Controls.Add(this.tblSS);
			this.plnSmartSelection.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.plnSmartSelection.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.plnSmartSelection.Location = new System.Drawing.Point(21, 118);
			this.plnSmartSelection.Name = "plnSmartSelection";
			this.plnSmartSelection.Size = new System.Drawing.Size(800, 394);
			this.plnSmartSelection.TabIndex = 51;
			this.plnSmartSelection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// lnkSelectAll
			// 
			this.lnkSelectAll.ActiveLinkColor = System.Drawing.Color.FromArgb(106, 166, 218);
			this.lnkSelectAll.AutoSize = true;
			this.lnkSelectAll.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkSelectAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkSelectAll.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.lnkSelectAll.Location = new System.Drawing.Point(728, 376);
			this.lnkSelectAll.Name = "lnkSelectAll";
			this.lnkSelectAll.Size = new System.Drawing.Size(65, 16);
			this.lnkSelectAll.TabIndex = 79;
			this.lnkSelectAll.TabStop = true;
			this.lnkSelectAll.Text = "Select All";
			this.lnkSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lnkSelectAll.Click += new System.EventHandler(this.OnLnkSelectAll);
			// 
			// lnkClearAll
			// 
			this.lnkClearAll.ActiveLinkColor = System.Drawing.Color.FromArgb(106, 166, 218);
			this.lnkClearAll.AutoSize = true;
			this.lnkClearAll.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkClearAll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkClearAll.LinkColor = System.Drawing.Color.FromArgb(0, 114, 198);
			this.lnkClearAll.Location = new System.Drawing.Point(656, 376);
			this.lnkClearAll.Name = "lnkClearAll";
			this.lnkClearAll.Size = new System.Drawing.Size(60, 16);
			this.lnkClearAll.TabIndex = 78;
			this.lnkClearAll.TabStop = true;
			this.lnkClearAll.Text = "Clear All";
			this.lnkClearAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lnkClearAll.Click += new System.EventHandler(this.OnLinkClearAll);
			// 
			// tblSS
			// 
			this.tblSS.ColumnCount = 3;
			this.tblSS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.tblSS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tblSS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 251F));
			this.tblSS.Controls.Add(this.pnlOffice, 0, 3);
			this.tblSS.Controls.Add(this.pnlDesktop, 0, 1);
			this.tblSS.Controls.Add(this.pnlMail, 0, 0);
			this.tblSS.Controls.Add(this.pnlDocuments, 0, 2);
			this.tblSS.Controls.Add(this.pnlPhotos, 0, 4);
			this.tblSS.Controls.Add(this.pnlMusic, 2, 0);
			this.tblSS.Controls.Add(this.pnlVideos, 2, 1);
			this.tblSS.Controls.Add(this.pnlBookmarks, 2, 2);
			this.tblSS.Controls.Add(this.pnlFinanclial, 2, 3);
			this.tblSS.Controls.Add(this.pnlBooks, 2, 4);
			this.tblSS.Location = new System.Drawing.Point(125, 0);
			this.tblSS.Name = "tblSS";
			this.tblSS.RowCount = 5;
			this.tblSS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.10827F));
			this.tblSS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.10827F));
			this.tblSS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.10827F));
			this.tblSS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.10827F));
			this.tblSS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.5669F));
			this.tblSS.Size = new System.Drawing.Size(550, 360);
			this.tblSS.TabIndex = 77;
			this.tblSS.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// pnlOffice
			// 
			this.pnlOffice.BackColor = System.Drawing.Color.Transparent;
			this.pnlOffice.Controls.Add(this.ckbOffice);
			this.pnlOffice.Controls.Add(this.lblSizeOffice);
			this.pnlOffice.Controls.Add(this.btnEditOffice);
			this.pnlOffice.Controls.Add(this.ImgOfficeIcon);
			this.pnlOffice.Location = new System.Drawing.Point(3, 219);
			this.pnlOffice.Name = "pnlOffice";
			this.pnlOffice.Size = new System.Drawing.Size(243, 66);
			this.pnlOffice.TabIndex = 67;
			this.pnlOffice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// ckbOffice
			// 
			this.ckbOffice.AutoSize = true;
			this.ckbOffice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ckbOffice.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.ckbOffice.Location = new System.Drawing.Point(56, WmPaint);
			this.ckbOffice.Name = "ckbOffice";
			this.ckbOffice.Size = new System.Drawing.Size(68, 22);
			this.ckbOffice.TabIndex = 33;
			this.ckbOffice.Text = "Office";
			this.ckbOffice.UseVisualStyleBackColor = true;
			this.ckbOffice.CheckedChanged += new System.EventHandler(this.ckbOffice_CheckedChanged);
			this.ckbOffice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// lblSizeOffice
			// 
			this.lblSizeOffice.AutoSize = true;
			this.lblSizeOffice.Font = new System.Drawing.Font("Arial", 8F);
			this.lblSizeOffice.Location = new System.Drawing.Point(72, 48);
			this.lblSizeOffice.Name = "lblSizeOffice";
			this.lblSizeOffice.Size = new System.Drawing.Size(30, 14);
			this.lblSizeOffice.TabIndex = 44;
			this.lblSizeOffice.Text = "size:";
			this.lblSizeOffice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSizeOffice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// btnEditOffice
			// 
			this.btnEditOffice.Image = ((System.Drawing.Image)(resources.GetObject("btnEditOffice.Image")));
			this.btnEditOffice.Location = new System.Drawing.Point(223, 4);
			this.btnEditOffice.Name = "btnEditOffice";
			this.btnEditOffice.Size = new System.Drawing.Size(16, 16);
			this.btnEditOffice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.btnEditOffice.TabIndex = 59;
			this.btnEditOffice.TabStop = false;
			this.btnEditOffice.Click += new System.EventHandler(this.OnEditSS);
			this.btnEditOffice.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// ImgOfficeIcon
			// 
			this.ImgOfficeIcon.Image = ((System.Drawing.Image)(resources.GetObject("ImgOfficeIcon.Image")));
			this.ImgOfficeIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("ImgOfficeIcon.InitialImage")));
			this.ImgOfficeIcon.Location = new System.Drawing.Point(5, 5);
			this.ImgOfficeIcon.Name = "ImgOfficeIcon";
			this.ImgOfficeIcon.Size = new System.Drawing.Size(40, 40);
			this.ImgOfficeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ImgOfficeIcon.TabIndex = 67;
			this.ImgOfficeIcon.TabStop = false;
			this.ImgOfficeIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// pnlDesktop
			// 
			this.pnlDesktop.BackColor = System.Drawing.Color.Transparent;
			this.pnlDesktop.Controls.Add(this.lblSizeDesktop);
			this.pnlDesktop.Controls.Add(this.ckbDesktop);
			this.pnlDesktop.Controls.Add(this.ImgDesktopIcon);
			this.pnlDesktop.Location = new System.Drawing.Point(3, 75);
			this.pnlDesktop.Name = "pnlDesktop";
			this.pnlDesktop.Size = new System.Drawing.Size(243, 66);
			this.pnlDesktop.TabIndex = 60;
			this.pnlDesktop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// lblSizeDesktop
			// 
			this.lblSizeDesktop.AutoSize = true;
			this.lblSizeDesktop.Font = new System.Drawing.Font("Arial", 8F);
			this.lblSizeDesktop.Location = new System.Drawing.Point(72, 48);
			this.lblSizeDesktop.Name = "lblSizeDesktop";
			this.lblSizeDesktop.Size = new System.Drawing.Size(30, 14);
			this.lblSizeDesktop.TabIndex = 37;
			this.lblSizeDesktop.Text = "size:";
			this.lblSizeDesktop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSizeDesktop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SSMouseMove);
			// 
			// ckbDesktop
			// 
			this.ckbDesktop.AutoSize = true;
			this.ckbDesktop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ckbDesktop.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.ckbDesktop.Location = new System.Drawing.Point(56, WmPaint);
			this.ckbDesktop.Name = "ckbDesktop";
			this.ckbDesktop.Size = new System.Drawing.Size(86, 22);
			this.ckbDesktop.TabIndex = 26;
			this.ckbDesktop.Text = "Desktop";
			this.ckbDesktop.UseVisualStyleBackColor = true;
		}
	}
}
