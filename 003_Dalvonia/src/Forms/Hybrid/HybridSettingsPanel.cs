/*
 * Builds a settings panel for hybrid backup from an XML resource, filling in its controls' text,
 * theme colours and event handlers, and keeping their enabled state tied to the two check boxes.
 * LoadHybridSettings copies the stored configuration into the controls. SaveHybridSettings checks
 * the chosen folder and the size limit, asks the user to confirm moves, and writes the
 * configuration back. It also reports whether the backup must restart and whether the hybrid
 * database must be deleted. That restart runs on a worker thread, and work is handed back to the
 * UI thread by posting an event that names a private method of this panel; the posted event
 * handler then calls that method through reflection.
 */
using System;
using System.Drawing;
using System.Linq;
using WX;
using WX.Xml;
using Dalvonia.BackupManager;
using System.Text.RegularExpressions;
using DalvoniaSharedLib;

namespace Dalvonia.Forms.Hybrid
{
    internal class HybridSettingsPanel : Panel
    {
        /// <summary>
        /// Minimum size is 100 GB  
        /// </summary>
        private int _MinimumLimit = 100;
        /// <summary>
        /// Read only when the panel is shown, so a change made while the panel is already visible
        /// shows up on the next show event.
        /// </summary>
        private bool _allowReindex = true;
        public bool AllowReIndex { get { return _allowReindex; } set { _allowReindex = value; } }
        
        /// <summary>
        /// Matches any character that is not an ASCII digit, so replacing with "" keeps digits
        /// only; for example "12a3" becomes "123".
        /// </summary>
        private Regex Licrgx = new Regex("[^0-9]");
        /// <summary>
        /// Guards against re-entry, because the text-changed handler sets txtSize.Value, which can
        /// raise the same change event again.
        /// </summary>
        private bool processingSizeLimit = false;
        /// <summary>
        /// The size text as it stood after the last pass of the text-changed handler, used to
        /// recognise a single deleted character.
        /// </summary>
        private String previousHybLimitText = String.Empty;

        /// <summary>
        /// Captured once at construction; the check-box handlers call Themer.Get() again instead of
        /// using this field.
        /// </summary>
        private Themer themer;
        /// <summary>
        /// Cached so CloseDialog does not build a new delegate each time it posts itself.
        /// </summary>
        private CloseDialogDelegate _delClose = null;

        /// <summary>
        /// Only the delegate's Method.Name reaches the UI thread, so it must name a non-public
        /// instance method of this panel.
        /// </summary>
        private delegate void CloseDialogDelegate(bool InvokeRequired);

        #region vars
        /// <summary>
        /// Created on first use in btnBrowseHybrid_Click and then reused for later browses.
        /// </summary>
        WX.DirDialog folderBrowserDialog1 = null;
        #endregion

        #region accesors
        // header
        Panel ID_SO_PANEL_BODY;
        StaticText lblHybridHeader;
        // Info
        StaticText lblInfo;
        HyperlinkCtrl lnkMoreHybridInfo;
        // enable hybrid
        CheckBox ckbEnableHybridBackup;
        // filters & location
        HyperlinkCtrl linkHybridFilters;
        StaticText lblHybridLocationInfo;
        TextCtrl txtHybridLocation;
        Panel btnHybridBrowse; StaticText sbHybridBrowse;
        // hybrid size limit
        CheckBox ckbHybridLimitSize;
        StaticText lblHybridLimitSizeInfo;
        TextCtrl txtSize; StaticText lblHybridGB;
        // re-Index button
        Panel btnReIndex; StaticText sbReIndex;
        #endregion
        /// <summary>
        /// Resolves each named child control from the loaded panel. The panel must already be
        /// loaded into this, or the lookups have nothing to find.
        /// </summary>
        private void InitializepnlHybridSettingsComponent()
        {
            ID_SO_PANEL_BODY = (Panel)XmlResource.XrcCtrl(this, "ID_SO_PANEL_BODY", typeof(Panel));
            lblHybridHeader = (StaticText)XmlResource.XrcCtrl(this, "lblHybridHeader", typeof(StaticText));
            lblInfo = (StaticText)XmlResource.XrcCtrl(this, "lblInfo", typeof(StaticText));
            lnkMoreHybridInfo = (HyperlinkCtrl)XmlResource.XrcCtrl(this, "lnkMoreHybridInfo", typeof(HyperlinkCtrl));
            ckbEnableHybridBackup = (CheckBox)XmlResource.XrcCtrl(this, "ckbEnableHybridBackup", typeof(CheckBox));
            linkHybridFilters = (HyperlinkCtrl)XmlResource.XrcCtrl(this, "linkHybridFilters", typeof(HyperlinkCtrl));
            lblHybridLocationInfo = (StaticText)XmlResource.XrcCtrl(this, "lblHybridLocationInfo", typeof(StaticText));
            txtHybridLocation = (TextCtrl)XmlResource.XrcCtrl(this, "txtHybridLocation", typeof(TextCtrl));
            btnHybridBrowse = (Panel)XmlResource.XrcCtrl(this, "btnHybridBrowse", typeof(Panel));
            sbHybridBrowse = (StaticText)XmlResource.XrcCtrl(this, "sbHybridBrowse", typeof(StaticText));
            ckbHybridLimitSize = (CheckBox)XmlResource.XrcCtrl(this, "ckbHybridLimitSize", typeof(CheckBox));
            lblHybridLimitSizeInfo = (StaticText)XmlResource.XrcCtrl(this, "lblHybridLimitSizeInfo", typeof(StaticText));
            txtSize = (TextCtrl)XmlResource.XrcCtrl(this, "txtSize", typeof(TextCtrl));
            lblHybridGB = (StaticText)XmlResource.XrcCtrl(this, "lblHybridGB", typeof(StaticText));
            btnReIndex = (Panel)XmlResource.XrcCtrl(this, "btnReIndex", typeof(Panel));
            sbReIndex = (StaticText)XmlResource.XrcCtrl(this, "sbReIndex", typeof(StaticText));
        }

