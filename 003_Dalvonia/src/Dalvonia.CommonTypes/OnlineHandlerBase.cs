using System;
using System.Collections.Generic;
using DalvoniaSharedLib;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Base of the single requests to the account server that are made for this computer (the
    /// machine info gives the account and the computer). <see cref="vSendOnlineHandlerRequest"/>
    /// sends the request and returns when the answer is in: a success raises
    /// <see cref="OnlineHandlerActionCompleteEvent"/> with the answer's XML, any other answer
    /// raises <see cref="OnlineHandlerErrorEvent"/> with its code and the XML (or the reason when
    /// the server could not be reached). <see cref="ErrorCode"/> keeps the code.
    /// </summary>
    public abstract class OnlineHandlerBase
    {
        public delegate void OnlineHandlerActionComplete(string sXMLResponse);

        public delegate void OnlineHandlerError(DalvoniaErrorCodes errorCode, string sErrorMessage);

        public event OnlineHandlerActionComplete OnlineHandlerActionCompleteEvent;

        public event OnlineHandlerError OnlineHandlerErrorEvent;

        protected Settings m_oSettings;

        protected OnlineRequest m_oRequest;

        /// <summary>The code of the last answer (Success before any request).</summary>
        public DalvoniaErrorCodes ErrorCode { get; protected set; }

        /// <summary>The action's name on the server.</summary>
        protected abstract string ActionName { get; }

        /// <summary>The settings the request reads the server address from (default: the shared ones).</summary>
        public void SetSettings(Settings oSettings)
        {
            m_oSettings = oSettings;
        }

        /// <summary>Adds the request's own fields to the account and computer fields.</summary>
        protected virtual void AddFields(Dictionary<string, string> oFields)
        {
        }

        /// <summary>Reads the request's own values from a successful answer.</summary>
        protected virtual void OnSuccess(OnlineRequest oRequest)
        {
        }

        public virtual void vSendOnlineHandlerRequest(MachineInfo oMachineInfo)
        {
            Dictionary<string, string> oFields = OnlineRequest.MachineFields(oMachineInfo);
            AddFields(oFields);
            m_oRequest = new OnlineRequest();
            ErrorCode = m_oRequest.Send(m_oSettings, ActionName, oFields);
            if (ErrorCode == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                OnSuccess(m_oRequest);
                OnlineHandlerActionComplete handler = OnlineHandlerActionCompleteEvent;
                if (handler != null)
                    handler(m_oRequest.ResponseXML);
            }
            else
            {
                CoreStaticMembers.ologger.LogError("Online request " + ActionName + " answered " + ErrorCode);
                OnlineHandlerError handler = OnlineHandlerErrorEvent;
                if (handler != null)
                    handler(ErrorCode, m_oRequest.ResponseXML ?? ErrorCode.ToString());
            }
        }
    }

    /// <summary>Archives a computer of the account (the machine info's GUID): its backup stays, the computer slot is freed.</summary>
    public class ArchiveMachine : OnlineHandlerBase
    {
        protected override string ActionName { get { return "ArchiveMachine"; } }
    }

    /// <summary>Asks the server to turn on the SQL Server backup licence of this computer.</summary>
    public class ActivateSQLMachine : OnlineHandlerBase
    {
        protected override string ActionName { get { return "ActivateSQLMachine"; } }
    }

    /// <summary>Asks for the link of the file listing the hashes to repair; empty when there is nothing to repair.</summary>
    public class GetHashURL : OnlineHandlerBase
    {
        public string DownloadLink { get; private set; }

        protected override string ActionName { get { return "GetHashURL"; } }

        protected override void OnSuccess(OnlineRequest oRequest)
        {
            DownloadLink = oRequest.GetMessageValue("DownloadLink");
        }

        public override void vSendOnlineHandlerRequest(MachineInfo oMachineInfo)
        {
            DownloadLink = string.Empty;
            base.vSendOnlineHandlerRequest(oMachineInfo);
        }
    }

    /// <summary>Clears the computer's hash-deleted flag on the server.</summary>
    public class ResetHashFlag : OnlineHandlerBase
    {
        protected override string ActionName { get { return "ResetHashFlag"; } }
    }

    /// <summary>
    /// Registers storage devices (serial number to volume) as allowed for the account;
    /// <see cref="Success"/> tells whether the server took them.
    /// </summary>
    public class RegisterStorageDevice : OnlineHandlerBase
    {
        public Dictionary<string, string> NewDevices { get; set; }

        /// <summary>The devices are registered as part of activating the computer.</summary>
        public bool isForActivate { get; set; }

        public bool Success { get; private set; }

        protected override string ActionName { get { return "RegisterStorageDevice"; } }

        protected override void AddFields(Dictionary<string, string> oFields)
        {
            List<string> oDevices = new List<string>();
            if (NewDevices != null)
                foreach (KeyValuePair<string, string> oDevice in NewDevices)
                    oDevices.Add(oDevice.Key + "|" + oDevice.Value);
            oFields["Devices"] = string.Join(";", oDevices);
            oFields["IsForActivate"] = isForActivate ? "1" : "0";
        }

        public override void vSendOnlineHandlerRequest(MachineInfo oMachineInfo)
        {
            Success = false;
            base.vSendOnlineHandlerRequest(oMachineInfo);
            Success = ErrorCode == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS;
        }
    }
}
