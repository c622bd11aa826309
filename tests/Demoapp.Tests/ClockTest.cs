using System;
using System.Windows.Threading;
using Xunit;

// The stand-in's dispatcher clock and MediaElement.Playing are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Demoapp.Tests
{
    /// <summary>
    /// Each test starts with no timers left running by another, and moves the stand-in's clock
    /// without waiting.
    /// </summary>
    public abstract class ClockTest
    {
        private readonly TimeSpan start;

        protected ClockTest()
        {
            Dispatcher.Reset();
            start = Dispatcher.Now;
        }

        /// <summary>
        /// Runs the dispatcher up to milliseconds after the test began.
        /// </summary>
        protected void RunTo(double milliseconds)
        {
            Dispatcher.RunUntil(start + TimeSpan.FromMilliseconds(milliseconds));
        }
    }
}
