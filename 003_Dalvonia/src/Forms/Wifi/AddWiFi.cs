/*
 * Lets the user pick WiFi SSIDs, either from a live scan of nearby networks or typed as a
 * semicolon-separated list. On load, a loader panel is shown and a background thread enumerates
 * networks through the NativeWifi WlanClient. That thread builds one WifiNetwork row per distinct
 * SSID, pre-checks SSIDs already in the configured safelist, and marshals grid and state updates
 * back to the UI thread through cached delegates. A 15-second timer aborts the scan thread if it
 * is still running. Save gathers the checked rows or the typed text into a list returned by
 * GetSelectedSSIDs, and theme changes recolor the form through a static event that Dispose
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using NativeWifi;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using Platforms;

namespace Dalvonia.Forms.Wifi
{
    public class AddWifi : Form
    {
        #region Fields

        /// <summary>
        /// Keyed by Platform.ComputeHash of the SSID, so a network reported twice (by several
        /// interfaces or access points) yields one row, and the first report wins. The scan thread
        /// writes it and the UI thread reads it in UpdateWifiList.
        /// </summary>
        private Dictionary<ulong, WifiNetwork> _wifiNetworks = new Dictionary<ulong, WifiNetwork>();
        /// <summary>
        /// Created lazily on the first cross-thread call and reused afterwards; the same holds for
        /// the other two delegate fields.
        /// </summary>
        private SetDrivesLoadingDelegate _delSetLodingState;
        private SetDrivesIdleDelegate _delSetIdleState;
        /// <summary>
        /// Cleared and refilled by each btnSave_Click; GetSelectedSSIDs hands out this same
        /// instance.
        /// </summary>
        private List<string> _selectedSSIDs = new List<string>();
        /// <summary>
        /// Created once by LoadSSIDs and restarted on every load, so the 15-second limit counts
        /// from the latest refresh.
        /// </summary>
        private System.Timers.Timer _ScanAbortTimer;
        /// <summary>
        /// At most one scan runs at a time, because LoadSSIDs starts a new thread only when this
        /// one is null or finished.
        /// </summary>
        private Thread _populateSSIDsThread;
        private UpdateDrivesListDelegate _delUpdateDrives;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because every later step touches designer-created
        /// controls; InitFormFonts, for example, indexes grid columns 0, 2 and 3.
        /// </summary>
        public AddWifi()
        {
            InitializeComponent();
            InitFormFonts();

            InitForm();
            InitMain();

            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor), ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor), Policy.IsLightTheme() ? 0 : 1);
            LoadColors();
            // This static event would keep the form reachable after closing, which is why Dispose
            // removes the handler.
            Dalvonia.Theme.ThemeLoader.ThemeChanged += new EventHandler(OnThemeChanged);
        }

        #endregion

        /// <summary>
        /// Order matters: ChangeControlColors recolors all controls generically, then LoadColors
        /// runs last so its per-control choices win.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            FormBorderHelper.ApplyTheme(this, ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor), ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor), Policy.IsLightTheme() ? 0 : 1);
            ThemeLoader.ChangeControlColors(this);
            LoadColors();
        }

        /// <summary>
        /// Maps theme color ids onto each control individually, including the loader panel and
        /// owner-drawn tooltip colors read by toolTip1_Draw.
        /// </summary>
        private void LoadColors()
        {
            this.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor);
            this.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            pnlMain.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor);
            pnlMain.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            lnkRefreshNetworks.LinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkLabelForeColor);
            lnkRefreshNetworks.VisitedLinkColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LinkLabelActiveColor);
            txtSSIDs.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TextBoxBackColor);
            txtSSIDs.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.TextBoxForeColor);
            lblExampleSSID.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridHeaderForeColor);
            dgSSIDs.BackgroundColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridForeColor);
            dgSSIDs.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridBackColor);
            dgSSIDs.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowBackColor);
            dgSSIDs.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowForeColor);
            dgSSIDs.DefaultCellStyle.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridForeColor);
            dgSSIDs.DefaultCellStyle.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridBackColor);
            dgSSIDs.BackgroundColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridForeColor);
            dgSSIDs.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridBackColor);
            dgSSIDs.ColumnHeadersDefaultCellStyle.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowBackColor);
            dgSSIDs.ColumnHeadersDefaultCellStyle.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowForeColor);
            dgSSIDs.RowsDefaultCellStyle.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowBackColor);
            dgSSIDs.RowsDefaultCellStyle.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.DatagridRowForeColor);
            pnlHeader.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.PanelHeaderBackColor);
            lblTitle.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.HeaderForeColor);
            pnlFooter.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonFooterForeColor);
            btnSave.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonFooterTextColor);
            btnSave.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LabelLoaderForeColor);
            btnSave.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonFooterForeColor);
            btnCancel.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonFooterTextColor);
            btnCancel.FlatAppearance.MouseOverBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LabelLoaderForeColor);
            btnCancel.FlatAppearance.MouseDownBackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ButtonFooterForeColor);
            pnlSSIDLoader.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.LabelLoaderBackColor);
            toolTip1.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipBackColor);
            toolTip1.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.ToolTipForeColor);
            panel3.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor);
            panel3.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
            lblWifiLoader.BackColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormBackColor);
            lblWifiLoader.ForeColor = ThemeLoader.GetColor(Dalvonia.Theme.ColorIds.FormForeColor);
        }

        /// <summary>
        /// Replaces the designer's fixed fonts with the family returned by GHelper.GetFont, keeping
        /// sizes in points. It also swaps in a fresh header cell style at 8pt.
        /// </summary>
        private void InitFormFonts()
        {
            string fnt = GHelper.GetFont();
            pnlMain.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblTitle.Font = new Font(fnt, 16F, FontStyle.Regular, GraphicsUnit.Point);
            rdbAddAvailable.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point);
            rdbAddManual.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtSSIDs.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point);
            lblExampleSSID.Font = new Font(fnt, 8F, FontStyle.Regular, GraphicsUnit.Point);
            btnSave.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point);
            btnCancel.Font = new Font(fnt, 10F, FontStyle.Regular, GraphicsUnit.Point);

            DataGridViewCellStyle cellstyle = new DataGridViewCellStyle();
            cellstyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellstyle.BackColor = SystemColors.Control;
            cellstyle.Font = new Font(fnt, 8F, FontStyle.Regular, GraphicsUnit.Point);
            cellstyle.ForeColor = Color.Black;
            cellstyle.SelectionBackColor = SystemColors.Highlight;
            cellstyle.SelectionForeColor = SystemColors.HighlightText;
            cellstyle.WrapMode = DataGridViewTriState.True;
            dgSSIDs.ColumnHeadersDefaultCellStyle = cellstyle;
            // Indices follow the designer's column order: 0 Selected, 1 SSID, 2 SignalStrength, 3
            // SecurityImage.
            this.dgSSIDs.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgSSIDs.Columns[0].Width = 50;
            dgSSIDs.Columns[2].Width = 40;
            dgSSIDs.Columns[3].Width = 35;
            this.dgSSIDs.Columns[0].HeaderCell.DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        /// <summary>
        /// Sizes the window so its client area exactly fits pnlMain.
        /// </summary>
        private void InitForm()
        {
            Text = GHelper.GetResourceString("APP_TITLE", true);
            Icon = (Icon)GHelper.GetResourceImage("CLOUD_MAIN", this);

            // Setting the outer size to the panel size first exposes how much the borders and
            // caption eat. For a 600x450 panel with 16 pixels of side borders and 39 of caption,
            // the window ends at 616x489 with a 600x450 client area.
            Size = pnlMain.Size;
            int heightDiff = Height - ClientRectangle.Height;
            int widthDiff = Width - ClientRectangle.Width;
            Width += widthDiff;
            Height += heightDiff;

            pnlMain.Location = new Point(0, 0);
        }

        /// <summary>
        /// Loads localized texts and button images; OwnerDraw hands tooltip painting to
        /// toolTip1_Draw.
        /// </summary>
        private void InitMain()
        {
            lblTitle.Text = GHelper.GetResourceString("IDS_ADD_NETWORK_TITLE", true);
            rdbAddAvailable.Text = GHelper.GetResourceString("IDS_SELECT_AVAILABLE_WIFI", true);
            rdbAddManual.Text = GHelper.GetResourceString("IDS_ADD_MANUAL_WIFI", true);
            lnkRefreshNetworks.Text = GHelper.GetResourceString("REFRESH", true);
            lblExampleSSID.Text = GHelper.GetResourceString("IDS_SSID_EXAMPLE", true);

            toolTip1.OwnerDraw = true;
            toolTip1.Draw += new DrawToolTipEventHandler(toolTip1_Draw);
            toolTip1.SetToolTip(btnCancel, GHelper.GetResourceString("CANCEL", true));
            toolTip1.SetToolTip(btnSave, GHelper.GetResourceString("SAVE", true));

            btnSave.Image = (Image)GHelper.GetResourceImage("IMG_DONE_SMALL", this);
            btnCancel.Image = (Image)GHelper.GetResourceImage("IMG_BACK_SMALL", this);
        }

        /// <summary>
        /// Paints tooltips in theme colors instead of the system look.
        /// </summary>
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(ThemeLoader.GetColor(Theme.ColorIds.ToolTipBackColor)), e.Bounds);
            // Width and Height are reduced by 1 because DrawRectangle covers one pixel more than
            // its size, which would push the right and bottom edges outside the bounds.
            e.Graphics.DrawRectangle(new Pen(ThemeLoader.GetColor(Theme.ColorIds.ButtonBorderColor)),
            new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            // The 3/2-pixel inset keeps the text off the border on every side.
            TextRenderer.DrawText(e.Graphics, e.ToolTipText,
            e.Font, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 2, e.Bounds.Width - 6, e.Bounds.Height - 4),
            ThemeLoader.GetColor(Theme.ColorIds.ToolTipForeColor), ThemeLoader.GetColor(Theme.ColorIds.ToolTipBackColor),
            TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread it re-enters itself through a
        /// synchronous Invoke. It blocks the grid and both buttons while a scan runs.
        /// </summary>
        private void SetLoadingState()
        {
            if (this.InvokeRequired)
            {
                if (_delSetLodingState == null)
                {
                    _delSetLodingState = new SetDrivesLoadingDelegate(SetLoadingState);
                }
                this.Invoke(_delSetLodingState, null);
            }
            else
            {
                pnlSSIDLoader.Visible = true;
                pnlSSIDLoader.BringToFront();
                dgSSIDs.Enabled = false;
                btnSave.Enabled = false;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Counterpart of SetLoadingState, with the same self-marshalling. It is called by the scan
        /// thread once it finishes or is aborted.
        /// </summary>
        private void SetIdleState()
        {
            if (this.InvokeRequired)
            {
                if (_delSetIdleState == null)
                {
                    _delSetIdleState = new SetDrivesIdleDelegate(SetIdleState);
                }
                this.Invoke(_delSetIdleState, null);
            }
            else
            {
                pnlSSIDLoader.Visible = false;
                dgSSIDs.Enabled = true;
                btnSave.Enabled = true;
                btnCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, since the timer has no synchronizing object;
        /// btnCancel_Click also calls it directly with null arguments.
        /// </summary>
        private void _ScanAbortTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_ScanAbortTimer != null)
            {
                // Stopping first makes the timer fire once per load rather than every 15 seconds.
                _ScanAbortTimer.Stop();
            }

            if (_populateSSIDsThread != null && _populateSSIDsThread.IsAlive)
            {
                // The abort surfaces as a ThreadAbortException inside PopulateSSIDs, which catches
                // it and resets it so the thread still publishes partial results and returns the
                // form to idle.
                _populateSSIDsThread.Abort();
            }
        }

        /// <summary>
        /// Starts or restarts a scan on a worker thread and arms the abort timer.
        /// </summary>
        private void LoadSSIDs()
        {
            if (_ScanAbortTimer == null)
            {
                _ScanAbortTimer = new System.Timers.Timer();
                _ScanAbortTimer.Elapsed += new ElapsedEventHandler(_ScanAbortTimer_Elapsed);
                // Interval in milliseconds: 1000 * 15 = 15 seconds.
                _ScanAbortTimer.Interval = (1000 * 15);
            }

            SetLoadingState();
            // If a scan is still running, no second thread starts, but the timer below is still
            // restarted, which gives the running scan a fresh 15 seconds.
            if (_populateSSIDsThread == null || !_populateSSIDsThread.IsAlive)
            {
                _populateSSIDsThread = new Thread(new ThreadStart(PopulateSSIDs));
                _populateSSIDsThread.Start();
            }
            // Stop then Start resets the countdown; Start alone on a running timer would not.
            _ScanAbortTimer.Stop();
            _ScanAbortTimer.Start();
        }

        /// <summary>
        /// Parses the safelist setting into SSIDs for pre-checking rows. Null or empty gives an
        /// empty list. Spaces are removed and commas count as separators, so "Home, Work;Cafe"
        /// becomes "Home;Work;Cafe" and then [Home, Work, Cafe]. Empty entries survive: "A;;B"
        /// gives ["A", "", "B"].
        /// </summary>
        private List<string> GetSavedWifiList()
        {
            string savedWifi = Settings.GetInstance()._Configurations.WifiSafelist;
            if (string.IsNullOrEmpty(savedWifi))
            {
                return new List<string>();
            }
            savedWifi = savedWifi.Replace(" ", "").Replace(",", ";");
            string[] lst = savedWifi.Split(new char[] { ';' });
            List<string> result = new List<string>();
            result.AddRange(lst);
            return result;
        }

        /// <summary>
        /// Worker-thread body: fills _wifiNetworks, pushes it to the grid and restores the idle
        /// state.
        /// </summary>
        private void PopulateSSIDs()
        {
            // An empty culture name gives the invariant culture, so formatting in the log lines
            // below is the same on every machine.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(string.Empty);
            try
            {
                // Each scan starts from an empty map, so networks no longer in range disappear
                // from the grid.
                _wifiNetworks.Clear();
                WlanClient client = new WlanClient();
                foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
                {
                    // The flags also request entries for ad hoc and manually set-up hidden
                    // profiles, not just networks currently broadcasting.
                    Wlan.WlanAvailableNetwork[] networks = wlanIface.GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags.IncludeAllAdhocProfiles | Wlan.WlanGetAvailableNetworkFlags.IncludeAllManualHiddenProfiles);

                    // Reread once per interface; matching against it uses exact, case-sensitive
                    // string comparison.
                    List<string> savedWifiList = GetSavedWifiList();

                    foreach (Wlan.WlanAvailableNetwork network in networks)
                    {
                        Wlan.WlanAvailableNetwork w = network;
                        // Only the first SSIDLength bytes of the fixed SSID buffer are meaningful,
                        // and they are decoded as ASCII.
                        string ssid = new string(Encoding.ASCII.GetChars(w.dot11Ssid.SSID, 0, (int)w.dot11Ssid.SSIDLength));
                        // Networks with an empty SSID, such as hidden ones, get no row.
                        if (!string.IsNullOrEmpty(ssid))
                        {
                            ulong id = Platform.ComputeHash(ssid);
                            if (!_wifiNetworks.ContainsKey(id))
                            {
                                WifiNetwork nn = new WifiNetwork
                                {
                                    IsSecure = w.securityEnabled,
                                    SignalStrengthPercentage = w.wlanSignalQuality,
                                    SSID = ssid,
                                    Selected = savedWifiList.Contains(ssid)
                                };

                                Image img = null;
                                // wlanSignalQuality is a 0–100 percentage. Quality 70 maps to
                                // WIFI_FULL, 40 to WIFI_MEDIUM, and 10 to WIFI_LOW.
                                if (nn.SignalStrengthPercentage >= (uint)66)
                                {
                                    img = (Image)GHelper.GetResourceImage("WIFI_FULL", this);
                                }
                                else if ((nn.SignalStrengthPercentage >= (uint)33) && (nn.SignalStrengthPercentage < (uint)66))
                                {
                                    img = (Image)GHelper.GetResourceImage("WIFI_MEDIUM", this);
                                }
                                else
                                {
                                    img = (Image)GHelper.GetResourceImage("WIFI_LOW", this);
                                }
                                nn.SetSignalStrengthImage(img);

                                Image imgSec = null;
                                if (nn.IsSecure)
                                {
                                    imgSec = (Image)GHelper.GetResourceImage("WIFI_SECURE", this);
                                }
                                else
                                {
                                    imgSec = (Image)GHelper.GetResourceImage("WIFI_NOT_SECURE", this);
                                }
                                nn.SetSecurityImage(imgSec);

                                // Stored only after both images are set, so the grid never binds a
                                // row that lacks them.
                                _wifiNetworks[id] = nn;
                                #region logger
                                string msg = string.Format("Found WiFi: SSID: {0}\tQuality: {1}\tSecure: {2}", ssid, w.wlanSignalQuality, w.securityEnabled);
                                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile(msg);
                                #endregion
                            }
                        }
                    }
                }
                // Publishes the list on the normal path; the call after the catch covers the
                // aborted and failed paths too.
                UpdateWifiList();
            }
            catch (Exception ex)
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed to populate SSIDs");
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Exception: ", ex);
                // ResetAbort cancels the automatic rethrow at the end of the catch, letting
                // execution reach the final update and idle step below.
                if (ex is ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
            }
            // If the form is closed or disposed before the scan ends, Invoke throws one of these
            // two exceptions, and the thread simply ends.
            try
            {
                UpdateWifiList();
                SetIdleState();
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Snapshots the map's values into a new list and rebinds the grid to it on the UI thread.
        /// </summary>
        private void UpdateWifiList()
        {
            if (this.InvokeRequired)
            {
                if (_delUpdateDrives == null)
                {
                    _delUpdateDrives = new UpdateDrivesListDelegate(UpdateWifiList);
                }
                this.Invoke(_delUpdateDrives, null);
            }
            else
            {
                List<WifiNetwork> nets = new List<WifiNetwork>();
                nets.AddRange(_wifiNetworks.Values);

                // With auto-generation off, only the four designer columns appear, each bound by
                // its DataPropertyName to a WifiNetwork property.
                dgSSIDs.AutoGenerateColumns = false;
                // Clearing first forces a full rebind even though the new list has the same
                // element type.
                dgSSIDs.DataSource = null;
                dgSSIDs.DataSource = nets;
            }
        }

        private void lnkRefreshNetworks_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadSSIDs();
        }

        /// <summary>
        /// Switches between the two input modes. Only this radio button has a handler, but both
        /// share a container, so checking either one flips this button's Checked value and fires
        /// it.
        /// </summary>
        private void rdbAddAvailable_CheckedChanged(object sender, EventArgs e)
        {
            dgSSIDs.Enabled = rdbAddAvailable.Checked;
            lnkRefreshNetworks.Enabled = rdbAddAvailable.Checked;
            txtSSIDs.Enabled = !rdbAddAvailable.Checked;
            dgSSIDs.ForeColor = rdbAddAvailable.Checked ? Color.Black : Color.Silver;
        }

        /// <summary>
        /// Column 0 is the checkbox; committing at once writes the click through to
        /// WifiNetwork.Selected instead of waiting for the cell to lose focus.
        /// </summary>
        private void dgSSIDs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0) //Selected
            {
                dgSSIDs.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void AddWifi_Load(object sender, EventArgs e)
        {
            dgSSIDs.ReadOnly = false;
            dgSSIDs.Enabled = true;
            // Overrides the designer's EditProgrammatically so a single click enters edit mode on
            // the checkbox cells.
            dgSSIDs.EditMode = DataGridViewEditMode.EditOnEnter;
            LoadSSIDs();
        }

        /// <summary>
        /// Checked is assigned and the handler called directly because assigning true to a button
        /// that is already checked raises no CheckedChanged.
        /// </summary>
        private void AddWifi_Shown(object sender, EventArgs e)
        {
            rdbAddAvailable.Checked = true;
            rdbAddAvailable_CheckedChanged(rdbAddAvailable, null);
        }

        /// <summary>
        /// Reuses the timer handler to stop the timer and abort any running scan before the form
        /// closes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            _ScanAbortTimer_Elapsed(this, null);
            Close();
        }

        /// <summary>
        /// Collects the SSIDs from whichever mode is active.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            _selectedSSIDs.Clear();
            if (rdbAddAvailable.Checked)
            {
                for (int v = 0; v < dgSSIDs.Rows.Count; v++)
                {
                    // Cells are looked up by column name, so the designer's Name values "Selected"
                    // and "SSID" must not change.
                    if (Convert.ToBoolean(dgSSIDs.Rows[v].Cells["Selected"].Value))
                    {
                        DataGridViewCell c = dgSSIDs.Rows[v].Cells["SSID"];
                        if (c != null)
                        {
                            object val1 = c.Value;
                            if (val1 != null)
                            {
                                string ssid = val1.ToString();
                                _selectedSSIDs.Add(ssid);
                            }
                        }
                    }
                }
            }
            else
            {
                // Entries are split on ';' only and not trimmed: "Home; Work" yields "Home" and "
                // Work". Empty pieces, such as the one after a trailing ';', are dropped.
                string[] ss = txtSSIDs.Text.Split(new char[] { ';' });
                foreach (string s in ss)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        _selectedSSIDs.Add(s);
                    }
                }
            }
            Close();
        }

        /// <summary>
        /// Empty until Save is pressed; Cancel leaves it as it was.
        /// </summary>
        public List<string> GetSelectedSSIDs()
        {
            return _selectedSSIDs;
        }

        /// <summary>
        /// Any key press applies the inverse of the first selected row's check state to every
        /// selected row. With rows 1 (checked) and 3 (unchecked) selected, toggle is true, so both
        /// become unchecked.
        /// </summary>
        private void dgSSIDs_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool toggle = false;
            bool first = false;
            for (int v = 0; v < dgSSIDs.Rows.Count; v++)
            {
                if (Convert.ToBoolean(dgSSIDs.Rows[v].Selected))
                {
                    if (!first)
                    {
                        toggle = Convert.ToBoolean(dgSSIDs.Rows[v].Cells["Selected"].Value);
                        first = true;
                    }
                    dgSSIDs.Rows[v].Cells["Selected"].Value = !toggle;
                }
            }
        }

        #region Designer

        private IContainer components = null;
        private Panel pnlMain;
        private Panel pnlSSIDLoader;
        private Panel panel3;
        private PictureBox ImgDrivesLoader;
        private Label lblWifiLoader;
        private DataGridView dgSSIDs;
        private LinkLabel lnkRefreshNetworks;
        private Panel pnlFooter;
        private Button btnSave;
        private Panel pnlHeader;
        private Label lblTitle;
        private RadioButton rdbAddManual;
        private RadioButton rdbAddAvailable;
        private Label lblExampleSSID;
        private TextBox txtSSIDs;
        private Button btnCancel;
        private ToolTip toolTip1;
        /// <summary>
        /// These column names are the lookup keys used by btnSave_Click and dgSSIDs_KeyPress.
        /// </summary>
        private DataGridViewCheckBoxColumn Selected;
        private DataGridViewTextBoxColumn SSID;
        private DataGridViewImageColumn SignalStrength;
        private DataGridViewImageColumn SecurityImage;

        /// <summary>
        /// Removal works with a new delegate instance because delegate equality compares target and
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dalvonia.Theme.ThemeLoader.ThemeChanged -= new EventHandler(OnThemeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The loader panel sits outside pnlMain as a separate top-level child so
        /// BringToFront can lift it over the form's other content.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddWifi));
            this.pnlMain = new Panel();
            this.lblExampleSSID = new Label();
            this.txtSSIDs = new TextBox();
            this.rdbAddManual = new RadioButton();
            this.rdbAddAvailable = new RadioButton();
            this.dgSSIDs = new DataGridView();
            this.Selected = new DataGridViewCheckBoxColumn();
            this.SSID = new DataGridViewTextBoxColumn();
            this.SignalStrength = new DataGridViewImageColumn();
            this.SecurityImage = new DataGridViewImageColumn();
            this.lnkRefreshNetworks = new LinkLabel();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.pnlHeader = new Panel();
            this.lblTitle = new Label();
            this.pnlSSIDLoader = new Panel();
            this.panel3 = new Panel();
            this.ImgDrivesLoader = new PictureBox();
            this.lblWifiLoader = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.pnlMain.SuspendLayout();
            ((ISupportInitialize)(this.dgSSIDs)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlSSIDLoader.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.ImgDrivesLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = Color.White;
            this.pnlMain.Controls.Add(this.lblExampleSSID);
            this.pnlMain.Controls.Add(this.txtSSIDs);
            this.pnlMain.Controls.Add(this.rdbAddManual);
            this.pnlMain.Controls.Add(this.rdbAddAvailable);
            this.pnlMain.Controls.Add(this.dgSSIDs);
            this.pnlMain.Controls.Add(this.lnkRefreshNetworks);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.pnlMain.ForeColor = Color.FromArgb(51, 51, 51);
            this.pnlMain.Location = new Point(19, 2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(600, 450);
            this.pnlMain.TabIndex = 10;
            // 
            // lblExampleSSID
            // 
            this.lblExampleSSID.AutoSize = true;
            this.lblExampleSSID.Font = new Font("Arial", 8F);
            this.lblExampleSSID.ForeColor = Color.FromArgb(85, 85, 85);
            this.lblExampleSSID.Location = new Point(47, 360);
            this.lblExampleSSID.Name = "lblExampleSSID";
            this.lblExampleSSID.Size = new Size(317, 14);
            this.lblExampleSSID.TabIndex = 37;
            this.lblExampleSSID.Text = "Note: Separate SSIDs with a semi-colon (Example: Home; Work) ";
            // 
            // txtSSIDs
            // 
            this.txtSSIDs.Enabled = false;
            this.txtSSIDs.Font = new Font("Arial", 10F);
            this.txtSSIDs.Location = new Point(50, 333);
            this.txtSSIDs.Name = "txtSSIDs";
            this.txtSSIDs.Size = new Size(500, 23);
            this.txtSSIDs.TabIndex = 36;
            // 
            // rdbAddManual
            // 
            this.rdbAddManual.AutoSize = true;
            this.rdbAddManual.Cursor = Cursors.Hand;
            this.rdbAddManual.Font = new Font("Arial", 10F);
            this.rdbAddManual.Location = new Point(29, 307);
            this.rdbAddManual.Name = "rdbAddManual";
            this.rdbAddManual.Size = new Size(164, 20);
            this.rdbAddManual.TabIndex = 34;
            this.rdbAddManual.TabStop = true;
            this.rdbAddManual.Text = "Add network manually";
            this.rdbAddManual.UseVisualStyleBackColor = true;
            // 
            // rdbAddAvailable
            // 
            this.rdbAddAvailable.AutoSize = true;
            this.rdbAddAvailable.Cursor = Cursors.Hand;
            this.rdbAddAvailable.Font = new Font("Arial", 10F);
            this.rdbAddAvailable.Location = new Point(29, 70);
            this.rdbAddAvailable.Name = "rdbAddAvailable";
            this.rdbAddAvailable.Size = new Size(217, 20);
            this.rdbAddAvailable.TabIndex = 33;
            this.rdbAddAvailable.TabStop = true;
            this.rdbAddAvailable.Text = "Select from available networks";
            this.rdbAddAvailable.UseVisualStyleBackColor = true;
            this.rdbAddAvailable.CheckedChanged += new EventHandler(this.rdbAddAvailable_CheckedChanged);
            // 
            // dgSSIDs
            // 
            this.dgSSIDs.AllowUserToAddRows = false;
            this.dgSSIDs.AllowUserToDeleteRows = false;
            this.dgSSIDs.AllowUserToResizeColumns = false;
            this.dgSSIDs.AllowUserToResizeRows = false;
            this.dgSSIDs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgSSIDs.BackgroundColor = Color.White;
            this.dgSSIDs.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgSSIDs.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            headerCellStyle.ForeColor = Color.Black;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgSSIDs.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgSSIDs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSSIDs.Columns.AddRange(new DataGridViewColumn[] {
            this.Selected,
            this.SSID,
            this.SignalStrength,
            this.SecurityImage});
            this.dgSSIDs.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgSSIDs.EnableHeadersVisualStyles = false;
            this.dgSSIDs.ImeMode = ImeMode.NoControl;
            this.dgSSIDs.Location = new Point(50, 97);
            this.dgSSIDs.Name = "dgSSIDs";
            this.dgSSIDs.RowHeadersVisible = false;
            this.dgSSIDs.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgSSIDs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgSSIDs.ShowCellErrors = false;
            this.dgSSIDs.ShowCellToolTips = false;
            this.dgSSIDs.ShowEditingIcon = false;
            this.dgSSIDs.ShowRowErrors = false;
            this.dgSSIDs.Size = new Size(500, 166);
            this.dgSSIDs.TabIndex = 1;
            this.dgSSIDs.CellContentClick += new DataGridViewCellEventHandler(this.dgSSIDs_CellContentClick);
            this.dgSSIDs.KeyPress += new KeyPressEventHandler(this.dgSSIDs_KeyPress);
            // 
            // Selected
            // 
            this.Selected.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Selected.DataPropertyName = "Selected";
            this.Selected.FalseValue = "false";
            this.Selected.HeaderText = "";
            this.Selected.MinimumWidth = 20;
            this.Selected.Name = "Selected";
            this.Selected.Resizable = DataGridViewTriState.False;
            this.Selected.TrueValue = "true";
            this.Selected.Width = 20;
            // 
            // SSID
            // 
            this.SSID.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.SSID.DataPropertyName = "SSID";
            this.SSID.FillWeight = 212.0709F;
            this.SSID.HeaderText = "";
            this.SSID.MinimumWidth = 20;
            this.SSID.Name = "SSID";
            this.SSID.ReadOnly = true;
            // 
            // SignalStrength
            // 
            this.SignalStrength.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SignalStrength.DataPropertyName = "SignalStrength";
            this.SignalStrength.Description = "Signal Strength";
            this.SignalStrength.FillWeight = 54.0308F;
            this.SignalStrength.HeaderText = "";
            this.SignalStrength.MinimumWidth = 20;
            this.SignalStrength.Name = "SignalStrength";
            this.SignalStrength.ReadOnly = true;
            this.SignalStrength.Resizable = DataGridViewTriState.True;
            this.SignalStrength.SortMode = DataGridViewColumnSortMode.Automatic;
            this.SignalStrength.Width = 20;
            // 
            // SecurityImage
            // 
            this.SecurityImage.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SecurityImage.DataPropertyName = "SecurityImage";
            this.SecurityImage.Description = "Security";
            this.SecurityImage.FillWeight = 33.8983F;
            this.SecurityImage.HeaderText = "";
            this.SecurityImage.MinimumWidth = 20;
            this.SecurityImage.Name = "SecurityImage";
            this.SecurityImage.ReadOnly = true;
            this.SecurityImage.Resizable = DataGridViewTriState.True;
            this.SecurityImage.SortMode = DataGridViewColumnSortMode.Automatic;
            this.SecurityImage.Width = 20;
            // 
            // lnkRefreshNetworks
            // 
            this.lnkRefreshNetworks.ActiveLinkColor = Color.FromArgb(43, 144, 219);
            this.lnkRefreshNetworks.AutoSize = true;
            this.lnkRefreshNetworks.Font = new Font("Arial", 9F);
            this.lnkRefreshNetworks.LinkBehavior = LinkBehavior.HoverUnderline;
            this.lnkRefreshNetworks.LinkColor = Color.FromArgb(0, 114, 198);
            this.lnkRefreshNetworks.Location = new Point(50, 266);
            this.lnkRefreshNetworks.Name = "lnkRefreshNetworks";
            this.lnkRefreshNetworks.Size = new Size(51, 15);
            this.lnkRefreshNetworks.TabIndex = 6;
            this.lnkRefreshNetworks.TabStop = true;
            this.lnkRefreshNetworks.Text = "Refresh";
            this.lnkRefreshNetworks.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRefreshNetworks_LinkClicked);
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.FromArgb(51, 51, 51);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.ForeColor = Color.White;
            this.pnlFooter.Location = new Point(0, 410);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(600, 40);
            this.pnlFooter.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.Dock = DockStyle.Left;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Arial", 13F);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Image = ((Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 40);
            this.btnCancel.TabIndex = 84;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.BackgroundImageLayout = ImageLayout.Center;
            this.btnSave.Cursor = Cursors.Hand;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = Color.FromArgb(56, 56, 56);
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Font = new Font("Arial", 13F);
            this.btnSave.ForeColor = Color.White;
            this.btnSave.Image = ((Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new Point(530, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnSave.Size = new Size(65, 40);
            this.btnSave.TabIndex = 0;
            this.btnSave.TextAlign = ContentAlignment.BottomLeft;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.FromArgb(51, 51, 51);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.ForeColor = Color.White;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(600, 54);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Arial", 16F);
            this.lblTitle.Location = new Point(21, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(280, 25);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = "Add network to WiFi safelist";
            // 
            // pnlSSIDLoader
            // 
            this.pnlSSIDLoader.BackColor = Color.FromArgb(0, 114, 198);
            this.pnlSSIDLoader.Controls.Add(this.panel3);
            this.pnlSSIDLoader.Location = new Point(672, 42);
            this.pnlSSIDLoader.Name = "pnlSSIDLoader";
            this.pnlSSIDLoader.Size = new Size(200, 120);
            this.pnlSSIDLoader.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.Controls.Add(this.ImgDrivesLoader);
            this.panel3.Controls.Add(this.lblWifiLoader);
            this.panel3.Location = new Point(4, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(192, 112);
            this.panel3.TabIndex = 0;
            // 
            // ImgDrivesLoader
            // 
            this.ImgDrivesLoader.BackgroundImageLayout = ImageLayout.Center;
            this.ImgDrivesLoader.Image = ((Image)(resources.GetObject("ImgDrivesLoader.Image")));
            this.ImgDrivesLoader.Location = new Point(64, 8);
            this.ImgDrivesLoader.Name = "ImgDrivesLoader";
            this.ImgDrivesLoader.Size = new Size(64, 64);
            this.ImgDrivesLoader.SizeMode = PictureBoxSizeMode.Zoom;
            this.ImgDrivesLoader.TabIndex = 1;
            this.ImgDrivesLoader.TabStop = false;
            // 
            // lblWifiLoader
            // 
            this.lblWifiLoader.BackColor = Color.White;
            this.lblWifiLoader.Font = new Font("Arial", 10F);
            this.lblWifiLoader.ForeColor = Color.FromArgb(51, 51, 51);
            this.lblWifiLoader.Location = new Point(1, 82);
            this.lblWifiLoader.Name = "lblWifiLoader";
            this.lblWifiLoader.Size = new Size(190, 30);
            this.lblWifiLoader.TabIndex = 0;
            this.lblWifiLoader.Text = "Detecting Networks...";
            this.lblWifiLoader.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // AddWifi
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(895, 572);
            this.Controls.Add(this.pnlSSIDLoader);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AddWifi";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Dalvonia";
            this.Load += new EventHandler(this.AddWifi_Load);
            this.Shown += new EventHandler(this.AddWifi_Shown);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((ISupportInitialize)(this.dgSSIDs)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlSSIDLoader.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((ISupportInitialize)(this.ImgDrivesLoader)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Row model for the grid. Property names must match the columns' DataPropertyName values,
        /// and the two image properties are get-only with setter methods, so binding shows them
        /// read-only.
        /// </summary>
        private class WifiNetwork
        {
            public bool Selected { get; set; }
            public string SSID { get; set; }

            private Image signalStrength;
            public void SetSignalStrengthImage(Image img)
            {
                this.signalStrength = img;
            }
            public Image SignalStrength
            {
                get
                {
                    return this.signalStrength;
                }
            }

            private Image security;
            public void SetSecurityImage(Image img)
            {
                this.security = img;
            }
            public Image SecurityImage
            {
                get
                {
                    return this.security;
                }
            }

            /// <summary>
            /// Holds the raw 0–100 signal quality; it has no grid column and is used only to pick
            /// the signal image.
            /// </summary>
            public uint SignalStrengthPercentage { get; set; }
            public bool IsSecure { get; set; }
        }

        /// <summary>
        /// Parameterless signatures matching SetLoadingState, UpdateWifiList and SetIdleState,
        /// which lets those methods re-invoke themselves through Invoke.
        /// </summary>
        private delegate void SetDrivesLoadingDelegate();
        private delegate void UpdateDrivesListDelegate();
        private delegate void SetDrivesIdleDelegate();
    }
}
