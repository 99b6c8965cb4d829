/*
 * Turns an enum value into the text of the Description attribute on its member, for display
 * through a binding. It works one way only, and a null value, a value with no matching member or a
 * member without the attribute all yield null.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Reflection;
using System.ComponentModel;

namespace Prironor.Plugin.HQ.Converter
{
    public class CDStatusConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The member is found by the value's name, so a combined flags value such as "A, B",
            // or a value that is not an enum, finds no field and returns null.
            FieldInfo field = value.GetType().GetField(value.ToString());

            if (field == null)
            {
                return null;
            }

            object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false);   //这儿获得枚举值的信息

            if (attributes != null && attributes.Length > 0)
            {
                return ((DescriptionAttribute)attributes[0]).Description;
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
