using HSUCF.WPF.Controls;
using System.Windows;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 可视化树查找: the editors and check boxes inside a grid row's template.
    /// </summary>
    public static class VisualTreeUtility
    {
        /// <summary>
        /// First visual descendant of type T, depth first; null for a null parent or none found.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return parent.FindChild<T>(null);
        }
    }
}
