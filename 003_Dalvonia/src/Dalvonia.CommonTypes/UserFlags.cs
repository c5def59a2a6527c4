using System;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The flags the account server returns for a machine, one bit each, telling the client what
    /// changed since it last asked: a new policy, account data, an update, a remote restore, a
    /// request for logs and so on.
    /// </summary>
    public class UserFlags
    {
        [Flags]
        public enum FlagsNumbers
        {
            /// <summary>No flag. LAST_LOG_FLAG names the same value: no forced-log flag is stored.</summary>
            None = 0,
            LAST_LOG_FLAG = None,

            /// <summary>The machine's policy changed; fetch it again.</summary>
            IsPolicyUpdated = 1,

            /// <summary>Account data (machines, quota, plan) changed.</summary>
            IsAccountUpdated = 2,

            /// <summary>The stored file hashes were deleted on the server.</summary>
            IsHashDeleted = 4,

            /// <summary>The account's owner asked for a backup to start now.</summary>
            IsStartBackup = 8,

            /// <summary>A restore was requested from the web console.</summary>
            IsRemoteRestore = 16,

            /// <summary>A newer client version is available.</summary>
            IsSoftwareUpdated = 32,

            /// <summary>The new version must be installed at once.</summary>
            UrgentUpdate = 64,

            /// <summary>The new version must be installed before backing up again.</summary>
            MandatoryUpdate = 128,

            /// <summary>Send the logs when the next backup starts.</summary>
            IsSendLogsStartBackup = 256,

            /// <summary>Send the logs without waiting for a backup.</summary>
            IsSendLogsNoBackup = 512,

            /// <summary>Send the logs after a day of logging.</summary>
            IsSendLogsAfterDay = 1024,

            /// <summary>The cold storage needs to be authorised again.</summary>
            IsGlacierReauth = 2048,

            /// <summary>Send the active directory deployment data.</summary>
            IsSendADP = 4096
        }

        private readonly FlagsNumbers _flags;

        public UserFlags(int nFlags)
        {
            _flags = (FlagsNumbers)nFlags;
        }

        public bool IsPolicyUpdated
        {
            get { return IsSet(FlagsNumbers.IsPolicyUpdated); }
        }

        public bool IsAccountUpdated
        {
            get { return IsSet(FlagsNumbers.IsAccountUpdated); }
        }

        public bool IsHashDeleted
        {
            get { return IsSet(FlagsNumbers.IsHashDeleted); }
        }

        public bool IsStartBackup
        {
            get { return IsSet(FlagsNumbers.IsStartBackup); }
        }

        public bool IsRemoteRestore
        {
            get { return IsSet(FlagsNumbers.IsRemoteRestore); }
        }

        public bool IsSoftwareUpdated
        {
            get { return IsSet(FlagsNumbers.IsSoftwareUpdated); }
        }

        public bool UrgentUpdate
        {
            get { return IsSet(FlagsNumbers.UrgentUpdate); }
        }

        public bool MandatoryUpdate
        {
            get { return IsSet(FlagsNumbers.MandatoryUpdate); }
        }

        public bool IsSendLogsStartBackup
        {
            get { return IsSet(FlagsNumbers.IsSendLogsStartBackup); }
        }

        public bool IsSendLogsNoBackup
        {
            get { return IsSet(FlagsNumbers.IsSendLogsNoBackup); }
        }

        public bool IsSendLogsAfterDay
        {
            get { return IsSet(FlagsNumbers.IsSendLogsAfterDay); }
        }

        public bool IsGlacierReauth
        {
            get { return IsSet(FlagsNumbers.IsGlacierReauth); }
        }

        public bool IsSendADP
        {
            get { return IsSet(FlagsNumbers.IsSendADP); }
        }

        private bool IsSet(FlagsNumbers flag)
        {
            return (_flags & flag) == flag;
        }
    }
}
