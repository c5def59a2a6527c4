using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvonia;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace ClientCommunicator
{
    public partial class GetRemoteRestoreParams
    {
        /// <summary>The file the restore started with "-RR" reads its request from.</summary>
        public const string REMOTE_RESTORE_MARKER = "RemoteRestore.xml";

        public delegate void RemoteRestoreCompleteDelegate();

        /// <summary>Raised when the server asked for a restore and its marker is written.</summary>
        public event RemoteRestoreCompleteDelegate RemoteRestoreComplete;

        /// <summary>The marker's path, in the restore jobs folder.</summary>
        public static string GetRemoteRestoreMarkerPath()
        {
            return Path.Combine(Settings.GetInstance()._DalvoniaPaths.CSRestoreJobPath, REMOTE_RESTORE_MARKER);
        }

        /// <summary>Writes the restore request where the restore process reads it.</summary>
        public static void CreateRemoteRestoreMarker(RemoteRestoreInfo oInfo)
        {
            string sPath = GetRemoteRestoreMarkerPath();
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            using (StreamWriter oWriter = new StreamWriter(sPath, false))
                new XmlSerializer(typeof(RemoteRestoreInfo)).Serialize(oWriter, oInfo);
        }

        /// <summary>
        /// Asks the account server for a restore requested from the web console for this computer
        /// (the answer's Message/root/restore, as the local service sends it). When there is one,
        /// writes its marker and raises <see cref="RemoteRestoreComplete"/>.
        /// </summary>
        public void vSendOnlineHandlerRequest(MachineInfo oMachineInfo)
        {
            OnlineRequest oRequest = new OnlineRequest();
            DalvoniaErrorCodes eCode = oRequest.Send(null, "GetRemoteRestoreParams", OnlineRequest.MachineFields(oMachineInfo));
            if (eCode != DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS)
            {
                CoreStaticMembers.ologger.LogError("Remote restore request answered " + eCode);
                return;
            }
            XmlNode oRestore = oRequest.Response.SelectSingleNode("OnlineApi/Response/Message/root/restore");
            if (oRestore == null)
                return;

            RemoteRestoreInfo oInfo = new RemoteRestoreInfo();
            int nValue;
            if (int.TryParse(Text(oRestore, "location_type"), out nValue))
                oInfo.RestoreLocationType = (RestoreOptions.RestoreLocation)nValue;
            if (oInfo.RestoreLocationType == RestoreOptions.RestoreLocation.SpecificPath)
                oInfo.AlternativePath = GHelper.ToBase64(Text(oRestore, "alternative_path"));
            if (int.TryParse(Text(oRestore, "replace_options"), out nValue))
                oInfo.ReplaceOption = (RestoreOptions.ReplaceOptions)nValue;
            oInfo.MultiThreadedDownload = Text(oRestore, "multi_threaded") == "1";
            oInfo.IsRestoreDeletedFiles = Text(oRestore, "restore_deleted") == "1";
            foreach (XmlNode oItem in oRestore.SelectNodes("items/item"))
            {
                XmlAttribute oPath = oItem.Attributes["path"];
                if (oPath == null || string.IsNullOrEmpty(oPath.Value))
                    continue;
                RemoteFileInfo oFile = new RemoteFileInfo();
                oFile.Path = GHelper.ToBase64(oPath.Value);
                oFile.IsFolder = oItem.Attributes["folder"] != null && oItem.Attributes["folder"].Value == "1";
                if (oItem.Attributes["version"] != null && int.TryParse(oItem.Attributes["version"].Value, out nValue))
                    oFile.FileVersion = nValue;
                oInfo.PathsToRestore.Add(oFile);
            }
            if (oInfo.PathsToRestore.Count == 0)
                return;
            oInfo.SourceMachineGUID = Text(oRestore, "source_device_id").Trim();
            oInfo.RestoreToken = Text(oRestore, "restore_token").Trim();
            oInfo.MachineGUID = oMachineInfo.MachineGUID;
            oInfo.MachineFlags = (int)oMachineInfo.Flags;

            CreateRemoteRestoreMarker(oInfo);
            RemoteRestoreCompleteDelegate handler = RemoteRestoreComplete;
            if (handler != null)
                handler();
        }

        static string Text(XmlNode oNode, string sName)
        {
            XmlNode oChild = oNode.SelectSingleNode(sName);
            return oChild == null ? string.Empty : oChild.InnerText;
        }
    }
}
