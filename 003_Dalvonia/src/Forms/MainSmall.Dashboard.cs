using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.CommonTypes;
using DalvoniaDataManager;
using DalvoniaSharedLib;
using Platforms;
using Scanner;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        #region Data selection scan
        /// <summary>Sizes the data-selection page's choices (see RestartScanDataSelection).</summary>
        private DataSelectionScanner ScanerObj;

        /// <summary>A scanner of the archive selection; stopped with the page.</summary>
        private DataSelectionScanner ScanerObjColdStorage;

        /// <summary>
        /// Stops the running scan and sizes the page's choices again: each checked smart category,
        /// the chosen files and folders and (when the first pass is done, see
        /// ScanerObj__actionComplete) the archive selection. The page stays busy until every
        /// scan has reported.
        /// </summary>
        public void RestartScanDataSelection()
        {
            if (ScanerObj != null)
            {
                ScanerObj.Stop();
                ScanerObj._actionProgress -= new SharedEvents.ActionProgressDelegate(ScanerObj__actionProgress);
                ScanerObj._actionComplete -= new SharedEvents.ActionCompeleteDelegate(ScanerObj__actionComplete);
            }
            ScanerObj = new DataSelectionScanner();
            ScanerObj._autoExcludeAndFiltersPaths.AddRange(GetAutoExcludedPaths());
            ScanerObj._actionProgress += new SharedEvents.ActionProgressDelegate(ScanerObj__actionProgress);
            ScanerObj._actionComplete += new SharedEvents.ActionCompeleteDelegate(ScanerObj__actionComplete);
            SetDataSelectionPanelWorkingState();

            DalvoniaDataManager.DalvoniaDataManager oManager = new DalvoniaDataManager.DalvoniaDataManager();
            KeyValuePair<CheckBox, KeyValuePair<DataSelectionType, DalvoniaData>>[] aCategories =
            {
                Category(ckbDesktop, DataSelectionType.DESKTOP, DalvoniaData.Desktop),
                Category(ckbDocuments, DataSelectionType.DOCUMENTS, DalvoniaData.Documents),
                Category(ckbPhotos, DataSelectionType.PHOTOS, DalvoniaData.Pictures),
                Category(ckbMusic, DataSelectionType.MUSIC, DalvoniaData.Music),
                Category(ckbVideos, DataSelectionType.VIDEOS, DalvoniaData.Video),
                Category(ckbFinancial, DataSelectionType.FINANCIALS, DalvoniaData.FinanceData),
                Category(ckbOffice, DataSelectionType.OFFICE, DalvoniaData.Office),
                Category(ckbBooks, DataSelectionType.BOOKS, DalvoniaData.Books),
                Category(ckbBookmarks, DataSelectionType.BOOKMARKS, DalvoniaData.Favourites),
                Category(ckbMail, DataSelectionType.MAIL, DalvoniaData.Email)
            };
            foreach (KeyValuePair<CheckBox, KeyValuePair<DataSelectionType, DalvoniaData>> oCategory in aCategories)
            {
                if (oCategory.Key != null && oCategory.Key.Checked)
                    ScanerObj.Start(oCategory.Value.Key, SmartDataOverrides.Apply(oCategory.Value.Value, oManager.GetDataObject(oCategory.Value.Value)));
            }
            ScanerObj.Start(DataSelectionType.FILES_FOLDERS, new List<string>(_FilesFoldersList ?? new List<string>()));
        }

        private static KeyValuePair<CheckBox, KeyValuePair<DataSelectionType, DalvoniaData>> Category(CheckBox ckb, DataSelectionType eType, DalvoniaData eData)
        {
            return new KeyValuePair<CheckBox, KeyValuePair<DataSelectionType, DalvoniaData>>(ckb, new KeyValuePair<DataSelectionType, DalvoniaData>(eType, eData));
        }

        /// <summary>The folders and files the auto-exclude rules leave out whole (rules without a mask).</summary>
        private List<string> GetAutoExcludedPaths()
        {
            List<string> lstPaths = new List<string>();
            if (!_settingsObj._Configurations.EnableAutoExclude)
                return lstPaths;
            foreach (string sFile in new[] { _settingsObj._DalvoniaPaths.AutoExcludeXMLPath, _settingsObj._DalvoniaPaths.AutoExcludeXMLPathEx })
            {
                try
                {
                    if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                        continue;
                    XmlDocument oDoc = new XmlDocument();
                    oDoc.Load(sFile);
                    foreach (XmlNode oNode in oDoc.SelectNodes("Data/Item"))
                    {
                        if (oNode.Attributes["path"] == null || (oNode.Attributes["exclude"] != null && oNode.Attributes["exclude"].Value == "0")
                            || (oNode.Attributes["mask"] != null && !string.IsNullOrEmpty(oNode.Attributes["mask"].Value)))
                            continue;
                        lstPaths.Add(Environment.ExpandEnvironmentVariables(oNode.Attributes["path"].Value));
                    }
                }
                catch (Exception ex)
                {
                    CoreStaticMembers.ologger.LogException("Failed reading the auto-exclude rules", ex);
                }
            }
            return lstPaths;
        }

        /// <summary>
        /// Fills the archive (cold storage) list from the policy file's ColdStorage node (as
        /// Policy.ApplyDataonPolicy writes it): its chosen files and folders (items of type Sync;
        /// a path ending with a separator is a folder) and the smart categories of its ss flags.
        /// </summary>
        private void LoadColdStorageItems()
        {
            _FilesFoldersListColdStorage.Clear();
            XmlNode coldNode = null;
            if (ZetaLongPaths.ZlpIOHelper.FileExists(_settingsObj._DalvoniaPaths.PolicyXMLPath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(_settingsObj._DalvoniaPaths.PolicyXMLPath);
                coldNode = xmlDocument.SelectSingleNode("Policy/Data/ColdStorage");
            }
            if (coldNode != null)
            {
                foreach (XmlNode selectNode in coldNode.SelectNodes("item"))
                {
                    string path = selectNode.InnerText;
                    int type;
                    if (string.IsNullOrEmpty(path) || selectNode.Attributes["type"] == null || !int.TryParse(selectNode.Attributes["type"].Value, out type) || (DalvoniaData)type != DalvoniaData.Sync)
                        continue;
                    bool isFolder = path.EndsWith("\\") || path.EndsWith("/");
                    ZDataObj zdataObj = new ZDataObj();
                    zdataObj.DataPaths.Add(new ZDataObj.ZPath
                    {
                        bIncludeSub = isFolder,
                        stPath = path,
                        type = isFolder ? ZDataObj.ZPath.PathType.Directory : ZDataObj.ZPath.PathType.File
                    });
                    ColdStorageDataObject storageDataObject = new ColdStorageDataObject { Name = path, Path = path, dataType = DalvoniaData.Sync };
                    storageDataObject.dataObj.Add(zdataObj);
                    _FilesFoldersListColdStorage[Platform.ComputeHash(storageDataObject.Name)] = storageDataObject;
                }
                int coldSS;
                if (coldNode.Attributes["ss"] != null && int.TryParse(coldNode.Attributes["ss"].Value, out coldSS))
                    ApplyColdSSData((DalvoniaData)coldSS);
            }
            UpdateColdStorageBindings();
            lblNoPathsXPColdStorage.Visible = _FilesFoldersListColdStorage.Count == 0;
            btnRemoveColdStorage.Enabled = _FilesFoldersListColdStorage.Count > 0;
        }
        #endregion

        #region Sign-in
        /// <summary>There is no Google sign-in in this program: the button says so.</summary>
        private void btnGoogleSignin_Click(object sender, EventArgs e)
        {
            new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError, GHelper.GetResourceString("IDS_NOT_AVAILABLE", true), SimpleErrorMessage.BlockMode.Blocking, SimpleErrorMessage.MessageButtons.ButtonsOk, null)
            {
                ShowInTaskbar = true,
                StartPosition = FormStartPosition.CenterScreen
            }.ShowDialog();
        }
        #endregion

        #region Backup import
        /// <summary>Brings in the other computer's settings (see DoImportBackup); Cancel aborts it.</summary>
        private ImportArchiveManager _importArchiveManager;

        /// <summary>
        /// Starts the import of the other computer's backup on its own thread. Done: this computer
        /// continues that backup and the congratulations page shows; failed: the error shows and
        /// the activation options come back.
        /// </summary>
        private void StartBackupImport()
        {
            InitImportBackupPanel();
            _importBackupThread = new Thread(() =>
            {
                bool bImported = DoImportBackup(_signinEmail, _signinPassword);
                if ((_importArchiveManager != null && _importArchiveManager.IsAborted) || !IsHandleCreated)
                    return;
                BeginInvoke(new MethodInvoker(() => OnBackupImportDone(bImported)));
            })
            {
                IsBackground = true,
                Name = "ImportBackup"
            };
            _importBackupThread.Start();
        }

        private void OnBackupImportDone(bool bImported)
        {
            if (!bImported)
            {
                GHelper.GMessageBox(GHelper.GetResourceString("RESTORE_ERR_FAILED_CONNECTION", true), GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                GotoPage(Pages.PanelSelectActivationOption);
                return;
            }
            SaveRegistrationEmailInRegistry();
            DoneActivation(DalvoniaErrorCodes.Success);
            if (DalvoniaGUI.oBackupManager != null)
            {
                DalvoniaGUI.oBackupManager.vAbortbackup();
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.All, true);
            }
            GotoPage(Pages.PanelCongrats);
        }

        /// <summary>
        /// Imports the settings archive of the computer the account lists (_backedUpMachine) into
        /// the data folder and makes this computer that computer: its id, the account and a
        /// finished activation are saved and the settings read again. False when there is no
        /// archive or it cannot be brought in.
        /// </summary>
        private bool DoImportBackup(string sEmail, string sPassword)
        {
            if (_backedUpMachine == null || string.IsNullOrEmpty(_backedUpMachine.ArchiveURL))
                return false;
            _importArchiveManager = new ImportArchiveManager(_backedUpMachine.ArchiveURL, _settingsObj._DalvoniaPaths.DataFolderPath);
            _importArchiveManager.ImportProgress += SetImportProgress;
            if (!_importArchiveManager.ImportArchive())
                return false;

            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo() ?? new MachineInfo();
            oMachineInfo.AccountEmail = sEmail;
            oMachineInfo.AccountPassWord = sPassword;
            oMachineInfo.MachineGUID = _backedUpMachine.MachineGUID;
            oMachineInfo.ActType = _activationType;
            oMachineInfo.ActState = Settings.ActivationState.FullyActivated;
            oMachineInfo.vSaveMachineInfo();

            _settingsObj.LoadConfigXML();
            _settingsObj.LoadOnlineSettings(sEmail, sPassword, oMachineInfo.MachineGUID, oMachineInfo.MachineName, oMachineInfo.SystemAccount, oMachineInfo.EncryptionPassWord, oMachineInfo.Email3);
            _settingsObj.SaveUserInfo();
            _settingsObj.SetState(Settings.ActivationState.FullyActivated);
            return true;
        }

        private void SetImportProgress(int nPercent)
        {
            if (!IsHandleCreated)
                return;
            BeginInvoke(new MethodInvoker(() => panelImportProgressBar.Width = panelImportProgressBar.Parent.Width * nPercent / 100));
        }
        #endregion
    }
}
