/*
 * Animates 800 green dots placed on a sphere of radius 30 and turned a little on every timer tick,
 * drawn as a pseudo-3D cloud around a fixed screen center. Init finds each dot's start position by
 * rotating the point (30, 0, 0) through angles that advance from dot to dot. Each tick rotates
 * every stored position by small time-varying angles, then drops z to place the dot on screen and
 * uses z to size it. Start and Stop run and halt the timer, with an optional time limit.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows;

namespace Demoapp.Effects
{
    /// <summary>
    /// Simple 3d/2d effect that has points translated next to each other and rotated.
    /// PROS:
    /// Simple
    /// 
    /// CONS:
    /// Frame ratio varies a little depending on how many points the effect has.
    /// </summary>
    public class Simple3D : Effect
    {
        private static int lineLength = 10;
        /// <summary>
        /// Static and raised by one every tick, so all instances share its value; only its
        /// remainders modulo 20 and 5 are used.
        /// </summary>
        private static int lineSkip = 20;
        /// <summary>
        /// Number of dots: it sizes pointsOriginal and bounds both loops.
        /// </summary>
        private static int lineAmount = 800;

        private Random rnd;
        private int rollBackPosition = 0;
        private int transferX = 0;
        private int transferY = 0;
        private double speedX = 5;
        private double speedY = 5;

        private LinePoint[] pointsOriginal = new LinePoint[lineAmount];
        private Point[] pointsTranslate = new Point[lineAmount * 3];
        private Line[] rollLines = new Line[lineAmount * lineLength];
        private double degree = 0;
        private Deg[] rollBack = new Deg[lineAmount * lineLength];

        private bool readyToRoll = true;
        
        /// <summary>
        /// Three doubles, used both as a point's coordinates and as rotation angles in radians
        /// about each axis.
        /// </summary>
        private struct Deg 
        {
            public double x, y, z;
        }

        /// <summary>
        /// A dot's current unscaled position, its last rotation angles and the ellipse that shows
        /// it. Because it is a struct, the tick writes through pointsOriginal[i] directly; changes
        /// made to a copy would be lost.
        /// </summary>
        private struct LinePoint 
        {
            public double x, y, z;
            public Deg deg;
            public Ellipse ellipse;
        }
        
        public Simple3D()
            : base()
        {

        }

        public override void Init(int height, int width, Canvas canvas)
        {
            this.width = width;
            this.height = height;
            this.canvas = canvas;

            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
            timer.Tick += new EventHandler(timer_Tick);

            rnd = new Random(12134151);

            Deg degCube;
            degCube.x = 0;
            degCube.y = 0;
            degCube.z = 0;

            for (int i = 0; i < lineAmount; i++)
            {

                // y advances by π/20 per dot and wraps once it reaches 2π, roughly every 40 dots,
                // each time stepping z by π/20. With 800 dots z stays at or below π, so the x
                // branch never runs.
                degCube.y += Math.PI / 20;
                if (degCube.y >= Math.PI * 2)
                {
                    degCube.z += Math.PI / 20;
                    degCube.y = 0;

                }

                if (degCube.z >= Math.PI * 2)
                {
                    degCube.x += Math.PI / 10;
                    degCube.z = 0;
                }


                // Every dot starts from the same point on the x axis; rotation keeps it at
                // distance 30 from the origin.
                Deg org;
                org.x = 30;
                org.y = 0;
                org.z = 0;

                LinePoint lPoint;
                lPoint.ellipse = new Ellipse();
                lPoint.ellipse.Width = 10;
                lPoint.ellipse.Height = 10;
                lPoint.ellipse.Fill = new SolidColorBrush(Colors.Green);

                Deg rotatedCub = rotation(org, degCube);
                lPoint.deg = degCube;
                lPoint.x = rotatedCub.x;
                lPoint.y = rotatedCub.y;
                lPoint.z = rotatedCub.z;
                // Initial placement, scaled by 5 around (250, 150); the first tick moves every dot
                // around the fixed center.
                lPoint.ellipse.SetValue(Canvas.TopProperty, lPoint.y * 5 + 150);
                lPoint.ellipse.SetValue(Canvas.LeftProperty, lPoint.x * 5 + 250);

                this.canvas.Children.Add(lPoint.ellipse);
                pointsOriginal[i] = lPoint;

            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            totaltime += timer.Interval.TotalMilliseconds;
            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
                return;
            }

            degree += 0.1;

            // Fixed screen center in canvas pixels.
            int centerX = 640;
            int centerY = 360;

            lineSkip += 1;
            for (int i = 0; i < lineAmount; i++)
            {
                Deg org;
                org.x = pointsOriginal[i].x;
                org.y = pointsOriginal[i].y;
                org.z = pointsOriginal[i].z;

                // These angles are per-tick increments, not absolute angles. The x angle cycles
                // between 0.01 and 0.035 as degree % 2 rises, y swings within ±0.1, and z stays at
                // -0.03, so the cloud keeps tumbling.
                pointsOriginal[i].deg.x = 0.01 + degree % 2 / 80;
                pointsOriginal[i].deg.y = Math.Sin(degree / 10) / 10;
                pointsOriginal[i].deg.z = -0.03;

                // Rotates the position left by the previous tick, so the rotations add up over
                // time.
                Deg org2 = rotation(org, pointsOriginal[i].deg);

                double speed = 1;
                // The one dot in 20 whose index matches lineSkip % 20 is pushed out by 1.4. On
                // ticks where lineSkip is a multiple of 5, every other dot gets 1.1. The chosen
                // dot shifts by one index each tick.
                if (i % 20 == lineSkip % 20)
                {
                    speed = 1.4;
                }
                else if(lineSkip % 5 == 0)
                {
                    speed = 1.1;
                }

                // The scaled values serve only for drawing. Below they are overwritten with the
                // unscaled org2, so the push does not build up from tick to tick.
                pointsOriginal[i].x = org2.x * speed * 5;
                pointsOriginal[i].y = org2.y * speed * 5;
                pointsOriginal[i].z = org2.z * speed * 5;

                pointsOriginal[i].ellipse.SetValue(Canvas.TopProperty, pointsOriginal[i].y + centerY);
                pointsOriginal[i].ellipse.SetValue(Canvas.LeftProperty, pointsOriginal[i].x + centerX);

                // Diameter grows with z: z = 30 gives 61/15 + 1 ≈ 5.07 pixels, and z = -30 gives
                // about 1.07.
                pointsOriginal[i].ellipse.Width = ((org2.z + 31) / 15) + 1;
                pointsOriginal[i].ellipse.Height = ((org2.z + 31) / 15) + 1;

                pointsOriginal[i].x = org2.x;
                pointsOriginal[i].y = org2.y;
                pointsOriginal[i].z = org2.z;

            }
        }

        public override void Start()
        {
            Start(0);
        }

        public override void Start(double time)
        {
            running = true;
            timeToLive = time;
            totaltime = 0;
            timer.Start();
        }

        public override void Stop()
        {
            // Guards a Stop before Init, when no timer exists yet. Clearing removes every dot.
            if (canvas != null)
            {
                timer.Stop();
                canvas.Children.Clear();
            }
            running = false;
        }

        /// <summary>
        /// Rotation about the x axis by deg radians; x is unchanged.
        /// </summary>
        private Deg rotateX(Deg pt0, double deg)
        {
            Deg pt1;
            pt1.x = pt0.x;
            pt1.y = pt0.y * Math.Cos(deg) - pt0.z * Math.Sin(deg);
            pt1.z = pt0.y * Math.Sin(deg) + pt0.z * Math.Cos(deg);

            return pt1;
        }

        private Deg rotateY(Deg pt0, double deg)
        {
            Deg pt1;
            pt1.x = pt0.x * Math.Cos(deg) + pt0.z * Math.Sin(deg);
            pt1.y = pt0.y;
            pt1.z = -(pt0.x * Math.Sin(deg)) + pt0.z * Math.Cos(deg);

            return pt1;
        }

        private Deg rotateZ(Deg pt0, double deg)
        {
            Deg pt1;
            pt1.x = pt0.x * Math.Cos(deg) - pt0.y * Math.Sin(deg);
            pt1.y = pt0.x * Math.Sin(deg) + pt0.y * Math.Cos(deg);
            pt1.z = pt0.z;

            return pt1;
        }

        /// <summary>
        /// Applies the x, then y, then z rotation. Rotations do not commute, so changing the order
        /// changes the result.
        /// </summary>
        private Deg rotation(Deg pt0, Deg deg) 
        {
            Deg newPt0 = new Deg();
            newPt0 = rotateX(pt0, deg.x);
            newPt0 = rotateY(newPt0, deg.y);
            newPt0 = rotateZ(newPt0, deg.z);

            return newPt0;
        }
    }
}
