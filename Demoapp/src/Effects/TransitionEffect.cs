using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Demoapp.Effects
{
    /// <summary>
    /// 3D Effect with rotating cube.
    /// </summary>
    public class TransitionEffect : Effect
    {
        /// <summary>
        /// Static, so every instance shares it. app_Run overwrites X and Z on each frame while Y
        /// stays at -8.
        /// </summary>
        private static Balder.Math.Vector cameraPosition = new Balder.Math.Vector(15, -8, 15);
        private static Balder.Math.Vector targetPosition = new Balder.Math.Vector(0, 0, 0);
        private Balder.Application app;
        private double rotation = 0;

        private MandelbrotZoomer mankka;

        public override void Init(int height, int width, Canvas canvas)
        {
            // Balder needs an owner page, so only the four-argument Init below may be used.
            throw new Exception("Illegal call");
        }

        public void asetaMankka(MandelbrotZoomer man)
        {
            this.mankka = man;
        }

        /// <summary>
        /// Initialise function needed for Balder.Application
        /// </summary>
        /// <param name="height">Height</param>
        /// <param name="width">Width</param>
        /// <param name="canvas">Canvas</param>
        /// <param name="owner">Page or otherwise balder needs owner object</param>
        public void Init(int height, int width, Canvas canvas, Page owner)
        {
            this.canvas = canvas;
            app = new Balder.Application();
            app.Initialize(owner, canvas, 200);
            app.Width = width;
            // Sets backgroundcolor for the 3d world.
            app.Background = new SolidColorBrush(Colors.Black);
            app.Height = height;

            // Creates a viewport.
            // The viewport is the 3d rendering area.
            app.Viewport = new Balder.Viewport(width, height);
            app.Viewport.Scene = new Balder.Scene();

            BitmapImage bmp = new BitmapImage(new Uri("tausta.jpg", UriKind.Relative));

            this.addItem(new Balder.Objects.Cube(10, 10, 10, bmp));
        }

        /// <summary>
        /// Rotates the camera around the cube on each frame.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void app_Run(object sender, EventArgs e)
        {
            // The camera orbits the origin at radius 25 in the X-Z plane, moving 0.25 radians per
            // frame, so one lap takes 2π / 0.25 ≈ 25 frames. The first frame (rotation 0) puts it
            // at X = 0, Z = 25, which replaces the initial (15, -8, 15).
            cameraPosition.Z = 25 * System.Math.Cos(this.rotation);
            cameraPosition.X = 25 * System.Math.Sin(this.rotation);
            this.rotation += 0.25;
            app.Viewport.Camera.Position = cameraPosition;
            // Target is the position that camera is looking at.
            app.Viewport.Camera.Target = targetPosition;
        }

        private void app_Loaded(object sender, RoutedEventArgs e)
        {
        }
        public void addMesh(Balder.Objects.Mesh mesh)
        {
            app.Viewport.Scene.Nodes.Add(mesh);
        }
        public void addItem(Balder.Objects.Geometry geom)
        {
            app.Viewport.Scene.Nodes.Add(geom);
        }

        /// <summary>
        /// Hooks the Loaded and Run handlers, puts the application on the canvas and marks the effect running.
        /// </summary>
        public override void Start()
        {
            // Each call adds the handlers again, so every Start must be paired with Stop. Two
            // Starts in a row would run app_Run twice per frame and turn the camera twice as fast.
            app.Loaded += new RoutedEventHandler(app_Loaded);
            app.Run += new EventHandler(app_Run);
            canvas.Children.Clear();
            canvas.Children.Add(app);
            running = true;
        }
        public override void Start(double length)
        {
            timeToLive = length;
            Start();
        }

        public override void Stop()
        {
            // Before Init has set the canvas, Stop does nothing. rotation is not reset, so a
            // restart continues the orbit where it stopped.
            if (canvas != null)
            {

            canvas.Children.Clear();
            // Removing a new delegate still detaches the one added in Start, because delegates
            // compare by target and method.
            app.Loaded -= new RoutedEventHandler(app_Loaded);
            app.Run -= new EventHandler(app_Run);
                running = false;
            }
        }
    }
}
