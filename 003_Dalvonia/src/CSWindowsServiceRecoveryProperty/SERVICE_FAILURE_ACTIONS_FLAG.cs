/*
 * A sequential struct that carries one boolean failure-actions flag to native service calls.
 */
using System.Runtime.InteropServices;

namespace CSWindowsServiceRecoveryProperty
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SERVICE_FAILURE_ACTIONS_FLAG
    {
        public bool fFailureActionsOnNonCrashFailures;
    }
}
