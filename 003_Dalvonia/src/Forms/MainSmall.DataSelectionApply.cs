/*
 * Handles the Next step of the data selection page. It turns the category checkboxes into a
 * name-to-flag map, checks the selection against cold storage data, and, for limited Polar
 * accounts, registers newly used storage devices with the server. It then saves the tree selection
 * and hands the map to ApplyDataSelection on a separate thread, which applies it through a Policy
 * object and moves the form to the next page. The UI helpers re-invoke themselves on the UI
 * thread, so the background work can call them directly. ApplyDataSelection always hides the
 * working overlay and sets _evtSaveComplete when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dalvonia.BackupManager;
using Dalvonia.FileBrowser.Helpers;
using Dalvonia.CommonTypes;
using Dalvonia.Core.OCR;
using Dalvonia.Theme;
using DalvoniaSharedLib;
using ZetaLongPaths;
using Platforms;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Every early return before the thread starts leaves the selection unapplied. The
        /// long-running apply step runs on _saveDSThread, so this handler returns to the message
        /// loop straight after starting it.
        /// </summary>
        private async void btnDataSelectionNext_Click(object sender, EventArgs e)
        {
            // The scan timer is stopped and queued items are aborted before any check runs, so
            // this happens even when a later conflict or device check cancels the step.
            StopScanTimer();
            toolTip1.Hide(btnDataSelectionNext);

            DalvoniaGUI.AbortQueueItems();

            // Keys are the checkbox Name with "ckb" removed, so ckbMail gives "Mail". The value is
            // 1 for checked and 0 for unchecked. All ten categories are always added, so later
            // code such as GetSelectedDriveLetters and Policy sees every key and must test the
            // value.
            Dictionary<string, int> checkBoxes = new Dictionary<string, int>();

            if (ckbMail.Checked)
            {
                checkBoxes.Add(ckbMail.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbMail.Name.Replace("ckb", ""), 0);
            }

            if (ckbDesktop.Checked)
            {
                checkBoxes.Add(ckbDesktop.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbDesktop.Name.Replace("ckb", ""), 0);
            }

            if (ckbDocuments.Checked)
            {
                checkBoxes.Add(ckbDocuments.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbDocuments.Name.Replace("ckb", ""), 0);
            }

            if (ckbOffice.Checked)
            {
                checkBoxes.Add(ckbOffice.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbOffice.Name.Replace("ckb", ""), 0);
            }

            if (ckbPhotos.Checked)
            {
                checkBoxes.Add(ckbPhotos.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbPhotos.Name.Replace("ckb", ""), 0);
            }

            if (ckbMusic.Checked)
            {
                checkBoxes.Add(ckbMusic.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbMusic.Name.Replace("ckb", ""), 0);
            }

            if (ckbVideos.Checked)
            {
                checkBoxes.Add(ckbVideos.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbVideos.Name.Replace("ckb", ""), 0);
            }

            if (ckbBookmarks.Checked)
            {
                checkBoxes.Add(ckbBookmarks.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbBookmarks.Name.Replace("ckb", ""), 0);
            }

            if (ckbFinancial.Checked)
            {
                checkBoxes.Add(ckbFinancial.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbFinancial.Name.Replace("ckb", ""), 0);
            }

            if (ckbBooks.Checked)
            {
                checkBoxes.Add(ckbBooks.Name.Replace("ckb", ""), 1);
            }
            else
            {
                checkBoxes.Add(ckbBooks.Name.Replace("ckb", ""), 0);
            }

            // Conflict checks run only when _bIsFreeAccount is false, and only if the account has
            // backup space or no cold storage quota. For example, TotalSpaceAccount 0 with
            // TotalColdStorageAccount 5 skips them entirely.
            if (!_bIsFreeAccount)
            {
                if ( (_settingsObj._OnlineSettings.TotalSpaceAccount > 0) || (_settingsObj._OnlineSettings.TotalColdStorageAccount <= 0))
                {
                    // datasetPaths gathers every stPath of every data object in cold storage
                    // entries whose dataType is Sync. These are the paths the current selection is
                    // tested against.
                    List<string> datasetPaths = new List<string>();
                    foreach (var cold in _FilesFoldersListColdStorage.Values)
                    {
                        if (cold.dataType == DalvoniaDataManager.DalvoniaData.Sync)
                        {
                            foreach (var data in cold.dataObj)
                            {
                                foreach (var path in data.DataPaths)
                                {
                                    datasetPaths.Add(path.stPath);
                                }
                            }
                        }
                    }

                    bool isSSConflicts = false; // if there are selection with conflicts do not verify the other selections
                    // Both branches make the same calls. The only case that runs no conflict check
                    // is a defined activation state while _IsSaveIntelFirstRun is true.
                    if (_settingsObj._State != Settings.ActivationState.Undefined && !_IsSaveIntelFirstRun)
                    {
                        // A false result cancels the whole Next action. isSSConflicts from this
                        // call decides whether the OCR paths are checked as well.
                        if (!CheckColdStorageConflicts(checkBoxes, _FilesFoldersList, datasetPaths, _ConflictNumberOfItems, this._coldStorageSS, out isSSConflicts))
                            return;

                        // Check for cold storage and overlapping folders/files from OCR if the user no conflicts was found in the DS selection. 
                        if (_settingsObj._OnlineSettings.IntelligentAndOCR() && !isSSConflicts)
                        {
                            // The OCR paths go through the same check with the same cold storage
                            // dataset, and a false result cancels the action.
                            bool bretVal = CheckColdStorageConflicts(checkBoxes, _ocrPaths, datasetPaths, _ConflictNumberOfItems, this._coldStorageSS, out isSSConflicts);
                            if (!bretVal)
                                return;
                        }
                    }
                    else if(_settingsObj._State == Settings.ActivationState.Undefined)
                    {
                        if (!CheckColdStorageConflicts(checkBoxes, _FilesFoldersList, datasetPaths, _ConflictNumberOfItems, this._coldStorageSS, out isSSConflicts))
                            return;

                        // Check for cold storage and overlapping folders/files from OCR if the user no conflicts was found in the DS selection. 
                        if (_settingsObj._OnlineSettings.IntelligentAndOCR() && !isSSConflicts)
                        {
                            bool bretVal = CheckColdStorageConflicts(checkBoxes, _ocrPaths, datasetPaths, _ConflictNumberOfItems, this._coldStorageSS, out isSSConflicts);
                            if (!bretVal)
                                return;
                        }
                    }
                }
            }

            // The working overlay is shown before the await and hidden here only on failure. On
            // success it stays up until ApplyDataSelection shows it again and hides it in its
            // finally block.
            if (_settingsObj.IsPolar() && _settingsObj._OnlineSettings.IsStorageDevicesLimited)
            {
                SwitchToDSWorkingState();
                // Runs on a thread pool thread because the verification can poll drive enumeration
                // with Thread.Sleep and wait on server requests.
                bool bresult = await Task.Run(()=>verifyPolarDrivesSelection(checkBoxes));
                if (!bresult)
                {
                    SwitchToDSIdleState();
                    return;
                }
            }

            // bForceSaveOnly is one of the conditions that make ApplyDataSelection apply the
            // policy even when _IsSaveRequired is false.
            bool bForceSaveOnly = false;

            string strExistQueueFilePath = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.JobFolder, "QueueGUI.xml");

            // Set when a QueueGUI.xml already exists in the job folder and no save was marked
            // required.
            if (ZlpIOHelper.FileExists(strExistQueueFilePath) && !_IsSaveRequired)
            {
                bForceSaveOnly = true;
            }

            // The tree selection is written only when the tree exists and the data selection page
            // is current. _bIsFreeAccount chooses between the two selection file paths.
            if (Genie_ShellTreeList1 != null && _CurrentPage == Pages.PanelDataSelection)
            {
                string selectionPath = _bIsFreeAccount ? _settingsObj._DalvoniaPaths.DataSelectionFreePath : _settingsObj._DalvoniaPaths.DataSelectionPath;

                Genie_ShellTreeList1.SaveSelection(selectionPath, true);
            }

            // The thread is started and not joined. Callers that need to know when the save ends
            // rely on _evtSaveComplete, which ApplyDataSelection sets in its finally block.
            _saveDSThread = new Thread(() =>
            {
                ApplyDataSelection(checkBoxes, bForceSaveOnly);
            });
            _saveDSThread.Start();
        }

        /// <summary>
        /// Finds the drives the selection touches that are not yet in PolarAllowedDrives and
        /// registers them if enough slots are free. Returns true only when there are no new drives,
        /// or when registration succeeded and the drives then show up in the allowed list. Every
        /// failure shows a blocking dialog before returning false.
        /// </summary>
        private bool verifyPolarDrivesSelection(Dictionary<string, int> checkBoxes)
        {
            CoreStaticMembers.ologger.LogToFile("Start verifying selected storage devices");
            List<string> selectedDriveLetters = new List<string>();
            // Any selected path without a colon makes GetSelectedDriveLetters fail, and the user
            // gets the unsupported-drive message.
            if (!GetSelectedDriveLetters(checkBoxes, out selectedDriveLetters))
            {
                // show user prompt
                var promptError = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                    GHelper.GetResourceString("IDS_POLAR_DRIVE_NOT_SUPPORTED", true),
                    SimpleErrorMessage.BlockMode.Blocking,
                    SimpleErrorMessage.MessageButtons.ButtonsOk)
                {
                    ShowInTaskbar = true,
                    StartPosition = FormStartPosition.CenterScreen
                };
                promptError.ShowDialog();
                return false;
            }
            // Lowercased so the lookups below, which also lowercase the drive letters, ignore
            // case.
            selectedDriveLetters = selectedDriveLetters.ConvertAll(d => d.ToLower());

            // make sure local drive enumeration list is loaded and up to date, otherwise reload
            if (!LocalDrivesEnumHandler.IsListLoaded && !LocalDrivesEnumHandler.IsEnumerating)
            {
                LocalDrivesEnumHandler.LoadLocalDrivesList(true);
            }
            while (LocalDrivesEnumHandler.IsEnumerating)
            {
                Thread.Sleep(1000);
            }

            // Maps the Base64 of the ASCII serial number to the Base64 of the ASCII PNP device ID.
            // For example, serial "AB" becomes the key "QUI=". The encoded serial is the same form
            // used as the key in PolarAllowedDrives.
            Dictionary<string, string> newDrives = new Dictionary<string, string>();
            // check all local drives to see if there are any new devices
            foreach (var amDrive in LocalDrivesEnumHandler.LocalDevicesListWithIDs)
            {
                // Drives missing either a serial number or a PNP device ID are never counted as
                // new.
                if (!string.IsNullOrEmpty(amDrive.SerialNumber) && !string.IsNullOrEmpty(amDrive.PNPDeviceID))
                {
                    string encodedSN = Convert.ToBase64String(Encoding.ASCII.GetBytes(amDrive.SerialNumber));
                    string encodedPNP = Convert.ToBase64String(Encoding.ASCII.GetBytes(amDrive.PNPDeviceID));
                    // A drive is added once per encoded serial, only if its letter is in the
                    // selection, and only if the server has not already allowed it.
                    if (!newDrives.ContainsKey(encodedSN) &&
                        selectedDriveLetters.Contains(amDrive.DriveLetter.ToLower()) &&
                        !_settingsObj._OnlineSettings.PolarAllowedDrives.ContainsKey(encodedSN))
                    {
                        newDrives[encodedSN] = encodedPNP;
                    }
                }
            }
            // check non local drives
            foreach (var amDrive in LocalDrivesEnumHandler.NonLocalDrivesList)
            {
                // Non-local drives follow the same rules as local ones and share the same
                // newDrives map, so a serial seen in both lists counts once.
                if (!string.IsNullOrEmpty(amDrive.SerialNumber) && !string.IsNullOrEmpty(amDrive.PNPDeviceID))
                {
                    string encodedSN = Convert.ToBase64String(Encoding.ASCII.GetBytes(amDrive.SerialNumber));
                    string encodedPNP = Convert.ToBase64String(Encoding.ASCII.GetBytes(amDrive.PNPDeviceID));
                    if (!newDrives.ContainsKey(encodedSN) &&
                        selectedDriveLetters.Contains(amDrive.DriveLetter.ToLower()) &&
                        !_settingsObj._OnlineSettings.PolarAllowedDrives.ContainsKey(encodedSN))
                    {
                        newDrives[encodedSN] = encodedPNP;
                    }
                }
            }
            // check mapped drives
            foreach (var pair in LocalDrivesDetection.GetMappedDrivesWithPaths())
            {
                if (!string.IsNullOrEmpty(pair.Key) && !string.IsNullOrEmpty(pair.Value))
                {
                    ulong serialNumberULong = Platform.ComputeHashEx(pair.Value);
                    string encodedSN = Convert.ToBase64String(Encoding.ASCII.GetBytes(Convert.ToString(serialNumberULong)));
                    string encodedPNP = Convert.ToBase64String(Encoding.ASCII.GetBytes(Convert.ToString(serialNumberULong)));
                    if (!newDrives.ContainsKey(encodedSN))
                    {
                        // The drive letter comes from the map key after PathHelper.RemoveBS and is
                        // lowercased before it is compared with the selected letters.
                        string driveLetter = DalvoniaSharedLib.PathHelper.RemoveBS(pair.Key);
                        if (selectedDriveLetters.Contains(driveLetter.ToLower()) && !_settingsObj._OnlineSettings.PolarAllowedDrives.ContainsKey(encodedSN))
                        {
                            newDrives[encodedSN] = encodedPNP;
                        }
                    }
                }
            }

            // There are three outcomes. No new drives continues the save, a count within the free
            // slots registers them, and a larger count prompts the user to get more slots.
            if (newDrives.Count == 0)
            {
                CoreStaticMembers.ologger.LogToFile("No new storage devices detected. Continue saving data selection");
                return true;
            }
            else if (newDrives.Count <= _settingsObj._OnlineSettings.PolarAvailableDisksSlots)
            {
                if (!polarRegisterNewDevices(newDrives))
                {
                    CoreStaticMembers.ologger.LogError("Failed registering new devices");
                    var promptError = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                        GHelper.GetResourceString("IDS_POLAR_FAILED_REGISTER_DEVICES", true),
                        SimpleErrorMessage.BlockMode.Blocking,
                        SimpleErrorMessage.MessageButtons.ButtonsOk)
                    {
                        ShowInTaskbar = true,
                        StartPosition = FormStartPosition.CenterScreen
                    };
                    promptError.ShowDialog();
                    return false;
                }
                // the server command serves as verification. the following is performed just as a sanity check
                if (!verifyPolarDevicesRegistration(newDrives))
                {
                    CoreStaticMembers.ologger.LogError("New devices were not added by server. Abort saving data selection");
                    var promptError = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                        GHelper.GetResourceString("IDS_POLAR_FAILED_REGISTER_DEVICES", true),
                        SimpleErrorMessage.BlockMode.Blocking,
                        SimpleErrorMessage.MessageButtons.ButtonsOk)
                    {
                        ShowInTaskbar = true,
                        StartPosition = FormStartPosition.CenterScreen
                    };
                    promptError.ShowDialog();
                    return false;
                }
                return true;
            }
            else
            {
                // Each Retry refreshes machine info from the server and compares the slot count
                // again. For example, 3 new drives with 1 slot keep prompting until the refreshed
                // count reaches 3. Any other dialog result leaves the loop and returns false.
                bool bRedo = false;
                // newDrives.Count > _settingsObj._OnlineSettings.PolarAvailableDisksSlots
                do
                {
                    bRedo = false;
                    CoreStaticMembers.ologger.LogError(string.Format("Insufficent available devices slots. New devices detected: {0}, current available slots: {1}",
                        newDrives.Count, _settingsObj._OnlineSettings.PolarAvailableDisksSlots));
                    // user can get additional devices and retry
                    var promptError = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.PolarBuyDevices,
                        GHelper.GetResourceString("IDS_POLAR_INSUFFICIENT_DEVICES", true),
                        SimpleErrorMessage.BlockMode.Blocking,
                        SimpleErrorMessage.MessageButtons.ButtonsRetryCancel)
                    {
                        ShowInTaskbar = true,
                        StartPosition = FormStartPosition.CenterScreen
                    };
                    if (promptError.ShowDialog() == DialogResult.Retry)
                    {
                        DalvoniaGUI.GetUserMachinesInfo();
                        // If registration or verification fails after a Retry, the method returns
                        // false with no further prompt. It does not loop again.
                        if (newDrives.Count <= _settingsObj._OnlineSettings.PolarAvailableDisksSlots)
                        {
                            if (!polarRegisterNewDevices(newDrives))
                            {
                                CoreStaticMembers.ologger.LogError("Failed registering new devices");
                                var promptError2 = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                                    GHelper.GetResourceString("IDS_POLAR_FAILED_REGISTER_DEVICES", true),
                                    SimpleErrorMessage.BlockMode.Blocking,
                                    SimpleErrorMessage.MessageButtons.ButtonsOk)
                                {
                                    ShowInTaskbar = true,
                                    StartPosition = FormStartPosition.CenterScreen
                                };
                                promptError2.ShowDialog();
                                return false;
                            }
                            // the server command serves as verification. the following is performed just as a sanity check
                            if (!verifyPolarDevicesRegistration(newDrives))
                            {
                                CoreStaticMembers.ologger.LogError("New devices were not added by server. Abort saving data selection");
                                var promptError3 = new SimpleErrorMessage(SimpleErrorMessage.SimpleError.UserSpecifiedError,
                                    GHelper.GetResourceString("IDS_POLAR_FAILED_REGISTER_DEVICES", true),
                                    SimpleErrorMessage.BlockMode.Blocking,
                                    SimpleErrorMessage.MessageButtons.ButtonsOk)
                                {
                                    ShowInTaskbar = true,
                                    StartPosition = FormStartPosition.CenterScreen
                                };
                                promptError3.ShowDialog();
                                return false;
                            }
                            return true;
                        }
                        bRedo = true;
                    }
                } while (bRedo);
            }
            return false;
        }

        /// <summary>
        /// Loads machine info from disk and sends it with the new device map as one online request.
        /// The result is the request's Success flag, read right after the send.
        /// </summary>
        private bool polarRegisterNewDevices(Dictionary<string, string> newDevices)
        {
            MachineInfo machineInfo = new MachineInfo();
            machineInfo.bloadMachineInfoFromDisk();

            //Register new Storage Devices 
            RegisterStorageDevice oRegisterStorageDevice = new RegisterStorageDevice();
            oRegisterStorageDevice.NewDevices = newDevices;
            oRegisterStorageDevice.vSendOnlineHandlerRequest(machineInfo);

            return oRegisterStorageDevice.Success;
        }

        /// <summary>
        /// Refreshes the user's machine info from the server, then returns false at the first new
        /// key missing from PolarAllowedDrives. An empty map returns true.
        /// </summary>
        private bool verifyPolarDevicesRegistration(Dictionary<string, string> newDevices)
        {
            DalvoniaGUI.GetUserMachinesInfo();
            foreach (var encodedSN in newDevices.Keys)
            {
                if (!_settingsObj._OnlineSettings.PolarAllowedDrives.ContainsKey(encodedSN))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// _mappedDrives is filled on the first call and reused afterwards, so drives mapped later
        /// are not seen here. When no drives are mapped at all, the method returns false before the
        /// UNC test, even for a UNC path.
        /// </summary>
        private bool IsNetworkDrive(string path)
        {
            if (_mappedDrives == null)
            {
                _mappedDrives = LocalDrivesDetection.GetMappedDrivesWithPaths();
            }
            if (_mappedDrives.Count == 0)
            {
                return false;
            }
            if (DalvoniaSharedLib.SharedWin32.PathIsUNC(path))
            {
                return true;
            }
            // A path with no colon that is not UNC counts as a network path.
            int indexOfColon = path.IndexOf(':');
            if (indexOfColon == -1)
            {
                return true;
            }
            // Takes the prefix up to and including the colon, e.g. "Z:" from "Z:\data", passes it
            // through DataXMLGenerator.AddBS and lowercases it before looking it up in
            // _mappedDrives.
            string driveToCheck = DataXMLGenerator.AddBS(path.Substring(0, (indexOfColon + 1)));
            if (_mappedDrives.ContainsKey(driveToCheck.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects drive prefixes from three sources: the cold storage selection, the backup file
        /// and folder list, and the smart selection paths of checked categories. A prefix is the
        /// text up to and including the first colon, so "C:\Users" gives "C:". The first path
        /// without a colon logs an error and returns false, leaving the list partly filled.
        /// </summary>
        private bool GetSelectedDriveLetters(Dictionary<string, int> checkBoxes, out List<string> selectedDriveLetters)
        {
            selectedDriveLetters = new List<string>();

            // check cold storage selection list
            foreach (var cold in _FilesFoldersListColdStorage)
            {
                string path = cold.Value.Path;

                int indexOfColon = path.IndexOf(':');
                if (indexOfColon == -1)
                {
                    CoreStaticMembers.ologger.LogError("Invalid path for polar backup: " + path);
                    return false;
                }
                string driveLetter = path.Substring(0, (indexOfColon + 1));
                // The prefix is added unless its form with slashes trimmed is already in the list.
                if (!selectedDriveLetters.Contains(driveLetter.Trim(new char[] { '\\', '/' })))
                {
                    selectedDriveLetters.Add(driveLetter);
                }
            }

            // check backup selection list
            foreach (var entry in _FilesFoldersList)
            {
                int indexOfColon = entry.IndexOf(':');
                if (indexOfColon == -1)
                {
                    CoreStaticMembers.ologger.LogError("Invalid path for polar backup: " + entry);
                    return false;
                }
                string driveLetter = entry.Substring(0, (indexOfColon + 1));
                if (!selectedDriveLetters.Contains(driveLetter.Trim(new char[] { '\\', '/' })))
                {
                    selectedDriveLetters.Add(driveLetter);
                }
            }

            // check smart selection list
            foreach (KeyValuePair<string, int> checkbox in checkBoxes)
            {
                // Only categories with a non-zero value are expanded through
                // Policy.GetSmartSelectionPaths.
                if (checkbox.Value != 0)
                {
                    List<string> smartPaths = Policy.GetSmartSelectionPaths(checkbox.Key);
                    foreach (var path in smartPaths)
                    {
                        int indexOfColon = path.IndexOf(':');
                        if (indexOfColon == -1)
                        {
                            CoreStaticMembers.ologger.LogError("Invalid path for polar backup: " + path);
                            return false;
                        }
                        string driveLetter = path.Substring(0, (indexOfColon + 1));
                        if (!selectedDriveLetters.Contains(driveLetter.Trim(new char[] { '\\', '/' })))
                        {
                            selectedDriveLetters.Add(driveLetter);
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Runs on _saveDSThread. It applies the selection to a new Policy when a save is needed,
        /// then navigates based on the activation state. Exceptions are caught and the method
        /// returns. The finally block still hides the overlay, sets _evtSaveComplete and, for a
        /// first intelligent run, calls ContinueFirstSetup.
        /// </summary>
        public void ApplyDataSelection(Dictionary<string, int> checkBoxes, bool bForceSaveOnly)
        {
            // Stays PanelNone unless the first intelligent run branch sets it. It is read in
            // finally, so ContinueFirstSetup runs only after the overlay is hidden and the event
            // is set.
            Pages _pageToContinueTo = Pages.PanelNone;
            try
            {
                SwitchToDSWorkingState();
                Policy DSPolicyObj = new Policy();

                DSPolicyObj.IsColdStorageSS = _isColdStorageSS;

                // The policy is applied when a save is required, the state is defined, a save is
                // forced by an existing queue file, or this is the first intelligent run.
                if (_IsSaveRequired || _settingsObj._State != Settings.ActivationState.Undefined || bForceSaveOnly || _IsSaveIntelFirstRun)
                {
                    // OCR items are passed only when the account is IntelligentAndOCR. Otherwise
                    // Policy receives null.
                    List<OCRObjects> OCRItems = null;
                    if (Settings.GetInstance()._OnlineSettings.IntelligentAndOCR())
                    {
                        OCRItems = _OCRItems;
                    }


                    // Cold storage data is included when the free-account flag is set. Otherwise
                    // it is included when IsShowColdForIntelli is true for intelligent accounts,
                    // or when EnableColdStorage is set for the rest. The cold storage list is
                    // copied from the dictionary's values.
                    if ((_settingsObj.IsIntelli() ? _settingsObj.IsShowColdForIntelli() : _settingsObj._Configurations.EnableColdStorage) || _bIsFreeAccount)
                    {
                        DSPolicyObj.ApplyDataonPolicy(checkBoxes, _FilesFoldersList, _bIsFreeAccount, new List<DalvoniaDataManager.ColdStorageDataObject>(_FilesFoldersListColdStorage.Values), _coldStorageSS, OCRItems);
                    }
                    else
                    {
                        // Without cold storage, the free flag is false, the list is null and the
                        // smart selection value is 0.
                        DSPolicyObj.ApplyDataonPolicy(checkBoxes, _FilesFoldersList, false, null, 0, OCRItems);
                    }

                    // The old QueueGUI.xml is deleted after applying, but only when the queue GUI
                    // loaded successfully.
                    if (m_bQueueGUILoadedSuccessfully)
                    {
                        string strExistQueueFilePath = ZlpPathHelper.Combine(_settingsObj._DalvoniaPaths.JobFolder, "QueueGUI.xml");
                        ZlpIOHelper.DeleteFile(strExistQueueFilePath);
                    }

                    // The configuration is written only when the stored cold smart selection flag
                    // differs from the current one.
                    if (_settingsObj._Configurations.IsColdSmartSelection != _isColdStorageSS)
                    {
                        _settingsObj._Configurations.IsColdSmartSelection = _isColdStorageSS;
                        _settingsObj.SaveConfig();
                    }
                }
                // In the Undefined state, a required save resets the icon overlay engine and
                // restarts the backup manager, then clears the flag. The dashboard opens either
                // way.
                if (_settingsObj._State == Settings.ActivationState.Undefined)
                {
                    if (_IsSaveRequired)
                    {
                        // An overlay reset failure is only logged, so it does not stop the backup
                        // restart below.
                        try
                        {
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Try to Reset  IconOverlyEngine...");

                            if (CoreStaticMembers.oIconOverlayhandler != null)
                            {
                                CoreStaticMembers.oIconOverlayhandler.bResetOvelryaEngine();
                                CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Sucess  Reset  IconOverlyEngine...");
                            }
                            else
                            {
                                CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click -------  CoreStaticMembers.oIconOverlayhandler is NULL");
                            }
                        }
                        catch (Exception ex)
                        {
                            CoreStaticMembers.ologger.LogToFile("btnDataSelectionNext_Click ------- Exception while trying to Reset IconOverlyEngine EX.Message ..." + ex.Message);
                        }

                        BackupManagerStatus bkmngrStats = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
                        // Each branch aborts the current backup and starts a Previous scan.
                        // Sleeping also starts the backup immediately, Working restarts it paused,
                        // and any other status just restarts it.
                        if (bkmngrStats == BackupManagerStatus.Sleeping) //Wait
                        {
                            DalvoniaGUI.oBackupManager.vAbortbackup(false);
                            DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Previous, true);
                            DalvoniaGUI.oBackupManager.vStartBackupNow();
                        }
                        else if (bkmngrStats == BackupManagerStatus.Working) //Pause
                        {
                            DalvoniaGUI.oBackupManager.vAbortbackup(false);
                            DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Previous, false);
                            DalvoniaGUI.oBackupManager.vPauseBackup();
                        }
                        else
                        {
                            DalvoniaGUI.oBackupManager.vAbortbackup(false);
                            DalvoniaGUI.oBackupManager.vStartBackup(ScanType.Previous, true);
                        }

                        DalvoniaGUI.ShowRunningBalloonPublic("");
                        _IsSaveRequired = false;
                    }

                    GotoPage(Pages.PanelDashboard);

                }
                else if (!_IsSaveIntelFirstRun)
                {
                    _IsSaveRequired = false;
                    UpdateSecurityPageInfo();

                    CoreStaticMembers.ologger.LogToFile("Saving Machine info (btnDataSelectionNext_Click), Settings state: PendingSettings");

                    _settingsObj.LoadState();

                    // IntelligentAndOCR accounts with non-zero space go to the OCR page.
                    // PendingUploadCompleted moves to AdvanceFirstSetup and the security page. Any
                    // other state tries UploadingSelectedData.
                    if (_settingsObj._OnlineSettings.IntelligentAndOCR() && Settings.GetInstance()._OnlineSettings.TotalSpaceAccount != 0)
                    {
                        this.GotoPage(Pages.PanelOCR);
                    }
                    else if (_settingsObj._State == Settings.ActivationState.PendingUploadCompleted)
                    {
                        _settingsObj.SetState(Settings.ActivationState.AdvanceFirstSetup);
                        GotoPage(Pages.PanelSecurity);
                    }
                    else
                    {
                        if (_settingsObj.SetState(Settings.ActivationState.UploadingSelectedData))
                        {
                            GotoPage(Pages.PanelSecurity);
                        }
                        else
                        {
                            // If the state change fails, only a log entry is written and the form
                            // stays on its current page.
                            CoreStaticMembers.ologger.LogToFile("Failed to set  PendingSettings state", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.INFO);
                        }
                    }
                }
                else if (_IsSaveIntelFirstRun)
                {
                    // Only records the target page. Navigation happens in finally through
                    // ContinueFirstSetup.
                    _pageToContinueTo = Pages.PanelSecurity;
                }
                return;
            }
            catch(Exception)
            {
                return;
            }
            finally
            {
                SwitchToDSIdleState();
                _evtSaveComplete.Set();
                if (_pageToContinueTo == Pages.PanelSecurity)
                {
                    ContinueFirstSetup();
                }
            }
        }


        /// <summary>
        /// When called off the UI thread, it re-runs itself through Invoke and returns. It then
        /// disables the selection and OCR panels and centers the pnlSelectionSave overlay, using
        /// the OCR colour only on the OCR page.
        /// </summary>
        private void SwitchToDSWorkingState()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new voidnoParamDel(SwitchToDSWorkingState));
                return;
            }
    
            this.pnlDataselection.Enabled = false;
            this.pnlOCR.Enabled = false;
            if (this._CurrentPage == Pages.PanelOCR)
            {
                this.pnlSelectionSave.BackColor = ThemeLoader.GetColor(ColorIds.WorkingStateColorO);
            }
            else
            {
                this.pnlSelectionSave.BackColor = ThemeLoader.GetColor(ColorIds.WorkingStateColor);
            }
            // Centers the overlay inside the form. For example, a form height of 600 and an
            // overlay height of 100 give a Top of 250.
            this.pnlSelectionSave.Top = this.Height / 2 - this.pnlSelectionSave.Height / 2;
            this.pnlSelectionSave.Left = this.Width / 2 - this.pnlSelectionSave.Width / 2;
            this.pnlSelectionSave.Visible = true;
            this.pnlSelectionSave.BringToFront();
        }

        /// <summary>
        /// Callable from any thread through Invoke. It re-enables both panels and hides the
        /// overlay, and it runs on every path through ApplyDataSelection's finally block.
        /// </summary>
        private void SwitchToDSIdleState()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new voidnoParamDel(SwitchToDSIdleState));
                return;
            }
            this.pnlDataselection.Enabled = true;
            this.pnlOCR.Enabled = true;
            this.pnlSelectionSave.Visible = false;
            pnlSelectionSave.BringToFront();
        }


        /// <summary>
        /// Fills the schedule label from a resource string, replacing "$interval$" with
        /// BackupInterval formatted by GHelper.TimeFormat. It re-invokes itself on the UI thread
        /// when needed.
        /// </summary>
        private void UpdateSecurityPageInfo()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new voidnoParamDel(UpdateSecurityPageInfo));
                return;
            }
            lblSecurityOpScheduleText.Text = GHelper.GetResourceString("BACKUP_SCHEDULE_INTERVAL", true).Replace("$interval$", GHelper.TimeFormat(_settingsObj._Configurations.BackupInterval));
        }
    }
}
