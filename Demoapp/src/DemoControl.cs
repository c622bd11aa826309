/*
 * Holds the shared timer interval in milliseconds for effects; the constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Windows.Threading;

namespace Demoapp
{
    public class DemoControl
    {

        public const int tickLength = 75; // Ajastetun tapahtuman aikaväli (ms)

        public DemoControl()
        {


        }
    }
}
