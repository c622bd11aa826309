// Stand-in for the Silverlight 2 runtime (System.Windows.Media, System.Windows.Shapes), which no
// registry serves: only the members that the project calls. It draws and decodes nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color() { A = a, R = r, G = g, B = b };
        }
    }

    public sealed class Colors
    {
        public static Color Black
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public static Color Green
        {
            get { return Color.FromArgb(255, 0, 128, 0); }
        }

        public static Color Orange
        {
            get { return Color.FromArgb(255, 255, 165, 0); }
        }

        public static Color Yellow
        {
            get { return Color.FromArgb(255, 255, 255, 0); }
        }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public static readonly DependencyProperty ColorProperty = new DependencyProperty(new Color());

        /// <summary>
        /// The colour is kept only under ColorProperty, read back with GetValue; this stub has no
        /// Color property, which Silverlight's SolidColorBrush has.
        /// </summary>
        public SolidColorBrush(Color color)
        {
            SetValue(ColorProperty, color);
        }
    }

    public class ImageSource : DependencyObject
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1.0;
        public double ScaleY { get; set; } = 1.0;
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class TransformGroup : Transform
    {
        private List<Transform> children = new List<Transform>();

        /// <summary>
        /// A plain List in this stub, where Silverlight's TransformGroup.Children is a
        /// TransformCollection.
        /// </summary>
        public List<Transform> Children
        {
            get { return children; }
        }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Declares the namespace that the files import; nothing in it is called.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage()
        {
        }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }

        /// <summary>
        /// The stream given last to SetSource, kept undecoded.
        /// </summary>
        internal Stream StreamSource { get; private set; }

        public void SetSource(Stream streamSource)
        {
            StreamSource = streamSource;
        }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class Ellipse : Shape
    {
    }

    public class Rectangle : Shape
    {
    }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }
}
