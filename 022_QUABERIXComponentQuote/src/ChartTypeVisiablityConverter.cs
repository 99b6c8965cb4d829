/*
 * Turns a bound value into a WPF Visibility: null, any non-string value, and the single string
 * VxRPrzc9xUF returns for key 12292 give Collapsed, while every other string gives Visible.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
	public class ChartTypeVisiablityConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || value.GetType() != typeof(string))
			{
				return Visibility.Collapsed;
			}
			// The cast cannot fail after the type check above, and == compares contents ordinally,
			// so a case difference gives Visible.
			if (XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(12292) == (string)value)
			{
				return Visibility.Collapsed;
			}
			return Visibility.Visible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only one-way conversion is supported, so null is returned for every input.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChartTypeVisiablityConverter()
		{
		}
	}
}
