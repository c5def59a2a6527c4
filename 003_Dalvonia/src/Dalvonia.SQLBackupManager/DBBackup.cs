using System;
using System.Data;
using System.Data.SqlClient;

namespace Dalvonia.SQLBackupManager
{
    /// <summary>Talks to a SQL Server: logs on, lists its databases with their sizes, backs a database up to a file.</summary>
    public class DBBackup
    {
        /// <summary>The outcome of a logon.</summary>
        public class ConnectResult
        {
            public bool IsSucceeded { get; set; }

            public string ErrorMessage { get; set; }
        }


        private string m_sConnectionString;

        /// <summary>True when the machine has a SQL Server instance (the server's InstalledInstances).</summary>
        public bool SQLServerInstalled
        {
            get { return SQLEnumerate.InstalledInstances().Length > 0; }
        }

        /// <summary>Builds the connection string of a logon; false when it names no server.</summary>
        public bool BuildConnectionString(ServerAuth oAuth)
        {
            if (oAuth == null || string.IsNullOrEmpty(oAuth.ServerName))
                return false;
            SqlConnectionStringBuilder oBuilder = new SqlConnectionStringBuilder { DataSource = oAuth.ServerName, InitialCatalog = "master", ConnectTimeout = 15 };
            if (oAuth.AuthType == SharedClass.AuthenticationType.SQL_SERVER_AUTHENTICATION)
            {
                oBuilder.UserID = oAuth.Username ?? string.Empty;
                oBuilder.Password = oAuth.Password ?? string.Empty;
            }
            else
            {
                oBuilder.IntegratedSecurity = true;
            }
            m_sConnectionString = oBuilder.ConnectionString;
            return true;
        }

        /// <summary>Logs on to the server.</summary>
        public ConnectResult sConnectToServer(ServerAuth oAuth)
        {
            if (!BuildConnectionString(oAuth))
                return new ConnectResult { ErrorMessage = "No server named" };
            try
            {
                using (SqlConnection oConnection = new SqlConnection(m_sConnectionString))
                    oConnection.Open();
                return new ConnectResult { IsSucceeded = true };
            }
            catch (Exception ex)
            {
                return new ConnectResult { ErrorMessage = ex.Message };
            }
        }

        /// <summary>The server's databases (but tempdb) and their sizes in bytes: columns name, size.</summary>
        public DataTable GetDBsSize(string sServerName)
        {
            DataTable oTable = new DataTable();
            using (SqlConnection oConnection = new SqlConnection(m_sConnectionString))
            using (SqlCommand oCommand = new SqlCommand(
                "SELECT d.name, SUM(CAST(mf.size AS bigint)) * 8192 AS size FROM sys.databases d " +
                "JOIN sys.master_files mf ON mf.database_id = d.database_id WHERE d.name <> 'tempdb' GROUP BY d.name ORDER BY d.name", oConnection))
            using (SqlDataAdapter oAdapter = new SqlDataAdapter(oCommand))
                oAdapter.Fill(oTable);
            return oTable;
        }

        /// <summary>Backs one database up to a file (BACKUP DATABASE, WITH DIFFERENTIAL, or BACKUP LOG).</summary>
        public void BackupDatabase(string sDatabase, SharedClass.BackupType eType, string sFile)
        {
            string sSql = eType == SharedClass.BackupType.LOG ? "BACKUP LOG @db TO DISK = @file WITH INIT"
                : eType == SharedClass.BackupType.DIFFERENTIAL ? "BACKUP DATABASE @db TO DISK = @file WITH DIFFERENTIAL, INIT"
                : "BACKUP DATABASE @db TO DISK = @file WITH INIT";
            using (SqlConnection oConnection = new SqlConnection(m_sConnectionString))
            using (SqlCommand oCommand = new SqlCommand(sSql, oConnection))
            {
                oCommand.CommandTimeout = 0;
                oCommand.Parameters.AddWithValue("@db", sDatabase);
                oCommand.Parameters.AddWithValue("@file", sFile);
                oConnection.Open();
                oCommand.ExecuteNonQuery();
            }
        }
    }
}
