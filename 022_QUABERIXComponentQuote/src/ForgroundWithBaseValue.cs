using QUABERIX.Core;
using QUABERIX.Component.Quote.Common.Model;
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Chooses a text brush for a bound value by comparing it with a base value fixed at
    /// construction. Above the base gives the up brush and below gives the down brush. An equal
    /// value, a null value or a missing layout field gives the normal brush. The field passed as
    /// the converter parameter supplies the prefix and suffix to strip.
    /// </summary>
    public class ForgroundWithBaseValue : IValueConverter
    {
        private readonly decimal baseValue;

        public ForgroundWithBaseValue(decimal baseValue)
        {
            this.baseValue = baseValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            QuaberixQuoteBoardLayoutField field = parameter as QuaberixQuoteBoardLayoutField;
            if (field == null)
            {
                return SystemCommomStyle.TextNormalBrush;
            }
            // With a base of 10, "10.5" gives a diff of 0.5 and the up brush, while unparseable
            // text counts as 0.
            decimal diff = FieldValueHelper.GetDecimalFrom(value.ToString(), field) - this.baseValue;
            if (diff > 0)
            {
                return SystemCommomStyle.TextUpBrush;
            }
            else if (diff < 0)
            {
                return SystemCommomStyle.TextDownBrush;
            }
            return SystemCommomStyle.TextNormalBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
