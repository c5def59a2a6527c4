/*
 * Gates access to the client behind the PIN dialog when a passcode is enabled. A correct PIN
 * allows access and opens a five-minute grace period with no prompt. An aborted dialog starts a
 * lockout lasting the configured number of minutes, 15 by default. The failure time is saved in
 * the config as UTC, so the lockout carries over to a new instance. While locked, callers get
 * false and a warning with the time left. The allowance timer tracks the lockout, and the
 * _allowClient event is reset when the timer starts and set when it stops.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Dalvonia.PIN
{
    class ClientAccess
    {
        /// <summary>
        /// Created on first call to Instance and kept for the life of the process.
        /// </summary>
        private static ClientAccess _instance;
        /// <summary>
        /// UTC time of the last aborted PIN dialog; it is compared against DateTime.UtcNow, and
        /// DateTime.MinValue means no failure.
        /// </summary>
        static private DateTime _lastFailedAccess = DateTime.MinValue;
        /// <summary>
        /// Local time of the last correct PIN, used for the five-minute grace period;
        /// DateTime.MinValue means no grace.
        /// </summary>
        static DateTime _lastSuccessAccess = DateTime.MinValue;
        /// <summary>
        /// Lockout length in seconds; the constructor replaces it with the configured minutes times
        /// 60.
        /// </summary>
        static int _allowedIntervalSeconds = 15 * 60; //15 mins as default
        /// <summary>
        /// Created on the first lockout and then reused. Its Interval is in milliseconds, and its
        /// TimeLeft is read as milliseconds too.
        /// </summary>
        TimerPlus _allowanceTimer;

        public static ClientAccess Instance()
        {
            return _instance ?? (_instance = new ClientAccess());
        }

        private ManualResetEvent _allowClient = new ManualResetEvent(false);

        private ClientAccess()
        {
            #region initilize BlockingTimeSpan from config
            try
            {
                // The config value is in minutes, so "5" gives 300 seconds. A missing or
                // non-numeric value fails to parse and falls back to 900.
                _allowedIntervalSeconds = Int32.Parse(Settings.GetInstance().GetValue("AppConfig:PINBypassMins", Settings.SettingsType.Configuration));
                _allowedIntervalSeconds = _allowedIntervalSeconds * 60; //convert min to second
            }
            catch (Exception)
            {
                _allowedIntervalSeconds = 15 * 60;
            }
            #endregion

            #region initialize LastFailedAccess time from config
            try
            {
                _lastFailedAccess = Settings.GetInstance()._Configurations.LastFailedClientAccess;
            }
            catch (Exception)
            {
                _lastFailedAccess = DateTime.MinValue;
            }
            #endregion
        }

        /// <summary>
        /// Times under 60 seconds are shown as seconds. Longer times are shown as minutes, rounded
        /// up: 59 shows 59 seconds, 61 shows 2 minutes, and 900 shows 15 minutes.
        /// </summary>
        void ShowWarningMessage(int remainingTime)
        {
            bool bMin = false;
            if (remainingTime >= 60)
            {
                bMin = true;
                bool isMinApproximated = remainingTime % 60 != 0;
                remainingTime = remainingTime / 60;
                if (isMinApproximated)
                    remainingTime++;
            }
            MessageBox.Show(string.Format(GHelper.GetResourceString("IDS_CLIENT_LOCKED_WARNING", true), remainingTime, bMin? GHelper.GetResourceString("IDS_MINUTES", true): GHelper.GetResourceString("IDS_SECONDS", true)),
                                GHelper.GetResourceString("APP_TITLE", true), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Clears both the lockout and the grace period, and persists the cleared failure time.
        /// </summary>
        public void ResetAccessRights()
        {
            _lastFailedAccess = DateTime.MinValue;
            _lastSuccessAccess = DateTime.MinValue;

            Settings.GetInstance()._Configurations.LastFailedClientAccess = _lastFailedAccess;
            Settings.GetInstance().SaveConfig();
        }

        /// <summary>
        /// Always shows the dialog when a passcode is enabled, ignoring both the grace period and
        /// any running lockout. OK returns true without starting a grace period. Abort starts a
        /// full lockout, and any other result just returns false.
        /// </summary>
        public bool ForceAccessCheck()
        {
            if (!Settings.GetInstance()._Configurations.EnablePassCode)
                return true;
            CommonTypes.CoreStaticMembers.ologger.LogToFile("PIN dialog, stack: " + Environment.StackTrace);            
            Dalvonia.Forms.PIN client = new Dalvonia.Forms.PIN(false, null);
            DialogResult res = client.ShowDialog();
            if (DialogResult.OK == res)
            {
                return true;
            }
            else if (DialogResult.Abort == res)
            {
                // Stored in UTC because GetBlockRemainingTimeSeconds measures the lockout against
                // DateTime.UtcNow.
                _lastFailedAccess = DateTime.UtcNow;
                _lastSuccessAccess = DateTime.MinValue;

                Settings.GetInstance()._Configurations.LastFailedClientAccess = _lastFailedAccess;
                Settings.GetInstance().SaveConfig();

                // With the default interval argument, the timer runs for the full lockout period.
                StartAllowanceTimer(true);

                ShowWarningMessage(_allowedIntervalSeconds);
            }
            return false;
        }

        /// <summary>
        /// The checks run in this order: passcode disabled, not registered, active lockout, grace
        /// period, then the dialog. With requestPass false and no grace period, the result is false
        /// without any prompt.
        /// </summary>
        public bool AllowAccess(bool requestPass = true)
        {
            if (!Settings.GetInstance()._Configurations.EnablePassCode)
                return true;
            CommonTypes.CoreStaticMembers.ologger.LogToFile("PIN dialog, stack: " + Environment.StackTrace);

            // The activation state is reloaded from settings so the registration check sees the
            // current value.
            Settings.GetInstance().LoadState();
            if (Settings.GetInstance()._State != Settings.ActivationState.REGISTERED)
                return true;

            // Can start the timer as a side effect when the lockout is still running.
            int remainingSec = GetBlockRemainingTimeSeconds();
            if (remainingSec > 0)
            {
                ShowWarningMessage(remainingSec);
                return false;
            }

            // By this point any lockout has ended, so the timer is stopped and the event set.
            StopAllowanceTimer();

            // A _lastSuccessAccess of MinValue makes the difference huge, so there is no grace
            // period until a correct PIN is entered.
            if ((DateTime.Now - _lastSuccessAccess).TotalMinutes < 5)
                return true;

            if (requestPass)
            {
                Dalvonia.Forms.PIN client = new Dalvonia.Forms.PIN(false, null);
                DialogResult res = client.ShowDialog();
                if (DialogResult.OK == res)
                {
                    // A correct PIN clears the saved failure, so no lockout is restored later.
                    _lastFailedAccess = DateTime.MinValue;

                    Settings.GetInstance()._Configurations.LastFailedClientAccess = _lastFailedAccess;
                    Settings.GetInstance().SaveConfig();

                    _lastSuccessAccess = System.DateTime.Now;
                    return true;
                }
                else if (DialogResult.Abort == res)
                {
                    _lastFailedAccess = DateTime.UtcNow;
                    _lastSuccessAccess = DateTime.MinValue;

                    Settings.GetInstance()._Configurations.LastFailedClientAccess = _lastFailedAccess;
                    Settings.GetInstance().SaveConfig();

                    StartAllowanceTimer(true);

                    ShowWarningMessage(_allowedIntervalSeconds);
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing if no lockout has ever started. The timer is stopped but kept, so later
        /// checks use its TimeLeft.
        /// </summary>
        void StopAllowanceTimer()
        {
            if (_allowanceTimer == null)
                return;

            _allowanceTimer.Stop();
            _allowClient.Set();
        }

        /// <summary>
        /// Creates the timer only when bForceNew is set; with bForceNew an existing timer gets the
        /// new interval, otherwise it is just restarted.
        /// </summary>
        void StartAllowanceTimer(bool bForceNew = false, int intervalms = 0)
        {
            if (_allowanceTimer == null)
            {
                if (!bForceNew)
                    return;
                _allowanceTimer = new TimerPlus();
                _allowanceTimer.Interval = intervalms == 0 ? _allowedIntervalSeconds * 1000 : intervalms;
                _allowanceTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnAllowanceTimerElapsed);
            }
            else if (bForceNew)
                _allowanceTimer.Interval = intervalms == 0 ? _allowedIntervalSeconds * 1000 : intervalms;
            // The event is reset before each start, so it stays unset for as long as the lockout
            // runs.
            _allowClient.Reset();
            _allowanceTimer.Start();
        }

        /// <summary>
        /// Without a timer, the remaining time is computed from the saved failure time in seconds.
        /// For example, with 900 seconds allowed and a failure 600 seconds ago, this returns 300
        /// and starts a 300,000 ms timer. With a timer, TimeLeft in milliseconds is truncated to
        /// seconds, so 45,500 gives 45. A value above the full period counts as no lockout.
        /// </summary>
        int GetBlockRemainingTimeSeconds()
        {
            if (_allowanceTimer == null)
            {
                double passedMiliSec = (DateTime.UtcNow - _lastFailedAccess).TotalSeconds;
                int left = (int)(_allowedIntervalSeconds - passedMiliSec);
                if (left > 0)
                    StartAllowanceTimer(true, left * 1000);
                if (left < 0)
                    left = 0;

                return left;
            }
            else
            {
                int temp = (int)_allowanceTimer.TimeLeft;
                if (temp > _allowedIntervalSeconds * 1000)
                    return 0;
                return temp / 1000;
            }
        }

        /// <summary>
        /// Ends the lockout: sets the event and stops the timer, and stopping sets the event again.
        /// </summary>
        void OnAllowanceTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _allowClient.Set();
            StopAllowanceTimer();
        }
    }
}
