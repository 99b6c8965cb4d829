/*
 * Wraps a single caller-supplied Func<bool>, so a binding's result comes from that delegate rather
 * than from the bound value. The delegate is stored at construction and invoked on every Convert.
 * ProvideValue returns the same instance, so one delegate serves each use of the extension.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 通用单值对比转换器
    /// </summary>
    public class QuaberixCommonConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Set only by the constructor, with no null check, so a null delegate fails on the first
        /// Convert.
        /// </summary>
        private Func<bool> predicate;

        #region 初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="predicate">条件</param>
        public QuaberixCommonConverter(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
        #endregion

        #region IValueConverter 成员
        /// <summary>
        /// 转换为指定值
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value, parameter and culture are ignored. The delegate's current answer is boxed as
            // a bool on each call, so the result can change between updates of the same binding.
            return this.predicate();
        }

        /// <summary>
        /// 反转换为原生值
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
        #endregion

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Markup.MarkupExtension"/> 派生类在实现时返回的对象，该对象被设置为某一属性的值。
        /// </summary>
        /// <returns>
        /// 作为标记扩展以评估值的对象。 如果此对象是一个依赖项对象的属性值，则必须是正确的类型（为了简化，参见备注）。
        /// </returns>
        /// <param name="serviceProvider">可为标记扩展提供服务的可选服务提供程序。</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
