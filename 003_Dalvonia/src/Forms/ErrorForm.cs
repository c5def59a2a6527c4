/*
 * Shows a modal dialog that explains one online account, user or machine error and offers the
 * actions that fit it. The constructor or SetErrorType sets _ErrType and calls InitForm, which
 * puts one panel into _CurrentPanel and fills its text according to admin rights, edition mode and
 * branding. Buttons open a link, end the dialog, or call SwitchToWorkingState and start a worker
 * thread that asks the server again. The completion handlers parse the XML reply, decide whether
 * the error has cleared, and reach the UI thread through Invoke by method name: ManageSuccess,
 * SwitchToIdleState or ShowGeneralError.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Threading;

using WX;
using WX.Xml;
using WX.Html;
using Dalvonia.CommonTypes;
using GenieLog;
using Dalvonia.BackupManager;
using DalvoniaSharedLib;
using Dalvonia.OnlineHandler;


namespace Dalvonia.Forms
{
    /// <summary>
    /// Every error layout is a separate panel inside one XRC dialog, and only one panel is placed
    /// in the dialog's sizer at a time. Most buttons are WX.Panel objects prepared with Buttonize
    /// and listened to through their Click event. Each is paired with a StaticText caption field,
    /// which is why most controls come in btn/sb or btn/st pairs.
    /// </summary>
    public class ErrorForm : WinFormToWXAdapterDialog
    {

        #region Controls...
        //Account Expired
        private WX.Panel pnlAccountExpired;
        private WX.StaticBitmap ImgAccountExpired;
        private WX.StaticText lblAccountExpiredInfo;
        private WX.Panel btnUpgdareNow;
        private WX.StaticText sbUpgdareNow;
        private WX.Panel btnAlreadyUpgraded;
        private WX.StaticText sbAlreadyUpgraded;
        private WX.Panel btnAccountExpiredLater;
        private WX.StaticText sbAccountExpiredLater;

        //Account Suspended
        private WX.Panel pnlAccountSuspended;
        private WX.StaticBitmap ImgAccountSuspended;
        private WX.StaticText lblAccountSuspendedInfo;
        private WX.HyperlinkCtrl lnkContactSupport;
        private WX.Panel btnAccountSuspendedCancel;
        private WX.StaticText sbAccountSuspendedCancel;

        //Loader
        private WX.Panel pnlLoader;
        private WX.AnimationCtrl imgLoader;
        private WX.StaticText lblVerify;

        //User Suspended
        private WX.Panel pnlUserMachineSuspended;
        private WX.StaticBitmap ImgUserSuspended;
        private WX.StaticText lblUserSuspendedInfo;
        private WX.Panel btnOpenConsole;
        private WX.StaticText sbOpenConsole;
        private WX.Panel btnUserSuspendedCancel;
        private WX.StaticText sbUserSuspendedCancel;

        //Account Quota Exceeded
        private WX.Panel pnlAccQuotExceed;
        private WX.StaticBitmap ImgQuotaExcd;
        private WX.StaticText lblAccQuotExceedInf;
        private WX.Panel btnAccountQuotExcdBuySpace;
        private WX.StaticText sbAccountQuotExcdBuySpace;
        private WX.Panel btnAlreadyBought;
        private WX.StaticText sbAlreadyBought;
        private WX.Panel btnAccQuotaExceededCancel;
        private WX.StaticText sbAccQuotaExceededCancel;

        //MachineExceedsThreshold
        private WX.Panel pnlMachinesExceeded;
        private WX.StaticBitmap ImgMachineExceededWarning;
        private WX.StaticText lblMachineExceededInfo;
        private WX.HyperlinkCtrl lnkMachinesExceedeInfo;
        private WX.Panel btnMachinesExceededOK;
        private WX.StaticText sbMachinesExceededOK;

        //User QuotaExceeded
        private WX.Panel pnlUserQuotaExceeded;
        private WX.StaticBitmap ImgLimit;
        private WX.StaticText lblUserQuotExceedInfo;
        private WX.Panel btnAdjustSpace;
        private WX.StaticText sbAdjustSpace;
        private WX.Panel btnAlreadyAdjusted;
        private WX.StaticText sbAlreadyAdjusted;
        private WX.Panel btnUserQuotExcdCancel;
        private WX.StaticText sbUserQuotExcdCancel;

        //Invalid Credentials
        private WX.Panel pnlInvalidCredentials;
        private WX.StaticBitmap ImgCreds;
        private WX.StaticText lblInvalidCredsInfo;
        private WX.StaticText lblEmailTag;
        private WX.StaticText lblPasswordTag;
        private WX.TextCtrl txtEmail;
        private WX.TextCtrl txtPassword;
        private WX.Panel btnCredsOK;
        private WX.StaticText sbCredsOK;

        //registration benefits
        private WX.Panel pnlRegistrationBenifits;
        private WX.Panel pnlBannerRed;
        private WX.StaticBitmap imgWarningWhite;
        private WX.StaticText lblBannerBig;
        private WX.Html.HtmlWindow rtfFixed;
        private WX.StaticBitmap tick1;
        private WX.StaticText lblUnlimited;
        private WX.StaticBitmap tick2;
        private WX.StaticText lblLifetime;
        private WX.StaticBitmap tick3;
        private WX.StaticText lblExtIntDrives;
        private WX.StaticBitmap tick4;
        private WX.StaticText lblNoLimits;
        private WX.StaticBitmap tick5;
        private WX.StaticText lblUnbeatable;
        private WX.StaticBitmap tick6;
        private WX.StaticText lblGuarantee;
        private WX.Panel btnUpgradeNow;
        private WX.StaticText lblUpgradeNow;
        private WX.StaticText lblStartFrom;
        private WX.HyperlinkCtrl lnkAlreadyBought;

        //Policy Removed
        private WX.Panel pnlPolicyRemoved;
        private WX.StaticBitmap ImgPolRemWar;
        private WX.StaticText lblPolicyRemovedInfo;
        private WX.Panel btnSelectData;
        private WX.StaticText stSelectData;
        private WX.Panel btnPolLater;
        private WX.StaticText stPolLater;

        //Account Expired General
        private WX.Panel pnlExpiredGeneral;
        private WX.StaticBitmap imgExpiredGenWarning;
        private WX.StaticText lblExpiredInfo;
        private WX.Panel btnRenew;
        private WX.StaticText stRenew;
        private WX.Panel btnContactSupport;
        private WX.StaticText stContactSupport;
        private WX.Panel btnExpiredLater;
        private WX.StaticText stExpiredLater;

        /// <summary>
        /// Theme instance captured once in the constructor. InitializeComponent applies its main
        /// button background and its hyperlink colours, and InitBigBanner applies its hyperlink
        /// colours again.
        /// </summary>
        Themer themer;
        wxFormPager<WX.Panel> m_pager;

        #endregion

        #region controls for show EmailConfirm form instead of Error form
        private WX.StaticText lblConfirmEmailInfo;
        private WX.Panel btnResendEmailConfLink;
        private WX.StaticText sbResendEmailConfLink;
        private WX.Panel btnConfirmEmailClose;
        private WX.StaticText sbConfirmEmailClose;
        
        #endregion

        /// <summary>
        /// UserInfoComplete raises this once a server reply shows the displayed error has cleared.
        /// That happens before the user flags are fetched again and before ManageSuccess closes the
        /// form.
        /// </summary>
        public delegate void ResetOnlineError();
        public event ResetOnlineError eventResetError;
        /// <summary>
        /// The layout currently shown. InitForm, SwitchToWorkingState, SwitchToIdleState,
        /// btnOpenConsole_Click and UserInfoComplete all branch on it, so it must hold the new type
        /// before InitForm runs.
        /// </summary>
        private ErrorType _ErrType;
        /// <summary>
        /// Read-only view of the layout the form is displaying.
        /// </summary>
        public ErrorType Type { get { return _ErrType; } }

        /// <summary>
        /// The sizer that held the dialog's first child window, captured in the constructor. Once
        /// cleared it holds only the chosen panel, and SetErrorType refits the dialog through it.
        /// </summary>
        Sizer mainDialogSizer;
        /// <summary>
        /// Credentials typed into the invalid-credentials panel. GetMachineInfoUsingUIValues stores
        /// them on the worker thread, and UserInfoComplete writes them to the saved machine info
        /// and the Settings singleton when the server accepts them.
        /// </summary>
        private string _Email;
        /// <summary>
        /// Starts true, but InitForm overwrites it from the online settings on every call.
        /// SwitchToWorkingState and ShowGeneralError therefore see the value from the latest
        /// InitForm.
        /// </summary>
        private bool IsAdmin = true;
        /// <summary>
        /// Set by InitForm, or by InitBigBanner, to the one panel that matches the type. It stays
        /// null for a type InitForm's switch doesn't list, and the constructor dereferences it
        /// right after InitForm.
        /// </summary>
        private WX.Panel _CurrentPanel = null;
        /// <summary>
        /// Each request creates a fresh handler and subscribes this form's completion and error
        /// methods to it. These fields hold the latest one.
        /// </summary>
        private GetUserMachinesInfo _InfoHandler = null;
        private GetServerURL _serviceURLHandler = null;
        /// <summary>
        /// Minimum free space, in bytes, that a re-checked quota must leave for UserInfoComplete to
        /// treat a quota error as cleared. 50 × 1024 × 1024 = 52,428,800.
        /// </summary>
        private ulong _CapThreshold = 52428800; //50MB
        /// <summary>
        /// Static, so it is loaded from the XRC resources once, when the type is initialised, and
        /// shared by every instance. The resource must therefore be loadable before the class is
        /// first used.
        /// </summary>
        static WX.Bitmap WARNING_IMAGE = WX.Xml.XmlResource.Get().LoadBitmap("WARNING.png");
        WX.Colour EnabledColor = new WX.Colour(0, 114, 198);
        WX.Colour DisabledColor = new WX.Colour(166, 166, 166);
        /// <summary>
        /// Plain holder for an email and password pair, with no validation of either value.
        /// </summary>
        public class TempCredentials
        {
            public string Email { get; set; }
            public string Password { get; set; }
            public TempCredentials() { }
        }
        /// <summary>
        /// When a caller sets this before the resend-confirmation action, btnOpenConsole_Click
        /// sends these values in place of the saved account email and password.
        /// </summary>
        public TempCredentials TempCreds = null;

        private bool bFormClosing = false; //Set it to true when form button "close" event is fired.

        /// <summary>
        /// Banner backgrounds chosen by InitBigBanner: red for an expired account, orange for every
        /// other type that reaches the big banner.
        /// </summary>
        static WX.Colour BannerRed = new WX.Colour(237, 58, 60);
        static WX.Colour BannerOrange = new WX.Colour(245, 130, 32);
        private string _Password = "";

        /// <summary>
        /// Result of the server URL lookup. Only
        /// _serviceURLHandler_OnlineHandlerActionCompleteEvent sets OPERATION_RESULT_SUCCESS, after
        /// the region values are saved. GetMachineInfoUsingUIValues resets it to a failure code
        /// before each lookup and reads it right after sending.
        /// </summary>
        private DalvoniaErrorCodes _lastServerURLError = DalvoniaErrorCodes.Invalid_Username;

        /// <summary>
        /// The form the WinForms front opens: no parent, so it is centred by StartPosition.
        /// </summary>
        public ErrorForm(ErrorType type) : this(null, type)
        {
        }

        //Create form with specified type
        public ErrorForm(WX.Window parent, ErrorType type)
        {
            // Order matters here. The XRC dialog must be loaded into this object before
            // InitializeComponent looks up its controls by name. The controls must exist before
            // the panels are hidden and InitForm fills them. _ErrType is set before InitForm
            // because some InitForm branches read the field rather than the parameter.
            themer = Themer.Get();
            bool rc = WX.Xml.XmlResource.Get().LoadDialog(this, parent, "ErrorForm");
            EvtInitDialog(new WX.EventListener(this.OnInitDlg));
            this.InitializeComponent();
            this.Title = MainSmall.FORCED_DIALOG_TITLE;
            // Hides the layouts so that only the one InitForm picks becomes visible after the
            // sizer swap below.
            pnlAccountExpired.Visible = false;
            pnlAccountSuspended.Visible = false;
            pnlAccQuotExceed.Visible = false;
            pnlUserMachineSuspended.Visible = false;
            pnlUserQuotaExceeded.Visible = false;
            pnlInvalidCredentials.Visible = false;
            pnlLoader.Visible = false;
            pnlRegistrationBenifits.Visible = false;
            lnkContactSupport.Click += lnkContactSupport_LinkClicked;
            lnkMachinesExceedeInfo.Click += lnkMachinesExceedeInfo_LinkClicked;
            _ErrType = type;
            Console.WriteLine("ErrorForm");
            this.InitForm(type);


            // The dialog's first child is used only to find the sizer that holds the panels. The
            // type must be one InitForm assigns a panel for, because _CurrentPanel is dereferenced
            // a few lines down.
            IList<WX.Window> fromSizer = base.Children as IList<WX.Window>;
            WX.Window firstChild = fromSizer[0];
            mainDialogSizer = firstChild.ContainingSizer;

            IList<WX.Window> childSizer = _CurrentPanel.Children as IList<WX.Window>;
            WX.Window firstChildSizer = childSizer[0];
            // Clear(false) detaches every window from the sizer without destroying them. Then
            // _CurrentPanel alone is added, with proportion 1 and Expand, so it fills the dialog.
            mainDialogSizer.Clear(false);
            mainDialogSizer.Layout();
            _CurrentPanel.Visible = true;
            mainDialogSizer.Add(_CurrentPanel, 1, SizerFlags.Expand | SizerFlags.Top);
        }

        /// <summary>
        /// Switches an open form to another layout. It hides the panels, reruns InitForm for the
        /// new type and refits the dialog through mainDialogSizer, which the constructor has
        /// already captured.
        /// </summary>
        public void SetErrorType(ErrorType type)
        {
            Console.WriteLine("SetErrorType");
            pnlAccountExpired.Visible = false;
            pnlAccountSuspended.Visible = false;
            pnlAccQuotExceed.Visible = false;
            pnlUserMachineSuspended.Visible = false;
            pnlUserQuotaExceeded.Visible = false;
            pnlInvalidCredentials.Visible = false;
            pnlLoader.Visible = false;
            pnlRegistrationBenifits.Visible = false;
            _ErrType = type;
            this.InitForm(type);
            _CurrentPanel.Visible = true;
            // Fit runs before Layout so the dialog takes the new panel's best size before its
            // children are placed.
            mainDialogSizer.Fit(this);
            mainDialogSizer.Layout();
        }

        //Close the error form. this function is just for use by client processes... other parts of UI is using its own code to close the error form
        public void CloseErrorForm()
        {
            // Ends the modal loop with OK unless bFormClosing shows a close is already under way.
            if (!bFormClosing)
            {
                EndModal(WX.ShowModalResults.OK);
            }
        }

        /// <summary>
        /// Maps a server error code to the layout that explains it. Several codes share a layout:
        /// User_QUOTA_EXCEEDED and User_COLDSTORAGE_QUOTA_EXCEEDED both give UserQuotaExceeded, and
        /// three storage codes give ColdStorageFull. Any code with no case, including
        /// OPERATION_RESULT_SUCCESS, gives NotImplemented.
        /// </summary>
        public static ErrorType GetErrorType(DalvoniaErrorCodes code)
        {
            switch (code)
            {
                case DalvoniaErrorCodes.Account_EXPIRED:
                    {
                        //Some how this form can be created while state is not yet expired. since we also need 
                        //state in GetErrorType to decide error type, we will check version 2 key first
                        //and if it is found then we had recieved stop performing any online activity then
                        //load legacy setting to see if state is truly expired or stopped
                        Settings.GetInstance().LoadState();
                        // With the state reloaded, STATE_EXPIRED selects the general expired
                        // panel. Any other state keeps AccountExpired, which InitForm may show as
                        // the big upgrade banner.
                        if (Settings.GetInstance()._State == Settings.ActivationState.STATE_EXPIRED)
                            return ErrorType.AccountExpiredGeneral;
                        else
                            return ErrorType.AccountExpired;
                    }
                case DalvoniaErrorCodes.Account_QUOTA_EXCEEDED:
                    return ErrorType.AccountQuotaExceeded;
                case DalvoniaErrorCodes.Account_SUSPENDED:
                    return ErrorType.AccountSuspended;
                case DalvoniaErrorCodes.Invalid_Password:
                    return ErrorType.InvalidPassword;
                case DalvoniaErrorCodes.Invalid_Username:
                    return ErrorType.InvalidUsername;
                case DalvoniaErrorCodes.User_QUOTA_EXCEEDED:
                case DalvoniaErrorCodes.User_COLDSTORAGE_QUOTA_EXCEEDED:
                    return ErrorType.UserQuotaExceeded;
                case DalvoniaErrorCodes.Machine_SUSPENDED:
                    return ErrorType.MachineSuspended;
                case DalvoniaErrorCodes.User_SUSPENDED:
                    return ErrorType.UserSuspended;
                case DalvoniaErrorCodes.Machine_ARCHIVED:
                    return ErrorType.MachineArchived;
                case DalvoniaErrorCodes.Machine_DELETED:
                    return ErrorType.MachineDeleted;
                case DalvoniaErrorCodes.User_NOT_CONFIRMED:
                    return ErrorType.ConfirmEmail;
                case DalvoniaErrorCodes.HOTCOLD_SYNC_NOSPACE: // this is sent in DalvoniaOperationResultCode but right now converted in oonlinehandlerbase to the error code from client below
                case DalvoniaErrorCodes.COLDSTORAGE_USER_LIMIT:
                case DalvoniaErrorCodes.COLDSTORAGE_ACCOUNT_LIMIT: // these ones come from tidemark
                    return ErrorType.ColdStorageFull;
                case DalvoniaErrorCodes.Seats_Exceeded:
                    return ErrorType.SeatsExceeded;
                case DalvoniaErrorCodes.ComputersExceededHardcap:
                    return ErrorType.ComputersExceeded;
                case DalvoniaErrorCodes.BACKUP_DISABLED:
                    return ErrorType.BackupDisabled;
            }
            return ErrorType.NotImplemented;
        }
        #region UI State Management functions

        /// <summary>
        /// Puts the active layout into its busy state before a worker thread is started. The
        /// buttons of that layout are suspended, and on the credentials panel the text boxes are
        /// disabled, so a second request can't be started from the same panel. The loader panel is
        /// then shown.
        /// </summary>
        void SwitchToWorkingState()
        {
            switch (_ErrType)
            {
                case ErrorType.AccountExpired:
                    btnUpgdareNow.SuspendButtonize(true);
                    btnAccountExpiredLater.SuspendButtonize(true);
                    btnAlreadyUpgraded.SuspendButtonize(true);
                    break;
                case ErrorType.AccountExpiredGeneral:
                    btnRenew.SuspendButtonize(true);
                    btnExpiredLater.SuspendButtonize(true);
                    btnContactSupport.SuspendButtonize(true);
                    break;
                case ErrorType.AccountQuotaExceeded:
                    btnAccountQuotExcdBuySpace.SuspendButtonize(true);
                    btnAccQuotaExceededCancel.SuspendButtonize(true);
                    btnAlreadyBought.SuspendButtonize(true);
                    break;
                case ErrorType.AccountSuspended:
                    btnAccountSuspendedCancel.SuspendButtonize(true);
                    break;
                case ErrorType.InvalidUsername:
                case ErrorType.InvalidPassword:
                    txtEmail.Enabled = false;
                    txtPassword.Enabled = false;
                    btnCredsOK.SuspendButtonize(true);
                    break;
                case ErrorType.UserSuspended:
                case ErrorType.MachineSuspended:
                    btnOpenConsole.SuspendButtonize(true);
                    btnUserSuspendedCancel.SuspendButtonize(true);
                    break;
                 case ErrorType.BackupDisabled:
                    if (IsAdmin)
                    {
                        lblUserSuspendedInfo.Text = GHelper.GetResourceString("IDS_BACKUP_DISABLED", true);
                        btnOpenConsole.Label = GHelper.GetResourceString("IDS_OPEN_CONSOLE", true);
                        btnOpenConsole.Visible = true;
                    }
                    else
                    {
                        lblUserSuspendedInfo.Text = GHelper.GetResourceString("IDS_BACKUP_DISABLED_SUB", true);
                        btnOpenConsole.Visible = false;
                    }
                    btnUserSuspendedCancel.Label = GHelper.GetResourceString("ID_LATER", true);
                    ImgUserSuspended.Bitmap = WARNING_IMAGE;
                    break;
                case ErrorType.UserQuotaExceeded:
                    btnAdjustSpace.SuspendButtonize(true);
                    btnUserQuotExcdCancel.SuspendButtonize(true);
                    btnAlreadyAdjusted.SuspendButtonize(true);
                    break;
            }
            // The loader is shown whatever the type, including types with no case above.
            pnlLoader.Visible = true;
        }

        /// <summary>
        /// This undoes SwitchToWorkingState. Worker threads reach it through Invoke, so it runs on
        /// the UI thread.
        /// </summary>
        void SwitchToIdleState()
        {
            // Each case here resumes the buttons that the matching case in SwitchToWorkingState
            // suspended, and re-enables the credential boxes. A type without a case here only has
            // the loader hidden.
            switch (_ErrType)
            {
                case ErrorType.AccountExpired:
                    btnUpgdareNow.ResumeButtonize();
                    btnAccountExpiredLater.ResumeButtonize();
                    btnAlreadyUpgraded.ResumeButtonize();
                    break;
                case ErrorType.AccountQuotaExceeded:
                    btnAccountQuotExcdBuySpace.ResumeButtonize();
                    btnAccQuotaExceededCancel.ResumeButtonize();
                    btnAlreadyBought.ResumeButtonize();
                    break;
                case ErrorType.AccountSuspended:
                    btnAccountSuspendedCancel.ResumeButtonize();
                    break;
                case ErrorType.InvalidUsername:
                case ErrorType.InvalidPassword:
                    txtEmail.Enabled = true;
                    txtPassword.Enabled = true;
                    btnCredsOK.ResumeButtonize();
                    break;
                case ErrorType.UserSuspended:
                case ErrorType.MachineSuspended:
                    btnOpenConsole.ResumeButtonize();
                    btnUserSuspendedCancel.ResumeButtonize();
                    break;
                case ErrorType.UserQuotaExceeded:
                    btnAdjustSpace.ResumeButtonize();
                    btnUserQuotExcdCancel.ResumeButtonize();
                    btnAlreadyAdjusted.ResumeButtonize();
                    break;
            }
            pnlLoader.Visible = false;
        }

        /// <summary>
        /// Binds each field to the XRC control of the same name and class, found by name under this
        /// dialog. A control renamed in the resource must be renamed here too. The email-confirm
        /// fields are not bound here; Emulate_EmailConfirm_ErrorCode points them at the
        /// user-suspended controls.
        /// </summary>
        void InitializeErrorFormComponent()
        {
            pnlAccountExpired = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlAccountExpired", typeof(WX.Panel));
            ImgAccountExpired = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgAccountExpired", typeof(WX.StaticBitmap));
            lblAccountExpiredInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblAccountExpiredInfo", typeof(WX.StaticText));
            btnUpgdareNow = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnUpgdareNow", typeof(WX.Panel));
            sbUpgdareNow = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbUpgdareNow", typeof(WX.StaticText));
            btnAlreadyUpgraded = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAlreadyUpgraded", typeof(WX.Panel));
            sbAlreadyUpgraded = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAlreadyUpgraded", typeof(WX.StaticText));
            btnAccountExpiredLater = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAccountExpiredLater", typeof(WX.Panel));
            sbAccountExpiredLater = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAccountExpiredLater", typeof(WX.StaticText));

            pnlAccountSuspended = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlAccountSuspended", typeof(WX.Panel));
            ImgAccountSuspended = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgAccountSuspended", typeof(WX.StaticBitmap));
            lblAccountSuspendedInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblAccountSuspendedInfo", typeof(WX.StaticText));
            lnkContactSupport = (WX.HyperlinkCtrl)WX.Xml.XmlResource.XrcCtrl(this, "lnkContactSupport", typeof(WX.HyperlinkCtrl));
            btnAccountSuspendedCancel = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAccountSuspendedCancel", typeof(WX.Panel));
            sbAccountSuspendedCancel = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAccountSuspendedCancel", typeof(WX.StaticText));

            pnlLoader = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlLoader", typeof(WX.Panel));
            imgLoader = (WX.AnimationCtrl)WX.Xml.XmlResource.XrcCtrl(this, "imgLoader", typeof(WX.AnimationCtrl));
            lblVerify = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblVerify", typeof(WX.StaticText));

            pnlUserMachineSuspended = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlUserMachineSuspended", typeof(WX.Panel));
            ImgUserSuspended = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgUserSuspended", typeof(WX.StaticBitmap));
            lblUserSuspendedInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblUserSuspendedInfo", typeof(WX.StaticText));
            btnOpenConsole = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnOpenConsole", typeof(WX.Panel));
            sbOpenConsole = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbOpenConsole", typeof(WX.StaticText));
            btnUserSuspendedCancel = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnUserSuspendedCancel", typeof(WX.Panel));
            sbUserSuspendedCancel = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbUserSuspendedCancel", typeof(WX.StaticText));

            pnlAccQuotExceed = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlAccQuotExceed", typeof(WX.Panel));
            ImgQuotaExcd = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgQuotaExcd", typeof(WX.StaticBitmap));
            lblAccQuotExceedInf = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblAccQuotExceedInf", typeof(WX.StaticText));
            btnAccountQuotExcdBuySpace = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAccountQuotExcdBuySpace", typeof(WX.Panel));
            sbAccountQuotExcdBuySpace = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAccountQuotExcdBuySpace", typeof(WX.StaticText));
            btnAlreadyBought = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAlreadyBought", typeof(WX.Panel));
            sbAlreadyBought = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAlreadyBought", typeof(WX.StaticText));
            btnAccQuotaExceededCancel = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAccQuotaExceededCancel", typeof(WX.Panel));
            sbAccQuotaExceededCancel = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAccQuotaExceededCancel", typeof(WX.StaticText));

            pnlMachinesExceeded = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlMachinesExceeded", typeof(WX.Panel));
            ImgMachineExceededWarning = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgMachineExceededWarning", typeof(WX.StaticBitmap));
            lblMachineExceededInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblMachineExceededInfo", typeof(WX.StaticText));
            lnkMachinesExceedeInfo = (WX.HyperlinkCtrl)WX.Xml.XmlResource.XrcCtrl(this, "lnkMachinesExceedeInfo", typeof(WX.HyperlinkCtrl));
            btnMachinesExceededOK = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnMachinesExceededOK", typeof(WX.Panel));
            sbMachinesExceededOK = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbMachinesExceededOK", typeof(WX.StaticText));

            pnlUserQuotaExceeded = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlUserQuotaExceeded", typeof(WX.Panel));
            ImgLimit = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgLimit", typeof(WX.StaticBitmap));
            lblUserQuotExceedInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblUserQuotExceedInfo", typeof(WX.StaticText));
            btnAdjustSpace = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAdjustSpace", typeof(WX.Panel));
            sbAdjustSpace = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAdjustSpace", typeof(WX.StaticText));
            btnAlreadyAdjusted = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnAlreadyAdjusted", typeof(WX.Panel));
            sbAlreadyAdjusted = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbAlreadyAdjusted", typeof(WX.StaticText));
            btnUserQuotExcdCancel = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnUserQuotExcdCancel", typeof(WX.Panel));
            sbUserQuotExcdCancel = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbUserQuotExcdCancel", typeof(WX.StaticText));

            pnlInvalidCredentials = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlInvalidCredentials", typeof(WX.Panel));
            ImgCreds = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgCreds", typeof(WX.StaticBitmap));
            lblInvalidCredsInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblInvalidCredsInfo", typeof(WX.StaticText));
            lblEmailTag = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblEmailTag", typeof(WX.StaticText));
            lblPasswordTag = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblPasswordTag", typeof(WX.StaticText));
            txtEmail = (WX.TextCtrl)WX.Xml.XmlResource.XrcCtrl(this, "txtEmail", typeof(WX.TextCtrl));
            txtPassword = (WX.TextCtrl)WX.Xml.XmlResource.XrcCtrl(this, "txtPassword", typeof(WX.TextCtrl));
            btnCredsOK = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnCredsOK", typeof(WX.Panel));
            sbCredsOK = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "sbCredsOK", typeof(WX.StaticText));

            pnlRegistrationBenifits = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlRegistrationBenifits", typeof(WX.Panel));
            pnlBannerRed = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlBannerRed", typeof(WX.Panel));
            imgWarningWhite = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "imgWarningWhite", typeof(WX.StaticBitmap));
            lblBannerBig = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblBannerBig", typeof(WX.StaticText));
            rtfFixed = (WX.Html.HtmlWindow)WX.Xml.XmlResource.XrcCtrl(this, "rtfFixed", typeof(WX.Html.HtmlWindow));
            tick1 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick1", typeof(WX.StaticBitmap));
            lblUnlimited = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblUnlimited", typeof(WX.StaticText));
            tick2 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick2", typeof(WX.StaticBitmap));
            lblLifetime = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblLifetime", typeof(WX.StaticText));
            tick3 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick3", typeof(WX.StaticBitmap));
            lblExtIntDrives = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblExtIntDrives", typeof(WX.StaticText));
            tick4 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick4", typeof(WX.StaticBitmap));
            lblNoLimits = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblNoLimits", typeof(WX.StaticText));
            tick5 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick5", typeof(WX.StaticBitmap));
            lblUnbeatable = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblUnbeatable", typeof(WX.StaticText));
            tick6 = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "tick6", typeof(WX.StaticBitmap));
            lblGuarantee = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblGuarantee", typeof(WX.StaticText));
            btnUpgradeNow = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnUpgradeNow", typeof(WX.Panel));
            lblUpgradeNow = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblUpgradeNow", typeof(WX.StaticText));
            lblStartFrom = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblStartFrom", typeof(WX.StaticText));
            lnkAlreadyBought = (WX.HyperlinkCtrl)WX.Xml.XmlResource.XrcCtrl(this, "lnkAlreadyBought", typeof(WX.HyperlinkCtrl));

            pnlPolicyRemoved = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlPolicyRemoved", typeof(WX.Panel));
            ImgPolRemWar = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "ImgPolRemWar", typeof(WX.StaticBitmap));
            lblPolicyRemovedInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblPolicyRemovedInfo", typeof(WX.StaticText));
            btnSelectData = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnSelectData", typeof(WX.Panel));
            stSelectData = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "stSelectData", typeof(WX.StaticText));
            btnPolLater = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnPolLater", typeof(WX.Panel));
            stPolLater = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "stPolLater", typeof(WX.StaticText));

            pnlExpiredGeneral = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "pnlExpiredGeneral", typeof(WX.Panel));
            imgExpiredGenWarning = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "imgExpiredGenWarning", typeof(WX.StaticBitmap));
            lblExpiredInfo = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblExpiredInfo", typeof(WX.StaticText));
            btnRenew = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnRenew", typeof(WX.Panel));
            stRenew = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "stRenew", typeof(WX.StaticText));
            btnContactSupport = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnContactSupport", typeof(WX.Panel));
            stContactSupport = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "stContactSupport", typeof(WX.StaticText));
            btnExpiredLater = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "btnExpiredLater", typeof(WX.Panel));
            stExpiredLater = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "stExpiredLater", typeof(WX.StaticText));
        }

        /// <summary>
        /// Runs once from the constructor. It binds the controls, applies the theme's main button
        /// background only when the UI is themed, prepares each button with Buttonize and
        /// subscribes the click handlers. Later and Cancel buttons share OnDefaultOkCancel, and the
        /// three already-done buttons share btnAlreadyBought_Click, which re-checks the server. A
        /// hidden default button catches Enter and passes it to Enter_Pressed.
        /// </summary>
        void InitializeComponent()
        {
            InitializeErrorFormComponent();
            if (Themer.Get().IsUIThemed)
            {
                btnUpgdareNow.BackColor = themer.MainButton.Normal.BGC;
                btnAlreadyUpgraded.BackColor = themer.MainButton.Normal.BGC;
                btnAccountExpiredLater.BackColor = themer.MainButton.Normal.BGC;

                btnOpenConsole.BackColor = themer.MainButton.Normal.BGC;

                btnAccountQuotExcdBuySpace.BackColor = themer.MainButton.Normal.BGC;
                btnAlreadyBought.BackColor = themer.MainButton.Normal.BGC;
                btnAccQuotaExceededCancel.BackColor = themer.MainButton.Normal.BGC;

                btnMachinesExceededOK.BackColor = themer.MainButton.Normal.BGC;

                btnAdjustSpace.BackColor = themer.MainButton.Normal.BGC;
                btnAlreadyAdjusted.BackColor = themer.MainButton.Normal.BGC;
                btnUserQuotExcdCancel.BackColor = themer.MainButton.Normal.BGC;

                btnSelectData.BackColor = themer.MainButton.Normal.BGC;
            }
            btnAccountExpiredLater.Buttonize(true, true, 110);
            btnAccountQuotExcdBuySpace.Buttonize(true, true, 110);
            btnAccountSuspendedCancel.Buttonize(true, true, 110);
            btnAccQuotaExceededCancel.Buttonize(true, true, 110);
            btnAdjustSpace.Buttonize(true, true, 110);
            btnAlreadyAdjusted.Buttonize(true, true, 110);
            btnAlreadyBought.Buttonize(true, true, 110);
            btnAlreadyUpgraded.Buttonize(true, true, 110);
            btnCredsOK.Buttonize(true, true, 110);
            btnMachinesExceededOK.Buttonize(true, true, 110);
            btnOpenConsole.Buttonize(true, true, 110);
            btnUpgdareNow.Buttonize(true, true, 110);
            btnUserQuotExcdCancel.Buttonize(true, true, 110);
            btnUserSuspendedCancel.Buttonize(true, true, 110);
            btnSelectData.Buttonize(true, true, 110);
            btnPolLater.Buttonize(true, true, 110);
            btnRenew.Buttonize(true, true, 110);
            btnContactSupport.Buttonize(true, true, 110);
            btnExpiredLater.Buttonize(true, true, 110);

            lnkContactSupport.NormalColour = themer.HyberLink.NormalColour;
            lnkContactSupport.HoverColour = themer.HyberLink.HoverColour;
            lnkContactSupport.VisitedColour = themer.HyberLink.VisitedColour;
            lnkMachinesExceedeInfo.NormalColour = themer.HyberLink.NormalColour;
            lnkMachinesExceedeInfo.HoverColour = themer.HyberLink.HoverColour;
            lnkMachinesExceedeInfo.VisitedColour = themer.HyberLink.VisitedColour;

            btnAccountExpiredLater.Click += OnDefaultOkCancel;
            btnAccountQuotExcdBuySpace.Click += btnAccountQuotExcdBuySpace_Click;
            btnAccountSuspendedCancel.Click += OnDefaultOkCancel;
            btnAccQuotaExceededCancel.Click += OnDefaultOkCancel;
            btnAdjustSpace.Click += btnAdjustSpace_Click;
            btnAlreadyAdjusted.Click += btnAlreadyBought_Click;
            btnAlreadyBought.Click += btnAlreadyBought_Click;
            btnAlreadyUpgraded.Click += btnAlreadyBought_Click;
            btnCredsOK.Click += btnCredsOK_Click;
            btnMachinesExceededOK.Click += btnMachinesExceededOK_Click;
            btnOpenConsole.Click += btnOpenConsole_Click;
            btnUpgdareNow.Click += btnUpgdareNow_Click;
            btnUserQuotExcdCancel.Click += OnDefaultOkCancel;
            btnUserSuspendedCancel.Click += OnDefaultOkCancel;
            btnSelectData.Click += btnSelectData_Click;
            btnPolLater.Click += btnPolLater_Click;
            btnContactSupport.Click += btnContactSupport_Click;
            btnRenew.Click += btnRenew_Click;
            btnExpiredLater.Click += OnDefaultOkCancel;

            WX.Button btnSurpriseCancel = new WX.Button(this, -1, "");
            btnSurpriseCancel.SetDefault();
            DefaultItem = btnSurpriseCancel;
            //Hidden default button to catch Enter pressed...
            btnSurpriseCancel.Click += this.Enter_Pressed;
            btnSurpriseCancel.Hide();
        }

        /// <summary>
        /// Enter is acted on only while the credentials panel is visible, where it works like OK.
        /// On every other panel it does nothing.
        /// </summary>
        public void Enter_Pressed(object o, WX.Event e)
        {

            if (pnlInvalidCredentials.Visible == true)
                btnCredsOK_Click(o, e);
        }

        #endregion

        #region UI Event Handler functions


        /// <summary>
        /// Opens the UPGRADE link through LinkBuilder and leaves the dialog open. btnRenew_Click
        /// reaches this same handler, and the quota Buy Space button opens the same link through
        /// its own handler.
        /// </summary>
        private void btnUpgdareNow_Click(object sender, WX.Event e)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.UPGRADE, "");
        }

        /// <summary>
        /// One handler serves two layouts. In ConfirmEmail, btnOpenConsole is aliased as the resend
        /// button, so the click resends the confirmation mail. In every other layout it opens the
        /// CONSOLE link.
        /// </summary>
        private void btnOpenConsole_Click(object sender, WX.Event e)
        {
            if (_ErrType == ErrorType.ConfirmEmail) // I used here one mathod of btnOpenConsole_Click because we use that event for Resend link
            {
                Console.WriteLine("ConfirmEmail Panel . Resend (OpenCon) Clicked.");
                try
                {
                    // Both buttons of the panel are suspended for the request and resumed in
                    // finally, whether the send succeeds, fails or throws.
                    btnResendEmailConfLink.SuspendButtonize(true);
                    btnConfirmEmailClose.SuspendButtonize(true);

                    OnlineHandler.ResendAuthenticationEmail oResendLink = new OnlineHandler.ResendAuthenticationEmail();
                    oResendLink.SetSettings(Dalvonia.Settings.GetInstance());

                    // Starts from the saved machine info and swaps in TempCreds when a caller has
                    // set them. MachineGUID is cleared before sending.
                    MachineInfo oMachineValues = new MachineInfo();
                    oMachineValues.bloadMachineInfoFromDisk();
                    if (TempCreds != null)
                    {
                        oMachineValues.AccountEmail = TempCreds.Email;
                        oMachineValues.AccountPassWord = TempCreds.Password;
                    }
                    oMachineValues.MachineGUID = "";

                    oResendLink.vSendOnlineHandlerRequest(oMachineValues);

                    Console.WriteLine("Sending Confirmation request : Error Code : {0}", oResendLink.ErrorCode);

                    // On success the sent message is shown and the form closes through the
                    // EventArgs overload of OnDefaultOkCancel, which calls Close. Any other code
                    // is shown with its activation error text and the form stays open for another
                    // try.
                    if (oResendLink.ErrorCode == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
                    {
                        WX.MessageDialog.MessageBox(GHelper.GetResourceString("IDS_CONFIRMATION_LINK_SENT", true), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                        this.OnDefaultOkCancel(this, (EventArgs)null);
                    }
                    else
                    {
                        WX.MessageDialog.MessageBox(MainSmall.GetActivationErrorCodeString(oResendLink.ErrorCode), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                    }
                }
                catch
                {
                }
                finally
                {
                    btnResendEmailConfLink.ResumeButtonize();
                    btnConfirmEmailClose.ResumeButtonize();
                }
            }
            else
            {
                LinkBuilder LB = LinkBuilder.GetInstance();
                LB.GoLinkId((int)DalvoniaLinkType.CONSOLE, "");
            }
        }

        /// <summary>
        /// Closes the machines-exceeded dialog with OK. The dialog offers no other action besides
        /// its info link.
        /// </summary>
        private void btnMachinesExceededOK_Click(object sender, WX.Event e)
        {
            //Close error form
            EndModal(WX.ShowModalResults.OK);
        }

        private void btnAccountQuotExcdBuySpace_Click(object sender, WX.Event e)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.UPGRADE, "");
        }

        /// <summary>
        /// Shared by the Later and Cancel buttons, and ends the modal loop with OK. The only button
        /// here that ends with Cancel is Later on the policy panel.
        /// </summary>
        private void OnDefaultOkCancel(object sender, WX.Event e)
        {
            EndModal(WX.ShowModalResults.OK);
        }

        /// <summary>
        /// Opens the CONSOLE link and leaves the dialog open, so Already Adjusted can re-check the
        /// server afterwards.
        /// </summary>
        private void btnAdjustSpace_Click(object sender, WX.Event e)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.CONSOLE, "");
        }

        /// <summary>
        /// Re-checks the server with the saved account. The buttons are suspended first, on the UI
        /// thread. Then GetMachineInfoUsingDefaultValues runs on a new thread, so the UI thread
        /// isn't held while the request runs.
        /// </summary>
        private void btnAlreadyBought_Click(object sender, WX.Event e)
        {
            SwitchToWorkingState();
            Thread oThread = new Thread(delegate() { this.GetMachineInfoUsingDefaultValues(); });
            oThread.Start();
        }

        /// <summary>
        /// An empty email or password is rejected with a message and focus on that box, before
        /// anything is suspended. Otherwise the panel is made busy and GetMachineInfoUsingUIValues
        /// checks the typed values on a worker thread.
        /// </summary>
        private void btnCredsOK_Click(object sender, WX.Event e)
        {
            //Check if nothing empty and do validations here
            GHelper.EmailValidator Validator = new GHelper.EmailValidator();
            if (string.IsNullOrEmpty(txtEmail.Value))
            {
                WX.MessageDialog.MessageBox(GHelper.GetResourceString("ERR_INVALID_EMAIL", true), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                txtEmail.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(txtPassword.Value))
            {
                WX.MessageDialog.MessageBox(GHelper.GetResourceString("ERR_INVALID_PASSWORD", true), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                txtPassword.Focus();
                return;
            }

            SwitchToWorkingState();

            Thread oThread = new Thread(delegate() { this.GetMachineInfoUsingUIValues(txtEmail.Value, txtPassword.Value); });
            oThread.Start();
        }

        /// <summary>
        /// Select Data and Later on the policy panel differ only in the modal result, OK versus
        /// Cancel, which the code that showed the dialog reads.
        /// </summary>
        void btnSelectData_Click(object sender, WX.Event e)
        {
            EndModal(WX.ShowModalResults.OK);
        }

        void btnPolLater_Click(object sender, WX.Event e)
        {
            EndModal(WX.ShowModalResults.Cancel);
        }

        /// <summary>
        /// Reuses the Contact Support link handler of the suspended panel. That handler ignores its
        /// arguments, so passing null is enough.
        /// </summary>
        private void btnContactSupport_Click(object sender, WX.Event e)
        {
            lnkContactSupport_LinkClicked(null, null);
        }

        /// <summary>
        /// Renew reuses the upgrade handler and so opens the same UPGRADE link.
        /// </summary>
        private void btnRenew_Click(object sender, WX.Event e)
        {
            btnUpgdareNow_Click(sender, e);
        }

        #endregion

        #region UI Resize and Event functions

        /// <summary>
        /// Runs when the dialog is initialised. Each info label is wrapped at a fixed pixel width,
        /// 380 for the wide panels and 280 for the narrower ones. The dialog is then refitted so
        /// its size follows the wrapped text.
        /// </summary>
        private void OnInitDlg(object sender, WX.Event e)
        {
            this.lblAccountExpiredInfo.Wrap(380);
            this.lblAccountSuspendedInfo.Wrap(280);
            this.lblUserSuspendedInfo.Wrap(280);
            this.lblAccQuotExceedInf.Wrap(380);
            Console.WriteLine("Machine Exceeded Info Width : {0}", lblMachineExceededInfo.Width);
            this.lblMachineExceededInfo.Wrap(380);
            this.lblUserQuotExceedInfo.Wrap(380);
            this.lblInvalidCredsInfo.Wrap(380);
            this.lblPolicyRemovedInfo.Wrap(280);

            this.Sizer.Fit(this);
            this.Sizer.Layout();
        }
        #endregion

        /// <summary>
        /// Runs on the UI thread through Invoke from UserInfoError. It shows the GUI status text
        /// for the code, with the authentication message in place of it for either credentials
        /// code. When that text is empty, it shows the general message for admins or for other
        /// users. Every path then returns the panel to idle so the user can try again.
        /// </summary>
        void ShowGeneralError(DalvoniaErrorCodes errorCode)
        {
            string sError = DalvoniaGUI.GetErrorStatus(errorCode);

            // quick fix for the Authentication Error always appears instead of Invalid Username or Password
            if (errorCode == DalvoniaErrorCodes.Invalid_Username || errorCode == DalvoniaErrorCodes.Invalid_Password)
            {
                sError = GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
            }
            
            if (string.IsNullOrEmpty(sError))
            {
                if (IsAdmin)
                {
                    WX.MessageDialog.MessageBox(GHelper.GetResourceString("IDS_ERR_GENERAL", true), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                    SwitchToIdleState();
                }
                else
                {
                    WX.MessageDialog.MessageBox(GHelper.GetResourceString("IDS_ERR_GENERAL_SUB", true), GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                    SwitchToIdleState();
                }
            }
            else
            {
                GHelper.GMessageBox(sError, GHelper.GetResourceString("APP_TITLE", true), WX.WindowStyles.DIALOG_OK | WX.WindowStyles.ICON_EXCLAMATION);
                SwitchToIdleState();
            }
        }

        /// <summary>
        /// Error path for the online handlers and for failures in the completion handlers. It can
        /// be reached off the UI thread, so it logs the code and stack and marshals
        /// ShowGeneralError by name through Invoke. Nothing is marshalled once the form is closing.
        /// </summary>
        void UserInfoError(DalvoniaErrorCodes errorCode, string sErrorMessage)
        {
            ErrorType oErrorType = GetErrorType(errorCode);
            if (!bFormClosing)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("Error retrieving UserInfo from server: " + errorCode);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("StackTrace: " + Environment.StackTrace);
                Invoke("ShowGeneralError", errorCode);
            }
        }

        /// <summary>
        /// Completion handler for the user-machines query. The reply's ErrorCode picks the path: a
        /// non-success code goes to UserInfoError, and success is checked to see whether the
        /// displayed error has cleared. Any exception while parsing or acting, including the
        /// rethrown capacity failures below, ends in UserInfoError with Access_END_POINT_INVALID.
        /// </summary>
        private void UserInfoComplete(string sXMLResponse)
        {
            try
            {
                XmlDocument oXMLDoc = new XmlDocument();
                // With XmlResolver null, no external DTDs or entities are fetched while the reply
                // is loaded.
                oXMLDoc.XmlResolver = null;
                oXMLDoc.LoadXml(sXMLResponse);

                // A reply without ErrorCode makes SelectSingleNode return null, so the InnerText
                // read throws and the outer catch reports Access_END_POINT_INVALID.
                int iError = Convert.ToInt32(oXMLDoc.SelectSingleNode("OnlineApi/Response/ErrorCode").InnerText);

                if (iError == (int)DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
                {
                    //For user machine blocked/suspended we don't want to automaticaly close the form
                    bool bCanCloseImmediately = true;

                    string WelcomeMessage = oXMLDoc.SelectSingleNode("OnlineApi/Response/Message").InnerXml;

                    //If Invalid_Username or _Password dialog is active, it means correct credentials is provided and
                    //       software should start working
                    if ((_ErrType == ErrorType.InvalidUsername) ||
                        (_ErrType == ErrorType.InvalidPassword))
                    {
                        //Get already loaded mach info values and save wien ones
                        MachineInfo oCurrentMachineInfo = new MachineInfo();
                        // The saved machine info is loaded first, so only the email and password
                        // change when it is written back.
                        oCurrentMachineInfo.bloadMachineInfoFromDisk();

                        oCurrentMachineInfo.AccountEmail = _Email;
                        oCurrentMachineInfo.AccountPassWord = _Password;
                        oCurrentMachineInfo.vSaveMachineInfo();

                        Settings ossettings = Settings.GetInstance();

                        //Bug Fix #14865 
                        //Since setting struts is singleton and we are getting machinefinfo from disk
                        //we have to update that struct otherwise next function will get old values, i.e. bad still
                        ossettings._OnlineSettings.Email = oCurrentMachineInfo.AccountEmail;
                        ossettings._OnlineSettings.Password = oCurrentMachineInfo.AccountPassWord;

                        // The current backup is aborted and a new backup scanning modified files
                        // is started. This happens once the accepted credentials are in both the
                        // saved machine info and the singleton.
                        DalvoniaGUI.oBackupManager.vAbortbackup(false);
                        DalvoniaGUI.oBackupManager.vStartBackup(ScanType.SCAN_MODIFIED_FILE, true);
                    }
                    //If we are in user quota exceeded state, it could also be caused becoz of how much storage
                    //	tidemark changed...thus we need to get plan capacity based on onlinesettings.totalstorage
                    //  and TotalColdStorage respecitively
                    else if ((_ErrType == ErrorType.UserQuotaExceeded) ||
                             (_ErrType == ErrorType.AccountQuotaExceeded) ||
                             (_ErrType == ErrorType.ColdStorageFull))
                    {
                        // Capacity text "-1" becomes ulong.MaxValue, so an unlimited plan passes
                        // the headroom checks below. A missing node leaves 0, and unparsable text
                        // is rethrown as a general exception that the outer catch handles.
                        ulong PlanCapacity = 0;
                        try
                        {
                            XmlNode _CapacityNode = oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/Capacity");

                            if (_CapacityNode != null)
                            {
                                PlanCapacity = _CapacityNode.InnerText == "-1" ? ulong.MaxValue : ulong.Parse(_CapacityNode.InnerText);
                            }
                            else
                            {
                                PlanCapacity = 0;
                            }
                        }
                        catch { throw new Exception("Failed to get Plan capacity from returned xml"); }

                        // Cold capacity is lenient: a missing node or any parse failure leaves 0,
                        // and "-1" means ulong.MaxValue, as for the plan.
                        ulong ColdPlanCapacity = 0;
                        try
                        {
                            XmlNode _ColdCapacityNode = oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Plan/ColdCapacity");

                            if (_ColdCapacityNode != null)
                            {
                                ColdPlanCapacity = _ColdCapacityNode.InnerText == "-1" ? ulong.MaxValue : ulong.Parse(_ColdCapacityNode.InnerText);
                            }
                            else
                            {
                                ColdPlanCapacity = 0;
                            }
                        }
                        catch { }

                        // Account, user and machine used space are required. A missing node throws
                        // on InnerText and is rethrown, so the whole reply counts as unparsable.
                        ulong AccountUsedSpace = 0;
                        try { AccountUsedSpace = Convert.ToUInt64(oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/UsedSpace").InnerText); }
                        catch { throw new Exception("Failed to get Account used space from returned xml"); }

                        ulong UserUsedSpace = 0;
                        try { UserUsedSpace = Convert.ToUInt64(oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/UsedSpace").InnerText); }
                        catch { throw new Exception("Failed to get user used space from returned xml"); }

                        // Unlike the plan, a user capacity of "-1" becomes 0, and the check
                        // further down then replaces it with the plan capacity. For example, user
                        // "-1" and plan "-1" end with UserCapacity = ulong.MaxValue.
                        ulong UserCapacity = 0;
                        try
                        {
                            string sUserCapacityTemp = oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/User/Capacity").InnerText;
                            if (sUserCapacityTemp == "-1")
                                UserCapacity = 0;
                            else
                                UserCapacity = Convert.ToUInt64(sUserCapacityTemp);
                        }
                        catch { throw new Exception("Failed to get user capacity from returned xml"); }

                        // SelectSingleNode returns the first Machine element under Machines, so
                        // only that machine's capacity and used space are read. A "-1" capacity
                        // becomes 0.
                        ulong MachineCapacity = 0;
                        try
                        {
                            string sMachineCapacityTemp = oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Capacity").InnerText;
                            if (sMachineCapacityTemp == "-1")
                                MachineCapacity = 0;
                            else
                                MachineCapacity = Convert.ToUInt64(sMachineCapacityTemp);
                        }
                        catch { throw new Exception("Failed to get Machine capacity from returned xml"); }

                        ulong MachineUsedSpace = 0;
                        try { MachineUsedSpace = Convert.ToUInt64(oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/UsedSpace").InnerText); }
                        catch { throw new Exception("Failed to get Machine used space from returned xml"); }

                        // Account cold used space is optional: any failure leaves 0.
                        ulong AccountColdUsedSpace = 0;
                        try { AccountColdUsedSpace = Convert.ToUInt64(oXMLDoc.SelectSingleNode("OnlineApi/Response/Message/root/Account/ColdUsedSpace").InnerText); }
                        catch { }

                        // A user with no limit of their own takes the plan capacity.
                        if (UserCapacity == 0)
                            UserCapacity = PlanCapacity;

                        Settings ossettings = Settings.GetInstance();


                        // The user quota error clears in two ways: the server capacity is larger
                        // than TotalSpaceUser in the online settings, or it leaves more than
                        // _CapThreshold free. For example, capacity 1,000,000,000 with 900,000,000
                        // used leaves 100,000,000 > 52,428,800, so the form can close. With
                        // 960,000,000 used only 40,000,000 remain and the panel returns to idle.
                        // Capacity is compared with used space first because the ulong subtraction
                        // would otherwise wrap around.
                        if (_ErrType == ErrorType.UserQuotaExceeded)
                        {
                            if (ossettings._OnlineSettings.TotalSpaceUser < UserCapacity)
                            {
                                bCanCloseImmediately = true;
                            }
                            //5/9/2016 CB - 14831: Capacity not increased and is displaying a Error Message 
                            else if (UserCapacity > UserUsedSpace && UserCapacity - UserUsedSpace > _CapThreshold)
                            {
                                bCanCloseImmediately = true;
                            }
                            else
                                bCanCloseImmediately = false;

                        }
                        else if (_ErrType == ErrorType.ColdStorageFull)
                        {
                            // The same two tests run for cold storage, against
                            // TotalColdStorageAccount and the account's cold used space. When
                            // ColdPlanCapacity is 0, the headroom test can't pass.
                            if (ossettings._OnlineSettings.TotalColdStorageAccount < ColdPlanCapacity)
                            {
                                bCanCloseImmediately = true;
                            }
                            else if (ColdPlanCapacity > AccountColdUsedSpace && ColdPlanCapacity - AccountColdUsedSpace > _CapThreshold)
                            {
                                bCanCloseImmediately = true;
                            }
                            else
                                bCanCloseImmediately = false;

                        }
                        else
                        {
                            // For the account quota, TotalSpaceAccount is compared with the
                            // machine capacity. The headroom test uses the plan capacity against
                            // the account's used space.
                            if (ossettings._OnlineSettings.TotalSpaceAccount < MachineCapacity)
                            {
                                bCanCloseImmediately = true;
                            }
                            //5/9/2016 CB - 14831: Capacity not increased and is displaying a Error Message 
                            else if (PlanCapacity > AccountUsedSpace && PlanCapacity - AccountUsedSpace > _CapThreshold)
                            {
                                bCanCloseImmediately = true;
                            }
                            else
                                bCanCloseImmediately = false;
                        }
                    }

                    // When cleared, subscribers reset their online error, the user flags are
                    // fetched again, and ManageSuccess is marshalled to close the form. Otherwise
                    // only the idle state is restored and the panel stays up. For layouts other
                    // than credentials and quota, any success reply counts as cleared.
                    if (bCanCloseImmediately)
                    {
                        eventResetError();

                        DalvoniaGUI.GetUserFlags(true, false);
                        if (!bFormClosing)
                        {
                            Invoke("ManageSuccess", null);
                        }
                    }
                    else
                    {
                        if (!bFormClosing)
                        {
                            Invoke("SwitchToIdleState", null);
                        }
                    }
                }
                else
                {
                    // The server's own code is passed on, so ShowGeneralError shows the message
                    // for that code rather than a parse error.
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("Error retrieving UserInfo from server: " + iError);
                    UserInfoError((DalvoniaErrorCodes)iError, "");

                    return;
                }
            }
            catch (Exception ex)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("FirstRunHandler  --- FirstRunHandler --- oOnlineHandler_OnlineHandlerActivateActionCompleteEvent --- Exception " + ex.Message, LogActionStatus.Error, LogActionType.BACKUP);
                //Show error message
                UserInfoError(DalvoniaErrorCodes.Access_END_POINT_INVALID, "Failed to parse user info xml:" + sXMLResponse);
            }
        }

        private void GetMachineInfoUsingUIValues_OLD(string Email, string Password)
        {
            _InfoHandler = new GetUserMachinesInfo();
            _InfoHandler.OnlineHandlerActionCompleteEvent += UserInfoComplete;
            _InfoHandler.OnlineHandlerErrorEvent += UserInfoError;

            MachineInfo oMachineValues = new MachineInfo();
            if (!oMachineValues.bloadMachineInfoFromDisk())
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to load current machine info", LogActionStatus.Error, LogActionType.SOFTWARE_LOGIN);
                return;
            }

            _Email = Email;
            _Password = Password;

            oMachineValues.AccountEmail = Email;
            oMachineValues.AccountPassWord = Password;

            Settings ossettings = Settings.CreateNewInstance();

            //Attack SAAS accounts to enable auto country check
            ossettings.LoadOnlineSettings(_Email, _Password, oMachineValues.MachineGUID, "", "", "", "");

            _InfoHandler.SetSettings(ossettings);

            _InfoHandler.vSendOnlineHandlerRequest(oMachineValues);
        }

        /// <summary>
        /// Completion handler for the server URL lookup. A missing ErrorCode node counts as success
        /// and parsing continues. A non-success code is reported and nothing is saved. ServerURL
        /// and SourcID must both be present, and _lastServerURLError becomes success only after
        /// SaveConfig returns, so any failure on the way leaves the earlier failure code in place.
        /// </summary>
        private void _serviceURLHandler_OnlineHandlerActionCompleteEvent(string sXMLResponse)
        {
            try
            {
                XmlDocument oXMLDoc = new XmlDocument();
                oXMLDoc.XmlResolver = null;
                oXMLDoc.LoadXml(sXMLResponse);

                XmlNode oErrorCodeNode = oXMLDoc.SelectSingleNode("/OnlineApi/Response/ErrorCode");
                if (oErrorCodeNode != null)
                {
                    DalvoniaErrorCodes iError = (DalvoniaErrorCodes)Convert.ToInt32(oErrorCodeNode.InnerText);

                    if (iError != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
                    {
                        Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("Error retrieving UserInfo from server: " + iError);
                        UserInfoError(iError, string.Empty);
                        return;
                    }
                }
            
                //Parse xml
                XmlNode oServerURLNode = oXMLDoc.SelectSingleNode("/OnlineApi/Response/Message/Region/ServerURL");
                if (oServerURLNode != null)
                {
                    // The URL is stored in the Settings singleton's configuration, which
                    // SaveConfig persists below together with the link source id.
                    Settings.GetInstance()._Configurations.OnlineServiceURL = oServerURLNode.InnerText;
                }
                else
                {
                    throw new Exception("No Server URL specified in response or XML is malformed");
                }

                XmlNode oSourceIDNode = oXMLDoc.SelectSingleNode("/OnlineApi/Response/Message/Region/SourcID");
                // A SourcID of "0" takes LinkSourceID from the installation settings. Any other
                // value is stored as given.
                if (oSourceIDNode != null)
                {
                    if (oSourceIDNode.InnerText == "0")
                        //0 means that call from country detect location
                        Settings.GetInstance()._Configurations.LinkSourceID = (string)Settings.GetInstance().GetValue("AppConfig:LinkSourceID", Settings.SettingsType.INSTALLATION_SETTINGS);
                    else
                        Settings.GetInstance()._Configurations.LinkSourceID = oSourceIDNode.InnerText;
                }
                else
                {
                    throw new Exception("No Server URL specified in response or XML is malformed");
                }

                //save xml/config
                Settings.GetInstance().SaveConfig();
                _lastServerURLError = DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS;
            }
            catch (Exception ex)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed parsing server url response...", LogActionStatus.Error, LogActionType.BACKUP);
                //Show error message
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Exception Message: " + ex.Message, LogActionStatus.Error, LogActionType.BACKUP);
                UserInfoError(DalvoniaErrorCodes.Access_END_POINT_INVALID, string.Empty);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by btnCredsOK_Click. It first asks for the account's
        /// server URL with the typed credentials. Only if that lookup ended in success does it send
        /// the user-machines query with the same settings, so UserInfoComplete can decide the
        /// outcome. The check after the send reads a value set inside the completion handler, so it
        /// relies on vSendOnlineHandlerRequest raising its events before it returns.
        /// </summary>
        private void GetMachineInfoUsingUIValues(string txtEmail_value, string txtPassword_Value)
        {
            //Bug fix 9555 - To use dot instead whichever country specific removing needed for thread operation
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(string.Empty);

            this._serviceURLHandler = new GetServerURL();
            this._serviceURLHandler.OnlineHandlerActionCompleteEvent += _serviceURLHandler_OnlineHandlerActionCompleteEvent;
            this._serviceURLHandler.OnlineHandlerErrorEvent += this.UserInfoError;
            
            MachineInfo oMachineValues = new MachineInfo();
            // If the saved machine info can't be loaded, this attempt stops with a log entry and
            // no request is sent.
            if (!oMachineValues.bloadMachineInfoFromDisk())
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to load current machine info", LogActionStatus.Error, LogActionType.SOFTWARE_LOGIN);
                return;
            }

            // start from a failure; the server url response handler sets success when the region is resolved
            _lastServerURLError = DalvoniaErrorCodes.Invalid_Username;

            _Email = txtEmail_value;
            _Password = txtPassword_Value;

            oMachineValues.AccountEmail = txtEmail_value;
            oMachineValues.AccountPassWord = txtPassword_Value;

            // The settings object handed to both handlers is loaded with the typed email and
            // password and the saved MachineGUID. Both requests therefore use what the user just
            // entered, not the stored account.
            Settings ossettings = Settings.CreateNewInstance();

            ossettings.LoadOnlineSettings(_Email, _Password, oMachineValues.MachineGUID, "", "", "", "");

            _serviceURLHandler.SetSettings(ossettings);
            _serviceURLHandler.vSendOnlineHandlerRequest(oMachineValues);

            if (_lastServerURLError == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                _InfoHandler = new GetUserMachinesInfo();

                _InfoHandler.OnlineHandlerActionCompleteEvent += UserInfoComplete;
                _InfoHandler.OnlineHandlerErrorEvent += UserInfoError;

                _InfoHandler.SetSettings(ossettings);

                _InfoHandler.vSendOnlineHandlerRequest(oMachineValues);
            }
            else
            {
                // A failed lookup that a handler reported has already gone through UserInfoError.
                // This call also restores the idle state from here.
                if (!bFormClosing)
                {
                    Invoke("SwitchToIdleState", null);
                }
            }
        }

        /// <summary>
        /// Invoked by name on the UI thread once the error has cleared. It returns the panel to
        /// idle so the buttons are usable again, then closes the dialog.
        /// </summary>
        void ManageSuccess()
        {
            SwitchToIdleState();
            this.Close();
        }

        /// <summary>
        /// EventArgs overload of the already-done handler. It follows the same sequence as the
        /// WX.Event version: busy state first, then the server re-check on a new thread.
        /// </summary>
        void btnAlreadyBought_Click(object sender, EventArgs e)
        {
            SwitchToWorkingState();
            Thread oThread = new Thread(delegate() { GetMachineInfoUsingDefaultValues(); });
            oThread.Start();
        }
        /// <summary>
        /// EventArgs overload used when code closes the form directly, as after a confirmation link
        /// is resent. It calls Close rather than EndModal.
        /// </summary>
        void OnDefaultOkCancel(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Re-checks the server with the account saved on disk. No typed credentials and no
        /// settings object are passed to the handler. UserInfoComplete or UserInfoError then
        /// decides what the user sees.
        /// </summary>
        void GetMachineInfoUsingDefaultValues()
        {
            Console.WriteLine("Get Machine Info Using Default Values");
            _InfoHandler = new GetUserMachinesInfo();
            _InfoHandler.OnlineHandlerActionCompleteEvent += UserInfoComplete;
            _InfoHandler.OnlineHandlerErrorEvent += UserInfoError;

            MachineInfo oMachineValues = new MachineInfo();
            if (!oMachineValues.bloadMachineInfoFromDisk())
            {

                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Failed to load current machine info", LogActionStatus.Error, LogActionType.SOFTWARE_LOGIN);
                return;
            }

            _InfoHandler.vSendOnlineHandlerRequest(oMachineValues);
        }
        /// <summary>
        /// Opens the computers hard-cap FAQ link through LinkBuilder. The support link handler
        /// below works the same way, and neither closes the dialog.
        /// </summary>
        void lnkMachinesExceedeInfo_LinkClicked(object sender, WX.Event e)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.COMPHARD_CAP_FAQ, "");
        }

        void lnkContactSupport_LinkClicked(object sender, WX.Event e)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.SUPPORT, "");
        }

        /// <summary>
        /// Builds the full-size upgrade banner that replaces the small panels for some expired or
        /// full trial accounts. bBusiness means any plan type other than 0, and it picks the
        /// business or home HTML. An expired business account gets HTML_TRIAL_EXP_BUSINESS, a red
        /// banner and no unlimited tick. ColdStorageFull or AccountQuotaExceeded get
        /// HTML_TRIAL_FULL_RTF and an orange banner.
        /// </summary>
        void InitBigBanner(ErrorType type)
        {
            _CurrentPanel = pnlRegistrationBenifits;
            bool bBusiness = (Settings.GetInstance()._OnlineSettings.planType != 0);

            object temp = GHelper.GetResourceObject(type == ErrorType.AccountExpired ? (bBusiness ? "HTML_TRIAL_EXP_BUSINESS" : "HTML_TRIAL_EXP_HOME") : "HTML_TRIAL_FULL_RTF", true);
            rtfFixed.SetPage((string)temp);

            if (type == ErrorType.AccountExpired)
            {
                if (bBusiness)
                {
                    tick1.Visible = false;
                    lblUnlimited.Visible = false;
                }
                pnlBannerRed.BackColor = BannerRed;
                lblBannerBig.Text = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_EXPIRED", true);
            }
            else
            {
                pnlBannerRed.BackColor = BannerOrange;
                lblBannerBig.Text = GHelper.GetResourceString("IDS_TRIAL_STORAGE_FULL", true);
            }

            lnkAlreadyBought.NormalColour = themer.HyberLink.NormalColour;
            lnkAlreadyBought.HoverColour = themer.HyberLink.HoverColour;
            lnkAlreadyBought.VisitedColour = themer.HyberLink.VisitedColour;
            // The Already Upgraded link shares the re-check handler with the already-done buttons,
            // so it also suspends the panel and queries the server on a worker thread.
            WX.EventListener eventHandler = new WX.EventListener(this.btnAlreadyBought_Click);
            lnkAlreadyBought.Click += eventHandler;

            lblUnlimited.Text = GHelper.GetResourceString("IDS_UNLIMITED_STORAGE", true);
            lblLifetime.Text = GHelper.GetResourceString("IDS_LIFETIME_STORAGE", true);
            lblExtIntDrives.Text = GHelper.GetResourceString("IDS_INT_EXT_BACKUP", true);
            lblNoLimits.Text = GHelper.GetResourceString("IDS_NO_LIMIT", true);
            lblUnbeatable.Text = GHelper.GetResourceString("IDS_UNBEATABLE", true);
            lblGuarantee.Text = GHelper.GetResourceString("IDS_MONEY_BACK", true);
            lblUpgradeNow.Text = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
            lnkAlreadyBought.Label = GHelper.GetResourceString("IDS_ALREADY_UPGRADED", true);
            lblStartFrom.Text = GHelper.GetResourceString(bBusiness ? "IDS_START_FROM_3" : "IDS_START_FROM_2", true);

            // The Upgrade Now button is prepared here rather than in InitializeComponent, so it is
            // only set up when the banner is actually used.
            btnUpgradeNow.Buttonize(true, true, 110);
            btnUpgradeNow.Click += btnUpgradeNow_Click;

            // The starting-price text is filled just above, but then hidden.
            lblStartFrom.Hide();
        }

        void btnUpgradeNow_Click(object sender, WX.Event evt)
        {
            LinkBuilder LB = LinkBuilder.GetInstance();
            LB.GoLinkId((int)DalvoniaLinkType.UPGRADE, "");
        }

        /// <summary>
        /// Picks _CurrentPanel for the type and fills its text, images and button visibility.
        /// EDITION_MODE is read from the installation settings as a string, and IsAdmin from the
        /// online settings. Admins get the actionable texts and buttons; other users get the _SUB
        /// texts with the action buttons hidden. Edition 0 shows the buy, upgrade, renew and
        /// already-bought buttons and edition 1 hides them; any other value leaves their visibility
        /// as it was.
        /// </summary>
        void InitForm(ErrorType type)
        {
            Console.WriteLine("InitForm :: Type : {0}", type);
            Settings ossettings = Settings.GetInstance();
            int EDITION_MODE = Convert.ToInt32((string)ossettings.GetValue("AppConfig:EditionMode", Settings.SettingsType.INSTALLATION_SETTINGS));
			IsAdmin = ossettings._OnlineSettings.IsAdmin;
            switch (type)
            {
                case ErrorType.AccountExpired:
                    // The big banner replaces the small panel only for an admin of edition 0 on an
                    // unbranded install. Every other case uses the plain expired panel.
                    if (IsAdmin && EDITION_MODE == 0 && !ossettings._brandingVars.IsBranded)
                    {
                        InitBigBanner(type);
                    }
                    else
                    {
                        _CurrentPanel = pnlAccountExpired;
                        if (IsAdmin)
                        {
                            lblAccountExpiredInfo.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED", true);
                            if (EDITION_MODE == 0)
                            {
                                btnUpgdareNow.Label = GHelper.GetResourceString("IDS_UPGRADE_NOW", true);
                                btnUpgdareNow.Visible = true;
                            }
                            else if (EDITION_MODE == 1)
                            {
                                btnUpgdareNow.Visible = false;
                            }
                        }
                        else
                        {
                            lblAccountExpiredInfo.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_SUB", true);
                            btnUpgdareNow.Visible = false;
                        }
                        btnAlreadyUpgraded.Label = GHelper.GetResourceString("IDS_ALREADY_UPGRADED", true);//"Already Updated";
                        btnAccountExpiredLater.Label = GHelper.GetResourceString("ID_LATER", true);//"Later";

                        ImgAccountExpired.Bitmap = WARNING_IMAGE;
                    }
                    break;

                // Used when the reloaded activation state is already expired. The Renew button
                // shows only for admins of edition 0, and Contact Support and Later are always
                // captioned.
                case ErrorType.AccountExpiredGeneral:
                    _CurrentPanel = pnlExpiredGeneral;
                    if (IsAdmin)
                    {
                        lblExpiredInfo.Text = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_EXPIRED", true);
                        if (EDITION_MODE == 0)
                        {
                            stRenew.Text = GHelper.GetResourceString("IDS_RENEW_NOW", true);
                            btnRenew.Visible = true;
                        }
                        else if (EDITION_MODE == 1)
                        {
                            btnRenew.Visible = false;
                        }
                    }
                    else
                    {
                        lblExpiredInfo.Text = GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_SUB", true);
                        btnRenew.Visible = false;
                    }
                    stContactSupport.Text = GHelper.GetResourceString("IDS_LINK_CONTACT_SUPPORT", true);
                    stExpiredLater.Text = GHelper.GetResourceString("ID_LATER", true);

                    imgExpiredGenWarning.Bitmap = WARNING_IMAGE;
                    break;

                // Four types share the suspended panel and differ only in the message and whether
                // Contact Support shows. Only an admin seeing AccountSuspended gets the link.
                case ErrorType.AccountSuspended:
                case ErrorType.MachineDeleted:
                case ErrorType.MachineArchived:
                case ErrorType.UserBlocked:
                    Console.WriteLine("^^show error");
                    _CurrentPanel = pnlAccountSuspended;

                    if (IsAdmin)
                    {
                        if (type == ErrorType.AccountSuspended)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED", true);
                            lnkContactSupport.Label = GHelper.GetResourceString("IDS_LINK_CONTACT_SUPPORT", true);// "Contact Support";
                            lnkContactSupport.Visible = true;
                        }
                        else if (type == ErrorType.MachineArchived)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_ARCHIVED", true);
                            lnkContactSupport.Visible = false;
                        }
                        else if (type == ErrorType.MachineDeleted)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("ERR_ONLINE_DEVICE_DELETED", true);
                            lnkContactSupport.Visible = false;
                        }
                    }
                    else
                    {
                        if (type == ErrorType.AccountSuspended)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED_SUB", true);
                            lnkContactSupport.Visible = false;
                        }
                        else if (type == ErrorType.MachineArchived)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("ERR_ONLINE_SUB_ARCHIVED", true);
                            lnkContactSupport.Visible = false;
                        }
                        else if (type == ErrorType.MachineDeleted)
                        {
                            lblAccountSuspendedInfo.Label = GHelper.GetResourceString("ERR_ONLINE_SUB_DELETED", true);
                            lnkContactSupport.Visible = false;
                        }
                    }
                    // A blocked account (refused at activation) reads the blocked text, admin or not.
                    if (type == ErrorType.UserBlocked)
                    {
                        lblAccountSuspendedInfo.Label = GHelper.GetResourceString("IDS_USER_BLOCKED", true);
                        lnkContactSupport.Visible = false;
                    }
                    btnAccountSuspendedCancel.Label = GHelper.GetResourceString("ID_LATER", true);//"Later";

                    ImgAccountSuspended.Bitmap = WARNING_IMAGE;

                    break;

                // Admins get one text for both types plus the Open Console button. Other users get
                // a text per type and no console button.
                case ErrorType.UserSuspended:
                case ErrorType.MachineSuspended:
                    _CurrentPanel = pnlUserMachineSuspended;
                    ImgUserSuspended.Bitmap = WARNING_IMAGE;
                    
                    if (IsAdmin)
                    {
                        lblUserSuspendedInfo.Label = GHelper.GetResourceString("IDS_ERR_USER_SUSPENDED", true);

                        sbOpenConsole.Text = GHelper.GetResourceString("IDS_OPEN_CONSOLE", true);

                        btnOpenConsole.Visible = true;
                    }
                    else
                    {
                        if (type == ErrorType.UserSuspended)
                            lblUserSuspendedInfo.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED_SUB", true);
                        else
                            lblUserSuspendedInfo.Label = GHelper.GetResourceString("IDS_ERR_MACHINE_SUSPNEDED_SUB", true);
                        
                        btnOpenConsole.Visible = false;
                    }
                    btnUserSuspendedCancel.Label = GHelper.GetResourceString("ID_LATER", true);//"Later";

                    break;

                // Reuses the user-suspended panel with backup-disabled texts. Its buttons keep the
                // console and Later handlers wired in InitializeComponent.
                case ErrorType.BackupDisabled:
                    _CurrentPanel = pnlUserMachineSuspended;

                    if (IsAdmin)
                    {
                        lblUserSuspendedInfo.Text = GHelper.GetResourceString("IDS_BACKUP_DISABLED", true);
                        sbOpenConsole.Text = GHelper.GetResourceString("IDS_OPEN_CONSOLE", true);
                        btnOpenConsole.Visible = true;
                    }
                    else
                    {
                        lblUserSuspendedInfo.Text = GHelper.GetResourceString("IDS_BACKUP_DISABLED_SUB", true);
                        btnOpenConsole.Visible = false;
                    }
                    btnUserSuspendedCancel.Label = GHelper.GetResourceString("ID_LATER", true);//"Later";

                    ImgUserSuspended.Bitmap = WARNING_IMAGE;

                    break;

                case ErrorType.AccountQuotaExceeded:
                case ErrorType.ColdStorageFull:
                    // The big banner is used only for a trial Advanced plan seen by an admin of
                    // edition 0 on an unbranded install.
                    if (ossettings._OnlineSettings.planType == OnlineSettings.PlanType.Advanced  && ossettings._OnlineSettings.IsTrial && IsAdmin && EDITION_MODE == 0 && !ossettings._brandingVars.IsBranded)
                    {
                        InitBigBanner(type);
                    }
                    else
                    {
                        _CurrentPanel = pnlAccQuotExceed;
                        if (IsAdmin)
                        {
                            // These checks read _ErrType. Both callers set it to the new type
                            // before InitForm runs, so it matches the parameter.
                            if (_ErrType == ErrorType.AccountQuotaExceeded)
                                lblAccQuotExceedInf.Label = GHelper.GetResourceString("IDS_ERR_ACCOUNT_QUOT_EXCD", true);
                            else if (_ErrType == ErrorType.ColdStorageFull)
                                lblAccQuotExceedInf.Label = GHelper.GetResourceString("IDS_ERR_COLD_STORAGE_QUOT_EXCD", true);

                            if (EDITION_MODE == 0)
                            {
                                btnAccountQuotExcdBuySpace.Label = GHelper.GetResourceString("IDS_BUY_SPACE", true);// "Buy Space";
                                btnAccountQuotExcdBuySpace.Visible = true;
                            }
                            else if (EDITION_MODE == 1)
                            {
                                btnAccountQuotExcdBuySpace.Visible = false;
                            }
                        }
                        else
                        {
                            lblAccQuotExceedInf.Label = GHelper.GetResourceString("IDS_ERR_COLD_STORAGE_QUOT_EXCD_SUB", true);
                            btnAccountQuotExcdBuySpace.Visible = false;
                        }
                        if (EDITION_MODE == 0)
                        {
                            btnAlreadyBought.Label = GHelper.GetResourceString("IDS_ALREADY_BOUGHT", true);// "Already Bought";
                            btnAlreadyBought.Visible = true;
                        }
                        else if (EDITION_MODE == 1)
                        {
                            btnAlreadyBought.Visible = false;
                        }
                        btnAccQuotaExceededCancel.Label = GHelper.GetResourceString("ID_LATER", true);// "Later";

                        ImgQuotaExcd.Bitmap = WARNING_IMAGE;
                    }
                    break;

                // Both credential codes share one panel and one text. Focus goes to the email box
                // so the user can type straight away.
                case ErrorType.InvalidUsername:
                case ErrorType.InvalidPassword:
                    _CurrentPanel = pnlInvalidCredentials;
                    lblInvalidCredsInfo.Label = GHelper.GetResourceString("IDS_EMAIL_PASS_CHANGE_DETECTED", true);
                    lblEmailTag.Label = GHelper.GetResourceString("EMAIL", true) + ":";
                    lblPasswordTag.Label = GHelper.GetResourceString("PASSWORD", true) + ":";
                    btnCredsOK.Label = GHelper.GetResourceString("ID_OK", true);// "Ok";

                    ImgCreds.Bitmap = WARNING_IMAGE;
                    txtEmail.Focus();
                    break;

                case ErrorType.UserQuotaExceeded:
                    _CurrentPanel = pnlUserQuotaExceeded;
                    if (IsAdmin)
                    {
                        lblUserQuotExceedInfo.Label = GHelper.GetResourceString("IDS_ERR_MACHINE_QUOTA_EXCD", true);
                        btnAdjustSpace.Label = GHelper.GetResourceString("IDS_ADJUST_QUOAT", true);// "Adjust Quota";
                        btnAdjustSpace.Visible = true;
                    }
                    else
                    {
                        lblUserQuotExceedInfo.Label = GHelper.GetResourceString("IDS_ERR_MACHINE_QUOTA_EXCD_SUB", true);
                        btnAdjustSpace.Visible = false;
                    }
                    btnAlreadyAdjusted.Label = GHelper.GetResourceString("IDS_ALREADY_ADJUSTED", true);// "Already Adjusted";
                    // The dismiss button of this panel is captioned Cancel, where the other quota
                    // and suspended panels say Later.
                    btnUserQuotExcdCancel.Label = GHelper.GetResourceString("ID_CANCEL", true);// "Cancel";

                    ImgLimit.Bitmap = WARNING_IMAGE;
                    break;

                // Seats and computers exceeded get their own texts. The seats FAQ link is hidden
                // for edition 1 or branded installs. The SQL and servers types only log, so the
                // panel keeps the text its resource holds.
                case ErrorType.SeatsExceeded:
                case ErrorType.SQLSeatsExceeded:
                case ErrorType.SQLNeedsActivation:
                case ErrorType.ComputersExceeded:
                case ErrorType.ServersExceeded:
                    _CurrentPanel = pnlMachinesExceeded;

                    ImgMachineExceededWarning.Bitmap = XmlResource.Get().LoadBitmap("WARNING.png");

                    if (_ErrType == ErrorType.SeatsExceeded)
                    {
                        lblMachineExceededInfo.Label = GHelper.GetResourceString("IDS_ERR_SEATS_EXCD", true);
                        lnkMachinesExceedeInfo.Label = GHelper.GetResourceString("IDS_LNK_MACHEXCD_INFO", true);
                        sbMachinesExceededOK.Label = GHelper.GetResourceString("ID_OK", true);
                        if (EDITION_MODE == 1 || ossettings._brandingVars.IsBranded)
                        {
                            lnkMachinesExceedeInfo.Visible = false;
                        }

                    }
                    else if (_ErrType == ErrorType.ComputersExceeded)
                    {
                        lblMachineExceededInfo.Label = GHelper.GetResourceString("IDS_COMPUTERS_SEATS_EXCEEDED", true);
                        lnkMachinesExceedeInfo.Visible = false;
                        sbMachinesExceededOK.Label = GHelper.GetResourceString("ID_OK", true);
                    }
                    else
                    {
                        try
                        {
                            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError(string.Format("***** Error Type {0} not yet handled in Mac as of 2020 *****", type));
                        }
                        catch (Exception)
                        {
                            Console.WriteLine("Error type {0} is not handled yet!", type);
                        }
                    }
                    break;

                // Select Data and Cancel both end the modal loop, with OK and Cancel respectively,
                // and the dialog's caller acts on that result.
                case ErrorType.PolicyRemoved:
                    _CurrentPanel = pnlPolicyRemoved;
                    lblPolicyRemovedInfo.Text = GHelper.GetResourceString("IDS_POLICY_REMOVED_INFO", true);
                    stSelectData.Text = GHelper.GetResourceString("IDS_SELECT_DATA", true);
                    stPolLater.Text = GHelper.GetResourceString("ID_CANCEL", true);

                    ImgPolRemWar.Bitmap = WARNING_IMAGE;
                    break;
                // The alias fields must be bound by Emulate_EmailConfirm_ErrorCode before any of
                // them is used, because InitializeErrorFormComponent leaves them unset. The texts
                // then land on the user-suspended panel's own controls.
                case ErrorType.ConfirmEmail:
                    Emulate_EmailConfirm_ErrorCode();
                    _CurrentPanel = pnlUserMachineSuspended;

                    btnConfirmEmailClose.Visible = true;
                    ImgUserSuspended.Bitmap = WARNING_IMAGE;

                    lblConfirmEmailInfo.Text = GHelper.GetResourceString("IDS_CONFIRM_EMAIL_INFO", true);
                    sbResendEmailConfLink.Text = GHelper.GetResourceString("IDS_RESEND_LINK", true);// "Resend Link";
                    sbConfirmEmailClose.Label = GHelper.GetResourceString("ID_CANCEL", true);
                    break;
            }

            // The loader caption is set for every type, because SwitchToWorkingState shows the
            // loader whatever the layout.
            lblVerify.Label = GHelper.GetResourceString("IDS_VERIFYING_LOADER", true);// "Verifying...";
        }

        /// <summary>
        /// Points the confirm-email fields at the user-suspended panel's label, buttons and
        /// captions, so both names refer to the same controls. This is why btnOpenConsole_Click
        /// checks for ConfirmEmail before treating a click as Open Console.
        /// </summary>
        private void Emulate_EmailConfirm_ErrorCode()
        {
            lblConfirmEmailInfo = lblUserSuspendedInfo;
            btnResendEmailConfLink = btnOpenConsole;
            sbResendEmailConfLink = sbOpenConsole;
            btnConfirmEmailClose = btnUserSuspendedCancel;
            sbConfirmEmailClose = sbUserSuspendedCancel;

        }
    }
}
