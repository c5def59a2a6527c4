/*
 * Extends the System.Timers Timer so callers can read how many milliseconds remain before the next
 * Elapsed. Start, Stop and the Elapsed handler keep m_dueTime current, and TimeLeft subtracts the
 * present time from it. Start and Stop hide rather than override the base methods, so only calls
 * made through a TimerPlus reference update the due time.
 */
using System;
using System.Timers;

namespace Dalvonia.PIN
{
    public class TimerPlus : System.Timers.Timer
    {
        
        private DateTime m_dueTime;
        public TimerPlus()
        {
            this.Elapsed += new ElapsedEventHandler(ElapsedAction);
        }
        protected void Dispose()
        {
            this.Elapsed -= new ElapsedEventHandler(ElapsedAction);
            base.Dispose();
        }

        /// <summary>
        /// Gets time left in milliseconds.
        /// </summary>
        public double TimeLeft
        {
            get {
                // Goes negative once the due time passes without a reset. For example, with
                // Interval 1000 and no AutoReset, reading 1500 ms after Start gives about -500.
                double mil = (m_dueTime - DateTime.Now).TotalMilliseconds;
                return mil; 
            }
        }

        /// <summary>
        /// Start or resume timer
        /// </summary>
        public new void Start()
        {
            m_dueTime = DateTime.Now.AddMilliseconds(this.Interval);
            base.Start();
        }

        private void ElapsedAction(object sender, ElapsedEventArgs e)
        {
            if (this.AutoReset)
            {
                m_dueTime = DateTime.Now.AddMilliseconds(this.Interval);
            }
        }

        /// <summary>
        /// Stop timer
        /// </summary>
        public new void Stop()
        {
            m_dueTime = DateTime.Now;
            base.Stop();
        }

    }
}
