// Stand-in for the Silverlight 2 runtime (System.Windows), which no registry serves: only the
// members that the project calls, with plain behaviour. It renders nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class Application
    {
        private static readonly XNamespace xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public event StartupEventHandler Startup;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// The host calls this once, as the plug-in does when the application starts.
        /// </summary>
        public void RaiseStartup()
        {
            if (Startup != null)
            {
                Startup(this, new StartupEventArgs());
            }
        }

        /// <summary>
        /// Reads the XAML that "/Assembly;component/Path" names from that assembly's resources,
        /// sets the root's attributes on component and builds the elements below it into it.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Assembly assembly = Assembly.Load(parts[0]);
            using (Stream stream = assembly.GetManifestResourceStream(parts[1]))
            {
                FrameworkElement root = (FrameworkElement)component;
                Build(root, XElement.Load(stream), root);
            }
        }

        private static void Build(FrameworkElement element, XElement node, FrameworkElement scope)
        {
            foreach (XAttribute attribute in node.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == xaml + "Name")
                {
                    scope.names[attribute.Value] = element;
                }
                else if (attribute.Name.Namespace == XNamespace.None)
                {
                    PropertyInfo property = element.GetType().GetProperty(attribute.Name.LocalName);
                    property.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            foreach (XElement childNode in node.Elements())
            {
                Type type = typeof(Application).Assembly.GetTypes().Single(t => t.Name == childNode.Name.LocalName && typeof(FrameworkElement).IsAssignableFrom(t));
                FrameworkElement child = (FrameworkElement)Activator.CreateInstance(type);
                Build(child, childNode, scope);
                if (element is Panel)
                {
                    ((Panel)element).Children.Add(child);
                }
                else
                {
                    ((UserControl)element).Content = child;
                }
            }
        }
    }

    public class DependencyProperty
    {
        internal readonly object defaultValue;

        internal DependencyProperty(object defaultValue)
        {
            this.defaultValue = defaultValue;
        }
    }

    public class DependencyObject
    {
        private Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }

        /// <summary>
        /// The value set last, or the property's default when none was set.
        /// </summary>
        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.defaultValue;
        }
    }

    public class UIElement : DependencyObject
    {
        public double Opacity { get; set; } = 1.0;
        public Brush OpacityMask { get; set; }
        public Transform RenderTransform { get; set; }

        public event KeyEventHandler KeyDown;
        public event MouseButtonEventHandler MouseLeftButtonDown;

        /// <summary>
        /// There is no layout to redo.
        /// </summary>
        public void InvalidateArrange()
        {
        }

        /// <summary>
        /// The host calls this to deliver a key press, as the plug-in does.
        /// </summary>
        public void RaiseKeyDown(Key key)
        {
            if (KeyDown != null)
            {
                KeyDown(this, new KeyEventArgs(key));
            }
        }

        /// <summary>
        /// The host calls this to deliver a left click at position (relative to the root), as the
        /// plug-in does once hit-testing has found this element.
        /// </summary>
        public void RaiseMouseLeftButtonDown(Point position)
        {
            if (MouseLeftButtonDown != null)
            {
                MouseLeftButtonDown(this, new MouseButtonEventArgs(position));
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// The names that LoadComponent found in the XAML loaded into this element.
        /// </summary>
        internal Dictionary<string, object> names = new Dictionary<string, object>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object element;
            return names.TryGetValue(name, out element) ? element : null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, new RoutedEventArgs());
            }
        }
    }

    public struct Point
    {
        public Point(double x, double y)
            : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void ExceptionRoutedEventHandler(object sender, ExceptionRoutedEventArgs e);

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Documents
{
    /// <summary>
    /// Declares the namespace that the files import; nothing in it is called.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// Declares the namespace that the files import; nothing in it is called.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
