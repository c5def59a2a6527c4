/*
 * Holds the main window's shared field state, builds and themes the window, fits it to the screen
 * and runs a status-polling loop. The constructor sets the theme colours, creates the controls and
 * the DPI mode, and subscribes to theme changes, which OnThemeChanged replays across every panel.
 * InitForm must run afterwards: it initializes each panel, hooks the drag handlers, sizes the
 * window with SizeFormToWorkingArea and starts the two-second working-area timer that
 * StartAreaCheckTimer later restarts. UpdateStatusData loops on whichever thread calls it,
 * building a status line under UIStatusLock from the activation state and the backup manager's
 * progress, then passing it to UpdateDashboardUI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Globalization;

using Dalvonia.SQLBackupManager;
using Dalvonia.Scheduler;
using DalvoniaSharedLib;
using DalvoniaDataManager;
using Dalvonia.CommonTypes;
using System.Text.RegularExpressions;
using ZetaLongPaths;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region User defined Methods
        
        /// <summary>
        /// UpdateStatusData holds this lock while it builds each status message and passes it to
        /// UpdateDashboardUI; the sleep between passes happens outside the lock.
        /// </summary>
        private object UIStatusLock = new object();
        private object _BackupStatusLock = new object();

        private Pages _CurrentPage = Pages.PanelDashboard;
        private ViewModes _CurrentMode = ViewModes.DetermineMode;

        // Form width and height that fit the UI container 
        private int FormWidth = 850;                // smallest width that fit App UI controls
        private int FormHeight = 650;               // smallest height that fit App UI controls

        // Used to store screen params
        private System.Collections.Generic.Dictionary<string, string> _param = new System.Collections.Generic.Dictionary<string, string>();

        //Application settings
        private Settings _settingsObj = Settings.GetInstance();

        private ActivationManager activationManager = new ActivationManager();

        private bool SignUpIdle = true;
        private bool AuthIdle = true;

        /// <summary>
        /// Name of the file last reported in progress, cached by UpdateStatusData; an empty value
        /// means there is no usable cache, and the stuck-upload test then cannot match.
        /// </summary>
        private string _lastFileName = string.Empty;

        /// <summary>
        /// Time the cached file name last changed; the stuck-upload test needs at least one minute
        /// since this moment.
        /// </summary>
        private DateTime _lastFileNameUpdate = DateTime.Now;
        private long _lastFileSize = -1;

        /// <summary>
        /// InitForm stores the primary screen's working-area size here and passes it to
        /// SizeFormToWorkingArea.
        /// </summary>
        private Size _savedWorkingArea = new System.Drawing.Size(0, 0);     //Save the original size of the working area   
        /// <summary>
        /// InitForm records the primary working area here after starting the timer;
        /// SizeFormToWorkingArea copies this value into newArea at its end.
        /// </summary>
        private Size _currentWorkingArea = new System.Drawing.Size(0, 0);

        /// <summary>
        /// Stays at MinValue until StartAreaCheckTimer is called with force set, which stamps the
        /// current time.
        /// </summary>
        private DateTime _timerStarted = DateTime.MinValue;

        #region working with UTF8
        /// <summary>
        /// Created in the non-signaled state, so a WaitOne on it blocks until Set is called.
        /// </summary>
        ManualResetEvent _eventAbortDeployment = new ManualResetEvent(false);
        /// <summary>
        /// Matches one CR, LF, tab or space at the start of the text, or one of those or a form
        /// feed at the end; for "\tabc " it matches the leading tab and the trailing space, but not
        /// inner spaces.
        /// </summary>
        Regex _whiteSpaceRegex = new Regex(@"(^[\r\n\t ])|([\x0C\r\n\t ]$)", RegexOptions.Compiled);
        #endregion working with UTF8

        private object _moveLock = new object();
        private string _receivedDeploymentToken = string.Empty;

        private object _lockObj = new object();
        private List<string> _FilesFoldersList = new List<string>();

        //OCR 
        private List<Dalvonia.Core.OCR.OCRObjects> _OCRItems = new List<Dalvonia.Core.OCR.OCRObjects>();
        private List<string> _ocrPaths = new List<string>();

        private System.Threading.ManualResetEvent _evtSaveComplete = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Transparent label for promotion - NA
        /// </summary>
        private TransparentLabelPlane pnlTransOverLay = new TransparentLabelPlane();

        /// <summary>
        /// Promotion - NA
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkLearnMore = new LinkLabel();
        /// <summary>
        /// Promotion - NA
        /// </summary>
        private System.Windows.Forms.LinkLabel lnkBuyMore = new LinkLabel();

        private Dictionary<ulong, ColdStorageDataObject> _FilesFoldersListColdStorage = new Dictionary<ulong, ColdStorageDataObject>();

        #region Lock
        private object YLock = new object();
        private object ignoreLock = new object();
        #endregion Lock

        #region Hybrid global variables
        private string previousHybLimitText = string.Empty;
        /// <summary>
        /// Matches any single character that is not an ASCII digit; in "1,024 GB" it matches the
        /// comma, the space, "G" and "B", leaving "1024" when the matches are removed.
        /// </summary>
        private Regex Licrgx = new Regex(@"[^0-9]");

        private string previousThumbLimitText = string.Empty;
        #endregion Hybrid global variables

        /// <summary>
        /// The constructor gives this menu a custom renderer, and OnThemeChanged rebuilds it
        /// through LoadDashMenu.
        /// </summary>
        private ContextMenuStrip dashMenu = new ContextMenuStrip();

        #region File search general variables
        string _lastAddedPath = string.Empty;
        #endregion file search

        #region SQLVariables
        public Dictionary<string, ServerAuth> serversAuthDic = new Dictionary<string, ServerAuth>();
        protected Dictionary<string, List<string>> newDicSrvDbs = new Dictionary<string, List<string>>();
        protected Dictionary<string, List<string>> DicServerDBs = new Dictionary<string, List<string>>();
        protected List<string> SelectedDatabasesList = new List<string>();
        public SQLTaskScheduler SQLScheduler = new SQLTaskScheduler();
        string guid = "";
        SQLEnumerate objServer = new SQLEnumerate();
        DBBackup objBkp = new DBBackup();
        protected List<string> lstCheckedDBs = new List<string>();
        List<ulong> _originalJobs = new List<ulong>();
        public SQLBackupManager.SQLBackupManager SQLManagerObj = new SQLBackupManager.SQLBackupManager();
        public CheckBox checkboxHeader = new CheckBox();
        private sortOrder _lastOrder = sortOrder.NameDesc;
        #endregion SQLVariables

        #region Constructor
        /// <summary>
        /// Only sets up colours, controls, DPI mode and event hooks; the panels are filled in later
        /// by InitForm.
        /// </summary>
        public MainSmall(string panel = null, Dictionary<string, string> param = null)
        {
            // Created signaled, so WaitOne on it returns at once until Reset is called; the
            // finalizer calls Reset.
            EventInit = new ManualResetEvent(true);     //to block thread 1
            // Colours are set before InitializeComponent so the controls it creates inherit
            // BackColor and ForeColor unless they set their own.
            BackColor = Theme.ThemeLoader.GetColor(ColorIds.BackColor);
            ForeColor = Theme.ThemeLoader.GetColor(ColorIds.ForeColor);
            InitializeComponent();
            // The dashboard menu gets the custom renderer here, before any theme change can
            // rebuild its items.
            dashMenu.Renderer = new CustomContextMenuRenderer();

            // Enable DPI Awarenesss
            if (Environment.OSVersion.Version.Major >= 6)
            {
                // Runs only when the OS major version is 6 or higher; if the per-monitor call
                // throws any exception, the catch falls back to the system-wide SetProcessDPIAware
                // call.
                try
                {
                    SetProcessDpiAwareness(ProcessDPIAwareness.ProcessPerMonitorDPIAware);
                }
                catch
                {
                    SetProcessDPIAware();
                }
            }

            // Both reset calls run after InitializeComponent because they act on designer-created
            // controls.
            ResetDataSelectionsGUI();
            ResetDashbaordGUI();
            // Fetches the settings singleton again, after the GUI resets, so later code reads the
            // instance current at this point.
            _settingsObj = Settings.GetInstance();

            this.Text = GHelper.GetResourceString("APP_TITLE");
            // Title and icon come from the resource helper rather than from designer values.
            this.Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);
            // MainSmall_Load centres the window and reapplies the border theme once the form
            // loads.
            Load += new EventHandler(MainSmall_Load);

            // Apply initial theme
            FormBorderHelper.ApplyTheme(this, Theme.ThemeLoader.GetColor(ColorIds.BackColor), Theme.ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            // From here on every ThemeChanged event reruns OnThemeChanged on this form; the last
            // argument of ApplyTheme is 0 for a light theme and 1 for a dark one.
            Theme.ThemeLoader.ThemeChanged += new EventHandler(OnThemeChanged);
        }

        /// <summary>
        /// Handles theme changes - updates titlebar based on actual theme setting.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            // Reads the colours again from ThemeLoader, so the form follows whichever theme is now
            // active, then recolours the border and every child control before running the
            // panel-specific loaders.
            BackColor = Theme.ThemeLoader.GetColor(ColorIds.BackColor);
            ForeColor = Theme.ThemeLoader.GetColor(ColorIds.ForeColor);
            FormBorderHelper.ApplyTheme(this, Theme.ThemeLoader.GetColor(ColorIds.BackColor), Theme.ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
            Theme.ThemeLoader.ChangeControlColors(this);
            LoadDashboardColors();
            // The dashboard menu is rebuilt after the dashboard colours are loaded so its items
            // pick up the new palette.
            LoadDashMenu();
            LoadSettingsColors();
            // Re-call whichever settings sub-panel is currently visible
            if (WhichBtnClicked == SettingBtns.SettingsSchedule)
                btnSettingsSchedule_Click(this, null);
            else if (WhichBtnClicked == SettingBtns.SettingsPerformance)
                btnSettingsPerformance_Click(this, null);
            else if (WhichBtnClicked == SettingBtns.SettingsConnection)
                btnSettingsConnection_Click(this, null);
            else if (WhichBtnClicked == SettingBtns.SettingsHybrid)
                btnHybrid_Click(this, null);
            else if (WhichBtnClicked == SettingBtns.SettingsAdvanced)
                btnSettingsAdvanced_Click(this, null);
            else if (WhichBtnClicked == SettingBtns.SettingsMobile)
                btnSettingsMobile_Click(this, null);
            else
                btnSettingsSchedule_Click(this, null); // default to Schedule

            // These loaders run after the visible settings sub-panel is redrawn; when no known
            // settings button was last clicked, the Schedule panel is shown.
            LoadBackupSettingsColors();
            LoadCongratsColors();
            LoadSignupColors();
            LoadWelcomeAOSColors();
            LoadSignInColors();
            LoadOCRColors();
            LoadDataSelectionColors();
            // The shell tree list is recoloured only while it exists and is not disposed; its last
            // argument is true when the theme is dark.
            if (Genie_ShellTreeList1 != null && !Genie_ShellTreeList1.IsDisposed)
                Genie_ShellTreeList1.ApplyThemeColors(
                    Theme.ThemeLoader.GetColor(Theme.ColorIds.BackColor),
                    Theme.ThemeLoader.GetColor(Theme.ColorIds.ForeColor),
                    Theme.ThemeLoader.GetColor(Theme.ColorIds.ListViewFilesHighlightColor),
                    !Policy.IsLightTheme());
        }

        /// <summary>
        /// The Load event fires once the window handle exists, so the border theme is applied again
        /// at that point and the window is centred on its screen.
        /// </summary>
        private void MainSmall_Load(object sender, EventArgs e)
        {
            EnsureProperWindowPosition();
            FormBorderHelper.ApplyTheme(this, Theme.ThemeLoader.GetColor(ColorIds.BackColor), Theme.ThemeLoader.GetColor(ColorIds.ForeColor), Policy.IsLightTheme() ? 0 : 1);
        }

        /// <summary>
        /// Every size change recentres the window and clamps it to the working area of the screen
        /// that holds it.
        /// </summary>
        private void MainSmall_SizeChanged(object sender, EventArgs e)
        {
            EnsureProperWindowPosition();
        }

        /// <summary>
        /// Centers the form on the screen that holds it and keeps it inside that screen's working area
        /// </summary>
        private void EnsureProperWindowPosition()
        {
            // Worked example: working area 0,0 1920x1040 and form 850x650 give
            // left=(1920-850)/2=535 and top=(1040-650)/2=195; both lie inside the clamp range, so
            // they are kept.
            Screen currentScreen = Screen.FromControl(this);
            Rectangle workingArea = currentScreen.WorkingArea;

            int left = workingArea.Left + (workingArea.Width - Width) / 2;
            int top = workingArea.Top + (workingArea.Height - Height) / 2;
            // The clamp pins an oversized form to the top-left edge: a 2000-wide form gives
            // left=-40, Min(-40, 1920-2000=-80)=-80, then Max(0,-80)=0.
            left = Math.Max(workingArea.Left, Math.Min(left, workingArea.Right - Width));
            top = Math.Max(workingArea.Top, Math.Min(top, workingArea.Bottom - Height));

            // Location is assigned only when it differs, so a form already in place is not moved
            // again.
            if (Location.X != left || Location.Y != top)
                Location = new Point(left, top);

            // The shrink uses the size from before the move, so this call does not recentre the
            // smaller form; a 2000-wide form on a 1920-wide area becomes 1880 wide.
            if (Width > workingArea.Width)
                Width = workingArea.Width - 40;
            if (Height > workingArea.Height)
                Height = workingArea.Height - 40;
        }

        /// <summary>
        /// Initializes all the panels and fits the form to the working area
        /// </summary>
        /// <param name="param"></param>
        public void InitForm(Dictionary<string, string> param = null)
        {
            // Screen.AllScreens[0] is the first screen; when its full height is 600 pixels or
            // less, as on a 1024x600 display, netbook mode turns on and scroll bars are shown.
            if (Screen.AllScreens[0].Bounds.Height <= 600)
                _bIsNetBookMode = true;
            if (_bIsNetBookMode)
                ShowScrollBars();

            // The Init calls run in this order, each building its own panel; all of them finish
            // before any theme colours are applied.
            InitFormDimensions();
            InitFormFonts();
            InitSignInPanel();
            InitSignUpPanel();
            InitDataSelectionPanel();
            InitDashboardPanel();
            InitSecurityOptions();
            InitSettingsPage();
            InitCongratsPanel();
            InitContinueBackupPanel();
            InitSyncPanel();
            InitImportBackupPanel();
            InitOCRPage();
            InitSQLPage();
            InitSQLDatabasesPage();
            InitSQLSchedulePage();
            InitAOSWelcomeScreenPanel();

            // Recolours every control after all panels exist, so that controls created by the Init
            // calls get the theme too.
            Theme.ThemeLoader.ChangeControlColors(this);
            // The link colours are set after ChangeControlColors, so these values win over
            // whatever it assigned to the two links.
            lnkFilters.LinkColor = Theme.ThemeLoader.GetColor(ColorIds.LinkColor);
            lnkFilters.VisitedLinkColor = Theme.ThemeLoader.GetColor(ColorIds.LinkColor);
            lnkAutoExclude.LinkColor = Theme.ThemeLoader.GetColor(ColorIds.LinkColor);
            lnkAutoExclude.VisitedLinkColor = Theme.ThemeLoader.GetColor(ColorIds.LinkColor);

            // Allow dragging the form from its panels
            pnlDashboard.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            // Every listed panel and header forwards MouseDown to the same handler, so the window
            // can be dragged from any of them.
            pnlAOSWelcomeScreen.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlAuthentication.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlDataselection.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSecurityOptions.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettings.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlCongrats.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsMobile.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsSchedule.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsThrottle.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlColdStorage.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlFilesFoldersXP_MAC.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            plnFilesFolders.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            plnSmartSelection.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            tblSS.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlDSHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlDSFooter.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlDashboardHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsFooter.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlBackupSettingsHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlBackupSettingsFooter.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSignInHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSignInFooter.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlCongratsHeader.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlCongratsFooter.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlThrottleContainer.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            // MainSmall_MouseUp is attached to exactly four panels: security options, hybrid
            // settings, the settings side navigation and the connection settings.
            pnlSecurityOptions.MouseUp += new MouseEventHandler(MainSmall_MouseUp);
            pnlHybridSettings.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlHybridSettings.MouseUp += new MouseEventHandler(MainSmall_MouseUp);
            pnlSettingsSideNav.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlSettingsSideNav.MouseUp += new MouseEventHandler(MainSmall_MouseUp);
            pnlConnectionSettings.MouseDown += new MouseEventHandler(OnMainPanelMouseDown);
            pnlConnectionSettings.MouseUp += new MouseEventHandler(MainSmall_MouseUp);

            // The first-screen height check runs again here, after every panel exists, so
            // ShowScrollBars also sees the panels built above.
            if (Screen.AllScreens[0].Bounds.Height <= 600)
            {
                _bIsNetBookMode = true;
                ShowScrollBars();
            }

            // A null param keeps the existing dictionary, which starts empty.
            _param = param ?? _param;
            // The primary screen's working area excludes the taskbar, so sizing against it keeps
            // the window clear of the taskbar; showMessage is false here.
            _savedWorkingArea = Screen.PrimaryScreen.WorkingArea.Size;
            SizeFormToWorkingArea(_savedWorkingArea, false);

            // Bring the form to the front
            TopMost = true;
            // TopMost is set and then cleared so the window rises above other windows once but can
            // be covered again afterwards.
            this.BringToFront();
            this.Focus();
            this.Activate();
            TopMost = false;

            // System.Timers.Timer raises Elapsed on a thread-pool thread every 2000 ms, so the
            // handler runs off the UI thread.
            _tWorkingAreaCheck = new System.Timers.Timer(2000);
            _tWorkingAreaCheck.Elapsed += new System.Timers.ElapsedEventHandler(_tWorkingAreaCheck_Elapsed);
            _tWorkingAreaCheck.Start();
            // The current working area is captured after the timer starts; SizeFormToWorkingArea
            // later copies this value into newArea.
            _currentWorkingArea = Screen.PrimaryScreen.WorkingArea.Size;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Resizes the screen size to fit the working area 
        /// We don't want our app to cover the taskbar
        /// </summary>
        /// <param name="workingArea"></param>
        public void SizeFormToWorkingArea(Size workingArea, bool showMessage = false)
        {
            // We will resize the Height
            if (workingArea.Height < pnlDashboard.Height)
            {
                // This is the smallest size that fit all components without hiding anything
                // Dashboard is the largest panel
                Height = workingArea.Height - 20;// smaller than the desktop small
                // Worked example: working-area height 560 and dashboard height 650 give
                // Height=540; both flags are then set, so scroll bars are shown below.
                _FormHeightAdjusted = true;
                _bIsNetBookMode = true;
            }
            else
            {
                // When the height fits, any vertical scroll bar is hidden and the field is set to
                // null, so later code sees that no bar exists.
                if (vScrollBarMain != null)
                {
                    vScrollBarMain.Visible = false;
                    vScrollBarMain = null;
                }
                // only adjust the height if it smaller that what is needed  
                if (this.ClientRectangle.Height < pnlDashboard.Height || this.ClientRectangle.Height > pnlDashboard.Height)
                {
                    // Worked example: dashboard height 650 and a client height of 611 after
                    // Height=650 give heightDiff=39, so Height becomes 689 and the client area
                    // equals the panel height; this runs whenever the two heights differ.
                    Height = pnlDashboard.Height;

                    // This need to be done to calculate the D3D, D2D border
                    //      The SystemInformation return the size without the border
                    //      Actual Form size is larger because of the border 2 pixels at each side
                    int heightDiff = Math.Abs(this.Size.Height - this.ClientRectangle.Height);
                    if (heightDiff > 0)
                        Height += heightDiff;
                }
                // Cleared only on this path, where the full dashboard height fits.
                _FormHeightAdjusted = false;
            }
            // Width follows the same rules as height, and the dashboard panel is the reference
            // size here as well.
            if (workingArea.Width < pnlDashboard.Width)
            {
                Width = workingArea.Width - 20;
                _FormWidthAdjusted = true;
                _bIsNetBookMode = true;
            }
            else // must move to the size while width is true
            {
                // Hides and drops the horizontal scroll bar once the full width fits.
                if (hScrollBarMain != null)
                {
                    hScrollBarMain.Visible = false;
                    hScrollBarMain = null;
                }
                // only adjust the width if it smaller that what is needed  
                if (this.ClientRectangle.Width < pnlDashboard.Width || this.ClientRectangle.Width > pnlDashboard.Width)
                {
                    // Worked example: with a 16-pixel difference between window width and client
                    // width, Width goes from the panel width 850 to 866.
                    this.Width = pnlDashboard.Width;

                    // This need to be done to calculate the D3D, D2D border
                    //      The SystemInformation return the size without the border
                    //      Actual Form size is larger because of the border 2 pixels at each side
                    int widthDiff = Math.Abs(this.Size.Width - this.ClientRectangle.Width);
                    if (widthDiff > 0)
                        Width += widthDiff;
                }
                _FormWidthAdjusted = false;
            }

            // When only one dimension was shrunk, the other grows by one scroll bar's thickness to
            // make room for that bar; e.g. height 689+17=706 on a 700-high area is then cut to 680
            // and both flags end up set.
            if (_FormWidthAdjusted != _FormHeightAdjusted)
            {
                if (_FormWidthAdjusted)
                {
                    Height = Height + SystemInformation.HorizontalScrollBarHeight;
                    if (Height > workingArea.Height)
                    {
                        Height = workingArea.Height - 20;
                        _FormHeightAdjusted = true;
                        _bIsNetBookMode = true;
                    }
                }
                else if (_FormHeightAdjusted)
                {
                    Width = Width + SystemInformation.VerticalScrollBarWidth;
                    if (Width > workingArea.Width)
                    {
                        Width = workingArea.Width - 20;
                        _FormWidthAdjusted = true;
                        _bIsNetBookMode = true;
                    }
                }
            }
            // Netbook mode keeps scroll bars on even when both dimensions fit, because nothing in
            // this method sets it back to false.
            if (_FormHeightAdjusted || _FormWidthAdjusted || _bIsNetBookMode)
            {
                CoreStaticMembers.ologger.LogToFile("Displaying scroll bars");
                ShowScrollBars();
            }

            // Set the Panels position
            pnlSettings.Top = pnlSettings.Left = 0;
            // Each chained assignment sets Left to 0 and then Top to 0, so every page panel sits
            // at the client origin.
            pnlAuthentication.Top = pnlAuthentication.Left = 0;
            pnlDashboard.Top = pnlDashboard.Left = 0;
            pnlCreateAccount.Top = pnlCreateAccount.Left = 0;
            pnlCongrats.Top = pnlCongrats.Left = 0;
            pnlSecurityOptions.Top = pnlSecurityOptions.Left = 0;
            pnlImportBackup.Top = pnlImportBackup.Left = 0;
            pnlContinueBackup.Top = pnlContinueBackup.Left = 0;
            pnlSync.Top = pnlSync.Left = 0;
            // Repaints only while the form is visible; ForcePaint then paints at once instead of
            // waiting for the message queue.
            if (this.Visible)
            {
                this.Invalidate();
                MainSmall.ForcePaint(this);
            }
            // Records the working area captured in InitForm as the area the window was last fitted
            // to.
            newArea = _currentWorkingArea;
        }

        /// <summary>
        /// Fix scroll bar issues
        /// </summary>
        /// <param name="form"></param>
        public static void ForcePaint(Form form)
        {
            // 0x000F is the Windows WM_PAINT message; SendMessage delivers it synchronously to the
            // form's window procedure, and reading Handle creates the handle if it does not yet
            // exist.
            MainSmall.SendMessage(form.Handle, 0x000F, 0, 0);
        }
        #endregion Constructor

        #region Dashboard Functions        
        /// <summary>
        /// Takes the last backup progress state and converts it string
        /// </summary>
        private void UpdateStatusData()
        {
            // forcing the thread to operate in the invariant culture info, to avoid parsing and case sensial problems
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            // The invariant culture is set first so the logged name shows the culture this thread
            // formats with.
            CoreStaticMembers.ologger.LogToFile("Culture: " + Thread.CurrentThread.CurrentCulture.NativeName);
            // The loop ends only at the break on an activated state with no backup manager, or on
            // ThreadAbortException; any other exception is logged and the loop goes on after one
            // second.
            while (true)
            {
                try
                {
                    // The lock covers both the message building and the dashboard update, so no
                    // two passes publish at the same time.
                    lock (UIStatusLock)
                    {
                        #region Last Backup Status
                        string Message = string.Empty;
                        // Before activation only the awaiting-activation text is published and the
                        // backup manager is not queried.
                        if (_settingsObj._State != Settings.ActivationState.Activated)
                        {
                            Message = GHelper.GetResourceString("IDS_TT_AWAITING_ACTIVATE");
                        }
                        else if (DalvoniaGUI.oBackupManager == null)
                        {
                            // Leaves the loop without publishing anything; the lock is released as
                            // the break exits the lock block.
                            break;
                        }
                        else
                        {
                            // The status is read once for this pass; the summary branch below
                            // reads it again, so those checks can see a newer state.
                            BackupManagerStatus backupManagerStatus = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                            // The detailed progress text is built only for Idle or Scan states
                            // without an incorrect-password error; any other case goes to the
                            // summary branch at the end.
                            if ((backupManagerStatus == BackupManagerStatus.Idle || backupManagerStatus == BackupManagerStatus.Scan) && DalvoniaGUI.LastOnlineError != DalvoniaSharedLib.DalvoniaErrorCodes.OnlineIncorrectPassword)
                            {
                                // No file name has been reported yet, so only a scanning or
                                // calculating text is shown.
                                if (string.IsNullOrEmpty(DalvoniaGUI._lastBackupStatus.FileName))
                                {
                                    if (backupManagerStatus == BackupManagerStatus.Scan)
                                        Message += GHelper.GetResourceString("IDS_SCANNING");
                                    else
                                        Message += GHelper.GetResourceString("IDS_CALCULATING");
                                }
                                else if (DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.SaveInternalInformation ||
                                 DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.GenieHeader ||
                                 DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.PrepareXDelta ||
                                 DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.Delete)
                                {
                                    // These internal stages have no per-file progress to show, so
                                    // they display as calculating.
                                    Message += GHelper.GetResourceString("IDS_CALCULATING");
                                }
                                else if (DalvoniaGUI._lastBackupStatus.IsVSSProgress)
                                {
                                    // VSS progress replaces the message instead of appending to
                                    // it.
                                    Message = GHelper.GetResourceString("IDS_CREATING_VSS");
                                }
                                else
                                {
                                    // Maps each listed state to a label ending in a colon; any
                                    // other state leaves the label empty, and the next check then
                                    // treats it as calculating.
                                    string prepareCopyingUploading = string.Empty;
                                    switch (DalvoniaGUI._lastBackupStatus.ProgressState)
                                    {
                                        case BackupProgressState.Copy:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_COPYING") + ":";
                                            break;
                                        case BackupProgressState.Prepare:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_PREPARING") + ":";
                                            break;
                                        case BackupProgressState.Upload:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_UPLOADING") + ":";
                                            break;
                                        case BackupProgressState.HybridUploadData:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_HYBRID") + ":";
                                            break;
                                        case BackupProgressState.Verify:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_VERIFY") + ":";
                                            break;
                                        case BackupProgressState.SQLBackup:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_SQL_DB_BACKUP") + ":";
                                            break;
                                        case BackupProgressState.SQLUpload:
                                            prepareCopyingUploading = GHelper.GetResourceString("IDS_STATUS_SQL_DB_UPLOAD") + ":";
                                            break;
                                    }

                                    // Last time the backup manager reported upload progress, used
                                    // below to tell a stalled upload from a slow one.
                                    DateTime lastOnlineTime = DalvoniaGUI.oBackupManager.GetLastUploadProgressDate(); // the time that we save to know if there is a problem
                                    // An empty label or file name also clears the file-name cache,
                                    // so the stuck timer restarts on the next real file.
                                    if (string.IsNullOrEmpty(prepareCopyingUploading) || string.IsNullOrEmpty(DalvoniaGUI._lastBackupStatus.FileName))
                                    {
                                        Message += GHelper.GetResourceString("IDS_CALCULATING");
                                        _lastFileName = string.Empty; // meaning that this cache is useless
                                    }
                                    else if (backupManagerStatus == BackupManagerStatus.Idle &&
                                        DalvoniaGUI._lastBackupStatus.ProgressState == BackupProgressState.Upload &&
                                        DalvoniaGUI.LastOnlineError != DalvoniaSharedLib.DalvoniaErrorCodes.OnlineIncorrectPassword &&
                                        (DateTime.Now - lastOnlineTime).TotalMinutes >= 1 && // No progress reported for the last one minute
                                        _lastFileName.CompareTo(DalvoniaGUI._lastBackupStatus.FileName) == 0 && // Stuck item request still there is progress reported
                                        (DateTime.Now - _lastFileNameUpdate).TotalMinutes >= 1) // Ensure that the item is stuck for at least 1 minute
                                    {   // This is a stuck item request that needs attention 
                                        // Worked example: the same file stays in upload with no
                                        // upload progress since 10:00 and an unchanged cache since
                                        // 10:00; at 10:01:30 both gaps are at least one minute, so
                                        // only the file-name part is shown with the upload-issue
                                        // hint.
                                        string fileName = ZlpPathHelper.GetFileNameFromFilePath(DalvoniaGUI._lastBackupStatus.FileName);
                                        Message = prepareCopyingUploading;
                                        Message += " " + fileName;
                                        Message += "\n";
                                        Message += GHelper.GetResourceString("IDS_UPLOAD_ISSUE") + ", ";
                                        // The follow-up hint depends on the brand check: a
                                        // learn-more prompt for one brand, a check-connection
                                        // prompt for the others.
                                        if (_settingsObj.IsGenie9Brand())
                                            Message += GHelper.GetResourceString("IDS_CLICK_TO_LEARN");
                                        else
                                            Message += GHelper.GetResourceString("IDS_CHECK_CONNECTION");
                                    }
                                    else
                                    {
                                        // IF it is a new item being processed 
                                        Message = prepareCopyingUploading;
                                        // The full path is shown here, unlike the stuck case,
                                        // which shows only the file name.
                                        Message += " " + DalvoniaGUI._lastBackupStatus.FileName;
                                        // The cache and its timestamp change only when the name
                                        // differs ignoring case, so the one-minute stuck timer
                                        // counts time spent on the same file.
                                        if (string.Compare(DalvoniaGUI._lastBackupStatus.FileName, _lastFileName, true) != 0) // Progress on new item
                                        {
                                            _lastFileName = DalvoniaGUI._lastBackupStatus.FileName;
                                            _lastFileNameUpdate = DateTime.Now;
                                        }

                                        if (!DalvoniaGUI._lastBackupStatus.IsXdeltaProgress)
                                        {
                                            // The percentage is capped at 100, so a reported 104
                                            // shows as " (100%)"; it is left out while xdelta
                                            // progress is reported.
                                            Message += string.Format(" ({0}%)", DalvoniaGUI._lastBackupStatus.FileProgressPercentage <= 100 ? DalvoniaGUI._lastBackupStatus.FileProgressPercentage : 100);
                                        }

                                        // ProgressCount 2 adds the one-more text; a count of 5
                                        // adds the more-files text with 4, i.e. the items beyond
                                        // the one named.
                                        if (DalvoniaGUI._lastBackupStatus.ProgressCount == 2)
                                        {
                                            Message += " " + GHelper.GetResourceString("RESTOR_STATUS_RESTORING_ONE_MORE");
                                        }
                                        else if (DalvoniaGUI._lastBackupStatus.ProgressCount > 2)
                                        {
                                            Message += " " + string.Format(GHelper.GetResourceString("RESTOR_STATUS_RESTORING_MORE_FILES"), DalvoniaGUI._lastBackupStatus.ProgressCount - 1);
                                        }
                                    }
                                }
                            }
                            else // No progress while the backup manager in not in idle or scan status
                            {
                                // Outside active progress the shared item counter is set back to
                                // 0, so stale counts are not shown on the next progress pass.
                                if (DalvoniaGUI._lastBackupStatus.ProgressCount > 0)
                                    DalvoniaGUI._lastBackupStatus.ProgressCount = 0;
                                // that means there no exception in the middle of the way
                                if (DalvoniaGUI.LastOnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.Success)
                                {
                                    // Without an error, Paused wins over the Secure protection
                                    // level, and any other state shows as waiting for the next
                                    // run.
                                    if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused)
                                    {
                                        Message += GHelper.GetResourceString("IDS_TT_PAUSED");
                                    }
                                    else if (DalvoniaGUI._lastBackupStatus.protectionLevel == ProtectionLevel.Secure) // Secure
                                    {
                                        Message += GHelper.GetResourceString("STATUS_PROTECTED");
                                    }
                                    else
                                    {
                                        Message += GHelper.GetResourceString("IDS_STATUS_WAITING_NEXT_RUN");
                                    }

                                }
                                else // error exists 
                                {
                                    // With an error, a non-empty error text from GetErrorStatus
                                    // wins; otherwise a user or schedule pause shows as paused,
                                    // and anything else shows as waiting.
                                    string errostatus = DalvoniaGUI.GetErrorStatus(DalvoniaGUI.LastOnlineError);
                                    if (!string.IsNullOrEmpty(errostatus))
                                    {
                                        Message += errostatus;
                                    }
                                    else if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused &&
                                        (DalvoniaGUI.LastOnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.OnlineUserPaused || DalvoniaGUI.LastOnlineError == DalvoniaSharedLib.DalvoniaErrorCodes.OnlineSchedulePaused))
                                    {
                                        Message += GHelper.GetResourceString("IDS_TT_PAUSED");
                                    }
                                    else
                                    {
                                        Message += GHelper.GetResourceString("IDS_STATUS_WAITING_NEXT_RUN");
                                    }

                                }
                            }
                        }
                        try
                        {
                            // A failure while updating the dashboard is logged and does not end
                            // the loop.
                            UpdateDashboardUI(Message);
                        }
                        catch (Exception ex)
                        {
                            CoreStaticMembers.ologger.LogToFile("Exception updating Dashboard: " + ex.Message);
                        }
                        #endregion Last Backup Status
                    }

                    // Polling interval: 500 ms in high-CPU mode and 250 ms otherwise while the
                    // manager is Idle, 1000 ms in any other state, and 1000 ms with no manager, as
                    // before activation.
                    if (DalvoniaGUI.oBackupManager != null)
                    {
                        if (DalvoniaGUI.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Idle)
                        {

                            if (DalvoniaGUI.oBackupManager.vGetCurrentCPUMode() == eunmCPUMode.HighCPUMode)
                            {
                                Thread.Sleep(500);
                            }
                            else
                            {

                                Thread.Sleep(250);
                            }
                        }
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch (ThreadAbortException)
                {
                    // A thread abort ends the loop, which is how the thread is stopped from
                    // outside.
                    break;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged with its stack trace, and the one-second pause
                    // keeps a repeating fault from spinning.
                    CoreStaticMembers.ologger.LogException(ex.StackTrace.ToString(), ex);
                    Thread.Sleep(1000);
                }
            }
        }
        #endregion Dashboard Functions

        #region Handle Thread 1
        // For UI != thread issues
        ~MainSmall()    //destructor
        {
            // Runs on the finalizer thread; Reset puts EventInit into the non-signaled state, so
            // later WaitOne calls on it block until Set is called, and any exception is logged
            // instead of escaping.
            try
            {
                // If for some reason thread 1 is in block mode, before its destruction, release thread so it can be closed
                if (EventInit != null)
                    EventInit.Reset();
            }
            catch (Exception Ex)
            {
                CoreStaticMembers.ologger.LogException(Ex.Message, Ex);
            }
        }
        #endregion Handle Thread 1

        #region Screen Resizing events
        /// <summary>
        /// Logs the new primary working area, then restarts the working-area timer with force set
        /// so the restart time is recorded.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            CoreStaticMembers.ologger.LogToFile("*****System Display settings changed*****");
            CoreStaticMembers.ologger.LogToFile(string.Format("## Dimensions on event triggered: Width:{0}, Height:{1}", Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height));
            StartAreaCheckTimer(true);

            // DoEvents processes pending window messages before the handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Requires InitForm to have created the timer, since locking a null reference throws; Stop
        /// followed by Start restarts the 2000 ms countdown, so a burst of display changes leads to
        /// a single Elapsed event two seconds after the last one.
        /// </summary>
        private void StartAreaCheckTimer(bool force = false)
        {
            lock (_tWorkingAreaCheck)
            {
                _tWorkingAreaCheck.Stop();
                _tWorkingAreaCheck.Start();
                // Only forced restarts record the start time in _timerStarted.
                if (force)
                    _timerStarted = DateTime.Now;
            }
        }
        #endregion Screen Resizing events

        #region UI-Thread safe methods
        /// <summary>
        /// Delegate matching RefreshView's signature, used to marshal the call to the UI thread.
        /// </summary>
        public delegate void RefreshViewDelegate();
        private void RefreshView()
        {
            // Called from another thread, Invoke runs RefreshView again on the UI thread and
            // blocks the caller until it finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(new RefreshViewDelegate(RefreshView));
                return;
            }

            // Invalidate marks the form for repainting, Update paints the pending regions at once,
            // and Refresh repaints the form and its child controls.
            this.Invalidate();
            this.Update();
            this.Refresh();
        }

        #endregion UI-Thread safe methods
        #endregion User defined Methods
    }
}
