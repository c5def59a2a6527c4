using System;
using System.Collections.Generic;
using DalvoniaSharedLib;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The requests an activated computer makes to its account (with the saved machine info):
    /// the user flags, the policy, the user, account, plan and machine details, the deleted files
    /// and the encryption password. Each call returns when the answer is in and raises the result
    /// through _actionComplete with the answer's values by name.
    /// </summary>
    public class AccountManager : SharedEvents
    {
        /// <summary>Bits of the account flags in the user info.</summary>
        [Flags]
        public enum AccountFlags : long
        {
            NONE = 0,

            /// <summary>The account's plan cannot be upgraded from the client.</summary>
            ACC_FLAG_HIDE_UPGRADE_BUTON = 1
        }

        public delegate void SyncCompletedDelegate(DalvoniaErrorCodes errorCode);

        /// <summary>Raised when a flags request that the user asked for is done (Success or the error).</summary>
        public event SyncCompletedDelegate _syncCompleted;

        OnlineRequest m_oFlagsRequest;

        #region User flags
        /// <summary>
        /// Asks for the user flags. Done: _actionComplete with ZERR_NOERR and Flags, BuildNumber,
        /// URL, IsCapacityAlmostFull, IsColdCapacityAlmostFull, IsPasscodeRemoved,
        /// NotifyWithNotification and IsOnce; refused: _actionComplete with the error, IsOnce and
        /// an empty Flags.
        /// A request the user asked for also raises _syncCompleted.
        /// </summary>
        public void GetUserFlags(bool isOnce, bool isByUserRequest)
        {
            // The handlers log param["Flags"] before they look at the code: a refusal carries it empty.
            Dictionary<string, string> oParam = new Dictionary<string, string>();
            oParam["Flags"] = string.Empty;
            oParam["IsOnce"] = isOnce.ToString();
            DalvoniaErrorCodes eCode;
            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo();
            if (oMachineInfo == null)
            {
                eCode = DalvoniaErrorCodes.ONLINEHANDLER_INVALID_MACHINE_ID;
            }
            else
            {
                OnlineRequest oRequest = new OnlineRequest();
                lock (this)
                    m_oFlagsRequest = oRequest;
                eCode = oRequest.Send(null, "GetUserFlags", OnlineRequest.MachineFields(oMachineInfo));
                lock (this)
                    m_oFlagsRequest = null;
                if (eCode == DalvoniaErrorCodes.ZERR_NOERR)
                {
                    foreach (string sName in new[] { "Flags", "BuildNumber", "URL", "IsCapacityAlmostFull", "IsColdCapacityAlmostFull", "IsPasscodeRemoved", "NotifyWithNotification" })
                        oParam[sName] = oRequest.GetMessageValue(sName);
                }
            }
            RaiseActionComplete(eCode, oParam);
            SyncCompletedDelegate handler = _syncCompleted;
            if (isByUserRequest && handler != null)
                handler(eCode);
        }

        /// <summary>
        /// Asks for the user flags as above for the program that runs oBackupManager; the
        /// handlers of _actionComplete act on it with the flags.
        /// </summary>
        public void GetUserFlags(bool isOnce, bool isByUserRequest, DalvoniaBackupManager oBackupManager)
        {
            GetUserFlags(isOnce, isByUserRequest);
        }

        /// <summary>Stops a flags request under way.</summary>
        public void AbortFlags()
        {
            lock (this)
            {
                if (m_oFlagsRequest != null)
                    m_oFlagsRequest.Abort();
            }
        }
        #endregion

        #region Policy
        /// <summary>Asks for the computer's policy: _actionComplete with PolicyXML, or _actionError.</summary>
        public void GetPolicy()
        {
            SendForValue("GetPolicy", null, "PolicyXML", "Policy", true);
        }

        /// <summary>
        /// The computer has received a policy from the server (its machine info says so; the policy
        /// file is there before, holding the computer's own data selection and settings).
        /// </summary>
        public bool IshasPolicy()
        {
            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo();
            return oMachineInfo != null && oMachineInfo.bIsHasPolicy;
        }
        #endregion

        #region Details
        /// <summary>Asks for the user, account, plan and machine details: _actionComplete with UserInfo (the whole answer), or _actionError.</summary>
        public void GetUserMachinesInfo(MachineInfo oMachineInfo)
        {
            SendForValue("GetUserMachinesInfo", oMachineInfo, "UserInfo", null, false);
        }

        /// <summary>Asks for the files deleted from the backup online: _actionComplete with DeletedFiles ("&lt;Files&gt;&lt;File&gt;path...") or _actionError.</summary>
        public void GetDeletedFiles(MachineInfo oMachineInfo)
        {
            SendForValue("GetDeletedFiles", oMachineInfo, "DeletedFiles", "Files", true);
        }

        /// <summary>Sends the hash of the encryption password the user chose: _actionComplete with Success, or _actionError.</summary>
        public void SendEncryptionPassword(string sHashedPassword)
        {
            Dictionary<string, string> oExtra = new Dictionary<string, string>();
            oExtra["HashedEncryptionPassword"] = sHashedPassword;
            SendForValue("SetEncryptionPassword", null, null, null, false, oExtra);
        }

        /// <summary>
        /// Sends the action for the given (or saved) machine; on success raises _actionComplete
        /// with the Message node sNode (its outer XML when bOuter, else the whole answer) under sKey.
        /// </summary>
        void SendForValue(string sAction, MachineInfo oMachineInfo, string sKey, string sNode, bool bOuter, Dictionary<string, string> oExtra = null)
        {
            if (oMachineInfo == null)
                oMachineInfo = OnlineRequest.LoadMachineInfo();
            if (oMachineInfo == null)
            {
                RaiseActionError(DalvoniaErrorCodes.ONLINEHANDLER_INVALID_MACHINE_ID, null);
                return;
            }
            Dictionary<string, string> oFields = OnlineRequest.MachineFields(oMachineInfo);
            if (oExtra != null)
                foreach (KeyValuePair<string, string> oField in oExtra)
                    oFields[oField.Key] = oField.Value;
            OnlineRequest oRequest = new OnlineRequest();
            DalvoniaErrorCodes eCode = oRequest.Send(null, sAction, oFields);
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                RaiseActionError(eCode, null);
                return;
            }
            Dictionary<string, string> oParam = new Dictionary<string, string>();
            if (sKey != null)
            {
                System.Xml.XmlNode oNode = sNode == null ? null : oRequest.Response.SelectSingleNode("OnlineApi/Response/Message/" + sNode);
                oParam[sKey] = sNode == null ? oRequest.ResponseXML : (oNode == null ? string.Empty : (bOuter ? oNode.OuterXml : oNode.InnerXml));
            }
            RaiseActionComplete(eCode, oParam);
        }
        #endregion
    }
}
