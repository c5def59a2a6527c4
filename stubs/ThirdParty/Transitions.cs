// Stand-in for the Transitions library (timed animation of control properties): a Transition
// moves integer properties of controls (e.g. "Left", "Top") from their current values to target
// values, linearly over the given time, stepped by a WinForms timer on the UI thread, and raises
// TransitionCompletedEvent at the end. Only the members the client calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace Transitions
{
    /// <summary>
    /// Linear timing: the value moves by the same amount in each millisecond of the duration.
    /// </summary>
    public class TransitionType_Linear
    {
        internal readonly int m_nDuration;

        /// <param name="iTransitionTimeInMilliseconds">The length of the animation.</param>
        public TransitionType_Linear(int iTransitionTimeInMilliseconds)
        {
            if (iTransitionTimeInMilliseconds <= 0)
            {
                throw new ArgumentException("The transition time must be greater than zero.");
            }
            m_nDuration = iTransitionTimeInMilliseconds;
        }
    }

    public class Transition
    {
        /// <summary>
        /// The arguments of TransitionCompletedEvent.
        /// </summary>
        public class Args : EventArgs
        {
        }

        private class Animated
        {
            public Control Target;
            public PropertyInfo Property;
            public int Start;
            public int End;
        }

        private const int TimerInterval = 15;

        private readonly TransitionType_Linear m_oType;
        private readonly List<Animated> m_lItems = new List<Animated>();
        private Timer m_oTimer;
        private Stopwatch m_oClock;

        public event EventHandler<Args> TransitionCompletedEvent;

        public Transition(TransitionType_Linear transitionMethod)
        {
            m_oType = transitionMethod;
        }

        /// <summary>
        /// Adds an integer property of a control to animate to the given value. Its start value is
        /// read when run() is called.
        /// </summary>
        public void add(Control target, string strPropertyName, int destinationValue)
        {
            PropertyInfo property = target.GetType().GetProperty(strPropertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || property.PropertyType != typeof(int) || !property.CanRead || !property.CanWrite)
            {
                throw new ArgumentException("Cannot animate property " + strPropertyName + " of " + target.GetType().Name + ": it must be a readable and writable int.");
            }
            m_lItems.Add(new Animated { Target = target, Property = property, End = destinationValue });
        }

        /// <summary>
        /// Starts the animation; it runs on the calling (UI) thread's message loop.
        /// </summary>
        public void run()
        {
            foreach (Animated item in m_lItems)
            {
                item.Start = (int)item.Property.GetValue(item.Target, null);
            }
            m_oClock = Stopwatch.StartNew();
            m_oTimer = new Timer { Interval = TimerInterval };
            m_oTimer.Tick += OnTick;
            m_oTimer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            double dFraction = Math.Min(1.0, m_oClock.Elapsed.TotalMilliseconds / m_oType.m_nDuration);
            foreach (Animated item in m_lItems)
            {
                if (item.Target.IsDisposed)
                {
                    continue;
                }
                int value = item.Start + (int)Math.Round((item.End - item.Start) * dFraction);
                item.Property.SetValue(item.Target, value, null);
            }
            if (dFraction < 1.0)
            {
                return;
            }
            m_oTimer.Stop();
            m_oTimer.Dispose();
            m_oTimer = null;
            TransitionCompletedEvent?.Invoke(this, new Args());
        }
    }
}
