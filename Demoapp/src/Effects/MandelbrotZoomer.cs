/*
 * Renders a Mandelbrot zoom toward a fixed target region in two phases, both driven by one timer.
 * While frames are missing, each tick computes one low-resolution escape-time frame for the
 * current bounds, shows it scaled up and stores it in images. It then moves the bounds toward the
 * target. Once steps + 1 frames exist, ticks instead replay stored frames backwards as a 2x2
 * mosaic of four consecutive frames, with a half-transparent orange square over one quadrant. Init
 * must run before Start, because it sets the grid size, bounds, color map and counters the tick
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Threading;
using Demoapp.Graphic;

namespace Demoapp.Effects
{
    /// <summary>
    /// Piirtää mandelbrot fractaalin ja tekee siitä zoomaavan animaation. Kuvat skaalataan 6 kertaiseksi jotta algoritmissa ei tarvitse laskea joka pikseliä.
    /// </summary>
    public class MandelbrotZoomer : Effect
    {
        /// <summary>
        /// Region of the complex plane now being drawn; after every computed frame the tick moves
        /// all four edges toward the final values.
        /// </summary>
        private double minRe = -2, maxRe = 1.0;
        private double minIm = -1.2;
        private double maxIm;
        private int maxIterations = 80;
        /// <summary>
        /// Size of the computation grid in pixels, the canvas size divided by scaleFactor on each
        /// axis.
        /// </summary>
        new int width = 0, height = 0;
        private DispatcherTimer timer;
        private List<System.Windows.Media.Color> colormap;
        private Point lastmousepos;
        private Rectangle zoomRect;
        private int scaleFactor = 6;
        private bool zooming = false;
        private Image[] images;
        /// <summary>
        /// imgNr counts frames while computing. In playback, imgNr - 1, imgNr2, imgNr3 and imgNr4
        /// index the four stored frames shown in the mosaic.
        /// </summary>
        private int imgNr = 0;
        private int imgNr2 = 0;
        private int imgNr3 = 0;
        private int imgNr4 = 0;
        private double rotation= 0;
        private int steps = 270; // Askelten määrä, joilla kohde zoomataan.
        private bool allStepsDrawn = false; 
        /// <summary>
        /// Target region the zoom converges on, roughly 5.45e-12 wide and tall.
        /// </summary>
        private double finalMinRe = -0.660173957224069, finalMaxRe = -0.660173957218615, finalMinIm = 0.4141123087100665, finalMaxIm = 0.4141123087155205;
        private double minreStep = 0, minImStep = 0, maxreStep = 0, maxImStep = 0; //Step on kuinka paljon per step otetaan valueita pois tai lisätään kyseiseen setttiin.
        /// <summary>
        /// Set while a tick does its work and cleared at the end of it.
        /// </summary>
        private bool drawing = false;

        /// <summary>
        /// Konstruktori ilman parametreja, perii Effectin.
        /// </summary>
        public MandelbrotZoomer()
            : base()
        {
            timeToLive = 0;
            totaltime = 0;
        }

        /// <summary>
        /// Alustetaan mitat, ajastin ja värikartta sekä lasketaan zoomauksen askeleet.
        /// </summary>
        public override void Init(int height, int width, Canvas canvas)
        {
            this.canvas = canvas;
            zoomRect = new Rectangle();
            // Computing six times fewer pixels per axis saves work, and DrawMandel scales the
            // result back up. Example: a 1200x720 canvas gives a 200x120 grid.
            this.width = (int)this.canvas.Width / scaleFactor;
            this.height = (int)this.canvas.Height / scaleFactor;

            // Makes the imaginary span match the grid's aspect ratio; for a 200x120 grid, maxIm =
            // -1.2 + 3 * 120 / 200 = 0.6.
            maxIm = minIm + (maxRe - minRe) * height / width;
            timer = new DispatcherTimer();
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = new TimeSpan(0, 0, 0, 0, DemoControl.tickLength);

            colormap = new List<System.Windows.Media.Color>();

            // With maxIterations 80 this is 255 / 40 = 6, so each half of the map ramps its
            // channels from 0 to 240 without reaching the clamp.
            int colorValue = 255 / ((maxIterations + 1) / 2);
            int r = 0, b = 0;

            Random rand = new Random(129578257);

            // One entry per iteration count 0..maxIterations, so DrawMandel's n can index it
            // directly.
            for (int i = 0; i < maxIterations + 1; i++)
            {
                if (i < maxIterations / 2)
                {
                    // FromArgb takes alpha, red, green, blue: r drives green and b drives red and
                    // blue. The first half therefore runs from black to green, and the second from
                    // green toward light grey.
                    colormap.Add(System.Windows.Media.Color.FromArgb(255, (byte)b, (byte)r, (byte)b));
                    
                    r += colorValue;
                    if (r > 255)
                        r = 255;
                }
                else
                {
                    colormap.Add(System.Windows.Media.Color.FromArgb(255, (byte)b, (byte)r, (byte)b));
                   
                    b += colorValue;
                    if (b > 255)
                        b = 255;
                }
            }
            // Per-frame distance from each edge to its target for an even split. The tick
            // recomputes these from the frames still left.
            minreStep = (minRe - finalMinRe) / steps;
            minImStep = (minIm - finalMinIm) / steps;
            maxreStep = (maxRe - finalMaxRe) / steps;
            maxImStep = (maxIm - finalMaxIm) / steps;

            // With steps 270, the mosaic first shows frames 269, 268, 267 and 266.
            imgNr2 = steps - 2;
            imgNr3 = steps - 3;
            imgNr4 = steps - 4;
            // steps + 1 slots, because frames 0 through steps are all computed.
            images = new Image[steps + 1];
            readyToRun = true;
        }

        /// <summary>
        /// Lasketaan kuvat yksi kerrallaan ja kun kaikki on laskettu, näytetään tallennetut kuvat.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            totaltime += timer.Interval.TotalMilliseconds;
            if (timeToLive != 0 && timeToLive < totaltime)
            {
                Stop();
                return;
            }

            if (drawing == false)
            {
                drawing = true;
                canvas.Children.Clear();
                
                if (allStepsDrawn == false)
                {
                    // Remaining distance divided by frames left, where steps - imgNr + 1 is 271
                    // for the first frame and 1 for the last.
                    minreStep = (minRe - finalMinRe) / (steps - imgNr + 1);
                    minImStep = (minIm - finalMinIm) / (steps - imgNr + 1);
                    maxreStep = (maxRe - finalMaxRe) / (steps - imgNr + 1);
                    maxImStep = (maxIm - finalMaxIm) / (steps - imgNr + 1);

                    // The frame uses the bounds as they stand, before this tick moves them.
                    Image image = DrawMandel(false);

                    // Each edge moves ln(frames left) steps. For the first frame ln 271 ≈ 5.6,
                    // about 2% of the remaining distance. With 2 frames left, ln 2 ≈ 0.69 covers
                    // about 35%. For the last frame ln 1 = 0 leaves the bounds unchanged.
                    double minreLogStep = minRe - Math.Log(steps - imgNr + 1) * minreStep;
                    double maxreLogStep = maxRe - Math.Log(steps - imgNr + 1) * maxreStep;
                    double minImLogStep = minIm - Math.Log(steps - imgNr + 1) * minImStep;
                    double maxImLogStep = maxIm - Math.Log(steps - imgNr + 1) * maxImStep;

                    minRe = minreLogStep;
                    maxRe = maxreLogStep;
                    minIm = minImLogStep;
                    maxIm = maxImLogStep;
                    
                    // The layout size is the grid size; the scale transform from DrawMandel
                    // enlarges it to canvas size.
                    image.Width = width;
                    image.Height = height;
                    canvas.Children.Add(image);
                    images[imgNr] = image;

                    // Frame steps is the last one. The decrement cancels the increment below, so
                    // imgNr stays at steps, and playback starts from that value.
                    if (imgNr >= steps)
                    {
                        allStepsDrawn = true; //Ei enää myöhemmin lasketa koska ne on on tallennettu images taulukkoon
                        imgNr--;
                    }
                    imgNr++;

                }
                else
                {
                    // Playback: the frame at imgNr - 1 goes top-left, imgNr2 top-right, imgNr3
                    // bottom-left and imgNr4 bottom-right.
                    Image image = images[imgNr - 1];
                    Image image2 = images[imgNr2];
                    image2.Width = image.Width;
                    image2.Height = image.Height;

                    Image image3 = images[imgNr3];
                    image3.Height = image.Height;
                    image3.Width = image.Width;

                    Image image4 = images[imgNr4];
                    image4.Height = image.Height;
                    image4.Width = image.Width;

                    TransformGroup tg = new TransformGroup();
                    TransformGroup tg2 = new TransformGroup();
                    TransformGroup tg3 = new TransformGroup();
                    TransformGroup tg4 = new TransformGroup();

                    ScaleTransform st = new ScaleTransform();
                    // Integer division gives 3, so each frame shows at half the canvas size per
                    // axis.
                    st.ScaleX = scaleFactor / 2;
                    st.ScaleY = scaleFactor / 2;
                    TranslateTransform tt = new TranslateTransform();

                    tt.X = 0;
                    tt.Y = 0;
                    // Translation comes before scaling in each group, so an offset of one grid
                    // width or height becomes half the canvas after the factor of 3.
                    tg.Children.Add(tt);
                    tg.Children.Add(st);
                    image.RenderTransform = tg;

                    TranslateTransform tt2 = new TranslateTransform();
                    tt2.X = image.Width;
                    tt2.Y = 0;
                    tg2.Children.Add(tt2);
                    tg2.Children.Add(st);
                    image2.RenderTransform = tg2;

                    TranslateTransform tt3 = new TranslateTransform();
                    tt3.X = 0;
                    tt3.Y = image.Height;
                    tg3.Children.Add(tt3);
                    tg3.Children.Add(st);
                    image3.RenderTransform = tg3;

                    TranslateTransform tt4 = new TranslateTransform();
                    tt4.X = image.Width;
                    tt4.Y = image.Height;
                    tg4.Children.Add(tt4);
                    tg4.Children.Add(st);
                    image4.RenderTransform = tg4;

                    canvas.Children.Add(image);
                    canvas.Children.Add(image2);
                    canvas.Children.Add(image3);
                    canvas.Children.Add(image4);

                    // Covers one quadrant: grid size times 3 on each axis.
                    Rectangle rectangle = new Rectangle();
                    rectangle.Height = image.Height * scaleFactor / 2;
                    rectangle.Width = image.Width * scaleFactor / 2;
                    rectangle.Fill = new SolidColorBrush(Colors.Orange);

                    ScaleTransform orScale = new ScaleTransform();
                    TranslateTransform orTrans = new TranslateTransform();
                    TransformGroup orTr= new TransformGroup();

                    // imgNr % 8 picks the quadrant and holds each one for two ticks as imgNr
                    // counts down: 0-1 top-left, 2-3 top-right, 4-5 bottom-left, 6-7 bottom-right.
                    if (imgNr % 8 == 1 || imgNr % 8 == 0)
                    {
                        orTrans.X = 0;
                        orTrans.Y = 0;
                    }
                    else if (imgNr % 8 == 3 || imgNr % 8 == 2)
                    {
                        orTrans.X = image.Width * scaleFactor/2;
                        orTrans.Y = 0;
                    }
                    else if (imgNr % 8 == 5 || imgNr % 8 == 4)
                    {
                        orTrans.X = 0;
                        orTrans.Y = image.Height * scaleFactor / 2;
                    }
                    else if (imgNr % 8 == 7 || imgNr % 8 == 6)
                    {
                        orTrans.X = image.Width * scaleFactor / 2;
                        orTrans.Y = image.Height * scaleFactor / 2;
                    }
                    orTr.Children.Add(orTrans);
                    rectangle.RenderTransform = orTr;
                    rectangle.Opacity = 0.5;
                    canvas.Children.Add(rectangle);
                    
                    // Counting down replays the zoom outward, one frame per tick.
                    imgNr--;
                    imgNr2--;
                    imgNr3--;
                    imgNr4--;

                    // An index that reaches 0 wraps to steps - 1. Frame 0 appears only through
                    // imgNr - 1, and frame steps is never shown in playback.
                    if (imgNr == 0) imgNr = steps - 1;
                    if (imgNr2 == 0) imgNr2 = steps - 1;
                    if (imgNr3 == 0) imgNr3 = steps - 1;
                    if (imgNr4 == 0) imgNr4 = steps - 1;
                }
           
                drawing = false;
            }
        }

        /// <summary>
        /// Piirretään fraktaali EditableImageen ja palautetaan se Image-kuvana.
        /// </summary>
        private Image DrawMandel(bool drawOnScreen)
        {
            canvas.Children.Clear();
            // Plane distance per pixel. Dividing by width - 1 maps x = 0 to minRe and x = width -
            // 1 to maxRe, so each axis needs at least 2 pixels.
            double minMaxre = (maxRe - minRe) / (width - 1);
            double minMaxim = (maxIm - minIm) / (height - 1);

            EditableImage eimg = new EditableImage(width, height);

            for (int y = 0; y < eimg.Height; ++y)
            {
                double c_im = minIm + y * minMaxim;
                for (int x = 0; x < eimg.Width; ++x)
                {
                    double c_re = minRe + x * minMaxre;

                    // z starts at c rather than 0, which counts as the first iteration already
                    // done.
                    double z_re = c_re, z_im = c_im;
                    bool isInside = true;
                    int n = 0;
                    // Escape-time test: |z|² > 4 means |z| > 2, past which the orbit cannot stay
                    // bounded. n counts passes including the escaping one, so it ends between 1
                    // and maxIterations. A point that never escapes gets colormap[maxIterations].
                    for (int i = 0; i < maxIterations; ++i)
                    {
                        n++;
                        double z_re2 = z_re * z_re, z_im2 = z_im * z_im;
                        if (z_re2 + z_im2 > 4)
                        {
                            isInside = false;
                            break;
                        }
                        z_im = 2 * z_re * z_im + c_im;
                        z_re = z_re2 - z_im2 + c_re;
                    }
                    eimg.SetPixel(x, y, colormap[n]);
                }
            }
            // Scales the grid-sized bitmap back up by scaleFactor to fill the canvas.
            ScaleTransform scale = new ScaleTransform();
            scale.ScaleX = scaleFactor;
            scale.ScaleY = scaleFactor;
            System.Windows.Media.Imaging.BitmapImage img = new System.Windows.Media.Imaging.BitmapImage();
            // The EditableImage pixels reach the bitmap as a stream.
            img.SetSource(eimg.GetStream());
            Image returnImage = new System.Windows.Controls.Image();
            returnImage.Source = img;
            returnImage.RenderTransform = scale;

            // The tick passes false and adds the image itself after sizing it.
            if (drawOnScreen)
                canvas.Children.Add(returnImage);

            return returnImage;
        }

        /// <summary>
        /// Käynnistää efektin ilman aikarajaa.
        /// </summary>
        public override void Start()
        {
            Start(0);
        }

        /// <summary>
        /// Käynnistää efektin annetuksi ajaksi, 0 pyörii ikuisesti.
        /// </summary>
        public override void Start(double length)
        {
            // Each run counts its own time against its limit.
            running = true;
            timeToLive = length;
            totaltime = 0;
            timer.Start();
        }

        /// <summary>
        /// Tyhjennetään canvas, playeriltä pois ja stopataan timer.
        /// </summary>
        public override void Stop()
        {   
            // Stored frames and allStepsDrawn are kept, so a later Start carries on in playback
            // instead of recomputing.
            timer.Stop();
            canvas.Children.Clear();
            running = false;
        }
    }
}
