using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Threading;
using Demoapp.Filters;

namespace Demoapp.Effects
{
    /// <summary>
    /// Base class for each Effect.
    /// Provides functions for basic Start and Stop and some variables for every effect.
    /// </summary>
    public abstract class Effect
    {
        protected bool running = false;
        /// <summary>
        /// Stays false until a subclass sets it. Page spins on GetReadyToRun for MandelbrotZoomer,
        /// so an effect polled that way must set it or the Page constructor never returns.
        /// </summary>
        protected bool readyToRun = false;
        private List<Filter> filters = new List<Filter>();
        /// <summary>
        /// In the subclasses shown, height, width and canvas hold the values passed to Init.
        /// </summary>
        protected int height;
        protected int width;
        protected Canvas canvas;
        protected DispatcherTimer timer;

        protected double totaltime;
        /// <summary>
        /// This is a value for Effect to determine how long it should run.
        /// </summary>
        protected double timeToLive;

        /// <summary>
        /// Initialises the effect.
        /// </summary>
        /// <param name="height">Height for Effect</param>
        /// <param name="width">Width for Effect</param>
        /// <param name="canvas">Canvas for Effect</param>
        public abstract void Init(int height, int width, Canvas canvas);
        /// <summary>
        /// TransitionEffect stores length in timeToLive; DeepZoomer ignores it.
        /// </summary>
        public abstract void Start(double length);
        public abstract void Start();
        public abstract void Stop();

        public bool GetRunning()
        {
            return running;
        }
        public bool GetReadyToRun()
        {
            return readyToRun;
        }
        /// <summary>
        /// Not supported yet really.
        /// </summary>
        /// <param name="filter">Add filter to effect</param>
        protected void addFilter(Filter filter)
        {
            filters.Add(filter);
        }
        /// <summary>
        /// Not supported yet really.
        /// </summary>
        /// <param name="filter">remove filter from effect</param>
        protected void removeFilter(Filter filter)
        {
            filters.Remove(filter);
        }
        /// <summary>
        /// Not supported yet really.
        /// </summary>
        protected void clearFilters()
        {
            filters.Clear();
        }
    }
}
