/*
 * Converts a software product name into the BitmapImage shown for it, loading each image from the
 * application's Resources folder by pack URI. Matching uses case-sensitive string equality through
 * an if-else chain. Several firmware names share one generic firmware icon, and any name outside
 * the chain, including null, shows the warning icon.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using System.Windows.Media.Imaging;


namespace DownloadCenter.ViewModel
{
    class ProductImageConverter : IValueConverter
    {
        /// <summary>
        /// A direct cast to string throws InvalidCastException for a non-string binding value,
        /// while a null string skips every branch and reaches the warning icon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //What where we feeding in
            string product = ((string)value);



            //What are we spitting out
            if (product == "EZ3D")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/software_ez3d.png", UriKind.Absolute));
            }
            else if (product == "EZMotion")
            {
                // Some branches load .ico files and others .png, both through BitmapImage. Every
                // call builds a new image with no caching.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/EZMotionIcon256.ico", UriKind.Absolute));
            }
            else if (product == "EZSlamX")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/software_ezslamx.png", UriKind.Absolute));
            }
            else if (product == "EZSlam2")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/software_ezslam2.png", UriKind.Absolute));
            }
            else if (product == "EZMatix")
            {
                // DeviceImageConverter returns the same resource file for this exact string, so
                // both converters show one image for it.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/product_matix.png", UriKind.Absolute));
            }
            else if (product == "DoorKitSDK")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/software_sdk.png", UriKind.Absolute));
            }
            else if (product == "PLS")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/PLS_Logo_Green.png", UriKind.Absolute));
            }
            else if (product == "Audit")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Audit_Logo_Green.png", UriKind.Absolute));
            }
            else if (product == "DownloadCenter")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/DownloadCenterIcon.ico", UriKind.Absolute));
            }
            else if (product == "IOManager")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/software_IOManager.png", UriKind.Absolute));
            }
            else if (product == "SpeedPod")
            {
                // This branch, the next four and one later branch all return Firmware_Icon.png, so
                // those products look identical in the list.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }
            else if (product == "ForcePod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }
            else if (product == "PressurePod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }else if (product=="SensorPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }
            else if (product == "EnergyPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }
            else if (product == "MyPod")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/MyPod_Logo.ico", UriKind.Absolute));
            }
            else if (product == "SealScan")
            {
                return new BitmapImage(new Uri("pack://application:,,,/Resources/SealScan_V3-04.png", UriKind.Absolute));
            }
            else if (product == "SealScanFirmware")
            {
                // This name is matched separately from the name in the preceding branch, so the
                // two get different images.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Firmware_Icon.png", UriKind.Absolute));
            }
            else
            {
                // Unrecognized names, including any spelling or case variant of a listed name, get
                // the warning icon.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Icon_Warning.ico", UriKind.Absolute));
            }
        }

        /// <summary>
        /// Converting back ignores its input and returns true rather than a product name.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
