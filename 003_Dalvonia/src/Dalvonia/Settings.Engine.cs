using System.IO;
using DalvoniaSharedLib;

namespace Dalvonia
{
    public partial class Settings
    {
        private string m_sBackupDestinationFolder;

        /// <summary>
        /// The folder the backup engine copies the selection to; it stands in for the online
        /// store. Set by AppConfig:BackupDestination of the features file (or of OnlineSetup.xml in
        /// the data folder); without it, the folder Store under the data folder. Ends with a
        /// separator.
        /// </summary>
        public string BackupDestinationFolder
        {
            get
            {
                string sFolder = m_sBackupDestinationFolder;
                if (string.IsNullOrEmpty(sFolder))
                    sFolder = GetValue("AppConfig:BackupDestination");
                if (string.IsNullOrEmpty(sFolder))
                    sFolder = Path.Combine(_DalvoniaPaths.DataFolderPath, "Store");
                return PathHelper.AddBS(sFolder);
            }
            set { m_sBackupDestinationFolder = value; }
        }
    }
}
