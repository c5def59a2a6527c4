/*
 * Shows a prompt that archives one machine and closes once the server confirms it. The constructor
 * builds the window from the "ArchivePrompt" XRC resource, then finds its controls by name and
 * sets up a hidden loader overlay. Clicking the archive panel shows the overlay and disables the
 * list and button. It then starts a worker thread that sends the caller-set MachineInfo through an
 * ArchiveMachine handler. The handler's callbacks either return the form to idle and show a mapped
 * error message, or read the XML reply and close the dialog. Both paths can run off the UI thread,
 * so they re-enter through Invoke.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Xml;
using WX;
using WX.Xml;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public class ArchivePrompt : Dalvonia.Forms.WinFormToWXAdapterDialog
    {
        #region UIObjects

        /// <summary>
        /// These fields are filled by name in InitializeArchivePromptComponent, so each lookup
        /// string there must match a control name in the XRC resource.
        /// </summary>
        Panel ID_AP_PANEL_HEADER;
        StaticText lblTitle;
        StaticText lblInfoTop;
        ListCtrl dgMachineInfo;
        StaticText lblInfoBottom;
        Panel btnArchive;
        StaticText sbArchive;
        StaticBitmap imgHelp;
        StaticText lblArchiveHelp;
        public static readonly WX.Colour _colorButtonDisabled = new WX.Colour(166, 166, 166);
        public static readonly WX.Colour _colorButtonBlue = new WX.Colour(0, 114, 198);

        #endregion

        #region Loader Set

        Panel pnlShellLoader;
        AnimationCtrl ImgLoader;
        StaticText lblLoader;

        #endregion

        /// <summary>
        /// Looks up each child control that LoadDialog created from the resource. It must run after
        /// LoadDialog in the constructor, because XrcCtrl searches the dialog's loaded children.
        /// </summary>
        private void InitializeArchivePromptComponent()
        {
            this.ID_AP_PANEL_HEADER = (Panel)XmlResource.XrcCtrl(this, "ID_AP_PANEL_HEADER", typeof(Panel));
            this.lblTitle = (StaticText)XmlResource.XrcCtrl(this, "lblTitle", typeof(StaticText));
            this.lblInfoTop = (StaticText)XmlResource.XrcCtrl(this, "lblInfoTop", typeof(StaticText));
            this.dgMachineInfo = (ListCtrl)XmlResource.XrcCtrl(this, "dgMachineInfo", typeof(ListCtrl));
            this.lblInfoBottom = (StaticText)XmlResource.XrcCtrl(this, "lblInfoBottom", typeof(StaticText));
            this.btnArchive = (Panel)XmlResource.XrcCtrl(this, "btnArchive", typeof(Panel));
            this.sbArchive = (StaticText)XmlResource.XrcCtrl(this, "sbArchive", typeof(StaticText));
            this.imgHelp = (StaticBitmap)XmlResource.XrcCtrl(this, "imgHelp", typeof(StaticBitmap));
            this.lblArchiveHelp = (StaticText)XmlResource.XrcCtrl(this, "lblArchiveHelp", typeof(StaticText));
        }
        /// <summary>
        /// The overlay is a separate XRC panel parented to this dialog. It reads dgMachineInfo's
        /// size, so it must run after InitializeArchivePromptComponent.
        /// </summary>
        private void InitializeLoaderOverlayComponent()
        {
            this.pnlShellLoader = XmlResource.Get().LoadPanel(this, "pnlShellLoader");
            this.ImgLoader = (AnimationCtrl)XmlResource.XrcCtrl(this.pnlShellLoader, "ImgLoader", typeof(AnimationCtrl));
            this.lblLoader = (StaticText)XmlResource.XrcCtrl(this.pnlShellLoader, "lblLoader", typeof(StaticText));

            //Centre over dgMachineInfo
            this.pnlShellLoader.Move((this.dgMachineInfo.Width / 2) - (this.pnlShellLoader.Width / 2), (this.dgMachineInfo.Height / 2) - (this.pnlShellLoader.Height / 2));
            // The offset above uses only the two sizes. For example, a 400x300 list and a 100x40
            // panel give a move to (150, 130). The panel then starts hidden until SetLoadingState
            // shows it.
            this.pnlShellLoader.Layout();
            this.pnlShellLoader.Hide();
        }
        /// <summary>
        /// The order matters: the controls must exist before the overlay reads the list size, and
        /// before InitForm sets the title label and wires the archive button.
        /// </summary>
        private void InitializeComponent()
        {
            themer = Themer.Get();
            this.InitializeArchivePromptComponent();
            this.InitializeLoaderOverlayComponent();
            this.InitForm();
            this.InitMain();
        }
        private void InitForm()
        {
            // The constructor later replaces this title with MainSmall.FORCED_DIALOG_TITLE, after
            // InitializeComponent returns.
            this.Title = GHelper.GetResourceString("APP_TITLE");
            this.SetIcon(GHelper.GetResourceImage("CLOUD_MAIN", this));
            this.lblTitle.Text = GHelper.GetResourceString("APP_TITLE");

            //Buttons
            this.btnArchive.Buttonize(true, true, 110);
            // btnArchive is a Panel that Buttonize makes clickable, so this Click listener is the
            // only trigger for the archive request.
            this.btnArchive.Click += new WX.EventListener(this.btnArchive_Click);
        }
        private void InitMain()
        {
            
        }

        /// <summary>
        /// Registered in the constructor before LoadDialog. It sizes the dialog to its content once
        /// the dialog is initialised.
        /// </summary>
        private void OnInitDlg(object sender, WX.Event e)
        {
            CoreStaticMembers.ologger.LogToFile("ArchivePrompt On Init Dialog Enter");
            this.Fit();
            this.Layout();
        }

        private void ShowWarning()
        {
            // The remaining count is 5 minus the attempts so far. For example, 2 failed attempts
            // put 3 into the resource format string.
            string warningString = string.Format(GHelper.GetResourceString("IDS_INVALID_PASSCODE_WARNING"), _attemptsAllowed - _attemptsSoFar);
            WX.MessageDialog.MessageBox(warningString, GHelper.GetResourceString("APP_TITLE"), WindowStyles.IconWarning | WindowStyles.OK);
        }
        /// <summary>
        /// When called off the UI thread, this method queues itself on the UI thread by name and
        /// returns, so the string must stay equal to the method name. Disabling the list and button
        /// blocks further clicks while the request runs.
        /// </summary>
        private void SetLoadingState() 
        {
            if (InvokeRequired) 
            { 
                Invoke("SetLoadingState", null); 
                return;
            }
            
            this.pnlShellLoader.Visible = true;
            this.dgMachineInfo.Enabled = false;
            this.btnArchive.Enabled = false;
        }
        /// <summary>
        /// Undoes SetLoadingState. It is called from OnArchiveError, which can run on the handler's
        /// thread, so it uses the same by-name Invoke.
        /// </summary>
        private void SetIdleState() 
        {
            if (InvokeRequired) 
            { 
                Invoke("SetIdleState", null); 
                return;
            }

            this.pnlShellLoader.Visible = false;
            this.dgMachineInfo.Enabled = true;
            this.btnArchive.Enabled = true;
        }


        /// <summary>
        /// The loading state is set first, and the early return then skips starting a second worker
        /// while the previous one is still alive. The request runs on its own thread so the UI
        /// thread stays free to paint the loader.
        /// </summary>
        private void btnArchive_Click(object sender, WX.Event e)
        {
            this.SetLoadingState();

            if (this._archiveThread != null && this._archiveThread.IsAlive) return;
            this._archiveThread = new System.Threading.Thread(new ThreadStart(this.ArchiveMachine));
            this._archiveThread.Start();

        }

        /// <summary>
        /// Set by the caller and passed unchanged to the archive request from the worker thread.
        /// </summary>
        public MachineInfo MachineInfo { get; set; }

        private void ArchiveMachine()
        {
            // An empty name gives the invariant culture, so formatting on this worker thread does
            // not follow the user's locale.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);

            ArchiveMachine archiveMachine = new ArchiveMachine();

            // Both handlers are attached before the request is sent, so a result raised during the
            // send still reaches this dialog.
            archiveMachine.OnlineHandlerActionCompleteEvent += new OnlineHandlerBase.OnlineHandlerActionComplete(OnArchiveComplete);
            archiveMachine.OnlineHandlerErrorEvent += new OnlineHandlerBase.OnlineHandlerError(OnArchiveError);

            archiveMachine.vSendOnlineHandlerRequest(this.MachineInfo);
               
        }

        /// <summary>
        /// Maps a server error code to a resource message. Several codes share one message:
        /// suspended and restricted give the same text, and so do the three authentication and
        /// authorization codes. Any code not listed, including Success, falls through to
        /// IDS_ERR_GENERAL.
        /// </summary>
        string GetActivationErrorCodeString(DalvoniaSharedLib.DalvoniaErrorCodes code) 
        {
            switch (code) 
            {
                case DalvoniaSharedLib.DalvoniaErrorCodes.AccountExpiredCts:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_CONTACT");
                case DalvoniaSharedLib.DalvoniaErrorCodes.AccountSuspendedCts:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED");
                case DalvoniaSharedLib.DalvoniaErrorCodes.AccountRestrictedCts:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED");

                case DalvoniaSharedLib.DalvoniaErrorCodes.AuthenticationErrorCts:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");
                case DalvoniaSharedLib.DalvoniaErrorCodes.AuthenticationMethodRequiredCts:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");

                case DalvoniaSharedLib.DalvoniaErrorCodes.AuthorizationErrorCts:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION");
                case DalvoniaSharedLib.DalvoniaErrorCodes.NoServerAvailableCts:
                    return GHelper.GetResourceString("IDS_ERR_NO_SERVER");
                case DalvoniaSharedLib.DalvoniaErrorCodes.SeatsExceededCts:
                    return GHelper.GetResourceString("IDS_ERR_SEATS_EXCD");
                case DalvoniaSharedLib.DalvoniaErrorCodes.InvalidEmailCts:
                    return GHelper.GetResourceString("ERR_INVALID_EMAIL");
                case DalvoniaSharedLib.DalvoniaErrorCodes.UserAlreadyExistsCts:
                    return GHelper.GetResourceString("ERR_USER_ALREADY_EXIST");
                case DalvoniaSharedLib.DalvoniaErrorCodes.FreeNotAvailableInCountryCts:
                    return GHelper.GetResourceString("IDS_DALVONIA_FRRE_NA_COUNTRY");
                case DalvoniaSharedLib.DalvoniaErrorCodes.FreeUserPendingSignupCts:
                    return GHelper.GetResourceString("IDS_FREE_USER_PENDING_SIGNUP");
            }

            return GHelper.GetResourceString("IDS_ERR_GENERAL");
        }
        /// <summary>
        /// Returns the form to idle first so the user can retry, then shows the mapped message. The
        /// XML argument is not read.
        /// </summary>
        private void OnArchiveError(DalvoniaSharedLib.DalvoniaErrorCodes enumErrorCode, string sXMLResponse)
        {
            this.SetIdleState();

            string errorString = this.GetActivationErrorCodeString(enumErrorCode);
            GHelper.GMessageBox(errorString, GHelper.GetResourceString("APP_TITLE"), WindowStyles.IconWarning | WindowStyles.OK);
        }

        /// <summary>
        /// A reply counts as success when it has no /OnlineApi/Response/ErrorCode node or that node
        /// holds Success. Any other numeric code goes to OnArchiveError with an empty XML string
        /// and the dialog stays open. Convert.ToInt32 throws on non-numeric text. Setting
        /// XmlResolver to null stops the parser from fetching external DTDs or entities.
        /// </summary>
        private void OnArchiveComplete(string sXMLResponse)
        {
            XmlDocument xmlResponse = new XmlDocument();
            xmlResponse.XmlResolver = null;
            xmlResponse.LoadXml(sXMLResponse);

            XmlNode xnError = xmlResponse.SelectSingleNode("/OnlineApi/Response/ErrorCode");
            if (xnError != null)
            {
                DalvoniaSharedLib.DalvoniaErrorCodes retCode = (DalvoniaSharedLib.DalvoniaErrorCodes)Convert.ToInt32(xnError.InnerText);
                if (retCode != DalvoniaSharedLib.DalvoniaErrorCodes.Success)
                {
                    this.OnArchiveError(retCode, string.Empty);
                    return;
                }
            }

            this.CloseAfterArchive();
        }

        private void CloseAfterArchive()
        {
            // The reply can arrive on the handler thread, so the close is re-run on the UI thread
            // by method name; the name string must match this method.
            if (InvokeRequired)
            {
                Invoke("CloseAfterArchive", null);
                return;
            }

            this.bCloseHandled = true;
            this.Close();
        }

        #region C#Vars

        /// <summary>
        /// Read by ShowWarning together with _attemptsAllowed to compute the remaining attempts.
        /// </summary>
        int _attemptsSoFar = 0;
        bool bCloseHandled = false;
        Themer themer;
        const int _attemptsAllowed = 5;

        /// <summary>
        /// Holds the last worker started by btnArchive_Click. Its IsAlive state decides whether a
        /// new click starts another request.
        /// </summary>
        System.Threading.Thread _archiveThread;

        string _computerName;
        ulong _backupSize;
        DateTime _lastActivity;

        #endregion

        #region CTOR

        /// <summary>
        /// EvtInitDialog is registered before LoadDialog so the init-dialog event is caught.
        /// LoadDialog creates this window from the resource, and InitializeComponent must follow
        /// because it looks up the children LoadDialog made. The title is set last and overrides
        /// the one InitForm sets.
        /// </summary>
        public ArchivePrompt(WX.Dialog parent, string computerName, ulong backupSize, DateTime lastActivity)
        {
            this.EvtInitDialog(OnInitDlg);
            bool success = WX.Xml.XmlResource.Get().LoadDialog(this, parent, "ArchivePrompt");

            this._computerName = computerName;
            this._backupSize = backupSize;
            this._lastActivity = lastActivity;

            this.InitializeComponent();
            this.Title = MainSmall.FORCED_DIALOG_TITLE;
        }

        #endregion
    }
}
