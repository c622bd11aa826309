using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Demoapp.Effects;
using Xunit;

namespace Demoapp.Tests
{
    public class EffectTests : ClockTest
    {
        /// <summary>
        /// The time in milliseconds that these tests count as one frame of an effect, so RunTo(n *
        /// tick) runs up to the n-th tick after Start.
        /// </summary>
        private const double tick = 75;

        private static Canvas NewCanvas()
        {
            return new Canvas() { Width = 1280, Height = 720 };
        }

        /// <summary>
        /// An element whose Top was never set reads as the property's default of 0.0, so this cast
        /// does not fail on it.
        /// </summary>
        private static double Top(UIElement element)
        {
            return (double)element.GetValue(Canvas.TopProperty);
        }

        private static double Left(UIElement element)
        {
            return (double)element.GetValue(Canvas.LeftProperty);
        }

        /// <summary>
        /// A brush that is not a SolidColorBrush gives ColorProperty's default here: a Color whose
        /// bytes are all zero.
        /// </summary>
        private static Color ColorOf(Brush brush)
        {
            return (Color)brush.GetValue(SolidColorBrush.ColorProperty);
        }

        [Fact]
        public void FireSparksRespawnUntilEightSecondsAndEachPictureLandingPlaysDrop()
        {
            Canvas canvas = NewCanvas();
            MediaElement drop = new MediaElement();
            int plays = 0;
            // Only plays of drop are counted, because other MediaElements also raise the shared
            // static event.
            EventHandler onPlay = (sender, e) => plays += sender == drop ? 1 : 0;
            MediaElement.Playing += onPlay;
            // The finally removes the handler even when an assertion throws, so no later test
            // keeps adding to plays.
            try
            {
                Fire fire = new Fire();
                fire.Init(720, 1280, canvas);
                fire.SoundDrop = drop;
                Assert.Equal("hithard.mp3", drop.Source.OriginalString);
                Image[] pictures = canvas.Children.OfType<Image>().ToArray();
                Ellipse[] sparks = canvas.Children.OfType<Ellipse>().ToArray();
                Assert.Equal(3, pictures.Length);
                Assert.Equal(1200, sparks.Length);
                fire.Start();

                RunTo(tick);
                Assert.All(sparks, spark => Assert.True(Top(spark) < -400));

                // The first picture lands on tick 20 while the last has not moved yet.
                RunTo(19 * tick);
                Assert.Equal(1, plays);
                RunTo(20 * tick);
                Assert.Equal(2, plays);
                Assert.Equal(308.0, Top(pictures[0]));
                Assert.Equal(-550.0, Top(pictures[2]));
                RunTo(6000);
                // After 80 ticks (6000 ms) the count is 4: the 1 from before tick 19 plus one for
                // each of the three pictures.
                Assert.Equal(4, plays);
                Assert.True(Top(pictures[1]) >= 320 && Top(pictures[2]) >= 80);

                // A spark that has faded out comes back at the bottom, in one of eight columns.
                Assert.Contains(sparks, spark => Top(spark) == 650.0);
                // Spark i comes back at Left 250 + (i % 8) * 100, so spark 13 comes back at 250 +
                // 5 * 100 = 750.
                Assert.All(sparks.Where(spark => Top(spark) == 650.0), spark => Assert.Equal(250.0 + Array.IndexOf(sparks, spark) % 8 * 100, Left(spark)));
                // From 8100 ms the test checks after every tick up to 9000 ms, and no spark is
                // back at the bottom row.
                for (double time = 8100; time < 9000; time += tick)
                {
                    RunTo(time);
                    Assert.DoesNotContain(sparks, spark => Top(spark) == 650.0);
                }
            }
            finally
            {
                MediaElement.Playing -= onPlay;
            }
        }

