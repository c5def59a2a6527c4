/*
 * Reads, writes and deletes an update command in the Windows RunOnce key, whose entries Windows
 * runs once at a later sign-in and then removes. Each method opens the key under the local machine
 * hive when Settings reports a system backup, and under the current user hive otherwise. The two
 * branches are otherwise identical. SetUpdateCommandInRegistry and RemoveUpdateCommandFromRegistry
 * use the value name "Cloud Update", while IsUpdateCommandExist compares the data of every value
 * in the key.
 */
using Microsoft.Win32;
using Dalvonia.CommonTypes;

namespace Dalvonia
{
    class UpdateRegistryManager
    {
        static public bool IsUpdateCommandExist(string UpdatePath, string param = "")
        {
            const string KEY = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
            if (Settings.GetInstance().IsSystemBackup())
            {
                var rKey = Registry.LocalMachine.OpenSubKey(KEY);
                string[] valueNames = null;
                if (rKey != null)
                {
                    valueNames = rKey.GetValueNames();
                }

                // Both sides are normalised the same way: doubled backslashes are collapsed and
                // double quotes removed. So a stored "C:\\Data\\2.1.exe" in quotes matches
                // C:\Data\2.1.exe. The comparison is case-insensitive but covers the whole string,
                // so a command carrying extra arguments does not match.
                UpdatePath = UpdatePath.Replace("\\\\", "\\").Replace("\"", "");

                CoreStaticMembers.ologger.LogToFile("Update path: " + UpdatePath);
                
                if (valueNames != null)
                {
                    foreach (var registryCommand in valueNames)
                    {
                        // The cast expects every value in the key to hold a string, and any other
                        // value type throws out of this method.
                        var command = ((string)rKey.GetValue(registryCommand, null)).Replace("\\\\", "\\").Replace("\"", "");

                        CoreStaticMembers.ologger.LogToFile("Found reboot command: " + command);

                        if (!string.IsNullOrEmpty(command))
                        {
                            CoreStaticMembers.ologger.LogToFile("Comparing: " + command + " TO " + UpdatePath);

                            if (string.Compare(command, UpdatePath, true) == 0)
                            {
                                CoreStaticMembers.ologger.LogToFile("Found a match... reboot command found");
                                if (rKey != null)
                                {
                                    rKey.Close();
                                }

                                return true;
                            }
                        }

                    }
                }
                
                if (rKey != null)
                {
                    rKey.Close();
                }
				
            }
            else
            {
                // Same lookup against the current user's RunOnce key, closing the key before each
                // return.
                var rKey = Registry.CurrentUser.OpenSubKey(KEY);
                string[] valueNames = null;
                if (rKey != null)
                {
                    valueNames = rKey.GetValueNames();
                }

                UpdatePath = UpdatePath.Replace("\\\\", "\\").Replace("\"", "");

                CoreStaticMembers.ologger.LogToFile("Update path: " + UpdatePath);

                if (valueNames != null)
                {
                    foreach (var registryCommand in valueNames)
                    {
                        var command = ((string) rKey.GetValue(registryCommand, null)).Replace("\\\\", "\\").Replace("\"", "");

                        CoreStaticMembers.ologger.LogToFile("Found reboot command: " + command);

                        if (!string.IsNullOrEmpty(command))
                        {
                            CoreStaticMembers.ologger.LogToFile("Comparing: " + command + " TO " + UpdatePath);

                            if (string.Compare(command, UpdatePath, true) == 0)
                            {
                                CoreStaticMembers.ologger.LogToFile("Found a match... reboot command found");
                                if (rKey != null)
                                {
                                    rKey.Close();
                                }

                                return true;
                            }
                        }

                    }
                }

                if (rKey != null)
                {
                    rKey.Close();
                }
            }

            // Reached when the key is missing, empty, or holds no matching value in either branch.
            CoreStaticMembers.ologger.LogToFile("No reboot command found in registry...: " + KEY);
            return false;
        }

        /// <summary>
        /// Overwrites any existing "Cloud Update" value, and returns false only when the key cannot
        /// be opened for writing.
        /// </summary>
        static public bool SetUpdateCommandInRegistry(string UpdatePath, string param = "")
        {
            const string KEY = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";

            // Must choose the same hive as IsUpdateCommandExist, or a written command would not be
            // found by it.
            if (Settings.GetInstance().IsSystemBackup())
            {
                var rKey = Registry.LocalMachine.OpenSubKey(KEY, true);
                if (null != rKey)
                {
                    string regName = "Cloud Update";
                    rKey.SetValue(regName, UpdatePath);
                    rKey.Close();
                    
                    
                    return true;
                }

            }
            else
            {
                var rKey = Registry.CurrentUser.OpenSubKey(KEY, true);
                if (null != rKey)
                {
                    string regName = "Cloud Update";
                    rKey.SetValue(regName, UpdatePath);
                    rKey.Close();

                    
                    return true;
                }
            }

            return false;
        }

        static public bool RemoveUpdateCommandFromRegistry()
        {
            const string KEY = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";

            if (Settings.GetInstance().IsSystemBackup())
            {
                var rKey = Registry.LocalMachine.OpenSubKey(KEY, true);
                string regName = "Cloud Update";
                if (null != rKey)
                {
                    // The false argument makes a missing value not an error, so the method returns
                    // true whenever the key opens, whether or not anything was deleted.
                    rKey.DeleteValue(regName, false);
                    rKey.Close();
                    return true;
                }

            }
            else {
                var rKey = Registry.CurrentUser.OpenSubKey(KEY, true);
                string regName = "Cloud Update";
                
                if (null != rKey)
                {
                    rKey.DeleteValue(regName, false);
                    rKey.Close();

                    return true;
                }
            }

            return false;
        }
        
    }
}
