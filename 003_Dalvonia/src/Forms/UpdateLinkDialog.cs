/*
 * Shows a dialog announcing a new version, with its layout loaded from an XML resource and an HTML
 * body that links to the update URL. The constructor must load the dialog before
 * InitializeComponent looks up the named controls, and must set themer first because the Later
 * button's styling reads it. Clicking the link opens the update URL only when it is an absolute
 * http or https address. Pressing Later or closing the window writes the current time to the
 * "info" file under the job folder's Update directory, and WhenLastPoppedUp reads that time back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;

using WX;


namespace Dalvonia.Forms
{
    public class UpdateLinkDialog : WinFormToWXAdapterDialog
    {
        /// <summary>
        /// Both bitmaps are loaded once for the type, when the class is first used.
        /// </summary>
        static Bitmap WARNING_BITMAP = WX.Xml.XmlResource.Get().LoadBitmap("WARNING.png");
        static Bitmap SUCCESS_BITMAP = WX.Xml.XmlResource.Get().LoadBitmap("Congrats_Icon.png");

        private BoxSizer m_StatusSizer = new BoxSizer(WX.Orientations.VERTICAL);
        private BackgroundWorker m_DownloaderWorker;
        private Gauge m_GaugeDownload;
        private AnimationCtrl m_animationInstalling;
        private StaticBitmap m_sbResult;
        private StaticText m_stStatus;
        private bool m_bUpdatedSuccessfully = false;

        /// <summary>
        /// Read-only view of m_bUpdatedSuccessfully, which starts false.
        /// </summary>
        public bool UpdateSuccessfullyThisSession
        {
            get { return m_bUpdatedSuccessfully; }
        }
        ManualResetEvent mre_InstallationFinished = new ManualResetEvent(false);

        private string _UpdatePath;
        private string _ParamPath;
        private string m_sProductName;
        //-------------------------------------
        // WX
        // Import Members
        WX.Panel ID_UP_PANEL_HEADER;
        StaticText lblUpdateTitle;
        WX.Panel ID_UP_PANEL_BODY;
        StaticBitmap ImgUpdate;
        StaticText lblUpdateInfo;
        WX.Html.HtmlWindow htmlBody;
        WX.Panel ID_UP_PANEL_FOOTER;
        StaticBitmap btnLater;
        Themer themer;
        //-------------------------------------
        // This method should be called after XmlResource has loaded the gui :)
        void InitializeUpdateLinkDialogComponent()
        {
            Window parent = this;

            // XrcCtrl finds each control by its resource name inside this dialog, so these lookups
            // only succeed after LoadDialog has built the controls.
            ID_UP_PANEL_HEADER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(parent, "ID_UP_PANEL_HEADER", typeof(WX.Panel));
            lblUpdateTitle = (StaticText)WX.Xml.XmlResource.XrcCtrl(parent, "lblUpdateTitle", typeof(StaticText));
            ID_UP_PANEL_BODY = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(parent, "ID_UP_PANEL_BODY", typeof(WX.Panel));

            ImgUpdate = (StaticBitmap)WX.Xml.XmlResource.XrcCtrl(parent, "ImgUpdate", typeof(StaticBitmap));
            lblUpdateInfo = (StaticText)WX.Xml.XmlResource.XrcCtrl(parent, "lblUpdateInfo", typeof(StaticText));
            htmlBody = (WX.Html.HtmlWindow)WX.Xml.XmlResource.XrcCtrl(parent, "htmlBody", typeof(WX.Html.HtmlWindow));

            ID_UP_PANEL_FOOTER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(parent, "ID_UP_PANEL_FOOTER", typeof(WX.Panel));
            btnLater = (StaticBitmap)WX.Xml.XmlResource.XrcCtrl(parent, "btnLater", typeof(StaticBitmap));
        }

        /// <summary>
        /// Binds the controls, fills the title and info text from resources, styles the Later
        /// button and subscribes the Click and Closing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.InitializeUpdateLinkDialogComponent();

            Settings settings = Settings.GetInstance();

            this.lblUpdateTitle.Text = GHelper.GetResourceString("UPDATE_TITLE", true);
            this.lblUpdateInfo.Text = GHelper.GetResourceString("UPDATE_MESSAGE_MAC", true);

            int edition = Convert.ToInt32(settings.GetValue(@"AppConfig:EditionMode", Settings.SettingsType.WITH_SECURE_ACTION));

            btnLater.Buttonize(themer.HoverColorOfBlackButton.BGC, true);
            this.btnLater.Click += new WX.EventListener(this.btnLater_Click);

            // To detect the event user closes the dialog with XX or Alt+F4, this event called
            this.Closing += new WX.EventListener(this.UpdateDialog_Closing);
        }

        public UpdateLinkDialog(Frame parent, string UpdatePath, string ParamPath)
        {
            // Must come before InitializeComponent, which reads themer.HoverColorOfBlackButton.
            themer = Themer.Get();

            bool ok = WX.Xml.XmlResource.Get().LoadDialog(this, parent, "UpdateLinkDialog");
            this.InitializeComponent();

            // Replaces whatever title the resource layout gave the dialog.
            this.Title = MainSmall.FORCED_DIALOG_TITLE;

            this._UpdatePath = UpdatePath;
            this._ParamPath = ParamPath;

            m_DownloaderWorker = new System.ComponentModel.BackgroundWorker();
            m_DownloaderWorker.DoWork += bw_DoWork;
            m_DownloaderWorker.ProgressChanged += OnUpdaterProgress;
            m_DownloaderWorker.RunWorkerCompleted += OnUpdaterFinished;
            // ProgressChanged and RunWorkerCompleted are raised through the synchronization
            // context that was current when the worker was started.
            m_DownloaderWorker.WorkerSupportsCancellation = true;
            m_DownloaderWorker.WorkerReportsProgress = true;

            Settings settings = Settings.GetInstance();
            // Branded builds show their configured product name, and all others show "Dalvonia".
            m_sProductName = settings._brandingVars.IsBranded ? settings._brandingVars.ProductName : "Dalvonia";

            string update_message_body = GHelper.GetResourceString("UPDATE_MESSAGE_BODY_HTML", true);
            string msg;
            // A null resource selects the built-in text; the resource template instead takes
            // product name as {0}, _ParamPath as {1} and _UpdatePath as {2}.
            if (update_message_body == null) // if resource file not included
                msg = string.Format("a new version is available :<br /> {0}<br /><br />" +
                        "please go to {1} <a href ='{2}'>website</a> to download", _ParamPath, m_sProductName, _UpdatePath);
            else
                msg = String.Format(update_message_body, m_sProductName, _ParamPath, _UpdatePath);
            htmlBody.SetPage(msg);
            

            // An id of -1 is the wx "any id" value, so any link click in htmlBody reaches
            // OnLinkClicked.
            this.htmlBody.EvtHtmlLinkClicked(-1, new WX.EventListener(this.OnLinkClicked));

            this.EvtInitDialog(new WX.EventListener(this.OnInitDlg));

            this.EvtClose(new WX.EventListener(this.OnClose));
        }

        void OnInitDlg(object sender, Event e)
        {
        }

        void OnLinkClicked(object sender, Event e)
        {
            Uri uri;
            if (Uri.TryCreate(this._UpdatePath, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }

        private void btnLater_Click(object sender, Event e)
        {
            UpdateLater();
        }

        /// <summary>
        /// To detect the event user closes the dialog with XX or Alt+F4
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UpdateDialog_Closing(object sender, Event e)
        {
            // Passes false because the window is already closing, and Skip lets the default close
            // handling go on.
            this.UpdateLater(false);
            e.Skip();
        }

        private void OnClose(object sender, Event e)
        {
            CloseEvent ev = e as CloseEvent;
           
            // Skip keeps the default close processing running after this handler.
            ev.Skip();
        }

        public void UpdateNow(bool bClose = true)
        {
            btnLater.Hide();

            // extract the installer file name from the update URL and append the version to it
            Uri uriResult1 = new Uri(_UpdatePath);
            String FileName1 = Path.GetFileNameWithoutExtension(uriResult1.LocalPath);
            FileName1 += "_" + _ParamPath + Path.GetExtension(uriResult1.LocalPath);
            string updateIn = System.IO.Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
            updateIn = System.IO.Path.Combine(updateIn, FileName1);
        }

        //manages and organizes the BackgroundWorker. 
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
        }
        
        //This function handles the percentage changed processing task.
        private void OnUpdaterProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e   )
        {
        }

        //The function that is called when the the download process is completed
        private void OnUpdaterFinished(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Shows the Later button again after UpdateNow hid it, and any exception here is
                // swallowed.
                btnLater.Show();
            }
            catch (System.Exception)
            {
            }
            
        }


        void Download(string url, string localPath)
        {
            Console.WriteLine("Downloading {0} to {1}", url, localPath);
        }
        //
        // returns the last time the user was prompted
        //
        public System.DateTime WhenLastPoppedUp()
        {
            // Same path that UpdateLater writes to.
            string dir = System.IO.Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
            string met_addr = System.IO.Path.Combine(dir, UPDATE_INFO_FILE_NAME);
            if (!System.IO.File.Exists(met_addr))
                return System.DateTime.Now.AddDays(-20); // to immediately popup

            var read_text = System.IO.File.ReadAllText(met_addr);
            // Parse uses the current culture, so it matches the text UpdateLater wrote only while
            // the culture is unchanged; it tolerates the trailing newline and throws
            // FormatException on text it cannot read.
            return System.DateTime.Parse(read_text);
        }

        private void UpdateLater(bool bNeedToClose = true)
        {
            string dir = System.IO.Path.Combine(Settings.GetInstance()._DalvoniaPaths.JobFolder, UPDATE_FOLDER_NAME);
            string met_addr = System.IO.Path.Combine(dir, UPDATE_INFO_FILE_NAME);
            // The default ToString keeps whole seconds and drops milliseconds.
            var text = System.DateTime.Now.ToString();
            try
            {
                // CreateDirectory does nothing when the folder exists, and CreateText overwrites
                // any earlier timestamp; any I/O failure is swallowed, so the dialog still closes
                // without recording the time.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(met_addr));
                System.IO.StreamWriter outputFile = System.IO.File.CreateText(met_addr);
                outputFile.WriteLine(text);
                outputFile.Close();
            }
            catch (System.Exception)
            {
            }

           
            // and close 
            if (bNeedToClose)
                this.Close();
        }

        public const string UPDATE_FOLDER_NAME = "Update";
        public const string UPDATE_INFO_FILE_NAME = "info";
    }
}
