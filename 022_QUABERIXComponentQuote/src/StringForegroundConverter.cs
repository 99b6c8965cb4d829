/*
 * Maps a block-type string to a theme brush for binding: LogicalBlock gives PositiveForeground,
 * ManualBlock gives NegativeForeground, and any other value, including null, gives null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
	public class StringForegroundConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// All three brushes are looked up on every call, and each is null if the resource is
			// missing or is not a SolidColorBrush.
			SolidColorBrush solidColorBrush = Application.Current.TryFindResource("PositiveForeground") as SolidColorBrush;
			SolidColorBrush solidColorBrush2 = Application.Current.TryFindResource("NegativeForeground") as SolidColorBrush;
			SolidColorBrush solidColorBrush3 = Application.Current.TryFindResource("ForegroundBrush") as SolidColorBrush;
			SolidColorBrush result = null;
			try
			{
				string text = value?.ToString();
				if (text == "LogicalBlock")
				{
					result = solidColorBrush;
				}
				else if (text == "ManualBlock")
				{
					result = solidColorBrush2;
				}
				return result;
			}
			catch
			{
				// ForegroundBrush is returned only if turning the value into a string throws.
				return solidColorBrush3;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return 0;
		}
	}
}
