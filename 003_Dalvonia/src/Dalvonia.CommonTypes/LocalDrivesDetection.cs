using System;
using System.Collections.Generic;
using System.IO;

using DevNet.Global.Cache;
using Microsoft.Win32;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Finds the drives of this machine: local fixed drives, network and removable drives, and
    /// mapped network drives with the share each one points to.
    /// </summary>
    public static class LocalDrivesDetection
    {
        /// <summary>Fixed drives that are ready.</summary>
        public static List<DriveInfo> GetLocalDrives()
        {
            return GetDrives(DriveType.Fixed);
        }

        /// <summary>Ready drives that are not fixed: network, removable and optical drives.</summary>
        public static List<DriveInfo> GetNonLocalDrives()
        {
            return GetDrives(DriveType.Network, DriveType.Removable, DriveType.CDRom);
        }

        public static List<DriveInfo> GetNetworkAndRemovableDrives()
        {
            return GetDrives(DriveType.Network, DriveType.Removable);
        }

        /// <summary>
        /// Mapped network drives: the drive (for example "Z:") and the share it points to. Windows
        /// keeps them under HKEY_CURRENT_USER\Network; elsewhere the network mounts are read from
        /// /proc/mounts.
        /// </summary>
        public static Dictionary<string, string> GetMappedDrivesWithPaths()
        {
            Dictionary<string, string> mapped = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (RegistryKey network = Registry.CurrentUser.OpenSubKey("Network", false))
                {
                    if (network != null)
                    {
                        foreach (string letter in network.GetSubKeyNames())
                        {
                            using (RegistryKey drive = network.OpenSubKey(letter, false))
                            {
                                object remotePath = drive == null ? null : drive.GetValue("RemotePath");
                                if (remotePath != null)
                                    mapped[letter.ToUpperInvariant() + ":"] = remotePath.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            foreach (DriveInfo drive in GetDrives(DriveType.Network))
            {
                string source = MountSource(drive.Name);
                if (!mapped.ContainsKey(drive.Name) && !String.IsNullOrEmpty(source))
                    mapped[drive.Name] = source;
            }
            return mapped;
        }

        /// <summary>The ready drives of one kind: fixed (physical) disks, network drives, or every logical drive.</summary>
        public static List<DriveInfo> GetAvailableDisks(DiskDriveQueryType queryType)
        {
            switch (queryType)
            {
                case DiskDriveQueryType.Network:
                    return GetDrives(DriveType.Network);
                case DiskDriveQueryType.LogicalDrive:
                    return GetDrives(DriveType.Fixed, DriveType.Network, DriveType.Removable, DriveType.CDRom, DriveType.Ram);
                default:
                    return GetLocalDrives();
            }
        }

        private static List<DriveInfo> GetDrives(params DriveType[] types)
        {
            List<DriveInfo> drives = new List<DriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (Array.IndexOf(types, drive.DriveType) >= 0 && drive.IsReady)
                        drives.Add(drive);
                }
                catch (Exception)
                {
                    // A drive that vanished while being read is left out.
                }
            }
            return drives;
        }

        /// <summary>The device or share mounted at mountPoint, from /proc/mounts; null when not found.</summary>
        internal static string MountSource(string mountPoint)
        {
            const string MOUNTS = "/proc/mounts";
            if (!File.Exists(MOUNTS))
                return null;

            string target = mountPoint.Length > 1 ? mountPoint.TrimEnd('/') : mountPoint;
            foreach (string line in File.ReadAllLines(MOUNTS))
            {
                string[] parts = line.Split(' ');
                if (parts.Length > 1 && parts[1].Replace("\\040", " ") == target)
                    return parts[0].Replace("\\040", " ");
            }
            return null;
        }
    }
}
