using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Platforms
{
    public static class OSEventsHandler
    {
        /// <summary>
        /// Reports volumes that are mounted or unmounted, by looking at the system's drives every
        /// few seconds.
        /// </summary>
        public static class MacUSBDriveDetector
        {
            /// <summary>A volume came (inserted) or went; bIsUSB tells a removable drive.</summary>
            public delegate void OnMountEvent(string bsdDevName, string VolumePath, bool bIsUSB, bool inserted);

            const int POLL_MS = 3000;
            static readonly List<OnMountEvent> s_oCallbacks = new List<OnMountEvent>();
            static Timer s_oTimer;
            static Dictionary<string, bool> s_oKnown;

            public static void RegisterMountEventCB(OnMountEvent oCallback)
            {
                lock (s_oCallbacks)
                {
                    s_oCallbacks.Add(oCallback);
                    if (s_oTimer == null)
                    {
                        s_oKnown = ReadDrives();
                        s_oTimer = new Timer(Poll, null, POLL_MS, POLL_MS);
                    }
                }
            }

            static Dictionary<string, bool> ReadDrives()
            {
                Dictionary<string, bool> oDrives = new Dictionary<string, bool>();
                foreach (DriveInfo oDrive in DriveInfo.GetDrives())
                {
                    try
                    {
                        if (oDrive.IsReady)
                            oDrives[oDrive.RootDirectory.FullName] = oDrive.DriveType == DriveType.Removable;
                    }
                    catch (IOException)
                    {
                    }
                }
                return oDrives;
            }

            static void Poll(object oState)
            {
                List<OnMountEvent> oCallbacks;
                Dictionary<string, bool> oOld, oNew = ReadDrives();
                lock (s_oCallbacks)
                {
                    oCallbacks = new List<OnMountEvent>(s_oCallbacks);
                    oOld = s_oKnown;
                    s_oKnown = oNew;
                }
                foreach (KeyValuePair<string, bool> oPair in oNew)
                {
                    if (!oOld.ContainsKey(oPair.Key))
                        oCallbacks.ForEach(cb => cb(oPair.Key, oPair.Key, oPair.Value, true));
                }
                foreach (KeyValuePair<string, bool> oPair in oOld)
                {
                    if (!oNew.ContainsKey(oPair.Key))
                        oCallbacks.ForEach(cb => cb(oPair.Key, oPair.Key, oPair.Value, false));
                }
            }
        }
    }
}
