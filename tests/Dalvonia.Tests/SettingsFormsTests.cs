using System.IO;
using System.Windows.Forms;
using System.Xml;
using Dalvonia.CommonTypes;
using Dalvonia.Forms;
using DalvoniaSharedLib;
using Xunit;
using static Dalvonia.Tests.FormsTests;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The settings dialogs opened through their own code under Xvfb: their job done once and
    /// one mistake their code checks, with the message boxes closed from a timer.
    /// </summary>
    public class SettingsFormsTests
    {
        [Fact]
        public void Encryption_password_is_saved_only_when_both_boxes_match()
        {
            Settings oSettings = CoreTestData.Use();
            new MachineInfo { AccountEmail = "owner@example.org" }.vSaveMachineInfo();
            using (EncryptionPassword oDialog = new EncryptionPassword())
            {
                Open(oDialog);
                Get<RadioButton>(oDialog, "rdbSOOwnPassword").Checked = true;
                Get<TextBox>(oDialog, "txtSOPassword").Text = "secret1";
                Get<TextBox>(oDialog, "txtSOConfirmPassword").Text = "secret2";
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnSave"));
                Assert.True(oDialog.Visible);
                Assert.True(string.IsNullOrEmpty(OnlineRequest.LoadMachineInfo().EncryptionPassWord));

                Get<TextBox>(oDialog, "txtSOConfirmPassword").Text = "secret1";
                Click(oDialog, "btnSave");
                Assert.False(oDialog.Visible);
            }
            Assert.Equal("secret1", OnlineRequest.LoadMachineInfo().EncryptionPassWord);
            Assert.Equal(GHelper.GetSHA("secret1"), oSettings._OnlineSettings.HashedEncryptionPassword);
            oSettings._OnlineSettings.EncryptionPassword = oSettings._OnlineSettings.HashedEncryptionPassword = string.Empty;
            File.Delete(oSettings._DalvoniaPaths.MachineInfoPath);
        }

        [Fact]
        public void Block_level_files_take_an_existing_file_once()
        {
            CoreTestData.Use();
            string sFile = Path.GetTempFileName();
            using (BlockLevelFiles oDialog = new BlockLevelFiles())
            {
                Open(oDialog);
                DataGridView gvFiles = Get<DataGridView>(oDialog, "gvBLFiles");
                int nRows = gvFiles.Rows.Count;
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnAdd"));
                Get<TextBox>(oDialog, "txtFile").Text = sFile;
                Click(oDialog, "btnAdd");
                Assert.Equal(sFile, gvFiles.Rows[nRows].Cells["Files"].Value);
                Assert.Equal(string.Empty, Get<TextBox>(oDialog, "txtFile").Text);
                Get<TextBox>(oDialog, "txtFile").Text = sFile;
                Assert.Equal(1, DashboardTests.ClickClosingOthers(oDialog, "btnAdd"));
                Assert.Equal(nRows + 1, gvFiles.Rows.Count);
            }
            File.Delete(sFile);
        }

        [Fact]
        public void Add_block_level_file_shows_its_picker_and_closes_on_cancel()
        {
            CoreTestData.Use();
            using (AddBlockLevelFiles oDialog = new AddBlockLevelFiles(null))
            {
                Open(oDialog);
                Assert.Equal(GHelper.GetResourceString("ADD_BLOCK_LEVEL_FILE", true), Get<Label>(oDialog, "lblTitle").Text);
                Assert.Equal(GHelper.GetResourceString("ADD_FILE", true), Get<Button>(oDialog, "btnBrowseFile").Text);
                Click(oDialog, "btnCancel");
                Assert.False(oDialog.Visible);
            }
        }

        [Fact]
        public void Removing_a_pending_file_marks_it_excluded_in_the_queue_list()
        {
            Settings oSettings = CoreTestData.Use();
            string sQueue = Path.Combine(oSettings._DalvoniaPaths.JobFolder, "QueueGUI.xml");
            File.Delete(sQueue);
            DalvoniaGUI.oBackupManager = new DalvoniaBackupManager();
            try
            {
                using (IgnoreFile oDialog = new IgnoreFile("/home/locked.pst"))
                {
                    Open(oDialog);
                    Click(oDialog, "btnRemove");
                    Assert.True(DashboardTests.PumpUntil(() => !oDialog.Visible));
                }
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sQueue);
                Assert.Equal("1", oDoc.SelectSingleNode("Data/Item[@path='/home/locked.pst']/@exclude").Value);
            }
            finally
            {
                DalvoniaGUI.oBackupManager = null;
                File.Delete(sQueue);
            }
        }
    }
}
