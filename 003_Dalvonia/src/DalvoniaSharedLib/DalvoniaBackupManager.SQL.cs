using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dalvonia;
using Dalvonia.CommonTypes;
using Dalvonia.SQLBackupManager;

namespace DalvoniaSharedLib
{
    /// <summary>
    /// The SQL Server side of the engine: a worker takes the pending SQL jobs
    /// (SQLPendingBackups) in order, backs each database of the job up to the job's folder
    /// through DBBackup and puts the file in the store under SQL\&lt;server&gt;\&lt;database&gt;.
    /// Without a SQL Server the logon fails and the job's databases are reported failed.
    /// </summary>
    public partial class DalvoniaBackupManager
    {
        #region Members

        private readonly object m_oSQLLock = new object();
        private readonly AutoResetEvent m_evtSQLWake = new AutoResetEvent(false);
        private Thread m_oSQLWorker;
        private volatile bool m_bSQLAbort;
        private volatile bool m_bSQLInitialized;
        private volatile bool m_bSQLInitializing;
        private int m_nSQLFailed;

        #endregion

        #region Start and abort

        /// <summary>Starts the SQL worker (when it is not running) with the pending jobs saved before.</summary>
        public void vStartSQLBackup()
        {
            lock (m_oSQLLock)
            {
                if (m_oSQLWorker != null && m_oSQLWorker.IsAlive)
                    return;
                m_bSQLAbort = false;
                m_bSQLInitializing = true;
                m_oSQLWorker = new Thread(SQLWorkerLoop) { IsBackground = true, Name = "DalvoniaSQLBackup" };
                m_oSQLWorker.Start();
            }
        }

        public bool IsSQLBackupInitialized()
        {
            return m_bSQLInitialized;
        }

        public bool IsSQLBackupInitializing()
        {
            return m_bSQLInitializing;
        }

        /// <summary>Queues a job's backup of the given kind and wakes the worker.</summary>
        public void StartSQLBackup(string sJobID, SharedClass.BackupType eType)
        {
            SQLPendingBackups.Instance().Add(sJobID, eType);
            m_evtSQLWake.Set();
        }

        /// <summary>
        /// Stops the SQL worker, after the database being backed up unless bForce. With
        /// bClearPending the pending jobs are dropped too (the job or the licence is gone).
        /// </summary>
        public void vAbortSQLbackup(bool bForce = false, bool bClearPending = false)
        {
            Thread oWorker;
            lock (m_oSQLLock)
            {
                oWorker = m_oSQLWorker;
                m_oSQLWorker = null;
                m_bSQLAbort = true;
                m_evtSQLWake.Set();
            }
            if (oWorker != null && oWorker != Thread.CurrentThread)
                oWorker.Join(bForce ? TimeSpan.FromSeconds(30) : Timeout.InfiniteTimeSpan);
            if (bClearPending)
            {
                SQLPendingBackups oPending = SQLPendingBackups.Instance();
                foreach (KeyValuePair<string, SharedClass.BackupType> oJob in oPending.RetrieveAllPendingJobs())
                    oPending.Remove(oJob);
            }
        }

        /// <summary>Breaks off the SQL backup (the jobs are being edited); the pending ones stay.</summary>
        public void AbortSQLBackup()
        {
            vAbortSQLbackup(true, false);
        }

        /// <summary>The copy to the ship drive (CES) ends: its settings are switched off.</summary>
        public void vStopCESJob()
        {
            m_oSettings._DalvoniaCESConfig.CESEnabled = false;
        }

        #endregion

        #region Worker

