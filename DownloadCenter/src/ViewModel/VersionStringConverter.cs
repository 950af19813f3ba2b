/*
 * WPF binding converter that turns a Products item into its installed-version text, with fixed
 * messages for a missing product and for Pod-family items other than MyPod.
 */
using DownloadCenter.Model;
using System;
using System.Globalization;
using System.Windows.Data;

namespace DownloadCenter.ViewModel
{
    internal class VersionStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var product = (Products)value;
            if (product == null) return "Not Installed";
            // Any name containing "Pod", except "MyPod" itself, redirects to MyPod, as does
            // "SealScanFirmware".
            if (product.Name != "MyPod" && (product.Name.Contains("Pod") || product.Name == "SealScanFirmware")) return "Please see MyPod";
            return product.InstalledVersion != null ? product.InstalledVersion : "Not Installed";
        }

        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            // Returns this fixed text whatever the input.
            return "Not Installed";
        }
    }
}
