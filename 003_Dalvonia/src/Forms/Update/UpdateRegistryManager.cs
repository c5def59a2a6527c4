using Microsoft.Win32;




namespace Dalvonia.Forms.Update
{
    class UpdateRegistryManager
    {
        /// <summary>
        /// Returns true when any RunOnce value equals UpdatePath, ignoring case. The param argument
        /// is not used. The key is opened read-only.
        /// </summary>
        public static bool IsUpdateCommandExist(string UpdatePath, string param = "")
        {
            string sRunOnceRegPath = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";// regardless of x32 or x64
            // System backups use the machine hive, others the user hive, so all three methods act
            // on the same RunOnce key.
            RegistryKey regKey = Settings.GetInstance().IsSystemBackup() ? Registry.LocalMachine : Registry.CurrentUser; // we should work with LocalMachine but only if the user hase the required rights

            RegistryKey rk = regKey.OpenSubKey(sRunOnceRegPath);

            string[] sz = null;
            if (rk != null)
                sz = rk.GetValueNames();
            if (sz != null)
            {
                foreach (string sElement in sz)
                {
                    string sValueCmd = (string)rk.GetValue(sElement, null);
                    if (!string.IsNullOrEmpty(sValueCmd))
                    {
                        if (string.Compare(sValueCmd, UpdatePath, true) == 0)
                        {
                            if (rk != null)
                                rk.Close();
                            return true;
                        }
                    }
                }
            }
            if (rk != null)
                rk.Close();
            return false;
        }

        /// <summary>
        /// Writes UpdatePath under the fixed value name "Cloud Update", replacing any earlier one.
        /// It returns false when the key cannot be opened for writing.
        /// </summary>
        public static bool SetUpdateCommandInRegistry(string UpdatePath, string param = "")
        {
            string sRunOnceRegPath = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";// regardless of x32 or x64
            RegistryKey regKey = Settings.GetInstance().IsSystemBackup() ? Registry.LocalMachine : Registry.CurrentUser; // we should work with LocalMachine but only if the user hase the required rights

            RegistryKey rk = regKey.OpenSubKey(sRunOnceRegPath, true);
            if (rk != null)
            {
                Settings oSetting = Settings.GetInstance();
                string sKeyName = "Cloud Update";

                string sValueToSetToKey = UpdatePath;


                rk.SetValue(sKeyName, sValueToSetToKey);
                rk.Close();
                return true;
            }
            return false;
        }
        public static bool RemoveUpdateCommandFromRegistry()
        {
            string sRunOnceRegPath = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";// regardless of x32 or x64
            RegistryKey regKey = Settings.GetInstance().IsSystemBackup() ? Registry.LocalMachine : Registry.CurrentUser; // we should work with LocalMachine but only if the user hase the required rights

            RegistryKey rk = regKey.OpenSubKey(sRunOnceRegPath, true);


            Settings oSetting = Settings.GetInstance();
            string sKeyName = "Cloud Update";
            if (rk != null)
            {
                // DeleteValue with the flag set to false does not throw when "Cloud Update"
                // is absent.
                rk.DeleteValue(sKeyName, false);
                rk.Close();

                return true;
            }
            return false;
        }
    }
}
