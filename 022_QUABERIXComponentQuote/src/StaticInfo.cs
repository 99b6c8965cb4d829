/*
 * One row of an indicator list: a field name, its value as display text, the brush for that value,
 * and a Visibility that decides whether the row is shown. Each property reads and writes through
 * the base class's GetValue and SetValue, keyed by a lambda naming the property.
 */
using HSUCF.WPF.Core;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 即时指标数据
    /// </summary>
    public class StaticInfo : ViewModelBase
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public string Value
        {
            get { return GetValue(() => Value); }
            set { SetValue(() => Value, value); }
        }

        /// <summary>
        /// 字段颜色
        /// </summary>
        public SolidColorBrush ValueBrush
        {
            get { return GetValue(() => ValueBrush); }
            set { SetValue(() => ValueBrush, value); }
        }

        /// <summary>
        /// 是否显示该行
        /// </summary>
        public Visibility ShowLine
        {
            get { return GetValue(() => ShowLine); }
            set { SetValue(() => ShowLine, value); }
        }
    }
}
