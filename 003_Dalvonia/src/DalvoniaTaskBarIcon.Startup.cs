/*
 * Starts the tray-icon process and drives its tray menu and dashboard window. init sets up the GUI
 * log, loads settings, stored credentials and resources, stops a non-installing user in server
 * mode, and parses command-line switches. It then uses a file lock on Unix-like systems, or a
 * mutex elsewhere, to decide whether this is the first instance; a secondary instance forwards its
 * arguments and returns. The first instance loads state and link ids, may start a five-minute
 * timer and registers for UI events. CreatePopupMenu builds a fresh menu on each call,
 * OpenDashBoard_2 shows one shared dashboard under DashBoardLock, native USB and mount callbacks
 * forward device changes to the backup manager, and VerifyOnlineSettings reloads missing
 * credentials and restarts backup.
 */
using System;
using System.IO;
using System.Reflection;
using SharedLib;
using WX;
using GenieLog;
using DalvoniaWatcher.Monitor.USBDeviceWatcher;

using Dalvonia.CommonTypes;
using DalvoniaSharedLib;
using Platforms;
using Dalvonia.Forms;

namespace Dalvonia
{
	public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
	{
        /// <summary>
        /// Shows the dashboard in the requested view mode, which defaults to DetermineMode. The
        /// whole body runs under DashBoardLock, so the checks and the creation of _MainUI happen
        /// for one caller at a time.
        /// </summary>
        private static void OpenDashBoard_2(MainSmall.ViewModes mode = MainSmall.ViewModes.DetermineMode)
        {
            lock (DashBoardLock)
            {


                // A session that Platform reports as the system session gets no UI; the call only
                // logs and returns.
                if (Platforms.Platform.IsRunningInSystemSession(Program.nSessionId))
                {
                    GUIlogger.LogToFile("Running in System Session... exiting");
                    return;
                }

                // In server mode only the same user as the server installer may open the
                // dashboard. That user is refused with ERROR_TP_LOGON_FAILURE while the
                // logon-failure marker file exists, and any other user returns silently with no
                // message.
                if (_settingsObj.IsServerMode())
                {
                    if (_settingsObj.IsServerAndSameUser())
                    {
                        if (IsServerLogonError())
                        {
                            ErrorHandler(DalvoniaErrorCodes.ERROR_TP_LOGON_FAILURE, true);
                            return;
                        }

                    }
                    else
                        return;
                }

                if (!AllowAccess(false, true))
                    return;

                // An existing window is reused. A hidden one gets UpdateMode and a visible one
                // gets SwitchMode, then it is raised and focused, and the method returns before
                // the resize and centring steps below.
                if (_MainUI != null)
                {
                    if (!_MainUI.Visible)
                    {
                        _MainUI.UpdateMode(mode);
                    }
                    else
                    {
                        _MainUI.SwitchMode(mode);
                    }
                    _MainUI.BringToFront();
                    _MainUI.Focus();
                    return;
                }


                //update every time dashboard is opened
                if (_MainUI == null || _MainUI.IsDead)
                {
                    if (_MainUI != null)
                        _MainUI.Dispose();
                    _MainUI = null;
                    System.GC.Collect();
                    // A new MainSmall is built with an empty MenuStrip assigned as its
                    // MainMenuStrip.
                    _MainUI = new MainSmall(null, null);
                    System.Windows.Forms.MenuStrip MainMenubar = new System.Windows.Forms.MenuStrip();
                    _MainUI.MainMenuStrip = MainMenubar;
                }


                // First-show setup clears IsDead, fixes the size at 850 by 650, applies the mode
                // and centres the window before Show.
                _MainUI.IsDead = false;
                _MainUI.Size = new System.Drawing.Size(850, 650);
                _MainUI.SetMode(mode);
                _MainUI.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _MainUI.Show();
            }
        }

		/// <summary>
		/// On insertion, stores a USBVolume under the BSD device name and tells the backup manager.
		/// On removal, looks that name up so the manager receives the same volume path and serial
		/// number it saw at insertion.
		/// </summary>
		static void OnNativeUSBEvent(string bsdDevName, string VolumeName, string VolumePath, string SerialNumber, bool inserted)
		{
			DriveDetectorEventArgs args = new DriveDetectorEventArgs();

			if (inserted)
			{
				args.Drive = VolumePath;

				USBVolume usbArgs = new USBVolume();
				usbArgs.BSDName = bsdDevName;
				usbArgs.SerialNumber = SerialNumber;
				usbArgs.VolumePath = VolumePath;				

				// The indexer replaces any earlier entry for the same device name instead of
				// throwing, as Add would on a duplicate key.
				m_mapBSDNameToVolume[bsdDevName] = usbArgs;
				oBackupManager.NotifyUSBEvent(usbArgs, true);
			}
			else
			{
				USBVolume usbArgs;
				if (m_mapBSDNameToVolume.ContainsKey(bsdDevName))
				{
					usbArgs = m_mapBSDNameToVolume[bsdDevName];
					args.Drive = usbArgs.VolumePath;					
				}
				else
				{
					// For a device name that was never recorded, the manager is still told about
					// the removal, but with a USBVolume whose fields keep their defaults.
					usbArgs = new USBVolume();
				}
				oBackupManager.NotifyUSBEvent(usbArgs, false);
			}
		}

		//Handels USB , Local && NetWork Mount events
		static void OnNativeMountEvent(string bsdDevName, string VolumePath, bool bIsUSB, bool inserted)
		{
			DriveDetectorEventArgs args = new DriveDetectorEventArgs();
			// Passes USB, local and network mount or unmount events straight to the backup
			// manager. init registers this callback only on Unix-like platforms.
			oBackupManager.NotifyMountEvent(VolumePath, bIsUSB, inserted);
		}

        /// <summary>
        /// Returns true exactly when the marker file exists at CommonApplicationData, then
        /// COMPANY_NAME, PRODUCT_NAME and LOG_ON_FAILURE_FILE. The file's content is never read;
        /// its presence alone is the signal.
        /// </summary>
        static public bool IsServerLogonError()
        {
		    string tempPath = Platform.GetSpecialFolderPath(
		        System.Environment.SpecialFolder.CommonApplicationData
		        );

		    tempPath = Path.Combine(tempPath, COMPANY_NAME);
		    tempPath = Path.Combine(tempPath, PRODUCT_NAME);
		    tempPath = Path.Combine(tempPath, LOG_ON_FAILURE_FILE);
		    
            if (File.Exists(tempPath))
            {		        
		        return true;
		    }
		    return false;
        }

		/// <summary>
		/// Stores the parsed arguments in _CommandLine, which init reads later. Any exception from
		/// Arguments is logged as a warning and turned into false, and init then returns
		/// ERROR_GP_SERVER_BAD_CMD_ARGS.
		/// </summary>
		private bool ParseCMDArgs(string[] args)
		{
			try
			{
				_CommandLine = new Arguments(args);
				return true;
			}
			catch (Exception ex)
			{
				GUIlogger.LogToFile("ParseCMDArgs failed:" + ex.Message, LogActionStatus.Warning);
                return false;
			}
		}

		public static void SendServerMessage(string message)
		{
		}

        /// <summary>
        /// Returns 0 when startup completes. Any other code tells the caller to stop:
        /// ERROR_GP_CONFIGURATION, a bad-arguments code, or ERROR_CMD_HANDLED_CODE when a command
        /// was consumed here or forwarded to the first instance. The order matters: the logger
        /// comes first because every later step writes to it, and the arguments are parsed before
        /// the instance switch reads _CommandLine.
        /// </summary>
        public DalvoniaErrorCodes init(string[] args)
        {
            string execPath;
            try
            {
				LogSettings logSettings = new LogSettings();
				logSettings.bForceFlush = true;
				logSettings.LoggingEnabled = true;
				logSettings.MinLogLevel = LogActionType.Normal;
				logSettings.MultiInstance = true;
				logSettings.bIsServerLog = true;
				// The log goes to Logs/GUI.txt under the executable directory, with forced
				// flushing and multi-instance writing enabled. Any failure in this block is
				// swallowed by the empty catch below, so startup continues.
				logSettings.FilePath = Path.Combine(Platform.GetExecutableDir(), "Logs", "GUI.txt");

                GUIlogger = new Logger("Dalvonia GUI", logSettings);
                GUIlogger.LogToFile(" ", LogActionStatus.Warning);
                GUIlogger.LogToFile(":::::::::::::::::::::::::::::::::::::::::::::::", LogActionStatus.Warning);
                GUIlogger.LogToFile("Log object initialized successfully", LogActionStatus.Warning);
                GUIlogger.LogToFile("Log Init");
                GUIlogger.LogToFile("OS Version: " + Environment.OSVersion.VersionString);

				if(Platform.IsMacRunning())
				{
					try
					{
						String version;
						// The Mac version comes from running sw_vers -productVersion. It is logged
						// only when the exit code is 0, and any exception is ignored because the
						// value is only informational.
						int iRes = Policy.Execute("sw_vers", "-productVersion", out version);

						if (iRes == 0)
							GUIlogger.LogToFile("\tMac OS Version: " + version);
					}
					catch { }
				}

                GUIlogger.LogToFile("Machine Name: " + Environment.MachineName);
                GUIlogger.LogToFile("Processor Count: " + Environment.ProcessorCount);
                // These environment variables may be unset on some platforms. Concatenating a null
                // string yields just the label, so the log line then shows no value.
                GUIlogger.LogToFile("Processor Architecture: " + Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE"));
                GUIlogger.LogToFile("Processor Type: " + Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));

                string appDataPath = Platform.GetSpecialFolderPath(Environment.SpecialFolder.ApplicationData);
                GUIlogger.LogToFile("AppDataPath: " + appDataPath, LogActionStatus.Warning);
            }
            catch { }

            execPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            try
            {
                GUIlogger.LogToFile("Start Load Features Setting ", LogActionStatus.Warning);
                // The features XML, errors XML and user info must all load, or init returns
                // ERROR_GP_CONFIGURATION. The nested online-settings step is different: its
                // failures are only logged, for example on a first run with no machine info on
                // disk, so startup goes on without credentials.
                _settingsObj = Settings.GetInstance();
                _settingsObj.LoadFeaturesXML();

                _settingsObj.LoadErrorsXML();
                _settingsObj.LoadUserInfo();
                try
                {
                    MachineInfo machineInfo = new MachineInfo();
                    if (machineInfo.bloadMachineInfoFromDisk())
                    {
                        // Email, password and machine GUID must all be non-empty. Any empty one is
                        // treated as a failed load.
                        if (string.IsNullOrEmpty(machineInfo.AccountEmail) || string.IsNullOrEmpty(machineInfo.AccountPassWord) ||
                            string.IsNullOrEmpty(machineInfo.MachineGUID))
                        {
                            throw new Exception("Failed loading online settings, major credential item is not set");
                        }

                        if (!_settingsObj.LoadOnlineSettings(
                            machineInfo.AccountEmail, machineInfo.AccountPassWord, machineInfo.MachineGUID,
                            machineInfo.MachineName, machineInfo.SystemAccount, machineInfo.EncryptionPassWord,
                            ""))
                        {
                            throw new Exception("Failed loading online settings");
                        }
                    }
                    else
                    {
                        throw new Exception("Could not load machine info, probably does not exist if its the first time");
                    }
                }
                catch (Exception ex)
                {
                    GUIlogger.LogException("Could not load online settings", ex);
                }

                GUIlogger.LogToFile("End Load Features Setting Successfully", LogActionStatus.Warning);
            }
            catch (Exception ex)
            {
                GUIlogger.LogToFile("Load Features Setting failed:" + ex.Message, LogActionStatus.Warning);
                return DalvoniaErrorCodes.ERROR_GP_CONFIGURATION;
            }

            try
            {
                GUIlogger.LogToFile("Start Load Resource file ", LogActionStatus.Warning);
                // The resource instance is filled through a ref into Program.dalvoniaRes. A false
                // result or an exception aborts startup with a configuration error.
                if (!DalvoniaResource.GetResInstance(ref Program.dalvoniaRes))
                    throw new Exception("Failed to load resource file");
                GUIlogger.LogToFile("End Load Resource file Successfully", LogActionStatus.Warning);
            }
            catch (Exception ex)
            {
                GUIlogger.LogToFile("Load Resource file failed:" + ex.Message, LogActionStatus.Warning);
                return DalvoniaErrorCodes.ERROR_GP_CONFIGURATION;
            }
			// When a different user runs the process in server mode, it logs the refusal and
			// always returns a configuration error. The message box naming the installer user is
			// shown only when no argument contains "DelayServer".
			if (_settingsObj.IsServerMode())
            {
				if (!_settingsObj.IsServerAndSameUser())
				{
				    Console.WriteLine("Checking wither it's server mode : " + (_settingsObj.IsServerMode() ? " TRUE, Server Mode" : "FALSE, NOT Server mode"));

					GUIlogger.LogToFile("Not installer user, exiting... ");
					bool bIsLaunchedFromMsi = false;
					foreach (string arg in args)
					{
						// Contains is a case-sensitive substring test. For example, both
						// "-DelayServer" and "/DelayServerNow" count as a match.
						if (arg.Contains("DelayServer"))
						{
							bIsLaunchedFromMsi = true;
							break;
						}

					}

					if(!bIsLaunchedFromMsi)
					{
						string InstallerName = _settingsObj.GetServerInstallerName();

						MessageDialog.MessageBox(
							string.Format(GHelper.GetResourceString("IDS_GP_NOPERMISSION_SERVER", true), InstallerName),
							GHelper.GetResourceString("APP_TITLE", true)
						);
					}
					return DalvoniaErrorCodes.ERROR_GP_CONFIGURATION;
				}
            }

            try
            {
                GUIlogger.LogToFile("Start Load Online Setup ", LogActionStatus.Warning);
                // A missing online setup XML is only logged, and startup continues.
                _settingsObj = Settings.GetInstance();
                if (!_settingsObj.LoadOnlineSetupXML())
                    throw new Exception("No Online Setup xml found");
                GUIlogger.LogToFile("End Load Online Setup Successfully", LogActionStatus.Warning);
            }
            catch (Exception ex)
            {
                GUIlogger.LogToFile("Load Online Setup failed:" + ex.Message, LogActionStatus.Warning);
            }

            // A switch counts as set when the _CommandLine indexer returns a non-empty string.
            // "test" sets _bTestMode and "OCR" sets ShowOCR.
            if (ParseCMDArgs(args))
            {
                if (!string.IsNullOrEmpty(_CommandLine["test"]))
                {
                    _bTestMode = true;
                }

                if (!string.IsNullOrEmpty(_CommandLine["OCR"]))
                {
                    ShowOCR = true;
                }
            }
            else
            {
                return DalvoniaErrorCodes.ERROR_GP_SERVER_BAD_CMD_ARGS;
            }


			// Decides whether this is the first instance. On Unix-like systems it tries a named
			// lock on "testlock" in JobFolder. Any managed or native exception from that attempt
			// is treated as Ok, so the process continues as the first instance rather than
			// failing.
			ProcessLock.FlockResult lockResult;
			if (Platform.IsNixRunning())
			{
				try
				{
					lockResult = ProcessLock.TryNamedLock(Path.Combine(_settingsObj._DalvoniaPaths.JobFolder, "testlock"));
				}
				catch(Exception exp)
				{
					Console.WriteLine("General Exception in ProcessLock.TryNameLock");
					lockResult = ProcessLock.FlockResult.Ok;
				}
				catch
				{
					Console.WriteLine("Native Exception in ProcessLock.TryNameLock");
					lockResult = ProcessLock.FlockResult.Ok;
				}

				// The mount callback is registered only in this branch, so mount events are wired
				// only on Unix-like platforms.
				Platforms.OSEventsHandler.MacUSBDriveDetector.RegisterMountEventCB(new Platforms.OSEventsHandler.MacUSBDriveDetector.OnMountEvent(OnNativeMountEvent));



			}
			else
			{
				// The mutex name is read from the features settings under "mutexs:GS_AGENT_MUTEX".
				// The process check is then mapped onto the same FlockResult values used by the
				// lock branch.
				string mutexString = (string)_settingsObj.GetValue("mutexs:GS_AGENT_MUTEX", Settings.SettingsType.Features);
				GUIlogger.LogToFile("Mutex Name: " + mutexString);
				if (ProcessControl.ThisProcessIsAlreadyRunning(mutexString))
					lockResult = ProcessLock.FlockResult.Ok;
				else
					lockResult = ProcessLock.FlockResult.Fail;
			}

			// The command handler and data folder are set on the listener's static members before
			// the switch, so the first-instance path and the forwarding path both see them.
			ExternalCommandsListner.CmdHandlerFunction += OnExternalCommandReceived;
			ExternalCommandsListner.DALVONIA_DATA_FOLDER_PATH = _settingsObj._DalvoniaPaths.JobFolder;
            Console.WriteLine("ProcessLock.TryNameLock result is : {0}", lockResult);

			// For the first instance, the switches are checked in this order and the first one
			// present returns at once. Shutdown, StartThrottle, EndThrottle and Stop return
			// ERROR_CMD_HANDLED_CODE, and Restore returns ERROR_APP_UNEXPECTED. With none of them
			// set, startup continues.
			switch(lockResult)
			{
				case ProcessLock.FlockResult.Ok:		//First instance
					ExternalCommandsListner ListnerObj = new ExternalCommandsListner();
					Console.WriteLine("We Are Server , Main Instance");
					GUIlogger.LogToFile("Create first Instace", LogActionStatus.Warning);
					//Handle command immediatly
					if (!string.IsNullOrEmpty(_CommandLine["Shutdown"]))
					{
						return DalvoniaErrorCodes.ERROR_CMD_HANDLED_CODE;
					}

					if (!string.IsNullOrEmpty(_CommandLine["Restore"]))
					{
                        return DalvoniaErrorCodes.ERROR_APP_UNEXPECTED;
					}

					if (!string.IsNullOrEmpty(_CommandLine["StartThrottle"]))
					{
						return DalvoniaErrorCodes.ERROR_CMD_HANDLED_CODE;
					}

					if (!string.IsNullOrEmpty(_CommandLine["EndThrottle"]))
					{
						return DalvoniaErrorCodes.ERROR_CMD_HANDLED_CODE;
					}

					if (!string.IsNullOrEmpty(_CommandLine["Stop"]))
					{
						return DalvoniaErrorCodes.ERROR_CMD_HANDLED_CODE;
					}

					break;

				// For a secondary instance, a non-null "minst" sends nothing and lets execution
				// continue past the switch. Otherwise the arguments are forwarded and the method
				// returns.
				case ProcessLock.FlockResult.Fail:		//Secondary instance
					GUIlogger.LogToFile("Sending params to main instance");
					if (_CommandLine["minst"] != null)
					{
						//fail , to disable mulitpe instances in windows
					}
					else
					{

						// Rebuilds the command line as text. Each parsed key with a value becomes
						// -key "value" and each key without one becomes the bare key, every entry
						// followed by a space. For example, Restore="D:\x" and test="" give
						// -Restore "D:\x" test with a trailing space. When Parameters is null, the
						// raw args are joined with spaces instead.
						string message = string.Empty;
						if (_CommandLine.Parameters != null)
						{
							foreach (String key in _CommandLine.Parameters.Keys)
							{
								String value = _CommandLine.Parameters[key];
								if (!string.IsNullOrEmpty(value))
									message += "-" + key + " \"" + value + "\"";
								else
									message += key;
								message += " ";

							}
						}
						else
						{
							foreach (String key in args)
							{
								message += key + " ";
							}
						}
						//here we can send message to the main process


						if(_settingsObj.IsServerMode())
						{
                            // Server mode goes through SendServerMessage and client mode through
                            // the listener. Either way the secondary instance then returns
                            // ERROR_CMD_HANDLED_CODE.
                            SendServerMessage(message);
						}
						else
						{
							ExternalCommandsListner.SendClientMessageToServer(message);
						}

						return DalvoniaErrorCodes.ERROR_CMD_HANDLED_CODE;
					}

					break;

				// Any other lock result throws on Unix-like platforms and is ignored elsewhere.
				default:
					if (Platform.IsNixRunning())
						throw new Exception("Unexpected result from NamedLock : " + lockResult);
					break;
			}

			// State loads before the link ids. A failure to read link ids from the brand options
			// file is logged but does not stop startup.
			_settingsObj.LoadState();

			try
			{
				LinkBuilder.GetInstance().LoadLinkIdsFromFile(_settingsObj.GetBrandOptionsPath());
			}
			catch (Exception exp)
			{
				GUIlogger.LogException("Failed loading link Ids from brandOptionsFile");
				GUIlogger.LogException("Exception Message: ", exp);
			}

			//Start a timer to track backup start. Will be used to modify dalvonia menu icon (synchronization delegate)
			if (IsStartedBySchedule)
			{
				// Interval 300000 ms is 5 minutes, and AutoReset makes the timer fire repeatedly.
				// With no SynchronizingObject set, System.Timers.Timer raises Elapsed on a
				// thread-pool thread, so ScheduleStartElapsed does not run on the UI thread.
				_BackupEndCheckTimer = new System.Timers.Timer
				{
					Interval = 300000, //5 minutes
                    AutoReset = true
				};
				_BackupEndCheckTimer.Elapsed += ScheduleStartElapsed;
				_BackupEndCheckTimer.Start();
			}

			//Always Register for menu
			((WX.EvtHandler)WX.App.TheApp).AddEventListener(UpdateTaskbarIconUIEvent<String>.EVT_ID, OnUIContextEventReceived);

			// Zero is the success value the caller expects; every early exit above returns a named
			// error code instead.
			return 0;
		}

		/// <summary>
		/// Creates the icon context menu, synchronizes backup icon state to be consistent.
		/// </summary>
		public override Menu CreatePopupMenu()
        {
			if (!AllowAccess(false, true))
				return null;

			Menu menu = new Menu();
            Settings oSettings = Settings.GetInstance();

            int i = 1;
            // Activation state picks one of two layouts. The activated layout shows live status
            // and enabled actions, while the other shows placeholders and disabled actions.
            if (_Zoolzsettings._State == Settings.ActivationState.Activated)
            {
                MenuItem itemOpenDalvonia = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_OPEN_DALVONIA", true));
                EvtMenu(i - 1, OnOpenDashboard);

                MenuItem itemOpenWebSite = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_LAUNCH_WEBSITE", true));
                EvtMenu(i - 1, OnOpenDalvoniaSite);

                menu.AppendSeparator();

				// The pending count and the item's enabled flag are read under _BackupStatusLock,
				// so both come from the same status snapshot. The item is disabled when the count
				// is 0.
				lock (_BackupStatusLock)
				{
					//show backup status					
					MenuItem item = menu.Append(i++, string.Format(GHelper.GetResourceString("IDS_TRAY_PENDING_COUNT", true), _lastBackupStatus.PendingFilesCount));
					EvtMenu(i - 1, OnShowPendingFiles);
					if (_lastBackupStatus.PendingFilesCount == 0)
						item.Enabled = false;
					else
						item.Enabled = true;
				}

                // Chooses which storage figures to show. Server mode with a non-zero machine total
                // shows machine used and total. Otherwise a zero user total falls back to the
                // account figures, shown only if the account total is non-zero; for example, user
                // 0 and account 10240 shows the account line. Otherwise the user figures are
                // shown. The line is always disabled because it is informational.
                ulong CapacityMB = oSettings._OnlineSettings.TotalSpaceUser;
                if (_settingsObj.IsServerMode() && oSettings._OnlineSettings.TotalSpaceMachine != 0)
                {
                    ulong _CapacityMB = oSettings._OnlineSettings.TotalSpaceMachine;
                    if (_CapacityMB != 0)
                    {
                        ulong _UsedCapacityMB = oSettings._OnlineSettings.UsedSpaceMachine;
                        string TotalStr = GHelper.SizeFormat(_CapacityMB);
                        string UsedStr = GHelper.SizeFormat(_UsedCapacityMB);

                        MenuItem item3 = menu.Append(i++, string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE", true), UsedStr, TotalStr));
                        item3.Enabled = false;
                    }
                }
                else if (CapacityMB == 0)
                {
                    ulong _CapacityMB = oSettings._OnlineSettings.TotalSpaceAccount;
                    if (_CapacityMB != 0)
                    {
                        ulong _UsedCapacityMB = oSettings._OnlineSettings.UsedSpaceAccount;
                        string TotalStr = GHelper.SizeFormat(_CapacityMB);
                        string UsedStr = GHelper.SizeFormat(_UsedCapacityMB);

                        MenuItem item3 = menu.Append(i++, string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE", true), UsedStr, TotalStr));
                        item3.Enabled = false;
                    }
                }
                else
                {
                    ulong _UsedCapacityMB = oSettings._OnlineSettings.UsedSpaceUser;
                    string TotalStr = GHelper.SizeFormat(CapacityMB);
                    string UsedStr = GHelper.SizeFormat(_UsedCapacityMB);

                    MenuItem item3 = menu.Append(i++, string.Format(GHelper.GetResourceString("IDS_TRAY_MENU_USED_SPACE", true), UsedStr, TotalStr));
                    item3.Enabled = false;
                }

                menu.AppendSeparator();

                MenuItem itemOpenRestore = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_RESTORE", true));
                EvtMenu(i - 1, OnOpenRestore);

                MenuItem itemOpenSearch = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_SEARCH", true));
                EvtMenu(i - 1, OnOpenSearch);

                MenuItem item4 = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_RUNNOW", true));
                EvtMenu(i - 1, OnRunNow);
                // Run-now is enabled only when EnableRunBackupNow is set and the manager status is
                // not Ready.
                if (oSettings._Configurations.EnableRunBackupNow)
                {
                    if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Ready)
                        item4.Enabled = false;
                    else
                        item4.Enabled = true;
                }
                else
                {
                    item4.Enabled = false;
                }

				// One menu id switches between the Resume and Stop labels depending on whether
				// backup is paused. Both labels call OnPauseResume, the item is kept in
				// Itemstop_Start, and it is disabled when EnablePause is off.
				if (oBackupManager.GetBackupManagerStatus() == BackupManagerStatus.Paused)
				{
					Itemstop_Start = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_RESUME_BACKUP", true));
					EvtMenu(i - 1, OnPauseResume);
				}
				else
				{
					Itemstop_Start = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_STOP_BACKUP", true));
					EvtMenu(i - 1, OnPauseResume);
				}

                if (!oSettings._Configurations.EnablePause)
                    Itemstop_Start.Enabled = false;

				// In AUTO CPU mode the item offers Turbo, and in any other mode it offers Smart.
				// Both call SitchCPUModes.
				eunmCPUMode eMode = oBackupManager.vGetCurrentCPUMode();
				if (eMode == eunmCPUMode.eunmAUTO)
				{
					itemTurbo_Smart = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_TURBO_MODE", true));
					EvtMenu(i - 1, SitchCPUModes);
				}
				else
				{
					itemTurbo_Smart = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_SMART_MODE", true));
					EvtMenu(i - 1, SitchCPUModes);
				}

            }

            else
            {                
                // Non-activated layout: pending shows as not available and is disabled, a
                // buy-space item is added, and run-now, stop and turbo are all disabled. Building
                // this menu also sets bStop and the program's bSmartMode to true.
                MenuItem itemOpenDalvonia = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_OPEN_DALVONIA", true));
                EvtMenu(i - 1, OnOpenDashboard);

                MenuItem itemOpenWebSite = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_LAUNCH_WEBSITE", true));
                EvtMenu(i - 1, OnOpenDalvoniaSite);

                menu.AppendSeparator();

                MenuItem pendingMenuItem = menu.Append(i++, GHelper.GetResourceString("IDS_TRAY_PENDING_NA", true));
                pendingMenuItem.Enabled = false;

                MenuItem itemBuyMore = menu.Append(i++, GHelper.GetResourceString("IDS_TRAY_BUYSPACE", true));
                EvtMenu(i - 1, OnBuyMoreSpace);

                menu.AppendSeparator();

                MenuItem itemOpenRestore = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_RESTORE", true));
                EvtMenu(i - 1, OnOpenRestore);

                MenuItem itemOpenSearch = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_SEARCH", true));
                EvtMenu(i - 1, OnOpenSearch);

                
                MenuItem item4 = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_RUNNOW", true));
                EvtMenu(i - 1, OnRunNow);
                
                item4.Enabled = false;

                Itemstop_Start = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_STOP_BACKUP", true));
                EvtMenu(i - 1, OnPauseResume);
                Itemstop_Start.Enabled = false;
                bStop = true;

                
				itemTurbo_Smart = menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_TURBO_MODE", true));
                EvtMenu(i - 1, SitchCPUModes);
                itemTurbo_Smart.Enabled = false;
                ((Program)WX.App.TheApp).bSmartMode = true;
            }

            // The Tools submenu takes ids from the same counter, so every id stays unique across
            // the top menu and the submenu.
            if (_Zoolzsettings._State == Settings.ActivationState.Activated)
            {
                menu.AppendSeparator();

                Menu toolsMenu = new Menu();
                MenuItem itemTools = menu.Append(i++, GHelper.GetResourceString("IDS_SYSTRAY_TOOLS", true), toolsMenu);

                MenuItem itemSyncFlags = toolsMenu.Append(i++, GHelper.GetResourceString("TRAY_MENU_SYNC", true));
                EvtMenu(i - 1, GetUserFlagsOnce);

                MenuItem itemCheckUpdate = toolsMenu.Append(i++, GHelper.GetResourceString("IDS_TRAY_CHECK_UPDATE", true));
                EvtMenu(i - 1, CheckUpdate);
            }

            menu.AppendSeparator();

            menu.Append(i++, GHelper.GetResourceString("ABOUT_TITLE", true));
            EvtMenu(i - 1, OnAbout);

            menu.Append(i++, GHelper.GetResourceString("TRAY_MANU_HELP", true));
            EvtMenu(i - 1, OnHelp);

			// Exit is left out on Mac when the app is shown in the dock rather than in the status
			// bar.
			if (!(Platform.IsMacRunning() && m_bShowInDockNotStatusBar))
			{
				menu.AppendSeparator();
				menu.Append(i++, GHelper.GetResourceString("TRAY_MENU_EXIT", true));
				EvtMenu(i - 1, OnExit);
			}

        
            // When _bTest is set, debug items with fixed English labels are added that drive the
            // icon animation and state handlers.
            if (_bTest)
            {
                menu.AppendSeparator();
                menu.Append(i++, "Start Animation");
                EvtMenu(i-1, StartAnimationTimer);

                menu.Append(i++, "Stop Animation");
                EvtMenu(i - 1, WX_StopAnimationTimer);

                menu.Append(i++, "Set Warning State");
                EvtMenu(i - 1, WarningIconHandler);

                menu.Append(i++, "Set Normal State");
                EvtMenu(i - 1, NormalStateHandler);

                menu.Append(i++, "Set Success State");
                EvtMenu(i - 1, SuccessStateHandler);

                menu.Append(i++, "Simulate Error Dialog");
                EvtMenu(i - 1, SimulateHandler);
            }

            return menu;
        }

        /// <summary>
        /// Stops and disables _ClickTimer first. It then opens the dashboard in DetermineMode while
        /// holding a lock on _lastBackupStatus.
        /// </summary>
        private void OnOpenDashboard(object sender, Event e)
        {
            _ClickTimer.Stop();
            _ClickTimer.Enabled = false;
			lock (_lastBackupStatus)
			{
                OpenDash2(MainSmall.ViewModes.DetermineMode);
			}
        }
        /// <summary>
        /// _eventOpenDash must be assigned before this is called, because invoking a null delegate
        /// throws NullReferenceException.
        /// </summary>
        public static void OpenDash2(MainSmall.ViewModes mode)
        {
            _eventOpenDash(mode);
        }

        /*************************************************************
         * Verify user entered E-Mail && Password are passed in memeory
         * if not , load them from disc & Set them
         * when they are reloaded, the backup is restarted with a full local and cloud sync
         * */
        public static void VerifyOnlineSettings()
        {
            // Does nothing unless email, password or machine GUID is empty in memory. In that case
            // it reloads the credentials from the machine info on disk, and on success restarts
            // backup with a full local and cloud sync.
            if (string.IsNullOrEmpty(_settingsObj._OnlineSettings.Email) ||
                        string.IsNullOrEmpty(_settingsObj._OnlineSettings.Password) ||
                        string.IsNullOrEmpty(_settingsObj._OnlineSettings.MachineGUID))
            {
                CoreStaticMembers.ologger.LogError("Online credentials are not loaded, retrying loading from disc");

                MachineInfo machineInfo = new MachineInfo();
                if (machineInfo.bloadMachineInfoFromDisk())
                {
                    if (!string.IsNullOrEmpty(machineInfo.AccountEmail) &&
                        !string.IsNullOrEmpty(machineInfo.AccountPassWord) &&
                        !string.IsNullOrEmpty(machineInfo.MachineGUID))
                    {
                        if (!_settingsObj.LoadOnlineSettings(
                            machineInfo.AccountEmail, machineInfo.AccountPassWord, machineInfo.MachineGUID,
                            machineInfo.MachineName, machineInfo.SystemAccount, machineInfo.EncryptionPassWord,
                            ""))
                        {

                            CoreStaticMembers.ologger.LogError("Failed loading online settings");
                        }
                        else
                        {
                            // The status is captured before the abort so the earlier state can be
                            // restored after the restart. For example, Paused becomes paused
                            // again, Iddle or Ready trigger an immediate run, and any other status
                            // keeps the restarted backup as is.
                            BackupManagerStatus status = oBackupManager.GetBackupManagerStatus();
                            oBackupManager.vAbortbackup(false);
                            // Global settings are reloaded with MainLog.txt before the sync
                            // starts, so the restarted backup uses the reloaded settings.
                            CoreStaticMembers.oSettings.nLoadGlobalSettings("MainLog.txt", false);
                            oBackupManager.vStartBackup(Dalvonia.BackupManager.ScanType.FullLocal_And_Cloud_Sync, true);

                            switch (status)
                            {
                                case BackupManagerStatus.Paused:
                                    oBackupManager.vPauseBackup();
                                    break;
                                case BackupManagerStatus.Iddle:
                                case BackupManagerStatus.Ready:
                                    oBackupManager.vStartBackupNow();
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Only whether each item is set is logged, as a boolean, so the email,
                        // password and GUID values never reach the log.
                        CoreStaticMembers.ologger.LogError("Main credential item was not loaded");
                        CoreStaticMembers.ologger.LogError("Username set: " + (!string.IsNullOrEmpty(machineInfo.AccountEmail)));
                        CoreStaticMembers.ologger.LogError("Password set: " + (!string.IsNullOrEmpty(machineInfo.AccountPassWord)));
                        CoreStaticMembers.ologger.LogError("GUID set: " + (!string.IsNullOrEmpty(machineInfo.MachineGUID)));
                    }
                }
                else
                {
                    // Logs both the main and temporary credential paths so a failed load can be
                    // traced to its files.
                    CoreStaticMembers.ologger.LogError("Failed loading machine info from disc");
                    CoreStaticMembers.ologger.LogError("Info main path: " + _settingsObj._DalvoniaPaths.MachineInfoPath);
                    CoreStaticMembers.ologger.LogError("Info temp path: " + _settingsObj._DalvoniaPaths.TempCredentialsPath);
                }
            }
        }
    }
}