        /// <summary>
        /// Created on the first re-index and reused afterwards.
        /// </summary>
        HybridReindexProgress m_dlgHybridReindexProgress;
        /// <summary>
        /// Created on the first click of the filters link and reused afterwards.
        /// </summary>
        HybridFilters filtersDialog;

        public HybridSettingsPanel(Window parent)
        {
            this.themer = Themer.Get();
            // Loads the panel's layout into this before InitializeComponent runs, because that
            // method looks up the controls by name.
            bool panelLoaded = XmlResource.Get().LoadPanel(this, parent, "pnlHybridSettings");
            this.InitializeComponent();
            // The show handler applies AllowReIndex each time the panel becomes visible.
            AddEventListener(Event.EvtIdShow, new EventListener(HybridSettings_Shown));

            //Event handler for handling UpdateDataSelectionUIEvent<String>.
            AddEventListener(UpdateDataSelectionUIEvent<String>.EVT_ID, new EventListener(OnPostedEventTriggered));
        }

        /// <summary>
        /// Runs on the UI thread when an event posted by Invoke is processed. It looks up a
        /// non-public instance method whose name is the event key. A method that takes no
        /// parameters is called with none; any other is called with a single argument, the event's
        /// associated data. An unknown name does nothing, and any exception from the lookup or the
        /// call is swallowed.
        /// </summary>
        private void OnPostedEventTriggered(object sender, Event evt)
        {
            try
            {
                UpdateDataSelectionUIEvent<String> myEvent = evt as UpdateDataSelectionUIEvent<String>;
                if (myEvent == null) return;

                // Always one element, so the target method can take at most one parameter.
                Object[] args = { myEvent.AssocieatedData };

                // Used reflection to look up the posted method by its name.
                System.Reflection.MethodInfo mi = this.GetType().GetMethod(myEvent.Key, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                //if this panel has the triggered method name (myEvent.Key), it invokes that method with required arguments.
                if (mi != null)
                {
                    Object result = null;

                    //The method may or may not take parameters, so check which way to invoke it.
                    var methodParams = mi.GetParameters();
                    // A one-parameter method such as CloseDialog receives the event's associated
                    // data, not its own default value.
                    if (methodParams.Length == 0)
                    {
                        result = mi.Invoke(this, null);
                    }
                    else
                    {
                        result = mi.Invoke(this, args);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        ///  post the event to itself (transfer control to UI thread by posting an event).
        ///  This method should be invoked from other threads to run the given method on the UI thread.
        /// </summary>
        /// <param name="method">method to invoke</param>
        /// <param name="args">arguments</param>
        public void Invoke(System.Delegate method, params Object[] args)
        {
            // Queues the call instead of running it. Once the exit flag is set, nothing is posted
            // and the method never runs. Only the method's name is sent, so the delegate's target
            // is not used and the method is resolved on this panel.
            if (!DalvoniaTaskBarIcon.sbExitWasHit)
            {
                // post the event to itself (transfer control to UI thread by posting an event)
                UpdateDataSelectionUIEvent<String> evt = new UpdateDataSelectionUIEvent<String>(method.Method.Name, args);
                this.EventHandler.AddPendingEvent(evt);
            }
        }

        /// <summary>
        /// Resolves the controls, then sets their text from resource strings. The info string is
        /// split at its first '$': the text before it goes to the label and the text after the
        /// two-character "$$" marker becomes the link text, for example "A local copy. $$Click here
        /// to learn more." gives "A local copy. " and "Click here to learn more.". With no '$', the
        /// link text comes from a separate resource. It then themes the links and buttons and wires
        /// each handler, including HybridSettings_Load for dialog initialisation.
        /// </summary>
        void InitializeComponent()
        {
            this.InitializepnlHybridSettingsComponent();
            lblHybridHeader.Text = GHelper.GetResourceString("IDS_HYBRID_CUSTOM", true);

            String sInfo = GHelper.GetResourceString("IDS_HYBRID_INFO", true);
            int iInfo = sInfo.IndexOf('$');
            if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                if (iInfo != -1)
                {
                    lblInfo.Text = sInfo.Remove(iInfo, sInfo.Length - iInfo);
                    lnkMoreHybridInfo.Visible = false;
                }
            }
            else
            {
                if (iInfo != -1)
                {
                    lblInfo.Text = sInfo.Remove(iInfo, sInfo.Length - iInfo);
                    lnkMoreHybridInfo.Label = sInfo.Substring(iInfo + 2);
                }
                else
                {
                    lblInfo.Text = sInfo.Replace(" $$Click here to learn more.", "");
                    lnkMoreHybridInfo.Label = GHelper.GetResourceString("IDS_LNK_MACHEXCD_INFO", true);
                }
            }
            lblInfo.Wrap(580);

            ckbEnableHybridBackup.Label = GHelper.GetResourceString("IDS_ENABLE_HYBRID", true);

            lblHybridLocationInfo.Text = GHelper.GetResourceString("IDS_HYBRID_LOCATION_INFO", true);
            sbHybridBrowse.Text = GHelper.GetResourceString("RESTORE_BTN_BROWSE", true);

            ckbHybridLimitSize.Label = GHelper.GetResourceString("IDS_LIMIT_HYBRI_SIZE", true);

            lblHybridLimitSizeInfo.Text = String.Format(GHelper.GetResourceString("IDS_LIMIT_HYBRID_SIZE_INFO", true), _MinimumLimit);
            lblHybridGB.Text = GHelper.GetResourceString("GIGA_BYTE", true);

            linkHybridFilters.Label = "(" + GHelper.GetResourceString("FILTER", true) + ")";

            /* 
             * L4-13412 ZES 3.0 memberarea: Incorrect backup notifications are given
             * This settings will not be shown in branded product. So, avoid showing support link in branded products.
             */
            if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                lnkMoreHybridInfo.Visible = false;
            }

            // Controls' theming
            linkHybridFilters.NormalColour = themer.HyberLink.NormalColour;
            linkHybridFilters.HoverColour = themer.HyberLink.HoverColour;
            linkHybridFilters.VisitedColour = themer.HyberLink.VisitedColour;
            lnkMoreHybridInfo.NormalColour = themer.HyberLink.NormalColour;
            lnkMoreHybridInfo.HoverColour = themer.HyberLink.HoverColour;
            lnkMoreHybridInfo.VisitedColour = themer.HyberLink.VisitedColour;

            // Buttons' theming
            if (themer.IsUIThemed)
            {
                btnHybridBrowse.BackColor = themer.MainButton.Normal.BGC;
                btnReIndex.BackColor = themer.MainButton.Normal.BGC;
            }
            btnHybridBrowse.Buttonize(fixShrink: true, suspendTheme: true, startIDWith: 110);
            btnReIndex.Buttonize(fixShrink: true, suspendTheme: true, startIDWith: 110);

            btnHybridBrowse.Click += new EventListener(this.btnBrowseHybrid_Click);
            btnReIndex.Click += new EventListener(btnReIndex_Click);

            ckbEnableHybridBackup.Clicked += new EventListener(ckbEnableHybridBackup_CheckedChanged);
            ckbHybridLimitSize.Clicked += new EventListener(ckbLimitSize_CheckedChanged);

            linkHybridFilters.Click += new EventListener(lnkFilters_LinkClicked);
            
            EvtInitDialog(new EventListener(this.HybridSettings_Load));
            lnkMoreHybridInfo.Click += new EventListener(lnkMoreHybridInfo_LinkClicked);
        }

        /// <summary>
        /// Called from HybridSettings_Load to bring the controls into line with the enable box. The
        /// size box is enabled only when both boxes are checked. The browse and re-index buttons
        /// are enabled or disabled together, with matching colours. Unlike the Event-based handler
        /// below, it leaves the browse caption colour unchanged and does not repaint.
        /// </summary>
        void ckbEnableHybrid_CheckedChanged(object sender, EventArgs e)
        {
            ckbHybridLimitSize.Enabled = ckbEnableHybridBackup.Checked;
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
            txtHybridLocation.Enabled = ckbEnableHybridBackup.Checked;
            if (ckbEnableHybridBackup.Checked)
                btnHybridBrowse.ResumeButtonize();
            else
                btnHybridBrowse.SuspendButtonize();
            btnHybridBrowse.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridBrowse.BackColor = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.BGC : Themer.Get().MainButton.Disabled.BGC;
            btnHybridBrowse.ForegroundColour = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.FGC : Themer.Get().MainButton.Disabled.FGC;
            if (ckbEnableHybridBackup.Checked)
                btnReIndex.ResumeButtonize();
            else
                btnReIndex.SuspendButtonize();
            btnReIndex.Enabled = ckbEnableHybridBackup.Checked;
            btnReIndex.BackColor = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.BGC : Themer.Get().MainButton.Disabled.BGC;
            linkHybridFilters.Enabled = ckbEnableHybridBackup.Checked;
        }

        /// <summary>
        /// The size box stays disabled unless both the limit box and the enable box are checked.
        /// </summary>
        void ckbLimitHybrid_CheckedChanged(object sender, EventArgs e)
        {
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
        }

        /// <summary>
        /// Strips non-digits from the size box, except when the change looks like one character
        /// deleted from the end of the previous text. Afterwards it records the result and selects
        /// all of the text.
        /// </summary>
        void txtHybridSizeLimit_TextChanged(object sender, EventArgs e)
        {
            // Setting txtSize.Value below raises this event again; the flag makes that nested call
            // return at once.
            if (processingSizeLimit)
                return;

            processingSizeLimit = true;
            String valReplaced = txtSize.Value;
            // The previous text minus its last character. For example, if the previous text was
            // "123" and a backspace leaves "12", the filter is skipped.
            String expectedUnchanged = previousHybLimitText == String.Empty ? String.Empty :
                previousHybLimitText.Substring(0, previousHybLimitText.Length - 1);

            // An empty box is left as it is, so the user can clear it completely.
            if (valReplaced.Length > 0 && valReplaced != expectedUnchanged)
            {
                txtSize.Value = String.Empty;
                valReplaced = Licrgx.Replace(valReplaced, "");
                txtSize.Value = valReplaced;
            }

            // Recorded after filtering, so the next comparison is made against the digits-only
            // text.
            previousHybLimitText = txtSize.Value;
            txtSize.SetSelection(0, txtSize.Value.Length);
            processingSizeLimit = false;
        }
        void txtHybridSizeLimit_Leave(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
                txtSize.Value = _MinimumLimit.ToString();
            }
        }

        /// <summary>
        /// Opens a folder picker starting in the process's current directory. On OK it fills the
        /// location box with the chosen path, or with that path joined to HybridFolderName when the
        /// name does not appear in it. Cancelling or getting an empty path leaves the box
        /// unchanged.
        /// </summary>
        private void btnBrowseHybrid_Click(object sender, Event e)
        {
            String currentDir = System.IO.Directory.GetCurrentDirectory();
            String APP_TITLE = GHelper.GetResourceString("APP_TITLE", true);

            // 02 May 2016:
            // Reasons for creating Directory Dlg obj here: 
            // Initializing this obj at the time of class instantiation was reason for a crash; parent, i.e., HybridSettings window is
            // destroyed before obj of this dlg is getting destroyed & wx onKillFocus() event is getting triggered for the hybrid settings window.
            // This is fixed now; btw, there are better ways to address this issue as well.
            folderBrowserDialog1 = folderBrowserDialog1 ?? new DirDialog(this, APP_TITLE ?? "", currentDir);
            // Focus moves to the location box before the modal picker opens.
            txtHybridLocation.SetFocus();
            if (folderBrowserDialog1.ShowModal() == ShowModalResults.Ok)
            {
                String sPath = folderBrowserDialog1.Path;
                // A directory separator is appended before the substring test. The test matches
                // the folder name anywhere in the path, including in a parent folder.
                String pt1 = sPath + System.IO.Path.DirectorySeparatorChar;

                if (!string.IsNullOrEmpty(sPath))
                {
                    // For example, choosing D:\Data gives D:\Data joined with HybridFolderName,
                    // while a path that already contains that name is kept exactly as chosen.
                    txtHybridLocation.Value = pt1.Contains(Settings.GetInstance().HybridFolderName) ?
                        sPath : System.IO.Path.Combine(sPath, Settings.GetInstance().HybridFolderName);
                }
            }
        }

        #region HybridSettings LOAD
        /// <summary>
        /// Public entry point that reloads the controls from the stored settings with a null event.
        /// </summary>
        public void LoadHybridSettings()
        {
            HybridSettings_Load(this, null);
        }
        /// <summary>
        /// Copies the enable flag, folder, limit flag and size from the configuration into the
        /// controls. It then runs both check-box handlers so the enabled states match.
        /// </summary>
        void HybridSettings_Load(object sender, Event e)
        {
            Settings settings = Settings.GetInstance();

            // hybrid
            ckbEnableHybridBackup.Value = settings._Configurations.EnbaleHybridBackup;

            // location
            txtHybridLocation.Value = System.IO.Path.Combine(settings._Configurations.HybridBackupFolder, "");

            // size limit
            ckbHybridLimitSize.Value = settings._Configurations.LimitHybridBackupSize;
            // A stored size below _MinimumLimit is raised to it and saved at once, even if the
            // user later closes the panel without saving.
            if (settings._Configurations.HybridSizeinGB < _MinimumLimit)
            {
                settings._Configurations.HybridSizeinGB = _MinimumLimit;
                settings.SaveConfig();
            }
            txtSize.Value = settings._Configurations.HybridSizeinGB.ToString();

            // Call checked changed events to trigger UI change based on the above changes
            ckbEnableHybrid_CheckedChanged(null, null);
            // The limit handler runs after the enable handler, and both compute the size box's
            // state from the two boxes.
            ckbLimitHybrid_CheckedChanged(null, null);
            
            /* 
             * L4-13412 ZES 3.0 memberarea: Incorrect backup notifications are given
             * This settings will not be shown in branded product. So, avoid showing support link in branded products.
             */
            if (Settings.GetInstance()._brandingVars.IsBranded)
            {
                // Load can run after InitializeComponent, so the link is hidden again here.
                lnkMoreHybridInfo.Visible = false;
            }
        }
        #endregion

        #region HybridSettings SAVE
        /// <summary>
        /// Validates the controls and writes them to the configuration, returning false after
        /// showing a message when a check fails or the user declines. bNeedRestart starts true only
        /// when the enable state changed. Moving to a different folder also sets bNeedRestart and
        /// bDeleteDB. Nothing is saved on any false return, but a folder may already have been
        /// created or had a probe file written.
        /// </summary>
        public bool SaveHybridSettings(out bool bNeedRestart, out bool bDeleteDB)
        {
            bNeedRestart = false;
            bDeleteDB = false;

            Settings settings = Settings.GetInstance();

            // HYBRID PATH CHECKING/VALIDITY
            if (ckbEnableHybridBackup.Checked)
            {
                // if - path not specified
                if (string.IsNullOrEmpty(txtHybridLocation.Value))
                {
                    MessageDialog.MessageBox(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED", true),
                        GHelper.GetResourceString("APP_TITLE", true), WindowStyles.Ok);
                    return false;
                }
            }
            // Computed before the folder checks, which may also set it to true but never back to
            // false.
            bNeedRestart = (ckbEnableHybridBackup.Checked != settings._Configurations.EnbaleHybridBackup);
            bool newDirCreated = false;
            bool emptyNewDir = false;
            // if - backup is checked
            if (ckbEnableHybridBackup.Checked)
            {
                // Trailing slashes and backslashes are removed so that "D:\Hyb\" and "d:\hyb"
                // compare as the same path in the case-insensitive checks below.
                string NewPath = txtHybridLocation.Value.TrimEnd(new char[] { '\\', '/' });
                string OldPath = settings._Configurations.HybridBackupFolder.TrimEnd(new char[] { '\\', '/' });

                // There are three cases: the folder is missing and is created; it exists but
                // differs from the old one; or it is the same folder and nothing is checked.
                if (!System.IO.Directory.Exists(NewPath))
                {
                    // check access before actual creation
                    try
                    {
                        System.IO.Directory.CreateDirectory(NewPath);

                        // Writes and deletes a probe file to test write access. Any failure is
                        // logged and reported, and the save stops.
                        System.IO.FileStream dummy = System.IO.File.Create(System.IO.Path.Combine(NewPath, "dummy.txt"));
                        if (!System.IO.File.Exists(System.IO.Path.Combine(NewPath, "dummy.txt")))
                            throw new Exception("Could not write into specified directory");

                        dummy.Close();
                        System.IO.File.Delete(System.IO.Path.Combine(NewPath, "dummy.txt"));
                        newDirCreated = true;
                    }
                    catch (Exception ex)
                    {
                        Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", ex);
                        MessageDialog.MessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY", true), GHelper.GetResourceString("APP_TITLE", true),
                            WindowStyles.Ok);
                        return false;
                    }
                }
                // Path compare is case-insensitive.
                else if (string.Compare(NewPath, OldPath, true) != 0)
                {
                    // if there is some other folder (doesnt matter the path is the same or not), ask for confirmation
                    if (System.IO.Directory.GetFiles(NewPath).Length != 0 || System.IO.Directory.GetDirectories(NewPath).Length != 0)
                    {
                        // Only a non-empty existing folder needs this confirmation. Answering No
                        // leaves the settings unchanged.
                        if (MessageDialog.MessageBox(GHelper.GetResourceString("IDS_HYBRID_DIRECTORY_ALREADY_EXIST", true), GHelper.GetResourceString("APP_TITLE", true),
                            WindowStyles.YesNo | WindowStyles.NoDefault | WindowStyles.IconWarning) == ShowModalResults.No)
                        {
                            return false;
                        }
                    }

                    // check write access
                    try
                    {
                        // The same write probe as for a new folder, applied to the existing one.
                        System.IO.FileStream dummy = System.IO.File.Create(System.IO.Path.Combine(NewPath, "dummy.txt"));
                        if (!System.IO.File.Exists(System.IO.Path.Combine(NewPath, "dummy.txt")))
                            throw new Exception("Could not write into specified directory");

                        dummy.Close();
                        System.IO.File.Delete(System.IO.Path.Combine(NewPath, "dummy.txt"));
                    }
                    catch (Exception ex)
                    {
                        Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", ex);
                        MessageDialog.MessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY", true), GHelper.GetResourceString("APP_TITLE", true),
                            WindowStyles.Ok);
                        return false;
                    }

                    // The folder is emptied only at the end of the path checks, so declining the
                    // location-change prompt leaves its contents untouched.
                    emptyNewDir = true;
                    bDeleteDB = true;
                    bNeedRestart = true;
                }

                // if (old file path is not empty AND it's not the same path as the new path)
                if (!string.IsNullOrEmpty(OldPath) && string.Compare(OldPath, NewPath, true) != 0)
                {
                    // Runs for both a newly created folder and an existing one, whenever a
                    // previous location was set and differs. A first-time setup with no old path
                    // skips this prompt.
                    if (MessageDialog.MessageBox(GHelper.GetResourceString("IDS_HYBRID_LOCATION_CHANGE", true), GHelper.GetResourceString("APP_TITLE", true),
                        WindowStyles.YesNo | WindowStyles.IconWarning) == ShowModalResults.No)
                    {
                        // Only a folder created by this call is removed; it is empty again because
                        // the probe file was deleted.
                        if (newDirCreated) System.IO.Directory.Delete(NewPath);
                        return false;
                    }

                    bDeleteDB = true;
                    bNeedRestart = true;
                }

                // Reached only after every confirmation was accepted.
                if (emptyNewDir)
                    DalvoniaSharedLib.PathHelper.EmptyDirectory(NewPath);
            }

            if (ckbEnableHybridBackup.Checked)
            {
                if (ckbHybridLimitSize.Checked)
                {
                    // The size box holds digits only, but it can be empty or too large for int, in
                    // which case it is treated as below the minimum.
                    int iLT;
                    // Text that is empty or too large for int becomes int.MinValue, so it always
                    // fails the minimum check below.
                    if (!int.TryParse(txtSize.Value, out iLT))
                        iLT = int.MinValue;
                    // This minimum is read from configuration. It can differ from _MinimumLimit,
                    // which Load applies.
                    int iMinit = int.Parse((String)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB", Settings.SettingsType.Config));

                    // For example, "50" against a minimum of 100 shows the warning, resets the box
                    // to "100" and returns false without saving anything.
                    if (iLT < iMinit)
                    {
                        MessageDialog.MessageBox(String.Format(GHelper.GetResourceString("IDS_ERR_HYBRID_LIMIT_LOW", true), iMinit),
                            GHelper.GetResourceString("APP_TITLE", true), WindowStyles.Ok | WindowStyles.IconWarning);
                        txtSize.Value = iMinit.ToString();
                        return false;
                    }
                    // When the limit box is unchecked, the stored size stays as it was.
                    settings._Configurations.HybridSizeinGB = iLT;
                }
                // The folder and limit flag are written only while hybrid is enabled; disabling
                // keeps their previous values.
                settings._Configurations.HybridBackupFolder = txtHybridLocation.Value;

                settings._Configurations.LimitHybridBackupSize = ckbHybridLimitSize.Checked;
            }
            // The enable flag is always written, and every change is saved in one SaveConfig call.
            settings._Configurations.EnbaleHybridBackup = ckbEnableHybridBackup.Checked;
            settings.SaveConfig();

            return true;
        }
        /// <summary>
        /// After a successful save, either starts RestartBackup on a new thread or closes the
        /// dialog through the posted-event path.
        /// </summary>
        void Save_Click(object sender, EventArgs e)
        {
            bool needRestart, bDeleteDB;
            if (SaveHybridSettings(out needRestart, out bDeleteDB))
            {
                if (needRestart)
                {
                    // Runs off the UI thread; RestartBackup closes the dialog itself when it
                    // finishes.
                    System.Threading.Thread restartThread = new System.Threading.Thread(() => RestartBackup(bDeleteDB));
                    restartThread.Start();
                }
                else
                {
                    CloseDialog();
                }
            }
        }

        /// <summary>
        /// With the default true, the call is posted so that Close runs on the UI thread. Only the
        /// false branch closes directly.
        /// </summary>
        private void CloseDialog(bool InvokeRequired = true)
        {
            if (InvokeRequired)
            {
                // Binds to this method, so the posted name is "CloseDialog".
                if (_delClose == null)
                    _delClose = new CloseDialogDelegate(CloseDialog);
                // Passing null here becomes the params array itself; when the call is dispatched,
                // the one parameter receives the event's associated data.
                Invoke(_delClose, null);
            }
            else
                Close();
        }

        /// <summary>
        /// Runs on a worker thread. When a backup manager exists and the state is activated, it
        /// aborts the backup, deletes the hybrid database and config files if asked, and starts a
        /// differential scan. It then starts the backup immediately if it had not started, or
        /// pauses it if it is running. Otherwise it only deletes the files. File deletion errors
        /// are ignored, and the dialog is always closed at the end.
        /// </summary>
        private void RestartBackup(bool bDeleteDB)
        {
            // since backup restarts anyway from the current queue we must Stop backup first
            if ((DalvoniaTaskBarIcon.oBackupManager != null)
                && Settings.GetInstance()._State == Settings.ActivationState.ACTIVATION_ACTIVATED)
            {
                // Aborted before the database files are deleted, as the existing comment requires.
                DalvoniaTaskBarIcon.oBackupManager.vAbortbackup();

                if (bDeleteDB)
                {
                    try
                    {
                        System.IO.File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        System.IO.File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (Exception) { }
                }

                // The status is read again after this call, so the branch below depends on the
                // state the start call leaves behind.
                DalvoniaTaskBarIcon.oBackupManager.vStartBackup(ScanType.ScanType_DIFFERENTIAL, true);
                if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.NOT_STARTED)
                {
                    DalvoniaTaskBarIcon.oBackupManager.vStartBackupNow();
                }
                else if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.RUNNING)
                {
                    DalvoniaTaskBarIcon.oBackupManager.vPauseBackup();
                }
            }
            else
            {
                // Without an activated backup manager, only the file cleanup runs.
                if (bDeleteDB)
                {
                    try
                    {
                        System.IO.File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        System.IO.File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (Exception) { }
                }
            }
            // Posts the close to the UI thread, because this method is not running on it.
            CloseDialog();
        }
        #endregion

        #region Link Clicks
        /// <summary>
        /// Opens a fixed link id through the shared link builder.
        /// </summary>
        void lnkMoreHybridInfo_LinkClicked(object sender, Event e)
        {
            LinkBuilder link = LinkBuilder.GetInstance();
            link.GoLinkId(337); // Hybrid Backup additional Info
        }
        #endregion

        /// <summary>
        /// Saves first and does nothing more if validation fails. It records whether the backup had
        /// not started or was running, shows the re-index progress dialog modally, and starts the
        /// restart thread if one is needed. Finally it starts or pauses the backup according to the
        /// state recorded earlier.
        /// </summary>
        void btnReIndex_Click(object sender, Event e)
        {
            bool needRestart, bDeleteDB;

            if (!SaveHybridSettings(out needRestart, out bDeleteDB))
                return;

            bool bStarted = false;
            bool bPaused = false;

            // The state is captured before the modal dialog, so any change made while the dialog
            // is open does not affect the choice below.
            if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.NOT_STARTED)
            {
                bStarted = true;
            }
            else if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.RUNNING)
            {
                bPaused = true;
            }

