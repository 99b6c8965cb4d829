using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Tree look-ups the quote boards call on their elements.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Nearest logical ancestor of type T; null when none.
        /// </summary>
        public static T FindLogicalAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            var parent = LogicalTreeHelper.GetParent(obj);
            while (parent != null && !(parent is T))
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
