/*
 * Animates a thousand small yellow dots rising over a picture on a black canvas. Init adds the
 * picture, the dots with their speeds and phases, and the timer. Each tick moves every dot up and
 * sideways along a sine wobble and lowers its opacity, putting a faded dot back at a random spot.
 * Start and Stop run and halt the timer, with an optional time limit checked on each tick.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Media;

namespace Demoapp.Effects
{
    /// <summary>
    /// Particle effect where yellow dots drift upwards and fade out over a background image.
    /// </summary>
    public class AirParticle : Effect
    {
        /// <summary>
        /// Number of dots: it sizes all four per-dot arrays and bounds both loops.
        /// </summary>
        private static int amount = 1000;
        private int width;
        private int height;
        private Canvas drawPanel;
        private Ellipse[] circles = new Ellipse[amount];
        private double[] Xspeeds = new double[amount];
        private double[] Yspeeds = new double[amount];
        private double[] deg = new double[amount];
        private Image img;
        /// <summary>
        /// Fixed seed, so the starting layout and speeds repeat on every run.
        /// </summary>
        private Random rnd = new Random(247436);

        public AirParticle()
        : base()
        {

        }

        public override void Init(int height, int width, Canvas canvas)
        {
            this.width = width;
            this.height = height;
            this.drawPanel = canvas;

            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
            timer.Tick += new EventHandler(timer_Tick);

            img = new Image();
            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("nainen.png", UriKind.Relative));
            // The picture is added before the dots, so it is drawn beneath them.
            drawPanel.Children.Add(img);

            for (int i = 0; i < amount; i++)
            {
                Ellipse circle = new Ellipse();
                circle.Width = 6;
                circle.Height = 6;
                circle.SetValue(Canvas.TopProperty, (double)rnd.Next(0, 730));
                circle.SetValue(Canvas.LeftProperty, (double)rnd.Next(0, 900));
                circle.Opacity = (double)rnd.Next(0, 100) / 100;
                circle.Fill = new SolidColorBrush(Colors.Yellow);
                circles[i] = circle;
                drawPanel.Children.Add(circle);
                // rnd.Next(3, 100) gives 3..99, so each speed lies between 0.075 and 2.475 pixels
                // per tick.
                this.Yspeeds[i] = rnd.Next(3, 100) / 40.0;
                this.Xspeeds[i] = rnd.Next(3, 100) / 40.0;
                // Integer division: indices 0-9 get phase 0, 10-19 get 1 and so on up to 99, so
                // dots wobble in groups of ten.
                deg[i] = (i / 10);
            }

            drawPanel.Background = new SolidColorBrush(Colors.Black);

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            totaltime += timer.Interval.TotalMilliseconds;
            // A timeToLive of 0, as Start() sets it, means no limit.
            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
            }
            else
            {
                for (int i = 0; i < amount; i++)
                {
                    circles[i].SetValue(Canvas.TopProperty, ((double)circles[i].GetValue(Canvas.TopProperty) - Yspeeds[i]));

                    circles[i].SetValue(Canvas.LeftProperty, ((double)circles[i].GetValue(Canvas.LeftProperty) + Math.Sin(deg[i]) * Xspeeds[i]));

                    deg[i] += 0.05;

                    // Faster risers fade sooner. Speed 2.475 costs 0.0045 per tick, plus a random
                    // 0.0025-0.0225, while the cosine term adds about ±0.002 and can lift opacity
                    // slightly.
                    circles[i].Opacity -= Yspeeds[i] / 550 + rnd.Next(1, 10) / 400.0 + Math.Cos(deg[i]) / 520;
                    // A faded dot is reused at quarter opacity instead of being removed, so the
                    // count stays at amount.
                    if (circles[i].Opacity < 0)
                    {
                        circles[i].SetValue(Canvas.TopProperty, (double)rnd.Next(0, 730));
                        circles[i].SetValue(Canvas.LeftProperty, (double)rnd.Next(0, 900));
                        circles[i].Opacity = 0.25;
                    }
                }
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
            // Guards a Stop before Init, when the timer does not exist yet. Clearing removes the
            // picture and every dot.
            if (drawPanel != null)
            {
                timer.Stop();
                drawPanel.Children.Clear();
            }
            running = false;
        }
    }
}
