using System;
using System.Windows;

namespace RAUpdater
{
    /// <summary>
    /// Start of the updater: creates the main window and shows it.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new MainWindow());
        }
    }
}
