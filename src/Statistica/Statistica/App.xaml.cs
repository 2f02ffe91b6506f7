/*
 * Starts the WPF application from code, setting MainWindow.xaml as the startup window before
 * running the message loop.
 */
using System;
using System.Windows;

namespace Statistica
{
    public class App : Application
    {
        public void InitializeComponent()
        {
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }

        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
