// Stand-in for the Balder 3D engine, which no registry serves: only the members that
// TransitionEffect calls. It keeps the scene and the camera and raises Run once a frame while the
// application is on its canvas; it draws nothing.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Balder
{
    public class Application : FrameworkElement
    {
        /// <summary>
        /// The stand-in's frame time.
        /// </summary>
        public static readonly TimeSpan FrameTime = new TimeSpan(0, 0, 0, 0, 40);

        private Canvas canvas;
        private DispatcherTimer frames = new DispatcherTimer();

        public Application()
        {
            frames.Interval = FrameTime;
            frames.Tick += new EventHandler(frames_Tick);
            Loaded += new RoutedEventHandler(Application_Loaded);
        }

        public Brush Background { get; set; }
        public Viewport Viewport { get; set; }

        public event EventHandler Run;

        /// <summary>
        /// The stand-in keeps the canvas, to know when the application is on it; it does not use
        /// owner or the third argument.
        /// </summary>
        public void Initialize(UserControl owner, Canvas canvas, int option)
        {
            this.canvas = canvas;
        }

        private void Application_Loaded(object sender, RoutedEventArgs e)
        {
            frames.Start();
        }

        private void frames_Tick(object sender, EventArgs e)
        {
            if (!canvas.Children.Contains(this))
            {
                frames.Stop();
            }
            else if (Run != null)
            {
                Run(this, EventArgs.Empty);
            }
        }
    }

    public class Viewport
    {
        private Camera camera = new Camera();

        public Viewport(int width, int height)
        {
        }

        public Scene Scene { get; set; }

        public Camera Camera
        {
            get { return camera; }
        }
    }

    public class Camera
    {
        public Balder.Math.Vector Position { get; set; }
        public Balder.Math.Vector Target { get; set; }
    }

    public class Scene
    {
        private List<Balder.Objects.Geometry> nodes = new List<Balder.Objects.Geometry>();

        public List<Balder.Objects.Geometry> Nodes
        {
            get { return nodes; }
        }
    }
}

namespace Balder.Objects
{
    public class Geometry
    {
    }

    public class Mesh : Geometry
    {
    }

    public class Cube : Geometry
    {
        public Cube(double width, double height, double depth, BitmapImage texture)
        {
        }
    }
}

namespace Balder.Math
{
    public class Vector
    {
        public Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
