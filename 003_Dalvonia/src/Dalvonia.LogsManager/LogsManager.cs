using System;
using System.Collections.Generic;
using System.IO;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia.LogsManager
{
    /// <summary>Clears the computer's send-logs flags on the server once the logs are being kept.</summary>
    public class ResetLogFlags : OnlineHandlerBase
    {
        protected override string ActionName { get { return "ResetLogFlags"; } }
    }

    /// <summary>Sends the logs the server asked for (the files of the logs folder) to the account server.</summary>
    public class ForcedLogsManager
    {
        /// <summary>
        /// Uploads each file of the logs folder with the computer's credentials. Throws when the
        /// computer is not activated or the server refuses a file, so the caller sends again later.
        /// </summary>
        public void SendLogs()
        {
            MachineInfo oMachineInfo = OnlineRequest.LoadMachineInfo();
            if (oMachineInfo == null)
                throw new InvalidOperationException("No machine info: the logs cannot be sent");
            string sFolder = Settings.GetInstance()._DalvoniaPaths.LogsFolder;
            if (!Directory.Exists(sFolder))
                return;
            foreach (string sFile in Directory.GetFiles(sFolder))
            {
                Dictionary<string, string> oFields = OnlineRequest.MachineFields(oMachineInfo);
                oFields["FileName"] = Path.GetFileName(sFile);
                using (FileStream oStream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (MemoryStream oCopy = new MemoryStream())
                {
                    oStream.CopyTo(oCopy);
                    oFields["Content"] = Convert.ToBase64String(oCopy.ToArray());
                }
                DalvoniaErrorCodes eCode = new OnlineRequest().Send(null, "UploadLogs", oFields);
                if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
                    throw new IOException("Sending " + oFields["FileName"] + " failed: " + eCode);
            }
        }
    }
}
