using System;
using System.Collections.Generic;

namespace ClientCommunicator
{
    /// <summary>
    /// A restore asked for from outside the program (through the local service or the web
    /// console): what to restore, from which computer, and where to.
    /// </summary>
    public partial class GetRemoteRestoreParams
    {
        /// <summary>One file or folder to restore. Paths are Base64 encoded.</summary>
        public class RemoteFileInfo
        {
            public string Path { get; set; }

            public bool IsFolder { get; set; }

            /// <summary>The version to restore; 0 is the latest.</summary>
            public int FileVersion { get; set; }

            /// <summary>The name to restore the file under, if not its own.</summary>
            public string AlternativeName { get; set; }
        }

        /// <summary>The whole restore request.</summary>
        public class RemoteRestoreInfo
        {
            public RestoreOptions.RestoreLocation RestoreLocationType { get; set; }

            /// <summary>The destination folder (Base64) when RestoreLocationType is SpecificPath.</summary>
            public string AlternativePath { get; set; }

            public RestoreOptions.ReplaceOptions ReplaceOption { get; set; }

            /// <summary>Restore the versions saved between RangeStart and RangeEnd.</summary>
            public bool RangeRestore { get; set; }

            public DateTime RangeStart { get; set; }

            public DateTime RangeEnd { get; set; }

            public bool UseExplicitDates { get; set; }

            public bool MultiThreadedDownload { get; set; }

            public bool IsRestoreDeletedFiles { get; set; }

            /// <summary>The folder (Base64) the restored paths are taken relative to.</summary>
            public string ParentPath { get; set; }

            public List<RemoteFileInfo> PathsToRestore { get; set; }

            /// <summary>The computer the files come from, when it is not this one.</summary>
            public string SourceMachineGUID { get; set; }

            /// <summary>Grants access to another computer's files.</summary>
            public string RestoreToken { get; set; }

            public string MachineGUID { get; set; }

            public int MachineFlags { get; set; }

            public RemoteRestoreInfo()
            {
                PathsToRestore = new List<RemoteFileInfo>();
            }
        }
    }
}
