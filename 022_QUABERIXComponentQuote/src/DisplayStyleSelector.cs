/*
 * Chooses a WPF data template for a DisplayType item by finding a resource whose key is the item's
 * ToString() text, searching from the container element.
 */
using QUABERIX.Core;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 组件样式选择器
    /// </summary>
    public class DisplayStyleSelector : DataTemplateSelector
    {
        /// <summary>
        /// 依据样式类型选择显示的模板
        /// </summary>
        /// <param name="item">显示的内容</param>
        /// <param name="container">内容容器</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var itemContainer = container as FrameworkElement;
            // Any other item type, or a container that is not a FrameworkElement, falls through to
            // null.
            if (itemContainer != null && item is DisplayType)
            {
                var data = (DisplayType)item;
                // TryFindResource returns null when no resource has that key, and the as cast also
                // gives null if the resource is not a DataTemplate.
                return itemContainer.TryFindResource(data.ToString()) as DataTemplate;
            }
            return null;
        }
    }
}
