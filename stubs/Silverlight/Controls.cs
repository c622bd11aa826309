// Stand-in for the Silverlight 2 runtime (System.Windows.Controls), which no registry serves: only
// the members that the project calls, with plain behaviour. It renders, plays and decodes nothing.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Adding an element raises its Loaded, as entering the visual tree does.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            if (item is FrameworkElement)
            {
                ((FrameworkElement)item).RaiseLoaded();
            }
        }
    }

    public class Panel : FrameworkElement
    {
        private UIElementCollection children = new UIElementCollection();

        public UIElementCollection Children
        {
            get { return children; }
        }

        public Brush Background { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty TopProperty = new DependencyProperty(0.0);
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(0.0);
    }

    public class Grid : Panel
    {
    }

    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public enum MediaElementState
    {
        Stopped,
        Playing
    }

    /// <summary>
    /// Keeps what it is told; Play tells the host, the stand-in for the speakers.
    /// </summary>
    public class MediaElement : FrameworkElement
    {
        private Stream stream;

        /// <summary>
        /// Raised with the element as sender each time an element starts to play.
        /// </summary>
        public static event EventHandler Playing;

        public Uri Source { get; set; }
        public TimeSpan Position { get; set; }
        public double Volume { get; set; } = 0.5;
        public bool AutoPlay { get; set; } = true;
        public MediaElementState CurrentState { get; private set; }

        public void SetSource(Stream stream)
        {
            this.stream = stream;
        }

        public void Play()
        {
            CurrentState = MediaElementState.Playing;
            if (Playing != null)
            {
                Playing(this, EventArgs.Empty);
            }
        }

        public void Stop()
        {
            CurrentState = MediaElementState.Stopped;
            Position = TimeSpan.Zero;
        }
    }

    /// <summary>
    /// In System.Windows.Controls, where Silverlight 2 has it.
    /// </summary>
    public class DeepZoomImageTileSource
    {
        public DeepZoomImageTileSource(Uri sourceUri)
        {
            UriSource = sourceUri;
        }

        public Uri UriSource { get; set; }
    }

    /// <summary>
    /// Keeps the viewport in logical units, where the image is 1 wide: ViewportOrigin is the
    /// logical point at the element's top left corner and ViewportWidth the logical width that the
    /// element shows. It opens no image.
    /// </summary>
    public class MultiScaleImage : FrameworkElement
    {
        public DeepZoomImageTileSource Source { get; set; }
        public Point ViewportOrigin { get; private set; }
        public double ViewportWidth { get; private set; } = 1.0;

        public event RoutedEventHandler ImageOpenSucceeded;
        public event ExceptionRoutedEventHandler ImageOpenFailed;
        public event RoutedEventHandler MotionFinished;

        /// <summary>
        /// One element pixel is ViewportWidth / Width logical units on both axes.
        /// </summary>
        public Point ElementToLogicalPoint(Point elementPoint)
        {
            double scale = ViewportWidth / Width;
            return new Point(ViewportOrigin.X + elementPoint.X * scale, ViewportOrigin.Y + elementPoint.Y * scale);
        }

        /// <summary>
        /// A factor above 1 zooms in. The logical point stays where it is on the element.
        /// </summary>
        public void ZoomAboutLogicalPoint(double zoomIncrementFactor, double zoomCenterLogicalX, double zoomCenterLogicalY)
        {
            ViewportWidth /= zoomIncrementFactor;
            ViewportOrigin = new Point(zoomCenterLogicalX - (zoomCenterLogicalX - ViewportOrigin.X) / zoomIncrementFactor,
                zoomCenterLogicalY - (zoomCenterLogicalY - ViewportOrigin.Y) / zoomIncrementFactor);
            if (MotionFinished != null)
            {
                MotionFinished(this, new RoutedEventArgs());
            }
        }
    }
}
