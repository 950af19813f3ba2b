using System.Windows;

namespace DownloadCenter
{
    /// <summary>
    /// Interaction logic for App.xaml. Another of the maker's programs starts this one as
    /// DownloadCenter.exe &lt;ProductName&gt; &lt;full path of that product's exe&gt;; with both
    /// arguments the window opens on that product, otherwise on the device page.
    /// </summary>
    public partial class App : Application
    {
        public string CallingName { get; set; }
        public string CallingPath { get; set; }
        public bool wasCalled { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args.Length >= 2)
            {
                CallingName = e.Args[0];
                CallingPath = e.Args[1];
                wasCalled = true;
            }
            // The splash paints on its own thread while the main window's constructor does the
            // slow set-up; MainWindow closes it once it has loaded.
            DevExpress.Xpf.Core.DXSplashScreen.Show<DXSplashScreen.MainSplashScreen>();
            base.OnStartup(e);
        }
    }
}
