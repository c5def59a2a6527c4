/*
 * Declares delegate signatures and enums for the MainSmall form class, with no fields, state or
 * logic. The delegate types fix the parameter lists that other members can be bound to.
 */
namespace Dalvonia.Forms {
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using Transitions;
    using DalvoniaSharedLib;

    public partial class MainSmall : Form {
        private delegate void UpdatePauseButtonStateDelegate();

        private delegate void UpdateProtectionLevelDelegate(ProtectionLevel level);

        private delegate void UpdateRestoreProgressDelegate(int Percentage);

        private delegate void UpdateSecurityDelegate();

        private delegate void UpdateSettingsDelegate();

        private delegate void UpdateSpeedDelegate(ulong Speed);

        private delegate void UpdateStatusStringDelegate(string status);

        private delegate void UpdateTotalDatabasesCountDelegate();

        /// <summary>
        /// The three counts are ulong, so none of them can be negative.
        /// </summary>
        private delegate void UpdateTotalFilesCountDelegate(ulong TotalfilesCount, ulong PendingCount, ulong SkippedCount);

        private delegate void UpdateUIDelegate(string status);

        /// <summary>
        /// This is the only delegate declared here that returns a value (a bool); all the others
        /// return void.
        /// </summary>
        private delegate bool VPolEncDel();

        /// <summary>
        /// Several members are aliases that share a value, so a switch cannot give them separate
        /// case labels: ModeWelcome equals 13, and None and ModeActivation both equal 0.
        /// </summary>
        public enum ViewModes {
            /// <summary>
            /// DetermineMode is -1, outside the 0 to 13 range of the distinct modes.
            /// </summary>
            DetermineMode = -1,
            ModeAuthenitcation = 0,
            ModeVerification = 1,
            ModeSmartSelection = 2,
            ModeMyComputer = 3,
            ModeSetSecurity = 4,
            ModeSettings = 5,
            ModeDashboard = 6,
            ModeCreateAccount = 7,
            ModeActivateWithToken = 8,
            ModeOCR = 9,
            ModeSQL = 10,
            ModeSQLDatabases = 11,
            ModeSQLSchedule = 12,
            ModeWelcomeAOS = 13,
            ModeWelcome = ModeWelcomeAOS,
            ModeActivation = ModeAuthenitcation,
            ModeActivationEnter = ModeActivateWithToken,
            MapForActivation = ModeActivateWithToken,
            Deployment = ModeActivateWithToken,
            None = ModeAuthenitcation
        }

        private delegate void VoidDelegateNoParams();

        private delegate void WorkAreaCheckDelegate(object sender, System.Timers.ElapsedEventArgs e);

        private delegate void WorkerCompleteDelegate(DataTable sender, RunWorkerCompletedEventArgs e);

        /// <summary>
        /// The values run from 0 to 3 without gaps, so casting a member to int gives a zero-based
        /// position.
        /// </summary>
        private enum enumDGServerDBsIndex {
            Checked = 0,
            DatabaseName = 1,
            DBSize = 2,
            DatabaseSizeHidden = 3
        }

        /// <summary>
        /// Each key has an ascending and a descending value: even values are ascending and odd
        /// values are descending.
        /// </summary>
        private enum sortOrder {
            NameAsc = 0,
            NameDesc = 1,
            SizeAsc = 2,
            SizeDesc = 3
        }

        private delegate void t_TransitionCompletedEventDelegate(object sender, Transition.Args e);
    }
}
