/*
 * Dialog for editing the Wi-Fi safelist: either all networks are allowed or only the SSIDs that
 * are listed. On show, the saved semicolon-separated list is read into a dictionary keyed by a
 * hash of each name, and the list control is rebuilt from it. Add merges names picked in the
 * AddWifi dialog, and Remove drops the selected rows by hash. Save writes the mode and the joined
 * list to settings. Only when either one changed does it start a thread that restarts the backup
 * and closes the dialog through the base class's UI-thread posting; otherwise it closes at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WX;
using System.Threading;
using System.Globalization;
using Dalvonia.BackupManager;
using WX.Xml;
using DalvoniaSharedLib;
using Colour = System.Drawing.Color;


namespace Dalvonia.Forms.Wifi
{
    /// <summary>
    /// Summary description for Fallback WifiWhiteList Form.
    /// </summary>
    class WifiWhiteList : WinFormToWXAdapterDialog
    {
        #region WifiWhiteList start

        WX.Panel ID_WIFI_PANEL_HEADER;
        WX.StaticText lblWifiTitle;
        WX.Panel ID_WIFI_PANEL_BODY;
        WX.StaticText lblInfo;
        WX.RadioButton xrc_rdbAll;
        WX.RadioButton xrc_rdbSpecifySSID;
        WX.ListCtrl xrc_dgSSIDs;
        WX.Panel btnAddWifi;
        WX.StaticText sbAddWifi;
        WX.Panel btnRemove;
        WX.StaticText sbRemove;
        WX.Panel ID_F_PANEL_FOOTER;
        WX.StaticBitmap btnCancel;
        WX.StaticBitmap btnSave;
        WX.Window pnlLoader;
        /// <summary>
        /// Binds each field to its control in the loaded XRC dialog, so it has to run after
        /// LoadDialog. pnlLoader is not among these controls; the state methods check it for null
        /// before using it.
        /// </summary>
        void InitializeWifiWhiteListComponent()
        {

            this.ID_WIFI_PANEL_HEADER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_WIFI_PANEL_HEADER", typeof(WX.Panel));
            this.lblWifiTitle = (WX.StaticText)XmlResource.XrcCtrl(this, "lblWifiTitle", typeof(WX.StaticText));
            this.ID_WIFI_PANEL_BODY = (WX.Panel)XmlResource.XrcCtrl(this, "ID_WIFI_PANEL_BODY", typeof(WX.Panel));
            this.lblInfo = (WX.StaticText)XmlResource.XrcCtrl(this, "lblInfo", typeof(WX.StaticText));
            this.xrc_rdbAll = (WX.RadioButton)XmlResource.XrcCtrl(this, "rdbAll", typeof(WX.RadioButton));
            this.xrc_rdbSpecifySSID = (WX.RadioButton)XmlResource.XrcCtrl(this, "rdbSpecifySSID", typeof(WX.RadioButton));
            this.xrc_dgSSIDs = (WX.ListCtrl)XmlResource.XrcCtrl(this, "dgSSIDs", typeof(WX.ListCtrl));
            this.btnAddWifi = (WX.Panel)XmlResource.XrcCtrl(this, "btnAddWifi", typeof(WX.Panel));
            this.sbAddWifi = (WX.StaticText)XmlResource.XrcCtrl(this, "sbAddWifi", typeof(WX.StaticText));
            this.btnRemove = (WX.Panel)XmlResource.XrcCtrl(this, "btnRemove", typeof(WX.Panel));
            this.sbRemove = (WX.StaticText)XmlResource.XrcCtrl(this, "sbRemove", typeof(WX.StaticText));
            this.ID_F_PANEL_FOOTER = (WX.Panel)XmlResource.XrcCtrl(this, "ID_F_PANEL_FOOTER", typeof(WX.Panel));
            this.btnCancel = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnCancel", typeof(WX.StaticBitmap));
            this.btnSave = (WX.StaticBitmap)XmlResource.XrcCtrl(this, "btnSave", typeof(WX.StaticBitmap));
        }
        #endregion

        private Colour _ColorButtonBlue = System.Drawing.Color.FromArgb(0, 114, 198);
        private Colour _ColorButtonDisabled = System.Drawing.Color.FromArgb(166, 166, 166);
        private delegate void VoidNoParamDelegate();
        Themer themer;
        private WX.Colour silverCol = new WX.Colour(192, 192, 192);
        /// <summary>
        /// The init and show handlers are registered before LoadDialog, while the control lookups
        /// in InitializeComponent come after it. Every instance gets the shared title and a fixed
        /// 590x450 size.
        /// </summary>
        public WifiWhiteList(WX.Window parent)
        {
            themer = Themer.Get();
            EvtInitDialog(OnInitDlg);
            AddEventListener(Event.EvtIdShow, new EventListener(WifiWhiteList_Shown));
            bool b = XmlResource.Get().LoadDialog(this, parent, "WifiWhiteList");
            InitializeComponent();
            Title = Dalvonia.Forms.MainSmall.FORCED_DIALOG_TITLE;
            Size = new Size(590, 450);
        }
        /// <summary>
        /// Keyed by HashGenerator's hash of the SSID, so adding or loading the same name twice
        /// leaves one entry. The value keeps the name for display and saving.
        /// </summary>
        private Dictionary<ulong, DalvoniaNetworks> _ssids = new Dictionary<ulong, DalvoniaNetworks>();
        private class DalvoniaNetworks
        {
            public string SSID { get; set; }
        }
        /// <summary>
        /// Sets both radio buttons from AllowAllWifi. SetIdleState then enables the radios and the
        /// list in either mode; the show handler sets the list's enabled state from the same
        /// setting.
        /// </summary>
        private void OnInitDlg(object sender, Event e)
        {
            Configurations configs = Settings.GetInstance()._Configurations;
            xrc_rdbAll.Value = configs.AllowAllWifi;
            xrc_rdbSpecifySSID.Value = !configs.AllowAllWifi;
            SetIdleState();
            Layout();
        }
        /// <summary>
        /// Fills the labels and tooltips from resource strings, styles the panels and bitmaps as
        /// buttons, and wires the radio and button handlers.
        /// </summary>
        void InitializeComponent()
        {
            InitializeWifiWhiteListComponent();
            btnCancel.BackColor = Themer.COLOR_NAVIGATION_BTN_BLACK_BG;
            btnSave.BackColor = Themer.COLOR_NAVIGATION_BTN_BLACK_BG;


            lblWifiTitle.Text = GHelper.GetResourceString("IDS_WIFI_SAFELIST", true);
            lblInfo.Text = GHelper.GetResourceString("IDS_ALLOW_WIFI", true);

            this.xrc_rdbAll.Label = GHelper.GetResourceString("IDS_ALL_WIFI", true);
            this.xrc_rdbSpecifySSID.Label = GHelper.GetResourceString("IDS_SPECIFIC_WIFI", true);
            

            this.btnCancel.ToolTipText = GHelper.GetResourceString("CANCEL", true);
            this.btnSave.ToolTipText = GHelper.GetResourceString("SAVE", true);

            sbAddWifi.Text = GHelper.GetResourceString("IDS_ADD_NETWORK", true);
            sbRemove.Text = GHelper.GetResourceString("REMOVE", true);


            btnAddWifi.Buttonize(true, true, 110);
            btnRemove.Buttonize(true, true, 110);
            btnCancel.Buttonize(themer.HoverColorOfBlackButton.BGC, true);
            btnSave.Buttonize(themer.HoverColorOfBlackButton.BGC, true);


            xrc_rdbAll.Select += new EventListener(rdbAll_CheckedChanged);
            this.xrc_rdbSpecifySSID.Select += new EventListener(rdbSpecifySSID_CheckedChanged);

            
            this.btnAddWifi.Click += new EventListener(this.btnAddWifi_Click);
            this.btnRemove.Click += new EventListener(this.OnRemoveEntry);
            this.btnCancel.Click += new EventListener(this.btnCancel_Click);
            this.btnSave.Click += new EventListener(this.btnSave_Click);

            Layout();
        }
 
        private void gvFilters_Resized(object sender, Event e)
        {
        }

        /// <summary>
        /// Forces the other radio to the opposite value, then derives all styling from it. For
        /// example, selecting All makes SpecifySSID false, which greys the list to silver, disables
        /// it, and gives Add and Remove the disabled colour and state.
        /// </summary>
        private void rdbAll_CheckedChanged(object sender, Event e)
        {
            xrc_rdbSpecifySSID.Value = !xrc_rdbAll.Value;
            this.xrc_dgSSIDs.ForegroundColour = this.xrc_rdbSpecifySSID.Value ? WX.Colour.BlackColour : silverCol;
            this.xrc_dgSSIDs.Enabled = this.xrc_rdbSpecifySSID.Value;
            this.btnAddWifi.BackColor = xrc_rdbSpecifySSID.Value ? themer.MainButton.Normal.BGC : themer.MainButton.Disabled.BGC;
            this.btnRemove.BackColor = this.xrc_rdbSpecifySSID.Value ? themer.MainButton.Normal.BGC : themer.MainButton.Disabled.BGC;

            this.btnAddWifi.Enabled = xrc_rdbSpecifySSID.Value;
            this.btnRemove.Enabled = xrc_rdbSpecifySSID.Value;

        }
        /// <summary>
        /// Mirrors the All handler, then delegates to it so the list and button styling lives in
        /// one place. The second handler recomputes SpecifySSID as !All, which is the same value.
        /// </summary>
        private void rdbSpecifySSID_CheckedChanged(object sender, Event e)
        {
            this.xrc_rdbAll.Value = !xrc_rdbSpecifySSID.Value;
            this.xrc_dgSSIDs.Enabled = this.xrc_rdbSpecifySSID.Value;
            rdbAll_CheckedChanged(sender, e);
        }



        /**
         * Checks the data and translates it from internaldatastructures into network-filter data structures.
         */
        private string GetSSIDsAsWildCards()
        {
            // A separator follows every name, so the result has a trailing ';'. For example,
            // {"Home","Office"} gives "Home;Office;". Empty names are skipped, and an empty
            // dictionary gives "". Names appear in dictionary enumeration order.
            string wildCard = string.Empty;
            foreach (KeyValuePair<ulong, DalvoniaNetworks> item in _ssids)
            {
                if (string.IsNullOrEmpty(item.Value.SSID))
                    continue;
                wildCard = wildCard + item.Value.SSID;
                wildCard = wildCard + ";";    // seperator between allowed network names
            }
            return wildCard;
        }

        private void btnSave_Click(object sender, Event e)
        {
            Settings settings = Settings.GetInstance();

            string oldSafeWifi = settings._Configurations.WifiSafelist;
            bool oldAllowAllWifi = settings._Configurations.AllowAllWifi;

            string newWifiWildCard = GetSSIDsAsWildCards();

            // Choosing specific networks with no names left saves allow-all. For example, if
            // rdbAll is false and the list is empty, the result is still true.
            settings._Configurations.AllowAllWifi = xrc_rdbAll.Value || string.IsNullOrEmpty(newWifiWildCard);
            settings._Configurations.WifiSafelist = newWifiWildCard;

            Settings.GetInstance().SaveConfig();

            // RestartBackup runs on a new thread, so this handler returns at once. The dialog
            // closes later, when that thread calls CloseDialog.
            if (settings._Configurations.AllowAllWifi != oldAllowAllWifi || settings._Configurations.WifiSafelist != oldSafeWifi)
            {


                Thread t = new Thread(RestartBackup);
                t.Start();
            }
            else
            {
                this.Close();
            }
        }

        
        private void RestartBackup()
        {
            // Gives the worker thread the invariant culture, because an empty culture name selects
            // it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            // From this thread, SetWorkingState only posts itself to the UI thread and returns.
            // The backup calls below do not wait for the controls to be disabled.
            SetWorkingState();

            DalvoniaTaskBarIcon.oBackupManager.vAbortbackup( false);
            DalvoniaTaskBarIcon.oBackupManager.vStartBackup( ScanType.SCHEDULED, true);
            // The status is read after the scheduled start. Idle triggers an immediate backup,
            // Running is paused, and any other status is left as it is.
            if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Idle)
            {
                DalvoniaTaskBarIcon.oBackupManager.vStartBackupNow();
            }
            else if (DalvoniaTaskBarIcon.oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Running)
            {
                DalvoniaTaskBarIcon.oBackupManager.vPauseBackup();
            }

            CloseDialog();
        }


        /**
         * Set the form in a busy state which means the PleaseWaitLogo is shown and the buttons are disabled (for example because a server request is being executed).
         */
        private void SetWorkingState()
        {
            // Invoke(string) posts this method's name, and the base class later finds it by
            // reflection on the UI thread. The string must therefore match the method name
            // exactly.
            if (InvokeRequired)
            {
                Invoke("SetWorkingState", null);
                return;
            }

            // The chained assignment disables Save, Cancel, both radios and the list in one
            // statement.
            this.btnSave.Enabled = this.btnCancel.Enabled = 
                this.xrc_rdbAll.Enabled =   this.xrc_rdbSpecifySSID.Enabled =  this.xrc_dgSSIDs.Enabled = false;

            if (pnlLoader != null)
                pnlLoader.Visible = true;


        }



        /**
          * Sets the form to the idle state which should be when the form is shown or when the previous executed request is completed.
          */
        private void SetIdleState()
        {
            if (InvokeRequired)
            {
                Invoke("SetIdleState", null);
                return;
            }

            // Only the radios and the list are re-enabled here; Save and Cancel are not touched.
            this.xrc_rdbAll.Enabled = this.xrc_rdbSpecifySSID.Enabled = xrc_dgSSIDs.Enabled = true;


            if (pnlLoader != null)
                pnlLoader.Visible = false;

        }

        private void CloseDialog()
        {
            if (InvokeRequired)
            {
                // Posting by name is the only way Close reaches the UI thread when RestartBackup
                // calls this.
                Invoke("CloseDialog", null);
                return;
            }
            this.Close();

        }
        

        private void btnCancel_Click(object sender, Event e)
        {
            this.Close();
  
        }


        private void WifiWhiteList_Shown(object sender, Event e)
        {
            // The list is enabled only when specific networks are saved as the mode.
            this.xrc_dgSSIDs.Enabled = !Settings.GetInstance()._Configurations.AllowAllWifi;

            string[] ssids = Settings.GetInstance()._Configurations.WifiSafelist.Split(new char[] { ';' });


            // The dictionary is rebuilt from settings on each show, so names added but not saved
            // earlier do not carry over.
            _ssids.Clear();
            foreach (string ssid in ssids)
            {
                // Splitting "Home;Office;" yields a trailing empty string, which is skipped here.
                if (string.IsNullOrEmpty(ssid))
                    continue;
                ulong hashIndex = HashGenerator.uComputeHashForString(ssid);
                
                _ssids[hashIndex] = new DalvoniaNetworks() { SSID = ssid };
            }

            populateList();

        }

        private void btnAddWifi_Click(object sender, Event e)
        {
            AddWifi addWifiDialog = new AddWifi();
            addWifiDialog.StartPosition = FormStartPosition.CenterParent;
            
            // The modal result is reduced to OK or Cancel, and only OK adds anything.
            ShowModalResults result = addWifiDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? ShowModalResults.OK : ShowModalResults.Cancel;

            if (result == ShowModalResults.OK)
            {
                List<string> ssidslist = addWifiDialog.GetSelectedSSIDs();
                // An empty selection returns without rebuilding the list.
                if (ssidslist.Count == 0)
                    return;
                foreach (string ssid in ssidslist)
                {
                    ulong index = HashGenerator.uComputeHashForString(ssid);
                    // A name whose hash is already a key is skipped, so adding an existing network
                    // changes nothing.
                    if (_ssids.ContainsKey(index))
                        continue;
                    DalvoniaNetworks zNet = new DalvoniaNetworks() { SSID = ssid };
                    _ssids[index] = zNet;
                }
                populateList();
            }
        }

        

        /// <summary>
        /// Rebuilds the list control from the dictionary values. Row positions follow enumeration
        /// order, not the order in which names were added.
        /// </summary>
        private void populateList()
        {
            List<DalvoniaNetworks> ssidlist = new List<DalvoniaNetworks>();
            ssidlist.AddRange(this._ssids.Values);
            xrc_dgSSIDs.DeleteAllItems();
            for (int i = 0; i < ssidlist.Count; i++)
                xrc_dgSSIDs.InsertItem(i, ssidlist[i].SSID);
        }
        


        private void OnRemoveEntry(object sender, Event e)
        {
            // The selected names leave the list, by the hash they were added under.
            for (int item = xrc_dgSSIDs.GetNextItem(-1, ListNextItem.All, ListItemState.Selected); item != -1; item = xrc_dgSSIDs.GetNextItem(item, ListNextItem.All, ListItemState.Selected))
                _ssids.Remove(HashGenerator.uComputeHashForString(xrc_dgSSIDs.GetItemText(item)));
            // Entries are removed only from the dictionary during the loop, so the control's rows
            // and selection stay stable until the list is rebuilt here.
            populateList();
        }
        

        private void dgSSIDs_CellContentClick(object sender, Event e)
        {
        }

        

    }
}
