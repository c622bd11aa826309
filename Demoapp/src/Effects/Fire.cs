/*
 * Animates 1200 fading colored sparks rising from eight columns, and drops three masked images
 * from above the view one after another. The images land in a fixed order, and each landing
 * replays a sound from the MediaElement given through SoundDrop. Init builds the images, sparks
 * and timer and must run before Start. Sparks are recycled to the bottom only during the first
 * 8000 ms of counted ticks, and after that they fade out for good.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Threading;
using System.Net;
using Demoapp.Filters;
using System.Windows.Media.Imaging;

namespace Demoapp.Effects
{
    public class Fire : Effect
    {
        /// <summary>
        /// Parallel per-spark arrays: index i of circles, Xspeeds, Yspeeds and deg all describe the
        /// same spark.
        /// </summary>
        Ellipse[] circles = new Ellipse[amount];
        double[] Xspeeds = new double[amount];
        double[] Yspeeds = new double[amount];
        double[] deg = new double[amount];
        int width;
        int height;
        /// <summary>
        /// A fixed seed makes the spark colors and speeds the same on every run.
        /// </summary>
        Random rnd = new Random(247436);
        Canvas drawPanel;
        Image wide = new Image();
        Image loadPresents = new Image();
        Image rabis = new Image();

        public Fire()
        {
        }

        /// <summary>
        /// Static, so it is already set when the instance initializers above size the spark, speed
        /// and phase arrays.
        /// </summary>
        static int amount = 1200;

        /// <summary>
        /// Creates the timer, places all three images above the top edge so they can fall into
        /// view, and adds every spark.
        /// </summary>
        public override void Init(int height, int width, Canvas canvas)
        {
            this.width = width;
            this.height = height;

            drawPanel = canvas;

            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);
            timer.Tick += new EventHandler(timer_Tick);

            // Wide
            wide.Source = new BitmapImage(new Uri("caldeveltext.jpg", UriKind.Relative));
            wide.SetValue(Canvas.TopProperty, -300.0);
            // Centers using the canvas's own Width property, not the width argument.
            wide.SetValue(Canvas.LeftProperty, canvas.Width / 2 - 370.0);
            wide.Height = 360;
            wide.Width = 640;
            ImageBrush bWide = new ImageBrush();

            bWide.ImageSource = new BitmapImage(new Uri("caldeveltextOpacityMask.png", UriKind.Relative));

            // The mask image's alpha decides which parts of the picture show.
            wide.OpacityMask = bWide;
            wide.Opacity = 1;

            // Load presents
            loadPresents.Source = new BitmapImage(new Uri("loadpresents.jpg", UriKind.Relative));
            loadPresents.SetValue(Canvas.TopProperty, -350.0);
            loadPresents.SetValue(Canvas.LeftProperty, canvas.Width / 2 - 230.0);
            loadPresents.Height = 360;
            loadPresents.Width = 640;
            ImageBrush bLoad = new ImageBrush();

            bLoad.ImageSource = new BitmapImage(new Uri("loadpresentsMask.png", UriKind.Relative));

            loadPresents.OpacityMask = bLoad;
            loadPresents.Opacity = 1;

            // Rabis
            rabis.Source = new BitmapImage(new Uri("rabiesstone.jpg", UriKind.Relative));
            rabis.SetValue(Canvas.TopProperty, -550.0);
            rabis.SetValue(Canvas.LeftProperty, canvas.Width / 2 - 720.0);
            rabis.Height = 540;
            rabis.Width = 960;
            ImageBrush bRabis = new ImageBrush();

            bRabis.ImageSource = new BitmapImage(new Uri("rabiesstoneMask.png", UriKind.Relative));

            rabis.OpacityMask = bRabis;
            rabis.Opacity = 1;

            // Children added later draw above earlier ones, so the sparks added below appear on
            // top of these images.
            canvas.Children.Add(wide);
            canvas.Children.Add(loadPresents);
            canvas.Children.Add(rabis);

            #region dotz
            for (int i = 0; i < amount; i++)
            {
                Ellipse brus = new Ellipse();
                brus.Width = 10;
                brus.Height = 10;
                brus.SetValue(Canvas.TopProperty, -400.0);
                brus.SetValue(Canvas.LeftProperty, -200.0);
                // Alpha is 125–254, red 160–254, and green and blue 0–39, since Next excludes its
                // upper bound, which keeps sparks in red-orange tones.
                brus.Fill = new SolidColorBrush(Color.FromArgb((byte)rnd.Next(125, 255), (byte)rnd.Next(160, 255), (byte)rnd.Next(0, 40), (byte)rnd.Next(0, 40)));
                circles[i] = brus;
                drawPanel.Children.Add(brus);
                // Rise speed is 0.3–9.9 pixels per tick and sway amplitude is 0.1–0.63.
                Yspeeds[i] = (rnd.Next(3, 100) / 10.0);
                Xspeeds[i] = (rnd.Next(3, 20) / 30.0);
                // Integer division: sparks 0–9 start at phase 0, sparks 10–19 at phase 1, and so
                // on.
                deg[i] = i / 10;
            }
            #endregion

            drawPanel.Background = new SolidColorBrush(Colors.Black);
        }

        

        void client_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
        }

        int droppedAmount = 0;
        void timer_Tick(object sender, EventArgs e)
        {
            totaltime += timer.Interval.TotalMilliseconds;

            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
                return;
            }

            // Each spark moves up by its rise speed, sways sideways along a sine wave and fades.
            for (int i = 0; i < amount; i++)
            {
                circles[i].SetValue(Canvas.TopProperty, (double)circles[i].GetValue(Canvas.TopProperty) - Yspeeds[i]);
                circles[i].SetValue(Canvas.LeftProperty, (double)circles[i].GetValue(Canvas.LeftProperty) + (Math.Sin(deg[i]) * Xspeeds[i]));
                deg[i] += 0.05;
                // Example: a rise speed of 3.0 removes 0.02, plus 0.0025–0.0225 of random fade,
                // plus or minus up to about 0.0083 from the cosine term.
                circles[i].Opacity -= Yspeeds[i] / 150.0 + rnd.Next(1, 10) / 400.0 + (Math.Cos(deg[i]) / 120.0);

                // Sparks start off-screen and fade there. Once transparent, they are sent back to
                // the bottom, but only before 8000 ms.
                if (circles[i].Opacity < 0 && totaltime < 8000)
                {
                    circles[i].SetValue(Canvas.TopProperty, 650.0);
                    // Columns are at 250, 350, … 950 (eight of them, by i % 8).
                    circles[i].SetValue(Canvas.LeftProperty, (double)((250 + ((i % 8) * 100))));

                    circles[i].Opacity = 1;
                }
            }

            // The first image falls with speed growing by 2 each tick. From Top −300 with steps
            // 14, 16, …, it passes 270 after 19 ticks, at Top 308.
            if ((double)wide.GetValue(Canvas.TopProperty) < 270)
            {
                dropSpeed += 2;
                wide.SetValue(Canvas.TopProperty, (double)wide.GetValue(Canvas.TopProperty) + dropSpeed);
            }
            else if (droppedAmount == 0)
            {
                // The landing tick resets the speed for the next image and plays the sound.
                dropSpeed = 12;
                droppedAmount++;
                drop.Play(); 
            }
            // Checked on the same tick as the first landing, so the second image starts falling
            // without a pause.
            if (droppedAmount == 1 && (double)loadPresents.GetValue(Canvas.TopProperty) < 320)
            {
                dropSpeed += 2;
                loadPresents.SetValue(Canvas.TopProperty, (double)loadPresents.GetValue(Canvas.TopProperty) + dropSpeed);
            }
            else if (droppedAmount == 1)
            {
                droppedAmount++;
                dropSpeed = 12;
                // Rewinding before Play makes the sound restart from the beginning on each
                // landing.
                drop.Stop();
                drop.Position = new TimeSpan(0, 0, 0, 0, 0);
                drop.Play();
            }
            if (droppedAmount == 2 && (double)rabis.GetValue(Canvas.TopProperty) < 80)
            {
                dropSpeed += 2;
                rabis.SetValue(Canvas.TopProperty, (double)rabis.GetValue(Canvas.TopProperty) + dropSpeed);
            }
            else if (droppedAmount == 2)
            {
                droppedAmount++;
                // droppedAmount 3 matches no branch, so all image movement ends here.
                dropSpeed = 1;
                drop.Stop();
                drop.Position = new TimeSpan(0, 0, 0, 0, 0);
                drop.Play();
            }
        }

        double dropSpeed = 12;
        MediaElement drop;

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
        /// canvas is set only in Init, so the timer is skipped before it exists. Clear removes the
        /// images as well as the sparks.
        /// </summary>
        public override void Stop()
        {
            if (drawPanel != null)
            {
                timer.Stop();
                drawPanel.Children.Clear();
            }

            running = false;
        }

        /// <summary>
        /// Write-only. It configures the given player and plays the sound once right away, and it
        /// must be set before the first image lands, because landing calls drop.
        /// </summary>
        public MediaElement SoundDrop
        {
            set
            {
                drop = value;

                drop.AutoPlay = false;
                drop.Source = new Uri("hithard.mp3", UriKind.Relative);
                drop.Volume = 1;
                drop.Position = new TimeSpan(0, 0, 0, 0, 0);
                drop.Play();
            }
        }

    }
}
