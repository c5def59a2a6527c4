namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// A drive letter (or mount point) with the hardware ids of the disk behind it, used to
    /// register storage devices with the account.
    /// </summary>
    public class DiskDrive
    {
        public string DriveLetter { get; set; }

        /// <summary>The disk's serial number; empty when the disk reports none.</summary>
        public string SerialNumber { get; set; }

        /// <summary>The disk's device id on this machine; empty when unknown.</summary>
        public string PNPDeviceID { get; set; }

        public DiskDrive()
        {
            DriveLetter = "";
            SerialNumber = "";
            PNPDeviceID = "";
        }
    }
}
