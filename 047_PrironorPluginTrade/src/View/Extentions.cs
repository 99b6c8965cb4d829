/*
 * Extension that walks up from an element to the nearest ancestor of type T or a subclass of it,
 * returning null when none is found.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.View
{
    public static class Extentions
    {
        public static T GetParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            Type type = typeof(T);
            if (element == null)
            {
                return null;
            }
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            // Where VisualTreeHelper gives no parent, the logical Parent is used instead, so
            // elements outside the visual tree can still be walked.
            if (parent == null && ((FrameworkElement)element).Parent != null)
            {
                parent = ((FrameworkElement)element).Parent;
            }
            if (parent == null)
            {
                return null;
            }
            if (parent.GetType() == type || parent.GetType().IsSubclassOf(type))
            {
                return parent as T;
            }
            return parent.GetParentOfType<T>();
        }
    }
}
