using System;
using System.Windows;

namespace Demoapp
{
    /// <summary>
    /// The start class that the plug-in calls: on Startup it shows the Page.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            this.Startup += new StartupEventHandler(Application_Startup);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Page();
        }
    }
}
