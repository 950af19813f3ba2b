/*
 * A list-item control that picks its background bitmap from a colour word given at construction.
 * It exposes its name, size and date labels through properties so the code that creates it can
 * fill them in; url and type are only stored here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DownloadCenter.CustomControls
{
    /// <summary>
    /// Interaction logic for File_Type_Control.xaml
    /// </summary>
    public partial class File_Type_Control : UserControl
    {
        public Label setLblName { get; set; }
        public Label setLblDate { get; set; }
        public Label setLblSize { get; set; }
        public string url { get; set; }
        public string type { get; set; }

        public File_Type_Control(string backgroundColor)
        {
            InitializeComponent();
            ImageBrush brush = new ImageBrush();
            Image imageback = new Image();

            // The labels are named elements from the XAML, so they exist only after
            // InitializeComponent has run.
            setLblName = lblName;
            setLblSize = lblSize;
            setLblDate = lblDate;


            // Only the exact lowercase strings "red" and "green" select a specific bitmap; any
            // other value, including null or "Red", falls through to the default image.
            switch (backgroundColor)
            {
                case "red":
                    imageback.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/badbackground_red.bmp"));
                    break;
                case "green":
                    imageback.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/badbackground.bmp"));
                    break;
                default:
                    imageback.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/badbackground_white.bmp"));
                    break;
            }

            brush.ImageSource = imageback.Source;
            this.Background = brush;
        }
    }
}
