using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace DownloadCenter.DXSplashScreen
{
    /// <summary>
    /// Interaction logic for MainSplashScreen.xaml
    /// </summary>
    public partial class MainSplashScreen : UserControl
    {
        public MainSplashScreen()
        {
            InitializeComponent();
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            versionText.Text = string.Format("Version: {0}", version.ToString(3));
            BuildText.Text = string.Format("Build: {0}", version.Revision);
        }
   
    }
}
