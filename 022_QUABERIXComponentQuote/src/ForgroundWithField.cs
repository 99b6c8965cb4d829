using QUABERIX.Core;
using QUABERIX.Component.Quote.Common.Model;
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Colours the first of two bound values by comparing it with the second: greater gives the up
    /// brush, smaller the down brush, equal the normal brush. The normal brush is also returned
    /// when the field parameter is missing, when there are fewer than two values, when either value
    /// is null, or when the first value shows QuoteBoardDetailVM.NullDisplayString.
    /// </summary>
    public class ForgroundWithField : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            QuaberixQuoteBoardLayoutField field = parameter as QuaberixQuoteBoardLayoutField;
            if (field == null)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            if (values.Length < 2)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            if (values[0] == null || values[1] == null)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            if (values[0].ToString() == QuoteBoardDetailVM.NullDisplayString)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            decimal value0 = FieldValueHelper.GetDecimalFrom(values[0].ToString(), field);
            // Only the first value is trimmed with the field's prefix and suffix, and the second
            // is parsed as it is. With suffix "%", "3.2%" against "3.0" compares 3.2 > 3.0 and
            // gives the up brush.
            decimal value1 = FieldValueHelper.GetDecimalFrom(values[1].ToString(), null);
            if (value0 > value1)
            {
                return SystemCommomStyle.TextUpBrush;
            }
            else if (value0 < value1)
            {
                return SystemCommomStyle.TextDownBrush;
            }
            return SystemCommomStyle.TextNormalBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[0];
        }
    }
}