        [Fact]
        public void Simple3DDotsTurnOnASphereWithOneInTwentyPushedOut()
        {
            Canvas canvas = NewCanvas();
            Simple3D simple = new Simple3D();
            simple.Init(720, 1280, canvas);
            Ellipse[] dots = canvas.Children.OfType<Ellipse>().ToArray();
            Assert.Equal(800, dots.Length);
            simple.Start();

            // Width gives the depth z on the radius-30 sphere; the screen offset is 5 times x and y
            // times the push factor. The pushed residue moves on each tick, so 20 ticks see them all.
            for (int t = 1; t <= 20; t++)
            {
                double left = Left(dots[0]);
                RunTo(t * tick);
                Assert.NotEqual(left, Left(dots[0]));
                List<int> pushed = new List<int>();
                HashSet<double> others = new HashSet<double>();
                for (int i = 0; i < dots.Length; i++)
                {
                    // This turns the dot's size back into depth: Width 5 gives z = 4 * 15 - 31 =
                    // 29.
                    double z = (dots[i].Width - 1) * 15 - 31;
                    double dx = Left(dots[i]) - 640, dy = Top(dots[i]) - 360;
                    // Dots at the poles have x and y near 0, so they are skipped to avoid dividing
                    // by almost nothing.
                    if (900 - z * z > 0.01)
                    {
                        // On the sphere, x² + y² = 900 - z², so this is the screen distance
                        // divided by 5 * sqrt(x² + y²). It is rounded so that the factors can be
                        // compared exactly.
                        double factor = Math.Round(Math.Sqrt((dx * dx + dy * dy) / (25 * (900 - z * z))), 4);
                        if (factor == 1.4)
                        {
                            pushed.Add(i);
                        }
                        else
                        {
                            others.Add(factor);
                        }
                    }
                }
                // Every pushed dot has the same index modulo 20. More than 30 of the 40 dots with
                // that residue must count; the rest can be lost to the pole skip.
                Assert.Single(pushed.Select(i => i % 20).Distinct());
                Assert.True(pushed.Count > 30);
                // All the dots that are not pushed share one factor, either 1.0 or 1.1.
                Assert.Contains(others.Single(), new[] { 1.0, 1.1 });
            }
        }

        [Fact]
        public void PlasmaFrameIsScaledFourTimesAndChangesEveryTick()
        {
            Canvas canvas = NewCanvas();
            Plasma plasma = new Plasma();
            plasma.Init(720, 1280, canvas);
            plasma.Start();

            byte[][] frames = new byte[2][];
            for (int i = 0; i < 2; i++)
            {
                RunTo((i + 1) * tick);
                Image screen = (Image)canvas.Children.Single();
                Assert.Equal(4.0, ((ScaleTransform)screen.RenderTransform).ScaleX);
                Assert.Equal(4.0, ((ScaleTransform)screen.RenderTransform).ScaleY);
                int width, height;
                // A 320 x 180 frame shown at 4 times its size fills the 1280 x 720 canvas.
                frames[i] = Png.Decode(((BitmapImage)screen.Source).StreamSource, out width, out height);
                Assert.Equal(320, width);
                Assert.Equal(180, height);
                // Byte pixel * 4 + 3 is alpha, so every pixel of the frame is opaque.
                Assert.All(Enumerable.Range(0, width * height), pixel => Assert.Equal(255, frames[i][pixel * 4 + 3]));
            }
            Assert.NotEqual(frames[0], frames[1]);
        }

