// Stand-in for the Silverlight 2 runtime (System.Windows.Threading), which no registry serves: the
// DispatcherTimer that the project calls, on the dispatcher's clock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Threading
{
    /// <summary>
    /// The dispatcher's clock. Running it up to a time fires the ticks that are due by then in
    /// time order, on the calling thread. A tick fired late is not made up: the next one falls one
    /// Interval after the time it fired at. The host runs it against the wall clock; a test
    /// runs it ahead without waiting.
    /// </summary>
    public static class Dispatcher
    {
        private static List<DispatcherTimer> timers = new List<DispatcherTimer>();

        public static TimeSpan Now { get; private set; }

        public static void RunUntil(TimeSpan time)
        {
            DispatcherTimer next;
            while ((next = timers.Where(t => t.due <= time).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                if (next.due > Now)
                {
                    Now = next.due;
                }
                next.due = Now + next.Interval;
                next.RaiseTick();
            }
            if (time > Now)
            {
                Now = time;
            }
        }

        /// <summary>
        /// Drops every timer, as a new plug-in instance starts with none. Each test begins here.
        /// </summary>
        internal static void Reset()
        {
            timers.Clear();
        }

        internal static void Start(DispatcherTimer timer)
        {
            timer.due = Now + timer.Interval;
            if (!timers.Contains(timer))
            {
                timers.Add(timer);
            }
        }

        internal static void Stop(DispatcherTimer timer)
        {
            timers.Remove(timer);
        }
    }

    public class DispatcherTimer
    {
        internal TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            Dispatcher.Start(this);
        }

        public void Stop()
        {
            Dispatcher.Stop(this);
        }

        internal void RaiseTick()
        {
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }
    }
}
