/*
 * WPF converter that turns a StateEnum value into a Chinese status label for display, and works as
 * an inline markup extension because ProvideValue returns the instance. Start and any state not
 * tested here, such as Running, share the same fallback label. ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 状态描述转换
    /// </summary>

    public class StateDescriptionConverter : MarkupExtension, IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the binding supplies null or a value that is not a StateEnum.
            var state = (StateEnum)value;

            if (state == StateEnum.Pause)
                return "暂停";

            // Start returns the same text as the final fallback, so from the label alone it cannot
            // be told apart from unlisted states.
            if (state == StateEnum.Start)
                return "未开启";

            if (state == StateEnum.Stop)
                return "停止";

            if (state == StateEnum.Continue)
                return "继续";

            return "未开启";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null without converting, so the label cannot be mapped back to a state.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
