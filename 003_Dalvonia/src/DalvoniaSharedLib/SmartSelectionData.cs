using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// Paths of the user's known folders for the smart data selection.
    /// </summary>
    public static class SmartSelectionData
    {
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);

        private static readonly Guid FOLDERID_Downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);

        /// <summary>
        /// Gets the path of a known folder by its id. Returns 0 and the path on success, an error
        /// code otherwise. Windows answers through the shell; elsewhere the Downloads folder is
        /// the user's XDG download folder.
        /// </summary>
        public static int GetKnownFolderPath(Guid folderId, ref string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                IntPtr pPath;
                int hr = SHGetKnownFolderPath(folderId, 0, IntPtr.Zero, out pPath);
                if (hr == S_OK)
                {
                    path = Marshal.PtrToStringUni(pPath);
                    Marshal.FreeCoTaskMem(pPath);
                }
                return hr;
            }

            if (folderId != FOLDERID_Downloads)
                return E_FAIL;

            path = GetXdgDownloadFolder();
            return S_OK;
        }

        /// <summary>
        /// The path of a special folder by its CSIDL number (14 is the videos folder), or an
        /// empty string when the system has none.
        /// </summary>
        public static string GetFolderPathById(int csidl)
        {
            return Environment.GetFolderPath((Environment.SpecialFolder)csidl);
        }

        private static string GetXdgDownloadFolder()
        {
            string home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            if (String.IsNullOrEmpty(configHome))
                configHome = Path.Combine(home, ".config");

            string dirsFile = Path.Combine(configHome, "user-dirs.dirs");
            if (File.Exists(dirsFile))
            {
                foreach (string line in File.ReadAllLines(dirsFile))
                {
                    Match m = Regex.Match(line, "^\\s*XDG_DOWNLOAD_DIR\\s*=\\s*\"(.*)\"\\s*$");
                    if (m.Success)
                        return m.Groups[1].Value.Replace("$HOME", home);
                }
            }
            return Path.Combine(home, "Downloads");
        }
    }
}
