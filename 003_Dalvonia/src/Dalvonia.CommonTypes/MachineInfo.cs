using System;

namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// The activation of this computer: the account it belongs to, its id on the server, its
    /// name and flags. The online requests take it as their credentials.
    /// </summary>
    public partial class MachineInfo
    {
        /// <summary>How the computer was activated.</summary>
        public enum ActivationType
        {
            /// <summary>Signed in with a consumer account (e-mail and password).</summary>
            CONSUMER = 0,

            /// <summary>Activated from the desktop client's own sign-in.</summary>
            Desktop = 1,

            /// <summary>Signed in through a social login.</summary>
            Facebook = 2,

            /// <summary>A trial account made on this computer.</summary>
            Trial = 3
        }

        /// <summary>Bits of the machine flags the server keeps for the computer.</summary>
        [Flags]
        public enum FlagsNumbers
        {
            None = 0,

            /// <summary>The computer holds a licence for SQL Server backups.</summary>
            MACHINE_FLAG_SQL = 1
        }

        /// <summary>The computer's id on the account server.</summary>
        public string MachineGUID { get; set; }

        /// <summary>The computer's name on the account.</summary>
        public string MachineName { get; set; }

        /// <summary>The account's e-mail.</summary>
        public string AccountEmail { get; set; }

        public string AccountPassWord { get; set; }

        /// <summary>A second e-mail of the account, shown for activations that are not consumer ones.</summary>
        public string Email3 { get; set; }

        /// <summary>The Windows account the backups run under.</summary>
        public string SystemAccount { get; set; }

        /// <summary>The password that encrypts the backed-up data.</summary>
        public string EncryptionPassWord { get; set; }

        public ActivationType ActType { get; set; }

        public FlagsNumbers Flags { get; set; }

        /// <summary>The computer has received a policy from the server.</summary>
        public bool bIsHasPolicy { get; set; }

        /// <summary>The SQL licence bit of Flags.</summary>
        public bool IsSqlActivated
        {
            get { return (Flags & FlagsNumbers.MACHINE_FLAG_SQL) == FlagsNumbers.MACHINE_FLAG_SQL; }
            set
            {
                if (value)
                    Flags |= FlagsNumbers.MACHINE_FLAG_SQL;
                else
                    Flags &= ~FlagsNumbers.MACHINE_FLAG_SQL;
            }
        }

        public MachineInfo()
        {
            MachineGUID = "";
            MachineName = Environment.MachineName;
            AccountEmail = "";
            AccountPassWord = "";
            Email3 = "";
            SystemAccount = "";
            EncryptionPassWord = "";
            ActType = ActivationType.CONSUMER;
            Flags = FlagsNumbers.None;
        }
    }
}
