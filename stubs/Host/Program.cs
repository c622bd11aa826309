// Stand-in for the browser plug-in that hosts the show. It starts Demoapp.App,
// runs the dispatcher against the wall clock until it is ended (Ctrl+C) and delivers each space
// read from standard input to the RootVisual as a KeyDown. Standing in for the screen and the
// speakers, it prints a line each time what the RootVisual holds changes (kinds and counts of the
// elements) and each time a MediaElement starts to play (its source).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            // Standard input is read on its own thread; the keys reach the show on this one.
            ConcurrentQueue<Key> keys = new ConcurrentQueue<Key>();
            Thread input = new Thread(() =>
            {
                int character;
                while ((character = Console.Read()) != -1)
                {
                    if (character == ' ')
                    {
                        keys.Enqueue(Key.Space);
                    }
                }
            });
            input.IsBackground = true;
            input.Start();

            MediaElement.Playing += (sender, e) => Print("play: " + ((MediaElement)sender).Source);

            Stopwatch clock = Stopwatch.StartNew();
            Demoapp.App app = new Demoapp.App();
            app.RaiseStartup();

            string scene = null;
            while (true)
            {
                Key key;
                while (keys.TryDequeue(out key))
                {
                    app.RootVisual.RaiseKeyDown(key);
                }
                Dispatcher.RunUntil(clock.Elapsed);

                string holds = Describe(app.RootVisual);
                if (holds != scene)
                {
                    scene = holds;
                    Print("scene: " + scene);
                }
                Thread.Sleep(5);
            }
        }

        private static void Print(string line)
        {
            Console.WriteLine(Dispatcher.Now.TotalSeconds.ToString("0.0", CultureInfo.InvariantCulture).PadLeft(6) + " s  " + line);
        }

        /// <summary>
        /// Kinds and counts of the elements below root, in the order they are first met.
        /// </summary>
        private static string Describe(UIElement root)
        {
            List<string> kinds = new List<string>();
            Collect(root, kinds);
            return string.Join(", ", kinds.Skip(1).GroupBy(kind => kind).Select(group => group.Key + " " + group.Count()));
        }

        private static void Collect(UIElement element, List<string> kinds)
        {
            kinds.Add(element.GetType().Name);
            if (element is UserControl && ((UserControl)element).Content != null)
            {
                Collect(((UserControl)element).Content, kinds);
            }
            if (element is Panel)
            {
                foreach (UIElement child in ((Panel)element).Children)
                {
                    Collect(child, kinds);
                }
            }
        }
    }
}
