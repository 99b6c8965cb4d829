/*
 * WPF converter that shows the logical negation of a bool binding, usable inline in XAML because
 * ProvideValue returns the instance. It only works one way: ConvertBack always returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 反向布尔转换
    /// </summary>
    public class ReverseBoolConverter : MarkupExtension, IValueConverter {
        /// <summary>
        /// 布尔转换反向
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The unboxing cast throws if the bound value is null or not a bool, so the source
            // must always supply a real bool.
            return !(bool)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Returns null instead of converting back, so two-way bindings get no negated value
            // written to the source.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
