using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Dalvonia;
using Dalvonia.CommonTypes;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Signs this computer in to the account server: the server lookup, sign-up, the list of the
    /// account's computers, the activation of this computer (by e-mail and password or by a
    /// deployment token) and the activation state at start. Each call sends its request and
    /// returns when the answer is in (the callers run it on a thread of their own); the result
    /// comes through _actionComplete, a refusal of the sign-in through _actionError, both with the
    /// <see cref="DalvoniaErrorCodes"/> the callers switch on and the answer's values by name.
    /// </summary>
    public class ActivationManager : SharedEvents
    {
        /// <summary>The file that records when the computer finished its first activation.</summary>
        public const string COF_MILESTONE_FILE = "COFMileStone.dat";

        #region Milestone
        /// <summary>Records (once) the time the computer completed its first activation.</summary>
        public static void WriteCOFMileStone()
        {
            try
            {
                string sPath = Settings.GetInstance()._DalvoniaPaths.DataFolderPath + COF_MILESTONE_FILE;
                if (!File.Exists(sPath))
                    File.WriteAllText(sPath, DateTime.UtcNow.ToString("o"));
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Failed writing the activation milestone", ex);
            }
        }
        #endregion

        #region Activation state
        /// <summary>
        /// Works out the activation state of this computer and raises it through _actionComplete:
        /// EmptyMachine when it was never activated (or the server no longer holds it),
        /// EmptyUsername when its account is missing or refused, SuspendedUser/SuspendedComputer,
        /// LostConnection when the server cannot be reached, ValidComputer when the backup is set up
        /// and InvalidPostData when the activation is done but the data selection is not. The code
        /// the program started with goes along as "StartCode".
        /// </summary>
        public void GetActivationState(DalvoniaErrorCodes startCode)
        {
            Dictionary<string, string> oParam = new Dictionary<string, string>();
            oParam["StartCode"] = startCode.ToString();
            RaiseActionComplete(CheckActivationState(), oParam);
        }

        DalvoniaErrorCodes CheckActivationState()
        {
            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo();
            if (oMachineInfo == null || string.IsNullOrEmpty(oMachineInfo.MachineGUID))
                return DalvoniaErrorCodes.ActivationState_EmptyMachine;
            if (string.IsNullOrEmpty(oMachineInfo.AccountEmail) || string.IsNullOrEmpty(oMachineInfo.AccountPassWord))
                return DalvoniaErrorCodes.ActivationState_EmptyUsername;

            DalvoniaErrorCodes eCode = new OnlineRequest().Send(null, "GetActivationState", OnlineRequest.MachineFields(oMachineInfo));
            switch (eCode)
            {
                case DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS:
                    return Settings.GetInstance()._State == Settings.ActivationState.FullyActivated
                        ? DalvoniaErrorCodes.ActivationState_ValidComputer
                        : DalvoniaErrorCodes.ActivationState_InvalidPostData;
                case DalvoniaErrorCodes.ERROR_CANNOT_CONNECT_SERVER:
                    return DalvoniaErrorCodes.ActivationState_LostConnection;
                case DalvoniaErrorCodes.Invalid_Password:
                case DalvoniaErrorCodes.Invalid_Username:
                    return DalvoniaErrorCodes.ActivationState_EmptyUsername;
                case DalvoniaErrorCodes.User_SUSPENDED:
                    return DalvoniaErrorCodes.ActivationState_SuspendedUser;
                case DalvoniaErrorCodes.Machine_SUSPENDED:
                    return DalvoniaErrorCodes.ActivationState_SuspendedComputer;
                case DalvoniaErrorCodes.Machine_DELETED:
                case DalvoniaErrorCodes.Machine_ARCHIVED:
                    return DalvoniaErrorCodes.ActivationState_EmptyMachine;
                default:
                    return DalvoniaErrorCodes.ActivationState_InternalException;
            }
        }
        #endregion

        #region Server lookup
        /// <summary>
        /// Asks which server serves the account and keeps its address. Then the sign-in goes on
        /// with the account's computers: MachineActivationInExistedMachine. An unknown account is
        /// refused with DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND.
        /// </summary>
        public void GetServerURL(string sEmail, string sPassword, string sAccountToken)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = sEmail;
            oFields["Password"] = sPassword;
            oFields["Token"] = sAccountToken;
            if (LookupServer(oFields))
                RaiseActionComplete(DalvoniaErrorCodes.MachineActivationInExistedMachine, null);
        }

        /// <summary>Asks which server serves new accounts from here; then the sign-up goes on (SignUpSuccessfully).</summary>
        public void GetServerURLFromIP()
        {
            if (LookupServer(new Dictionary<string, string>()))
                RaiseActionComplete(DalvoniaErrorCodes.SignUpSuccessfully, null);
        }

        bool LookupServer(Dictionary<string, string> oFields)
        {
            OnlineRequest oRequest = new OnlineRequest();
            DalvoniaErrorCodes eCode = oRequest.Send(null, "GetServerURL", oFields);
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                RaiseActionError(eCode, null);
                return false;
            }
            string sServerURL = oRequest.GetMessageValue("Region/ServerURL");
            if (!string.IsNullOrEmpty(sServerURL))
            {
                Settings oSettings = Settings.GetInstance();
                oSettings._Configurations.OnlineServiceURL = sServerURL;
                oSettings.SaveConfig();
            }
            return true;
        }
        #endregion

        #region Computers of the account
        /// <summary>
        /// Lists the account's computers. One computer: ReceivedMachineInfo with its details (GUID,
        /// DataURL, ComputerName, BackupSize, BackupSizeCold, LastActivity as a file time); none or
        /// several: ReceiveMultipleDataURL with the last active one as "def..." values. Both carry
        /// the plan (PlanType, ColdCap, UsedComputers, ComputersCapacity). A wrong e-mail or password
        /// is refused through _actionError.
        /// </summary>
        public void ListMachines(string sEmail, string sPassword, string sActivationCode)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = sEmail;
            oFields["Password"] = sPassword;
            oFields["ActCode"] = sActivationCode;
            SendListMachines(oFields);
        }

        /// <summary><see cref="ListMachines"/> for a deployment, with the account's token.</summary>
        public void ListMachinesWithToken(string sEmail, string sPassword, string sToken)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = sEmail;
            oFields["Password"] = sPassword;
            oFields["Token"] = sToken;
            SendListMachines(oFields);
        }

        void SendListMachines(Dictionary<string, string> oFields)
        {
            OnlineRequest oRequest = new OnlineRequest();
            DalvoniaErrorCodes eCode = oRequest.Send(null, "ListMachines", oFields);
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                RaiseActionError(eCode, null);
                return;
            }
            Dictionary<string, string> oParam = new Dictionary<string, string>();
            oParam["PlanType"] = oRequest.GetMessageValue("root/Plan/Type");
            oParam["ColdCap"] = oRequest.GetMessageValue("root/Plan/ColdCapacity");
            oParam["UsedComputers"] = oRequest.GetMessageValue("root/Account/UsedComputers");
            oParam["ComputersCapacity"] = oRequest.GetMessageValue("root/Account/ComputersCapacity");

            XmlNodeList oMachines = oRequest.Response.SelectNodes("OnlineApi/Response/Message/root/Machines/Machine");
            if (oMachines.Count == 1)
            {
                XmlNode oMachine = oMachines[0];
                oParam["GUID"] = Value(oMachine, "GUID");
                oParam["DataURL"] = Value(oMachine, "DataURL");
                oParam["ComputerName"] = Value(oMachine, "Name");
                oParam["BackupSize"] = Value(oMachine, "UsedSpace");
                oParam["BackupSizeCold"] = Value(oMachine, "ColdUsedSpace");
                oParam["LastActivity"] = Value(oMachine, "LastActivity");
                RaiseActionComplete(DalvoniaErrorCodes.ReceivedMachineInfo, oParam);
                return;
            }

            XmlNode oLast = null;
            long nLast = long.MinValue;
            foreach (XmlNode oMachine in oMachines)
            {
                long nActivity;
                if (!long.TryParse(Value(oMachine, "LastActivity"), out nActivity))
                    nActivity = 0;
                if (oLast == null || nActivity > nLast)
                {
                    oLast = oMachine;
                    nLast = nActivity;
                }
            }
            oParam["defGUID"] = Value(oLast, "GUID");
            oParam["defCompName"] = Value(oLast, "Name");
            oParam["defBackupSize"] = Value(oLast, "UsedSpace");
            oParam["defBackupSizeCold"] = Value(oLast, "ColdUsedSpace");
            oParam["defLastActivity"] = Value(oLast, "LastActivity");
            RaiseActionComplete(DalvoniaErrorCodes.ReceiveMultipleDataURL, oParam);
        }

        static string Value(XmlNode oNode, string sName)
        {
            XmlNode oChild = oNode == null ? null : oNode.SelectSingleNode(sName);
            return oChild == null ? string.Empty : oChild.InnerText;
        }
        #endregion

        #region Activation
        /// <summary>
        /// Activates this computer as a new computer of the account. param is the dictionary of
        /// Email, Password, ActCode, ActType (the <see cref="MachineInfo.ActivationType"/> as a
        /// number) and Email3. Done: the machine info and the account are saved and
        /// ActivationSuccessfullyDone is raised; a refusal goes through _actionError.
        /// </summary>
        public void Activate(object param)
        {
            Dictionary<string, string> oParam = param as Dictionary<string, string> ?? new Dictionary<string, string>();
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = Get(oParam, "Email");
            oFields["Password"] = Get(oParam, "Password");
            oFields["ActCode"] = Get(oParam, "ActCode");
            oFields["ActType"] = Get(oParam, "ActType");
            oFields["Email3"] = Get(oParam, "Email3");
            SendActivation("Activate", oFields);
        }

        /// <summary>Activates this computer with a deployment token (and the deployment's policy and limits).</summary>
        public void ActivateWithToken(string sEmail, string sPassword, string sToken, string sPolicyName = "", ulong nInstantLimitGB = 0, ulong nColdLimitGB = 0)
        {
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = sEmail;
            oFields["Password"] = sPassword;
            oFields["Token"] = sToken;
            oFields["PolicyName"] = sPolicyName;
            oFields["InstantLimitGB"] = nInstantLimitGB.ToString();
            oFields["ColdLimitGB"] = nColdLimitGB.ToString();
            oFields["ActType"] = ((int)MachineInfo.ActivationType.Desktop).ToString();
            SendActivation("ActivateWithToken", oFields);
        }

        /// <summary>
        /// Makes a new account (param: Email, Password, Name) and activates this computer on it.
        /// An e-mail that already has an account is refused with DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX.
        /// </summary>
        public void Signup(object param)
        {
            Dictionary<string, string> oParam = param as Dictionary<string, string> ?? new Dictionary<string, string>();
            Dictionary<string, string> oFields = new Dictionary<string, string>();
            oFields["Email"] = Get(oParam, "Email");
            oFields["Password"] = Get(oParam, "Password");
            oFields["Name"] = Get(oParam, "Name");
            DalvoniaErrorCodes eCode = new OnlineRequest().Send(null, "Signup", oFields);
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                RaiseActionError(eCode, null);
                return;
            }
            oFields.Remove("Name");
            oFields["ActType"] = ((int)MachineInfo.ActivationType.Trial).ToString();
            SendActivation("Activate", oFields);
        }

        void SendActivation(string sAction, Dictionary<string, string> oFields)
        {
            oFields["MachineName"] = Environment.MachineName;
            OnlineRequest oRequest = new OnlineRequest();
            DalvoniaErrorCodes eCode = oRequest.Send(null, sAction, oFields);
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                RaiseActionError(eCode, null);
                return;
            }

            MachineInfo oMachineInfo = new MachineInfo();
            oMachineInfo.AccountEmail = oFields["Email"];
            oMachineInfo.AccountPassWord = oFields["Password"];
            oMachineInfo.MachineGUID = oRequest.GetMessageValue("Machine/GUID");
            oMachineInfo.Email3 = Get(oFields, "Email3");
            int nActType;
            if (int.TryParse(Get(oFields, "ActType"), out nActType))
                oMachineInfo.ActType = (MachineInfo.ActivationType)nActType;
            oMachineInfo.ActState = Settings.ActivationState.Activated;
            oMachineInfo.vSaveMachineInfo();

            Settings oSettings = Settings.GetInstance();
            oSettings.LoadOnlineSettings(oMachineInfo.AccountEmail, oMachineInfo.AccountPassWord, oMachineInfo.MachineGUID,
                oMachineInfo.MachineName, oMachineInfo.SystemAccount, oMachineInfo.EncryptionPassWord, oMachineInfo.Email3);
            OnlineSettings.PlanType ePlan;
            if (Enum.TryParse(oRequest.GetMessageValue("Plan/Type"), out ePlan))
                oSettings._OnlineSettings.planType = ePlan;
            oSettings._OnlineSettings.IsTrial = oSettings._OnlineSettings.planType == OnlineSettings.PlanType.Trial;
            oSettings._OnlineSettings.IsPremiumAccount = oRequest.GetMessageValue("Plan/IsPremium") == "1";
            // The wizard's security page offers the encryption password before the user details are first asked for.
            bool bAllowCustomEncryption;
            if (bool.TryParse(oRequest.GetMessageValue("User/AllowCustomEncryption"), out bAllowCustomEncryption))
                oSettings._OnlineSettings.AllowCustomEncryption = bAllowCustomEncryption;
            oSettings.SaveUserInfo();
            oSettings.SetState(Settings.ActivationState.InSetUp);

            Dictionary<string, string> oParam = new Dictionary<string, string>();
            oParam["GUID"] = oMachineInfo.MachineGUID;
            RaiseActionComplete(DalvoniaErrorCodes.ActivationSuccessfullyDone, oParam);
        }

        static string Get(Dictionary<string, string> oValues, string sKey)
        {
            string sValue;
            return oValues.TryGetValue(sKey, out sValue) && sValue != null ? sValue : string.Empty;
        }
        #endregion

        #region Encryption password
        /// <summary>Keeps the password that encrypts this computer's backups with its machine info ("" for the built-in key).</summary>
        public void SetEncryptionPassword(string sPassword)
        {
            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo();
            if (oMachineInfo == null)
            {
                CoreStaticMembers.ologger.LogError("No machine info to keep the encryption password with");
                return;
            }
            oMachineInfo.EncryptionPassWord = sPassword ?? string.Empty;
            oMachineInfo.vSaveMachineInfo();
        }
        #endregion
    }
}
