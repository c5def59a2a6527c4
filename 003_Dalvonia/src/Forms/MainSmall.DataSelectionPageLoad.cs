/*
 * Builds the data-selection page of the main window from the activation state, the online account
 * figures (free, trial, admin, branding, space and cold-storage totals) and Ini settings, which
 * decide the visible selection modes, panels and buy buttons and where they sit.
 * LoadDataSelectionPage then shows one of two views: a plain path grid (on Mac, Windows below 6.1,
 * or when a remshl.bin file is in the job folder) or a newly created shell tree. It then restores
 * the category check boxes from the policy XML and ends by either restarting the data scan or
 * setting the idle state. IsDriveAllowed and btnAddFile_Click serve the path grid: a picked file
 * is checked against the local drive list, added to gvPaths and _FilesFoldersList, and a rescan
 * follows. Form fields such as _isColdStorageSS, _bIsFreeAccount, _FilesFoldersList and
 * _IsSaveRequired carry state between these methods and the rest of the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using Platforms;
using System.Windows.Forms;

using Dalvonia.FileBrowser;

using DalvoniaSharedLib;
using ZetaLongPaths;
using System.Threading;
using Dalvonia.CommonTypes;
using System.Xml;


using Genie9Controls;
using Dalvonia.CloudStorage.Client;
using Dalvonia.Theme;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {

        #region private fields

        #endregion

        #region Form Events

        /// <summary>
        /// Chooses one of four layouts in a fixed order: Intelli, then free or branded without
        /// instant space, then branded without cold storage, then the full layout. Each branch sets
        /// _isColdStorageSS, which LoadDataSelectionPage later compares with the saved
        /// IsColdSmartSelection. Each branch also sets the visibility of the add button and the
        /// position of the remove button to match.
        /// </summary>
        private void FixDSViewForFreeAccount()
        {
            // State is reloaded before it is checked, so a deactivated install returns here and
            // every control keeps its current look.
            Settings.GetInstance().LoadState();
            if (Settings.GetInstance()._State == Settings.ActivationState.Deactivated)
            {
                return;
            }
            if (_settingsObj.IsIntelli())
            {
                // Moves the cold button one button-step to the right of My Computer. For example,
                // with SmartSelections.Right 110 and My Computer spanning 120 to 220, the new Left
                // is 120 + (220 − 110) = 230, the same spacing as between the first two buttons.
                btnColdStorage.Left = btnMyComputer.Left+ (btnMyComputer.Right - btnSmartSelections.Right);

                _isColdStorageSS = false;
                
                btnMyComputer.Visible = true;
                btnSmartSelections.Visible = true;

                plnSmartSelection.Visible = true;
                plnFilesFolders.Visible = true;

                // Intelli is the only branch where the cold panel depends on a separate setting
                // (IsShowColdForIntelli) rather than a fixed value.
                pnlColdStorage.Visible = _settingsObj.IsShowColdForIntelli();

                btnAddCSSS.Visible = true;
                // While the add button is visible, the remove button sits 6 pixels below it; when
                // the add button is hidden, the remove button takes its Top instead.
                btnRemoveColdStorage.Top = btnAddCSSS.Bottom + 6;
                btnColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE");
            }
            else if (_settingsObj._OnlineSettings.IsFreeAccount || (Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount <= 0))
            {
                //switch to smart selection mode.
                //Change the folowing to hide mycomputer

                btnMyComputer.Visible = false;
                // This branch is taken for free accounts, or for branded accounts with no instant
                // space (TotalSpaceAccount <= 0). Only the smart-selection view is left: My
                // Computer, the files/folders panel and the cold panel are all hidden.
                btnSmartSelections.Visible = true;

                _isColdStorageSS = true;
                btnAddCSSS.Visible = false;
                btnRemoveColdStorage.Top = btnAddCSSS.Top;
                // The cold button moves into the slot left empty by the hidden My Computer button.
                btnColdStorage.Left = btnMyComputer.Left;


                plnSmartSelection.Visible = true;
                plnFilesFolders.Visible = false;
                pnlColdStorage.Visible = false;

            }
            else if (Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalColdStorageAccount <= 0)
            {
                // Branded accounts with space but no cold-storage quota keep both normal views,
                // and the cold button is removed entirely.
                _isColdStorageSS = false;

                btnMyComputer.Visible = true;
                btnSmartSelections.Visible = true;

                btnColdStorage.Visible = false;

                plnSmartSelection.Visible = true;
                plnFilesFolders.Visible = true;
                pnlColdStorage.Visible = false;

                btnAddCSSS.Visible = true;
                btnRemoveColdStorage.Top = btnAddCSSS.Bottom + 6;
            }
            else
            {
                //select my computer

                btnColdStorage.Left = btnMyComputer.Left + (btnMyComputer.Right - btnSmartSelections.Right);

                _isColdStorageSS = false;
                
                btnMyComputer.Visible = true;
                btnSmartSelections.Visible = true;

                plnSmartSelection.Visible = true;
                plnFilesFolders.Visible = true;
                // Unlike the Intelli branch, the cold panel is shown here without any further
                // setting.
                pnlColdStorage.Visible = true;
                btnAddCSSS.Visible = true;
                btnRemoveColdStorage.Top = btnAddCSSS.Bottom + 6;
                btnColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE");
            }

        }



        /// <summary>
        /// Runs each time the data-selection page is opened. The step order matters: panel state,
        /// overlay and mode buttons, cold-storage tab, back and buy buttons, tree or grid rebuild,
        /// then the category boxes from policy. Scanning is only restarted (or idle state set) once
        /// the tree exists.
        /// </summary>
        private void LoadDataSelectionPage()
        {
            pnlDataselection.Enabled = true;
            // The space icons, bars and totals for both storages start hidden;
            // OrganizeStoragesBarsInDataSelection is called further down, after the buy buttons
            // are sized.
            ImgSpaceIcon.Visible = false;
            pnlSpace.Visible = false;
            lblSizeTotal.Visible = false;

            ImgSpaceIconCold.Visible = false;
            pnlSpaceCold.Visible = false;
            lblSizeTotalCold.Visible = false;

            plnSmartSelection.BringToFront();

            // If only local drives may be backed up, loading of the drive list is started here
            // when needed. The tree branch below waits on IsEnumerating for the same list.
            if (!Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup && !LocalDrivesEnumHandler.IsListLoaded)
            {
                LocalDrivesEnumHandler.LoadLocalDrivesList(false);
            }
            // This cached flag drives the overlay, the buy-button caption and which selection file
            // the shell tree loads.
            _bIsFreeAccount = _settingsObj._OnlineSettings.IsFreeAccount;


            SetDataSelectionPanelWorkingState();

            //tool tip must be placed after set working state.
            toolTip1.SetToolTip(ImgSpaceIconCold, GHelper.GetResourceString("COLD_STORAGE"));
            toolTip1.SetToolTip(ImgSpaceIcon, Settings.GetInstance().IsIntelli() ? GHelper.GetResourceString("HOT_STORAGE") : GHelper.GetResourceString("INSTANT_STORAGE"));
            // Both links are right-aligned 3 pixels inside the panel, then both are set to the
            // smaller Left. For example, with panel Right 600 and widths 80 and 120, the Lefts are
            // 517 and 477, so both become 477.
            lnkFilters.Left = pnlDataselection.Right - lnkFilters.Width - 3;
            lnkAutoExclude.Left = pnlDataselection.Right - lnkAutoExclude.Width - 3;
            if (lnkFilters.Left < lnkAutoExclude.Left)
                lnkAutoExclude.Left = lnkFilters.Left;
            else
                lnkFilters.Left = lnkAutoExclude.Left;


            // The overlay mode covers free accounts and cold-only accounts (cold quota above zero,
            // instant space zero or less).
            if (_bIsFreeAccount || (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0 && _settingsObj._OnlineSettings.TotalSpaceAccount <= 0))
            {
                pnlTransOverLay.TextAlign = ContentAlignment.MiddleCenter;
                pnlTransOverLay.Image = GHelper.GetResourceImage("TRANS_LAYER", this);
                pnlTransOverLay.BorderStyle = BorderStyle.None;

                // The position and height are fixed numbers, while the width follows the
                // data-selection panel; the overlay is added to the form itself and brought to the
                // front so it lies over the page.
                pnlTransOverLay.Location = new Point(0, 92);
                pnlTransOverLay.Size = new Size(pnlDataselection.Width, 420);
                pnlTransOverLay.Visible = true;
                this.Controls.Add(pnlTransOverLay);
                pnlTransOverLay.BringToFront();

                // Removing the handler before adding it keeps exactly one subscription, no matter
                // how many times the page is loaded.
                lnkLearnMore.MouseClick -= lnkLearnMore_Click;
                lnkLearnMore.MouseClick += lnkLearnMore_Click;
                lnkLearnMore.Text = GHelper.GetResourceString("LEARNMORE");
                lnkLearnMore.LinkBehavior = LinkBehavior.HoverUnderline;
                lnkLearnMore.LinkColor = ThemeLoader.GetColor(ColorIds.HotStogareSsColor);
                lnkLearnMore.Font = new Font(GHelper.GetFont().ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));


                lnkLearnMore.Location = new Point(320, 220);
                lnkLearnMore.BorderStyle = BorderStyle.None;

                pnlTransOverLay.Controls.Add(lnkLearnMore);
                lnkLearnMore.BringToFront();

                lnkBuyMore.MouseClick -= lnkBuyMore_Click;
                lnkBuyMore.MouseClick += lnkBuyMore_Click;
                lnkBuyMore.Text = GHelper.GetResourceString("BUY_MORE");
                lnkBuyMore.LinkBehavior = LinkBehavior.HoverUnderline;
                lnkBuyMore.LinkColor = ThemeLoader.GetColor(ColorIds.HotStogareSsColor);
                lnkBuyMore.Font = new Font( GHelper.GetFont().ToString(), 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

                lnkBuyMore.Location = new Point(450, 220);
                lnkBuyMore.BorderStyle = BorderStyle.None;

                pnlTransOverLay.Controls.Add(lnkBuyMore);
                lnkBuyMore.BringToFront();

                // The mode buttons and the filter link leave the tab order while the overlay
                // covers them.
                btnSmartSelections.TabStop = false;
                btnMyComputer.TabStop = false;

                btnColdStorage.TabStop = false;
                lnkFilters.TabStop = false;

                // The smart-selection category boxes and the select/clear links stay usable under
                // the overlay.
                ckbDesktop.Enabled = true;
                ckbBookmarks.Enabled = true;
                ckbBooks.Enabled = true;

                ckbDocuments.Enabled = true;
                ckbFinancial.Enabled = true;
                ckbMail.Enabled = true;
                ckbMusic.Enabled = true;
                ckbOffice.Enabled = true;
                ckbPhotos.Enabled = true;
                ckbVideos.Enabled = true;

                lnkSelectAll.Enabled = true;
                lnkClearAll.Enabled = true;

                // In this mode the cold button is captioned with the My Computer string.
                btnColdStorage.Text = GHelper.GetResourceString("MYCOMPUTER");

                

                // With no instant space, My Computer is hidden and the cold button takes its
                // place, as in FixDSViewForFreeAccount.
                if (_settingsObj._OnlineSettings.TotalSpaceAccount <= 0)
                {
                    btnMyComputer.Visible = false;
                    btnColdStorage.Left = btnMyComputer.Left;

                }

                // foundBranding needs exactly zero instant space. The inner test therefore matches
                // paying accounts that are not branded-with-zero-space, which here means the
                // cold-only case. It acts on the tree from an earlier load; the newly built tree
                // is disabled again in a later block.
                bool foundBranding = Settings.GetInstance()._brandingVars.IsBranded && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount == 0;
                if (!_bIsFreeAccount && !foundBranding)
                {
                    if (Genie_ShellTreeList1 != null)
                    {
                        Genie_ShellTreeList1.Enabled = false;

                    }
                }


                _isColdStorageSS = true;
                btnAddCSSS.Visible = false;
                btnRemoveColdStorage.Top = btnAddCSSS.Top;
                // Both branches finish by calling the smart-selections handler with a null
                // EventArgs, so the page always opens in that view.
                btnSmartSelections_Click(this, null);
            }
            else
            {
                _isColdStorageSS = false;
                btnAddCSSS.Visible = true;
                btnRemoveColdStorage.Top = btnAddCSSS.Bottom + 6;
                btnColdStorage.Text = GHelper.GetResourceString("COLD_STORAGE");

                btnSmartSelections_Click(this, null);

            }

            pnlDataselection.Visible = true;
            btnDataSelectionNext.Enabled = false;

            // The cold tab is considered if ForceShowColdTab is set or the account has cold quota;
            // for non-Intelli accounts, EnableColdStorage must also be true.
            bool ignoreColdStorage = true;
            if (Settings.GetInstance().ForceShowColdTab())
            {
                ignoreColdStorage = false;
            }
            else if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0)
            {
                ignoreColdStorage = false;
            }
            if (_settingsObj.IsIntelli())
            {
                //IsColdSmartSelection is changed only if its overwritten on this page
                //therefore this code: if the mode hasn't changed, don't do a reset: conserve user selection.
                if (_settingsObj.IsShowColdForIntelli())
                {
                    if (_settingsObj._Configurations.IsColdSmartSelection != _isColdStorageSS)
                    {
                        ResetSS();
                    }
                    btnColdStorage.Visible = true;
                    // A failure in LoadColdStorageItems is logged and the rest of the page still
                    // loads.
                    try
                    {
                        LoadColdStorageItems();

                    }
                    catch (Exception e)
                    {
                        CoreStaticMembers.ologger.LogException("Failed loading cold storage items: " + e.Message, e);
                    }
                }
                else
                {
                    btnColdStorage.Visible = false;
                }
            }
            else if (_settingsObj._Configurations.EnableColdStorage && !ignoreColdStorage)
            {

                //IsColdSmartSelection is changed only if its overwritten on this page
                //therefore this code: if the mode hasn't changed, don't do a reset: conserve user selection.
                if (_settingsObj._Configurations.IsColdSmartSelection != _isColdStorageSS)
                {
                    ResetSS();
                }
                btnColdStorage.Visible = true;
                try
                {
                    LoadColdStorageItems();

                }
                catch (Exception e)
                {
                    CoreStaticMembers.ologger.LogException("Failed loading cold storage items: " + e.Message, e);
                }
            }
            else
            {
                btnColdStorage.Visible = false;
            }

            // The back button exists only in the Factory activation state.
            if (_settingsObj._State == Settings.ActivationState.Factory)
            {
                btnDataSelectionBack.Visible = true;
            }
            else
            {
                btnDataSelectionBack.Visible = false;
            }


            // Any running scanner is stopped and released before the tree or grid is rebuilt.
            if (ScanerObj != null)
            {
                ScanerObj.Stop();
                ScanerObj = null;
            }

            Settings settingsobj = Settings.GetInstance();

            // EditionMode is read from the Ini file; a null value converts to 0, while a
            // non-numeric string makes Convert.ToInt32 throw.
            int editionMode = Convert.ToInt32(settingsobj.GetValue("AppConfig:EditionMode", Settings.SettingsType.Ini));
            // Caption choice: a free unlimited trial gets BUY_UNLIMITED, any other free trial gets
            // UPGRADE_ACCOUNT, and a free non-trial account keeps the current text. Paying
            // accounts get BUY_SPACE.
            if (_bIsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.Unlimited)//isUnlimited
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }

            }
            else
            {
                btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_SPACE");
            }

            // Edition mode 1 or HideUpgradeButton hides both buy buttons. Admins always see the
            // cold buy button, and see the space button if they are on a trial or on a free
            // account. Everyone else sees neither button.
            if (editionMode == 1 || _settingsObj._OnlineSettings.HideUpgradeButton)
            {
                btnBuyMoreSpace.Visible = false;
                btnBuyColdStorage.Visible = false;
            }
            else if (_settingsObj._OnlineSettings.IsAdmin)
            {
                if (_settingsObj._OnlineSettings.IsTrial)
                {
                    //Show access buy unlimited button even if its a subuser
                    btnBuyMoreSpace.Visible = true;
                }
                else
                {
                    btnBuyMoreSpace.Visible = _bIsFreeAccount;
                }

                btnBuyColdStorage.Visible = true;
            }
            else
            {
                btnBuyMoreSpace.Visible = false;
                btnBuyColdStorage.Visible = false;
            }

            // A zero width is restored from Tag, which must then hold a boxed int, or the cast
            // throws.
            if (btnBuyMoreSpace.Width == 0)
            {
                btnBuyMoreSpace.Width = (int)btnBuyMoreSpace.Tag;
            }

            // Each container is made as wide as the right edge of its button and then centered.
            // For example, a panel width of 800 and a container width of 300 give Left = 400 − 150
            // = 250.
            pnlDStorageContainerMain.Width = btnBuyMoreSpace.Right;
            pnlColdStorageContainer.Width = btnBuyColdStorage.Right;

            pnlDStorageContainerMain.Location = new Point((pnlDataselection.Width / 2) - (pnlDStorageContainerMain.Width / 2), pnlDStorageContainerMain.Top);
            pnlColdStorageContainer.Location = new Point((pnlDataselection.Width / 2) - (pnlColdStorageContainer.Width / 2), pnlColdStorageContainer.Top);

            // This repeats the caption choice made above, after the containers have been resized
            // and centered.
            if (_bIsFreeAccount)
            {
                if (_settingsObj._OnlineSettings.IsTrial && _settingsObj._OnlineSettings.planType == OnlineSettings.PlanType.Unlimited)//isUnlimited
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_UNLIMITED");
                }
                else if (_settingsObj._OnlineSettings.IsTrial)
                {
                    btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_UPGRADE_ACCOUNT");
                }
            }
            else
            {
                btnBuyMoreSpace.Text = GHelper.GetResourceString("IDS_BUY_SPACE");
            }

            OrganizeStoragesBarsInDataSelection();

            // Major and minor are joined as text before parsing: 6.1 becomes 61 and 5.1 becomes
            // 51, while 10.0 becomes 100, which passes the test below.
            int version = Convert.ToInt32(string.Format("{0}{1}",
                Environment.OSVersion.Version.Major,
                Environment.OSVersion.Version.Minor));

            string remshl = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.JobFolder, "remshl.bin");

            // The grid path clears the path list before LoadDataSelectionforXP_MAC and sets
            // _isRestartRequired, so the method always ends with a rescan.
            if (Platform.IsMacRunning() || version < 61 || ZlpIOHelper.FileExists(remshl)) //try to fix bug 13133: VPS with XP: wrong UI for data selection
            {
                btnRefreshTreeListView.Visible = false;
                pnlFilesFoldersXP_MAC.Visible = true;
                _FilesFoldersList = new List<string>();

                LoadDataSelectionforXP_MAC();
                _isRestartRequired = true;
            }
            else
            {
                pnlFilesFoldersXP_MAC.Visible = false;

                // Any tree from an earlier load is disposed before a new one is built.
                if (Genie_ShellTreeList1 != null)
                    if (!Genie_ShellTreeList1.IsDisposed)
                        Genie_ShellTreeList1.Dispose();

                ResourceManager m_ResManager = null;
                DalvoniaResource.GetResInstance(ref m_ResManager);
                ShellTreeView.HiddenNodeTypes hiddenNodeType = ShellTreeView.HiddenNodeTypes.None;
                List<string> nonLocalDrives = new List<string>();
                if (!Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup)
                {
                    // Sleeps in 200 ms steps on the calling thread while enumeration runs. If the
                    // list is not loaded and nothing is enumerating, the wait stops and the
                    // current NonLocalDrivesList is used.
                    while (!LocalDrivesEnumHandler.IsListLoaded)
                    {
                        if (LocalDrivesEnumHandler.IsEnumerating)
                        {
                            Thread.Sleep(200);
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Non-local drives are passed by drive letter together with the
                    // NetworkAndLocal hidden-node type.
                    hiddenNodeType = ShellTreeView.HiddenNodeTypes.NetworkAndLocal;
                    foreach (var drv in LocalDrivesEnumHandler.NonLocalDrivesList)
                    {
                        nonLocalDrives.Add(drv.DriveLetter);
                    }
                }
                else if ((_settingsObj.IsPolar() && _settingsObj._OnlineSettings.IsStorageDevicesLimited)) //IsStorageDevicesLimited
                {
                    // The same node type is hidden here, but with an empty drive list.
                    hiddenNodeType = ShellTreeView.HiddenNodeTypes.NetworkAndLocal;
                }


                CoreStaticMembers.ologger.LogToFile("Initializing tree view");
                DpiChecker dpiChecker = DpiChecker.Instance(this);
                // Constructor failures are logged and do not stop the method.
                try
                {
                    Genie_ShellTreeList1 = new Genie_ShellTreeList(ThemeLoader.GetColor(ColorIds.ShelltreeColor),
                        ThemeLoader.GetColor(ColorIds.ListViewFontColor), ThemeLoader.GetColor(ColorIds.TplListColor),
                    _settingsObj._Configurations.ShowHiddenFiles, m_ResManager,
                    _settingsObj._DalvoniaPaths.LogsFolder, nonLocalDrives, dpiChecker.dpiHorizontalResolution,
                    new GongSolutions.Shell.TriStateCheckBoxesListView.TimeFormat
                    {
                        AM = GHelper.GetResourceString("AM"),
                        PM = GHelper.GetResourceString("PM"),
                        Edition = Convert.ToInt32(settingsobj.GetValue("AppConfig:EditionMode", Settings.SettingsType.Ini)),
                        IsDarkMode = !Policy.IsLightTheme()
                    }, hiddenNodeType);

                    CoreStaticMembers.ologger.LogToFile("Tree view initialized");
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Failed initializing tree view", ex);
                }

                btnRefreshTreeListView.Visible = true;

                // The tree fills the files/folders panel apart from a strip for the refresh
                // button. For example, with a panel height of 400 and a button height of 24, the
                // tree gets Height 368 and Top 28, and the button gets Top 28 − 24 − 4 = 0,
                // aligned to the tree's right edge.
                Genie_ShellTreeList1.DistributeListViewColumns();
                Genie_ShellTreeList1.Parent = plnFilesFolders;
                Genie_ShellTreeList1.SelectionEnumFinished += OnSelectionEnumFinished;
                Genie_ShellTreeList1.Name = "Genie_ShellTreeList1";
                Genie_ShellTreeList1.Size = plnFilesFolders.Size;
                Genie_ShellTreeList1.Height -= (btnRefreshTreeListView.Height + 8);
                Genie_ShellTreeList1.Top += (btnRefreshTreeListView.Height + 4);

                btnRefreshTreeListView.Left = Genie_ShellTreeList1.Right - btnRefreshTreeListView.Width;
                btnRefreshTreeListView.Top = Genie_ShellTreeList1.Top - btnRefreshTreeListView.Height - 4;

                Genie_ShellTreeList1.TabIndex = 0;

                Genie_ShellTreeList1.ItemCheckChanged += GenieShellTreeList_OnCheckChanged;

                // The finish handler is attached before LoadSelection is called. Free accounts
                // load DataSelectionFreePath and others load DataSelectionPath.
                Genie_ShellTreeList1.LoadSaveSelectionFinished += GenieShellTreeList_OnLoadSaveFinished;
                Genie_ShellTreeList1.LoadSelection(_bIsFreeAccount ? _settingsObj._DalvoniaPaths.DataSelectionFreePath : _settingsObj._DalvoniaPaths.DataSelectionPath);

                Genie_ShellTreeList1.UIInitFinished += GenieShellTreeList_OnUIInitFinished;


                // The Recycle Bin root can't be selected in the tree.
                Genie_ShellTreeList1.PreventRootFolder(Genie_ShellTreeList.SpecialRootNodes.RecyleBin);

                Genie_ShellTreeList1.Font = new Font(GHelper.GetFont(), 10, FontStyle.Regular, GraphicsUnit.Point);

                Genie_ShellTreeList1.BackColor = ThemeLoader.GetColor(ColorIds.ShelltreeColor);
                Genie_ShellTreeList1.ForeColor = ThemeLoader.GetColor(ColorIds.ListViewFontColor);

                //disable network push back
                if (((string)_settingsObj.GetValue("AppConfig:EnableNetworkInTree", Settings.SettingsType.Ini)) == "0")
                {
                    // The network root is blocked only when EnableNetworkInTree is exactly "0";
                    // any other value, or no value, leaves it available.
                    Genie_ShellTreeList1.PreventRootFolder(Genie_ShellTreeList.SpecialRootNodes.Network);
                }

                // When a policy file exists, _FilesFoldersList is replaced by the text of each
                // Policy/Data/CustomItems/item node; if no nodes match, the list is empty.
                if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.PolicyXMLPath))
                {
                    _FilesFoldersList = new List<string>();
                    _FilesFoldersList.Clear();

                    XmlDocument doc = new XmlDocument();
                    doc.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);

                    XmlNodeList CustomItemsNL = doc.SelectNodes("Policy/Data/CustomItems/item");
                    foreach (XmlNode node in CustomItemsNL)
                    {
                        _FilesFoldersList.Add(node.InnerText);
                    }
                }

                // Paying, unbranded cold-only accounts get the new tree disabled and removed from
                // tabbing, and focus moves to the panel.
                if (!_bIsFreeAccount && !Settings.GetInstance()._brandingVars.IsBranded)
                {
                    if (_settingsObj._OnlineSettings.TotalColdStorageAccount > 0 && _settingsObj._OnlineSettings.TotalSpaceAccount <= 0)
                    {
                        //this user continues with cold storage component only
                        if (Genie_ShellTreeList1 != null)
                        {
                            Genie_ShellTreeList1.Enabled = false;
                            Genie_ShellTreeList1.TabStop = false;
                            pnlDataselection.Focus();
                        }
                    }
                }
            }
            {//reset selections
                // All ten category boxes are cleared first, so only policy entries can check them
                // again.
                ckbMail.Checked =
                    ckbDesktop.Checked =
                    ckbDocuments.Checked =
                    ckbOffice.Checked =
                    ckbVideos.Checked =
                    ckbBookmarks.Checked =
                    ckbPhotos.Checked =
                    ckbMusic.Checked =
                    ckbBooks.Checked =
                    ckbFinancial.Checked =
                    false;

                // The policy file is read a second time, here for the category flags.
                if (ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.PolicyXMLPath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);
                    // Once Policy/Data exists, each of the ten child nodes read below is expected
                    // to exist: for a missing one, SelectSingleNode returns null and InnerText
                    // throws. Any text other than "0" counts as checked.
                    if (null != doc.SelectSingleNode("Policy/Data"))
                    {
                        if (doc.SelectSingleNode("Policy/Data/Mail").InnerText != "0")
                        {
                            // The handler is detached while the box is checked so that
                            // policy-driven changes don't run it. _IsSaveRequired is then set to
                            // false, since these values come from policy rather than from the
                            // user.
                            ckbMail.CheckedChanged -= ckbMail_CheckedChanged;
                            ckbMail.Checked = true;
                            ckbMail.CheckedChanged += ckbMail_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Desktop").InnerText != "0")
                        {
                            ckbDesktop.CheckedChanged -= ckbDesktop_CheckedChanged;
                            ckbDesktop.Checked = true;
                            ckbDesktop.CheckedChanged += ckbDesktop_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Documents").InnerText != "0")
                        {
                            ckbDocuments.CheckedChanged -= ckbDocuments_CheckedChanged;
                            ckbDocuments.Checked = true;
                            ckbDocuments.CheckedChanged += ckbDocuments_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Office").InnerText != "0")
                        {
                            ckbOffice.CheckedChanged -= ckbOffice_CheckedChanged;
                            ckbOffice.Checked = true;
                            ckbOffice.CheckedChanged += ckbOffice_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Videos").InnerText != "0")
                        {
                            ckbVideos.CheckedChanged -= ckbVideos_CheckedChanged;
                            ckbVideos.Checked = true;
                            ckbVideos.CheckedChanged += ckbVideos_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Bookmarks").InnerText != "0")
                        {
                            ckbBookmarks.CheckedChanged -= ckbBookmarks_CheckedChanged;
                            ckbBookmarks.Checked = true;
                            ckbBookmarks.CheckedChanged += ckbBookmarks_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Photos").InnerText != "0")
                        {
                            ckbPhotos.CheckedChanged -= ckbPhotos_CheckedChanged;
                            ckbPhotos.Checked = true;
                            ckbPhotos.CheckedChanged += ckbPhotos_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Music").InnerText != "0")
                        {
                            ckbMusic.CheckedChanged -= ckbMusic_CheckedChanged;
                            ckbMusic.Checked = true;
                            ckbMusic.CheckedChanged += ckbMusic_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Books").InnerText != "0")
                        {
                            ckbBooks.CheckedChanged -= ckbBooks_CheckedChanged;
                            ckbBooks.Checked = true;
                            ckbBooks.CheckedChanged += ckbBooks_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                        if (doc.SelectSingleNode("Policy/Data/Financial").InnerText != "0")
                        {
                            ckbFinancial.CheckedChanged -= ckbFinancial_CheckedChanged;
                            ckbFinancial.Checked = true;
                            ckbFinancial.CheckedChanged += ckbFinancial_CheckedChanged;
                            _IsSaveRequired = false;
                        }
                    }
                }

                // In netbook mode, scroll bars are shown after the boxes are restored.
                if (_bIsNetBookMode)
                {
                    ShowScrollBars();
                }

                if (_settingsObj._OnlineSettings.IntelligentAndOCR())
                {
                    LoadOCRPage();
                }

            }

            //Policies are always applied after tree view is created.
            if (_isRestartRequired || _settingsObj._State != Settings.ActivationState.Factory)
            {
                // A rescan runs after the grid path or in any non-Factory state; a Factory install
                // showing the tree is only set idle.
                RestartScanDataSelection();
            }
            else
            {
                SetDataSelectionPanelIdleState();
            }
        }

        /// <summary>
        /// Attached to the overlay's buy link; it asks LinkBuilder to open link id 301 with an
        /// empty argument.
        /// </summary>
        private void lnkBuyMore_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(301, "");
        }

        /// <summary>
        /// Attached to the overlay's learn-more link; it opens link id 313 the same way.
        /// </summary>
        private void lnkLearnMore_Click(object sender, EventArgs e)
        {
            LinkBuilder.GetInstance().GoLinkId(313, "");
        }

        #endregion

        #region Browse Dialogs

#region Add Function

        /// <summary>
        /// Returns true when non-local drives are allowed. Otherwise the path's root plus a
        /// separator must match the Name of a loaded local drive, such as C:\, compared
        /// case-insensitively. Any exception, or a drive that doesn't match, gives false.
        /// </summary>
        private bool IsDriveAllowed(string path)
        {
            if (Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup)
            {
                return true; //Identical as before we allow drag drop regardless of type
            }
            
            string driveLetter = string.Empty;
            try
            {
                string volume = ZlpPathHelper.GetPathRoot(path);
                driveLetter = volume + Path.DirectorySeparatorChar;

                foreach (DriveInfo drive in LocalDrivesEnumHandler.LocalDrivesList)
                {
                    if (String.Compare(driveLetter, drive.Name, true) == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception){}
            return false;
        }

#endregion        

        /// <summary>
        /// The path list is first rebuilt from column 0 of gvPaths so that it mirrors the grid. If
        /// a cell is null, the exception is swallowed and only the rows before that cell are kept.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            _IsSaveRequired = true;
            _FilesFoldersList.Clear();

            try
            {
                foreach (DataGridViewRow row in gvPaths.Rows)
                {
                    _FilesFoldersList.Add(row.Cells[0].Value.ToString());
                }
            }
            catch (Exception)
            {
            }

            // Opens a file picker from the Windows API Code Pack starting at the desktop; errors
            // while setting it up are ignored.
            Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog openFileBrowseDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();

            try
            {
                openFileBrowseDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileBrowseDialog.IsFolderPicker = false;  
            }
            catch { } 

            if(openFileBrowseDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                try
                {
                    // The picked name is expanded to its long form and the long-path prefix is
                    // trimmed, so duplicate checks and drive checks see a plain path.
                    string FilePath = PathHelper.TrimLongPathSymbol(PathHelper.GetWindowsLongPathName(openFileBrowseDialog.FileName));

                    // A path on a drive that isn't allowed shows a blocking error and returns
                    // without adding a row or rescanning; Polar accounts use their own message
                    // key.
                    if (!IsDriveAllowed(FilePath))
                    {
                        string errKey = "IDS_DRIVE_NOT_SUPPORTED";
                        if (_settingsObj.IsPolar())
                        {
                            errKey = "IDS_POLAR_DRIVE_NOT_SUPPORTED";
                        }
                        new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                          GHelper.GetResourceString(errKey),
                          SimpleErrorMessage.BlockMode.Blocking,
                          SimpleErrorMessage.MessageButtons.ButtonsOk)
                          {
                              ShowInTaskbar = true,
                              StartPosition = FormStartPosition.CenterScreen
                          }.ShowDialog();
                        return;
                    }

                    string[] row = { FilePath };

                    // Duplicates are found by exact, case-sensitive string match; a duplicate adds
                    // no row but still leads to a rescan.
                    if (!_FilesFoldersList.Contains(FilePath))
                    {
                        gvPaths.Rows.Add(row);
                        _FilesFoldersList.Add(FilePath);
                    }


                    // With at least one path present, the remove button is enabled and the
                    // empty-list label is hidden.
                    if (_FilesFoldersList.Count > 0)
                    {

                        btnDataSelectionRemove.BackColor = ThemeLoader.GetColor(ColorIds.HotStogareSsColor);
                        btnDataSelectionRemove.Enabled = true;
                        lblNoPathsXP.Visible = false;
                    }

                    // A rescan follows every accepted pick; any exception after the dialog closes
                    // is swallowed.
                    RestartScanDataSelection();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
