// Stand-in for DevExpress.Xpf.Core (DevExpress WPF controls), which no registry serves here.
// Only the members the program calls: plain WPF windows, panels and message boxes.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// The themed window; here a plain WPF window.
    /// </summary>
    public class DXWindow : Window
    {
    }

    /// <summary>
    /// The themed background panel; here a plain content control.
    /// </summary>
    public class BackgroundPanel : ContentControl
    {
    }

    /// <summary>
    /// Message boxes, handed on to WPF's MessageBox.
    /// </summary>
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return MessageBox.Show(messageBoxText, caption);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }

    /// <summary>
    /// Shows a splash screen in its own borderless window on its own UI thread, so it keeps
    /// painting while the main thread is busy setting up the main window.
    /// </summary>
    public static class DXSplashScreen
    {
        private static Window splashWindow;

        public static void Show<T>() where T : UIElement, new()
        {
            ManualResetEventSlim shown = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                splashWindow = new Window
                {
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowInTaskbar = false,
                    Topmost = true,
                    Content = new T()
                };
                splashWindow.Show();
                shown.Set();
                System.Windows.Threading.Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.Wait();
        }

        public static void Close()
        {
            Window window = splashWindow;
            splashWindow = null;
            if (window != null)
            {
                window.Dispatcher.BeginInvoke(new Action(() =>
                {
                    window.Close();
                    window.Dispatcher.InvokeShutdown();
                }));
            }
        }
    }
}
