/*
 * Hosts the demo: the constructor builds the effects on one shared canvas, starts Fire and a 100
 * ms timer, and each tick advances a clock and switches effects at fixed times. The clock starts
 * at 2000 ms, so the first step at 12000 comes after 100 ticks. Steps are numbered by `part`, and
 * each one stops the outgoing effect before starting the next. Pressing Space records the current
 * clock value into `times` and prints it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Demoapp.Effects;

namespace Demoapp
{
    public partial class Page : UserControl
    {
        Plasma plasma;
        TransitionEffect trans;
        Fire fire;
        MandelbrotZoomer mandelbrot;
        AirParticle airParticle;
        Box3D box3d;
        FurryBall furry;
        Simple3D simple3d;
        DeepZoomer deepZoomer;
        Box3D box;

        /// <summary>
        /// Compared against each step's threshold; it starts at 2000 and every tick adds 100.
        /// </summary>
        private double totalTime = 2000; //In MILLIseconds
        /// <summary>
        /// Filled only by the Space key handler.
        /// </summary>
        private List<double> times = new List<double>();

        private DispatcherTimer dispatcherTimer;

        /// <summary>
        /// Index of the next schedule step. Each branch in dispatcherTimer_Tick matches only its own
        /// value and then increments it, so steps run once each and strictly in order.
        /// </summary>
        private Int32 part = 0;

        public Page()
        {
            // Must come first, because it assigns canvas, sound and drop, which everything below
            // uses.
            InitializeComponent();
            this.KeyDown += new KeyEventHandler(canvas_KeyDown);

            plasma = new Plasma();
            plasma.Init((int)canvas.Height, (int)canvas.Width, canvas);


            trans = new TransitionEffect();
            // Uses the four-argument Init that takes this page as owner; the three-argument
            // overload throws.
            trans.Init((int)canvas.Height, (int)canvas.Width, canvas, this);

            fire = new Fire();
            fire.Init((int)canvas.Height, (int)canvas.Width, canvas);
            fire.SoundDrop = drop;

            mandelbrot = new MandelbrotZoomer();
            mandelbrot.Init((int)canvas.Height, (int)canvas.Width, canvas);
            // These four get no Init here; the schedule calls Init on each one just before
            // starting it, and simple3d is re-initialised every time it is shown.
            simple3d = new Simple3D();
            airParticle = new AirParticle();
            furry = new FurryBall();
            box = new Box3D();

            // Loops until mandelbrot's GetReadyToRun returns true; nothing below runs until then.
            while (!mandelbrot.GetReadyToRun()) { }
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);

            deepZoomer = new DeepZoomer();
            // Must run before step 13 calls deepZoomer.Start, because Init creates the timer that
            // Start uses.
            deepZoomer.Init((int)canvas.Height, (int)canvas.Width, canvas);

            // Fire is the only effect shown until step 1 at 12700 ms.
            fire.Start();
            dispatcherTimer.Start();
        }

        void canvas_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space) {
                times.Add(totalTime);
                Console.WriteLine(totalTime);
            }
        }


        private void webc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)//mediaplayer
        {
            // Plays the downloaded stream from its start at full volume.
            sound.SetSource(e.Result);
            sound.Position = new TimeSpan(0, 0, 0, 0);
            sound.Volume = 1.0;
            sound.Play();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Adds the nominal interval, not the measured time, so the schedule follows the tick
            // count: late ticks push every step later.
            totalTime += dispatcherTimer.Interval.TotalMilliseconds;

            
            
            // Only one branch can match per tick, because each one checks its own `part` value and
            // then increments it. Step 0 only starts the music, and step 1 follows seven ticks
            // later at 12700.
            if(totalTime>=12000 && part==0){

                sound.Source = new Uri("spiikki_-_hopeehohde.mp3", UriKind.Relative);
                sound.Position = new TimeSpan(0, 0, 0, 0, 0);
                sound.Volume = 1.0;
                sound.Play();
            		part++;
            	}
            else if(totalTime>=12700 && part==1)
            {
                part++;
            		fire.Stop();
            		simple3d.Init((int)canvas.Height,(int)canvas.Width, canvas);
                simple3d.Start();
            }
            else if(totalTime>=18300 && part==2){
            		part++;
            		simple3d.Stop();
            		plasma.Start();
            	}
            else if(totalTime>=23900 && part==3){

                part++;
            	plasma.Stop();
                mandelbrot.Start();
            	}

            else if(totalTime>=31400 && part==4){
                part++;
            		mandelbrot.Stop();
            		simple3d.Init((int)canvas.Height,(int)canvas.Width, canvas);
            		simple3d.Start();
            	}

            else if(totalTime>=35350 && part==5){
                part++;
            		simple3d.Stop();
            		mandelbrot.Start();
            	}

            else if(totalTime>=46600 && part==6){
                part++;
            		mandelbrot.Stop();
            		plasma.Start();
            	}

            else if(totalTime>=49000 && part==7){
                part++;
            		plasma.Stop();
            		airParticle.Init((int)canvas.Height,(int)canvas.Width, canvas);
            		// Box and airParticle share the canvas; both are initialised and then started
            		// together.
            		box.Init((int)canvas.Height, (int)canvas.Width, canvas);
                    box.Start();
                    airParticle.Start();
            	}
            else if(totalTime>=52200 && part==8){
                part++;
            		box.Stop();
            		airParticle.Stop();
            		mandelbrot.Start();
            	}
            else if(totalTime>=54200 && part==9){

                part++;
                    mandelbrot.Stop();
                    // Same pair as step 7, initialised again before restarting.
                    airParticle.Init((int)canvas.Height, (int)canvas.Width, canvas);
                    box.Init((int)canvas.Height, (int)canvas.Width, canvas);
                    box.Start();
                    airParticle.Start();
                }
            else if (totalTime >= 56000 && part == 10)
            {
                part++;
            		box.Stop();
            		airParticle.Stop();
            		simple3d.Init((int)canvas.Height, (int)canvas.Width, canvas);
            		simple3d.Start();
            	}
            else if (totalTime >= 59200 && part == 11)
            {
                part++;
                    simple3d.Stop();
                    mandelbrot.Start();
                }
            else if (totalTime >= 69000 && part == 12)
            {
                part++;
                mandelbrot.Stop();
                // Furry runs from 69000 to 105100 ms, about 36 seconds, the longest step.
                furry.Init((int)canvas.Height, (int)canvas.Width, canvas);
                furry.Start();
            }

            else if (totalTime >= 105100 && part == 13)
            {
                part++;
                furry.Stop();
                // Starting the deep zoomer clears the canvas and adds its image, which triggers
                // the initial zoom-out.
                deepZoomer.Start();
            }
            
            else if (totalTime >= 125700 && part == 14)
            {
                // The last step; `part` becomes 15, so no branch matches afterwards and ticks only
                // advance totalTime.
                part++;
                Image im = new Image();
                im.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("fin.png", UriKind.Relative));
                // Clearing first leaves the final image as the canvas's only child.
                canvas.Children.Clear();
                canvas.Children.Add(im);
            }
        }
    }
}
