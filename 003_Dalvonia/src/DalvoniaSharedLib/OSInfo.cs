using System;

using Microsoft.Win32;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The version of the operating system. Windows reports 6.2 to programs without a manifest
    /// entry for later versions, so on Windows the version is read from the registry.
    /// </summary>
    public static class OSInfo
    {
        private const string CURRENT_VERSION_KEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public static Version Version
        {
            get
            {
                Version reported = Environment.OSVersion.Version;
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return reported;

                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CURRENT_VERSION_KEY, false))
                    {
                        object major = key == null ? null : key.GetValue("CurrentMajorVersionNumber");
                        object minor = key == null ? null : key.GetValue("CurrentMinorVersionNumber");
                        object build = key == null ? null : key.GetValue("CurrentBuildNumber");
                        if (major != null && minor != null)
                        {
                            int nBuild;
                            if (build == null || !int.TryParse(build.ToString(), out nBuild))
                                nBuild = reported.Build;
                            return new Version(Convert.ToInt32(major), Convert.ToInt32(minor), nBuild);
                        }
                    }
                }
                catch (Exception)
                {
                }
                return reported;
            }
        }
    }
}
