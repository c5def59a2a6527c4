using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalvonia.BackupManager;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Genie9Controls;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The dashboard's first-run wizard as a new user walks it: the dashboard the tray opens on a
    /// first start, its buttons pressed in turn against the account server stand-in, and what the
    /// wizard saved read back and backed up by the engine.
    /// </summary>
    public class WizardTests
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        static T Get<T>(object oFrom, string sName)
        {
            Type t = oFrom as Type ?? oFrom.GetType();
            return (T)t.GetField(sName, ANY).GetValue(oFrom is Type ? null : oFrom);
        }

        /// <summary>The page the dashboard shows once its slide has ended (a slide's end loads the page then current).</summary>
        static string PageOf(MainSmall oForm)
        {
            object oPage = Get<object>(oForm, "_CurrentPage");
            Panel oPanel = (Panel)typeof(MainSmall).GetMethod("GetPage", ANY).Invoke(oForm, new[] { oPage });
            return oPanel.Left == 0 ? JobTests.PageOf(oForm) : "sliding";
        }

        /// <summary>Clicks the button; a timer closes every other window that opens meanwhile and keeps its text.</summary>
        static List<string> Press(MainSmall oForm, string sButton, Func<bool> bDone)
        {
            List<string> lstShown = new List<string>();
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                oTimer.Tick += delegate
                {
                    foreach (Form oOpen in JobTests.OpenForms())
                    {
                        // The tray's window and its balloon (Start backup says it protects) are not the wizard's.
                        if (oOpen != oForm && oOpen.Visible && !(oOpen is SysTrayApp) && oOpen.GetType().Name != "BalloonWindow")
                        {
                            FieldInfo oText = oOpen.GetType().GetField("msgbox_text", ANY);
                            lstShown.Add(oText != null ? (string)oText.GetValue(oOpen) : oOpen.Text);
                            oOpen.Close();
                        }
                    }
                };
                oTimer.Start();
                // A button that is a picture or panel takes the click its mouse gives.
                typeof(Control).GetMethod("OnClick", ANY).Invoke(Get<Control>(oForm, sButton), new object[] { EventArgs.Empty });
                JobTests.PumpUntil(bDone);
            }
            return lstShown;
        }

        /// <summary>
        /// Checks the folder in the data selection's shell tree as the user does: its parent chosen
        /// in the tree (each folder on the way opened), then its box ticked in the list beside it.
        /// </summary>
        static void CheckInShellTree(MainSmall oForm, string sFolder)
        {
            Genie_ShellTreeList oShell = Get<Genie_ShellTreeList>(oForm, "Genie_ShellTreeList1");
            TreeView oTree = Get<TreeView>(oShell, "m_Tree");
            string sParent = Path.GetDirectoryName(sFolder);
            TreeNode oNode = oTree.Nodes.Cast<TreeNode>().Where(n => sParent.StartsWith(n.Name.TrimEnd('/'), StringComparison.Ordinal)).OrderByDescending(n => n.Name.Length).First();
            while (oNode.Name.TrimEnd('/') != sParent)
            {
                oNode.Expand();
                oNode = oNode.Nodes.Cast<TreeNode>().Single(n => (sParent + "/").StartsWith(n.Name + "/", StringComparison.Ordinal));
            }
            oTree.SelectedNode = oNode;
            Application.DoEvents();
            ListView oList = Get<ListView>(oShell, "m_List");
            oList.Items.Cast<ListViewItem>().Single(i => i.Text == Path.GetFileName(sFolder)).Checked = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the action, then waits for the account flags Start backup fetches on a thread of
        /// its own: the fetch reports to the dashboard and the settings, so it must end before
        /// they are put back. The flags handlers DalvoniaGUI.Main wires run before this count.
        /// Then the engine the wizard started is stopped.
        /// </summary>
        static void AfterFlags(Action oAction, Action oStopEngine)
        {
            int nFetched = 0;
            AccountManager oAccount = Get<AccountManager>(typeof(DalvoniaGUI), "_accountManager");
            SharedEvents.ActionCompeleteDelegate oCount = (eCode, oParam) => Interlocked.Increment(ref nFetched);
            oAccount._actionComplete += oCount;
            try
            {
                oAction();
            }
            finally
            {
                JobTests.PumpUntil(() => nFetched > 0);
                oAccount._actionComplete -= oCount;
                oStopEngine();
            }
        }

        [Fact]
        public void A_new_user_walks_the_wizard_and_the_folder_chosen_is_backed_up()
        {
            string sEmail = "wizard-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.org";
            string sRoot = Path.Combine(Path.GetTempPath(), "dalvonia-wiz-" + Guid.NewGuid().ToString("N"));
            string sDocs = Directory.CreateDirectory(Path.Combine(sRoot, "Docs")).FullName;
            File.WriteAllText(Path.Combine(sDocs, "letter.txt"), "dear");
            Settings oSettings = CoreTestData.Use();
            Settings.DalvoniaPaths p = oSettings._DalvoniaPaths;
            // A first start has no selection, policy or engine files yet; those of other tests are put back afterwards.
            string[] aWritten = { p.DataSelectionPath, p.DataXMLPath, p.PolicyXMLPath, p.DBPath, Path.Combine(p.JobFolder, "QueueGUI.xml"),
                Path.Combine(p.JobFolder, "PendingFiles.xml"), Path.Combine(p.JobFolder, "FailedFiles.xml") };
            byte[][] aKept = aWritten.Select(s => File.Exists(s) ? File.ReadAllBytes(s) : null).ToArray();
            foreach (string sFile in aWritten)
                File.Delete(sFile);
            try
            {
                JobTests.KeepingActivation(() => TrayJobTests.WithTray(oTray => AfterFlags(() =>
                {
                    oSettings.BackupDestinationFolder = Path.Combine(sRoot, "Store");
                    oSettings._Configurations.EnableAutoExclude = false;
                    oSettings._Configurations.EnableBackupInterval = true;
                    oSettings.SetState(Settings.ActivationState.InitState);

                    oTray.OpenDashExt(MainSmall.ViewModes.ModeWelcome);
                    MainSmall oForm = Get<MainSmall>(typeof(DalvoniaGUI), "_MainUI");
                    Assert.Equal("PanelWelcomeAOS", PageOf(oForm));

                    Assert.Empty(Press(oForm, "btnWelcomeAOSNext", () => PageOf(oForm) == "PanelSignIn"));
                    Assert.Equal("PanelSignIn", PageOf(oForm));
                    Assert.Empty(Press(oForm, "btnSignUp", () => PageOf(oForm) == "PanelCreateAccount"));
                    Assert.Equal("PanelCreateAccount", PageOf(oForm));

                    Get<TextBox>(oForm, "txtSignupFullName").Text = "Wizard Walker";
                    Get<TextBox>(oForm, "txtSignupEmail").Text = sEmail;
                    Get<TextBox>(oForm, "txtSignupPassword").Text = "secret-1";
                    Get<TextBox>(oForm, "txtSignupConfirmPassword").Text = "secret-1";
                    Get<CheckBox>(oForm, "ckbAcceptLicense").Checked = true;
                    // Next is offered once the page has loaded its selection.
                    Button btnNext = Get<Button>(oForm, "btnDataSelectionNext");
                    Assert.Empty(Press(oForm, "btnCreateAccount", () => PageOf(oForm) == "PanelDataSelection" && Get<Genie_ShellTreeList>(oForm, "Genie_ShellTreeList1") != null && btnNext.Enabled));

                    CheckInShellTree(oForm, sDocs);
                    Assert.True(JobTests.PumpUntil(() => btnNext.Enabled));
                    Assert.Empty(Press(oForm, "btnDataSelectionNext", () => PageOf(oForm) == "PanelSecurity"));
                    Assert.Equal("PanelSecurity", PageOf(oForm));
                    // The account allows its own encryption password: the page offers it.
                    Assert.True(Get<Panel>(oForm, "pnlEncryptionContainer").Visible);

                    Assert.Empty(Press(oForm, "btnFinish", () => PageOf(oForm) == "PanelCongrats"));
                    Assert.Equal("PanelCongrats", PageOf(oForm));
                    Assert.Empty(Press(oForm, "btnWizardDone", () => PageOf(oForm) == "PanelDashboard"));
                    Assert.Equal("PanelDashboard", PageOf(oForm));

                    oSettings.LoadState();
                    Assert.Equal(Settings.ActivationState.FullyActivated, oSettings._State);
                    Assert.Contains("path=\"" + sDocs + "\" selected=\"true\"", File.ReadAllText(p.DataSelectionPath));
                    string sLetter = DalvoniaBackupManager.StorePath(oSettings.BackupDestinationFolder, Path.Combine(sDocs, "letter.txt"));
                    Assert.True(JobTests.PumpUntil(() => File.Exists(sLetter), 10));
                    Assert.Equal("dear", File.ReadAllText(sLetter));
                }, () => DalvoniaGUI.oBackupManager.vAbortbackup(true))));
            }
            finally
            {
                oSettings.BackupDestinationFolder = null;
                for (int i = 0; i < aWritten.Length; i++)
                {
                    if (aKept[i] == null)
                        File.Delete(aWritten[i]);
                    else
                        File.WriteAllBytes(aWritten[i], aKept[i]);
                }
                Directory.Delete(sRoot, true);
            }
        }

        [Fact]
        public void Sign_up_with_passwords_that_differ_says_so_and_makes_no_account()
        {
            string sEmail = "wizard-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.org";
            JobTests.KeepingActivation(() => TrayJobTests.WithTray(oTray =>
            {
                oTray.OpenDashExt(MainSmall.ViewModes.ModeAuthenitcation);
                MainSmall oForm = Get<MainSmall>(typeof(DalvoniaGUI), "_MainUI");
                Assert.Empty(Press(oForm, "btnSignUp", () => PageOf(oForm) == "PanelCreateAccount"));
                Get<TextBox>(oForm, "txtSignupFullName").Text = "Wizard Walker";
                Get<TextBox>(oForm, "txtSignupEmail").Text = sEmail;
                Get<TextBox>(oForm, "txtSignupPassword").Text = "secret-1";
                Get<TextBox>(oForm, "txtSignupConfirmPassword").Text = "secret-2";
                Get<CheckBox>(oForm, "ckbAcceptLicense").Checked = true;

                // The message box is modal: the click returns once the timer has closed it.
                List<string> lstShown = Press(oForm, "btnCreateAccount", () => true);

                Assert.Equal(new[] { "The passwords don't match." }, lstShown);
                Assert.Equal("PanelCreateAccount", PageOf(oForm));
                MachineInfo oInfo = new MachineInfo();
                oInfo.bloadMachineInfoFromDisk();
                Assert.NotEqual(sEmail, oInfo.AccountEmail);
            }));
        }
    }
}
