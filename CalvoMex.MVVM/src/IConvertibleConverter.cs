/*
 * A WPF value converter that changes an IConvertible value to another type with
 * System.Convert.ChangeType, using the binding culture as format provider. Both directions require
 * an IConvertible value and a Type parameter and throw ArgumentException otherwise; Convert
 * targets the binding's target type, ConvertBack the type passed as parameter.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Windows.Threading;

namespace CalvoMex.MVVM
{
	public class IConvertibleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var convertible = value as IConvertible;
			if ((value is IConvertible) == false)
			{
				throw new ArgumentException(String.Format("Must implement {0}.", typeof(IConvertible)), "value");
			}

			if ((parameter is Type) == false)
			{
				throw new ArgumentException(String.Format("Must be a {0}.", typeof(Type)), "parameter");
			}

			// The Type parameter is only validated here; the result type comes from targetType,
			// e.g. the string "42" with an int target becomes 42.
			return System.Convert.ChangeType(convertible, targetType, culture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var convertible = value as IConvertible;
			if ((value is IConvertible) == false)
			{
				throw new ArgumentException(String.Format("Must implement {0}.", typeof(IConvertible)), "value");
			}

			var formatType = parameter as Type;
			if (formatType == null)
			{
				throw new ArgumentException(String.Format("Must be a {0}.", typeof(Type)), "parameter");
			}

			// ConvertBack ignores targetType.
			return System.Convert.ChangeType(convertible, formatType, culture);
		}
	}
}
