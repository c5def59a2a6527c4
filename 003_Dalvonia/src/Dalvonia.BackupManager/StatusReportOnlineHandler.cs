using System.Collections.Generic;
using System.Globalization;
using Dalvonia.CommonTypes;
using DalvoniaSharedLib;

namespace Dalvonia.BackupManager
{
    /// <summary>
    /// Sends one status report of the backup (StatusReport) to the account server for this
    /// computer. eventStatusReportComplete gets NO_ERROR once the server took it;
    /// eventStatusReportError gets the server's code (the report stays queued).
    /// </summary>
    public class StatusReportOnlineHandler : OnlineHandlerBase
    {
        public delegate void StatusReportDelegate(DalvoniaErrorCodes eCode);

        public event StatusReportDelegate eventStatusReportComplete;

        public event StatusReportDelegate eventStatusReportError;

        private StatusReport m_oReport;

        public StatusReportOnlineHandler(Settings oSettings)
        {
            SetSettings(oSettings);
        }

        protected override string ActionName
        {
            get { return "BackupStatusReport"; }
        }

        public void SetStatus(StatusReport oReport)
        {
            m_oReport = oReport;
        }

        protected override void AddFields(Dictionary<string, string> oFields)
        {
            if (m_oReport == null)
                return;
            oFields["ReportType"] = m_oReport.Type.ToString();
            oFields["ReportDateUTC"] = m_oReport.ReportDateUTC.ToString("o", CultureInfo.InvariantCulture);
            oFields["ReportGuid"] = m_oReport.ReportGuid.ToString();
            oFields["PendingCount"] = m_oReport.PendingCount.ToString(CultureInfo.InvariantCulture);
            oFields["JobRunCount"] = m_oReport.JobRunCount.ToString(CultureInfo.InvariantCulture);
            oFields["JobRunSize"] = m_oReport.JobRunSize.ToString(CultureInfo.InvariantCulture);
            oFields["TotalBackupCount"] = m_oReport.TotalBackupCount.ToString(CultureInfo.InvariantCulture);
            oFields["TotalBackupSize"] = m_oReport.TotalBackupSize.ToString(CultureInfo.InvariantCulture);
            oFields["TotalFailedFiles"] = m_oReport.TotalFailedFiles.ToString(CultureInfo.InvariantCulture);
        }

        public override void vSendOnlineHandlerRequest(MachineInfo oMachineInfo)
        {
            base.vSendOnlineHandlerRequest(oMachineInfo);
            StatusReportDelegate handler = ErrorCode == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS ? eventStatusReportComplete : eventStatusReportError;
            if (handler != null)
                handler(ErrorCode == DalvoniaErrorCodes.OPERATION_RESULT_SUCCESS ? DalvoniaErrorCodes.NO_ERROR : ErrorCode);
        }
    }

    /// <summary>Sends the computer's account password to the server again (the server asked for it: IsSendADP).</summary>
    public class UpdatePassword : OnlineHandlerBase
    {
        protected override string ActionName
        {
            get { return "UpdatePassword"; }
        }
    }
}
