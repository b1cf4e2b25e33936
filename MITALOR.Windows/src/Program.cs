/*
 * Application entry: loads settings, builds the main window without showing it, shows the splash
 * screen modally and runs the main window only if the splash was not aborted. Settings are saved
 * on either path.
 */
using System.Windows;
using SellaVia.Kernel;
using MITALOR.Windows.Commands;

using SellaVia;

    namespace MITALOR.Windows
{
    class Program : System.Windows.Application, IMain
    {
        public void Main(string[] args)
        {
            Setting.Load(string.Empty, "Default");

            MainWindow startup = new MainWindow();

            SplashScreenWindow splashScreen = new SplashScreenWindow();
            splashScreen.ShowDialog();
            
            if (!splashScreen.Aborted)
            {
                startup.Show();
                Run();
            }
            else
                devDept.Eyeshot.Translators.ReadAutodesk.OnApplicationExit(null, null);

            Setting.Save();
        }
    }
}
