/*
 * Makes sure a Windows service is installed and running, working on a background thread.
 * CheckServiceInstallationStatus starts DoCheckService, which reads the service's display name
 * from service.config beside the executable and looks the service up by that name. If the service
 * is absent, it runs the configured executable with "--install" and looks again. Once the service
 * is found, tryStartService polls it and starts it until it reports running or start-pending.
 * Problems are logged through DalvoniaGUI rather than reported to the caller.
 */
using System;
using System.Threading;
using System.ServiceProcess;
using System.Xml;

namespace Dalvonia.ServiceCheck
{
    class ServiceInstallationCheck
    {

        #region Constructur and Destructor

        public ServiceInstallationCheck()
        {
        }

        #endregion


        #region Main Function


        public void CheckServiceInstallationStatus() 
        {         

            //Start thread to do the service check
            Thread CheckServiceStatusThread = new Thread(DoCheckService);
            // Returns at once and keeps no reference to the thread, so callers cannot wait on or
            // observe the outcome.
            CheckServiceStatusThread.Start();
            

        }


        #endregion

        private void DoCheckService()
        {         
            const string fileName = "service.config";
            const string displayNameXPath = "root/displayname";

            // Resolved against the application base directory, not the current working directory.
            string path = ZetaLongPaths.ZlpPathHelper.Combine(System.AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!ZetaLongPaths.ZlpIOHelper.FileExists(path))
            {
                DalvoniaGUI.LogError(string.Format("Could not find service.config file in: {0}", path));
                return;
            }

            var xdoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            xdoc.XmlResolver = null;
            try
            {
                xdoc.Load(path);
            }
            catch (Exception ex)
            {
                DalvoniaGUI.LogException("Could not load service.config", ex);
                return;
            }
            // Expects the display name as the text of a displayname element directly under a root
            // element named root.
            var node = xdoc.SelectSingleNode(displayNameXPath);
            if (node == null)
            {
                DalvoniaGUI.LogError("Could not find display name node in service.config");
                return;
            }

            string displayName = node.InnerText;
            if (string.IsNullOrEmpty(displayName))
            {
                DalvoniaGUI.LogError("Service.config has no display name");
                return;
            }

            ServiceController service = null;

            //Check if service is installed, if not try and install it
            if (!IsServiceInstalled(displayName, out service))
            {
                const int TryLimit = 5;
                const int SleepTimeBetweenTries = 5000;

                int TryCounter = 0;
                bool bSuccess = false;

                // The post-increment lets the loop run with TryCounter 0 through 5, so there are
                // up to six install rounds. Each failed round is followed by five seconds of
                // sleep.
                while (!bSuccess && TryCounter++ <= TryLimit)
                {
                    if (InstallService()) 
                    {
                        service = null;
                        // Looked up again because a true InstallService only means the installer
                        // ran to exit. Its exit code is not read, so the service list decides
                        // success.
                        bSuccess = IsServiceInstalled(displayName, out service);
                    }

                    if (!bSuccess)
                    {
                        Thread.Sleep(SleepTimeBetweenTries);
                    }
                }

                // A true bSuccess always comes with a non-null service, since IsServiceInstalled
                // sets it whenever it returns true.
                if (bSuccess && service != null)
                {
                    if (!tryStartService(displayName, service))
                    {
                        DalvoniaGUI.LogError("All attempts at starting the service failed");
                        return;
                    }
                }
                else
                {
                    DalvoniaGUI.LogError("All attempts at installing the service failed");
                }
            }
            else if (service != null)
            {
                // On the already-installed path the start result is not checked, and no failure is
                // logged here.
                tryStartService(displayName, service);
            } 
        }

        /// <summary>
        /// Scans all services and returns the first whose display name matches exactly, using a
        /// case-sensitive ordinal comparison. On no match, service is null and the result is false.
        /// </summary>
        private bool IsServiceInstalled(string displayName, out ServiceController service)
        {
            
            //Look for service by display name
            ServiceController[] services = ServiceController.GetServices();
            for (int i = 0; i < services.Length; i++)
            {
                if (string.Compare(services[i].DisplayName, displayName, StringComparison.Ordinal) == 0)
                {
                    service = services[i];
                    return true;
                }
            }

            service = null;
            return false;

        }

        /// <summary>
        /// Runs the configured executable from the base directory with "--install" and blocks until
        /// it exits. Only a start failure or an exception leads to another try. The body runs with
        /// tryCount 0 through 6, giving seven attempts with no pause between them.
        /// </summary>
        private bool InstallService()
        {

            int tryCount = 0;
            do
            {
                try
                {
                    System.Diagnostics.Process installationProcess = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                                                                                                        {
                                                                                                            FileName = ZetaLongPaths.ZlpPathHelper.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.GetInstance().PritaFenExeName),
                                                                                                            Arguments = "--install",
                                                                                                            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
                                                                                                        });

                    if (installationProcess != null)
                    {
                        installationProcess.WaitForExit();
                        return true;
                    }
                    else
                    {
                        throw new Exception("Could not start install process");
                    }
                }
                catch (Exception ex)
                {
                    DalvoniaGUI.LogException(ex.Message, ex);
                }
            }
            while (tryCount++ <= 5);

            return false;
        }


        /// <summary>
        /// Each pass re-reads the service by display name so its Status is fresh, and returns true
        /// on Running or StartPending. Otherwise it calls Start and waits five seconds before
        /// checking again. There are at most six passes (tryCount 0 to 5). An exception is logged
        /// and skips that pass's wait.
        /// </summary>
        private bool tryStartService(string displayName, ServiceController originalController)
        {
            int tryCount = 0;
            do
            {
                try
                {
                    ServiceController service;
                    // If the service has vanished, service is null and the pass only sleeps.
                    IsServiceInstalled(displayName, out service);

                    if (service != null)
                    {
                        DalvoniaGUI.LogToFile("Service Installed", GenieLog.LogActionType.DefaultType, GenieLog.LogActionStatus.InnerFinish);
                        DalvoniaGUI.LogToFile("Current Status: " + service.Status.ToString(), GenieLog.LogActionType.DefaultType, GenieLog.LogActionStatus.InnerFinish);
                        if (service.Status == ServiceControllerStatus.Running 
                            || service.Status == ServiceControllerStatus.StartPending) 
                        {
                            return true;
                        }
                        else
                        {
                            originalController = service;    
                            originalController.Start();
                        }
                    }
                    
                    Thread.Sleep(5000);
                }
                catch (Exception ex)
                {
                    DalvoniaGUI.LogException("Failed starting dalvonia service", ex);
                }
            } while (tryCount++ < 5);

            return false;
        }
    }
}
