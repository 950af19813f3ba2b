/*
 * WPF binding converter that turns a device name string into a BitmapImage loaded from the
 * application's Resources through a pack URI. Names are matched by exact, case-sensitive string
 * equality in a fixed if-else chain, and any name not in the chain gets a default image.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using System.Windows.Media.Imaging;


namespace DownloadCenter.ViewModel
{
    class DeviceImageConverter : IValueConverter
    {
        /// <summary>
        /// The value is cast directly to string. A non-string binding source throws
        /// InvalidCastException, while null passes the cast and falls through to the default
        /// branch.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //What where we feeding in
            string device = ((string)value);



            //What are we spitting out
            if (device == "EZ3D")
            {
                // A new BitmapImage is created on every conversion and nothing is cached, so
                // repeated bindings load the resource again.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZ3D_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "EZEnergy")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZEnergy_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "EZMotion")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZMotion.png", UriKind.Absolute));
            }
            else if (device == "EZPressure")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZPressure_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "EZSlam")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZSlam_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "DoorKit")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Door_Kit.png", UriKind.Absolute));
            }
            else if (device == "EZMatix")
            {
                // ProductImageConverter returns the same resource file for this exact string, so
                // both converters show one image for it.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/product_matix.png", UriKind.Absolute));
            }
            else if (device == "SpeedPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/SpeedPod_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "ForcePod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/ForcePod_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "PressurePod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/PressurePod_Wire_Icon.png", UriKind.Absolute));
            }else if(device == "SensorPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/SensorPod_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "EnergyPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EnergyPod_Wire_Icon.png", UriKind.Absolute));
            }
            else if (device == "EZSealScanner")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/SealScan_Wire_Icon.png", UriKind.Absolute));
            }
            else
            {
                // The default image comes from the Resources/Products subfolder rather than the
                // Resources root used by the named branches. That path has to resolve for unknown
                // names and null to render.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Products/EZ3D_Wire_Icon.png", UriKind.Absolute));
            }
        }

        /// <summary>
        /// Converting back ignores its input and returns true, so a two-way binding gets no device
        /// name back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