        [Fact]
        public void MandelbrotDrawsAFrameATickThenPlaysThemBackAsFourTiles()
        {
            Canvas canvas = NewCanvas();
            MandelbrotZoomer mandelbrot = new MandelbrotZoomer();
            mandelbrot.Init(720, 1280, canvas);
            mandelbrot.Start();

            RunTo(tick);
            Image first = (Image)canvas.Children.Single();
            Assert.Equal(213.0, first.Width);
            Assert.Equal(120.0, first.Height);
            // 213 x 120 cells shown at 6 times their size cover 1278 x 720.
            Assert.Equal(6.0, ((ScaleTransform)first.RenderTransform).ScaleX);
            int width, height;
            byte[] firstPixels = Png.Decode(((BitmapImage)first.Source).StreamSource, out width, out height);
            Assert.Equal(213, width);
            Assert.Equal(120, height);
            RunTo(271 * tick);
            Image last = (Image)canvas.Children.Single();
            Assert.NotEqual(firstPixels, Png.Decode(((BitmapImage)last.Source).StreamSource, out width, out height));

            // Four tiles, each scaled 3 times after a move of one tile in cells, under a
            // half-transparent orange highlight that moves between the quadrants.
            RunTo(272 * tick);
            Image[] tiles = canvas.Children.OfType<Image>().ToArray();
            Assert.Equal(4, tiles.Distinct().Count());
            // The tiles are listed top-left, top-right, bottom-left, bottom-right. At 3 times
            // their size each tile covers 639 x 360 on the screen, the same as the highlight's
            // width.
            Assert.Equal(new[] { 0.0, 213, 0, 213 }, tiles.Select(tile => ((TranslateTransform)((TransformGroup)tile.RenderTransform).Children[0]).X));
            Assert.Equal(new[] { 0.0, 0, 120, 120 }, tiles.Select(tile => ((TranslateTransform)((TransformGroup)tile.RenderTransform).Children[0]).Y));
            Assert.All(tiles, tile => Assert.Equal(3.0, ((ScaleTransform)((TransformGroup)tile.RenderTransform).Children[1]).ScaleX));
            List<Point> highlights = new List<Point>();
            for (int i = 273; i <= 277; i++)
            {
                Rectangle highlight = canvas.Children.OfType<Rectangle>().Single();
                Assert.Equal(Colors.Orange, ColorOf(highlight.Fill));
                Assert.Equal(0.5, highlight.Opacity);
                Assert.Equal(639.0, highlight.Width);
                TranslateTransform move = (TranslateTransform)((TransformGroup)highlight.RenderTransform).Children[0];
                highlights.Add(new Point(move.X, move.Y));
                if (i == 275)
                {
                    // Stop clears the canvas at once, and nothing is drawn in the 1000 ms paused
                    // run. After the restart, one tick runs up to 275 * tick + 1075.
                    mandelbrot.Stop();
                    Assert.Empty(canvas.Children);
                    RunTo(i * tick + 1000);
                    Assert.Empty(canvas.Children);
                    mandelbrot.Start();
                    RunTo(i * tick + 1000 + tick);
                }
                else
                {
                    // On i = 276 the clock is already 1000 ms past 276 * tick, so this run fires
                    // nothing. That is why the last two recorded points are equal.
                    RunTo(i * tick);
                }
            }
            Assert.Equal(new[] { new Point(639, 360), new Point(0, 360), new Point(0, 360), new Point(639, 0), new Point(639, 0) }, highlights);
        }

        [Fact]
        public void AirParticlesRiseAndFadeOverThePictureAndRespawnAtAQuarter()
        {
            Canvas canvas = NewCanvas();
            AirParticle air = new AirParticle();
            air.Init(720, 1280, canvas);
            Assert.Equal("nainen.png", ((BitmapImage)((Image)canvas.Children[0]).Source).UriSource.OriginalString);
            Ellipse[] dots = canvas.Children.Skip(1).Cast<Ellipse>().ToArray();
            Assert.Equal(1000, dots.Length);
            Assert.All(dots, dot => Assert.Equal(Colors.Yellow, ColorOf(dot.Fill)));
            air.Start();

            int respawned = 0;
            for (int i = 1; i <= 40; i++)
            {
                double[] tops = dots.Select(Top).ToArray();
                double[] opacities = dots.Select(dot => dot.Opacity).ToArray();
                RunTo(i * tick);
                for (int j = 0; j < dots.Length; j++)
                {
                    // A dot counts as respawned when it has opacity exactly 0.25 and was under 0.3
                    // before. Every other dot must be both higher (smaller Top) and fainter than
                    // one tick earlier.
                    if (dots[j].Opacity == 0.25 && opacities[j] < 0.3)
                    {
                        respawned++;
                    }
                    else
                    {
                        Assert.True(Top(dots[j]) < tops[j] && dots[j].Opacity < opacities[j]);
                    }
                }
            }
            Assert.True(respawned > 0);
        }

        [Fact]
        public void Box3DCirclesSpinAboutTheVerticalAxisSizedByDepth()
        {
            Canvas canvas = NewCanvas();
            Box3D box = new Box3D();
            box.Init(720, 1280, canvas);
            Ellipse[] circles = canvas.Children.OfType<Ellipse>().ToArray();
            Assert.Equal(146, circles.Length);
            Assert.All(circles, circle => Assert.Equal(Colors.Orange, ColorOf(circle.Fill)));
            box.Start();

            // Across ticks a circle keeps its height on the screen and its distance from the axis
            // at left 400, counting depth from its size.
            Func<Ellipse, double> radius = circle => Math.Pow((Left(circle) - 400) / 5, 2) + Math.Pow((circle.Width - 1) * 5 - 31, 2);
            RunTo(tick);
            double[] tops = circles.Select(Top).ToArray();
            double[] lefts = circles.Select(Left).ToArray();
            double[] radii = circles.Select(radius).ToArray();
            RunTo(4 * tick);
            for (int i = 0; i < circles.Length; i++)
            {
                // These values are compared to 9 and 6 decimal places, which allows rounding in
                // the per-tick turning.
                Assert.Equal(tops[i], Top(circles[i]), 9);
                Assert.Equal(radii[i], radius(circles[i]), 6);
                Assert.Equal(circles[i].Width, circles[i].Height);
            }
            Assert.True(circles.Count(circle => Left(circle) != lefts[Array.IndexOf(circles, circle)]) > 100);
        }

