/*
 * Three WPF value converters turn a bound value into a Visibility. The first two read a
 * MarketMenuItemKey and compare its MenuItemName with ConfigManager.QuoteString("Graph"). The
 * first shows items that are not ComponentData. The second shows ComponentData items only when
 * MenuItemNode holds more than one entry. The third shows for any non-empty string. Each
 * ConvertBack returns UnsetValue, so the bindings only flow one way.
 */
using QUABERIX.Common.Config;
using System;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class TabVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibity = Visibility.Collapsed;
            // The exact type comparison means a value of any derived type also falls through to
            // Collapsed.
            if (value != null && value.GetType() == typeof(MarketMenuItemKey))
            {
                MarketMenuItemKey menuItem = (MarketMenuItemKey)value;
                if (menuItem.Type != MenuType.ComponentData && menuItem.MenuItemName == ConfigManager.QuoteString("Graph"))
                {
                    visibity = Visibility.Visible;
                }
            }
            return visibity;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding engine there is no value to push back to the source.
            return DependencyProperty.UnsetValue;
        }
    }

    public class ComponentDataTabVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibity = Visibility.Collapsed;
            if (value != null && value.GetType() == typeof(MarketMenuItemKey))
            {
                MarketMenuItemKey menuItem = (MarketMenuItemKey)value;
                if (menuItem.Type == MenuType.ComponentData && menuItem.MenuItemName == ConfigManager.QuoteString("Graph"))
                {
                    // With a null MenuItemNode, the null-conditional yields null and the
                    // comparison is false. A single node also leaves the tab Collapsed.
                    if (menuItem.MenuItemNode?.Count > 1)
                    {
                        visibity = Visibility.Visible;
                    }
                }
            }
            return visibity;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }


    public class AlphaVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden rather than Collapsed keeps the element's layout space while there is no
            // text.
            Visibility visibity = Visibility.Hidden;
            if (value != null && value.GetType() == typeof(string) && !string.IsNullOrEmpty((string)value))
            {
                visibity = Visibility.Visible;
            }
            return visibity;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
