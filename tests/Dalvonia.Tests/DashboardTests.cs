using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Dalvonia.Forms;
using Dalvonia.Forms.Hybrid;
using DalvoniaDataManager;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The dashboard's dialogs opened through their own code under Xvfb: their buttons pressed
    /// and what they return read back.
    /// </summary>
    public class DashboardTests
    {
        static T Get<T>(object oForm, string sName)
        {
            return (T)oForm.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oForm);
        }

        /// <summary>The dashboard as DalvoniaGUI.OpenDashBoard makes it, its window made.</summary>
        internal static MainSmall OpenDashboard()
        {
            CoreTestData.Use();
            MainSmall oForm = new MainSmall { TrueClose = false, IsDead = false };
            oForm.InitForm();
            IntPtr hWnd = oForm.Handle;
            return oForm;
        }

        /// <summary>Runs a handler of the dashboard the way its control's event does.</summary>
        static void Raise(MainSmall oForm, string sHandler, object oSender, EventArgs oArgs)
        {
            typeof(MainSmall).GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, new[] { oSender, oArgs });
            Application.DoEvents();
        }

        /// <summary>Lets the window's messages run until the condition holds (at most 30 s).</summary>
        internal static bool PumpUntil(Func<bool> bDone)
        {
            return JobTests.PumpUntil(bDone);
        }

        /// <summary>While the action runs, a timer hands every other window that opens to oOnDialog (once each).</summary>
        internal static void WithDialogs(Action<Form> oOnDialog, Action oAction, Form oKeep)
        {
            HashSet<Form> oSeen = new HashSet<Form>();
            Exception oFault = null;
            using (Timer oTimer = new Timer { Interval = 200 })
            {
                oTimer.Tick += delegate
                {
                    foreach (Form oOpen in JobTests.OpenForms())
                    {
                        // Mono's tray balloon is a window of its own, which closes by itself.
                        if (oOpen != oKeep && oOpen.Visible && oOpen.GetType().Name != "BalloonWindow" && oSeen.Add(oOpen))
                        {
                            // A fault thrown out of a tick stops mono's timer for good and leaves the
                            // modal window waiting: the window is closed, and the fault given after the action.
                            try { oOnDialog(oOpen); }
                            catch (Exception e) { oFault = oFault ?? e; oOpen.Close(); }
                        }
                    }
                };
                oTimer.Start();
                oAction();
            }
            if (oFault != null)
                ExceptionDispatchInfo.Capture(oFault).Throw();
        }

        /// <summary>Presses the button while a timer closes every other window (the message boxes it opens).</summary>
        internal static int ClickClosingOthers(Form oForm, string sButton)
        {
            int nClosed = 0;
            using (Timer oTimer = new Timer { Interval = 200 })
            {
                oTimer.Tick += delegate
                {
                    foreach (Form oOpen in JobTests.OpenForms())
                    {
                        if (oOpen != oForm)
                        {
                            oOpen.Close();
                            nClosed++;
                        }
                    }
                };
                oTimer.Start();
                Get<Button>(oForm, sButton).PerformClick();
                Application.DoEvents();
            }
            return nClosed;
        }

        [Fact]
        public void Hybrid_filter_settings_return_the_filter_they_edited()
        {
            CoreTestData.Use();
            using (HybridFiltersSettings oDialog = new HybridFiltersSettings())
            {
                oDialog.SetEditFilter(new HybridFilter { Path = "/data/vm", Mask = "*.iso", MaskType = HybridFilterMaskType.Exclude });
                oDialog.Show();
                Application.DoEvents();
                Assert.Equal("*.iso", Get<TextBox>(oDialog, "txtExclude").Text);
                Get<TextBox>(oDialog, "txtExclude").Text = "*.vhd";
                Get<Button>(oDialog, "btnSave").PerformClick();

                Assert.Equal(DialogResult.OK, oDialog.DialogResult);
                Assert.Equal("/data/vm", oDialog.NewFilter.Path);
                Assert.Equal("*.vhd", oDialog.NewFilter.Mask);
                Assert.Equal(HybridFilterMaskType.Exclude, oDialog.NewFilter.MaskType);
            }
        }

        [Fact]
        public void A_new_hybrid_filter_on_a_path_needs_the_path()
        {
            CoreTestData.Use();
            using (HybridFiltersSettings oDialog = new HybridFiltersSettings())
            {
                oDialog.Show();
                Application.DoEvents();
                Get<RadioButton>(oDialog, "rdbPath").Checked = true;
                Get<TextBox>(oDialog, "txtInclude").Text = "*.iso";

                Assert.True(ClickClosingOthers(oDialog, "btnSave") > 0);
                Assert.NotEqual(DialogResult.OK, oDialog.DialogResult);
                Assert.Null(oDialog.NewFilter);
            }
        }
    

        [Fact]
        public void Folders_dropped_on_the_data_selection_are_sized()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "dalvonia-ds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(sFolder, "sub"));
            File.WriteAllBytes(Path.Combine(sFolder, "a.doc"), new byte[10]);
            File.WriteAllBytes(Path.Combine(sFolder, "sub", "b.txt"), new byte[20]);
            using (MainSmall oForm = OpenDashboard())
            {
                Settings.GetInstance()._OnlineSettings.AllowNonLocalDrivesBackup = true;
                DataObject oData = new DataObject(DataFormats.FileDrop, new[] { sFolder });
                Raise(oForm, "gvPaths_DragDrop", null, new DragEventArgs(oData, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.True(PumpUntil(() => Get<ulong>(oForm, "_FilesFoldersSize") == 30UL));
                Assert.Equal(30UL, Get<ulong>(oForm, "_FilesFoldersSize"));
            }
            Directory.Delete(sFolder, true);
        }

        [Fact]
        public void Editing_a_smart_category_keeps_its_extensions_and_sizes_again()
        {
            using (MainSmall oForm = OpenDashboard())
            {
                WithDialogs(oDialog =>
                {
                    SmartDataPopup oPopup = oDialog as SmartDataPopup;
                    if (oPopup == null)
                        return;
                    oPopup.txtExtensions.Text = "*.abc;*.def";
                    oPopup.btnSave.PerformClick();
                }, () => Raise(oForm, "OnEditSS", Get<Control>(oForm, "btnEditOffice"), EventArgs.Empty), oForm);

                Assert.Equal("*.abc;*.def", SmartDataOverrides.GetMask(DalvoniaData.Office));
                Assert.NotNull(Get<object>(oForm, "ScanerObj"));
                SmartDataOverrides.SetMask(DalvoniaData.Office, null);
            }
        }

        [Fact]
        public void A_saved_smart_mask_changes_the_category_places()
        {
            CoreTestData.Use();
            SmartDataOverrides.SetMask(DalvoniaData.Office, "*.abc");
            try
            {
                Assert.Equal("*.abc", new DalvoniaDataManager.DalvoniaDataManager().GetDataObject(DalvoniaData.Office)[0].Mask.stMask);
            }
            finally
            {
                SmartDataOverrides.SetMask(DalvoniaData.Office, null);
            }
        }

        [Fact]
        public void Google_sign_in_says_it_is_not_available()
        {
            using (MainSmall oForm = OpenDashboard())
            {
                List<string> lstShown = new List<string>();
                WithDialogs(oDialog =>
                {
                    foreach (Control oControl in oDialog.Controls)
                        lstShown.Add(oControl.Text);
                    oDialog.Close();
                }, () => Raise(oForm, "btnGoogleSignin_Click", null, EventArgs.Empty), oForm);

                Assert.Contains(GHelper.GetResourceString("IDS_NOT_AVAILABLE", true), lstShown);
            }
        }
    

        [Fact]
        public void Policy_encryption_keeps_the_users_password_and_cancel_refuses()
        {
            Settings oSettings = CoreTestData.Use();
            string sOld = oSettings._OnlineSettings.EncryptionPassword, sOldHash = oSettings._OnlineSettings.HashedEncryptionPassword;
            using (MainSmall oForm = OpenDashboard())
            {
                bool bVerified = false;
                WithDialogs(oDialog =>
                {
                    PolicyEncryption oPolicy = (PolicyEncryption)oDialog;
                    oPolicy.txtSOPassword.Text = "secret12";
                    oPolicy.txtSOConfirmPassword.Text = "secret12";
                    oPolicy.btnSave.PerformClick();
                }, () => bVerified = oForm.VerifyPolicyEncryption(), oForm);
                Assert.True(bVerified);
                Assert.Equal("secret12", oSettings._OnlineSettings.EncryptionPassword);
                Assert.Equal(GHelper.GetSHA("secret12"), oSettings._OnlineSettings.HashedEncryptionPassword);

                WithDialogs(oDialog => ((PolicyEncryption)oDialog).btnCancel.PerformClick(), () => bVerified = oForm.VerifyPolicyEncryption(), oForm);
                Assert.False(bVerified);
            }
            oSettings._OnlineSettings.EncryptionPassword = sOld;
            oSettings._OnlineSettings.HashedEncryptionPassword = sOldHash;
        }

        [Fact]
        public void Continuing_the_other_computers_backup_imports_its_settings_and_takes_its_id()
        {
            Settings oSettings = CoreTestData.Use();
            string sMachineInfo = oSettings._DalvoniaPaths.MachineInfoPath;
            string sOldMachineInfo = File.Exists(sMachineInfo) ? File.ReadAllText(sMachineInfo) : null;
            Settings.ActivationState eOldState = oSettings._State;
            string sArchive = Path.Combine(Path.GetTempPath(), "dalvonia-import-" + Guid.NewGuid().ToString("N") + ".zip");
            using (System.IO.Compression.ZipArchive oZip = System.IO.Compression.ZipFile.Open(sArchive, System.IO.Compression.ZipArchiveMode.Create))
            using (StreamWriter oWriter = new StreamWriter(oZip.CreateEntry("ImportedSelection.xml").Open()))
                oWriter.Write("<DataSelection/>");
            try
            {
                using (MainSmall oForm = OpenDashboard())
                {
                    Type tMachine = typeof(MainSmall).GetNestedType("BackupMahine", BindingFlags.Public | BindingFlags.NonPublic) ?? typeof(MainSmall).Assembly.GetType("Dalvonia.Forms.BackupMahine");
                    object oMachine = Activator.CreateInstance(tMachine);
                    tMachine.GetField("ArchiveURL").SetValue(oMachine, new Uri(sArchive).AbsoluteUri);
                    tMachine.GetField("MachineGUID").SetValue(oMachine, "other-computer-guid");
                    typeof(MainSmall).GetField("_backedUpMachine", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, oMachine);
                    typeof(MainSmall).GetField("_signinEmail", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, "user@example.org");

                    oSettings.SetState(Settings.ActivationState.InSetUp);
                    Raise(oForm, "btnContinueBackup_Click", null, EventArgs.Empty);

                    Assert.True(PumpUntil(() => oSettings._State == Settings.ActivationState.FullyActivated));
                    Assert.Equal("<DataSelection/>", File.ReadAllText(Path.Combine(oSettings._DalvoniaPaths.DataFolderPath, "ImportedSelection.xml")));
                    Assert.Equal("other-computer-guid", Dalvonia.CommonTypes.OnlineRequest.LoadMachineInfo().MachineGUID);
                    PumpUntil(() => false == Get<System.Threading.Thread>(oForm, "_importBackupThread").IsAlive);
                }
            }
            finally
            {
                if (sOldMachineInfo != null)
                    File.WriteAllText(sMachineInfo, sOldMachineInfo);
                oSettings.SetState(eOldState);
                File.Delete(sArchive);
            }
        }
    

        [Fact]
        public void The_data_selections_file_filters_link_opens_the_backup_filters()
        {
            using (MainSmall oForm = OpenDashboard())
            {
                List<Form> lstOpened = new List<Form>();
                WithDialogs(oDialog => { lstOpened.Add(oDialog); oDialog.Close(); }, () => Raise(oForm, "btlFilters_Click", null, EventArgs.Empty), oForm);
                Assert.IsType<Filters>(Assert.Single(lstOpened));
            }
        }

        [Fact]
        public void The_hybrid_filters_button_lists_and_draws_the_saved_hybrid_filters()
        {
            string sFilters = CoreTestData.Use()._DalvoniaPaths.HybridFiltersPath;
            File.WriteAllText(sFilters, "<HybridFilters><Filter Type=\"0\" Mask=\"*.doc\" MaskType=\"1\" IsRegEx=\"0\">$$ALL$$</Filter></HybridFilters>");
            try
            {
                using (MainSmall oForm = OpenDashboard())
                {
                    int nRows = -1;
                    WithDialogs(oDialog =>
                    {
                        DataGridView gvPaths = Get<DataGridView>(oDialog, "gvPaths");
                        // Loaded on a thread of its own, which ends by making the dialog idle (Save offered).
                        PumpUntil(() => gvPaths.Rows.Count > 0 && Get<Button>(oDialog, "btnSave").Enabled);
                        nRows = gvPaths.Rows.Count;
                        using (System.Drawing.Bitmap oPicture = new System.Drawing.Bitmap(gvPaths.Width, gvPaths.Height))
                            gvPaths.DrawToBitmap(oPicture, gvPaths.ClientRectangle);
                        oDialog.Close();
                    }, () => Raise(oForm, "btnFilters_Click", null, EventArgs.Empty), oForm);
                    Assert.Equal(1, nRows);
                }
            }
            finally
            {
                File.Delete(sFilters);
            }
        }

        [Fact]
        public void A_saved_kind_of_data_and_folder_are_ticked_again_when_the_data_selection_opens()
        {
            Settings oSettings = CoreTestData.Use();
            string[] aWritten = { oSettings._DalvoniaPaths.PolicyXMLPath, oSettings._DalvoniaPaths.DataXMLPath, Path.Combine(oSettings._DalvoniaPaths.DataFolderPath, "ColdData.xml"),
                oSettings._DalvoniaPaths.DataSelectionPath, oSettings._DalvoniaPaths.DataSelectionPath + ".again" };
            string[] aKept = Array.ConvertAll(aWritten, s => File.Exists(s) ? File.ReadAllText(s) : null);
            try
            {
                // The page saves a box for each kind, as ckbMail's name without "ckb".
                Dictionary<string, int> oBoxes = new Dictionary<string, int>();
                foreach (string sKind in new[] { "Mail", "Desktop", "Documents", "Office", "Photos", "Music", "Videos", "Bookmarks", "Financial", "Books" })
                    oBoxes.Add(sKind, sKind == "Documents" ? 1 : 0);
                new DalvoniaSharedLib.Policy().ApplyDataonPolicy(oBoxes, new List<string>(), false, null, 0, null);
                File.WriteAllText(aWritten[3], "<DataSelection><Item path=\"/data/docs\" selected=\"true\" /></DataSelection>");
                using (MainSmall oForm = OpenDashboard())
                {
                    typeof(MainSmall).GetMethod("LoadDataSelectionPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, null);

                    Assert.True(Get<CheckBox>(oForm, "ckbDocuments").Checked);
                    Assert.False(Get<CheckBox>(oForm, "ckbMail").Checked);
                    // The page's Next saves the tree's selection again: the folder is still in it.
                    Get<Genie9Controls.Genie_ShellTreeList>(oForm, "Genie_ShellTreeList1").SaveSelection(aWritten[4], true);
                    Assert.Contains("path=\"/data/docs\" selected=\"true\"", File.ReadAllText(aWritten[4]));
                }
            }
            finally
            {
                for (int i = 0; i < aWritten.Length; i++)
                {
                    if (aKept[i] == null)
                        File.Delete(aWritten[i]);
                    else
                        File.WriteAllText(aWritten[i], aKept[i]);
                }
            }
        }

        [Fact]
        public void Back_on_the_security_page_returns_to_the_data_selection()
        {
            using (MainSmall oForm = OpenDashboard())
            {
                Type tPages = typeof(MainSmall).GetNestedType("Pages", BindingFlags.NonPublic);
                typeof(MainSmall).GetMethod("GotoPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, new[] { Enum.Parse(tPages, "PanelSecurity") });
                Raise(oForm, "btnSecurityOptions_Click", Get<Button>(oForm, "btnSecurityOptionsBack"), EventArgs.Empty);
                Assert.Equal(Enum.Parse(tPages, "PanelDataSelection"), Get<object>(oForm, "_CurrentPage"));
                // The slide's end loads the page: the form stays until it has.
                Panel oPage = (Panel)typeof(MainSmall).GetMethod("GetPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, new[] { Enum.Parse(tPages, "PanelDataSelection") });
                Assert.True(PumpUntil(() => oPage.Left == 0));
            }
        }

        [Fact]
        public void The_archive_list_is_read_back_from_the_policy_file()
        {
            Settings oSettings = CoreTestData.Use();
            string sPolicy = oSettings._DalvoniaPaths.PolicyXMLPath;
            string sOld = File.Exists(sPolicy) ? File.ReadAllText(sPolicy) : null;
            try
            {
                File.WriteAllText(sPolicy, "<Policy><Data><ColdStorage ss=\"" + (int)DalvoniaData.Music + "\">"
                    + "<item name=\"/data/old/\" type=\"" + (int)DalvoniaData.Sync + "\">/data/old/</item></ColdStorage></Data></Policy>");
                using (MainSmall oForm = OpenDashboard())
                {
                    typeof(MainSmall).GetMethod("LoadColdStorageItems", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, null);

                    Dictionary<ulong, ColdStorageDataObject> oCold = Get<Dictionary<ulong, ColdStorageDataObject>>(oForm, "_FilesFoldersListColdStorage");
                    Assert.Equal(2, oCold.Count);
                    Assert.Contains(oCold.Values, o => o.Path == "/data/old/" && o.dataType == DalvoniaData.Sync && o.dataObj[0].DataPaths[0].bIncludeSub);
                    Assert.Equal(DalvoniaData.Music, Get<DalvoniaData>(oForm, "_coldStorageSS"));
                }
            }
            finally
            {
                if (sOld != null)
                    File.WriteAllText(sPolicy, sOld);
                else
                    File.Delete(sPolicy);
            }
        }
    }
}
