using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Core
{
    /// <summary>
    /// True when the bound value and the parameter have the same string form. Either one being null
    /// throws.
    /// </summary>
    public class QuaberixFocusStateConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString() == parameter.ToString())
            {
                return true;  // if the state matches the button that is passed in as param - return true. (Button will then be allowed to execute against the command)
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; nothing is written back to the source.
            return null;
        }
        #endregion

        /// <summary>
        /// Provide the instantiated converter (this)
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
