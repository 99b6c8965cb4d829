// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): visual-tree look-ups.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace HSUCF.WPF.Controls
{
    public static partial class TreeHelper
    {
        /// <summary>Nearest ancestor of type T in the visual (else logical) tree, or null.</summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }
            return parent as T;
        }

        /// <summary>First visual descendant of type T whose Name is childName (any name when childName is empty).</summary>
        public static T FindChild<T>(this DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (string.IsNullOrEmpty(childName) || (child as FrameworkElement)?.Name == childName))
                    return found;
                T deeper = FindChild<T>(child, childName);
                if (deeper != null) return deeper;
            }
            return null;
        }

        /// <summary>Every descendant of type T, through the logical tree unless forceUsingTheVisualTreeHelper.</summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source, bool forceUsingTheVisualTreeHelper = false) where T : DependencyObject
        {
            if (source == null) yield break;
            foreach (DependencyObject child in GetChildObjects(source, forceUsingTheVisualTreeHelper))
            {
                if (child is T found) yield return found;
                foreach (T descendant in FindChildren<T>(child, forceUsingTheVisualTreeHelper)) yield return descendant;
            }
        }

        private static IEnumerable<DependencyObject> GetChildObjects(DependencyObject parent, bool forceUsingTheVisualTreeHelper)
        {
            if (!forceUsingTheVisualTreeHelper && (parent is ContentElement || parent is FrameworkElement))
            {
                foreach (object obj in LogicalTreeHelper.GetChildren(parent))
                {
                    if (obj is DependencyObject depObj) yield return depObj;
                }
            }
            else if (parent is Visual || parent is System.Windows.Media.Media3D.Visual3D)
            {
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++) yield return VisualTreeHelper.GetChild(parent, i);
            }
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null) return null;
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(child);
                if (parent != null) return parent;
            }
            return (child as FrameworkElement)?.Parent ?? (child as FrameworkContentElement)?.Parent;
        }
    }
}
