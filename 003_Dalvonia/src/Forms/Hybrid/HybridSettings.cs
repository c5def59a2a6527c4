/*
 * Modal dialog that edits the hybrid backup settings: whether hybrid backup is on, its folder, and
 * an optional size limit in GB. The body hosts a HybridSettingsPanel. Save_Click runs
 * SaveHybridSettings, which validates the panel's values, checks that the chosen folder can be
 * written, asks the user to confirm location changes and writes the result through
 * Settings.SaveConfig. When the save changes the enabled state or the folder, a worker thread runs
 * RestartBackup, which restarts the backup manager, may delete the hybrid database and config
 * files, and closes the dialog by posting a close event; otherwise the dialog ends with OK. Posted
 * UpdateDataSelectionUIEvent<string> events are routed by name to private methods of this class.
 */
#region using
using System;
using System.Collections.Generic;
using System.IO;
using DalvoniaSharedLib;
using System.Threading;
using System.Globalization;
using WX;
using Dalvonia.CommonTypes;
#endregion

namespace Dalvonia.Forms.Hybrid
{
    public class HybridSettings : WinFormToWXAdapterDialog
    {
        #region UIElements
        #region Main
        /// <summary>
        /// These controls are looked up by name in the loaded dialog resource by
        /// InitializeHybridSettingsComponent, and they stay null until it runs.
        /// </summary>
        private WX.Panel ID_F_PANEL_HEADER;
        private WX.StaticText lblTitle;
        private WX.Panel ID_F_PANEL_BODY;
        private WX.Panel ID_F_PANEL_FOOTER;
        private WX.StaticBitmap btnCancel;
        private WX.StaticBitmap btnSave;
        /// <summary>
        /// Shared theme instance; its black-button hover colour is used when the save and cancel
        /// bitmaps are turned into buttons.
        /// </summary>
        private Themer themer;
        /// <summary>
        /// Holds the user's inputs; SaveHybridSettings reads every value it validates and stores
        /// from this panel.
        /// </summary>
        private HybridSettingsPanel hybridSettingsPanel;

        /// <summary>
        /// Binds each field to the control of the same name in this dialog. It must run before
        /// anything that touches these fields, so InitializeComponent calls it first.
        /// </summary>
        private void InitializeHybridSettingsComponent()
        {
            // form reader
            this.ID_F_PANEL_HEADER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_F_PANEL_HEADER", typeof(WX.Panel));
            this.lblTitle = (WX.StaticText)WX.Xml.XmlResource.XrcCtrl(this, "lblTitle", typeof(WX.StaticText));
            this.ID_F_PANEL_BODY = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_F_PANEL_BODY", typeof(WX.Panel));
            this.ID_F_PANEL_FOOTER = (WX.Panel)WX.Xml.XmlResource.XrcCtrl(this, "ID_F_PANEL_FOOTER", typeof(WX.Panel));
            this.btnCancel = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "btnCancel", typeof(WX.StaticBitmap));
            this.btnSave = (WX.StaticBitmap)WX.Xml.XmlResource.XrcCtrl(this, "btnSave", typeof(WX.StaticBitmap));
        }
        /// <summary>
        /// Minimum hybrid size limit in GB, 100 by default; the constructor replaces it with the
        /// factory setting when that setting parses.
        /// </summary>
        int _MinimumLimit = 100;

