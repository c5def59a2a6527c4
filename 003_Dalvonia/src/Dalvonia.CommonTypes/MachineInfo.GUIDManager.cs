namespace Dalvonia.CommonTypes
{
    public partial class MachineInfo
    {
        /// <summary>
        /// Keeps the GUID of the activated computer (from the saved machine info) for the status
        /// reports, read once; ResetGUID forgets it when the computer is signed out, so the next
        /// GetInstance reads the new activation's.
        /// </summary>
        public class MachineGUIDManager
        {
            private static readonly object s_oLock = new object();
            private static MachineGUIDManager s_oInstance;
            private readonly string m_sGUID;

            private MachineGUIDManager()
            {
                MachineInfo oInfo = new MachineInfo();
                m_sGUID = oInfo.bloadMachineInfoFromDisk() ? oInfo.MachineGUID : string.Empty;
            }

            public static MachineGUIDManager GetInstance()
            {
                lock (s_oLock)
                {
                    if (s_oInstance == null)
                        s_oInstance = new MachineGUIDManager();
                    return s_oInstance;
                }
            }

            public void ResetGUID()
            {
                lock (s_oLock)
                {
                    if (s_oInstance == this)
                        s_oInstance = null;
                }
            }
        }
    }
}
