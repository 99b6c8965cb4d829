/*
 * Combines several Func<bool> delegates into one boolean for a multi-binding, ignoring the bound
 * values themselves. The params constructor captures the delegates, and Convert evaluates them in
 * order on each call. ProvideValue hands back this same instance for XAML use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 通用多值对比转换器
    /// </summary>
    public class QuaberixMultiCommonConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// May be empty when the constructor is called with no arguments; Convert then returns
        /// true.
        /// </summary>
        private Func<bool>[] predicate;

        #region 初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="predicate">条件委托</param>
        public QuaberixMultiCommonConverter(params Func<bool>[] predicate)
        {
            this.predicate = predicate;
        }
        #endregion

        #region IMultiValueConverter 成员
        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IMultiValueConverter"/> 将源值转换为绑定目标值。
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = true;
            foreach (Func<bool> func in this.predicate)
            {
                // && short-circuits, so no later delegate runs after the first false. With
                // delegates returning true, false, true, the third is never called and the result
                // is false.
                result = result && func();
            }
            return result;
        }

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IMultiValueConverter"/> 将绑定目标值转换为绑定源值。
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion

        #region MarkupExtension 成员
        /// <summary>
        /// 通过 <see cref="T:System.Windows.Markup.MarkupExtension"/> 派生类在实现时返回的对象，该对象被设置为某一属性的值。
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion

    }
}
