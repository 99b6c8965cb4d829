// Stands in for the HSUCF host framework (HSUCF.WPF.Core): dock panel controls and tree helpers.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HSUCF.WPF.Core.Dock.Controls
{
    /// <summary>Grid that lays out the document panes of a dock group side by side.</summary>
    public partial class LayoutDocumentPaneGroupControl : Grid
    {
    }

    /// <summary>Tabbed pane of documents inside a dock group.</summary>
    public partial class LayoutDocumentPaneControl : TabControl
    {
    }

    public static partial class Extentions
    {
        /// <summary>Every visual descendant of type T, depth first.</summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                if (child is T found) yield return found;
                foreach (T childOfChild in FindVisualChildren<T>(child)) yield return childOfChild;
            }
        }
    }
}
