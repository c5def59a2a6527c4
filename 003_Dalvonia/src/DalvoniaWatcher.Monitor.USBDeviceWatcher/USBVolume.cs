namespace DalvoniaWatcher.Monitor.USBDeviceWatcher
{
    /// <summary>A removable volume as the device watcher reports it.</summary>
    public class USBVolume
    {
        /// <summary>Where the volume is mounted.</summary>
        public string VolumePath { get; set; }

        /// <summary>The device's name in the system (its BSD name).</summary>
        public string BSDName { get; set; }

        public string SerialNumber { get; set; }
    }
}