        /// <summary>
        /// Loads the dialog layout from the HybridSettings resource before InitializeComponent,
        /// because the control lookups there search this dialog for their names.
        /// </summary>
        public HybridSettings(WX.Window parent)
        {
            this.themer = Themer.Get();
            bool loadResult = WX.Xml.XmlResource.Get().LoadDialog(this, parent, "HybridSettings");

            InitializeComponent();
            InitFormFonts();
            InitForm();
            InitMain();

            try
            {
                // The factory setting is cast to string and then parsed; a null, non-string or
                // non-numeric value throws, and the catch keeps 100.
                _MinimumLimit = int.Parse((string)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB", Settings.SettingsType.FactorySetting));
            }
            catch (System.Exception)
            {
                _MinimumLimit = 100;
            }
        }

        /// <summary>
        /// Set by the account action callbacks below and checked by btnSave_Click, which ends the
        /// dialog with OK only while this is true.
        /// </summary>
        private bool bEncryptionSentSuccess = false;

        /// <summary>
        /// Wires the body panel, the localized texts and the click handlers. The panel is added to
        /// the body's sizer with proportion 1 and expand so that it fills the body; a vertical
        /// sizer is created first if the resource gave the body none.
        /// </summary>
        private void InitializeComponent()
        {
            InitializeHybridSettingsComponent();
            hybridSettingsPanel = new HybridSettingsPanel(ID_F_PANEL_BODY);
            if (ID_F_PANEL_BODY.Sizer == null) ID_F_PANEL_BODY.Sizer = new WX.BoxSizer(WX.Orientations.wxVERTICAL);
            ID_F_PANEL_BODY.Sizer.Add(hybridSettingsPanel, 1, (WX.SizerFlags)WX.FIXEDTO.wxEXPAND);
            ID_F_PANEL_BODY.Sizer.Fit(this);
            ID_F_PANEL_BODY.Layout();

            lblTitle.Text = GHelper.GetResourceString("IDS_HYBRID_FILTERS");

            btnCancel.ToolTip = new WX.ToolTip(GHelper.GetResourceString("ID_CANCEL"));
            btnSave.ToolTip = new WX.ToolTip(GHelper.GetResourceString("SAVE"));

            btnSave.Buttonize(themer.HoverColorOfBlackButton.BGC);
            btnCancel.Buttonize(themer.HoverColorOfBlackButton.BGC);

            btnSave.Click += new WX.EventListener(Save_Click);
            btnCancel.Click += new WX.EventListener(btnCancel_Click);
            this.AddEventListener(UpdateDataSelectionUIEvent<string>.EVT_ID, OnPostedEventTriggered);
            Layout();
        }

        /// <summary>
        /// Dispatches a posted UpdateDataSelectionUIEvent&lt;string&gt; by treating its Key as the
        /// name of a non-public instance method of this class. A parameterless method is called
        /// with no arguments; any other method gets AssocieatedData as its only argument. Unknown
        /// names, other event types and any exception thrown by the call are all ignored.
        /// </summary>
        private void OnPostedEventTriggered(object sender, WX.Event evt)
        {
            try
            {
                UpdateDataSelectionUIEvent<string> _UpdateDataSelectionUIEvent =
               (evt as UpdateDataSelectionUIEvent<string>);

                if (_UpdateDataSelectionUIEvent == null) return;

                object[] somePara = { _UpdateDataSelectionUIEvent.AssocieatedData };

                // Example: a Key of "InitMain" finds the private InitMain method of this class and
                // calls it with no arguments.
                var method = this.GetType().GetMethod(_UpdateDataSelectionUIEvent.Key, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (method != null)
                {

                    object result = null;
                    var parameters = method.GetParameters(); //getting the parameter info of function.

                    if (parameters.Length == 0) //meaning that the method do not have any parameters and are empty.
                        result = method.Invoke(this, null);
                    else
                        //then before invoking it we should set the parameter for it.
                        result = method.Invoke(this, somePara);
                }
             }
            catch (System.Exception) { }
        }

        #region Main UI functions
        private void InitFormFonts()
        {
        }
        private void InitForm()
        {
            // The window title comes from the APP_TITLE resource, the same caption this dialog's
            // message boxes use.
            this.Title = GHelper.GetResourceString("APP_TITLE");
            this.SetIcon(MainSmall.MAIN_BACKUP_DIALOG_ICON);

        }

        private void InitMain()
        {
        }
        #endregion
        #endregion
        #endregion

        #region Events

        /// <summary>
        /// This event is called, when the user clicks [Cancel] button.
        /// </summary>
        private void btnCancel_Click(object sender, WX.Event e)
        {
            EndModal(WX.ShowModalResults.wxCANCEL);
        }

        /// <summary>
        /// Validates the panel and, if every check passes and the user confirms, stores the hybrid
        /// settings and returns true. It returns false without saving the settings when the
        /// location is empty, the folder cannot be created or written, the user answers No, or the
        /// size limit is below the factory minimum. bNeedRestart tells the caller to restart
        /// backups, and bDeleteDB tells it to discard the hybrid database.
        /// </summary>
        private bool SaveHybridSettings(out bool bNeedRestart, out bool bDeleteDB)
        {
            bNeedRestart = false;
            bDeleteDB = false;
            Settings setting = Settings.GetInstance();
            if (hybridSettingsPanel.IsHybridEnabled())
            {
                if (string.IsNullOrEmpty(hybridSettingsPanel.GetHybridLocation()))
                {
                    GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_ERR_PATH_NOT_SPECIFIED"), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK);
                    return false;
                }
            }

            //Check for errors and show them if any.
            bNeedRestart = hybridSettingsPanel.IsHybridEnabled() != setting._Configurations.EnbaleHybridBackup;
            // bCreatedByDalvonia marks a folder created during this call so it can be removed if
            // the location change is declined. bEmptyNewLocation puts off clearing an existing
            // folder until every confirmation has been accepted.
            bool bCreatedByDalvonia = false;
            bool bEmptyNewLocation = false;
            if (hybridSettingsPanel.IsHybridEnabled())
            {
                String strNewHybridLocation = hybridSettingsPanel.GetHybridLocation();
                String strOldHybridLocation = setting._Configurations.HybridBackupFolder;

                //remove the last slash --> because function PathHelper.EmptyDirectory() throws an exception on wrong path
                char[] charsToTrim = {'\\', '/'};
                // Trailing separators are stripped so that the comparisons below treat
                // "D:/Backup/" and "D:/Backup" as the same folder.
                while (strNewHybridLocation.EndsWith("/") || strNewHybridLocation.EndsWith("\\"))
                {
                    strNewHybridLocation = strNewHybridLocation.TrimEnd(charsToTrim);
                }
                // The stored folder is trimmed the same way; the comparisons below also ignore
                // case.
                while (strOldHybridLocation.EndsWith("/") || strOldHybridLocation.EndsWith("\\"))
                {
                    strOldHybridLocation = strOldHybridLocation.TrimEnd(charsToTrim);
                }
 
                //Check if directory exists
                if (!Directory.Exists(strNewHybridLocation))
                {
                    //will create a directory
                    try
                    {
                        // Writing and deleting a test file proves the new folder can be written
                        // to. bCreatedByDalvonia marks the folder for removal if the user later
                        // declines the change.
                        Directory.CreateDirectory(strNewHybridLocation);

                        // The test file is created, checked and then deleted. Any failure here,
                        // including one from CreateDirectory, goes to the catch and rejects the
                        // save.
                        FileStream ff = File.Create(Path.Combine(strNewHybridLocation, "dummy.txt"));
                        if (!File.Exists(Path.Combine(strNewHybridLocation, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        if (ff != null)
                            ff.Close();

                        File.Delete(Path.Combine(strNewHybridLocation, "dummy.txt"));
                        bCreatedByDalvonia = true;
                    }
                    catch (Exception err)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", err);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK);
                        return false;
                    }
                }
                else if (string.Compare(strNewHybridLocation, strOldHybridLocation, true) != 0)
                {
                    //check if directory is empty, if not empty prompt message box to alert 
                    if (Directory.GetFiles(strNewHybridLocation).Length != 0 || Directory.GetDirectories(strNewHybridLocation).Length != 0)
                    {
                        if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_DIRECTORY_ALREADY_EXIST"), GHelper.GetResourceString("APP_TITLE"), (WindowStyles)(WindowStyles.wxYES | WindowStyles.wxNO | WindowStyles.wxICON_EXCLAMATION)) ==
                            ShowModalResults.wxNO)
                        {
                            return false;
                        }
                    }

                    //will check whether folder is writeable
                    try
                    {
                        FileStream ff = File.Create(Path.Combine(strNewHybridLocation, "dummy.txt"));
                        if (!File.Exists(Path.Combine(strNewHybridLocation, "dummy.txt")))
                        {
                            throw new Exception("Could not write into specified directory");
                        }
                        if (ff != null)
                            ff.Close();
                        
                        File.Delete(Path.Combine(strNewHybridLocation, "dummy.txt"));
                    }
                    catch (Exception err)
                    {
                        CoreStaticMembers.ologger.LogException("Failed creating hybrid folder, Reason: ", err);
                        GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_CANT_ACCESS_DIRECTORY"), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK);
                        return false;
                    }

                    //will delete all files from that directory once the change is confirmed
                    bEmptyNewLocation = true;
                    // Switching to a different existing folder always discards the hybrid database
                    // and forces a restart.
                    bDeleteDB = true;
                    bNeedRestart = true;
                   
                }

                //Check if backup folder is changed
                if (!String.IsNullOrEmpty(strOldHybridLocation) && string.Compare(strOldHybridLocation, strNewHybridLocation, ignoreCase: true) != 0)
                {
                    if (GHelper.GMessageBox(GHelper.GetResourceString("IDS_HYBRID_LOCATION_CHANGE"), GHelper.GetResourceString("APP_TITLE"), (WindowStyles)(WindowStyles.wxYES | WindowStyles.wxNO | WindowStyles.wxICON_EXCLAMATION)) ==
                            ShowModalResults.wxNO)
                    {
                        // On No, only a folder created during this call is removed; a folder that
                        // already existed is left as it is.
                        if (bCreatedByDalvonia) Directory.Delete(strNewHybridLocation);
                        return false;
                    }
                    else
                    {
                        bDeleteDB = true;
                        bNeedRestart = true;
                    }
                }

                // The new folder is cleared only here, after every prompt has been accepted.
                if (bEmptyNewLocation) PathHelper.EmptyDirectory(strNewHybridLocation);
            }

            if (hybridSettingsPanel.IsHybridEnabled())
            {
                // The limit is checked against the factory minimum, read again from Settings
                // rather than taken from _MinimumLimit.
                if (hybridSettingsPanel.IsSizeLimitSet())
                {
                    int iLimitSize = hybridSettingsPanel.GetLimitSize();
                    int iMinLimitSize = int.Parse((string)Settings.GetInstance().GetValue("Hybrid:MinimumLimitInGB", Settings.SettingsType.FactorySetting));

                    // Example: with a minimum of 100 and an entered 50, the error shows 100, the
                    // panel is reset to 100 and false is returned so the user can save again.
                    if (iLimitSize < iMinLimitSize)
                    {
                        GHelper.GMessageBox(String.Format(GHelper.GetResourceString("IDS_ERR_HYBRID_LIMIT_LOW"), iMinLimitSize), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK | WindowStyles.wxICON_EXCLAMATION);
                        hybridSettingsPanel.setLimitSize(iMinLimitSize);
                        return false;
                    }
                    
                    setting._Configurations.HybridSizeinGB = hybridSettingsPanel.GetLimitSize();
                }
                // The folder is stored as the panel returns it, not as the trimmed copy used
                // above. HybridSizeinGB keeps its old value when no limit is set.
                setting._Configurations.HybridBackupFolder = hybridSettingsPanel.GetHybridLocation();
                setting._Configurations.LimitHybridBackupSize = hybridSettingsPanel.IsSizeLimitSet();
            }
            // The enabled flag is written even when hybrid backup is off, so turning it off keeps
            // the stored folder and limit.
            setting._Configurations.EnbaleHybridBackup = hybridSettingsPanel.IsHybridEnabled();
            setting.SaveConfig();

            return true;
        }

        /// <summary>
        /// Runs on a worker thread started by Save_Click. If a backup manager exists and the
        /// product is activated, it aborts the running backup, deletes the hybrid database and
        /// config files when asked, starts a hybrid scan, and then starts the backup if the manager
        /// is idle or pauses it if it is running. Otherwise it only deletes the files when asked.
        /// In both cases the dialog is closed by posting a close event rather than by calling
        /// EndModal.
        /// </summary>
        private void RestartBackup(bool bDeleteDB)
        {
            // An empty culture name selects the invariant culture for this thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(String.Empty);
            if (DalvoniaTaskBarIcon.oBackupManager != null && Settings.GetInstance()._State == Settings.ActivationState.STATE_ACTIVATED)
            {
                DalvoniaTaskBarIcon.oBackupManager.vAbortbackup(false);
                if (bDeleteDB)
                {
                    // Failures to delete the files are ignored, so the restart still goes ahead.
                    try
                    {
                        File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (System.Exception)
                    { }
                }
                DalvoniaTaskBarIcon.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.HybridScan, true);
                if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUPMANAGER_IDLE)
                {
                    DalvoniaTaskBarIcon.oBackupManager.vStartBackupNow();
                }
                else if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.BACKUPMANAGER_RUNNING)
                {
                    DalvoniaTaskBarIcon.oBackupManager.vPauseBackup();
                }
            }
            else
            {
                if (bDeleteDB)
                {
                    try
                    {
                        File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridDBPath);
                        File.Delete(Settings.GetInstance()._DalvoniaPaths.HybridConfigFile);
                    }
                    catch (System.Exception)
                    { }
                }
            }

            this.AddPendingEvent(new WX.CloseEvent());
        }