        [Fact]
        public void FurryBallPointsTurnAboutTheCentreAndTheLineColoursCycle()
        {
            Canvas canvas = NewCanvas();
            FurryBall furry = new FurryBall();
            furry.Init(720, 1280, canvas);
            Image[] galaxies = canvas.Children.OfType<Image>().ToArray();
            Ellipse[] points = canvas.Children.OfType<Ellipse>().ToArray();
            Line[] lines = canvas.Children.OfType<Line>().ToArray();
            Assert.Equal(2, galaxies.Length);
            Assert.Equal(-1.0, ((ScaleTransform)galaxies[1].RenderTransform).ScaleX);
            Assert.Equal(1240.0, Left(galaxies[1]));
            Assert.Equal(400, points.Length);
            Assert.Equal(4000, lines.Length);
            Color before = ColorOf(lines[0].Stroke);
            furry.Start();

            // Tick 1 draws at full size, tick 2 at 0.4 with the pictures dimmed.
            RunTo(tick);
            Color after = ColorOf(lines[0].Stroke);
            // The byte casts wrap around, so R = 254 becomes 0 after it is raised by 2.
            Assert.Equal(new byte[] { before.A, (byte)(before.R + 2), (byte)(before.G + 1), (byte)(before.B + 1) }, new[] { after.A, after.R, after.G, after.B });
            double[] lefts = points.Select(Left).ToArray();
            Assert.All(points, point => Assert.InRange(Math.Sqrt(Math.Pow(Left(point) - 640, 2) + Math.Pow(Top(point) - 360, 2)), 0, 240 + 1e-9));
            RunTo(2 * tick);
            Assert.Equal(0.8, galaxies[0].Opacity);
            // 96 is 240 * 0.4, the radius after tick 1 scaled down on tick 2.
            Assert.All(points, point => Assert.InRange(Math.Sqrt(Math.Pow(Left(point) - 640, 2) + Math.Pow(Top(point) - 360, 2)), 0, 96 + 1e-9));
            Assert.True(points.Count(point => Left(point) != lefts[Array.IndexOf(points, point)]) > 300);
        }

        [Fact]
        public void StartWithALengthStopsTheEffectOnceThatTimeHasPassed()
        {
            Fire fire = new Fire();
            Effect[] effects = new Effect[] { fire, new Plasma(), new MandelbrotZoomer(), new AirParticle(), new FurryBall(), new Simple3D(), new Box3D() };
            Canvas[] canvases = effects.Select(effect => NewCanvas()).ToArray();
            for (int i = 0; i < effects.Length; i++)
            {
                effects[i].Init(720, 1280, canvases[i]);
            }
            fire.SoundDrop = new MediaElement();
            foreach (Effect effect in effects)
            {
                // A length of 300 ms is 4 ticks, so every canvas is still filled at 4 * tick and
                // empty at 5 * tick.
                effect.Start(300);
            }

            RunTo(4 * tick);
            Assert.All(canvases, canvas => Assert.NotEmpty(canvas.Children));
            RunTo(5 * tick);
            Assert.All(canvases, canvas => Assert.Empty(canvas.Children));
            RunTo(20 * tick);
            Assert.All(canvases, canvas => Assert.Empty(canvas.Children));

            // Started again, each runs the full length once more.
            foreach (Effect effect in effects)
            {
                // The clock is at 1500 ms here, so the new length ends at 1800 ms = 24 * tick. It
                // counts from this call, not from the first Start.
                effect.Start(300);
            }
            RunTo(24 * tick);
            Assert.All(effects, effect => Assert.True(effect.GetRunning()));
            RunTo(25 * tick);
            Assert.All(effects, effect => Assert.False(effect.GetRunning()));
            Assert.All(canvases, canvas => Assert.Empty(canvas.Children));
        }
    }
}
