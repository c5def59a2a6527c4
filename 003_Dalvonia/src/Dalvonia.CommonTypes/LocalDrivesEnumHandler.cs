using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Enumerates the drives in the background, once, and keeps the lists for the data
    /// selection and the storage device checks: local drives, their disks' hardware ids, and the
    /// drives that are not local.
    /// </summary>
    public static class LocalDrivesEnumHandler
    {
        private static readonly object s_lock = new object();
        private static volatile bool s_bIsListLoaded;
        private static volatile bool s_bIsEnumerating;
        private static List<DriveInfo> s_localDrives = new List<DriveInfo>();
        private static readonly List<DiskDrive> s_localDevices = new List<DiskDrive>();
        private static List<DiskDrive> s_nonLocalDrives = new List<DiskDrive>();

        public static bool IsListLoaded
        {
            get { return s_bIsListLoaded; }
        }

        public static bool IsEnumerating
        {
            get { return s_bIsEnumerating; }
        }

        public static List<DriveInfo> LocalDrivesList
        {
            get { return s_localDrives; }
        }

        /// <summary>
        /// The local drives with their disks' ids. The list object stays the same, so callers can
        /// lock it while they read it.
        /// </summary>
        public static List<DiskDrive> LocalDevicesListWithIDs
        {
            get { return s_localDevices; }
        }

        public static List<DiskDrive> NonLocalDrivesList
        {
            get { return s_nonLocalDrives; }
        }

        /// <summary>
        /// Starts the enumeration on a background thread unless one is running. With
        /// enumerateForPolarHardware the disks' serial numbers and device ids are read as well.
        /// </summary>
        public static void LoadLocalDrivesList(bool enumerateForPolarHardware)
        {
            lock (s_lock)
            {
                if (s_bIsEnumerating)
                    return;
                s_bIsEnumerating = true;
            }

            Thread thread = new Thread(() => Enumerate(enumerateForPolarHardware));
            thread.IsBackground = true;
            thread.Start();
        }

        private static void Enumerate(bool bWithHardwareIds)
        {
            try
            {
                List<DriveInfo> local = LocalDrivesDetection.GetLocalDrives();
                List<DiskDrive> localDevices = new List<DiskDrive>();
                foreach (DriveInfo drive in local)
                    localDevices.Add(Describe(drive, bWithHardwareIds));

                List<DiskDrive> nonLocal = new List<DiskDrive>();
                foreach (DriveInfo drive in LocalDrivesDetection.GetNonLocalDrives())
                    nonLocal.Add(Describe(drive, bWithHardwareIds));

                s_localDrives = local;
                lock (s_localDevices)
                {
                    s_localDevices.Clear();
                    s_localDevices.AddRange(localDevices);
                }
                s_nonLocalDrives = nonLocal;
                s_bIsListLoaded = true;
            }
            finally
            {
                s_bIsEnumerating = false;
            }
        }

        private static DiskDrive Describe(DriveInfo drive, bool bWithHardwareIds)
        {
            DiskDrive disk = new DiskDrive();
            disk.DriveLetter = drive.Name.Length >= 2 && drive.Name[1] == ':' ? drive.Name.Substring(0, 2) : drive.Name;
            if (bWithHardwareIds)
            {
                string serial, deviceId;
                if (ReadBlockDeviceIds(LocalDrivesDetection.MountSource(drive.Name), out serial, out deviceId))
                {
                    disk.SerialNumber = serial;
                    disk.PNPDeviceID = deviceId;
                }
            }
            return disk;
        }

        /// <summary>
        /// Reads the serial number of the disk holding the block device (for example /dev/sda1)
        /// from /sys/block, and gives the disk's sysfs path as its id.
        /// </summary>
        private static bool ReadBlockDeviceIds(string device, out string serial, out string deviceId)
        {
            serial = "";
            deviceId = "";
            const string SYS_BLOCK = "/sys/block";
            if (String.IsNullOrEmpty(device) || !device.StartsWith("/dev/", StringComparison.Ordinal) || !Directory.Exists(SYS_BLOCK))
                return false;

            try
            {
                // The device is a whole disk (/sys/block/sda) or a partition listed inside one
                // (/sys/block/sda/sda1).
                string name = Path.GetFileName(device);
                string disk = null;
                foreach (string candidate in Directory.GetDirectories(SYS_BLOCK))
                {
                    if (Path.GetFileName(candidate) == name || Directory.Exists(Path.Combine(candidate, name)))
                    {
                        disk = candidate;
                        break;
                    }
                }
                if (disk == null)
                    return false;

                foreach (string file in new string[] { "device/serial", "serial", "device/wwid" })
                {
                    string path = Path.Combine(disk, file);
                    if (File.Exists(path))
                    {
                        serial = File.ReadAllText(path).Trim('\0', ' ', '\n', '\r', '\t');
                        if (serial.Length > 0)
                            break;
                    }
                }
                deviceId = disk;
                return serial.Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