            // The dialog is sized and laid out only on creation; later clicks show the same
            // instance again.
            if (m_dlgHybridReindexProgress == null)
            {
                m_dlgHybridReindexProgress = new HybridReindexProgress();
                m_dlgHybridReindexProgress.Size = new System.Drawing.Size(500, 300);
                m_dlgHybridReindexProgress.PerformLayout();
            }
            m_dlgHybridReindexProgress.ShowDialog();

            // RestartBackup runs on its own thread, so its calls to the backup manager can
            // interleave with the start or pause below.
            if (needRestart)
            {
                System.Threading.Thread restartThread = new System.Threading.Thread(() => RestartBackup(bDeleteDB));
                restartThread.Start();                
            }

            // If both flags are false, for example when the backup was paused, no start or pause
            // is issued here.
            if (bStarted)
            {
                DalvoniaTaskBarIcon.oBackupManager.vStartBackupNow();
            }
            else if (bPaused)
            {
                DalvoniaTaskBarIcon.oBackupManager.vPauseBackup();
            }
        }

        #region Filters Dialog
        /// <summary>
        /// The dialog is reused and re-centred on its parent before each modal display.
        /// </summary>
        void lnkFilters_LinkClicked(object sender, Event e)
        {
            if (filtersDialog == null)
                filtersDialog = new HybridFilters();
            filtersDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            filtersDialog.ShowDialog();
        }
        #endregion

