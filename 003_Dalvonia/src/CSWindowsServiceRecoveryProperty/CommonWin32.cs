using System.Runtime.InteropServices;

namespace CSWindowsServiceRecoveryProperty
{
    /// <summary>
    /// Win32 types shared by the service recovery structures.
    /// </summary>
    internal static class CommonWin32
    {
        /// <summary>A locally unique identifier, as a privilege is named in a token.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct LUID
        {
            public uint LowPart;
            public int HighPart;
        }
    }
}
