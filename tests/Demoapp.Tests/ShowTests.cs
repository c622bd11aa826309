/*
 * Starts the whole show from App startup and checks it at chosen times on the test clock: what
 * kinds of elements the canvas holds, which sounds start and which picture ends it. A second test
 * checks the console output for Space. Both tests swap process-wide hooks, the static
 * MediaElement.Playing event and Console.Out, and restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Xunit;

namespace Demoapp.Tests
{
    public class ShowTests : ClockTest
    {
        private static string Kinds(Canvas canvas)
        {
            // Produces a summary such as "Image 4, Ellipse 1200", with one entry per element type
            // name and its count, in order of first appearance, since GroupBy keeps that order.
            return string.Join(", ", canvas.Children.GroupBy(element => element.GetType().Name).Select(group => group.Key + " " + group.Count()));
        }

        [Fact]
        public void ScheduleRunsEachSceneInTurnAndEndsOnTheClosingPicture()
        {
            List<string> played = new List<string>();
            EventHandler onPlay = (sender, e) => played.Add(((MediaElement)sender).Source.OriginalString);
            // Playing is static, so this handler records the source of every MediaElement that
            // starts until the finally block removes it.
            MediaElement.Playing += onPlay;
            try
            {
                App app = new App();
                app.RaiseStartup();
                Page page = (Page)app.RootVisual;
                Canvas canvas = (Canvas)page.FindName("canvas");
                MediaElement sound = (MediaElement)page.FindName("sound");

                // Fire with its three pictures over the plasma frame that Init left; the drop sound at once.
                Assert.Equal("Image 4, Ellipse 1200", Kinds(canvas));
                Assert.Equal(new[] { "hithard.mp3" }, played);

                // The music at 10 s, after the three landings.
                RunTo(9900);
                // Four sounds have started by 9.9 s; the next one, at 10 s, must be the music.
                Assert.Equal(4, played.Count);
                RunTo(10000);
                Assert.Equal("spiikki_-_hopeehohde.mp3", played.Last());
                Assert.Equal(MediaElementState.Playing, sound.CurrentState);

                RunTo(10700);
                Assert.Equal("Ellipse 800", Kinds(canvas));
                RunTo(16400);
                Assert.Equal(4.0, ((ScaleTransform)canvas.Children.Single().RenderTransform).ScaleX);
                RunTo(22000);
                Assert.Equal(213.0, ((Image)canvas.Children.Single()).Width);
                RunTo(47000);
                Assert.Equal("Image 1, Ellipse 1146", Kinds(canvas));

                // Simple3D's dots from part 10 stand still once part 11 has stopped it.
                RunTo(54000);
                Ellipse dot = canvas.Children.OfType<Ellipse>().First();
                RunTo(57300);
                Assert.Equal("Image 4, Rectangle 1", Kinds(canvas));
                double top = (double)dot.GetValue(Canvas.TopProperty);
                RunTo(59000);
                // Canvas.Top of the dot is the same 1.7 s later, so nothing moves the dots any
                // more.
                Assert.Equal(top, (double)dot.GetValue(Canvas.TopProperty));

                RunTo(67000);
                Assert.Equal("Image 2, Ellipse 400, Line 4000", Kinds(canvas));
                RunTo(103100);
                Assert.Equal("MultiScaleImage 1", Kinds(canvas));
                // The deep-zoom scene is still the only child at 123.6 s, and within the next 100
                // ms the closing picture replaces it.
                RunTo(123600);
                Assert.Equal("MultiScaleImage 1", Kinds(canvas));
                RunTo(123700);
                Image closing = (Image)canvas.Children.Single();
                Assert.Equal("fin.png", ((BitmapImage)closing.Source).UriSource.OriginalString);
                RunTo(130000);
                // The same closing image is still the only child 6.3 s later.
                Assert.Same(closing, canvas.Children.Single());
            }
            finally
            {
                MediaElement.Playing -= onPlay;
            }
        }

        [Fact]
        public void SpacePrintsTheShowTime()
        {
            App app = new App();
            app.RaiseStartup();
            RunTo(1000);

            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                app.RootVisual.RaiseKeyDown(Key.Space);
            }
            finally
            {
                Console.SetOut(console);
            }
            // The expected text is 3000 although the clock ran only to 1000, so the printed time
            // is not simply the time elapsed on the test clock.
            Assert.Equal("3000" + Environment.NewLine, output.ToString());
        }
    }
}
