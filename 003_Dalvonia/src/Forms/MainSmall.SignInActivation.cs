/*
 * Drives the sign-in, sign-up and machine-activation side of the main window, and keeps the form
 * fitted to the screen's working area. UI handlers validate what the user typed, switch the panels
 * into a working state and start background threads on the activation manager. Results come back
 * through activationManager__actionError and related events, which are marshalled to the UI thread
 * to show errors and reset the panels to idle. In deployment mode a single worker thread runs
 * StartDeploymentProcess instead, polling status fields that the error handler fills. Both paths
 * share the _param dictionary and the activationManager field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using DalvoniaSharedLib;
using Dalvonia.CommonTypes;
using Dalvonia.Theme;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Timer callback that re-fits the form whenever the primary screen's working area changes,
        /// or the dashboard no longer fits the client area. It runs on a timer thread, so it first
        /// marshals itself onto the UI thread and does all work there.
        /// </summary>
        private void _tWorkingAreaCheck_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped at entry so a slow resize cannot overlap the next tick. Each exit path that
            // runs on the UI thread calls StartAreaCheckTimer again.
            _tWorkingAreaCheck.Stop();

            // The first call, on the timer thread, only forwards the same sender and arguments to
            // the UI thread and returns; the forwarded call then runs the body below.
            if (this.InvokeRequired)
            {
                this.Invoke(new WorkAreaCheckDelegate(_tWorkingAreaCheck_Elapsed), new object[] { sender, e }); // Invocation needed
                return;
            }
            lock (_tWorkingAreaCheck)
            {
                // A hidden or minimized form is never resized; the check is just rescheduled.
                if (!this.Visible || this.WindowState == FormWindowState.Minimized)
                {
                    StartAreaCheckTimer(false);
                    return;
                }

                // Only the size matters here; working-area position changes, such as a taskbar
                // moving sides at the same size, do not trigger a resize.
                Size workingArea = Screen.PrimaryScreen.WorkingArea.Size;

                // Either a different working area or a dashboard that is being clipped while there
                // is room to show it forces a full re-layout.
                if (_savedWorkingArea != workingArea || ForceFormAdjustment(workingArea))
                {
                    InitFormDimensions();
                    SizeFormToWorkingArea(workingArea, true);
                    RefreshView();
                    // Saved only after a successful re-layout, so the next tick compares against
                    // the size that was actually applied.
                    _savedWorkingArea.Width = workingArea.Width;
                    _savedWorkingArea.Height = workingArea.Height;
                }
                // In netbook mode the large scrollbars can end up behind re-laid-out panels, so
                // they are raised on each tick, whether or not a resize happened.
                if (_bIsNetBookMode)
                {
                    if (vScrollBarMain != null)
                        vScrollBarMain.BringToFront();

                    if (hScrollBarMain != null)
                        hScrollBarMain.BringToFront();
                }

                StartAreaCheckTimer(false);
            }

        }

        /// <summary>
        /// Re-fits the form to the current working area, passing false as the second argument to
        /// SizeFormToWorkingArea, unlike the timer path.
        /// </summary>
        private void formOrganizer()
        {
            Size workingArea = Screen.PrimaryScreen.WorkingArea.Size;

            // Nothing to do when the current working area equals newArea. This method does not
            // update newArea itself.
            if (newArea == workingArea)
                return;

            // Both the width and height adjustment flags must already be set; if either dimension
            // has not been adjusted yet, the form is left alone.
            if (!_FormWidthAdjusted || !_FormHeightAdjusted)
                return;

            InitFormDimensions();
            SizeFormToWorkingArea(workingArea, false);
            RefreshView();
        }
        /// <summary>
        /// True when the working area is more than 20 px larger than the dashboard in a dimension,
        /// yet the client area is smaller than the dashboard in that same dimension. Example:
        /// working width 1366, dashboard 1000, client 900 gives 1346 &gt; 1000 and 900 &lt; 1000,
        /// so true. Width is checked before height.
        /// </summary>
        private bool ForceFormAdjustment(Size workingArea)
        {
            if (workingArea.Width - 20 > this.pnlDashboard.Width)   //Add a margin for the big scrollbar in netbooks
                if (this.ClientRectangle.Width < this.pnlDashboard.Width)
                    return true;

            if (workingArea.Height - 20 > this.pnlDashboard.Height)
                if (this.ClientRectangle.Height < this.pnlDashboard.Height)
                    return true;

            return false;
        }

        /// <summary>
        /// Opens one help link for accounts flagged free but not premium, and the
        /// backup-and-recover link for every other account.
        /// </summary>
        private void OpenHelp()
        {
            LinkBuilder linkBuilder = LinkBuilder.GetInstance();
            if (_settingsObj._OnlineSettings.IsFreeAccount && !_settingsObj._OnlineSettings.IsPremiumAccount)
            {
                linkBuilder.GoLinkId(LinkBuilder.LinkLabel.DalvoniaFreeUploadBackupResults, "");
            }
            else
            {
                linkBuilder.GoLinkId(LinkBuilder.LinkLabel.BackupAndRecover, "");
            }
        }
        /// <summary>
        /// Lets Enter in the sign-up fields act as a click on the create-account button, passing
        /// the same sender and event arguments through.
        /// </summary>
        private void SignUpKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.btnCreateAccount_Click(sender, e);
            }
        }
        /// <summary>
        /// Lets Enter in the sign-in fields act as a click on the sign-in button; the click
        /// handler's AuthIdle guard still blocks a second request.
        /// </summary>
        private void SignInKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.SigninBtn_Click(sender, e);
            }
        }

        /// <summary>
        /// Starts activation on a background thread, then adjusts the UI for the page being shown.
        /// The create-account and sign-in pages also enter the authentication working state, the
        /// activation-option page only marks the continue-backup control as working, and any other
        /// page is left unchanged.
        /// </summary>
        public void ActivateNewMachine(string username, string password, MachineInfo.ActivationType activationType, string activationCode = "", string email3 = "")
        {
            Activate(username, password, activationType, activationCode, email3);
            if (_CurrentPage == Pages.PanelCreateAccount || _CurrentPage == Pages.PanelSignIn)
            {
                SwitchToAuthenticationWorkingState();
                SetContinueBackupWorking();
            }
            else if (_CurrentPage == Pages.PanelSelectActivationOption)
            {
                SetContinueBackupWorking();
            }
        }

        /// <summary>
        /// Puts the sign-up panel into its working state before Signup validates and starts the
        /// worker thread.
        /// </summary>
        public void SignUpAndActivate(string username, string password, string fullname)
        {
            SwitchToSignupWorkingState();
            Signup(username, password, fullname);
        }

        private void SigninBtn_Click(object sender, EventArgs e)
        {
            // Ignored while an authentication request is already in progress, so repeated clicks
            // or Enter presses start only one request.
            if (!AuthIdle)
                return;

            GHelper.EmailValidator emailValidator = new GHelper.EmailValidator();
            // Clearing the server-supplied token makes the later Activate call take the normal
            // path unless a new token is received during this sign-in.
            _receivedDeploymentToken = "";
            _signinEmail = Emailtxt.Text;
            _signinPassword = Passwordtxt.Text;
            _signinActivationToken = txtActivationCode.Text;
            // Each sign-in from this button activates as a desktop machine and clears the
            // secondary email.
            _activationType = MachineInfo.ActivationType.Desktop;
            _email3 = "";
            // An empty email, or one matching _whiteSpaceRegex, is rejected. The sign-in panel is
            // re-customized after the message instead of just focusing a field.
            if (string.IsNullOrEmpty(_signinEmail) || _whiteSpaceRegex.IsMatch(_signinEmail))
            {
                GHelper.GMessageBox(GHelper.GetResourceString("ERR_INVALID_EMAIL", true), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.CustomizeSigninPanel();
                return;
            }
            if (string.IsNullOrEmpty(_signinPassword))
            {
                GHelper.GMessageBox(GHelper.GetResourceString("ERR_INVALID_PASSWORD", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.Passwordtxt.Focus();
                return;
            }
            // Server mode demands an activation code of exactly 6 characters unless the server
            // settings make it optional. Example: "12345" fails the length check and focuses the
            // code box.
            if (Settings.GetInstance().IsServerMode() && !Settings.GetInstance().IsServerActCodeOptional())
            {
                if (string.IsNullOrEmpty(_signinActivationToken) || _signinActivationToken.Length != 6)
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("IDS_ERR_INVALID_ACTIVATION_CODE", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    txtActivationCode.Focus();
                    return;
                }
            }
            // When the deployment configuration requires a password, its account token is sent
            // with the server URL lookup; otherwise the token defaults to empty.
            if (DalvoniaGUI.IsDeployment() && DalvoniaGUI.IsDeploymentPasswordRequired())
            {
                GetServerURL(_signinEmail, DalvoniaGUI.DeploymentConfiguration.AccountToken);
            }
            else
            {
                GetServerURL(_signinEmail);
            }
        }

        /// <summary>
        /// First step of sign-in: resolves which server handles this email. The call runs on a new
        /// thread, and its outcome arrives through the activation manager's completion and error
        /// events, not through a return value.
        /// </summary>
        private void GetServerURL(string email, string accountToken = "")
        {
            // Checked before the UI state changes, so an empty email leaves the panels idle; the
            // exception goes to the caller.
            if (string.IsNullOrEmpty(email))
                throw new Exception("Invalid or empty Email and/or password specified");
            SwitchToAuthenticationWorkingState();
            _GetServerURLThread = new Thread(() => { activationManager.GetServerURL(email, accountToken, ""); });
            _GetServerURLThread.Start();
        }

        /// <summary>
        /// Resolves the server from the machine's address rather than from an email, showing the
        /// sign-up panel as working while it runs.
        /// </summary>
        private void GetServerURLFromIP()
        {
            SwitchToSignupWorkingState();
            _GetServerURLIPThread = new Thread(() => { activationManager.GetServerURLFromIP(); });
            _GetServerURLIPThread.Start();
        }

        /// <summary>
        /// Requests the account's machine list on a background thread. The list comes back through
        /// the activation manager's events, and empty credentials throw before the UI changes.
        /// </summary>
        private void ListMachines(string email, string password, string activationCode = "")
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                throw new Exception("Invalid or empty Email and/or password specified");
            SwitchToAuthenticationWorkingState();
            _listMachinesThread = new Thread(() => { activationManager.ListMachines(email, password, activationCode); });

            _listMachinesThread.Start();
        }

        /// <summary>
        /// Starts the unattended deployment worker unless one is still running, so repeated
        /// triggers do not start a second worker.
        /// </summary>
        private void InitiateTokenActivation()
        {
            if (_StartDeploymentProcessThread != null && _StartDeploymentProcessThread.IsAlive)
                return;
            CoreStaticMembers.ologger.LogToFile("Begin --- Initiate token activation ---");
            _StartDeploymentProcessThread = new Thread(StartDeploymentProcess);
            _StartDeploymentProcessThread.Start();
        }

        /// <summary>
        /// Worker-thread body for unattended deployment. It parses the deployment parameters,
        /// resolves the server, then activates with the account token, restarting from parsing when
        /// activation returns a retryable account error. One retries counter is shared by every
        /// phase, so the whole run gets a single budget of _maxRetries. Each wait checks
        /// _eventAbortDeployment, so an abort ends the run within one sleep interval.
        /// </summary>
        private void StartDeploymentProcess()
        {
            int retries = 0;
            int DeploymentRetries = 0;
            bool retryDeployment = false;
            do
            {
                // A fresh configuration object on each outer pass, so a restart after a retryable
                // error re-reads the parameters instead of reusing the old values.
                deploymentConfig = new ADDeployment.DeploymentConfiguration();
                // DeploymentRetries is passed and incremented on every parse, including the first,
                // so ParseADM always receives the attempt index. A parse failure also counts
                // against the shared retries budget.
                while (!deploymentConfig.ParseADM(DeploymentRetries++) && retries < _maxRetries)
                {
                    CoreStaticMembers.ologger.LogToFile("Failed reading deployment parameters. Retrying in 15 seconds");
                    if (_eventAbortDeployment.WaitOne(0))
                    {
                        CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                        return;
                    }
                    Thread.Sleep(_retryTime);
                    retries++;
                }
                if (retries >= _maxRetries)
                {
                    CoreStaticMembers.ologger.LogToFile("Deployment Aborted -- max retries reached on parsing ADM");
                    return;
                }
                // A new manager is created on each outer pass, with the same error and completion
                // handlers. Those handlers record the status fields that the loops below read
                // right after each synchronous call.
                activationManager = new ActivationManager();
                activationManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(activationManager__actionComplete);
                activationManager._actionError += new SharedEvents.ActionErrorDelegate(activationManager__actionError);
                do
                {
                    // Incremented at the top of every attempt, so parse failures plus these
                    // attempts together count toward _maxRetries.
                    retries++;

                    if (_eventAbortDeployment.WaitOne(0))
                    {
                        CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                        return;
                    }
                    try
                    {
                        // Reset before the call, so only a status recorded during this call is
                        // seen by the checks below.
                        _GetServerURLWithTokenLastError = DalvoniaErrorCodes.SUCCESS;
                        activationManager.GetServerURL(deploymentConfig.AccountEmail, deploymentConfig.PreDefinedPassword, deploymentConfig.AccountToken);
                        // For these three codes, continue jumps straight to the loop condition and
                        // skips the 15-minute wait.
                        if (_GetServerURLWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL
                            || _GetServerURLWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND
                            || _GetServerURLWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_WS_MACHINE_NOT_FOUND)
                            continue;
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException("Failed listing computers with token", ex);
                    }
                    // Any other status except the deployment max-count code waits 900 one-second
                    // sleeps, which is 15 minutes, checking for an abort each second. Max-count is
                    // the only status that ends this loop before the retry budget runs out.
                    if (_GetServerURLWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_DEPLOYMENT_MAX_COUNT)
                        for (int i = 1; i <= 900; i++)  // 15 minutes
                        {
                            if (_eventAbortDeployment.WaitOne(0))
                            {
                                CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                                return;
                            }
                            System.Threading.Thread.Sleep(1000 );
                        }
                }
                while (_GetServerURLWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_DEPLOYMENT_MAX_COUNT && retries < _maxRetries);

                if (retries >= _maxRetries)
                {
                    CoreStaticMembers.ologger.LogToFile("Deployment Aborted -- max retries reached on parsing Get Server URL");
                    return;
                }
                // The status is set to the activation-init code just before it is tested, so the
                // check below takes the activation branch.
                _ListMachinesWithTokenLastError = DalvoniaErrorCodes.DALVONIA_CMD_ACTIVATE_INIT;

                //try importing backup if blank then activate
                bool doImport = false;
                if (_ListMachinesWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_ACTIVATE_INIT)
                {
                    doImport = true;
                }
                else
                {
                    // Up to five backup-import attempts, limited by the shared retries counter; if
                    // none succeeds, the activation branch runs.
                    bool imported = false;
                    do
                    {
                        if (_eventAbortDeployment.WaitOne(0))
                        {
                            CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                            return;
                        }
                        imported = DoImportBackup(deploymentConfig.AccountEmail, deploymentConfig.PreDefinedPassword);
                        if (!imported)
                            retries++;
                    }
                    while (!imported && retries < 5);
                    if (!imported)
                        doImport = true;
                }

                if (doImport)
                {
                    // Starts from SUCCESS so that a value left from an earlier pass cannot decide
                    // this one.
                    _ActivateWithTokenLastError = DalvoniaErrorCodes.SUCCESS;
                    do
                    {
                        retries++;

                        if (_eventAbortDeployment.WaitOne(0))
                        {
                            CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                            return;
                        }
                        retryDeployment = false;
                        // Called synchronously on this worker thread. In deployment mode,
                        // activationManager__actionError stores any error code in
                        // _ActivateWithTokenLastError, which is read on the next line.
                        activationManager.ActivateWithToken(deploymentConfig.AccountEmail, deploymentConfig.PreDefinedPassword, deploymentConfig.AccountToken, deploymentConfig.PolicyName, deploymentConfig.InstantLimitGB, deploymentConfig.ColdLimitGB);
                        // SUCCESS and the six listed codes are final and end the loop. Any other
                        // code waits _maxRetries one-second sleeps before the next attempt.
                        // Example: with a budget of 10, an unknown error waits 10 seconds and then
                        // tries again.
                        if (_ActivateWithTokenLastError != DalvoniaErrorCodes.SUCCESS && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS
                            && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_WS_USER_DEPLOY_NOT_FOUND
                            && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_MUST_BE_MACHINE_OWNER
                            && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_ADFS_INCOMPLETE_READ_ACCESS
                            && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_ADFS_INCOMPLETE_WRITE_ACCESS
                            && _ActivateWithTokenLastError != DalvoniaErrorCodes.ConversionCannotEncrypt)
                        {
                            // These account or credential errors are not retried here.
                            // retryDeployment makes the outer loop restart from parameter parsing,
                            // which may pick up corrected settings.
                            if (_ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_INVALID_TOKEN
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_WS_MACHINE_NOT_FOUND
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_EXPIRED
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_SUSPENDED
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_PROHIBITED_POLICY_CODE
                                || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION
                                )
                                retryDeployment = true;
                            for (int i = 1; i <= _maxRetries; i++)
                            {
                                if (_eventAbortDeployment.WaitOne(0))
                                {
                                    CoreStaticMembers.ologger.LogToFile("Deployment Aborted");
                                    return;
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                            if (retryDeployment)
                                break;
                        }
                    }
                    while (_ActivateWithTokenLastError != DalvoniaErrorCodes.SUCCESS
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_WS_USER_DEPLOY_NOT_FOUND
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_MUST_BE_MACHINE_OWNER
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_ADFS_INCOMPLETE_READ_ACCESS
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.DALVONIA_CMD_ADFS_INCOMPLETE_WRITE_ACCESS
                        && _ActivateWithTokenLastError != DalvoniaErrorCodes.ConversionCannotEncrypt
                        && retries < _maxRetries);

                    // Seat, deployment-user and ownership errors cannot be fixed by retrying, so
                    // the application is force-shut down through the tray instead of staying open
                    // unactivated.
                    if (_ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS
                        || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_WS_USER_DEPLOY_NOT_FOUND
                        || _ActivateWithTokenLastError == DalvoniaErrorCodes.DALVONIA_CMD_MUST_BE_MACHINE_OWNER)
                    {
                        CoreStaticMembers.ologger.LogError("Cannot activate user with current parameters: " + _ActivateWithTokenLastError);
                        DalvoniaGUI.IsForceShutdown = true;
                        DalvoniaGUI.sysTray.OnExit(true, false);
                        return;
                    }

                    if (retries >= _maxRetries)
                    {
                        CoreStaticMembers.ologger.LogToFile("Deployment Aborted -- max retries reached on parsing Activating Machine");
                        return;
                    }
                }
            } while (retryDeployment && retries < _maxRetries); //If the deployment should be retried schedule another retry

            // Reached on success or on an ADFS or encryption code. Only the retry budget can still
            // stop the UI from closing here.
            if (retries >= _maxRetries)
            {
                CoreStaticMembers.ologger.LogToFile("Deployment Aborted -- max retries reached globally");
                return;
            }
            // On ConversionCannotEncrypt the window stays open; on any other final status it
            // closes for good.
            if (_ActivateWithTokenLastError != DalvoniaErrorCodes.ConversionCannotEncrypt)
            {
                CloseUI(true);
            }            
        }

        /// <summary>
        /// Closes the form from any thread. TrueClose is set before Close so the closing handlers
        /// can tell a real shutdown from a close that should only hide the window.
        /// </summary>
        private void CloseUI(bool trueClose)
        {
            if (this.InvokeRequired)
            {
                // The call is re-entered on the UI thread with the same argument; the thread that
                // made the original call returns without touching the form.
                this.Invoke(new CloseUIDelegate(CloseUI), new object[] { trueClose }); // Invocation needed
                return;
            }
            TrueClose = trueClose;
            this.Close();
        }



        /// <summary>
        /// Requests the machine list with an account token on a background thread. Unlike
        /// ListMachines, it does not switch the UI into a working state, and all three values must
        /// be non-empty.
        /// </summary>
        private void ListMachinesWithToken(string email, string password, string Token)
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(Token))
                throw new Exception("Invalid or empty Email, password and/or account token specified");
            _listMachinesWithTokenThread = new Thread(() => { activationManager.ListMachinesWithToken(email, password, Token); });

            _listMachinesWithTokenThread.Start();
        }

        /// <summary>
        /// Starts activation on a background thread, choosing between token activation and normal
        /// credential activation. A token received from the server takes precedence over the
        /// deployment configuration's token.
        /// </summary>
        private void Activate(string email, string password,
            CommonTypes.MachineInfo.ActivationType activationType, string activationCode = "", string email3 = "")
        {
            if (IsDeployment() || !string.IsNullOrEmpty(_receivedDeploymentToken))
            {
                if (!string.IsNullOrEmpty(_receivedDeploymentToken))
                {
                    // The email is passed as both the first and second argument, the policy name
                    // is empty, and both size limits are 0, so nothing from the deployment
                    // configuration is used with a received token.
                    _activateThread = new Thread(() => { activationManager.ActivateWithToken(email, email, _receivedDeploymentToken, "", 0ul, 0ul); });
                }
                else
                {
                    _activateThread = new Thread(() => { activationManager.ActivateWithToken(email, email, DalvoniaGUI.DeploymentConfiguration.AccountToken, DalvoniaGUI.DeploymentConfiguration.PolicyName, DalvoniaGUI.DeploymentConfiguration.InstantLimitGB, DalvoniaGUI.DeploymentConfiguration.ColdLimitGB); });
                }
                _activateThread.Start();
                return;
            }
            // The thread is created before validation; when validation throws, it is never
            // started.
            _activateThread = new Thread(activationManager.Activate);

            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) ||
                _whiteSpaceRegex.IsMatch(email))
                throw new Exception("Invalid or empty Email and/or password specified");

            // Same server-mode rule as the sign-in button, except that here only emptiness and a
            // _whiteSpaceRegex match are checked, not the 6-character length.
            if (Settings.GetInstance().IsServerMode() && !Settings.GetInstance().IsServerActCodeOptional())
            {
                if (string.IsNullOrEmpty(activationCode) || _whiteSpaceRegex.IsMatch(activationCode))
                    throw new Exception("Invalid or empty server activation code specified");
            }

            // _param is one dictionary kept across calls and shared with Signup. Keys are
            // overwritten, never removed, so entries from an earlier call, such as Name, stay in
            // it.
            if (_param == null)
                _param = new Dictionary<string, string>();
            _param["Email"] = email;
            _param["Password"] = password;
            _param["ActCode"] = activationCode;
            // The activation type travels as its integer value in string form, because the
            // dictionary holds only strings.
            _param["ActType"] = ((int)activationType).ToString();
            _param["Email3"] = email3;
            // The dictionary itself, not a copy, is handed to the thread, which receives it as its
            // object parameter.
            _activateThread.Start(_param);
        }

        /// <summary>
        /// Validates the sign-up fields and starts activationManager.Signup on a new thread with
        /// the shared _param dictionary. Email, Password and Name are written, while ActCode,
        /// ActType and Email3 keep any values from an earlier Activate call.
        /// </summary>
        private void Signup(string email, string password, string Fullname)
        {
            _signupThread = new Thread(activationManager.Signup);

            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(Fullname) ||
                _whiteSpaceRegex.IsMatch(email))
                throw new Exception("Invalid or empty Email and/or password specified");

            if (_param == null)
                _param = new Dictionary<string, string>();
            _param["Email"] = email;
            _param["Password"] = password;
            _param["Name"] = Fullname;
            _signupThread.Start(_param);
        }

        /// <summary>
        /// Maps an activation error code to a localized message. Several codes share a message: the
        /// three authentication and not-found codes all map to the online-authentication text, and
        /// suspended and not-valid share one. Codes not listed fall back to the general error
        /// string.
        /// </summary>
        public static string GetActivationErrorCodeString(DalvoniaErrorCodes code)
        {
            switch (code)
            {
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_EXPIRED:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_EXPIRED_CONTACT", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_SUSPENDED:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_NOT_VALID:
                    return GHelper.GetResourceString("IDS_ERR_ACCOUNT_SUSPENDED", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_WS_MACHINE_NOT_FOUND:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND:
                    return GHelper.GetResourceString("ERR_ONLINE_AUTHENTICATION", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_USER_NO_SERVER:
                    return GHelper.GetResourceString("IDS_ERR_NO_SERVER", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS:
                    return GHelper.GetResourceString("IDS_ERR_SEATS_EXCD", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL:
                    return GHelper.GetResourceString("ERR_INVALID_EMAIL", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX:
                    return GHelper.GetResourceString("ERR_USER_ALREADY_EXIST", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_USER_LOCKED_OUT:
                    return GHelper.GetResourceString("IDS_DALVONIA_FRRE_NA_COUNTRY", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_NOT_ACTIVATED:
                    return GHelper.GetResourceString("IDS_FREE_USER_PENDING_SIGNUP", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_FREE_SEARCH_ONLY_USER:
                    return GHelper.GetResourceString("IDS_SEARCH_ONLY_USER_ERROR", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_DELETED:
                    return GHelper.GetResourceString("ERR_ONLINE_ACCOUNT_DELETED", true);
                case DalvoniaSharedLib.DalvoniaErrorCodes.DALVONIA_CMD_INVALID_IP_ADDRESS:
                    return GHelper.GetResourceString("IDS_STATUS_ACCOUNT_BLOCKED_IP_ADDRESS", true);
                default:
                    return GHelper.GetResourceString("IDS_ERR_GENERAL", true);
            }
        }
        /// <summary>
        /// Hover effect for the backup-category options: the panel under the cursor and its
        /// checkbox get the theme hover color, and the rest turn transparent. Every panel is tested
        /// on each move, so leaving one panel clears it even without a leave event.
        /// </summary>
        private void SSMouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseInBounds(this.pnlMail))
            {
                this.pnlMail.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbMail.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlMail.BackColor = Color.Transparent;
                this.ckbMail.BackColor = Color.Transparent;
            }
            
            if (IsMouseInBounds(this.pnlDesktop))
            {
                this.pnlDesktop.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbDesktop.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlDesktop.BackColor = Color.Transparent;
                this.ckbDesktop.BackColor = Color.Transparent;
            }

            if (IsMouseInBounds(this.pnlDocuments))
            {
                this.pnlDocuments.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbDocuments.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlDocuments.BackColor = Color.Transparent;
                this.ckbDocuments.BackColor = Color.Transparent;
            }
            
            // For Office, Financial and Books, the edit button is visible only while its panel is
            // hovered.
            if (IsMouseInBounds(this.pnlOffice))
            {
                this.pnlOffice.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbOffice.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.btnEditOffice.Visible = true;
            }
            else
            {
                this.pnlOffice.BackColor = Color.Transparent;
                this.ckbOffice.BackColor = Color.Transparent;
                this.btnEditOffice.Visible = false;
            }

            if (IsMouseInBounds(this.pnlPhotos))
            {
                this.pnlPhotos.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbPhotos.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlPhotos.BackColor = Color.Transparent;
                this.ckbPhotos.BackColor = Color.Transparent;
                this.btnEditPhotos.Visible = false;
            }

            if (IsMouseInBounds(this.pnlMusic))
            {
                this.pnlMusic.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbMusic.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlMusic.BackColor = Color.Transparent;
                this.ckbMusic.BackColor = Color.Transparent;
                this.btnEditMusic.Visible = false;
            }

            if (IsMouseInBounds(this.pnlVideos))
            {
                this.pnlVideos.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbVideos.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlVideos.BackColor = Color.Transparent;
                this.ckbVideos.BackColor = Color.Transparent;
                this.btnEditVideos.Visible = false;
            }
            if (IsMouseInBounds(this.pnlBookmarks))
            {
                this.pnlBookmarks.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbBookmarks.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
            }
            else
            {
                this.pnlBookmarks.BackColor = Color.Transparent;
                this.ckbBookmarks.BackColor = Color.Transparent;
            }
            if (IsMouseInBounds(this.pnlFinanclial))
            {
                this.pnlFinanclial.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbFinancial.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.btnEditFinance.Visible = true;
            }
            else
            {
                this.pnlFinanclial.BackColor = Color.Transparent;
                this.ckbFinancial.BackColor = Color.Transparent;
                this.btnEditFinance.Visible = false;
            }
            if (IsMouseInBounds(this.pnlBooks))
            {
                this.pnlBooks.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.ckbBooks.BackColor = ThemeLoader.GetColor(ColorIds.PNL_COMMON_HOVER);
                this.btnEditBooks.Visible = true;
            }
            else
            {
                this.pnlBooks.BackColor = Color.Transparent;
                this.ckbBooks.BackColor = Color.Transparent;
                this.btnEditBooks.Visible = false;
            }
        }

        /// <summary>
        /// Hit-tests the cursor against a control by converting the screen cursor position into the
        /// control's client coordinates. The bounds are inclusive, so with a width of 100 both X =
        /// 0 and X = 100 count as inside. A null control is never hovered.
        /// </summary>
        private bool IsMouseInBounds(Control control)
        { lock (_moveLock) {
            if (control == null)
                return false;

            Point cp = control.PointToClient(Control.MousePosition);

            return (cp.X >= 0 && cp.Y >= 0 && cp.X <= control.Width && cp.Y <= control.Height);
        } }

        /// <summary>
        /// Shows the UI for an activation error, then always returns the authentication, sign-up
        /// and continue-backup controls to idle, whichever error form was shown. Must run on the UI
        /// thread, because it opens modal forms.
        /// </summary>
        private void ShowActivationError(DalvoniaErrorCodes code)
        {
            // Errors that DalvoniaGUI treats as simple take its standard message path, and the
            // switch below is skipped.
            if (DalvoniaGUI.IsSimpleError(code))
            {
                DalvoniaGUI.ShowSimpleErrorMessage(code, "");
            }
            else
                switch (code)
                {
                    case DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS:
                    case DalvoniaErrorCodes.DALVONIA_CMD_WS_USER_DEPLOY_NOT_FOUND:
                    case DalvoniaErrorCodes.DALVONIA_CMD_MUST_BE_MACHINE_OWNER:
                        {
                            DalvoniaGUI.ShowComplexActivationError(code);
                            break;
                        }
                    case DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_BLOCKED: 
                        {
                            ErrorForm err = new ErrorForm(ErrorType.UserBlocked);
                            err.ShowInTaskbar = true;                            
                            err.StartPosition = FormStartPosition.CenterScreen;
                            err.ShowDialog();
                            break;
                        }                    
                    case DalvoniaErrorCodes.DALVONIA_CMD_ACCOUNT_EXPIRED:
                        {
                            ErrorForm err = new ErrorForm(ErrorType.AccountExpiredGeneral);
                            err.ShowInTaskbar = true;                            
                            err.StartPosition = FormStartPosition.CenterScreen;
                            err.ShowDialog();
                            break;
                        }
                    case DalvoniaErrorCodes.DALVONIA_CMD_REGISTRATION_CODE_MODE_REQUIRED:
                        {
                            ErrorForm err = new ErrorForm(ErrorType.ConfirmEmail);
                            // The confirm-email form gets the sign-in email and password captured
                            // by the last sign-in click, so the user does not have to type them
                            // again.
                            err.TempCreds = new ErrorForm.TempCredentials() { Email = this._signinEmail, Password = this._signinPassword };
                            err.ShowInTaskbar = true;                            
                            err.StartPosition = FormStartPosition.CenterScreen;
                            err.ShowDialog();
                            break;
                        }
                            
                    default:
                        {
                            // Any other code becomes a plain message box, using the text from
                            // GetActivationErrorCodeString.
                            GHelper.GMessageBox(GetActivationErrorCodeString(code), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            break;
                        }
                }
            SwitchToAuthenticationIdleState();
            SwitchToSignupIdleState();
            SetContinueBackupIdle();
        }        

        /// <summary>
        /// Error callback from the activation manager, which may be raised on a worker thread.
        /// Outside deployment mode it shows the error. In deployment mode it only stores the code
        /// for StartDeploymentProcess to read, and shows no UI at all.
        /// </summary>
        private void activationManager__actionError(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            try
            {
                if (!IsDeployment())
                {
                    // When raised off the UI thread, every code, ADFS included, is forwarded
                    // straight to ShowActivationError. The ADFS handling below runs only when the
                    // event arrives on the UI thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new ShowActivationErrorDelegate(ShowActivationError), new object[] { errorCode }); // Invocation needed
                    }
                    else if (errorCode == DalvoniaErrorCodes.DALVONIA_CMD_ADFS_USER)
                    {
                        // An ADFS-user error is expected to carry data in param; without it, the
                        // code is relabelled as an internal exception and logged.
                        if (param == null || param.Count == 0)
                        {
                            CoreStaticMembers.ologger.LogError("Received ADFSUser error without deployment token. Changing error to Internal Exception");
                            errorCode = DalvoniaErrorCodes.DALVONIA_CMD_INTERNAL_EXCEPTION;
                        }
                        else
                        {
                            DalvoniaPasswordCheck.DalvoniaServerAuth val = new DalvoniaPasswordCheck.DalvoniaServerAuth();
                            val.ClientVerify = true;
                            val.ClientEmail = _signinEmail;
                            bool Result = false;
                            // LockUserName must succeed before any logon is tried. The stored
                            // sign-in password is tried first, and the password dialog appears
                            // only when that auto logon fails.
                            if (val.LockUserName())
                            {
                                Result = val.AutoLogonADUser(_signinPassword);
                                if (!Result) //Failed auto logon, asking for password dialog;
                                {
                                    Result = val.ShowDialog() == DialogResult.OK;
                                }
                            }
                            else
                            {
                                ShowActivationError(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_EMAIL);
                                return;
                            }
                            // A cancelled or failed ADFS logon returns the panels to idle without
                            // showing an error message; on success, nothing more happens here.
                            if (!Result)
                            {
                                SwitchToAuthenticationIdleState();
                                SwitchToSignupIdleState();
                                SetContinueBackupIdle();
                                return;
                            }
                        }
                    }
                    else
                    {
                        this.ShowActivationError(errorCode);
                    }
                }
                else
                {
                    // The same code goes to both status fields, because the deployment worker
                    // reads whichever one belongs to the step it is running.
                    _ActivateWithTokenLastError = errorCode;
                    _ListMachinesWithTokenLastError = errorCode;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure while showing an error
                // cannot escape into the activation manager's thread.
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Copies the account email from the machine info on disk into the Windows uninstall
        /// registry entry. It does nothing on Mac, when the machine info cannot be loaded, or when
        /// the email is empty.
        /// </summary>
        private void SaveRegistrationEmailInRegistry()
        {

            if (Platform.IsMacRunning())
                return;

            MachineInfo mi = new MachineInfo();
            if (!mi.bloadMachineInfoFromDisk())
                return;
            
            if (string.IsNullOrEmpty(mi.AccountEmail))
                return;
            Settings instance = Settings.GetInstance();
            string appName = "Dalvonia2";
            try
            {
                Microsoft.Win32.RegistryKey key;
                // The key lives under HKEY_LOCAL_MACHINE and is opened writable, so it is created
                // when missing. Any registry failure, including lack of access, is caught and
                // logged below.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                key = regKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + appName, true);
                if (key == null)
                {
                    key = regKey.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + appName);
                    if (key == null)
                    {
                        CoreStaticMembers.ologger.LogError("Failed creating uninstall key in registry");
                        return;
                    }
                }
                try
                {
                    // DeleteValue throws when the value does not exist; that case is expected on
                    // first save and ignored. SetValue below writes the value either way.
                    key.DeleteValue("Email");
                }
                catch (Exception) 
                { 
                }
                key.SetValue("Email", mi.AccountEmail);
                key.Close();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Exception while saving email in registry");
                CoreStaticMembers.ologger.LogException("Exception Message: ", ex);
            }
        }

        /// <summary>
        /// Shows the policy encryption dialog modally, owned by this form, and returns true only
        /// when it closes with OK. Calls from other threads are marshalled, and the dialog's result
        /// is passed back to the caller.
        /// </summary>
        public bool VerifyPolicyEncryption()
        {
            if(this.InvokeRequired)
            {
                return (bool)this.Invoke(new VPolEncDel(VerifyPolicyEncryption), null);
            }

            this._encDlg = new PolicyEncryption();
            this.AddOwnedForm(this._encDlg);                

            return this._encDlg.ShowDialog() == DialogResult.OK;
        }        
    }
}
