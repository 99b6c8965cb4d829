/*
 * WPF converter that maps a StateEnum value to a Chinese label, and can be used directly as a
 * markup extension because ProvideValue returns the instance. Unlike StateDescriptionConverter, it
 * has its own branch for Running and gives Pause a different label. ConvertBack returns null.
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

    public class StateEnumConverter : MarkupExtension, IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws on null or a non-StateEnum value.
            var state = (StateEnum)value;

            if (state == StateEnum.Pause)
                return "回到起点";

            if (state == StateEnum.Start)
                return "开始";

            // Running shows the same text that StateDescriptionConverter gives for Pause. The two
            // converters label states differently.
            if (state == StateEnum.Running)
                return "暂停";

            if (state == StateEnum.Stop)
                return "停止";

            if (state == StateEnum.Continue)
                return "继续";

            // States that are not listed fall back to the Start label.
            return "开始";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null, so the binding is display-only.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
