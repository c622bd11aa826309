/*
 * Runs a deep-zoom image viewer as an effect that keeps zooming into a tile collection. Init sizes
 * the image, sets its source and hooks a 175 ms timer, the motion-finished event and a left-click
 * handler on the shared canvas. Start then makes the image the canvas's only child and starts the
 * timer. Once the first zoom animation finishes, `loaded` is set and each tick zooms in by 1.2
 * about a fixed point, while clicks zoom in by 1.2 about the clicked point. All zooming goes
 * through Zoom, and Init must run before Start or Stop because it creates the timer and stores the
 * canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Threading;

namespace Demoapp.Effects
{
    public class DeepZoomer : Effect
    {
        private MultiScaleImage zoomer;
        /// <summary>
        /// This private field hides the base class's protected timer; every method here uses this
        /// one.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Stays false until the first zoom animation finishes, so the timer's ticks do nothing
        /// before that; Stop never resets it, so a later Start zooms from its first tick.
        /// </summary>
        private bool loaded = false;

        /// <summary>
        /// The image and its event handlers are created here, so Init only has to size the image,
        /// set its source and hook the timer.
        /// </summary>
        public DeepZoomer()
        {
            zoomer = new MultiScaleImage();
            zoomer.Loaded += new RoutedEventHandler(zoomer_Loaded);
            zoomer.ImageOpenSucceeded += new RoutedEventHandler(zoomer_ImageOpenSucceeded);
            zoomer.ImageOpenFailed += new ExceptionRoutedEventHandler(zoomer_ImageOpenFailed);
        }

        private void zoomer_ImageOpenFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        private void zoomer_ImageOpenSucceeded(object sender, RoutedEventArgs e)
        {
        }

        private void zoomer_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs when the image enters the visual tree on Start. It zooms out to half size about
            // the canvas centre and reads canvas, so Init must come first.
            Zoom(0.5, new Point(canvas.Width / 2, canvas.Height / 2));
        }

        public override void Init(int height, int width, System.Windows.Controls.Canvas canvas)
        {
            timer = new DispatcherTimer();
            this.height = height;
            this.width = width;

            this.canvas = canvas;

            zoomer.Height = height;
            zoomer.Width = width;
            zoomer.Source = new DeepZoomImageTileSource(new Uri("dzc_output.xml", UriKind.Relative));
            // At 175 ms a tick fires about 5.7 times a second.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 175);
            timer.Tick += new EventHandler(timer_Tick);
            zoomer.MotionFinished += new RoutedEventHandler(zoomer_MotionFinished);
            // The click handler is attached to the shared canvas, not to the image.
            this.canvas.MouseLeftButtonDown += new MouseButtonEventHandler(drawPanel_MouseLeftButtonDown);

        }

        void drawPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is relative to the zoomer, as Zoom expects.
            Point point = e.GetPosition(zoomer);
            // A factor above 1 zooms in, so each click brings the view 20% closer about the
            // clicked point.
            Zoom(1.2,point);
            
        }

        private void zoomer_MotionFinished(object sender, System.Windows.RoutedEventArgs e)
        {
                // The first motion to finish is the 0.5 zoom-out started from zoomer_Loaded; after
                // it, timer ticks start zooming.
                loaded = true;

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (loaded)
            {
                    // The point is in element coordinates and goes through Zoom; after 10 ticks
                    // (1.75 s) the view is 1.2^10 ≈ 6.19 times closer.
                    Zoom(1.2, new Point(749.3926, 468.526));
            }

        }

        public override void Start()
        {
            canvas.Children.Clear();
            // Clearing first leaves the image as the only child; adding it raises Loaded, which
            // starts the first zoom.
            canvas.Children.Add(zoomer);
            timer.Start();
        }

        /// <summary>
        /// The length is ignored here; this overload just starts the effect.
        /// </summary>
        public override void Start(double length)
        {
            this.Start();
        }

        public void Zoom(double zoom, Point pointToZoom)
        {
            // ZoomAboutLogicalPoint takes logical coordinates, where the image width spans 0 to 1,
            // so the pixel point is converted first.
            Point point = zoomer.ElementToLogicalPoint(pointToZoom);
            zoomer.ZoomAboutLogicalPoint(zoom, point.X, point.Y);
        }

        public override void Stop()
        {
            // Stopping the timer halts the automatic zoom, and clearing the canvas removes the
            // image.
            timer.Stop();
            canvas.Children.Clear();
        }
    }
}
