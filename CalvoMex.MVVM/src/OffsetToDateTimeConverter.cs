/*
 * A WPF value converter from DateTimeOffset to DateTime and back, with an optional DateTimeKind
 * parameter that defaults to Local. Other input types give UnsetValue forward, and DoNothing or
 * null backward.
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
	[ValueConversion(typeof(DateTimeOffset), typeof(DateTime), ParameterType = typeof(DateTimeKind))]
	public class OffsetToDateTimeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is DateTimeOffset)
			{
				DateTimeOffset dateTimeOffset = (DateTimeOffset)value;
				// Any parameter that is not a DateTimeKind, including null, falls back to Local.
				DateTimeKind dateTimeKind = (parameter as DateTimeKind?) ?? DateTimeKind.Local;
				switch (dateTimeKind)
				{
					case DateTimeKind.Unspecified:
						// This keeps the offset's own clock time, e.g. 10:00 +02:00 gives 10:00,
						// whereas Utc gives 08:00.
						return dateTimeOffset.DateTime;
					case DateTimeKind.Utc:
						return dateTimeOffset.UtcDateTime;
					case DateTimeKind.Local:
						return dateTimeOffset.LocalDateTime;
					default:
						return dateTimeOffset.DateTime;
				}
			}
			else
			{
				return DependencyProperty.UnsetValue;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is DateTime)
			{
				var dateTime = (DateTime)value;
				var dateTimeKind = (parameter as DateTimeKind?) ?? DateTimeKind.Local;
				// Only an Unspecified DateTime takes the parameter's kind; the DateTimeOffset
				// constructor then derives the offset from that kind.
				if (dateTime.Kind == DateTimeKind.Unspecified)
				{
					dateTime = DateTime.SpecifyKind(dateTime, dateTimeKind);
				}
				return new DateTimeOffset(dateTime);
			}

			if (targetType.IsValueType)
				return System.Windows.Data.Binding.DoNothing;

			return null;
		}
	}
}
