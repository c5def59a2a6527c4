/*
 * Drives page navigation and startup layout for the MainSmall form, where each page is a Panel and
 * only one is meant to show at a time. GotoPage is the common navigation path: it moves to the UI
 * thread, takes a lock, slides or swaps the current and next panels, records the new page in
 * _CurrentPage, and in the instant-swap case calls RefreshPage to load that page's content.
 * FormLoad maps _CurrentMode to a starting _CurrentPanel and _CurrentPage, sometimes through
 * DetermineViewMode and the stored activation state, then sizes the form in Load_State. FormShown
 * wires backup and activation events, sets netbook mode on small screens, loads data for the
 * current mode and raises the window to the foreground. UpdateMode translates a requested view
 * mode into a GotoPage call, and InitSignInPanel and InitAOSWelcomeScreenPanel localize and
 * position the sign-in and welcome controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using System.Timers;
#pragma warning disable 618
namespace Dalvonia.Forms
{ /// <summary>
  /// /// MainSmall class  using for many page .
  /// </summary>


    public partial class MainSmall : Form
    {
        #region Private member...
        /// <summary>
        /// /// Private member..
        /// </summary>
        Panel _CurrentPanel;
        /// <summary>
        /// Cached delegate that GotoPage uses to re-invoke itself on the UI thread; it is created
        /// on the first cross-thread call and reused afterwards.
        /// </summary>
        GotoPageDelegate _delGotoPage;


        /// <summary>
        /// System.Timers.Timer foregroundtimer.
        /// </summary>
        System.Timers.Timer foregroundtimer;


        #endregion

        #region "Resizable Form"
        /// <summary>
        /// _FormHeightAdjusted as  Boolean..
        /// </summary>
        bool _FormHeightAdjusted = false;


        /// <summary>
        /// _FormWidthAdjusted as  Boolean.
        /// </summary>
        bool _FormWidthAdjusted = false;


        /// <summary>
        /// _bIsNetBookMode flag as Boolean.
        /// </summary>
        bool _bIsNetBookMode = false;


        /// <summary>
        /// _maxRetries as  int.
        /// </summary>
        const int _maxRetries = 300;      //total time
        #endregion
        #region Close Timer...
        /// <summary>
        ///  Timer _closeTimer
        /// </summary>
        System.Timers.Timer _closeTimer;


        #endregion  
        #region Form Variables...
        /// <summary>
        /// Controls for the sign-in, create-account, social login and dashboard panels;
        /// InitSignInPanel and GotoPage read their sizes and positions to place other controls.
        /// </summary>
        System.Windows.Forms.Panel pnlAuthentication;
        private System.Windows.Forms.LinkLabel lblcreatenew;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox Passwordtxt;
        private System.Windows.Forms.TextBox Emailtxt;
        private System.Windows.Forms.Label lblSignToDalvonia;
        private System.Windows.Forms.LinkLabel lnkForgotPassword;
        private ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlSignInBtn;
        private System.Windows.Forms.Label lblSignInBtn;
        private System.Windows.Forms.PictureBox ImgSignInLoader;
        private System.Windows.Forms.PictureBox ImgNewAccount;
        private System.Windows.Forms.PictureBox ImgForgotPass;
        private System.Windows.Forms.PictureBox ImgDalvoniaSignIn;
        private System.Windows.Forms.Button btnAuthClose;
        private System.Windows.Forms.Button btnSignInRestore;
        private System.Windows.Forms.Button btnSignUp;
        System.Windows.Forms.Panel pnlCreateAccount;
        private System.Windows.Forms.TextBox txtSignupFullName;
        private System.Windows.Forms.Label lblActivationCode;
        private System.Windows.Forms.TextBox txtActivationCode;
        private System.Windows.Forms.Panel pnlSignInControls;
        private System.Windows.Forms.Panel pnlDashboard;
        private System.Windows.Forms.LinkLabel lnkActCodeLearn;
        private Panel pnlSocialMedia;
        private Label lblSocialMedia;
        private Button btnGoogleSignin;
        private Button btnFacebook;
        /// <summary>
        /// Controls on the AOS welcome page; InitAOSWelcomeScreenPanel fills their images and texts
        /// and sizes the pictures to their images.
        /// </summary>
        private Panel pnlFeatures;
        private Label lblFeaturesAOS;
        private PictureBox ImgAOSCloudBackup;
        private Label lblIntroducingAOS;
        private Label lblIntroduction;
        private PictureBox ImgEasilyRecover;
        private PictureBox ImgEasilySharing;
        private PictureBox ImgAdvancedEnc;
        private PictureBox ImgAutoBackup;
        private Label lblEasilySharing;
        private Label lblAdvancedEnc;
        private Label lblEasilyRecover;
        private Label lblAutoBackup;
        private Label lblEasilySharingDesc;
        private Label lblAdvancedEncDesc;
        private Label lblEasilyRecoverDesc;
        private Label lblAutoBackupDesc;
        private Button btnWelcomeAOSNext;
        #endregion

        #region private Method............
        /// <summary>
        /// Lock object that serializes GotoPage, so two navigations never move panels or write
        /// _CurrentPage at the same time.
        /// </summary>
        object NavObj = new object();
        private void GotoPage(Pages page)
        {
            // If this being executed on a different thread from the one the control was created on.
            if (this.InvokeRequired)
            {
                // This is a delegate 
                if (_delGotoPage == null)
                    _delGotoPage = new GotoPageDelegate(GotoPage);
                // Send the delegate to the main thread
                this.Invoke(_delGotoPage, new object[] { page });
                // Nothing else to do here....stop execution in this thread
                return;
            }

            // Every exception inside the navigation is caught and discarded, so a failure leaves
            // no message; if it happens before _CurrentPage is assigned, the recorded page stays
            // the old one.
            try
            {
                lock (NavObj) //prevent the gotopage to be called many time at the same time because thread
                {
                    // Navigating to the page already shown does not animate: the panel is made
                    // visible, raised above its siblings and its content is reloaded through
                    // RefreshPage.
                    if (_CurrentPage == page)
                    {
                        Panel panel = GetPage(_CurrentPage);
                        panel.Visible = true;
                        panel.BringToFront();
                        RefreshPage();
                        return;
                    }
                    // Both panels are looked up before any position changes, because both branches
                    // below move the current panel off screen and bring the next one in.
                    Panel CurrentPanel = GetPage(_CurrentPage);
                    Panel NextPanel = GetPage(page);

                    // _maxRetries, 300, is passed as the time of a linear transition; when the
                    // animation finishes, the Transitions library raises the completed event
                    // handled by TransitionComplete.
                    Transitions.Transition t = new Transitions.Transition(new Transitions.TransitionType_Linear(_maxRetries));
                    t.TransitionCompletedEvent += new EventHandler<Transitions.Transition.Args>(this.TransitionComplete);

                    // Animation is used by default; netbook mode or a form resized to fit the
                    // screen switches to an instant swap and shows scroll bars, since content may
                    // not fit the client area.
                    bool bPerformTransition = true;
                    // check if Netbook mode or width/height adjusted to the new screen then don't do panel transition for performance
                    if (_bIsNetBookMode || _FormHeightAdjusted || _FormWidthAdjusted)
                    {
                        ShowScrollBars();
                        bPerformTransition = false;
                    }

                    // IsMovePanelForward decides the slide direction: forward brings the next
                    // panel in from the right, backward brings it in from the left.
                    if (IsMovePanelForward(_CurrentPage, page))
                    {
                        // The next panel starts just past the right edge; with a client width of
                        // 800 it starts at Left 800, slides to 0, while the current panel slides
                        // from 0 to -800.
                        NextPanel.Left = this.ClientRectangle.Width;
                        NextPanel.Top = this.ClientRectangle.Top;
                        CurrentPanel.Visible = true;
                        NextPanel.Visible = true;
                        // In the instant swap the next panel takes the current panel's Left, and
                        // the current panel is moved a full client width to the left and hidden.
                        if (!bPerformTransition)
                        {
                            NextPanel.Left = CurrentPanel.Left;
                            CurrentPanel.Left = this.ClientRectangle.Width * -1;
                            CurrentPanel.Visible = false;
                        }
                        else
                        {
                            t.add(CurrentPanel, "Left", this.ClientRectangle.Width * -1);
                            t.add(NextPanel, "Left", 0);
                        }
                    }
                    else
                    {
                        // Backward move: the next panel starts one client width to the left, at
                        // -800 for a width of 800, and the current panel slides right to +800.
                        NextPanel.Top = this.ClientRectangle.Top;
                        NextPanel.Left = this.ClientRectangle.Width * -1;
                        CurrentPanel.Visible = true;
                        NextPanel.Visible = true;
                        // The instant swap mirrors the forward case, except that the old panel is
                        // parked off the right edge instead of the left.
                        if (!bPerformTransition)
                        {
                            NextPanel.Left = CurrentPanel.Left;
                            CurrentPanel.Left = this.ClientRectangle.Width;
                            CurrentPanel.Visible = false;
                        }
                        else
                        {
                            t.add(CurrentPanel, "Left", this.ClientRectangle.Width);
                            t.add(NextPanel, "Left", 0);
                        }
                    }
                    // The data selection view is adjusted for free accounts before the slide
                    // starts, so the panel slides in already in its final layout.
                    if (bPerformTransition)
                    {
                        if (page == Pages.PanelDataSelection)
                            FixDSViewForFreeAccount();
                        t.run();
                    }
                    else if (_bIsNetBookMode || _FormHeightAdjusted || _FormWidthAdjusted)
                    {
                        // The next panel is pinned to the top-left corner and raised, and both the
                        // old panel and the authentication panel are hidden so that no other page
                        // stays visible underneath it.
                        NextPanel.Top = 0;
                        NextPanel.Left = 0;
                        NextPanel.Visible = true;
                        NextPanel.BringToFront();
                        CurrentPanel.Visible = false;
                        pnlAuthentication.Visible = false;
                        // The scroll margin is the amount by which the dashboard's size exceeds
                        // the client area; a dashboard of 700x550 in a client of 700x450 gives 0
                        // and 100.
                        int width = pnlDashboard.Width - this.ClientRectangle.Width;
                        int height = pnlDashboard.Height - this.ClientRectangle.Height;
                        // The margin is applied when either current margin dimension is smaller
                        // than needed, so a panel can scroll far enough to reach all of its
                        // content.
                        if(NextPanel.AutoScrollMargin.Width < width || NextPanel.AutoScrollMargin.Height < height)
                            NextPanel.SetAutoScrollMargin(width, height);

                    }
                    this.Refresh();
                    // The new page is recorded after the slide is started, and after the refresh
                    // in the instant case.
                    _CurrentPage = page;

                    // Only the instant swap reloads content and reorganizes the form here; the
                    // animated path leaves any post-move work to TransitionComplete.
                    if (!bPerformTransition)
                    {
                        RefreshPage();
                        formOrganizer();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads or prepares the content of the page in _CurrentPage; pages without a case, such as
        /// the verify or AOS welcome pages, are shown without any reload.
        /// </summary>
        private void RefreshPage()
        {
            switch (_CurrentPage)
            {
                case Pages.PanelSQLDatabases:
                    {
                        LoadSQLDatabasesPage();
                        break;
                    }
                case Pages.PanelSQLSchedule:
                    {
                        LoadSQLSchedulePage();
                        break;
                    }
                case Pages.PanelSQL:
                    {
                        LoadSQLPage();
                        break;
                    }
                case Pages.PanelOCR:
                    {
                        LoadOCRPage();
                        break;
                    }
                // FixDSViewForFreeAccount runs before LoadDataSelectionPage, the same order
                // GotoPage and FormShown use for this page.
                case Pages.PanelDataSelection:
                    {
                        FixDSViewForFreeAccount();
                        LoadDataSelectionPage();
                        break;
                    }
                case Pages.PanelSettings:
                    {
                        LoadSettingsPage();
                        break;
                    }
                case Pages.PanelDashboard:
                    {
                        LoadDashboard();
                        break;
                    }
                // The security page needs both the options load and the state update, the same
                // pair FormShown calls in security mode.
                case Pages.PanelSecurity:
                    {
                        LoadSecurityOptionsPage();
                        UpdateSecurityPage();
                        break;
                    }
                case Pages.PanelCreateAccount:
                    {
                        txtSignupFullName.Focus();
                        break;
                    }
                case Pages.PanelSignIn:
                    {
                        CustomizeSigninPanel();
                        break;
                    }
                case Pages.PanelGetherBackupInfo:
                    {
                        StartBackupImport();
                        break;
                    }
                case Pages.PanelTokenActivation:
                    {
                        InitiateTokenActivation();
                        break;
                    }
                case Pages.PanelCongrats:
                    {
                        InitCongratsPanel();
                        break;
                    }
            }
        }
        /// <summary>
        /// Chooses the first panel for a user who is not yet activated: the sign-in panel unless
        /// signup is allowed, in which case the application edition decides between the
        /// create-account and sign-in panels.
        /// </summary>
        private Panel GetActivationPanel()
        {
            // Convert.ToString returns an empty string for a null value, so a missing AllowSignup
            // setting counts as allowed; only the exact value "0" turns signup off.
            bool isAllowSignup = Convert.ToString(_settingsObj.GetValue("AppConfig:AllowSignup", Settings.SettingsType.TYPE_OFFLINE)) != "0";
            // A branded build that hides the signup button, or a deployment, also falls back to
            // the sign-in panel, matching the rule InitSignInPanel uses to hide btnSignUp.
            if (!isAllowSignup || (_settingsObj._brandingVars.IsBranded && !_settingsObj._brandingVars.ShowSignupButton) || DalvoniaGUI.IsDeployment())
            {
                return GetPage(Pages.PanelSignIn);
            }                
            else
            {
                string strAppEdition = Convert.ToString(_settingsObj.GetValue("AppConfig:AppEdition", Settings.SettingsType.TYPE_OFFLINE));
                // An empty AppEdition defaults to the AOS edition; any other value must parse as
                // an integer, otherwise int.Parse throws.
                int iAppEdition = string.IsNullOrEmpty(strAppEdition) ? (int)Settings.AppEdition.AOS : int.Parse(strAppEdition);
                // Only the OBS edition opens the create-account page and puts focus on the full
                // name box; every other edition gets the customized sign-in panel.
                if (iAppEdition == (int)Settings.AppEdition.OBS)
                {
                    txtSignupFullName.Focus();
                    return GetPage(Pages.PanelCreateAccount);
                }
                else
                {
                    CustomizeSigninPanel();
                    return GetPage(Pages.PanelSignIn);
                }
            }              
        }

        /// <summary>
        /// Loads the stored activation state and returns the page for it without setting
        /// _CurrentPage or _CurrentMode, so UpdateMode can pass the result straight to GotoPage.
        /// </summary>
        private Pages DetermineViewModeBasic()
        {
            _settingsObj.LoadState();
            switch (_settingsObj._State)
            {
                // An activated state goes straight to the dashboard.
                case Settings.ActivationState.TYPE_SPACE:
                    {
                        return Pages.PanelDashboard;
                    }
                case Settings.ActivationState.TYPE_TOKEN:
                    {
                        // A deployment with token activation hides the form and goes to the token
                        // activation page, bypassing the sign-in panels.
                        if (IsDeployment())
                        {
                            Visible = false;
                            return Pages.PanelTokenActivation;
                        }
                        // _CurrentPanel is set as a side effect; if it matches neither
                        // authentication panel, the switch breaks and the method falls through to
                        // the dashboard.
                        _CurrentPanel = GetActivationPanel();
                        if (_CurrentPanel == pnlAuthentication)
                            return Pages.PanelSignIn;
                        else if (_CurrentPanel == pnlCreateAccount)
                            return Pages.PanelCreateAccount;
                        break;
                    }
                // Both the user-dependent and anonymous states open the data selection page.
                case Settings.ActivationState.TYPE_USER_DEPENDANT:
                case Settings.ActivationState.TYPE_ANONYMOUS:
                    {
                        return Pages.PanelDataSelection;
                    }
                case Settings.ActivationState.TYPE_PASSWORD:
                    {
                        return Pages.PanelSecurity;
                    }
            }
            // Any state not handled above, and the token case when no panel matched, ends on the
            // dashboard.
            return Pages.PanelDashboard;

        }
        /// <summary>
        /// Sets the starting panel, page and mode from the stored activation state. Any state not
        /// handled leaves all three fields unchanged, except for a form still asked to determine
        /// its mode: it gets the dashboard, as in DetermineViewModeBasic (it has no panel yet).
        /// </summary>
        private void DetermineViewMode()
        {
            // Reloads the stored state before choosing, so a change made since the last load takes
            // effect.
            _settingsObj.LoadState();
            switch (_settingsObj._State)
            {
                case Settings.ActivationState.TYPE_SPACE:
                    {
                        _CurrentPanel = GetPage(Pages.PanelDashboard);
                        _CurrentPage = Pages.PanelDashboard;
                        _CurrentMode = ViewModes.ModeDashboard;
                        break;
                    }
                case Settings.ActivationState.TYPE_TOKEN:
                    {
                        // The deployment token branch sets the mode and page but not
                        // _CurrentPanel; FormLoad assigns the token panel right after calling this
                        // method in token mode.
                        if (IsDeployment())
                        {
                            CoreStaticMembers.ologger.LogToFile("Setting deployment activation mode -- 1");
                            Visible = false;
                            _CurrentMode = ViewModes.ModeActivateWithToken;
                            _CurrentPage = Pages.PanelTokenActivation;
                            break;
                        }
                        // Outside deployment, the panel returned by GetActivationPanel sets the
                        // page; both matches use the authentication mode, and if neither matches,
                        // only _CurrentPanel changes.
                        _CurrentPanel = GetActivationPanel();
                        if (_CurrentPanel == pnlAuthentication)
                        {
                            _CurrentMode = ViewModes.ModeAuthenitcation;
                            _CurrentPage = Pages.PanelSignIn;
                        }
                        else if (_CurrentPanel == pnlCreateAccount)
                        {
                            _CurrentMode = ViewModes.ModeAuthenitcation;
                            _CurrentPage = Pages.PanelCreateAccount;
                        }
                        break;
                    }
                case Settings.ActivationState.TYPE_USER_DEPENDANT:
                case Settings.ActivationState.TYPE_ANONYMOUS:
                    {
                        _CurrentPanel = GetPage(Pages.PanelDataSelection);
                        _CurrentPage = Pages.PanelDataSelection;
                        _CurrentMode = ViewModes.ModeSmartSelection;
                        break;
                    }
                case Settings.ActivationState.TYPE_PASSWORD:
                    {
                        _CurrentPanel = GetPage(Pages.PanelSecurity);
                        _CurrentPage = Pages.PanelSecurity;
                        _CurrentMode = ViewModes.ModeSetSecurity;
                        break;
                    }
                // An unknown state keeps the current panel, page and mode, except that a form
                // still in DetermineMode jumps to the TYPE_SPACE case and gets the dashboard.
                default:
                    if (_CurrentMode == ViewModes.DetermineMode)
                        goto case Settings.ActivationState.TYPE_SPACE;
                    break;
            }

        }

        /// <summary>
        /// Switches the visible page to match a requested view mode, mostly through GotoPage so the
        /// move is animated and thread-safe.
        /// </summary>
        public void UpdateMode(ViewModes mode)
        {
            switch (mode)
            {
                case ViewModes.ModeAuthenitcation:
                    {
                        // _CurrentPanel is overwritten here, and navigation happens only when the
                        // activation panel is pnlAuthentication, in which case the create-account
                        // page is shown; otherwise nothing moves.
                        _CurrentPanel = GetActivationPanel();
                        if (_CurrentPanel == pnlAuthentication)
                        {
                            GotoPage(Pages.PanelCreateAccount);
                        }
                        break;
                    }
                case ViewModes.ModeVerification:
                    {
                        GotoPage(Pages.PanelVerify);
                        break;
                    }
                case ViewModes.ModeSmartSelection:
                    {
                        GotoPage(Pages.PanelDataSelection);
                        break;
                    }
                case ViewModes.ModeSetSecurity:
                    {
                        // Security mode only records the panel and page; it does not call
                        // GotoPage, so no panel moves and no RefreshPage runs here.
                        _CurrentPanel = GetPage(Pages.PanelSecurity);
                        _CurrentPage = Pages.PanelSecurity;
                        break;
                    }
                case ViewModes.ModeDashboard:
                    {
                        GotoPage(Pages.PanelDashboard);
                        break;
                    }
                case ViewModes.ModeSettings:
                    {
                        GotoPage(Pages.PanelSettings);
                        break;
                    }
                case ViewModes.DetermineMode:
                    {
                        // Uses the basic variant, which returns a page instead of setting fields,
                        // so GotoPage still sees the old _CurrentPage and can animate from it.
                        GotoPage(DetermineViewModeBasic());
                        break;
                    }
                case ViewModes.ModeActivateWithToken:
                    {
                        GotoPage(Pages.PanelTokenActivation);
                        break;
                    }
                case ViewModes.ModeOCR:
                    {
                        GotoPage(Pages.PanelOCR);
                        break;
                    }
                case ViewModes.ModeSQL:
                    {
                        GotoPage(Pages.PanelSQL);
                        break;
                    }
                case ViewModes.ModeWelcomeAOS:
                    {
                        GotoPage(Pages.PanelWelcomeAOS);
                        break;
                    }
                // These modes take no action here.
                case ViewModes.ModeMyComputer:
                    {
                        break;
                    }
                case ViewModes.ModeCreateAccount:
                    {
                        break;
                    }
                case ViewModes.ModeSQLDatabases:
                    {
                        break;
                    }
                case ViewModes.ModeSQLSchedule:
                    {
                        break;
                    }
            }
        }
        #endregion

        #region FormEvents.......


        private void FormShown(object sender, EventArgs e)
        {
            // Double buffering is enabled before any page content is loaded, to reduce flicker
            // while panels are redrawn and moved.
            DoubleBuffered = true;

            // Records that this start was not triggered by a schedule.
            DalvoniaGUI.IsStartedBySchedule = false;

            // Handlers are removed before being added so that showing the form again does not
            // attach them twice; removing a handler that is not attached has no effect.
            DalvoniaGUI.oBackupManager._actionError -= new SharedEvents.ActionErrorDelegate(oBackupManager__actionError);
            DalvoniaGUI.oBackupManager._actionComplete -= new SharedEvents.ActionCompeleteDelegate(oBackupManager__actionComplete);

            DalvoniaGUI.oBackupManager._actionError += new SharedEvents.ActionErrorDelegate(oBackupManager__actionError);
            DalvoniaGUI.oBackupManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(oBackupManager__actionComplete);
            
            // A new ActivationManager is created on each call and its completion and error events
            // are wired to this form.
            activationManager = new ActivationManager();
            activationManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(activationManager__actionComplete);
            activationManager._actionError += new SharedEvents.ActionErrorDelegate(activationManager__actionError);

            // Any pending close timer is stopped, so a form that is shown again is not closed by
            // an earlier timer.
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
            }

            // check if current screen height is less or equal 600(Netbook mode) and if the form size changed and exceed current screen size 
            // set flags to perform adjustments and fix layout...(pages heghit and links sequence positions..)
            if (System.Windows.Forms.Screen.AllScreens[0].Bounds.Height <= 600 || _FormHeightAdjusted || _FormWidthAdjusted)
            {
                _bIsNetBookMode = true;
                if (_bIsNetBookMode)
                {
                    ShowScrollBars();
                }
            }

            // Page content is loaded for the mode chosen at load time; the dashboard goes through
            // GotoPage, whose same-page case shows the panel and calls RefreshPage.
            if (_CurrentMode == ViewModes.ModeSmartSelection)
            {
                FixDSViewForFreeAccount();
                LoadDataSelectionPage();
                UpdateProgressBar();
            }
            else if (_CurrentMode == ViewModes.ModeSettings)
            {
                LoadSettingsPage();
            }
            else if (_CurrentMode == ViewModes.ModeDashboard)
            {
                GotoPage(Pages.PanelDashboard);
            }
            else if (_CurrentMode == ViewModes.ModeSetSecurity)
            {
                LoadSecurityOptionsPage();
                UpdateSecurityPage();
            }


            // Token activation keeps the form hidden; every other mode is raised to the
            // foreground.
            if (_CurrentMode != ViewModes.ModeActivateWithToken)
            {
                /*************************to be form fore gound*************************************/
                TopLevel = true;
                // Setting TopMost and then clearing it brings the window above others without
                // leaving it permanently on top.
                TopMost = true;
                Focus();
                Activate();
                GMessageBox.Win32.SetForegroundWindow(Handle);
                // z order back to normal
                TopMost = false;
                Focus();
                Activate();
                FocusForm();
                /***************************************************************************/
                foregroundtimer = new System.Timers.Timer(5000);
                // The timer raises Elapsed once after 5000 ms, on a thread-pool thread; its
                // handler only stops the timer.
                foregroundtimer.Elapsed += OnShownElapsed;
                foregroundtimer.Start();
            }
            else
                Visible = false;
        }

        /// <summary>
        /// Stops the foreground timer so it does not keep firing every 5 seconds; the null check
        /// covers a timer that was never created.
        /// </summary>
        void OnShownElapsed(Object sender, ElapsedEventArgs e)
        {
            if (foregroundtimer != null)
                foregroundtimer.Stop();
        }
        /// <summary>
        /// Public void FormLoad..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        public void FormLoad(object sender, EventArgs e)
        {
            // FormLoad is public and may be called from another thread, so it re-invokes itself on
            // the UI thread with the same sender and arguments.
            if (this.InvokeRequired) //event is raised from another thread ...
            {
                this.Invoke(new FormLoadDelegate(FormLoad), new object[] { sender, e });
                return;
            }

            /*************************to be form fore gound*************************************/
            GMessageBox.Win32.SetForegroundWindow(this.Handle);
            // TopMost is set here; the TopMost = false step in FormShown is what lowers the z
            // order again.
            TopMost = true;

            // Chooses the starting panel and page from _CurrentMode; modes without a case, such as
            // ModeMyComputer, keep whatever panel and page were already set.
            switch (_CurrentMode)
            {
                case ViewModes.ModeAuthenitcation:
                    {
                        // A panel that matches neither authentication panel still becomes
                        // _CurrentPanel, but the page is left unchanged.
                        _CurrentPanel = GetActivationPanel();
                        if (_CurrentPanel == pnlAuthentication)
                        {
                            _CurrentPage = Pages.PanelSignIn;
                        }
                        else if (_CurrentPanel == pnlCreateAccount)
                        {
                            _CurrentPage = Pages.PanelCreateAccount;
                        }
                        break;
                    }
                case ViewModes.ModeVerification:
                    {
                        _CurrentPanel = GetPage(Pages.PanelVerify);
                        _CurrentPage = Pages.PanelVerify;
                        break;
                    }
                case ViewModes.ModeSmartSelection:
                    {
                        _CurrentPanel = GetPage(Pages.PanelDataSelection);
                        _CurrentPage = Pages.PanelDataSelection;
                        break;
                    }
                case ViewModes.ModeSetSecurity:
                    {
                        _CurrentPanel = GetPage(Pages.PanelSecurity);
                        _CurrentPage = Pages.PanelSecurity;
                        break;
                    }
                case ViewModes.ModeDashboard:
                    {
                        _CurrentPanel = GetPage(Pages.PanelDashboard);
                        _CurrentPage = Pages.PanelDashboard;
                        break;
                    }
                case ViewModes.ModeSettings:
                    {
                        _CurrentPanel = GetPage(Pages.PanelSettings);
                        _CurrentPage = Pages.PanelSettings;
                        break;
                    }
                case ViewModes.DetermineMode:
                    {
                        // DetermineMode lets the stored activation state choose the mode, panel
                        // and page.
                        DetermineViewMode();
                        break;
                    }
                case ViewModes.ModeActivateWithToken:
                    {
                        // The form is hidden first and the state is read only for its mode and
                        // page; the token panel is then forced as the current panel before
                        // activation starts.
                        Visible = false;
                        DetermineViewMode();
                        _CurrentPanel = GetPage(Pages.PanelTokenActivation);
                        InitiateTokenActivation();
                        break;
                    }
                case ViewModes.ModeOCR:
                    {
                        _CurrentPanel = GetPage(Pages.PanelOCR);
                        _CurrentPage = Pages.PanelOCR;
                        break;
                    }
                case ViewModes.ModeSQL:
                    {
                        _CurrentPanel = GetPage(Pages.PanelSQL);
                        _CurrentPage = Pages.PanelSQL;
                        break;
                    }
                case ViewModes.ModeWelcomeAOS:
                    {
                        _CurrentPanel = GetPage(Pages.PanelWelcomeAOS);
                        _CurrentPage = Pages.PanelWelcomeAOS;
                        break;
                    }
            }

            // The form size is set before the panel is fitted, so FitPanelToView works with the
            // final client area.
            Load_State();
            FitPanelToView(_CurrentPanel);
            _CurrentPanel.Visible = true;

            // The sign-in panel needs its controls customized every time it becomes the start
            // page.
            if (_CurrentPanel == pnlAuthentication)
            {
                CustomizeSigninPanel();
            }

            // A delayed backup, if one is pending, is started now instead of waiting.
            if (DalvoniaGUI.IsDelayBackup())
                DalvoniaGUI.ForceDelayStartNow();

            // Deployments keep the form hidden; otherwise it is brought to the foreground once
            // more after loading.
            if (!IsDeployment())
            {
                GMessageBox.Win32.SetForegroundWindow(this.Handle);
            }
            else
                Visible = false;
        }
        /// <summary>
        /// Private void load_state..
        /// </summary>
        private void Load_State()
        {
            // Reset the size here to the default size
            Size = pnlDashboard.Size;

            // Calculate the border size
            int borderPalm = this.Width - this.ClientRectangle.Width;
            // Border sizes are outer size minus client size; a 700x500 form with a 684x461 client
            // gives 16 and 39, and adding them makes the client area 700x500, the dashboard's
            // size.
            int bottomPalm = this.Height - this.ClientRectangle.Height;

            // Apply the border size to the size of the form
            this.Width += borderPalm;
            this.Height += bottomPalm;

            // The resulting size is then passed to SizeFormToWorkingArea together with the primary
            // screen's working area.
            SizeFormToWorkingArea(Screen.PrimaryScreen.WorkingArea.Size, false);

            // In netbook mode scroll bars are restored after the resize.
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }
        }
        #endregion



        #region Utilities...
        /// <summary>
        /// Localizes and positions every sign-in control, with the email box centered and the other
        /// fields aligned to its left edge, then sets the idle authentication state and the sign-in
        /// colors.
        /// </summary>
        private void InitSignInPanel()
        {
            bool isAllowSignup = Convert.ToString(_settingsObj.GetValue("AppConfig:AllowSignup", Settings.SettingsType.TYPE_OFFLINE)) != "0";
            // Uses the same signup rule as GetActivationPanel, so the create-account button is
            // hidden exactly when the create-account page would not be chosen.
            if (!isAllowSignup || (_settingsObj._brandingVars.IsBranded && !_settingsObj._brandingVars.ShowSignupButton) || IsDeployment())
            {
                btnSignUp.Visible = false;
            }

            ImgDalvoniaSignIn.Image = (Image)GHelper.GetResourceImage("CLOUD_LOGO", this);
            ImgDalvoniaSignIn.Width = ImgDalvoniaSignIn.Image.Width;
            ImgDalvoniaSignIn.Height = ImgDalvoniaSignIn.Image.Height;
            // The logo is sized to its image and centered using the create-account panel's width.
            ImgDalvoniaSignIn.Left = pnlCreateAccount.Width / 2 - ImgDalvoniaSignIn.Width / 2;

            Emailtxt.Left = pnlAuthentication.Width / 2 - Emailtxt.Width / 2;
            lblEmail.Text = GHelper.GetResourceString("EMAIL", true) + ":";
            lblPassword.Text = GHelper.GetResourceString("PASSWORD", true) + ":";
            // Labels sit 2 pixels left of the text boxes they caption.
            lblEmail.Left = Emailtxt.Left - 2;
            lblPassword.Left = Emailtxt.Left - 2;

            Passwordtxt.Left = Emailtxt.Left;
            txtActivationCode.Left = Emailtxt.Left;
            lblActivationCode.Left = Emailtxt.Left - 2;
            lblActivationCode.Top = lnkForgotPassword.Bottom + 2;
            txtActivationCode.Top = lblActivationCode.Bottom + 2;
            lnkActCodeLearn.Left = Emailtxt.Right - lnkActCodeLearn.Width;

            pnlSignInControls.Left = Emailtxt.Left;
            lblSignInBtn.Text = GHelper.GetResourceString("SIGN_IN", true);
            lblSignInBtn.Left = pnlSignInBtn.Width / 2 - lblSignInBtn.Width / 2;
            // Vertical centering adds 1 when the label height is even; a 30-pixel panel with a
            // 14-pixel label gives 15 - 7 + 1 = 9.
            lblSignInBtn.Top = pnlSignInBtn.Height / 2 - lblSignInBtn.Height / 2 + (lblSignInBtn.Height % 2 == 0 ? 1 : 0);

            ImgSignInLoader.Image = (Image)GHelper.GetResourceImage("SIGNIN_MINI_LOADER", this);
            ImgSignInLoader.Left = lblSignInBtn.Right+5;
            ImgSignInLoader.Top = pnlSignInBtn.Height / 2 - ImgSignInLoader.Height / 2;

            ImgForgotPass.Image = (Image)GHelper.GetResourceImage("SIGNIN_FORGOT_PASS", this);
            ImgForgotPass.Left = Emailtxt.Left;
            lnkForgotPassword.Text = GHelper.GetResourceString("IDS_FORGOT_PASSWORD", true);
            lnkForgotPassword.Left = Emailtxt.Left;

            ImgNewAccount.Visible = false;
            ImgNewAccount.Image = (Image)GHelper.GetResourceImage("SIGNUP_GEAR", this);
            ImgNewAccount.Left = Emailtxt.Left;
            lblcreatenew.Visible = false;
            lblcreatenew.Text = GHelper.GetResourceString("CREATE_ACCOUNT", true);
            lblcreatenew.Left = ImgNewAccount.Right + 5;
            // The create-account link is centered on the gear image's midline with the same
            // even-height adjustment, though both stay hidden.
            lblcreatenew.Top = ((ImgNewAccount.Height / 2) + ImgNewAccount.Top) - (lblcreatenew.Height / 2) + (lblcreatenew.Height % 2 == 0 ? 1 : 0);

            lblSignToDalvonia.Text = GHelper.GetResourceString("IDS_SIGNIN_TO_DALVONIA", true);
            btnSignUp.Text = GHelper.GetResourceString("CREATE_ACCOUNT", true);

            btnAuthClose.Text = GHelper.GetResourceString("ID_LATER", true);
            btnAuthClose.Image = (Image)GHelper.GetResourceImage("CANCEL_UI_BUTTON", this);
            toolTip1.SetToolTip(btnAuthClose, GHelper.GetResourceString("ID_LATER", true));

            btnSignInRestore.Text = GHelper.GetResourceString("RESTORE", true);
            btnSignInRestore.Image = (Image)GHelper.GetResourceImage("TITLE_RESTORE_ICON", this);
            toolTip1.SetToolTip(btnSignInRestore, GHelper.GetResourceString("RESTORE", true));            

            // Social login, when allowed outside deployment, replaces the activation code fields
            // with the social panel placed just below the sign-in controls.
            if (Settings.GetInstance().AllowSocialLogin() && !IsDeployment())
            {
                btnFacebook.Text = GHelper.GetResourceString("IDS_FACEBOOK", true);
                btnGoogleSignin.Text = GHelper.GetResourceString("IDS_GPLUS", true);
                lblSocialMedia.Text = GHelper.GetResourceString("IDS_SIGNIN_SOCIAL_INFO", true);

                btnFacebook.Image = (Image)GHelper.GetResourceImage("FB", this);
                btnGoogleSignin.Image = (Image)GHelper.GetResourceImage("GPLUS", this);

                lblActivationCode.Visible = false;
                txtActivationCode.Visible = false;
                lnkActCodeLearn.Visible = false;

                pnlSocialMedia.Visible = true;
                // The sign-in controls are given a height of 54 and moved up to where the
                // activation code label was, with the social panel 5 pixels below them.
                pnlSignInControls.Height = 54;
                pnlSignInControls.Top = lblActivationCode.Top;
                pnlSocialMedia.Top = pnlSignInControls.Bottom + 5;
                pnlSocialMedia.Left = pnlSignInControls.Left;
                lblSocialMedia.Left = (pnlSocialMedia.Width - lblSocialMedia.Width) / 2;
            }
            else
            {
                pnlSocialMedia.Visible = false;
                // Without social login, server mode shows the activation code fields below the
                // forgot-password link; any other mode hides them.
                if (Settings.GetInstance().IsServerMode())
                {
                    lblActivationCode.Visible = true;
                    txtActivationCode.Visible = true;
                    lblActivationCode.Top = lnkForgotPassword.Bottom + 2;
                    txtActivationCode.Top = lblActivationCode.Bottom + 2;
                    lnkActCodeLearn.Visible = true;

                    // The label ends in "(optional):" when the server makes the code optional,
                    // otherwise in a plain colon.
                    lblActivationCode.Text = GHelper.GetResourceString("IDS_ACTIVATION_CODE", true) +
                        (Settings.GetInstance().IsServerActCodeOptional() ? "(" + GHelper.GetResourceString("IDS_OPTIONAL", true) + "):" : ":");
                    lnkActCodeLearn.Text = GHelper.GetResourceString("LEARNMORE", true); 

                    // The learn-more link shows only when the brand allows the link.
                    lnkActCodeLearn.Visible = Settings.GetInstance().IsShowLinkForBrand();
                }
                else
                {
                    lblActivationCode.Visible = false;
                    txtActivationCode.Visible = false;
                    lnkActCodeLearn.Visible = false;
                }
            }


            // The restore button follows the setting that allows restoring from a different
            // account.
            btnSignInRestore.Visible = Settings.GetInstance().AllowRestoreFromDifferentAccount();

            //recalc posiotin of main controls (ex: in Netbook mode, third party banner adjust auth controls top)
            int iVisualTop = lblEmail.Top,
            iPicBottom = ImgDalvoniaSignIn.Bottom + 2,
            iDiff = iPicBottom - iVisualTop;
            // When the logo's bottom plus 2 lies below the email label's top, the six main
            // controls move down by the overlap; logo bottom 120 against label top 110 shifts them
            // by 12.
            if (iDiff > 0)
            {
                lblEmail.Top += iDiff;
                Emailtxt.Top += iDiff;
                lblPassword.Top += iDiff;
                Passwordtxt.Top += iDiff;
                pnlSignInBtn.Top += iDiff;
                lnkForgotPassword.Top += iDiff;
            }
            // Focus is placed on the email label after layout.
            lblEmail.Focus();


            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }

            // Resets the panel to its idle authentication state and applies the sign-in color
            // scheme after layout.
            SwitchToAuthenticationIdleState();
            LoadSignInColors();
        }

        /// <summary>
        /// Loads the welcome page's images and localized texts, sizes each picture to its image and
        /// aligns the four feature pictures with the features panel's left edge.
        /// </summary>
        private void InitAOSWelcomeScreenPanel()
        {
            try
            {
                // The cloud backup image is sized to its image but not realigned, unlike the four
                // feature images.
                ImgAOSCloudBackup.Image = (Image)GHelper.GetResourceImage("AOS_WELCOME_CLOUDBACKUP", this);
                ImgAOSCloudBackup.Width = ImgAOSCloudBackup.Image.Width;
                ImgAOSCloudBackup.Height = ImgAOSCloudBackup.Image.Height;

                ImgAutoBackup.Image = (Image)GHelper.GetResourceImage("AOS_WELCOME_BACKUP", this);
                ImgAutoBackup.Width = ImgAutoBackup.Image.Width;
                ImgAutoBackup.Height = ImgAutoBackup.Image.Height;                
                ImgAutoBackup.Left = pnlFeatures.Left;

                ImgEasilyRecover.Image = (Image)GHelper.GetResourceImage("AOS_WELCOME_RECOVERY", this);
                ImgEasilyRecover.Width = ImgEasilyRecover.Image.Width;
                ImgEasilyRecover.Height = ImgEasilyRecover.Image.Height;                
                ImgEasilyRecover.Left = pnlFeatures.Left;

                ImgAdvancedEnc.Image = (Image)GHelper.GetResourceImage("AOS_WELCOME_SECURITY", this);
                ImgAdvancedEnc.Width = ImgAdvancedEnc.Image.Width;
                ImgAdvancedEnc.Height = ImgAdvancedEnc.Image.Height;                
                ImgAdvancedEnc.Left = pnlFeatures.Left;

                ImgEasilySharing.Image = (Image)GHelper.GetResourceImage("AOS_WELCOME_SHARE", this);
                ImgEasilySharing.Width = ImgEasilySharing.Image.Width;
                ImgEasilySharing.Height = ImgEasilySharing.Image.Height;
                ImgEasilySharing.Left = pnlFeatures.Left;

                lblIntroducingAOS.Visible = true;                
                lblIntroducingAOS.Text = GHelper.GetResourceString("IDS_INTRODUCING_TO_AOS", true);
                lblIntroduction.Text = GHelper.GetResourceString("IDS_INTRODUCTION", true); 
                lblFeaturesAOS.Text = GHelper.GetResourceString("IDS_FEATURES_AOS", true);
                lblAutoBackup.Text = GHelper.GetResourceString("IDS_AUTOBACKUP_AOS", true);
                lblAutoBackupDesc.Text = GHelper.GetResourceString("IDS_AUTOBACKUPDESC_AOS", true);
                lblEasilyRecover.Text = GHelper.GetResourceString("IDS_EASILYRECOVER_AOS", true);
                lblEasilyRecoverDesc.Text = GHelper.GetResourceString("IDS_EASILYRECOVERDESC_AOS", true);
                lblAdvancedEnc.Text = GHelper.GetResourceString("IDS_ADVANCEDENC_AOS", true);
                lblAdvancedEncDesc.Text = GHelper.GetResourceString("IDS_ADVANCEDENCDESC_AOS", true);
                lblEasilySharing.Text = GHelper.GetResourceString("IDS_EASILYSHARING_AOS", true);
                lblEasilySharingDesc.Text = GHelper.GetResourceString("IDS_EASILYSHARINGDESC_AOS", true);                

                toolTip1.SetToolTip(btnWelcomeAOSNext, GHelper.GetResourceString("BTN_NEXT", true));
                btnWelcomeAOSNext.Text = GHelper.GetResourceString("BTN_NEXT", true);
                btnWelcomeAOSNext.Image = (Image)GHelper.GetResourceImage("IMG_NEXT", this);
                
                // Resets to the idle authentication state and applies the welcome color scheme.
                SwitchToAuthenticationIdleState();
                LoadWelcomeAOSColors();
            }
            catch (Exception ex)
            {
                // Any failure while loading images or strings is logged with its message and the
                // page keeps whatever was set before the error.
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }
        #endregion
    }
}