        private void SQLWorkerLoop()
        {
            try
            {
                SQLPendingBackups oPending = SQLPendingBackups.Instance();
                oPending.RetrieveAllPendingJobs();
                m_bSQLInitialized = true;
                m_bSQLInitializing = false;
                SendSQLUIStatus();
                while (!m_bSQLAbort)
                {
                    KeyValuePair<string, SharedClass.BackupType> oJob;
                    if (!oPending.Next(out oJob))
                    {
                        m_evtSQLWake.WaitOne(1000);
                        continue;
                    }
                    RunSQLJob(oJob.Key, oJob.Value);
                    if (m_bSQLAbort)
                        break;
                    oPending.Remove(oJob);
                    SendSQLUIStatus();
                }
            }
            catch (Exception ex)
            {
                CoreStaticMembers.ologger.LogException("SQL backup stopped", ex);
            }
            finally
            {
                m_bSQLInitialized = false;
                m_bSQLInitializing = false;
            }
        }

        private void RunSQLJob(string sJobID, SharedClass.BackupType eType)
        {
            List<BkpScheduleClass> oJob = Dalvonia.SQLBackupManager.SQLBackupManager.LoadJob(sJobID);
            if (oJob == null || oJob.Count == 0)
            {
                CoreStaticMembers.ologger.LogError("SQL job not found: " + sJobID);
                return;
            }
            string sTemp = string.IsNullOrEmpty(oJob[0].Location) ? m_oSettings._DalvoniaPaths.SQLBackupCacheDirectory : oJob[0].Location;
            foreach (KeyValuePair<string, List<string>> oServer in oJob[0].ServerDBs)
            {
                ServerAuth oAuth = ServerAuth.Load(oServer.Key) ?? new ServerAuth { ServerName = oServer.Key, AuthType = SharedClass.AuthenticationType.WINDOWS_AUTHENTICATION };
                DBBackup oBackup = new DBBackup();
                oBackup.BuildConnectionString(oAuth);
                foreach (string sDatabase in oServer.Value)
                {
                    if (m_bSQLAbort)
                        return;
                    string sName = sDatabase + "_" + eType + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + (eType == SharedClass.BackupType.LOG ? ".trn" : ".bak");
                    string sFile = Path.Combine(sTemp, sName);
                    BackupProgressDelegate handler = _BackupProgress;
                    if (handler != null)
                        handler(new BackupProgressInfo { enumProgressState = BackupProgressState.SQLBackup, sFileName = sName, sFullFileName = sFile, bIsSQLBackupProgress = true });
                    try
                    {
                        Directory.CreateDirectory(sTemp);
                        oBackup.BackupDatabase(sDatabase, eType, sFile);
                        string sStored = Path.Combine(m_oSettings.BackupDestinationFolder, "SQL", oServer.Key.Replace('\\', '_'), sDatabase, sName);
                        Directory.CreateDirectory(Path.GetDirectoryName(sStored));
                        File.Copy(sFile, sStored, true);
                        File.Delete(sFile);
                        SQLBackupDB.Instance().AddItem(sJobID, oServer.Key, sDatabase, eType, sStored);
                    }
                    catch (Exception ex)
                    {
                        Interlocked.Increment(ref m_nSQLFailed);
                        CoreStaticMembers.ologger.LogException("SQL backup of " + oServer.Key + "\\" + sDatabase + " failed", ex);
                    }
                }
            }
        }

        /// <summary>The SQL side's status: pending jobs, and the databases the store holds.</summary>
        private void SendSQLUIStatus()
        {
            BackupManagerSendUIStatusDelegate handler = _SendSQLUIStatus;
            if (handler == null)
                return;
            BackupStatus oStatus = new BackupStatus();
            oStatus.nPendingFilesCount = SQLPendingBackups.Instance().RetrieveAllPendingJobs().Count;
            oStatus.nTotalFileBackedUp = Dalvonia.SQLBackupManager.SQLBackupManager.DBsCount;
            oStatus.enumCurrentPLevel = m_nSQLFailed > 0 ? ProtectionLevel.PARTIAL_PROTECTION_LEVEL
                : (oStatus.nTotalFileBackedUp > 0 ? ProtectionLevel.FULL_PROTECTION_LEVEL : ProtectionLevel.NO_PROTECTION_LEVEL);
            handler(oStatus);
        }

        #endregion
    }
}
