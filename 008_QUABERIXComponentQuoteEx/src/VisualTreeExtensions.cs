using System.Windows;
using QUABERIX.Core;

namespace QUABERIX.Component.QuoteEx
{
    /// <summary>
    /// Tree look-ups the QuoteEx controls call on themselves (this.FindFirstVisualChild&lt;T&gt;(name)).
    /// </summary>
    internal static class VisualTreeExtensions
    {
        public static T FindFirstVisualChild<T>(this DependencyObject obj, string childName) where T : DependencyObject
        {
            return VisualTreeOper.FindFirstVisualChild<T>(obj, childName);
        }
    }
}
