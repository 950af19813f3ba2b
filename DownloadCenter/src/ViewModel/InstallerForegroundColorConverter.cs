/*
 * Chooses a text brush from a boolean: false gives WhiteSmoke and true gives AntiqueWhite, two
 * near-white shades.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using System.Windows.Media;


using Color = DownloadCenter.Model.Installers.Color;

namespace DownloadCenter.ViewModel
{
    public class InstallerForegroundColorConverter : IValueConverter
    {
        /// <summary>
        /// The value is unboxed to bool, so a null or non-boolean source throws instead of falling
        /// back to a default brush.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //What where we feeding in
            bool currentStatus = ((bool)value);

            //What are we spitting out
            if (currentStatus == false)
            {
                return new SolidColorBrush(Colors.WhiteSmoke);
            }
            else
            {
                return new SolidColorBrush(Colors.AntiqueWhite);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
