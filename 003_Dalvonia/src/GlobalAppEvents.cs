/*
 * Holds one process-wide flag on a ManualResetEvent that any thread can raise and that a poller
 * consumes by testing and clearing it.
 */
using System;
using System.Threading;

namespace Dalvonia
{
    static class GlobalAppEvents
    {

        /// <summary>
        /// Starts signaled, so the first IsUIUpdateNeeded call returns true.
        /// </summary>
        static ManualResetEvent  m_UINeedsUpdate= new ManualResetEvent(true);

        public static void TriggerUINeedsUpdate()
        {
            m_UINeedsUpdate.Set();
        }
        public static Boolean IsUIUpdateNeeded()
        {
            // A zero timeout tests the signal without blocking, then Reset consumes it so each
            // trigger yields one true.
            if (m_UINeedsUpdate.WaitOne(0))
            {
                m_UINeedsUpdate.Reset();
                return true;
            }
            return false;
        }


    }
  
}
