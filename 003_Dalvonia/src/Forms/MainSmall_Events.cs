/*
 * Handles part of the main form's page navigation, the layout of its storage-usage bars, and UI
 * refreshes that may be requested from worker threads. Public update methods first check
 * InvokeRequired and, if needed, call themselves again on the UI thread through a cached delegate
 * before they touch any control. A Pages value is mapped to its panel by GetPage.
 * TransitionComplete runs the loader for the page in _CurrentPage and then brings that page's
 * panel to the front. LoadDashboard and SwitchUIState read account and machine state to decide
 * which menu buttons and storage bars are enabled or shown. These methods share the fields
 * _CurrentPage, _bIsPolicyBased, _bIsFreeAccount and _settingsObj.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoniaSharedLib;
using System.Threading;

using Dalvonia.CommonTypes;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Gets one font name and builds a 10pt test font from it. If that constructor throws, the
        /// exception is logged and the method returns before any page is touched, so every page
        /// keeps the fonts it already had. Otherwise the same name is passed to the font
        /// initialiser of each page.
        /// </summary>
        private void InitFormFonts()
        {
            string sfontname = Dalvonia.GHelper.GetFont();
            try
            {
                Font testfont = new Font(sfontname, 10, FontStyle.Regular, GraphicsUnit.Point);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                return;
            }

            InitLoginFonts(sfontname);
            InitSignUpFonts(sfontname);
            InitDataSelectionFonts(sfontname);

            InitSecurityFonts(sfontname);
            InitCongratsFonts(sfontname);
            InitContinueBackupFonts(sfontname);
            InitSyncFonts(sfontname);

            InitImportBackupFonts(sfontname);
            InitDashboardFonts(sfontname);
            InitSettingsFonts(sfontname);
            InitOCRFonts(sfontname);
            InitSQLFonts(sfontname);
            InitSQLDatabasesFonts(sfontname);
            InitSQLScheduleFonts(sfontname);
            InitWelcomeAOSFonts(sfontname);
        }

        /// <summary>
        /// Resolves a page identifier to the panel that displays it. PanelSignIn and
        /// PanelTokenActivation share pnlAuthentication. Any value not listed here, such as
        /// PanelDataSelectionMyPC, returns _CurrentPanel unchanged.
        /// </summary>
        private Panel GetPage(Pages page)
        {
            switch (page)
            {
                case Pages.PanelSignIn:
                    return this.pnlAuthentication;
                case Pages.PanelDataSelection:
                    return this.pnlDataselection;
                case Pages.PanelSecurity:
                    return this.pnlSecurityOptions;
                case Pages.PanelSettings:
                    return this.pnlSettings;
                case Pages.PanelDashboard:
                    return this.pnlDashboard;
                case Pages.PanelCongrats:
                    return this.pnlCongrats;
                case Pages.PanelCreateAccount:
                    return this.pnlCreateAccount;
                case Pages.PanelSelectActivationOption:
                    return this.pnlContinueBackup;
                case Pages.PanelGetherBackupInfo:
                    return this.pnlImportBackup;
                case Pages.PanelTokenActivation:
                    return this.pnlAuthentication;
                case Pages.PanelOCR:
                    return this.pnlOCR;
                case Pages.PanelSQL:
                    return this.pnlSQL;
                case Pages.PanelSQLDatabases:
                    return this.pnlSQLDatabases;
                case Pages.PanelSQLSchedule:
                    return this.pnlSQLSchedule;
                case Pages.PanelSync:
                    return this.pnlSync;
                case Pages.PanelWelcomeAOS:
                    return this.pnlAOSWelcomeScreen;

                default:
                    return this._CurrentPanel;
            }
        }

        /// <summary>
        /// A null panel is ignored. The form is resized to the dashboard panel only when its width
        /// and height are both zero. The panel then loses auto-sizing and is placed at the client
        /// rectangle's origin.
        /// </summary>
        private void FitPanelToView(Panel panel)
        {
            if (panel == null) return;

            if (this.Height == this.Width && this.Height == 0)
            {
                this.Size = new Size(this.pnlDashboard.Width, this.pnlDashboard.Height);
            }
            panel.AutoSize = false;
            panel.Location = this.ClientRectangle.Location;
        }

        public void SetMode(ViewModes mode)
        {
            _CurrentMode = mode;
        }

        public ViewModes GetMode()
        {
            return _CurrentMode;
        }

        /// <summary>
        /// This method can be called from any thread. Off the UI thread it runs itself through
        /// Invoke, which blocks the caller until the UI thread has finished. The delegate is
        /// created lazily once and stored in a field, so later cross-thread calls reuse it. The
        /// link text is updated only while the security page is current; on any other page the call
        /// does nothing. Exceptions are logged and not rethrown.
        /// </summary>
        public void UpdateSecurityPage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateUpdateSecurity == null)
                        _delegateUpdateSecurity = new UpdateSettingsDelegate(UpdateSecurityPage);

                    this.Invoke(_delegateUpdateSecurity, null);
                    return;
                }

                if (_CurrentPage == Pages.PanelSecurity)
                {
                    lnkSchedule.Text = "(" + GHelper.GetResourceString("LINK_CHANGE") + ")";
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the same marshalling pattern as UpdateSecurityPage, with its own cached delegate.
        /// It reloads the settings page only when that page is the one shown.
        /// </summary>
        public void UpdateSettingsPage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateUpdateSettings == null)
                        _delegateUpdateSettings = new UpdateSettingsDelegate(UpdateSettingsPage);

                    this.Invoke(_delegateUpdateSettings, null);
                    return;
                }

                if (_CurrentPage == Pages.PanelSettings)
                {
                    LoadSettingsPage();
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }

        }

        /// <summary>
        /// Decides whether the cold-storage button is visible, and only while a data-selection page
        /// is current. In Intelli mode the IsShowColdForIntelli setting alone decides. Otherwise
        /// the button stays hidden unless ForceShowColdTab is set or the account has a cold quota
        /// above zero, and even then configuration must enable cold storage. For example,
        /// EnableColdStorage true with no force flag and a cold quota of 0 leaves bHide true, so
        /// the button is hidden.
        /// </summary>
        public void SetInfoUIState()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegateInfoUI == null)
                        _delegateInfoUI = new SetInfoUIDelegate(SetInfoUIState);

                    this.Invoke(_delegateInfoUI, null);
                    return;
                }

                if (_CurrentPage == Pages.PanelDataSelection || _CurrentPage == Pages.PanelDataSelectionMyPC)
                {
                    if (Dalvonia.Settings.GetInstance().IsIntelli())
                    {
                        btnColdStorage.Visible = Dalvonia.Settings.GetInstance().IsShowColdForIntelli() ? true : false;
                    }
                    else
                    {
                        bool bHide = true;
                        if (Dalvonia.Settings.GetInstance().ForceShowColdTab())
                        {
                            bHide = false;
                        }
                        else if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
                        {
                            bHide = false;
                        }
                        btnColdStorage.Visible = _settingsObj._Configurations.EnableColdStorage && !bHide ? true : false;
                    }
                    // The progress bar is refreshed only on the data-selection pages, after the
                    // button visibility has been decided.
                    this.UpdateProgressBar();
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Enables or disables the data-selection, settings, OCR and SQL menu buttons, then
        /// optionally moves to the dashboard. Off the UI thread, the three arguments are packed
        /// into an object array in parameter order and sent through Invoke.
        /// </summary>
        public void SwitchUIState(bool switchToDash = true, bool bForceDisable = false, bool isSearchOnly = false)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (_delegatePolicyUI == null)
                        _delegatePolicyUI = new SetPolicyUIDelegate(SwitchUIState);

                    this.Invoke(_delegatePolicyUI, new object[] { switchToDash, bForceDisable, isSearchOnly });
                    return;
                }

                Settings _settings = Dalvonia.Settings.GetInstance();

                // A search-only account is always treated as search-only and force-disabled,
                // whatever the caller passed.
                isSearchOnly |= _settings._OnlineSettings.IsSearchOnlyUser;
                bForceDisable |= _settings._OnlineSettings.IsSearchOnlyUser;

                // Machine info is reloaded from disk on each call. Unless activation is OK, the
                // method returns here, so no button changes and no dashboard switch happen.
                MachineInfo oMachineInfo = new MachineInfo();
                oMachineInfo.bloadMachineInfoFromDisk();
                if (oMachineInfo.ActState != Settings.ActivationState.ACT_STATE_OK)
                    return;

                if (oMachineInfo.bIsHasPolicy)
                {
                    _bIsPolicyBased = true;
                }
                else
                {
                    _bIsPolicyBased = false;
                }

                // For a search-only user whose checked menu controls are already disabled, the
                // method stops here, which also skips the dashboard switch.
                if (isSearchOnly && !pnlDataSelectionButton.Enabled && !pnlSettings.Enabled && !pnlOCRButton.Enabled && !pnlSQLButton.Enabled)
                    return;

                // Buttons are locked when a policy applies to a non-admin, or when disabling is
                // forced. Each locked button gets the blocked background colour. Its tooltip shows
                // the search-only error for search-only users, or otherwise that menu's own policy
                // message.
                if ((_bIsPolicyBased && !_settingsObj._OnlineSettings.IsAdmin) || bForceDisable)
                {
                    pnlDataSelectionButton.Enabled = false;
                    pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_BG_BLOCKED);

                    pnlSettingsButton.Enabled = false;
                    pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_BG_BLOCKED);

                    this.pnlOCRButton.Enabled = false;
                    this.pnlOCRButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_BG_BLOCKED);

                    this.pnlSQLButton.Enabled = false;
                    this.pnlSQLButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_BG_BLOCKED);

                    toolTip1.SetToolTip(pnlDataSelectionButton, GHelper.GetResourceString(isSearchOnly ? "IDS_SEARCH_ONLY_USER_ERROR" : "IDS_DATASEL_POLICY_SUB"));
                    toolTip1.SetToolTip(pnlSettingsButton, GHelper.GetResourceString(isSearchOnly ? "IDS_SEARCH_ONLY_USER_ERROR" : "IDS_SETTINGS_POLICY_SUB"));
                    toolTip1.SetToolTip(pnlOCRButton, GHelper.GetResourceString(isSearchOnly ? "IDS_SEARCH_ONLY_USER_ERROR" : "IDS_OCR_POLICY_SUB"));
                    toolTip1.SetToolTip(pnlSQLButton, GHelper.GetResourceString(isSearchOnly ? "IDS_SEARCH_ONLY_USER_ERROR" : "IDS_SQL_POLICY_SUB"));
                }
                else
                {
                    // Unlocked buttons get back the background colour of their own menu, and their
                    // tooltips are cleared by passing null.
                    pnlDataSelectionButton.Enabled = true;
                    pnlDataSelectionButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_DATASELECTION);

                    pnlSettingsButton.Enabled = true;
                    pnlSettingsButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_SETTINGS);

                    this.pnlOCRButton.Enabled = true;
                    this.pnlOCRButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_OCR);

                    this.pnlSQLButton.Enabled = true;
                    this.pnlSQLButton.BackColor = ThemeLoader.GetColor(ColorIds.MENU_SQL);

                    toolTip1.SetToolTip(pnlDataSelectionButton, null);
                    toolTip1.SetToolTip(pnlSettingsButton, null);
                    toolTip1.SetToolTip(pnlOCRButton, null);
                    toolTip1.SetToolTip(pnlSQLButton, null);
                }

                // GotoPage is called only when the dashboard is not already current.
                if (switchToDash)
                {
                    if (_CurrentPage != Pages.PanelDashboard)
                        GotoPage(Pages.PanelDashboard);
                }

            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Decides the direction of a page transition and also changes UI text, so it must run on
        /// the UI thread. Moving from SQL to its databases or schedule subpage counts as forward.
        /// Leaving the dashboard always counts as forward.
        /// </summary>
        private bool IsMovePanelForward(Pages Currentpage, Pages NextPage)
        {
            if (Currentpage == Pages.PanelSQL)
            {
                if (NextPage == Pages.PanelSQLDatabases || NextPage == Pages.PanelSQLSchedule)
                {
                    return true;
                }
            }

            if (Currentpage == Pages.PanelDashboard)
                return true;

            // Returning to the dashboard from data selection, settings or OCR, or any other move
            // away from SQL, resets the pause/resume button to PAUSE and counts as backward. For
            // example, Settings to Dashboard returns false.
            if ((NextPage == Pages.PanelDashboard && (Currentpage == Pages.PanelDataSelection || Currentpage == Pages.PanelSettings || Currentpage == Pages.PanelOCR)) || Currentpage == Pages.PanelSQL)
            {
                this.btnDashBoardPaseResume.Text = Dalvonia.GHelper.GetResourceString("PAUSE");
                return false;
            }
            else
            {
                this.lblStatus.Text = DalvoniaGUI.slastProgressMessage;
            }

            // Every other pair first shows the last progress message in the status label. It then
            // counts as forward when NextPage's enum value is greater than Currentpage's.
            return (NextPage > Currentpage ? true : false);
        }

        /// <summary>
        /// Sets up the dashboard each time it is shown: button layout, account flags, a status
        /// thread, event wiring, upgrade-button state, branding, policy restrictions, and the sync
        /// handler.
        /// </summary>
        private void LoadDashboard()
        {
            DistributeDashboardButtons();
            _bIsFreeAccount = _settingsObj._OnlineSettings.IsFreeAccount;

            toolTip1.SetToolTip(imgStorageCold, GHelper.GetResourceString("COLD_STORAGE"));
            toolTip1.SetToolTip(imgStorage, (Dalvonia.Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE") : GHelper.GetResourceString("INSTANT_STORAGE")));

            // A new status thread is started only when none exists or the previous one has ended,
            // so repeated dashboard loads never run two at once.
            if (this._UpdateStatusThread == null || !this._UpdateStatusThread.IsAlive)
            {
                this._UpdateStatusThread = new Thread(UpdateStatusData);
                this._UpdateStatusThread.Name = "UpdateStatusThread";
                this._UpdateStatusThread.Start();
            }

            MachineInfo oMachineInfo = new MachineInfo();
            oMachineInfo.bloadMachineInfoFromDisk();

            if (oMachineInfo.bIsHasPolicy)
            {
                this._bIsPolicyBased = true;
            }
            else
            {
                this._bIsPolicyBased = false;
            }

            // A free account changes the dashboard button text only if it is a trial: one text for
            // the PT_BYTE plan and another for other plans. A free non-trial account keeps the
            // current text.
            if (_bIsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.PT_BYTE)
                {
                    btnDashBuySpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnDashBuySpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }
            }
            else
            {
                btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_SPACE");
            }


            //check modes
            if (Convert.ToInt32((string)_settingsObj.GetValue("AppConfig:EditionMode")) == (byte)Core.CoreEnums.Editions.USBMode ||
                _settingsObj._OnlineSettings.HideUpgradeButton)
            {
                // The edition value is read as a string and compared numerically with the USBMode
                // value. In USB mode, or when the server asks for the upgrade button to be hidden,
                // the button is hidden whatever the account type.
                this.btnDashBuySpace.Visible = false;
            }
            else
            {
                // Only admins can see the upgrade button, and a trial admin always sees it.
                if (_settingsObj._OnlineSettings.IsAdmin)
                {
                    if (_settingsObj._OnlineSettings.IsTrial)
                    {
                        this.btnDashBuySpace.Visible = true;
                    }
                    else
                    {
                        this.btnDashBuySpace.Visible = (_bIsFreeAccount && _settingsObj._OnlineSettings.IsTrial) ? true : false;
                    }
                }
                else
                {
                    this.btnDashBuySpace.Visible = false;
                }
            }
            // A width of zero is restored from Tag, which must hold a boxed int. The unboxing cast
            // throws if Tag holds anything else.
            if (btnDashBuySpace.Width == 0)
            {
                btnDashBuySpace.Width = (int)btnDashBuySpace.Tag;
            }
            // The container is made to end at the button's right edge and is then centred in the
            // dashboard. For example, dashboard width 800 and container width 600 give X = 400 -
            // 300 = 100.
            this.pnlStorageContainerMain.Width = btnDashBuySpace.Right;
            this.pnlStorageContainerMain.Location = new Point(this.pnlDashboard.Width / 2 - this.pnlStorageContainerMain.Width / 2, this.pnlStorageContainerMain.Top);

            OrganizeStoragesBarsInDashBoard();


            try
            {

                // Each handler is removed before it is added, so repeated loads leave one
                // subscription of each. Removing a handler that was never attached has no effect.
                // Any exception here, such as from a missing manager, is swallowed and loading
                // continues.
                DalvoniaGUI.oBackupManager._actionError -= new SharedEvents.ActionErrorDelegate(oBackupManager__actionError);
                DalvoniaGUI.oBackupManager._actionComplete -= new SharedEvents.ActionCompeleteDelegate(oBackupManager__actionComplete);
                DalvoniaGUI.oBackupManager._actionError += new SharedEvents.ActionErrorDelegate(oBackupManager__actionError);
                DalvoniaGUI.oBackupManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(oBackupManager__actionComplete);
            }
            catch { }

            // A new activation manager is created on every dashboard load, and its completion and
            // error handlers are attached to this new instance.
            this.activationManager = new ActivationManager();

            this.activationManager._actionComplete += new SharedEvents.ActionCompeleteDelegate(activationManager__actionComplete);
            this.activationManager._actionError += new SharedEvents.ActionErrorDelegate(activationManager__actionError);

            if (_settingsObj._brandingVars.IsBranded && _settingsObj._brandingVars.brandType == BrandingVars.BrandType.BT_POWERED_BY)
            {
                // About 70% of the label's width is moved back over the title's right edge. For
                // example, title Right 300 and label width 100 give Left = 300 - 70 = 230; the int
                // cast truncates any fraction.
                lblCoBrandPower.Left = lblDashboardTitle.Right - (int)((float)0.7 * (double)lblCoBrandPower.Width);
                lblCoBrandPower.Visible = true;
            }
            else
            {
                lblCoBrandPower.Visible = false;
            }

            // Policy restrictions are applied again without navigation, because this code already
            // runs as part of the dashboard load.
            if (_bIsPolicyBased && !_settingsObj._OnlineSettings.IsAdmin)
            {
                SwitchUIState(false);
            }

            //IntelliSync
            if (Dalvonia.Settings.GetInstance().IsIntelli() && Dalvonia.Settings.GetInstance().IsSyncInstalled())
            {
                // A sync handler is created only when Intelli mode is on and sync is installed.
                // The response and status callbacks are attached here.
                _syncHandler = new Dalvonia.CommClient.SyncCommHandler();
                _syncHandler.SyncResponse += new Dalvonia.CommClient.SyncCommHandler.GetResponseDel(Handler_SyncResponse);
                _syncHandler.SyncStatus += new Dalvonia.CommClient.SyncCommHandler.GetStatusDel(Handler_StatusResponse);
            }


            // In netbook mode the dashboard also shows scroll bars.
            if (_bIsNetBookMode)
            {
                ShowScrollBars();
            }

        }

        /// <summary>
        /// Lays out the hot and cold storage bars on the dashboard from the account quotas, then
        /// applies the Intelli show flags on top of that layout.
        /// </summary>
        private void OrganizeStoragesBarsInDashBoard()
        {
            // Initial properties
            pnlStorageContainerMain.Width = pnlDashboard.Width - 40;
            pnlStorageContainerMain.Location = new Point(pnlDashboard.Width / 2 - pnlStorageContainerMain.Width / 2, pnlStorageContainerMain.Top);
            // The width uses the container's Left, which was just set by the centring step. For
            // example, dashboard 800 gives main width 760 and Left 400 - 380 = 20, so each bar is
            // 760/3 - 40 - 5 = 253 - 45 = 208 in integer maths.
            pnlDashStorageContainer.Width = (pnlStorageContainerMain.Width / 3 - pnlStorageContainerMain.Left * 2) - 5;
            pnlDashStorageContainerCold.Width = (pnlStorageContainerMain.Width / 3 - pnlStorageContainerMain.Left * 2) - 5;
            pnlDashStorageContainer.AutoSize = false;
            pnlDashStorageContainerCold.AutoSize = false;

            // If account used hot and cold
            if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                // Show all items
                imgStorageCold.Visible = true;
                pnlDashStorageContainerCold.Visible = true;
                imgStorage.Visible = true;
                pnlDashStorageContainer.Visible = true;
                lblDashUsedSize.Visible = true;
                lblDashUsedSizeCold.Visible = true;

                pnlDashStorageContainer.AutoSize = false;
                pnlDashStorageContainerCold.AutoSize = false;

                // Arraging items
                imgStorage.Location = new Point(0, pnlDashStorageContainer.Top);
                // With both quotas, the cold icon follows the hot bar plus the container's left
                // margin plus 3 pixels, and the cold bar sits 10 pixels after its icon. posSpace
                // cancels the cold bar's right edge, so the button's Left becomes main width minus
                // button width. For example, 760 - 120 = 640 puts it flush right.
                imgStorageCold.Location = new Point(pnlDashStorageContainer.Right + pnlStorageContainerMain.Left + 3, pnlDashStorageContainer.Top);
                pnlDashStorageContainerCold.Location = new Point(imgStorageCold.Right + 10, pnlDashStorageContainer.Top);
                int posSpace = pnlStorageContainerMain.Width - pnlDashStorageContainerCold.Right - btnDashBuySpace.Width;
                btnDashBuySpace.Left = pnlDashStorageContainerCold.Right + posSpace;
                btnDashBuySpace.Anchor = AnchorStyles.Right;
            }
            // If account used just hot
            else if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                // Hide cold items
                imgStorageCold.Visible = false;
                pnlDashStorageContainerCold.Visible = false;
                lblDashUsedSizeCold.Visible = false;

                // Show hot items
                imgStorage.Visible = true;
                pnlDashStorageContainer.Visible = true;
                lblDashUsedSize.Visible = true;

                // Arraging hot items
                pnlDashStorageContainer.Width = pnlDashStorageContainer.Width * 2;
                // With a hot quota only, the hot bar takes the width of two bars (for example 208
                // becomes 416), the cold bar collapses to zero, and the hot icon and bar move to
                // the top-left.
                pnlDashStorageContainerCold.Width = 0;
                imgStorage.Location = new Point(0, 0);
                pnlDashStorageContainer.Location = new Point(imgStorage.Right + 10, 0);
            }
            // If account used just cold
            else if (_bIsFreeAccount || ((_settingsObj._OnlineSettings.TotalSpaceAccount <= 0) && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0))
            {
                // Show cold items
                imgStorageCold.Visible = true;
                // A free account always takes this cold-only branch, whatever its quotas. When no
                // branch matches, for example a paid account with both quotas at zero or below,
                // visibility and positions stay as they were before the call.
                pnlDashStorageContainerCold.Visible = true;
                lblDashUsedSizeCold.Visible = true;

                // Hide hot items
                imgStorage.Visible = false;
                pnlDashStorageContainer.Visible = false;
                lblDashUsedSize.Visible = false;

                // Arraging cold items
                pnlDashStorageContainerCold.Top = 0;
                imgStorageCold.Top = 0;
                pnlDashStorageContainer.Width = 0;
                pnlDashStorageContainerCold.Width = pnlDashStorageContainerCold.Width * 2;
                imgStorageCold.Location = new Point(0, 0);
                pnlDashStorageContainerCold.Location = new Point(imgStorageCold.Right + 10, 0);
            }

            // These checks run after the branches, so a false Intelli show flag hides that bar
            // whatever the quotas say. They only hide bars and never show one again.
            if (!Dalvonia.Settings.GetInstance().IsShowHotForIntelli())
            {
                imgStorage.Visible = false;
                pnlDashStorageContainer.Visible = false;
                lblDashUsedSize.Visible = false;
            }

            if (!Dalvonia.Settings.GetInstance().IsShowColdForIntelli())
            {
                imgStorageCold.Visible = false;
                pnlDashStorageContainerCold.Visible = false;
                lblDashUsedSizeCold.Visible = false;
            }
        }

        /// <summary>
        /// Does for the data-selection page's storage bars what OrganizeStoragesBarsInDashBoard
        /// does for the dashboard. Here the bar widths are kept in locals and applied inside each
        /// branch, and the conflicted-items label and learn-more link are also moved.
        /// </summary>
        private void OrganizeStoragesBarsInDataSelection()
        {
            // Arraging items
            pnlDStorageContainerMain.Width = pnlDataselection.Width - 40;
            pnlDStorageContainerMain.Location = new Point(pnlDataselection.Width / 2 - pnlDStorageContainerMain.Width / 2, pnlDStorageContainerMain.Top);
            int hotWidth = (pnlDStorageContainerMain.Width / 3 - pnlDStorageContainerMain.Left * 2) - 5;
            int coldWidth = (pnlDStorageContainerMain.Width / 3 - pnlDStorageContainerMain.Left * 2) - 5;

            // If account used hot and cold
            if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                // Arraging hot and cold items
                pnlSpace.AutoSize = false;
                pnlSpaceCold.AutoSize = false;
                // The cold icon's position is taken from pnlSpace's current right edge, which
                // comes before pnlSpace is set to hotWidth further down.
                ImgSpaceIcon.Location = new Point(0, pnlSpace.Top);
                ImgSpaceIconCold.Location = new Point(pnlSpace.Right + pnlDStorageContainerMain.Left + 3, pnlSpace.Top);
                pnlSpaceCold.Location = new Point(ImgSpaceIconCold.Right + 10, pnlSpace.Top);
                int posSpace = pnlDStorageContainerMain.Width - pnlSpaceCold.Right - btnBuyMoreSpace.Width;
                btnBuyMoreSpace.Left = pnlSpaceCold.Right + posSpace;
                lblSizeTotalCold.Left = pnlSpaceCold.Left;
                lblConflectedItems.Location = new Point(pnlSpaceCold.Left, lblSizeTotalCold.Bottom - 1);
                lnkLearnMoreConflicted.Location = new Point(lblConflectedItems.Right + 5, lblConflectedItems.Top - 1);
                pnlSpace.Width = hotWidth;
                pnlSpaceCold.Width = coldWidth;

                //Show items if need
                if (!Dalvonia.Settings.GetInstance().IsShowHotForIntelli())
                {
                    pnlSpace.Visible = false;
                    ImgSpaceIcon.Visible = false;
                    lblSizeTotal.Visible = false;
                }
                else
                {
                    pnlSpace.Visible = true;
                    ImgSpaceIcon.Visible = true;
                    lblSizeTotal.Visible = true;
                }

                if (!Dalvonia.Settings.GetInstance().IsShowColdForIntelli())
                {
                    ImgSpaceIconCold.Visible = false;
                    pnlSpaceCold.Visible = false;
                    lblSizeTotalCold.Visible = false;
                }
                else
                {
                    ImgSpaceIconCold.Visible = true;
                    pnlSpaceCold.Visible = true;
                    lblSizeTotalCold.Visible = true;
                }
            }
            // If account used just hot
            else if (!_bIsFreeAccount && _settingsObj._OnlineSettings.TotalSpaceAccount > 0 && _settingsObj._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                // Hide items
                ImgSpaceIconCold.Visible = false;
                // In the hot-only case, the learn-more link is placed 5 pixels below the
                // buy-cold-storage button instead of beside the label.
                pnlSpaceCold.Visible = false;
                lblSizeTotalCold.Visible = false;
                if (!Dalvonia.Settings.GetInstance().IsShowHotForIntelli())
                {
                    pnlSpace.Visible = false;
                    ImgSpaceIcon.Visible = false;
                    lblSizeTotal.Visible = false;
                }
                else
                {
                    pnlSpace.Visible = true;
                    ImgSpaceIcon.Visible = true;
                    lblSizeTotal.Visible = true;
                }

                // Arraging items
                pnlSpace.Width = hotWidth * 2;
                pnlSpaceCold.Width = 0;
                ImgSpaceIcon.Location = new Point(0, 0);
                pnlSpace.Location = new Point(ImgSpaceIcon.Right + 10, 0);
                lblConflectedItems.Location = pnlSpace.Location;
                lnkLearnMoreConflicted.Location = new Point(btnBuyColdStorage.Left, btnBuyColdStorage.Bottom + 5);
            }
            // If account used just cold or settings is just cold
            else if (_bIsFreeAccount || ((_settingsObj._OnlineSettings.TotalSpaceAccount <= 0) && _settingsObj._OnlineSettings.TotalColdStorageAccount > 0))
            {
                // Hide items
                ImgSpaceIcon.Visible = false;
                // In the cold-only case, the size and conflicted labels line up with the cold
                // bar's left edge. The conflicted label starts 1 pixel above the bottom of the
                // size label, and the link sits 5 pixels to its right and 1 pixel higher.
                pnlSpace.Visible = false;
                lblSizeTotal.Visible = false;
                if (!Dalvonia.Settings.GetInstance().IsShowColdForIntelli())
                {
                    ImgSpaceIconCold.Visible = false;
                    pnlSpaceCold.Visible = false;
                    lblSizeTotalCold.Visible = false;
                }
                else
                {
                    ImgSpaceIconCold.Visible = true;
                    pnlSpaceCold.Visible = true;
                    lblSizeTotalCold.Visible = true;
                }

                // Arraging items
                ImgSpaceIconCold.Top = 0;
                pnlSpaceCold.Top = 0;
                pnlSpace.Width = 0;
                pnlSpaceCold.Width = coldWidth * 2;
                ImgSpaceIconCold.Location = new Point(0, 0);
                pnlSpaceCold.Location = new Point(ImgSpaceIconCold.Right + 10, 0);
                lblSizeTotalCold.Left = pnlSpaceCold.Left;
                lblConflectedItems.Location = new Point(pnlSpaceCold.Left, lblSizeTotalCold.Bottom - 1);
                lnkLearnMoreConflicted.Location = new Point(lblConflectedItems.Right + 5, lblConflectedItems.Top - 1);
            }

            // Inside the branches these flags already set visibility. Repeating them here also
            // covers calls where no branch matched.
            if (!Dalvonia.Settings.GetInstance().IsShowHotForIntelli())
            {
                pnlSpace.Visible = false;
                ImgSpaceIcon.Visible = false;
                lblSizeTotal.Visible = false;
            }

            if (!Dalvonia.Settings.GetInstance().IsShowColdForIntelli())
            {
                ImgSpaceIconCold.Visible = false;
                pnlSpaceCold.Visible = false;
                lblSizeTotalCold.Visible = false;
            }
        }

        /// <summary>
        /// Runs after a page transition ends, and marshals itself to the UI thread by building a
        /// new delegate on each call. It detaches itself from the current transition so it runs
        /// once for that transition. It checks the working area, resizes the form to the primary
        /// screen, and redraws.
        /// </summary>
        private void t_TransitionCompletedEvent(object sender, Transitions.Transition.Args e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new t_TransitionCompletedEventDelegate(t_TransitionCompletedEvent), sender, e);
                    return;
                }
                if (_transition != null)
                {
                    _transition.TransitionCompletedEvent -= new EventHandler<Transitions.Transition.Args>(t_TransitionCompletedEvent);
                }

                if (_CurrentPage == Pages.PanelTokenActivation)
                {
                    // The token-activation page hides the whole form once its transition finishes.
                    this.Visible = false;
                }

                // The timer handler is called directly with null arguments to run one working-area
                // check at once.
                _tWorkingAreaCheck_Elapsed(this, null);

                //handle the incorrect size of the form when coming back from the system tray.
                Size workingarea = Screen.PrimaryScreen.WorkingArea.Size;
                this.SizeFormToWorkingArea(workingarea, true);

                this.RefreshView();
                this.Refresh();
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Starts navigation to the page for a view mode. Verification, MyComputer, SetSecurity,
        /// CreateAccount and unlisted modes do nothing. _CurrentMode is not changed here; SetMode
        /// does that separately.
        /// </summary>
        public void SwitchMode(ViewModes mode)
        {
            switch (mode)
            {
                case ViewModes.ModeDashboard:
                    this.GotoPage(Pages.PanelDashboard);
                    break;
                case ViewModes.ModeSettings:
                    this.GotoPage(Pages.PanelSettings);
                    break;
                case ViewModes.ModeSmartSelection:
                    this.GotoPage(Pages.PanelDataSelection);
                    break;
                case ViewModes.ModeAuthenitcation:
                    this.GotoPage(Pages.PanelSignIn);
                    break;
                case ViewModes.ModeActivateWithToken:
                    this.GotoPage(Pages.PanelTokenActivation);
                    break;
                case ViewModes.ModeOCR:
                    this.GotoPage(Pages.PanelOCR);
                    break;
                case ViewModes.ModeSQL:
                    this.GotoPage(Pages.PanelSQL);
                    break;
                case ViewModes.ModeSQLDatabases:
                    this.GotoPage(Pages.PanelSQLDatabases);
                    break;
                case ViewModes.ModeSQLSchedule:
                    this.GotoPage(Pages.PanelSQLSchedule);
                    break;
                case ViewModes.ModeWelcomeAOS:
                    this.GotoPage(Pages.PanelWelcomeAOS);
                    break;
                case ViewModes.ModeVerification:
                case ViewModes.ModeMyComputer:
                case ViewModes.ModeSetSecurity:
                case ViewModes.ModeCreateAccount:
                default:
                    break;
            }
        }

        /// <summary>
        /// First runs the loader for the page now current, then moves that page's panel to the
        /// origin, brings it to the front and gives it focus. The data-selection view is adjusted
        /// for free accounts before it loads. The security page loads first and then updates its
        /// link, which happens at once because this code already runs on the UI thread.
        /// </summary>
        private void TransitionComplete(object sender, EventArgs e)
        {
            switch (_CurrentPage)
            {
                case Pages.PanelSQLDatabases:
                    this.LoadSQLDatabasesPage();
                    break;
                case Pages.PanelSQLSchedule:
                    this.LoadSQLSchedulePage();
                    break;
                case Pages.PanelSQL:
                    this.LoadSQLPage();
                    break;
                case Pages.PanelOCR:
                    this.LoadOCRPage();
                    break;
                case Pages.PanelDataSelection:
                    FixDSViewForFreeAccount();
                    LoadDataSelectionPage();
                    break;
                case Pages.PanelSettings:
                    LoadSettingsPage();
                    break;
                case Pages.PanelDashboard:
                    LoadDashboard();
                    break;
                case Pages.PanelSecurity:
                    this.LoadSecurityOptionsPage();
                    this.UpdateSecurityPage();
                    break;
                case Pages.PanelCreateAccount:
                    txtSignupFullName.Focus();
                    break;
                case Pages.PanelSignIn:
                    this.CustomizeSigninPanel();
                    break;
                case Pages.PanelGetherBackupInfo:
                    StartBackupImport();
                    break;
                case Pages.PanelTokenActivation:
                    this.InitiateTokenActivation();
                    break;
                case Pages.PanelCongrats:
                    InitCongratsPanel();
                    break;
                default:
                    break;
            }

            Panel currentpanel = GetPage(_CurrentPage);
            currentpanel.Top = 0;
            currentpanel.Left = 0;
            currentpanel.BringToFront();
            currentpanel.Focus();
            currentpanel.Refresh();
            this.Refresh();

            // The authentication panel stays visible only on the sign-in page.
            // PanelTokenActivation also resolves to pnlAuthentication, so on that page the panel
            // that was just brought to the front is hidden here.
            if (_CurrentPage != Pages.PanelSignIn)
                this.pnlAuthentication.Visible = false;
        }

    }
}
