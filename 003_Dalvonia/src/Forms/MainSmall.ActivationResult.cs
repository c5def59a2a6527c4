/*
 * Handles the outcome of account activation for the small main window and what follows from it.
 * The activation manager's completion callback maps each result code to one of these actions: a
 * page change, a follow-up request (list machines, activate with a token, sign up), a backup
 * restart, or an error message. In deployment mode without a deployment password, most outcomes
 * are not shown to the user; they are recorded in the `*LastError` fields instead. The
 * start-backup button may first send the hashed encryption password. Two account-manager callbacks
 * report whether that send worked through `bEncryptionSentSuccess`. A non-final close hides the
 * window and starts a 60-second timer, which later calls `CloseUI(true)`.
 */
using Genie9Controls;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using ZetaLongPaths;
using Dalvonia.CommonTypes;

namespace Dalvonia.Forms
{
    public partial class MainSmall : Form
    {
        /// <summary>
        /// Brings the window to the front from any thread by re-entering itself through `Invoke`
        /// when called off the UI thread.
        /// </summary>
        private void ShowForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Delegate)new ShowDelegate(this.ShowForm), (object[])null);
            }
            else
            {
                this.Visible = true;
                TopLevel = true;
                TopMost = true;
                Focus();
                Activate();
                GMessageBox.Win32.SetForegroundWindow(Handle);
                TopMost = false;
                Focus();
                Activate();
                FocusForm();
            }
        }

        /// <summary>
        /// Receives every activation manager result and decides the next step. `errorCode` may be
        /// rewritten before the switch, so the branch that runs is not always the code that
        /// arrived. `param` carries string values keyed by name, and each case reads its own keys
        /// from it.
        /// </summary>
        private void activationManager__actionComplete(
          DalvoniaSharedLib.DalvoniaErrorCodes errorCode,
          Dictionary<string, string> param)
        {
            // Set when activation reached a finished state; at the end it triggers writing the
            // server activation lock file.
            bool flag1 = false;
            // Set when the received machine info could not be read; it suppresses the final return
            // to idle states.
            bool flag2 = false;
            // In the multiple-data-URL case, means "go on activating with email and password"; it
            // also suppresses the final idle reset.
            bool flag3 = false;
            // Cleared by cases that start another request, so the UI is not put back to idle while
            // that request is still running.
            bool flag4 = true;
            // The raw incoming code is recorded before any remapping, so a silent deployment sees
            // exactly what the server returned.
            if (this.IsDeployment() && !DalvoniaGUI.IsDeploymentPasswordRequired())
            {
                this._ActivateWithTokenLastError = errorCode;
                this._ListMachinesWithTokenLastError = errorCode;
            }
            // An ADFS match is only usable with a `Token` entry. Without one, the code becomes
            // `InternalException` and falls to the default case, which shows or records it as an
            // error.
            if (errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.ADFSUserMatchFound)
            {
                if (param == null || param.Count == 0 || !param.ContainsKey("Token"))
                {
                    CoreStaticMembers.ologger.LogError("Received ADFSUser error without deployment token. Changing error to Internal Exception");
                    errorCode = DalvoniaSharedLib.DalvoniaErrorCodes.InternalException;
                }
                else
                {
                    // `ClientVerify` is switched on and the sign-in email is preset before the
                    // user name is locked for the auth check.
                    DalvoniaPasswordCheck.DalvoniaServerAuth dalvoniaServerAuth = new DalvoniaPasswordCheck.DalvoniaServerAuth();
                    dalvoniaServerAuth.ClientVerify = true;
                    dalvoniaServerAuth.ClientEmail = this._signinEmail;
                    bool flag5 = false;
                    // If the user name cannot be locked, a token lock error is shown and the
                    // method returns at once. Neither the switch nor the final idle reset runs.
                    if (dalvoniaServerAuth.LockUserName())
                    {
                        // Tries a silent logon with the stored password first; the auth dialog is
                        // shown only if that fails, and pressing OK counts as success.
                        flag5 = dalvoniaServerAuth.AutoLogonADUser(this._signinPassword);
                        if (!flag5 && dalvoniaServerAuth.ShowDialog() == DialogResult.OK)
                            flag5 = true;
                    }
                    else
                    {
                        this.ShowActivationError(DalvoniaSharedLib.DalvoniaErrorCodes.ActivationFailTokenLockError);
                        return;
                    }
                    // A failed or cancelled ADFS logon returns the sign-in, sign-up and
                    // continue-backup controls to idle and stops here.
                    if (!flag5)
                    {
                        this.SwitchToAuthenticationIdleState();
                        this.SwitchToSignupIdleState();
                        this.SetContinueBackupIdle();
                        return;
                    }
                    if (param.ContainsKey("LM"))
                    {
                        this._signinPassword = this._signinEmail;
                        this._receivedDeploymentToken = param["Token"];
                        errorCode = DalvoniaSharedLib.DalvoniaErrorCodes.MachineActivationInExistedMachine;
                    }
                }
            }
            switch (errorCode)
            {
                // Successful activation saves the registration email. It then opens the sync page
                // only when sync is both enabled and installed; otherwise it opens data selection.
                case DalvoniaSharedLib.DalvoniaErrorCodes.ActivationSuccessfullyDone:
                    this.SaveRegistrationEmailInRegistry();
                    if (Settings.GetInstance().SyncEnabled())
                    {
                        if (Settings.GetInstance().IsSyncInstalled())
                            this.GotoPage(MainSmall.Pages.PanelSync);
                        else
                            this.GotoPage(MainSmall.Pages.PanelDataSelection);
                    }
                    else
                        this.GotoPage(MainSmall.Pages.PanelDataSelection);
                    // In deployment mode the window may be hidden, so it is brought forward to
                    // show the next page.
                    if (this.IsDeployment())
                        this.ShowForm();
                    flag1 = true;
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.DataNotFound:
                    // `DoneActivation` only acts on `Success`, so for this code it writes nothing;
                    // the case mainly sets `flag1` for the server lock file.
                    flag1 = true;
                    this.DoneActivation(errorCode);
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.ADFSUserMatchFound:
                    // Passes the sign-in email for both of the first two arguments, together with
                    // the token taken from `param`.
                    this.activationManager.ActivateWithToken(this._signinEmail, this._signinEmail, param["Token"]);
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.MachineAllocationExceeded:
                    // Exceeding the machine allocation still ends in a fully activated state. The
                    // email is saved, then file and SQL backups are aborted and restarted with a
                    // full (`All`) scan.
                    Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                    this.SaveRegistrationEmailInRegistry();
                    this.DoneActivation(errorCode);
                    DalvoniaGUI.oBackupManager.vAbortbackup();
                    DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                    DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.All, true);
                    DalvoniaGUI.oBackupManager.vStartSQLBackup();
                    // Blocks the calling thread, polling every 500 ms, until the backup manager
                    // reports it is initialized. Only then does it fetch user flags and open the
                    // congratulations page.
                    while (!DalvoniaGUI.oBackupManager.IsBackupInitialized())
                        Thread.Sleep(500);
                    flag1 = true;
                    DalvoniaGUI.GetUserFlags();
                    this.GotoPage(MainSmall.Pages.PanelCongrats);
                    DalvoniaGUI.ShowRunningBalloonPublic("");
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.StorageExceeded:
                    // When the policy encryption check passes, exceeding storage is treated as
                    // success. The milestone is written and backups restart with a `NonSystem`
                    // scan, with no wait for initialization.
                    if (DalvoniaGUI.VerifyPolicyEncryption())
                    {
                        this.SaveRegistrationEmailInRegistry();
                        this.DoneActivation(DalvoniaSharedLib.DalvoniaErrorCodes.Success);
                        Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.NonSystem, true);
                        DalvoniaGUI.oBackupManager.vStartSQLBackup();
                        flag1 = true;
                        DalvoniaGUI.GetUserFlags();
                        this.GotoPage(MainSmall.Pages.PanelCongrats);
                        DalvoniaGUI.ShowRunningBalloonPublic("");
                        break;
                    }
                    // Otherwise the state is set to require authentication and the sign-in page
                    // opens. `flag4` stays true, so the final idle reset runs.
                    flag3 = false;
                    flag2 = false;
                    this._settingsObj.SetState(Settings.ActivationState.AutoActivationAuthenticationRequired);
                    this.GotoPage(MainSmall.Pages.PanelSignIn);
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.MachineActivationInExistedMachine:
                    // Checks are made in order. Outside deployment with no received token,
                    // machines are listed using the activation token. With any received token,
                    // they are listed with that token. In deployment with a password, a new Trial
                    // machine is activated. Any other case is recorded for the deployment flow.
                    flag4 = false;
                    if (!this.IsDeployment() && string.IsNullOrEmpty(this._receivedDeploymentToken))
                        this.ListMachines(this._signinEmail, this._signinPassword, this._signinActivationToken);
                    else if (!string.IsNullOrEmpty(this._receivedDeploymentToken))
                        this.ListMachinesWithToken(this._signinEmail, this._signinPassword, this._receivedDeploymentToken);
                    else if (DalvoniaGUI.IsDeploymentPasswordRequired())
                        this.ActivateNewMachine(this._signinEmail, this._signinPassword, Dalvonia.CommonTypes.MachineInfo.ActivationType.Trial);
                    else
                        this._GetServerURLWithTokenLastError = DalvoniaSharedLib.DalvoniaErrorCodes.MachineActivationInExistedMachine;
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.SignUpSuccessfully:
                    // After sign-up succeeds, activation continues at once with the email,
                    // password and full name still in the sign-up text boxes.
                    flag4 = false;
                    this.SignUpAndActivate(this.txtSignupEmail.Text, this.txtSignupPassword.Text, this.txtSignupFullName.Text);
                    break;
                case DalvoniaSharedLib.DalvoniaErrorCodes.ActivationFailInvalidAccount:
                    // `DoneActivation` does nothing for this code. The error is then shown unless
                    // this is a silent deployment, marshalled to the UI thread when needed;
                    // exceptions are logged.
                    this.DoneActivation(errorCode);
                    try
                    {
                        if (!this.IsDeployment() || DalvoniaGUI.IsDeploymentPasswordRequired())
                        {
                            if (this.InvokeRequired)
                                this.Invoke((Delegate)new ShowActivationErrorDelegate(this.ShowActivationError), new object[1]
                                {
                  (object) errorCode
                                });
                            else
                                this.ShowActivationError(errorCode);
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException(ex.Message, ex);
                        break;
                    }
                // Reads one existing machine's details from `param`. Any missing key makes the
                // dictionary indexer throw, which lands in the catch below. Unparsable numbers
                // fall back to defaults: Trial plan, zero for counts and sizes, and the current
                // time for last activity.
                case DalvoniaSharedLib.DalvoniaErrorCodes.ReceivedMachineInfo:
                    try
                    {
                        string s1 = param["DataURL"];
                        string GUID = param["GUID"];
                        string s2 = param["PlanType"];
                        OnlineSettings.PlanType result1;
                        if (!string.IsNullOrEmpty(s2))
                        {
                            try
                            {
                                // The number is cast straight to the plan enum, so "2" becomes the
                                // plan whose value is 2. An empty or non-numeric value gives
                                // Trial.
                                result1 = (OnlineSettings.PlanType)Convert.ToInt32(s2);
                            }
                            catch (Exception ex)
                            {
                                result1 = OnlineSettings.PlanType.Trial;
                            }
                        }
                        else
                            result1 = OnlineSettings.PlanType.Trial;
                        string s3 = param["ColdCap"];
                        ulong result2;
                        if (!string.IsNullOrEmpty(s3))
                        {
                            try
                            {
                                result2 = Convert.ToUInt64(s3);
                            }
                            catch (Exception ex)
                            {
                                result2 = 0UL;
                            }
                        }
                        else
                            result2 = 0UL;
                        string s4 = param["UsedComputers"];
                        int result3;
                        if (!string.IsNullOrEmpty(s4))
                        {
                            try
                            {
                                result3 = Convert.ToInt32(s4);
                            }
                            catch (Exception ex)
                            {
                                result3 = 0;
                            }
                        }
                        else
                            result3 = 0;
                        string s5 = param["ComputersCapacity"];
                        int result4;
                        if (!string.IsNullOrEmpty(s5))
                        {
                            try
                            {
                                result4 = Convert.ToInt32(s5);
                            }
                            catch (Exception ex)
                            {
                                result4 = 0;
                            }
                        }
                        else
                            result4 = 0;
                        string s6 = param["ComputerName"];
                        // An empty or null computer name is stored as an empty string.
                        string str = !string.IsNullOrEmpty(s6) ? s6 : "";
                        string s7 = param["BackupSize"];
                        ulong result5;
                        if (!string.IsNullOrEmpty(s7))
                        {
                            try
                            {
                                result5 = Convert.ToUInt64(s7);
                            }
                            catch (Exception ex)
                            {
                                result5 = 0UL;
                            }
                        }
                        else
                            result5 = 0UL;
                        string s8 = param["BackupSizeCold"];
                        ulong result6;
                        if (!string.IsNullOrEmpty(s8))
                        {
                            try
                            {
                                result6 = Convert.ToUInt64(s8);
                            }
                            catch (Exception ex)
                            {
                                result6 = 0UL;
                            }
                        }
                        else
                            result6 = 0UL;
                        string s9 = param["LastActivity"];
                        DateTime result7;
                        if (!string.IsNullOrEmpty(s9))
                        {
                            try
                            {
                                // `LastActivity` is read as a Windows file time and converted to
                                // local time by `FromFileTime`. A negative, too-large or
                                // non-numeric value falls back to now.
                                result7 = DateTime.FromFileTime(Convert.ToInt64(s9));
                            }
                            catch (Exception ex)
                            {
                                result7 = DateTime.Now;
                            }
                        }
                        else
                            result7 = DateTime.Now;
                        // The parsed machine is kept in `_backedUpMachine`. `BackupSize` fills the
                        // instant space and `BackupSizeCold` the cold space.
                        this._backedUpMachine = new MainSmall.BackupMahine()
                        {
                            ArchiveURL = s1,
                            MachineGUID = GUID,
                            ColdCap = result2,
                            ComputersCapacity = result4,
                            PlanType = result1,
                            UsedComputers = result3,
                            LastActivity = result7,
                            UsedSpaceColde = result6,
                            UsedSpaceInstant = result5,
                            ComputerName = str
                        };
                        // The interactive flow moves on to choosing an activation option, while
                        // deployment only records that a single data URL was received.
                        if (!this.IsDeployment())
                            this.GotoPage(MainSmall.Pages.PanelSelectActivationOption);
                        else
                            this._ListMachinesWithTokenLastError = DalvoniaSharedLib.DalvoniaErrorCodes.ReceivedSingleDataURL;
                        // Successful parsing breaks out here, so the code after the catch only
                        // runs when reading failed.
                        break;
                    }
                    catch (Exception ex)
                    {
                        flag2 = true;
                    }
                    // When reading failed, the interactive flow falls back to activating a new
                    // machine with an empty token. Deployment records a multiple-URL result
                    // instead. Both paths return and skip the idle reset and the lock file.
                    if (flag2)
                    {
                        if (!this.IsDeployment())
                        {
                            CoreStaticMembers.ologger.LogError("Error parsing machines info, continue activate a new machine");
                            this.ActivateNewMachine(this._signinEmail, this._signinPassword, this._activationType, "", this._email3);
                            return;
                        }
                        this._ListMachinesWithTokenLastError = DalvoniaSharedLib.DalvoniaErrorCodes.ReceiveMultipleDataURL;
                        return;
                    }
                    break;
                // `flag3` starts true, so any exception while reading leaves it true and
                // activation continues. Only a declined archive prompt clears it.
                case DalvoniaSharedLib.DalvoniaErrorCodes.ReceiveMultipleDataURL:
                    flag3 = true;
                    try
                    {
                        string s1 = param["PlanType"];
                        OnlineSettings.PlanType result1;
                        if (!string.IsNullOrEmpty(s1))
                        {
                            try
                            {
                                result1 = (OnlineSettings.PlanType)Convert.ToInt32(s1);
                            }
                            catch (Exception ex)
                            {
                                result1 = OnlineSettings.PlanType.Trial;
                            }
                        }
                        else
                            result1 = OnlineSettings.PlanType.Trial;
                        string s2 = param["ColdCap"];
                        if (!string.IsNullOrEmpty(s2))
                        {
                            try
                            {
                                ulong num = Convert.ToUInt64(s2);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        string s3 = param["UsedComputers"];
                        int result2;
                        if (!string.IsNullOrEmpty(s3))
                        {
                            try
                            {
                                result2 = Convert.ToInt32(s3);
                            }
                            catch (Exception ex)
                            {
                                result2 = 0;
                            }
                        }
                        else
                            result2 = 0;
                        string s4 = param["ComputersCapacity"];
                        int result3;
                        if (!string.IsNullOrEmpty(s4))
                        {
                            try
                            {
                                result3 = Convert.ToInt32(s4);
                            }
                            catch (Exception ex)
                            {
                                result3 = 0;
                            }
                        }
                        else
                            result3 = 0;
                        // The prompt appears only on a Trial plan whose computer capacity is used
                        // up. For example, capacity 1 and used 1 gives 1 − 1 = 0, so it prompts. A
                        // capacity of 0 never prompts.
                        if (result1 == OnlineSettings.PlanType.Trial && result3 > 0 && result3 - result2 <= 0)
                        {
                            try
                            {
                                string s5 = param["defGUID"];
                                // A default machine must be named by a non-empty `defGUID` for the
                                // archive prompt to be offered.
                                if (!string.IsNullOrEmpty(s5))
                                {
                                    string defCompName = param["defCompName"];
                                    string s6 = param["defBackupSizeCold"];
                                    ulong result4 = 0;
                                    try
                                    {
                                        // Sizes that cannot be converted become 0, so the prompt
                                        // still opens with a zero size.
                                        result4 = Convert.ToUInt64(s6);
                                    }
                                    catch (Exception ex)
                                    {
                                        result4 = 0UL;
                                    }
                                    string s7 = param["defBackupSize"];
                                    ulong result5 = 0;
                                    try
                                    {
                                        result5 = Convert.ToUInt64(s7);
                                    }
                                    catch (Exception ex)
                                    {
                                        result5 = 0UL;
                                    }
                                    int result6 = Convert.ToInt32((string)this._settingsObj.GetValue("AppConfig:EditionMode", Settings.SettingsType.Git));
                                    DateTime result7 = DateTime.Now;
                                    string s8 = param["defLastActivity"];
                                    try
                                    {
                                        result7 = DateTime.FromFileTime(Convert.ToInt64(s8));
                                    }
                                    catch (Exception ex)
                                    {
                                        result7 = DateTime.Now;
                                    }
                                    Dalvonia.CommonTypes.MachineInfo machineInfo = new Dalvonia.CommonTypes.MachineInfo();
                                    machineInfo.AccountEmail = this._signinEmail;
                                    machineInfo.AccountPassWord = this._signinPassword;
                                    machineInfo.MachineGUID = s5;
                                    // The prompt shows the larger of the cold and instant sizes.
                                    // For example, cold 500 and instant 800 shows 800.
                                    Dalvonia.ArchiveForms.ArchivePrompt archivePrompt = new Dalvonia.ArchiveForms.ArchivePrompt(defCompName, result4 > result5 ? result4 : result5, result7);
                                    archivePrompt.MachineInfo = machineInfo;
                                    archivePrompt.StartPosition = FormStartPosition.CenterParent;
                                    // The dialog is shown only outside deployment; OK keeps
                                    // `flag3` true and any other result clears it.
                                    if (!this.IsDeployment())
                                        flag3 = archivePrompt.ShowDialog() == DialogResult.OK;
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    if (flag3 && !this.IsDeployment())
                    {
                        this.ActivateWithEmailAndPass();
                        break;
                    }
                    this._ListMachinesWithTokenLastError = DalvoniaSharedLib.DalvoniaErrorCodes.ReceiveMultipleDataURL;
                    break;
                default:
                    // Any other code is shown as an activation error on the UI thread, except in a
                    // silent deployment. Exceptions while showing it are logged, not rethrown.
                    try
                    {
                        if (!this.IsDeployment() || DalvoniaGUI.IsDeploymentPasswordRequired())
                        {
                            if (this.InvokeRequired)
                                this.Invoke((Delegate)new ShowActivationErrorDelegate(this.ShowActivationError), new object[1]
                                {
                  (object) errorCode
                                });
                            else
                                this.ShowActivationError(errorCode);
                            break;
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        CoreStaticMembers.ologger.LogException(ex.Message, ex);
                        break;
                    }
            }
            // Controls return to idle only in the interactive flow, and only when no follow-up
            // step is pending.
            if ((!this.IsDeployment() || DalvoniaGUI.IsDeploymentPasswordRequired()) && (!flag3 && !flag2 && flag4))
            {
                this.SwitchToAuthenticationIdleState();
                this.SwitchToSignupIdleState();
                this.SetContinueBackupIdle();
            }
            // In server mode, a finished activation writes a secure lock file at the server
            // activation lock path using the settings' `_SK`.
            if (flag1 && this._settingsObj.IsServerMode())
                Settings.SaveSecureFile(this._settingsObj.GetServerActivationLockPath(), this._settingsObj._SK, "SERVER_LOCK_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// Reads `AppConfig:ADDeployment`; only the exact string "1" means deployment mode. Any
        /// exception while reading or casting the value gives false.
        /// </summary>
        private bool IsDeployment()
        {
            bool flag = false;
            try
            {
                flag = (string)this._settingsObj.GetValue("AppConfig:ADDeployment", Settings.SettingsType.Git) == "1";
            }
            catch (Exception ex)
            {
            }
            return flag;
        }

        /// <summary>
        /// Marshals itself to the UI thread through a delegate created once and cached in
        /// `_delActivateEmailPass`. It then activates a new machine with the stored email,
        /// password, activation type, activation token and `_email3`. On failure it logs and
        /// returns authentication to idle.
        /// </summary>
        private void ActivateWithEmailAndPass()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (this._delActivateEmailPass == null)
                        this._delActivateEmailPass = new ActivateWithEmailAndPassDelegate(this.ActivateWithEmailAndPass);
                    this.Invoke((Delegate)this._delActivateEmailPass);
                }
                else
                    this.ActivateNewMachine(this._signinEmail, this._signinPassword, this._activationType, this._signinActivationToken, this._email3);
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException(ex.Message, ex);
                this.SwitchToAuthenticationIdleState();
            }
        }

        /// <summary>
        /// Writes the activation milestone only for `Success`; every other code returns without
        /// effect.
        /// </summary>
        public void DoneActivation(DalvoniaSharedLib.DalvoniaErrorCodes errorCode)
        {
            if (errorCode != DalvoniaSharedLib.DalvoniaErrorCodes.Success)
                return;
            DalvoniaSharedLib.ActivationManager.WriteCOFMileStone();
        }

        /// <summary>
        /// Starts backups only if the fully activated state was saved. Both file and SQL backups
        /// are aborted and restarted with a `NonSystem` scan; otherwise the failure is logged.
        /// </summary>
        private void btnBackkup_Click(object sender, EventArgs e)
        {
            CoreStaticMembers.ologger.LogToFile("Saving Machine info (btnBackkup_Click), Settings state: FullyActivated");
            if (this._settingsObj.SetState(Settings.ActivationState.FullyActivated))
            {
                DalvoniaGUI.oBackupManager.vAbortbackup();
                DalvoniaGUI.oBackupManager.vAbortSQLbackup();
                DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.NonSystem, true);
                DalvoniaGUI.oBackupManager.vStartSQLBackup();
            }
            else
                CoreStaticMembers.ologger.LogToFile("Failed to set Activated state", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Running);
        }

        private void btnStartBackup_Click(object sender, EventArgs e)
        {
            // When throttling was chosen in the wizard, the selected item's value becomes the byte
            // limit. Timed throttling is turned off and the configuration is saved before the
            // backup starts.
            if (this.ckbThrottleEnableWIzard.Checked)
            {
                this._settingsObj._Configurations.ThrottleSpeedBytes = ((TimeItem)this.ddlThrottleSpeedWiz.SelectedItem).Value;
                this._settingsObj._Configurations.ThrottleEnabled = true;
                this._settingsObj._Configurations.EnableTimedThrottling = false;
                this._settingsObj._Configurations.IsThrottleEnabledNow = true;
                this._settingsObj.SaveConfig();
            }
            // With a hashed encryption password present, it is sent before activation is
            // finalized. The flag is cleared first so a value from an earlier attempt cannot
            // count, and both callbacks are attached to this new manager.
            if (!string.IsNullOrEmpty(this._settingsObj._OnlineSettings.HashedEncryptionPassword))
            {
                this.bEncryptionSentSuccess = false;
                AccountManager accountManager = new AccountManager();
                accountManager._actionComplete += new DalvoniaSharedLib.SharedEvents.ActionCompeleteDelegate(this.acountMan__actionComplete);
                accountManager._actionError += new DalvoniaSharedLib.SharedEvents.ActionErrorDelegate(this.acountMan__actionError);
                accountManager.SendEncryptionPassword(this._settingsObj._OnlineSettings.HashedEncryptionPassword);
                // The flag is read as soon as the send returns, so it counts only if a callback
                // already set it. When it is false, the click ends with the state unchanged; the
                // callbacks have already shown the connection error.
                if (this.bEncryptionSentSuccess)
                {
                    CoreStaticMembers.ologger.LogToFile("Saving Machine info (btnStartBackup_Click|Encryption Pass), Settings state: FullyActivated");
                    if (this._settingsObj.SetState(Settings.ActivationState.FullyActivated))
                    {
                        Dalvonia.CommonTypes.MachineInfo machineInfo;
                        // Online settings are reloaded from the saved machine info when it loads.
                        // A missing machine info file throws out of the click handler, after the
                        // activated state was already set.
                        if (ZlpIOHelper.FileExists(this._settingsObj._DalvoniaPaths.MachineInfoPath))
                        {
                            machineInfo = new Dalvonia.CommonTypes.MachineInfo();
                            if (machineInfo.bloadMachineInfoFromDisk())
                                this._settingsObj.LoadOnlineSettings(machineInfo.AccountEmail, machineInfo.AccountPassWord, machineInfo.MachineGUID, machineInfo.MachineName, machineInfo.SystemAccount, machineInfo.EncryptionPassWord);
                        }
                        else
                            throw new Exception("Fatal Error, no machine info file found");
                        // This branch restarts only the file backup, with an `All` scan, and
                        // leaves SQL backup alone.
                        DalvoniaGUI.oBackupManager.vAbortbackup();
                        DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.All, true);
                        DalvoniaGUI.ShowRunningBalloonPublic("");
                        this.GotoPage(MainSmall.Pages.PanelCongrats);
                    }
                    else
                        CoreStaticMembers.ologger.LogToFile("Failed to set Activated state", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Running);
                }
                else
                    return;
            }
            else
            {
                CoreStaticMembers.ologger.LogToFile("Saving Machine info (btnStartBackup_Click| No Encryption Pass), Settings state: FullyActivated");
                if (this._settingsObj.SetState(Settings.ActivationState.FullyActivated))
                {
                    Dalvonia.CommonTypes.MachineInfo machineInfo;
                    if (ZlpIOHelper.FileExists(this._settingsObj._DalvoniaPaths.MachineInfoPath))
                    {
                        machineInfo = new Dalvonia.CommonTypes.MachineInfo();
                        if (machineInfo.bloadMachineInfoFromDisk())
                            this._settingsObj.LoadOnlineSettings(machineInfo.AccountEmail, machineInfo.AccountPassWord, machineInfo.MachineGUID, machineInfo.MachineName, machineInfo.SystemAccount, machineInfo.EncryptionPassWord);
                    }
                    else
                        throw new Exception("Fatal Error, no machine info file found");
                    // This branch creates the backup manager if it does not exist yet. It also
                    // clears `_IsFirstBackupThread` and fetches user flags before showing the
                    // congratulations page.
                    if (DalvoniaGUI.oBackupManager == null)
                        DalvoniaGUI.InitializeBackupManager();
                    DalvoniaGUI.oBackupManager.vAbortbackup();
                    DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.All, true);
                    DalvoniaGUI._IsFirstBackupThread = false;
                    DalvoniaGUI.ShowRunningBalloonPublic("");
                    DalvoniaGUI.GetUserFlags();
                    this.GotoPage(MainSmall.Pages.PanelCongrats);
                }
                else
                    CoreStaticMembers.ologger.LogToFile("Failed to set Activated state", GenieLog.LogActionStatus.Failure, GenieLog.LogActionType.Running);
            }
        }

        /// <summary>
        /// Result of sending the encryption password. `Success` sets the flag; any other code
        /// clears it and shows the localized connection failure message.
        /// </summary>
        private void acountMan__actionComplete(
          DalvoniaSharedLib.DalvoniaErrorCodes errorCode,
          Dictionary<string, string> param)
        {
            if (errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.Success)
            {
                this.bEncryptionSentSuccess = true;
            }
            else
            {
                this.bEncryptionSentSuccess = false;
                int num = (int)MessageBox.Show(GHelper.GetResourceString("RESTORE_ERR_FAILED_CONNECTION"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Error callback for the same send. A `Success` code is ignored; anything else clears the
        /// flag and shows the same message as the completion callback.
        /// </summary>
        private void acountMan__actionError(
          DalvoniaSharedLib.DalvoniaErrorCodes errorCode,
          Dictionary<string, string> param)
        {
            if (errorCode == DalvoniaSharedLib.DalvoniaErrorCodes.Success)
                return;
            this.bEncryptionSentSuccess = false;
            int num = (int)MessageBox.Show(GHelper.GetResourceString("RESTORE_ERR_FAILED_CONNECTION"), GHelper.GetResourceString("APP_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void StartBackup()
        {
        }

        private void StartBackupNow()
        {
            DalvoniaGUI.oBackupManager.vStartBackupNow();
        }

        /// <summary>
        /// Aborts and restarts both file and SQL backups. The scan includes system data only when
        /// system backup is configured. It then asks the manager to run a backup immediately.
        /// </summary>
        private void ReStartBackup()
        {
            DalvoniaGUI.oBackupManager.vAbortbackup();
            DalvoniaGUI.oBackupManager.vAbortSQLbackup();
            DalvoniaGUI.oBackupManager.vStartBackup(!Settings.GetInstance().IsSystemBackup() ? Dalvonia.BackupManager.ScanType.NonSystem : Dalvonia.BackupManager.ScanType.WithSystem, true);
            DalvoniaGUI.oBackupManager.vStartSQLBackup();
            DalvoniaGUI.oBackupManager.vStartBackupNow();
        }

        /// <summary>
        /// `System.Timers.Timer` raises `Elapsed` on a pool thread, so the handler re-enters on the
        /// UI thread. There it stops the timer so it fires only once, then closes the UI for real.
        /// </summary>
        private void OnCloseTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Delegate)new OnCloseTimerElapsedDel(this.OnCloseTimerElapsed), sender, (object)e);
            }
            else
            {
                if (this._closeTimer != null)
                    this._closeTimer.Stop();
                this.CloseUI(true);
            }
        }

        /// <summary>
        /// While a settings-save thread is still alive, closing is cancelled unless Windows is
        /// shutting down. Otherwise the encryption dialog is cancelled first, and the close is
        /// either turned into a hide or carried through as a full teardown.
        /// </summary>
        private void MainSmall_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown || this._threadSaveSettings == null || !this._threadSaveSettings.IsAlive)
            {
                if (this._encDlg != null && this._encDlg.Visible)
                    this._encDlg.btnCancel_Click((object)this, (EventArgs)null);
                CoreStaticMembers.ologger.LogToFile("Form closing reason: " + (object)e.CloseReason);
                // A soft close (not `TrueClose`, not an application exit call, not shutdown) only
                // hides the window.
                if (!this.TrueClose && e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown)
                {
                    // Unless the app is being killed, hiding may show a balloon. The
                    // background-run notice appears only from the dashboard, and the
                    // not-configured notice appears while activation is incomplete. Both clear
                    // `ShowBackgroundRunInfoBalloon` and save it, so each is shown at most once.
                    if (!DalvoniaGUI.KillApp)
                    {
                        if (this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon && this._CurrentPage == MainSmall.Pages.PanelDashboard)
                        {
                            DalvoniaGUI.ShowRunningBalloonPublic(GHelper.GetResourceString("IDS_DALVONIA_BACKGROUND_PROCESS"));
                            this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon = false;
                            this._settingsObj.SaveConfig();
                        }
                        if (this._settingsObj._State != Settings.ActivationState.FullyActivated)
                        {
                            DalvoniaGUI.ShowRunningBalloonPublic(GHelper.GetResourceString("IDS_POP_NOT_CONFIGURED"));
                            this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon = false;
                            this._settingsObj.SaveConfig();
                        }
                    }
                    // The close is cancelled and the window hidden. An existing timer is stopped
                    // and restarted so the 60,000 ms (60 s) countdown begins again. A timer is
                    // created, with its handler attached, only the first time.
                    e.Cancel = true;
                    this.Visible = false;
                    if (this._closeTimer != null)
                        this._closeTimer.Stop();
                    else
                    {
                        this._closeTimer = new System.Timers.Timer() { Interval = 60000.0 };
                        this._closeTimer.Elapsed += new ElapsedEventHandler(this.OnCloseTimerElapsed);
                    }
                    this._closeTimer.Start();
                }
                else
                {
                    // Full teardown detaches the backup manager handlers so it no longer calls
                    // into this form. It then stops both scanners and disposes the shell tree,
                    // logging each numbered step.
                    if (DalvoniaGUI.oBackupManager != null)
                    {
                        DalvoniaGUI.oBackupManager._actionError -= new DalvoniaSharedLib.SharedEvents.ActionErrorDelegate(this.oBackupManager__actionError);
                        DalvoniaGUI.oBackupManager._actionComplete -= new DalvoniaSharedLib.SharedEvents.ActionCompeleteDelegate(this.oBackupManager__actionComplete);
                    }
                    DalvoniaGUI.bIsDashboardShowing = false;
                    CoreStaticMembers.ologger.LogToFile("0 - Stop Scanner");
                    if (this.ScanerObj != null)
                        this.ScanerObj.Stop();
                    CoreStaticMembers.ologger.LogToFile("1 - Stop Scanner cold");
                    if (this.ScanerObjColdStorage != null)
                        this.ScanerObjColdStorage.Stop();
                    CoreStaticMembers.ologger.LogToFile("2 - Dispose Tree");
                    if (this.Genie_ShellTreeList1 != null)
                    {
                        this.Genie_ShellTreeList1.Dispose();
                        this.Genie_ShellTreeList1 = (Genie_ShellTreeList)null;
                    }
                    CoreStaticMembers.ologger.LogToFile("Culture: " + Thread.CurrentThread.CurrentCulture.NativeName);
                    CoreStaticMembers.ologger.LogToFile("3 - Abort Status");
                    if (this._UpdateStatusThread != null)
                        this._UpdateStatusThread.Abort();
                    // The same balloons as on a soft close may appear here. The not-configured
                    // notice is skipped only when `TrueClose` is set.
                    if (!this.TrueClose && e.CloseReason != CloseReason.ApplicationExitCall && (this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon && this._CurrentPage == MainSmall.Pages.PanelDashboard) && !DalvoniaGUI.KillApp)
                    {
                        DalvoniaGUI.ShowRunningBalloonPublic(GHelper.GetResourceString("IDS_DALVONIA_BACKGROUND_PROCESS"));
                        this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon = false;
                        this._settingsObj.SaveConfig();
                    }
                    if (!this.TrueClose && this._settingsObj._State != Settings.ActivationState.FullyActivated)
                    {
                        DalvoniaGUI.ShowRunningBalloonPublic(GHelper.GetResourceString("IDS_POP_NOT_CONFIGURED"));
                        this._settingsObj._Configurations.ShowBackgroundRunInfoBalloon = false;
                        this._settingsObj.SaveConfig();
                    }
                    CoreStaticMembers.ologger.LogToFile("4 - Abort Settings");
                    // Worker threads are aborted in a fixed order. The settings, machine-list,
                    // sign-up and import threads are also joined, so teardown waits for them; the
                    // activation thread is aborted without waiting.
                    if (this._threadSaveSettings != null)
                    {
                        this._threadSaveSettings.Abort();
                        this._threadSaveSettings.Join();
                    }
                    CoreStaticMembers.ologger.LogToFile("5 - Abort Machines");
                    if (this._listMachinesThread != null)
                    {
                        this._listMachinesThread.Abort();
                        this._listMachinesThread.Join();
                    }
                    CoreStaticMembers.ologger.LogToFile("6 - Abort Activation");
                    if (this._activateThread != null)
                        this._activateThread.Abort();
                    CoreStaticMembers.ologger.LogToFile("7 - Abort SignUp");
                    if (this._signupThread != null)
                    {
                        this._signupThread.Abort();
                        this._signupThread.Join();
                    }
                    CoreStaticMembers.ologger.LogToFile("8 - Abort Import");
                    if (this._importBackupThread != null)
                    {
                        this._importBackupThread.Abort();
                        this._importBackupThread.Join();
                    }
                    // `EventInit` is reset last, and only if it exists.
                    if (this.EventInit == null)
                        return;
                    this.EventInit.Reset();
                }
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Runs after each scanner finishes, but acts only once all of them are done. Exceptions
        /// are swallowed.
        /// </summary>
        private void ScanerObj__actionComplete(
          DalvoniaSharedLib.DalvoniaErrorCodes errorCode,
          Dictionary<string, string> param)
        {
            if (!this.ScanerObj.IsAllScanersCompleted())
                return;
            try
            {
                bool flag = false;
                // `flag` marks that the finished pass was the hashed-files scan. A missing
                // `DataType` key leaves it false.
                try
                {
                    if (param["DataType"] == DalvoniaSharedLib.DataSelectionType.HashedFiles.ToString())
                        flag = true;
                }
                catch
                {
                }
                // After a normal pass, if cold storage is selected, a second pass scans hashed
                // files over the paths of Sync-type cold storage entries only.
                if (!flag && this._FilesFoldersListColdStorage != null && this._FilesFoldersListColdStorage.Count > 0)
                {
                    List<string> list = new List<string>();
                    foreach (DalvoniaDataManager.ColdStorageDataObject storageDataObject in this._FilesFoldersListColdStorage.Values)
                    {
                        if (storageDataObject.dataType == DalvoniaDataManager.DalvoniaData.Sync)
                        {
                            foreach (DalvoniaDataManager.ZDataObj zdataObj in storageDataObject.dataObj)
                            {
                                foreach (DalvoniaDataManager.ZDataObj.ZPath dataPath in zdataObj.DataPaths)
                                    list.Add(dataPath.stPath);
                            }
                        }
                    }
                    // The second pass reports `DataType` as `HashedFiles`, so its completion takes
                    // the else branch below instead of starting yet another scan.
                    this.ScanerObj.Start(DalvoniaSharedLib.DataSelectionType.HashedFiles, list, this._coldStorageSS);
                }
                else
                {
                    // When scanning is finished, the scan timer stops and the data selection panel
                    // returns to idle on the UI thread. The panel update is skipped if the window
                    // handle was never created.
                    this.StopScanTimer();
                    if (!this.IsHandleCreated)
                        return;
                    this.Invoke((Delegate)new UpdateDataSelectionNextbtnDelegate(this.SetDataSelectionPanelIdleState));
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
