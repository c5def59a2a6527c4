/*
 * A sequential-layout pair of a 64-bit locally unique identifier and its attribute flags, for
 * native interop.
 */
using System.Runtime.InteropServices;

namespace CSWindowsServiceRecoveryProperty
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct LUID_AND_ATTRIBUTES
    {
        public long Luid;
        public int Attributes;
    };
}
