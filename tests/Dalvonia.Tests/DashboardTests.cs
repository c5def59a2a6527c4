using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Dalvonia.Forms.Hybrid;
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

        /// <summary>Presses the button while a timer closes every other window (the message boxes it opens).</summary>
        static int ClickClosingOthers(Form oForm, string sButton)
        {
            int nClosed = 0;
            using (Timer oTimer = new Timer { Interval = 200 })
            {
                oTimer.Tick += delegate
                {
                    List<Form> lstOpen = new List<Form>();
                    foreach (Form oOpen in Application.OpenForms)
                        lstOpen.Add(oOpen);
                    foreach (Form oOpen in lstOpen)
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
    }
}
