/*
 * Animates a cloud of 400 points on a sphere of radius 30 between two galaxy images, each point
 * trailing lines drawn from a ring of its recent positions. Init builds every WPF element and the
 * timer, and Start then runs the timer. Each tick rotates every point by small angles, moves its
 * dot around the canvas centre (640,360), stores the scaled position in the point's history ring
 * and redraws part of its trail from that ring. Point i owns history and line slots i*10 to
 * i*10+9, and rollBackPosition picks the slot written this tick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using System.Windows.Threading;

namespace Demoapp.Effects
{
    public class FurryBall : Effect
    {
        /// <summary>
        /// Number of history samples, and of trail line slots, kept for each point.
        /// </summary>
        private static int lineLength = 10;
        private static int lineSkip = 20;
        /// <summary>
        /// Number of points in the cloud; the history and line arrays hold lineAmount*lineLength
        /// entries.
        /// </summary>
        private static int lineAmount = 400;

        private Image img;  // Galaksi kuva
        private Image img2; // Galaksi kuva mirror

        private int rollBackPosition = 0;   // Seuraava tallennuspaikka

        private int transferX = 0;              // Galaksin asema X-suunnassa
        private int transferY = 0;              // Galaksin asema Y-suunnassa

        private double speedX = 5.0d;           // Galaksin nopeus X-suunnassa
        private double speedY = 5.0d;           // Galaksin nopeus Y-suunnassa

        private double degree = 0.0d;               // Kaasun liike-suunta
        private bool readyToRoll = true;            // Kaasun syklin seuranta

        private Random rnd;   // Arvonnat

        // Rotaatiodatan kulkua kuvaava taulukko
        private Deg[] rollBack = new Deg[lineAmount * lineLength];

        // Alkupisteet
        private LinePoint[] pointsOriginal = new LinePoint[lineAmount];
        private Point[] pointsTranslate = new Point[lineAmount * 3];

        // Kaasupilven viivat
        private Line[] rollLines = new Line[lineAmount * lineLength];

        // Kuvan kaasua liikuttava koordinaattisto
        struct Deg
        {
            public double x;
            public double y;
            public double z;
        }

        // Kaasua kuvaavan pisteen koordinaatisto ja ellipsi
        struct LinePoint
        {
            public double x;
            public double y;
            public double z;
            /// <summary>
            /// Rotation angles in radians: Init sets the point's sphere angles, and each tick
            /// overwrites them.
            /// </summary>
            public Deg deg;
            public Ellipse ellipse;
        }

        
        /// <summary>
        /// Each galaxy needs its own Image because a WPF element can be the child of only one
        /// panel.
        /// </summary>
        public FurryBall()
        {
            img = new Image();
            img.Source = new BitmapImage(new Uri("galaksi.png", UriKind.Relative));

            img2 = new Image();
            img2.Source = new BitmapImage(new Uri("galaksi.png", UriKind.Relative));

        }

        // Toistuva tapahtuma
        private void timer_Tick(object sender, EventArgs e)
        {
            // totaltime is in milliseconds, so the Start(double) limit is too; a limit of 0 never
            // stops the effect here.
            totaltime += timer.Interval.TotalMilliseconds;
            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
                return;
            }

            // degree grows by 0.25 per tick, so degree*4 is an exact tick count used by the pulse
            // test below.
            degree += 0.25;
            int centerX = 640;
            int centerY = 360;

            // Lasketaan uudet paikat ja viivat
            for (int i = 0; i < lineAmount; i++)
            {
                Deg deg_zero = new Deg();
                deg_zero.x = pointsOriginal[i].x;
                deg_zero.y = pointsOriginal[i].y;
                deg_zero.z = pointsOriginal[i].z;

                // This tick's angles: x runs from 0.01 up to just under 0.035 as degree%2 cycles,
                // y swings slowly within ±0.1, z is fixed.
                pointsOriginal[i].deg.x = 0.01d + ((degree % 2.0d) / 80);
                pointsOriginal[i].deg.y = Math.Sin(degree / 10.0d) / 10.0d;
                pointsOriginal[i].deg.z = - 0.03d;

                // Rotations keep the distance from the origin, so the point stays at radius 30
                // apart from rounding.
                Deg new_points = rotation(deg_zero, pointsOriginal[i].deg);

                double size = 1;
                // On even tick counts both images dim to 0.8 and the cloud draws at 0.4 scale;
                // degree 1.5 gives 6%2=0 and pulses, degree 1.75 gives 7%2=1 and does not.
                if ((degree * 4.0d) % 2.0d == 0)
                {
                    img.Opacity = 0.8d;
                    img2.Opacity = 0.8d;
                    size = 0.4d;
                }
                else
                {
                    img.Opacity = 1.0d;
                    img2.Opacity = 1.0d;
                }
                // These scaled values only place the dot; the unscaled position is written back
                // just below, so scaling never builds up.
                pointsOriginal[i].x = new_points.x * size * 8d;
                pointsOriginal[i].y = new_points.y * size * 8d;
                pointsOriginal[i].z = new_points.z * size * 8d;

                pointsOriginal[i].ellipse.SetValue(Canvas.TopProperty, pointsOriginal[i].y + centerY);
                pointsOriginal[i].ellipse.SetValue(Canvas.LeftProperty, pointsOriginal[i].x + centerX);
                pointsOriginal[i].ellipse.Width = 2;
                pointsOriginal[i].ellipse.Height = 2;

                pointsOriginal[i].x = new_points.x;
                pointsOriginal[i].y = new_points.y;
                pointsOriginal[i].z = new_points.z;

                // History sample at 8 times the position (z at 9.6 times), stored without the
                // pulse size, which is applied when drawing.
                Deg roll1 = new Deg();
                roll1.x = new_points.x * (8d);
                roll1.y = new_points.y * (8d);
                roll1.z = new_points.z * (8d * 1.2);

                rollBack[rollBackPosition + (i * lineLength)] = roll1;

                if (readyToRoll)
                {
                    for (int j = 0; j < (lineLength - 4); j++)
                    {
                        int r1 = (i * lineLength) + (rollBackPosition + j) % lineLength;
                        int r2 = (i * lineLength) + (rollBackPosition + j + 1) % lineLength;
                        rollLines[r1].X1 = rollBack[r1].x * size + centerX;
                        rollLines[r1].Y1 = rollBack[r1].y * size + centerY;
                        rollLines[r1].X2 = rollBack[r2].x * size + centerX;
                        rollLines[r1].Y2 = rollBack[r2].y * size + centerY;

                        // Each redraw shifts the stroke colour: red by 2, green and blue by 1,
                        // wrapping past 255 to 0; alpha keeps its Init value. The index equals r1.
                        Color cl = (Color)rollLines[i * lineLength + (rollBackPosition + j) % lineLength].Stroke.GetValue(SolidColorBrush.ColorProperty);
                        cl.B = (byte)((cl.B + 1) % 256);
                        cl.R = (byte)((cl.R + 2) % 256);
                        cl.G = (byte)((cl.G + 1) % 256);

                        rollLines[i * lineLength + (rollBackPosition + j) % lineLength].Stroke.SetValue(SolidColorBrush.ColorProperty, cl);
                    }
                }
            }

            // Advances the ring slot once per tick, shared by all points.
            rollBackPosition += 1;

            if (rollBackPosition >= lineLength)
            {
                rollBackPosition = 0;
                readyToRoll = true;
            }
        }

        /// <summary>
        /// Must run before Start: it creates the timer, attaches timer_Tick and builds every
        /// element the tick updates.
        /// </summary>
        public override void Init(int height, int width, Canvas canvas)
        {
            this.width = width;
            this.height = height;
            this.canvas = canvas;

            // Timer.Tick-kutsu
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
            timer.Tick += new EventHandler(timer_Tick);

            // Alustetaan kentta
            canvas.Children.Clear();

            // Alustetaan galaksit
            canvas.Children.Add(img);
            canvas.Children.Add(img2);

            img.SetValue(Canvas.LeftProperty, 40d);
            img.SetValue(Canvas.TopProperty, 278d);

            // With ScaleX -1, img2 is mirrored and extends leftward from x=1240.
            img2.SetValue(Canvas.LeftProperty, 1240d);
            img2.SetValue(Canvas.TopProperty, 278d);
            
            ScaleTransform t = new ScaleTransform();
            t.ScaleX = -1;
            img2.RenderTransform = t;

            // Fixed seed, so trail colours are the same on every run.
            rnd = new Random(12134151);


            // Viivojen piirtaminen
            Deg deg2 = new Deg();
            deg2.x = 0.0d;
            deg2.y = 0.0d;
            deg2.z = 0.0d;

            // Angle y steps by π/20; each time it reaches 2π it resets and z advances by π/20,
            // spreading the points over bands of the sphere.
            for (int i = 0; i < lineAmount; i++)
            {
                deg2.y += Math.PI / 20;
                if (deg2.y >= (Math.PI * 2))
                {
                    deg2.z += Math.PI / 20;
                    deg2.y = 0.0d;
                }
                if (deg2.z >= (Math.PI*2))
                {
                    deg2.x += Math.PI / 10;
                    deg2.z = 0.0d;
                }

                // Rotating (30,0,0) by these angles gives (30·cos y·cos z, 30·cos y·sin z, −30·sin
                // y), a point at distance 30 from the origin.
                Deg deg = new Deg();
                deg.x = 30;
                deg.y = 0.0d;
                deg.z = 0.0d;

                LinePoint pt = new LinePoint();
                pt.ellipse = new Ellipse();
                pt.ellipse.Width = 10;
                pt.ellipse.Height = 10;
                pt.ellipse.Fill = new SolidColorBrush(Colors.Green);

                Deg new_pt = rotation(deg, deg2);
                pt.deg = deg2;
                pt.x = new_pt.x;
                pt.y = new_pt.y;
                pt.z = new_pt.z;

                // Starting 10×10 dot position; the first tick moves it near 640,360 and shrinks it
                // to 2×2.
                pt.ellipse.SetValue(Canvas.TopProperty, pt.y * 5d + 150d);
                pt.ellipse.SetValue(Canvas.LeftProperty, pt.x * 5d + 250d);
                canvas.Children.Add(pt.ellipse);

                // LinePoint is a struct, so the array holds a copy, while the ellipse reference is
                // the same one added to the canvas.
                pointsOriginal[i] = pt;
            }

            // Viivat, jotka kulkevat pitkin kaasujuovia
            for (int i = 0; i < lineLength * lineAmount; i++)
            {
                rollLines[i] = new Line();
                rollLines[i].StrokeThickness = 1;
                // FromArgb takes alpha, red, green, blue, and Next excludes its upper bound: alpha
                // 150–254, red 200–254, green 100–199, blue 50.
                rollLines[i].Stroke = new SolidColorBrush(Color.FromArgb((byte)rnd.Next(150, 255), (byte)rnd.Next(200, 255), (byte)rnd.Next(100, 200), 50));
                // Placeholder endpoints, replaced when a tick redraws this line.
                rollLines[i].X1 = 10;
                rollLines[i].X2 = 20;
                rollLines[i].Y1 = 10;
                rollLines[i].Y2 = 20;
                canvas.Children.Add(rollLines[i]);

                rollBack[i] = new Deg();
            }

        }

        /// <summary>
        /// A limit of 0 turns off the timeToLive check, so the effect runs until Stop.
        /// </summary>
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

        /// <summary>
        /// Clearing the canvas removes images, dots and lines, so Init must run again before
        /// restarting; with a null canvas only running is reset.
        /// </summary>
        public override void Stop()
        {
            if (canvas != null)
            {
                timer.Stop();
                canvas.Children.Clear();
            }
            running = false;
        }

        // Pyöriminen x:n ympäri
        private Deg rotateX(Deg pt0, double deg)
        {
            double pt1_x = pt0.x;
            double pt1_y = pt0.y * Math.Cos(deg) - pt0.z * Math.Sin(deg);
            double pt1_z = pt0.y * Math.Sin(deg) + pt0.z * Math.Cos(deg);

            return new Deg
            {
                x = pt1_x,
                y = pt1_y,
                z = pt1_z
            };
        }

        // Pyöriminen y:n ympäri
        private Deg rotateY(Deg pt0, double deg)
        {
            double pt1_x = pt0.x * Math.Cos(deg) + pt0.z * Math.Sin(deg);
            double pt1_y = pt0.y;
            double pt1_z = - pt0.x * Math.Sin(deg) + pt0.z * Math.Cos(deg);

            return new Deg
            {
                x = pt1_x,
                y = pt1_y,
                z = pt1_z
            };
        }

        // Pyöriminen z:n ympäri
        private Deg rotateZ(Deg pt0, double deg)
        {
            // Example: (1,0,0) rotated by π/2 gives (0,1,0) up to rounding.
            double pt1_x = pt0.x * Math.Cos(deg) - pt0.y * Math.Sin(deg);
            double pt1_y = pt0.x * Math.Sin(deg) + pt0.y * Math.Cos(deg);
            double pt1_z = pt0.z;

            return new Deg
            {
                x = pt1_x,
                y = pt1_y,
                z = pt1_z
            };
        }

        // Pyörittää pistettä, jolla on kolme-ulotteiset koordinaatit
        private Deg rotation(Deg pt0, Deg deg)
        {
            Deg pt1 = new Deg();

            // Order matters: x, then y, then z; another order gives a different result for the
            // same angles.
            pt1 = rotateX(pt0, deg.x);
            pt1 = rotateY(pt1, deg.y);
            pt1 = rotateZ(pt1, deg.z);

            return pt1;
        }


    }
}
