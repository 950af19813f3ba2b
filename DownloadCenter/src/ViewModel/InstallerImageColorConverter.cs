/*
 * Picks a status icon for an installer from its Color value and loads it as a BitmapImage from
 * application resources through a pack URI. Each conversion writes trace lines through
 * Console.LogLine. A null value yields the warning icon, and statuses without a branch fall back
 * to the warning image.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using System.Windows.Media;
using System.Windows.Media.Imaging;
using Color = DownloadCenter.Model.Installers.Color;

namespace DownloadCenter.ViewModel
{
    class InstallerImageColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Console.LogLine("Image converter starting");

            //What where we feeding in
            if (value != null)
            {
                
                Console.LogLine("Image value is not null " + value.ToString());
                // Null is handled by the check above. A non-null value of another type throws
                // InvalidCastException at this cast.
                Color currentStatus = ((Color)value);
                
                Console.LogLine("Image item is " + currentStatus.ToString());

                //What are we spitting out
                if (currentStatus == Color.Update)
                {
                    try
                    {
                        // The next line logs the image's height and width right after it is
                        // created. If creating or measuring it throws, the catch logs the full
                        // exception and returns the warning image instead.
                        BitmapImage upimage = new BitmapImage(new Uri("pack://application:,,,/Resources/ReleaseUp.png"));
                        Console.LogLine("Image1 error check = " + upimage.Height.ToString() + upimage.Width.ToString());
                        return upimage;
                    }
                    catch (Exception exception)
                    {
                        Console.LogLine(exception.ToString());
                        return new BitmapImage(new Uri("pack://application:,,,/Resources/Warning.png"));
                    }
                }
                else if (currentStatus == Color.Current)
                {
                    // Only the Update and Current branches wrap image creation in try-catch. The
                    // other branches let any load exception propagate to the binding.
                    try
                    {
                        return new BitmapImage(new Uri("pack://application:,,,/Resources/Release.png"));
                    }
                    catch (Exception exception)
                    {
                        Console.LogLine(exception.ToString());
                        return new BitmapImage(new Uri("pack://application:,,,/Resources/Warning.png"));
                    }
                }
                else if (currentStatus == Color.DownGrade)
                {
                     return new BitmapImage(new Uri("pack://application:,,,/Resources/ReleaseDown.png"));
                }
                else if (currentStatus == Color.Warning)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Resources/Warning.png"));
                }
                else if (currentStatus == Color.Daily)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Resources/Daily.png"));
                }
                else if (currentStatus == Color.Beta)
                {
                    return new BitmapImage(new Uri("pack://application:,,,/Resources/Beta.png"));
                }
                else
                {
                    // Any Color value without its own branch gets the same warning image that is
                    // used for load failures.
                    return new BitmapImage(new Uri("pack://application:,,,/Resources/Warning.png"));
                }

            }
            else
            {               
                Console.LogLine("Image item was null");
                // Null gets the .ico warning icon, a different resource from the Warning.png used
                // for unknown statuses and load failures.
                return new BitmapImage(new Uri("pack://application:,,,/Resources/Icon_Warning.ico"));
            }
            
            
        }

        /// <summary>
        /// Converting back ignores the value and returns a new warning icon rather than a Color.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Resources/Icon_Warning.ico"));
        }
    }
}
