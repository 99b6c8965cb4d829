/*
 * Holds one labelled entry of basic information, a title, its value text and a brush for drawing
 * that value, each stored through the inherited GetValue and SetValue helpers.
 */
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 基本信息元素
    /// </summary>
    public class BaseInfoItem : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            // The lambda names this property to the inherited helpers, so the getter and setter
            // must name the same property.
            get { return GetValue<string>(() => Title); }
            set { SetValue<string>(() => Title, value); }
        }
        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return GetValue<string>(() => Value); }
            set { SetValue<string>(() => Value, value); }
        }
        /// <summary>
        /// 值画刷
        /// </summary>
        public SolidColorBrush ValueBrush
        {
            // Only a single solid colour can be assigned here.
            get { return GetValue<SolidColorBrush>(() => ValueBrush); }
            set { SetValue<SolidColorBrush>(() => ValueBrush, value); }
        }
    }
}
