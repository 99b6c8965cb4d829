/*
 * Converts a one-character offset code into localized display text for WPF bindings, and gives
 * back an empty string when the value or parameter is missing. The binding's ConverterParameter
 * chooses the table: "OffsetType" maps three codes and "OffsetFlag" maps two. Any other parameter
 * yields an empty string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OffSetConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return "";
            }
            // An empty value is read as code '0'. Otherwise the value must be a boxed char,
            // because a value of any other type fails at the cast.
            if ("OffsetType".Equals(parameter.ToString()))
            {
                if (value.ToString() == "")
                {
                    value = '0';
                }
                return OffsetType((char)value);
            }
            else if ("OffsetFlag".Equals(parameter.ToString()))
            {
                if (value.ToString() == "")
                {
                    value = '0';
                }
                return OffsetFlag((char)value);
            }            
            return "";
        }

        /// <summary>
        /// '0', '1' and '2' each map to a resource string. Any other code is returned unchanged as
        /// the char itself.
        /// </summary>
        private object OffsetType(char value)
        {
            switch (value)
            {
                case '0':
                    return ResourceUtility.LoadString("IDS_STR_IFHEDGEINFO_OPENPOSTION");
                case '1':
                    return ResourceUtility.LoadString("IDS_STR_IFHEDGEINFO_OPENLIST");
                case '2':
                    return ResourceUtility.LoadString("IDS_STR_IFHEDGEINFO_BUYOUT");
                default:
                    return value;
            }
        }
        /// <summary>
        /// Only '0' and '1' map to resource strings. Other codes pass through as the raw char.
        /// </summary>
        private object OffsetFlag(char value)
        {
            switch (value)
            {
                case '0':
                    return ResourceUtility.LoadString("IDS_STR_CLOSEFLAG1_0");
                case '1':
                    return ResourceUtility.LoadString("IDS_STR_CLOSEFLAG1_1");
                default:
                    return value;
            }
        }
        /// <summary>
        /// One-way only. Bindings that write back through this converter get NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
