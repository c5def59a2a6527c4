using System;
using System.Diagnostics;

using Microsoft.Win32;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The machine policy and the registry and process helpers around it. This part holds the
    /// helpers that need no settings: reading and writing registry values, the Windows theme and
    /// running a command.
    /// </summary>
    public partial class Policy
    {
        private const string PERSONALIZE_KEY = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

        /// <summary>
        /// Reads a value under baseKey\subKeyPath as text. Returns null when the key or the value
        /// does not exist or cannot be read.
        /// </summary>
        public static string ReadRegistery(RegistryKey baseKey, string subKeyPath, string valueName)
        {
            try
            {
                using (RegistryKey key = baseKey.OpenSubKey(subKeyPath, false))
                {
                    if (key == null)
                        return null;
                    object value = key.GetValue(valueName);
                    return value == null ? null : value.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes a text value under baseKey\subKeyPath, creating the key when needed. Returns
        /// false when the key cannot be created or written.
        /// </summary>
        public static bool WriteToRegistry(RegistryKey baseKey, string subKeyPath, string valueName, string value)
        {
            try
            {
                using (RegistryKey key = baseKey.CreateSubKey(subKeyPath))
                {
                    if (key == null)
                        return false;
                    key.SetValue(valueName, value ?? "", RegistryValueKind.String);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when Windows shows applications in the light theme. The setting is
        /// AppsUseLightTheme of the user's personalisation key; without it the theme is light.
        /// </summary>
        public static bool IsLightTheme()
        {
            string value = ReadRegistery(Registry.CurrentUser, PERSONALIZE_KEY, "AppsUseLightTheme");
            return String.IsNullOrEmpty(value) || value.Trim() != "0";
        }

        /// <summary>
        /// Runs a program, waits for it and returns its exit code, with what it wrote to its
        /// standard output (trimmed) in output.
        /// </summary>
        public static int Execute(string fileName, string arguments, out string output)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
