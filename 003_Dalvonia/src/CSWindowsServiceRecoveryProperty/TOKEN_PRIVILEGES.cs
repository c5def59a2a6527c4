/*
 * A byte-packed token-privileges layout with room for exactly one LUID and its attribute flags,
 * for native calls.
 */
using System;
using System.Runtime.InteropServices;


namespace CSWindowsServiceRecoveryProperty
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TOKEN_PRIVILEGES
    {
        public UInt32 PrivilegeCount;
        public CommonWin32.LUID Luid;
        public UInt32 Attributes;
    }
}
