using System;
using Microsoft.Win32;
using Dalvonia.CommonTypes;

namespace Dalvonia
{
    /// <summary>
    /// Follows the user's session: when the user logs on again or unlocks the computer, the
    /// mapped network drives the backup reads are connected again (not for a system backup,
    /// which does not see the user's drives). Lives as long as the program.
    /// </summary>
    public class SessionManager
    {
        public SessionManager()
        {
            try
            {
                SystemEvents.SessionSwitch += OnSessionSwitch;
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("Session changes cannot be followed", ex);
            }
        }

        private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason != SessionSwitchReason.SessionLogon && e.Reason != SessionSwitchReason.SessionUnlock && e.Reason != SessionSwitchReason.ConsoleConnect)
                return;
            if (!Settings.GetInstance().IsSystemBackup())
                DalvoniaGUI.ConnectMappedDrives();
        }
    }
}
