using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// Points the program's data folder at a temporary folder; the shared settings instance and
    /// the program log are moved there too, whoever made them first.
    /// </summary>
    static class CoreTestData
    {
        static readonly object s_oLock = new object();
        static string s_sFolder;

        public static Settings Use()
        {
            lock (s_oLock)
            {
                if (s_sFolder == null)
                {
                    s_sFolder = Path.Combine(Path.GetTempPath(), "dalvonia-core-" + Guid.NewGuid().ToString("N"));
                    Environment.SetEnvironmentVariable(Settings.DATA_FOLDER_ENV, s_sFolder);
                    Assert.Equal(0, Settings.GetInstance().nLoadGlobalSettings("MainLog.txt"));
                }
                return Settings.GetInstance();
            }
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void Config_state_and_account_are_read_back_by_a_new_instance()
        {
            Settings oSettings = CoreTestData.Use();
            DateTime dFailed = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            oSettings._Configurations.LastFailedClientAccess = dFailed;
            oSettings._Configurations.BlockLevelFiles.Add("mail.pst");
            oSettings.SaveConfig();
            Assert.True(oSettings.SetState(Settings.ActivationState.FullyActivated));
            oSettings._OnlineSettings.Email = "user@example.org";
            oSettings._OnlineSettings.ForcedCaps[1024] = 10;
            oSettings.SaveUserInfo();

            Settings oAgain = Settings.CreateNewInstance();

            Assert.Equal(dFailed, oAgain._Configurations.LastFailedClientAccess);
            Assert.Contains("mail.pst", oAgain._Configurations.BlockLevelFiles);
            Assert.Equal(Settings.ActivationState.REGISTERED, oAgain._State);
            Assert.Equal("user@example.org", oAgain._OnlineSettings.Email);
            Assert.Equal(10UL, oAgain._OnlineSettings.ForcedCaps[1024]);
            // The account holds the password: it is not kept as plain text.
            Assert.DoesNotContain("user@example.org", File.ReadAllText(oSettings._DalvoniaPaths.UserInfoPath));
        }

        [Fact]
        public void Config_is_saved_from_several_threads_at_once()
        {
            Settings oSettings = CoreTestData.Use();

            // The start saves the throttle state while the activation's answers save theirs.
            Parallel.For(0, 200, new ParallelOptions { MaxDegreeOfParallelism = 8 }, n => oSettings.SaveConfig());

            Assert.NotNull(Settings.CreateNewInstance()._Configurations);
        }

        [Fact]
        public void Features_file_beside_the_program_gives_values_and_paths()
        {
            Settings oSettings = CoreTestData.Use();

            Assert.Equal("15", oSettings.GetValue("AppConfig:PINBypassMins", Settings.SettingsType.Configuration));
            Assert.Null(oSettings.GetValue("AppConfig:NoSuchValue"));
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'), oSettings._DalvoniaPaths.RootDirectory.TrimEnd('/', '\\'));
            Assert.StartsWith(Environment.GetEnvironmentVariable(Settings.DATA_FOLDER_ENV), oSettings._DalvoniaPaths.JobFolder);
            Assert.True(Directory.Exists(oSettings._DalvoniaPaths.JobFolder));
        }
    }

    public class ExternalCommandsTests
    {
        [Fact]
        public void Running_port_is_kept_in_the_job_folder()
        {
            Settings oSettings = CoreTestData.Use();
            ExternalCommandsListner.DALVONIA_DATA_FOLDER_PATH = oSettings._DalvoniaPaths.JobFolder;
            File.Delete(Path.Combine(oSettings._DalvoniaPaths.JobFolder, ExternalCommandsListner.PORT_INFO_FILE_NAME));
            Assert.Equal(-1, ExternalCommandsListner.LoadRunningServerPort());
            Assert.Throws<InvalidOperationException>(() => ExternalCommandsListner.SendClientMessageToServer("-Show"));

            ExternalCommandsListner.SaveRunningPort(40123);

            Assert.Equal(40123, ExternalCommandsListner.LoadRunningServerPort());
        }

        [Fact]
        public async Task Command_reaches_the_port_of_the_running_copy()
        {
            Settings oSettings = CoreTestData.Use();
            ExternalCommandsListner.DALVONIA_DATA_FOLDER_PATH = oSettings._DalvoniaPaths.JobFolder;
            TcpListener oServer = new TcpListener(IPAddress.Loopback, 0);
            oServer.Start();
            try
            {
                ExternalCommandsListner.SaveRunningPort(((IPEndPoint)oServer.LocalEndpoint).Port);
                Task<string> oReceived = Task.Run(() =>
                {
                    using (TcpClient oClient = oServer.AcceptTcpClient())
                    using (MemoryStream oData = new MemoryStream())
                    {
                        oClient.GetStream().CopyTo(oData);
                        return Encoding.Unicode.GetString(oData.ToArray());
                    }
                });

                Assert.True(ExternalCommandsListner.SendClientMessageToServer("-Restore \"C:\\a\""));

                Assert.Same(oReceived, await Task.WhenAny(oReceived, Task.Delay(10000)));
                Assert.Equal("-Restore \"C:\\a\"", await oReceived);
            }
            finally
            {
                oServer.Stop();
            }
        }
    }

    public class UpdateRegistryTests
    {
        const string RUN_ONCE = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";

        [Fact]
        public void Update_command_is_found_in_run_once_until_removed()
        {
            Settings oSettings = CoreTestData.Use();
            Registry.CurrentUser.CreateSubKey(RUN_ONCE).Close();
            try
            {
                Assert.True(UpdateRegistryManager.SetUpdateCommandInRegistry("\"C:\\\\Temp\\\\Setup.exe\" /update"));

                // Quotes, doubled backslashes and letter case do not count.
                Assert.True(UpdateRegistryManager.IsUpdateCommandExist("c:\\temp\\setup.exe /UPDATE"));
                // What it found is in the program log.
                Assert.Contains("Found a match", File.ReadAllText(Path.Combine(oSettings._DalvoniaPaths.LogsFolder, "MainLog.txt")));
                Assert.False(UpdateRegistryManager.IsUpdateCommandExist("C:\\Temp\\Other.exe /update"));

                Assert.True(UpdateRegistryManager.RemoveUpdateCommandFromRegistry());
                Assert.False(UpdateRegistryManager.IsUpdateCommandExist("C:\\Temp\\Setup.exe /update"));
            }
            finally
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(RUN_ONCE, true))
                    oKey.DeleteValue("Cloud Update", false);
            }
        }
    }

    public class MigratorTests
    {
        [Fact]
        public void Hash_fix_list_gives_drive_and_network_paths_and_marks_the_fix_done()
        {
            Settings oSettings = CoreTestData.Use();
            string sDB = oSettings._DalvoniaPaths.DBPath;
            byte[] aDB = File.Exists(sDB) ? File.ReadAllBytes(sDB) : null;
            string sList = Path.Combine(oSettings._DalvoniaPaths.JobFolder, "fix.csv");
            File.WriteAllLines(sList, new[] { "C/Docs/a.txt", "", "nas/share/b.txt" }
                .Select(s => s.Length == 0 ? s : Convert.ToBase64String(Encoding.UTF8.GetBytes(s))));
            try
            {
                new Dalvonia.Migrator.MigrateGlacier().parseCSV(sList);

                string sIndex = File.ReadAllText(sDB);
                Assert.Contains("path=\"C:\\Docs\\a.txt\" cs=\"1\"", sIndex);
                Assert.Contains("path=\"\\\\nas\\share\\b.txt\" cs=\"1\"", sIndex);
                Assert.True(Settings.CreateNewInstance().IsCSHashesFixed());
                Assert.False(File.Exists(sList));
            }
            finally
            {
                if (aDB == null)
                    File.Delete(sDB);
                else
                    File.WriteAllBytes(sDB, aDB);
            }
        }

        [Fact]
        public void Brand_migration_of_the_intelligent_edition_renames_the_old_cache_folder_without_the_task_scheduler_off_Windows()
        {
            Settings oSettings = CoreTestData.Use();
            string sCache = oSettings._Configurations.CacheFolder;
            oSettings._Configurations.CacheFolder = Path.Combine(Path.GetTempPath(), "BigMIND", "Cache");
            try
            {
                // What Main starts for the Intelligent edition; creating the Windows task scheduler here ends the process.
                new Dalvonia.Migrator.MigrateToBrand().StartMigration();

                Assert.Equal(Path.Combine(Path.GetTempPath(), oSettings._brandingVars.ProductName, "Cache"), Settings.GetInstance()._Configurations.CacheFolder);
            }
            finally
            {
                Settings.GetInstance()._Configurations.CacheFolder = sCache;
                Settings.GetInstance().SaveConfig();
            }
        }
    }
}