        #region OnShown
        /// <summary>
        /// Runs only when the panel becomes visible. It applies AllowReIndex to the re-index button
        /// and lays the panel out again so the space adjusts.
        /// </summary>
        void HybridSettings_Shown(object sender, Event e)
        {
            ShowEvent evt = e as ShowEvent;
            if (evt.Show)
            {
                btnReIndex.Visible = AllowReIndex;
                Layout();
            }
        }

        /// <summary>
        /// Wired to the enable box's click. It applies the same enabled states and colours as
        /// ckbEnableHybrid_CheckedChanged, then forces a repaint.
        /// </summary>
        void ckbEnableHybridBackup_CheckedChanged(object sender, Event e)
        {
            ckbHybridLimitSize.Enabled = ckbEnableHybridBackup.Checked;
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
            txtHybridLocation.Enabled = ckbEnableHybridBackup.Checked;
            if (ckbEnableHybridBackup.Checked)
                btnHybridBrowse.ResumeButtonize();
            else
                btnHybridBrowse.SuspendButtonize();
            btnHybridBrowse.Enabled = ckbEnableHybridBackup.Checked;
            btnHybridBrowse.BackColor = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.BGC : Themer.Get().MainButton.Disabled.BGC;
            btnHybridBrowse.ForegroundColour = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.FGC : Themer.Get().MainButton.Disabled.FGC;
            // The browse caption always keeps the normal foreground colour, even while the button
            // is disabled.
            sbHybridBrowse.ForegroundColour = Themer.Get().MainButton.Normal.FGC;
            if (ckbEnableHybridBackup.Checked)
                btnReIndex.ResumeButtonize();
            else
                btnReIndex.SuspendButtonize();
            btnReIndex.Enabled = ckbEnableHybridBackup.Checked;
            btnReIndex.BackColor = ckbEnableHybridBackup.Checked ? Themer.Get().MainButton.Normal.BGC : Themer.Get().MainButton.Disabled.BGC;
            linkHybridFilters.Enabled = ckbEnableHybridBackup.Checked;
            // Update and then Refresh make the new colours show without waiting for the next
            // paint.
            Update(); Refresh();
        }

        void ckbLimitSize_CheckedChanged(object sender, Event e)
        {
            txtSize.Enabled = ckbHybridLimitSize.Checked && ckbEnableHybridBackup.Checked;
        }
        #endregion

        #region Public methods
        /// Actually I didn't need this here, the data is saved internally, by the Save_Click
        public bool IsHybridEnabled()
        {
            // Returns the check box's current state, which may not have been saved yet.
            return ckbEnableHybridBackup.Value;
        }
        public bool IsSizeLimitSet()
        {
            return ckbHybridLimitSize.Value;
        }
        public String GetHybridLocation()
        {
            return txtHybridLocation.Value;
        }
        public int GetLimitSize()
        {
            // An empty box, or text that is not a number, returns 0.
            int iLimit;
            // For example "250" returns 250, while "" or text too large for int returns 0.
            return int.TryParse(txtSize.Value, out iLimit) ? iLimit : 0;
        }
        public void setLimitSize(int Limit)
        {
            // Writes the number in plain decimal with no minimum check; SaveHybridSettings applies
            // that check.
            txtSize.Value = String.Format("{0}", Limit);
        }
        #endregion
    }
}
