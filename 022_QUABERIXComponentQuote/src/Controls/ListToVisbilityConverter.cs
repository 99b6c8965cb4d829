/*
 * Maps a bound list to a visibility, so an element shows only while its list holds items; it acts
 * as its own markup extension, so XAML can use it inline without a resource.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote.Controls
{
    public class ListToVisbilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, non-list values and empty lists all collapse the element.
            if( !(value is IList) || ((IList)value).Count <= 0 ) return Visibility.Collapsed;
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