        /// <summary>
        /// The dialog stays open when validation fails or the user declines. It closes with OK here
        /// only when nothing needs restarting; on the restart path, RestartBackup closes it later.
        /// </summary>
        private void Save_Click(object sender, WX.Event e)
        {
            bool bDeleteDB;
            bool bNeedRestart;
            if (SaveHybridSettings(out bNeedRestart, out bDeleteDB))
            {
                if (bNeedRestart)
                {
                    // The lambda captures bDeleteDB, and the thread runs separately from the
                    // dialog's modal loop.
                    Thread thread = new Thread(() => RestartBackup(bDeleteDB));
                    thread.Start();
                }
                else
                    this.EndModal(WX.ShowModalResults.wxOK);
            }
        }

        private void OnInitDlg(object sender, WX.Event e)
        {
        }
        /// <summary>
        /// Runs the same initialization as the other constructor, but it loads no dialog resource
        /// first and leaves _MinimumLimit at 100.
        /// </summary>
        public HybridSettings()
        {
            InitializeComponent();

            InitFormFonts();
            InitForm();
            InitMain();

        }


        /// <summary>
        /// This event is called, when the user clicks [OK] button.
        /// </summary>
        private void btnSave_Click(object sender, WX.Event e)
        {
            if (bEncryptionSentSuccess)
            {
                this.EndModal(WX.ShowModalResults.wxOK);
            }
        }

