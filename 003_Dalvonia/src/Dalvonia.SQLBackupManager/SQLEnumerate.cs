using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Win32;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>Finds the SQL Servers of this machine.</summary>
    public class SQLEnumerate
    {
        /// <summary>
        /// The local instances, as their server names ("MACHINE" for the default instance,
        /// "MACHINE\NAME" for a named one), with those the network browser lists on this machine.
        /// </summary>
        public List<string> findLocalServers()
        {
            List<string> oServers = new List<string>();
            foreach (string sInstance in InstalledInstances())
            {
                string sName = sInstance == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + "\\" + sInstance;
                if (!oServers.Contains(sName))
                    oServers.Add(sName);
            }
            try
            {
                foreach (DataRow oRow in System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources().Rows)
                {
                    string sServer = Convert.ToString(oRow["ServerName"]);
                    if (!string.Equals(sServer, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string sInstance = Convert.ToString(oRow["InstanceName"]);
                    string sName = string.IsNullOrEmpty(sInstance) ? sServer : sServer + "\\" + sInstance;
                    if (!oServers.Contains(sName))
                        oServers.Add(sName);
                }
            }
            catch (Exception)
            {
                // No browser service to ask.
            }
            return oServers;
        }

        /// <summary>The instance names the SQL Server set-up records in the registry.</summary>
        internal static string[] InstalledInstances()
        {
            foreach (RegistryView eView in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                try
                {
                    using (RegistryKey oBase = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, eView))
                    using (RegistryKey oKey = oBase.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
                    {
                        string[] sInstances = oKey == null ? null : oKey.GetValue("InstalledInstances") as string[];
                        if (sInstances != null && sInstances.Length > 0)
                            return sInstances;
                    }
                }
                catch (Exception)
                {
                }
            }
            return new string[0];
        }
    }
}
