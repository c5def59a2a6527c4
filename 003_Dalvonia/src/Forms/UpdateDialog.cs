/*
 * Shows a modal update prompt whose wording, icon and buttons depend on the configured update
 * level, and installs a macOS package either by handing it to open or by running the system
 * installer with administrator rights through osascript. The constructor loads the dialog layout
 * from an XML resource, binds and styles its controls, and prepares a BackgroundWorker. A second
 * install path builds a status area, then downloads the package over a hand-written HTTP/1.1
 * request in bw_DoWork and installs it. The worker reports Downloading, installing and
 * FinishedInstall states through ReportProgress, and OnUpdaterProgress routes them to the UI
 * thread, where a gauge, an animation, a result bitmap and status text are swapped in a status
 * sizer. Dismissing without a successful update writes the current time to an info file in the job
 * folder's update folder, and WhenLastPoppedUp reads it back.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Threading;

using WX;
using WX.Xml;

namespace Dalvonia.Forms
{
    /// <summary>
    /// The status controls used by the download path are created only by
    /// UpdateNow_Original_Download_then_install_on_UI. Until then m_GaugeDownload, m_stStatus,
    /// m_sbResult and m_animationInstalling stay null.
    /// </summary>
    public class UpdateDialog : WinFormToWXAdapterDialog
    {
        #region WXComponents
        /// <summary>
        /// Header, body and footer controls are bound by name in InitializeUpdateDialogComponent,
        /// so these names must match the ids in the UpdateDialog resource.
        /// </summary>
        Panel ID_UP_PANEL_HEADER;
        StaticText lblUpdateTitle;

        Panel ID_UP_PANEL_BODY;
        StaticBitmap ImgUpdate;
        StaticText lblUpdateInfo;
        Panel btnUpdateNow;
        StaticText sbUpdateNow;
        Panel btnUpdateOnRestart;
        StaticText sbUpdateOnRestart;
        StaticBitmap ImgWhatsNew;
        HyperlinkCtrl lnkWhatsNew;

        Panel ID_UP_PANEL_FOOTER;
        StaticBitmap btnLater;
        #endregion

        Themer themer = null;
        /// <summary>
        /// Runs bw_DoWork off the UI thread with cancellation and progress enabled; every progress
        /// report carries the shared TestObject as its UserState.
        /// </summary>
        BackgroundWorker m_DownloaderWorker;
        Gauge m_GaugeDownload;
        AnimationCtrl m_animationInstalling;
        StaticBitmap m_sbResult;
        StaticText m_stStatus;

        /// <summary>
        /// Each is loaded once, when the class is first used; FinishedInstallProgress switches the
        /// result bitmap between these two.
        /// </summary>
        static private WX.Bitmap WARNING_BITMAP = XmlResource.Get().LoadBitmap("WARNING.png");
        static private WX.Bitmap SUCCESS_BITMAP = XmlResource.Get().LoadBitmap("Congrats_Icon.png");

        /// <summary>
        /// Created with the dialog but filled with the gauge, animation, result bitmap and status
        /// text, and added to the body sizer, only by the download-then-install path.
        /// </summary>
        BoxSizer m_StatusSizer = new BoxSizer(WX.Orientations.Vertical);

        /// <summary>
        /// _UpdatePath is parsed as an absolute Uri by both install paths. _ParamPath serves as an
        /// XML file path in BuildUpdateString and as a file name suffix in the download path.
        /// </summary>
        string _UpdatePath;
        string _ParamPath;

        /// <summary>
        /// Matches any run of two or more backslashes, so a run of three in a path collapses to
        /// one.
        /// </summary>
        static readonly Regex _slashes = new Regex(@"[\\]{2,}", RegexOptions.Compiled);

        /// <summary>
        /// Folder under the job folder that holds downloaded packages and the info timestamp file;
        /// the whole folder is deleted after a failed install or when a successful update is
        /// dismissed.
        /// </summary>
        public const string UPDATE_FOLDER_NAME = "Update";// this is default , for Dalvonia 1
        public const string UPDATE_INFO_FILE_NAME = "info";// this is default , for Dalvonia 1

        /// <summary>
        /// Read by UpdateDialog_Closing: while false, closing stamps the creation time of the
        /// update target.
        /// </summary>
        bool bUpdateNow = false;
        /// <summary>
        /// Set from the worker's result in FinishedInstallProgress. It is exposed through
        /// UpdateSuccessfullyThisSession and chooses which branch UpdateLater takes.
        /// </summary>
        bool m_bUpdatedSuccessfully = false;
        /// <summary>
        /// Appears twice in the success message; a branded build shows its own product name.
        /// </summary>
        string m_sProductName = null;

        /// <summary>
        /// Chooses the texts, icon and visible buttons in InitializeComponent, and the link id
        /// opened by the what's-new link; it must be set before InitializeComponent runs.
        /// </summary>
        Configurations.UpdateLevel _updateLevel = Configurations.UpdateLevel.NoThanks;
        /// <summary>
        /// Signalled by the worker once the installer step has ended, before it reports
        /// FinishedInstall.
        /// </summary>
        System.Threading.ManualResetEvent mre_InstallationFinished = new ManualResetEvent(false);

        /// <summary>
        /// Order matters here: the resource dialog must be loaded and _updateLevel read before
        /// InitializeComponent, which binds controls and switches on the level. The paths are
        /// stored afterwards because only the click handlers and the worker need them.
        /// </summary>
        public UpdateDialog(Window parent, string UpdatePath, string ParamPath)
        {
            themer = Themer.Get();

            this.EvtInitDialog(OnInitDlg);

            // Creates the dialog and its child controls from the UpdateDialog resource so the
            // XrcCtrl lookups in InitializeUpdateDialogComponent can find them.
            bool r = XmlResource.Get().LoadDialog(this, parent, "UpdateDialog");
            this._updateLevel = Settings.GetInstance()._Configurations.updateLevel;
            InitializeComponent();
            Title = Dalvonia.Forms.MainSmall.FORCED_DIALOG_TITLE;
            btnLater.BackColor = Themer.COLOR_NAVIGATION_BTN_BLACK_BG;
            // Runs after InitializeComponent, so on Mac the restart button is hidden even for the
            // NoThanks level, which otherwise shows it.
            if (Platforms.Platform.IsMacRunning())
            {
                this.btnUpdateOnRestart.Hide();
            }

            this._UpdatePath = UpdatePath;
            this._ParamPath = ParamPath;

            // Only configured here; the worker is started later by the download-then-install path.
            m_DownloaderWorker = new BackgroundWorker();
            m_DownloaderWorker.WorkerSupportsCancellation = true;
            m_DownloaderWorker.WorkerReportsProgress = true;
            m_DownloaderWorker.DoWork += new DoWorkEventHandler(bw_DoWork);
            m_DownloaderWorker.ProgressChanged += new ProgressChangedEventHandler(OnUpdaterProgress);
            m_DownloaderWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnUpdaterFinished);

            Settings s = Settings.GetInstance();
            m_sProductName = s._brandingVars.IsBranded ? s._brandingVars.ProductName : "Dalvonia";


            this._updateLevel = Settings.GetInstance()._Configurations.updateLevel;

            // OnClose undoes the hiding and disabling done by the download path before the window
            // closes.
            this.EvtClose(OnClose);
        }

        void OnInitDlg(object sender, Event e)
        {
        }

        /// <summary>
        /// Shows btnLater and re-enables both update buttons, in case the download path hid or
        /// disabled them. Exceptions are only printed, so closing is never blocked by this handler.
        /// </summary>
        void OnClose(object sender, Event e)
        {
            try
            {
                if (this.btnLater != null) this.btnLater.Show();
                if (this.btnUpdateNow != null) this.btnUpdateNow.Enabled = true;
                if (this.btnUpdateOnRestart != null) this.btnUpdateOnRestart.Enabled = true;
                // Skip passes the close event on to default processing; without it the window
                // would not close.
                e.Skip();
            }
            catch (Exception ex)
            {
                Console.WriteLine("--- Exception while Closing Update dialog: {0}", ex);
            }
        }

        /// <summary>
        /// Returns the quoted update path, followed by a quoted parameter when one exists. The
        /// parameter comes from the Update/Param node of the XML file at _ParamPath, otherwise from
        /// the caller's outputParam. Example with backslash as the separator: update path C:/x//pkg
        /// and Param text quiet give "C:\x\pkg" "-quiet", quotes included.
        /// </summary>
        private string BuildUpdateString(ref string outputParam)
        {
            string ParamString_From_Xml = string.Empty;
            // Any failure to load or query the XML is swallowed, leaving ParamString_From_Xml
            // empty so the caller's outputParam stands.
            if (!string.IsNullOrEmpty(this._ParamPath))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(this._ParamPath);
                    XmlNode n = doc.SelectSingleNode("Update/Param");
                    if (n != null)
                        ParamString_From_Xml = n.InnerText;
                }
                catch (Exception ee)
                {
                }
            }

            // A non-empty XML value replaces whatever outputParam held on entry and gets a leading
            // dash if it lacks one, so quiet becomes -quiet.
            if (!string.IsNullOrEmpty(ParamString_From_Xml))
            {
                if (!ParamString_From_Xml.StartsWith("-"))
                {
                    ParamString_From_Xml = ParamString_From_Xml.Insert(0, "-");
                }
                outputParam = ParamString_From_Xml;
            }

            Settings s = Settings.GetInstance();

            // With no parameter, only the quoted path is returned.
            string outputUpdate = String.IsNullOrEmpty(outputParam) ? string.Format("\"{0}\"", this._UpdatePath)
                                                                  : string.Format("\"{0}\" \"{1}\"", this._UpdatePath, outputParam);

            // Where both separator characters are the same, as on Mac, this leaves the string
            // unchanged.
            outputUpdate = outputUpdate.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            // Collapses doubled backslashes, including any produced by the replacement above.
            outputUpdate = _slashes.Replace(outputUpdate, @"\");

            return outputUpdate;
        }

        /// <summary>
        /// Uses the non-silent open path and closes the dialog afterwards.
        /// </summary>
        void btnUpdateNow_Click(object sender, Event e)
        {
            UpdateNow(true, false);
        }

        void btnUpdateOnRestart_Click(object sender, Event e)
        {
            UpdateOnNextReboot();
        }

        /// <summary>
        /// Unless bUpdateNow is set, sets the creation time of the path returned by
        /// BuildUpdateString to now. Failures are ignored and Skip always runs, so closing proceeds
        /// either way.
        /// </summary>
        void UpdateDialog_Closing(object sender, Event e)
        {
            if (!bUpdateNow)
            {
                //  dialog is not closed because user Clicked Update button , we don't need to update last poppedup date
                string outputParam = string.Empty;
                string outputUpdate = this.BuildUpdateString(ref outputParam);
                if (!string.IsNullOrEmpty(outputUpdate) && File.Exists(outputUpdate))
                {
                    try
                    {
                        File.SetCreationTime(outputUpdate, DateTime.Now);
                    }
                    catch
                    {
                    }
                }
            }
            e.Skip();
        }

        /// <summary>
        /// True only after a download-path run whose installer exited with code 0 has been shown in
        /// FinishedInstallProgress.
        /// </summary>
        public bool UpdateSuccessfullyThisSession
        {
            get
            {
                return this.m_bUpdatedSuccessfully;
            }
        }

        /// <summary>
        /// XML_RESOURCE:UpdateDialog.xrc
        /// </summary>
        private void InitializeUpdateDialogComponent()
        {
            // Each lookup binds a field to the control of the same name in the dialog loaded by
            // LoadDialog, so this must run after the constructor loads it.
            this.ID_UP_PANEL_HEADER = (Panel)XmlResource.XrcCtrl(this, "ID_UP_PANEL_HEADER", typeof(Panel));
            this.lblUpdateTitle = (StaticText)XmlResource.XrcCtrl(this, "lblUpdateTitle", typeof(StaticText));

            this.ID_UP_PANEL_BODY = (Panel)XmlResource.XrcCtrl(this, "ID_UP_PANEL_BODY", typeof(Panel));
            this.ImgUpdate = (StaticBitmap)XmlResource.XrcCtrl(this, "ImgUpdate", typeof(StaticBitmap));
            this.lblUpdateInfo = (StaticText)XmlResource.XrcCtrl(this, "lblUpdateInfo", typeof(StaticText));
            this.btnUpdateNow = (Panel)XmlResource.XrcCtrl(this, "btnUpdateNow", typeof(Panel));
            this.sbUpdateNow = (StaticText)XmlResource.XrcCtrl(this, "sbUpdateNow", typeof(StaticText));
            this.btnUpdateOnRestart = (Panel)XmlResource.XrcCtrl(this, "btnUpdateOnRestart", typeof(Panel));
            this.sbUpdateOnRestart = (StaticText)XmlResource.XrcCtrl(this, "sbUpdateOnRestart", typeof(StaticText));
            this.ImgWhatsNew = (StaticBitmap)XmlResource.XrcCtrl(this, "ImgWhatsNew", typeof(StaticBitmap));
            this.lnkWhatsNew = (HyperlinkCtrl)XmlResource.XrcCtrl(this, "lnkWhatsNew", typeof(HyperlinkCtrl));

            this.ID_UP_PANEL_FOOTER = (Panel)XmlResource.XrcCtrl(this, "ID_UP_PANEL_FOOTER", typeof(Panel));
            this.btnLater = (StaticBitmap)XmlResource.XrcCtrl(this, "btnLater", typeof(StaticBitmap));

        }

        /// <summary>
        /// Binds the controls, then sets texts and icons by _updateLevel. NoThanks shows the
        /// restart and later buttons; Mandatory and ForcedOnRestart hide both and use the warning
        /// icon; other levels keep the resource defaults. The info label wraps at the body width
        /// minus 30 and the image width, so 400 and 64 give 306. Texts assigned after the switch
        /// replace those set inside it. The link row is hidden, and 37 is taken off the height, for
        /// edition mode 1 or brands without links. Finally the buttons are styled and the click and
        /// closing handlers attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.InitializeUpdateDialogComponent();
            Settings s = Settings.GetInstance();
            this.lblUpdateTitle.Text = GHelper.GetResourceString("UPDATE_TITLE", true);
            this.lblUpdateInfo.Text = GHelper.GetResourceString("UPDATE_MESSAGE", true);

            int maxUpdateDescSize = ID_UP_PANEL_BODY.Width - (30 + ImgUpdate.Width);
            this.lblUpdateInfo.Wrap(maxUpdateDescSize);

            switch (this._updateLevel)
            {
                case Configurations.UpdateLevel.NoThanks:
                    {
                        this.lblUpdateInfo.Text = GHelper.GetResourceString("UPDATE_MESSAGE", true);
                        this.btnUpdateOnRestart.Label = GHelper.GetResourceString("UPDATE_REBOOT", true);
                        btnLater.ToolTip = new WX.ToolTip(GHelper.GetResourceString("UPDATE_LATER", true));
                        this.ImgUpdate.Bitmap = (WX.Bitmap)Dalvonia.GHelper.GetResourceImage("UPDATE_BIG", this);
                        this.lnkWhatsNew.Label = GHelper.GetResourceString("IDS_WHATS_NEW", true);
                        this.btnUpdateOnRestart.Visible = true;
                        this.btnLater.Visible = true;
                        break;
                    }
                case Configurations.UpdateLevel.Mandatory:
                    {
                        this.lblUpdateInfo.Text = GHelper.GetResourceString("IDS_UPDATE_WARNING", true);
                        this.btnUpdateOnRestart.Visible = false;
                        this.btnLater.Visible = false;
                        this.ImgUpdate.Bitmap = (WX.Bitmap)Dalvonia.GHelper.GetResourceImage("WARNING", this);
                        this.lnkWhatsNew.Label = GHelper.GetResourceString("IDS_WHATS_NEW", true);
                        break;
                    }
                case Configurations.UpdateLevel.ForcedOnRestart:
                    {
                        this.lblUpdateInfo.Text = GHelper.GetResourceString("IDS_UPDATE_WARNING_2", true);
                        this.btnUpdateOnRestart.Visible = false;
                        this.btnLater.Visible = false;
                        this.ImgUpdate.Bitmap = (WX.Bitmap)Dalvonia.GHelper.GetResourceImage("WARNING", this);
                        this.lnkWhatsNew.Label = GHelper.GetResourceString("STREAM_MORE", true);
                        break;
                    }
            }

            int EditionMode = System.Convert.ToInt32(s.GetValue("AppConfig:EditionMode", Settings.SettingsType.Encrypted));
            if (EditionMode == 1 || (!Settings.GetInstance().IsShowLinkForBrand()))
            {
                this.lnkWhatsNew.Visible = false;
                this.ImgWhatsNew.Visible = false;
                this.Height -= 37; // height of lnkWhats visible;
            }

            sbUpdateNow.Text = GHelper.GetResourceString("UPDATE_NOW", true);
            sbUpdateOnRestart.Text = GHelper.GetResourceString("UPDATE_REBOOT", true);
            lnkWhatsNew.Label = GHelper.GetResourceString("IDS_WHATS_NEW", true);

            this.btnLater.Buttonize(themer.HoverColorOfBlackButton.BGC, true);
            this.btnUpdateNow.Buttonize(true, true, 110);
            this.btnUpdateOnRestart.Buttonize(true, true, 110);

            btnUpdateNow.Click += new EventListener(btnUpdateNow_Click);
            btnUpdateOnRestart.Click += new EventListener(btnUpdateOnRestart_Click);
            btnLater.Click += new EventListener(btnLater_Click);
            Closing += new EventListener(UpdateDialog_Closing);

            lnkWhatsNew.Click += new EventListener(lnkWhatsNew_LinkClicked);

            this.Layout();
        }

        /// <summary>
        /// ForcedOnRestart opens link id 358 and every other level opens 315, through LinkBuilder.
        /// </summary>
        private void lnkWhatsNew_LinkClicked(object sender, Event e)
        {
            LinkBuilder lb = LinkBuilder.GetInstance();
            lb.GoLinkId(this._updateLevel == Configurations.UpdateLevel.ForcedOnRestart ? 358 : 315, "");
        }

        void btnLater_Click(object sender, Event e)
        {
            this.UpdateLater();
        }

        /// <summary>
        /// Rejects paths containing a single quote, double quote or backslash, because the path is
        /// placed inside single quotes in a shell command, which sits inside escaped double quotes
        /// in the osascript argument. A null path passes.
        /// </summary>
        static void EnsureSafeForInstallerScript(string packagePath)
        {
            if (packagePath != null && packagePath.IndexOfAny(new char[] { '\'', '"', '\\' }) >= 0)
                throw new ArgumentException("Package path contains characters that are not allowed in the installer command");
        }

        /// <summary>
        /// Installs straight from _UpdatePath. Silent mode runs the installer with administrator
        /// rights through osascript; otherwise the package is handed to open. Both wait for the
        /// child process to exit. Any exception, including a _UpdatePath that is not an absolute
        /// Uri, is logged, and the dialog still closes when bClose is true.
        /// </summary>
        public void UpdateNow(bool bClose = true, bool bSilent = false)
        {
            try
            {
                Uri helper = new Uri(_UpdatePath);
                string UpgradeFileName = Path.GetFileNameWithoutExtension(helper.LocalPath);
                UpgradeFileName = UpgradeFileName + "_" + _ParamPath + Path.GetExtension(helper.LocalPath);
                string LocalPath = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
                LocalPath = Path.Combine(LocalPath, UpgradeFileName);
                string upgradeFilePath = LocalPath;
                // The launched path is _UpdatePath itself, not the job-folder path built above.
                upgradeFilePath = this._UpdatePath;
                Process p;

                if (bSilent)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("UpdateDialog::UpdateNow , Silent is True. So Use Apple script to install silently after Poping Authenticatino dialog");
                    // Throws before anything is launched when the path holds a quote or backslash;
                    // the catch below logs it.
                    EnsureSafeForInstallerScript(upgradeFilePath);
                    string Arguments = "installer -pkg '" + upgradeFilePath + "' -target /";
                    // The quoting nests three levels deep; /tmp/a.pkg gives -e "do shell script
                    // \"installer -pkg '/tmp/a.pkg' -target /\" with administrator privileges".
                    p = Process.Start(@"osascript", "-e \"do shell script \\\"" + Arguments + "\\\" with administrator privileges\"");
                    System.Console.WriteLine("Wait for installation process to exit");
                    // Blocks the calling thread, which is the UI thread when reached from a click,
                    // until the password prompt and the installer finish.
                    p.WaitForExit();
                    System.Console.WriteLine(@"osascript", @"-e ""do shell script \""" + Arguments + "\\\" with administrator privileges\"");
                }
                else
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("UpdateDialog::UpdateNow , Silent is False. So, Open the Package at " + upgradeFilePath + ", and wait for exit... ");
                    // open returns once the package has been handed to the installer app, so
                    // WaitForExit here does not wait for the installation itself.
                    ProcessStartInfo startInfo = new ProcessStartInfo(@"open", "\"" + upgradeFilePath + "\"");
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    startInfo.RedirectStandardOutput = true;
                    startInfo.RedirectStandardError = true;
                    StreamReader OutputReader = null;
                    StreamReader ErrorReader = null;

                    p = Process.Start(startInfo);
                    p.WaitForExit();

                    OutputReader = p.StandardOutput;
                    if (p.ExitCode != 0)
                        Console.WriteLine("Arguments: " + startInfo.Arguments);


                }

                // ExitCode is read before Close, because Close releases the process.
                int exitCode = p.ExitCode;
                p.Close();
                Console.WriteLine("Process Has Exited with Code at UpdateNow: {0}", exitCode);

            }
            catch (Exception ee)
            {
                Console.WriteLine("-- Exception while trying to start Restore App : {0}", ee);
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed executing update file");
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Exception: ", ee);
            }

            if (bClose)
                this.Close();
        }

        

        // It doesnt block UI thread for the installation to be finished on UI thread, 
        // User can Minimize or Restore Dalvonia while Installation is progressing
        public void UpdateNow_Original_Download_then_install_on_UI(bool bClose = true, bool bSilent = false)
        {
            // Only logs which thread made the call; the method changes controls directly, so it
            // must run on the UI thread.
            if (!this.InvokeRequired)
            {
                Console.WriteLine("UpdateNow, Progress Called in GUI Thread");
            }
            else
            {
                Console.WriteLine("UpdateNow, Seems that Progress Called in a WORKER Thread, GUI access is prohibited !!!");
            }

            // Hide
            this.btnLater.Hide();

            // Disable
            this.btnUpdateNow.Disable();
            // OnClose shows btnLater and re-enables both buttons again.
            this.btnUpdateOnRestart.Disable();

            Uri helper = new Uri(_UpdatePath);
            string UpgradeFileName = Path.GetFileNameWithoutExtension(helper.LocalPath);
            UpgradeFileName = UpgradeFileName + "_" + _ParamPath + Path.GetExtension(helper.LocalPath);
            string LocalPath = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
            LocalPath = Path.Combine(LocalPath, UpgradeFileName);

            //////////InitProgressArea and Add Gauge & StatusString /////////
            Sizer s = this.btnUpdateNow.ContainingSizer;
            // The status area goes into the sizer that holds btnUpdateNow; without that sizer no
            // status controls are built.
            if (s == null)
            {
                Console.WriteLine("Sizer of Panel Body is NULL...\n\n\n");
            }
            else
            {
                // Range 100, so the worker's percentages map straight onto Value.
                this.m_GaugeDownload = new Gauge(ID_UP_PANEL_BODY, 100, WX.Window.WxDefaultPosition, WX.Window.WxDefaultSize, WindowStyles.Gauge_ProgressBar);

                // Create Static Text
                m_stStatus = new StaticText(ID_UP_PANEL_BODY, "");

                // Create Animation Object
                Settings settings = Settings.GetInstance();
                // The loader animation comes from Res/Loader.gif under the root directory.
                string loadingGIFPath = Path.Combine(settings._DalvoniaPaths.RootDirectory, Path.Combine("Res", "Loader.gif"));
                Console.WriteLine("Loader : {0}", loadingGIFPath);
                WX.Animation downloadingGif = new WX.Animation(WX.wxString.SafeNew(loadingGIFPath), WX.AnimationType.Gif);
                if (downloadingGif != null)
                {
                    m_animationInstalling = new AnimationCtrl(ID_UP_PANEL_BODY, downloadingGif);
                }
                else
                {
                    Console.WriteLine("Error : cannot load loader.gif into Animation Object");
                }

                // Create SuccessBitmap
                m_sbResult = new StaticBitmap(ID_UP_PANEL_BODY, SUCCESS_BITMAP);
                m_sbResult.Bitmap = SUCCESS_BITMAP;

                // Setup Status Sizer
                m_StatusSizer.Add(m_GaugeDownload,
                    0,
                    SizerFlags.Expand | SizerFlags.Align_Center_Vertical,
                    0);
                // The animation is added and started here but hidden below; only
                // InstallingProgress shows it.
                if (m_animationInstalling != null)
                {
                    m_StatusSizer.Add(m_animationInstalling,
                        0,
                        SizerFlags.Border_All | SizerFlags.Align_Center_Horizontal,
                        10);
                    m_animationInstalling.Play();
                }
                m_StatusSizer.Add(m_sbResult,
                    0,
                    SizerFlags.Border_All | SizerFlags.Align_Center_Horizontal,
                    10);

                // Proportion 1 lets the status text take the remaining height of the status sizer.
                m_StatusSizer.Add(m_stStatus,
                    1,
                    SizerFlags.Border_All | SizerFlags.Align_Center,
                    10);

                // At first only the gauge and status text are visible; FinishedInstallProgress
                // reveals the result bitmap.
                if (m_animationInstalling != null) m_StatusSizer.Hide(m_animationInstalling);
                m_StatusSizer.Hide(this.m_sbResult);

                m_StatusSizer.Layout();

                // Change BodySizer
                s.Add(m_StatusSizer,
                    1,
                    SizerFlags.Border_All | SizerFlags.Expand,
                    10);
                // Both the body sizer and the panel are laid out again so the new rows appear at
                // once.
                s.Layout();
                this.ID_UP_PANEL_BODY.Layout();
            }
            //////////

            //////// Start Worker to: 1) Download , 2) Install .////////
            this.m_stStatus.Text = "Downloading";
            this.m_StatusSizer.Layout();

            // This one object goes to the worker as its argument and comes back with every
            // progress report. Its ProgressState tells OnUpdaterProgressInUIThread which view to
            // show.
            TestObject to = new TestObject()
            {
                ProgressState = TestObject.State.Downloading,
                DonwloadedFilePath = LocalPath,
                PKG_URL = _UpdatePath
            };
            // A request made while a run is in progress is dropped, so a second click does not
            // start a second download.
            if (!m_DownloaderWorker.IsBusy)
            {
                // The parameter of RunWorkerAsync will pass to the Worker
                m_DownloaderWorker.RunWorkerAsync(to);
            }
        }

        #region Download
        /// <summary>
        /// Runs on the worker thread. It downloads the package unless a file of the advertised size
        /// already sits at the destination, then installs it through osascript and the installer.
        /// It reports Downloading percentages, then installing at 0, then FinishedInstall at 100.
        /// An exception before the install step, such as a refused connection or a missing
        /// Content-Length, ends the run without installing.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TestObject to = e.Argument as TestObject;
            string destinationFile = to.DonwloadedFilePath;
            string url = to.PKG_URL;
            Uri helper = new Uri(url);

            // Starts the Downloading state at 0 so the gauge begins empty.
            m_DownloaderWorker.ReportProgress(0, to);

            // Connects to port 80 of the URL's host whatever the URL's scheme or port, and sends a
            // hand-written request for its path.
            TcpClient client = new TcpClient(helper.Host, 80);
            if (client.Connected)
            {
                NetworkStream stream = client.GetStream();
                string file = Path.GetFileName(helper.LocalPath);
                // Connection: close makes the server end the stream after the body, so a read of 0
                // also ends the copy loop below.
                string get = "GET " + helper.LocalPath + " HTTP/1.1\r\nHost: " + helper.Host + "\r\nUser-Agent: Dalvonia\r\nConnection: close\r\n\r\n";

                byte[] array = Encoding.Default.GetBytes(get);
                stream.Write(array, 0, array.Length);

                // ReadHeaders consumes bytes up to the blank line, leaving the stream at the first
                // body byte.
                string headers = ReadHeaders(stream);
                WebHeaderCollection webheader = ParseHeaders(headers);
                string sContentLength = webheader["Content-Length"];

                // A reply without Content-Length, for example a chunked one, throws here and ends
                // the run without installing.
                if (sContentLength == null) throw new Exception("Invalid server response");

                long cLength_From_Headers = long.Parse(sContentLength);
                long FileLenght = cLength_From_Headers;
                Console.WriteLine("* Download file size : {0}", FileLenght);

                //> Check Existence
                bool fileExists = File.Exists(destinationFile);
                bool fileSizeIsSame = false;
                if (fileExists)
                {
                    FileInfo fInfo = new FileInfo(destinationFile);
                    long actualFileLength = fInfo.Length;
                    Console.WriteLine("Found Upgrade File with Size in Bytes: {0}", actualFileLength);
                    // A file whose size equals Content-Length counts as already downloaded and is
                    // reused without fetching it again.
                    fileSizeIsSame = (actualFileLength == FileLenght);
                }
                if (!fileExists || !fileSizeIsSame)
                {
                    //> Download
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationFile));
                    // FileMode.Create truncates any partial or mismatched earlier file.
                    FileStream outStream = System.IO.File.Open(destinationFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    byte[] buffer = new byte[1024 * 1024];
                    int sum = 0;
                    int num = 0;
                    // Starting at 100 makes the first computed percentage differ from it, so that
                    // percentage is always reported; it is below 100 because a complete download
                    // breaks out earlier.
                    int last_percentage = 100;
                    do
                    {
                        num = stream.Read(buffer, 0, buffer.Length);

                        outStream.Write(buffer, 0, num);
                        sum += num;
                        // 2 possiblities: a) Not equal , b) Actually Equal
                        // 1) Check if Cancelled
                        // 2) Report Progress
                        if (sum >= FileLenght)
                        {
                            // Stops once Content-Length bytes have been written.
                            break;
                        }

                        if (m_DownloaderWorker.CancellationPending)
                        {
                            // After the break, the file and stream are closed and execution
                            // continues to the install step.
                            e.Cancel = true;
                            break;
                        }


                        // Example: 3145728 bytes of a 12582912-byte package gives 314572800 /
                        // 12582912 = 25. Later chunks report only when the integer percentage
                        // changes.
                        int tmp_per = (int)(((float)(sum * 100.0) / (float)(FileLenght)));
                        if (tmp_per != last_percentage)
                        {
                            m_DownloaderWorker.ReportProgress(tmp_per, to);
                            last_percentage = tmp_per;
                        }
                    } while (num > 0);

                    outStream.Close();
                    stream.Close();

                    // The final 100 fills the gauge even when the last chunk ended the loop before
                    // being reported.
                    m_DownloaderWorker.ReportProgress(100, to);
                    Console.WriteLine("File Downloaded successfully ( {0} / {1} ).", sum, cLength_From_Headers);
                }
                else
                {
                    Console.WriteLine("Setup is already downloaded. install...");
                }
            }
            else
            {
                Console.WriteLine("Couldn't connect to server!");
            }

            // Now Install it
            to.ProgressState = TestObject.State.installing;
            // Switching to installing makes the UI hide the gauge and show the animation.
            m_DownloaderWorker.ReportProgress(0, to);
            to.InstallationSucceeded = false;
            try
            {
                // The destination path includes _ParamPath; a quote or backslash in it throws, and
                // the catch records a failed install.
                EnsureSafeForInstallerScript(destinationFile);
                string Arguments = "installer -pkg '" + destinationFile + "' -target /";
                Process pr = Process.Start(@"osascript", "-e \"do shell script \\\"" + Arguments + "\\\" with administrator privileges\"");
                System.Console.WriteLine("Wait for installation process to exit");
                pr.WaitForExit();
                int exitCode = pr.ExitCode;
                Console.WriteLine("Process Has Exited with Code at bw_DoWork: {0}", exitCode);
                // Only exit code 0 counts as a successful install.
                to.InstallationSucceeded = (exitCode == 0);

            }
            catch (Exception ee)
            {
                Console.WriteLine("-- Exception while trying to start Restore App : {0}", ee);
                to.InstallationSucceeded = false;
            }

            Console.WriteLine("Declare Installation Finished...");
            mre_InstallationFinished.Set();
            mre_InstallationFinished.WaitOne();
            // FinishedInstall with 100 makes the UI show the result icon and message.
            to.ProgressState = TestObject.State.FinishedInstall;
            m_DownloaderWorker.ReportProgress(100, to);

            // Handed to RunWorkerCompleted, where OnUpdaterFinished reads it.
            e.Result = to;
        }

        /// <summary>
        /// Marshals progress to the UI thread when it is raised elsewhere. Invoke finds the target
        /// by name, so the string must match OnUpdaterProgressInUIThread exactly.
        /// </summary>
        void OnUpdaterProgress(object sender, ProgressChangedEventArgs e)
        {
            TestObject to = e.UserState as TestObject;
            int progressPercentage = e.ProgressPercentage;

            if (this.InvokeRequired)
            {
                // out of UI thread
                try
                {
                    Invoke("OnUpdaterProgressInUIThread", new object[] { to, progressPercentage });
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                // in UI Thread
                this.OnUpdaterProgressInUIThread(to, progressPercentage);
            }
        }

        /// <summary>
        /// Dispatches on the state the worker last set. Exceptions from control updates are printed
        /// and swallowed, so a progress event does not break the dialog.
        /// </summary>
        void OnUpdaterProgressInUIThread(TestObject to, int progressPercentage)
        {
            try
            {
                switch (to.ProgressState)
                {
                    case TestObject.State.Downloading:
                        DownloadingProgress(progressPercentage);
                        break;

                    case TestObject.State.installing:
                        InstallingProgress(to);
                        break;

                    case TestObject.State.FinishedInstall:
                        FinishedInstallProgress(to);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception eee)
            {
                System.Console.WriteLine("Exception happened in OnUpdaterProgress : {0}", eee);
            }
            catch
            {
            }

        }

        private void DownloadingProgress(int percentage)
        {
            System.Console.WriteLine("\t\tDownload Percentage : {0}", percentage);
            // The gauge is null when the status area was never built, because btnUpdateNow had no
            // containing sizer.
            if (m_GaugeDownload != null)
                m_GaugeDownload.Value = percentage;
        }

        /// <summary>
        /// Hides the gauge and result bitmap and shows the animation, which has been playing hidden
        /// since the status area was set up.
        /// </summary>
        private void InstallingProgress(TestObject to)
        {
            this.m_stStatus.Text = "Installing";

            m_StatusSizer.Hide(m_GaugeDownload);
            m_StatusSizer.Hide(m_sbResult);
            if (m_animationInstalling != null)
            {
                bool b = m_animationInstalling.IsPlaying;
                m_StatusSizer.Show(m_animationInstalling, true);
            }

            m_StatusSizer.Layout();
        }

        /// <summary>
        /// Stops and hides the animation and stores the outcome in m_bUpdatedSuccessfully. It then
        /// shows either a restart message naming the product twice with the success icon, or a
        /// failure message with the warning icon. On failure the whole Update folder is deleted,
        /// including the package and the info timestamp file, so a later run downloads again.
        /// </summary>
        private void FinishedInstallProgress(TestObject to)
        {
            if (m_animationInstalling != null)
            {
                Console.WriteLine("Stop Showing installing ...");
                m_animationInstalling.Stop();
                m_StatusSizer.Hide(m_animationInstalling);
            }

            m_StatusSizer.Show(m_sbResult, true);
            this.m_bUpdatedSuccessfully = to.InstallationSucceeded;
            if (to.InstallationSucceeded)
            {
                string displayUpdateFinishMessage = string.Format("{0} has been updated successfully. Please restart {1} to take effect.", this.m_sProductName, this.m_sProductName);
                this.m_stStatus.Text = displayUpdateFinishMessage;
                this.m_sbResult.Bitmap = SUCCESS_BITMAP;
            }
            else
            {
                this.m_stStatus.Text = "Dalvonia update has been failed! ";
                this.m_sbResult.Bitmap = WARNING_BITMAP;
                // Since Update was Failed to Explicit try to do something more here is necessary
                // So Delete Folder of update
                try
                {
                    string LocalPath = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
                    // Recursive delete; errors such as a missing folder are only printed.
                    System.IO.Directory.Delete(LocalPath, true);
                }
                catch (Exception ee)
                {
                    System.Console.WriteLine("--- Exception while trying to reset Update downloads : \n {0}", ee);
                }
            }
            //////////

            m_sbResult.Show();
            System.Console.WriteLine("\n\nInstallation Finished.\n");

            m_StatusSizer.Layout();
            this.ID_UP_PANEL_BODY.Layout();
        }

        /// <summary>
        /// Runs after the worker ends by success, cancellation or exception. btnLater is shown
        /// first, so the user can still leave when reading e.Result throws for a failed run.
        /// </summary>
        private void OnUpdaterFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                btnLater.Show();
                TestObject to = e.Result as TestObject;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Performs the same socket download as bw_DoWork, without progress reports, cancellation
        /// or the existing-file check.
        /// </summary>
        void Download(string url, string localPath)
        {
            Console.WriteLine("Downloading {0} to {1}", url, localPath);
            Uri helper = new Uri(url);
            Console.WriteLine("Client starts... for host {0}", helper.Host);

            TcpClient client = new TcpClient(helper.Host, 80);
            if (client.Connected)
            {
                NetworkStream stream = client.GetStream();
                string file = Path.GetFileName(helper.LocalPath);
                string get = "GET " + helper.LocalPath + " HTTP/1.1\r\nHost: " + helper.Host + "\r\nUser-Agent: Dalvonia\r\nConnection: close\r\n\r\n";

                byte[] array = Encoding.Default.GetBytes(get);
                stream.Write(array, 0, array.Length);

                string headers = ReadHeaders(stream);
                WebHeaderCollection webheader = ParseHeaders(headers);
                string strCl = webheader["Content-Length"];

                if (strCl == null) throw new Exception("Invalid server response");

                long cLength_From_Headers = long.Parse(strCl);
                long cLength_From_File = cLength_From_Headers;
                Console.WriteLine("* Download file size : {0}", cLength_From_File);

                Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                FileStream outStream = System.IO.File.Open(localPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None);
                byte[] buffer = new byte[1024 * 1024];
                int sum = 0;
                int num = 0;
                do
                {
                    num = stream.Read(buffer, 0, buffer.Length);

                    outStream.Write(buffer, 0, num);
                    sum += num;
                    // Stops at Content-Length bytes, or when the server closes the connection and
                    // a read returns 0.
                    if (sum >= cLength_From_File)
                    {
                        break;
                    }
                } while (num > 0);

                outStream.Close();
                stream.Close();
                Console.WriteLine("File Downloaded successfully ( {0} / {1} ).", sum, cLength_From_Headers);
            }
        }

        /// <summary>
        /// Reads one byte at a time until the text ends with a blank line (CRLF CRLF) and returns
        /// all of it, status line included. Each idle poll sleeps 100 ms, and any byte received
        /// resets the count, so 500 idle polls in a row (about 50 seconds) end the read. That
        /// timeout, and any other error in the loop, ends in a WebException.
        /// </summary>
        string ReadHeaders(NetworkStream stream)
        {
            string result = "";
            int i = 0;
            try
            {
                while (i < 500)
                {
                    if (stream.DataAvailable)
                    {
                        byte[] array = new byte[1];
                        int num = stream.Read(array, 0, 1);
                        result += Encoding.UTF8.GetString(array, 0, num);

                        if (result.EndsWith("\r\n\r\n"))
                        {
                            return result;
                        }

                        i = 0;
                    }
                    else
                    {
                        i++;
                        System.Threading.Thread.Sleep(100);
                    }
                }
                throw new WebException("Network read for headers timed out");
            }
            catch (Exception e)
            {

            }
            throw new WebException("Network read for headers timed out 2");
        }

        /// <summary>
        /// Splits the header text on LF and keeps lines that contain a colon. The text before the
        /// first colon becomes the name, and the text between the first and second colon, trimmed,
        /// becomes the value; trimming also drops the trailing CR. Content-Length: 2048 therefore
        /// yields 2048, while the colon-free status line is skipped. A failed Add is printed and
        /// that line is skipped.
        /// </summary>
        WebHeaderCollection ParseHeaders(string headers)
        {
            WebHeaderCollection header = new WebHeaderCollection();

            string[] lines = headers.Split("\n".ToCharArray());
            foreach (string line in lines)
            {
                if (line.Contains(":"))
                {
                    string[] split = line.Split(":".ToCharArray());
                    try
                    {
                        header.Add(split[0], split[1].Trim());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("--- Exception happened while parsing http headers : {0} ", e.Message);
                    }
                }
            }

            return header;
        }
        #endregion
        void UpdateOnNextReboot()
        {
        }

        /// <summary>
        /// Carries state between the UI and the worker. PKG_URL and DonwloadedFilePath are set by
        /// the UI before the run. The worker writes ProgressState and sets InstallationSucceeded
        /// before it reports FinishedInstall.
        /// </summary>
        class TestObject
        {
            public enum State
            {
                Downloading,
                installing,
                FinishedInstall
            }

            public State ProgressState { get; set; }
            public string PKG_URL { get; set; }
            public string DonwloadedFilePath { get; set; }
            public bool InstallationSucceeded { get; set; }
        }

        /// <summary>
        /// Reads the time UpdateLater wrote to the info file and parses it with the current
        /// culture, matching how it was written. Throws when the file is missing, for instance
        /// after the Update folder was deleted, or when its text does not parse.
        /// </summary>
        public DateTime WhenLastPoppedUp()
        {
            // Prepare path of needed helper file , Read from file , tmp_When_Was_Last_Popped_Up
            string upgradeFolder = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UpdateDialog.UPDATE_FOLDER_NAME);
            string last_popped_up_file = Path.Combine(upgradeFolder, UpdateDialog.UPDATE_INFO_FILE_NAME);

            string now_string = System.DateTime.Now.ToString();
            string before = File.ReadAllText(last_popped_up_file);
            DateTime tmp_When_Was_Last_Popped_Up = System.DateTime.Parse(before);
            return tmp_When_Was_Last_Popped_Up;
        }
        /// <summary>
        /// After a successful install, dismissing deletes the Update folder. Otherwise it writes
        /// the current local time to the info file for WhenLastPoppedUp. Both branches ignore file
        /// errors and end the modal loop.
        /// </summary>
        void UpdateLater(bool bNeedToClose = true)
        {
            if (this.m_bUpdatedSuccessfully)
            {
                System.Console.WriteLine("Update Later ...");

                // Delete Folder
                try
                {
                    string LocalPath = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
                    System.IO.Directory.Delete(LocalPath, true);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Prepare path of needed helper file , Write to file , tmp_When_Was_Last_Popped_Up
                string upgradeFolder = Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
                string last_popped_up_file = Path.Combine(upgradeFolder, UPDATE_INFO_FILE_NAME);

                string now_string = System.DateTime.Now.ToString();

                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(last_popped_up_file));
                    // CreateText overwrites the file, so it holds only the latest dismissal time.
                    StreamWriter sw = File.CreateText(last_popped_up_file);
                    sw.WriteLine(now_string);
                    sw.Close();
                }
                catch (Exception)
                {
                }
            }

            // Id_Cancel is returned whichever branch ran.
            this.EndModal(ShowModalResults.Id_Cancel);
        }

    }
}
