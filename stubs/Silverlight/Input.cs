// Stand-in for the Silverlight 2 runtime (System.Windows.Input), which no registry serves: only the
// members that the project calls.
using System;

namespace System.Windows.Input
{
    public enum Key
    {
        Space = 9
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; private set; }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
        private Point position;

        internal MouseButtonEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>
        /// There is no layout, so this is the position that the host gave, relative to the root,
        /// whatever relativeTo is.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }
}
