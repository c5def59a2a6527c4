using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dalvonia.PIN;
using Xunit;

namespace Dalvonia.Tests
{
    /// <summary>
    /// The passcode gate (PIN/ClientAccess.cs) with its dialog, answered as a user would: codes
    /// typed into the dialog, message boxes closed.
    /// </summary>
    public class AccessTests
    {
        /// <summary>Types the queued codes into each passcode dialog and closes every other window.</summary>
        internal sealed class User : IDisposable
        {
            readonly Queue<string> m_oCodes;
            readonly Timer m_oTimer = new Timer();
            readonly HashSet<Form> m_oDialogs = new HashSet<Form>();
            bool m_bTyping;

            public User(params string[] aCodes)
            {
                m_oCodes = new Queue<string>(aCodes);
                m_oTimer.Interval = 50;
                m_oTimer.Tick += OnTick;
                m_oTimer.Start();
            }

            public int DialogsShown
            {
                get { return m_oDialogs.Count; }
            }

            /// <summary>
            /// Closes any other window first; the typing is posted, so that the message box it
            /// may open runs its own loop outside this tick.
            /// </summary>
            void OnTick(object sender, EventArgs e)
            {
                List<Form> oOpen = JobTests.OpenForms();
                Form oDialog = oOpen.Find(f => f is Dalvonia.Forms.PIN);
                bool bOthers = false;
                foreach (Form oForm in oOpen)
                {
                    if (oForm != oDialog)
                    {
                        oForm.Close();
                        bOthers = true;
                    }
                }
                if (oDialog == null || bOthers || m_bTyping || m_oCodes.Count == 0)
                    return;
                m_oDialogs.Add(oDialog);
                m_bTyping = true;
                string sCode = m_oCodes.Dequeue();
                oDialog.BeginInvoke((MethodInvoker)delegate
                {
                    oDialog.Controls["txtPassCode"].Text = sCode;
                    ((Button)oDialog.Controls["btnOK"]).PerformClick();
                    m_bTyping = false;
                });
            }

            public void Dispose()
            {
                m_oTimer.Dispose();
            }
        }

        [Fact]
        public void Wrong_passcodes_lock_the_program_and_the_lock_outlives_a_restart()
        {
            Settings oSettings = CoreTestData.Use();
            oSettings._Configurations.EnablePassCode = true;
            oSettings._Configurations.PassCode = "2468";
            oSettings.SaveConfig();
            Assert.True(oSettings.SetState(Settings.ActivationState.REGISTERED));
            ClientAccess oAccess = ClientAccess.Instance();
            oAccess.ResetAccessRights();
            try
            {
                using (User oUser = new User("2468"))
                {
                    Assert.True(oAccess.AllowAccess());
                    Assert.Equal(1, oUser.DialogsShown);
                }
                oAccess.ResetAccessRights();

                string[] aWrong = new string[Dalvonia.Forms.PIN.MAX_ATTEMPTS];
                for (int i = 0; i < aWrong.Length; i++)
                    aWrong[i] = "0000";
                using (User oUser = new User(aWrong))
                {
                    Assert.False(oAccess.AllowAccess());
                    Assert.Equal(1, oUser.DialogsShown);
                }
                // The failure time is saved: a new start still counts the lock down.
                DateTime dFailed = Settings.CreateNewInstance()._Configurations.LastFailedClientAccess;
                Assert.InRange((DateTime.UtcNow - dFailed).TotalSeconds, 0, 60);

                // While locked, even the right code gets no dialog.
                using (User oUser = new User("2468"))
                {
                    Assert.False(oAccess.AllowAccess());
                    Assert.Equal(0, oUser.DialogsShown);
                }
            }
            finally
            {
                oAccess.ResetAccessRights();
                oSettings._Configurations.EnablePassCode = false;
                oSettings.SaveConfig();
            }
        }
    }
}