        /// <summary>
        /// Callback for an account action. Success sets bEncryptionSentSuccess so that a later save
        /// click can close the dialog; any other code clears it and shows a connection error.
        /// </summary>
        private void acountMan__actionComplete(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            if (errorCode == DalvoniaErrorCodes.ERR_SUCCESS)
                this.bEncryptionSentSuccess = true;
            else
            {
                bEncryptionSentSuccess = false;
                WX.MessageDialog.MessageBox(GHelper.GetResourceString("RESTORE_ERR_FAILED_CONNECTION"), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK | WindowStyles.wxICON_EXCLAMATION);
            }
        }

        /// <summary>
        /// Error callback: it always clears the flag and shows the same connection error.
        /// </summary>
        private void acountMan__actionError(DalvoniaErrorCodes errorCode, Dictionary<string, string> param)
        {
            bEncryptionSentSuccess = false;
            WX.MessageDialog.MessageBox(GHelper.GetResourceString("RESTORE_ERR_FAILED_CONNECTION"), GHelper.GetResourceString("APP_TITLE"), WindowStyles.wxOK | WindowStyles.wxICON_EXCLAMATION);
        }

        private void PolicyEncryption_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enter is passed on to btnSave_Click with a null event, which that handler never reads.
        /// </summary>
        private void txtSOPassword_KeyDown(object sender, WX.Event ee)
        {
            //If user presses enter key in editbox, take it as save button click
            WX.KeyEvent e = (WX.KeyEvent)ee;
            if (e.KeyCode == (int)System.Windows.Forms.Keys.Enter)
                this.btnSave_Click(sender, null);
        }

        /// <summary>
        /// The confirmation field handles Enter the same way as the password field.
        /// </summary>
        private void txtSOConfirmPassword_KeyDown(object sender, WX.Event ee)
        {
             WX.KeyEvent e = (WX.KeyEvent)ee;
            //If user presses enter key in editbox, take it as save button click
            if (e.KeyCode == (int)System.Windows.Forms.Keys.Enter)
                this.btnSave_Click(sender, null);
        }

        private void PolicyEncryption_Shown(object sender, WX.Event eee)
        {

        }

        /// <summary>
        /// This event is called, when the user clicks [Cancel] button.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // This EventArgs overload of the cancel handler ends the dialog with cancel, just like
            // the WX.Event version.
            this.EndModal(WX.ShowModalResults.wxCANCEL);
        }
        #endregion


    }
}
