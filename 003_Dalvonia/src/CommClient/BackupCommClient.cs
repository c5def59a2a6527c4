/*
 * Hosts a loopback-only HTTP REST service with a WCF WebServiceHost and turns its requests into
 * actions on the backup engine, settings, activation and a separate restore process. The
 * constructor connects the EventDispatcher's two events to GetRequest and PostRequest. RunService
 * must then be called to read the ports from the registry and open the host. Handlers work on XML
 * request text and return XML reply strings. POST bodies sent as JSON are converted to XML before
 * dispatch, and replies are converted back when JSON was asked for. Restore actions are forwarded
 * over HTTP to the restore process when it runs, and the static BackupStarting flag lets a
 * start-now request show up in status replies as initializing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel;
using ClientCommunicator;
using System.Xml;
using DalvoniaSharedLib;
using Dalvonia.CommonTypes;
using QuavaNix;
using System.Net;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using Platforms;

namespace Dalvonia.CommClient
{
    /// <summary>
    /// Single dispatch target for the local REST service: every handler below takes request text
    /// that is already XML and returns an XML reply string. Each instance holds only the registry
    /// path, the port numbers, the logger and the dispatcher. The start flag and its lock are
    /// static, so every instance shares them.
    /// </summary>
    class BackupCommClient
    {
        #region logging
        /// <summary>
        /// Optional logger. Until SetLogger is called, LogToFile and LogException return without
        /// doing anything. Several handlers log through CoreStaticMembers.ologger instead, which
        /// does not depend on this field.
        /// </summary>
        private GenieLog.Logger _logger;
        public void SetLogger(GenieLog.Logger logger)
        {
            this._logger = logger;
        }
        public void LogToFile(string message)
        {
            if (this._logger != null)
                this._logger.LogToFile(message);
        }
        public void LogException(string message, Exception ex)
        {
            if (this._logger != null)
                this._logger.LogException(message, ex);
        }
        #endregion

        /// <summary>
        /// Static start-in-progress flag. The StartBackupNow worker sets it under _backupStartLock
        /// and clears it when OnRunNow returns, and ResetState clears it from outside that lock.
        /// GetBackupStatus reads it without the lock and reports progress_state as Initializing
        /// while it is true.
        /// </summary>
        public static bool BackupStarting = false;

        /// <summary>
        /// Registry subkey that holds BackupPort and RestorePort, fixed once in the constructor
        /// from the branding settings.
        /// </summary>
        private string _PortRegistryPath;
        EventDispatcher _dispatcher = new EventDispatcher();
        /// <summary>
        /// Stays -1 until ReadPort finds a BackupPort value; RunService builds its endpoint URIs
        /// from whatever value is here at that moment.
        /// </summary>
        private int _listeningPort = -1;
        /// <summary>
        /// Filled by ReadPort and overwritten by SendCommToRestoreClient, which reads RestorePort
        /// from the registry again before every forwarded request.
        /// </summary>
        private int _restorePort = -1;
        /// <summary>
        /// Static, so worker threads from every instance are serialized: a scanner restart and a
        /// start-now run never execute at the same time.
        /// </summary>
        private static readonly object _backupStartLock = new object();

        public BackupCommClient()
        {
            // RunService hands this dispatcher to ClientCommunicator, which raises these events.
            // Each handler writes its reply into e.Response, so the event args carry both the
            // request and the result back to the service.
            _dispatcher.InvokeActionEvent += new EventDispatcher.DispatchRequestDelegate(this.PostRequest);
            _dispatcher.GetActionEvent += new EventDispatcher.DispatchRequestDelegate(this.GetRequest);

            // Both names come from branding only when IsBranded is true; otherwise fixed default
            // names are used. They are joined as SOFTWARE\company\product, so a branded install
            // reads its ports from a different subkey than an unbranded one.
            string companyName = Settings.GetInstance()._brandingVars.IsBranded ? Settings.GetInstance()._brandingVars.CompanyName : "Zenmevio";
            string productName = Settings.GetInstance()._brandingVars.IsBranded ? Settings.GetInstance()._brandingVars.ProductName : "Dalvonia";

            _PortRegistryPath = string.Format("SOFTWARE\\{0}\\{1}", companyName, productName);
        }
        
        /// <summary>
        /// Picks the hive by one test: LocalMachine when it holds a non-empty BackupPort under
        /// _PortRegistryPath, otherwise CurrentUser. RestorePort reads and BackupPort writes also
        /// go through this method, so they follow the same test. For example, a RestorePort stored
        /// only in LocalMachine is not found when LocalMachine has no BackupPort.
        /// </summary>
        private Microsoft.Win32.RegistryKey GetBackupPortRegistryKey()
        {
            if (String.IsNullOrEmpty(Policy.ReadRegistery(Microsoft.Win32.Registry.LocalMachine, _PortRegistryPath, "BackupPort")))
            {
                return Microsoft.Win32.Registry.CurrentUser;
            }
            return Microsoft.Win32.Registry.LocalMachine;
        }

        /// <summary>
        /// Loads both ports; a missing or empty value leaves the field's previous value in place.
        /// Convert.ToInt32 throws FormatException on non-numeric text, and RunService catches that
        /// and returns false.
        /// </summary>
        private void ReadPort()
        {
            LogToFile("Reading service ports from registry");

            string port = Policy.ReadRegistery(GetBackupPortRegistryKey(), _PortRegistryPath, "BackupPort");
            if (!string.IsNullOrEmpty(port))
            {
                _listeningPort = Convert.ToInt32(port);
            }

            // GetBackupPortRegistryKey is evaluated again here, so RestorePort is read from the
            // hive chosen by the BackupPort test.
            port = Policy.ReadRegistery(GetBackupPortRegistryKey(), _PortRegistryPath, "RestorePort");
            if (!string.IsNullOrEmpty(port))
            {
                _restorePort = Convert.ToInt32(port);
            }

            LogToFile("Listening Port: " + _listeningPort);
            LogToFile("Restore Port: " + _restorePort);
        }

        /// <summary>
        /// Writes to the hive chosen by GetBackupPortRegistryKey, so when LocalMachine has no
        /// BackupPort the new value lands in CurrentUser. The bool result comes straight from
        /// Policy.WriteToRegistry.
        /// </summary>
        private bool UpdateBackupPortInRegistry(int port)
        {
            return Policy.WriteToRegistry(GetBackupPortRegistryKey(), _PortRegistryPath, "BackupPort", port.ToString());
        }

        /// <summary>
        /// Probes the IPv4 loopback address only. A completed TCP connect means something accepts
        /// on the port and yields true; a SocketException yields false. Any other exception from
        /// Connect, such as one for a port outside the valid range, is not caught here.
        /// </summary>
        private bool IsListening(int port)
        {
            using (TcpClient tcpClient = new TcpClient())
            {
                try
                {
                    tcpClient.Connect(System.Net.IPAddress.Loopback.ToString(), port);
                }
                catch (SocketException)
                {
                    return false;
                }

                tcpClient.Close();

                return true;
            }
        }

        public bool RunService()
        {
            LogToFile("Starting WCF service");

            WebServiceHost Host = null;

            try
            {
                // The ports must be read first because all three URIs below embed _listeningPort.
                ReadPort();

                ClientCommunicator.ClientCommunicator myService = new ClientCommunicator.ClientCommunicator(_dispatcher);

                LogToFile("ClientComm object created: " + (myService != null));

                Uri httpMachine = new Uri(string.Format("http://127.0.0.1:{0}/CloudBackupService", _listeningPort));
                Uri httpIPv6Machine = new Uri(string.Format("http://[::1]:{0}/CloudBackupService", _listeningPort));
                Uri httpLocalhost = new Uri(string.Format("http://localhost:{0}/CloudBackupService", _listeningPort));

                LogToFile("Initializing service host");
                // Passing an existing object rather than a type makes the host serve every request
                // with this one ClientCommunicator instance, and so with this instance's
                // dispatcher.
                Host = new WebServiceHost(myService, new Uri[] { httpMachine });
                LogToFile("Service host initialized successfully: " + (Host != null));

                // Exact host-name comparison makes each endpoint answer only requests addressed to
                // its own host name, which is why the same loopback address is registered three
                // ways. BypassProxyOnLocal keeps local calls from going through a configured
                // proxy.
                WebHttpBinding wwwBinding = new WebHttpBinding() { HostNameComparisonMode = HostNameComparisonMode.Exact, BypassProxyOnLocal = true };

                // WebHttpBehavior is added to each endpoint so that plain HTTP GET and POST calls
                // map onto the IClientCommunicator methods.
                Host.AddServiceEndpoint(typeof(IClientCommunicator), wwwBinding, httpMachine).Behaviors.Add(new WebHttpBehavior());
                Host.AddServiceEndpoint(typeof(IClientCommunicator), wwwBinding, httpIPv6Machine).Behaviors.Add(new WebHttpBehavior());
                Host.AddServiceEndpoint(typeof(IClientCommunicator), wwwBinding, httpLocalhost).Behaviors.Add(new WebHttpBehavior());

                LogToFile("WebHTTPBehavior added successfully: True");

                // HttpGetEnabled publishes the service metadata over HTTP GET at the base address.
                ServiceMetadataBehavior mybehavior = new ServiceMetadataBehavior() { HttpGetEnabled = true };
                Host.Description.Behaviors.Add(mybehavior);

                LogToFile("HttpGetEnabled: True");

                LogToFile("Hosting service");

                Host.Open();
                LogToFile("Service hosted successfully");

                return true;
            }
            catch (Exception ex)
            {
                LogException("Failed hosting WCF service", ex);
                Host = null;
            }
            return false;
        }

        /// <summary>
        /// Handles fetch requests. Only BackupStatus and GetRestoreStatus produce a reply; any
        /// other action leaves e.Response as it arrived. When the caller asked for JSON, the XML
        /// reply is translated. If that translation throws, the exception message itself becomes
        /// the response and no error is raised.
        /// </summary>
        private void GetRequest(ClientCommunicator.WCFEventArgs e)
        {
            LogToFile("GET request received. Action: " + e.Action);

            switch (e.Action)
            {
                case CommActions.BackupStatus:
                    // Called without isoDates, so dates are sent as Windows file-time integers.
                    e.Response = GetBackupStatus();
                    break;
                case CommActions.GetRestoreStatus:
                    e.Response = GetRestoreStatus();
                    break;
            }

            if (e.MessageFormat == CommFormat.JSON)
            {
                try
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("REST GET Received response: " + e.Response);
                    e.Response = e.TranslateXML(e.Response);
                }
                catch (Exception ex)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("GET response translate exception", ex);
                    e.Response = ex.Message;
                }
            }


            LogToFile("Request Processed Successfully. Action: " + e.Action);
        }

        /// <summary>
        /// Handles invoke requests in three stages. A JSON request body is translated into XML, the
        /// handler chosen by e.Action runs, and the XML reply is translated back to JSON. Actions
        /// not listed in the switch leave e.Response unchanged.
        /// </summary>
        private void PostRequest(ClientCommunicator.WCFEventArgs e)
        {
            LogToFile("POST request received. Action: " + e.Action);

            if (e.MessageFormat == CommFormat.JSON)
            {
                try
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("REST POST Received request: " + e.Request);
                    // Every handler below parses XML, so a JSON body must be converted before
                    // dispatch. If conversion fails, the message is stored in e.Response and the
                    // exception is rethrown, so no handler runs for that request.
                    e.Request = e.TranslateJSON(e.Request);
                }
                catch (Exception ex)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("POST Request translate exception", ex);
                    e.Response = ex.Message;
                    throw ex;
                }
            }

            switch (e.Action)
            {
                case CommActions.DataSelection:
                    e.Response = this.UpdateDataSelection(e.Request);
                    break;
                case CommActions.Activation:
                    e.Response = this.ActivateDevice(e.Request);
                    break;
                case CommActions.Settings:
                    e.Response = this.UpdateSettings(e.Request);
                    break;
                case CommActions.Filters:
                    e.Response = this.UpdateFilters(e.Request);
                    break;
                case CommActions.StartBackup:
                case CommActions.PauseBackup:
                case CommActions.ResumeBackup:
                case CommActions.StartBackupNow:
                case CommActions.SetBackupPerformanceLow:
                case CommActions.SetBackupPerformanceAuto:
                case CommActions.ResumeFileCollector:
                    // The seven backup control actions share one handler, which switches on the
                    // action again; none of them reads the request body.
                    e.Response = this.ControlBackup(e.Action);
                    break;
                case CommActions.ListFiles:
                    e.Response = this.ListFiles(e.Request);
                    break;
                case CommActions.ListVersions:
                    e.Response = this.ListVersions(e.Request);
                    break;
                case CommActions.ListPendingFiles:
                    e.Response = this.ListPendingFiles(e.Request);
                    break;
                case CommActions.RestoreFiles:
                    e.Response = this.RestoreFiles(e.Request);
                    break;
                case CommActions.FinishRestore:
                    e.Response = this.FinishRestore();
                    break;
                case CommActions.AbortRestore:
                    e.Response = this.AbortRestore();
                    break;
                case CommActions.SetNetworkCredentials:
                    e.Response = this.SetNetworkCredentials(e.Request);
                    break;
            }

            // Same as the GET path: a translation failure replaces the reply with the exception
            // message instead of throwing.
            if (e.MessageFormat == CommFormat.JSON)
            {
                try
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("REST POST Received response: " + e.Response);
                    e.Response = e.TranslateXML(e.Response);
                }
                catch (Exception ex)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("POST response translate exception", ex);
                    e.Response = ex.Message;
                }
            }

            LogToFile("Request Processed Successfully. Action: " + e.Action);
        }

        /// <summary>
        /// Adjusts a status snapshot before it is reported and returns it. The activation state
        /// takes precedence over the backup manager state. Otherwise Stopping maps to Paused;
        /// Starting, Collecting and CollectionFinished map to Idle; Processing maps to Execution;
        /// any other manager state keeps the snapshot's ProgressState. The manager status is read
        /// before Settings.LoadState refreshes the activation state.
        /// </summary>
        private Forms.MainSmall.BackupStatusUI MakePretty(Forms.MainSmall.BackupStatusUI status)
        {
            //------------ Backup Manager Variables ---------------
            BackupManagerStatus enumState = DalvoniaGUI.oBackupManager.GetBackupManagerStatus();
            //-------------------------------------------------------------

            Settings.GetInstance().LoadState();

            // Until activation completes, every snapshot is reported as Activiation and all three
            // dates are set to the current time.
            if (Settings.GetInstance()._State != Settings.ActivationState.FullyActivated)
            {
                status.ProgressState = BackupProgressState.Activiation;
                status.LastBackupDate = DateTime.Now;
                status.LastDBBackupDate = DateTime.Now;
                status.NextBackupDate = DateTime.Now;
            }
            else if (enumState == BackupManagerStatus.State_Stopping)
            {
                status.ProgressState = BackupProgressState.Paused;
            }
            else if (enumState == BackupManagerStatus.State_Starting || enumState == BackupManagerStatus.State_Collecting)
            {
                status.ProgressState = BackupProgressState.Idle;
            }
            else if (enumState == BackupManagerStatus.State_CollectionFinished)
            {
                status.ProgressState = BackupProgressState.Idle;
            }
            else if (enumState == BackupManagerStatus.State_Processing)
            {
                status.ProgressState = BackupProgressState.Execution;
            }

            // For these five states the per-file fields are blanked. For example, a fully
            // activated client whose manager is in State_Processing becomes Execution above, so it
            // reports an empty file name and zero count and percentage. Any other state keeps its
            // file fields but has OnlineError forced to Success.
            if (status.ProgressState == BackupProgressState.Activiation || status.ProgressState == BackupProgressState.Paused || status.ProgressState == BackupProgressState.Execution || status.ProgressState == BackupProgressState.UnPausing || status.ProgressState == BackupProgressState.Idle)
            {
                status.FileName = "";
                status.ProgressCount = 0;
                status.FileProgressPercentage = 0;
            }
            else
            {
                status.OnlineError = DalvoniaErrorCodes.Success;
            }

            // DateTime.MinValue is earlier than anything a Windows file time can represent, so
            // ToFileTimeUtc in GetBackupStatus would throw ArgumentOutOfRangeException for it.
            // Unset dates are replaced with the current time instead.
            if (status.LastBackupDate == DateTime.MinValue)
            {
                status.LastBackupDate = DateTime.Now;
            }

            if (status.LastDBBackupDate == DateTime.MinValue)
            {
                status.LastDBBackupDate = DateTime.Now;
            }

            if (status.NextBackupDate == DateTime.MinValue)
            {
                status.NextBackupDate = DateTime.Now;
            }

            return status;
        }

        /// <summary>
        /// Builds the status reply as root/response followed by one text child per value, in a
        /// fixed order. Enum values are written as their integer values. Dates are UTC strings when
        /// isoDates is true, otherwise Windows file times.
        /// </summary>
        public string GetBackupStatus(bool isoDates = false)
        {
            //------------ Client Screen Variables ---------------
            Forms.MainSmall.BackupStatusUI _SysBackupStatus = MakePretty(DalvoniaGUI._lastBackupStatus);       //Data Used on the Small Screen
            //-------------------------------------------------------------

            XmlDocument xdoc = new XmlDocument();
            // DocumentElement is still null here, so InsertBefore with a null reference node
            // appends the declaration as the first child, ahead of the root element added next.
            XmlDeclaration xmlDecl = xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = xdoc.DocumentElement;

            xdoc.InsertBefore(xmlDecl, root);

            XmlElement element1 = xdoc.CreateElement(string.Empty, "root", string.Empty);
            xdoc.AppendChild(element1);
            XmlElement response = xdoc.CreateElement("response");
            element1.AppendChild(response);

            XmlElement node_protection_level = xdoc.CreateElement("protection_level");
            node_protection_level.InnerText = ((int)_SysBackupStatus.protectionLevel).ToString();
            response.AppendChild(node_protection_level);

            XmlElement currentFile = xdoc.CreateElement("current_file");
            // A null FileName is written as an empty element rather than being left out.
            currentFile.InnerText = _SysBackupStatus.FileName == null ? "" : _SysBackupStatus.FileName;
            response.AppendChild(currentFile);

            XmlElement currentFilePercentage = xdoc.CreateElement("current_file_percentage");
            currentFilePercentage.InnerText = _SysBackupStatus.FileProgressPercentage.ToString();
            response.AppendChild(currentFilePercentage);

            XmlElement otherFilesCount = xdoc.CreateElement("other_files_count");
            otherFilesCount.InnerText = _SysBackupStatus.ProgressCount.ToString();
            response.AppendChild(otherFilesCount);

            // The override changes only the reported value; the snapshot's own ProgressState stays
            // as MakePretty set it. An absent backup manager counts as not initializing.
            BackupProgressState prState = _SysBackupStatus.ProgressState;
            bool bxInitializing = DalvoniaGUI.oBackupManager != null ? DalvoniaGUI.oBackupManager.IsBackupInitializing() : false;
            if (BackupStarting || bxInitializing)
            {
                prState = BackupProgressState.Initializing;
            }
            XmlElement progressState = xdoc.CreateElement("progress_state");
            progressState.InnerText = ((int)prState).ToString();
            response.AppendChild(progressState);

            XmlElement totalBackedUpFiles = xdoc.CreateElement("total_backedup_count");
            totalBackedUpFiles.InnerText = ((int)_SysBackupStatus.TotalBackedUpFiles).ToString();
            response.AppendChild(totalBackedUpFiles);

            XmlElement pendingFilesCount = xdoc.CreateElement("pending_count");
            pendingFilesCount.InnerText = _SysBackupStatus.PendingFilesCount.ToString();
            response.AppendChild(pendingFilesCount);

            XmlElement uploadSpeed = xdoc.CreateElement("upload_speed");
            uploadSpeed.InnerText = _SysBackupStatus.UploadSpeed.ToString();
            response.AppendChild(uploadSpeed);

            XmlElement lastBackupDate = xdoc.CreateElement("last_backup_date");
            if (isoDates == true)
            {
                // ToUniversalTime treats an Unspecified DateTime as local time before converting.
                // The format has no fractional part, so sub-second precision is dropped.
                lastBackupDate.InnerText = _SysBackupStatus.LastBackupDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            }
            else
            {
                // ToFileTimeUtc counts 100-nanosecond intervals, so two dates one minute apart
                // differ by 600,000,000 in this field.
                lastBackupDate.InnerText = _SysBackupStatus.LastBackupDate.ToFileTimeUtc().ToString();
            }
            response.AppendChild(lastBackupDate);

            XmlElement nextBackupDate = xdoc.CreateElement("next_backup_date");
            if (isoDates == true)
            {
                nextBackupDate.InnerText = _SysBackupStatus.NextBackupDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            }
            else
            {
                nextBackupDate.InnerText = _SysBackupStatus.NextBackupDate.ToFileTimeUtc().ToString();
            }
            response.AppendChild(nextBackupDate);

            XmlElement ndTotalSpace = xdoc.CreateElement("total_space");
            // The six space values are fetched from DalvoniaGUI when the request arrives, not
            // taken from the cached status snapshot.
            ndTotalSpace.InnerText = DalvoniaGUI.GetTotalSpace().ToString();
            response.AppendChild(ndTotalSpace);

            XmlElement ndUsedSpace = xdoc.CreateElement("used_space");
            ndUsedSpace.InnerText = DalvoniaGUI.GetUsedSpace().ToString();
            response.AppendChild(ndUsedSpace);

            XmlElement ndUsedDeviceSpace = xdoc.CreateElement("used_space_device");
            ndUsedDeviceSpace.InnerText = DalvoniaGUI.GetUsedDeviceSpace().ToString();
            response.AppendChild(ndUsedDeviceSpace);

            XmlElement ndTotalSpaceCold = xdoc.CreateElement("total_space_cold");
            ndTotalSpaceCold.InnerText = DalvoniaGUI.GetTotalColdSpace().ToString();
            response.AppendChild(ndTotalSpaceCold);

            XmlElement ndUsedSpaceCold = xdoc.CreateElement("used_space_cold");
            ndUsedSpaceCold.InnerText = DalvoniaGUI.GetUsedColdSpace().ToString();
            response.AppendChild(ndUsedSpaceCold);

            XmlElement ndUsedColdDeviceSpace = xdoc.CreateElement("used_space_cold_device");
            ndUsedColdDeviceSpace.InnerText = DalvoniaGUI.GetUsedColdDeviceSpace().ToString();
            response.AppendChild(ndUsedColdDeviceSpace);

            // error_code comes last and carries the OnlineError value, which MakePretty may have
            // reset to Success.
            XmlElement error_code_node = xdoc.CreateElement("error_code");
            error_code_node.InnerText = ((int)_SysBackupStatus.OnlineError).ToString();
            response.AppendChild(error_code_node);

            // element1 is already the document's last child, so appending it again moves it to the
            // same place and leaves the output unchanged.
            xdoc.AppendChild(element1);

            return xdoc.InnerXml;
        }

        /// <summary>
        /// When a restore process is running, its own status reply is returned as is, or the
        /// failure text if forwarding fails. Otherwise a locally built Idle status is returned, so
        /// callers get a status even when no restore process exists.
        /// </summary>
        private string GetRestoreStatus()
        {
            if (DalvoniaGUI.IsRestoreRunning())
            {
                // Only Action is set. MessageFormat keeps the WCFEventArgs default, and that value
                // is what SendCommToRestoreClient puts in the format query parameter.
                WCFEventArgs e = new WCFEventArgs() { Action = CommActions.GetRestoreStatus };
                return SendCommToRestoreClient(ref e);
            }
            else
            {
                return RestoreProgress.BuildRestoreStatus(new RestoreProgress() { progressState = RestoreProgressState.Idle });
            }
        }

        /// <summary>
        /// Forwards one action to the restore process over loopback HTTP and returns the raw
        /// response body. Any failure is logged, sets e.CommException and comes back as text rather
        /// than as an exception. For example, with no RestorePort value the result is "Failed
        /// processing request: Failed reading restore port from registry".
        /// </summary>
        private string SendCommToRestoreClient(ref WCFEventArgs e)
        {
            LogToFile("Forwarding request to restore client");
            try
            {
                // The port is read on every call rather than taken from the value ReadPort loaded
                // at startup.
                string port = Policy.ReadRegistery(GetBackupPortRegistryKey(), _PortRegistryPath, "RestorePort");

                if (String.IsNullOrEmpty(port))
                {
                    throw new Exception("Failed reading restore port from registry");
                }

                _restorePort = Convert.ToInt32(port);

                // Cleared before the attempt and set only in the catch block. e is passed by ref,
                // so the caller's variable carries the outcome.
                e.CommException = false;

                WebRequest request = null;

                // Status queries go to CloudClientFetch and every other action to
                // CloudClientInvoke. Both pass the action and format as query parameters, using
                // the enum names.
                if (e.Action == CommActions.GetRestoreStatus)
                {
                    request = WebRequest.Create(string.Format("http://127.0.0.1:{0}/CloudRestoreService/CloudClientFetch?action={1}&format={2}", _restorePort, e.Action.ToString(), e.MessageFormat.ToString()));
                    request.Method = "Get";
                }
                else
                {
                    request = WebRequest.Create(string.Format("http://127.0.0.1:{0}/CloudRestoreService/CloudClientInvoke?action={1}&format={2}", _restorePort, e.Action.ToString(), e.MessageFormat.ToString()));
                    request.Method = "POST";
                    // A zero length is set first so a POST with no body still declares its size;
                    // it is replaced below when there is a body.
                    request.ContentLength = 0;

                    if (!String.IsNullOrEmpty(e.Request))
                    {
                        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                        // ContentLength must be the byte count, not the character count. For
                        // example, a 10-character request that contains one two-byte UTF-8
                        // character is sent as 11 bytes.
                        byte[] byteData = encoding.GetBytes(e.Request);

                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = byteData.Length;

                        // The request stream is closed before GetResponse, so the body is complete
                        // when the response is requested.
                        Stream postStream = request.GetRequestStream();
                        postStream.Write(byteData, 0, byteData.Length);
                        postStream.Close();
                    }
                }

                // 3,600,000 milliseconds is one hour, the longest GetResponse waits for the
                // restore process to answer.
                request.Timeout = 3600000;

                // For HTTP requests, a non-success status makes GetResponse throw WebException.
                // Error replies from the restore process therefore end up in the catch block below
                // instead of being returned.
                using (WebResponse response = request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            LogToFile("Request forwarded successfully");
                            return reader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException("Failed to forward message to backup client.", ex);
                e.CommException = true;
                return "Failed processing request: " + ex.Message;
            }
        }

        /// <summary>
        /// An empty ListResponse is created first so that, if the library call throws, the error
        /// code and message can be set on an object and formatted like a normal reply by
        /// OrganizeListDevicesResponse.
        /// </summary>
        private string ListDevices(string request)
        {
            InvisibleConfig.InvisibleListDevices.ListResponse response = new InvisibleConfig.InvisibleListDevices.ListResponse();

            try
            {
                response = new InvisibleConfig.InvisibleListDevices().ListDevices(request);
            }
            catch (Exception ex)
            {
                response.ErrorCode = DalvoniaErrorCodes.LibraryInternalError;
                response.ErrorMessage = ex.Message;
            }

            return OrganizeListDevicesResponse(response);
        }

        /// <summary>
        /// Same pattern as ListDevices: a library failure becomes LibraryInternalError with the
        /// exception message, inside a well-formed list reply.
        /// </summary>
        private string ListFiles(string request)
        {
            InvisibleConfig.InvisibleListFiles.ListResponse response = new InvisibleConfig.InvisibleListFiles.ListResponse();

            try
            {
                response = new InvisibleConfig.InvisibleListFiles().ListFiles(request);
            }
            catch (Exception ex)
            {
                response.ErrorCode = DalvoniaErrorCodes.LibraryInternalError;
                response.ErrorMessage = ex.Message;
            }

            return OrganizeListResponse(response);
        }

        /// <summary>
        /// Uses InvisibleListVersions, whose query method is also named ListFiles, and formats the
        /// result with the versions organizer.
        /// </summary>
        private string ListVersions(string request)
        {
            InvisibleConfig.InvisibleListVersions.ListResponse response = new InvisibleConfig.InvisibleListVersions.ListResponse();

            try
            {
                response = new InvisibleConfig.InvisibleListVersions().ListFiles(request);
            }
            catch (Exception ex)
            {
                response.ErrorCode = DalvoniaErrorCodes.LibraryInternalError;
                response.ErrorMessage = ex.Message;
            }

            return OrganizeListVersionsResponse(response);
        }

        /// <summary>
        /// The pending list is built from the live backup manager, and
        /// OrganizeListPendingFilesResponse adds paging fields to its reply.
        /// </summary>
        private string ListPendingFiles(string request)
        {
            InvisibleConfig.InvisibleListPendingFiles.ListResponse response = new InvisibleConfig.InvisibleListPendingFiles.ListResponse();

            try
            {
                response = new InvisibleConfig.InvisibleListPendingFiles(DalvoniaGUI.oBackupManager).ListFiles(request);
            }
            catch (Exception ex)
            {
                response.ErrorCode = DalvoniaErrorCodes.LibraryInternalError;
                response.ErrorMessage = ex.Message;
            }

            return OrganizeListPendingFilesResponse(response);
        }

        /// <summary>
        /// With no restore process running there is nothing to abort, so success is acknowledged at
        /// once. Otherwise the restore process's own reply is returned as is.
        /// </summary>
        private string AbortRestore()
        {
            if (DalvoniaGUI.IsRestoreRunning())
            {
                WCFEventArgs e = new WCFEventArgs() { Action = CommActions.AbortRestore };
                return SendCommToRestoreClient(ref e);
            }
            else
            {
                return GetAckResponse(true, "", DalvoniaErrorCodes.Success);
            }
        }

        /// <summary>
        /// Sends FinishRestore once per second until the restore process is gone or ten sends have
        /// been made. The outcome comes from a fresh running check, not from any forwarded reply.
        /// For example, if the process exits after the third send, the loop ends with wait at 3 and
        /// the ack is True with Success. If it still runs after ten sends, the ack is False with
        /// TimeOutError.
        /// </summary>
        private string FinishRestore()
        {
            if (DalvoniaGUI.IsRestoreRunning())
            {
                WCFEventArgs e = new WCFEventArgs() { Action = CommActions.FinishRestore };

                int wait = 0;
                do
                {
                    SendCommToRestoreClient(ref e);
                    Thread.Sleep(1000);
                    wait++;
                } while (DalvoniaGUI.IsRestoreRunning() && wait < 10);
                bool running = DalvoniaGUI.IsRestoreRunning();

                return GetAckResponse(!running, "", !running ? DalvoniaErrorCodes.Success : DalvoniaErrorCodes.TimeOutError);
            }
            else
            {
                return GetAckResponse(true, "", DalvoniaErrorCodes.Success);
            }
        }

        /// <summary>
        /// Turns an XML restore request into a RemoteRestoreInfo, writes it as a restore marker and
        /// launches the restore process. Validation failures return an unacknowledged reply with
        /// InvalidInput, WriteAccessDenied or FailedRestorInitiation. Any exception, such as
        /// malformed XML or a non-numeric field, returns LibraryInternalError with its message. The
        /// marker is written only after every field check has passed.
        /// </summary>
        private string RestoreFiles(string request)
        {
            try
            {
                // An existing restore process is checked with a plain text search of its status
                // reply. A progress_state equal to the numeric value of Running or Prescanning
                // blocks the new request. Any other state has the old process finished first, so a
                // new one can start.
                if (DalvoniaGUI.IsRestoreRunning())
                {
                    string restoreStatus = GetRestoreStatus();
                    if (restoreStatus.Contains(String.Format("<progress_state>{0}</progress_state>", (int)RestoreProgressState.Running)) ||
                        restoreStatus.Contains(String.Format("<progress_state>{0}</progress_state>", (int)RestoreProgressState.Prescanning)))
                    {
                        return GetAckResponse(false, "A restore operation is already running, please abort before initiating a new restore job.", DalvoniaErrorCodes.FailedRestorInitiation);
                    }
                    else
                    {
                        FinishRestore();
                    }
                }

                // For system backups, the mapped-drive list is reloaded before any path in the
                // request is examined.
                if (Settings.GetInstance().IsSystemBackup())
                {
                    Dalvonia.InvisibleConfig.InvisibleMappedDrives.GetInstance().ReloadMappedDrives(true);
                }

                XmlDocument request_xml = new XmlDocument();
                // The expected layout is root/restore with required location_type,
                // replace_options, range_restore, multi_threaded, restore_deleted and items/item
                // children. alternative_path is required only for a specific-path restore,
                // range_start and range_end only when range_restore is 1, and restore_token only
                // when source_device_id is given.
                request_xml.LoadXml(request);

                GetRemoteRestoreParams.RemoteRestoreInfo restoreInfo = new GetRemoteRestoreParams.RemoteRestoreInfo();

                XmlNode nodeLocType = request_xml.SelectSingleNode("root/restore/location_type");
                if (nodeLocType == null)
                {
                    return GetAckResponse(false, "No restore location type specified", DalvoniaErrorCodes.InvalidInput);
                }

                // Convert.ToInt32 throws on non-numeric text, which the outer catch handles. The
                // enum cast does not check that the number names a defined RestoreLocation value.
                restoreInfo.RestoreLocationType = (RestoreOptions.RestoreLocation)Convert.ToInt32(nodeLocType.InnerText);

                if (restoreInfo.RestoreLocationType == RestoreOptions.RestoreLocation.SpecificPath)
                {
                    XmlNode nodeAltPath = request_xml.SelectSingleNode("root/restore/alternative_path");
                    if (nodeAltPath == null || string.IsNullOrEmpty(nodeAltPath.InnerText))
                    {
                        return GetAckResponse(false, "No alternative restore path specified", DalvoniaErrorCodes.InvalidInput);
                    }

                    // Write access to the destination is checked before anything is recorded, so
                    // an unreachable path is rejected up front with WriteAccessDenied.
                    if (!new VerifyRestoreRequirements().IsLocationAccessible(nodeAltPath.InnerText, true))
                    {
                        return GetAckResponse(false, "Cannot access restore destination", DalvoniaErrorCodes.WriteAccessDenied);
                    }

                    // Path text from the request is passed through GHelper.ToBase64 before being
                    // stored; the same happens to restore_root, item paths and alternative names.
                    restoreInfo.AlternativePath = GHelper.ToBase64(nodeAltPath.InnerText);
                }

                XmlNode nodeReplaceOpts = request_xml.SelectSingleNode("root/restore/replace_options");
                if (nodeReplaceOpts == null || string.IsNullOrEmpty(nodeReplaceOpts.InnerText))
                {
                    return GetAckResponse(false, "No file replace option is specified", DalvoniaErrorCodes.InvalidInput);
                }

                restoreInfo.ReplaceOption = (RestoreOptions.ReplaceOptions)Convert.ToInt32(nodeReplaceOpts.InnerText);

                XmlNode nodeRangeRst = request_xml.SelectSingleNode("root/restore/range_restore");
                if (nodeRangeRst == null || string.IsNullOrEmpty(nodeRangeRst.InnerText))
                {
                    return GetAckResponse(false, "Undetermined range restore value", DalvoniaErrorCodes.InvalidInput);
                }

                // Only the exact text 1 turns a flag on; 0, true or any other value reads as
                // false. The same rule applies to multi_threaded, restore_deleted,
                // use_explicit_dates and each item's folder attribute.
                restoreInfo.RangeRestore = nodeRangeRst.InnerText == "1";

                if (restoreInfo.RangeRestore)
                {
                    XmlNode nodeRangeStart = request_xml.SelectSingleNode("root/restore/range_start");
                    if (nodeRangeStart == null || string.IsNullOrEmpty(nodeRangeStart.InnerText))
                    {
                        return GetAckResponse(false, "No range start value specified for date range restore", DalvoniaErrorCodes.InvalidInput);
                    }

                    // Range bounds are Windows file-time integers, the same form GetBackupStatus
                    // emits by default. A negative value makes FromFileTimeUtc throw and a
                    // non-numeric one makes Convert.ToInt64 throw; both end in
                    // LibraryInternalError.
                    restoreInfo.RangeStart = DateTime.FromFileTimeUtc(Convert.ToInt64(nodeRangeStart.InnerText));

                    XmlNode nodeRangeEnd = request_xml.SelectSingleNode("root/restore/range_end");
                    if (nodeRangeEnd == null || string.IsNullOrEmpty(nodeRangeEnd.InnerText))
                    {
                        return GetAckResponse(false, "No range end value specified for date range restore", DalvoniaErrorCodes.InvalidInput);
                    }

                    restoreInfo.RangeEnd = DateTime.FromFileTimeUtc(Convert.ToInt64(nodeRangeEnd.InnerText));

                    // Optional and read only for range restores. When absent, UseExplicitDates
                    // keeps whatever RemoteRestoreInfo sets by default.
                    XmlNode nodeUseExplicitDates = request_xml.SelectSingleNode("root/restore/use_explicit_dates");
                    if (nodeUseExplicitDates != null && !string.IsNullOrEmpty(nodeUseExplicitDates.InnerText))
                    {
                        restoreInfo.UseExplicitDates = nodeUseExplicitDates.InnerText == "1";
                    }
                }

                XmlNode nodeMultiThread = request_xml.SelectSingleNode("root/restore/multi_threaded");
                if (nodeMultiThread == null || string.IsNullOrEmpty(nodeMultiThread.InnerText))
                {
                    return GetAckResponse(false, "Undetermined multi-threaded option", DalvoniaErrorCodes.InvalidInput);
                }

                restoreInfo.MultiThreadedDownload = nodeMultiThread.InnerText == "1";

                XmlNode nodeDeleted = request_xml.SelectSingleNode("root/restore/restore_deleted");
                if (nodeDeleted == null || string.IsNullOrEmpty(nodeDeleted.InnerText))
                {
                    return GetAckResponse(false, "Undetermined restore deleted files option", DalvoniaErrorCodes.InvalidInput);
                }

                restoreInfo.IsRestoreDeletedFiles = nodeDeleted.InnerText == "1";

                // restore_root is optional; when absent, ParentPath is left as RemoteRestoreInfo
                // initializes it.
                XmlNode nodeParentPath = request_xml.SelectSingleNode("root/restore/restore_root");
                if (nodeParentPath != null && !string.IsNullOrEmpty(nodeParentPath.InnerText))
                {
                    restoreInfo.ParentPath = GHelper.ToBase64(nodeParentPath.InnerText);
                }

                // Items are collected leniently: an item without a non-empty path or folder
                // attribute is skipped without error. The count check after the loop is what
                // rejects a request that leaves nothing to restore.
                XmlNodeList nodeItems = request_xml.SelectNodes("root/restore/items/item");
                if (nodeItems == null)
                {
                    return GetAckResponse(false, "No files or folders are specified for restore", DalvoniaErrorCodes.InvalidInput);
                }

                foreach (XmlNode nodeItem in nodeItems)
                {
                    if (nodeItem.Attributes == null || nodeItem.Attributes.Count == 0)
                        continue;

                    if (nodeItem.Attributes["path"] == null || String.IsNullOrEmpty(nodeItem.Attributes["path"].Value))
                        continue;

                    if (nodeItem.Attributes["folder"] == null || String.IsNullOrEmpty(nodeItem.Attributes["folder"].Value))
                        continue;

                    // For example, an item with path docs/a.txt, folder 0 and version 3 becomes a
                    // file entry with FileVersion 3. Without a version attribute, FileVersion
                    // keeps its default.
                    GetRemoteRestoreParams.RemoteFileInfo file = new GetRemoteRestoreParams.RemoteFileInfo()
                    {
                        Path = GHelper.ToBase64(nodeItem.Attributes["path"].Value),
                        IsFolder = nodeItem.Attributes["folder"].Value == "1"
                    };

                    if (nodeItem.Attributes["version"] != null && !String.IsNullOrEmpty(nodeItem.Attributes["version"].Value))
                    {
                        file.FileVersion = Convert.ToInt32(nodeItem.Attributes["version"].Value);
                    }

                    // alternative_name renames files only and is ignored on folder items.
                    if (nodeItem.Attributes["alternative_name"] != null && !String.IsNullOrEmpty(nodeItem.Attributes["alternative_name"].Value) && !file.IsFolder)
                    {
                        file.AlternativeName = GHelper.ToBase64(nodeItem.Attributes["alternative_name"].Value);
                    }

                    restoreInfo.PathsToRestore.Add(file);
                }

                if (restoreInfo.PathsToRestore.Count == 0)
                {
                    return GetAckResponse(false, "No files or folders are specified for restore", DalvoniaErrorCodes.InvalidInput);
                }

                // Supplies the current machine's flags and GUID, which are copied into the restore
                // request below.
                MachineInfo currMachine = new MachineInfo();
                currMachine.bloadMachineInfoFromDisk();

                // Both identifiers are trimmed, so a whitespace-only value counts as absent.
                XmlNode nodeSourceGUID = request_xml.SelectSingleNode("root/restore/source_device_id");
                if (nodeSourceGUID != null && !string.IsNullOrEmpty(nodeSourceGUID.InnerText.Trim()))
                {
                    restoreInfo.SourceMachineGUID = nodeSourceGUID.InnerText.Trim();
                }

                XmlNode nodeRestoreToken = request_xml.SelectSingleNode("root/restore/restore_token");
                if (nodeRestoreToken != null && !string.IsNullOrEmpty(nodeRestoreToken.InnerText.Trim()))
                {
                    restoreInfo.RestoreToken = nodeRestoreToken.InnerText.Trim();
                }

                // A restore from another device, marked by a source_device_id, must carry a
                // restore_token. A same-device restore needs neither.
                if (String.IsNullOrEmpty(restoreInfo.RestoreToken) && !String.IsNullOrEmpty(restoreInfo.SourceMachineGUID))
                {
                    return GetAckResponse(false, "Please specify a valid restore token to restore from a different device", DalvoniaErrorCodes.InvalidInput);
                }

                restoreInfo.MachineFlags = (int)currMachine.Flags;
                restoreInfo.MachineGUID = currMachine.MachineGUID;

                // Order matters here. The marker holding all parameters is written before the
                // restore process is started with the -RR argument, so the marker exists when the
                // process starts.
                GetRemoteRestoreParams.CreateRemoteRestoreMarker(restoreInfo);

                DalvoniaGUI.StartRestore(false, false, false, false, "-RR");

                // A True acknowledgement only means a restore process was seen running within the
                // polling window, not that any file was restored.
                bool success = CheckRestoreClient();

                return GetAckResponse(success, "", success ? DalvoniaErrorCodes.Success : DalvoniaErrorCodes.FailedRestorInitiation);
            }
            catch (Exception ex)
            {
                return GetAckResponse(false, ex.Message, DalvoniaErrorCodes.LibraryInternalError);
            }
        }

        /// <summary>
        /// Replaces the stored network-share credentials with those in root/drives/drive. A drive
        /// without a non-empty uri, username or password attribute is skipped. Passwords arrive as
        /// Base64 RSA ciphertext and are decrypted with a private key from dpk.enc. Any exception,
        /// including a bad key file or bad ciphertext, stops the whole request before anything is
        /// saved and returns LibraryInternalError.
        /// </summary>
        private string SetNetworkCredentials(string request)
        {
            try
            {
                XmlDocument request_xml = new XmlDocument();
                request_xml.LoadXml(request);

                XmlNodeList nodeDrives = request_xml.SelectNodes("root/drives/drive");
                if (nodeDrives == null)
                {
                    return GetAckResponse(false, "No drives are specified", DalvoniaErrorCodes.InvalidInput);
                }

                List<NetworkCredentialsManager.NetCreds> credentials = new List<NetworkCredentialsManager.NetCreds>();

                foreach (XmlNode nodeDrive in nodeDrives)
                {
                    // Created before the checks, so a skipped drive simply discards it.
                    NetworkCredentialsManager.NetCreds cred = new NetworkCredentialsManager.NetCreds();

                    if (nodeDrive.Attributes == null || nodeDrive.Attributes.Count == 0)
                        continue;

                    if (nodeDrive.Attributes["uri"] == null || String.IsNullOrEmpty(nodeDrive.Attributes["uri"].Value))
                        continue;
                    else
                        cred.URI = nodeDrive.Attributes["uri"].Value.Trim();

                    if (nodeDrive.Attributes["username"] == null || String.IsNullOrEmpty(nodeDrive.Attributes["username"].Value))
                        continue;
                    else
                        cred.Username = nodeDrive.Attributes["username"].Value.Trim();

                    if (nodeDrive.Attributes["password"] == null || String.IsNullOrEmpty(nodeDrive.Attributes["password"].Value))
                        continue;
                    else
                    {
                        // The key file is loaded again for each drive that has a password. It
                        // comes from the application base directory and is opened with
                        // Settings._DK.
                        string strPrivKeyPath = string.Empty;

                        try
                        {
                            Settings.LoadSecureFile(
                                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dpk.enc"),
                                Settings.GetInstance()._DK, ref strPrivKeyPath);

                        }
                        catch (Exception ex_)
                        {
                            // Wrapping the failure makes the reply's error element read "Failed
                            // reading DPK", because the outer catch reports ex.Message.
                            throw new Exception("Failed reading DPK", ex_);
                        }

                        RSACryptoServiceProvider provEncryptor = new RSACryptoServiceProvider();
                        // FromXmlString parses RSA key XML, so the text loaded into strPrivKeyPath
                        // is used here as key content, not as a file path.
                        provEncryptor.FromXmlString(strPrivKeyPath);

                        byte[] ciphered64 = Convert.FromBase64String(nodeDrive.Attributes["password"].Value.Trim());
                        // Passing false to Decrypt selects PKCS#1 v1.5 padding, so the sender must
                        // encrypt the same way. A Base64 or padding error throws and fails the
                        // whole request.
                        byte[] deciphered = provEncryptor.Decrypt(ciphered64, false);
                        string decDecipheredData = Encoding.UTF8.GetString(deciphered);

                        cred.Password = decDecipheredData;
                    }

                    // domain is optional. When present it is trimmed, so an empty attribute gives
                    // an empty domain rather than none.
                    if (nodeDrive.Attributes["domain"] != null)
                        cred.Domain = nodeDrive.Attributes["domain"].Value.Trim();

                    credentials.Add(cred);
                }

                // The list is saved even when every drive was skipped, and the manager then
                // reloads what was saved.
                NetworkCredentialsManager.Instance.SaveCredentials(credentials);

                NetworkCredentialsManager.Instance.ReloadCredentials();

                return GetAckResponse(true, "", DalvoniaErrorCodes.Success);
            }
            catch (Exception ex)
            {
                return GetAckResponse(false, ex.Message, DalvoniaErrorCodes.LibraryInternalError);
            }
        }

        /// <summary>
        /// Polls whether the restore process is running and returns true at the first positive
        /// check. wait is compared before it is incremented, so the loop makes up to eleven checks
        /// with a one-second sleep after each. A start that never shows up therefore costs about
        /// eleven seconds.
        /// </summary>
        private bool CheckRestoreClient()
        {
            int wait = 0;
            bool success = false;
            do
            {
                success = DalvoniaGUI.IsRestoreRunning();
                if (success)
                {
                    break;
                }
                Thread.Sleep(1000);
            } while (wait++ < 10);

            return success;
        }

        /// <summary>
        /// Wraps a file-list reply as root with error_code and error, followed by the items. If
        /// ItemsXML has a /root/items element, each such element is imported into the new document,
        /// because a node from another XmlDocument cannot be appended directly. Otherwise all of
        /// ItemsXML is inserted as a fragment. ItemsXML must be well-formed, since LoadXml throws
        /// before either branch runs. Unlike ack replies, there is no response wrapper.
        /// </summary>
        private string OrganizeListResponse(InvisibleConfig.InvisibleListFiles.ListResponse response)
        {
            XmlDocument Xdoc = new XmlDocument();
            XmlDeclaration xmlDecl = Xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = Xdoc.DocumentElement;
            Xdoc.InsertBefore(xmlDecl, root);
            XmlElement element1 = Xdoc.CreateElement(string.Empty, "root", string.Empty);
            Xdoc.AppendChild(element1);

            XmlElement error_code_node = Xdoc.CreateElement("error_code");
            error_code_node.InnerText = ((int)response.ErrorCode).ToString();
            element1.AppendChild(error_code_node);

            XmlElement error_node = Xdoc.CreateElement("error");
            error_node.InnerText = response.ErrorMessage;
            element1.AppendChild(error_node);

            if (!string.IsNullOrEmpty(response.ItemsXML))
            {
                XmlDocument responseXmlDoc = new XmlDocument();
                responseXmlDoc.LoadXml(response.ItemsXML);

                // For example, ItemsXML of <root><items><item/></items></root> yields root with
                // error_code, error and then the imported items element with its item child.
                if (responseXmlDoc.SelectSingleNode("/root/items") != null)
                {
                    foreach (XmlNode nodeItem in responseXmlDoc.SelectNodes("/root/items"))
                    {
                        XmlNode importNode = Xdoc.ImportNode(nodeItem, true);
                        element1.AppendChild(importNode);
                    }
                }
                else
                {
                    XmlDocumentFragment docFrag = Xdoc.CreateDocumentFragment();
                    docFrag.InnerXml = response.ItemsXML;
                    element1.AppendChild(docFrag);
                }
            }

            return Xdoc.InnerXml;
        }

        /// <summary>
        /// Same layout as OrganizeListResponse, but the element copied out of ItemsXML is
        /// /root/devices.
        /// </summary>
        private string OrganizeListDevicesResponse(InvisibleConfig.InvisibleListDevices.ListResponse response)
        {
            XmlDocument Xdoc = new XmlDocument();
            XmlDeclaration xmlDecl = Xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = Xdoc.DocumentElement;
            Xdoc.InsertBefore(xmlDecl, root);
            XmlElement element1 = Xdoc.CreateElement(string.Empty, "root", string.Empty);
            Xdoc.AppendChild(element1);

            XmlElement error_code_node = Xdoc.CreateElement("error_code");
            error_code_node.InnerText = ((int)response.ErrorCode).ToString();
            element1.AppendChild(error_code_node);

            XmlElement error_node = Xdoc.CreateElement("error");
            error_node.InnerText = response.ErrorMessage;
            element1.AppendChild(error_node);

            if (!string.IsNullOrEmpty(response.ItemsXML))
            {
                XmlDocument responseXmlDoc = new XmlDocument();
                responseXmlDoc.LoadXml(response.ItemsXML);

                if (responseXmlDoc.SelectSingleNode("/root/devices") != null)
                {
                    foreach (XmlNode nodeItem in responseXmlDoc.SelectNodes("/root/devices"))
                    {
                        XmlNode importNode = Xdoc.ImportNode(nodeItem, true);
                        element1.AppendChild(importNode);
                    }
                }
                else
                {
                    XmlDocumentFragment docFrag = Xdoc.CreateDocumentFragment();
                    docFrag.InnerXml = response.ItemsXML;
                    element1.AppendChild(docFrag);
                }
            }

            return Xdoc.InnerXml;
        }

        /// <summary>
        /// Same layout as OrganizeListResponse, copying /root/versions elements instead.
        /// </summary>
        private string OrganizeListVersionsResponse(InvisibleConfig.InvisibleListVersions.ListResponse response)
        {
            XmlDocument Xdoc = new XmlDocument();
            XmlDeclaration xmlDecl = Xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = Xdoc.DocumentElement;
            Xdoc.InsertBefore(xmlDecl, root);
            XmlElement element1 = Xdoc.CreateElement(string.Empty, "root", string.Empty);
            Xdoc.AppendChild(element1);

            XmlElement error_code_node = Xdoc.CreateElement("error_code");
            error_code_node.InnerText = ((int)response.ErrorCode).ToString();
            element1.AppendChild(error_code_node);

            XmlElement error_node = Xdoc.CreateElement("error");
            error_node.InnerText = response.ErrorMessage;
            element1.AppendChild(error_node);

            if (!string.IsNullOrEmpty(response.ItemsXML))
            {
                XmlDocument responseXmlDoc = new XmlDocument();
                responseXmlDoc.LoadXml(response.ItemsXML);

                if (responseXmlDoc.SelectSingleNode("/root/versions") != null)
                {
                    foreach (XmlNode nodeItem in responseXmlDoc.SelectNodes("/root/versions"))
                    {
                        XmlNode importNode = Xdoc.ImportNode(nodeItem, true);
                        element1.AppendChild(importNode);
                    }
                }
                else
                {
                    XmlDocumentFragment docFrag = Xdoc.CreateDocumentFragment();
                    docFrag.InnerXml = response.ItemsXML;
                    element1.AppendChild(docFrag);
                }
            }

            return Xdoc.InnerXml;
        }

        /// <summary>
        /// Same layout as OrganizeListResponse, plus two paging fields copied from ItemsXML
        /// whenever it is non-empty.
        /// </summary>
        private string OrganizeListPendingFilesResponse(InvisibleConfig.InvisibleListPendingFiles.ListResponse response)
        {
            XmlDocument Xdoc = new XmlDocument();
            XmlDeclaration xmlDecl = Xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = Xdoc.DocumentElement;
            Xdoc.InsertBefore(xmlDecl, root);
            XmlElement element1 = Xdoc.CreateElement(string.Empty, "root", string.Empty);
            Xdoc.AppendChild(element1);

            XmlElement error_code_node = Xdoc.CreateElement("error_code");
            error_code_node.InnerText = ((int)response.ErrorCode).ToString();
            element1.AppendChild(error_code_node);

            XmlElement error_node = Xdoc.CreateElement("error");
            error_node.InnerText = response.ErrorMessage;
            element1.AppendChild(error_node);

            if (!string.IsNullOrEmpty(response.ItemsXML))
            {
                XmlDocument responseXmlDoc = new XmlDocument();
                responseXmlDoc.LoadXml(response.ItemsXML);

                if (responseXmlDoc.SelectSingleNode("/root/items") != null)
                {
                    foreach (XmlNode nodeItem in responseXmlDoc.SelectNodes("/root/items"))
                    {
                        XmlNode importNode = Xdoc.ImportNode(nodeItem, true);
                        element1.AppendChild(importNode);
                    }
                }
                else
                {
                    XmlDocumentFragment docFrag = Xdoc.CreateDocumentFragment();
                    docFrag.InnerXml = response.ItemsXML;
                    element1.AppendChild(docFrag);
                }

                // ItemsXML must contain root/Marker and root/IsThereMore whenever it is non-empty.
                // SelectSingleNode returns null for a missing node, and reading InnerText from
                // null throws. The values are copied unchanged under the lower-case names marker
                // and is_there_more.
                XmlElement markerNode = Xdoc.CreateElement("marker");
                markerNode.InnerText = responseXmlDoc.SelectSingleNode("root/Marker").InnerText;
                element1.AppendChild(markerNode);

                XmlElement isThereMoreNode = Xdoc.CreateElement("is_there_more");
                isThereMoreNode.InnerText = responseXmlDoc.SelectSingleNode("root/IsThereMore").InnerText;
                element1.AppendChild(isThereMoreNode);
            }

            return Xdoc.InnerXml;
        }

        /// <summary>
        /// Runs one backup control action and acknowledges it. Only a fully activated client is
        /// served, judged by the activation state Settings already holds, without reloading it.
        /// Pause, resume, scanner restart and start-now run on new threads and are acknowledged as
        /// soon as the thread starts, so True means started rather than finished. The performance
        /// modes and StartBackup run inline and report their own result.
        /// </summary>
        private string ControlBackup(CommActions action)
        {
            bool success = false;
            string error = "";
            DalvoniaErrorCodes dalvoniaError = DalvoniaErrorCodes.Success;

            if (Settings.GetInstance()._State != Settings.ActivationState.FullyActivated)
            {
                return GetAckResponse(false, "Backup Not Activated", DalvoniaErrorCodes.WriteAccessDenied);
            }

            try
            {
                switch (action)
                {
                    case CommActions.PauseBackup:
                        // The thread lets the request return without waiting for the tray.
                        // PauseBackup passes true and ResumeBackup passes false to the same tray
                        // call.
                        Thread pauseResume = new Thread(new ThreadStart(delegate
                        {
                            DalvoniaGUI.sysTray.PauseResumeForce(true);
                        }));
                        pauseResume.Start();
                        success = true;
                        break;

                    case CommActions.ResumeBackup:
                        Thread resumeActivity = new Thread(new ThreadStart(delegate
                        {
                            DalvoniaGUI.sysTray.PauseResumeForce(false);
                        }));
                        resumeActivity.Start();
                        success = true;
                        break;

                    case CommActions.ResumeFileCollector:
                        Thread resumeScanner = new Thread(new ThreadStart(delegate
                            {
                                // Holds the shared lock so a scanner restart never overlaps a
                                // start-now run. A failure is only logged, because the request has
                                // already been acknowledged.
                                lock (_backupStartLock)
                                {
                                    try
                                    {
                                        DalvoniaGUI.oBackupManager.RestartScanner();
                                    }
                                    catch (Exception ex)
                                    {
                                        Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Failed restarting file scanner: ", ex);
                                    }
                                }
                            }));
                        resumeScanner.Start();
                        success = true;
                        break;

                    case CommActions.StartBackupNow:
                        Thread startBackup = new Thread(new ThreadStart(delegate
                        {
                            lock (_backupStartLock)
                            {
                                // bStarting records whether this thread raised the flag, so only
                                // the thread that set BackupStarting clears it. If the flag was
                                // already true, this run leaves it for whoever set it.
                                bool bStarting = false;
                                try
                                {
                                    if(!BackupStarting)
                                    {
                                        BackupStarting = true;
                                        bStarting = true;
                                        DalvoniaGUI.sysTray.StartStateResetTimer();
                                    }

                                    // The stored pause-state file is removed before OnRunNow, so
                                    // no pause state stays on disk when the run is triggered. Any
                                    // exception here is swallowed, and the flag is still cleared
                                    // below.
                                    ZetaLongPaths.ZlpIOHelper.DeleteFile(Settings.GetInstance()._DalvoniaPaths.PauseStateFile);
                                    DalvoniaGUI.sysTray.OnRunNow(this, null);
                                }
                                catch (Exception)
                                {
                                }

                                // BackupStarting stays true for the whole OnRunNow call, which is
                                // the window in which GetBackupStatus reports Initializing.
                                if (bStarting)
                                {
                                    BackupStarting = false;
                                }
                            }
                        }));
                        startBackup.Start();
                        success = true;
                        break;

                    case CommActions.SetBackupPerformanceLow:
                        // The CPU mode calls return their result directly, so a False ack here
                        // comes from the tray call's own result rather than from an exception.
                        success = DalvoniaGUI.sysTray.SetCPUMode(eunmCPUMode.elowestCPUMode);
                        break;

                    case CommActions.SetBackupPerformanceAuto:
                        success = DalvoniaGUI.sysTray.SetCPUMode(eunmCPUMode.enormalCPUMode);
                        break;

                    case CommActions.StartBackup:
                        // StartBackup restarts backup synchronously with all three flags false and
                        // reports that call's result.
                        success = DalvoniaGUI.RestartBackup(false, false, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                dalvoniaError = DalvoniaErrorCodes.LibraryInternalError;
            }

            return GetAckResponse(success, error, dalvoniaError);
        }

        /// <summary>
        /// Clears the start flag from outside the worker thread, without taking _backupStartLock.
        /// </summary>
        public static void ResetState()
        {
            BackupStarting = false;
        }

        /// <summary>
        /// Builds the common acknowledgement reply. For example, GetAckResponse(false, "No drives
        /// are specified", InvalidInput) yields root/response with acknowledged False, error set to
        /// that text and error_code set to InvalidInput's integer value. bool.ToString gives
        /// capitalized True or False.
        /// </summary>
        private string GetAckResponse(bool success, string err, DalvoniaErrorCodes code)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration children = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement documentElement = xmldoc.DocumentElement;
            xmldoc.InsertBefore(children, documentElement);
            XmlElement node = xmldoc.CreateElement(string.Empty, "root", string.Empty);
            xmldoc.AppendChild(node);
            XmlElement newChild = xmldoc.CreateElement("response");
            node.AppendChild(newChild);
            XmlElement xElement2 = xmldoc.CreateElement("acknowledged");
            xElement2.InnerText = success.ToString();
            newChild.AppendChild(xElement2);
            XmlElement xElement3 = xmldoc.CreateElement("error");
            xElement3.InnerText = err;
            newChild.AppendChild(xElement3);
            XmlElement xElement4 = xmldoc.CreateElement("error_code");
            xElement4.InnerText = ((int)code).ToString();
            newChild.AppendChild(xElement4);
            xmldoc.AppendChild(node);

            return xmldoc.InnerXml;
        }

        /// <summary>
        /// Activation reply with device_id added, in the order acknowledged, device_id, error_code,
        /// error. An empty err falls back to the enum name, so a successful activation reports
        /// Success as its error text.
        /// </summary>
        private string GetActivationResponse(bool success, DalvoniaErrorCodes errorCode, string err, string machineId)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration children = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement documentElement = xmldoc.DocumentElement;
            xmldoc.InsertBefore(children, documentElement);
            XmlElement node = xmldoc.CreateElement(string.Empty, "root", string.Empty);
            xmldoc.AppendChild(node);
            XmlElement newChild = xmldoc.CreateElement("response");
            node.AppendChild(newChild);
            XmlElement xElement2 = xmldoc.CreateElement("acknowledged");
            xElement2.InnerText = success.ToString();
            newChild.AppendChild(xElement2);
            XmlElement xElement21 = xmldoc.CreateElement("device_id");
            xElement21.InnerText = machineId;
            newChild.AppendChild(xElement21);
            XmlElement xElement3 = xmldoc.CreateElement("error_code");
            xElement3.InnerText = ((int)errorCode).ToString();
            newChild.AppendChild(xElement3);
            XmlElement xElement4 = xmldoc.CreateElement("error");
            xElement4.InnerText = String.IsNullOrEmpty(err) ? errorCode.ToString() : err;
            newChild.AppendChild(xElement4);
            xmldoc.AppendChild(node);

            return xmldoc.InnerXml;
        }

        /// <summary>
        /// Applies a new data selection. If the selection differs from the current one and was
        /// applied, backup restarts on a background thread. The reply is True with Success or False
        /// with InvalidInput; an exception also gives False, with its message.
        /// </summary>
        private string UpdateDataSelection(string RequestString)
        {
            bool success = false;
            bool mustRestart = false;
            string error = "";

            try
            {
                Dalvonia.InvisibleConfig.InvisibleDataSelection invDataSelection = new Dalvonia.InvisibleConfig.InvisibleDataSelection();

                // Compared before ApplySelections runs, so the comparison sees the selection in
                // effect before this request. Any result other than PolicyErrors.Success counts as
                // a change.
                if (invDataSelection.CompareSelections(RequestString) != PolicyErrors.Success)
                {
                    mustRestart = true;
                }

                bool bShouldRunNow = false;

                success = invDataSelection.ApplySelections(RequestString, ref bShouldRunNow);

                if (success && mustRestart)
                {
                    // The closure reads bShouldRunNow after ApplySelections has set it. The
                    // restart runs off the request thread, so the reply is not delayed by it.
                    Thread thread = new Thread(new ThreadStart(delegate
                        {
                            DalvoniaGUI.RestartBackup(bShouldRunNow, true);
                        }));

                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return GetAckResponse(success, error, (success ? DalvoniaErrorCodes.Success : DalvoniaErrorCodes.InvalidInput));
        }

        /// <summary>
        /// Like UpdateDataSelection, except that ApplySettings itself reports through
        /// requiresBackupRestart whether a restart is needed.
        /// </summary>
        private string UpdateSettings(string RequestString)
        {
            bool success = false;
            string error = "";

            try
            {
                Dalvonia.InvisibleConfig.InvisibleSettings invSettings = new Dalvonia.InvisibleConfig.InvisibleSettings();

                bool requiresBackupRestart = false;

                bool bShouldRunNow = false;

                success = invSettings.ApplySettings(RequestString, ref requiresBackupRestart, ref bShouldRunNow);

                if (success && requiresBackupRestart)
                {
                    Thread thread = new Thread(new ThreadStart(delegate
                        {
                            DalvoniaGUI.RestartBackup(bShouldRunNow, true);
                        }));

                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return GetAckResponse(success, error, (success ? DalvoniaErrorCodes.Success : DalvoniaErrorCodes.InvalidInput));
        }

        /// <summary>
        /// Same flow as UpdateSettings, with ApplyFilters deciding whether backup must restart.
        /// </summary>
        private string UpdateFilters(string RequestString)
        {
            bool success = false;
            string error = "";

            try
            {
                Dalvonia.InvisibleConfig.InvisibleFilters invFilters = new Dalvonia.InvisibleConfig.InvisibleFilters();

                bool requiresBackupRestart = false;
                bool bShouldRunNow = false;

                success = invFilters.ApplyFilters(RequestString, ref requiresBackupRestart, ref bShouldRunNow);

                if (success && requiresBackupRestart)
                {
                    Thread thread = new Thread(new ThreadStart(delegate
                        {
                            DalvoniaGUI.RestartBackup(bShouldRunNow, true);
                        }));

                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return GetAckResponse(success, error, (success ? DalvoniaErrorCodes.Success : DalvoniaErrorCodes.InvalidInput));
        }

        /// <summary>
        /// Writes the milestone only for a successful activation; any other code does nothing.
        /// </summary>
        private void DoneActivation(DalvoniaErrorCodes errorCode)
        {
            if (errorCode == DalvoniaErrorCodes.Success)
            {
                // Register easy_button event in the STATISTICS for CoF
                ActivationManager.WriteCOFMileStone();
            }
        }
        /// <summary>
        /// Records the account email as the Email value of an uninstall entry under LocalMachine,
        /// creating the subkey when it is missing. It returns without writing on a Mac, when
        /// machine info cannot be loaded, or when the email is empty. Registry errors such as
        /// missing write rights are logged, not thrown.
        /// </summary>
        private void SaveRegistrationEmailInRegistry()
        {
            if (Platform.IsMacRunning())
            {
                return;
            }

            MachineInfo machineInfo = new MachineInfo();
            if (!machineInfo.bloadMachineInfoFromDisk())
            {
                return;
            }

            string accountEmail = machineInfo.AccountEmail;
            if (String.IsNullOrEmpty(accountEmail))
            {
                return;
            }

            Settings settings = Settings.GetInstance();

            {
                String uninstKeyPath = "Dalvonia2";

                try
                {
                    Microsoft.Win32.RegistryKey mykey;
                    Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

                    mykey = localMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + uninstKeyPath, true);
                    if (mykey == null)
                    {
                        mykey = localMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + uninstKeyPath);
                        if (mykey == null)
                        {
                            Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogError("Failed creating uninstall key in registry");
                            return;
                        }
                    }

                    try
                    {
                        // RegistryKey.DeleteValue throws when the value does not exist, and that
                        // exception is swallowed. SetValue below writes the new email either way.
                        mykey.DeleteValue("Email");
                    }
                    catch (Exception)
                    {

                    }
                    mykey.SetValue("Email", accountEmail);

                    if (mykey != null)
                    {
                        mykey.Close();
                    }
                }
                catch (Exception ex)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Exception while saving email in registry");
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogException("Exception Message: ", ex);
                }
            }

        }

        /// <summary>
        /// Activates this device from the request. An already activated device is refused with
        /// AlreadyActivated and its stored GUID. On Success the client reloads its configuration,
        /// marks itself fully activated, applies post-activation settings and restarts backup.
        /// device_id is filled only on that path. Any exception becomes LibraryInternalError with
        /// its message.
        /// </summary>
        private string ActivateDevice(string RequestString)
        {
            // The state is reloaded before the check, so the check uses the stored state rather
            // than an older copy in memory.
            Settings.GetInstance().LoadState();

            if (Settings.GetInstance()._State == Settings.ActivationState.FullyActivated)
            {
                MachineInfo machineInfo = new MachineInfo();
                machineInfo.bloadMachineInfoFromDisk();

                return GetActivationResponse(false, DalvoniaErrorCodes.AlreadyActivated, "Backup is already activated for this device", machineInfo.MachineGUID);
            }

            bool success = false;
            string error = "";
            DalvoniaErrorCodes iActivationErrorCode = DalvoniaErrorCodes.Success;
            string machineGUID = "";

            try
            {
                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Begin adtivating machine");

                iActivationErrorCode = new InvisibleConfig.InvisibleActivation().ActivateMachine(RequestString);

                Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Activation completed with error: " + iActivationErrorCode);

                success = (iActivationErrorCode == DalvoniaErrorCodes.Success);

                if (success)
                {
                    Dalvonia.CommonTypes.CoreStaticMembers.ologger.LogToFile("Activation succeeded, setting state to fully activated");

                    //--------------------------------
                    // Set State to Live !
                    //--------------------------------
                    Settings zsettings = Settings.GetInstance();

                    // Configuration is reloaded before the state changes, so FullyActivated is set
                    // on freshly loaded settings.
                    zsettings.LoadConfigXML(null, false, false);

                    zsettings.LoadState();
                    zsettings.SetState(Settings.ActivationState.FullyActivated);

                    // Temporary credentials are deleted once activation succeeds; a failure to
                    // delete them is ignored.
                    if (ZetaLongPaths.ZlpIOHelper.FileExists(zsettings._DalvoniaPaths.TempCredentialsPath))
                    {
                        try
                        {
                            ZetaLongPaths.ZlpIOHelper.DeleteFile(zsettings._DalvoniaPaths.TempCredentialsPath);
                        }
                        catch (Exception)
                        { 
                        }
                    }

                    SaveRegistrationEmailInRegistry();

                    DoneActivation(DalvoniaErrorCodes.Success);

                    if (Settings.GetInstance().IsServerMode() == true)
                    {
                        // Only in server mode is an activation lock file written, through
                        // SaveSecureFile with Settings._SK.
                        Settings.SaveSecureFile(Settings.GetInstance().GetServerActivationLockPath(), Settings.GetInstance()._SK, "ZXSRV655R76SS");
                    }

                    // check Settings FullActivateonload & do post activity:
                    DalvoniaGUI.GetUserMachinesInfo();
                    // Get the current Global User Flags
                    DalvoniaGUI.GetUserFlags();

                    // Check the policy file if there is already a set passcode or an uninstall lock:
                    // Activate the passcode based on the value in the registry:
                    if (ZetaLongPaths.ZlpIOHelper.FileExists(Settings.GetInstance()._DalvoniaPaths.PolicyXMLPath))
                    {
                        // The Policy file exists
                        try
                        {
                            XmlDocument _PolicyDocument = new XmlDocument();
                            _PolicyDocument.Load(Settings.GetInstance()._DalvoniaPaths.PolicyXMLPath);

                            // The passcode is changed only when both nodes exist.
                            // EnableClientPasscode of 1 with a non-empty ClientPasscode creates
                            // the entry; any other combination removes it.
                            XmlNode passcode_node = _PolicyDocument.SelectSingleNode("Policy/Settings/EnableClientPasscode");
                            XmlNode passcode_value_node = _PolicyDocument.SelectSingleNode("Policy/Settings/ClientPasscode");

                            if (passcode_node != null && passcode_value_node != null)
                            {
                                bool enablePasscode = passcode_node.InnerText == "1";
                                string sPasscode = passcode_value_node.InnerText;

                                if (enablePasscode && !string.IsNullOrEmpty(sPasscode))
                                {
                                    Policy.CreatePassCodeEntry(sPasscode, false);
                                }
                                else
                                {
                                    Policy.RemovePassCodeEntry();
                                }
                            }

                            // Check uninstall lock
                            XmlNode uninstall_node = _PolicyDocument.SelectSingleNode("Policy/Settings/EnableUninstallingDalvonia");
                            // EnableUninstallingDalvonia of 1 removes the uninstall lock, and any
                            // other value creates it. An exception while reading the policy is
                            // ignored, so activation still completes.
                            if (uninstall_node != null)
                            {
                                if (uninstall_node.InnerText == "1")
                                {
                                    Policy.RemoveUninstallLock();
                                }
                                else
                                {
                                    Policy.CreateUninstallLock();
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // now abort backup, refresh dalvonia config, start scanner:
                    DalvoniaGUI.oBackupManager.vAbortbackup();     // following post-activation initiation backup will start with the activated config
                    CoreStaticMembers.oSettings.nLoadGlobalSettings("MainLog.txt", false);
                    DalvoniaGUI.oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.eAutoManual);

                    // The GUID is read only after activation. If machine info cannot be loaded,
                    // device_id is empty in the reply.
                    MachineInfo machineInfo = new MachineInfo();
                    if (machineInfo.bloadMachineInfoFromDisk())
                    {
                        machineGUID = machineInfo.MachineGUID;
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                iActivationErrorCode = DalvoniaErrorCodes.LibraryInternalError;
            }

            return GetActivationResponse(success, iActivationErrorCode, error, machineGUID);
        }
    }
}
