// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): visual-tree look-ups.
using System.Windows;

namespace HSUCF.WPF.Controls
{
    public static partial class TreeHelper
    {
        /// <summary>Nearest ancestor of type T of the element (a window for a dialog's owner), or null.</summary>
        public static T GetVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            return child.TryFindParent<T>();
        }
    }
}
