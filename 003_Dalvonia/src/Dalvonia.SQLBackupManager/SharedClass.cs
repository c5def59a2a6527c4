using System.Windows.Forms;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>The kinds and choices the SQL Server backup jobs share.</summary>
    public static class SharedClass
    {
        /// <summary>
        /// The kind of a database backup; its number is the SQLType of the scheduled command. The
        /// spellings of one kind share its value.
        /// </summary>
        public enum BackupType
        {
            FULL = 0,
            COMPLETE = FULL,
            DIFFERENTIAL = 1,
            Differential = DIFFERENTIAL,
            LOG = 2,
            TRANSACTIONLOG = LOG,
            Transaction = LOG
        }

        public enum AuthenticationType
        {
            WINDOWS_AUTHENTICATION = 0,
            SQL_SERVER_AUTHENTICATION = 1
        }

        public enum enumAMPM
        {
            AM = 0,
            PM = 1
        }

        /// <summary>Which week of the month a monthly job runs in.</summary>
        public enum enumRunMonthlyOrder
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3,
            Last = 4
        }

        /// <summary>The program's message box.</summary>
        public static class MsgBoxCustom
        {
            public static DialogResult Show(string sText, string sCaption, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefault)
            {
                return GHelper.GMessageBox(sText, sCaption, eButtons, eIcon, eDefault);
            }
        }
    }

    /// <summary>Window message numbers the SQL pages lay themselves out with.</summary>
    public static class FINALWINSOCK
    {
        /// <summary>WM_PAINT.</summary>
        public const int WmPaint = 0x000F;
    }
}
