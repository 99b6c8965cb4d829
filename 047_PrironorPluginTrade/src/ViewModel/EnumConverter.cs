/*
 * Maps enum values to display descriptions and back by delegating to ConditionModel. Null passes
 * through as null in both directions.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prironor.DataModel.Common;
using System.ComponentModel;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 枚举转换器
    /// </summary>
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            return ConditionModel.GetDescriByEnumValue(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The binding's targetType is passed along so the description is resolved against the
            // type of the source property.
            return ConditionModel.GetEnumValueByDescri(value.ToString(), targetType);
        }
    }
}
