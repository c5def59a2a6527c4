// Stand-in for ExceptionReporter.NET (namespace ExceptionReporting): ExceptionReporter writes a
// report of the exceptions (time, application, machine, type, message, stack trace, inner
// exceptions) to a text file in %TEMP%\ExceptionReports and, unless Silent, shows it to the user
// in a message box. Only the members the client calls are here.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ExceptionReporting
{
    public class ExceptionReporter
    {
        /// <summary>
        /// When true, the report is only written to the report folder; nothing is shown.
        /// </summary>
        public bool Silent { get; set; }

        public ExceptionReporter()
        {
        }

        public void Show(params Exception[] exceptions)
        {
            string report = BuildReport(exceptions);
            string reportPath = null;
            try
            {
                string folder = Path.Combine(Path.GetTempPath(), "ExceptionReports");
                Directory.CreateDirectory(folder);
                reportPath = Path.Combine(folder, string.Format("ExceptionReport_{0:yyyyMMdd_HHmmss_fff}.txt", DateTime.Now));
                File.WriteAllText(reportPath, report);
            }
            catch (IOException)
            {
                reportPath = null;
            }
            catch (UnauthorizedAccessException)
            {
                reportPath = null;
            }
            if (!Silent)
            {
                ShowReport(report, reportPath);
            }
        }

        private static string BuildReport(Exception[] exceptions)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine("Application: " + AppDomain.CurrentDomain.FriendlyName);
            sb.AppendLine("Machine: " + Environment.MachineName);
            sb.AppendLine("OS: " + Environment.OSVersion);
            foreach (Exception exception in exceptions ?? new Exception[0])
            {
                for (Exception ex = exception; ex != null; ex = ex.InnerException)
                {
                    sb.AppendLine();
                    sb.AppendLine((ex == exception ? "Exception: " : "Inner exception: ") + ex.GetType().FullName);
                    sb.AppendLine("Message: " + ex.Message);
                    if (ex.StackTrace != null)
                    {
                        sb.AppendLine(ex.StackTrace);
                    }
                }
            }
            return sb.ToString();
        }

        private static void ShowReport(string report, string reportPath)
        {
            string footer = reportPath == null ? "The report could not be saved." : "Saved to " + reportPath;
            MessageBox.Show(report + Environment.NewLine + footer, "Exception Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
