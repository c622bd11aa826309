/*
 * Checks two effects on a 1280 by 720 canvas by running ClockTest's clock with RunTo. The
 * deep-zoom scene's viewport is checked after start, after timed ticks and after a mouse click.
 * The transition's camera is checked circling a cube, then after Stop tears the scene down. Each
 * effect must add exactly one child to the canvas.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Demoapp.Effects;
using Xunit;

namespace Demoapp.Tests
{
    public class SceneTests : ClockTest
    {
        [Fact]
        public void DeepZoomerZoomsOutOnLoadThenInOnEachTickAndAboutAClick()
        {
            Canvas canvas = new Canvas() { Width = 1280, Height = 720 };
            DeepZoomer zoomer = new DeepZoomer();
            // The arguments 720 and 1280 match the canvas's height and width.
            zoomer.Init(720, 1280, canvas);
            zoomer.Start();

            // Zoomed out to half about the centre: the logical point (0.5, 0.28125) stays there.
            MultiScaleImage image = (MultiScaleImage)canvas.Children.Single();
            Assert.Equal("dzc_output.xml", image.Source.UriSource.OriginalString);
            Assert.Equal(2.0, image.ViewportWidth);
            // A viewport width of 2 spans two logical units across 1280 pixels, so the centre is
            // at x = -0.5 + 2 × 0.5 = 0.5. Logical y is measured in widths, so y = -0.28125 + 2 ×
            // 360/1280 = 0.28125.
            Assert.Equal(new Point(-0.5, -0.28125), image.ViewportOrigin);

            // Each 175 ms tick zooms in 1.2 times about the same point of the element.
            Point target = new Point(749.3926, 468.526);
            Point logical = image.ElementToLogicalPoint(target);
            // The test expects a run to 3 × 175 = 525 ms to cover exactly three ticks.
            RunTo(3 * 175);
            Assert.Equal(2.0 / 1.2 / 1.2 / 1.2, image.ViewportWidth, 12);
            Assert.Equal(logical.X, image.ElementToLogicalPoint(target).X, 12);
            Assert.Equal(logical.Y, image.ElementToLogicalPoint(target).Y, 12);
            // Zooming by 1.2³ = 1.728 about a fixed logical point L moves the origin to origin +
            // (1 - 1/1.728)(L - origin); with origin.X = -0.5 that is this expression.
            Assert.Equal(-0.5 + (1 - 1 / 1.728) * (logical.X + 0.5), image.ViewportOrigin.X, 12);

            // A click zooms 1.2 times about the clicked point.
            Point click = new Point(100, 650);
            logical = image.ElementToLogicalPoint(click);
            canvas.RaiseMouseLeftButtonDown(click);
            Assert.Equal(2.0 / 1.2 / 1.2 / 1.2 / 1.2, image.ViewportWidth, 12);
            Assert.Equal(logical.X, image.ElementToLogicalPoint(click).X, 12);
            Assert.Equal(logical.Y, image.ElementToLogicalPoint(click).Y, 12);
        }

        [Fact]
        public void TransitionCameraCirclesTheCubeUntilStop()
        {
            Canvas canvas = new Canvas() { Width = 1280, Height = 720 };
            TransitionEffect transition = new TransitionEffect();
            // The three-argument Init throws "Illegal call" for this effect; it needs the overload
            // that also takes the Page.
            Assert.Equal("Illegal call", Assert.Throws<Exception>(() => transition.Init(720, 1280, canvas)).Message);
            transition.Init(720, 1280, canvas, new Page());
            transition.Start();

            Balder.Application application = (Balder.Application)canvas.Children.Single();
            Assert.IsType<Balder.Objects.Cube>(application.Viewport.Scene.Nodes.Single());
            Balder.Camera camera = application.Viewport.Camera;

            // Frame n puts the camera at angle (n - 1) * 0.25 on the circle of radius 25.
            double frame = Balder.Application.FrameTime.TotalMilliseconds;
            // Five frames give the angle 4 × 0.25 = 1 radian, so X = 25 sin 1 and Z = 25 cos 1,
            // with the height fixed at -8 and the camera aimed at the origin.
            RunTo(5 * frame);
            Assert.Equal(25 * Math.Sin(1.0), camera.Position.X, 12);
            Assert.Equal(-8.0, camera.Position.Y);
            Assert.Equal(25 * Math.Cos(1.0), camera.Position.Z, 12);
            Assert.Equal(new[] { 0.0, 0, 0 }, new[] { camera.Target.X, camera.Target.Y, camera.Target.Z });

            transition.Stop();
            Assert.Empty(canvas.Children);
            RunTo(10 * frame);
            // After Stop the application is gone from the canvas, and the camera stays put even
            // when the clock runs five more frames.
            Assert.Equal(25 * Math.Sin(1.0), camera.Position.X, 12);
        }
    }
}
