using System;
using System.IO;
using System.Text;

namespace GenieLog
{
    /// <summary>
    /// Appends time-stamped lines to the file named in its <see cref="LogSettings"/>. One writer is
    /// shared by every thread; with MultiInstance set the file is opened per entry so several
    /// processes can append to it.
    /// </summary>
    public class Logger : IDisposable
    {
        private readonly string m_sName;
        private readonly LogSettings m_oSettings;
        private readonly object m_oLock = new object();
        private StreamWriter m_oWriter;

        public Logger(string sName, LogSettings oSettings)
        {
            m_sName = sName ?? string.Empty;
            m_oSettings = oSettings ?? new LogSettings();
            string sDir = Path.GetDirectoryName(m_oSettings.FilePath);
            if (!string.IsNullOrEmpty(sDir))
                Directory.CreateDirectory(sDir);
        }

        public string FilePath
        {
            get { return m_oSettings.FilePath; }
        }

        #region LogToFile
        public void LogToFile(string sMessage)
        {
            Write(sMessage, LogActionStatus.Log, null);
        }

        public void LogToFile(string sMessage, LogActionStatus eStatus)
        {
            Write(sMessage, eStatus, null);
        }

        public void LogToFile(string sMessage, LogActionStatus eStatus, LogActionType eType)
        {
            Write(sMessage, eStatus, eType);
        }

        public void LogToFile(string sMessage, LogActionType eType, LogActionStatus eStatus)
        {
            Write(sMessage, eStatus, eType);
        }

        public void LogToFile(string sMessage, LogActionStatus eStatus, LogActionType eType, LogActionType eSecondType)
        {
            Write(sMessage + " [" + eSecondType + "]", eStatus, eType);
        }

        public void LogToFile(string sMessage, Exception oException)
        {
            Write(sMessage + " " + oException, LogActionStatus.Log, null);
        }
        #endregion

        #region LogException / LogError
        public void LogException(string sMessage)
        {
            Write(sMessage, LogActionStatus.Failure, LogActionType.Exception);
        }

        public void LogException(string sMessage, Exception oException)
        {
            Write(sMessage + " " + oException, LogActionStatus.Failure, LogActionType.Exception);
        }

        public void LogException(string sMessage, LogActionStatus eStatus, LogActionType eType)
        {
            Write(sMessage, eStatus, eType);
        }

        public void LogError(string sMessage)
        {
            Write(sMessage, LogActionStatus.Error, LogActionType.Error);
        }

        public void LogError(string sMessage, Exception oException)
        {
            Write(sMessage + " " + oException, LogActionStatus.Error, LogActionType.Error);
        }

        public void LogError(string sMessage, LogActionStatus eStatus, LogActionType eType)
        {
            Write(sMessage, eStatus, eType);
        }
        #endregion

        /// <summary>
        /// Entries without a type are always written; typed ones only at or above MinLogLevel.
        /// </summary>
        private void Write(string sMessage, LogActionStatus eStatus, LogActionType? eType)
        {
            if (!m_oSettings.LoggingEnabled || m_oSettings.MinLogLevel == LogActionType.Off)
                return;
            if (eType.HasValue && eType.Value < m_oSettings.MinLogLevel)
                return;

            string sLine = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] {3}: {4}",
                DateTime.Now, eStatus, eType.HasValue ? eType.Value.ToString() : "-", m_sName, sMessage);

            lock (m_oLock)
            {
                if (m_oSettings.bConsoleOutput)
                    Console.WriteLine(sLine);
                if (string.IsNullOrEmpty(m_oSettings.FilePath))
                    return;
                try
                {
                    if (m_oSettings.MultiInstance)
                    {
                        File.AppendAllText(m_oSettings.FilePath, sLine + Environment.NewLine, Encoding.UTF8);
                        return;
                    }
                    if (m_oWriter == null)
                        m_oWriter = new StreamWriter(new FileStream(m_oSettings.FilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8);
                    m_oWriter.WriteLine(sLine);
                    if (m_oSettings.bForceFlush)
                        m_oWriter.Flush();
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the caller.
                }
            }
        }

        public void Dispose()
        {
            lock (m_oLock)
            {
                if (m_oWriter != null)
                {
                    m_oWriter.Dispose();
                    m_oWriter = null;
                }
            }
        }
    }
}
