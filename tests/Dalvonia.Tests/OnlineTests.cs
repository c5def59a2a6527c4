using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dalvonia.CommClient;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using Dalvonia.CommonTypes;
using Dalvonia.OnlineHandler;
using DalvoniaSharedLib;
using TestListener.TcpClient;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The online classes against the account server stand-in that tests/run.sh starts on the
    /// address of the features (AppConfig:ServerPageName). Each test makes its own account.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>The results an ActivationManager raised, last first.</summary>
        class Results
        {
            public readonly List<DalvoniaErrorCodes> Completed = new List<DalvoniaErrorCodes>();
            public readonly List<DalvoniaErrorCodes> Errors = new List<DalvoniaErrorCodes>();
            public Dictionary<string, string> Param;

            public Results(SharedEvents oEvents)
            {
                oEvents._actionComplete += (c, p) => { Completed.Insert(0, c); Param = p; };
                oEvents._actionError += (c, p) => Errors.Insert(0, c);
            }
        }

        /// <summary>The account's file in the account server stand-in's folder (tests/run.sh names the folder in DALVONIA_TEST_ACCOUNTS).</summary>
        internal static string AccountFile(string sEmail)
        {
            return Directory.GetFiles(Environment.GetEnvironmentVariable("DALVONIA_TEST_ACCOUNTS"), "*.xml").Single(s => (string)XElement.Load(s).Element("Email") == sEmail);
        }

        static string NewEmail()
        {
            return "u" + Guid.NewGuid().ToString("N") + "@example.org";
        }

        static ActivationManager SignUp(string sEmail, out Results oResults)
        {
            CoreTestData.Use();
            ActivationManager oManager = new ActivationManager();
            oResults = new Results(oManager);
            oManager.Signup(new Dictionary<string, string> { { "Email", sEmail }, { "Password", "pw1" }, { "Name", "User" } });
            Assert.Empty(oResults.Errors);
            Assert.Equal(DalvoniaErrorCodes.ActivationSuccessfullyDone, oResults.Completed[0]);
            return oManager;
        }

        [Fact]
        public void Sign_up_activates_this_computer_and_sign_in_lists_it()
        {
            string sEmail = NewEmail();
            Results oResults;
            ActivationManager oManager = SignUp(sEmail, out oResults);
            MachineInfo oMachine = new MachineInfo();
            Assert.True(oMachine.bloadMachineInfoFromDisk());
            Assert.Equal(sEmail, oMachine.AccountEmail);
            Assert.Equal(oResults.Param["GUID"], oMachine.MachineGUID);
            Assert.Equal(sEmail, Settings.GetInstance()._OnlineSettings.Email);

            oManager.GetServerURL(sEmail, "", "");
            Assert.Equal(DalvoniaErrorCodes.MachineActivationInExistedMachine, oResults.Completed[0]);
            oManager.ListMachines(sEmail, "pw1", "");
            Assert.Equal(DalvoniaErrorCodes.ReceivedMachineInfo, oResults.Completed[0]);
            Assert.Equal(oMachine.MachineGUID, oResults.Param["GUID"]);
            // Its backup location is an archive that Continue an existing backup imports.
            Assert.True(new Dalvonia.Forms.ImportArchiveManager(oResults.Param["DataURL"], System.IO.Path.GetTempPath()).ImportArchive());
        }

        [Fact]
        public void Wrong_password_unknown_account_and_taken_email_are_refused()
        {
            string sEmail = NewEmail();
            Results oResults;
            ActivationManager oManager = SignUp(sEmail, out oResults);
            int nCompleted = oResults.Completed.Count;

            oManager.ListMachines(sEmail, "wrong", "");
            Assert.Equal(DalvoniaErrorCodes.DALVONIA_CMD_BAD_AUTHENTICATION, oResults.Errors[0]);
            oManager.GetServerURL(NewEmail(), "", "");
            Assert.Equal(DalvoniaErrorCodes.DALVONIA_CMD_WS_ACCOUNT_NOT_FOUND, oResults.Errors[0]);
            oManager.Signup(new Dictionary<string, string> { { "Email", sEmail }, { "Password", "other" }, { "Name", "Other" } });
            Assert.Equal(DalvoniaErrorCodes.DALVONIA_CMD_CREATE_USER_UNIQUE_INDEX, oResults.Errors[0]);
            Assert.Equal(nCompleted, oResults.Completed.Count);
        }

        [Fact]
        public void A_trial_holds_one_computer_until_it_is_archived()
        {
            string sEmail = NewEmail();
            Results oResults;
            ActivationManager oManager = SignUp(sEmail, out oResults);
            Dictionary<string, string> oActivate = new Dictionary<string, string> { { "Email", sEmail }, { "Password", "pw1" }, { "ActType", "1" } };
            oManager.Activate(oActivate);
            Assert.Equal(DalvoniaErrorCodes.DALVONIA_CMD_NO_MORE_SEATS, oResults.Errors[0]);

            MachineInfo oMachine = new MachineInfo();
            Assert.True(oMachine.bloadMachineInfoFromDisk());
            ArchiveMachine oArchive = new ArchiveMachine();
            string sAnswer = null;
            oArchive.OnlineHandlerActionCompleteEvent += s => sAnswer = s;
            oArchive.vSendOnlineHandlerRequest(oMachine);
            Assert.NotNull(sAnswer);
            oManager.GetActivationState(DalvoniaErrorCodes.NO_ERROR);
            Assert.Equal(DalvoniaErrorCodes.ActivationState_EmptyMachine, oResults.Completed[0]);

            oManager.Activate(oActivate);
            Assert.Equal(DalvoniaErrorCodes.ActivationSuccessfullyDone, oResults.Completed[0]);
            oManager.GetActivationState(DalvoniaErrorCodes.NO_ERROR);
            Assert.Equal(DalvoniaErrorCodes.ActivationState_InvalidPostData, oResults.Completed[0]);
            Settings.GetInstance().SetState(Settings.ActivationState.FullyActivated);
            oManager.GetActivationState(DalvoniaErrorCodes.NO_ERROR);
            Assert.Equal(DalvoniaErrorCodes.ActivationState_ValidComputer, oResults.Completed[0]);

            // A server that cannot be reached: the connection is lost.
            Settings.GetInstance()._Configurations.OnlineServiceURL = "http://127.0.0.1:1/";
            try
            {
                oManager.GetActivationState(DalvoniaErrorCodes.NO_ERROR);
                Assert.Equal(DalvoniaErrorCodes.ActivationState_LostConnection, oResults.Completed[0]);
            }
            finally
            {
                Settings.GetInstance()._Configurations.OnlineServiceURL = string.Empty;
            }
        }

        [Fact]
        public void The_details_of_a_new_account_keep_its_drives_allowed_and_the_backup_scanning()
        {
            // The interface log and settings DalvoniaGUI.init sets, the engine on its selection.
            JobTests.KeepingActivation(() => TrayJobTests.WithTray(oMain => JobTests.WithEngine((oTray, sDocs, sStore) =>
            {
                Results oResults;
                SignUp(NewEmail(), out oResults);

                DalvoniaGUI.GetUserMachinesInfo();

                Assert.True(Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup);
                // Not restarted without a scan: run now takes a new file.
                string sNew = System.IO.Path.Combine(sDocs, "later.txt");
                System.IO.File.WriteAllText(sNew, "later");
                oTray.OnRunNow(oTray, EventArgs.Empty);
                Assert.True(JobTests.PumpUntil(() => System.IO.File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew))));
            })));
        }

        [Fact]
        public void After_the_trial_end_a_pass_stores_nothing_and_the_tray_and_dashboard_say_account_expired()
        {
            JobTests.KeepingActivation(() => JobTests.WithEngine((oTray, sDocs, sStore) =>
            {
                Results oResults;
                string sEmail = NewEmail();
                SignUp(sEmail, out oResults);
                // The trial ended a day ago: the sign-up date in the account's file is 31 days back.
                XElement oAccount = XElement.Load(AccountFile(sEmail));
                oAccount.SetElementValue("Created", DateTime.UtcNow.AddDays(-31).ToFileTimeUtc());
                oAccount.Save(AccountFile(sEmail));
                string sNew = Path.Combine(sDocs, "later.txt");
                File.WriteAllText(sNew, "later");

                oTray.OnRunNow(oTray, EventArgs.Empty);

                // The error the tray shows and hands to the dashboard.
                Assert.True(JobTests.PumpUntil(() => DalvoniaGUI.GetErrorStatus(DalvoniaGUI._lastBackupStatus.OnlineError) == GHelper.GetResourceString("IDS_STATUS_ACCOUNT_EXPIRED")));
                Assert.False(File.Exists(DalvoniaBackupManager.StorePath(sStore, sNew)));
                DalvoniaGUI._lastBackupStatus.OnlineError = DalvoniaErrorCodes.Success;
            }));
        }

        [Fact]
        public void Account_requests_of_the_computer_get_flags_details_and_a_refused_licence()
        {
            Results oSignup;
            SignUp(NewEmail(), out oSignup);
            MachineInfo oMachine = new MachineInfo();
            Assert.True(oMachine.bloadMachineInfoFromDisk());

            AccountManager oAccount = new AccountManager();
            Results oResults = new Results(oAccount);
            oAccount.GetUserFlags(true, false);
            Assert.Equal(DalvoniaErrorCodes.ZERR_NOERR, oResults.Completed[0]);
            Assert.True(bool.Parse(oResults.Param["IsOnce"]));

            UpdateMachineFlags oFlags = new UpdateMachineFlags();
            oFlags.FlagNumber = 1L << 23;
            oFlags.IsSet = true;
            oFlags.vSendOnlineHandlerRequest(oMachine);
            Assert.Equal(DalvoniaErrorCodes.Success, oFlags.ErrorCode);
            oAccount.GetUserMachinesInfo(null);
            XmlDocument oInfo = new XmlDocument();
            oInfo.LoadXml(oResults.Param["UserInfo"]);
            Assert.Equal("8388608", oInfo.SelectSingleNode("OnlineApi/Response/Message/root/Machines/Machine/Flags").InnerText);

            ActivateSQLMachine oSql = new ActivateSQLMachine();
            DalvoniaErrorCodes eRefused = DalvoniaErrorCodes.Success;
            oSql.OnlineHandlerErrorEvent += (c, s) => eRefused = c;
            oSql.vSendOnlineHandlerRequest(oMachine);
            Assert.Equal(DalvoniaErrorCodes.ERROR_SUBSCRIPTION, eRefused);

            // A refused flags request reaches the same handler, with the code and an empty Flags.
            oMachine.AccountPassWord = "changed";
            oMachine.vSaveMachineInfo();
            DalvoniaErrorCodes eSync = DalvoniaErrorCodes.InternalException;
            oAccount._syncCompleted += c => eSync = c;
            oAccount.GetUserFlags(false, true);
            Assert.Equal(DalvoniaErrorCodes.ONLINEHANDLER_INVALID_PASSOWRD, oResults.Completed[0]);
            Assert.Equal("", oResults.Param["Flags"]);
            Assert.Equal(DalvoniaErrorCodes.ONLINEHANDLER_INVALID_PASSOWRD, eSync);
        }
        [Fact]
        public void Deployment_settings_from_the_registry_go_to_a_token_activation_that_is_refused()
        {
            const string DEPLOYMENT_KEY = @"Software\Microsoft\Windows\CurrentVersion\CloudBackup";
            CoreTestData.Use();
            string sEmail = "deploy." + Guid.NewGuid().ToString("N") + "@example.org";
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(DEPLOYMENT_KEY))
            {
                oKey.SetValue("Token", "T-1");
                oKey.SetValue("EmailType", "1");
                oKey.SetValue("PasswordType", "1");
                oKey.SetValue("Email", sEmail);
                oKey.SetValue("Password", "secret");
                oKey.SetValue("InstantLimit", "20");
            }
            try
            {
                ADDeployment.DeploymentConfiguration oConfig = new ADDeployment.DeploymentConfiguration();
                Assert.True(oConfig.ParseADM(0));
                Assert.Equal(sEmail, oConfig.AccountEmail);
                // The deployment's password is the e-mail, cut to 32 characters.
                Assert.Equal(sEmail.Substring(0, 32), oConfig.PreDefinedPassword);
                Assert.Equal(20UL, oConfig.InstantLimitGB);

                ActivationManager oManager = new ActivationManager();
                Results oResults = new Results(oManager);
                oManager.ActivateWithToken(oConfig.AccountEmail, oConfig.PreDefinedPassword, oConfig.AccountToken, oConfig.PolicyName, oConfig.InstantLimitGB, oConfig.ColdLimitGB);
                Assert.Equal(DalvoniaErrorCodes.DALVONIA_CMD_INVALID_TOKEN, oResults.Errors[0]);

                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(DEPLOYMENT_KEY, true))
                    oKey.SetValue("EmailType", "x");
                Assert.False(new ADDeployment.DeploymentConfiguration().ParseADM(0));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(DEPLOYMENT_KEY, false);
            }
        }
        [Fact]
        public void Sync_commands_go_to_the_sync_helper_as_JSON_and_its_answer_comes_back()
        {
            CoreTestData.Use();
            new TCPCommunicator();
            SyncCommHandler oHandler = new SyncCommHandler();
            BaseResponse oAnswer = null;
            ManualResetEvent oAnswered = new ManualResetEvent(false);
            oHandler.SyncResponse += r => { oAnswer = r; oAnswered.Set(); };
            using (TcpClient oHelper = new TcpClient())
            {
                // The program listens from a thread of its own: the helper tries until it is up.
                for (int i = 0; !oHelper.Connected; i++)
                {
                    try
                    {
                        oHelper.Connect("127.0.0.1", 5555);
                    }
                    catch (SocketException)
                    {
                        if (i == 50)
                            throw;
                        Thread.Sleep(100);
                    }
                }
                NetworkStream oStream = oHelper.GetStream();
                oStream.ReadTimeout = 5000;
                // The link is up once the program has accepted the helper.
                for (int i = 0; i < 50 && !oStream.DataAvailable; i++)
                {
                    oHandler.StartSync();
                    Thread.Sleep(100);
                }
                byte[] aCommand = new byte[256];
                int nRead = oStream.Read(aCommand, 0, aCommand.Length);
                Assert.Equal("{\"action\":\"start_sync\"}", Encoding.UTF8.GetString(aCommand, 0, nRead).Split('}')[0] + "}");

                byte[] aReply = Encoding.UTF8.GetBytes("{\"action\":\"start_sync\",\"error\":\"\"}");
                oStream.Write(aReply, 0, aReply.Length);
                Assert.True(oAnswered.WaitOne(5000));
                Assert.Equal("start_sync", oAnswer.action);
                Assert.Equal("", oAnswer.error);
            }
        }
        [Fact]
        public void Policy_passcode_reaches_the_config_a_policy_switching_it_off_clears_it_and_a_mandatory_update_holds_for_its_version_only()
        {
            Settings oSettings = CoreTestData.Use();
            try
            {
                Policy.CreatePassCodeEntry("4321", false);
                Assert.True(oSettings._Configurations.EnablePassCode);
                Assert.Equal("4321", Settings.CreateNewInstance()._Configurations.PassCode);
                Assert.Equal(GHelper.GetSHA("4321"), Policy.ReadRegistery(Registry.CurrentUser, Policy.ProductRegistryPath, "PassCode"));
                Policy.RemovePassCodeEntry();
                Assert.Null(Policy.ReadRegistery(Registry.CurrentUser, Policy.ProductRegistryPath, "PassCode"));

                // A policy's passcode, then the next policy switching it off with the same text.
                System.Reflection.FieldInfo oField = typeof(DalvoniaGUI).GetField("_settingsObj", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                object oKept = oField.GetValue(null);
                oField.SetValue(null, oSettings);
                try
                {
                    string sPolicy = "<Policy><Settings><EnableClientPasscode>{0}</EnableClientPasscode><ClientPasscode>4321</ClientPasscode></Settings></Policy>";
                    File.WriteAllText(oSettings._DalvoniaPaths.PolicyXMLPath, "<Policy><Settings/></Policy>");
                    XmlDocument oPolicy = new XmlDocument();
                    oPolicy.LoadXml(string.Format(sPolicy, 1));
                    DalvoniaGUI.CheckPrivilagesChange(oPolicy, out bool bChanged);
                    Assert.True(bChanged);
                    Assert.True(Settings.CreateNewInstance()._Configurations.EnablePassCode);
                    oPolicy.Save(oSettings._DalvoniaPaths.PolicyXMLPath);
                    oPolicy.LoadXml(string.Format(sPolicy, 0));
                    DalvoniaGUI.CheckPrivilagesChange(oPolicy, out bChanged);
                    Assert.Null(Policy.ReadRegistery(Registry.CurrentUser, Policy.ProductRegistryPath, "PassCode"));
                    Assert.False(Settings.CreateNewInstance()._Configurations.EnablePassCode);
                }
                finally
                {
                    oField.SetValue(null, oKept);
                    File.Delete(oSettings._DalvoniaPaths.PolicyXMLPath);
                }

                Assert.True(Policy.CreateMandatoryUpdateLock("1.2.3.4"));
                Assert.True(Policy.IsMandatoryUpdate("1.2.3.4"));
                Assert.False(Policy.IsMandatoryUpdate("1.2.3.5"));
            }
            finally
            {
                oSettings._Configurations.EnablePassCode = false;
                oSettings._Configurations.PassCode = string.Empty;
                oSettings.SaveConfig();
                Registry.CurrentUser.DeleteSubKeyTree(Policy.ProductRegistryPath, false);
            }
        }
        [Fact]
        public void An_applied_policy_sets_the_config_and_is_what_the_next_one_is_compared_with()
        {
            Settings oSettings = CoreTestData.Use();
            Policy oPolicy = new Policy();
            File.Delete(oSettings._DalvoniaPaths.PolicyXMLPath);
            XmlDocument oNew = new XmlDocument();
            oNew.LoadXml("<Policy><Settings><ScheduleStartTime>60</ScheduleStartTime><ThrottleEnabled>1</ThrottleEnabled><BackupInterval>x</BackupInterval></Settings></Policy>");
            Assert.Equal(PolicyErrors.Deleted, oPolicy.ComparePolicies(oNew.OuterXml));

            int nInterval = oSettings._Configurations.BackupInterval;
            oPolicy.ApplyPolicy(oNew, false, false);
            Settings oAgain = Settings.CreateNewInstance();
            Assert.Equal(60, oAgain._Configurations.ScheduleStartTime);
            Assert.True(oAgain._Configurations.ThrottleEnabled);
            Assert.Equal(nInterval, oAgain._Configurations.BackupInterval);

            Assert.Equal(PolicyErrors.NO_CHANGES, oPolicy.ComparePolicies(oNew.OuterXml));
            Assert.Equal(PolicyErrors.Modified, oPolicy.ComparePolicies(oNew.OuterXml.Replace(">60<", ">120<")));
            File.Delete(oSettings._DalvoniaPaths.PolicyXMLPath);
            oSettings._Configurations.ScheduleStartTime = -1;
            oSettings._Configurations.ThrottleEnabled = false;
            oSettings.SaveConfig();
        }
    }
}
