/*
 * Maps an installer status to a SolidColorBrush for binding. Update and any status without its own
 * branch are green, Current is gray and DownGrade is blue.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using System.Windows.Media;


using Color = DownloadCenter.Model.Installers.Color;

namespace DownloadCenter.ViewModel
{
    public class InstallerColorConverter : IValueConverter
    {
        /// <summary>
        /// The cast to Color throws InvalidCastException if the binding supplies another type.
        /// Statuses such as Warning, Daily and Beta, which the image converter handles, reach the
        /// final green branch here.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //What where we feeding in
            Color currentStatus = ((Color)value);
            
            
            //What are we spitting out
            if (currentStatus == Color.Update)
            {
                return new SolidColorBrush(Colors.Green);
            }
            else if (currentStatus == Color.Current)
            {
                return new SolidColorBrush(Colors.Gray);
            }
            else if (currentStatus == Color.DownGrade)
            {
                return new SolidColorBrush(Colors.Blue);
            }
            else
            {
                return new SolidColorBrush(Colors.Green);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
